/*
 * Finds report objects whose workspace and project context matches none of the running data
 * sources, and launches the workspace projects needed to serve them. Each public lookup first
 * registers pending UDFs on the workbook. It then gathers objects from the whole workbook, the
 * active sheet, the selected cells or the selected snaps, and filters them against data sources
 * started through the routing table. Launch opens a workspace and launches projects until every
 * requested object is covered. The search methods locate workspace files from the workbook's
 * folder layout or from its project data.
 */
using LanroVel.Inspector;
using PolyWorksObmeVo.Polyworks;
using PolyWorksObmeVo.Util;
using PWInspector.Common.Models;
using PWInspector.Common.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Log = PolyWorksObmeVo.Util.Log;

namespace PolyWorksObmeVo.Logic.Core
{
    public class Launcher : LogicBase, ILauncher
    {
        private IRoutingTable RoutingTable { get; set; }
        public IFileService File { get; set; }

        public Launcher() : base() 
        {
            RoutingTable = new RoutingTable();
            File = new FileService();
        }

        public Launcher(IReportWorkbook wb, IRoutingTable routingTable) : base(wb)
        {
            RoutingTable = routingTable;
            File = new FileService();
        }

        public Launcher(IReportWorkbook workbook) : base(workbook)
        {
            RoutingTable = new RoutingTable();
            File = new FileService();
        }

        public bool IsMetrologySuiteAvailable()
        {
            return RoutingTable.IsMetrologySuiteAvailable();
        }

        public bool IsSDKActivationAvailable()
        {
            return RoutingTable.IsSDKActivationAvailable();
        }

        /// <summary>
        /// Cancellation is checked before each step, and once it is requested an empty list comes
        /// back instead of an error. For example, if cancellation arrives after the UDFs are
        /// registered, the workbook objects are never read.
        /// </summary>
        public async Task<List<IReportObject>> GetUnkownObjects(CancellationToken token = default)
        {
            List<IReportObject> reportObjs = new();
            if (!token.IsCancellationRequested)
            {
                await ReportWorkbook.RegisterPendingUDF();
            }
            if (!token.IsCancellationRequested)
            {
                reportObjs = await this.GetUnkownObjects(ReportWorkbook.GetReportObjects(), token);
            }
            return reportObjs;
        }

        public async Task<List<IReportObject>> GetUnkownObjectsFromSelectedSheet(CancellationToken token = default)
        {
            List<IReportObject> reportObjs = new();
            if (!token.IsCancellationRequested)
            {
                await ReportWorkbook.RegisterPendingUDF();
            }
            if (!token.IsCancellationRequested)
            {
                return await GetUnkownObjects(ReportWorkbook.ActiveSheet.GetReportObjects(), token);
            }
            return reportObjs;
        }

        /// <summary>
        /// Unlike the other lookups, this one reads the selected formulas even when cancellation is
        /// already requested; only the filtering is skipped.
        /// </summary>
        public async Task<List<IReportObject>> GetUnkownObjectsFromSelectedCells(CancellationToken token = default)
        {
            List<IReportObject> reportObjs = new();
            if (!token.IsCancellationRequested)
            {
                await ReportWorkbook.RegisterPendingUDF();
            }
            var formulas = ReportWorkbook.GetSelectedFormulas();
            if (!token.IsCancellationRequested)
            {
                reportObjs = await GetUnkownObjects(new List<IReportObject>(formulas), token);
            }
            return reportObjs;
        }

        public async Task<List<IReportObject>> GetUnkownObjectsFromSelectedSnaps(CancellationToken token = default)
        {
            List<IReportObject> reportObjs = new();
            if (!token.IsCancellationRequested)
            {
                await ReportWorkbook.RegisterPendingUDF();
            }
            var snaps = ReportWorkbook.GetSelectedSnaps();
            if (!token.IsCancellationRequested)
            {
                reportObjs = await GetUnkownObjects(new List<IReportObject>(snaps), token);
            }
            return reportObjs;
        }

        /// <summary>
        /// objectsToFind is emptied in place as matching projects are launched, so afterwards the
        /// caller's list holds only objects that no project in the workspace matched. Nothing
        /// happens for an empty list, a workspace without projects, or when the first project fails
        /// to launch.
        /// </summary>
        public async Task Launch(string workspacePath, List<IReportObject> objectsToFind, CancellationToken token = default)
        {
            if (objectsToFind.Count() <= 0)
            {
                return;
            }

            RoutingTable.OpenWorkspace(workspacePath);
            var projects = RoutingTable.GetCurrentWorkspaceProjects();
            if (projects.Count() <= 0)
            {
                return;
            }

            // The first project is launched to bring up an instance server, which is then queried
            // for the workspace's full project list.
            var firstProject = projects.First();
            var workspace = RoutingTable.GetCurrentWorkspaceName(workspacePath);

            if (RoutingTable.LaunchProject(workspacePath, firstProject))
            {
                if (token.IsCancellationRequested)
                {
                    return;
                }
                var datasource = await RoutingTable.StartInstanceServer(workspacePath, firstProject);
                if (token.IsCancellationRequested)
                {
                    return;
                }
                var workspaces = await datasource.DataSource.GetWorkspaces();
                // Workspaces are matched by exact name, as the routing table returns it for this
                // path; without a match nothing more is launched.
                var workspaceObj = workspaces.FirstOrDefault(e => e.Name == workspace);
                if (workspaceObj is null)
                {
                    return;
                }
                if (token.IsCancellationRequested)
                {
                    return;
                }
                var projs = await datasource.DataSource.GetProjects(workspaceObj.Id);
                foreach (var item in projs)
                {
                    Context context = new()
                    {
                        Workspace = workspaceObj.Id,
                        WorkspaceName = workspaceObj.Name,
                        Project = item.Id,
                        ProjectName = item.Name
                    };
                    // A project is launched only if at least one remaining object belongs to it.
                    // All of that project's objects are then dropped, so later projects are judged
                    // only on what is left.
                    if (objectsToFind.FirstOrDefault(e => context.IsProjectContext(e.Context.WorkspaceIdOrName, e.Context.ProjectIdOrName)) != null)
                    {
                        RoutingTable.LaunchProject(workspacePath, item.Name);
                        objectsToFind.RemoveAll(e => context.IsProjectContext(e.Context.WorkspaceIdOrName, e.Context.ProjectIdOrName));
                    }
                    // Stops once every object is covered, so later projects are not checked.
                    if (objectsToFind.Count() <= 0)
                    {
                        break;
                    }
                }
            }
        }

        public List<string> SearchPwkUserData()
        {
            return SearchPwkUserData(ReportWorkbook.Workbook.Path);
        }

        /// <summary>
        /// Expects the workbook's folder to sit inside a project folder whose name, up to the first
        /// underscore, names the workspace file in the folder above. For example, with
        /// X:\Root\Cube_A\Reports the project folder is Cube_A, the file searched is Cube.pwk and
        /// the path is X:\Root\Cube.pwk. The result holds that path only if it matches the first
        /// workspace in the project data by file name (case-sensitive) and both the file and the
        /// project folder exist; otherwise it is empty.
        /// </summary>
        public List<string> SearchPwkUserData(string xlsCurrentLocation)
        {
            List<string> pwkFiles = new();

            if (string.IsNullOrEmpty(xlsCurrentLocation))
            {
                return pwkFiles;
            }

            // Project data is refreshed first so the workspace name compared below is current.
            ReportWorkbook.UpdateProjectData();

            DirectoryInfo dirInfo = null;
            // An invalid path is logged and yields an empty list rather than an exception.
            try
            {
                dirInfo = new DirectoryInfo(xlsCurrentLocation);
            }
            catch (Exception e)
            {
                Log.LogEntry(LoggingLevelType.Error, "Error getting directory information of " + xlsCurrentLocation + ". " + e);
                return pwkFiles;
            }

            if (dirInfo.Parent == null)
            {
                return new List<string>();
            }

            // Paths that split into fewer than three parts on the directory separator return
            // empty; X:\Reports gives two parts and stops here.
            if (dirInfo.FullName.Split(Path.DirectorySeparatorChar).Count() < 3) return pwkFiles;

            var projectFolder = dirInfo.Parent.Name;
            var pwkFileToSearch = projectFolder.Split('_')[0] + ".pwk";
            var projectParentDirName = dirInfo.Parent.Parent != null ? dirInfo.Parent.Parent.FullName : string.Empty;
            var pwkFilePath = projectParentDirName + "\\" + pwkFileToSearch;
            var pwkFilename = ReportWorkbook.ProjectData.Workspaces.Count > 0 ? Path.GetFileName(ReportWorkbook.ProjectData.Workspaces.First().Fullpath) : string.Empty;
            if (!string.Equals(pwkFilename, pwkFileToSearch))
            {
                return pwkFiles;
            }
            if (File.Exists(pwkFilePath) && File.DirectoryExists(projectParentDirName + "\\" + projectFolder))
            {
                pwkFiles.Add(pwkFilePath);
            }
            return pwkFiles;
        }

        /// <summary>
        /// Returns each workspace path from the refreshed project data that exists on disk, in
        /// project-data order; missing files are skipped without notice.
        /// </summary>
        public List<string> SearchPwkInXml()
        {
            ReportWorkbook.UpdateProjectData();
            List<string> pwkFiles = new();
            foreach (var workspace in ReportWorkbook.ProjectData.Workspaces)
            {
                if (File.Exists(workspace.Fullpath))
                {
                    pwkFiles.Add(workspace.Fullpath);
                }
            }
            return pwkFiles;
        }

        /// <summary>
        /// An object counts as unknown when no data source's context matches its workspace and
        /// project, and the search for it stops at the first match. With no data sources, every
        /// object is returned.
        /// </summary>
        private async Task<List<IReportObject>> GetUnkownObjects(List<IReportObject> objects, CancellationToken token = default)
        {
            List<IReportObject> unknownObjects = new();
            var dataSources = await GetDataSources(token);
            foreach (var obj in objects)
            {
                bool found = false;
                for (int i = 0; i < dataSources.Count && !found; i++)
                {
                    var ds = dataSources[i];
                    found = ds.Context.IsProjectContext(obj.Context.WorkspaceIdOrName, obj.Context.ProjectIdOrName);
                }
                if (!found)
                {
                    unknownObjects.Add(obj);
                }
            }
            return unknownObjects;
        }

        /// <summary>
        /// Starts an instance server for each data source the routing table finds, one at a time.
        /// After cancellation the remaining instances are skipped, so a partial list comes back and
        /// more objects look unknown.
        /// </summary>
        private async Task<List<DataSourceData>> GetDataSources(CancellationToken token = default)
        {
            List<DataSourceData> dataSources = new();
            var instances = RoutingTable.FindDataSources();
            foreach (var instance in instances)
            {
                if (!token.IsCancellationRequested)
                {
                    var ds = await RoutingTable.StartInstanceServer(instance.WorkspaceName, instance.ProjectName);
                    dataSources.Add(ds);
                }
            }
            return dataSources;
        }

    }
}
