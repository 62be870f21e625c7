// Stand-in for Odin Serializer (Sirenix.Serialization), written from this game's calls:
// SerializationUtility.SerializeValue(value, DataFormat.JSON) and DeserializeValue<T>(bytes, DataFormat.JSON), which the
// game uses for its save files. JSON is written with System.Text.Json's writer and read with its parser. The fields are
// Unity's (public or [SerializeField] instance fields, not readonly, not [NonSerialized]), but like Odin any type is
// written: nested lists, arrays, dictionaries, other collections, nulls kept as null, and a value whose type differs
// from its field's as {"$type": ..., "$value": ...}. UnityEngine.Object references and delegates are left out (Odin
// would hand those to an outside reference list); a reference met again inside itself is written as null.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Encodings.Web;
using System.Text.Json;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Sirenix.Serialization
{
    public enum DataFormat { Binary = 0, JSON = 1, Nodes = 2 }

    public static class SerializationUtility
    {
        public static byte[] SerializeValue<T>(T value, DataFormat format)
        {
            RequireJson(format);
            using var stream = new MemoryStream();
            using (var writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                new OdinJsonWriter(writer).Write(value, typeof(T));
            return stream.ToArray();
        }

        public static T DeserializeValue<T>(byte[] bytes, DataFormat format)
        {
            RequireJson(format);
            if (bytes == null || bytes.Length == 0) return default;
            using var doc = JsonDocument.Parse(bytes);
            object value = OdinJsonReader.Read(doc.RootElement, typeof(T));
            return value is T t ? t : default;
        }

        static void RequireJson(DataFormat format)
        {
            if (format != DataFormat.JSON)
                throw new NotSupportedException("This stand-in of Odin Serializer writes and reads DataFormat.JSON only.");
        }
    }

    internal static class OdinJsonTypes
    {
        static readonly ConcurrentDictionary<Type, FieldInfo[]> _fields = new ConcurrentDictionary<Type, FieldInfo[]>();

        internal static FieldInfo[] Fields(Type type) => _fields.GetOrAdd(type, t =>
        {
            var chain = new List<Type>();
            for (Type c = t; c != null && c != typeof(object) && c != typeof(ValueType); c = c.BaseType)
            {
                if (c.Assembly == typeof(Object).Assembly && typeof(Object).IsAssignableFrom(c)) break;   // engine bases
                chain.Insert(0, c);
            }
            var list = new List<FieldInfo>();
            foreach (Type c in chain)
                foreach (FieldInfo f in c.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false)
                        && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !Skipped(f.FieldType))
                        list.Add(f);
            return list.ToArray();
        });

        internal static bool Skipped(Type t) =>
            typeof(Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t) || t.IsPointer || t == typeof(IntPtr);

        internal static bool IsScalar(Type t) =>
            t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime)
            || t == typeof(TimeSpan) || t == typeof(Guid);

        // (key type, value type) of a dictionary, or nulls.
        internal static (Type, Type) DictionaryTypes(Type t)
        {
            foreach (Type i in Interfaces(t))
                if (i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IDictionary<,>))
                {
                    var args = i.GetGenericArguments();
                    return (args[0], args[1]);
                }
            return (null, null);
        }

        // The element type of an array or of another generic collection, or null.
        internal static Type ElementType(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 ? t.GetElementType() : null;
            if (t == typeof(string)) return null;
            foreach (Type i in Interfaces(t))
                if (i.IsGenericType && i.GetGenericTypeDefinition() == typeof(ICollection<>))
                    return i.GetGenericArguments()[0];
            return null;
        }

        static IEnumerable<Type> Interfaces(Type t)
        {
            if (t.IsInterface) yield return t;
            foreach (Type i in t.GetInterfaces()) yield return i;
        }

        internal static string TypeName(Type t) => t.FullName + ", " + t.Assembly.GetName().Name;

        internal static Type ResolveType(string name)
        {
            Type t = Type.GetType(name, false);
            if (t != null) return t;
            int comma = name.IndexOf(", ", StringComparison.Ordinal);
            string full = comma < 0 ? name : name.Substring(0, comma);
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                if ((t = a.GetType(full, false)) != null) return t;
            return null;
        }

        internal static object New(Type t)
        {
            if (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(t, true);
            return RuntimeHelpers.GetUninitializedObject(t);
        }

        internal static string KeyToString(object key) =>
            key is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : key.ToString();
    }

    internal sealed class OdinJsonWriter
    {
        readonly Utf8JsonWriter _w;
        readonly HashSet<object> _open = new HashSet<object>(ReferenceEqualityComparer.Instance);

        internal OdinJsonWriter(Utf8JsonWriter w) { _w = w; }

        internal void Write(object value, Type declared)
        {
            if (value == null || OdinJsonTypes.Skipped(value.GetType())) { _w.WriteNullValue(); return; }
            Type t = value.GetType();
            Type plain = Nullable.GetUnderlyingType(declared) ?? declared;
            if (t != plain)
            {
                _w.WriteStartObject();
                _w.WriteString("$type", OdinJsonTypes.TypeName(t));
                _w.WritePropertyName("$value");
                WriteExact(value, t);
                _w.WriteEndObject();
                return;
            }
            WriteExact(value, t);
        }

        void WriteExact(object value, Type t)
        {
            if (OdinJsonTypes.IsScalar(t)) { WriteScalar(value, t); return; }
            if (!t.IsValueType && !_open.Add(value)) { _w.WriteNullValue(); return; }   // a cycle
            try
            {
                var (keyType, valueType) = OdinJsonTypes.DictionaryTypes(t);
                Type element;
                if (keyType != null) WriteDictionary((IEnumerable)value, keyType, valueType);
                else if ((element = OdinJsonTypes.ElementType(t)) != null)
                {
                    _w.WriteStartArray();
                    foreach (object item in (IEnumerable)value) Write(item, element);
                    _w.WriteEndArray();
                }
                else
                {
                    if (value is ISerializationCallbackReceiver receiver) receiver.OnBeforeSerialize();
                    _w.WriteStartObject();
                    foreach (FieldInfo f in OdinJsonTypes.Fields(t))
                    {
                        _w.WritePropertyName(f.Name);
                        Write(f.GetValue(value), f.FieldType);
                    }
                    _w.WriteEndObject();
                }
            }
            finally
            {
                if (!t.IsValueType) _open.Remove(value);
            }
        }

        // Keys that are scalars make a JSON object; other keys a list of {"$k", "$v"} pairs.
        void WriteDictionary(IEnumerable dictionary, Type keyType, Type valueType)
        {
            PropertyInfo keyProp = null, valueProp = null;
            bool scalarKeys = OdinJsonTypes.IsScalar(Nullable.GetUnderlyingType(keyType) ?? keyType);
            if (scalarKeys) _w.WriteStartObject(); else _w.WriteStartArray();
            foreach (object pair in dictionary)
            {
                keyProp ??= pair.GetType().GetProperty("Key");
                valueProp ??= pair.GetType().GetProperty("Value");
                object k = keyProp.GetValue(pair), v = valueProp.GetValue(pair);
                if (scalarKeys)
                {
                    _w.WritePropertyName(OdinJsonTypes.KeyToString(k));
                    Write(v, valueType);
                }
                else
                {
                    _w.WriteStartObject();
                    _w.WritePropertyName("$k");
                    Write(k, keyType);
                    _w.WritePropertyName("$v");
                    Write(v, valueType);
                    _w.WriteEndObject();
                }
            }
            if (scalarKeys) _w.WriteEndObject(); else _w.WriteEndArray();
        }

        void WriteScalar(object v, Type t)
        {
            switch (v)
            {
                case string s: _w.WriteStringValue(s); return;
                case bool b: _w.WriteBooleanValue(b); return;
                case Enum e: _w.WriteStringValue(e.ToString()); return;
                case char c: _w.WriteStringValue(c.ToString()); return;
                case float f when !float.IsFinite(f): _w.WriteStringValue(f.ToString(CultureInfo.InvariantCulture)); return;
                case double d when !double.IsFinite(d): _w.WriteStringValue(d.ToString(CultureInfo.InvariantCulture)); return;
                case float f: _w.WriteNumberValue(f); return;
                case double d: _w.WriteNumberValue(d); return;
                case decimal m: _w.WriteNumberValue(m); return;
                case ulong u: _w.WriteNumberValue(u); return;
                case DateTime dt: _w.WriteStringValue(dt.ToString("o", CultureInfo.InvariantCulture)); return;
                case TimeSpan ts: _w.WriteNumberValue(ts.Ticks); return;
                case Guid g: _w.WriteStringValue(g.ToString()); return;
                default: _w.WriteNumberValue(Convert.ToInt64(v, CultureInfo.InvariantCulture)); return;   // other integers
            }
        }
    }

    internal static class OdinJsonReader
    {
        // The value of e as the declared type; a value that does not fit gives the type's default.
        internal static object Read(JsonElement e, Type declared)
        {
            if (e.ValueKind == JsonValueKind.Null || e.ValueKind == JsonValueKind.Undefined)
                return declared.IsValueType && Nullable.GetUnderlyingType(declared) == null ? Activator.CreateInstance(declared) : null;

            Type t = Nullable.GetUnderlyingType(declared) ?? declared;
            if (e.ValueKind == JsonValueKind.Object && e.TryGetProperty("$type", out JsonElement typeName)
                && e.TryGetProperty("$value", out JsonElement inner))
            {
                Type actual = OdinJsonTypes.ResolveType(typeName.GetString() ?? "");
                if (actual != null && t.IsAssignableFrom(actual)) return ReadExact(inner, actual);
                return Read(inner, declared);
            }
            if (OdinJsonTypes.Skipped(t)) return null;
            try { return ReadExact(e, t); }
            catch (Exception ex) when (ex is FormatException || ex is InvalidOperationException || ex is OverflowException || ex is ArgumentException)
            {
                return t.IsValueType ? Activator.CreateInstance(t) : null;
            }
        }

        static object ReadExact(JsonElement e, Type t)
        {
            if (OdinJsonTypes.IsScalar(t)) return ReadScalar(e, t);

            var (keyType, valueType) = OdinJsonTypes.DictionaryTypes(t);
            if (keyType != null) return ReadDictionary(e, t, keyType, valueType);

            Type element = OdinJsonTypes.ElementType(t);
            if (element != null)
            {
                if (e.ValueKind != JsonValueKind.Array) return null;
                var items = new List<object>();
                foreach (JsonElement item in e.EnumerateArray()) items.Add(Read(item, element));
                if (t.IsArray)
                {
                    Array array = Array.CreateInstance(element, items.Count);
                    for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
                    return array;
                }
                Type concrete = t.IsInterface || t.IsAbstract ? typeof(List<>).MakeGenericType(element) : t;
                object collection = OdinJsonTypes.New(concrete);
                MethodInfo add = concrete.GetMethod("Add", new[] { element })
                    ?? typeof(ICollection<>).MakeGenericType(element).GetMethod("Add");
                foreach (object item in items) add.Invoke(collection, new[] { item });
                return collection;
            }

            if (e.ValueKind != JsonValueKind.Object || t.IsAbstract || t.IsInterface) return null;
            object obj = OdinJsonTypes.New(t);
            foreach (FieldInfo f in OdinJsonTypes.Fields(t))
                if (e.TryGetProperty(f.Name, out JsonElement v))
                    f.SetValue(obj, Read(v, f.FieldType));
            if (obj is ISerializationCallbackReceiver receiver) receiver.OnAfterDeserialize();
            return obj;
        }

        static object ReadDictionary(JsonElement e, Type t, Type keyType, Type valueType)
        {
            Type concrete = t.IsInterface || t.IsAbstract ? typeof(Dictionary<,>).MakeGenericType(keyType, valueType) : t;
            var dictionary = OdinJsonTypes.New(concrete);
            MethodInfo setter = typeof(IDictionary<,>).MakeGenericType(keyType, valueType).GetProperty("Item").GetSetMethod();
            if (e.ValueKind == JsonValueKind.Object)
            {
                Type plainKey = Nullable.GetUnderlyingType(keyType) ?? keyType;
                foreach (JsonProperty p in e.EnumerateObject())
                    setter.Invoke(dictionary, new[] { ParseKey(p.Name, plainKey), Read(p.Value, valueType) });
            }
            else if (e.ValueKind == JsonValueKind.Array)
            {
                foreach (JsonElement pair in e.EnumerateArray())
                    if (pair.ValueKind == JsonValueKind.Object && pair.TryGetProperty("$k", out JsonElement k))
                    {
                        object key = Read(k, keyType);
                        if (key == null) continue;
                        setter.Invoke(dictionary, new[] { key, pair.TryGetProperty("$v", out JsonElement v) ? Read(v, valueType) : null });
                    }
            }
            return dictionary;
        }

        static object ParseKey(string s, Type t)
        {
            if (t == typeof(string)) return s;
            if (t.IsEnum) return Enum.Parse(t, s);
            if (t == typeof(Guid)) return Guid.Parse(s);
            if (t == typeof(DateTime)) return DateTime.Parse(s, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            if (t == typeof(TimeSpan)) return TimeSpan.FromTicks(long.Parse(s, CultureInfo.InvariantCulture));
            if (t == typeof(char)) return s.Length > 0 ? s[0] : '\0';
            if (t == typeof(bool)) return bool.Parse(s);
            return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
        }

        static object ReadScalar(JsonElement e, Type t)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.String:
                    return ParseKey(e.GetString(), t);
                case JsonValueKind.True:
                case JsonValueKind.False:
                    return t == typeof(bool) ? e.GetBoolean() : Convert.ChangeType(e.GetBoolean() ? 1 : 0, t);
                case JsonValueKind.Number:
                    if (t.IsEnum) return Enum.ToObject(t, e.GetInt64());
                    if (t == typeof(TimeSpan)) return TimeSpan.FromTicks(e.GetInt64());
                    if (t == typeof(float)) return e.GetSingle();
                    if (t == typeof(double)) return e.GetDouble();
                    if (t == typeof(decimal)) return e.GetDecimal();
                    if (t == typeof(ulong)) return e.GetUInt64();
                    if (t == typeof(char)) return (char)e.GetInt32();
                    if (t == typeof(bool)) return e.GetInt64() != 0;
                    if (t == typeof(string)) return e.GetRawText();
                    return Convert.ChangeType(e.GetDecimal(), t, CultureInfo.InvariantCulture);
                default:
                    throw new FormatException($"A {e.ValueKind} does not fit {t.Name}.");
            }
        }
    }
}
