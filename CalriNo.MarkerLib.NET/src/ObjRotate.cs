/*
 * A rotation angle for a property grid. The Rotation setter reduces a full turn or more with the
 * remainder operator. The constructors and Copy store the raw value without reducing it.
 */
using System;
using System.ComponentModel;

using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Rotation angle of an object, kept within one full turn.
	/// </summary>
	[TypeConverter(typeof(ObjRotateConverter))]
	public sealed class ObjRotate : GlobalizedObject
	{
		private double rotation;

		internal ObjRotate(double rotation)
		{
			this.rotation = rotation;
		}

		public ObjRotate(ObjRotate source)
		{
			this.rotation = source.rotation;
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;

			ObjRotate other = obj as ObjRotate;
			if ((object)other == null)
				return false;

			return other.Rotation == this.Rotation;
		}

		public override int GetHashCode()
		{
			// Scaling by 20 before truncating separates angles 0.05 degrees apart; for example,
			// 12.5 gives 250.
			return (int)(this.Rotation * 20.0);
		}

		[MergableProperty(true)]
		[TypeConverter(typeof(DoubleAngleConverter))]
		[GlobalizedCategory("3154")]
		[DisplayName("2385")]
		[Description("2385")]
		[Browsable(true)]
		[ReadOnly(false)]
		public double Rotation
		{
			get { return this.rotation; }
			set
			{
				double angle = value;

				// % keeps the sign of the input, so 370 becomes 10 and -370 becomes -10. Values
				// strictly between -360 and 360 pass through unchanged.
				if (Math.Abs(value) >= 360.0)
					angle = value % 360.0;

				this.rotation = angle;
			}
		}

		internal void Copy(ObjRotate source)
		{
			this.rotation = source.rotation;
		}
	}
}
