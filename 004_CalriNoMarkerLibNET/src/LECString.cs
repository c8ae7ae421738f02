/*
 * Holds the settings of a text mark whose content comes from a source chosen by NextStringSource:
 * a serial counter, an automatic date with work shifts, a spool buffer, a merge file, a custom
 * format or a linked object. The properties carry localized attributes for a property grid, and
 * ManageBrowsableProps shows only the ones that matter for the current source and reset mode.
 * PropertiesToBytes writes each setting as a named record, and PropertyFromBytes reads such
 * records back by dispatching on their names. NumProperties must count exactly the records that
 * PropertiesToBytes writes. Several setters raise InvalidFlags so the property browser and the
 * rendering are refreshed.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using CalriNo.LECCommonLib;
using CalriNo.LocalizedStrings;
using WW.Cad.Drawing;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Text mark built on LECMark. The constructor is protected, so instances come only from
	/// derived classes. Adding a property here means updating NumProperties, PropertyFromBytes,
	/// PropertiesToBytes, CopyAsDefault and ManageBrowsableProps together.
	/// </summary>
	public class LECString :  LECMark
	{
		/// <summary>
		/// Literal text of the mark. It is serialized as UTF-16 and is the one setting that
		/// CopyAsDefault does not copy.
		/// </summary>
		protected string stringValue = string.Empty;
		/// <summary>
		/// Selects which group of the properties below is used and shown. It holds the enum's
		/// default value until it is set.
		/// </summary>
		protected StringSource nextStringSource;
		protected Justification stringJustify = Justification.TL;

		#region Serialization

		bool updateWhenSkipped;
		SerializeResetMode	serializeReset;
		/// <summary>
		/// The null here is replaced in the constructor by a ShiftCode owned by this object.
		/// PropertiesToBytes and CopyAsDefault use it without a null check.
		/// </summary>
		ShiftCode			serializeResetTime = null;
		/// <summary>
		/// The setter keeps this value within 1..32767.
		/// </summary>
		int					serializeBatch = 1;
		int					serializeIncrement = 1;
		/// <summary>
		/// Reset limit and reset value are kept as strings rather than numbers, and both start as
		/// "0".
		/// </summary>
		string				serializeResetLimit = "0";
		string				serializeResetTo = "0";
		UserInputPort		serializeResetPort = UserInputPort.PIN0;
		#endregion

		#region Auto Date

		DateFormat				autoDateFormat;
		/// <summary>
		/// Created empty in the constructor and grown one item at a time while "TimeShifts" records
		/// are read.
		/// </summary>
		ShiftCodeCollection		workShiftCollection;
		#endregion

		#region Spool

		/// <summary>
		/// The setter keeps this value within 0..9.
		/// </summary>
		int						memBufferIndex = 0;
		#endregion

		#region Merge

		TextMergeSource				mergeSource;
		string						mergeFileName = string.Empty;
		/// <summary>
		/// Stored zero-based, while MergeStartLine exposes it one-based. The serialized form is
		/// this zero-based field.
		/// </summary>
		int							mergeStartLine = 0;
		/// <summary>
		/// Starts at 0 because there is no initializer. The setter rejects values below 1, so 0 can
		/// only come from this default.
		/// </summary>
		int							mergeGroupCount;
		#endregion

		#region Other Properties

		string						customformatSpecifier		= "";
		string						linkedObjName				= "";
		#endregion

		#region Constructor

		/// <summary>
		/// Both owned objects are created before any property is set or read, so later code can use
		/// them directly.
		/// </summary>
		protected LECString (LECJob owner) :base (owner)
		{
			workShiftCollection			= new ShiftCodeCollection(this as LECBase);
			serializeResetTime			= new ShiftCode(this);
		}

		#endregion

		#region Property Methods

		[DisplayName ("692")]
		[Description ("692")]
		[Browsable (true)]
		[ReadOnly (false)]
		public virtual string StringValue
		{
			get
			{
				return stringValue;
			}
			set
			{
				// Unlike most setters here, this one sets no InvalidFlags.
				stringValue = value;
			}
		}

		[GlobalizedCategory ("CAT3,3328")]
		[DisplayName ("3328")]
		[Description ("3328")]
		[Browsable (true)]
		[ReadOnly (false)]
		[TypeConverter (typeof (StringSourceConverter))]
		public virtual LECDefinitions.StringSource NextStringSource
		{
			get
			{
				return nextStringSource;
			}
			set
			{
				// ManageBrowsableProps and the rendered text both depend on the source, so both
				// the browser and the render state are marked invalid.
				nextStringSource = value;
				InvalidFlags |= ObjInvalidFlags.BROWSER_PROP_INVALID | ObjInvalidFlags.RENDER_INVALID;
			}
		}

		[GlobalizedCategory ("CAT3,3328")]
		[DisplayName ("3203")]
		[Description ("3203")]
		[Browsable (true)]
		[ReadOnly (false)]
		[TypeConverter (typeof (StringJustifyConverter))]
		public virtual LECDefinitions.Justification StringJustify
		{
			get
			{
				return stringJustify;
			}
			set
			{
				stringJustify = value;
				// Only the browser flag is set here, not RENDER_INVALID.
				InvalidFlags |= ObjInvalidFlags.BROWSER_PROP_INVALID;
			}
		}

		#region Serialization

		[GlobalizedCategory ("CAT3,3328")]
		[DisplayName ("3249")]
		[Description ("3249")]
		[Browsable (true)]
		[ReadOnly (false)]
		[TypeConverter (typeof (CalriNo.LocalizedStrings.BooleanYesNoConverter))]
		public bool UpdateWhenSkipped
		{
			get
			{
				return updateWhenSkipped;
			}
			set
			{
				updateWhenSkipped = value;
			}
		}

		[GlobalizedCategory ("CAT3,3328")]
		[DisplayName ("707")]
		[Description ("707")]
		[Browsable (true)]
		[ReadOnly (false)]
		public int SerializeBatch
		{
			get
			{
				return serializeBatch;
			}
			set
			{
				// Values out of range are dropped without error, and the previous value stays. For
				// example, 0 or 40000 leaves the batch unchanged. PropertyFromBytes also goes
				// through this setter.
				if (value > 32767 || value < 1)
				{
					return;
				}
				serializeBatch = value;
			}
		}

		[GlobalizedCategory ("CAT3,3328")]
		[DisplayName ("706")]
		[Description ("706")]
		[Browsable (true)]
		[ReadOnly (false)]
		public int SerializeIncrement
		{
			get
			{
				return serializeIncrement;
			}
			set
			{
				// No range check is made, so zero or negative increments are stored as given.
				serializeIncrement = value;
			}
		}

		[GlobalizedCategory ("CAT3,3328")]
		[DisplayName ("3250")]
		[Description ("3250")]
		[Browsable (true)]
		[ReadOnly (false)]
		[TypeConverter (typeof (SerializeResetModeConverter))]
		public SerializeResetMode SerializeReset
		{
			get
			{
				return serializeReset;
			}
			set
			{
				// This mode decides which reset sub-properties ManageBrowsableProps shows: limit,
				// reset value, port or time.
				serializeReset = value;
			}
		}

		[GlobalizedCategory ("CAT3,3328")]
		[DisplayName ("2464")]
		[Description ("2464")]
		[Browsable (true)]
		[ReadOnly (false)]
		public string SerializeResetLimit
		{
			get
			{
				return serializeResetLimit;
			}
			set
			{
				serializeResetLimit = value;
			}
		}

		[GlobalizedCategory ("CAT3,3328")]
		[DisplayName ("2462")]
		[Description ("2462")]
		[Browsable (true)]
		[ReadOnly (false)]
		public string SerializeResetTo
		{
			get
			{
				return serializeResetTo;
			}
			set
			{
				serializeResetTo = value;
			}
		}

		[GlobalizedCategory ("CAT3,3328")]
		[DisplayName ("451")]
		[Description ("451")]
		[Browsable (true)]
		[ReadOnly (false)]
		[TypeConverter (typeof (UserInputPortConverter))]
		public UserInputPort SerializeResetPort
		{
			get
			{
				return serializeResetPort;
			}
			set
			{
				serializeResetPort = value;
			}
		}

		[GlobalizedCategory ("CAT3,3328")]
		[DisplayName ("2463")]
		[Description ("2463")]
		[Browsable (true)]
		[ReadOnly (false)]
		public ShiftCode SerializeResetTime
		{
			get
			{
				return serializeResetTime;
			}
			set
			{
				// Replaces the owned ShiftCode instance instead of copying into it. CopyAsDefault
				// copies into it instead.
				serializeResetTime = value;
			}
		}

		#endregion

		#region Auto Date

		[GlobalizedCategory ("CAT3,3328")]
		[DisplayName ("3252")]
		[Description ("3252")]
		[Browsable (true)]
		[ReadOnly (false)]
		public LECDefinitions.DateFormat AutoDateFormat
		{
			get
			{
				return autoDateFormat;
			}
			set
			{
				autoDateFormat = value;
				// The visibility of WorkShiftColl depends on this format being DATE_CUST, so the
				// browser is marked invalid.
				InvalidFlags |= ObjInvalidFlags.BROWSER_PROP_INVALID | ObjInvalidFlags.RENDER_INVALID;
			}
		}

		/// <summary>
		/// This property has no Browsable attribute. Its visibility and its display name, which
		/// includes the item count, are set in ManageBrowsableProps.
		/// </summary>
		[GlobalizedCategory ("CAT3,3328")]
		[DisplayName ("1662")]
		[Description ("1662")]
		public ShiftCodeCollection WorkShiftColl
		{
			get
			{
				return workShiftCollection;
			}
			set
			{
				workShiftCollection = value;
			}
		}

		#endregion


		#region Spool

		[GlobalizedCategory ("CAT3,3328")]
		[DisplayName ("1626")]
		[Description ("1626")]
		[Browsable (true)]
		[ReadOnly (false)]
		public int MemBufferIndex
		{
			get
			{
				return memBufferIndex;
			}
			set
			{
				// Only 0..9 is accepted. For example, 10 or -1 leaves the index unchanged.
				if ((value < 0 )||(value > 9))
				{
					return;
				}
				memBufferIndex = value;
				InvalidFlags |= ObjInvalidFlags.BROWSER_PROP_INVALID | ObjInvalidFlags.RENDER_INVALID;
			}
		}

		#endregion

		#region Merge

		/// <summary>
		/// ReadOnly(true) only locks the grid. Code and PropertyFromBytes still set this property.
		/// Its serialized record is named "TextMergeSource".
		/// </summary>
		[GlobalizedCategory("CAT3,3328")]
		[DisplayName("4097")]
		[Description("4097")]
		[Browsable(true)]
		[ReadOnly(true)]
		[TypeConverter(typeof(TextMergeSourceConverter))]
		public LECDefinitions.TextMergeSource MergeSource
		{
			get
			{
				return mergeSource;
			}
			set
			{
				mergeSource = value;
			}
		}

		[GlobalizedCategory ("CAT3,3328")]
		[DisplayName ("702")]
		[Description ("702")]
		[Browsable (true)]
		[ReadOnly (false)]
		[Editor (typeof (MergeFileNameEditor), typeof (UITypeEditor))]
		public string MergeFileName
		{
			get
			{
				return mergeFileName;
			}
			set
			{
				mergeFileName = value;
			}
		}

		[GlobalizedCategory ("CAT3,3328")]
		[DisplayName ("704")]
		[Description ("704")]
		[Browsable(true)]
		[ReadOnly(false)]
		public int MergeStartLine
		{
			get
			{
				// Converts the stored zero-based line to one-based. For example, a stored 0 reads
				// as 1.
				return mergeStartLine + 1;
			}
			set
			{
				if (value < 1)
				{
					return;
				}
				// Setting 5 stores 4, and reading it back gives 5 again. Values below 1 are
				// ignored.
				mergeStartLine = value-1;
			}
		}

		[GlobalizedCategory ("CAT3,3328")]
		[DisplayName ("703")]
		[Description ("703")]
		[Browsable (true)]
		[ReadOnly (false)]
		public int MergeGroupCount
		{
			get
			{
				return mergeGroupCount;
			}
			set
			{
				// Rejects values below 1, so once set, the group count is at least 1.
				if (value < 1)
				{
					return;
				}
				mergeGroupCount = value;
			}
		}

		#endregion

		#region Other Properties

		[GlobalizedCategory ("CAT3,3328")]
		[DisplayName ("1855")]
		[Description ("1855")]
		[Browsable (true)]
		[ReadOnly (false)]
		public string CustomFormatSpecifier
		{
			get
			{
				return customformatSpecifier;
			}
			set
			{
				customformatSpecifier = value;
				InvalidFlags |= ObjInvalidFlags.BROWSER_PROP_INVALID | ObjInvalidFlags.RENDER_INVALID;
			}
		}

		[GlobalizedCategory ("CAT3,3328")]
		[DisplayName ("3408")]
		[Description ("3408")]
		[Browsable (true)]
		[ReadOnly (false)]
		public string LinkedObjName
		{
			get
			{
				return linkedObjName;
			}
			set
			{
				linkedObjName = value;
				InvalidFlags |= ObjInvalidFlags.BROWSER_PROP_INVALID | ObjInvalidFlags.RENDER_INVALID;
			}
		}

		/// <summary>
		/// Overrides the base property only to give it this category, its own labels and a
		/// converter. The backing field is inherited.
		/// </summary>
		[GlobalizedCategory ("CAT3,3328")]
		[DisplayName ("4481")]
		[Description ("4481")]
		[Browsable (true)]
		[ReadOnly (false)]
		[TypeConverter (typeof (RuntimeUpdateModeConverter))]
		public override LECDefinitions.RuntimeUpdateMode RuntimeUpdateMode
		{
			get
			{
				return runtimeUpdateMode;
			}
			set
			{
				runtimeUpdateMode = value;
			}
		}

		/// <summary>
		/// Same pattern as RuntimeUpdateMode, with a yes/no converter on the inherited flag.
		/// </summary>
		[GlobalizedCategory ("CAT3,3328")]
		[DisplayName ("3880")]
		[Description ("3880")]
		[Browsable (true)]
		[ReadOnly (false)]
		[TypeConverter (typeof (CalriNo.LocalizedStrings.BooleanYesNoConverter))]
		public override bool RuntimeUIUpdate
		{
			get
			{
				return runtimeUIUpdate;
			}
			set
			{
				runtimeUIUpdate = value;
			}
		}
		#endregion

		#endregion

		#region Protected Methods

		/// <summary>
		/// Adds this class's record count to ACount and passes the total to the base. Each
		/// increment below matches one record written by PropertiesToBytes. For example, with two
		/// work shifts and ShiftCode.NumProperties() returning n, this adds 18 + 2n + n.
		/// </summary>
		protected override int NumProperties(int ACount)
		{// +1 for each new property that's added in the derived class
			ACount++;//			StringValue					string
			ACount++;//			NextStringSource			int
			ACount++;//			StringJustify				int
			ACount++;//			UpdateWhenSkipped			bool

			ACount++;//			SerializeBatch				int
			ACount++;//			SerializeIncrement			int
			ACount++;//			SerializeReset				int
			ACount++;//			SerializeResetLimit			string

			ACount++;//			SerializeResetTo			string
			ACount++;//			SerializeResetPort			int
			ACount++;//			AutoDateFormat				int
			ACount++;//			MemBufferIndex				int

			ACount++;//			MergeSource					int
			ACount++;//			MergeFileName				string
			ACount++;//			MergeStartLine				int
			ACount++;//			MergeGroupCount				int

			ACount++;//			CustomFormatSpecifier		string
			ACount++;//			LinkedObjName				string
			// Depends on the current collection size, so the count is only right if the collection
			// does not change before PropertiesToBytes runs.
			ACount += workShiftCollection.Count * ShiftCode.NumProperties();//			workShiftCollection of ShiftCode
			ACount += ShiftCode.NumProperties();//				serializeResetTime			of type ShiftCode

			// The base class adds its own properties on top of this total.
			return base.NumProperties(ACount);
		}

		/// <summary>
		/// Restores one record. Struct records (work shifts, reset time) are matched by structName
		/// first, and plain records by propertyName. Any name not listed here is handed to the base
		/// class.
		/// </summary>
		protected override LECResponse PropertyFromBytes(ref byte[] byteArray, ref LECPropertyHeader propRecord)
		{
			if (propRecord.structName.Equals(("TimeShifts")))
			{
				ShiftCode newItem = null;
				// arrayRank is the item index. When the collection is shorter than rank+1, exactly
				// one new ShiftCode is appended. For example, count 0 with rank 0 appends an item,
				// and a later rank-0 record reuses index 0. Records for rank r therefore need
				// ranks 0..r-1 to have created their items first.
				if ( workShiftCollection.Count < propRecord.arrayRank+1)
				{
					newItem = new ShiftCode(this);
					workShiftCollection.Add(newItem);
				}
				else
				{
					newItem = workShiftCollection[propRecord.arrayRank];
				}
				return ShiftCode.PropertyFromBytes(ref newItem, ref byteArray, ref propRecord);
			}
			else if (propRecord.structName.Equals(("SerializeResetTime")))
			{
				// The reset-time records are applied to the owned field, passed by reference.
				return ShiftCode.PropertyFromBytes(ref serializeResetTime, ref byteArray, ref propRecord);
			}
			else if (propRecord.propertyName.Equals("StringValue"))
			{
				// Decodes size bytes from dataOffset as UTF-16 little-endian, matching the
				// UnicodeEncoding.GetBytes used when writing.
				StringValue = (new System.Text.UnicodeEncoding()).GetString(byteArray, propRecord.dataOffset, propRecord.size);
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("NextStringSource"))
			{
				// Enums are stored as 4-byte integers and cast back without a range check.
				NextStringSource = (LECDefinitions.StringSource)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("StringJustify"))
			{
				StringJustify = (LECDefinitions.Justification)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("UpdateWhenSkipped"))
			{
				// The boolean takes one byte, as written by BitConverter.GetBytes(bool).
				UpdateWhenSkipped = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("SerializeBatch"))
			{
				// Goes through the setter, so a stored value outside 1..32767 is ignored and the
				// current value stays.
				SerializeBatch = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("SerializeIncrement"))
			{
				SerializeIncrement = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("SerializeReset"))
			{
				SerializeReset = (LECDefinitions.SerializeResetMode)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("SerializeResetLimit"))
			{
				SerializeResetLimit = (new System.Text.UnicodeEncoding()).GetString(byteArray, propRecord.dataOffset, propRecord.size);
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("SerializeResetTo"))
			{
				SerializeResetTo = (new System.Text.UnicodeEncoding()).GetString(byteArray, propRecord.dataOffset, propRecord.size);
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("SerializeResetPort"))
			{
				SerializeResetPort = (LECDefinitions.UserInputPort)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("AutoDateFormat"))
			{
				AutoDateFormat = (LECDefinitions.DateFormat)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("MemBufferIndex"))
			{
				// Goes through the setter too, so stored values outside 0..9 are ignored.
				MemBufferIndex = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("TextMergeSource"))
			{
				// The record name differs from the property name and must match "TextMergeSource"
				// in PropertiesToBytes.
				MergeSource = (LECDefinitions.TextMergeSource)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("MergeFileName"))
			{
				MergeFileName = (new System.Text.UnicodeEncoding()).GetString(byteArray, propRecord.dataOffset, propRecord.size);
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("MergeStartLine"))
			{
				// Assigns the field directly because the stored value is already zero-based. For
				// example, a stored 4 gives field 4, which MergeStartLine shows as 5. Going
				// through the setter would store 3.
				mergeStartLine = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("MergeGroupCount"))
			{
				// Through the setter, a stored 0 or a negative count leaves the current value.
				MergeGroupCount = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("CustomFormatSpecifier"))
			{
				CustomFormatSpecifier = (new System.Text.UnicodeEncoding()).GetString(byteArray, propRecord.dataOffset, propRecord.size);
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("LinkedObjName"))
			{
				LinkedObjName = (new System.Text.UnicodeEncoding()).GetString(byteArray, propRecord.dataOffset, propRecord.size);
				return LECResponse.OK;
			}
			// Anything unmatched belongs to the base class.
			return base.PropertyFromBytes (ref byteArray, ref propRecord);
		}

		/// <summary>
		/// Writes each setting as a record. objutils.GetPropertyHeaders takes the bytes and
		/// advances the shared jump-table, data-start and count references. Plain properties use an
		/// empty struct name, and the record names must match the checks in PropertyFromBytes. The
		/// base class then writes its records after these.
		/// </summary>
		protected override int PropertiesToBytes(ref byte[] byteArray, ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
		{
			byte[] bytes = null;
			// Strings become UTF-16 bytes with no terminator. The reader uses the record size to
			// know the length.
			bytes = (new System.Text.UnicodeEncoding()).GetBytes(StringValue);
			objutils.GetPropertyHeaders(ref byteArray, "", "StringValue", ref bytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			// Enums and ints become 4 bytes each in the machine's byte order via BitConverter.
			bytes = BitConverter.GetBytes((int)NextStringSource);
			objutils.GetPropertyHeaders(ref byteArray, "", "NextStringSource", ref bytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			bytes = BitConverter.GetBytes((int)StringJustify);
			objutils.GetPropertyHeaders(ref byteArray, "", "StringJustify", ref bytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			bytes = BitConverter.GetBytes(UpdateWhenSkipped);
			objutils.GetPropertyHeaders(ref byteArray, "", "UpdateWhenSkipped", ref bytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			bytes = BitConverter.GetBytes(SerializeBatch);
			objutils.GetPropertyHeaders(ref byteArray, "", "SerializeBatch", ref bytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			bytes = BitConverter.GetBytes(SerializeIncrement);
			objutils.GetPropertyHeaders(ref byteArray, "", "SerializeIncrement", ref bytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			bytes = BitConverter.GetBytes((int)SerializeReset);
			objutils.GetPropertyHeaders(ref byteArray, "", "SerializeReset", ref bytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			bytes = (new System.Text.UnicodeEncoding()).GetBytes(SerializeResetLimit);
			objutils.GetPropertyHeaders(ref byteArray, "", "SerializeResetLimit", ref bytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			bytes = (new System.Text.UnicodeEncoding()).GetBytes(SerializeResetTo);
			objutils.GetPropertyHeaders(ref byteArray, "", "SerializeResetTo", ref bytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			bytes = BitConverter.GetBytes((int)SerializeResetPort);
			objutils.GetPropertyHeaders(ref byteArray, "", "SerializeResetPort", ref bytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			bytes = BitConverter.GetBytes((int)AutoDateFormat);
			objutils.GetPropertyHeaders(ref byteArray, "", "AutoDateFormat", ref bytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			bytes = BitConverter.GetBytes(MemBufferIndex);
			objutils.GetPropertyHeaders(ref byteArray, "", "MemBufferIndex", ref bytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			// Written under "TextMergeSource" rather than the property name.
			bytes = BitConverter.GetBytes((int)MergeSource);
			objutils.GetPropertyHeaders(ref byteArray, "", "TextMergeSource", ref bytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			bytes = (new System.Text.UnicodeEncoding()).GetBytes(MergeFileName);
			objutils.GetPropertyHeaders(ref byteArray, "", "MergeFileName", ref bytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			// The raw zero-based field is written, matching the direct field assignment when
			// reading.
			bytes = BitConverter.GetBytes(mergeStartLine);
			objutils.GetPropertyHeaders(ref byteArray, "", "MergeStartLine", ref bytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			bytes = BitConverter.GetBytes(MergeGroupCount);
			objutils.GetPropertyHeaders(ref byteArray, "", "MergeGroupCount", ref bytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			bytes = ((new System.Text.UnicodeEncoding()).GetBytes(CustomFormatSpecifier));
			objutils.GetPropertyHeaders(ref byteArray, "", "CustomFormatSpecifier", ref bytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			bytes = (new System.Text.UnicodeEncoding()).GetBytes(LinkedObjName);
			objutils.GetPropertyHeaders(ref byteArray, "", "LinkedObjName", ref bytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			// Each shift is written with its loop index as rank, which is the index
			// PropertyFromBytes uses to place or create items.
			for (int i = 0; i < workShiftCollection.Count; i++)
			{
				ShiftCode item = workShiftCollection[i];
				ShiftCode.PropertiesToBytes(ref item, ref byteArray, "TimeShifts", i, ref jumpTableStart, ref propertiesStart, ref numProperties);
			}

			// The reset time is always written, with rank 0, whatever the source.
			ShiftCode.PropertiesToBytes(ref this.serializeResetTime, ref byteArray, "SerializeResetTime", 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			return base.PropertiesToBytes (ref byteArray, ref jumpTableStart, ref propertiesStart, ref numProperties);
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Sets grid visibility of each property from the current source, reset mode and date
		/// format. It then refreshes the work-shift display name and the shift codes, and finally
		/// lets the base class manage its own properties.
		/// </summary>
		public override void ManageBrowsableProps(LECPropertyEventArgs e)
		{
			// The serial settings apply to both the SERI and TIME_OF_DAY sources.
			bool serializeIsEnabled = (nextStringSource == StringSource.SERI) || (nextStringSource == StringSource.TIME_OF_DAY);
			// This flag is true whenever the source is anything other than StringSource.Empty.
			bool ssrcIsZero = !(nextStringSource == StringSource.Empty);
			// UpdateWhenSkipped applies to these seven sources only.
			bool showStringSource = (nextStringSource == StringSource.DATE_AUTO) ||
				(nextStringSource == StringSource.SPOOL) ||
				(nextStringSource == StringSource.CUSTOM_FORMAT) ||
				(nextStringSource == StringSource.LINK) ||
				(nextStringSource == StringSource.TIME_OF_DAY) ||
				(nextStringSource == StringSource.SERI) ||
				(nextStringSource == StringSource.SPL);

			LECBase.SetPropertyIsBrowsable("StringValue", true, ref this.instanceProperties);
			LECBase.SetPropertyIsBrowsable("NextStringSource", true, ref this.instanceProperties);
			// StringJustify also needs CanShowObjectJustify, which derived classes may override.
			LECBase.SetPropertyIsBrowsable("StringJustify", ssrcIsZero && CanShowObjectJustify(), ref this.instanceProperties);
			LECBase.SetPropertyIsBrowsable("UpdateWhenSkipped", showStringSource, ref this.instanceProperties);
			LECBase.SetPropertyIsBrowsable("SerializeBatch", serializeIsEnabled, ref this.instanceProperties);
			LECBase.SetPropertyIsBrowsable("SerializeIncrement", serializeIsEnabled, ref this.instanceProperties);
			LECBase.SetPropertyIsBrowsable("SerializeReset", serializeIsEnabled, ref this.instanceProperties);
			// The limit applies only to Reset_After_N_Units, while the reset value applies to
			// every mode except None. The port and time apply to edge and time-of-day resets
			// respectively.
			LECBase.SetPropertyIsBrowsable("SerializeResetLimit", serializeIsEnabled && (SerializeReset == SerializeResetMode.Reset_After_N_Units), ref this.instanceProperties);
			LECBase.SetPropertyIsBrowsable("SerializeResetTo", serializeIsEnabled && (SerializeReset != SerializeResetMode.None), ref this.instanceProperties);
			LECBase.SetPropertyIsBrowsable("SerializeResetPort", serializeIsEnabled && (SerializeReset == SerializeResetMode.Reset_at_Edge_of_Input_Pin), ref this.instanceProperties);
			LECBase.SetPropertyIsBrowsable("SerializeResetTime", serializeIsEnabled && (SerializeReset == SerializeResetMode.Reset_at_Time_of_Day), ref this.instanceProperties);
			LECBase.SetPropertyIsBrowsable("AutoDateFormat", (NextStringSource == StringSource.DATE_AUTO), ref this.instanceProperties);
			LECBase.SetPropertyIsBrowsable("WorkShiftColl", (NextStringSource == StringSource.DATE_AUTO) && (AutoDateFormat == DateFormat.DATE_CUST), ref this.instanceProperties);
			LECBase.SetPropertyIsBrowsable("MemBufferIndex", (NextStringSource == StringSource.SPOOL), ref this.instanceProperties);
			LECBase.SetPropertyIsBrowsable("MergeSource", (NextStringSource == StringSource.SPL), ref this.instanceProperties);
			LECBase.SetPropertyIsBrowsable("MergeFileName", (NextStringSource == StringSource.SPL), ref this.instanceProperties);
			LECBase.SetPropertyIsBrowsable("MergeStartLine", (NextStringSource == StringSource.SPL), ref this.instanceProperties);
			LECBase.SetPropertyIsBrowsable("MergeGroupCount", (NextStringSource == StringSource.SPL), ref this.instanceProperties);
			LECBase.SetPropertyIsBrowsable("CustomFormatSpecifier", (NextStringSource == StringSource.CUSTOM_FORMAT), ref this.instanceProperties);
			LECBase.SetPropertyIsBrowsable("LinkedObjName", (NextStringSource == StringSource.LINK), ref this.instanceProperties);
			LECBase.SetPropertyIsBrowsable("RuntimeUpdateMode", (NextStringSource != StringSource.Empty), ref this.instanceProperties);
			LECBase.SetPropertyIsBrowsable("RuntimeUIUpdate", (NextStringSource != StringSource.Empty), ref this.instanceProperties);			
			// A default object hides StringValue, overriding the true set at the top.
			if(this.IsDefault)
				LECBase.SetPropertyIsBrowsable("StringValue", false, ref this.instanceProperties);

			string Result = "";
			// Builds the label from localized string 3751 and the item count. For example, three
			// shifts give the text followed by "  (3)".
			Result= LocStr.GetLocStr(3751) + "  (" + Convert.ToString(this.WorkShiftColl.Count) + ")";
			LECBase.SetPropertyDisplayName("WorkShiftColl", Result, ref this.instanceProperties);

			// With no contained property, every shift code refreshes. When a ShiftCode is the
			// contained property, only that one refreshes.
			if(e.containedProperty == null)
			{
				foreach (ShiftCode item in this.WorkShiftColl)
				{
					item.ManageBrowsableProps(e);
				}
			}
			else if(e.containedProperty is ShiftCode)
			{
				(e.containedProperty as ShiftCode).ManageBrowsableProps(e);
			}
			base.ManageBrowsableProps (e);
		}

		/// <summary>
		/// Copies every setting except StringValue from another LECString. Any other type, or null,
		/// is ignored. Values pass through the setters, so range checks apply and InvalidFlags are
		/// raised.
		/// </summary>
		public override void CopyAsDefault (LECBase obj)
		{
			LECString sourceObj = obj as LECString;
			if (sourceObj == null)
				return;
			NextStringSource = sourceObj.NextStringSource;
			StringJustify = sourceObj.StringJustify;
			UpdateWhenSkipped = sourceObj.UpdateWhenSkipped;
			SerializeBatch = sourceObj.SerializeBatch;
			SerializeIncrement = sourceObj.SerializeIncrement;
			SerializeReset = sourceObj.SerializeReset;
			SerializeResetLimit = sourceObj.SerializeResetLimit;
			SerializeResetTo = sourceObj.SerializeResetTo;
			SerializeResetPort = sourceObj.SerializeResetPort;
			
			AutoDateFormat = sourceObj.AutoDateFormat;
			// The work shifts are rebuilt as new ShiftCode objects owned by this mark, so the two
			// marks share no items.
			workShiftCollection.Clear();
			foreach (ShiftCode item in sourceObj.WorkShiftColl)
			{
				ShiftCode newItem = new ShiftCode(this);
				newItem.Copy(item);
				workShiftCollection.Add(newItem);
			}
			// Copies into the existing reset-time object rather than replacing it.
			this.SerializeResetTime.Copy(sourceObj.SerializeResetTime);

			MemBufferIndex = sourceObj.MemBufferIndex;

			MergeSource = sourceObj.MergeSource;
			// The getter adds 1 and the setter subtracts 1, so the zero-based field is copied
			// unchanged. For example, 4 reads as 5 and is stored as 4.
			MergeStartLine = sourceObj.MergeStartLine;
			MergeGroupCount = sourceObj.MergeGroupCount;
			MergeFileName = sourceObj.MergeFileName;

			CustomFormatSpecifier = sourceObj.CustomFormatSpecifier;
			LinkedObjName = sourceObj.LinkedObjName;
			// The base class copies its own settings last.
			base.CopyAsDefault (obj);
		}

		#endregion

		#region ILECImageProvider Members

		/// <summary>
		/// Empty override, so nothing happens here when the image is marked invalid.
		/// </summary>
		internal override void ImageInvalid()
		{
		}

		#endregion

		#region Internal Methods
		/// <summary>
		/// Virtual method to determine if we can show the object justify.
		/// May be virtual if we want to hide / show in some cases.
		/// </summary>
		/// <returns>True : we show it, false, we don't</returns>
		internal virtual bool CanShowObjectJustify()
		{
			// Always true here. ManageBrowsableProps combines it with the source check to decide
			// whether StringJustify is shown.
			return true;
		}

		#endregion
	}
}
