namespace Util
{
    /// <summary>
    /// Random numbers of the battle server: Range includes both ends.
    /// </summary>
    public static class RAND
    {
        private static System.Random m_random = new System.Random();

        public static int Range(int min, int max)
        {
            return m_random.Next(min, max + 1);
        }

        public static float RangeFloat(float min, float max)
        {
            return min + (float)m_random.NextDouble() * (max - min);
        }
    }
}
