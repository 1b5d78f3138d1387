// Stand-in for the Unity engine: Material, a shader with its property values (kept, not drawn).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Stores set values by property ID but has no getters, unlike Unity's Material, which has
    /// GetFloat and the like.
    /// </summary>
    public class Material : Object
    {
        readonly Dictionary<int, object> values = new Dictionary<int, object>();

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader != null ? shader.name : string.Empty;
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            foreach (KeyValuePair<int, object> p in source.values) values[p.Key] = p.Value;
        }

        public Shader shader { get; set; }

        public void SetFloat(string propertyName, float value) { values[Shader.PropertyToID(propertyName)] = value; }
        public void SetVector(string propertyName, Vector4 vector) { values[Shader.PropertyToID(propertyName)] = vector; }
        public void SetMatrix(string propertyName, Matrix4x4 matrix) { values[Shader.PropertyToID(propertyName)] = matrix; }
        public void SetMatrix(int nameID, Matrix4x4 matrix) { values[nameID] = matrix; }
        public void SetTextureOffset(string propertyName, Vector2 offset) { values[Shader.PropertyToID(propertyName + "_Offset")] = offset; }
    }
}
