/*
 * Returns the name a JsonProperty attribute, including an inherited one, gives the property, or an
 * empty string when the property has none.
 */
using Newtonsoft.Json;
using System.Reflection;

namespace PWInspector.Common.Util
{
    public static class PropertyExt
    {
        public static string JsonPropName(this PropertyInfo prop)
        {
            var name = string.Empty;
            var attrs = prop.GetCustomAttributes(typeof(JsonPropertyAttribute),
                                                 true);

            if ((attrs != null) && attrs.Length > 0)
                name = ((JsonPropertyAttribute)attrs[0]).PropertyName;

            return name;
        }
    }
}
