/*
 * Translates marker setting enums into display text and back for editors that use TypeConverter,
 * such as a PropertyGrid. Each of the seven sealed EnumConverter subclasses pairs a ConvertTo
 * switch with a ConvertFrom chain of string comparisons over the same texts, so a value picked
 * from the drop-down parses back to the member it came from. Six of them build their texts from
 * LocStr.GetLocStr by string ID, and the two justification converters join two looked-up texts
 * with one space for most names. UserInputPortConverter uses fixed English labels from its static
 * GetDisplayString instead. Every converter offers an exclusive standard-value list and converts
 * only to and from string. When non-null text matches nothing, each ConvertFrom returns a fixed
 * default member rather than throwing.
 */
using System;
using System.Security;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Globalization;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;

using WW.Cad.Base;
using WW.Cad.Model;
using WW.Cad.Model.Entities;
using WW.Cad.Drawing;
using WW.Cad.IO;
using WW.Drawing;
using CalriNo.LocalizedStrings;
using CalriNo;
using CalriNo.LECDefinitions;

///
/// Type converters to provide a more friendly UI display
/// when changing markers information on the public interface.
///
namespace CalriNo.MarkerLib.NET 
{
    /// <summary>
    /// Provides string justify type converters for use on the UI
    /// </summary>
    internal sealed class StringJustifyConverter : EnumConverter
	{
		/// <summary>
		/// Passing the Justification type to EnumConverter lets the base class supply that enum's
		/// members as the standard values, so the drop-down lists every Justification member and
		/// shows each one through ConvertTo below.
		/// </summary>
		public StringJustifyConverter() : 
			base(typeof(CalriNo.LECDefinitions.Justification))
		{
		}

		/// <summary>
		/// Returning true makes editors offer the base EnumConverter's member list as a pick list
		/// instead of a free text box.
		/// </summary>
		public override bool GetStandardValuesSupported(
			ITypeDescriptorContext context)
		{
			return true;
		}

		/// <summary>
		/// Exclusive means only listed values are accepted, so a PropertyGrid shows a non-editable
		/// drop-down and ConvertFrom normally receives only texts that ConvertTo produced.
		/// </summary>
		public override bool GetStandardValuesExclusive(
			ITypeDescriptorContext context)
		{
			return true;
		}

		/// <summary>
		/// Only string is reported as a target, so callers that check CanConvertTo first ask this
		/// converter for text and nothing else.
		/// </summary>
		public override bool CanConvertTo(
			ITypeDescriptorContext context, 
			Type destType)
		{
			return destType == typeof(string);
		}
        /// <summary>
        /// Builds the display text for one Justification value. The destType argument is not
        /// examined: every non-null value produces a string, whatever type was requested.
        /// </summary>
        public override object ConvertTo(
            ITypeDescriptorContext context,
            CultureInfo culture,
            object value,
            Type destType)
        {
            // Null goes to the base converter, because unboxing null in the cast below would throw
            // NullReferenceException. Any other value must be a boxed Justification.
            if (value == null)
                return base.ConvertTo(context, culture, value, destType);

            CalriNo.LECDefinitions.Justification retrievedValue = (CalriNo.LECDefinitions.Justification)value;

            // Most names are the text of a first ID, one space, then the text of a second ID. For
            // example, if GetLocStr(253) returned "P" and GetLocStr(250) returned "Q", TopLeft
            // would show "P Q". ConvertFrom must rebuild exactly these strings for parsing to
            // succeed.
            switch (retrievedValue)
            {
                case Justification.TopLeft:
                    return LocStr.GetLocStr(253) + " " + LocStr.GetLocStr(250);

                case Justification.TopCenter:
                    return LocStr.GetLocStr(253) + " " + LocStr.GetLocStr(251);

                case Justification.TopRight:
                    return LocStr.GetLocStr(253) + " " + LocStr.GetLocStr(249);

                // CenterLeft shows the text of ID 250 alone, with no second part. ConvertFrom
                // compares whole strings, so this cannot be confused with two-part names that
                // contain the same text.
                case Justification.CenterLeft:
                    return LocStr.GetLocStr(250);

                case Justification.Center:
                    return LocStr.GetLocStr(250) + " " + LocStr.GetLocStr(251);

                case Justification.CenterRight:
                    return LocStr.GetLocStr(250) + " " + LocStr.GetLocStr(249);

                // JustifyNone has a single ID of its own, and ConvertFrom also returns JustifyNone
                // for any text it cannot match.
                case Justification.JustifyNone:
                    return LocStr.GetLocStr(1112);

                case Justification.BottomLeft:
                    return LocStr.GetLocStr(252) + " " + LocStr.GetLocStr(250);

                case Justification.BottomCenter:
                    return LocStr.GetLocStr(252) + " " + LocStr.GetLocStr(251);

                case Justification.BottomRight:
                    return LocStr.GetLocStr(252) + " " + LocStr.GetLocStr(249);

                // A value outside the named members, such as an integer cast to Justification,
                // shows as its Enum.ToString text. ConvertFrom does not recognise that text and
                // turns it into JustifyNone.
                default:
                    return value.ToString();
            }

        }

        /// <summary>
        /// Only string input is accepted, which matches the exclusive list of display strings
        /// produced by ConvertTo.
        /// </summary>
        public override bool CanConvertFrom(
            ITypeDescriptorContext context, 
            Type srcType)
        {
            return srcType == typeof(string);
        }

        /// <summary>
        /// Parses display text back to a Justification by rebuilding each candidate string with
        /// LocStr, in the same order as the ConvertTo switch. The culture argument is ignored.
        /// Comparison uses string ==, which is ordinal and case-sensitive, so text that differs in
        /// case or spacing does not match.
        /// </summary>
        public override object ConvertFrom(
            ITypeDescriptorContext context,
            CultureInfo culture,
            object value)
        {
            // Null is handed to the base converter. Any other value that is not a string throws
            // InvalidCastException at the (string) casts below.
            if (value == null)
                return base.ConvertFrom(context, culture, value);

            // Texts are looked up again on every call rather than cached, so each comparison uses
            // what LocStr returns at that moment, through the same IDs ConvertTo used to build the
            // text.
            if ((string)value == LocStr.GetLocStr(253) + " " + LocStr.GetLocStr(250))            
                return CalriNo.LECDefinitions.Justification.TopLeft;           

            if ((string)value == LocStr.GetLocStr(253) + " " + LocStr.GetLocStr(251))
                return CalriNo.LECDefinitions.Justification.TopCenter;

            if ((string)value == LocStr.GetLocStr(253) + " " + LocStr.GetLocStr(249))
                return CalriNo.LECDefinitions.Justification.TopRight;

            if ((string)value == LocStr.GetLocStr(250))
                return CalriNo.LECDefinitions.Justification.CenterLeft;

            if ((string)value == LocStr.GetLocStr(250) + " " + LocStr.GetLocStr(251))
                return CalriNo.LECDefinitions.Justification.Center;

            if ((string)value == LocStr.GetLocStr(250) + " " + LocStr.GetLocStr(249))
                return CalriNo.LECDefinitions.Justification.CenterRight;

            if ((string)value == LocStr.GetLocStr(1112))
                return CalriNo.LECDefinitions.Justification.JustifyNone;

            if ((string)value == LocStr.GetLocStr(252) + " " + LocStr.GetLocStr(250))
                return CalriNo.LECDefinitions.Justification.BottomLeft;

            if ((string)value == LocStr.GetLocStr(252) + " " + LocStr.GetLocStr(251))
                return CalriNo.LECDefinitions.Justification.BottomCenter;

            // The else pairs only with this last if, but every earlier if returns. So any text not
            // matched above, including an empty string, becomes JustifyNone instead of raising an
            // error.
            if ((string)value == LocStr.GetLocStr(252) + " " + LocStr.GetLocStr(249))
                return CalriNo.LECDefinitions.Justification.BottomRight;

            else
                return CalriNo.LECDefinitions.Justification.JustifyNone;
        }

    }

    /// <summary>
    /// Maps the three SimpleJustification members to single looked-up texts and back, using
    /// s_JustifyCenter as the fallback for unmatched text.
    /// </summary>
    internal sealed class ParagraphJustifyConverter : EnumConverter
    {
        /// <summary>
        /// The base EnumConverter supplies the SimpleJustification members as the drop-down's
        /// standard values.
        /// </summary>
        public ParagraphJustifyConverter() :
            base(typeof(CalriNo.LECDefinitions.SimpleJustification))
        {
        }

        /// <summary>
        /// Enables the pick list of SimpleJustification members.
        /// </summary>
        public override bool GetStandardValuesSupported(
            ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Restricts input to the listed members, so the grid shows a fixed drop-down.
        /// </summary>
        public override bool GetStandardValuesExclusive(
            ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool CanConvertTo(
            ITypeDescriptorContext context,
            Type destType)
        {
            return destType == typeof(string);
        }
        /// <summary>
        /// Each member maps to one ID: left 250, center 251 and right 249. These are the same IDs
        /// StringJustifyConverter uses as the second part of its two-part names.
        /// </summary>
        public override object ConvertTo(
            ITypeDescriptorContext context,
            CultureInfo culture,
            object value,
            Type destType)
        {
            // Null goes to the base converter before the unboxing cast, which would otherwise
            // throw.
            if (value == null)
                return base.ConvertTo(context, culture, value, destType);

            CalriNo.LECDefinitions.SimpleJustification retrievedValue = (CalriNo.LECDefinitions.SimpleJustification)value;

            switch (retrievedValue)
            {
                case SimpleJustification.s_JustifyLeft:
                    return LocStr.GetLocStr(250);

                case SimpleJustification.s_JustifyCenter:
                    return LocStr.GetLocStr(251);

                case SimpleJustification.s_JustifyRight:
                    return LocStr.GetLocStr(249);

                // Unnamed values show their Enum.ToString text and parse back as s_JustifyCenter.
                default:
                    return value.ToString();
            }

        }

        public override bool CanConvertFrom(
            ITypeDescriptorContext context,
            Type srcType)
        {
            return srcType == typeof(string);
        }

        /// <summary>
        /// Checks left, center and right in turn with ordinal, case-sensitive equality, and the
        /// first match wins. The culture argument is ignored.
        /// </summary>
        public override object ConvertFrom(
            ITypeDescriptorContext context,
            CultureInfo culture,
            object value)
        {
            if (value == null)
                return base.ConvertFrom(context, culture, value);

            if ((string)value == LocStr.GetLocStr(250))
                return CalriNo.LECDefinitions.SimpleJustification.s_JustifyLeft;

            if ((string)value == LocStr.GetLocStr(251))
                return CalriNo.LECDefinitions.SimpleJustification.s_JustifyCenter;

            // Since every earlier if returns, text of any kind that reaches this point unmatched,
            // including an empty string, falls to the else and becomes s_JustifyCenter.
            if ((string)value == LocStr.GetLocStr(249))
                return CalriNo.LECDefinitions.SimpleJustification.s_JustifyRight;

            else
                return CalriNo.LECDefinitions.SimpleJustification.s_JustifyCenter;
        }

    }

    /// <summary>
    /// Gives the Justification enum the same display texts, IDs and JustifyNone fallback as
    /// StringJustifyConverter. Because both build identical strings, text produced by either
    /// converter parses the same way in the other.
    /// </summary>
    internal sealed class GraphicJustifyConverter : EnumConverter
    {
        /// <summary>
        /// The base EnumConverter lists the Justification members as standard values.
        /// </summary>
        public GraphicJustifyConverter() :
            base(typeof(CalriNo.LECDefinitions.Justification))
        {
        }

        /// <summary>
        /// Turns on the pick list of Justification members.
        /// </summary>
        public override bool GetStandardValuesSupported(
            ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Limits the grid to the listed members.
        /// </summary>
        public override bool GetStandardValuesExclusive(
            ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool CanConvertTo(
            ITypeDescriptorContext context,
            Type destType)
        {
            return destType == typeof(string);
        }
        /// <summary>
        /// Uses the same table as StringJustifyConverter.ConvertTo: two-part names join two
        /// looked-up texts with a single space, while CenterLeft and JustifyNone each use a single
        /// ID.
        /// </summary>
        public override object ConvertTo(
            ITypeDescriptorContext context,
            CultureInfo culture,
            object value,
            Type destType)
        {
            // Null is passed to the base converter because the unboxing cast below cannot take
            // null.
            if (value == null)
                return base.ConvertTo(context, culture, value, destType);

            CalriNo.LECDefinitions.Justification retrievedValue = (CalriNo.LECDefinitions.Justification)value;

            switch (retrievedValue)
            {
                case Justification.TopLeft:
                    return LocStr.GetLocStr(253) + " " + LocStr.GetLocStr(250);

                case Justification.TopCenter:
                    return LocStr.GetLocStr(253) + " " + LocStr.GetLocStr(251);

                case Justification.TopRight:
                    return LocStr.GetLocStr(253) + " " + LocStr.GetLocStr(249);

                case Justification.CenterLeft:
                    return LocStr.GetLocStr(250);

                case Justification.Center:
                    return LocStr.GetLocStr(250) + " " + LocStr.GetLocStr(251);

                case Justification.CenterRight:
                    return LocStr.GetLocStr(250) + " " + LocStr.GetLocStr(249);

                case Justification.JustifyNone:
                    return LocStr.GetLocStr(1112);

                case Justification.BottomLeft:
                    return LocStr.GetLocStr(252) + " " + LocStr.GetLocStr(250);

                case Justification.BottomCenter:
                    return LocStr.GetLocStr(252) + " " + LocStr.GetLocStr(251);

                case Justification.BottomRight:
                    return LocStr.GetLocStr(252) + " " + LocStr.GetLocStr(249);

                // Unnamed values show their Enum.ToString text, which ConvertFrom maps to
                // JustifyNone.
                default:
                    return value.ToString();
            }

        }

        public override bool CanConvertFrom(
            ITypeDescriptorContext context,
            Type srcType)
        {
            return srcType == typeof(string);
        }

        /// <summary>
        /// Rebuilds and compares each candidate in switch order. The tables in ConvertTo and
        /// ConvertFrom here must be changed together, or a value chosen in the grid will parse as
        /// JustifyNone.
        /// </summary>
        public override object ConvertFrom(
            ITypeDescriptorContext context,
            CultureInfo culture,
            object value)
        {
            if (value == null)
                return base.ConvertFrom(context, culture, value);

            if ((string)value == LocStr.GetLocStr(253) + " " + LocStr.GetLocStr(250))
                return CalriNo.LECDefinitions.Justification.TopLeft;

            if ((string)value == LocStr.GetLocStr(253) + " " + LocStr.GetLocStr(251))
                return CalriNo.LECDefinitions.Justification.TopCenter;

            if ((string)value == LocStr.GetLocStr(253) + " " + LocStr.GetLocStr(249))
                return CalriNo.LECDefinitions.Justification.TopRight;

            if ((string)value == LocStr.GetLocStr(250))
                return CalriNo.LECDefinitions.Justification.CenterLeft;

            if ((string)value == LocStr.GetLocStr(250) + " " + LocStr.GetLocStr(251))
                return CalriNo.LECDefinitions.Justification.Center;

            if ((string)value == LocStr.GetLocStr(250) + " " + LocStr.GetLocStr(249))
                return CalriNo.LECDefinitions.Justification.CenterRight;

            if ((string)value == LocStr.GetLocStr(1112))
                return CalriNo.LECDefinitions.Justification.JustifyNone;

            if ((string)value == LocStr.GetLocStr(252) + " " + LocStr.GetLocStr(250))
                return CalriNo.LECDefinitions.Justification.BottomLeft;

            if ((string)value == LocStr.GetLocStr(252) + " " + LocStr.GetLocStr(251))
                return CalriNo.LECDefinitions.Justification.BottomCenter;

            // Text matching none of the ten strings, including an empty string, falls to the else
            // and becomes JustifyNone.
            if ((string)value == LocStr.GetLocStr(252) + " " + LocStr.GetLocStr(249))
                return CalriNo.LECDefinitions.Justification.BottomRight;

            else
                return CalriNo.LECDefinitions.Justification.JustifyNone;
        }
    }

    /// <summary>
    /// Shows SimpleJustification with its own IDs, 4125 for left, 4124 for center and 4126 for
    /// right, instead of the IDs ParagraphJustifyConverter uses. It keeps the same s_JustifyCenter
    /// fallback.
    /// </summary>
    internal sealed class RadialJustifyConverter : EnumConverter
    {
        /// <summary>
        /// The base EnumConverter supplies the three SimpleJustification members as the drop-down
        /// values.
        /// </summary>
        public RadialJustifyConverter() :
            base(typeof(CalriNo.LECDefinitions.SimpleJustification))
        {
        }

        public override bool GetStandardValuesSupported(
            ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(
            ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool CanConvertTo(
            ITypeDescriptorContext context,
            Type destType)
        {
            return destType == typeof(string);
        }
        /// <summary>
        /// Returns one looked-up text per member. The value must be a boxed SimpleJustification
        /// once null has been handed to the base converter.
        /// </summary>
        public override object ConvertTo(
            ITypeDescriptorContext context,
            CultureInfo culture,
            object value,
            Type destType)
        {
            if (value == null)
                return base.ConvertTo(context, culture, value, destType);

            CalriNo.LECDefinitions.SimpleJustification retrievedValue = (CalriNo.LECDefinitions.SimpleJustification)value;

            switch (retrievedValue)
            {
                case SimpleJustification.s_JustifyLeft:
                    return LocStr.GetLocStr(4125);

                case SimpleJustification.s_JustifyCenter:
                    return LocStr.GetLocStr(4124);

                case SimpleJustification.s_JustifyRight:
                    return LocStr.GetLocStr(4126);

                // Unnamed values show their Enum.ToString text and come back as s_JustifyCenter.
                default:
                    return value.ToString();
            }

        }

        public override bool CanConvertFrom(
            ITypeDescriptorContext context,
            Type srcType)
        {
            return srcType == typeof(string);
        }

        /// <summary>
        /// Tests left's ID 4125, then center's 4124, then right's 4126, following the ConvertTo
        /// order rather than numeric order. If two IDs returned equal text, the earlier check here
        /// would always win.
        /// </summary>
        public override object ConvertFrom(
            ITypeDescriptorContext context,
            CultureInfo culture,
            object value)
        {
            if (value == null)
                return base.ConvertFrom(context, culture, value);

            if ((string)value == LocStr.GetLocStr(4125))
                return CalriNo.LECDefinitions.SimpleJustification.s_JustifyLeft;

            if ((string)value == LocStr.GetLocStr(4124))
                return CalriNo.LECDefinitions.SimpleJustification.s_JustifyCenter;

            // Every unmatched text, including an empty string, falls through to s_JustifyCenter.
            if ((string)value == LocStr.GetLocStr(4126))
                return CalriNo.LECDefinitions.SimpleJustification.s_JustifyRight;

            else
                return CalriNo.LECDefinitions.SimpleJustification.s_JustifyCenter;
        }
    }

    /// <summary>
    /// Converts the two named ImageSource members to the looked-up texts of IDs 3326 and 3327 and
    /// back, defaulting to CurrentImage.
    /// </summary>
    internal sealed class ImageSourceConverter : EnumConverter
    {
        /// <summary>
        /// The base EnumConverter lists the ImageSource members as standard values.
        /// </summary>
        public ImageSourceConverter() :
            base(typeof(CalriNo.LECDefinitions.ImageSource))
        {
        }

        public override bool GetStandardValuesSupported(
            ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(
            ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool CanConvertTo(
            ITypeDescriptorContext context,
            Type destType)
        {
            return destType == typeof(string);
        }
        /// <summary>
        /// CurrentImage shows the text of ID 3326 and SourceFile the text of ID 3327. ConvertFrom
        /// compares against the same two IDs.
        /// </summary>
        public override object ConvertTo(
            ITypeDescriptorContext context,
            CultureInfo culture,
            object value,
            Type destType)
        {
            // Null is sent to the base converter ahead of the unboxing cast.
            if (value == null)
                return base.ConvertTo(context, culture, value, destType);

            CalriNo.LECDefinitions.ImageSource retrievedValue = (CalriNo.LECDefinitions.ImageSource)value;

            switch (retrievedValue)
            {
                case CalriNo.LECDefinitions.ImageSource.CurrentImage:
                    return LocStr.GetLocStr(3326);

                case CalriNo.LECDefinitions.ImageSource.SourceFile:
                    return LocStr.GetLocStr(3327);                

                // Any other value shows its Enum.ToString text and parses back as CurrentImage.
                default:
                    return value.ToString();
            }

        }

        public override bool CanConvertFrom(
            ITypeDescriptorContext context,
            Type srcType)
        {
            return srcType == typeof(string);
        }

        /// <summary>
        /// Checks ID 3326 before 3327 with ordinal string ==, ignoring the culture argument.
        /// </summary>
        public override object ConvertFrom(
            ITypeDescriptorContext context,
            CultureInfo culture,
            object value)
        {
            if (value == null)
                return base.ConvertFrom(context, culture, value);

            if ((string)value == LocStr.GetLocStr(3326))
                return CalriNo.LECDefinitions.ImageSource.CurrentImage;

            // Unmatched text, including an empty string, returns CurrentImage, the same member
            // that ID 3326 maps to.
            if ((string)value == LocStr.GetLocStr(3327))
                return CalriNo.LECDefinitions.ImageSource.SourceFile;

            else
                return CalriNo.LECDefinitions.ImageSource.CurrentImage;
        }
    }

    /// <summary>
    /// Handles the ten named StringSource members, each tied to one LocStr ID, with
    /// StringSource_ID_Prefix as the fallback for unmatched text.
    /// </summary>
    internal sealed class StringSourceConverter : EnumConverter
    {
        /// <summary>
        /// The base EnumConverter supplies the StringSource members as the drop-down's values.
        /// </summary>
        public StringSourceConverter() :
             base(typeof(CalriNo.LECDefinitions.StringSource))
        {
        }

        public override bool GetStandardValuesSupported(
            ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(
            ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool CanConvertTo(
            ITypeDescriptorContext context,
            Type destType)
        {
            return destType == typeof(string);
        }
        /// <summary>
        /// Each case returns one looked-up string. For example, StringSource_ID_Number shows the
        /// text of ID 1625, and ConvertFrom compares against that same ID's text to get
        /// StringSource_ID_Number back.
        /// </summary>
        public override object ConvertTo(
            ITypeDescriptorContext context,
            CultureInfo culture,
            object value,
            Type destType)
        {
            // Null is handed to the base converter because the cast below cannot unbox it.
            if (value == null)
                return base.ConvertTo(context, culture, value, destType);

            CalriNo.LECDefinitions.StringSource retrievedValue = (CalriNo.LECDefinitions.StringSource)value;

            switch (retrievedValue)
            {
                case StringSource.StringSource_Current_Date:
                    return LocStr.GetLocStr(3405);

                case StringSource.StringSource_Date_Text1:
                    return LocStr.GetLocStr(762);

                case StringSource.StringSource_ID_Number:
                    return LocStr.GetLocStr(1625);

                case StringSource.StringSource_ID_Prefix:
                    return LocStr.GetLocStr(1673);

                case StringSource.StringSource_ID_Suffix:
                    return LocStr.GetLocStr(1852);

                case StringSource.StringSource_Mark_Pass:
                    return LocStr.GetLocStr(763);

                case StringSource.StringSource_Operator_Text1:
                    return LocStr.GetLocStr(764);

                case StringSource.StringSource_QA_Text1:
                    return LocStr.GetLocStr(765);

                case StringSource.StringSource_Static_Text:
                    return LocStr.GetLocStr(766);

                case StringSource.StringSource_SubString:
                    return LocStr.GetLocStr(972);

                // Unnamed values show their Enum.ToString text, which ConvertFrom maps to
                // StringSource_ID_Prefix.
                default:
                    return value.ToString();
            }

        }

        public override bool CanConvertFrom(
            ITypeDescriptorContext context,
            Type srcType)
        {
            return srcType == typeof(string);
        }

        /// <summary>
        /// Checks the ten texts in the same order as the switch. If two IDs happened to return
        /// identical text, the member checked first would always win, and the later one could never
        /// be chosen through this converter.
        /// </summary>
        public override object ConvertFrom(
            ITypeDescriptorContext context,
            CultureInfo culture,
            object value)
        {
            if (value == null)
                return base.ConvertFrom(context, culture, value);

            if ((string)value == LocStr.GetLocStr(3405))
                return CalriNo.LECDefinitions.StringSource.StringSource_Current_Date;

            if ((string)value == LocStr.GetLocStr(762))
                return CalriNo.LECDefinitions.StringSource.StringSource_Date_Text1;

            if ((string)value == LocStr.GetLocStr(1625))
                return CalriNo.LECDefinitions.StringSource.StringSource_ID_Number;

            if ((string)value == LocStr.GetLocStr(1673))
                return CalriNo.LECDefinitions.StringSource.StringSource_ID_Prefix;

            if ((string)value == LocStr.GetLocStr(1852))
                return CalriNo.LECDefinitions.StringSource.StringSource_ID_Suffix;

            if ((string)value == LocStr.GetLocStr(763))
                return CalriNo.LECDefinitions.StringSource.StringSource_Mark_Pass;

            if ((string)value == LocStr.GetLocStr(764))
                return CalriNo.LECDefinitions.StringSource.StringSource_Operator_Text1;

            if ((string)value == LocStr.GetLocStr(765))
                return CalriNo.LECDefinitions.StringSource.StringSource_QA_Text1;

            if ((string)value == LocStr.GetLocStr(766))
                return CalriNo.LECDefinitions.StringSource.StringSource_Static_Text;

            // Text matching none of the ten, including an empty string, becomes
            // StringSource_ID_Prefix. That is the member for ID 1673, not the first entry checked.
            if ((string)value == LocStr.GetLocStr(972))
                return CalriNo.LECDefinitions.StringSource.StringSource_SubString;

            else
                return CalriNo.LECDefinitions.StringSource.StringSource_ID_Prefix;
        }
    }

    /// <summary>
    /// Maps UserInputPort members to fixed English labels through one static table,
    /// GetDisplayString, which both ConvertTo and ConvertFrom use.
    /// </summary>
    internal sealed class UserInputPortConverter : EnumConverter
    {
        /// <summary>
        /// The base EnumConverter lists the UserInputPort members as the drop-down values.
        /// </summary>
        public UserInputPortConverter()
            : base(typeof(CalriNo.LECDefinitions.UserInputPort))
        {

        }

        /// <summary>
        /// Static, so it can be called without a converter instance. ConvertFrom also calls it to
        /// build each comparison string, so editing a label here changes both directions at once.
        /// Labels are literal text rather than LocStr lookups, so they stay the same whatever the
        /// localized strings hold.
        /// </summary>
        public static string GetDisplayString(CalriNo.LECDefinitions.UserInputPort value)
        {
            switch (value)
            {
                // uPortStartMark has a label of its own. The twenty user inputs follow the pattern
                // "User In n" with n from 1 to 20; for example, uPortUserIn12 gives "User In 12".
                case CalriNo.LECDefinitions.UserInputPort.uPortStartMark:
                    return "Start Mark";

                case CalriNo.LECDefinitions.UserInputPort.uPortUserIn1:
                    return "User In 1";

                case CalriNo.LECDefinitions.UserInputPort.uPortUserIn2:
                    return "User In 2";

                case CalriNo.LECDefinitions.UserInputPort.uPortUserIn3:
                    return "User In 3";

                case CalriNo.LECDefinitions.UserInputPort.uPortUserIn4:
                    return "User In 4";

                case CalriNo.LECDefinitions.UserInputPort.uPortUserIn5:
                    return "User In 5";

                case CalriNo.LECDefinitions.UserInputPort.uPortUserIn6:
                    return "User In 6";

                case CalriNo.LECDefinitions.UserInputPort.uPortUserIn7:
                    return "User In 7";

                case CalriNo.LECDefinitions.UserInputPort.uPortUserIn8:
                    return "User In 8";

                case CalriNo.LECDefinitions.UserInputPort.uPortUserIn9:
                    return "User In 9";

                case CalriNo.LECDefinitions.UserInputPort.uPortUserIn10:
                    return "User In 10";

                case CalriNo.LECDefinitions.UserInputPort.uPortUserIn11:
                    return "User In 11";

                case CalriNo.LECDefinitions.UserInputPort.uPortUserIn12:
                    return "User In 12";

                case CalriNo.LECDefinitions.UserInputPort.uPortUserIn13:
                    return "User In 13";

                case CalriNo.LECDefinitions.UserInputPort.uPortUserIn14:
                    return "User In 14";

                case CalriNo.LECDefinitions.UserInputPort.uPortUserIn15:
                    return "User In 15";

                case CalriNo.LECDefinitions.UserInputPort.uPortUserIn16:
                    return "User In 16";

                case CalriNo.LECDefinitions.UserInputPort.uPortUserIn17:
                    return "User In 17";

                case CalriNo.LECDefinitions.UserInputPort.uPortUserIn18:
                    return "User In 18";

                case CalriNo.LECDefinitions.UserInputPort.uPortUserIn19:
                    return "User In 19";

                case CalriNo.LECDefinitions.UserInputPort.uPortUserIn20:
                    return "User In 20";

                default:
                    // A value with no named case, such as a number cast to the enum, shows as its
                    // enum ToString text. ConvertFrom does not map that text back, so it becomes
                    // uPortUserIn1.
                    return value.ToString();
            }
        }

        /// <summary>
        /// Enables the pick list of UserInputPort members.
        /// </summary>
        public override bool GetStandardValuesSupported(
            ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Keeps input to the listed ports, so ConvertFrom normally sees only labels from
        /// GetDisplayString.
        /// </summary>
        public override bool GetStandardValuesExclusive(
            ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool CanConvertTo(
            ITypeDescriptorContext context,
            Type destType)
        {
            return destType == typeof(string);
        }
        /// <summary>
        /// Unboxes the value and delegates to GetDisplayString, so the drop-down shows exactly the
        /// labels ConvertFrom later matches.
        /// </summary>
        public override object ConvertTo(
            ITypeDescriptorContext context,
            CultureInfo culture,
            object value,
            Type destType)
        {
            // Null goes to the base converter because the unboxing cast cannot take null.
            if (value == null)
                return base.ConvertTo(context, culture, value, destType);

            CalriNo.LECDefinitions.UserInputPort retrievedValue = (CalriNo.LECDefinitions.UserInputPort)value;

            return GetDisplayString(retrievedValue);
        }

        public override bool CanConvertFrom(
            ITypeDescriptorContext context,
            Type srcType)
        {
            return srcType == typeof(string);
        }

        /// <summary>
        /// Compares the input with each member's label using string.Equals, which is ordinal and
        /// case-sensitive, so "user in 3" does not match "User In 3". The culture argument is
        /// ignored.
        /// </summary>
        public override object ConvertFrom(
            ITypeDescriptorContext context,
            CultureInfo culture,
            object value)
        {
            if (value == null)
                return base.ConvertFrom(context, culture, value);

            // Start Mark is tested first, then uPortUserIn1 through uPortUserIn20 in order. Each
            // check calls GetDisplayString again rather than reading a stored table.
            if (((string)value).Equals(UserInputPortConverter.GetDisplayString(CalriNo.LECDefinitions.UserInputPort.uPortStartMark)))
                return CalriNo.LECDefinitions.UserInputPort.uPortStartMark;

            if (((string)value).Equals(UserInputPortConverter.GetDisplayString(CalriNo.LECDefinitions.UserInputPort.uPortUserIn1)))
                return CalriNo.LECDefinitions.UserInputPort.uPortUserIn1;

            if (((string)value).Equals(UserInputPortConverter.GetDisplayString(CalriNo.LECDefinitions.UserInputPort.uPortUserIn2)))
                return CalriNo.LECDefinitions.UserInputPort.uPortUserIn2;

            if (((string)value).Equals(UserInputPortConverter.GetDisplayString(CalriNo.LECDefinitions.UserInputPort.uPortUserIn3)))
                return CalriNo.LECDefinitions.UserInputPort.uPortUserIn3;

            if (((string)value).Equals(UserInputPortConverter.GetDisplayString(CalriNo.LECDefinitions.UserInputPort.uPortUserIn4)))
                return CalriNo.LECDefinitions.UserInputPort.uPortUserIn4;

            if (((string)value).Equals(UserInputPortConverter.GetDisplayString(CalriNo.LECDefinitions.UserInputPort.uPortUserIn5)))
                return CalriNo.LECDefinitions.UserInputPort.uPortUserIn5;

            if (((string)value).Equals(UserInputPortConverter.GetDisplayString(CalriNo.LECDefinitions.UserInputPort.uPortUserIn6)))
                return CalriNo.LECDefinitions.UserInputPort.uPortUserIn6;

            if (((string)value).Equals(UserInputPortConverter.GetDisplayString(CalriNo.LECDefinitions.UserInputPort.uPortUserIn7)))
                return CalriNo.LECDefinitions.UserInputPort.uPortUserIn7;

            if (((string)value).Equals(UserInputPortConverter.GetDisplayString(CalriNo.LECDefinitions.UserInputPort.uPortUserIn8)))
                return CalriNo.LECDefinitions.UserInputPort.uPortUserIn8;

            if (((string)value).Equals(UserInputPortConverter.GetDisplayString(CalriNo.LECDefinitions.UserInputPort.uPortUserIn9)))
                return CalriNo.LECDefinitions.UserInputPort.uPortUserIn9;

            if (((string)value).Equals(UserInputPortConverter.GetDisplayString(CalriNo.LECDefinitions.UserInputPort.uPortUserIn10)))
                return CalriNo.LECDefinitions.UserInputPort.uPortUserIn10;

            if (((string)value).Equals(UserInputPortConverter.GetDisplayString(CalriNo.LECDefinitions.UserInputPort.uPortUserIn11)))
                return CalriNo.LECDefinitions.UserInputPort.uPortUserIn11;

            if (((string)value).Equals(UserInputPortConverter.GetDisplayString(CalriNo.LECDefinitions.UserInputPort.uPortUserIn12)))
                return CalriNo.LECDefinitions.UserInputPort.uPortUserIn12;

            if (((string)value).Equals(UserInputPortConverter.GetDisplayString(CalriNo.LECDefinitions.UserInputPort.uPortUserIn13)))
                return CalriNo.LECDefinitions.UserInputPort.uPortUserIn13;

            if (((string)value).Equals(UserInputPortConverter.GetDisplayString(CalriNo.LECDefinitions.UserInputPort.uPortUserIn14)))
                return CalriNo.LECDefinitions.UserInputPort.uPortUserIn14;

            if (((string)value).Equals(UserInputPortConverter.GetDisplayString(CalriNo.LECDefinitions.UserInputPort.uPortUserIn15)))
                return CalriNo.LECDefinitions.UserInputPort.uPortUserIn15;

            if (((string)value).Equals(UserInputPortConverter.GetDisplayString(CalriNo.LECDefinitions.UserInputPort.uPortUserIn16)))
                return CalriNo.LECDefinitions.UserInputPort.uPortUserIn16;

            if (((string)value).Equals(UserInputPortConverter.GetDisplayString(CalriNo.LECDefinitions.UserInputPort.uPortUserIn17)))
                return CalriNo.LECDefinitions.UserInputPort.uPortUserIn17;

            if (((string)value).Equals(UserInputPortConverter.GetDisplayString(CalriNo.LECDefinitions.UserInputPort.uPortUserIn18)))
                return CalriNo.LECDefinitions.UserInputPort.uPortUserIn18;

            if (((string)value).Equals(UserInputPortConverter.GetDisplayString(CalriNo.LECDefinitions.UserInputPort.uPortUserIn19)))
                return CalriNo.LECDefinitions.UserInputPort.uPortUserIn19;

            if (((string)value).Equals(UserInputPortConverter.GetDisplayString(CalriNo.LECDefinitions.UserInputPort.uPortUserIn20)))
                return CalriNo.LECDefinitions.UserInputPort.uPortUserIn20;

            // Unmatched text, including an empty string, is stored as uPortUserIn1 rather than
            // failing. Note that this is not uPortStartMark.
            return CalriNo.LECDefinitions.UserInputPort.uPortUserIn1;
        }
    }
}
