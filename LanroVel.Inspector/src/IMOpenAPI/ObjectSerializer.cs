using System;
using System.IO;

namespace IMOpenAPI
{
    /// <summary>
    /// Class that serialize/deserialize the Object as JSON.
    /// </summary>
    class ObjectSerializer
    {
        // Returns the typed object from the given json object by deserializing it.
        public static T JsonToTypedObject<T>(Stream stream)
        {
            // Disposing the reader also disposes the input stream, so the caller cannot reuse it.
            using (var streamReader = new StreamReader(stream))
            {
                using (var reader = new Newtonsoft.Json.JsonTextReader(streamReader))
                {
                    // A fresh default serializer is used, so no converters such as
                    // DiscriminatorConverter apply unless given by attributes on the types.
                    return new Newtonsoft.Json.JsonSerializer().Deserialize<T>(reader);
                }
            }
        }
    }
}
