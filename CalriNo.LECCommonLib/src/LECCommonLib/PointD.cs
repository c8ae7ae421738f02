using System;

namespace CalriNo.LECCommonLib
{
    /// <summary>
    /// A 2D point of doubles, used by lecmath, WLMatrix and MarkerLib.NET's segment editing.
    /// </summary>
    public class PointD
    {
        public double X;
        public double Y;

        public PointD(double X, double Y)
        {
            this.X = X;
            this.Y = Y;
        }

        public PointD(PointD point)
        {
            this.X = point.X;
            this.Y = point.Y;
        }

        public static PointD operator -(PointD point1, PointD point2)
        {
            return new PointD(point1.X - point2.X, point1.Y - point2.Y);
        }

        public static PointD operator +(PointD point1, PointD point2)
        {
            return new PointD(point1.X + point2.X, point1.Y + point2.Y);
        }

        public static PointD operator *(PointD point, double factor)
        {
            return new PointD(point.X * factor, point.Y * factor);
        }

        /// <summary>
        /// A divisor of 0 gives infinity or NaN, not an exception.
        /// </summary>
        public static PointD operator /(PointD point, double divisor)
        {
            return new PointD(point.X / divisor, point.Y / divisor);
        }

        /// <summary>
        /// Only an exact match counts, so a computed 0.1 + 0.2 differs from 0.3. Null never
        /// matches.
        /// </summary>
        public bool Equals(PointD point)
        {
            return point != null && X == point.X && Y == point.Y;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as PointD);
        }

        /// <summary>
        /// Shifting Y keeps (1, 2) and (2, 1) from always hashing alike, as a plain XOR would.
        /// </summary>
        public override int GetHashCode()
        {
            return X.GetHashCode() ^ (Y.GetHashCode() << 1);
        }
    }
}
