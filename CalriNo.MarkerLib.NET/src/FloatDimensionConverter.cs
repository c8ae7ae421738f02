using CalriNo.LECDefinitions;
using System;
using System.ComponentModel;
using System.Globalization;

using CalriNo.LocalizedStrings;
namespace CalriNo.MarkerLib.NET
{
    // This class defines a new converter for Belvevo floating-point dimension property grid entires. 
    // The converter formats them for display in Microns, and converts back to millimeters
    // when the value is set.
    sealed class FloatDimensionConverter : SingleConverter
    {
        // This method converts from a float, int, etc. to display value string
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
        {
            if(destType == typeof(string))
                return true;
            else 
                return false;
        }

        /// <summary>
        /// Any non-null value goes to UnitsConverter whatever destType is asked for. Only string is
        /// advertised by CanConvertTo.
        /// </summary>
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
        /// UnitsConverter is always asked for a float result. A null value is left to the base
        /// SingleConverter.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (null == value)
                return base.ConvertFrom(context, culture, value);
            return UnitsConverter.ConvertFrom(value, typeof(float));
        }

        public FloatDimensionConverter():
            base()
        {
        }
    }

    // This class defines a new converter for Belvevo C point size dimension property grid entires. 
    // The converter formats them for display in points, and converts back to Cygnus internal units.
    sealed class PointSizeConverter : SingleConverter
    {
        // This method converts from a float, int, etc. to display value string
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
            // The unboxing cast needs a boxed float. A boxed double or int here throws
            // InvalidCastException.
            float mils = (float)value;
            // 72 points per 25400 units. For example, 3175 becomes 3175 * 72 / 25400 = 9.0 points.
            float points = mils * 72.0f / 25400.0f;
            // Uses one decimal and the current culture. This matches the null-provider Parse in
            // ConvertFrom, so the text reads back the same way.
            return string.Format("{0:0.0}", points);
        }

        // This method converts back to value
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
        {
            if(srcType == typeof(string))
                return true;
            else
                return false;
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (null == value)
                return base.ConvertFrom(context, culture, value);

            // A null provider means the current culture. Non-numeric text throws FormatException
            // to the property grid.
            float points = float.Parse(value as string, (System.IFormatProvider)null);
            // The inverse of ConvertTo. For example, "9.0" becomes 9 * 25400 / 72 = 3175.
            return points * 25400.0f / 72.0f;   // points to microns
        }
    }


    // This class defines a new converter for Laserprobe energy (microjoules per point).
    // The LaserSvr Lib value is stored in Nanojoules, and so we must convert to the microjoules.
    sealed class EVRARIAEnergyConverter : SingleConverter
    {
        // This method converts from a float, int, etc. to display value string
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
            // Only float, double and int are recognised. Any other boxed type is shown as "0.000".
            float nanos = 0.0f;
            if(value is float)
                nanos = (float)value;
            if(value is double)
                nanos = (float)(double)value;
            if(value is int)
                nanos = (int)value;
            // Shown in thousands of the stored unit. For example, 12500 is shown as "12.500".
            nanos /= 1000.0f;
            return string.Format("{0:0.000}", nanos);
        }

        // This method converts back to value
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
        {
            if(srcType == typeof(string))
                return true;
            else
                return false;
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (null == value)
                return base.ConvertFrom(context, culture, value);

            float nanos = 0.0f;
            // Parse failures are passed on, so unreadable text is rejected rather than stored as 0.
            try
            {
                if(value is float)
                    nanos = (float)value;
                if(value is double)
                    nanos = (float)(double)value;
                if(value is int)
                    nanos = (int)value;
                if(value is string)
                    nanos = float.Parse(value as string, (System.IFormatProvider)null);
              }
            catch(Exception) { throw; }
            // Scaled back up by 1000. For example, "12.5" is stored as 12500.
            nanos *= 1000.0f;
            return nanos;
        }
    }

    // This class defines a new converter for Belvevo marker on the fly fov dimension property grid entires. 
    // These are in millimeters, but need a 0.000 format
    sealed class FloatMOTFScaleFactorConverter : SingleConverter
    {
        // This method converts from a float, int, etc. to display value string
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
        {
            // Only the display direction is overridden. Text coming back is handled by the base
            // SingleConverter.
            if(destType == typeof(string))
                return true;
            else 
                return false;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            if (null == value)
                return base.ConvertTo(context, culture, value, destType);

            // OK, this one needs a format
            float fvalue = (float)value;
            // Three decimals, rounded. For example, 1.23456 is shown as "1.235". The cast above
            // needs a boxed float.
            return string.Format("{0:0.000}", fvalue);
        }
    }

    // This class defines a new converter for laser power ( in watts or milliwatts)
    sealed class FloatLaserPowerConverter : SingleConverter
    {
        // This method converts from a float, int, etc. to display value string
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
            // The cast needs a boxed float. The unit and wording are chosen by
            // UnitsConverter.FormatLaserPower.
            return UnitsConverter.FormatLaserPower((float)value);
          }
    }

}
