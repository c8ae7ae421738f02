// Stand-in for DeflectionSystemLib of the outside 3D projection suite: CDeflectionSystem, the base of
// FThetaDeflectionSystemLib's CFThetaDeflectionSystem and the deflection system MarkerLib.NET's JobContainer uses for three-axis lenses, with the
// members they use. Own code, real optics:
// - the scanner: a beam enters along -x to the x mirror at (0, mirrorDistance, yRadius), which turns about z
//   and sends it along -y to the y mirror at y = 0, height yRadius, which turns about x and sends it down to
//   the work; a mirror turned by a turns the beam by 2a (angles in degrees);
// - the focus: a focusing lens lensMirrorDistance before the x mirror, a thin lens of focalLength; the lens
//   position that focuses at optical distance d is lensImageDistance(d) = f d / (d - f) (the same function
//   maps back); lensShift0 focuses on z = 0 below the mirrors, lens shifts run from lensShiftMin to
//   lensShiftMax, and give focus shifts from focusShiftMax down to focusShiftMin.
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using M3D;
using STL;
using MarkLib;
using OglCtrl;

namespace DeflectionSystemLib
{
    public enum RenderMode
    {
        Deflection,
        NoDeflection,
        Beam,
        simple,
        drawing,
    }

    public class CDeflectionSystem
    {
        public double yRadius;
        public double mirrorDistance;
        public double lensMirrorDistance;
        public double focalLength;
        public double mirror_x_Min, mirror_x_Max;
        public double mirror_y_Min, mirror_y_Max;
        public double lensShiftMin, lensShiftMax;
        public double lensShift0;
        public double focusShiftMin, focusShiftMax;

        // The state of the last MoveTo (x angle, y angle, focus shift, lens position) and the drawn geometry:
        // rebuilt, not stored in a file.
        [XmlIgnore] public double[] Axes = new double[4];
        [XmlIgnore] public List<CVector> Beam = new List<CVector>();
        [XmlIgnore] public CStl Workspace = new CStl();
        [XmlIgnore] public CArrayOfArrayOfVector WorkspaceLines = new CArrayOfArrayOfVector();
        [XmlIgnore] public CStl mirror_x = new CStl(), mirror_y = new CStl(), lens = new CStl();
        [XmlIgnore] public CArrayOfVector laserSymbol = new CArrayOfVector();

        public CDeflectionSystem()
        {
            for (int i = 0; i < 4; i++)
                Beam.Add(new CVector());
            makeLaserSymbol();
        }

        /// <summary>Thin-lens conjugate distance: the image distance for object distance d.</summary>
        public double lensImageDistance(double d)
        {
            return focalLength * d / (d - focalLength);
        }

        /// <summary>Where a lens position lies in the lens shift range: 0 at lensShiftMin, 1 at lensShiftMax.</summary>
        public double zShiftRelativePosition(double lFocusLens)
        {
            return (lFocusLens - lensShift0 - lensShiftMin) / (lensShiftMax - lensShiftMin);
        }

        /// <summary>
        /// Sets the axes that put the focused beam on p.point and stores them in p, with the beam direction
        /// and its angle to p.normal; p.error is 1 when an axis leaves its range. Returns 1.
        /// </summary>
        public virtual int MoveTo(CMark p)
        {
            double distToMirror = yRadius + mirrorDistance + lensMirrorDistance;
            lensShift0 = lensImageDistance(distToMirror);
            focusShiftMax = lensImageDistance(lensShift0 + lensShiftMin) - distToMirror;
            focusShiftMin = lensImageDistance(lensShift0 + lensShiftMax) - distToMirror;

            CVector t = p.point;
            double r = Math.Sqrt(t.y * t.y + (yRadius - t.z) * (yRadius - t.z));
            double beamY = Math.Atan2(t.y, yRadius - t.z);
            double beamX = Math.Atan2(t.x, mirrorDistance + r);
            // optical path from the x mirror to the point
            double path = Math.Sqrt(t.x * t.x + (mirrorDistance + r) * (mirrorDistance + r));
            Axes[0] = beamX * 90.0 / Math.PI;
            Axes[1] = beamY * 90.0 / Math.PI;
            Axes[2] = path + lensMirrorDistance - distToMirror;
            Axes[3] = lensImageDistance(path + lensMirrorDistance);

            p.mirror_x = Axes[0];
            p.mirror_y = Axes[1];
            p.z_shift = Axes[2];
            p.lFocusLens = Axes[3];
            p.error = 0;
            if (Axes[0] > mirror_x_Max || Axes[0] < mirror_x_Min || Axes[1] > mirror_y_Max || Axes[1] < mirror_y_Min || Axes[2] > focusShiftMax || Axes[2] < focusShiftMin)
                p.error = 1;

            Beam.Clear();
            Beam.Add(new CVector(lensMirrorDistance, mirrorDistance, yRadius));
            Beam.Add(new CVector(0, mirrorDistance, yRadius));
            Beam.Add(new CVector(mirrorDistance * Math.Tan(beamX), 0, yRadius));
            Beam.Add(new CVector(t));

            p.beam = Beam[Beam.Count - 2] - Beam[Beam.Count - 1];
            p.beam.normalize(2.0);
            p.normalAngle = Math.Abs(p.normal.angle(p.beam));
            return 1;
        }

        /// <summary>Draws the beam (except in RenderMode.simple) and the working volume.</summary>
        public virtual void render(OGLControl OGL, bool showWS, RenderMode rm)
        {
            if (rm != RenderMode.simple)
            {
                OGL.oglColor3d(1, 0, 0);
                OGL.oglLineWidth(2);
                OGL.oglBeginLineStrip();
                foreach (CVector v in Beam)
                    OGL.oglVertex3d(v);
                OGL.oglEnd();
            }
            renderWS(OGL, showWS);
        }

        /// <summary>Draws the outlines and the translucent body of the working volume, when showWS.</summary>
        public void renderWS(OGLControl OGL, bool showWS)
        {
            if (!showWS)
                return;
            OGL.oglColor3d(0.5, 0.5, 0.5);
            OGL.oglLineWidth(1);
            foreach (CArrayOfVector line in WorkspaceLines)
            {
                OGL.oglBeginLineStrip();
                foreach (CVector v in line)
                    OGL.oglVertex3d(v);
                OGL.oglEnd();
            }
            OGL.oglColor5d(0.8, 0.8, 0.8, 0.3, 1.0);
            OGL.oglRenderStlTranslucent(Workspace, false);
        }

        /// <summary>The rays of the symbol drawn at the laser: eight rays of length 10 in the x-y plane.</summary>
        public void makeLaserSymbol()
        {
            laserSymbol = new CArrayOfVector();
            for (int i = 0; i < 8; i++)
            {
                double a = i * Math.PI / 4;
                laserSymbol.Add(new CVector(10 * Math.Cos(a), 10 * Math.Sin(a), 0));
            }
        }
    }
}
