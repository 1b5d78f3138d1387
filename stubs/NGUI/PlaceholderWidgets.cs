// Stands for the widgets that NGUI prefabs (art that is not written) would hold. When a placeholder object is asked
// GetComponentsInChildren for a widget type, it first gets a blank child "<Kind>_<key>" (e.g. "Label_Description")
// carrying that widget for every key its game script can look up: the name-like string literals of the script's
// class, its game base classes and their nested (compiler-made) classes, read from the methods' IL (ldstr), and the
// numbered keys of a literal that the code joins a number to ("Tab" + i gives "Tab0".."Tab9").
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;

internal static class PlaceholderWidgets
{
    static readonly Dictionary<Type, List<string>> keysOf = new Dictionary<Type, List<string>>();

    // Called before an object's GetComponentsInChildren collects: fills the asked placeholder (keys of the nearest
    // game script on it or above it) and every placeholder below it that carries a game script (keys of its own).
    internal static void Fill(GameObject go, Type type)
    {
        if (!typeof(UIWidget).IsAssignableFrom(type) || type.IsAbstract) return;
        if (go.placeholder)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                List<Component> scripts = Scripts(t.gameObject);
                if (scripts.Count == 0) continue;
                FillOne(go, type, scripts);
                break;
            }
        }
        foreach (GameObject child in Below(go))
        {
            List<Component> scripts = Scripts(child);
            if (child.placeholder && scripts.Count > 0) FillOne(child, type, scripts);
        }
    }

    static void AddBelow(GameObject go, List<GameObject> list)
    {
        foreach (Transform c in go.transform.children)
        {
            list.Add(c.gameObject);
            AddBelow(c.gameObject, list);
        }
    }

    // The game's own scripts on the object (not the stand-ins' parts).
    static List<Component> Scripts(GameObject go)
    {
        List<Component> list = new List<Component>();
        foreach (Component c in go.components)
            if (c is MonoBehaviour && c.GetType().Assembly != typeof(PlaceholderWidgets).Assembly) list.Add(c);
        return list;
    }

    // A literal "Label_name" names the child itself (the code looks it up by its full name); a plain literal "name" is
    // a key, given to the child "<Kind>_name". Literals named for another kind ("Sprite_x" when labels are asked) are left.
    static void FillOne(GameObject go, Type type, List<Component> scripts)
    {
        HashSet<string> names = new HashSet<string>();
        HashSet<string> keys = new HashSet<string>();
        List<GameObject> tree = Below(go);
        tree.Add(go);
        foreach (GameObject g in tree)
            if (g.GetComponents(type).Length > 0)
            {
                names.Add(g.name);
                keys.Add(Key(g.name));
            }
        string kind = type.Name.StartsWith("UI") ? type.Name.Substring(2) : type.Name;
        foreach (Component script in scripts)
        {
            foreach (string literal in Keys(script.GetType()))
            {
                bool plain = literal.IndexOf('_') < 0;
                string name = plain ? kind + "_" + literal : literal;
                string key = Key(name);
                if (!name.StartsWith(kind + "_") || key.Length == 0 || (plain ? keys.Contains(key) : names.Contains(name))) continue;
                names.Add(name);
                keys.Add(key);
                Transform found = null;
                foreach (Transform c in go.transform.children)
                    if (c.name == name) { found = c; break; }
                if (found == null)
                {
                    GameObject child = new GameObject(name, go.isAsset);
                    child.placeholder = true;
                    child.layer = go.layer;
                    child.transform.SetParent(go.transform, false);
                    found = child.transform;
                }
                found.gameObject.AddComponent(type);
            }
        }
    }

    static List<GameObject> Below(GameObject go)
    {
        List<GameObject> list = new List<GameObject>();
        AddBelow(go, list);
        return list;
    }

    // The key UI.GetUIElement gives a widget: the part of its name after the first '_'.
    static string Key(string name)
    {
        string[] parts = name.Split('_');
        return parts.Length >= 2 ? parts[1] : string.Empty;
    }

    static List<string> Keys(Type script)
    {
        List<string> keys;
        if (keysOf.TryGetValue(script, out keys)) return keys;
        HashSet<string> set = new HashSet<string>();
        keys = new List<string>();
        for (Type t = script; t != null && t.Assembly == script.Assembly; t = t.BaseType)
            foreach (KeyValuePair<MethodBase, byte[]> body in ILReader.Bodies(t))
                AddLiterals(body.Key, body.Value, set, keys);
        keysOf[script] = keys;
        return keys;
    }

    // The operands of the method's ldstr instructions; a literal that a number is joined to ("Tab" + i) stands for the
    // numbered keys the prefab holds ("Tab0".."Tab9").
    static void AddLiterals(MethodBase m, byte[] il, HashSet<string> set, List<string> keys)
    {
        List<KeyValuePair<OpCode, int>> code = new List<KeyValuePair<OpCode, int>>(ILReader.Instructions(il));
        for (int i = 0; i < code.Count; i++)
        {
            if (code[i].Key.Value != OpCodes.Ldstr.Value) continue;
            string s = m.Module.ResolveString(BitConverter.ToInt32(il, code[i].Value));
            if (NameLike(s) && set.Add(s)) keys.Add(s);
            if (!NumberJoined(m, il, code, i)) continue;
            for (int n = 0; n < Numbered; n++)
                if (NameLike(s + n) && set.Add(s + n)) keys.Add(s + n);
        }
    }

    const int Numbered = 10;

    // A number made text (ToString of a number, or a boxed number) within the next instructions, then joined (String.Concat).
    static bool NumberJoined(MethodBase m, byte[] il, List<KeyValuePair<OpCode, int>> code, int at)
    {
        bool number = false;
        for (int i = at + 1; i < code.Count && i <= at + 8; i++)
        {
            OpCode op = code[i].Key;
            if (op.OperandType != OperandType.InlineMethod && op.OperandType != OperandType.InlineType) continue;
            MemberInfo member = ILReader.Member(m, il, code[i].Value);
            Type type = member as Type;
            MethodInfo method = member as MethodInfo;
            if (type != null) number |= op.Value == OpCodes.Box.Value && IsNumber(type);
            else if (method != null && method.Name == "ToString") number |= IsNumber(method.DeclaringType);
            else if (method != null && method.DeclaringType == typeof(string) && method.Name == "Concat") return number;
            else if (method != null) return false;
        }
        return false;
    }

    static bool IsNumber(Type t)
    {
        return t.IsPrimitive && t != typeof(bool) && t != typeof(char);
    }

    // A name a widget can bear: letters, digits, '_', and the '+'/'-' of buttons such as "Btn+".
    static bool NameLike(string s)
    {
        bool letter = false;
        foreach (char c in s)
        {
            if (!char.IsLetterOrDigit(c) && c != '_' && c != '+' && c != '-') return false;
            letter |= char.IsLetterOrDigit(c);
        }
        return letter;
    }
}
