using System.Collections.Generic;

namespace Util
{
    public static class Parse
    {
        /// <summary>
        /// Reads "type:value|type:value" into pairs in order; an empty string gives an empty list.
        /// </summary>
        public static List<KeyValuePair<int, int>> ParseInt_Int(string text)
        {
            List<KeyValuePair<int, int>> list = new List<KeyValuePair<int, int>>();
            if (string.IsNullOrEmpty(text))
            {
                return list;
            }

            foreach (string entry in text.Split('|'))
            {
                string[] pair = entry.Split(':');
                list.Add(new KeyValuePair<int, int>(int.Parse(pair[0]), int.Parse(pair[1])));
            }
            return list;
        }
    }
}
