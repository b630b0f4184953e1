/*
 * Drives a dialog for turning a selection of worksheet cells into report copies for other pieces.
 * Open builds a model from the active sheet's selection, creates or reuses the form, and OnOpen
 * wires the form and logic events before showing it. Changing the source selection, by typing,
 * pressing Enter or using a separate cell picker, rebuilds the list of candidate pieces and their
 * suggested destinations, while grid edits move one row's destination. Confirm runs the
 * replacement asynchronously under a cancellation token. Progress arrives through Logic.OnUpdate
 * and completion through Logic.OnFinish, which clears the busy state and closes the form if a
 * cancel was requested.
 */
using LanroVel.Inspector;
using PolyWorksObmeVo.Controller.Factory;
using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Logic.UI.Forms;
using PolyWorksObmeVo.Logic.Util;
using PolyWorksObmeVo.Resources.Language;
using PolyWorksObmeVo.Util;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Controller.Forms
{
    public class MultiPieceReportController
    {
        #region Events

        /// <summary>
        /// Raised when the form reports it has closed, so the owner of this controller can drop it.
        /// </summary>
        public event EventHandler OnClosed;

        #endregion Events

        // ------------------------
        // Properties
        // ------------------------
        #region Properties

        private IClipboard Clipboard { get; set; }

        /// <summary>
        /// Source of the workbook, the selected and all formulas, the piece names and the
        /// asynchronous replacement; it also raises the progress, finish and cursor events handled
        /// below.
        /// </summary>
        private IMultiPiecesReportLogic Logic { get; set; }

        public IMultiPieceReportCellsForm Form { get; set; }

        public IExcelAsyncUtil ExcelAsyncUtilImp { get; set; }

        /// <summary>
        /// Works out the insert direction and the suggested destination ranges from a source range
        /// and a piece count.
        /// </summary>
        private MultiPieceDestination Destination { get; set; }

        /// <summary>
        /// Formulas found in the current source selection, refreshed by CreateModel and
        /// Selection_Change and fed to GetSuggestedNames.
        /// </summary>
        private List<IFormula> SelectedFormulas { get; set; }

        private List<PieceBase> CurrentPieces { get; set; }

        /// <summary>
        /// The cell picker that is currently open. It is shared by the source and destination
        /// pickers and is null when neither is open.
        /// </summary>
        private ISelectCellsController CellsSelectionController { get; set; }

        /// <summary>
        /// Created anew by each Confirm and set back to null by Logic_OnFinish. A cancel request on
        /// it also tells Logic_OnFinish to close the form.
        /// </summary>
        private CancellationTokenSource CurrentCancel { get; set; }

        /// <summary>
        /// True while Logic.ReplaceInput runs. Cancel uses it to choose between stopping the work
        /// and closing the form.
        /// </summary>
        private bool IsBusy { get; set; } = false;

        /// <summary>
        /// Native window passed as the owner when a cell picker is opened.
        /// </summary>
        private IExcelNativeWindow OwnerSelectForm { get; set; }

        /// <summary>
        /// Tooltip texts copied from the language model in OnOpen and shown when a typed or
        /// confirmed selection does not parse.
        /// </summary>
        public string WarningValidRange { get; set; }
        public string WarningValidCells { get; set; }

        private IViewFactory ViewFactory { get; set; }

        #endregion Properties

        // ------------------------
        // Constructor
        // ------------------------
        #region Constructor

        [ExcludeFromCodeCoverage]
        public MultiPieceReportController(IViewFactory viewFactory)
        {
            // Builds its own logic, bound to the application's active workbook, and leaves Form
            // null so that Open creates it from the model.
            ViewFactory = viewFactory;
            Form = null;
            Logic = new MultiPieceReportLogic(ObmeVoApp.App.ActiveWorkbook);
            CurrentPieces = new List<PieceBase>();
            Destination = new MultiPieceDestination();
            ExcelAsyncUtilImp = new ExcelAsyncUtilImp();
            Clipboard = ViewFactory.CreateClipBoard();
        }

        /// <summary>
        /// Takes the logic and the form from the caller; Open then reuses this form instead of
        /// creating one.
        /// </summary>
        public MultiPieceReportController(IMultiPiecesReportLogic logic, IMultiPieceReportCellsForm form, IViewFactory factory)
        {
            ViewFactory = factory;
            Form = form;
            Logic = logic;
            CurrentPieces = new List<PieceBase>();
            Destination = new MultiPieceDestination();
            Clipboard = ViewFactory.CreateClipBoard();
        }

        #endregion Constructor

        public void Open()
        {
            // A selection that IsAllRangeSelected flags is refused with a message box, and an
            // exception is raised before any form is created.
            if (IsAllRangeSelected())
            {
                ViewFactory.CreatePolyMessageBox().Show(language.RL0100, language.RL0037);
                throw new Exception("Error: All range selected on Add Pieces > Selected Cells");
            }
            try
            {
                // The model is always built from the current sheet selection, but it only reaches
                // the form when the factory has to create a new one.
                var data = CreateModel();
                Form = Form != null ? Form : ViewFactory.CreateMultiPieceReportCellsForm(data);

                CurrentPieces = Logic.ReportWorkbook.Context.Pieces;

                OwnerSelectForm = ViewFactory.CreateNativeWindow();
                // OnOpen must run after Form and OwnerSelectForm are set, because it subscribes to
                // the form and shows it.
                OnOpen();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void OnOpen()
        {
            // Each handler is removed before it is added, so calling OnOpen more than once never
            // attaches a handler twice.
            Form.OnSelectCells -= Form_OnSelectCells;
            Form.OnSelectCells += Form_OnSelectCells;

            Form.OnSelectDestinationCells -= Form_OnSelectDestinationCells;
            Form.OnSelectDestinationCells += Form_OnSelectDestinationCells;

            Form.OnUpdateDestinationCells -= Form_OnUpdateDestinationCells;
            Form.OnUpdateDestinationCells += Form_OnUpdateDestinationCells;

            Form.OnInsertDirectionClick -= Form_OnInsertDirectionClick;
            Form.OnInsertDirectionClick += Form_OnInsertDirectionClick;

            Form.OnSelectedCellsEdited -= Form_OnSelectedCellsEdited;
            Form.OnSelectedCellsEdited += Form_OnSelectedCellsEdited;

            Form.OnSelectedCellsPressEnter -= Form_OnSelectedCellsPressEnter;
            Form.OnSelectedCellsPressEnter += Form_OnSelectedCellsPressEnter;

            Logic.OnRestoreCursor -= Form_OnRestoreCursor;
            Logic.OnRestoreCursor += Form_OnRestoreCursor;

            Form.OnMultiPieceFormClosed -= Form_FormClosed;
            Form.OnMultiPieceFormClosed += Form_FormClosed;

            Form.OnClickConfirm -= Form_OnClickConfirm;
            Form.OnClickConfirm += Form_OnClickConfirm;

            Form.OnCancel -= Form_OnCancel;
            Form.OnCancel += Form_OnCancel;

            Form.OnTyping -= Form_OnTyping;
            Form.OnTyping += Form_OnTyping;

            Logic.OnFinish -= Logic_OnFinish;
            Logic.OnFinish += Logic_OnFinish;

            Logic.OnUpdate -= Logic_OnUpdate;
            Logic.OnUpdate += Logic_OnUpdate;

            var langModel = GetLangModel();
            WarningValidCells = langModel.WarningValidCells;
            WarningValidRange = langModel.WarningValidRange;

            Form.SetLangModel(langModel);

            // The warning is drawn before ShowForm, so it is visible as soon as the form opens.
            if (Logic.ReportWorkbook.PiecesOutOfRange)
            {
                Form.DrawWarning();
            }

            Form.ShowForm();
        }

        private MultiPieceCellLangModel GetLangModel()
        {
            return new MultiPieceCellLangModel()
            {
                FormTitle = language.RL0073,
                LblSourceCells = language.RL0074,
                LblDestinationCells = language.RL0086,
                BtnAddCells = language.RL0051,
                BtnCancel = language.RL0011,
                BtnClose = language.RL0012,
                AvailablePieces = language.RL0059,
                DestinationCell = language.RL0075,
                ColumnStatus = language.RL0062,
                TooltipMsgDirectionByColumn = language.RL0106,
                TooltipMsgDirectionByRow = language.RL0107,
                LblWarningManyPieces = language.RL0078,
                LblWarningEmptyCells = language.RL0109,
                WarningValidRange = language.RL0100,
                WarningValidCells = language.RL0101,
                WarningOutOfRange = language.RL0228
            };
        }

        /// <summary>
        /// Shared by the Enter and edit handlers. A string that parses as a range rebuilds the
        /// model; anything else only shows the invalid-range tooltip.
        /// </summary>
        private void OnSelectedCellsEdited(string newSelection)
        {
            string rangestring = newSelection;
            RangeSelection rangSelection;

            if (CanConvertStringToRange(rangestring, out rangSelection))
            {
                Selection_Change(rangestring);
            }
            else
            {
                Form.ShowToolTipWarningSelectedCells(WarningValidRange);
            }
        }

        /// <summary>
        /// Any exception thrown while parsing counts as an invalid range, and rangSelection stays
        /// null in that case.
        /// </summary>
        private bool CanConvertStringToRange(string rangestring, out RangeSelection rangSelection)
        {
            rangSelection = null;
            try
            {
                rangSelection = ConvertStringRange(rangestring);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        private RangeSelection ConvertStringRange(string rangestring)
        {
            return Logic.ReportWorkbook.ActiveSheet.GetRangeFromString(rangestring);
        }

        private string ConvertRangeToString(RangeSelection range)
        {
            return Logic.ReportWorkbook.ActiveSheet.GetStringFromRange(range);
        }

        /// <summary>
        /// Writes destinations into the model's piece rows in place and returns the same
        /// NewPiecesData. Row i gets the i-th suggested range, so the number of suggestions must
        /// not exceed the number of rows. For a suggested range from column 3 row 10 to column 5
        /// row 12, DestinationCell becomes the string for the single cell at column 3 row 10, and
        /// DestinationRange becomes the string for the whole block.
        /// </summary>
        private NewPiecesData SuggestCells(InsertDirection direction, ReportMultiPiecesData model)
        {
            var pieces = model.NewPiecesData.Pieces;
            var rangSelection = ConvertStringRange(model.SourceInfoData.SelectedCells);

            var suggestedDestionations = Destination.SuggestDestionations(rangSelection, model.NewPiecesData.Pieces.Count, direction);
            for (int row = 0; row < suggestedDestionations.Count; row++)
            {
                var rangeCell = suggestedDestionations[row];
                var RangeCellTopLeft = new RangeSelection()
                {
                    IndexFirstColumn = rangeCell.IndexFirstColumn,
                    IndexFirstRow = rangeCell.IndexFirstRow,
                    IndexLastColumn = rangeCell.IndexFirstColumn,
                    IndexLastRow = rangeCell.IndexFirstRow
                };
                var rangeDestinationTopLeft = ConvertRangeToString(RangeCellTopLeft);
                var rangeDestination = ConvertRangeToString(rangeCell);

                pieces[row].DestinationCell = rangeDestinationTopLeft;
                pieces[row].DestinationRange = rangeDestination;
            }
            return model.NewPiecesData;
        }

        /// <summary>
        /// Lets Destination choose the direction from the shape of the source selection, then fills
        /// the destinations as above.
        /// </summary>
        private NewPiecesData SuggestCells(ReportMultiPiecesData model)
        {
            var rangSelection = ConvertStringRange(model.SourceInfoData.SelectedCells);
            var direction = Destination.DetermineInsertDirection(rangSelection);
            SuggestCells(direction, model);
            return model.NewPiecesData;
        }

        /// <summary>
        /// The order of steps matters: GetSuggestedNames creates the piece rows, and SuggestCells
        /// then writes destination cells into those same rows.
        /// </summary>
        private ReportMultiPiecesData CreateModel()
        {
            var model = new ReportMultiPiecesData();
            model.SourceInfoData.SelectedCells = GetSelectedCells();

            // RangeHasUDFs is based on the workbook's own selected formulas, while
            // SelectedFormulas below comes from the selection string.
            if (Logic.ReportWorkbook.GetSelectedFormulas().Count > 0)
            {
                model.SourceInfoData.RangeHasUDFs = true;
            }
            else
            {
                model.SourceInfoData.RangeHasUDFs = false;
            }

            SelectedFormulas = Logic.GetSelectedFormulasAsync(model.SourceInfoData.SelectedCells);

            model.NewPiecesData = GetSuggestedNames(SelectedFormulas, Logic.GetAllFormulas());

            if (MultiplePiecesinUDFs(Logic.ReportWorkbook.Context.Pieces))
            {
                model.SourceInfoData.DisplayWarning = true;
            }
            else
            {
                model.SourceInfoData.DisplayWarning = false;
            }
            var rangeSelected = ConvertStringRange(model.SourceInfoData.SelectedCells);
            model.NewPiecesData = SuggestCells(model);

            return model;
        }

        /// <summary>
        /// Only rows that are ticked, have a destination cell and whose PieceId still matches a
        /// piece in the workbook context are replaced. Each replacement uses the top-left
        /// DestinationCell, not the full DestinationRange.
        /// </summary>
        private List<ReplaceInfo> CreateReplacements()
        {
            ReportMultiPiecesData model = Form.Model;
            List<PieceBase> pieces = Logic.ReportWorkbook.Context.Pieces;
            List<ReplaceInfo> replacements = new List<ReplaceInfo>();

            foreach (PieceData pieceInfo in model.NewPiecesData.Pieces)
            {
                PieceBase piece = pieces.FirstOrDefault(e => e.Id == pieceInfo.PieceId);

                if (piece != null && pieceInfo.Selected && !string.IsNullOrEmpty(pieceInfo.DestinationCell))
                {
                    replacements.Add(new ReplaceInfo
                    {
                        Destiny = pieceInfo.DestinationCell,
                        Piece = piece
                    });
                }
            }
            return replacements;
        }

        /// <summary>
        /// Errors are logged and not rethrown, and the cursor is restored in every case. IsBusy is
        /// set only after the replacements are built, so a failure while building them leaves the
        /// form closable by Cancel. The clipboard is cleared only when ReplaceInput completes
        /// without an exception.
        /// </summary>
        public async Task Confirm()
        {
            try
            {
                ShowWaitCursor();
                Form.EnableConfirmButton(false);
                string SelectedCells = Form.Model.SourceInfoData.SelectedCells;
                List<ReplaceInfo> replacements = CreateReplacements();
                IsBusy = true;
                CurrentCancel = new CancellationTokenSource();
                await Logic.ReplaceInput(SelectedCells, replacements, CurrentCancel.Token);
                Clipboard.Clear();
            }
            catch (Exception ex)
            {
                Log.LogEntry(ex);
            }
            finally
            {
                RestoreCursor();
            }
        }

        /// <summary>
        /// Called three ways. A second cancel after a request is ignored. A cancel during a running
        /// replacement only signals the token, and the form is closed later by Logic_OnFinish. A
        /// cancel when idle closes the form at once.
        /// </summary>
        private void Cancel()
        {
            if (CurrentCancel != null && CurrentCancel.IsCancellationRequested)
            {
                return;
            }

            if (IsBusy)
            {
                CurrentCancel.Cancel();
                return;
            }
            Form.CloseForm();
        }

        /// <summary>
        /// Splits the selection string on ':' and flags it only when the second part is exactly
        /// "1048576". For example, "1:1048576" returns true, while "A1:B2" or a single cell returns
        /// false.
        /// </summary>
        private bool IsAllRangeSelected()
        {
            string[] parts = GetSelectedCells().Split(':');
            if (parts.Length > 1 && parts[1].Equals("1048576"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns "0%" when either value is zero. Otherwise it formats progress/total*100 with up
        /// to two decimals, for example 1 of 3 gives "33.33%" and 2 of 4 gives "50%".
        /// </summary>
        public string GetProcessPercentage(int progress, int total)
        {
            string percentage = "0%";

            if (progress != 0 && total != 0)
            {
                double val = (1.0 * progress / total) * 100;
                percentage = val.ToString("###.##") + "%";
            }
            else
            {
                return percentage;
            }

            return percentage;
        }

        // ------------
        // Events
        // ------------
        private async void Form_OnClickConfirm(object sender, ConfirmEventParams e)
        {
            try
            {
                var selection = e.SelectedCells;
                RangeSelection range;
                if (CanConvertStringToRange(selection, out range))
                {
                    // Form events are switched off before the await, so edits made during the
                    // replacement do not change the model being processed.
                    Form.DisableFormEvents();
                    await Confirm();
                }
                else
                {
                    Form.ShowToolTipWarningSelectedCells(WarningValidCells);
                }
            }
            catch (Exception ex)
            {
                Log.LogEntry(ex);
            }
            finally
            {
                // Runs after Confirm has finished or failed, so a later Cancel closes the form
                // instead of signalling a finished token.
                IsBusy = false;
            }
        }

        private void Form_OnCancel(object sender, EventArgs e)
        {
            try
            {
                Cancel();
                // Cleared even after a cancel request, so that Cancel is not signalled a second
                // time.
                IsBusy = false;
            }
            catch (Exception ex)
            {
                Log.LogEntry(ex);
            }
        }

        private void Form_OnTyping(object sender, EventArgs e)
        {
            // Reads the sender's Text property by reflection and tries to select it on the sheet
            // as the user types. Half-typed addresses that do not select are ignored.
            var val = sender.GetType().GetProperty("Text").GetValue(sender);
            try
            {
                Logic.ReportWorkbook.ActiveSheet.SelectRange(val.ToString());
            }
            catch (Exception) { }
        }

        [ExcludeFromCodeCoverage]
        private void Form_FormClosed(object sender, EventArgs e)
        {
            OnClosed?.Invoke(this, e);
        }

        private void Form_OnRestoreCursor(object sender, EventArgs e)
        {
            RestoreCursor();
        }

        /// <summary>
        /// Recomputes every row's destination in the chosen direction, replacing any destination
        /// set by hand.
        /// </summary>
        private void Form_OnInsertDirectionClick(object sender, InsertDirection e)
        {
            try
            {
                Form.Model.NewPiecesData = SuggestCells(e, Form.Model);
                Form.RenderNewPieces();
            }
            catch (Exception ex)
            {
                Log.LogEntry(ex);
            }
        }

        private void Form_OnSelectedCellsPressEnter(object sender, SelectedCellsEdited e)
        {
            OnSelectedCellsEdited(e.SelectedCells);
        }

        private void Form_OnSelectedCellsEdited(object sender, SelectedCellsEdited e)
        {
            // Leaving the field with an unchanged selection skips the rebuild, which would
            // otherwise reset the piece rows.
            if (Form.Model.SourceInfoData.SelectedCells == e.SelectedCells)
                return;
            OnSelectedCellsEdited(e.SelectedCells);
        }

        /// <summary>
        /// Leaves only the Close button visible once the replacement ends. The finally block always
        /// clears the busy flag and the token. It also carries out the close that Cancel deferred
        /// when a cancel was requested.
        /// </summary>
        private void Logic_OnFinish(object sender, EventArgs e)
        {
            try
            {
                RestoreCursor();
                Form.ShowCancelButton(false);
                Form.ShowCloseButton(true);
                Form.ShowConfirmButton(false);
            }
            catch (Exception ex)
            {
                Log.LogEntry("Error OnFinish Multipiece Cells form. ", ex);
            }
            finally
            {
                IsBusy = false;
                if (CurrentCancel != null && CurrentCancel.IsCancellationRequested)
                {
                    Form.CloseForm();
                }
                CurrentCancel = null;
            }
        }

        /// <summary>
        /// Expects args as piece id, a status equal to "Done" when replaced, an apply-mode flag,
        /// then progress and total. In apply mode the row shows a percentage; otherwise it shows
        /// the replaced state. An unknown piece id, missing arguments or unparsable numbers throw
        /// here and are only logged.
        /// </summary>
        private void Logic_OnUpdate(object sender, string[] args)
        {
            try
            {
                _ = args[0];            //pieceId
                bool apply_mode = Convert.ToBoolean(args[2]); //ApplyMode
                bool is_replaced = args[1] == "Done"; //bool isReplaced
                string pieceName = Form.Model.NewPiecesData.Pieces.Where(x => x.PieceId == args[0]).FirstOrDefault().AvailablePiece;
                if (apply_mode)
                {
                    string replacedProgress = GetProcessPercentage(int.Parse(args[3]), int.Parse(args[4]));
                    Form.SetReportStatus(pieceName, replacedProgress);
                }
                else
                {
                    Form.SetReportStatus_ReportName(pieceName, is_replaced);
                }
            }
            catch (Exception ex)
            {
                Log.LogEntry("Error OnUpdate Multipiece Cells form. ", ex);
            }
        }

        // ------------
        // Application
        // ------------
        private void ShowWaitCursor()
        {
            Logic.ExcelApp.ShowWaitCursor();
        }

        private void RestoreCursor()
        {
            Logic.ExcelApp.RestoreCursor();
        }

        /// <summary>
        /// If reading the selection fails, this returns " -" instead of throwing.
        /// </summary>
        private string GetSelectedCells()
        {
            try
            {
                return Logic.ReportWorkbook.ActiveSheet.GetSelection();
            }
            catch (Exception)
            {
                return " -";
            }
        }

        /// <summary>
        /// Hides the dialog while the picker is open. The picker's OK goes to Selection_Change and
        /// its close goes to the shared cleanup below.
        /// </summary>
        private void Form_OnSelectCells(object sender, EventArgs e)
        {
            Form.HideForm();
            var selection = GetSelectedCells();
            CellsSelectionController = new SelectCellsController(selection, Form.GetFormLocation(), Logic.ReportWorkbook, ViewFactory);
            CellsSelectionController.OnClosed += SelectCellsForm_OnClosed;
            CellsSelectionController.OnOk += SelectCellsForm_OnOk;
            CellsSelectionController.Open(OwnerSelectForm);
        }

        /// <summary>
        /// Cleanup shared by the source and destination pickers. The null check makes a repeated
        /// close harmless. The model's source cells are selected on the sheet again, undoing
        /// whatever the picker left selected, before the form reappears. Render errors are
        /// swallowed so the form still shows.
        /// </summary>
        private void SelectCellsForm_OnClosed(object sender, EventArgs e)
        {
            if (CellsSelectionController != null)
            {
                CellsSelectionController.OnClosed -= SelectCellsForm_OnClosed;
                CellsSelectionController.Destroy();
                CellsSelectionController = null;
                string SelectedCells = Form.Model.SourceInfoData.SelectedCells;
                Logic.ReportWorkbook.ActiveSheet.SelectRange(SelectedCells);
                Form.ShowForm();
                try
                {
                    Form.Render();
                }
                catch (Exception) { }
            }
        }

        private void SelectCellsForm_OnOk(object sender, EventArgs e)
        {
            if (CellsSelectionController != null)
            {
                Selection_Change(CellsSelectionController.SelCells);
            }
        }

        /// <summary>
        /// Repeats CreateModel's steps on the form's live model. Because NewPiecesData is rebuilt,
        /// any ticks or destinations already edited in the grid are discarded.
        /// </summary>
        private void Selection_Change(string target)
        {
            Form.Model.SourceInfoData.SelectedCells = target;

            if (Logic.ReportWorkbook.GetSelectedFormulas().Count > 0)
            {
                Form.Model.SourceInfoData.RangeHasUDFs = true;
            }
            else
            {
                Form.Model.SourceInfoData.RangeHasUDFs = false;
            }

            if (MultiplePiecesinUDFs(Logic.ReportWorkbook.Context.Pieces))
            {
                Form.Model.SourceInfoData.DisplayWarning = true;
            }
            else
            {
                Form.Model.SourceInfoData.DisplayWarning = false;
            }

            SelectedFormulas = Logic.GetSelectedFormulasAsync(Form.Model.SourceInfoData.SelectedCells);

            Form.Model.NewPiecesData = GetSuggestedNames(SelectedFormulas, Logic.GetAllFormulas());

            RangeSelection range = ConvertStringRange(target);

            Form.Model.NewPiecesData = SuggestCells(Form.Model);

            try
            {
                Form.Render();
            }
            catch (Exception) { }

            Form.ResetFocus();
        }

        /// <summary>
        /// Linear search for an exact, case-sensitive match.
        /// </summary>
        private bool IsInList(List<string> excludePieces, string name)
        {
            for (int i = 0; i < excludePieces.Count; i++)
            {
                if (excludePieces[i] == name)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Builds the grid rows. The first pass collects the Params[2] values of the selected
        /// formulas whose piece name resolves. The second pass adds one row per non-template piece,
        /// skipping any piece whose Id or BaseName was collected. A row starts ticked but is
        /// unticked when any formula in the workbook resolves to that piece's base name.
        /// </summary>
        private NewPiecesData GetSuggestedNames(List<IFormula> selectedFormulas, List<IFormula> allFormulas)
        {
            NewPiecesData suggestedPiecesData = new NewPiecesData();
            List<PieceBase> pieces = AsyncPieces();

            List<string> piecesInFormulas = new List<string>();

            foreach (IFormula tempFormula in selectedFormulas)
            {
                string tempPieceName = Logic.GetPieceName(pieces, (string)tempFormula.Params[2]);
                if (string.IsNullOrEmpty(tempPieceName))
                {
                    continue;
                }

                var pieceNameSelect = piecesInFormulas.FirstOrDefault(f => f == tempPieceName);

                if (pieceNameSelect == null)
                {
                    piecesInFormulas.Add((string)tempFormula.Params[2]);
                }
            }

            foreach (PieceBase tempPiece in pieces)
            {
                if (tempPiece.SchemaType == "PieceTemplate")
                {
                    continue;
                }

                PieceData tempPieceData = new PieceData
                {
                    PieceId = tempPiece.Id,
                    AvailablePiece = tempPiece.BaseName,
                    DestinationCell = string.Empty,
                    Name = GetSuggestedName(tempPiece.BaseName),
                    Selected = true
                };

                if (IsInList(piecesInFormulas, tempPiece.Id) || IsInList(piecesInFormulas, tempPiece.BaseName))
                {
                    continue; //no se muestra en tabla
                }
                else
                {
                    foreach (IFormula tempFormula in allFormulas)
                    {
                        if (Logic.GetPieceName(pieces, (string)tempFormula.Params[2]) == tempPieceData.AvailablePiece)
                        {
                            tempPieceData.Selected = false;
                        }
                    }
                    suggestedPiecesData.Pieces.Add(tempPieceData); //copiar
                }
            }
            return suggestedPiecesData;
        }

        private List<PieceBase> AsyncPieces()
        {
            return Logic.ReportWorkbook.Context.Pieces;
        }

        /// <summary>
        /// Returns true once the selected formulas refer to two distinct pieces. Each reference is
        /// matched by Id first and then by BaseName; one that matches neither counts as an empty
        /// id. For example, references "P1", "P1", "P2" return true at "P2". Formulas with no piece
        /// reference are skipped, and any exception yields false.
        /// </summary>
        private bool MultiplePiecesinUDFs(List<PieceBase> piecesData)
        {
            try
            {
                List<String> piecesIdList = new List<string>();
                List<IFormula> udfs = Logic.ReportWorkbook.GetSelectedFormulas();
                int i = 0;
                while (i < udfs.Count)
                {
                    if (udfs[i].Context.PieceIdOrName == null)
                    {
                        i++;
                        continue;
                    }
                    _ = udfs[i].Params[2];
                    string pieceId = string.Empty;
                    var p = piecesData.FirstOrDefault(e => e.Id == udfs[i].Context.PieceIdOrName);
                    if (p != null)
                    {
                        pieceId = p.Id;
                    }
                    else
                    {
                        p = piecesData.FirstOrDefault(e => e.BaseName == udfs[i].Context.PieceIdOrName);
                        if (p != null)
                        {
                            pieceId = p.Id;
                        }
                    }
                    var exist = piecesIdList.FirstOrDefault(e => e == pieceId);
                    if (exist == null)
                    {
                        piecesIdList.Add(pieceId);
                        if (piecesIdList.Count > 1)
                        {
                            return true;
                        }
                    }
                    i++;
                }
            }
            catch (Exception)
            { }
            return false;
        }

        /// <summary>
        /// For example, base name "Bracket" gives "Bracket Report".
        /// </summary>
        private string GetSuggestedName(string name)
        {
            return name + " Report";
        }

        /// <summary>
        /// Moves the row's destination to a new top-left cell and keeps the size of its current
        /// DestinationRange. For example, a 3-column by 2-row range moved to column 5 row 10 ends
        /// at column 7 row 11. If DestinationRange itself does not parse, the exception reaches the
        /// caller.
        /// </summary>
        private void UpdateDestinationCell(PieceData piece, string destinationCellStr)
        {
            RangeSelection range;
            if (CanConvertStringToRange(destinationCellStr, out range))
            {
                RangeSelection rangeDestination = ConvertStringRange(piece.DestinationRange);

                RangeSelection tempRange = new RangeSelection()
                {
                    IndexFirstColumn = range.IndexFirstColumn,
                    IndexFirstRow = range.IndexFirstRow,
                    IndexLastColumn = range.IndexFirstColumn + rangeDestination.Cols - 1,
                    IndexLastRow = range.IndexFirstRow + rangeDestination.Rows - 1
                };

                piece.DestinationCell = destinationCellStr;
                piece.DestinationRange = ConvertRangeToString(tempRange);
            }
            else
            {
                Form.ShowToolTipWarningGrid(language.RL0101);
            }
        }

        private void Form_OnUpdateDestinationCells(object sender, UpdateDestinationCellEvent e)
        {
            try
            {
                // Addresses are upper-cased before they are parsed and stored. An out-of-range row
                // index throws and is logged.
                string destinationCell = e.DestinationCellNewValue.ToUpper();
                PieceData pieceSelected = Form.Model.NewPiecesData.Pieces[e.IndexPiece];

                UpdateDestinationCell(pieceSelected, destinationCell);
                Form.RenderNewPieces();
            }
            catch (Exception ex)
            {
                Log.LogEntry(ex);
            }
        }

        private void Form_OnSelectDestinationCells(object sender, GridCellEvent e)
        {
            // The row is stored so that the picker's OK callback knows which piece to update; the
            // same cleanup as for the source picker runs on close.
            Form.Model.NewPiecesData.CurrentRow = e.RowIndex;
            Form.HideForm();
            var selection = GetSelectedCells();
            CellsSelectionController = new SelectCellsController(selection, Form.GetFormLocation(), false, Form.Model.NewPiecesData.Pieces[e.RowIndex].AvailablePiece, Logic.ReportWorkbook, ViewFactory);
            CellsSelectionController.OnClosed += SelectCellsForm_OnClosed;
            CellsSelectionController.OnOk += SelectDestinationCellForm_OnOk;
            CellsSelectionController.Open(OwnerSelectForm);
        }

        private void SelectDestinationCellForm_OnOk(object sender, EventArgs e)
        {
            if (CellsSelectionController != null)
            {
                SelectionDestinationChanged(CellsSelectionController.SelCells);
            }
        }

        private void SelectionDestinationChanged(string target)
        {
            try
            {
                if (Form.Model.NewPiecesData.CurrentRow != -1)
                {
                    var pieceSelected = Form.Model.NewPiecesData.Pieces[Form.Model.NewPiecesData.CurrentRow];
                    // Only the part before ':' is used, so picking "B4:D6" sets B4 as the top-left
                    // cell. A CurrentRow of -1 skips the update but still re-renders.
                    var destinationCellSelected = target.Split(':')[0];
                    UpdateDestinationCell(pieceSelected, destinationCellSelected);
                }
                Form.Render();
            }
            catch (Exception) { }
        }
    }
}
