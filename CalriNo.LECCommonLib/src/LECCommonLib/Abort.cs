/*
 * Turns an abort message into a binary buffer, and reads it back from that buffer or from XML.
 * AtAbortReader holds the reason and can rebuild it from a buffer that holds a four-byte ID
 * followed by a four-byte reason. AtAbort adds ToBytes, which writes that same layout, and
 * FromXML, which sets Reason from a Msg element. Both use BitConverter byte order, so the writer
 * and the reader must share endianness.
 */
using System;
using System.Xml;

namespace CalriNo.LECCommonLib
{
	/// <summary>
	/// Summary description for Abort.
	/// </summary>
	/// 
	public enum AbortReason
	{
		ar_AbortJob				= 1,
		ar_DisconnectDevice		= 2,
		/// <summary>
		/// USER_ABORT and LOGOUT share the values 1 and 2, so they compare equal to ar_AbortJob and
		/// ar_DisconnectDevice.
		/// </summary>
		USER_ABORT = ar_AbortJob, LOGOUT = ar_DisconnectDevice,
		RECONFIGURE				= 3
	}
	public class AtAbortReader
	{
		public static readonly int ID = 1111;
		private AbortReason		m_enumReason;

		public AtAbortReader()
		{
		}
		public AtAbortReader(byte[] pbyteData)
		{
			int		lnIndex = 0;

			// Steps past the four-byte ID, so the reason is read from offset 4.
			lnIndex += (sizeof(int) * 1);
			// The cast accepts any int, including values that AbortReason does not name.
			Reason = (AbortReason)BitConverter.ToInt32(pbyteData, lnIndex);
			lnIndex += sizeof(int);

		}
		public AbortReason  Reason
		{
			get { return m_enumReason;}
			set { m_enumReason = value;}
		}
	}
	public class AtAbort : AtAbortReader
	{
		public AtAbort()
		{
		}

		// Xlate
		public byte[] ToBytes()
		{
			// The buffer is 8 bytes: 4 for the ID 1111 and 4 for the reason, so
			// ar_DisconnectDevice is written as the bytes of 1111 followed by the bytes of 2.
			byte[]	lnTemp			= BitConverter.GetBytes((int)Reason);
			int		lnBufferSize	=	(sizeof(int)) + 
										lnTemp.Length;

			byte[] lnBuffer = new byte[lnBufferSize];
			int		lnIndex = 0;

			// Add ID
			Array.Copy(BitConverter.GetBytes(AtAbortReader.ID), 0, lnBuffer, lnIndex, sizeof(int));
			lnIndex += sizeof(int);

			Array.Copy(lnTemp, 0, lnBuffer, lnIndex, lnTemp.Length);
			lnIndex += lnTemp.Length;

			return lnBuffer;
		}
		public bool FromXML(string pstrData)
		{
			System.IO.StringReader		lnString= new System.IO.StringReader(pstrData);
			XmlTextReader	lnXmlReader		= new XmlTextReader(lnString);
			bool			lnFound			= false;
			bool			lnOkay			= false;

			// A null resolver keeps the reader from loading external resources such as DTDs.
			lnXmlReader.XmlResolver = null;

			// Read tags
			lnOkay = lnXmlReader.Read();
			while (lnOkay)
			{
				if (lnXmlReader.NodeType == XmlNodeType.Element)
				{
					if (lnXmlReader.Name.CompareTo("Data") == 0)
					{
						// A Data element passes only when its type is ServiceData; any other type
						// ends the parse with false.
						if (lnXmlReader.GetAttribute("type").CompareTo("ServiceData") == 0)
						{
							lnOkay = lnXmlReader.Read();
							continue;
						}
						else
						{
							lnXmlReader.Close();
							lnString.Close();
							return false;
						}
					}
				
					if (lnXmlReader.Name.CompareTo("Msg") == 0)
					{
						// The first Msg element must have id Abort; any other id returns false.
						if	(lnXmlReader.GetAttribute("id").CompareTo("Abort") == 0)
						{
							lnFound = true;
						}
						else
						{
							lnXmlReader.Close();
							lnString.Close();
							return false;
						}
					}

					if (lnFound == true)
					{
						// The reason attribute comes from that same Msg element: Job gives
						// ar_AbortJob, Terminate gives ar_DisconnectDevice, and any other value
						// leaves Reason unchanged before the loop stops.
						if (lnXmlReader.GetAttribute("reason").CompareTo("Job") == 0)
						{
							Reason = AbortReason.ar_AbortJob;
						}
						if (lnXmlReader.GetAttribute("reason").CompareTo("Terminate") == 0)
						{
							Reason = AbortReason.ar_DisconnectDevice;
						}
						break;
					}
				}//if
				
				lnOkay = lnXmlReader.Read();
			}//while

			//done with the xml string
			lnXmlReader.Close();
			lnString.Close();

			// Also returns true when no Msg element was seen, and Reason then keeps its earlier
			// value.
			return true;

		}
	}


}
