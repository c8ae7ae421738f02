/*
 * Holds three radii (baseline, ascender and descender) that a property grid can edit through its
 * converter and the localized category, name and description attributes. The setters drop zero or
 * negative values. Both constructors and Copy write the fields directly, without that check.
 * Equals compares all three radii, and the hash uses only the baseline, so equal objects hash
 * alike.
 */
using System.ComponentModel;
using System.Drawing.Design;
using CalriNo.LocalizedStrings;


namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// StringRadiusMetrics
	/// </summary>
	[TypeConverter(typeof(StringRadiusMetricsConverter))]
	public sealed class StringRadiusMetrics : GlobalizedObject
	{
		private float ascenderRadius;
		private float baselineRadius;
		private float descenderRadius;

		/// <summary>
		/// Stores the arguments as given; unlike the setters, it accepts zero or negative radii.
		/// </summary>
		internal StringRadiusMetrics(float baselineRadius, float ascenderRadius, float descenderRadius)
		{
			this.baselineRadius = baselineRadius;
			this.ascenderRadius = ascenderRadius;
			this.descenderRadius = descenderRadius;
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="source"></param>
		public StringRadiusMetrics(StringRadiusMetrics source)
		{
			// Reads the private fields of source directly, so a null source throws
			// NullReferenceException.
			baselineRadius = source.baselineRadius;
			ascenderRadius = source.ascenderRadius;
			descenderRadius = source.descenderRadius;
		}

		/// <summary>
		/// Equals
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public override bool Equals(object obj)
		{
			if(obj == null)
				return false;
			StringRadiusMetrics s = obj as StringRadiusMetrics;
			if(s == null)
				return false;
			// Compares through the public getters with exact float equality, so radii of 2.5 and
			// 2.51 count as different.
			return ( s.BaselineRadius == this.BaselineRadius &&
				s.AscenderRadius == this.AscenderRadius &&
				s.DescenderRadius == this.DescenderRadius);
		}

		/// <summary>
		/// GetHashCode
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode()
		{
			// Not overriding GetHashCode could produce a compiler warning
			return (int)(this.BaselineRadius * 10);
		}
		/// <summary>
		/// AscenderRadius
		/// </summary>
		[TypeConverter(typeof(FloatDimensionConverter))]
		[ReadOnly(false)]
		[GlobalizedCategoryAttribute("CAT2,4119"), DisplayName("1617"), Description("1617"), Browsable(true)]
		public float AscenderRadius
		{
			get
			{
				return ascenderRadius;
			}
			set
			{
				// A value of 0 or below is ignored with no error: setting -1 on a radius of 5
				// leaves 5.
				if(value <= 0) return ;
				ascenderRadius = value;
			}
		}


		/// <summary>
		/// BaselineRadius
		/// </summary>
		[ReadOnly(false)]
		[GlobalizedCategoryAttribute("CAT2,4119"), TypeConverter(typeof(FloatDimensionConverter)), DisplayName("4173"), Description("4173"), Browsable(true)]
		public float BaselineRadius
		{
			get
			{
				return baselineRadius;
			}
			set
			{
				if(value <= 0) return ;
				baselineRadius = value;
			}
		}


		/// <summary>
		/// DescenderRadius
		/// </summary>
		[GlobalizedCategoryAttribute("CAT2,4119"), TypeConverter(typeof(FloatDimensionConverter))]
	    [ReadOnly(false), DisplayName("1618"), Description("1618"), Browsable(true)]
		public float DescenderRadius
		{
			get
			{
				return descenderRadius;
			}
			set
			{
				if(value <= 0) return ;
				descenderRadius = value;
			}
		}
		/// <summary>
		/// Overwrites all three radii in place from source and skips the setters' check, so a zero
		/// radius in source is copied as it is.
		/// </summary>
		internal void Copy(StringRadiusMetrics source)
		{
			baselineRadius = source.baselineRadius;
			ascenderRadius = source.ascenderRadius;
			descenderRadius = source.descenderRadius;

		}
	}
}
