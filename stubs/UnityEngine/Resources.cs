// Stand-in for the Unity engine: Resources. Files under <AppContext.BaseDirectory>/Resources/ load as TextAsset;
// a path with no file (art, prefabs) loads as a blank placeholder asset that carries the script its last path segment names
// and what its description under Resources/Prefab/ adds (PrefabDescription).
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            path = path.Replace('\\', '/').Trim('/');
            string key = path + "|" + systemTypeInstance.FullName;
            Object found;
            if (cache.TryGetValue(key, out found) && found != null) return found;
            found = Create(path, systemTypeInstance);
            cache[key] = found;
            return found;
        }

        static Object Create(string path, Type type)
        {
            string file = FindFile(path);
            if (file != null && type.IsAssignableFrom(typeof(TextAsset)))
                return new TextAsset(Path.GetFileNameWithoutExtension(file), File.ReadAllBytes(file));
            return Blank(path.Substring(path.LastIndexOf('/') + 1), type, path);
        }

        // The blank asset of a name that has no file: a placeholder prefab (built as its description under Resources/Prefab/
        // says, if the path has one), a blank material where the description says the asset is one, or an empty asset
        // of the asked type (no text).
        internal static Object Blank(string name, Type type, string path = null)
        {
            if (type == typeof(TextAsset)) return null;
            XElement art = path == null ? null : PrefabDescription.Load(path);
            if (art != null && art.Name == "material" && type.IsAssignableFrom(typeof(Material))) type = typeof(Material);
            if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = Placeholder(name);
                if (art != null) PrefabDescription.Build(go, art);
                if (typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
                return go;
            }
            Object asset;
            if (type.IsAssignableFrom(typeof(Texture2D))) asset = new Texture2D(1, 1);
            else if (type == typeof(Material)) asset = new Material(Shader.Find("Diffuse"));
            else if (type == typeof(Shader)) return Shader.Find(name);
            else if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null) return null;
            else asset = (Object)Activator.CreateInstance(type);
            asset.name = name;
            return asset;
        }

        // A blank prefab asset: it answers Find and GetComponent with blank parts, and its instances carry the script named by its name.
        internal static GameObject Placeholder(string name)
        {
            GameObject go = new GameObject(name, true);
            go.placeholder = true;
            Type t = Host.FindComponentType(name);
            if (t != null && typeof(MonoBehaviour).IsAssignableFrom(t)) go.placeholderComponent = t;
            return go;
        }

        static string FindFile(string path)
        {
            string dir = Path.GetDirectoryName(Path.Combine(Root, path));
            string name = Path.GetFileName(path);
            if (!Directory.Exists(dir)) return null;
            foreach (string f in Directory.GetFiles(dir))
                if (Path.GetFileNameWithoutExtension(f) == name) return f;
            return null;
        }

        // Every file of the folder (and its subfolders) at path, or the one file at path; nothing if neither is there.
        public static Object[] LoadAll(string path)
        {
            List<Object> list = new List<Object>();
            path = (path ?? string.Empty).Replace('\\', '/').Trim('/');
            string dir = Path.Combine(Root, path);
            if (Directory.Exists(dir))
            {
                string[] files = Directory.GetFiles(dir, "*", SearchOption.AllDirectories);
                Array.Sort(files, StringComparer.Ordinal);
                foreach (string f in files)
                {
                    string rel = Path.GetRelativePath(Root, f).Replace('\\', '/');
                    rel = rel.Substring(0, rel.Length - Path.GetExtension(rel).Length);
                    list.Add(Load(rel, typeof(TextAsset)));
                }
            }
            else
            {
                Object one = Load(path, typeof(TextAsset));
                if (one != null) list.Add(one);
            }
            return list.ToArray();
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            ClearCache();
            AsyncOperation op = new AsyncOperation();
            op.Complete();
            return op;
        }

        internal static void ClearCache() { cache.Clear(); }
    }
}
