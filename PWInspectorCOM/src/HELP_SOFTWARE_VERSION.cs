/*
 * Reads the host software version. It runs "HELP SOFTWARE VERSION GET(version)" after a DECLARE
 * line, then reads the declared variable back as a string.
 */
using IMWorkspaceManagerLib;
using PWInspectorCOM.Factory;
using System;

namespace PWInspectorCOM
{
    public class HELP_SOFTWARE_VERSION
        : Command
    {
        public HELP_SOFTWARE_VERSION(Command parent) : base("VERSION", parent)
        {
        }

        public String GetCommand()
        {
            return GetComposedCommand() + " GET";

        }

        public string GET()
        {
            String command = GetCommand();
            // Stays null when no command center was created, since the callback never runs.
            String res = null;
            String fullCommand = "version \"5.0\"\nDECLARE version\n" + command + "(version)";
            ExecuteCommand((commandCenter) =>
            {
                var ret = commandCenter.ScriptExecuteFromBuffer(fullCommand, String.Empty);
                if (ret != 0)
                {
                    // Unlike the other GET methods, a failure here carries the host's text for the
                    // returned code as the exception message.
                    throw new Exception(commandCenter.ReturnValueGetAsString(ret));
                }
                commandCenter.ScriptVariableGetValueAsString("version", 1, out res);
            });
            return res;
        }
    }
}
