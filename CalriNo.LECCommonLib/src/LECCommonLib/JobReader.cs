using System;
using System.IO;

namespace CalriNo.LECCommonLib
{
    /// <summary>
    /// This class is the reader opcode class for the Job command.
    /// </summary>
    public class JobReader : BaseConfig, IBaseXmlReader
    {
        /// <summary>
        /// Opcode for job
        /// </summary>
        public const uint Opcode = 4;

        /// <summary>
        /// Holds a job as one opaque byte block, and JobData adds the conversions. The Type and
        /// Version below go into the XML header.
        /// </summary>
        private static readonly string m_strDisplayName = "Job";

        /// <summary>
        /// Null until it is set or a non-empty packet is parsed. Its contents are not interpreted
        /// here.
        /// </summary>
        public byte[] JobContent;
        //file configuration
        private string m_strDefaultFileName = "";
        private string m_strType = "JobData";
        private string m_strVersion = "1.0";

        /// <summary>
        /// Construct a JobReader object.
        /// </summary>
        public JobReader()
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
        /// Parses a packet using the given XML stream.
        /// </summary>
        /// <param name="poData"></param>
        public void FromXML(StreamReader poData)
        {
        }

        /// <summary>
        /// Parses the packet using the given XML string.
        /// </summary>
        /// <param name="pstrData"></param>
        public void FromXML(String pstrData)
        {
        }

    }
}
