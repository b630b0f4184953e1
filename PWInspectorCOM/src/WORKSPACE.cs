/*
 * WORKSPACE keyword node that creates the PROPERTIES child, starting the WORKSPACE PROPERTIES NAME
 * chain.
 */
using IMWorkspaceManagerLib;
using PWInspectorCOM.Factory;

namespace PWInspectorCOM
{
    public class WORKSPACE
        : Command
    {
        public WORKSPACE_PROPERTIES PROPERTIES { get; set; }
        public WORKSPACE(Command parent) : base("WORKSPACE", parent)
        {
            PROPERTIES = new WORKSPACE_PROPERTIES(this);
        }
    }
}
