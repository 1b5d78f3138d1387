// Stand-in for the Unity engine: RectTransform, the transform of uGUI elements (this host's objects use plain Transforms).
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        internal RectTransform() { }
    }
}
