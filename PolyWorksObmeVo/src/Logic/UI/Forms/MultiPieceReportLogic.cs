/*
 * Rewrites report formulas and snapshots so they point at other pieces of the active project. The
 * results go to one of three places: a destination range on the same sheet, new sheets in the
 * current workbook, or new workbooks saved to disk. Each of the three batch operations follows the
 * same sequence. It silences notifications on connected workbooks, stops the data source listening
 * and prepares the formulas through the shared MultipieceUtils. Then, for each requested piece, it
 * opens that piece in the data source over COM, rewrites every formula with ReplaceInput, caches
 * the computed value, converts control-view formulas to object formulas and inserts the resulting
 * UDF strings. After the loop it reopens the originally active piece, saves the project and
 * restarts listening; a finally block restores notifications and raises OnFinish. Status reaches
 * callers as string arrays of piece id, state and a busy flag, sometimes followed by two progress
 * counters.
 */
using ExcelDna.Integration;
using Newtonsoft.Json;
using LanroVel.Inspector;
using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Logic.Core.UDF;
using PolyWorksObmeVo.Logic.Undo;
using PolyWorksObmeVo.Logic.Util;
using PolyWorksObmeVo.Polyworks;
using PolyWorksObmeVo.Util;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Context = PWInspector.Common.Models.Context;

namespace PolyWorksObmeVo.Logic.UI.Forms
{
    /// <summary>
    /// Holds the multi-piece replacement logic for the ReportWorkbook passed to the base class,
    /// together with the collaborators and events that every batch method shares.
    /// </summary>
    public class MultiPieceReportLogic : LogicBase, IMultiPiecesReportLogic
    {
        /// <summary>
        /// Replace input involves updating all projects pieces with the same name as the active piece.
        /// </summary>
        public async Task ReplaceInput(string rangeInput, List<ReplaceInfo> replacements, CancellationToken token = default)
        {
            WorkbookContext ctx = ReportWorkbook.Context;
            IReportSheet activeSheet = ReportWorkbook.ActiveSheet;
            // The user's range text is parsed on the active sheet, and the formula filter is
            // limited to that range and the workbook context before delegating to the full
            // overload.
            RangeSelection inputRange = activeSheet.ParseRange(rangeInput);
            FormulaFilterByRangeAndProject formulaFilter =
                new FormulaFilterByRangeAndProject(inputRange, ctx);
            await ReplaceInput(activeSheet, inputRange, replacements, formulaFilter, token);
        }

        /// <summary>
        /// Replace input involves updating all projects pieces with the same name as the active piece.
        /// </summary>
        public async Task ReplaceInput(IReportSheet sheet, RangeSelection inputRange, List<ReplaceInfo> replacements, IFormulaFilter formulaFilter, CancellationToken token = default)
        {
            IReportWorkbook wb = ReportWorkbook;
            // This filtered list is the full set of formulas to rewrite; the narrower name-update
            // list below is used only for preparation.
            List<IFormula> formulasAll = formulaFilter.Filter(sheet.GetFormulas());
            var ds = wb.DataSource;
            var ctx = wb.Context;
            // The active piece and whether it is a template are captured before any piece is
            // switched, so the same piece can be reopened once the loop ends.
            var activePieceId = ctx.ActivePiece.Id;
            var activePieceIsTemplate = ctx.ActivePiece is PieceTemplate;
            // Only connected workbooks whose notifications are currently on are collected, so the
            // finally block re-enables exactly those and leaves already-silenced workbooks as they
            // were.
            var workbooksDisabledNofit =
                ExcelApp.Workbooks.Where(e => e.IsConnected && e.DisableNotifications == false).ToList();
            // Starts as true so that, if InteractiveMode is never read, the finally block still
            // leaves Excel interactive.
            bool interactiveModeBackup = true;
            try
            {
                workbooksDisabledNofit.ForEach(e => e.DisableNotifications = true);
                interactiveModeBackup = ExcelApp.InteractiveMode;
                ExcelApp.InteractiveMode = false;
                await ds.StopListening();

                // With no formulas in the range or no replacements, nothing is inserted and every
                // requested piece is reported as an error instead.
                if (formulasAll.Count > 0 && replacements.Count > 0)
                {
                    this.OnRestoreCursor?.Invoke(this, null);
                    // Only formulas that need a name update are handed to PrepareObjs; the rewrite
                    // below still walks formulasAll.
                    List<IFormula> formulasWithNoName = this.Util.FilterIfNeedsNameUpdate(formulasAll);
                    List<IReportObject> reportObjs = new List<IReportObject>();
                    reportObjs.AddRange(formulasWithNoName);
                    await this.Util.PrepareObjs(ReportWorkbook, reportObjs);
                    foreach (ReplaceInfo replacement in replacements)
                    {
                        // Cancellation is checked both before and after the piece switch, so a
                        // cancelled run can leave a replacement piece open until the original
                        // piece is reopened after the loop.
                        if (token.IsCancellationRequested)
                        {
                            break;
                        }
                        try
                        {
                            // Status layout: piece id, state, busy flag, then two progress
                            // counters, which are zero here because no cells have been inserted
                            // yet.
                            this.NotifyStatus(new string[5]
                            {
                        replacement.Piece.Id,
                        "Processing",
                        "true",
                        "0",
                        "0"
                            });
                            string newPieceName = this.GetPieceName(replacement.Piece.Id);
                            // A false return from OpenPieceCOM becomes an exception, so the catch
                            // below reports this piece as an error and the loop moves on to the
                            // next replacement.
                            if (!ds.OpenPieceCOM(ctx.ActiveWorkspace.FullPath, ctx.ActiveProject.Name, newPieceName))
                            {
                                throw new Exception("Unable to change piece " + newPieceName);
                            }
                            if (token.IsCancellationRequested)
                            {
                                break;
                            }
                            await ReplaceInput(inputRange, formulasAll, replacement, sheet, token);
                        }
                        catch (Exception ex)
                        {
                            // A failure on one piece is reported and logged without stopping the
                            // remaining replacements; NotifyStatus also raises OnError for the
                            // "error" state.
                            this.NotifyStatus(new string[5]
                            {
                        replacement.Piece.Id,
                        "error",
                        "false",
                        "0",
                        "0"
                            });
                            Log.LogEntry(ex);
                        }
                    }
                }
                else
                {
                    foreach (ReplaceInfo replacement2 in replacements)
                    {
                        this.NotifyStatus(new string[5]
                        {
                    replacement2.Piece.Id,
                    "error",
                    "false",
                    "0",
                    "0"
                        });
                        Log.LogEntry(PWInspector.Common.Util.LoggingLevelType.Error, " : No formulas of " + replacement2.Piece.BaseName + " for the open project were found.");
                    }
                }
                // Cleanup runs as three separate LogIfFails delegates: clear the selection, reopen
                // the original piece with its template flag, then save the project.
                Log.LogIfFails(delegate
                {
                    ExcelApp.ClearSelection();
                });
                Log.LogIfFails(delegate
                {
                    ds.OpenPieceCOM(ctx.ActiveWorkspace.FullPath, ctx.ActiveProject.Name, this.GetPieceName(activePieceId), activePieceIsTemplate);
                });
                Log.LogIfFails(delegate
                {
                    ds.SaveProject(ctx.ActiveWorkspace.FullPath, ctx.ActiveProject.Name);
                });
                // Listening restarts only on this normal path, after the project save; the finally
                // block does not call StartListening.
                await ds.StartListening();
            }
            finally
            {
                // Runs even when an exception escapes. It re-enables notifications on the
                // workbooks silenced above, restores the saved interactive mode and raises
                // OnFinish.
                workbooksDisabledNofit.ForEach(e => e.DisableNotifications = false);
                ExcelApp.InteractiveMode = interactiveModeBackup;
                NotifyFinish();
            }
        }

        /// <summary>
        /// Builds one table of rewritten UDF strings for a single replacement piece and inserts it,
        /// anchored at the replacement's destination range, on the same sheet.
        /// </summary>
        private async Task ReplaceInput(RangeSelection inputRange, List<IFormula> formulas, ReplaceInfo replacement, IReportSheet sheet, CancellationToken token = default)
        {
            PieceBase piece = replacement.Piece;
            // Destiny is parsed on the same sheet, and its first column and row anchor the whole
            // table.
            RangeSelection destiny = sheet.ParseRange(replacement.Destiny);
            // The table size comes from the last row and column indexes of the range computed from
            // the input range and the formulas.
            RangeSelection range = CalculateCellRange(inputRange, formulas);
            int totalColumns = range.IndexLastColumn;
            int totalRows = range.IndexLastRow;

            string[,] udfTable = new string[totalRows, totalColumns];
            var udfCachedValues = new List<UDFData>();

            int lowestRow = int.MaxValue;
            int lowestCol = int.MaxValue;
            foreach (var f in formulas)
            {
                if (f.ColumnIndex < lowestCol)
                {
                    lowestCol = f.ColumnIndex;
                }

                if (f.RowIndex < lowestRow)
                {
                    lowestRow = f.RowIndex;
                }
            }

            foreach (var f in formulas)
            {
                if (token.IsCancellationRequested)
                {
                    break;
                }
                string[] paramsOfFormula = f.GetParamsPreferingNames().ToArray();
                var newformula = f.ReplaceInput(piece, paramsOfFormula);

                // Each formula's slot is its offset from the input range start. Example: input
                // starts at column 2, row 4; a formula at column 3, row 6; destination starts at
                // column 10, row 20. The offsets are 1 and 2, so the cache is computed for column
                // 11, row 22 and the string goes into udfTable[2,1].
                int rowPosIndex = f.RowIndex - inputRange.IndexFirstRow;
                int colPosIndex = f.ColumnIndex - inputRange.IndexFirstColumn;
                int col = colPosIndex + destiny.IndexFirstColumn;
                int row = rowPosIndex + destiny.IndexFirstRow;
                // The cache value is computed from the rewritten formula before FilterCVFormula
                // converts it, at the cell where the table will later place it.
                UDFData udfData = await this.CreateCacheData(sheet, newformula, col, row);
                udfCachedValues.Add(udfData);

                newformula = await FilterCVFormula(newformula);

                // The cell text is built from the possibly converted formula, together with the
                // cached value and last error.
                string udfstring = newformula.ToStringUseNamesIfError(udfData.Value, udfData.LastError);

                udfTable[rowPosIndex, colPosIndex] = udfstring;
            }

            // Cache entries are registered only after every formula is processed, and before the
            // table is inserted.
            foreach (UDFData data in udfCachedValues)
            {
                this.ReportWorkbook.UDF.AddUDFCacheValue(data);
            }

            // Unsubscribing first keeps a single subscription when this runs for several
            // replacements on the same sheet, so each progress report is forwarded once.
            sheet.OnInsertProgress -= OnInsertProgress;
            sheet.OnInsertProgress += OnInsertProgress;
            // The table is inserted at the destination's first column and row, together with the
            // piece id of this replacement.
            await sheet.InsertUDFTableAsync(new UDFTable(formulas.Count(), udfTable), destiny.IndexFirstColumn, destiny.IndexFirstRow, false, InsertType.MultiPiecesReport,
                replacement.Piece.Id);
            // The "Done" status carries only three elements, with no progress counters.
            NotifyStatus(new string[]
            {
                piece.Id,
                "Done",
                "false"
            });
        }

        /// <summary>
        /// Gets those piece formulas that are from different projects and not from the main piece.
        /// </summary>
        public List<IFormula> GetDifferentProjectData()
        {
            IReportWorkbook wb = ReportWorkbook;
            var ds = wb.DataSource;
            // Do not remove, this makes communication possible
            var version = ds.GetVersion();
            var ctx = wb.Context;
            var activePieceId = ctx.ActivePiece.Id;
            var formulas = wb.GetFormulas();
            // FilterByDifferentProject decides which formulas qualify; grouping by ReportSheetId
            // then keeps only the first match per sheet, so the result has at most one formula per
            // report sheet.
            return this.Util.FilterByDifferentProject(ReportWorkbook, formulas).GroupBy(x => x.ReportSheetId).Select(x => x.First()).ToList();
        }

        public async Task ReplaceInputInNewWorbook(List<NewWorkbookInfo> replacements, CancellationToken token = default)
        {
            // Creates one new workbook per NewWorkbookInfo, copies the chosen sheets into it, and
            // rewrites the active project's formulas and snapshots for that entry's piece.
            var wb = this.ReportWorkbook;
            var ds = wb.DataSource;
            // The source version is read once and registered on every new workbook as its report
            // source.
            string sourceVersion = wb.DataSource.GetVersion();
            var ctx = wb.Context;
            var activePieceId = ctx.ActivePiece.Id;
            var activePieceIsTemplate = ctx.ActivePiece is PieceTemplate;
            var formulasAll = wb.GetFormulas();
            // Only formulas of the active project are rewritten, and PrepareObjs also receives
            // every snapshot of the workbook here.
            var formulasUsed = this.Util.FilterByProject(ReportWorkbook, formulasAll);
            List<IFormula> formulasWithNoName = this.Util.FilterIfNeedsNameUpdate(formulasUsed);
            List<IReportWorkbook> newWorkbooks = new List<IReportWorkbook>();
            var workbooksDisabledNofit =
                ExcelApp.Workbooks.Where(e => e.IsConnected && e.DisableNotifications == false).ToList();
            try
            {
                workbooksDisabledNofit.ForEach(e => e.DisableNotifications = true);
                await ds.StopListening();
                List<IReportObject> reportObjs = new List<IReportObject>();
                reportObjs.AddRange(formulasWithNoName);
                reportObjs.AddRange(wb.GetSnaps());
                await this.Util.PrepareObjs(ReportWorkbook, reportObjs);
                foreach (NewWorkbookInfo replacement in replacements)
                {
                    if (token.IsCancellationRequested)
                    {
                        break;
                    }
                    // Sheets are chosen by id from SheetIdsToCopy; the query is deferred, so it is
                    // evaluated against the workbook's sheets when the inner loop enumerates it.
                    var sheets = this.ReportWorkbook.Sheets.Where(e => replacement.SheetIdsToCopy.Exists(id => id == e.Id));
                    PieceBase piece = replacement.PieceReplacement;
                    this.OnRestoreCursor?.Invoke(this, null);
                    NotifyStatus(new[]
                    {
                        piece.Id,
                        "Processing",
                        "true",
                        "0",
                        "0"
                    });
                    try
                    {
                        // A piece that cannot be opened throws, which skips workbook creation and
                        // reports an error for this entry only.
                        if (!ds.OpenPieceCOM(ctx.ActiveWorkspace.FullPath, ctx.ActiveProject.Name, GetPieceName(piece.Id)))
                        {
                            throw new Exception("Could not open piece " + GetPieceName(piece.Id));
                        }
                        // Each new workbook shares the source's ProjectData and is registered with
                        // the active workspace, the project ids and name, and the source version.
                        var newWb = ExcelApp.CreateWorkbook();
                        newWb.ProjectData = this.ReportWorkbook.ProjectData;
                        newWb.RegisterReportSource(ctx.ActiveWorkspace.FullPath, ctx.ActiveWorkspace.Id, ctx.ActiveProject.Id, ctx.ActiveProject.Name, sourceVersion);
                        // The first copied sheet reuses the sheet a new workbook already contains,
                        // renamed, if it has one; every later sheet is created.
                        bool useFirstSheet = true;
                        int sheetProgress = 0;
                        foreach(IReportSheet sheet in sheets)
                        {
                            bool useFirstSheetInNewWorkbook = useFirstSheet && newWb.Sheets.Count > 0;
                            var newSheet = await this.CopySheetNewWorkbook(newWb, sheet, useFirstSheetInNewWorkbook);
                            useFirstSheet = false;

                            try
                            {
                                // Formulas are read from the source sheet, not from the copy,
                                // filtered to the active project, and rewritten into the new sheet
                                // at their own cells.
                                var formsToReplaceInSheet = this.Util.FilterByProject(this.ReportWorkbook, sheet.GetFormulas());
                                await this.ReplaceFormulasInSheet(piece, newWb, newSheet, formsToReplaceInSheet);
                                sheetProgress += 1;
                                // Progress counts copied sheets against the total sheet count of
                                // the source workbook.
                                NotifyStatus(new string[]
                                {
                                    piece.Id,
                                    "Processing",
                                    "true",
                                    sheetProgress.ToString(),
                                    this.ReportWorkbook.Sheets.Count.ToString()
                                });
                            }
                            catch (Exception ex1)
                            {
                                Log.LogEntry(ex1);
                            }
                            // Formula failures and snapshot failures are caught separately, so a
                            // sheet whose snapshots fail keeps its rewritten formulas and the next
                            // sheet is still processed.
                            try
                            {
                                await this.ReplaceSnaps(piece, newSheet, sheet);
                            }
                            catch (Exception ex2)
                            {
                                Log.LogEntry(ex2);
                                Log.LogEntry("Snaps > WKReplace", ex2);
                            }
                        }
                        // The workbook is saved, then closed with false, before "Done" is
                        // reported; an exception while copying or saving jumps to the error status
                        // for this piece.
                        SaveNewWorkbook(newWb, replacement.NewWorkbookName);
                        newWb.Close(false);
                        NotifyStatus(new[]
                        {
                            piece.Id,
                            "Done",
                            "false"
                        });
                    }
                    catch (Exception ex)
                    {
                        Log.LogEntry(ex);
                        NotifyStatus(new[]
                        {
                            piece.Id,
                            "error",
                            "false"
                        });
                    }
                }
                // Same cleanup order as the in-range replacement: clear the selection, reopen the
                // original piece, save the project, then restart listening.
                Log.LogIfFails(() =>
                {
                    ExcelApp.ClearSelection();
                });
                Log.LogIfFails(() =>
                {
                    ds.OpenPieceCOM(ctx.ActiveWorkspace.FullPath, ctx.ActiveProject.Name, GetPieceName(activePieceId), activePieceIsTemplate);
                });
                Log.LogIfFails(() =>
                {
                    ds.SaveProject(ctx.ActiveWorkspace.FullPath, ctx.ActiveProject.Name);
                });
                await ds.StartListening();
            }
            finally
            {
                // This method never changes InteractiveMode, so only notifications are restored.
                workbooksDisabledNofit.ForEach(e => e.DisableNotifications = false);
                NotifyFinish();
            }
        }

        /// <summary>
        /// Produces the target sheet in newWb, or reuses its first sheet, and saves the source
        /// formulas' cache under the new sheet's id. It then copies snapshots and pictures, then
        /// the sheet content, and finally awaits WaitForCache on the new workbook.
        /// </summary>
        public async Task<IReportSheet> CopySheetNewWorkbook(IReportWorkbook newWb, IReportSheet sheet, bool useFirstSheet)
        {
            IReportSheet newSheet;
            if (useFirstSheet)
            {
                useFirstSheet = false;
                newSheet = newWb.Sheets.First();
                newSheet.Rename(sheet.Name);
            } else
            {
                newSheet = newWb.CreateSheet(sheet.Name);
            }
        
            // The cache is saved under the new sheet's id before Copy runs, and WaitForCache is
            // awaited after it.
            this.Util.SaveCache(newWb, sheet.GetFormulas(), newSheet.Id);
            try
            {
                // A failure copying snapshots and pictures is only logged, so the sheet copy still
                // runs.
                sheet.CopySnapsAndPics(newSheet);
            }
            catch (Exception ex1)
            {
                Log.LogEntry(ex1);
            }
            
            await sheet.Copy(newSheet);
            await this.Util.WaitForCache(new List<IReportWorkbook>() { newWb });

            return newSheet;
        }

        /// <summary>
        /// With no name, the workbook is saved with the parameterless Save. Otherwise ".xlsx" is
        /// appended and the file is placed in the active workbook's Path, or in DefaultPath when
        /// Path is null. Example: Path "C:\Reports" and name "P1" give "C:\Reports\P1.xlsx".
        /// </summary>
        private void SaveNewWorkbook(IReportWorkbook newWb, string worbookName)
        {
            var activeWorkbook = this.ReportWorkbook;
            // This is the default path
            if (string.IsNullOrEmpty(worbookName))
            {
                newWb.Save();
                return;
            }

            string curwbPath = activeWorkbook.Path ?? activeWorkbook.DefaultPath;
            string worbookFileName = worbookName + ".xlsx";

            // An empty folder leaves the bare file name; otherwise a backslash is added only when
            // the folder does not already end with one.
            if (!string.IsNullOrEmpty(curwbPath))
            {
                worbookFileName = (curwbPath.EndsWith("\\") ? curwbPath : curwbPath + "\\") + worbookFileName;
            }

            // The path actually used is whatever FindValidName returns for this candidate, given
            // the file service.
            worbookFileName = this.Util.FindValidName(this.FileService, worbookFileName);

            newWb.Save(worbookFileName);
        }

        /// <summary>
        /// Rewrites each formula for the piece at its original cell in the new sheet, registers its
        /// cache in newWb, queues the insert, and after the loop awaits the new workbook's cache.
        /// </summary>
        private async Task ReplaceFormulasInSheet(PieceBase piece, IReportWorkbook newWb, IReportSheet newSheet, List<IFormula> formulasToReplaceInSheet)
        {
            foreach (IFormula originalFormula in formulasToReplaceInSheet)
            {
                var col = originalFormula.Cell.ColumnFirst;
                var row = originalFormula.Cell.RowFirst;
                var paramsOfFormula = originalFormula.GetParamsPreferingNames().ToArray();
                var replacedFormula = originalFormula.ReplaceInput(piece, paramsOfFormula);
                var cache = await this.CreateCacheData(newSheet, replacedFormula, col, row);
                newWb.UDF.AddUDFCacheValue(cache);


                // Transforms the formula to excelFormula
                replacedFormula = await FilterCVFormula(replacedFormula);
                string udfstring = replacedFormula.ToStringUseNamesIfError(cache.Value, cache.LastError);

                // The insert is handed to the injected ExcelAsyncUtil's QueueAsMacro instead of
                // running inline; the delegate catches and logs its own exception, so insert
                // failures do not reach this method's caller.
                ExcelAsyncUtil.QueueAsMacro(() =>
                {
                    try
                    {
                        newSheet.InsertUDF(udfstring, col, row, InsertType.MultiPiecesReport);
                    }
                    catch (Exception ex)
                    {
                        Log.LogEntry(ex);
                    }
                });
                
            }
            await this.Util.WaitForCache(new List<IReportWorkbook>() { newWb });
        }

        /// <summary>
        /// Collaborators built by both constructors; ExcelTask, ExcelAsyncUtil and ExcelApp are
        /// public and settable, so they can be replaced after construction.
        /// </summary>
        private ReplaceInput ReplaceInputManager { get; set; }
        public IExcelTask ExcelTask { get; set; }
        public IExcelAsyncUtil ExcelAsyncUtil { get; set; }
        public IObmeVo ExcelApp { get; set; }
        private IFileService FileService { get; set; }
        private MultipieceUtils Util { get; set; }
        private DataSourceSnapUtil DataSourceSnap { get; set; }

        /// <summary>
        /// OnUpdate carries every status array; OnError fires in addition whenever the state is
        /// "error"; OnProgress relays sheet insert progress.
        /// </summary>
        public event EventHandler OnFinish;
        public event EventHandler<string[]> OnUpdate;
        public event EventHandler OnRestoreCursor;
        public event EventHandler<ProgressReport> OnProgress;
        public event EventHandler<Exception> OnError;

        /// <summary>
        /// Takes the application from ObmeVoApp.App; the second constructor receives it as a
        /// parameter and otherwise builds the same collaborators.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public MultiPieceReportLogic(IReportWorkbook workbook) : base(workbook)
        {
            this.ReplaceInputManager = new ReplaceInput(workbook);
            this.ExcelTask = new ExcelTask();
            this.ExcelAsyncUtil = new ExcelAsyncUtilImp();
            this.ExcelApp = ObmeVoApp.App;
            this.FileService = new FileService();
            this.Util = new MultipieceUtils();
            this.DataSourceSnap = new DataSourceSnapUtil(workbook);
        }

        public MultiPieceReportLogic(IReportWorkbook workbook, IObmeVo app) : base(workbook)
        {
            this.ReplaceInputManager = new ReplaceInput(workbook);
            this.ExcelTask = new ExcelTask();
            this.ExcelAsyncUtil = new ExcelAsyncUtilImp();
            this.ExcelApp = app;
            this.FileService = new FileService();
            this.Util = new MultipieceUtils();
            this.DataSourceSnap = new DataSourceSnapUtil(workbook);
        }

        /// <summary>
        /// Delegates to the static RangeSelection.CalculateCellRange, which the in-range
        /// replacement uses to size its table.
        /// </summary>
        public RangeSelection CalculateCellRange(RangeSelection rannge, List<IFormula> formulas)
        {
            return RangeSelection.CalculateCellRange(rannge, formulas);
        }

        /// <summary>
        /// Delegates to MultipieceUtils with this workbook and the base class's DataSource.
        /// </summary>
        public async Task<List<PiecesPerSheet>> DetermineWorkbookPieces()
        {
            return await this.Util.DetermineWorkbookPieces(ReportWorkbook, DataSource);
        }

        /// <summary>
        /// This method returns the related pieces for the current sheet.
        /// </summary>
        public async Task<List<PiecesPerSheet>> DetermineSheetPieces()
        {
            return await this.Util.DetermineSheetPieces(ReportWorkbook, DataSource);
        }

        /// <summary>
        /// Returns formulas of the active sheet only, not of the whole workbook.
        /// </summary>
        public List<IFormula> GetAllFormulas()
        {
            return ReportWorkbook.ActiveSheet.GetFormulas();
        }

        public WorkbookContext GetWorkbookContext()
        {
            return this.ReportWorkbook.Context;
        }

        /// <summary>
        /// Retargets one snapshot's context to the given piece and fetches a new image through the
        /// source sheet.
        /// </summary>
        private async Task ReplaceSnapData(PieceBase piece, PWSnap pwsnap, IReportSheet sheet)
        {
            string viewproperties = string.Empty;
            // The piece id is written into both Piece and PieceIdOrName, and BaseName becomes
            // PieceName.
            pwsnap.Context.Piece = piece.Id;
            pwsnap.Context.PieceIdOrName = piece.Id;
            pwsnap.Context.PieceName = piece.BaseName;

            // RI snapshots only need a new report item snapshot id. Others must first resolve the
            // control view, by its stored name, in the new piece and then get a snapshot id.
            if (pwsnap.RI)
            {
                pwsnap.Context.ReportItemSnapshot = await this.DataSourceSnap.GetSnapshotId(pwsnap);
                pwsnap.Id = pwsnap.RenamePicture(pwsnap.Id);
            }
            else
            {
                // The name is read before ControlView is overwritten, so the lookup uses the
                // snapshot's stored name.
                string controlviewName = pwsnap.Context.ControlViewName;
                try
                {
                    pwsnap.Context.ControlView = await this.DataSourceSnap.GetControlViewId(pwsnap, controlviewName);
                    pwsnap.Context.ControlViewSnapshot = await this.DataSourceSnap.GetSnapshotId(pwsnap);
                    pwsnap.Id = pwsnap.RenamePicture(pwsnap.Id);
                }
                catch (Exception)
                {
                    // If the control view or snapshot cannot be resolved, both ids are cleared and
                    // the Id is left as it was; the image fetch below still runs.
                    pwsnap.Context.ControlView = string.Empty;
                    pwsnap.Context.ControlViewSnapshot = string.Empty;
                }
            }
            try
            {
                // A null Source signals ReplaceSnaps to drop the snapshot from the new sheet
                // instead of updating it.
                pwsnap.Source = await sheet.GetOnlyImage(pwsnap);
            }
            catch (Exception)
            {
                pwsnap.Source = null;
            }
        }

        /// <summary>
        /// Walks the new sheet's snapshots; images are fetched through the source sheet passed in.
        /// </summary>
        private async Task ReplaceSnaps(PieceBase piece, IReportSheet newSheet, IReportSheet sheet)
        {
            List<PWSnap> snaps = newSheet.ListSnap;

            foreach (PWSnap pwsnap in snaps)
            {
                try
                {
                    // The context id is captured before ReplaceSnapData changes the context, and
                    // UpdateSnap or RemoveSnap is then called with that earlier id.
                    string backupId = pwsnap.GetContextId();
                    await ReplaceSnapData(piece, pwsnap, sheet);
                    if (pwsnap.Source != null)
                    {
                        newSheet.UpdateSnap(backupId, pwsnap);
                    }
                    else
                    {
                        newSheet.RemoveSnap(backupId);
                    }

                }
                catch (Exception ex)
                {
                    // A failing snapshot is logged and the remaining snapshots are still
                    // processed.
                    Log.LogEntry("Snaps > ReplaceOneSnap", ex);
                }
            }
        }

        /// <summary>
        /// Delegates to MultipieceUtils, which builds the UDF cache entry for the formula at the
        /// given column and row of the sheet.
        /// </summary>
        private async Task<UDFData> CreateCacheData(IReportSheet report, IFormula f, int indexCol, int indexRow)
        {
            return await this.Util.CreateCacheData(report, f, indexCol, indexRow);
        }

        /// <summary>
        /// Keeps formulas whose whole cell span, first and last column and row, is accepted by
        /// selection.Contains.
        /// </summary>
        private List<IFormula> GetSelectedFormulas(IReportSheet sheet, RangeSelection selection)
        {
            return sheet.GetFormulas().Where(e =>
                 selection.Contains(e.Cell.ColumnFirst, e.Cell.RowFirst, e.Cell.ColumnLast, e.Cell.RowLast))
                .ToList();
        }


        /// <summary>
        /// Runs synchronously: parses the range text on the active sheet and returns the formulas
        /// inside it.
        /// </summary>
        public List<IFormula> GetSelectedFormulasAsync(string rangeInput)
        {
            IReportWorkbook wb = ReportWorkbook;
            IReportSheet sheet = wb.ActiveSheet;
            RangeSelection selection = sheet.ParseRange(rangeInput);

            return GetSelectedFormulas(sheet, selection);
        }

        /// <summary>
        /// Resolves a piece id to the name OpenPieceCOM expects, through MultipieceUtils and this
        /// workbook.
        /// </summary>
        public string GetPieceName(string pieceId)
        {
            return this.Util.GetPieceName(ReportWorkbook, pieceId);
        }

        public string GetPieceName(List<PieceBase> pieces, string pieceIdOrName)
        {
            return this.Util.GetPieceName(this.ReportWorkbook, pieces, pieceIdOrName);
        }

        private void NotifyFinish()
        {
            this.OnFinish?.Invoke(this, null);
        }

        /// <summary>
        /// Every status goes to OnUpdate. When the second element is "error", OnError also receives
        /// an exception naming the piece in the first element; for example, {"P2","error","false"}
        /// yields "Error replacing piece P2". The length check avoids indexing past shorter arrays.
        /// </summary>
        private void NotifyStatus(string[] args)
        {
            this.OnUpdate?.Invoke(this, args);
            if (args.Length >= 2 && args[1] == "error")
            {
                this.OnError?.Invoke(this, new Exception("Error replacing piece " + args[0]));
            }
        }

        /// <summary>
        /// Forwards sheet insert progress as the raw OnProgress event and also as a "Processing"
        /// status carrying the report's index and total.
        /// </summary>
        private void OnInsertProgress(object sender, ProgressReport e)
        {
            this.OnProgress?.Invoke(this, e);
            this.NotifyStatus(new[]{ e.PieceID, "Processing", "true", e.IndexProgress.ToString(), e.TotalProgress.ToString() });
        }

       
        /// <summary>
        /// Only PW_ControlPropertyFromControlView formulas are changed; they are rebuilt as
        /// PW_ControlPropertyFromObject, and any other formula is returned as given.
        /// </summary>
        private async Task<IFormula> FilterCVFormula(IFormula f)
        {
            var ds = ReportWorkbook.DataSource;
            IFormula formula = f;
            // Transforms formulas with ControlView as source to formulas with Object as source
            if (formula is PW_ControlPropertyFromControlView udf)
            {
                try
                {
                    // The control-view dimension supplies the object name and control used to
                    // address the object-based formula.
                    var dim = await ds.GetControlViewDimension(formula.Context.Workspace, formula.Context.Project, formula.Context.Piece, formula.Context.ControlView, formula.Context.Control);
                    var cli = this.ReportWorkbook.UDF.InspectorCached;
                    // PropertyParam is read by reflection from the original formula. Cell,
                    // indexes, context, sheet id, value and last error are copied, so the new
                    // formula keeps the original's position and cached result.
                    formula = new PW_ControlPropertyFromObject(cli, new object[] { formula.Context.Workspace, formula.Context.Project, formula.Context.Piece, dim.ObjectName, dim.Control, f.GetType().GetProperty("PropertyParam").GetValue(f) })
                    {
                        Cell = f.Cell,
                        ColumnIndex = f.ColumnIndex,
                        Context = f.Context,
                        ReportSheetId = f.ReportSheetId,
                        RowIndex = f.RowIndex,
                        Value = f.Value,
                        LastError = f.LastError
                    };
                    formula.Context.FeatureName = dim.ObjectName;
                    formula.Context.ControlName = dim.Control;
                }
                catch (Exception ex)
                {
                    // On failure only an error is logged, and the original formula is returned
                    // unchanged.
                    Log.LogEntry(PWInspector.Common.Util.LoggingLevelType.Error, "Error - Transform ControlView udf to Object property udf. " + ex.Message);
                }
            }
            return formula;
        }

        /// <summary>
        /// Counts the sheet's formulas that FilterByDifferentProject selects.
        /// </summary>
        public int GetDifferentProjectCount(IReportSheet sourceSheet)
        {
            return this.Util.FilterByDifferentProject(this.ReportWorkbook, sourceSheet.GetFormulas()).Count;
        }

        /// <summary>
        /// Adds one sheet per NewSheetInfo to the current workbook: a copy of sourceSheet whose
        /// project formulas and snapshots are rewritten for that entry's piece.
        /// </summary>
        public async Task ReplaceInputInNewSheet(IReportSheet sourceSheet, List<NewSheetInfo> replacements, CancellationToken token = default)
        {
            WorkbookContext ctx = this.ReportWorkbook.Context;
            string activePieceId = ctx.ActivePiece.Id;
            bool activePieceIsTemplate = ctx.ActivePiece is PieceTemplate;
            IPolyworksDataSource ds = this.ReportWorkbook.DataSource;
            List<IFormula> formulas = this.Util.FilterByProject(this.ReportWorkbook, sourceSheet.GetFormulas());
            List<IFormula> formulasWithNoName = this.Util.FilterIfNeedsNameUpdate(formulas);
            IReportWorkbook activeWorkbook = this.ReportWorkbook;
            var workbooksDisabledNofit =
                ExcelApp.Workbooks.Where(e => e.IsConnected && e.DisableNotifications == false).ToList();
            // Starts as false, so if an exception occurs before InteractiveMode is read, the
            // finally block sets InteractiveMode to false.
            bool interactiveModeBackup = false;
            try
            {
                workbooksDisabledNofit.ForEach(e => e.DisableNotifications = true);
                interactiveModeBackup = ExcelApp.InteractiveMode;
                ExcelApp.InteractiveMode = false;
                await ds.StopListening();
                List<IReportObject> reportObjs = new List<IReportObject>();
                reportObjs.AddRange(formulasWithNoName);
                // The source sheet's snapshots are prepared together with the formulas that need a
                // name update.
                reportObjs.AddRange(sourceSheet.GetSnaps());
                await this.Util.PrepareObjs(activeWorkbook, reportObjs);
                this.OnRestoreCursor?.Invoke(this, null);
                foreach(NewSheetInfo replacement in replacements)
                {
                    if (token.IsCancellationRequested)
                    {
                        break;
                    }
                    // Template pieces are skipped without any status update.
                    if(replacement.PieceBase is PieceTemplate)
                    {
                        continue;
                    }
                    NotifyStatus(new[]
                    {
                        replacement.PieceBase.Id,
                        "Processing",
                        "true",
                        "0",
                        "0"
                    });
                    // Errors are handled inside the per-sheet helper, so one piece's failure does
                    // not end the loop.
                    await ReplaceInputInNewSheet(formulas, sourceSheet, replacement);

                }
                Log.LogIfFails(() =>
                {
                    ExcelApp.ClearSelection();
                });
                Log.LogIfFails(() =>
                {
                    ds.OpenPieceCOM(ctx.ActiveWorkspace.FullPath, ctx.ActiveProject.Name, GetPieceName(activePieceId), activePieceIsTemplate);
                });
                Log.LogIfFails(() =>
                {
                    ds.SaveProject(ctx.ActiveWorkspace.FullPath, ctx.ActiveProject.Name);
                });
                await ds.StartListening();

            }
            finally
            {
                workbooksDisabledNofit.ForEach(e => e.DisableNotifications = false);
                ExcelApp.InteractiveMode = interactiveModeBackup;
                NotifyFinish();
            }
        }

        /// <summary>
        /// Order: create the sheet, save the cache under its id, copy the cells, wait for the
        /// cache, copy snapshots and pictures, then open the piece and rewrite formulas and
        /// snapshots.
        /// </summary>
        private async Task ReplaceInputInNewSheet(List<IFormula> formulas, IReportSheet activeSheet, NewSheetInfo replacement)
        {
            try
            {
                IReportWorkbook activeWorkbook = this.ReportWorkbook;
                WorkbookContext ctx = activeWorkbook.Context;
                IReportSheet newSheet = activeWorkbook.CreateSheet(replacement.NewSheetName);
                this.Util.SaveCache(activeWorkbook, activeSheet.GetFormulas(), newSheet.Id);
                await activeSheet.Copy(newSheet);
                await this.Util.WaitForCache(new List<IReportWorkbook>() { activeWorkbook });
                try
                {
                    activeSheet.CopySnapsAndPics(newSheet);
                }
                catch (Exception ex)
                {
                    Log.LogEntry("Snaps > ShInsert", ex);
                }
                
                // The sheet is created before the piece is opened, so a piece that fails to load
                // still leaves its copied sheet in the workbook, reported as an error.
                bool isLoaded = this.ReportWorkbook.DataSource.OpenPieceCOM(ctx.ActiveWorkspace.FullPath, ctx.ActiveProject.Name, GetPieceName(replacement.PieceBase.Id));
                if (!isLoaded)
                {
                    throw new Exception("could not load piece: " + GetPieceName(replacement.PieceBase.Id));
                }
                // Uses the formulas filtered from the source sheet, written back at the same cells
                // of the new sheet.
                await ReplaceInput(formulas, replacement.PieceBase, newSheet);
                try
                {
                    await ReplaceSnaps(replacement.PieceBase, newSheet, activeSheet);
                }
                catch (Exception ex)
                {
                    Log.LogEntry("Snaps > ShReplace", ex);
                }
                NotifyStatus(new[]
                {
                    replacement.PieceBase.Id,
                    "Done",
                    "false"
                });
            }
            catch(Exception ex)
            {
                NotifyStatus(new[]
                {
                    replacement.PieceBase.Id,
                    "error",
                    "false"
                });
                Log.LogEntry(ex);
            }

        }

        /// <summary>
        /// Rewrites each formula for the piece at its original cell, collects the UDF strings and
        /// positions, then inserts them as a single table into destinySheet.
        /// </summary>
        private async Task ReplaceInput(List<IFormula> originalFormulas, PieceBase piece, IReportSheet destinySheet)
        {
            List<IFormula> formulas = originalFormulas;
            var cacheList = new List<UDFData>();
            var udfs = new List<string>();
            var cols = new List<int>();
            var rows = new List<int>();
            // The bounds start at 0, so minCol and minRow change only for negative indexes.
            // Example: formulas at column 2, row 3 and column 5, row 7 give an 8-row by 6-column
            // table anchored at 0,0, with strings at [3,2] and [7,5].
            int minCol = 0;
            int minRow = 0;
            int maxCol = 0;
            int maxRow = 0;

            foreach (var f in formulas)
            {
                string[] paramsOfFormula = f.GetParamsPreferingNames().ToArray();
                var newFormula = f.ReplaceInput(piece, paramsOfFormula);
                // The cache is computed for the destination sheet at the formula's original first
                // column and row.
                UDFData cache = await this.CreateCacheData(destinySheet, newFormula, f.Cell.ColumnFirst, f.Cell.RowFirst);
                cacheList.Add(cache);

                // Transforms the formula to excelFormula
                newFormula = await FilterCVFormula(newFormula);
                string udfstring = newFormula.ToStringUseNamesIfError(cache.Value, cache.LastError);

                udfs.Add(udfstring);
                cols.Add(f.Cell.ColumnFirst);
                rows.Add(f.Cell.RowFirst);
                int col = f.Cell.ColumnFirst;
                int row = f.Cell.RowFirst;
                if (col < minCol)
                {
                    minCol = col;
                }
                if (row < minRow)
                {
                    minRow = row;
                }
                if (col > maxCol)
                {
                    maxCol = col;
                }
                if (row > maxRow)
                {
                    maxRow = row;
                }
            }
            int cols2 = maxCol - minCol + 1;
            string[,] table = new string[maxRow - minRow + 1, cols2];

            // A second pass registers each cache entry, reports progress as i+1 of the total, and
            // places each string at its offset from the minimum bounds.
            for (int i = 0; i < udfs.Count; i++)
            {
                this.ReportWorkbook.UDF.AddUDFCacheValue(cacheList[i]);
                int colIndex = cols[i];
                int rowIndex = rows[i];
                var udf = udfs[i];
                NotifyStatus(new[]
                {
                            piece.Id,
                            "Processing",
                            "true",
                            (i + 1).ToString(),
                            udfs.Count.ToString()
                });
                table[rowIndex - minRow, colIndex - minCol] = udf;
            }
            // An empty formula list inserts nothing; this insert passes an empty string where the
            // in-range replacement passes the piece id.
            if (formulas.Count() > 0)
            {
                await destinySheet.InsertUDFTableAsync(new UDFTable(formulas.Count(), table), minCol, minRow, false, InsertType.MultiPiecesReport, "");
            }
        }
    }

}
