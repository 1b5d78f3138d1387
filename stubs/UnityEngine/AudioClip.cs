// Stand-in for the Unity engine: AudioClip, a sound asset (its length; no samples are loaded).
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; set; }
        public int channels { get; set; } = 1;
        public int frequency { get; set; } = 44100;
        public int samples { get { return (int)(length * frequency); } }
    }
}
