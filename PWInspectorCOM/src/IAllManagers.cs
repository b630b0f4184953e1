using System;

namespace PWInspectorCOM
{
    /// <summary>
    /// The workspace manager as seen by the wrapper: running modules by workspace and project, and
    /// its command center.
    /// </summary>
    public interface IAllManagers
    {
        object Inspect_ModuleGet(string workspaceName, string project);
        object Review_ModuleGet(string workspaceName, string project);
        void RunningModulesGet(int type, out Array workspaces, out Array projects);
        IMWorkspaceManagerLib.IIMCommandCenter CreateCommandCenter();
    }
}
