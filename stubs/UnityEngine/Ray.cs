// Stand-in for the Unity engine: Ray, an origin and a direction.
namespace UnityEngine
{
    public struct Ray
    {
        Vector3 o, d;

        public Ray(Vector3 origin, Vector3 direction) { o = origin; d = direction.normalized; }

        public Vector3 origin { get { return o; } set { o = value; } }
        public Vector3 direction { get { return d; } set { d = value.normalized; } }

        public Vector3 GetPoint(float distance) { return o + d * distance; }

        public override string ToString() { return "Origin: " + o + ", Dir: " + d; }
    }
}
