/*
 * Runs a dialog that lists the source sheets of a report workbook together with their pieces,
 * suggests a new sheet name for each piece and hands the chosen name/piece pairs to the report
 * logic. Open loads the workbook pieces, builds the model (source sheet choices plus suggested
 * destination names), corrects invalid names, creates the form, subscribes to form and logic
 * events and shows it. Confirm checks the names, collects the selected pieces and awaits
 * Logic.ReplaceInputInNewSheet with a fresh cancellation token. The logic reports back through
 * OnUpdate for progress and OnFinish at the end. IsBusy and CurrentCancel are shared between
 * Confirm, Cancel and Logic_OnFinish and decide whether Cancel stops running work or closes the
 * form.
 */
using PolyWorksObmeVo.Controller.Factory;
using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Logic.UI.Forms;
using PolyWorksObmeVo.Logic.Util;
using PolyWorksObmeVo.Resources.Language;
using PolyWorksObmeVo.Util;
using PWInspector.Common.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Drawing;
using Log = PolyWorksObmeVo.Util.Log;

namespace PolyWorksObmeVo.Controller.Forms
{
    public class MultiPieceReportSheetsController : LogicBase
    {
        public event EventHandler OnClosed;

        private IPolyMessageBox MessageBox { get; set; }

        public IMultiPieceReportSheetsForm Form { get; set; }

        public IMultiPiecesReportLogic Logic { get; set; }

        private IViewFactory Factory { get; set; }

        private IClipboard Clipboard { get; set; }

        private SheetNameValidation SheetNameValidation { get; set; }

        /// <summary>
        /// Open replaces this with the workbook context's piece list; Confirm matches destination
        /// rows to pieces by Id here, so rows whose piece is missing are silently skipped.
        /// </summary>
        public List<LanroVel.Inspector.PieceBase> CurrentPieces { get; set; }

        /// <summary>
        /// Set by CreateModel and reused by Form_OnSelectedSheetChanged, so suggestions for another
        /// source sheet are rebuilt without asking the logic again.
        /// </summary>
        public List<PiecesPerSheet> SheetPieces { get; set; } 

        /// <summary>
        /// A new source is created for each Confirm run and cleared in Logic_OnFinish; Cancel reads
        /// it to tell a repeated cancel from a first one.
        /// </summary>
        private CancellationTokenSource CurrentCancel { get; set; }

        /// <summary>
        /// True only from just before ReplaceInputInNewSheet starts until finish or cancel; it
        /// decides whether Cancel requests cancellation or closes the form.
        /// </summary>
        private bool IsBusy { get; set; }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public MultiPieceReportSheetsController(IViewFactory factory)
        {
            Factory = factory;
            Form = null;
            Logic = new MultiPieceReportLogic(ObmeVoApp.App.ActiveWorkbook);
            CurrentPieces = new List<LanroVel.Inspector.PieceBase>();
            SheetNameValidation = new SheetNameValidation();
            MessageBox = factory.CreatePolyMessageBox();
            Clipboard = factory.CreateClipBoard();
        }

        /// <summary>
        /// Form is injected here, so OnOpen can be called directly without going through Open.
        /// </summary>
        public MultiPieceReportSheetsController(IMultiPiecesReportLogic logic, IMultiPieceReportSheetsForm form, IPolyMessageBox msgBox, IViewFactory factory)
        {
            Factory = factory;
            Form = form;
            Logic = logic;
            SheetNameValidation = new SheetNameValidation();
            CurrentPieces = new List<LanroVel.Inspector.PieceBase>();
            MessageBox = msgBox;
            Clipboard = factory.CreateClipBoard();
        }

        /// <summary>
        /// The order matters: pieces first, then the model (which awaits the sheet grouping), then
        /// name correction with its flag, then the form built from that model.
        /// </summary>
        public async Task Open()
        {
            try
            {
                CurrentPieces = Logic.ReportWorkbook.Context.Pieces;
                var model = await CreateModel();
                model.DestinationData.RenamedPieces = RenameDestinationSheetsRequired(model.DestinationData);
                Form = Factory.CreateMultiPieceReportSheetsForm(model);
                // Needs the form's model, so it must run after the form is created; with no
                // selection it only clears the different-project state.
                VerifyDifferentProject();
                OnOpen();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Each handler is removed before it is added, so calling OnOpen more than once still
        /// leaves one subscription per event and no handler fires twice.
        /// </summary>
        public void OnOpen()
        {
            Form.OnClosedForm -= Form_FormClosed;
            Form.OnClosedForm += Form_FormClosed;

            Form.OnClickConfirm -= Form_OnClickConfirm;
            Form.OnClickConfirm += Form_OnClickConfirm;

            Form.OnSelectedSheetChanged -= Form_OnSelectedSheetChanged;
            Form.OnSelectedSheetChanged += Form_OnSelectedSheetChanged;

            Logic.OnRestoreCursor -= Form_OnRestoreCursor;
            Logic.OnRestoreCursor += Form_OnRestoreCursor;

            Form.OnCancel -= Form_OnCancel;
            Form.OnCancel += Form_OnCancel;

            Logic.OnFinish -= Logic_OnFinish;
            Logic.OnFinish += Logic_OnFinish;

            Logic.OnUpdate -= Logic_OnUpdate;
            Logic.OnUpdate += Logic_OnUpdate;

            Form.SetLangModel(GetLangModel());
            if (Logic.ReportWorkbook.PiecesOutOfRange)
            {
                Form.DrawWarning();
            }

            Form.ShowForm();
        }

        private MultiPieceSheetLangModel GetLangModel()
        {
            return new MultiPieceSheetLangModel
            {
                FormTitle = language.RL0069,
                LblSourceSheet = language.RL0070,
                LblNewSheets = language.RL0071,
                BtnAddSheets = language.RL0081,
                BtnCancel = language.RL0011,
                BtnClose = language.RL0012,
                PiecesToReport = language.RL0059,
                NewSheetNames = language.RL0072,
                ColumnStatus = language.RL0062,
                WarningNameModified = language.RL0142,
                WarningNoData = language.RL0110,
                WarningManyPieces = language.RL0078,
                WarningNotConnectedProject = language.RL0207,
                DescriptionNoData = language.RL0112,
                DescriptionNoPieces = language.RL0105,
                ErrorTooltip = language.RL0095,
                WarningOutOfRange = language.RL0228,
            };
        }

        /// <summary>
        /// An index outside Items, including the -1 default when there are no source sheets, clears
        /// the flag instead of asking the logic; otherwise any count above zero sets it.
        /// </summary>
        private void VerifyDifferentProject()
        {
            var choice = Form.Model.ChoicesData.SelectedIndex;
            if (choice < 0 || choice >= Form.Model.ChoicesData.Items.Count)
            {
                Form.Model.DifferentProjectState = false;
                return;
            }
            var selected = Form.Model.ChoicesData.Items[choice];
            var diffProjects = Logic.GetDifferentProjectCount(selected.Sheet);

            Form.Model.DifferentProjectState = diffProjects > 0;
        }

        /// <summary>
        /// Rewrites invalid names in place with the validator's suggestion and returns true if at
        /// least one name was changed; valid names are left untouched and an empty list returns
        /// false.
        /// </summary>
        private bool RenameDestinationSheetsRequired(NewPiecesData destPiecesToRename)
        {
            var warningRequired = false;
            foreach (var piece in destPiecesToRename.Pieces)
            {
                var valid = SheetNameValidation.IsValid(piece.Name);
                if (!valid)
                {
                    var newName = SheetNameValidation.SuggestValidName(piece.Name);
                    piece.Name = newName;
                    warningRequired = true;
                }
            }

            return warningRequired;
        }

        /// <summary>
        /// Rebuilds the destination list for the newly chosen source sheet, corrects names and
        /// refreshes the different-project flag before pushing the data to the form; an
        /// out-of-range index leaves the form's current data as it is.
        /// </summary>
        private void Form_OnSelectedSheetChanged(object sender, EventArgs e)
        {
            var sheetOptions = Form.Model.ChoicesData.Items;
            var sheetSelectedIndex = Form.Model.ChoicesData.SelectedIndex;
            if (sheetSelectedIndex >= 0 && sheetSelectedIndex < sheetOptions.Count)
            {
                var optionSelected = sheetOptions[sheetSelectedIndex];
                var newPiecesData = GetSuggestedNames(SheetPieces, optionSelected);
                bool renameRequired = RenameDestinationSheetsRequired(newPiecesData);
                newPiecesData.RenamedPieces = renameRequired;
                VerifyDifferentProject();

                Form.SetNewDestinationPieceData(newPiecesData);
            }
        }

        private void ShowDestinationSheetsRenamedWarning()
        {
            Form.SetWindowStateRenamedSheets();
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private async void Form_OnClickConfirm(object sender, EventArgs e)
        {
            await Confirm();
            IsBusy = false;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private void Form_OnRestoreCursor(object sender, EventArgs e)
        {
            try
            {
                Logic.ExcelApp.RestoreCursor();
            }
            catch (Exception err)
            {
                Log.LogEntry(err);
            }
        }

        /// <summary>
        /// Errors are logged rather than rethrown because this runs as a form event handler.
        /// </summary>
        private void Form_OnCancel(object sender, EventArgs e)
        {
            try
            {
                Cancel();
                IsBusy = false;
            }
            catch (Exception err)
            {
                Log.LogEntry("Error on cancel Multi piece report sheets form", err);
            }
        }

        /// <summary>
        /// Builds the choices from the logic's sheet grouping and picks the active sheet's entry;
        /// if there are no groupings, SelectedIndex stays -1 and the destination list holds every
        /// non-template piece.
        /// </summary>
        public async Task<ReportMultiPiecesSheetsData> CreateModel()
        {
            PiecesPerSheet itemSelected = null;
            var model = new ReportMultiPiecesSheetsData();
            SheetPieces = await Logic.DetermineSheetPieces();
            model.ChoicesData.Items = SheetPieces;

            try
            {
                // The first sheet's name is a fallback: if reading ActiveSheet throws, that value
                // is kept; if Sheets is empty as well, ActiveSheet stays null.
                model.ChoicesData.ActiveSheet = Logic.ReportWorkbook.Sheets[0].Name;
                model.ChoicesData.ActiveSheet = Logic.ReportWorkbook.ActiveSheet.Name;
            }
            catch (Exception ex)
            {
                Log.LogEntry("Error on getting active sheet: ", ex);
            }

            if (SheetPieces.Count > 0)
            {
                // First requires a grouping whose sheet name equals ActiveSheet; if none matches
                // it throws, and the exception propagates out of Open.
                itemSelected = model.ChoicesData.Items.First(x => x.Sheet.Name == model.ChoicesData.ActiveSheet);
                model.ChoicesData.SelectedIndex = model.ChoicesData.Items.IndexOf(itemSelected);
            }

            model.DestinationData = GetSuggestedNames(SheetPieces, itemSelected);

            return model;
        }

        /// <summary>
        /// Template pieces are skipped. Without a chosen sheet every piece is listed and selected.
        /// With one, pieces already on that sheet (matched by Id) are left out, and the others are
        /// listed but unselected when any sheet holds a piece with the same base name. Example:
        /// piece A on S1, piece B on S2, S2 chosen gives one row for A, unselected; B is omitted.
        /// </summary>
        private NewPiecesData GetSuggestedNames(List<PiecesPerSheet> sheetPieces, PiecesPerSheet selectedChoice = null)
        {
            var model = new NewPiecesData();

            foreach (var piece in AsyncPieces())
            {
                if (piece.SchemaType == "PieceTemplate") { continue; }

                var data = new PieceData()
                {
                    PieceId = piece.Id,
                    AvailablePiece = piece.BaseName,
                    DestinationCell = string.Empty,
                    Name = GetSuggestedName(piece.BaseName),
                    Selected = true
                };

                if (selectedChoice != null)
                {
                    var isFound = selectedChoice.Pieces.FirstOrDefault(e => e.Id == data.PieceId);
                    if (isFound == null)
                    {
                        foreach (var sheet in sheetPieces)
                        {
                            var findPieceName = sheet.Pieces.FirstOrDefault(f => f.BaseName == data.AvailablePiece);
                            if (findPieceName != null)
                            {
                                data.Selected = false;
                            }
                        }

                        model.Pieces.Add(data);
                    }
                    continue;
                }

                model.Pieces.Add(data);
            }

            return model;
        }

        /// <summary>
        /// Returns the workbook context's piece list, the same list Open assigns to CurrentPieces.
        /// </summary>
        private List<LanroVel.Inspector.PieceBase> AsyncPieces()
        {
            return Logic.ReportWorkbook.Context.Pieces;
        }

        /// <summary>
        /// The wait cursor is shown first, so every early exit has to restore it: index -1 goes
        /// through Logic_OnFinish, and a restricted name restores it directly.
        /// </summary>
        public async Task Confirm()
        {
            try
            {
                Logic.ExcelApp.ShowWaitCursor();

                var index = Form.Model.ChoicesData.SelectedIndex;

                // Calling Logic_OnFinish directly gives the same end state as a finished run:
                // cursor restored, Close shown, Confirm and Cancel hidden.
                if (index == -1) // If there is no sheets to read from then makes no sense to add a new one
                {
                    Logic_OnFinish(null, new EventArgs());
                    return;
                }

                if (index >= 0 && index < Form.Model.ChoicesData.Items.Count)
                {
                    PiecesPerSheet sheet = Form.Model.ChoicesData.Items[index];
                    List<PieceData> pieceData = Form.Model.DestinationData.Pieces;
                    List<NewSheetInfo> data = new List<NewSheetInfo>();

                    foreach (PieceData pieceToRename in pieceData)
                    {
                        // A single restricted name stops the whole confirm before anything is
                        // queued; the tooltip is placed on that name's cell and form events are
                        // disabled.
                        if (PreviewFilterUtil.HasRestrictedValues(pieceToRename.Name))
                        {
                            Point pointToError = Form.GetRestrictedCell(pieceToRename.Name);
                            Form.ShowErrorTooltip(pointToError.X, pointToError.Y);
                            Logic.ExcelApp.RestoreCursor();
                            Form.DisableFormEvents(true);

                            return;
                        }

                        LanroVel.Inspector.PieceBase piece = CurrentPieces
                            .FirstOrDefault(e => e.Id == pieceToRename.PieceId);

                        // Only rows that are still selected and whose Id matches a loaded piece
                        // become new sheets.
                        if (piece != null && pieceToRename.Selected)
                        {
                            data.Add(new NewSheetInfo
                            {
                                NewSheetName = pieceToRename.Name,
                                PieceBase = piece
                            });
                        }

                    }

                    // The button is disabled and IsBusy and the token are set before awaiting, so
                    // a Cancel during the run requests cancellation instead of closing the form.
                    Form.EnableConfirmButton(false);
                    IsBusy = true;
                    CurrentCancel = new CancellationTokenSource();
                    await Logic.ReplaceInputInNewSheet(sheet.Sheet, data, CurrentCancel.Token);
                    Clipboard.Clear();
                }
            }
            catch (Exception err)
            {
                Log.LogEntry(err);
            }
        }

        /// <summary>
        /// There are three cases. If cancellation was already requested, a repeated press is
        /// ignored. If a run is busy, cancellation is requested and Logic_OnFinish closes the form
        /// later. Otherwise the form closes at once.
        /// </summary>
        public void Cancel()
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

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private void Form_FormClosed(object sender, EventArgs e)
        {
            OnClosed?.Invoke(this, e);
        }

        /// <summary>
        /// The finally block always clears IsBusy and the token. If cancellation was requested, it
        /// also closes the form, which completes a cancel that Cancel deferred.
        /// </summary>
        private void Logic_OnFinish(object sender, EventArgs e)
        {
            try
            {
                Logic.ExcelApp.RestoreCursor();
                Form.ShowCancelButton(false);
                Form.ShowCloseButton(true);
                Form.ShowConfirmButton(false);
            }
            catch (Exception err)
            {
              Log.LogEntry("Error OnFinish Multipiece Sheets form. ", err);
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
        /// Example: 3 of 8 gives 37.5 and "37.5%", 1 of 3 gives "33.33%", 8 of 8 gives "100%"; a
        /// zero progress or total returns "0%" without dividing.
        /// </summary>
        public string GetProcessPercentage(int progress, int total)
        {
           var value = "0%";
            if (progress != 0 && total != 0)
            {
                value = ((double)progress / (double)total * 100).ToString("###.##") + "%";
            }
            else
            {
                return value;
            }

            return value;
        }

        /// <summary>
        /// The destination row is looked up by piece id; if no row matches, FirstOrDefault yields
        /// null, the property access throws, and the error is only logged.
        /// </summary>
        public void Logic_OnUpdate(object sender, string[] args)
        {
            try
            {
                // [0] = pieceId
                // [1] = Name
                // [2] = Bool => isProgress update?
                // [3] = current phase number
                // [4] = total phase number
                var pieceId = args[0];
                var isProgress = Convert.ToBoolean(args[2]);
                // A non-progress update counts as completed only when the name field is exactly
                // "Done".
                var isCompleted = args[1] == "Done";

                var currentName = Form.Model.DestinationData.Pieces.FirstOrDefault(x => x.PieceId == args[0]).AvailablePiece;
                if (isProgress)
                {
                    Log.LogEntry(LoggingLevelType.Trace, "Received status: " + currentName);
                    // Fields 3 and 4 must be integer strings; a parse failure ends in the catch
                    // below.
                    var progress = GetProcessPercentage(int.Parse(args[3]), int.Parse(args[4]));
                    Form.SetReportStatus(currentName, progress);

                }
                else
                {
                    Form.SetReportStatus_ReportName(currentName, isCompleted);
                }
            }
            catch (Exception err)
            {
                Log.LogEntry("Error OnUpdate Multipiece Sheets form. ", err);
            }
        }

        private string GetSuggestedName(string name)
        {
            return name + " Report";
        }
    }

    /// <summary>
    /// The model the form is built from: the source choices, the destination rows and the
    /// different-project flag that the controller keeps current.
    /// </summary>
    public class ReportMultiPiecesSheetsData
    {
        public NewPiecesData DestinationData { get; set; }
        public ChoicesData ChoicesData { get; set; }
        public bool DifferentProjectState { get; set; }

        /// <summary>
        /// The empty-sheet and multiple-pieces flags come from the selected source sheet and stay
        /// false with no valid selection; the different-project and renamed flags are always
        /// copied.
        /// </summary>
        public ReportMultiPiecesWarnings GetCurrentWarnings()
        {
            var warnings = new ReportMultiPiecesWarnings
            {
                EmptySheetWarning = false,
                MultiplePiecesInSheetWarning = false,
                RenamedSheetsWarnings  = false,
                DiffentProjectWarning  = false
            };

            var index = ChoicesData.SelectedIndex;
            if (index >= 0 && index < ChoicesData.Items.Count)
            {
                var sheet = ChoicesData.Items[index];
                warnings.EmptySheetWarning = sheet.IsEmptySheet;
                warnings.MultiplePiecesInSheetWarning = sheet.Pieces.Count > 1;
            }

            warnings.DiffentProjectWarning = DifferentProjectState;
            warnings.RenamedSheetsWarnings = DestinationData.RenamedPieces;

            return warnings;
        }

        public ReportMultiPiecesSheetsData()
        {
            DestinationData = new NewPiecesData();
            ChoicesData = new ChoicesData();
        }
    }

    public class ReportMultiPiecesWarnings
    {
        public bool EmptySheetWarning { get; set; }
        public bool MultiplePiecesInSheetWarning { get; set; }
        public bool RenamedSheetsWarnings { get; set; }
        public bool DiffentProjectWarning { get; set; }
    }

    /// <summary>
    /// SelectedIndex starts at -1, meaning no source sheet; every reader in this file checks the
    /// index against Items before using it.
    /// </summary>
    public class ChoicesData
    {
        public List<PiecesPerSheet> Items { get; set; }
        public int SelectedIndex { get; set; }
        public string ActiveSheet { get; set; }

        public ChoicesData()
        {
            SelectedIndex = -1;
            Items = new List<PiecesPerSheet>();
        }
    }

    /// <summary>
    /// Display texts for the form, filled from the language resources by GetLangModel and passed to
    /// the form in OnOpen.
    /// </summary>
    public class MultiPieceSheetLangModel
    {
        public string FormTitle { get; set; }
        public string LblSourceSheet { get; set; }
        public string LblNewSheets { get; set; }
        public string BtnAddSheets { get; set; }
        public string BtnCancel { get; set; }
        public string BtnClose { get; set; }
        public string PiecesToReport { get; set; }
        public string NewSheetNames { get; set; }
        public string ColumnStatus { get; set; }
        public string WarningNameModified { get; set; }
        public string WarningNoData { get; set; }
        public string WarningManyPieces { get; set; }
        public string WarningNotConnectedProject { get; set; }
        public string DescriptionNoData { get; set; }
        public string DescriptionNoPieces { get; set; }
        public string ErrorTooltip { get; set; }
        public string WarningOutOfRange { get; set; }
    }
}
