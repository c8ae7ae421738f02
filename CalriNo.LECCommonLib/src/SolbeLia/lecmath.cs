using System;
using System.Drawing;
using CalriNo.SolbeLia;
using CalriNo.LECCommonLib;

namespace CalriNo.SolbeLia
{
	/// <summary>
	/// Math helper functions
	/// </summary>
	public static class lecmath
	{
		#region Length

        /// <summary>
        /// Length of a line segment between two points
        /// </summary>
        /// <param name="psX1">First point x</param>
        /// <param name="psY1">First point y</param>
        /// <param name="psX2">Second point x</param>
        /// <param name="psY2">Second point y</param>
        /// <returns></returns>
        public static double Length( float psX1 ,float psY1 ,float psX2 ,float psY2)
        {
            double dX;
            double dY;

            dX = Math.Abs(psX2- psX1);
            dY = Math.Abs(psY2 - psY1);
            // An axis-aligned segment returns its difference exactly, with no square root; equal
            // points give 0.
            if ( dX == 0) return dY;
            if (dY == 0) return dX;

            return (Math.Sqrt(Math.Pow(dX,2) + Math.Pow(dY,2)));
        }

        /// <summary>
        /// Length of a line segment between two points
        /// </summary>
        /// <param name="pt1">First point</param>
        /// <param name="pt2">Second point</param>
        /// <returns></returns>
        public static double Length( PointF pt1 , PointF pt2 )
        {
            double dX ;
            double dY ;

            dX = Math.Abs(pt2.X - pt1.X);
            dY = Math.Abs(pt2.Y - pt1.Y);
            if ( dX == 0) return dY;
            if (dY == 0) return dX;

            return (Math.Sqrt(Math.Pow(dX,2) + Math.Pow(dY,2)));
        }

        /// <summary>
        /// Length of a line segment between two points
        /// </summary>
        /// <param name="pt1">First point</param>
        /// <param name="pt2">Second point</param>
        /// <returns></returns>
        public static double Length(PointD pt1, PointD pt2)
        {
            double dX;
            double dY;

            dX = Math.Abs(pt2.X - pt1.X);
            dY = Math.Abs(pt2.Y - pt1.Y);
            if (dX == 0) return dY;
            if (dY == 0) return dX;

            return (Math.Sqrt(Math.Pow(dX, 2) + Math.Pow(dY, 2)));
        }

		#endregion

        #region MidPoint
        /// <summary>
        /// Calculate and return the point on the middle of the line segment between 2 points
        /// </summary>
        /// <param name="pt1">First point</param>
        /// <param name="pt2">Second point</param>
        /// <returns></returns>
        public static PointF MidPoint(PointF pt1, PointF pt2)
        {
            PointF pt = new PointF( (pt1.X + pt2.X)/2,(pt1.Y + pt2.Y)/2);

            return (pt);
        }

        /// <summary>
        /// Calculate and return the point on the middle of the line segment between 2 points
        /// </summary>
        /// <param name="pt1">First point</param>
        /// <param name="pt2">Second point</param>
        /// <returns></returns>
        public static PointD MidPoint(PointD pt1, PointD pt2)
        {
            PointD pt = new PointD((pt1.X + pt2.X) / 2, (pt1.Y + pt2.Y) / 2);

            return (pt);
        }
        #endregion

		#region DistanceToLine

        /// <summary>
        /// Distance from pts to line1, point 2 
        /// </summary>
        /// <param name="pt"></param>
        /// <param name="linePt1"></param>
        /// <param name="linePt2"></param>
        /// <returns></returns>
        public static double DistanceToLine(PointF pt, PointF linePt1, PointF linePt2)
        {
            // The cross product of the segment with the offset to pt, divided by the segment
            // length. When the two line points coincide, both parts are 0 and the result is NaN.
            return Math.Abs((linePt1.X - linePt2.X) * (linePt2.Y - pt.Y) - (linePt2.X - pt.X) * (linePt1.Y - linePt2.Y)) / Length(linePt1, linePt2);
        }
        #endregion

        #region PointOnLine

        /// <summary>
        /// Detrmines if a point is within the 
        /// tolerance of a line.
        /// </summary>
        /// <param name="pt"></param>
        /// <param name="linePt1"></param>
        /// <param name="linePt2"></param>
        /// <param name="tolerance">Parameter provided as a percentage of the line length (eg-10= 10% of length)</param>
        /// <param name="normalIntersection"></param>
        /// <returns></returns>
        public static bool PointOnLine(PointD pt, PointD linePt1, PointD linePt2, double tolerance, ref PointD normalIntersection)
        {
            double xDistance = 0;
            IntersectionType type = DistanceToLine(pt, linePt1, linePt2, ref xDistance, ref normalIntersection);
            // The foot of the normal must lie within the segment (both ends included) and the
            // normal distance must be strictly below tolerance; tolerance is compared directly
            // with that distance. normalIntersection changes only when the type is OnLine.
            if(type==IntersectionType.OnLine && xDistance < tolerance)
                return true;
            return false;

        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pt"></param>
        /// <param name="linePt1"></param>
        /// <param name="linePt2"></param>
        /// <param name="length"></param>
        /// <param name="normalIntersection"></param>
        /// <returns></returns>
        public static IntersectionType DistanceToLine(PointD pt, PointD linePt1, PointD linePt2, ref double length, ref PointD normalIntersection)
        {
            try
            {
                double dx = linePt2.X - linePt1.X;
                double dy = linePt2.Y - linePt1.Y;

                // r is the dot product of (pt - linePt1) with the segment direction. Below zero
                // the foot of the normal lies before linePt1; above the squared length it lies
                // past linePt2. Example: line (0,0)-(10,0) and pt (12,3) give r = 120 > 100, so
                // PastEnd. On both early returns length and normalIntersection keep the values the
                // caller passed in.
                double r = (pt.X - linePt1.X) * dx + (pt.Y - linePt1.Y) * dy;
                if (r < 0)
                {
                    return IntersectionType.PastBeginning;
                }

                if (r > ((dx * dx) + (dy * dy)))
                {
                    return IntersectionType.PastEnd;
                }

                //find the normal p from pt to the segment a,b  
                PointD a = PointsToVector(ref linePt1,ref linePt2);
                PointD b = PointsToVector(ref linePt1,ref pt);
                PointD p = new PointD(0d, 0d);

                // The point's offset from linePt1 goes first and the segment direction second: p
                // receives the projection of the point onto the segment and the return is the
                // perpendicular distance. Example: line (0,0)-(10,0) and pt (4,3) give r = 40, p =
                // (4,0), length 3 and normalIntersection (4,0).
                length = vGetLengthOfNormal(ref b,ref a ,ref p);

                normalIntersection.X = (linePt1.X) + p.X;
                normalIntersection.Y = (linePt1.Y) + p.Y;

                return IntersectionType.OnLine;
            }
            catch (Exception)
            {
                // Any exception is reported as PastBeginning, which PointOnLine treats as a miss.
                return IntersectionType.PastBeginning;
            }

        }
        #region Vectors

        /// <summary>
        /// Vector Dot Product
        /// </summary>
        public static double vDotProduct( ref PointD v0 , ref PointD v1)
        {
            return ( v0.X * v1.X + v0.Y * v1.Y );
        }

        /// <summary>
        /// find the normal of the distance between a and p a line a,b	  
        /// </summary>
        public static double vGetLengthOfNormal( ref PointD a , ref PointD b , ref PointD p)
        {

            //	p = b * ( dot(a,b) / dot (b,b) );
            p.X = b.X * (vDotProduct(ref a,ref b)/vDotProduct(ref b,ref b));
            p.Y = b.Y * (vDotProduct(ref a,ref b)/vDotProduct(ref b,ref b));
            PointD squareOfP= vSubtractVectors(ref p,ref a);
            return vVectorMagnitude(ref squareOfP);
        }

        /// <summary>
        /// Subtract the vector components of v0 and v1 and return the result
        /// </summary>
        public static PointD vSubtractVectors( ref PointD v0 , ref PointD v1)
        {
            PointD v = new PointD(0d, 0d);

            v.X = v0.X - v1.X;
            v.Y = v0.Y - v1.Y;

            return v;
        }

        /// <summary>
        /// Return magnitude of a vector
        /// </summary>
        public static double vVectorMagnitude(ref PointD v0)
        {
            return ( Math.Sqrt(vVectorSquared(ref v0)) );
        }

        /// <summary>
        /// Return vector squared
        /// </summary>
        public static double vVectorSquared(ref PointD v0)
        {
            return ( ( v0.X*v0.X ) + ( v0.Y * v0.Y ) );
        }

        /// <summary>
        /// Normalize vector and return the result
        /// </summary>
        public static PointD vNormalizeVector( ref PointD v0)
        {
          double l = vVectorMagnitude(ref v0);
            return v0 / l;
        }

        /// <summary>
        /// Convert two points into a Vector
        /// </summary>
        /// <param name="p0"></param>
        /// <param name="p1"></param>
        /// <returns></returns>
        public static PointD PointsToVector(ref PointD p0, ref PointD p1)
        {
            PointD v = new PointD(0d, 0d);
            v.X = p1.X - p0.X;
            v.Y = p1.Y - p0.Y;

            return v;
        }
        #endregion
        #endregion

		#region CalcAngle

		/// <summary>
		/// Calculate angle from spot1 to spot2
		/// </summary>
		/// <param name="psX1"></param>
		/// <param name="psY1"></param>
		/// <param name="psX2"></param>
		/// <param name="psY2"></param>
		/// <returns></returns>
		public static double CalcAngle(float psX1 ,float psY1 ,float psX2 ,float psY2)
		{
			double x =  psX2 - psX1 ;
			double y = psY2 - psY1;
			double angle = 0;
            // Calculate angle
            if (x == 0)
            {
                if (y == 0) angle = 0 ;
                else if (y >0) angle = Math.PI / 2 ;
                else angle = Math.PI*3*90/180;
            }
			else if ( y == 0 )
            {
                if ( x >0 ) angle = 0;
                else angle = Math.PI ;
            }
			else if ( x <0 )
            {
                angle = Math.Atan(y/x)+ Math.PI  ;
            }
			else if ( y <0 ) angle = Math.Atan(y/x)+ Math.PI*2;
			else angle = Math.Atan(y/x);
			// Converts to degrees in the range [0, 360), measured counterclockwise from +x when y
			// grows upward. Example: (0,0) to (-1,1) gives atan(-1) + pi = 3pi/4, i.e. 135.
			// Coincident points give 0.
			angle = angle*180/Math.PI;
			return angle;

        }//function calcAngle

        /// <summary>
        /// Calculate angle from spot1 to spot2
        /// </summary>
        /// <param name="psX1"></param>
        /// <param name="psY1"></param>
        /// <param name="psX2"></param>
        /// <param name="psY2"></param>
        /// <returns></returns>
        public static double CalcAngle(short psX1, short psY1, short psX2, short psY2)
        {
            double x = psX2 - psX1;
            double y = psY2 - psY1;
            double angle = 0;
            // Calculate angle
            if (x == 0)
            {
                if (y == 0) angle = 0;
                else if (y > 0) angle = Math.PI / 2;
                else angle = Math.PI * 3 * 90 / 180;
            }
            else if (y == 0)
            {
                if (x > 0) angle = 0;
                else angle = Math.PI;
            }
            else if (x < 0)
            {
                angle = Math.Atan(y / x) + Math.PI;
            }
            else if (y < 0) angle = Math.Atan(y / x) + Math.PI * 2;
            else angle = Math.Atan(y / x);
            angle = angle * 180 / Math.PI;
            return angle;

        }//function calcAngle

		#endregion

        #region Math Ex

        /// <summary>
        /// Lerp
        /// </summary>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <param name="percent"></param>
        /// <returns></returns>
        public static float Lerp(float from, float to, float percent)
        {
            return Lerp(from, to, percent, true);
        }

        /// <summary>
        /// Lerp
        /// </summary>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <param name="percent"></param>
        /// <param name="cap"></param>
        /// <returns></returns>
        public static float Lerp(float from, float to, float percent, bool cap)
        {
            if (cap)
                percent = Math.Max( 0 , Math.Min(1, percent));

            // Example: Lerp(10, 20, 0.25) gives 12.5. With cap on, a percent of 1.5 is clamped to
            // 1 and gives 20.
            return (1 - percent) * from + (percent * to);
        }

        /// <summary>
        /// Inverses 
        /// </summary>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <param name="current"></param>
        /// <returns></returns>
        public static float InverseLerp(float from, float to, float current)
        {
            return InverseLerp(from, to, current, true);
        }

        /// <summary>
        /// Inverse Lerp
        /// </summary>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <param name="current"></param>
        /// <param name="cap"></param>
        /// <returns></returns>
        public static float InverseLerp(float from, float to, float current, bool cap)
        {
            // Returns 0 instead of dividing by zero when from equals to. float.Epsilon is the
            // smallest positive float, so only equal or nearly equal limits hit this branch.
            if (Math.Abs(to - from) < float.Epsilon)
            {
                return 0;
            }


            // Example: from 10, to 20, current 15 gives 0.5. With cap on, current 25 gives 1.
            float val = (current - from) / (to - from);

            if (cap)
                val = Math.Max(0, Math.Min(1, val));

            return val;
        }

        /// <summary>
        /// Will apply the WLMatrix onto the point list
        /// </summary>
        /// <param name="mat"></param>
        /// <param name="pVectorList"></param>
        public static void TransformVectorList(WLMatrix mat, float[] pVectorList)
        {
            if (mat == null || pVectorList == null)
                return;

            Point3D src = new Point3D(0, 0, 0);
            Point3D dst = new Point3D(0, 0, 0);

            for (int i = 0; i < pVectorList.Length; i += 3)
            {
                // The list holds triples of (opcode, x, y), with the opcode stored as a float. The
                // length must be a multiple of three. Only the opcodes below have their x and y
                // transformed, with z fixed at 0; every other triple is left as it is. The list is
                // changed in place, and a null matrix or list does nothing.
                WinLaseOpcodes opCode = (WinLaseOpcodes)(int)pVectorList[i];

                switch (opCode)
                {
                    case WinLaseOpcodes.Jump_Abs:
                    case WinLaseOpcodes.Jump_Fire:
                    case WinLaseOpcodes.Jump_Circle_Start:
                    case WinLaseOpcodes.Mark_Abs:
                    case WinLaseOpcodes.Pola_Abs:
                    case WinLaseOpcodes.Polb_Abs:
                    case WinLaseOpcodes.Polc_Abs:
                    case WinLaseOpcodes.Text_Radius:
                    case WinLaseOpcodes.Text_Radius_Ascent:
                    case WinLaseOpcodes.Text_Radius_Descent:
                    case WinLaseOpcodes.Baseline_Begin:
                    case WinLaseOpcodes.Baseline_End:
                    case WinLaseOpcodes.Ascender_Begin:
                    case WinLaseOpcodes.Ascender_End:
                    case WinLaseOpcodes.Descender_Begin:
                    case WinLaseOpcodes.Descender_End:
                    case WinLaseOpcodes.BR_Left_Bottom:
                    case WinLaseOpcodes.BR_Left_Top:
                    case WinLaseOpcodes.BR_Right_Top:
                    case WinLaseOpcodes.BR_Right_Bottom:
                        {
                            src.X = pVectorList[i + 1];
                            src.Y = pVectorList[i + 2];
                            src.Z = 0;

                            dst = mat.ApplyTransform(src);

                            pVectorList[i + 1] = (float)dst.X;
                            pVectorList[i + 2] = (float)dst.Y;
                        }
                        break;
                }

            }
        }

        /// <summary>
        /// Will rotate the vector list by the rotation value on the specific point.
        /// </summary>
        /// <param name="pVectorList"></param>
        /// <param name="rotation"></param>
        /// <param name="rotateCenter"></param>
        public static void RotateListAt(float[] pVectorList, double rotation, PointF rotateCenter)
        {
            WLMatrix m1 = new WLMatrix();
            m1.SetToIdentity();

            m1.ModifyMatrix(1.0, 1.0, -rotateCenter.X, -rotateCenter.Y, 0);

            WLMatrix m2 = new WLMatrix();
            m2.SetToIdentity();
            m2.ModifyMatrix(1.0, 1.0, rotateCenter.X, rotateCenter.Y, 0);

            WLMatrix rot = new WLMatrix();
            rot.SetToIdentity();
            rot.ModifyMatrix( 1.0 , 1.0 , 0 , 0 , rotation );

            WLMatrix mResult = new WLMatrix();
            mResult.SetToIdentity();
            // Combined in the order m1, rot, m2: move rotateCenter to the origin, rotate, then
            // move it back, so the center point stays fixed.
            mResult = m1 * rot;
            mResult *= m2;

            lecmath.TransformVectorList(mResult, pVectorList);
        }

        /// <summary>
        /// Offsets the specified vertex list by the different x and ys
        /// </summary>
        /// <param name="pVectorList"></param>
        /// <param name="xOffset"></param>
        /// <param name="yOffset"></param>
        public static void OffsetList(float[] pVectorList, double xOffset, double yOffset)
        {
            WLMatrix mat = new WLMatrix();
            mat.SetToIdentity();
            // Goes through TransformVectorList, so only coordinate-carrying opcodes move.
            mat.ModifyMatrix(1, 1, xOffset, yOffset, 0);

            lecmath.TransformVectorList(mat, pVectorList);
        }

        /// <summary>
        /// Calculates the default scale delay (percentage of a full delay cycle) based on the scale angle.
        /// </summary>
        /// <param name="pdAngle"></param>
        /// <returns></returns>
        public static double CalcScaleDelay(double pdAngle)
        {
            if (pdAngle == 0)
                return 0;
            else if (pdAngle == 90)
                return 1.0;
            else if (pdAngle == 180)
                return 2.0;

            // The exact angles are returned as constants, because cos of a converted 90 degrees is
            // not exactly 0 in floating point. In general 60 degrees gives 0.5 and 120 degrees
            // gives 1.5.
            return 1 - Math.Cos(pdAngle * Math.PI / 180);
        }

        /// <summary>
        /// Converts a a laser power setting into a valid hardware command option. It calcates this by changing the input range down to a number between zero and fifty.
        /// </summary>
        /// <remarks>
        /// The formula is (50 / LaserTick) * pnLaserValue
        /// </remarks>
        /// <param name="laserValue">The laser power setting ranging from Minimum or Off up to Maximum</param>
        /// <param name="laserTick">The current laser tick setting</param>
        /// <returns></returns>
        public static int ScaleLaserValue(double laserValue, int laserTick)
        {
            // Maps 0..laserTick onto 0..50 and truncates toward zero. Example: laserTick 200 and
            // laserValue 150 give 37.5, returned as 37. laserTick must be non-zero.
            double lfVal = 50.0 / (double)laserTick;
            return (int)(lfVal * laserValue);
        }

        /// <summary>
        /// Will clamp the value between the two min/max values.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        public static int Clamp(float value, int min, int max)
        {
            if (value < min)
                return min;
            else if (value > max)
                return max;

            // In-range values are truncated toward zero, so 3.9 gives 3 and -2.5 gives -2.
            return ((int)value);
        }

        /// <summary>
        /// Calculates the CRC checksum. This function assumes a 32 bit IEEE formatted CRC.
        /// </summary>
        /// <remarks>
        /// This is prepared only for simple CRC Checksum calculations. 
        /// </remarks>
        /// <param name="fileName">The file to check</param>
        /// <param name="signatureCode">The chunk of data to ignore while parsing the filename</param>
        /// <param name="signatureOffset">The offset of the signature code.</param>
        /// <param name="signaturePresent">0 = the signature wasn't found; else the signature was projected so it should be ignored.</param>
        /// <returns>The CRC' 32 IEEE equivelent</returns>
        public static UInt64 CRCChecksum( string fileName , byte[] signatureCode , int signatureOffset , out bool signaturePresent)
        {
            // True from the start when no signature is given; otherwise true only when every
            // signature byte matches the file at signatureOffset. A file too short to hold the
            // signature leaves it false.
            signaturePresent = signatureCode == null;

            // read file into memory
            byte[] buffer = System.IO.File.ReadAllBytes(fileName);
            int i;
            // check for crc signature
            if (signatureCode != null && signatureCode.Length + signatureOffset <= buffer.Length)
            {
                for (i = 0; i < signatureCode.Length; i++)
                {
                    if (buffer[i + signatureOffset] != signatureCode[i])
                        break;
                }
                signaturePresent = i == signatureCode.Length;
            }

            // begin CRC calculation
            UInt32[] crcTable = new UInt32[256]; 
            ulong UintContainer;
            ulong CRCDefinition = 0xedb88320;// =0xEDB88320

            // Calculate the 32 bit CRC Table
            for (int n = 0; n < 256; n++)
            {
                UintContainer = (ulong)n;
                for (int k = 8; k > 0; k--)
                    UintContainer = (((UintContainer & 1) > 0) ? CRCDefinition ^ (UintContainer >> 1) : (UintContainer >> 1));

                crcTable[n] = (UInt32)UintContainer;
            }

            // Calculate the crc
            UintContainer = 0xFFFFFFFF;
            for (ulong n = 0; n < (ulong)buffer.Length; n++)
                UintContainer = ((UintContainer >> 8) & 0x00FFFFFF) ^ crcTable[(UintContainer ^ buffer[n]) & 0xFF];

            // The checksum always runs over every byte of the file, signature bytes included; the
            // signature match above only sets signaturePresent. This is the usual reflected CRC-32
            // (table polynomial EDB88320, start value FFFFFFFF, final inversion), so the ASCII
            // text 123456789 gives CBF43926. The result never exceeds 32 bits although it is
            // returned as UInt64.
            return (UintContainer ^ (ulong)0xFFFFFFFF);
        }

        #endregion
    }

	/// <summary>
	/// Logging interface per logging level
	/// </summary>
	public class Logging : IDisposable
	{
		#region Members
        private string m_strLogFile = @"c:\temp\winlaselog.txt";
		/// <summary>
		/// The level of logging, 0 is always logged to the file, increasable numbers are written with
		/// larger messages. The end values are 'compile' time dependent
		/// </summary>
        private uint m_iLoggingLevel;

        /// <summary>
        /// 
        /// </summary>
        private System.Collections.ArrayList stringArray = new System.Collections.ArrayList();

		/// <summary>
		/// The buffer length of the display output
		/// </summary>
		private const int DisplayByteSize = 16;

        /// <summary>
        /// 
        /// </summary>
        private const string DisplayString = "{0:x2} {1:x2} {2:x2} {3:x2} {4:x2} {5:x2} {6:x2} {7:x2} {8:x2} {9:x2} {10:x2} {11:x2} {12:x2} {13:x2} {14:x2} {15:x2}";

        /// <summary>
        /// 
        /// </summary>
	    protected Logging()
        {
            // Any failure here, from the folder, the file or the registry, leaves the stream null
            // and the level 0, and that turns every Log call into a no-op. The logFileStream field
            // initializer further down runs before this body, so it does not wipe the stream
            // opened here.
            try
            {
                if(!System.IO.Directory.Exists(@"c:\marker\temp"))
                {
                    System.IO.Directory.CreateDirectory(@"c:\marker\temp");
                }
                // Replaces the path set by the field initializer; LogFile and LogBytes both read
                // this value.
                m_strLogFile = @"c:\marker\temp\winlaselog.txt";
                logFileStream = new System.IO.StreamWriter(this.LogFile, true);
                RegistryKeyWriter regkey = new RegistryKeyWriter();
                m_iLoggingLevel = regkey.GetDWORDValue(Microsoft.Win32.Registry.LocalMachine, "Software\\Seltanor Technologies\\WinLaseServer\\Init", "LoggingLevel");
            }
            catch
            {
                logFileStream = null;
                m_iLoggingLevel = 0;
            }
        }

        /// <summary>
        /// Because of the closure of this, we allow access to the File and the stream writer that is opened to it since we wan to just write out
        /// non-englist output settings.
        /// </summary>
        private static readonly Logging instanceLogging = new Logging();

        /// <summary>
        /// Provides access to the singleton Logging object.
        /// </summary>
        public static Logging Instance
        {
            get { return instanceLogging; }
        }

        #endregion

        #region Interface

        /// <summary>
        /// 
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Read prop for LoggingLevel
        /// </summary>
        public uint LoggingLevel
        {
            get { return m_iLoggingLevel; }
        }

        /// <summary>
        /// Read Prop for LogFile
        /// </summary>
        public string LogFile
        {
            get { return m_strLogFile; }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="piFlag"></param>
        /// <param name="pstrMessage1"></param>
        /// <param name="pstrMessage2"></param>
        public void Log( LoggingFlag piFlag , string pstrMessage1 , string pstrMessage2)
        {
            string stringMessage = pstrMessage1+pstrMessage2 ;
            this.Log( piFlag , stringMessage ) ;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="piFlag"></param>
        /// <param name="pstrMessage"></param>
        public void Log(LoggingFlag piFlag , string pstrMessage )
        {
            try
            {
                if (logFileStream == null) return;

                // Error is always written while the stream exists. Any other flag is written only
                // if it shares a bit with LoggingLevel. Example: level 0x5 writes flag 0x4 and
                // skips flag 0x2.
                if((piFlag != LoggingFlag.lf_Always) && ((uint)piFlag & LoggingLevel) == 0) return;

                string stringMessageToWrite= DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss fff")+" : "+ System.Threading.Thread.CurrentThread.ManagedThreadId.ToString()+" : "+
                     pstrMessage;
                // Locking on the shared writer keeps lines from different threads whole.
                lock (logFileStream)
                {
                    logFileStream.AutoFlush = true;
                    logFileStream.WriteLine(stringMessageToWrite);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="piLevel"></param>
        /// <param name="pbyteData"></param>
        /// <param name="piStart"></param>
        /// <param name="piLength"></param>
        public void LogBytes(int piLevel, byte[] pbyteData, int piStart, int piLength)
        {
            if ((piLevel > LoggingLevel) || (m_strLogFile.Length == 0))
                return;
            try
            {
                System.IO.StreamWriter stringLogOutFile = null;
                // A writer is opened only for piLevel 0; every write below is skipped while it is
                // null, so other levels produce no output. piLevel is compared with LoggingLevel
                // as a number here, not as a bit mask.
                if (m_strLogFile.Length > 0 && stringLogOutFile == null && piLevel == 0)
                {
                    stringLogOutFile = new System.IO.StreamWriter(m_strLogFile, true);
                    stringLogOutFile.AutoFlush = true;
                }
                if ((stringLogOutFile != null) && (piLevel == 0))
                    stringLogOutFile.WriteLine(DateTime.Now.ToString("T") + ":" + System.Threading.Thread.CurrentThread.ManagedThreadId.ToString() +
                                                   " Data size = " + piLength.ToString() + ":");

                object[] objects = new object[DisplayByteSize];
                bool bFirstFlag = true;

                // Display loops
                for (int index = piStart; index < piStart + piLength; index += DisplayByteSize)
                {
                    // Strictly less, so a final group of exactly 16 bytes goes through the tail
                    // branch, which still prints all 16. Example: piLength 40 prints full rows at
                    // offsets 0 and 16, then an 8-byte tail at 32.
                    if (index + DisplayByteSize < piStart + piLength)
                    {
                        // Easy case, just display normally
                        for (int i = 0; i < DisplayByteSize; i++)
                            objects[i] = pbyteData[index + i];

                        if (stringLogOutFile != null) stringLogOutFile.WriteLine(string.Format("                " + DisplayString, objects));
                    }
                    else
                    {
                        // We are displaying the end of the array, so we have to use a different display method
                        objects = new object[piStart + piLength - index];

                        string stringDisplayLoop = "{0:x2}";
                        objects[0] = pbyteData[index];
                        for (int i = index + 1; i < piStart + piLength; i++)
                        {
                            stringDisplayLoop += " {" + (i - index).ToString() + ":x2}";
                            objects[i - index] = pbyteData[i];
                        }

                        if (stringLogOutFile != null) stringLogOutFile.WriteLine(string.Format("                " + stringDisplayLoop, objects));
                    }

                    if (bFirstFlag && piLevel <= 5 && piLength > 32)
                    {
                        int iEndByteCount = piLength / DisplayByteSize;
                        // After the first row, dumps longer than 32 bytes at level 5 or below jump
                        // ahead, so the loop's += 16 lands on the second-to-last 16-byte boundary.
                        // Example: piLength 100 gives iEndByteCount 6 and index = start + 64, so
                        // printing resumes at start + 80 and shows the first 16 bytes, "...", then
                        // the last 20. With piLength 40 the resume point is start + 16 and nothing
                        // is skipped.
                        index = piStart + (iEndByteCount - 2) * DisplayByteSize;

                        if (stringLogOutFile != null) stringLogOutFile.WriteLine("                ...");
                    }
                    bFirstFlag = false;
                }
            }
            catch (System.Exception)
            {
            	
            }

        }//LogBytes

		#endregion

        #region IDisposable Members
        System.IO.StreamWriter logFileStream = null;
        #endregion
	}

    /// <summary>
    /// 
    /// </summary>
    public class IPAddressEx
    {
        /// <summary>
        /// 
        /// </summary>
        public IPAddressEx()
        { }

        /// <summary>
        /// 
        /// </summary>
        public static System.Net.IPAddress CurrentAddress
        {
            get
            {
                string hostName = System.Net.Dns.GetHostName();
                if (hostName.Length == 0)
                    return System.Net.IPAddress.Parse("0.0.0.0");
                else
                {
                    System.Net.IPHostEntry hostEntry = System.Net.Dns.GetHostEntry(hostName);
                    System.Net.IPAddress[] ipAddresses = hostEntry.AddressList;
                    if (ipAddresses.Length >= 1)
                        return ipAddresses[0];
                    else
                        return System.Net.IPAddress.Parse("0.0.0.0");
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public static System.Net.IPAddress[] CurrentAddressList
        {
            get
            {
                string hostName = System.Net.Dns.GetHostName();
                if (hostName.Length == 0)
                {
                    System.Net.IPAddress[] ipAddresses = new System.Net.IPAddress[1];
                    ipAddresses[0] = System.Net.IPAddress.Parse("0.0.0.0");
                    return ipAddresses;
                }
                else
                {
                    System.Net.IPHostEntry hostEntry = System.Net.Dns.GetHostEntry(hostName);
                    return hostEntry.AddressList;
                }
            }
        }
    }

    /// <summary>
    /// 
    /// </summary>
    public class UDPclient
    {
        private int listenOnPort = 980;//port that the device sends IP discovery messages on
        private byte[] receiveBuffer = new byte[bufSize];
        private const int bufSize = 0x7FD8;
        private string errorMsg = "";
        private bool success;
        private int timeout = 10000;//set default timeout to 10 secs
        private bool foundDevice = true;

        private string MAC_adx = "";
        private string IP_adx = "";
        private string board_name = "";
        private System.Net.Sockets.UdpClient udpClient;
        
        
        /// <summary>
        /// 
        /// </summary>
        public UDPclient()
        {
            listenOnPort = 980;
        }
        /// <summary>
        /// 
        /// </summary>
        ~UDPclient()
        {
            //clean up
            try
            {
                // udpClient is null if no Listen ran; the resulting exception is swallowed.
                udpClient.Close();
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Listen for IP on specified port with specified timeout 
        /// Returns True if found, otherwise returns False. The fields
        /// Success and ErrorMsg can be inspected for more details. If 
        /// listen is sucessful the "MAC" or "IP" fields can be 
        /// inspected to obtain the found device's parameters.
        /// </summary>
        /// <param name="PortNumber">The port number to listen on for IP boots</param>
        /// <param name="Timeout"> time out in microseconds to wait for IP boot message </param>
        public bool Listen(int PortNumber, int Timeout)
        {
            timeout = Timeout;
            ListenOn(PortNumber);
            return foundDevice;
        }

        /// <summary>
        /// Listen for IP on specified port
        /// </summary>
        /// <param name="PortNumber"></param>
        /// <returns></returns>
        public bool Listen(int PortNumber)
        {
            ListenOn(PortNumber);
            return foundDevice;
        }

        /// <summary>
        /// Listen for IP on port 980 Returns True if 
        /// sucessful, otherwise returns false
        /// </summary>
        public bool Listen()
        {
            ListenOn(listenOnPort);
            return foundDevice;
        }

        /// <summary>
        /// 
        /// </summary>
        public void Close()
        {
            if (udpClient != null)
                udpClient.Close();
        }
        //Private Methods
        private void ListenOn(int PortNumber)
        {
            // A new socket is bound on every call and always closed in finally, so the port is
            // free for the next Listen.
            udpClient = new System.Net.Sockets.UdpClient(PortNumber);
            // ReceiveTimeout is in milliseconds. A timeout of 0 leaves the socket's default, which
            // blocks until a datagram arrives.
            if(timeout != 0)
                udpClient.Client.ReceiveTimeout = timeout;
            try
            {
                System.Net.IPEndPoint remoteIP = new System.Net.IPEndPoint(System.Net.IPAddress.Any, PortNumber);
                // Receive returns a new array holding just the datagram, so the length test in
                // ParseBootMe sees the datagram's real size. remoteIP is overwritten with the
                // sender.
                receiveBuffer = udpClient.Receive(ref remoteIP);
                foundDevice = true;
                ParseBootMe();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.ToString());
                // A timeout ends up here. The Listen methods return this flag, which tells only
                // whether a receive finished without an exception; Success tells whether the
                // datagram was a boot message.
                foundDevice = false;
            }
            finally
            {
                udpClient.Close();
            }
        }

        private void ParseBootMe()
        {
            // A boot message is exactly 64 bytes and starts with these four fixed byte values.
            // Anything else leaves MAC, IP, Name and Success unchanged from earlier calls.
            if (64 == receiveBuffer.Length && 
                (char)69 == receiveBuffer[0] && (char)68 == receiveBuffer[1] && (char)66 == receiveBuffer[2] && (char)71 == receiveBuffer[3])
            {
              //valid boot me message heard
                success = true;

                //with 0 based index
                //10->15 bytes are MAC address, order "1FbgrLsb.." on board -gets flipped prior to MAC string construcion
                //16->19 bytes are IP address, starting with "most significant unit""16.192.0.168" = 10.0.0.xxx"
                //37->51 byte are BootMe Name , is not valid if empty (P515_87 etc)
                //name will override MAC address if filled
                //Examples:
                //Seltanor BtMe test           // MAC = 000000000001 IP=127.0.0.1 Name=""
                //Seltanor BtMe test           // MAC = 000000000002 IP=127.0.0.2 Name=""
                //Seltanor BtMe test           // MAC = 000000000003 IP=127.0.0.3 Name="" 
                //Uart1                     // MAC = 000080100FE2 IP=127.0.0.1 Name=""
                //UartBootMe                // MAC = 000080100FE2 IP=127.0.0.1 Name="UartBootMe"  
                //P515_1                    // MAC = 000080100E80 IP= 10.0.0.31
                //P515_2                    // MAC = 000080100E82 IP= 10.0.0.170? I think
                //P515_2                    // MAC = 000080100E81 IP= from $x.254/255 pc w/ no DHCP server active
                //P515_2                    // MAC = 000080100E75 IP= 10.0.0.14

                MAC_adx = "";
                IP_adx = "";
                board_name = "";

                //MAC Address
                MAC_adx += Convert.ToInt32(receiveBuffer[10]).ToString("X2")+"-";
                // Each MAC byte becomes two uppercase hex digits joined by hyphens, in buffer
                // order from byte 10; for example, a byte value of 15 gives "0F".
                MAC_adx += Convert.ToInt32(receiveBuffer[11]).ToString("X2")+"-";
                MAC_adx += Convert.ToInt32(receiveBuffer[12]).ToString("X2")+"-";
                MAC_adx += Convert.ToInt32(receiveBuffer[13]).ToString("X2")+"-";
                MAC_adx += Convert.ToInt32(receiveBuffer[14]).ToString("X2")+"-";
                MAC_adx += Convert.ToInt32(receiveBuffer[15]).ToString("X2");
                if (MAC_adx == null) MAC_adx = "";
                 
                //IP Address
                IP_adx += Convert.ToInt32(receiveBuffer[16]).ToString() + ".";
                // IP bytes 16 to 19 become dotted decimal in buffer order.
                IP_adx += Convert.ToInt32(receiveBuffer[17]).ToString() + ".";
                IP_adx += Convert.ToInt32(receiveBuffer[18]).ToString() + ".";
                IP_adx += Convert.ToInt32(receiveBuffer[19]).ToString();
                if (IP_adx == null) IP_adx = "";
                
                //name of device
                board_name += Convert.ToChar(receiveBuffer[37]);
                // Each byte maps to the char with the same code, so zero bytes in the 15-byte name
                // field stay in the string as '\0' characters.
                board_name += Convert.ToChar(receiveBuffer[38]);
                board_name += Convert.ToChar(receiveBuffer[39]);
                board_name += Convert.ToChar(receiveBuffer[40]);
                board_name += Convert.ToChar(receiveBuffer[41]);
                board_name += Convert.ToChar(receiveBuffer[42]);
                board_name += Convert.ToChar(receiveBuffer[43]);
                board_name += Convert.ToChar(receiveBuffer[44]);
                board_name += Convert.ToChar(receiveBuffer[45]);
                board_name += Convert.ToChar(receiveBuffer[46]);
                board_name += Convert.ToChar(receiveBuffer[47]);
                board_name += Convert.ToChar(receiveBuffer[48]);
                board_name += Convert.ToChar(receiveBuffer[49]);
                board_name += Convert.ToChar(receiveBuffer[50]);
                board_name += Convert.ToChar(receiveBuffer[51]);
                if (board_name == null) board_name = "";

            }
        }//ParseBootme






        //Accessors

        /// <summary>
        /// 
        /// </summary>
        public bool Success { get { return success; } }

        /// <summary>
        /// 
        /// </summary>
        public string ErrorMsg { get { return errorMsg; } }

        /// <summary>
        /// 
        /// </summary>
        public string MAC { get { return MAC_adx; } }

        /// <summary>
        /// 
        /// </summary>
        public string IP { get { return IP_adx; } }

        /// <summary>
        /// 
        /// </summary>
        public string Name { get { return board_name; } }

        /// <summary>
        /// 
        /// </summary>
        public int Timeout 
        {
            get { return timeout; }
            set { timeout = value; }
        }

    }//class UDPclient


    public class UserConfigData : UserConfigReader, IBaseXmlWriter, IByteData
    {
        #region Constructors

        public UserConfigData() { }

        public UserConfigData(byte[] pbPacketStream)
        {
            int iPos = 0;
            // Packet layout: Int16 XOffset at byte 0, Int16 YOffset at 2, Single XGain at 4, YGain
            // at 8 and Rotation at 12, then six 256-byte user fields from byte 16, for 1552 bytes
            // in all. BitConverter uses the machine's byte order.
            this.XOffset = BitConverter.ToInt16(pbPacketStream, iPos);
            iPos += sizeof(Int16);
            this.YOffset = BitConverter.ToInt16(pbPacketStream, iPos);
            iPos += sizeof(Int16);
            this.XGain = BitConverter.ToSingle(pbPacketStream, iPos);
            iPos += sizeof(Single);
            this.YGain = BitConverter.ToSingle(pbPacketStream, iPos);
            iPos += sizeof(Single);
            this.Rotation = BitConverter.ToSingle(pbPacketStream, iPos);
            iPos += sizeof(Single);

            // ArrayEx.ValueLength decides how many of the 256 bytes are kept; the read position
            // always moves on by the full 256.
            int iStrLength = ArrayEx.ValueLength(pbPacketStream, iPos, 256);
            this.m_byteUserVar1 = new Byte[iStrLength];
            Array.Copy(pbPacketStream, iPos, this.m_byteUserVar1, 0, iStrLength);
            iPos += 256;
            iStrLength = ArrayEx.ValueLength(pbPacketStream, iPos, 256);
            this.m_byteUserVar2 = new Byte[iStrLength];
            Array.Copy(pbPacketStream, iPos, this.m_byteUserVar2, 0, iStrLength);
            iPos += 256;
            iStrLength = ArrayEx.ValueLength(pbPacketStream, iPos, 256);
            this.m_byteUserVar3 = new Byte[iStrLength];
            Array.Copy(pbPacketStream, iPos, this.m_byteUserVar3, 0, iStrLength);
            iPos += 256;
            iStrLength = ArrayEx.ValueLength(pbPacketStream, iPos, 256);
            this.m_byteUserVar4 = new Byte[iStrLength];
            Array.Copy(pbPacketStream, iPos, this.m_byteUserVar4, 0, iStrLength);
            iPos += 256;
            iStrLength = ArrayEx.ValueLength(pbPacketStream, iPos, 256);
            this.m_byteUserVar5 = new Byte[iStrLength];
            Array.Copy(pbPacketStream, iPos, this.m_byteUserVar5, 0, iStrLength);
            iPos += 256;
            iStrLength = ArrayEx.ValueLength(pbPacketStream, iPos, 256);
            this.m_byteUserVar6 = new Byte[iStrLength];
            Array.Copy(pbPacketStream, iPos, this.m_byteUserVar6, 0, iStrLength);
            iPos += 256;
        }

        #endregion

        #region IByteData Members

        public byte[] ToBytes()
        {
            byte[] bytesOffset = System.BitConverter.GetBytes(this.XOffset);
            byte[] bytesYOffset = System.BitConverter.GetBytes(this.YOffset);
            byte[] bytesXGain = System.BitConverter.GetBytes(this.XGain);
            byte[] bytesYGain = System.BitConverter.GetBytes(this.YGain);
            byte[] bytesRotation = System.BitConverter.GetBytes(this.Rotation);

            // Mirrors the constructor's layout. The header size comes from GetBytes of each
            // property's own type, so the two layouts agree only while those types are Int16,
            // Int16 and three Singles. ZOffset is not part of the byte form.
            Byte[] byteData = new Byte[bytesOffset.Length + bytesYOffset.Length + bytesXGain.Length + bytesYGain.Length + bytesRotation.Length + 
                                        256 + 256 + 
                                        256 + 256 + 
                                        256 + 256];

            int iPos = 0;
            System.Array.Copy(bytesOffset, 0, byteData, iPos, bytesOffset.Length);
            iPos += bytesOffset.Length;
            System.Array.Copy(bytesYOffset, 0, byteData, iPos, bytesYOffset.Length);
            iPos += bytesYOffset.Length;
            System.Array.Copy(bytesXGain, 0, byteData, iPos, bytesXGain.Length);
            iPos += bytesXGain.Length;
            System.Array.Copy(bytesYGain, 0, byteData, iPos, bytesYGain.Length);
            iPos += bytesYGain.Length;
            System.Array.Copy(bytesRotation, 0, byteData, iPos, bytesRotation.Length);
            iPos += bytesRotation.Length;

            // Each user field must be at most 256 bytes or it spills into the next slot or past
            // the end. Shorter fields leave zero padding, because the new array starts
            // zero-filled.
            System.Array.Copy(this.m_byteUserVar1, 0, byteData, iPos, this.m_byteUserVar1.Length);
            iPos += 256;
            System.Array.Copy(this.m_byteUserVar2, 0, byteData, iPos, this.m_byteUserVar2.Length);
            iPos += 256;
            System.Array.Copy(this.m_byteUserVar3, 0, byteData, iPos, this.m_byteUserVar3.Length);
            iPos += 256;
            System.Array.Copy(this.m_byteUserVar4, 0, byteData, iPos, this.m_byteUserVar4.Length);
            iPos += 256;
            System.Array.Copy(this.m_byteUserVar5, 0, byteData, iPos, this.m_byteUserVar5.Length);
            iPos += 256;
            System.Array.Copy(this.m_byteUserVar6, 0, byteData, iPos, this.m_byteUserVar6.Length);
            iPos += 256;

            return byteData;
        }

        #endregion

        #region IXMLWriter Members

        public string ToXML()
        {
            return XmlHelper.ToXML(this, 0, false);
        }



        public string ToXML(uint puiTabIndent)
        {
            return XmlHelper.ToXML(this, puiTabIndent, false);
        }

        public string ToXMLHeader()
        {
            return XmlHelper.ToXMLHeader(this);
        }

        public string ToXMLFooter()
        {
            return XmlHelper.ToXMLFooter(this);
        }

        public void ToXML( System.Xml.XmlTextWriter poWrite, uint puiTabIndent )
        {
            string stringIndent = XmlHelper.Indent(puiTabIndent);

            // Each element goes on its own line one tab deeper than puiTabIndent; the last
            // whitespace returns to the base indent so the footer lines up.
            poWrite.WriteWhitespace("\r\n" + stringIndent + "\t");
            poWrite.WriteElementString("XOff", this.XOffset.ToString());
            poWrite.WriteWhitespace("\r\n" + stringIndent + "\t");
            poWrite.WriteElementString("YOff", this.YOffset.ToString());
            poWrite.WriteWhitespace("\r\n" + stringIndent + "\t");
            poWrite.WriteElementString("ZOff", this.ZOffset.ToString());
            poWrite.WriteWhitespace("\r\n" + stringIndent + "\t");
            poWrite.WriteElementString("XGain", this.XGain.ToString(System.Globalization.CultureInfo.InvariantCulture));
            poWrite.WriteWhitespace("\r\n" + stringIndent + "\t");
            poWrite.WriteElementString("YGain", this.YGain.ToString(System.Globalization.CultureInfo.InvariantCulture));
            poWrite.WriteWhitespace("\r\n" + stringIndent + "\t");
            poWrite.WriteElementString("Rotation", this.Rotation.ToString(System.Globalization.CultureInfo.InvariantCulture));
            poWrite.WriteWhitespace("\r\n" + stringIndent + "\t");
            poWrite.WriteElementString("UserVar1", this.UserVar1.ToString());
            poWrite.WriteWhitespace("\r\n" + stringIndent + "\t");
            poWrite.WriteElementString("UserVar2", this.UserVar2.ToString());
            poWrite.WriteWhitespace("\r\n" + stringIndent + "\t");
            poWrite.WriteElementString("UserVar3", this.UserVar3.ToString());
            poWrite.WriteWhitespace("\r\n" + stringIndent + "\t");
            poWrite.WriteElementString("UserVar4", this.UserVar4.ToString());
            poWrite.WriteWhitespace("\r\n" + stringIndent + "\t");
            poWrite.WriteElementString("UserVar5", this.UserVar5.ToString());
            poWrite.WriteWhitespace("\r\n" + stringIndent + "\t");
            poWrite.WriteElementString("UserVar6", this.UserVar6.ToString());
            poWrite.WriteWhitespace("\r\n" + stringIndent);
        }

        public void ToXMLHeader(System.Xml.XmlTextWriter poWrite)
        {
            XmlHelper.ToXMLHeader(poWrite, this.Type, this.Version);
        }

        public void ToXMLFooter(System.Xml.XmlTextWriter poWrite)
        {
            XmlHelper.ToXMLFooter(poWrite);
        }

        #endregion
    }

}
