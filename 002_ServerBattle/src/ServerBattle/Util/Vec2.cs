using System;

namespace Util
{
    /// <summary>
    /// A point or direction on the 2D map plane: x is world X, y is world Z.
    /// </summary>
    public class Vec2
    {
        public float x;
        public float y;

        public Vec2()
        {
        }

        public Vec2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public float X
        {
            get { return x; }
            set { x = value; }
        }

        public float Y
        {
            get { return y; }
            set { y = value; }
        }

        public static Vec2 zero
        {
            get { return new Vec2(0, 0); }
        }

        public static Vec2 up
        {
            get { return new Vec2(0, 1); }
        }

        public static float GetRangePower(Vec2 a, Vec2 b)
        {
            float dx = a.x - b.x;
            float dy = a.y - b.y;
            return dx * dx + dy * dy;
        }

        public static double GetRange(Vec2 a, Vec2 b)
        {
            return Math.Sqrt(GetRangePower(a, b));
        }

        public float GetRangePower(Vec2 other)
        {
            return GetRangePower(this, other);
        }

        public double GetRange(Vec2 other)
        {
            return GetRange(this, other);
        }

        /// <summary>
        /// Angle in radians of position seen from pivot, measured from the +y axis (sin gives x,
        /// cos gives y).
        /// </summary>
        public static double GetRadian(Vec2 position, Vec2 pivot)
        {
            return Math.Atan2(position.x - pivot.x, position.y - pivot.y);
        }

        /// <summary> Whether this point lies within rangeX and rangeY of center on each axis. </summary>
        public bool IsInSquareRange(Vec2 center, float rangeX, float rangeY)
        {
            return Math.Abs(x - center.x) <= rangeX && Math.Abs(y - center.y) <= rangeY;
        }

        /// <summary> The unit direction from this point toward (x, y); zero when they coincide. </summary>
        public Vec2 GetAngle(float x, float y)
        {
            Vec2 direction = new Vec2(x - this.x, y - this.y);
            double length = Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
            if (length == 0)
            {
                return direction;
            }
            return direction.Change(1 / length);
        }

        /// <summary> Scaled by scale. </summary>
        public Vec2 Change(double scale)
        {
            return new Vec2((float)(x * scale), (float)(y * scale));
        }

        /// <summary> Turned by the given radians, counter-clockwise. </summary>
        public Vec2 Rotate(double radian)
        {
            double cos = Math.Cos(radian);
            double sin = Math.Sin(radian);
            return new Vec2((float)(x * cos - y * sin), (float)(x * sin + y * cos));
        }

        public static Vec2 operator +(Vec2 a, Vec2 b)
        {
            return new Vec2(a.x + b.x, a.y + b.y);
        }

        public static Vec2 operator -(Vec2 a, Vec2 b)
        {
            return new Vec2(a.x - b.x, a.y - b.y);
        }

        public static Vec2 operator *(Vec2 a, float f)
        {
            return new Vec2(a.x * f, a.y * f);
        }

        public static Vec2 operator /(Vec2 a, float f)
        {
            return new Vec2(a.x / f, a.y / f);
        }

        public static bool operator ==(Vec2 a, Vec2 b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
            {
                return false;
            }
            return a.x == b.x && a.y == b.y;
        }

        public static bool operator !=(Vec2 a, Vec2 b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return this == (obj as Vec2);
        }

        public override int GetHashCode()
        {
            return x.GetHashCode() ^ (y.GetHashCode() << 2);
        }

        public override string ToString()
        {
            return "(" + x + ", " + y + ")";
        }
    }
}
