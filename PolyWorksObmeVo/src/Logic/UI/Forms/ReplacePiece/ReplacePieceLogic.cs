/*
 * Builds lists of pieces for the replace-piece form and runs a piece replacement over every sheet
 * of a report workbook. Piece lists come either from the workbook's formulas or from the data
 * source's pieces of the active workspace and project, and duplicates are dropped with
 * ReplacePiecePiece.Equals. ReplaceWorkbook walks the sheets in order and calls ReplaceSheet for
 * each, which passes the replacement piece and a filter built from a piece context to the
 * multi-piece logic. While that runs, the logic's progress and error events update the shared
 * CurrentProgress, the per-sheet counter and the last stored error. The returned number is the sum
 * of the last processed-formula count saved for each sheet.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using LanroVel.Inspector;
using PolyWorksObmeVo.Logic.Core;
using System.Diagnostics.CodeAnalysis;
using Models = PWInspector.Common.Models;

namespace PolyWorksObmeVo.Logic.UI.Forms.ReplacePiece
{
    public class ReplacePieceLogic : IReplacePieceLogic
    {
        public event EventHandler<ReplaceProgress>? OnProgress;
        public event EventHandler? OnReplaceStart;

        /// <summary>
        /// Does the per-sheet replacement work; its OnProgress and OnError events are subscribed
        /// only while ReplaceWorkbook runs.
        /// </summary>
        private IMultiPiecesReportLogic MultiPieceLogic { get; set; }
        /// <summary>
        /// Progress for the sheet being processed, written by the loop in ReplaceWorkbook and by
        /// OnSheetProgress, and read by NotifyProgress.
        /// </summary>
        private ReplaceProgress CurrentProgress { get; set; }

        /// <summary>
        /// Keeps the latest processed-formula count per sheet id; ReplaceWorkbook clears it at the
        /// start and sums it at the end.
        /// </summary>
        private SheetsUDFCounter ProcessedUDFCounter { get; set; }

        /// <summary>
        /// Last error seen during a replacement, from a thrown exception or from
        /// MultiPieceLogic.OnError; a later error overwrites an earlier one.
        /// </summary>
        private Exception? LastErrorReplace { get; set; }

        [ExcludeFromCodeCoverage()]
        public ReplacePieceLogic(IReportWorkbook workbook)
        {
            MultiPieceLogic = new MultiPieceReportLogic(workbook);
            ProcessedUDFCounter = new SheetsUDFCounter();
            LastErrorReplace = null;
        }

        /// <summary>
        /// Takes an existing multi-piece logic, so a ready-made instance can be supplied instead of
        /// one built from a workbook.
        /// </summary>
        public ReplacePieceLogic(IMultiPiecesReportLogic logic)
        {
            MultiPieceLogic = logic;
            ProcessedUDFCounter = new SheetsUDFCounter();
            LastErrorReplace = null;
        }

        /// <summary>
        /// Returns true as soon as one formula's context is not the active project and workspace. A
        /// workbook with no formulas returns false.
        /// </summary>
        public bool AreTherePiecesFromOtherProject(IReportWorkbook workBook)
        {
            var wb = workBook;
            // The context is built from the ids and names of the active project and workspace, and
            // each formula's workspace and project id-or-name is checked against it.
            Models.Context ctx = new Models.Context
            {
                Project = wb.Context.ActiveProject.Id,
                ProjectName = wb.Context.ActiveProject.Name,
                Workspace = wb.Context.ActiveWorkspace.Id,
                WorkspaceName = wb.Context.ActiveWorkspace.Name
            };

            bool otherProject = workBook.GetFormulas().Exists((f) =>
            {
                return !IsProjectContext(ctx, f);
            });
            return otherProject;
        }

        private bool IsProjectContext(Models.Context ctx, IFormula f)
        {
            return ctx.IsProjectContext(f.Context.WorkspaceIdOrName, f.Context.ProjectIdOrName);
        }

        /// <summary>
        /// Each formula yields a candidate piece that takes its name and id-or-name from the
        /// formula and its project fields from the active project. Type is never set here, so it
        /// keeps the enum default, Piece.
        /// </summary>
        public List<ReplacePiecePiece> GetPiecesFromUDFsInWorkbook(IReportWorkbook workBook)
        {
            List<ReplacePiecePiece> pieceList = new List<ReplacePiecePiece>();

            List<IFormula>? reportUDFs = new List<IFormula>();

            try
            {
                reportUDFs = workBook.GetFormulas();
            }
            catch (Exception e)
            {
                throw e;
            }

            // One stored piece for each formula
            foreach (var udf in reportUDFs)
            {
                ReplacePiecePiece newPiece = new ReplacePiecePiece
                {
                    // Default pieces from udf do not have any ID
                    Id = string.Empty,
                    // Take default piece's name from UDF
                    PieceName = udf.Context.PieceName,
                    // Default pieces' date is set to a fixed default date.
                    DateTime = new DateTime(1996, 1, 1),

                    // Default pieces IdOrName when found on UDFs is PieceName
                    // This because pathToPiece remain available on reopening of the workbook
                    // PieceId instead, loses the context after closing the workbook
                    PieceIdOrName = udf.Context.PieceIdOrName,
                    // And project information

                    // Get Current Project Info
                    ProjectId = workBook.Context.ActiveProject.Id,
                    WorkspaceId = workBook.Context.ActiveWorkspace.Id,
                    WorkspaceName = workBook.Context.ActiveWorkspace.Name,
                    ProjectName = workBook.Context.ActiveProject.Name
                };

                // Formulas whose function name contains PW_ProjectProperty add no piece. Since all
                // project fields come from the active project, two formulas naming the same piece
                // give one entry.
                if (!udf.FuncName.Contains("PW_ProjectProperty"))
                // Add pieces only if not already in list (no duplicates and duplicated UDF check the same project)
                {
                    if (IsPieceInList(pieceList, newPiece) == false)
                    {
                        pieceList.Add(newPiece);
                    }
                }
            }

            // Remove any null entries
            pieceList.RemoveAll(piece => piece.PieceName == null && piece.PieceIdOrName == null);

            return pieceList;
        }

        /// <summary>
        /// Asks the data source for the base pieces of the active workspace and project and turns
        /// each one into a ReplacePiecePiece, using the base name for both name and id-or-name.
        /// </summary>
        public async Task<List<ReplacePiecePiece>> GetPiecesFromActiveProject(IReportWorkbook workBook)
        {
            List<ReplacePiecePiece> pieces = new List<ReplacePiecePiece>();
            List<PieceBase>? activePieces = new List<PieceBase>();

            string activeWorkspaceId = workBook.Context.ActiveWorkspace.Id;
            string activeProjId = workBook.Context.ActiveProject.Id;

            try
            {
                activePieces = await workBook.DataSource.GetPiecesBase(activeWorkspaceId, activeProjId);
            }
            catch (Exception e)
            {
                throw e;
            }

            // One stored piece for each piece of the project
            foreach (var piece in activePieces)
            {
                ReplacePiecePiece newPiece = new ReplacePiecePiece
                {
                    Id = piece!.Id,
                    PieceName = piece.BaseName,
                    PieceIdOrName = piece.BaseName,
                    // Default date, replaced by the piece's own date when available
                    DateTime = new DateTime(1996, 1, 1),
                    Type = ReplacePiecePiece.EType.Unknown,

                    // GET CURRENT PROJECT INFO
                    ProjectId = workBook.Context.ActiveProject.Id,
                    WorkspaceId = workBook.Context.ActiveWorkspace.Id,
                    ProjectName = workBook.Context.ActiveProject.Name,
                    WorkspaceName = workBook.Context.ActiveWorkspace.Name,
                };

                // The runtime type must match exactly, so a subclass of Piece or PieceTemplate
                // keeps the Unknown type. Only a Piece can supply its own date, and only when that
                // date is not null.
                if (piece.GetType() == typeof(Piece))
                {
                    newPiece.Type = ReplacePiecePiece.EType.Piece;
                    Piece p = (Piece)piece;
                    if (p.DateTime != null)
                    {
                        newPiece.DateTime = (DateTime)p.DateTime;
                    }
                }
                else if (piece.GetType() == typeof(PieceTemplate))
                {
                    newPiece.Type = ReplacePiecePiece.EType.PieceTemplate;
                }

                // Add pieces only if not already in list (no duplicates above)
                if (IsPieceInList(pieces, newPiece) == false)
                {
                    pieces.Add(newPiece);
                }
            }

            return pieces;
        }

        //this is used just for removing Duplicate!
        private bool IsPieceInList(List<ReplacePiecePiece> list, ReplacePiecePiece piece)
        {
            for (var k = 0; k < list.Count; k++)
            {
                if (list[k].Equals(piece))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Changes the given list in place and returns that same list. Null entries are removed
        /// along with pieces of the given type.
        /// </summary>
        public List<ReplacePiecePiece> RemovePiecesByType(List<ReplacePiecePiece> pieces, ReplacePiecePiece.EType pieceType)
        {
            // Remove any piece of the given type
            pieces.RemoveAll
            (piece =>
                {
                    return (piece == null || (piece.Type == pieceType));
                }
            );
            return pieces;
        }

        /// <summary>
        /// Uses PieceName, falls back to PieceIdOrName, and skips entries where both are null, so
        /// the result can be shorter than the input. For example, names (A, null, null) with
        /// id-or-names (x, B, null) give [A, B].
        /// </summary>
        public List<string> GetPieceNames(List<ReplacePiecePiece> pieces)
        {
            List<string> pieceNames = new List<string>();
            for (var i = 0; i < pieces.Count; i++)
            {
                if (pieces[i].PieceName != null)
                {
                    pieceNames.Add(pieces[i].PieceName!);
                }
                else if (pieces[i].PieceIdOrName != null)
                {
                    pieceNames.Add(pieces[i].PieceIdOrName!);
                }
            }
            return pieceNames;
        }

        /// <summary>
        /// Errors are stored rather than thrown, so the remaining sheets are still processed, and
        /// only the last error is rethrown after the loop. Cancellation is checked only between
        /// sheets.
        /// </summary>
        public async Task<int> ReplaceWorkbook(Models.Context pieceCtx, PieceBase replacementPiece, CancellationToken token = default(CancellationToken))
        {
            IReportWorkbook wb = MultiPieceLogic.ReportWorkbook;
            List<IReportSheet> sheets = wb.Sheets;
            try
            {
                // Progress and the counter are reset before the handlers are attached, so counts
                // from an earlier run never add to this one.
                CurrentProgress = new ReplaceProgress(sheets.Count);
                ProcessedUDFCounter.Reset();

                LastErrorReplace = null;

                MultiPieceLogic.OnProgress += OnSheetProgress;
                MultiPieceLogic.OnError += OnSheetError;

                OnReplaceStart?.Invoke(this, new EventArgs());
                for (int i = 0; i < sheets.Count; i++)
                {
                    if (token.IsCancellationRequested)
                    {
                        break;
                    }

                    IReportSheet sheet = sheets[i];
                    // The processed count is set to 0 for each new sheet, so a sheet that reports
                    // no progress still gets a count of 0 when NotifyProgress runs.
                    CurrentProgress.SheetId = sheet.Id;
                    CurrentProgress.IndexProcessedSheet = i;
                    CurrentProgress.FormulasProcessedSheet = 0;
                    try
                    {

                        await ReplaceSheet(sheet, pieceCtx, replacementPiece, token);
                    }
                    catch (Exception e)
                    {
                        LastErrorReplace = e;
                    }
                    NotifyProgress();
                }


            }
            finally
            {
                // The handlers are removed in finally so that later runs do not attach them a
                // second time, even if this run fails or is cancelled.
                MultiPieceLogic.OnProgress -= OnSheetProgress;
                MultiPieceLogic.OnError -= OnSheetError;


                // Last notification when done
                NotifyProgress();
            }

            if (LastErrorReplace != null)
            {
                throw LastErrorReplace;
            }

            // Sum of the last count saved per sheet; for example, a sheet ending at 3 and another
            // at 5 give 8.
            return ProcessedUDFCounter.CalcCount();
        }

        private void OnSheetError(object? sender, Exception e)
        {
            LastErrorReplace = e;
        }

        /// <summary>
        /// The replacement text is read from the range built from the used range's first row and
        /// first column indices. The one ReplaceInfo it forms is passed with the piece-context
        /// filter to ReplaceInput.
        /// </summary>
        public async Task ReplaceSheet(IReportSheet sheet, Models.Context pieceCtx, PieceBase replacementPiece, CancellationToken token = default(CancellationToken))
        {
            RangeSelection usedRange = sheet.GetUsedRange();
            string textValues = sheet.GetStringFromRange(usedRange);

            RangeSelection firstRow = new RangeSelection(usedRange.IndexFirstRow, usedRange.IndexFirstColumn);
            string firstRowText = sheet.GetStringFromRange(firstRow);
            List<ReplaceInfo> storedPieces = new List<ReplaceInfo>()
            {
                new ReplaceInfo()
                {
                    Piece = replacementPiece,
                    Destiny = firstRowText
                }
            };

            FormulaFilterByPieceContext filter = new FormulaFilterByPieceContext(pieceCtx);
            await MultiPieceLogic.ReplaceInput(sheet, usedRange, storedPieces, filter, token);
        }

        /// <summary>
        /// Copies the total and current index reported for the current sheet into CurrentProgress,
        /// then forwards them through NotifyProgress.
        /// </summary>
        private void OnSheetProgress(object? sender, ProgressReport e)
        {
            CurrentProgress.TotalFormulasSheet = e.TotalProgress;
            CurrentProgress.FormulasProcessedSheet = e.IndexProgress;

            NotifyProgress();

        }

        /// <summary>
        /// Saving before raising the event means the counter always holds the latest processed
        /// count of the current sheet, overwriting earlier ones. Listeners get
        /// CurrentProgress.Copy() rather than the shared object.
        /// </summary>
        private void NotifyProgress()
        {
            // Update updf processed count for current sheet
            ProcessedUDFCounter.SaveCount(CurrentProgress.SheetId, CurrentProgress.FormulasProcessedSheet);

            OnProgress?.Invoke(this, CurrentProgress.Copy());
        }
    }
}
