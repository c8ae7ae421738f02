/*
 * Builds and recognises a resume message that carries no payload. AtResumeReader holds only the ID
 * 1117, and its byte constructor reads nothing. AtResume.ToBytes writes just that four-byte ID.
 * FromXML checks that the XML names a Resume message.
 */
using System;
using System.Xml;

namespace CalriNo.LECCommonLib
{
	/// <summary>
	/// Summary description for AtResume.
	/// </summary>
	public class AtResumeReader
	{
		public static readonly		int		ID = 1117;


		public AtResumeReader()
		{
		}
		/// <summary>
		/// The buffer is ignored because the message has no fields to read.
		/// </summary>
		public AtResumeReader(byte[] pbyteData)
		{
		}
	}

	public class AtResume : AtResumeReader
	{
		public AtResume()
		{
		}
		// Xlate
		public byte[] ToBytes()
		{
			// The result is exactly four bytes, which hold the ID in BitConverter byte order.
			int		lnBufferSize	=	(sizeof(int));
			byte[] lnBuffer = new byte[lnBufferSize];
			int		lnIndex = 0;

			// Add ID
			Array.Copy(BitConverter.GetBytes(AtResumeReader.ID), 0, lnBuffer, lnIndex, sizeof(int));
			lnIndex += sizeof(int);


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
						// returns false.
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
						// The first Msg element must have id Resume; any other id returns false.
						if	(lnXmlReader.GetAttribute("id").CompareTo("Resume") == 0)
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

					// Stops at the first matching Msg element without reading any of its
					// attributes.
					if (lnFound == true)
					{
						break;
					}
				}//if
				
				lnOkay = lnXmlReader.Read();
			}//while

			//done with the xml string
			lnXmlReader.Close();
			lnString.Close();

			// Also returns true when no Msg element appears at all.
			return true;

		}
	}
}
