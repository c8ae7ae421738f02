/*
 * Shows EVRARIAOperatingMode values as localized text in a fixed drop-down. ConvertTo routes every
 * non-null value through GetDisplayString, and conversion from any source type is reported as
 * unsupported, so the mode can be displayed but not set from a string.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using CalriNo.LocalizedStrings;
using CalriNo;
using CalriNo.LECDefinitions;


namespace CalriNo.MarkerLib.NET
{
	#region EVRARIAOperatingModeConverter

	/// <summary>
	/// Standard value TypeConverter for EVRARIAOperatingMode
	/// </summary>
	internal sealed class EVRARIAOperatingModeConverter : System.ComponentModel.EnumConverter
	{
		/// <summary>
		/// The enum type handed to EnumConverter is the source of the standard values in the list.
		/// </summary>
		public EVRARIAOperatingModeConverter() : base(typeof(EVRARIAOperatingMode))
		{
		}

		/// <summary>
		/// Convert an enum value to string
		/// </summary>
		public static string GetDisplayString(EVRARIAOperatingMode value)
		{
			switch(value)
			{
				case EVRARIAOperatingMode.Single: return LocStr.GetLocStr(4278);
				case EVRARIAOperatingMode.Simmer: return LocStr.GetLocStr(4279);
				case EVRARIAOperatingMode.VaryStandBy: return LocStr.GetLocStr(4280);
				case EVRARIAOperatingMode.OperateStandBy: return LocStr.GetLocStr(4281);
				// Values without a case show their enum name or number through ToString.
				default: return value.ToString();
			}
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)	{return true;}
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)	{return true;}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
		{
			return destType == typeof(String);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
		{
			// Null is passed to the base converter. Any other value is unboxed as the operating
			// mode, and its label is returned without checking destType.
			if(value == null) return base.ConvertTo(context, culture, value, destType);

			// string conversion
			return GetDisplayString((EVRARIAOperatingMode)value);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
		{
			// False for every source type, so no label is ever parsed back into a mode.
			return false;
		}
	}

	#endregion
}
