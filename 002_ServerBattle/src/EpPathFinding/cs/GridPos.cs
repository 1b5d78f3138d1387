using System;

namespace EpPathFinding.cs
{
    /// <summary>
    /// A cell position on a grid. Set changes it in place and returns it, so one GridPos can be
    /// reused for every probe.
    /// </summary>
    public struct GridPos : IEquatable<GridPos>
    {
        public int x;
        public int y;

        public GridPos(int iX, int iY)
        {
            x = iX;
            y = iY;
        }

        public GridPos Set(int iX, int iY)
        {
            x = iX;
            y = iY;
            return this;
        }

        public bool Equals(GridPos p)
        {
            return x == p.x && y == p.y;
        }

        public override bool Equals(object obj)
        {
            return obj is GridPos && Equals((GridPos)obj);
        }

        public override int GetHashCode()
        {
            return x ^ (y << 16);
        }

        public static bool operator ==(GridPos a, GridPos b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(GridPos a, GridPos b)
        {
            return !a.Equals(b);
        }

        public override string ToString()
        {
            return "(" + x + "," + y + ")";
        }
    }
}
