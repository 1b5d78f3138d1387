// Stand-in for the Unity engine: AnimationEvent, a call to a script method at a time of a clip (the game only holds one).
namespace UnityEngine
{
    public sealed class AnimationEvent
    {
    }
}
