/*
 * Maps HomeMethod values to localized labels for a fixed drop-down and maps those labels back.
 * ConvertTo returns GetDisplayString. ConvertFrom compares input with the labels for
 * ApplyMotorCalibration, ApplyMotorCalibration1, Limit_Step, None, FieldCalib and LabelCalib, in
 * that order, and returns the first exact match. Anything else falls back to
 * ApplyMotorCalibration.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using CalriNo.LocalizedStrings;
using CalriNo.LECDefinitions;
using CalriNo;

namespace CalriNo.MarkerLib.NET
{
	#region HomeMethodConverter

	/// <summary>
	/// Standard value TypeConverter for HomeMethod
	/// </summary>
	internal sealed class HomeMethodConverter : System.ComponentModel.EnumConverter
	{
		/// <summary>
		/// Passing HomeMethod lets the base EnumConverter supply the standard values listed.
		/// </summary>
		public HomeMethodConverter() : base(typeof(HomeMethod))
		{
		}

		/// <summary>
		/// Convert an enum value to string
		/// </summary>
		public static string GetDisplayString(HomeMethod value)
		{
			switch(value)
			{
				case HomeMethod.ApplyMotorCalibration: return LocStr.GetLocStr(2671);
				case HomeMethod.ApplyMotorCalibration1: return LocStr.GetLocStr(2670);
				case HomeMethod.Limit_Step: return LocStr.GetLocStr(2669);
				case HomeMethod.None: return LocStr.GetLocStr(2668);
				case HomeMethod.FieldCalib: return LocStr.GetLocStr(2712);
				case HomeMethod.LabelCalib: return LocStr.GetLocStr(2713);
				// Unlisted members show their enum ToString text.
				default: return value.ToString();
			}
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)	{return true;}
		/// <summary>
		/// Exclusive standard values keep input to the list.
		/// </summary>
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)	{return true;}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
		{
			return destType == typeof(String);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
		{
			// Null is delegated to the base converter. Other values are unboxed as HomeMethod, and
			// destType is not checked again.
			if(value == null) return base.ConvertTo(context, culture, value, destType);

			// string conversion
			return GetDisplayString((HomeMethod)value);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
		{
			return srcType == typeof(String);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			// The string cast below relies on CanConvertFrom admitting only strings. Checks run in
			// a fixed order, so if two labels ever held the same text, the member tested earlier
			// would win.
			if(value == null) return base.ConvertFrom(context, culture, value);

			// Convert from string
			if((string)value == GetDisplayString(HomeMethod.ApplyMotorCalibration)) {return HomeMethod.ApplyMotorCalibration;}
			if((string)value == GetDisplayString(HomeMethod.ApplyMotorCalibration1)) {return HomeMethod.ApplyMotorCalibration1;}
			if((string)value == GetDisplayString(HomeMethod.Limit_Step)) {return HomeMethod.Limit_Step;}
			if((string)value == GetDisplayString(HomeMethod.None)) {return HomeMethod.None;}
			if((string)value == GetDisplayString(HomeMethod.FieldCalib)) {return HomeMethod.FieldCalib;}
			if((string)value == GetDisplayString(HomeMethod.LabelCalib)) {return HomeMethod.LabelCalib;}
			// The fallback is ApplyMotorCalibration, the first member checked, not None. Text
			// matching no label, such as a misspelled one, therefore selects
			// ApplyMotorCalibration.
			return HomeMethod.ApplyMotorCalibration;
		}
	}

	#endregion
}
