/*
 * Models a possibly rotated rectangle as four corner points, with Y increasing upward so the two
 * top corners carry the larger Y. Size, centre and rotation are recomputed from the corners
 * through lecmath on every read, and Clip and ClipF fold the corners into an axis-aligned box.
 * Containment is tested edge by edge, so it also holds for rotated shapes. As this is a mutable
 * struct, Inflate, Offset and SetEmpty change only the copy they are called on.
 */
using System.Drawing;
using CalriNo.SolbeLia;

namespace CalriNo.LECCommonLib
{
    public struct BoundingRectF
    {
        public PointF LeftBottom;
        public PointF LeftTop;
        public PointF RightTop;
        public PointF RightBottom;

        /// <summary>
        /// A System.Drawing rectangle's Top is its smaller Y, so it becomes the bottom edge here:
        /// Rectangle(0, 0, 10, 4) gives LeftBottom (0,0) and LeftTop (0,4).
        /// </summary>
        public BoundingRectF(Rectangle r)
        {
            LeftBottom = new PointF(r.Left, r.Top);
            LeftTop = new PointF(r.Left, r.Bottom);
            RightTop = new PointF(r.Right, r.Bottom);
            RightBottom = new PointF(r.Right, r.Top);
        }

        public BoundingRectF(RectangleF r)
        {
            LeftBottom = new PointF(r.Left, r.Top);
            LeftTop = new PointF(r.Left, r.Bottom);
            RightTop = new PointF(r.Right, r.Bottom);
            RightBottom = new PointF(r.Right, r.Top);
        }

        /// <summary>
        /// Corners match their names only when top is greater than bottom; swapped arguments mirror
        /// the shape vertically, though Width and Height, being lengths, stay positive.
        /// </summary>
        public BoundingRectF( float left, float top, float right, float bottom )
        {
            LeftBottom = new PointF( left, bottom );
            LeftTop = new PointF( left, top );
            RightTop = new PointF( right, top );
            RightBottom = new PointF( right, bottom );
        }

        public static int SizeInList { get { return 12; } }
        /// <summary>
        /// These edges are the unrotated extents around Center, built from the edge lengths, so for
        /// a rotated shape they differ from the bounds ClipF gives.
        /// </summary>
        public float Left { get { return Center.X - Width / 2f; } }
        public float Top { get { return Center.Y + Height / 2f; } }
        public float Right { get { return Center.X + Width / 2f; } }
        public float Bottom { get { return Center.Y - Height / 2f; } }

        /// <summary>
        /// Width is the length of the top edge and Height the length of the right edge, so both
        /// follow the shape under rotation.
        /// </summary>
        public float Width { get { return (float)lecmath.Length(LeftTop, RightTop); } }
        public float Height { get { return (float)lecmath.Length(RightTop, RightBottom); } }
        /// <summary>
        /// Falls back to Width only when Height is exactly zero, as for a flat shape.
        /// </summary>
        public float Length { get { if (Height == 0) return Width; return Height; } }
        public PointF Center { get { return lecmath.MidPoint(LeftBottom, RightTop); } }
        public PointF LeftCenter { get { return lecmath.MidPoint(LeftTop, LeftBottom); } }
        public PointF TopCenter { get { return lecmath.MidPoint(RightTop, LeftTop); } }
        public PointF RightCenter { get { return lecmath.MidPoint(RightTop, RightBottom); } }
        public PointF BottomCenter { get { return lecmath.MidPoint(RightBottom, LeftBottom); } }

        public double Rotation
        {
            get
            {
                // Angle of the bottom edge from LeftBottom to RightBottom; any non-zero value is
                // reflected to 360 minus it, while 0 stays 0 instead of becoming 360.
                double angle = lecmath.CalcAngle(LeftBottom.X, LeftBottom.Y, RightBottom.X, RightBottom.Y);
                if ( angle != 0 ) angle = 360 - angle;
                return angle;
            }
        }

        /// <summary>
        /// Axis-aligned bounds of the four corners, truncated toward zero by the int casts: corners
        /// spanning X 1.7 to 5.2 give Left 1 and Width (int)3.5 = 3.
        /// </summary>
        public Rectangle Clip
        {
            get
            {
                float left = LeftBottom.X;
                float top = LeftBottom.Y;
                float right = LeftBottom.X;
                float bottom = LeftBottom.Y;

                left = System.Math.Min(left, LeftTop.X);
                top = System.Math.Min(top, LeftTop.Y);
                left = System.Math.Min(left, RightTop.X);
                top = System.Math.Min(top, RightTop.Y);
                left = System.Math.Min(left, RightBottom.X);
                top = System.Math.Min(top, RightBottom.Y);

                right = System.Math.Max(right, LeftTop.X);
                bottom = System.Math.Max(bottom, LeftTop.Y);
                right = System.Math.Max(right, RightTop.X);
                bottom = System.Math.Max(bottom, RightTop.Y);
                right = System.Math.Max(right, RightBottom.X);
                bottom = System.Math.Max(bottom, RightBottom.Y);

                return new Rectangle( (int)left, (int)top, (int)( right - left), (int)(bottom - top) );
            }
        }

        public RectangleF ClipF
        {
            get
            {
                float left = LeftBottom.X;
                float top = LeftBottom.Y;
                float right = LeftBottom.X;
                float bottom = LeftBottom.Y;

                left = System.Math.Min(left, LeftTop.X);
                top = System.Math.Min(top, LeftTop.Y);
                left = System.Math.Min(left, RightTop.X);
                top = System.Math.Min(top, RightTop.Y);
                left = System.Math.Min(left, RightBottom.X);
                top = System.Math.Min(top, RightBottom.Y);

                right = System.Math.Max(right, LeftTop.X);
                bottom = System.Math.Max(bottom, LeftTop.Y);
                right = System.Math.Max(right, RightTop.X);
                bottom = System.Math.Max(bottom, RightTop.Y);
                right = System.Math.Max(right, RightBottom.X);
                bottom = System.Math.Max(bottom, RightBottom.Y);

                return new RectangleF( left, top, right - left, bottom - top );
            }
        }

        /// <summary>
        /// Rebuilds the axis-aligned bounds as an unrotated BoundingRectF, with the smallest Y on
        /// the bottom corners.
        /// </summary>
        public BoundingRectF ClipAsBoundingRectF { get { return new BoundingRectF( ClipF ); } }

        public BoundingRectF Clone()
        {
            BoundingRectF r = new BoundingRectF();
            r.LeftBottom = this.LeftBottom;
            r.LeftTop = this.LeftTop;
            r.RightTop = this.RightTop;
            r.RightBottom = this.RightBottom;
            return r;
        }

        /// <summary>
        /// Every corner of r must pass the point test, and because the shape is convex this places
        /// all of r inside.
        /// </summary>
        public bool Contains( BoundingRectF r ) {
            if (!Contains(r.LeftBottom)) return false;
            if (!Contains(r.LeftTop)) return false;
            if (!Contains(r.RightBottom)) return false;
            if (!Contains(r.RightTop)) return false;
            return true;
        }

        // Sum of vectors from pt to two opposing sides must not exceed dimension of opposing side
        //
        public bool Contains(PointF pt) 
        {
            // Distances from pt to the lines through the left, top, right and bottom edges, each
            // paired below with the opposite edge.
            double v1 = lecmath.DistanceToLine(pt, this.LeftTop, this.LeftBottom);
            double v2 = lecmath.DistanceToLine(pt, this.RightTop, this.LeftTop);
            double v3 = lecmath.DistanceToLine(pt, this.RightBottom, this.RightTop);
            double v4 = lecmath.DistanceToLine(pt, this.LeftBottom, this.RightBottom);
            // The 0.5 slack admits points slightly outside: 0.25 beyond the right edge of a
            // width-10 box gives 0.25 + 10.25 = 10.5 and passes, while 0.3 beyond fails.
            if ((v1 + v3 ) > (this.Width + 0.50)) return false;
            if ((v2 + v4 ) > (this.Height + 0.50)) return false;
            return true;
        }

        public bool IntersectsWith( RectangleF rect ) {
            return true;
        }

        /// <summary>
        /// Empty means all eight coordinates are exactly zero, as in default(BoundingRectF); a
        /// zero-size rectangle placed elsewhere is not empty.
        /// </summary>
        public bool IsEmpty() {
            if (LeftBottom.X != 0) return false;
            if (LeftBottom.Y != 0) return false;
            if (LeftTop.X != 0) return false;
            if (LeftTop.Y != 0) return false;
            if (RightTop.X != 0) return false;
            if (RightTop.Y != 0) return false;
            if (RightBottom.X != 0) return false;
            if (RightBottom.Y != 0) return false;
            return true;
        }

        public void SetEmpty() {
            LeftBottom.X = 0f;
            LeftBottom.Y = 0f;
            LeftTop.X = 0f;
            LeftTop.Y = 0f;
            RightTop.X = 0f;
            RightTop.Y = 0f;
            RightBottom.X = 0f;
            RightBottom.Y = 0f;
        }

        /// <summary>
        /// Moves each corner outward along the X and Y axes, growing the width by 2x and the height
        /// by 2y: left 0 and right 10 inflated by 1 span -1 to 11. Negative values shrink the
        /// shape. For rotated corners the movement is still along the axes, not along the edges.
        /// </summary>
        public void Inflate( float x, float y ) {
            LeftBottom.X -= x;
            LeftBottom.Y -= y;
            LeftTop.X -= x;
            LeftTop.Y += y;
            RightTop.X += x;
            RightTop.Y += y;
            RightBottom.X += x;
            RightBottom.Y -= y;
        }

        public void Offset( float x, float y ) {
            LeftBottom.X += x;
            LeftBottom.Y += y;
            LeftTop.X += x;
            LeftTop.Y += y;
            RightTop.X += x;
            RightTop.Y += y;
            RightBottom.X += x;
            RightBottom.Y += y;
        }

        /// <summary>
        /// Five points with LeftBottom repeated at the end, so the array closes the outline when it
        /// is drawn as a connected line.
        /// </summary>
        public PointF[] ToArray()
        {
            PointF[] pts = new PointF[5];
            pts[0] = LeftBottom;
            pts[1] = LeftTop;
            pts[2] = RightTop;
            pts[3] = RightBottom;
            pts[4] = LeftBottom;
            return pts;
        }
    }

}
