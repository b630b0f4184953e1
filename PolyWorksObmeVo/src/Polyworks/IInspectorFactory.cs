/*
 * Produces an inspector COM instance; its one method has the same signature as the COM factory's.
 */
using PWInspectorCOM;

namespace PolyWorksObmeVo.Polyworks
{
    public interface IInspectorFactory
    {
        IInspectorCOM Create();
    }
}
