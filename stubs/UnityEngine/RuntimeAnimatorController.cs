// Stand-in for the Unity engine: RuntimeAnimatorController, the state machine asset of an Animator (known here by the clips of its states).
namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        // The clip that plays the state of this name, if the controller knows one.
        internal virtual AnimationClip ClipOf(string stateName) { return null; }
    }
}
