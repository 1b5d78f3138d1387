// Stands for NGUI's UIAnchor: keeps its object at a side or corner of the screen as seen by
// uiCamera (the centre by default).
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
    public enum Side
    {
        BottomLeft,
        Left,
        TopLeft,
        Top,
        TopRight,
        Right,
        BottomRight,
        Bottom,
        Center
    }

    public Camera uiCamera;
    public Side side = Side.Center;

    private void Update()
    {
        if (uiCamera == null)
        {
            return;
        }
        float x = side == Side.BottomLeft || side == Side.Left || side == Side.TopLeft ? 0f : (side == Side.TopRight || side == Side.Right || side == Side.BottomRight ? 1f : 0.5f);
        float y = side == Side.BottomLeft || side == Side.Bottom || side == Side.BottomRight ? 0f : (side == Side.TopLeft || side == Side.Top || side == Side.TopRight ? 1f : 0.5f);
        Vector3 world = uiCamera.ViewportToWorldPoint(new Vector3(x, y, 0f));
        transform.position = new Vector3(world.x, world.y, transform.position.z);
    }
}
