// Stand-in for the Unity engine: AnimationState, one named clip of a legacy Animation.
namespace UnityEngine
{
    public sealed class AnimationState
    {
        internal AnimationState(AnimationClip clip, string name)
        {
            this.clip = clip;
            this.name = name;
        }

        public AnimationClip clip { get; private set; }
        public string name { get; private set; }
        public float length { get { return clip != null ? clip.length : 0f; } }
    }
}
