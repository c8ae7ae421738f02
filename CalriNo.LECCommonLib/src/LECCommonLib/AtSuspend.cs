/*
 * Builds and checks the Suspend message, which carries no payload. ToBytes emits only the 4-byte
 * ID. FromXML accepts a ServiceData document whose first Msg has id Suspend, and returns false on
 * a wrong Data type or Msg id.
 */
using System;
using System.IO;
using System.Xml;

namespace CalriNo.LECCommonLib
{
	/// <summary>
	/// Class AtSuspend creates the suspend message sent with AT packet
	/// </summary>
	public class AtSuspend : AtSuspendReader
	{
		/// <summary>
		/// Responsibilities:  Create a message to suspend.
		/// </summary>
		public AtSuspend()
		{
		}

		public byte[] ToBytes()
		{

			int iLength = 4;
			byte[] byteOut = new byte[iLength];

			int iOffset = 0;
			// The packet is just the 4-byte ID in host byte order.
			Array.Copy(BitConverter.GetBytes(AtSuspendReader.ID), 0, byteOut, iOffset, 4);
			iOffset += 4;

			return byteOut;

		}

		public bool FromXML( string pstrData )
		{

			StringReader sReader = new StringReader(pstrData);

			XmlTextReader txtReader = new XmlTextReader (sReader);
			txtReader.XmlResolver = null;

			//Current Data
			bool bCurrentData = false;

			//Read the file until the end is reached.
			bool bRead = txtReader.Read();
							 
			while( bRead )
			{
				if( txtReader.NodeType == XmlNodeType.Element )
				{
					if( txtReader.Name.CompareTo("Data") == 0 )
					{
						// There is no try/catch here, so a Data or Msg element lacking its
						// attribute makes CompareTo throw to the caller.
						if( txtReader.GetAttribute("type").CompareTo("ServiceData") == 0 )
						{
							bRead = txtReader.Read();
							continue;
						}
						else
						{
							txtReader.Close();
							sReader.Close();
							return false;
						}
					}
					if( txtReader.Name.CompareTo("Msg") == 0 )
					{
						if( txtReader.GetAttribute("id").CompareTo("Suspend") == 0 )
						{
							bCurrentData = true;
						}
						else
						{
							txtReader.Close();
							sReader.Close();
							return false;
						}
					}

					if( bCurrentData )
					{
						break;
					}
				}
										
				bRead = txtReader.Read();
			}

			txtReader.Close();
			sReader.Close();
			// True is also returned when the document holds no Msg element at all.
			return true;
		}

	}
}
