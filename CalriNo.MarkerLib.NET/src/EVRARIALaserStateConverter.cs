/*
 * Turns EVRARIA_YLP_LaserState values into localized text for a fixed drop-down. Every non-null
 * value goes through GetDisplayString, while CanConvertFrom rejects all source types, so the state
 * is displayed but never parsed back from text.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using CalriNo.LocalizedStrings;
using CalriNo.LECDefinitions;
using CalriNo;

namespace CalriNo.MarkerLib.NET
{
	#region EVRARIALaserStateConverter

	/// <summary>
	/// Standard value TypeConverter for EVRARIALaserState
	/// </summary>
	internal sealed class EVRARIALaserStateConverter : System.ComponentModel.EnumConverter
	{
		/// <summary>
		/// The enum type given here is what the base EnumConverter lists as standard values.
		/// </summary>
		public EVRARIALaserStateConverter() : base(typeof(EVRARIA_YLP_LaserState))
		{
		}

		/// <summary>
		/// Convert an enum value to string
		/// </summary>
		public static string GetDisplayString(EVRARIA_YLP_LaserState value)
		{
			switch(value)
			{
				case EVRARIA_YLP_LaserState.StandBy: return LocStr.GetLocStr(4266);
				case EVRARIA_YLP_LaserState.Emission: return LocStr.GetLocStr(1);
				case EVRARIA_YLP_LaserState.EmbeddedMenu: return LocStr.GetLocStr(4267);
				case EVRARIA_YLP_LaserState.Init: return LocStr.GetLocStr(4268);
				case EVRARIA_YLP_LaserState.Error: return LocStr.GetLocStr(4269);
				case EVRARIA_YLP_LaserState.NA: return LocStr.GetLocStr(4270);
				// Any state without a case falls back to the enum's ToString text, its name or its
				// number.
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
			// Null goes to the base converter. Otherwise the value is unboxed as the laser state
			// and its label is returned, whatever destType was requested.
			if(value == null) return base.ConvertTo(context, culture, value, destType);

			// string conversion
			return GetDisplayString((EVRARIA_YLP_LaserState)value);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
		{
			// Returning false for every source type keeps this converter one-way: labels shown for
			// the state are not turned back into values.
			return false;
		}
	}

	#endregion
}
