using System;
using System.Collections.Generic;
using System.ComponentModel;


namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// Shows a laser config in the property grid and adds a localized tag when it is the library
    /// default.
    /// </summary>
    public class LaserConfigConverter : System.ComponentModel.TypeConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (value is LaserConfig)
            {
                LaserConfig lc = value as LaserConfig;
                string s = lc.ToString();
                // Checks for the same object with ==, not for equal settings.
                if (lc == LECLibrary.Instance.DefaultLaser)
                    s += " " + LocalizedStrings.LocStr.GetLocStr(1447);
                return s;
            }

            // Values of any other type show as an empty string, whatever destinationType is.
            return string.Empty;
        }
    }

    /// <summary>
    /// Same pattern as the laser converter, compared against the default deflection system.
    /// </summary>
    public class LensConfigConverter : System.ComponentModel.TypeConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (value is LensConfig)
            {
                LensConfig lc = value as LensConfig;
                string s = lc.ToString();
                if (lc == LECLibrary.Instance.DefaultDeflectionSystem)
                    s += " " + LocalizedStrings.LocStr.GetLocStr(1447);
                return s;
            }

            return string.Empty;
        }
    }

    /// <summary>
    /// Same pattern, compared against the default motion config.
    /// </summary>
    public class MotionConfigConverter : System.ComponentModel.TypeConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (value is MotionConfig)
            {
                MotionConfig mc = value as MotionConfig;
                string s = mc.ToString();
                if (mc == LECLibrary.Instance.DefaultMotion)
                    s += " " + LocalizedStrings.LocStr.GetLocStr(1447);
                return s;
            }

            return string.Empty;
        }
    }
	
	/// <summary>
	/// Expands an axis location in the property grid; only the origin can be edited as text.
	/// </summary>
	internal sealed class AxisLocationConverter: ExpandableObjectConverter
	{
		/// <summary>
		/// Always true.
		/// </summary>
		/// <param name="context">ITypeDescriptorContext.</param>
		/// <returns>Always true.</returns>
		public override bool GetCreateInstanceSupported(ITypeDescriptorContext context) { return true; }

		/// <summary>
		/// Create an AxisLocation instance from the passed values.
		/// </summary>
		/// <param name="context">PropertyComes descriptors context.</param>
		/// <param name="propertyValues">Incoming property values.</param>
		/// <returns>New AxisLocation(origin, max, min).</returns>
		public override object CreateInstance(ITypeDescriptorContext context, System.Collections.IDictionary propertyValues)
		{
			// Each dictionary entry has to hold a boxed double; any other type makes the cast
			// throw.
			return new AxisLocation((double)propertyValues["Origin"], (double)propertyValues["Max"], (double)propertyValues["Min"]);
		}

		/// <summary>
		/// Convert from type AxisLocation to string
		/// </summary>
		/// <param name="context">PropertyComes descriptors context.</param>
		/// <param name="culture">Culture of info.</param>
		/// <param name="value">The AxisLocation as an object, sent in from the Win Prop Control.</param> 
		/// <param name="destType">Always string</param>
		/// <returns>The origin of the AxisLocation as a string.</returns>
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (!(value is AxisLocation))
			{
				return string.Empty;
			}
			// Only the origin is shown. Max and Min are seen only when the row is expanded.
			return UnitsConverter.ConvertTo(((AxisLocation)value).Origin);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string))
			{
				return true;
			}
			return base.CanConvertFrom(context, sourceType);
		}
		
		/// <summary>
		/// Convert from string to type AxisLocation.
		/// </summary>
		/// <param name="context">The PropertyDescriptor from the Win Prop Control, about this class.</param>
		/// <param name="culture">Culture.</param>
		/// <param name="value">The string sent in from the Winprop Control.</param>
		/// <returns>New AxisLocation.</returns>
		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
		{
			if (value is string)
			{
				try
				{
					string s = (string)value;
					// Text after a comma is parsed only to check it is a number; the value is not
					// used.
					string[] cuts = s.Split(new char[]{','});
					double x = (double)0;
					if (cuts.Length == 1)
						x = double.Parse(cuts[0]);
					else
					{
						x = double.Parse(cuts[0]);
						double.Parse(cuts[1]);
					}
					// Parsed in the current culture, then passed through UnitsConverter; the new
					// instance is built from the origin alone.
					return new AxisLocation((double)UnitsConverter.ConvertFrom(x, typeof(double)));
				}
				catch (Exception)
				{
					// Every parse error is reported as ArgumentException, which the grid shows to
					// the user.
					throw new ArgumentException("Can not convert '" + (string)value + "' to type AxisLocation");
				}
			}
			return base.ConvertFrom(context, culture, value);
		}
	}

	/// <summary>
	/// Expands an object location in the property grid as an "X, Y" text pair.
	/// </summary>
	internal sealed class ObjLocationConverter: ExpandableObjectConverter
	{
		/// <summary>
		/// Always true.
		/// </summary>
		/// <param name="context">ITypeDescriptorContext.</param>
		/// <returns>Always true.</returns>
		public override bool GetCreateInstanceSupported(ITypeDescriptorContext context) { return true; }

		/// <summary>
		/// Create an ObjLocation instance from the passed values.
		/// </summary>
		/// <param name="context">PropertyComes descriptors context.</param>
		/// <param name="propertyValues">Incoming property values.</param>
		/// <returns>New ObjLocation(x, y).</returns>
		public override object CreateInstance(ITypeDescriptorContext context, System.Collections.IDictionary propertyValues)
		{
			return new ObjLocation((double)propertyValues["X"], (double)propertyValues["Y"]);
		}

		/// <summary>
		/// Convert from type ObjLocation to string
		/// </summary>
		/// <param name="context">PropertyComes descriptors context.</param>
		/// <param name="culture">Culture of info.</param>
		/// <param name="value">The ObjLocation as an object, sent in from the Win Prop Control.</param> 
		/// <param name="destType">Always string</param>
		/// <returns>The X and Y of the ObjLocation as a string.</returns>
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (!(value is ObjLocation))
			{
				return string.Empty;
			}
			return UnitsConverter.ConvertTo(((ObjLocation)value).X) + System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator + " " + UnitsConverter.ConvertTo(((ObjLocation)value).Y); 
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string))
			{
				// With several marks selected, text is accepted only if they all share one
				// location origin; mixed origins make the field read-only as text.
				if (context != null && context.Instance is LECBase[])
				{
					LECBase[] lecbs = (LECBase[])(context.Instance);
					CalriNo.LECDefinitions.LocationOrigin2D locationOrigin2D = CalriNo.LECDefinitions.LocationOrigin2D.eLowerLeft;
					bool firstTime=true;
					foreach (LECBase lecb in lecbs)
					{
						// This direct cast throws for any element that is not an LECMark; a null
						// element skips the check.
						LECMark lecMark = (LECMark)lecb;
						if (lecMark != null)
						{
							if (firstTime)
							{
								firstTime = false;
								locationOrigin2D = lecMark.LocationOrigin;
							}
							else
							{
								if (lecMark.LocationOrigin != locationOrigin2D)
								{
									return false;
								}
							}
						}
					}
				}
				return true;
			}
			return base.CanConvertFrom(context, sourceType);
		}

		/// <summary>
		/// Convert from string to type ObjLocation.
		/// </summary>
		/// <param name="context">The PropertyDescriptor from the Win Prop Control, about this class.</param>
		/// <param name="culture">Culture.</param>
		/// <param name="value">The string sent in from the Winprop Control.</param>
		/// <returns>New ObjLocation.</returns>
		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
		{
			if (value is string)
			{
				try
				{
					string s = (string)value;
					string[] cuts = s.Split(new string[]{System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator}, StringSplitOptions.None);
					double x = (double)0, y = (double)0;
					// A single number sets both X and Y. Example: "5" gives (5, 5).
					if (cuts.Length == 1)
					{
						x = double.Parse(cuts[0]);
						y = x;
					}
					else
					{
						// Anything after a second comma is ignored.
						x = double.Parse(cuts[0]);
						y = double.Parse(cuts[1]);
					}
					return new ObjLocation((double)UnitsConverter.ConvertFrom(x, typeof(double)), (double)UnitsConverter.ConvertFrom(y, typeof(double)));
				}
				catch (Exception)
				{
					throw new ArgumentException("Can not convert '" + (string)value + "' to type ObjLocation");
				}
			}
			return base.ConvertFrom(context, culture, value);
		}
	}
}
