/*
 * Plain data holder with a single settable Name string.
 */
using System;

namespace PWInspectorCOM
{
    public class Inspector
    {
        public String Name { get; set; }
    }
}
