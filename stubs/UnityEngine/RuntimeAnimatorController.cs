// Stand-in for the Unity engine: RuntimeAnimatorController, the state machine asset of an Animator (known here by its clips).
namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        public virtual AnimationClip[] animationClips { get { return new AnimationClip[0]; } }

        // The clip that plays the state of this name, if the controller knows one.
        internal virtual AnimationClip ClipOf(string stateName) { return null; }
    }
}
