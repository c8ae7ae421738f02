using System;
using System.ComponentModel;
using CalriNo.LocalizedStrings;
namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// A custom Type Converter is required to convert objects to
    /// strings displayed on property browsers and visa versa;
    /// </summary>
    public class LaserConfigConverter : System.ComponentModel.TypeConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, 
            object value, Type destinationType)
        {
            // Any other value, including null, yields an empty string whatever destinationType
            // asks for.
            if(value is LaserConfig)
            {
                LaserConfig lsr = value as LaserConfig;
                string strDefaultLaser = lsr.ToString();
                // The library's default laser gets a space and the localized default tag after its
                // ToString text.
                if(lsr == LECLibrary.Instance.DefaultLaser)
                {
                    strDefaultLaser += " " + LocStr.GetLocStr(Resource_Type_ID.DEFAULT);
                }
                return strDefaultLaser;
            }
            return String.Empty;
        }
    }
}
