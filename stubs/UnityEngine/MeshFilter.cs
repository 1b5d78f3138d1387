// Stand-in for the Unity engine: MeshFilter, the component that holds a model's mesh (no meshes are loaded in this host).
namespace UnityEngine
{
    public sealed class MeshFilter : Component
    {
    }
}
