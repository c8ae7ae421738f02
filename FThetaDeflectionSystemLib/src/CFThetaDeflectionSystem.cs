/*
 * Models a two-mirror scanner with a flat ftlens disc below it, both to draw it and to turn target
 * points into axis values. The constructors set default dimensions, can overwrite some of them
 * from an XML file, and then call rebuildDeflectionSystem. That method derives the focus-shift
 * range and builds the mirror, lens, disc and workspace meshes plus a starting beam path. MoveTo
 * turns a mark's point into Axes through axesFromPoint, flags values that are out of range and
 * recomputes the six Beam points. render draws from the Axes and Beam values that the last MoveTo
 * left behind.
 */
using System;
using System.Collections.Generic;
using OglCtrl;
using M3D;
using STL;
using MarkLib;
using DeflectionSystemLib;
using VCS;
using Useful;
using System.IO;

namespace FThetaDeflectionSystemLib
{
    public class CFThetaDeflectionSystem : CDeflectionSystem
    {

    #region parameters
        /// <summary>
        /// Height, thickness and diameter of the ftlens disc. MoveTo cuts the beam at the planes z
        /// = ftlens_z and z = ftlens_z + ftlens_thick.
        /// </summary>
        public double ftlens_z = 200;
        public double ftlens_thick = 5;
        public double ftlens_diameter = 50;
        /// <summary>
        /// Pivot points: axesFromPoint measures the target's offset from each one, and MoveTo runs
        /// the last beam segment from the target toward pivotX.
        /// </summary>
        public CVector pivotX = new CVector(0, 0, 120);
        public CVector pivotY = new CVector(0, 0, 110);
    #endregion
        /// <summary>
        /// Mesh of the ftlens disc, replaced on every rebuild and drawn only in machine render
        /// mode.
        /// </summary>
        STL.CStl ftlens = new CStl();
    
    #region constructors
        /// <summary>
        /// Allocates the containers and six Beam points (MoveTo writes indices 0 to 5), sets
        /// default dimensions and limits, then builds the geometry. Axes holds the mirror x angle,
        /// mirror y angle, focus shift and a fourth value.
        /// </summary>
        public CFThetaDeflectionSystem(): base()
        {
            mirror_x = new CStl();
            mirror_y = new CStl();
            lens = new CStl();
            Axes = new double[4];
            Beam = new List<CVector>();
            for (int i = 0; i < 6; i++)
                Beam.Add(new CVector());
            // With these defaults, rebuildDeflectionSystem gets distToMirror = 247.51 + 37 +
            // 105.04 = 389.55.
            yRadius = 247.51;
            mirrorDistance = 37;
            lensMirrorDistance = 105.04;
            mirror_x_Max = 11.25;
            mirror_x_Min = -11.25;
            mirror_y_Max = 11.25;
            mirror_y_Min = -11.25;
            lensShiftMin = 0;
            lensShiftMax = 11;
            focalLength = 125;
            rebuildDeflectionSystem();
        }

        /// <summary>
        /// Starts from the defaults, so a missing file leaves a fully built default system.
        /// Otherwise only the listed base parameters come from the XML; the ftlens and pivot fields
        /// keep their defaults.
        /// </summary>
        public CFThetaDeflectionSystem(string fln)
            :this()
        {
            
            if (File.Exists(fln))
            {
                // UXmlData.read must return a CFThetaDeflectionSystem, or the cast throws.
                CFThetaDeflectionSystem ds = (CFThetaDeflectionSystem)UXmlData.read(fln, typeof(CFThetaDeflectionSystem));
                yRadius = ds.yRadius;
                mirrorDistance = ds.mirrorDistance;
                lensMirrorDistance = ds.lensMirrorDistance;
                mirror_x_Max = ds.mirror_x_Max;
                mirror_x_Min = ds.mirror_x_Min;
                mirror_y_Max = ds.mirror_y_Max;
                mirror_y_Min = ds.mirror_y_Min;
                lensShiftMin = ds.lensShiftMin;
                lensShiftMax = ds.lensShiftMax;
                focalLength = ds.focalLength;
                // The rebuild is needed because lensShift0, the focus limits and the meshes depend
                // on the values just copied.
                rebuildDeflectionSystem();
            }
            

        }
    #endregion

        /// <summary>
        /// Builds a 100 × 80 × 30 box shifted to span x -50..50, y -40..40 and z 0..30.
        /// WorkspaceLines gets six closed outlines: three in planes of constant y (front, middle,
        /// back) and three of constant x (left, middle, right). Each outline repeats its first
        /// point and gets the same shift m.
        /// </summary>
        private void buildWorkspace()
        {
            Workspace = new CStl();
            double wsX = 100, wsY = 80, wsZ = 30;
            Workspace = CStl.box(wsX, wsY, wsZ);
            CMatrix m = new CMatrix();
            m.tran(-wsX / 2, -wsY / 2, 0);
            Workspace.transform(m);
            WorkspaceLines = new CArrayOfArrayOfVector();
            CArrayOfVector al = new CArrayOfVector();
            al.Add(new CVector());
            al.Add(new CVector(wsX, 0, 0));
            al.Add(new CVector(wsX, 0, wsZ));
            al.Add(new CVector(0, 0, wsZ));
            al.Add(new CVector());
            al.transform(m);
            WorkspaceLines.Add(al);

            al = new CArrayOfVector();
            al.Add(new CVector(0, wsY / 2, 0));
            al.Add(new CVector(wsX, wsY / 2, 0));
            al.Add(new CVector(wsX, wsY / 2, wsZ));
            al.Add(new CVector(0, wsY / 2, wsZ));
            al.Add(new CVector(0, wsY / 2, 0));
            al.transform(m);
            WorkspaceLines.Add(al);

            al = new CArrayOfVector();
            al.Add(new CVector(0, wsY, 0));
            al.Add(new CVector(wsX, wsY, 0));
            al.Add(new CVector(wsX, wsY, wsZ));
            al.Add(new CVector(0, wsY, wsZ));
            al.Add(new CVector(0, wsY, 0));
            al.transform(m);
            WorkspaceLines.Add(al);

            al = new CArrayOfVector();
            al.Add(new CVector(0, 0, 0));
            al.Add(new CVector(0, wsY, 0));
            al.Add(new CVector(0, wsY, wsZ));
            al.Add(new CVector(0, 0, wsZ));
            al.Add(new CVector(0, 0, 0));
            al.transform(m);
            WorkspaceLines.Add(al);

            al = new CArrayOfVector();
            al.Add(new CVector(wsX / 2, 0, 0));
            al.Add(new CVector(wsX / 2, wsY, 0));
            al.Add(new CVector(wsX / 2, wsY, wsZ));
            al.Add(new CVector(wsX / 2, 0, wsZ));
            al.Add(new CVector(wsX / 2, 0, 0));
            al.transform(m);
            WorkspaceLines.Add(al);
            
            al = new CArrayOfVector();
            al.Add(new CVector(wsX, 0, 0));
            al.Add(new CVector(wsX, wsY, 0));
            al.Add(new CVector(wsX, wsY, wsZ));
            al.Add(new CVector(wsX, 0, wsZ));
            al.Add(new CVector(wsX, 0, 0));
            al.transform(m);
            WorkspaceLines.Add(al);
        }

        #region CDefelectionSystem implementation

        /// <summary>
        /// Derives the focus-shift range from the base lensImageDistance, then rebuilds all meshes.
        /// focusShiftMax comes from lensShiftMin and focusShiftMin from lensShiftMax, each relative
        /// to distToMirror; render and MoveTo check Axes[2] against both.
        /// </summary>
        private void rebuildDeflectionSystem()
        {

            double distToMirror = yRadius + mirrorDistance + lensMirrorDistance;
            lensShift0 = lensImageDistance(distToMirror);
            focusShiftMax = lensImageDistance(lensShift0 + lensShiftMin) - distToMirror;
            focusShiftMin = lensImageDistance(lensShift0 + lensShiftMax) - distToMirror;

            // Half-sizes: mirror_x is a 10 × 10 square (s, d) and mirror_y a 20 × 10 rectangle (m,
            // sd), both in the xz plane. md is the lens radius.
            double s = 5;
            double m = 10;
            double d = 5;
            double sd = 5;
            double md = 10;

            mirror_x = new CStl();
            CStlTriangle t;
            t = new CStlTriangle(new CVector(-s, 0, -d), new CVector(s, 0, -d), new CVector(s, 0, d));
            mirror_x.tl.Add(t);
            t = new CStlTriangle(new CVector(-s, 0, -d), new CVector(s, 0, d), new CVector(-s, 0, d));
            mirror_x.tl.Add(t);

            mirror_y = new CStl();
            t = new CStlTriangle(new CVector(-m, 0, -sd), new CVector(m, 0, -sd), new CVector(m, 0, sd));
            mirror_y.tl.Add(t);
            t = new CStlTriangle(new CVector(-m, 0, -sd), new CVector(m, 0, sd), new CVector(-m, 0, sd));
            mirror_y.tl.Add(t);

            lens = new CStl();

            // The lens is a fan of 36 triangles around the origin in the yz plane. pc starts at
            // radius md; after each triangle pc takes a copy of pe before pe turns again by
            // rotx(10), so 36 × 10 = 360 closes the disc.
            CVector pb = new CVector(), pc = new CVector(0, md, 0), pe = new CVector(pc);
            CMatrix m1 = new CMatrix();
            m1.rotx(10);

            pe.transform(m1);
            for (int i = 0; i < 36; i++)
            {
                t = new CStlTriangle(pb, pc, pe);
                lens.tl.Add(t);
                pc = new CVector(pe);
                pe.transform(m1);
            }
            
            // Starting path before any MoveTo: in from x = 150, onto mirror_x at (0,
            // mirrorDistance, yRadius), onto mirror_y at (0, 0, yRadius), then down to the origin.
            // Beam[4] and Beam[5] keep their default vectors until MoveTo.
            Beam[0] = new CVector(150, mirrorDistance, yRadius);
            Beam[1] = new CVector(0, mirrorDistance, yRadius);
            Beam[2] = new CVector(0, 0, yRadius);
            Beam[3] = new CVector(0, 0, 0);
            buildWorkspace();

            // Equal end diameters give a disc starting at (0, 0, ftlens_z) along +z.
            ftlens = CStl.Cone(new CVector(0, 0, ftlens_z), new CVector(0, 0, 1), ftlens_diameter, ftlens_diameter, ftlens_thick);
            ftlens.reindex();
            makeLaserSymbol();
        }

        /// <summary>
        /// Copies limits, distances and derived focus values from ds over the defaults set by
        /// this(). When buildDeflectionSystem is false, the meshes stay those built from the
        /// defaults while lensShift0 and the focus limits come from ds.
        /// </summary>
        private CFThetaDeflectionSystem(CFThetaDeflectionSystem ds, bool buildDeflectionSystem)
            : this()
        {
            this.mirror_x_Max = ds.mirror_x_Max;
            this.mirror_x_Min = ds.mirror_x_Min;
            this.mirror_y_Max = ds.mirror_y_Max;
            this.mirror_y_Min = ds.mirror_y_Min;
            this.mirrorDistance = ds.mirrorDistance;
            this.lensMirrorDistance = ds.lensMirrorDistance;
            this.lensShift0 = ds.lensShift0;
            this.lensShiftMin = ds.lensShiftMin;
            this.lensShiftMax = ds.lensShiftMax;
            this.focalLength = ds.focalLength;
            this.yRadius = ds.yRadius;
            this.focusShiftMax = ds.focusShiftMax;
            this.focusShiftMin = ds.focusShiftMin;
            Workspace = new CStl(ds.Workspace);
            if (buildDeflectionSystem)
                rebuildDeflectionSystem();
        }

        /// <summary>
        /// simple draws only the workspace, drawing adds a stub at the beam end, and any other mode
        /// draws the whole machine. om is read once, each part matrix is built as transform * om,
        /// and om is restored so later drawing is not left in a part's frame.
        /// </summary>
        public override void render(OGLControl OGL, bool showWS, RenderMode rm)
        {
            if (rm == RenderMode.simple)
            {
                renderWS(OGL, showWS);
                return;
            }

            CMatrix om = OGL.oglGetViewMatrix();
            CVector cv, pb;

            OGL.oglLineWidth(1);
            if (rm == RenderMode.drawing)
            {
                renderWS(OGL, showWS);
                
                // render laser positon
                cv = Beam[Beam.Count - 2] - Beam[Beam.Count - 1];
                // cv points from the last beam point back toward the one before it, with length
                // 50. laserSymbol lines then fan out from the stub's far end pb.
                cv.normalize(50);
                OGL.oglColor3d(1, 0, 0);
                OGL.oglLineWidth(2);
                OGL.oglBeginLineStrip();
                {
                    OGL.oglVertex3d(Beam[Beam.Count - 1]);
                    pb = Beam[Beam.Count - 1] + cv;
                    OGL.oglVertex3d(pb);
                }
                OGL.oglEnd();

                OGL.oglBeginLines();
                {
                    for (int i = 0; i < laserSymbol.Count; i++)
                    {
                        OGL.oglVertex3d(pb);
                        OGL.oglVertex3d(laserSymbol[i] + pb);
                    }
                }
                OGL.oglEnd();
               
                return;  
            }

            // only in render mode machine
            OGL.oglColor3d(1, 0, 0);
            OGL.oglLineWidth(2);
            // Polyline through all six Beam points as the last MoveTo or the start path left them.
            OGL.oglBeginLineStrip();
            {
                for (int i = 0; i < Beam.Count; i++)
                    OGL.oglVertex3d(Beam[i]);
            }
            OGL.oglEnd();


            //render rangelimits
            OGL.oglColor3d(0, 0, 0);
            
            OGL.oglBeginLines();
            {
                // Short ticks at each mirror: along x at mirror_y and along z at mirror_x, each
                // offset 0.1 in y.
                OGL.oglVertex3d(-12, -0.1, yRadius);
                OGL.oglVertex3d(12, -0.1, yRadius);

                OGL.oglVertex3d(0, mirrorDistance + 0.1, yRadius - 7);
                OGL.oglVertex3d(0, mirrorDistance + 0.1, yRadius + 7);
            }
            OGL.oglEnd();
            
            
            // Angle labels turn red outside the mirror limits. For example, Axes[0] = 12 with
            // mirror_x_Max = 11.25 shows "12.00°" in red; InvariantCulture keeps a dot as decimal
            // separator.
            if (Axes[0] > mirror_x_Max || Axes[0] < mirror_x_Min)
                OGL.oglColor3d(1.0, 0.0, 0.0);
            else
                OGL.oglColor3d(0, 0, 0);
            OGL.oglText(Axes[0].ToString("N2", System.Globalization.CultureInfo.InvariantCulture) + "°", new CVector(0, mirrorDistance, yRadius + 12), oglTextAlign.bottomright);

            if (Axes[1] > mirror_y_Max || Axes[1] < mirror_y_Min)
                OGL.oglColor3d(1.0, 0.0, 0.0);
            else
                OGL.oglColor3d(0, 0, 0);
            OGL.oglText(Axes[1].ToString("N2", System.Globalization.CultureInfo.InvariantCulture) + "°", new CVector(15, 0, yRadius), oglTextAlign.bottomleft);
            
            // transform to mirror_x view
            CMatrix m = new CMatrix();
            // mirror_x sits at 45 plus its angle about z, at Beam[1]'s position; mirror_y sits at
            // -45 plus its angle about x, at (0, 0, yRadius).
            m.rotz(45.0 + Axes[0]);
            m.tran(0, mirrorDistance, yRadius);
            m = m * om;
            OGL.oglSetViewMatrix(m);

            OGL.oglColor5d(0.7, 0.7, 1.0, 0.9, 1.0);
            OGL.oglRenderStl(mirror_x, false);

            // transform to mirror_y view
            m.init();
            m.rotx(-45.0 + Axes[1]);
            m.tran(0, 0, yRadius);
            m = m * om;
            OGL.oglSetViewMatrix(m);

            OGL.oglColor5d(0.7, 0.7, 1.0, 0.9, 1.0);
            OGL.oglRenderStl(mirror_y, false);

            OGL.oglSetViewMatrix(om);


            // transform to lens view
            m.init();
            // The lens slides along x from x = 50 by Axes[2]; its balloon is red outside
            // focusShiftMin..focusShiftMax.
            m.tran(50 + Axes[2], mirrorDistance, yRadius);
            m = m * om;
            OGL.oglSetViewMatrix(m);
            OGL.oglColor5d(0.7, 0.7, 1.0, 0.5, 1.0);
            OGL.oglRenderStlTranslucent(lens, false);
            if (Axes[2] > focusShiftMax || Axes[2] < focusShiftMin)
                OGL.oglColor3d(1, 0, 0);
            else
                OGL.oglColor3d(0, 0, 0);
            OGL.oglBalloon(Axes[2].ToString("N2", System.Globalization.CultureInfo.InvariantCulture), new CVector(0, 0, 10), 0, 10);

            OGL.oglSetViewMatrix(om);

            OGL.oglColor3d(0, 0, 0);
            OGL.oglBeginLines();
            // Scale drawn above the lens path: a bar from 50 + focusShiftMin to 50 +
            // focusShiftMax, with ticks at both ends and at the rest position 50.
            OGL.oglVertex3d(50 + focusShiftMin, mirrorDistance, yRadius + 10);
            OGL.oglVertex3d(50 + focusShiftMax, mirrorDistance, yRadius + 10);
            OGL.oglVertex3d(50, mirrorDistance, yRadius + 8);
            OGL.oglVertex3d(50, mirrorDistance, yRadius + 12);
            OGL.oglVertex3d(50 + focusShiftMin, mirrorDistance, yRadius + 8);
            OGL.oglVertex3d(50 + focusShiftMin, mirrorDistance, yRadius + 12);
            OGL.oglVertex3d(50 + focusShiftMax, mirrorDistance, yRadius + 8);
            OGL.oglVertex3d(50 + focusShiftMax, mirrorDistance, yRadius + 12);
            OGL.oglEnd();

            OGL.oglColor5d(0.7, 0.7, 1, 0.5, 1);
            OGL.oglRenderStl(ftlens, false);

            renderWS(OGL, showWS);
        }

        #region MoveTo
        /// <summary>
        /// Writes the axis values into the mark and sets error to 1 when any of the three checked
        /// axes is out of range; the values are stored anyway. It always returns 1.
        /// </summary>
        public override int MoveTo(CMark p)
        {
            
            axesFromPoint(p.point, yRadius, mirrorDistance, Axes);
            p.mirror_x = Axes[0];
            p.mirror_y = Axes[1];
            p.z_shift = Axes[2];
            p.lFocusLens = Axes[3];
            p.error = 0;
            if (Axes[0] > mirror_x_Max || Axes[0] < mirror_x_Min || Axes[1] > mirror_y_Max || Axes[1] < mirror_y_Min || Axes[2] > focusShiftMax || Axes[2] < focusShiftMin)
            {
                p.error = 1;
            }

            Beam[0] = new CVector(100, mirrorDistance, yRadius);
            Beam[1] = new CVector(0, mirrorDistance, yRadius);

            // The beam turns by twice the mirror angle, so after mirror_x it reaches y = 0 at xg =
            // tan(2·Axes[0]°)·mirrorDistance. For example, Axes[0] = 5 gives tan(10°)·37 ≈ 6.52.
            double xg = Math.Tan((Axes[0] * 2) * Math.PI / 180) * mirrorDistance;
            Beam[2] = new CVector(xg, 0, yRadius);
            // dx is b = yRadius + mirrorDistance minus the focus shift minus a, the path length
            // between the mirrors (37 when xg = 0). d gets length dx, is turned by 2·Axes[1] − 90
            // about x and is moved to Beam[2], giving a provisional Beam[3].
            double b = yRadius + mirrorDistance;
            double a = Math.Sqrt(xg * xg + mirrorDistance * mirrorDistance);
            double dx = b - Axes[2] - a;
            CVector d = new CVector(xg, mirrorDistance, 0);
            d.normalize(dx);
            CMatrix m = new CMatrix();
            m.rotx(Axes[1] * 2 - 90);
            m.tran(xg, 0, yRadius);
            Beam[3] = d.transformed(m);

            // Beam[3] slides along the line from Beam[2] through itself until z = ftlens_z +
            // ftlens_thick. Only the direction from the previous step decides where it lands.
            CVector dir = Beam[2] - Beam[3];
            double s=(ftlens_z + ftlens_thick - Beam[3].z) / dir.z;
            dir.scale(s);
            Beam[3] += dir;

            // The line from the target toward pivotX, cut at z = ftlens_z, gives Beam[4]; Beam[5]
            // is a copy of the target.
            dir = pivotX - p.point;
            s = ( ftlens_z  - p.point.z) / dir.z;
            dir.scale(s);
            Beam[4] = p.point + dir;
            Beam[5] = new CVector(p.point);

            // p.beam has length 2 and points from the target toward Beam[4]; normalAngle is its
            // absolute angle to the surface normal.
            p.beam = Beam[Beam.Count - 2] - Beam[Beam.Count - 1];
            p.beam.normalize(2.0);

            p.normalAngle = Math.Abs(p.normal.angle(p.beam));

            return 1;
        }
        #endregion MoveTo

        #region angleFromPoint
        /// <summary>
        /// Each mirror angle is half of what CMath.TRF_arcustan returns for the target's offset
        /// from a pivot (x for pivotX, y for pivotY) against that pivot's height. This matches the
        /// doubling in MoveTo. axes[2] takes the target's z as the focus shift, axes[3] is always
        /// 0, and the method returns 1.
        /// </summary>
        private int axesFromPoint(CVector p, double zSpiegel2, double ySpiegelabstand, double[] axes)
		{
			CVector v = p-pivotX;
			axes[0] = CMath.TRF_arcustan(v.x, pivotX.z) / 2;

			v = p-pivotY;
			axes[1] = CMath.TRF_arcustan(v.y, pivotY.z) / 2;

            axes[2] =  p.z;
            axes[3] = 0;
				
			return 1;
		}
        #endregion
        
        #endregion
    }
}
