// Stand-in for LaserProjectionControl, the 3D projection view control of the outside 3D projection suite, with
// the members MarkerLib.NET's ModelViewer uses. This is a renderer: a plain control that keeps what it is
// given (workpiece, workpiece matrix, 2D pattern and its matrix, view matrix, deflection system, colours and
// switches), paints its background and lets the deflection system render into a stand-in OGLControl, and
// raises its mouse events. Projecting a pattern (projectPattern, polarWrapping and cylinderWrapping alike)
// places each 2D mark by the 2D matrix, drops it straight down onto the top of the workpiece where the
// workpiece lies under it, and moves the deflection system to it, which fills in the mark's axes and error.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using M3D;
using STL;
using MarkLib;
using OglCtrl;
using DeflectionSystemLib;

namespace LaserProjectionControl
{
    public enum LaserProjectionControlResult
    {
        OK,
        WORKSPACE_VIOLATION,
        DEFLECTION_ANGLE_OUT_OF_RANGE,
        WRONG_INPUT_PARAMETERS,
        LASERCONTROL_ERROR,
    }

    public enum ProjectionModes
    {
        PMODE_DIRECT,
        PMODE_CYLINDER,
        PMODE_POLAR,
    }

    public enum ViewMenuModes
    {
        NAVIGATION_BUTTONS,
    }

    public enum MouseMoveModes
    {
        ROTATE_VIEW,
    }

    public enum MouseMoveAxes
    {
        X,
        Y,
        Z,
    }

    public class LpcMouseMoveArgs : EventArgs
    {
    }

    public class LaserProjectionControl : UserControl
    {
        public delegate void MouseUpHandler(object sender, EventArgs e);
        public delegate void MouseDownHandler(object sender, LpcMouseMoveArgs e);
        public delegate void MouseMoveHandler(object sender, LpcMouseMoveArgs e);
        public delegate void ProgressHandler(object sender, EventArgs e);

        public event MouseUpHandler LpcMouseUp;
        public event MouseDownHandler LpcMouseDown;
        public event MouseMoveHandler LpcMouseMove;
        public event ProgressHandler LpcProgress;

        #region colours and switches
        public Color CanvasColor { get; set; }
        public Color DrawtoColor { get; set; }
        public Color MovetoColor { get; set; }
        public Color NormalColor { get; set; }
        public Color PatternGridColor { get; set; }
        public Color PatternJumpToColor { get; set; }
        public Color PatternJumpToPointColor { get; set; }
        public Color PatternLineToColor { get; set; }
        public Color PatternLineToPointColor { get; set; }
        public Color PatternMoveToColor { get; set; }
        public Color PatternMoveToPointColor { get; set; }
        public Color ProjectedErrorLineColor { get; set; }
        public Color ProjectedErrorNormalColor { get; set; }
        public Color ProjectedErrorPointColor { get; set; }
        public Color ProjectedGridColor { get; set; }
        public Color ProjectedJumpToColor { get; set; }
        public Color ProjectedJumpToPointColor { get; set; }
        public Color ProjectedLineToColor { get; set; }
        public Color ProjectedLineToPointColor { get; set; }
        public Color ProjectedMoveToColor { get; set; }
        public Color ProjectedMoveToPointColor { get; set; }
        public Color ProjectedNormalColor { get; set; }
        public Color WorkpieceColor { get; set; }
        public Color WorkspaceColor { get; set; }

        public RenderMode renderMode { get; set; }
        public ProjectionModes ProjectionMode { get; set; }
        public ViewMenuModes MenuMode { get; set; }
        public MouseMoveModes MouseMoveMode { get; set; }
        public bool showWorkspace { get; set; }
        public bool showWorkpiece { get; set; }
        public bool showBoundingBox { get; set; }
        public bool ShowWorkspieceCoordinatesystem { get; set; }
        public bool ShowCustomCoordinatesystem { get; set; }
        public bool PatternVisible { get; set; }
        public bool measurePoints { get; set; }
        public double CustomCoordinatesystemRotation { get; set; }
        public double allowedAngleDeviation { get; set; }
        public double zDefault { get; set; }
        #endregion

        private CMatrix viewMatrix = new CMatrix();
        private CStl workpiece;
        private CMatrix workpieceMatrix = new CMatrix();
        private double[] workpiecePose = new double[6];
        private CBoundingBox workpieceBox = new CBoundingBox();
        private CMatrix patternMatrix = new CMatrix();
        private List<CMark> pattern = new List<CMark>();
        private List<CMark> projected = new List<CMark>();
        private OGLControl ogl = new OGLControl();

        public CDeflectionSystem DeflectionSystem { get; set; }

        public string lastErrorMessage { get; private set; }

        public CMatrix ViewMatrix
        {
            get { return new CMatrix(viewMatrix); }
            set
            {
                viewMatrix = value == null ? new CMatrix() : new CMatrix(value);
                Invalidate();
            }
        }

        /// <summary>The bounding box of the workpiece as the workpiece matrix places it.</summary>
        public CBoundingBox transformedWorkpieceBox
        {
            get { return workpieceBox; }
            set { workpieceBox = value; }
        }

        public LaserProjectionControl()
        {
            lastErrorMessage = string.Empty;
            DeflectionSystem = new CDeflectionSystem();
        }

        /// <summary>Takes the code that the real control checks before it works; the stand-in has nothing to unlock.</summary>
        public void setDeflectionSystem(string code)
        {
        }

        /// <summary>Takes the texts of the real control's view menu; the stand-in shows no menu.</summary>
        public void setMenuStrings(SortedList menuStrings)
        {
        }

        #region workpiece
        public LaserProjectionControlResult setWorkpiece(CStl stl)
        {
            if (stl == null)
                return fail(LaserProjectionControlResult.WRONG_INPUT_PARAMETERS, "No workpiece.");
            workpiece = new CStl(stl);
            placeWorkpiece();
            return ok();
        }

        /// <summary>Places the workpiece: turned by roll about x, pitch about y and yaw about z (degrees), then moved to (x, y, z).</summary>
        public void setWorkpieceMatrix(double x, double y, double z, double roll, double pitch, double yaw, int mode)
        {
            workpiecePose = new double[] { x, y, z, roll, pitch, yaw };
            workpieceMatrix = pose(workpiecePose);
            placeWorkpiece();
        }

        public void getWorkpieceMatix(out double x, out double y, out double z, out double roll, out double pitch, out double yaw)
        {
            x = workpiecePose[0];
            y = workpiecePose[1];
            z = workpiecePose[2];
            roll = workpiecePose[3];
            pitch = workpiecePose[4];
            yaw = workpiecePose[5];
        }

        public LaserProjectionControlResult SetCylinderForWrapping(CVector axisPoint, CVector axisVector, double radius, double chordError)
        {
            if (axisPoint == null || axisVector == null)
                return fail(LaserProjectionControlResult.WRONG_INPUT_PARAMETERS, "No cylinder axis.");
            return ok();
        }

        private static CMatrix pose(double[] p)
        {
            CMatrix m = new CMatrix();
            m.rotx(p[3]);
            m.roty(p[4]);
            m.rotz(p[5]);
            m.tran(p[0], p[1], p[2]);
            return m;
        }

        private CStl placedWorkpiece()
        {
            CStl s = new CStl(workpiece);
            s.transform(workpieceMatrix);
            return s;
        }

        private void placeWorkpiece()
        {
            if (workpiece != null)
                workpieceBox = placedWorkpiece().boundingBox();
            Invalidate();
        }
        #endregion

        #region pattern
        public LaserProjectionControlResult set2dPattern(List<CMark> marks)
        {
            if (marks == null)
                return fail(LaserProjectionControlResult.WRONG_INPUT_PARAMETERS, "No pattern.");
            pattern = new List<CMark>(marks);
            projected = new List<CMark>();
            Invalidate();
            return ok();
        }

        /// <summary>Places the 2D pattern like setWorkpieceMatrix places the workpiece.</summary>
        public LaserProjectionControlResult set2dMatrix(double x, double y, double z, double roll, double pitch, double yaw, int mode)
        {
            patternMatrix = pose(new double[] { x, y, z, roll, pitch, yaw });
            return ok();
        }

        public LaserProjectionControlResult projectPattern()
        {
            return project();
        }

        public LaserProjectionControlResult polarWrapping()
        {
            return project();
        }

        public LaserProjectionControlResult cylinderWrapping()
        {
            return project();
        }

        public LaserProjectionControlResult getProjectedPattern(ref List<CMark> marks)
        {
            marks = new List<CMark>(projected);
            return ok();
        }

        private LaserProjectionControlResult project()
        {
            if (workpiece == null)
                return fail(LaserProjectionControlResult.WORKSPACE_VIOLATION, "No workpiece.");
            if (DeflectionSystem == null)
                return fail(LaserProjectionControlResult.LASERCONTROL_ERROR, "No deflection system.");
            CStl placed = placedWorkpiece();
            projected = new List<CMark>();
            int errors = 0;
            foreach (CMark m in pattern)
            {
                CMark p = new CMark(m);
                p.point = m.point.transformed(patternMatrix);
                dropOnto(placed, p);
                DeflectionSystem.MoveTo(p);
                if (p.error != 0)
                    errors++;
                projected.Add(p);
                if (LpcProgress != null)
                    LpcProgress(this, EventArgs.Empty);
            }
            Invalidate();
            if (errors > 0)
                return fail(LaserProjectionControlResult.DEFLECTION_ANGLE_OUT_OF_RANGE, errors + " of " + projected.Count + " points are out of the deflection range.");
            return ok();
        }

        /// <summary>
        /// Moves p to the highest point of the mesh straight under or over it and sets its normal to that
        /// triangle's (turned upward); p stays where it is when the mesh does not cover it.
        /// </summary>
        private static void dropOnto(CStl s, CMark p)
        {
            double x = p.point.x, y = p.point.y;
            bool hit = false;
            double best = 0;
            CVector normal = null;
            foreach (CStlTriangle t in s.tl)
            {
                // barycentric coordinates of (x, y) in the triangle seen from above
                double d = (t.p2.y - t.p3.y) * (t.p1.x - t.p3.x) + (t.p3.x - t.p2.x) * (t.p1.y - t.p3.y);
                if (d == 0)
                    continue;
                double a = ((t.p2.y - t.p3.y) * (x - t.p3.x) + (t.p3.x - t.p2.x) * (y - t.p3.y)) / d;
                double b = ((t.p3.y - t.p1.y) * (x - t.p3.x) + (t.p1.x - t.p3.x) * (y - t.p3.y)) / d;
                double c = 1 - a - b;
                if (a < 0 || b < 0 || c < 0)
                    continue;
                double z = a * t.p1.z + b * t.p2.z + c * t.p3.z;
                if (!hit || z > best)
                {
                    hit = true;
                    best = z;
                    normal = new CVector(t.n);
                }
            }
            if (!hit)
                return;
            if (normal.z < 0)
                normal.scale(-1);
            p.point = new CVector(x, y, best);
            p.normal = normal;
        }
        #endregion

        #region view
        public void ViewTop() { setView(0, 0); }
        public void ViewBottom() { setView(180, 0); }
        public void ViewFront() { setView(-90, 0); }
        public void ViewBack() { setView(-90, 180); }
        public void ViewLeft() { setView(-90, 90); }
        public void ViewRight() { setView(-90, -90); }

        /// <summary>Shows the whole scene: the stand-in draws no scene, so the view stays as it is.</summary>
        public void ViewZoomAll()
        {
            Invalidate();
        }

        /// <summary>Turns the scene by zAngle about z, then by xAngle about x (degrees); top view is neither.</summary>
        private void setView(double xAngle, double zAngle)
        {
            CMatrix m = new CMatrix();
            m.rotz(zAngle);
            m.rotx(xAngle);
            ViewMatrix = m;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(CanvasColor.IsEmpty ? BackColor : CanvasColor);
            if (DeflectionSystem != null)
            {
                ogl.oglSetViewMatrix(viewMatrix);
                DeflectionSystem.render(ogl, showWorkspace, renderMode == RenderMode.NoDeflection ? RenderMode.simple : renderMode);
            }
            base.OnPaint(e);
        }
        #endregion

        #region mouse
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (LpcMouseDown != null)
                LpcMouseDown(this, new LpcMouseMoveArgs());
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (LpcMouseMove != null)
                LpcMouseMove(this, new LpcMouseMoveArgs());
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (LpcMouseUp != null)
                LpcMouseUp(this, EventArgs.Empty);
        }
        #endregion

        private LaserProjectionControlResult ok()
        {
            lastErrorMessage = string.Empty;
            return LaserProjectionControlResult.OK;
        }

        private LaserProjectionControlResult fail(LaserProjectionControlResult r, string message)
        {
            lastErrorMessage = message;
            return r;
        }
    }
}
