/*
 * SOFTWARE keyword node under HELP that creates the VERSION child, so the chain reads "HELP
 * SOFTWARE VERSION".
 */
using IMWorkspaceManagerLib;
using PWInspectorCOM.Factory;

namespace PWInspectorCOM
{
    public class HELP_SOFTWARE
        : Command
    {
        public HELP_SOFTWARE_VERSION VERSION { get; set; }
        public HELP_SOFTWARE(Command parent) : base("SOFTWARE", parent)
        {
            VERSION = new HELP_SOFTWARE_VERSION(this);
        }
    }
}
