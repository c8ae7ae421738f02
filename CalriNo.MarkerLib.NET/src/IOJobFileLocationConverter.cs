/*
 * Converts JobSelection.IOJobFileLocation values to localized labels and back. Flash and USB each
 * have their own label. The twelve network shares share one localized prefix followed by a space
 * and the share index. ConvertFrom tries the fourteen labels in a fixed order through
 * GetDisplayString and returns the first exact match, or Flash when none match.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using CalriNo.LocalizedStrings;
using CalriNo;

namespace CalriNo.MarkerLib.NET
{
	#region IOJobFileLocationConverter

	/// <summary>
	/// Standard value TypeConverter for IOJobFileLocation
	/// </summary>
	internal sealed class IOJobFileLocationConverter : System.ComponentModel.EnumConverter
	{
		/// <summary>
		/// The enum type given to EnumConverter is where the drop-down's standard values come from.
		/// </summary>
		public IOJobFileLocationConverter() : base(typeof(JobSelection.IOJobFileLocation))
		{
		}

		/// <summary>
		/// Convert an enum value to string
		/// </summary>
		public static string GetDisplayString(JobSelection.IOJobFileLocation value)
		{
			switch(value)
			{
				case JobSelection.IOJobFileLocation.Flash: return LocStr.GetLocStr(4284);
				case JobSelection.IOJobFileLocation.USB: return LocStr.GetLocStr(4285);
				// A share label is the common prefix plus a space and the index, so NetworkShare3
				// gives prefix + " 3". The index written here must stay in step with the member,
				// because ConvertFrom compares against exactly this text.
				case JobSelection.IOJobFileLocation.NetworkShare0: return LocStr.GetLocStr(4286) + " 0";
				case JobSelection.IOJobFileLocation.NetworkShare1: return LocStr.GetLocStr(4286) + " 1";
				case JobSelection.IOJobFileLocation.NetworkShare2: return LocStr.GetLocStr(4286) + " 2";
				case JobSelection.IOJobFileLocation.NetworkShare3: return LocStr.GetLocStr(4286) + " 3";
				case JobSelection.IOJobFileLocation.NetworkShare4: return LocStr.GetLocStr(4286) + " 4";
				case JobSelection.IOJobFileLocation.NetworkShare5: return LocStr.GetLocStr(4286) + " 5";
				case JobSelection.IOJobFileLocation.NetworkShare6: return LocStr.GetLocStr(4286) + " 6";
				case JobSelection.IOJobFileLocation.NetworkShare7: return LocStr.GetLocStr(4286) + " 7";
				case JobSelection.IOJobFileLocation.NetworkShare8: return LocStr.GetLocStr(4286) + " 8";
				case JobSelection.IOJobFileLocation.NetworkShare9: return LocStr.GetLocStr(4286) + " 9";
				// Whole-string equality in ConvertFrom keeps "prefix 10" from matching
				// NetworkShare1, whose label is "prefix 1".
				case JobSelection.IOJobFileLocation.NetworkShare10: return LocStr.GetLocStr(4286) + " 10";
				case JobSelection.IOJobFileLocation.NetworkShare11: return LocStr.GetLocStr(4286) + " 11";
				// Any location without a case is shown by its enum ToString text.
				default: return value.ToString();
			}
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)	{return true;}
		/// <summary>
		/// An exclusive list stops the user from typing a location that is not offered.
		/// </summary>
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)	{return true;}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
		{
			return destType == typeof(String);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
		{
			// Null goes to the base converter. Other values are unboxed as IOJobFileLocation and
			// labelled, regardless of destType.
			if(value == null) return base.ConvertTo(context, culture, value, destType);

			// string conversion
			return GetDisplayString((JobSelection.IOJobFileLocation)value);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
		{
			return srcType == typeof(String);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			// The cast below relies on CanConvertFrom admitting only strings. Every comparison is
			// exact and case-sensitive, and culture is not used.
			if(value == null) return base.ConvertFrom(context, culture, value);

			// Convert from string
			if((string)value == GetDisplayString(JobSelection.IOJobFileLocation.Flash)) {return JobSelection.IOJobFileLocation.Flash;}
			if((string)value == GetDisplayString(JobSelection.IOJobFileLocation.USB)) {return JobSelection.IOJobFileLocation.USB;}
			// Each share label is rebuilt through GetDisplayString, so text with different
			// spacing, such as no space before the index, matches no share.
			if((string)value == GetDisplayString(JobSelection.IOJobFileLocation.NetworkShare0)) {return JobSelection.IOJobFileLocation.NetworkShare0;}
			if((string)value == GetDisplayString(JobSelection.IOJobFileLocation.NetworkShare1)) {return JobSelection.IOJobFileLocation.NetworkShare1;}
			if((string)value == GetDisplayString(JobSelection.IOJobFileLocation.NetworkShare2)) {return JobSelection.IOJobFileLocation.NetworkShare2;}
			if((string)value == GetDisplayString(JobSelection.IOJobFileLocation.NetworkShare3)) {return JobSelection.IOJobFileLocation.NetworkShare3;}
			if((string)value == GetDisplayString(JobSelection.IOJobFileLocation.NetworkShare4)) {return JobSelection.IOJobFileLocation.NetworkShare4;}
			if((string)value == GetDisplayString(JobSelection.IOJobFileLocation.NetworkShare5)) {return JobSelection.IOJobFileLocation.NetworkShare5;}
			if((string)value == GetDisplayString(JobSelection.IOJobFileLocation.NetworkShare6)) {return JobSelection.IOJobFileLocation.NetworkShare6;}
			if((string)value == GetDisplayString(JobSelection.IOJobFileLocation.NetworkShare7)) {return JobSelection.IOJobFileLocation.NetworkShare7;}
			if((string)value == GetDisplayString(JobSelection.IOJobFileLocation.NetworkShare8)) {return JobSelection.IOJobFileLocation.NetworkShare8;}
			if((string)value == GetDisplayString(JobSelection.IOJobFileLocation.NetworkShare9)) {return JobSelection.IOJobFileLocation.NetworkShare9;}
			if((string)value == GetDisplayString(JobSelection.IOJobFileLocation.NetworkShare10)) {return JobSelection.IOJobFileLocation.NetworkShare10;}
			if((string)value == GetDisplayString(JobSelection.IOJobFileLocation.NetworkShare11)) {return JobSelection.IOJobFileLocation.NetworkShare11;}
			// Unmatched text returns Flash. For example, the prefix followed by " 12" matches none
			// of the fourteen labels checked above, so it selects Flash.
			return JobSelection.IOJobFileLocation.Flash;
		}
	}

	#endregion
}
