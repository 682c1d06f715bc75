// Stand-in for the Unity engine (not Unity's code): PlayerPrefs kept in a text file, one "type key value" line
// each, in playerprefs.txt in the working directory unless PLAYERPREFS_FILE names another.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> _values;
        static string _path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";

        /// <summary>Stand-in only: the file the values are kept in (null keeps them in memory); setting it reloads.</summary>
        public static string FilePath
        {
            get => _path;
            set { _path = value; _values = null; }
        }

        static Dictionary<string, object> Values => _values ??= Load();

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save()
        {
            if (_path == null) return;
            File.WriteAllLines(_path, Values.Select(p =>
                string.Join("\t", p.Value switch { int _ => "int", float _ => "float", _ => "string" }, Escape(p.Key),
                    Escape(Convert.ToString(p.Value, CultureInfo.InvariantCulture)))));
        }

        static void Set(string key, object value)
        {
            Values[key] = value;
            // Every Set, and DeleteAll, rewrites the whole file at once; Unity keeps changes in
            // memory until Save is called or the application quits.
            Save();
        }

        static Dictionary<string, object> Load()
        {
            var values = new Dictionary<string, object>();
            if (_path == null || !File.Exists(_path)) return values;
            foreach (var line in File.ReadAllLines(_path))
            {
                var parts = line.Split('\t');
                if (parts.Length != 3) continue;
                string text = Unescape(parts[2]);
                values[Unescape(parts[1])] = parts[0] switch
                {
                    "int" => int.Parse(text, CultureInfo.InvariantCulture),
                    "float" => float.Parse(text, CultureInfo.InvariantCulture),
                    _ => text
                };
            }
            return values;
        }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n");

        static string Unescape(string s)
        {
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c);
            }
            return sb.ToString();
        }
    }
}
