/*
 * Holds a run request and converts it to and from bytes. The request has a storage name, a repeat
 * count and a remove-after-run flag. The layout is the int ID 1114, an int name length N, N ASCII
 * bytes, an int repeat count and a one-byte flag, 13+N bytes in all. The byte constructor skips
 * the ID and reads the remaining fields back in the same order.
 */
using System;
using System.Text;

namespace CalriNo.LECCommonLib
{
	/// <summary>
	/// Summary description for AtRun.
	/// </summary>
	public class AtRun
	{
		public static readonly int ID = 1114;
		private int	m_iRepeatCount			= 0;
		private string m_strStorageName		= "";
		/// <summary>
		/// A default AtRun has an empty name, a repeat count of 0 and removal set to true.
		/// </summary>
		private bool   m_bRemoveAfterRun		= true;

		public AtRun()
		{
		}
		public AtRun(byte[] pbyteData)
		{
			int	lnIndex = 0;

			lnIndex += (sizeof(int) * 1);
			// The length prefix gives the number of ASCII bytes for the name that follows.
			int	lnNameLength = BitConverter.ToInt32(pbyteData, lnIndex);
			lnIndex += (sizeof(int));
			StorageName = Encoding.ASCII.GetString(pbyteData,lnIndex,lnNameLength);
			lnIndex += lnNameLength;

			RepeatCount	 = BitConverter.ToInt32(pbyteData, lnIndex);
			lnIndex += (sizeof(int));
			// ToBoolean reads a single byte, and any nonzero byte gives true.
			RemoveAfterRun = BitConverter.ToBoolean(pbyteData, lnIndex);
			lnIndex += (sizeof(bool));

		}
		public string StorageName
		{
			get 
			{ 
				return m_strStorageName;
			}
			set
			{
				m_strStorageName = value;
			}
		}
		public int RepeatCount
		{
			get 
			{ 
				return m_iRepeatCount;
			}
			set
			{
				m_iRepeatCount = value;
			}
		}
		public bool RemoveAfterRun
		{
			get 
			{ 
				return m_bRemoveAfterRun;
			}
			set
			{
				m_bRemoveAfterRun = value;
			}
		}

		// Xlate
		public byte[] ToBytes()
		{
			byte[]	lnTemp1 = BitConverter.GetBytes(RepeatCount);
			// GetBytes on a bool yields one byte: 1 for true, 0 for false.
			byte[]	lnTemp2 = BitConverter.GetBytes(RemoveAfterRun);
			// For the name JOB1 the size is 8 + 4 + 4 + 1 = 17 bytes.
			int		lnBufferSize	=	(sizeof(int) * 2) + 
										StorageName.Length
										+ (lnTemp1.Length)
										+ lnTemp2.Length;

			byte[] lnBuffer = new byte[lnBufferSize];
			int	lnIndex = 0;

			// Add ID
			Array.Copy(BitConverter.GetBytes(AtRun.ID), 0, lnBuffer, lnIndex, sizeof(int));
			lnIndex += sizeof(int);

			// Add Length
			Array.Copy(BitConverter.GetBytes(StorageName.Length), 0, lnBuffer, lnIndex, sizeof(int));
			lnIndex += sizeof(int);

			// ASCII gives one byte per character, so the byte count matches the length prefix;
			// characters outside ASCII become question marks.
			byte[] aTemp = new ASCIIEncoding().GetBytes(StorageName); 
			Array.Copy(aTemp, 0, lnBuffer, lnIndex, StorageName.Length);
			lnIndex += StorageName.Length;

			Array.Copy(lnTemp1, 0, lnBuffer, lnIndex, lnTemp1.Length);
			lnIndex += lnTemp1.Length;

			Array.Copy(lnTemp2, 0, lnBuffer, lnIndex, lnTemp2.Length);
			lnIndex += lnTemp2.Length;

			return lnBuffer;
		}	
	}
}
