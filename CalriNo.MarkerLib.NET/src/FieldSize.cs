using System.ComponentModel;

using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Represents the field size of a laser marking system
	/// </summary>
	[TypeConverter(typeof(FieldSizeConverter))]
	public sealed class FieldSize : GlobalizedObject
	{
		private double xMin;
		private double xMax;
		private double yMin;
		private double yMax;

		#region Constructors/Destructors

		///<summary>
		/// Creates an instance of a FieldSize object
		///</summary>
		internal FieldSize()
			: base()
		{
		}
		///<summary>
		/// Creates an instance of a FieldSize object using existing dimensions of a Field size
		///</summary>
		internal FieldSize(double xMin, double xMax, double yMin, double yMax)
		{
			this.xMin = xMin;
			this.xMax = xMax;
			this.yMin = yMin;
			this.yMax = yMax;
		}

		///<summary>
		/// Creates an instance of a FieldSize object using existing dimensions of a Field size
		///</summary>
		internal FieldSize(double lensFieldSize)
		{
			// Centres the square field on the origin. For example, a lens field of 100 gives -50
			// to 50 on both axes.
			this.xMin = -(lensFieldSize / 2.0);
			this.xMax = (lensFieldSize / 2.0);
			this.yMin = -(lensFieldSize / 2.0);
			this.yMax = (lensFieldSize / 2.0);
		}
		///<summary>
		/// Creates an instance of a FieldSize object using existing dimensions of a Field size
		///</summary>
		public FieldSize(FieldSize source)
		{
			// Copy reads the source's fields directly, so a null source throws here.
			this.Copy(source);
		}

		#endregion

		#region Equals Methods
		public override bool Equals(object obj)
		{

			if (obj == null)
				return false;

			FieldSize tmpobj = (obj as FieldSize);
			if ((object)tmpobj == null)		// can't use tmpobj == null; using the equals function
				return false;

			// Only the sizes are compared, not the position. For example, -50..50 and 0..100
			// compare equal.
			if (((tmpobj.Height == this.Height) &&
				(tmpobj.Width == this.Width)))
				return true;

			return false;
		}

        public override int GetHashCode()
        {
            // The product is truncated to an int, so widths like 0.5 by 0.5 hash to 0. Equal
            // objects still always share a hash.
            return (int)(Height * Width);
        }
		#endregion
		#region Public Data Fields

		/// <summary>
		/// Returns the distance of the Width of a FieldSize
		/// </summary>
		[GlobalizedCategory("3154"), DisplayName("1650"), Description("1650")]
		[MergableProperty(true)]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(DoubleDimensionConverter))]
		public double Width
		{
			// The width is derived and has no setter, so it changes only through XMin and XMax. It
			// goes negative if XMin is greater than XMax.
			get
			{
				return (this.XMax - this.XMin);
			}
		}

		/// <summary>
		/// Returns the distance of the Height of a FieldSize
		/// </summary>
		[GlobalizedCategory("3154"), DisplayName("1651"), Description("1651")]
		[MergableProperty(true)]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(DoubleDimensionConverter))]
		public double Height
		{
			get
			{
				return (this.YMax - this.YMin);
			}
		}

		/// <summary>
		/// Represents the minimum X coordinate for the field size.
		/// </summary>
		[MergableProperty(true)]
		[Browsable(false)]
		public double XMin
		{
			get
			{
				return this.xMin;
			}
			set
			{
				this.xMin = value;
			}
		}

		/// <summary>
		/// Represents the maximum X coordinate for the field size.
		/// </summary>
		[MergableProperty(true)]
		[Browsable(false)]
		public double XMax
		{
			get
			{
				return this.xMax;
			}
			set
			{
				this.xMax = value;
			}
		}

		/// <summary>
		/// Represents the minimum Y coordinate for the field size.
		/// </summary>
		[MergableProperty(true)]
		[Browsable(false)]
		public double YMin
		{
			get
			{
				return this.yMin;
			}
			set
			{
				this.yMin = value;
			}
		}

		/// <summary>
		/// Represents the maximum Y coordinate for the field size.
		/// </summary>
		[MergableProperty(true)]
		[Browsable(false)]
		public double YMax
		{
			get
			{
				return this.yMax;
			}
			set
			{
				this.yMax = value;
			}
		}
        #endregion

		#region Copy methods

		/// <summary>
		/// Provide way to copy class to class
		/// </summary>
		internal void Copy(FieldSize source)
		{
			this.xMin = source.xMin;
			this.xMax = source.xMax;
			this.yMin = source.yMin;
			this.yMax = source.yMax;
		}

		#endregion
	}
}
