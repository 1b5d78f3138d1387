// Stand-in for the Unity engine: MeshCollider, a shape made from a mesh; Raycast tests the ray against its triangles.
namespace UnityEngine
{
    public sealed class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            if (!enabled || sharedMesh == null) return false;
            Vector3[] v = sharedMesh.vertices;
            int[] t = sharedMesh.triangles;
            float best = maxDistance;
            bool hit = false;
            for (int i = 0; i + 2 < t.Length; i += 3)
            {
                Vector3 a = transform.TransformPoint(v[t[i]]), b = transform.TransformPoint(v[t[i + 1]]), c = transform.TransformPoint(v[t[i + 2]]);
                Vector3 e1 = b - a, e2 = c - a;
                Vector3 p = Vector3.Cross(ray.direction, e2);
                float det = Vector3.Dot(e1, p);
                // Taking the absolute value of det lets a ray hit a triangle from either side in
                // this stub, while Unity's mesh colliders by default report no hits on back faces.
                if (Mathf.Abs(det) < 1e-8f) continue;
                Vector3 s = ray.origin - a;
                float u = Vector3.Dot(s, p) / det;
                if (u < 0f || u > 1f) continue;
                Vector3 q = Vector3.Cross(s, e1);
                float w = Vector3.Dot(ray.direction, q) / det;
                if (w < 0f || u + w > 1f) continue;
                float d = Vector3.Dot(e2, q) / det;
                if (d < 0f || d > best) continue;
                best = d;
                hit = true;
                hitInfo = new RaycastHit { point = ray.GetPoint(d), normal = Vector3.Cross(e1, e2).normalized, distance = d, collider = this };
            }
            return hit;
        }
    }
}
