/*
 * Shows MotionControllerType values by controller name rather than localized text. The three
 * built-in controllers take ModelName from their classes, and the custom option takes the name
 * currently configured on LECLibrary.Instance. ConvertFrom compares input with those same names in
 * a fixed order and returns mct_IMSMDrivePlus when none match.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using CalriNo;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
	#region MotionControllerTypeConverter

	/// <summary>
	/// Standard value TypeConverter for MotionControllerType
	/// </summary>
	internal sealed class MotionControllerTypeConverter : System.ComponentModel.EnumConverter
	{
		/// <summary>
		/// The enum type handed to EnumConverter is the source of the drop-down's standard values.
		/// </summary>
		public MotionControllerTypeConverter() : base(typeof(MotionControllerType))
		{
		}

		/// <summary>
		/// Convert an enum value to string
		/// </summary>
		public static string GetDisplayString(MotionControllerType value)
		{
			switch(value)
			{
				case MotionControllerType.mct_IMSMDrivePlus: return IMSMDrive.ModelName;
				case MotionControllerType.mct_LECDrive: return LECDrive.ModelName;
				case MotionControllerType.mct_MAXnet: return MAXnet.ModelName;
				// This name is read from the library instance on each call, so the label follows
				// whatever custom name is set at that moment, and ConvertFrom compares against the
				// same current value.
				case MotionControllerType.mct_CustomMotion: return LECLibrary.Instance.CustomMotionControllerName;
				default: return value.ToString();
			}
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)	{return true;}
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)	{return true;}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
		{
			return destType == typeof(String);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
		{
			// Null goes to the base converter. Other values are unboxed as MotionControllerType
			// and named, regardless of destType.
			if(value == null) return base.ConvertTo(context, culture, value, destType);

			// string conversion
			return GetDisplayString((MotionControllerType)value);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
		{
			return srcType == typeof(String);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			// The cast below assumes string input, as CanConvertFrom admits. The custom name is
			// checked last, so a custom name equal to a built-in model name resolves to that
			// built-in controller.
			if(value == null) return base.ConvertFrom(context, culture, value);

			// Convert from string
			if((string)value == GetDisplayString(MotionControllerType.mct_IMSMDrivePlus)) {return MotionControllerType.mct_IMSMDrivePlus;}
			if((string)value == GetDisplayString(MotionControllerType.mct_LECDrive)) {return MotionControllerType.mct_LECDrive;}
			if((string)value == GetDisplayString(MotionControllerType.mct_MAXnet)) {return MotionControllerType.mct_MAXnet;}
			if((string)value == GetDisplayString(MotionControllerType.mct_CustomMotion)) {return MotionControllerType.mct_CustomMotion;}
			// Text matching no name selects mct_IMSMDrivePlus, the first member checked.
			return MotionControllerType.mct_IMSMDrivePlus;
		}
	}

	#endregion
}
