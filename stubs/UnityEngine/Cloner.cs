// Stand-in for the Unity engine: the copy that Object.Instantiate makes of a GameObject tree and its components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly MethodInfo MemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static GameObject CloneHierarchy(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject clone = Build(original, map, pairs);
            clone.name = original.name + "(Clone)";
            foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map);
            Transform src = original.transform, dst = clone.transform;
            dst.position = src.position;
            dst.rotation = src.rotation;
            dst.localScale = src.localScale;
            if (clone.placeholderComponent != null && clone.GetComponents(clone.placeholderComponent).Length == 0)
            {
                Component script = (Component)Activator.CreateInstance(clone.placeholderComponent, true);
                clone.Attach(script);
                PlaceholderFields.Fill(script);
            }
            Host.WakeTree(clone);
            return clone;
        }

        static GameObject Build(GameObject src, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject go = new GameObject(src.name, false);
            go.activeSelfFlag = src.activeSelfFlag;
            go.tag = src.tag;
            go.layer = src.layer;
            go.placeholder = src.placeholder;
            go.placeholderComponent = src.placeholderComponent;
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject childCopy = Build(child.gameObject, map, pairs);
                childCopy.transform.SetParent(go.transform, false);
                childCopy.transform.localPosition = child.localPosition;
                childCopy.transform.localRotation = child.localRotation;
                childCopy.transform.localScale = child.localScale;
            }
            return go;
        }

        // Copies what the engine would serialize: public or [SerializeField] fields of scripts, every field of the stand-ins of engine parts.
        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            Behaviour b = src as Behaviour;
            if (b != null) ((Behaviour)dst).enabledFlag = b.enabledFlag;
            Assembly stubs = typeof(Object).Assembly;
            for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool all = t.Assembly == stubs;
                foreach (FieldInfo f in t.GetFields(Flags))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!all && ((!f.IsPublic && !f.IsDefined(typeof(SerializeFieldAttribute), true)) || !Serialized(f.FieldType))) continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map));
                }
            }
        }

        // The kinds of field the engine serializes: values, text, engine objects, arrays and lists, [Serializable] classes
        // of the game (not a dictionary or a set: the copy keeps its own).
        static bool Serialized(Type t)
        {
            // Any value type passes, including structs without [Serializable], and so does any
            // array, multidimensional ones included, whereas Unity serializes only primitives,
            // enums, its own structs and [Serializable] structs, and no multidimensional arrays.
            if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsArray) return true;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return true;
            return t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t);
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if (!ReferenceEquals(o, null))
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : value;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value != null && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (IList)value) list.Add(Remap(item, map));
                return list;
            }
            // An instance of a [Serializable] class (an NGUI event...) is copied by value, its references pointing into the copy.
            Type type = value == null ? null : value.GetType();
            if (type != null && type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(type))
            {
                object copy = MemberwiseClone.Invoke(value, null);
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(Flags))
                    {
                        // Private fields of such a class are copied too, where Unity copies only
                        // public or [SerializeField] ones. Readonly fields keep the source's value
                        // from MemberwiseClone, and [NonSerialized] fields get the type's default
                        // value, not the initializer value a fresh instance would have in Unity.
                        if (f.IsInitOnly || f.IsLiteral) continue;
                        bool kept = !f.IsDefined(typeof(NonSerializedAttribute), false);
                        f.SetValue(copy, kept ? Remap(f.GetValue(value), map) : f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                    }
                return copy;
            }
            return value;
        }
    }
}
