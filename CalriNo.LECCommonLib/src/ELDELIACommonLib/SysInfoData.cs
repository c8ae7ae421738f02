/*
 * Holds a device's system information and converts it to and from a fixed-slot binary record and
 * to XML elements. The byte-array constructor walks the record slot by slot. It reads a stream
 * version from the first slot, and that version decides whether the version slot itself, the USB
 * free-space value and the object-extension version are present. ToBytes always writes the full
 * version 2 layout, so a record read at any version is re-encoded in that form. The XML writer
 * emits one element per field in binary-record order, and the string ToXML overloads hand the
 * object to XmlHelper.
 */
using System;
using System.Net;
using System.Xml;
using System.Text;
using CalriNo.LECCommonLib;
using CalriNo.SolbeLia;
using CalriNo.LECDefinitions;
using XmlHelper = CalriNo.LECCommonLib.XmlHelper;

namespace CalriNo.ELDELIACommonLib
{
	/// <summary>
	/// The m_byte fields, m_strServerName and properties such as FriendlyName are not declared
	/// here, so they come from SysInfoReader; this class fills them from a record and writes them
	/// out.
	/// </summary>
	public class SysInfoData : SysInfoReader, IBaseXmlWriter, IByteData
    {
        /// <summary>
        /// <para> Default constructor </para> 
        /// </summary>
		public SysInfoData()
        {
			// Nothing to do here, we are already init in the sysinfo.
		}

        /// <summary>
        /// <para> Creates a new SysInfo object from the given server name. </para>
        /// </summary>
        /// <param name="pstrServerName"></param>
        public SysInfoData(string pstrServerName)
        {
            // Only the server name is set; every other field keeps its inherited initial value.
            m_strServerName = pstrServerName;
		}


		/// <summary>
        /// <para> Create a new SysInfo object from the given packet. </para>
        /// </summary>
        /// <param name="pbPacketStream"></param>
		public SysInfoData(byte[] pbPacketStream)
		{	
			// hold ends up as the stream version number and stays 0 when the first slot lacks the
			// StreamVersion= marker; currentStream holds the lengths of the path, friendly-name
			// and job-name values.
			int StreamPos = 0;
			int hold = 0;
			int currentStream = 0;

			int length = ArrayEx.ValueLength(pbPacketStream, StreamPos, 20, System.Text.Encoding.ASCII);
			m_byteStreamVersion = new byte[length];
			Array.Copy(pbPacketStream, StreamPos, m_byteStreamVersion, 0, length);

			// Example: a slot holding "StreamVersion=2" followed by NUL padding trims to that
			// text, and the digits after '=' parse to hold = 2. Text after '=' that is not an
			// integer makes int.Parse throw FormatException.
			string hold2 = StreamVersion.TrimEnd('\0');
			if(hold2.IndexOf("StreamVersion=") > -1)
			{
				hold = int.Parse( hold2.Substring(hold2.IndexOf('=') + 1, hold2.Length - (hold2.IndexOf('=') + 1)) );
				// StreamPos moves past the version slot only when the marker was found, so a
				// record without it is treated as version 0 and its serial number is read from
				// offset 0.
				StreamPos += 20;
			}


			// Each text slot has a fixed width: the stored array holds only the length that
			// ValueLength reports, but the position always advances by the whole width.
			length = ArrayEx.ValueLength(pbPacketStream, StreamPos, 16, System.Text.Encoding.ASCII);
			m_byteManufactureSerialNumber = new byte[length];
			Array.Copy(pbPacketStream, StreamPos, m_byteManufactureSerialNumber, 0, length);
			StreamPos += 16;

			m_bytePlatformVersion = new byte[12];
			Array.Copy(pbPacketStream, StreamPos, m_bytePlatformVersion, 0, 12);
			StreamPos += 12;

			m_byteApplicationVersion = new byte[12];
			Array.Copy(pbPacketStream, StreamPos, m_byteApplicationVersion, 0, 12);
			StreamPos += 12;

			// Version 2 and above carry a 12-byte object-extension version after the application
			// version; for older records this constructor leaves m_byteObjectExtensionVersion
			// untouched.
			if(hold > 1)
			{
				m_byteObjectExtensionVersion = new byte[12];
				Array.Copy(pbPacketStream, StreamPos, m_byteObjectExtensionVersion, 0, 12);
				StreamPos += 12;
			}

			// Example: FPGA firmware starts at offset 72 in a version 2 record (20+16+12+12+12),
			// at 60 in version 1, and at 40 in version 0, which has no version slot.
			m_byteFPGAFirmwareVersion = new byte[8];
			Array.Copy(pbPacketStream, StreamPos, m_byteFPGAFirmwareVersion, 0, 8);
			StreamPos += 8;

			StateCode = (ConnectionStatus)BitConverter.ToInt32(pbPacketStream, StreamPos);
			StreamPos += 4;

			LastError = (uint)BitConverter.ToInt32(pbPacketStream, StreamPos);
			StreamPos += 4;

			FreeTempStorage = (uint)BitConverter.ToInt32(pbPacketStream, StreamPos);
			StreamPos += 4;

			currentStream = ArrayEx.ValueLength(pbPacketStream, StreamPos, 64);
			m_bytePermStoragePath = new byte[currentStream];
			Array.Copy(pbPacketStream, StreamPos, m_bytePermStoragePath, 0, currentStream);
			StreamPos += 64;

			FreePermStorage = (uint)BitConverter.ToInt32(pbPacketStream, StreamPos);
			StreamPos += 4;

			// The 4-byte USB free-space value is present from version 1 on, so a version 0 record
			// goes straight from FreePermStorage to the MAC slot.
			if(hold > 0)
			{
				FreeUSBStorage = (uint)BitConverter.ToInt32(pbPacketStream, StreamPos);
				StreamPos += 4;
			}

			length = ArrayEx.ValueLength(pbPacketStream, StreamPos, 17, System.Text.Encoding.ASCII);
			m_byteMACAddress = new byte[length];
            Array.Copy(pbPacketStream, StreamPos, m_byteMACAddress, 0, length);
            StreamPos += 17;

			// get the IP and masks from the 4 byte address
            string strHold = "{0}.{1}.{2}.{3}";

			// The mask, like both addresses below, is read as four IPv4 octets while StreamPos
			// skips the full BaseConfig.iIPLength slot.
			strHold = String.Format(strHold, Convert.ToInt32(pbPacketStream[StreamPos]), Convert.ToInt32(pbPacketStream[StreamPos + 1]),
				Convert.ToInt32(pbPacketStream[StreamPos + 2]), Convert.ToInt32(pbPacketStream[StreamPos + 3]));

			NetMask = IPAddress.Parse(strHold);
            StreamPos += BaseConfig.iIPLength;

			NetAssignType = (uint)BitConverter.ToInt32(pbPacketStream, StreamPos);
			StreamPos += 4;

			strHold = "{0}.{1}.{2}.{3}";

			strHold = String.Format(strHold, Convert.ToInt32(pbPacketStream[StreamPos]), 
				Convert.ToInt32(pbPacketStream[StreamPos + 1]),
				Convert.ToInt32(pbPacketStream[StreamPos + 2]), 
				Convert.ToInt32(pbPacketStream[StreamPos + 3]));

			Address = IPAddress.Parse(strHold);
            StreamPos += BaseConfig.iIPLength;

			strHold = "{0}.{1}.{2}.{3}";

			strHold = String.Format(strHold, Convert.ToInt32(pbPacketStream[StreamPos]), Convert.ToInt32(pbPacketStream[StreamPos + 1]),
				Convert.ToInt32(pbPacketStream[StreamPos + 2]), Convert.ToInt32(pbPacketStream[StreamPos + 3]));

			ConnectedAddress = IPAddress.Parse(strHold);
            StreamPos += BaseConfig.iIPLength;

			currentStream = ArrayEx.ValueLength(pbPacketStream, StreamPos, 80);
			m_byteFriendlyName = new byte[currentStream];
			Array.Copy(pbPacketStream, StreamPos, m_byteFriendlyName, 0, currentStream);
			StreamPos += 80;

			currentStream = ArrayEx.ValueLength(pbPacketStream, StreamPos, 80);
			m_byteConnectedJobName = new byte[currentStream];
			Array.Copy(pbPacketStream, StreamPos, m_byteConnectedJobName, 0, currentStream);
			StreamPos += 80;

			// The port occupies eight bytes, and casting the 64-bit value to uint keeps only its
			// low 32 bits.
			TCPPortNumber = (uint)BitConverter.ToUInt64(pbPacketStream, StreamPos);
			StreamPos += 8;

			m_byteMarkHeadSerialNumber = new byte[16];
			Array.Copy(pbPacketStream, StreamPos, m_byteMarkHeadSerialNumber, 0, 16);
			StreamPos += 16;

			// Copy the MAC info over
			if(NodeMACAddress.Length > 0)
			{
				// Example: friendly name Head1 with MAC text M gives the server name "Head1 (M)";
				// an empty MAC leaves just the friendly name and clears macAddress.
				m_strServerName = FriendlyName + " (" + NodeMACAddress + ")";
				macAddress = NodeMACAddress;
			}
			else
			{
			    m_strServerName = FriendlyName;
				macAddress = "";
			}
		}


		#region operations
        /// <summary>
        /// <para> Creates a BYTE representation of this SysInfo class. </para>
        /// </summary>
        /// <returns></returns>
		public byte[] ToBytes()
		{
			// Always builds the newest layout, so the first slot always names stream version 2,
			// whatever version the object was parsed from. Each stored
			// byte array must be no longer than its slot, since the position advances by the slot
			// width and a longer value would run into the next field.
			int currentPos = 0;
			byte[] addressBytes;

			byte[] stateCode	 = BitConverter.GetBytes((int)StateCode);
			byte[] lastError	 = BitConverter.GetBytes(LastError);
			byte[] freeTempStore = BitConverter.GetBytes(FreeTempStorage);
			byte[] freePermStore = BitConverter.GetBytes(FreePermStorage);
			byte[] freeUSBStore  = BitConverter.GetBytes(FreeUSBStorage);
			// Address slots start zero-filled, so a null NetMask, Address or ConnectedAddress is
			// written as all zeros. An address with more bytes than BaseConfig.iIPLength cannot be
			// copied in, and CopyTo throws.
			byte[] netMask = new byte[BaseConfig.iIPLength];
			if(NetMask != null)
			{
                addressBytes = NetMask.GetAddressBytes();
                addressBytes.CopyTo(netMask, 0);
			}
			byte[] netType		 = BitConverter.GetBytes(NetAssignType);
            byte[] ipAddress = new byte[BaseConfig.iIPLength];
            if(Address != null)
			{
                addressBytes = Address.GetAddressBytes();
                addressBytes.CopyTo(ipAddress, 0);
			}
            byte[] connectAddress = new byte[BaseConfig.iIPLength];
			if(ConnectedAddress != null)
			{
                addressBytes = ConnectedAddress.GetAddressBytes();
                addressBytes.CopyTo(connectAddress, 0);
			}
			byte[] portVal		 = BitConverter.GetBytes(TCPPortNumber);
			
			// The fixed slots add up to 20+16+12+12+12+8 = 80 bytes before the state code, and 64,
			// 17, 80, 80 and 16 more follow. The address buffers are exactly BaseConfig.iIPLength
			// long, so their padding terms add zero.
			byte[] MergedArray = new byte[20 +
												  16 + 12 + 12 + 12 + 8 + 
												  stateCode.Length + lastError.Length + freeTempStore.Length +
												  64 + freePermStore.Length + freeUSBStore.Length +
												  17 + netMask.Length + (netMask.Length < BaseConfig.iIPLength ? BaseConfig.iIPLength - netMask.Length : 0) + netType.Length +
												  ipAddress.Length + (ipAddress.Length < BaseConfig.iIPLength ? BaseConfig.iIPLength - ipAddress.Length : 0) +
												  connectAddress.Length + (connectAddress.Length < BaseConfig.iIPLength ? BaseConfig.iIPLength - connectAddress.Length : 0)
												  + 80 + 80 + portVal.Length + 16];

			// "StreamVersion=2" is 15 ASCII bytes, so the other 5 bytes of the 20-byte slot stay
			// zero, and the parsing constructor's TrimEnd('\0') removes them.
			byte[] streamVersion = System.Text.Encoding.ASCII.GetBytes("StreamVersion=2");
			Array.Copy(streamVersion, 0, MergedArray, currentPos, streamVersion.Length);
			currentPos += 20;

			Array.Copy(m_byteManufactureSerialNumber, 0, MergedArray, currentPos, m_byteManufactureSerialNumber.Length);
			currentPos += 16;

			Array.Copy(m_bytePlatformVersion, 0, MergedArray, currentPos, m_bytePlatformVersion.Length);
			currentPos += 12;

			Array.Copy(m_byteApplicationVersion, 0, MergedArray, currentPos, m_byteApplicationVersion.Length);
			currentPos += 12;

			// The object-extension slot is always written, so the field must hold an array even
			// for an object parsed from a record older than version 2.
			Array.Copy(m_byteObjectExtensionVersion, 0, MergedArray, currentPos, m_byteObjectExtensionVersion.Length);
			currentPos += 12;

			Array.Copy(m_byteFPGAFirmwareVersion, 0, MergedArray, currentPos, m_byteFPGAFirmwareVersion.Length);
			currentPos += 8;
			
			Array.Copy(stateCode, 0, MergedArray, currentPos, stateCode.Length);
			currentPos += stateCode.Length;

			Array.Copy(lastError, 0, MergedArray, currentPos, lastError.Length);
			currentPos += lastError.Length;

			Array.Copy(freeTempStore, 0, MergedArray, currentPos, freeTempStore.Length);
			currentPos += freeTempStore.Length;

			Array.Copy(m_bytePermStoragePath, 0, MergedArray, currentPos, m_bytePermStoragePath.Length);
			currentPos += 64;

			Array.Copy(freePermStore, 0, MergedArray, currentPos, freePermStore.Length);
			currentPos += freePermStore.Length;

			Array.Copy(freeUSBStore, 0, MergedArray, currentPos, freeUSBStore.Length);
			currentPos += freeUSBStore.Length;

			Array.Copy(m_byteMACAddress, 0, MergedArray, currentPos, m_byteMACAddress.Length);
			currentPos += 17;

			Array.Copy(netMask, 0, MergedArray, currentPos, netMask.Length);
			currentPos += netMask.Length;
			// stick in the emptyness of the ipv6 address that's not used
			if(netMask.Length < BaseConfig.iIPLength)
                currentPos += (BaseConfig.iIPLength - netMask.Length);

			Array.Copy(netType, 0, MergedArray, currentPos, netType.Length);
			currentPos += netType.Length;

			Array.Copy(ipAddress, 0, MergedArray, currentPos, ipAddress.Length);
			currentPos += ipAddress.Length;
			// stick in the emptyness of the ipv6 address that's not used
			if(ipAddress.Length < BaseConfig.iIPLength)
				currentPos += (BaseConfig.iIPLength - ipAddress.Length);


			Array.Copy(connectAddress, 0, MergedArray, currentPos, connectAddress.Length);
			currentPos += connectAddress.Length;
			// stick in the emptyness of the ipv6 address that's not used
			if(connectAddress.Length < BaseConfig.iIPLength)
				currentPos += (BaseConfig.iIPLength - connectAddress.Length);

			Array.Copy(m_byteFriendlyName, 0, MergedArray, currentPos, m_byteFriendlyName.Length);
			currentPos += 80;

			Array.Copy(m_byteConnectedJobName, 0, MergedArray, currentPos, m_byteConnectedJobName.Length);
			currentPos += 80;

			Array.Copy(portVal, 0, MergedArray, currentPos, portVal.Length);
			currentPos += portVal.Length;

			Array.Copy(m_byteMarkHeadSerialNumber, 0, MergedArray, currentPos, m_byteMarkHeadSerialNumber.Length);
			currentPos += 16;

			return MergedArray;
		}
        #endregion

        #region IBaseXmlWriter Members
        /// <summary>
        /// <para> Serializes this SysInfo object to XML text. </para>
        /// </summary>
        /// <returns> String representing this object as XML. </returns>
        public string ToXML()
        {
            // Both string overloads hand the object to XmlHelper with false as the third argument
            // and differ only in the starting indent, which is 0 here.
            return XmlHelper.ToXML((IBaseXmlWriter)this, 0, false);
        }

        /// <summary>
        /// <para> Serializes this SysInfo object to XML text. </para>
        /// </summary>
        /// <param name="puiTabIndent"></param>
        /// <returns> String representing this object as XML. </returns>
        public string ToXML(uint puiTabIndent)
        {
            return XmlHelper.ToXML((IBaseXmlWriter)this, puiTabIndent, false);
        }

        public string ToXMLHeader()
        {
            return XmlHelper.ToXMLHeader((object)this);
        }

        public string ToXMLFooter()
        {
            return XmlHelper.ToXMLFooter((object)this);
        }

        public void ToXML(XmlTextWriter poWrite, uint puiTabIndent)
        {
            // Added indentation to XML
            string strIndent = XmlHelper.Indent(puiTabIndent);


            // Each element is followed by a line break, the indent and one tab, so the next
            // element lines up one level in. The last one drops the tab, so whatever is written
            // next starts at the outer indent.
            poWrite.WriteElementString("MSN", this.ManufactureSerialNumber);
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString("PVer", this.PlatformVersion);
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString("AVer", this.ApplicationVersion);
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString("ObjExtVer", this.ObjectExtensionVersion);
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString("FPGAFirmVer", this.FPGAFirmwareVersion);
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString("StateCode", this.StateCode.ToString());
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString("LastError", this.LastError.ToString());
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString("FreeTempStorage", this.FreeTempStorage.ToString());
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString("PermStoragePath", this.PermStoragePath);
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString("FreePermStorage", this.FreePermStorage.ToString());
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString("FreeUSBStorage", this.FreeUSBStorage.ToString());
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString("MAC", this.NodeMACAddress);
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            // NetMask, Address and ConnectedAddress are formatted with ToString, so unlike ToBytes
            // this method needs all three set, and a null one throws NullReferenceException.
            poWrite.WriteElementString("NetMask", this.NetMask.ToString());
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString("NetAssign", this.NetAssignType.ToString());
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString("IP", this.Address.ToString());
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString("ConnectIP", this.ConnectedAddress.ToString());
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString("FriendlyName", this.FriendlyName);
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString("ConnectJob", this.ConnectedJobName);
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString("Port", this.TCPPortNumber.ToString());
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString("HSN", this.MarkHeadSerialNumber);
            poWrite.WriteWhitespace("\r\n" + strIndent);
        }

        public void ToXMLHeader(XmlTextWriter poWrite)
        {
            // The header is built from the inherited Type and Version values.
            XmlHelper.ToXMLHeader(poWrite, Type, Version);
        }

        public void ToXMLFooter(XmlTextWriter poWrite)
        {
            XmlHelper.ToXMLFooter(poWrite);
        }
        #endregion
    }
}
