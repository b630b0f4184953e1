/*
 * Each Create call returns a new Inspector COM object, so callers can substitute another factory.
 */
using PWInspectorCOM;

namespace PolyWorksObmeVo.Polyworks
{
    // Used for dependency injection
    using System.Diagnostics.CodeAnalysis;

    [ExcludeFromCodeCoverage]
    public class InspectorFactory : IInspectorFactory
    {
        public IInspectorCOM Create() => new InspectorCOM();
    }
}
