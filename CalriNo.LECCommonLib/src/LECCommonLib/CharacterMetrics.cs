/*
 * Collects a character's guide-line end points and three rectangles whose widths give radii, and
 * derives heights and radii from them on each read. All members are public fields, so callers fill
 * them in directly after construction, and the constructor only supplies zeroed values.
 */
using System.Drawing;
using CalriNo.SolbeLia;

namespace CalriNo.LECCommonLib
{
    public class CharacterMetrics
    {
        public PointF ascender_begin;
        public PointF ascender_end;
        public PointF baseline_begin;
        public PointF baseline_end;
        public PointF descender_begin;
        public PointF descender_end;

        public LECRectangleF ascender_radius;
        public LECRectangleF baseline_radius;
        public LECRectangleF descender_radius;

        public CharacterMetrics()
        {
            ascender_begin = new PointF();
            ascender_end = new PointF();
            baseline_begin = new PointF();
            baseline_end = new PointF();
            descender_begin = new PointF();
            descender_end = new PointF();
            ascender_radius = new LECRectangleF();
            baseline_radius = new LECRectangleF();
            descender_radius = new LECRectangleF();
        }

        /// <summary>
        /// Heights are the distances from the start of the ascender line to the start of the
        /// baseline, and from there to the start of the descender line; the end points are not
        /// used.
        /// </summary>
        public float AscenderHeight { get { return (float)lecmath.Length(ascender_begin, baseline_begin); } }
        public float DescenderHeight { get { return (float)lecmath.Length(baseline_begin, descender_begin); } }

        public float AscenderRadius { get { return ascender_radius.Width / 2; } }
        public float BaselineRadius { get { return baseline_radius.Width / 2; } }
        public float DescenderRadius { get { return descender_radius.Width / 2; } }

    }
}
