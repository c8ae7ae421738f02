/*
 * Keeps a list of motion axis objects built from an XML configuration file. It passes connect,
 * controller setup, abort and disconnect calls to each axis in list order. LoadConfigFile creates
 * a fresh list before the base load runs. FromXML fills that list by creating an axis object at
 * each ControllerType element and assigning the field elements that follow to it. ToXML writes the
 * list back as Axis1, Axis2 and so on, with ControllerType first in each block so a reload
 * rebuilds the same axes in the same order. The remaining public methods find an axis by Name
 * through IndexOf and return that axis's own response code.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;
using CalriNo.SolbeLia;
using XmlHelper = CalriNo.SolbeLia.XmlHelper;

namespace CalriNo.MarkerLibrary
{
    /// <summary>
    /// Configuration object for the motion axes. Loading, saving and node and file settings come
    /// from LECBaseConfiguration, and FromXML and ToXML here supply this file's element layout. The
    /// axis list is shared by nearly every member below and is created only in LoadConfigFile, so
    /// that call has to come before any member that reads the list.
    /// </summary>
    public sealed class MotionManager : LECBaseConfiguration
    {
        /// <summary>
        /// Axes in the order they were loaded or added; positions in this list are the indices
        /// GetMotionObject accepts and IndexOf returns. Null until LoadConfigFile assigns it.
        /// </summary>
        private ArrayList currentMotionAxisList;
        /// <summary>
        /// Controller type names this manager can build; the constructor fills it with one entry,
        /// so DriverCount is 1 and GetDriverName returns a name only for index 0.
        /// </summary>
        private ArrayList legalDriverList;
        /// <summary>
        /// When true, SendCommandToObject answers every call with MOTIONCMD_CANCEL; only the
        /// JobTerminated setter changes it, and the other wrapper methods ignore it.
        /// </summary>
        private bool jobTerminated;       
        #region Constructor and VAR Access
        /// <summary>
        /// Passes "MotionConfigData" and "1.0" to the base configuration together with the
        /// connection and file settings; the axis list is not created here, only the driver list.
        /// </summary>
        public MotionManager(ConnectionSession connectionSession, string localIPAddress, string nodeIPAddress, string configFileName, string nodeConfigFilePath)
            : base(connectionSession, "MotionConfigData", "1.0", localIPAddress, nodeIPAddress, configFileName, nodeConfigFilePath)	
        {
            legalDriverList = new ArrayList();
            // The single accepted driver is the model name reported by IMSmDrive, the same string
            // FromXML and GetNewMotionObject compare against.
            legalDriverList.Add(Driver_IMSMDrivePlus);
        }

        /// <summary>
        /// Controller type string that FromXML matches against ControllerType text and
        /// GetNewMotionObject matches against driverName; both use String.Compare, which is
        /// case-sensitive, so the text must match exactly.
        /// </summary>
        public string Driver_IMSMDrivePlus
        {
            get { return IMSmDrive.DeviceModelName; }
        }

        /// <summary>
        /// Write-only; the value is read by SendCommandToObject before each command is forwarded.
        /// </summary>
        public bool JobTerminated
        {
            set { jobTerminated = value; }
        }

        /// <summary>
        /// Reading this before LoadConfigFile throws a NullReferenceException, because the list is
        /// still null.
        /// </summary>
        public int AxisCount
        {
            get { return currentMotionAxisList.Count; }
        }

        public int DriverCount
        {
            get { return legalDriverList.Count; }
        }
        #endregion

        #region Public Functions
        /// <summary>
        /// Connects each axis in list order and stops at the first response other than success,
        /// returning it and leaving later axes unconnected. Only the first axis receives the
        /// caller's disconnectExisting value; every later axis is passed false. For three axes and
        /// disconnectExisting true the calls get true, false, false; with false all three get
        /// false. An empty list returns success.
        /// </summary>
        public override LECResponse InitializeConnections(bool disconnectExisting)
        {
            LECResponse returnResponse;
            // disconnectAnyway starts as the caller's value; the firstTime test below leaves it
            // unchanged on the first pass and forces it to false for every pass after that.
            bool firstTime = true, disconnectAnyway = disconnectExisting;
            foreach (LECBaseMotionAxis axisObject in currentMotionAxisList)
            {
                if (firstTime) firstTime = false;
                else disconnectAnyway = false;
                returnResponse = axisObject.InitializeConnections(disconnectAnyway);
                // The failing axis's own code is returned unchanged, so the caller sees which kind
                // of failure occurred but not which axis caused it.
                if (returnResponse != LECResponse.RESPONSE_SUCCESS) return returnResponse;
            }
            return LECResponse.RESPONSE_SUCCESS;
        }

        /// <summary>
        /// Runs in two passes: every axis is reset before any axis is initialized, so no
        /// initialization runs while another axis still waits for its reset. Each pass stops at the
        /// first non-success response and returns it, so a failed reset means no axis is
        /// initialized at all. An empty list returns success.
        /// </summary>
        public override LECResponse InitializeControllers()
        {
            LECResponse returnResponse;
            foreach (LECBaseMotionAxis axisObject in currentMotionAxisList)
            {
                // Reset pass; it must finish for all axes before the initialization loop starts.
                returnResponse = axisObject.ResetHardware();
                if (returnResponse != LECResponse.RESPONSE_SUCCESS) return returnResponse;
            }

            // Reached only when every reset above returned success.
            foreach (LECBaseMotionAxis axisObject in currentMotionAxisList)
            {
                returnResponse = axisObject.InitializeHardware();
                if (returnResponse != LECResponse.RESPONSE_SUCCESS) return returnResponse;
            }
            return LECResponse.RESPONSE_SUCCESS;
        }

        /// <summary>
        /// Disconnects each axis, ignoring any result, and then empties the list. AxisCount becomes
        /// 0, and the name-based methods return their not-found codes until axes are loaded or
        /// added again.
        /// </summary>
        public override void Disconnect()
        {
            foreach (LECBaseMotionAxis axisObject in currentMotionAxisList)
            {
                axisObject.Disconnect();
            }
            // Clearing after the loop means every axis object gets its Disconnect call before the
            // manager drops its references.
            currentMotionAxisList.Clear();
        }

        /// <summary>
        /// Calls Abort on every axis in list order with no early exit and no response collected;
        /// the list and the jobTerminated flag are left as they were.
        /// </summary>
        public void AbortMotion()
        {
            foreach (LECBaseMotionAxis axisObject in currentMotionAxisList)
            {
                axisObject.Abort();
            }
        }

        /// <summary>
        /// Replaces the axis list with a new empty one and then runs the base load, so axes from an
        /// earlier load or added by hand are no longer held. This is the call that makes the list
        /// non-null.
        /// </summary>
        public override LECResponse LoadConfigFile(string fileName)
        {
            currentMotionAxisList = new ArrayList();
            return base.LoadConfigFile(fileName);
        }
        #endregion

        #region Private Functions
        /// <summary>
        /// Reads the file with a forward-only XmlTextReader and a flat switch on element names;
        /// nesting is not tracked, so the Axis1, Axis2 wrappers written by ToXML match no case.
        /// Each ControllerType element starts a new axis, and every later field element is written
        /// into that most recent axis, so ControllerType has to come first in each axis block.
        /// Early exits return MOTIONDATA_FILE_MISSING, CFG_FILE_OF_WRONG_TYPE or
        /// OBJECT_CONFIG_WRONG_TYPE.
        /// </summary>
        protected override LECResponse FromXML(string fileName)
        {
            // A missing file is reported before the list is touched, so the axes already held stay
            // in place in that case.
            if (!File.Exists(fileName))
            {
                Logging.Instance.Log(LoggingFlag.LogFlag_Detail, "Motion Manager::FromXML " + fileName + "missing");
                return LECResponse.MOTIONDATA_FILE_MISSING;
            }
            // Once the file exists the list is emptied, so any later early return leaves only the
            // axes parsed up to that point.
            currentMotionAxisList.Clear();
            StreamReader reader = new StreamReader(fileName);
            if (reader == null)
            {
                Logging.Instance.Log(LoggingFlag.LogFlag_Detail, "Motion Manager::FromXML " + fileName + "filestream");
                return LECResponse.MOTIONDATA_FILE_MISSING;
            }
            // The reader starts before the first node; the first pass sees no element and falls
            // through to the Read at the bottom, which moves to the first real node.
            XmlTextReader xmlReader = new XmlTextReader(reader); // create a new xmlreader and pass it the file stream
            // A null resolver stops the reader from fetching external DTDs or entities that the
            // file refers to.
            xmlReader.XmlResolver = null;
            // Target of every axis field case; it stays null until the first ControllerType, so an
            // axis field element placed before it fails with a null reference.
            LECBaseMotionAxis axisObject = null;

            // Each pass inspects the current node and then advances at the bottom. A case that
            // takes continue skips that advance, so the node it has already moved to is examined
            // on the next pass.
            while (true)
            {
                // Only start tags are dispatched; text, whitespace and end tags drop straight to
                // the Read at the bottom of the loop.
                if (xmlReader.NodeType == XmlNodeType.Element)
                {
                    string element = xmlReader.Name;

                    switch (element)
                    {
                        // The root element's type attribute must equal this manager's Type, which
                        // ToXML writes into the same attribute; the rev attribute is not checked.
                        // On a mismatch both readers are closed and the list is left empty.
                        case "Data":
                            string type = xmlReader.GetAttribute("type");
                            if (String.Compare(type, this.Type) != 0)
                            {
                                xmlReader.Close();
                                reader.Close();
                                return LECResponse.CFG_FILE_OF_WRONG_TYPE;
                            }
                            break;
                        // Shared by every value case: Read moves to the element's content, and if
                        // that is not a Text node, as with an empty element, continue re-examines
                        // the node now current instead of reading past it. For
                        // <DisplayName/><Name>A</Name> the Read lands on the Name start tag, which
                        // the next pass then handles.
                        case "DisplayName":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            // Set on the manager itself rather than on an axis, so this element
                            // may appear before any ControllerType.
                            DisplayName = xmlReader.Value;
                            break;

                        // Each ControllerType element creates a new axis object. A value other
                        // than the accepted driver name closes the readers and ends the load with
                        // OBJECT_CONFIG_WRONG_TYPE, keeping any axes added before it.
                        case "ControllerType":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            string controllerType = xmlReader.Value;
                            if (String.Compare(controllerType, Driver_IMSMDrivePlus) == 0)
                            {
                                axisObject = new IMSmDrive();
                                axisObject.ControllerType = xmlReader.Value;
                                // The axis joins the list before its fields are read; the cases
                                // below fill it in place through axisObject.
                                AddMotionObjectFromFile(axisObject);
                            }
                            else 
                            {
                                xmlReader.Close();
                                reader.Close();
                                return LECResponse.OBJECT_CONFIG_WRONG_TYPE;
                            }
                            break;

                        case "MaxPhysicalXPosition":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            // Integer fields use Convert.ToInt32 with the current culture. Text
                            // that is not a whole number, such as "12.5", throws a
                            // FormatException, and that exception is outside the try around Read,
                            // so it propagates out of FromXML.
                            axisObject.MaxPhysicalXPosition = Convert.ToInt32(xmlReader.Value);
                            break;

                        case "MaxPhysicalYPosition":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.MaxPhysicalYPosition = Convert.ToInt32(xmlReader.Value);
                            break;

                        case "MinPhysicalXPosition":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.MinPhysicalXPosition = Convert.ToInt32(xmlReader.Value);
                            break;

                        case "MinPhysicalYPosition":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.MinPhysicalYPosition = Convert.ToInt32(xmlReader.Value);
                            break;

                        case "CommPortType":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            // Enum fields are parsed by member name with Enum.Parse, matching what
                            // ToString writes in ToXML. The match is case-sensitive, an unknown
                            // name throws ArgumentException, and a numeric string is also
                            // accepted.
                            axisObject.CommPortType = (CommPort)Enum.Parse(typeof(CommPort), xmlReader.Value);
                            break;

                        case "IPAddress":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            // Stored as text; no address format check is made here.
                            axisObject.IPAddress = xmlReader.Value;
                            break;

                        case "IPPort":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.IPPort = Convert.ToInt32(xmlReader.Value);
                            break;

                        case "MaxInitialVelocity":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.MaxInitialVelocity = Convert.ToInt32(xmlReader.Value);
                            break;

                        case "MinInitialVelocity":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.MinInitialVelocity = Convert.ToInt32(xmlReader.Value);
                            break;

                        case "MaxSlewVelocity":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.MaxSlewVelocity = Convert.ToInt32(xmlReader.Value);
                            break;

                        case "MinSlewVelocity":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.MinSlewVelocity = Convert.ToInt32(xmlReader.Value);
                            break;

                        case "MaxRampSlope":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.MaxRampSlope = Convert.ToInt32(xmlReader.Value);
                            break;

                        case "MinRampSlope":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.MinRampSlope = Convert.ToInt32(xmlReader.Value);
                            break;

                        case "MaxDebounceTime":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.MaxDebounceTime = Convert.ToInt32(xmlReader.Value);
                            break;

                        case "MaxTimeout":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.MaxTimeout = Convert.ToInt32(xmlReader.Value);
                            break;

                        case "MaxMicrostepResolution":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.MaxMicrostepResolution = Convert.ToInt32(xmlReader.Value);
                            break;

                        case "MinMicrostepResolution":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.MinMicrostepResolution = Convert.ToInt32(xmlReader.Value);
                            break;

                        case "MaxMoveDelay":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.MaxMoveDelay = Convert.ToInt32(xmlReader.Value);
                            break;

                        case "MinMoveDelay":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.MinMoveDelay = Convert.ToInt32(xmlReader.Value);
                            break;

                        case "MaxDeadband":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.MaxDeadband = Convert.ToInt32(xmlReader.Value);
                            break;

                        case "MinDeadband":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.MinDeadband = Convert.ToInt32(xmlReader.Value);
                            break;

                        case "MaxStallFactor":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.MaxStallFactor = Convert.ToInt32(xmlReader.Value);
                            break;

                        case "MinStallFactor":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.MinStallFactor = Convert.ToInt32(xmlReader.Value);
                            break;

                        case "MaxLinearAxes":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.MaxLinearAxes = Convert.ToInt32(xmlReader.Value);
                            break;

                        case "MaxRotaryAxes":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.MaxRotaryAxes = Convert.ToInt32(xmlReader.Value);
                            break;

                        case "MaxXYTableAxes":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.MaxXYTableAxes = Convert.ToInt32(xmlReader.Value);
                            break;

                        case "MaxTotalAxes":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.MaxTotalAxes = Convert.ToInt32(xmlReader.Value);
                            break;

                        // Name is the key IndexOf uses, so it decides which axis each name-based
                        // wrapper method reaches.
                        case "Name":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.Name = xmlReader.Value;
                            break;

                        case "XAxisAddressName":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.XAxisAddressName = xmlReader.Value;
                            break;

                        case "YAxisAddressName":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.YAxisAddressName = xmlReader.Value;
                            break;

                        case "XCalibrationFactor":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            // Doubles are parsed with usCulture, the same culture ToXML formats
                            // them with, so "0.5" written there reads back as 0.5 whatever culture
                            // the machine uses.
                            axisObject.XCalibrationFactor = Convert.ToDouble(xmlReader.Value, usCulture);
                            break;

                        case "YCalibrationFactor":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.YCalibrationFactor = Convert.ToDouble(xmlReader.Value, usCulture);
                            break;

                        case "MotionType":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            // Same by-name parsing as the other enum cases; the string has to be
                            // one of the MotorType member names.
                            axisObject.MotionType = (MotorType)Enum.Parse(typeof(MotorType), xmlReader.Value);
                            break;

                        case "HomingMethod":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.HomingMethod = (HomeMethod)Enum.Parse(typeof(HomeMethod), xmlReader.Value);
                            break;

                        case "HomeDetection":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.HomeDetection = (HomeDetect)Enum.Parse(typeof(HomeDetect), xmlReader.Value);
                            break;

                        case "LimitDetection":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.LimitDetection = (LimitDetect)Enum.Parse(typeof(LimitDetect), xmlReader.Value);
                            break;

                        case "HomeInputMode":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.HomeInputMode = (InputMode)Enum.Parse(typeof(InputMode), xmlReader.Value);
                            break;

                        case "LimitInputMode":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.LimitInputMode = (InputMode)Enum.Parse(typeof(InputMode), xmlReader.Value);
                            break;

                        case "HomeInitialVelocity":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.HomeInitialVelocity = Convert.ToInt32(xmlReader.Value);
                            break;

                        case "HomeSlewVelocity":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.HomeSlewVelocity = Convert.ToInt32(xmlReader.Value);
                            break;

                        case "HomeAccelerationSteps":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.HomeAccelerationSteps = Convert.ToInt32(xmlReader.Value);
                            break;

                        case "HomeDecelerationSteps":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.HomeDecelerationSteps = Convert.ToInt32(xmlReader.Value);
                            break;

                        case "HomeHysteresis":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.HomeHysteresis = Convert.ToInt32(xmlReader.Value);
                            break;

                        case "HomeXPosition":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.HomeXPosition = Convert.ToInt32(xmlReader.Value);
                            break;

                        case "HomeYPosition":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.HomeYPosition = Convert.ToInt32(xmlReader.Value);
                            break;

                        case "EnableSoftLimits":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            // Convert.ToBoolean accepts "True" or "False" in any case, the form
                            // bool.ToString writes in ToXML; other text, such as "1", throws a
                            // FormatException.
                            axisObject.EnableSoftLimits = Convert.ToBoolean(xmlReader.Value);
                            break;

                        case "EnableSoftAbort":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.EnableSoftAbort = Convert.ToBoolean(xmlReader.Value);
                            break;

                        case "HomeDebounce":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.HomeDebounce = Convert.ToInt32(xmlReader.Value);
                            break;

                        case "LimitDebounce":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.LimitDebounce = Convert.ToInt32(xmlReader.Value);
                            break;

                        case "XHoldCurrent":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.XHoldCurrent = Convert.ToInt32(xmlReader.Value);
                            break;

                        case "XRunCurrent":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.XRunCurrent = Convert.ToInt32(xmlReader.Value);
                            break;

                        case "YHoldCurrent":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.YHoldCurrent = Convert.ToInt32(xmlReader.Value);
                            break;

                        case "YRunCurrent":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.YRunCurrent = Convert.ToInt32(xmlReader.Value);
                            break;

                        case "XMicrostepResolution":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.XMicrostepResolution = Convert.ToInt32(xmlReader.Value);
                            break;

                        case "YMicrostepResolution":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.YMicrostepResolution = Convert.ToInt32(xmlReader.Value);
                            break;

                        case "XDeadband":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.XDeadband = Convert.ToInt32(xmlReader.Value);
                            break;

                        case "YDeadband":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.YDeadband = Convert.ToInt32(xmlReader.Value);
                            break;

                        case "XStallFactor":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.XStallFactor = Convert.ToInt32(xmlReader.Value);
                            break;

                        case "YStallFactor":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.YStallFactor = Convert.ToInt32(xmlReader.Value);
                            break;

                        case "XPositionMaintain":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.XPositionMaintain = Convert.ToBoolean(xmlReader.Value);
                            break;

                        case "YPositionMaintain":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.YPositionMaintain = Convert.ToBoolean(xmlReader.Value);
                            break;

                        case "XStopOnStall":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.XStopOnStall = Convert.ToBoolean(xmlReader.Value);
                            break;

                        case "YStopOnStall":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.YStopOnStall = Convert.ToBoolean(xmlReader.Value);
                            break;
                        case "EncoderEnable":
                            xmlReader.Read();
                            if (xmlReader.NodeType != XmlNodeType.Text) continue;
                            axisObject.EncoderEnable = Convert.ToBoolean(xmlReader.Value);
                            break;
                    } // Switch
                } // NodeType = element
                
                // Advancing is wrapped so that a read error, such as malformed XML later in the
                // file, ends the loop. The axes read so far are kept and the method still returns
                // success. Read returning false at the end of the document also ends the loop.
                try
                {
                    if (!xmlReader.Read()) break;
                }
                catch
                {
                    break;
                }
            } //while
            xmlReader.Close();
            reader.Close();
            return LECResponse.RESPONSE_SUCCESS;
        }

        /// <summary>
        /// Writes the manager's settings to fileName, replacing any existing file. The root Data
        /// element carries type and rev attributes, followed by DisplayName and one AxisN block per
        /// axis, with tabs and line breaks written by hand so each element sits on its own line.
        /// Any exception closes whatever writers were opened and returns CFG_CANT_CREATE_FILE.
        /// </summary>
        protected override LECResponse ToXML(string fileName)
        {
            StreamWriter writer = null;
            XmlTextWriter xmlWriter = null;

            try
            {
                XmlHelper.Indent(0);
                // File.CreateText creates the file or truncates an existing one before anything is
                // written.
                writer = File.CreateText(fileName); // create a new file (zeros)   
                xmlWriter = new XmlTextWriter(writer); // make a new xmlwriter
                xmlWriter.WriteStartDocument();  //  write beginning of document
                xmlWriter.WriteWhitespace("\r\n");
                xmlWriter.WriteStartElement("Data"); // write beginning of file
                // type is the value FromXML compares against, so a file written here passes that
                // check when a manager with the same Type loads it; rev carries Version.
                xmlWriter.WriteAttributeString("type", Type);
                xmlWriter.WriteAttributeString("rev", Version);
                xmlWriter.WriteWhitespace("\r\n");
                xmlWriter.WriteWhitespace("\t");
                xmlWriter.WriteElementString("DisplayName", DisplayName);
                xmlWriter.WriteWhitespace("\r\n");
                // Axis numbering is 1-based and follows list order: three axes give Axis1, Axis2
                // and Axis3. FromXML does not use these names; only the order of the fields inside
                // each block matters on load.
                int axisIndex = 1;
                foreach (LECBaseMotionAxis axisObject in currentMotionAxisList)
                {
                    xmlWriter.WriteWhitespace("\t");
                    // A null prefix and namespace produce a plain element name with no namespace
                    // declaration.
                    xmlWriter.WriteStartElement(null, "Axis" + Convert.ToString(axisIndex++), null);
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    // ControllerType is written first in every block because FromXML creates the
                    // axis object at this element and assigns all following fields to it.
                    xmlWriter.WriteElementString("ControllerType", axisObject.ControllerType);
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("Name", axisObject.Name);
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("XAxisAddressName", axisObject.XAxisAddressName);
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("YAxisAddressName", axisObject.YAxisAddressName);
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    // Calibration factors are formatted with usCulture so the decimal separator
                    // matches what FromXML parses.
                    xmlWriter.WriteElementString("XCalibrationFactor", Convert.ToString(axisObject.XCalibrationFactor, usCulture));
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("YCalibrationFactor", Convert.ToString(axisObject.YCalibrationFactor, usCulture));
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    // Enum properties are written by member name, which Enum.Parse in FromXML
                    // turns back into the same value.
                    xmlWriter.WriteElementString("MotionType", axisObject.MotionType.ToString());
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("HomingMethod", axisObject.HomingMethod.ToString());
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("HomeDetection", axisObject.HomeDetection.ToString());
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("LimitDetection", axisObject.LimitDetection.ToString());
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("LimitInputMode", axisObject.LimitInputMode.ToString());
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("HomeInputMode", axisObject.HomeInputMode.ToString());
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    // Integers are written with Convert.ToString in the current culture, and
                    // FromXML reads them back with Convert.ToInt32, also in the current culture.
                    xmlWriter.WriteElementString("HomeInitialVelocity", Convert.ToString(axisObject.HomeInitialVelocity));
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("HomeSlewVelocity", Convert.ToString(axisObject.HomeSlewVelocity));
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("HomeAccelerationSteps", Convert.ToString(axisObject.HomeAccelerationSteps));
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("HomeDecelerationSteps", Convert.ToString(axisObject.HomeDecelerationSteps));
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("HomeHysteresis", Convert.ToString(axisObject.HomeHysteresis));
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("HomeXPosition", Convert.ToString(axisObject.HomeXPosition));
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("HomeYPosition", Convert.ToString(axisObject.HomeYPosition));
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("HomeDebounce", Convert.ToString(axisObject.HomeDebounce));
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("LimitDebounce", Convert.ToString(axisObject.LimitDebounce));
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("MaxPhysicalXPosition", Convert.ToString(axisObject.MaxPhysicalXPosition));
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("MaxPhysicalYPosition", Convert.ToString(axisObject.MaxPhysicalYPosition));
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("MinPhysicalXPosition", Convert.ToString(axisObject.MinPhysicalXPosition));
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("MinPhysicalYPosition", Convert.ToString(axisObject.MinPhysicalYPosition));
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("XHoldCurrent", Convert.ToString(axisObject.XHoldCurrent));
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("XRunCurrent", Convert.ToString(axisObject.XRunCurrent));
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("YHoldCurrent", Convert.ToString(axisObject.YHoldCurrent));
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("YRunCurrent", Convert.ToString(axisObject.YRunCurrent));
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("XMicrostepResolution", Convert.ToString(axisObject.XMicrostepResolution));
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("YMicrostepResolution", Convert.ToString(axisObject.YMicrostepResolution));
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("XDeadband", Convert.ToString(axisObject.XDeadband));
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("YDeadband", Convert.ToString(axisObject.YDeadband));
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("XStallFactor", Convert.ToString(axisObject.XStallFactor));
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("YStallFactor", Convert.ToString(axisObject.YStallFactor));
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    // bool.ToString writes "True" or "False", which Convert.ToBoolean reads back
                    // on load.
                    xmlWriter.WriteElementString("XPositionMaintain", axisObject.XPositionMaintain.ToString());
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("YPositionMaintain", axisObject.YPositionMaintain.ToString());
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("XStopOnStall", axisObject.XStopOnStall.ToString());
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("YStopOnStall", axisObject.YStopOnStall.ToString());
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("EncoderEnable", axisObject.EncoderEnable.ToString());
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("EnableSoftLimits", axisObject.EnableSoftLimits.ToString());
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("EnableSoftAbort", axisObject.EnableSoftAbort.ToString());
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("IPAddress", axisObject.IPAddress);
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("CommPortType", axisObject.CommPortType.ToString());
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("IPPort", Convert.ToString(axisObject.IPPort));
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("MaxInitialVelocity", Convert.ToString(axisObject.MaxInitialVelocity));
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("MinInitialVelocity", Convert.ToString(axisObject.MinInitialVelocity));
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("MaxSlewVelocity", Convert.ToString(axisObject.MaxSlewVelocity));
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("MinSlewVelocity", Convert.ToString(axisObject.MinSlewVelocity));
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("MaxRampSlope", Convert.ToString(axisObject.MaxRampSlope));
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("MinRampSlope", Convert.ToString(axisObject.MinRampSlope));
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("MaxDebounceTime", Convert.ToString(axisObject.MaxDebounceTime));
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("MaxTimeout", Convert.ToString(axisObject.MaxTimeout));
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    // The Max and Min controller positions, StepsPerRev and EncoderCapable are
                    // written from the axis, but FromXML has no case for these elements, so a
                    // reload does not set them.
                    xmlWriter.WriteElementString("MaxControllerXPosition", Convert.ToString(axisObject.MaxControllerXPosition));
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("MaxControllerYPosition", Convert.ToString(axisObject.MaxControllerYPosition));
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("MinControllerXPosition", Convert.ToString(axisObject.MinControllerXPosition));
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("MinControllerYPosition", Convert.ToString(axisObject.MinControllerYPosition));
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("StepsPerRev", Convert.ToString(axisObject.StepsPerRev));
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("MaxMicrostepResolution", Convert.ToString(axisObject.MaxMicrostepResolution));
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("MinMicrostepResolution", Convert.ToString(axisObject.MinMicrostepResolution));
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("MaxMoveDelay", Convert.ToString(axisObject.MaxMoveDelay));
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("MinMoveDelay", Convert.ToString(axisObject.MinMoveDelay));
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("MaxDeadband", Convert.ToString(axisObject.MaxDeadband));
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("MinDeadband", Convert.ToString(axisObject.MinDeadband));
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("MaxStallFactor", Convert.ToString(axisObject.MaxStallFactor));
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("MinStallFactor", Convert.ToString(axisObject.MinStallFactor));
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("MaxLinearAxes", Convert.ToString(axisObject.MaxLinearAxes));
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("MaxRotaryAxes", Convert.ToString(axisObject.MaxRotaryAxes));
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("MaxXYTableAxes", Convert.ToString(axisObject.MaxXYTableAxes));
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("MaxTotalAxes", Convert.ToString(axisObject.MaxTotalAxes));
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t\t");
                    xmlWriter.WriteElementString("EncoderCapable", Convert.ToString(axisObject.EncoderCapable));
                    xmlWriter.WriteWhitespace("\r\n");
                    xmlWriter.WriteWhitespace("\t");
                    // Closes the AxisN element; the paired tabs and line breaks around it only lay
                    // out the text and carry no data.
                    xmlWriter.WriteEndElement();
                    xmlWriter.WriteWhitespace("\r\n");
                }
                // Closes the root Data element; WriteEndDocument then closes any element still
                // open.
                xmlWriter.WriteEndElement();  //  write END of file
                xmlWriter.WriteEndDocument();
                xmlWriter.Close();
                writer.Close();
            }
            catch
            {
                // The null checks cover failures that occur before either writer exists, for
                // example when File.CreateText throws for an invalid or locked path.
                if (xmlWriter != null) xmlWriter.Close();
                if (writer != null) writer.Close();
                return LECResponse.CFG_CANT_CREATE_FILE;
            }		
            return LECResponse.RESPONSE_SUCCESS;
        }
        #endregion

        #region Dynamic Axis Interface
        /// <summary>
        /// Returns the driver name at listIndex, or an empty string when the index is outside 0 to
        /// Count-1. With the one entry, index 0 returns the name, and -1 or 1 return "".
        /// </summary>
        public string GetDriverName(int listIndex)
        {
            if ((listIndex < 0) || (listIndex > (legalDriverList.Count - 1))) return "";
            return (string)legalDriverList[listIndex];
        }

        /// <summary>
        /// Builds a new axis object for a driver name without adding it to the list or setting its
        /// owner; AddNewMotionObject does both. Any name other than the accepted driver returns
        /// null.
        /// </summary>
        public LECBaseMotionAxis GetNewMotionObject(string driverName)
        {
            if (String.Compare(driverName, Driver_IMSMDrivePlus) == 0) return new IMSmDrive();
            return null;
        }

        /// <summary>
        /// Returns the axis at a list position, or null when the position is out of range;
        /// positions change whenever a load rebuilds the list or the list is cleared.
        /// </summary>
        public LECBaseMotionAxis GetMotionObject(int axisIndex)
        {
            if ((axisIndex < 0) || (axisIndex > (currentMotionAxisList.Count - 1))) return null;
            return (LECBaseMotionAxis)currentMotionAxisList[axisIndex];
        }

        /// <summary>
        /// Sets the axis's owner reference to this manager and then appends it. Names are not
        /// checked for duplicates, so if two axes share a Name, IndexOf and every name-based call
        /// reach only the earlier one. Returns success in every case.
        /// </summary>
        public LECResponse AddNewMotionObject(LECBaseMotionAxis newMotionAxis)
        {
            newMotionAxis.MotionManagerOwner = this;
            currentMotionAxisList.Add(newMotionAxis);
            return LECResponse.RESPONSE_SUCCESS;
        }

        /// <summary>
        /// Same steps as AddNewMotionObject; FromXML calls this for each ControllerType it accepts,
        /// before that axis's fields are read.
        /// </summary>
        public LECResponse AddMotionObjectFromFile(LECBaseMotionAxis newMotionAxis)
        {
            newMotionAxis.MotionManagerOwner = this;
            currentMotionAxisList.Add(newMotionAxis);
            return LECResponse.RESPONSE_SUCCESS;
        }

        /// <summary>
        /// Linear search that returns the list position of the first axis whose Name equals
        /// axisName under the case-sensitive, ordinal string comparison, or -1 when none matches.
        /// With axes named "A", "B", "A", searching "A" gives 0 and "a" gives -1.
        /// </summary>
        public int IndexOf(string axisName)
        {
            int index = 0;
            foreach (LECBaseMotionAxis axisObject in currentMotionAxisList)
            {
                if (axisObject.Name == axisName) return index;
                index++;
            }
            return -1;
        }

        /// <summary>
        /// Empties the list without calling Disconnect on any axis, unlike Disconnect above.
        /// </summary>
        public LECResponse ClearMotionObjectList()
        {
            currentMotionAxisList.Clear();
            return LECResponse.RESPONSE_SUCCESS;
        }
        #endregion

        #region Wrapper Interface
        /// <summary>
        /// Finds the axis by name and forwards the move parameters to its SendCommand, passing true
        /// as the final argument. A set jobTerminated flag returns MOTIONCMD_CANCEL before the
        /// lookup, so an unknown name gets that code too. Otherwise an unknown name returns
        /// OBJECT_CONFIG_WRONG_TYPE, where the other wrapper methods return
        /// OBJECT_CONFIG_FOR_MARKER_MISSING.
        /// </summary>
        public LECResponse SendCommandToObject(string axisName, MoveMethod moveMethod, MotionSequence motorMotion, int xNumSteps, int yNumSteps, int initialVelocity, int slewVelocity, int accelRate, int decelRate, int motorSettlingDelay)
        {
            if (jobTerminated) return LECResponse.MOTIONCMD_CANCEL;
            int index = IndexOf(axisName);
            if (index == -1) return LECResponse.OBJECT_CONFIG_WRONG_TYPE;
            LECBaseMotionAxis axisObject = (LECBaseMotionAxis)currentMotionAxisList[index];
            return axisObject.SendCommand(moveMethod, motorMotion, xNumSteps, yNumSteps, initialVelocity, slewVelocity, accelRate, decelRate, motorSettlingDelay, true);
        }

        /// <summary>
        /// For an unknown name, returns OBJECT_CONFIG_FOR_MARKER_MISSING and leaves the ref flags
        /// as the caller passed them; otherwise the axis fills them and its response is returned.
        /// The wrapper methods below follow the same lookup and forwarding steps.
        /// </summary>
        public LECResponse GetObjectMovingFlags(string axisName, ref bool xMovingFlag, ref bool yMovingFlag)
        {
            int index = IndexOf(axisName);
            if (index == -1) return LECResponse.OBJECT_CONFIG_FOR_MARKER_MISSING;
            LECBaseMotionAxis axisObject = (LECBaseMotionAxis)currentMotionAxisList[index];
            return axisObject.GetMovingFlags(ref xMovingFlag, ref yMovingFlag);
        }

        /// <summary>
        /// Forwards moveMethod along with the four ref outputs, which stay untouched when the name
        /// is not found.
        /// </summary>
        public LECResponse GetObjectErrorCodes(string axisName, MoveMethod moveMethod, ref int xError, ref int yError, ref string xExtendedInfo, ref string yExtendedInfo)
        {
            int index = IndexOf(axisName);
            if (index == -1) return LECResponse.OBJECT_CONFIG_FOR_MARKER_MISSING;
            LECBaseMotionAxis axisObject = (LECBaseMotionAxis)currentMotionAxisList[index];
            return axisObject.GetErrorCodes(moveMethod, ref xError, ref yError, ref xExtendedInfo, ref yExtendedInfo);
        }

        /// <summary>
        /// Passes the axis's homed-once flags back through xFlag and yFlag; they are left unchanged
        /// on an unknown name.
        /// </summary>
        public LECResponse GetObjectHomedOnceFlags(string axisName, ref bool xFlag, ref bool yFlag)
        {
            int index = IndexOf(axisName);
            if (index == -1) return LECResponse.OBJECT_CONFIG_FOR_MARKER_MISSING;
            LECBaseMotionAxis axisObject = (LECBaseMotionAxis)currentMotionAxisList[index];
            return axisObject.GetHomedOnceFlags(ref xFlag, ref yFlag);
        }

        /// <summary>
        /// Sets initFlag true only when every axis returns success and reports both of its flags as
        /// true. initFlag is cleared first, so every early exit leaves it false: an empty list
        /// returns success, a failing axis returns its own response, and the first axis with a
        /// false X or Y flag returns success. For axes A (true, true) and B (true, false) the loop
        /// stops at B with initFlag false.
        /// </summary>
        public LECResponse GetAllObjectInitFlags(ref bool initFlag, ref string errorInfo)
        {
            initFlag = false;
            LECResponse res;
            bool xFlag = false, yFlag = false;
            // Returning here keeps an empty list from reaching the line that sets initFlag to
            // true.
            if (currentMotionAxisList.Count == 0) return LECResponse.RESPONSE_SUCCESS;
            foreach (LECBaseMotionAxis axisObject in currentMotionAxisList)
            {
                // errorInfo is passed to each axis in turn, so after the loop it holds whatever
                // the last queried axis wrote.
                res = axisObject.GetInitFlags(ref xFlag, ref yFlag, ref errorInfo);
                if (res != LECResponse.RESPONSE_SUCCESS) return res;
                if((!xFlag) || (!yFlag)) return LECResponse.RESPONSE_SUCCESS;
            }
            initFlag = true;
            return LECResponse.RESPONSE_SUCCESS;
        }
                
        /// <summary>
        /// Forwards all six ref outputs, X and Y position, status and IO state, to the named axis;
        /// they are left unchanged when the name is not found.
        /// </summary>
        public LECResponse GetObjectStatus(string axisName, ref int xPosition, ref int yPosition, ref int xStatus, ref int yStatus, ref int xIOState, ref int yIOState)
        {
            int index = IndexOf(axisName);
            if (index == -1) return LECResponse.OBJECT_CONFIG_FOR_MARKER_MISSING;
            LECBaseMotionAxis axisObject = (LECBaseMotionAxis)currentMotionAxisList[index];
            return axisObject.GetStatus(ref xPosition, ref yPosition, ref xStatus, ref yStatus, ref xIOState, ref yIOState);
        }

        /// <summary>
        /// Returns the named axis's product ID through productID, or the not-found code with
        /// productID unchanged.
        /// </summary>
        public LECResponse GetObjectProductID(string axisName, ref string productID)
        {
            int index = IndexOf(axisName);
            if (index == -1) return LECResponse.OBJECT_CONFIG_FOR_MARKER_MISSING;
            LECBaseMotionAxis axisObject = (LECBaseMotionAxis)currentMotionAxisList[index];
            return axisObject.GetProductID(ref productID);
        }

        /// <summary>
        /// targetAxis is passed on to the axis together with the ten ref strings. Which of those
        /// strings get filled is up to that axis, and on an unknown name none are touched.
        /// </summary>
        public LECResponse GetObjectDriveDetails(MotorAxes targetAxis, string axisName, ref string modelName, ref string xInternalName, ref string yInternalName, ref string xPartNum, ref string yPartNum, ref string xSerialNum, ref string ySerialNum, ref string xFirmwareVersion, ref string yFirmwareVersion)
        {
            int index = IndexOf(axisName);
            if (index == -1) return LECResponse.OBJECT_CONFIG_FOR_MARKER_MISSING;
            LECBaseMotionAxis axisObject = (LECBaseMotionAxis)currentMotionAxisList[index];
            return axisObject.GetDriveDetails(targetAxis, ref modelName, ref xInternalName, ref yInternalName, ref xPartNum, ref yPartNum, ref xSerialNum, ref ySerialNum, ref xFirmwareVersion, ref yFirmwareVersion);
        }

        /// <summary>
        /// Forwards the axis selector and restoreDefaults to the named axis's ProvisionHardware and
        /// returns its response.
        /// </summary>
        public LECResponse ProvisionObject(string axisName, MotorAxes motorAxis, bool restoreDefaults)
        {
            int index = IndexOf(axisName);
            if (index == -1) return LECResponse.OBJECT_CONFIG_FOR_MARKER_MISSING;
            LECBaseMotionAxis axisObject = (LECBaseMotionAxis)currentMotionAxisList[index];
            return axisObject.ProvisionHardware(motorAxis, restoreDefaults);
        }

        /// <summary>
        /// Forwards the axis selector to the named axis's ResetCounters; an unknown name returns
        /// the same not-found code as the other wrapper methods.
        /// </summary>
        public LECResponse ResetObjectCounters(string axisName, MotorAxes motorAxis)
        {
            int index = IndexOf(axisName);
            if (index == -1) return LECResponse.OBJECT_CONFIG_FOR_MARKER_MISSING;
            LECBaseMotionAxis axisObject = (LECBaseMotionAxis)currentMotionAxisList[index];
            return axisObject.ResetCounters(motorAxis);
        }
        #endregion
    }
}
