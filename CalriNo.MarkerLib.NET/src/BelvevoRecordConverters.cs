/*
 * Eleven sealed EnumConverter subclasses let type-descriptor consumers, such as a property grid,
 * show configuration enums as readable text and turn the chosen text back into an enum value. Each
 * class pairs a static GetDisplayString with ConvertTo and ConvertFrom overrides built on it.
 * GetDisplayString produces text from LocStr lookups, fixed literals or the member's numeric
 * value. ConvertFrom never parses text directly: it regenerates the display string of each known
 * member in turn, returns the first exact match, and returns a fixed value when nothing matches.
 * The converters hold no state of their own, so any instance can be used as soon as it is
 * constructed.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// Converts AutomationRecord.RestrictedJobLoadMode values to and from localized text, and
    /// offers the enum's members as a closed list of choices.
    /// </summary>
    internal sealed class RestrictedJobLoadModeConverter : EnumConverter
    {
        /// <summary>
        /// The enum type passed to the base constructor is what the inherited GetStandardValues
        /// enumerates, so the choice list always holds every member of RestrictedJobLoadMode,
        /// including any that the switch below does not name.
        /// </summary>
        public RestrictedJobLoadModeConverter()
            : base(typeof(AutomationRecord.RestrictedJobLoadMode))
        {
        }
        /// <summary>
        /// Only OnJobSelect and CacheAll get localized text from LocStr. Any other value, including
        /// a number cast to the enum that matches no member, falls to Enum.ToString and shows as
        /// the member name or the bare number. ConvertFrom cannot map that text back.
        /// </summary>
        public static string GetDisplayString(AutomationRecord.RestrictedJobLoadMode value)
        {
            switch (value)
            {
                case AutomationRecord.RestrictedJobLoadMode.OnJobSelect:
                    return LocStr.GetLocStr(LocStr.StrIndex.STR_IDX_CB_RESTRICTED_JLM_ON_JOB_SELECT);
                case AutomationRecord.RestrictedJobLoadMode.CacheAll:
                    return LocStr.GetLocStr(LocStr.StrIndex.STR_IDX_CB_RESTRICTED_JLM_CACHE_ALL);
                default:
                    return value.ToString();
            }
        }
        /// <summary>
        /// Returning true makes the inherited standard-value list available, so an editor can offer
        /// the enum's members as choices, each rendered through ConvertTo below.
        /// </summary>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
        /// <summary>
        /// Exclusive standard values restrict the editor to the listed choices instead of free
        /// typing, which keeps the incoming text to strings that ConvertFrom was built to
        /// recognise.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }
        /// <summary>
        /// String is the only target type advertised, and ConvertTo below produces nothing else.
        /// </summary>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
        {
            return destType == typeof(string);
        }
        /// <summary>
        /// Culture and destType are not consulted. A non-null value always comes back as its
        /// display string, so the text shown depends only on what LocStr returns for the active
        /// language.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, Object value, Type destType)
        {
            // Null cannot be cast to the enum, so it is handed to the base EnumConverter to decide
            // the result.
            if (value is null)
                return base.ConvertTo(context, culture, value, destType);
            // The cast requires a boxed RestrictedJobLoadMode; a value of any other type throws
            // InvalidCastException here.
            return GetDisplayString((AutomationRecord.RestrictedJobLoadMode)value);
        }
        /// <summary>
        /// Only string sources are accepted, which matches the unconditional string cast in
        /// ConvertFrom.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
        {
            return srcType == typeof(string);
        }
        /// <summary>
        /// Incoming text is matched, not parsed. Each known member's display string is regenerated
        /// and compared with ==, which is ordinal and case-sensitive, so the round trip holds only
        /// while GetDisplayString returns exactly the text that was shown. A non-string value
        /// throws InvalidCastException at the cast.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, Object value)
        {
            if (value is null)
                return base.ConvertFrom(context, culture, value);

            // If the picked entry is OnJobSelect's localized text, this first comparison matches
            // and the CacheAll check never runs.
            if (((string)value) == (GetDisplayString(AutomationRecord.RestrictedJobLoadMode.OnJobSelect)))
                return AutomationRecord.RestrictedJobLoadMode.OnJobSelect;
            if (((string)value) == (GetDisplayString(AutomationRecord.RestrictedJobLoadMode.CacheAll)))
                return AutomationRecord.RestrictedJobLoadMode.CacheAll;

            // Text matching neither member, including an empty string or the same words in
            // different case, yields OnJobSelect rather than an exception.
            return AutomationRecord.RestrictedJobLoadMode.OnJobSelect;
        }
    }
    /// <summary>
    /// Converts AutomationRecord.DeviceHostTypes. It uses the same two LocStr indices as
    /// RestrictedHostTypeConverter, so both enums show identical text and differ only in the type
    /// that ConvertFrom returns.
    /// </summary>
    internal sealed class DeviceHostTypeConverter : EnumConverter
    {
        public DeviceHostTypeConverter()
            : base(typeof(AutomationRecord.DeviceHostTypes))
        {
        }
        /// <summary>
        /// HostLANStream and HostLocalIO map to localized text. Any other member shows its
        /// Enum.ToString name, which ConvertFrom does not recognise.
        /// </summary>
        public static string GetDisplayString(AutomationRecord.DeviceHostTypes value)
        {
            switch (value)
            {
                case AutomationRecord.DeviceHostTypes.HostLANStream:
                    return LocStr.GetLocStr(LocStr.StrIndex.STR_IDX_CB_DEVHOST_LANSTREAM);
                case AutomationRecord.DeviceHostTypes.HostLocalIO:
                    return LocStr.GetLocStr(LocStr.StrIndex.STR_IDX_CB_DEVHOST_LOCAL_IO);
                default:
                    return value.ToString();
            }
        }
        /// <summary>
        /// Supported and exclusive standard values together give a fixed drop-down of all
        /// DeviceHostTypes members, with no free text entry.
        /// </summary>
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
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, Object value, Type destType)
        {
            if (value is null)
                return base.ConvertTo(context, culture, value, destType);
            // The value must be a boxed DeviceHostTypes; null was already routed to the base
            // converter.
            return GetDisplayString((AutomationRecord.DeviceHostTypes)value);
        }
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
        {
            return srcType == typeof(string);
        }
        /// <summary>
        /// Matching works by exact ordinal equality against freshly looked-up localized strings;
        /// culture and context play no part. A non-string value throws InvalidCastException at the
        /// cast.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, Object value)
        {
            if (value is null)
                return base.ConvertFrom(context, culture, value);

            // The checks run in order, so if both members ever produced the same text,
            // HostLANStream would win.
            if (((string)value) == (GetDisplayString(AutomationRecord.DeviceHostTypes.HostLANStream)))
                return AutomationRecord.DeviceHostTypes.HostLANStream;
            if (((string)value) == (GetDisplayString(AutomationRecord.DeviceHostTypes.HostLocalIO)))
                return AutomationRecord.DeviceHostTypes.HostLocalIO;

            // Unrecognised text maps to HostLANStream, the same member as the first check.
            return AutomationRecord.DeviceHostTypes.HostLANStream;
        }
    }
    /// <summary>
    /// Converts AutomationRecord.RestrictedHostTypes, the counterpart of DeviceHostTypeConverter,
    /// using the same localized strings for both of its named members.
    /// </summary>
    internal sealed class RestrictedHostTypeConverter : EnumConverter
    {
        public RestrictedHostTypeConverter()
            : base(typeof(AutomationRecord.RestrictedHostTypes))
        {
        }
        /// <summary>
        /// The switch cases name this enum's own members, while the LocStr indices are the ones
        /// DeviceHostTypeConverter uses.
        /// </summary>
        public static string GetDisplayString(AutomationRecord.RestrictedHostTypes value)
        {
            switch (value)
            {
                case AutomationRecord.RestrictedHostTypes.HostLANStream:
                    return LocStr.GetLocStr(LocStr.StrIndex.STR_IDX_CB_DEVHOST_LANSTREAM);
                case AutomationRecord.RestrictedHostTypes.HostLocalIO:
                    return LocStr.GetLocStr(LocStr.StrIndex.STR_IDX_CB_DEVHOST_LOCAL_IO);
                default:
                    return value.ToString();
            }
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
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, Object value, Type destType)
        {
            if (value is null)
                return base.ConvertTo(context, culture, value, destType);
            // A value of DeviceHostTypes, despite sharing member names, is a different type, and
            // the cast would throw InvalidCastException for it.
            return GetDisplayString((AutomationRecord.RestrictedHostTypes)value);
        }
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
        {
            return srcType == typeof(string);
        }
        /// <summary>
        /// Incoming text is compared against the regenerated display string of each member; the
        /// first ordinal match decides the result.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, Object value)
        {
            if (value is null)
                return base.ConvertFrom(context, culture, value);

            // HostLANStream is tested before HostLocalIO, so that order breaks any tie in the
            // text.
            if (((string)value) == (GetDisplayString(AutomationRecord.RestrictedHostTypes.HostLANStream)))
                return AutomationRecord.RestrictedHostTypes.HostLANStream;
            if (((string)value) == (GetDisplayString(AutomationRecord.RestrictedHostTypes.HostLocalIO)))
                return AutomationRecord.RestrictedHostTypes.HostLocalIO;

            // Any other text, including a non-localized member name such as "HostLocalIO", maps to
            // HostLANStream.
            return AutomationRecord.RestrictedHostTypes.HostLANStream;
        }
    }
    /// <summary>
    /// Shows LoggingRecord.MaxLogFileSize values as fixed decimal strings. They are not localized
    /// and read the same in every UI language.
    /// </summary>
    internal sealed class LogFileSizeConverter : EnumConverter
    {
        public LogFileSizeConverter()
            : base(typeof(LoggingRecord.MaxLogFileSize))
        {
        }
        /// <summary>
        /// The text comes from this switch, not from each member's underlying numeric value; for
        /// example, Size100 always shows as "100". Members outside the six cases show their
        /// Enum.ToString name.
        /// </summary>
        public static string GetDisplayString(LoggingRecord.MaxLogFileSize value)
        {
            switch (value)
            {
                case LoggingRecord.MaxLogFileSize.Size10:
                    return "10";
                case LoggingRecord.MaxLogFileSize.Size25:
                    return "25";
                case LoggingRecord.MaxLogFileSize.Size50:
                    return "50";
                case LoggingRecord.MaxLogFileSize.Size100:
                    return "100";
                case LoggingRecord.MaxLogFileSize.Size250:
                    return "250";
                case LoggingRecord.MaxLogFileSize.Size500:
                    return "500";
                default:
                    return value.ToString();
            }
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
        /// <summary>
        /// Culture is ignored, so "250" reads the same whatever number formatting the current
        /// culture uses.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, Object value, Type destType)
        {
            if (value is null)
                return base.ConvertTo(context, culture, value, destType);
            // The value must be a boxed MaxLogFileSize or the cast throws InvalidCastException.
            return GetDisplayString((LoggingRecord.MaxLogFileSize)value);
        }
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
        {
            return srcType == typeof(string);
        }
        /// <summary>
        /// The six literals are compared in ascending size order with ordinal equality. A
        /// non-string value throws InvalidCastException at the cast.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, Object value)
        {
            if (value is null)
                return base.ConvertFrom(context, culture, value);

            // Only the exact digits match: "100" returns Size100, while "100 MB" or " 100" matches
            // none of the six checks.
            if (((string)value) == (GetDisplayString(LoggingRecord.MaxLogFileSize.Size10)))
                return LoggingRecord.MaxLogFileSize.Size10;
            if (((string)value) == (GetDisplayString(LoggingRecord.MaxLogFileSize.Size25)))
                return LoggingRecord.MaxLogFileSize.Size25;
            if (((string)value) == (GetDisplayString(LoggingRecord.MaxLogFileSize.Size50)))
                return LoggingRecord.MaxLogFileSize.Size50;
            if (((string)value) == (GetDisplayString(LoggingRecord.MaxLogFileSize.Size100)))
                return LoggingRecord.MaxLogFileSize.Size100;
            if (((string)value) == (GetDisplayString(LoggingRecord.MaxLogFileSize.Size250)))
                return LoggingRecord.MaxLogFileSize.Size250;
            if (((string)value) == (GetDisplayString(LoggingRecord.MaxLogFileSize.Size500)))
                return LoggingRecord.MaxLogFileSize.Size500;

            return AutomationRecord.RestrictedHostTypes.HostLANStream;
        }
    }
    /// <summary>
    /// Converts OutputRecord.DACConfig between its three members and their localized labels.
    /// </summary>
    internal sealed class DACConfigConverter : EnumConverter
    {
        public DACConfigConverter()
            : base(typeof(OutputRecord.DACConfig))
        {
        }
        /// <summary>
        /// FiveVoltPTP, TenVoltPTP and TwentyVoltPTP each map to their own LocStr entry. Any other
        /// value shows its Enum.ToString name.
        /// </summary>
        public static string GetDisplayString(OutputRecord.DACConfig value)
        {
            switch (value)
            {
                case OutputRecord.DACConfig.FiveVoltPTP:
                    return LocStr.GetLocStr(LocStr.StrIndex.STR_IDX_CB_DACFIVEVPP);
                case OutputRecord.DACConfig.TenVoltPTP:
                    return LocStr.GetLocStr(LocStr.StrIndex.STR_IDX_CB_DACTENVPP);
                case OutputRecord.DACConfig.TwentyVoltPTP:
                    return LocStr.GetLocStr(LocStr.StrIndex.STR_IDX_CB_DACTWENTYVPP);
                default:
                    return value.ToString();
            }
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
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, Object value, Type destType)
        {
            if (value is null)
                return base.ConvertTo(context, culture, value, destType);
            // The value must be a boxed DACConfig; null was routed to the base converter before
            // this cast.
            return GetDisplayString((OutputRecord.DACConfig)value);
        }
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
        {
            return srcType == typeof(string);
        }
        /// <summary>
        /// Each member's label is regenerated and compared in turn, so a change of UI language
        /// between display and selection can make the comparison fail. A non-string value throws
        /// InvalidCastException at the cast.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, Object value)
        {
            if (value is null)
                return base.ConvertFrom(context, culture, value);

            // The checks run from the five-volt to the twenty-volt member; the first exact match
            // is returned.
            if (((string)value) == (GetDisplayString(OutputRecord.DACConfig.FiveVoltPTP)))
                return OutputRecord.DACConfig.FiveVoltPTP;
            if (((string)value) == (GetDisplayString(OutputRecord.DACConfig.TenVoltPTP)))
                return OutputRecord.DACConfig.TenVoltPTP;
            if (((string)value) == (GetDisplayString(OutputRecord.DACConfig.TwentyVoltPTP)))
                return OutputRecord.DACConfig.TwentyVoltPTP;

            // Unmatched text maps to TenVoltPTP, the middle member, not to FiveVoltPTP, the first
            // one checked.
            return OutputRecord.DACConfig.TenVoltPTP;
        }
    }
    /// <summary>
    /// Converts OutputRecord.FixedStepPeriod. Only the default member gets a localized word; every
    /// other member is shown as a number.
    /// </summary>
    internal sealed class FixedStepPeriodConverter : EnumConverter
    {
        public FixedStepPeriodConverter()
            : base(typeof(OutputRecord.FixedStepPeriod))
        {
        }
        /// <summary>
        /// fsp_Default reads from LocStr. Every other value is shown as its underlying integer in
        /// decimal; a member whose underlying value is 20 shows as "20".
        /// </summary>
        public static string GetDisplayString(OutputRecord.FixedStepPeriod value)
        {
            switch (value)
            {
                case OutputRecord.FixedStepPeriod.fsp_Default:
                    return LocStr.GetLocStr(LocStr.StrIndex.STR_IDX_DEFAULT);
                default:
                    // Convert.ToUInt32 reads the enum's underlying value; an underlying value
                    // below zero would make it throw OverflowException instead of returning text.
                    return Convert.ToString(Convert.ToUInt32(value));
            }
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
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, Object value, Type destType)
        {
            if (value is null)
                return base.ConvertTo(context, culture, value, destType);
            // The value must be a boxed FixedStepPeriod; the cast throws InvalidCastException for
            // any other type.
            return GetDisplayString((OutputRecord.FixedStepPeriod)value);
        }
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
        {
            return srcType == typeof(string);
        }
        /// <summary>
        /// Matching regenerates the display string of each member and compares it with ordinal
        /// equality. Culture is not used. A non-string value throws InvalidCastException at the
        /// cast.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, Object value)
        {
            if (value is null)
                return base.ConvertFrom(context, culture, value);

            // fsp_Default is checked first against localized text. The nineteen checks that follow
            // compare against digit strings, so they do not vary with the UI language.
            if (((string)value) == (GetDisplayString(OutputRecord.FixedStepPeriod.fsp_Default)))
                return OutputRecord.FixedStepPeriod.fsp_Default;
            // fsp_1 through fsp_10 come first, then the tens from fsp_20 to fsp_100. Each
            // comparison computes the member's decimal text afresh.
            if (((string)value) == (GetDisplayString(OutputRecord.FixedStepPeriod.fsp_1)))
                return OutputRecord.FixedStepPeriod.fsp_1;
            if (((string)value) == (GetDisplayString(OutputRecord.FixedStepPeriod.fsp_2)))
                return OutputRecord.FixedStepPeriod.fsp_2;
            if (((string)value) == (GetDisplayString(OutputRecord.FixedStepPeriod.fsp_3)))
                return OutputRecord.FixedStepPeriod.fsp_3;
            if (((string)value) == (GetDisplayString(OutputRecord.FixedStepPeriod.fsp_4)))
                return OutputRecord.FixedStepPeriod.fsp_4;
            if (((string)value) == (GetDisplayString(OutputRecord.FixedStepPeriod.fsp_5)))
                return OutputRecord.FixedStepPeriod.fsp_5;
            if (((string)value) == (GetDisplayString(OutputRecord.FixedStepPeriod.fsp_6)))
                return OutputRecord.FixedStepPeriod.fsp_6;
            if (((string)value) == (GetDisplayString(OutputRecord.FixedStepPeriod.fsp_7)))
                return OutputRecord.FixedStepPeriod.fsp_7;
            if (((string)value) == (GetDisplayString(OutputRecord.FixedStepPeriod.fsp_8)))
                return OutputRecord.FixedStepPeriod.fsp_8;
            if (((string)value) == (GetDisplayString(OutputRecord.FixedStepPeriod.fsp_9)))
                return OutputRecord.FixedStepPeriod.fsp_9;
            if (((string)value) == (GetDisplayString(OutputRecord.FixedStepPeriod.fsp_10)))
                return OutputRecord.FixedStepPeriod.fsp_10;
            if (((string)value) == (GetDisplayString(OutputRecord.FixedStepPeriod.fsp_20)))
                return OutputRecord.FixedStepPeriod.fsp_20;
            if (((string)value) == (GetDisplayString(OutputRecord.FixedStepPeriod.fsp_30)))
                return OutputRecord.FixedStepPeriod.fsp_30;
            if (((string)value) == (GetDisplayString(OutputRecord.FixedStepPeriod.fsp_40)))
                return OutputRecord.FixedStepPeriod.fsp_40;
            if (((string)value) == (GetDisplayString(OutputRecord.FixedStepPeriod.fsp_50)))
                return OutputRecord.FixedStepPeriod.fsp_50;
            if (((string)value) == (GetDisplayString(OutputRecord.FixedStepPeriod.fsp_60)))
                return OutputRecord.FixedStepPeriod.fsp_60;
            if (((string)value) == (GetDisplayString(OutputRecord.FixedStepPeriod.fsp_70)))
                return OutputRecord.FixedStepPeriod.fsp_70;
            if (((string)value) == (GetDisplayString(OutputRecord.FixedStepPeriod.fsp_80)))
                return OutputRecord.FixedStepPeriod.fsp_80;
            if (((string)value) == (GetDisplayString(OutputRecord.FixedStepPeriod.fsp_90)))
                return OutputRecord.FixedStepPeriod.fsp_90;
            if (((string)value) == (GetDisplayString(OutputRecord.FixedStepPeriod.fsp_100)))
                return OutputRecord.FixedStepPeriod.fsp_100;

            // Unmatched text, such as a number with no member behind it, falls back to
            // fsp_Default.
            return OutputRecord.FixedStepPeriod.fsp_Default;
        }
    }
    /// <summary>
    /// Converts COMPortRecord.BaudRate by showing each member's underlying numeric value. No text
    /// is localized.
    /// </summary>
    internal sealed class BaudRateConverter : EnumConverter
    {
        public BaudRateConverter()
            : base(typeof(COMPortRecord.BaudRate))
        {
        }
        /// <summary>
        /// There is no switch, so every member, listed or not, displays as its underlying integer
        /// in decimal; a member whose underlying value is 9600 shows as "9600".
        /// </summary>
        public static string GetDisplayString(COMPortRecord.BaudRate value)
        {
            return Convert.ToString(Convert.ToUInt32(value));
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
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, Object value, Type destType)
        {
            if (value is null)
                return base.ConvertTo(context, culture, value, destType);
            // Null was routed to the base converter, and any other type throws
            // InvalidCastException at this cast.
            return GetDisplayString((COMPortRecord.BaudRate)value);
        }
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
        {
            return srcType == typeof(string);
        }
        /// <summary>
        /// The fifteen named rates are compared in ascending order by regenerating each one's
        /// decimal text. A non-string value throws InvalidCastException at the cast.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, Object value)
        {
            if (value is null)
                return base.ConvertFrom(context, culture, value);

            // Baud110 is the slowest rate named and is checked first; only exact digit strings
            // match, so "110 baud" would fall through every check.
            if (((string)value) == (GetDisplayString(COMPortRecord.BaudRate.Baud110)))
                return COMPortRecord.BaudRate.Baud110;
            if (((string)value) == (GetDisplayString(COMPortRecord.BaudRate.Baud300)))
                return COMPortRecord.BaudRate.Baud300;
            if (((string)value) == (GetDisplayString(COMPortRecord.BaudRate.Baud600)))
                return COMPortRecord.BaudRate.Baud600;
            if (((string)value) == (GetDisplayString(COMPortRecord.BaudRate.Baud1200)))
                return COMPortRecord.BaudRate.Baud1200;
            if (((string)value) == (GetDisplayString(COMPortRecord.BaudRate.Baud2400)))
                return COMPortRecord.BaudRate.Baud2400;
            if (((string)value) == (GetDisplayString(COMPortRecord.BaudRate.Baud4800)))
                return COMPortRecord.BaudRate.Baud4800;
            if (((string)value) == (GetDisplayString(COMPortRecord.BaudRate.Baud9600)))
                return COMPortRecord.BaudRate.Baud9600;
            if (((string)value) == (GetDisplayString(COMPortRecord.BaudRate.Baud14400)))
                return COMPortRecord.BaudRate.Baud14400;
            if (((string)value) == (GetDisplayString(COMPortRecord.BaudRate.Baud19200)))
                return COMPortRecord.BaudRate.Baud19200;
            if (((string)value) == (GetDisplayString(COMPortRecord.BaudRate.Baud38400)))
                return COMPortRecord.BaudRate.Baud38400;
            if (((string)value) == (GetDisplayString(COMPortRecord.BaudRate.Baud56000)))
                return COMPortRecord.BaudRate.Baud56000;
            if (((string)value) == (GetDisplayString(COMPortRecord.BaudRate.Baud57600)))
                return COMPortRecord.BaudRate.Baud57600;
            if (((string)value) == (GetDisplayString(COMPortRecord.BaudRate.Baud115200)))
                return COMPortRecord.BaudRate.Baud115200;
            if (((string)value) == (GetDisplayString(COMPortRecord.BaudRate.Baud128000)))
                return COMPortRecord.BaudRate.Baud128000;
            if (((string)value) == (GetDisplayString(COMPortRecord.BaudRate.Baud256000)))
                return COMPortRecord.BaudRate.Baud256000;

            // Text matching none of the fifteen rates yields Baud9600 rather than the first or
            // last member checked.
            return COMPortRecord.BaudRate.Baud9600;
        }
    }
    /// <summary>
    /// Converts CalriNo.LECDefinitions.ImageMirror between its three named members and their
    /// localized labels.
    /// </summary>
    internal sealed class ImageMirrorConverter : EnumConverter
    {
        public ImageMirrorConverter()
            : base(typeof(CalriNo.LECDefinitions.ImageMirror))
        {
        }
        /// <summary>
        /// im_None, im_X and im_Y each map to a LocStr entry. Any other value shows its
        /// Enum.ToString name, which ConvertFrom does not map back.
        /// </summary>
        public static string GetDisplayString(CalriNo.LECDefinitions.ImageMirror value)
        {
            switch (value)
            {
                case CalriNo.LECDefinitions.ImageMirror.im_None:
                    return LocStr.GetLocStr(LocStr.StrIndex.STR_IDX_NONE);
                case CalriNo.LECDefinitions.ImageMirror.im_X:
                    return LocStr.GetLocStr(LocStr.StrIndex.STR_IDX_MIRROR_X);
                case CalriNo.LECDefinitions.ImageMirror.im_Y:
                    return LocStr.GetLocStr(LocStr.StrIndex.STR_IDX_MIRROR_Y);
                default:
                    return value.ToString();
            }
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
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, Object value, Type destType)
        {
            if (value is null)
                return base.ConvertTo(context, culture, value, destType);
            // The value must be a boxed ImageMirror; culture and destType are not consulted.
            return GetDisplayString((CalriNo.LECDefinitions.ImageMirror)value);
        }
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
        {
            return srcType == typeof(string);
        }
        /// <summary>
        /// Labels are regenerated and compared with ordinal equality in the order None, X, Y. A
        /// non-string value throws InvalidCastException at the cast.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, Object value)
        {
            if (value is null)
                return base.ConvertFrom(context, culture, value);

            if (((string)value) == (GetDisplayString(CalriNo.LECDefinitions.ImageMirror.im_None)))
                return CalriNo.LECDefinitions.ImageMirror.im_None;
            if (((string)value) == (GetDisplayString(CalriNo.LECDefinitions.ImageMirror.im_X)))
                return CalriNo.LECDefinitions.ImageMirror.im_X;
            if (((string)value) == (GetDisplayString(CalriNo.LECDefinitions.ImageMirror.im_Y)))
                return CalriNo.LECDefinitions.ImageMirror.im_Y;

            // Unrecognised text yields im_None, so a failed match leaves no mirroring selected.
            return CalriNo.LECDefinitions.ImageMirror.im_None;
        }
    }
    /// <summary>
    /// Converts CalriNo.LECDefinitions.TextMergeSource between its four named members and their
    /// localized labels.
    /// </summary>
    internal sealed class TextMergeSourceConverter : EnumConverter
    {
        public TextMergeSourceConverter()
            : base(typeof(CalriNo.LECDefinitions.TextMergeSource))
        {
        }
        /// <summary>
        /// Each of the four named sources gets its own LocStr entry. Any other value shows its
        /// Enum.ToString name.
        /// </summary>
        public static string GetDisplayString(CalriNo.LECDefinitions.TextMergeSource value)
        {
            switch (value)
            {
                case CalriNo.LECDefinitions.TextMergeSource.FromJobList:
                    return LocStr.GetLocStr(LocStr.StrIndex.STR_IDX_CB_TMS_JOB_LIST);
                case CalriNo.LECDefinitions.TextMergeSource.FromLookupTable:
                    return LocStr.GetLocStr(LocStr.StrIndex.STR_IDX_CB_TMS_LOOKUP);
                case CalriNo.LECDefinitions.TextMergeSource.tms_DataBase:
                    return LocStr.GetLocStr(LocStr.StrIndex.STR_IDX_CB_TMS_DATABASE);
                case CalriNo.LECDefinitions.TextMergeSource.FromFile:
                    return LocStr.GetLocStr(LocStr.StrIndex.STR_IDX_CB_TMS_FILE);
                default:
                    return value.ToString();
            }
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
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, Object value, Type destType)
        {
            if (value is null)
                return base.ConvertTo(context, culture, value, destType);
            // The value must be a boxed TextMergeSource or the cast throws InvalidCastException.
            return GetDisplayString((CalriNo.LECDefinitions.TextMergeSource)value);
        }
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
        {
            return srcType == typeof(string);
        }
        /// <summary>
        /// Matching regenerates each label and compares it with ordinal equality. A non-string
        /// value throws InvalidCastException at the cast.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, Object value)
        {
            if (value is null)
                return base.ConvertFrom(context, culture, value);

            // The order is job list, lookup table, database, file; the first label that equals the
            // input wins.
            if (((string)value) == (GetDisplayString(CalriNo.LECDefinitions.TextMergeSource.FromJobList)))
                return CalriNo.LECDefinitions.TextMergeSource.FromJobList;
            if (((string)value) == (GetDisplayString(CalriNo.LECDefinitions.TextMergeSource.FromLookupTable)))
                return CalriNo.LECDefinitions.TextMergeSource.FromLookupTable;
            if (((string)value) == (GetDisplayString(CalriNo.LECDefinitions.TextMergeSource.tms_DataBase)))
                return CalriNo.LECDefinitions.TextMergeSource.tms_DataBase;
            if (((string)value) == (GetDisplayString(CalriNo.LECDefinitions.TextMergeSource.FromFile)))
                return CalriNo.LECDefinitions.TextMergeSource.FromFile;

            // Unmatched text yields FromJobList, the same member as the first check.
            return CalriNo.LECDefinitions.TextMergeSource.FromJobList;
        }
    }
    /// <summary>
    /// Converts CalriNo.LECDefinitions.ElementRepeatMode between its two named repeat modes and
    /// their localized labels.
    /// </summary>
    internal sealed class BitmapRepeatModeConverter : EnumConverter
    {
        public BitmapRepeatModeConverter()
            : base(typeof(CalriNo.LECDefinitions.ElementRepeatMode))
        {
        }
        /// <summary>
        /// REPEAT_MODE_BASELINE and REPEAT_MODE_BOTTOM_LEFT map to LocStr entries. Any other member
        /// shows its Enum.ToString name.
        /// </summary>
        public static string GetDisplayString(CalriNo.LECDefinitions.ElementRepeatMode value)
        {
            switch (value)
            {
                case CalriNo.LECDefinitions.ElementRepeatMode.REPEAT_MODE_BASELINE:
                    return LocStr.GetLocStr(LocStr.StrIndex.STR_IDX_CB_REPEAT_BASELINE);
                case CalriNo.LECDefinitions.ElementRepeatMode.REPEAT_MODE_BOTTOM_LEFT:
                    return LocStr.GetLocStr(LocStr.StrIndex.STR_IDX_CB_REPEAT_BOTTOM_LEFT);
                default:
                    return value.ToString();
            }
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
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, Object value, Type destType)
        {
            if (value is null)
                return base.ConvertTo(context, culture, value, destType);
            // The cast requires a boxed ElementRepeatMode; null was handled by the base converter.
            return GetDisplayString((CalriNo.LECDefinitions.ElementRepeatMode)value);
        }
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
        {
            return srcType == typeof(string);
        }
        /// <summary>
        /// Each label is regenerated and compared in turn with ordinal equality. A non-string value
        /// throws InvalidCastException at the cast.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, Object value)
        {
            if (value is null)
                return base.ConvertFrom(context, culture, value);

            // The baseline mode is checked before bottom-left, so it wins if both ever yielded the
            // same text.
            if (((string)value) == (GetDisplayString(CalriNo.LECDefinitions.ElementRepeatMode.REPEAT_MODE_BASELINE)))
                return CalriNo.LECDefinitions.ElementRepeatMode.REPEAT_MODE_BASELINE;
            if (((string)value) == (GetDisplayString(CalriNo.LECDefinitions.ElementRepeatMode.REPEAT_MODE_BOTTOM_LEFT)))
                return CalriNo.LECDefinitions.ElementRepeatMode.REPEAT_MODE_BOTTOM_LEFT;

            // Unmatched text yields REPEAT_MODE_BASELINE.
            return CalriNo.LECDefinitions.ElementRepeatMode.REPEAT_MODE_BASELINE;
        }
    }
    /// <summary>
    /// Converts CalriNo.LECDefinitions.AlternatingMode between its three named members and their
    /// localized labels.
    /// </summary>
    internal sealed class AlternatingModeConverter : EnumConverter
    {
        public AlternatingModeConverter()
            : base(typeof(CalriNo.LECDefinitions.AlternatingMode))
        {
        }
        /// <summary>
        /// Each named member reads a LocStr entry. Any other value shows its Enum.ToString name,
        /// which ConvertFrom does not recognise.
        /// </summary>
        public static string GetDisplayString(CalriNo.LECDefinitions.AlternatingMode value)
        {
            switch (value)
            {
                case CalriNo.LECDefinitions.AlternatingMode.NO_ALTERNATE:
                    return LocStr.GetLocStr(LocStr.StrIndex.STR_IDX_CB_DEVHOST_LANSTREAM);
                case CalriNo.LECDefinitions.AlternatingMode.ALTERNATE_WITH_ALL:
                    return LocStr.GetLocStr(LocStr.StrIndex.STR_IDX_PROMPTBOX_ALTERNATE_WITH_ALL);
                case CalriNo.LECDefinitions.AlternatingMode.ALTERNATE_WITH_NONE:
                    return LocStr.GetLocStr(LocStr.StrIndex.STR_IDX_PROMPTBOX_ALTERNATE_WITH_NONE);
                default:
                    return value.ToString();
            }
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
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, Object value, Type destType)
        {
            if (value is null)
                return base.ConvertTo(context, culture, value, destType);
            // The value must be a boxed AlternatingMode; culture is ignored.
            return GetDisplayString((CalriNo.LECDefinitions.AlternatingMode)value);
        }
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
        {
            return srcType == typeof(string);
        }
        /// <summary>
        /// Labels are regenerated in the order NO_ALTERNATE, ALTERNATE_WITH_ALL,
        /// ALTERNATE_WITH_NONE and compared with ordinal equality. A non-string value throws
        /// InvalidCastException at the cast.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, Object value)
        {
            if (value is null)
                return base.ConvertFrom(context, culture, value);

            // Because this check runs first, NO_ALTERNATE wins any tie with the two later members.
            if (((string)value) == (GetDisplayString(CalriNo.LECDefinitions.AlternatingMode.NO_ALTERNATE)))
                return CalriNo.LECDefinitions.AlternatingMode.NO_ALTERNATE;
            if (((string)value) == (GetDisplayString(CalriNo.LECDefinitions.AlternatingMode.ALTERNATE_WITH_ALL)))
                return CalriNo.LECDefinitions.AlternatingMode.ALTERNATE_WITH_ALL;
            if (((string)value) == (GetDisplayString(CalriNo.LECDefinitions.AlternatingMode.ALTERNATE_WITH_NONE)))
                return CalriNo.LECDefinitions.AlternatingMode.ALTERNATE_WITH_NONE;

            // Unmatched text yields NO_ALTERNATE.
            return CalriNo.LECDefinitions.AlternatingMode.NO_ALTERNATE;
        }
    }
}
