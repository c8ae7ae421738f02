// Replaces WW.Cad.IO (DxfReader, DwgReader) of WoutWare CadLib (not served on NuGet).
// Own code: reads ASCII DXF files as group code/value pairs into a DxfModel: header ($ACADVER, $INSUNITS, $TILEMODE),
// layers, blocks, and the entities lines, points, circles, arcs, ellipses, LW/2D/3D polylines, splines, text, attribute
// values, multi-line text, block inserts and dimensions (drawn through their blocks). Other entity kinds are skipped with
// an information message. DWG, a binary format, is not read: DwgReader reports that it cannot read the file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using WW.Cad.Base;
using WW.Cad.Model;
using WW.Cad.Model.Entities;
using WW.Math;

namespace WW.Cad.IO
{
    public static class DwgReader
    {
        /// <summary>DWG is not read by this replacement: always throws, saying so.</summary>
        public static DxfModel Read(string filename)
        {
            // Every DWG file fails in this stub, whereas CadLib's DwgReader reads DWG drawings
            // into a DxfModel.
            throw new NotSupportedException("Cannot read '" + Path.GetFileName(filename) +
                "': DWG drawings are not supported, only DXF. Save the drawing as DXF and import that.");
        }
    }

    public static class DxfReader
    {
        /// <summary>Reads an ASCII DXF file. A malformed file throws with the line where reading stopped.</summary>
        public static DxfModel Read(string filename)
        {
            byte[] bytes = File.ReadAllBytes(filename);
            const string binarySentinel = "AutoCAD Binary DXF";
            // Binary DXF is refused in this stub, whereas CadLib's DxfReader also reads binary DXF
            // files.
            if (bytes.Length >= binarySentinel.Length && Encoding.ASCII.GetString(bytes, 0, binarySentinel.Length) == binarySentinel)
                throw new NotSupportedException("Cannot read '" + Path.GetFileName(filename) + "': binary DXF is not supported, only ASCII DXF.");

            DxfParser parser = new DxfParser(Decode(bytes));
            return parser.Parse();
        }

        /// <summary>
        /// Files from AutoCAD 2007 (AC1021) on are UTF-8; older ones use the Windows code page ($DWGCODEPAGE, almost
        /// always ANSI_1252).
        /// </summary>
        private static string Decode(byte[] bytes)
        {
            string latin = Encoding.GetEncoding(28591).GetString(bytes);
            int at = latin.IndexOf("$ACADVER", StringComparison.Ordinal);
            if (at >= 0)
            {
                int ac = latin.IndexOf("AC10", at, System.Math.Min(200, latin.Length - at), StringComparison.Ordinal);
                int number;
                if (ac >= 0 && ac + 6 <= latin.Length && int.TryParse(latin.Substring(ac + 2, 4), out number) && number >= 1021)
                    return new UTF8Encoding(false).GetString(bytes);
            }
            try
            {
                return Encoding.GetEncoding(1252).GetString(bytes);
            }
            catch (Exception)
            {
                return latin;
            }
        }
    }

    internal struct DxfPair
    {
        public int Code;
        public string Value;
        public int Line;

        public double Double
        {
            get
            {
                double d;
                if (!double.TryParse(Value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                    throw new FormatException("DXF line " + Line + ": number expected for group " + Code + ", found '" + Value.Trim() + "'");
                return d;
            }
        }

        public int Int
        {
            get { return (int)Double; }
        }
    }

    internal class DxfParser
    {
        private readonly List<DxfPair> pairs = new List<DxfPair>();
        private readonly DxfModel model = new DxfModel();
        private readonly Dictionary<string, int> skipped = new Dictionary<string, int>();
        private int pos;

        public DxfParser(string text)
        {
            string[] lines = text.Split('\n');
            for (int i = 0; i + 1 < lines.Length; i += 2)
            {
                string codeText = lines[i].Trim();
                if (codeText.Length == 0 && i + 2 >= lines.Length)
                    break;
                int code;
                if (!int.TryParse(codeText, NumberStyles.Integer, CultureInfo.InvariantCulture, out code))
                    throw new FormatException("DXF line " + (i + 1) + ": group code expected, found '" + codeText + "'");
                string value = lines[i + 1].TrimEnd('\r');
                if (code == 0 || code == 2 || code == 8 || code == 9)
                    value = value.Trim();
                pairs.Add(new DxfPair { Code = code, Value = value, Line = i + 2 });
            }
        }

        public DxfModel Parse()
        {
            while (pos < pairs.Count)
            {
                DxfPair p = pairs[pos];
                if (p.Code == 0 && p.Value == "EOF")
                    break;
                if (p.Code == 0 && p.Value == "SECTION" && pos + 1 < pairs.Count)
                {
                    string name = pairs[pos + 1].Value.Trim();
                    pos += 2;
                    switch (name)
                    {
                        case "HEADER": ReadHeader(); break;
                        case "TABLES": ReadTables(); break;
                        case "BLOCKS": ReadBlocks(); break;
                        case "ENTITIES": ReadEntities(EntityTarget.Layouts, null); break;
                    }
                    SkipTo("ENDSEC");
                    pos++;
                    continue;
                }
                pos++;
            }
            foreach (KeyValuePair<string, int> kind in skipped)
                model.ReadMessages.Add(new DxfMessage(Severity.Information, kind.Value + " " + kind.Key + " entities not read"));
            return model;
        }

        private bool AtZero(string value)
        {
            return pos < pairs.Count && pairs[pos].Code == 0 && pairs[pos].Value == value;
        }

        private void SkipTo(string value)
        {
            while (pos < pairs.Count && !AtZero(value) && !AtZero("EOF"))
                pos++;
        }

        /// <summary>The pairs after the current group 0 up to the next group 0; pos is left on that next group 0.</summary>
        private List<DxfPair> Body()
        {
            List<DxfPair> body = new List<DxfPair>();
            pos++;
            while (pos < pairs.Count && pairs[pos].Code != 0)
                body.Add(pairs[pos++]);
            return body;
        }

        private void ReadHeader()
        {
            string variable = null;
            while (pos < pairs.Count && !AtZero("ENDSEC"))
            {
                DxfPair p = pairs[pos++];
                if (p.Code == 9)
                {
                    variable = p.Value;
                    continue;
                }
                if (variable == "$ACADVER" && p.Code == 1)
                    model.Header.AcadVersion = VersionOf(p.Value.Trim());
                else if (variable == "$INSUNITS" && p.Code == 70)
                    model.Header.InsUnits = (DrawingUnits)p.Int;
                else if (variable == "$TILEMODE" && p.Code == 70)
                    model.Header.TileMode = p.Int != 0;
            }
        }

        private static DxfVersion VersionOf(string acadver)
        {
            switch (acadver)
            {
                case "AC1009": return DxfVersion.Dxf12;
                case "AC1012": return DxfVersion.Dxf13;
                case "AC1014": return DxfVersion.Dxf14;
                case "AC1015": return DxfVersion.Dxf15;
                case "AC1018": return DxfVersion.Dxf18;
                case "AC1021": return DxfVersion.Dxf21;
                case "AC1024": return DxfVersion.Dxf24;
                case "AC1027": return DxfVersion.Dxf27;
                case "AC1032": return DxfVersion.Dxf32;
                default: return DxfVersion.Unknown;
            }
        }

        private void ReadTables()
        {
            while (pos < pairs.Count && !AtZero("ENDSEC") && !AtZero("EOF"))
            {
                if (AtZero("LAYER"))
                {
                    DxfLayer layer = new DxfLayer();
                    foreach (DxfPair p in Body())
                    {
                        switch (p.Code)
                        {
                            case 2: layer.Name = p.Value.Trim(); break;
                            case 62: layer.ColorIndex = (short)p.Int; break;
                            case 70: layer.Flags = p.Int; break;
                        }
                    }
                    if (layer.Name != null)
                        model.Layers[layer.Name] = layer;
                    continue;
                }
                pos++;
            }
        }

        private void ReadBlocks()
        {
            while (pos < pairs.Count && !AtZero("ENDSEC") && !AtZero("EOF"))
            {
                if (AtZero("BLOCK"))
                {
                    DxfBlock block = new DxfBlock();
                    foreach (DxfPair p in Body())
                    {
                        switch (p.Code)
                        {
                            case 2: block.Name = p.Value.Trim(); break;
                            case 10: block.BasePoint.X = p.Double; break;
                            case 20: block.BasePoint.Y = p.Double; break;
                            case 30: block.BasePoint.Z = p.Double; break;
                        }
                    }
                    ReadEntities(EntityTarget.Block, block);
                    if (block.Name != null)
                        model.Blocks[block.Name] = block;
                    continue;
                }
                pos++;
            }
        }

        private enum EntityTarget { Layouts, Block }

        /// <summary>Reads entities up to ENDSEC (section) or ENDBLK (block).</summary>
        private void ReadEntities(EntityTarget target, DxfBlock block)
        {
            while (pos < pairs.Count)
            {
                DxfPair p = pairs[pos];
                if (p.Code != 0)
                {
                    pos++;
                    continue;
                }
                if (p.Value == "ENDSEC" || p.Value == "EOF" || p.Value == "ENDBLK")
                    return;
                DxfEntity entity = ReadEntity();
                if (entity == null)
                    continue;
                if (target == EntityTarget.Block)
                    block.Entities.Add(entity);
                else if (entity.PaperSpace)
                    model.PaperLayout.Entities.Add(entity);
                else
                    model.ModelLayout.Entities.Add(entity);
            }
        }

        /// <summary>Reads the entity at pos (with its VERTEX or ATTRIB followers); null for kinds that are not read.</summary>
        private DxfEntity ReadEntity()
        {
            string kind = pairs[pos].Value;
            List<DxfPair> body = Body();
            switch (kind)
            {
                case "LINE": return ReadLine(body);
                case "POINT": return ReadPoint(body);
                case "CIRCLE": return ReadCircle(body);
                case "ARC": return ReadArc(body);
                case "ELLIPSE": return ReadEllipse(body);
                case "LWPOLYLINE": return ReadLwPolyline(body);
                case "POLYLINE": return ReadPolyline(body);
                case "SPLINE": return ReadSpline(body);
                case "TEXT": return ReadText(body, false);
                case "MTEXT": return ReadMText(body);
                case "INSERT": return ReadInsert(body);
                case "DIMENSION": return ReadDimension(body);
                default:
                    int count;
                    skipped.TryGetValue(kind, out count);
                    // Kinds outside the list above, such as HATCH or SOLID, are only counted and
                    // dropped in this stub, whereas CadLib reads them into the model.
                    skipped[kind] = count + 1;
                    return null;
            }
        }

        /// <summary>Groups every entity has: layer, colour, paper space flag, extrusion direction.</summary>
        private static bool Common(DxfEntity e, DxfPair p)
        {
            switch (p.Code)
            {
                case 8: e.Layer = p.Value.Trim(); return true;
                case 62: e.color = EntityColor.FromIndex((short)p.Int); return true;
                case 420: e.color = EntityColor.FromRgb(p.Int); return true;
                case 67: e.PaperSpace = p.Int == 1; return true;
                case 210: e.Extrusion.X = p.Double; return true;
                case 220: e.Extrusion.Y = p.Double; return true;
                case 230: e.Extrusion.Z = p.Double; return true;
            }
            return false;
        }

        private static void Coord(ref Vector3 v, DxfPair p, int baseCode)
        {
            if (p.Code == baseCode) v.X = p.Double;
            else if (p.Code == baseCode + 10) v.Y = p.Double;
            else if (p.Code == baseCode + 20) v.Z = p.Double;
        }

        private static DxfEntity ReadLine(List<DxfPair> body)
        {
            DxfLine e = new DxfLine();
            foreach (DxfPair p in body)
                if (!Common(e, p))
                {
                    Coord(ref e.Start, p, 10);
                    Coord(ref e.End, p, 11);
                }
            return e;
        }

        private static DxfEntity ReadPoint(List<DxfPair> body)
        {
            DxfPoint e = new DxfPoint();
            foreach (DxfPair p in body)
                if (!Common(e, p))
                    Coord(ref e.Position, p, 10);
            return e;
        }

        private static DxfEntity ReadCircle(List<DxfPair> body)
        {
            DxfCircle e = new DxfCircle();
            foreach (DxfPair p in body)
                if (!Common(e, p))
                {
                    Coord(ref e.Center, p, 10);
                    if (p.Code == 40) e.Radius = p.Double;
                }
            return e;
        }

        private static DxfEntity ReadArc(List<DxfPair> body)
        {
            DxfArc e = new DxfArc();
            foreach (DxfPair p in body)
                if (!Common(e, p))
                {
                    Coord(ref e.Center, p, 10);
                    switch (p.Code)
                    {
                        case 40: e.Radius = p.Double; break;
                        case 50: e.StartAngle = p.Double; break;
                        case 51: e.EndAngle = p.Double; break;
                    }
                }
            return e;
        }

        private static DxfEntity ReadEllipse(List<DxfPair> body)
        {
            DxfEllipse e = new DxfEllipse();
            foreach (DxfPair p in body)
                if (!Common(e, p))
                {
                    Coord(ref e.Center, p, 10);
                    Coord(ref e.MajorAxisEndPoint, p, 11);
                    switch (p.Code)
                    {
                        case 40: e.RadiusRatio = p.Double; break;
                        case 41: e.StartParameter = p.Double; break;
                        case 42: e.EndParameter = p.Double; break;
                    }
                }
            return e;
        }

        private static DxfEntity ReadLwPolyline(List<DxfPair> body)
        {
            DxfLwPolyline e = new DxfLwPolyline();
            foreach (DxfPair p in body)
            {
                if (Common(e, p))
                    continue;
                int last = e.Vertices.Count - 1;
                switch (p.Code)
                {
                    case 70: e.Closed = (p.Int & 1) != 0; break;
                    case 38: e.Elevation = p.Double; break;
                    case 10: e.Vertices.Add(new PolylineVertex(new Vector3(p.Double, 0, 0), 0)); break;
                    case 20:
                        if (last >= 0)
                        {
                            PolylineVertex v = e.Vertices[last];
                            v.Position.Y = p.Double;
                            e.Vertices[last] = v;
                        }
                        break;
                    case 42:
                        if (last >= 0)
                        {
                            PolylineVertex v = e.Vertices[last];
                            v.Bulge = p.Double;
                            e.Vertices[last] = v;
                        }
                        break;
                }
            }
            for (int i = 0; i < e.Vertices.Count; i++)
            {
                PolylineVertex v = e.Vertices[i];
                v.Position.Z = e.Elevation;
                e.Vertices[i] = v;
            }
            return e;
        }

        /// <summary>POLYLINE and its VERTEX entities up to SEQEND. Polygon meshes and polyface meshes are skipped.</summary>
        private DxfEntity ReadPolyline(List<DxfPair> body)
        {
            int flags = 0;
            double elevation = 0;
            DxfPolyline2D header = new DxfPolyline2D();
            foreach (DxfPair p in body)
                if (!Common(header, p))
                {
                    if (p.Code == 70) flags = p.Int;
                    else if (p.Code == 30) elevation = p.Double;
                }

            List<PolylineVertex> vertices = new List<PolylineVertex>();
            while (AtZero("VERTEX"))
            {
                Vector3 position = new Vector3();
                double bulge = 0;
                int vertexFlags = 0;
                foreach (DxfPair p in Body())
                {
                    Coord(ref position, p, 10);
                    if (p.Code == 42) bulge = p.Double;
                    else if (p.Code == 70) vertexFlags = p.Int;
                }
                // 16: a spline frame control point, not a point of the drawn curve
                if ((vertexFlags & 16) == 0)
                    vertices.Add(new PolylineVertex(position, bulge));
            }
            if (AtZero("SEQEND"))
                Body();

            if ((flags & (16 | 64)) != 0)
            {
                int count;
                skipped.TryGetValue("POLYLINE (mesh)", out count);
                skipped["POLYLINE (mesh)"] = count + 1;
                return null;
            }
            if ((flags & 8) != 0)
            {
                DxfPolyline3D e3 = new DxfPolyline3D();
                e3.Layer = header.Layer;
                e3.color = header.color;
                e3.PaperSpace = header.PaperSpace;
                e3.Closed = (flags & 1) != 0;
                foreach (PolylineVertex v in vertices)
                    e3.Vertices.Add(v.Position);
                return e3;
            }
            header.Closed = (flags & 1) != 0;
            foreach (PolylineVertex v in vertices)
                header.Vertices.Add(new PolylineVertex(new Vector3(v.Position.X, v.Position.Y, elevation), v.Bulge));
            return header;
        }

        private static DxfEntity ReadSpline(List<DxfPair> body)
        {
            DxfSpline e = new DxfSpline();
            foreach (DxfPair p in body)
            {
                if (Common(e, p))
                    continue;
                switch (p.Code)
                {
                    case 70: e.Closed = (p.Int & 1) != 0; break;
                    case 71: e.Degree = p.Int; break;
                    case 40: e.Knots.Add(p.Double); break;
                    case 41: e.Weights.Add(p.Double); break;
                    case 10: e.ControlPoints.Add(new Vector3(p.Double, 0, 0)); break;
                    case 20: SetLast(e.ControlPoints, 1, p.Double); break;
                    case 30: SetLast(e.ControlPoints, 2, p.Double); break;
                    case 11: e.FitPoints.Add(new Vector3(p.Double, 0, 0)); break;
                    case 21: SetLast(e.FitPoints, 1, p.Double); break;
                    case 31: SetLast(e.FitPoints, 2, p.Double); break;
                }
            }
            return e;
        }

        private static void SetLast(List<Vector3> points, int axis, double value)
        {
            if (points.Count == 0)
                return;
            Vector3 v = points[points.Count - 1];
            if (axis == 1) v.Y = value; else v.Z = value;
            points[points.Count - 1] = v;
        }

        /// <summary>TEXT, or ATTRIB (whose vertical alignment is group 74 and group 73 a field length).</summary>
        private static DxfText ReadText(List<DxfPair> body, bool attribute)
        {
            DxfText e = new DxfText();
            foreach (DxfPair p in body)
            {
                if (Common(e, p))
                    continue;
                Coord(ref e.Position, p, 10);
                Coord(ref e.AlignmentPoint, p, 11);
                switch (p.Code)
                {
                    case 1: e.Text = DecodeText(p.Value); break;
                    case 11: e.HasAlignmentPoint = true; break;
                    case 40: e.Height = p.Double; break;
                    case 50: e.Rotation = p.Double; break;
                    case 41: e.WidthFactor = p.Double; break;
                    case 51: e.ObliqueAngle = p.Double; break;
                    case 71: e.GenerationFlags = p.Int; break;
                    case 72: e.HorizontalAlignment = p.Int; break;
                    case 73: if (!attribute) e.VerticalAlignment = p.Int; break;
                    case 74: if (attribute) e.VerticalAlignment = p.Int; break;
                    case 70: if (attribute) e.Invisible = (p.Int & 1) != 0; break;
                    case 7: e.Style = p.Value.Trim(); break;
                }
            }
            return e;
        }

        private static DxfEntity ReadMText(List<DxfPair> body)
        {
            DxfMText e = new DxfMText();
            StringBuilder text = new StringBuilder();
            string last = "";
            foreach (DxfPair p in body)
            {
                if (Common(e, p))
                    continue;
                Coord(ref e.Position, p, 10);
                Coord(ref e.XAxisDirection, p, 11);
                switch (p.Code)
                {
                    case 3: text.Append(p.Value); break;
                    case 1: last = p.Value; break;
                    case 11: e.HasXAxisDirection = true; break;
                    case 40: e.Height = p.Double; break;
                    case 41: e.ReferenceWidth = p.Double; break;
                    case 44: e.LineSpacingFactor = p.Double; break;
                    case 50: e.Rotation = p.Double; break;
                    case 71: e.AttachmentPoint = p.Int; break;
                    case 7: e.Style = p.Value.Trim(); break;
                }
            }
            e.Text = DecodeText(text.ToString() + last);
            return e;
        }

        private DxfEntity ReadInsert(List<DxfPair> body)
        {
            DxfInsert e = new DxfInsert();
            bool attributesFollow = false;
            foreach (DxfPair p in body)
            {
                if (Common(e, p))
                    continue;
                Coord(ref e.Position, p, 10);
                switch (p.Code)
                {
                    case 2: e.BlockName = p.Value.Trim(); break;
                    case 41: e.ScaleX = p.Double; break;
                    case 42: e.ScaleY = p.Double; break;
                    case 43: e.ScaleZ = p.Double; break;
                    case 50: e.Rotation = p.Double; break;
                    case 70: e.ColumnCount = System.Math.Max(1, p.Int); break;
                    case 71: e.RowCount = System.Math.Max(1, p.Int); break;
                    case 44: e.ColumnSpacing = p.Double; break;
                    case 45: e.RowSpacing = p.Double; break;
                    case 66: attributesFollow = p.Int != 0; break;
                }
            }
            if (attributesFollow)
            {
                while (AtZero("ATTRIB"))
                    e.Attributes.Add(ReadText(Body(), true));
                if (AtZero("SEQEND"))
                    Body();
            }
            return e;
        }

        /// <summary>A dimension is drawn through the anonymous block (group 2) that holds its lines, arrows and text.</summary>
        private static DxfEntity ReadDimension(List<DxfPair> body)
        {
            DxfInsert e = new DxfInsert();
            foreach (DxfPair p in body)
                if (!Common(e, p) && p.Code == 2)
                    e.BlockName = p.Value.Trim();
            // the block holds world coordinates: it is placed as it stands
            e.Extrusion = Vector3.UnitZ;
            return e;
        }

        /// <summary>Control codes of text values: %%d degree, %%p plus-minus, %%c diameter, %%% percent,
        /// %%u/%%o underline/overline toggles (dropped), and \U+XXXX characters.</summary>
        internal static string DecodeText(string value)
        {
            StringBuilder sb = new StringBuilder(value.Length);
            for (int i = 0; i < value.Length; i++)
            {
                char c = value[i];
                if (c == '%' && i + 2 < value.Length && value[i + 1] == '%')
                {
                    char k = char.ToLowerInvariant(value[i + 2]);
                    string replacement = null;
                    switch (k)
                    {
                        case 'd': replacement = "\u00B0"; break;
                        case 'p': replacement = "\u00B1"; break;
                        case 'c': replacement = "\u2300"; break;
                        case '%': replacement = "%"; break;
                        case 'u':
                        case 'o': replacement = ""; break;
                    }
                    if (replacement != null)
                    {
                        sb.Append(replacement);
                        i += 2;
                        continue;
                    }
                }
                if (c == '\\' && i + 6 < value.Length && (value[i + 1] == 'U' || value[i + 1] == 'u') && value[i + 2] == '+')
                {
                    int code;
                    if (int.TryParse(value.Substring(i + 3, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out code))
                    {
                        sb.Append((char)code);
                        i += 6;
                        continue;
                    }
                }
                sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
