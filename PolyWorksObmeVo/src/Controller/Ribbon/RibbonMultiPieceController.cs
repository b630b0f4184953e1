/*
 * Drives the ribbon's multi-piece report commands. It opens at most one controller per report kind
 * (single, sheets, workbook) and drops each one when it closes, raising a matching outward event.
 * HandleMultipiecesError runs a report action only after two checks: that the workbook is not in
 * edit mode and that a workspace query on the inherited DataSource succeeds. It shows or logs any
 * error instead of throwing. SaveAsFirst and ShouldSaveInspector stop a report when the workbook
 * or the inspector data is unsaved.
 */
using IMOpenAPI;

using Microsoft.Office.Interop.Excel;

using PolyWorksObmeVo.Controller.Factory;
using PolyWorksObmeVo.Controller.Forms;
using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Logic.Util;
using PolyWorksObmeVo.Polyworks;
using PolyWorksObmeVo.Resources.Language;
using PolyWorksObmeVo.Util;

using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Controller.Ribbon
{
    public class RibbonMultiPieceController : LogicBase
    {
        public event EventHandler OnClosedMultipiecesReport;

        public event EventHandler OnClosedMultipiecesSheetsReport;

        public event EventHandler OnClosedMultipiecesWorkbookReport;


        private MultiPieceReportController MultiPiecesReportForm { get; set; }
        private MultiPieceReportSheetsController MultiPiecesReportSheetsForm { get; set; }
        private MultiPieceReportWorkbookController MultiPiecesReportWorkbookForm { get; set; }
        private IExcelTask ExcelTask { get; set; }
        private IPolyMessageBox MessageBox { get; set; }
        private IControllersFactory ControllersFactory { get; set; }

        [ExcludeFromCodeCoverage]
        public RibbonMultiPieceController(IControllersFactory controllersFactory, IPolyMessageBox msgbox)
        {
            ControllersFactory = controllersFactory;
            ExcelTask = new ExcelTask();
            MessageBox = msgbox;
        }

        /// <summary>
        /// Leaves ControllersFactory unset, so the Open methods need the other constructor.
        /// </summary>
        public RibbonMultiPieceController(IReportWorkbook reportWorkbook, IExcelTask excelTask, IPolyMessageBox polyMessageBox) : base(reportWorkbook)
        {
            ExcelTask = excelTask;
            MessageBox = polyMessageBox;
        }

        public string GetLabelMultiPieceReport()
        {
            return language.RL0051;
        }

        public string GetSaveMessage()
        {
            return language.RL0076;
        }

        public string GetSaveCaption()
        {
            return language.RL0085;
        }

        public string GetMultiWorkbookLabel()
        {
            return language.RL0052;
        }

        public string GetMultiSheetLabel()
        {
            return language.RL0053;
        }

        public string GetMultiCustomtLabel()
        {
            return language.RL0079;
        }
        public string GetWarningCaption()
        {
            return language.RL0037;
        }

        public string GetExcelInEditModeMessage()
        {
            return language.RL0191;
        }

        /// <summary>
        /// A true result means the inherited DataSource is unsaved and the user has already been
        /// told.
        /// </summary>
        public bool ShouldSaveInspector()
        {
            if (DataSource.GetSaveStatus() == SaveStatus.Unsaved)
            {
                ShowUnsavedMessage();
                return true;
            }
            return false;
        }

        public async Task HandleMultipiecesError(Func<Task> multiPiecesFunc, Func<bool> excelInEditMode,
                                Action refreshButton, string msgError)
        {
            await HandleMultipiecesError_(multiPiecesFunc, excelInEditMode, refreshButton, msgError);
        }

        public void OpenMultipiecesReport()
        {
            try
            {
                // The field stays set while the form is open, so a second click does nothing until
                // the close handler clears it.
                if (MultiPiecesReportForm == null)
                {
                    MultiPiecesReportForm = ControllersFactory.CreateMultiPieceReport();
                    MultiPiecesReportForm.OnClosed += MultiPiecesReportForm_OnClosed;
                    MultiPiecesReportForm.Open();
                }
            }
            catch (Exception)
            {
                MultiPiecesReportForm = null;
                throw;
            }
        }

        public async Task OpenMultipiecesSheetsReport()
        {
            try
            {
                if (MultiPiecesReportSheetsForm == null)
                {
                    MultiPiecesReportSheetsForm = ControllersFactory.CreateMultiPieceReportSheet();
                    MultiPiecesReportSheetsForm.OnClosed += MultiPiecesReportSheetsForm_OnClosed;
                    // The field is assigned before the await, so a click that arrives while the
                    // form is opening is ignored.
                    await MultiPiecesReportSheetsForm.Open();
                }
            }
            catch (Exception)
            {
                MultiPiecesReportSheetsForm = null;
                throw;
            }
        }

        public async Task OpenMultipiecesWorkbookReport()
        {
            try
            {
                if (MultiPiecesReportWorkbookForm == null)
                {
                    MultiPiecesReportWorkbookForm = ControllersFactory.CreateMultiPieceReportWorkbook();
                    MultiPiecesReportWorkbookForm.OnClosed += MultiPiecesReportWorkbookForm_OnClosed;
                    await MultiPiecesReportWorkbookForm.Open();
                }
            }
            catch (Exception)
            {
                MultiPiecesReportWorkbookForm = null;
                throw;
            }
        }

        /// <summary>
        /// Returns false only when the user declines to save a workbook that has no file path. A
        /// saved workbook whose file exists skips all checks.
        /// </summary>
        public bool SaveAsFirst(Workbook book, IExcelSaveUtil util)
        {
            bool result = true;
            if (!book.Saved || !File.Exists(book.FullName))
            {
                bool? isFile = null;
                try
                {
                    Uri souceUri = new Uri(book.FullName);
                    isFile = souceUri.IsFile;
                }
                catch
                {
                }

                // isFile stays null only when FullName does not parse as an absolute URI. An
                // example is "Book1" for a workbook that was never saved. A path such as
                // C:\r\a.xlsx parses, so the prompt is skipped and the result stays true even if
                // book.Saved is false.
                if (!isFile.HasValue)
                {
                    bool isSaved = false;
                    util.ShowUnsavedExcel(book, ref isSaved);
                    if (!isSaved)
                    {
                        result = false;
                    }
                }
            }

            return result;
        }

        private void ShowUnsavedMessage()
        {
            string text = GetSaveMessage();
            string caption = GetSaveCaption();
            MessageBox.Show(text, caption);
        }

        /// <summary>
        /// Raises the outward event first, then unsubscribes and clears the field so a later open
        /// creates a fresh controller.
        /// </summary>
        private void MultiPiecesReportSheetsForm_OnClosed(object sender, EventArgs e)
        {
            OnClosedMultipiecesSheetsReport?.Invoke(sender, e);
            MultiPiecesReportSheetsForm.OnClosed -= MultiPiecesReportSheetsForm_OnClosed;
            MultiPiecesReportSheetsForm = null;
        }

        private void MultiPiecesReportForm_OnClosed(object sender, EventArgs e)
        {
            OnClosedMultipiecesReport?.Invoke(sender, e);
            MultiPiecesReportForm.OnClosed -= MultiPiecesReportForm_OnClosed;
            MultiPiecesReportForm = null;
        }

        private void MultiPiecesReportWorkbookForm_OnClosed(object sender, EventArgs e)
        {
            OnClosedMultipiecesWorkbookReport?.Invoke(sender, e);
            MultiPiecesReportWorkbookForm.OnClosed -= MultiPiecesReportWorkbookForm_OnClosed;
            MultiPiecesReportWorkbookForm = null;
        }

        /// <summary>
        /// Exceptions never leave this method: REST errors either show a readable message or are
        /// logged with msgError, and all others are logged.
        /// </summary>
        private async Task HandleMultipiecesError_(Func<Task> multiPiecesFunc, Func<bool> excelInEditMode, Action refreshButton, string msgError)
        {
            try
            {
                // When edit mode is reported, only the warning is shown and multiPiecesFunc never
                // runs.
                if (excelInEditMode.Invoke())
                {
                    MessageBox.Show(GetExcelInEditModeMessage(), GetWarningCaption());
                }
                else
                {
                    bool isStable = await IsInStableState();
                    if (isStable)
                    {
                        // refreshButton runs only after the action completes; a failure skips it.
                        await ExcelTask.Run(multiPiecesFunc);
                        refreshButton.Invoke();
                    }
                }

            }
            catch (RestException ex)
            {
                string tooltipMsg;
                if (RestApiMessage.GetRestAPIMsg(ex, out tooltipMsg))
                {
                    MessageBox.Show(tooltipMsg, GetWarningCaption());
                }
                else
                {

                    Log.LogEntry(msgError, ex);
                }
            }
            catch (Exception ex)
            {
                Log.LogEntry(msgError, ex);
            }
        }

        /// <summary>
        /// Uses a workspace query as a probe. A non-REST exception propagates to the caller, which
        /// logs it and skips the action. A RestException whose content holds the identifier below
        /// is rethrown so RestApiMessage can turn it into a message. Other RestExceptions are
        /// ignored and the result is true.
        /// </summary>
        private async Task<bool> IsInStableState()
        {
            try
            {
                await DataSource.GetWorkspaces();
            }
            catch (RestException ex)
            {
                if (ex.Content.Contains("29e6bfdb-a317-4b07-93e4-d36877a88b56"))
                {
                    throw ex;
                }
            }
            return true;
        }
    }
}
