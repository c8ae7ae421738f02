using System;
using System.ComponentModel;
using System.Globalization;
using System.Collections;

namespace CalriNo.MarkerLib.NET
{
    // Converters for the classes shown as expandable entries in the property grid. The entry
    // text is the object's own ToString, which is what the base converter gives, unless a
    // ConvertTo below says otherwise.

    sealed class MarkParametersConverter : ExpandableObjectConverter
    {
    }

    sealed class ArrayCellConverter : ExpandableObjectConverter
    {
    }

    sealed class BaseMotionDeviceConverter : ExpandableObjectConverter
    {
    }

    sealed class FacetConverter : ExpandableObjectConverter
    {
    }

    sealed class FillPassConverter : ExpandableObjectConverter
    {
    }

    sealed class JobSelectionConverter : ExpandableObjectConverter
    {
    }

    sealed class LECNetworkShareConverter : ExpandableObjectConverter
    {
    }

    sealed class LayerConverter : ExpandableObjectConverter
    {
    }

    sealed class ShiftCodeConverter : ExpandableObjectConverter
    {
    }

    sealed class InstalledFontConverter : ExpandableObjectConverter
    {
    }

    sealed class OutlinePassConverter : ExpandableObjectConverter
    {
    }

    /// <summary>
    /// FillSettings has no text of its own, so the entry shows only its child properties.
    /// </summary>
    sealed class FillSettingsConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            if (value is FillSettings)
                return String.Empty;
            return base.ConvertTo(context, culture, value, destType);
        }
    }

    /// <summary>
    /// OutlineSettings has no text of its own, so the entry shows only its child properties.
    /// </summary>
    sealed class OutlineSettingsConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            if (value is OutlineSettings)
                return String.Empty;
            return base.ConvertTo(context, culture, value, destType);
        }
    }

    /// <summary>
    /// LECTextMetrics has no text of its own, so the entry shows only its child properties.
    /// </summary>
    sealed class LECTextMetricsConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            if (value is LECTextMetrics)
                return String.Empty;
            return base.ConvertTo(context, culture, value, destType);
        }
    }

    /// <summary>
    /// A motor profile is shown by the name of the motion device it uses.
    /// </summary>
    sealed class MotorProfileConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            if (!(value is MotorProfile))
                return base.ConvertTo(context, culture, value, destType);

            return (value as MotorProfile).MotionDeviceName;
        }
    }

    /// <summary>
    /// Credentials are shown by the login only; the password never appears in the entry text.
    /// </summary>
    sealed class LogonCredentialsConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            if (!(value is LogonCredentials))
                return base.ConvertTo(context, culture, value, destType);

            return (value as LogonCredentials).Login;
        }
    }

    /// <summary>
    /// Used for ObjectLength.
    /// </summary>
    sealed class ObjLengthConverter : ExpandableObjectConverter
    {
        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
        {
            return new ObjLength((float)propertyValues["Length"]);
        }

        // Uses the custom Unit conversion.
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            if (!(value is ObjLength))
                return "";

            return UnitsConverter.ConvertTo((value as ObjLength).Length);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
                return true;

            return base.CanConvertFrom(context, sourceType);
        }

        // Uses the custom Unit conversion.
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                try
                {
                    double length = double.Parse((value as string));
                    return new ObjLength((float)UnitsConverter.ConvertFrom(length, typeof(float)));
                }
                catch (Exception)
                {
                    throw new ArgumentException("Can not convert '" + (string)value + "' to type ObjLength");
                }
            }
            return base.ConvertFrom(context, culture, value);
        }
    }

    /// <summary>
    /// Used for ApplyObjectRotation. The angle is in degrees, with no unit conversion.
    /// </summary>
    sealed class ObjRotateConverter : ExpandableObjectConverter
    {
        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
        {
            return new ObjRotate((double)propertyValues["Rotation"]);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            if (!(value is ObjRotate))
                return "";

            return UnitsConverter.FormatAngle((value as ObjRotate).Rotation);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
                return true;

            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                try
                {
                    return new ObjRotate(double.Parse((value as string)));
                }
                catch (Exception)
                {
                    throw new ArgumentException("Can not convert '" + (string)value + "' to type ObjRotate");
                }
            }
            return base.ConvertFrom(context, culture, value);
        }
    }

    /// <summary>
    /// Used for CharacterHeightMetrics. The entry text is the point size; the values are set
    /// through the child properties only.
    /// </summary>
    sealed class CharacterHeightConverter : ExpandableObjectConverter
    {
        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
        {
            return new CharacterHeight((float)propertyValues["PointSize"], (float)propertyValues["AscenderHeight"],
                (float)propertyValues["DescenderHeight"]);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            if (!(value is CharacterHeight))
                return "";

            return new PointSizeConverter().ConvertTo(context, culture, (value as CharacterHeight).PointSize, typeof(string));
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return false;
        }
    }

    /// <summary>
    /// Used for StringRadiusMetrics. The values are set through the child properties only.
    /// </summary>
    sealed class StringRadiusMetricsConverter : ExpandableObjectConverter
    {
        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
        {
            return new StringRadiusMetrics((float)propertyValues["BaselineRadius"], (float)propertyValues["AscenderRadius"],
                (float)propertyValues["DescenderRadius"]);
        }

        // Uses the custom Unit conversion.
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            if (!(value is StringRadiusMetrics))
                return "";

            return UnitsConverter.ConvertTo((value as StringRadiusMetrics).BaselineRadius) + ", "
                + UnitsConverter.ConvertTo((value as StringRadiusMetrics).AscenderRadius) + ", "
                + UnitsConverter.ConvertTo((value as StringRadiusMetrics).DescenderRadius);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return false;
        }
    }

    /// <summary>
    /// Offers the names of the motion devices of the default motion configuration. Other text
    /// may still be typed.
    /// </summary>
    public sealed class BaseMotionDeviceNameConverter : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return false;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            ArrayList names = new ArrayList();
            foreach (BaseMotionDevice cur in LECLibrary.Instance.DefaultMotion.MotionDeviceColl)
            {
                names.Add(cur.Name);
            }
            return new StandardValuesCollection(names);
        }
    }
}
