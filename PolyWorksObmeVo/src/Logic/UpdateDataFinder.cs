/*
 * Finds which running data-source instances hold the workbook objects chosen by an update type,
 * and checks beforehand whether every object's project has a source. FindDataToUpdate starts each
 * instance the routing table lists and keeps those whose project matches at least one object. For
 * each kept instance it records the matched pieces and the active piece in an UpdateData.
 * ValidateProjectsWereFound starts the same instances and reports through ProjectsToUpdate flags
 * whether the selection was empty or some or all objects had no project. An exception from one
 * instance is logged, and the loop moves on to the next.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Polyworks;
using PolyWorksObmeVo.Util;

namespace PolyWorksObmeVo.Logic
{
    public class UpdateDataFinder: LogicBase, IUpdateDataFinder
    {
        public bool OutOfRangeInList { get; set; }
        private IRoutingTable RoutingTable { get; set; }


        public UpdateDataFinder(IReportWorkbook workbook) : base(workbook)
        {
            RoutingTable = new RoutingTable();
        }

        public UpdateDataFinder(IReportWorkbook wb, IRoutingTable routing): base(wb)
        {
            RoutingTable = routing;
        }

        public UpdateDataFinder(IReportWorkbook wb, IRoutingTable routing, IReportWorkbook active): base(wb, active)
        {
            RoutingTable = routing;
        }

        public async Task<List<UpdateData>> FindDataToUpdate(UpdateType updateType, CancellationToken token = new CancellationToken())
        {

            var instances = RoutingTable.FindDataSources();
            var filtered = new List<UpdateData>();
            // Objects are read once, before any instance is started.
            var itemsToUpdate = GetItemsToUpdate(updateType, ReportWorkbook);

            foreach (var i in instances)
            {
                try
                {
                    // Cancellation discards results already gathered and returns an empty list.
                    if (token.IsCancellationRequested)
                    {
                        return new List<UpdateData>();
                    }
                    var instanceData = await RoutingTable.StartInstanceServer(i.WorkspaceName, i.ProjectName);

                    if (token.IsCancellationRequested)
                    {
                        return new List<UpdateData>();
                    }
                    // These piece lists carry no range data; the fuller GetPieces call is made
                    // only when an object names an unknown piece.
                    var pieces = await instanceData.DataSource.GetPiecesBase(instanceData.WorkspaceId, instanceData.ProjectId, null, null);

                    bool exists = false;
                    bool requestRangeDown = false;
                    var piecesToUpdate = new List<UpdatePiece>();

                    foreach (var wbObj in itemsToUpdate)
                    {
                        var dataCtx = wbObj.Context;
                        if (instanceData.Context.IsProjectContext(dataCtx.WorkspaceIdOrName, dataCtx.ProjectIdOrName))
                        {
                            // A true result means the object's piece matched none of this
                            // instance's pieces.
                            if (AppendIfNotExists(dataCtx.PieceIdOrName, piecesToUpdate, pieces))
                            {
                                requestRangeDown = true;
                            }
                            exists = true;
                        }
                    }

                    if (requestRangeDown)
                    {
                        var piecesWithRange = await instanceData.DataSource.GetPieces(instanceData.WorkspaceId, instanceData.ProjectId, null, null);
                        try
                        {
                            // Set only when an unknown piece was seen, so otherwise it keeps its
                            // earlier value, and across instances the last one to set it decides.
                            // With 1000 or more pieces it is true; with 999 it is false.
                            // Exceptions from the count are swallowed.
                            OutOfRangeInList = piecesWithRange.Count < 1000 ? false : true;
                        }
                        catch
                        {
                        }
                    }

                    if (exists)
                    {
                        // Keeps only the last path segment, while WorkspaceFullPath keeps the
                        // whole path.
                        var pwWorkspaceName = Path.GetFileName(i.WorkspaceName);
                        if (token.IsCancellationRequested)
                        {
                            return new List<UpdateData>();
                        }
                        var activePiece = await instanceData.DataSource.GetActivePiece(instanceData.WorkspaceId, instanceData.ProjectId);

                        var data = new UpdateData()
                        {
                            Instance = i,
                            WorkspaceId = instanceData.WorkspaceId,
                            ProjectId = instanceData.ProjectId,
                            ProjectName = instanceData.ProjectName,
                            WorkspaceName = pwWorkspaceName,
                            WorkspaceFullPath = i.WorkspaceName,
                            ActivePieceId = activePiece.Id,
                            ActivePieceName = activePiece.BaseName
                        };
                        data.PiecesToUpdate = piecesToUpdate;

                        filtered.Add(data);
                    }
                }
                catch (Exception e)
                {
                    // A failure in one instance skips only that instance; the others are still
                    // tried.
                    Log.LogEntry(e);
                }
            }
            return filtered;
        }

        /// <summary>
        /// Any update type other than Sheet, SelectedCells or SelectedSnapshots takes every report
        /// object in the workbook.
        /// </summary>
        private List<IReportObject> GetItemsToUpdate(UpdateType updateType, IReportWorkbook wb)
        {
            var returnList = new List<IReportObject>();
            if (updateType == UpdateType.Sheet)
            {
                var wbObjects = wb.GetCurrentSheetObjects();
                returnList.AddRange(wbObjects);
            }
            else if (updateType == UpdateType.SelectedCells)
            {
                var formulas = wb.GetSelectedFormulas();
                returnList.AddRange(formulas);
            }
            else if (updateType == UpdateType.SelectedSnapshots)
            {
                var snaps = wb.GetSelectedSnaps();
                returnList.AddRange(snaps);
            }
            else
            {
                var wbObjects = wb.GetReportObjects();
                returnList.AddRange(wbObjects);
            }
            return returnList;
        }

        /// <summary>
        /// Matches by id or by base name and returns true only when no piece matches. A matched
        /// piece is added once, with duplicates detected by id.
        /// </summary>
        private bool AppendIfNotExists(string newPiece, List<UpdatePiece> list, List<LanroVel.Inspector.PieceBase> currentPieces)
        {
            var currentPiece = currentPieces.FirstOrDefault((e) =>
            {
                return e.Id == newPiece || e.BaseName == newPiece;
            });
            if (currentPiece == null)
            {
                return true;
            }

            if (!list.Exists((e) => { return e.Id == currentPiece.Id; }))
            {
                list.Add(new UpdatePiece()
                {
                    Id = currentPiece.Id,
                    Name = currentPiece.BaseName
                }) ;
            }

            return false;
        }

        public async Task<ProjectsToUpdate> ValidateProjectsWereFound(UpdateType updateType)
        {
            var projectsNotified = new ProjectsToUpdate();

            var itemsToUpdate = GetItemsToUpdate(updateType, ReportWorkbook);
            var itemsCount = itemsToUpdate.Count;
            // An empty selection returns at once, before any instance is started.
            if (itemsToUpdate.Count <= 0)
            {
                projectsNotified.EmtpySelection = true;
                return projectsNotified;
            }

            //Search backends
            var instances  = RoutingTable.FindDataSources();
            if (instances.Count <= 0)
            {
                projectsNotified.NoProjectFound = true;
                return projectsNotified;
            }

            //Start Process
            foreach (var i in instances)
            {
                try
                {
                    var instanceData = await RoutingTable.StartInstanceServer(i.WorkspaceName, i.ProjectName);
                    var dsCtx = instanceData.Context;
                    // Removes every object this instance covers. Objects left afterwards have no
                    // running source, including those whose instance failed to start.
                    itemsToUpdate.RemoveAll((x) =>
                    {
                        return dsCtx.IsProjectContext(x.Context.WorkspaceIdOrName, x.Context.ProjectIdOrName);
                    });
                }
                catch (Exception e)
                {
                    Log.LogEntry(e);
                }
            }

            // For example, 5 objects with 2 left sets AtLeastOneProjectNotFound, 5 left sets
            // NoProjectFound, and none left leaves every flag false.
            if (itemsToUpdate.Count >= 1 && itemsToUpdate.Count != itemsCount)
            {
                projectsNotified.AtLeastOneProjectNotFound = true;
                return projectsNotified;
            }
            else if (itemsToUpdate.Count >= 1 && itemsToUpdate.Count == itemsCount)
            {
                projectsNotified.NoProjectFound = true;
                return projectsNotified;
            }

            return projectsNotified;
        }
    }

    public class UpdateData
    {
        public PWInspectorCOM.ReturnInstance Instance { get; set; }
        public string WorkspaceId { get; set; }
        public string WorkspaceFullPath { get; set; }
        public string ProjectId { get; set; }
        public string WorkspaceName { get; set; }
        public string ProjectName { get; set; }
        public string ActivePieceId { get; set; }
        public string ActivePieceName { get; set; }
        public List<UpdatePiece> PiecesUpdated { get; set; }
        public List<UpdatePiece> PiecesToUpdate { get; set; }
        public ProgressUpdate Progress { get; set; }

        /// <summary>
        /// The lists and progress start non-null so callers can add to them directly.
        /// </summary>
        public UpdateData()
        {
            PiecesUpdated = new List<UpdatePiece>();
            PiecesToUpdate = new List<UpdatePiece>();
            Progress = new ProgressUpdate()
            {
                Current = null,
                IndexProgress = 0,
                TotalProgress = 0
            };
        }
    }

    public class UpdatePiece
    {
        public string Id { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Gives only the name, which is null when no name has been set.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }
    }

    /// <summary>
    /// All three flags false means every object's project was found.
    /// </summary>
    public class ProjectsToUpdate
    {
        public bool EmtpySelection { get; set; }
        public bool AtLeastOneProjectNotFound { get; set; }
        public bool NoProjectFound { get; set; }

        public ProjectsToUpdate()
        {
            this.EmtpySelection = false;
            this.AtLeastOneProjectNotFound = false;
            this.NoProjectFound = false;
        }
    }
}
