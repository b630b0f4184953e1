using PolyWorksObmeVo.Polyworks;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Logic.Core {
	/// <summary>
	/// Clase de inserciones del caché que tienen que insertarse de forma conjunta
	/// </summary>
	public interface IInsertCache {
		/// <summary>
		/// Formulas are collected first, then written together by Insert so the cells change at
		/// once.
		/// </summary>
		Task AddFormula(IFormula formula, int rowIndex, int colIndex, IInspectorClient client);
		/// <summary>
		/// When calculateMergCells is true, merged cells are taken into account on insert.
		/// </summary>
		Task Insert(bool calculateMergCells);
		int GetFormulasCount();
	}
}
