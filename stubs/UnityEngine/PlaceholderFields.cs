// Stand-in for the Unity engine: the references that a prefab (art that is not written) would set in a script's
// serialized fields. A game script put on a placeholder object gets, for each empty serialized field that holds a
// GameObject or an engine/NGUI part, a blank child named after the field (carrying that part), as the prefab would.
using System;
using System.Reflection;

namespace UnityEngine
{
    internal static class PlaceholderFields
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static void Fill(Component script)
        {
            Assembly stubs = typeof(Object).Assembly;
            GameObject go = script.gameObject;
            for (Type t = script.GetType(); t != null && t.Assembly != stubs; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Flags))
                {
                    Type ft = f.FieldType;
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeFieldAttribute), true)) continue;
                    if (ft != typeof(GameObject) && !(typeof(Component).IsAssignableFrom(ft) && ft.Assembly == stubs && !ft.IsAbstract)) continue;
                    if (!ReferenceEquals(f.GetValue(script), null)) continue;
                    Transform child = go.transform.Find(f.Name);
                    if (child == null) continue;
                    f.SetValue(script, ft == typeof(GameObject) ? (object)child.gameObject : child.gameObject.GetComponent(ft));
                }
            }
        }
    }
}
