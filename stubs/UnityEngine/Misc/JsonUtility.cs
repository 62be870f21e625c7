// Stand-in for UnityEngine (Unity's engine API), written from this game's calls: JsonUtility, handed on to
// System.Text.Json with Unity's serialisation rule (StandIn.UnityJson): public or [SerializeField] instance fields,
// not properties, not readonly, not [NonSerialized]; UnityEngine.Object references and delegates are left out.
using System;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint) =>
            obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), prettyPrint ? StandIn.UnityJson.Indented : StandIn.UnityJson.Options);

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type) =>
            string.IsNullOrWhiteSpace(json) ? (type.IsValueType ? Activator.CreateInstance(type) : null) : JsonSerializer.Deserialize(json, type, StandIn.UnityJson.Options);
    }
}

namespace StandIn
{
    /// <summary>System.Text.Json options that follow Unity's serialisation rule (used by JsonUtility and Odin's stand-in).</summary>
    public static class UnityJson
    {
        public static readonly JsonSerializerOptions Options = Make(false);
        public static readonly JsonSerializerOptions Indented = Make(true);

        static JsonSerializerOptions Make(bool indented) => new JsonSerializerOptions
        {
            WriteIndented = indented,
            ReferenceHandler = ReferenceHandler.IgnoreCycles,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { FieldsOnly } },
        };

        static void FieldsOnly(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object) return;
            info.Properties.Clear();
            // The engine's own structs (Bounds, Rect, ...) keep their data in private fields.
            bool engineStruct = info.Type.IsValueType && info.Type.Namespace == "UnityEngine";
            var names = new System.Collections.Generic.HashSet<string>();
            for (var t = info.Type; t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!f.IsPublic && !engineStruct && f.GetCustomAttribute<UnityEngine.SerializeField>() == null) continue;
                    if (!names.Add(f.Name)) continue;
                    var property = info.CreateJsonPropertyInfo(f.FieldType, f.Name);
                    property.Get = f.GetValue;
                    property.Set = f.SetValue;
                    info.Properties.Add(property);
                }
        }
    }
}
