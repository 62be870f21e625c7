// Stand-in for the Adjust SDK's JSON helpers (namespaces AdjustSdk.Pcm and AdjustSdk.Pcm.Json), written from this
// game's calls in its own com.adjust.sdk.AdjustSessionSuccess: AdjustUtils.ReadJsonResponse(string) and
// AdjustJson.Deserialize(string) / AdjustJson.Serialize(Dictionary<string, object>). Parsing and writing are handed on
// to System.Text.Json. A parsed JSON object is a Dictionary<string, object> whose values are strings, longs or doubles,
// bools, null, List<object> and nested Dictionary<string, object>.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace AdjustSdk.Pcm
{
    public static class AdjustUtils
    {
        // The JSON object text of a response: trimmed, and unwrapped once when it arrives as a JSON string holding the
        // object. Null when there is none.
        public static string ReadJsonResponse(string jsonResponseString)
        {
            if (string.IsNullOrWhiteSpace(jsonResponseString)) return null;
            string text = jsonResponseString.Trim();
            if (text.StartsWith("\""))
            {
                try { text = JsonSerializer.Deserialize<string>(text)?.Trim(); }
                catch (JsonException) { return null; }
            }
            return string.IsNullOrEmpty(text) ? null : text;
        }
    }
}

namespace AdjustSdk.Pcm.Json
{
    public static class AdjustJson
    {
        // Null when the text is not a JSON object.
        public static Dictionary<string, object> Deserialize(string json)
        {
            if (string.IsNullOrWhiteSpace(json)) return null;
            try
            {
                using var doc = JsonDocument.Parse(json);
                return doc.RootElement.ValueKind == JsonValueKind.Object ? (Dictionary<string, object>)ToValue(doc.RootElement) : null;
            }
            catch (JsonException)
            {
                return null;
            }
        }

        // "null" for a null dictionary.
        public static string Serialize(Dictionary<string, object> json)
        {
            using var stream = new MemoryStream();
            using (var writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                Write(writer, json);
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        static object ToValue(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var obj = new Dictionary<string, object>();
                    foreach (var p in e.EnumerateObject()) obj[p.Name] = ToValue(p.Value);
                    return obj;
                case JsonValueKind.Array:
                    var list = new List<object>();
                    foreach (var item in e.EnumerateArray()) list.Add(ToValue(item));
                    return list;
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number: return e.TryGetInt64(out long l) ? (object)l : e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }

        static void Write(Utf8JsonWriter w, object value)
        {
            switch (value)
            {
                case null: w.WriteNullValue(); break;
                case string s: w.WriteStringValue(s); break;
                case bool b: w.WriteBooleanValue(b); break;
                case char c: w.WriteStringValue(c.ToString()); break;
                case Enum e: w.WriteStringValue(e.ToString()); break;
                case float f when float.IsFinite(f): w.WriteNumberValue(f); break;
                case double d when double.IsFinite(d): w.WriteNumberValue(d); break;
                case float _:
                case double _: w.WriteNullValue(); break;
                case decimal m: w.WriteNumberValue(m); break;
                case ulong u: w.WriteNumberValue(u); break;
                case sbyte _: case byte _: case short _: case ushort _: case int _: case uint _: case long _:
                    w.WriteNumberValue(Convert.ToInt64(value, CultureInfo.InvariantCulture)); break;
                case IDictionary dict:
                    w.WriteStartObject();
                    foreach (DictionaryEntry entry in dict)
                    {
                        w.WritePropertyName(Convert.ToString(entry.Key, CultureInfo.InvariantCulture) ?? "");
                        Write(w, entry.Value);
                    }
                    w.WriteEndObject();
                    break;
                case IEnumerable items:
                    w.WriteStartArray();
                    foreach (var item in items) Write(w, item);
                    w.WriteEndArray();
                    break;
                default: w.WriteStringValue(Convert.ToString(value, CultureInfo.InvariantCulture)); break;
            }
        }
    }
}
