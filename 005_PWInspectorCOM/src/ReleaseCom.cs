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
            Marshal.ReleaseComObject(o);
        }
    }
}
