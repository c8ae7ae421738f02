using System;
using System.Text;
using System.IO;

namespace CalriNo.LECCommonLib
{
    /// <summary>
    /// This class is the reader opcode class for the StatInfo command.
    /// </summary>
    public class StatInfoReader : BaseConfig, IBaseXmlReader
    {
        /// <summary>
        /// Holds the fields of one status reading. StatInfoData adds the byte and XML conversions,
        /// and its packet order follows the field order here.
        /// </summary>
        private static readonly string m_strDisplayName = "Status Information";

        /// <summary>
        /// Each Ack and temperature flag travels as one byte in the packet, and any non-zero byte
        /// reads as true.
        /// </summary>
        private bool m_bXPositionAck;
        private bool m_bYPositionAck;
        private short m_sXPosition;
        private short m_sYPosition;
        private short m_sXActualPosition;
        private short m_sYActualPosition;
        private bool m_bXTemperatureStatus;
        private bool m_bYTemperatureStatus;
        private short m_sControllerTemperatureStatus;
        /// <summary>
        /// Kept as the raw status byte. The XML output shows it in hex and reports power as true
        /// whenever it is non-zero.
        /// </summary>
        private byte m_bXPowerStatus;
        private byte m_bYPowerStatus;
        private ushort m_usInterlock;
        /// <summary>
        /// Held as 32 bits so it can take both the 16-bit form read for stream version 1 and the
        /// 32-bit form read for stream version 2.
        /// </summary>
        private uint m_usCurrentDIO;
        private ushort m_usJobMarker;
        private uint m_usCurrentSPIDIO;

        //file configuration
        private string m_strDefaultFileName = "";
        /// <summary>
        /// Type and Version are passed to the XML header writer, so changing them changes the
        /// header of every document written.
        /// </summary>
        private string m_strType = "StatInfoData";
        private string m_strVersion = "1.1";
        /// <summary>
        /// contains our stream version
        /// </summary>
        protected byte[] m_byteStreamVersion = new ASCIIEncoding().GetBytes("StreamVersion=2");

        /// <summary>
        /// Construct a StatInfoReader object.
        /// </summary>
        public StatInfoReader()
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
        /// Gets the stream version of the packet configuration.
        /// </summary>
        public string StreamVersion
        {
            // Decodes every byte held, so a header copied from a packet keeps any trailing zero
            // bytes; the parser trims '\0' before looking at it. The default "StreamVersion=2" is
            // 15 bytes, which ToBytes pads with zeros to the fixed 20-byte header, and it selects
            // the 4-byte DIO layout.
            get { return Encoding.ASCII.GetString(m_byteStreamVersion, 0, m_byteStreamVersion.Length); }
            // The value must fit in 20 ASCII bytes. The number after '=' decides which DIO width a
            // reader of the written bytes expects.
            set { m_byteStreamVersion = new ASCIIEncoding().GetBytes(value); }
        }

        /// <summary>
        /// Gets/sets if the X position has been received.
        /// </summary>
        public bool XPositionAck
        {
            get { return m_bXPositionAck; }
            set { m_bXPositionAck = value; }
        }

        /// <summary>
        /// Gets/sets if the Y position has been received.
        /// </summary>
        public bool YPositionAck
        {
            get { return m_bYPositionAck; }
            set { m_bYPositionAck = value; }
        }

        /// <summary>
        /// Gets/sets the last X position that was sent.
        /// </summary>
        public short XPosition
        {
            get { return m_sXPosition; }
            set { m_sXPosition = value; }
        }

        /// <summary>
        /// Gets/sets the last Y position that was sent.
        /// </summary>
        public short YPosition
        {
            get { return m_sYPosition; }
            set { m_sYPosition = value; }
        }

        /// <summary>
        /// Gets/sets the X position marker.
        /// </summary>
        public short XActualPosition
        {
            get { return m_sXActualPosition; }
            set { m_sXActualPosition = value; }
        }

        /// <summary>
        /// Gets/sets the Y position marker.
        /// </summary>
        public short YActualPosition
        {
            get { return m_sYActualPosition; }
            set { m_sYActualPosition = value; }
        }

        /// <summary>
        /// Gets/sets if the X axis is in temperature warning.
        /// </summary>
        public bool XTemperatureStatus
        {
            get { return m_bXTemperatureStatus; }
            set { m_bXTemperatureStatus = value; }
        }

        /// <summary>
        /// Gets/sets if the Y axis is in temperature warning.
        /// </summary>
        public bool YTemperatureStatus
        {
            get { return m_bYTemperatureStatus; }
            set { m_bYTemperatureStatus = value; }
        }

        /// <summary>
        /// Gets/sets the temperature warning status of the controller.
        /// </summary>
        public short ControllerTemperatureStatus
        {
            get { return m_sControllerTemperatureStatus; }
            set { m_sControllerTemperatureStatus = value; }
        }

        /// <summary>
        /// Gets/sets if the X axis has an error.
        /// </summary>
        public byte XPowerStatus
        {
            get { return m_bXPowerStatus; }
            set { m_bXPowerStatus = value; }
        }

        /// <summary>
        /// Gets/sets if the Y axis has an error.
        /// </summary>
        public byte YPowerStatus
        {
            get { return m_bYPowerStatus; }
            set { m_bYPowerStatus = value; }
        }

        /// <summary>
        /// Gets/sets the interlock status [Fiber interlock, scanhead interlock, Door interlock, etc...]
        /// </summary>
        public ushort Interlock
        {
            get { return m_usInterlock; }
            set { m_usInterlock = value; }
        }

        /// <summary>
        /// Gets/sets the current DIO.
        /// </summary>
        public uint CurrentDIO
        {
            get { return m_usCurrentDIO; }
            set { m_usCurrentDIO = value; }
        }

        /// <summary>
        /// Gets/sets the num of job marker
        /// </summary>
        public ushort JobMarker
        {
            get { return m_usJobMarker; }
            set { m_usJobMarker = value; }
        }

        /// <summary>
        /// Gets/sets to the current SPI DIO.
        /// </summary>
        public uint CurrentSPIDIO
        {
            get { return m_usCurrentSPIDIO; }
            set { m_usCurrentSPIDIO = value; }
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
