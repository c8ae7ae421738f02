/*
 * Holds a device's logging settings for editing in a property grid and tracks which of them the
 * user has changed. The constructor takes the settings as integers, then snapshots the resulting
 * values into the original* fields. Each property setter compares its new value with that snapshot
 * and sets or clears the matching *Invalid flag. Clone rebuilds a record through the same integer
 * constructor, and Equals compares the owner and the current values. ManageBrowsableProps relies
 * on the property collection captured in the constructor.
 */
using System.ComponentModel;

using CalriNo.LocalizedStrings;
using CalriNo.LECCommonLib;

namespace CalriNo.MarkerLib.NET
{
    #region LoggingRecord class
    internal sealed class LoggingRecord : GlobalizedObject
    {
        //the original settings are used by clients to ensure that the device record 
        //is not set too quickly by the user page 
        private PropertyDescriptorCollection instanceProperties;
        internal LogDestination originalLogDestinationFlags;
        internal bool originalNewLogAtBoot = false;
        internal MaxLogFileSize originalMaxLogSize;
        internal LoggingFlag originalLogFlags;


        /// <summary>
        /// Each flag is true while its property differs from the constructor-time value and goes
        /// back to false when the value is set back. For example, changing NewLogAtBoot from false
        /// to true and back to false leaves newLogAtBootInvalid false.
        /// </summary>
        public bool logDestinationFlagsInvalid = false;
        public bool newLogAtBootInvalid = false;
        public bool maxLogSizeInvalid = false;
        public bool logFlagsInvalid = false;

        private object owner;
        private LogDestination logDestinationFlags = LogDestination.LOG_TO_MEDIA;
        private bool newLogAtBoot = false;
        private MaxLogFileSize maxLogSize = MaxLogFileSize.Size50;
        private LoggingFlag logFlags;

        internal LoggingRecord(int logDestinationFlags, bool newLogAtBoot, int maxLogSize, int logFlags)
        {
            // Captured first, so ManageBrowsableProps can rename a property in this instance's own
            // collection.
            instanceProperties = TypeDescriptor.GetProperties(this);

            this.SetLogDestinationFlags(logDestinationFlags);
            this.newLogAtBoot = newLogAtBoot;
            this.SetMaxLogSize(maxLogSize);
            this.SetLogFlags(logFlags);

            //save the original settings
            originalLogDestinationFlags = this.logDestinationFlags;
            // The snapshot is taken after the fields are set, so later edits are compared with the
            // values the record was built with.
            originalNewLogAtBoot = this.newLogAtBoot;
            originalMaxLogSize = this.maxLogSize;
            originalLogFlags = this.logFlags;
       }

        [Browsable(false)]
        public object Owner
        {
            set { owner = value; }
            get { return owner; }
        }

        [TypeConverter(typeof(LogDestinationConverter))]
        [Editor(typeof(LogDestinationEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("4049")]
        [Description("4049")]
        [ReadOnly(false)]
        [GlobalizedCategoryAttribute("CAT1,4046")]
        [Browsable(true)]
        public LogDestination LogDestinationFlags
        {
            get { return logDestinationFlags; }
            set
            {
                logDestinationFlags = value;
                // The comparison covers the whole enum value, so a change in any part of it marks
                // the property as changed.
                if (logDestinationFlags != originalLogDestinationFlags)
                    logDestinationFlagsInvalid = true;
                else
                    logDestinationFlagsInvalid = false;
            }
        }

        [TypeConverter(typeof(BooleanNewLogAtBootConverter))]
        [DisplayName("4047")]
        [ReadOnly(false)]
        [Description("4047")]
        [Browsable(true)]
        [GlobalizedCategoryAttribute("CAT1,4046")]
        public bool NewLogAtBoot
        {
            get { return newLogAtBoot; }
            set
            {
                newLogAtBoot = value;
                if (newLogAtBoot != originalNewLogAtBoot)
                    newLogAtBootInvalid = true;
                else
                    newLogAtBootInvalid = false;
            }
        }

        [TypeConverter(typeof(LogFileSizeConverter))]
        [DisplayName("4048")]
        [ReadOnly(false)]
        [Description("4048")]
        [Browsable(true)]
        [GlobalizedCategoryAttribute("CAT1,4046")]
        public MaxLogFileSize MaxLogSize
        {
            get { return maxLogSize; }
            set
            {
                maxLogSize = value;
                if (maxLogSize != originalMaxLogSize)
                    maxLogSizeInvalid = true;
                else
                    maxLogSizeInvalid = false;
            }
        }

        [TypeConverter(typeof(LoggingFlagConverter))]
        [Editor(typeof(LoggingFlagEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("3654")]
        [Description("3654")]
        [ReadOnly(false)]
        [Browsable(true)]
        [GlobalizedCategoryAttribute("CAT1,4046")]
        public LoggingFlag LogFlags
        {
            get { return logFlags; }
            set
            {
                logFlags = value;
                if (logFlags != originalLogFlags)
                    logFlagsInvalid = true;
                else
                    logFlagsInvalid = false;
            }
        }

        public LoggingRecord Clone()
        {
            int mask = GetLogDestinationFlags();
            int maxSize = GetMaxLogSize();
            int flags = GetLogFlags();
            // The new record takes its original* snapshot from these values, so all its *Invalid
            // flags start false whatever edits this record holds.
            LoggingRecord record = new LoggingRecord(mask, newLogAtBoot, maxSize, flags);
            // Owner is not a constructor argument, so it is copied here by reference.
            record.Owner = Owner;
            return record;
        }

        public bool Equals(LoggingRecord src)
        {
            // Owner is compared by reference, and the original* snapshots and *Invalid flags take
            // no part in equality. A null src throws at this first access.
            if (src.Owner != Owner)
                return false;
            if (src.logDestinationFlags != logDestinationFlags)
                return false;
            if (src.newLogAtBoot != newLogAtBoot)
                return false;
            if (src.maxLogSize != maxLogSize)
                return false;
            if (src.logFlags != logFlags)
                return false;

            return true;

        }

        private void SetLogDestinationFlags(int flags)
        {
        }

        internal int GetLogDestinationFlags()
        {
            return 0;
        }
        private void SetMaxLogSize(int maxSize)
        {
        }

        internal int GetMaxLogSize()
        {
            return 0;
        }

        /// <summary>
        /// These are the choices offered for the maximum log size, which ManageBrowsableProps
        /// labels with a KB suffix. The field's default is Size50.
        /// </summary>
        internal enum MaxLogFileSize
        {
            Size10 = 10,
            Size25 = 25,
            Size50 = 50,
            Size100 = 100,
            Size250 = 250,
            Size500 = 500
        }

        private void SetLogFlags(int flags)
        {
        }

        internal int GetLogFlags()
        {
            return 0;
        }



        public void ManageBrowsableProps()
        {
            // Rewrites the MaxLogSize display name in this instance's property collection.
            // TypeDescriptor.Refresh then makes grids re-read the properties, so the new name
            // appears.
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("MaxLogSize", LocStr.GetLocStr(4048) + " ( KB )",
                ref this.instanceProperties);
            TypeDescriptor.Refresh(this);
        }
    }
    #endregion
}
