using IMInspectLib;
using IMWorkspaceManagerLib;

namespace PWInspectorCOM.Factory
{
    public interface IIMFactory
    {
        IIMWorkspaceManager2 CreateWorkspaceManager();
        IMInspect CreateIMInspect();
    }

    /// <summary>
    /// Creates the application's COM objects: the workspace manager, and a new inspector module.
    /// </summary>
    public class IMFactory : IIMFactory
    {
        public IIMWorkspaceManager2 CreateWorkspaceManager()
        {
            return new IMWorkspaceManagerClass();
        }

        public IMInspect CreateIMInspect()
        {
            return new IMInspectClass();
        }
    }
}
