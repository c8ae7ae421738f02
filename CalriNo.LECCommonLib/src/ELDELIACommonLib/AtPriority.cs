/*
 * Maps an XML message to a PayloadType by scanning for its first element. A leading Data element
 * is accepted only when its type attribute is ServiceData; any other type stops the scan and
 * pt_Unknown is returned. The first other element decides the result. A Msg element whose id is
 * one of eight known names yields the matching payload type, and any other element or id yields
 * pt_Unknown.
 */
using System.IO;
using System.Xml;
using System;
using CalriNo.LECCommonLib;

namespace CalriNo.ELDELIACommonLib
{
	/// <summary>
	/// Summary description for AtPriority.
	/// </summary>
	public class AtPriority
	{
		public AtPriority()
		{
		}

		public PayloadType FromXML ( string pstrData )
		{
			StringReader oSource = new StringReader(pstrData);
			XmlTextReader oData = new XmlTextReader(oSource);
			// Clearing the resolver stops the reader from fetching any external DTD or entity that
			// the text refers to.
			oData.XmlResolver = null;
			PayloadType eDataType = PayloadType.pt_Unknown;
			// do read loop
			bool bAbort = false;
			bool bSuspend = false;
			bool bResume = false;
			bool bRegisters = false;
			bool bInterlock = false;
			bool bOffsets = false;
			bool bTransform = false;
			bool bRestart = false;

			// do the xml read
			bool bRead = oData.Read();
			// Read returns false at end of input, so text with no element in it leaves the result
			// at pt_Unknown.
			while(bRead)
			{
				// get the xml type
				if(oData.NodeType == XmlNodeType.Element)
				{
					// process out the datapayload versus type
					if(oData.Name.CompareTo("Data") == 0)
					{
						if(oData.GetAttribute("type").CompareTo("ServiceData") != 0)
						{
							// Leaving the loop here skips the mapping below, so a block of any
							// other type returns pt_Unknown.
							break;
						}
						// A ServiceData wrapper is only a gate: the reader moves past it and the
						// search goes on to the next element.
						bRead = oData.Read();
						continue;
					}

					// then once they match, process it out...
					if(oData.Name.CompareTo("Msg") == 0)
					{
						// check out the message type
						if(oData.GetAttribute("id").CompareTo("Abort") == 0)
						{
							bAbort = true;
						}
						else if(oData.GetAttribute("id").CompareTo("Suspend") == 0)
						{
							bSuspend = true;
						}
						else if(oData.GetAttribute("id").CompareTo("Resume") == 0)
						{
							bResume = true;
						}
						else if(oData.GetAttribute("id").CompareTo("GetRegisters") == 0)
						{
							bRegisters = true;
						}
						else if(oData.GetAttribute("id").CompareTo("SetInterlockEnable") == 0)
						{
							bInterlock = true;
						}
						else if(oData.GetAttribute("id").CompareTo("SetOffset") == 0)
						{
							bOffsets = true;
						}
						else if(oData.GetAttribute("id").CompareTo("SetTransform") == 0)
						{
							bTransform = true;
						}
						else if(oData.GetAttribute("id").CompareTo("Restart") == 0)
						{
							bRestart = true;
						}
						else
						{
							// unknown
							break;
						}
					}

					// move payload to type
					if(bAbort)
					{
						eDataType = PayloadType.pt_Abort;
					}
					else if(bSuspend)
					{
						eDataType = PayloadType.pt_Suspend;
					}
					else if(bResume)
					{
						eDataType = PayloadType.pt_Resume;
					}
					else if(bRegisters)
					{
						eDataType = PayloadType.pt_Registers;
					}
					else if(bInterlock)
					{
						eDataType = PayloadType.pt_Interlocks;
					}
					else if(bOffsets)
					{
						eDataType = PayloadType.pt_Offsets;
					}
					else if(bTransform)
					{
						eDataType = PayloadType.pt_Transform;
					}
					else if(bRestart)
					{
						eDataType = PayloadType.pt_Restart;
					}
					else
					{
						// unknown
						eDataType = PayloadType.pt_Unknown;
					}
					// Only the first element after any Data wrapper is judged, so at most one flag
					// above is ever set and the if-chain order never has to break a tie.
					break;
				}
				// get the next one
				bRead = oData.Read();
			}

			// Every exit from the loop, including the early breaks, reaches these closes.
			oData.Close();
			oSource.Close();

			// return the enum found in xml
			return eDataType;
		}
	}
}
