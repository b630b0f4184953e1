using ExcelDna.Integration;
using LanroVel.Inspector;
using PolyWorksObmeVo.Polyworks;
using PolyWorksObmeVo.Util;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Logic.Core {
	/// <summary>
	/// A report formula bound to one cell; Value and LastError keep the last evaluation.
	/// </summary>
	public interface IFormula:IReportObject {
		Exception LastError { get; set; }
		object Value { get; set; }
		string FuncName { get; set; }
		/// <summary>
		/// Parameters may be piece names or IDs; the GetParams methods return them either way.
		/// </summary>
		object[] Params { get; set; }
		int RowIndex { get; set; }
		int ColumnIndex { get; set; }
		string ReportSheetId { get; set; }
		ExcelReference Cell { get; set; }

		/// <summary>
		/// Evaluates through the default client or a given one, for example during replacements.
		/// </summary>
		Task<object> GetValueFunc();
		Task<object> GetValueFunc(IInspectorClient client);

		/// <summary>
		/// Devuelve una copia de la formula con el reemplazo del parametro por el nombre del punto
		/// </summary>
		IFormula ReplaceInput(PieceBase pieceBase, object[] newParams = null);

		/// <summary>
		/// Devuelve una copia de la formula con el reemplazo del parametro del valor
		/// </summary>
		IFormula ReplaceInput(string pieceParam, object[] newParams = null);

		List<string> GetParamsAsNames();
		List<string> GetParmsAsIDs();
		List<string> GetParamsPreferingNames();
		string ToString();
		string ToStringUseNames();
		/// <summary>
		/// Writes the formula with names when there is an error, so the cell stays readable.
		/// </summary>
		string ToStringUseNamesIfError(object value, Exception lastError);
		string ToStringMacroIferror(object onerrorvalue, Exception e);
	}
}
