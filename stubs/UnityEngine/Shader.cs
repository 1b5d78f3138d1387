// Stand-in for the Unity engine: Shader, known by name; property ids and global values are kept here.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        static readonly Dictionary<int, object> globals = new Dictionary<int, object>();

        Shader(string name) { this.name = name; }

        public static Shader Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            Shader s;
            // Any non-empty name makes a shader here; Unity returns null for a shader it cannot
            // find.
            if (!shaders.TryGetValue(name, out s)) shaders[name] = s = new Shader(name);
            return s;
        }

        public static int PropertyToID(string name)
        {
            int id;
            if (!ids.TryGetValue(name, out id)) ids[name] = id = ids.Count + 1;
            return id;
        }

        public static void SetGlobalFloat(string propertyName, float value) { globals[PropertyToID(propertyName)] = value; }
        public static void SetGlobalTexture(string propertyName, Texture tex) { globals[PropertyToID(propertyName)] = tex; }
    }
}
