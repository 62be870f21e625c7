// Stand-in for UnityEngine (Unity's engine API), written from this game's calls: JsonUtility, handed on to
// System.Text.Json with Unity's serialisation rules: public or [SerializeField] instance fields (not properties, not
// readonly, not [NonSerialized]), nested [Serializable] classes and structs (and the engine's own structs such as
// Vector3), one-level lists and arrays, enums as numbers; UnityEngine.Object references and other types are skipped.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        const int MaxDepth = 10;   // Unity's nesting limit, which also stops self-referencing types
        static readonly ConcurrentDictionary<Type, FieldInfo[]> _fields = new ConcurrentDictionary<Type, FieldInfo[]>();

        public static string ToJson(object obj) => ToJson(obj, false);

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            Type type = obj.GetType();
            if (!IsComposite(type) && !(obj is Object)) return "{}";   // only objects are serialised
            var options = new JsonWriterOptions
            {
                Indented = prettyPrint, IndentSize = 4, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
            };
            using var stream = new MemoryStream();
            using (var writer = new Utf8JsonWriter(stream, options))
                WriteObject(writer, obj, 0);
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

        public static object FromJson(string json, Type type)
        {
            if (type == null) throw new ArgumentNullException(nameof(type));
            if (typeof(Object).IsAssignableFrom(type))
                throw new ArgumentException($"Cannot deserialize JSON to new instances of type '{type.Name}'.");
            if (string.IsNullOrWhiteSpace(json))
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            object obj = New(type);
            Populate(Parse(json), obj, 0);
            return obj;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (objectToOverwrite == null) throw new ArgumentNullException(nameof(objectToOverwrite));
            if (string.IsNullOrWhiteSpace(json)) return;
            Populate(Parse(json), objectToOverwrite, 0);
        }

        // ---- which fields and types are serialised

        static FieldInfo[] Fields(Type type) => _fields.GetOrAdd(type, t =>
        {
            var chain = new List<Type>();
            for (Type c = t; c != null && c != typeof(object) && c != typeof(ValueType); c = c.BaseType)
            {
                // the stand-ins' own engine base classes (Object, Component, MonoBehaviour, ...) hold no game data
                if (typeof(Object).IsAssignableFrom(c) && c.Assembly == typeof(JsonUtility).Assembly) break;
                chain.Insert(0, c);   // base class fields first
            }
            var list = new List<FieldInfo>();
            foreach (Type c in chain)
                foreach (FieldInfo f in c.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false)
                        && (f.IsPublic || f.IsDefined(typeof(SerializeField), true))
                        && IsSupported(f.FieldType))
                        list.Add(f);
            return list.ToArray();
        });

        static bool IsSimple(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string);

        static Type ElementType(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 ? t.GetElementType() : null;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return t.GetGenericArguments()[0];
            return null;
        }

        static bool IsComposite(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsAbstract || t.IsInterface || t.IsPointer) return false;
            if (typeof(Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.Namespace != null && t.Namespace.StartsWith("System")) return false;   // dictionaries, nullables, ...
            if (t.IsDefined(typeof(SerializableAttribute), false)) return true;
            return t.IsValueType && t.Namespace == "UnityEngine";   // Vector3, Color, Quaternion, ...
        }

        static bool IsSupported(Type t)
        {
            if (IsSimple(t) || IsComposite(t)) return true;
            Type element = ElementType(t);
            return element != null && ElementType(element) == null && (IsSimple(element) || IsComposite(element));
        }

        // ---- writing

        static void WriteObject(Utf8JsonWriter w, object obj, int depth)
        {
            if (obj is ISerializationCallbackReceiver receiver) receiver.OnBeforeSerialize();
            w.WriteStartObject();
            if (depth <= MaxDepth)
                foreach (FieldInfo f in Fields(obj.GetType()))
                {
                    w.WritePropertyName(f.Name);
                    WriteValue(w, f.FieldType, f.GetValue(obj), depth);
                }
            w.WriteEndObject();
        }

        static void WriteValue(Utf8JsonWriter w, Type t, object v, int depth)
        {
            if (t == typeof(string)) { w.WriteStringValue((string)v ?? ""); return; }
            if (t == typeof(bool)) { w.WriteBooleanValue((bool)v); return; }
            if (t == typeof(float) || t == typeof(double))
            {
                double d = Convert.ToDouble(v);
                if (double.IsFinite(d))
                {
                    if (t == typeof(float)) w.WriteNumberValue((float)v); else w.WriteNumberValue(d);
                }
                else w.WriteStringValue(d.ToString(CultureInfo.InvariantCulture));
                return;
            }
            if (t == typeof(ulong)) { w.WriteNumberValue((ulong)v); return; }
            if (t.IsPrimitive || t.IsEnum) { w.WriteNumberValue(Convert.ToInt64(v)); return; }   // integers, char, enums

            Type element = ElementType(t);
            if (element != null)
            {
                w.WriteStartArray();
                if (v != null)
                    foreach (object item in (IEnumerable)v)
                        WriteValue(w, element, item, depth);
                w.WriteEndArray();
                return;
            }
            WriteObject(w, v ?? New(t), depth + 1);   // Unity writes a default object in place of null
        }

        // ---- reading

        static JsonElement Parse(string json)
        {
            try
            {
                using var doc = JsonDocument.Parse(json);
                JsonElement root = doc.RootElement.Clone();
                if (root.ValueKind != JsonValueKind.Object) throw new ArgumentException("JSON must represent an object type.");
                return root;
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }
        }

        static object New(Type t)
        {
            if (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(t, true);
            return RuntimeHelpers.GetUninitializedObject(t);
        }

        static void Populate(JsonElement e, object obj, int depth)
        {
            if (depth <= MaxDepth)
                foreach (FieldInfo f in Fields(obj.GetType()))
                    if (e.TryGetProperty(f.Name, out JsonElement v) && TryRead(v, f.FieldType, f.GetValue(obj), depth, out object value))
                        f.SetValue(obj, value);
            if (obj is ISerializationCallbackReceiver receiver) receiver.OnAfterDeserialize();
        }

        // False when the JSON value does not fit the field's type: the field then keeps its value.
        static bool TryRead(JsonElement v, Type t, object current, int depth, out object value)
        {
            value = null;
            switch (v.ValueKind)
            {
                case JsonValueKind.String when t == typeof(string):
                    value = v.GetString();
                    return true;
                case JsonValueKind.Null when t == typeof(string):
                    value = "";
                    return true;
                case JsonValueKind.True:
                case JsonValueKind.False:
                    if (t != typeof(bool)) return false;
                    value = v.GetBoolean();
                    return true;
            }

            if (t.IsEnum)
            {
                if (v.ValueKind == JsonValueKind.Number && v.TryGetInt64(out long n)) { value = Enum.ToObject(t, n); return true; }
                if (v.ValueKind == JsonValueKind.String && Enum.TryParse(t, v.GetString(), out object parsed)) { value = parsed; return true; }
                return false;
            }
            if (t.IsPrimitive)
                return TryReadNumber(v, t, out value);

            Type element = ElementType(t);
            if (element != null)
            {
                if (v.ValueKind != JsonValueKind.Array) return false;
                var items = new List<object>();
                foreach (JsonElement item in v.EnumerateArray())
                    items.Add(TryRead(item, element, null, depth, out object read) ? read : Default(element));
                if (t.IsArray)
                {
                    Array array = Array.CreateInstance(element, items.Count);
                    for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
                    value = array;
                }
                else
                {
                    var list = (IList)Activator.CreateInstance(t);
                    foreach (object item in items) list.Add(item);
                    value = list;
                }
                return true;
            }

            if (v.ValueKind != JsonValueKind.Object || !IsComposite(t)) return false;
            value = current ?? New(t);
            Populate(v, value, depth + 1);
            return true;
        }

        static object Default(Type t) =>
            t == typeof(string) ? "" : t.IsValueType ? Activator.CreateInstance(t) : New(t);

        static bool TryReadNumber(JsonElement v, Type t, out object value)
        {
            value = null;
            double d;
            if (v.ValueKind == JsonValueKind.String)
            {
                if (!double.TryParse(v.GetString(), NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return false;
            }
            else if (v.ValueKind == JsonValueKind.Number) d = v.GetDouble();
            else return false;

            try
            {
                if (t == typeof(float)) value = (float)d;
                else if (t == typeof(double)) value = d;
                else if (t == typeof(char)) value = (char)(long)d;
                else if (t == typeof(ulong) && v.ValueKind == JsonValueKind.Number && v.TryGetUInt64(out ulong u)) value = u;
                else if (v.ValueKind == JsonValueKind.Number && v.TryGetInt64(out long l)) value = Convert.ChangeType(l, t, CultureInfo.InvariantCulture);
                else value = Convert.ChangeType(Math.Truncate(d), t, CultureInfo.InvariantCulture);
                return true;
            }
            catch (OverflowException) { return false; }
        }
    }
}
