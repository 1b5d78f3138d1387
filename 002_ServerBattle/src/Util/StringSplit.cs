using System;

namespace Util
{
    /// <summary>
    /// Splits table text by a separator, dropping empty parts; null or empty text gives none.
    /// </summary>
    public static class StringSplit
    {
        public static string[] GetArray(string separator, string text)
        {
            if (string.IsNullOrEmpty(text))
                return new string[0];
            return text.Split(new string[] { separator }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
