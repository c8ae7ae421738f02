/*
 * Rewrites laser vector streams held as flat float arrays of (opcode, x, y) triples, with
 * WinLaseOpcodes values stored as floats. Several passes decode the triples into PolyLinePen
 * objects, each a polyline ending at a PLOT or PLOT_DISPLAY_FIRE record together with its pen and
 * duration. They work on those objects and write them back through outputPen and outputPoly, so
 * every pass returns the same triple format and passes can be chained. The passes join pieces that
 * meet, drop nearly collinear nodes, reorder shapes to shorten travel, build an outline and drop
 * repeated polylines, and several print counters to the console.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using CalriNo.LECCommonLib;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// One polyline with its pen number and dot duration. A pen from 0 to 8 is a real pen;
    /// SortPolys also marks single dots with -1 or -2 in dotMarker.
    /// </summary>
    internal class PolyLinePen
    {
        /// <summary>
        /// Point sequence in drawing order. The constructor keeps the caller's list reference, so
        /// ReconnectPolys edits and splices these lists in place when it merges pieces.
        /// </summary>
        List<PointF> points;
        /// <summary>
        /// Pen from the most recent PEN record, clamped by the callers to 0–8; the passes compare
        /// it with the last pen written to decide when to emit a PEN record.
        /// </summary>
        int pen;
        /// <summary>
        /// Dwell written after a single-point poly's PLOT_POINT record; the passes give 10 for
        /// multi-point polys, where outputPoly never reads it.
        /// </summary>
        float duration;
        /// <summary>
        /// Left at 0 except for dots built by SortPolys: -2 when the dot began with FIRE_DISPLAY
        /// and -1 when it began with TRANSITION, which later picks the opening opcode on output.
        /// </summary>
        int dotMarker;

        // Stripped down custom constructor for internal use only. 
        private PolyLinePen(List<PointF> points, int pen, float duration)
        {
            // Stores the reference, not a copy, so later changes through the caller's list show up
            // here and the other way round; dotMarker stays at its default 0.
            this.points = points;
            this.pen = pen;
            this.duration = duration;
        }

        #region Equality comparisons

        // Override the Object.Equals(object o) method:
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            PolyLinePen plp = obj as PolyLinePen;
            if (plp == null)
                return false;
            else
                return Equals(plp);
        }

        /// <summary>
        /// Derived from duration times pen, truncated to int; e.g. duration 10 and pen 3 give 30.
        /// </summary>
        public override int GetHashCode()
        {
            return (int)(duration * pen);
        }

        /// <summary>
        /// Two polylines are equal when they have the same number of points and match point for
        /// point in the same order; pen, duration and dotMarker are not compared, and a reversed
        /// copy of the same shape is not equal. List.Contains in ReconnectPolys and the duplicate
        /// test in DupRemove both go through this.
        /// </summary>
        public bool Equals(PolyLinePen plp)
        {
            if (plp == null)
                return false;

            if (plp.points.Count != points.Count)
                return false;

            for (int i = 0; i < points.Count; i++)
                if(plp.points[i] != points[i])
                    return false;

            return true;
        }

        #endregion

        #region Private static functions for vectors output

        /// <summary>
        /// Emits one PEN triple: the opcode, the pen number in the x slot and 0 in the y slot.
        /// </summary>
        private static void outputPen(List<float> dest, int pen)
        {
            dest.Add((int)WinLaseOpcodes.EEL_VO_PEN);
            dest.Add((float)pen);
            dest.Add(0f);
        }

        /// <summary>
        /// Encodes one polyline as opcode triples, choosing the opcodes by point count. A list with
        /// no points throws on poly[0].
        /// </summary>
        private static void outputPoly(List<float> dest, List<PointF> poly, float duration, bool useFireForDot)
        {
            // A single point becomes a dot: a move record at the point followed by PLOT_POINT.
            // useFireForDot picks FIRE_DISPLAY instead of TRANSITION for the move; SortPolys uses
            // it to restore how the dot started.
            if (poly.Count == 1)
            {
                if (useFireForDot)
                    dest.Add((int)WinLaseOpcodes.EEL_VO_FIRE_DISPLAY);
                else
                    dest.Add((int)WinLaseOpcodes.EEL_VO_TRANSITION);
                dest.Add(poly[0].X);
                dest.Add(poly[0].Y);
                dest.Add((int)WinLaseOpcodes.EEL_VO_PLOT_POINT);
                // PLOT_POINT carries the dwell in its x slot; the parsers in this class read that
                // slot back as the dot duration.
                dest.Add(duration);
                dest.Add(0f);
                return;
            }

            //  Assume a complete poly
            dest.Add((int)WinLaseOpcodes.EEL_VO_TRANSITION);
            dest.Add(poly[0].X);
            dest.Add(poly[0].Y);

            // Two points give TRANSITION then PLOT_DISPLAY_FIRE, a one-segment poly in two
            // records.
            if (poly.Count == 2)
            {
                dest.Add((int)WinLaseOpcodes.EEL_VO_PLOT_DISPLAY_FIRE);
                dest.Add(poly[1].X);
                dest.Add(poly[1].Y);
                return;
            }

            // The last point gets the terminal opcode EEL_VO_PLOT
            for (int i = 1; i < poly.Count; i++)
            {
                // Three or more points: the second gets DISPLAY, inner ones LINETO and the last
                // PLOT, so four points give TRANSITION p0, DISPLAY p1, LINETO p2, PLOT p3. The
                // parsers here finish a poly on PLOT or PLOT_DISPLAY_FIRE, so the last opcode has
                // to be one of those.
                if (i == 1)
                    dest.Add((int)WinLaseOpcodes.EEL_VO_DISPLAY);
                else if (i == poly.Count - 1)
                    dest.Add((int)WinLaseOpcodes.EEL_VO_PLOT);
                else
                    dest.Add((int)WinLaseOpcodes.EEL_VO_LINETO);
                dest.Add(poly[i].X);
                dest.Add(poly[i].Y);
            }

            return;
        }

        #endregion

        #region Public static utilities for optimization

        public static readonly string LIBRARY = "Vector Optimization";
		public static readonly string AUTHOR = " by Alex Sample";
		public static readonly string COPYRIGHT = "Copyright 2012 Alex Sample\n";
		public static readonly string VERSION = " Version 1.04.00\n";
		public static readonly string EMAIL = "eMail: alex.sample@mail.example\n";

        /// <summary>
        /// Bounding box of every point carried by a move or draw record; PEN, PLOT_POINT and other
        /// opcodes are skipped because their x and y slots hold other data. With no such records
        /// the extremes keep their start values and the width and height come out negative.
        /// </summary>
        public static RectangleF getBounds(float[] vectors)
        {
            int i = 0;
            int j = vectors.Length - 2;
            float hi_y = float.MinValue, lo_y = float.MaxValue;
            float lo_x = float.MaxValue, hi_x = float.MinValue;

            // Loops while a full triple remains: with i < Length - 2, i + 2 is still in range, and
            // a trailing one or two floats are ignored.
            while (i < j)
            {
                WinLaseOpcodes op;
                float x, y;

                op = (WinLaseOpcodes)(int)vectors[i++];
                x = vectors[i++];
                y = vectors[i++];
                // continue skips the min/max updates for records that aren't point records.
                switch (op)
                {
                    case WinLaseOpcodes.EEL_VO_TRANSITION:
                    case WinLaseOpcodes.EEL_VO_PLOT_DISPLAY_FIRE:
                    case WinLaseOpcodes.EEL_VO_DISPLAY:
                    case WinLaseOpcodes.EEL_VO_LINETO:
                    case WinLaseOpcodes.EEL_VO_PLOT:
                    case WinLaseOpcodes.EEL_VO_FIRE_DISPLAY:
                        break;
                    default:
                        continue;
                }

                if (x > hi_x)
                    hi_x = x;
                if (x < lo_x)
                    lo_x = x;
                if (y > hi_y)
                    hi_y = y;
                if (y < lo_y)
                    lo_y = y;
            }

            // The rectangle's Y is set to the highest y rather than the lowest; Width and Height
            // are the x and y spans, which is what ReconnectPolys and ShrinkWrap read.
            return new RectangleF(lo_x, hi_y, hi_x - lo_x, hi_y - lo_y);
        }

        /// <summary>
        /// True when any point differs from the first, so [A, A] or [A, A, A] is not a real poly.
        /// The list must hold at least one point.
        /// </summary>
        static bool IsRealPoly(List<PointF> points)
        {
            int count = points.Count;
            PointF p0 = points[0];

            for (int i = 1; i < count; i++)
            {
                if (points[i] != p0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Joins open pieces of each pen into longer polylines. First pass: each finished piece is
        /// emitted at once if it closes on itself, or else matched against stored open pieces of
        /// its pen by an exactly equal end point and spliced, repeating until it closes or finds no
        /// partner. Second pass: leftover open pieces are joined greedily when end points lie
        /// within the gap distance, then optionally closed, and written grouped by pen after
        /// everything from the first pass.
        /// </summary>
        public static float[] ReconnectPolys(float[] vectors, float gap_dist_percent, bool close_open_polys)
        {
            RectangleF bounds = getBounds(vectors);

            // Get the larger dimension
            float diameter = bounds.Width;
            if (bounds.Height > diameter)
                diameter = bounds.Height;

            // The gap is a percentage of the larger bounds side: for a 200 by 100 drawing and
            // gap_dist_percent 2, diameter is 200 and gap_dist is 4.
            float gap_dist = diameter * gap_dist_percent / 100;

            List<float>        dest = new List<float>();
            // One dictionary per pen 0–8, mapping each end point of an open piece to that piece;
            // an open piece sits under both its first and last point, so a new piece can find a
            // partner at either end.
            Dictionary<PointF, PolyLinePen>[] list = new Dictionary<PointF, PolyLinePen>[9];

            for (int i = 0; i < 9; i++)
                list[i] = new Dictionary<PointF, PolyLinePen>();
            
            int i_pt = 0;
            int jj = vectors.Length - 2;

            int cur_pen = 0;
            int prev_pen = 0;

            List<PointF> polyline = null;

            // These counters only feed the console report at the end.
            int already_complete = 0;
            int merges_done = 0;
            int late_merges = 0;
            int forced_closings = 0;
            int created_polys = 0;
            int created_opens = 0;

            while (i_pt < jj)
            {
                WinLaseOpcodes op;
                float x, y;

                op = (WinLaseOpcodes)(int)vectors[i_pt++];
                x = vectors[i_pt++];
                y = vectors[i_pt++];

                switch (op)
                {
                    case WinLaseOpcodes.EEL_VO_TRANSITION:
                        polyline = new List<PointF>();
                        polyline.Add(new PointF(x, y));
                        break;

                    case WinLaseOpcodes.EEL_VO_PLOT_DISPLAY_FIRE:
                    case WinLaseOpcodes.EEL_VO_DISPLAY:
                    case WinLaseOpcodes.EEL_VO_LINETO:
                    case WinLaseOpcodes.EEL_VO_PLOT:
                        // A drawing record needs a preceding TRANSITION; otherwise polyline is
                        // null here.
                        polyline.Add(new PointF(x, y));

                        if (op == WinLaseOpcodes.EEL_VO_PLOT_DISPLAY_FIRE ||
                            op == WinLaseOpcodes.EEL_VO_PLOT)
                        {
                            // Tells whether the piece closed as read or only after merges, which
                            // picks the counter to bump.
                            bool is_first = true;

                            Dictionary<PointF, PolyLinePen> polys_list = list[cur_pen];

                            // Loop to allow for multiple iterations of this code after a merge
                            while (true)
                            {
                                PointF first_point = polyline[0];
                                PointF last_point = polyline[polyline.Count - 1];

                                // A closed piece that moves is written right away with duration
                                // 10, after a PEN record if the pen changed since the last output;
                                // prev_pen starts at 0, so a stream that stays on pen 0 gets no
                                // PEN record.
                                if (first_point == last_point)
                                {
                                    // A closed piece whose points are all the same spot isn't
                                    // written here; it drops through to the end-point lookup and
                                    // is stored under a single key.
                                    if (IsRealPoly(polyline))
                                    {
                                        if (prev_pen != cur_pen)
                                        {
                                            outputPen(dest, cur_pen);
                                            prev_pen = cur_pen;
                                        }

                                        outputPoly(dest, polyline, 10, false);

                                        polyline = null;

                                        if (is_first)
                                            already_complete++;
                                        else
                                            created_polys++;
                                        break;
                                    }
                                }

                                // else not yet complete

                                PolyLinePen plp = null;

                                // The first point is tried before the last, so a piece keyed at
                                // this piece's first point wins even if another piece matches its
                                // last point.
                                if (polys_list.ContainsKey(first_point))
                                {
                                    plp = polys_list[first_point];
                                }
                                else if (polys_list.ContainsKey(last_point))
                                {
                                    plp = polys_list[last_point];
                                }

                                // Otherwise there is no existing end point match
                                if (plp == null)
                                {
                                    // Store this new sub-poly
                                    plp = new PolyLinePen(polyline, cur_pen, 10);
                                    polyline = null;

                                    // The second key is skipped when both ends are equal, since
                                    // Dictionary.Add throws on a repeated key.
                                    polys_list.Add(first_point, plp);

                                    if (last_point != first_point)
                                        polys_list.Add(last_point, plp);

                                    break;
                                }

                                // we have a possibly open sub-poly to merge

                                List<PointF> plPoints = plp.points;

                                // Both keys of the partner are removed before splicing because its
                                // end points change; the merged piece then goes round the loop
                                // again, where it may close or meet a further piece.
                                polys_list.Remove(plPoints[0]);
                                polys_list.Remove(plPoints[plPoints.Count - 1]);

                                // Four orientations, each dropping one copy of the shared point.
                                // E.g. this = [P, Q] and that = [Q, R]: that starts where this
                                // ends, giving [P, Q, R]. If that were [R, Q], only the fourth
                                // test holds: [R] plus reversed [Q, P] gives [R, Q, P].
                                if (plPoints[0] == last_point)
                                {
                                    // [ this ] + [ that ]
                                    polyline.RemoveAt(polyline.Count - 1);
                                    polyline.AddRange(plPoints);
                                }
                                else if (first_point == plPoints[plPoints.Count - 1])
                                {
                                    // [ that ] + [ this ]
                                    plPoints.RemoveAt(plPoints.Count - 1);
                                    plPoints.AddRange(polyline);
                                    polyline = plPoints;
                                }
                                else if (plPoints[0] == first_point)
                                {
                                    // [ this reversed ] + [ that ]
                                    polyline.Reverse();
                                    polyline.RemoveAt(polyline.Count - 1);
                                    polyline.AddRange(plPoints);
                                }
                                else if (last_point == plPoints[plPoints.Count - 1])
                                {
                                    // [ that ] + [ this reversed ]
                                    plPoints.RemoveAt(plPoints.Count - 1);
                                    polyline.Reverse();
                                    plPoints.AddRange(polyline);
                                    polyline = plPoints;
                                }
                                merges_done++;
                                is_first = false;
                            } // while(true)

                        } // if dot or dic
                        break;

                    case WinLaseOpcodes.EEL_VO_PEN:
                        // Pen numbers outside 0–8 fall back to 0, keeping the index inside list.
                        cur_pen = (int)x;
                        if (cur_pen < 0 || cur_pen > 8)
                            cur_pen = 0;
                        break;

                    default:

                        // Records read while no piece is open, such as unknown opcodes, are copied
                        // through in stream order, so they come out before the leftover open
                        // pieces written at the end.
                        if (polyline != null)
                        {
                            // While a piece is open, the only other record accepted is the
                            // PLOT_POINT of a one-point piece, i.e. a dot; anything else throws.
                            if (op != WinLaseOpcodes.EEL_VO_PLOT_POINT ||
                                polyline.Count != 1)
                                throw new Exception("Bad opcode sequence encountered!");

                            if (prev_pen != cur_pen)
                            {
                                outputPen(dest, cur_pen);
                                prev_pen = cur_pen;
                            }

                            // Dots skip joining and go out at once, with the duration taken from
                            // the PLOT_POINT's x slot.
                            outputPoly(dest, polyline, x, false);

                            polyline = null;
                            continue;
                        }

                        // Remember, pen is handled above - op should never be EEL_VO_PEN

                        dest.Add((int)op);
                        dest.Add(x);
                        dest.Add(y);
                        break;
                } // end switch op
            } // end while moving through source vectors

            // Anything left in lists are still open sub-polys

            // For each gap distance, compare vector lengths using Product method
            float gap_dist_squared = gap_dist * gap_dist;

            // Second pass, pen by pen: whatever is still in the dictionaries is open or a single
            // repeated point. A PEN record is written only for pens with leftovers that differ
            // from the last pen written.
            for (int i_pen = 0; i_pen < list.Length; i_pen++)
            {
                Dictionary<PointF,PolyLinePen>.ValueCollection polys_list = list[i_pen].Values;

                if (polys_list.Count > 0)
                {
                    if (prev_pen != i_pen)
                    {
                        outputPen(dest, i_pen);
                        prev_pen = i_pen;
                    }

                    //  Make a list out of the Dictionary.Values collection
                    List<PolyLinePen> polylist = new List<PolyLinePen>();

                    // List all sub-poly end points
                    foreach (PolyLinePen plp in polys_list)
                    {
                        // Each open piece sits under two keys; Contains goes through the Equals
                        // override, so this drops the second reference and also any other piece
                        // with the identical point sequence.
                        if(!polylist.Contains(plp))
                            polylist.Add(plp);
                    }

                    // Greedy: take the first piece A and look for the first later piece B with an
                    // end within the gap. On a match A is folded into B, which stays in the list
                    // and can absorb more pieces when its own turn comes; otherwise A is closed or
                    // left open and written.
                    while (polylist.Count > 0)
                    {
                        PolyLinePen plpA = polylist[0];
                        polylist.RemoveAt(0);

                        //  Get this poly's end points
                        PointF p0 = plpA.points[0];
                        PointF p3 = plpA.points[plpA.points.Count - 1];

                        //  Loop through the remaining polys for one within the gap distance
                        for (int index = 0; index < polylist.Count; index++)
                        {
                            PolyLinePen plpB = polylist[index];
                            //  Get distant poly's end points
                            PointF p6 = plpB.points[0];
                            PointF p9 = plpB.points[plpB.points.Count - 1];

                            //  d = p9 - p0
                            float y_dist = p9.Y - p0.Y;
                            float x_dist = p9.X - p0.X;

                            // Squared distance against the squared gap avoids a square root: with
                            // gap_dist 4, ends 3 apart in x and 3 in y give 18, which is over 16,
                            // so no join.
                            float product = y_dist * y_dist + x_dist * x_dist;

                            //  If this distance to p9 is small enough...
                            if (product <= gap_dist_squared)
                            {
                                //  Connect p9 to p0
                                plpB.points.AddRange(plpA.points);
                                // Both end points are kept, so the gap becomes a drawn segment;
                                // nulling plpA marks it as absorbed so it isn't written below.
                                plpA = null;
                                late_merges++;
                                break;
                            }

                            //  d = p9 - p3
                            y_dist = p9.Y - p3.Y;
                            x_dist = p9.X - p3.X;

                            product = y_dist * y_dist + x_dist * x_dist;

                            //  If this distance to p9 is small enough...
                            if (product <= gap_dist_squared)
                            {
                                //  Reverse direction of vector A
                                plpA.points.Reverse();
                                //  Connect p9 to p3
                                plpB.points.AddRange(plpA.points);
                                plpA = null;
                                late_merges++;
                                break;
                            }

                            //  d = p6 - p3
                            y_dist = p6.Y - p3.Y;
                            x_dist = p6.X - p3.X;

                            product = y_dist * y_dist + x_dist * x_dist;

                            //  If this distance to p6 is small enough...
                            if (product <= gap_dist_squared)
                            {
                                //  Connect p6 to p3
                                plpB.points.InsertRange(0, plpA.points);
                                plpA = null;
                                late_merges++;
                                break;
                            }

                            //  d = p6 - p0
                            y_dist = p6.Y - p0.Y;
                            x_dist = p6.X - p0.X;

                            product = y_dist * y_dist + x_dist * x_dist;

                            //  If this distance to p6 is small enough...
                            if (product <= gap_dist_squared)
                            {
                                //  Reverse direction of vectorA
                                plpA.points.Reverse();
                                //  Connect p6 to p0
                                plpB.points.InsertRange(0, plpA.points);
                                plpA = null;
                                late_merges++;
                                break;
                            }
                        }

                        if (plpA != null)
                        {
                            // This braceless if covers the whole if/else below, so a piece already
                            // closed is written as is. An open piece gets p0 appended when
                            // close_open_polys is set, or otherwise only when its own ends lie
                            // within the gap.
                            if(p0 != p3)
                            if (close_open_polys)
                            {
                                // Always close the poly
                                plpA.points.Add(p0);
                                forced_closings++;
                            }
                            else
                            {
                                float y_dist, x_dist, product;

                                y_dist = p3.Y - p0.Y;
                                x_dist = p3.X - p0.X;
                                product = y_dist * y_dist + x_dist * x_dist;

                                // Close the poly if it's close enough
                                if (product <= gap_dist_squared)
                                {
                                    plpA.points.Add(p0);
                                    forced_closings++;
                                }
                                else
                                    created_opens++;
                            }

                            // Leftover pieces go out with duration 10 and count as created polys
                            // whether or not they were closed.
                            outputPoly(dest, plpA.points, 10, false);
                            created_polys++;
                        }

                    } // while polys in list
                }// if count > 0
            }// for each pen

            // The counters go to standard output; the caller only gets the array.
            Console.Out.WriteLine("Already complete: " + already_complete.ToString());
            Console.Out.WriteLine("Merges done: " + merges_done.ToString());
            Console.Out.WriteLine("Late merges done: " + late_merges.ToString());
            Console.Out.WriteLine("Forced closings: " + forced_closings.ToString());
            Console.Out.WriteLine("New polys created: " + created_polys.ToString());
            Console.Out.WriteLine("Open polys output: " + created_opens.ToString());

            return dest.ToArray();
        }

        /// <summary>
        /// Drops interior nodes where the path turns less than degrees_tolerance in total. It
        /// streams the records while holding back an anchor (first_*) and one pending point
        /// (mid_*); each new LINETO or PLOT decides whether the pending point is dropped or
        /// written. Other records flush what is held and pass through. A DISPLAY that doesn't
        /// directly follow a TRANSITION, or a LINETO or PLOT without both held points, throws.
        /// </summary>
        public static float[] ReduceNodes(float[] vectors, double degrees_tolerance)
        {
            List<float> dest = new List<float>();

            // E.g. a tolerance of 2 degrees gives about 0.0349 radians.
            double reduction_ceiling_rad = degrees_tolerance * Math.PI / 180.0;

            int i = 0;
            int jj = vectors.Length - 2;

            WinLaseOpcodes first_op = (WinLaseOpcodes)30;
            float first_x = 0, first_y = 0;
            WinLaseOpcodes mid_op = (WinLaseOpcodes)30;
            float mid_x = 0, mid_y = 0;
            // 0: nothing held; 1: anchor only, just after a TRANSITION; 2: anchor and pending
            // point.
            int latent_pair = 0;

            // Turning summed over the points dropped since the last kept one, so a slow curve
            // can't be flattened away one small step at a time.
            double total_angle = 0;

            int reduced = 0;
            int repeated_points = 0;
            int repeated_points_as_first_pair = 0;
            int converted_to_single_line = 0;
            int original_polyline_count = 0;
            int untouched = 0;

            while (i < jj)
            {
                WinLaseOpcodes op;
                float x, y;

                op = (WinLaseOpcodes)(int)vectors[i++];
                x = vectors[i++];
                y = vectors[i++];

                bool repeat;
                float d_x0, d_y0, d_x1, d_y1;
                double theta0, theta1, angle;

                switch (op)
                {
                    case WinLaseOpcodes.EEL_VO_TRANSITION:

                        // The TRANSITION is held, not written, until later records decide what
                        // follows it.
                        first_op = op;
                        first_x = x;
                        first_y = y;
                        latent_pair = 1;
                        total_angle = 0;
                        continue;

                    case WinLaseOpcodes.EEL_VO_DISPLAY:

                        original_polyline_count++;

                        // A DISPLAY is only valid as the second point of a poly; it becomes the
                        // pending point.
                        if (latent_pair == 1)
                        {
                            latent_pair = 2;
                            mid_op = op;
                            mid_x = x;
                            mid_y = y;
                            continue;
                        }
                        throw new Exception("Something went wrong!");

                    case WinLaseOpcodes.EEL_VO_LINETO:
                    case WinLaseOpcodes.EEL_VO_PLOT:

                        if (latent_pair == 2)
                        {
                            repeat = false;
                            // Direction into the pending point and direction out of it toward the
                            // new point.
                            d_x0 = mid_x - first_x;
                            d_y0 = mid_y - first_y;
                            d_x1 = x - mid_x;
                            d_y1 = y - mid_y;

                            // A zero-length step on either side means the pending point repeats a
                            // neighbour; it is dropped without changing total_angle.
                            if ((d_x0 == 0.0f && d_y0 == 0.0f) ||
                                (d_x1 == 0.0f && d_y1 == 0.0f))
                            {
                                repeat = true;
                                repeated_points++;

                                if (d_x0 == 0.0f && d_y0 == 0.0f)
                                    repeated_points_as_first_pair++;
                            }
                            else
                            {
                                // Turning right is in negative Y
                                theta0 = Math.Atan2(d_y0, d_x0);
                                theta1 = Math.Atan2(d_y1, d_x1);
                                // The difference of two atan2 results lies in (-2π, 2π); one fold
                                // brings it to [-π, π]. E.g. headings 170° then -170° give -340°,
                                // folded to +20°.
                                angle = theta1 - theta0;
                                if (angle > Math.PI)
                                    angle -= Math.PI * 2.0;
                                if (angle < -Math.PI)
                                    angle += Math.PI * 2.0;

                                total_angle += angle;

                                // With a 2-degree tolerance, (0,0) → (10,0) → (20,0.1) turns about
                                // 0.57 degrees, so (10,0) is dropped.
                                if (Math.Abs(total_angle) <= reduction_ceiling_rad)
                                    repeat = true;
                            }

                            if (repeat)
                            {
                                reduced++;

                                // When the anchor is the TRANSITION, the pending point has to keep
                                // its DISPLAY opcode, so only its coordinates move forward.
                                if (first_op == WinLaseOpcodes.EEL_VO_TRANSITION)
                                {
                                    if (op == WinLaseOpcodes.EEL_VO_PLOT)
                                    {
                                        dest.Add((int)first_op);
                                        dest.Add(first_x);
                                        dest.Add(first_y);
                                        // A poly reduced to its two ends is re-encoded as
                                        // TRANSITION plus PLOT_DISPLAY_FIRE, the same two-record
                                        // form outputPoly uses; the break writes the second
                                        // record.
                                        op = WinLaseOpcodes.EEL_VO_PLOT_DISPLAY_FIRE;
                                        latent_pair = 0;
                                        converted_to_single_line++;
                                        break;
                                    }
                                    mid_x = x;
                                    mid_y = y;
                                    continue;
                                }
                                else
                                {
                                    // Interior anchor: on PLOT the anchor is written and the PLOT
                                    // itself is written after the switch; otherwise the new point
                                    // becomes the pending one with its own opcode.
                                    if (op == WinLaseOpcodes.EEL_VO_PLOT)
                                    {
                                        dest.Add((int)first_op);
                                        dest.Add(first_x);
                                        dest.Add(first_y);
                                        latent_pair = 0;
                                        break;
                                    }
                                    mid_op = op;
                                    mid_x = x;
                                    mid_y = y;
                                    continue;
                                }
                            }

                            // The pending point is kept: the turn total restarts, the anchor is
                            // written, and on PLOT the pending point is written too before the
                            // PLOT that follows the switch.
                            total_angle = 0;
                            untouched++;

                            // output the unreduced early pair, then save the latter ones
                            dest.Add((int)first_op);
                            dest.Add(first_x);
                            dest.Add(first_y);

                            if (op == WinLaseOpcodes.EEL_VO_PLOT)
                            {
                                dest.Add((int)mid_op);
                                dest.Add(mid_x);
                                dest.Add(mid_y);
                                latent_pair = 0;
                                break;
                            }

                            // Shift the window: the pending point becomes the anchor and the new
                            // point the pending one.
                            first_op = mid_op;
                            first_x = mid_x;
                            first_y = mid_y;

                            mid_op = op;
                            mid_x = x;
                            mid_y = y;

                            continue;
                        }
                        throw new Exception("Something went wrong!");

                    default:

                        // Any other opcode first flushes the held records in order, so e.g.
                        // TRANSITION followed by PLOT_DISPLAY_FIRE passes through unchanged.
                        if (latent_pair > 0)
                        {
                            dest.Add((int)first_op);
                            dest.Add(first_x);
                            dest.Add(first_y);

                            if (latent_pair > 1)
                            {
                                dest.Add((int)mid_op);
                                dest.Add(mid_x);
                                dest.Add(mid_y);
                            }

                            latent_pair = 0;
                        }
                        break;
                }

                // Reached by the break paths only; every continue above skips this write.
                dest.Add((int)op);
                dest.Add(x);
                dest.Add(y);
            }

            Console.Out.WriteLine("Untouched: " + untouched.ToString());
            Console.Out.WriteLine("Total reduced: " + reduced.ToString());
            Console.Out.WriteLine("Repeated points: " + repeated_points.ToString());
            Console.Out.WriteLine("Repeated points as first pair: " + repeated_points_as_first_pair.ToString());
            Console.Out.WriteLine("Converted to single lines: " + converted_to_single_line.ToString());
            Console.Out.WriteLine("Total polylines found: " + original_polyline_count.ToString());

            return dest.ToArray();
        }

        //  start_x and start_y are the coordinates in LE space where the note is currently pointing
        public static float[] SortPolys(float[] vectors, float start_x, float start_y)
        {
            // Reorders shapes to shorten moves between them. Records other than shapes and PEN are
            // copied first in their original order, and PEN records are consumed and reapplied per
            // shape. Shapes are then picked greedily: the next is the one whose first point lies
            // nearest the current position, starting at (start_x, start_y), and the position moves
            // to its last point. Shapes are never reversed.
            List<float> dest = new List<float>();

            List<PolyLinePen> polyCorral = new List<PolyLinePen>();

            int i = 0;
            int jj = vectors.Length - 2;

            int new_pen = 0;
            List<PointF> polyline = null;

            // Remembers whether the current shape started with FIRE_DISPLAY or TRANSITION; only
            // dots read it.
            WinLaseOpcodes first_op = WinLaseOpcodes.EEL_VO_FIRE_DISPLAY;
            
            while (i < jj)
            {
                WinLaseOpcodes op;
                float x, y;

                op = (WinLaseOpcodes)(int)vectors[i++];
                x = vectors[i++];
                y = vectors[i++];

                switch (op)
                {
                    case WinLaseOpcodes.EEL_VO_TRANSITION:
                    case WinLaseOpcodes.EEL_VO_FIRE_DISPLAY:
                        first_op = op;
                        polyline = new List<PointF>();
                        polyline.Add(new PointF(x, y));
                        break;

                    case WinLaseOpcodes.EEL_VO_PLOT_DISPLAY_FIRE:
                    case WinLaseOpcodes.EEL_VO_DISPLAY:
                    case WinLaseOpcodes.EEL_VO_LINETO:
                    case WinLaseOpcodes.EEL_VO_PLOT:
                        polyline.Add(new PointF(x, y));
                        if (op == WinLaseOpcodes.EEL_VO_PLOT_DISPLAY_FIRE ||
                            op == WinLaseOpcodes.EEL_VO_PLOT)
                        {
                            PolyLinePen plp = new PolyLinePen(polyline, new_pen, 10);
                            
                            polyCorral.Add(plp);

                            polyline = null;
                        }
                        break;

                    case WinLaseOpcodes.EEL_VO_PLOT_POINT:
                        // Dots carry a negative marker: -2 when started with a fire, -1 otherwise
                        int dot_pen = -1;
                        if (first_op == WinLaseOpcodes.EEL_VO_FIRE_DISPLAY)
                            dot_pen = -2;

                        // A PLOT_POINT finishes a one-point shape (a dot) whose duration is the x
                        // slot; dot_pen goes into dotMarker to pick the opening opcode on output.
                        PolyLinePen dot = new PolyLinePen(polyline, new_pen, x);
                        dot.dotMarker = dot_pen;
                        polyCorral.Add(dot);

                        polyline = null;
                        continue;

                    case WinLaseOpcodes.EEL_VO_PEN:
                        // PEN records aren't copied; each shape carries its pen and a PEN record
                        // is written before a shape only when the pen changes.
                        new_pen = (int)x;
                        if (new_pen < 0 || new_pen > 8)
                            new_pen = 0;
                        continue;

                    default:
                        // Copied at once, so these records end up ahead of every shape in the
                        // result.
                        dest.Add((int)op);
                        dest.Add(x);
                        dest.Add(y);
                        continue;
                }// switch
            }

            // Starts at 0, so shapes on pen 0 before any pen change get no PEN record.
            int curr_pen_state = 0;
            PointF curpos = new PointF(start_x, start_y);

            while (polyCorral.Count > 0)
            {
                float near_dist = float.MaxValue;
                int near_index = -1;
                // Linear scan for the nearest start by squared distance. Ties keep the earlier
                // shape because only a strictly smaller value replaces the best: from (0,0),
                // starts at (5,0) and (3,4) both give 25, so the one listed first wins.
                for(int j = 0; j < polyCorral.Count; j++)
                {
                    PointF p0 = polyCorral[j].points[0];

                    float x = p0.X - curpos.X;
                    
                    float product = x * x;

                    // If the x part alone already exceeds the best, adding the y part can't help,
                    // so it is skipped.
                    if (product > near_dist)
                        continue;
                    
                    float y =  p0.Y - curpos.Y;
                    product += y * y;
                    
                    if (product >= near_dist)
                        continue;
                    
                    near_dist = product;
                    near_index = j;

                    // An exact hit can't be beaten, so the scan stops.
                    if (product == 0.0f)
                        break;
                }

                PolyLinePen plp = polyCorral[near_index];
                polyCorral.RemoveAt(near_index);

                curpos = plp.points[plp.points.Count - 1];

                // A PEN record is written only when the shape's pen differs from the last one
                // written.
                if ((plp.pen >= 0) && (plp.pen != curr_pen_state))
                {
                    curr_pen_state = plp.pen;

                    outputPen(dest, curr_pen_state);
                }

                // Only dots that began with TRANSITION (marker -1) are written with TRANSITION
                // again; every other shape passes true, which outputPoly reads only for one-point
                // shapes.
                bool modeFired = true;
                if (plp.dotMarker == -1)
                    modeFired = false;

                outputPoly(dest, plp.points, plp.duration, modeFired);
            }
            
            return dest.ToArray();
        }

        /// <summary>
        /// Builds one closed outline around the drawing. The x range is cut into numslices + 1 bins
        /// whose centres lie numslices steps apart; each drawn segment spreads its y values across
        /// the bins it spans, keeping each bin's highest and lowest y. The outline runs left to
        /// right along the highest values and back along the lowest, is closed, encoded with
        /// outputPoly and passed through ReduceNodes with a 2-degree tolerance.
        /// </summary>
        public static float[] ShrinkWrap(float[] vectors, int numslices)
        {
            RectangleF bounds = getBounds(vectors);

            float lo_x = bounds.Left;
            //  Use one extra slice on each end to give some distance outside the object
            int slices = numslices + 1;

            //  Width of each slice
            float slice_width = bounds.Width / numslices;
            // Adding half a width before truncating rounds to the nearest bin centre at lo_x + k *
            // slice_width.
            float half_width = slice_width / 2.0f;

            //  Arrays to hold max and min values along the X axis - or we could use the first two slices
            //  if we knew exactly how much extra slice we were going to use.
            float[] hi_y2 = new float[slices];
            float[] lo_y2 = new float[slices];

            // Sentinels mark bins no segment reached; those bins are left out of the outline.
            for (int i = 0; i < slices; i++)
            {
                hi_y2[i] = float.MinValue;
                lo_y2[i] = float.MaxValue;
            }

            int index = 0;
            int jj = vectors.Length - 2;

            //  previous points for intercepts
            PointF prevpt = PointF.Empty;
            PointF currpt = PointF.Empty;

            while (index < jj)
            {
                WinLaseOpcodes op;
                float x, y;

                op = (WinLaseOpcodes)(int)vectors[index++];
                x = vectors[index++];
                y = vectors[index++];

                switch (op)
                {
                    case WinLaseOpcodes.EEL_VO_TRANSITION:
                        prevpt = new PointF(x, y);
                        break;

                    case WinLaseOpcodes.EEL_VO_PLOT_DISPLAY_FIRE:
                    case WinLaseOpcodes.EEL_VO_DISPLAY:
                    case WinLaseOpcodes.EEL_VO_LINETO:
                    case WinLaseOpcodes.EEL_VO_PLOT:

                        currpt = new PointF(x, y);
                        // E.g. x from 0 to 100 with numslices 10: slice_width 10 and half_width 5,
                        // so x = 23 gives (23 + 5) / 10 = 2.8, bin 2, and x = 100 gives 10.5, bin
                        // 10, the last of 11.
                        int sl0 = (int)((prevpt.X - lo_x + half_width) / slice_width);
                        int sl1 = (int)((currpt.X - lo_x + half_width) / slice_width);

                        float y0 = prevpt.Y;
                        float y1 = currpt.Y;

                        // Order the bins left to right, swapping the y values with them so y0
                        // stays with sl0.
                        if (sl1 < sl0)
                        {
                            int swap0 = sl0;
                            sl0 = sl1;
                            sl1 = swap0;

                            float swap1 = y0;
                            y0 = y1;
                            y1 = swap1;
                        }

                        // Clamp both bin indexes into the array.
                        if (sl0 < 0)
                            sl0 = 0;
                        if (sl0 >= slices)
                            sl0 = slices - 1;

                        if (sl1 < 0)
                            sl1 = 0;
                        if (sl1 >= slices)
                            sl1 = slices - 1;

                        // y steps linearly from y0 to y1 over the bins spanned: y 0 to 30 across
                        // bins 2 to 5 gives yinc 10 and values 0, 10, 20, 30. A segment inside one
                        // bin records only its start y0.
                        float yinc = 0;
                        if (sl1 != sl0)
                            yinc = (y1 - y0) / (sl1 - sl0);

                        for (int sl = sl0; sl <= sl1; sl++)
                        {
                            if (y0 > hi_y2[sl])
                                hi_y2[sl] = y0;
                            if (y0 < lo_y2[sl])
                                lo_y2[sl] = y0;
                            y0 += yinc;
                        }
                        prevpt = currpt;
                        break;
                }
            }

            // Top edge: each reached bin adds (bin x, highest y), left to right.
            List<PointF> poly = new List<PointF>();
            float slice_x = lo_x;
            for (int i = 0; i < slices; i++)
            {
                if (hi_y2[i] != float.MinValue)
                    poly.Add(new PointF(slice_x, hi_y2[i]));
                slice_x += slice_width;
            }

            // Bottom edge in reverse: slice_x now sits one step past the last bin, so it is
            // stepped back before use. With no drawn segments poly stays empty and poly[0] below
            // throws.
            for (int i = slices - 1; i >= 0; i--)
            {
                slice_x -= slice_width;
                if (lo_y2[i] != float.MaxValue)
                    poly.Add(new PointF(slice_x, lo_y2[i]));
            }
            // Close the poly
            poly.Add(poly[0]);
            
            List<float> dl = new List<float>();

            outputPoly(dl, poly, 10, false);

            // outputPoly yields TRANSITION, DISPLAY, LINETO and PLOT records, the form ReduceNodes
            // reads, which then removes bin points lying nearly on a straight line.
            return ReduceNodes(dl.ToArray(), 2);
        }

        /// <summary>
        /// Removes polylines that repeat an earlier polyline of the same pen point for point.
        /// Completed polylines are collected per pen, while dots and other records are written as
        /// they are read; the unique polylines are then appended grouped by pen 0 to 8, each group
        /// after its own PEN record. The original interleaving of pens, and of polylines with other
        /// records, is not kept.
        /// </summary>
        public static float[] DupRemove(float[] vectors)
        {
            List<float> dest = new List<float>();

            // One list per pen 0–8; a polyline is compared only with others of its pen, so the
            // same shape on two pens is kept twice.
            List<PolyLinePen>[] list = new List<PolyLinePen>[9];

            for (int i = 0; i < 9; i++)
                list[i] = new List<PolyLinePen>();
            
            int i_pts = 0;
            int jj = vectors.Length - 2;

            int cur_pen = 0;
            int prev_pen = 0;

            List<PointF> polyline = null;

            int dup_count = 0;
            while (i_pts < jj)
            {
                WinLaseOpcodes op;
                float x, y;

                op = (WinLaseOpcodes)(int)vectors[i_pts++];
                x = vectors[i_pts++];
                y = vectors[i_pts++];

                switch (op)
                {
                    case WinLaseOpcodes.EEL_VO_TRANSITION:
                        polyline = new List<PointF>();
                        polyline.Add(new PointF(x, y));
                        break;

                    case WinLaseOpcodes.EEL_VO_PLOT_DISPLAY_FIRE:
                    case WinLaseOpcodes.EEL_VO_DISPLAY:
                    case WinLaseOpcodes.EEL_VO_LINETO:
                    case WinLaseOpcodes.EEL_VO_PLOT:
                        polyline.Add(new PointF(x, y));

                        if (op == WinLaseOpcodes.EEL_VO_PLOT_DISPLAY_FIRE ||
                            op == WinLaseOpcodes.EEL_VO_PLOT)
                        {
                            // Equals needs the same points in the same order, so a shape traced
                            // backwards or starting at another point isn't a duplicate. Each new
                            // polyline is compared with every kept one, so the work grows with the
                            // square of the count per pen.
                            bool matches_any = false;

                            //  Construct the polyline_pen object - it will only be needed if it is not
                            //  a duplicate, in which case it get an Add() into the list. But, if it
                            //  is a duplicate, it'll just be discarded.
                            PolyLinePen plp_in = new PolyLinePen(polyline, cur_pen, 10);
                            polyline = null;

                            //  Get this color's list
                            List<PolyLinePen> plist = list[cur_pen];

                            //  Compare this polyline with others of the same color
                            for (int j = 0; j < plist.Count; j++)
                            {
                                //  If there are two cases where all points are identical,
                                //  don't emit them more than once...
                                if (plp_in.Equals(plist[j]))
                                {
                                    //  Found a dup, don't save it, break out of for-loop
                                    matches_any = true;
                                    break;
                                }
                            }

                            //  If we found no dups,
                            if (!matches_any)
                            {
                                //  Save the polyline as unique
                                plist.Add(plp_in);
                            }
                            else
                            {
                                //  Found a dup, don't save it
                                dup_count++;
                            }
                        }
                        // Else, not done yet - More points to come
                        break;

                    case WinLaseOpcodes.EEL_VO_PEN:
                        // Pen numbers outside 0–8 fall back to 0, keeping the index inside list.
                        cur_pen = (int)x;
                        if (cur_pen < 0 || cur_pen > 8)
                            cur_pen = 0;
                        break;

                    default:

                        if (polyline != null)
                        {
                            // As in ReconnectPolys, only a dot's PLOT_POINT may arrive while a
                            // polyline is open; dots are never de-duplicated and are written at
                            // once.
                            if (op != WinLaseOpcodes.EEL_VO_PLOT_POINT ||
                                polyline.Count != 1)
                                throw new Exception("Bad opcode sequence encountered!");

                            if (prev_pen != cur_pen)
                            {
                                outputPen(dest, cur_pen);
                                prev_pen = cur_pen;
                            }

                            outputPoly(dest, polyline, x, false);

                            polyline = null;
                            continue;
                        }

                        // Remember, pen is handled above - op should never be EEL_VO_PEN

                        dest.Add((int)op);
                        dest.Add(x);
                        dest.Add(y);
                        break;
                }
            }

            // Every non-empty pen group gets a PEN record, even if that pen is already current.
            // Polylines stored here have at least two points, so the true passed for dots and the
            // duration 10 don't change their encoding.
            for (int i = 0; i < list.Length; i++)
            {
                List<PolyLinePen> plist = list[i];
                if (plist.Count > 0)
                {
                    outputPen(dest, i);
                    foreach (PolyLinePen plp in plist)
                        outputPoly(dest, plp.points, plp.duration, true);
                }
            }

            // The count goes to standard output; the caller only gets the array.
            Console.Out.WriteLine("Duplicates removed: " + dup_count.ToString());
            return dest.ToArray();
        }

        #endregion public static utilities
    }
}
