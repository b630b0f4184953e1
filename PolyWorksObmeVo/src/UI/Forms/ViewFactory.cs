/*
 * Builds the add-in's forms, dialogs and helper objects behind the interfaces declared by
 * IViewFactory, so callers depend only on those interfaces. Every method constructs a new object
 * on each call and keeps no state of its own, so the caller must manage the lifetime of what it
 * gets back. Methods that take a data model pass it unchanged to the new form's constructor.
 */
using PolyWorksObmeVo.Controller.Factory;
using PolyWorksObmeVo.Controller.Forms;
using PolyWorksObmeVo.Controller.Forms.Migration;
using PolyWorksObmeVo.Controller.TaskPane;
using PolyWorksObmeVo.UI.TaskPane;
using PolyWorksObmeVo.UI.Util;
using PolyWorksObmeVo.Util;
using System;

namespace PolyWorksObmeVo.UI.Forms
{
    /// <summary>
    /// Initializes the required view class for the respective form;
    /// </summary>

    public class ViewFactory : IViewFactory
    {
        public IConfirmDialog CreateConfirmDialogManager()
        {
            return new ConfirmDialogManager();
        }

        public IDisconnectDialog CreateDisconnectDialog()
        {
            // The TaskPane qualifier resolves the dialog class within that namespace.
            return new TaskPane.DisconnectDialog();
        }

        public ILaunchInstancesDialog CreateLaunchInstancesDialog()
        {
            return new LaunchInstancesDialog();
        }

        public IMigrationForm CreateMigrationLegacyForm()
        {
            return new MigrationLegacyForm();
        }

        public IMigrationDialog CreateMigrationDialog()
        {
            return new MigrationDialog();
        }

        public IMultiPieceReportSheetsForm CreateMultiPieceReportSheetsForm(ReportMultiPiecesSheetsData model)
        {
            return new MultiPieceReportSheetsForm(model);
        }

        public IPolyMessageBox CreatePolyMessageBox()
        {
            return new PolyMessageBox();
        }

        /// <summary>
        /// The cells-report interface is served by MultiPieceReportForm, not by a class named after
        /// cells.
        /// </summary>
        public IMultiPieceReportCellsForm CreateMultiPieceReportCellsForm(ReportMultiPiecesData model)
        {
            return new MultiPieceReportForm(model);
        }

        public IMultiPieceReportWorkbooksForm CreateMultiPieceReportWorkbookForm(ReportMultiPiecesWorkbookData model)
        {
            return new MultiPieceReportWorkbookForm(model);
        }

        /// <summary>
        /// Takes the same ReportMultiPiecesWorkbookData type as the workbook form above, so a
        /// single model instance can be given to either form.
        /// </summary>
        public IMultiPieceReportWorkbookSourceForm CreateMultiPieceReportWorkbookSourceForm(ReportMultiPiecesWorkbookData model)
        {
            return new MultiPieceReportWorkbookSourceForm(model);
        }

        /// <summary>
        /// Both arguments are passed through unchanged, and no check is made here on pieceToReport,
        /// including for null.
        /// </summary>
        public ISelectCellsForm CreateSelectCellsForm(bool multipleCells, String pieceToReport)
        {
            return new SelectCellsForm(multipleCells, pieceToReport);
        }

        public IUpdatedPiecesForm CreateUpdatedPiecesForm(UpdatedProjectModel model)
        {
            return new UpdatedPiecesForm(model);
        }

        public ILoadingForm CreateLoadingForm()
        {
            return new LoadingForm();
        }

        public IExcelNativeWindow CreateNativeWindow()
        {
            return new ExcelNativeWindow();
        }

        public IClipboard CreateClipBoard()
        {
            return new ClipboardUtil();
        }

        public IUpdateOnConnectForm CreateUpdateOnConnectForm()
        {
            return new UpdateOnConnectForm();
        }

        public IConnectForm CreateConnectForm()
        {
            return new ConnectForm();
        }

        public ICustomDialog CreateCustomDialog()
        {
            return new UI.Forms.CustomDialog();
        }

        public IMigrationIdsForm CreateMigrationIdsForm()
        {
            // Both migration-ID views are taken from the Premigration namespace and are named in
            // full here.
            return new PolyWorksObmeVo.UI.Forms.Premigration.MigrationIdsForm();
        }

        public IMigrationIdsDialog CreateMigrationidsDialog()
        {
            return new PolyWorksObmeVo.UI.Forms.Premigration.MigrationIdsDialog();
        }
    }
}
