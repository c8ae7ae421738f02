using CalriNo.LECDefinitions;
using System;
using System.ComponentModel;
using System.Globalization;

using CalriNo.LocalizedStrings;
namespace CalriNo.MarkerLib.NET
{
    // This class defines a new converter for Belvevo double dimension property grid entries,
    // the double counterpart of FloatDimensionConverter. The converter formats them for display
    // in the current display units, and converts back to world units when the value is set.
    class DoubleDimensionConverter : DoubleConverter
    {
        // This method converts from a double to display value string
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
        {
            if(destType == typeof(string))
                return true;
            else 
                return false;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            if (null == value)
                return base.ConvertTo(context, culture, value, destType);
            return UnitsConverter.ConvertTo(value);           
        }

        // This method converts back to value
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
        {
            if(srcType == typeof(string))
                return true;
            else
                return false;
        }

        /// <summary>
        /// UnitsConverter is always asked for a double result. A null value is left to the base
        /// DoubleConverter.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (null == value)
                return base.ConvertFrom(context, culture, value);
            return UnitsConverter.ConvertFrom(value, typeof(double));
        }

        public DoubleDimensionConverter():
            base()
        {
        }
    }

    // This class defines a new converter for Laserprobe pitch. Pitch is another view of the
    // jump speed, which is shown as a dimension, so it is shown and read back the same way.
    sealed class EVRARIAPitchConverter : DoubleDimensionConverter
    {
    }

    // The converters below only format a double for display; text coming back is handled by the
    // base DoubleConverter.
    abstract class DoubleDisplayConverter : DoubleConverter
    {
        // This method converts from a double to display value string
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
        {
            if(destType == typeof(string))
                return true;
            else 
                return false;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            if (null == value)
                return base.ConvertTo(context, culture, value, destType);
            return Format((double)value);
        }

        protected abstract string Format(double value);
    }

    // This class defines a new converter for angles in degrees. There is no unit conversion;
    // text coming back is handled by the base DoubleConverter.
    sealed class DoubleAngleConverter : DoubleDisplayConverter
    {
        protected override string Format(double value)
        {
            return UnitsConverter.FormatAngle(value);
        }
    }

    // This class defines a new converter for unitless scale factors (gains). Text coming back is
    // handled by the base DoubleConverter.
    sealed class DoubleScaleFactorConverter : DoubleDisplayConverter
    {
        protected override string Format(double value)
        {
            return UnitsConverter.FormatScaleFactor(value);
        }
    }

    // This class defines a new converter for execution times given in milliseconds.
    sealed class DoubleExecutionTimeConverter : DoubleDisplayConverter
    {
        protected override string Format(double value)
        {
            return UnitsConverter.FormatTime(value);
        }
    }

    // This class defines a new converter for frequencies. Text coming back is handled by the
    // base DoubleConverter.
    sealed class DoubleFrequencyConverter : DoubleDisplayConverter
    {
        protected override string Format(double value)
        {
            return UnitsConverter.FormatFrequency(value);
        }
    }

    // This class defines a new converter for a fraction shown as a percentage (0.5 shows as 50).
    sealed class DoublePercentConverter : DoubleDisplayConverter
    {
        protected override string Format(double value)
        {
            return UnitsConverter.FormatPercent(value);
        }
    }

    // This class defines a new converter for pulse widths. Text coming back is handled by the
    // base DoubleConverter.
    sealed class DoublePulseWidthConverter : DoubleDisplayConverter
    {
        protected override string Format(double value)
        {
            return UnitsConverter.FormatPulseWidth(value);
        }
    }

}
