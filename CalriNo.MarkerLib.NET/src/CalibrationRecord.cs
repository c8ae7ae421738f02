/*
 * Holds one device's calibration values (X and Y offset, X and Y gain, rotation) for editing, and
 * keeps the values the record was built with as originals. Each property setter stores the new
 * value, then sets its matching public flag to whether the value now differs from its original, so
 * a caller can tell which fields were changed. The gain and rotation setters drop out-of-range
 * input and change nothing. Clone and Equals work on the current values. ManageBrowsableProps
 * rewrites the two offset labels in the descriptor collection taken at construction, then
 * refreshes the type descriptor so a property grid reads them again.
 */
using System;
using System.ComponentModel;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// This record type is used to maintain the original and invalid state of all
    /// calibration settings.
    /// </summary>
    internal sealed class CalibrationRecord : GlobalizedObject
    {
        /// <summary>
        /// Taken once in the constructor; ManageBrowsableProps edits entries here by property name,
        /// so the strings "XOffset" and "YOffset" used there must keep matching the property names
        /// below.
        /// </summary>
        private PropertyDescriptorCollection instanceProperties;

        internal string deviceName;

        internal double originalXOffset;

        internal double originalYOffset;

        internal double originalXGain;

        internal double originalYGain;

        internal double originalRotation;

        /// <summary>
        /// Each flag is true while its current value differs from the original. Only the property
        /// setters change the flags; the constructor leaves all five false.
        /// </summary>
        public bool xOffsetInvalid;

        public bool yOffsetInvalid;

        public bool xGainInvalid;

        public bool yGainInvalid;

        public bool rotationInvalid;

        private object owner;

        private double xOffset = 0;

        private double yOffset = 0;

        private double xGain = 0;

        private double yGain = 0;

        private double rotation = 0;

        public CalibrationRecord(string deviceName,
                                    double xOffset,
                                    double yOffset,
                                    double xGain,
                                    double yGain,
                                    double rotation)
        {
            instanceProperties = TypeDescriptor.GetProperties(this);

            this.deviceName = deviceName;
            this.xOffset = xOffset;
            this.yOffset = yOffset;
            this.xGain = xGain;
            this.yGain = yGain;
            this.rotation = rotation;
            // Originals start equal to the current values, so every flag starts false, and a
            // setter that restores the starting value clears its flag again.
            this.originalXOffset = xOffset;
            this.originalYOffset = yOffset;
            this.originalXGain = xGain;
            this.originalYGain = yGain;
            this.originalRotation = rotation;
        }

        public override string ToString()
        {
            return this.deviceName;
        }
        
        [Browsable(false)]
        public object Owner
        {
            get { return owner; }
            set { owner = value; }
        }

        [GlobalizedCategory("CAT1,616"),
        DisplayName("1209"),
        Description("1209"),
        Browsable(true),
        ReadOnly(false),
        TypeConverter(typeof(DoubleDimensionConverter))]
        public double XOffset
        {
            get
            {
                return xOffset;
            }
            set
            {
                xOffset = value;

                // Double.Equals compares exact values, so setting 1.0 and then 1.0000001 against
                // an original of 1.0 marks the field as changed.
                xOffsetInvalid = !xOffset.Equals(originalXOffset);
            }
        }

        [GlobalizedCategory("CAT1,616"),
        DisplayName("1210"),
        Description("1210"),
        Browsable(true),
        ReadOnly(false),
        TypeConverter(typeof(DoubleDimensionConverter))]
        public double YOffset
        {
            get
            {
                return yOffset;
            }
            set
            {
                yOffset = value;

                yOffsetInvalid = !yOffset.Equals(originalYOffset);
            }
        }

        [GlobalizedCategory("CAT1,616"),
        DisplayName("2866"),
        Description("2866"),
        Browsable(true),
        ReadOnly(false),
        TypeConverter(typeof(DoubleScaleFactorConverter))]
        public double XGain
        {
            get
            {
                return xGain;
            }
            set
            {
                // Out-of-range input is ignored without notice: 25 leaves xGain and xGainInvalid
                // as they were, while -20 and 20 are both accepted.
                if (value < -20 || value > 20)
                {
                    return;
                }

                xGain = value;

                xGainInvalid = !xGain.Equals(originalXGain);
            }
        }

        [GlobalizedCategory("CAT1,616"),
        DisplayName("2867"),
        Description("2867"),
        Browsable(true),
        ReadOnly(false),
        TypeConverter(typeof(DoubleScaleFactorConverter))]
        public double YGain
        {
            get
            {
                return yGain;
            }
            set
            {
                if (value < -20 || value > 20)
                {
                    return;
                }

                yGain = value;

                yGainInvalid = !yGain.Equals(originalYGain);
            }
        }

        [GlobalizedCategory("CAT1,616"),
        DisplayName("2385"),
        Description("2385"),
        Browsable(true),
        ReadOnly(false),
        TypeConverter(typeof(DoubleAngleConverter))]
        public double Rotation
        {
            get
            {
                return rotation;
            }
            set
            {
                // Same pattern as the gains with a range of -180 to 180: 190 is dropped and -180
                // is stored.
                if (value < -180 || value > 180)
                {
                    return;
                }

                rotation = value;

                rotationInvalid = !rotation.Equals(originalRotation);
            }
        }

        /// <summary>
        /// The copy is built from current values, so its originals are this record's current values
        /// and its flags all start false; Owner is the only thing copied besides the constructor
        /// arguments.
        /// </summary>
        public CalibrationRecord Clone()
        {
            CalibrationRecord src =
                new CalibrationRecord(deviceName,
                                        xOffset,
                                        yOffset,
                                        xGain,
                                        yGain,
                                        rotation);

            src.Owner = this.Owner;

            return src;
        }

        /// <summary>
        /// Compares Owner by reference and the five current values exactly. deviceName, the
        /// originals and the flags are not compared, so records with different device names can
        /// still be equal.
        /// </summary>
        public bool Equals(CalibrationRecord src)
        {
            if (src.Owner != Owner)
            {
                return false;
            }

            if (src.XOffset != this.xOffset)
            {
                return false;
            }

            if (src.YOffset != this.yOffset)
            {
                return false;
            }

            if (src.XGain != this.xGain)
            {
                return false;
            }

            if (src.YGain != this.yGain)
            {
                return false;
            }

            if (src.Rotation != this.rotation)
            {
                return false;
            }

            return true;
        }

        public void ManageBrowsableProps()
        {
            // The label is the localized text followed by the current display-units string, so
            // calling this again after the units change updates the label.
            GlobalizedPropertyDescriptor.SetPropertyDisplayName(
                "XOffset",
                LocStr.GetLocStr(1209) + LECLibrary.DisplayUnitsString,
                ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyDisplayName(
                "YOffset",
                LocStr.GetLocStr(1210) + LECLibrary.DisplayUnitsString,
                ref instanceProperties);

            // Makes the component model drop cached property information for this object, so a
            // bound grid picks up the new labels.
            TypeDescriptor.Refresh(this);
        }
    }
}
