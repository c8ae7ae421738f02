using System;

using CalriNo.LECDefinitions;

namespace CalriNo.LECCommonLib
{
	/// <summary>
	/// Class AtInterlocksReader loads config data sent with AT packet
	/// </summary>
	public class AtInterlocksReader
	{
		/// <summary>
		/// This packet identifier occupies the first four bytes of the interlock packet.
		/// </summary>
		public static readonly int ID = 1119;
		private byte m_uiConfig;

		/// <summary>
		/// Object is responsible for creating an AtInterlocksReader object from received bytes
        /// Bytes include entire packet data.
		/// </summary>
		public AtInterlocksReader()
		{
		}

		/// <summary>
		/// Responsibilities:  Create a AtInterlocksReader object from received bytes.
		/// </summary>
		public AtInterlocksReader(byte[] pbyteData)
		{
			// The ID occupies bytes 0-3. Config is the single byte at offset 4, the low byte of
			// the int AtInterlocks.ToBytes writes on a little-endian host, so the array needs at
			// least 5 bytes.
			int iOffset = 4;

			Config = pbyteData[iOffset];
            iOffset += 4;
		}


		public byte Config
		{
			get { return m_uiConfig; }
			set { m_uiConfig = value;}
		}

	}
}
