using System;
using System.Xml;
using CalriNo.SolbeLia;

namespace CalriNo.LECCommonLib
{
	/// <summary>
	/// Base Event Data class
	/// </summary>
	public class EventData : EventReader, IBaseXmlWriter, IByteData
	{
		#region Public static variables
		/// <summary>
		/// The number of bytes when serializing this class.
		/// </summary>
		public static int ToBytesSize = 8;
		#endregion

		#region Contructors and Destructors
		/// <summary>
		/// Creates an instance of the <see cref="EventData"/> class
		/// </summary>
		public EventData(){}

		/// <summary>
		/// Creates an instance of the <see cref="EventData"/> class from a byte stream.
		/// </summary>
		/// <param name="pbPacketStream">A byte stream representation of the Event Data.</param>
		public EventData(byte[] pbPacketStream)
		{
			// Reads PayloadHigh from bytes 0-3, then PayloadLow from bytes 4-7, in the machine's
			// byte order. The array must hold at least 8 bytes; BitConverter throws on a shorter
			// or null array.
			int iIndex = 0;
			PayloadHigh				= BitConverter.ToUInt32(pbPacketStream, iIndex);iIndex += 4;
			PayloadLow				= BitConverter.ToUInt32(pbPacketStream, iIndex);iIndex += 4;
		}
		#endregion
			
		#region Public Functions
		/// <summary>
		/// Converts the instance of the <see cref="EventData"/> class to an array of bytes
		/// </summary>
		/// <returns>
		/// An Array of Bytes
		/// </returns>
		public byte[] ToBytes()
		{
			byte[] pbPayLoadHigh = BitConverter.GetBytes(PayloadHigh);
			byte[] pbPayLoadLow = BitConverter.GetBytes(PayloadLow);

			// 4 + 4 = 8 bytes, matching ToBytesSize. Order and byte order mirror the byte-stream
			// constructor, so the bytes read back into the same payloads.
			byte[] pbPacketStream	=	new byte[pbPayLoadHigh.Length + pbPayLoadLow.Length];
			int iIndex = 0;
			Array.Copy(pbPayLoadHigh, 0, pbPacketStream, iIndex, pbPayLoadHigh.Length); iIndex += pbPayLoadHigh.Length;
			Array.Copy(pbPayLoadLow, 0, pbPacketStream, iIndex, pbPayLoadLow.Length); iIndex += pbPayLoadLow.Length;

			return pbPacketStream;
		}
		#endregion

		#region Implementation of IBaseXmlWriter
		/// <summary>
		/// Converts the instance of the <see cref="EventData"/> to a XML string.
		/// </summary>
		/// <returns>
		/// A formated XML string.
		/// </returns>
		public string ToXML()
		{
			return XmlHelper.ToXML(this, 0u, false);
		}

		/// <summary>
		/// Converts the instance of the <see cref="EventData"/> to a XML string.
		/// </summary>
		/// <returns>
		/// A formated XML string.
		/// </returns>
		public string ToXML(uint puiTabIndent)
		{
			return XmlHelper.ToXML(this, puiTabIndent, false);
		}

		public string ToXMLHeader()
		{
			return XmlHelper.ToXMLHeader((object)this);
		}

		public string ToXMLFooter()
		{
			return XmlHelper.ToXMLFooter((object)this);
		}

		/// <summary>
		/// Writes the instance of the <see cref="EventData"/> as XML.
		/// </summary>
		/// <param name="poWrite">The Xml Writer to be used.</param>
		/// <param name="puiTabIndent">The number of tabs to intent in front of item.</param>
		public void ToXML(XmlTextWriter poWrite, uint puiTabIndent)
		{
			string strIndent = XmlHelper.Indent(puiTabIndent);

			// We don't have the "Type" element in the EventData xml
			poWrite.WriteElementString("PayloadHigh",	PayloadHigh.ToString());	poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
			poWrite.WriteElementString("PayloadLow",	PayloadLow.ToString());		poWrite.WriteWhitespace("\r\n" + strIndent);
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
	}
}
