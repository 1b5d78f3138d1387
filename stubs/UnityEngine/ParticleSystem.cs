// Stand-in for the Unity engine: ParticleSystem, an emitter's settings (no particles are made in this host).
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        public float startSize { get; set; } = 1f;
        public float startSpeed { get; set; } = 5f;
        public float startRotation { get; set; }
    }
}
