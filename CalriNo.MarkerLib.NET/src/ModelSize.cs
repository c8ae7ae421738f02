/*
 * An immutable set of three double dimensions, set once in the constructor and exposed only
 * through getters. The attributes let a property grid show each axis with keyed labels and a
 * dimension converter. The class-level converter handles the object as a whole.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;
using CalriNo.LocalizedStrings;
using MarkLib;

namespace CalriNo.MarkerLib.NET
{
	#region Model Size class
	[TypeConverter(typeof(ModelSizeConverter))]
	public sealed class ModelSize : GlobalizedObject
	{
		#region Fields
		/// <summary>
		/// These fields are written only by the constructor, so a ModelSize never changes after it
		/// is created.
		/// </summary>
		private double x;
		private double y;
		private double z;
		#endregion

		#region Constructor
		public ModelSize(double x, double y, double z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
		#endregion

		#region X Property
		[Browsable(true)]
		[TypeConverter(typeof(DoubleDimensionConverter))]
		[GlobalizedCategory("3154")]
		[DisplayName("614")]
		[Description("614")]
		[ReadOnly(false)]
		[MergableProperty(true)]
		public double X
		{
			get { return this.x; }
		}
		#endregion

		#region Y Property
		[TypeConverter(typeof(DoubleDimensionConverter))]
		[MergableProperty(true)]
		[GlobalizedCategory("3154")]
		[DisplayName("615")]
		[Description("615")]
		[Browsable(true)]
		[ReadOnly(false)]
		public double Y
		{
			get { return this.y; }
		}
		#endregion

		#region Z Property
		[DisplayName("3490")]
		[TypeConverter(typeof(DoubleDimensionConverter))]
		[GlobalizedCategory("3154")]
		[Description("3490")]
		[Browsable(true)]
		[ReadOnly(false)]
		[MergableProperty(true)]
		public double Z
		{
			get { return this.z; }
		}
		#endregion

	}

	#endregion

}
