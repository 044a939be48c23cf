// Stand-in for Unity's PlayerPrefs (engine stand-in: kept in memory, saved to <Engine.DataPath>/PlayerPrefs.txt on every change).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        internal static bool loaded;

        static string FilePath { get { return Path.Combine(Engine.DataPath, "PlayerPrefs.txt"); } }

        public static int GetInt(string key, int defaultValue = 0)
        {
            object v = Get(key);
            return v is int ? (int)v : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            object v = Get(key);
            return v is float ? (float)v : defaultValue;
        }

        // Nothing sets a string (no SetString), so none is ever stored.
        public static string GetString(string key, string defaultValue = "")
        {
            return defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, value); }

        public static void SetFloat(string key, float value) { Set(key, value); }

        public static bool HasKey(string key)
        {
            return Get(key) != null;
        }

        public static void Save()
        {
            EnsureLoaded();
            var sb = new StringBuilder();
            foreach (var pair in values)
            {
                if (pair.Value is int) sb.Append("int\t").Append(pair.Key).Append('\t').Append((int)pair.Value);
                else sb.Append("float\t").Append(pair.Key).Append('\t').Append(((float)pair.Value).ToString("R", CultureInfo.InvariantCulture));
                sb.Append('\n');
            }
            Directory.CreateDirectory(Engine.DataPath);
            File.WriteAllText(FilePath, sb.ToString());
        }

        internal static void Load()
        {
            values.Clear();
            loaded = true;
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3) continue;
                if (parts[0] == "int") values[parts[1]] = int.Parse(parts[2], CultureInfo.InvariantCulture);
                else values[parts[1]] = float.Parse(parts[2], CultureInfo.InvariantCulture);
            }
        }

        static void EnsureLoaded()
        {
            if (!loaded) Load();
        }

        static object Get(string key)
        {
            EnsureLoaded();
            object v;
            return values.TryGetValue(key, out v) ? v : null;
        }

        static void Set(string key, object value)
        {
            EnsureLoaded();
            values[key] = value;
            Save();
        }
    }
}
