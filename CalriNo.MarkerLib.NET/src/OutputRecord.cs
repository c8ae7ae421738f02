namespace CalriNo.MarkerLib.NET
{
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;
    using LECCommonLib;
    using LECDefinitions;
    using CalriNo;
    using CalriNo.LocalizedStrings;
    //-------------------------------------------------------------------
	//	Filename:	
	//		OutputRecord.cs
	//
	//	Description:
	//		This file contains the definition of output settings.
	//-------------------------------------------------------------------//
    //
    /// <summary>
    /// This structure contains the definition of the output record for the
    /// Output Settings Dialog.
    /// </summary>
    //-------------------------------------------------------------------//
    //
	sealed internal class OutputRecord : GlobalizedObject
	{
        //
        //---PRIVATE VARIABLES-------------------------------------------//
        //
        private PropertyDescriptorCollection instanceProperties;
        private HardwareModel model;
        private UserOutputWord userOutInitWord;
        private LECCommonLib.ScanHeadProtocol digitalHeadProtocol;
        private FixedStepPeriod protocolStepPeriod;
        private int pipelineDelay;
        /// <summary>
        /// These defaults apply only until the constructor overwrites them from the hardware
        /// values.
        /// </summary>
        private bool abortInputActiveHigh = true;
        private DACConfig xyDACConfig = DACConfig.TenVoltPTP;
        private DACConfig zDACConfig = DACConfig.TenVoltPTP;

        internal UserOutputWord originalUserOutInitWord;
        internal LECCommonLib.ScanHeadProtocol originalDigitalHeadProtocol;
        internal FixedStepPeriod originalProtocolStepPeriod;
        internal int originalPipelineDelay;
        internal bool originalAbortInputActiveHigh;
        internal DACConfig originalXYDACConfig;
        internal DACConfig originalZDACConfig;        
        //
        //---PUBLIC VARIABLES--------------------------------------------//
        //
        public bool servoConfigInvalid;
        public bool xyDACConfigInvalid;
        public bool zDACConfigInvalid;
        public bool pipelineDelayInvalid;
        public bool abortInputActiveHighInvalid;
        public bool userOutInitWordInvalid;
        public bool digitalHeadProtocolInvalid;
        public bool protocolStepPeriodInvalid;
        //
        //---INTERNAL ENUMERATIONS---------------------------------------//
        //
        internal enum DACConfig
        {
            /// <summary>
            /// Declaration order fixes the numeric values (five volt 0, ten volt 1, twenty volt 2).
            /// The bit encoding in GetAxisDACRange maps them by name, not by number.
            /// </summary>
            FiveVoltPTP, TenVoltPTP, TwentyVoltPTP
        };

        //
        /// <summary>
        /// Pertains to the DigitalHeadProtocol step period (in ticks)
        /// </summary>
        //
        internal enum FixedStepPeriod
        {
            /// <summary>
            /// Only the listed values have names. A decoded number without a matching name still
            /// casts, but the converter may not show it.
            /// </summary>
            fsp_Default = 0,
            fsp_1 = 1,
            fsp_2 = 2,
            fsp_3 = 3,
            fsp_4 = 4,
            fsp_5 = 5,
            fsp_6 = 6,
            fsp_7 = 7,
            fsp_8 = 8,
            fsp_9 = 9,
            fsp_10 = 10,
            fsp_20 = 20,
            fsp_30 = 30,
            fsp_40 = 40,
            fsp_50 = 50,
            fsp_60 = 60,
            fsp_70 = 70,
            fsp_80 = 80,
            fsp_90 = 90,
            fsp_100 = 100
        };
        //
        /// <summary>
        /// Step period, in ticks, for each code 0 to 31 of the servo word's step field, as
        /// LECCommonLib.FixedStepPeriod names them: fsp_20 is code 11 and fsp_220 is code 31.
        /// </summary>
        //
        private static readonly int[] stepPeriodCodes = {
            0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10,
            20, 30, 40, 50, 60, 70, 80, 90, 100,
            110, 120, 130, 140, 150, 160, 170, 180, 190, 200, 210, 220
        };
        //
        //---PUBLIC PROPERTIES-------------------------------------------//
        //
        private object owner;
        [Browsable(false)]
        public object Owner
        {
            get { return owner; }
            set { owner = value; }
        }

        /// <summary>
        /// Which hardware model is the system?
        /// </summary>
        [Browsable(false)]
        public HardwareModel Model
        {
            get { return model; }
            set { model = value; }
        }

        /// <summary>
        /// Indicates if the abort input is polarized +.
        /// </summary>
        [DisplayName("3716")]
        [GlobalizedCategory("CAT1,4256")]
        [Description("3716")]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(BooleanLogicPolarityConverter))]
        public bool AbortInputActiveHigh
        {
            get { return abortInputActiveHigh; }
            set 
            {
                abortInputActiveHigh = value;
                abortInputActiveHighInvalid = (abortInputActiveHigh != originalAbortInputActiveHigh);
            }
        }

        /// <summary>
        /// Sets the value of the User Output port with the laser on.
        /// </summary>
        [DisplayName("4034")]
        [GlobalizedCategory("CAT2,2426")]
        [Description("4034")]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(UserOutputWordConverter)), Editor(typeof(UserOutputWordEditor), typeof(UITypeEditor))]
        public UserOutputWord UserOutInitWord
        {
            get { return userOutInitWord; }
            set 
            { 
                userOutInitWord = value;
                userOutInitWordInvalid = (userOutInitWord != originalUserOutInitWord);
            }
        }

        /// <summary>
        /// Get the DAC's configuration on the laser system.
        /// </summary>
        [DisplayName("4038")]
        [GlobalizedCategory("CAT3,4037")]
        [Description("4038")]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(DACConfigConverter))]
        public DACConfig XYDACConfig
        {
            get { return xyDACConfig; }
            set 
            {
                xyDACConfig = value;
                xyDACConfigInvalid = (xyDACConfig != originalXYDACConfig);    
            }
        }

        /// <summary>
        /// Get the DAC's configuration on the laser system.
        /// </summary>
        [DisplayName("4039")]
        [GlobalizedCategory("CAT3,4037")]
        [Description("4039")]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(DACConfigConverter))]
        public DACConfig ZDACConfig
        {
            get { return zDACConfig; }
            set 
            {
                zDACConfig = value;
                zDACConfigInvalid = (zDACConfig != originalZDACConfig);    
            }
        }

        /// <summary>
        /// Provided in the Output Settings Dialog for set-up as Protocol.
        /// </summary>
        [DisplayName("3671")]
        [GlobalizedCategory("CAT3,4035")]
        [Description("3671")]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(ScanHeadProtocolConverter))]
        public LECCommonLib.ScanHeadProtocol DigitalHeadProtocol
        {
            get { return digitalHeadProtocol; }
            set 
            {
                digitalHeadProtocol = value;
                digitalHeadProtocolInvalid = (digitalHeadProtocol != originalDigitalHeadProtocol);
            }
        }

        /// <summary>
        /// Provided in the Output Settings Dialog for protocol as the step period (in tics).
        /// </summary>
        [DisplayName("3672")]
        [GlobalizedCategory("CAT3,4035")]
        [Description("3672")]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(FixedStepPeriodConverter))]
        public FixedStepPeriod ProtocolStepPeriod
        {
            get { return protocolStepPeriod; }
            set 
            {
                protocolStepPeriod = value;
                protocolStepPeriodInvalid = (protocolStepPeriod != originalProtocolStepPeriod);
            }
        }

        /// <summary>
        /// Get/Set the pipeline delay in microseconds.  Range is 0 to 4000.
        /// </summary>
        [DisplayName("2570")]
        [GlobalizedCategory("CAT4,4036")]
        [Description("2570")]
        [Browsable(true)]
        [ReadOnly(false)]
        public int PipelineDelay
        {
            get { return pipelineDelay; }
            set 
            {
                // Must be a valid value to do this...
                if (value < 0 || value > 4000)
                {
                    return;
                }
                pipelineDelay = value;
                pipelineDelayInvalid = (pipelineDelay != originalPipelineDelay);
            }
        }
        //
        //---PUBLIC METHODS----------------------------------------------//
        //
        public OutputRecord Clone()
        {
            // The packed hardware values are rebuilt from the properties and passed through the
            // normal constructor. This way the copy decodes exactly as a fresh load would.
            int servoConfigValue = this.GetServoConfig();
            int axisDACRange = this.GetAxisDACRange();
            int outWord = Convert.ToInt32(this.userOutInitWord);

            OutputRecord newRec = new OutputRecord(this.model, servoConfigValue, axisDACRange, outWord,
                pipelineDelay, abortInputActiveHigh);
            // Owner is not passed to the constructor and must be copied here for Equals to match.
            newRec.Owner = this.Owner;
            return newRec;
        }

        // 
        ///<summary>
        /// This method will return true if the record provided is identical to the
        /// this instance.
        ///</summary>
        //-------------------------------------------------------------------//
        //
        public bool Equals(OutputRecord src)
        {
            // If different owners...
            if (src.Owner != Owner)
            {
                return false;
            }
            // If different hardware models...
            if (src.model != model)
            {
                return false;
            }
            // If different... output word...
            if (src.userOutInitWord != userOutInitWord)
            {
                return false;
            }
            // If different XY DAC ranges...
            if (src.xyDACConfig != xyDACConfig)
            {
                return false;
            }
            // If different Z DAC ranges...
            if (src.zDACConfig != zDACConfig)
            {
                return false;
            }
            // If different digital head protocols...
            if (src.digitalHeadProtocol != digitalHeadProtocol)
            {
                return false;
            }
            // If different digital head protocol step periods...
            if (src.protocolStepPeriod != protocolStepPeriod)
            {
                return false;
            }
            // If different pipeline delays...
            if (src.pipelineDelay != pipelineDelay)
            {
                return false;
            }
            // If abort input differences...
            if (src.abortInputActiveHigh != abortInputActiveHigh)
            {
                return false;
            }
            return true;
        }
        //
        /// <summary>
        /// Converts the hardware-based servoConfig into a usable set
        /// of properties.
        /// </summary>
        /// <param name="servoConfig">The current servo configuration value fromt the hardware.</param>
        //
        private void SetServoConfig(int servoConfig)
        {
            // Only bits 8 to 15 are used. Bits 8 to 10 give the head protocol (0 to 7) and bits 11
            // to 15 give the step period's code (0 to 31), looked up in stepPeriodCodes.
            int digitalHeadBits = (servoConfig & 0xFF00) >> 8;
            int dhBits = digitalHeadBits & 0x0007;
            this.DigitalHeadProtocol = (LECCommonLib.ScanHeadProtocol) dhBits;
            // For example, servoConfig 0x2B00 gives digitalHeadBits 0x2B, protocol 3 and step
            // period (0x2B & 0xF8) >> 3 = 5.
            int protocolStepPeriodBits = (digitalHeadBits & 0x00F8) >> 3;
            this.ProtocolStepPeriod = (FixedStepPeriod) stepPeriodCodes[protocolStepPeriodBits];
        }
        //
        /// <summary>
        /// Converts the properties from the records into the servo configuration bits
        /// expected by the hardware.
        /// </summary>
        /// <returns>An integer that contains the bits for the servo configuration</returns>
        //
        internal int GetServoConfig()
        {
            int retVal = 0;
            // This is the inverse of SetServoConfig. Protocol 3 gives 0x0300 and step 5 gives 5 <<
            // 11 = 0x2800, for a total of 0x2B00.
            retVal += Convert.ToInt32(DigitalHeadProtocol) << 8;
            // Shifting by 11 puts the step period just above the 3 protocol bits. Both fields are
            // added, so each must stay within its own bit width or it spills into the next field.
            retVal += Array.IndexOf(stepPeriodCodes, Convert.ToInt32(ProtocolStepPeriod)) << 11;
            return retVal;
        }
        //
        /// <summary>
        /// Converts bits representing the AxisDACRange bits into a class that
        /// can be accessed.
        /// </summary>
        /// <param name="axisDACRange">The current range of the axis DAC on the hardware.</param>
        //
        private void SetAxisDACRange(int axisDACRange)
        {
            // Get the DAC ranges...
            XYDACConfig = DACConfig.FiveVoltPTP;
            // Bit 0 means ten volt and bit 1 means twenty volt for XY, and neither bit means five
            // volt. Ten is tested first, so a value with both bits set reads as ten volt.
            if ((axisDACRange & 0x0001) > 0)
            {
                XYDACConfig = DACConfig.TenVoltPTP;
            }
            else if ((axisDACRange & 0x0002) > 0)
            {
                XYDACConfig = DACConfig.TwentyVoltPTP;
            }
            ZDACConfig = DACConfig.FiveVoltPTP;
            // For Z, bit 2 means ten volt and bit 3 means twenty volt, with the same precedence as
            // XY.
            if ((axisDACRange & 0x0004) > 0)
            {
                ZDACConfig = DACConfig.TenVoltPTP;
            }
            else if ((axisDACRange & 0x0008) > 0)
            {
                ZDACConfig = DACConfig.TwentyVoltPTP;
            }
        }
        //
        /// <summary>
        /// Returns the AxisDACRange bits from the class structured data
        /// </summary>
        /// <returns>An integer that contains the range bit encoding for the X,Y,Z axis DAC ranges.</returns>
        //
        internal int GetAxisDACRange()
        {
            int retVal = 0;

            // Five volt adds no bits. For example, XY at ten volt with Z at twenty volt encodes as
            // 0x1 + 0x8 = 0x9.
            if (XYDACConfig == DACConfig.TenVoltPTP)
            {
                retVal += 0x0001;
            }
            else if (XYDACConfig == DACConfig.TwentyVoltPTP)
            {
                retVal += 0x0002;
            }
            if (ZDACConfig == DACConfig.TenVoltPTP)
            {
                retVal += 0x0004;
            }
            else if (ZDACConfig == DACConfig.TwentyVoltPTP)
            {
                retVal += 0x0008;
            }

            return retVal;
        }
        //
        internal OutputRecord(HardwareModel model, int servoConfig, int axisDACRange, int userOutInitWord,
                            int pipelineDelay, bool abortInputActiveHigh)
        {
            this.instanceProperties = TypeDescriptor.GetProperties(this);
            this.model = model;

            // Decoding goes through the property setters, so these fields are filled before the
            // originals are captured below.
            SetServoConfig(servoConfig);
            SetAxisDACRange(axisDACRange);
            this.UserOutInitWord = (UserOutputWord)userOutInitWord;
            this.pipelineDelay = pipelineDelay;
            this.abortInputActiveHigh = abortInputActiveHigh;

            // The originals are taken only after every field is loaded. Later edits are compared
            // against the hardware values to set the changed flags.
            originalUserOutInitWord = this.userOutInitWord;
            originalDigitalHeadProtocol = this.digitalHeadProtocol;
            originalProtocolStepPeriod = protocolStepPeriod;
            originalPipelineDelay = this.pipelineDelay;
            originalAbortInputActiveHigh = this.abortInputActiveHigh;
            originalXYDACConfig = this.xyDACConfig;
            originalZDACConfig = this.zDACConfig;
            digitalHeadProtocolInvalid = false;
            protocolStepPeriodInvalid = false;
            xyDACConfigInvalid = false;
            zDACConfigInvalid = false;
            userOutInitWordInvalid = false;
        }

        // 
        /// <summary>
        /// Refreshes all of the display names and other properties into the different
        /// properties...
        /// </summary>
        // 
        public void ManageBrowsableProps()
        {
            // Set the displayed name of the group properties
            GlobalizedPropertyDescriptor.SetPropertyDisplayName ("PipelineDelay", (LocStr.GetLocStr(2570) + LECLibrary.DisplayMicrosecondsString), ref this.instanceProperties);
            // Should users manage DAC configs?
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XYDACConfig", (this.Model == HardwareModel.LAS30), ref this.instanceProperties);
            // The DAC ranges are shown only for the LAS30 model. The digital head settings and
            // abort polarity are shown only for other models.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ZDACConfig", (this.Model == HardwareModel.LAS30), ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DigitalHeadProtocol", (this.Model != HardwareModel.LAS30), ref this.instanceProperties);
            // The step period is shown only when the head uses the Protocol mode. Because the
            // check reads the current value, it changes only when this method is called again.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ProtocolStepPeriod",((this.Model != HardwareModel.LAS30) && (this.DigitalHeadProtocol == LECCommonLib.ScanHeadProtocol.Protocol)), ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("AbortInputActiveHigh", (this.Model != HardwareModel.LAS30), ref this.instanceProperties);
            // The refresh makes the property grid re-read visibility and names. Without it, the
            // grid keeps its old layout.
            TypeDescriptor.Refresh (this);
        }
    }
}
