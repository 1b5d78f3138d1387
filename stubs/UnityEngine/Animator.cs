// Stand-in for the Unity engine: Animator. Keeps the state each layer plays and its time (a state's length is its clip's,
// the length its prefab description gives, or 1 s); no bones move. Where the prefab description gives its controller's
// states, the animator plays the default state each time it comes on (enabled on an active object), and a state that runs
// out while it plays sends its clip's events (named methods) to the object's scripts, as the engine's animation events do.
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
            public bool eventsSent;
        }

        // A state as the prefab description gives it: its clip's length and the methods its clip's events call.
        internal sealed class DescribedState
        {
            public float length;
            public string[] events;
        }

        // Each animator looks, from the frame after it is made, whether it plays described states.
        public Animator() { Host.nextFrame.Add(Tick); }

        readonly Dictionary<int, Layer> layers = new Dictionary<int, Layer>();
        // Not readonly: an instantiated copy shares its prefab's described states and default state.
        Dictionary<string, DescribedState> described;
        string defaultState;
        bool playing;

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
            l.eventsSent = false;
            // A state entered by the game while the animator is on is what it plays from then.
            if (isActiveAndEnabled) playing = true;
        }

        DescribedState Described(string state)
        {
            DescribedState d;
            return described != null && state != null && described.TryGetValue(state, out d) ? d : null;
        }

        // The description of a state of this animator's controller (PrefabDescription); the first is its default state.
        internal void Describe(string state, float length, string[] events)
        {
            if (described == null) described = new Dictionary<string, DescribedState>();
            if (defaultState == null) defaultState = state;
            described[state] = new DescribedState { length = length, events = events };
        }

        // Each frame while the animator is in the scene and its states are described: coming on, it plays the default
        // state from its start; a state of layer 0 that has run out sends its events, once.
        void Tick()
        {
            if (destroyed || described == null || gameObject == null || gameObject.isAsset) return;
            bool on = isActiveAndEnabled;
            if (on && !playing) Enter(0, defaultState, 0, 0f);
            playing = on;
            Layer l;
            if (on && layers.TryGetValue(0, out l) && !l.eventsSent && Described(l.state) != null
                && (Time.time - l.start) * speed + l.offset >= Length(l))
            {
                l.eventsSent = true;
                foreach (string method in Described(l.state).events) gameObject.SendMessage(method, SendMessageOptions.DontRequireReceiver);
            }
            Host.nextFrame.Add(Tick);
        }

        float Length(Layer l)
        {
            AnimationClip clip = runtimeAnimatorController != null && l.state != null ? runtimeAnimatorController.ClipOf(l.state) : null;
            if (clip != null && clip.length > 0f) return clip.length;
            DescribedState d = Described(l.state);
            return d != null && d.length > 0f ? d.length : 1f;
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

        // The stand-in's cross-fades end at once, so no layer is ever between two states, and there is no next state.
        public bool IsInTransition(int layerIndex) { return false; }
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }

        // Moves every layer on by deltaTime seconds (the engine's manual update).
        public void Update(float deltaTime)
        {
            foreach (Layer l in layers.Values) l.offset += deltaTime * speed;
        }
    }
}
