namespace CalriNo.LECCommonLib
{
    /// <summary>
    /// A line segment of doubles from (x0, y0) to (x1, y1), used by drawingutils.LineClip/RectContainsLine
    /// and the display-list drawing of MarkerLib.NET. A value type: LineClip moves the ends of its copy and hands the
    /// result back through its ref argument.
    /// </summary>
    public struct Vector2DD
    {
        public double x0;
        public double y0;
        public double x1;
        public double y1;

        public Vector2DD(double x0, double y0, double x1, double y1)
        {
            this.x0 = x0;
            this.y0 = y0;
            this.x1 = x1;
            this.y1 = y1;
        }
    }
}
