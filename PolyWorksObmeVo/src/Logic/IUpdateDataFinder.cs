using PolyWorksObmeVo.Logic.UI.Forms;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Logic {
	/// <summary>
	/// Representa el tipo de actualización que se quiere realizar
	/// </summary>
	public enum UpdateType {
		/// <summary>
		/// No scope chosen; the other values set which cells or snapshots get updated.
		/// </summary>
		None,
		/// <summary>
		/// Todos los libros abiertos de Excel
		/// </summary>
		Workbook,
		/// <summary>
		/// La hoja seleccionada del libro activo de Excel
		/// </summary>
		Sheet,
		/// <summary>
		/// Una selección de celdas del libro de Excel
		/// </summary>
		SelectedCells,

		/// <summary>
		/// Busca los snapshots seleccionados
		/// </summary>
		SelectedSnapshots
	}

	/// <summary>
	/// Interfaz de deficinición del algoritmo para buscar los datos de actualización
	/// </summary>
	public interface IUpdateDataFinder {
		/// <summary>
		/// En caso de que el timeout sea mayor a la distancia de las piezas dentro de la lista.
		/// </summary>
		bool OutOfRangeInList { get; set; }
		/// <summary>
		/// Devuelve una lista de los libros en el contexto
		/// </summary>
		Task<List<UpdateData>> FindDataToUpdate(UpdateType updateType, CancellationToken token = default(CancellationToken));
		/// <summary>
		/// Checks that every project the scope needs was found before any data is fetched.
		/// </summary>
		Task<ProjectsToUpdate> ValidateProjectsWereFound(UpdateType updateType);
	}
}
