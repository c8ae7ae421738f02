/*
 * Adds image settings to a mark: a source file name, where the next image comes from, its
 * justification, a merge file name, and width and height limits. NumProperties, PropertiesToBytes
 * and PropertyFromBytes form the binary round trip. Each handles these six properties and then
 * hands off to the base class for inherited ones. ManageBrowsableProps hides settings based on
 * product code, image source and whether the mark is a default. CopyAsDefault carries the layout
 * values over from another graphic.
 */
using System;
using System.Text;
using System.ComponentModel;
using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;
using CalriNo.LECCommonLib;
using CalriNo.LECResources;
using CalriNo.LECUtilities;

namespace CalriNo.MarkerLib.NET
{
    //
    //Class: LECGraphic
    //
    public class LECGraphic : LECMark
    {
        private ImageSource nextImageSource;
        private Justification imageJustify = Justification.TopLeftCorner;
        private string mergeFileName = "";
        /// <summary>
        /// Both limits start at 65535, the upper bound their setters accept.
        /// </summary>
        private int widthConstraint = 65535; // max width for file marks
        private int heightConstraint = 65535;
        protected string sourceFileName = "";

        protected LECGraphic(LECJob owner)
            : base(owner)
        {
        }

        //
        //Group: Properties
        //
        #region Properties

        [Browsable(true), ReadOnly(true), MergableProperty(false), DisplayName("3407"), Description("3407")]
        public virtual string SourceFileName
        {
            get { return sourceFileName; }
            set { sourceFileName = value; }
        }

        //
        //Property: NextImageSource
        //

        [Description("754"), Browsable(true), ReadOnly(true), GlobalizedCategory("CAT3,3406"), DisplayName("754"), TypeConverter(typeof(ImageSourceConverter))]
        public ImageSource NextImageSource
        {
            get { return nextImageSource; }
            set { nextImageSource = value; }
        }

        // 
        // Property: ImageJustify
        // 

        [DisplayName("3203"), Browsable(true), TypeConverter(typeof(GraphicJustifyConverter)), GlobalizedCategory("CAT3,3406"), Description("3203"), ReadOnly(true)]
        public Justification ImageJustify
        {
            get { return imageJustify; }
            set { imageJustify = value; }
        }

        [GlobalizedCategory("CAT3,3406"), ReadOnly(false), DisplayName("702"), Description("702"), Browsable(true)]
        public string MergeFileName
        {
            get { return mergeFileName; }
            set { mergeFileName = value; }
        }

        [Browsable(true), ReadOnly(false), GlobalizedCategory("CAT3,3406"), TypeConverter(typeof(IntDimensionConverter)), DisplayName("3204"), Description("3204")]
        public int WidthConstraint
        {
            get { return widthConstraint; }
            // Values outside 1–65535 are dropped silently and the old value is kept; for example,
            // setting 0 leaves 65535 in place. Values read in PropertyFromBytes go through this
            // setter too.
            set { if ((value < 1) || (value>65535)) return; widthConstraint = value; }
        }

        [Description("3205"), ReadOnly(false), GlobalizedCategory("CAT3,3406"), TypeConverter(typeof(IntDimensionConverter)), DisplayName("3205"), Browsable(true)]
        public int HeightConstraint
        {
            get { return heightConstraint; }
            set { if ((value < 1) || (value > 65535)) return; heightConstraint = value; }
        }
        #endregion
        
        protected override int NumProperties(int ACount)
        {
            // One increment per property written in PropertiesToBytes. Adding a property needs a
            // count here, a write there and a read in PropertyFromBytes.
            ACount++; // sourceFileName
            ACount++; // nextImageSource
            ACount++; // imageJustify
            ACount++; // mergeFileName
            ACount++; //widthConstraint
            ACount++; //heightConstraint

            return base.NumProperties(ACount);
        }

        protected override LECResponse PropertyFromBytes(ref byte[] byteArray, ref LECPropertyHeader propRecord)
        {
            // Matches on the exact property name. Strings are decoded as UTF-16 from size bytes
            // starting at dataOffset.
            if (propRecord.propertyName.Equals("SourceFileName"))
            {
                this.SourceFileName = new UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse.NoErr;
            }
            if (propRecord.propertyName.Equals("NextImageSource"))
            {
                // Enums are read as a 4-byte int at dataOffset, in machine byte order, and cast
                // without a range check.
                this.NextImageSource = (ImageSource)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.NoErr;
            }
            if (propRecord.propertyName.Equals("ImageJustify"))
            {
                this.ImageJustify = (CalriNo.LECDefinitions.Justification)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.NoErr;
            }
            if (propRecord.propertyName.Equals("MergeFileName"))
            {
                this.MergeFileName = new UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse.NoErr;
            }
            if (propRecord.propertyName.Equals("WidthConstraint"))
            {
                this.WidthConstraint = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.NoErr;
            }
            if (propRecord.propertyName.Equals("HeightConstraint"))
            {
                this.HeightConstraint = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.NoErr;
            }

            // Names not handled above go to the base class.
            return base.PropertyFromBytes(ref byteArray, ref propRecord);
        }

        protected override int PropertiesToBytes(ref byte[] byteArray, ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
        {
            byte[] propBytes = null;

            //Serialize Strings
            propBytes = new UnicodeEncoding().GetBytes(this.SourceFileName);
            // The ref cursors and count are shared across these calls and then passed to the base
            // class, so its properties follow these six in the buffer.
            objutils.GetPropertyHeaders(ref byteArray, "", "SourceFileName", ref propBytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            //Serialize Enumerations
            propBytes = BitConverter.GetBytes((int)this.NextImageSource);
            objutils.GetPropertyHeaders(ref byteArray, "", "NextImageSource", ref propBytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            // Written as its 4-byte int value, which PropertyFromBytes reads back with ToInt32.
            propBytes = BitConverter.GetBytes((int)this.ImageJustify);
            objutils.GetPropertyHeaders(ref byteArray, "", "ImageJustify", ref propBytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            //Serialize Unicode Strings
            propBytes = new UnicodeEncoding().GetBytes(this.MergeFileName);
            objutils.GetPropertyHeaders(ref byteArray, "", "MergeFileName", ref propBytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            //Serialize Ints
            propBytes = BitConverter.GetBytes(this.WidthConstraint);
            objutils.GetPropertyHeaders(ref byteArray, "", "WidthConstraint", ref propBytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            //Serialize Ints
            propBytes = BitConverter.GetBytes(this.HeightConstraint);
            objutils.GetPropertyHeaders(ref byteArray, "", "HeightConstraint", ref propBytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            return base.PropertiesToBytes(ref byteArray, ref jumpTableStart, ref propertiesStart, ref numProperties);
        }

        public override void ManageBrowsableProps(LECPropertyEventArgs e)
        {
            bool nextImageSourceBrowsable = true;

            // These product codes hide the next-image-source setting; any other code leaves it
            // shown.
            switch (LECLibrary.ProductCode)
            {
                case WinLaseProductCode.Compact:
                case WinLaseProductCode.H1:
                case WinLaseProductCode.MiniCompact:
                case WinLaseProductCode.MiniSys:
                case WinLaseProductCode.Mini:
                case WinLaseProductCode.EasiMark:
                case WinLaseProductCode.EasiMate:
                    nextImageSourceBrowsable = false;
                    break;
            }

            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("NextImageSource", nextImageSourceBrowsable, ref this.instanceProperties);
            // When NextImageSource is FromFile, justification, merge file and both size limits are
            // hidden.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ImageJustify", this.NextImageSource != ImageSource.FromFile, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MergeFileName", this.NextImageSource != ImageSource.FromFile, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WidthConstraint", this.NextImageSource != ImageSource.FromFile, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("HeightConstraint", this.NextImageSource != ImageSource.FromFile, ref this.instanceProperties);

            // A default mark hides its file names and image source even if earlier lines made them
            // visible, so this block must stay after those lines.
            if (this.IsDefault)
            {
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SourceFileName", false, ref this.instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("NextImageSource", false, ref this.instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MergeFileName", false, ref this.instanceProperties);
            }

            // The base class runs last, after these flags are set.
            base.ManageBrowsableProps(e);

        }

        /// <summary>
        /// Copies only justification and the two size limits; file names and image source stay
        /// specific to each mark. A non-graphic argument returns early, so the base copy is skipped
        /// too.
        /// </summary>
        public override void CopyAsDefault(LECBase obj)
        {
            LECGraphic graphic = obj as LECGraphic;
            if (graphic == null)
                return;

            this.ImageJustify   = graphic.ImageJustify;
            
            this.WidthConstraint = graphic.WidthConstraint;
            this.HeightConstraint = graphic.HeightConstraint;

            base.CopyAsDefault(obj);
        }
    }
}
