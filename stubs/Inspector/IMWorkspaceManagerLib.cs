// Stand-in for the inspection application's COM type library IMWorkspaceManagerLib (the workspace
// manager): only the members that PWInspectorCOM calls, working on the in-process application
// state (InspectorStandIn.InspectorApplication).
using System;
using System.Linq;
using InspectorStandIn;

namespace IMWorkspaceManagerLib
{
    public enum EPWModuleTypes
    {
        E_PW_MODULE_TYPE_IMINSPECT = 2,
        E_PW_MODULE_TYPE_IMVIEW = 3
    }

    /// <summary>
    /// Command center of the workspace manager or of a module: runs script text, keeps the script
    /// variables it declares, and answers return codes (0 = success).
    /// </summary>
    public interface IIMCommandCenter
    {
        int ScriptExecuteFromBuffer(string script, string parameters);
        int CommandExecute(string command);
        int ReturnValueIsSuccess(int returnCode);
        string ReturnValueGetAsString(int returnCode);
        void ScriptVariableGetValueAsString(string name, int index, out string value);
        void ScriptVariableGetValueAsInt(string name, int index, out int value);
    }

    public interface IIMWorkspaceManager2
    {
        void RunningModulesGet(EPWModuleTypes type, out Array workspaces, out Array projects);
        object ModuleGet(string workspace, string project);
        IMViewLib.IIMView ModuleStart(EPWModuleTypes type, string workspace, string project);
        void CommandCenterCreate(out IIMCommandCenter commandCenter);
    }

    /// <summary>
    /// The workspace manager coclass.
    /// </summary>
    public class IMWorkspaceManagerClass : IIMWorkspaceManager2
    {
        /// <summary>
        /// Workspace paths and project names of the running modules of one type, as two parallel arrays.
        /// </summary>
        public void RunningModulesGet(EPWModuleTypes type, out Array workspaces, out Array projects)
        {
            var app = InspectorApplication.Current;
            lock (app)
            {
                var sessions = app.Sessions.Where(s => s.Type == type).ToList();
                workspaces = sessions.Select(s => s.WorkspacePath).ToArray();
                projects = sessions.Select(s => s.ProjectName).ToArray();
            }
        }

        /// <summary>
        /// The module running the project, or null when none does.
        /// </summary>
        public object ModuleGet(string workspace, string project)
        {
            var app = InspectorApplication.Current;
            lock (app)
            {
                return app.FindSession(workspace, project)?.Module;
            }
        }

        /// <summary>
        /// Starts a module on a project of a workspace file; only the viewer module is started this way.
        /// </summary>
        public IMViewLib.IIMView ModuleStart(EPWModuleTypes type, string workspace, string project)
        {
            var app = InspectorApplication.Current;
            lock (app)
            {
                if (type != EPWModuleTypes.E_PW_MODULE_TYPE_IMVIEW)
                {
                    throw new ArgumentException("Only the viewer module starts on a project");
                }
                var file = app.GetWorkspace(workspace);
                return (IMViewLib.IIMView)app.StartSession(type, file, file.GetProject(project).Name).Module;
            }
        }

        public void CommandCenterCreate(out IIMCommandCenter commandCenter)
        {
            commandCenter = new CommandCenter(null);
        }
    }
}
