/*
 * Converts AutomationRecord.FactoryProtocolMode values to localized text and back for a
 * fixed-choice drop-down. GetDisplayString builds every label. ConvertFrom compares incoming text
 * with that same method's output for Disabled, HostEtherNetIP and HostProfinet, in that order, and
 * returns the first equal member. Any other text falls back to Disabled.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace CalriNo.MarkerLib.NET
{
	#region FactoryProtocolConverter

	/// <summary>
	/// Standard value TypeConverter for FactoryProtocol
	/// </summary>
	internal sealed class FactoryProtocolModeConverter : System.ComponentModel.EnumConverter
	{
		/// <summary>
		/// The nested enum type given to the base EnumConverter determines the standard values
		/// offered.
		/// </summary>
		public FactoryProtocolModeConverter() : base(typeof(AutomationRecord.FactoryProtocolMode))
		{
		}

		/// <summary>
		/// Convert an enum value to string
		/// </summary>
		public static string GetDisplayString(AutomationRecord.FactoryProtocolMode value)
		{
			switch(value)
			{
                case AutomationRecord.FactoryProtocolMode.Disabled: return CalriNo.LocalizedStrings.LocStr.GetLocStr(1109);
				case AutomationRecord.FactoryProtocolMode.HostEtherNetIP: return CalriNo.LocalizedStrings.LocStr.GetLocStr(4244);
				case AutomationRecord.FactoryProtocolMode.HostProfinet: return CalriNo.LocalizedStrings.LocStr.GetLocStr(4245);
				// Members without a case are shown by their enum ToString text.
				default: return value.ToString();
			}
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)	{return true;}
		/// <summary>
		/// An exclusive list keeps the editor to the listed values.
		/// </summary>
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)	{return true;}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
		{
			// Only string is reported as a target type.
			return destType == typeof(String);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
		{
			// Null goes to the base converter. Other values are unboxed as FactoryProtocolMode and
			// labelled, with destType not checked again.
			if(value == null) return base.ConvertTo(context, culture, value, destType);

			// string conversion
			return GetDisplayString((AutomationRecord.FactoryProtocolMode)value);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
		{
			return srcType == typeof(String);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			// The cast below relies on CanConvertFrom admitting only strings. Comparisons are
			// exact and case-sensitive against the labels current at call time; culture is
			// ignored.
			if(value == null) return base.ConvertFrom(context, culture, value);

			// Convert from string
			if((string)value == GetDisplayString(AutomationRecord.FactoryProtocolMode.Disabled)) {return AutomationRecord.FactoryProtocolMode.Disabled;}
			if((string)value == GetDisplayString(AutomationRecord.FactoryProtocolMode.HostEtherNetIP)) {return AutomationRecord.FactoryProtocolMode.HostEtherNetIP;}
			if((string)value == GetDisplayString(AutomationRecord.FactoryProtocolMode.HostProfinet)) {return AutomationRecord.FactoryProtocolMode.HostProfinet;}
			// Text that equals none of the three labels maps to Disabled, the same result as the
			// Disabled label.
			return AutomationRecord.FactoryProtocolMode.Disabled;
		}
	}

	#endregion
}
