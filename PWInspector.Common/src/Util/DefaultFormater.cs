/*
 * Prefixes the message with bracketed local millisecond time and the upper-cased type, then a tab.
 */
using System;

namespace PWInspector.Common.Util {
    public class DefaultFormater : IEntryFormater {
        public string Format(string msg, string type) {
            return '[' + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss.fff") + "]" + "  " + '[' + type.ToUpper() + "]" + "\t" + msg;
        }
    }
}
