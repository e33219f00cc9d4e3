// Stand-in for the Unity engine's PlayerPrefs: int and string entries kept typed, persisted in the text
// file <Engine.DataPath>/PlayerPrefs.txt (one entry a line: "int" or "string", TAB, key, TAB, value;
// backslash, tab, CR and LF escaped as \\ \t \r \n), loaded by Engine.Reset, rewritten on each change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        internal static string FilePath => Path.Combine(Engine.DataPath, "PlayerPrefs.txt");

        public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : "";
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void SetInt(string key, int value) => Set(key, value, value.ToString(CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, value ?? "", value ?? "");

        // Clears every entry; raises no PrefChanged.
        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }

        // A Set that changes the stored value (or its type) rewrites the file and raises
        // Engine.PrefChanged; writing the same value again does neither.
        static void Set(string key, object value, string text)
        {
            if (key == null) throw new ArgumentNullException(nameof(key));
            if (values.TryGetValue(key, out object old) && old.Equals(value)) return;
            values[key] = value;
            Save();
            Engine.RaisePrefChanged(key, text);
        }

        // Every entry as text, sorted by key (ordinal).
        internal static IEnumerable<KeyValuePair<string, string>> Entries()
        {
            var list = new List<KeyValuePair<string, string>>();
            foreach (KeyValuePair<string, object> e in values)
                list.Add(new KeyValuePair<string, string>(e.Key, Text(e.Value)));
            list.Sort((a, b) => string.CompareOrdinal(a.Key, b.Key));
            return list;
        }

        static string Text(object value) => value is int i ? i.ToString(CultureInfo.InvariantCulture) : (string)value;

        internal static void Load()
        {
            values.Clear();
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3) continue;
                string key = Unescape(parts[1]), value = Unescape(parts[2]);
                if (parts[0] == "int" && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i))
                    values[key] = i;
                else if (parts[0] == "string")
                    values[key] = value;
            }
        }

        static void Save()
        {
            var sb = new StringBuilder();
            foreach (KeyValuePair<string, object> e in values)
            {
                string text = Text(e.Value);
                sb.Append(e.Value is int ? "int" : "string").Append('\t')
                  .Append(Escape(e.Key)).Append('\t').Append(Escape(text)).Append('\n');
            }
            Directory.CreateDirectory(Engine.DataPath);
            File.WriteAllText(FilePath, sb.ToString(), new UTF8Encoding(false));
        }

        static string Escape(string s) =>
            s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\n", "\\n");

        static string Unescape(string s)
        {
            var sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c != '\\' || i + 1 >= s.Length) { sb.Append(c); continue; }
                char n = s[++i];
                sb.Append(n == 't' ? '\t' : n == 'r' ? '\r' : n == 'n' ? '\n' : n);
            }
            return sb.ToString();
        }
    }
}
