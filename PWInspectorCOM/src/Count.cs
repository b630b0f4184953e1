/*
 * Reads a count from the script host. It runs a header, a DECLARE line and a GET line, then reads
 * the declared variable back as an integer.
 */
using IMWorkspaceManagerLib;
using PWInspectorCOM.Factory;
using System;

namespace PWInspectorCOM
{
    public class COUNT
        : Command
    {
        public COUNT(Command parent) : base("COUNT", parent)
        {
        }
        public Int32 GET()
        {
            // Under the tree built by MSCLWorkspaceManager the last line becomes "TREEVIEW
            // POLYWORKS_INSPECTOR_PROJECT COUNT GET(count)".
            var command = "version \"5.0\"\nDECLARE count\n" + GetComposedCommand() + " GET(count)";
            // Stays 0 if no command center was created, since the callback then never runs.
            Int32 res = 0;
            ExecuteCommand((commandCenter) =>
            {
                var ret = commandCenter.ScriptExecuteFromBuffer(command, String.Empty);
                if (ret != 0)
                {
                    throw new Exception();
                }
                commandCenter.ScriptVariableGetValueAsInt("count", 1, out res);
            });
            return res;
        }

    }
}
