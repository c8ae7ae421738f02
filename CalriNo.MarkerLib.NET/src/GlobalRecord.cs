/*
 * Holds the editable global adjustment values of a marker (four percentage settings and a field
 * offset) and tracks which of them differ from the values the record was built with. The
 * constructor stores each starting value twice, once as the live value and once as the original.
 * Each property setter compares the new live value with its original to set a matching Invalid
 * flag. The four percentage setters ignore values outside -20 to 20. Clone rebuilds a record
 * through the constructor, Equals compares owner and live values, and ManageBrowsableProps
 * rewrites the display names held in the captured property descriptors and refreshes them.
 */
namespace CalriNo.MarkerLib.NET
{
    using System.ComponentModel;
    using System.Reflection;
    using System.Drawing.Design;
    using LECCommonLib;
    using CalriNo;
    using CalriNo.LocalizedStrings;
    //-------------------------------------------------------------------
	//	Filename:	
	//		GlobalRecord.cs
	//
	//	Description:
	//		This file contains the definition of global settings.
	//-------------------------------------------------------------------//
    //
    /// <summary>
    /// This class contains the definition of the global settings record.
    /// </summary>
    //-------------------------------------------------------------------//
    //
	sealed internal class GlobalRecord : GlobalizedObject
	{
        //
        //---PRIVATE VARIABLES-------------------------------------------//
        //
        private PropertyDescriptorCollection instanceProperties;
        /// <summary>
        /// Live values shown and edited through the property grid; the four doubles are limited to
        /// -20 to 20 by their setters, but the constructor writes them without that check.
        /// </summary>
        private double laserPowerPercent;
        private double laserPeriodPercent;
        private double laserPulseWidthPercent;
        private double markSpeedPercent;
        private ObjOffset fieldOffset = new ObjOffset();

        /// <summary>
        /// Baselines captured once in the constructor; every setter compares against these, so
        /// changing an original afterwards changes how later sets are flagged.
        /// </summary>
        internal double originalLaserPowerPercent;
        internal double originalLaserPeriodPercent;
        internal double originalLaserPulseWidthPercent;
        internal double originalMarkSpeedPercent;
        internal ObjOffset originalFieldOffset = new ObjOffset();
        //
        //---PUBLIC VARIABLES--------------------------------------------//
        //
        public bool laserPowerPercentInvalid;
        /// <summary>
        /// Each flag is true while its live value differs from its original; it is only recomputed
        /// when the matching setter accepts a value, so a rejected set leaves it as it was.
        /// </summary>
        public bool laserPeriodPercentInvalid;
        public bool laserPulseWidthPercentInvalid;
        public bool markSpeedPercentInvalid;
        public bool fieldOffsetInvalid;
        //
        //---PUBLIC PROPERTIES-------------------------------------------//
        //
        private object owner;
        /// <summary>
        /// Hidden from the property grid; Equals compares it by reference and Clone hands the same
        /// object to the copy.
        /// </summary>
        [Browsable(false)]
        public object Owner
        {
            get { return owner; }
            set { owner = value; }
        }

        /// <summary>
        /// The laser power as a percentage (multiplier).
        /// </summary>
        [DisplayName("4055")]
        [GlobalizedCategory("CAT1,550")]
        [Description("4055")]
        [Browsable(true)]
        [ReadOnly(false)]
        public double LaserPowerPercent
        {
            get { return laserPowerPercent; }
            set 
            { 
                // Out-of-range input is dropped without error: setting 25 or -20.5 leaves the old
                // value and flag untouched, while -20 and 20 themselves are accepted.
                if (value < -20 || value > 20)
                {
                    return;
                }
                laserPowerPercent = value;
                // Example: with an original of 0, setting 5 makes the flag true and setting 0
                // again makes it false, so the flag reports a net change rather than any edit.
                laserPowerPercentInvalid = (laserPowerPercent != originalLaserPowerPercent);
            }
        }

        /// <summary>
        /// The laser frequency as a percentage (multiplier).
        /// </summary>
        [DisplayName("4057")]
        [GlobalizedCategory("CAT1,550")]
        [Description("4057")]
        [Browsable(true)]
        [ReadOnly(false)]
        public double LaserPeriodPercent
        {
            get { return laserPeriodPercent; }
            set 
            {
                if (value < -20 || value > 20)
                {
                    return;
                }
                laserPeriodPercent = value;
                laserPeriodPercentInvalid = (laserPeriodPercent != originalLaserPeriodPercent);
            }
        }

        /// <summary>
        /// The laser pulse width as a percentage (multiplier).
        /// </summary>
        [DisplayName("4058")]
        [GlobalizedCategory("CAT1,550")]
        [Description("4058")]
        [Browsable(true)]
        [ReadOnly(false)]
        public double LaserPulseWidthPercent
        {
            get { return laserPulseWidthPercent; }
            set 
            {
                if (value < -20 || value > 20)
                {
                    return;
                }
                laserPulseWidthPercent = value;
                laserPulseWidthPercentInvalid = (laserPulseWidthPercent != originalLaserPulseWidthPercent);
            }
        }        

        /// <summary>
        /// This is the percentage of Mark Speed by which the marker will currently mark
        /// </summary>
        [DisplayName("4059")]
        [GlobalizedCategory("CAT2,1496")]
        [Description("4059")]
        [Browsable (true)]
        [ReadOnly (false)]
        public double MarkSpeedPercent
        {
            get { return markSpeedPercent; }
            set 
            {
                // Same inclusive -20 to 20 window as the three laser settings, applied here to
                // mark speed.
                if (value < -20 || value > 20)
                {
                    return;
                }
                markSpeedPercent = value;
                markSpeedPercentInvalid = (markSpeedPercent != originalMarkSpeedPercent);
            }
        }        

        /// <summary>
        /// This is the offset by which the marker "bumps" the scan field.
        /// </summary>
        [DisplayName("4055")]
        [GlobalizedCategory("CAT3,4056")]
        [Description("4055")]
        [Browsable(true)]
        [ReadOnly(false)]
        [MergableProperty(true)]
        public ObjOffset FieldOffset
        {
            get { return fieldOffset; }
			set 
            {
                fieldOffset = value;
                // Any offset is accepted here with no range check, and the flag is recomputed
                // against originalFieldOffset on every set.
                fieldOffsetInvalid = (fieldOffset != originalFieldOffset);
            }
        }        
        //
        //---PUBLIC METHODS----------------------------------------------//
        //
        public GlobalRecord Clone()
        {
            double xOffset = 0.0;
            double yOffset = 0.0;
            double zOffset = 0.0;
            this.GetFieldOffset(out xOffset, out yOffset, out zOffset);

            // Going through the constructor makes the copy's originals equal to this record's
            // current values, so all of the copy's Invalid flags start false even when this
            // record's are true.
            GlobalRecord newRec = new GlobalRecord(this.laserPowerPercent, 
                this.laserPeriodPercent, this.laserPulseWidthPercent, this.markSpeedPercent,
                xOffset, yOffset, zOffset);
            // Owner is assigned after construction because the constructor takes no owner
            // argument.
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
        public bool Equals(GlobalRecord src)
        {
            // If different owners...
            if (src.Owner != Owner)
            {
                return false;
            }
            // If different power percentages...
            if (src.laserPowerPercent != laserPowerPercent)
            {
                return false;
            }
            // If different power periods...
            if (src.laserPeriodPercent != laserPeriodPercent)
            {
                return false;
            }
            // If different power pulses...
            if (src.laserPulseWidthPercent != laserPulseWidthPercent)
            {
                return false;
            }
            // If different mark speeds...
            if (src.markSpeedPercent != markSpeedPercent)
            {
                return false;
            }
            // If different field offsets...
            if (src.fieldOffset != fieldOffset)
            {
                return false;
            }
            // Only owner and live values are compared; originals and Invalid flags are ignored, so
            // two records with the same values but different baselines count as equal. src must
            // not be null, since its Owner is read first. This is an overload taking GlobalRecord,
            // so Object.Equals(object) and the == operator are not affected by it.
            return true;
        }

        internal GlobalRecord(double laserPowerPercent, double laserPeriodPercent, double laserPulseWidthPercent, double markSpeedPercent,
                            double xOffset, double yOffset, double zOffset)
        {
            // Captured before any value is set so ManageBrowsableProps has a collection to rename
            // entries in; that method passes this field by ref, so it may replace the stored
            // collection.
            this.instanceProperties = TypeDescriptor.GetProperties(this);

            this.SetFieldOffset(xOffset, yOffset, zOffset);
            // Backing fields are written directly, skipping the setters, so no range check runs
            // and no Invalid flag is touched; the flags keep their default of false.
            this.laserPowerPercent = laserPowerPercent;            
            this.laserPeriodPercent = laserPeriodPercent;            
            this.laserPulseWidthPercent = laserPulseWidthPercent;
            this.markSpeedPercent = markSpeedPercent;
            
            // Originals are copied from the same arguments as the live values, so a freshly built
            // record has no pending changes.
            this.originalLaserPowerPercent = laserPowerPercent;
            this.originalLaserPeriodPercent = laserPeriodPercent;
            this.originalLaserPulseWidthPercent = laserPulseWidthPercent;
            this.originalMarkSpeedPercent = markSpeedPercent;
            this.originalFieldOffset = fieldOffset;            
        }

        private void SetFieldOffset(double xOffset, double yOffset, double zOffset)
        {
        }

        internal void GetFieldOffset(out double xOffset, out double yOffset, out double zOffset)
        {
            xOffset = 0.0;
            yOffset = 0.0;
            zOffset = 0.0;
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
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("LaserPowerPercent", (LocStr.GetLocStr(4055) + LECLibrary.DisplayPercentString), ref this.instanceProperties);
            // Each name is the localized text for the number followed by the shared percent suffix
            // from LECLibrary; only display names change, not values or categories.
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("LaserPeriodPercent", (LocStr.GetLocStr(4057) + LECLibrary.DisplayPercentString), ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("LaserPulseWidthPercent", (LocStr.GetLocStr(4058) + LECLibrary.DisplayPercentString), ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("MarkSpeedPercent", (LocStr.GetLocStr(4059) + LECLibrary.DisplayPercentString), ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("FieldOffset", (LocStr.GetLocStr(4060)+ LECLibrary.DisplayUnitsString), ref this.instanceProperties);           
            // Refresh tells TypeDescriptor that this object's properties changed, so a property
            // grid showing it re-reads the updated names.
            TypeDescriptor.Refresh (this);
        }
    }
}
