using System.ComponentModel;
using CalriNo.LocalizedStrings;


namespace CalriNo.MarkerLib.NET {
	/// <summary>
	/// THIS IS REQURIED FOR AutoMark VS.2005 Control compatibility
	/// Definition of the scanner axis physical location
	/// </summary>
	[TypeConverter(typeof(AxisLocationConverter))]
	public sealed class AxisLocation : GlobalizedObject {
		/// <summary>
		/// All three values are in the same absolute axis units, and the extents below are measured
		/// from origin.
		/// </summary>
		private double origin;
		private double max;
		private double min;

		/// <summary>
		/// THIS IS REQURIED FOR AutoMark VS.2005 Control compatibility
		/// Constructor requiring only the axis origin as this typically is at [0, 0]
		/// </summary>
		/// <param name="origin"> the axis origin </param>
		public AxisLocation(double origin) {
			this.origin = origin;
			// With only the origin given, both limits start at zero, so Center is 0 and the
			// extents are the negated origin until Max and Min are set.
			this.max = 0;
			this.min = 0;
		}

		/// <summary>
		/// THIS IS REQURIED FOR AutoMark VS.2005 Control compatibility
		/// Full constructor
		/// </summary>
		/// <param name="origin"> the axis origin </param>
		/// <param name="max"> the maximum axis location </param>
		/// <param name="min"> the minimum axis location </param>
		public AxisLocation(double origin, double max, double min) {
			this.origin = origin;
			this.max = max;
			this.min = min;
		}

		public override bool Equals(object obj) {
			if (obj == null)
				return false;
			// The cast to object below uses reference comparison, so any == operator defined on
			// the type is not invoked.
			AxisLocation other = obj as AxisLocation;
			if ((object)other == null)
				return false;
			// Exact double comparison; values that differ only by rounding are treated as unequal.
			return other.origin == this.origin && other.min == this.min && other.max == this.max;
		}
		public override int GetHashCode() {
			return base.GetHashCode();
		}

		/// <summary>
		/// THIS IS REQURIED FOR AutoMark VS.2005 Control compatibility
		/// Setting and getting the scanner axis origin
		/// </summary>
		[TypeConverter(typeof(DoubleDimensionConverter))]
		[Description("4220")]
		[GlobalizedCategory("3154")]
		[MergableProperty(true)]
		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("4220")]
		public double Origin {
			get { return origin; }
			set { origin = value; }
		}

		/// <summary>
		/// THIS IS REQURIED FOR AutoMark VS.2005 Control compatibility
		/// A calculated value, read only using the maximum and minimum values
		/// </summary>
		[MergableProperty(true)]
		[Description("250")]
		[ReadOnly(false)]
		[TypeConverter(typeof(DoubleDimensionConverter))]
		[Browsable(true)]
		[GlobalizedCategory("3154")]
		[DisplayName("250")]
		public double Center {
			// Midpoint of the limits, independent of origin. Example: min -50, max 150 gives 50.
			get { return (min + max) / 2; }
		}

		/// <summary>
		/// THIS IS REQURIED FOR AutoMark VS.2005 Control compatibility
		/// Calculating the maximum axis location as an axis extent, i.e. relative to the axis origin
		/// </summary>
		[Description("4225")]
		[Browsable(true)]
		[ReadOnly(false)]
		[MergableProperty(true)]
		[GlobalizedCategory("3154")]
		[DisplayName("4225")]
		[TypeConverter(typeof(DoubleDimensionConverter))]
		public double MaxExtents {
			// Example: origin 10, max 110 gives 100.
			get { return max - origin; }
		}

		/// <summary>
		/// THIS IS REQURIED FOR AutoMark VS.2005 Control compatibility
		/// Calculating the minimum axis location as an axis extent, i.e. relative to the axis origin
		/// </summary>
		[TypeConverter(typeof(DoubleDimensionConverter))]
		[GlobalizedCategory("3154")]
		[DisplayName("4224")]
		[ReadOnly(false)]
		[MergableProperty(true)]
		[Browsable(true)]
		[Description("4224")]
		public double MinExtents {
			// Usually negative when min lies below the origin. Example: origin 10, min -40 gives
			// -50.
			get { return min - origin; }
		}

		/// <summary>
		/// THIS IS REQURIED FOR AutoMark VS.2005 Control compatibility
		/// </summary>
		[Browsable(false)]
		public double Max {
			get { return max; }
			set { max = value; }
		}

		/// <summary>
		/// THIS IS REQURIED FOR AutoMark VS.2005 Control compatibility
		/// </summary>
		[Browsable(false)]
		public double Min {
			get { return min; }
			set { min = value; }
		}

		/// <summary>
		/// Copies values into this existing instance, so holders of this reference see the change.
		/// </summary>
		internal void Copy(AxisLocation source) {
			this.origin = source.origin;
			this.max = source.max;
			this.min = source.min;
		}
	}
}
