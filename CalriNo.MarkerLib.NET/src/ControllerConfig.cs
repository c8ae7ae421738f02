using System;
using System.IO;
using System.Text;
using System.Xml;
using System.ComponentModel;

using CalriNo.LECCommonLib;
using Logging = CalriNo.SolbeLia.Logging;
using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
	//! \defgroup CtlrConfig Controller Config Classes
	//!<p>This group contains classes used to configure and monitor system devices (axis,servo,dac,etc).</p>
	//@{	

	public class ControllerConfig : BaseConfiguration
	{	
		///////////////////////////////////////////////////////////////////////
		// Members
		//

		#region members

		// # of user out ports
		private int numUserOutPorts = 20;

		// Meta correction file names
		private string corrFile1 = "NoCorrection";
		/// <summary>
		/// "NoCorrection" is the default name for every correction slot until a message or XML file
		/// sets it.
		/// </summary>
		private string corrFile2 = "NoCorrection";
		private string corrFile3 = "NoCorrection";
		private string corrFile4 = "NoCorrection";
		private string laserFile = "LECLaser";
		private string lensFile = "NoCorrection_config";

		// Performance configuration file
		private string performanceFile = "LECGlobalConfig";
		private string motionFile = "motion00";


		// MOTF Mode
		private bool motfCapable = true;

		// MOTF parameters
		private double motfEncoder1Cal = 1.0;
		private double motfEncoder2Cal = 1.0;
		private MOTFMode motfMode;
		private int motfDirection = 0;
		private double motfXCircleCenter = 0.0;
		private double motfYCircleCenter = 0.0; 

		/// <summary>
		/// Per the property summary, 1 selects the 0 V to +10 V output range and 0 selects -5 V to
		/// +5 V.
		/// </summary>
		private int axisDACRange = 1;

		//Laser timing offsets
		private int jumpPeriodOffset = 0;
		private int markPeriodOffset = 0;
		
		//Servo configuration bits
		private int servoConfig = 0;

		//The interlock configuration field
		private int    interlockConfig = 0;

        //the single source enable flags.
        private byte interlockPolarityFlags;
        private byte interlockEnabledFlags;

        //Determines the polarity of ABORT input
        private bool abortActiveHigh = true;

		//Laser delay
		private int pipelineDelay = 0;

		//User outputs initial state
		private int userOutInit = 0;

		#endregion
		
		///////////////////////////////////////////////////////////////////////
		// Ctor/Dtor
		//

		#region construction

		public ControllerConfig()
		{			
			// These identify the record type and revision written as attributes of the XML root.
			configType = "ControlConfigData";
			configVersion = "1.0";
		}

		#endregion

		///////////////////////////////////////////////////////////////////////
		// Properties
		//

		#region properties

		
		/// <summary>
		/// Overridden ToString method
		/// </summary>
		public override string ToString()
		{
			return DisplayName;
		}

		/// <summary>
		/// Get/Set the number of user outputs
		/// </summary>

		public int NumUserOutPorts
		{
			get { return numUserOutPorts; }
			set { numUserOutPorts = value; }
		}

		/// <summary>
		/// Get/Set the correction file name
		/// </summary>
		public string CorrFile1
		{
			get { return corrFile1; }
			set { corrFile1 = value; }
		}
		/// <summary>
		/// Get/Set the correction file name
		/// </summary>
		public string CorrFile2
		{
			get { return corrFile2; }
			set { corrFile2 = value; }
		}
		/// <summary>
		/// Get/Set the correction file name
		/// </summary>
		public string CorrFile3
		{
			get { return corrFile3; }
			set { corrFile3 = value; }
		}
		/// <summary>
		/// Get/Set the correction file name
		/// </summary>
		public string CorrFile4
		{
			get { return corrFile4; }
			set { corrFile4 = value; }
		}
		/// <summary>
		/// Get/Set the laser file name
		/// </summary>
		public string LaserFile
		{
			get { return laserFile; }
			set { laserFile = value; }
		}
		/// <summary>
		/// Get/Set the lens file name
		/// </summary>
		public string LensFile
		{
			get { return lensFile; }
			set { lensFile = value; }
		}

		/// <summary>
		/// Get/Set the performance file name
		/// </summary>
		/// 
		public string PerformanceFile
		{
			get { return performanceFile; }
			set { performanceFile = value; }
		}


		/// <summary>
		/// Get/Set the PerformanceMotion file name
		/// </summary>		

		public string MotionFile
		{

			get { return motionFile; }
			set { motionFile = value; }
		
		}
		/// <summary>
		/// Get/Set the MOTF Capable
		/// </summary>
		public bool MotfCapable
		{
			get { return motfCapable; }
			set { motfCapable = value; }
		}

		/// <summary>
		/// Get/Set the MOTF encoder calibration #1
		/// </summary>
		public double MotfEncoder1Cal
		{
			get { return motfEncoder1Cal; }
			set { motfEncoder1Cal = value; }
		}
		/// <summary>
		/// Get/Set the MOTF encoder calibration #2
		/// </summary>
		public double MotfEncoder2Cal
		{
			get { return motfEncoder2Cal; }
			set { motfEncoder2Cal = value; }
		}
		/// <summary>
		/// Get/Set the MOTF Mode
		/// </summary>
		public MOTFMode MotfMode
		{
			get { return motfMode; }
			set { motfMode = value; }
		}

		/// <summary>
		/// Get/Set the software motf direction
		/// </summary>
		public int MotfDirection
		{
			get { return motfDirection; }
			set { motfDirection = value; }
		}

		/// <summary>
		/// Get/Set the circle center X-coordinate
		/// </summary>
		public double MotfXCircleCenter
		{
			get { return motfXCircleCenter; }
			set { motfXCircleCenter = value; }
		}

		/// <summary>
		/// Get/Set the circle center Y-coordinate
		/// </summary>
		public double MotfYCircleCenter
		{
			get { return motfYCircleCenter; }
			set { motfYCircleCenter = value; }
		}

		/// <summary>
		/// Get/Set the axis dac range (0 for -5V - +5V, 1 for 0V - +10V output)
		/// </summary>
		public int AxisDACRange
		{
			get { return axisDACRange; }
			set { axisDACRange = value; }
		}

		/// <summary>
		/// Get/Set the jump period offset value
		/// </summary>
		public int JumpPeriodOffset
		{
			get { return jumpPeriodOffset; }
			set { jumpPeriodOffset = value; }
		}

		/// <summary>
		/// Get/Set the mark period offset value
		/// </summary>
		public int MarkPeriodOffset
		{
			get { return markPeriodOffset; }
			set { markPeriodOffset = value;  }
		}

		/// <summary>
		/// Get/Set the servo configuration field
		/// </summary>
		public int ServoConfig
		{
			get { return servoConfig; }
			set { servoConfig = value;  }
		}

		/// <summary>
		/// Get/Set the interlock configuration field
		/// </summary>
		public int InterlockConfig
		{
			get { return interlockConfig; }
			set { interlockConfig = value;  }
		}

        /// <summary>
        /// Get/Set interlock polarity flags
        /// </summary>
        public byte InterlockPolarityFlags
        {
            get { return interlockPolarityFlags; }
            set { interlockPolarityFlags = value; }
        }

        /// <summary>
        /// Get/Set interlock enabled flags
        /// </summary>
        public byte InterlockEnabledFlags
        {
            get { return interlockEnabledFlags; }
            set { interlockEnabledFlags = value; }
        }

        ///<summary>
        /// Get/Set the Abort polarity settings
        /// </summary>
        public bool AbortActiveHigh
        {
            get { return abortActiveHigh; }
            set { abortActiveHigh = value; }
        }

		/// <summary>
		/// Get/Set the laser pipeline delay
		/// </summary>
		public int PipelineDelay
		{
			get { return pipelineDelay; }
			set { pipelineDelay = value; }

		}
		/// <summary>
		///  Get/Set the userouts initial states
		/// </summary>
		public int UserOutInit
		{
			// Note: the value is actually a bitcoded field
			// where the 16 low bits are the userouts and 16 high
			// bits are the user outputs mask
			get { return userOutInit; }
			set { userOutInit = value; }
		}

		/// <summary>
		/// Extract a property from byte array (VDRV message)
		/// </summary>
		/// <param name="byteArray">VDRV message data</param>
		/// <param name="propRecord">Property header</param>
		/// <returns>LEC Defined Response</returns>
		public override LECResponse PropertyFromBytes(ref byte[] byteArray, ref LECPropertyHeader propRecord)
		{
			if (propRecord.propertyName.Equals("NumUserOutPorts"))
			{
				// This reads 4 bytes at dataOffset in the machine's byte order, which is
				// little-endian on Windows.
				NumUserOutPorts = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LEC_RESPONSE_OK;
			}
			else if (propRecord.propertyName.Equals("CorrFile1"))
			{
				// Strings in the message are UTF-16 little-endian, and size counts bytes. For
				// example a size of 20 decodes 10 characters.
				CorrFile1 = (new UnicodeEncoding()).GetString(byteArray, propRecord.dataOffset, propRecord.size);
				return LECResponse.LEC_RESPONSE_OK;
			}
			else if (propRecord.propertyName.Equals("CorrFile2"))
			{
				CorrFile2 = (new UnicodeEncoding()).GetString(byteArray, propRecord.dataOffset, propRecord.size);
				return LECResponse.LEC_RESPONSE_OK;
			}
			else if (propRecord.propertyName.Equals("CorrFile3"))
			{
				CorrFile3 = (new UnicodeEncoding()).GetString(byteArray, propRecord.dataOffset, propRecord.size);
				return LECResponse.LEC_RESPONSE_OK;
			}
			else if (propRecord.propertyName.Equals("CorrFile4"))
			{
				CorrFile4 = (new UnicodeEncoding()).GetString(byteArray, propRecord.dataOffset, propRecord.size);
				return LECResponse.LEC_RESPONSE_OK;
			}

			else if (propRecord.propertyName.Equals("LaserFile"))
			{
				LaserFile = (new UnicodeEncoding()).GetString(byteArray, propRecord.dataOffset, propRecord.size);
				return LECResponse.LEC_RESPONSE_OK;
			}
			else if (propRecord.propertyName.Equals("LensFile"))
			{
				LensFile =(new UnicodeEncoding()).GetString(byteArray, propRecord.dataOffset, propRecord.size);
				return LECResponse.LEC_RESPONSE_OK;
			}
			
			else if (propRecord.propertyName.Equals("PerformanceFile"))
			{
				PerformanceFile = (new UnicodeEncoding()).GetString(byteArray, propRecord.dataOffset, propRecord.size);
				return LECResponse.LEC_RESPONSE_OK;
			}

			else if (propRecord.propertyName.Equals("MotionFile"))
			{
				MotionFile = (new UnicodeEncoding()).GetString(byteArray, propRecord.dataOffset, propRecord.size);
				return LECResponse.LEC_RESPONSE_OK;
			}

			else if (propRecord.propertyName.Equals("MotfCapable"))
			{
				// ToBoolean reads one byte; any nonzero value is true.
				MotfCapable = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
				return LECResponse.LEC_RESPONSE_OK;
			}
			else if (propRecord.propertyName.Equals("MotfEncoder1Cal"))
			{
				// This reads 8 bytes as an IEEE double.
				MotfEncoder1Cal = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
				return LECResponse.LEC_RESPONSE_OK;
			}
			else if (propRecord.propertyName.Equals("MotfEncoder2Cal"))
			{
				MotfEncoder2Cal = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
				return LECResponse.LEC_RESPONSE_OK;
			}
			else if (propRecord.propertyName.Equals("MotfMode"))
			{
				// The integer is cast without a range check, so an undefined MotfMode value is
				// stored as is.
				MotfMode = (MOTFMode) BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LEC_RESPONSE_OK;
			}
			else if (propRecord.propertyName.Equals("MotfDirection"))
			{
				MotfDirection = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LEC_RESPONSE_OK;
			}
			else if (propRecord.propertyName.Equals("MotfXCircleCenter"))
			{
				MotfXCircleCenter = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
				return LECResponse.LEC_RESPONSE_OK;
			} 
			else if (propRecord.propertyName.Equals("MotfYCircleCenter"))
			{
				MotfYCircleCenter = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
				return LECResponse.LEC_RESPONSE_OK;
			}
			else if (propRecord.propertyName.Equals("AxisDACRange"))
			{
				AxisDACRange = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LEC_RESPONSE_OK;
			}
			else if (propRecord.propertyName.Equals("JumpPeriodOffset"))
			{
				JumpPeriodOffset = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LEC_RESPONSE_OK;
			}
			else if (propRecord.propertyName.Equals("MarkPeriodOffset"))
			{
				MarkPeriodOffset = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LEC_RESPONSE_OK;
			}

			else if (propRecord.propertyName.Equals("ServoConfig"))
			{
				ServoConfig = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LEC_RESPONSE_OK;
			}
			else if (propRecord.propertyName.Equals("InterlockConfig"))
			{
				InterlockConfig = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LEC_RESPONSE_OK;
			}
			else if (propRecord.propertyName.Equals("PipelineDelay"))
			{
				PipelineDelay = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LEC_RESPONSE_OK;
			}
            else if (propRecord.propertyName.Equals("UserOutInit"))
			{
				UserOutInit = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LEC_RESPONSE_OK;
			}
            else if (propRecord.propertyName.Equals("InterlockPolarityFlags"))
            {
                // The flag fields are a single raw byte, not a converted integer.
                InterlockPolarityFlags = byteArray[propRecord.dataOffset];
                return LECResponse.LEC_RESPONSE_OK;
            }
            else if (propRecord.propertyName.Equals("InterlockEnabledFlags"))
            {
                InterlockEnabledFlags = byteArray[propRecord.dataOffset];
                return LECResponse.LEC_RESPONSE_OK;
            }
            else if (propRecord.propertyName.Equals("AbortActiveHigh"))
            {
                AbortActiveHigh = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESPONSE_OK;
            }
            // Names not matched above are handed to the base class. The returned response comes
            // from there.
            return base.PropertyFromBytes (ref byteArray, ref propRecord);
		}
		#endregion

		/// <summary>
		/// Copies the contents of the object.
		/// </summary>
		/// <param name="obj">Object that was previously queried from the class.</param>
		public override void Copy(BaseConfiguration obj)
		{
			// We don't have anything to copy
			return;
		}

		#region xml
		
		///////////////////////////////////////////////////////////
		// XML routines
		//

		/// <summary>
		/// Write the contents of the object to an XML file
		/// </summary>
		/// <param name="fileName">File name to create/write</param>
		/// <returns>LEC Defined Response</returns>
		public override LECResponse ToXML(string fileName)
		{
			// Open (create new) the file
			StreamWriter fileStream = File.CreateText(fileName);
			XmlTextWriter xmlWriter = new XmlTextWriter((TextWriter) fileStream);
			
			// Only failures while writing are caught and reported as FILE_TYPE_UNKNOWN. An
			// exception from File.CreateText above the try propagates to the caller.
			try
			{
				
				// We need to indent all the elements manually
				string indent = XmlHelper.Indent(0);

				// Write start of doc, config root node
				xmlWriter.WriteStartDocument();
				// The writer is not set to indent, so line breaks and tabs are emitted by hand
				// before each element.
				xmlWriter.WriteWhitespace("\r\n");
				xmlWriter.WriteStartElement("Data");
				// ConfigType and Version come from the values set in the constructor, for example
				// type "ControlConfigData" and rev "1.0".
				xmlWriter.WriteAttributeString("type", ConfigType);
				xmlWriter.WriteAttributeString("rev", Version);

				// Write out members
				xmlWriter.WriteWhitespace("\r\n" + indent + '\t');
				xmlWriter.WriteElementString("CorrFile1", CorrFile1);
				xmlWriter.WriteWhitespace("\r\n" + indent + '\t');
				xmlWriter.WriteElementString("CorrFile2", CorrFile2);
				xmlWriter.WriteWhitespace("\r\n" + indent + '\t');
				xmlWriter.WriteElementString("CorrFile3", CorrFile3);
				xmlWriter.WriteWhitespace("\r\n" + indent + '\t');
				xmlWriter.WriteElementString("CorrFile4", CorrFile4);
				xmlWriter.WriteWhitespace("\r\n" + indent + '\t');
				xmlWriter.WriteElementString("LaserFile", LaserFile);
				xmlWriter.WriteWhitespace("\r\n" + indent + '\t');
				xmlWriter.WriteElementString("LensFile", LensFile);

				xmlWriter.WriteWhitespace("\r\n" + indent + '\t');
				xmlWriter.WriteElementString("PerformanceFile", PerformanceFile);	
      
                xmlWriter.WriteWhitespace("\r\n" + indent + '\t');
				xmlWriter.WriteElementString("MotionFile", MotionFile);	

				xmlWriter.WriteWhitespace("\r\n" + indent + '\t');
				// bool.ToString writes "True" or "False", which Convert.ToBoolean accepts on load.
				xmlWriter.WriteElementString("MotfCapable", MotfCapable.ToString());
				xmlWriter.WriteWhitespace("\r\n" + indent + '\t');
				// The element for encoder calibration 1 is named "MotfEncoderCal", without the
				// "1". FromXML matches that exact name, so renaming it here would stop existing
				// files from loading this value.
				xmlWriter.WriteElementString("MotfEncoderCal", MotfEncoder1Cal.ToString(usCulture));
				xmlWriter.WriteWhitespace("\r\n" + indent + '\t');
				xmlWriter.WriteElementString("MotfEncoder2Cal", MotfEncoder2Cal.ToString(usCulture));
				xmlWriter.WriteWhitespace("\r\n" + indent + '\t');
				// MotfMode is stored as its integer value and cast back to the enum on load.
				// Renumbering MOTFMode members would change the meaning of saved files.
				xmlWriter.WriteElementString("MotfMode", ((int) MotfMode).ToString());

				xmlWriter.WriteWhitespace("\r\n" + indent + '\t');
				xmlWriter.WriteElementString("MotfDirection", MotfDirection.ToString());
				xmlWriter.WriteWhitespace("\r\n" + indent + '\t');
				xmlWriter.WriteElementString("MotfXCircleCenter", MotfXCircleCenter.ToString(usCulture));
				xmlWriter.WriteWhitespace("\r\n" + indent + '\t');
				xmlWriter.WriteElementString("MotfYCircleCenter", MotfYCircleCenter.ToString(usCulture));

				xmlWriter.WriteWhitespace("\r\n" + indent + '\t');
				xmlWriter.WriteElementString("AxisDACRange", AxisDACRange.ToString());

				xmlWriter.WriteWhitespace("\r\n" + indent + '\t');
				xmlWriter.WriteElementString("JumpPeriodOffset", JumpPeriodOffset.ToString());
				xmlWriter.WriteWhitespace("\r\n" + indent + '\t');
				xmlWriter.WriteElementString("MarkPeriodOffset", MarkPeriodOffset.ToString());

				xmlWriter.WriteWhitespace("\r\n" + indent + '\t');
				// ServoConfig is written as hex without a "0x" prefix, for example 255 becomes
				// "ff". FromXML reads it back with base 16, so both sides must keep the same
				// radix.
				xmlWriter.WriteElementString("ServoConfig", Convert.ToString(ServoConfig, 16));

				xmlWriter.WriteWhitespace("\r\n" + indent + '\t');
				xmlWriter.WriteElementString("AbortActiveHigh", AbortActiveHigh.ToString());

				xmlWriter.WriteWhitespace("\r\n" + indent + '\t');
				// The element is named "IntlockConfig" rather than the property name. The reader's
				// case at 780 must use the same spelling.
				xmlWriter.WriteElementString("IntlockConfig", InterlockConfig.ToString("X"));
           			
				xmlWriter.WriteWhitespace("\r\n" + indent + '\t');
				// The element is named "LaserPipelineDelay" while the property is PipelineDelay.
				// The reader's case at 786 matches this element name.
				xmlWriter.WriteElementString("LaserPipelineDelay", PipelineDelay.ToString());  
				xmlWriter.WriteWhitespace("\r\n" + indent + '\t');
				xmlWriter.WriteElementString("UserOutInit", UserOutInit.ToString("X")); 
         
				// Write end of doc
				xmlWriter.WriteWhitespace("\r\n" + indent);
				xmlWriter.WriteEndElement();
				xmlWriter.WriteEndDocument();

				xmlWriter.Close();
				fileStream.Close();
			}
			catch
			{
				if (xmlWriter != null)
					xmlWriter.Close();
				if (fileStream != null)
					fileStream.Close();
				return LECResponse.LEC_RESPONSE_FILE_TYPE_UNKNOWN;
			}
			return LECResponse.LEC_RESPONSE_OK;
		}

		/// <summary>
		/// Creates the object by reading values from an XML file
		/// </summary>
		/// <param name="fileName">File name to read</param>
		/// <returns>LEC Defined Response</returns>
		public override LECResponse FromXML(string fileName)
		{
			// First check to see if it exists
			if (!File.Exists(fileName))
			{
				Logging.Instance.Log(LoggingFlag.lf_Always, "CcontrollerConfig " + fileName + "missing");
				return LECResponse.LEC_RESPONSE_FILE_OPEN_FAIL;
			}
			
			// Open it for read
			StreamReader fileStream = new StreamReader(fileName);
			if (fileStream == null)
			{			
				Logging.Instance.Log(LoggingFlag.lf_Always, "CcontrollerConfig " + fileName + "failed to open");
				return LECResponse.LEC_RESPONSE_FILE_OPEN_FAIL;
			}

			// Open file and create an XmlTextReader
			XmlTextReader xmlReader = new XmlTextReader(fileStream);
			// With no resolver, external entities and DTDs referenced by the file are not fetched.
			xmlReader.XmlResolver = null;

			// The loop advances only in the else branch or inside a case. When a case sees no text
			// node, "continue" re-examines the node it just read without reading again. This
			// covers an empty element whose next node is another element.
			while (true)
			{
				if (xmlReader.NodeType == XmlNodeType.Element)
				{
					switch (xmlReader.Name)
					{
							#region element switches

						case "CorrFile1" :
							xmlReader.Read();
							if (xmlReader.NodeType != XmlNodeType.Text)
								continue;
							CorrFile1 = xmlReader.Value;
							break;

						case "CorrFile2" :
							xmlReader.Read();
							if (xmlReader.NodeType != XmlNodeType.Text)
								continue;
							CorrFile2 = xmlReader.Value;
							break;

						case "CorrFile3" :
							xmlReader.Read();
							if (xmlReader.NodeType != XmlNodeType.Text)
								continue;
							CorrFile3 = xmlReader.Value;
							break;

						case "CorrFile4" :
							xmlReader.Read();
							if (xmlReader.NodeType != XmlNodeType.Text)
								continue;
							CorrFile4= xmlReader.Value;
							break;

						case "LaserFile" :
							xmlReader.Read();
							if (xmlReader.NodeType != XmlNodeType.Text)
								continue;
							LaserFile = xmlReader.Value;
							break;

						case "LensFile" :
							xmlReader.Read();
							if (xmlReader.NodeType != XmlNodeType.Text)
								continue;
							LensFile = xmlReader.Value;
							break;

						case "MotionFile" :
							xmlReader.Read();
							if (xmlReader.NodeType != XmlNodeType.Text)
								continue;
							MotionFile = xmlReader.Value;
							break;

						case "PerformanceFile" :
							xmlReader.Read();
							if (xmlReader.NodeType != XmlNodeType.Text)
								continue;
							PerformanceFile = xmlReader.Value;
							break;

						case "MotfCapable" :
							xmlReader.Read();
							if (xmlReader.NodeType != XmlNodeType.Text)
								continue;
							MotfCapable = Convert.ToBoolean(xmlReader.Value);
							break;

						case "MotfEncoderCal" :
							xmlReader.Read();
							if (xmlReader.NodeType != XmlNodeType.Text)
								continue;
							MotfEncoder1Cal = Convert.ToDouble(xmlReader.Value, usCulture);
							break;

						case "MotfEncoder2Cal" :
							xmlReader.Read();
							if (xmlReader.NodeType != XmlNodeType.Text)
								continue;
							MotfEncoder2Cal = Convert.ToDouble(xmlReader.Value, usCulture);
							break;

						case "MotfMode" :
							xmlReader.Read();
							if (xmlReader.NodeType != XmlNodeType.Text)
								continue;
							MotfMode = (MOTFMode) Convert.ToInt32(xmlReader.Value);
							break;

						case "MotfDirection" :
							xmlReader.Read();
							if (xmlReader.NodeType != XmlNodeType.Text)
								continue;
							MotfDirection = Convert.ToInt16(xmlReader.Value);
							break;

						case "MotfXCircleCenter" :
							xmlReader.Read();
							if (xmlReader.NodeType != XmlNodeType.Text)
								continue;
							MotfXCircleCenter = Convert.ToDouble(xmlReader.Value, usCulture);
							break;

						case "MotfYCircleCenter" :
							xmlReader.Read();
							if (xmlReader.NodeType != XmlNodeType.Text)
								continue;
							MotfYCircleCenter = Convert.ToDouble(xmlReader.Value, usCulture);
							break;
						case "AxisDACRange" :
							xmlReader.Read();
							if (xmlReader.NodeType != XmlNodeType.Text)
								continue;
							AxisDACRange = Convert.ToInt32(xmlReader.Value, 16);
							break;
						case "JumpPeriodOffset" :
							xmlReader.Read();
							if (xmlReader.NodeType != XmlNodeType.Text)
								continue;
							JumpPeriodOffset = Convert.ToInt32(xmlReader.Value);
							break;
						case "MarkPeriodOffset" :
							xmlReader.Read();
							if (xmlReader.NodeType != XmlNodeType.Text)
								continue;
							MarkPeriodOffset = Convert.ToInt32(xmlReader.Value);
							break;

						case "ServoConfig" :
							xmlReader.Read();
							if (xmlReader.NodeType != XmlNodeType.Text)
								continue;
							ServoConfig = Convert.ToInt32(xmlReader.Value, 16);
							break;
						case "AbortActiveHigh":
		                    xmlReader.Read();
		                    if (xmlReader.NodeType != XmlNodeType.Text)
			                    continue;
                            AbortActiveHigh = Convert.ToBoolean(xmlReader.Value);
                            break; 
						case "IntlockConfig" :
							xmlReader.Read();
							if (xmlReader.NodeType != XmlNodeType.Text)
								continue;
                            InterlockConfig = Convert.ToInt32(xmlReader.Value, 16);
							break;
						case "LaserPipelineDelay" :
							xmlReader.Read();
							if (xmlReader.NodeType != XmlNodeType.Text)
								continue;
							PipelineDelay = Convert.ToInt32(xmlReader.Value);
							break;
						case "UserOutInit" :
							xmlReader.Read();
							if (xmlReader.NodeType != XmlNodeType.Text)
								continue;
							UserOutInit = Convert.ToInt32(xmlReader.Value, 16);
							break;
						// Unhandled elements, including the root "Data" element, are stepped over
						// with a single Read so their children still get visited.
						default:
							xmlReader.Read();
							break;
							#endregion
					}
				}
				else
				{
					// This is the only exit. The loop ends when Read reports the end of the
					// document.
					if (!(xmlReader.Read()))
						break;						
				}
			}
			
			// Close xml reader and file stream
			xmlReader.Close();
			fileStream.Close();
			return LECResponse.LEC_RESPONSE_OK;			
		}
		#endregion
	}

	//@}

}  
namespace CalriNo.MarkerLib.NET
{  

    //NOTE: .NET converter classes cache, don't need our own caching. 

	//! \defgroup prop Converters for Axis and DAQ configuration property pages.
	//!<p>These classes are used by .NET to manage placing a useful string into the 
	//! property list, and are only used by the axis and DAQ configuration dialogs. </p>
	//@{

	#region Property Converters
	

    /// <summary>
    /// Int converter that formats value with units
	/// This is used to display Dimensions using UnitsConverter.ConvertTo()
    /// </summary>
    internal sealed class IntDimensionConverter : Int32Converter
    {
		//! overrides CanConvertTo for int to string
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType) 
		{
			// Only conversion to string is offered, so the property grid shows text produced by
			// ConvertTo.
			return destType == typeof(string);
		}

		//! overrides ConvertTo for int to string
		public override object ConvertTo(ITypeDescriptorContext context,
			System.Globalization.CultureInfo culture, object value, Type destType) 
		{
			if (value == null)
				return base.ConvertTo(context, culture, value, destType);

			// Formatting with units is delegated to UnitsConverter; only a null value uses the
			// base converter.
			return UnitsConverter.ConvertTo(value);
		}

		//! overrides CanConvertFrom to string from int
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
		{
			return (srcType == typeof(string));
		}

		//! overrides ConvertFrom to string from int
		public override object ConvertFrom(ITypeDescriptorContext context,
			System.Globalization.CultureInfo culture, object value) 
		{
			if (value == null)
				return base.ConvertFrom(context, culture, value);

			// Parsing back is delegated to UnitsConverter with int as the target type.
			return UnitsConverter.ConvertFrom(value, typeof(int));
		}

	}  //end IntDimensionConverter


	/// <summary>
	/// Int converter that converts int to string formatted LEC error code
	/// </summary>
	internal sealed class LECErrorCodeConverter : Int32Converter
	{
		//! overrides CanConvertTo for int to string
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType) 
		{
			return destType == typeof(string);
		}
		
		//! overrides ConvertTo for int to string
		public override object ConvertTo(ITypeDescriptorContext context,
			System.Globalization.CultureInfo culture, object value, Type destType)
		{
			// Non-int values fall back to the base Int32Converter formatting.
			if ((value == null) || !(value is int))
				return base.ConvertTo(context, culture, value, destType);

			int errorCode = (int)value;
			// Codes of 8001 and above are shown as ServerEvents names; lower codes are shown as
			// LECResponse names. A code with no matching member prints as its number.
			if (errorCode >= 8001)
				return ((ServerEvents)errorCode).ToString();

			return ((LECResponse)errorCode).ToString();	// Identify this code
		}

		//! overrides CanConvertFrom for strings to int, not supported
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
		{
			// Returning false makes the property grid treat the value as not editable from text.
			return false;
		}

		//! overrides ConvertFrom for string to int, not supported
		public override object ConvertFrom(ITypeDescriptorContext context,
			System.Globalization.CultureInfo culture, object value) 
		{
			return base.ConvertFrom(context, culture, value);
		}

	}  //end LECErrorCodeConverter

	/// <summary>
	/// Int converter that converts int to string formatted voltage with "V" appended.
	/// Value is from range of 0 to 0xFF.
	/// </summary>
	internal sealed class VoltageConverter : Int32Converter
    {
		//! overrides CanConvertTo for int to string
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType) 
		{
			return destType == typeof(string);
		}

		//! overrides ConvertTo for int to string
		public override object ConvertTo(ITypeDescriptorContext context,
			System.Globalization.CultureInfo culture, object value, Type destType) 
		{
			if (value == null)
				return base.ConvertTo(context, culture, value, destType);

			int intVal = (int)value;
			// The byte-range value maps linearly onto 0 to 10 V. For example 255 gives 10.0 and
			// 128 gives about 5.02.
			double tempval = intVal/255.0*10;
			return UnitsConverter.FormatVoltage(tempval);
		}

		//! overrides CanConvertFrom for string to int
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
		{
			return (srcType == typeof(string));
		}

		//! overrides ConvertFrom for string to int
		public override object ConvertFrom(ITypeDescriptorContext context,
			System.Globalization.CultureInfo culture, object value) 
		{
			if (value == null)
				return base.ConvertFrom(context, culture, value);

			// The input string is parsed with the current thread culture.
			double temp = Convert.ToDouble(value);
			// This is the inverse scaling, truncated toward zero. For example 5 V gives 127, not
			// 128, so a round trip can drop one step.
			return (int)(temp/10.0*255);
		}

	}  //end VoltageConverter

	/// <summary>
	/// Int converter for converting interlock status to on/off
	/// </summary>
	internal sealed class EVRARIAInterlockStatusConverter : UInt32Converter
	{
		//! overrides CanConvertTo for UInt32 to string
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType) 
		{
			return destType == typeof(string);
		}
		
		//! overrides ConvertTo for UInt32 to string
		public override object ConvertTo(ITypeDescriptorContext context,
			System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (value == null)
				return base.ConvertTo(context, culture, value, destType);

			// Zero selects one localized string and any nonzero status selects the other.
			if ((uint)value == (uint)0)
				return LocStr.GetLocStr(1);

			return  LocStr.GetLocStr(4272);
		}

		//! overrides CanConvertFrom for strings to int, not supported
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
		{
			// Conversion from text is refused, so the status is display-only.
			return false;
		}

	}  //end EVRARIAInterlockStatusConverter

	/// <summary>
	/// Int converter that converts the time in microseconds to seconds;
	/// </summary>
	internal sealed class TimeDurationConverter : Int32Converter
	{
		//! overrides CanConvertTo for int to string
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType) 
		{
			return destType == typeof(string);
		}
		
		//! overrides ConvertTo for int to string
		public override object ConvertTo(ITypeDescriptorContext context,
			System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (value == null)
				return base.ConvertTo(context, culture, value, destType);

			int microSeconds = (int)value;

			// Convert it to seconds
			return System.Convert.ToString(microSeconds/1000);
		}

		//! overrides CanConvertFrom for strings to int
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
		{
			return (srcType == typeof(string));
		}

		//! overrides ConvertFrom for string to int
		public override object ConvertFrom(ITypeDescriptorContext context,
			System.Globalization.CultureInfo culture, object value) 
		{
			if (value == null)
				return base.ConvertFrom(context, culture, value);

			// Convert from Seconds to microseconds
			int milliSeconds = Convert.ToInt32(value);
			// The entered value is multiplied by 1000, so 2 stores 2000. Values above about
			// 2147483 overflow int.
			return milliSeconds*1000;
		}

	}  //end TimeDurationConverter

	#endregion
}
	//@}
