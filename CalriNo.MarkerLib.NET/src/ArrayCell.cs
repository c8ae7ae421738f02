/*
 * Holds the settings of one cell of an array object, shows them in a property grid with localized
 * names and categories, and writes them to and reads them from a named-property byte stream. Most
 * setters mark the parent object's geometry invalid, so the parent rebuilds its cell paths after a
 * change. PropertiesToBytes writes fourteen records in a fixed order, NumProperties reports that
 * same count, and PropertyFromBytes reads records back by name through the same setters.
 * ManageBrowsableProps shows or hides grid entries based on MarkCell and ExternalEnable, and the
 * grid reflects those flags only after it runs again. Clone builds a fresh cell under a given
 * parent and fills it through Copy.
 */
using System;
using System.Text;
using System.Drawing;
using MarkLib;
using System.ComponentModel;
using CalriNo.MarkerLib.NET;
using CalriNo.LocalizedStrings;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using Measure = CalriNo.MarkerLib.NET.LECLibrary;

namespace CalriNo.MarkerLib.NET
{
	#region ArrayCell

	/// <summary>
	/// Settings of a single cell of an array object.
	/// </summary>
	[TypeConverter(typeof(ArrayCellConverter))]
	public sealed class ArrayCell : GlobalizedObject
	{
		#region Instance Fields

		/// <summary>
		/// Descriptor set taken from this instance in the constructor; ManageBrowsableProps changes
		/// display names and visibility in it, passing it by reference.
		/// </summary>
		[Browsable(false)]
		private PropertyDescriptorCollection instanceProperties;

		//Array Cell Properties
		private string name = LocStr.GetLocStr(3960);
		/// <summary>
		/// The default name comes from the localized string table, so a fresh cell shows a
		/// language-dependent name until one is set or read from bytes.
		/// </summary>
		private bool markCell = true;
		private PreviewMode cellPreviewMode = PreviewMode.Normal;
		private Color cellPreviewColor = Color.DarkGray;
		/// <summary>
		/// Offsets, nudges and rotation start at zero and both gains start at one.
		/// </summary>
		private double cellXOffset = 0;
		private double cellYOffset = 0;
		private double cellXNudge = 0;
		private double cellYNudge = 0;
		private double cellXGain = 1;
		private double cellYGain = 1;
		private double cellRotation = 0;
		/// <summary>
		/// The three external enable settings store their values only; unlike the settings above,
		/// their setters leave the parent's invalid flags alone.
		/// </summary>
		private bool externalEnable = false;
		private int externalEnableWord = 0;
		private LogicMode externalEnableLogicMode = LogicMode.LogicOFF;

		/// <summary>
		/// Hidden from the grid. Copy carries this value across, so a clone holds the same
		/// reference as its source.
		/// </summary>
		[Browsable(false)]
		private UInt64 arrayCellRef = 0;
		
		[Browsable(false)]
		private LECBase parentObject = null;

		#endregion // Instance Fields

		/// <summary>
		/// The descriptor snapshot is taken first. Each setter that flags geometry reads
		/// ParentObject, so those setters need a non-null parent.
		/// </summary>
		public ArrayCell(LECBase parentObject)
		{
			this.instanceProperties = TypeDescriptor.GetProperties(this);
			this.parentObject = parentObject;
		}

		public override String ToString()
		{
			return this.Name;
		}

		#region Instance Property Accessors

		/// <summary>
		/// Gets/sets the Cell Name, for display purposes
		/// </summary>
		[GlobalizedCategory("CAT1,3960"), Browsable(true),ReadOnly(false), DisplayName("219"), Description("219")]
		public String Name
		{
			get
			{
				return this.name;
			}
			set
			{
				// Names longer than 255 characters are cut: Remove(255) drops everything from
				// index 255 on, so a 300-character name keeps characters 0 to 254.
				if(value.Length > 255) 
				{
					value = value.Remove(255);
				}
				this.name = value;
			}
		}

		/// <summary>
		/// Gets/Sets the mark cell flag
		/// </summary>
		[TypeConverter(typeof(BooleanYesNoConverter))]
		[DisplayName("3970"), Description("3970")]
		[ReadOnly(false), Browsable(true)]
		[GlobalizedCategory("CAT1,3960")]
		public bool MarkCell
		{
			get
			{
				return this.markCell;
			}
			set
			{
				// OR-ing the flag in keeps any other invalid flags already set on the parent.
				this.markCell = value;
				// this Controls Properties affect the cell paths, so we need to update
				this.ParentObject.InvalidFlags |= ObjInvalidFlags.GeometryInvalid;
			}
		}

		/// <summary>
		/// Gets/sets the cell preview mode
		/// </summary>
		[TypeConverter(typeof(PreviewModeConverter))]
		[GlobalizedCategory("CAT2,626")]
		[DisplayName("3984"), Browsable(true), ReadOnly(false), Description("3984")]
		public PreviewMode CellPreviewMode
		{
			get 
			{
				return cellPreviewMode;
			}
			set 
			{
				cellPreviewMode = value;
				// this Controls Properties affect the cell paths, so we need to update
				this.ParentObject.InvalidFlags |= ObjInvalidFlags.GeometryInvalid;
			}
		}

		/// <summary>
		/// Gets/sets the cell preivewcolor
		/// </summary>
		[ReadOnly(false), Browsable(true)]
		[GlobalizedCategory("CAT2,626")]
		[DisplayName("687"), Description("687")]
		public Color CellPreviewColor
		{
			get 
			{
				return cellPreviewColor;
			}
			set 
			{
				cellPreviewColor = value;
				// this Controls Properties affect the cell paths, so we need to update
				this.ParentObject.InvalidFlags |= ObjInvalidFlags.GeometryInvalid;
			}
		}

		/// <summary>
		/// Gets/sets the cell xoffset value
		/// </summary>
		[GlobalizedCategory("CAT3,3154"), Browsable(true), ReadOnly(false), DisplayName("1209"), Description("1209")]
		[TypeConverter(typeof(DoubleDimensionConverter))]
		public double CellXOffset
		{
			get 
			{
				return cellXOffset;
			}
			set 
			{
				cellXOffset = value;
				// this Controls Properties affect the cell paths, so we need to update
				this.ParentObject.InvalidFlags |= ObjInvalidFlags.GeometryInvalid;
			}
		}

		/// <summary>
		/// Gets/sets the cell yoffset value
		/// </summary>
		[GlobalizedCategory("CAT3,3154"), Browsable(true), ReadOnly(false), DisplayName("1210"), Description("1210")]
		[TypeConverter(typeof(DoubleDimensionConverter))]
		public double CellYOffset
		{
			get 
			{
				return cellYOffset;
			}
			set 
			{
				cellYOffset = value;
				// this Controls Properties affect the cell paths, so we need to update
				this.ParentObject.InvalidFlags |= ObjInvalidFlags.GeometryInvalid;
			}
		}
		
		/// <summary>
		/// Gets/sets the cell xnudge value
		/// </summary>
		[GlobalizedCategory("CAT3,3154"), Browsable(true), ReadOnly(false), DisplayName("3968"), Description("3968")]
		[TypeConverter(typeof(DoubleDimensionConverter))]
		public double CellXNudge
		{
			get 
			{
				return cellXNudge;
			}
			set 
			{
				cellXNudge = value;
				// this Controls Properties affect the cell paths, so we need to update
				this.ParentObject.InvalidFlags |= ObjInvalidFlags.GeometryInvalid;
			}
		}

		/// <summary>
		/// Gets/sets the cell ynudge value
		/// </summary>
		[GlobalizedCategory("CAT3,3154"), Browsable(true), ReadOnly(false), DisplayName("3969"), Description("3969")]
		[TypeConverter(typeof(DoubleDimensionConverter))]
		public double CellYNudge
		{
			get 
			{
				return cellYNudge;
			}
			set 
			{
				cellYNudge = value;
				// this Controls Properties affect the cell paths, so we need to update
				this.ParentObject.InvalidFlags |= ObjInvalidFlags.GeometryInvalid;
			}
		}

		/// <summary>
		/// Gets/sets the X gain
		/// </summary>
		[TypeConverter(typeof(DoubleScaleFactorConverter))]
		[GlobalizedCategory("CAT3,3154"),Browsable(true),ReadOnly(false), DisplayName("2866"), Description("2866")]
		public double CellXGain
		{
			get 
			{
				return cellXGain;
			}
			set 
			{
				cellXGain = value;
				// this Controls Properties affect the cell paths, so we need to update
				this.ParentObject.InvalidFlags |= ObjInvalidFlags.GeometryInvalid;
			}
		}
		
		/// <summary>
		/// Gets/sets the Y gain
		/// </summary>
		[TypeConverter(typeof(DoubleScaleFactorConverter))]
		[GlobalizedCategory("CAT3,3154"), Browsable(true), ReadOnly(false), DisplayName("2867"), Description("2867")]
		public double CellYGain
		{
			get
			{
				return cellYGain;
			}
			set 
			{
				cellYGain = value;
				// this Controls Properties affect the cell paths, so we need to update
				this.ParentObject.InvalidFlags |= ObjInvalidFlags.GeometryInvalid;
			}			
		}
		/// <summary>
		/// Gets/sets the cell rotation value
		/// </summary>
		[GlobalizedCategory("CAT3,3154")]
		[TypeConverter(typeof(DoubleAngleConverter))]
		[Browsable(true), ReadOnly(false), DisplayName("2385"), Description("2385")]
		public double CellRotation
		{
			get 
			{
				return cellRotation;
			}
			set 
			{
				cellRotation = value;
				// this Controls Properties affect the cell paths, so we need to update
				this.ParentObject.InvalidFlags |= ObjInvalidFlags.GeometryInvalid;
			}
		}
		/// <summary>
		/// Gets/sets the cell ext. enable flag
		/// </summary>
		[TypeConverter(typeof(BooleanYesNoConverter))]
		[GlobalizedCategory("CAT4,1606")]
		[DisplayName("1610"), Description("1610"), Browsable(true), ReadOnly(false)]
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
		/// <summary>
		/// Gets/sets the cell ext. enable word
		/// </summary>
		[GlobalizedCategory("CAT4,1606")]
		[DisplayName("454"), Description("454"), Browsable(true), ReadOnly(false)]
		public int ExternalEnableWord
		{
			get 
			{
				return externalEnableWord;
			}
			set 
			{
				// An out-of-range word is dropped silently. Below 0 or above 0x100000 returns
				// without a change, so the old word stays; 0x100000 itself is accepted. This also
				// applies to words read by PropertyFromBytes, which goes through this setter.
				if (value < 0 || value > 0x100000) 
				{
					return;
				}
				externalEnableWord = value;
			}
		}
		/// <summary>
		/// Gets/sets the cell ext. enable logic mode
		/// </summary>
		[TypeConverter(typeof(LogicModeConverter))]
		[GlobalizedCategory("CAT4,1606")]
		[DisplayName("2470"), Description("2470"), Browsable(true), ReadOnly(false)]
		public CalriNo.LECDefinitions.LogicMode ExternalEnableLogicMode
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
		/// Gets the array cell ID.
		/// </summary>
		[Browsable(false)]
		internal UInt64 ArrayCellRef
		{
			get
			{
				return this.arrayCellRef;
			}
			set
			{
				this.arrayCellRef = value;
			}
		}

		/// <summary>
		/// Read-only. The parent is fixed at construction, and Clone is the way to put these
		/// settings under another parent.
		/// </summary>
		[Browsable(false)]
		public LECBase ParentObject
		{
			get
			{
				return this.parentObject;
			}
		}

		#endregion // Instance Property Accessors
		/// <summary>
		/// Returns fourteen, one per increment, which matches the records PropertiesToBytes writes.
		/// Keep this count in step with that method's record list.
		/// </summary>
		public static int NumProperties()
		{
			int numProperties = 0;

			numProperties++; // Name
			numProperties++; // MarkCell
			numProperties++; // CellPreviewMode
			numProperties++; // CellPreviewColor
			numProperties++; // CellXOffset
			numProperties++; // CellYOffset
			numProperties++; // CellXNudge
			numProperties++; // CellYNudge
			numProperties++; // CellXGain
			numProperties++; // CellYGain
			numProperties++; // CellRotation
			numProperties++; // CellExtEnable
			numProperties++; // CellExtEnableWord
			numProperties++; // CellExtEnableLogicMode

			return numProperties;
		}
		/// <summary>
		/// Applies one record. Its name picks the setter, and dataOffset (plus size in bytes for
		/// strings) locates the value in byteArray. A name that matches no branch is ignored, and
		/// the result is OKAY in every case. Values pass through the public setters, so the name is
		/// truncated, an out-of-range enable word is dropped, and geometric settings flag the
		/// parent.
		/// </summary>
		internal static LECResponse PropertyFromBytes(ref ArrayCell cell, ref byte[] byteArray, ref LECPropertyHeader propRecord)
		{
			if(propRecord.propertyName.Equals("ArrayCellName"))
			{
				// Decoded as UTF-16 with size counted in bytes, matching the UnicodeEncoding write
				// below: a 10-character name spans 20 bytes.
				cell.Name = new UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);
			}
			else if(propRecord.propertyName.Equals("MarkCell"))
			{
				// ToBoolean reads the single byte at the offset; any non-zero byte gives true.
				cell.MarkCell = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
			}
			else if(propRecord.propertyName.Equals("CellPreviewMode"))
			{
				// The enum is stored as a 4-byte int, and the cast accepts any integer, including
				// one outside the defined values.
				cell.CellPreviewMode = (PreviewMode)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
			}
			else if(propRecord.propertyName.Equals("CellPreviewColor"))
			{
				// If FromHtml cannot parse the text, it throws. The catch then leaves the current
				// color unchanged, and the read still reports OKAY.
				try 
				{
					string str = new UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);
					cell.CellPreviewColor = ColorTranslator.FromHtml(str);
				}
				catch 
				{
				}
			}
			else if(propRecord.propertyName.Equals("CellXOffset"))
			{
				// Each double takes eight bytes at dataOffset, in the machine's byte order as
				// BitConverter wrote them.
				cell.CellXOffset = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
			}
			else if(propRecord.propertyName.Equals("CellYOffset"))
			{
				cell.CellYOffset = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
			}
			else if(propRecord.propertyName.Equals("CellXNudge"))
			{
				cell.CellXNudge = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
			}
			else if(propRecord.propertyName.Equals("CellYNudge"))
			{
				cell.CellYNudge = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
			}
			else if(propRecord.propertyName.Equals("CellXGain"))
			{
				cell.CellXGain = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
			}
			else if(propRecord.propertyName.Equals("CellYGain"))
			{
				cell.CellYGain = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
			}
			else if(propRecord.propertyName.Equals("CellRotation"))
			{
				cell.CellRotation = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
			}
			else if(propRecord.propertyName.Equals("CellExtEnable"))
			{
				cell.ExternalEnable = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
			}
                        else if(propRecord.propertyName.Equals("CellExtEnableWord"))
			{
				// Read as a 4-byte int, then range-checked by the setter.
				cell.ExternalEnableWord = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
			}
                        else if(propRecord.propertyName.Equals("CellExtEnableLogicMode"))
			{
				cell.ExternalEnableLogicMode = (LogicMode)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
			}
			return LECResponse.OKAY;
		}

		/// <summary>
		/// Writes the fourteen records in the order NumProperties counts them. Each goes through
		/// objutils.GetPropertyHeaders, which gets the record name, its bytes, structName,
		/// arrayRank and the three running positions by reference. The method returns
		/// propertiesStart as it stands after the last record.
		/// </summary>
		internal static int PropertiesToBytes(ref ArrayCell cell, ref byte[] byteArray, string structName, int arrayRank, 
			ref Int32 jumpTableStart, ref Int32 propertiesStart, ref Int32 numProperties)
		{
			byte[] propBytes = null;
			
			// UnicodeEncoding.GetBytes emits no byte-order mark, so the stored bytes are just the
			// UTF-16 characters PropertyFromBytes decodes.
			propBytes = new UnicodeEncoding().GetBytes(cell.Name);
			objutils.GetPropertyHeaders(ref byteArray, structName, "ArrayCellName", ref propBytes, arrayRank, 
				ref jumpTableStart, ref propertiesStart, ref numProperties);

			// A bool becomes one byte, the width ToBoolean reads back.
			propBytes = BitConverter.GetBytes(cell.MarkCell);
			objutils.GetPropertyHeaders(ref byteArray, structName, "MarkCell", ref propBytes, arrayRank, 
				ref jumpTableStart, ref propertiesStart, ref numProperties);

			// Cast to int so the enum takes four bytes, matching the ToInt32 read.
			propBytes = BitConverter.GetBytes((int)cell.CellPreviewMode);
			objutils.GetPropertyHeaders(ref byteArray, structName, "CellPreviewMode", ref propBytes, arrayRank, 
				ref jumpTableStart, ref propertiesStart, ref numProperties);

			// The color is stored as its HTML text form, UTF-16 encoded, and parsed back with
			// FromHtml on reading.
			propBytes = new UnicodeEncoding().GetBytes(ColorTranslator.ToHtml(cell.CellPreviewColor));
			objutils.GetPropertyHeaders(ref byteArray, structName, "CellPreviewColor", ref propBytes, arrayRank, 
				ref jumpTableStart, ref propertiesStart, ref numProperties);

			// Each dimension, gain and angle becomes eight bytes.
			propBytes = BitConverter.GetBytes((double)cell.CellXOffset);
			objutils.GetPropertyHeaders(ref byteArray, structName, "CellXOffset", ref propBytes, arrayRank, 
				ref jumpTableStart, ref propertiesStart, ref numProperties);

			propBytes = BitConverter.GetBytes((double)cell.CellYOffset);
			objutils.GetPropertyHeaders(ref byteArray, structName, "CellYOffset", ref propBytes, arrayRank, 
				ref jumpTableStart, ref propertiesStart, ref numProperties);

			propBytes = BitConverter.GetBytes((double)cell.CellXNudge);
			objutils.GetPropertyHeaders(ref byteArray, structName, "CellXNudge", ref propBytes, arrayRank, 
				ref jumpTableStart, ref propertiesStart, ref numProperties);

			propBytes = BitConverter.GetBytes((double)cell.CellYNudge);
			objutils.GetPropertyHeaders(ref byteArray, structName, "CellYNudge", ref propBytes, arrayRank, 
				ref jumpTableStart, ref propertiesStart, ref numProperties);

			propBytes = BitConverter.GetBytes((double)cell.CellXGain);
			objutils.GetPropertyHeaders(ref byteArray, structName, "CellXGain", ref propBytes, arrayRank, 
				ref jumpTableStart, ref propertiesStart, ref numProperties);

			propBytes = BitConverter.GetBytes((double)cell.CellYGain);
			objutils.GetPropertyHeaders(ref byteArray, structName, "CellYGain", ref propBytes, arrayRank, 
				ref jumpTableStart, ref propertiesStart, ref numProperties);

			propBytes = BitConverter.GetBytes((double)cell.CellRotation);
			objutils.GetPropertyHeaders(ref byteArray, structName, "CellRotation", ref propBytes, arrayRank, 
				ref jumpTableStart, ref propertiesStart, ref numProperties);

			propBytes = BitConverter.GetBytes(cell.ExternalEnable);
			objutils.GetPropertyHeaders(ref byteArray, structName, "CellExtEnable", ref propBytes, arrayRank, 
				ref jumpTableStart, ref propertiesStart, ref numProperties);

			propBytes = BitConverter.GetBytes(cell.ExternalEnableWord);
			objutils.GetPropertyHeaders(ref byteArray, structName, "CellExtEnableWord", ref propBytes, arrayRank, 
				ref jumpTableStart, ref propertiesStart, ref numProperties);

			// Record keys such as "ArrayCellName" and "CellExtEnable" differ from the property
			// names. Each key written here must match the string PropertyFromBytes tests, or that
			// value is skipped on reading.
			propBytes = BitConverter.GetBytes((int)cell.ExternalEnableLogicMode);
			objutils.GetPropertyHeaders(ref byteArray, structName, "CellExtEnableLogicMode", ref propBytes, arrayRank, 
				ref jumpTableStart, ref propertiesStart, ref numProperties);
			
			return propertiesStart;
		}
		/// <summary>
		/// Manages broser appearance
		/// </summary>
		/// <param name="e"></param>
		internal void ManageBrowsableProps(LECPropertyEventArgs e)
		{
			// Appends the current unit text to the offset and nudge labels, and degree text to the
			// rotation label. Labels therefore follow the display units as they are when this
			// runs.
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("CellXOffset", 
				LocStr.GetLocStr(LocStrValues.LS_ARRAYCELL_GRID_XOFFSET) + Measure.DisplayUnitsString, ref instanceProperties);

			GlobalizedPropertyDescriptor.SetPropertyDisplayName("CellYOffset", 
				LocStr.GetLocStr(LocStrValues.LS_ARRAYCELL_GRID_YOFFSET) + Measure.DisplayUnitsString, ref instanceProperties);

			GlobalizedPropertyDescriptor.SetPropertyDisplayName("CellXNudge", 
				LocStr.GetLocStr(LocStrValues.LS_ARRAYCELL_GRID_XNUDGE) + Measure.DisplayUnitsString, ref instanceProperties);
			
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("CellYNudge", 
				LocStr.GetLocStr(LocStrValues.LS_ARRAYCELL_GRID_YNUDGE) + Measure.DisplayUnitsString, ref instanceProperties);

			GlobalizedPropertyDescriptor.SetPropertyDisplayName("CellRotation", 
				LocStr.GetLocStr(LocStrValues.LS_ARRAYCELL_ROTANGLE) + Measure.DisplayDegreesString, ref instanceProperties);

			// The preview and placement entries are shown only while MarkCell is true.
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CellPreviewMode", this.MarkCell, ref this.instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CellXOffset", this.MarkCell, ref this.instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CellYOffset", this.MarkCell, ref this.instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CellXNudge", this.MarkCell, ref this.instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CellYNudge", this.MarkCell, ref this.instanceProperties);
			// always not browsable
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CellXGain", false, ref this.instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CellYGain", false, ref this.instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CellRotation", false, ref this.instanceProperties);

			// The enable switch is shown whenever the cell is marked, but its word and logic mode
			// need both flags. With MarkCell true and ExternalEnable false, the switch shows and
			// the other two are hidden.
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ExternalEnable", this.MarkCell, ref this.instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ExternalEnableWord", this.MarkCell && this.ExternalEnable, ref this.instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ExternalEnableLogicMode", this.MarkCell && this.ExternalEnable, ref this.instanceProperties);

			// Refresh clears cached descriptor data for this object, so the grid picks up the
			// changed names and visibility.
			TypeDescriptor.Refresh(this);
		}

		/// <summary>
		/// Copies every setting from cell. The name goes straight to the field and skips the
		/// 255-character cut. The rest go through the setters, so ten of them set GeometryInvalid
		/// on this cell's parent. The reference is copied as well, leaving both cells with the same
		/// ArrayCellRef.
		/// </summary>
		internal void Copy(ArrayCell cell)
		{
			name = cell.name;
			this.MarkCell = cell.MarkCell;
			this.CellPreviewMode = cell.CellPreviewMode;
			this.CellPreviewColor = cell.CellPreviewColor;
			this.CellXOffset = cell.CellXOffset;
			this.CellYOffset = cell.CellYOffset;
			this.CellXNudge = cell.CellXNudge;
			this.CellYNudge = cell.CellYNudge;
			this.CellXGain = cell.CellXGain;
			this.CellYGain = cell.CellYGain;
			this.CellRotation = cell.CellRotation;
			this.ExternalEnable = cell.ExternalEnable;
			this.ExternalEnableWord = cell.ExternalEnableWord;
			this.ExternalEnableLogicMode = cell.ExternalEnableLogicMode;
			this.arrayCellRef = cell.arrayCellRef;
		}
		/// <summary>
		/// Creates a cell bound to the given parent and fills it with Copy. The source and its
		/// parent are left as they were, and the new parent ends up with geometry flagged invalid.
		/// </summary>
		internal ArrayCell Clone(LECBase parentObject)
		{
			ArrayCell ac = new ArrayCell(parentObject);
			ac.Copy(this);

			return ac;
		}
	}
	#endregion // ArrayCell
}
