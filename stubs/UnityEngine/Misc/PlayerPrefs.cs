// Stand-in for UnityEngine (Unity's engine API), written from this game's calls: PlayerPrefs, kept in memory and in
// "playerprefs.json" under Application.persistentDataPath (written on every change).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> _values;   // int or string

        static PlayerPrefs() { StandIn.Engine.Resetting += () => _values = null; }   // the file stays; a new start reloads it

        /// <summary>
        /// Unity keeps these values in a platform store, such as the Windows registry or a macOS
        /// plist, not in a JSON file under persistentDataPath.
        /// </summary>
        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");

        static Dictionary<string, object> Values
        {
            get
            {
                if (_values != null) return _values;
                _values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                {
                    try
                    {
                        using var doc = JsonDocument.Parse(File.ReadAllText(FilePath));
                        foreach (var p in doc.RootElement.EnumerateObject())
                        {
                            if (p.Value.ValueKind == JsonValueKind.String) _values[p.Name] = p.Value.GetString();
                            else if (p.Value.ValueKind == JsonValueKind.Number && p.Value.TryGetInt32(out int i)) _values[p.Name] = i;
                        }
                    }
                    catch (Exception e) when (e is JsonException || e is InvalidOperationException)
                    {
                        Debug.LogWarning("PlayerPrefs: " + FilePath + " is not readable, starting empty: " + e.Message);
                    }
                }
                return _values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) =>
            Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;

        public static string GetString(string key, string defaultValue = "") =>
            Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;

        /// <summary>
        /// Unity holds set values in memory until Save is called or the application quits, whereas
        /// here each set rewrites the file at once.
        /// </summary>
        public static void SetInt(string key, int value) { Values[key] = value; Save(); }
        public static void SetString(string key, string value) { Values[key] = value ?? ""; Save(); }
        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static void Save()
        {
            string path = FilePath, temp = path + ".tmp";
            using (var stream = File.Create(temp))
            using (var writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
            {
                writer.WriteStartObject();
                foreach (var kv in Values)
                {
                    if (kv.Value is int i) writer.WriteNumber(kv.Key, i);
                    else writer.WriteString(kv.Key, (string)kv.Value);
                }
                writer.WriteEndObject();
            }
            File.Move(temp, path, true);
        }
    }
}
