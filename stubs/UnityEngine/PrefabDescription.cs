// Stand-in for the Unity engine: the art (not written) that must hold more than a blank placeholder gives: a prefab's
// wiring beyond the script its path names, or the kind of an asset that is not a prefab. The asset loaded from
// Resources path P is built as the description Resources/Prefab/P.xml says, when there is one; what it does not describe
// stays blank and is made on demand as for every placeholder. The description is plain XML:
//   <material/>                                  the asset is a material (a blank one)
//   <prefab>                                     the prefab's root object
//     <component type="Barracks">                a part on the object (script, engine or NGUI part), by type name
//       <set field="tipObj" ref="Tip"/>          an object at a path from the root ("." is the root): the GameObject,
//                                                or its part of the field's type; several paths "A,B/C" fill an array
//                                                or list field
//       <set field="group" value="1"/>           a plain value (number, flag, text, enum name)
//       <set field="points" value="-1,-1 1,-1 0,1"/>  points (Vector2[]): "x,y" each, spaces between
//       <set field="onChange" call=".:ShowTab"/> an event (a list of EventDelegate): the method of the script at the path
//       <state name="State1" length="0.5" events="A,B"/>  (in an Animator) a state of its controller, the first its
//                                                default: its clip's length and the methods its clip's events call on the
//                                                object's scripts
//     </component>                               (enabled="false" on a component that is a Behaviour: it starts off)
//     <object name="TabGroup">...</object>       a child, made in the order given, with its own parts and children
//                                                (active="false": the child starts hidden)
//   </prefab>
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml.Linq;

namespace UnityEngine
{
    internal static class PrefabDescription
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        // The description of the asset at the Resources path, or null.
        internal static XElement Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", "Prefab", path + ".xml");
            return File.Exists(file) ? XElement.Load(file) : null;
        }

        // Builds the placeholder prefab root as its description says.
        internal static void Build(GameObject root, XElement prefab)
        {
            // The script the path names is on the prefab itself, so that the description can point at it.
            if (root.placeholderComponent != null) root.GetComponent(root.placeholderComponent);
            List<Action> sets = new List<Action>();
            Build(root, prefab, root, sets);
            // References are set once the whole tree stands, so a path may name an object described further down.
            foreach (Action set in sets) set();
        }

        static void Build(GameObject go, XElement node, GameObject root, List<Action> sets)
        {
            foreach (XElement e in node.Elements())
            {
                if (e.Name == "object")
                {
                    GameObject child = go.transform.Find((string)e.Attribute("name")).gameObject;
                    if ((string)e.Attribute("active") == "false") child.SetActive(false);
                    Build(child, e, root, sets);
                    continue;
                }
                if (e.Name != "component") continue;
                string typeName = (string)e.Attribute("type");
                Type type = Host.FindComponentType(typeName);
                if (type == null) throw new InvalidOperationException("Prefab description of " + root.name + ": no part " + typeName);
                Component part = go.GetComponent(type);
                if ((string)e.Attribute("enabled") == "false") ((Behaviour)part).enabled = false;
                Animator animator = part as Animator;
                if (animator != null)
                    foreach (XElement st in e.Elements("state"))
                        animator.Describe((string)st.Attribute("name"), float.Parse((string)st.Attribute("length") ?? "1", CultureInfo.InvariantCulture),
                            ((string)st.Attribute("events") ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
                foreach (XElement s in e.Elements("set"))
                {
                    XElement set = s;
                    sets.Add(() => Set(part, set, root));
                }
            }
        }

        static void Set(Component part, XElement set, GameObject root)
        {
            string name = (string)set.Attribute("field");
            FieldInfo field = null;
            for (Type t = part.GetType(); t != null && field == null; t = t.BaseType)
                field = t.GetField(name, Flags | BindingFlags.DeclaredOnly);
            if (field == null) throw new InvalidOperationException("Prefab description of " + root.name + ": " + part.GetType().Name + " has no field " + name);
            Type ft = field.FieldType;
            string value = (string)set.Attribute("value");
            string refs = (string)set.Attribute("ref");
            string call = (string)set.Attribute("call");
            if (value != null)
                field.SetValue(part, ft.IsEnum ? Enum.Parse(ft, value) : ft == typeof(Vector2[]) ? Points(value) : Convert.ChangeType(value, ft, CultureInfo.InvariantCulture));
            else if (refs != null)
                field.SetValue(part, Refs(ft, refs.Split(','), root));
            else if (call != null)
            {
                IList list = (IList)field.GetValue(part);
                if (list == null) field.SetValue(part, list = (IList)Activator.CreateInstance(ft));
                int colon = call.LastIndexOf(':');
                GameObject target = Find(root, call.Substring(0, colon));
                string method = call.Substring(colon + 1);
                MonoBehaviour script = null;
                foreach (Component c in target.components)
                    if (c is MonoBehaviour && Messages.Find(c.GetType(), method, false) != null) { script = (MonoBehaviour)c; break; }
                if (script == null) throw new InvalidOperationException("Prefab description of " + root.name + ": no script with " + method + " at " + call);
                list.Add(Activator.CreateInstance(ft.GetGenericArguments()[0], script, method));
            }
        }

        static Vector2[] Points(string value)
        {
            string[] pairs = value.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            Vector2[] points = new Vector2[pairs.Length];
            for (int i = 0; i < pairs.Length; i++)
            {
                string[] xy = pairs[i].Split(',');
                points[i] = new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
            }
            return points;
        }

        // The object(s) at the paths, as the field holds them: one, an array or a list.
        static object Refs(Type ft, string[] paths, GameObject root)
        {
            bool isList = ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>);
            Type element = ft.IsArray ? ft.GetElementType() : isList ? ft.GetGenericArguments()[0] : ft;
            if (!ft.IsArray && !isList) return Ref(element, paths[0].Trim(), root);
            IList items = ft.IsArray ? (IList)Array.CreateInstance(element, paths.Length) : (IList)Activator.CreateInstance(ft);
            for (int i = 0; i < paths.Length; i++)
            {
                object item = Ref(element, paths[i].Trim(), root);
                if (ft.IsArray) items[i] = item;
                else items.Add(item);
            }
            return items;
        }

        static object Ref(Type element, string path, GameObject root)
        {
            GameObject go = Find(root, path);
            return element == typeof(GameObject) ? (object)go : go.GetComponent(element);
        }

        static GameObject Find(GameObject root, string path)
        {
            return path == "." || path.Length == 0 ? root : root.transform.Find(path).gameObject;
        }
    }
}
