/*
 * A pair of skew values, X and Y, for transforming a shape, edited through a property grid with
 * localized labels and an angle converter. Each setter accepts only values from -180 to 180, and
 * the copy constructor and Copy take both fields from another instance. Equality compares both
 * values.
 */
using System.ComponentModel;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
	[TypeConverterAttribute(typeof(ApplySkewConverter))]
	public sealed class ApplySkew : GlobalizedObject
	{// For shape transform
		double x, y;

		internal ApplySkew(double x, double y)
		{
            this.x = x;
            this.y = y;
        }

		public ApplySkew(ApplySkew source)
		{
            x = source.x;
            y = source.y;
        }

        /// <summary>
        /// Two instances are equal only when both X and Y match exactly; null or a different type
        /// gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
 
            ApplySkew target = obj as ApplySkew;
            if ((object)target == null)
                return false;

            // Return true if the fields match:
            return (target.X == this.X) && (target.Y == this.Y);
        }

        /// <summary>
        /// Truncates the product of the two skews to an int, so equal objects hash alike; for
        /// example, skews 0.5 and 1.5 give 0.75, which hashes to 0.
        /// </summary>
        public override int GetHashCode()
        {
            return (int)(this.X * this.y);
        }
        
		[GlobalizedCategoryAttribute("423"),
		DisplayName("4070"),
		Description("4070"),
		TypeConverterAttribute(typeof(DoubleAngleConverter)),
		Browsable(true),
		ReadOnly(false),
		MergableProperty(true)]
		public double X
		{
			get{ return x; }
			set
            {
                // An out-of-range value is ignored without error and the previous skew stays, so
                // 200 leaves X unchanged.
                if ((value < -180) || (value > 180))
                    return;
                x = value;
            }
		}
		
		[GlobalizedCategoryAttribute("423"),
		DisplayName("4071"),
		Description("4071"),
		TypeConverterAttribute(typeof(DoubleAngleConverter)),
		Browsable(true),
		ReadOnly(false),
		MergableProperty(true)]
		public double Y
		{
			get {return y;}
            set
            {
                if ((value < -180) || (value > 180))
                    return;
                y = value;
            }
		}

		/// <summary>
		/// Overwrites this instance in place, so holders of this reference see the new values.
		/// </summary>
		internal void Copy(ApplySkew source)
		{
            x = source.x;
            y = source.y;
        }
    }
}
