/*
 * Thrown by InspectorCOM in place of exceptions whose text holds one HRESULT, carrying that text.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace PWInspectorCOM
{
    [ExcludeFromCodeCoverage]
    public class PermissionException : Exception
    {
        public PermissionException(string msg) :
            base(msg)
        { }
    }
}
