/*
 * A 3D point of doubles tagged with an integer opCode, supporting component-wise arithmetic and
 * Euclidean distance. The arithmetic operators and Abs return new points whose opCode is 0,
 * whatever the operands carried.
 */
using System;

namespace CalriNo.LECCommonLib
{
    public class PointD4D
    {
        public int opCode;
        public double X;
        public double Y;
        public double Z;

        public PointD4D(int opCode, double X, double Y, double Z)
        {
            this.opCode = opCode;
            this.X = X;
            this.Y = Y;
            this.Z = Z;
        }

        /// <summary>
        /// Null operands throw NullReferenceException, because PointD4D is a class.
        /// </summary>
        public static PointD4D operator -(PointD4D point1, PointD4D point2)
        {
            return new PointD4D(0, (point1.X - point2.X), (point1.Y - point2.Y), (point1.Z - point2.Z));
        }

        public static PointD4D operator +(PointD4D point1, PointD4D point2)
        {
            return new PointD4D(0, (point1.X + point2.X), (point1.Y + point2.Y), (point1.Z + point2.Z));
        }

        public static PointD4D Abs( PointD4D point )
        {
            return new PointD4D(0, Math.Abs(point.X), Math.Abs(point.Y), Math.Abs(point.Z));
        }

        /// <summary>
        /// The opCode is ignored here; points (0,0,0) and (1,2,2) are 3 apart.
        /// </summary>
        public static double Distance(PointD4D point1, PointD4D point2)
        {
            return Math.Sqrt((point2.X - point1.X) * (point2.X - point1.X) + (point2.Y - point1.Y) * (point2.Y - point1.Y) + (point2.Z - point1.Z) * (point2.Z - point1.Z));
        }
    }

}
