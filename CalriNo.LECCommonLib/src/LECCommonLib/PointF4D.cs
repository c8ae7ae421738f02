namespace CalriNo.LECCommonLib
{
    /// <summary>
    /// A point of four floats. The display-list drawing of MarkerLib.NET keeps the last point drawn
    /// in it and sets X, Y and Z. A value type, like PointF.
    /// </summary>
    public struct PointF4D
    {
        public float X;
        public float Y;
        public float Z;
        public float W;

        public PointF4D(float x, float y, float z, float w)
        {
            X = x;
            Y = y;
            Z = z;
            W = w;
        }
    }
}
