// Stand-in for the Unity engine: Collider, the base of physics shapes (state only; no physics runs).
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }
}
