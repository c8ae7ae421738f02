/*
 * Converts the values of several motion-related enums into localized display text and back, so a
 * property editor can show them as a fixed drop-down list. Each sealed class wraps one enum in an
 * EnumConverter. Its static GetDisplayString picks a localized string by number from
 * LocalizedStrings.LocStr, ConvertTo passes values through that method, and ConvertFrom returns
 * the value whose current display string equals the given text. The linear and rotary converters
 * share enum types but use partly different string numbers, and the reset converters add a System
 * entry. Unmatched text in ConvertFrom never fails; it yields a fixed fallback value for each
 * converter.
 */
using System;
using System.ComponentModel;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
    #region HomeDetect type converter

	/// <summary>
	/// Converter for HomeDetect. The base EnumConverter supplies the list of values; this class
	/// only replaces the text that is shown and parsed.
	/// </summary>
	internal sealed class HomeDetectConverter : EnumConverter 
	{
		/// <summary>
		/// Parameterless, so TypeDescriptor can create the converter from its type alone. The enum
		/// type passed to the base decides which values the drop-down lists.
		/// </summary>
		public HomeDetectConverter() : base(typeof(HomeDetect)) 
		{
		}

		/// <summary>
		/// Static, so other code can get the same text without a converter instance. The text is
		/// looked up anew on each call, so it follows whatever language LocalizedStrings uses at
		/// that moment.
		/// </summary>
		public static string GetDisplayString(HomeDetect value)
		{
			switch (value)
			{
				case HomeDetect.BothSwitches:
					return LocalizedStrings.LocStr.GetLocStr(2672);
				case HomeDetect.NegativeSwitch:
					return LocalizedStrings.LocStr.GetLocStr(2673);
				case HomeDetect.PositiveSwitch:
					return LocalizedStrings.LocStr.GetLocStr(2798);
				// Any HomeDetect value outside the three cases shows its enum name. ConvertFrom
				// does not recognise such names and turns them into BothSwitches.
				default:
					return value.ToString();
			}
		}
		
		#region Standard values

		/// <summary>
		/// True means the editor offers a list of values, which the base EnumConverter builds from
		/// the enum.
		/// </summary>
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context) 
		{
			return true;
		}

		/// <summary>
		/// True restricts input to the listed values instead of allowing free text.
		/// </summary>
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) 
		{
			return true;
		}

		#endregion

		#region Type converter inheritance

		/// <summary>
		/// Only string is reported as a target type, so a caller asking about any other conversion
		/// gets false.
		/// </summary>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType) 
		{
			return destType == typeof(String);
		}

		/// <summary>
		/// Culture and destType are not used. The result is always the display string, in the
		/// language LocalizedStrings is set to.
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType) 
		{
			// Null is handed to the base EnumConverter rather than cast below.
			if (value == null)
				return base.ConvertTo(context, culture, value, destType);

			// The cast requires a boxed HomeDetect; any other type throws InvalidCastException.
			return GetDisplayString((HomeDetect)value);
		}

		/// <summary>
		/// Only string is accepted as a source, matching ConvertFrom, which casts its input to
		/// String.
		/// </summary>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType) 
		{
			return srcType == typeof(String);
		}

		/// <summary>
		/// Maps text back by comparing it against each display string in turn, using exact,
		/// case-sensitive string equality; the first match wins.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value) 
		{
			if (value == null)
				return base.ConvertFrom(context, culture, value);

			// The (String) casts require a string value; other input types throw
			// InvalidCastException. Text saved while another language was active will not equal
			// the current display strings, so it falls through to the default.
			if ((String)value == GetDisplayString(HomeDetect.BothSwitches))
				return HomeDetect.BothSwitches;
			if ((String)value == GetDisplayString(HomeDetect.NegativeSwitch))
				return HomeDetect.NegativeSwitch;
			if ((String)value == GetDisplayString(HomeDetect.PositiveSwitch))
				return HomeDetect.PositiveSwitch;

			// Any text that matches none of the three, such as an empty string, yields
			// BothSwitches rather than an error.
			return HomeDetect.BothSwitches;
		}
		#endregion
	}

	#endregion

    #region Linear axis move method type converter

	/// <summary>
	/// Converter for SingleAxisMoveMethod on a linear axis. It shares its enum with
	/// RotaryAxisMoveMethodConverter but not all of its string numbers.
	/// </summary>
	internal sealed class LinearAxisMoveMethodConverter : EnumConverter 
	{
		public LinearAxisMoveMethodConverter() : base(typeof(SingleAxisMoveMethod)) 
		{
		}

		/// <summary>
		/// Here Microsteps, MS_Rapid, MS_LSPD and Rapid_Table use numbers 2653, 2657, 2656 and
		/// 2654, whereas the rotary converter uses 4401 to 4404 for the same values.
		/// </summary>
		public static string GetDisplayString(SingleAxisMoveMethod value)
		{
			switch (value)
			{
				case SingleAxisMoveMethod.Microsteps:
					return LocalizedStrings.LocStr.GetLocStr(2653);
				case SingleAxisMoveMethod.MS_Rapid:
					return LocalizedStrings.LocStr.GetLocStr(2657);
				case SingleAxisMoveMethod.MS_LSPD:
					return LocalizedStrings.LocStr.GetLocStr(2656);
				case SingleAxisMoveMethod.LSPD_Table:
					return LocalizedStrings.LocStr.GetLocStr(2655);
				case SingleAxisMoveMethod.Rapid_Table:
					return LocalizedStrings.LocStr.GetLocStr(2654);
				case SingleAxisMoveMethod.RapidNoSync:
					return LocalizedStrings.LocStr.GetLocStr(2691);
				// Other enum values show their enum name, and ConvertFrom does not match them
				// back.
				default:
					return value.ToString();
			}
		}
		
		#region Standard values

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context) 
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) 
		{
			return true;
		}

		#endregion

		#region Type converter inheritance

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType) 
		{
			return destType == typeof(String);
		}

		/// <summary>
		/// Same pattern as the other converters: null goes to the base, and anything else must be a
		/// boxed SingleAxisMoveMethod.
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType) 
		{
			if (value == null)
				return base.ConvertTo(context, culture, value, destType);

			return GetDisplayString((SingleAxisMoveMethod)value);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType) 
		{
			return srcType == typeof(String);
		}

		/// <summary>
		/// Example: given the text returned by GetDisplayString(MS_LSPD), the Microsteps and
		/// MS_Rapid checks fail and the MS_LSPD check returns MS_LSPD.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value) 
		{
			if (value == null)
				return base.ConvertFrom(context, culture, value);

			// Checks run in the same order as the switch cases, so if two display strings ever
			// came out equal, the earlier value would always win.
			if ((String)value == GetDisplayString(SingleAxisMoveMethod.Microsteps))
				return SingleAxisMoveMethod.Microsteps;
			if ((String)value == GetDisplayString(SingleAxisMoveMethod.MS_Rapid))
				return SingleAxisMoveMethod.MS_Rapid;
			if ((String)value == GetDisplayString(SingleAxisMoveMethod.MS_LSPD))
				return SingleAxisMoveMethod.MS_LSPD;
			if ((String)value == GetDisplayString(SingleAxisMoveMethod.LSPD_Table))
				return SingleAxisMoveMethod.LSPD_Table;
			if ((String)value == GetDisplayString(SingleAxisMoveMethod.Rapid_Table))
				return SingleAxisMoveMethod.Rapid_Table;
			if ((String)value == GetDisplayString(SingleAxisMoveMethod.RapidNoSync))
				return SingleAxisMoveMethod.RapidNoSync;

			// Unmatched text falls back to Microsteps, the first value checked.
			return SingleAxisMoveMethod.Microsteps;
		}
		#endregion
	}

	#endregion

    #region Linear axis reset method type converter

	/// <summary>
	/// Converter for SingleAxisResetMoveMethod on a linear axis. It repeats the move-method texts
	/// and adds System.
	/// </summary>
	internal sealed class LinearAxisResetMethodConverter : EnumConverter 
	{
		public LinearAxisResetMethodConverter() : base(typeof(SingleAxisResetMoveMethod)) 
		{
		}

		/// <summary>
		/// The six non-System values use the same string numbers as LinearAxisMoveMethodConverter,
		/// so both lists show the same text for the same mode.
		/// </summary>
		public static string GetDisplayString(SingleAxisResetMoveMethod value)
		{
			switch (value)
			{
				// System uses string 1109, as do the other reset converters in this file.
				case SingleAxisResetMoveMethod.System:
					return LocalizedStrings.LocStr.GetLocStr(1109);
				case SingleAxisResetMoveMethod.Microsteps:
					return LocalizedStrings.LocStr.GetLocStr(2653);
				case SingleAxisResetMoveMethod.MS_Rapid:
					return LocalizedStrings.LocStr.GetLocStr(2657);
				case SingleAxisResetMoveMethod.MS_LSPD:
					return LocalizedStrings.LocStr.GetLocStr(2656);
				case SingleAxisResetMoveMethod.LSPD_Table:
					return LocalizedStrings.LocStr.GetLocStr(2655);
				case SingleAxisResetMoveMethod.Rapid_Table:
					return LocalizedStrings.LocStr.GetLocStr(2654);
				case SingleAxisResetMoveMethod.RapidNoSync:
					return LocalizedStrings.LocStr.GetLocStr(2691);
				default:
					return value.ToString();
			}
		}
		
		#region Standard values

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context) 
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) 
		{
			return true;
		}

		#endregion

		#region Type converter inheritance

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType) 
		{
			return destType == typeof(String);
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType) 
		{
			if (value == null)
				return base.ConvertTo(context, culture, value, destType);

			return GetDisplayString((SingleAxisResetMoveMethod)value);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType) 
		{
			return srcType == typeof(String);
		}

		/// <summary>
		/// Checks follow the order of GetDisplayString's cases, starting with System.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value) 
		{
			if (value == null)
				return base.ConvertFrom(context, culture, value);

			if ((String)value == GetDisplayString(SingleAxisResetMoveMethod.System))
				return SingleAxisResetMoveMethod.System;

			if ((String)value == GetDisplayString(SingleAxisResetMoveMethod.Microsteps))
				return SingleAxisResetMoveMethod.Microsteps;
			if ((String)value == GetDisplayString(SingleAxisResetMoveMethod.MS_Rapid))
				return SingleAxisResetMoveMethod.MS_Rapid;
			if ((String)value == GetDisplayString(SingleAxisResetMoveMethod.MS_LSPD))
				return SingleAxisResetMoveMethod.MS_LSPD;
			if ((String)value == GetDisplayString(SingleAxisResetMoveMethod.LSPD_Table))
				return SingleAxisResetMoveMethod.LSPD_Table;
			if ((String)value == GetDisplayString(SingleAxisResetMoveMethod.Rapid_Table))
				return SingleAxisResetMoveMethod.Rapid_Table;
			if ((String)value == GetDisplayString(SingleAxisResetMoveMethod.RapidNoSync))
				return SingleAxisResetMoveMethod.RapidNoSync;

			// Unmatched text falls back to System, not to Microsteps as in the move-method
			// converter.
			return SingleAxisResetMoveMethod.System;
		}
		#endregion
	}

	#endregion

    #region Rotary axis move method type converter

	/// <summary>
	/// Rotary counterpart of LinearAxisMoveMethodConverter over the same SingleAxisMoveMethod enum.
	/// Only the display strings differ, so one value can show different text depending on which
	/// converter a property uses.
	/// </summary>
	internal sealed class RotaryAxisMoveMethodConverter : EnumConverter 
	{
		public RotaryAxisMoveMethodConverter() : base(typeof(SingleAxisMoveMethod)) 
		{
		}

		/// <summary>
		/// LSPD_Table (2655) and RapidNoSync (2691) keep the linear numbers; the other four values
		/// use 4401 to 4404.
		/// </summary>
		public static string GetDisplayString(SingleAxisMoveMethod value)
		{
			switch (value)
			{
				case SingleAxisMoveMethod.Microsteps:
					return LocalizedStrings.LocStr.GetLocStr(4401);
				case SingleAxisMoveMethod.MS_Rapid:
					return LocalizedStrings.LocStr.GetLocStr(4402);
				case SingleAxisMoveMethod.MS_LSPD:
					return LocalizedStrings.LocStr.GetLocStr(4403);
				case SingleAxisMoveMethod.LSPD_Table:
					return LocalizedStrings.LocStr.GetLocStr(2655);
				case SingleAxisMoveMethod.Rapid_Table:
					return LocalizedStrings.LocStr.GetLocStr(4404);
				case SingleAxisMoveMethod.RapidNoSync:
					return LocalizedStrings.LocStr.GetLocStr(2691);
				default:
					return value.ToString();
			}
		}
		
		#region Standard values

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context) 
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) 
		{
			return true;
		}

		#endregion

		#region Type converter inheritance

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType) 
		{
			return destType == typeof(String);
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType) 
		{
			if (value == null)
				return base.ConvertTo(context, culture, value, destType);

			return GetDisplayString((SingleAxisMoveMethod)value);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType) 
		{
			return srcType == typeof(String);
		}

		/// <summary>
		/// This compares against this converter's own strings. Text produced by the linear
		/// converter for Microsteps, MS_Rapid, MS_LSPD or Rapid_Table matches here only if the
		/// localized texts happen to be equal; otherwise it falls back to Microsteps.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value) 
		{
			if (value == null)
				return base.ConvertFrom(context, culture, value);

			if ((String)value == GetDisplayString(SingleAxisMoveMethod.Microsteps))
				return SingleAxisMoveMethod.Microsteps;
			if ((String)value == GetDisplayString(SingleAxisMoveMethod.MS_Rapid))
				return SingleAxisMoveMethod.MS_Rapid;
			if ((String)value == GetDisplayString(SingleAxisMoveMethod.MS_LSPD))
				return SingleAxisMoveMethod.MS_LSPD;
			if ((String)value == GetDisplayString(SingleAxisMoveMethod.LSPD_Table))
				return SingleAxisMoveMethod.LSPD_Table;
			if ((String)value == GetDisplayString(SingleAxisMoveMethod.Rapid_Table))
				return SingleAxisMoveMethod.Rapid_Table;
			if ((String)value == GetDisplayString(SingleAxisMoveMethod.RapidNoSync))
				return SingleAxisMoveMethod.RapidNoSync;

			return SingleAxisMoveMethod.Microsteps;
		}
		#endregion
	}

	#endregion

    #region Rotary axis reset method type converter

	/// <summary>
	/// Rotary counterpart of LinearAxisResetMethodConverter: System plus the rotary texts of
	/// RotaryAxisMoveMethodConverter.
	/// </summary>
	internal sealed class RotaryAxisResetMethodConverter : EnumConverter 
	{
		public RotaryAxisResetMethodConverter() : base(typeof(SingleAxisResetMoveMethod)) 
		{
		}

		/// <summary>
		/// Uses the same string numbers as RotaryAxisMoveMethodConverter for the shared modes, with
		/// 1109 for System.
		/// </summary>
		public static string GetDisplayString(SingleAxisResetMoveMethod value)
		{
			switch (value)
			{
				case SingleAxisResetMoveMethod.System:
					return LocalizedStrings.LocStr.GetLocStr(1109);
				case SingleAxisResetMoveMethod.Microsteps:
					return LocalizedStrings.LocStr.GetLocStr(4401);
				case SingleAxisResetMoveMethod.MS_Rapid:
					return LocalizedStrings.LocStr.GetLocStr(4402);
				case SingleAxisResetMoveMethod.MS_LSPD:
					return LocalizedStrings.LocStr.GetLocStr(4403);
				case SingleAxisResetMoveMethod.LSPD_Table:
					return LocalizedStrings.LocStr.GetLocStr(2655);
				case SingleAxisResetMoveMethod.Rapid_Table:
					return LocalizedStrings.LocStr.GetLocStr(4404);
				case SingleAxisResetMoveMethod.RapidNoSync:
					return LocalizedStrings.LocStr.GetLocStr(2691);
				default:
					return value.ToString();
			}
		}
		
		#region Standard values

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context) 
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) 
		{
			return true;
		}

		#endregion

		#region Type converter inheritance

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType) 
		{
			return destType == typeof(String);
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType) 
		{
			if (value == null)
				return base.ConvertTo(context, culture, value, destType);

			return GetDisplayString((SingleAxisResetMoveMethod)value);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType) 
		{
			return srcType == typeof(String);
		}

		/// <summary>
		/// Checks System first, and unmatched text also yields System.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value) 
		{
			if (value == null)
				return base.ConvertFrom(context, culture, value);

			if ((String)value == GetDisplayString(SingleAxisResetMoveMethod.System))
				return SingleAxisResetMoveMethod.System;

			if ((String)value == GetDisplayString(SingleAxisResetMoveMethod.Microsteps))
				return SingleAxisResetMoveMethod.Microsteps;
			if ((String)value == GetDisplayString(SingleAxisResetMoveMethod.MS_Rapid))
				return SingleAxisResetMoveMethod.MS_Rapid;
			if ((String)value == GetDisplayString(SingleAxisResetMoveMethod.MS_LSPD))
				return SingleAxisResetMoveMethod.MS_LSPD;
			if ((String)value == GetDisplayString(SingleAxisResetMoveMethod.LSPD_Table))
				return SingleAxisResetMoveMethod.LSPD_Table;
			if ((String)value == GetDisplayString(SingleAxisResetMoveMethod.Rapid_Table))
				return SingleAxisResetMoveMethod.Rapid_Table;
			if ((String)value == GetDisplayString(SingleAxisResetMoveMethod.RapidNoSync))
				return SingleAxisResetMoveMethod.RapidNoSync;

			return SingleAxisResetMoveMethod.System;
		}
		#endregion
	}

	#endregion

    #region XYTable move mode type converter

	/// <summary>
	/// Converter for TwoAxisMoveMethod. Its eight cases include Optimized, OpenLoopOpt,
	/// OpenLoopInterpolated and Optimized_DDA, which the single-axis enums here do not list.
	/// </summary>
	internal sealed class XYTableMoveMethodConverter : EnumConverter 
	{
		public XYTableMoveMethodConverter() : base(typeof(TwoAxisMoveMethod)) 
		{
		}

		/// <summary>
		/// Microsteps, LSPD_Table, Rapid_Table and RapidNoSync use the linear single-axis string
		/// numbers; the four two-axis modes use 2748 to 2751.
		/// </summary>
		public static string GetDisplayString(TwoAxisMoveMethod value)
		{
			switch (value)
			{
				case TwoAxisMoveMethod.Microsteps:
					return LocalizedStrings.LocStr.GetLocStr(2653);
				case TwoAxisMoveMethod.Optimized:
					return LocalizedStrings.LocStr.GetLocStr(2749);
				case TwoAxisMoveMethod.OpenLoopOpt:
					return LocalizedStrings.LocStr.GetLocStr(2751);
				case TwoAxisMoveMethod.OpenLoopInterpolated:
					return LocalizedStrings.LocStr.GetLocStr(2750);
				case TwoAxisMoveMethod.Optimized_DDA:
					return LocalizedStrings.LocStr.GetLocStr(2748);
				case TwoAxisMoveMethod.LSPD_Table:
					return LocalizedStrings.LocStr.GetLocStr(2655);
				case TwoAxisMoveMethod.Rapid_Table:
					return LocalizedStrings.LocStr.GetLocStr(2654);
				case TwoAxisMoveMethod.RapidNoSync:
					return LocalizedStrings.LocStr.GetLocStr(2691);
				default:
					return value.ToString();
			}
		}

		#region Standard values

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context) 
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) 
		{
			return true;
		}

		#endregion

		#region Type converter inheritance

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType) 
		{
			return destType == typeof(String);
		}

        /// <summary>
        /// Requires a boxed TwoAxisMoveMethod; culture and destType are ignored as in the other
        /// converters.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (value == null)
				return base.ConvertTo(context, culture, value, destType);

			return GetDisplayString((TwoAxisMoveMethod)value);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType) 
		{
			return srcType == typeof(String);
		}

        /// <summary>
        /// Runs up to eight comparisons, each calling GetDisplayString and so LocalizedStrings
        /// again. Unmatched text costs all eight lookups before the fallback.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
		{
			if (value == null)
				return base.ConvertFrom(context, culture, value);

			if ((String)value == GetDisplayString(TwoAxisMoveMethod.Microsteps))
				return TwoAxisMoveMethod.Microsteps;
			if ((String)value == GetDisplayString(TwoAxisMoveMethod.Optimized))
				return TwoAxisMoveMethod.Optimized;
			if ((String)value == GetDisplayString(TwoAxisMoveMethod.OpenLoopOpt))
				return TwoAxisMoveMethod.OpenLoopOpt;
			if ((String)value == GetDisplayString(TwoAxisMoveMethod.OpenLoopInterpolated))
				return TwoAxisMoveMethod.OpenLoopInterpolated;
			if ((String)value == GetDisplayString(TwoAxisMoveMethod.Optimized_DDA))
				return TwoAxisMoveMethod.Optimized_DDA;
			if ((String)value == GetDisplayString(TwoAxisMoveMethod.LSPD_Table))
				return TwoAxisMoveMethod.LSPD_Table;
			if ((String)value == GetDisplayString(TwoAxisMoveMethod.Rapid_Table))
				return TwoAxisMoveMethod.Rapid_Table;
			if ((String)value == GetDisplayString(TwoAxisMoveMethod.RapidNoSync))
				return TwoAxisMoveMethod.RapidNoSync;

			// Unmatched text yields Microsteps.
			return TwoAxisMoveMethod.Microsteps;
		}

		#endregion
	}

	#endregion

    #region XYTable reset move mode type converter

	/// <summary>
	/// Reset counterpart over MoveMethod, a separate enum from TwoAxisMoveMethod that adds System.
	/// This file never converts a value of one enum into the other.
	/// </summary>
	internal sealed class XYTableResetMethodConverter : EnumConverter 
	{
		public XYTableResetMethodConverter() : base(typeof(MoveMethod)) 
		{
		}

		/// <summary>
		/// Uses the same string numbers as XYTableMoveMethodConverter for the shared names, plus
		/// 1109 for System.
		/// </summary>
		public static string GetDisplayString(MoveMethod value)
		{
			switch (value)
			{
				case MoveMethod.System:
					return LocalizedStrings.LocStr.GetLocStr(1109);
				case MoveMethod.Microsteps:
					return LocalizedStrings.LocStr.GetLocStr(2653);
				case MoveMethod.Optimized:
					return LocalizedStrings.LocStr.GetLocStr(2749);
				case MoveMethod.OpenLoopOpt:
					return LocalizedStrings.LocStr.GetLocStr(2751);
				case MoveMethod.OpenLoopInterpolated:
					return LocalizedStrings.LocStr.GetLocStr(2750);
				case MoveMethod.Optimized_DDA:
					return LocalizedStrings.LocStr.GetLocStr(2748);
				case MoveMethod.LSPD_Table:
					return LocalizedStrings.LocStr.GetLocStr(2655);
				case MoveMethod.Rapid_Table:
					return LocalizedStrings.LocStr.GetLocStr(2654);
				case MoveMethod.RapidNoSync:
					return LocalizedStrings.LocStr.GetLocStr(2691);
				default:
					return value.ToString();
			}
		}

		#region Standard values

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context) 
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) 
		{
			return true;
		}

		#endregion

		#region Type converter inheritance

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType) 
		{
			return destType == typeof(String);
		}

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (value == null)
				return base.ConvertTo(context, culture, value, destType);

			return GetDisplayString((MoveMethod)value);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType) 
		{
			return srcType == typeof(String);
		}

        /// <summary>
        /// System is checked first and is also the fallback, so both its own text and any unknown
        /// text yield System.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
		{
			if (value == null)
				return base.ConvertFrom(context, culture, value);

			if ((String)value == GetDisplayString(MoveMethod.System))
				return MoveMethod.System;
			if ((String)value == GetDisplayString(MoveMethod.Microsteps))
				return MoveMethod.Microsteps;
			if ((String)value == GetDisplayString(MoveMethod.Optimized))
				return MoveMethod.Optimized;
			if ((String)value == GetDisplayString(MoveMethod.OpenLoopOpt))
				return MoveMethod.OpenLoopOpt;
			if ((String)value == GetDisplayString(MoveMethod.OpenLoopInterpolated))
				return MoveMethod.OpenLoopInterpolated;
			if ((String)value == GetDisplayString(MoveMethod.Optimized_DDA))
				return MoveMethod.Optimized_DDA;
			if ((String)value == GetDisplayString(MoveMethod.LSPD_Table))
				return MoveMethod.LSPD_Table;
			if ((String)value == GetDisplayString(MoveMethod.Rapid_Table))
				return MoveMethod.Rapid_Table;
			if ((String)value == GetDisplayString(MoveMethod.RapidNoSync))
				return MoveMethod.RapidNoSync;

			return MoveMethod.System;
		}

		#endregion
	}

	#endregion

    #region XYTable motion sequence type converter

	/// <summary>
	/// Converter for XYTableMotionSequence, whose switch names three values.
	/// </summary>
	internal sealed class XYTableMotionSequenceConverter : EnumConverter 
	{
		public XYTableMotionSequenceConverter() : base(typeof(XYTableMotionSequence)) 
		{
		}

		/// <summary>
		/// Uses numbers 2658 to 2660, but the cases are not in numeric order:
		/// PerpToHatchSubContourParallel comes first and uses 2660.
		/// </summary>
		public static string GetDisplayString(XYTableMotionSequence value)
		{
			switch (value)
			{
				case XYTableMotionSequence.PerpToHatchSubContourParallel:
					return LocalizedStrings.LocStr.GetLocStr(2660);
				case XYTableMotionSequence.PerpToHatch:
					return LocalizedStrings.LocStr.GetLocStr(2658);
				case XYTableMotionSequence.PerpAndHatchSimultaneous:
					return LocalizedStrings.LocStr.GetLocStr(2659);
				default:
					return value.ToString();
			}
		}
		
		#region Standard values

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context) 
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) 
		{
			return true;
		}

		#endregion

		#region Type converter inheritance

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType) 
		{
			return destType == typeof(String);
		}

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (value == null)
				return base.ConvertTo(context, culture, value, destType);

			return GetDisplayString((XYTableMotionSequence)value);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType) 
		{
			return srcType == typeof(String);
		}

        /// <summary>
        /// Checks PerpToHatchSubContourParallel first, but the fallback below is PerpToHatch, the
        /// second value checked.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
		{
			if (value == null)
				return base.ConvertFrom(context, culture, value);

			if ((String)value == GetDisplayString(XYTableMotionSequence.PerpToHatchSubContourParallel))
				return XYTableMotionSequence.PerpToHatchSubContourParallel;
			if ((String)value == GetDisplayString(XYTableMotionSequence.PerpToHatch))
				return XYTableMotionSequence.PerpToHatch;
			if ((String)value == GetDisplayString(XYTableMotionSequence.PerpAndHatchSimultaneous))
				return XYTableMotionSequence.PerpAndHatchSimultaneous;

			// Unlike the other converters here, the fallback is not the first value compared:
			// unmatched text yields PerpToHatch.
			return XYTableMotionSequence.PerpToHatch;
		}

		#endregion
	}

	#endregion

}
