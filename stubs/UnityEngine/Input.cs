// Stand-in for the Unity engine: Input. This host has no mouse, keyboard or touch screen: nothing is pressed and no
// finger touches, but where the host's screen is touched (the Launcher's typed tap, through Touched): as Unity turns a
// touch into the mouse's, for that touch's frame the left button is down at the touched screen point.
using System;

namespace UnityEngine
{
    public static class Input
    {
        static Vector3 touchPoint = Vector3.zero;
        static int touchFrame = -1;

        public static Vector3 mousePosition { get { return touchPoint; } }
        public static int touchCount { get { return 0; } }

        public static bool GetMouseButton(int button) { return button == 0 && Time.frameCount == touchFrame; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && Time.frameCount == touchFrame; }
        public static bool GetMouseButtonUp(int button) { return false; }
        public static float GetAxis(string axisName) { return 0f; }

        public static Touch GetTouch(int index)
        {
            throw new ArgumentException("Index out of bounds.");
        }

        /// <summary>The host's screen is touched at a screen point: the next frame is the touch's.</summary>
        public static void Touched(Vector3 screenPoint)
        {
            touchPoint = screenPoint;
            touchFrame = Time.frameCount + 1;
        }
    }
}
