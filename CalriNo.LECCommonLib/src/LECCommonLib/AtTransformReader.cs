using System;

namespace CalriNo.LECCommonLib
{
    /// <summary>
    /// The reader class for the transform matrix.
    /// </summary>
    public class AtTransformReader
    {
        /// <summary>
        /// our id
        /// </summary>
        public static readonly int ID = 1121;
        /// <summary>
        /// The defaults form the identity matrix: m00 and m11 are 1, while m01 and m10 are 0.
        /// </summary>
        private float m_m01;
        private float m_m10;
        private float m_m00 = 1;
        private float m_m11 = 1;
        /// <summary>
        /// constructor.
        /// </summary>
        public AtTransformReader()
        {
        }
        /// <summary>
        /// constructor.
        /// </summary>
        /// <param name="pbyteData">incoming packet.</param>
        public AtTransformReader(byte[] pbyteData)
        {
            // Layout: a 4-byte ID that is not checked, then four floats in the order m00, m01,
            // m10, m11 at offsets 4, 8, 12 and 16. At least 20 bytes are needed.
            int iIndex = 4;//skip the id.
            m00 = BitConverter.ToSingle(pbyteData, iIndex);
            iIndex += 4;
            m01 = BitConverter.ToSingle(pbyteData, iIndex);
            iIndex += 4;
            m10 = BitConverter.ToSingle(pbyteData, iIndex);
            iIndex += 4;
            m11 = BitConverter.ToSingle(pbyteData, iIndex);
            iIndex += 4;
        }


        /// <summary>
        /// Gets/sets matrix element (0,0).
        /// </summary>
        public float m00
        {
            get { return m_m00; }
            set { m_m00 = value; }
        }


        /// <summary>
        /// Gets/sets matrix element (0,1).
        /// </summary>
        public float m01
        {
            get { return m_m01; }
            set { m_m01 = value; }
        }


        /// <summary>
        /// Gets/sets matrix element (1,0).
        /// </summary>
        public float m10
        {
            get { return m_m10; }
            set { m_m10 = value; }
        }

        /// <summary>
        /// Gets/sets matrix element (1,1).
        /// </summary>
        public float m11
        {
            get { return m_m11; }
            set { m_m11 = value; }
        }
    }
}
