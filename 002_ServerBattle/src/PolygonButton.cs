using UnityEngine;

/// <summary>
/// A map region that takes clicks inside an outline rather than a box: points is the outline in
/// the button's local space (set on the prefab). CheckClick tells whether a ray from the camera
/// meets the button's plane inside the outline.
/// </summary>
public class PolygonButton : MonoBehaviour
{
    public Vector2[] points = new Vector2[0];

    public bool CheckClick(Ray ray)
    {
        if (!gameObject.activeInHierarchy || points.Length < 3 || ray.direction.z == 0f)
            return false;

        // Where the ray crosses the plane z = the button's z, in the button's local space.
        float t = (transform.position.z - ray.origin.z) / ray.direction.z;
        if (t < 0f)
            return false;
        Vector3 hit = transform.InverseTransformPoint(ray.origin + ray.direction * t);

        // Even-odd rule: the point is inside when a line to its right crosses the outline an odd
        // number of times.
        bool inside = false;
        for (int i = 0, j = points.Length - 1; i < points.Length; j = i++)
        {
            Vector2 a = points[i];
            Vector2 b = points[j];
            if ((a.y > hit.y) != (b.y > hit.y) && hit.x < (b.x - a.x) * (hit.y - a.y) / (b.y - a.y) + a.x)
                inside = !inside;
        }
        return inside;
    }
}
