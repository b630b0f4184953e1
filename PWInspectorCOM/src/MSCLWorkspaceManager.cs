/*
 * Builds four command trees, each rooted with a null parent, so their paths start at TREEVIEW,
 * FILE, WORKSPACE and HELP. Every node in them creates its own factory and activator.
 */
using IMWorkspaceManagerLib;
using PWInspectorCOM.Factory;

namespace PWInspectorCOM
{
    public class MSCLWorkspaceManager
    {
        public TREEVIEW TREEVIEW { get; set; }
        public FILE FILE { get; set; }
        public WORKSPACE WORKSPACE { get; set; }
        public HELP HELP { get; set; }

        public MSCLWorkspaceManager()
        {
            TREEVIEW = new TREEVIEW(null);
            FILE = new FILE(null);
            WORKSPACE = new WORKSPACE(null);
            HELP=new HELP(null);
        }

    }
}
