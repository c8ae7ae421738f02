using System;

namespace CalriNo.LECCommonLib
{
    /// <summary>
    /// A 3D point of doubles, as the correction-table offsets in LeCCmdMgr and WLMatrix.ApplyTransform
    /// use it.
    /// </summary>
    public class Point3D
    {
        public double X;
        public double Y;
        public double Z;

        public Point3D(double X, double Y, double Z)
        {
            this.X = X;
            this.Y = Y;
            this.Z = Z;
        }
    }
}
