/*
 * Turns objects into compressed JSON and back through FullSerializer, using one shared serializer.
 * Any failure throws from the assert calls. Deserialization also throws on warnings.
 */
using FullSerializer;
using UnityEngine;

namespace DorroRix
{
    public class SerializationUtil
    {
        private static readonly fsSerializer _serializer = new fsSerializer();

        public static string serialize<T>(T obj)
        {
            fsData data;

            _serializer.TrySerialize(typeof(T), obj, out data).AssertSuccess();

            return fsJsonPrinter.CompressedJson(data);
        }

        public static T deserialize<T>(string serialized)
        {
            fsData data = fsJsonParser.Parse(serialized);

            object deserialized = null;

            // Passing a null target lets the serializer build a new instance of T.
            _serializer.TryDeserialize(data, typeof(T), ref deserialized).AssertSuccessWithoutWarnings();

            return (T)deserialized;
        }
    }
}
