// Stand-in for the Unity engine: PlayerPrefs, small settings kept in a file (PlayerPrefs.txt in the
// persistent data folder, one "type key value" line each, key and value escaped).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> s_values;
        static readonly object s_lock = new object();

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, object> Values
        {
            get
            {
                if (s_values != null) return s_values;
                s_values = new Dictionary<string, object>();
                // The player writes its prefs when it quits.
                AppDomain.CurrentDomain.ProcessExit += (sender, e) => Save();
                if (!File.Exists(FilePath)) return s_values;
                // Unity stores prefs differently on each platform, for example in the registry on
                // Windows. This stub reads one text file, skips any line without exactly three
                // space-separated parts, and throws on a number it cannot parse.
                foreach (var line in File.ReadAllLines(FilePath, Encoding.UTF8))
                {
                    var parts = line.Split(' ');
                    if (parts.Length != 3) continue;
                    string key = Unescape(parts[1]), value = Unescape(parts[2]);
                    switch (parts[0])
                    {
                        case "i": s_values[key] = int.Parse(value, CultureInfo.InvariantCulture); break;
                        case "f": s_values[key] = float.Parse(value, CultureInfo.InvariantCulture); break;
                        case "s": s_values[key] = value; break;
                    }
                }
                return s_values;
            }
        }

        static string Escape(string s) { return Uri.EscapeDataString(s ?? ""); }
        static string Unescape(string s) { return Uri.UnescapeDataString(s); }

        static T Get<T>(string key, T defaultValue)
        {
            lock (s_lock) return Values.TryGetValue(key, out var v) && v is T t ? t : defaultValue;
        }

        static void Set(string key, object value)
        {
            lock (s_lock) Values[key] = value;
        }

        public static bool HasKey(string key) { lock (s_lock) return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { lock (s_lock) Values.Remove(key); }

        public static int GetInt(string key) { return Get(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static float GetFloat(string key) { return Get(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static string GetString(string key) { return Get(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }

        /// <summary>Writes the values to the file (the engine also does this when the player quits).</summary>
        public static void Save()
        {
            lock (s_lock)
            {
                var sb = new StringBuilder();
                foreach (var kv in Values)
                {
                    string type, value;
                    if (kv.Value is int i) { type = "i"; value = i.ToString(CultureInfo.InvariantCulture); }
                    else if (kv.Value is float f) { type = "f"; value = f.ToString("R", CultureInfo.InvariantCulture); }
                    else { type = "s"; value = (string)kv.Value; }
                    sb.Append(type).Append(' ').Append(Escape(kv.Key)).Append(' ').Append(Escape(value)).Append('\n');
                }
                File.WriteAllText(FilePath, sb.ToString(), Encoding.UTF8);
            }
        }
    }
}
