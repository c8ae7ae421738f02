namespace CalriNo.MarkerLib.NET
{
    using System.ComponentModel;
    using WW.Cad.Drawing;
    using Classes;
    using CalriNo.LocalizedStrings;
    using CalriNo.MarkerLib.NET.Printing_Types;
    /// <summary>
    /// Represents common properties found in a typical character
    /// </summary>
    [TypeConverter(typeof(CharacterHeightConverter))]
    public sealed class CharacterHeight : CalriNo.LocalizedStrings.GlobalizedObject
    {
        #region Class Implementation...
        /// <summary>
        /// Equals and the copy helpers compare and copy these fields directly, so a new field must
        /// be added to Equals, GetHashCode's inputs if needed, both copy paths and the
        /// constructors.
        /// </summary>
        float pointSize, ascenderHeight, descenderHeight;
        
        internal CharacterHeight(float pointSize, float ascenderHeight, float descenderHeight)
        {
            this.pointSize = pointSize;            
            this.ascenderHeight = ascenderHeight;
            this.descenderHeight = descenderHeight;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="source"></param>
        public CharacterHeight(CharacterHeight source)
        {
            this.pointSize = source.pointSize;
            this.ascenderHeight = source.ascenderHeight;
            this.descenderHeight = source.descenderHeight;
        }

        /// <summary>
        /// Checks to see if the point size, ascender height and descender height properties of
        /// both character heights are equal otherwise returns false.
        /// </summary>
        /// <param name="obj">The object to test against</param>
        /// <returns>True if the properties all match otherwise this method returns false</returns>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;

            CharacterHeight dataObj = obj as CharacterHeight;
            if (dataObj == null) return false;

            // This uses exact float equality. Heights that differ only by rounding count as
            // different.
            return (dataObj.AscenderHeight == this.AscenderHeight && dataObj.PointSize == this.PointSize && dataObj.DescenderHeight == this.DescenderHeight);
        }

        /// <summary>
        /// Required for completeness.
        /// </summary>
        /// <returns>A value derived from the ascender height</returns>
        public override int GetHashCode()
        {
            // Only the ascender height feeds the hash, so values that are equal under Equals
            // always hash alike. For example, an ascender of 1.25 gives 12, and so does 1.29.
            return ((int)(this.AscenderHeight * 10));
        }
        #endregion

        #region Component Designer Supported Properties...
        /// <summary>
        /// Point size of the character
        /// </summary>
        [GlobalizedCategoryAttribute("4116")]
        [DisplayName("4117")]
        [Description("4117")]
        [TypeConverter(typeof(PointSizeConverter))]
        [Browsable(true)]
        [ReadOnly(false)]
        [MergableProperty(true)]
        public float PointSize
        {
            get { return pointSize; }
            // Values of 100 or less are dropped silently and the old point size stays. For
            // example, setting 100 leaves it unchanged, while 100.5 is stored.
            set { if (value > 100) pointSize = value; }
        }

        /// <summary>
        /// Height of a character with ascender.
        /// </summary>
        [GlobalizedCategoryAttribute("4116")]
        [DisplayName("1617")]
        [Description("1617")]
        [TypeConverter(typeof(FloatDimensionConverter))]
        [Browsable(true)]
        [ReadOnly(false)]
        [MergableProperty(true)]
        public float AscenderHeight
        {
            get { return ascenderHeight; }
            // Zero and negative values are ignored with no error, so the ascender height stays
            // positive once it has been set.
            set { if (value > 0.000f) ascenderHeight = value; }
        }

        /// <summary>
        /// Height of a character with descender.
        /// </summary>
        [GlobalizedCategoryAttribute("CAT2,4116")]
        [DisplayName("1618")]
        [Description("1618")]
        [TypeConverter(typeof(FloatDimensionConverter))]
        [Browsable(true)]
        [ReadOnly(false)]
        [MergableProperty(true)]
        public float DescenderHeight
        {
            get { return descenderHeight; }
            // The same rule applies as for the ascender: only values strictly above zero are
            // stored.
            set { if (value > 0.000f) descenderHeight = value; }
        }
        #endregion

        #region Helper Methods...
        /// <summary>
        /// This matches the copy constructor but fills an existing instance, so holders of the
        /// reference see the new values. It skips the property setters, so values below their
        /// limits are copied as they are.
        /// </summary>
        internal void Copy(CharacterHeight source)
        {
            this.pointSize = source.pointSize;
            this.ascenderHeight = source.ascenderHeight;
            this.descenderHeight = source.descenderHeight;
        }
        #endregion
    }
}
