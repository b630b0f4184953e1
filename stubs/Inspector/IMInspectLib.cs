// Stand-in for the inspection application's COM type library IMInspectLib (the inspector module):
// only the members that PWInspectorCOM calls, working on the in-process application state.
using InspectorStandIn;

namespace IMInspectLib
{
    public interface IIMCommandCenter
    {
        int ScriptExecuteFromBuffer(string script, string parameters);
        int CommandExecute(string command);
        int ReturnValueIsSuccess(int returnCode);
        string ReturnValueGetAsString(int returnCode);
        void ScriptVariableGetValueAsString(string name, int index, out string value);
    }

    public interface IIMInspectProject
    {
        void CommandCenterCreate(out IIMCommandCenter commandCenter);
    }

    public interface IMInspect
    {
        void ProjectGetCurrent(out IIMInspectProject project);
    }

    /// <summary>
    /// The inspector module coclass. Creating one starts a new inspector session with an untitled
    /// project and no workspace, as launching the module does.
    /// </summary>
    public class IMInspectClass : IMInspect, IIMInspectProject
    {
        internal Session Session { get; }

        public IMInspectClass()
        {
            var app = InspectorApplication.Current;
            lock (app)
            {
                Session = app.StartSession(IMWorkspaceManagerLib.EPWModuleTypes.E_PW_MODULE_TYPE_IMINSPECT, null, Session.Untitled, this);
            }
        }

        internal IMInspectClass(Session session)
        {
            Session = session;
        }

        /// <summary>
        /// The session's current project (the module object answers for it).
        /// </summary>
        public void ProjectGetCurrent(out IIMInspectProject project)
        {
            project = this;
        }

        public void CommandCenterCreate(out IIMCommandCenter commandCenter)
        {
            commandCenter = new CommandCenter(Session);
        }
    }
}
