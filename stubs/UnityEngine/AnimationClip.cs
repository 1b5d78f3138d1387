// Stand-in for the Unity engine: AnimationClip, a named animation of a given length (no curves are played).
namespace UnityEngine
{
    public sealed class AnimationClip : Object
    {
        public float length { get; set; }
    }
}
