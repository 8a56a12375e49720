// Stand-in for the Unity engine (UnityEngine): PlayerPrefs, kept in PlayerPrefs.json in the host's data folder.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        sealed class Stored
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value ?? "";
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteKey(string key) => values.Remove(key);
        public static void DeleteAll() => values.Clear();

        /// <summary>
        /// Unlike Unity, where Save always writes to the platform's own storage, this stub does
        /// nothing until Load has chosen the file; it writes only PlayerPrefs.json, grouping values
        /// by type into ints, floats and strings.
        /// </summary>
        public static void Save()
        {
            if (file == null) return;
            var stored = new Stored();
            foreach (KeyValuePair<string, object> pair in values)
            {
                if (pair.Value is int i) stored.ints[pair.Key] = i;
                else if (pair.Value is float f) stored.floats[pair.Key] = f;
                else stored.strings[pair.Key] = (string)pair.Value;
            }
            File.WriteAllText(file, JsonSerializer.Serialize(stored, new JsonSerializerOptions { WriteIndented = true }));
        }

        internal static void Load(string folder)
        {
            values.Clear();
            file = Path.Combine(folder, "PlayerPrefs.json");
            if (!File.Exists(file)) return;
            Stored stored = JsonSerializer.Deserialize<Stored>(File.ReadAllText(file)) ?? new Stored();
            foreach (KeyValuePair<string, int> pair in stored.ints) values[pair.Key] = pair.Value;
            foreach (KeyValuePair<string, float> pair in stored.floats) values[pair.Key] = pair.Value;
            foreach (KeyValuePair<string, string> pair in stored.strings) values[pair.Key] = pair.Value;
        }
    }
}
