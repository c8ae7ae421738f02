/*
 * Provides the abstract base for job objects, covering the shared settings (name, notes, cycle
 * skipping, the external-enable input), how they appear in the property grid, and their binary
 * form. ToBytes writes an object header, a jump table with one entry per property, and the
 * property data, and it depends on NumProperties and PropertiesToBytes agreeing on the record
 * count. FromBytes walks that table and hands each record to PropertyFromBytes. Subclasses extend
 * these three methods by calling the base versions, as LECBaseFPGA does. ManageBrowsableProps and
 * the count setters edit the per-instance descriptor collection taken in the constructor, and
 * ApplyTransform raises a private transform event.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Text;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
    #region LECBase

    /// <summary>
    /// Implements IDataErrorInfo so data-bound editors can ask for per-property validation messages
    /// through the string indexer; only ObjectName is validated.
    /// </summary>
    public abstract class LECBase : GlobalizedObject, IDataErrorInfo
    {
        #region members

        /// <summary>
        /// Taken once in the constructor; the count setters and ManageBrowsableProps pass it by
        /// reference to the GlobalizedPropertyDescriptor helpers to change display names and
        /// browsable flags, so each instance carries its own set and a helper may replace the
        /// collection.
        /// </summary>
        protected PropertyDescriptorCollection instanceProperties;

        internal delegate void LECObjectEventNotification(object sender, LECTransformEventArgs e);
        /// <summary>
        /// Backing field for OnApplyTransform; being private, it is raised only through
        /// ApplyTransform.
        /// </summary>
        private event LECObjectEventNotification _OnApplyTransform;

        /// <summary>
        /// Initial name; the constructor reassigns it from ToString, which with the base ObjectName
        /// getter yields this same value.
        /// </summary>
        protected string objName = "Default";
        private bool internalEnable = true;
        /// <summary>
        /// Cycle-skip count; the setter ignores negatives, so it stays zero or above.
        /// </summary>
        private int numCyclesToSkip = 0;
        private int skipCyclesOffset = 0;
        private bool externalEnable = false;
        /// <summary>
        /// The input word and logic mode are companions to externalEnable: ManageBrowsableProps
        /// shows them only while it is true.
        /// </summary>
        private UserInputWord externalEnableWord = 0;
        private LogicMode externalEnableLogicMode = LogicMode.ALL_HIGH;
        protected string objNotes = "";
        // The struct name an object's own properties are written under: empty, as for every top-level
        // property (array members name their struct).
        protected string globalizedName = String.Empty;
        /// <summary>
        /// Execution-time figures; this class only reads them through DelayTime, JumpTime and
        /// MarkTime, and the matching counts feed the display names of those properties.
        /// </summary>
        protected double delayTime = 0.0;
        protected int delayCount = 0;
        protected double jumpTime = 0.0;
        protected int jumpCount = 0;
        protected double markTime = 0.0;
        protected int markCount = 0;
        protected LECJob parentJob = null;
        protected string layerName = String.Empty;
        /// <summary>
        /// Starts as ObjInvalidFlags.ALL_INVALID and is only read and written through InvalidFlags
        /// in this class.
        /// </summary>
        private ObjInvalidFlags invalidFlags = ObjInvalidFlags.ALL_INVALID;
        private UInt64 objRef = 0;
        private bool selected = false;
        /// <summary>
        /// True for an object edited in the default style dialog; CopyAsDefault sets it and
        /// ManageBrowsableProps uses it to hide per-object entries.
        /// </summary>
        private bool isDefault = false;
        protected ObjectGroup ownerObjectGroup = null;
        protected int groupMembership = 0;

        #endregion

        #region accessors

        #region public implementation of IDataErrorInterface

        /// <summary>
        /// Returns the name, so list displays and the constructor's objName assignment both go
        /// through ObjectName.
        /// </summary>
        public override string ToString()
        {
            return this.ObjectName;
        }

        /// <summary>
        /// Base type label; derived classes can override it to report their own.
        /// </summary>
        public virtual string GetTypeName() { return "LECBase";}

        [Browsable(false)]
        public string Error
        {
            get
            {
                return "Not sure how this works";
            }
        }

        /// <summary>
        /// Appends one line per message and creates the builder on first use; ref lets the caller
        /// see that new builder. Null or empty messages are dropped, so a builder that is still
        /// null means no errors were found.
        /// </summary>
        protected static void AddError(ref StringBuilder sb, string message)
        {
            if (string.IsNullOrEmpty(message))
                return;
            if (sb == null)
                sb = new StringBuilder();
            sb.AppendLine(message);
        }

        /// <summary>
        /// Returns the collected messages for the named column, or null when there are none. Only
        /// "ObjectName" is checked: an empty name gives "Name cannot be blank" plus the line break
        /// from AppendLine, while any other column name returns null.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                StringBuilder errorBuilder = null;

                switch (columnName)
                {
                    case "ObjectName":
                        if (string.IsNullOrEmpty(ObjectName))
                            AddError(ref errorBuilder, "Name cannot be blank");
                        break;
                }
                if (errorBuilder != null)
                    return errorBuilder.ToString();
                else
                    return null;
            }
        }
        #endregion


        /// <summary>
        /// Exposes the private event within the assembly; handlers run when ApplyTransform is
        /// called.
        /// </summary>
        internal event LECObjectEventNotification OnApplyTransform
        {
            add { _OnApplyTransform += value; }
            remove { _OnApplyTransform -= value; }
        }

        [DisplayName("219")]
        [MergableProperty(false), ReadOnly(false), Browsable(true)]
        [Description("219")]
        public virtual string ObjectName
        {
            get
            {
                return (objName);
            }
            set
            {
                objName = value;
            }
        }

        [DisplayName("295"), MergableProperty(false), ReadOnly(false), Browsable(true), Description("295")]
        [Editor(typeof(System.ComponentModel.Design.MultilineStringEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public virtual string Notes
        {
            get
            {
                return (objNotes);
            }
            set
            {
                objNotes = value;
            }
        }

        /// <summary>
        /// Negative values are ignored rather than clamped: setting -3 keeps the previous value,
        /// and the same holds when FromBytes restores a stored value through this setter.
        /// </summary>
        [GlobalizedCategory("CAT8,1606"), DisplayName("3192"), ReadOnly(false), Browsable(true), Description("3192")]
        public int NumCyclesToSkip
        {
            get { return numCyclesToSkip; }
            set
            {
                if (value < 0) return;
                numCyclesToSkip = value;
            }
        }

        /// <summary>
        /// Has the same negative guard as NumCyclesToSkip; the grid shows this entry only while
        /// NumCyclesToSkip is above zero.
        /// </summary>
        [GlobalizedCategory("CAT8,1606"), DisplayName("3535"), ReadOnly(false), Browsable(true), Description("3535")]
        public int SkipCyclesOffset
        {
            get { return skipCyclesOffset; }
            set
            {
                if (value < 0) return;
                skipCyclesOffset = value;
            }
        }

        /// <summary>
        /// The setter does not refresh the grid; the word and logic-mode entries follow this value
        /// only when ManageBrowsableProps runs again.
        /// </summary>
        [GlobalizedCategory("CAT8,1606"), DisplayName("1610"), ReadOnly(false), Browsable(true), Description("1610")]
        [TypeConverter(typeof(BooleanYesNoConverter))]
        public bool ExternalEnable
        {
            get { return externalEnable; }
            set { externalEnable = value; }
        }

        [GlobalizedCategory("CAT8,1606"), DisplayName("4365"), ReadOnly(false), Browsable(true), Description("4365")]
        [TypeConverter(typeof(UserInputWordConverter))]
        public CalriNo.LECDefinitions.UserInputWord ExternalEnableWord
        {
            get { return externalEnableWord; }
            set { externalEnableWord = value; }
        }

        [GlobalizedCategory("CAT8,1606"), DisplayName("2470"), ReadOnly(false), Browsable(true), Description("2470")]
        [TypeConverter(typeof(LogicModeConverter))]
        public CalriNo.LECDefinitions.LogicMode ExternalEnableLogicMode
        {
            get { return externalEnableLogicMode; }
            set { externalEnableLogicMode = value; }
        }

        [MergableProperty(false), Browsable(false)]
        public virtual double DelayTime
        {
            get { return delayTime; }
        }

        /// <summary>
        /// Setting the count also relabels DelayTime in this instance's descriptors as the
        /// localized label followed by the count in parentheses, so a count of 5 shows the label
        /// plus "(5)"; DelayTime's value is not changed.
        /// </summary>
        [MergableProperty(false), Browsable(false)]
        internal int DelayCount
        {
            get { return delayCount; }
            set
            {
                delayCount = value;
                GlobalizedPropertyDescriptor.SetPropertyDisplayName(  "DelayTime",LocStr.GetLocStr(2182) + "(" + Convert.ToString(delayCount) + ")", ref this.instanceProperties );
            }
        }

        [MergableProperty(false), Browsable(false)]
        public virtual double JumpTime
        {
            get { return jumpTime; }
        }

        /// <summary>
        /// Relabels JumpTime the same way DelayCount relabels DelayTime, for example the label plus
        /// "(3)" for a count of 3.
        /// </summary>
        [MergableProperty(false), Browsable(false)]
        internal int JumpCount
        {
            get { return jumpCount; }
            set
            {
                jumpCount = value;
                GlobalizedPropertyDescriptor.SetPropertyDisplayName(  "JumpTime",LocStr.GetLocStr(1877) + "(" + Convert.ToString(jumpCount) + ")" , ref this.instanceProperties );
            }
        }

        [MergableProperty(false), Browsable(false)]
        public virtual double MarkTime
        {
            get { return markTime; }
        }

        /// <summary>
        /// Relabels MarkTime with the count in parentheses, in the same way as the other two
        /// counts.
        /// </summary>
        [MergableProperty(false), Browsable(false)]
        internal int MarkCount
        {
            get { return markCount; }
            set
            {
                markCount = value;
                GlobalizedPropertyDescriptor.SetPropertyDisplayName(  "MarkTime",LocStr.GetLocStr(2181) + "(" + Convert.ToString(markCount) + ")" , ref this.instanceProperties );
            }
        }

        [Browsable(false)]
        public LECJob ParentJob
        {
            get { return parentJob; }
        }

        /// <summary>
        /// Only the name is stored; CurrentLayer resolves it against the parent job.
        /// </summary>
        [Browsable(false)]
        public virtual string LayerName
        {
            get { return this.layerName; }
            set { this.layerName = value; }
        }

        /// <summary>
        /// Looks the layer up by name in the parent job on every read, so changing layerName
        /// changes the result; it needs a parent job.
        /// </summary>
        [Browsable(false)]
        public Layer CurrentLayer
        {
            get
            {
                return this.parentJob.GetLayerByName(layerName);
            }
        }

        [Browsable(false)]
        internal ObjInvalidFlags InvalidFlags
        {
            get { return invalidFlags; }
            set { invalidFlags = value; }
        }

        [Browsable(false)]
        public virtual string ImageKey
        {
            get
            {
                return(String.Empty);
            }
        }

        [Browsable(false)]
        internal UInt64 ObjRef
        {
            get { return this.objRef; }
            set {this.objRef = value;}
        }

        /// <summary>
        /// Serialized and restored, but CopyAsDefault does not copy it.
        /// </summary>
        [Browsable(false)]
        public bool InternalEnable
        {
            get { return this.internalEnable; }
            set {this.internalEnable = value;}
        }

        /// <summary>
        /// Saved with the object as the last of the base records.
        /// </summary>
        [Browsable(false)]
        internal bool Selected
        {
            get { return this.selected; }
            set { this.selected = value; }
        }

        [Browsable(false)]
        internal bool IsDefault
        {
            get { return this.isDefault; }
            set { this.isDefault = value; }
        }

        /// <summary>
        /// The base object reports no group membership.
        /// </summary>
        [Browsable(false)]
        internal virtual bool IsInGroup
        {
            get { return false; }
        }

        [Browsable(false)]
        internal virtual ObjectGroup OwnerObjectGroup
        {
            get { return null; }
            set { ownerObjectGroup = null; }
        }

        [Browsable(false)]
        public virtual int GroupMembership
        {
            get { return 0; }
            set { groupMembership = 0; }
        }
        #endregion

        /// <summary>
        /// Stores the owning job, takes this instance's property descriptors, then sets objName
        /// from ToString. The descriptors must exist before any count setter or
        /// ManageBrowsableProps call, because those edit instanceProperties.
        /// </summary>
        protected LECBase(LECJob parentJob)
        {
            this.parentJob = parentJob;
            instanceProperties = TypeDescriptor.GetProperties( this );
            objName = ToString();
        }


        #region serialization

        /// <summary>
        /// Adds this class's nine records to the running count and returns it; an override adds its
        /// own records and calls the base, so NumProperties(0) is 9 for LECBaseFPGA, which adds
        /// none. The total must equal the records PropertiesToBytes writes, or ToBytes throws.
        /// </summary>
        protected virtual int NumProperties(int ACount)
        {
            ACount++;   //objName
            ACount++;   //internalEnable
            ACount++;   //externalEnable
            ACount++;   //externalEnableWord
            ACount++;   //externalEnableLogicMode
            ACount++;   //numCyclesToSkip
            ACount++;   //skipCyclesOffset
            ACount++;   //notes
            ACount++;   //selected

            return (ACount);
        }

        /// <summary>
        /// Restores properties from a buffer at arrayIndex. For record i, the jump-table entry is
        /// read at the header's tableOffset plus i times the entry size, so the third record is at
        /// tableOffset + 2 * JumpTable.SizeOf(). That entry's listOffset locates the property
        /// header. Zero-size records are skipped. A record that PropertyFromBytes rejects stops the
        /// read with LEC_CANT_READ, and any exception is logged and also returns LEC_CANT_READ.
        /// </summary>
        internal LECResponse FromBytes(ref Byte[] byteArray, int arrayIndex)
        {
            try
            {
                // get the header  => assume that we're deserializing an existing byteArray - not creating one
                LECObjectHeader h = new LECObjectHeader(ref byteArray, arrayIndex);

                // deconstruct this object

                // individually deconstruct each of the properties
                int a = 0;
                JumpTable j;
                LECPropertyHeader p;
                for (int i = 0; i < h.numProperties; i++ )
                {
                    a = h.tableOffset + i * JumpTable.SizeOf();
                    // get at jumptable
                    j = new JumpTable(ref byteArray, a);
                    // jt->listoffset is start of the property header
                    p = new LECPropertyHeader(ref byteArray, j.listOffset);
                    // zero-length records are skipped; otherwise get the property
                    if (p.size != 0 && PropertyFromBytes(ref byteArray, ref p) != LECResponse.NO_ERROR)
                        return (LECResponse.LEC_CANT_READ);
                }

                return (LECResponse.NO_ERROR);
            }
            catch (Exception e)
            {
                LECLibrary.Instance.Log(LoggingFlag.lf_Always, "LECBase.FromBytes - EXCEPTION -" + e.Message);
                return (LECResponse.LEC_CANT_READ);
            }
        }

        /// <summary>
        /// Writes this object at bufferOffset and returns its length in bytes. The layout is
        /// header, then NumProperties(0) jump-table entries, then data, so with nine records the
        /// data starts at bufferOffset + LECObjectHeader.SizeOf() + 9 * JumpTable.SizeOf(). The
        /// header is built last because it needs the final record count.
        /// </summary>
        internal int ToBytes(ref Byte[] byteArray, Int32 bufferOffset)
        {
            int savedBufferOffset = bufferOffset;
            // reserve space for the common object header
            bufferOffset += LECObjectHeader.SizeOf();

            // reserve space for the table of property records on the local stack
            int jumpTableStart = bufferOffset;
            int numberOfPropertyRecords = NumProperties(0);
            bufferOffset += (numberOfPropertyRecords * JumpTable.SizeOf());

            // serialize each of the properties now
            int numProperties = 0;
            Int32 bytesManaged = PropertiesToBytes(ref byteArray, ref jumpTableStart, ref bufferOffset, ref numProperties);
            // compare this with the number of property records allocated while building the jumptable
            if (numberOfPropertyRecords != numProperties)
            {
                // A count that differs from the reserved table size is logged and thrown, so a
                // serialization method that writes more or fewer records than NumProperties counts
                // fails at once.
                LECLibrary.Instance.LogAlways("LECBase.ToBytes - Property Count mismatch!");
                throw new Exception("Runtime error: Property Count mismatch!");
            }

            // create the LECDObjectHeader
            if (byteArray != null)
            {
                // The header carries the concrete type's full name and the record count cast to
                // ushort; it is written only when a buffer was supplied.
                LECObjectHeader h = new LECObjectHeader(this.GetType().FullName, (ushort)numProperties, jumpTableStart);
                // copy this block back to the beginning of the byteArray
                Buffer.BlockCopy(h.ToBytes(), 0, byteArray, savedBufferOffset, LECObjectHeader.SizeOf());
            }
            // PropertiesToBytes returns propertiesStart as moved along by the writes, so
            // subtracting the start offset gives the span of header, table and data together.
            return (bytesManaged - savedBufferOffset);
        }

        /// <summary>
        /// Matches the record name against each property this class writes and decodes the data at
        /// dataOffset: strings as UTF-16 over size bytes, booleans from one byte, integers and enum
        /// values from four bytes. Values go through the property setters, so the negative guards
        /// apply. Unmatched names return NO_ERROR, so a record this class does not know does not
        /// fail the read; LECBaseFPGA forwards here.
        /// </summary>
        protected virtual LECResponse PropertyFromBytes(ref Byte[] byteArray, ref LECPropertyHeader propRecord)
        {
            if (propRecord.propertyName.Equals("ObjectName"))
            {
                // The whole record length is decoded at two bytes per character, so a size of 14
                // yields a seven-character name.
                this.ObjectName = new UnicodeEncoding().GetString( byteArray, propRecord.dataOffset, propRecord.size );
                return LECResponse.NO_ERROR;
            }
            else if (propRecord.propertyName.Equals("InternalEnable"))
            {
                this.InternalEnable = BitConverter.ToBoolean( byteArray, propRecord.dataOffset );
                return LECResponse.NO_ERROR;
            }
            else if (propRecord.propertyName.Equals("ExternalEnable"))
            {
                this.ExternalEnable = BitConverter.ToBoolean( byteArray, propRecord.dataOffset );
                return LECResponse.NO_ERROR;
            }
            else if (propRecord.propertyName.Equals("ExternalEnableWord"))
            {
                this.ExternalEnableWord = (UserInputWord)BitConverter.ToInt32( byteArray, propRecord.dataOffset );
                return LECResponse.NO_ERROR;
            }
            else if (propRecord.propertyName.Equals("ExternalEnableLogicMode"))
            {
                this.ExternalEnableLogicMode = (LogicMode)BitConverter.ToInt32( byteArray, propRecord.dataOffset );
                return LECResponse.NO_ERROR;
            }
            else if (propRecord.propertyName.Equals("NumCyclesToSkip"))
            {
                this.NumCyclesToSkip = BitConverter.ToInt32( byteArray, propRecord.dataOffset );
                return LECResponse.NO_ERROR;
            }
            else if (propRecord.propertyName.Equals("SkipCyclesOffset"))
            {
                this.SkipCyclesOffset = BitConverter.ToInt32( byteArray, propRecord.dataOffset );
                return LECResponse.NO_ERROR;
            }
            else if (propRecord.propertyName.Equals("Notes"))
            {
                this.Notes = new UnicodeEncoding().GetString( byteArray, propRecord.dataOffset, propRecord.size );
                return LECResponse.NO_ERROR;
            }
            else if (propRecord.propertyName.Equals("Selected"))
            {
                this.Selected = BitConverter.ToBoolean( byteArray, propRecord.dataOffset );
                return LECResponse.NO_ERROR;
            }

            return LECResponse.NO_ERROR;
        }

        /// <summary>
        /// Writes the nine records in a fixed order, each with an empty struct name.
        /// jumpTableStart, propertiesStart and numProperties are passed by reference to every
        /// objutils.GetPropertyHeaders call, which is how the offsets and the count move, and the
        /// final propertiesStart goes back to ToBytes. Adding a record here also needs a count in
        /// NumProperties and a case in PropertyFromBytes.
        /// </summary>
        protected virtual int PropertiesToBytes(ref Byte[] byteArray, ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
        {
            Byte[] propertyData = null;

            propertyData = new UnicodeEncoding().GetBytes( this.ObjectName );
            objutils.GetPropertyHeaders(ref byteArray, "", "ObjectName", ref propertyData, 0, ref jumpTableStart, ref propertiesStart, ref  numProperties);

            propertyData = BitConverter.GetBytes( this.InternalEnable );
            objutils.GetPropertyHeaders(ref byteArray, "", "InternalEnable", ref propertyData, 0, ref jumpTableStart, ref propertiesStart, ref  numProperties);

            propertyData = BitConverter.GetBytes( this.ExternalEnable );
            objutils.GetPropertyHeaders(ref byteArray, "", "ExternalEnable", ref propertyData, 0, ref jumpTableStart, ref propertiesStart, ref  numProperties);

            // Enum values are stored as their int value, which matches the ToInt32 reads in
            // PropertyFromBytes.
            propertyData = BitConverter.GetBytes( (int)this.ExternalEnableWord );
            objutils.GetPropertyHeaders(ref byteArray, "", "ExternalEnableWord", ref propertyData, 0, ref jumpTableStart, ref propertiesStart, ref  numProperties);

            propertyData = BitConverter.GetBytes( (int)this.ExternalEnableLogicMode );
            objutils.GetPropertyHeaders(ref byteArray, "", "ExternalEnableLogicMode", ref propertyData, 0, ref jumpTableStart, ref propertiesStart, ref  numProperties);

            propertyData = BitConverter.GetBytes( this.NumCyclesToSkip );
            objutils.GetPropertyHeaders(ref byteArray, "", "NumCyclesToSkip", ref propertyData, 0, ref jumpTableStart, ref propertiesStart, ref  numProperties);

            propertyData = BitConverter.GetBytes( this.SkipCyclesOffset );
            objutils.GetPropertyHeaders(ref byteArray, "", "SkipCyclesOffset", ref propertyData, 0, ref jumpTableStart, ref propertiesStart, ref  numProperties);

            propertyData = new UnicodeEncoding().GetBytes( this.Notes );
            objutils.GetPropertyHeaders(ref byteArray, "", "Notes", ref propertyData, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            propertyData = BitConverter.GetBytes( this.Selected );
            objutils.GetPropertyHeaders(ref byteArray, "", "Selected", ref propertyData, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            return propertiesStart;
        }

        /// <summary>
        /// Recomputes which entries the grid shows, then calls TypeDescriptor.Refresh so the
        /// changes are picked up. The time entries follow ShouldShowExecuteTimes. ExternalEnable is
        /// hidden for the listed product codes. SkipCyclesOffset shows only when NumCyclesToSkip is
        /// above zero (0 hides it, 1 shows it), and the word and logic mode follow ExternalEnable.
        /// </summary>
        public virtual void ManageBrowsableProps(LECPropertyEventArgs e)
        {
            bool timeIsVisible = ShouldShowExecuteTimes();

            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DelayTime", timeIsVisible, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("JumpTime", timeIsVisible, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MarkTime", timeIsVisible, ref this.instanceProperties);

            switch (LECLibrary.ProductCode)
            {
                case WinLaseProductCode.PC_INSTAMARK2_GALIL_XY2:
                case WinLaseProductCode.PC_INSTAMARK2_GALIL_XY4:
                case WinLaseProductCode.PC_INSTAMARK2_GALIL_XYZ3:
                case WinLaseProductCode.PC_INSTAMARK2_NI_XY2:
                case WinLaseProductCode.PC_INSTAMARK2_NI_XY4:
                case WinLaseProductCode.PC_INSTAMARK2_NI_XYZ3:
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ExternalEnable", false, ref this.instanceProperties);
                    break;
                default:
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ExternalEnable", true, ref this.instanceProperties);
                    break;
            }

            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SkipCyclesOffset", (NumCyclesToSkip > 0), ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ExternalEnableWord", this.ExternalEnable, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ExternalEnableLogicMode", this.ExternalEnable, ref this.instanceProperties);

            // hide browsable props that make no sense in the default style dialog
            if (this.IsDefault)
            {
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ObjectName", false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DelayTime", false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("JumpTime", false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MarkTime", false, ref instanceProperties);
            }

            TypeDescriptor.Refresh( this );
        }

        /// <summary>
        /// Reads the current, possibly relabelled, text from this instance's descriptors, such as
        /// the DelayTime name after DelayCount has changed it.
        /// </summary>
        public string GetPropertyDisplayName(string propertyName)
        {
            return GlobalizedPropertyDescriptor.GetPropertyDisplayName(propertyName, ref this.instanceProperties);
        }

        public string GetPropertyDescription(string propertyName)
        {
            return GlobalizedPropertyDescriptor.GetPropertyDescription(propertyName, ref this.instanceProperties);
        }

        #endregion

        #region general methods
        /// <summary>
        /// Base objects have no geometry here and never report a hit.
        /// </summary>
        internal virtual bool HitTest(PointF p)
        {
            return false;
        }

        //vector hit test!
        internal virtual bool HitTest(RectangleF r)
        {
            return false;
        }

        internal virtual void SegmentHitTest(PointD worldMousePoint,
            Point screenMousePoint,
            bool shiftDown,
            RectangleF worldClipRectangle,
            double nodeHitTolerance,
            double lineHitTolerance,
            MouseMode mousePointerMode,
            ref LECSegment seg,
            out HitTestResult actualHit,
            Predicate<LECSegment> predicate)
        {
            // Reports no hit and leaves seg as given.
            actualHit = HitTestResult.LEC_HITTEST_NONE;
        }

        /// <summary>
        /// Convenience overload that passes a null predicate to the full version.
        /// </summary>
        internal virtual void SegmentHitTest(PointD worldMousePoint,
            Point screenMousePoint,
            bool shiftDown,
            RectangleF worldClipRectangle,
            double nodeHitTolerance,
            double lineHitTolerance,
            MouseMode mousePointerMode,
            ref LECSegment seg,
            out HitTestResult actualHit)
        {
            SegmentHitTest(worldMousePoint, screenMousePoint, shiftDown, worldClipRectangle, nodeHitTolerance, lineHitTolerance, mousePointerMode, ref seg, out actualHit, null);
        }

        /// <summary>
        /// Base objects have no nodes, so no selection rectangle can contain one.
        /// </summary>
        internal virtual HitTestResult RectangleContainsNode(MouseMode mousePointerMode, LECSegment seg, RectangleF screenSelectionRectangle)
        {
            return HitTestResult.LEC_HITTEST_NONE;
        }

        internal virtual void GetType(ref NativeObjID objType)
        {
        }

        /// <summary>
        /// The base returns null, so a caller gets no copy unless a derived class overrides this.
        /// </summary>
        public virtual LECBase ShallowClone(LECJob parentJob)
        {
            return null;
        }

        public virtual LECBase CloneAsDefault()
        {
            return null;
        }

        /// <summary>
        /// Copies the external-enable, cycle-skip and notes settings from obj and marks this object
        /// as a default; the name, the internal enable and the selection are not copied. A null obj
        /// leaves this object unchanged, IsDefault included.
        /// </summary>
        public virtual void CopyAsDefault(LECBase obj )
        {
            LECBase copyFrom = obj;

            if (copyFrom == null)
                return;

            this.ExternalEnable = copyFrom.ExternalEnable;
            this.ExternalEnableWord = copyFrom.ExternalEnableWord;
            this.ExternalEnableLogicMode = copyFrom.ExternalEnableLogicMode;
            this.NumCyclesToSkip = copyFrom.NumCyclesToSkip;
            this.SkipCyclesOffset = copyFrom.SkipCyclesOffset;
            this.Notes = copyFrom.Notes;
            this.IsDefault = true;
        }


        /// <summary>
        /// False here, which makes ManageBrowsableProps hide DelayTime, JumpTime and MarkTime.
        /// </summary>
        internal virtual bool ShouldShowExecuteTimes()
        {
            return false;
        }

        internal virtual void GetExecuteTime()
        {
        }

        internal virtual void ImageInvalid()
        {
        }

        /// <summary>
        /// Raises OnApplyTransform with the caller's sender and arguments; the null check skips the
        /// call when nobody has subscribed, since invoking a null delegate would throw.
        /// </summary>
        internal void ApplyTransform(object sender, LECTransformEventArgs e)
        {
            if (this._OnApplyTransform != null)
                this._OnApplyTransform( sender, e );
        }
        #endregion
    }
    #endregion


    #region LECBaseFPGA

    /// <summary>
    /// Adds no properties of its own: each serialization and copy method forwards to LECBase, so
    /// its record count stays at nine and matches what it writes.
    /// </summary>
    public class LECBaseFPGA : LECBase
    {
        protected LECBaseFPGA(LECJob owner)
            : base( owner )
        {
        }

        #region Serialization/Deserialization

        /// <summary>
        /// Returns the base count unchanged.
        /// </summary>
        protected override int NumProperties(int ACount)
        {
            ACount = base.NumProperties( ACount );                  // need to count the base class(es)

            return(ACount);
        }

        protected override LECResponse PropertyFromBytes(ref Byte[] byteArray, ref LECPropertyHeader propRecord)
        {
            // this method recursively evaluates properties of the base classes
            return base.PropertyFromBytes( ref byteArray, ref propRecord );
        }

        /// <summary>
        /// Stores the base's end offset back into propertiesStart, so any records written after
        /// this call would follow the base records.
        /// </summary>
        protected override int PropertiesToBytes(ref Byte[] byteArray, ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
        {
            //recursively serialize base class properties
            propertiesStart = base.PropertiesToBytes( ref byteArray, ref jumpTableStart, ref propertiesStart, ref numProperties );
            return (propertiesStart);
        }

        public override void CopyAsDefault(LECBase obj)
        {
            // this method recursively evaluates properties of the base classes
            base.CopyAsDefault( obj );            
        }

        #endregion
    }

    #endregion
}
