// Stands for the platform SDK's message helper (namespace game). A plugin reports to its
// listener with one text "code=<n>&msg=<text>"; stringToDictionary splits such a text into its
// pairs and dictionaryToString builds one.
using System;
using System.Collections.Generic;

namespace game
{
    public static class GameUtil
    {
        public static Dictionary<string, string> stringToDictionary(string text)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            if (string.IsNullOrEmpty(text))
            {
                return result;
            }
            foreach (string pair in text.Split('&'))
            {
                int eq = pair.IndexOf('=');
                if (eq < 0)
                {
                    result[Uri.UnescapeDataString(pair)] = string.Empty;
                }
                else
                {
                    result[Uri.UnescapeDataString(pair.Substring(0, eq))] = Uri.UnescapeDataString(pair.Substring(eq + 1));
                }
            }
            return result;
        }

        public static string dictionaryToString(Dictionary<string, string> map)
        {
            List<string> pairs = new List<string>();
            foreach (KeyValuePair<string, string> pair in map)
            {
                pairs.Add(Uri.EscapeDataString(pair.Key) + "=" + Uri.EscapeDataString(pair.Value ?? string.Empty));
            }
            return string.Join("&", pairs);
        }
    }
}
