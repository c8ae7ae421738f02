using System;
using System.IO;
using System.Xml;

namespace CalriNo.LECCommonLib
{
    /// <summary>
    /// This class represents the Priority Opcode.
    /// </summary>
    public class PriorityConfigReader : BaseConfig, IBaseXmlReader
    {
        /// <summary>
        /// Opcode for Priority Scheduling
        /// </summary>
        public const uint Opcode = 10;

        private static readonly string m_strDisplayName = "Priority Information";

        private string m_strDefaultFileName = "";
        private string m_strType = "PriorityConfigData";
        private string m_strVersion = "1.0";

        /// <summary>
        /// These defaults are kept when the XML omits Port or LogFile.
        /// </summary>
        private int m_iPort = 12201;
        private string m_strLogFile = "PriorityThread.txt";

        /// <summary>
        /// Construct a PriorityConfigReader object.
        /// </summary>
        public PriorityConfigReader()
        { 
        }
        /// <summary>
        /// Gets the file name of the passed packet configuration.
        /// </summary>
        public override string DefaultFileName
        {
            get { return m_strDefaultFileName; }
        }

        /// <summary>
        /// Gets the type of the passed packet configuration.
        /// </summary>
        public override string Type
        {
            get { return m_strType; }
        }

        /// <summary>
        /// Gets the version of the passed packet configuration.
        /// </summary>
        public override string Version
        {
            get { return m_strVersion; }
        }

        /// <summary>
        /// Gets the display name of the packet configuration.
        /// </summary>
        public static string DisplayName
        {
            get { return m_strDisplayName; }
        }

        /// <summary>
        /// Gets/sets the port we should use.
        /// </summary>
        public int Port
        {
            get { return m_iPort; }
            set { m_iPort = value; }
        }

        /// <summary>
        /// Gets/sets the logfile we should use.
        /// </summary>
        public string LogFile
        {
            get { return m_strLogFile; }
            set { m_strLogFile = value; }
        }

        /// <summary>
        /// Parses a packet using the given XML stream.
        /// </summary>
        /// <param name="poData">XML stream to parse.</param>
        public void FromXML(StreamReader poData)
        {
            XmlTextReader strmRead = new XmlTextReader(poData);
            strmRead.XmlResolver = null;

            FromXML(strmRead);

            strmRead.Close();
            return;
        }
        /// <summary>
        /// Parses a packet using the given XML string.
        /// </summary>
        /// <param name="pstrData">XML string to parse.</param>
        public void FromXML(String pstrData)
        {
            // Empty input keeps the current values, and null throws.
            if (pstrData.Length == 0)
            {
                return;
            }
            StringReader oStrRead = new StringReader(pstrData);
            XmlTextReader strmRead = new XmlTextReader(oStrRead);
            strmRead.XmlResolver = null;

            FromXML(strmRead);

            strmRead.Close();
            oStrRead.Close();
        }
        /// <summary>
        /// Parses the packet using the given XmlTextReader
        /// </summary>
        /// <param name="pxmlRead"></param>
        public void FromXML(XmlTextReader pxmlRead)
        {
            // Only content inside the PriorityChannel element is applied, so Port or LogFile
            // elements elsewhere are ignored.
            bool bIsValid = false;
            while (true)
            {
                // Until PriorityChannel has been seen, every node is skipped here, elements
                // included.
                if (pxmlRead.NodeType != XmlNodeType.Element || bIsValid == false)
                {
                    //Check if we reached the PriorityChannel element, the above IF and the below IF use the same element.
                    if(pxmlRead.NodeType == XmlNodeType.Element && pxmlRead.Name.CompareTo("PriorityChannel")==0)
                    {
                        bIsValid = true;
                        // Step past the start tag so the next pass sees the first child.
                        if (false == pxmlRead.Read())
                        {
                            return;
                        }
                        continue;
                    }
                    // Stops at the end of PriorityChannel and leaves the reader on that end tag.
                    // Later content in the same input is not read, so a caller can go on reading
                    // from this point.
                    if(pxmlRead.NodeType == XmlNodeType.EndElement && pxmlRead.Name.CompareTo("PriorityChannel")==0)
                    {
                        return;
                    }
                    if (false == pxmlRead.Read())
                    {
                        break;
                    }
                    continue;
                }
                switch (pxmlRead.Name)
                {
                    case "Port":
                        // An empty Port element keeps the earlier value, and non-numeric text
                        // throws FormatException.
                        pxmlRead.Read();
                        if (pxmlRead.NodeType == XmlNodeType.Text)
                        {
                            Port = Convert.ToInt32(pxmlRead.Value);
                        }
                        break;
                    case "LogFile":
                        // Unlike Port, an empty LogFile element clears the value to an empty
                        // string.
                        pxmlRead.Read();
                        if (pxmlRead.NodeType == XmlNodeType.Text)
                        {
                            LogFile = (pxmlRead.Value);
                        }
                        else
                        {
                            LogFile = "";
                        }
                        break;                                        
                    // Other elements are stepped over, but their children are still examined.
                    default:
                        //end of our section, just exit
                        pxmlRead.Read();
                        break;
                }
            }
        }

    }
}
