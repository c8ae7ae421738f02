using System;
using System.ComponentModel;
using CalriNo.LECDefinitions;


namespace CalriNo.MarkerLib.NET
{
	// Standard value converters for enums whose labels are not given anywhere in the code: the
	// base EnumConverter shows and reads back the enum member names, and the grid offers only
	// the listed values.

	#region DigitalRasterModeSignalConverter

	/// <summary>
	/// Standard value TypeConverter for DigitalRasterModeSignal
	/// </summary>
	internal sealed class DigitalRasterModeSignalConverter : System.ComponentModel.EnumConverter
	{
		/// <summary>
		/// The enum type given to the base decides which names the grid shows and parses back, so
		/// renaming a DigitalRasterModeSignal member changes the displayed text.
		/// </summary>
		public DigitalRasterModeSignalConverter() : base(typeof(DigitalRasterModeSignal))
		{
		}

		/// <summary>
		/// Returning true makes the property grid show a drop-down of the enum's values instead of
		/// a plain text field.
		/// </summary>
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)	{return true;}
		/// <summary>
		/// Returning true limits the property to the listed values, so the drop-down cannot be
		/// typed into with free text.
		/// </summary>
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)	{return true;}
	}

	#endregion

	#region Analog2RasterModeSignalConverter

	/// <summary>
	/// Standard value TypeConverter for AnalogOutputMode
	/// </summary>
	internal sealed class Analog2RasterModeSignalConverter : System.ComponentModel.EnumConverter
	{
		/// <summary>
		/// The values listed are those of AnalogOutputMode, the type passed here, whatever the
		/// class name suggests.
		/// </summary>
		public Analog2RasterModeSignalConverter() : base(typeof(AnalogOutputMode))
		{
		}

		/// <summary>
		/// Drop-down of AnalogOutputMode values, as for the converter above.
		/// </summary>
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)	{return true;}
		/// <summary>
		/// Only the listed AnalogOutputMode values are accepted.
		/// </summary>
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)	{return true;}
	}

	#endregion

	#region LogicModeConverter

	/// <summary>
	/// Standard value TypeConverter for LogicMode
	/// </summary>
	internal sealed class LogicModeConverter : System.ComponentModel.EnumConverter
	{
		/// <summary>
		/// Lists LogicMode members by name; every member of the enum appears in the drop-down.
		/// </summary>
		public LogicModeConverter() : base(typeof(LogicMode))
		{
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)	{return true;}
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)	{return true;}
	}

	#endregion

	#region PathElementConverter

	/// <summary>
	/// Standard value TypeConverter for PathElement
	/// </summary>
	internal sealed class PathElementConverter : System.ComponentModel.EnumConverter
	{
		/// <summary>
		/// Lists PathElement members; adding a member to the enum adds an entry here with no change
		/// to this class.
		/// </summary>
		public PathElementConverter() : base(typeof(PathElement))
		{
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)	{return true;}
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)	{return true;}
	}

	#endregion

	#region EVRARIAPathElementConverter

	/// <summary>
	/// Standard value TypeConverter for EVRARIAPathElement
	/// </summary>
	internal sealed class EVRARIAPathElementConverter : System.ComponentModel.EnumConverter
	{
		/// <summary>
		/// Lists EVRARIAPathElement members by name.
		/// </summary>
		public EVRARIAPathElementConverter() : base(typeof(EVRARIAPathElement))
		{
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)	{return true;}
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)	{return true;}
	}

	#endregion

	#region ArrayMarkingStartPositionConverter

	/// <summary>
	/// Standard value TypeConverter for ArrayMarkingStartPosition
	/// </summary>
	internal sealed class ArrayMarkingStartPositionConverter : System.ComponentModel.EnumConverter
	{
		/// <summary>
		/// Lists ArrayMarkingStartPosition members by name.
		/// </summary>
		public ArrayMarkingStartPositionConverter() : base(typeof(ArrayMarkingStartPosition))
		{
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)	{return true;}
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)	{return true;}
	}

	#endregion

	#region FillPathConverter

	/// <summary>
	/// Standard value TypeConverter for FillPath
	/// </summary>
	internal sealed class FillPathConverter : System.ComponentModel.EnumConverter
	{
		/// <summary>
		/// FillPath and FillPathNoArray are separate enums, so each needs its own converter to
		/// offer only its own members.
		/// </summary>
		public FillPathConverter() : base(typeof(FillPath))
		{
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)	{return true;}
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)	{return true;}
	}

	#endregion

	#region FillPathNoArrayConverter

	/// <summary>
	/// Standard value TypeConverter for FillPathNoArray
	/// </summary>
	internal sealed class FillPathNoArrayConverter : System.ComponentModel.EnumConverter
	{
		/// <summary>
		/// Offers only FillPathNoArray members, not those of FillPath.
		/// </summary>
		public FillPathNoArrayConverter() : base(typeof(FillPathNoArray))
		{
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)	{return true;}
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)	{return true;}
	}

	#endregion

	#region ContourModeConverter

	/// <summary>
	/// Standard value TypeConverter for ContourMode
	/// </summary>
	internal sealed class ContourModeConverter : System.ComponentModel.EnumConverter
	{
		/// <summary>
		/// Lists ContourMode members by name.
		/// </summary>
		public ContourModeConverter() : base(typeof(ContourMode))
		{
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)	{return true;}
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)	{return true;}
	}

	#endregion

	#region BarcodeFillModeConverter

	/// <summary>
	/// Standard value TypeConverter for BarcodeFillMode
	/// </summary>
	internal sealed class BarcodeFillModeConverter : System.ComponentModel.EnumConverter
	{
		/// <summary>
		/// Lists BarcodeFillMode members by name.
		/// </summary>
		public BarcodeFillModeConverter() : base(typeof(BarcodeFillMode))
		{
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)	{return true;}
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)	{return true;}
	}

	#endregion

	#region TextFillModeConverter

	/// <summary>
	/// Standard value TypeConverter for TextFillMode
	/// </summary>
	internal sealed class TextFillModeConverter : System.ComponentModel.EnumConverter
	{
		/// <summary>
		/// Lists TextFillMode members by name.
		/// </summary>
		public TextFillModeConverter() : base(typeof(TextFillMode))
		{
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)	{return true;}
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)	{return true;}
	}

	#endregion

	#region PolylineFillModeConverter

	/// <summary>
	/// Standard value TypeConverter for PolylineFillMode
	/// </summary>
	internal sealed class PolylineFillModeConverter : System.ComponentModel.EnumConverter
	{
		/// <summary>
		/// Lists PolylineFillMode members by name.
		/// </summary>
		public PolylineFillModeConverter() : base(typeof(PolylineFillMode))
		{
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)	{return true;}
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)	{return true;}
	}

	#endregion

	#region SublinePathConverter

	/// <summary>
	/// Standard value TypeConverter for SublinePath
	/// </summary>
	internal sealed class SublinePathConverter : System.ComponentModel.EnumConverter
	{
		/// <summary>
		/// Lists SublinePath members by name.
		/// </summary>
		public SublinePathConverter() : base(typeof(SublinePath))
		{
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)	{return true;}
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)	{return true;}
	}

	#endregion

	#region RasterModeConverter

	/// <summary>
	/// Standard value TypeConverter for RasterMode
	/// </summary>
	internal sealed class RasterModeConverter : System.ComponentModel.EnumConverter
	{
		/// <summary>
		/// Lists RasterMode members by name.
		/// </summary>
		public RasterModeConverter() : base(typeof(RasterMode))
		{
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)	{return true;}
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)	{return true;}
	}

	#endregion

	#region BitmapPixelModeConverter

	/// <summary>
	/// Standard value TypeConverter for BitmapPixelMode
	/// </summary>
	internal sealed class BitmapPixelModeConverter : System.ComponentModel.EnumConverter
	{
		/// <summary>
		/// Lists BitmapPixelMode members by name.
		/// </summary>
		public BitmapPixelModeConverter() : base(typeof(BitmapPixelMode))
		{
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)	{return true;}
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)	{return true;}
	}

	#endregion

	#region BitmapPixelDepthConverter

	/// <summary>
	/// Standard value TypeConverter for BitmapPixelDepth
	/// </summary>
	internal sealed class BitmapPixelDepthConverter : System.ComponentModel.EnumConverter
	{
		/// <summary>
		/// Lists BitmapPixelDepth members; the names shown are the member names, not the numeric
		/// depths.
		/// </summary>
		public BitmapPixelDepthConverter() : base(typeof(BitmapPixelDepth))
		{
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)	{return true;}
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)	{return true;}
	}

	#endregion

	#region CurveOptimizeConverter

	/// <summary>
	/// Standard value TypeConverter for CurveOptimize
	/// </summary>
	internal sealed class CurveOptimizeConverter : System.ComponentModel.EnumConverter
	{
		/// <summary>
		/// Lists CurveOptimize members by name.
		/// </summary>
		public CurveOptimizeConverter() : base(typeof(CurveOptimize))
		{
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)	{return true;}
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)	{return true;}
	}

	#endregion

	#region DeviceConfigurationModeConverter

	/// <summary>
	/// Standard value TypeConverter for DeviceConfigurationMode
	/// </summary>
	internal sealed class DeviceConfigurationModeConverter : System.ComponentModel.EnumConverter
	{
		/// <summary>
		/// Lists DeviceConfigurationMode members by name.
		/// </summary>
		public DeviceConfigurationModeConverter() : base(typeof(DeviceConfigurationMode))
		{
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)	{return true;}
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)	{return true;}
	}

	#endregion

	#region SC1PortActionConverter

	/// <summary>
	/// Standard value TypeConverter for SC1PortAction
	/// </summary>
	internal sealed class SC1PortActionConverter : System.ComponentModel.EnumConverter
	{
		/// <summary>
		/// Lists SC1PortAction members by name.
		/// </summary>
		public SC1PortActionConverter() : base(typeof(SC1PortAction))
		{
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)	{return true;}
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)	{return true;}
	}

	#endregion

	#region RuntimeUpdateModeConverter

	/// <summary>
	/// Standard value TypeConverter for RuntimeUpdateMode
	/// </summary>
	internal sealed class RuntimeUpdateModeConverter : System.ComponentModel.EnumConverter
	{
		/// <summary>
		/// Lists RuntimeUpdateMode members by name.
		/// </summary>
		public RuntimeUpdateModeConverter() : base(typeof(RuntimeUpdateMode))
		{
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)	{return true;}
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)	{return true;}
	}

	#endregion

	#region EVRARIAMarkOptimizeConverter

	/// <summary>
	/// Standard value TypeConverter for EVRARIAMarkOptimize
	/// </summary>
	internal sealed class EVRARIAMarkOptimizeConverter : System.ComponentModel.EnumConverter
	{
		/// <summary>
		/// Lists EVRARIAMarkOptimize members by name.
		/// </summary>
		public EVRARIAMarkOptimizeConverter() : base(typeof(EVRARIAMarkOptimize))
		{
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)	{return true;}
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)	{return true;}
	}

	#endregion

	#region VectorProjectionModeConverter

	/// <summary>
	/// Standard value TypeConverter for VectorProjectionMode
	/// </summary>
	internal sealed class VectorProjectionModeConverter : System.ComponentModel.EnumConverter
	{
		/// <summary>
		/// Lists VectorProjectionMode members by name.
		/// </summary>
		public VectorProjectionModeConverter() : base(typeof(VectorProjectionMode))
		{
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)	{return true;}
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)	{return true;}
	}

	#endregion
}
