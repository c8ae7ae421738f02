using System;


namespace CalriNo.LECCommonLib 
{
	#region class BasePacket

	/// <summary>
	/// provides common methods to all the packet and csv file operations
	/// </summary>
	public class BasePacket
	{
		/// <summary>
		/// The four identifiers below share the same three leading characters and differ only in
		/// the last one, which marks the role.
		/// </summary>
		public const int MsgServerAd = 1;
		public const string ServerIdentify = "LECs";
		public const string ClientIdentify = "LECc";
		public const string TransmitIdentify = "LECt";
		public const string ReceiveIdentify = "LECr";
	
		public BasePacket()
		{
		}
	}

	#endregion

	#region  byteutils

	//---------------------------------------------------------------------------------------
	/// <summary>
	/// provides methods for serialization of objects into byte arrays
	/// </summary>
	//---------------------------------------------------------------------------------------
	public sealed class byteutils
	{

		//=======================================================================
		/// <summary>
		/// converts AtCommands into bytes and then an array of bytes
		/// </summary>
		//-----------------------------------------------------------------------
		/// <param name="commandList">the arrayList of commands</param>
		/// <returns>array of bytes</returns>
		//=======================================================================
		public static byte[] AtCommandListToByteArray(System.Collections.ArrayList commandList)
		{
			int size = 0;
			System.Collections.ArrayList byteList = new System.Collections.ArrayList();
			byte[] bytes;
			// Each command's bytes are produced once and kept, so the second pass copies the same
			// blocks whose lengths were summed and ToBytes is not called twice.
			foreach(AtCommand cmd in commandList)
			{
				bytes = cmd.ToBytes();
				size += bytes.Length;
				byteList.Add(bytes);     
			}
			// Sized to the exact total of all blocks, so the copy loop fills it with no gap or
			// spare space; an empty list gives a zero-length array.
			byte[] newArray = new byte[size];
			int j = 0;
			foreach(byte[] arr in byteList)
			{
				// Blocks are laid end to end in list order; j is the running offset, e.g. blocks
				// of 3 and 5 bytes land at 0 and 3 in an 8-byte array.
				Array.Copy(arr,0,newArray,j,(arr.Length));
				j += arr.Length;
			}
			return (newArray);
		}

		//=======================================================================
		/// <summary>
		/// converts an arrayList of bytes to a byte array
		/// </summary>
		//-----------------------------------------------------------------------
		/// <param name="byteList">the arrayList of bytes</param>
		/// <returns>array of bytes</returns>
		//=======================================================================
		public static byte[] ByteArrayListToByteArray(System.Collections.ArrayList byteList)
		{
		int size = 0;
			// The list must hold only byte[] entries, and it must not change between the sizing
			// pass and the copy pass or the offsets no longer match the array.
			foreach(byte[] arr in byteList)
			{
				size += arr.Length;
			}
			byte[] newArray = new byte[size];
			int j = 0;
			foreach(byte[] arr in byteList)
			{
				Array.Copy(arr,0,newArray,j,(arr.Length));
				j += arr.Length;
			}
			return (newArray);
		}

		//=======================================================================
		/// <summary>
		/// converts an arrayList of floats to an array of floats
		/// </summary>
		//-----------------------------------------------------------------------
		/// <param name="floatList">the arrayList of floats</param>
		/// <returns>array of floats</returns>
		//=======================================================================
		public static float[] FloatArrayListToFloatArray(System.Collections.ArrayList floatList)
		{
			int size = 0;
			// Each entry is a float block, not a single float; the blocks are joined in list order
			// into one array.
			foreach(float[] arr in floatList)
			{
				size += arr.Length;
			}
			float[] newArray = new float[size];
			int j = 0;
			foreach(float[] arr in floatList)
			{
				Array.Copy(arr,0,newArray,j,(arr.Length));
				j += arr.Length;
			}
			return (newArray);
		}
	
	}
#endregion

}
