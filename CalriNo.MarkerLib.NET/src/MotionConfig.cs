/*
 * Holds a motion configuration made of a system type, an ordered list of motion devices and a
 * virtual canvas size, and shows them in a property grid. Saving to the binary record form runs
 * through PropertiesToBytes, which writes SystemType and then each device's records under its
 * model name, with the device's list index as the array rank. PropertyFromBytes reads those
 * records back and rebuilds the list by that rank and model name. ToXML writes a separate XML form
 * with one numbered Axis element per device. Copy and Clone fill the device list with each source
 * device's Clone result.
 */
using System;
using System.IO;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.Xml;

using CalriNo.LocalizedStrings;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// Makes the device list the property the grid selects first. Each browsable property below
    /// takes its category, label and description from the translation IDs in its attributes.
    /// </summary>
    [DefaultProperty( "MotionDeviceColl" )]
    public class MotionConfig : BaseConfiguration
    {
        /// <summary>
        /// Stored as an Int32 in the binary record form, cast from and to the enum.
        /// </summary>
        private MotionSystemType systemType;
        /// <summary>
        /// The list order matters, because each device's index is the array rank of its saved
        /// records and the number in its ToXML element name.
        /// </summary>
        private MotionDeviceCollection motionDeviceCollection;
        private Boolean jobTerminated;
        /// <summary>
        /// Starts as a new FieldSize, so the getter returns an object unless something assigns null
        /// to it.
        /// </summary>
        private FieldSize virtualCanvasSize = new FieldSize();

        /// <summary>
        /// Sets the base fields configType and configVersion and a default display name. The device
        /// list starts empty, and loading or Copy fills it.
        /// </summary>
        public MotionConfig()
            : base()
        {
            motionDeviceCollection = new MotionDeviceCollection();

            configType = "MotionConfigData";
            configVersion = "1.0";
            DisplayName = "New Motion Configuration";

        }

        /// <summary>
        /// Returns the display name, so lists and combo boxes that call ToString show the
        /// configuration's name.
        /// </summary>
        public override string ToString()
        {
            return DisplayName;
        }
#region Properties

        /// <summary>
        /// Overridden only to attach grid attributes. It returns the base's displayName field.
        /// </summary>
        [ReadOnly( false )]
        [GlobalizedCategory( "CAT1,3315" )]
        [DisplayName( "3049" )]
        [Description( "3049" )]
        [Browsable( true )]
        public override string DisplayName
        {
            get
            {
                return displayName;
            }
        }
        /// <summary>
        /// Returns only the file name part of the stored path. For example, a stored path of
        /// dir\sub\motion.xml shows as motion.xml, and the full path is not shown in the grid.
        /// </summary>
        [GlobalizedCategory( "CAT1,3315" )]
        [DisplayName( "3046" )]
        [Description( "3046" )]
        [Browsable( true )]
        [ReadOnly( true )]
        public override string CurrentFilePath
        {
            get
            {
                return Path.GetFileName(currentFilePath);
            }
        }

        [GlobalizedCategory("CAT1,3315")]
        [DisplayName("4345")]    //Translation ID
        [Description("4345")]    //Translation ID ~ Description
        [Browsable(true)]
        [ReadOnly(false)]
        public MotionSystemType SystemType
        {
            get { return systemType; }
            set { systemType = value; }
        }

        /// <summary>
        /// The setter replaces the whole list object. ManageBrowsableProps reads the new count the
        /// next time it runs.
        /// </summary>
        [GlobalizedCategory( "CAT1,3315" )]
        [DisplayName( "3355" )]
        [Description( "3355" )]
        [Browsable( true )]
        [ReadOnly( false )]
        public MotionDeviceCollection MotionDeviceColl
        {
            get
            {
                return motionDeviceCollection;
            }
            set
            {
                motionDeviceCollection = value;
            }
        }

        /// <summary>
        /// MergableProperty(false) hides this property when the grid shows several objects at once.
        /// This class's PropertiesToBytes, ToXML and Copy do not touch it.
        /// </summary>
        [GlobalizedCategory( "CAT1,3315" )]
        [DisplayName( "4341" )]
        [Description( "4341" )]
        [Browsable( true )]
        [ReadOnly( false )]
        [MergableProperty( false )]
        public FieldSize VirtualCanvasSize
        {
            get
            {
                return virtualCanvasSize;
            }
            set
            {
                virtualCanvasSize = value;
            }
        }

        public Boolean JobTerminated
        {
            set
            {
                jobTerminated = value;
            }
        }
#endregion
        /// <summary>
        /// Adds one for the SystemType record, then the count each device reports, then passes the
        /// running total to the base. For example, with ACount 0 and two devices reporting 40 each,
        /// the base gets 1 + 80 = 81. The count follows the records that PropertiesToBytes writes.
        /// </summary>
        public override Int32 NumProperties(Int32 ACount)
        {
            ACount++;

            foreach (BaseMotionDevice s in motionDeviceCollection)
            {
                ACount += s.NumProperties(0);
            }

            return base.NumProperties(ACount);
        }

        /// <summary>
        /// Sends one property record to its owner. SystemType is matched by property name only, a
        /// device record by its struct name, and everything else goes to the base.
        /// </summary>
        public override LECResponse PropertyFromBytes(ref Byte[] byteArray, ref LECPropertyHeader propRecord)
        {

            if (propRecord.propertyName.Equals("SystemType"))
            {
                // Reads four bytes at the record's data offset and casts them to the enum, the
                // inverse of the write in PropertiesToBytes.
                SystemType = (MotionSystemType)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.SUCCESS;
            }

            // The four model names here are the struct names that PropertiesToBytes writes for
            // devices. A device model added elsewhere must be listed here, in NewMotionObject and
            // in GetModelNameByControllerType.
            if (    propRecord.structName.Equals(IMSMDrive.ModelName)
                ||  propRecord.structName.Equals(LECDrive.ModelName)
                ||  propRecord.structName.Equals(MAXnet.ModelName)
                ||  propRecord.structName.Equals(CustomMotion.ModelName))
            {

                BaseMotionDevice s = null;

                // The array rank is the device's index. A new device is appended only when the
                // list is too short to hold that index. For example, with an empty list, the first
                // rank-0 record makes a device, and later rank-0 records reuse entry 0. Records
                // for index n must arrive after those for n-1, or the appended device lands at the
                // wrong index.
                if (motionDeviceCollection.Count < propRecord.arrayRank + 1)
                {
                    s = NewMotionObject(propRecord.structName);

                    // The model-name factory returns null for a name it does not know, and that is
                    // reported as a missing property.
                    if (s == null)
                        return LECResponse.PROPERTY_DOES_NOT_EXIST;


                    motionDeviceCollection.Add(s);
                }
                else
                {
                    s = motionDeviceCollection[propRecord.arrayRank];
                }

                // The static helper stores the record's value into the chosen device.
                return BaseMotionDevice.PropertyFromBytes(ref s, ref byteArray, ref propRecord);
            }


            return base.PropertyFromBytes(ref byteArray, ref propRecord);
        }

        /// <summary>
        /// Writes SystemType under the caller's struct name and rank, then each device's
        /// properties, then the base's. The jump table, property offsets and count move forward
        /// through the ref parameters.
        /// </summary>
        public override Int32 PropertiesToBytes(ref Byte[] byteArray, string structName, int arrayRank
                                                    , ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
        {

            Byte[] data = null;

            data = BitConverter.GetBytes((Int32)SystemType);
            objutils.GetPropertyHeaders(ref byteArray, structName, "SystemType", ref data, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            for (int i = 0; i < motionDeviceCollection.Count; i++)
            {
                BaseMotionDevice obj = motionDeviceCollection[i];
                // The device's list index i becomes the array rank that PropertyFromBytes later
                // uses to find or create the device.
                BaseMotionDevice.PropertiesToBytes(ref obj, ref byteArray, GetModelNameByControllerType(obj.ControllerType), i, ref jumpTableStart, ref propertiesStart, ref numProperties);
            }

            return base.PropertiesToBytes(ref byteArray, structName, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
        }

        public override void ManageBrowsableProps()
        {
            // Builds the grid label from localized text plus the device count. For example, three
            // devices give the text followed by two spaces and "(3)".
            string motionDeviceCollectionName = LocStr.GetLocStr(3355) + "  (" + Convert.ToString(MotionDeviceColl.Count) + ")";
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("MotionDeviceColl", motionDeviceCollectionName, ref instanceProperties);

            base.ManageBrowsableProps();
        }


        /// <summary>
        /// Writes the object to an XML file with a given path
        /// </summary>
        /// <param name="fileName">path and name of the XML data file</param>
        public override CalriNo.LECDefinitions.LECResponse ToXML(System.String fileName)
        {

            // The file is created or truncated before the try block, so an exception from
            // CreateText reaches the caller instead of coming back as FILE_WRITE_ERROR.
            System.IO.StreamWriter sw = System.IO.File.CreateText(fileName);
            System.Xml.XmlTextWriter writer = new System.Xml.XmlTextWriter(sw);

            CalriNo.LECDefinitions.LECResponse response = CalriNo.LECDefinitions.LECResponse.SUCCESS;

            try
            {
                // Indent level 0. Nested elements add tabs after it, one for the children of Data
                // and two for the fields of an Axis element.
                String indent = CalriNo.LECCommonLib.XmlHelper.Indent(0);
                writer.WriteStartDocument();

                writer.WriteWhitespace("\r\n");
                // Root element. Its type and rev attributes come from ConfigType and Version.
                writer.WriteStartElement("Data");
                writer.WriteAttributeString("type", ConfigType);
                writer.WriteAttributeString("rev", Version);

                writer.WriteWhitespace("\r\n" + indent + "\t");
                writer.WriteElementString("ProductCode", ((int)ProductCode).ToString());

                writer.WriteWhitespace("\r\n" + indent + "\t");
                writer.WriteElementString("HideFromUI", HideFromUI.ToString());

                writer.WriteWhitespace("\r\n" + indent + "\t");
                writer.WriteElementString("Locked", Locked.ToString());

                writer.WriteWhitespace("\r\n" + indent + "\t");
                writer.WriteElementString("Cloneable", Cloneable.ToString());

                writer.WriteWhitespace("\r\n" + indent + "\t");
                writer.WriteElementString("DisplayName", DisplayName.ToString());

                // Numbering starts at 1, so the first device is written as Axis1 even though its
                // list index is 0.
                Int32 axisCount = 1;
                foreach (BaseMotionDevice p in MotionDeviceColl)
                {
                    writer.WriteWhitespace("\r\n" + indent + "\t");
                    writer.WriteStartElement("Axis" + System.Convert.ToString(axisCount));

                    writer.WriteWhitespace("\r\n" + indent + "\t\t");
                    // Writes the same model names that GetModelNameByControllerType returns. A
                    // controller type outside the four cases writes no ControllerType element.
                    switch (p.ControllerType)
                    {
                        case MotionControllerType.mct_IMSMDrivePlus:
                            writer.WriteElementString("ControllerType", IMSMDrive.ModelName);
                            break;
                        case MotionControllerType.mct_LECDrive:
                            writer.WriteElementString("ControllerType", LECDrive.ModelName);
                            break;

                        case MotionControllerType.mct_MAXnet:
                            writer.WriteElementString("ControllerType", MAXnet.ModelName);
                            break;

                        case MotionControllerType.mct_CustomMotion:
                            writer.WriteElementString("ControllerType", CustomMotion.ModelName);
                            break;
                        default:
                            break;
                    }

                    writer.WriteWhitespace("\r\n" + indent + "\t\t");
                    writer.WriteElementString("Name", p.Name);

                    writer.WriteWhitespace("\r\n" + indent + "\t\t");
                    writer.WriteElementString("XAxisAddressName", p.XAxisAddressName);

                    writer.WriteWhitespace("\r\n" + indent + "\t\t");
                    writer.WriteElementString("XAxisAddressName", p.XAxisAddressName);

                    writer.WriteWhitespace("\r\n" + indent + "\t\t");
                    writer.WriteElementString("YAxisAddressName", p.YAxisAddressName);

                    writer.WriteWhitespace("\r\n" + indent + "\t\t");
                    writer.WriteElementString("RemoteIP", p.RemoteIP);


                    writer.WriteWhitespace("\r\n" + indent + "\t\t");
                    // Both calibration factors use the usCulture format provider. The other
                    // numeric fields are written with plain ToString().
                    writer.WriteElementString("XCalibrationFactor", p.XCalibrationFactor.ToString((IFormatProvider)this.usCulture));

                    writer.WriteWhitespace("\r\n" + indent + "\t\t");
                    writer.WriteElementString("YCalibrationFactor", p.YCalibrationFactor.ToString((IFormatProvider)this.usCulture));

                    writer.WriteWhitespace("\r\n" + indent + "\t\t");
                    writer.WriteElementString("MotionType", p.MotionType.ToString());

                    writer.WriteWhitespace("\r\n" + indent + "\t\t");
                    writer.WriteElementString("HomingMethod", p.HomingMethod.ToString());

                    writer.WriteWhitespace("\r\n" + indent + "\t\t");
                    writer.WriteElementString("HomeDetection", p.HomeDetection.ToString());

                    writer.WriteWhitespace("\r\n" + indent + "\t\t");
                    writer.WriteElementString("LimitDetection", p.LimitDetection.ToString());

                    writer.WriteWhitespace("\r\n" + indent + "\t\t");
                    writer.WriteElementString("LimitInputMode", p.LimitInputMode.ToString());

                    writer.WriteWhitespace("\r\n" + indent + "\t\t");
                    writer.WriteElementString("HomeInputMode", p.HomeInputMode.ToString());

                    writer.WriteWhitespace("\r\n" + indent + "\t\t");
                    writer.WriteElementString("HomeInitialVelocity", p.HomeInitialVelocity.ToString());

                    writer.WriteWhitespace("\r\n" + indent + "\t\t");
                    writer.WriteElementString("HomeSlewVelocity", p.HomeSlewVelocity.ToString());

                    writer.WriteWhitespace("\r\n" + indent + "\t\t");
                    writer.WriteElementString("HomeAccelerationSteps", p.HomeAccelerationSteps.ToString());

                    writer.WriteWhitespace("\r\n" + indent + "\t\t");
                    writer.WriteElementString("HomeDecelerationSteps", p.HomeDecelerationSteps.ToString());

                    writer.WriteWhitespace("\r\n" + indent + "\t\t");
                    writer.WriteElementString("HomeHysteresis", p.HomeHysteresis.ToString());

                    writer.WriteWhitespace("\r\n" + indent + "\t\t");
                    writer.WriteElementString("HomeXPosition", p.HomeXPosition.ToString());

                    writer.WriteWhitespace("\r\n" + indent + "\t\t");
                    writer.WriteElementString("HomeYPosition", p.HomeYPosition.ToString());

                    writer.WriteWhitespace("\r\n" + indent + "\t\t");
                    writer.WriteElementString("HomeDebounce", p.HomeDebounce.ToString());

                    writer.WriteWhitespace("\r\n" + indent + "\t\t");
                    writer.WriteElementString("LimitDebounce", p.LimitDebounce.ToString());

                    writer.WriteWhitespace("\r\n" + indent + "\t\t");
                    writer.WriteElementString("MaxPhysicalXPosition", p.MaxXPositionPhysical.ToString());

                    writer.WriteWhitespace("\r\n" + indent + "\t\t");
                    writer.WriteElementString("MaxPhysicalYPosition", p.MaxYPositionPhysical.ToString());

                    writer.WriteWhitespace("\r\n" + indent + "\t\t");
                    writer.WriteElementString("MinPhysicalXPosition", p.MinXPositionPhysical.ToString());

                    writer.WriteWhitespace("\r\n" + indent + "\t\t");
                    writer.WriteElementString("MinPhysicalYPosition", p.MinYPositionPhysical.ToString());

                    writer.WriteWhitespace("\r\n" + indent + "\t\t");
                    writer.WriteElementString("XHoldCurrent", p.XHoldCurrent.ToString());

                    writer.WriteWhitespace("\r\n" + indent + "\t\t");
                    writer.WriteElementString("XRunCurrent", p.XRunCurrent.ToString());

                    writer.WriteWhitespace("\r\n" + indent + "\t\t");
                    writer.WriteElementString("YHoldCurrent", p.YHoldCurrent.ToString());

                    writer.WriteWhitespace("\r\n" + indent + "\t\t");
                    writer.WriteElementString("YRunCurrent", p.YRunCurrent.ToString());

                    writer.WriteWhitespace("\r\n" + indent + "\t\t");
                    writer.WriteElementString("XMicrostepResolution", p.XMicrostepResolution.ToString());

                    writer.WriteWhitespace("\r\n" + indent + "\t\t");
                    writer.WriteElementString("YMicrostepResolution", p.YMicrostepResolution.ToString());

                    writer.WriteWhitespace("\r\n" + indent + "\t\t");
                    writer.WriteElementString("XDeadband", p.XDeadband.ToString());

                    writer.WriteWhitespace("\r\n" + indent + "\t\t");
                    writer.WriteElementString("YDeadband", p.YDeadband.ToString());

                    writer.WriteWhitespace("\r\n" + indent + "\t\t");
                    writer.WriteElementString("XStallFactor", p.XStallFactor.ToString());

                    writer.WriteWhitespace("\r\n" + indent + "\t\t");
                    writer.WriteElementString("YStallFactor", p.YStallFactor.ToString());

                    writer.WriteWhitespace("\r\n" + indent + "\t\t");
                    writer.WriteElementString("XPositionMaintain", p.XPositionMaintain.ToString());

                    writer.WriteWhitespace("\r\n" + indent + "\t\t");
                    writer.WriteElementString("YPositionMaintain", p.YPositionMaintain.ToString());

                    writer.WriteWhitespace("\r\n" + indent + "\t\t");
                    writer.WriteElementString("XStopOnStall", p.XStopOnStall.ToString());

                    writer.WriteWhitespace("\r\n" + indent + "\t\t");
                    writer.WriteElementString("YStopOnStall", p.YStopOnStall.ToString());

                    writer.WriteWhitespace("\r\n" + indent + "\t\t");
                    writer.WriteElementString("EncoderEnable", p.EncoderEnable.ToString());

                    writer.WriteWhitespace("\r\n" + indent + "\t\t");
                    writer.WriteElementString("EnableSoftLimits", p.EnableSoftLimits.ToString());

                    writer.WriteWhitespace("\r\n" + indent + "\t\t");
                    writer.WriteElementString("EnableSoftAbort", p.EnableSoftAbort.ToString());

                    // Puts the closing Axis tag on its own line at one tab of indent.
                    writer.WriteWhitespace("\r\n" + indent + "\t");
                    writer.WriteEndElement();
                    axisCount++;
                }

                writer.WriteWhitespace("\r\n");
                writer.WriteEndElement();  // Data
                writer.WriteEndDocument();

                // Closes the writer before the underlying stream on the success path.
                writer.Close();
                sw.Close();

            }
            catch
            {
                // Any exception while writing closes both the writer and the stream and returns
                // FILE_WRITE_ERROR. The file may then be left partly written.
                if (writer != null)
                    writer.Close();
                if (sw != null)
                    sw.Close();

                response = CalriNo.LECDefinitions.LECResponse.FILE_WRITE_ERROR;
                return response;
            }

            return CalriNo.LECDefinitions.LECResponse.SUCCESS;

        }


        #region Private Functions

        #region Object - Conversion Functions

        /// <summary>
        /// Maps a controller type to the struct name used in the binary records. It mirrors the
        /// ToXML switch and returns an empty string for any other type.
        /// </summary>
        private String GetModelNameByControllerType(MotionControllerType type)
        {
            switch (type)
            {
                case MotionControllerType.mct_IMSMDrivePlus:
                    return IMSMDrive.ModelName;

                case MotionControllerType.mct_LECDrive:
                    return LECDrive.ModelName;

                case MotionControllerType.mct_MAXnet:
                    return MAXnet.ModelName;

                case MotionControllerType.mct_CustomMotion:
                    return CustomMotion.ModelName;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Returns the first device in list order whose Name equals the argument exactly, using a
        /// case-sensitive comparison, or null if no device matches.
        /// </summary>
        internal BaseMotionDevice GetMotionDeviceByName(String motionDeviceName)
        {
            foreach (BaseMotionDevice motionDeviceObject in this.MotionDeviceColl)
            {
                if (motionDeviceObject.Name.Equals(motionDeviceName))
                    return motionDeviceObject;
            }

            return null;
        }

        /// <summary>
        /// The inverse of GetModelNameByControllerType. It makes a new device for a known model
        /// name and returns null otherwise, and PropertyFromBytes turns that null into
        /// PROPERTY_DOES_NOT_EXIST.
        /// </summary>
        private BaseMotionDevice NewMotionObject( String controllerType)
        {
            if (controllerType.Equals( IMSMDrive.ModelName))
                return new IMSMDrive();

            if (controllerType.Equals( LECDrive.ModelName))
                return new LECDrive();

            if (controllerType.Equals( MAXnet.ModelName))
                return new MAXnet();
            
            if (controllerType.Equals( CustomMotion.ModelName))
                return new CustomMotion();

            return null;

        }
        #endregion

        #endregion Private Functions

        #region Copy Functions

        /// <summary>
        /// Does nothing for null or a source that is not a MotionConfig. Otherwise it copies the
        /// system type and replaces this list's contents with each source device's Clone result, in
        /// the same order, before the base copies its own fields.
        /// </summary>
        public override void Copy(BaseConfiguration obj)
        {
            if (obj == null || !(obj is MotionConfig))
                return;

            MotionConfig sourceObj = (obj as MotionConfig);

            this.systemType = sourceObj.systemType;

            // The list is cleared first, so copying into a configuration that already has devices
            // does not keep the old ones.
            MotionDeviceColl.Clear();

            foreach (BaseMotionDevice p in sourceObj.MotionDeviceColl)
            {
                MotionDeviceColl.Add(p.Clone());
            }

            base.Copy(obj);
        }

        /// <summary>
        /// Builds a default MotionConfig and copies this one into it, so the clone's Copy path
        /// fills the device list.
        /// </summary>
        public override BaseConfiguration Clone()
        {
            BaseConfiguration cloneObject = new MotionConfig();
            cloneObject.Copy(this);

            return cloneObject;
        }

        #endregion

        /// <summary>
        /// Returns true for every configuration, whatever its contents.
        /// </summary>
        public Boolean SupportedOnDevice()
        {
            return true;
        }
    }
}
