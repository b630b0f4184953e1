/*
 * Reads a workspace name. It runs WORKSPACE PROPERTIES NAME GET after a DECLARE line, then reads
 * the declared name variable back as a string.
 */
using IMWorkspaceManagerLib;
using PWInspectorCOM.Factory;
using System;

namespace PWInspectorCOM
{
    public class WORKSPACE_PROPERTIES_NAME
        : Command
    {
        public WORKSPACE_PROPERTIES_NAME(Command parent) : base("NAME", parent)
        {
        }

        public String GetCommand()
        {
            return GetComposedCommand() + " GET";

        }

        public string GET(String workspaceFileName)
        {
            // The argument is quoted only when supplied, and path is only used in the non-null
            // branch below.
            String path = workspaceFileName==null?String.Empty: "\""+workspaceFileName+"\"";
            String command = GetCommand();
            String fullCommand = String.Empty;
            // A null file name omits the argument and gives GET(name); ws1 gives GET("ws1",name).
            if (workspaceFileName == null)
            {
                fullCommand = "version \"5.0\"\nDECLARE name\n" + command + "(name)";
            }
            else
            {
                fullCommand = "version \"5.0\"\nDECLARE name\n" + command + "(" + path + ",name)";
            }
            // Stays null if no command center was created, since the callback then never runs.
            String res = null;
            ExecuteCommand((commandCenter) =>
            {
                var ret = commandCenter.ScriptExecuteFromBuffer(fullCommand, String.Empty);
                if (ret != 0)
                {
                    throw new Exception();
                }
                commandCenter.ScriptVariableGetValueAsString("name", 1, out res);
            });
            return res;
        }
    }
}
