// Stand-in for the engine's PlayerPrefs (UnityEngine): keys kept in one file, a line each
// ("name int 5", "name float 1.5"); missing keys read 0.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();
        static string path;

        internal static void Open(string file)
        {
            path = file;
            values = new Dictionary<string, object>();
            if (!File.Exists(file)) return;
            foreach (string line in File.ReadAllLines(file))
            {
                string[] p = line.Split(' ');
                if (p.Length != 3) continue;
                if (p[1] == "int") values[p[0]] = int.Parse(p[2], CultureInfo.InvariantCulture);
                else values[p[0]] = float.Parse(p[2], CultureInfo.InvariantCulture);
            }
        }

        public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static float GetFloat(string key) => values.TryGetValue(key, out object v) && v is float f ? f : 0f;
        /// <summary>
        /// Only int and float keys exist here; Unity also stores strings.
        /// </summary>
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (var kv in values)
                lines.Add(kv.Value is int i
                    ? $"{kv.Key} int {i.ToString(CultureInfo.InvariantCulture)}"
                    : $"{kv.Key} float {((float)kv.Value).ToString("R", CultureInfo.InvariantCulture)}");
            File.WriteAllLines(path, lines);
        }
    }
}
