// Stand-in for the Unity engine: Mathf, float maths.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Wraps System.Math in floats for the subset of Unity's Mathf members used here. Rounding goes
    /// to even at .5, as in Unity, so RoundToInt(2.5f) is 2.
    /// </summary>
    public static class Mathf
    {
        public const float PI = 3.14159274f;
        public const float Deg2Rad = 0.0174532924f;
        public const float Rad2Deg = 57.29578f;

        public static float Tan(float f) { return (float)Math.Tan(f); }
        public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
        public static float Exp(float power) { return (float)Math.Exp(power); }
        public static float Abs(float f) { return Math.Abs(f); }
        public static int Abs(int value) { return Math.Abs(value); }
        public static float Min(float a, float b) { return a < b ? a : b; }
        public static int Min(int a, int b) { return a < b ? a : b; }
        public static float Max(float a, float b) { return a > b ? a : b; }
        public static int Max(int a, int b) { return a > b ? a : b; }

        // The largest of the values (0 for none).
        public static int Max(params int[] values)
        {
            int m = values.Length > 0 ? values[0] : 0;
            foreach (int v in values) if (v > m) m = v;
            return m;
        }

        public static float Round(float f) { return (float)Math.Round(f, MidpointRounding.ToEven); }
        public static int RoundToInt(float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }
        public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }

        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
        public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }
        public static float Clamp01(float value) { return value < 0f ? 0f : value > 1f ? 1f : value; }

        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }

        // Lerps along the shorter way round the circle.
        public static float LerpAngle(float a, float b, float t)
        {
            float d = (b - a) % 360f;
            if (d < 0f) d += 360f;
            if (d > 180f) d -= 360f;
            return a + d * Clamp01(t);
        }
    }
}
