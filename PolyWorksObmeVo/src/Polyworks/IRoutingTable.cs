/*
 * Locates and launches inspection instances. It finds running data sources, opens a workspace by
 * path and launches a project, and starts instance servers that return connection data. It also
 * reports feature availability and version.
 */
using PWInspector.Common;
using PWInspectorCOM;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Polyworks
{
    public interface IRoutingTable
    {
        List<ReturnInstance> FindDataSources();
        string GetCurrentWorkspaceName(string filePathWorkspace);
        /// <summary>
        /// The piece defaults to null, so a project can be launched without naming a piece; the
        /// result reports success as bool.
        /// </summary>
        bool LaunchProject(string workspace, string projecName, string piece = null);
        void OpenWorkspace(string path);
        Task<DataSourceData> StartInstanceServer(string workspaceName, string projectName);
        List<string> GetCurrentWorkspaceProjects();
        bool IsMetrologySuiteAvailable();
        bool IsSDKActivationAvailable();
        Task<List<DataSourceData>> StartCurrentServersAsync();
        Version GetVersion();
    }
}
