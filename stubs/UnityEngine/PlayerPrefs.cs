// Stand-in for Unity's engine (UnityEngine): PlayerPrefs, kept in memory and written to a JSON file by Save().
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_values = new Dictionary<string, string>();
        static string s_filePath;

        /// <summary>The file Save() writes; setting it loads the values saved there (none if it does not exist).</summary>
        public static string filePath
        {
            get { return s_filePath; }
            set
            {
                s_filePath = value;
                s_values = value != null && File.Exists(value)
                    ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(value))
                    : new Dictionary<string, string>();
            }
        }

        public static bool HasKey(string key) { return s_values.ContainsKey(key); }
        public static void SetString(string key, string value) { s_values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return s_values.TryGetValue(key, out var v) ? v : defaultValue; }

        public static void Save()
        {
            if (s_filePath != null) File.WriteAllText(s_filePath, JsonConvert.SerializeObject(s_values, Formatting.Indented));
        }
    }
}
