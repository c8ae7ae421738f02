using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Security;
using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;
using CalriNo.LECCommonLib;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    ///  This class is the Alignment Marker Element. It is derived from the LECBase class
    /// </summary>
    [DefaultProperty("ObjectName")]
    public sealed class LECAlignment : LECBase
    {
        // Variable Definitions
        string fileName = "";
        int    memBufferIndex;
        CalriNo.LECDefinitions.AlignmentMode alignMode;
        int    xOffset;
        int    yOffset;
        int    zOffset;
        double angleRotation;
        int    xAngleCenter;
        int    yAngleCenter;

        /// <summary>
        /// Create a new instance of the alignment marker
        /// </summary>
		/// <param name="owner">Marker Job instance that owns this element</param>
        public LECAlignment(LECJob owner)
            : base(owner)
        {
        }

        public override string GetTypeName()
        {
            // The display name comes from the localized string table, so it follows the current
            // language.
            return CalriNo.LocalizedStrings.LocStr.GetLocStr(3183);
        }

        [Browsable(false)]
        public override string ImageKey
        {
            // Key of the image shown for this element type; it is hidden from the property grid.
            get{return @"alignmentimage";}
        }
		/// <summary>
        /// Set/Get the name of the Alignment object 
        /// </summary>
        /// <remarks> The Name is the reference key when the alignment object is added to a Job 
        /// It can be used as the reference key to get the element from the job instead of using
        /// the element index
        /// </remarks>
        [GlobalizedCategory("CAT1,2371")]
        public override String ObjectName
        {
            get { return objName; }
            set { objName = value; }
        }

        /// <summary>
        /// Set/Get the name of the Alignment Image to Scan
        /// </summary>
        /// <remarks>This should be a valid PCX Image Filename</remarks>
        [DisplayName("2374")]
        [Browsable(true)]
        [ReadOnly(false)]
        [Description("2374")]
        [GlobalizedCategory("CAT1,2371")]
        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }
        /// <summary>
        /// Set/Get the Memory Buffer Location to store the Scanned alignment Image
        /// </summary>
        /// <remarks>This must correspond to a buffer location PC_Buffer0 thru PC_Buffer9 in a valid job buffer locations</remarks>
        [DisplayName("1626")]
        [GlobalizedCategory("CAT1,2371")]
        [Browsable(true)]
        [ReadOnly(false)]
        [Description("1626")]
        public int MemBufferIndex
        {
            get { return memBufferIndex; }
            set
            {
                // Values outside 0 to 9 are ignored without an error, so the setter never stores
                // an index outside ten slots; 0 is also the value of a new element.
                if ((value < 0) || (value > 9))
                {
                    return;
                }
                memBufferIndex = value;
            }
        }

        /// <summary>
        /// Set/Get the Alignment Mode to be used with this target,
        /// </summary>
		/// <remarks>Supported modes are: ALIGNMENT_SUB_PIXEL, ALIGNMENT_SHIFT_BY_X_AND_Y, 
		/// ALIGNMENT_IDENTIFY_ONLY, ALIGNMENT_CALCULATE_ROTATE and ALIGNMENT_CALCULATE_ALL</remarks>
        [DisplayName("682")]
        [GlobalizedCategory("CAT1,2371")]
        [Description("682")]
        [Browsable(true)]
        [ReadOnly(false)]
        public AlignmentMode AlignMode
        {
            get { return alignMode; }
            set { alignMode = value; }
        }

        /// <summary>
        /// The numeric DisplayName, Description and category values are string-table ids resolved
        /// for the property grid; IntDimensionConverter handles how the value is shown and entered.
        /// </summary>
        [Browsable(true)]
        [TypeConverter(typeof(IntDimensionConverter))]
        [Description("1209")]
        [GlobalizedCategory("CAT1,2371")]
        [ReadOnly(false)]
        [DisplayName("1209")]
        public int XOffset
        {
            get { return xOffset; }
            set
            {
                // The accepted range is that of a signed 16-bit integer, -32768 to 32767; any
                // other value leaves the previous offset unchanged with no error.
                if ((value < -32768) || (value > 32767))
                {
                    return;
                }
                xOffset = value; 
            }
        }

        [TypeConverter(typeof(IntDimensionConverter))]
        [DisplayName("1210")]
        [Description("1210")]
        [Browsable(true)]
        [ReadOnly(false)]
        [GlobalizedCategory("CAT1,2371")]
        public int YOffset
        {
            get { return yOffset; }
            set
            {
                if ((value < -32768) || (value > 32767))
                {
                    return;
                }
                yOffset = value; 
            }
        }

        [Description("1431")]
        [DisplayName("1431")]
        [GlobalizedCategory("CAT1,2371")]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(IntDimensionConverter))]
        public int ZOffset
        {
            get { return zOffset; }
            set
            {
                if ((value < -32768) || (value > 32767))
                {
                    return;
                }
                zOffset = value; 
            }
        }

        [DisplayName("2385")]
        [GlobalizedCategory("CAT1,2371")]
        [Description("2385")]
        [Browsable(true)]
        [ReadOnly(false)]
        public double AngleRotation
        {
            get { return angleRotation; }
            set
            {
                // Angles from -360 to 360 inclusive are accepted; anything else, for example 400,
                // is ignored and the old angle kept.
                if ((value < -360) || (value > 360))
                {
                    return;
                }
                angleRotation = value; 
            }
        }

        [TypeConverter(typeof(IntDimensionConverter))]
        [Description("1639")]
        [GlobalizedCategory("CAT1,2371")]
        [Browsable(true)]
        [ReadOnly(false)]
        [DisplayName("1639")]
        public int XAngleCenter
        {
            get { return xAngleCenter; }
            set
            {
                // Same signed 16-bit range as the offsets; rejected values are dropped silently.
                if ((value < -32768) || (value > 32767))
                {
                    return;
                }
                xAngleCenter = value; 
            }
        }


        [TypeConverter(typeof(IntDimensionConverter))]
        [DisplayName("1640")]
        [Description("1640")]
        [Browsable(true)]
        [ReadOnly(false)]
        [GlobalizedCategory("CAT1,2371")]
        public int YAngleCenter
        {
            get { return yAngleCenter; }
            set
            {
                if ((value < -32768) || (value > 32767))
                {
                    return;
                }
                yAngleCenter = value; 
            }
        }

        /// <summary>
        /// Set/Get the notes about the Alignment element
        /// </summary>
        [GlobalizedCategory("CAT1,2371")]
        public override string Notes
        {
            get { return objNotes; }
            set { objNotes = value; }
        }

        protected override int NumProperties(int ACount)
        {
            // One increment per property written by PropertiesToBytes, nine in all; adding or
            // removing a serialized property here must be matched there or the count handed to the
            // base class will be wrong.
            ACount++;
            ACount++;
            ACount++;
            ACount++;
            ACount++;
            ACount++;
            ACount++;
            ACount++;
            ACount++;

            return base.NumProperties(ACount);
        }

        /// <summary>
        /// Convert Raw bytes to binary data
        /// It checks whether the property described by the record belongs to this
        /// element. If it does, it converts the raw bytes to binary data and sets
        /// the property to the new value; otherwise the base class handles it.
        /// </summary>
        /// <param name="byteArray">Hex Byte serial data stream</param>
        /// <param name="propRecord">Property descriptor record</param>
        /// <returns>Function error code</returns>
        protected override CalriNo.LECDefinitions.LECResponse PropertyFromBytes(ref byte[] byteArray, ref CalriNo.LECCommonLib.LECPropertyHeader propRecord)
        {
            if (propRecord.propertyName.Equals("FileName"))
            {
                // The name is read as UTF-16 (UnicodeEncoding, little-endian, no BOM) over exactly
                // propRecord.size bytes, matching GetBytes in PropertiesToBytes; a 10-character
                // name occupies 20 bytes.
                FileName = new System.Text.UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return CalriNo.LECDefinitions.LECResponse.LEC_SUCCESS;
            }
            if (propRecord.propertyName.Equals("MemBufferIndex"))
            {
                // Setters apply range checks, so an out-of-range stored value (for example a
                // buffer index of 12) is silently dropped and the field keeps its current value;
                // the record still reports success.
                MemBufferIndex = System.BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return CalriNo.LECDefinitions.LECResponse.LEC_SUCCESS;
            }
            if (propRecord.propertyName.Equals("AlignMode"))
            {
                AlignMode = (AlignmentMode)System.BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return CalriNo.LECDefinitions.LECResponse.LEC_SUCCESS;
            }
            if (propRecord.propertyName.Equals("XOffset"))
            {
                XOffset = System.BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return CalriNo.LECDefinitions.LECResponse.LEC_SUCCESS;
            }
            if (propRecord.propertyName.Equals("YOffset"))
            {
                YOffset = System.BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return CalriNo.LECDefinitions.LECResponse.LEC_SUCCESS;
            }
            if (propRecord.propertyName.Equals("ZOffset"))
            {
                ZOffset = System.BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return CalriNo.LECDefinitions.LECResponse.LEC_SUCCESS;
            }
            if (propRecord.propertyName.Equals("AngleRotation"))
            {
                AngleRotation = System.BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return CalriNo.LECDefinitions.LECResponse.LEC_SUCCESS;
            }
            if (propRecord.propertyName.Equals("XAngleCenter"))
            {
                XAngleCenter = System.BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return CalriNo.LECDefinitions.LECResponse.LEC_SUCCESS;
            }
            if (propRecord.propertyName.Equals("YAngleCenter"))
            {
                YAngleCenter = System.BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return CalriNo.LECDefinitions.LECResponse.LEC_SUCCESS;
            }

            // Names not handled here fall through to the base class, which owns the common
            // properties such as the object name and notes.
            return base.PropertyFromBytes(ref byteArray, ref propRecord);
        }

        #region Serialization

        /// <summary>
        /// Create the byte array from the properties of the object
        /// </summary>
        /// <param name="byteArray">Output serial stream</param>
        /// <param name="jumpTableStart">start of the jump table offset</param>
        /// <param name="propertiesStart">start of the properties list</param>
        /// <param name="numProperties">Number of properties in this object</param>
        /// <returns>Total stream size</returns>
        protected override int PropertiesToBytes(ref byte[] byteArray, ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
        {
            byte[] byteOut;

            // Each property is written as a named record through the jump table, so the reader
            // matches by name, not by position; the names here must stay identical to the strings
            // tested in PropertyFromBytes.
            byteOut = new System.Text.UnicodeEncoding().GetBytes(FileName);
            objutils.GetPropertyHeaders(ref byteArray, "", "FileName", ref byteOut, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            byteOut = System.BitConverter.GetBytes(MemBufferIndex);
            objutils.GetPropertyHeaders(ref byteArray, "", "MemBufferIndex", ref byteOut, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            // The enum is written as its underlying Int32 value, four bytes, and read back with a
            // plain cast, so renumbering AlignmentMode members changes the meaning of stored jobs.
            byteOut = System.BitConverter.GetBytes((int)AlignMode);
            objutils.GetPropertyHeaders(ref byteArray, "", "AlignMode", ref byteOut, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            byteOut = System.BitConverter.GetBytes(XOffset);
            objutils.GetPropertyHeaders(ref byteArray, "", "XOffset", ref byteOut, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            byteOut = System.BitConverter.GetBytes(YOffset);
            objutils.GetPropertyHeaders(ref byteArray, "", "YOffset", ref byteOut, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            byteOut = System.BitConverter.GetBytes(ZOffset);
            objutils.GetPropertyHeaders(ref byteArray, "", "ZOffset", ref byteOut, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            // AngleRotation is the only eight-byte value; all other numeric properties are
            // four-byte Int32 values.
            byteOut = System.BitConverter.GetBytes(AngleRotation);
            objutils.GetPropertyHeaders(ref byteArray, "", "AngleRotation", ref byteOut, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            byteOut = System.BitConverter.GetBytes(XAngleCenter);
            objutils.GetPropertyHeaders(ref byteArray, "", "XAngleCenter", ref byteOut, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            byteOut = System.BitConverter.GetBytes(YAngleCenter);
            objutils.GetPropertyHeaders(ref byteArray, "", "YAngleCenter", ref byteOut, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            // The base properties are appended after this element's nine records, and the base
            // call returns the total stream size.
            return base.PropertiesToBytes(ref byteArray, ref jumpTableStart, ref propertiesStart, ref numProperties);
        }
		#endregion

        /// <summary>
        /// Manage the Browsable properties of the element
        /// </summary>
        public override void ManageBrowsableProps(LECPropertyEventArgs e)
        {
            // No alignment-specific browsable changes; the base class decides which properties are
            // visible.
            base.ManageBrowsableProps(e);
        }

        /// <summary>
        /// This type id identifies the element as an alignment element to callers that work with
        /// NativeObjID.
        /// </summary>
        internal override void GetType(ref NativeObjID objType)
        {
            objType = NativeObjID.AlignmentElementType;
        }

        public override LECBase ShallowClone(LECJob parentJob)
        {
            // Only a new empty element bound to parentJob is returned; none of this element's
            // settings are carried over.
            return new LECAlignment(parentJob);
        }


        /// <summary>
        /// Create a copy of the marker element and return it
        /// </summary>
        /// <remarks>This is the way to clone a new alignment element using the existing settings as defaults
        /// </remarks>
        /// <returns>LECBase as alignment object</returns>
        public override LECBase CloneAsDefault()
        {
            // The copy belongs to the same parent job as this element and takes its settings
            // through CopyAsDefault.
            LECBase tempTarget = new LECAlignment(this.ParentJob);
            tempTarget.CopyAsDefault(this);
            return tempTarget;
        }

        /// <summary>
        /// Copy an alignment object as the defaults for this object
        /// </summary>
        /// <param name="obj">Object to use to copy as the defaults. This must be an alignment object</param>
        public override void CopyAsDefault(LECBase obj)
        {
            // Any object that is not an LECAlignment, including null, is ignored, and neither
            // these fields nor the base defaults are copied.
            LECAlignment markObj = obj as LECAlignment;
            if (markObj == null)
            {
                return;
            }
            
            // Copying goes through the public setters, so the same range checks apply; values read
            // from another alignment element already passed them.
            FileName = markObj.FileName;
            MemBufferIndex = markObj.MemBufferIndex;
            AlignMode = markObj.AlignMode;
            XOffset = markObj.XOffset;
            YOffset = markObj.YOffset;
            ZOffset = markObj.ZOffset;
            AngleRotation = markObj.AngleRotation;
            XAngleCenter = markObj.XAngleCenter;
            YAngleCenter = markObj.YAngleCenter;

			// The base copy runs last, after the alignment-specific fields.
			base.CopyAsDefault(obj);
        }
    }
}
