/*
 * Shows CalriNo.LECDefinitions.LimitDetect values as localized text in a fixed drop-down and
 * parses that text back. ConvertFrom compares input with the LowPin, HighPin and Both labels
 * produced by GetDisplayString, in that order, returning the first match or LowPin when nothing
 * matches.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using CalriNo.LocalizedStrings;
using CalriNo.LECDefinitions;
using CalriNo;


namespace CalriNo.MarkerLib.NET
{
	#region LimitDetectConverter

	/// <summary>
	/// Standard value TypeConverter for LimitDetect
	/// </summary>
	internal sealed class LimitDetectConverter : System.ComponentModel.EnumConverter
	{
		/// <summary>
		/// The base EnumConverter draws the listed standard values from this enum type.
		/// </summary>
		public LimitDetectConverter() : base(typeof(CalriNo.LECDefinitions.LimitDetect))
		{
		}

		/// <summary>
		/// Convert an enum value to string
		/// </summary>
		public static string GetDisplayString(CalriNo.LECDefinitions.LimitDetect value)
		{
			switch(value)
			{
				case LimitDetect.LowPin: return LocStr.GetLocStr(2714);
				case LimitDetect.HighPin: return LocStr.GetLocStr(2674);
				case LimitDetect.Both: return LocStr.GetLocStr(2715);
				// Members without a case fall back to their enum ToString text.
				default: return value.ToString();
			}
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)	{return true;}
		/// <summary>
		/// An exclusive list keeps input to the listed values.
		/// </summary>
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)	{return true;}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
		{
			return destType == typeof(String);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
		{
			// Null is passed to the base converter. Other values are unboxed as LimitDetect, and
			// destType is not checked again.
			if(value == null) return base.ConvertTo(context, culture, value, destType);

			// string conversion
			return GetDisplayString((CalriNo.LECDefinitions.LimitDetect)value);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
		{
			return srcType == typeof(String);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			// The cast below relies on CanConvertFrom admitting only strings. Comparisons are
			// exact and case-sensitive, and culture is ignored.
			if(value == null) return base.ConvertFrom(context, culture, value);

			// Convert from string
			if((string)value == GetDisplayString(LimitDetect.LowPin)) {return LimitDetect.LowPin;}
			if((string)value == GetDisplayString(LimitDetect.HighPin)) {return LimitDetect.HighPin;}
			if((string)value == GetDisplayString(LimitDetect.Both)) {return LimitDetect.Both;}
			// Unmatched text gives LowPin, the first member checked, so a label with different
			// letter case also ends up as LowPin.
			return LimitDetect.LowPin;
		}
	}

	#endregion
}
