// Stand-in for the Unity engine: AnimationState, one clip of a legacy Animation and its play time.
namespace UnityEngine
{
    public sealed class AnimationState
    {
        internal bool playing;
        internal float startTime;

        internal AnimationState(AnimationClip clip, string name)
        {
            this.clip = clip;
            this.name = name;
            wrapMode = clip != null ? clip.wrapMode : WrapMode.Default;
        }

        public AnimationClip clip { get; private set; }
        public string name { get; set; }
        public float speed { get; set; } = 1f;
        public WrapMode wrapMode { get; set; }
        public bool enabled { get { return playing; } set { playing = value; } }
        public float length { get { return clip != null ? clip.length : 0f; } }

        public float time
        {
            get { return (Time.time - startTime) * speed; }
            set { startTime = Time.time - (speed == 0f ? 0f : value / speed); }
        }

        public float normalizedTime
        {
            get { return length > 0f ? time / length : 0f; }
            set { time = value * length; }
        }

        internal bool Running
        {
            get
            {
                if (!playing) return false;
                if (wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || wrapMode == WrapMode.ClampForever) return true;
                return time < length;
            }
        }
    }
}
