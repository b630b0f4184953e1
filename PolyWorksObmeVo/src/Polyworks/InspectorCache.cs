using System.Collections.Generic;
using LanroVel.Inspector;

namespace PolyWorksObmeVo.Polyworks
{
    /// <summary>
    /// The process-wide cache of the resources InspectorClient has looked up: a tree rooted at the
    /// workspaces (projects, pieces, objects, control views, dimensions and tables hang off them).
    /// </summary>
    public class InspectorCache
    {
        public static InspectorCache Instance { get; } = new InspectorCache();

        public List<Workspace> Workspaces { get; set; }

        /// <summary>
        /// Invalidates all caches: the whole tree goes with its root.
        /// </summary>
        public void Clear()
        {
            Workspaces = null;
        }
    }
}
