/*
 * Extracts X, Y and a delay from one record in a byte array and pairs them with a location
 * supplied by the caller.
 */
using System;

namespace CalriNo.LECCommonLib
{
    //C# version of the mark_opcode_ident struct from the common file
    //NO MEC
    internal class MarkOpcodeIdent
    {
        private short m_sX;
        private short m_sY;
        private int m_iLocation;
        private short m_sDelay;
        
        /// <summary>
        /// Reads host-order Int16 values at offsets 2, 4 and 12 from piIndex and skips the other
        /// bytes, so the array needs at least piIndex + 14 bytes; the location is not read from the
        /// data.
        /// </summary>
        public MarkOpcodeIdent(byte[] pbyteData, int piIndex, int piCurrentLocation)
        {
            m_sX = BitConverter.ToInt16( pbyteData, piIndex + 2 );
            m_sY = BitConverter.ToInt16( pbyteData, piIndex + 4 );
            m_sDelay = BitConverter.ToInt16(pbyteData, piIndex + 12);
            m_iLocation = piCurrentLocation;          // location within MECPC.exe
        }

        public short X
        {
            get { return m_sX; }
        }

        public short Y
        {
            get { return m_sY; }
        }

        public int Location
        {
            get { return m_iLocation; }
        }

        public short Delay
        {
            get { return m_sDelay; }
        }
    }

}
