// Stand-in for the Unity engine: PlayerPrefs, kept in a plain text file (one "key=i:value" or "key=f:value" a line).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".program", "playerprefs.txt");
        static Dictionary<string, object> cache;

        public static string FilePath { get { return path; } set { path = value; cache = null; } }
        internal static void Drop() { cache = null; }

        static Dictionary<string, object> Prefs
        {
            get
            {
                if (cache != null) return cache;
                cache = new Dictionary<string, object>();
                if (File.Exists(path))
                    foreach (string line in File.ReadAllLines(path))
                    {
                        int k = line.LastIndexOf('=');
                        if (k < 0) continue;
                        string v = line.Substring(k + 3);
                        cache[line.Substring(0, k)] = line[k + 1] == 'i' ? (object)int.Parse(v, CultureInfo.InvariantCulture) : float.Parse(v, CultureInfo.InvariantCulture);
                    }
                return cache;
            }
        }

        static void Write()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> p in Prefs)
                lines.Add(p.Key + (p.Value is int ? "=i:" : "=f:") + Convert.ToString(p.Value, CultureInfo.InvariantCulture));
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllLines(path, lines);
        }

        public static int GetInt(string key, int defaultValue = 0) { object v; return Prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { object v; return Prefs.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
        /// <summary>
        /// SetInt, SetFloat and DeleteAll write the whole file at once here, while Unity keeps
        /// changes in memory until Save or until the application quits.
        /// </summary>
        public static void SetInt(string key, int value) { Prefs[key] = value; Write(); }
        public static void SetFloat(string key, float value) { Prefs[key] = value; Write(); }
        public static void DeleteAll() { Prefs.Clear(); Write(); }
        public static void Save() { Write(); }
    }
}
