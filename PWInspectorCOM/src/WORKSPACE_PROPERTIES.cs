/*
 * PROPERTIES keyword node that sits between WORKSPACE and the NAME leaf, which reads the workspace
 * name.
 */
using IMWorkspaceManagerLib;
using PWInspectorCOM.Factory;

namespace PWInspectorCOM
{
    public class WORKSPACE_PROPERTIES
        : Command
    {
        public WORKSPACE_PROPERTIES_NAME NAME { get; set; }
        public WORKSPACE_PROPERTIES(Command parent) : base("PROPERTIES", parent)
        {
            NAME = new WORKSPACE_PROPERTIES_NAME(this);
        }
    }
}
