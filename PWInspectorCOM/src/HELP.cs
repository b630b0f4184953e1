/*
 * HELP keyword node whose constructor only creates the SOFTWARE child, linked back to this node.
 */
using IMWorkspaceManagerLib;
using PWInspectorCOM.Factory;

namespace PWInspectorCOM
{
    public class HELP
        : Command
    {
        public HELP_SOFTWARE SOFTWARE { get; set; }
        public HELP(Command parent) : base("HELP", parent)
        {
            SOFTWARE = new HELP_SOFTWARE(this);
        }
    }
}
