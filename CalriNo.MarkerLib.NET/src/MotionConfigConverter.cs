using System;
using System.ComponentModel;
using CalriNo.LocalizedStrings;
namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// A custom Type Converter is required to convert objects to
    /// strings displayed on property browsers and visa versa;
    /// </summary>
    public class MotionConfigConverter:TypeConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, 
            object value, System.Type destinationType)
        {
            // A null or non-MotionConfig value returns an empty string regardless of
            // destinationType.
            if(value is MotionConfig)
            {
                MotionConfig mot = value as MotionConfig;
                string strDefaultMotion = mot.ToString();
                // The default motion setup gets a space and the localized default tag appended to
                // its name.
                if(mot == LECLibrary.Instance.DefaultMotion)
                {
                    strDefaultMotion += " " + LocStr.GetLocStr(Resource_Type_ID.DEFAULT);
                }
                return strDefaultMotion;
            }
            return String.Empty;
        }
    }
}
