/*
 * Builds and parses the SetInterlockEnable message, whose one payload value is the Config byte
 * held by the base reader. ToBytes frames that byte as an 8-byte packet: the 4-byte ID, then
 * Config widened to a 4-byte int. The base class's byte[] constructor reads the value back from
 * the first byte at offset 4. FromXML walks a ServiceData document to its first Msg element. It
 * takes a hex value from that element's config attribute or, failing that, from its first text
 * node.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;

using CalriNo.LECDefinitions;
using CalriNo.SolbeLia;

namespace CalriNo.LECCommonLib
{
    /// <summary>
	/// Class AtInterlocks loads config data sent with AT packet
	/// </summary>
	public class AtInterlocks : AtInterlocksReader
	{
		/// <summary>
		/// Responsibilities:  Create a AtInterlocks to be sent with.
		/// </summary>
		public AtInterlocks()
		{
		}

		public byte[] ToBytes()
		{
            // Config is widened to int so the value field is 4 bytes. BitConverter uses host byte
            // order, so on a little-endian host the config byte comes first: 0x0A gives 0A 00 00
            // 00.
            byte[] byteData = BitConverter.GetBytes((int)Config);
			// 4 bytes of ID plus 4 bytes of value, so the packet is always 8 bytes.
			int iLength = 4 + byteData.Length;
			byte[] byteOut = new byte[iLength];

			int iOffset = 0;
			Array.Copy(BitConverter.GetBytes(AtInterlocksReader.ID), 0, byteOut, iOffset, 4);
			iOffset += 4;
            Array.Copy(byteData, 0, byteOut, iOffset, byteData.Length);
            iOffset += byteData.Length;

			return byteOut;

		}

		/// <summary>
		/// Returns false with strErrorMsg left empty for a wrong Data type or Msg id. It returns
		/// false with a message for a bad parameter count or an exception.
		/// </summary>
		public bool FromXML( string pstrData, out string strErrorMsg )
		{
            strErrorMsg = "";

            StringReader sReader = new StringReader(pstrData);

            XmlTextReader txtReader = new XmlTextReader(sReader);
            // A null resolver stops the reader from fetching external DTDs or entities.
            txtReader.XmlResolver = null;

            try
            {
                //Current Data
                bool bCurrentData = false;

                //Read the file until the end is reached.
                bool bRead = txtReader.Read();

                while (bRead)
                {
                    if (txtReader.NodeType == XmlNodeType.Element)
                    {
                        // A Data element must have type ServiceData; any other type rejects the
                        // whole document. A Data element without a type attribute makes
                        // GetAttribute return null, the CompareTo call throws, and the catch below
                        // turns that into false.
                        if (txtReader.Name.CompareTo("Data") == 0)
                        {
                            if (txtReader.GetAttribute("type").CompareTo("ServiceData") == 0)
                            {
                                // Read has already advanced the reader, so continue skips the read
                                // at the bottom of the loop and no node is stepped over.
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
                        if (txtReader.Name.CompareTo("Msg") == 0)
                        {
                            // Only a Msg with id SetInterlockEnable is accepted; any other id ends
                            // with false. The flag is set while the reader is still on the Msg
                            // element, so the attribute check below runs on that same element.
                            if (txtReader.GetAttribute("id").CompareTo("SetInterlockEnable") == 0)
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

                        if (bCurrentData)
                        {

                            // The attribute form wins: config="1F" sets Config to 31 and stops.
                            // Convert.ToByte with base 16 throws for values above FF, and that
                            // lands in the catch.
                            String strConfig = txtReader.GetAttribute("config");
                            if( null != strConfig )
                            {
                                Config = Convert.ToByte(strConfig, 16);
                                break;
                            }

                            //Since we don't have the data as an attribute read through the contents.
                            string[] strAryParams = null;
                            // The element form scans forward to the first text node inside Msg.
                            // Reaching an end tag first stops the scan and leaves Config
                            // unchanged.
                            while (txtReader.Read())
                            {
                                if (txtReader.NodeType == XmlNodeType.Text)
                                {
                                    strAryParams = txtReader.Value.Split(',');

                                    // The text must hold exactly one comma-separated value, so
                                    // "0A" passes and "0A,01" fails.
                                    if (1 != strAryParams.Length)
                                    {
                                        //Fail - invalid number of parameters.
                                        strErrorMsg = "Invalid number of parameters expecting 1.";
                                        return false;
                                    }

                                    Config = Convert.ToByte(strAryParams[0], 16);

                                    break;
                                }

                                //In this case we didn't find anything before finding the end element.
                                if (txtReader.NodeType == XmlNodeType.EndElement)
                                {
                                    break;
                                }
                            }

                            // Only the first Msg element is examined; the outer loop stops here
                            // whether or not a value was found.
                            break;
                        }
                    }

                    bRead = txtReader.Read();
                }

                // This point returns true even when the document had no Msg element or no config
                // value, leaving Config at its previous value.
                txtReader.Close();
                sReader.Close();
                return true;
            }
            catch (Exception x)
            {
                // Any parse or conversion failure is logged with its inner exception, reported
                // through strErrorMsg and returned as false.
                Logging log = Logging.Instance;
                log.Log(LoggingFlag.lf_APICommand, string.Format("AtInterlocks.FromXML - Exception = " + x.Message + " " + x.InnerException));
                strErrorMsg = "Session.sendPriority.SetInterlockEnable Data convert error - Exception:  " + x.Message;
                txtReader.Close();
                sReader.Close();
                return false;
            }
		}

	}
}
