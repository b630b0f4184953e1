// Stand-in for the inspection application's COM type library IMViewLib (the viewer module): only
// the members that PWInspectorCOM calls, working on the in-process application state.
using InspectorStandIn;

namespace IMViewLib
{
    public interface IIMCommandCenter
    {
        int ScriptExecuteFromBuffer(string script, string parameters);
        int CommandExecute(string command);
        int ReturnValueIsSuccess(int returnCode);
        string ReturnValueGetAsString(int returnCode);
        void ScriptVariableGetValueAsString(string name, int index, out string value);
    }

    public interface IIMView
    {
    }

    public interface IMView : IIMView
    {
        void CommandCenterCreate(out IIMCommandCenter commandCenter);
    }

    /// <summary>
    /// A running viewer module.
    /// </summary>
    public class IMViewClass : IMView
    {
        internal Session Session { get; }

        internal IMViewClass(Session session)
        {
            Session = session;
        }

        public void CommandCenterCreate(out IIMCommandCenter commandCenter)
        {
            commandCenter = new CommandCenter(Session);
        }
    }
}
