/*
 * Seven sealed EnumConverter subclasses let the property editor show enum-typed settings as
 * readable labels and turn the label the user picks back into the enum member. They share one
 * shape: a static GetDisplayString maps a member to its label, and ConvertTo calls it for display.
 * ConvertFrom calls it again for each candidate member in turn and returns the first member whose
 * label equals the incoming string, or a fixed fallback member when none does. Labels come from
 * the localized string table, from fixed text, or from the member's integer value, depending on
 * the class. Every class reports its standard values as supported and exclusive, so the editor
 * offers a closed dropdown, and none of them declares fields of its own.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using CalriNo.LECDefinitions;
using WW.Cad.Base;
using WW.Cad.Drawing;
using WW.Cad.Model;
using WW.Cad.Model.Entities;
using WW.Drawing;
using WW.Math;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
    #region Local enums converters

    /// <summary>
    /// Lets the property editor show QRCodeECC members by localized name and map the chosen name
    /// back to the member.
    /// </summary>
    internal sealed class QRCodeECCConverter : EnumConverter
    {
        /// <summary>
        /// The enum type handed to the base constructor is what the inherited EnumConverter uses to
        /// list the dropdown's members; nothing else is set up here.
        /// </summary>
        public QRCodeECCConverter() :
            base(typeof(QRCodeECC))
        {

        }


        /// <summary>
        /// Shared by ConvertTo and ConvertFrom, so this method defines both what the editor shows
        /// and what it accepts back. A member without a case, or a number outside the enum, shows
        /// its ToString text, which ConvertFrom then cannot match.
        /// </summary>
        public static string GetDisplayString(QRCodeECC value)
        {
            // Example: qr_ECC_M skips the first case and returns string table entry 4433 for the
            // current table; ConvertFrom later compares the user's pick against the result of this
            // same call.
            switch (value)
            {
                case QRCodeECC.qr_ECC_L:
                    return LocStr.GetLocStr(4432);
                case QRCodeECC.qr_ECC_M:
                    return LocStr.GetLocStr(4433);
                case QRCodeECC.qr_ECC_Q:
                    return LocStr.GetLocStr(4434);
                case QRCodeECC.qr_ECC_H:
                    return LocStr.GetLocStr(4435);
                default:
                    return value.ToString();
            }
        }


        /// <summary>
        /// Makes the editor offer a dropdown; the list itself comes from the base EnumConverter and
        /// each entry is labelled through ConvertTo.
        /// </summary>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }


        /// <summary>
        /// Exclusive means the user can only pick from the list, which keeps ConvertFrom's input to
        /// the strings this class produced.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }


        /// <summary>
        /// Only string is offered, so the base converter's other target types are not available
        /// through this converter.
        /// </summary>
        public override bool CanConvertTo(ITypeDescriptorContext context, System.Type destType)
        {
            return destType == typeof(string);
        }


        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value,
                                         System.Type destType)
        {
            // Checking for null before the unboxing cast below hands a null value to the base
            // EnumConverter instead of letting the cast throw.
            if (value == null)
                return base.ConvertTo(context, culture, value, destType);
            // The cast assumes value is a QRCodeECC; destType is not checked here, since
            // CanConvertTo only admits string.
            return GetDisplayString((QRCodeECC)value);
        }


        /// <summary>
        /// Together with CanConvertTo, this limits round trips to enum-to-string and
        /// string-to-enum; other source types the base EnumConverter might accept are refused here.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, System.Type srcType)
        {
            return srcType == typeof(string);
        }


        /// <summary>
        /// Comparison uses the string equality operator, which is ordinal and case-sensitive, so a
        /// label that differs only in letter case or surrounding spaces matches no member.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            // A null value goes to the base EnumConverter so its own handling of null applies
            // unchanged.
            if (value == null)
                return base.ConvertFrom(context, culture, value);

            // Each check calls GetDisplayString again, so reading back works only while the
            // localized table returns the same text it returned when the value was shown; the
            // culture argument is never used for matching.
            if ((string)value == GetDisplayString(QRCodeECC.qr_ECC_L))
                return QRCodeECC.qr_ECC_L;
            // Checks run in order and the first hit returns, so if two table entries ever held
            // identical text, both members would read back as the earlier one, here qr_ECC_L
            // before qr_ECC_M.
            if ((string)value == GetDisplayString(QRCodeECC.qr_ECC_M))
                return QRCodeECC.qr_ECC_M;
            if ((string)value == GetDisplayString(QRCodeECC.qr_ECC_Q))
                return QRCodeECC.qr_ECC_Q;
            if ((string)value == GetDisplayString(QRCodeECC.qr_ECC_H))
                return QRCodeECC.qr_ECC_H;

            // The fallback is Low, so unmatched text selects the lowest error correction level
            // rather than failing.
            return QRCodeECC.qr_ECC_L;
        }
    }


    /// <summary>
    /// Converts DMDataInterchange for the property editor with the same shape as the QRCodeECC
    /// converter: two localized labels, a closed dropdown and a fixed member returned when text is
    /// not recognised.
    /// </summary>
    internal sealed class DMDataInterchangeConverter : EnumConverter
    {
        /// <summary>
        /// Passing the enum type to the base constructor is what lets the inherited EnumConverter
        /// list DMDataInterchange's members for the dropdown.
        /// </summary>
        public DMDataInterchangeConverter() :
            base(typeof(DMDataInterchange))
        {

        }


        /// <summary>
        /// Only the two listed modes have localized names; any other value shows its ToString text.
        /// </summary>
        public static string GetDisplayString(DMDataInterchange value)
        {
            // Labels are looked up anew on every call rather than kept in this class, so
            // ConvertFrom recognises a label only while the table still returns the text that was
            // shown.
            switch (value)
            {
                case DMDataInterchange.SD3Mode:
                    return LocStr.GetLocStr(720);	// "SD3 Mode"
                case DMDataInterchange.GS1Mode:
                    return LocStr.GetLocStr(721);	// "GS1 Mode"
                default:
                    return value.ToString();
            }
        }


        /// <summary>
        /// Returning true makes the editor ask for a list of values; each listed member is then
        /// labelled through ConvertTo below.
        /// </summary>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }


        /// <summary>
        /// Exclusive values make the dropdown non-editable, so in the editor ConvertFrom receives
        /// one of the labels produced here rather than typed text.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }


        /// <summary>
        /// Only string is offered as a target, which is why ConvertTo below does not look at
        /// destType.
        /// </summary>
        public override bool CanConvertTo(ITypeDescriptorContext context, System.Type destType)
        {
            return destType == typeof(string);
        }


        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value,
                                         System.Type destType)
        {
            // A null value skips the unboxing cast and goes to the base converter's own handling.
            if (value == null)
                return base.ConvertTo(context, culture, value, destType);
            return GetDisplayString((DMDataInterchange)value);
        }


        /// <summary>
        /// String is the only accepted source, matching the cast that ConvertFrom performs on any
        /// non-null value.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, System.Type srcType)
        {
            return srcType == typeof(string);
        }


        /// <summary>
        /// Turns a label back into a member by asking GetDisplayString for each mode's current
        /// label and comparing with ordinal, case-sensitive string equality.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value == null)
                return base.ConvertFrom(context, culture, value);

            // SD3Mode is tested first, so if both table entries ever held the same text, GS1Mode
            // could not be chosen through the editor.
            if ((string)value == GetDisplayString(DMDataInterchange.SD3Mode))
                return DMDataInterchange.SD3Mode;
            if ((string)value == GetDisplayString(DMDataInterchange.GS1Mode))
                return DMDataInterchange.GS1Mode;

            // Unmatched text falls back to SD3Mode.
            return DMDataInterchange.SD3Mode;
        }
    }


    /// <summary>
    /// Converts DMDataFormat for the property editor by showing each member as its integer value
    /// rather than a name, and reads the number back by exact text comparison.
    /// </summary>
    internal sealed class DMDataFormatConverter : EnumConverter
    {
        /// <summary>
        /// The enum type passed here is the one whose members the inherited EnumConverter lists in
        /// the dropdown; each entry is then shown as a number through ConvertTo.
        /// </summary>
        public DMDataFormatConverter() :
            base(typeof(DMDataFormat))
        {

        }


        /// <summary>
        /// Shows the member's numeric value rather than a name; a member whose value is 3 is shown
        /// and read back as "3". Renumbering the enum changes what the editor displays.
        /// </summary>
        public static string GetDisplayString(DMDataFormat value)
        {
            // The int conversion here does not depend on culture for the numbers an enum normally
            // holds, so these strings do not change with the UI language.
            return System.Convert.ToString((int)value);
        }


        /// <summary>
        /// Supported standard values make the editor offer the enum's members as a dropdown of
        /// numbers.
        /// </summary>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }


        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }


        public override bool CanConvertTo(ITypeDescriptorContext context, System.Type destType)
        {
            return destType == typeof(string);
        }


        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value,
                                         System.Type destType)
        {
            if (value == null)
                return base.ConvertTo(context, culture, value, destType);
            // Example: a member whose integer value is 4 is unboxed, cast to int and returned as
            // the text "4".
            return GetDisplayString((DMDataFormat)value);
        }


        public override bool CanConvertFrom(ITypeDescriptorContext context, System.Type srcType)
        {
            // Only string input is accepted, since the numbers come back from the dropdown as text
            // and are matched as text, never parsed.
            return srcType == typeof(string);
        }


        /// <summary>
        /// Each candidate's number is converted to text again and compared with the input, so
        /// reading back needs exactly the digits that ConvertTo produced.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value == null)
                return base.ConvertFrom(context, culture, value);

            // Digits that name the right value but are written differently, such as "03" for 3 or
            // " 3" with a leading space, fail every check here and reach the fallback.
            if ((string)value == GetDisplayString(DMDataFormat.dm_Format1))
                return DMDataFormat.dm_Format1;
            if ((string)value == GetDisplayString(DMDataFormat.dm_Format2))
                return DMDataFormat.dm_Format2;
            if ((string)value == GetDisplayString(DMDataFormat.dm_Format3))
                return DMDataFormat.dm_Format3;
            if ((string)value == GetDisplayString(DMDataFormat.dm_Format4))
                return DMDataFormat.dm_Format4;
            if ((string)value == GetDisplayString(DMDataFormat.dm_Format5))
                return DMDataFormat.dm_Format5;
            if ((string)value == GetDisplayString(DMDataFormat.dm_Format6))
                return DMDataFormat.dm_Format6;

            // Unmatched text, including a number that belongs to no listed mode, falls back to
            // Mode1.
            return DMDataFormat.dm_Format1;
        }
    }


    /// <summary>
    /// Converts DMECC for the property editor using six fixed, non-localized labels and reads them
    /// back by exact match.
    /// </summary>
    internal sealed class DMECCConverter : EnumConverter
    {
        public DMECCConverter() :
            base(typeof(DMECC))
        {

        }


        /// <summary>
        /// These labels are fixed text and not localized, so they stay the same in every UI
        /// language.
        /// </summary>
        public static string GetDisplayString(DMECC value)
        {
            // Each label is "ECC " followed by three digits, and the six labels all differ, so
            // each of them reads back to exactly one member.
            switch (value)
            {
                case DMECC.dm_QUAL_000_OVHD_00:
                    return "ECC 000";
                case DMECC.dm_QUAL_050_OVHD_25:
                    return "ECC 050";
                case DMECC.dm_QUAL_080_OVHD_33:
                    return "ECC 080";
                case DMECC.dm_QUAL_100_OVHD_50:
                    return "ECC 100";
                case DMECC.dm_QUAL_140_OVHD_75:
                    return "ECC 140";
                case DMECC.dm_QUAL_200:
                    return "ECC 200";                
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


        public override bool CanConvertTo(ITypeDescriptorContext context, System.Type destType)
        {
            return destType == typeof(string);
        }


        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value,
                                         System.Type destType)
        {
            if (value == null)
                return base.ConvertTo(context, culture, value, destType);
            // The cast assumes a DMECC value; a number with no case in the switch is shown through
            // ToString and would read back as the fallback member.
            return GetDisplayString((DMECC)value);
        }


        public override bool CanConvertFrom(ITypeDescriptorContext context, System.Type srcType)
        {
            return srcType == typeof(string);
        }


        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value == null)
                return base.ConvertFrom(context, culture, value);

            // Matching is exact and case-sensitive: "ECC 200" passes five checks and matches the
            // last one, while "ecc 200" or "ECC200" matches nothing.
            if ((string)value == GetDisplayString(DMECC.dm_QUAL_000_OVHD_00))
                 return DMECC.dm_QUAL_000_OVHD_00;
            if ((string)value == GetDisplayString(DMECC.dm_QUAL_050_OVHD_25))
                 return DMECC.dm_QUAL_050_OVHD_25;
            if ((string)value == GetDisplayString(DMECC.dm_QUAL_080_OVHD_33))
                 return DMECC.dm_QUAL_080_OVHD_33;
            if ((string)value == GetDisplayString(DMECC.dm_QUAL_100_OVHD_50))
                 return DMECC.dm_QUAL_100_OVHD_50;
            if ((string)value == GetDisplayString(DMECC.dm_QUAL_140_OVHD_75))
                 return DMECC.dm_QUAL_140_OVHD_75;
            if ((string)value == GetDisplayString(DMECC.dm_QUAL_200))
                 return DMECC.dm_QUAL_200;
  
            // Unmatched text falls back to dm_QUAL_000_OVHD_00.
            return DMECC.dm_QUAL_000_OVHD_00;
        }
    }


    /// <summary>
    /// Converts DMAspectRatio for the property editor, with one localized label for Automatic and
    /// fixed "N X M" text for each listed size.
    /// </summary>
    internal sealed class DMAspectRatioConverter : EnumConverter
    {
        public DMAspectRatioConverter() :
            base(typeof(DMAspectRatio))
        {

        }


        /// <summary>
        /// Only Automatic is localized; the size labels are fixed text, so reading them back needs
        /// an exact match, including the spaces and the capital X.
        /// </summary>
        public static string GetDisplayString(DMAspectRatio value)
        {
            switch (value)
            {
                // Automatic is the only entry whose text comes from the string table, so it is the
                // only label that can change with the table's contents.
                case DMAspectRatio.dm_Aspect_Automatic :			return LocStr.GetLocStr(2227);   //2227	"Automatic"
                case DMAspectRatio.dm_8X18 :		return "8 X 18";
                case DMAspectRatio.dm_8X32 :	        return "8 X 32";
                case DMAspectRatio.dm_10X10 :        return "10 X 10";
                case DMAspectRatio.dm_12X12 :        return "12 X 12";
                // This member's label follows the same "N X M" form as its neighbours, even though
                // its name is written differently.
                case DMAspectRatio.Symmetrical12x16 :        return "12 X 16";
                case DMAspectRatio.dm_12X36 :        return "12 X 36";
                case DMAspectRatio.dm_14X14 :        return "14 X 14";
                case DMAspectRatio.dm_16X16 :        return "16 X 16";
                case DMAspectRatio.dm_16X36 :        return "16 X 36";
                case DMAspectRatio.dm_16X48 :        return "16 X 48";
                case DMAspectRatio.dm_18X18 :        return "18 X 18";
                case DMAspectRatio.dm_20X20 :        return "20 X 20";
                case DMAspectRatio.dm_22X22 :        return "22 X 22";
                case DMAspectRatio.dm_24X24 :        return "24 X 24";
                case DMAspectRatio.dm_26X26 :        return "26 X 26";
                case DMAspectRatio.dm_32X32 :        return "32 X 32";
                case DMAspectRatio.dm_36X36 :        return "36 X 36";
                case DMAspectRatio.dm_40X40 :        return "40 X 40";
                case DMAspectRatio.dm_44X44 :        return "44 X 44";
                case DMAspectRatio.dm_48X48 :        return "48 X 48";
                case DMAspectRatio.dm_52X52 :        return "52 X 52";
                case DMAspectRatio.dm_64X64 :        return "64 X 64";
                case DMAspectRatio.dm_72X72 :        return "72 X 72";
                case DMAspectRatio.dm_80X80 :        return "80 X 80";
                case DMAspectRatio.dm_88X88 :        return "88 X 88";
                case DMAspectRatio.dm_96X96 :        return "96 X 96";
                case DMAspectRatio.dm_104X104 :      return "104 X 104";
                case DMAspectRatio.dm_120X120 :      return "120 X 120";
                case DMAspectRatio.dm_132X132 :      return "132 X 132";
                case DMAspectRatio.dm_144X144 :      return "144 X 144";
                default :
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


        public override bool CanConvertTo(ITypeDescriptorContext context, System.Type destType)
        {
            return destType == typeof(string);
        }


        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value,
                                         System.Type destType)
        {
            // Null skips the unboxing cast and goes to the base EnumConverter; any other value is
            // cast and labelled by the switch above.
            if (value == null)
                return base.ConvertTo(context, culture, value, destType);
            return GetDisplayString((DMAspectRatio)value);
        }


        public override bool CanConvertFrom(ITypeDescriptorContext context, System.Type srcType)
        {
            return srcType == typeof(string);
        }


        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value == null)
                return base.ConvertFrom(context, culture, value);

            // Automatic is checked first and is also the fallback, so any unmatched text selects
            // it.
            if ((string)value == GetDisplayString(DMAspectRatio.dm_Aspect_Automatic))
                return DMAspectRatio.dm_Aspect_Automatic;
            if ((string)value == GetDisplayString(DMAspectRatio.dm_8X18))
                return DMAspectRatio.dm_8X18;
            if ((string)value == GetDisplayString(DMAspectRatio.dm_8X32))
                return DMAspectRatio.dm_8X32;
            if ((string)value == GetDisplayString(DMAspectRatio.dm_10X10))
                return DMAspectRatio.dm_10X10;
            if ((string)value == GetDisplayString(DMAspectRatio.dm_12X12))
                return DMAspectRatio.dm_12X12;
            if ((string)value == GetDisplayString(DMAspectRatio.Symmetrical12x16))
                return DMAspectRatio.Symmetrical12x16;
            if ((string)value == GetDisplayString(DMAspectRatio.dm_12X36))
                return DMAspectRatio.dm_12X36;
            if ((string)value == GetDisplayString(DMAspectRatio.dm_14X14))
                return DMAspectRatio.dm_14X14;
            if ((string)value == GetDisplayString(DMAspectRatio.dm_16X16))
                return DMAspectRatio.dm_16X16;
            // Example: "16 X 36" is compared with Automatic's label and eight size labels, each
            // rebuilt by GetDisplayString, before it matches here.
            if ((string)value == GetDisplayString(DMAspectRatio.dm_16X36))
                return DMAspectRatio.dm_16X36;
            if ((string)value == GetDisplayString(DMAspectRatio.dm_16X48))
                return DMAspectRatio.dm_16X48;
            if ((string)value == GetDisplayString(DMAspectRatio.dm_18X18))
                return DMAspectRatio.dm_18X18;
            if ((string)value == GetDisplayString(DMAspectRatio.dm_20X20))
                return DMAspectRatio.dm_20X20;
            if ((string)value == GetDisplayString(DMAspectRatio.dm_22X22))
                return DMAspectRatio.dm_22X22;
            if ((string)value == GetDisplayString(DMAspectRatio.dm_24X24))
                return DMAspectRatio.dm_24X24;
            if ((string)value == GetDisplayString(DMAspectRatio.dm_26X26))
                return DMAspectRatio.dm_26X26;
            if ((string)value == GetDisplayString(DMAspectRatio.dm_32X32))
                return DMAspectRatio.dm_32X32;
            if ((string)value == GetDisplayString(DMAspectRatio.dm_36X36))
                return DMAspectRatio.dm_36X36;
            if ((string)value == GetDisplayString(DMAspectRatio.dm_40X40))
                return DMAspectRatio.dm_40X40;
            if ((string)value == GetDisplayString(DMAspectRatio.dm_44X44))
                return DMAspectRatio.dm_44X44;
            if ((string)value == GetDisplayString(DMAspectRatio.dm_48X48))
                return DMAspectRatio.dm_48X48;
            if ((string)value == GetDisplayString(DMAspectRatio.dm_52X52))
                return DMAspectRatio.dm_52X52;
            if ((string)value == GetDisplayString(DMAspectRatio.dm_64X64))
                return DMAspectRatio.dm_64X64;
            if ((string)value == GetDisplayString(DMAspectRatio.dm_72X72))
                return DMAspectRatio.dm_72X72;
            if ((string)value == GetDisplayString(DMAspectRatio.dm_80X80))
                return DMAspectRatio.dm_80X80;
            if ((string)value == GetDisplayString(DMAspectRatio.dm_88X88))
                return DMAspectRatio.dm_88X88;
            if ((string)value == GetDisplayString(DMAspectRatio.dm_96X96))
                return DMAspectRatio.dm_96X96;
            if ((string)value == GetDisplayString(DMAspectRatio.dm_104X104))
                return DMAspectRatio.dm_104X104;
            if ((string)value == GetDisplayString(DMAspectRatio.dm_120X120))
                return DMAspectRatio.dm_120X120;
            if ((string)value == GetDisplayString(DMAspectRatio.dm_132X132))
                return DMAspectRatio.dm_132X132;
            // This is the last size tested; a label that passes no check, including any value the
            // switch's default case showed through ToString, falls through to the return below.
            if ((string)value == GetDisplayString(DMAspectRatio.dm_144X144))
                return DMAspectRatio.dm_144X144;

            // Unmatched text falls back to Automatic, not to a fixed size.
            return DMAspectRatio.dm_Aspect_Automatic;
        }
    }

    /// <summary>
    /// Converts WobblePattern for the property editor using six localized labels, and uses exact
    /// text matching to read them back.
    /// </summary>
    internal sealed class WobblePatternConverter : EnumConverter
    {
        public WobblePatternConverter() :
            base(typeof(WobblePattern))
        {

        }

        /// <summary>
        /// BackAndForth takes its label from a different part of the string table than the other
        /// patterns, so editing that entry also changes what this converter accepts for
        /// BackAndForth.
        /// </summary>
        public static string GetDisplayString(WobblePattern value)
        {
            // Example: OneWay passes five cases and returns table entry 4454; a value outside
            // these six returns its ToString text.
            switch (value)
            {
                case WobblePattern.DisplacedBackAndForth :return LocStr.GetLocStr(4450);
                case WobblePattern.DisplacedBackAndForthJumpCutting :
                    return LocStr.GetLocStr(4451);
                case WobblePattern.BackAndForth :
                    return LocStr.GetLocStr(1109);
                case WobblePattern.AlternateJumpCutting :
                    return LocStr.GetLocStr(4452);
                case WobblePattern.AlternateCutting :
                    return LocStr.GetLocStr(4453);
                case WobblePattern.OneWay :
                    return LocStr.GetLocStr(4454);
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


        public override bool CanConvertTo(ITypeDescriptorContext context, System.Type destType)
        {
            return destType == typeof(string);
        }


        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value,
                                         System.Type destType)
        {
            if (value == null)
                return base.ConvertTo(context, culture, value, destType);
            // Null is handed to the base converter; every other value is cast to WobblePattern and
            // labelled through GetDisplayString.
            return GetDisplayString((WobblePattern)value);
        }


        public override bool CanConvertFrom(ITypeDescriptorContext context, System.Type srcType)
        {
            return srcType == typeof(string);
        }


        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value == null)
                return base.ConvertFrom(context, culture, value);

            // Checks follow the switch order, so if the BackAndForth entry ever held the same text
            // as one of the two entries tested before it, that earlier pattern would be returned
            // instead.
            if ((string)value == GetDisplayString(WobblePattern.DisplacedBackAndForth))
                return WobblePattern.DisplacedBackAndForth;
            if ((string)value == GetDisplayString(WobblePattern.DisplacedBackAndForthJumpCutting))
                return WobblePattern.DisplacedBackAndForthJumpCutting;
            if ((string)value == GetDisplayString(WobblePattern.BackAndForth))
                return WobblePattern.BackAndForth;
            if ((string)value == GetDisplayString(WobblePattern.AlternateJumpCutting))
                return WobblePattern.AlternateJumpCutting;
            if ((string)value == GetDisplayString(WobblePattern.AlternateCutting))
                return WobblePattern.AlternateCutting;
            if ((string)value == GetDisplayString(WobblePattern.OneWay))
                return WobblePattern.OneWay;

            // The fallback is BackAndForth, not the first member checked above.
            return WobblePattern.BackAndForth;
        }
    }

    /// <summary>
    /// Converts CircularMode for the property editor using two localized labels, read back by exact
    /// text match.
    /// </summary>
    internal sealed class CircularModeConverter : EnumConverter
    {
        public CircularModeConverter() :
            base(typeof(CircularMode))
        {

        }

        /// <summary>
        /// Both modes are localized, so what the editor shows follows the current language table.
        /// </summary>
        public static string GetDisplayString(CircularMode value)
        {
            // Each call looks the label up in the string table again, and ConvertFrom relies on
            // getting the same text back to recognise the user's choice.
            switch (value)
            {
                case CircularMode.Relative:
                    return LocStr.GetLocStr(3898);
                case CircularMode.Absolute:
                    return LocStr.GetLocStr(3899);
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


        public override bool CanConvertTo(ITypeDescriptorContext context, System.Type destType)
        {
            return destType == typeof(string);
        }


        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value,
                                         System.Type destType)
        {
            if (value == null)
                return base.ConvertTo(context, culture, value, destType);
            // Only string targets reach this method, so the result is the label text or, for null,
            // whatever the base converter returns.
            return GetDisplayString((CircularMode)value);
        }


        public override bool CanConvertFrom(ITypeDescriptorContext context, System.Type srcType)
        {
            return srcType == typeof(string);
        }


        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value == null)
                return base.ConvertFrom(context, culture, value);

            // Relative is tested first, so if both table entries held the same text, Absolute
            // could not be selected in the editor.
            if ((string)value == GetDisplayString(CircularMode.Relative))
                return CircularMode.Relative;
            if ((string)value == GetDisplayString(CircularMode.Absolute))
                return CircularMode.Absolute;

            // Unmatched text falls back to Relative.
            return CircularMode.Relative;
        }
    }

    /// <summary>
    /// Converts MOTFJobSpacingMode for the property editor using three localized labels, and uses
    /// exact text matching to read them back.
    /// </summary>
    internal sealed class MOTFSpacingModeConverter : EnumConverter
    {
        public MOTFSpacingModeConverter() :
            base(typeof(CalriNo.LECDefinitions.MOTFJobSpacingMode))
        {

        }

        /// <summary>
        /// The enum is named with its full namespace throughout this class; the same type name must
        /// resolve the same way here and in every check below.
        /// </summary>
        public static string GetDisplayString(CalriNo.LECDefinitions.MOTFJobSpacingMode value)
        {
            // Example: NumberOfRepeats skips the Margin case and returns table entry 4471, while
            // SpaceBetweenJobs gets 4472.
            switch (value)
            {
                case CalriNo.LECDefinitions.MOTFJobSpacingMode.Margin:
                    return  LocStr.GetLocStr(4473);
                case CalriNo.LECDefinitions.MOTFJobSpacingMode.NumberOfRepeats:
                    return LocStr.GetLocStr(4471);
                case CalriNo.LECDefinitions.MOTFJobSpacingMode.SpaceBetweenJobs:
                    return LocStr.GetLocStr(4472);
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


        public override bool CanConvertTo(ITypeDescriptorContext context, System.Type destType)
        {
            return destType == typeof(string);
        }


        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value,
                                         System.Type destType)
        {
            if (value == null)
                return base.ConvertTo(context, culture, value, destType);
            // The unboxing cast assumes value holds a MOTFJobSpacingMode; CanConvertTo has already
            // limited destType to string.
            return GetDisplayString((CalriNo.LECDefinitions.MOTFJobSpacingMode)value);
        }


        /// <summary>
        /// String is the only accepted source, which the string casts in ConvertFrom depend on.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, System.Type srcType)
        {
            return srcType == typeof(string);
        }


        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value == null)
                return base.ConvertFrom(context, culture, value);

            // Margin is tested first and is also the fallback, so both its own label and any
            // unrecognised text select Margin.
            if ((string)value == GetDisplayString(CalriNo.LECDefinitions.MOTFJobSpacingMode.Margin))
                return CalriNo.LECDefinitions.MOTFJobSpacingMode.Margin;
            if ((string)value == GetDisplayString(CalriNo.LECDefinitions.MOTFJobSpacingMode.NumberOfRepeats))
                return CalriNo.LECDefinitions.MOTFJobSpacingMode.NumberOfRepeats;
            if ((string)value == GetDisplayString(CalriNo.LECDefinitions.MOTFJobSpacingMode.SpaceBetweenJobs))
                return CalriNo.LECDefinitions.MOTFJobSpacingMode.SpaceBetweenJobs;

            // Unmatched text falls back to Margin.
            return CalriNo.LECDefinitions.MOTFJobSpacingMode.Margin;
        }
    }

    #endregion
}
