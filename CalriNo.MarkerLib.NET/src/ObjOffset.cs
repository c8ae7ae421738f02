/*
 * An X, Y, Z offset shown in a property grid with localized category and names. The setters
 * silently drop out-of-range values: X and Y must stay within ±10000, and Z within ±5000. Equality
 * compares the three stored values exactly.
 */
using System.ComponentModel;

using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Offset of an object along the X, Y and Z axes. Values outside the allowed range are ignored.
	/// </summary>
	[TypeConverter(typeof(ObjOffsetConverter))]
	public sealed class ObjOffset : GlobalizedObject
	{
		private double x;
		private double y;
		private double z;

		public ObjOffset()
		{
		}

		/// <summary>
		/// Goes through the property setters, so an out-of-range argument leaves that axis at 0.
		/// </summary>
		public ObjOffset(double x, double y, double z)
		{
			X = x;
			Y = y;
			Z = z;
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;

			ObjOffset other = obj as ObjOffset;
			if ((object)other == null)
				return false;

			return other.x == this.x && other.y == this.y && other.z == this.z;
		}

		public override int GetHashCode()
		{
			// The hash is the truncated value of x*y - z, so (2, 3, 1) gives 5. Equal offsets
			// share the same fields and so always hash alike.
			return (int)(this.x * this.y - this.z);
		}

		[Browsable(true)]
		[MergableProperty(false)]
		[TypeConverter(typeof(DoubleDimensionConverter))]
		[GlobalizedCategory("3154")]
		[DisplayName("4070")]
		[Description("4070")]
		[ReadOnly(false)]
		public double X
		{
			get { return this.x; }
			set
			{
				// Out-of-range input keeps the previous value with no error; for example, setting
				// 12000 leaves X as it was.
				if (value < -10000.0 || value > 10000.0)
					return;

				this.x = value;
			}
		}

		[Browsable(true)]
		[MergableProperty(false)]
		[TypeConverter(typeof(DoubleDimensionConverter))]
		[GlobalizedCategory("3154")]
		[DisplayName("4071")]
		[Description("4071")]
		[ReadOnly(false)]
		public double Y
		{
			get { return this.y; }
			set
			{
				if (value < -10000.0 || value > 10000.0)
					return;

				this.y = value;
			}
		}

		[Browsable(true)]
		[MergableProperty(false)]
		[TypeConverter(typeof(DoubleDimensionConverter))]
		[GlobalizedCategory("3154")]
		[DisplayName("4072")]
		[Description("4072")]
		[ReadOnly(false)]
		public double Z
		{
			get { return this.z; }
			set
			{
				// Z has the narrower range of ±5000.
				if (value < -5000.0 || value > 5000.0)
					return;

				this.z = value;
			}
		}
	}
}
