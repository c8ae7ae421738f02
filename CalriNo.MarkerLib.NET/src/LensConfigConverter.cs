using System;
using System.ComponentModel;
using CalriNo.LocalizedStrings;
namespace CalriNo.MarkerLib.NET
{

	/// <summary>
	///  A custom Type Converter is required to convert objects to
	///  strings displayed on property browsers and visa versa;
	/// </summary>
	public class LensConfigConverter:TypeConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, 
			System.Globalization.CultureInfo culture, object value, System.Type destinationType)
		{
			// Non-LensConfig values, including null, become an empty string.
			if(value is LensConfig)
			{
				LensConfig v = value as LensConfig;
				string strDefault = v.ToString();
				// The default deflection system is suffixed with a space and the localized default
				// tag.
				if(v == LECLibrary.Instance.DefaultDeflectionSystem)
				{
                    strDefault += " " + LocStr.GetLocStr(Resource_Type_ID.DEFAULT);
				}
				return strDefault;
			}
			return "";
		}
				
	}

}
