// Stand-in for the Unity engine: Animator. Keeps the state each layer plays and its time (a state's length is its clip's, or 1 s with no clip); no bones move.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public sealed class Animator : Behaviour
    {
        sealed class Layer
        {
            public string state;
            public int fullHash, shortHash;
            public float start;
            public float offset;
        }

        readonly Dictionary<int, Layer> layers = new Dictionary<int, Layer>();
        readonly Dictionary<int, float> floats = new Dictionary<int, float>();
        readonly Dictionary<int, int> ints = new Dictionary<int, int>();
        readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1f;
        public bool applyRootMotion { get; set; }
        public AnimatorCullingMode cullingMode { get; set; }
        public int layerCount { get { return System.Math.Max(1, layers.Count); } }

        // CRC-32 of the name, the hash the engine gives to state and parameter names.
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in Encoding.UTF8.GetBytes(name ?? string.Empty))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            return (int)~crc;
        }

        static string LayerName(int layer) { return layer == 0 ? "Base Layer" : "Layer " + layer; }

        Layer Get(int layer)
        {
            if (layer < 0) layer = 0;
            Layer l;
            if (!layers.TryGetValue(layer, out l)) layers[layer] = l = new Layer { start = Time.time };
            return l;
        }

        void Enter(Layer l, int layer, string state, int hash, float normalizedTime)
        {
            if (state != null)
            {
                l.state = state;
                l.shortHash = StringToHash(state);
                l.fullHash = StringToHash(LayerName(layer) + "." + state);
            }
            else
            {
                string known = null;
                foreach (Layer other in layers.Values)
                    if (other.fullHash == hash || other.shortHash == hash) known = other.state;
                l.state = known;
                l.fullHash = l.shortHash = hash;
                if (known != null)
                {
                    l.shortHash = StringToHash(known);
                    l.fullHash = StringToHash(LayerName(layer) + "." + known);
                }
            }
            l.start = Time.time;
            l.offset = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime * Length(l);
        }

        float Length(Layer l)
        {
            AnimationClip clip = runtimeAnimatorController != null && l.state != null ? runtimeAnimatorController.ClipOf(l.state) : null;
            return clip != null && clip.length > 0f ? clip.length : 1f;
        }

        public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
        public void Play(string stateName, int layer) { Play(stateName, layer, float.NegativeInfinity); }
        public void Play(string stateName, int layer, float normalizedTime) { Enter(Get(layer), layer < 0 ? 0 : layer, stateName, 0, normalizedTime); }
        public void Play(int stateNameHash) { Play(stateNameHash, -1, float.NegativeInfinity); }
        public void Play(int stateNameHash, int layer) { Play(stateNameHash, layer, float.NegativeInfinity); }
        public void Play(int stateNameHash, int layer, float normalizedTime) { Enter(Get(layer), layer < 0 ? 0 : layer, null, stateNameHash, normalizedTime); }

        public void CrossFade(string stateName, float transitionDuration) { Play(stateName, -1, float.NegativeInfinity); }
        public void CrossFade(string stateName, float transitionDuration, int layer) { Play(stateName, layer, float.NegativeInfinity); }
        public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime) { Play(stateName, layer, normalizedTime); }
        public void CrossFade(int stateNameHash, float transitionDuration) { Play(stateNameHash, -1, float.NegativeInfinity); }
        public void CrossFade(int stateNameHash, float transitionDuration, int layer) { Play(stateNameHash, layer, float.NegativeInfinity); }
        public void CrossFade(int stateNameHash, float transitionDuration, int layer, float normalizedTime) { Play(stateNameHash, layer, normalizedTime); }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            Layer l = Get(layerIndex);
            float len = Length(l);
            AnimatorStateInfo info = new AnimatorStateInfo();
            info.fullHash = l.fullHash;
            info.shortHash = l.shortHash;
            info.len = len;
            info.normTime = ((Time.time - l.start) * speed + l.offset) / len;
            return info;
        }

        // Moves every layer on by deltaTime seconds (the engine's manual update).
        public void Update(float deltaTime)
        {
            foreach (Layer l in layers.Values) l.offset += deltaTime * speed;
        }

        public void Rebind()
        {
            layers.Clear();
        }

        public void SetFloat(string name, float value) { floats[StringToHash(name)] = value; }
        public void SetFloat(int id, float value) { floats[id] = value; }
        public float GetFloat(string name) { float v; floats.TryGetValue(StringToHash(name), out v); return v; }
        public void SetInteger(string name, int value) { ints[StringToHash(name)] = value; }
        public int GetInteger(string name) { int v; ints.TryGetValue(StringToHash(name), out v); return v; }
        public void SetBool(string name, bool value) { bools[StringToHash(name)] = value; }
        public bool GetBool(string name) { bool v; bools.TryGetValue(StringToHash(name), out v); return v; }
        public void SetTrigger(string name) { bools[StringToHash(name)] = true; }
        public void ResetTrigger(string name) { bools.Remove(StringToHash(name)); }
    }
}
