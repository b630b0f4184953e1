/*
 * Reflection helpers that copy matching public properties between objects and read a property by
 * name.
 */
namespace PWInspector.Common.Util {
    using System.Linq;
    using System.Reflection;

    public static class Objects {
        /// <summary>
        /// A value moves only when the source has a property of the same name and exactly the same
        /// type and the target's property is writable; an int on one side and a long on the other
        /// is skipped.
        /// </summary>
        public static void CopyEqualProps(object target, object source) {
            PropertyInfo[] targetProps = target.GetType().GetProperties();
            PropertyInfo[] sourceProps = source.GetType().GetProperties();
            foreach (PropertyInfo prop in targetProps) {
                PropertyInfo propSource = sourceProps.FirstOrDefault(e => e.Name == prop.Name);
                if (propSource != null && propSource.PropertyType == prop.PropertyType && prop.CanWrite) {
                    object sourceValue = propSource.GetValue(source);
                    prop.SetValue(target, sourceValue);
                }
            }
        }
        public static object GetProp(this object obj, string propName) {
            object value = null;
            HasProp(obj, propName, out value);
            return value;
        }
        /// <summary>
        /// A missing property gives false and null, but GetProp returns null both for that and for
        /// a present property whose value is null.
        /// </summary>
        public static bool HasProp(object obj, string propName, out object propValue) {
            PropertyInfo prop = obj.GetType().GetProperties().FirstOrDefault(e => e.Name == propName);
            bool has = prop != null;
            if (prop != null) {
                propValue = prop.GetValue(obj);
                return has;
            }
            propValue = null;
            return has;
        }
    }
}
