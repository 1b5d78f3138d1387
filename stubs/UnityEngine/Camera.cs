// Stand-in for the Unity engine: Camera. Holds the view settings and maps between world, viewport and screen points; draws nothing.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        float aspectSet = -1f;

        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public float depth;
        public int cullingMask = -1;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
        public RenderTexture targetTexture;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);

        // The first enabled camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Host.SceneObjects())
                {
                    if (!go.activeInHierarchy || go.tag != "MainCamera") continue;
                    foreach (Component c in go.components)
                    {
                        Camera cam = c as Camera;
                        if (cam != null && cam.enabled) return cam;
                    }
                }
                return null;
            }
        }

        public float aspect
        {
            get
            {
                if (aspectSet > 0f) return aspectSet;
                Rect p = PixelRect;
                return p.height > 0f ? p.width / p.height : 1f;
            }
            set { aspectSet = value; }
        }

        Rect PixelRect
        {
            get
            {
                float w = targetTexture != null ? targetTexture.width : Screen.width;
                float h = targetTexture != null ? targetTexture.height : Screen.height;
                return new Rect(rect.x * w, rect.y * h, rect.width * w, rect.height * h);
            }
        }

        Matrix4x4 CameraToWorld { get { return Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one); } }

        public Matrix4x4 worldToCameraMatrix { get { return Matrix4x4.Scale(new Vector3(1f, 1f, -1f)) * CameraToWorld.inverse; } }

        public Matrix4x4 projectionMatrix
        {
            get
            {
                if (!orthographic) return Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane);
                float h = orthographicSize, w = orthographicSize * aspect;
                return Matrix4x4.Ortho(-w, w, -h, h, nearClipPlane, farClipPlane);
            }
        }

        // Half the height of the view at distance z in front of the camera.
        float HalfHeight(float z) { return orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f); }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 c = CameraToWorld.inverse.MultiplyPoint3x4(position);
            float hh = HalfHeight(c.z), hw = hh * aspect;
            if (hh == 0f) return new Vector3(0.5f, 0.5f, c.z);
            return new Vector3(c.x / hw * 0.5f + 0.5f, c.y / hh * 0.5f + 0.5f, c.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float hh = HalfHeight(position.z), hw = hh * aspect;
            return CameraToWorld.MultiplyPoint3x4(new Vector3((position.x * 2f - 1f) * hw, (position.y * 2f - 1f) * hh, position.z));
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            Rect p = PixelRect;
            return new Vector3(p.x + v.x * p.width, p.y + v.y * p.height, v.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Rect p = PixelRect;
            float x = p.width == 0f ? 0f : (position.x - p.x) / p.width, y = p.height == 0f ? 0f : (position.y - p.y) / p.height;
            Vector3 near = ViewportToWorldPoint(new Vector3(x, y, nearClipPlane));
            if (orthographic) return new Ray(near, transform.forward);
            return new Ray(near, ViewportToWorldPoint(new Vector3(x, y, farClipPlane)) - near);
        }

        // Nothing is drawn in this host: rendering has no output device.
        public void Render() { }

        /// <summary>
        /// Like Render, this draws nothing and ignores the shader and tag, whereas Unity renders
        /// this camera's view with the replacement shader.
        /// </summary>
        public void RenderWithShader(Shader shader, string replacementTag) { }
    }
}
