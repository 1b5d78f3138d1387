// Stand-in for the Unity engine: AnimationEvent, a call to a script method at a time of a clip.
namespace UnityEngine
{
    public sealed class AnimationEvent
    {
        public string functionName = string.Empty;
        public float time;
        public int intParameter;
        public float floatParameter;
        public string stringParameter = string.Empty;
        public Object objectReferenceParameter;
        public SendMessageOptions messageOptions;
    }
}
