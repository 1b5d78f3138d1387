// Stand-in for the Unity engine: MeshRenderer, a Renderer of a mesh.
namespace UnityEngine
{
    public sealed class MeshRenderer : Renderer
    {
    }
}
