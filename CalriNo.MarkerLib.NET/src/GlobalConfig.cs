/*
 * Defines serializable configuration objects and a collection of mark parameters.
 * BaseConfiguration carries six common properties and converts them to and from a byte layout: an
 * object header, then one jump table entry per property, then the property records. Subclasses
 * extend the layout by overriding NumProperties, PropertiesToBytes and PropertyFromBytes together,
 * and ToBytes throws if the counts disagree. GlobalConfig adds offsets and percentage fields on
 * top of these. MarkParametersCollection is a typed list of MarkParameters that reports each
 * element to designers as its own property through ICustomTypeDescriptor.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Text;

//////////////////////////////////////////////////
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;


namespace CalriNo.MarkerLib.NET
{
    public class BaseConfiguration : GlobalizedObject
    {
        protected CultureInfo usCulture = new CultureInfo("en-US", false);
        /// <summary>
        /// Captured once in the constructor and passed by ref to the lookups in
        /// GetPropertyDisplayName and GetPropertyDescription.
        /// </summary>
        protected PropertyDescriptorCollection instanceProperties;
        protected string configType = String.Empty;
        protected string configVersion = String.Empty;
        protected string displayName = "Default Configuration";
        protected string currentFilePath = String.Empty;
        protected WinLaseProductCode productCode;
        protected bool hideFromUI = false;
        protected bool locked = false;
        protected bool cloneable = true;
        /// <summary>
        /// Not written by PropertiesToBytes and not used by Copy or Equals.
        /// </summary>
        private ulong recordRef = 0;

        public BaseConfiguration()
        {		
            instanceProperties = TypeDescriptor.GetProperties(this);
        }

        public override string ToString()
        {
            return this.DisplayName;
        }


        /// <summary>
        /// Compares only the six common fields through IsEqual; fields added by subclasses don't
        /// take part.
        /// </summary>
        public override bool Equals(System.Object obj)
        {
            return IsEqual(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Names longer than 49 characters are cut to their first 49, so a 60-character name keeps
        /// 49. A null value throws at value.Length.
        /// </summary>
        [Browsable(false)]
        public virtual string DisplayName
        {
            get {return displayName;}
            set 
            { 
                if (value.Length > 49)
                {
                    this.displayName = value.Substring(0,49);
                }
                else
                {
                this.displayName = value;
                }
            }
        }

        [Browsable(false)]
        public virtual string CurrentFilePath
        {
            get { return this.currentFilePath; }
            set { currentFilePath = value; }
        }

        [Browsable(false)]
        public WinLaseProductCode ProductCode
        {
            get {return this.productCode;}
            set {this.productCode = value;}
        }

        [Browsable(false)]
        public bool HideFromUI
        {
            get { return this.hideFromUI; }
            set { hideFromUI = value; }
        }

        [Browsable(false)]
        public bool Locked
        {
            get { return this.locked; }
            set { locked = value; }
        }

        [Browsable(false)]
        public bool Cloneable
        {
            get { return this.cloneable; }
            set { cloneable = value; }
        }

        [Browsable(false)]
        public string ConfigType
        {
            get { return this.configType; }
        }

        [Browsable(false)]
        public string Version
        {
            get { return this.configVersion; }
        }

        [Browsable(false)]
        public ulong RecordRef
        {
            get { return this.recordRef; }
            set { this.recordRef = value; }
        }

        /// <summary>
        /// Adds 6, one for each property that the base PropertiesToBytes writes, so
        /// NumProperties(0) returns 6. An override must call the base and add its own count, or
        /// ToBytes throws its mismatch exception.
        /// </summary>
        public virtual int NumProperties(int ACount)
        {
            ACount++;
            ACount++;
            ACount++;
            ACount++;
            ACount++;
            ACount++;
            return ACount;
        }

        /// <summary>
        /// For property i, the jump table entry is read at tableOffset + i * JumpTable.SizeOf(),
        /// and its listOffset leads to the property header. Records of size 0 are skipped, so those
        /// properties keep their current values. A null array returns lecrOK and changes nothing.
        /// An exception is logged and shown in an error dialog before lecrSTRUCTALIGN_ERR is
        /// returned.
        /// </summary>
        internal LECResponse FromBytes(ref Byte[] byteArray, int arrayIndex)
        {
            try
            {
                // check for null bytearray
                if (byteArray == null)
                {
                    return LECResponse.lecrOK;
                }
                // pull out the object header
                LECObjectHeader objHdr = new LECObjectHeader(ref byteArray, arrayIndex);
                int nextJumpTablePosn = 0;
                // pull out its properties and parse them into the correct property data
                for (int ii = 0; ii < (objHdr.numProperties); ii++)
                {
                    nextJumpTablePosn = objHdr.tableOffset + (ii * JumpTable.SizeOf());
                    JumpTable jmpTbl = new JumpTable(ref byteArray, nextJumpTablePosn);
                    // grab the associated property
                    LECPropertyHeader propRcd = new LECPropertyHeader(ref byteArray, jmpTbl.listOffset);
                    if (propRcd.size != 0)
                    {
                        // parse the property data into the correct property
                        LECResponse response = PropertyFromBytes(ref byteArray, ref propRcd);
                        // Stops at the first failing property, so the properties read before it
                        // stay applied.
                        if (response != LECResponse.lecrOK)
                        {
                            return LECResponse.lecrSTRUCTALIGN_ERR;
                        }
                    }
                }
                return LECResponse.lecrOK;
            }
            catch (Exception e)
            {
                LECLibrary.Instance.Log(LoggingFlag.lf_Always, "BaseConfiguration.FromBytes - EXCEPTION -" + e.Message);
                taskdialog.Show(IntPtr.Zero, "BaseConfiguration",
                    LocStr.GetLocStr(4363),
                    e.Message + "\r\n\r\n" + e.InnerException,
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return LECResponse.lecrSTRUCTALIGN_ERR;
            }
        }

        /// <summary>
        /// Lays out the header at bufferOffset, the jump table right after it with room for
        /// NumProperties entries, and the property data after the table. The return value is the
        /// byte count from bufferOffset to the end of the data. When byteArray is null, the header
        /// copy is skipped.
        /// </summary>
        internal int ToBytes(ref Byte[] byteArray, int bufferOffset)
        {
            int numBytes = bufferOffset;
            int structStart = bufferOffset;
            // compute the necessary size of the byteArray in bytes
            // object header size
            structStart += LECObjectHeader.SizeOf();
            int propertiesStart = structStart;
            // size of jumpTable memory
            int numProperties = this.NumProperties(0);
            structStart += numProperties * JumpTable.SizeOf();
            int actualProperties = 0;
            int structEnd = this.PropertiesToBytes(ref byteArray, String.Empty, 0, ref propertiesStart, ref structStart, ref actualProperties);
            // actualProperties is the count advanced by the GetPropertyHeaders calls, so it must
            // match the count that NumProperties declares.
            if (numProperties != actualProperties)
            {
                LECLibrary.Instance.LogAlways("BaseConfiguration.ToBytes - Property Count mismatch!");
                throw new Exception("Runtime error: Property Count mismatch!");
            }
            // load the  header that contains the size and number of properties
            if (byteArray != null)
            {
                LECObjectHeader objHdr = new LECObjectHeader(this.GetType().FullName, (UInt16)actualProperties, propertiesStart);
                // convert to bytes
                Buffer.BlockCopy(objHdr.ToBytes(), 0, byteArray, bufferOffset, LECObjectHeader.SizeOf());
            }
            // number of bytes needed for byteData
            return structEnd - numBytes;
        }

        /// <summary>
        /// Names must match exactly, including case. Unknown names are ignored and still return
        /// lecrOK, so overrides can pass unmatched names to the base. Strings are decoded as UTF-16
        /// little-endian over size bytes. DisplayName goes through its setter and is cut to 49
        /// characters, while Locked and Cloneable are written straight to their fields.
        /// </summary>
        public virtual LECResponse PropertyFromBytes(ref Byte[] byteArray, ref LECPropertyHeader propRecord)
        {
            // Item specifics
            if (propRecord.propertyName.Equals("DisplayName"))
            {
                this.DisplayName = (new UnicodeEncoding()).GetString(byteArray, propRecord.dataOffset, propRecord.size);
            }
            else if (propRecord.propertyName.Equals("CurrentFilePath"))
            {
                this.CurrentFilePath = (new UnicodeEncoding()).GetString(byteArray, propRecord.dataOffset, propRecord.size);
            }
            else if (propRecord.propertyName.Equals("ProductCode"))
            {
                this.ProductCode = (WinLaseProductCode)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("HideFromUI"))
            {
                this.HideFromUI = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("Locked"))
            {
                this.locked = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("Cloneable"))
            {
                this.cloneable = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
            }
            return LECResponse.lecrOK;
        }

        /// <summary>
        /// The six calls fix the order of these properties in the jump table. Each call is expected
        /// to advance numProperties and propertiesStart, since ToBytes compares the count with
        /// NumProperties and uses the returned position as the end of the data.
        /// </summary>
        public virtual int PropertiesToBytes(ref Byte[] byteArray, String structName, int arrayRank, ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
        {
            // Item specifics ************** (Do not change these DisplayName and Cloneable)
            byte[] innerAry = null;
            // UTF-16 takes two bytes per character, matching the UnicodeEncoding decode in
            // PropertyFromBytes. ProductCode below is stored as a 4-byte int and each bool as one
            // byte.
            innerAry = new UnicodeEncoding().GetBytes(this.DisplayName);
            objutils.GetPropertyHeaders(ref byteArray, structName, "DisplayName", ref innerAry, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
            innerAry = new UnicodeEncoding().GetBytes(this.CurrentFilePath);
            objutils.GetPropertyHeaders(ref byteArray, structName, "CurrentFilePath", ref innerAry, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
            innerAry = BitConverter.GetBytes((int)this.ProductCode);
            objutils.GetPropertyHeaders(ref byteArray, structName, "ProductCode", ref innerAry, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
            innerAry = BitConverter.GetBytes(this.HideFromUI);
            objutils.GetPropertyHeaders(ref byteArray, structName, "HideFromUI", ref innerAry, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
            innerAry = BitConverter.GetBytes(this.Locked);
            objutils.GetPropertyHeaders(ref byteArray, structName, "Locked", ref innerAry, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
            innerAry = BitConverter.GetBytes(this.Cloneable);
            objutils.GetPropertyHeaders(ref byteArray, structName, "Cloneable", ref innerAry, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
            return propertiesStart;
        }

        public virtual void ManageBrowsableProps()
        {
            // TypeDescriptor.Refresh drops cached descriptor data for this instance, so changed
            // Browsable attributes are read again.
            TypeDescriptor.Refresh(this);
        }

        public string GetPropertyDisplayName(string propertyName)
        {
            return GlobalizedPropertyDescriptor.GetPropertyDisplayName(propertyName, ref this.instanceProperties);
        }

        public string GetPropertyDescription(string propertyName)
        {
            return GlobalizedPropertyDescriptor.GetPropertyDescription(propertyName, ref this.instanceProperties);
        }

        public virtual LECResponse ToXML(string fileName)
        {
            return LECResponse.lecrNotImplemented;
        }

        public virtual LECResponse FromXML(string fileName)
        {
            return LECResponse.lecrNotImplemented;
        }

        public virtual LECResponse FromINIFile(string fileName)
        {
            return LECResponse.lecrNotImplemented;
        }

        /// <summary>
        /// A null source leaves the object unchanged. RecordRef, configType and configVersion are
        /// not copied.
        /// </summary>
        public virtual void Copy(BaseConfiguration obj)
        {
            if (obj == null) { return; }
            this.displayName = String.Copy(obj.displayName);
            this.currentFilePath = String.Copy(obj.currentFilePath);
            this.productCode = obj.productCode;
            this.hideFromUI = obj.hideFromUI;
            this.locked = obj.locked;
            this.cloneable = obj.cloneable;
        }

        /// <summary>
        /// Types that don't override this return null, so callers must handle a null result.
        /// </summary>
        public virtual BaseConfiguration Clone()
        {
            // this is a place holder to be overwritten by the subclasses
            return null;
        }

        private bool IsEqual(object obj)
        {
            if (obj == null || !(obj is BaseConfiguration))
            {
                return false;
            }
            BaseConfiguration otherConfig = obj as BaseConfiguration;
            // String.Copy throws on null, so both string fields of the other object must be
            // non-null here.
            if (this.displayName != String.Copy(otherConfig.displayName))
            {
                return false;
            }
            if (this.currentFilePath != String.Copy(otherConfig.currentFilePath))
            {
                return false;
            }
            if (this.productCode != otherConfig.productCode)
            {
                return false;
            }
            if (this.hideFromUI != otherConfig.hideFromUI)
            {
                return false;
            }
            if (this.locked != otherConfig.locked)
            {
                return false;
            }
            if (this.cloneable != otherConfig.cloneable)
            {
                return false;
            }

            return true;
        }

    }

    // the global config is the base performance matrix
    public class GlobalConfig : BaseConfiguration
    {
        /// <summary>
        /// GlobalConfig does not override NumProperties, PropertiesToBytes or PropertyFromBytes, so
        /// these eight fields are not part of the byte layout that ToBytes writes; only the six
        /// base properties are stored.
        /// </summary>
        private int xOffset = 0;
        private int yOffset = 0;
        private int zOffset = 0;
        private float laserPowerPercent = 1.00f;
        private float laserPowerCompPercent = 1.00f;
        private float periodPercent = 1.00f;
        private float pulseWidthPercent = 1.00f;
        private float markSpeedPercent = 1.00f;

        /// <summary>
        /// These values are what ConfigType and Version return.
        /// </summary>
        public GlobalConfig()
        {
            this.configType = "PerformanceMatrixData";
            this.configVersion = "1.0";
        }

        public override string ToString()
        {
            return this.DisplayName;
        }

        public float LaserPowerPercent
        {
            get { return this.laserPowerPercent; }
            set { laserPowerPercent = value; }
        }

        public float LaserPowerCompPercent
        {
            get { return this.laserPowerCompPercent; }
            set { laserPowerCompPercent = value; }
        }

        public float PeriodPercent
        {
            get { return this.periodPercent; }
            set { periodPercent = value; }

        }


        public float PulseWidthPercent
        {
            get { return this.pulseWidthPercent; }
            set { pulseWidthPercent = value; }

        }

        public float MarkSpeedPercent
        {
            get { return this.markSpeedPercent; }
            set { markSpeedPercent = value; }
        }

        public int XOffset
        {
            get { return this.xOffset; }
            set { this.xOffset = value; }
        }

        public int YOffset
        {
            get { return this.yOffset; }
            set { this.yOffset = value; }
        }

        public int ZOffset
        {
            get { return this.zOffset; }
            set { this.zOffset = value; }
        }

        public override void Copy(BaseConfiguration obj)
        {

        }

    }
    /// <summary>
    /// This class encapulates a collection of MarkParameters objects
    /// </summary>
    public sealed class MarkParametersCollection : CollectionBase, ICustomTypeDescriptor
    {
        private LECBase parentObject;

        /// <summary>
        /// The parent is kept only to be reported by ParentObject and passed on by Clone.
        /// </summary>
        public MarkParametersCollection(LECBase parentObject)
        {
            this.parentObject = parentObject;
        }

        /// <summary>
        /// Copies the first range items by reference. Nothing is copied if coll is null or if range
        /// is greater than Count. No parent object is set.
        /// </summary>
        public MarkParametersCollection(ref MarkParametersCollection coll, int range)
        {
            if (coll == null || (range > coll.Count))
            {
                return;
            }
            for (int i = 0; i < range; i++)
            {
                Add(coll[i]);
            }
        }

        [Browsable(false)]
        public LECBase ParentObject
        {
            get { return parentObject; }
        }

        /// <summary>
        /// An empty collection gives false and two or more entries give true. A single entry gives
        /// true unless its ScreenColor equals Color.Black. Color's == also compares whether the
        /// color is a named one, so an entry created with Color.FromArgb(0, 0, 0) is not treated as
        /// black.
        /// </summary>
        [Browsable(false)]
        public bool CanUsePens
        {
            get
            {
                if (this.Count == 0)
                {
                    return false;
                }
                if (this.Count > 1)
                {
                    return true;
                }
                if (this[0].ScreenColor == Color.Black)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Appends eight MarkParameters, each constructed from an empty string, after any entries
        /// already present, so two calls add sixteen.
        /// </summary>
        public LECResponse FromFile(String fileName)
        {
            for (int ii = 0; ii < 8; ii++)
            {
                this.Add(new MarkParameters(String.Empty));
            }
            return LECResponse.lecrOK;
        }

        public LECResponse ToFile(String fileName)
        {
            return LECResponse.lecrNotImplemented;
        }

        public MarkParameters this[int index]
        {
            // The cast assumes every element is a MarkParameters; an index outside 0..Count-1
            // throws from the underlying list.
            get { return (MarkParameters)this.List[index]; }
        }

        public void Add(MarkParameters profile)
        {
            // Going through List makes CollectionBase call OnInsertComplete for the new item.
            List.Add(profile);
        }

        public void Add(MarkParameters obj, int index)
        {
            // The index may range from 0 to Count, where Count appends at the end.
            List.Insert(index, obj);
        }

        public void Remove(MarkParameters obj)
        {
            List.Remove(obj);
        }

        public int IndexOf(MarkParameters obj)
        {
            // Returns -1 when the item is not in the list.
            return List.IndexOf(obj);
        }

        /// <summary>
        /// Each element is cloned through its own Clone, and the copy shares the same parent
        /// reference. Each insert also runs OnInsertComplete on the copy.
        /// </summary>
        public MarkParametersCollection Clone()
        {
            MarkParametersCollection paramsColl = new MarkParametersCollection(ParentObject);
            foreach (MarkParameters params1 in this.List)
            {
                paramsColl.Add(params1.Clone());
            }
            return paramsColl;
        }

        public MarkParameters GetMarkParametersByWinLasePen(int penNum)
        {
            // Color.Black is passed as the second argument to the pen lookup. The first element
            // whose ScreenColor matches wins, and null means no match.
            Color color = objutils.GetPenColor(penNum, Color.Black);
            foreach (MarkParameters markParams in this.List)
            {
                if (markParams.ScreenColor == color)
                {
                    return markParams;
                }
            }

            return null;
        }

        public MarkParameters GetMarkParametersByScreenColor(Color penColor)
        {
            foreach (MarkParameters markParams in this.List)
            {
                if (markParams.ScreenColor == penColor)
                {
                    return markParams;
                }
            }
            return null;
        }

        //*********************************************
        // ICustomTypeDescriptor Implementation
        //*********************************************

        public PropertyDescriptorCollection GetProperties()
        {
	        // Builds one descriptor per element from the collection and that element's index, so
	        // the descriptors follow the current order of the list.
	        PropertyDescriptorCollection collPropDescriptors = new PropertyDescriptorCollection(null);
            for (int ii = 0; ii < this.List.Count; ii++)
            {
                GlobalizedMarkParametersCollectionPropertyDescriptor propDescriptor = new GlobalizedMarkParametersCollectionPropertyDescriptor(this, ii);
                collPropDescriptors.Add(propDescriptor);
            }
            return collPropDescriptors;
        }

        // ensure the browseable attributes of an inserted profile are correct
        protected override void OnInsertComplete(int index, Object value)
        {
            // Runs after every Add or Insert made through List, so every inserted MarkParameters
            // gets its Browsable attributes set; other values are passed on untouched.
            if (value is MarkParameters)
            {
                MarkParameters param = value as MarkParameters;
                param.ManageBrowsableProps(new LECPropertyEventArgs(new object[] { param }, null,String.Empty));

            }
            base.OnInsertComplete(index, value);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            // Passing true makes TypeDescriptor use the default type information instead of
            // calling back into this ICustomTypeDescriptor implementation, which would recurse.
            // The delegating methods below do the same.
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        public Object GetPropertyOwner(PropertyDescriptor pd)
        {
            // Descriptors are handed the collection itself as the component they act on.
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

        public Object GetEditor(Type editorBaseType)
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

        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        /// <summary>
        /// The attribute filter is not applied; every element descriptor is returned.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return GetProperties();
        }
    }
}
