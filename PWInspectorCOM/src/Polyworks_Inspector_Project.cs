/*
 * Path node between TREEVIEW and the COUNT and NAME leaves. It creates both leaves with itself as
 * parent, so their paths run through its keyword.
 */
using IMWorkspaceManagerLib;
using PWInspectorCOM.Factory;

namespace PWInspectorCOM
{
    public class POLYWORKS_INSPECTOR_PROJECT
        : Command
    {
        public COUNT COUNT { get; set; }
        public NAME NAME { get; set; }
        public POLYWORKS_INSPECTOR_PROJECT(Command parent)
            : base("POLYWORKS_INSPECTOR_PROJECT", parent)
        {
            COUNT = new COUNT(this);
            NAME = new NAME(this);
        }
    }
}
