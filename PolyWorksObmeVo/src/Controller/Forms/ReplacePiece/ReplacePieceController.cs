/*
 * Runs the replace-piece dialog. While a loading form shows, it gathers the pieces used by
 * functions in the workbook and the pieces of the active project, matches them by name, drops
 * template and unknown types, and opens the main form with both lists sorted by date. Form events
 * then pick a piece to replace and a piece to report, and the replace handler runs the logic's
 * workbook replacement with a cancellation token, progress updates and a final count message.
 * Every error path shows a message box, closes the form and raises OnCloseReplacePiece.
 */
using PolyWorksObmeVo.Logic.UI.Forms.ReplacePiece;
using PolyWorksObmeVo.Util;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Controller.Forms.ReplacePiece
{
    public class ReplacePieceController
    {
        /// <summary>
        /// Raised on every way out: the form's close button, any error popup, and a failed or
        /// canceled retrieval.
        /// </summary>
        public EventHandler OnCloseReplacePiece;
        /// <summary>
        /// Set when the user cancels the loading form, so a retrieval that then fails closes
        /// quietly without the error popup.
        /// </summary>
        private bool IsRetrievingCanceled = false;
        private IReplacePieceForm Form { get; set; }
        private IReplacePieceLoadingForm LoadingForm { get; set; }
        private IPolyMessageBox PolyMessageBox { get; set; }
        private IReplacePieceLogic Logic { get; set; }
        private PolyWorksObmeVo.Logic.Core.IReportWorkbook Workbook { get; set; }

        /// <summary>
        /// Holds the candidates to replace. After preparation each entry is a piece taken from the
        /// report list, so it shares a name with one of the report pieces.
        /// </summary>
        private List<ReplacePiecePiece> PiecesToReplace;
        private List<ReplacePiecePiece> PiecesToReport;
        /// <summary>
        /// Master copy of the filtered, sorted report list. PiecesToReport is rebuilt from clones
        /// of it on each replace selection, so removals from PiecesToReport never shrink this list.
        /// </summary>
        private List<ReplacePiecePiece> AllPiecesToReport;
        private ReplacePiecePiece PieceToReplace { get; set; }
        private ReplacePiecePiece PieceToReport { get; set; }
        /// <summary>
        /// Non-null only while a replacement runs, and Form_OnCancel uses it to stop that run.
        /// </summary>
        private System.Threading.CancellationTokenSource Cancel { get; set; }

        public ReplacePieceController(
            IReplacePieceForm form,
            IReplacePieceLoadingForm loadingForm,
            IPolyMessageBox polyMessageBox,
            IReplacePieceLogic logic,
            Logic.Core.IReportWorkbook workbook)
        {
            this.Form = form;
            this.LoadingForm = loadingForm;
            this.PolyMessageBox = polyMessageBox;
            this.Logic = logic;
            this.Workbook = workbook;

            this.LoadingForm.OnCancel += LoadingForm_OnCancel;
            this.Form.OnPieceToReplaceChanged += Form_OnPieceToReplaceChanged;
            this.Form.OnPieceToReportChanged += Form_OnPieceToReportChanged;
            this.Form.OnReplace += Form_OnReplace;
            this.Form.OnClose += Form_OnClose;
            this.Form.OnCancel += Form_OnCancel;
            this.PieceToReplace = null;
            this.PieceToReport = null;
            this.Cancel = null;

            this.IsRetrievingCanceled = false;
        }

        private void Form_OnClose(object sender, EventArgs e)
        {
            this.OnCloseReplacePiece?.Invoke(this, new EventArgs());
        }

        public async Task LaunchForm()
        {
            // The loading form gets its texts before PrepareAndLaunchForm shows it.
            this.LoadingForm.SetLangModel(PrepareLoadingLangModel());
            await this.PrepareAndLaunchForm();

        }

        private async Task PrepareAndLaunchForm()
        {
            this.LoadingForm.ShowForm();

            if (this.Logic.AreTherePiecesFromOtherProject(this.Workbook))
            {
                this.HandlePreparationError(Resources.Language.language.RL0153, Resources.Language.language.RL0205);
                return;
            }

            this.PiecesToReplace = this.Logic.GetPiecesFromUDFsInWorkbook(this.Workbook);

            if (this.PiecesToReplace.Count == 0)
            {
                this.HandlePreparationError(Resources.Language.language.RL0153, Resources.Language.language.RL0202);
                return;
            }

            // Only this fetch is wrapped in a try. If it fails, even after a cancel on the loading
            // form, the loading form is closed and the close event is raised, and the popup is
            // skipped when IsRetrievingCanceled is set.
            try
            {
                this.PiecesToReport = await this.Logic.GetPiecesFromActiveProject(this.Workbook);
            }
            catch (Exception ex)
            {
                Log.LogEntry(ex);
                this.LoadingForm.CloseForm();
                if (!this.IsRetrievingCanceled)
                {
                    this.HandlePopUpMessage(Resources.Language.language.RL0153, Resources.Language.language.RL0206);
                }
                this.OnCloseReplacePiece?.Invoke(this, new EventArgs());
                return;
            }

            // Replaces each workbook piece with the report-list piece whose name equals its
            // PieceName or PieceIdOrName. Pieces with no match become null and are dropped later
            // by SortPieces.
            this.PiecesToReplace = NormalizeDataIntoPiecesToReplace(this.PiecesToReplace, PiecesToReport);

            PiecesToReplace = this.Logic.RemovePiecesByType(PiecesToReplace,
                                                       ReplacePiecePiece.EType.PieceTemplate);

            PiecesToReplace = this.Logic.RemovePiecesByType(PiecesToReplace,
                                                       ReplacePiecePiece.EType.Unknown);

            this.PiecesToReport = this.Logic.RemovePiecesByType(this.PiecesToReport,
                                                                ReplacePiecePiece.EType.PieceTemplate);

            this.PiecesToReport = this.Logic.RemovePiecesByType(this.PiecesToReport,
                                                                ReplacePiecePiece.EType.Unknown);

            // Checked again because matching and type filtering can empty a list that was
            // non-empty at the first check.
            if (this.PiecesToReplace.Count == 0)
            {
                this.HandlePreparationError(Resources.Language.language.RL0153, Resources.Language.language.RL0202);
                return;
            }

            // At least two report pieces are needed. Every replace candidate shares a name with a
            // report piece, and choosing it removes that name from the report choices, so a single
            // report piece would leave nothing to pick.
            if (this.PiecesToReport.Count == 0 || this.PiecesToReport.Count == 1)
            {
                this.HandlePreparationError(Resources.Language.language.RL0153, $"{Resources.Language.language.RL0202} {Resources.Language.language.RL0204}");
                return;
            }

            this.PiecesToReplace = SortPieces(PiecesToReplace);
            this.PiecesToReport = SortPieces(PiecesToReport);

            // Kept as a separate list, cloned after sorting, so later removals from PiecesToReport
            // leave it whole and in date order.
            this.AllPiecesToReport = CloneList(this.PiecesToReport);

            // The names cross over: piecesToReport holds the replace candidates' names and goes
            // first to ShowForm, while piecesReport holds the report names.
            List<string> piecesReport = Logic.GetPieceNames(PiecesToReport);
            List<string> piecesToReport = Logic.GetPieceNames(PiecesToReplace);

            this.LoadingForm.CloseForm();

            Form.SetLangModel(this.PrepareLangModel());

            if (Workbook.PiecesOutOfRange)
            {
                Form.DrawWarning();
            }

            this.Form.ShowForm(piecesToReport, piecesReport);
        }

        private void HandlePreparationError(string title, string message)
        {
            this.LoadingForm.CloseForm();
            this.HandlePopUpMessage(title, message);
        }

        private void Form_OnCancel(object sender, EventArgs e)
        {
            // Does nothing when no replacement is running or a cancel was already requested, so
            // repeated clicks change nothing.
            if (this.Cancel == null) return;
            if (this.Cancel.IsCancellationRequested) return;
            this.Cancel.Cancel();
        }

        #region Form Events
        private void Form_OnPieceToReplaceChanged(object sender, int indexPiece)
        {
            // An index outside the list, such as -1, clears PieceToReplace and leaves the report
            // choices as they were.
            if (indexPiece >= 0 && indexPiece < this.PiecesToReplace.Count)
            {
                this.PieceToReplace = this.PiecesToReplace[indexPiece];

                this.PiecesToReport = null;
                // Rebuilds the report choices from clones of the master list, minus every piece
                // with the selected name, then refreshes the form. For example, master A, B, C
                // with B chosen gives A, C.
                this.PiecesToReport = this.CloneList(this.AllPiecesToReport);

                this.PiecesToReport.RemoveAll(piece => piece.PieceName == this.PieceToReplace.PieceName);
                this.PiecesToReport = SortPieces(PiecesToReport);

                Form.RefreshPiecesToReport(Logic.GetPieceNames(PiecesToReport));
                return;
            }

            this.PieceToReplace = null;
        }

        private void Form_OnPieceToReportChanged(object sender, int indexPiece)
        {
            // Indexes the current filtered PiecesToReport, which is the list last sent to the form
            // by ShowForm or RefreshPiecesToReport.
            if (indexPiece >= 0 && indexPiece < this.PiecesToReport.Count)
            {
                this.PieceToReport = this.PiecesToReport[indexPiece];
                return;
            }

            this.PieceToReport = null;
        }

        private async void Form_OnReplace(object sender, EventArgs e)
        {
            // Both selections are required, and without either one the click does nothing.
            if (this.PieceToReplace == null)
            {
                return;
            }

            if (this.PieceToReport == null)
            {
                return;
            }

            bool isProcessFinishedWithError = false;
            int replacementsCount = 0;
            try
            {
                // Handlers are attached only for this run and detached in finally, so repeated
                // replacements do not stack them.
                this.Logic.OnReplaceStart += this.Logic_OnReplaceStart;

                this.Logic.OnProgress += this.Logic_OnProgress;

                // The target is described by the full workspace, project and piece context of the
                // piece to replace, while the source needs only the report piece's Id.
                PWInspector.Common.Models.Context contextReplacing = new PWInspector.Common.Models.Context()
                {
                    Workspace = this.PieceToReplace.WorkspaceId,
                    WorkspaceName = this.PieceToReplace.WorkspaceName,
                    Project = this.PieceToReplace.ProjectId,
                    ProjectName = this.PieceToReplace.ProjectName,
                    Piece = this.PieceToReplace.Id,
                    PieceName = this.PieceToReplace.PieceName,
                };

                LanroVel.Inspector.PieceBase contextGetting = new LanroVel.Inspector.PieceBase()
                {
                    Id = this.PieceToReport.Id
                };

                this.Cancel = new CancellationTokenSource();
                replacementsCount = await this.Logic.ReplaceWorkbook(contextReplacing, contextGetting, this.Cancel.Token);
            }
            catch (Exception ex)
            {
                Log.LogEntry(ex);
                isProcessFinishedWithError = true;
            }
            finally
            {
                // Runs on success and failure alike, so once the run ends later Cancel clicks do
                // nothing.
                this.Cancel = null;
                this.Logic.OnProgress -= this.Logic_OnProgress;
                this.Logic.OnReplaceStart -= this.Logic_OnReplaceStart;
            }

            // Any exception thrown by the run ends with the error popup, which also closes the
            // form and raises OnCloseReplacePiece.
            if(isProcessFinishedWithError)
            {
                this.HandlePopUpMessage(Resources.Language.language.RL0153, Resources.Language.language.RL0206);
                return;
            }

            this.Form.RenderControlsInDoneMode();

            // The lists change only when something was replaced, but the count message still shows
            // for zero.
            if (replacementsCount > 0)
            {
                this.UpdatePiecesToReplace();
            }

            this.PrepareNShowReplacementsMade(replacementsCount);

            this.Form.RenderControlsInProcessingMode(false);
        }

        private void LoadingForm_OnCancel(object sender, EventArgs e)
        {
            // Closes the main form and marks the retrieval as canceled. The flag only matters if
            // the pending fetch then throws.
            this.Form.CloseForm();
            this.IsRetrievingCanceled = true;
        }

        private void Logic_OnReplaceStart(object sender, EventArgs e)
        {
            this.Form.RenderControlsInProcessingMode(true);
        }

        private void Logic_OnProgress(object sender, ReplaceProgress e)
        {
            try
            {
                // A failure while computing or drawing progress is logged and ends the dialog
                // through the error popup.
                int progress = e.CalcProgressPercent();
                this.Form.RenderProgress(progress);
            }
            catch (Exception ex)
            {
                Log.LogEntry(ex);
                this.HandlePopUpMessage(Resources.Language.language.RL0153, Resources.Language.language.RL0206);
            }
        }

        private void UpdatePiecesToReplace()
        {
            // Removes the replaced piece's name from the list, then adds the report piece once,
            // first removing any entry with its name so it is not duplicated. For example, A, B, C
            // with B replaced by D gives A, C, D in date order.
            this.PiecesToReplace.RemoveAll(piece => piece.PieceName == this.PieceToReplace.PieceName);
            this.PiecesToReplace.RemoveAll(piece => piece.PieceName == this.PieceToReport.PieceName);
            this.PiecesToReplace.Add(this.PieceToReport);
            this.PiecesToReplace = SortPieces(PiecesToReplace);
            this.Form.RefreshPiecesToReplace(Logic.GetPieceNames(PiecesToReplace));
        }

        private void PrepareNShowReplacementsMade(int replacementsNumber)
        {
            string replacementsStr = replacementsNumber.ToString();

            // A count of exactly one uses RL0199 as it is. Any other count, zero included,
            // replaces "{0}" in RL0200 with the number, so 3 puts "3" there.
            string message = replacementsNumber == 1 ?
                            Resources.Language.language.RL0199 :
                            Resources.Language.language.RL0200.Replace("{0}", replacementsStr);

            this.PolyMessageBox.Show(message, Resources.Language.language.RL0153);
        }
        #endregion

        #region Support Methods
        private List<ReplacePiecePiece> NormalizeDataIntoPiecesToReplace(List<ReplacePiecePiece> piecesToReplace, List<ReplacePiecePiece> piecesToReport)
        {
            List<ReplacePiecePiece> normalizedPiecesToReplace = new List<ReplacePiecePiece>();

            piecesToReplace.ForEach(piece =>
            {
                // Find returns the first match or null, so unmatched pieces add null entries.
                ReplacePiecePiece piecetoSetup = piecesToReport.Find(tmp => tmp.PieceName == piece.PieceName ||
                                                                            tmp.PieceName == piece.PieceIdOrName);
                normalizedPiecesToReplace.Add(piecetoSetup);
            });

            return normalizedPiecesToReplace;
        }

        private List<ReplacePiecePiece> SortPieces(List<ReplacePiecePiece> pieces)
        {
            // Works in place: it removes null entries from the given list, sorts it by DateTime
            // ascending and returns the same list instance.
            pieces.RemoveAll(piece => piece == null);

            if (pieces.Count == 0)
            {
                return pieces;
            }

            pieces.Sort((piece1, piece2) =>
            {
                return piece1.DateTime.CompareTo(piece2.DateTime);
            });

            return pieces;
        }

        private List<ReplacePiecePiece> CloneList(List<ReplacePiecePiece> list)
        {
            List<ReplacePiecePiece> newList = new List<ReplacePiecePiece>();

            foreach (ReplacePiecePiece item in list)
            {
                newList.Add(item.Clone());
            }

            return newList;
        }

        private ReplacePieceLoadingFormLangModel PrepareLoadingLangModel()
        {
            return new ReplacePieceLoadingFormLangModel
            {
                LblRetrievingInfo = Resources.Language.language.RL0194,
                BtnCancel = Resources.Language.language.RL0011
            };
        }

        private ReplacePieceFormLangModel PrepareLangModel()
        {
            return new ReplacePieceFormLangModel()
            {
                FormTitle = Resources.Language.language.RL0193,
                LblPieceToReplace = Resources.Language.language.RL0195,
                LblPieceToReport = Resources.Language.language.RL0196,
                LblReplacing = Resources.Language.language.RL0198,
                BtnReplace = Resources.Language.language.RL0197,
                BtnClose = Resources.Language.language.RL0012,
                BtnCancel = Resources.Language.language.RL0011,
                WarningOutOfRange = Resources.Language.language.RL0228
            };
        }

        private void HandlePopUpMessage(string title, string message)
        {
            // The message box takes the message before the title. After it closes, the main form
            // is closed and the close event is raised.
            this.PolyMessageBox.Show(message, title);

            this.Form.CloseForm();
            this.OnCloseReplacePiece?.Invoke(this, new EventArgs());
        }
        #endregion
    }
    public class ReplacePieceLoadingFormLangModel
    {
        public string LblRetrievingInfo { get; set; }
        public string BtnCancel { get; set; }
    }
    public class ReplacePieceFormLangModel
    {
        public string FormTitle { get; set; }
        public string LblPieceToReplace { get; set; }
        public string LblPieceToReport { get; set; }
        public string LblReplacing { get; set; }
        public string BtnReplace { get; set; }
        public string BtnClose { get; set; }
        public string BtnCancel { get; set; }
        public string WarningOutOfRange { get; set; }

    }
}
