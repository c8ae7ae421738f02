/*
 * Holds X, Y and Z offsets as shorts and can decode them from a packet laid out as
 * AtOffsets.ToBytes writes it: the ID field first, then three two-byte values.
 */
using System;

namespace CalriNo.SolbeLia
{
	public class AtOffsetsReader
	{
		
		public AtOffsetsReader()
		{
		}

		public AtOffsetsReader(byte[] pbyteData)
		{
			int		iStreamPosition;

			iStreamPosition = ByteArrayHelpers.kiSizeOfUInt32;
			// Each short is built low byte first. Bytes 0xFE, 0xFF give 0xFFFE, which the cast
			// turns into -2.
			this.XOffset = (short)(pbyteData[iStreamPosition] + (pbyteData[iStreamPosition + 1] << 8));
			iStreamPosition += ByteArrayHelpers.kiSizeOfInt16;
			this.YOffset = (short)(pbyteData[iStreamPosition] + (pbyteData[iStreamPosition + 1] << 8));
			iStreamPosition += ByteArrayHelpers.kiSizeOfInt16;
			this.ZOffset = (short)(pbyteData[iStreamPosition] + (pbyteData[iStreamPosition + 1] << 8));
			iStreamPosition += ByteArrayHelpers.kiSizeOfInt16;
		} // end of constructorAtOffsetsReader

		private short		m_XOffset;
		public	short		XOffset								{ get { return m_XOffset; } 								set { m_XOffset  = value; } }
		private	short		m_YOffset;
		public	short		YOffset								{ get { return m_YOffset; } 								set { m_YOffset  = value; } }
		private	short		m_ZOffset;
		public	short		ZOffset								{ get { return m_ZOffset; } 								set { m_ZOffset  = value; } }

		/// <summary>
		/// Message ID that AtOffsets.ToBytes writes at the front of the packet; the byte
		/// constructor skips this field without checking it.
		/// </summary>
		public static readonly		Int32	ID = 0x460;
	} // end of class AtOffsetsReader
} // end of namespace SolbeLia
