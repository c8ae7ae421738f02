/*
 * Builds the SetOffset message for the X, Y and Z offsets. FromXML fills the three shorts
 * inherited from AtOffsetsReader from the comma-separated text of a Msg element. ToBytes packs the
 * class ID and then those shorts into a ten-byte packet. AtOffsetsReader's byte constructor
 * decodes that same layout, so a change to either side must be made on both.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;

namespace CalriNo.SolbeLia
{
	public class AtOffsets : AtOffsetsReader
	{
		/// <summary>
		/// Width of the Int32 ID at the front of the packet; ToBytes copies exactly this many bytes
		/// of BitConverter.GetBytes(ID).
		/// </summary>
		private const Int32	kiSizeOfID = 4;

		public AtOffsets()
		{
		}

		/// <summary>
		/// Returns a byte array representation of this object.
		/// </summary>
		/// <returns>A byte array.</returns>
		public byte[] ToBytes()
		{
			byte[]	Short_XOffset		= BitConverter.GetBytes(XOffset);
			byte[]	Short_YOffset		= BitConverter.GetBytes(YOffset);
			byte[]	Short_ZOffset		= BitConverter.GetBytes(ZOffset);
			// Each offset is a short, so the packet is 4 + 2 + 2 + 2 = 10 bytes.
			Int32	iPacketSize			= kiSizeOfID + Short_XOffset.Length + Short_YOffset.Length + Short_ZOffset.Length;
			byte[]	bpInfoStream		= new byte[iPacketSize];

			//serialize all the data into a byte array
			int		iStreamPosition = 0;
			// The layout is ID, X, Y, Z in that order, each in BitConverter's native byte order.
			// AtOffsetsReader(byte[]) skips the ID and reads each short low byte first.
			Array.Copy(BitConverter.GetBytes(ID), 0, bpInfoStream, iStreamPosition, kiSizeOfID);
			iStreamPosition += kiSizeOfID;
			Array.Copy(Short_XOffset, 0, bpInfoStream, iStreamPosition, Short_XOffset.Length);
			iStreamPosition += Short_XOffset.Length;
			Array.Copy(Short_YOffset, 0, bpInfoStream, iStreamPosition, Short_YOffset.Length);
			iStreamPosition += Short_YOffset.Length;
			Array.Copy(Short_ZOffset, 0, bpInfoStream, iStreamPosition, Short_ZOffset.Length);
			iStreamPosition += Short_ZOffset.Length;
			
			return bpInfoStream;
		}

		public Boolean	FromXML(String pstrData, out String strErrorMsg)
		{
			strErrorMsg = "";

			StringReader	stringReaderMsg = new StringReader(pstrData);
			XmlTextReader	xmlReader		= new XmlTextReader(stringReaderMsg);
			// A null resolver keeps the reader from fetching any external DTD or entity named in
			// the input.
			xmlReader.XmlResolver = null;
			try
			{
				bool Found_data_param = false;

				while (xmlReader.Read())
				{
					// If the node is an element, determine whether the name of the element
					// is Data or Msg...
					if (xmlReader.NodeType == XmlNodeType.Element)
					{
						// A Data element is accepted only with type ServiceData; any other type
						// returns false and leaves strErrorMsg empty. If the attribute is missing,
						// GetAttribute returns null, CompareTo throws, and the catch below reports
						// it.
						if (xmlReader.Name.CompareTo("Data") == 0)
						{
							if (xmlReader.GetAttribute("type").CompareTo("ServiceData") == 0)
							{
								continue;
							}
							else
							{
								xmlReader.Close();
								stringReaderMsg.Close();
								return false;
							}
						}
						else if (xmlReader.Name.CompareTo("Msg") == 0)
						{
							// The first Msg element must have id SetOffset or the method returns
							// false; other elements before it are passed over.
							if (xmlReader.GetAttribute("id").CompareTo("SetOffset") == 0)
							{
								Found_data_param = true;
							}
							else
							{
								xmlReader.Close();
								stringReaderMsg.Close();
								return false;
							}
						}

						if (Found_data_param)
						{
							// Reads forward to the first text node. For example, "10,-5" sets X to
							// 10, Y to -5 and Z to 0. If the element ends first, the offsets keep
							// their earlier values and the method still returns true.
							while (xmlReader.Read())
							{
								string[] tmp = null;
								if (xmlReader.NodeType == XmlNodeType.Text)
								{
									// Convert.ToInt16 throws on a part that is not a number or
									// lies outside the short range, and the catch turns that into
									// an error message.
									tmp=xmlReader.Value.Split(',');
									if(tmp.Length != 2 && tmp.Length != 3)
									{
										strErrorMsg = "Invalid number of parameters expecting 2 or 3.";
										return false;
									}
									XOffset = Convert.ToInt16(tmp[0]);
									YOffset = Convert.ToInt16(tmp[1]);
									ZOffset = 0;
									if(tmp.Length == 3)
										ZOffset = Convert.ToInt16(tmp[2]);
									break;
								}
								else if(xmlReader.NodeType == XmlNodeType.EndElement)
								{
									break;
								}
							}
							// Only the first SetOffset message is used; this leaves the outer
							// loop.
							break;
						}
					}
				}

				xmlReader.Close();
				stringReaderMsg.Close();
				// Also reached when the input has no Msg element at all, in which case the offsets
				// are unchanged.
				return true;

			} 
			catch (Exception e)
			{
				strErrorMsg = "Session.sendPriority.Offset Data convert error - Exception =  " + e.Message;
				xmlReader.Close();
				stringReaderMsg.Close();
				return false;
			}
		}

	} // end of class AtOffsets
} // end of namespace SolbeLia
