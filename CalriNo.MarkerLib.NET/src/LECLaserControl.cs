/*
 * Holds six settings for one job object (Power, Frequency, PulseWidth, Duration, TurnOn and
 * EightBitWord) and moves them into and out of the job's byte format. Each setter keeps its old
 * value when given one outside its range, and PropertyFromBytes assigns through those setters, so
 * a stored out-of-range value leaves the current value in place. NumProperties, PropertiesToBytes
 * and PropertyFromBytes must stay in step: every property that is counted must be written under
 * the same name the reader matches. Each of them handles its own entries before handing on to the
 * base class.
 */
using System;
using System.ComponentModel;

using CalriNo.LocalizedStrings;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
    [DefaultProperty("ObjectName")]
    public sealed class LECLaserControl : LECBaseFPGA
    {
        /// <summary>
        /// Only passes the owning job on; every setting starts at its field default.
        /// </summary>
        public LECLaserControl(LECJob owner)
            : base(owner)
        {
        }

        public override string GetTypeName()
        {
            return LocStr.GetLocStr((int)enumLocStr.LocObjTypeLaserControl);
        }

        [Browsable(false)]
        public override string ImageKey
        {
            get { return "lasercontrolimage"; }
        }

        [GlobalizedCategory("CAT1,2561")]
        public override string ObjectName
        {
            get { return objName; }
            set { objName = value; }
        }

        /// <summary>
        /// Percentage in the closed range 0 to 100. The setter drops anything else without raising
        /// an error, so 120.0 leaves the previous value (50.0 by default).
        /// </summary>
        double power = 50.0;
        [GlobalizedCategory("CAT1,2561"), DisplayName("356"), Description("356"), Browsable(true), ReadOnly(false)]
        public double Power
        {
            get { return power; }
            set
            {
                if (value < 0.0 || value > 100.0)
                    return;
                power = value;
            }
        }

        /// <summary>
        /// Accepted range is 0.02 to 1000.0 inclusive; 0.01 is ignored, and the value stays at 5.0
        /// if it was never set.
        /// </summary>
        double frequency = 5.0;
        [GlobalizedCategory("CAT1,2561"), DisplayName("357"), Description("357"), Browsable(true), ReadOnly(false)]
        public double Frequency
        {
            get { return frequency; }
            set
            {
                if (value < .02 || value > 1000.0)
                    return;
                frequency = value;
            }
        }

        /// <summary>
        /// Stored as an int and serialized as four bytes, but the setter only takes 1 to 65535, so
        /// 0 is rejected.
        /// </summary>
        int pulseWidth = 100;
        [GlobalizedCategory("CAT1,2561"), DisplayName("362"), Description("362"), Browsable(true), ReadOnly(false)]
        public int PulseWidth
        {
            get { return pulseWidth; }
            set
            {
                if (value < 1 || value > 65535)
                    return;
                pulseWidth = value;
            }
        }

        /// <summary>
        /// Zero is allowed here, unlike PulseWidth; the upper bound is 40,000,000.
        /// </summary>
        int duration = 1;
        [GlobalizedCategory("CAT1,2561"), DisplayName("236"), Description("236"), Browsable(true), ReadOnly(false)]
        public int Duration
        {
            get { return duration; }
            set
            {
                if (value < 0 || value > 40000000)
                    return;
                duration = value;
            }
        }

        /// <summary>
        /// Has no range check, so any value is accepted; it is serialized as a single byte.
        /// </summary>
        bool turnOn;
        [GlobalizedCategory("CAT1,2561"), DisplayName("1672"), Description("1672"), Browsable(true), ReadOnly(false)]
        [TypeConverterAttribute(typeof(BooleanYesNoConverter))]
        public bool TurnOn
        {
            get { return turnOn; }
            set { turnOn = value; }
        }

        /// <summary>
        /// Hidden and read-only in the property grid, so it changes only in code or by loading; the
        /// setter accepts 0 to 64 inclusive.
        /// </summary>
        int eightBitWord;
        [GlobalizedCategory("CAT1,2561"), DisplayName("3733"), Description("3733"), Browsable(false), ReadOnly(true)]
        public int EightBitWord
        {
            get { return eightBitWord; }
            set
            {
                if (value < 0 || value > 64)
                    return;
                eightBitWord = value;
            }
        }

        [GlobalizedCategory("CAT1,2561")]
        public override string Notes
        {
            get { return objNotes; }
            set { objNotes = value; }
        }

        /// <summary>
        /// Must add exactly one for each entry PropertiesToBytes writes (six here) before the base
        /// adds its own, or the count will disagree with the entries written.
        /// </summary>
        protected override int NumProperties(int ACount)
        {
            ACount++;	//Power property
            ACount++;	//Frequency property
            ACount++;	//PulseWidth property
            ACount++;	//Duration property
            ACount++;	//TurnOn property
            ACount++;	//EightBitWord property
            return base.NumProperties(ACount);
        }

        /// <summary>
        /// Matches the stored name exactly, because Equals is case-sensitive, and decodes from
        /// dataOffset in the machine's byte order. Names this class does not own go to the base,
        /// which reads its own entries.
        /// </summary>
        protected override LECResponse PropertyFromBytes(ref byte[] byteArray, ref LECPropertyHeader propRecord)
        {
            if (propRecord.propertyName.Equals("Power"))
            {
                // Goes through the setter, so a stored 150.0 is dropped and Power keeps its
                // current value, yet Success is still returned.
                Power = System.BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.Success;
            }
            else if (propRecord.propertyName.Equals("Frequency"))
            {
                Frequency = System.BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.Success;
            }
            else if (propRecord.propertyName.Equals("PulseWidth"))
            {
                PulseWidth = System.BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.Success;
            }
            else if (propRecord.propertyName.Equals("Duration"))
            {
                Duration = System.BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.Success;
            }
            else if (propRecord.propertyName.Equals("TurnOn"))
            {
                // BitConverter.ToBoolean reads one byte and treats any non-zero byte as true.
                TurnOn = System.BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
                return LECResponse.Success;
            }
            else if (propRecord.propertyName.Equals("EightBitWord"))
            {
                EightBitWord = System.BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.Success;
            }
            else
                return base.PropertyFromBytes(ref byteArray, ref propRecord);
        }

        /// <summary>
        /// Writes each property as a named entry through objutils.GetPropertyHeaders, passing the
        /// jump-table, data and count positions by ref so the base call continues from wherever
        /// these calls leave them.
        /// </summary>
        protected override int PropertiesToBytes(ref byte[] byteArray, ref int jumpTableStart,
                        ref int propertiesStart, ref int numProperties)
        {
            byte[] b = null;

            // Power and Frequency become 8 bytes each; PulseWidth, Duration and EightBitWord
            // become 4 bytes each; TurnOn becomes 1 byte. These sizes match the To* calls used
            // when reading.
            b = BitConverter.GetBytes(Power);
            objutils.GetPropertyHeaders(ref byteArray, "", "Power", ref b, 0,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            b = BitConverter.GetBytes(Frequency);
            objutils.GetPropertyHeaders(ref byteArray, "", "Frequency", ref b, 0,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            b = BitConverter.GetBytes(PulseWidth);
            objutils.GetPropertyHeaders(ref byteArray, "", "PulseWidth", ref b, 0,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            b = BitConverter.GetBytes(Duration);
            objutils.GetPropertyHeaders(ref byteArray, "", "Duration", ref b, 0,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            b = BitConverter.GetBytes(TurnOn);
            objutils.GetPropertyHeaders(ref byteArray, "", "TurnOn", ref b, 0,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            b = BitConverter.GetBytes(EightBitWord);
            objutils.GetPropertyHeaders(ref byteArray, "", "EightBitWord", ref b, 0,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            return base.PropertiesToBytes(ref byteArray, ref jumpTableStart, ref propertiesStart, ref numProperties);
        }

        internal override void GetType(ref NativeObjID objType)
        {
            objType = NativeObjID.objLaserControlObject;

            return;
        }

        /// <summary>
        /// Returns a fresh object with default settings under parentJob; none of this object's
        /// values are copied.
        /// </summary>
        public override LECBase ShallowClone(LECJob parentJob)
        {
            return new LECLaserControl(parentJob);
        }

        /// <summary>
        /// Unlike ShallowClone, the new object stays in this object's own job and takes all of its
        /// values through CopyAsDefault.
        /// </summary>
        public override LECBase CloneAsDefault()
        {
            LECBase gNewEntity = new LECLaserControl(ParentJob);
            gNewEntity.CopyAsDefault(this);
            return gNewEntity;
        }

        public override void CopyAsDefault(LECBase obj)
        {
            // If obj is null or of another type, the method returns at once and skips the base
            // copy as well, so nothing changes.
            LECLaserControl pObject = obj as LECLaserControl;
            if (pObject == null)
            {
                return;
            }
            // Copied through the setters; the source already holds in-range values, so each one is
            // accepted.
            Power = pObject.Power;
            Frequency = pObject.Frequency;
            PulseWidth = pObject.PulseWidth;
            Duration = pObject.Duration;
            TurnOn = pObject.TurnOn;
            EightBitWord = pObject.EightBitWord;
            base.CopyAsDefault(obj);
        }
    }
}
