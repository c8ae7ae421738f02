// Stand-in for STL, the triangle mesh library of the outside 3D projection suite, with the members that
// FThetaDeflectionSystemLib and MarkerLib.NET (PlaneSTL, SphereSTL, CylinderSTL, FileSTL, ModelViewer,
// JobContainer) use. Own code, real geometry: meshes of a box, a sphere and a cone, STL files (binary and
// ASCII) read from a stream, transforms, normals, a shared-vertex index and bounding boxes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using M3D;

namespace STL
{
    public class CBoundingBox
    {
        public CVector min = new CVector();
        public CVector max = new CVector();
    }

    public class CStlTriangle
    {
        public CVector p1 = new CVector(), p2 = new CVector(), p3 = new CVector();
        /// <summary>Unit normal, following the right hand along p1, p2, p3.</summary>
        public CVector n = new CVector();

        public CStlTriangle() { }

        /// <summary>The corners are copied, so the caller may go on changing its vectors.</summary>
        public CStlTriangle(CVector a, CVector b, CVector c)
        {
            p1 = new CVector(a);
            p2 = new CVector(b);
            p3 = new CVector(c);
            recalculate();
        }

        public CStlTriangle(CStlTriangle t) : this(t.p1, t.p2, t.p3) { }

        public void recalculate()
        {
            n = (p2 - p1).cross(p3 - p1);
            n.normalize(1.0);
        }
    }

    public class CStl
    {
        /// <summary>The triangles of the mesh.</summary>
        public List<CStlTriangle> tl = new List<CStlTriangle>();
        /// <summary>Distinct corners and, three per triangle, their indices; built by reindex().</summary>
        public List<CVector> vl = new List<CVector>();
        public List<int> il = new List<int>();

        const int segments = 36;

        public CStl() { }

        public CStl(CStl s)
        {
            foreach (CStlTriangle t in s.tl)
                tl.Add(new CStlTriangle(t));
        }

        /// <summary>Reads an STL file, binary or ASCII.</summary>
        public CStl(Stream s)
        {
            MemoryStream ms = new MemoryStream();
            s.CopyTo(ms);
            byte[] b = ms.ToArray();
            if (b.Length >= 84 && 84L + 50L * BitConverter.ToUInt32(b, 80) == b.Length)
                readBinary(b);
            else
                readAscii(Encoding.ASCII.GetString(b));
        }

        private void readBinary(byte[] b)
        {
            uint count = BitConverter.ToUInt32(b, 80);
            for (uint i = 0; i < count; i++)
            {
                int o = 84 + (int)i * 50 + 12; // after the stored normal
                CVector[] p = new CVector[3];
                for (int k = 0; k < 3; k++, o += 12)
                    p[k] = new CVector(BitConverter.ToSingle(b, o), BitConverter.ToSingle(b, o + 4), BitConverter.ToSingle(b, o + 8));
                tl.Add(new CStlTriangle(p[0], p[1], p[2]));
            }
        }

        private void readAscii(string text)
        {
            string[] tok = text.Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            List<CVector> p = new List<CVector>();
            for (int i = 0; i + 3 < tok.Length; i++)
            {
                if (!tok[i].Equals("vertex", StringComparison.OrdinalIgnoreCase))
                    continue;
                p.Add(new CVector(num(tok[i + 1]), num(tok[i + 2]), num(tok[i + 3])));
                if (p.Count == 3)
                {
                    tl.Add(new CStlTriangle(p[0], p[1], p[2]));
                    p.Clear();
                }
            }
            if (tl.Count == 0)
                throw new InvalidDataException("No triangles in STL data.");
        }

        private static double num(string s)
        {
            return double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        /// <summary>A box from the origin to (x, y, z), normals outward.</summary>
        public static CStl box(double x, double y, double z)
        {
            CStl s = new CStl();
            CVector[] c = new CVector[8];
            for (int i = 0; i < 8; i++)
                c[i] = new CVector((i & 1) * x, ((i >> 1) & 1) * y, ((i >> 2) & 1) * z);
            // corner index = ix + 2 iy + 4 iz; each face counter-clockwise seen from outside
            s.quad(c[0], c[2], c[3], c[1]); // z = 0
            s.quad(c[4], c[5], c[7], c[6]); // z = z
            s.quad(c[0], c[1], c[5], c[4]); // y = 0
            s.quad(c[2], c[6], c[7], c[3]); // y = y
            s.quad(c[0], c[4], c[6], c[2]); // x = 0
            s.quad(c[1], c[3], c[7], c[5]); // x = x
            return s;
        }

        /// <summary>A sphere of radius r about the origin, in steps of (about) step degrees of latitude and longitude.</summary>
        public static CStl Sphere(double r, double step)
        {
            CStl s = new CStl();
            int n = Math.Max(2, (int)Math.Round(180.0 / step));
            int m = 2 * n;
            Func<int, int, CVector> p = (i, j) =>
            {
                double t = i * Math.PI / n, f = j * 2 * Math.PI / m;
                return new CVector(r * Math.Sin(t) * Math.Cos(f), r * Math.Sin(t) * Math.Sin(f), r * Math.Cos(t));
            };
            for (int i = 0; i < n; i++)
                for (int j = 0; j < m; j++)
                {
                    if (i < n - 1)
                        s.tl.Add(new CStlTriangle(p(i, j), p(i + 1, j), p(i + 1, j + 1)));
                    if (i > 0)
                        s.tl.Add(new CStlTriangle(p(i, j), p(i + 1, j + 1), p(i, j + 1)));
                }
            return s;
        }

        /// <summary>
        /// A closed cone (or cylinder) standing on basePoint along dir (the z axis when dir is zero), with
        /// diameter d1 at the base and d2 at the far end, length len.
        /// </summary>
        public static CStl Cone(CVector basePoint, CVector dir, double d1, double d2, double len)
        {
            CStl s = new CStl();
            CVector w = new CVector(dir);
            if (w.length() == 0)
                w = new CVector(0, 0, 1);
            w.normalize(1.0);
            CVector u = w.cross(Math.Abs(w.x) < 0.9 ? new CVector(1, 0, 0) : new CVector(0, 1, 0));
            u.normalize(1.0);
            CVector v = w.cross(u);
            CVector top = basePoint + w * len;
            Func<CVector, double, int, CVector> ring = (c, rad, j) =>
            {
                double f = j * 2 * Math.PI / segments;
                return c + u * (rad * Math.Cos(f)) + v * (rad * Math.Sin(f));
            };
            double r1 = d1 / 2, r2 = d2 / 2;
            for (int j = 0; j < segments; j++)
            {
                CVector b0 = ring(basePoint, r1, j), b1 = ring(basePoint, r1, j + 1);
                CVector t0 = ring(top, r2, j), t1 = ring(top, r2, j + 1);
                if (r1 > 0)
                {
                    s.tl.Add(new CStlTriangle(b0, b1, t1));
                    s.tl.Add(new CStlTriangle(basePoint, b1, b0));
                }
                if (r2 > 0)
                {
                    s.tl.Add(new CStlTriangle(b0, t1, t0));
                    s.tl.Add(new CStlTriangle(top, t0, t1));
                }
            }
            return s;
        }

        private void quad(CVector a, CVector b, CVector c, CVector d)
        {
            tl.Add(new CStlTriangle(a, b, c));
            tl.Add(new CStlTriangle(a, c, d));
        }

        public void transform(CMatrix m)
        {
            foreach (CStlTriangle t in tl)
            {
                t.p1.transform(m);
                t.p2.transform(m);
                t.p3.transform(m);
                t.recalculate();
            }
        }

        /// <summary>Computes every triangle's normal again from its corners.</summary>
        public void recalculate()
        {
            foreach (CStlTriangle t in tl)
                t.recalculate();
        }

        /// <summary>Builds the list of distinct corners (vl) and the corner indices of each triangle (il).</summary>
        public void reindex()
        {
            vl = new List<CVector>();
            il = new List<int>();
            Dictionary<string, int> seen = new Dictionary<string, int>();
            foreach (CStlTriangle t in tl)
                foreach (CVector p in new CVector[] { t.p1, t.p2, t.p3 })
                {
                    string key = string.Format(CultureInfo.InvariantCulture, "{0:R} {1:R} {2:R}", p.x, p.y, p.z);
                    int k;
                    if (!seen.TryGetValue(key, out k))
                    {
                        k = vl.Count;
                        seen.Add(key, k);
                        vl.Add(new CVector(p));
                    }
                    il.Add(k);
                }
        }

        /// <summary>The axis-aligned box around all corners; zero for an empty mesh.</summary>
        public CBoundingBox boundingBox()
        {
            CBoundingBox bb = new CBoundingBox();
            bool first = true;
            foreach (CStlTriangle t in tl)
                foreach (CVector p in new CVector[] { t.p1, t.p2, t.p3 })
                {
                    if (first)
                    {
                        bb.min = new CVector(p);
                        bb.max = new CVector(p);
                        first = false;
                        continue;
                    }
                    bb.min = new CVector(Math.Min(bb.min.x, p.x), Math.Min(bb.min.y, p.y), Math.Min(bb.min.z, p.z));
                    bb.max = new CVector(Math.Max(bb.max.x, p.x), Math.Max(bb.max.y, p.y), Math.Max(bb.max.z, p.z));
                }
            return bb;
        }
    }
}
