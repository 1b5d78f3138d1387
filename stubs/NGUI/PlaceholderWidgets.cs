// Stands for the widgets that NGUI prefabs (art that is not written) would hold. When a placeholder object is asked
// GetComponentsInChildren for a widget type, it first gets a blank child "<Kind>_<key>" (e.g. "Label_Description")
// carrying that widget for every key its game script can look up: the name-like string literals of the script's
// class, its game base classes and their nested (compiler-made) classes, read from the methods' IL (ldstr).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;

internal static class PlaceholderWidgets
{
    const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    static readonly Dictionary<Type, List<string>> keysOf = new Dictionary<Type, List<string>>();
    static Dictionary<short, OpCode> opCodes;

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
            AddLiterals(t, set, keys);
        keysOf[script] = keys;
        return keys;
    }

    static void AddLiterals(Type t, HashSet<string> set, List<string> keys)
    {
        List<MethodBase> methods = new List<MethodBase>(t.GetMethods(Flags));
        methods.AddRange(t.GetConstructors(Flags));
        foreach (MethodBase m in methods)
        {
            MethodBody body = m.GetMethodBody();
            if (body == null) continue;
            foreach (string s in Strings(t.Module, body.GetILAsByteArray()))
                if (NameLike(s) && set.Add(s)) keys.Add(s);
        }
        foreach (Type nested in t.GetNestedTypes(BindingFlags.Public | BindingFlags.NonPublic))
            AddLiterals(nested, set, keys);
    }

    // The operands of the ldstr (0x72) instructions of a method body, walking the IL one instruction at a time.
    static IEnumerable<string> Strings(Module module, byte[] il)
    {
        if (opCodes == null)
        {
            opCodes = new Dictionary<short, OpCode>();
            foreach (FieldInfo f in typeof(OpCodes).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                OpCode op = (OpCode)f.GetValue(null);
                opCodes[op.Value] = op;
            }
        }
        int i = 0;
        while (i < il.Length)
        {
            short value = il[i] == 0xFE && i + 1 < il.Length ? (short)(0xFE00 | il[i + 1]) : il[i];
            OpCode op;
            if (!opCodes.TryGetValue(value, out op)) yield break;
            i += op.Size;
            if (op.Value == OpCodes.Ldstr.Value) yield return module.ResolveString(BitConverter.ToInt32(il, i));
            switch (op.OperandType)
            {
                case OperandType.InlineNone: break;
                case OperandType.ShortInlineBrTarget:
                case OperandType.ShortInlineI:
                case OperandType.ShortInlineVar: i += 1; break;
                case OperandType.InlineVar: i += 2; break;
                case OperandType.InlineI8:
                case OperandType.InlineR: i += 8; break;
                case OperandType.InlineSwitch: i += 4 + 4 * BitConverter.ToInt32(il, i); break;
                default: i += 4; break;
            }
        }
    }

    static bool NameLike(string s)
    {
        if (s.Length == 0) return false;
        foreach (char c in s)
            if (!char.IsLetterOrDigit(c) && c != '_') return false;
        return true;
    }
}
