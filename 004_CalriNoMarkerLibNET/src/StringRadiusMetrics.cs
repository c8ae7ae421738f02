/*
 * Holds the baseline, ascender and descender radii that describe a string's font metrics, exposed
 * as three categorized, globalized properties for a property grid. The property setters accept
 * only positive values and ignore anything else. The internal constructor, the copy constructor
 * and Copy write the fields directly and skip that check. Equality compares all three radii
 * exactly, while the hash uses only the baseline radius.
 */
using System;
using System.ComponentModel;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
    // class for specifying the all radial metrics that describe a font's characteristics
    [TypeConverter(typeof(StringRadiusMetricsConverter))]
    public sealed class StringRadiusMetrics : GlobalizedObject
    {
        private float ascenderRadius;
        private float baselineRadius;
        private float descenderRadius;

        /// <summary>
        /// Writes the fields directly, so the setters' positive-only rule does not apply and zero
        /// or negative radii are stored as given.
        /// </summary>
        internal StringRadiusMetrics(Single baselineRadius, Single ascenderRadius, Single descenderRadius)
        {
            this.baselineRadius = baselineRadius;
            this.ascenderRadius = ascenderRadius;
            this.descenderRadius = descenderRadius;
        }

        /// <summary>
        /// Reads the source's fields directly, so a null source throws a NullReferenceException.
        /// </summary>
        public StringRadiusMetrics(StringRadiusMetrics source)
        {
            this.baselineRadius = source.baselineRadius;
            this.ascenderRadius = source.ascenderRadius;
            this.descenderRadius = source.descenderRadius;
        }

        /// <summary>
        /// Compares all three radii with exact float equality. Null or any object that is not a
        /// StringRadiusMetrics gives false.
        /// </summary>
        public override bool Equals(Object obj)
        {
            if (obj == null) return false;

            StringRadiusMetrics p = obj as StringRadiusMetrics;
            if (p == null) return false;

            // Return true if the fields match:
            return (p.BaselineRadius == this.BaselineRadius) &&
                   (p.AscenderRadius == this.AscenderRadius) &&
                   (p.DescenderRadius == this.DescenderRadius);
        }

        /// <summary>
        /// Uses only the baseline radius, scaled by 10 and truncated; for example, 12.34 gives 123.
        /// Equal instances share that radius, so they always hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            // Generate a hash so we can easily determine whether
            // two instances of this class are not identical.
            return (int)(this.BaselineRadius * 10);
        }
             
        [GlobalizedCategory("CAT2,4119"),
         Description("1617"),
         ReadOnly(false),
         Browsable(true),
         DisplayName("1617"),
         TypeConverter(typeof(FloatDimensionConverter))]
        public float AscenderRadius
        {
            get
            {
                return this.ascenderRadius;
            }
            // Zero and negative values are dropped silently and the previous radius is kept. The
            // other two radius setters follow the same rule.
            set 
            {
                if (value <= 0)
                {
                    return;
                }
                this.ascenderRadius = value;
            }
        }

        [GlobalizedCategory("CAT2,4119"),
         Description("4173"),
         ReadOnly(false),
         Browsable(true),
         DisplayName("4173"),
         TypeConverter(typeof(FloatDimensionConverter))]
         public float BaselineRadius
         {
             get
             {
                 return this.baselineRadius;
             }
            set
            {
                if (value <= 0)
                {
                    return;
                }
                this.baselineRadius = value;
            }
         }

        [GlobalizedCategory("CAT2,4119"),
         Description("1618"),
         ReadOnly(false),
         Browsable(true),
         DisplayName("1618"),
         TypeConverter(typeof(FloatDimensionConverter))]
        public float DescenderRadius
        {
            get
            {
                return this.descenderRadius;
            }
            set 
            {
                if (value <= 0)
                {
                    return;
                }
                this.descenderRadius = value;
            }
        }

        /// <summary>
        /// Does the same field-level copy as the copy constructor but into an existing instance,
        /// also bypassing the setter checks.
        /// </summary>
        internal void Copy(StringRadiusMetrics source)
        {
            this.baselineRadius = source.baselineRadius;
            this.ascenderRadius = source.ascenderRadius;
            this.descenderRadius = source.descenderRadius;
        }
    }
}
