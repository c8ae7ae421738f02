/*
 * Represents one server advertisement packet and converts it between its fields and a flat byte
 * layout. The layout is the four ASCII bytes of Protocol, a uint version, two address slots of
 * iIPLength bytes each, packet count and number as ushorts, then opcode and data size as 32-bit
 * values. DataSize bytes of payload follow, and every number is in BitConverter's machine byte
 * order. The byte-array constructor reads that layout and ToBytes writes it back, so a change to
 * any field's order or width must be made in both.
 */
using System;
using System.Net;
using CalriNo.SolbeLia;

namespace CalriNo.ELDELIACommonLib
{
	/// <summary>
	/// Summary description for ServerAdPacket.
	/// </summary>
	public class ServerAdPacket
	{
		/// <summary>
		/// Width in bytes of each address slot; with 8, an IPv4 address fills the first four bytes
		/// and the other four stay zero, making the fixed header 4+4+8+8+2+2+4+4 = 36 bytes.
		/// </summary>
		public static int iIPLength = 8;

		#region data structs
		private uint m_uiProtocolVersion;
		/// <summary>
		/// Magic prefix that the parsing constructor checks and ToBytes writes first.
		/// </summary>
		public readonly byte[] Protocol	= new System.Text.ASCIIEncoding().GetBytes("LECs");

		private IPAddress m_ipAddress;

		private IPAddress m_ipRequestAddress;

		private ushort m_usPacketCount;

		private ushort m_usPacketNumber;

		private uint m_uiOpcode;

		private uint m_uiDataSize;

		/// <summary>
		/// Payload bytes; the parsing constructor leaves this null when the size field is zero.
		/// </summary>
		public byte[] Data;
		#endregion

		public ServerAdPacket()
		{
			m_uiProtocolVersion = 1;
			m_usPacketCount = 1;
			m_usPacketNumber = 0;
			m_uiOpcode = 0;

			m_uiDataSize = 0;
			m_ipAddress = null;
			m_ipRequestAddress = null;
		}

		public ServerAdPacket( byte[] pbPacketStream )
		{
			// go to 0 and try to get the protocol header
			int position = 0;

			// On a prefix mismatch the constructor returns with every field at its type default
			// (version 0, null addresses, null Data). These differ from the version 1 and count 1
			// that the parameterless constructor sets.
			if(!ArrayEx.CompareTo(pbPacketStream, Protocol, Protocol.Length))
				return;

			position += Protocol.Length;

			m_uiProtocolVersion = BitConverter.ToUInt32(pbPacketStream, position);
			position +=	sizeof(uint);

            string strHold = "{0}.{1}.{2}.{3}";
			// Only the first four bytes of the slot are read as IPv4 octets, while position skips
			// the whole iIPLength slot, so any extra bytes are ignored.
			strHold = String.Format(strHold, Convert.ToInt32(pbPacketStream[position]),
                                             Convert.ToInt32(pbPacketStream[position + 1]),
											 Convert.ToInt32(pbPacketStream[position + 2]), 
											 Convert.ToInt32(pbPacketStream[position + 3]));
			m_ipAddress = System.Net.IPAddress.Parse(strHold);
            position += iIPLength;

            strHold = "{0}.{1}.{2}.{3}";
			strHold = String.Format(strHold, Convert.ToInt32(pbPacketStream[position]), 
											 Convert.ToInt32(pbPacketStream[position + 1]),
											 Convert.ToInt32(pbPacketStream[position + 2]), 
											 Convert.ToInt32(pbPacketStream[position + 3]));
            m_ipRequestAddress = System.Net.IPAddress.Parse(strHold);
            position += iIPLength;

			m_usPacketCount	= BitConverter.ToUInt16(pbPacketStream, position);
			position +=	sizeof(UInt16);

			m_usPacketNumber = BitConverter.ToUInt16(pbPacketStream, position);
			position +=	sizeof(UInt16);

			// Opcode and data size are read as signed ints and reinterpreted as uint, so a stored
			// pattern of all ones comes back as 4294967295, not -1.
			m_uiOpcode = (uint)BitConverter.ToInt32(pbPacketStream, position);
			position += sizeof(Int32);

			m_uiDataSize = (uint)BitConverter.ToInt32(pbPacketStream, position);
			position +=	sizeof(Int32);

			// now get the data based on the datasize
			if(m_uiDataSize > 0)
			{
				// Example: a 40-byte stream leaves 4 bytes after the 36-byte header, so a size
				// field of 8 raises ArgumentException instead of copying past the end.
				if(m_uiDataSize > (uint)(pbPacketStream.Length - position))
					throw new ArgumentException("Packet data size exceeds the packet length.", "pbPacketStream");
				Data = new byte[m_uiDataSize];
				Array.Copy(pbPacketStream, position, Data, 0, (int)m_uiDataSize);
				position += (int)m_uiDataSize;
			}


		}


		#region public accessors
		public uint ProtocolVersion
		{
			get { return m_uiProtocolVersion; }
			set { m_uiProtocolVersion = value; }
		}

		public IPAddress Address
		{
			get { return m_ipAddress; }
			set { m_ipAddress = value; }
		}

		public IPAddress RequestAddress
		{
			get { return m_ipRequestAddress; }
			set { m_ipRequestAddress = value; }
		}

		public ushort PacketCount
		{
			get { return m_usPacketCount; }
			set { m_usPacketCount = value; }
		}

		public ushort PacketNumber
		{
			get { return m_usPacketNumber; }
			set { m_usPacketNumber = value; }
		}

		public uint Opcode
		{
			get { return m_uiOpcode; }
			set { m_uiOpcode = value; }
		}

		public uint DataSize
		{
			get { return m_uiDataSize; }
			set { m_uiDataSize = value; }
		}
		#endregion

		#region operations
		public byte[] ToBytes()
		{
			byte[] ProcVersion = BitConverter.GetBytes(m_uiProtocolVersion);
			// init the address
            byte[] anAddress = new byte[iIPLength];
            // Each address is copied into a zero-filled slot of iIPLength bytes, so a null address
            // is sent as all zeros. An address longer than iIPLength bytes, such as a 16-byte IPv6
            // one, does not fit and makes CopyTo throw.
            if (m_ipAddress != null)
            {
                byte[] abAddrBytes = m_ipAddress.GetAddressBytes();
                abAddrBytes.CopyTo(anAddress, 0);
            }
            byte[] aReqAddress = new byte[iIPLength];
            if (m_ipRequestAddress != null)
            {
                byte[] abReqAddrBytes = m_ipRequestAddress.GetAddressBytes();
                abReqAddrBytes.CopyTo(aReqAddress, 0);
            }

			byte[] PackCount = BitConverter.GetBytes(m_usPacketCount);
			byte[] PackNum	 = BitConverter.GetBytes(m_usPacketNumber);
			byte[] Op		 = BitConverter.GetBytes(m_uiOpcode);
			byte[] DataSizeBytes  = BitConverter.GetBytes(m_uiDataSize);

            // The address buffers are always exactly iIPLength long, so their padding terms add
            // zero; with 8-byte slots and no payload the array is just the 36-byte header.
            byte[] MergedArray = new byte[Protocol.Length + ProcVersion.Length + 
                           anAddress.Length + (anAddress.Length < iIPLength ? iIPLength - anAddress.Length : 0) + 
                           aReqAddress.Length + (aReqAddress.Length < iIPLength ? iIPLength - aReqAddress.Length : 0) + 
                           PackCount.Length + PackNum.Length + Op.Length + DataSizeBytes.Length + 
                           (Data != null ? Data.Length : 0) ];

			int pos = 0;
			// add the header bytes
			Array.Copy(Protocol, 0, MergedArray, pos, Protocol.Length);
			pos += Protocol.Length;

			// add the body bytes
			Array.Copy(ProcVersion, 0, MergedArray, pos, ProcVersion.Length);
			pos = pos + ProcVersion.Length;

            Array.Copy(anAddress, 0, MergedArray, pos, anAddress.Length);
            pos = pos + anAddress.Length;
            if (anAddress.Length < iIPLength)
            {
                pos += (iIPLength - anAddress.Length);
            }
            Array.Copy(aReqAddress, 0, MergedArray, pos, aReqAddress.Length);
            pos = pos + aReqAddress.Length;
            // stick in the emptyness of the ipv6 address that's not used
            if (aReqAddress.Length < iIPLength)
            {
                pos += (iIPLength - aReqAddress.Length);
            }

			Array.Copy(PackCount, 0, MergedArray, pos, PackCount.Length);
			pos = pos + PackCount.Length;

			Array.Copy(PackNum, 0, MergedArray, pos, PackNum.Length);
			pos = pos + PackNum.Length;

			Array.Copy(Op, 0, MergedArray, pos, Op.Length);
			pos = pos + Op.Length;

			Array.Copy(DataSizeBytes, 0, MergedArray, pos, DataSizeBytes.Length);
			pos = pos + DataSizeBytes.Length;

			// The payload is written only when DataSize is nonzero and the array is sized from
			// Data.Length. Callers must therefore keep DataSize equal to Data's length for a
			// reader to find where the payload ends.
			if (m_uiDataSize > 0)
			{
				Array.Copy(Data, 0, MergedArray, pos, Data.Length);
				pos += Data.Length;
			}
			
			return MergedArray;
		}
		#endregion
	}
}
