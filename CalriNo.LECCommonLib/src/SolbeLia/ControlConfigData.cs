/*
 * Holds one controller's configuration and moves it between three forms. The first is a
 * fixed-layout byte packet, read by the byte constructor and written by ToBytes. The second is a
 * set of XML elements written through XmlHelper, and the third is the Controller1 section of an
 * INI file, handled by FromFile and ToFile. In the packet, seven 256-byte file-name slots come
 * first, followed by the MOTF, axis, servo, interlock, pipeline and user-output values. The packet
 * reader and writer, the INI reader and writer, and Equals with GetHashCode are matched pairs
 * whose field order or field set must be kept in step.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Globalization;
using CalriNo.LECCommonLib;

namespace CalriNo.SolbeLia
{
	/// <summary>
	/// Used by Controller page for the controller configuration data. All of the controller page data used to be handled
	/// as individual variables, but then there was a need to save,restore and send as one packet, so the most sensible
	/// thing was to create this class to do all the work for us.
	/// </summary>
	public class ControlConfigData : ControlConfigReader, IBaseXmlWriter, IByteData
	{
		//NOTE: Globalization is used for the following reason.  Our sofware is used internationally
		//		When a float is converted to a string in most countries a period "." is used to separate
		//		the integer part from the decimal, in some countries a comma "," is used.  If a string
		//		representing a float is saved to the wrong format it might cause a parsing error.  Here
		//		we are going to force the US standard of a period "." as a decimal separator.
		System.Globalization.CultureInfo	usCulture = new System.Globalization.CultureInfo("en-US", false);

		public ControlConfigData()
		{
		}

		/// <summary>
		/// Decodes the packet ToBytes produces. Each of the seven name slots is 256 bytes wide, and
		/// only the first ArrayEx.ValueLength bytes of a slot are kept. The position always
		/// advances by the full 256, so the fixed fields start at 7 × 256 = 1792.
		/// </summary>
		public ControlConfigData(byte[] pbPacketStream)
		{
			int		iStreamPosition = 0;
			int		minValue;

			minValue = ArrayEx.ValueLength(pbPacketStream, iStreamPosition, 256);
			m_byteCorrFile1 = new byte[minValue];
			Array.Copy(pbPacketStream, iStreamPosition, m_byteCorrFile1, 0, minValue);
			iStreamPosition += 256;

			minValue = ArrayEx.ValueLength(pbPacketStream, iStreamPosition, 256);
			m_byteCorrFile2 = new byte[minValue];
			Array.Copy(pbPacketStream, iStreamPosition, m_byteCorrFile2, 0, minValue);
			iStreamPosition += 256;

			minValue = ArrayEx.ValueLength(pbPacketStream, iStreamPosition, 256);
			m_byteCorrFile3 = new byte[minValue];
			Array.Copy(pbPacketStream, iStreamPosition, m_byteCorrFile3, 0, minValue);
			iStreamPosition += 256;

			minValue = ArrayEx.ValueLength(pbPacketStream, iStreamPosition, 256);
			m_byteCorrFile4 = new byte[minValue];
			Array.Copy(pbPacketStream, iStreamPosition, m_byteCorrFile4, 0, minValue);
			iStreamPosition += 256;

			minValue = ArrayEx.ValueLength(pbPacketStream, iStreamPosition, 256);
			m_byteLaserFile = new byte[minValue];
			Array.Copy(pbPacketStream, iStreamPosition, m_byteLaserFile, 0, minValue);
			iStreamPosition += 256;

			minValue = ArrayEx.ValueLength(pbPacketStream, iStreamPosition, 256);
			m_byteLensFile = new byte[minValue];
			Array.Copy(pbPacketStream, iStreamPosition, m_byteLensFile, 0, minValue);
			iStreamPosition += 256;

			minValue = ArrayEx.ValueLength(pbPacketStream, iStreamPosition, 256);
			m_byteUserFile = new byte[minValue];
			Array.Copy(pbPacketStream, iStreamPosition, m_byteUserFile, 0, minValue);
			iStreamPosition += 256;

			// Fixed fields follow at set offsets. MotfCapable is one byte at 1792, MotfEncoderCal
			// is at 1793, MotfMode at 1797 and MotfDirection at 1799. The circle centres are at
			// 1801 and 1805, AxisDACRange at 1809, the period offsets at 1813 and 1817, and
			// ServoConfig at 1821. A packet too short for these reads makes BitConverter throw an
			// argument exception.
			MotfCapable = BitConverter.ToBoolean(pbPacketStream, iStreamPosition);
			iStreamPosition += 1;
			MotfEncoderCal = BitConverter.ToSingle(pbPacketStream, iStreamPosition);
			iStreamPosition += 4;
			MotfMode = BitConverter.ToUInt16(pbPacketStream, iStreamPosition);
			iStreamPosition += 2;
			MotfDirection = BitConverter.ToInt16(pbPacketStream, iStreamPosition);
			iStreamPosition += 2;
			MotfXCircleCenter = BitConverter.ToSingle(pbPacketStream, iStreamPosition);
			iStreamPosition += 4;
			MotfYCircleCenter = BitConverter.ToSingle(pbPacketStream, iStreamPosition);
			iStreamPosition += 4;
			AxisDACRange = BitConverter.ToUInt32(pbPacketStream, iStreamPosition);
			iStreamPosition += 4;
			JumpPeriodOffset = BitConverter.ToInt32(pbPacketStream, iStreamPosition);
			iStreamPosition += 4;
			MarkPeriodOffset = BitConverter.ToInt32(pbPacketStream, iStreamPosition);
			iStreamPosition += 4;
			ServoConfig = BitConverter.ToUInt32(pbPacketStream, iStreamPosition);
			// From here the step sizes come from ByteArrayHelpers constants instead of literals,
			// and they must match the widths ToBytes writes.
			iStreamPosition += ByteArrayHelpers.kiSizeOfUInt32;
			InterlockConfig = BitConverter.ToUInt16(pbPacketStream, iStreamPosition);
			iStreamPosition += ByteArrayHelpers.kiSizeOfUInt16;
			PipelineDelay = BitConverter.ToUInt32(pbPacketStream, iStreamPosition);
			iStreamPosition += ByteArrayHelpers.kiSizeOfUInt32;
			UserOutInit = BitConverter.ToUInt16(pbPacketStream, iStreamPosition);
			iStreamPosition += ByteArrayHelpers.kiSizeOfUInt16;
		}

		/// <summary>
		/// Loads from the INI file only if the path is non-empty and the file exists; otherwise the
		/// object keeps its defaults. A null path throws when Length is read.
		/// </summary>
		public ControlConfigData(String pstrPathFile)
		{
			if( 0 < pstrPathFile.Length 
			 && File.Exists(pstrPathFile) )
			{
				FromFile(pstrPathFile);
			}
		}


		/// <summary>
		/// Returns a byte array representation of this object.
		/// </summary>
		/// <returns>A byte array.</returns>
		public byte[] ToBytes()
		{
			// Each value goes through BitConverter, so its width follows the property's type and
			// its byte order the machine's. The order below must match the byte constructor field
			// for field.
			byte[] 	Boolean_motfCapable	= BitConverter.GetBytes(MotfCapable);
			byte[] 	Float_motfCounterCal	= BitConverter.GetBytes(MotfEncoderCal);
			byte[] 	Short_motfCounterSim	= BitConverter.GetBytes(MotfMode);
			byte[] 	Short_motfOrientation	= BitConverter.GetBytes(MotfDirection);
			byte[] 	Float_motfXCenter		= BitConverter.GetBytes(MotfXCircleCenter);
			byte[] 	Float_motfYCenter		= BitConverter.GetBytes(MotfYCircleCenter);
			byte[] 	UInt32_dacRange		= BitConverter.GetBytes(AxisDACRange);
			byte[] 	Int32_jumpOffset		= BitConverter.GetBytes(JumpPeriodOffset);
			byte[] 	Int32_markOffset		= BitConverter.GetBytes(MarkPeriodOffset);

			byte[] 	UInt32_servoConfig		= BitConverter.GetBytes(ServoConfig);
			byte[] 	UInt16_interlockConfig	= BitConverter.GetBytes(InterlockConfig);
			byte[]	UInt32_pipelineDelay	= BitConverter.GetBytes(PipelineDelay);
			byte[]	UInt16_userOutInit		= BitConverter.GetBytes(UserOutInit);

			// The 1792 covers the seven 256-byte name slots. A new array starts zeroed, so a name
			// shorter than 256 bytes leaves the rest of its slot as zeros.
			byte[]	bpInfoStream			= new byte[1792 + Boolean_motfCapable.Length + Float_motfCounterCal.Length + Short_motfCounterSim.Length 
																	+ Short_motfOrientation.Length + Float_motfXCenter.Length + Float_motfYCenter.Length
																	+ UInt32_dacRange.Length + Int32_jumpOffset.Length + Int32_markOffset.Length 
																	+ UInt32_servoConfig.Length + UInt16_interlockConfig.Length + UInt32_pipelineDelay.Length + UInt16_userOutInit.Length];
			//serialize all the data into a byte array
			int		iStreamPosition = 0;
			// Copies only the name's own length but advances a full slot, which keeps every later
			// field at a fixed offset.
			Array.Copy(m_byteCorrFile1, 0, bpInfoStream, iStreamPosition, m_byteCorrFile1.Length);
			iStreamPosition += 256;
			Array.Copy(m_byteCorrFile2, 0, bpInfoStream, iStreamPosition, m_byteCorrFile2.Length);
			iStreamPosition += 256;
			Array.Copy(m_byteCorrFile3, 0, bpInfoStream, iStreamPosition, m_byteCorrFile3.Length);
			iStreamPosition += 256;
			Array.Copy(m_byteCorrFile4, 0, bpInfoStream, iStreamPosition, m_byteCorrFile4.Length);
			iStreamPosition += 256;
			Array.Copy(m_byteLaserFile, 0, bpInfoStream, iStreamPosition, m_byteLaserFile.Length);
			iStreamPosition += 256;
			Array.Copy(m_byteLensFile, 0, bpInfoStream, iStreamPosition, m_byteLensFile.Length);
			iStreamPosition += 256;
			Array.Copy(m_byteUserFile, 0, bpInfoStream, iStreamPosition, m_byteUserFile.Length);
			iStreamPosition += 256;
			// Fixed fields follow in the byte constructor's order, each one advancing the position
			// by its own byte length.
			Array.Copy(Boolean_motfCapable, 0, bpInfoStream, iStreamPosition, Boolean_motfCapable.Length);
			iStreamPosition += Boolean_motfCapable.Length;
			Array.Copy(Float_motfCounterCal, 0, bpInfoStream, iStreamPosition, Float_motfCounterCal.Length);
			iStreamPosition += Float_motfCounterCal.Length;
			Array.Copy(Short_motfCounterSim, 0, bpInfoStream, iStreamPosition, Short_motfCounterSim.Length);
			iStreamPosition += Short_motfCounterSim.Length;
			Array.Copy(Short_motfOrientation, 0, bpInfoStream, iStreamPosition, Short_motfOrientation.Length);
			iStreamPosition += Short_motfOrientation.Length;
			Array.Copy(Float_motfXCenter, 0, bpInfoStream, iStreamPosition, Float_motfXCenter.Length);
			iStreamPosition += Float_motfXCenter.Length;
			Array.Copy(Float_motfYCenter, 0, bpInfoStream, iStreamPosition, Float_motfYCenter.Length);
			iStreamPosition += Float_motfYCenter.Length;
			Array.Copy(UInt32_dacRange, 0, bpInfoStream, iStreamPosition, UInt32_dacRange.Length);
			iStreamPosition += UInt32_dacRange.Length;
			Array.Copy(Int32_jumpOffset, 0, bpInfoStream, iStreamPosition, Int32_jumpOffset.Length);
			iStreamPosition += Int32_jumpOffset.Length;
			Array.Copy(Int32_markOffset, 0, bpInfoStream, iStreamPosition, Int32_markOffset.Length);
			iStreamPosition += Int32_markOffset.Length;
			Array.Copy(UInt32_servoConfig, 0, bpInfoStream, iStreamPosition, UInt32_servoConfig.Length);
			iStreamPosition += UInt32_servoConfig.Length;
			Array.Copy(UInt16_interlockConfig, 0, bpInfoStream, iStreamPosition, UInt16_interlockConfig.Length);
			iStreamPosition += UInt16_interlockConfig.Length;
			Array.Copy(UInt32_pipelineDelay, 0, bpInfoStream, iStreamPosition, UInt32_pipelineDelay.Length);
			iStreamPosition += UInt32_pipelineDelay.Length;
			Array.Copy(UInt16_userOutInit, 0, bpInfoStream, iStreamPosition, UInt16_userOutInit.Length);
			iStreamPosition += UInt16_userOutInit.Length;

			return bpInfoStream;
		}

		/// <summary>
		/// Returns an xml representation of the controller configuration data.
		/// </summary>
		public string ToXML()
		{
			// Uses indent level 0; the overload below passes the caller's indent instead.
			return XmlHelper.ToXML(this, (uint)0, false);
		}

		public string ToXML(uint puiIndent)
		{
			return XmlHelper.ToXML(this, puiIndent, false);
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
		/// Writes only the body elements, each on a new line one tab deeper than puiTabIndent. The
		/// final whitespace drops back to puiTabIndent so the footer lines up. Header and footer
		/// come from ToXMLHeader and ToXMLFooter.
		/// </summary>
		public void ToXML(XmlTextWriter poWrite, uint puiTabIndent)
		{
			string	strIndent = XmlHelper.Indent(puiTabIndent);
			poWrite.WriteWhitespace("\r\n"+strIndent+"\t");
			// File names are written without folder or extension, so a path such as d/abc.ctb is
			// written as abc.
			poWrite.WriteElementString("CorrFile1", Path.GetFileNameWithoutExtension(CorrFile1));
			poWrite.WriteWhitespace("\r\n"+strIndent+"\t");
			poWrite.WriteElementString("CorrFile2", Path.GetFileNameWithoutExtension(CorrFile2));
			poWrite.WriteWhitespace("\r\n"+strIndent+"\t");
			poWrite.WriteElementString("CorrFile3", Path.GetFileNameWithoutExtension(CorrFile3));
			poWrite.WriteWhitespace("\r\n"+strIndent+"\t");
			poWrite.WriteElementString("CorrFile4", Path.GetFileNameWithoutExtension(CorrFile4));
			poWrite.WriteWhitespace("\r\n"+strIndent+"\t");
			poWrite.WriteElementString("LaserFile", Path.GetFileNameWithoutExtension(LaserFile));
			poWrite.WriteWhitespace("\r\n"+strIndent+"\t");
			poWrite.WriteElementString("LensFile", Path.GetFileNameWithoutExtension(LensFile));
			poWrite.WriteWhitespace("\r\n"+strIndent+"\t");
			poWrite.WriteElementString("UserFile", Path.GetFileNameWithoutExtension(UserFile));

			poWrite.WriteWhitespace("\r\n"+strIndent+"\t");
			poWrite.WriteElementString("PerformanceFile", Path.GetFileNameWithoutExtension(PerformanceFile));
			poWrite.WriteWhitespace("\r\n"+strIndent+"\t");
			poWrite.WriteElementString("MotionFile", Path.GetFileNameWithoutExtension(MotionFile));

			poWrite.WriteWhitespace("\r\n"+strIndent+"\t");
			poWrite.WriteElementString("MotfCapable", MotfCapable.ToString());
			poWrite.WriteWhitespace("\r\n"+strIndent+"\t");
			// Floats are formatted with usCulture, so the decimal separator is always a period:
			// 1.5, never 1,5.
			poWrite.WriteElementString("MotfEncoderCal", MotfEncoderCal.ToString(usCulture));
			poWrite.WriteWhitespace("\r\n"+strIndent+"\t");
			poWrite.WriteElementString("MotfMode", MotfMode.ToString());
			poWrite.WriteWhitespace("\r\n"+strIndent+"\t");
			poWrite.WriteElementString("MotfDirection", MotfDirection.ToString());
			poWrite.WriteWhitespace("\r\n"+strIndent+"\t");
			poWrite.WriteElementString("MotfXCircleCenter", MotfXCircleCenter.ToString(usCulture));
			poWrite.WriteWhitespace("\r\n"+strIndent+"\t");
			poWrite.WriteElementString("MotfYCircleCenter", MotfYCircleCenter.ToString(usCulture));

			poWrite.WriteWhitespace("\r\n"+strIndent+"\t");
			// Written as uppercase hex with no prefix, so 255 becomes FF; ServoConfig,
			// IntlockConfig and UserOutInit are written the same way. ToFile stores these four in
			// decimal.
			poWrite.WriteElementString("AxisDACRange", AxisDACRange.ToString("X"));
			poWrite.WriteWhitespace("\r\n"+strIndent+"\t");
			poWrite.WriteElementString("JumpPeriodOffset", JumpPeriodOffset.ToString());
			poWrite.WriteWhitespace("\r\n"+strIndent+"\t");
			poWrite.WriteElementString("MarkPeriodOffset", MarkPeriodOffset.ToString());
			poWrite.WriteWhitespace("\r\n"+strIndent+"\t");
			poWrite.WriteElementString("ServoConfig", ServoConfig.ToString("X"));

			poWrite.WriteWhitespace("\r\n"+strIndent+"\t");
			// The tags IntlockConfig and LaserPipelineDelay differ from the property names, and
			// whatever reads this XML must use these tags.
			poWrite.WriteElementString("IntlockConfig", InterlockConfig.ToString("X"));
			poWrite.WriteWhitespace("\r\n"+strIndent+"\t");
			poWrite.WriteElementString("LaserPipelineDelay", PipelineDelay.ToString());
			poWrite.WriteWhitespace("\r\n"+strIndent+"\t");
			poWrite.WriteElementString("UserOutInit", UserOutInit.ToString("X"));
			poWrite.WriteWhitespace("\r\n"+strIndent);
		}

		public void ToXMLHeader(XmlTextWriter poWrite)
		{
			XmlHelper.ToXMLHeader(poWrite, Type, Version);
		}

		public void ToXMLFooter(XmlTextWriter poWrite)
		{
			XmlHelper.ToXMLFooter(poWrite);
		}

		/// <summary>
		/// Compares two ControlConfigData object for equality.
		/// </summary>
		/// <param name="obj">The object to compare with.</param>
		/// <returns>Returns true if objects are the same; otherwise, false.</returns>
		public override bool Equals(object obj)
		{
			// An exact type match is required, so an instance of a derived class never equals a
			// plain ControlConfigData.
			if (obj == null || GetType() != obj.GetType())
			{
				return false;
			}
			ControlConfigData	other = (ControlConfigData) obj;

			// Compares CardType, the numeric settings and ServerName. The file names,
			// PerformanceFile and MotionFile are not compared, so two objects that differ only in
			// files count as equal. Floats are compared exactly.
			if (this.CardType != other.CardType)
				return false;

			if (this.MotfCapable != other.MotfCapable)
				return false;

			if (this.MotfEncoderCal != other.MotfEncoderCal)
				return false;

			if (this.MotfMode != other.MotfMode)
				return false;

			if (this.MotfDirection != other.MotfDirection)
				return false;

			if (this.MotfXCircleCenter != other.MotfXCircleCenter)
				return false;

			if (this.MotfYCircleCenter != other.MotfYCircleCenter)
				return false;

			if (this.AxisDACRange != other.AxisDACRange)
				return false;

			if (this.JumpPeriodOffset != other.JumpPeriodOffset)
				return false;

			if (this.MarkPeriodOffset != other.MarkPeriodOffset)
				return false;

			if (this.ServoConfig != other.ServoConfig)
				return false;

			if (this.InterlockConfig != other.InterlockConfig)
				return false;

			if (this.PipelineDelay != other.PipelineDelay)
				return false;

			if (this.UserOutInit != other.UserOutInit)
				return false;

			// String.CompareTo here is culture-sensitive, and a null ServerName on this object
			// throws.
			if (this.ServerName.CompareTo(other.ServerName) != 0)
				return false;

			return true;
		} // end of method Equals()

		public override int GetHashCode()
		{
			// Combines the same fields Equals compares, so equal objects get equal hashes; add or
			// remove a field in both places together. Starting from 17, the first step gives 37 ×
			// 17 + CardType's hash, which is 629 plus that hash. Later steps wrap silently in the
			// default unchecked context.
			int hash = 17;
			hash = 37 * hash + CardType.GetHashCode();
			hash = 37 * hash + MotfCapable.GetHashCode();
			hash = 37 * hash + MotfEncoderCal.GetHashCode();
			hash = 37 * hash + MotfMode.GetHashCode();
			hash = 37 * hash + MotfDirection.GetHashCode();
			hash = 37 * hash + MotfXCircleCenter.GetHashCode();
			hash = 37 * hash + MotfYCircleCenter.GetHashCode();
			hash = 37 * hash + AxisDACRange.GetHashCode();
			hash = 37 * hash + JumpPeriodOffset.GetHashCode();
			hash = 37 * hash + MarkPeriodOffset.GetHashCode();
			hash = 37 * hash + ServoConfig.GetHashCode();
			hash = 37 * hash + InterlockConfig.GetHashCode();
			hash = 37 * hash + PipelineDelay.GetHashCode();
			hash = 37 * hash + UserOutInit.GetHashCode();
			hash = 37 * hash + ServerName.GetHashCode();
			return hash;
		}// end of method GetHashCode

		/// <summary>
		/// Reads the Controller1 section and passes each property's current value as the default,
		/// so a missing key leaves that property as it was. String keys are applied only when the
		/// call returns nonzero, and the same 260-character buffer is reused for every key.
		/// </summary>
		public void FromFile(String pstrFileName)
		{
			
			StringBuilder 	temp = new StringBuilder(260);
			Int32			iReturn = IniFile.GetPrivateProfileString("Controller1", "corrfile1", this.CorrFile1, temp, 260, pstrFileName);
			if(0 != iReturn)
				this.CorrFile1 = temp.ToString();

			iReturn = IniFile.GetPrivateProfileString("Controller1", "corrfile2", this.CorrFile2, temp, 260, pstrFileName);
			if(0 != iReturn)
				this.CorrFile2 = temp.ToString();

			iReturn = IniFile.GetPrivateProfileString("Controller1", "corrfile3", this.CorrFile3, temp, 260, pstrFileName);
			if(0 != iReturn)
				this.CorrFile3 = temp.ToString();
		
			iReturn = IniFile.GetPrivateProfileString("Controller1", "corrfile4", this.CorrFile4, temp, 260, pstrFileName);
			if(0 != iReturn)
				this.CorrFile4 = temp.ToString();

			iReturn = IniFile.GetPrivateProfileString("Controller1", "laserfile", this.LaserFile, temp, 260, pstrFileName);
			if(0 != iReturn)
				this.LaserFile = temp.ToString();
		
			iReturn = IniFile.GetPrivateProfileString("Controller1", "lensfile", this.LensFile, temp, 260, pstrFileName);
			if(0 != iReturn)
				this.LensFile = temp.ToString();

			iReturn = IniFile.GetPrivateProfileString("Controller1", "userfile", this.UserFile, temp, 260, pstrFileName);
			if(0 != iReturn)
				this.UserFile = temp.ToString();

			// Any nonzero integer counts as true; a missing key falls back to 1 or 0 from the
			// current value.
			this.MotfCapable = (0 == IniFile.GetPrivateProfileInt("Controller1", "motfcapable", (this.MotfCapable) ? 1 : 0, pstrFileName)) ? false : true;
			// Some key names differ from the properties: motfcountsperbit feeds MotfEncoderCal,
			// motfcountersim feeds MotfMode, and motforientation feeds MotfDirection.
			// Convert.ToSingle parses with the current culture, and text that does not parse
			// throws out of FromFile.
			iReturn = IniFile.GetPrivateProfileString("Controller1", "motfcountsperbit", this.MotfEncoderCal.ToString(), temp, 260, pstrFileName);
			if(0 != iReturn)
				this.MotfEncoderCal = Convert.ToSingle(temp.ToString());

			this.MotfMode = (ushort)IniFile.GetPrivateProfileInt("Controller1", "motfcountersim", this.MotfMode, pstrFileName);
			
			this.MotfDirection = (short)IniFile.GetPrivateProfileInt("Controller1", "motforientation", this.MotfDirection, pstrFileName);

			iReturn = IniFile.GetPrivateProfileString("Controller1", "motfxcenter", this.MotfXCircleCenter.ToString(), temp, 260, pstrFileName);
			if(0 != iReturn)
				this.MotfXCircleCenter = Convert.ToSingle(temp.ToString());

			iReturn = IniFile.GetPrivateProfileString("Controller1", "motfycenter", this.MotfYCircleCenter.ToString(), temp, 260, pstrFileName);
			if(0 != iReturn)
				this.MotfYCircleCenter = Convert.ToSingle(temp.ToString());

			this.AxisDACRange = (uint)IniFile.GetPrivateProfileInt("Controller1", "dacrange", (int)this.AxisDACRange, pstrFileName);
			this.ServoConfig = (uint)IniFile.GetPrivateProfileInt("Controller1", "servoconfig", (int)this.ServoConfig, pstrFileName);
			this.InterlockConfig = (ushort)IniFile.GetPrivateProfileInt("Controller1", "interlockconfig", this.InterlockConfig, pstrFileName);
			this.PipelineDelay = (uint)IniFile.GetPrivateProfileInt("Controller1", "pipelinedelay", (int)this.PipelineDelay, pstrFileName);
			this.UserOutInit = IniFile.GetPrivateProfileInt("Controller1", "useroutinit", this.UserOutInit, pstrFileName);
		}

		/// <summary>
		/// Writes the keys FromFile reads, with numbers in decimal and floats in the current
		/// culture. JumpPeriodOffset, MarkPeriodOffset, PerformanceFile and MotionFile have no key,
		/// so the INI methods leave them out.
		/// </summary>
		public void ToFile(String pstrFileName)
		{
			IniFile.WritePrivateProfileString("Controller1", "corrfile1", this.CorrFile1, pstrFileName);
			IniFile.WritePrivateProfileString("Controller1", "corrfile2", this.CorrFile2, pstrFileName);
			IniFile.WritePrivateProfileString("Controller1", "corrfile3", this.CorrFile3, pstrFileName);
			IniFile.WritePrivateProfileString("Controller1", "corrfile4", this.CorrFile4, pstrFileName);
			IniFile.WritePrivateProfileString("Controller1", "laserfile", this.LaserFile, pstrFileName);
			IniFile.WritePrivateProfileString("Controller1", "lensfile", this.LensFile, pstrFileName);
			IniFile.WritePrivateProfileString("Controller1", "userfile", this.UserFile, pstrFileName);
			// Stored as 1 or 0, which FromFile's nonzero test reads back as the same boolean.
			IniFile.WritePrivateProfileString("Controller1", "motfcapable", (this.MotfCapable) ? "1" : "0", pstrFileName);
			IniFile.WritePrivateProfileString("Controller1", "motfcountsperbit", this.MotfEncoderCal.ToString(), pstrFileName);
			IniFile.WritePrivateProfileString("Controller1", "motfcountersim", this.MotfMode.ToString(), pstrFileName);
			IniFile.WritePrivateProfileString("Controller1", "motforientation", this.MotfDirection.ToString(), pstrFileName);
			IniFile.WritePrivateProfileString("Controller1", "motfxcenter", this.MotfXCircleCenter.ToString(), pstrFileName);
			IniFile.WritePrivateProfileString("Controller1", "motfycenter", this.MotfYCircleCenter.ToString(), pstrFileName);
			IniFile.WritePrivateProfileString("Controller1", "dacrange", this.AxisDACRange.ToString(), pstrFileName);
			IniFile.WritePrivateProfileString("Controller1", "servoconfig", this.ServoConfig.ToString(), pstrFileName);
			IniFile.WritePrivateProfileString("Controller1", "interlockconfig", this.InterlockConfig.ToString(), pstrFileName);
			IniFile.WritePrivateProfileString("Controller1", "pipelinedelay", this.PipelineDelay.ToString(), pstrFileName);
			IniFile.WritePrivateProfileString("Controller1", "useroutinit", this.UserOutInit.ToString(), pstrFileName);
		}

	} // end of class ControlConfigData
} // end of namespace SolbeLia
