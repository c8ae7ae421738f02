namespace CalriNo.LECCommonLib
{
    /// <summary>
    /// A point of four floats (the product's own type, missing from the tree: written from its
    /// callers, the display-list drawing of MarkerLib.NET, which keep the last point drawn in it and
    /// set X, Y and Z). A value type, like PointF.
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
