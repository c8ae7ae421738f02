// Stand-in for MarkLib, the mark point type of the outside 3D projection suite, with the members that
// FThetaDeflectionSystemLib and MarkerLib.NET (LECMark, JobContainer, ModelViewer) use. Own code.
// A CMark is one point of a 2D pattern; projection puts it on the workpiece (point, normal) and a
// deflection system's MoveTo fills in the axes (mirror_x, mirror_y, z_shift, lFocusLens), the beam,
// the angle between beam and surface normal, and error = 1 when an axis is out of its range.
using System;
using M3D;

namespace MarkLib
{
    /// <summary>How the beam passes a mark: off (a move), on (a marked line) or a shown jump.</summary>
    public enum MarkAttribute
    {
        MARK_ATTR_OFF = 0, Default = MARK_ATTR_OFF,
        MARK_ATTR_ON = 1, Mark = MARK_ATTR_ON,
        MARK_ATTR_JUMP = 2,
    }

    [Serializable]
    public class CMark
    {
        public CVector point = new CVector();
        /// <summary>Surface normal at the point; up until a projection sets it.</summary>
        public CVector normal = new CVector(0, 0, 1);
        /// <summary>Direction from the point back toward the lens.</summary>
        public CVector beam = new CVector();
        public MarkAttribute attribute = MarkAttribute.Default;
        public int error;
        public double mirror_x;
        public double mirror_y;
        public double z_shift;
        public double lFocusLens;
        public double normalAngle;
        public int corr_x;
        public int corr_y;
        public int corr_shift;

        public CMark() { }

        public CMark(CVector p)
        {
            point = new CVector(p);
        }

        public CMark(CMark m)
        {
            point = new CVector(m.point);
            normal = new CVector(m.normal);
            beam = new CVector(m.beam);
            attribute = m.attribute;
            error = m.error;
            mirror_x = m.mirror_x;
            mirror_y = m.mirror_y;
            z_shift = m.z_shift;
            lFocusLens = m.lFocusLens;
            normalAngle = m.normalAngle;
            corr_x = m.corr_x;
            corr_y = m.corr_y;
            corr_shift = m.corr_shift;
        }
    }
}
