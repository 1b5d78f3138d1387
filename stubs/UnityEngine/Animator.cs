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
            public int fullHash;
            public float start;
            public float offset;
        }

        readonly Dictionary<int, Layer> layers = new Dictionary<int, Layer>();

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1f;
        public bool applyRootMotion { get; set; }

        // CRC-32 of the name, the hash the engine gives to state names.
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

        Layer Get(int layer)
        {
            Layer l;
            if (!layers.TryGetValue(layer, out l)) layers[layer] = l = new Layer { start = Time.time };
            return l;
        }

        // Enters a state named by its name, or by its hash (a state entered before by name keeps its name).
        void Enter(int layer, string state, int hash, float normalizedTime)
        {
            if (layer < 0) layer = 0;
            Layer l = Get(layer);
            if (state == null)
                foreach (Layer other in layers.Values)
                    if (other.fullHash == hash && other.state != null) state = other.state;
            l.state = state;
            l.fullHash = state != null ? StringToHash((layer == 0 ? "Base Layer" : "Layer " + layer) + "." + state) : hash;
            l.start = Time.time;
            l.offset = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime * Length(l);
        }

        float Length(Layer l)
        {
            AnimationClip clip = runtimeAnimatorController != null && l.state != null ? runtimeAnimatorController.ClipOf(l.state) : null;
            return clip != null && clip.length > 0f ? clip.length : 1f;
        }

        public void Play(int stateNameHash, int layer, float normalizedTime) { Enter(layer, null, stateNameHash, normalizedTime); }

        public void CrossFade(string stateName, float transitionDuration) { Enter(-1, stateName, 0, float.NegativeInfinity); }
        public void CrossFade(string stateName, float transitionDuration, int layer) { Enter(layer, stateName, 0, float.NegativeInfinity); }
        public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime) { Enter(layer, stateName, 0, normalizedTime); }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            Layer l = Get(layerIndex);
            float len = Length(l);
            AnimatorStateInfo info = new AnimatorStateInfo();
            info.fullHash = l.fullHash;
            info.len = len;
            info.normTime = ((Time.time - l.start) * speed + l.offset) / len;
            return info;
        }

        // Moves every layer on by deltaTime seconds (the engine's manual update).
        public void Update(float deltaTime)
        {
            foreach (Layer l in layers.Values) l.offset += deltaTime * speed;
        }
    }
}
