// Stand-in for the Unity engine: Material, a shader with its property values (kept, not drawn).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<int, object> values = new Dictionary<int, object>();
        static readonly int colorId = Shader.PropertyToID("_Color");
        static readonly int mainTexId = Shader.PropertyToID("_MainTex");

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader != null ? shader.name : string.Empty;
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            renderQueue = source.renderQueue;
            foreach (KeyValuePair<int, object> p in source.values) values[p.Key] = p.Value;
        }

        public Shader shader { get; set; }
        public int renderQueue { get; set; } = 2000;

        public Color color { get { return GetColor(colorId); } set { SetColor(colorId, value); } }
        public Texture mainTexture { get { return GetTexture(mainTexId); } set { SetTexture(mainTexId, value); } }
        public Vector2 mainTextureOffset { get; set; }
        public Vector2 mainTextureScale { get; set; } = Vector2.one;

        T Get<T>(int id, T fallback)
        {
            object v;
            if (values.TryGetValue(id, out v) && v is T) return (T)v;
            if (Shader.globals.TryGetValue(id, out v) && v is T) return (T)v;
            return fallback;
        }

        public bool HasProperty(string propertyName) { return values.ContainsKey(Shader.PropertyToID(propertyName)); }
        public bool HasProperty(int nameID) { return values.ContainsKey(nameID); }

        public void SetFloat(string propertyName, float value) { values[Shader.PropertyToID(propertyName)] = value; }
        public void SetFloat(int nameID, float value) { values[nameID] = value; }
        public float GetFloat(string propertyName) { return Get(Shader.PropertyToID(propertyName), 0f); }
        public float GetFloat(int nameID) { return Get(nameID, 0f); }
        public void SetInt(string propertyName, int value) { SetFloat(propertyName, value); }
        public int GetInt(string propertyName) { return (int)GetFloat(propertyName); }
        public void SetColor(string propertyName, Color color) { values[Shader.PropertyToID(propertyName)] = color; }
        public void SetColor(int nameID, Color color) { values[nameID] = color; }
        public Color GetColor(string propertyName) { return Get(Shader.PropertyToID(propertyName), Color.white); }
        public Color GetColor(int nameID) { return Get(nameID, Color.white); }
        public void SetVector(string propertyName, Vector4 vector) { values[Shader.PropertyToID(propertyName)] = vector; }
        public void SetVector(int nameID, Vector4 vector) { values[nameID] = vector; }
        public Vector4 GetVector(string propertyName) { return Get(Shader.PropertyToID(propertyName), Vector4.zero); }
        public void SetTexture(string propertyName, Texture texture) { values[Shader.PropertyToID(propertyName)] = texture; }
        public void SetTexture(int nameID, Texture texture) { values[nameID] = texture; }
        public Texture GetTexture(string propertyName) { return Get<Texture>(Shader.PropertyToID(propertyName), null); }
        public Texture GetTexture(int nameID) { return Get<Texture>(nameID, null); }
        public void SetMatrix(string propertyName, Matrix4x4 matrix) { values[Shader.PropertyToID(propertyName)] = matrix; }
        public void SetMatrix(int nameID, Matrix4x4 matrix) { values[nameID] = matrix; }
        public Matrix4x4 GetMatrix(string propertyName) { return Get(Shader.PropertyToID(propertyName), Matrix4x4.identity); }
        public void SetTextureOffset(string propertyName, Vector2 offset) { values[Shader.PropertyToID(propertyName + "_ST_Offset")] = offset; }
        public Vector2 GetTextureOffset(string propertyName) { return Get(Shader.PropertyToID(propertyName + "_ST_Offset"), Vector2.zero); }
        public void CopyPropertiesFromMaterial(Material mat) { foreach (KeyValuePair<int, object> p in mat.values) values[p.Key] = p.Value; }
    }
}
