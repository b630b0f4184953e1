/*
 * TREEVIEW keyword node whose constructor builds the POLYWORKS_INSPECTOR_PROJECT child, giving the
 * COUNT and NAME leaves their full path.
 */
using IMWorkspaceManagerLib;
using PWInspectorCOM.Factory;

namespace PWInspectorCOM
{
    public class TREEVIEW
        : Command
    {
        public POLYWORKS_INSPECTOR_PROJECT POLYWORKS_INSPECTOR_PROJECT { get; set; }
        public TREEVIEW(Command parent) : base("TREEVIEW", parent)
        {
            POLYWORKS_INSPECTOR_PROJECT = new POLYWORKS_INSPECTOR_PROJECT(this);
        }

    }



}
