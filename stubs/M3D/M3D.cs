// Stand-in for M3D, the vector and matrix library of the outside 3D projection suite (LaserProjectionControl,
// DeflectionSystemLib, MarkLib, STL, OglCtrl) that FThetaDeflectionSystemLib and MarkerLib.NET call.
// Only the members the callers use, written here with real math.
// Conventions, read off the callers: vectors are rows, v' = v * M; a*b applies a first, then b; tran/rotx/rotz
// append their step after what the matrix already does; angles are in degrees, right-handed.
using System;
using System.Collections.Generic;

namespace M3D
{
    [Serializable]
    public class CVector
    {
        public double x, y, z;

        public CVector() { }

        public CVector(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public CVector(CVector v) : this(v.x, v.y, v.z) { }

        // Upper-case names of the same coordinates (a bounding box's min and max are read as .X/.Y/.Z).
        [System.Xml.Serialization.XmlIgnore] public double X { get { return x; } set { x = value; } }
        [System.Xml.Serialization.XmlIgnore] public double Y { get { return y; } set { y = value; } }
        [System.Xml.Serialization.XmlIgnore] public double Z { get { return z; } set { z = value; } }

        public double length()
        {
            return Math.Sqrt(x * x + y * y + z * z);
        }

        /// <summary>Scales the vector to the given length; a zero vector stays zero.</summary>
        public void normalize(double len)
        {
            double l = length();
            if (l == 0)
                return;
            scale(len / l);
        }

        public void scale(double f)
        {
            x *= f;
            y *= f;
            z *= f;
        }

        public double dot(CVector v)
        {
            return x * v.x + y * v.y + z * v.z;
        }

        public CVector cross(CVector v)
        {
            return new CVector(y * v.z - z * v.y, z * v.x - x * v.z, x * v.y - y * v.x);
        }

        /// <summary>Angle between this vector and v, in degrees (0 to 180).</summary>
        public double angle(CVector v)
        {
            double l = length() * v.length();
            if (l == 0)
                return 0;
            double c = dot(v) / l;
            return Math.Acos(Math.Max(-1.0, Math.Min(1.0, c))) * 180.0 / Math.PI;
        }

        /// <summary>Transforms this point in place.</summary>
        public void transform(CMatrix m)
        {
            double[] a = m.a;
            double nx = x * a[0] + y * a[4] + z * a[8] + a[12];
            double ny = x * a[1] + y * a[5] + z * a[9] + a[13];
            double nz = x * a[2] + y * a[6] + z * a[10] + a[14];
            x = nx;
            y = ny;
            z = nz;
        }

        public CVector transformed(CMatrix m)
        {
            CVector v = new CVector(this);
            v.transform(m);
            return v;
        }

        public static CVector operator +(CVector a, CVector b)
        {
            return new CVector(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static CVector operator -(CVector a, CVector b)
        {
            return new CVector(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static CVector operator *(CVector a, double f)
        {
            return new CVector(a.x * f, a.y * f, a.z * f);
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0}, {1}, {2})", x, y, z);
        }
    }

    /// <summary>4x4 homogeneous matrix, row-major, for row vectors.</summary>
    [Serializable]
    public class CMatrix
    {
        public double[] a = new double[16];

        public CMatrix()
        {
            init();
        }

        public CMatrix(CMatrix m)
        {
            Array.Copy(m.a, a, 16);
        }

        /// <summary>Sets the identity.</summary>
        public void init()
        {
            for (int i = 0; i < 16; i++)
                a[i] = (i % 5 == 0) ? 1 : 0;
        }

        public void tran(double x, double y, double z)
        {
            CMatrix t = new CMatrix();
            t.a[12] = x;
            t.a[13] = y;
            t.a[14] = z;
            append(t);
        }

        public void tran(CVector v)
        {
            tran(v.x, v.y, v.z);
        }

        public void rotx(double deg)
        {
            double c, s;
            cosSin(deg, out c, out s);
            CMatrix r = new CMatrix();
            r.a[5] = c; r.a[6] = s;
            r.a[9] = -s; r.a[10] = c;
            append(r);
        }

        public void roty(double deg)
        {
            double c, s;
            cosSin(deg, out c, out s);
            CMatrix r = new CMatrix();
            r.a[0] = c; r.a[2] = -s;
            r.a[8] = s; r.a[10] = c;
            append(r);
        }

        public void rotz(double deg)
        {
            double c, s;
            cosSin(deg, out c, out s);
            CMatrix r = new CMatrix();
            r.a[0] = c; r.a[1] = s;
            r.a[4] = -s; r.a[5] = c;
            append(r);
        }

        private static void cosSin(double deg, out double c, out double s)
        {
            double r = deg * Math.PI / 180.0;
            c = Math.Cos(r);
            s = Math.Sin(r);
        }

        private void append(CMatrix m)
        {
            a = (this * m).a;
        }

        /// <summary>a * b: the transform of a followed by that of b.</summary>
        public static CMatrix operator *(CMatrix a, CMatrix b)
        {
            CMatrix r = new CMatrix();
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                {
                    double s = 0;
                    for (int k = 0; k < 4; k++)
                        s += a.a[i * 4 + k] * b.a[k * 4 + j];
                    r.a[i * 4 + j] = s;
                }
            return r;
        }
    }

    public class CArrayOfVector : List<CVector>
    {
        public void transform(CMatrix m)
        {
            foreach (CVector v in this)
                v.transform(m);
        }
    }

    public class CArrayOfArrayOfVector : List<CArrayOfVector>
    {
    }
}
