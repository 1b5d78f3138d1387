// Stand-in for the Unity engine: AudioClip, a sound asset (its length; no samples are loaded).
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; set; }
    }
}
