using System;
using System.Collections.Generic;
using System.IO;

namespace Localization
{
    /// <summary>
    /// The language table, keyed by the text it translates. LoadLanguage reads the file
    /// "Languages/NAME.txt" beside the program, one "key=text" a line; with no entry, the text
    /// (or the default) comes back.
    /// </summary>
    public static class Strings2
    {
        private static Dictionary<string, string> table = new Dictionary<string, string>();

        public static void LoadLanguage(string language)
        {
            Dictionary<string, string> loaded = new Dictionary<string, string>();
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Languages", language + ".txt");
            if (language != null && language != "" && File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    int split = line.IndexOf('=');
                    if (split > 0)
                        loaded[line.Substring(0, split)] = line.Substring(split + 1);
                }
            }
            table = loaded;
        }

        public static string GetOrDefault(string key, string defaultText)
        {
            string text;
            return key != null && table.TryGetValue(key, out text) ? text : defaultText;
        }

        public static string Translate(string text)
        {
            return GetOrDefault(text, text);
        }

        /// <summary>The translation of a control's key; "" when there is none, so the control keeps its text.</summary>
        public static string Lookup(string key)
        {
            return GetOrDefault(key, "");
        }
    }
}
