/*
 * Flattens an object graph into a dictionary of leaf entries keyed by JSON-name paths, read
 * through reflection once at construction. Leaves are nulls, primitives, strings, DateTime values
 * and lists. Lists are stored whole and never walked. Lookups by JSON name fall back to a search
 * of the list stored under "Custom Properties".
 */
namespace PolyWorksObmeVo.Util
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq.Expressions;
    using System.Reflection;
    using PWInspector.Common.Util;

    public class JsonInfoCollector
    {
        public object Value { get; set; }

        /// <summary>
        /// The keys are space-joined JSON-name paths. The first entry stored for a key is kept.
        /// </summary>
        private Dictionary<string, JsonPropInfo> Info { get; set; }

        public JsonInfoCollector(object v)
        {
            this.Info = new Dictionary<string, JsonPropInfo>();
            this.Update(v);
        }

        public List<JsonPropInfo> ToList()
        {
            return new List<JsonPropInfo>(this.Info.Values);
        }

        /// <summary>
        /// Returns null for a null name or when neither the dictionary nor the custom properties
        /// contain a match.
        /// </summary>
        public JsonPropInfo GetInfoFromJsonName(string jsonName)
        {
            JsonPropInfo toReturn = null;
            try
            {
                toReturn = this.Info[jsonName];
            }
            catch (KeyNotFoundException)
            {
                toReturn = this.TryGetCustomInfoFromJsonName(jsonName);
            }
            catch (Exception)
            {
            }

            return toReturn;
        }

        /// <summary>
        /// Gets a Json Info property of a Custom Property.
        /// </summary>
        /// <param name="property">Name of the custom property.</param>
        /// <returns>Json Info property of the custom property, or null if not found.</returns>
        public JsonPropInfo GetInfoFromCustomProps(string property)
        {
            return this.TryGetCustomInfoFromJsonName(property);
        }

        /// <summary>
        /// This expects a top-level "Custom Properties" list whose items expose Name and Value. The
        /// match's Value is stored as a string, and its JsonName and PropName are both the custom
        /// name.
        /// </summary>
        private JsonPropInfo TryGetCustomInfoFromJsonName(string jsonName)
        {
            JsonPropInfo toReturn = null;

            try
            {
                foreach (object o in (IList)this.Info["Custom Properties"].Value)
                {
                    string name = o.GetType().GetProperty("Name")
                                        .GetValue(o, null).ToString();
                    string value = o.GetType().GetProperty("Value")
                                        .GetValue(o, null).ToString();
                    // The loop does not stop at a match, so the last matching item wins. A failure
                    // partway returns whatever match was found before it.
                    if (name.ToString() == jsonName)
                    {
                        toReturn = new JsonPropInfo
                        {
                            JsonName = name,
                            PropName = name,
                            Value = value
                        };
                    }
                }
            }
            catch (Exception)
            {
            }

            return toReturn;
        }

        private void Update(object v)
        {
            this.Value = v;
            this.CollectInfo();
        }

        /// <summary>
        /// The dictionary is cleared first so that only the current Value's entries remain.
        /// </summary>
        private void CollectInfo()
        {
            this.Info.Clear();
            this.CollectInfo(string.Empty, string.Empty, string.Empty, string.Empty, this.Value, this.Info);
        }

        /// <summary>
        /// The root call passes empty names. A leaf root therefore gets an empty key and is not
        /// stored.
        /// </summary>
        private void CollectInfo(string parentName, string parentJsonName, string jsonName, string propName, object value, Dictionary<string, JsonPropInfo> storage)
        {
            bool primitive = this.IsPrimitive(value);
            // The recursion passes the whole path and key, so every ancestor is prefixed.
            string currentName = string.IsNullOrEmpty(parentName) ? propName : parentName + "." + propName;
            // A root property Owner with JSON name "owner", holding Name with JSON name "name",
            // gives the key "owner name" and the PropName "Owner.Name".
            string thisJsonName = string.IsNullOrEmpty(parentJsonName) ? jsonName : parentJsonName + " " + jsonName;
            bool IsCollection = value is IList;

            if (primitive || IsCollection)
            {
                // A duplicate path keeps its first entry and drops later ones.
                if (!string.IsNullOrEmpty(thisJsonName)
                    && !this.Info.ContainsKey(thisJsonName))
                {
                    this.Info.Add(
                        thisJsonName,
                        new JsonPropInfo
                        {
                            JsonName = thisJsonName,
                            PropName = currentName,
                            Value = value
                        });
                }
            }
            else
            {
                // Objects that are not leaves are walked through every public property. Each child
                // gets the JSON name that PropertyExt.JsonPropName reports for it.
                var valueProperties = value.GetType().GetProperties();
                foreach (PropertyInfo p in valueProperties)
                {
                    object pValue = p.GetValue(value);
                    string pJsonName = PropertyExt.JsonPropName(p);
                    string pName = p.Name;
                    this.CollectInfo(currentName, thisJsonName, pJsonName, pName, pValue, storage);
                }
            }
        }

        private bool IsPrimitive(object value)
        {
            // Null counts as a leaf, so properties holding null still get entries whose Value is
            // null.
            if (value == null)
            {
                return true;
            }

            Type type = value.GetType();

            if (type.IsPrimitive ||
                    value is string ||
                    value is String ||
                    type == typeof(DateTime) ||
                    type == typeof(DateTime?))
            {
                return true;
            }

            return false;
        }
    }
}
