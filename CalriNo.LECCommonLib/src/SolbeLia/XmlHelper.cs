using System.Xml;
using System.IO;
using CalriNo.LECCommonLib;

namespace CalriNo.SolbeLia
{
    /// <summary>
    /// Turns IBaseXmlWriter objects into XML text held in memory.
    /// </summary>
    public class XmlHelper
    {
        public XmlHelper() { }

        /// <summary>Create an XML string based on the object passed.</summary>
        /// <param name="poWriter">Something that implements the XmlWriter.</param>
        /// <param name="puiTabIndent">Number of tabs to indent each line of text.</param>
        /// <param name="bFragment">Determines if this is a full XML document or just a portion of one.</param>
        public static string ToXML(object poWriter, uint puiTabIndent, bool bFragment)
        {
            // An object that does not implement IBaseXmlWriter yields an empty string, not an
            // exception.
            IBaseXmlWriter Writer = poWriter as IBaseXmlWriter;

            if (Writer == null)
                return string.Empty;

            StringWriter   stringWriter  = new StringWriter();
            XmlTextWriter XmlWriter = new XmlTextWriter(stringWriter);

            if (!bFragment)
                Writer.ToXMLHeader(XmlWriter);

            Writer.ToXML(XmlWriter, puiTabIndent);

            if (!bFragment)
                Writer.ToXMLFooter(XmlWriter);

            // Closing flushes the XmlTextWriter into stringWriter. Reading before this could miss
            // buffered text.
            XmlWriter.Close();
            stringWriter.Close();

            // A StringWriter's text stays readable after Close.
            return stringWriter.ToString();
        }

        /// <summary>Create an XML string based on the object passed.</summary>
        /// <param name="poWriter">Something that implements the XmlWriter.</param>
        public static string ToXMLHeader(object poWriter)
        {
            IBaseXmlWriter Writer = poWriter as IBaseXmlWriter;

            if (Writer == null)
                return string.Empty;

            StringWriter stringWriter = new StringWriter();
            XmlTextWriter XmlWriter = new XmlTextWriter(stringWriter);

            Writer.ToXMLHeader(XmlWriter);

            XmlWriter.Close();
            stringWriter.Close();

            return stringWriter.ToString();
        }

        /// <summary>Create an XML string based on the object passed.</summary>
        /// <param name="poWriter">Something that implements the XmlWriter.</param>
        public static string ToXMLFooter(object poWriter)
        {
            IBaseXmlWriter Writer = poWriter as IBaseXmlWriter;

            if (Writer == null)
                return string.Empty;

            StringWriter stringWriter = new StringWriter();
            XmlTextWriter XmlWriter = new XmlTextWriter(stringWriter);

            Writer.ToXMLFooter(XmlWriter);

            XmlWriter.Close();
            stringWriter.Close();

            return stringWriter.ToString();
        }

        /// <summary>
        /// Writes the declaration and opens a root "Data" element carrying type and rev, leaving it
        /// open. Pair it with ToXMLFooter. Over a StringWriter the declaration states utf-16.
        /// </summary>
        public static void ToXMLHeader(XmlTextWriter poWrite, string strObjectType, string strRevision)
        {
            poWrite.WriteStartDocument();
            poWrite.WriteWhitespace("\r\n");
            poWrite.WriteStartElement("Data");
            poWrite.WriteAttributeString("type", strObjectType);
            poWrite.WriteAttributeString("rev", strRevision);
        }

        public static void ToXMLFooter(XmlTextWriter poWrite)
        {
            // Closes the Data root. WriteEndDocument also closes any elements still open.
            poWrite.WriteEndElement();
            poWrite.WriteEndDocument();
        }

        /// <summary>
        /// 3 gives "\t\t\t", and 0 gives an empty string.
        /// </summary>
        public static string Indent(uint puiTabIndent)
        {
            string strIndent = "";

            for (uint i = 0; i < puiTabIndent; i++ )
            {
                strIndent += "\t";
            }

            return strIndent;
        }
    }
}
