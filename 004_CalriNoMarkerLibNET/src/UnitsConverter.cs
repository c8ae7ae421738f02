/*
 * Converts dimension values between stored units and the units currently chosen for display, and
 * formats numbers as text for the property grid converters. ConvertTo divides the stored value by
 * the factor for the current unit and formats it with that unit's digit setting. ConvertFrom
 * parses or unboxes the input, multiplies it by the same factor and casts it to the requested
 * type. WorldToDisplay and DisplayToWorld are the two directions of that scaling. The other
 * formatters fix the number of decimal places for each kind of quantity.
 */
using System;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
	internal sealed class UnitsConverter
	{
		internal static object ConvertTo(object value)
		{
            double val = WorldToDisplay(value);

            return FormatDimension(val);
		}

		/// <summary>
		/// Accepts a boxed float, double or int, or a string; any other input leaves the value at 0
		/// before scaling.
		/// </summary>
		internal static object ConvertFrom(object value, Type destType)
		{
            // Display is in current "display" units; convert from display units to storage units
            double realValue = 0;
            try
            {
                if (value is float)
                {
                    realValue = (float)value;
                }
                else if (value is double)
                {
                    realValue = (double)value;
                }
                else if (value is int)
                {
                    realValue = (int)value;
                }
                else if (value is string)
                {
                    // Parses with the current culture's decimal separator. Text that is not a
                    // number throws, so the caller rejects it.
                    realValue = Double.Parse(value as string);
                }
            }
            catch
            {
                throw;
            }
                
            // Convert from display units to storage units
            switch (NumberDisplayAttributes.Instance.CurrentDimensionUnits)
            {
                case DisplayUnits.DUnits_Microns: realValue *= 10000; break;
                case DisplayUnits.DUnits_Inches: realValue *= 25400; break;
                case DisplayUnits.DUnits_Mils: realValue *= 25.4; break;
                case DisplayUnits.DUnits_Millimeters: realValue *= 1000; break;
                default: break;
            }

		    // Convert units based on destination requirements
			if(destType == typeof(float)) return (float)realValue;
			if(destType == typeof(double)) return realValue;
    		if (destType == typeof(int)) return (int)realValue;
            // Any destination other than float or double gets a truncated int, the same as an int
            // destination.
            return (int)realValue;
		}
        
	    /// <summary>
	    /// Boxed types other than float, double or int give 0, and a unit not listed in the switch
	    /// returns the value unscaled.
	    /// </summary>
	    internal static double WorldToDisplay(object value)
        {
            double realValue = 0;
            if (value is float)
            {
                realValue = (float)value;
            }
            else if (value is double)
            {
                realValue = (double)value;
            }
            else if (value is int)
            {
                realValue = (int)value;
            }

            // Convert values to world units or display units
            switch (NumberDisplayAttributes.Instance.CurrentDimensionUnits)
            {
                // Divides by the same factor that DisplayToWorld and ConvertFrom multiply by, so a
                // value survives a round trip apart from rounding; for example, 50800 with inches
                // selected shows as 2.
                case DisplayUnits.DUnits_Microns: realValue /= 10000; break;
                case DisplayUnits.DUnits_Inches: realValue /= 25400; break;
                case DisplayUnits.DUnits_Mils: realValue /= 25.4; break;
                case DisplayUnits.DUnits_Millimeters: realValue /= 1000; break;
                default: break;
            }

            return realValue;
        }

        /// <summary>
        /// Multiplies by the same factor that WorldToDisplay divides by.
        /// </summary>
        internal static double DisplayToWorld(object value)
        {
            double realValue = 0;
            if (value is float)
            {
                realValue = (float)value;
            }
            else if (value is double)
            {
                realValue = (double)value;
            }
            else if (value is int)
            {
                realValue = (int)value;
            }

            // Convert values to world units or display units
            switch (NumberDisplayAttributes.Instance.CurrentDimensionUnits)
            {
                case DisplayUnits.DUnits_Microns: realValue *= 10000; break;
                case DisplayUnits.DUnits_Inches: realValue *= 25400; break;
                case DisplayUnits.DUnits_Mils: realValue *= 25.4; break;
                case DisplayUnits.DUnits_Millimeters: realValue *= 1000; break;
                default: break;
            }

            return realValue;
        }

        /// <summary>
        /// The digit count is the number of decimal places. Fixed point pads with zeros and the
        /// other form trims them, so 1.5 with 2 digits gives "1.50" or "1.5". Counts outside 0 to 5
        /// round to a whole number. The current culture supplies the decimal separator.
        /// </summary>
        internal static string FormatString(double val, int significantDigits, bool fixedPoint)
        {
            string valStr = String.Empty;
            switch (significantDigits)
            {
                case 0:
                    valStr = String.Format("{0:0}", val);
                    break;
                case 1:
                    if (fixedPoint)
                    {
                        valStr = String.Format("{0:0.0}", val);
                    }
                    else
                    {
                        valStr = String.Format("{0:0.#}", val);
                    }
                    break;
                case 2:
                    if (fixedPoint)
                    {
                        valStr = String.Format("{0:0.00}", val);
                    }
                    else
                    {
                        valStr = String.Format("{0:0.##}", val);
                    }
                    break;
                case 3:
                    if (fixedPoint)
                    {
                        valStr = String.Format("{0:0.000}", val);
                    }
                    else
                    {
                        valStr = String.Format("{0:0.###}", val);
                    }
                    break;
                case 4:
                    if (fixedPoint)
                    {
                        valStr = String.Format("{0:0.0000}", val);
                    }
                    else
                    {
                        valStr = String.Format("{0:0.####}", val);
                    }
                    break;
                case 5:
                    if (fixedPoint)
                    {
                        valStr = String.Format("{0:0.00000}", val);
                    }
                    else
                    {
                        valStr = String.Format("{0:0.#####}", val);
                    }
                    break;
                default:
                    valStr = String.Format("{0:0}", val);
                    break;
            }
            return valStr;
        }

        /// <summary>
        /// Chooses the decimal-place setting for the current unit; a unit not listed here keeps 0
        /// places.
        /// </summary>
        internal static string FormatDimension(double val)
        {
            string valStr = String.Empty;
            int sigDigits = 0;
            switch (NumberDisplayAttributes.Instance.CurrentDimensionUnits)
            {
                case DisplayUnits.DUnits_Microns:
                    sigDigits = NumberDisplayAttributes.Instance.CMSignificantDigits;
                    break;
                case DisplayUnits.DUnits_Inches:
                    sigDigits = NumberDisplayAttributes.Instance.INSignificantDigits;
                    break;
                case DisplayUnits.DUnits_Mils:
                    sigDigits = NumberDisplayAttributes.Instance.MILSignificantDigits;
                    break;
                case DisplayUnits.DUnits_Millimeters:
                    sigDigits = NumberDisplayAttributes.Instance.MMSignificantDigits;
                    break;
            }
            valStr = FormatString(val, sigDigits, NumberDisplayAttributes.Instance.DimensionFixedPoint);

            return valStr;
        }
        internal static string FormatAngle(double val)
        {
            string valStr = FormatString(val, 2, false);
            return valStr;
        }

        internal static string FormatScaleFactor(double val)
        {
            string valStr = FormatString(val, 4, false);
            return valStr;
        }

        internal static string FormatPercent(double val)
        {
            // Treats the value as a fraction, so 0.256 shows as "25.6".
            string valStr = FormatString((val * 100), 1, false);
            return valStr;
        }

        internal static string FormatFrequency(double val)
        {
            string valStr = FormatString(val, 3, false);
            return valStr;
        }

        internal static string FormatPulseWidth(double val)
        {
            string valStr = FormatString(val, 1, false);
            return valStr;
        }

        internal static string FormatLaserPower(double val)
        {
            string valStr = FormatString(val, 1, false);
            return valStr;
        }

        internal static string FormatVoltage(double val)
        {
            string valStr = FormatString(val, 1, true);
            return valStr;
        }

        /// <summary>
        /// Takes milliseconds and returns "--" for zero.
        /// </summary>
        internal static string FormatTime(double val)
        {
            if (val == 0) return "--";

            double sec = 0;
            TimeSpan tspan = TimeSpan.FromMilliseconds(val);
            string timeStr = String.Empty;

            // Below one minute, any whole second switches to seconds with three decimals, so 1500
            // gives "1.500 s  " and 250 gives "250.000 ms".
            if (val < 60000) // milliseconds
            {
                if (tspan.Seconds > 0)
                {
                    sec = val / 1000;
                    timeStr += String.Format("{0:0.000}", sec) + " s  ";
                }
                else
                    timeStr += String.Format("{0:0.000}", val) + " ms";
            }
            else // seconds
            {
                // From one minute up, days and hours appear only when nonzero and minutes always
                // appear, so 90000 gives "1 m  30 s  ".
                if (tspan.Days > 0) timeStr += Convert.ToString(tspan.Days) + " d  ";
                if (tspan.Hours > 0) timeStr += Convert.ToString(tspan.Hours) + " h  ";
                timeStr += Convert.ToString(tspan.Minutes) + " m  ";
                if (tspan.Seconds > 0) timeStr += Convert.ToString(tspan.Seconds) + " s  ";
            }

            return timeStr;
        }
 	}
}
