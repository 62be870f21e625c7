// Stand-in for Odin Serializer (Sirenix.Serialization), written from this game's calls:
// SerializationUtility.SerializeValue(value, DataFormat.JSON) and DeserializeValue<T>(bytes, DataFormat.JSON), which the
// game uses for its save files. Handed on to System.Text.Json with Unity's field rule (StandIn.UnityJson).
using System;
using System.Text.Json;
using StandIn;

namespace Sirenix.Serialization
{
    public enum DataFormat { Binary = 0, JSON = 1, Nodes = 2 }

    public static class SerializationUtility
    {
        public static byte[] SerializeValue<T>(T value, DataFormat format) =>
            JsonSerializer.SerializeToUtf8Bytes(value, value == null ? typeof(T) : value.GetType(), Json(format));

        public static T DeserializeValue<T>(byte[] bytes, DataFormat format) =>
            bytes == null || bytes.Length == 0 ? default : JsonSerializer.Deserialize<T>(bytes, Json(format));

        static JsonSerializerOptions Json(DataFormat format) =>
            format == DataFormat.JSON ? UnityJson.Indented : throw new NotSupportedException("Only DataFormat.JSON is used by this game.");
    }
}
