/*
 * Implements the add-in's view factory and its dialog interfaces without any windows, so the logic
 * under test runs unattended. The message-box, custom-dialog and migration-dialog factories return
 * this same object, and every other factory returns null. Texts passed to Show,
 * ShowMessageBox_Custom, ShowDialog and ShowDialogResponse are recorded in Messages. Tests steer
 * the answers through SaveAnswers, which gives one answer to each cancelable save prompt, and
 * SaveAs, which is what the Save As window returns.
 */
using System.Collections.Generic;
using PolyWorksObmeVo.Controller;
using PolyWorksObmeVo.Controller.Factory;
using PolyWorksObmeVo.Controller.Forms;
using PolyWorksObmeVo.Controller.TaskPane;
using PolyWorksObmeVo.Util;

namespace PolyWorksObmeVo.Tests.Logic
{
    /// <summary>
    /// The views the add-in's logic opens, answered without windows: message boxes are recorded,
    /// a workbook closing with changes is not saved, and a migration error cancels.
    /// </summary>
    public class Views : IViewFactory, IPolyMessageBox, ICustomDialog, IMigrationDialog
    {
        /// <summary>
        /// Texts are kept in the order shown. Tests check this list, for example for a single
        /// warning.
        /// </summary>
        public List<string> Messages { get; } = new List<string>();

        public void Show(string text, string caption) => Messages.Add(text);

        /// <summary>
        /// Answers OK whatever buttons are asked for.
        /// </summary>
        public DialogResponse Show(string text, string caption, PolyMessageBoxButtons buttons)
        {
            Messages.Add(text);
            return DialogResponse.OK;
        }

        public IPolyMessageBox CreatePolyMessageBox() => this;

        public ICustomDialog CreateCustomDialog() => this;

        /// <summary>Answers of the save prompt, in turn; "No" once they run out.</summary>
        public Queue<DialogResponse> SaveAnswers { get; } = new Queue<DialogResponse>();

        /// <summary>What the Save As window returns.</summary>
        public SaveDialogResult SaveAs { get; set; }

        /// <summary>
        /// Each call takes one queued answer; once the queue is empty it answers NO.
        /// </summary>
        public DialogResponse ShowMessageBoxCancel(string message, string caption) => SaveAnswers.Count > 0 ? SaveAnswers.Dequeue() : DialogResponse.NO;

        /// <summary>
        /// This prompt always answers NO and records nothing.
        /// </summary>
        public DialogResponse ShowMessageBox(string message, string caption) => DialogResponse.NO;

        public void ShowMessageBox_Custom(string message, string caption) => Messages.Add(message);

        /// <summary>
        /// msg defaults to null, and a null is recorded as it is.
        /// </summary>
        public void ShowDialog(string msg = null) => Messages.Add(msg);

        public void SetLangModel(MigrationDialogLangModel langModel) { }

        /// <summary>
        /// Records the migration message and always answers Cancel.
        /// </summary>
        public DialogResponse ShowDialogResponse(string msg, string btnOkTxt)
        {
            Messages.Add(msg);
            return DialogResponse.Cancel;
        }

        /// <summary>
        /// Ignores the offered name and formats, and returns SaveAs, which is null until a test
        /// sets it.
        /// </summary>
        public SaveDialogResult ShowExcelSaveWindow(string name, Dictionary<object, string> formats) => SaveAs;

        /// <summary>
        /// A logic path that reaches any of these forms gets null.
        /// </summary>
        public IConfirmDialog CreateConfirmDialogManager() => null;
        public IDisconnectDialog CreateDisconnectDialog() => null;
        public ILaunchInstancesDialog CreateLaunchInstancesDialog() => null;
        public IMigrationForm CreateMigrationLegacyForm() => null;
        public IMigrationDialog CreateMigrationDialog() => this;
        public IMultiPieceReportSheetsForm CreateMultiPieceReportSheetsForm(ReportMultiPiecesSheetsData data) => null;
        public IConnectForm CreateConnectForm() => null;
        public IMultiPieceReportCellsForm CreateMultiPieceReportCellsForm(ReportMultiPiecesData model) => null;
        public IMultiPieceReportWorkbooksForm CreateMultiPieceReportWorkbookForm(ReportMultiPiecesWorkbookData model) => null;
        public IMultiPieceReportWorkbookSourceForm CreateMultiPieceReportWorkbookSourceForm(ReportMultiPiecesWorkbookData model) => null;
        public ISelectCellsForm CreateSelectCellsForm(bool multipleCells, string pieceToReport) => null;
        public IUpdatedPiecesForm CreateUpdatedPiecesForm(UpdatedProjectModel model) => null;
        public ILoadingForm CreateLoadingForm() => null;
        public IExcelNativeWindow CreateNativeWindow() => null;
        public IClipboard CreateClipBoard() => null;
        public IUpdateOnConnectForm CreateUpdateOnConnectForm() => null;
    }
}
