// Stand-in for the Unity engine: PlayerPrefs (kept in the file named by PREFS_FILE, written on Save)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Keeps prefs in memory, loaded on first use from the file named by PREFS_FILE, or prefs.txt
    /// in the working folder if it is unset. Each key is one tab-separated line holding a type
    /// letter (i, f or s), the escaped key and the escaped value. Unlike the engine, which also
    /// saves on quit, nothing reaches disk except through Save, which rewrites the whole file.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> s_values;

        static string FilePath => Environment.GetEnvironmentVariable("PREFS_FILE") is string p && p != "" ? p : "prefs.txt";
        static Dictionary<string, object> Values { get { if (s_values == null) Reload(); return s_values; } }

        internal static void Reload()
        {
            s_values = new Dictionary<string, object>();
            if (!File.Exists(FilePath)) return;
            foreach (var line in File.ReadAllLines(FilePath))
            {
                var p = line.Split('\t');
                if (p.Length != 3) continue;
                string k = Unescape(p[1]), v = Unescape(p[2]);
                s_values[k] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture)
                    : p[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
            }
        }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 >= s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }

        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (var kv in Values)
            {
                string t = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string v = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                sb.Append(t).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
            }
            string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
            Directory.CreateDirectory(dir);
            File.WriteAllText(FilePath, sb.ToString());
        }

        public static void SetInt(string key, int value) => Values[key] = value;
        public static void SetFloat(string key, float value) => Values[key] = value;
        public static void SetString(string key, string value) => Values[key] = value ?? "";
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) => Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) => Values.Remove(key);
        public static void DeleteAll() => Values.Clear();
    }
}
