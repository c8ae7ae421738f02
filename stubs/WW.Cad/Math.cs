// Replaces WW.Math and WW.Math.Geometry of WoutWare CadLib (not served on NuGet).
// Own code: the point, homogeneous vector, 4x4 matrix and polyline types that the wireframe callbacks of
// CalriNo.MarkerLib.NET (dxffilter.cs, CoordinatesCollector) receive, plus the small 3D vector the reader uses.
using System;
using System.Collections.Generic;
using WW.Math.Geometry;

namespace WW.Math
{
    /// <summary>A point in world space.</summary>
    public struct Point3D
    {
        public double X;
        public double Y;
        public double Z;

        public Point3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0}, {1}, {2})", X, Y, Z);
        }
    }

    /// <summary>A homogeneous point: the drawn point is (X/W, Y/W, Z/W).</summary>
    public struct Vector4D
    {
        public double X;
        public double Y;
        public double Z;
        public double W;

        public Vector4D(double x, double y, double z, double w)
        {
            X = x;
            Y = y;
            Z = z;
            W = w;
        }

        public static explicit operator Point3D(Vector4D v)
        {
            if (v.W == 1.0 || v.W == 0.0)
                return new Point3D(v.X, v.Y, v.Z);
            return new Point3D(v.X / v.W, v.Y / v.W, v.Z / v.W);
        }
    }

    /// <summary>
    /// A 4x4 transform given row by row: a point p is drawn at M * (p.X, p.Y, p.Z, 1), so the last column holds
    /// the translation.
    /// </summary>
    public sealed class Matrix4D
    {
        private readonly double[] m = new double[16];

        public Matrix4D(double m00, double m01, double m02, double m03,
                        double m10, double m11, double m12, double m13,
                        double m20, double m21, double m22, double m23,
                        double m30, double m31, double m32, double m33)
        {
            m[0] = m00; m[1] = m01; m[2] = m02; m[3] = m03;
            m[4] = m10; m[5] = m11; m[6] = m12; m[7] = m13;
            m[8] = m20; m[9] = m21; m[10] = m22; m[11] = m23;
            m[12] = m30; m[13] = m31; m[14] = m32; m[15] = m33;
        }

        private Matrix4D()
        {
        }

        internal static readonly Matrix4D Identity = new Matrix4D(1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1);

        internal static Matrix4D Translation(Vector3 t)
        {
            return new Matrix4D(1, 0, 0, t.X, 0, 1, 0, t.Y, 0, 0, 1, t.Z, 0, 0, 0, 1);
        }

        internal static Matrix4D Scaling(double sx, double sy, double sz)
        {
            return new Matrix4D(sx, 0, 0, 0, 0, sy, 0, 0, 0, 0, sz, 0, 0, 0, 0, 1);
        }

        internal static Matrix4D RotationZ(double radians)
        {
            double c = System.Math.Cos(radians), s = System.Math.Sin(radians);
            return new Matrix4D(c, -s, 0, 0, s, c, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1);
        }

        /// <summary>Maps local x, y, z onto the given axes (columns) and moves the origin to origin.</summary>
        internal static Matrix4D FromAxes(Vector3 xAxis, Vector3 yAxis, Vector3 zAxis, Vector3 origin)
        {
            return new Matrix4D(xAxis.X, yAxis.X, zAxis.X, origin.X,
                                xAxis.Y, yAxis.Y, zAxis.Y, origin.Y,
                                xAxis.Z, yAxis.Z, zAxis.Z, origin.Z,
                                0, 0, 0, 1);
        }

        public static Matrix4D operator *(Matrix4D a, Matrix4D b)
        {
            Matrix4D r = new Matrix4D();
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                {
                    double sum = 0;
                    for (int k = 0; k < 4; k++)
                        sum += a.m[i * 4 + k] * b.m[k * 4 + j];
                    r.m[i * 4 + j] = sum;
                }
            return r;
        }

        internal Vector4D Transform(Vector3 p)
        {
            return new Vector4D(m[0] * p.X + m[1] * p.Y + m[2] * p.Z + m[3],
                                m[4] * p.X + m[5] * p.Y + m[6] * p.Z + m[7],
                                m[8] * p.X + m[9] * p.Y + m[10] * p.Z + m[11],
                                m[12] * p.X + m[13] * p.Y + m[14] * p.Z + m[15]);
        }

        /// <summary>Length of the image of a unit step along x, used to turn output tolerances into local ones.</summary>
        internal double ScaleX
        {
            get { return System.Math.Sqrt(m[0] * m[0] + m[4] * m[4] + m[8] * m[8]); }
        }
    }

    /// <summary>A plain 3D vector for the reader's geometry (entity points, axes and normals).</summary>
    internal struct Vector3
    {
        public double X, Y, Z;

        public Vector3(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public static readonly Vector3 UnitZ = new Vector3(0, 0, 1);

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.X, -a.Y, -a.Z); }
        public static Vector3 operator *(Vector3 a, double s) { return new Vector3(a.X * s, a.Y * s, a.Z * s); }

        public double Length { get { return System.Math.Sqrt(X * X + Y * Y + Z * Z); } }

        public Vector3 Normalized()
        {
            double l = Length;
            return l == 0 ? UnitZ : new Vector3(X / l, Y / l, Z / l);
        }

        public static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        }

        /// <summary>
        /// The object coordinate system of a DXF entity with this extrusion direction (the DXF "arbitrary axis"
        /// rule): x is Wy x N when N is close to the world z axis, else Wz x N; y is N x x.
        /// </summary>
        public static Matrix4D Ocs(Vector3 normal)
        {
            Vector3 n = normal.Normalized();
            if (n.X == 0 && n.Y == 0 && n.Z == 1)
                return Matrix4D.Identity;
            Vector3 ax = (System.Math.Abs(n.X) < 1.0 / 64 && System.Math.Abs(n.Y) < 1.0 / 64)
                ? Cross(new Vector3(0, 1, 0), n).Normalized()
                : Cross(UnitZ, n).Normalized();
            Vector3 ay = Cross(n, ax).Normalized();
            return Matrix4D.FromAxes(ax, ay, n, new Vector3(0, 0, 0));
        }
    }
}

namespace WW.Math.Geometry
{
    /// <summary>A polyline in homogeneous coordinates; a closed figure repeats its first point at the end.</summary>
    public class Polyline4D : List<Vector4D>
    {
        public Polyline4D()
        {
        }

        public Polyline4D(int capacity) : base(capacity)
        {
        }
    }

    /// <summary>A line segment in homogeneous coordinates.</summary>
    public struct Segment4D
    {
        public Vector4D Start;
        public Vector4D End;

        public Segment4D(Vector4D start, Vector4D end)
        {
            Start = start;
            End = end;
        }
    }

    /// <summary>A figure with curved outlines (text glyphs) that the receiver flattens itself.</summary>
    public interface IShape4D
    {
        /// <summary>
        /// Flattens the outlines. A positive epsilon is the largest allowed deviation in drawing units; a negative
        /// one is taken relative to the shape's size (-0.01 allows 1% of the text height).
        /// </summary>
        IList<Polyline4D> ToPolylines4D(double shapeFlattenEpsilon);
    }
}
