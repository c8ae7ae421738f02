using System;
using System.ComponentModel;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// Converts LECCOMPortMode values to and from localized display text for property-grid
    /// drop-downs. The display text is the only key used for parsing back. Two modes with the same
    /// localized text would therefore collapse into the first one tested in ConvertFrom.
    /// </summary>
    internal sealed class LECCOMPortModeConverter : EnumConverter
    {
        public LECCOMPortModeConverter() : base(typeof(LECCOMPortMode))
        {
        }

        /// <summary>
        /// Each mode maps to its own LocStr key. Any value not listed falls back to the enum name.
        /// ConvertFrom never recognizes such a name and maps it to SerialV2.
        /// </summary>
        public static string GetDisplayString(LECCOMPortMode value)
        {
            switch (value)
            {
                case LECCOMPortMode.LECCOMPortModeSerial:
                    return LocStr.GetLocStr(3648);
                case LECCOMPortMode.LECCOMPortModeUSB:
                    return LocStr.GetLocStr(3649);
                case LECCOMPortMode.LECCOMPortModeNetwork:
                    return LocStr.GetLocStr(3650);
                case LECCOMPortMode.LECCOMPortModeSerialV2:
                    return LocStr.GetLocStr(2088);
                default:
                    // The enum name is not localized. It appears only for values that have no case
                    // here.
                    return value.ToString();
            }
        }

        // overwritten methods
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            //indicates that this converter provides a list
            // of standard values
            return true;
        }

        /// <summary>
        /// Returning true makes the grid accept only the listed values. Free-typed text is still
        /// routed through ConvertFrom, which maps unknown text to the default.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            //indicates that no other values are valid in addition to the
            //values in the standard values collection
            return true;
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
        {
            if (destType == typeof(System.String))
            {
                return true;
            }
            return false;
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture,
            Object value, Type destType)
        {
            // A null value is passed to EnumConverter, which leaves null handling to the base
            // class.
            if (value == null) return base.ConvertTo(context, culture, value, destType);

            // This uses the localized text whatever the destType or culture, and the cast fails
            // for anything that is not a LECCOMPortMode. CanConvertTo only advertises string.
            return GetDisplayString((LECCOMPortMode)value);
        }

        // Overrides the CanConvertFrom method of TypeConverter.
        // The ITypeDescriptorContext interface provides the context for the
        // conversion. Typically, this interface is used at design time to 
        // provide information about the design-time container.
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
        {
            if (srcType == typeof(System.String))
            {
                return true;
            }
            return false;
        }
        // Overrides the ConvertFrom method of TypeConverter. 
        public override object ConvertFrom(ITypeDescriptorContext context,
            System.Globalization.CultureInfo culture, Object value)
        {
            if (value == null) return base.ConvertFrom(context, culture, value);

            // The comparison is exact and ordinal, so the text must match the current UI
            // language's string character for character. Text saved under another language will
            // not match.
            if ((string)value == GetDisplayString(LECCOMPortMode.LECCOMPortModeSerial))
                return LECCOMPortMode.LECCOMPortModeSerial;
            if ((string)value == GetDisplayString(LECCOMPortMode.LECCOMPortModeUSB))
                return LECCOMPortMode.LECCOMPortModeUSB;
            if ((string)value == GetDisplayString(LECCOMPortMode.LECCOMPortModeNetwork))
                return LECCOMPortMode.LECCOMPortModeNetwork;
            if ((string)value == GetDisplayString(LECCOMPortMode.LECCOMPortModeSerialV2))
                return LECCOMPortMode.LECCOMPortModeSerialV2;

            // Unrecognized text, including an empty string, becomes SerialV2 rather than raising
            // an error. Changing this default changes how stale or foreign-language text is read.
            return LECCOMPortMode.LECCOMPortModeSerialV2;
        }
    }

    // special converters for "Dropdown menu" in the property grid
    internal sealed class Code39TypeConverter : EnumConverter
    {
        /// <summary>
        /// Code39Type drop-down. It follows the same pattern as the port-mode converter: the
        /// localized text is both what is shown and what is parsed back.
        /// </summary>
        public Code39TypeConverter() : base(typeof(Code39Type))
        {
        }
        /// <summary>
        /// Only the three listed types get localized text. Any other value shows its enum name and
        /// parses back as Usual.
        /// </summary>
        public static string GetDisplayString(Code39Type value)
        {
            switch (value)
            {
                case Code39Type.c39_Normal:
                    return LocStr.GetLocStr(722);
                case Code39Type.c39_FullASCII:
                    return LocStr.GetLocStr(723);
                case Code39Type.Code39Type_3of9:
                    return LocStr.GetLocStr(724);
                default:
                    return value.ToString();
            }
        }

        // overwritten methods
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            //indicates that this converter provides a list
            // of standard values
            return true;
        }

        /// <summary>
        /// Only listed values are offered. Text outside them reaches ConvertFrom and becomes Usual.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            //indicates that no other values are valid in addition to the
            //values in the standard values collection
            return true;
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
        {
            if (destType == typeof(System.String))
            {
                return true;
            }
            return false;
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture,
            Object value, Type destType)
        {
            // The cast assumes a Code39Type. Any other non-null type throws InvalidCastException.
            if (value == null) return base.ConvertTo(context, culture, value, destType);

            return GetDisplayString((Code39Type)value);
        }

        // Overrides the CanConvertFrom method of TypeConverter.
        // The ITypeDescriptorContext interface provides the context for the
        // conversion. Typically, this interface is used at design time to 
        // provide information about the design-time container.
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
        {
            if (srcType == typeof(System.String))
            {
                return true;
            }
            return false;
        }
        // Overrides the ConvertFrom method of TypeConverter. 
        public override object ConvertFrom
            (ITypeDescriptorContext context,
            System.Globalization.CultureInfo culture, Object value)
        {
            if (value == null) return base.ConvertFrom(context, culture, value);

            // The tests run in order and the first equal text wins, so duplicate localized strings
            // resolve to the earliest case.
            if ((string)value == GetDisplayString(Code39Type.c39_Normal))
                return Code39Type.c39_Normal;
            if ((string)value == GetDisplayString(Code39Type.c39_FullASCII))
                return Code39Type.c39_FullASCII;
            if ((string)value == GetDisplayString(Code39Type.Code39Type_3of9))
                return Code39Type.Code39Type_3of9;

            // Unmatched or empty text becomes Usual rather than raising an error.
            return Code39Type.c39_Normal;
        }
    }

    // special converters for "Dropdown menu" in the property grid
    internal sealed class Code128TypeConverter : EnumConverter
    {
        /// <summary>
        /// Code128Type drop-down with two localized choices.
        /// </summary>
        public Code128TypeConverter() : base(typeof(Code128Type))
        {
        }
        public static string GetDisplayString(Code128Type value)
        {
            switch (value)
            {
                case Code128Type.Code128Type_Usual:
                    return LocStr.GetLocStr(718);
                case Code128Type.Code128Type_Full:
                    return LocStr.GetLocStr(719);
                default:
                    return value.ToString();
            }
        }

        // overwritten methods
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            //indicates that this converter provides a list
            // of standard values
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            //indicates that no other values are valid in addition to the
            //values in the standard values collection
            return true;
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
        {
            if (destType == typeof(System.String))
            {
                return true;
            }
            return false;
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture,
            Object value, Type destType)
        {
            if (value == null) return base.ConvertTo(context, culture, value, destType);

            return GetDisplayString((Code128Type)value);
        }

        // Overrides the CanConvertFrom method of TypeConverter.
        // The ITypeDescriptorContext interface provides the context for the
        // conversion. Typically, this interface is used at design time to 
        // provide information about the design-time container.
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
        {
            if (srcType == typeof(System.String))
            {
                return true;
            }
            return false;
        }
        // Overrides the ConvertFrom method of TypeConverter. 
        public override object ConvertFrom
            (ITypeDescriptorContext context,
            System.Globalization.CultureInfo culture, Object value)
        {
            // A null value is deferred to EnumConverter. Every non-null value must be a string, or
            // the cast below throws.
            if (value == null) return base.ConvertFrom(context, culture, value);

            if ((string)value == GetDisplayString(Code128Type.Code128Type_Usual))
                return Code128Type.Code128Type_Usual;
            if ((string)value == GetDisplayString(Code128Type.Code128Type_Full))
                return Code128Type.Code128Type_Full;

            // Unmatched text falls back to Usual.
            return Code128Type.Code128Type_Usual;
        }
    }

    // special converters for "Dropdown menu" in the property grid
    internal sealed class Code128SubsetConverter : EnumConverter
    {
        /// <summary>
        /// Code128Subset drop-down. The B entry shares key 2227 with the Automatic entries of both
        /// QR version converters.
        /// </summary>
        public Code128SubsetConverter() : base(typeof(Code128Subset))
        {
        }
        /// <summary>
        /// The case order (B, C, A, None) is the order ConvertFrom tests. B is also the fallback.
        /// </summary>
        public static string GetDisplayString(Code128Subset value)
        {
            switch (value)
            {
                case Code128Subset.c128_B:
                    return LocStr.GetLocStr(2227);
                case Code128Subset.c128_C:
                    return LocStr.GetLocStr(2228);
                case Code128Subset.c128_A:
                    return LocStr.GetLocStr(2229);
                case Code128Subset.Code128Subset_None:
                    return LocStr.GetLocStr(2230);
                default:
                    return value.ToString();
            }
        }

        // overwritten methods
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            //indicates that this converter provides a list
            // of standard values
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            //indicates that no other values are valid in addition to the
            //values in the standard values collection
            return true;
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
        {
            if (destType == typeof(System.String))
            {
                return true;
            }
            return false;
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture,
            Object value, Type destType)
        {
            if (value == null) return base.ConvertTo(context, culture, value, destType);

            return GetDisplayString((Code128Subset)value);
        }

        // Overrides the CanConvertFrom method of TypeConverter.
        // The ITypeDescriptorContext interface provides the context for the
        // conversion. Typically, this interface is used at design time to 
        // provide information about the design-time container.
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
        {
            if (srcType == typeof(System.String))
            {
                return true;
            }
            return false;
        }
        // Overrides the ConvertFrom method of TypeConverter. 
        public override object ConvertFrom
            (ITypeDescriptorContext context,
            System.Globalization.CultureInfo culture, Object value)
        {
            // A non-string value would throw at the string cast, because CanConvertFrom only
            // promises string input.
            if (value == null) return base.ConvertFrom(context, culture, value);

            // B is tested first and is also the default, so unknown text and B text both give B.
            if ((string)value == GetDisplayString(Code128Subset.c128_B))
                return Code128Subset.c128_B;
            if ((string)value == GetDisplayString(Code128Subset.c128_C))
                return Code128Subset.c128_C;
            if ((string)value == GetDisplayString(Code128Subset.c128_A))
                return Code128Subset.c128_A;
            if ((string)value == GetDisplayString(Code128Subset.Code128Subset_None))
                return Code128Subset.Code128Subset_None;

            // Unmatched or empty text becomes subset B.
            return Code128Subset.c128_B;
        }
    }

    // special converters for "Dropdown menu" in the property grid
    internal sealed class QRCodeModelConverter : EnumConverter
    {
        /// <summary>
        /// QRCodeModel drop-down with localized text for Model 1 and Model 2.
        /// </summary>
        public QRCodeModelConverter()
            : base(typeof(QRCodeModel))
        {
        }
        public static string GetDisplayString(QRCodeModel value)
        {
            switch (value)
            {
                case QRCodeModel.QRCodeModel1: return LocStr.GetLocStr(4426);
                case QRCodeModel.qr_Model2: return LocStr.GetLocStr(4427);
                default: return value.ToString();
            }
        }

        // overwritten methods
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            //indicates that this converter provides a list
            // of standard values
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            //indicates that no other values are valid in addition to the
            //values in the standard values collection
            return true;
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
        {
            if (destType == typeof(System.String))
            {
                return true;
            }
            return false;
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture,
            Object value, Type destType)
        {
            if (value == null) return base.ConvertTo(context, culture, value, destType);

            return GetDisplayString((QRCodeModel)value);
        }

        // Overrides the CanConvertFrom method of TypeConverter.
        // The ITypeDescriptorContext interface provides the context for the
        // conversion. Typically, this interface is used at design time to 
        // provide information about the design-time container.
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
        {
            if (srcType == typeof(System.String))
            {
                return true;
            }
            return false;
        }
        // Overrides the ConvertFrom method of TypeConverter. 
        public override object ConvertFrom
            (ITypeDescriptorContext context,
            System.Globalization.CultureInfo culture, Object value)
        {
            // A null value is handed to the base converter. Everything else is compared as a
            // string.
            if (value == null) return base.ConvertFrom(context, culture, value);

            if ((string)value == GetDisplayString(QRCodeModel.QRCodeModel1))
                return QRCodeModel.QRCodeModel1;
            if ((string)value == GetDisplayString(QRCodeModel.qr_Model2))
                return QRCodeModel.qr_Model2;

            // Unmatched text falls back to Model 1.
            return QRCodeModel.QRCodeModel1;
        }
    }

    // special converters for "Dropdown menu" in the property grid
    internal sealed class QRCodeVersionConverter : EnumConverter
    {
        /// <summary>
        /// QRCodeVersion drop-down. The text for each numbered version is built from a prefix plus
        /// its number, rather than from one localized string per version.
        /// </summary>
        public QRCodeVersionConverter() : base(typeof(QRCodeVersion))
        {
        }
        public static string GetDisplayString(QRCodeVersion value)
        {
            // Automatic reuses the same localized string as Code128Subset_B (key 2227), so the two
            // drop-downs show the same text for these two choices. Changing that key here changes
            // both.
            if (value == QRCodeVersion.qr_Version_Automatic)
            {
                return LocStr.GetLocStr(2227);
            }
            // Every value other than Automatic is shown as the localized prefix, a space and the
            // enum's integer value. For example, a member whose integer value is 7 is shown as the
            // prefix followed by " 7". ConvertFrom only round-trips if each QRCodeVersion_NN has
            // the integer value NN.
            return LocStr.GetLocStr(1725)+ " " + Convert.ToString((int)value);
        }

        // overwritten methods
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            //indicates that this converter provides a list
            // of standard values
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            //indicates that no other values are valid in addition to the
            //values in the standard values collection
            return true;
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
        {
            if (destType == typeof(System.String))
            {
                return true;
            }
            return false;
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture,
            Object value, Type destType)
        {
            if (value == null) return base.ConvertTo(context, culture, value, destType);

            return GetDisplayString((QRCodeVersion)value);
        }

        // Overrides the CanConvertFrom method of TypeConverter.
        // The ITypeDescriptorContext interface provides the context for the
        // conversion. Typically, this interface is used at design time to 
        // provide information about the design-time container.
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
        {
            if (srcType == typeof(System.String))
            {
                return true;
            }
            return false;
        }
        // Overrides the ConvertFrom method of TypeConverter. 
        public override object ConvertFrom
            (ITypeDescriptorContext context,
            System.Globalization.CultureInfo culture, Object value)
        {
            // The cast assumes string input, which matches CanConvertFrom.
            if (value == null) return base.ConvertFrom(context, culture, value);

            // Automatic is tested before the numbered versions, so if a numbered text were equal
            // to the Automatic text, Automatic would win. Each test rebuilds the display string,
            // so a miss costs up to 41 string lookups and concatenations.
            if ((string)value == GetDisplayString(QRCodeVersion.qr_Version_Automatic))
                return QRCodeVersion.qr_Version_Automatic;
            if ((string)value == GetDisplayString(QRCodeVersion.qr_Version1))
                return QRCodeVersion.qr_Version1;
            if ((string)value == GetDisplayString(QRCodeVersion.qr_Version2))
                return QRCodeVersion.qr_Version2;
            if ((string)value == GetDisplayString(QRCodeVersion.qr_Version3))
                return QRCodeVersion.qr_Version3;
            if ((string)value == GetDisplayString(QRCodeVersion.qr_Version4))
                return QRCodeVersion.qr_Version4;
            if ((string)value == GetDisplayString(QRCodeVersion.qr_Version5))
                return QRCodeVersion.qr_Version5;
            if ((string)value == GetDisplayString(QRCodeVersion.qr_Version6))
                return QRCodeVersion.qr_Version6;
            if ((string)value == GetDisplayString(QRCodeVersion.qr_Version7))
                return QRCodeVersion.qr_Version7;
            if ((string)value == GetDisplayString(QRCodeVersion.qr_Version8))
                return QRCodeVersion.qr_Version8;
            if ((string)value == GetDisplayString(QRCodeVersion.qr_Version9))
                return QRCodeVersion.qr_Version9;
            if ((string)value == GetDisplayString(QRCodeVersion.qr_Version10))
                return QRCodeVersion.qr_Version10;
            if ((string)value == GetDisplayString(QRCodeVersion.qr_Version11))
                return QRCodeVersion.qr_Version11;
            if ((string)value == GetDisplayString(QRCodeVersion.qr_Version12))
                return QRCodeVersion.qr_Version12;
            if ((string)value == GetDisplayString(QRCodeVersion.qr_Version13))
                return QRCodeVersion.qr_Version13;
            if ((string)value == GetDisplayString(QRCodeVersion.qr_Version14))
                return QRCodeVersion.qr_Version14;
            if ((string)value == GetDisplayString(QRCodeVersion.qr_Version15))
                return QRCodeVersion.qr_Version15;
            if ((string)value == GetDisplayString(QRCodeVersion.qr_Version16))
                return QRCodeVersion.qr_Version16;
            if ((string)value == GetDisplayString(QRCodeVersion.qr_Version17))
                return QRCodeVersion.qr_Version17;
            if ((string)value == GetDisplayString(QRCodeVersion.qr_Version18))
                return QRCodeVersion.qr_Version18;
            if ((string)value == GetDisplayString(QRCodeVersion.qr_Version19))
                return QRCodeVersion.qr_Version19;
            if ((string)value == GetDisplayString(QRCodeVersion.qr_Version20))
                return QRCodeVersion.qr_Version20;
            if ((string)value == GetDisplayString(QRCodeVersion.qr_Version21))
                return QRCodeVersion.qr_Version21;
            if ((string)value == GetDisplayString(QRCodeVersion.qr_Version22))
                return QRCodeVersion.qr_Version22;
            if ((string)value == GetDisplayString(QRCodeVersion.qr_Version23))
                return QRCodeVersion.qr_Version23;
            if ((string)value == GetDisplayString(QRCodeVersion.qr_Version24))
                return QRCodeVersion.qr_Version24;
            if ((string)value == GetDisplayString(QRCodeVersion.qr_Version25))
                return QRCodeVersion.qr_Version25;
            if ((string)value == GetDisplayString(QRCodeVersion.qr_Version26))
                return QRCodeVersion.qr_Version26;
            if ((string)value == GetDisplayString(QRCodeVersion.qr_Version27))
                return QRCodeVersion.qr_Version27;
            if ((string)value == GetDisplayString(QRCodeVersion.qr_Version28))
                return QRCodeVersion.qr_Version28;
            if ((string)value == GetDisplayString(QRCodeVersion.qr_Version29))
                return QRCodeVersion.qr_Version29;
            if ((string)value == GetDisplayString(QRCodeVersion.qr_Version30))
                return QRCodeVersion.qr_Version30;
            if ((string)value == GetDisplayString(QRCodeVersion.qr_Version31))
                return QRCodeVersion.qr_Version31;
            if ((string)value == GetDisplayString(QRCodeVersion.qr_Version32))
                return QRCodeVersion.qr_Version32;
            if ((string)value == GetDisplayString(QRCodeVersion.qr_Version33))
                return QRCodeVersion.qr_Version33;
            if ((string)value == GetDisplayString(QRCodeVersion.qr_Version34))
                return QRCodeVersion.qr_Version34;
            if ((string)value == GetDisplayString(QRCodeVersion.qr_Version35))
                return QRCodeVersion.qr_Version35;
            if ((string)value == GetDisplayString(QRCodeVersion.qr_Version36))
                return QRCodeVersion.qr_Version36;
            if ((string)value == GetDisplayString(QRCodeVersion.qr_Version37))
                return QRCodeVersion.qr_Version37;
            if ((string)value == GetDisplayString(QRCodeVersion.qr_Version38))
                return QRCodeVersion.qr_Version38;
            if ((string)value == GetDisplayString(QRCodeVersion.qr_Version39))
                return QRCodeVersion.qr_Version39;
            if ((string)value == GetDisplayString(QRCodeVersion.qr_Version40))
                return QRCodeVersion.qr_Version40;
            

            // Any unmatched text gives Automatic, not an error. This includes text typed in
            // another language, or text from a value outside 1..40.
            return QRCodeVersion.qr_Version_Automatic;
        }
    }

    // special converters for "Dropdown menu" in the property grid
    internal sealed class MicroQRVersionConverter : EnumConverter
    {
        /// <summary>
        /// MicroQRVersion drop-down: Automatic is localized, while M1 to M4 are literal text.
        /// </summary>
        public MicroQRVersionConverter() : base(typeof(MicroQRVersion))
        {
        }
        public static string GetDisplayString(MicroQRVersion value)
        {
            switch(value)
            {
                // Key 2227 is also the text for Code128Subset_B and QR Automatic, and it is kept
                // in step with them.
                case MicroQRVersion.mqr_Version_Automatic: return LocStr.GetLocStr(2227);
                // M1 to M4 are fixed text and are not localized, so they match the same way in
                // every UI language.
                case MicroQRVersion.mqr_M1: return "M1";
                case MicroQRVersion.mqr_M2: return "M2";
                case MicroQRVersion.mqr_M3: return "M3";
                case MicroQRVersion.mqr_M4: return "M4";
                default: return value.ToString();
            }
        }

        // overwritten methods
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            //indicates that this converter provides a list
            // of standard values
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            //indicates that no other values are valid in addition to the
            //values in the standard values collection
            return true;
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
        {
            if (destType == typeof(System.String))
            {
                return true;
            }
            return false;
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture,
            Object value, Type destType)
        {
            if (value == null) return base.ConvertTo(context, culture, value, destType);

            return GetDisplayString((MicroQRVersion)value);
        }

        // Overrides the CanConvertFrom method of TypeConverter.
        // The ITypeDescriptorContext interface provides the context for the
        // conversion. Typically, this interface is used at design time to 
        // provide information about the design-time container.
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
        {
            if (srcType == typeof(System.String))
            {
                return true;
            }
            return false;
        }
        // Overrides the ConvertFrom method of TypeConverter. 
        public override object ConvertFrom
            (ITypeDescriptorContext context,
            System.Globalization.CultureInfo culture, Object value)
        {
            // A null value goes to the base converter. A non-string value throws at the cast.
            if (value == null) return base.ConvertFrom(context, culture, value);

            // Automatic is tested first. An unmatched string falls through to the default below.
            if ((string)value == GetDisplayString(MicroQRVersion.mqr_Version_Automatic))
                return MicroQRVersion.mqr_Version_Automatic;
            if ((string)value == GetDisplayString(MicroQRVersion.mqr_M1))
                return MicroQRVersion.mqr_M1;
            if ((string)value == GetDisplayString(MicroQRVersion.mqr_M2))
                return MicroQRVersion.mqr_M2;
            if ((string)value == GetDisplayString(MicroQRVersion.mqr_M3))
                return MicroQRVersion.mqr_M3;
            if ((string)value == GetDisplayString(MicroQRVersion.mqr_M4))
                return MicroQRVersion.mqr_M4;

            // Text that matches nothing becomes Automatic, so a bad value silently resets the
            // setting.
            return MicroQRVersion.mqr_Version_Automatic;
        }
    }

    // special converters for "Dropdown menu" in the property grid
    internal sealed class QRCodeEncodeModeConverter : EnumConverter
    {
        /// <summary>
        /// QRCodeEncodeMode drop-down with four localized choices.
        /// </summary>
        public QRCodeEncodeModeConverter()
            : base(typeof(QRCodeEncodeMode))
        {
        }
        public static string GetDisplayString(QRCodeEncodeMode value)
        {
            switch (value)
            {
                case QRCodeEncodeMode.QRCodeEncodeMode_Auto: return LocStr.GetLocStr(4428);
                case QRCodeEncodeMode.qr_Kanji: return LocStr.GetLocStr(4429);
                case QRCodeEncodeMode.qr_Binary: return LocStr.GetLocStr(4430);
                case QRCodeEncodeMode.qr_Numeric: return LocStr.GetLocStr(4431);
                default: return value.ToString();
            }
        }

        // overwritten methods
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            //indicates that this converter provides a list
            // of standard values
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            //indicates that no other values are valid in addition to the
            //values in the standard values collection
            return true;
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
        {
            if (destType == typeof(System.String))
            {
                return true;
            }
            return false;
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture,
            Object value, Type destType)
        {
            if (value == null) return base.ConvertTo(context, culture, value, destType);

            return GetDisplayString((QRCodeEncodeMode)value);
        }

        // Overrides the CanConvertFrom method of TypeConverter.
        // The ITypeDescriptorContext interface provides the context for the
        // conversion. Typically, this interface is used at design time to 
        // provide information about the design-time container.
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
        {
            if (srcType == typeof(System.String))
            {
                return true;
            }
            return false;
        }
        // Overrides the ConvertFrom method of TypeConverter. 
        public override object ConvertFrom
            (ITypeDescriptorContext context,
            System.Globalization.CultureInfo culture, Object value)
        {
            // A null value goes to the base converter. Any non-string value throws
            // InvalidCastException at the cast.
            if (value == null) return base.ConvertFrom(context, culture, value);

            // Auto is tested first and is also the fallback, so unknown text gives Auto.
            if ((string)value == GetDisplayString(QRCodeEncodeMode.QRCodeEncodeMode_Auto))
                return QRCodeEncodeMode.QRCodeEncodeMode_Auto;
            if ((string)value == GetDisplayString(QRCodeEncodeMode.qr_Kanji))
                return QRCodeEncodeMode.qr_Kanji;
            if ((string)value == GetDisplayString(QRCodeEncodeMode.qr_Binary))
                return QRCodeEncodeMode.qr_Binary;
            if ((string)value == GetDisplayString(QRCodeEncodeMode.qr_Numeric))
                return QRCodeEncodeMode.qr_Numeric;

            // Unmatched or empty text becomes Auto rather than raising an error.
            return QRCodeEncodeMode.QRCodeEncodeMode_Auto;
        }
    }
}
