using System;
using System.ComponentModel;
using System.Globalization;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Convers float values to and from units of measure string.
	/// </summary>
	internal sealed class FloatDimensionConverter : SingleConverter
	{
		/// <summary>
		/// Overrides <see cref="T:System.ComponentModel.TypeConverter.CanConvertTo(ITypeDescriptorContext,Type)">TypeConverter.CanConvertTo</see> to handle string type conversions.
		/// </summary>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
		{
			// Only string targets are offered to the grid.
			return destType == typeof(string);
		}

		/// <summary>
		/// Overrides <see cref="M:System.ComponentModel.TypeConverter.ConvertTo(ITypeDescriptorContext,CultureInfo,object,Type)">TypeConverter.ConvertTo</see> to convert to string types.
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
		{
			// Null is left to the base converter. Any other value is handed to UnitsConverter.
			if (value == null)
				return base.ConvertTo(context, culture, value, destType);

			return UnitsConverter.ConvertTo(value);
		}

		/// <summary>
		/// Overrides <see cref="T:System.ComponentModel.TypeConverter.CanConvertTo(ITypeDescriptorContext,Type)">TypeConverter.CanConvertTo</see> to handle string type conversions.
		/// </summary>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
		{
			return srcType == typeof(string);
		}

		/// <summary>
		/// Overrides <see cref="M:System.ComponentModel.TypeConverter.ConvertFrom(ITypeDescriptorContext,CultureInfo,object)">TypeConverter.ConvertFrom</see> to convert from string types.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value == null)
				return base.ConvertFrom(context, culture, value);

			// Parsing back goes through UnitsConverter and is requested as a float.
			return UnitsConverter.ConvertFrom(value, typeof(System.Single));
		}
	}

	/// <summary>
	/// Convers float values to and from units of measure string.
	/// </summary>
	internal sealed class PointSizeConverter : SingleConverter
	{
		/// <summary>
		/// Overrides <see cref="T:System.ComponentModel.TypeConverter.CanConvertTo(ITypeDescriptorContext,Type)">TypeConverter.CanConvertTo</see> to handle string type conversions.
		/// </summary>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
		{
			return destType == typeof(string);
		}

		/// <summary>
		/// Overrides <see cref="M:System.ComponentModel.TypeConverter.ConvertTo(ITypeDescriptorContext,CultureInfo,object,Type)">TypeConverter.ConvertTo</see> to convert to string types.
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
		{
			if (value == null)
				return base.ConvertTo(context, culture, value, destType);

			// The value is in microns, with 25400 microns and 72 points to the inch. For example,
			// 2540 microns gives 7.2, shown as "7.2".
			const float cPointsInInch = 72.0f;
			float pointSize;
			float mDimension = (float)value;
			float micronsPerInch = 25400.0f;
			// The value must be a boxed float, or the cast throws. The output uses the current
			// culture, not the culture argument.
			pointSize = mDimension * cPointsInInch / micronsPerInch;
			return string.Format("{0:0.0}", pointSize);
		}

		/// <summary>
		/// Overrides <see cref="T:System.ComponentModel.TypeConverter.CanConvertTo(ITypeDescriptorContext,Type)">TypeConverter.CanConvertTo</see> to handle string type conversions.
		/// </summary>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
		{
			return srcType == typeof(string);
		}

		/// <summary>
		/// Overrides <see cref="M:System.ComponentModel.TypeConverter.ConvertFrom(ITypeDescriptorContext,CultureInfo,object)">TypeConverter.ConvertFrom</see> to convert from string types.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value == null)
				return base.ConvertFrom(context, culture, value);

			// Parsing uses the current culture and throws on text that is not a number. For
			// example, "7.2" gives 2540 microns, returned as a float.
			float pointSize = float.Parse(value as string);
			const float cPointsInInch = 72.0f;
			const float cMicronsInInch = 25400.0f;
			return pointSize * cMicronsInInch / cPointsInInch;
		}
	}

	/// <summary>
	/// Converts EVRARIA Energy values to and from string values
	/// </summary>
	/// <remarks>EVRARIA laser energy values are in uJ. PM SHOULD BE set up to use milli-Joules for the UI.
	/// W/ DIGIT OUT, internal value is in mJ, W/OUT DIGIT OUT, internal value is in uJ .
	/// </remarks>
	internal sealed class EVRARIAEnergyConverter : SingleConverter
	{
		/// <summary>
		/// Overrides <see cref="T:System.ComponentModel.TypeConverter.CanConvertTo(ITypeDescriptorContext,Type)">TypeConverter.CanConvertTo</see> to handle string type conversions.
		/// </summary>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
		{
			return destType == typeof(string);
		}

		/// <summary>
		/// Overrides <see cref="M:System.ComponentModel.TypeConverter.ConvertTo(ITypeDescriptorContext,CultureInfo,object,Type)">TypeConverter.ConvertTo</see> to convert to string types.
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
		{
			if (value == null)
				return base.ConvertTo(context, culture, value, destType);

			// value out has three digits after the decimal point
			float microJoules = 0.0f;
			// Only float, double and int are read. Any other type stays 0 and shows as "0.000".
			if( value is System.Single ) {
				microJoules = (System.Single)value;
			}
			if( value is System.Double ) {
				microJoules = (float)((System.Double)value);
			}
			if( value is System.Int32 ) {
				microJoules = (System.Int32)value;
			}
			// The stored value is in micro-Joules and is shown in milli-Joules, so 1500 becomes
			// "1.500".
			microJoules /= 1000.0f; // DIGIT_OUT conversion from micro-Joules to milli-Joules

			return string.Format("{0:0.000}", microJoules);
		}

		/// <summary>
		/// Overrides <see cref="T:System.ComponentModel.TypeConverter.CanConvertTo(ITypeDescriptorContext,Type)">TypeConverter.CanConvertTo</see> to handle string type conversions.
		/// </summary>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
		{
			return srcType == typeof(string);
		}

		/// <summary>
		/// Overrides <see cref="M:System.ComponentModel.TypeConverter.ConvertFrom(ITypeDescriptorContext,CultureInfo,object)">TypeConverter.ConvertFrom</see> to convert from string types.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value == null)
				return base.ConvertFrom(context, culture, value);

			float energy = 0;
			// Any parse or cast failure is passed on, so bad input is rejected rather than
			// stored as 0.
			try {
				if( value is System.Single ) {
					energy = (System.Single)value;
				}
				if( value is System.Double ) {
					energy = (float)((System.Double)value);
				}
				if( value is System.Int32 ) {
					energy = (System.Int32)value;
				}
				if( value is System.String ) {
					energy = float.Parse(value as string);
				}
			}
			catch {
				throw;
			}
			// The text is in milli-Joules and is stored in micro-Joules, so "1.5" becomes 1500,
			// returned as a boxed float.
			energy *= 1000.0f; // DIGIT_IN conversion from milli-Joules to micro-Joules

			return energy; // uJ
		}
	}

	/// <summary>
	/// Convers float values to and from units of measure string.
	/// </summary>
	internal sealed class FloatMOTFScaleFactorConverter : SingleConverter
	{
		/// <summary>
		/// Overrides <see cref="T:System.ComponentModel.TypeConverter.CanConvertTo(ITypeDescriptorContext,Type)">TypeConverter.CanConvertTo</see> to handle string type conversions.
		/// </summary>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
		{
			return destType == typeof(string);
		}

		/// <summary>
		/// Overrides <see cref="M:System.ComponentModel.TypeConverter.ConvertTo(ITypeDescriptorContext,CultureInfo,object,Type)">TypeConverter.ConvertTo</see> to convert to string types.
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
		{
			if (value == null)
				return base.ConvertTo(context, culture, value, destType);

			// The value must be a boxed float. It is rounded to three decimals, so 1.23456 shows
			// as "1.235".
			return string.Format("{0:0.000}", (float)value);
		}
	}

	/// <summary>
	/// Converts EVRARIA Laser Power values to and from integer string values 0 - 255
	/// </summary>
	/// <remarks>Laser Power values are in percentage from 0 to 100. IN DIGIT_OUT, range is 0 to 255.</remarks>
	internal sealed class FloatLaserPowerConverter : SingleConverter
	{
		/// <summary>
		/// Overrides <see cref="T:System.ComponentModel.TypeConverter.CanConvertTo(ITypeDescriptorContext,Type)">TypeConverter.CanConvertTo</see> to handle string type conversions.
		/// </summary>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
		{
			return destType == typeof(string);
		}

		/// <summary>
		/// Overrides <see cref="M:System.ComponentModel.TypeConverter.ConvertTo(ITypeDescriptorContext,CultureInfo,object,Type)">TypeConverter.ConvertTo</see> to convert to string types.
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
		{
			if (value == null)
				return base.ConvertTo(context, culture, value, destType);

			// The value must be a boxed float, or the cast throws.
			return UnitsConverter.FormatLaserPower((float)value);
		}
	}
}
