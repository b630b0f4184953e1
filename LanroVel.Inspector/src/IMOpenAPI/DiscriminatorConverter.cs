using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace IMOpenAPI
{
    /// <summary>
    /// Converter class to construct Schema derived object respectively based on the discriminator(PropertyName).
    /// </summary>
    public class DiscriminatorConverter : JsonConverter
    {
        public DiscriminatorConverter(Type schemaType, string propertyName, string packageNamespace)
        {
            m_schemaType = schemaType;
            m_propertyName = propertyName;
            m_packageNamespace = (packageNamespace.Length != 0) ? packageNamespace + "." : "";
        }
        public override bool CanConvert(Type objectType)
        {
            return (objectType.IsSubclassOf(m_schemaType));
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            //Read and create JObject from input JsonReader
            JObject jObject = JObject.Load(reader);

            // A missing property makes this indexer return null and ToString throw before the
            // empty check.
            var typeName = jObject[m_propertyName].ToString();
            if (typeName.Length == 0)
                throw new MissingFieldException(m_schemaType.FullName, m_propertyName);

            //append the package name to the derived object name
            typeName = m_packageNamespace + Char.ToUpper(typeName[0]) + typeName.Substring(1);

            //create an instance of the derived type from the JToken using the given serializer
            var derivedType = Type.GetType(typeName);
            if (derivedType == null || !m_schemaType.IsAssignableFrom(derivedType))
                throw new JsonSerializationException("Unknown type '" + typeName + "' for " + m_schemaType.FullName);
            // The derived type needs a public parameterless constructor, or GetConstructor returns
            // null and Invoke throws.
            var rtn = derivedType.GetConstructor(Type.EmptyTypes).Invoke(null);
            using (var newreader = jObject.CreateReader())
                serializer.Populate(newreader, rtn);

            return rtn;
        }
        /// <summary>
        /// Writing is disabled, so serializing falls back to the default handling and WriteJson is
        /// never called.
        /// </summary>
        public override bool CanWrite
        {
            get { return false; }
        }
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        private Type m_schemaType;
        private string m_propertyName;
        private string m_packageNamespace;
    }
}
