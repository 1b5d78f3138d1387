using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Helpers of the actor and UI code: parse a number from a name, walk a collection, find a
/// transform by name.
/// </summary>
public static class IMCUtil
{
    public static int ToInt(string text)
    {
        return ZALVEROUtil.ToInt(text);
    }

    public static void ForEach<T>(IEnumerable<T> list, Action<T> action)
    {
        ZALVEROUtil.ForEach(list, action);
    }

    /// <summary>
    /// Depth first, the transform of that exact name under root, or null.
    /// </summary>
    public static Transform GetChild(string name, Transform root)
    {
        if (root == null)
            return null;

        for (int i = 0; i < root.childCount; ++i)
        {
            Transform child = root.GetChild(i);
            if (child.name == name)
                return child;
            Transform found = GetChild(name, child);
            if (found != null)
                return found;
        }
        return null;
    }
}
