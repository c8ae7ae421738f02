using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Security.Principal;
using System.ComponentModel;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;


namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Designers and property grids ask the converter named here when converting this type;
	/// ToString below supplies Name as the display text.
	/// </summary>
	[TypeConverter(typeof(InstalledFontConverter))]
	public sealed class InstalledFont : CalriNo.LocalizedStrings.GlobalizedObject
	{
		// PROPERTIES//********************
		private ImageChangeEventHandler d;
		internal event ImageChangeEventHandler OnImageInvalid
		{
			add
			{
				lock (this)
				{
					d += value;
				}
			}
			remove
			{
				lock (this)
				{
					d -= value;
				}
			}
		}
		public String Name
		{
			get
			{
				return name;
			}
			set { name = value; }
		}
		/// <summary>
		/// Defaults to "Arial", so a record that carries no non-empty FamilyName property still
		/// reports and displays that name.
		/// </summary>
		private string name = "Arial";

		public String Copyright
		{
			get { return copyright; }
			set { copyright = value; }
		}
		private string copyright = String.Empty;

		public bool IsLaserFont
		{
			get { return isLaserFont; }
			set
			{
				isLaserFont = value;
			}
		}
		private bool isLaserFont;

		public bool HasRegular
		{
			get { return hasRegular; }
			set { hasRegular = value; }
		}
		private bool hasRegular;

		public bool HasBold
		{
			get { return hasBold; }
			set { hasBold = value; }
		}
		private bool hasBold;

		public bool HasItalic
		{
			get { return hasItalic; }
			set { hasItalic = value; }
		}
		private bool hasItalic;

		public bool HasBoldItalic
		{
			get { return hasBoldItalic; }
			set { hasBoldItalic = value; }
		}
		private bool hasBoldItalic;

		public string RegularFileName
		{
			get { return regularFileName; }
			set { regularFileName = value; }
		}
		private string regularFileName = String.Empty;

		public string BoldFileName
		{
			get { return boldFileName; }
			set { boldFileName = value; }
		}
		private string boldFileName = String.Empty;

		public string ItalicFileName
		{
			get { return italicFileName; }
			set { italicFileName = value; }
		}
		private string italicFileName = String.Empty;

		public string BoldItalicFileName
		{
			get { return boldItalicFileName; }
			set { boldItalicFileName = value; }
		}
		private string boldItalicFileName = String.Empty;

		/// <summary>
		/// Serialized as a four-byte Int32 under the name RegularIndex; like the other indexes it
		/// stays 0 when a record lacks it.
		/// </summary>
		public int RegularIndex
		{
			get { return regularIndex; }
			set { regularIndex = value; }
		}
		private int regularIndex;

		public int BoldIndex
		{
			get { return boldIndex; }
			set { boldIndex = value; }
		}
		private int boldIndex;

		public int ItalicIndex
		{
			get { return italicIndex; }
			set { italicIndex = value; }
		}
		private int italicIndex;

		public int BoldItalicIndex
		{
			get { return boldItalicIndex; }
			set { boldItalicIndex = value; }
		}
		private int boldItalicIndex;

		/// <summary>
		/// Hidden from property grids, and neither written by PropertiesToBytes nor matched by
		/// PropertyFromBytes, so it survives only in memory.
		/// </summary>
		[Browsable(false)]
		public ulong RecordRef
		{
			get { return recordRef; }
			set { recordRef = value; }
		}
		private ulong recordRef;

		//********************

		PropertyDescriptorCollection instanceProperties;

		public InstalledFont()
		{
			// Descriptors are fetched once here and kept for the life of the object.
			instanceProperties = System.ComponentModel.TypeDescriptor.GetProperties(this);
		}


		public override string ToString()
		{
			return Name;
		}

		#region Serialization
		//FROM/TO BYTES*******************
		internal int NumProperties()
		{
			// Fifteen increments, one per property that PropertiesToBytes writes and
			// PropertyFromBytes recognizes; adding a property means adding an increment here as
			// well.
			int numProperties = 0;
			numProperties++;
			numProperties++;
			numProperties++;
			numProperties++;
			numProperties++;
			numProperties++;
			numProperties++;
			numProperties++;
			numProperties++;
			numProperties++;
			numProperties++;
			numProperties++;
			numProperties++;
			numProperties++;
			numProperties++;
			return numProperties;
		}

		internal LECResponse FromBytes(byte[] bytes)
		{
			// The object header sits at offset 0 and gives the property count and where the jump
			// table starts.
			LECObjectHeader objHeader = new LECObjectHeader(ref bytes, 0);
			int offset = 0;
			JumpTable currentJump;
			LECPropertyHeader currentProp;
			LECResponse result = LECResponse.LECSUCCESS;

			for (int i = 0; i < objHeader.numProperties; i++)
			{
				// Jump entries are fixed-size and packed, so entry i lies at tableOffset + i ×
				// entry size; with entries of 8 bytes and tableOffset 32, entry 2 starts at 48.
				offset = objHeader.tableOffset + i * JumpTable.SizeOf();
				currentJump = new JumpTable(ref bytes, offset);
				currentProp = new LECPropertyHeader(ref bytes, currentJump.listOffset);
				// A zero-size property is skipped, leaving that field at its current or default
				// value.
				if (currentProp.size == 0)
					continue;
				// The first failing property ends the load; properties assigned before it keep
				// their new values.
				result = PropertyFromBytes(ref bytes, ref currentProp);
				if (result != LECResponse.LECSUCCESS)
					return result;
			}

			return LECResponse.LECSUCCESS;
		}
		private LECResponse PropertyFromBytes(ref byte[] byteArray, ref LECPropertyHeader propRecord)
		{
			// Names are compared case-sensitively, so they must match the names written by
			// PropertiesToBytes exactly; strings are read as UTF-16 little-endian with size in
			// bytes (the name "Arial" occupies 10 bytes), booleans from one byte where non-zero
			// means true, and indexes from four bytes.
			if (propRecord.propertyName.Equals("FamilyName"))
				Name = new UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);
			else if (propRecord.propertyName.Equals("Copyright"))
				Copyright = new UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);

			else if (propRecord.propertyName.Equals("isLaserFont"))
				IsLaserFont = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
			else if (propRecord.propertyName.Equals("hasRegular"))
				HasRegular = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
			else if (propRecord.propertyName.Equals("hasBold"))
				HasBold = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
			else if (propRecord.propertyName.Equals("hasItalic"))
				HasItalic = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
			else if (propRecord.propertyName.Equals("hasBoldItalic"))
				HasBoldItalic = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);

			else if (propRecord.propertyName.Equals("RegularFileName"))
				RegularFileName = new UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);
			else if (propRecord.propertyName.Equals("RegularIndex"))
				RegularIndex = BitConverter.ToInt32(byteArray, propRecord.dataOffset);

			else if (propRecord.propertyName.Equals("BoldFileName"))
				BoldFileName = new UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);
			else if (propRecord.propertyName.Equals("BoldIndex"))
				BoldIndex = BitConverter.ToInt32(byteArray, propRecord.dataOffset);

			else if (propRecord.propertyName.Equals("ItalicFileName"))
				ItalicFileName = new UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);
			else if (propRecord.propertyName.Equals("ItalicIndex"))
				ItalicIndex = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
			else if (propRecord.propertyName.Equals("BoldItalicFileName"))
				BoldItalicFileName = new UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);
			else if (propRecord.propertyName.Equals("BoldItalicIndex"))
				BoldItalicIndex = BitConverter.ToInt32(byteArray, propRecord.dataOffset);

			// A name that matches none of the branches above falls through to here and is ignored.
			return LECResponse.LECSUCCESS;
		}

		internal static int PropertiesToBytes(ref InstalledFont record, ref byte[] byteArray, string structName, ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
		{
			byte[] prop = null;

			// Strings are passed with an empty structure name while the value properties below get
			// structName; a null string property makes GetBytes throw ArgumentNullException.
			prop = new UnicodeEncoding().GetBytes(record.Name); objutils.GetPropertyHeaders(ref byteArray, "", "FamilyName", ref prop, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			prop = new UnicodeEncoding().GetBytes(record.Copyright); objutils.GetPropertyHeaders(ref byteArray, "", "Copyright", ref prop, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			// BitConverter turns a bool into a single byte, 1 for true and 0 for false, which
			// PropertyFromBytes reads back with ToBoolean.
			prop = BitConverter.GetBytes(record.IsLaserFont); objutils.GetPropertyHeaders(ref byteArray, structName, "isLaserFont", ref prop, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			prop = BitConverter.GetBytes(record.HasRegular); objutils.GetPropertyHeaders(ref byteArray, structName, "hasRegular", ref prop, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			prop = BitConverter.GetBytes(record.HasBold); objutils.GetPropertyHeaders(ref byteArray, structName, "hasBold", ref prop, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			prop = BitConverter.GetBytes(record.HasItalic); objutils.GetPropertyHeaders(ref byteArray, structName, "hasItalic", ref prop, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			prop = BitConverter.GetBytes(record.HasBoldItalic); objutils.GetPropertyHeaders(ref byteArray, structName, "hasBoldItalic", ref prop, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			prop = new UnicodeEncoding().GetBytes(record.RegularFileName); objutils.GetPropertyHeaders(ref byteArray, "", "RegularFileName", ref prop, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			// Int32 values become four bytes in the machine's byte order, the same order ToInt32
			// assumes when reading them back.
			prop = BitConverter.GetBytes(record.RegularIndex); objutils.GetPropertyHeaders(ref byteArray, structName, "RegularIndex", ref prop, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			prop = new UnicodeEncoding().GetBytes(record.BoldFileName); objutils.GetPropertyHeaders(ref byteArray, "", "BoldFileName", ref prop, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			prop = BitConverter.GetBytes(record.BoldIndex); objutils.GetPropertyHeaders(ref byteArray, structName, "BoldIndex", ref prop, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			prop = new UnicodeEncoding().GetBytes(record.ItalicFileName); objutils.GetPropertyHeaders(ref byteArray, "", "ItalicFileName", ref prop, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			prop = BitConverter.GetBytes(record.ItalicIndex); objutils.GetPropertyHeaders(ref byteArray, structName, "ItalicIndex", ref prop, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			prop = new UnicodeEncoding().GetBytes(record.BoldItalicFileName); objutils.GetPropertyHeaders(ref byteArray, "", "BoldItalicFileName", ref prop, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			prop = BitConverter.GetBytes(record.BoldItalicIndex); objutils.GetPropertyHeaders(ref byteArray, structName, "BoldItalicIndex", ref prop, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			// The start and count values are passed by reference through every call, so the value
			// returned is the position left after the last property.
			return propertiesStart;
		}
		internal void ManageBrowsableProps(LECPropertyEventArgs e)
		{
		}

		#endregion

		#region LEC File Functions
		internal LECResponse FromFile(string fileName)
		{
			// A missing file is reported as a response code rather than an exception.
			if (false == File.Exists(fileName))
				return LECResponse.LECFILENOTFOUND;

			byte[] fileBytes = File.ReadAllBytes(fileName);

			// An empty file returns LECEXCLUDE before any field is read.
			if (fileBytes == null || fileBytes.Length == 0)
				return LECResponse.LECEXCLUDE;


			int offset = 0;

			// The header is read field by field, each step advancing offset: a two-byte key, two
			// skipped bytes, a four-byte binary version and a two-byte font version, so the text
			// block starts at byte 10.
			UInt16 filenameKey = BitConverter.ToUInt16(fileBytes, offset); offset += 2;
			BitConverter.ToUInt16(fileBytes, offset); offset += 2;
			UInt32 binaryVersion = BitConverter.ToUInt32(fileBytes, offset); offset += 4;
			UInt16 lecFontVersion = BitConverter.ToUInt16(fileBytes, offset); offset += 2;

			// Eighty bytes are read as ASCII from offset 10, so the file must hold at least 90
			// bytes for this read.
			String tempString = new ASCIIEncoding().GetString(fileBytes, offset, 80); //we have a 80 char max for this version of font

			// Any key other than this fixed value marks the file as not in this format; a match
			// returns success and leaves this object's properties unchanged.
			if (filenameKey != 0xC0DE)
				return LECResponse.LECNOTLEC;
			
			return LECResponse.LECSUCCESS;
		}

		#endregion
		}
}
