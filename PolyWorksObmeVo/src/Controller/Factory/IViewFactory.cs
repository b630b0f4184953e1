/*
 * Declares a factory that returns views behind interfaces, such as dialogs, forms, the message
 * box, the clipboard and the native window, so controllers depend only on those interfaces and can
 * be given substitutes. The report forms take the data model they display.
 */
using PolyWorksObmeVo.Controller.Forms;
using PolyWorksObmeVo.Controller.TaskPane;
using PolyWorksObmeVo.Util;

namespace PolyWorksObmeVo.Controller.Factory {
	public interface IViewFactory {
		IConfirmDialog CreateConfirmDialogManager();
		IDisconnectDialog CreateDisconnectDialog();
		ILaunchInstancesDialog CreateLaunchInstancesDialog();
		IMigrationForm CreateMigrationLegacyForm();
		IMigrationDialog CreateMigrationDialog();
		Forms.IMultiPieceReportSheetsForm CreateMultiPieceReportSheetsForm(ReportMultiPiecesSheetsData data);
		IPolyMessageBox CreatePolyMessageBox();
		IConnectForm CreateConnectForm();
		Forms.IMultiPieceReportCellsForm CreateMultiPieceReportCellsForm(ReportMultiPiecesData model);
		Forms.IMultiPieceReportWorkbooksForm CreateMultiPieceReportWorkbookForm(ReportMultiPiecesWorkbookData model);
		Forms.IMultiPieceReportWorkbookSourceForm CreateMultiPieceReportWorkbookSourceForm(ReportMultiPiecesWorkbookData model);
		/// <summary>
		/// multipleCells says whether more than one cell may be picked, and pieceToReport passes
		/// the piece name as text.
		/// </summary>
		ISelectCellsForm CreateSelectCellsForm(bool multipleCells, string pieceToReport);
		IUpdatedPiecesForm CreateUpdatedPiecesForm(UpdatedProjectModel model);
		ILoadingForm CreateLoadingForm();
		IExcelNativeWindow CreateNativeWindow();
		IClipboard CreateClipBoard();
		IUpdateOnConnectForm CreateUpdateOnConnectForm();
		ICustomDialog CreateCustomDialog();
	}
}
