/*
 * Holds one positive float length for property-grid editing, with value-based equality and an
 * in-place Copy. The Length setter ignores zero and negative values.
 */
using CalriNo.LocalizedStrings ;
using System.ComponentModel ;

namespace CalriNo.MarkerLib.NET
{
	[TypeConverter(typeof(ObjLengthConverter))]
	public sealed class ObjLength:GlobalizedObject
	{
		#region Members

		float length ;

		#endregion
		#region Constructors
		
		/// <summary>
		/// Bypasses the positive-value check in the Length setter.
		/// </summary>
		internal ObjLength( float length ) 
		{
			this.length = length ;
		}

		public ObjLength( ObjLength source ) 
		{
			this.length=source.length;
		}
		#endregion // Constructors 
		#region Public Methods
		public override bool Equals(object obj)
		{
			if (obj == null)
				return false; 
			ObjLength compareObj = obj as ObjLength; 
			if (compareObj == null) 
				return false; 
			else
			{
				return compareObj.Length == this.Length;
			}

		}
		public override int GetHashCode()
		{ 
			// Scales by 10 before truncating, so 2.37 gives 23, and lengths that differ only past
			// the first decimal share a hash code.
			return (int)(this.Length*10);
		}

		#endregion

		#region Public Properties
		[GlobalizedCategory("3154")]
		[ReadOnly(false)]
		[MergableProperty(true)]
		[TypeConverter(typeof(FloatDimensionConverter))]
		[DisplayName("3892")]
		[Description("3892")]
		[Browsable(true)]
		public float Length {
			get
			{ 
				return this.length ;
			}
			set 
			{
				// Zero or negative input is silently ignored and the previous length is kept.
				if (value <= 0)
					return;
				this.length = value ;
			}
		}

		#endregion

		#region Internal Methods

		/// <summary>
		/// Copies the raw field from source into this instance without going through the setter
		/// check.
		/// </summary>
		internal void Copy(ObjLength source)
		{
			this.length=source.length;
		}

		#endregion
	}
}
