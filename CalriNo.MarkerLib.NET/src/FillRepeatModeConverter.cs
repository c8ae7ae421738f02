/*
 * Presents ElementRepeatMode values as localized text in a fixed drop-down and parses that text
 * back. ConvertTo returns GetDisplayString for the value. ConvertFrom checks the NoRepeat label,
 * then the Repeat label, both produced by GetDisplayString, and returns NoRepeat when neither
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
	#region FillRepeatModeConverter

	/// <summary>
	/// Standard value TypeConverter for FillRepeatMode
	/// </summary>
	internal sealed class FillRepeatModeConverter : System.ComponentModel.EnumConverter
	{
		/// <summary>
		/// The base EnumConverter lists the members of this enum type as the standard values.
		/// </summary>
		public FillRepeatModeConverter() : base(typeof(ElementRepeatMode))
		{
		}

		/// <summary>
		/// Convert an enum value to string
		/// </summary>
		public static string GetDisplayString(ElementRepeatMode value)
		{
			switch(value)
			{
				case ElementRepeatMode.NoRepeat: return LocStr.GetLocStr(4242);
				case ElementRepeatMode.Repeat: return LocStr.GetLocStr(4229);
				// Members without a case fall back to their enum ToString text.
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
			// Null is delegated to the base converter. Other values are unboxed as
			// ElementRepeatMode, and destType is not checked again.
			if(value == null) return base.ConvertTo(context, culture, value, destType);

			// string conversion
			return GetDisplayString((ElementRepeatMode)value);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
		{
			return srcType == typeof(String);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			// The cast below assumes string input, as CanConvertFrom allows. Matching is exact and
			// case-sensitive, so text differing only in letter case finds no label.
			if(value == null) return base.ConvertFrom(context, culture, value);

			// Convert from string
			if((string)value == GetDisplayString(ElementRepeatMode.NoRepeat)) {return ElementRepeatMode.NoRepeat;}
			if((string)value == GetDisplayString(ElementRepeatMode.Repeat)) {return ElementRepeatMode.Repeat;}
			// Unmatched text gives NoRepeat; for example, a label differing only in case from the
			// Repeat label still yields NoRepeat.
			return ElementRepeatMode.NoRepeat;
		}
	}

	#endregion
}
