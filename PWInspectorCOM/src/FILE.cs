/*
 * Builds and runs the EXIT and OPEN_WORKSPACE scripts under this node's path. Each one prefixes
 * the version header and throws a message-less Exception when the script returns non-zero.
 */
using IMWorkspaceManagerLib;
using PWInspectorCOM.Factory;
using System;

namespace PWInspectorCOM
{
    public class FILE
        : Command
    {
        public FILE(Command c) : base("FILE", c)
        {
        }
        /// <summary>
        /// With a null parent, as MSCLWorkspaceManager creates it, this yields "FILE
        /// OPEN_WORKSPACE"; GetCommandFILE_EXIT likewise yields "FILE EXIT".
        /// </summary>
        public String GetCommandOPEN_WORKSPACE()
        {
            return GetComposedCommand() + " OPEN_WORKSPACE";
        }

        public String GetCommandFILE_EXIT()
        {
            return GetComposedCommand() + " EXIT";
        }

        public void FILE_EXIT()
        {
            var command = GetCommandFILE_EXIT();
            var fullCommand = "version \"5.0\"\n" + command;
            ExecuteCommand((commandCenter) =>
            {
                var ret = commandCenter.ScriptExecuteFromBuffer(fullCommand, String.Empty);
                if (ret != 0)
                {
                    throw new Exception();
                }
            });
        }


        public void OPEN_WORKSPACE(String pathWorkspace)
        {
            var command = GetCommandOPEN_WORKSPACE();
            // The path becomes the single quoted argument, so path ws1 gives FILE
            // OPEN_WORKSPACE("ws1").
            var fullCommand = "version \"5.0\"\n" + command + "(\"" + pathWorkspace + "\")";
            ExecuteCommand((commandCenter) =>
            {
                var ret = commandCenter.ScriptExecuteFromBuffer(fullCommand, String.Empty);
                if (ret != 0)
                {
                    throw new Exception();
                }
            });
        }
    }
}
