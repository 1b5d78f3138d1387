// Stand-in for the Unity engine: when an Animator stops animating off screen.
namespace UnityEngine
{
    public enum AnimatorCullingMode { AlwaysAnimate = 0, BasedOnRenderers = 1, CullCompletely = 2 }
}
