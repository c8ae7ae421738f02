using System;
using System.ComponentModel;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
#pragma warning disable 1591
    /// <summary>
    /// Represents the three dimensions that define a font's geometry. Instances of
    /// this class can be accessed through the CharacterHeights property of the TextStyle class.
    /// </summary>
    /// <remarks>For an illustration of these dimensions, see 
    /// <see href="http://www.typo.com/fontbasics.html">http://www.typo.com/fontbasics.html</see>.
    /// </remarks>
    [TypeConverterAttribute(typeof(CharacterHeightConverter))]
    public sealed class CharacterHeight : GlobalizedObject
    {
        // The point at which the line occurs in the text
        private float pointSize;
        // The maxiumum height of lower case characters like 'l' (ell) and 'k', excluding the cap height
        // as depicted by the Canvas_Text_Font_Diagram image file.
        private float ascenderHeight;
        // The maximum depth of lower case characters like "p" below the baseline as depicted by
        // the Canvas_Text_Font_Diagram image file.
        private float descenderHeight;

        /// <summary>
        /// The internal constructor stores its arguments directly and skips the range checks in the
        /// property setters.
        /// </summary>
        internal CharacterHeight(float pointSize, float ascenderHeight, float descenderHeight)
        {
            this.pointSize = pointSize;
            this.ascenderHeight = ascenderHeight;
            this.descenderHeight = descenderHeight;
        }

        /// <summary>
        /// Initializes a new instance of the CharacterHeight class.
        /// </summary>
        /// <param name="source">A CharacterHeight instance to copy.</param>
        public CharacterHeight(CharacterHeight source)
        {
            this.pointSize = source.pointSize;
            this.ascenderHeight = source.ascenderHeight;
            this.descenderHeight = source.descenderHeight;
        }

        /// <summary>
        /// Checks to determine if the parameter object contains the same values 
        /// as the current CharacterHeight instance.
        /// </summary>
        /// <param name="obj">The object to compare.</param>
        /// <returns>true if equivalent values are found; otherwise, false.</returns>
        /// <remarks>The objects are only compared by their ascender height, 
        /// descender height, and point size properties.</remarks>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            CharacterHeight ch = obj as CharacterHeight;

            if ((object)ch == null)
            {
                return false;
            }

            // Equality compares the three float values exactly, with no tolerance.
            return ((ch.AscenderHeight == this.AscenderHeight) &&
                    (ch.PointSize == this.PointSize) && 
                    (ch.DescenderHeight == this.DescenderHeight));
        }

        /// <summary>
        /// This method overrides the Object.GetHashCode method.
        /// </summary>        
        /// <remarks>The implementation of the method returns the ascender height multiplied by 10.</remarks>
        public override int GetHashCode()
        {
            // All instances that compare equal share an ascender height, so they also share this
            // hash. Values that differ only below 0.1 share a bucket, for example 2.31 and 2.35
            // both give 23.
            return (int)(this.AscenderHeight * 10);
        }

        /// <summary>
        /// The point size represents the distance between baselines of adjacent lines of text.
        /// </summary>
        /// <value>The distance expressed in pixels, inches, or millimeters.</value>
        [MergableProperty(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(PointSizeConverter))]        
        [DisplayName("4117")]
        [Description("4117")]        
        [GlobalizedCategory("4116")]
        public float PointSize
        {
            set
            {
                // Assignments of 100 or less are silently ignored and the previous point size is
                // kept.
                if (value <= 100) return;                
                this.pointSize = value;
            }
            get
            {
                return this.pointSize;
            }
        }

        /// <summary>
        /// The ascender height is the maximum height of lower case characters like 'l' (ell) and 'k',
        /// excluding the cap height.
        /// </summary>
        /// <value>The height expressed in pixels, inches, or millimeters.</value>
        [MergableProperty(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(FloatDimensionConverter))]
        [DisplayName("1617")]
        [Description("1617")]
        [GlobalizedCategory("4116")]
        public float AscenderHeight
        {
            set
            {
                // Zero or negative assignments are silently ignored and the old value stays.
                if (value <= 0.0f) return;
                this.ascenderHeight = value;
            }
            get
            {                
                return this.ascenderHeight;
            }
        }

        /// <summary>
        /// The descender height is the maximum depth of lower case characters such as "p"
        /// below the baseline.
        /// </summary>
        /// <value>The height expressed in pixels, inches, or millimeters.</value>
        [MergableProperty(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(FloatDimensionConverter))]
        [DisplayName("1618")]
        [Description("1618")]
        [GlobalizedCategory("CAT2,4116")]
        public float DescenderHeight
        {
            set
            {
                // Zero or negative assignments are silently ignored and the old value stays.
                if (value <= 0.0f) return;
                this.descenderHeight = value;
            }
            get
            {
                return this.descenderHeight;
            }
        }

        /// <summary>
        /// Copies the fields in place, bypassing the setter checks, so source values outside the
        /// setter ranges are carried over unchanged.
        /// </summary>
        internal void Copy(CharacterHeight source)
        {
            this.pointSize = source.pointSize;
            this.ascenderHeight = source.ascenderHeight;
            this.descenderHeight = source.descenderHeight;
        }
    }
#pragma warning restore 1591
}
