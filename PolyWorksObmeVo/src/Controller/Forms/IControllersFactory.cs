/*
 * Declares a factory that builds the report, update, migration and confirmation controllers. The
 * multi-piece report and update-process creators return concrete classes, and the rest return
 * interfaces. CreateUpdateFormController also needs a report workbook and an UpdateType.
 */
using PolyWorksObmeVo.Controller.Forms.Migration;
using PolyWorksObmeVo.Logic;
using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Util;

namespace PolyWorksObmeVo.Controller.Forms {
	public interface IControllersFactory {
		MultiPieceReportSheetsController CreateMultiPieceReportSheet();
		UpdateProcessController CreateUpdateProcess();
		MultiPieceReportController CreateMultiPieceReport();
		MultiPieceReportWorkbookController CreateMultiPieceReportWorkbook();
		IUpdateFormController CreateUpdateFormController(IReportWorkbook w, UpdateType p);
		IMigrationLegacyController CreateMigrationLegacyController();
		IMigrationController CreateMigrationController();
		IMigrationManagerController CreateMigrationManagerController();
		IConfirmController CreateConfirmController();
	}
}
