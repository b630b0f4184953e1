/*
 * Reads a name at a given index. It runs a DECLARE line plus a NAME GET line, then reads the
 * declared variable back as a string.
 */
using IMWorkspaceManagerLib;
using PWInspectorCOM.Factory;
using System;

namespace PWInspectorCOM
{
    public class NAME
        : Command
    {
        public NAME(Command parent) : base("NAME", parent)
        {
        }

        public String GetCommand()
        {
            return GetComposedCommand() +" GET";

        }

        public string GET(int index)
        {
            var command = GetCommand();
            // The caller's index is zero-based and the script's is one-based. Under TREEVIEW
            // POLYWORKS_INSPECTOR_PROJECT NAME, GET(0) sends GET(1,name).
            var indexStr = (index + 1)
                    .ToString();
            String fullCommand = "version \"5.0\"\nDECLARE name\n"+command+"("+indexStr+",name)";
            // Stays null if no command center was created.
            String res = null;
            ExecuteCommand((commandCenter) =>
            {
                var ret = commandCenter.ScriptExecuteFromBuffer(fullCommand, String.Empty);
                if (ret!=0)
                {
                    throw new Exception();
                }
                commandCenter.ScriptVariableGetValueAsString("name", 1, out res);

            }); 
            return res;
        }
    }
}
