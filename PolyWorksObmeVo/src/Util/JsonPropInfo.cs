/*
 * Holds one flattened entry: its JSON-name path, its property path and its value.
 */
namespace PolyWorksObmeVo.Util
{
    using System.Diagnostics.CodeAnalysis;

    public class JsonPropInfo
    {
        public string JsonName { get; set; }

        public string PropName { get; set; }

        public object Value { get; set; }
    }
}
