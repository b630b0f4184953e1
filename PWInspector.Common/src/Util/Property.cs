/*
 * Reads a value from an object graph along a dotted path whose segments may carry an index,
 * recursing one segment at a time; mapName renames segments to the real property names before
 * lookup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace PWInspector.Common.Util {
    public class Property {
        public static object Read(string instruction, object obj, Dictionary<string, string> mapName = null) {
            string[] sub = instruction.Split('.');
            string propName = sub[0];
            object result = null;
            bool isCollection = false;
            string collectionIndex = null;
            // For "Items[2].Name", propName becomes "Items" and collectionIndex "2"; the rest,
            // "Name", is read from Items[2] by the recursive call.
            if (propName.Contains("[")) {
                int indexArrayStart = propName.IndexOf('[');
                int indexArrayEnd = propName.IndexOf(']');
                collectionIndex = propName.Substring(indexArrayStart + 1, indexArrayEnd - indexArrayStart - 1);
                propName = propName.Substring(0, indexArrayStart);
                isCollection = true;
            }
            if (mapName != null && mapName.ContainsKey(propName)) {
                propName = mapName[propName];
            }
            // A segment naming no property makes FirstOrDefault return null, so GetValue throws a
            // NullReferenceException instead of the not-found message below.
            object prop = obj.GetType().GetProperties().FirstOrDefault(e => e.Name == propName).GetValue(obj);
            if (isCollection) {
                prop = GetCollectionItem(prop, collectionIndex);
            }
            if (sub.Length > 1) {
                int index = instruction.IndexOf('.');
                result = Read(instruction.Substring(index + 1), prop, mapName);
            } else {
                result = prop;
            }
            // A property that exists but holds null also lands here, reported under the innermost
            // segment's name.
            if (result == null) { throw new Exception("Property not found " + propName); }
            return result;
        }
        private static object GetCollectionItem(object colle, string indexArray) {
            object result = null;
            object obj = colle;
            Type objType = obj.GetType();
            if (IsList(obj)) {
                IList list = (IList)obj;
                int index = int.Parse(indexArray);
                result = list[index];
            } else if (objType.IsGenericType && (objType.GetGenericTypeDefinition() == typeof(Dictionary<,>))) {
                if (objType.GetGenericArguments()[0] == typeof(string)) {
                    IDictionary dic = (IDictionary)obj;
                    // Surrounding double and then single quotes are stripped, so ["k"], ['k'] and
                    // [k] all look up k.
                    string key = indexArray.Trim('"').Trim('\'');
                    result = dic[key];
                } else if (objType.GetGenericArguments()[0] == typeof(int)) {
                    IDictionary dic = (IDictionary)obj;
                    int key = int.Parse(indexArray);
                    result = dic[key];
                }
            }
            return result;
        }
        /// <summary>
        /// True only for generic List&lt;T&gt;: arrays and other IList types are not indexed.
        /// </summary>
        private static bool IsList(object o) {
            if (o == null) return false;
            return o is IList &&
                   o.GetType().IsGenericType &&
                   o.GetType().GetGenericTypeDefinition().IsAssignableFrom(typeof(List<>));
        }
    }
}
