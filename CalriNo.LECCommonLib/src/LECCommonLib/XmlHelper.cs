/*
 * Turns any object that implements IBaseXmlWriter into an XML string by running it against an
 * XmlTextWriter that writes into a StringWriter. A full save wraps the object's body between its
 * header and footer, while a fragment has only the body. Objects that don't implement the
 * interface, including null, give an empty string. The shared header and footer helpers open and
 * then close a single Data element with type and rev attributes, so they must be called as a pair
 * on one writer.
 */
using System;
using System.Xml;
using System.IO;

namespace CalriNo.LECCommonLib
{
	public class XmlHelper
	{
		static public string ToXML(object poWriter, UInt32 puiTabIndent, bool bFragment)
		{
            IBaseXmlWriter oWriter = poWriter as IBaseXmlWriter;

			if (oWriter == null)
			{
				return string.Empty;
			}

            StringWriter strOut = new StringWriter();
			XmlTextWriter otmpWrite = new XmlTextWriter(strOut);

			// Is this a fragment or a full save buffer
			if (!bFragment)
			{
				oWriter.ToXMLHeader(otmpWrite);
			}
			oWriter.ToXML(otmpWrite, puiTabIndent);
			if (!bFragment)
			{
				oWriter.ToXMLFooter(otmpWrite);
			}

			// Closing the XmlTextWriter first flushes its buffered output into strOut, so text
			// written above is in place before ToString reads it.
			otmpWrite.Close();
			strOut.Close();

			return strOut.ToString();
        }

        static public string ToXMLHeader(object poWriter)
        {
            IBaseXmlWriter oWriter = poWriter as IBaseXmlWriter;

            if (oWriter == null)
            {
                return string.Empty;
            }

            StringWriter strOut = new StringWriter();
            XmlTextWriter otmpWrite = new XmlTextWriter(strOut);

            oWriter.ToXMLHeader(otmpWrite);
            
            otmpWrite.Close();
            strOut.Close();

            return strOut.ToString();
        }

        static public string ToXMLFooter(object poWriter)
        {
            IBaseXmlWriter oWriter = poWriter as IBaseXmlWriter;

            if (oWriter == null)
            {
                return string.Empty;
            }

            StringWriter strOut = new StringWriter();
            XmlTextWriter otmpWrite = new XmlTextWriter(strOut);

            oWriter.ToXMLFooter(otmpWrite);

            otmpWrite.Close();
            strOut.Close();

            return strOut.ToString();
        }

        static public void ToXMLHeader(XmlTextWriter poWrite, string strObjectType, string strRevision)
        {
            poWrite.WriteStartDocument();
            poWrite.WriteWhitespace("\r\n");
            poWrite.WriteStartElement("Data");
            poWrite.WriteAttributeString("type", strObjectType);
            poWrite.WriteAttributeString("rev", strRevision);
        }

        /// <summary>
        /// WriteEndElement closes the Data element opened by ToXMLHeader, so an element must still
        /// be open on this same writer.
        /// </summary>
        static public void ToXMLFooter(XmlTextWriter poWrite)
        {
            poWrite.WriteEndElement();
            poWrite.WriteEndDocument();
        }

        /// <summary>
        /// Appends one tab per level, so 3 gives three tabs and 0 gives an empty string.
        /// </summary>
        static public string Indent(UInt32 puiTabIndent)
        {
            string strIndent = "";
            for (UInt32 i = 0; i < puiTabIndent; i++)
            {
                strIndent += "\t";
            }
            return strIndent;
        }
	}
}
