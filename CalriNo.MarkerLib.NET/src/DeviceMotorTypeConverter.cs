/*
 * Maps DeviceMotorType values to localized display text and back, so a property grid can offer the
 * motor type as a fixed drop-down list. GetDisplayString is the single source of text. ConvertTo
 * returns its result directly. ConvertFrom recovers a value by comparing the input with
 * GetDisplayString for each known member in turn, and text that matches none of them becomes DC.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
	#region MotorTypeConverter

	/// <summary>
	/// Standard value TypeConverter for MotorType
	/// </summary>
	internal sealed class DeviceMotorTypeConverter : System.ComponentModel.EnumConverter
	{
		/// <summary>
		/// Passing the enum type lets the base EnumConverter supply the standard values listed in
		/// the drop-down.
		/// </summary>
		public DeviceMotorTypeConverter() : base(typeof(CalriNo.LECDefinitions.DeviceMotorType))
		{
		}

		/// <summary>
		/// Convert an enum value to string
		/// </summary>
		public static string GetDisplayString(CalriNo.LECDefinitions.DeviceMotorType value)
		{
			switch(value)
			{
				case CalriNo.LECDefinitions.DeviceMotorType.DC: return LocStr.GetLocStr(2652);
				case CalriNo.LECDefinitions.DeviceMotorType.BiPolarStepper: return LocStr.GetLocStr(2651);
				case CalriNo.LECDefinitions.DeviceMotorType.UnipolarStepper: return LocStr.GetLocStr(2650);
				// A member without a case, or a number with no named member, falls back to the
				// enum's own ToString text.
				default: return value.ToString();
			}
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)	{return true;}
		/// <summary>
		/// Marking the list exclusive limits the editor to the listed values instead of free text.
		/// </summary>
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)	{return true;}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
		{
			// Only string is reported, so callers asking for any other target type are told this
			// converter cannot produce it.
			return destType == typeof(String);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
		{
			// Null is left to the base converter. Any other value is unboxed as DeviceMotorType
			// and turned into its label, and destType is not checked again here.
			if(value == null) return base.ConvertTo(context, culture, value, destType);

			// string conversion
			return GetDisplayString((CalriNo.LECDefinitions.DeviceMotorType)value);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
		{
			return srcType == typeof(String);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			// The string cast below relies on CanConvertFrom having admitted only strings. Each
			// match is an exact, case-sensitive comparison with the text GetDisplayString returns
			// at call time; the culture argument is not used.
			if(value == null) return base.ConvertFrom(context, culture, value);

			// Convert from string
			if((string)value == GetDisplayString(CalriNo.LECDefinitions.DeviceMotorType.DC)) {return CalriNo.LECDefinitions.DeviceMotorType.DC;}
			if((string)value == GetDisplayString(CalriNo.LECDefinitions.DeviceMotorType.BiPolarStepper)) {return CalriNo.LECDefinitions.DeviceMotorType.BiPolarStepper;}
			if((string)value == GetDisplayString(CalriNo.LECDefinitions.DeviceMotorType.UnipolarStepper)) {return CalriNo.LECDefinitions.DeviceMotorType.UnipolarStepper;}
			// Text matching none of the labels gives DC, the same result as the DC label itself.
			return CalriNo.LECDefinitions.DeviceMotorType.DC;
		}
	}

	#endregion
}
