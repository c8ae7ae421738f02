using System;
using System.ComponentModel;
using System.Drawing.Design;

using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// Converts CharacterOrientation values to human readable strings.
    /// </summary>
    sealed internal class CharacterOrientationConverter : EnumConverter
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public CharacterOrientationConverter() : base(typeof(CharacterOrientation)) { }

        /// <summary>
        /// Indicates whether or not this converter supports standard values.
        /// </summary>
        /// <param name="context"></param>
        /// <returns>true</returns>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return (true); }

        /// <summary>
        /// Indicates whether or not this converter supports exclusive standard values.
        /// </summary>
        /// <param name="context"></param>
        /// <returns>true</returns>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return (true); }

        /// <summary>
        /// Indicates whether the converter can convert to another type.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="destType">String is the only destination type supported.</param>
        /// <returns>true for string or false for other destination types.</returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
        {
            return (destType == typeof(string));
        }

        /// <summary>
        /// Converts values to their human readable string, if one exists.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="culture"></param>
        /// <param name="value"></param>
        /// <param name="destType"></param>
        /// <returns></returns>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
        {
            // A null value goes to EnumConverter, which handles null the standard way instead of
            // casting it.
            if (value == null) return (base.ConvertTo(context, culture, value, destType));

            // The unboxing cast requires a boxed CharacterOrientation. A value of any other type,
            // even the underlying integer, throws InvalidCastException.
            switch ((CharacterOrientation)value)
            {
            case CharacterOrientation.clockwise:         return (LocStr.GetLocStr(271));   // Pre.N.CO.Clockwise
            case CharacterOrientation.anticlockwise:     return (LocStr.GetLocStr(272));   // Pre.N.CO.Anti-Clockwise
            case CharacterOrientation.numericLeft:       return (LocStr.GetLocStr(4127));  // Pre.N.CO.Numeric-Left
            case CharacterOrientation.numericRight:      return (LocStr.GetLocStr(4128));  // Pre.N.CO.Numeric-Right
            default:
                // An undefined number prints as its digits. ConvertFrom cannot read those digits
                // back, so such a value becomes clockwise on the return trip.
                return (value.ToString());                      // Display the numeric value as a string
            }
        }

        /// <summary>
        /// Indicates whether this converter can convert from a string.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="srcType">String is the only source type supported.</param>
        /// <returns>true for string or false for other source types.</returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
        {
            return (srcType == typeof(string));
        }

        /// <summary>
        /// Converts strings to a CharacterOrientation enum value.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="culture"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            // Matching is an exact, case-sensitive comparison against the current localized
            // labels, so text saved under another language or with different spacing falls through
            // to the default below. The culture argument is not used.
            if (value == null) return (base.ConvertFrom(context, culture, value));

            // The label IDs here must stay the same as those in ConvertTo. Otherwise a value shown
            // to the user would not convert back to itself.
            if (((string)value) == LocStr.GetLocStr(271)) return (CharacterOrientation.clockwise);
            if (((string)value) == LocStr.GetLocStr(272)) return (CharacterOrientation.anticlockwise);
            if (((string)value) == LocStr.GetLocStr(4127)) return (CharacterOrientation.numericLeft);
            if (((string)value) == LocStr.GetLocStr(4128)) return (CharacterOrientation.numericRight);

            // Any text that matches no label, including an empty string, becomes clockwise instead
            // of raising an error, so the value changes without any warning.
            return (CharacterOrientation.clockwise);
        }
    }

    /// <summary>
    /// Converts LoggingFlag values to a human-readable string.
    /// </summary>
    sealed internal class LoggingFlagConverter : EnumConverter
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public LoggingFlagConverter() : base(typeof(LECCommonLib.LoggingFlag)) { }

        /// <summary>
        /// Generate a human-readable string from the given value.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <returns>A human readable string.</returns>
        public static string GetDisplayString(LECCommonLib.LoggingFlag value)
        {
            // The flag word is read as an int so its bits can be tested against each named member
            // below.
            int iValue = (int)Convert.ChangeType(value, typeof(int));
            Type enumType = typeof(LECCommonLib.LoggingFlag);

            // Convert our flags to a string.
            string result = string.Empty;
            int count = 0;
            // Enum.GetNames lists the members in value order, so among several set flags the first
            // in that order would be picked. That choice only matters when exactly one flag
            // matches.
            foreach (string name in Enum.GetNames(enumType))
            {
                LECCommonLib.LoggingFlag enumVal = (LECCommonLib.LoggingFlag)Enum.Parse(enumType, name);
                int checkValue = (int)Convert.ChangeType(enumVal, typeof(int));
                // A member whose value is zero can never pass this test. Any named member that
                // shares a bit with the value counts as a match, so a name that combines several
                // bits also adds to the count. For example, with two single-bit flags set, count
                // is 2.
                if ((checkValue & iValue) != 0)
                {
                    // First match is the result unless we have multiple matches
                    if (count == 0) result = GetString(enumVal);
                    count++;
                }
            }

            // No bits set, or only bits that no named member covers, shows as the "none" label.
            if (count == 0) return (LocStr.GetLocStr(229));    // General.None
            if (count == 1) return (result);                   // One match to value, so return the string
            // Two or more set flags do not list their names. They collapse into one generic label,
            // so the setting cannot be seen from this text alone.
            return (LocStr.GetLocStr(4054));                   // Multiple matches
        }

        /// <summary>
        /// Converts a LoggingFlag enum to a human-readable string.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string GetString(LECCommonLib.LoggingFlag value)
        {
            // LogFlag_Config uses ID 3142 while Event and Schedule use 3140 and 3141. The IDs
            // follow the string table, not the order of this list.
            switch (value)
            {
            case LECCommonLib.LoggingFlag.LogFlag_Normal:   return (LocStr.GetLocStr(3133));        // Setup.Diag.Logging.Normal
            case LECCommonLib.LoggingFlag.lf_Always:    return (LocStr.GetLocStr(3134));        // Setup.Diag.Logging.Error
            case LECCommonLib.LoggingFlag.LogFlag_ErrorCode:return (LocStr.GetLocStr(3135));        // Setup.Diag.Logging.ErrorCode
            case LECCommonLib.LoggingFlag.LogFlag_File:     return (LocStr.GetLocStr(3136));        // Setup.Diag.Logging.File
            case LECCommonLib.LoggingFlag.LogFlag_Protocol: return (LocStr.GetLocStr(3137));        // Setup.Diag.Logging.Protocol
            case LECCommonLib.LoggingFlag.LogFlag_Detail:   return (LocStr.GetLocStr(3138));        // Setup.Diag.Logging.Detail
            case LECCommonLib.LoggingFlag.LogFlag_Debug:    return (LocStr.GetLocStr(3139));        // Setup.Diag.Logging.Debug
            case LECCommonLib.LoggingFlag.lf_ConfigChange:   return (LocStr.GetLocStr(3142));        // Setup.Diag.Logging.Config
            case LECCommonLib.LoggingFlag.LogFlag_Event:    return (LocStr.GetLocStr(3140));        // Setup.Diag.Logging.Event
            case LECCommonLib.LoggingFlag.LogFlag_Schedule: return (LocStr.GetLocStr(3141));        // Setup.Diag.Logging.Schedule
            case LECCommonLib.LoggingFlag.LogFlag_RTCReal:  return (LocStr.GetLocStr(3660));        // Setup.Diag.Logging.RTCReal
            // A member with no case here prints its enum name instead of a localized label.
            default:                                        return (value.ToString());      // Display numeric value as a string if nothing is defined.
            }
        }

        /// <summary>
        /// Indicates whether or not this converter supports standard values.
        /// </summary>
        /// <param name="context"></param>
        /// <returns>true</returns>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return (true); }

        /// <summary>
        /// Indicates whether or not this converter supports exclusive standard values.
        /// </summary>
        /// <param name="context"></param>
        /// <returns>true</returns>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return (true); }

        /// <summary>
        /// Indicates whether the converter can convert to another type.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="destType">String is the only destination type supported.</param>
        /// <returns>true for string or false for other destination types.</returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
        {
            return (destType == typeof(string));
        }

        /// <summary>
        /// Converts values to their human readable string, if one exists.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="culture"></param>
        /// <param name="value"></param>
        /// <param name="destType"></param>
        /// <returns></returns>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
        {
            if (value == null) return (base.ConvertTo(context, culture, value, destType));

            // Both single and combined flag values go through GetDisplayString, so the grid shows
            // the same text as other callers.
            return (GetDisplayString((LECCommonLib.LoggingFlag)value));
        }

        /// <summary>
        /// Indicates whether this convert can convert from a string.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="srcType">Source type to be converted. No source type is accepted.</param>
        /// <returns>false for any srcType</returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType) { return (false); }
    }

    /// <summary>
    /// Converts LogDestination values to human readable strings.
    /// </summary>
    sealed internal class LogDestinationConverter : EnumConverter
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public LogDestinationConverter() : base(typeof(LECCommonLib.LogDestination)) { }

        /// <summary>
        /// Converts a (possibly) or'ed value to a human-readable string.
        /// </summary>
        /// <param name="value">The value to be converted.</param>
        /// <returns>A human readable string.</returns>
        public static string GetDisplayString(LECCommonLib.LogDestination value)
        {
            // The destination word is read as an int so each named bit can be tested below.
            int iValue = (int)Convert.ChangeType(value, typeof(int));

            // Convert our or'ed flags to a string.
            bool needComma = false;
            Type enumType = typeof(LECCommonLib.LogDestination);
            // The software-log label is the result when no bit matches. A value of zero therefore
            // shows as the software log, not as "none".
            string result = GetString(LECCommonLib.LogDestination.LogDest_SoftwareLog);
            // Matched names are joined in Enum.GetNames order, which sorts by value. For example,
            // EventLog plus AlarmLog gives "EventLog-label, AlarmLog-label" no matter how the bits
            // were set.
            foreach (string name in Enum.GetNames(enumType))
            {
                LECCommonLib.LogDestination enumVal = (LECCommonLib.LogDestination)Enum.Parse(enumType, name);
                int checkValue = (int)Convert.ChangeType(enumVal, typeof(int));
                // Any named member sharing a bit with the value is listed, so a member that spans
                // several bits would add its own entry next to the single-bit ones.
                if ((checkValue & iValue) != 0)
                {
                    // The first match replaces the default text instead of being appended to it.
                    // needComma records that this replacement has already happened.
                    if (!needComma)
                    {   // First match replaces the default
                        needComma = true;
                        result = GetString(enumVal);
                        continue;
                    } 

                    // Each later match is appended after a comma and a space. The text grows with
                    // every matching member.
                    result = result + ", " + GetString(enumVal);
                }
            }

            return (result);
        }

        /// <summary>
        /// Converts a LogDestination flag to a human-readable string.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string GetString(LECCommonLib.LogDestination value)
        {
            switch (value)
            {
            case LECCommonLib.LogDestination.LogDest_SoftwareLog:   return (LocStr.GetLocStr(4050));    // Setup.Diag.Logging.SoftwareLog
            case LECCommonLib.LogDestination.LogDest_EventLog:      return (LocStr.GetLocStr(4051));    // Setup.Diag.Logging.EventLog
            case LECCommonLib.LogDestination.LogDest_LaserLog:      return (LocStr.GetLocStr(4052));    // Setup.Diag.Logging.LaserLog
            case LECCommonLib.LogDestination.LogDest_AlarmLog:      return (LocStr.GetLocStr(4053));    // Setup.Diag.Logging.AlarmLog
            default:                                                return (value.ToString());
            }
        }

        /// <summary>
        /// Indicates whether or not this converter supports standard values.
        /// </summary>
        /// <param name="context"></param>
        /// <returns>true</returns>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return (true); }

        /// <summary>
        /// Indicates whether or not this converter supports exclusive standard values.
        /// </summary>
        /// <param name="context"></param>
        /// <returns>true</returns>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return (true); }

        /// <summary>
        /// Indicates whether the converter can convert to another type.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="destType">String is the only destination type supported.</param>
        /// <returns>true for string or false for other destination types.</returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
        {
            return (destType == typeof(string));
        }

        /// <summary>
        /// Converts values to their human readable string, if one exists.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="culture"></param>
        /// <param name="value"></param>
        /// <param name="destType"></param>
        /// <returns></returns>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
        {
            if (value == null) return (base.ConvertTo(context, culture, value, destType));

            // The joined list is display-only. CanConvertFrom returns false, so this text is never
            // parsed back.
            return (GetDisplayString((LECCommonLib.LogDestination)value));
        }

        /// <summary>
        /// Indicates whether this convert can convert from a string.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="srcType">Source type to be converted. No source type is accepted.</param>
        /// <returns>false for any srcType</returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType) { return (false); }
    }

    /// <summary>
    /// Converts WinLaseOpcode values to human readable strings.
    /// </summary>
    sealed internal class WinLaseOpcodeConverter : EnumConverter
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public WinLaseOpcodeConverter() : base(typeof(LECCommonLib.WinLaseOpcodes)) { }

        /// <summary>
        /// Indicates whether or not this converter supports standard values.
        /// </summary>
        /// <param name="context"></param>
        /// <returns>true</returns>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return (true); }

        /// <summary>
        /// Indicates whether or not this converter supports exclusive standard values.
        /// </summary>
        /// <param name="context"></param>
        /// <returns>true</returns>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return (true); }

        /// <summary>
        /// Indicates whether the converter can convert to another type.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="destType">String is the only destination type supported.</param>
        /// <returns>true for string or false for other destination types.</returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
        {
            return (destType == typeof(string));
        }

        /// <summary>
        /// Converts values to their human readable string, if one exists.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="culture"></param>
        /// <param name="value"></param>
        /// <param name="destType"></param>
        /// <returns></returns>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
        {
            if (value == null) return (base.ConvertTo(context, culture, value, destType));

            // Opcodes go through the static ConvertToString so other code can get the same labels
            // without a converter instance.
            return (ConvertToString((LECCommonLib.WinLaseOpcodes)value));
        }

        /// <summary>
        /// Indicates whether this converter can convert from a string.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="srcType">No source type is supported.</param>
        /// <returns>false for any source type.</returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType) { return (false); }

        /// <summary>
        /// Returns a fixed WinLaseOpcodes enum value.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="culture"></param>
        /// <param name="value"></param>
        /// <returns>A fixed enum value.</returns>
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            // Every input, including null and any text, yields Set_Jump_Velocity. The value
            // argument is never read.
            return (LECCommonLib.WinLaseOpcodes.Set_Jump_Velocity);
        }

        /// <summary>
        /// Converts WinLaseOpcodes values to a human readable string.
        /// </summary>
        /// <param name="opcode"></param>
        /// <returns></returns>
        public static string ConvertToString(LECCommonLib.WinLaseOpcodes opcode)
        {
            switch (opcode)
            {
            // Null here is an opcode member, not a null reference. It gets its own localized
            // label.
            case LECCommonLib.WinLaseOpcodes.Null:                      return (LocStr.GetLocStr(3681));    // Opcode.Null
            case LECCommonLib.WinLaseOpcodes.LaserPower:                return (LocStr.GetLocStr(3683));    // Opcode.LaserPower
            case LECCommonLib.WinLaseOpcodes.Set_Vector_Power:          return (LocStr.GetLocStr(3684));    // Opcode.SetVectorPower
            case LECCommonLib.WinLaseOpcodes.Set_Vector_Velocity:       return (LocStr.GetLocStr(3685));    // Opcode.SetVectorVelocity
            case LECCommonLib.WinLaseOpcodes.GotoX0Y0:                  return (LocStr.GetLocStr(3686));    // Opcode.GotoXY
            case LECCommonLib.WinLaseOpcodes.ZCommand:                  return (LocStr.GetLocStr(3682));    // Opcode.ZCommand
            // Opcodes without a case, including Set_Jump_Velocity, show their enum name.
            default:                                                    return (opcode.ToString());         // Catches none defined.
            }
        }
    }

    /// <summary>
    /// Converts the LaserTimingInfo.LaserTiming enum to a human readable string.
    /// </summary>
    sealed internal class LaserTimingConverter : EnumConverter
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public LaserTimingConverter() : base(typeof(LECDefinitions.LaserTiming)) { }

        /// <summary>
        /// Indicates whether or not this converter supports standard values.
        /// </summary>
        /// <param name="context"></param>
        /// <returns>true</returns>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return (true); }

        /// <summary>
        /// Indicates whether or not this converter supports exclusive standard values.
        /// </summary>
        /// <param name="context"></param>
        /// <returns>true</returns>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return (true); }

        /// <summary>
        /// Indicates whether the converter can convert to another type.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="destType">String is the only destination type supported.</param>
        /// <returns>true for string or false for other destination types.</returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
        {
            return (destType == typeof(string));
        }

        /// <summary>
        /// Converts values to their human readable string, if one exists.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="culture"></param>
        /// <param name="value"></param>
        /// <param name="destType"></param>
        /// <returns></returns>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
        {
            if (value == null) return (base.ConvertTo(context, culture, value, destType));

            // The unboxing cast requires a boxed LaserTiming. A value of another type throws
            // InvalidCastException.
            switch((LECDefinitions.LaserTiming)value)
            {
                case LECDefinitions.LaserTiming.lt_UltraHigh:                return (LocStr.GetLocStr(4247));    // Pre.N.LT.Microsecond
                case LECDefinitions.LaserTiming.lt_High:         return (LocStr.GetLocStr(2805));    // Pre.N.LT.5th Microsecond
                case LECDefinitions.LaserTiming.lt_Medium:       return (LocStr.GetLocStr(2804));    // Pre.N.LT.50th Microsecond
                case LECDefinitions.LaserTiming.lt_Low:  return (LocStr.GetLocStr(2532));    // Pre.N.LT.500th Microsecond
                default:
                    return (value.ToString());                                      // Show numeric value as string
            }
        }

        /// <summary>
        /// Indicates whether this converter can convert from a string.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="srcType">String is the only source type supported.</param>
        /// <returns>true for string or false for other source types.</returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
        {
            return (srcType == typeof(string));
        }

        /// <summary>
        /// Converts strings to a LaserTiming enum value.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="culture"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value == null) return (base.ConvertFrom(context, culture, value));

            // The label IDs must match those in ConvertTo so every shown label converts back to
            // the same value.
            if (((string)value) == LocStr.GetLocStr(4247)) return (LECDefinitions.LaserTiming.lt_UltraHigh);
            if (((string)value) == LocStr.GetLocStr(2805)) return (LECDefinitions.LaserTiming.lt_High);
            if (((string)value) == LocStr.GetLocStr(2804)) return (LECDefinitions.LaserTiming.lt_Medium);
            if (((string)value) == LocStr.GetLocStr(2532)) return (LECDefinitions.LaserTiming.lt_Low);

            // Text that matches no label becomes lt_High, not the first member listed.
            return (LECDefinitions.LaserTiming.lt_High);
        }
    }

    /// <summary>
    /// Converts the LaserTypeInfo.LaserType enum to a human readable string.
    /// </summary>
    sealed internal class LaserTypeConverter : EnumConverter
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public LaserTypeConverter() : base(typeof(LECDefinitions.LaserType)) { }

        /// <summary>
        /// Indicates whether or not this converter supports standard values.
        /// </summary>
        /// <param name="context"></param>
        /// <returns>true</returns>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return (true); }

        /// <summary>
        /// Indicates whether or not this converter supports exclusive standard values.
        /// </summary>
        /// <param name="context"></param>
        /// <returns>true</returns>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return (true); }

        /// <summary>
        /// Indicates whether the converter can convert to another type.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="destType">String is the only destination type supported.</param>
        /// <returns>true for string or false for other destination types.</returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
        {
            return (destType == typeof(string));
        }

        /// <summary>
        /// Converts values to their human readable string, if one exists.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="culture"></param>
        /// <param name="value"></param>
        /// <param name="destType"></param>
        /// <returns></returns>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
        {
            if (value == null) return (base.ConvertTo(context, culture, value, destType));

            // The unboxing cast requires a boxed LaserType.
            switch((LECDefinitions.LaserType)value)
            {
                case LECDefinitions.LaserType.PulsedLaser:              return (LocStr.GetLocStr(2198));    // Pre.N.LT.PulsedLaser
                case LECDefinitions.LaserType.ContinuousWaveLaser:      return (LocStr.GetLocStr(2199));    // Pre.N.LT.CWLaser
            
                default:
                    return (value.ToString());                              // Show numeric value as string
            }
        }

        /// <summary>
        /// Indicates whether this converter can convert from a string.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="srcType">String is the only source type supported.</param>
        /// <returns>true for string or false for other source types.</returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
        {
            return (srcType == typeof(string));
        }

        /// <summary>
        /// Converts strings to a LaserType enum value.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="culture"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value == null) return (base.ConvertFrom(context, culture, value));

            // The label IDs must match those in ConvertTo.
            if (((string)value) == LocStr.GetLocStr(2198))      return (LECDefinitions.LaserType.PulsedLaser);
            if (((string)value) == LocStr.GetLocStr(2199))      return (LECDefinitions.LaserType.ContinuousWaveLaser);

            // Text that matches no label becomes PulsedLaser.
            return (LECDefinitions.LaserType.PulsedLaser);
        }
    }

    /// <summary>
    /// Converts the SC1 port function enum to a human readable string.
    /// </summary>
    sealed internal class PortDataAssignmentConverter : EnumConverter
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public PortDataAssignmentConverter() : base(typeof(LECDefinitions.PortDataAssignment)) { }

        /// <summary>
        /// Indicates whether or not this converter supports standard values.
        /// </summary>
        /// <param name="context"></param>
        /// <returns>true</returns>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return (true); }

        /// <summary>
        /// Indicates whether or not this converter supports exclusive standard values.
        /// </summary>
        /// <param name="context"></param>
        /// <returns>true</returns>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return (true); }

        /// <summary>
        /// Indicates whether the converter can convert to another type.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="destType">String is the only destination type supported.</param>
        /// <returns>true for string or false for other destination types.</returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
        {
            return (destType == typeof(string));
        }

        /// <summary>
        /// Converts values to their human readable string, if one exists.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="culture"></param>
        /// <param name="value"></param>
        /// <param name="destType"></param>
        /// <returns></returns>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
        {
            if (value == null) return (base.ConvertTo(context, culture, value, destType));

            // The unboxing cast requires a boxed PortDataAssignment.
            switch ((LECDefinitions.PortDataAssignment)value)
            {
                // IDs 356 and 3734 are shared with Analog1DataAssignmentConverter. Changing one of
                // these strings changes the labels in both converters.
                case LECDefinitions.PortDataAssignment.Normal:       return (LocStr.GetLocStr(356));       // Pre.N.PDA.Normal
                case LECDefinitions.PortDataAssignment.EncoderInput: return (LocStr.GetLocStr(3734));      // Pre.N.PDA.Encoder Input
                default:
                    return (value.ToString());                          // Show numeric value as string.
            }
        }

        /// <summary>
        /// Indicates whether this converter can convert from a string.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="srcType">String is the only source type supported.</param>
        /// <returns>true for string or false for other source types.</returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
        {
            return (srcType == typeof(string));
        }

        /// <summary>
        /// Converts strings to a PortDataAssignment enum value.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="culture"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value == null) return (base.ConvertFrom(context, culture, value));

            // The label IDs must match those in ConvertTo.
            if (((string)value) == LocStr.GetLocStr(356))   return (LECDefinitions.PortDataAssignment.Normal);
            if (((string)value) == LocStr.GetLocStr(3734))  return (LECDefinitions.PortDataAssignment.EncoderInput);

            // Text that matches no label becomes Normal.
            return (LECDefinitions.PortDataAssignment.Normal);
        }
    }

    /// <summary>
    /// Converts the Analog1DataAssignment enum to a human readable string.
    /// </summary>
    sealed internal class Analog1DataAssignmentConverter : EnumConverter
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public Analog1DataAssignmentConverter() : base(typeof(LECDefinitions.Analog1DataAssignment)) { }

        /// <summary>
        /// Indicates whether or not this converter supports standard values.
        /// </summary>
        /// <param name="context"></param>
        /// <returns>true</returns>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return (true); }

        /// <summary>
        /// Indicates whether or not this converter supports exclusive standard values.
        /// </summary>
        /// <param name="context"></param>
        /// <returns>true</returns>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return (true); }

        /// <summary>
        /// Indicates whether the converter can convert to another type.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="destType">String is the only destination type supported.</param>
        /// <returns>true for string or false for other destination types.</returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
        {
            return (destType == typeof(string));
        }

        /// <summary>
        /// Converts values to their human readable string, if one exists.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="culture"></param>
        /// <param name="value"></param>
        /// <param name="destType"></param>
        /// <returns></returns>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
        {
            if (value == null) return (base.ConvertTo(context, culture, value, destType));

            switch ((LECDefinitions.Analog1DataAssignment)value)
            {
                // These are the same string IDs as in PortDataAssignmentConverter, plus 3944 for
                // the trigger input.
                case LECDefinitions.Analog1DataAssignment.Normal:       return (LocStr.GetLocStr(356));       // Pre.N.PDA.Normal
                case LECDefinitions.Analog1DataAssignment.EncoderInput: return (LocStr.GetLocStr(3734));      // Pre.N.PDA.Encoder Input
                case LECDefinitions.Analog1DataAssignment.TriggerInput: return (LocStr.GetLocStr(3944));      // Pre.N.PDA.Trigger Input
                default:
                    return (value.ToString());                          // Show numeric value as string.
            }
        }

        /// <summary>
        /// Indicates whether this converter can convert from a string.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="srcType">String is the only source type supported.</param>
        /// <returns>true for string or false for other source types.</returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
        {
            return (srcType == typeof(string));
        }

        /// <summary>
        /// Converts strings to a Analog1DataAssignment enum value.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="culture"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value == null) return (base.ConvertFrom(context, culture, value));

            // The label IDs must match those in ConvertTo.
            if (((string)value) == LocStr.GetLocStr(356))   return (LECDefinitions.Analog1DataAssignment.Normal);
            if (((string)value) == LocStr.GetLocStr(3734))  return (LECDefinitions.Analog1DataAssignment.EncoderInput);
            if (((string)value) == LocStr.GetLocStr(3944))  return (LECDefinitions.Analog1DataAssignment.TriggerInput);

            // Text that matches no label becomes Normal.
            return (LECDefinitions.Analog1DataAssignment.Normal);
        }
    }

    /// <summary>
    /// Converts RestrictedRotation values to human readable strings.
    /// </summary>
    sealed internal class RestrictedRotationConverter : EnumConverter
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public RestrictedRotationConverter() : base(typeof(LECDefinitions.RestrictedRotation)) { }

        /// <summary>
        /// Generate a human-readable string from the given value.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <returns>A human readable string.</returns>
        public static string GetDisplayString(LECDefinitions.RestrictedRotation value)
        {
            // The value shows as its plain number, not a localized word. For example, a member
            // with value 90 shows as "90". The current culture formats the number.
            return Convert.ToString((int)value);
        }

        /// <summary>
        /// Indicates whether or not this converter supports standard values.
        /// </summary>
        /// <param name="context"></param>
        /// <returns>true</returns>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return (true); }

        /// <summary>
        /// Indicates whether or not this converter supports exclusive standard values.
        /// </summary>
        /// <param name="context"></param>
        /// <returns>true</returns>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return (true); }

        /// <summary>
        /// Indicates whether the converter can convert to another type.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="destType">String is the only destination type supported.</param>
        /// <returns>true for string or false for other destination types.</returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
        {
            return (destType == typeof(string));
        }

        /// <summary>
        /// Converts values to their human readable string, if one exists.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="culture"></param>
        /// <param name="value"></param>
        /// <param name="destType"></param>
        /// <returns></returns>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
        {
            if (value == null) return (base.ConvertTo(context, culture, value, destType));

            return (GetDisplayString((LECDefinitions.RestrictedRotation)value));
        }

        /// <summary>
        /// Indicates whether this converter can convert from a string.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="srcType">String is the only source type supported.</param>
        /// <returns>true for string or false for other source types.</returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
        {
            return (srcType == typeof(string));
        }

        /// <summary>
        /// Converts strings to a valid RestrictedRotation enum value.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="culture"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value == null) return (base.ConvertFrom(context, culture, value));

            // Convert.ChangeType parses the text as an int using the current culture. Non-numeric
            // text throws FormatException instead of reaching the fallback.
            int iVal = (int)Convert.ChangeType(value, typeof(int));
            // Only numbers that are defined members are accepted. For example, "45" is kept only
            // if some member has the value 45.
            if (Enum.IsDefined(typeof(LECDefinitions.RestrictedRotation), iVal))
                return ((LECDefinitions.RestrictedRotation)iVal);
            
            // A well-formed number that is not a defined member becomes None.
            return (LECDefinitions.RestrictedRotation.None);
        }
    }

    /// <summary>
    /// Converts TriggerMode values to human readable strings.
    /// </summary>
    sealed internal class TriggerModeConverter : EnumConverter
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public TriggerModeConverter() : base(typeof(LECDefinitions.TriggerMode)) { }

        /// <summary>
        /// Generate a human-readable string from the given value.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <returns>A human readable string.</returns>
        public static string GetDisplayString(LECDefinitions.TriggerMode value)
        {
            // GetDisplayString is also used by ConvertFrom as the lookup table. Changing a label
            // here changes what text is accepted.
            switch (value)
            {
            case LECDefinitions.TriggerMode.InternalEdge:       return (LocStr.GetLocStr(2433));          // Pre.N.TM.Internal
            case LECDefinitions.TriggerMode.ExternalEdge:       return (LocStr.GetLocStr(2432));          // Pre.N.TM.External
            case LECDefinitions.TriggerMode.ExternalAndMeasure: return (LocStr.GetLocStr(2431));          // Pre.N.TM.Ext and Measure
            // ExternalLevel uses the "Ext and Gate" string.
            case LECDefinitions.TriggerMode.ExternalLevel:      return (LocStr.GetLocStr(2430));          // Pre.N.TM.Ext and Gate
            default:                                            return (value.ToString());
            }
        }

        /// <summary>
        /// Indicates whether or not this converter supports standard values.
        /// </summary>
        /// <param name="context"></param>
        /// <returns>true</returns>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return (true); }

        /// <summary>
        /// Indicates whether or not this converter supports exclusive standard values.
        /// </summary>
        /// <param name="context"></param>
        /// <returns>true</returns>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return (true); }

        /// <summary>
        /// Indicates whether the converter can convert to another type.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="destType">String is the only destination type supported.</param>
        /// <returns>true for string or false for other destination types.</returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
        {
            return (destType == typeof(string));
        }

        /// <summary>
        /// Converts values to their human readable string, if one exists.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="culture"></param>
        /// <param name="value"></param>
        /// <param name="destType"></param>
        /// <returns></returns>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
        {
            if (value == null) return (base.ConvertTo(context, culture, value, destType));

            return (GetDisplayString((LECDefinitions.TriggerMode)value));
        }

        /// <summary>
        /// Indicates whether this converter can convert from a string.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="srcType">String is the only source type supported.</param>
        /// <returns>true for string or false for other source types.</returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
        {
            return (srcType == typeof(string));
        }

        /// <summary>
        /// Converts strings to a valid TriggerMode enum value.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="culture"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value == null) return (base.ConvertFrom(context, culture, value));

            // Each test compares against GetDisplayString, so parsing always stays in step with
            // display. Undefined numbers print as digits that do not convert back.
            if (((string)value) == GetDisplayString(LECDefinitions.TriggerMode.InternalEdge))
                return (LECDefinitions.TriggerMode.InternalEdge);
            if (((string)value) == GetDisplayString(LECDefinitions.TriggerMode.ExternalEdge))
                return (LECDefinitions.TriggerMode.ExternalEdge);
            if (((string)value) == GetDisplayString(LECDefinitions.TriggerMode.ExternalAndMeasure))
                return (LECDefinitions.TriggerMode.ExternalAndMeasure);
            if (((string)value) == GetDisplayString(LECDefinitions.TriggerMode.ExternalLevel))
                return (LECDefinitions.TriggerMode.ExternalLevel);

            // Text that matches no label becomes ExternalEdge.
            return (LECDefinitions.TriggerMode.ExternalEdge);
        }
    }

    /// <summary>
    /// Converts SC1TriggerMode values to human readable strings.
    /// </summary>
    sealed internal class SC1TriggerModeConverter : EnumConverter
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public SC1TriggerModeConverter() : base(typeof(LECDefinitions.SC1TriggerMode)) { }

        /// <summary>
        /// Generate a human-readable string from the given value.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <returns>A human readable string.</returns>
        public static string GetDisplayString(LECDefinitions.SC1TriggerMode value)
        {
            switch(value)
            {
            // These IDs differ from TriggerModeConverter's 2433 and 2432, even though the string
            // keys look the same.
            case LECDefinitions.SC1TriggerMode.InternalEdge:    return(LocStr.GetLocStr(1673));     // Pre.N.TM.Internal
            case LECDefinitions.SC1TriggerMode.ExternalEdge:    return(LocStr.GetLocStr(1672));     // Pre.N.TM.External
            default:                                            return(value.ToString());
            }
        }

        /// <summary>
        /// Indicates whether or not this converter supports standard values.
        /// </summary>
        /// <param name="context"></param>
        /// <returns>true</returns>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return (true); }

        /// <summary>
        /// Indicates whether or not this converter supports exclusive standard values.
        /// </summary>
        /// <param name="context"></param>
        /// <returns>true</returns>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return (true); }

        /// <summary>
        /// Indicates whether the converter can convert to another type.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="destType">String is the only destination type supported.</param>
        /// <returns>true for string or false for other destination types.</returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
        {
            return (destType == typeof(string));
        }

        /// <summary>
        /// Converts values to their human readable string, if one exists.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="culture"></param>
        /// <param name="value"></param>
        /// <param name="destType"></param>
        /// <returns></returns>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
        {
            if (value == null) return (base.ConvertTo(context, culture, value, destType));

            return (GetDisplayString((LECDefinitions.SC1TriggerMode)value));
        }

        /// <summary>
        /// Indicates whether this converter can convert from a string.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="srcType">String is the only source type supported.</param>
        /// <returns>true for string or false for other source types.</returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
        {
            return (srcType == typeof(string));
        }

        /// <summary>
        /// Converts strings to a valid SC1TriggerMode enum value.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="culture"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value == null) return (base.ConvertFrom(context, culture, value));

            // The comparisons use the same GetDisplayString output that the grid shows.
            if (((string)value) == GetDisplayString(LECDefinitions.SC1TriggerMode.InternalEdge))
                return (LECDefinitions.SC1TriggerMode.InternalEdge);
            if (((string)value) == GetDisplayString(LECDefinitions.SC1TriggerMode.ExternalEdge))
                return (LECDefinitions.SC1TriggerMode.ExternalEdge);

            // Text that matches no label becomes InternalEdge.
            return (LECDefinitions.SC1TriggerMode.InternalEdge);
        }
    }

    /// <summary>
    /// Converts PortActionInfo.PortAction values to human readable strings.
    /// </summary>
    sealed internal class PortActionConverter : EnumConverter
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public PortActionConverter() : base(typeof(LECDefinitions.PortAction)) { }

        /// <summary>
        /// Generate a human-readable string from the given value.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <returns>A human readable string.</returns>
        public static string GetDisplayString(LECDefinitions.PortAction value)
        {
            // GetDisplayString also serves ConvertFrom, so the labels here define which text is
            // accepted.
            switch (value)
            {
            case LECDefinitions.PortAction.NextClearDWell:      return (LocStr.GetLocStr(2420));  // Pre.N.PA.Next then Clear Dwell
            case LECDefinitions.PortAction.ClearDWell:          return (LocStr.GetLocStr(2419));  // Pre.N.PA.Clear Dwell
            case LECDefinitions.PortAction.SetLevel:            return (LocStr.GetLocStr(929));   // Pre.N.PA.Set Level
            case LECDefinitions.PortAction.WaitForSet:          return (LocStr.GetLocStr(930));   // Pre.N.PA.Wait for Set
            default:                                            return (value.ToString());
            }
        }

        /// <summary>
        /// Indicates whether or not this converter supports standard values.
        /// </summary>
        /// <param name="context"></param>
        /// <returns>true</returns>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return (true); }

        /// <summary>
        /// Indicates whether or not this converter supports exclusive standard values.
        /// </summary>
        /// <param name="context"></param>
        /// <returns>true</returns>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return (true); }

        /// <summary>
        /// Indicates whether the converter can convert to another type.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="destType">String is the only destination type supported.</param>
        /// <returns>true for string or false for other destination types.</returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
        {
            return (destType == typeof(string));
        }

        /// <summary>
        /// Converts values to their human readable string, if one exists.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="culture"></param>
        /// <param name="value"></param>
        /// <param name="destType"></param>
        /// <returns></returns>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
        {
            if (value == null) return (base.ConvertTo(context, culture, value, destType));

            return (GetDisplayString((LECDefinitions.PortAction)value));
        }

        /// <summary>
        /// Indicates whether this converter can convert from a string.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="srcType">String is the only source type supported.</param>
        /// <returns>true for string or false for other source types.</returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
        {
            return (srcType == typeof(string));
        }

        /// <summary>
        /// Converts strings to a valid PortAction enum value.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="culture"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value == null) return (base.ConvertFrom(context, culture, value));

            // If two actions ever shared a label, the first test in this order would win.
            if (((string)value) == GetDisplayString(LECDefinitions.PortAction.NextClearDWell)) 
                return (LECDefinitions.PortAction.NextClearDWell);
            if (((string)value) == GetDisplayString(LECDefinitions.PortAction.ClearDWell))
                return (LECDefinitions.PortAction.ClearDWell);
            if (((string)value) == GetDisplayString(LECDefinitions.PortAction.SetLevel))
                return (LECDefinitions.PortAction.SetLevel);
            if (((string)value) == GetDisplayString(LECDefinitions.PortAction.WaitForSet))
                return (LECDefinitions.PortAction.WaitForSet);

            // Text that matches no label becomes ClearDWell.
            return (LECDefinitions.PortAction.ClearDWell);
        }
    }
}
