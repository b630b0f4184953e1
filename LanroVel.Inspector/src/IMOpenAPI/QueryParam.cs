/*
 * Builds a URL query string from name/value pairs: each non-null value is appended as name=value,
 * with "?" before the first and "&" before later ones, null optional values are skipped, and a
 * null required value throws.
 */
using System;

namespace IMOpenAPI
{
    public struct QueryParam
    {
        public readonly string Name;
        public readonly object Value;
        public readonly bool Required;
        public QueryParam(string name, object value, bool required)
        {
            Name = name;
            Value = value;
            Required = required;
        }
        public static string ConstructQuery(params QueryParam[] queryParams)
        {
            string queryString = "";
            foreach (var param in queryParams)
            {
                if (param.Value == null && param.Required)
                    throw new ArgumentException("Required parameter is missing", param.Name);

                if (param.Value != null)
                {
                    // For ("a",1,false), ("b",null,false), ("c","x",true) the result is
                    // "?a=1&c=x", and no parameters give "".
                    queryString += (queryString.Length == 0) ? "?" : "&";
                    queryString += String.Format("{0}={1}", param.Name, param.Value.ToString());
                }
            }
            return queryString;
        }
    }
}
