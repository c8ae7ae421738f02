/*
 * Represents one detected laser device of a single client type and keeps its laser capability
 * figures, live status words and scan-field calibration. PropertyFromBytes fills fields from named
 * binary records, and PropertiesToBytes writes nine calibration values back before handing off to
 * the base class. The property-grid attributes show most values read-only, and
 * ManageBrowsableProps relabels them with unit suffixes and shows or hides the rotary fields. Copy
 * merges a newer snapshot of the same device and reports whether any compared field changed. When
 * the device goes from disconnected to idle, or its canvas bounds change, Copy sets the library's
 * default motion system to optics and raises an options-change event. When the device goes from
 * idle to disconnected, Copy sets that system to idle instead.
 */
using System;
using CalriNo.LECDefinitions;
using System.ComponentModel;
using System.Text;
using CalriNo.LocalizedStrings;
using CalriNo.LECCommonLib;

namespace CalriNo.MarkerLib.NET
{
    public sealed class DetectedDeviceEVRARIA_SC1 : BaseDetectedDevice
    {
        /// <summary>
        /// Set by casting a raw Int32 from the "ManufacturerLaserType" record. A value with no
        /// matching enum member is still stored as is.
        /// </summary>
        private EVRARIAOperatingMode manufacturerLaserType;
        /// <summary>
        /// Set only through AdapterFriendlyName. Neither PropertyFromBytes nor Copy touches it, so
        /// a merge keeps this instance's own value.
        /// </summary>
        private string adapterFriendlyName = "";
        /// <summary>
        /// Starts empty rather than null, so Copy's Equals call and the tooltip text work before
        /// any "ManufacturerLaserModel" record arrives.
        /// </summary>
        private string manufacturerLaserModel = string.Empty;
        /// <summary>
        /// This capability figure and the ones below it through wavelengthNm each come from a
        /// 4-byte single at the record's data offset. They stay 0 until their record is parsed.
        /// </summary>
        private float maxFreqKHz;
        private float minFreqKHz;
        private float pulseWidthNs;
        private float maxPowerW;
        private float minPowerW;
        private float maxPulseEnergyJ;
        private float wavelengthNm;
        /// <summary>
        /// Holds this default until a "LaserStatus" record is parsed. The record's Int32 is cast to
        /// the enum without a range check.
        /// </summary>
        private EVRARIA_YLP_LaserState laserStatus = EVRARIA_YLP_LaserState._Ready_to_turn_on;
        private float power;
        /// <summary>
        /// The raw word is kept here, and the grid renders it through its type converter.
        /// </summary>
        private uint interlockStatus;
        /// <summary>
        /// A bit field. StartMarkState tests the value 4 and StopSignalState tests the value 8.
        /// Nothing else here reads the other bits.
        /// </summary>
        private uint eventStatus;
        /// <summary>
        /// Holds the raw port word. PortALow reads bits 0–3 and PortAHigh reads bits 16–23.
        /// </summary>
        private uint portAStatus;
        private uint bytesInFIFO;

        [Browsable(false)]
        public override ClientType Stream
        {
            get
            {
                // A fixed value that tells the rest of the library which client kind this device
                // record belongs to, whatever the device reports.
                return ClientType._evrariaSC1;
            }
        }

        /// <summary>
        /// Hidden from the grid and settable from code. The value isn't part of the binary property
        /// exchange.
        /// </summary>
        [Browsable(false)]
        public string AdapterFriendlyName
        {
            get
            {
                return this.adapterFriendlyName;
            }
            set
            {
                this.adapterFriendlyName = value;
            }
        }

        /// <summary>
        /// Read-only both in the grid and in code. The only writers are PropertyFromBytes and Copy.
        /// </summary>
        [ReadOnly(true)]
        [GlobalizedCategory("CAT3,3815")]
        [DisplayName("3812")]
        [Browsable(true)]
        [Description("3812")]
        public string ManufacturerLaserModel
        {
            get
            {
                return this.manufacturerLaserModel;
            }
        }

        /// <summary>
        /// Shown through its converter. The underlying value can be any Int32 the device sent,
        /// because the cast in PropertyFromBytes doesn't validate it.
        /// </summary>
        [GlobalizedCategory("CAT3,3815")]
        [Browsable(true)]
        [DisplayName("561")]
        [TypeConverter(typeof(EVRARIAOperatingModeConverter))]
        [Description("561")]
        [ReadOnly(true)]
        public EVRARIAOperatingMode ManufacturerLaserType
        {
            get
            {
                return this.manufacturerLaserType;
            }
        }

        /// <summary>
        /// The attribute sets a display name, but ManageBrowsableProps later replaces it with the
        /// localized text plus the library's frequency-unit suffix.
        /// </summary>
        [GlobalizedCategory("CAT3,3815")]
        [Browsable(true)]
        [ReadOnly(true)]
        [DisplayName("3738")]
        [Description("3738")]
        public float MaxFreqKHz
        {
            get
            {
                return this.maxFreqKHz;
            }
        }

        /// <summary>
        /// Relabeled by ManageBrowsableProps with the same frequency-unit suffix as MaxFreqKHz.
        /// </summary>
        [ReadOnly(true)]
        [GlobalizedCategory("CAT3,3815")]
        [DisplayName("3737")]
        [Browsable(true)]
        [Description("3737")]
        public float MinFreqKHz
        {
            get
            {
                return this.minFreqKHz;
            }
        }

        /// <summary>
        /// ManageBrowsableProps appends a fixed " ( ns )" suffix to this label.
        /// </summary>
        [Browsable(true)]
        [GlobalizedCategory("CAT3,3815")]
        [DisplayName("362")]
        [ReadOnly(true)]
        [Description("362")]
        public float PulseWidthNs
        {
            get
            {
                return this.pulseWidthNs;
            }
        }

        /// <summary>
        /// ManageBrowsableProps appends a fixed " ( W )" suffix to this label.
        /// </summary>
        [ReadOnly(true)]
        [Browsable(true)]
        [GlobalizedCategory("CAT3,3815")]
        [Description("3816")]
        [DisplayName("3816")]
        public float MaxPowerW
        {
            get
            {
                return this.maxPowerW;
            }
        }

        /// <summary>
        /// Labeled with the same fixed " ( W )" suffix as MaxPowerW.
        /// </summary>
        [Description("3817")]
        [Browsable(true)]
        [ReadOnly(true)]
        [DisplayName("3817")]
        [GlobalizedCategory("CAT3,3815")]
        public float MinPowerW
        {
            get
            {
                return this.minPowerW;
            }
        }

        /// <summary>
        /// ManageBrowsableProps appends a fixed " ( J )" suffix to this label.
        /// </summary>
        [GlobalizedCategory("CAT3,3815")]
        [Description("3813")]
        [Browsable(true)]
        [ReadOnly(true)]
        [DisplayName("3813")]
        public float MaxPulseEnergyJ
        {
            get
            {
                return this.maxPulseEnergyJ;
            }
        }

        /// <summary>
        /// Labeled with the library's nanometer suffix instead of a fixed string.
        /// </summary>
        [ReadOnly(true)]
        [Description("3814")]
        [DisplayName("3814")]
        [GlobalizedCategory("CAT3,3815")]
        [Browsable(true)]
        public float WavelengthNm
        {
            get
            {
                return this.wavelengthNm;
            }
        }

        /// <summary>
        /// Both capability flags below come from library-wide settings rather than from this
        /// device, so every EVRARIA device reports the same values.
        /// </summary>
        [DisplayName("4277")]
        [Description("4277")]
        [Browsable(true)]
        [GlobalizedCategory("CAT3,3815")]
        [ReadOnly(true)]
        [TypeConverter(typeof(BooleanAvailableNotAvailableConverter))]
        public bool ZAxisCapable
        {
            get
            {
                return LECLibrary.Instance.IPGZAxisEnabled;
            }
        }

        [Browsable(true)]
        [Description("4308")]
        [DisplayName("4308")]
        [TypeConverter(typeof(BooleanAvailableNotAvailableConverter))]
        [GlobalizedCategory("CAT3,3815")]
        [ReadOnly(true)]
        public bool RotaryAxisCapable
        {
            get
            {
                return LECLibrary.Instance.EVRARIARotaryAxisEnabled;
            }
        }

        /// <summary>
        /// Builds a new FieldSize from the four canvas bounds on each read. Editing the returned
        /// object doesn't change xMinCanvas and the other bounds, which only PropertyFromBytes and
        /// Copy write. MergableProperty(false) keeps it out of grids that show several selected
        /// objects.
        /// </summary>
        [Description("485")]
        [GlobalizedCategory("CAT3,3815")]
        [MergableProperty(false)]
        [Browsable(true)]
        [DisplayName("485")]
        [ReadOnly(false)]
        public FieldSize CanvasSize
        {
            get
            {
                // Arguments go in X min, X max, Y min, Y max order. For example, bounds −50, 50,
                // −40, 40 produce a field whose X span is 100 and Y span is 80.
                return new FieldSize(this.XMinCanvas, this.XMaxCanvas, this.YMinCanvas, this.YMaxCanvas);
            }
        }

        /// <summary>
        /// Read-only in the grid, but code can set it. The setter stores the value with no range
        /// check, and PropertiesToBytes later sends it as an 8-byte double under the name
        /// "XOffset".
        /// </summary>
        [ReadOnly(true)]
        [DisplayName("1209")]
        [Browsable(true)]
        [Description("1209")]
        [GlobalizedCategory("CAT5,3889")]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        public override double XOffset
        {
            get
            {
                return this.xOffset;
            }
            set
            {
                this.xOffset = value;
            }
        }

        /// <summary>
        /// Handled like XOffset. It is parsed from and serialized to an 8-byte double named
        /// "YOffset".
        /// </summary>
        [DisplayName("1210")]
        [GlobalizedCategory("CAT5,3889")]
        [Description("1210")]
        [Browsable(true)]
        [ReadOnly(true)]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        public override double YOffset
        {
            get
            {
                return this.yOffset;
            }
            set
            {
                this.yOffset = value;
            }
        }

        /// <summary>
        /// A scale factor shown through DoubleScaleFactorConverter. Like the offsets, it is stored
        /// unchecked and serialized as "XGain".
        /// </summary>
        [GlobalizedCategory("CAT5,3889")]
        [DisplayName("2866")]
        [Description("2866")]
        [Browsable(true)]
        [TypeConverter(typeof(DoubleScaleFactorConverter))]
        [ReadOnly(true)]
        public override double XGain
        {
            get
            {
                return this.xGain;
            }
            set
            {
                this.xGain = value;
            }
        }

        /// <summary>
        /// Handled like XGain and serialized as "YGain".
        /// </summary>
        [DisplayName("2867")]
        [Description("2867")]
        [GlobalizedCategory("CAT5,3889")]
        [ReadOnly(true)]
        [Browsable(true)]
        [TypeConverter(typeof(DoubleScaleFactorConverter))]
        public override double YGain
        {
            get
            {
                return this.yGain;
            }
            set
            {
                this.yGain = value;
            }
        }

        /// <summary>
        /// Stored unchecked and serialized as "Rotation". Its grid label gets the library's degree
        /// suffix in ManageBrowsableProps.
        /// </summary>
        [ReadOnly(true)]
        [Browsable(true)]
        [GlobalizedCategory("CAT5,3889")]
        [Description("2385")]
        [DisplayName("2385")]
        [TypeConverter(typeof(DoubleAngleConverter))]
        public override double Rotation
        {
            get
            {
                return this.rotation;
            }
            set
            {
                this.rotation = value;
            }
        }

        /// <summary>
        /// A live reading from the "Power" record. Copy treats any difference in it as a change.
        /// </summary>
        [Browsable(true)]
        [DisplayName("356")]
        [GlobalizedCategory("CAT4,408")]
        [ReadOnly(true)]
        [Description("356")]
        public float Power
        {
            get
            {
                return this.power;
            }
        }

        /// <summary>
        /// Live laser state from the device, shown by name through EVRARIALaserStateConverter.
        /// </summary>
        [Browsable(true)]
        [GlobalizedCategory("CAT4,408")]
        [TypeConverter(typeof(EVRARIALaserStateConverter))]
        [DisplayName("4264")]
        [ReadOnly(true)]
        [Description("4264")]
        public EVRARIA_YLP_LaserState LaserStatus
        {
            get
            {
                return this.laserStatus;
            }
        }

        [Description("1149")]
        [GlobalizedCategory("CAT4,408")]
        [DisplayName("1149")]
        [Browsable(true)]
        [ReadOnly(true)]
        [TypeConverter(typeof(EVRARIAInterlockStatusConverter))]
        public uint InterlockStatus
        {
            get
            {
                return this.interlockStatus;
            }
        }

        /// <summary>
        /// Hidden from the grid. StartMarkState and StopSignalState expose two of its bits as 0/1
        /// values.
        /// </summary>
        [Browsable(false)]
        public uint EventStatus
        {
            get
            {
                return this.eventStatus;
            }
        }

        [DisplayName("4276")]
        [ReadOnly(true)]
        [GlobalizedCategory("CAT4,408")]
        [Description("4276")]
        [Browsable(true)]
        public uint StartMarkState
        {
            get
            {
                // Masking with 4 leaves either 0 or 4, so the cast and the comparison just test
                // bit 2. For example, an event word of 0x0C gives 4, so the property returns 1.
                uint num = this.EventStatus & 4U;
                if ((int)num > 0)
                    return 1U;
                else
                    return 0U;
            }
        }

        [ReadOnly(true)]
        [GlobalizedCategory("CAT4,408")]
        [DisplayName("4275")]
        [Browsable(true)]
        [Description("4275")]
        public uint StopSignalState
        {
            get
            {
                // Masking with 8 tests bit 3. For example, an event word of 0x04 gives 0, so the
                // property returns 0 even though bit 2 is set.
                uint num = this.EventStatus & 8U;
                if ((int)num > 0)
                    return 1U;
                else
                    return 0U;
            }
        }

        /// <summary>
        /// Hidden from the grid. Only the slices taken by PortALow and PortAHigh are shown.
        /// </summary>
        [Browsable(false)]
        public uint PortAStatus
        {
            get
            {
                return this.portAStatus;
            }
        }

        [Description("4273")]
        [ReadOnly(true)]
        [Browsable(true)]
        [GlobalizedCategory("CAT4,408")]
        [DisplayName("4273")]
        public uint PortALow
        {
            get
            {
                // Keeps the lowest four bits. For example, 0x00AB001F gives 0xF = 15. Bits 4–15
                // aren't exposed by this property or by PortAHigh.
                return this.PortAStatus & 15U;
            }
        }

        [DisplayName("4274")]
        [ReadOnly(true)]
        [Browsable(true)]
        [Description("4274")]
        [GlobalizedCategory("CAT4,408")]
        public uint PortAHigh
        {
            get
            {
                // The shift binds tighter than &, so this is (status >> 16) & 0xFF. For example,
                // 0x00AB001F gives 0xAB = 171.
                return this.PortAStatus >> 16 & (uint)byte.MaxValue;
            }
        }

        [ReadOnly(true)]
        [DisplayName("4265")]
        [Browsable(true)]
        [Description("4265")]
        [GlobalizedCategory("CAT4,408")]
        public uint BytesInFIFO
        {
            get
            {
                return this.bytesInFIFO;
            }
        }

        /// <summary>
        /// Browsable(false) is only the starting state. ManageBrowsableProps shows this when
        /// RotaryAxisFlag is true. Code can't set it; the value comes from PropertyFromBytes or
        /// Copy.
        /// </summary>
        [Browsable(false)]
        [GlobalizedCategory("CAT5,1356")]
        [Description("1590")]
        [DisplayName("1590")]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        [ReadOnly(true)]
        public override double RotaryRadius
        {
            get
            {
                return this.rotaryRadius;
            }
        }

        /// <summary>
        /// Its visibility follows RotaryAxisFlag in ManageBrowsableProps, as RotaryRadius does.
        /// </summary>
        [Browsable(false)]
        [Description("1650")]
        [ReadOnly(true)]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        [GlobalizedCategory("CAT5,1356")]
        [DisplayName("1650")]
        public override double RotaryWidth
        {
            get
            {
                return this.rotaryWidth;
            }
        }

        /// <summary>
        /// Shown only when RotaryAxisFlag and the library's Z-axis setting are both true.
        /// </summary>
        [Browsable(false)]
        [DisplayName("1651")]
        [GlobalizedCategory("CAT5,1356")]
        [ReadOnly(true)]
        [Description("1651")]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        public override double RotaryHeight
        {
            get
            {
                return this.rotaryHeight;
            }
        }

        /// <summary>
        /// Leaves all fields at their initializers. Real values arrive later through
        /// PropertyFromBytes or Copy.
        /// </summary>
        public DetectedDeviceEVRARIA_SC1()
        {
        }

        public override string ToString()
        {
            // Gives the friendly name alone. Model and state appear only in the tooltip text.
            return this.FriendlyName;
        }

        public override string GetToolTipText()
        {
            // Builds three CRLF-separated lines: a localized label with the state code, the laser
            // model string, and a second localized label with the last error. The model line is
            // empty until that record has been parsed.
            return LocStr.GetLocStr(408) + ": " + (object)this.StateCode + "\r\n" + this.manufacturerLaserModel + "\r\n" + LocStr.GetLocStr(2159) + ": " + Convert.ToString(this.LastError);
        }

        /// <summary>
        /// Adds nine to the running count, one for each record PropertiesToBytes writes (XOffset
        /// through RotaryHeight). For example, 12 becomes 21. A field added to or removed from
        /// PropertiesToBytes needs a matching change here. The base class isn't consulted.
        /// </summary>
        public override int NumProperties(int ACount)
        {
            ++ACount;
            ++ACount;
            ++ACount;
            ++ACount;
            ++ACount;
            ++ACount;
            ++ACount;
            ++ACount;
            ++ACount;
            return ACount;
        }

        /// <summary>
        /// Dispatches on an exact, case-sensitive match of the record name. The first match stores
        /// the value and returns no error, and names not listed here fall through to the base
        /// class. Numbers are read with BitConverter at dataOffset in machine byte order, ignoring
        /// size, so an offset too close to the array's end throws.
        /// </summary>
        protected override LECResponse PropertyFromBytes(ref byte[] byteArray, ref LECPropertyHeader propRecord)
        {
            if (propRecord.propertyName.Equals("Location"))
            {
                // Strings are decoded as UTF-16 from size bytes starting at dataOffset. Size
                // counts bytes, not characters; for example, size 10 gives a five-character
                // string.
                this.deviceLocation = new UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse._noerror;
            }
            if (propRecord.propertyName.Equals("DriverVersion"))
            {
                this.driverVersion = new UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse._noerror;
            }
            if (propRecord.propertyName.Equals("ManufacturerLaserModel"))
            {
                this.manufacturerLaserModel = new UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse._noerror;
            }
            if (propRecord.propertyName.Equals("ManufacturerLaserType"))
            {
                // The cast accepts any Int32, including values the enum doesn't name.
                this.manufacturerLaserType = (EVRARIAOperatingMode)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse._noerror;
            }

            if (propRecord.propertyName.Equals("MaxFreqKHz"))
            {
                // This figure and the next six read 4-byte singles.
                this.maxFreqKHz = BitConverter.ToSingle(byteArray, propRecord.dataOffset);
                return LECResponse._noerror;
            }
            if (propRecord.propertyName.Equals("MinFreqKHz"))
            {
                this.minFreqKHz = BitConverter.ToSingle(byteArray, propRecord.dataOffset);
                return LECResponse._noerror;
            }
            if (propRecord.propertyName.Equals("PulseWidthNs"))
            {
                this.pulseWidthNs = BitConverter.ToSingle(byteArray, propRecord.dataOffset);
                return LECResponse._noerror;
            }
            if (propRecord.propertyName.Equals("MaxPowerW"))
            {
                this.maxPowerW = BitConverter.ToSingle(byteArray, propRecord.dataOffset);
                return LECResponse._noerror;
            }
            if (propRecord.propertyName.Equals("MinPowerW"))
            {
                this.minPowerW = BitConverter.ToSingle(byteArray, propRecord.dataOffset);
                return LECResponse._noerror;
            }
            if (propRecord.propertyName.Equals("MaxPulseEnergyJ"))
            {
                this.maxPulseEnergyJ = BitConverter.ToSingle(byteArray, propRecord.dataOffset);
                return LECResponse._noerror;
            }
            if (propRecord.propertyName.Equals("WavelengthNm"))
            {
                this.wavelengthNm = BitConverter.ToSingle(byteArray, propRecord.dataOffset);
                return LECResponse._noerror;
            }
            if (propRecord.propertyName.Equals("LaserStatus"))
            {
                // Cast without validation, like ManufacturerLaserType.
                this.laserStatus = (EVRARIA_YLP_LaserState)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse._noerror;
            }
            if (propRecord.propertyName.Equals("Power"))
            {
                this.power = BitConverter.ToSingle(byteArray, propRecord.dataOffset);
                return LECResponse._noerror;
            }
            if (propRecord.propertyName.Equals("InterlockStatus"))
            {
                // This status word and the three after it are 4-byte unsigned integers stored as
                // raw bit patterns.
                this.interlockStatus = BitConverter.ToUInt32(byteArray, propRecord.dataOffset);
                return LECResponse._noerror;
            }
            if (propRecord.propertyName.Equals("EventStatus"))
            {
                this.eventStatus = BitConverter.ToUInt32(byteArray, propRecord.dataOffset);
                return LECResponse._noerror;
            }
            if (propRecord.propertyName.Equals("PortAStatus"))
            {
                this.portAStatus = BitConverter.ToUInt32(byteArray, propRecord.dataOffset);
                return LECResponse._noerror;
            }
            if (propRecord.propertyName.Equals("BytesInFIFO"))
            {
                this.bytesInFIFO = BitConverter.ToUInt32(byteArray, propRecord.dataOffset);
                return LECResponse._noerror;
            }

            // Calibration values are 8-byte doubles. The first five here are the same names
            // PropertiesToBytes writes, so a value read and then written goes back to the device
            // unchanged.
            if (propRecord.propertyName.Equals("XOffset"))
            {
                this.xOffset = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse._noerror;
            }
            if (propRecord.propertyName.Equals("YOffset"))
            {
                this.yOffset = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse._noerror;
            }
            if (propRecord.propertyName.Equals("XGain"))
            {
                this.xGain = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse._noerror;
            }
            if (propRecord.propertyName.Equals("YGain"))
            {
                this.yGain = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse._noerror;
            }
            if (propRecord.propertyName.Equals("Rotation"))
            {
                this.rotation = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse._noerror;
            }
            if (propRecord.propertyName.Equals("RotaryAxisFlag"))
            {
                // Reads a single byte, and any nonzero byte gives true. This matches the one-byte
                // form BitConverter.GetBytes(bool) produces in PropertiesToBytes.
                this.rotaryAxisFlag = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
                return LECResponse._noerror;
            }
            if (propRecord.propertyName.Equals("RotaryRadius"))
            {
                this.rotaryRadius = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse._noerror;
            }
            if (propRecord.propertyName.Equals("RotaryWidth"))
            {
                this.rotaryWidth = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse._noerror;
            }
            if (propRecord.propertyName.Equals("RotaryHeight"))
            {
                this.rotaryHeight = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse._noerror;
            }
            // The four canvas bounds are read here but never written by PropertiesToBytes. In
            // Copy, a change to any of them triggers an update of the default motion system.
            if (propRecord.propertyName.Equals("XMinCanvas"))
            {
                this.xMinCanvas = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse._noerror;
            }
            if (propRecord.propertyName.Equals("XMaxCanvas"))
            {
                this.xMaxCanvas = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse._noerror;
            }
            if (propRecord.propertyName.Equals("YMinCanvas"))
            {
                this.yMinCanvas = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse._noerror;
            }
            if (propRecord.propertyName.Equals("YMaxCanvas"))
            {
                this.yMaxCanvas = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse._noerror;
            }
            // Names not handled above are passed to the base class, which decides the response for
            // them.
            return base.PropertyFromBytes(ref byteArray, ref propRecord);
        }

        /// <summary>
        /// Appends nine named records in a fixed order, then lets the base class append its own.
        /// The shared ref counters and offsets are advanced by each GetPropertyHeaders call, so the
        /// order of these calls sets the record order in the buffer. The count must agree with
        /// NumProperties.
        /// </summary>
        public override int PropertiesToBytes(ref byte[] byteArray, string structName, int arrayRank, ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
        {
            byte[] bytes = null;
            // Each GetBytes call returns a new array, so reassigning bytes doesn't affect records
            // already added. Doubles take 8 bytes each in machine byte order.
            bytes = BitConverter.GetBytes(this.XOffset);
            objutils.GetPropertyHeaders(ref byteArray, structName, "XOffset", ref bytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
            bytes = BitConverter.GetBytes(this.YOffset);
            objutils.GetPropertyHeaders(ref byteArray, structName, "YOffset", ref bytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
            bytes = BitConverter.GetBytes(this.XGain);
            objutils.GetPropertyHeaders(ref byteArray, structName, "XGain", ref bytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
            bytes = BitConverter.GetBytes(this.YGain);
            objutils.GetPropertyHeaders(ref byteArray, structName, "YGain", ref bytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
            bytes = BitConverter.GetBytes(this.Rotation);
            objutils.GetPropertyHeaders(ref byteArray, structName, "Rotation", ref bytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
            // The flag goes out as one byte, which PropertyFromBytes reads back with ToBoolean.
            bytes = BitConverter.GetBytes(this.RotaryAxisFlag);
            objutils.GetPropertyHeaders(ref byteArray, structName, "RotaryAxisFlag", ref bytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
            bytes = BitConverter.GetBytes(this.RotaryRadius);
            objutils.GetPropertyHeaders(ref byteArray, structName, "RotaryRadius", ref bytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
            bytes = BitConverter.GetBytes(this.RotaryWidth);
            objutils.GetPropertyHeaders(ref byteArray, structName, "RotaryWidth", ref bytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
            bytes = BitConverter.GetBytes(this.RotaryHeight);
            objutils.GetPropertyHeaders(ref byteArray, structName, "RotaryHeight", ref bytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
            return base.PropertiesToBytes(ref byteArray, structName, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

        }

        /// <summary>
        /// Relabels properties with unit suffixes, then sets which properties the grid shows, and
        /// calls the base class last. The suffixes are read from library settings on each call, so
        /// calling this again after the display units change refreshes the labels.
        /// </summary>
        public override void ManageBrowsableProps()
        {
            
            // Canvas size and the three rotary dimensions use the general length-unit suffix.
            // Rotation uses the degree suffix.
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("CanvasSize", LocStr.GetLocStr(485) + LECLibrary.DisplayUnitsString, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("MaxFreqKHz", LocStr.GetLocStr(3738) + LECLibrary.DisplayFrequencyString, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("MinFreqKHz", LocStr.GetLocStr(3737) + LECLibrary.DisplayFrequencyString, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("PulseWidthNs", LocStr.GetLocStr(362) + " ( ns )", ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("MaxPowerW", LocStr.GetLocStr(3816) + " ( W )", ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("MinPowerW", LocStr.GetLocStr(3817) + " ( W )", ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("MaxPulseEnergyJ", LocStr.GetLocStr(3813) + " ( J )", ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("WavelengthNm", LocStr.GetLocStr(3814) + LECLibrary.DisplayNanometersString, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("Rotation", LocStr.GetLocStr(2385) + LECLibrary.DisplayDegreesString, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("RotaryRadius", LocStr.GetLocStr(1590) + LECLibrary.DisplayUnitsString, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("RotaryWidth", LocStr.GetLocStr(1650) + LECLibrary.DisplayUnitsString, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("RotaryHeight", LocStr.GetLocStr(1651) + LECLibrary.DisplayUnitsString, ref instanceProperties);
            
            // Shows identity, model, serial number and state, and hides the diagnostic, storage,
            // position and temperature entries that don't apply to this device.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FriendlyName", true, ref instanceProperties); 
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DeviceModel", true, ref instanceProperties); 
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DeviceLicense", false, ref instanceProperties); 
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ManufacturerSerialNumber", true, ref instanceProperties); 
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DeviceLocation", false, ref instanceProperties); 
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DeviceID", false, ref instanceProperties); 
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DriverVersion", false, ref instanceProperties); 
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PlatformVersion", false, ref instanceProperties); 
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ApplicationVersion", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FPGAFirmwareVersion", false, ref instanceProperties); 
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FreeTempStorage", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FreePermStorage", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FreeUSBStorage", false, ref instanceProperties); 
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("StateCode", true, ref instanceProperties); 
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CurrentDIO", false, ref instanceProperties); 
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CurrentSPIDIO", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LastError", false, ref instanceProperties); 
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XPositionAck", false, ref instanceProperties); 
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YPositionAck", false, ref instanceProperties); 
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XPosition16", false, ref instanceProperties); 
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YPosition16", false, ref instanceProperties); 
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XActualPosition16", false, ref instanceProperties); 
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YActualPosition16", false, ref instanceProperties); 
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XTemperatureStatus", false, ref instanceProperties); 
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YTemperatureStatus", false, ref instanceProperties); 
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ControllerTemperatureStatus", false, ref instanceProperties); 
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XPowerStatus", false, ref instanceProperties); 
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YPowerStatus", false, ref instanceProperties); 
            // The calibration entries are shown but stay read-only in the grid because of their
            // ReadOnly(true) attributes.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XOffset", true, ref instanceProperties); 
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YOffset", true, ref instanceProperties); 
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XGain", true, ref instanceProperties); 
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YGain", true, ref instanceProperties); 
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Rotation", true, ref instanceProperties);
            // Radius and width follow the device's rotary flag. Height also needs the library
            // Z-axis setting, so a flag of true with that setting off shows radius and width but
            // hides height.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RotaryRadius", this.RotaryAxisFlag, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RotaryWidth", this.RotaryAxisFlag, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RotaryHeight", LECLibrary.Instance.IPGZAxisEnabled && this.RotaryAxisFlag, ref instanceProperties);
             // The base call comes after this class's own settings.
             base.ManageBrowsableProps();
        }

        internal override LECResponse SetDeviceConfigMode(bool disconnectStreamConnection)
        {
            // Only sets the flag and reports success. The disconnectStreamConnection argument
            // isn't used, and nothing is sent to the device here.
            this.inConfigMode = true;
            return LECResponse._noerror;
        }

        internal override LECResponse ReleaseDeviceConfigMode()
        {
            // Clears the flag set by SetDeviceConfigMode and reports success without talking to
            // the device.
            this.inConfigMode = false;
            return LECResponse._noerror;
        }

        internal override LECResponse GetInstalledLaserList(ref System.Collections.Generic.List<BaseConfigRecord> list)
        {
            // Leaves the caller's list as it was and reports success, so callers get no installed
            // lasers from this device.
            return LECResponse._noerror;
        }

        public override LECResponse GetActiveLaser(ref LaserConfig laser)
        {
            // The type test fails when activeLaser is null or holds another type. In that case the
            // caller's reference is left untouched, and success is still returned.
            if ((object)this.activeLaser is LaserConfig)
            {
                laser = (LaserConfig)(object)this.activeLaser;
            }
            return LECResponse._noerror;
        }

        public override LECResponse SetActiveLaser(LaserConfig laser)
        {
            // The library applies the laser to the device first. An error is returned as is and
            // leaves activeLaser unchanged.
            LECResponse response = LECLibrary.Instance.SetActiveLaserOnDevice(this, laser);
            if (response != LECResponse._noerror)
            {
                return response;
            }
            // Stores a clone rather than the caller's object, so later edits to the argument
            // aren't seen through activeLaser.
            this.activeLaser = laser.Clone();
            return LECResponse._noerror;
        }

        public override LECResponse LaserNeedsUpdate(LaserConfig pcLaser, out string deviceLaserName, out bool needsUpdate)
        {
            // Reports no update needed and an empty device laser name, whatever pcLaser holds.
            needsUpdate = false;
            deviceLaserName = string.Empty;

            return LECResponse._noerror;
        }

        public override LECResponse GetActiveLens(ref LensConfig lens)
        {
            // Same pattern as GetActiveLaser: a missing or differently typed active lens leaves
            // the caller's reference as passed.
            if ((object)this.activeLens is LensConfig)
            {
                lens = (LensConfig)(object)this.activeLens;
            }
            return LECResponse._noerror;
        }

        public override LECResponse LensNeedsUpdate(LensConfig pcLens, out string deviceLensName, out bool needsUpdate)
        {
            // Reports no update needed and an empty name, regardless of the lens argument.
            deviceLensName = string.Empty;
            needsUpdate = false;

            return LECResponse._noerror;
        }

        internal override LECResponse GetInstalledLensList(ref System.Collections.Generic.List<LensConfigRecord> list)
        {
            // Returns success and leaves the list unchanged.
            return LECResponse._noerror;
        }

        internal override LECResponse SetEVRARIACalibrationSettings()
        {
            // The calibration and motion setters both go through the same SetPropertyBytes call,
            // so at this level they don't send different data.
            return this.SetPropertyBytes();
        }

        internal override LECResponse GetEVRARIACalibrationSettings()
        {
            // The calibration and motion getters both share GetPropertyBytes.
            return this.GetPropertyBytes();
        }

        internal override LECResponse SetEVRARIAMotionSettings()
        {
            return this.SetPropertyBytes();
        }

        internal override LECResponse GetEVRARIAMotionSettings()
        {
            return this.GetPropertyBytes();
        }

        /// <summary>
        /// Merges a newer snapshot field by field. Each field is compared before it is overwritten,
        /// so swapping the order would hide every change. flag1 records any difference and is the
        /// return value. flag2 marks a canvas bound change. flag3 marks a disconnected-to-idle
        /// transition, and flag4 marks an idle-to-disconnected one. Float and double fields use !=,
        /// so a NaN field reports a change on every call.
        /// </summary>
        protected override bool Copy(DetectedDeviceEVRARIA_SC1 src)
        {
            bool flag1 = false;
            bool flag2 = false;
            bool flag3 = false;
            bool flag4 = false;
        

            if (!this.DeviceID.Equals(src.DeviceID))
                flag1 = true;
            // The comparison reads this.DeviceID through the property, while the assignment writes
            // the backing field with a copied string.
            this.deviceID = string.Copy(src.DeviceID);

            if (this.deviceModel != src.deviceModel)
                flag1 = true;
            this.deviceModel = src.deviceModel;
            
            // Only these two state transitions are singled out. Any other state change just sets
            // flag1.
            if (this.stateCode != src.stateCode)
            {
                flag1 = true;
                // For example, going from _disconnected to _idle sets flag3, and the reverse sets
                // flag4. A change such as idle to any other state sets neither.
                if (this.stateCode == ConnectionStatus._disconnected && src.stateCode == ConnectionStatus._idle)
                    flag3 = true;
                else if (this.stateCode == ConnectionStatus._idle && src.stateCode == ConnectionStatus._disconnected)
                    flag4 = true;
            }
            this.stateCode = src.stateCode;
            
            // Calls Equals on this instance's string, so the field here must be non-null for the
            // comparison to run.
            if (!this.deviceLocation.Equals(src.deviceLocation))
                flag1 = true;
            this.deviceLocation = string.Copy(src.deviceLocation);
            
            if (!this.manufacturerSerialNumber.Equals(src.manufacturerSerialNumber))
                flag1 = true;
            this.manufacturerSerialNumber = string.Copy(src.manufacturerSerialNumber);

            if (!this.driverVersion.Equals(src.driverVersion))
                flag1 = true;
            this.driverVersion = string.Copy(src.driverVersion);
            
            if (!this.manufacturerLaserModel.Equals(src.manufacturerLaserModel))
                flag1 = true;
            this.manufacturerLaserModel = string.Copy(src.manufacturerLaserModel);


            // Compared with Equals like the other strings, then replaced with a copy of the
            // source's value.
            if (!friendlyName.Equals(src.friendlyName))
                flag1 = true;
            this.friendlyName = string.Copy(src.friendlyName);

            
            if (this.manufacturerLaserType != src.manufacturerLaserType)
                flag1 = true;
            this.manufacturerLaserType = src.manufacturerLaserType;

            if (this.maxFreqKHz != src.maxFreqKHz)
                flag1 = true;
            this.maxFreqKHz = src.maxFreqKHz;

            if (this.minFreqKHz != src.minFreqKHz)
                flag1 = true;
            this.minFreqKHz = src.minFreqKHz;

            if (this.wavelengthNm != src.wavelengthNm)
                flag1 = true;
            this.wavelengthNm = src.wavelengthNm;
         
            if (this.pulseWidthNs != src.pulseWidthNs)
                flag1 = true;
            this.pulseWidthNs = src.pulseWidthNs;
         
            if (this.maxPowerW != src.maxPowerW)
                flag1 = true;
            this.maxPowerW = src.maxPowerW;
         
            if (this.minPowerW != src.minPowerW)
                flag1 = true;
            this.minPowerW = src.minPowerW;
         
            if (this.maxPulseEnergyJ != src.maxPulseEnergyJ)
                flag1 = true;
            this.maxPulseEnergyJ = src.maxPulseEnergyJ;
         
            if (this.wavelengthNm != src.wavelengthNm)
                flag1 = true;
            this.wavelengthNm = src.wavelengthNm;
         
            if (this.laserStatus != src.laserStatus)
                flag1 = true;
            this.laserStatus = src.laserStatus;
         
            if (power != src.power)
                flag1 = true;
            this.power = src.power;
         
            if (this.interlockStatus != src.interlockStatus)
                flag1 = true;
            this.interlockStatus = src.interlockStatus;
         
            if (this.eventStatus != src.eventStatus)
                flag1 = true;
            this.eventStatus = src.eventStatus;

            if (this.portAStatus != src.portAStatus)
                flag1 = true;
            this.portAStatus = src.portAStatus;
         
            if (this.bytesInFIFO != src.bytesInFIFO)
                flag1 = true;
            this.bytesInFIFO = src.bytesInFIFO;

          
            // A change to the rotary flag counts as a change, but ManageBrowsableProps isn't
            // called here. The grid's rotary visibility updates only when that method next runs.
            if (this.rotaryAxisFlag != src.rotaryAxisFlag)
                flag1 = true;
            this.rotaryAxisFlag = src.rotaryAxisFlag;

            if (this.xOffset != src.xOffset)
                flag1 = true;
            this.xOffset = src.xOffset;

            if (this.yOffset != src.yOffset)
                flag1 = true;
            this.yOffset = src.yOffset;

            if (this.xGain != src.xGain)
                flag1 = true;
            this.xGain = src.xGain;

            if (this.yGain != src.yGain)
                flag1 = true;
            this.yGain = src.yGain;

            if (this.rotation != src.rotation)
                flag1 = true;
            this.rotation = src.rotation;

            if (this.rotaryRadius != src.rotaryRadius)
                flag1 = true;
            this.rotaryRadius = src.rotaryRadius;

            if (this.rotaryWidth != src.rotaryWidth)
                flag1 = true;
            this.rotaryWidth = src.rotaryWidth;

            if (this.rotaryHeight != src.rotaryHeight)
                flag1 = true;
            this.rotaryHeight = src.rotaryHeight;

            // Each canvas bound sets flag2 as well as flag1, so the default motion update below
            // runs after the new bounds are all stored.
            if (this.xMinCanvas != src.xMinCanvas)
            {
                flag1 = true;
                flag2 = true;
            }
            this.xMinCanvas = src.xMinCanvas;

            if (this.xMaxCanvas != src.xMaxCanvas)
            {
                flag1 = true;
                flag2 = true;
            }
            this.xMaxCanvas = src.xMaxCanvas;

            if (this.yMinCanvas != src.yMinCanvas)
            {
                flag1 = true;
                flag2 = true;
            }
            this.yMinCanvas = src.yMinCanvas;

            if (this.yMaxCanvas != src.yMaxCanvas)
            {
                flag1 = true;
                flag2 = true;
            }
            this.yMaxCanvas = src.yMaxCanvas;
            // CanvasSize is read here, after all four bounds have been assigned, so the virtual
            // canvas gets the new values. If the device disconnects and its canvas also changes in
            // the same call, this optics branch runs instead of the idle branch.
            if (flag3 || flag2)
            {
                // The motion settings are changed before the event is raised, so handlers of the
                // DefaultMotionSystem event see the new system type and canvas.
                MotionConfig defaultMotion = LECLibrary.Instance.DefaultMotion;
                defaultMotion.SystemType = MotionSystemType._optics;
                defaultMotion.VirtualCanvasSize.Copy(CanvasSize);
                LECLibrary.Instance.OptionsChangeEvent((object)this, new LECOptionEventArgs(LECOptionsType.DefaultMotionSystem));
            }
            else if (flag4)
            {
                // Runs only on an idle-to-disconnected change with no canvas change. It sets the
                // idle system type and leaves the virtual canvas as it was.
                MotionConfig defaultMotion = LECLibrary.Instance.DefaultMotion;
                defaultMotion.SystemType = MotionSystemType._idle;
                LECLibrary.Instance.OptionsChangeEvent((object)this, new LECOptionEventArgs(LECOptionsType.DefaultMotionSystem));
            }
            // True when any compared field differed, including the status words, which callers can
            // use to decide whether to refresh their view.
            return flag1;
        }
    }
}
