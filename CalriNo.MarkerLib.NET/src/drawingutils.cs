/*
 * Converts points, distances and rectangles between world and screen coordinates using GDI+
 * matrices supplied by the caller. It also scans flat float vector lists of (opcode, x, y) triples
 * for extents, bounding boxes and character metrics, and clips lines with Cohen-Sutherland
 * outcodes. Node scale is static state shared by every caller: the NodeScale setter records zoom
 * and scale anchor pairs, and SetZoom interpolates between the two anchors, so SetZoom must run
 * first for a new scale to be tied to the right zoom. AddBoundingRectF and both GetBoundingRectF
 * overloads use the same corner order: LeftBottom, LeftTop, RightTop, RightBottom. Most point and
 * rectangle converters write zeros instead of transforming when the matrix is null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using CalriNo.LECCommonLib;
using CalriNo.SolbeLia;

namespace CalriNo.MarkerLib.NET
{
    internal static class drawingutils
    {
        /// <summary>
        /// _zoom1 and _zoom2 are the zoom levels of the lower and upper interpolation anchors,
        /// paired with _nodeScale1 and _nodeScale2. Both anchors start at zoom zero with scale 1.
        /// </summary>
        private static float _zoom1 = 0.0f;
        private static float _zoom2 = 0.0f;
        /// <summary>
        /// _currentZoom holds the last value passed to SetZoom. _currentNodeScale is the scale in
        /// effect, and both SetZoom and the NodeScale setter overwrite it.
        /// </summary>
        private static float _currentZoom = 0.0f;
        private static float _nodeScale1 = 1.0f;
        private static float _nodeScale2 = 1.0f;
        private static float _currentNodeScale = 1.0f;

        public static float NodeScale
        {
            get { return _currentNodeScale; }
            // Stores the new scale as current and also turns it into an anchor at the current
            // zoom, so later SetZoom calls interpolate through it. A zoom outside the anchor range
            // widens the range on that side. A zoom inside the range replaces whichever anchor is
            // nearer, which keeps _zoom1 at or below _zoom2.
            set
            {
                _currentNodeScale = value;
                if (_currentZoom < _zoom1)
                {
                    _zoom1 = _currentZoom;
                    _nodeScale1 = value;
                    return;
                }
                if (_currentZoom > _zoom2)
                {
                    _zoom2 = _currentZoom;
                    _nodeScale2 = value;
                    return;
                }

                // t is how far the current zoom lies from _zoom1 toward _zoom2. With anchors at
                // 100 and 300, a zoom of 250 gives 0.75, so the upper anchor becomes (250, value)
                // and the lower anchor at 100 is kept.
                float t = lecmath.InverseLerp(_zoom1, _zoom2, _currentZoom);
                if (t < 0.5f)
                {
                    _zoom1 = _currentZoom;
                    _nodeScale1 = value;
                    return;
                }
               
                _zoom2 = _currentZoom;
                _nodeScale2 = value;
            }
        }

        /// <summary>
        /// Transforms one integer world point with the matrix and writes the result into
        /// clientPoint. A null matrix yields the origin instead of a transformed point.
        /// </summary>
        internal static void WorldPointToScreenPoint(System.Drawing.Drawing2D.Matrix convertWorldToScreenMatrix, int xWorld, int yWorld, ref Point clientPoint)
        {
            if (convertWorldToScreenMatrix == null)
            {
                clientPoint.X = 0;
                clientPoint.Y = 0;
                return;
            }
            // A one-element array is used because Matrix transforms points only in arrays, and it
            // applies the matrix in place.
            Point[] points1 ={new Point(xWorld, yWorld)};
            convertWorldToScreenMatrix.TransformPoints(points1);

            clientPoint.X = points1[0].X;
            clientPoint.Y = points1[0].Y;
        }

        /// <summary>
        /// Float overload of the same conversion; the result is not rounded.
        /// </summary>
        internal static void WorldPointToScreenPoint(System.Drawing.Drawing2D.Matrix convertWorldToScreenMatrix, float xWorld, float yWorld, ref PointF clientPoint)
        {
            if (convertWorldToScreenMatrix == null)
            {
                clientPoint.X = 0;
                clientPoint.Y = 0;
                return;
            }
            PointF[] points1 = { new PointF(xWorld, yWorld) };
            convertWorldToScreenMatrix.TransformPoints(points1);

            clientPoint.X = points1[0].X;
            clientPoint.Y = points1[0].Y;
        }

        /// <summary>
        /// Transforms with float precision, then casts with (int), which truncates toward zero. A
        /// screen X of 12.7 becomes 12 and -3.4 becomes -3.
        /// </summary>
        internal static void WorldPointToScreenPoint(System.Drawing.Drawing2D.Matrix convertWorldToScreenMatrix, double xWorld, double yWorld, ref Point clientPoint)
        {
            if (convertWorldToScreenMatrix == null)
            {
                clientPoint.X = 0;
                clientPoint.Y = 0;
                return;
            }
            PointF[] points1 ={new PointF((float)xWorld, (float)yWorld)};
            convertWorldToScreenMatrix.TransformPoints(points1);

            clientPoint.X = (int)points1[0].X;
            clientPoint.Y = (int)points1[0].Y;
        }

        //_currentZoomLevel is in dpi
        public static void SetZoom(double currentZoomLevel)
        {
            // The new zoom takes effect at once: the current scale is recomputed from the two
            // anchors, so any NodeScale assigned before this call is replaced. With anchors (100,
            // 1) and (300, 2), SetZoom(250) gives 1.75.
            _currentZoom = (float)currentZoomLevel;
            _currentNodeScale = lecmath.Lerp(_nodeScale1, _nodeScale2, lecmath.InverseLerp(_zoom1, _zoom2, _currentZoom));
        }

        public static SizeF Scaled(this SizeF t)
        {
            // Multiplies both dimensions by the current node scale, which follows the last SetZoom
            // or NodeScale assignment. At a scale of 1.5, a size of 10 by 4 becomes 15 by 6.
            return new SizeF(t.Width * NodeScale, t.Height * NodeScale);
        }

        /// <summary>
        /// Reverse direction of WorldPointToScreenPoint: toWorldMatrix maps client pixels to world
        /// units. A null matrix gives the origin.
        /// </summary>
        internal static void ScreenPointToWorldPoint(System.Drawing.Drawing2D.Matrix toWorldMatrix, int xClient, int yClient, ref Point worldPoint)
        {
            if (toWorldMatrix == null)
            {
                worldPoint.X = 0;
                worldPoint.Y = 0;
                return;
            }
            Point[] points1 ={new Point(xClient, yClient)};
            toWorldMatrix.TransformPoints(points1);

            worldPoint.X = points1[0].X;
            worldPoint.Y = points1[0].Y;
        }
        /// <summary>
        /// The pixel passes through a PointF, so the world coordinates stored in the PointD carry
        /// only float precision.
        /// </summary>
        internal static void ScreenPointToWorldPoint(System.Drawing.Drawing2D.Matrix toWorldMatrix, int xClient, int yClient, ref PointD worldPoint)
        {
            if (toWorldMatrix == null)
            {
                worldPoint.X = 0;
                worldPoint.Y = 0;
                return;
            }
            PointF[] points1 ={new PointF(xClient, yClient)};
            toWorldMatrix.TransformPoints(points1);

            worldPoint.X = points1[0].X;
            worldPoint.Y = points1[0].Y;
        }

        internal static float ScreenDistanceToWorldDistance(System.Drawing.Drawing2D.Matrix toWorldMatrix, float screenDistance)
        {
            // TransformVectors applies the matrix's scale, rotation and shear but not its
            // translation, so a pixel length maps to a world length regardless of panning. Only
            // the X component is returned: under a pure scale of 0.5, a 10-pixel distance gives 5.
            PointF[] points1 = {new PointF(screenDistance, screenDistance)};
            toWorldMatrix.TransformVectors(points1);
            return points1[0].X;
        }


        internal static void WorldRectToScreenRect(Matrix toScreenMatrix, RectangleF worldRectangle, ref Rectangle clientRectangle)
        {
            // Returns an empty rectangle when the matrix is null or when both width and height are
            // zero. A rectangle with only one zero dimension is still transformed.
            if (toScreenMatrix == null ||worldRectangle.Height==0 && worldRectangle.Width==0)
            {
                clientRectangle.X = 0;
                clientRectangle.Y = 0;
                clientRectangle.Width = 0;
                clientRectangle.Height = 0;
                return;
            }
            // Uses the Left-Bottom and Right-Top corners, so a matrix that flips Y sends world
            // Bottom to the screen's upper edge. For example, world (0,0,10,20) under scale (2,-2)
            // with offset (0,100) gives corners (0,60) and (20,100), hence X 0, Y 60, width 20,
            // height 40. The int casts truncate each value.
            PointF[] points1 ={new PointF(worldRectangle.Left, worldRectangle.Bottom),new PointF(worldRectangle.Right, worldRectangle.Top)};
            toScreenMatrix.TransformPoints(points1);

            clientRectangle.X = (int)points1[0].X;
            clientRectangle.Y = (int)points1[0].Y;
            clientRectangle.Width = (int)(points1[1].X - points1[0].X);
            clientRectangle.Height = (int)(points1[1].Y - points1[0].Y);
        }

        /// <summary>
        /// Reverse of WorldRectToScreenRect with the same corner choice, so under a matrix that
        /// flips Y the world height comes out positive. The corners pass through integer Points
        /// before landing in the float fields.
        /// </summary>
        internal static void ScreenRectToWorldRect(System.Drawing.Drawing2D.Matrix toWorldMatrix, Rectangle clientRectangle, ref RectangleF worldRectangle)
        {
            if (toWorldMatrix == null || clientRectangle.Height==0 && clientRectangle.Width==0)
            {
                worldRectangle.X = 0;
                worldRectangle.Y = 0;
                worldRectangle.Width = 0;
                worldRectangle.Height = 0;
                return;
            }
            Point[] points1 ={new Point(clientRectangle.Left, clientRectangle.Bottom),new Point(clientRectangle.Right, clientRectangle.Top)};
            toWorldMatrix.TransformPoints(points1);

            worldRectangle.X = points1[0].X;
            worldRectangle.Y = points1[0].Y;
            worldRectangle.Width = points1[1].X - points1[0].X;
            worldRectangle.Height = points1[1].Y - points1[0].Y;
        }

        /// <summary>
        /// Same conversion as the overload above, but it writes an integer world rectangle.
        /// </summary>
        internal static void ScreenRectToWorldRect(Matrix toWorldMatrix, Rectangle clientRectangle, ref Rectangle worldRectangle)
        {
            if (toWorldMatrix == null || clientRectangle.Height==0 && clientRectangle.Width==0)
            {
                worldRectangle.X = 0;
                worldRectangle.Y = 0;
                worldRectangle.Width = 0;
                worldRectangle.Height = 0;
                return;
            }
            Point[] points1 ={new Point(clientRectangle.Left, clientRectangle.Bottom),new Point(clientRectangle.Right, clientRectangle.Top)};
            toWorldMatrix.TransformPoints(points1);

            worldRectangle.X = points1[0].X;
            worldRectangle.Y = points1[0].Y;
            worldRectangle.Width = points1[1].X - points1[0].X;
            worldRectangle.Height = points1[1].Y - points1[0].Y;
        }
        /// <summary>
        /// Transforms all four corners separately, so a rotating matrix yields a rotated
        /// quadrilateral instead of an axis-aligned box. A null matrix empties clientRect instead.
        /// </summary>
        internal static void WorldBoundingRectFToScreenBoundingRectF(System.Drawing.Drawing2D.Matrix convertWorldToScreenMatrix, BoundingRectF worldRect, ref BoundingRectF clientRect)
        {
            if (convertWorldToScreenMatrix == null)
            {
                clientRect.SetEmpty();
                return;
            }
            // The transformed array is read back as LeftBottom, LeftTop, RightTop, RightBottom, so
            // ToArray must supply the corners in that order.
            PointF[] points1 = worldRect.ToArray();
            convertWorldToScreenMatrix.TransformPoints(points1);
            clientRect.LeftBottom = points1[0];
            clientRect.LeftTop = points1[1];
            clientRect.RightTop = points1[2];
            clientRect.RightBottom = points1[3];
            }

        /// <summary>
        /// Normalises a drag from p1 to p2 into a rectangle with positive size.
        /// includePartialObjects is set only when p2 lies above p1 (smaller Y), whichever way the
        /// drag goes horizontally. Dragging from (50,80) to (10,20) gives (10,20,40,60) with the
        /// flag set.
        /// </summary>
        internal static Rectangle MousePointsToSelectionRectangle(Point p1, Point p2, out bool includePartialObjects)
        {
            includePartialObjects = false;
            Point point = new Point();
            point.X = 0;
            point.Y = 0;

            Size size = new Size();
            size.Height = 0;
            size.Width = 0;

            // If the two points share an X or a Y, no branch matches, and the empty rectangle at
            // the origin is returned with the flag false.
            if (p1.X < p2.X && p1.Y < p2.Y)
            {
                point = p1;
                size.Width = p2.X - p1.X;
                size.Height = p2.Y - p1.Y;
            }
            else if (p1.X > p2.X && p1.Y > p2.Y)
            {
                point.X = p2.X;
                point.Y = p2.Y;
                size.Width = p1.X - p2.X;
                size.Height = p1.Y - p2.Y;
                includePartialObjects = true;
            }
            else if (p1.X < p2.X && p1.Y > p2.Y)
            {
                point.X = p1.X;
                point.Y = p2.Y;
                size.Width = p2.X - p1.X;
                size.Height = p1.Y - p2.Y;
                includePartialObjects = true;
            }
            else if (p1.X > p2.X && p1.Y < p2.Y)
            {
                point.X = p2.X;
                point.Y = p1.Y;
                size.Width = p1.X - p2.X;
                size.Height = p2.Y - p1.Y;
            }

            return new Rectangle(point, size);
        }

        /// <summary>
        /// RectangleF.Contains counts the left and top edges as inside and the right and bottom
        /// edges as outside.
        /// </summary>
        internal static bool PointInRect(ref RectangleF clipRect, float x1, float y1)
        {
            if (clipRect.Contains(x1, y1))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true only when every corner of the bounding box lies inside r, using Contains's
        /// half-open edges. The integer rectangle is first widened to float, and checking stops at
        /// the first corner found outside.
        /// </summary>
        internal static bool BoundingRectFInRect(BoundingRectF br, Rectangle r)
        {
            RectangleF rectF = new RectangleF(r.Location, r.Size);
            if (!rectF.Contains(br.LeftBottom))
            {
                return false;
            }
            if (!rectF.Contains(br.LeftTop))
            {
                return false;
            }
            if (!rectF.Contains(br.RightBottom))
            {
                return false;
            }
            if (!rectF.Contains(br.RightTop))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads pVectorList as consecutive (opcode, x, y) triples, with the opcode stored as a
        /// float. Only the drawing opcodes listed in the switch add their point; close, nop and any
        /// other opcode are skipped. The first counted point seeds the extents, so an array with no
        /// counted point returns an empty rectangle at the origin.
        /// </summary>
        public static Rectangle GetClippingRect(float[] pVectorList)
        {
            float xmin_f = 0.0f;
            float ymin_f = 0.0f;
            float xmax_f = 0.0f;
            float ymax_f = 0.0f;
            bool first = true;

            // Stepping by three keeps i on opcode slots; the values at i+1 and i+2 are that
            // opcode's x and y.
            for (int i = 0; i < pVectorList.Length; i += 3)
            {
                switch ((WinLaseOpcodes)(int)pVectorList[i])
                {
                    case WinLaseOpcodes.SVG_OP_CLOSE:
                        continue;

                    case WinLaseOpcodes.SVG_OP_NOP:
                        continue;

                    case WinLaseOpcodes.SVG_OP_ORDINATES:
                        break;

                    case WinLaseOpcodes.SVG_OP_ARC:
                    case WinLaseOpcodes.SVG_OP_2D_OUTLINE_RECT:
                        break;

                    case WinLaseOpcodes.SVG_OP_CIRCLE:
                        break;

                    case WinLaseOpcodes.SVG_OP_ELLIPSE:
                        break;

                    case WinLaseOpcodes.SVG_OP_BEZIER:
                        break;

                    case WinLaseOpcodes.SVG_OP_SYMBOL_TOP_LIST_NODE_BOUNDING_BOX:
                        break;

                    default:
                        continue;
                }
                if (first)
                {
                    xmin_f = pVectorList[i + 1];
                    xmax_f = xmin_f;
                    ymin_f = pVectorList[i + 2];
                    ymax_f = ymin_f;
                    first = false;
                }
                else
                {
                    xmin_f = Math.Min(pVectorList[i + 1], xmin_f);
                    ymax_f = Math.Max(pVectorList[i + 2], ymax_f);
                    xmax_f = Math.Max(pVectorList[i + 1], xmax_f);
                    ymin_f = Math.Min(pVectorList[i + 2], ymin_f);
                }
            }

            // Each value is truncated separately. With x running from 1.6 to 4.2, the rectangle
            // gets X 1 and width 2, so it ends at 3; GetClippingRectF keeps the exact span.
            return new Rectangle((int)xmin_f, (int)ymin_f, (int)(xmax_f - xmin_f), (int)(ymax_f - ymin_f));
        }

        /// <summary>
        /// Same scan as GetClippingRect, but the extents stay in float. Points (2,5) and (8,1) give
        /// (2,1,6,4).
        /// </summary>
        public static RectangleF GetClippingRectF(float[] pVectorList)
        {
            float xmin_f = 0.0f;
            float ymin_f = 0.0f;
            float xmax_f = 0.0f;
            float ymax_f = 0.0f;
            bool first = true;

            for (int i = 0; i < pVectorList.Length; i += 3)
            {
                switch ((WinLaseOpcodes)(int)pVectorList[i])
                {
                    case WinLaseOpcodes.SVG_OP_CLOSE:
                        continue;

                    case WinLaseOpcodes.SVG_OP_NOP:
                        continue;

                    case WinLaseOpcodes.SVG_OP_ORDINATES:
                        break;

                    case WinLaseOpcodes.SVG_OP_ARC:
                    case WinLaseOpcodes.SVG_OP_2D_OUTLINE_RECT:
                        break;

                    case WinLaseOpcodes.SVG_OP_CIRCLE:
                        break;

                    case WinLaseOpcodes.SVG_OP_ELLIPSE:
                        break;

                    case WinLaseOpcodes.SVG_OP_BEZIER:
                        break;

                    case WinLaseOpcodes.SVG_OP_SYMBOL_TOP_LIST_NODE_BOUNDING_BOX:
                        break;

                    default:
                        continue;
                }
                if (first)
                {
                    xmin_f = pVectorList[i + 1];
                    xmax_f = xmin_f;
                    ymin_f = pVectorList[i + 2];
                    ymax_f = ymin_f;
                    first = false;
                }
                else
                {
                    xmin_f = Math.Min(pVectorList[i + 1], xmin_f);
                    ymax_f = Math.Max(pVectorList[i + 2], ymax_f);
                    xmax_f = Math.Max(pVectorList[i + 1], xmax_f);
                    ymin_f = Math.Min(pVectorList[i + 2], ymin_f);
                }
            }

            return new RectangleF(xmin_f, ymin_f, xmax_f - xmin_f, ymax_f - ymin_f);
        }

        /// <summary>
        /// Overwrites the first twelve entries of pVectorList with four (opcode, x, y) triples for
        /// the corners, in the order GetBoundingRectF reads them back. The array must hold at least
        /// twelve floats; a null array is ignored.
        /// </summary>
        public static void AddBoundingRectF(BoundingRectF br, float[] pVectorList)
        {
            if (pVectorList == null)
            {
                return;
            }
            int index = 0;
            pVectorList[index++] = (int)WinLaseOpcodes.SVG_OP_BOUNDING_BOX;
            pVectorList[index++] = br.Left;
            pVectorList[index++] = br.Bottom;
            pVectorList[index++] = (int)WinLaseOpcodes.SVG_OP_BOUNDING_BOX_1;
            pVectorList[index++] = br.Left;
            pVectorList[index++] = br.Top;
            pVectorList[index++] = (int)WinLaseOpcodes.SVG_OP_BOUNDING_BOX_2;
            pVectorList[index++] = br.Right;
            pVectorList[index++] = br.Top;
            pVectorList[index++] = (int)WinLaseOpcodes.SVG_OP_BOUNDING_BOX_3;
            pVectorList[index++] = br.Right;
            pVectorList[index++] = br.Bottom;
        }

        /// <summary>
        /// Picks out the four corner triples written by AddBoundingRectF. Each of the first three
        /// corner opcodes overwrites its corner and scanning continues, so a repeat replaces the
        /// earlier value. The last corner opcode returns at once and ignores the rest of the list.
        /// Corners not found keep the values of a new BoundingRectF, which is also what a null
        /// array returns.
        /// </summary>
        public static BoundingRectF GetBoundingRectF(float[] pVectorList)
        {
            BoundingRectF bRect=new BoundingRectF();

            if (pVectorList == null)
            {
                return bRect;
            }

            for (int i = 0; i < pVectorList.Length; i += 3)
            {
                switch ((WinLaseOpcodes)(int)pVectorList[i])
                {
                    case WinLaseOpcodes.SVG_OP_BOUNDING_BOX:
                        bRect.LeftBottom = new PointF(pVectorList[i + 1], pVectorList[i + 2]);
                        continue;
                    case WinLaseOpcodes.SVG_OP_BOUNDING_BOX_1:
                        bRect.LeftTop = new PointF(pVectorList[i + 1], pVectorList[i + 2]);
                        continue;
                    case WinLaseOpcodes.SVG_OP_BOUNDING_BOX_2:
                        bRect.RightTop = new PointF(pVectorList[i + 1], pVectorList[i + 2]);
                        continue;
                    case WinLaseOpcodes.SVG_OP_BOUNDING_BOX_3:
                        bRect.RightBottom = new PointF(pVectorList[i + 1], pVectorList[i + 2]);
                        return bRect;

                }
            }
            return bRect;
        }

        /// <summary>
        /// Same corner search over segment lists, taking each corner from a segment's LineEnd.
        /// Returning on the last corner opcode exits both loops. The list is only read.
        /// </summary>
        public static BoundingRectF GetBoundingRectF(ref List<LECPolySegment> polySegmentList)
        {
            BoundingRectF bRect = new BoundingRectF();

            foreach (LECPolySegment segment in polySegmentList)
            {
                foreach (LECSegment subSegment in segment.SegmentList)
                {
                    switch (subSegment.OpCode)
                    {
                        case WinLaseOpcodes.SVG_OP_BOUNDING_BOX:
                            bRect.LeftBottom = new PointF((float)subSegment.LineEnd.X, (float)subSegment.LineEnd.Y);
                            continue;
                        case WinLaseOpcodes.SVG_OP_BOUNDING_BOX_1:
                            bRect.LeftTop = new PointF((float)subSegment.LineEnd.X, (float)subSegment.LineEnd.Y);
                            continue;
                        case WinLaseOpcodes.SVG_OP_BOUNDING_BOX_2:
                            bRect.RightTop = new PointF((float)subSegment.LineEnd.X, (float)subSegment.LineEnd.Y);
                            continue;
                        case WinLaseOpcodes.SVG_OP_BOUNDING_BOX_3:
                            bRect.RightBottom = new PointF((float)subSegment.LineEnd.X, (float)subSegment.LineEnd.Y);
                            return bRect;
                    }
                }
            }
            return bRect;
        }

        /// <summary>
        /// Collects glyph metrics from (opcode, x, y) triples. Each begin and end opcode sets a
        /// single point, so its last occurrence wins. Each of the three box opcodes grows its own
        /// extent: the first point seeds all four sides and later points widen them, with top as
        /// the largest Y and bottom as the smallest. Points (1,4) and (3,2) give left 1, right 3,
        /// bottom 2, top 4. Categories never seen keep their default values.
        /// </summary>
        public static CharacterMetrics GetCharacterMetrics(float[] pVectorList)
        {
            CharacterMetrics charMetrics = new CharacterMetrics();

            if (pVectorList == null)
            {
                return charMetrics;
            }

            bool first_ascender = true;
            bool first_baseline = true;
            bool first_descender = true;

            for (int i = 0; i < pVectorList.Length; i += 3)
            {
                switch ((WinLaseOpcodes)(int)pVectorList[i])
                {
                    case WinLaseOpcodes.Ascender_Begin:
                        charMetrics.ascender_begin.X = pVectorList[i + 1];
                        charMetrics.ascender_begin.Y = pVectorList[i + 2];
                        continue;

                    case WinLaseOpcodes.Ascender_End:
                        charMetrics.ascender_end.X = pVectorList[i + 1];
                        charMetrics.ascender_end.Y = pVectorList[i + 2];
                        continue;

                    case WinLaseOpcodes.Baseline_Begin:
                        charMetrics.baseline_begin.X = pVectorList[i + 1];
                        charMetrics.baseline_begin.Y = pVectorList[i + 2];
                        continue;

                    case WinLaseOpcodes.Baseline_End:
                        charMetrics.baseline_end.X = pVectorList[i + 1];
                        charMetrics.baseline_end.Y = pVectorList[i + 2];
                        continue;

                    case WinLaseOpcodes.Descender_Begin:
                        charMetrics.descender_begin.X = pVectorList[i + 1];
                        charMetrics.descender_begin.Y = pVectorList[i + 2];
                        continue;

                    case WinLaseOpcodes.Descender_End:
                        charMetrics.descender_end.X = pVectorList[i + 1];
                        charMetrics.descender_end.Y = pVectorList[i + 2];
                        continue;

                    case WinLaseOpcodes.SVG_OP_CHAR_ASCENDER_BOX:
                        if (first_ascender)
                        {
                            first_ascender = false;
                            charMetrics.ascender_radius.left = pVectorList[i + 1];
                            charMetrics.ascender_radius.right = charMetrics.ascender_radius.left;
                            charMetrics.ascender_radius.bottom = pVectorList[i + 2];
                            charMetrics.ascender_radius.top = charMetrics.ascender_radius.bottom;
                            continue;
                        }

                        charMetrics.ascender_radius.left = Math.Min(pVectorList[i + 1], charMetrics.ascender_radius.left);
                        charMetrics.ascender_radius.top = Math.Max(pVectorList[i + 2], charMetrics.ascender_radius.top);
                        charMetrics.ascender_radius.right = Math.Max(pVectorList[i + 1], charMetrics.ascender_radius.right);
                        charMetrics.ascender_radius.bottom = Math.Min(pVectorList[i + 2], charMetrics.ascender_radius.bottom);
                        continue;

                    case WinLaseOpcodes.SVG_OP_CHAR_BASELINE_BOX:
                        if (first_baseline)
                        {
                            first_baseline = false;
                            charMetrics.baseline_radius.left = pVectorList[i + 1];
                            charMetrics.baseline_radius.right = charMetrics.baseline_radius.left;
                            charMetrics.baseline_radius.bottom = pVectorList[i + 2];
                            charMetrics.baseline_radius.top = charMetrics.baseline_radius.bottom;
                            continue;
                        }

                        charMetrics.baseline_radius.left = Math.Min(pVectorList[i + 1], charMetrics.baseline_radius.left);
                        charMetrics.baseline_radius.top = Math.Max(pVectorList[i + 2], charMetrics.baseline_radius.top);
                        charMetrics.baseline_radius.right = Math.Max(pVectorList[i + 1], charMetrics.baseline_radius.right);
                        charMetrics.baseline_radius.bottom = Math.Min(pVectorList[i + 2], charMetrics.baseline_radius.bottom);
                        continue;

                    case WinLaseOpcodes.SVG_OP_CHAR_DESCENDER_BOX:
                        if (first_descender)
                        {
                            first_descender = false;
                            charMetrics.descender_radius.left = pVectorList[i + 1];
                            charMetrics.descender_radius.right = charMetrics.descender_radius.left;
                            charMetrics.descender_radius.bottom = pVectorList[i + 2];
                            charMetrics.descender_radius.top = charMetrics.descender_radius.bottom;
                            continue;
                        }

                        charMetrics.descender_radius.left = Math.Min(pVectorList[i + 1], charMetrics.descender_radius.left);
                        charMetrics.descender_radius.top = Math.Max(pVectorList[i + 2], charMetrics.descender_radius.top);
                        charMetrics.descender_radius.right = Math.Max(pVectorList[i + 1], charMetrics.descender_radius.right);
                        charMetrics.descender_radius.bottom = Math.Min(pVectorList[i + 2], charMetrics.descender_radius.bottom);
                        continue;

                    default:
                        continue;
                }
            }
            return charMetrics;
        }



        /// <summary>
        /// Zeroes every field of the caller's rectangle in place through the reference.
        /// </summary>
        public static void SetRectEmpty(ref Rectangle rect)
        {
            rect.X = 0;
            rect.Y = 0;
            rect.Width = 0;
            rect.Height = 0;
        }

        public static void SetRectTo(ref Rectangle rect, int x, int y, int width, int height)
        {
            rect.X = x;
            rect.Y = y;
            rect.Width = width;
            rect.Height = height;
        }

        /// <summary>
        /// Right minus Left is the width and Top minus Bottom is the negative height, and integer
        /// division truncates toward zero. As a result, odd sizes round X down but Y up: (0,0,5,5)
        /// gives (2,3).
        /// </summary>
        public static Point GetRectCenter(Rectangle rect)
        {
            int x = ((rect.Right - rect.Left) / 2) + rect.Left;
            int y = ((rect.Top - rect.Bottom) / 2) + rect.Bottom;

            Point center = new Point(x, y);
            return center;
        }

        /// <summary>
        /// Keeps the form's location if the form fits entirely within the primary screen's working
        /// area. Otherwise the form's top-left corner is classified against the centre of that
        /// area, not its edges. The form moves up by its height when that corner is in the lower
        /// half, and left by its width when it is in the right half.
        /// </summary>
        public static Point GetOptimumFormLocation(Rectangle formRect)
        {
            Rectangle scrRect = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;

            if (scrRect.Contains(formRect))
            {
                return new Point(formRect.X, formRect.Y);
            }

            // With a working area of 1920 by 1040 centred at (960,520), a 400 by 300 form at
            // (1500,800) runs past the bottom, is coded RIGHT and BOTTOM, and moves to (1100,500).
            int code = ComputeOutCode(formRect.X, formRect.Y, ref scrRect);

            if ((code & drawingutils.LEFT) > 0 &&
                (code & drawingutils.BOTTOM) > 0)
            {
                return new Point(formRect.X, formRect.Y - formRect.Height);
            }
            else if ((code & drawingutils.LEFT) > 0 &&
                     (code & drawingutils.TOP) > 0)
            {
                return new Point(formRect.X, formRect.Y);
            }
            else if ((code & drawingutils.RIGHT) > 0 &&
                     (code & drawingutils.TOP) > 0)
            {
                return new Point(formRect.X - formRect.Width, formRect.Y);
            }
            else if ((code & drawingutils.RIGHT) > 0 &&
                     (code & drawingutils.BOTTOM) > 0)
            {
                return new Point(formRect.X - formRect.Width, formRect.Y - formRect.Height);
            }
            else
            {
                // Reached when the corner lies on a centre line, so one axis gets no bit; the
                // location stays unchanged.
                return new Point(formRect.X, formRect.Y);
            }
        }
        

        public static Rectangle RectangleFToRectangle(RectangleF r)
        {
            // Each field is truncated toward zero independently, so (1.9, -1.9, 3.5, 2.5) becomes
            // (1, -1, 3, 2).
            return new Rectangle((int)r.X, (int)r.Y, (int)r.Width, (int)r.Height);
        }

        //outcodes for clipping
        private const int INSIDE = 0;	// 0000
        /// <summary>
        /// Outcode bits combine with OR. A single computation sets at most one of LEFT and RIGHT
        /// and at most one of BOTTOM and TOP.
        /// </summary>
        private const int LEFT = 1;	// 0001
        private const int RIGHT = 2;	// 0010
        private const int BOTTOM = 4;	// 0100
        private const int TOP = 8;		// 1000

        /// <summary>
        /// Cohen-Sutherland clipping. Each pass accepts when both endpoints are inside, rejects
        /// when both lie beyond the same edge, or otherwise moves one outside endpoint onto the
        /// edge it crosses and recomputes its outcode. Against (0,0,10,10), the line (-5,5)-(5,5)
        /// starts with LEFT on P0, which moves to (0,5), and the line is accepted.
        /// </summary>
        public static bool LineClip(ref RectangleF clipRect, Vector2DD line, ref Vector2DD clippedLine)
        {
            int outcodeP0 = ComputeOutCode(line.x0, line.y0, ref clipRect);
            int outcodeP1 = ComputeOutCode(line.x1, line.y1, ref clipRect);
            bool accept = false;
            int outcodeOut;
            double x = 0;
            double y = 0;
            while (true)
            {

                if (!((outcodeP0 | outcodeP1) > 0))
                {
                    accept = true;
                    break;
                }
                else if ((outcodeP0 & outcodeP1) > 0)
                {
                    break;
                }
                else
                {
                    // P0 is moved first whenever its code is nonzero. Edges are tested in the
                    // order TOP, BOTTOM, RIGHT, LEFT; TOP here means Y beyond clipRect.Bottom, so
                    // the point is placed on y = Bottom. No divisor can be zero, because two
                    // endpoints beyond the same edge would already have been rejected.
                    outcodeOut = outcodeP0 > 0 ? outcodeP0 : outcodeP1;

                    if ((outcodeOut & TOP) > 0)
                    {
                        x = line.x0 + (line.x1 - line.x0) * (clipRect.Bottom - line.y0) / (line.y1 - line.y0);
                        y = clipRect.Bottom;
                    }
                    else if ((outcodeOut & BOTTOM) > 0)
                    {
                        x = line.x0 + (line.x1 - line.x0) * (clipRect.Top - line.y0) / (line.y1 - line.y0);
                        y = clipRect.Top;
                    }
                    else if ((outcodeOut & RIGHT) > 0)
                    {
                        y = line.y0 + (line.y1 - line.y0) * (clipRect.Right - line.x0) / (line.x1 - line.x0);
                        x = clipRect.Right;
                    }
                    else if ((outcodeOut & LEFT) > 0)
                    {
                        y = line.y0 + (line.y1 - line.y0) * (clipRect.X - line.x0) / (line.x1 - line.x0);
                        x = clipRect.X;
                    }

                    // outcodeOut equals outcodeP0 exactly when P0 was chosen, because equal
                    // nonzero codes share bits and end the loop before this point.
                    if (outcodeOut == outcodeP0)
                    {
                        line.x0 = x;
                        line.y0 = y;
                        outcodeP0 = ComputeOutCode(line.x0, line.y0, ref clipRect);
                    }
                    else
                    {
                        line.x1 = x;
                        line.y1 = y;
                        outcodeP1 = ComputeOutCode(line.x1, line.y1, ref clipRect);
                    }
                }
            }
            // clippedLine receives the line as it stands when the loop ends, including after a
            // rejection; the returned flag says whether the segment lies in the rectangle.
            clippedLine = line;
            return accept;
        }



        /// <summary>
        /// Returns false only when both endpoints lie beyond the same edge. Every other line
        /// returns true, including one that passes outside a corner, such as (-5,2) to (2,-5)
        /// against (0,0,10,10).
        /// </summary>
        public static bool RectContainsLine(ref RectangleF clipRect, Vector2DD line)
        {
            int outcodeP0 = ComputeOutCode(line.x0, line.y0, ref clipRect);
            int outcodeP1 = ComputeOutCode(line.x1, line.y1, ref clipRect);
            bool ret = false;

            if (!((outcodeP0 | outcodeP1) > 0))
            {
                ret = true;
            }
            else if ((outcodeP0 & outcodeP1) <= 0)
            {
                ret = true;
            }

            return ret;
        }

        //from wikipedia
        private static int ComputeOutCode(double x, double y, ref RectangleF clipRect)
        {
            // Compares against the rectangle's edges; points exactly on an edge count as inside.
            // Because RectangleF.Top is the smaller Y, a point below it gets BOTTOM and one beyond
            // Bottom gets TOP, matching a Y-up world. LineClip relies on this pairing when
            // choosing which edge to clip against.
            int code = 0;
            if (x < clipRect.X)
            {
                code |= LEFT;
            }
            else if (x > clipRect.Right)
            {
                code |= RIGHT;
            }
            if (y < clipRect.Top)
            {
                code |= BOTTOM;
            }
            else if (y > clipRect.Bottom)
            {
                code |= TOP;
            }
            return code;
        }


        private static int ComputeOutCode(int x, int y, ref Rectangle clipRect)
        {
            // Unlike the float overload, this compares against the rectangle's centre, sorting a
            // point into a quadrant for GetOptimumFormLocation. It uses screen orientation, where
            // smaller Y is TOP.
            Point pt = drawingutils.GetRectCenter(clipRect);
            int code = INSIDE;          // initialised as being inside of clip window

            if (x < pt.X)           // to the left of clip window
            {
                code |= LEFT;
            }
            else if (x > pt.X)      // to the right of clip window
            {
                code |= RIGHT;
            }
            if (y < pt.Y)           // above the clip window
            {
                code |= TOP;
            }
            else if (y > pt.Y)      // below the clip window
            {
                code |= BOTTOM;
            }

            return code;
        }



    }
}
