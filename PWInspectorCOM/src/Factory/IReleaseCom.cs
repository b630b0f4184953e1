/*
 * Declares one operation that releases a given COM object.
 */
namespace PWInspectorCOM.Factory
{
    public interface IReleaseCom
    {
        void Release(object o);
    }
}
