// Stands for NGUI's UIPanel: the container that widgets are drawn in. It keeps its alpha, depth
// and clipping: baseClipRegion (centre x, y, size x, y), moved by clipOffset when its contents
// scroll, gives finalClipRegion; a panel that clips nothing covers the screen. IsVisible tells
// whether a point lies in it; GetLeft and GetBottom give the middle of its left and bottom edges.
using UnityEngine;

public class UIPanel : UIRect
{
    private float mAlpha = 1f;

    public int depth;
    public Vector2 clipOffset = Vector2.zero;
    public Vector4 baseClipRegion = Vector4.zero;

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    public Vector4 finalClipRegion
    {
        get
        {
            if (baseClipRegion.z <= 0f || baseClipRegion.w <= 0f)
            {
                return new Vector4(clipOffset.x, clipOffset.y, Screen.width, Screen.height);
            }
            return new Vector4(baseClipRegion.x + clipOffset.x, baseClipRegion.y + clipOffset.y, baseClipRegion.z, baseClipRegion.w);
        }
    }

    /// <summary>
    /// Whether a world position lies inside the clipped area.
    /// </summary>
    public bool IsVisible(Vector3 worldPos)
    {
        Vector3 local = cachedTransform.InverseTransformPoint(worldPos);
        Vector4 clip = finalClipRegion;
        return Mathf.Abs(local.x - clip.x) <= clip.z * 0.5f && Mathf.Abs(local.y - clip.y) <= clip.w * 0.5f;
    }

    public Vector2 GetLeft()
    {
        Vector4 clip = finalClipRegion;
        return new Vector2(clip.x - clip.z * 0.5f, clip.y);
    }

    public Vector2 GetBottom()
    {
        Vector4 clip = finalClipRegion;
        return new Vector2(clip.x, clip.y - clip.w * 0.5f);
    }
}
