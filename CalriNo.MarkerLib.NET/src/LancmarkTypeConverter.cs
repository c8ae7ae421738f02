using System;
using System.Globalization;
using System.ComponentModel;
using System.Security.Permissions;

using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
	// non-public utility class
	internal sealed class ArrayMarkingOrderConverter : EnumConverter
	{
		// this constructor has to be public, otherwise it won't be called!
		public ArrayMarkingOrderConverter() : base(typeof(ArrayMarkingOrder))
		{}

		/// <summary>
		/// Members without a case show their enum name, and ConvertFrom maps that name to the
		/// default.
		/// </summary>
		public static string GetDisplayString(ArrayMarkingOrder value)
		{
			switch (value)
			{
				case ArrayMarkingOrder.RepeatAtEachSite:
					return CalriNo.LocalizedStrings.LocStr.GetLocStr(3980); //"Repeat At Each Site",
				case ArrayMarkingOrder.RepeatAllSites:
					return CalriNo.LocalizedStrings.LocStr.GetLocStr(3981); //"Repeat All Sites"
			}
			return value.ToString();
		}
		
		// following three override to provide displayed drop-downs on properties with this converter
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		/// <summary>
		/// Exclusive restricts editing to the drop-down list, so only display strings reach
		/// ConvertFrom.
		/// </summary>
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}
		
		/// <summary>
		/// Only string output is advertised, which matches ConvertTo always returning the display
		/// string.
		/// </summary>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
		{
			return (destType == typeof(string));
		}
		
		// all these guys have to be overridden to provide localization of the enum like in this example
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
		{
			// destType and culture are ignored, so the result is always the localized display
			// string.
			if (value == null)
				return base.ConvertTo(context, culture, value, destType);
			
			return GetDisplayString((ArrayMarkingOrder)value);
		}
		
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
		{
			return (srcType == typeof(string));
		}

		/// <summary>
		/// Text is matched exactly and case-sensitively against the display strings of the current
		/// language. Text saved under another language will not match and ends up as the default.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value == null)
				return base.ConvertFrom(context, culture, value);

			// A non-null value that is not a string throws InvalidCastException here. If two
			// display strings were equal, the first check would win.
			if ((string)value == GetDisplayString(ArrayMarkingOrder.RepeatAtEachSite))
				return ArrayMarkingOrder.RepeatAtEachSite;

			if ((string)value == GetDisplayString(ArrayMarkingOrder.RepeatAllSites))
				return ArrayMarkingOrder.RepeatAllSites;

			// the value is what we display by default, that can happen e.g. when setting the property in Designer
			return ArrayMarkingOrder.RepeatAtEachSite;
		}
	}


	// non-public utility class
	internal sealed class ArrayMarkingPathConverter : EnumConverter
	{
		// this constructor has to be public, otherwise it won't be called!
		public ArrayMarkingPathConverter() : base(typeof(ArrayMarkingPath))
		{}

		/// <summary>
		/// Members without a case show their enum name, and ConvertFrom maps that name to the
		/// default.
		/// </summary>
		public static string GetDisplayString(ArrayMarkingPath value)
		{
			switch (value)
			{
				case ArrayMarkingPath.SiteToSite:
					return CalriNo.LocalizedStrings.LocStr.GetLocStr(3982); //"Site to Site",
				case ArrayMarkingPath.AllSitesAndReturn:
					return CalriNo.LocalizedStrings.LocStr.GetLocStr(3983); //"All Sites and Return",
			}
			return value.ToString();
		}
		
		// following three override to provide displayed drop-downs on properties with this converter
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}
		
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
		{
			return (destType == typeof(string));
		}
		
		// all these guys have to be overridden to provide localization of the enum like in this example
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
		{
			if (value == null)
				return base.ConvertTo(context, culture, value, destType);
			
			return GetDisplayString((ArrayMarkingPath)value);
		}
		
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
		{
			return (srcType == typeof(string));
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value == null)
				return base.ConvertFrom(context, culture, value);

			// A non-null value that is not a string throws InvalidCastException here.
			if ((string)value == GetDisplayString(ArrayMarkingPath.SiteToSite))
				return ArrayMarkingPath.SiteToSite;

			if ((string)value == GetDisplayString(ArrayMarkingPath.AllSitesAndReturn))
				return ArrayMarkingPath.AllSitesAndReturn;

			// the value is what we display by default, that can happen e.g. when setting the property in Designer
			return ArrayMarkingPath.SiteToSite;
		}
	}


	// non-public utility class
	internal sealed class PreviewModeConverter : EnumConverter
	{
		// this constructor has to be public, otherwise it won't be called!
		public PreviewModeConverter() : base(typeof(PreviewMode))
		{}

		/// <summary>
		/// Members without a case show their enum name, and ConvertFrom maps that name to Extended.
		/// </summary>
		public static string GetDisplayString(PreviewMode value)
		{
			switch (value)
			{
				case PreviewMode.Enhanced:
					return CalriNo.LocalizedStrings.LocStr.GetLocStr(3985); //"Enhanced"
				case PreviewMode.Extended:
					return CalriNo.LocalizedStrings.LocStr.GetLocStr(3986); //"Extended",
				case PreviewMode.None:
					return CalriNo.LocalizedStrings.LocStr.GetLocStr(3989); //"None"
				case PreviewMode.Shuttle:
					return CalriNo.LocalizedStrings.LocStr.GetLocStr(3987); //"Shuttle"
			}
			return value.ToString();
		}

		// following three override to provide displayed drop-downs on properties with this converter
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
		{
			return (destType == typeof(string));
		}

		// all these guys have to be overridden to provide localization of the enum like in this example
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
		{
			if (value == null)
				return base.ConvertTo(context, culture, value, destType);

			return GetDisplayString((PreviewMode)value);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
		{
			return (srcType == typeof(string));
		}

		/// <summary>
		/// Any text that matches none of the four display strings becomes Extended.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value == null)
				return base.ConvertFrom(context, culture, value);
			// Checks run in this order, so if two localized strings were the same, the earlier
			// member would be returned.
			if ((string)value == GetDisplayString(PreviewMode.Enhanced))
				return PreviewMode.Enhanced;
			if ((string)value == GetDisplayString(PreviewMode.Extended))
				return PreviewMode.Extended;
			if ((string)value == GetDisplayString(PreviewMode.None))
				return PreviewMode.None;
			if ((string)value == GetDisplayString(PreviewMode.Shuttle))
				return PreviewMode.Shuttle;

            return PreviewMode.Extended;
		}
	}

	// non-public utility class
	internal sealed class LocationOrigin1DConverter : EnumConverter
	{
		// this constructor has to be public, otherwise it won't be called!
		public LocationOrigin1DConverter() : base(typeof(LocationOrigin1D))
		{}

		/// <summary>
		/// Members without a case show their enum name, and ConvertFrom maps that name to Top.
		/// </summary>
		public static string GetDisplayString(LocationOrigin1D value)
		{
			switch (value)
			{
				case LocationOrigin1D.Fraction:
					return LocStr.GetLocStr(251); // "Fraction",
				case LocationOrigin1D.Top:
					return LocStr.GetLocStr(250); // "Top",
				case LocationOrigin1D.Bottom:
					return LocStr.GetLocStr(249); //"Bottom"
			}
			return value.ToString();
		}
		
		// following three override to provide displayed drop-downs on properties with this converter
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}
		
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
		{
			return (destType == typeof(string));
		}
		
		// all these guys have to be overridden to provide localization of the enum like in this example
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
		{
			if (value == null)	return base.ConvertTo(context, culture, value, destType);
			
			return GetDisplayString((LocationOrigin1D)value);
		}
		
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
		{
			return (srcType == typeof(string));
		}

		/// <summary>
		/// Unmatched text becomes Top.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value == null) return base.ConvertFrom(context, culture, value);

			// The checks are in a different order from the switch above. When two display strings
			// are equal, the first check decides.
			if ((string)value == GetDisplayString(LocationOrigin1D.Top))	return LocationOrigin1D.Top;
			if ((string)value == GetDisplayString(LocationOrigin1D.Fraction))	return LocationOrigin1D.Fraction;
			if ((string)value == GetDisplayString(LocationOrigin1D.Bottom))	return LocationOrigin1D.Bottom;

			// the value is what we display by default, that can happen e.g. when setting the property in Designer
			return LocationOrigin1D.Top;
		}
	}


	// non-public utility class
	internal sealed class LocationOrigin2DConverter : EnumConverter
	{
		// this constructor has to be public, otherwise it won't be called!
		public LocationOrigin2DConverter() : base(typeof(LocationOrigin2D))
		{}

		/// <summary>
		/// Members without a case show their enum name, and ConvertFrom maps that name to
		/// LowerRight.
		/// </summary>
		public static string GetDisplayString(LocationOrigin2D value)
		{
			switch (value)
			{
				case LocationOrigin2D.Right:
					return CalriNo.LocalizedStrings.LocStr.GetLocStr(249); //"Right"
				case LocationOrigin2D.lo_BottomRight:
					return LocalizedStrings.LocStr.GetLocStr(3979); //"Lower Right"
				case LocationOrigin2D.lo_TopRight:
					return CalriNo.LocalizedStrings.LocStr.GetLocStr(4005); //"Upper Right"
				case LocationOrigin2D.Bottom:
					return CalriNo.LocalizedStrings.LocStr.GetLocStr(3976); //"Bottom"
				case LocationOrigin2D.Center:
					return CalriNo.LocalizedStrings.LocStr.GetLocStr(4006); //"Center"
				case LocationOrigin2D.Top:
					return CalriNo.LocalizedStrings.LocStr.GetLocStr(3977); //"Top"
                case LocationOrigin2D.Left:
                    return CalriNo.LocalizedStrings.LocStr.GetLocStr(4007); //"Left"
				case LocationOrigin2D.lo_BottomLeft:
					return CalriNo.LocalizedStrings.LocStr.GetLocStr(3978); //"Lower Left"
				case LocationOrigin2D.lo_TopLeft:
					return CalriNo.LocalizedStrings.LocStr.GetLocStr(4008); //"Upper Left"
			}
			return value.ToString();
		}
		
		// following three override to provide displayed drop-downs on properties with this converter
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}
		
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
		{
			return (destType == typeof(string));
		}
		
		// all these guys have to be overridden to provide localization of the enum like in this example
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
		{
			if (value == null)
				return base.ConvertTo(context, culture, value, destType);
			
			return GetDisplayString((LocationOrigin2D)value);
		}
		
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
		{
			return (srcType == typeof(string));
		}

		/// <summary>
		/// Unmatched text becomes LowerRight, not the first member that is checked.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value == null)
				return base.ConvertFrom(context, culture, value);
			
			// Nine exact comparisons. When two display strings are the same text, the first check
			// in this list decides the result.
			if ((string)value == GetDisplayString(LocationOrigin2D.Right))	return LocationOrigin2D.Right;
			if ((string)value == GetDisplayString(LocationOrigin2D.lo_BottomRight))	return LocationOrigin2D.lo_BottomRight;
			if ((string)value == GetDisplayString(LocationOrigin2D.lo_TopRight))	return LocationOrigin2D.lo_TopRight;
			if ((string)value == GetDisplayString(LocationOrigin2D.Bottom))	return LocationOrigin2D.Bottom;
			if ((string)value == GetDisplayString(LocationOrigin2D.Center))	return LocationOrigin2D.Center;
			if ((string)value == GetDisplayString(LocationOrigin2D.Top)) return LocationOrigin2D.Top;
			if ((string)value == GetDisplayString(LocationOrigin2D.Left)) return LocationOrigin2D.Left;
			if ((string)value == GetDisplayString(LocationOrigin2D.lo_BottomLeft)) return LocationOrigin2D.lo_BottomLeft;
			if ((string)value == GetDisplayString(LocationOrigin2D.lo_TopLeft))	return LocationOrigin2D.lo_TopLeft;

			// the value is what we display by default, that can happen e.g. when setting the property in Designer
			return LocationOrigin2D.lo_BottomRight;
		}
	}


	// non-public utility class
	internal sealed class UserOutputWordConverter : EnumConverter
	{
		// this constructor has to be public, otherwise it won't be called!
		public UserOutputWordConverter() : base(typeof(UserOutputWord))
		{}

		/// <summary>
		/// Builds the text for a bit mask: 0 gives the localized "None", otherwise the numbers of
		/// every member whose bits overlap the value, joined by ", ". With uo_Bit1 and uo_Bit3 set
		/// the result is "1, 3".
		/// </summary>
		public static string GetDisplayString(UserOutputWord value)
		{
			// The underlying value must fit in an int, or the conversion throws.
			int dataHolder = (int)System.Convert.ChangeType(value, typeof(int));

			if (dataHolder == 0)
				return LocStr.GetLocStr(1112); //"None";

			// handle multi-bit cases
			bool bFirstDone = false;
			Type myType = typeof(UserOutputWord);

			// This fallback survives only when no named member shares a bit with the value.
			string retVal = value.ToString();

			// Enum.GetNames returns names sorted by underlying value, so the numbers come out in
			// that order. A member covering several bits is listed as well if any of its bits is
			// set.
			foreach (string name in Enum.GetNames(myType))
			{
				UserOutputWord testVal = (UserOutputWord)Enum.Parse(myType, name);
				int testValInt = (int)System.Convert.ChangeType(testVal, typeof(int));
				// The test is for any overlap, not containment, so a partly set multi-bit member
				// still counts.
				if (((testValInt) & dataHolder) != 0)
				{
					if (bFirstDone == false)
					{
						bFirstDone = true;
						retVal = GetString(testVal);
					}
					else
					{
						// Every match after the first is appended with a comma separator.
						retVal = retVal + ", " + GetString(testVal);
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// Maps one member to its bit number. Any member not listed falls back to its enum name.
		/// </summary>
		private static string GetString(UserOutputWord value)
		{
			switch (value)
			{
				case UserOutputWord.uo_Bit1:
					return "1";
				case UserOutputWord.uo_Bit2:
					return "2";
				case UserOutputWord.uo_Bit3:
					return "3";
				case UserOutputWord.uo_Bit4:
					return "4";
				case UserOutputWord.uo_Bit5:
					return "5";
				case UserOutputWord.uo_Bit6:
					return "6";
				case UserOutputWord.uo_Bit7:
					return "7";
				case UserOutputWord.uo_Bit8:
					return "8";
				case UserOutputWord.uo_Bit9:
					return "9";
				case UserOutputWord.uo_Bit10:
					return "10";
				case UserOutputWord.uo_Bit11:
					return "11";
				case UserOutputWord.uo_Bit12:
					return "12";
				case UserOutputWord.uo_Bit13:
					return "13";
				case UserOutputWord.uo_Bit14:
					return "14";
				case UserOutputWord.uo_Bit15:
					return "15";
				case UserOutputWord.uo_Bit16:
					return "16";
				case UserOutputWord.uo_Bit17:
					return "17";
				case UserOutputWord.uo_Bit18:
					return "18";
				case UserOutputWord.uo_Bit19:
					return "19";
				case UserOutputWord.uo_Bit20:
					return "20";
			}
			return value.ToString();
			
		}



		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
		{
			return (destType == typeof(string));
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
		{
			if (value == null)
				return base.ConvertTo(context, culture, value, destType);

			return GetDisplayString((UserOutputWord)value);
		}

		/// <summary>
		/// Text cannot be turned back into a mask, so the grid shows the value read-only.
		/// </summary>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
		{ //Nonmutable
			return false;
		}
	}


	// non-public utility class
	internal sealed class UserInputWordConverter : EnumConverter
	{
		// this constructor has to be public, otherwise it won't be called!
		public UserInputWordConverter() : base(typeof(UserInputWord))
		{}

		/// <summary>
		/// Same scheme as the output word: 0 gives "None", otherwise the numbers of the set bits in
		/// name-value order, such as "2, 5".
		/// </summary>
		public static string GetDisplayString(UserInputWord value)
		{
			// The underlying value must fit in an int, or the conversion throws.
			int dataHolder = (int)System.Convert.ChangeType(value, typeof(int));

			if (dataHolder == 0)
				return LocStr.GetLocStr(1112); //"None"

			// handle multi-bit cases
			bool bFirstDone = false;
			Type myType = typeof(UserInputWord);

			// This fallback survives only when no named member shares a bit with the value.
			string retVal = value.ToString();

			foreach (string name in Enum.GetNames(myType))
			{
				UserInputWord testVal = (UserInputWord)Enum.Parse(myType, name);
				int testValInt = (int)System.Convert.ChangeType(testVal, typeof(int));
				// The test is for any overlap, so a multi-bit member is listed if any one of its
				// bits is set.
				if (((testValInt) & dataHolder) != 0)
				{
					if (bFirstDone == false)
					{
						bFirstDone = true;
						retVal = GetString(testVal);
					}
					else
					{
						retVal = retVal + ", " + GetString(testVal);
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// Maps one member to its bit number. Any member not listed falls back to its enum name.
		/// </summary>
		private static string GetString(UserInputWord value)
		{
			switch (value)
			{
				case UserInputWord.ui_Bit1:
					return "1";
				case UserInputWord.ui_Bit2:
					return "2";
				case UserInputWord.ui_Bit3:
					return "3";
				case UserInputWord.ui_Bit4:
					return "4";
				case UserInputWord.ui_Bit5:
					return "5";
				case UserInputWord.ui_Bit6:
					return "6";
				case UserInputWord.ui_Bit7:
					return "7";
				case UserInputWord.ui_Bit8:
					return "8";
				case UserInputWord.ui_Bit9:
					return "9";
				case UserInputWord.ui_Bit10:
					return "10";
				case UserInputWord.ui_Bit11:
					return "11";
				case UserInputWord.ui_Bit12:
					return "12";
				case UserInputWord.ui_Bit13:
					return "13";
				case UserInputWord.ui_Bit14:
					return "14";
				case UserInputWord.ui_Bit15:
					return "15";
				case UserInputWord.ui_Bit16:
					return "16";
				case UserInputWord.ui_Bit17:
					return "17";
				case UserInputWord.ui_Bit18:
					return "18";
				case UserInputWord.ui_Bit19:
					return "19";
				case UserInputWord.ui_Bit20:
					return "20";
			}
			return value.ToString();
			
		}



		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
		{
			return (destType == typeof(string));
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
		{
			if (value == null)
				return base.ConvertTo(context, culture, value, destType);
			return GetDisplayString((UserInputWord)value);
		}

		/// <summary>
		/// Text cannot be turned back into a mask, so the grid shows the value read-only.
		/// </summary>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
		{ //Nonmutable...
			return false;
		}
	}


	// non-public utility class
	internal sealed class ScanHeadProtocolConverter : EnumConverter
	{
		// this constructor has to be public, otherwise it won't be called!
		public ScanHeadProtocolConverter() : base(typeof(ScanHeadProtocol))
		{}

		/// <summary>
		/// Any protocol not listed shows its raw enum name, and ConvertFrom cannot read that name
		/// back.
		/// </summary>
		public static string GetDisplayString(ScanHeadProtocol value)
		{
		  switch (value) 
		  {
			  case ScanHeadProtocol.FasTrak_11EMAP:
				  return CalriNo.LocalizedStrings.LocStr.GetLocStr(3669); //"FasTrak 11EMAP",
			  case ScanHeadProtocol.SCANalog:
				  return CalriNo.LocalizedStrings.LocStr.GetLocStr(3670); //"SCANalog AP Facility",
			  case ScanHeadProtocol.SCANalog_2:
				  return CalriNo.LocalizedStrings.LocStr.GetLocStr(3842); //"SCANalog 2 AP Facility"
			  case ScanHeadProtocol.SCANalog_WithExtras:
				  return CalriNo.LocalizedStrings.LocStr.GetLocStr(4477); //"SCANalog With Extras"
			  default:
				  return value.ToString();
		  }
		}
		
		// following three override to provide displayed drop-downs on properties with this converter
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}
		
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
		{
			return (destType == typeof(string));
		}
		
		// all these guys have to be overridden to provide localization of the enum like in this example
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
		{
			if (value == null)
				return base.ConvertTo(context, culture, value, destType);
			
			return GetDisplayString((ScanHeadProtocol)value);
		}
		
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
		{
			return (srcType == typeof(string));
		}

		/// <summary>
		/// Unmatched text becomes FasTrak_11EMAP.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value == null)
				return base.ConvertFrom(context, culture, value);

			if ((string)value == GetDisplayString(ScanHeadProtocol.FasTrak_11EMAP)) return ScanHeadProtocol.FasTrak_11EMAP;
			if ((string)value == GetDisplayString(ScanHeadProtocol.SCANalog))       return ScanHeadProtocol.SCANalog;
			if ((string)value == GetDisplayString(ScanHeadProtocol.SCANalog_2))     return ScanHeadProtocol.SCANalog_2;
		    if ((string)value == GetDisplayString(ScanHeadProtocol.SCANalog_WithExtras)) return ScanHeadProtocol.SCANalog_WithExtras;
			
			return ScanHeadProtocol.FasTrak_11EMAP;	// the value is what we display by default, that can happen e.g. when setting the property in Designer
		}
	}

	// non-public utility class
	internal sealed class DeviceTimeConverter : DateTimeConverter
	{
		public DeviceTimeConverter() : base()
		{
		}

		/// <summary>
		/// The "t" format uses the current culture's short time pattern, so the date part is
		/// dropped and seconds are usually dropped too.
		/// </summary>
		public static string GetDisplayString(DateTime value)
		{
			return value.ToString("t");
		}

		// following three override to provide displayed drop-downs on properties with this converter
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
		{
			return (destType == typeof(string));
		}

		/// <summary>
		/// A non-null value that is not a DateTime throws InvalidCastException when it is cast.
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
		{
			if (value == null)
				return base.ConvertTo(context, culture, value, destType);

			return GetDisplayString((DateTime)value);
		}

		/// <summary>
		/// Because the text drops information, the time cannot be parsed back and stays read-only
		/// in the grid.
		/// </summary>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
		{
			return false;
		}
	}

	// non-public utility class
	internal sealed class DeviceDateConverter : DateTimeConverter
	{
		public DeviceDateConverter()
			: base()
		{
		}

		/// <summary>
		/// Uses the current culture's short date pattern, so the time of day is not shown.
		/// </summary>
		public static string GetDisplayString(DateTime value)
		{
			return value.ToShortDateString();
		}

		// following three override to provide displayed drop-downs on properties with this converter
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
		{
			return (destType == typeof(string));
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
		{
			if (value == null)
				return base.ConvertTo(context, culture, value, destType);

			return GetDisplayString((DateTime)value);
		}

		/// <summary>
		/// Because the text drops information, the date cannot be parsed back and stays read-only
		/// in the grid.
		/// </summary>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
		{
			return false;
		}
	}


	// non-public utility class
	internal sealed class JobLoadModeConverter : EnumConverter
	{
		// this constructor has to be public, otherwise it won't be called!
		public JobLoadModeConverter() : base(typeof(AutomationRecord.JobLoadMode))
		{}

		/// <summary>
		/// Members without a case show their enum name, and ConvertFrom maps that name to
		/// OnJobSelect.
		/// </summary>
		public static string GetDisplayString(AutomationRecord.JobLoadMode value)
		{
			switch(value) 
			{
				case(AutomationRecord.JobLoadMode.SingleJob):
					return CalriNo.LocalizedStrings.LocStr.GetLocStr(4081); //"Single Job",
				case(AutomationRecord.JobLoadMode.OnJobSelect):
					return CalriNo.LocalizedStrings.LocStr.GetLocStr(4079); //"On Job Select"
				case(AutomationRecord.JobLoadMode.CacheAll):
					return CalriNo.LocalizedStrings.LocStr.GetLocStr(2744); //"Cache All"
			}
			return value.ToString();
		}

		// following three override to provide displayed drop-downs on properties with this converter
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
		{
			return (destType == typeof(string));
		}

		// all these guys have to be overridden to provide localization of the enum like in this example
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
		{
			if (value == null)
				return base.ConvertTo(context, culture, value, destType);

			return GetDisplayString((AutomationRecord.JobLoadMode)value);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
		{
			return (srcType == typeof(string));
		}

		/// <summary>
		/// Unmatched text becomes OnJobSelect, not the first member that is checked.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value == null)
				return base.ConvertFrom(context, culture, value);

			// Matching is exact against the current language, so these strings must stay distinct
			// for each mode to be reachable.
			if ((string)value == GetDisplayString(AutomationRecord.JobLoadMode.SingleJob)) return AutomationRecord.JobLoadMode.SingleJob;
			if ((string)value == GetDisplayString(AutomationRecord.JobLoadMode.OnJobSelect)) return AutomationRecord.JobLoadMode.OnJobSelect;
			if ((string)value == GetDisplayString(AutomationRecord.JobLoadMode.CacheAll)) return AutomationRecord.JobLoadMode.CacheAll;

			// the value is what we display by default, that can happen e.g. when setting the property in Designer
			return AutomationRecord.JobLoadMode.OnJobSelect;
		}
	}

}
