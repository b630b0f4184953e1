using PWInspectorCOM.Factory;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace PWInspectorCOM
{
    [ExcludeFromCodeCoverage]
    public class ReleaseCom:IReleaseCom
    {
        public void Release(Object o)
        {
            // Only runtime-callable wrappers hold a COM reference; an in-process managed object has none.
            if (Marshal.IsComObject(o))
            {
                Marshal.ReleaseComObject(o);
            }
        }
    }
}
