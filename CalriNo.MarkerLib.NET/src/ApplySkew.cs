/*
 * Holds a pair of double angles, X and Y, for a skew, shown in a property grid with category, name
 * and description attributes. Equals and GetHashCode compare by value, and the setters silently
 * drop values outside -180 to 180.
 */
using CalriNo.LocalizedStrings;
using System.ComponentModel;

namespace CalriNo.MarkerLib.NET
{
	[TypeConverter(typeof(ApplySkewConverter))]
	public sealed class ApplySkew:GlobalizedObject 
	{
		#region Members

		double x;
		double y;

		#endregion // Members
		
		#region Constructors
		/// <summary>
		/// Stores both values directly, so the -180 to 180 check in the setters is not applied
		/// here.
		/// </summary>
		internal ApplySkew( double x , double y )
		{
			this.x = x;
			this.y = y;
		}

		public ApplySkew(ApplySkew source)
		{
			x=source.x;
			y=source.y;
		}
		#endregion // Constructors

		#region Public Methods
		public override bool Equals(object obj)
		{
			if (obj == null)
				return false; 
			ApplySkew compareObj = obj as ApplySkew; 
			if (compareObj == null) 
				return false; 
			else
			{
				// Compares the two values exactly as doubles, with no tolerance.
				return (compareObj.X == this.X && compareObj.Y==this.Y); 
			}

		}
		public override int GetHashCode()
		{ 
			// Truncates the product to an int, for example X 0.5 and Y 3 give 1, so equal objects
			// share a hash code.
			return (int)(this.X*this.y);
		}

		#endregion

		#region Public Properties

		[DisplayName("4070")]
		[GlobalizedCategory("423")]
		[ReadOnly(false)]
		[MergableProperty(true)]
		[TypeConverter(typeof(DoubleAngleConverter))]
		[Description("4070")]
		[Browsable(true)]
		public double X
		{
			get
			{
				return x;
			}
			set
			{
				// A value out of range leaves the old value unchanged and raises no error.
				if(value<-180 || value>180)
					return;
				x=value;
			}
		}

		[DisplayName("4071")]
		[GlobalizedCategory("423")]
		[ReadOnly(false)]
		[MergableProperty(true)]
		[TypeConverter(typeof(DoubleAngleConverter))]
		[Description("4071")]
		[Browsable(true)]
		public double Y
		{
			get
			{
				return y;
			}
			set
			{
				if(value<-180 || value>180)
					return;
				y=value;
			}
		}
		#endregion

		#region Internal Methods

		/// <summary>
		/// Overwrites this instance in place with the fields of source, bypassing the setter range
		/// checks.
		/// </summary>
		internal void Copy(ApplySkew source)
		{
			x=source.x;
			y=source.y;
		}
		#endregion
	}
}
