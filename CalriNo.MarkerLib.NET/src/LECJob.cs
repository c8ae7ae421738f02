/*
 * Three property-grid-aware types for marking jobs. MarkParametersCollection holds MarkParameters
 * entries, exposes each one by position as its own property descriptor, and refreshes an entry's
 * browsable properties as it is inserted. LECAlignment is a LECBase object whose range-checked
 * offsets, rotation and buffer index are written as named binary property records through
 * objutils.GetPropertyHeaders and read back by matching each record's name. FillPass groups a
 * name, repetition settings, a MarkParameters and a FillSettings. Its static serialization helpers
 * write its own records and then hand the same jump-table and cursor refs to those two nested
 * types. Each type's NumProperties counts one entry per record its PropertiesToBytes writes, so
 * adding a property means changing the counter, the writer and the reader together.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Reflection;
using System.Resources;
using System.Text;

using CalriNo.LECCommonLib;
using CalriNo.LECCommunications;
using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
    #region" MarkParametersCollection Class "
    /// <summary>
    /// These attributes make property grids use the custom converter and editor types for this
    /// collection instead of the default collection handling.
    /// </summary>
    [
    TypeConverterAttribute(typeof(MarkParametersCollectionConverter)),
    EditorAttribute(typeof(MarkParametersCollectionEditor), typeof(UITypeEditor))
    ]
    public sealed class MarkParametersCollection : CollectionBase, ICustomTypeDescriptor
    {
        /// <summary>
        /// The owning object given to the first constructor. Clone passes it on to the copy.
        /// </summary>
        private LECBase parentObject;

        /// <summary>
        /// Holds the owner only. Entries are added afterwards through Add, and each addition runs
        /// OnInsertComplete.
        /// </summary>
        public MarkParametersCollection(LECBase parentObject)
        {
            this.parentObject = parentObject;
        }

        /// <summary>
        /// Copies the first range entries by reference, not by clone. Nothing is added when coll is
        /// null or range exceeds coll.Count. With 8 entries, range 7 copies indices 0 to 6,
        /// while range 8 copies all. ParentObject stays null for collections built this way.
        /// </summary>
        public MarkParametersCollection(ref MarkParametersCollection coll, int range)
        {
            if (coll == null) return;
            if (range > coll.Count) return;
            for (int i = 0; i < range; i++)
            {
                this.Add(coll[i]);
            }
        }

        #region Properties

        [Browsable(false)]
        public LECBase ParentObject
        {
            get { return this.parentObject; }
        }

        /// <summary>
        /// Empty gives false, and two or more entries give true whatever their colors. A single
        /// entry gives true only when its ScreenColor differs from Color.Black.
        /// </summary>
        [Browsable(false)]
        public bool CanUsePens
        {
            get
            {
                if (this.Count == 0) return false;
                if (this.Count > 1) return true;
                // Color's == also compares how a color was created, so a single entry holding
                // Color.FromArgb(0, 0, 0) is not equal to Color.Black and would yield true.
                return (this[0].ScreenColor != Color.Black);
            }
        }

        #endregion

        #region File
        public LECResponse FromFile(string fileName)
        {
            for (int i = 0; i < 8; i++)
            {
                this.Add(new MarkParameters(string.Empty));
            }
            return LECResponse.OK;
        }

        public LECResponse ToFile(string fileName)
        {
            return LECResponse.UNIMPLEMENTED_FUNCTION;
        }
        #endregion

        #region Public Members
        /// <summary>
        /// Read-only, with no setter. An index outside 0..Count-1 throws from the underlying
        /// CollectionBase list, and each item is cast back to MarkParameters.
        /// </summary>
        public MarkParameters this[int index] 
        { get { return (MarkParameters)(this.List[index]); } }

        /// <summary>
        /// Appends through List rather than InnerList, so CollectionBase runs OnInsertComplete for
        /// the new entry.
        /// </summary>
        public void Add(MarkParameters profile)
        {
            this.List.Add(profile);

        }

        /// <summary>
        /// Inserts at index, shifting later entries up. An index equal to Count appends, and
        /// OnInsertComplete runs as it does for Add.
        /// </summary>
        public void Add(MarkParameters obj, int index)
        {
            this.List.Insert(index, obj);

        }

        /// <summary>
        /// CollectionBase finds the entry with Equals and removes the first match. It throws an
        /// ArgumentException when the entry is not in the list.
        /// </summary>
        public void Remove(MarkParameters obj)
        {
            this.List.Remove(obj);

        }
        /// <summary>
        /// Returns -1 when the entry is absent.
        /// </summary>
        public int IndexOf(MarkParameters obj)
        {
            return this.List.IndexOf(obj);
        }

        #endregion

        #region Public but optional
        /// <summary>
        /// A deep copy that keeps the same ParentObject. Each entry is cloned, and adding each
        /// clone runs OnInsertComplete on it.
        /// </summary>
        public MarkParametersCollection Clone()
        {
            MarkParametersCollection a = new MarkParametersCollection(this.ParentObject);
            foreach (MarkParameters m in this.List)
            {
                a.Add(m.Clone());
            }
            return a;
        }
        #endregion
        #region By Usage
        /// <summary>
        /// Turns the pen number into a color with objutils.GetPenColor, passing Color.Black as its
        /// second argument. The first entry with that exact ScreenColor is returned, so with
        /// duplicate colors the lowest index wins. Returns null when no entry matches.
        /// </summary>
        public MarkParameters GetMarkParametersByWinLasePen(int penNum)        
        {
            Color targetColor = objutils.GetPenColor(penNum, Color.Black);
            foreach (MarkParameters mp in this.List)
            {
                if (mp.ScreenColor == targetColor) return mp;
            }
            return null;

        }

        /// <summary>
        /// A linear search that returns the first entry whose ScreenColor equals penColor, or null
        /// when none does. Named colors and ARGB-built colors are not equal, as in CanUsePens.
        /// </summary>
        public MarkParameters GetMarkParametersByScreenColor(Color penColor)
        {
            foreach (MarkParameters mp in this.List)
            {
                if (mp.ScreenColor == penColor) return mp;
            }
            return null;

        }
        #endregion
        #region ICustomTypeDescriptor Members

        /// <summary>
        /// Builds a new descriptor per entry on every call, keyed by list position, so a property
        /// grid shows one row per entry that always matches the current count. Removing an entry
        /// shifts the later rows down by one.
        /// </summary>
        public PropertyDescriptorCollection GetProperties()
        {
            PropertyDescriptorCollection globalizedPDC = new PropertyDescriptorCollection(null);
            for (int i = 0; i < this.List.Count; i++)
            {
                GlobalizedMarkParametersCollectionPropertyDescriptor pd = new GlobalizedMarkParametersCollectionPropertyDescriptor(this, i);
                globalizedPDC.Add(pd);
            }
            return globalizedPDC;
        }

        /// <summary>
        /// Runs after every insertion through List, including Add, Add with an index, Clone and the
        /// range constructor. The new entry is passed as the only target object, so its browsable
        /// properties are set up before the base notification. Values that are not MarkParameters
        /// skip this step.
        /// </summary>
        protected override void OnInsertComplete(int index, object value)
        {
            if (value is MarkParameters)
            {
                var p = value as MarkParameters;

                p.ManageBrowsableProps(new LECPropertyEventArgs(new object[] { p }, null, string.Empty));
            }
            base.OnInsertComplete(index, value);
        }

        /// <summary>
        /// This and the pass-through members below call TypeDescriptor with noCustomTypeDesc set to
        /// true. That makes TypeDescriptor use reflection instead of calling back into this
        /// ICustomTypeDescriptor implementation, which would otherwise recurse.
        /// </summary>
        public EventDescriptorCollection GetEvents(System.Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        EventDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }


        public String GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        /// <summary>
        /// Returning the collection itself means the per-entry descriptors from GetProperties read
        /// and write their values through this collection.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }


        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }


        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }


        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }


        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }


        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }


        public String GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }


        /// <summary>
        /// The attribute filter is ignored, and every entry descriptor is returned as in the
        /// parameterless overload.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(System.Attribute[] attributes)
        {
            return GetProperties();
        }

        #endregion
    }
    #endregion
 
    #region" Alignment Class"
    /// <summary>
    /// A property grid selects ObjectName first when it shows this object.
    /// </summary>
    [DefaultProperty("ObjectName")]
    public sealed class LECAlignment : LECBase
    {
        private string fileName = "";
        /// <summary>
        /// Kept within 0 to 9 by its setter.
        /// </summary>
        private int memBufferIndex = 0;
        private AlignmentMode alignMode;
        /// <summary>
        /// The offsets and the rotation center below are kept within -32768 to 32767, the range of
        /// a 16-bit signed integer, by their setters.
        /// </summary>
        private int xOffset = 0;
        private int yOffset = 0;
        private int zOffset = 0;
        /// <summary>
        /// Kept within -360 to 360 inclusive by its setter.
        /// </summary>
        private double angleRotation = 0;
        private int xAngleCenter = 0;
        private int yAngleCenter = 0;

        public LECAlignment(LECJob owner)
            : base(owner)
        {
        }

        #region Documented
        /// <summary>
        /// Returns the localized string for resource id 3183 as the type name.
        /// </summary>
        public override string GetTypeName()
        {
            string newValue;
            newValue = LocStr.GetLocStr(3183);
            return newValue;
        }
        /// <summary>
        /// A fixed key, the same for every alignment object.
        /// </summary>
        [Browsable(false)]
        public override string ImageKey
        {
            get
            {
                return "alignmentimage";
            }
        }
        [
        GlobalizedCategoryAttribute("CAT1,2371")]
        public override string ObjectName
        {
            get
            {
                return this.objName;
            }
            set
            {
                this.objName = value;
            }
        }

        [Description("2374")]
        [Browsable(true)]
        [ReadOnly(false)]
        [DisplayName("2374")]
        [GlobalizedCategoryAttribute("CAT1,2371")]
        public string FileName
        {
            get
            {
                return this.fileName;
            }
            set
            {
                this.fileName = value;
            }
        }

        [
        GlobalizedCategoryAttribute("CAT1,2371")]
        [Browsable(true)]
        [ReadOnly(false)]
        [DisplayName("1626")]
        [Description("1626")]
        public int MemBufferIndex
        {
            get
            {
                return this.memBufferIndex;
            }
            set
            {
                // Out-of-range values are dropped silently and the previous value is kept. Setting
                // 10 leaves the index as it was, and 9 is accepted.
                if ((0 > value) || (value > 9))
                    return;

                this.memBufferIndex = value;
            }
        }

        [
        GlobalizedCategoryAttribute("CAT1,2371"),
        DisplayName("682"),
        Description("682"),
        ReadOnly(false),
        Browsable(true)
        ]
        public AlignmentMode AlignMode
        {
            get
            {
                return this.alignMode;
            }
            set
            {
                this.alignMode = value;
            }
        }

        [GlobalizedCategoryAttribute("CAT1,2371")]
        [DisplayName("1209"),
        Description("1209"),
        ReadOnly(false),
        Browsable(true),
        TypeConverter(typeof(IntDimensionConverter))]
        public int XOffset
        {
            get
            {
                return this.xOffset;
            }
            set
            {
                // As with MemBufferIndex, a rejected value raises no error. Setting 40000 keeps
                // the old offset, and -32768 is stored.
                if ((-32768 > value) || (value > 32767))
                    return;

                this.xOffset = value;
            }
        }

        [GlobalizedCategoryAttribute("CAT1,2371")]
        [DisplayName("1210"),
        Description("1210"),
        ReadOnly(false),
        Browsable(true),
        TypeConverter(typeof(IntDimensionConverter))]
        public int YOffset
        {
            get
            {
                return this.yOffset;
            }
            set
            {
                if ((-32768 > value) || (value > 32767))
                    return;

                this.yOffset = value;
            }
        }

        [GlobalizedCategoryAttribute("CAT1,2371")]
        [DisplayName("1431"),
        Description("1431"),
        ReadOnly(false),
        Browsable(true),
        TypeConverter(typeof(IntDimensionConverter))]
        public int ZOffset
        {
            get
            {
                return this.zOffset;
            }
            set
            {
                if ((-32768 > value) || (value > 32767))
                    return;

                this.zOffset = value;
            }
        }

        [GlobalizedCategoryAttribute("CAT1,2371")]
        [DisplayName("2385"),
        Description("2385"),
        ReadOnly(false),
        Browsable(true)
        ]
        public double AngleRotation
        {
            get
            {
                return this.angleRotation;
            }
            set
            {
                // Both limits are inclusive, so 360 and -360 are stored, while 400 is ignored and
                // the old angle is kept.
                if ((-360 > value) || (value > 360))
                    return;

                this.angleRotation = value;
            }
        }

        [GlobalizedCategoryAttribute("CAT1,2371")]
        [DisplayName("1639"),
        Description("1639"),
        ReadOnly(false),
        Browsable(true),
        TypeConverter(typeof(IntDimensionConverter))]
        public int XAngleCenter
        {
            get
            {
                return this.xAngleCenter;
            }
            set
            {
                if ((-32768 > value) || (value > 32767))
                    return;

                this.xAngleCenter = value;
            }
        }

        [GlobalizedCategoryAttribute("CAT1,2371")]
        [DisplayName("1640"),
        Description("1640"),
        ReadOnly(false),
        Browsable(true),
        TypeConverter(typeof(IntDimensionConverter))]
        public int YAngleCenter
        {
            get
            {
                return this.yAngleCenter;
            }
            set
            {
                if ((-32768 > value) || (value > 32767))
                    return;

                this.yAngleCenter = value;
            }
        }

        [
        GlobalizedCategoryAttribute("CAT1,2371")]
        public override string Notes
        {
            get
            {
                return this.objNotes;
            }
            set
            {
                this.objNotes = value;
            }
        }
        #endregion

        /// <summary>
        /// Adds nine, one for each record PropertiesToBytes writes, with the matching resource ids
        /// noted. The base call then adds its own properties to the running count.
        /// </summary>
        protected override int NumProperties(int ACount)
        {
            ACount++; //2374
            ACount++; //1626
            ACount++; //682
            ACount++; //1209
            ACount++; //1210
            ACount++; //1431
            ACount++; //2385
            ACount++; //1639
            ACount++; //1640

            return base.NumProperties(ACount);
        }


        /// <summary>
        /// Matches the record name exactly, including case, against the names PropertiesToBytes
        /// writes. Values are read at dataOffset in machine byte order, as BitConverter.GetBytes
        /// produced them. Each value goes through its property setter, so an out-of-range stored
        /// value is dropped and the current value is kept. Any name not listed here goes to the
        /// base class.
        /// </summary>
        protected override LECResponse PropertyFromBytes(ref byte[] byteArray, ref LECPropertyHeader propRecord)
        {
            if (propRecord.propertyName.Equals("FileName"))
            {
                // Decodes size bytes of UTF-16 text starting at dataOffset. The record size alone
                // sets the length, with no terminator.
                this.FileName = new UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse.OK;
            }
            else if (propRecord.propertyName.Equals("MemBufferIndex"))
            {
                this.MemBufferIndex = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.OK;
            }
            else if (propRecord.propertyName.Equals("AlignMode"))
            {
                this.AlignMode = (AlignmentMode)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.OK;
            }
            else if (propRecord.propertyName.Equals("XOffset"))
            {
                this.XOffset = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.OK;
            }
            else if (propRecord.propertyName.Equals("YOffset"))
            {
                this.YOffset = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.OK;
            }
            else if (propRecord.propertyName.Equals("ZOffset"))
            {
                this.ZOffset = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.OK;
            }
            else if (propRecord.propertyName.Equals("AngleRotation"))
            {
                // The only 8-byte value in this object. Every other numeric record here is a
                // 4-byte int.
                this.AngleRotation = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.OK;
            }
            else if (propRecord.propertyName.Equals("XAngleCenter"))
            {
                this.XAngleCenter = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.OK;
            }
            else if (propRecord.propertyName.Equals("YAngleCenter"))
            {
                this.YAngleCenter = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.OK;
            }

            return base.PropertyFromBytes(ref byteArray, ref propRecord);
        }


        /// <summary>
        /// Writes each property as a named record with an empty struct name and rank 0. The ref
        /// arguments carry the jump-table position, the data cursor and the record count from one
        /// call to the next, so the order of calls sets the layout. Base properties are written
        /// after these nine.
        /// </summary>
        protected override int PropertiesToBytes(ref byte[] byteArray, ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
        {
            byte[] pData = null;

            // UTF-16 bytes with no terminator. An empty FileName gives a zero-length record.
            pData = new UnicodeEncoding().GetBytes(this.FileName);
            objutils.GetPropertyHeaders(ref byteArray, "", "FileName", ref pData, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            pData = BitConverter.GetBytes(this.MemBufferIndex);
            objutils.GetPropertyHeaders(ref byteArray, "", "MemBufferIndex", ref pData, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            // The enum is stored as its 4-byte int value, and PropertyFromBytes casts it back the
            // same way.
            pData = BitConverter.GetBytes((int)this.AlignMode);
            objutils.GetPropertyHeaders(ref byteArray, "", "AlignMode", ref pData, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            pData = BitConverter.GetBytes(this.XOffset);
            objutils.GetPropertyHeaders(ref byteArray, "", "XOffset", ref pData, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            pData = BitConverter.GetBytes(this.YOffset);
            objutils.GetPropertyHeaders(ref byteArray, "", "YOffset", ref pData, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            pData = BitConverter.GetBytes(this.ZOffset);
            objutils.GetPropertyHeaders(ref byteArray, "", "ZOffset", ref pData, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            pData = BitConverter.GetBytes(this.AngleRotation);
            objutils.GetPropertyHeaders(ref byteArray, "", "AngleRotation", ref pData, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            pData = BitConverter.GetBytes(this.XAngleCenter);
            objutils.GetPropertyHeaders(ref byteArray, "", "XAngleCenter", ref pData, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            pData = BitConverter.GetBytes(this.YAngleCenter);
            objutils.GetPropertyHeaders(ref byteArray, "", "YAngleCenter", ref pData, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            return base.PropertiesToBytes(ref byteArray, ref jumpTableStart, ref propertiesStart, ref numProperties);
        }


        public override void ManageBrowsableProps(LECPropertyEventArgs e)
        {
            base.ManageBrowsableProps(e);
        }

        #region" Build and Activate"
        /// <summary>
        /// Reports the native object id for alignment objects through the ref parameter. Because of
        /// that parameter, this overload does not hide object.GetType().
        /// </summary>
        internal override void GetType(ref NativeObjID objType)
        {
            objType = NativeObjID.NOID_ALIGNMENT;
        }
        #endregion

        #region"Object Clone"

        /// <summary>
        /// Creates an alignment with default values under parentJob. No values are copied from this
        /// instance.
        /// </summary>
        public override LECBase ShallowClone(LECJob parentJob)
        {
            var c = new LECAlignment(parentJob);
            return c;
        }

        /// <summary>
        /// Creates a new alignment under the same job and fills it through CopyAsDefault.
        /// </summary>
        public override LECBase CloneAsDefault()
        {
            LECBase c = new LECAlignment(this.ParentJob);
            c.CopyAsDefault(this);
            return c;
        }

        /// <summary>
        /// Does nothing when obj is null or not an LECAlignment. Values are copied through the
        /// setters, so they keep their range checks, and base fields are copied last.
        /// </summary>
        public override void CopyAsDefault(LECBase obj)
        {
            var a = obj as LECAlignment;
            if (a == null) return;

            this.FileName = a.FileName;
            this.MemBufferIndex = a.MemBufferIndex;
            this.AlignMode = a.AlignMode;
            this.XOffset = a.XOffset;
            this.YOffset = a.YOffset;
            this.ZOffset = a.ZOffset;
            this.AngleRotation = a.AngleRotation;
            this.XAngleCenter = a.XAngleCenter;
            this.YAngleCenter = a.YAngleCenter;

            base.CopyAsDefault(obj);
        }
        #endregion
    }
    #endregion

    #region" Fill Pass Object Class"

    /// <summary>
    /// Property grids use FillPassConverter to show and edit this pass.
    /// </summary>
    [
    TypeConverterAttribute(typeof(FillPassConverter))
    ]
    public sealed class FillPass : GlobalizedObject
    {
        //FIELDS
        private PropertyDescriptorCollection instanceProperties;
        /// <summary>
        /// Defaults to the localized string for resource id 3305 until Name is set.
        /// </summary>
        private string name = LocStr.GetLocStr(3305);
        private ElementRepeatMode repeatMode;
        /// <summary>
        /// Kept at 1 or more by the Repetitions setter.
        /// </summary>
        private int numRepetitions = 1;
        private MarkParameters markParameters;
        private FillSettings fillSettings;
        private LECBase parentObject;
        
        //INSTANTIATION
        internal FillPass(LECBase parentObject)
        {
            // Captured once per instance. ManageBrowsableProps later changes the browsable state
            // of RepeatMode inside this collection by ref.
            this.instanceProperties = TypeDescriptor.GetProperties(this);
            this.parentObject = parentObject;

            // The mark parameters are tied to the pass's owner, while the fill settings are given
            // the pass itself.
            this.markParameters = new MarkParameters(this.parentObject);
            this.fillSettings = new FillSettings(this);
        }

        //PROPERTIES
        public override string ToString()
        {
            return this.Name;
        }
        [DisplayName("219")]
        [GlobalizedCategoryAttribute("CAT4,680")]
        [Description("219")]
        [Browsable(true)] 
        [ReadOnly(false)]
        public string Name                   
        {
            get
            {
                return this.name;
            }
            set
            {
                // Longer names are cut to their first 255 characters, so a 300-character name
                // keeps characters 0 to 254.
                if (value.Length > 255)
                    value = value.Remove(255);

                this.name = value;
            }
        }

        [ReadOnly(false)]
        [Description("3309")]
        [Browsable(true)] 
        [GlobalizedCategory("CAT4,680")]
        [DisplayName("3309")]
        public int Repetitions
        {
            get
            {
                return this.numRepetitions;
            }
            set
            {
                // Clamps rather than ignores. 0 or -5 becomes 1, unlike the LECAlignment setters,
                // which keep the old value.
                if (value < 1)
                {
                    this.numRepetitions = 1;
                    return;
                }
                this.numRepetitions = value;
            }
        }

        [Browsable(true)]
        [ReadOnly(false)]
        [Description("4178")]
        [TypeConverter(typeof(FillRepeatModeConverter))]
        [GlobalizedCategoryAttribute("CAT4,680")]
        [DisplayName("4178")]
        public ElementRepeatMode RepeatMode
        {
            get
            {
                return this.repeatMode;
            }
            set
            {
                // The new mode is stored first. When it is Parallel, a path of Zigzag,
                // ZigzagPlus90, Perimeter or Unidirectional is replaced with Downhill, and other
                // paths are left alone. This also happens when a Parallel mode is read back by
                // PropertyFromBytes, while non-parallel modes never change the path.
                this.repeatMode = value;

                if (this.repeatMode == ElementRepeatMode.ElementRepeatMode_Parallel)
                {
                    if ((this.FillingSettings.Path == FillPath.FillPath_Zigzag) ||
                        (this.FillingSettings.Path == FillPath.FillPath_ZigzagPlus90) ||
                        (this.FillingSettings.Path == FillPath.FillPath_Perimeter) ||
                        (this.FillingSettings.Path == FillPath.FillPath_Unidirectional))
                    {
                        this.FillingSettings.Path = FillPath.FillPath_Downhill;
                    }
                }
            }
        }

        [Browsable(true)] 
        [ReadOnly(false)]
        [TypeConverter(typeof(MarkParametersConverter))]
        [GlobalizedCategoryAttribute("CAT4,680")]
        [DisplayName("3202")]
        [Description("3202")]
        public MarkParameters MarkingParameters
        {
            get
            {
                return this.markParameters;
            }
            set
            {
                this.markParameters = value;
            }
        }

        [Browsable(true)] 
        [ReadOnly(false)]
        [TypeConverter(typeof(FillSettingsConverter))]
        [GlobalizedCategoryAttribute("CAT4,680")]
        [DisplayName("3304")]
        [Description("3304")]
        public FillSettings FillingSettings
        {
            get
            {
                return this.fillSettings;
            }
            set
            {
                this.fillSettings = value;
            }
        }

        [Browsable(false)]
        public LECBase ParentObject
        {
            get
            {
                return this.parentObject;
            }
        }



        #region" methods "
        /// <summary>
        /// Counts the three records this class writes itself, plus the counts from the nested
        /// MarkParameters and FillSettings. This matches the records PropertiesToBytes writes.
        /// </summary>
        static internal int NumProperties()
        {
            int ACount = 0;
            ACount++; //219
            ACount++; //3309
            ACount++; //4178
            ACount += MarkParameters.NumProperties();
            ACount += FillSettings.NumProperties();

            return ACount;
        }

        /// <summary>
        /// Handles Name, RepeatMode and Repetitions directly. Any other record goes to
        /// MarkParameters, and only when that returns OK does it go on to FillSettings, whose
        /// result is returned. The nested objects are passed by ref as fields.
        /// </summary>
        static internal LECResponse PropertyFromBytes(ref FillPass pass, ref byte[] byteArray, ref LECPropertyHeader propRecord)
        {
            if(propRecord.propertyName.Equals("Name"))
            {
                pass.Name = new UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse.OK;
            }
            else if(propRecord.propertyName.Equals("RepeatMode"))
            {
                pass.RepeatMode = (ElementRepeatMode)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.OK;
            }
            else if(propRecord.propertyName.Equals("Repetitions"))
            {
                pass.Repetitions = (int)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.OK;
            }

            // A code other than OK from MarkParameters is returned at once, and FillSettings never
            // sees the record.
            LECResponse code = MarkParameters.PropertyFromBytes(ref pass.markParameters, ref byteArray, ref propRecord);
            if(code != LECResponse.OK)
                return code;


            code = FillSettings.PropertyFromBytes(ref pass.fillSettings, ref byteArray, ref propRecord);
            return code;

        }

        /// <summary>
        /// structName and arrayRank go to every header this pass writes, including the nested ones.
        /// Returns propertiesStart, the data cursor after the last record written.
        /// </summary>
        static internal int PropertiesToBytes(ref FillPass pass, ref byte[] byteArray, string structName, int arrayRank, ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
        {
            byte[] pData = null;

            pData = new UnicodeEncoding().GetBytes(pass.Name);
            objutils.GetPropertyHeaders(ref byteArray, structName, "Name", ref pData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            pData = BitConverter.GetBytes((int)pass.RepeatMode);
            objutils.GetPropertyHeaders(ref byteArray, structName, "RepeatMode", ref pData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            pData = BitConverter.GetBytes(pass.Repetitions);
            objutils.GetPropertyHeaders(ref byteArray, structName, "Repetitions", ref pData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);


            // Nested records are written right after this pass's own three and share the same
            // cursors and count.
            MarkParameters.PropertiesToBytes(ref pass.markParameters, ref byteArray, structName, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            FillSettings.PropertiesToBytes(ref pass.fillSettings, ref byteArray, structName, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            return propertiesStart;
        }

        /// <summary>
        /// Builds a new pass under the given owner and copies the mode, the count and the nested
        /// values into the new instance's own MarkParameters and FillSettings. RepeatMode is set
        /// before the fill settings are copied. Any path change it makes to the fresh defaults is
        /// therefore overwritten by Copy with the source's path.
        /// </summary>
        internal FillPass Clone(LECBase parentObject)
        {
            var c = new FillPass(parentObject);
            c.RepeatMode = this.RepeatMode;
            c.Repetitions = this.Repetitions;

            c.markParameters.Copy(this.markParameters);
            c.fillSettings.Copy(this.fillSettings);

            return c;
        }

        /// <summary>
        /// Fill settings are refreshed first because their Element decides the mark parameters'
        /// view mode. A Text element selects ViewText and any other element selects ViewNormal, and
        /// the mark parameters are refreshed after that.
        /// </summary>
        internal void ManageBrowsableProps(LECPropertyEventArgs e)
        {
            this.fillSettings.ManageBrowsableProps(e);

            if (this.fillSettings.Element == PathElement.PathElement_Text)
                this.markParameters.ViewMode = ParametersViewMode.ViewText;
            else
                this.markParameters.ViewMode = ParametersViewMode.ViewNormal;

            this.markParameters.ManageBrowsableProps(e);

            // RepeatMode is shown only when Repetitions is above 1. With Repetitions at 1 it is
            // hidden, and with 3 it is shown.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RepeatMode", this.Repetitions > 1, ref this.instanceProperties);
        }
        #endregion
    }
    #endregion
}
