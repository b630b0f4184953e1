/*
 * Works out which pieces of the active project each sheet of a report workbook refers to, suggests
 * where a selected range should be repeated once per piece, and drives the report update process.
 * MultipieceUtils reads the workbook's active context to match report objects to pieces. It
 * forwards cache work to one CacheUtil it owns, and it evaluates formulas and snaps after opening
 * the piece each group of objects belongs to. UpdateProcessLogic registers pending user-defined
 * functions before asking its IUpdateDataFinder what needs updating. It then checks and saves the
 * affected projects, either through the connected workbook's data source or through instance
 * servers from its IRoutingTable. The remaining small classes carry results between these steps.
 */
using LanroVel.Inspector;
using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Polyworks;
using PolyWorksObmeVo.Properties;
using PolyWorksObmeVo.Util;
using PWInspector.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Logic.UI.Forms
{
    public class MultipieceUtils

    {
        /// <summary>
        /// One CacheUtil per instance, so CreateCacheData, SaveCache and WaitForCache called on the
        /// same MultipieceUtils all act on the same cache object.
        /// </summary>
        private CacheUtil Cache { get; set; }

        public MultipieceUtils()
        {
            Cache = new CacheUtil();
        }

        //Determine all the Pieces to be in workbook
        public async Task<List<PiecesPerSheet>> DetermineWorkbookPieces(IReportWorkbook reportWorkbook, IPolyworksDataSource dataSource)
        {
            // A disconnected workbook yields an empty list, not one entry per sheet.
            List<PiecesPerSheet> piecesPerSheets = new List<PiecesPerSheet>();
            if (!reportWorkbook.IsConnected)
            {
                return piecesPerSheets;
            }

            //Get active context
            WorkbookContext ctx = reportWorkbook.Context;
            // This context is only used for IsProjectContext, so its piece fields do not affect
            // which objects count as in the active project.
            PWInspector.Common.Models.Context context = new PWInspector.Common.Models.Context()
            {
                Workspace = ctx.ActiveWorkspace.Id,
                WorkspaceName = ctx.ActiveWorkspace.Name,
                WorkspaceFullPath = ctx.ActiveWorkspace.FullPath,
                Project = ctx.ActiveProject.Id,
                ProjectName = ctx.ActiveProject.Name,
                Piece = ctx.ActivePiece.Id,
                PieceName = ctx.ActivePiece.BaseName,
            };

            List<PieceBase> pieces = await dataSource.GetPiecesBase(ctx.ActiveWorkspace.Id, ctx.ActiveProject.Id); ;

            // Sheets are ordered before the loop, so the returned entries follow the order
            // OrderSheets leaves in reportWorkbook.Sheets.
            reportWorkbook.OrderSheets();
            foreach (IReportSheet sheet in reportWorkbook.Sheets)
            {

                List<IReportObject> objs = sheet.GetReportObjects();
                List<IReportObject> projectSpecificObjs = new List<IReportObject>();

                // Keyed by piece Id so that a piece is listed once per sheet, however many of the
                // sheet's objects refer to it.
                Dictionary<string, PieceBase> piecesToAdd = new Dictionary<string, PieceBase>();
                // The piece loop is outside the object loop, so a project object is added to
                // projectSpecificObjs once per piece. With 3 pieces and 2 matching objects it
                // holds 6 entries; only whether it is non-empty is used. With no pieces at all it
                // stays empty.
                foreach (var piece in pieces)
                {
                    foreach (var obj in objs)
                    {
                        //Confirm that the object is in the same project as shown in this list
                        if (context.IsProjectContext(obj.Context.WorkspaceIdOrName, obj.Context.ProjectIdOrName))
                        {
                            projectSpecificObjs.Add(obj);
                            //Add only if not already present
                            PWInspector.Common.Models.Context pieceContext = new PWInspector.Common.Models.Context()
                            {
                                Workspace = ctx.ActiveWorkspace.Id,
                                WorkspaceName = ctx.ActiveWorkspace.Name,
                                WorkspaceFullPath = ctx.ActiveWorkspace.FullPath,
                                Project = ctx.ActiveProject.Id,
                                ProjectName = ctx.ActiveProject.Name,
                                Piece = piece.Id,
                                PieceName = piece.BaseName,
                            };
                            // The object's workspace, project and piece id-or-name are checked
                            // against a context built for this piece, inside the active workspace
                            // and project.
                            if (pieceContext.IsPieceContext(obj.Context.WorkspaceIdOrName, obj.Context.ProjectIdOrName, obj.Context.PieceIdOrName)
                                                    && !piecesToAdd.ContainsKey(piece.Id))
                            {
                                piecesToAdd.Add(piece.Id, piece);
                            }
                        }

                    }
                }

                // A sheet counts as non-empty if it has content, has at least one picture, or
                // holds an object of the active project; otherwise it is still listed, with
                // IsEmptySheet set.
                if (!sheet.IsEmpty() || sheet.GetPics().Count > 0 || projectSpecificObjs.Count() > 0)
                {

                    piecesPerSheets.Add(new PiecesPerSheet
                    {
                        Sheet = sheet,
                        Pieces = piecesToAdd.Select(e => e.Value).ToList(),
                        Selected = true,
                        IsEmptySheet = false,
                    });
                }
                else
                {
                    piecesPerSheets.Add(new PiecesPerSheet
                    {
                        Sheet = sheet,
                        Pieces = piecesToAdd.Select(e => e.Value).ToList(),
                        Selected = true,
                        IsEmptySheet = true,
                    });
                }
            }
            return piecesPerSheets;
        }
        //Determine all the Pieces to be in workbook
        public async Task<List<PiecesPerSheet>> DetermineSheetPieces(IReportWorkbook reportWorkbook, IPolyworksDataSource dataSource)
        {
            List<PiecesPerSheet> piecesPerSheets = new List<PiecesPerSheet>();
            if (!reportWorkbook.IsConnected)
            {
                return piecesPerSheets;
            }

            //Get active context
            WorkbookContext ctx = reportWorkbook.Context;
            PWInspector.Common.Models.Context context = new PWInspector.Common.Models.Context()
            {
                Workspace = ctx.ActiveWorkspace.Id,
                WorkspaceName = ctx.ActiveWorkspace.Name,
                WorkspaceFullPath = ctx.ActiveWorkspace.FullPath,
                Project = ctx.ActiveProject.Id,
                ProjectName = ctx.ActiveProject.Name,
                Piece = ctx.ActivePiece.Id,
                PieceName = ctx.ActivePiece.BaseName,
            };

            List<PieceBase> pieces = await dataSource.GetPiecesBase(ctx.ActiveWorkspace.Id, ctx.ActiveProject.Id); ;

            reportWorkbook.OrderSheets();
            foreach (IReportSheet sheet in reportWorkbook.Sheets)
            {

                List<IReportObject> objs = sheet.GetReportObjects();
                List<IReportObject> projectSpecificObjs = new List<IReportObject>();

                Dictionary<string, PieceBase> piecesToAdd = new Dictionary<string, PieceBase>();
                foreach (var piece in pieces)
                {
                    foreach (var obj in objs)
                    {
                        //Confirm that the object is in the same project as shown in this list
                        if (context.IsProjectContext(obj.Context.WorkspaceIdOrName, obj.Context.ProjectIdOrName))
                        {
                            projectSpecificObjs.Add(obj);
                            //Add only if not already present
                            PWInspector.Common.Models.Context pieceContext = new PWInspector.Common.Models.Context()
                            {
                                Workspace = ctx.ActiveWorkspace.Id,
                                WorkspaceName = ctx.ActiveWorkspace.Name,
                                WorkspaceFullPath = ctx.ActiveWorkspace.FullPath,
                                Project = ctx.ActiveProject.Id,
                                ProjectName = ctx.ActiveProject.Name,
                                Piece = piece.Id,
                                PieceName = piece.BaseName,
                            };
                            if (pieceContext.IsPieceContext(obj.Context.WorkspaceIdOrName, obj.Context.ProjectIdOrName, obj.Context.PieceIdOrName)
                                                    && !piecesToAdd.ContainsKey(piece.Id))
                            {
                                piecesToAdd.Add(piece.Id, piece);
                            }
                        }

                    }
                }

                // Same emptiness test as in DetermineWorkbookPieces: content, pictures or
                // active-project objects make the sheet non-empty.
                if (!sheet.IsEmpty() || sheet.GetPics().Count > 0 || projectSpecificObjs.Count() > 0)
                {

                    piecesPerSheets.Add(new PiecesPerSheet
                    {
                        Sheet = sheet,
                        Pieces = piecesToAdd.Select(e => e.Value).ToList(),
                        IsEmptySheet = false
                    });
                }
                else
                {
                    piecesPerSheets.Add(new PiecesPerSheet
                    {
                        Sheet = sheet,
                        Pieces = piecesToAdd.Select(e => e.Value).ToList(),
                        IsEmptySheet = true
                    });
                }
            }
            return piecesPerSheets;
        }

        /// <summary>
        /// Returns the Piece name from a Id or a Name
        /// </summary>
        /// <param name="pieces"></param>
        /// <param name="pieceIdOrName"></param>
        /// <returns></returns>
        public string GetPieceName(IReportWorkbook reportWorkbook, List<PieceBase> pieces, string pieceIdOrName)
        {
            WorkbookContext workbookContext = reportWorkbook.Context;
            var c = workbookContext.Ctx;
            foreach (var piece in pieces)
            {
                PWInspector.Common.Models.Context pieceContext = new PWInspector.Common.Models.Context()
                {
                    Workspace = workbookContext.ActiveWorkspace.Id,
                    WorkspaceName = workbookContext.ActiveWorkspace.Name,
                    Project = workbookContext.ActiveProject.Id,
                    ProjectName = workbookContext.ActiveProject.Name,
                    Piece = piece.Id,
                    PieceName = piece.BaseName
                };
                if (c.IsPieceContext(c.WorkspaceIdOrName, c.ProjectIdOrName, c.PieceIdOrName) && (pieceIdOrName == piece.Id || pieceIdOrName == piece.BaseName))
                {
                    return piece.BaseName;
                }
            }

            // No match yields an empty string, which PrepareObjs then passes on as the piece name
            // to open.
            return string.Empty;

        }
        /// <summary>
        /// Returns the Piece name from a Id
        /// </summary>
        /// <param name="reportWorkbook"></param>
        /// <param name="pieceId"></param>
        /// <returns></returns>

        public string GetPieceName(IReportWorkbook reportWorkbook, string pieceId)
        {
            var pieces = reportWorkbook.Context.Pieces;
            foreach (var piece in pieces)
            {
                if (piece.Id == pieceId)
                {
                    return piece.BaseName;
                }
            }

            return string.Empty;

        }



        /// <summary>
        /// Returns name unchanged if the file service says it does not exist; otherwise appends a
        /// counter in parentheses until a free name is found. Example: if "out\report.xlsx" and
        /// "out\report(1).xlsx" exist, the result is "out\report(2).xlsx". The counter restarts at
        /// 1 on every call.
        /// </summary>
        public string FindValidName(IFileService service, string name)
        {
            string extension = Path.GetExtension(name);
            string nameWithoutExtension = Path.GetFileNameWithoutExtension(name);
            string directory = Path.GetDirectoryName(name);
            int i = 1;
            // A bare file name has an empty directory, so no separator is added and the candidates
            // stay bare names; a directory is given a trailing backslash only if it lacks one.
            if (directory.Length > 0 && !directory.EndsWith("\\"))
            {
                directory = directory + "\\";
            }
            while (service.Exists(name))
            {
                //Loop untill get a valid name
                name = directory + nameWithoutExtension + "(" + i + ")" + extension;
                i++;
            }
            return name;

        }

        /// <summary>
        /// Keeps a formula when at least one entry returned by GetParamsAsNames is null or empty;
        /// formulas whose names are all filled are dropped.
        /// </summary>
        public List<IFormula> FilterIfNeedsNameUpdate(List<IFormula> formulas)
        {
            List<IFormula> ret = new List<IFormula>();
            foreach (var formula in formulas)
            {
                if (formula.GetParamsAsNames().Exists(e => string.IsNullOrEmpty(e)))
                {
                    ret.Add(formula);
                }
            }
            return ret;
        }

        /// <summary>
        /// The context has no piece set, so only workspace and project decide the match;
        /// FilterByDifferentProject applies the negated test, and the two split a list between
        /// them.
        /// </summary>
        public List<IFormula> FilterByProject(IReportWorkbook reportWorkbook, List<IFormula> formulas)
        {
            WorkbookContext workbookContext = reportWorkbook.Context;
            PWInspector.Common.Models.Context projectContext = new PWInspector.Common.Models.Context()
            {
                Project = workbookContext.ActiveProject.Id,
                ProjectName = workbookContext.ActiveProject.Name,
                Workspace = workbookContext.ActiveWorkspace.Id,
                WorkspaceName = workbookContext.ActiveWorkspace.Name,
                WorkspaceFullPath = workbookContext.ActiveWorkspace.FullPath,
            };
            return formulas.Where(e => projectContext.IsProjectContext(e.Context.WorkspaceIdOrName, e.Context.ProjectIdOrName)).ToList();
        }

        /// <summary>
        /// Keeps exactly the formulas FilterByProject drops: those whose workspace/project do not
        /// match the active ones.
        /// </summary>
        public List<IFormula> FilterByDifferentProject(IReportWorkbook reportWorkbook, List<IFormula> formulas)
        {
            WorkbookContext workbookContext = reportWorkbook.Context;
            PWInspector.Common.Models.Context projectContext = new PWInspector.Common.Models.Context()
            {
                Project = workbookContext.ActiveProject.Id,
                ProjectName = workbookContext.ActiveProject.Name,
                Workspace = workbookContext.ActiveWorkspace.Id,
                WorkspaceName = workbookContext.ActiveWorkspace.Name,
                WorkspaceFullPath = workbookContext.ActiveWorkspace.FullPath,
            };

            return formulas.Where(e => !projectContext.IsProjectContext(e.Context.WorkspaceIdOrName, e.Context.ProjectIdOrName)).ToList();
        }


        public async Task<Core.UDF.UDFData> CreateCacheData(IReportSheet report, IFormula f, int indexCol, int indexRow)
        {
            return await Cache.CreateCacheData(report, f, indexCol, indexRow);
        }

        public void SaveCache(IReportWorkbook wb, List<IFormula> formulas, string reportSheetId)
        {
            Cache.SaveCache(wb, formulas, reportSheetId);
        }
        /// <summary>
        /// Wraps the single workbook in a one-item list so both overloads share one CacheUtil call.
        /// </summary>
        public async Task WaitForCache(IReportWorkbook book)
        {
            await Cache.WaitForCache(new List<IReportWorkbook> { book });
        }
        public async Task WaitForCache(List<IReportWorkbook> newWorkbooks)
        {
            await Cache.WaitForCache(newWorkbooks);
        }

        /// <summary>
        /// Objects of the active piece are evaluated first without opening anything. Each other
        /// piece group is then handled in turn: its piece is opened by name and only then are its
        /// objects evaluated. Groups are processed one after another, never concurrently.
        /// </summary>
        public async Task PrepareObjs(IReportWorkbook reportWorkbook, List<IReportObject> reportObjs)
        {
            WorkbookContext ctx = reportWorkbook.Context;
            ObjectsGroupedByPiece groups = ReportUtil.GroupByPiece(reportWorkbook, reportObjs);
            if (groups.ActivePieceGroup.Count > 0)
            {
                await PrepareObj(reportWorkbook, groups.ActivePieceGroup);
            }
            foreach (var pieceGroup in groups.PieceGroups)
            {


                string pieceIdOrName = pieceGroup.Key;

                List<IReportObject> objs = pieceGroup.Value;
                // The group key may be an id or a name; GetPieceName turns it into the BaseName
                // from the context's piece list before the piece is opened.
                reportWorkbook.DataSource.OpenPieceCOM(ctx.ActiveWorkspace.FullPath, ctx.ActiveProject.Name, GetPieceName(reportWorkbook, ctx.Pieces, pieceIdOrName), false);
                await PrepareObj(reportWorkbook, objs);
            }
        }

        /// <summary>
        /// Objects are evaluated one at a time. An exception from one object is logged and the loop
        /// moves on to the next. Objects that are neither IFormula nor PWSnap are skipped.
        /// </summary>
        public async Task PrepareObj(IReportWorkbook reportWorkbook, List<IReportObject> objs)
        {
            foreach (var obj in objs)
            {
                try
                {
                    if (obj is IFormula)
                    {
                        await ((IFormula)obj).GetValueFunc();
                    }
                    else if (obj is PWSnap)
                    {
                        await PrepareSnap(reportWorkbook, (PWSnap)obj);
                    }
                }
                catch (Exception e)
                {
                    Log.LogEntry(e);
                }
            }
        }


        /// <summary>
        /// Always fetches the snap's image first, then fills only the context names that are still
        /// null or empty, so names already set are kept. The RI flag selects which names apply: the
        /// report-item snapshot name, or the control view name and control view snapshot.
        /// </summary>
        public async Task PrepareSnap(IReportWorkbook reportWorkbook, PWSnap pwsnap)
        {
            DataSourceSnapUtil snapUtil = new DataSourceSnapUtil(reportWorkbook);
            pwsnap.Source = await snapUtil.GetImageAsync(pwsnap);

            if (pwsnap.RI)
            {
                if (string.IsNullOrEmpty(pwsnap.Context.ReportItemSnapshotName))
                {
                    pwsnap.Context.ReportItemSnapshotName = await snapUtil.GetSnapshotName(pwsnap);
                }

            }
            else
            {
                if (string.IsNullOrEmpty(pwsnap.Context.ControlViewName))
                {
                    pwsnap.Context.ControlViewName = await snapUtil.GetCVName(pwsnap);
                }
                if (string.IsNullOrEmpty(pwsnap.Context.ControlViewSnapshot))
                {
                    pwsnap.Context.ControlViewSnapshot = await snapUtil.GetCVSnapshotName(pwsnap);
                }
            }
        }
    }


    /// <summary>
    /// Object to represent the Destination of a MultiPiece value
    /// </summary>
    public class MultiPieceDestination
    {
        /// <summary>
        /// Builds numberPieces ranges of the selection's size, each shifted one selection-width
        /// (ByColum) or one selection-height (ByRow) past the previous one. The first destination
        /// is already shifted, so the selection itself is never included. Example: columns 2–3, row
        /// 5, ByColum gives columns 4–5 then 6–7, both on row 5. A count of zero or less gives an
        /// empty list.
        /// </summary>
        public List<RangeSelection> SuggestDestionations(RangeSelection selection, int numberPieces, InsertDirection direction)
        {
            int offSetColumn = 0;
            int offSetRow = 0;
            int initColumn = selection.IndexFirstColumn;
            int initRow = selection.IndexFirstRow;
            int numberOfRows = selection.IndexLastRow - selection.IndexFirstRow + 1;
            int numberOfCols = selection.IndexLastColumn - selection.IndexFirstColumn + 1;
            List<RangeSelection> destinations = new List<RangeSelection>();

            // Any direction other than ByColum or ByRow leaves both offsets at zero, so every
            // suggested range equals the selection.
            if (direction == InsertDirection.ByColum)
            {
                offSetColumn = selection.IndexLastColumn - selection.IndexFirstColumn + 1 ;
            }
            else if (direction == InsertDirection.ByRow)
            {
                offSetRow = selection.IndexLastRow - selection.IndexFirstRow + 1;
            }

            for (int i = 0; i < numberPieces; i++)
            {
                initColumn += offSetColumn;
                initRow += offSetRow;
                RangeSelection destiny = new RangeSelection()
                {
                    IndexFirstColumn = initColumn,
                    IndexFirstRow = initRow,
                    IndexLastColumn = initColumn + numberOfCols - 1,
                    IndexLastRow = initRow + numberOfRows - 1,
                };
                destinations.Add(destiny);
            }

            return destinations;
        }

        /// <summary>
        /// Determines the direction of the inserion
        /// </summary>
        /// <param name="selection"></param>
        /// <returns></returns>
        public InsertDirection DetermineInsertDirection(RangeSelection selection)
        {
            InsertDirection direction = InsertDirection.ByColum;
            if (selection.IndexFirstColumn != selection.IndexLastColumn
                && selection.IndexFirstRow == selection.IndexLastRow)
            {
                direction = InsertDirection.ByRow;
            }

            return direction;
        }

    }

    /// <summary>
    /// Class to Handle Update Logic
    /// </summary>
    public class UpdateProcessLogic : LogicBase, IUpdateProcessLogic
    {
        /// <summary>
        /// Launcher, UpdateDataFinder and RoutingTable are assigned only through Init. The first
        /// constructor creates the concrete implementations; the second takes them from the caller.
        /// </summary>
        ILauncher Launcher { get; set; }
        IUpdateDataFinder UpdateDataFinder { get; set; }
        IRoutingTable RoutingTable { get; set; }
        /// <summary>
        /// Copied from the finder after each call to FindDataToUpdate that reaches the finder; a
        /// cancelled call leaves the previous value in place.
        /// </summary>
        public bool OutOfRangeInList { get; set; }
        public IReportWorkbook WorkBook { get; set; }


        public UpdateProcessLogic(IReportWorkbook workbook) : base(workbook)
        {
            Init(new Launcher(workbook), new UpdateDataFinder(workbook), new RoutingTable());
            WorkBook = workbook;
        }

        public UpdateProcessLogic(
            IReportWorkbook workbook,
            ILauncher launcher,
            IUpdateDataFinder finder,
            IRoutingTable routingtable) : base(workbook)
        {
            Init(launcher, finder, routingtable);
            WorkBook = workbook;
        }

        private void Init(ILauncher launcher, IUpdateDataFinder finder, IRoutingTable routingtable)
        {
            Launcher = launcher;
            UpdateDataFinder = finder;
            RoutingTable = routingtable;
        }

        /// <summary>
        /// Cancellation is checked before and after registering pending UDFs and returns an empty
        /// list in both cases. Registration must finish before the finder runs, so the search sees
        /// the registered functions.
        /// </summary>
        public async Task<List<UpdateData>> FindDataToUpdate(UpdateType t, System.Threading.CancellationToken token = default(System.Threading.CancellationToken))
        {
            var workBook = ReportWorkbook;
            List<UpdateData> updateData = new List<UpdateData>();

            if (token.IsCancellationRequested)
            {
                return updateData;
            }
            await workBook.RegisterPendingUDF();

            if (token.IsCancellationRequested)
            {
                return updateData;
            }
            updateData = await UpdateDataFinder.FindDataToUpdate(t, token);

            OutOfRangeInList = UpdateDataFinder.OutOfRangeInList;

            return updateData;
        }

        /// <summary>
        /// Projects are checked one at a time, in input order. Once the token is cancelled the
        /// remaining items are skipped rather than reported, so the result can be shorter than
        /// dataToUpdate.
        /// </summary>
        public async Task<List<SaveVerificationStatus>> GetSaveStatus(List<UpdateData> dataToUpdate, System.Threading.CancellationToken token = default(System.Threading.CancellationToken))
        {
            List<SaveVerificationStatus> res = new List<SaveVerificationStatus>();

            for (int i = 0; i < dataToUpdate.Count; i++)
            {
                if (token.IsCancellationRequested)
                {
                    continue;
                }
                bool unsaved = await IsUnsaved(dataToUpdate[i], token);
                res.Add(new SaveVerificationStatus() { UpdateData = dataToUpdate[i], IsSaved = !unsaved });
            }

            return res;
        }

        /// <summary>
        /// Returns true only if every item is in the active workspace and project and targets
        /// either no piece or exactly the active piece. A connected workbook with an empty list
        /// also gives true, and a disconnected one always gives false.
        /// </summary>
        public bool IsCurrentPieceUpdate(List<UpdateData> data)
        {
            if (!ReportWorkbook.IsConnected)
            {
                return false;
            }
            var context = ReportWorkbook.Context;
            foreach (var d in data)
            {
                //Data from another workspace and project will be updated with a new session
                if (d.WorkspaceId != context.ActiveWorkspace.Id || d.ProjectId != context.ActiveProject.Id)
                {
                    return false;
                }
                //Data from more than one piece will be reevaluated in a new session
                if (d.PiecesToUpdate.Count() > 1)
                {
                    return false;
                }
                //Data from another piece will be reevaluated in a new session.
                if (d.PiecesToUpdate.Count() == 1 && d.PiecesToUpdate.First().Id != context.ActivePiece.Id)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Pending UDFs are registered first, as in FindDataToUpdate, before the finder validates
        /// the projects.
        /// </summary>
        public async Task<ProjectsToUpdate> ValidateProjectsWereFound(UpdateType t)
        {
            await ReportWorkbook.RegisterPendingUDF();
            return await UpdateDataFinder.ValidateProjectsWereFound(t);
        }

        /// <summary>
        /// A launch is needed only when the workbook is not connected and the launcher reports
        /// neither the metrology suite nor SDK activation as available; the first condition that
        /// holds returns false.
        /// </summary>
        public bool LaunchReviewerIsNeeded()
        {
            if (ReportWorkbook.IsConnected)
            {
                return false;
            }
            if (Launcher.IsMetrologySuiteAvailable())
            {
                return false;
            }

            if (Launcher.IsSDKActivationAvailable())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Projects are saved sequentially, each through an instance server started for its
        /// workspace path and project name. Cancellation is checked before and after starting the
        /// server, so a project whose server has started can still be skipped.
        /// </summary>
        public async Task SaveProjects(List<UpdateData> unsavedProjects, bool skipNtification = false, System.Threading.CancellationToken toke = default(System.Threading.CancellationToken))
        {
            foreach (var instance in unsavedProjects)
            {
                if (toke.IsCancellationRequested) continue;

                var server = await RoutingTable.StartInstanceServer(instance.WorkspaceFullPath, instance.ProjectName);
                if (toke.IsCancellationRequested) continue;

                SaveProject(server, instance, skipNtification);
            }
        }

        /// <summary>
        /// The save notification is suppressed only when the caller asked for it and the project is
        /// the one the workbook is connected to. On success SkipNextSaveNotification is left as set
        /// here; on failure its previous value is restored before the exception is rethrown.
        /// </summary>
        private void SaveProject(DataSourceData server, UpdateData instance, bool skipNotification)
        {
            bool skip = skipNotification && IsCurrentlyConnected(instance);
            var tempSkip = ReportWorkbook.SkipNextSaveNotification;
            try
            {
                if (skip)
                {
                    ReportWorkbook.SkipNextSaveNotification = true;
                }
                server.DataSource.SaveProject(instance.WorkspaceFullPath, instance.ProjectName);
            }
            catch
            {
                ReportWorkbook.SkipNextSaveNotification = tempSkip;
                throw;
            }
        }

        /// <summary>
        /// The connected project is asked through the workbook's own data source. Any other project
        /// gets an instance server that starts listening, is queried, and stops listening in the
        /// finally block, even if the query throws. Only SaveStatus.Unsaved counts as unsaved.
        /// </summary>
        private async Task<bool> IsUnsaved(UpdateData instance, System.Threading.CancellationToken token = default(System.Threading.CancellationToken))
        {
            DataSourceData ds = null;
            bool unsaved = false;
            try
            {
                if (IsCurrentlyConnected(instance))
                {
                    // Returning here leaves ds null, so the finally block has nothing to stop.
                    return ReportWorkbook.DataSource.GetSaveStatus() == SaveStatus.Unsaved;
                }
                else
                {
                    ds = await RoutingTable.StartInstanceServer(instance.WorkspaceFullPath, instance.ProjectName);
                    await ds.DataSource.StartListening();
                    unsaved = ds.DataSource.GetSaveStatus() == SaveStatus.Unsaved;
                }

            }
            finally
            {
                if (ds != null && ds.DataSource != null)
                {
                    await ds.DataSource.StopListening();
                }
            }

            return unsaved;
        }

        /// <summary>
        /// Matches on workspace and project Ids only; the piece is not compared, and a disconnected
        /// workbook never matches.
        /// </summary>
        private bool IsCurrentlyConnected(UpdateData data)
        {

            bool skip = false;
            if (ReportWorkbook.IsConnected)
            {
                if (data.WorkspaceId == ReportWorkbook.Context.ActiveWorkspace.Id && data.ProjectId == ReportWorkbook.Context.ActiveProject.Id)
                {
                    skip = true;
                }
            }

            return skip;
        }
    }

    /// <summary>
    /// Pairs one UpdateData with the result of the save check; GetSaveStatus fills IsSaved as the
    /// negation of IsUnsaved.
    /// </summary>
    public class SaveVerificationStatus
    {
        public bool IsSaved { get; set; }
        public UpdateData UpdateData { get; set; }
    }

    [ExcludeFromCodeCoverage]
    public class ReplaceInfo
    {
        public PieceBase Piece { get; set; }
        public string Destiny { get; set; }
    }

    [ExcludeFromCodeCoverage]
    public class PiecesPerSheet
    {
        /// <summary>
        /// Pieces starts as an empty list, so a new instance never has a null Pieces unless it is
        /// reassigned.
        /// </summary>
        public PiecesPerSheet()
        {
            this.Pieces = new List<PieceBase>();
        }

        public IReportSheet Sheet { get; set; }
        public List<PieceBase> Pieces { get; set; }
        /// <summary>
        /// Defaults to false; DetermineWorkbookPieces sets it to true, DetermineSheetPieces leaves
        /// the default.
        /// </summary>
        public bool Selected { get; set; }
        /// <summary>
        /// True when the sheet has no content, no pictures and no object from the active project,
        /// as tested in the two Determine methods.
        /// </summary>
        public bool IsEmptySheet { get; set; }
    }

    [ExcludeFromCodeCoverage]
    public class NewSheetInfo
    {
        public PieceBase PieceBase { get; set; }
        public string NewSheetName { get; set; }
    }
    
}
