using System;
using CalriNo.LECCommonLib;

namespace CalriNo.LECCommonLib
{
    /// <summary>
    /// This class is a class we use to for for 1113 opcode (atuAdjust).
    /// </summary>
    public class AtAdjust
    {
        /// <summary>
        /// Defaults are zero offsets, unit gains, zero period and step, and the AdjustType value 0
        /// for Mode.
        /// </summary>
        private short m_sXOffset;
        private short m_sYOffset;
        private float m_fXGain = 1.0f;
        private float m_fYGain = 1.0f;
        private short m_sMarkPeriod;
        private short m_sMarkStep;
        private AdjustType m_enumMode;

        /// <summary>
        /// This is the ID used for this class.
        /// </summary>
        public static readonly int ID = 1113;

        /// <summary>
        /// Construct an AtAdjust object.
        /// </summary>
        public AtAdjust()
        {}

        /// <summary>
        /// constructor
        /// use this to parse an incoming packet.
        /// </summary>
        /// <param name="pbyteData">Our incoming packet.</param>
        public AtAdjust(byte[] pbyteData)
        {
            // Layout: a 4-byte ID that is not checked, then XOffset 4, YOffset 6, XGain 8, YGain
            // 12, MarkPeriod 16, MarkStep 18 and Mode 20 as an Int32. That is 24 bytes in all, the
            // same layout ToBytes writes, and a shorter array throws.
            int iIndex = 4;//skip the id.
            XOffset = BitConverter.ToInt16(pbyteData, iIndex);
            iIndex += 2;
            YOffset = BitConverter.ToInt16(pbyteData, iIndex);
            iIndex += 2;
            XGain = BitConverter.ToSingle(pbyteData, iIndex);
            iIndex += 4;
            YGain = BitConverter.ToSingle(pbyteData, iIndex);
            iIndex += 4;
            MarkPeriod = BitConverter.ToInt16(pbyteData, iIndex);
            iIndex += 2;
            MarkStep = BitConverter.ToInt16(pbyteData, iIndex);
            iIndex += 2;
            // The cast keeps any Int32, including values that have no named AdjustType member.
            Mode = (AdjustType)BitConverter.ToInt32(pbyteData, iIndex);
            iIndex += 4;
        }

        /// <summary>
        /// Gets/sets the X Offset.
        /// </summary>
        public short XOffset
        {
            get { return m_sXOffset; }
            set { m_sXOffset = value; }
        }

        /// <summary>
        /// Gets/sets the Y Offset.
        /// </summary>
        public short YOffset
        {
            get { return m_sYOffset; }
            set { m_sYOffset = value; }
        }

        /// <summary>
        /// Gets/sets X Gain.
        /// </summary>
        public float XGain
        {
            get { return m_fXGain; }
            set { m_fXGain = value; }
        }

        /// <summary>
        /// Gets/sets Y Gain.
        /// </summary>
        public float YGain
        {
            get { return m_fYGain; }
            set { m_fYGain = value; }
        }
        
        /// <summary>
        /// Gets/sets MarkPeriod. This is the target marking period for trim currently in use
        /// </summary>
        public short MarkPeriod
        {
            get { return m_sMarkPeriod; }
            set { m_sMarkPeriod = value; }
        }

        /// <summary>
        /// Gets/sets MarkStep.  This is the number of cycles of cutting to be performed before sampling.
        /// </summary>
        public short MarkStep
        {
            get { return m_sMarkStep; }
            set { m_sMarkStep = value; }
        }
        
        /// <summary>
        /// Gets/sets Mode.  This specifies the Active Trim processing mode
        /// </summary>
        public AdjustType Mode
        {
            get { return m_enumMode; }
            set { m_enumMode = value; }
        }

        /// <summary>
        /// Converts the class to a byte stream.
        /// </summary>
        /// <returns>the byte stream.</returns>
        public byte[] ToBytes()
        {
            // Writes the same layout the constructor reads, ID first, so its output parses back to
            // equal values.
            byte[] pbyteXOff = BitConverter.GetBytes(XOffset);
            byte[] pbyteYOff = BitConverter.GetBytes(YOffset);
            byte[] pbyteXGain = BitConverter.GetBytes(XGain);
            byte[] pbyteYGain = BitConverter.GetBytes(YGain);
            byte[] pbyteMarkPeriod = BitConverter.GetBytes(MarkPeriod);
            byte[] pbyteMarkStep = BitConverter.GetBytes(MarkStep);
            // Mode goes out as a 4-byte int to match the Int32 the constructor reads.
            byte[] pbyteMode = BitConverter.GetBytes((int)Mode);
            // 4 + 2 + 2 + 4 + 4 + 2 + 2 + 4 = 24 bytes.
            int iLen = 4 + pbyteXOff.Length + pbyteYOff.Length + pbyteXGain.Length + pbyteYGain.Length + 
                       pbyteMarkPeriod.Length + pbyteMarkStep.Length + pbyteMode.Length;
            byte[] pbyteCurPacket = new byte[iLen];
            int iIndex = 0;
            Array.Copy(BitConverter.GetBytes(ID), 0, pbyteCurPacket, iIndex, 4);
            iIndex += 4;
            Array.Copy(pbyteXOff, 0, pbyteCurPacket, iIndex, pbyteXOff.Length);
            iIndex += pbyteXOff.Length;
            Array.Copy(pbyteYOff, 0, pbyteCurPacket, iIndex, pbyteYOff.Length);
            iIndex += pbyteYOff.Length;
            Array.Copy(pbyteXGain, 0, pbyteCurPacket, iIndex, pbyteXGain.Length);
            iIndex += pbyteXGain.Length;
           Array.Copy(pbyteYGain, 0, pbyteCurPacket, iIndex, pbyteYGain.Length);
            iIndex += pbyteYGain.Length;
            Array.Copy(pbyteMarkPeriod, 0, pbyteCurPacket, iIndex, pbyteMarkPeriod.Length);
            iIndex += pbyteMarkPeriod.Length;
            Array.Copy(pbyteMarkStep, 0, pbyteCurPacket, iIndex, pbyteMarkStep.Length);
            iIndex += pbyteMarkStep.Length;
            Array.Copy(pbyteMode, 0, pbyteCurPacket, iIndex, pbyteMode.Length);
            iIndex += pbyteMode.Length;
            return pbyteCurPacket;
        }

    }
}
