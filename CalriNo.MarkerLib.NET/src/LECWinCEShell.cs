namespace CalriNo.MarkerLib.NET
{
    using System;
    using System.Text;
    using System.ComponentModel;
    using CalriNo.LECDefinitions;
    using CalriNo.LocalizedStrings;
    /// <summary>
    /// This field will typically be used to allow the operator to provide commands to the device and retrieve status. The Shell Command object has provisions for specifying the Command Line String and for allowing the controlling program to wait until the executing program completes (Block Print On Rtn). If you select Block Print On Rtn the block function completes when either the executing program completes, or after a maximum wait time has been reached. The Timeout delay field is used to specify the length of delay before the block is removed if the called application does not send a return. Validation is automatically turned off if you select Block Print On Rtn and a timeout delay is entered. This is made possible by the off values in the Validation is Off field. 
    /// </summary>
    [DefaultProperty("ObjectName")]
    public sealed class LECWinCEShell : LECBase
    {
        #region Class Implementation...

        /// <summary>
        /// All string fields start empty rather than null, so the Unicode GetBytes calls in
        /// PropertiesToBytes always get a string.
        /// </summary>
        private string defaultPath = "";
        private string executablePath = "";

        private string commandSwitch = "";
        private bool returnBlocking = false;
        private int returnDelay = 0;

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="owner">The job that owns this object.</param>
        public LECWinCEShell(LECJob owner) : 
            base(owner)
        {
        }

        /// <summary>
        /// Returns the name of this object.
        /// </summary>
        /// <returns></returns>
        public override string GetTypeName()
        {
            return LocStr.GetLocStr(3182);
        }

        /// <summary>
        /// Represents an image accompanying the name of the property displayed by the property grid (Not browsable).
        /// </summary>
        [Browsable(false)]
        public override string ImageKey
        {
            get
            {
                return "runappimage";
            }
        }
        #endregion

        #region Component Designer Supported Properties...
        /// <summary>
        /// Represents the name of this object.
        /// </summary>
        [GlobalizedCategoryAttribute("CAT1,2323")]
        public override string ObjectName
        {
            get { return objName; }
            set { objName = value; }
        }

        /// <summary>
        /// Represents the default path in whose context the command is executed.
        /// </summary>
        [GlobalizedCategoryAttribute("CAT1,2323")]
        [DisplayName("2325")]
        [Description("2325")]
        [Browsable(true)]
        [ReadOnly(false)]
        public string DefaultPath
        {
            get { return defaultPath; }
            set { defaultPath = value; }
        }

        /// <summary>
        /// Represents the command line string. The command is executed in the context of the default path specified in the Default Path property.
        /// </summary>
        [GlobalizedCategoryAttribute("CAT1,2323")]
        [DisplayName("1323")]
        [Description("1323")]
        [Browsable(true)]
        [ReadOnly(false)]
        public string ExecutablePath
        {
            get { return executablePath; }
            set { executablePath = value; }
        }

        /// <summary>
        /// This is a free-form command line that is sent to the program.
        /// </summary>
        [GlobalizedCategoryAttribute("CAT1,2323")]
        [DisplayName("1324")]
        [Description("1324")]
        [Browsable(true)]
        [ReadOnly(false)]
        public string CommandSwitch
        {
            get { return commandSwitch; }
            set { commandSwitch = value; }
        }

        /// <summary>
        /// If true, the print is blocked until the program returns.
        /// </summary>
        [GlobalizedCategoryAttribute("CAT1,2323")]
        [DisplayName("2327")]
        [Description("2327")]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(CalriNo.LocalizedStrings.BooleanYesNoConverter))]
        public bool ReturnBlocking
        {
            get { return returnBlocking; }
            set { returnBlocking = value; }
        }

        /// <summary>
        /// The amount of time to wait for the program to return. Used when Return Blocking is true.  Unit used is seconds
        /// </summary>
        [GlobalizedCategoryAttribute("CAT1,2323")]
        [DisplayName("2326")]
        [Description("2326")]
        [Browsable(true)]
        [ReadOnly(false)]
        public int ReturnDelay
        {
            get { return returnDelay; }
            set
            {
                // Values outside 0 to 32767 seconds are ignored silently, keeping the delay within
                // the positive range of a 16-bit signed value. A value read back from the job data
                // is also passed through this check.
                if (value >= 0 & value <= 32767) returnDelay = value;
            }
        }

        /// <summary>
        /// This is a free-form note or comment about this object.
        /// </summary>
        [GlobalizedCategoryAttribute("CAT1,2323")]
        public override string Notes
        {
            get { return objNotes; }
            set { objNotes = value; }
        }
        #endregion

        #region Helper Methods (Override)...

        /// <summary>
        /// Returns the count of properties including base
        /// </summary>
        /// <param name="ACount">The count of properties</param>
        protected override int NumProperties(int ACount)
        {
            // One is added for each property this class writes in PropertiesToBytes, five in all.
            // The count must change whenever a property is added there or removed.
            ACount = ACount + 1;
            ACount = ACount + 1;
            ACount = ACount + 1;
            ACount = ACount + 1;
            ACount = ACount + 1;

            return base.NumProperties(ACount);
        }

        /// <summary>
        /// Converts a file property from byte array to actual property within the object.
        /// </summary>
        /// <param name="byteArray">The byte array that contains the data to convert to a property</param>
        /// <param name="propRecord">A record header containing the start pointer of the data</param>
        protected override LECResponse PropertyFromBytes(ref byte[] byteArray, ref LECCommonLib.LECPropertyHeader propRecord)
        {

            // Names are matched exactly and case-sensitively against the strings written by
            // PropertiesToBytes. Any name not handled here is passed to the base class.
            if (propRecord.propertyName.Equals("DefaultPath"))
            {
                // Strings are stored as UTF-16 little-endian, the same encoding used when saving.
                // The size is a byte count, so the string holds size/2 characters.
                this.DefaultPath = new System.Text.UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse.RES_OK;
            }
            else if (propRecord.propertyName.Equals("ExecutablePath"))
            {
                this.ExecutablePath = new System.Text.UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse.RES_OK;
            }
            else if (propRecord.propertyName.Equals("CommandSwitch"))
            {
                this.CommandSwitch = new System.Text.UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse.RES_OK;
            }
            else if (propRecord.propertyName.Equals("ReturnBlocking"))
            {
                // BitConverter reads a single byte here, and any non-zero byte counts as true.
                this.ReturnBlocking = System.BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
                return LECResponse.RES_OK;
            }
            else if (propRecord.propertyName.Equals("ReturnDelay"))
            {
                // The value goes through the setter, so a stored delay outside 0 to 32767 is
                // dropped and the current value is kept.
                this.ReturnDelay = System.BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.RES_OK;
            }
            return base.PropertyFromBytes(ref byteArray, ref propRecord);
        }

        /// <summary>
        /// Converts the object's properties to a byte array while asigning offsets in the JumpTable.
        /// </summary>
        /// <param name="byteArray">A reference to a byte array where data will be extracted from the object.</param>
        /// <param name="jumpTableStart">A reference to a variable containing the start jump table.</param>
        /// <param name="propertiesStart">A reference to a variable containing the start position of properties.</param>
        /// <param name="numProperties">A reference to the variable that contains the number of properties so far.</param>
        /// <returns>The method returns the end offset where the last piece of data was copied to by this method.</returns>
        protected override int PropertiesToBytes(ref byte[] byteArray, ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
        {

            // The write order is DefaultPath, ExecutablePath, CommandSwitch, ReturnBlocking,
            // ReturnDelay. The base class properties are written after these.
            byte[] buffer = null;

            buffer = new System.Text.UnicodeEncoding().GetBytes(this.DefaultPath);
            objutils.GetPropertyHeaders(ref byteArray, "", "DefaultPath", ref buffer, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
            buffer = new System.Text.UnicodeEncoding().GetBytes(this.ExecutablePath);
            objutils.GetPropertyHeaders(ref byteArray, "", "ExecutablePath", ref buffer, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
            buffer = new System.Text.UnicodeEncoding().GetBytes(this.CommandSwitch);
            objutils.GetPropertyHeaders(ref byteArray, "", "CommandSwitch", ref buffer, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
            // BitConverter gives one byte for a bool and four bytes in machine byte order for an
            // int. PropertyFromBytes reads them back the same way.
            buffer = System.BitConverter.GetBytes(this.ReturnBlocking);
            objutils.GetPropertyHeaders(ref byteArray, "", "ReturnBlocking", ref buffer, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
            buffer = System.BitConverter.GetBytes(this.ReturnDelay);
            objutils.GetPropertyHeaders(ref byteArray, "", "ReturnDelay", ref buffer, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
            return base.PropertiesToBytes(ref byteArray, ref jumpTableStart, ref propertiesStart, ref numProperties);
        }

        internal override void GetType(ref CalriNo.LECDefinitions.NativeObjID objType)
        {
            // This native ID marks the saved object as a shell object, so it must stay matched to
            // this class.
            objType = NativeObjID.DEF_CESHELLOBJ;
        }

        /// <summary>
        /// Creates a shallow copy of this object.
        /// </summary>
        /// <returns>The copy of this object.</returns>
        public override LECBase ShallowClone(LECJob parentJob)
        {
            // Only the owning job is set here. Paths, switches and blocking settings stay at their
            // defaults; CloneAsDefault copies them.
            return new LECWinCEShell(parentJob);
        }

        /// <summary>
        /// This method creates this object's clone as a default object.
        /// </summary>
        /// <returns>The cloned object.</returns>
        public override LECBase CloneAsDefault()
        {
            CalriNo.MarkerLib.NET.LECBase cloned = new CalriNo.MarkerLib.NET.LECWinCEShell(this.ParentJob);
            // CopyAsDefault runs on the new object, so the clone belongs to this object's parent
            // job and not to another job.
            cloned.CopyAsDefault(this);
            return cloned;
        }


        /// <summary>
        /// This method copies the base properties of the cloned object to its buddies.
        /// </summary>
        /// <param name="obj"></param>
        public override void CopyAsDefault(LECBase obj)
        {
            LECWinCEShell other = obj as LECWinCEShell;
            // An object of another type is ignored. Neither these fields nor the base class
            // properties are copied.
            if (other == null)
                return;

            this.DefaultPath = other.DefaultPath;
            this.ExecutablePath = other.ExecutablePath;
            this.CommandSwitch = other.CommandSwitch;
            this.ReturnBlocking = other.ReturnBlocking;
            // This goes through the setter, so the 0 to 32767 range is checked again.
            this.ReturnDelay = other.ReturnDelay;

            // The base class is copied last, after this class's own fields.
            base.CopyAsDefault(obj);
        }
        #endregion
    }
}
