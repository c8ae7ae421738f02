/*
 * Maps CalriNo.LECDefinitions.InputMode values to localized labels for a fixed drop-down and back.
 * ConvertTo returns GetDisplayString for the value. ConvertFrom compares input with the Disabled,
 * BitMask and SaveCode labels in that order and returns the first equal member, or Disabled when
 * none match.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using CalriNo.LocalizedStrings;
using CalriNo.LECDefinitions;
using CalriNo;


namespace CalriNo.MarkerLib.NET
{
	#region InputModeConverter

	/// <summary>
	/// Standard value TypeConverter for InputMode
	/// </summary>
	internal sealed class InputModeConverter : System.ComponentModel.EnumConverter
	{
		/// <summary>
		/// Passing the enum type lets the base EnumConverter supply the standard values.
		/// </summary>
		public InputModeConverter() : base(typeof(CalriNo.LECDefinitions.InputMode))
		{
		}

		/// <summary>
		/// Convert an enum value to string
		/// </summary>
		public static string GetDisplayString(CalriNo.LECDefinitions.InputMode value)
		{
			switch(value)
			{
				case InputMode.Disabled: return LocStr.GetLocStr(229);
				case InputMode.BitMask: return LocStr.GetLocStr(2717);
				case InputMode.SaveCode: return LocStr.GetLocStr(2716);
				// A member without a case, or a number with no member, shows its ToString text.
				default: return value.ToString();
			}
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)	{return true;}
		/// <summary>
		/// Exclusive values limit the editor to the list.
		/// </summary>
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)	{return true;}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
		{
			return destType == typeof(String);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
		{
			// Null is delegated to the base converter. Other values are unboxed as InputMode and
			// labelled without checking destType.
			if(value == null) return base.ConvertTo(context, culture, value, destType);

			// string conversion
			return GetDisplayString((CalriNo.LECDefinitions.InputMode)value);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
		{
			return srcType == typeof(String);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			// The cast below expects string input, as CanConvertFrom admits. Each comparison is
			// exact and case-sensitive against the label current at call time.
			if(value == null) return base.ConvertFrom(context, culture, value);

			// Convert from string
			if((string)value == GetDisplayString(InputMode.Disabled)) {return InputMode.Disabled;}
			if((string)value == GetDisplayString(InputMode.BitMask)) {return InputMode.BitMask;}
			if((string)value == GetDisplayString(InputMode.SaveCode)) {return InputMode.SaveCode;}
			// Text equal to none of the three labels yields Disabled, just as the Disabled label
			// does.
			return InputMode.Disabled;
		}
	}

	#endregion
}
