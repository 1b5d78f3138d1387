// Stands for NGUI's UICamera: the component on a camera that sends the UI its input events.
// UICamera.list holds the UI cameras in the order they woke (mainCamera is the first one's
// camera, and currentCamera the camera that handles events). There is no pointer or touch input
// here, so hoveredObject, currentTouch and currentTouchID only change when code sets them.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public class MouseOrTouch
    {
        public Vector2 pos;
        public Vector2 delta;
        public GameObject current;
        public GameObject pressed;
        public GameObject dragged;
    }

    public static BetterList<UICamera> list = new BetterList<UICamera>();
    public static Camera currentCamera;
    public static GameObject hoveredObject;
    public static MouseOrTouch currentTouch = new MouseOrTouch();
    public static int currentTouchID = -1;

    public bool useMouse = true;
    public bool useTouch = true;
    public LayerMask eventReceiverMask = -1;

    public Camera cachedCamera
    {
        get { return GetComponent<Camera>(); }
    }

    public static Camera mainCamera
    {
        get { return list.size > 0 ? list[0].cachedCamera : null; }
    }

    private void Awake()
    {
        list.Add(this);
        if (currentCamera == null)
        {
            currentCamera = cachedCamera;
        }
    }

    private void OnDestroy()
    {
        list.Remove(this);
        if (currentCamera != null && currentCamera == cachedCamera)
        {
            currentCamera = list.size > 0 ? list[0].cachedCamera : null;
        }
    }
}
