/*
 * Holds a grid's inclusive bounds in four public fields. StaticGrid sets them to 0..width-1 and
 * 0..height-1. The copy constructor takes another rect's four values one by one.
 */
namespace EpPathFinding.cs
{
    /// <summary>
    /// The bounds of a grid, both corners inclusive.
    /// </summary>
    public class GridRect
    {
        public int minX;
        public int minY;
        public int maxX;
        public int maxY;

        public GridRect()
        {
        }

        public GridRect(int iMinX, int iMinY, int iMaxX, int iMaxY)
        {
            minX = iMinX;
            minY = iMinY;
            maxX = iMaxX;
            maxY = iMaxY;
        }

        public GridRect(GridRect b)
        {
            minX = b.minX;
            minY = b.minY;
            maxX = b.maxX;
            maxY = b.maxY;
        }
    }
}
