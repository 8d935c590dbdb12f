/*
 * Turns any object into a Base64 string with BinaryFormatter and back. Encoding serializes into a
 * memory stream, rewinds it and Base64-encodes every byte; decoding reverses this and casts to T,
 * throwing if the text is not Base64 or the object is not a T.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace InverterConfig.Core.Serialization
{
    public class ObjectEncoder
    {
        public string Base64Encode(object source)
        {
            using (var memstream = new MemoryStream())
            {
                var formatter = new BinaryFormatter();

                formatter.Serialize(memstream, source);
                memstream.Position = 0;

                var data = new byte[memstream.Length];
                memstream.Read(data, 0, data.Length);
                var base64Value = Convert.ToBase64String(data);

                return base64Value;
            }
        }

        public T Base64Decode<T>(string base64EncodedObject)
        {
            using (var memStream = new MemoryStream(Convert.FromBase64String(base64EncodedObject)))
            {
                BinaryFormatter formatter = new BinaryFormatter();
                return (T)formatter.Deserialize(memStream);
            }
        }
    }
}
