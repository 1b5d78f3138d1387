// Stand-in for the Unity engine: BoxCollider, a box shape (the UI's hit areas).
namespace UnityEngine
{
    public sealed class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }
}
