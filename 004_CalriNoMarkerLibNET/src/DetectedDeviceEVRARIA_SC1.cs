/*
 * Holds the state of one detected EVRARIA laser marking device: laser specifications, live status
 * words, calibration offsets and gains, rotary stage dimensions and canvas bounds. Data comes in
 * through PropertyFromBytes, which matches each named record in a byte buffer and stores it in a
 * field here or in the base class. Data goes out through PropertiesToBytes, which writes only the
 * nine calibration and rotary values and must stay in step with NumProperties. A property grid
 * shows the attributed properties, and ManageBrowsableProps adjusts their names, units and
 * visibility per instance. Copy merges a fresh snapshot into this object, reports whether anything
 * changed, and updates the library's default motion system when the device connects, disconnects
 * or changes its canvas.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using CalriNo.LocalizedStrings;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// DisplayName and Description hold the same number that ManageBrowsableProps passes to
    /// LocStr.GetLocStr for several properties. For example, MaxFreqKHz carries "3738" and is
    /// renamed with GetLocStr(3738) plus a frequency unit. Most shown values are read-only in the
    /// grid and change only through PropertyFromBytes or Copy.
    /// </summary>
    public sealed class DetectedDeviceEVRARIA_SC1 : CalriNo.MarkerLib.NET.BaseDetectedDevice
    {
        /// <summary>
        /// Only stored and returned through AdapterFriendlyName; nothing else in this class reads
        /// it.
        /// </summary>
        private string adapterFriendlyName = "";
        /// <summary>
        /// Starts empty rather than null, because Copy calls Equals on it and GetToolTipText
        /// concatenates it before any device data has arrived.
        /// </summary>
        private string manufacturerLaserModel = String.Empty;
        /// <summary>
        /// Set by casting a raw Int32 in PropertyFromBytes, so it can hold an integer that is not a
        /// named member of the enum.
        /// </summary>
        private EVRARIAOperatingMode manufacturerLaserType;
        /// <summary>
        /// The specification values arrive as 4-byte singles from PropertyFromBytes. power is a
        /// live reading in the same group and is shown under the status category.
        /// </summary>
        private float maxFreqKHz, minFreqKHz, pulseWidthNs, maxPowerW, minPowerW, 
            maxPulseEnergyJ, wavelengthNm, power;
        /// <summary>
        /// Until a LaserStatus record is read or copied in, the device reports this state.
        /// </summary>
        private EVRARIA_YLP_LaserState laserStatus = EVRARIA_YLP_LaserState.IPGYLP_USB_STATUS_DIODE_OFF_SHUTTER_CLOSED;
        /// <summary>
        /// Raw status words as received. The properties StartMarkState, StopSignalState, PortALow
        /// and PortAHigh pick single bits or bit ranges out of them.
        /// </summary>
        private uint interlockStatus, eventStatus, portAStatus, bytesInFIFO;
        /// <summary>
        /// All fields keep their declared defaults until PropertyFromBytes or Copy fills them.
        /// </summary>
        public DetectedDeviceEVRARIA_SC1() : base()
        {
        }

        /// <summary>
        /// Any control that shows this object as text, such as a list of devices, displays its
        /// FriendlyName.
        /// </summary>
        public override string ToString()
        {
            return this.FriendlyName;
        }

        public override string GetToolTipText()
        {
            // The tooltip has three lines joined by CRLF: a localized label with StateCode, the
            // laser model string, and a localized label with LastError.
            string s;
            s = LocalizedStrings.LocStr.GetLocStr(408) + ": " + this.StateCode+ "\r\n" +
                this.manufacturerLaserModel + "\r\n" +
                LocalizedStrings.LocStr.GetLocStr(2159) + ": " + Convert.ToString(this.LastError);
            return s;
        }

        #region Browsable properties

        #region StreamClient Props
        /// <summary>
        /// Fixed for this device class, so every instance reports the same stream client type.
        /// </summary>
        [Browsable(false)]
        public override ClientType Stream
        {
            get
            {
                return (ClientType.ConstEVRARIAStreamClient);
            }
        }
        #endregion

        #region general -----
        /// <summary>
        /// Hidden from the grid; set and read only by code.
        /// </summary>
        [Browsable(false),
        ]
        public String AdapterFriendlyName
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
        /// Filled from a UTF-16 string record in PropertyFromBytes.
        /// </summary>
        [DisplayName("3812"),
        Description("3812"),
        Browsable(true),
        ReadOnly(true),
        GlobalizedCategory("CAT3,3815")
        ]
        public String ManufacturerLaserModel
        {
            get
            {
                return manufacturerLaserModel;
            }
        }

        /// <summary>
        /// The converter turns the enum value into grid text, including values that came from an
        /// unchecked integer cast.
        /// </summary>
        [DisplayName("561"),
        Description("561"),
        Browsable(true),
        ReadOnly(true),
        GlobalizedCategory("CAT3,3815"),
        TypeConverter(typeof(EVRARIAOperatingModeConverter))
        ]
        public EVRARIAOperatingMode ManufacturerLaserType
        {
            get
            {
                return manufacturerLaserType;
            }
        }

        /// <summary>
        /// ManageBrowsableProps appends the library's frequency unit string to this display name,
        /// and likewise for MinFreqKHz.
        /// </summary>
        [DisplayName("3738"),
        Description("3738"),
        Browsable(true),
        ReadOnly(true),
        GlobalizedCategory("CAT3,3815")
        ]
        public float MaxFreqKHz
        {
            get
            {
                return maxFreqKHz;
            }
        }

        [DisplayName("3737"),
        Description("3737"),
        Browsable(true),
        ReadOnly(true),
        GlobalizedCategory("CAT3,3815")
        ]
        public float MinFreqKHz
        {
            get
            {
                return minFreqKHz;
            }
        }

        /// <summary>
        /// ManageBrowsableProps renames this with a fixed " ( ns )" suffix; MaxPowerW and MinPowerW
        /// get " ( W )" and MaxPulseEnergyJ gets " ( J )".
        /// </summary>
        [DisplayName("362"),
        Description("362"),
        Browsable(true),
        ReadOnly(true),
        GlobalizedCategory("CAT3,3815")
        ]
        public float PulseWidthNs
        {
            get
            {
                return pulseWidthNs;
            }
        }
        [DisplayName("3816"),
        Description("3816"),
        Browsable(true),
        ReadOnly(true),
        GlobalizedCategory("CAT3,3815")
        ]
        public float MaxPowerW
        {
            get
            {
                return maxPowerW;
            }
        }
        [DisplayName("3817"),
        Description("3817"),
        Browsable(true),
        ReadOnly(true),
        GlobalizedCategory("CAT3,3815")
        ]
        public float MinPowerW
        {
            get
            {
                return minPowerW;
            }
        }

        [DisplayName("3813"),
        Description("3813"),
        Browsable(true),
        ReadOnly(true),
        GlobalizedCategory("CAT3,3815")
        ]
        public float MaxPulseEnergyJ
        {
            get
            {
                return maxPulseEnergyJ;
            }
        }

        [DisplayName("3814"),
        Description("3814"),
        Browsable(true),
        ReadOnly(true),
        GlobalizedCategory("CAT3,3815")
        ]
        public float WavelengthNm
        {
            get
            {
                return wavelengthNm;
            }
        }

        /// <summary>
        /// Reads a library-wide flag rather than anything received from this device, so every
        /// device of this type shows the same value.
        /// </summary>
        [DisplayName("4277"),
        Description("4277"),
        Browsable(true),
        ReadOnly(true),
        GlobalizedCategory("CAT3,3815"),
        TypeConverter(typeof(BooleanAvailableNotAvailableConverter))
        ]
        public bool ZAxisCapable
        {
            get
            {
                return LECLibrary.Instance.IPGZAxisEnabled;
            }
        }
        /// <summary>
        /// Also library-wide, and separate from the per-device rotaryAxisFlag that
        /// ManageBrowsableProps uses to show the rotary dimensions.
        /// </summary>
        [DisplayName("4308"),
        Description("4308"),
        Browsable(true),
        ReadOnly(true),
        GlobalizedCategory("CAT3,3815"),
        TypeConverter(typeof(BooleanAvailableNotAvailableConverter))
        ]
        public bool RotaryAxisCapable
        {
            get
            {
                return LECLibrary.Instance.EVRARIARotaryAxisEnabled;
            }
        }

        /// <summary>
        /// Has no setter despite ReadOnly(false). MergableProperty(false) keeps it out of the grid
        /// when several objects are selected together.
        /// </summary>
        [DisplayName("485"),
        Description("485"),
        Browsable(true),
        ReadOnly(false),
        MergableProperty(false),
        GlobalizedCategory("CAT3,3815")
         ]
        public FieldSize CanvasSize
        {
            // Builds a new FieldSize from the four base-class canvas bounds on each call, so
            // changing the returned object does not change this device.
            get
            {
                return new FieldSize(XMinCanvas, XMaxCanvas, YMinCanvas, YMaxCanvas);
            }
        }
        #endregion

        #region OffSetsAndGains -----
        /// <summary>
        /// Read-only in the grid, but code can set it. PropertyFromBytes and Copy overwrite it, and
        /// PropertiesToBytes sends it back as an 8-byte double.
        /// </summary>
        [DisplayName("1209"),
        Description("1209"),
        Browsable(true),
        ReadOnly(true),
        GlobalizedCategory("CAT5,3889"),
        TypeConverter(typeof(DoubleDimensionConverter))
        ]
        public override double XOffset
        {
            get
            {
                return xOffset;
            }
            set
            {
                xOffset = value;
            }
        }

        [DisplayName("1210"),
        Description("1210"),
        Browsable(true),
        ReadOnly(true),
        GlobalizedCategory("CAT5,3889"),
        TypeConverter(typeof(DoubleDimensionConverter))
        ]
        public override double YOffset
        {
            get
            {
                return yOffset;
            }
            set
            {
                yOffset = value;
            }
        }

        /// <summary>
        /// XGain and YGain are scale factors that use the same paths as the offsets: read from
        /// bytes, merged by Copy, written by PropertiesToBytes.
        /// </summary>
        [DisplayName("2866"),
        Description("2866"),
        Browsable(true),
        ReadOnly(true),
        GlobalizedCategory("CAT5,3889"),
        TypeConverter(typeof(DoubleScaleFactorConverter))
        ]
        public override double XGain
        {
            get
            {
                return xGain;
            }
            set
            {
                xGain = value;
            }
        }

        [DisplayName("2867"),
        Description("2867"),
        Browsable(true),
        ReadOnly(true),
        GlobalizedCategory("CAT5,3889"),
        TypeConverter(typeof(DoubleScaleFactorConverter))
        ]
        public override double YGain
        {
            get
            {
                return yGain;
            }
            set
            {
                yGain = value;
            }
        }

        /// <summary>
        /// ManageBrowsableProps appends the library's degrees unit string to this display name.
        /// </summary>
        [DisplayName("2385"),
        Description("2385"),
        Browsable(true),
        ReadOnly(true),
        GlobalizedCategory("CAT5,3889"),
        TypeConverter(typeof(DoubleAngleConverter))
        ]
        public override double Rotation
        {
            get
            {
                return rotation;
            }
            set
            {
                rotation = value;
            }
        }

        #endregion

        #region Status -----
        /// <summary>
        /// A live reading that changes only when a Power record is parsed or Copy brings in a new
        /// snapshot.
        /// </summary>
        [DisplayName("356"),
        Description("356"),
        Browsable(true),
        ReadOnly(true),
        GlobalizedCategory("CAT4,408")
        ]
        public float Power
        {
            get
            {
                return power;
            }
        }

        /// <summary>
        /// The converter renders the enum value as text. The default is the diode-off,
        /// shutter-closed state set on the field.
        /// </summary>
        [DisplayName("4264"),
        Description("4264"),
        Browsable(true),
        ReadOnly(true),
        GlobalizedCategory("CAT4,408"),
        TypeConverter(typeof(EVRARIALaserStateConverter))
        ]
        public EVRARIA_YLP_LaserState LaserStatus
        {
            get
            {
                return laserStatus;
            }
        }

        /// <summary>
        /// The raw 32-bit word is shown through a converter, without any masking here.
        /// </summary>
        [DisplayName("1149"),
        Description("1149"),
        Browsable(true),
        ReadOnly(true),
        GlobalizedCategory("CAT4,408"),
        TypeConverter(typeof(EVRARIAInterlockStatusConverter))
        ]
        public uint InterlockStatus
        {
            get
            {
                return interlockStatus;
            }
        }


        /// <summary>
        /// Hidden from the grid; its bits feed StartMarkState and StopSignalState.
        /// </summary>
        [Browsable(false)]
        public uint EventStatus
        {
            get
            {
                return eventStatus;
            }
        }
        [DisplayName("4276"),
        Description("4276"),
        Browsable(true),
        ReadOnly(true),
        GlobalizedCategory("CAT4,408")
        ]
        public uint StartMarkState
        {
            get
            {
                // Reduces the bit with value 4 to 0 or 1. For example, eventStatus 0x0C gives 1,
                // and 0x03 gives 0.
                uint result = this.EventStatus & 4u;
                if (result > 0)
                    return 1;
                else
                    return 0;
            }
        }
        [DisplayName("4275"),
        Description("4275"),
        Browsable(true),
        ReadOnly(true),
        GlobalizedCategory("CAT4,408")
        ]
        public uint StopSignalState
        {
            get
            {
                // Same pattern as StartMarkState but for the bit with value 8. For example,
                // eventStatus 0x0C gives 1, and 0x04 gives 0.
                uint result = this.EventStatus & 8u;
                if (result > 0)
                    return 1;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Hidden from the grid; PortALow and PortAHigh show slices of it.
        /// </summary>
        [Browsable(false)]
        public uint PortAStatus
        {
            get
            {
                return portAStatus;
            }
        }

        [DisplayName("4273"),
        Description("4273"),
        Browsable(true),
        ReadOnly(true),
        GlobalizedCategory("CAT4,408")
        ]
        public uint PortALow
        {
            get
            {
                // Keeps the lowest four bits, giving 0 to 15. For example, portAStatus 0x00AB001F
                // gives 15.
                return ( this.PortAStatus & 15u );
            }
        }

        [DisplayName("4274"),
        Description("4274"),
        Browsable(true),
        ReadOnly(true),
        GlobalizedCategory("CAT4,408")
        ]
        public uint PortAHigh
        {
            get
            {
                // Shifts right by 16 and keeps eight bits, so the result is bits 16 to 23 in the
                // range 0 to 255. For example, portAStatus 0x00AB001F gives 0xAB, which is 171.
                return ((this.PortAStatus >> 16) & 255u );
            }
        }

        [DisplayName("4265"),
        Description("4265"),
        Browsable(true),
        ReadOnly(true),
        GlobalizedCategory("CAT4,408")
        ]
        public uint BytesInFIFO
        {
            get
            {
                // Taken as an unsigned 32-bit value from the BytesInFIFO record.
                return bytesInFIFO;
            }
        }
        #endregion

        #region Rotary Stage Props
        /// <summary>
        /// Browsable(false) is only the starting point. ManageBrowsableProps shows RotaryRadius and
        /// RotaryWidth when RotaryAxisFlag is set, and RotaryHeight only when the Z axis is enabled
        /// as well.
        /// </summary>
        [DisplayName("1590"),
        Description("1590"),
        Browsable(false),
        ReadOnly(true),
        GlobalizedCategory("CAT5,1356"),
        TypeConverter(typeof(DoubleDimensionConverter))
        ]
        public override double RotaryRadius
        {
            get
            {
                return rotaryRadius;
            }
        }

        [DisplayName("1650"),
        Description("1650"),
        Browsable(false),
        ReadOnly(true),
        GlobalizedCategory("CAT5,1356"),
        TypeConverter(typeof(DoubleDimensionConverter))
        ]
        public override double RotaryWidth
        {
            get
            {
                return rotaryWidth;
            }
        }

        [DisplayName("1651"),
        Description("1651"),
        Browsable(false),
        ReadOnly(true),
        GlobalizedCategory("CAT5,1356"),
        TypeConverter(typeof(DoubleDimensionConverter))
        ]
        public override double RotaryHeight
        {
            get
            {
                return rotaryHeight;
            }
        }

        #endregion

        #endregion


        /// <summary>
        /// Adds this class's property count to the running total without calling the base. The nine
        /// increments must match the nine GetPropertyHeaders calls in PropertiesToBytes. For
        /// example, ACount 5 returns 14.
        /// </summary>
        public override int NumProperties(int ACount)
        {
            ACount++;//XOffset
            ACount++;//YOffset
            ACount++;//XGain
            ACount++;//YGain
            ACount++;//Rotation
            ACount++;//RotaryAxisFlag
            ACount++;//RotaryRadius
            ACount++;//RotaryWidth
            ACount++;//RotaryHeight
            return ACount;
        }
        /// <summary>
        /// Dispatches on the exact, case-sensitive propertyName and returns on the first match.
        /// Strings are decoded from propRecord.size bytes. Numbers are read at dataOffset in
        /// machine byte order, ignoring size. Names not listed here go to the base implementation.
        /// </summary>
        protected override LECResponse PropertyFromBytes(ref byte[] byteArray, ref LECPropertyHeader propRecord)
        {
            if (propRecord.propertyName.Equals("Location"))
            {
                // UnicodeEncoding with no arguments decodes little-endian UTF-16, so size is a
                // byte count: 20 bytes give 10 characters.
                deviceLocation = new UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse.LEC_OK;
            }
            if (propRecord.propertyName.Equals("DriverVersion"))
            {
                driverVersion = new UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse.LEC_OK;
            }
            if (propRecord.propertyName.Equals("ManufacturerLaserModel"))
            {
                this.manufacturerLaserModel = new UnicodeEncoding().GetString(byteArray, propRecord.dataOffset,propRecord.size);
                 return LECResponse.LEC_OK;
            }
            if (propRecord.propertyName.Equals("ManufacturerLaserType"))
            {
                // The four bytes at dataOffset are cast to the enum without any range check.
                this.manufacturerLaserType = (EVRARIAOperatingMode)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_OK;
            }
            if (propRecord.propertyName.Equals("MaxFreqKHz"))
            {
                // This and the other specification floats each use four bytes starting at
                // dataOffset.
                this.maxFreqKHz= BitConverter.ToSingle(byteArray, propRecord.dataOffset);
                 return LECResponse.LEC_OK;
            }
            if (propRecord.propertyName.Equals("MinFreqKHz"))
            {
                this.minFreqKHz = BitConverter.ToSingle(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_OK;
            }
            if (propRecord.propertyName.Equals("PulseWidthNs"))
            {
                this.pulseWidthNs = BitConverter.ToSingle(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_OK;
            }
            if (propRecord.propertyName.Equals("MaxPowerW"))
            {
                this.maxPowerW = BitConverter.ToSingle(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_OK;
            }
            if (propRecord.propertyName.Equals("MinPowerW"))
            {
                this.minPowerW = BitConverter.ToSingle(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_OK;
            }
            if (propRecord.propertyName.Equals("MaxPulseEnergyJ"))
            {
                this.maxPulseEnergyJ= BitConverter.ToSingle(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_OK;
            }
            if (propRecord.propertyName.Equals("WavelengthNm"))
            {
                this.wavelengthNm = BitConverter.ToSingle(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_OK;
            }
            if (propRecord.propertyName.Equals("LaserStatus"))
            {
                // Like ManufacturerLaserType, the cast takes any Int32, so the stored state may be
                // a value the converter has no name for.
                laserStatus = (EVRARIA_YLP_LaserState)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_OK;
            }
            if (propRecord.propertyName.Equals("Power"))
            {
                power = BitConverter.ToSingle(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_OK;
            }
            if (propRecord.propertyName.Equals("InterlockStatus"))
            {
                // The status words are read as unsigned, so the high bit is kept and PortAHigh's
                // shift does not sign-extend.
                interlockStatus= BitConverter.ToUInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_OK;
            }
            if (propRecord.propertyName.Equals("EventStatus"))
            {
                eventStatus= BitConverter.ToUInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_OK;
            }
            if (propRecord.propertyName.Equals("PortAStatus"))
            {
                portAStatus = BitConverter.ToUInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_OK;
            }
            if (propRecord.propertyName.Equals("BytesInFIFO"))
            {
                this.bytesInFIFO = BitConverter.ToUInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_OK;
            }
            if (propRecord.propertyName.Equals("XOffset"))
            {
                // Calibration values are stored directly in base-class fields, bypassing the
                // override setters, and use eight bytes each.
                base.xOffset = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_OK;
            }
            if (propRecord.propertyName.Equals("YOffset"))
            {
                base.yOffset = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_OK;
            }
            if (propRecord.propertyName.Equals("XGain"))
            {
                base.xGain = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_OK;
            }
            if (propRecord.propertyName.Equals("YGain"))
            {
                base.yGain = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_OK;
            }
            if (propRecord.propertyName.Equals("Rotation"))
            {
                base.rotation = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_OK;
            }
            if (propRecord.propertyName.Equals("RotaryAxisFlag"))
            {
                // BitConverter.ToBoolean reads a single byte; any non-zero byte counts as true.
                base.rotaryAxisFlag = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_OK;
            }
            if (propRecord.propertyName.Equals("RotaryRadius"))
            {
                base.rotaryRadius = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_OK;
            }
            if (propRecord.propertyName.Equals("RotaryWidth"))
            {
                base.rotaryWidth = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_OK;
            }
            if (propRecord.propertyName.Equals("RotaryHeight"))
            {
                base.rotaryHeight = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_OK;
            }
            if (propRecord.propertyName.Equals("XMinCanvas"))
            {
                // The four canvas bounds are only read here, never written by PropertiesToBytes,
                // so they flow from the device into this object only.
                base.xMinCanvas = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_OK;
            }
            if (propRecord.propertyName.Equals("XMaxCanvas"))
            {
                base.xMaxCanvas = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_OK;
            }
            if (propRecord.propertyName.Equals("YMinCanvas"))
            {
                base.yMinCanvas = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_OK;
            }
            if (propRecord.propertyName.Equals("YMaxCanvas"))
            {
                base.yMaxCanvas = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_OK;
            }
            
            // Reached only when no name above matched, so the base class handles the shared
            // properties and any unknown names.
            return base.PropertyFromBytes(ref byteArray, ref propRecord);
        }

        /// <summary>
        /// Writes each value as a named record through objutils.GetPropertyHeaders, which advances
        /// the jump table, property area and count passed by reference. It then lets the base class
        /// append its own records. The order and count here must match NumProperties.
        /// </summary>
        public override int PropertiesToBytes(ref byte[] byteArray, string structName, int arrayRank, ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
        {
            byte[] bytes = null;

            bytes = BitConverter.GetBytes((Double)this.XOffset);
            objutils.GetPropertyHeaders(ref byteArray, structName, "XOffset", ref bytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            bytes = BitConverter.GetBytes((Double)this.YOffset);
            objutils.GetPropertyHeaders(ref byteArray, structName, "YOffset", ref bytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            bytes = BitConverter.GetBytes((Double)this.XGain);
            objutils.GetPropertyHeaders(ref byteArray, structName, "XGain", ref bytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            bytes = BitConverter.GetBytes((Double)this.YGain);
            objutils.GetPropertyHeaders(ref byteArray, structName, "YGain", ref bytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            bytes = BitConverter.GetBytes((Double)this.Rotation);
            objutils.GetPropertyHeaders(ref byteArray, structName, "Rotation", ref bytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            // The flag becomes a single byte, matching the ToBoolean read in PropertyFromBytes.
            bytes = BitConverter.GetBytes(this.RotaryAxisFlag);
            objutils.GetPropertyHeaders(ref byteArray, structName, "RotaryAxisFlag", ref bytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            bytes = BitConverter.GetBytes((Double)this.RotaryRadius);
            objutils.GetPropertyHeaders(ref byteArray, structName, "RotaryRadius", ref bytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            bytes = BitConverter.GetBytes((Double)this.RotaryWidth);
            objutils.GetPropertyHeaders(ref byteArray, structName, "RotaryWidth", ref bytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            bytes = BitConverter.GetBytes((Double)this.RotaryHeight);
            objutils.GetPropertyHeaders(ref byteArray, structName, "RotaryHeight", ref bytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            // The base call comes last, so its records follow these nine in the buffer.
            return base.PropertiesToBytes(ref byteArray, structName, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
        }

        /// <summary>
        /// Adjusts this instance's property descriptors: it appends unit strings to display names
        /// and sets which inherited and local properties the grid shows. The rotary dimensions
        /// follow RotaryAxisFlag at the time of the call, so it needs to run again after that flag
        /// changes.
        /// </summary>
        public override void ManageBrowsableProps()
        {
            // Each display name is the localized string for the same number used in the property's
            // attribute, followed by a unit string that the library supplies.
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("CanvasSize", LocalizedStrings.LocStr.GetLocStr(485) + LECLibrary.DisplayUnitsString, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("MaxFreqKHz", LocalizedStrings.LocStr.GetLocStr(3738) + LECLibrary.DisplayFrequencyString, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("MinFreqKHz", LocalizedStrings.LocStr.GetLocStr(3737) + LECLibrary.DisplayFrequencyString, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("PulseWidthNs", LocalizedStrings.LocStr.GetLocStr(362) + " ( ns )", ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("MaxPowerW", LocalizedStrings.LocStr.GetLocStr(3816) + " ( W )", ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("MinPowerW", LocalizedStrings.LocStr.GetLocStr(3817) + " ( W )", ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("MaxPulseEnergyJ", LocalizedStrings.LocStr.GetLocStr(3813) + " ( J )", ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("WavelengthNm", LocalizedStrings.LocStr.GetLocStr(3814) + LECLibrary.DisplayNanometersString, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("Rotation", LocalizedStrings.LocStr.GetLocStr(2385) + LECLibrary.DisplayDegreesString, ref this.instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyDisplayName("RotaryRadius", LocalizedStrings.LocStr.GetLocStr(1590) + LECLibrary.DisplayUnitsString, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("RotaryWidth", LocalizedStrings.LocStr.GetLocStr(1650) + LECLibrary.DisplayUnitsString, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("RotaryHeight", LocalizedStrings.LocStr.GetLocStr(1651) + LECLibrary.DisplayUnitsString, ref this.instanceProperties);

            // category general
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FriendlyName", true, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DeviceModel", true, ref this.instanceProperties);
            // License, location, ID, versions, storage and DIO values from the base class are
            // hidden for this device type.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DeviceLicense", false, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ManufacturerSerialNumber", true, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DeviceLocation", false, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DeviceID", false, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DriverVersion", false, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PlatformVersion", false, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ApplicationVersion", false, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FPGAFirmwareVersion", false, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FreeTempStorage", false, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FreePermStorage", false, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FreeUSBStorage", false, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("StateCode", true, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CurrentDIO", false, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CurrentSPIDIO", false, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LastError", false, ref this.instanceProperties);

            // Position, temperature and power status properties are hidden for this device type.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XPositionAck", false, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YPositionAck", false, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XPosition16", false, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YPosition16", false, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XActualPosition16", false, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YActualPosition16", false, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XTemperatureStatus", false, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YTemperatureStatus", false, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ControllerTemperatureStatus", false, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XPowerStatus", false, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YPowerStatus", false, ref this.instanceProperties);

            // The calibration values are shown, while their ReadOnly attributes keep them
            // uneditable in the grid.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XOffset", true, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YOffset", true, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XGain", true, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YGain", true, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Rotation", true, ref this.instanceProperties);
            // Visibility follows the per-device flag directly: true shows the property, false
            // hides it.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RotaryRadius", RotaryAxisFlag, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RotaryWidth", RotaryAxisFlag, ref this.instanceProperties);

            // Both conditions must hold. For example, a Z axis enabled with RotaryAxisFlag false
            // still hides RotaryHeight.
            if (LECLibrary.Instance.IPGZAxisEnabled == true & RotaryAxisFlag == true)
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RotaryHeight", true, ref this.instanceProperties);
            else
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RotaryHeight", false, ref this.instanceProperties);

            // The base class runs after these settings, so it applies its own changes last.
            base.ManageBrowsableProps();

        }

        #region EVRARIA specifics
        /// <summary>
        /// Only sets the local flag; the argument is not used and no device call is made, so the
        /// result is always LEC_OK.
        /// </summary>
        internal override LECResponse SetDeviceConfigMode(bool disconnectStreamConnection)
        {
            this.inConfigMode = true;
            return LECResponse.LEC_OK;
        }

        internal override LECResponse ReleaseDeviceConfigMode()
        {
            this.inConfigMode = false;
            return LECResponse.LEC_OK;
        }

        /// <summary>
        /// Returns LEC_OK without touching the list, so callers get back whatever list they passed
        /// in.
        /// </summary>
        internal override LECResponse GetInstalledLaserList(ref List<BaseConfigRecord> list)
        {
            return LECResponse.LEC_OK;
        }

        public override LECResponse GetActiveLaser(ref LaserConfig laser)
        {
            // The type test is false for null, so without an active laser the caller's reference
            // is left as it was.
            if (this.activeLaser is LaserConfig)
                laser = (LaserConfig)this.activeLaser;
            return LECResponse.LEC_OK;
        }

        public override LECResponse SetActiveLaser(LaserConfig laser)
        {
            // The device is updated through the library first. On failure the result is returned
            // and the previously stored active laser stays in place.
            LECResponse LR = LECLibrary.Instance.SetActiveLaserOnDevice(this, laser);
            if(LR != LECResponse.LEC_OK)
                return LR;
            // A clone is stored, so later changes to the caller's laser object do not change this
            // device's active laser.
            this.activeLaser = laser.Clone();
            return LECResponse.LEC_OK;
        }

        /// <summary>
        /// Always reports that no update is needed, with an empty device laser name.
        /// </summary>
        public override LECResponse LaserNeedsUpdate(LaserConfig pcLaser, out String deviceLaserName, out bool needsUpdate)
        {
            needsUpdate = false;
            deviceLaserName = String.Empty;
            return LECResponse.LEC_OK;
        }

        public override LECResponse GetActiveLens(ref LensConfig lens)
        {
            // Like GetActiveLaser, the caller's reference changes only when activeLens is a
            // non-null LensConfig.
            if (this.activeLens is LensConfig)
                lens = (LensConfig)this.activeLens; 
            return LECResponse.LEC_OK;
        }

        /// <summary>
        /// Always reports that no update is needed, with an empty device lens name.
        /// </summary>
        public override LECResponse LensNeedsUpdate(LensConfig pcLens, out String deviceLensName, out bool needsUpdate)
        {
            deviceLensName = String.Empty;
            needsUpdate = false;
            return LECResponse.LEC_OK;
        }

        /// <summary>
        /// Like GetInstalledLaserList, leaves the list untouched and returns LEC_OK.
        /// </summary>
        internal override LECResponse GetInstalledLensList(ref List<LensConfigRecord> list)
        {
            return LECResponse.LEC_OK;
        }

        internal override LECResponse SetEVRARIACalibrationSettings()
        {
            // Calibration settings go through the same SetPropertyBytes call as
            // SetEVRARIAMotionSettings.
            return this.SetPropertyBytes();
        }

        internal override LECResponse GetEVRARIACalibrationSettings()
        {
            // Shares GetPropertyBytes with GetEVRARIAMotionSettings; the result comes back through
            // PropertyFromBytes for whichever records are received.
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

        #endregion

        /// <summary>
        /// Compares each field with src, copies it over, and returns true if any differed. Strings
        /// are compared with Equals, so fields on this object must not be null. A
        /// disconnected-to-ready change or any canvas change reapplies the default motion system,
        /// and a ready-to-disconnected change clears it.
        /// </summary>
        protected override bool Copy(DetectedDeviceEVRARIA_SC1 src)
        {
            bool updateNeeded = false;
            bool needsApplyConfig = false;
            bool deviceConnected = false;
            bool deviceDisconnected = false;

            if (!this.DeviceID.Equals(src.DeviceID))
                updateNeeded = true;
            // String.Copy creates a new string instance rather than sharing src's reference.
            this.deviceID = String.Copy(src.DeviceID);

            if (this.deviceModel != src.deviceModel)
                updateNeeded = true;
            this.deviceModel = src.deviceModel;

            if (this.stateCode != src.stateCode)
            {
                updateNeeded = true;
                // Only these two transitions raise a flag. Any other state change marks an update
                // without touching the motion system.
                if (this.stateCode == ConnectionStatus.CODE_DISCONNECTED && src.stateCode == ConnectionStatus.CODE_READY)
                    deviceConnected = true;
                else if (this.stateCode == ConnectionStatus.CODE_READY && src.stateCode == ConnectionStatus.CODE_DISCONNECTED)
                    deviceDisconnected = true;
            }
            this.stateCode = src.stateCode;

            if (!this.deviceLocation.Equals(src.deviceLocation))
                updateNeeded = true;
            this.deviceLocation = String.Copy(src.deviceLocation);

            if (!this.manufacturerSerialNumber.Equals(src.manufacturerSerialNumber))
                updateNeeded = true;
            this.manufacturerSerialNumber = String.Copy(src.manufacturerSerialNumber);

            if (!this.driverVersion.Equals(src.driverVersion))
                updateNeeded = true;
            this.driverVersion = String.Copy(src.driverVersion);

            if (!this.manufacturerLaserModel.Equals(src.manufacturerLaserModel))
                updateNeeded = true;
            this.manufacturerLaserModel = String.Copy(src.manufacturerLaserModel);

            if (!this.friendlyName.Equals(src.friendlyName))
                updateNeeded = true;
            this.friendlyName = String.Copy(src.friendlyName);

            if (this.manufacturerLaserType != src.manufacturerLaserType)
                updateNeeded = true;
            this.manufacturerLaserType = src.manufacturerLaserType;

            if (this.maxFreqKHz != src.maxFreqKHz)
                updateNeeded = true;
            this.maxFreqKHz = src.maxFreqKHz;

            if (this.minFreqKHz != src.minFreqKHz)
                updateNeeded = true;
            this.minFreqKHz = src.minFreqKHz;

            if (this.wavelengthNm != src.wavelengthNm)
                updateNeeded = true;
            this.wavelengthNm = src.wavelengthNm;

            if (this.pulseWidthNs != src.pulseWidthNs)
                updateNeeded = true;
            this.pulseWidthNs = src.pulseWidthNs;

            if (this.maxPowerW != src.maxPowerW)
                updateNeeded = true;
            this.maxPowerW = src.maxPowerW;

            if (this.minPowerW != src.minPowerW)
                updateNeeded = true;
            this.minPowerW = src.minPowerW;

            if (this.maxPulseEnergyJ != src.maxPulseEnergyJ)
                updateNeeded = true;
            this.maxPulseEnergyJ = src.maxPulseEnergyJ;

            if (this.wavelengthNm != src.wavelengthNm)
                updateNeeded = true;
            this.wavelengthNm = src.wavelengthNm;

            if (this.laserStatus != src.laserStatus)
                updateNeeded = true;
            this.laserStatus = src.laserStatus;

            if (this.power != src.power)
                updateNeeded = true;
            this.power = src.power;

            if (this.interlockStatus != src.interlockStatus)
                updateNeeded = true;
            this.interlockStatus = src.interlockStatus;

            if (this.eventStatus != src.eventStatus)
                updateNeeded = true;
            this.eventStatus = src.eventStatus;

            if (this.portAStatus != src.portAStatus)
                updateNeeded = true;
            this.portAStatus = src.portAStatus;

            if (this.bytesInFIFO != src.bytesInFIFO)
                updateNeeded = true;
            this.bytesInFIFO = src.bytesInFIFO;

            if (this.rotaryAxisFlag != src.rotaryAxisFlag)
                updateNeeded = true;
            this.rotaryAxisFlag = src.rotaryAxisFlag;

            if (this.xOffset != src.xOffset)
                updateNeeded = true;
            this.xOffset = src.xOffset;

            if (this.yOffset != src.yOffset)
                updateNeeded = true;
            this.yOffset = src.yOffset;

            if (this.xGain != src.xGain)
                updateNeeded = true;
            this.xGain = src.xGain;

            if (this.yGain != src.yGain)
                updateNeeded = true;
            this.yGain = src.yGain;

            if (this.rotation != src.rotation)
                updateNeeded = true;
            this.rotation = src.rotation;

            if (this.rotaryRadius != src.rotaryRadius)
                updateNeeded = true;
            this.rotaryRadius = src.rotaryRadius;

            if (this.rotaryWidth != src.rotaryWidth)
                updateNeeded = true;
            this.rotaryWidth = src.rotaryWidth;

            if (this.rotaryHeight != src.rotaryHeight)
                updateNeeded = true;
            this.rotaryHeight = src.rotaryHeight;

            // A change to any canvas bound also sets needsApplyConfig, because the library's
            // virtual canvas must follow it.
            if (this.xMinCanvas != src.xMinCanvas)
            {
                updateNeeded = true;
                needsApplyConfig = true;
            }
            this.xMinCanvas = src.xMinCanvas;
            if (this.xMaxCanvas != src.xMaxCanvas)
            {
                updateNeeded = true;
                needsApplyConfig = true;
            }
            this.xMaxCanvas = src.xMaxCanvas;
            if (this.yMinCanvas != src.yMinCanvas)
            {
                updateNeeded = true;
                needsApplyConfig = true;
            }
            this.yMinCanvas = src.yMinCanvas;
            if (this.yMaxCanvas != src.yMaxCanvas)
            {
                updateNeeded = true;
                needsApplyConfig = true;
            }
            this.yMaxCanvas = src.yMaxCanvas;
            // For example, a device that has just gone from CODE_DISCONNECTED to CODE_READY with
            // an unchanged canvas still takes this branch.
            if (deviceConnected || needsApplyConfig)
            {
                MotionConfig motion;
                motion = LECLibrary.Instance.DefaultMotion;
                motion.SystemType = MotionSystemType.Galvo_XY;
                // CanvasSize is read only after all four bounds have been copied, so the motion
                // settings get the new canvas from src.
                motion.VirtualCanvasSize.Copy(this.CanvasSize);
                // Listeners are told that the default motion system changed after SystemType and
                // the canvas are set.
                LECLibrary.Instance.OptionsChangeEvent(this, new LECOptionEventArgs(LECOptionsType.DefaultMotionSystem));
            }
            else if (deviceDisconnected)
            {
                // Sets the default motion system type to none and raises the same options event as
                // the connect branch.
                MotionConfig motion;
                motion = LECLibrary.Instance.DefaultMotion;
                motion.SystemType = MotionSystemType.NoMotionSystem;
                LECLibrary.Instance.OptionsChangeEvent(this, new LECOptionEventArgs(LECOptionsType.DefaultMotionSystem));
            }
            // Reports any field difference, including live status values such as power or
            // bytesInFIFO, so the result changes with every new status reading.
            return updateNeeded;
        }
    }
}
