/*
 * Finds running inspector instances through a COM factory, starts a REST server inside each one,
 * and wraps the server's port in a data source that records the first workspace and active project
 * the server reports. Other calls read or drive the open workspace through the MSCL workspace
 * manager. StartCurrentServersAsync runs FindDataSources, then StartInstanceServer for each
 * instance. StartInstanceServer stores the workspace in WorkspaceFullPath, and CreateDataSource
 * later reads it back, so overlapping starts on one RoutingTable would mix up that field. Two
 * small factories at the end build the COM object and the data source.
 */
using PWInspectorCOM;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Polyworks
{
    public class RoutingTable : IRoutingTable
    {
        #region PROPERTIES

        private string BaseUri { get; set; }

        /// <summary>
        /// Written by StartInstanceServer and copied into the result by CreateDataSource, so it
        /// holds the workspace of the most recent start.
        /// </summary>
        private string WorkspaceFullPath { get; set; }

        private IInspectorFactory ComFactory { get; set; }

        private IDataSourceFactory DataSourceFactory { get; set; }

        public MSCLWorkspaceManager Mscl { get; set; }

        /// <summary>
        /// Replaced on every CreateDataSource call, so after StartCurrentServersAsync it refers to
        /// the last instance started.
        /// </summary>
        public IPolyworksDataSource DefaultDataSource { get; set; }

        #endregion PROPERTIES

        #region CONSTRUCTORS

        [ExcludeFromCodeCoverage]
        public RoutingTable()
        {
            ComFactory = new InspectorFactory();
            Mscl = new MSCLWorkspaceManager();
            DataSourceFactory = new DataSourceFactor();
        }

        /// <summary>
        /// Takes the COM factory, MSCL manager and data-source factory from the caller instead of
        /// constructing the concrete ones.
        /// </summary>
        public RoutingTable(IInspectorFactory factory, MSCLWorkspaceManager mscl, IDataSourceFactory dsFactory)
        {
            ComFactory = factory;
            Mscl = mscl;
            DataSourceFactory = dsFactory;
        }

        #endregion CONSTRUCTORS

        #region ENGINE LAYER

        public bool IsMetrologySuiteAvailable()
        {
            // A new COM object is created on each call; nothing is cached between calls.
            IInspectorCOM inspector = ComFactory.Create();
            return inspector.IsMetrologySuiteAvailable();
        }

        public bool IsSDKActivationAvailable()
        {
            IInspectorCOM inspector = ComFactory.Create();
            return inspector.IsSDKActivationAvailable();
        }

        /// <summary>
        /// A PermissionException is logged as fatal and rethrown. Any other failure is logged and
        /// becomes an empty list, so StartCurrentServersAsync then starts nothing.
        /// </summary>
        public List<ReturnInstance> FindDataSources()
        {
            try
            {
                return GetDataSourcesFromCom();
            }
            catch (PermissionException e)
            {
                Util.Log.LogEntry(PWInspector.Common.Util.LoggingLevelType.Fatal, "Permissions Error. " + e.Message);
                throw;
            }
            catch (Exception e)
            {
                Util.Log.LogEntry("Error Finding DataSources ", e);
                return new List<ReturnInstance>();
            }
        }

        public async Task<List<DataSourceData>> StartCurrentServersAsync()
        {
            List<DataSourceData> listSources = new List<DataSourceData>();
            // Servers start one after another. If any StartInstanceServer call throws, the
            // exception propagates and the sources already collected are not returned.
            foreach (ReturnInstance instance in FindDataSources())
            {
                DataSourceData dsd = await StartInstanceServer(instance.WorkspaceName, instance.ProjectName);
                listSources.Add(dsd);
            }
            return listSources;
        }

        public async Task<DataSourceData> StartInstanceServer(string workspaceName, string projectName)
        {
            // Must be set before StartServerFromCom, because CreateDataSource copies this field
            // into WorkspaceFullPath of the result.
            WorkspaceFullPath = workspaceName;
            return await StartServerFromCom(workspaceName, projectName);
        }

        public void OpenWorkspace(string path)
        {
            Mscl.FILE.OPEN_WORKSPACE(path);
        }

        /// <summary>
        /// This will read the current opened workspace projects from MSCL and return a list of names.  The choice is for the developer
        /// on how they plan to use or initialize projects from these names
        /// </summary>
        public List<string> GetCurrentWorkspaceProjects()
        {
            List<string> data = new List<string>();

            // Names are read by index from 0 to count - 1, so a count of zero yields an empty
            // list.
            int count = Mscl.TREEVIEW.POLYWORKS_INSPECTOR_PROJECT.COUNT.GET();

            for (int i = 0; i < count; i++)
            {
                string value = Mscl.TREEVIEW.POLYWORKS_INSPECTOR_PROJECT.NAME.GET(i);
                data.Add(value);
            }
            return data;
        }

        public bool LaunchProject(string workspace, string projecName, string piece = null)
        {
            // Null workspace and piece become empty strings before the COM call; projecName is
            // passed through unchanged.
            workspace = workspace ?? string.Empty;
            piece = piece ?? string.Empty;

            IInspectorCOM incom = ComFactory.Create();
            return incom.LaunchInstance(workspace, projecName, piece);
        }

        public string GetCurrentWorkspaceName(string filePathWorkspace)
        {
            return Mscl.WORKSPACE.PROPERTIES.NAME.GET(filePathWorkspace);
        }

        public Version GetVersion()
        {
            // A string shaped "x.y.z" with numeric parts yields Version(x, y). Fewer than two
            // parts throws IndexOutOfRangeException, and a non-numeric part throws
            // FormatException.
            string[] versionInfo = Mscl.HELP.SOFTWARE.VERSION.GET().Split('.');

            int major = int.Parse(versionInfo[0]);
            int minor = int.Parse(versionInfo[1]);
            return new Version(major, minor);
        }

        #endregion ENGINELAYER

        #region PRIVATE METHODS

        private async Task<DataSourceData> CreateDataSource(int port, string workspacePath, string version)
        {
            // The v1.1 URL is tried first and probed with GetWorkspaces. Only a 404 RestException
            // switches to the v1.0 URL. Other RestExceptions are swallowed and the v1.1 source is
            // kept, while other exception types propagate.
            Uri useUri = new Uri(ConfigDataSource.BaseUrlV1_1(port));
            Uri useUriv1_0 = new Uri(ConfigDataSource.BaseUrlV1_0(port));
            DefaultDataSource = DataSourceFactory.Create(workspacePath, version, useUri);

            try
            {
                await DefaultDataSource.GetWorkspaces(null, null);
            }
            catch (IMOpenAPI.RestException e)
            {
                if (e.StatusCode == HttpStatusCode.NotFound)
                {
                    DefaultDataSource = DataSourceFactory.Create(workspacePath, version, useUriv1_0);
                }
            }

            // These placeholders survive when the server reports nothing. For example, one
            // workspace with no active project gives the real workspace id and name, the stored
            // path, and "default" for both project fields.
            string workspaceId = "default";
            string projectId = "default";
            string workspaceName = "default";
            string workspaceFullPath = "default";
            string projectName = "default";

            // The workspace list is fetched again here because the probe result above is
            // discarded.
            List<LanroVel.Inspector.Workspace> firstWorkspaces = await DefaultDataSource.GetWorkspaces(null, null);
            if (firstWorkspaces.Count > 0)
            {
                LanroVel.Inspector.Workspace firstWorkspace = firstWorkspaces.First();
                workspaceId = firstWorkspace.Id;
                workspaceName = firstWorkspace.Name;
                // The full path comes from the field set by StartInstanceServer, not from the
                // server's reply.
                workspaceFullPath = WorkspaceFullPath;
                List<LanroVel.Inspector.Project> activeProjects = await DefaultDataSource.GetActiveProjects(workspaceId, null, null);
                if (activeProjects.Count > 0)
                {
                    LanroVel.Inspector.Project activeProject = activeProjects.First();
                    projectId = activeProject.Id;
                    projectName = activeProject.Name;
                }
            }
            return new DataSourceData()
            {
                DataSource = DefaultDataSource,
                ProjectId = projectId,
                WorkspaceId = workspaceId,
                ProjectName = projectName,
                WorkspaceName = workspaceName,
                WorkspaceFullPath = workspaceFullPath
            };
        }

        #region COM responsibility

        private List<ReturnInstance> GetDataSourcesFromCom()
        {
            try
            {
                // Returns the instances reported by a freshly created COM object.
                return ComFactory.Create().GetInspectorReviewerInstances();

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private async Task<DataSourceData> StartServerFromCom(string workspaceName, string projectName)
        {
            // The port and source version returned by the COM call feed CreateDataSource, and
            // workspaceName is also passed as the workspace path.
            var instance = ComFactory.Create().StartRESTServerInInstance(workspaceName, projectName);
            return await CreateDataSource(instance.Port, workspaceName, instance.SourceVersion);
        }
        #endregion COM responsibility

        #endregion PRIVATE METHODS

    }

    /// <summary>
    /// Creates a new InspectorCOM on every Create call.
    /// </summary>
    internal class InspectorComFactory : IInspectorComFactory
    {
        public IInspectorCOM Create()
        {
            return new InspectorCOM();
        }
    }

    /// <summary>
    /// Creates a new DataSourceInspector for each Create call from the given path, version and base
    /// URI.
    /// </summary>
    public class DataSourceFactor : IDataSourceFactory
    {
        public IPolyworksDataSource Create(string workspacePath, string version, Uri uri)
        {
            return new DataSourceInspector(workspacePath, version, uri);
        }
    }
}
