/*
 * Extension methods: IOSWhere filters a sequence eagerly into a new list. The others expose
 * helper-class calls for collections, transforms, widget lookup and string parsing as
 * instance-style methods.
 */
using System;
using System.Collections.Generic;

public static class Extension {
    /// <summary>
    /// Runs the predicate on every item at call time, unlike LINQ's deferred Where, so later
    /// changes to the source do not show in the result.
    /// </summary>
    public static IEnumerable<T> IOSWhere<T>(this IEnumerable<T> _collection, Func<T, bool> _func) {
        List<T> rst = new List<T>();
        foreach(var item in _collection) {
            if (_func(item)) {
                rst.Add(item);
            }
        }
        return rst;
    }

    public static void ForEach<T>(this IEnumerable<T> _collection, Action<T> _action) {
        ZALVEROUtil.ForEach(_collection, _action);
    }

    public static void ChangeLayersRecursively(this UnityEngine.Transform trans, string name) {
        ZooUtil.ChangeLayersRecursively(trans, name);
    }

    public static Dictionary<string, T> GetUIElement<T>(this UnityEngine.Transform root) where T : UIWidget {
        return UI.GetUIElement<T>(root);
    }

    public static int ToInt(this string text) {
        return ZALVEROUtil.ToInt(text);
    }

    public static float ToFloat(this string text) {
        return ZALVEROUtil.ToFloat(text);
    }
}
