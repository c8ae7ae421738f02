using System.ComponentModel;
using System.Drawing;

using CalriNo.LocalizedStrings;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// The three heights reject zero and negative values, so any new measurement setter should
	/// follow the same rule.
	/// </summary>
	[TypeConverter(typeof(LECTextMetricsConverter))]
	public sealed class LECTextMetrics : GlobalizedObject
	{
		#region Private members

		// Architecture should rarely need contact with these members
		// Public access is provided via methods
		public  PointF ascender_begin = new PointF();
		public  PointF ascender_end = new PointF();
		public  PointF baseline_begin = new PointF();
		public  PointF baseline_end = new PointF();
		public  PointF descender_begin = new PointF();
		public  PointF descender_end = new PointF();
		public float ascender_radius;
		public float baseline_radius;
		public float descender_radius;
		
		// These members are provided for Architecture uses
		private float ascenderHeight;
		private float descenderHeight;
		private float pointSize;

		#endregion

		internal LECTextMetrics(float ascenderHeight, float descenderHeight, float pointSize)
		{
			this.ascenderHeight = ascenderHeight;
			this.descenderHeight = descenderHeight;
			this.pointSize = pointSize;
		}

		/// <summary>
		/// Two LECTextMetrics compare equal when their ascender height, descender height and point
		/// size match; the constant hash code below stays consistent with this.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;	

			LECTextMetrics tmpobj = (obj as LECTextMetrics);
			// The cast to object forces a reference null check, so no equality operator is used.
			if ((object)tmpobj == null)		// can't use tmpobj == null; using the equals function
				return false;
			
			return this.ascenderHeight == tmpobj.ascenderHeight
				&& this.descenderHeight == tmpobj.descenderHeight
				&& this.pointSize == tmpobj.pointSize;
		}

		/// <summary>
		/// A constant hash keeps equal objects hashing alike, but it also puts every instance in
		/// one hash bucket.
		/// </summary>
		public override int GetHashCode()
		{
			return 0;
		}

		#region Public Access Methods

		/// <summary>
		/// Height of the ascender 
		/// </summary>
		[GlobalizedCategory("4116"), DisplayName("1617"), Description("1617")]
		[MergableProperty(true)]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(FloatDimensionConverter))]
		public float AscenderHeight
		{
			get
			{
				return this.ascenderHeight;
			}

			set
			{
				// A value of zero or less is ignored without any error, so the previous height
				// stays in place.
				if( value <= 0 )	// not accepting zero or negative numbers
					return;
				this.ascenderHeight = value;
			}
		}
		/// <summary>
		/// Height of the descender 
		/// </summary>
		[GlobalizedCategory("4116"), DisplayName("1618"), Description("1618")]
		[MergableProperty(true)]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(FloatDimensionConverter))]
		public float DescenderHeight
		{
			get
			{
				return this.descenderHeight;
			}

			set
			{
				if( value <= 0 )	// not accepting zero or negative numbers
					return;
				this.descenderHeight = value;
			}
		}
		/// <summary>
		/// Point size of the font
		/// </summary>
		[GlobalizedCategory("4116"), DisplayName("4117"), Description("4117")]
		[MergableProperty(true)]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(FloatDimensionConverter))]
		public float PointSize
		{
			get
			{
				return this.pointSize;
			}
			set
			{
				if( value <= 0 )		// not accepting zero or negative numbers
					return;
				this.pointSize = value;
			}
		}

		#endregion
	}
}
