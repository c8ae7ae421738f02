// Replaces WW.Cad.Drawing of WoutWare CadLib (not served on NuGet).
// Own code: the graphics settings, the wireframe draw context and factory base class that MarkerLib.NET's dxffilter.cs
// (CoordinatesCollector) overrides, and WireframeGraphicsFactoryUtil, which walks a DxfModel's entities (through block
// inserts) and hands each one to the factory callbacks as lines, dots, flattened paths and text.
using System;
using System.Collections.Generic;
using WW.Cad.Drawing.GDI;
using WW.Cad.Model;
using WW.Cad.Model.Entities;
using WW.Drawing;
using WW.Math;
using WW.Math.Geometry;

namespace WW.Cad.Drawing
{
    public enum HatchOverflowHandling
    {
        TryToAdjustLineType,
        CutToHatchBounds
    }

    public enum MultiLineAttributeHandling
    {
        Grouped,
        CommonPropertiesAndLineInfo
    }

    /// <summary>
    /// How a drawing is turned into wireframe graphics. The walker uses the arc and spline segment counts, the layer
    /// visibility switches and TryDrawingTextAsText; line types, hatches, images, dimension points and spline or text
    /// helper points are never drawn by this reader, so their switches only keep the value set.
    /// </summary>
    public class GraphicsConfig
    {
        public GraphicsConfig(ArgbColor backColor)
        {
            BackColor = backColor;
            NoOfArcLineSegments = 72;
            NoOfArcLineSegmentsMinimum = 3;
            NoOfSplineLineSegments = 8;
            ShapeFlattenEpsilon = -0.01;
            ShapeFlattenEpsilonForBoundsCalculation = -0.01;
            TryDrawingTextAsText = true;
        }

        internal ArgbColor BackColor { get; private set; }

        public bool ApplyLineType { get; set; }
        public bool CorrectColorForBackgroundColor { get; set; }
        public bool DisplayLineTypeElementShapes { get; set; }
        public bool DrawHatchPatterns { get; set; }
        public bool DrawImageFrame { get; set; }
        public bool DrawImages { get; set; }
        public HatchOverflowHandling HatchOverflowHandling { get; set; }
        public MultiLineAttributeHandling MultiLineAttributeHandling { get; set; }
        /// <summary>Segments for a full circle; an arc gets its share of them.</summary>
        public int NoOfArcLineSegments { get; set; }
        /// <summary>Lower bound for NoOfArcLineSegments.</summary>
        public int NoOfArcLineSegmentsMinimum { get; set; }
        /// <summary>Segments per knot span of a spline.</summary>
        public int NoOfSplineLineSegments { get; set; }
        public double ShapeFlattenEpsilon { get; set; }
        public double ShapeFlattenEpsilonForBoundsCalculation { get; set; }
        public bool ShowDimensionDefinitionPoints { get; set; }
        /// <summary>When false, entities on layers that are switched off are not drawn.</summary>
        public bool ShowDisabledLayers { get; set; }
        /// <summary>When false, entities on frozen layers are not drawn.</summary>
        public bool ShowFrozenLayers { get; set; }
        public bool ShowHatchBoundaries { get; set; }
        public bool ShowSplineApproximationPoints { get; set; }
        public bool ShowSplineControlPoints { get; set; }
        public bool ShowSplineInterpolatedPoints { get; set; }
        public bool ShowTextAlignmentPoints { get; set; }
        /// <summary>True: text goes to CreateText/CreateMText; false: straight to CreateShape as outlines.</summary>
        public bool TryDrawingTextAsText { get; set; }
        public bool UseSortEntsTables { get; set; }
        public bool UseSpatialFilters { get; set; }
    }

    public static class DrawContext
    {
        /// <summary>
        /// What the factory callbacks are drawing in: the model, the settings, and the transform from the current
        /// entity's coordinates to the output (the caller's matrix times the block inserts drawn through).
        /// </summary>
        public class Wireframe
        {
            internal Wireframe(DxfModel model, GraphicsConfig config, Matrix4D transform)
            {
                Model = model;
                Config = config;
                Transform = transform;
                ByBlockColor = EntityColor.AciColor(7);
            }

            internal DxfModel Model { get; private set; }
            internal GraphicsConfig Config { get; private set; }
            internal Matrix4D Transform { get; set; }
            /// <summary>Colour of the insert being drawn through, for entities coloured ByBlock.</summary>
            internal ArgbColor ByBlockColor { get; set; }
            /// <summary>Layer of the insert being drawn through, for block entities on layer 0.</summary>
            internal string ByBlockLayer { get; set; }
            /// <summary>The resolved colour of the entity being drawn.</summary>
            internal ArgbColor CurrentColor { get; set; }

            /// <summary>Drawing in model space.</summary>
            public class ModelSpace : Wireframe
            {
                public ModelSpace(DxfModel model, GraphicsConfig config, Matrix4D transform)
                    : base(model, config, transform)
                {
                }
            }
        }
    }

    /// <summary>Receives a drawing as wireframe graphics, entity by entity.</summary>
    public abstract class BaseWireframeGraphicsFactory
    {
        public abstract void BeginEntity(DxfEntity entity, DrawContext.Wireframe drawContext);

        public abstract void EndEntity();

        public abstract void BeginInsert(DxfInsert insert);

        public abstract void EndInsert();

        public abstract void CreateDot(DxfEntity entity, DrawContext.Wireframe drawContext, ArgbColor color, bool forText, Vector4D position);

        public abstract void CreateLine(DxfEntity entity, DrawContext.Wireframe drawContext, ArgbColor color, bool forText, Vector4D start, Vector4D end);

        /// <summary>Open or separate polylines (arcs, open polylines, splines).</summary>
        public abstract void CreatePath(DxfEntity entity, DrawContext.Wireframe drawContext, ArgbColor color, bool forText, IList<Polyline4D> polylines, bool fill, bool correctForBackgroundColor);

        /// <summary>Polylines forming one closed figure (circles, closed polylines, full ellipses).</summary>
        public abstract void CreatePathAsOne(DxfEntity entity, DrawContext.Wireframe drawContext, ArgbColor color, bool forText, IList<Polyline4D> polylines, bool fill, bool correctForBackgroundColor);

        public abstract void CreateShape(DxfEntity entity, DrawContext.Wireframe drawContext, ArgbColor color, bool forText, IShape4D shape);

        /// <summary>Rays are construction lines without an end; this reader produces none and nothing is drawn.</summary>
        public virtual void CreateRay(DxfEntity entity, DrawContext.Wireframe drawContext, ArgbColor color, Segment4D segment)
        {
        }

        /// <summary>Construction lines without ends; this reader produces none and nothing is drawn.</summary>
        public virtual void CreateXLine(DxfEntity entity, DrawContext.Wireframe drawContext, ArgbColor color, Vector4D? startPoint, Segment4D segment)
        {
        }

        /// <summary>Raster images are not read; nothing is drawn.</summary>
        public virtual void CreateImage(DxfRasterImage rasterImage, DrawContext.Wireframe drawContext, Polyline4D clipPolygon, Polyline4D imageBoundary, Vector4D transformedOrigin, Vector4D transformedXAxis, Vector4D transformedYAxis)
        {
        }

        /// <summary>Text a factory does not draw itself is handed on as glyph outlines to CreateShape.</summary>
        public virtual void CreateText(DxfText text, DrawContext.Wireframe drawContext, ArgbColor color)
        {
            CreateShape(text, drawContext, color, true, GdiTextShape.ForText(text, drawContext.Transform));
        }

        public virtual void CreateMText(DxfMText text, DrawContext.Wireframe drawContext)
        {
            CreateShape(text, drawContext, drawContext.CurrentColor, true, GdiTextShape.ForMText(text, drawContext.Transform));
        }
    }

    public static class WireframeGraphicsFactoryUtil
    {
        /// <summary>Draws the given entities of a layout (model space gets a ModelSpace context).</summary>
        public static void CreateDrawables(BaseWireframeGraphicsFactory factory, GraphicsConfig config, DxfModel model, DxfLayout layout, IEnumerable<DxfEntity> entities, Matrix4D transform)
        {
            DrawContext.Wireframe context = layout == model.ModelLayout
                ? new DrawContext.Wireframe.ModelSpace(model, config, transform)
                : new DrawContext.Wireframe(model, config, transform);
            new WireframeWalker(factory, context).Draw(entities, 0);
        }

        /// <summary>Draws model space.</summary>
        public static void CreateDrawables(BaseWireframeGraphicsFactory factory, GraphicsConfig config, DxfModel model, Matrix4D transform)
        {
            CreateDrawables(factory, config, model, model.ModelLayout, model.ModelLayout.Entities, transform);
        }
    }

    /// <summary>Turns entities into factory calls, flattening curves into polylines.</summary>
    internal class WireframeWalker
    {
        private const int MaxInsertDepth = 32;
        private readonly BaseWireframeGraphicsFactory factory;
        private readonly DrawContext.Wireframe ctx;
        private readonly GraphicsConfig config;

        public WireframeWalker(BaseWireframeGraphicsFactory factory, DrawContext.Wireframe ctx)
        {
            this.factory = factory;
            this.ctx = ctx;
            config = ctx.Config;
        }

        public void Draw(IEnumerable<DxfEntity> entities, int depth)
        {
            foreach (DxfEntity entity in entities)
                DrawEntity(entity, depth);
        }

        private void DrawEntity(DxfEntity entity, int depth)
        {
            string layerName = (entity.Layer == "0" && ctx.ByBlockLayer != null) ? ctx.ByBlockLayer : entity.Layer;
            DxfLayer layer;
            ctx.Model.Layers.TryGetValue(layerName, out layer);
            if (layer != null && ((layer.Frozen && !config.ShowFrozenLayers) || (layer.Off && !config.ShowDisabledLayers)))
                return;

            ArgbColor color;
            if (entity.Color.IsByLayer)
                color = EntityColor.AciColor(layer != null ? System.Math.Abs((int)layer.ColorIndex) : 7);
            else if (entity.Color.IsByBlock)
                color = ctx.ByBlockColor;
            else
                color = entity.Color.ToArgb();
            ctx.CurrentColor = color;

            factory.BeginEntity(entity, ctx);
            if (entity is DxfLine)
            {
                DxfLine line = (DxfLine)entity;
                factory.CreateLine(entity, ctx, color, false, ctx.Transform.Transform(line.Start), ctx.Transform.Transform(line.End));
            }
            else if (entity is DxfPoint)
                factory.CreateDot(entity, ctx, color, false, ctx.Transform.Transform(((DxfPoint)entity).Position));
            else if (entity is DxfCircle)
            {
                DxfCircle circle = (DxfCircle)entity;
                List<Vector3> points = ArcPoints(circle.Center, circle.Radius, 0, 2 * System.Math.PI);
                points[points.Count - 1] = points[0];
                PathAsOne(entity, color, Ocs(entity), points);
            }
            else if (entity is DxfArc)
            {
                DxfArc arc = (DxfArc)entity;
                double start = arc.StartAngle * System.Math.PI / 180, end = arc.EndAngle * System.Math.PI / 180;
                double sweep = end - start;
                while (sweep <= 0)
                    sweep += 2 * System.Math.PI;
                while (sweep > 2 * System.Math.PI)
                    sweep -= 2 * System.Math.PI;
                Path(entity, color, Ocs(entity), ArcPoints(arc.Center, arc.Radius, start, sweep));
            }
            else if (entity is DxfEllipse)
                DrawEllipse((DxfEllipse)entity, color);
            else if (entity is DxfLwPolyline)
            {
                DxfLwPolyline polyline = (DxfLwPolyline)entity;
                DrawVertices(entity, color, polyline.Vertices, polyline.Closed);
            }
            else if (entity is DxfPolyline2D)
            {
                DxfPolyline2D polyline = (DxfPolyline2D)entity;
                DrawVertices(entity, color, polyline.Vertices, polyline.Closed);
            }
            else if (entity is DxfPolyline3D)
            {
                DxfPolyline3D polyline = (DxfPolyline3D)entity;
                List<Vector3> points = new List<Vector3>(polyline.Vertices);
                if (polyline.Closed && points.Count > 2)
                {
                    points.Add(points[0]);
                    PathAsOne(entity, color, ctx.Transform, points);
                }
                else
                    Path(entity, color, ctx.Transform, points);
            }
            else if (entity is DxfSpline)
                Path(entity, color, ctx.Transform, SplinePoints((DxfSpline)entity));
            else if (entity is DxfText)
                DrawText((DxfText)entity, color);
            else if (entity is DxfMText)
            {
                if (config.TryDrawingTextAsText)
                    factory.CreateMText((DxfMText)entity, ctx);
                else
                    factory.CreateShape(entity, ctx, color, true, GdiTextShape.ForMText((DxfMText)entity, ctx.Transform));
            }
            else if (entity is DxfInsert)
                DrawInsert((DxfInsert)entity, color, layerName, depth);
            factory.EndEntity();
        }

        private void DrawText(DxfText text, ArgbColor color)
        {
            if (text.Invisible || string.IsNullOrEmpty(text.Text))
                return;
            if (config.TryDrawingTextAsText)
                factory.CreateText(text, ctx, color);
            else
                factory.CreateShape(text, ctx, color, true, GdiTextShape.ForText(text, ctx.Transform));
        }

        /// <summary>
        /// The block's entities placed by the insert: for each array cell, block base point to origin, scale, the
        /// cell offset, rotation, then move to the insertion point in the insert's object coordinate system.
        /// </summary>
        private void DrawInsert(DxfInsert insert, ArgbColor color, string layerName, int depth)
        {
            DxfBlock block;
            if (!ctx.Model.Blocks.TryGetValue(insert.BlockName, out block) || depth >= MaxInsertDepth)
                return;

            factory.BeginInsert(insert);
            Matrix4D outer = ctx.Transform;
            ArgbColor outerByBlock = ctx.ByBlockColor;
            string outerLayer = ctx.ByBlockLayer;
            Matrix4D placement = outer * Vector3.Ocs(insert.Extrusion) * Matrix4D.Translation(insert.Position) *
                                 Matrix4D.RotationZ(insert.Rotation * System.Math.PI / 180);
            for (int row = 0; row < insert.RowCount; row++)
                for (int column = 0; column < insert.ColumnCount; column++)
                {
                    ctx.Transform = placement *
                                    Matrix4D.Translation(new Vector3(column * insert.ColumnSpacing, row * insert.RowSpacing, 0)) *
                                    Matrix4D.Scaling(insert.ScaleX, insert.ScaleY, insert.ScaleZ) *
                                    Matrix4D.Translation(-block.BasePoint);
                    ctx.ByBlockColor = color;
                    ctx.ByBlockLayer = layerName;
                    Draw(block.Entities, depth + 1);
                }
            ctx.Transform = outer;
            ctx.ByBlockColor = outerByBlock;
            ctx.ByBlockLayer = outerLayer;

            // attribute values stand in world placement already
            foreach (DxfText attribute in insert.Attributes)
                DrawEntity(attribute, depth + 1);
            factory.EndInsert();
        }

        private Matrix4D Ocs(DxfEntity entity)
        {
            return ctx.Transform * Vector3.Ocs(entity.Extrusion);
        }

        private void Path(DxfEntity entity, ArgbColor color, Matrix4D transform, List<Vector3> points)
        {
            if (points.Count < 2)
                return;
            factory.CreatePath(entity, ctx, color, false, ToPolylines(transform, points), false, config.CorrectColorForBackgroundColor);
        }

        private void PathAsOne(DxfEntity entity, ArgbColor color, Matrix4D transform, List<Vector3> points)
        {
            if (points.Count < 2)
                return;
            factory.CreatePathAsOne(entity, ctx, color, false, ToPolylines(transform, points), false, config.CorrectColorForBackgroundColor);
        }

        private static IList<Polyline4D> ToPolylines(Matrix4D transform, List<Vector3> points)
        {
            Polyline4D polyline = new Polyline4D(points.Count);
            foreach (Vector3 p in points)
                polyline.Add(transform.Transform(p));
            return new List<Polyline4D> { polyline };
        }

        /// <summary>Segments for an arc: its share of a full circle's NoOfArcLineSegments (at least the minimum).</summary>
        private int ArcSegments(double sweep)
        {
            int perCircle = System.Math.Max(config.NoOfArcLineSegments, config.NoOfArcLineSegmentsMinimum);
            if (perCircle < 1)
                perCircle = 1;
            return System.Math.Max(1, (int)System.Math.Ceiling(perCircle * System.Math.Abs(sweep) / (2 * System.Math.PI) - 1e-9));
        }

        private List<Vector3> ArcPoints(Vector3 center, double radius, double start, double sweep)
        {
            int n = ArcSegments(sweep);
            List<Vector3> points = new List<Vector3>(n + 1);
            for (int i = 0; i <= n; i++)
            {
                double a = start + sweep * i / n;
                points.Add(new Vector3(center.X + radius * System.Math.Cos(a), center.Y + radius * System.Math.Sin(a), center.Z));
            }
            return points;
        }

        private void DrawEllipse(DxfEllipse ellipse, ArgbColor color)
        {
            Vector3 major = ellipse.MajorAxisEndPoint;
            Vector3 minor = Vector3.Cross(ellipse.Extrusion.Normalized(), major) * ellipse.RadiusRatio;
            double sweep = ellipse.EndParameter - ellipse.StartParameter;
            while (sweep <= 1e-12)
                sweep += 2 * System.Math.PI;
            bool full = System.Math.Abs(sweep - 2 * System.Math.PI) < 1e-9;
            int n = ArcSegments(sweep);
            List<Vector3> points = new List<Vector3>(n + 1);
            for (int i = 0; i <= n; i++)
            {
                double t = ellipse.StartParameter + sweep * i / n;
                points.Add(ellipse.Center + major * System.Math.Cos(t) + minor * System.Math.Sin(t));
            }
            if (full)
            {
                points[n] = points[0];
                PathAsOne(ellipse, color, ctx.Transform, points);
            }
            else
                Path(ellipse, color, ctx.Transform, points);
        }

        /// <summary>A 2D polyline in its object coordinate system; bulged segments become arcs.</summary>
        private void DrawVertices(DxfEntity entity, ArgbColor color, List<PolylineVertex> vertices, bool closed)
        {
            List<Vector3> points = new List<Vector3>();
            int count = vertices.Count;
            int segments = closed ? count : count - 1;
            for (int i = 0; i < segments; i++)
            {
                PolylineVertex v0 = vertices[i];
                Vector3 p1 = vertices[(i + 1) % count].Position;
                points.Add(v0.Position);
                if (v0.Bulge != 0)
                    AddBulge(points, v0.Position, p1, v0.Bulge);
            }
            if (count > 0)
                points.Add(closed ? vertices[0].Position : vertices[count - 1].Position);

            if (closed && count > 1)
                PathAsOne(entity, color, Ocs(entity), points);
            else
                Path(entity, color, Ocs(entity), points);
        }

        /// <summary>
        /// Interior points of the arc from p0 to p1 with the given bulge: the arc turns 4 atan(bulge), counterclockwise
        /// when positive; its centre lies off the chord's midpoint.
        /// </summary>
        private void AddBulge(List<Vector3> points, Vector3 p0, Vector3 p1, double bulge)
        {
            double theta = 4 * System.Math.Atan(bulge);
            double dx = p1.X - p0.X, dy = p1.Y - p0.Y;
            double chord = System.Math.Sqrt(dx * dx + dy * dy);
            if (chord == 0)
                return;
            double radius = chord / (2 * System.Math.Sin(System.Math.Abs(theta) / 2));
            double toCenter = System.Math.Atan2(dy, dx) + System.Math.Sign(theta) * (System.Math.PI / 2 - System.Math.Abs(theta) / 2);
            double cx = p0.X + radius * System.Math.Cos(toCenter), cy = p0.Y + radius * System.Math.Sin(toCenter);
            double start = System.Math.Atan2(p0.Y - cy, p0.X - cx);
            int n = ArcSegments(theta);
            for (int i = 1; i < n; i++)
            {
                double a = start + theta * i / n;
                points.Add(new Vector3(cx + radius * System.Math.Cos(a), cy + radius * System.Math.Sin(a), p0.Z));
            }
        }

        /// <summary>
        /// Points along the spline: NoOfSplineLineSegments per knot span, evaluated with de Boor's algorithm (weights
        /// make it rational). A spline given only by fit points is drawn through them.
        /// </summary>
        private List<Vector3> SplinePoints(DxfSpline spline)
        {
            List<Vector3> cps = spline.ControlPoints;
            int n = cps.Count;
            if (n < 2)
            {
                List<Vector3> fit = new List<Vector3>(spline.FitPoints);
                if (spline.Closed && fit.Count > 2)
                    fit.Add(fit[0]);
                return fit;
            }
            int p = System.Math.Max(1, System.Math.Min(spline.Degree, n - 1));
            List<double> knots = spline.Knots;
            if (knots.Count != n + p + 1)
            {
                // clamped uniform knots
                knots = new List<double>();
                for (int i = 0; i < n + p + 1; i++)
                    knots.Add(i <= p ? 0 : (i >= n ? n - p : i - p));
            }
            bool weighted = spline.Weights.Count == n;
            int perSpan = System.Math.Max(1, config.NoOfSplineLineSegments);

            List<Vector3> points = new List<Vector3>();
            for (int span = p; span < n; span++)
            {
                double k0 = knots[span], k1 = knots[span + 1];
                if (k1 <= k0)
                    continue;
                for (int s = 0; s < perSpan; s++)
                    points.Add(DeBoor(cps, spline.Weights, weighted, knots, p, span, k0 + (k1 - k0) * s / perSpan));
            }
            int last = n - 1;
            while (last > p && knots[last + 1] <= knots[last])
                last--;
            points.Add(DeBoor(cps, spline.Weights, weighted, knots, p, last, knots[n]));
            return points;
        }

        private static Vector3 DeBoor(List<Vector3> cps, List<double> weights, bool weighted, List<double> knots, int p, int span, double t)
        {
            double[] x = new double[p + 1], y = new double[p + 1], z = new double[p + 1], w = new double[p + 1];
            for (int j = 0; j <= p; j++)
            {
                Vector3 c = cps[j + span - p];
                double wj = weighted ? weights[j + span - p] : 1.0;
                x[j] = c.X * wj;
                y[j] = c.Y * wj;
                z[j] = c.Z * wj;
                w[j] = wj;
            }
            for (int r = 1; r <= p; r++)
                for (int j = p; j >= r; j--)
                {
                    double denominator = knots[j + 1 + span - r] - knots[j + span - p];
                    double alpha = denominator == 0 ? 0 : (t - knots[j + span - p]) / denominator;
                    x[j] = (1 - alpha) * x[j - 1] + alpha * x[j];
                    y[j] = (1 - alpha) * y[j - 1] + alpha * y[j];
                    z[j] = (1 - alpha) * z[j - 1] + alpha * z[j];
                    w[j] = (1 - alpha) * w[j - 1] + alpha * w[j];
                }
            return new Vector3(x[p] / w[p], y[p] / w[p], z[p] / w[p]);
        }
    }
}
