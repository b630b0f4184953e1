using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Logic.Core {
	/// <summary>
	/// Updates formulas in bulk, reporting progress; set the workbook context first.
	/// </summary>
	public interface IFormulaUpdate {
		event EventHandler<ProgressUpdate> OnProgress;
		void SetWorkbookContext(WorkbookContext context);
		Task UpdateAsync(List<IReportObject> formulas, CancellationToken token = default(CancellationToken));
		/// <summary>
		/// Indica si la actualización utiliza datos de cambio de pieza
		/// </summary>
		bool UseChangePieces { get; set; }

	}
}
