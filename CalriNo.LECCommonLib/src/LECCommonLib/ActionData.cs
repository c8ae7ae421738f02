/*
 * Holds an action request as a raw byte payload: ToBytes returns a copy of the ActionContent array
 * inherited from ActionReader. The XML writer methods pass this object to XmlHelper, and the
 * header writer passes the Type and Version that ActionReader supplies.
 */
using System;
using System.Xml;
using CalriNo.LECDefinitions;

namespace CalriNo.LECCommonLib
{
	/// <summary>
	/// Holder the Action XML request.
	/// </summary>
	public class ActionData : ActionReader, IBaseXmlWriter, IByteData
	{
		#region defines
		#endregion

		#region variables
		#endregion 

		#region constructor
		public ActionData() : base()
		{
		}

		public ActionData(byte [] pbPacketStream) : base(pbPacketStream)
		{
		}
		#endregion
		#region methods

		#region IBaseXmlReader Functions
		#endregion

		#region IBaseXmlWriter Functions

		public string ToXML()
		{
			return XmlHelper.ToXML(this, 0, false);
		}

		public string ToXML(uint puiTabIndent)
		{
			return XmlHelper.ToXML(this, puiTabIndent, false);
		}

		public string ToXMLHeader()
		{
			return XmlHelper.ToXMLHeader(this);
		}

		public string ToXMLFooter()
		{
			return XmlHelper.ToXMLFooter(this);
		}

		public void ToXML(XmlTextWriter poWrite, uint puiTabIndent)
		{
		}
		
		public void ToXMLHeader(XmlTextWriter poWrite)
		{
			XmlHelper.ToXMLHeader(poWrite, Type, Version);
		}

		public void ToXMLFooter(XmlTextWriter poWrite)
		{
			XmlHelper.ToXMLFooter(poWrite);
		}
		#endregion
				
		#region IByteData Functions
		/// <summary>
		/// Returns a new array holding a copy of ActionContent, so later changes to the result
		/// leave ActionContent untouched. A null or zero-length payload gives null rather than an
		/// empty array, so callers must check for null.
		/// </summary>
		public byte [] ToBytes()
		{
			if(ActionContent == null || ActionContent.Length == 0)
			{
				return null;
			}

			byte [] bPacket = new byte[ActionContent.Length];
			int iIndex = 0;

			Array.Copy(ActionContent, 0, bPacket, iIndex, ActionContent.Length);
			iIndex += ActionContent.Length;

			return bPacket;
		}
		#endregion

		#endregion
	}
}
