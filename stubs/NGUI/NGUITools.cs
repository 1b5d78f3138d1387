// Stands for NGUI's NGUITools: AddChild makes a copy of a prefab (or a new empty object) under a
// parent, with the parent's layer and a reset local position, rotation and scale; Destroy takes
// an object out of its parent and destroys it; FindInParents finds a component on an object or
// the nearest of its parents.
using UnityEngine;

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent)
    {
        GameObject go = new GameObject();
        Attach(parent, go);
        return go;
    }

    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab);
        go.name = prefab.name;
        Attach(parent, go);
        return go;
    }

    private static void Attach(GameObject parent, GameObject go)
    {
        if (parent == null)
        {
            return;
        }
        Transform t = go.transform;
        t.SetParent(parent.transform, false);
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        go.layer = parent.layer;
    }

    public static void Destroy(Object obj)
    {
        if (obj == null)
        {
            return;
        }
        GameObject go = obj as GameObject;
        if (go != null)
        {
            go.transform.SetParent(null, false);
        }
        Object.Destroy(obj);
    }

    public static T FindInParents<T>(GameObject go)
    {
        if (go == null)
        {
            return default(T);
        }
        return FindInParents<T>(go.transform);
    }

    public static T FindInParents<T>(Transform trans)
    {
        for (Transform t = trans; t != null; t = t.parent)
        {
            // The parts the object has (a search: a placeholder makes none for it).
            Component[] comps = t.gameObject.GetComponents(typeof(T));
            if (comps.Length > 0)
            {
                return (T)(object)comps[0];
            }
        }
        return default(T);
    }
}
