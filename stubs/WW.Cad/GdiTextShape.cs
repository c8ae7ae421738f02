// Replaces the GDI+ text output of WoutWare CadLib (namespace WW.Cad.Drawing.GDI; not served on NuGet).
// Own code: turns TEXT, ATTRIB and MTEXT entities into glyph outlines with System.Drawing's GraphicsPath (a sans-serif
// system font, since the drawing's own SHX/TTF text styles are not read), placed by the entity's height, width factor,
// oblique angle, rotation, alignment and mirroring, and flattened to polylines when the receiver asks.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using WW.Cad.Model.Entities;
using WW.Math;
using WW.Math.Geometry;

namespace WW.Cad.Drawing.GDI
{
    internal sealed class GdiTextShape : IShape4D
    {
        // Glyphs are laid out at this em size (path units, y down) and scaled to the text height by the transform.
        private const float EmSize = 100f;
        private static readonly object fontLock = new object();
        private static FontFamily family;
        private static double capHeight;
        private static double baseline;

        private readonly PointF[] points;
        private readonly byte[] types;
        private readonly Matrix4D transform;

        private GdiTextShape(GraphicsPath path, Matrix4D transform)
        {
            points = path.PathPoints;
            types = path.PathTypes;
            this.transform = transform;
        }

        private static FontFamily Family
        {
            get
            {
                lock (fontLock)
                {
                    if (family == null)
                    {
                        FontFamily f = FontFamily.GenericSansSerif;
                        using (GraphicsPath h = new GraphicsPath())
                        {
                            h.AddString("H", f, (int)FontStyle.Regular, EmSize, PointF.Empty, StringFormat.GenericTypographic);
                            RectangleF bounds = h.GetBounds();
                            capHeight = bounds.Height > 0 ? bounds.Height : EmSize * 0.7;
                        }
                        baseline = EmSize * f.GetCellAscent(FontStyle.Regular) / (double)f.GetEmHeight(FontStyle.Regular);
                        family = f;
                    }
                    return family;
                }
            }
        }

        /// <summary>
        /// Flattens the outlines. Epsilon &gt; 0: largest deviation in output units; &lt; 0: a share of the text height;
        /// 0: one hundredth of the text height.
        /// </summary>
        public IList<Polyline4D> ToPolylines4D(double shapeFlattenEpsilon)
        {
            double flatness;
            if (shapeFlattenEpsilon > 0)
                flatness = shapeFlattenEpsilon / System.Math.Max(transform.ScaleX, 1e-12);
            else if (shapeFlattenEpsilon < 0)
                flatness = -shapeFlattenEpsilon * capHeight;
            else
                flatness = 0.01 * capHeight;

            List<Polyline4D> result = new List<Polyline4D>();
            if (points.Length == 0)
                return result;
            using (GraphicsPath path = new GraphicsPath(points, types))
            {
                path.Flatten(new Matrix(), (float)System.Math.Max(flatness, 1e-3));
                PointF[] flat = path.PathPoints;
                byte[] flatTypes = path.PathTypes;
                Polyline4D current = null;
                for (int i = 0; i < flat.Length; i++)
                {
                    if ((flatTypes[i] & (byte)PathPointType.PathTypeMask) == (byte)PathPointType.Start || current == null)
                    {
                        current = new Polyline4D();
                        result.Add(current);
                    }
                    current.Add(transform.Transform(new Vector3(flat[i].X, flat[i].Y, 0)));
                }
            }
            // glyph contours are closed figures, whether or not the path marks them closed
            foreach (Polyline4D contour in result)
            {
                Vector4D first = contour[0], last = contour[contour.Count - 1];
                if (contour.Count > 1 && (first.X != last.X || first.Y != last.Y || first.Z != last.Z))
                    contour.Add(first);
            }
            return result;
        }

        /// <summary>Single-line text at its insertion or alignment point.</summary>
        internal static GdiTextShape ForText(DxfText text, Matrix4D outer)
        {
            FontFamily f = Family;
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddString(text.Text, f, (int)FontStyle.Regular, EmSize, PointF.Empty, StringFormat.GenericTypographic);
                RectangleF bounds = path.GetBounds();
                double advance = bounds.Width > 0 ? bounds.Right : 0;
                double descent = bounds.Height > 0 ? System.Math.Max(0, bounds.Bottom - baseline) : 0;

                double scale = text.Height / capHeight;
                double scaleX = scale * text.WidthFactor;
                double scaleY = scale;
                double rotation = text.Rotation * System.Math.PI / 180;
                Vector3 anchor = text.Position;
                double dx = 0, dy = 0;
                double width = advance * scaleX;

                int h = text.HorizontalAlignment, v = text.VerticalAlignment;
                if ((h == 3 || h == 5) && text.HasAlignmentPoint && width > 0)
                {
                    // aligned (3) and fit (5) stretch the text from the first to the second point; aligned keeps proportions
                    Vector3 along = text.AlignmentPoint - text.Position;
                    along.Z = 0;
                    double factor = along.Length / width;
                    scaleX *= factor;
                    if (h == 3)
                        scaleY *= factor;
                    rotation = System.Math.Atan2(along.Y, along.X);
                }
                else
                {
                    if ((h != 0 || v != 0) && text.HasAlignmentPoint)
                        anchor = text.AlignmentPoint;
                    if (h == 1 || h == 4)
                        dx = -width / 2;
                    else if (h == 2)
                        dx = -width;
                    if (h == 4 || v == 2)
                        dy = -text.Height / 2;
                    else if (v == 1)
                        dy = descent * scaleY;
                    else if (v == 3)
                        dy = -text.Height;
                }

                Matrix4D mirror = Matrix4D.Scaling((text.GenerationFlags & 2) != 0 ? -1 : 1, (text.GenerationFlags & 4) != 0 ? -1 : 1, 1);
                Matrix4D shear = new Matrix4D(1, System.Math.Tan(text.ObliqueAngle * System.Math.PI / 180), 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1);
                Matrix4D flip = new Matrix4D(1, 0, 0, 0, 0, -1, 0, baseline, 0, 0, 1, 0, 0, 0, 0, 1);
                Matrix4D m = outer * Vector3.Ocs(text.Extrusion) * Matrix4D.Translation(anchor) * Matrix4D.RotationZ(rotation) *
                             mirror * Matrix4D.Translation(new Vector3(dx, dy, 0)) * shear * Matrix4D.Scaling(scaleX, scaleY, 1) * flip;
                return new GdiTextShape(path, m);
            }
        }

        /// <summary>Multi-line text: one line per paragraph, placed by the attachment point (1-9).</summary>
        internal static GdiTextShape ForMText(DxfMText text, Matrix4D outer)
        {
            FontFamily f = Family;
            List<string> lines = Lines(text.Text);
            double spacing = capHeight * 5.0 / 3.0 * (text.LineSpacingFactor > 0 ? text.LineSpacingFactor : 1.0);
            using (GraphicsPath path = new GraphicsPath())
            {
                for (int i = 0; i < lines.Count; i++)
                    if (lines[i].Length > 0)
                        path.AddString(lines[i], f, (int)FontStyle.Regular, EmSize, new PointF(0, (float)(i * spacing)), StringFormat.GenericTypographic);
                RectangleF bounds = path.GetBounds();
                double scale = text.Height / capHeight;
                double width = (bounds.Width > 0 ? bounds.Right : 0) * scale;
                double height = text.Height + (lines.Count - 1) * spacing * scale;
                int attachment = text.AttachmentPoint >= 1 && text.AttachmentPoint <= 9 ? text.AttachmentPoint : 1;
                double dx = -width * ((attachment - 1) % 3) / 2;
                double dy = height * ((attachment - 1) / 3) / 2;

                Matrix4D frame;
                if (text.HasXAxisDirection && text.XAxisDirection.Length > 0)
                {
                    Vector3 z = text.Extrusion.Normalized();
                    Vector3 x = text.XAxisDirection.Normalized();
                    Vector3 y = Vector3.Cross(z, x).Normalized();
                    frame = Matrix4D.FromAxes(x, y, z, text.Position);
                }
                else
                    frame = Matrix4D.Translation(text.Position) * Vector3.Ocs(text.Extrusion) * Matrix4D.RotationZ(text.Rotation);

                // top of the first line's capitals at y = 0
                Matrix4D flip = new Matrix4D(1, 0, 0, 0, 0, -1, 0, baseline - capHeight, 0, 0, 1, 0, 0, 0, 0, 1);
                Matrix4D m = outer * frame * Matrix4D.Translation(new Vector3(dx, dy, 0)) * Matrix4D.Scaling(scale, scale, 1) * flip;
                return new GdiTextShape(path, m);
            }
        }

        /// <summary>
        /// The plain lines of MTEXT: \P ends a paragraph, \~ is a space, \\ \{ \} are literal, \S stacks a fraction
        /// (drawn as a/b), settings such as \H2; \fArial|b0; \C1; are dropped with their argument, toggles such as \L
        /// and grouping braces are dropped.
        /// </summary>
        internal static List<string> Lines(string raw)
        {
            List<string> lines = new List<string>();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < raw.Length; i++)
            {
                char c = raw[i];
                if (c == '\\' && i + 1 < raw.Length)
                {
                    char k = raw[++i];
                    switch (k)
                    {
                        case 'P':
                            lines.Add(sb.ToString());
                            sb.Length = 0;
                            break;
                        case '~':
                            sb.Append(' ');
                            break;
                        case '\\':
                        case '{':
                        case '}':
                            sb.Append(k);
                            break;
                        case 'S':
                            {
                                int end = raw.IndexOf(';', i);
                                if (end < 0) end = raw.Length;
                                string stacked = raw.Substring(i + 1, end - i - 1);
                                sb.Append(stacked.Replace('^', '/').Replace('#', '/'));
                                i = end;
                            }
                            break;
                        case 'A': case 'C': case 'c': case 'F': case 'f': case 'H': case 'h':
                        case 'Q': case 'q': case 'T': case 't': case 'W': case 'w': case 'p':
                            {
                                int end = raw.IndexOf(';', i);
                                i = end < 0 ? raw.Length : end;
                            }
                            break;
                        case 'L': case 'l': case 'O': case 'o': case 'K': case 'k': case 'N': case 'X':
                            break;
                        default:
                            sb.Append(k);
                            break;
                    }
                }
                else if (c == '{' || c == '}')
                    continue;
                else if (c == '\n')
                {
                    lines.Add(sb.ToString());
                    sb.Length = 0;
                }
                else if (c != '\r')
                    sb.Append(c);
            }
            lines.Add(sb.ToString());
            return lines;
        }
    }
}
