/*
 * Clamps a float into the range 0 to 1.
 */
namespace Util
{
    public static class MATH
    {
        public static float Clamp01(float value)
        {
            if (value < 0f)
                return 0f;
            if (value > 1f)
                return 1f;
            // NaN fails both tests, so it is returned unchanged.
            return value;
        }
    }
}
