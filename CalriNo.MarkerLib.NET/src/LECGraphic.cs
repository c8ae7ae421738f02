/*
 * Adds image settings to a mark: a source file name, where the next image comes from,
 * justification, a merge file name and width and height limits. The six values are counted in
 * NumProperties, written by PropertiesToBytes and read back by PropertyFromBytes, each keyed by a
 * name from LECCommonPropNames, so those three overrides must stay in step. ManageBrowsableProps
 * shows or hides them in the property grid according to product code, NextImageSource and whether
 * the object is the default. CopyAsDefault carries over only the layout values.
 */
using System;
using System.ComponentModel;

using props = CalriNo.LECCommonLib.LECCommonPropNames;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using System.Text;
using System.Drawing.Text;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
    public class LECGraphic : LECMark
    {
        /// <summary>
        /// Protected, so instances come only through derived types; the owning job is passed to
        /// LECMark unchanged.
        /// </summary>
        protected LECGraphic(LECJob owner) : base(owner)
        {
        }

        #region PROPERTY
        //Filename
        protected string sourceFileName = "";
        /// <summary>
        /// ReadOnly(true) only stops editing in the property grid; code such as PropertyFromBytes
        /// still assigns the value through the setter.
        /// </summary>
        [Description("3407")]
        [ReadOnly(true)]
        [MergableProperty(false)]
        [DisplayName("3407")]
        [System.ComponentModel.Browsable(true)]
        public virtual string SourceFileName
        {
            get { return sourceFileName; }
            set { sourceFileName = value; }
        }


        private ImageSource nextImageSource;
        [TypeConverter(typeof (ImageSourceConverter))]
        [Description("754")]
        [DisplayName("754")]
        [System.ComponentModel.Browsable(true)]
        [ReadOnly(true)]
        [LocalizedStrings.GlobalizedCategory("CAT3,3406")]
        public ImageSource NextImageSource
        {
            get { return nextImageSource; }
            set { nextImageSource = value; }
        }

        private Justification imageJustify = Justification.TOP;
        [TypeConverter(typeof (GraphicJustifyConverter))]
        [Description("3203")]
        [DisplayName("3203")]
        [System.ComponentModel.Browsable(true)]
        [ReadOnly(true)]
        [LocalizedStrings.GlobalizedCategory("CAT3,3406")]
        public Justification ImageJustify
        {
            get { return imageJustify; }
            set { imageJustify = value; }
        }

        string mergeFileName = "";
        [Description("702")]
        [DisplayName("702")]
        [System.ComponentModel.Browsable(true)]
        [LocalizedStrings.GlobalizedCategory("CAT3,3406")]
        [ReadOnly(false)]
        public string MergeFileName
        {
            get { return mergeFileName; }
            set { mergeFileName = value; }
        }

        /// <summary>
        /// Starts at 65535, the top of the range the setter accepts, so a new object begins with
        /// the largest permitted limit.
        /// </summary>
        int widthConstraint = 65535;
        [TypeConverter(typeof (IntDimensionConverter))]
        [DisplayName("3204")]
        [Description("3204")]
        [System.ComponentModel.Browsable(true)]
        [LocalizedStrings.GlobalizedCategory("CAT3,3406")]
        [ReadOnly(false)]
        public int WidthConstraint
        {
            get { return widthConstraint; }
            set
            {
                // Out-of-range values are dropped without error and the previous value stays.
                // Setting 0 or 70000 on a new object leaves 65535. Loading from bytes goes through
                // this setter too, so a stored out-of-range number is ignored the same way.
                if (value < 1 || value > 65535)
                    return;
                widthConstraint = value;
            }
        }

        int heightConstraint = 65535;
        [TypeConverter(typeof (IntDimensionConverter))]
        [DisplayName("3205")]
        [Description("3205")]
        [System.ComponentModel.Browsable(true)]
        [LocalizedStrings.GlobalizedCategory("CAT3,3406")]
        [ReadOnly(false)]
        public int HeightConstraint
        {
            get { return heightConstraint; }
            set
            {
                if (value < 1 || value > 65535)
                    return;
                heightConstraint = value;
            }
        }
        #endregion // PROPERTIES

        #region PROPERTY OVERRIDE
        protected override int NumProperties(int ACount)
        {
            // One increment per value written in PropertiesToBytes, before the base class adds its
            // own count; adding a property means changing both places.
            ACount ++;//SourceFileName
            ACount ++;//NextImageSource
            ACount ++;//ImageJustify
            ACount ++;//MergeFileName
            ACount ++;//WidthConstraint
            ACount ++;//HeightConstraint
            return base.NumProperties(ACount);
        }

        protected override LECResponse PropertyFromBytes(ref byte[] byteArray, ref LECPropertyHeader propRecord)
        {
            if(propRecord.propertyName.Equals(props.SOURCEFILENAME))
            {
                // UnicodeEncoding reads UTF-16 little-endian, and size is a byte count. A
                // five-character name such as "a.bmp" occupies 10 bytes.
                SourceFileName = new UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);

                return LECResponse.OK;
            }
            else if(propRecord.propertyName.Equals(props.NEXTIMAGESOURCE))
            {
                // Reads four bytes at dataOffset as an int and casts it to the enum. The cast does
                // no range check, so an unknown number is kept as it is.
                NextImageSource = (ImageSource)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.OK;
            }
            else if(propRecord.propertyName.Equals(props.IMAGEJUSTIFY))
            {
                ImageJustify = (Justification)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.OK;
            }
            else if(propRecord.propertyName.Equals(props.MERGEFILENAME))
            {
                MergeFileName = new UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse.OK;
            }
            else if(propRecord.propertyName.Equals(props.WIDTHCONSTRAINT))
            {
                // Assigned through the property rather than the field, so the 1 to 65535 rule in
                // the setter also applies to loaded data.
                WidthConstraint = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.OK;
            }
            else if(propRecord.propertyName.Equals(props.HEIGHTCONSTRAINT))
            {
                HeightConstraint = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.OK;
            }

            // Names not matched above fall through to LECMark, which handles the inherited
            // properties.
            return base.PropertyFromBytes(ref byteArray, ref propRecord);
        }

        protected override int PropertiesToBytes(ref byte[] byteArray, ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
        {
            byte[] tbArray = null;

            // Each value is encoded to bytes and handed to objutils with the same ref arguments,
            // which then go on to the base. Every call therefore works from the positions and
            // count left by the one before.
            tbArray = new UnicodeEncoding().GetBytes(SourceFileName);
            objutils.GetPropertyHeaders(ref byteArray, "", props.SOURCEFILENAME, ref tbArray, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            // Enums are written as four-byte ints, mirroring the ToInt32 reads in
            // PropertyFromBytes.
            tbArray = BitConverter.GetBytes((int) NextImageSource);
            objutils.GetPropertyHeaders(ref byteArray, "", props.NEXTIMAGESOURCE, ref tbArray, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tbArray = BitConverter.GetBytes((int) ImageJustify);
            objutils.GetPropertyHeaders(ref byteArray, "", props.IMAGEJUSTIFY, ref tbArray, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tbArray = new UnicodeEncoding().GetBytes(MergeFileName);
            objutils.GetPropertyHeaders(ref byteArray, "", props.MERGEFILENAME, ref tbArray, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tbArray = BitConverter.GetBytes(WidthConstraint);
            objutils.GetPropertyHeaders(ref byteArray, "", props.WIDTHCONSTRAINT, ref tbArray, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tbArray = BitConverter.GetBytes(HeightConstraint);
            objutils.GetPropertyHeaders(ref byteArray, "", props.HEIGHTCONSTRAINT, ref tbArray, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            return base.PropertiesToBytes(ref byteArray, ref jumpTableStart, ref propertiesStart, ref numProperties);
        }

        //handles the visibility of object properties
        public override void ManageBrowsableProps(LECPropertyEventArgs e)
        {
            // NextImageSource stays visible unless the product code is one of those listed below.
            bool nextimgsrcbrowsable = true;

            switch(LECLibrary.ProductCode)
            {
                case WinLaseProductCode.MarkLight:
                case WinLaseProductCode.Standalone_glalo_F_G_Angled_Engraver:
                case WinLaseProductCode.Standalone_glalo_F_G_Normal_Engraver:
                case WinLaseProductCode.Standalone_glalo_F_G_Perfectionist_Engraver:
                case WinLaseProductCode.Standalone_Mark3DP_Angled_Engraver:
                case WinLaseProductCode.Standalone_Mark3DP_Normal_Engraver:
                case WinLaseProductCode.Standalone_Mark3DP_Perfectionist_Engraver:
                case WinLaseProductCode.Standalone_Mark3DP_G_Engraver:
                    nextimgsrcbrowsable = false;
                    break;
            
            }
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable(props.NEXTIMAGESOURCE, nextimgsrcbrowsable, ref instanceProperties);
            // When the next image comes from ImageSource.EXTERNAL, justification, merge file and
            // both size limits are hidden; for any other source they are shown.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable(props.IMAGEJUSTIFY, NextImageSource != ImageSource.EXTERNAL, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable(props.MERGEFILENAME, NextImageSource != ImageSource.EXTERNAL, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable(props.WIDTHCONSTRAINT, NextImageSource != ImageSource.EXTERNAL, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable(props.HEIGHTCONSTRAINT, NextImageSource != ImageSource.EXTERNAL, ref instanceProperties);

            // Runs after the settings above, so for the default object these three stay hidden
            // even where the earlier lines made them browsable. The justification and size limits
            // remain governed by the EXTERNAL rule, and they are exactly what CopyAsDefault
            // transfers.
            if(IsDefault)
            {
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable(props.SOURCEFILENAME, false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable(props.NEXTIMAGESOURCE, false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable(props.MERGEFILENAME, false, ref instanceProperties);
            }

            base.ManageBrowsableProps(e);
        }

        public override void CopyAsDefault(LECBase obj)
        {
            LECGraphic from = obj as LECGraphic;
            // Returning here also skips base.CopyAsDefault, so nothing at all is copied from an
            // object of another type.
            if(from == null) return; // don't copy stuff of no valid objecttype is pasted

            // File names and the image source are left untouched. The values go through the
            // setters, so the range checks apply again.
            ImageJustify = from.ImageJustify;
            WidthConstraint = from.WidthConstraint;
            HeightConstraint = from.HeightConstraint;
            base.CopyAsDefault(obj);
        }
        #endregion // Override
    }
}
