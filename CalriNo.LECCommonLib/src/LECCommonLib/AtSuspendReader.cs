using System;


namespace CalriNo.LECCommonLib
{
	/// <summary>
	/// Class AtSuspendReader loads config data sent with AT packet
	/// </summary>
	public class AtSuspendReader
	{
		/// <summary>
		/// This packet identifier is written as the first four bytes of every suspend packet.
		/// </summary>
		public static readonly int ID = 1116;


		/// <summary>
		/// Object is responsible for creating an AtSuspend object from received bytes
        /// Bytes include entire packet data.
		/// </summary>
		public AtSuspendReader()
		{
		}

		/// <summary>
		/// The suspend packet written by AtSuspend.ToBytes is only the 4-byte ID, so there are no
		/// fields to load.
		/// </summary>
		public AtSuspendReader(byte[] pbyteData)
		{
		}
	}
}
