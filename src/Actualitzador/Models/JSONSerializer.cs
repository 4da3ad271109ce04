/*
 * Converts between a data-contract type and JSON text with DataContractJsonSerializer, using UTF-8
 * for the bytes in both directions.
 */
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

namespace JSON
{
    public static class JSONSerializer<TType> where TType : class
    {
        public static string Serialize(TType instance)
        {
            var serializer = new DataContractJsonSerializer(typeof(TType));
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, instance);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        public static TType DeSerialize(string json)
        {
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(json)))
            {
                var serializer = new DataContractJsonSerializer(typeof(TType));
                // Returns null instead of throwing when the read object is not a TType; malformed
                // JSON still throws.
                return serializer.ReadObject(stream) as TType;
            }
        }
    }
}
