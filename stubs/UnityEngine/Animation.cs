// Stand-in for the Unity engine: Animation, the legacy player of named clips (keeps which clip plays and since when; no bones move).
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Animation : Behaviour
    {
        readonly List<AnimationState> states = new List<AnimationState>();
        AnimationState current;
        float startTime;

        public AnimationClip clip { get; set; }

        public AnimationState this[string name]
        {
            get
            {
                foreach (AnimationState s in states)
                    if (s.name == name) return s;
                return null;
            }
        }

        // A clip plays for its length.
        public bool isPlaying { get { return current != null && Time.time - startTime < current.length; } }

        public void AddClip(AnimationClip clip, string newName)
        {
            AnimationState s = this[newName];
            if (s != null) states.Remove(s);
            states.Add(new AnimationState(clip, newName));
        }

        // Plays the default clip.
        public bool Play()
        {
            if (clip == null) return false;
            if (this[clip.name] == null) AddClip(clip, clip.name);
            return Play(clip.name);
        }

        public bool Play(string animation)
        {
            AnimationState s = this[animation];
            if (s == null) return false;
            current = s;
            startTime = Time.time;
            return true;
        }

        public void CrossFade(string animation, float fadeLength) { Play(animation); }
    }
}
