/*
 * Holds a 2D affine transform as a 3x3 row-major matrix of nine doubles: first row A, B, Xo,
 * second row C, D, Yo, and third row normally 0, 0, 1. Points are transformed as column vectors
 * using only the first two rows, matrices combine with operator *, and GetInverse undoes a
 * transform. The six affine values round-trip through a 48-byte form in the order A, B, C, D, Xo,
 * Yo.
 */
using System;
using System.Drawing;

namespace CalriNo.LECCommonLib
{
	public class WLMatrix
	{
        /// <summary>
        /// Starts all zero rather than as the identity; operator * relies on this when it
        /// accumulates into a new matrix.
        /// </summary>
        private double[] m_dC = new double[9];

		public WLMatrix()
		{
            Array.Clear(m_dC, 0, 9);
		}

		/// <summary>
		/// Any length other than 48 returns early and leaves the all-zero matrix, which maps every
		/// point to (0,0). The bytes hold six doubles in host layout, in the order ToBytes writes
		/// them.
		/// </summary>
		public WLMatrix( byte[] matrixBytes )
		{
            if ( matrixBytes.Length != 48 )
                return;

            SetToIdentity();
            double[] b = new double[6];

            Buffer.BlockCopy(matrixBytes, 0, b, 0, 48);

            A = b[0];
            B = b[1];
            C = b[2];
            D = b[3];
            Xo = b[4];
            Yo = b[5];
		}

		/// <summary>
		/// Raw access to element row*3+column; an index outside 0 to 8 throws
		/// IndexOutOfRangeException.
		/// </summary>
		public double this[int index]
		{
			get { return m_dC[ index ]; }
            set { m_dC[ index ] = value; }
		}

        public double A
        {
            get { return m_dC[0]; }
            private set { m_dC[0] = value; }
        }

        public double B
        {
            get { return m_dC[1]; }
            private set { m_dC[1] = value; }
        }

        public double C
        {
            get { return m_dC[3]; }
            private set { m_dC[3] = value; }
        }

        public double D
        {
            get { return m_dC[4]; }
            private set { m_dC[4] = value; }
        }

        public double Xo
        {
            get { return m_dC[2]; }
            private set { m_dC[2] = value; }
        }

        public double Yo
        {
            get { return m_dC[5]; }
            private set { m_dC[5] = value; }
        }

        public void SetToIdentity()
        {
            Array.Clear(m_dC, 0, 9);
            m_dC[0] = 1;
            m_dC[4] = 1;
            m_dC[8] = 1;
        }

        /// <summary>
        /// Uses exact comparison: ModifyMatrix(1, 1, 0, 0, 0) passes, since cos 0 is 1 and the -0.0
        /// from the negated sine equals 0, but a product that only approximates the identity fails.
        /// </summary>
        public bool IsIdentity()
        {
            if ( m_dC[0] == 1	&&	m_dC[1] == 0	&&	m_dC[2] == 0 &&
                 m_dC[3] == 0	&&	m_dC[4] == 1	&&	m_dC[5] == 0 &&
                 m_dC[6] == 0	&&	m_dC[7] == 0	&&	m_dC[8] == 1 )
                 return true;
            return false;
        }

        public WLMatrix GetInverse()
        {
            // The inverse is the adjugate divided by the determinant; for a singular matrix the
            // determinant is zero, and double division then yields infinite or NaN entries instead
            // of an exception.
            double tempDouble = 1 / ( m_dC[0] * ( m_dC[4] * m_dC[8] - m_dC[5] * m_dC[7] ) -
	                                  m_dC[1] * ( m_dC[3] * m_dC[8] - m_dC[5] * m_dC[6] ) +
	                				  m_dC[2] * ( m_dC[3] * m_dC[7] - m_dC[4] * m_dC[6] ) );

            WLMatrix invMatrix = new WLMatrix();

            invMatrix[0] =	tempDouble * ( m_dC[4] * m_dC[8] - m_dC[5] * m_dC[7] );
            invMatrix[1] = -tempDouble * ( m_dC[1] * m_dC[8] - m_dC[2] * m_dC[7] );
            invMatrix[2] =	tempDouble * ( m_dC[1] * m_dC[5] - m_dC[2] * m_dC[4] );
            invMatrix[3] = -tempDouble * ( m_dC[3] * m_dC[8] - m_dC[5] * m_dC[6] );
            invMatrix[4] =	tempDouble * ( m_dC[0] * m_dC[8] - m_dC[2] * m_dC[6] );
            invMatrix[5] = -tempDouble * ( m_dC[0] * m_dC[5] - m_dC[2] * m_dC[3] );
            invMatrix[6] =	tempDouble * ( m_dC[3] * m_dC[7] - m_dC[4] * m_dC[6] );
            invMatrix[7] = -tempDouble * ( m_dC[0] * m_dC[7] - m_dC[1] * m_dC[6] );
            invMatrix[8] =	tempDouble * ( m_dC[0] * m_dC[4] - m_dC[1] * m_dC[3] );

            return invMatrix;
        }

		public void SetMatrix( double A, double B, double C, double D, double Xo, double Yo )
        {
            SetToIdentity();

            m_dC[0] = A;
            m_dC[1] = B;
            m_dC[2] = Xo;

            m_dC[3] = C;
            m_dC[4] = D;
            m_dC[5] = Yo;
        }
 
        /// <summary>
        /// Expects at least six values in the order A, B, C, D, Xo, Yo, the same order ToBytes
        /// uses.
        /// </summary>
        public void SetMatrix( double[] affineTransform )
        {
            SetToIdentity();

            m_dC[0]  = affineTransform[ 0 ]; // X scale
            m_dC[1]  = affineTransform[ 1 ]; // shear
            m_dC[2]  = affineTransform[ 4 ]; // X offset

            m_dC[3]  = affineTransform[ 2 ];  // shear
            m_dC[4]  = affineTransform[ 3 ];  // Y scale
            m_dC[5]  = affineTransform[ 5 ];  // Y offset
        }

        public void ModifyMatrix( double pdScaleX, double pdScaleY, double pdOffsetX, double pdOffsetY, double pdRotation )
        {
            SetToIdentity();

            double cosValue = 1, sinValue = 0;
            // Converts degrees to radians (pi/180). With scale 1 and 90 degrees the matrix becomes
            // approximately [0, 1; -1, 0], mapping (1,0) to (0,-1).
            double radianAngle = pdRotation * 0.017453292519943295;

            cosValue = (double)Math.Cos( radianAngle );
            sinValue = (double)Math.Sin( radianAngle );
			
			m_dC[0] = pdScaleX * cosValue;
			m_dC[1] = pdScaleY * sinValue;
			m_dC[2] = pdOffsetX;
			m_dC[3] = pdScaleX * -1.0 * sinValue;
			m_dC[4] = pdScaleY * cosValue;
			m_dC[5] = pdOffsetY;
			m_dC[8] = 1;
        }

		/// <summary>
		/// Element [r][c] sums poSource1[k][c] * poSource2[r][k], which is poSource2 × poSource1,
		/// so a * b applied to a point performs a first and b second: with a shifting x by 1 and b
		/// scaling by 2, x = 3 becomes 8.
		/// </summary>
		public static WLMatrix operator * (WLMatrix poSource1, WLMatrix poSource2)
		{
			WLMatrix oTargetMatrix = new WLMatrix();
						
			for (int iLoopRow=0; iLoopRow<3; iLoopRow++)
			{
				for (int iLoopColumn=0; iLoopColumn<3; iLoopColumn++)
				{
					for (int iLoopElement=0; iLoopElement<3; iLoopElement++)
						oTargetMatrix[3*iLoopRow+iLoopColumn] += poSource1[3*iLoopElement+iLoopColumn] *
																 poSource2[3*iLoopRow+iLoopElement];
				}
			}
			return oTargetMatrix;
		}

		/// <summary>
		/// Only X and Y are computed, from the first two rows; the third row and the input's Z are
		/// not read.
		/// </summary>
		public Point3D ApplyTransform( Point3D poPt )
		{
			Point3D source = new Point3D( 0, 0, 0 );
					
			source.X = m_dC[ 0 ] * poPt.X + m_dC[ 1 ] * poPt.Y + m_dC[ 2 ];
			source.Y = m_dC[ 3 ] * poPt.X + m_dC[ 4 ] * poPt.Y + m_dC[ 5 ];
			return source;
		}
		
		public PointD ApplyTransform( PointD poPt )
		{
			PointD source = new PointD( 0, 0 );
					
			source.X = m_dC[ 0 ] * poPt.X + m_dC[ 1 ] * poPt.Y + m_dC[ 2 ];
			source.Y = m_dC[ 3 ] * poPt.X + m_dC[ 4 ] * poPt.Y + m_dC[ 5 ];
			return source;
		}
		
		/// <summary>
		/// The int casts truncate toward zero, so 2.7 becomes 2 and -2.7 becomes -2.
		/// </summary>
		public Point ApplyTransform( Point poPt )
		{
			Point source = new Point( 0, 0 );
			source.X = ( int )( m_dC[ 0 ] * poPt.X + m_dC[ 1 ] * poPt.Y + m_dC[ 2 ] );
			source.Y = ( int )( m_dC[ 3 ] * poPt.X + m_dC[ 4 ] * poPt.Y + m_dC[ 5 ] );
			return source;
		}
		
		public PointF ApplyTransform( PointF poPt )
		{
			PointF source = new PointF( 0, 0 );
			source.X = ( float )( m_dC[ 0 ] * poPt.X + m_dC[ 1 ] * poPt.Y + m_dC[ 2 ] );
			source.Y = ( float )( m_dC[ 3 ] * poPt.X + m_dC[ 4 ] * poPt.Y + m_dC[ 5 ] );
			return source;
		}

        /// <summary>
        /// Writes A, B, C, D, Xo, Yo as 48 bytes, the layout the byte-array constructor reads back.
        /// </summary>
        public byte[] ToBytes()
        {
            double[] v = new double[6];
            v[0] = A;
            v[1] = B;
            v[2] = C;
            v[3] = D;
            v[4] = Xo;
            v[5] = Yo;

            byte[] matrixBytes = new byte[48];
            Buffer.BlockCopy(v, 0, matrixBytes, 0, 48);
            return matrixBytes;
        }
	}
}
