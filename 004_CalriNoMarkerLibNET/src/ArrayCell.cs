/*
 * Holds the editable settings of one array cell (name, marking, preview colour and mode, offsets,
 * nudges, gains, rotation and external-enable options) and shows them in a property grid through
 * localized descriptors. It also converts them to and from named binary property records. Most
 * setters that change how the cell is marked or previewed set the owning LECBase's HardwareInvalid
 * flag, so changes made in the grid, loaded from bytes or copied all mark the parent.
 * PropertiesToBytes and PropertyFromBytes must use the same record names, and NumProperties counts
 * the records written.
 */
namespace CalriNo.MarkerLib.NET
{
	using System;
	using System.Drawing;
	using System.Text;
	using System.Resources;
	using System.ComponentModel;

	using CalriNo.LocalizedStrings;
	using CalriNo.LECCommonLib;
	using CalriNo.LECDefinitions;


	/// <summary>
	/// The type converter and GlobalizedObject base let a property grid show the cell, with
	/// categories, names and descriptions looked up by the numeric IDs in each attribute.
	/// </summary>
	[TypeConverter(typeof(ArrayCellConverter))]
	public sealed class ArrayCell : GlobalizedObject
	{
		/// <summary>
		/// The default name is a localized string, so a new cell's name depends on the current UI
		/// language.
		/// </summary>
		private string			name										= LocStr.GetLocStr(3960);
		private bool			markCell									= true;
		private PreviewMode		cellPreviewMode								= PreviewMode.RGBPreview;
		private Color			cellPreviewColor							= Color.DarkGray;
		private double			cellXOffset									= 0;
		private double			cellYOffset									= 0;
		private double			cellXNudge									= 0;
		private double			cellYNudge									= 0;
		private double			cellXGain									= 1.0;
		private double			cellYGain									= 1.0;
		private double			cellRotation								= 0;
		private bool			externalEnable								= false;
		private int				externalEnableWord							= 0;
		/// <summary>
		/// With no initializer, this starts as the LogicMode member whose value is 0.
		/// </summary>
		private LogicMode		externalEnableLogicMode;
		/// <summary>
		/// Internal reference that is not browsable. Copy carries it over, but PropertiesToBytes
		/// does not write it, so it does not survive a round trip through bytes.
		/// </summary>
		private ulong			arrayCellRef								= 0;


		/// <summary>
		/// Property descriptors taken for this instance. ManageBrowsableProps changes their display
		/// names and visibility in place.
		/// </summary>
		private PropertyDescriptorCollection	instanceProperties;
		private LECBase							parentObject				= null;

		#region Constructor

		/// <summary>
		/// The parent is stored so that setters can set its HardwareInvalid flag. The descriptors
		/// are read here, once, and later changes act on that collection.
		/// </summary>
		public ArrayCell(LECBase parentObject)
		{
			instanceProperties = TypeDescriptor.GetProperties(this);

			this.parentObject = parentObject;
		}

		#endregion Constructor


		#region Overrides

		/// <summary>
		/// Returns the name so that lists and the property grid show the cell by its name.
		/// </summary>
		public override string ToString()
		{
			return Name;
		}

		#endregion Overrides


		#region Public Properties

		[ReadOnly(false)]
		[GlobalizedCategory("CAT1,3960"), DisplayName("219"), Description("219"), Browsable(true)]
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				// Names longer than 255 characters are cut to their first 255 characters, so a
				// 300-character name keeps characters 0 to 254. A null value throws here because
				// Length is read first.
				if (value.Length > 255)
				{
					value = value.Remove(255);
				}
				name = value;
			}
		}


		[TypeConverter(typeof(BooleanYesNoConverter))]
		[ReadOnly(false)]
		[GlobalizedCategory("CAT1,3960"), DisplayName("3970"), Description("3970"), Browsable(true)]
		public bool MarkCell
		{
			get
			{
				return markCell;
			}
			set
			{
				markCell = value;
				// The same flag is set by each preview and geometry setter. It reaches the parent,
				// so it needs a parent object. It is also set when a value is written but not
				// changed.
				ParentObject.InvalidFlags |= ObjInvalidFlags.HardwareInvalid;
			}
		}

		[DisplayName("3984"), GlobalizedCategory("CAT2,626"), Browsable(true), TypeConverter(typeof(PreviewModeConverter)), ReadOnly(false), Description("3984")]
		public PreviewMode CellPreviewMode
		{
			get
			{
				return cellPreviewMode;
			}

			set
			{
				cellPreviewMode = value;
				ParentObject.InvalidFlags |= ObjInvalidFlags.HardwareInvalid;
			}
		}

		[ReadOnly(false)]
		[GlobalizedCategory("CAT2,626"), DisplayName("687"), Description("687"), Browsable(true)]
		public Color CellPreviewColor
		{
			get
			{
				return cellPreviewColor;
			}
			set
			{
				cellPreviewColor = value;
				ParentObject.InvalidFlags |= ObjInvalidFlags.HardwareInvalid;
			}
		}

		[ReadOnly(false)]
		[GlobalizedCategory("CAT3,3154"), DisplayName("1209"), Description("1209"), Browsable(true), TypeConverter(typeof(DoubleDimensionConverter))]
		public double CellXOffset
		{
			get
			{
				return cellXOffset;
			}
			set
			{
				cellXOffset = value;
				ParentObject.InvalidFlags |= ObjInvalidFlags.HardwareInvalid;
			}
		}

		[ReadOnly(false)]
		[GlobalizedCategory("CAT3,3154"), DisplayName("1210"), Description("1210"), Browsable(true), TypeConverter(typeof(DoubleDimensionConverter))]
		public double CellYOffset
		{
			get
			{
				return cellYOffset;
			}
			set
			{
				cellYOffset = value;
				ParentObject.InvalidFlags |= ObjInvalidFlags.HardwareInvalid;
			}
		}

		[ReadOnly(false)]
		[GlobalizedCategory("CAT3,3154"), DisplayName("3968"), Description("3968"), Browsable(true), TypeConverter(typeof(DoubleDimensionConverter))]
		public double CellXNudge
		{
			get
			{
				return cellXNudge;
			}
			set
			{
				cellXNudge = value;
				ParentObject.InvalidFlags |= ObjInvalidFlags.HardwareInvalid;
			}
		}

		[ReadOnly(false)]
		[GlobalizedCategory("CAT3,3154"), DisplayName("3969"), Description("3969"), Browsable(true), TypeConverter(typeof(DoubleDimensionConverter))]
		public double CellYNudge
		{
			get
			{
				return cellYNudge;
			}
			set
			{
				cellYNudge = value;
				ParentObject.InvalidFlags |= ObjInvalidFlags.HardwareInvalid;
			}
		}


		[ReadOnly(false)]
		[GlobalizedCategory("CAT3,3154"), DisplayName("2866"), Description("2866"), Browsable(true), TypeConverter(typeof(DoubleScaleFactorConverter))]
		public double CellXGain
		{
			get
			{
				return cellXGain;
			}
			set
			{
				cellXGain = value;
				ParentObject.InvalidFlags |= ObjInvalidFlags.HardwareInvalid;
			}
		}

		[ReadOnly(false)]
		[GlobalizedCategory("CAT3,3154"), DisplayName("2867"), Description("2867"), Browsable(true), TypeConverter(typeof(DoubleScaleFactorConverter))]
		public double CellYGain
		{
			get
			{
				return cellYGain;
			}
			set
			{
				cellYGain = value;
				ParentObject.InvalidFlags |= ObjInvalidFlags.HardwareInvalid;
			}
		}

		[ReadOnly(false)]
		[GlobalizedCategory("CAT3,3154"), DisplayName("2385"), Description("2385"), Browsable(true), TypeConverter(typeof(DoubleAngleConverter))]
		public double CellRotation
		{
			get
			{
				return cellRotation;
			}
			set
			{
				cellRotation = value;
				ParentObject.InvalidFlags |= ObjInvalidFlags.HardwareInvalid;
			}
		}

		[GlobalizedCategory("CAT4,1606"), Description("1610"), DisplayName("1610"), Browsable(true), ReadOnly(false), TypeConverter(typeof(BooleanYesNoConverter))]
		public bool ExternalEnable
		{
			get
			{
				return externalEnable;
			}

			set
			{
				externalEnable = value;
			}
		}

		[GlobalizedCategory("CAT4,1606"), Description("454"), DisplayName("454"), ReadOnly(false), Browsable(true)]
		public int ExternalEnableWord
		{
			get
			{
				return externalEnableWord;
			}

			set
			{
				// Values outside 0 to 1048576 inclusive are dropped without an error, and the old
				// value stays. For example, -1 or 1048577 is ignored and 1048576 is accepted. This
				// also holds for values read from bytes.
				if (value >= 0 && value <= 1048576)
				{
					externalEnableWord = value;
				}
			}
		}

		[Description("2470"), DisplayName("2470"), GlobalizedCategory("CAT4,1606"), TypeConverter(typeof(LogicModeConverter)), ReadOnly(false), Browsable(true)]
		public LogicMode ExternalEnableLogicMode
		{
			get
			{
				return externalEnableLogicMode;
			}

			set
			{
				externalEnableLogicMode = value;
			}
		}


		/// <summary>
		/// Hidden from the grid and not part of the serialized records.
		/// </summary>
		[Browsable(false)]
		internal ulong ArrayCellRef
		{
			get
			{
				return arrayCellRef;
			}

			set
			{
				arrayCellRef = value;
			}
		}

		[Browsable(false)]
		public LECBase ParentObject
		{
			get
			{
				return parentObject;
			} 
		}

		#endregion Public Properties


		/// <summary>
		/// Counts the 14 properties that PropertiesToBytes writes, one increment per record. If a
		/// record is added to or removed from the serializer, this count must be changed to match.
		/// </summary>
		public static int NumProperties()
		{
			int	numProps = 0;

			numProps++;	// Name
			numProps++;	// MarkCell
			numProps++;	// CellPreviewMode
			numProps++;	// CellPreviewColor
			numProps++;	// CellXOffset
			numProps++;	// CellYOffset
			numProps++;	// CellXNudge
			numProps++;	// CellYNudge
			numProps++;	// CellXGain
			numProps++;	// CellYGain
			numProps++;	// CellRotation
			numProps++; // ExternalEnable
			numProps++;	// ExternalEnableWord
			numProps++;	// ExternalEnableLogicMode

			return numProps;
		}

 
		#region Object - To - Bytes Conversions

		/// <summary>
		/// Handles one property record. It matches the record name against the names
		/// PropertiesToBytes uses, decodes the value at dataOffset and assigns it through the
		/// public setter, so the truncation, range check and parent flag rules apply. A name that
		/// is not recognized is skipped and still returns OK, so records this class does not know
		/// do not stop the load.
		/// </summary>
		internal static LECResponse PropertyFromBytes(ref ArrayCell cell, 
			ref byte[] byteArray, ref LECPropertyHeader propRecord)
		{
			if (propRecord.propertyName.Equals("ArrayCellName"))
			{
				// The name is stored as UTF-16 without a byte order mark, and size is a byte
				// count. For example, "Cell1" takes 10 bytes.
				cell.Name = new UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);
				return LECResponse.OK;
			}
			if (propRecord.propertyName.Equals("MarkCell"))
			{
				// Reads one byte, and any nonzero byte means true. Integers read four bytes and
				// doubles eight bytes, in the machine's byte order, as BitConverter wrote them.
				cell.MarkCell = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
				return LECResponse.OK;
			}
			if (propRecord.propertyName.Equals("CellPreviewMode"))
			{
				// The integer is cast to the enum without any check, so a stored value outside the
				// enum is kept as a number.
				cell.CellPreviewMode = (PreviewMode) BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.OK;
			}
			if (propRecord.propertyName.Equals("CellPreviewColor"))
			{
				// Files written without this record never reach here. A present but unreadable
				// colour string is caught below and skipped, so the colour keeps its DarkGray
				// default or its earlier value.
				try 
				{
					string	htmlColorString	= new UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);
					cell.CellPreviewColor = ColorTranslator.FromHtml(htmlColorString);
					return LECResponse.OK;
				}
				catch
				{
					//Ignore the property in older no-color deck files.
					return LECResponse.OK;
				}
			}
			if (propRecord.propertyName.Equals("CellXOffset"))
			{
				cell.CellXOffset = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
				return LECResponse.OK;
			}
			if (propRecord.propertyName.Equals("CellYOffset"))
			{
				cell.CellYOffset = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
				return LECResponse.OK;
			}
			if (propRecord.propertyName.Equals("CellXNudge"))
			{
				cell.CellXNudge = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
				return LECResponse.OK;
			}
			if (propRecord.propertyName.Equals("CellYNudge"))
			{
				cell.CellYNudge = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
				return LECResponse.OK;
			}
			if (propRecord.propertyName.Equals("CellXGain"))
			{
				cell.CellXGain = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
				return LECResponse.OK;
			}
			if (propRecord.propertyName.Equals("CellYGain"))
			{
				cell.CellYGain = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
				return LECResponse.OK;
			}
			if (propRecord.propertyName.Equals("CellRotation"))
			{
				cell.CellRotation = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
				return LECResponse.OK;
			}
			if (propRecord.propertyName.Equals("CellExtEnable"))
			{
				cell.ExternalEnable = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
				return LECResponse.OK;
			}
			if (propRecord.propertyName.Equals("CellExtEnableWord"))
			{
				cell.ExternalEnableWord = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.OK;
			}
			if (propRecord.propertyName.Equals("CellExtEnableLogicMode"))
			{
				cell.ExternalEnableLogicMode = (LogicMode) BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.OK;
			}
			// Reaching here means the record belongs to no property of this class.
			return LECResponse.OK;
		}


		/// <summary>
		/// Writes the 14 properties in a fixed order, one record each, through
		/// objutils.GetPropertyHeaders. The ref offsets and count move forward with each call. It
		/// returns propertiesStart as left after the last record. The record names here are the
		/// keys PropertyFromBytes matches, so renaming one breaks the loading of files written
		/// before the change.
		/// </summary>
		internal static int PropertiesToBytes(ref ArrayCell cell, ref byte[] byteArray, string structName,
											int arrayRank, ref int jumpTableStart, ref int propertiesStart,
											ref int numProperties)
		{
			byte[]	propertyValueBytes = null;


			{
				//Name
				propertyValueBytes = new UnicodeEncoding().GetBytes(cell.Name);
				// Writes UTF-16 bytes with no terminator. The record's size gives the length when
				// it is read back.
				objutils.GetPropertyHeaders (ref byteArray, structName, "ArrayCellName",
					ref propertyValueBytes, arrayRank, ref jumpTableStart, ref propertiesStart,
					ref numProperties);
			}

			{
				propertyValueBytes = BitConverter.GetBytes(cell.MarkCell);
				objutils.GetPropertyHeaders (ref byteArray, structName, "MarkCell",
					ref propertyValueBytes, arrayRank, ref jumpTableStart, ref propertiesStart,
					ref numProperties);
			}

			{
				propertyValueBytes = BitConverter.GetBytes((int)cell.CellPreviewMode);
				objutils.GetPropertyHeaders (ref byteArray, structName, "CellPreviewMode",
					ref propertyValueBytes, arrayRank, ref jumpTableStart, ref propertiesStart,
					ref numProperties);
			}

			{
				// The colour is saved as an HTML string, either a known colour name or #RRGGBB.
				// Alpha is not part of that form, so a see-through colour comes back opaque after
				// a round trip.
				propertyValueBytes = new UnicodeEncoding().GetBytes(ColorTranslator.ToHtml(cell.CellPreviewColor));
				objutils.GetPropertyHeaders (ref byteArray, structName, "CellPreviewColor",
					ref propertyValueBytes, arrayRank, ref jumpTableStart, ref propertiesStart,
					ref numProperties);
			}

			{
				propertyValueBytes = BitConverter.GetBytes(cell.CellXOffset);
				objutils.GetPropertyHeaders (ref byteArray, structName, "CellXOffset",
					ref propertyValueBytes, arrayRank, ref jumpTableStart, ref propertiesStart,
					ref numProperties);
			}

			{
				propertyValueBytes = BitConverter.GetBytes(cell.CellYOffset);
				objutils.GetPropertyHeaders (ref byteArray, structName, "CellYOffset",
					ref propertyValueBytes, arrayRank, ref jumpTableStart, ref propertiesStart,
					ref numProperties);
			}

			{
				propertyValueBytes = BitConverter.GetBytes(cell.CellXNudge);
				objutils.GetPropertyHeaders (ref byteArray, structName, "CellXNudge",
					ref propertyValueBytes, arrayRank, ref jumpTableStart, ref propertiesStart,
					ref numProperties);
			}

			{
				propertyValueBytes = BitConverter.GetBytes(cell.CellYNudge);
				objutils.GetPropertyHeaders (ref byteArray, structName, "CellYNudge",
					ref propertyValueBytes, arrayRank, ref jumpTableStart,ref propertiesStart,
					ref numProperties);
			}

			{
				propertyValueBytes = BitConverter.GetBytes(cell.CellXGain);
				objutils.GetPropertyHeaders (ref byteArray, structName, "CellXGain", 
					ref propertyValueBytes, arrayRank, ref jumpTableStart, ref propertiesStart,
					ref numProperties);
			}

			{
				propertyValueBytes = BitConverter.GetBytes(cell.CellYGain);
				objutils.GetPropertyHeaders (ref byteArray, structName, "CellYGain", 
					ref propertyValueBytes, arrayRank, ref jumpTableStart, ref propertiesStart,
					ref numProperties);
			}

			{
				propertyValueBytes = BitConverter.GetBytes(cell.CellRotation);
				objutils.GetPropertyHeaders (ref byteArray, structName, "CellRotation",
					ref propertyValueBytes, arrayRank, ref jumpTableStart, ref propertiesStart,
					ref numProperties);
			}

			{
				propertyValueBytes = BitConverter.GetBytes(cell.ExternalEnable);
				// The record names for the external-enable settings start with "CellExt", not with
				// the property names, and PropertyFromBytes uses the same names.
				objutils.GetPropertyHeaders (ref byteArray, structName, "CellExtEnable",
					ref propertyValueBytes, arrayRank, ref jumpTableStart, ref propertiesStart,
					ref numProperties);
			}

			{
				propertyValueBytes = BitConverter.GetBytes(cell.ExternalEnableWord);
				objutils.GetPropertyHeaders (ref byteArray, structName, "CellExtEnableWord",
					ref propertyValueBytes, arrayRank, ref jumpTableStart, ref propertiesStart,
					ref numProperties);
			}

			{
				propertyValueBytes = BitConverter.GetBytes((int)cell.ExternalEnableLogicMode);
				objutils.GetPropertyHeaders (ref byteArray, structName, "CellExtEnableLogicMode",
					ref propertyValueBytes, arrayRank, ref jumpTableStart, ref propertiesStart,
					ref numProperties);
			}

			// This is the running offset after all the records, for the caller to continue from.
			return propertiesStart;
		}


		#endregion Object - To - Bytes Conversions


		/// <summary>
		/// Changes the grid view to match the current values. Offset and nudge labels get the
		/// display-units suffix, rotation gets the degrees suffix, and properties that do not apply
		/// are hidden. Call it again after MarkCell or ExternalEnable changes, or the grid keeps
		/// the old visibility.
		/// </summary>
		internal void ManageBrowsableProps(LECPropertyEventArgs e)
		{
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("CellXOffset",		LocStr.GetLocStr(1209) + LECLibrary.DisplayUnitsString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("CellYOffset",		LocStr.GetLocStr(1210)	+ LECLibrary.DisplayUnitsString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("CellXNudge",		LocStr.GetLocStr(3968)	+ LECLibrary.DisplayUnitsString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("CellYNudge",		LocStr.GetLocStr(3969)	+ LECLibrary.DisplayUnitsString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("CellRotation",		LocStr.GetLocStr(2385) + LECLibrary.DisplayDegreesString, ref instanceProperties);
			
			// Placement and preview settings show only while the cell is marked.
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable ("CellPreviewMode",			MarkCell, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable ("CellXOffset",				MarkCell, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable ("CellYOffset",				MarkCell, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable ("CellXNudge",				MarkCell, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable ("CellYNudge",				MarkCell, ref instanceProperties);
			// Gains and rotation are hidden whatever the other values are, but they are still
			// serialized and copied.
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable ("CellXGain",				false, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable ("CellYGain",				false, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable ("CellRotation",			false, ref instanceProperties);
			
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable ("ExternalEnable",			MarkCell, ref instanceProperties);
			// The word and logic mode show only when the cell is marked and external enable is on.
			// For example, MarkCell true with ExternalEnable false hides both.
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable ("ExternalEnableWord",			MarkCell && ExternalEnable, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable ("ExternalEnableLogicMode",		MarkCell && ExternalEnable, ref instanceProperties);

			// Makes the grid reload the changed descriptors.
			TypeDescriptor.Refresh(this);
		}

		/// <summary>
		/// Copies every setting from another cell. Apart from the name and the reference, it goes
		/// through the setters, so this cell's parent gets HardwareInvalid and ExternalEnableWord
		/// keeps its range check.
		/// </summary>
		internal void Copy(ArrayCell cell)
		{
			// The name is set on the field, so the 255-character cut in the Name setter is not
			// applied again.
			this.name						= cell.name;
			this.MarkCell					= cell.MarkCell;
			this.CellPreviewMode			= cell.CellPreviewMode;
			this.CellPreviewColor			= cell.CellPreviewColor;
			this.CellXOffset				= cell.CellXOffset;
			this.CellYOffset				= cell.CellYOffset;
			this.CellXNudge					= cell.CellXNudge;
			this.CellYNudge					= cell.CellYNudge;
			this.CellXGain					= cell.CellXGain;
			this.CellYGain					= cell.CellYGain;
			this.CellRotation				= cell.CellRotation;
			this.ExternalEnable				= cell.ExternalEnable;
			this.ExternalEnableWord			= cell.ExternalEnableWord;
			this.ExternalEnableLogicMode	= cell.ExternalEnableLogicMode;
			// The internal reference is copied as well, so after this both cells carry the same
			// value.
			this.arrayCellRef				= cell.arrayCellRef;
		}

		/// <summary>
		/// The new cell is tied to the given parent, not to this cell's parent. Because Copy uses
		/// setters, that parent is flagged HardwareInvalid.
		/// </summary>
		internal ArrayCell Clone(LECBase parentObject)
		{
			ArrayCell cell = new ArrayCell(parentObject);
			cell.Copy(this);
			return cell;
		}
	}
}
