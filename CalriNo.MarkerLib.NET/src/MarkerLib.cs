/*
 * Supports the property grid for marker objects. A set of TypeConverters turns offset, size, field
 * size, model size, scale and skew values into comma-separated text, and most of them can also
 * parse that text back. Length-like values pass through UnitsConverter in both directions, while
 * scale and skew numbers are shown and parsed as plain numbers. ShiftCode writes its seven values
 * into a named-property byte stream and reads them back one record at a time through its setters.
 * Its time, enabled and text setters flag the owning LECBase for re-creation.
 */
namespace CalriNo.MarkerLib.NET
{
    using System;
    using System.Collections;
	using System.Text;
	using System.Drawing;
	using System.Data;
	using System.Windows.Forms;
	using System.Reflection;
	using System.Drawing.Design;
	using System.ComponentModel;
	using System.Drawing.Imaging;
	using System.Resources;
	using System.ComponentModel.Design;
	using WW.Cad.Model;
	using WW.Cad.Base;
	using CalriNo.LocalizedStrings;
	using CalriNo.LECCommonLib;
	using CalriNo.LECDefinitions;
	using CalriNo.Reporting;
	using WW.Cad.Drawing.GDI;

/// <summary>
/// Lets the property grid show an ObjOffset as one line of three unit-converted numbers and expand
/// it into X, Y and Z rows.
/// </summary>
sealed internal class ObjOffsetConverter : ExpandableObjectConverter 
{
    /// <summary>
    /// Returning true makes the grid rebuild the whole ObjOffset through CreateInstance whenever
    /// one of its child rows is edited.
    /// </summary>
    public override bool GetCreateInstanceSupported(ITypeDescriptorContext context) {
        return true;
    }

    /// <summary>
    /// The dictionary must hold boxed doubles under "X", "Y" and "Z"; a missing key unboxes null
    /// and throws.
    /// </summary>
    public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues) {
        return new ObjOffset((double)propertyValues["X"], (double)propertyValues["Y"], (double)propertyValues["Z"]);
    }

    public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType) {
        // Anything that is not an ObjOffset, including null, shows as empty text; destType is not
        // consulted.
        if (!(value is ObjOffset))
            return String.Empty;
        // Each axis goes through UnitsConverter.ConvertTo, and the results are joined by a comma
        // and space in X, Y, Z order.
        return UnitsConverter.ConvertTo((value as ObjOffset).X) + ", " + UnitsConverter.ConvertTo((value as ObjOffset).Y) + ", " + UnitsConverter.ConvertTo((value as ObjOffset).Z);
    }

    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) 
	{
        // Only string input is handled here; other source types fall through to the base
        // converter.
        if (sourceType == typeof(string)) 
            return true;
        return base.CanConvertFrom(context, sourceType);
    }

    public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
    {
        string rawValue;

        if (value is string)
        {
            try
            {
                rawValue = value as string;
                // Splitting happens before parsing, so a part cannot hold a comma of its own;
                // double.Parse accepts the spaces left around each part.
                string[] splitString = rawValue.Split(',');
                double x = 0, y = 0, z = 0;
                // A single number applies to all three axes: "2" gives x = y = z = 2 before unit
                // conversion.
                if (splitString.Length == 1)
                {
                    x = double.Parse(splitString[0]);
                    y = x;
                    z = x;
                }
                else if (splitString.Length == 3)
                {
                    // "1, 2, 3" splits into "1", " 2" and " 3", which parse as 1, 2 and 3.
                    x = double.Parse(splitString[0]);
                    y = double.Parse(splitString[1]);
                    z = double.Parse(splitString[2]);
                }
                else
                {
                    // Two parts, or four or more, are rejected here; "1,2" ends up in this branch.
                    throw new FormatException();
                }
                // Each parsed number passes through UnitsConverter.ConvertFrom and is cast back to
                // double, mirroring the ConvertTo call used for display.
                return new ObjOffset((double)UnitsConverter.ConvertFrom(x, typeof(double)), (double)UnitsConverter.ConvertFrom(y, typeof(double)), (double)UnitsConverter.ConvertFrom(z, typeof(double)));
            }

            catch (Exception)
            {
                // Every parse failure becomes one ArgumentException that quotes the input text.
                // This includes an empty string, which splits to a single "" that double.Parse
                // cannot read, as well as the FormatException above.
                throw new ArgumentException("Can not convert '" + (string)value + "' to type ObjOffset");
            }
        }
        return base.ConvertFrom(context, culture, value);
    }
}

/// <summary>
/// Summary description for ObjSizeConverter.
/// </summary>
public sealed class ObjSizeConverter : ExpandableObjectConverter {

	/// <summary>
	/// Returning true lets the grid rebuild the ObjSize from its Width and Height rows via
	/// CreateInstance.
	/// </summary>
	public override bool GetCreateInstanceSupported(ITypeDescriptorContext context) {
		return true;
	}

    public override object CreateInstance(ITypeDescriptorContext context,IDictionary propertyValues) 
	{
        // The "Width" and "Height" entries must be boxed doubles.
        return new ObjSize((double)propertyValues["Width"],(double)propertyValues["Height"]);
    }

	public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) 
	{
		if ( !(value is ObjSize))
			return string.Empty;
		// Shows Width then Height, each passed through UnitsConverter.ConvertTo and joined by a
		// comma and space.
		return UnitsConverter.ConvertTo((value as ObjSize).Width) + ", " + UnitsConverter.ConvertTo((value as ObjSize).Height);
	}

	public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) 
	{
		if (sourceType == typeof(string)) 
            return true;
		return base.CanConvertFrom(context, sourceType);
	}

    public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
    {
        if (value is string)
        {
            try
            {
                string v = value as string;
                string[] splitString = v.Split(',');
                double width = 0, height = 0;
                // A single number gives equal sides: "5" gives width = height = 5 before unit
                // conversion.
                if (splitString.Length == 1)
                {
                    width = double.Parse(splitString[0]);
                    height = width;
                }
                else
                {
                    // With two or more parts only the first two are read, so "4, 3, 9" gives width
                    // 4 and height 3.
                    width = double.Parse(splitString[0]);
                    height = double.Parse(splitString[1]);
                }

                // As with offsets, both numbers go through UnitsConverter.ConvertFrom before the
                // ObjSize is built.
                return new ObjSize((double)UnitsConverter.ConvertFrom(width, typeof(double)), (double)UnitsConverter.ConvertFrom(height, typeof(double)));
            }

            catch
            {
                // Any parse failure, including empty text, becomes an ArgumentException that names
                // the input.
                throw new ArgumentException("The following value cannot be converted to Size:  " + (string)value);
            }
        }


        return base.ConvertFrom(context, culture, value);
    }
}
	/// <summary>
	/// Display-only converter for FieldSize. It derives from plain TypeConverter, so the grid shows
	/// no child rows, and CanConvertFrom returns false, so the text cannot be typed back.
	/// </summary>
	public sealed class FieldSizeConverter : 

        TypeConverter
    {
    public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
        {
            // Builds a FieldSize from four bounds read as boxed doubles under XMin, XMax, YMin and
            // YMax.
            return new FieldSize((double)propertyValues["XMin"], 
                                 (double)propertyValues["XMax"],
                                 (double)propertyValues["YMin"], 
                                 (double)propertyValues["YMax"]);
        }

        public override object ConvertTo(ITypeDescriptorContext context,
                                        System.Globalization.CultureInfo culture,
                                        object value,
                                        Type destinationType)
        {
            if (!(value is FieldSize))
                return string.Empty;
            // Shows width and height, each passed through UnitsConverter.ConvertTo and joined by "
            // x ".
            return UnitsConverter.ConvertTo((value as FieldSize).Width) + "  x " +
                   UnitsConverter.ConvertTo((value as FieldSize).Height);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return false;
        }
    }

/// <summary>
/// Summary description for ModelSizeConverter.
/// </summary>
public sealed class ModelSizeConverter : ExpandableObjectConverter {

	/// <summary>
	/// Together with CanConvertFrom returning false, this stops the grid from rebuilding a
	/// ModelSize via CreateInstance or parsing one from text.
	/// </summary>
	public override bool GetCreateInstanceSupported(ITypeDescriptorContext context) {
		return false;
	}

	public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) 
	{
		if ( !(value is ModelSize))
			return string.Empty;
		// Shows the three axes in X, Y, Z order, each passed through UnitsConverter.ConvertTo.
		return UnitsConverter.ConvertTo((value as ModelSize).X) + ", " + UnitsConverter.ConvertTo((value as ModelSize).Y) + ", " + UnitsConverter.ConvertTo((value as ModelSize).Z);
	}

	public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) 
	{
		return false;
	}
}

/// <summary>
/// Summary description for ObjScaleConverter.
/// </summary>
public sealed class ObjScaleConverter : ExpandableObjectConverter {

	/// <summary>
	/// Returning true lets the grid rebuild an ObjScale from its X and Y rows.
	/// </summary>
	public override bool GetCreateInstanceSupported(ITypeDescriptorContext context) {
		return true;
	}

    public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
    {
        return new ObjScale((double) propertyValues["X"], (double) propertyValues["Y"]);
    }

	public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) 
	{
		if ( !(value is ObjScale))
			return string.Empty;
		// Unlike the offset and size converters, scale numbers skip UnitsConverter;
		// Convert.ToString formats each one using the current culture.
		return Convert.ToString((value as ObjScale).X) + ", " + Convert.ToString((value as ObjScale).Y);
	}

	public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) 
	{
		if (sourceType == typeof(string)) 
            return true;
		return base.CanConvertFrom(context, sourceType);
	}

    public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
    {
        if (value is string)
        {
            try
            {
                string v = value as string;
                string[] splitString = v.Split(',');
                double x = 0, y = 0;
                // A single number sets both axes: "2" gives x = y = 2.
                if (splitString.Length == 1)
                {
                    x = double.Parse(splitString[0]);
                    y = x;
                }
                else
                {
                    // Only the first two parts are read; any further parts are not looked at.
                    x = double.Parse(splitString[0]);
                    y = double.Parse(splitString[1]);
                }

                // The parsed values are stored as given with no unit conversion, so "0.5, 2"
                // yields ObjScale(0.5, 2).
                return new ObjScale(x, y);
            }

            catch
            {
                throw new ArgumentException("The following value cannot be converted to ApplyScale:  " + (string)value);
            }
        }


        return base.ConvertFrom(context, culture, value);
    }
}
/// <summary>
/// Summary description for ApplySkewConverter.
/// </summary>
sealed internal class ApplySkewConverter : ExpandableObjectConverter 
{

	/// <summary>
	/// Returning true lets the grid rebuild an ApplySkew from its X and Y rows.
	/// </summary>
	public override bool GetCreateInstanceSupported(ITypeDescriptorContext context) {
		return true;
	}

    public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
    {
        return new ApplySkew((double)propertyValues["X"], (double)propertyValues["Y"]);
    }

	public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destType) 
	{
		if (!(value is ApplySkew))
			return string.Empty;
		// Skew values are shown as plain numbers without UnitsConverter, formatted using the
		// current culture.
		return Convert.ToString((value as ApplySkew).X) + ", " + Convert.ToString((value as ApplySkew).Y);
	}

	public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) 
	{
		if (sourceType == typeof(string)) 
            return true;
		return base.CanConvertFrom(context, sourceType);
	}

    public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
    {
        if (value is string)
        {
            try
            {
                string v = value as string;
                string[] splitString = v.Split(',');
                double x = 0, y = 0;
                // A single number sets both axes: "10" gives x = y = 10.
                if (splitString.Length == 1)
                {
                    x = double.Parse(splitString[0]);
                    y = x;
                }
                else
                {
                    x = double.Parse(splitString[0]);
                    y = double.Parse(splitString[1]);
                }

                // The values are stored as parsed with no unit conversion; only the first two
                // parts were read.
                return new ApplySkew(x, y);
            }

            catch (Exception)
            {
                // Any parse failure becomes an ArgumentException that quotes the input.
                throw new ArgumentException("Can not convert '" + (string)value + "' to type ApplySkew");
            }
        }
        return base.ConvertFrom(context, culture, value);
    }
}

/// <summary>	
/// Shift Code
/// </summary>
[TypeConverter(typeof(ShiftCodeConverter))]public sealed class ShiftCode : GlobalizedObject 
{
	/// <summary>
	/// Descriptors for this instance, captured once in the constructor. ManageBrowsableProps edits
	/// their browsable flags by reference so the grid can hide rows.
	/// </summary>
	private PropertyDescriptorCollection instanceProperties;
	
	/// <summary>
	/// The default name comes from the localized string table.
	/// </summary>
	private string name = LocStr.GetLocStr(1633);
	private bool shiftEnabled = false;
	private int startHour = 0;
	private int startMin = 0;
	private int stopHour = 0;
	private int stopMin = 0;
	private string stringValue = "?";

	/// <summary>
	/// Owner whose InvalidFlags are raised by the Enabled, time and StringValue setters; it must be
	/// non-null before those setters run.
	/// </summary>
	private LECBase parentObject;

	public ShiftCode(LECBase parentObject)
	{
		instanceProperties = TypeDescriptor.GetProperties(this);
		this.parentObject = parentObject;
	}

	/// <summary>
	/// String representation of the object
	/// </summary>
	public override string ToString() {
		return this.Name;
	}
	
	[ReadOnly(false), DisplayName("219"), GlobalizedCategory("CAT4,1633"), Description("219"), Browsable(true)]
	public string Name 
	{
		get {return this.name;}
		set 
		{
			// Longer names are cut to their first 255 characters, and a null value throws at
			// Length. Unlike the other setters, this one leaves the parent's flags untouched.
			if (value.Length > 255)
				value = value.Remove(255);
			this.name = value;
		}
	}

	[ReadOnly(false), DisplayName("1672"), GlobalizedCategory("CAT4,1633"), Description("1672"), Browsable(true), DefaultValue(false), TypeConverter(typeof(BooleanYesNoConverter))]
	public bool Enabled 
	{
		get {return this.shiftEnabled;}
		set 
		{
			this.shiftEnabled = value;
            // Any assignment marks the parent for re-creation, even when the value is unchanged.
            ParentObject.InvalidFlags |= ObjInvalidFlags.Recreate;
		}
	}
	//START HOUR
	[ReadOnly(false),DisplayName("3255"), GlobalizedCategory("CAT4,1633"), Description("3255"), Browsable(true), DefaultValue(0)]
	public int StartHour
	{
		get
		{
			return this.startHour;
		}
		set
		{
			// Hours outside 0 to 23 are dropped silently: setting 24 keeps the old value and
			// raises no flag.
			if ( (value < 0) || (value > 23) ) return;
			this.startHour = value;
			ParentObject.InvalidFlags |= ObjInvalidFlags.Recreate;
		}
	}
	//START MINUTE
	[ReadOnly(false),DisplayName("3256"), GlobalizedCategory("CAT4,1633"), Description("3256"), Browsable(true), DefaultValue(0)]
	public int StartMin
	{
		get
		{
			return this.startMin;
		}
		set
		{
			// Minutes outside 0 to 59 are dropped the same way; 60 leaves the old value.
			if ( (value < 0) || (value > 59) ) return;
			this.startMin = value;
			ParentObject.InvalidFlags |= ObjInvalidFlags.Recreate;
		}
	}
		//STOP HOUR
	[ReadOnly(false),DisplayName("3257"), GlobalizedCategory("CAT4,1633"), Description("3257"), Browsable(true), DefaultValue(0)]	
	public int StopHour
	{
		get
		{
			return this.stopHour;
		}
		set
		{
			// There is no check that stop follows start, so a span such as 22:00 to 06:00 is
			// accepted.
			if ( (value < 0) || (value > 23) ) return;
			this.stopHour = value;
			ParentObject.InvalidFlags |= ObjInvalidFlags.Recreate;
		}
	}
	//STOP MINUTE
	[ReadOnly(false),DisplayName("3258"), GlobalizedCategory("CAT4,1633"), Description("3258"), Browsable(true), DefaultValue(0)]	
	public int StopMin
	{
		get
		{
			return this.stopMin;
		}
		set
		{
			// Minutes outside 0 to 59 are ignored and leave the parent's flags alone.
			if ( (value < 0) || (value > 59) ) return;
			this.stopMin = value;
			ParentObject.InvalidFlags |= ObjInvalidFlags.Recreate;
		}
	}

	//STRING VALUE
	[ReadOnly(false),DisplayName("692"), GlobalizedCategory("CAT4,1633"), Description("692"), Browsable(true), DefaultValue("?")]
	public string StringValue
	{
		get
		{
			return this.stringValue;
		}
		set
		{
			// Text is capped at 255 characters; every accepted value raises the parent's Recreate
			// flag.
			if (value.Length > 255)
				value = value.Remove(255);
			this.stringValue = value;
			ParentObject.InvalidFlags |= ObjInvalidFlags.Recreate;
		}
	}

	[Browsable(false)]
	internal LECBase ParentObject 
    {
		get {return parentObject;}
		set {parentObject = value;}
	}

	/// <summary>
	/// Returns 7, one for each property that PropertiesToBytes writes; keep the two in step when a
	/// property is added.
	/// </summary>
	public static int NumProperties()
	{	
		int propCount = 0;
		propCount++;//Name
		propCount++;//Enabled
		propCount++;//StartHour
		propCount++;//StartMin
		propCount++;//StopHour
		propCount++;//StopMin
		propCount++;//StringValue

		return propCount;
	}


	/// <summary>
	/// Fills one field of shift from a single property record: the record's name selects the field,
	/// and dataOffset and size locate its bytes. Values go through the public setters, so
	/// out-of-range times are dropped and text is capped at 255 characters. Unknown names leave
	/// shift unchanged, and 0 is returned in every case.
	/// </summary>
	internal static LECResponse PropertyFromBytes(ref ShiftCode shift, ref byte[] byteArray, ref LECPropertyHeader propRecord) 
	{
		// The stream key is "ShiftName", not "Name", matching the key PropertiesToBytes writes.
		if (propRecord.propertyName.Equals("ShiftName"))  //shiftname
		{
			// size counts bytes of UTF-16 text, so a size of 10 yields 5 characters.
			shift.Name = new UnicodeEncoding().GetString(byteArray,propRecord.dataOffset,propRecord.size);	
		}
		else if (propRecord.propertyName.Equals("Enabled"))  //enabled
		{
			// Reads one byte at dataOffset; any non-zero byte reads as true.
			shift.Enabled = System.BitConverter.ToBoolean(byteArray, propRecord.dataOffset);	
		}
		else if (propRecord.propertyName.Equals("StartHour"))  //start hour
		{
			// Reads four bytes in the machine's byte order, the same order BitConverter.GetBytes
			// used when writing them.
			shift.StartHour = System.BitConverter.ToInt32(byteArray, propRecord.dataOffset);	
		}
		else if (propRecord.propertyName.Equals("StartMin"))  //start minute
		{
			shift.StartMin = System.BitConverter.ToInt32(byteArray, propRecord.dataOffset);	
		}
		else if (propRecord.propertyName.Equals("StopHour"))  //stop hour
		{
			shift.StopHour = System.BitConverter.ToInt32(byteArray, propRecord.dataOffset);	
		}
		else if (propRecord.propertyName.Equals("StopMin"))  //stop minute
		{
			shift.StopMin = System.BitConverter.ToInt32(byteArray, propRecord.dataOffset);	
		}
		else if (propRecord.propertyName.Equals("StringValue"))  //string value
		{
			shift.StringValue = new UnicodeEncoding().GetString(byteArray, propRecord.dataOffset,propRecord.size);
		}
		return 0;
	}

	
	/// <summary>
	/// Writes all seven values in a fixed order. Each value is turned into bytes and passed to
	/// objutils.GetPropertyHeaders with structName, its stream key and arrayRank, along with
	/// byteArray and the three position counters by reference. The result is propertiesStart as the
	/// last call left it.
	/// </summary>
	internal static int PropertiesToBytes(ref ShiftCode shift, ref byte[] byteArray, string structName, int arrayRank, ref int jumpTableStart, ref int propertiesStart, ref int numProperties) {
		byte[] valBytes = null;
		
		// UTF-16 with no byte-order mark: a 3-character name becomes 6 bytes.
		valBytes = new UnicodeEncoding().GetBytes(shift.Name);
		objutils.GetPropertyHeaders(ref byteArray, structName, "ShiftName", ref valBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

		// A bool becomes 1 byte; each int below becomes 4 bytes.
		valBytes = System.BitConverter.GetBytes(shift.Enabled);
		objutils.GetPropertyHeaders(ref byteArray, structName, "Enabled", ref valBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

        valBytes = System.BitConverter.GetBytes(shift.StartHour);
        objutils.GetPropertyHeaders(ref byteArray, structName, "StartHour", ref valBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

		valBytes = System.BitConverter.GetBytes(shift.StartMin);
		objutils.GetPropertyHeaders(ref byteArray, structName, "StartMin", ref valBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

		valBytes = System.BitConverter.GetBytes(shift.StopHour);
		objutils.GetPropertyHeaders(ref byteArray, structName, "StopHour", ref valBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

		valBytes = System.BitConverter.GetBytes(shift.StopMin);
		objutils.GetPropertyHeaders(ref byteArray, structName, "StopMin", ref valBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

		valBytes = new UnicodeEncoding().GetBytes(shift.StringValue);
		objutils.GetPropertyHeaders(ref byteArray, structName, "StringValue", ref valBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
		
		return propertiesStart;
	}

	/// <summary>
	/// Copies fields directly and bypasses the setters, so no range check, 255-character cap or
	/// Recreate flag applies. parentObject and instanceProperties stay this instance's own.
	/// </summary>
	internal void Copy(ShiftCode sc)
	{
		this.name = sc.name;
		this.shiftEnabled = sc.shiftEnabled;
		this.startHour = sc.startHour;
		this.startMin = sc.startMin;
		this.stopHour = sc.stopHour;
		this.stopMin = sc.stopMin;
		this.stringValue = sc.stringValue;
	}

	/// <summary>
	/// The clone gets its own descriptor set and the given parent before it takes this shift's
	/// values.
	/// </summary>
	internal ShiftCode Clone(LECBase parentObject)
	{
		ShiftCode newShiftCode = new ShiftCode(parentObject);
		
		newShiftCode.Copy(this);

		return newShiftCode;
	}
	
	internal void ManageBrowsableProps(LECPropertyEventArgs e) 
	{
		// With no selection, or a null first entry, visibility is left as it was.
		if (e.selectedObjects == null || e.selectedObjects[0] == null)
			return;

		// When Enabled is false, the four time rows and StringValue are hidden, while Name and
		// Enabled stay visible.
		GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("StartHour",this.Enabled,ref this.instanceProperties);
		GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("StartMin",this.Enabled,ref this.instanceProperties);
		GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("StopHour",this.Enabled,ref this.instanceProperties);
		GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("StopMin",this.Enabled,ref this.instanceProperties);
		GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("StringValue",this.Enabled,ref this.instanceProperties);

		// Refreshing both the selected object and this shift makes the grid reread the
		// descriptors, so the new visibility shows.
		TypeDescriptor.Refresh(e.selectedObjects[0]);
		TypeDescriptor.Refresh(this);
	}
}

/// <summary>
/// Obj Location
/// </summary>
[TypeConverter(typeof(ObjLocationConverter))]
public sealed class ObjLocation :  GlobalizedObject
{
	private double x;
	private double y;

	/// <summary>
	/// Sets the values through the X and Y properties, which store them unchanged.
	/// </summary>
	public ObjLocation(double x, double y)
	{
		this.X = x;
		this.Y = y;
	}

	/// <summary>
	/// Copy constructor; source must be non-null.
	/// </summary>
	public ObjLocation(ObjLocation source)
	{
		this.x = source.x;
		this.y = source.y;
	}

    /// <summary>
    /// Two locations are equal only when both coordinates match exactly. A NaN in either coordinate
    /// makes a location unequal even to itself.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;

        ObjLocation location = obj as ObjLocation;
        // The cast to object makes this a reference null check rather than a call to any ==
        // operator.
        if ((object)location == null)
            return false;

        return ((location.x == this.x) && (location.y == this.y));

    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

	/// <summary>
	/// X component of the object's location
	/// </summary>
	[TypeConverter(typeof(DoubleDimensionConverter)),
	MergableProperty(true),
	DisplayName("4070"),
	GlobalizedCategory("3154"), 
	ReadOnly(false), Browsable(true),
	Description("4070")]
	public double X
	{
		get{return this.x;}
		set{this.x = value;}
	}

	/// <summary>
	/// Y component of the object's location
	/// </summary>
	[TypeConverter(typeof(DoubleDimensionConverter)),
	MergableProperty(true),
	DisplayName("4071"),
	GlobalizedCategory("3154"), 
	ReadOnly(false), Browsable(true),
	Description("4071")]
	public double Y
	{
		get{return this.y;}
		set{this.y = value;}
	}

	/// <summary>
	/// Overwrites this location's coordinates in place, so every reference to this instance sees
	/// the new values.
	/// </summary>
	internal void Copy(ObjLocation source)
	{
		this.x = source.x;
		this.y = source.y;
	}
}
}
