using PolyWorksObmeVo.Logic.Core;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Logic {
	/// <summary>
	/// Interfaz del algoritmo para la actualización de piezas
	/// </summary>
	public interface IUpdateAlgorithm {
		/// <summary>
		/// Evento para informar el progreso de la actualización
		/// </summary>
		event EventHandler<ProgressUpdate> OnProgress;
		/// <summary>
		/// Context of the workbook being updated; set it before Update is called.
		/// </summary>
		WorkbookContext WorkbookContext { get; set; }

		/// <summary>
		/// Tarea asincrona que ejecuta cada actualizable con IUpdatable.UpdateAsync
		/// </summary>
		Task Update(List<IReportObject> topics, CancellationToken token = default(CancellationToken));
	}
}
