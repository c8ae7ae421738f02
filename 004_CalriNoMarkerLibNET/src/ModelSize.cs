/*
 * A three-axis size for a model object, shown in a property grid with localized labels and a
 * dimension converter. The three values are set only by the constructor, and each property exposes
 * only a getter.
 */
using System.ComponentModel;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
	[TypeConverterAttribute(typeof(ModelSizeConverter))]
	public sealed class ModelSize : GlobalizedObject
	{// For model objects
		double x, y, z;

		/// <summary>
		/// Stores the values as given, with no range check, and no setter can change them
		/// afterwards.
		/// </summary>
		public ModelSize(double x, double y, double z)
		{
            this.x = x;
            this.y = y;
            this.z = z;
	    }

		[GlobalizedCategoryAttribute("3154"),
		DisplayName("614"),
		Description("614"),
		TypeConverterAttribute(typeof(DoubleDimensionConverter)),
		Browsable(true),
		ReadOnly(false),
		MergableProperty(true)]
		public double X
		{
			get {return x;}
		}
		
		[GlobalizedCategoryAttribute("3154"),
		DisplayName("615"),
		Description("615"),
		TypeConverterAttribute(typeof(DoubleDimensionConverter)),
		Browsable(true),
		ReadOnly(false),
		MergableProperty(true)]
		public double Y
		{
			get {return y;}
		}

		[GlobalizedCategoryAttribute("3154"),
		DisplayName("3490"),
		Description("3490"),
		TypeConverterAttribute(typeof(DoubleDimensionConverter)),
		Browsable(true),
		ReadOnly(false),
		MergableProperty(true)]
		public double Z
		{
			get {return z;}
		}
	}
}
