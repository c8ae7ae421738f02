using System;
using System.Text;
using System.ComponentModel;
using System.Drawing.Design;
using CalriNo.LocalizedStrings;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// Wraps common string marker functionality.
    /// </summary>
    public class LECString : LECMark
    {
        #region Members

        /// <summary>
        /// Holds the current <see cref="CalriNo.LECDefinitions.StringSource"/> for the text
        /// </summary>
        protected CalriNo.LECDefinitions.StringSource nextStringSource;

        /// <summary>
        /// Hold the actual string value
        /// </summary>
        protected string stringValue = string.Empty;

        /// <summary>
        /// Holds the string's justification;
        /// </summary>
        protected Justification stringJustify = Justification.Center;

        /// <summary>
        /// Determines how the text behaves when reached by the data transfer cycle
        /// </summary>
        private bool updateWhenSkipped = false;

        /// <summary>
        /// Controls the serialization behavior of the text
        /// </summary>
        private int serializeBatch = 1;

        /// <summary>
        /// Controls the serialization behavior of the text
        /// </summary>
        private int serializeIncrement = 1;

        /// <summary>
        /// Controls the serialization behavior of the text
        /// </summary>
        private SerializeResetMode serializeReset;

        /// <summary>
        /// Controls the serialization behavior of the text
        /// </summary>
        private string serializeResetLimit = "0";

        /// <summary>
        /// Controls the serialization behavior of the text
        /// </summary>
        private string serializeResetTo = "0";

        /// <summary>
        /// Controls the serialization behavior of the text
        /// </summary>
        private UserInputPort serializeResetPort = UserInputPort.INPUT_PORT_CB_INCREMENT;

        /// <summary>
        /// Controls the serialization behavior of the text
        /// </summary>
        private ShiftCode serializeResetTime;

        /// <summary>
        /// Holds the serialization shift information.
        /// </summary>
        private ShiftCodeCollection workShiftCollection;

        /// <summary>
        /// Holds information relating to the automatic date and time formats.
        /// </summary>
        private DateFormat autoDateFormat;

        /// <summary>
        /// Holds the number of the job buffer to use as a source for runtime updates.
        /// </summary>
        private int memBufferIndex = 0;

        /// <summary>
        /// Holds the text merge source
        /// </summary>
        private TextMergeSource mergeSource;

        /// <summary>
        /// Holds the name of the text merge source file.
        /// </summary>
        private string mergeFileName = string.Empty;

        /// <summary>
        /// Holds the line in the merge source file that will provide the start of the text.
        /// </summary>
        private int mergeStartLine = 0;

        /// <summary>
        /// Controls the merge behavior of the text
        /// </summary>
        private int mergeGroupCount;

        /// <summary>
        /// Holds the format specifier for a text object being driven with a custom value
        /// </summary>
        private string customformatSpecifier = "";

        /// <summary>
        /// Holds the name of the data object in the current job whose value will be used
        /// to update this text.
        /// </summary>
        private string linkedObjName = "";


        #endregion

        #region Constructor

        /// <summary>
        /// Both shift objects are created here, before any load, because NumProperties,
        /// PropertyFromBytes and PropertiesToBytes all use them and assume they are not null.
        /// </summary>
        protected LECString(LECJob owner)
            : base(owner)
        {
            workShiftCollection = new ShiftCodeCollection(this);
            serializeResetTime = new ShiftCode(this);
        }

        #endregion

        #region Properties
        /// <summary>
        /// The string value of the marker
        /// </summary>
        [Browsable(true)]
        [ReadOnly(false)]
        [DisplayName("692")]
        [Description("692")]
        [Editor(typeof(LECStringEditor), typeof(UITypeEditor))]
        public virtual string StringValue
        {
            // The default is an empty string, so a new text serializes to zero bytes and loads
            // back as an empty string.
            get { return stringValue; }
            set { stringValue = value; }
        }

        /// <summary>
        /// The source of the next text - Serial Data/Fixed/Merge Data/Buffer, etc.
        /// </summary>
        [GlobalizedCategory("CAT3,3328")]
        [Browsable(true)]
        [ReadOnly(false)]
        [DisplayName("3328")]
        [Description("3328")]
        [TypeConverter(typeof(StringSourceConverter))]
        public virtual StringSource NextStringSource
        {
            get { return nextStringSource; }
            set
            {
                // Every change of source sets the regenerate bit, and also the data-in-bounds bit,
                // which the engine checks for variable and fixed sources alike.
                nextStringSource = value;
                base.InvalidFlags |= ObjInvalidFlags.REGENERATE_BIT;
                // set this if you need the DATA IN BOUNDS engine bit check enabled
                // (for var AND fixed sources)
                base.InvalidFlags |= ObjInvalidFlags.DATAINBOUNDS;
            }
        }

        /// <summary>
        /// The format in which this string is justified within its boundind rectangle.
        /// </summary>
        [DisplayName("3203")]
        [Browsable(true)]
        [Description("3203")]
        [ReadOnly(false)]
        [GlobalizedCategory("CAT3,3328")]
        [TypeConverter(typeof(StringJustifyConverter))]
        public virtual Justification StringJustify
        {
            get { return stringJustify; }
            set
            {
                stringJustify = value;
                // Justification changes only the layout, so only the regenerate bit is set here,
                // not DATAINBOUNDS.
                base.InvalidFlags |= ObjInvalidFlags.REGENERATE_BIT;
            }
        }

        /// <summary>
        /// Determines whether the data transfer cycle will cause this object to be updated if the object
        /// itself is inactive.
        /// </summary>
        [DisplayName("3249")]
        [Browsable(true)]
        [Description("3249")]
        [ReadOnly(false)]
        [GlobalizedCategory("CAT3,3328")]
        [TypeConverter(typeof(BooleanYesNoConverter))]
        public bool UpdateWhenSkipped
        {
            get { return updateWhenSkipped; }
            set { updateWhenSkipped = value; }
        }
        /// <summary>
        /// Controls serial data handling for objects that use serial incrementing.
        /// When sequencing/batching text, the number of copies to print before the sequence or serialization is updated.
        /// </summary>
        [DisplayName("707")]
        [Description("707")]
        [ReadOnly(false)]
        [GlobalizedCategory("CAT3,3328")]
        [Browsable(true)]
        public int SerializeBatch
        {
            get { return serializeBatch; }
            set
            {
                // A value outside 1..32767 (the upper bound equals short.MaxValue) is dropped
                // without an exception, so the old value stays. This also applies during a load,
                // where a bad stored value leaves the default of 1.
                if (value < 1 || value > 32767)
                    return;
                serializeBatch = value;
            }
        }
        /// <summary>
        /// Controls serial data handling for objects that use serial incrementing.
        /// Sets the increment value the number needs to be increased by when the serial text is updated.
        /// </summary>
        [DisplayName("706")]
        [Description("706")]
        [ReadOnly(false)]
        [GlobalizedCategory("CAT3,3328")]
        [Browsable(true)]
        public int SerializeIncrement
        {
            get { return serializeIncrement; }
            set
            {
                // No range check is applied here, unlike SerializeBatch, so zero or negative
                // values are stored as given.
                serializeIncrement = value;
            }
        }
        /// <summary>
        /// Controls the serial behavior of the text: the reset action to perform on the serial object.
        /// Determines which of SerializeResetLimit, SerializeResetTo, SerializeResetPort and
        /// SerializeResetTime are shown.
        /// </summary>
        [Browsable(true)]
        [GlobalizedCategory("CAT3,3328")]
        [DisplayName("3250")]
        [Description("3250")]
        [ReadOnly(false)]
        [TypeConverter(typeof(SerializeResetModeConverter))]
        public SerializeResetMode SerializeReset
        {
            get { return serializeReset; }
            // The setter sets no invalid flags. ManageBrowsableProps reads this value to decide
            // which reset settings the grid shows.
            set { serializeReset = value; }
        }

        /// <summary>
        /// Controls the serial behavior of the text. Applicable when SerializeReset is set to SERIALIZE_RESET_LIMIT_REACHED.
        /// </summary>
        [GlobalizedCategory("CAT3,3328")]
        [DisplayName("2464")]
        [Description("2464")]
        [ReadOnly(false)]
        [Browsable(true)]
        public string SerializeResetLimit
        {
            get { return serializeResetLimit; }
            // Kept as a string and written as UTF-16, like SerializeResetTo, so the value is never
            // parsed in this class.
            set { serializeResetLimit = value; }
        }
        /// <summary>
        /// Controls the serial behavior of the text.
        /// Reset action to perform on serial object:Serial Number is set to this value when ResetTrigger occurs.
        /// </summary>
        [GlobalizedCategory("CAT3,3328")]
        [DisplayName("2462")]
        [Description("2462")]
        [ReadOnly(false)]
        [Browsable(true)]
        public string SerializeResetTo
        {
            get { return serializeResetTo; }
            set { serializeResetTo = value; }
        }
        /// <summary>
        /// Controls the serial behavior of the text
        /// External input port to sample for Reset Trigger
        /// </summary>
        [Description("451")]
        [GlobalizedCategory("CAT3,3328")]
        [DisplayName("451")]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(UserInputPortConverter))]
        public UserInputPort SerializeResetPort
        {
            get { return serializeResetPort; }
            set { serializeResetPort = value; }
        }
        /// <summary>
        /// Controls the serial behavior of the text. Applicable when SerializeReset is set SERIALIZE_RESET_TIME_TRIGGERED
        /// Time (shift code) that will cause a reset of the serial number.
        /// </summary>
        [GlobalizedCategory("CAT3,3328")]
        [DisplayName("2463")]
        [Description("2463")]
        [Browsable(true)]
        [ReadOnly(false)]
        public ShiftCode SerializeResetTime
        {
            get { return serializeResetTime; }
            // Assigning here replaces the instance, while CopyAsDefault copies into the existing
            // one with Copy.
            set { serializeResetTime = value; }
        }

        /// <summary>
        /// Controls the format of the automatic date generation;
        /// </summary>
        [Browsable(true)]
        [GlobalizedCategory("CAT3,3328")]
        [DisplayName("3252")]
        [Description("3252")]
        [ReadOnly(false)]
        public DateFormat AutoDateFormat
        {
            get { return autoDateFormat; }
            set
            {
                autoDateFormat = value;
                // Changing the date format can change the text length, so both the regenerate and
                // data-in-bounds bits are set.
                base.InvalidFlags |= ObjInvalidFlags.REGENERATE_BIT;
                // set this if you need the DATA IN BOUNDS engine bit check enabled
                // (for var AND fixed sources)
                base.InvalidFlags |= ObjInvalidFlags.DATAINBOUNDS;
            }
        }

        /// <summary>
        /// Holds the work periods time shifts for the job's applicable database
        /// </summary>
        [GlobalizedCategory("CAT3,3328")]
        [DisplayName("1662")]
        [Description("1662")]
        public ShiftCodeCollection WorkShiftColl
        {
            get { return workShiftCollection; }
            // The setter swaps the whole collection, and the count from NumProperties follows
            // whichever collection is held at that time.
            set { workShiftCollection = value; }
        }

        /// <summary>
        /// Holds the number of the job buffer to use as a source for runtime updates.
        /// Value range: 0 to 9
        /// </summary>
        [GlobalizedCategory("CAT3,3328")]
        [DisplayName("1626")]
        [Description("1626")]
        [ReadOnly(false)]
        [Browsable(true)]
        public int MemBufferIndex
        {
            get { return memBufferIndex; }
            set
            {
                // Only buffers 0 to 9 are accepted. Other values are ignored and set no flags, so
                // a bad value loaded from bytes leaves the previous index in place.
                if (value < 0 || value > 9)
                    return;
                memBufferIndex = value;
                base.InvalidFlags |= ObjInvalidFlags.REGENERATE_BIT;
                // set this if you need the DATA IN BOUNDS engine bit check enabled
                // (for var AND fixed sources)
                base.InvalidFlags |= ObjInvalidFlags.DATAINBOUNDS;
            }
        }

        /// <summary>
        /// Holds the text merge source.
        /// </summary>
        [GlobalizedCategory("CAT3,3328")]
        [DisplayName("4097")]
        [Description("4097")]
        [ReadOnly(true)]
        [Browsable(true)]
        [TypeConverter(typeof(TextMergeSourceConverter))]
        public TextMergeSource MergeSource
        {
            get { return mergeSource; }
            // The property is marked ReadOnly in the grid, but it can still be set from code and
            // from loaded bytes.
            set { mergeSource = value; }
        }

        /// <summary>
        /// Holds the name of the text merge source file.
        /// </summary>
        [DisplayName("702")]
        [GlobalizedCategory("CAT3,3328")]
        [Description("702")]
        [ReadOnly(false)]
        [Browsable(true)]
        [Editor(typeof(MergeFileNameEditor), typeof(UITypeEditor))]
        public string MergeFileName
        {
            get { return mergeFileName; }
            set { mergeFileName = value; }
        }

        /// <summary>
        /// Holds the line in the merge source file that will provide the start of the text.
        /// Value range: any positive integer value
        /// </summary>
        [GlobalizedCategory("CAT3,3328")]
        [DisplayName("704")]
        [Description("704")]
        [ReadOnly(false)]
        [Browsable(true)]
        public int MergeStartLine
        {
            // The field is zero-based and the property is one-based. For example, entering 5
            // stores 4, and reading the property returns 5 again.
            get { return mergeStartLine + 1; }
            set
            { 
                // Zero and negative lines are ignored, so the stored field never drops below 0
                // through this setter.
                if (value < 1) 
                    return;
                mergeStartLine = value - 1;
            }
        }

        /// <summary>
        /// Controls the merge behavior of the text
        /// Number of lines in the merge source file that will provide the text.
        /// </summary>
        [GlobalizedCategory("CAT3,3328")]
        [DisplayName("703")]
        [Description("703")]
        [ReadOnly(false)]
        [Browsable(true)]
        public int MergeGroupCount
        {
            get { return mergeGroupCount; }
            set
            {
                // Values below 1 are ignored, so a loaded 0 leaves the field at its default of 0,
                // which the grid then shows.
                if (value < 1) 
                    return;
                mergeGroupCount = value;
            }
        }
        /// <summary>
        /// Format specifier for a text object being driven with a custom value.
        /// Only applicable when nextStringSource = Custom.
        /// Value: any
        /// </summary>
        [GlobalizedCategory("CAT3,3328")]
        [DisplayName("1855")]
        [Description("1855")]
        [ReadOnly(false)]
        [Browsable(true)]
        public string CustomFormatSpecifier
        {
            get { return customformatSpecifier; }
            set
            {
                // A new format can change the rendered text, so both the regenerate and
                // data-in-bounds bits are set.
                customformatSpecifier = value;
                base.InvalidFlags |= ObjInvalidFlags.REGENERATE_BIT;
                // set this if you need the DATA IN BOUNDS engine bit check enabled
                // (for var AND fixed sources)
                base.InvalidFlags |= ObjInvalidFlags.DATAINBOUNDS;
            }
        }

        /// <summary>
        /// Name of the data object in the current job whose value will be used
        /// to update this text.  Only applicable when nextStringSource is set to LINKED_DATA.
        /// </summary>
        [GlobalizedCategory("CAT3,3328")]
        [DisplayName("3408")]
        [Description("3408")]
        [ReadOnly(false)]
        [Browsable(true)]
        public string LinkedObjName
        {
            get { return linkedObjName; }
            set
            {
                // Both bits are set because the linked value can change the rendered text.
                linkedObjName = value;
                base.InvalidFlags |= ObjInvalidFlags.REGENERATE_BIT;
                // set this if you need the DATA IN BOUNDS engine bit check enabled
                // (for var AND fixed sources)
                base.InvalidFlags |= ObjInvalidFlags.DATAINBOUNDS;
            }
        }

        /// <summary>
        /// Controls the runtime data updates for the text.
        /// </summary>        
        [ReadOnly(false)]
        [TypeConverter(typeof(RuntimeUpdateModeConverter))]
        [Description("4481")]
        [DisplayName("4481")]
        [Browsable(true)]
        [GlobalizedCategory("CAT3,3328")]
        public override RuntimeUpdateMode RuntimeUpdateMode
        {
            // The backing field is declared in the base class. This override re-declares only the
            // grid attributes.
            get { return runtimeUpdateMode; }
            set
            {
                runtimeUpdateMode = value;
            }
        }

        /// <summary>
        /// This property controls whether an active text will be displayed in the application layer
        /// when in manual runtime update mode. Only applicable when RuntimeUpdateMode is manual.
        /// </summary>
        [Browsable(true)]
        [Description("3880")]
        [DisplayName("3880")]
        [TypeConverter(typeof(BooleanYesNoConverter))]
        [ReadOnly(false)]
        [GlobalizedCategory("CAT3,3328")]
        public override bool RuntimeUIUpdate
        {
            get { return runtimeUIUpdate; }
            set { runtimeUIUpdate = value; }
        }
        #endregion

        #region Methods

        #region Serialization Methods

        #region Property Serialization

        /// <summary>
        /// Every ACount++ must match exactly one GetPropertyHeaders call in PropertiesToBytes, or
        /// the jump table size will not match the data written. The names in the line comments are
        /// labels only and do not follow the order of the writes.
        /// </summary>
        protected override int NumProperties(int ACount)
        {
            ACount++;		// String Value
            ACount++;		// Next String Source
            ACount++;		// String Justify
            ACount++;		// Update When Skiped
            ACount++;		// Serializer Batch Count
            ACount++;		// Serialize Increment
            ACount++;		// Serialize Reset
            ACount++;		// Serialize Reset Limit
            ACount++;		// Serialize Reset Value
            ACount++;		// Serialize Reset Port

            ACount++;		// Autoformating Date Value
            // Each work shift adds its own property count. For example, 3 shifts with N properties
            // each add 3N here.
            ACount += workShiftCollection.Count * ShiftCode.NumProperties();

            #region Memory Buffer
            ACount++;		// Buffer Index
            #endregion

            #region Merge Properties
            ACount++;		// Merge Source
            ACount++;		// Merge FileName
            ACount++;		// Merge Start Line
            ACount++;		// Merge Group Count
            #endregion

            ACount++;     // customformatSpecifier
            ACount++;     // linkedObjName

            // This counts the single SerializeResetTime struct, which PropertiesToBytes writes
            // after the shift loop.
            ACount += ShiftCode.NumProperties();

            // The base class adds its own properties on top of this class's count.
            return base.NumProperties(ACount);
        }

        protected override LECResponse PropertyFromBytes(ref byte[] byteArray, ref LECPropertyHeader propRecord)
        {
            // Struct-grouped records are matched by structName before any propertyName test, so a
            // shift field sharing a name with a top-level property goes to the shift.
            if (propRecord.structName.Equals("TimeShifts"))
            {
                ShiftCode TShift = null;
                // A missing shift is appended at the end, so its index equals arrayRank only when
                // ranks arrive in order 0, 1, 2 and so on. For example, with Count 2 a rank-2
                // record adds a third entry at index 2, while a rank-1 record updates the existing
                // entry at index 1.
                if (this.workShiftCollection.Count < (propRecord.arrayRank + 1))
                {
                    TShift = new ShiftCode(this);
                    this.workShiftCollection.Add(TShift);
                }
                else
                {
                    TShift = this.workShiftCollection[propRecord.arrayRank];
                }
                return ShiftCode.PropertyFromBytes(ref TShift, ref byteArray, ref propRecord);
            }

            else if (propRecord.structName.Equals("SerializeResetTime"))
            {
                // The field is passed by ref so the ShiftCode helper works on this object's own
                // instance.
                return ShiftCode.PropertyFromBytes(ref this.serializeResetTime, ref byteArray, ref propRecord);
            }

            /************
             *  The Strings
             ***********/
            else if (propRecord.propertyName.Equals("StringValue"))
            {                
                // Strings are stored as UTF-16 little-endian. Here propRecord.size is a byte
                // count, so 4 bytes decode to 2 characters, matching UnicodeEncoding.GetBytes in
                // the writer.
                StringValue = new UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse.OBJ_PROP_PASSED;
            }

            else if (propRecord.propertyName.Equals("NextStringSource"))
            {
                // Values are assigned through the property setters, so loading also sets the
                // invalid flags and applies the range checks.
                this.NextStringSource = (StringSource)System.BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.OBJ_PROP_PASSED;
            }

            else if (propRecord.propertyName.Equals("StringJustify"))
            {
                this.StringJustify = (Justification)System.BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.OBJ_PROP_PASSED;
            }

            else if (propRecord.propertyName.Equals("UpdateWhenSkipped"))
            {
                // BitConverter.ToBoolean reads one byte, which matches the one byte that
                // GetBytes(bool) writes.
                UpdateWhenSkipped = System.BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
                return LECResponse.OBJ_PROP_PASSED;
            }

            else if (propRecord.propertyName.Equals("SerializeBatch"))
            {
                this.SerializeBatch = System.BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.OBJ_PROP_PASSED;
            }

            else if (propRecord.propertyName.Equals("SerializeIncrement"))
            {
                this.SerializeIncrement = System.BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.OBJ_PROP_PASSED;
            }

            else if (propRecord.propertyName.Equals("SerializeReset"))
            {
                SerializeReset = (SerializeResetMode)System.BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.OBJ_PROP_PASSED;
            }

            else if (propRecord.propertyName.Equals("SerializeResetLimit"))
            {
                SerializeResetLimit = new UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse.OBJ_PROP_PASSED;
            }
            
            else if (propRecord.propertyName.Equals("SerializeResetTo"))
            {
                SerializeResetTo = new UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse.OBJ_PROP_PASSED;
            }

            else if (propRecord.propertyName.Equals("SerializeResetPort"))
            {
                this.SerializeResetPort = (UserInputPort)System.BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.OBJ_PROP_PASSED;
            }

            /**********
             * Autoformating STRING section 
             *********/
            else if (propRecord.propertyName.Equals("AutoDateFormat"))
            {
                this.AutoDateFormat = (DateFormat)System.BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.OBJ_PROP_PASSED;
            }


            /**********
            * NEW (Buffer) STRING section 
            *********/
            else if (propRecord.propertyName.Equals("MemBufferIndex"))
            {
                MemBufferIndex = System.BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.OBJ_PROP_PASSED;
            }


            /**********
            * MERGE STRING section 
            *********/
            else if (propRecord.propertyName.Equals("TextMergeSource"))
            {
                this.MergeSource = (TextMergeSource)System.BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.OBJ_PROP_PASSED;
            }

            else if (propRecord.propertyName.Equals("MergeFileName"))
            {
                MergeFileName = new UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse.OBJ_PROP_PASSED;
            }

            else if (propRecord.propertyName.Equals("MergeStartLine"))
            {
                // This assigns the field directly. The stored value is already zero-based, as
                // written from the field in PropertiesToBytes, so the one-based setter would shift
                // it by one.
                mergeStartLine = System.BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.OBJ_PROP_PASSED;
            }

            else if (propRecord.propertyName.Equals("MergeGroupCount"))
            {
                MergeGroupCount = System.BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.OBJ_PROP_PASSED;
            }

            /******************
             * Value String
             ******************/
            else if (propRecord.propertyName.Equals("CustomFormatSpecifier"))
            {
                CustomFormatSpecifier = new UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse.OBJ_PROP_PASSED;
            }

            /*****************
             * Linked Object
             ******************/ 
            else if (propRecord.propertyName.Equals("LinkedObjName"))
            {
                LinkedObjName = new UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse.OBJ_PROP_PASSED;
            }

            // Any name not handled here goes to the base class, so this class's names must not
            // clash with base property names.
            return base.PropertyFromBytes(ref byteArray, ref propRecord); ;
        }

        protected override int PropertiesToBytes(ref byte[] byteArray, ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
        {
            byte[] tempBytes = null;

            // Each property is converted to bytes and then registered with its name. The names
            // written here must match the strings tested in PropertyFromBytes, including
            // "TextMergeSource" for MergeSource.
            tempBytes = new UnicodeEncoding().GetBytes(this.StringValue);
            objutils.GetPropertyHeaders(ref byteArray, "", "StringValue",
                ref tempBytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tempBytes = System.BitConverter.GetBytes((int)this.NextStringSource);
            objutils.GetPropertyHeaders(ref byteArray, "", "NextStringSource",
                ref tempBytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tempBytes = System.BitConverter.GetBytes((int)this.StringJustify);
            objutils.GetPropertyHeaders(ref byteArray, "", "StringJustify",
                ref tempBytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tempBytes = System.BitConverter.GetBytes(this.UpdateWhenSkipped);
            objutils.GetPropertyHeaders(ref byteArray, "", "UpdateWhenSkipped",
                ref tempBytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tempBytes = System.BitConverter.GetBytes(this.SerializeBatch);
            objutils.GetPropertyHeaders(ref byteArray, "", "SerializeBatch",
                ref tempBytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tempBytes = System.BitConverter.GetBytes(this.SerializeIncrement);
            objutils.GetPropertyHeaders(ref byteArray, "", "SerializeIncrement",
                ref tempBytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tempBytes = System.BitConverter.GetBytes((int)this.SerializeReset);
            objutils.GetPropertyHeaders(ref byteArray, "", "SerializeReset",
                ref tempBytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tempBytes = new UnicodeEncoding().GetBytes(this.SerializeResetLimit);
            objutils.GetPropertyHeaders(ref byteArray, "", "SerializeResetLimit",
                ref tempBytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
            
            tempBytes = new UnicodeEncoding().GetBytes(this.SerializeResetTo);
            objutils.GetPropertyHeaders(ref byteArray, "", "SerializeResetTo",
                ref tempBytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tempBytes = System.BitConverter.GetBytes((int)this.SerializeResetPort);
            objutils.GetPropertyHeaders(ref byteArray, "", "SerializeResetPort",
                ref tempBytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            /********
           * Autoformatting STRING section
           ********/
            tempBytes = System.BitConverter.GetBytes((int)this.AutoDateFormat);
            objutils.GetPropertyHeaders(ref byteArray, "", "AutoDateFormat",
                ref tempBytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            /*********
            * NEW (Buffer) STRING section
            *********/
            tempBytes = System.BitConverter.GetBytes(this.MemBufferIndex);
            objutils.GetPropertyHeaders(ref byteArray, "", "MemBufferIndex",
                ref tempBytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            /********
             * MERGE STRING section
             *******/
            tempBytes = System.BitConverter.GetBytes((int)this.MergeSource);
            objutils.GetPropertyHeaders(ref byteArray, "", "TextMergeSource",
                ref tempBytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tempBytes = new UnicodeEncoding().GetBytes(this.MergeFileName);
            objutils.GetPropertyHeaders(ref byteArray, "", "MergeFileName",
                ref tempBytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            // The zero-based field is written rather than the one-based property, to match the
            // direct field read on load.
            tempBytes = System.BitConverter.GetBytes(this.mergeStartLine);
            objutils.GetPropertyHeaders(ref byteArray, "", "MergeStartLine",
                ref tempBytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tempBytes = System.BitConverter.GetBytes(this.MergeGroupCount);
            objutils.GetPropertyHeaders(ref byteArray, "", "MergeGroupCount",
                ref tempBytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            /*********
             * Value STRING section
             *********/
            tempBytes = new UnicodeEncoding().GetBytes(this.CustomFormatSpecifier);
            objutils.GetPropertyHeaders(ref byteArray, "", "CustomFormatSpecifier",
                ref tempBytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            /********
             * Linked Object STRING section
             ********/
            tempBytes = new UnicodeEncoding().GetBytes(this.LinkedObjName);
            objutils.GetPropertyHeaders(ref byteArray, "", "LinkedObjName",
                ref tempBytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            // Each shift is tagged with its index as the array rank, which PropertyFromBytes uses
            // to put shifts back in the same order.
            for (int i = 0; i < workShiftCollection.Count; i++)
            {
                ShiftCode TShift = workShiftCollection[i];
                ShiftCode.PropertiesToBytes(ref TShift, ref byteArray, "TimeShifts", i, ref jumpTableStart, ref propertiesStart, ref numProperties);
            }
            
            // Rank 0 is used because there is exactly one reset-time struct.
            ShiftCode.PropertiesToBytes(ref this.serializeResetTime, ref byteArray, "SerializeResetTime", 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            // The base properties are written after this class's properties. Both counts were
            // summed in NumProperties.
            return base.PropertiesToBytes(ref byteArray, ref jumpTableStart, ref propertiesStart, ref numProperties);
        }

        #endregion

        #endregion

        public override void ManageBrowsableProps(LECPropertyEventArgs e)
        {
            // The serial counter settings apply only to serial and variable sources.
            bool varOrSerial = (NextStringSource == StringSource.Serialize ||
                NextStringSource == StringSource.STRING_SOURCE_VARIABLE);

            // Fixed and linked-data sources are not in this list, so UpdateWhenSkipped is hidden
            // for them.
            bool notSkipUpdate = (NextStringSource == StringSource.Serialize ||
                NextStringSource == StringSource.STRING_SOURCE_NEW ||
                NextStringSource == StringSource.AutoDate ||
                NextStringSource == StringSource.STRING_SOURCE_AUTO_TIME ||
                NextStringSource == StringSource.STRING_SOURCE_VARIABLE ||
                NextStringSource == StringSource.Custom ||
                NextStringSource == StringSource.TextMerge);

            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("StringValue", true, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("NextStringSource", true, ref instanceProperties);
            // Derived types can hide justification through CanShowObjectJustify, even for
            // non-fixed sources.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("StringJustify",
                (NextStringSource != StringSource.STRING_SOURCE_FIXED && CanShowObjectJustify()), ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("UpdateWhenSkipped", notSkipUpdate, ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SerializeBatch", varOrSerial, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SerializeIncrement", varOrSerial, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SerializeReset", varOrSerial, ref instanceProperties);
            // The limit is shown only for the limit-reached reset mode.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SerializeResetLimit",
                (varOrSerial && SerializeReset == SerializeResetMode.SERIALIZE_RESET_LIMIT_REACHED),
                ref instanceProperties);
            // The reset-to value is needed for every reset mode except none.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SerializeResetTo",
                (varOrSerial && SerializeReset != SerializeResetMode.SerializeResetNone),
                ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SerializeResetPort",
                (varOrSerial && SerializeReset == SerializeResetMode.SERIALIZE_RESET_CB_TRIGGERED),
                ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SerializeResetTime",
                (varOrSerial && SerializeReset == SerializeResetMode.SERIALIZE_RESET_TIME_TRIGGERED),
                ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("AutoDateFormat", NextStringSource == StringSource.AutoDate, ref instanceProperties);
            // Work shifts matter only for an auto-date source using the WORKDAY format.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WorkShiftColl",
                (NextStringSource == StringSource.AutoDate && this.AutoDateFormat == DateFormat.WORKDAY),
                ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MemBufferIndex", NextStringSource == StringSource.STRING_SOURCE_NEW, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MergeSource", NextStringSource == StringSource.TextMerge, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MergeFileName", NextStringSource == StringSource.TextMerge, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MergeStartLine", NextStringSource == StringSource.TextMerge, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MergeGroupCount", NextStringSource == StringSource.TextMerge, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CustomFormatSpecifier", NextStringSource == StringSource.Custom, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LinkedObjName", NextStringSource == StringSource.Link, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RuntimeUpdateMode", 
                NextStringSource != StringSource.STRING_SOURCE_FIXED, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RuntimeUIUpdate",
                NextStringSource != StringSource.STRING_SOURCE_FIXED, ref instanceProperties);

            // This must run after the unconditional show of StringValue above, so that a default
            // object keeps it hidden.
            if (IsDefault)
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("StringValue", false, ref instanceProperties);

            string strTitle = "";
            // The display name includes the shift count, for example "(3)", and is rebuilt on
            // every call.
            strTitle = CalriNo.LocalizedStrings.LocStr.GetLocStr(3751) + "  (" + Convert.ToString(WorkShiftColl.Count) + ")";
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("WorkShiftColl", strTitle, ref instanceProperties);

            // With no contained property, every shift updates its own visibility. Otherwise only
            // the selected ShiftCode does.
            if (e.containedProperty == null)
            {
                foreach (ShiftCode sc in WorkShiftColl)
                {
                    sc.ManageBrowsableProps(e);
                }
            }
            else if (e.containedProperty is ShiftCode)
            {
                ShiftCode sc = e.containedProperty as ShiftCode;
                sc.ManageBrowsableProps(e);
            }

            // The base class runs last, so its visibility settings for shared properties override
            // the ones set here.
            base.ManageBrowsableProps(e);
        }

        public override void CopyAsDefault(LECBase obj)
        {
            // A source of any other type is ignored, and no base copy is done either.
            LECString source = obj as LECString;
            if (source == null) return;
            // StringValue is not copied. Only settings pass from the default object.
            this.NextStringSource = source.NextStringSource;
            this.StringJustify = source.StringJustify;
            this.UpdateWhenSkipped = source.UpdateWhenSkipped;
            this.SerializeBatch = source.SerializeBatch;
            this.SerializeIncrement = source.SerializeIncrement;
            this.SerializeReset = source.SerializeReset;
            this.SerializeResetLimit = source.SerializeResetLimit;
            this.SerializeResetTo = source.SerializeResetTo;
            this.SerializeResetPort = source.SerializeResetPort;
            this.AutoDateFormat = source.AutoDateFormat;
            // The list is cleared and refilled with copies of the ShiftCode objects the source holds,
            // so each collection owns its own instances.
            this.workShiftCollection.Clear();
            foreach (ShiftCode sc in source.WorkShiftColl)
            {
                ShiftCode copy = new ShiftCode(this);
                copy.Copy(sc);
                this.workShiftCollection.Add(copy);
            }
            // The values are copied into this object's existing instance, so the instance created
            // in the constructor is kept.
            this.SerializeResetTime.Copy(source.SerializeResetTime);
            this.MemBufferIndex = source.MemBufferIndex;
            this.MergeSource = source.MergeSource;
            // Going through the one-based property on both sides leaves the zero-based field equal
            // to the source's field.
            this.MergeStartLine = source.MergeStartLine;
            this.MergeGroupCount = source.MergeGroupCount;
            this.MergeFileName = source.MergeFileName;
            this.CustomFormatSpecifier = source.CustomFormatSpecifier;
            this.LinkedObjName = source.LinkedObjName;
            base.CopyAsDefault(obj);
        }
        #endregion

        /// <summary>
        /// An empty override, so invalidating the image does nothing at this level.
        /// </summary>
        internal override void ImageInvalid() { }

        /// <summary>
        /// This is a hook for derived types. Returning false hides StringJustify in the grid.
        /// </summary>
        internal virtual bool CanShowObjectJustify()
        {
            return true;
        }

    }
}
