// Replaces WW.Cad.Model.Entities of WoutWare CadLib (not served on NuGet).
// Own code: the entity kinds DxfReader reads and the wireframe factory callbacks of MarkerLib.NET's dxffilter.cs receive; the public
// members are those CoordinatesCollector reads (Color, Closed, StartParameter, EndParameter), the geometry is internal.
using System.Collections.Generic;
using WW.Cad.Model;
using WW.Math;

namespace WW.Cad.Model.Entities
{
    public abstract class DxfEntity
    {
        internal string Layer = "0";
        internal EntityColor color = EntityColor.ByLayer;
        /// <summary>Group 67 = 1: the entity lies in paper space.</summary>
        internal bool PaperSpace;
        /// <summary>Extrusion direction (groups 210/220/230), the z axis of the entity's object coordinate system.</summary>
        internal Vector3 Extrusion = Vector3.UnitZ;

        public EntityColor Color
        {
            get { return color; }
        }

        /// <summary>The DXF name of the entity kind, for messages.</summary>
        internal abstract string KindName { get; }

        /// <summary>Number of vertices of a polyline kind; -1 for kinds without a vertex list.</summary>
        internal virtual int VertexCount
        {
            get { return -1; }
        }
    }

    public class DxfLine : DxfEntity
    {
        internal Vector3 Start;
        internal Vector3 End;

        internal override string KindName { get { return "LINE"; } }
    }

    public class DxfPoint : DxfEntity
    {
        internal Vector3 Position;

        internal override string KindName { get { return "POINT"; } }
    }

    /// <summary>Centre (in the object coordinate system) and radius.</summary>
    public class DxfCircle : DxfEntity
    {
        internal Vector3 Center;
        internal double Radius;

        internal override string KindName { get { return "CIRCLE"; } }
    }

    /// <summary>Counterclockwise from StartAngle to EndAngle (degrees) about the extrusion direction.</summary>
    public class DxfArc : DxfEntity
    {
        internal Vector3 Center;
        internal double Radius;
        internal double StartAngle;
        internal double EndAngle;

        internal override string KindName { get { return "ARC"; } }
    }

    /// <summary>Centre and major axis end in world coordinates; the minor axis is RadiusRatio times as long.</summary>
    public class DxfEllipse : DxfEntity
    {
        internal Vector3 Center;
        internal Vector3 MajorAxisEndPoint = new Vector3(1, 0, 0);
        internal double RadiusRatio = 1.0;
        private double startParameter;
        private double endParameter = 2 * System.Math.PI;

        internal override string KindName { get { return "ELLIPSE"; } }

        /// <summary>Start of the drawn part, in radians of the ellipse parameter, as the file gives it.</summary>
        public double StartParameter
        {
            get { return startParameter; }
            internal set { startParameter = value; }
        }

        public double EndParameter
        {
            get { return endParameter; }
            internal set { endParameter = value; }
        }
    }

    /// <summary>A vertex of a 2D polyline: position and the bulge (tan of a quarter of the arc angle) to the next one.</summary>
    internal struct PolylineVertex
    {
        public Vector3 Position;
        public double Bulge;

        public PolylineVertex(Vector3 position, double bulge)
        {
            Position = position;
            Bulge = bulge;
        }
    }

    /// <summary>LWPOLYLINE: 2D vertices with bulges in the object coordinate system at height Elevation.</summary>
    public class DxfLwPolyline : DxfEntity
    {
        internal readonly List<PolylineVertex> Vertices = new List<PolylineVertex>();
        internal double Elevation;
        private bool closed;

        internal override string KindName { get { return "LWPOLYLINE"; } }
        internal override int VertexCount { get { return Vertices.Count; } }

        public bool Closed
        {
            get { return closed; }
            internal set { closed = value; }
        }
    }

    /// <summary>POLYLINE without the 3D flag: vertices with bulges in the object coordinate system.</summary>
    public class DxfPolyline2D : DxfEntity
    {
        internal readonly List<PolylineVertex> Vertices = new List<PolylineVertex>();
        private bool closed;

        internal override string KindName { get { return "POLYLINE"; } }
        internal override int VertexCount { get { return Vertices.Count; } }

        public bool Closed
        {
            get { return closed; }
            internal set { closed = value; }
        }
    }

    /// <summary>POLYLINE with the 3D flag: straight segments between world points.</summary>
    public class DxfPolyline3D : DxfEntity
    {
        internal readonly List<Vector3> Vertices = new List<Vector3>();
        internal bool Closed;

        internal override string KindName { get { return "POLYLINE"; } }
        internal override int VertexCount { get { return Vertices.Count; } }
    }

    /// <summary>A NURBS curve (degree, knots, control points, weights), or only the fit points it passes through.</summary>
    public class DxfSpline : DxfEntity
    {
        internal int Degree = 3;
        internal readonly List<double> Knots = new List<double>();
        internal readonly List<Vector3> ControlPoints = new List<Vector3>();
        internal readonly List<double> Weights = new List<double>();
        internal readonly List<Vector3> FitPoints = new List<Vector3>();
        private bool closed;

        internal override string KindName { get { return "SPLINE"; } }

        public bool Closed
        {
            get { return closed; }
            internal set { closed = value; }
        }
    }

    /// <summary>Single-line text (TEXT, and the visible ATTRIB values of a block insert).</summary>
    public class DxfText : DxfEntity
    {
        internal string Text = "";
        internal Vector3 Position;
        internal Vector3 AlignmentPoint;
        internal bool HasAlignmentPoint;
        internal double Height = 1.0;
        internal double Rotation;          // degrees
        internal double WidthFactor = 1.0;
        internal double ObliqueAngle;      // degrees
        internal int HorizontalAlignment;  // 0 left, 1 center, 2 right, 3 aligned, 4 middle, 5 fit
        internal int VerticalAlignment;    // 0 baseline, 1 bottom, 2 middle, 3 top
        internal int GenerationFlags;      // 2 mirrored in x, 4 mirrored in y
        internal string Style = "STANDARD";
        internal bool Invisible;

        internal override string KindName { get { return "TEXT"; } }
    }

    /// <summary>Multi-line text. Text keeps the file's formatting codes; the drawing code reads them.</summary>
    public class DxfMText : DxfEntity
    {
        internal string Text = "";
        internal Vector3 Position;
        internal double Height = 1.0;
        internal double ReferenceWidth;
        internal int AttachmentPoint = 1;  // 1-9: top/middle/bottom by left/center/right
        internal Vector3 XAxisDirection;
        internal bool HasXAxisDirection;
        internal double Rotation;          // radians (group 50 of MTEXT)
        internal double LineSpacingFactor = 1.0;
        internal string Style = "STANDARD";

        internal override string KindName { get { return "MTEXT"; } }
    }

    /// <summary>A block reference: the block's entities placed at Position, scaled, rotated, optionally as an array.</summary>
    public class DxfInsert : DxfEntity
    {
        internal string BlockName = "";
        internal Vector3 Position;
        internal double ScaleX = 1, ScaleY = 1, ScaleZ = 1;
        internal double Rotation;          // degrees
        internal int ColumnCount = 1, RowCount = 1;
        internal double ColumnSpacing, RowSpacing;
        /// <summary>Attribute values (ATTRIB), already in world placement.</summary>
        internal readonly List<DxfText> Attributes = new List<DxfText>();

        internal override string KindName { get { return "INSERT"; } }
    }

    /// <summary>Hatch. The reader does not read hatch boundaries or patterns; the kind exists for the callers' checks.</summary>
    public class DxfHatch : DxfEntity
    {
        internal override string KindName { get { return "HATCH"; } }
    }

    /// <summary>Raster image reference. Images are not read; the kind exists for the image callback's signature.</summary>
    public class DxfRasterImage : DxfEntity
    {
        internal override string KindName { get { return "IMAGE"; } }
    }
}
