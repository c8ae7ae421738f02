using System;
using System.Xml;
using CalriNo.SolbeLia;

namespace CalriNo.LECCommonLib
{
    /// <summary>
    /// This class is the data opcode class for the StatInfo command.
    /// </summary>
    public class StatInfoData : StatInfoReader, IBaseXmlWriter, IByteData
    {
        /// <summary>
        /// Construct a StatInfoData object.
        /// </summary>
        public StatInfoData()
        {
        }

        /// <summary>
        /// Construct a StatInfoData object.
        /// </summary>
        /// <param name="pbPacketStream">Byte array used to hold packet</param>
        public StatInfoData(byte[] pbPacketStream)
        {
            // Layout for stream version 2: a 20-byte ASCII header, then XPosAck 20, YPosAck 21,
            // XPos 22, YPos 24, XActPos 26, YActPos 28, XTemp 30, YTemp 31, controller temperature
            // 32, X status 34, Y status 35, Interlock 36, DIO 38 (4 bytes), JobMarker 42 and SPI
            // DIO 44, 48 bytes in all. With version 1 the DIO takes 2 bytes and the packet is 46
            // bytes. Multi-byte values use BitConverter's machine byte order.
            int iIndex = 0;
            int iVarCounterLen = 0;
            int count = ArrayEx.ValueLength(pbPacketStream, iIndex, 20, System.Text.ASCIIEncoding.ASCII);
            m_byteStreamVersion = new byte[count];
            Array.Copy(pbPacketStream, iIndex, m_byteStreamVersion, 0, count);
            string strVersion = (StreamVersion.TrimEnd('\0'));
            // Without the "StreamVersion=" text, reading starts at offset 0 with no header and
            // iVarCounterLen stays 0, so neither DIO branch below runs.
            if (strVersion.IndexOf("StreamVersion=") > -1)
            {
                // Takes the digits after '=', so "StreamVersion=2" gives 2. Non-numeric text
                // throws FormatException.
                iVarCounterLen = Convert.ToInt32(strVersion.Substring(strVersion.IndexOf('=') + 1, strVersion.Length - (strVersion.IndexOf('=') + 1)));
                // The header is a fixed 20 bytes whatever the length of its text, so the fields
                // always start at offset 20.
                iIndex += 20;//we already know how long, from above count;
            }
            XPositionAck = BitConverter.ToBoolean(pbPacketStream, iIndex);
            iIndex += 1;
            YPositionAck = BitConverter.ToBoolean(pbPacketStream, iIndex);
            iIndex += 1;
            XPosition = BitConverter.ToInt16(pbPacketStream, iIndex);
            iIndex += 2;
            YPosition = BitConverter.ToInt16(pbPacketStream, iIndex);
            iIndex += 2;
            XActualPosition = BitConverter.ToInt16(pbPacketStream, iIndex);
            iIndex += 2;
            YActualPosition = BitConverter.ToInt16(pbPacketStream, iIndex);
            iIndex += 2;
            XTemperatureStatus = BitConverter.ToBoolean(pbPacketStream, iIndex);
            iIndex += 1;
            YTemperatureStatus = BitConverter.ToBoolean(pbPacketStream, iIndex);
            iIndex += 1;
            ControllerTemperatureStatus = BitConverter.ToInt16(pbPacketStream, iIndex);
            iIndex += 2;
            XPowerStatus = pbPacketStream[iIndex];
            iIndex += 1; ;
            YPowerStatus = pbPacketStream[iIndex];
            iIndex += 1;
            Interlock = BitConverter.ToUInt16(pbPacketStream, iIndex);
            iIndex += 2;
            // The DIO width is the only part of the layout that depends on the stream version: 1
            // reads 2 bytes and 2 reads 4.
            if (iVarCounterLen == 1)
            {
                CurrentDIO = BitConverter.ToUInt16(pbPacketStream, iIndex);
                iIndex += 2;
            }
            else if(iVarCounterLen == 2)
            {
                CurrentDIO = BitConverter.ToUInt32(pbPacketStream, iIndex);
                iIndex += 4;
            }
            JobMarker = BitConverter.ToUInt16(pbPacketStream, iIndex);
            iIndex += 2;
            CurrentSPIDIO = BitConverter.ToUInt32(pbPacketStream, iIndex);
            iIndex += 4;
        }

        /// <summary>
        /// Converts the object into a byte array.
        /// </summary>
        /// <returns>Byte array of the StatInfoData packet.</returns>
        public byte[] ToBytes()
        {
            // Always writes the DIO as 4 bytes, which is the version-2 layout, so the header
            // written below always names version 2 for the constructor to parse these bytes
            // back.
            byte[] pbyteXPosAck = BitConverter.GetBytes(XPositionAck);
            byte[] pbyteYPosAck = BitConverter.GetBytes(YPositionAck);
            byte[] pbyteXPos = BitConverter.GetBytes(XPosition);
            byte[] pbyteYPos = BitConverter.GetBytes(YPosition);
            byte[] pbyteXActPos = BitConverter.GetBytes(XActualPosition);
            byte[] pbyteXActPos2 = BitConverter.GetBytes(YActualPosition);
            byte[] pbyteXTemp = BitConverter.GetBytes(XTemperatureStatus);
            byte[] pbyteYTemp = BitConverter.GetBytes(YTemperatureStatus);
            byte[] pbyteContrTemp = BitConverter.GetBytes(ControllerTemperatureStatus);
            byte pbyteStatusX = XPowerStatus;
            byte pbyteStatusY = YPowerStatus;
            byte[] pbyteInterlock = BitConverter.GetBytes(Interlock);
            byte[] pbyteDIO = BitConverter.GetBytes(CurrentDIO);
            byte[] pbyteJobMarker = BitConverter.GetBytes(this.JobMarker);
            byte[] pbyteSPIDIO = BitConverter.GetBytes(CurrentSPIDIO);
            // 20 header bytes plus 1+1+2+2+2+2+1+1+2+1+1+2+4+2+4 = 28, so 48 bytes. Header bytes
            // not covered by the version text stay zero and act as padding.
            byte[] pbyteCurPacket = new byte[20 + pbyteXPosAck.Length + pbyteYPosAck.Length + pbyteXPos.Length + pbyteYPos.Length +
                pbyteXActPos.Length + pbyteXActPos2.Length + pbyteXTemp.Length + pbyteYTemp.Length + pbyteContrTemp.Length +
                +1 + 1 + pbyteInterlock.Length + pbyteDIO.Length + pbyteJobMarker.Length + pbyteSPIDIO.Length];

            int iIndex = 0;
            byte[] pbyteHeader = System.Text.Encoding.ASCII.GetBytes("StreamVersion=2");
            Array.Copy(pbyteHeader, 0, pbyteCurPacket, iIndex, pbyteHeader.Length);
            // Advance by the fixed header size, not by the version text length, so the field
            // offsets match what the constructor expects.
            iIndex += 20;
            Array.Copy(pbyteXPosAck, 0, pbyteCurPacket, iIndex, pbyteXPosAck.Length);
            iIndex += pbyteXPosAck.Length;
            Array.Copy(pbyteYPosAck, 0, pbyteCurPacket, iIndex, pbyteYPosAck.Length);
            iIndex += pbyteYPosAck.Length;
            Array.Copy(pbyteXPos, 0, pbyteCurPacket, iIndex, pbyteXPos.Length);
            iIndex += pbyteXPos.Length;
            Array.Copy(pbyteYPos, 0, pbyteCurPacket, iIndex, pbyteYPos.Length);
            iIndex += pbyteYPos.Length;
            Array.Copy(pbyteXActPos, 0, pbyteCurPacket, iIndex, pbyteXActPos.Length);
            iIndex += pbyteXActPos.Length;
            Array.Copy(pbyteXActPos2, 0, pbyteCurPacket, iIndex, pbyteXActPos2.Length);
            iIndex += pbyteXActPos2.Length;
            Array.Copy(pbyteXTemp, 0, pbyteCurPacket, iIndex, pbyteXTemp.Length);
            iIndex += pbyteXTemp.Length;
            Array.Copy(pbyteYTemp, 0, pbyteCurPacket, iIndex, pbyteYTemp.Length);
            iIndex += pbyteYTemp.Length;
            Array.Copy(pbyteContrTemp, 0, pbyteCurPacket, iIndex, pbyteContrTemp.Length);
            iIndex += pbyteContrTemp.Length;
            pbyteCurPacket[iIndex] = pbyteStatusX;
            iIndex += 1;
            pbyteCurPacket[iIndex] = pbyteStatusY;
            iIndex += 1;
            Array.Copy(pbyteInterlock, 0, pbyteCurPacket, iIndex, pbyteInterlock.Length);
            iIndex += pbyteInterlock.Length;
            Array.Copy(pbyteDIO, 0, pbyteCurPacket, iIndex, pbyteDIO.Length);
            iIndex += pbyteDIO.Length;
            Array.Copy(pbyteJobMarker, 0, pbyteCurPacket, iIndex, pbyteJobMarker.Length);
            iIndex += pbyteJobMarker.Length;
            Array.Copy(pbyteSPIDIO, 0, pbyteCurPacket, iIndex, pbyteSPIDIO.Length);
            iIndex += pbyteSPIDIO.Length;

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
            string strIndent = XmlHelper.Indent(puiTabIndent);
            // The element names and their order define the XML layout. Each element is followed by
            // a newline and an indent one tab deeper than puiTabIndent.
            poWrite.WriteElementString("XPosAck", this.XPositionAck.ToString());
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString("YPosAck", this.YPositionAck.ToString());
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString("XPos", this.XPosition.ToString());
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString("YPos", this.YPosition.ToString());
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString("XActPos", this.XActualPosition.ToString());
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString("YActPos", this.YActualPosition.ToString());
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString("XTemp", this.XTemperatureStatus.ToString());
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString("YTemp", this.YTemperatureStatus.ToString());
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString("ContrlTemp", this.ControllerTemperatureStatus.ToString());
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            // Status, Interlock and CurrentDIO are written in hex with a 0x prefix, e.g. 10
            // becomes 0xA. CurrentSPIDIO below is written in decimal.
            poWrite.WriteElementString("XStatus", "0x" + this.XPowerStatus.ToString("X"));
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString("YStatus", "0x" + this.YPowerStatus.ToString("X"));
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            // Power is reported as true for any non-zero status byte.
            poWrite.WriteElementString("XPower", ((this.XPowerStatus == 0) == false).ToString());
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString("YPower", ((this.YPowerStatus == 0) == false).ToString());
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString("Interlock", "0x" + this.Interlock.ToString("X"));
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString("CurrentDIO", "0x" + this.CurrentDIO.ToString("X"));
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString("JobMarker", this.JobMarker.ToString());
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString("CurrentSPIDIO", this.CurrentSPIDIO.ToString());
            // The last separator has no extra tab, so whatever is written next starts at this
            // section's own indent.
            poWrite.WriteWhitespace("\r\n" + strIndent);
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
