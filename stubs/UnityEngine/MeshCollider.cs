// Stand-in for the Unity engine: MeshCollider, a shape made from a mesh.
namespace UnityEngine
{
    public sealed class MeshCollider : Collider
    {
        public bool convex { get; set; }
    }
}
