/*
 * Holds output hardware settings for property-grid editing. These are the scan head protocol and
 * step period unpacked from a servo configuration word, XY and Z DAC voltage ranges unpacked from
 * a bit-mapped range word, a user output start word, a pipeline delay and the abort input
 * polarity. The constructor decodes the packed words through the property setters, then records
 * every value as its original and clears the change flags those setters raised. GetServoConfig and
 * GetAxisDACRange pack current values back into words, which Clone feeds to a new constructor.
 * ManageBrowsableProps shows or hides properties by hardware model and protocol.
 */
using System;
using System.ComponentModel;

using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET {
    internal sealed class OutputRecord : GlobalizedObject {
        #region DAC Axis configurations; bit-mapped within the Axis_Config long
        /// <summary>
        /// Voltage range per axis group; SetAxisDACRange and GetAxisDACRange map TenVoltPTP and
        /// TwentyVoltPTP to one bit each and FiveVoltPTP to neither bit.
        /// </summary>
        internal enum DACConfig {
            FiveVoltPTP,
            TenVoltPTP,
            TwentyVoltPTP,
        }
        #endregion DAC Axis configurations; bit-mapped within the Axis_Config long

        #region FixedStepPeriod enum
        /// <summary>
        /// Values are step periods; the five-bit step field of the servo word holds each one's
        /// code, its place in stepPeriodCodes. fsp_Default is 0.
        /// </summary>
        internal enum FixedStepPeriod {
            fsp_Default,
            fsp_1,
            fsp_2,
            fsp_3,
            fsp_4,
            fsp_5,
            fsp_6,
            fsp_7,
            fsp_8,
            fsp_9,
            fsp_10,
            fsp_20 = 20,
            fsp_30 = 30,
            fsp_40 = 40,
            fsp_50 = 50,
            fsp_60 = 60,
            fsp_70 = 70,
            fsp_80 = 80,
            fsp_90 = 90,
            fsp_100 = 100
        }
        #endregion FixedStepPeriod enum

        /// <summary>
        /// Step period for each code 0 to 31 of the servo word's step field, as
        /// LECCommonLib.FixedStepPeriod names them: fsp_20 is code 11 and fsp_220 is code 31.
        /// </summary>
        private static readonly int[] stepPeriodCodes = {
            0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10,
            20, 30, 40, 50, 60, 70, 80, 90, 100,
            110, 120, 130, 140, 150, 160, 170, 180, 190, 200, 210, 220
        };

        /// <summary>
        /// Descriptors captured once in the constructor; ManageBrowsableProps changes names and
        /// visibility on this collection by reference.
        /// </summary>
        private PropertyDescriptorCollection instanceProperties;
        /// <summary>
        /// Values as they stand after the constructor has decoded its arguments; each setter
        /// compares against its own original to set the matching Invalid flag.
        /// </summary>
        internal UserOutputWord originalUserOutInitWord;
        internal ScanHeadProtocol originalDigitalHeadProtocol;
        internal FixedStepPeriod originalProtocolStepPeriod;
        internal int originalPipelineDelay;
        internal bool originalAbortInputActiveHigh;
        internal DACConfig originalXYDACConfig;
        internal DACConfig originalZDACConfig;

        /// <summary>
        /// Each flag is raised by its property setter while the current value differs from its
        /// original.
        /// </summary>
        public bool servoConfigInvalid;
        public bool xyDACConfigInvalid;
        public bool zDACConfigInvalid;
        public bool pipelineDelayInvalid;
        public bool abortInputActiveHighInvalid;
        public bool userOutInitWordInvalid;
        public bool digitalHeadProtocolInvalid;
        public bool protocolStepPeriodInvalid;

        private object owner;
        private HardwareModel model;
        private UserOutputWord userOutInitWord;
        private ScanHeadProtocol digitalHeadProtocol;
        private FixedStepPeriod protocolStepPeriod;
        private int pipelineDelay;

        /// <summary>
        /// These defaults are overwritten in the constructor by SetAxisDACRange and by the
        /// abortInputActiveHigh argument.
        /// </summary>
        private bool abortInputActiveHigh = true;
        private DACConfig xyDACConfig = DACConfig.TenVoltPTP;
        private DACConfig zDACConfig = DACConfig.TenVoltPTP;

        internal OutputRecord(
            HardwareModel model,
            int servoConfig,
            int axisDACRange,
            int userOutInitWord,
            int pipelineDelay,
            bool abortInputActiveHigh
        ) {
            instanceProperties = TypeDescriptor.GetProperties(this);
            this.model = model;
            // Decoding goes through the property setters, which compare with originals still at
            // their default values, so flags can be raised here; the resets at the end of the
            // constructor undo that.
            SetServoConfig(servoConfig);
            SetAxisDACRange(axisDACRange);
            UserOutInitWord = (UserOutputWord)userOutInitWord;
            // Assigned to the field directly, so the 0 to 4000 range check in PipelineDelay does
            // not apply to constructor input.
            this.pipelineDelay = pipelineDelay;
            this.abortInputActiveHigh = abortInputActiveHigh;

            // Originals are taken only after all decoding, so they match the values the
            // constructor ended with.
            originalUserOutInitWord = this.userOutInitWord;
            originalDigitalHeadProtocol = digitalHeadProtocol;
            originalProtocolStepPeriod = protocolStepPeriod;
            originalPipelineDelay = pipelineDelay;
            originalAbortInputActiveHigh = abortInputActiveHigh;
            originalXYDACConfig = xyDACConfig;
            originalZDACConfig = zDACConfig;
            // Clears flags the setters may have raised during decoding; pipelineDelayInvalid and
            // abortInputActiveHighInvalid need no reset because their fields were written
            // directly.
            xyDACConfigInvalid = zDACConfigInvalid = userOutInitWordInvalid = false;
            digitalHeadProtocolInvalid = protocolStepPeriodInvalid = false;
        }

        [Browsable(false)]
        public object Owner {
            get { return owner; }
            set { owner = value; }
        }

        [Browsable(false)]
        public HardwareModel Model {
            get { return model; }
            set { model = value; }
        }

        [GlobalizedCategory("CAT1,4256")]
        [Browsable(true),
        ReadOnly(false),
        TypeConverter(typeof(BooleanLogicPolarityConverter)),
        DisplayName("3716"),
        Description("3716")]
        public bool AbortInputActiveHigh {
            get {
                return abortInputActiveHigh;
            }
            set {
                abortInputActiveHigh = value;
                abortInputActiveHighInvalid =
                    (abortInputActiveHigh != originalAbortInputActiveHigh);
            }
        }
        [GlobalizedCategory("CAT2,2426")]
        [Browsable(true),
        ReadOnly(false),
        TypeConverter(typeof(UserOutputWordConverter)),
        DisplayName("4034"),
        Description("4034")]
        public UserOutputWord UserOutInitWord {
            get {
                return userOutInitWord;
            }
            set {
                userOutInitWord = value;
                userOutInitWordInvalid = (userOutInitWord != originalUserOutInitWord);
            }
        }
        [GlobalizedCategory("CAT3,4037")]
        [Browsable(true),
        ReadOnly(false),
        TypeConverter(typeof(DACConfigConverter)),
        DisplayName("4038"),
        Description("4038")]
        public DACConfig XYDACConfig {
            get {
                return xyDACConfig;
            }
            set {
                xyDACConfig = value;
                xyDACConfigInvalid = (xyDACConfig != originalXYDACConfig);
            }
        }
        [GlobalizedCategory("CAT3,4037")]
        [Browsable(true),
        ReadOnly(false),
        TypeConverter(typeof(DACConfigConverter)),
        DisplayName("4039"),
        Description("4039")]
        public DACConfig ZDACConfig {
            get {
                return zDACConfig;
            }
            set {
                zDACConfig = value;
                zDACConfigInvalid = (zDACConfig != originalZDACConfig);
            }
        }
        [GlobalizedCategory("CAT3,4035")]
        [Browsable(true),
        ReadOnly(false),
        TypeConverter(typeof(ScanHeadProtocolConverter)),
        DisplayName("3671"),
        Description("3671")]
        public ScanHeadProtocol DigitalHeadProtocol {
            get {
                return digitalHeadProtocol;
            }
            set {
                digitalHeadProtocol = value;
                digitalHeadProtocolInvalid = (digitalHeadProtocol != originalDigitalHeadProtocol);
            }
        }
        [GlobalizedCategory("CAT3,4035")]
        [Browsable(true),
        ReadOnly(false),
        TypeConverter(typeof(FixedStepPeriodConverter)),
        DisplayName("3672"),
        Description("3672")]
        public FixedStepPeriod ProtocolStepPeriod {
            get {
                return protocolStepPeriod;
            }
            set {
                protocolStepPeriod = value;
                protocolStepPeriodInvalid = (protocolStepPeriod != originalProtocolStepPeriod);
            }
        }
        [GlobalizedCategory("CAT4,4036")]
        [Browsable(true),
        ReadOnly(false),
        DisplayName("2570"),
        Description("2570")]
        public int PipelineDelay {
            get {
                return pipelineDelay;
            }
            set {
                // Values outside 0 to 4000 are dropped without touching the value or the flag;
                // ManageBrowsableProps adds the microseconds suffix to this property's label.
                if ((value < 0) || (value > 4000)) return;
                pipelineDelay = value;
                pipelineDelayInvalid = (pipelineDelay != originalPipelineDelay);
            }
        }

        /// <summary>
        /// Round-trips through the packed forms: current protocol, step period and DAC ranges are
        /// re-encoded here, decoded again by the new record's constructor and become its originals;
        /// Owner is copied afterwards.
        /// </summary>
        public OutputRecord Clone() {
            int servoConfig = GetServoConfig();
            int axisDACRange = GetAxisDACRange();
            int userOutInitWord = Convert.ToInt32(this.userOutInitWord);
            return new OutputRecord(
                this.model, servoConfig, axisDACRange, userOutInitWord, this.pipelineDelay, 
                this.abortInputActiveHigh
            ) {
                Owner = this.Owner
            };
        }

        /// <summary>
        /// Owner is compared by reference; originals and Invalid flags are not part of equality,
        /// and a null src throws NullReferenceException.
        /// </summary>
        public bool Equals(OutputRecord src) {
            if (src.Owner != this.Owner) return false;
            if (src.model != this.model) return false;
            if (src.userOutInitWord != this.userOutInitWord) return false;
            if (src.xyDACConfig != this.xyDACConfig) return false;
            if (src.zDACConfig != this.zDACConfig) return false;
            if (src.digitalHeadProtocol != this.digitalHeadProtocol) return false;
            if (src.protocolStepPeriod != this.protocolStepPeriod) return false;
            if (src.pipelineDelay != this.pipelineDelay) return false;
            if (src.abortInputActiveHigh != this.abortInputActiveHigh) return false;
            return true;
        }

        /// <summary>
        /// Reads only bits 8 to 15 of the word; the low three bits of that byte select the
        /// protocol.
        /// </summary>
        private void SetServoConfig(int servoConfig) {
            int packedConfig = (servoConfig & 0xff00) >> 8;
            int packedHeadProtocol = packedConfig & 0x07;
            DigitalHeadProtocol = (ScanHeadProtocol)packedHeadProtocol;
            // The step field is five bits wide and holds a code 0 to 31, which stepPeriodCodes
            // turns into the period.
            int packedStepPeriod = ((packedConfig & 0xf8) >> 3);
            // Example: servoConfig 0x5A00 gives byte 0x5A, protocol 0x5A & 7 = 2, step code (0x5A
            // & 0xF8) >> 3 = 11, and stepPeriodCodes[11] = 20, which is fsp_20.
            ProtocolStepPeriod = (FixedStepPeriod)stepPeriodCodes[packedStepPeriod];
        }

        /// <summary>
        /// Inverse of SetServoConfig: the protocol goes to bit 8 and the step period's index in
        /// stepPeriodCodes to bit 11. For protocol 2 and fsp_20 that is 0x200 + (11 &lt;&lt; 11) =
        /// 0x5A00. Only periods present in the table have an index there.
        /// </summary>
        internal int GetServoConfig() {
            int retval = 0;
            retval += (Convert.ToInt32(DigitalHeadProtocol)) << 8;
            retval += Array.IndexOf(stepPeriodCodes, Convert.ToInt32(ProtocolStepPeriod)) << 11;
            return retval;
        }

        /// <summary>
        /// Bit 0 selects ten volts and bit 1 twenty for XY, and bits 2 and 3 do the same for Z.
        /// Neither bit means five volts, and the lower bit wins when both are set. Example: 0x06
        /// gives XY twenty and Z ten.
        /// </summary>
        private void SetAxisDACRange(int axisDACRange) {
            XYDACConfig = DACConfig.FiveVoltPTP;
            if ((axisDACRange & 0x01) > 0) {
                XYDACConfig = DACConfig.TenVoltPTP;
            } else if ((axisDACRange & 0x02) > 0) {
                XYDACConfig = DACConfig.TwentyVoltPTP;
            }
            ZDACConfig = DACConfig.FiveVoltPTP;
            if ((axisDACRange & 0x04) > 0) {
                ZDACConfig = DACConfig.TenVoltPTP;
            } else if ((axisDACRange & 0x08) > 0) {
                ZDACConfig = DACConfig.TwentyVoltPTP;
            }
        }

        /// <summary>
        /// Encodes one bit per axis group, so 0x06 round-trips unchanged, but an input of 0x03 was
        /// decoded as ten volts and comes back as 0x01.
        /// </summary>
        internal int GetAxisDACRange() {
            int retval = 0;
            if (XYDACConfig == DACConfig.TenVoltPTP) {
                retval += 0x01;
            } else if (XYDACConfig == DACConfig.TwentyVoltPTP) {
                retval += 0x02;
            }
            if (ZDACConfig == DACConfig.TenVoltPTP) {
                retval += 0x04;
            } else if (ZDACConfig == DACConfig.TwentyVoltPTP) {
                retval += 0x08;
            }
            return retval;
        }

        /// <summary>
        /// Labels the pipeline delay and shows the XY and Z DAC ranges only for LightEngine, with
        /// the head protocol and abort polarity only for other models. No setter calls this, so it
        /// has to be rerun when Model or DigitalHeadProtocol changes.
        /// </summary>
        public void ManageBrowsableProps() {
            GlobalizedPropertyDescriptor.SetPropertyDisplayName(
                "PipelineDelay",
                LocStr.GetLocStr(2570) + LECLibrary.DisplayMicrosecondsString,
                ref instanceProperties
            );
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable(
                "XYDACConfig",
                (Model == HardwareModel.LightEngine),
                ref instanceProperties
            );
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable(
                "ZDACConfig",
                (Model == HardwareModel.LightEngine),
                ref instanceProperties
            );
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable(
                "DigitalHeadProtocol",
                (Model != HardwareModel.LightEngine),
                ref instanceProperties
            );

            // The step period is offered only when the head protocol is FixedStep on a model other
            // than LightEngine.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable(
                "ProtocolStepPeriod",
                (
                    Model != HardwareModel.LightEngine &&
                    DigitalHeadProtocol == ScanHeadProtocol.FixedStep
                ),
                ref instanceProperties
            );
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable(
                "AbortInputActiveHigh",
                (Model != HardwareModel.LightEngine),
                ref instanceProperties
            );
            // Clears cached descriptor data for this instance so consumers re-read the changed
            // names and visibility.
            TypeDescriptor.Refresh(this);
        }
    }
}
