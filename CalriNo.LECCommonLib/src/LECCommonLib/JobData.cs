using System;
using System.Xml;

namespace CalriNo.LECCommonLib
{
    /// <summary>
    /// This class is the data opcode class for the Job command.
    /// </summary>
    public class JobData : JobReader, IBaseXmlWriter, IByteData
    {
        /// <summary>
        /// Construct a JobData object.
        /// </summary>
        public JobData()
        {
        }

        /// <summary>
        /// Construct a JobData object.
        /// </summary>
        /// <param name="pbPacketStream">Byte array used to hold packet</param>
        public JobData(byte[] pbPacketStream)
        {
            // A null array throws here. An empty array returns early and leaves JobContent null,
            // so ToBytes then returns null as well.
            int iCount = pbPacketStream.Length;
            if(iCount == 0)
            {
                return;
            }

            int iIndex = 0;
            // Copies the packet, so later changes to the caller's array do not reach JobContent.
            JobContent = new byte[iCount];
            Array.Copy(pbPacketStream, iIndex, JobContent, 0, iCount);
            iIndex += +iCount;
        }

        /// <summary>
        /// Converts the object into a byte array.
        /// </summary>
        /// <returns>Byte array of the JobData packet.</returns>
        public byte[] ToBytes()
        {
            // Returns null rather than an empty array for missing or empty content, so callers
            // must check for null before sending.
            if(JobContent == null || JobContent.Length == 0)
            {
                return null;
            }

            // Returns a fresh copy, so the caller may change the result without touching
            // JobContent.
            byte[] pbyteCurPacket = new byte[JobContent.Length];

            int iIndex = 0;
            Array.Copy(JobContent, 0, pbyteCurPacket, iIndex, JobContent.Length);
            iIndex += JobContent.Length;
            return pbyteCurPacket;
        }

        /// <summary>
        /// Converts the object into an XML string.
        /// </summary>
        /// <returns>String XML for this object.</returns>
        public string ToXML()
        {
            return XmlHelper.ToXML(this, 0, false);
        }

        /// <summary>
        /// Converts the object into an XML string.
        /// </summary>
        /// <param name="puiTabIndent">Number of tabs to indent this XML section.</param>
        /// <returns>String XML for this object.</returns>
        public string ToXML(uint puiTabIndent)
        {
            return XmlHelper.ToXML(this, puiTabIndent, false);
        }

        /// <summary>
        /// Converts the object to <configuration> XML string.
        /// </summary>
        /// <returns>String XML for this object.</returns>
        public string ToXMLHeader()
        {
            return XmlHelper.ToXMLHeader((object)this);
        }

        /// <summary>
        /// Returns < /configuration> XML.
        /// </summary>
        /// <returns>String XML for this object.</returns>
        public string ToXMLFooter()
        {
            return XmlHelper.ToXMLFooter((object)this);
        }

        /// <summary>
        /// Adds the xml for this object to the passed xml text writer.
        /// </summary>
        /// <param name="poWrite">XML text writer to write XML to.</param>
        /// <param name="puiTabIndent">Number of tabs to indent this section of XML.</param>
        public void ToXML(XmlTextWriter poWrite, uint puiTabIndent)
        {
        }

        /// <summary>
        /// Adds the xml heading for this element to the given xml text writer.
        /// </summary>
        /// <param name="poWrite">XML text writer to write XML to.</param>
        public void ToXMLHeader(XmlTextWriter poWrite)
        {
            XmlHelper.ToXMLHeader(poWrite, Type, Version);
        }

        /// <summary>
        /// Adds the xml closing element for this element on the given xml text writer.
        /// </summary>
        /// <param name="poWrite">XML text writer to write XML to.</param>
        public void ToXMLFooter(XmlTextWriter poWrite)
        {
            XmlHelper.ToXMLFooter(poWrite);
        }
    }
}
