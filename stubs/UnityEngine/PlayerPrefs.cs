// Stand-in for UnityEngine.PlayerPrefs (the Unity engine is not here): kept in a plain text file, one
// line a key, "TYPE KEY VALUE" (TYPE int, float or string); the path comes from PLAYERPREFS_FILE.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, KeyValuePair<string, string>> data;
        static bool dirty;

        static string Path { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt"; } }

        static Dictionary<string, KeyValuePair<string, string>> Data
        {
            get
            {
                if (data != null) return data;
                data = new Dictionary<string, KeyValuePair<string, string>>();
                if (File.Exists(Path))
                    foreach (string line in File.ReadAllLines(Path))
                    {
                        string[] parts = line.Split(new[] { ' ' }, 3);
                        if (parts.Length >= 2) data[parts[1]] = new KeyValuePair<string, string>(parts[0], parts.Length > 2 ? parts[2] : "");
                    }
                return data;
            }
        }

        static string Get(string key, string type)
        {
            return Data.TryGetValue(key, out var v) && v.Key == type ? v.Value : null;
        }
        static void Set(string key, string type, string value)
        {
            Data[key] = new KeyValuePair<string, string>(type, value);
            dirty = true;
        }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return int.TryParse(Get(key, "int"), NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Set(key, "int", value.ToString(CultureInfo.InvariantCulture)); }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return float.TryParse(Get(key, "float"), NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : defaultValue; }
        public static void SetFloat(string key, float value) { Set(key, "float", value.ToString("R", CultureInfo.InvariantCulture)); }
        public static bool HasKey(string key) { return Data.ContainsKey(key); }

        public static void Save()
        {
            File.WriteAllLines(Path, Data.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => p.Value.Key + " " + p.Key + " " + p.Value.Value));
            dirty = false;
        }
        internal static void Flush() { if (dirty) Save(); }
        internal static void Reload() { data = null; dirty = false; }
    }
}
