using IMWorkspaceManagerLib;
using PWInspectorCOM.Factory;

namespace PWInspectorCOM
{
    public interface ISDKCapabilities
    {
        bool IsMetrologySuiteAvailable();
    }

    /// <summary>
    /// What the installed application offers, asked of it through its COM API.
    /// </summary>
    public class SDKCapabilities : ISDKCapabilities
    {
        /// <summary>
        /// True when the application has the inspector module (the metrology suite), not only the viewer.
        /// </summary>
        public bool IsMetrologySuiteAvailable()
        {
            IIMCommandCenter commandCenter;
            new IMFactory().CreateWorkspaceManager().CommandCenterCreate(out commandCenter);
            if (commandCenter.ScriptExecuteFromBuffer("version \"5.0\"\nDECLARE available\nMODULE POLYWORKS_INSPECTOR AVAILABLE GET(available)", "") != 0)
            {
                return false;
            }
            string available;
            commandCenter.ScriptVariableGetValueAsString("available", 1, out available);
            return available == "1";
        }
    }
}
