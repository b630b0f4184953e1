using LanroVel.Inspector;
using PolyWorksObmeVo.Logic.UI.Forms;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using PolyWorksObmeVo.Util;
using PolyWorksObmeVo.Logic.Util;
using PolyWorksObmeVo.Controller.Factory;
using System.Drawing;
using PolyWorksObmeVo.Logic.Core;
using PWInspector.Common.Util;
using Log = PolyWorksObmeVo.Util.Log;

namespace PolyWorksObmeVo.Controller.Forms
{
    /// <summary>
    /// Drives the multi-piece report workbook dialog. It builds the model of source sheets and
    /// destination pieces, opens the source-selection sub-dialog, validates names and runs workbook
    /// creation with progress and cancellation.
    /// </summary>
    public class MultiPieceReportWorkbookController : LogicBase
    {
        /// <summary>
        /// Fired when Multipieces form closed.
        /// </summary>
        public event EventHandler OnClosed;

        /// <summary>
        /// Form of Workbook.
        /// </summary>
        public IMultiPieceReportWorkbooksForm Form { get; set; }
        /// <summary>
        /// ExcelAsyncUtil.
        /// </summary>
        public IExcelAsyncUtil ExcelAsyncUtilImp { get; set; }
        /// <summary>
        /// Source Controller.
        /// </summary>
        private MultiPieceReportWorkbookSourceController SourceController { get; set; }
        /// <summary>
        /// Logic of Multipiece.
        /// </summary>
        private IMultiPiecesReportLogic Logic { get; set; }
        /// <summary>
        /// Current source pieces.
        /// </summary>
        private List<PieceBase> CurrentPieces { get; set; }
        /// <summary>
        /// Destiantion pieces and sheets.
        /// </summary>
        private List<PiecesPerSheet> WorkbookPieces { get; set; }
        /// <summary>
        /// Cancel-Token.
        /// </summary>
        private CancellationTokenSource CurrentCancel { get; set; }
        /// <summary>
        /// Thereads are busy.
        /// </summary>
        private bool IsBusy { get; set; }
        /// <summary>
        /// Needed variable to not call to the languages.
        /// </summary>
        private string SourceInfoAll { get; set; }
        /// <summary>
        /// Needed variable to not call to the languages.
        /// </summary>
        private string SourceInfoSpecific { get; set; }
        /// <summary>
        /// View Factory.
        /// </summary>
        private IViewFactory ViewFactory { get; set; }
        /// <summary>
        /// Clip Board.
        /// </summary>
        private IClipboard ClipBoard { get; set; }

        /// <summary>
        /// Constructor of PieceReportWorkbookController class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public MultiPieceReportWorkbookController(IViewFactory viewFactory)
        {
            ViewFactory = viewFactory;
            Form = null;
            Logic = new MultiPieceReportLogic(PolyWorksObmeVo.Logic.Core.ObmeVoApp.App.ActiveWorkbook);
            CurrentPieces = new List<PieceBase>();
            ExcelAsyncUtilImp = new ExcelAsyncUtilImp();
            ClipBoard = ViewFactory.CreateClipBoard();
        }

        /// <summary>
        /// Constructor of PieceReportWorkbookController class.
        /// </summary>
        public MultiPieceReportWorkbookController(IMultiPiecesReportLogic logic, IMultiPieceReportWorkbooksForm form, IViewFactory factory)
        {
            ViewFactory = factory;
            Form = form;
            Logic = logic;
            CurrentPieces = new List<PieceBase>();
            ClipBoard = ViewFactory.CreateClipBoard();
        }

        /// <summary>
        /// Open the workbook form. Create the Model and assign the data.
        /// </summary>
        public async Task Open()
        {
            try
            {
                CurrentPieces = Logic.ReportWorkbook.Context.Pieces;
                var model = await CreateModel();
                Form = ViewFactory.CreateMultiPieceReportWorkbookForm(model);
                OnOpen();
            }
            catch (Exception)
            {
                throw;
            }                      
        }

        /// <summary>
        /// Event when the form is open. All events that form can throw are assigned here.
        /// </summary>
        public void OnOpen()
        {
            // Each handler is removed before it is added, so calling OnOpen again never attaches a
            // handler twice.
            Form.OnFormClosedEvent -= Form_FormClosed;
            Form.OnFormClosedEvent += Form_FormClosed;
            Form.OnClickConfirm -= Form_OnClickConfirm;
            Form.OnClickConfirm += Form_OnClickConfirm;
            Form.OnOpenSourceSelection -= FormSource_OnOpenSourceSelectionAsync;
            Form.OnOpenSourceSelection += FormSource_OnOpenSourceSelectionAsync;
            Form.OnRestartModel -= Form_OnRestartModel;
            Form.OnRestartModel += Form_OnRestartModel;
            Logic.OnRestoreCursor -= Form_OnRestoreCursor;
            Logic.OnRestoreCursor += Form_OnRestoreCursor;
            Form.OnCancel -= Form_OnCancel;
            Form.OnCancel += Form_OnCancel;
            Logic.OnFinish -= Logic_OnFinish;
            Logic.OnFinish += Logic_OnFinish;            
            Logic.OnUpdate -= Logic_OnUpdate;
            Logic.OnUpdate += Logic_OnUpdate;
            // The two source-info texts are kept so the label can be switched later without
            // reading the language resources again.
            var model = GetLangModel();
            SourceInfoAll = model.SourceInfoAll;
            SourceInfoSpecific = model.SourceInfoSpecific;
            Form.SetLangModel(model);
            // The out-of-range warning is drawn before the form is shown.
            if (Logic.ReportWorkbook.PiecesOutOfRange)
                Form.DrawWarning();
            Form.ShowForm();
        }

        /// <summary>
        /// Get Model of the lang model form.
        /// </summary>
        /// <returns>Data of the form models.</returns>
        private MultiPieceWorkbookLangModel GetLangModel()
        {
            return new MultiPieceWorkbookLangModel()
            {
                FormTitle = Resources.Language.language.RL0054,
                LblSourceSheet = Resources.Language.language.RL0070,
                LblNewWorkbooks = Resources.Language.language.RL0058,
                BtnCreateWorkbooks = Resources.Language.language.RL0063,
                BtnCancel = Resources.Language.language.RL0011,
                BtnClose = Resources.Language.language.RL0012,
                PiecesToReport = Resources.Language.language.RL0059,
                NewSheetNames = Resources.Language.language.RL0060,
                ColumnStatus = Resources.Language.language.RL0062,
                SourceInfoAll = Resources.Language.language.RL0056,
                SourceInfoSpecific = Resources.Language.language.RL0057,
                WarningSheetNoData = Resources.Language.language.RL0111,
                WarningNoData = Resources.Language.language.RL0108,
                WarningManyPieces = Resources.Language.language.RL0078,
                WarningNotConnectedProject = Resources.Language.language.RL0207,
                DescriptionNoData = Resources.Language.language.RL0112,
                DescriptionNoPieces = Resources.Language.language.RL0105,
                ErrorTooltip = Resources.Language.language.RL0083,
                WarningOutOfRange = Resources.Language.language.RL0228
            };
        }

        /// <summary>
        /// Event on click button Restart.
        /// </summary>
        /// <param name="sender">Object sender.</param>
        /// <param name="e">Event args.</param>
        private async void Form_OnRestartModel(object sender, EventArgs e)
        {
            // Passing the current destination data lets GetPreviousSelection keep the user's check
            // states, matched by suggested name, across the rebuild.
            if (Form.Model != null && Form.Model.DestinationData != null)
            {
                Form.Model = await CreateModel(Form.Model.DestinationData);
            }
            else
            {
                Form.Model = await CreateModel();
            }
            // The different-project data is refreshed after the model is replaced, so Render shows
            // warnings for the new model.
            VerifyDifferentProject();
            Form.Render();
        }

        /// <summary>
        /// Fired the event to open the Source Controller.
        /// </summary>
        private void FormSource_OnOpenSourceSelectionAsync(object sender, EventArgs e)
        {
            // Only one source dialog may exist at a time. The main form stays disabled until the
            // source dialog's OnClosed handler clears SourceController and re-enables it.
            if (SourceController == null)
            {
                Form.EnableForm(false);
                SourceController = new MultiPieceReportWorkbookSourceController(ViewFactory, Form.Model, Form.GetFormLocation());
                SourceController.OnCloseUpdate += MultiPiecesReportWorkbookSourceForm_OnCloseUpdate;
                SourceController.OnClosed += MultiPiecesReportWorkbookSourceForm_OnClosed;
                var parent = ViewFactory.CreateNativeWindow();
                SourceController.Open(parent);
            }
        }

        /// <summary>
        /// Update the Form Model with changes done on Source controller.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event args.</param>
        private void MultiPiecesReportWorkbookSourceForm_OnCloseUpdate(object sender, EventArgs e)
        {
            // This runs only when the source dialog is confirmed, and before the dialog closes. At
            // that point SourceController is still set, so the new choices can be copied and the
            // destination names rebuilt from them.
            if(SourceController !=null)
            {
                ChoicesData newPieces = SourceController.Model.ChoicesData;
                Form.Model.ChoicesData = newPieces;
                Form.Model.DestinationData = GetSuggestedNames(newPieces, Form.Model.DestinationData);
                // Unsubscribing means this controller instance reacts to its confirm only once.
                SourceController.OnCloseUpdate -= MultiPiecesReportWorkbookSourceForm_OnCloseUpdate;
            }
        }

        /// <summary>
        /// Verify if there are pieces with source not connected
        /// to current project.
        /// </summary>
        private void VerifyDifferentProject()
        {
            Form.Model.DifferentProjectData = Logic.GetDifferentProjectData();
        }

        /// <summary>
        /// Changed the label of the form to see that the user has cfifferent selection. 
        /// </summary>
        /// <param name="sender">Object sender.</param>
        /// <param name="e">Event args.</param>
        private  void MultiPiecesReportWorkbookSourceForm_OnClosed(object sender, EventArgs e)
        {
            if (SourceController != null)
            {
                // This fires on confirm and cancel alike. The label shows the "all" text only when
                // every source sheet is selected; otherwise it shows the "specific" text.
                bool isall = SourceController.Model.ChoicesData.Items.All(n => n.Selected);
                if (isall)
                {
                    Form.UpdateSourceIndex(SourceInfoAll);
                }
                else if (!isall)
                {
                    Form.UpdateSourceIndex(SourceInfoSpecific);
                }
                SourceController.OnClosed -= MultiPiecesReportWorkbookSourceForm_OnClosed;
                // Clearing the reference allows the next open request to create a fresh source
                // controller.
                SourceController = null;
                Form.EnableForm(true);
                VerifyDifferentProject();
                Form.Render();
                Form.ResetFocus();
            }
        }

        /// <summary>
        /// Get suggested names and sets the selection.
        /// </summary>
        /// <param name="choicesData">Choices data with pieceas per sheet.</param>
        /// <param name="piecesData">Source pieces.</param>
        private NewPiecesData GetSuggestedNames(ChoicesData choicesData, NewPiecesData piecesData = null)
        {
            // Builds the destination list from all context pieces. Piece templates are skipped,
            // and a piece found on a selected source sheet is not offered as a new workbook.
            var newPieces = new NewPiecesData();
            var asyncPieces = AsyncPieces();
            PieceBase piece = null;
            PieceData pieceData;
            foreach (PieceBase p in asyncPieces)
            {
                //It's not possible to create a workbook for a piece template
                if (p.SchemaType != "PieceTemplate")
                {
                    pieceData = new PieceData
                    {
                        PieceId = p.Id,
                        AvailablePiece = p.BaseName,
                        DestinationCell = string.Empty,
                        Name = GetSuggestedName(p.BaseName),
                        Selected = true
                    };
                    // A piece keeps its earlier check state when an earlier entry has the same
                    // suggested name. Otherwise it defaults to checked.
                    pieceData.Selected = GetPreviousSelection(piecesData, pieceData.Name);
                    foreach (var sheetPieces in choicesData.Items)
                    {
                        if(sheetPieces.Selected)
                        {
                            piece = sheetPieces.Pieces.FirstOrDefault(e => e.Id == pieceData.PieceId);
                            if (piece != null)
                                break;
                        }
                    }
                    if(piece == null)
                        newPieces.Pieces.Add(pieceData);
                }
            }
            // On a first build with no earlier selection, any piece whose base name appears on a
            // source sheet starts unchecked.
            if(piecesData == null)
            {
                foreach (var sheetPieces in choicesData.Items)
                {
                    piece = null;
                    foreach (var outPieceData in newPieces.Pieces) 
                    {
                        piece = sheetPieces.Pieces.FirstOrDefault(e => e.BaseName == outPieceData.AvailablePiece);
                        if (piece != null)
                            outPieceData.Selected = false;
                    }
                }
            }
            return newPieces;
        }

        /// <summary>
        /// Fired the event when the user want to create the new workbook.
        /// </summary>
        /// <param name="sender">Object sender.</param>
        /// <param name="e">Event args.</param>
        private async void Form_OnClickConfirm(object sender, EventArgs e)
        {
            try
            {
                // The source index is read before awaiting, so the check after creation uses the
                // choice made at click time. Index 0 together with chart sheets in the workbook
                // logs that chart sheets were not copied.
                var sourceSheetsIndex = Form.GetSourceSheetsIndex;
                await Confirm();
                ActiveReportWorkbook.VerifyChartSheets();
                if (sourceSheetsIndex == 0 && ActiveReportWorkbook.ExistsChartSheets)
                {
                    Log.LogEntry(LoggingLevelType.Warning, "Not all Sheets were reported. ObmeVo does not support chart sheets.");
                }
            }
            catch (Exception error)
            {
                Log.LogEntry(error);
            }
        }

        /// <summary>
        /// Event when the cancel button is clicked.
        /// </summary>
        /// <param name="sender">Object sender.</param>
        /// <param name="e">Event args.</param>
        private void Form_OnCancel(object sender, EventArgs e)
        {
            try
            {
                Cancel();
                // IsBusy is cleared right after the cancel request. Logic_OnFinish also clears it
                // when the run ends.
                IsBusy = false;
            }
            catch (Exception error)
            {
                Log.LogEntry("Error on cancel Multi piece report workbook form", error);
            }
        }

        /// <summary>
        /// Event to restore the cursor.
        /// </summary>
        /// <param name="sender">Object sender.</param>
        /// <param name="e">Event args.</param>
        private void Form_OnRestoreCursor(object sender, EventArgs e)
        {
            try
            {
                Logic.ExcelApp.RestoreCursor();
            }
            catch (Exception error)
            {
                Log.LogEntry(error);
            }
        }

        /// <summary>
        /// Create new Model to the Form. It's ready to work with form.
        /// </summary>
        private async Task<ReportMultiPiecesWorkbookData> CreateModel(NewPiecesData piecesData = null)
        {
            var model = new ReportMultiPiecesWorkbookData();
            // The sheet list is also kept in WorkbookPieces, so the model and the controller share
            // the same list instance.
            WorkbookPieces = await Logic.DetermineWorkbookPieces();
            model.ChoicesData.Items = WorkbookPieces;
            if(WorkbookPieces.Count > 0)
            {
                model.ChoicesData.Items.First();
            }
            // The destination list is built against all sheets here, with no filter on sheet
            // selection.
            model.DestinationData = GetSuggestedNames(WorkbookPieces, piecesData);
            return model;
        }

        /// <summary>
        /// Get if exits data about the new piece created and his check state.
        /// </summary>
        /// <param name="piecesData">New pieces data.</param>
        /// <param name="name">Name of the pieces data.</param>
        /// <returns>If exists return the check state else return true.</returns>
        private bool GetPreviousSelection(NewPiecesData piecesData, string name)
        {
            // With no earlier data, or no entry of the same name, the piece is checked.
            if (piecesData == null)
                return true;
            var piece = piecesData.Pieces.FirstOrDefault(x => x.Name == name);
            return piece != null ? piece.Selected : true;
        }

        /// <summary>
        /// Return the suggested name for that piece.
        /// </summary>
        /// <param name="workbookPieces">List of workbook pieces.</param>
        /// <param name="piecesData">Previous new pieces data.</param>
        /// <returns>Model of NewPiecesData with all the pieces.</returns>
        private NewPiecesData GetSuggestedNames(List<PiecesPerSheet> workbookPieces, NewPiecesData piecesData = null)
        {
            var newPieces = new NewPiecesData();
            var asyncPieces = AsyncPieces();
            PieceBase piece = null;
            PieceData pieceData;
            foreach (PieceBase p in asyncPieces)
            {
                //It's not possible to create a workbook for a piece template
                if (p.SchemaType != "PieceTemplate")
                {
                    pieceData = new PieceData
                    {
                        PieceId = p.Id,
                        AvailablePiece = p.BaseName,
                        DestinationCell = string.Empty,
                        Name = GetSuggestedName(p.BaseName),
                        Selected = true
                    };
                    pieceData.Selected = GetPreviousSelection(piecesData, pieceData.Name);
                    foreach (var sheetPieces in workbookPieces)
                    {
                        piece = sheetPieces.Pieces.FirstOrDefault(e => e.Id == pieceData.PieceId);
                        if (piece != null)
                            break;
                    }
                    if (piece == null)
                        newPieces.Pieces.Add(pieceData);
                }
            }
            return newPieces;
        }

        /// <summary>
        /// Return all the project pieces.
        /// </summary>
        /// <returns>Pieces of the report workbook context.</returns>
        private List<PieceBase> AsyncPieces()
        {
            return Logic.ReportWorkbook.Context.Pieces;
        }

        /// <summary>
        /// Method for create the replacements to the new workboooks.
        /// </summary>
        /// <returns>List of pairs of two pieces (Replacements)</returns>
        private List<NewWorkbookInfo> GetReplacements()
        {
            // Every new workbook receives the same list of selected source sheet ids.
            var selectedSheets = Form.GetSelectedSheets().Select(e => e.Id).ToList();

            var replacements = new List<NewWorkbookInfo>();
            foreach (var piece in Form.Model.DestinationData.Pieces)
            {
                if (piece.Selected)
                {
                    // A checked piece that is no longer in the workbook context is dropped without
                    // notice.
                    var destinationPiece = Logic.GetWorkbookContext().Pieces.FirstOrDefault(e => e.Id == piece.PieceId);
                    if (destinationPiece != null)
                        replacements.Add(new NewWorkbookInfo()
                        {
                            NewWorkbookName = piece.Name,
                            PieceReplacement = destinationPiece,
                            SheetIdsToCopy = selectedSheets
                        });
                }
            }
            return replacements;
        }

        /// <summary>
        /// Event Confirmed.
        /// </summary>
        private async Task Confirm()
        {
            try
            {
                Logic.ExcelApp.ShowWaitCursor();
                var replacements = GetReplacements();
                foreach (NewWorkbookInfo newWorkbook in replacements)
                {
                    // All names are checked before any workbook is created. The first name with
                    // restricted characters gets an error tooltip at its cell, and the run is
                    // abandoned.
                    if (PreviewFilterUtil.HasRestrictedValues(newWorkbook.NewWorkbookName))
                    {
                        System.Drawing.Point point = Form.GetRestrictedCell(newWorkbook.NewWorkbookName);
                        Form.ShowErrorTooltip(point.X, point.Y);
                        Logic.ExcelApp.RestoreCursor();
                        Form.DisableFormEvents(true);
                        return;
                    }
                }
                Form.EnableConfirmButton(false);
                IsBusy = true;
                // Each run gets a new token source, which Cancel and Logic_OnFinish inspect to
                // decide whether to cancel or close.
                CurrentCancel = new CancellationTokenSource();
                await Logic.ReplaceInputInNewWorbook(replacements, CurrentCancel.Token);
                // Clear the clipboard
                ClipBoard.Clear();
            }
            catch (Exception error)
            {
                Log.LogEntry(error);
            }
        }

        /// <summary>
        /// Event to cancel the workbook report.
        /// </summary>
        private void Cancel()
        {
            // A repeated cancel request while cancellation is pending does nothing. While busy,
            // the token is cancelled and Logic_OnFinish closes the form later. When idle, the form
            // closes immediately.
            if (CurrentCancel != null && CurrentCancel.IsCancellationRequested)
            {
                return;
            }
            else if (IsBusy)
            {
                CurrentCancel.Cancel();
            }
            else
            {
                Form.CloseForm();
            }

        }
        /// <summary>
        /// Fire event to close this controller.
        /// </summary>
        /// <param name="sender">Sender closed form.</param>
        /// <param name="e">Event args.</param>

        [ExcludeFromCodeCoverage]
        private void Form_FormClosed(object sender, EventArgs e)
        {
            OnClosed?.Invoke(this, e);
        }

        /// <summary>
        /// Event when the process is done.
        /// </summary>
        /// <param name="sender">Object sender.</param>
        /// <param name="e">Event args.</param>
        private void Logic_OnFinish(object sender, EventArgs e)
        {
            try
            {
                Logic.ExcelApp.RestoreCursor();
                Form.ShowCancelButton(false);
                Form.ShowCloseButton(true);
                Form.ShowConfirmButton(false);
            }
            catch (Exception error)
            {
                Log.LogEntry("Error OnFinish Multipiece Workbook form. ", error);
            }
            finally
            {
                // These steps run in finally so the busy flag and token are reset even if a UI
                // update throws. The form closes only when the run ended through cancellation.
                IsBusy = false;
                if (CurrentCancel != null && CurrentCancel.IsCancellationRequested)
                {
                    Form.CloseForm();
                }
                CurrentCancel = null;

            }

        }

        public string GetProcessPercentage(int progress, int total)
        {
            // Returns the share of progress in total as a percentage with up to two decimals. For
            // example, 1 of 3 gives "33.33%", 3 of 3 gives "100%", and 1 of 1000 gives ".1%"
            // because "###.##" prints no leading zero. A zero progress or zero total gives "0%".
            var result = "0%";
            
            if(progress!=0 && total != 0)
            {
                result = ((((double)progress / total) * 100).ToString("###.##")) + "%";
            }
            else
            {
                return result;
            }
            return result;
        }

        /// <summary>
        /// Event when one process was done and the progress bar must be updated.
        /// </summary>
        /// <param name="sender">Object sender.</param>
        /// <param name="args">Event args.</param>
        private void Logic_OnUpdate(object sender, string[] args)
        {
            try
            {
                // args holds [0] the piece id, [1] the status text, where "Done" marks success,
                // [2] a boolean text flag for a progress update, and [3]/[4] the progress and
                // total counts. An unknown piece id or malformed values throw, and the catch logs
                // the error.
                var pieceId = args[0];
                var progress = Convert.ToBoolean(args[2]);
                var finishMessage = args[1] == "Done";
                // Status rows are keyed by the piece's available name, not by the suggested
                // workbook name.
                var nameWorkbook = Form.Model.DestinationData.Pieces.FirstOrDefault(x => x.PieceId == args[0]).AvailablePiece;

                if (progress)
                {
                    var newDataRow = GetProcessPercentage(int.Parse(args[3]), int.Parse(args[4]));
                    Form.SetReportStatus(nameWorkbook, newDataRow);
                }
                else
                {
                    Form.SetReportStatus_ReportName(nameWorkbook, finishMessage);
                }
    
            }
            catch (Exception error)
            {                
                Log.LogEntry("Error OnUpdate Multipiece Workbook form. ", error);
            }
        }

        /// <summary>
        /// Get suggested name.
        /// </summary>
        /// <param name="name">Piece name.</param>
        private string GetSuggestedName(string name)
        {
            // "Part A" becomes "Part A Report". GetPreviousSelection matches on this name, so
            // changing the format resets earlier check states.
            return name + " Report";
        }
    }
}
