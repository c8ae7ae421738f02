/*
 * Holds a set of editable percentage adjustments and a field offset for property-grid editing. For
 * each value it keeps the one it was constructed with, plus a public flag that turns true whenever
 * the current value differs from it. The numeric setters drop values outside -20 to 20 and change
 * nothing, while the constructor writes the fields directly and so skips that check. Clone
 * rebuilds a record from the current values, so those become the copy's originals. Equals compares
 * only current values and Owner, and ManageBrowsableProps relabels the cached property descriptors
 * with localized names plus a unit suffix.
 */
using System.ComponentModel;

using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET {
    internal sealed class GlobalRecord : GlobalizedObject {
        /// <summary>
        /// Descriptor collection captured once in the constructor; ManageBrowsableProps edits
        /// display names on this collection by reference.
        /// </summary>
        private PropertyDescriptorCollection instanceProperties;
        /// <summary>
        /// Values as passed to the constructor; each setter compares the new value against its
        /// matching original to decide the Invalid flag.
        /// </summary>
        internal double originalLaserPowerPercent;
        internal double originalLaserPeriodPercent;
        internal double originalLaserPulseWidthPercent;
        internal double originalMarkSpeedPercent;
        internal ObjOffset originalFieldOffset = new ObjOffset();

        /// <summary>
        /// True while the matching current value differs from its original; only the property
        /// setters write these, so every flag starts false.
        /// </summary>
        public bool laserPowerPercentInvalid;
        public bool laserPeriodPercentInvalid;
        public bool laserPulseWidthPercentInvalid;
        public bool markSpeedPercentInvalid;
        public bool fieldOffsetInvalid;

        private object owner;
        private double laserPowerPercent;
        private double laserPeriodPercent;
        private double laserPulseWidthPercent;
        private double markSpeedPercent;
        private ObjOffset fieldOffset = new ObjOffset();

        internal GlobalRecord(
            double laserPowerPercent,
            double laserPeriodPercent,
            double laserPulseWidthPercent,
            double markSpeedPercent,
            double xOffset, double yOffset, double zOffset
        ) {
            instanceProperties = TypeDescriptor.GetProperties(this);

            SetFieldOffset(xOffset, yOffset, zOffset);
            // Fields are written directly rather than through the properties, so the -20 to 20
            // check is not applied to constructor input and no Invalid flag is raised.
            this.laserPowerPercent = laserPowerPercent;
            this.laserPeriodPercent = laserPeriodPercent;
            this.laserPulseWidthPercent = laserPulseWidthPercent;
            this.markSpeedPercent = markSpeedPercent;

            // Originals are taken from the same arguments, so a freshly built record has current
            // equal to original for every percentage.
            originalLaserPowerPercent = laserPowerPercent;
            originalLaserPeriodPercent = laserPeriodPercent;
            originalLaserPulseWidthPercent = laserPulseWidthPercent;
            originalMarkSpeedPercent = markSpeedPercent;
            // originalFieldOffset takes whatever fieldOffset holds once SetFieldOffset has run.
            originalFieldOffset = fieldOffset;
        }

        [Browsable(false)]
        public object Owner {
            get { return owner; }
            set { owner = value; }
        }

        [GlobalizedCategory("CAT1,550")]
        [Browsable(true),
        ReadOnly(false),
        DisplayName("4055"),
        Description("4055")]
        public double LaserPowerPercent {
            get {
                return laserPowerPercent;
            }
            set {
                // Out-of-range input is ignored silently: with an original of 5, setting 25 leaves
                // the value at 5 and the flag as it was, while setting 5 again clears the flag.
                if ((value < -20) || (value > 20)) return;
                laserPowerPercent = value;
                laserPowerPercentInvalid = (laserPowerPercent != originalLaserPowerPercent);
            }
        }
        [GlobalizedCategory("CAT1,550")]
        [Browsable(true),
        ReadOnly(false),
        DisplayName("4057"),
        Description("4057")]
        public double LaserPeriodPercent {
            get {
                return laserPeriodPercent;
            }
            set {
                if ((value < -20) || (value > 20)) return;
                laserPeriodPercent = value;
                laserPeriodPercentInvalid = (laserPeriodPercent != originalLaserPeriodPercent);
            }
        }
        [GlobalizedCategory("CAT1,550")]
        [Browsable(true),
        ReadOnly(false),
        DisplayName("4058"),
        Description("4058")]
        public double LaserPulseWidthPercent {
            get {
                return laserPulseWidthPercent;
            }
            set {
                if ((value < -20) || (value > 20)) return;
                laserPulseWidthPercent = value;
                laserPulseWidthPercentInvalid = (laserPulseWidthPercent != originalLaserPulseWidthPercent);
            }
        }
        [GlobalizedCategory("CAT2,1496"),
        DisplayName("4059"),
        Description("4059"),
        Browsable(true),
        ReadOnly(false)]
        public double MarkSpeedPercent {
            get {
                return markSpeedPercent;
            }
            set {
                if ((value < -20) || (value > 20)) return;
                markSpeedPercent = value;
                markSpeedPercentInvalid = (markSpeedPercent != originalMarkSpeedPercent);
            }
        }
        /// <summary>
        /// Unlike the percentages, this setter has no range check; its flag follows the != operator
        /// on ObjOffset against the offset held at construction.
        /// </summary>
        [GlobalizedCategory("CAT3,4056")]
        [Browsable(true),
        ReadOnly(false),
        MergableProperty(true),
        DisplayName("4055"),
        Description("4055")]
        public ObjOffset FieldOffset {
            get {
                return fieldOffset;
            }
            set {
                fieldOffset = value;
                fieldOffsetInvalid = (fieldOffset != originalFieldOffset);
            }
        }
        /// <summary>
        /// The current values become the copy's originals, so the copy starts with every Invalid
        /// flag false; Owner is carried across after construction.
        /// </summary>
        public GlobalRecord Clone() {
            double xOffset = 0;
            double yOffset = 0;
            double zOffset = 0;
            this.GetFieldOffset(out xOffset, out yOffset, out zOffset);
            return new GlobalRecord(laserPowerPercent, laserPeriodPercent, laserPulseWidthPercent, markSpeedPercent,
                xOffset, yOffset, zOffset) {
                    Owner = this.Owner
                };
        }
        /// <summary>
        /// Owner is compared with the object != operator, that is by reference; originals and
        /// Invalid flags are not part of equality, and a null src throws NullReferenceException.
        /// </summary>
        public bool Equals(GlobalRecord src) {
            if (src.Owner != this.Owner) return false;
            if (src.laserPowerPercent != this.laserPowerPercent) return false;
            if (src.laserPeriodPercent != this.laserPeriodPercent) return false;
            if (src.laserPulseWidthPercent != this.laserPulseWidthPercent) return false;
            if (src.markSpeedPercent != this.markSpeedPercent) return false;
            if (src.fieldOffset != this.fieldOffset) return false;
            return true;
        }
        private void SetFieldOffset(double xOffset, double yOffset, double zOffset) {
        }

        internal void GetFieldOffset(out double xOffset, out double yOffset, out double zOffset) {
            xOffset = 0;
            yOffset = 0;
            zOffset = 0;
        }

        /// <summary>
        /// Replaces each editable property's display name with the localized text plus the percent
        /// or units suffix, working on the collection captured in the constructor.
        /// </summary>
        public void ManageBrowsableProps() {
            GlobalizedPropertyDescriptor.SetPropertyDisplayName(
                "LaserPowerPercent",
                LocStr.GetLocStr(4055) + LECLibrary.DisplayPercentString,
                ref instanceProperties
            );
            GlobalizedPropertyDescriptor.SetPropertyDisplayName(
                "LaserPeriodPercent",
                LocStr.GetLocStr(4057) + LECLibrary.DisplayPercentString,
                ref instanceProperties
            );
            GlobalizedPropertyDescriptor.SetPropertyDisplayName(
                "LaserPulseWidthPercent",
                LocStr.GetLocStr(4058) + LECLibrary.DisplayPercentString,
                ref instanceProperties
            );
            GlobalizedPropertyDescriptor.SetPropertyDisplayName(
                "MarkSpeedPercent",
                LocStr.GetLocStr(4059) + LECLibrary.DisplayPercentString,
                ref instanceProperties
            );
            GlobalizedPropertyDescriptor.SetPropertyDisplayName(
                "FieldOffset",
                LocStr.GetLocStr(4060) + LECLibrary.DisplayUnitsString,
                ref instanceProperties
            );
            // Clears cached descriptor data for this instance so consumers re-read the changed
            // names.
            TypeDescriptor.Refresh(this);
        }
    }
}
