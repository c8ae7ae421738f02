/*
 * Converts BarcodeType values to and from the text of their Description attributes so they can be
 * shown and picked as strings. GetDisplayString does the lookup for one value; ConvertTo calls it
 * directly, and ConvertFrom calls it once per known member and returns the first member whose text
 * equals the input.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace CalriNo.LECDefinitions
{
    // this is used to display barcode-type names from their Description attributes
    internal sealed class BarcodeTypeConverter : EnumConverter
    {
        public BarcodeTypeConverter()
            : base(typeof(BarcodeType))
        {

        }

        /// <summary>
        /// Looks up the enum field named by the value and returns its first Description text, or
        /// the member name when it has none. The value must be a named member, because an unnamed
        /// number gives no field to look up.
        /// </summary>
        public static string GetDisplayString(BarcodeType value)
        {
            string name = value.ToString();
            object[] attrs = value.GetType().GetField(name).GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (attrs.Length > 0)
                return ((DescriptionAttribute)attrs[0]).Description;
            return name;
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Exclusive standard values limit an editor to the listed members instead of free text.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
        {
            return destType == typeof(string);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
        {
            if (value == null)
                return base.ConvertTo(context, culture, value, destType);
            // Any non-null value is cast straight to BarcodeType, so a value of another type
            // throws here instead of reaching the base converter.
            return GetDisplayString((BarcodeType)value);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
        {
            return srcType == typeof(string);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value == null)
                return base.ConvertFrom(context, culture, value);
            // Matching is exact and case-sensitive and runs in this order, so text shared by two
            // members yields the earlier one.
            if ((string)value == GetDisplayString(BarcodeType.Codabar))
                return BarcodeType.Codabar;
            if ((string)value == GetDisplayString(BarcodeType.Code128))
                return BarcodeType.Code128;
            if ((string)value == GetDisplayString(BarcodeType.Code25i))
                return BarcodeType.Code25i;
            if ((string)value == GetDisplayString(BarcodeType.Code39))
                return BarcodeType.Code39;
            if ((string)value == GetDisplayString(BarcodeType.Code93))
                return BarcodeType.Code93;
            if ((string)value == GetDisplayString(BarcodeType.CodeEAN))
                return BarcodeType.CodeEAN;
            if ((string)value == GetDisplayString(BarcodeType.DataMatrix))
                return BarcodeType.DataMatrix;
            if ((string)value == GetDisplayString(BarcodeType.QRCode))
                return BarcodeType.QRCode;
            // Text matching no member, such as an empty string, comes back as DataMatrix instead
            // of raising an error.
            return BarcodeType.DataMatrix;
        }
    }
}
