using System;
using System.ComponentModel;
using System.Globalization;

using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;
using CalriNo.LECCommonLib;

namespace CalriNo.MarkerLib.NET
{
	#region UserOutputPortConverter
	/// <summary>
	/// User output port converter.
	/// </summary>
	internal sealed class UserOutputPortConverter : EnumConverter
	{
		/// <summary>
		/// The base EnumConverter is given the enum type, and it uses that type to build the
		/// standard values list.
		/// </summary>
		public UserOutputPortConverter() : base(typeof(UserOutputPort))
		{
		}

		/// <summary>
		/// Return a string display value for the specified value.
		/// </summary>
		/// <remarks>
		/// This is a static method.
		/// </remarks>
		/// <param name="value">The value to convert.</param>
		/// <returns>A string display value.</returns>
		public static string GetDisplayString(UserOutputPort value)
		{
			// These labels are fixed English text, not localized, so they read the same in every
			// UI language. ConvertFrom parses by calling this same method, so changing a label
			// here changes what ConvertFrom accepts.
			switch (value)
			{
				case UserOutputPort.uPortUserOut1: return "User Out 1";
				case UserOutputPort.uPortUserOut2: return "User Out 2";
				case UserOutputPort.uPortUserOut3: return "User Out 3";
				case UserOutputPort.uPortUserOut4: return "User Out 4";
				case UserOutputPort.uPortUserOut5: return "User Out 5";
				case UserOutputPort.uPortUserOut6: return "User Out 6";
				case UserOutputPort.uPortUserOut7: return "User Out 7";
				case UserOutputPort.uPortUserOut8: return "User Out 8";
				case UserOutputPort.uPortUserOut9: return "User Out 9";
				case UserOutputPort.uPortUserOut10: return "User Out 10";
				case UserOutputPort.uPortUserOut11: return "User Out 11";
				case UserOutputPort.uPortUserOut12: return "User Out 12";
				case UserOutputPort.uPortUserOut13: return "User Out 13";
				case UserOutputPort.uPortUserOut14: return "User Out 14";
				case UserOutputPort.uPortUserOut15: return "User Out 15";
				case UserOutputPort.uPortUserOut16: return "User Out 16";
				case UserOutputPort.uPortUserOut17: return "User Out 17";
				case UserOutputPort.uPortUserOut18: return "User Out 18";
				case UserOutputPort.uPortUserOut19: return "User Out 19";
				case UserOutputPort.uPortUserOut20: return "User Out 20";
				// A value outside uPortUserOut1 to uPortUserOut20, such as an undefined number cast to the enum,
				// shows as its enum text. ConvertFrom does not map that text back.
				default: return value.ToString();
			}
		}

		/// <summary>
		/// Determine if this object supports a standard set of values that can always be picked
		/// from a combo box.
		/// Overrides the GetStandardValuesSupported method of TypeConverter.
		/// </summary>
		/// <param name="context">A type descriptor through which additional
		/// context can be provided.</param>
		/// <returns>True if it supports standard values.</returns>
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			// EnumConverter supplies every member of the enum as a standard value. The grid
			// displays each one through ConvertTo, so each member is shown by its display label
			// and not by its identifier.
			return true;
		}

		/// <summary>
		/// Determine if the list of standard values returned from
		/// GetStandardValues is an exclusive list.
		/// Overrides the GetStandardValuesExclusive method of TypeConverter.
		/// </summary>
		/// <param name="context">A type descriptor through which additional
		/// context can be provided.</param>
		/// <returns>True if it is an exclusive list.</returns>
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			// An exclusive list restricts the grid to a drop-down, so in normal editing the
			// strings that reach ConvertFrom are labels this converter produced itself.
			return true;
		}

		/// <summary>
		/// Determine if this converter can convert an object in the given source
		/// type to the native type of the converter.
		/// Overrides the CanConvertTo method of TypeConverter.
		/// </summary>
		/// <param name="context">A type descriptor through which additional
		/// context can be provided.</param>
		/// <param name="destType">A System.Type that represents the type to convert to.
		/// </param>
		/// <returns>True if destType is a string, otherwise false.</returns>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
		{
			// Only string is offered. ConvertTo ignores destType and always returns a string, so
			// callers must not ask for any other type.
			return destType == typeof(string);
		}

		/// <summary>
		/// Convert the given value to the specified type.
		/// Overrides the ConvertTo method of TypeConverter.
		/// </summary>
		/// <param name="context">A type descriptor through which additional
		/// context can be provided.</param>
		/// <param name="culture">A CultureInfo class. If null then the culture is
		/// taken from the current thread.</param>
		/// <param name="value">The value to convert.</param>
		/// <param name="destType">A Type that represents the type to convert to.</param>
		/// <returns>The converted value.</returns>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture,
			object value, Type destType)
		{
			// Null is passed to the base converter before the enum cast is attempted, because
			// casting null to a value type would throw.
			if (value == null)
				return base.ConvertTo(context, culture, value, destType);

			// The culture argument is not used here. The label depends only on GetDisplayString.
			return GetDisplayString((UserOutputPort)value);
		}

		/// <summary>
		/// Returns whether this converter can convert an object of the given type
		/// to the type of this converter.
		/// Overrides the CanConvertFrom method of TypeConverter.
		/// </summary>
		/// <param name="context">A type descriptor through which additional
		/// context can be provided.</param>
		/// <param name="srcType">A Type that represents the type to convert from.
		/// </param>
		/// <returns>True if srcType is a string, otherwise false.</returns>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
		{
			// Only string input is accepted. ConvertFrom casts value to string directly, so a
			// non-string argument would throw an InvalidCastException.
			return srcType == typeof(string);
		}

		/// <summary>
		/// Convert a string to the user output port enum type.
		/// Overrides the ConvertFrom method of TypeConverter.
		/// </summary>
		/// <param name="context">A type descriptor through which additional
		/// context can be provided.</param>
		/// <param name="culture">A CultureInfo class. If null then the culture is
		/// taken from the current thread.</param>
		/// <param name="value">The value to convert to an enum.</param>
		/// <returns>An enum for a valid input string, otherwise UserOutputPort.uPortUserOut1.
		/// </returns>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo
			culture, object value)
		{
			// Null is left to the base converter so that it never reaches the string casts below.
			if (value == null)
				return base.ConvertFrom(context, culture, value);

			// Matching uses string.Equals, which is ordinal and case-sensitive. "user out 1", or a
			// label with extra spaces, will not match and falls through to the uPortUserOut1 default.
			if (((string)value).Equals(GetDisplayString(UserOutputPort.uPortUserOut1)))
				return UserOutputPort.uPortUserOut1;

			if (((string)value).Equals(GetDisplayString(UserOutputPort.uPortUserOut2)))
				return UserOutputPort.uPortUserOut2;

			if (((string)value).Equals(GetDisplayString(UserOutputPort.uPortUserOut3)))
				return UserOutputPort.uPortUserOut3;

			if (((string)value).Equals(GetDisplayString(UserOutputPort.uPortUserOut4)))
				return UserOutputPort.uPortUserOut4;

			if (((string)value).Equals(GetDisplayString(UserOutputPort.uPortUserOut5)))
				return UserOutputPort.uPortUserOut5;

			if (((string)value).Equals(GetDisplayString(UserOutputPort.uPortUserOut6)))
				return UserOutputPort.uPortUserOut6;

			if (((string)value).Equals(GetDisplayString(UserOutputPort.uPortUserOut7)))
				return UserOutputPort.uPortUserOut7;

			if (((string)value).Equals(GetDisplayString(UserOutputPort.uPortUserOut8)))
				return UserOutputPort.uPortUserOut8;

			if (((string)value).Equals(GetDisplayString(UserOutputPort.uPortUserOut9)))
				return UserOutputPort.uPortUserOut9;

			if (((string)value).Equals(GetDisplayString(UserOutputPort.uPortUserOut10)))
				return UserOutputPort.uPortUserOut10;

			if (((string)value).Equals(GetDisplayString(UserOutputPort.uPortUserOut11)))
				return UserOutputPort.uPortUserOut11;

			if (((string)value).Equals(GetDisplayString(UserOutputPort.uPortUserOut12)))
				return UserOutputPort.uPortUserOut12;

			if (((string)value).Equals(GetDisplayString(UserOutputPort.uPortUserOut13)))
				return UserOutputPort.uPortUserOut13;

			if (((string)value).Equals(GetDisplayString(UserOutputPort.uPortUserOut14)))
				return UserOutputPort.uPortUserOut14;

			if (((string)value).Equals(GetDisplayString(UserOutputPort.uPortUserOut15)))
				return UserOutputPort.uPortUserOut15;

			if (((string)value).Equals(GetDisplayString(UserOutputPort.uPortUserOut16)))
				return UserOutputPort.uPortUserOut16;

			if (((string)value).Equals(GetDisplayString(UserOutputPort.uPortUserOut17)))
				return UserOutputPort.uPortUserOut17;

			if (((string)value).Equals(GetDisplayString(UserOutputPort.uPortUserOut18)))
				return UserOutputPort.uPortUserOut18;
			
			if (((string)value).Equals(GetDisplayString(UserOutputPort.uPortUserOut19)))
				return UserOutputPort.uPortUserOut19;
			
			if (((string)value).Equals(GetDisplayString(UserOutputPort.uPortUserOut20)))
				return UserOutputPort.uPortUserOut20;
			
			// Any unrecognised text becomes uPortUserOut1 and no exception is raised. As a result, a
			// mistyped value silently selects port 1.
			return UserOutputPort.uPortUserOut1;
		}
	}

	#endregion UserOutputPortConverter

	#region SC1UserInputPortConverter
	/// <summary>
	/// SC1 User input port converter.
	/// </summary>
	internal sealed class SC1UserInputPortConverter : EnumConverter
	{
		/// <summary>
		/// The base constructor binds this converter to SC1UserInputPort, which supplies the
		/// drop-down members.
		/// </summary>
		public SC1UserInputPortConverter() : base(typeof(SC1UserInputPort))
		{
		}

		/// <summary>
		/// Return a string display value for the specified value.
		/// </summary>
		/// <remarks>
		/// This is a static method.
		/// </remarks>
		/// <param name="value">The value to convert.</param>
		/// <returns>A string display value.</returns>
		public static string GetDisplayString(SC1UserInputPort value)
		{
			// The labels are fixed English text, and this method is the single source of truth for
			// both display and parsing.
			switch (value)
			{
				case SC1UserInputPort.sc1PortStartMark: return "Start Mark";
				case SC1UserInputPort.sc1PortUserIn1: return "User In 1";
				case SC1UserInputPort.sc1PortUserIn2: return "User In 2";
				case SC1UserInputPort.sc1PortUserIn3: return "User In 3";
				case SC1UserInputPort.sc1PortUserIn4: return "User In 4";
				// An undefined value shows its enum text. ConvertFrom does not accept that text
				// and would return sc1PortUserIn1 instead.
				default: return value.ToString();
			}
		}

		/// <summary>
		/// Determine if this object supports a standard set of values that can always be picked
		/// from a combo box.
		/// Overrides the GetStandardValuesSupported method of TypeConverter.
		/// </summary>
		/// <param name="context">A type descriptor through which additional
		/// context can be provided.</param>
		/// <returns>True if it supports standard values.</returns>
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		/// <summary>
		/// Determine if the list of standard values returned from
		/// GetStandardValues is an exclusive list.
		/// Overrides the GetStandardValuesExclusive method of TypeConverter.
		/// </summary>
		/// <param name="context">A type descriptor through which additional
		/// context can be provided.</param>
		/// <returns>True if it is an exclusive list.</returns>
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}

		/// <summary>
		/// Determine if this converter can convert an object in the given source
		/// type to the native type of the converter.
		/// Overrides the CanConvertTo method of TypeConverter.
		/// </summary>
		/// <param name="context">A type descriptor through which additional
		/// context can be provided.</param>
		/// <param name="destType">A System.Type that represents the type to convert to.
		/// </param>
		/// <returns>True if destType is a string, otherwise false.</returns>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
		{
			return destType == typeof(string);
		}

		/// <summary>
		/// Convert the given value to the specified type.
		/// Overrides the ConvertTo method of TypeConverter.
		/// </summary>
		/// <param name="context">A type descriptor through which additional
		/// context can be provided.</param>
		/// <param name="culture">A CultureInfo class. If null then the culture is
		/// taken from the current thread.</param>
		/// <param name="value">The value to convert.</param>
		/// <param name="destType">A Type that represents the type to convert to.</param>
		/// <returns>The converted value.</returns>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture,
			object value, Type destType)
		{
			if (value == null)
				return base.ConvertTo(context, culture, value, destType);

			return GetDisplayString((SC1UserInputPort)value);
		}

		/// <summary>
		/// Returns whether this converter can convert an object of the given type
		/// to the type of this converter.
		/// Overrides the CanConvertFrom method of TypeConverter.
		/// </summary>
		/// <param name="context">A type descriptor through which additional
		/// context can be provided.</param>
		/// <param name="srcType">A Type that represents the type to convert from.
		/// </param>
		/// <returns>True if srcType is a string, otherwise false.</returns>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
		{
			return srcType == typeof(string);
		}

		/// <summary>
		/// Convert a string to the SC1 user input port enum type.
		/// Overrides the ConvertFrom method of TypeConverter.
		/// </summary>
		/// <param name="context">A type descriptor through which additional
		/// context can be provided.</param>
		/// <param name="culture">A CultureInfo class. If null then the culture is
		/// taken from the current thread.</param>
		/// <param name="value">The value to convert to an enum.</param>
		/// <returns>An enum for a valid input string, otherwise SC1UserInputPort.sc1PortUserIn1.
		/// </returns>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo
			culture, object value)
		{
			if (value == null)
				return base.ConvertFrom(context, culture, value);

			// sc1PortStartMark is tested first, but every label is distinct, so the order of these tests
			// does not affect the result.
			if (((string)value).Equals(GetDisplayString(SC1UserInputPort.sc1PortStartMark)))
				return SC1UserInputPort.sc1PortStartMark;

			if (((string)value).Equals(GetDisplayString(SC1UserInputPort.sc1PortUserIn1)))
				return SC1UserInputPort.sc1PortUserIn1;

			if (((string)value).Equals(GetDisplayString(SC1UserInputPort.sc1PortUserIn2)))
				return SC1UserInputPort.sc1PortUserIn2;

			if (((string)value).Equals(GetDisplayString(SC1UserInputPort.sc1PortUserIn3)))
				return SC1UserInputPort.sc1PortUserIn3;

			if (((string)value).Equals(GetDisplayString(SC1UserInputPort.sc1PortUserIn4)))
				return SC1UserInputPort.sc1PortUserIn4;

			// Unmatched text defaults to sc1PortUserIn1, not to sc1PortStartMark, even though sc1PortStartMark
			// is the first member this converter lists.
			return SC1UserInputPort.sc1PortUserIn1;
		}
	}

	#endregion SC1UserInputPortConverter

	#region SC1UserOutputPortConverter
	/// <summary>
	/// User output port converter.
	/// </summary>
	internal sealed class SC1UserOutputPortConverter : EnumConverter
	{
		/// <summary>
		/// The base constructor binds this converter to SC1UserOutputPort. That enum is separate
		/// from UserOutputPort, although both share the same labels.
		/// </summary>
		public SC1UserOutputPortConverter() : base(typeof(SC1UserOutputPort))
		{
		}

		/// <summary>
		/// Return a string display value for the specified value.
		/// </summary>
		/// <remarks>
		/// This is a static method.
		/// </remarks>
		/// <param name="value">The value to convert.</param>
		/// <returns>A string display value.</returns>
		public static string GetDisplayString(SC1UserOutputPort value)
		{
			// These labels are identical to the first four labels of UserOutputPortConverter. They
			// are kept apart only by which converter a property uses, so the two enums cannot be
			// told apart by their text.
			switch (value)
			{
				case SC1UserOutputPort.sc1PortUserOut1: return "User Out 1";
				case SC1UserOutputPort.sc1PortUserOut2: return "User Out 2";
				case SC1UserOutputPort.sc1PortUserOut3: return "User Out 3";
				case SC1UserOutputPort.sc1PortUserOut4: return "User Out 4";
				// Values other than sc1PortUserOut1 to sc1PortUserOut4 show their enum text and do not convert back.
				default: return value.ToString();
			}
		}

		/// <summary>
		/// Determine if this object supports a standard set of values that can always be picked
		/// from a combo box.
		/// Overrides the GetStandardValuesSupported method of TypeConverter.
		/// </summary>
		/// <param name="context">A type descriptor through which additional
		/// context can be provided.</param>
		/// <returns>True if it supports standard values.</returns>
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		/// <summary>
		/// Determine if the list of standard values returned from
		/// GetStandardValues is an exclusive list.
		/// Overrides the GetStandardValuesExclusive method of TypeConverter.
		/// </summary>
		/// <param name="context">A type descriptor through which additional
		/// context can be provided.</param>
		/// <returns>True if it is an exclusive list.</returns>
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}

		/// <summary>
		/// Determine if this converter can convert an object in the given source
		/// type to the native type of the converter.
		/// Overrides the CanConvertTo method of TypeConverter.
		/// </summary>
		/// <param name="context">A type descriptor through which additional
		/// context can be provided.</param>
		/// <param name="destType">A System.Type that represents the type to convert to.
		/// </param>
		/// <returns>True if destType is a string, otherwise false.</returns>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
		{
			return destType == typeof(string);
		}

		/// <summary>
		/// Convert the given value to the specified type.
		/// Overrides the ConvertTo method of TypeConverter.
		/// </summary>
		/// <param name="context">A type descriptor through which additional
		/// context can be provided.</param>
		/// <param name="culture">A CultureInfo class. If null then the culture is
		/// taken from the current thread.</param>
		/// <param name="value">The value to convert.</param>
		/// <param name="destType">A Type that represents the type to convert to.</param>
		/// <returns>The converted value.</returns>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture,
			object value, Type destType)
		{
			if (value == null)
				return base.ConvertTo(context, culture, value, destType);

			return GetDisplayString((SC1UserOutputPort)value);
		}

		/// <summary>
		/// Returns whether this converter can convert an object of the given type
		/// to the type of this converter.
		/// Overrides the CanConvertFrom method of TypeConverter.
		/// </summary>
		/// <param name="context">A type descriptor through which additional
		/// context can be provided.</param>
		/// <param name="srcType">A Type that represents the type to convert from.
		/// </param>
		/// <returns>True if srcType is a string, otherwise false.</returns>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
		{
			return srcType == typeof(string);
		}

		/// <summary>
		/// Convert a string to the user output port enum type.
		/// Overrides the ConvertFrom method of TypeConverter.
		/// </summary>
		/// <param name="context">A type descriptor through which additional
		/// context can be provided.</param>
		/// <param name="culture">A CultureInfo class. If null then the culture is
		/// taken from the current thread.</param>
		/// <param name="value">The value to convert to an enum.</param>
		/// <returns>An enum for a valid input string, otherwise SC1UserOutputPort.sc1PortUserOut1.
		/// </returns>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo
			culture, object value)
		{
			if (value == null)
				return base.ConvertFrom(context, culture, value);

			if (((string)value).Equals(GetDisplayString(SC1UserOutputPort.sc1PortUserOut1)))
				return SC1UserOutputPort.sc1PortUserOut1;

			if (((string)value).Equals(GetDisplayString(SC1UserOutputPort.sc1PortUserOut2)))
				return SC1UserOutputPort.sc1PortUserOut2;

			if (((string)value).Equals(GetDisplayString(SC1UserOutputPort.sc1PortUserOut3)))
				return SC1UserOutputPort.sc1PortUserOut3;

			if (((string)value).Equals(GetDisplayString(SC1UserOutputPort.sc1PortUserOut4)))
				return SC1UserOutputPort.sc1PortUserOut4;

			// Unmatched text, including "User Out 5" and higher from the wider port enum, becomes
			// sc1PortUserOut1.
			return SC1UserOutputPort.sc1PortUserOut1;
		}
	}

	#endregion SC1UserOutputPortConverter

	#region SerializeResetModeConverter
	/// <summary>
	/// SerializeResetMode Converter.
	/// </summary>
	internal sealed class SerializeResetModeConverter : EnumConverter
	{
		/// <summary>
		/// This converter has no static label method, so the label text lives only in ConvertTo and
		/// ConvertFrom. The two switches must be edited together.
		/// </summary>
		public SerializeResetModeConverter() : base(typeof(SerializeResetMode))
		{
		}

		/// <summary>
		/// Determine if this object supports a standard set of values that can always be picked
		/// from a combo box.
		/// Overrides the GetStandardValuesSupported method of TypeConverter.
		/// </summary>
		/// <param name="context">A type descriptor through which additional
		/// context can be provided.</param>
		/// <returns>True if it supports standard values.</returns>
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		/// <summary>
		/// Determine if the list of standard values returned from
		/// GetStandardValues is an exclusive list.
		/// Overrides the GetStandardValuesExclusive method of TypeConverter.
		/// </summary>
		/// <param name="context">A type descriptor through which additional
		/// context can be provided.</param>
		/// <returns>True if it is an exclusive list.</returns>
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}

		/// <summary>
		/// Determine if this converter can convert an object in the given source
		/// type to the native type of the converter.
		/// Overrides the CanConvertTo method of TypeConverter.
		/// </summary>
		/// <param name="context">A type descriptor through which additional
		/// context can be provided.</param>
		/// <param name="destType">A System.Type that represents the type to convert to.
		/// </param>
		/// <returns>True if destType is a string, otherwise false.</returns>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
		{
			return destType == typeof(string);
		}

		/// <summary>
		/// Convert the given value to the specified type.
		/// Overrides the ConvertTo method of TypeConverter.
		/// </summary>
		/// <param name="context">A type descriptor through which additional
		/// context can be provided.</param>
		/// <param name="culture">A CultureInfo class. If null then the culture is
		/// taken from the current thread.</param>
		/// <param name="value">The value to convert.</param>
		/// <param name="destType">A Type that represents the type to convert to.</param>
		/// <returns>The converted value.</returns>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture,
			object value, Type destType)
		{
			if (value == null)
				return base.ConvertTo(context, culture, value, destType);

			// The labels are looked up at the moment of conversion, so they follow whatever
			// language LocStr is serving at that time.
			switch ((SerializeResetMode)value)
			{
				case SerializeResetMode.DELETE:
					return LocStr.GetLocStr(2456); // "Delete"
				case SerializeResetMode.SerializeResetNone:
					return LocStr.GetLocStr(1673); // "None"
				case SerializeResetMode.RESET:
					return LocStr.GetLocStr(2455); // "Reset"
				case SerializeResetMode.INLINE:
					return LocStr.GetLocStr(2457); // "InLine"
				default:
					// An undefined value shows its enum text, which ConvertFrom maps to NO_RESET.
					return value.ToString();
			}
		}

		/// <summary>
		/// Returns whether this converter can convert an object of the given type
		/// to the type of this converter.
		/// Overrides the CanConvertFrom method of TypeConverter.
		/// </summary>
		/// <param name="context">A type descriptor through which additional
		/// context can be provided.</param>
		/// <param name="srcType">A Type that represents the type to convert from.
		/// </param>
		/// <returns>True if srcType is a string, otherwise false.</returns>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
		{
			return srcType == typeof(string);
		}

		/// <summary>
		/// Convert a string to the SerializeResetMode enum type.
		/// Overrides the ConvertFrom method of TypeConverter.
		/// </summary>
		/// <param name="context">A type descriptor through which additional
		/// context can be provided.</param>
		/// <param name="culture">A CultureInfo class. If null then the culture is
		/// taken from the current thread.</param>
		/// <param name="value">The value to convert to an SerializeResetMode enum.</param>
		/// <returns>An enum for a valid input string, otherwise SerializeResetMode.SerializeResetNone.
		/// </returns>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo
			culture, object value)
		{
			if (value == null)
				return base.ConvertFrom(context, culture, value);

			// Each test compares against a fresh LocStr lookup. A label stored while the UI used
			// one language will not match after a language change and will fall through to
			// NO_RESET.
			if ((string)value == LocStr.GetLocStr(2456)) // "Delete"
				return SerializeResetMode.DELETE;

			if ((string)value == LocStr.GetLocStr(1673)) // "None"
				return SerializeResetMode.SerializeResetNone;

			if ((string)value == LocStr.GetLocStr(2455)) // "Reset"
				return SerializeResetMode.RESET;

			if ((string)value == LocStr.GetLocStr(2457)) // "InLine"
				return SerializeResetMode.INLINE;

			// Unmatched text becomes NO_RESET, so unknown input leaves the serial number without a
			// reset instead of deleting or resetting it.
			return SerializeResetMode.SerializeResetNone;
		}
	}

	#endregion SerializeResetModeConverter

	#region TextConfigConverter
	/// <summary>
	/// TextConfig Converter.
	/// </summary>
	/// <remarks>
	/// Used for accessing properties that are multi-selectable.  The type must be defined
	/// as an Enumeration type where each non-zero entry is represented by a bit in a 2's
	/// complement binary number.
	/// </remarks>
	internal sealed class TextConfigConverter : EnumConverter
	{
		/// <summary>
		/// The base constructor binds this converter to TextConfig, and the grid offers its members
		/// as a read-only list.
		/// </summary>
		public TextConfigConverter() : base(typeof(TextConfig))
		{
		}

		/// <summary>
		/// Return a string display value for the specified value.
		/// </summary>
		/// <remarks>
		/// This is a static method.
		/// </remarks>
		/// <param name="value">The value to convert.</param>
		/// <returns>A string display value.</returns>
		public static string GetDisplayString(TextConfig value)
		{
			// Each member has its own localized label. Despite the class remarks about flags, this
			// switch matches whole values only, so a combination of bits shows its enum text.
			switch (value)
			{
				case TextConfig.linearNormal: return LocStr.GetLocStr(3309);
				case TextConfig.linearSymmetrical: return LocStr.GetLocStr(3311);
				case TextConfig.linearOutlined: return LocStr.GetLocStr(3314);
				case TextConfig.linearDoubleOutlined: return LocStr.GetLocStr(3308);
				case TextConfig.linearInverted: return LocStr.GetLocStr(3310);
				case TextConfig.linearInvertedSymmetrical: return LocStr.GetLocStr(3307);
				case TextConfig.linearUniformOutline: return LocStr.GetLocStr(3349);
				// Values without their own case, including combinations of bits, fall back to
				// value.ToString().
				default: return value.ToString();
			}
		}

		/// <summary>
		/// Determine if this object supports a standard set of values that can always be picked
		/// from a combo box.
		/// Overrides the GetStandardValuesSupported method of TypeConverter.
		/// </summary>
		/// <param name="context">A type descriptor through which additional
		/// context can be provided.</param>
		/// <returns>True if it supports standard values.</returns>
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		/// <summary>
		/// Determine if the list of standard values returned from
		/// GetStandardValues is an exclusive list.
		/// Overrides the GetStandardValuesExclusive method of TypeConverter.
		/// </summary>
		/// <param name="context">A type descriptor through which additional
		/// context can be provided.</param>
		/// <returns>True if it is an exclusive list.</returns>
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}

		/// <summary>
		/// Determine if this converter can convert an object in the given source
		/// type to the native type of the converter.
		/// Overrides the CanConvertTo method of TypeConverter.
		/// </summary>
		/// <param name="context">A type descriptor through which additional
		/// context can be provided.</param>
		/// <param name="destType">A System.Type that represents the type to convert to.
		/// </param>
		/// <returns>True if destType is a string, otherwise false.</returns>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
		{
			return destType == typeof(string);
		}

		/// <summary>
		/// Convert the given value to the specified type.
		/// Overrides the ConvertTo method of TypeConverter.
		/// </summary>
		/// <param name="context">A type descriptor through which additional
		/// context can be provided.</param>
		/// <param name="culture">A CultureInfo class. If null then the culture is
		/// taken from the current thread.</param>
		/// <param name="value">The value to convert.</param>
		/// <param name="destType">A Type that represents the type to convert to.</param>
		/// <returns>The converted value.</returns>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture,
			object value, Type destType)
		{
			if (value == null)
				return base.ConvertTo(context, culture, value, destType);

			// The enum cast requires value to be a boxed TextConfig. Any other non-null object
			// would throw an InvalidCastException.
			return GetDisplayString((TextConfig)value);
		}

		/// <summary>
		/// Returns whether this converter can convert an object of the given type
		/// to the type of this converter.
		/// Overrides the CanConvertFrom method of TypeConverter.
		/// </summary>
		/// <param name="context">A type descriptor through which additional
		/// context can be provided.</param>
		/// <param name="srcType">A Type that represents the type to convert from.
		/// </param>
		/// <returns>Always false.</returns>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
		{
			// No string is ever parsed back into a TextConfig. A value can only be chosen as one
			// of the standard values, never typed.
			return false;
		}
	}

	#endregion TextConfigConverter

	#region LECFontStyleConverter
	/// <summary>
	/// LECFontStyle Converter.
	/// </summary>
	/// <remarks>
	/// Used for accessing properties that are multi-selectable.  The type must be defined
	/// as an Enumeration type where each non-zero entry is represented by a bit in a 2's
	/// complement binary number.
	/// </remarks>
	internal sealed class LECFontStyleConverter : EnumConverter
	{
		/// <summary>
		/// The base constructor binds this converter to LECFontStyle. GetNames below also depends
		/// on this exact type.
		/// </summary>
		public LECFontStyleConverter() : base(typeof(LECFontStyle))
		{
		}

		/// <summary>
		/// Return a string display value for the specified value.
		/// </summary>
		/// <remarks>
		/// This is a static method.
		/// </remarks>
		/// <param name="value">The value to convert.</param>
		/// <returns>A string display value.</returns>
		public static string GetDisplayString(LECFontStyle value)
		{
			// Converting through Convert.ChangeType lets the flag value be read as a plain int, so
			// each bit can be tested with a mask below. Bold combined with Italic, for example,
			// gives an int with both of their bits set.
			int intValue = (int)Convert.ChangeType(value,typeof(int));

			// Zero has no bits for the loop to find, so it needs its own label. Without this check
			// a zero value would fall through to value.ToString().
			if (intValue == 0)
				return LocStr.GetLocStr(3331); // "None"

			// Need a special routine to retrieve the display strings because
			// of the way we are using enumerations to form a bit mask.  This
			// routine will check each possible bit.
			bool bFirstTime = false;

			// This default survives only when no named member shares a bit with the value. In that
			// case the output is the enum's own English text, not a localized label.
			string strDisplay = value.ToString(); // Default to English
			Type istype = typeof(LECFontStyle);
			// Enum.GetNames returns the members ordered by their underlying value. That order is
			// the order in which the labels are joined, so Bold, Italic displays as "Bold, Italic"
			// whatever order the flags were set in.
			string[] names = Enum.GetNames(istype);
			foreach (string name in names)
			{
				// Every name parses back to a defined member, so this parse does not fail for
				// names taken from GetNames.
				LECFontStyle style = (LECFontStyle)Enum.Parse(istype,name);
				int intStyle = (int)Convert.ChangeType(style,typeof(int));
				// A member whose int value is zero never passes this test. None is therefore never
				// appended to a non-empty list, and it only appears through the zero check above.
				// A member with several bits set is listed if it shares any one bit with the
				// value.
				if ((intStyle & intValue) != 0)
				{
					// The first matching label replaces the English default, and each later label
					// is appended after a comma and a space.
					if (!bFirstTime)
					{
						bFirstTime = true;
						strDisplay = GetString(style);
					}
					else
					{
						strDisplay += ", " + GetString(style);
					}
				}
			}

			return strDisplay;
		}

		/// <summary>
		/// This helper maps a single member to its localized label. Members not listed here fall
		/// back to their enum name.
		/// </summary>
		private static string GetString(LECFontStyle value)
		{
			switch (value)
			{
				case LECFontStyle.Bold: return LocStr.GetLocStr(97);
				case LECFontStyle.Italics: return LocStr.GetLocStr(98);
				case LECFontStyle.Regular: return LocStr.GetLocStr(3331);
			}
			return value.ToString();
		}

		/// <summary>
		/// Determine if this object supports a standard set of values that can always be picked
		/// from a combo box.
		/// Overrides the GetStandardValuesSupported method of TypeConverter.
		/// </summary>
		/// <param name="context">A type descriptor through which additional
		/// context can be provided.</param>
		/// <returns>True if it supports standard values.</returns>
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		/// <summary>
		/// Determine if the list of standard values returned from
		/// GetStandardValues is an exclusive list.
		/// Overrides the GetStandardValuesExclusive method of TypeConverter.
		/// </summary>
		/// <param name="context">A type descriptor through which additional
		/// context can be provided.</param>
		/// <returns>True if it is an exclusive list.</returns>
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}

		/// <summary>
		/// Determine if this converter can convert an object in the given source
		/// type to the native type of the converter.
		/// Overrides the CanConvertTo method of TypeConverter.
		/// </summary>
		/// <param name="context">A type descriptor through which additional
		/// context can be provided.</param>
		/// <param name="destType">A System.Type that represents the type to convert to.
		/// </param>
		/// <returns>True if destType is a string, otherwise false.</returns>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
		{
			return destType == typeof(string);
		}

		/// <summary>
		/// Convert the given value to the specified type.
		/// Overrides the ConvertTo method of TypeConverter.
		/// </summary>
		/// <param name="context">A type descriptor through which additional
		/// context can be provided.</param>
		/// <param name="culture">A CultureInfo class. If null then the culture is
		/// taken from the current thread.</param>
		/// <param name="value">The value to convert.</param>
		/// <param name="destType">A Type that represents the type to convert to.</param>
		/// <returns>The converted value.</returns>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture,
			object value, Type destType)
		{
			if (value == null)
				return base.ConvertTo(context, culture, value, destType);

			// Values built from several flags are expanded into a comma-separated list by
			// GetDisplayString.
			return GetDisplayString((LECFontStyle)value);
		}

		/// <summary>
		/// Returns whether this converter can convert an object of the given type
		/// to the type of this converter.
		/// Overrides the CanConvertFrom method of TypeConverter.
		/// </summary>
		/// <param name="context">A type descriptor through which additional
		/// context can be provided.</param>
		/// <param name="srcType">A Type that represents the type to convert from.
		/// </param>
		/// <returns>Always false.</returns>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
		{
			// Text is never parsed back, because the comma-joined labels could not be turned into
			// flags here.
			return false;
		}
	}

	#endregion LECFontStyleConverter

	#region LECLicenseConverter
	/// <summary>
	/// LECLicense Converter.
	/// </summary>
	internal sealed class LECLicenseConverter : EnumConverter
	{
		/// <summary>
		/// The enum used here is LECLicenseVersion, even though the class is named
		/// LECLicenseConverter.
		/// </summary>
		public LECLicenseConverter() : base(typeof(LECLicenseVersion))
		{
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
		{
			return destType == typeof(string);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture,
			object value, Type destType)
		{
			if (value == null)
				return base.ConvertTo(context, culture, value, destType);

			// Licence labels are looked up at the moment of conversion and follow the language
			// LocStr is serving.
			switch ((LECLicenseVersion)value)
			{
				case LECLicenseVersion.BASE_LICENSE:
					return LocStr.GetLocStr(229); // "Base"
				case LECLicenseVersion.MARKER:
					return LocStr.GetLocStr(3294); // "Marker"
				case LECLicenseVersion.WELDER:
					return LocStr.GetLocStr(3282); // "Welder"
				case LECLicenseVersion.CUTTER:
					return LocStr.GetLocStr(3295); // "Cutter"
				case LECLicenseVersion.FIBER_LASER:
					return LocStr.GetLocStr(3296); // "Fiber Laser"
				default:
					// Editions without a case here show their enum identifier.
					return value.ToString();
			}
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
		{
			// No ConvertFrom override exists here, so string input goes to
			// EnumConverter.ConvertFrom. That method parses enum member names, not the localized
			// labels produced by ConvertTo.
			return srcType == typeof(string);
		}
	}

	#endregion LECLicenseConverter

	#region LensSystemTypeConverter
	/// <summary>
	/// Lens system type converter.
	/// </summary>
	internal sealed class LensSystemTypeConverter : EnumConverter
	{
		/// <summary>
		/// The base constructor binds this converter to LensSystemType, and every member appears in
		/// the drop-down.
		/// </summary>
		public LensSystemTypeConverter() : base(typeof(LensSystemType))
		{
		}

		/// <summary>
		/// Return a string display value for the specified value.
		/// </summary>
		/// <remarks>
		/// This is a static method.
		/// </remarks>
		/// <param name="value">The value to convert.</param>
		/// <returns>A string display value.</returns>
		public static string GetDisplayString(LensSystemType value)
		{
			// This method is used both to show a value and to recognise it again in ConvertFrom,
			// so display and parsing stay consistent within one language.
			switch (value)
			{
				case LensSystemType.MLDUX: return LocStr.GetLocStr(3601);
				case LensSystemType.IMCLITE: return LocStr.GetLocStr(4488);
				case LensSystemType.FSX: return LocStr.GetLocStr(3602);
				case LensSystemType.IFSX: return LocStr.GetLocStr(4195);
				case LensSystemType.IMC: return LocStr.GetLocStr(4487);
				case LensSystemType.Other: return LocStr.GetLocStr(3603);
				// An undefined value shows its enum text, which ConvertFrom maps to MLDUX.
				default: return value.ToString();
			}
		}

		/// <summary>
		/// Determine if this object supports a standard set of values that can always be picked
		/// from a combo box.
		/// Overrides the GetStandardValuesSupported method of TypeConverter.
		/// </summary>
		/// <param name="context">A type descriptor through which additional
		/// context can be provided.</param>
		/// <returns>True if it supports standard values.</returns>
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		/// <summary>
		/// Determine if the list of standard values returned from
		/// GetStandardValues is an exclusive list.
		/// Overrides the GetStandardValuesExclusive method of TypeConverter.
		/// </summary>
		/// <param name="context">A type descriptor through which additional
		/// context can be provided.</param>
		/// <returns>True if it is an exclusive list.</returns>
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}

		/// <summary>
		/// Determine if this converter can convert an object in the given source
		/// type to the native type of the converter.
		/// Overrides the CanConvertTo method of TypeConverter.
		/// </summary>
		/// <param name="context">A type descriptor through which additional
		/// context can be provided.</param>
		/// <param name="destType">A System.Type that represents the type to convert to.
		/// </param>
		/// <returns>True if destType is a string, otherwise false.</returns>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
		{
			return destType == typeof(string);
		}

		/// <summary>
		/// Convert the given value to the specified type.
		/// Overrides the ConvertTo method of TypeConverter.
		/// </summary>
		/// <param name="context">A type descriptor through which additional
		/// context can be provided.</param>
		/// <param name="culture">A CultureInfo class. If null then the culture is
		/// taken from the current thread.</param>
		/// <param name="value">The value to convert.</param>
		/// <param name="destType">A Type that represents the type to convert to.</param>
		/// <returns>The converted value.</returns>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture,
			object value, Type destType)
		{
			if (value == null)
				return base.ConvertTo(context, culture, value, destType);

			return GetDisplayString((LensSystemType)value);
		}

		/// <summary>
		/// Returns whether this converter can convert an object of the given type
		/// to the type of this converter.
		/// Overrides the CanConvertFrom method of TypeConverter.
		/// </summary>
		/// <param name="context">A type descriptor through which additional
		/// context can be provided.</param>
		/// <param name="srcType">A Type that represents the type to convert from.
		/// </param>
		/// <returns>True if srcType is a string, otherwise false.</returns>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
		{
			return srcType == typeof(string);
		}

		/// <summary>
		/// Convert a string to the LensSystem enum type.
		/// Overrides the ConvertFrom method of TypeConverter.
		/// </summary>
		/// <param name="context">A type descriptor through which additional
		/// context can be provided.</param>
		/// <param name="culture">A CultureInfo class. If null then the culture is
		/// taken from the current thread.</param>
		/// <param name="value">The value to convert to an enum.</param>
		/// <returns>An enum for a valid input string, otherwise LensSystemType.MLDUX.
		/// </returns>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo
			culture, object value)
		{
			if (value == null)
				return base.ConvertFrom(context, culture, value);

			// The == operator on strings is ordinal and case-sensitive. If two lens labels ever
			// share the same text, the earlier test in this list wins.
			if ((string)value == GetDisplayString(LensSystemType.MLDUX))
				return LensSystemType.MLDUX;

			if ((string)value == GetDisplayString(LensSystemType.IMCLITE))
				return LensSystemType.IMCLITE;
            
			if ((string)value == GetDisplayString(LensSystemType.FSX))
				return LensSystemType.FSX;

			if ((string)value == GetDisplayString(LensSystemType.IFSX))
				return LensSystemType.IFSX;

			if ((string)value == GetDisplayString(LensSystemType.IMC))
				return LensSystemType.IMC;
        
			if ((string)value == GetDisplayString(LensSystemType.Other))
				return LensSystemType.Other;

			// Unmatched text, including text from a different UI language, becomes MLDUX.
			return LensSystemType.MLDUX;
		}
	}

	#endregion LensSystemTypeConverter	

	#region DeflectionSystemTypeConverter
	/// <summary>
	/// Deflection system type converter.
	/// </summary>
	internal sealed class DeflectionSystemTypeConverter : EnumConverter
	{
		/// <summary>
		/// The base constructor binds this converter to DeflectionSystemType, and every member
		/// appears in the drop-down.
		/// </summary>
		public DeflectionSystemTypeConverter() : base(typeof(DeflectionSystemType))
		{
		}

		/// <summary>
		/// Return a string display value for the specified value.
		/// </summary>
		/// <remarks>
		/// This is a static method.
		/// </remarks>
		/// <param name="value">The value to convert.</param>
		/// <returns>A string display value.</returns>
		public static string GetDisplayString(DeflectionSystemType value)
		{
			// The deflection labels are localized and are matched back through this same method.
			switch (value)
			{
				case DeflectionSystemType.ONE_MIRROR: return LocStr.GetLocStr(3920);
				case DeflectionSystemType.ONE_AND_ONE_HALF_MIRROR: return LocStr.GetLocStr(3921);
				case DeflectionSystemType.TWO_REAL_MIRRORS: return LocStr.GetLocStr(3922);
				case DeflectionSystemType.TWO_VIRTUAL_MIRRORS: return LocStr.GetLocStr(3923);
				// An undefined value shows its enum text, which ConvertFrom maps to
				// ONE_AND_ONE_HALF_MIRROR.
				default: return value.ToString();
			}
		}

		/// <summary>
		/// Determine if this object supports a standard set of values that can always be picked
		/// from a combo box.
		/// Overrides the GetStandardValuesSupported method of TypeConverter.
		/// </summary>
		/// <param name="context">A type descriptor through which additional
		/// context can be provided.</param>
		/// <returns>True if it supports standard values.</returns>
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		/// <summary>
		/// Determine if the list of standard values returned from
		/// GetStandardValues is an exclusive list.
		/// Overrides the GetStandardValuesExclusive method of TypeConverter.
		/// </summary>
		/// <param name="context">A type descriptor through which additional
		/// context can be provided.</param>
		/// <returns>True if it is an exclusive list.</returns>
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}

		/// <summary>
		/// Determine if this converter can convert an object in the given source
		/// type to the native type of the converter.
		/// Overrides the CanConvertTo method of TypeConverter.
		/// </summary>
		/// <param name="context">A type descriptor through which additional
		/// context can be provided.</param>
		/// <param name="destType">A System.Type that represents the type to convert to.
		/// </param>
		/// <returns>True if destType is a string, otherwise false.</returns>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
		{
			return destType == typeof(string);
		}

		/// <summary>
		/// Convert the given value to the specified type.
		/// Overrides the ConvertTo method of TypeConverter.
		/// </summary>
		/// <param name="context">A type descriptor through which additional
		/// context can be provided.</param>
		/// <param name="culture">A CultureInfo class. If null then the culture is
		/// taken from the current thread.</param>
		/// <param name="value">The value to convert.</param>
		/// <param name="destType">A Type that represents the type to convert to.</param>
		/// <returns>The converted value.</returns>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture,
			object value, Type destType)
		{
			if (value == null)
				return base.ConvertTo(context, culture, value, destType);

			return GetDisplayString((DeflectionSystemType)value);
		}

		/// <summary>
		/// Returns whether this converter can convert an object of the given type
		/// to the type of this converter.
		/// Overrides the CanConvertFrom method of TypeConverter.
		/// </summary>
		/// <param name="context">A type descriptor through which additional
		/// context can be provided.</param>
		/// <param name="srcType">A Type that represents the type to convert from.
		/// </param>
		/// <returns>True if srcType is a string, otherwise false.</returns>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
		{
			return srcType == typeof(string);
		}

		/// <summary>
		/// Convert a string to the deflection system type enum.
		/// Overrides the CovertFrom method of TypeConverter.
		/// </summary>
		/// <param name="context">A type descriptor through which additional
		/// context can be provided.</param>
		/// <param name="culture">A CultureInfo class. If null then the culture is
		/// taken from the current thread.</param>
		/// <param name="value">The value to convert.</param>
		/// <returns>An enum for a valid input string, otherwise ONE_AND_ONE_HALF_MIRROR.
		/// </returns>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo
			culture, object value)
		{
			if (value == null)
				return base.ConvertFrom(context, culture, value);

			// Each test calls GetDisplayString again, so matching follows the current LocStr
			// language. The exact text returned is the only key.
			if ((string)value ==
				GetDisplayString(DeflectionSystemType.ONE_MIRROR))
				return DeflectionSystemType.ONE_MIRROR;

			if ((string)value ==
				GetDisplayString(DeflectionSystemType.ONE_AND_ONE_HALF_MIRROR))
				return DeflectionSystemType.ONE_AND_ONE_HALF_MIRROR;

			if ((string)value ==
				GetDisplayString(DeflectionSystemType.TWO_REAL_MIRRORS))
				return DeflectionSystemType.TWO_REAL_MIRRORS;

			if ((string)value ==
				GetDisplayString(DeflectionSystemType.TWO_VIRTUAL_MIRRORS))
				return DeflectionSystemType.TWO_VIRTUAL_MIRRORS;

			// Unmatched text becomes ONE_AND_ONE_HALF_MIRROR, not the first member tested, which
			// is ONE_MIRROR.
			return DeflectionSystemType.ONE_AND_ONE_HALF_MIRROR;
		}
	}
	#endregion DeflectionSystemTypeConverter
}
