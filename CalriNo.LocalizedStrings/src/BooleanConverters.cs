using System;
using System.ComponentModel;
using System.Globalization;

namespace CalriNo.LocalizedStrings
{
	/// <summary>
	/// Shows a bool in a property grid as the text of one id for true and another for false, and
	/// reads those texts back. The label ids are not in the tree; they are numbered past the ids
	/// the code uses, like the string-id enums' (StringIds.cs).
	/// </summary>
	public abstract class BooleanLabelConverter : BooleanConverter
	{
		private readonly int trueId;
		private readonly int falseId;

		protected BooleanLabelConverter(int trueId, int falseId)
		{
			this.trueId = trueId;
			this.falseId = falseId;
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value is bool)
				return LocStr.GetLocStr((bool)value ? this.trueId : this.falseId);
			return base.ConvertTo(context, culture, value, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string text = value as string;
			if (text != null)
			{
				if (text == LocStr.GetLocStr(this.trueId))
					return true;
				if (text == LocStr.GetLocStr(this.falseId))
					return false;
			}
			return base.ConvertFrom(context, culture, value);
		}
	}

	/// <summary>Yes for true, No for false.</summary>
	public class BooleanYesNoConverter : BooleanLabelConverter
	{
		public BooleanYesNoConverter() : base(4617, 4618) { }
	}

	/// <summary>No for true, Yes for false (LaserConfig's "fixed" settings).</summary>
	public class BooleanYesNoInvertedConverter : BooleanLabelConverter
	{
		public BooleanYesNoInvertedConverter() : base(4618, 4617) { }
	}

	/// <summary>Active high for true, active low for false.</summary>
	public class BooleanLogicPolarityConverter : BooleanLabelConverter
	{
		public BooleanLogicPolarityConverter() : base(4619, 4620) { }
	}

	public class BooleanOnOffConverter : BooleanLabelConverter
	{
		public BooleanOnOffConverter() : base(4621, 4622) { }
	}

	public class BooleanAvailableNotAvailableConverter : BooleanLabelConverter
	{
		public BooleanAvailableNotAvailableConverter() : base(4623, 4624) { }
	}

	/// <summary>SpiralMarkFromCenter: from the centre outwards for true, inwards for false.</summary>
	public class BooleanSpiralDirectionConverter : BooleanLabelConverter
	{
		public BooleanSpiralDirectionConverter() : base(4625, 4626) { }
	}

	/// <summary>ApplicationBlocked: blocked for true, allowed for false.</summary>
	public class BooleanBlockedAllowedConverter : BooleanLabelConverter
	{
		public BooleanBlockedAllowedConverter() : base(4627, 4628) { }
	}

	/// <summary>EnableBeginReset: the MOTF tracking mode of a whole object, on or off.</summary>
	public class BooleanMOTFObjectTrackModeConverter : BooleanLabelConverter
	{
		public BooleanMOTFObjectTrackModeConverter() : base(4629, 4630) { }
	}

	/// <summary>MOTFCharReset: the MOTF tracking mode per character, on or off.</summary>
	public class BooleanMOTFCharacterTrackModeConverter : BooleanLabelConverter
	{
		public BooleanMOTFCharacterTrackModeConverter() : base(4631, 4632) { }
	}

	/// <summary>UseScriptFile: a script file for true, none for false.</summary>
	public class BooleanUseScriptConverter : BooleanLabelConverter
	{
		public BooleanUseScriptConverter() : base(4633, 4634) { }
	}

	/// <summary>NewLogAtBoot: a new log at each start for true, one log kept for false.</summary>
	public class BooleanNewLogAtBootConverter : BooleanLabelConverter
	{
		public BooleanNewLogAtBootConverter() : base(4635, 4636) { }
	}

	/// <summary>AdvancedPropertyView: show for true, hide for false.</summary>
	public class BooleanHideShowConverter : BooleanLabelConverter
	{
		public BooleanHideShowConverter() : base(4638, 4637) { }
	}
}
