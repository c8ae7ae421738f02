using System;
using System.Xml.Serialization;
using System.IO;
using System.Xml;

namespace CalriNo.LECCommonLib
{
    /// <summary>
    /// Contains our update correction information used during the marking of an atupload :-)
    /// </summary>
    [XmlRoot("UpdateCorrInfo")]
    public class AtUpdateCorrInfo : IBaseXmlReader
    {
        /// <summary>
        /// Determines where to apply the correction.
        /// </summary>
        private Int32 m_eApplyTransforms = 7;
        /// <summary>
        /// Determines which file to use from the correction.
        /// </summary>
        private TableType m_eApplyTable = TableType.Correction1 | TableType.Correction2 | TableType.Correction3 | TableType.Correction4;

        /// <summary>
        /// Default contrstructor.
        /// </summary>
        public AtUpdateCorrInfo(){}
        /// <summary>
        /// Determines where to apply the correction.
        /// </summary>
        public Int32 ApplyTransforms
        {
            // Defaults to 7 unless the XML supplies an ApplyTransforms value.
            get { return m_eApplyTransforms; }
            set { m_eApplyTransforms = value; }
        }
        /// <summary>
        /// Determines which correction table to apply.
        /// </summary>
        public TableType ApplyTable
        {
            // Defaults to the bitwise OR of all four tables. A value read from XML is always a
            // single table, so a combined value can only be set in code.
            get { return m_eApplyTable; }
            set { m_eApplyTable = value;}
        }

        /// <summary>
        /// Returns the type enum.
        /// </summary>
        public String Type
        {
            get { return null; }
        }
        /// <summary>
        /// Converts a string to the appropriate TableType enum value.
        /// </summary>
        protected TableType ConvertTableType(String pstrValue)
        {
            // Matches exactly and is case-sensitive. Any other text, an empty one included, yields
            // Correction1.
            switch (pstrValue)
            {
                case "Correction1":
                    return TableType.Correction1;
                case "Correction2":
                    return TableType.Correction2;
                case "Correction3":
                    return TableType.Correction3;
                case "Correction4":
                    return TableType.Correction4;
                default:
                    return TableType.Correction1;
            }
        }

        /// <summary>
        /// Parses a packet using the given XML string.
        /// </summary>
        /// <param name="pstrData">XML string to parse.</param>
        public void FromXML(String pstrData)
        {
            // An empty string returns at once and keeps the current values, and a null string
            // throws.
            if (pstrData.Length == 0)
            {
                return;
            }
            StringReader oStrRead = new StringReader(pstrData);
            XmlTextReader strmRead = new XmlTextReader(oStrRead);
            // Stops the reader from fetching external DTDs or entities named in the input.
            strmRead.XmlResolver = null;

            FromXML(strmRead);

            strmRead.Close();
            oStrRead.Close();
        }
        /// <summary>
        /// Parses a packet using the given XML stream.
        /// </summary>
        /// <param name="poData">XML stream to parse.</param>
        void IBaseXmlReader.FromXML(StreamReader poData)
        {
            // Reachable only through IBaseXmlReader.
            XmlTextReader strmRead = new XmlTextReader(poData);
            strmRead.XmlResolver = null;

            FromXML(strmRead);

            strmRead.Close();
            return;
        }
        /// <summary>
        /// Parses a packet using the given XML stream.
        /// </summary>
        /// <param name="pxmlRead">XML stream to parse.</param>
        public void FromXML(XmlTextReader pxmlRead)
        {
            while (true)
            {
                // Every element is examined at any depth, so an ApplyTransforms or ApplyTable
                // element is taken wherever it appears. The loop ends only when the reader runs
                // out of input.
                if (pxmlRead.NodeType != XmlNodeType.Element)
                {
                    if (false == pxmlRead.Read())
                    {
                        break;
                    }
                    continue;
                }
                switch (pxmlRead.Name)
                {
                    case "ApplyTransforms":
                        // Moves to the element's content. An empty element gives no Text node and
                        // the value stays as it was, and non-numeric text throws FormatException.
                        pxmlRead.Read();
                        if (pxmlRead.NodeType == XmlNodeType.Text)
                        {
                            ApplyTransforms = Convert.ToInt32(pxmlRead.Value);
                        }
                        break;
                    case "ApplyTable":
                        pxmlRead.Read();
                        if (pxmlRead.NodeType == XmlNodeType.Text)
                        {
                            ApplyTable = ConvertTableType(pxmlRead.Value);
                        }
                        break;
                    default:
                        //end of our section, just exit
                        pxmlRead.Read();
                        break;
                }
            }
        }
    }
}
