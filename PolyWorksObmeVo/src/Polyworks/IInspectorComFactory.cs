/*
 * Produces an inspector COM instance from a call that takes no arguments.
 */
using PWInspectorCOM;

namespace PolyWorksObmeVo.Polyworks
{
    public interface IInspectorComFactory
    {
        IInspectorCOM Create();
    }
}
