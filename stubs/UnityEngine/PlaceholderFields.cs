// Stand-in for the Unity engine: the references that a prefab (art that is not written) would set in a script's
// serialized fields. A game script put on a placeholder object gets, for each empty serialized field that holds a
// GameObject or an engine/NGUI part, a blank child named after the field (carrying that part), as the prefab would.
// A field that the script's own code sets (a model's animator found at run time...) is the code's, not the prefab's.
// A sprite's atlas is a blank atlas asset, a renderer's material a blank material.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;

namespace UnityEngine
{
    internal static class PlaceholderFields
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, HashSet<FieldInfo>> setByCode = new Dictionary<Type, HashSet<FieldInfo>>();

        // The fields of the type that its methods (outside its constructors: field initializers stay the prefab's) store to.
        static HashSet<FieldInfo> SetByCode(Type t)
        {
            HashSet<FieldInfo> set;
            if (setByCode.TryGetValue(t, out set)) return set;
            set = new HashSet<FieldInfo>();
            foreach (KeyValuePair<MethodBase, byte[]> body in ILReader.Bodies(t))
            {
                if (body.Key is ConstructorInfo && body.Key.DeclaringType == t) continue;
                foreach (KeyValuePair<OpCode, int> ins in ILReader.Instructions(body.Value))
                {
                    if (ins.Key.Value != OpCodes.Stfld.Value) continue;
                    FieldInfo f = ILReader.Member(body.Key, body.Value, ins.Value) as FieldInfo;
                    if (f != null && f.DeclaringType == t) set.Add(f);
                }
            }
            setByCode[t] = set;
            return set;
        }

        static UIAtlas blankAtlas;

        internal static void Fill(Component script)
        {
            Assembly stubs = typeof(Object).Assembly;
            GameObject go = script.gameObject;
            // A sprite of the art refers to its atlas: here a blank one (an atlas prefab with no sprites), shared by all.
            UISprite sprite = script as UISprite;
            if (sprite != null && sprite.atlas == null)
            {
                if (blankAtlas == null) blankAtlas = (UIAtlas)Resources.Blank("Atlas", typeof(UIAtlas));
                sprite.atlas = blankAtlas;
            }
            // A renderer of the art draws with a material: here a blank one.
            Renderer renderer = script as Renderer;
            if (renderer != null && renderer.materials.Length == 0) renderer.material = new Material(Shader.Find("Diffuse"));
            for (Type t = script.GetType(); t != null && t.Assembly != stubs; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Flags))
                {
                    Type ft = f.FieldType;
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeFieldAttribute), true)) continue;
                    if (ft != typeof(GameObject) && !(typeof(Component).IsAssignableFrom(ft) && ft.Assembly == stubs && !ft.IsAbstract)) continue;
                    if (!ReferenceEquals(f.GetValue(script), null) || SetByCode(t).Contains(f)) continue;
                    Transform child = go.transform.Find(f.Name);
                    if (child == null) continue;
                    f.SetValue(script, ft == typeof(GameObject) ? (object)child.gameObject : child.gameObject.GetComponent(ft));
                }
            }
        }
    }
}
