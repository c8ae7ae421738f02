using System;

using System.IO;
using System.Security.Cryptography;
using System.Xml;
using CalriNo.LECCommonLib;
using CalriNo.SolbeLia;
using XmlHelper = CalriNo.SolbeLia.XmlHelper;
using CalriNo.LECDefinitions;


namespace CalriNo.MarkerLibrary
{
    /// <summary>
    /// Keeps one controller's settings and maps them to and from a "Data" element whose type
    /// attribute is "ControlConfigData" and whose rev attribute is "2.0", both passed to the base
    /// class. The field initialisers below are the values left in place when the file omits an
    /// element or its text is empty.
    /// </summary>
    public sealed class Controller: LECBaseConfiguration
    {
        #region Private Elements
     
        private string corrFile1 = "NoCorrection";
        private string corrFile2 = "NoCorrection";
        private string corrFile3 = "NoCorrection";
        private string corrFile4 = "NoCorrection";
        private string laserFile = "laser100";
        private string lensFile = "NoCorrection_config";
        private string userFile = "LECUser";
        private string performanceFile = "LECGlobalConfig";
        private string motionFile = "motion001";
        private bool motfCapable = true;
        private bool motfSimMode = false;
        private double motfEncoderCal = 1.0;
        private RestrictedRotation motfDirection;
        private float motfXCircleCenter = 0;
        private float motfYCircleCenter = 0;
        /// <summary>
        /// Packed DAC range for both axes. The XY choice is stored as the DACRange.MedRange or
        /// DACRange.FullRange value, and the Z choice as 4 (medium) or 8 (full). No bit set means
        /// low range. FromXML and ToXML persist this int, not the two enum fields.
        /// </summary>
        private int axisDACRange = (int)DACRange.MedRange;
        /// <summary>
        /// This field is only a cache of the XY part of axisDACRange. It is refreshed by the
        /// XYAxisDACRange getter and setter, not by FromXML.
        /// </summary>
        private DACRange xyAxisDACRange = DACRange.MedRange;
        /// <summary>
        /// This field is only a cache of the Z part of axisDACRange. It is refreshed by the
        /// ZAxisDACRange getter and setter, not by FromXML, and it starts at the enum's default
        /// value.
        /// </summary>
        private DACRange zAxisDACRange;
        private int jumpPeriodOffset = 0;
        private int markPeriodOffset = 0;
        /// <summary>
        /// Bit-field values. They are saved and read as hexadecimal text.
        /// </summary>
        private int servoConfig = 0x00;
        private int interlockConfig = 0x00;
        private int laserPipelineDelay = 0;
        private int userOutInit = 0;

        #endregion Private Elements

        #region Construction / Destruction

        public Controller( ConnectionSession connectionSession, string localIPAddress,
            string nodeIPAddress, string configFileName, string nodeConfigFilePath ) :
            base( connectionSession, "ControlConfigData", "2.0", localIPAddress,
                                   nodeIPAddress, configFileName, nodeConfigFilePath)
            {}
    
        #endregion Construction / Destruction

        #region Public Elements

        // Properties
        //
        // corrFile1
        // 
        // parameters that changes global correction imformation
        public string CorrFile1
        {
            get
            {
                return this.corrFile1;
            }
            set
            {
                this.corrFile1 = value;
            }
        }

        // corrFile2
        // 
        // parameters that changes global correction imformation
        public string CorrFile2
        {
            get
            {
                return this.corrFile2;
            }
            set
            {
                this.corrFile2 = value;
            }
        }

        // corrFile3
        // 
        // parameters that changes global correction imformation
        public string CorrFile3
        {
            get
            {
                return this.corrFile3;
            }
            set
            {
                this.corrFile3 = value;
            }
        }

        // corrFile4
        // 
        // parameters that changes global correction imformation
        public string CorrFile4
        {
            get
            {
                return this.corrFile4;
            }
            set
            {
                this.corrFile4 = value;
            }
        }


        // LaserFile
        // 
        // parameters that changes global leser attributes
        public string LaserFile
        {
            get
            {
                return this.laserFile;
            }
            set
            {
                this.laserFile = value;
            }
        }

        // LensFile
        // 
        // parameters that changes global lens correction table
        public string LensFile
        {
            get
            {
                return this.lensFile;
            }
            set
            {
                this.lensFile = value;
            }
        }

        public string UserFile
        {
            get
            {
                return this.userFile;
            }
            set
            {
                this.userFile = value;
            }
        }

        public string PerformanceFile
        {
            get
            {
                return this.performanceFile;
            }
            set
            {
                this.performanceFile = value;
            }
        }

        public string MotionFile
        {
            get
            {
                return this.motionFile;
            }
            set
            {
                this.motionFile = value;
            }
        }

        public bool MotfCapable
        {
            get
            {
                return this.motfCapable;
            }
            set
            {
                this.motfCapable = value;
            }
        }

        public double MotfEncoderCal
        {
            get
            {
                return this.motfEncoderCal;
            }
            set
            {
                this.motfEncoderCal = value;
            }
        }

        public bool MotfSimMode
        {
            get
            {
                return this.motfSimMode;
            }
            set
            {
                this.motfSimMode = value;
            }
        }

        public RestrictedRotation MotfScanDirection
        {
            get
            {
                return this.motfDirection;
            }
            set
            {
                this.motfDirection = value;
            }
        }

        public float MotfXCircleCenter
        {
            get
            {
                return this.motfXCircleCenter;
            }
            set
            {
                this.motfXCircleCenter = value;
            }
        }

        public float MotfYCircleCenter
        {
            get
            {
                return this.motfYCircleCenter;
            }
            set
            {
                this.motfYCircleCenter = value;
            }
        }


        //
        // AxisDACRange
        // indicates which DAC is being used for a given axis.  1 = medium range, 2 = full range, 0 = low range
        //
        public DACRange XYAxisDACRange
        {
            get
            {
                // The medium bit is tested before the full bit, so if both bits are set the axis
                // reads as medium range.
                if ((this.axisDACRange & (int)DACRange.MedRange) > 0)
                    this.xyAxisDACRange = DACRange.MedRange;
                else if ((this.axisDACRange & (int)DACRange.FullRange) > 0)
                    this.xyAxisDACRange = DACRange.FullRange;
                else
                    this.xyAxisDACRange = DACRange.LowRange;
                return this.xyAxisDACRange;
            }
            set
            {
                this.xyAxisDACRange = value;
                // The packed value is rebuilt from scratch using both enum fields, after the Z
                // cache is refreshed from the current packed value. For example, XY = FullRange
                // with Z at MedRange gives (int)DACRange.FullRange + 4.
                this.zAxisDACRange = this.ZAxisDACRange;
                this.axisDACRange = 0;
                if (this.xyAxisDACRange == DACRange.MedRange)
                    this.axisDACRange += (int)DACRange.MedRange;
                if (this.xyAxisDACRange == DACRange.FullRange)
                    this.axisDACRange += (int)DACRange.FullRange;
                if (this.zAxisDACRange == DACRange.MedRange)
                    this.axisDACRange += 4;
                if (this.zAxisDACRange == DACRange.FullRange)
                    this.axisDACRange += 8;
            }
        }

        //
        // AxisDACRange
        // indicates which DAC is being used for a given axis.  1 = medium range, 2 = full range, 0 = low range
        //
        public DACRange ZAxisDACRange
        {
            get
            {
                // Only bits 4 and 8 belong to Z. The medium bit 4 wins if both are set.
                if ((this.axisDACRange & 4) > 0)
                    this.zAxisDACRange = DACRange.MedRange;
                else if ((this.axisDACRange & 8) > 0)
                    this.zAxisDACRange = DACRange.FullRange;
                else
                    this.zAxisDACRange = DACRange.LowRange;
                return this.zAxisDACRange;
            }
            set
            {
                this.zAxisDACRange = value;
                // The packed value is rebuilt the same way as in the XY setter, after the XY cache
                // is refreshed from the current axisDACRange.
                // For example, Z = FullRange with XY at MedRange gives
                // (int)DACRange.MedRange + 8.
                this.xyAxisDACRange = this.XYAxisDACRange;
                this.axisDACRange = 0;
                if (this.xyAxisDACRange == DACRange.MedRange)
                    this.axisDACRange += (int) DACRange.MedRange;
                if (this.xyAxisDACRange == DACRange.FullRange)
                    this.axisDACRange += (int)DACRange.FullRange;
                if (this.zAxisDACRange == DACRange.MedRange)
                    this.axisDACRange += 4;
                if (this.zAxisDACRange == DACRange.FullRange)
                    this.axisDACRange += 8;
            }
        }

        //
        // JumpPeriodOffset
        //
        // Define the jump period to be lengthen or shorten
        public int JumpPeriodOffset
        {
            get
            {
                return this.jumpPeriodOffset;
            }
            set
            {
                this.jumpPeriodOffset = value;
            }
        }

        //
        // MarkPeriodOffset
        //
        // Define the mark period to be lengthen or shorten
        public int MarkPeriodOffset
        {
            get
            {
                return this.markPeriodOffset;
            }
            set
            {
                this.markPeriodOffset = value;
            }
        }

        public int ServoConfig
        {
            get
            {
                return this.servoConfig;
            }
            set
            {
                this.servoConfig = value;
            }
        }

        public int InterlockConfig
        {
            get
            {
                return this.interlockConfig;
            }
            set
            {
                this.interlockConfig = value;
            }
        }

        public int LaserPipelineDelay
        {
            get
            {
                return this.laserPipelineDelay;
            }
            set
            {
                this.laserPipelineDelay = value;
            }
        }

        public int UserOutInit
        {
            get
            {
                return this.userOutInit;
            }
            set
            {
                this.userOutInit = value;
            }
        }



        //
        // FromXML
        //
        // Constructs this process configuration settings from an XML file on disk
        protected override LECResponse FromXML(string fileName)
        {
            // verify the input file exists
            if (!File.Exists(fileName))
            {
                // A missing file is reported as FILE_OPEN and leaves every setting unchanged.
                Logging.Instance.Log(LoggingFlag.Misc, "Controller::FromXML " + fileName + "missing");
                return LECResponse.FILE_OPEN;
            }

            // open a .NET file-I/O stream reader and wrap it with an XML text reader
            StreamReader theFile = new StreamReader(fileName);

            // make sure the file was opened successfully
            if (theFile == null)
            {
                Logging.Instance.Log(LoggingFlag.Misc, "Controller::FromXML " + fileName + "streamreader");
                return LECResponse.FILE_OPEN;
            }

            // A reader over the StreamReader. Both the reader and the stream are closed on the
            // normal and invalid-type paths.
            XmlTextReader xmlReader = new XmlTextReader(theFile);
            // With no resolver, external entities and DTD references in the file are not fetched.
            xmlReader.XmlResolver = null;

            // scan input for child nodes of the 'Data' node
            while (true)
            {
                // Loop rule: a case that reads ahead to the element's text uses continue, so the
                // node now under the reader is examined without another Read. Cases that do not
                // read ahead fall through to the Read below. An empty element yields no Text node,
                // so its setting keeps its previous value.
                if (xmlReader.NodeType == XmlNodeType.Element)
                {
                    switch (xmlReader.Name)
                    {
                        case ("Data"):
                            String fileType = xmlReader.GetAttribute("type");

                            // The type attribute must match this object's Type exactly, using an
                            // ordinal comparison. Any other file is rejected as INV_FILE before
                            // any settings are read, because "Data" is the root element and comes
                            // first.
                            if (fileType.CompareTo(Type) != 0)
                            {
                                // its not the right kind of file.  Stop
                                xmlReader.Close();
                                theFile.Close();
                                return LECResponse.INV_FILE;
                            }
                            break;

                        case ("CorrFile1"):
                            // move to #text of node
                            xmlReader.Read();

                            if (xmlReader.NodeType == XmlNodeType.Text)
                            {
                                this.CorrFile1 = xmlReader.Value;
                            }
                            // skip the move to the next node b/c we already moved past #text
                            continue;

                        case ("CorrFile2"):
                            // move to #text of node
                            xmlReader.Read();

                            if (xmlReader.NodeType == XmlNodeType.Text)
                            {
                                this.CorrFile2 = xmlReader.Value;
                            }
                            // skip the move to the next node b/c we already moved past #text
                            continue;

                        case ("CorrFile3"):
                            // move to #text of node
                            xmlReader.Read();

                            if (xmlReader.NodeType == XmlNodeType.Text)
                            {
                                this.CorrFile3 = xmlReader.Value;
                            }
                            // skip the move to the next node b/c we already moved past #text
                            continue;

                        case ("CorrFile4"):
                            // move to #text of node
                            xmlReader.Read();

                            if (xmlReader.NodeType == XmlNodeType.Text)
                            {
                                this.CorrFile4 = xmlReader.Value;
                            }
                            continue;


                        case ("LaserFile"):
                            // move to #text of node
                            xmlReader.Read();

                            if (xmlReader.NodeType == XmlNodeType.Text)
                            {
                                this.LaserFile = xmlReader.Value;
                            }
                            // skip the move to the next node b/c we already moved past #text
                            continue;

                        case ("LensFile"):
                            // move to #text of node
                            xmlReader.Read();

                            if (xmlReader.NodeType == XmlNodeType.Text)
                            {
                                this.LensFile = xmlReader.Value;
                            }
                            // skip the move to the next node b/c we already moved past #text
                            continue;

                        case ("UserFile"):
                            // move to #text of node
                            xmlReader.Read();

                            if (xmlReader.NodeType == XmlNodeType.Text)
                            {
                                this.UserFile = xmlReader.Value;
                            }
                            // skip the move to the next node b/c we already moved past #text
                            continue;


                        case ("PerformanceFile"):
                            // move to #text of node
                            xmlReader.Read();

                            if (xmlReader.NodeType == XmlNodeType.Text)
                            {
                                this.PerformanceFile = xmlReader.Value;
                            }
                            // skip the move to the next node b/c we already moved past #text
                            continue;

                        case ("MotionFile"):
                            // move to #text of node
                            xmlReader.Read();

                            if (xmlReader.NodeType == XmlNodeType.Text)
                            {
                                this.MotionFile = xmlReader.Value;
                            }
                            // skip the move to the next node b/c we already moved past #text
                            continue;


                        case ("MotfCapable"):
                            // move to #text of node
                            xmlReader.Read();

                            if (xmlReader.NodeType == XmlNodeType.Text)
                            {
                                // Convert.ToBoolean accepts "True" or "False" in any letter case,
                                // which matches the bool.ToString output written by ToXML. Any
                                // other text throws.
                                this.MotfCapable = Convert.ToBoolean(xmlReader.Value);
                            }
                            // skip the move to the next node b/c we already moved past #text
                            continue;


                        case ("MotfDirection"):
                            // move to #text of node
                            xmlReader.Read();

                            if (xmlReader.NodeType == XmlNodeType.Text)
                            {
                                // Enum.Parse here is case-sensitive and takes the member name that
                                // ToXML writes. An unknown name throws.
                                this.MotfScanDirection = (RestrictedRotation) Enum.Parse(typeof(RestrictedRotation), xmlReader.Value);
                            }
                            // skip the move to the next node b/c we already moved past #text
                            continue;


                        case ("AxisDACRange"):
                            // move to #text of node
                            xmlReader.Read();

                            if (xmlReader.NodeType == XmlNodeType.Text)
                            {
                                try
                                {
                                    // The value is read as base 16 to match the "X" format used in
                                    // ToXML. For example, 12 is stored as "C". Unparsable text
                                    // falls back to the medium-range value rather than failing the
                                    // load.
                                    this.axisDACRange = Convert.ToInt32(xmlReader.Value, 16);
                                }
                                catch (Exception)
                                {
                                    this.axisDACRange = (int)DACRange.MedRange;
                                }
                            }
                            // skip the move to the next node b/c we already moved past #text
                            continue;

                        case ("JumpPeriodOffset"):
                            // move to #text of node
                            xmlReader.Read();

                            if (xmlReader.NodeType == XmlNodeType.Text)
                            {
                                // Read as decimal, matching Convert.ToString in ToXML. Bad text
                                // throws, because this case has no fallback.
                                this.JumpPeriodOffset = Convert.ToInt32(xmlReader.Value);
                            }
                            // skip the move to the next node b/c we already moved past #text
                            continue;

                        case ("MarkPeriodOffset"):
                            // move to #text of node
                            xmlReader.Read();

                            if (xmlReader.NodeType == XmlNodeType.Text)
                            {
                                this.MarkPeriodOffset = Convert.ToInt32(xmlReader.Value);
                            }
                            // skip the move to the next node b/c we already moved past #text
                            continue;

                        case ("ServoConfig"):
                            // move to #text of node
                            xmlReader.Read();

                            if (xmlReader.NodeType == XmlNodeType.Text)
                            {
                                try
                                {
                                    // Hexadecimal round trip, as with AxisDACRange. Bad text
                                    // resets the value to zero.
                                    this.ServoConfig = Convert.ToInt32(xmlReader.Value, 16);
                                }
                                catch (Exception)
                                {
                                    this.ServoConfig = 0x00;
                                }
                            }
                            // skip the move to the next node b/c we already moved past #text
                            continue;

                        // The element name is "IntlockConfig", not "InterlockConfig". ToXML writes
                        // the same tag, so the two must be changed together.
                        case ("IntlockConfig"):
                            // move to #text of node
                            xmlReader.Read();

                            if (xmlReader.NodeType == XmlNodeType.Text)
                            {
                                try
                                {
                                    this.InterlockConfig = Convert.ToInt32(xmlReader.Value, 16);
                                }
                                catch (Exception)
                                {
                                    this.InterlockConfig = 0x00;
                                }
                            }
                            // skip the move to the next node b/c we already moved past #text
                            continue;

                        case ("LaserPipelineDelay"):
                            // move to #text of node
                            xmlReader.Read();

                            if (xmlReader.NodeType == XmlNodeType.Text)
                            {
                                this.LaserPipelineDelay = Convert.ToInt32(xmlReader.Value);
                            }
                            // skip the move to the next node b/c we already moved past #text
                            continue;

                        case ("UserOutInit"):
                            // move to #text of node
                            xmlReader.Read();

                            if (xmlReader.NodeType == XmlNodeType.Text)
                            {
                                try
                                {
                                    // Hexadecimal round trip. Bad text resets the value to 0.
                                    this.UserOutInit = Convert.ToInt32(xmlReader.Value, 16);
                                }
                                catch (Exception)
                                {
                                    this.UserOutInit = 0x00;
                                }
                            }
                            // skip the move to the next node b/c we already moved past #text
                            continue;

                        case ("MotfEncoderCal"):
                            // move to #text of node
                            xmlReader.Read();

                            if (xmlReader.NodeType == XmlNodeType.Text)
                            {
                                this.MotfEncoderCal = Convert.ToDouble(xmlReader.Value, usCulture);
                            }
                            // skip the move to the next node b/c we already moved past #text
                            continue;

                        case ("MotfMode"):
                            // move to #text of node
                            xmlReader.Read();

                            if (xmlReader.NodeType == XmlNodeType.Text)
                            {
                                // ToXML writes "True"/"False"; the node's files hold the MOTFMode number (odd = simulated).
                                int iMode;
                                this.MotfSimMode = int.TryParse(xmlReader.Value, out iMode) ? (iMode & 1) != 0 : Convert.ToBoolean(xmlReader.Value);
                            }
                            // skip the move to the next node b/c we already moved past #text
                            continue;

                        case ("MotfXCircleCenter"):
                            // move to #text of node
                            xmlReader.Read();

                            if (xmlReader.NodeType == XmlNodeType.Text)
                            {
                                this.MotfXCircleCenter = Convert.ToSingle(xmlReader.Value, usCulture);
                            }
                            // skip the move to the next node b/c we already moved past #text
                            continue;

                        case ("MotfYCircleCenter"):
                            // move to #text of node
                            xmlReader.Read();

                            if (xmlReader.NodeType == XmlNodeType.Text)
                            {
                                this.MotfYCircleCenter = Convert.ToSingle(xmlReader.Value, usCulture);
                            }
                            // skip the move to the next node b/c we already moved past #text
                            continue;

                        // Elements not matched above, including the "Data" wrapper itself, are
                        // stepped over by the Read below.
                        default:
                            break;

                    }

                    // Consumes this element node before the loop looks at the next one. The return
                    // value is not checked here; the else branch stops the loop once Read reports
                    // the end of input.
                    xmlReader.Read();  // move to the next XML node, which might be the end of a group of nodes
                }
                else    // don't do anything if the node isn't an XML element type
                {
                    // Non-element nodes such as whitespace, end tags and the XML declaration are
                    // only skipped. Read returns false at end of input, which is the only way out
                    // of the loop.
                    if (xmlReader.Read() == false)
                    {
                        // bust out of the while loop when there aren't any nodes left to process
                        break;
                    }
                }

            } // while

            xmlReader.Close();
            theFile.Close();

            // clean up memory consumption
            xmlReader = null;
            theFile = null;

            return LECResponse.SUCCESS;
        }

        //
        // ToXML
        //
        // Dumps this laser configuration settings to an XML file on disk
        protected override LECResponse ToXML(string fileName)
        {
            // declare and initialize all XML node strings
            String xmlIntent = XmlHelper.Indent(0);

            // open a .NET file-I/O stream writer and wrap it with an XML text writer
            StreamWriter theFile = File.CreateText(fileName);
            // File.CreateText truncates any existing file, so the previous settings are gone as
            // soon as writing starts.
            XmlTextWriter xmlWriter = new XmlTextWriter(theFile);

            // write the settings for this object to the specified output stream

            xmlWriter.WriteStartDocument();
            // The whitespace calls only affect layout. FromXML ignores every node that is not an
            // element, so changing them does not change what is loaded.
            xmlWriter.WriteWhitespace("\r\n");

            xmlWriter.WriteStartElement("Data");
            // Type and Version are the values FromXML checks against. Only the type attribute is
            // compared on read.
            xmlWriter.WriteAttributeString("type", this.Type);
            xmlWriter.WriteAttributeString("rev", this.Version);
            xmlWriter.WriteWhitespace("\r\n");

            // write all of the data into the element
            xmlWriter.WriteElementString("CorrFile1", this.CorrFile1);
            xmlWriter.WriteWhitespace("\r\n" + xmlIntent + "\t");
            xmlWriter.WriteWhitespace("\t");
            xmlWriter.WriteElementString("CorrFile2", this.CorrFile2);
            xmlWriter.WriteWhitespace("\r\n" + xmlIntent + "\t");
            xmlWriter.WriteWhitespace("\t");
            xmlWriter.WriteElementString("CorrFile3", this.CorrFile3);
            xmlWriter.WriteWhitespace("\r\n" + xmlIntent + "\t");
            xmlWriter.WriteWhitespace("\t");
            xmlWriter.WriteElementString("CorrFile4", this.CorrFile4);
            xmlWriter.WriteWhitespace("\r\n" + xmlIntent + "\t");
            xmlWriter.WriteWhitespace("\t");
            xmlWriter.WriteElementString("LaserFile", this.LaserFile);
            xmlWriter.WriteWhitespace("\r\n" + xmlIntent + "\t");
            xmlWriter.WriteWhitespace("\t");
            xmlWriter.WriteElementString("LensFile", this.LensFile);
            xmlWriter.WriteWhitespace("\r\n" + xmlIntent + "\t");
            xmlWriter.WriteWhitespace("\t");
            xmlWriter.WriteElementString("UserFile", this.UserFile);
            xmlWriter.WriteWhitespace("\r\n" + xmlIntent + "\t");
            xmlWriter.WriteWhitespace("\t");
            xmlWriter.WriteElementString("PerformanceFile", this.PerformanceFile);
            xmlWriter.WriteWhitespace("\r\n" + xmlIntent + "\t");
            xmlWriter.WriteWhitespace("\t");
            xmlWriter.WriteElementString("MotionFile", this.MotionFile);
            xmlWriter.WriteWhitespace("\r\n" + xmlIntent + "\t");
            xmlWriter.WriteWhitespace("\t");
            xmlWriter.WriteElementString("MotfCapable", this.MotfCapable.ToString());
            xmlWriter.WriteWhitespace("\r\n" + xmlIntent + "\t");
            xmlWriter.WriteWhitespace("\t");
            // Floating-point values are written with usCulture, so the decimal separator does not
            // depend on the machine's locale.
            xmlWriter.WriteElementString("MotfEncoderCal", Convert.ToString(this.MotfEncoderCal, usCulture));
            xmlWriter.WriteWhitespace("\r\n" + xmlIntent + "\t");
            xmlWriter.WriteWhitespace("\t");
            xmlWriter.WriteElementString("MotfMode", this.MotfSimMode.ToString());
            xmlWriter.WriteWhitespace("\r\n" + xmlIntent + "\t");
            xmlWriter.WriteWhitespace("\t");
            xmlWriter.WriteElementString("MotfDirection", this.MotfScanDirection.ToString());
            xmlWriter.WriteWhitespace("\r\n" + xmlIntent + "\t");
            xmlWriter.WriteWhitespace("\t");
            xmlWriter.WriteElementString("MotfXCircleCenter", Convert.ToString(this.MotfXCircleCenter, usCulture));
            xmlWriter.WriteWhitespace("\r\n" + xmlIntent + "\t");
            xmlWriter.WriteWhitespace("\t");
            xmlWriter.WriteElementString("MotfYCircleCenter", Convert.ToString(this.MotfYCircleCenter, usCulture));
            xmlWriter.WriteWhitespace("\r\n" + xmlIntent + "\t");
            xmlWriter.WriteWhitespace("\t");
            // Written with "X", so FromXML must parse this as hexadecimal. The packed int is saved
            // rather than the two enum properties.
            xmlWriter.WriteElementString("AxisDACRange", this.axisDACRange.ToString("X"));
            xmlWriter.WriteWhitespace("\r\n" + xmlIntent + "\t");
            xmlWriter.WriteWhitespace("\t");
            xmlWriter.WriteElementString("JumpPeriodOffset", Convert.ToString(this.JumpPeriodOffset));
            xmlWriter.WriteWhitespace("\r\n" + xmlIntent + "\t");
            xmlWriter.WriteWhitespace("\t");
            xmlWriter.WriteElementString("MarkPeriodOffset", Convert.ToString(this.MarkPeriodOffset));
            xmlWriter.WriteWhitespace("\r\n" + xmlIntent + "\t");
            xmlWriter.WriteWhitespace("\t");
            // Each "X"-formatted value here pairs with a base-16 parse in FromXML. Changing either
            // format breaks the round trip.
            xmlWriter.WriteElementString("ServoConfig", this.ServoConfig.ToString("X"));
            xmlWriter.WriteWhitespace("\r\n" + xmlIntent + "\t");
            xmlWriter.WriteWhitespace("\t");
            xmlWriter.WriteElementString("IntlockConfig", this.InterlockConfig.ToString("X"));
            xmlWriter.WriteWhitespace("\r\n" + xmlIntent + "\t");
            xmlWriter.WriteWhitespace("\t");
            xmlWriter.WriteElementString("LaserPipelineDelay", Convert.ToString(this.LaserPipelineDelay));
            xmlWriter.WriteWhitespace("\r\n" + xmlIntent + "\t");
            xmlWriter.WriteWhitespace("\t");
            xmlWriter.WriteElementString("UserOutInit", this.UserOutInit.ToString("X"));
            xmlWriter.WriteWhitespace("\r\n" + xmlIntent + "\t");
            xmlWriter.WriteWhitespace("\r\n");

            // end of element
            xmlWriter.WriteEndElement();     //Data

            // Closes any elements still open. Data has already been ended above.
            xmlWriter.WriteEndDocument();

            // close the file-I/O stream and clean up memory consumption
            xmlWriter.Close();
            // Closing the writer flushes the output. Skipping it can leave the file empty or cut
            // short.
            theFile.Close();

            xmlWriter = null;
            theFile = null;

            return LECResponse.SUCCESS;
        }
        #endregion Public Elements
    }
}
