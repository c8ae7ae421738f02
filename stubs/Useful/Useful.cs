// Stand-in for Useful, the small math helpers of the outside 3D projection suite, as
// FThetaDeflectionSystemLib calls them. Own code with the real math.
using System;

namespace Useful
{
    public static class CMath
    {
        /// <summary>
        /// The angle, in degrees, whose tangent is a / b, taken in the quadrant of the point (b, a)
        /// (so b = 0 gives +-90 and a negative b turns the angle over).
        /// </summary>
        public static double TRF_arcustan(double a, double b)
        {
            return Math.Atan2(a, b) * 180.0 / Math.PI;
        }
    }
}
