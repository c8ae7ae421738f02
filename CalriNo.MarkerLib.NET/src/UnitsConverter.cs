/*
 * Converts numbers between internal world units and the dimension unit currently chosen in
 * NumberDisplayAttributes, and formats values as display strings. WorldPerDisplayUnit supplies the
 * scale, which WorldToDisplay and ConvertTo divide by and DisplayToWorld and ConvertFrom multiply
 * by; all the format helpers end in FormatString.
 */
using System;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET {

	internal sealed class UnitsConverter
	{
		public UnitsConverter ()
		{
		}

		// Number of world units in one display unit
		static double WorldPerDisplayUnit ()
		{
			switch (NumberDisplayAttributes.Instance.CurrentDimensionUnits)
			{
				case DisplayUnits.MM:	return 1000.0;
				case DisplayUnits.CM:	return 10000.0;
				case DisplayUnits.MIL:	return 25.4;
				case DisplayUnits.IN:	return 25400.0;
				default:				return 1.0;
			}
		}

		/// <summary>
		/// Only float, double and int are converted; any other type, including a string, yields
		/// 0.0.
		/// </summary>
		static double ToDouble (object value)
		{
			if (value is float)
				return (float)value;
			if (value is double)
				return (double)value;
			if (value is int)
				return (int)value;
			return 0.0;
		}

		internal static object ConvertTo (object value)
		{
			double displayValue = WorldToDisplay(value);
			return FormatDimension(displayValue);
		}

		/// <summary>
		/// Strings go through double.Parse with the current culture, and parse errors reach the
		/// caller. In MM, "2.5" becomes 2500.
		/// </summary>
		internal static object ConvertFrom (object value, Type destType)
		{
			double worldValue = 0.0;
			try
			{
				if (value is string)
					worldValue = double.Parse((string)value);
				else
					worldValue = ToDouble(value);
			}
			catch
			{
				throw;
			}

			worldValue *= WorldPerDisplayUnit();

			if (destType == typeof(float))
				return (float)worldValue;
			if (destType == typeof(double))
				return worldValue;
			// Any destination other than float or double gets an int, which truncates toward zero,
			// so 2.7 becomes 2.
			return (int)worldValue;
		}

		internal static double WorldToDisplay (object value)
		{
			return ToDouble(value) / WorldPerDisplayUnit();
		}

		internal static double DisplayToWorld (object value)
		{
			return ToDouble(value) * WorldPerDisplayUnit();
		}

		/// <summary>
		/// The digit count sets the number of decimals. Counts outside 1 to 5 round to a whole
		/// number. With 3 digits, 2.5 gives "2.500" when fixedPoint is set, because '0' pads, and
		/// "2.5" otherwise, because '#' drops trailing zeros.
		/// </summary>
		internal static string FormatString (double val, int significantDigits, bool fixedPoint)
		{
			if ((significantDigits < 1)||(significantDigits > 5))
				return string.Format("{0:0}", val);

			string decimals = new string(fixedPoint ? '0' : '#', significantDigits);
			return string.Format("{0:0." + decimals + "}", val);
		}

		internal static string FormatDimension (double val)
		{
			// Stays 0 for units with no setting, so FormatString prints those values as integers.
			int digits = 0;
			switch (NumberDisplayAttributes.Instance.CurrentDimensionUnits)
			{
				case DisplayUnits.MM:	digits = NumberDisplayAttributes.Instance.MMSignificantDigits; break;
				case DisplayUnits.CM:	digits = NumberDisplayAttributes.Instance.CMSignificantDigits; break;
				case DisplayUnits.MIL:	digits = NumberDisplayAttributes.Instance.MILSignificantDigits; break;
				case DisplayUnits.IN:	digits = NumberDisplayAttributes.Instance.INSignificantDigits; break;
			}
			return FormatString(val, digits, NumberDisplayAttributes.Instance.DimensionFixedPoint);
		}

		internal static string FormatAngle (double val)
		{
			return FormatString(val, 2, false);
		}

		internal static string FormatScaleFactor (double val)
		{
			return FormatString(val, 4, false);
		}

		internal static string FormatPercent (double val)
		{
			// The value is a fraction: 0.125 prints as "12.5".
			return FormatString(val * 100.0, 1, false);
		}

		internal static string FormatFrequency (double val)
		{
			return FormatString(val, 3, false);
		}

		internal static string FormatPulseWidth (double val)
		{
			return FormatString(val, 1, false);
		}

		internal static string FormatLaserPower (double val)
		{
			return FormatString(val, 1, false);
		}

		internal static string FormatVoltage (double val)
		{
			return FormatString(val, 1, true);
		}

		// Format a time given in milliseconds
		internal static string FormatTime (double val)
		{
			// Zero prints as "--". Under 60000 ms, a value with a whole-second part uses seconds,
			// so 1500 gives "1.500 s  ", and anything smaller stays in ms, so 250 gives "250.000
			// ms". Longer values list days and hours only when nonzero, always list minutes, and
			// drop the milliseconds, so 3723000 gives "1 h  2 m  3 s  ".
			if (val == 0.0)
				return "--";

			TimeSpan span = TimeSpan.FromMilliseconds(val);
			string text = string.Empty;

			if (val < 60000.0)
			{
				if (span.Seconds > 0)
					text += string.Format("{0:0.000}", val / 1000.0) + " s  ";
				else
					text += string.Format("{0:0.000}", val) + " ms";
				return text;
			}

			if (span.Days > 0)
				text += Convert.ToString(span.Days) + " d  ";
			if (span.Hours > 0)
				text += Convert.ToString(span.Hours) + " h  ";
			text += Convert.ToString(span.Minutes) + " m  ";
			if (span.Seconds > 0)
				text += Convert.ToString(span.Seconds) + " s  ";
			return text;
		}
	}
}
