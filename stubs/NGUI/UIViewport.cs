// Stands for NGUI's UIViewport: fits a camera's view rectangle to the screen area between two UI
// corners (topLeft, bottomRight) as seen by sourceCamera; each frame it sets its camera's rect.
using UnityEngine;

public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;

    private void LateUpdate()
    {
        Camera cam = GetComponent<Camera>();
        if (cam == null || sourceCamera == null || topLeft == null || bottomRight == null)
        {
            return;
        }
        Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
        Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);
        cam.rect = new Rect(tl.x / Screen.width, br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
    }
}
