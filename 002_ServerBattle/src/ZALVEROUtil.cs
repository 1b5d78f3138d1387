/*
 * Turns table text into ints, floats and enums, runs an action over a collection, and searches a
 * transform tree by part of a name. The number readers never throw: null or unparsable text gives
 * 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Small helpers for table text and collections: a number that does not parse counts as 0.
/// </summary>
public static class ZALVEROUtil
{
    public static int ToInt(string text)
    {
        int value;
        // Trim lets " 12 " read as 12; out-of-range text such as "99999999999" fails TryParse and
        // gives 0.
        if (text != null && int.TryParse(text.Trim(), out value))
            return value;
        return 0;
    }

    public static int ToInt(object value)
    {
        return value == null ? 0 : ToInt(value.ToString());
    }

    public static float ToFloat(string text)
    {
        float value;
        // Invariant culture keeps "1.5" as 1.5 even where the machine's culture uses a decimal
        // comma.
        if (text != null && float.TryParse(text.Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value))
            return value;
        return 0f;
    }

    public static T ToEnum<T>(string text) where T : struct
    {
        // Matching ignores case, but unlike the number readers, unknown or null text throws.
        return (T)Enum.Parse(typeof(T), text, true);
    }

    public static void ForEach<T>(IEnumerable<T> list, Action<T> action)
    {
        if (list == null)
            return;
        foreach (T item in list)
        {
            action(item);
        }
    }

    /// <summary>
    /// Depth first, the first transform under root whose name contains the text.
    /// </summary>
    public static Transform GetChildContanisName(string name, Transform root)
    {
        if (root == null)
            return null;

        for (int i = 0; i < root.childCount; ++i)
        {
            Transform child = root.GetChild(i);
            if (child.name.Contains(name))
                return child;
            // A child's subtree is searched before its later siblings, so a deep match under an
            // earlier child wins.
            Transform found = GetChildContanisName(name, child);
            if (found != null)
                return found;
        }
        return null;
    }
}
