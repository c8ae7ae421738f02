/*
 * Holds a master interlock switch and four interlocks, each with an enable flag, a polarity flag
 * and a text description, for editing in a property grid. The constructor unpacks the flags from
 * an integer word and snapshots every value as its original. Each property setter then recomputes
 * interlocksInvalid against that snapshot. GetInterlockWord packs the flags back into an integer,
 * and Clone and Equals copy or compare records. ManageBrowsableProps shows or hides the dependent
 * properties from the enable flags, so it must be called again after an enable flag changes for
 * the grid to follow.
 */
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
	#region InterlocksRecord
	internal sealed class InterlocksRecord:GlobalizedObject
	{
		/// <summary>
		/// Property descriptors for this instance, taken in the constructor and passed by ref to
		/// the browsable helper, so the helper may replace the collection it works on.
		/// </summary>
		System.ComponentModel.PropertyDescriptorCollection instanceProperties;
		/// <summary>
		/// Snapshot of the values as decoded at construction; only the constructor and Clone assign
		/// these, and AnyInterlockChanged compares against them.
		/// </summary>
		internal bool originalEnableInterlocks;
		internal bool originalEnableInterlock1;
		internal bool originalInterlock1High;
		internal string originalInterlock1Description;
		internal bool originalEnableInterlock2;
		internal bool originalInterlock2High;
		internal string originalInterlock2Description;
		internal bool originalEnableInterlock3;
		internal bool originalInterlock3High;
		internal string originalInterlock3Description;
		internal bool originalEnableInterlock4;
		internal bool originalInterlock4High;
		internal string originalInterlock4Description;
		/// <summary>
		/// True while at least one of the thirteen editable values differs from its snapshot;
		/// setting a value back to its original makes it false again.
		/// </summary>
		public bool interlocksInvalid;

		object owner;

		/// <summary>
		/// Kept out of the grid; Equals compares it by reference.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public object Owner
		{
			get{return owner;}
			set{owner = value;}
		}

		bool enableInterlocks;
		bool enableInterlock1;
		bool interlock1High;
		/// <summary>
		/// The default descriptions are not encoded in the word, so they become the originals
		/// unless Clone overwrites them.
		/// </summary>
		string interlock1Description = "Interlock 1";
		bool enableInterlock2;
		bool interlock2High;
		string interlock2Description = "Interlock 2";
		bool enableInterlock3;
		bool interlock3High;
		string interlock3Description = "Interlock 3";
		bool enableInterlock4;
		bool interlock4High;
		string interlock4Description = "Interlock 4";

		/// <summary>
		/// The descriptors are fetched first, and the originals are copied only after
		/// SetInterlockWord has decoded the word. That way the snapshot holds the decoded flags and
		/// not the field defaults, and a new record starts with interlocksInvalid false.
		/// </summary>
		internal InterlocksRecord(int interlockWord)
		{
			instanceProperties = System.ComponentModel.TypeDescriptor.GetProperties(this);
			SetInterlockWord(interlockWord);
			originalEnableInterlocks  = enableInterlocks;
			originalEnableInterlock1  = enableInterlock1;
			originalInterlock1High    = interlock1High;
			originalInterlock1Description = interlock1Description;
			originalEnableInterlock2  = enableInterlock2;
			originalInterlock2High    = interlock2High;
			originalInterlock2Description = interlock2Description;
			originalEnableInterlock3  = enableInterlock3;
			originalInterlock3High    = interlock3High;
			originalInterlock3Description = interlock3Description;
			originalEnableInterlock4  = enableInterlock4;
			originalInterlock4High    = interlock4High;
			originalInterlock4Description = interlock4Description;
		}

		/// <summary>
		/// Checks all thirteen values rather than only the one just set. Otherwise changing A, then
		/// changing B back, would wrongly clear the flag while A still differs.
		/// </summary>
		private bool AnyInterlockChanged()
		{
			return enableInterlocks != originalEnableInterlocks
				|| enableInterlock1 != originalEnableInterlock1
				|| interlock1High != originalInterlock1High
				|| interlock1Description != originalInterlock1Description
				|| enableInterlock2 != originalEnableInterlock2
				|| interlock2High != originalInterlock2High
				|| interlock2Description != originalInterlock2Description
				|| enableInterlock3 != originalEnableInterlock3
				|| interlock3High != originalInterlock3High
				|| interlock3Description != originalInterlock3Description
				|| enableInterlock4 != originalEnableInterlock4
				|| interlock4High != originalInterlock4High
				|| interlock4Description != originalInterlock4Description;
		}

		#region Properties.
		/// <summary>
		/// The category, name and description strings are keys resolved by the globalized
		/// attributes, not display text.
		/// </summary>
		[GlobalizedCategory("CAT1,1149")]
		[System.ComponentModel.DisplayName("1152")]
		[System.ComponentModel.Description("1152")]
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.ReadOnly(false)]
		[System.ComponentModel.TypeConverter(typeof(BooleanYesNoConverter))]
		public bool EnableInterlocks
		{
			get{return enableInterlocks;}
			set
			{
				enableInterlocks = value;
				// The flag reflects whether any property still differs from its original.
				interlocksInvalid = AnyInterlockChanged();
			}
		}

		[GlobalizedCategory("CAT2,4029")]
		[System.ComponentModel.DisplayName("1672")]
		[System.ComponentModel.Description("1672")]
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.ReadOnly(false)]
		[System.ComponentModel.TypeConverter(typeof(BooleanYesNoConverter))]
		public bool EnableInterlock1
		{
			get{return enableInterlock1;}
			set
			{
				enableInterlock1 = value;
				interlocksInvalid = AnyInterlockChanged();
			}
		}
		[GlobalizedCategory("CAT2,4029")]
		[System.ComponentModel.DisplayName("4033")]
		[System.ComponentModel.Description("4033")]
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.ReadOnly(false)]
		[System.ComponentModel.TypeConverter(typeof(BooleanLogicPolarityConverter))]
		public bool Interlock1High
		{
			get{return interlock1High;}
			set
			{
				interlock1High = value;
				interlocksInvalid = AnyInterlockChanged();
			}
		}

		[GlobalizedCategory("CAT2,4029")]
		[System.ComponentModel.DisplayName("1055")]
		[System.ComponentModel.Description("1055")]
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.ReadOnly(false)]
		public string Interlock1Description
		{
			get{return interlock1Description;}
			set
			{
				interlock1Description = value;
				interlocksInvalid = AnyInterlockChanged();
			}
		}

		[GlobalizedCategory("CAT3,4030")]
		[System.ComponentModel.DisplayName("1672")]
		[System.ComponentModel.Description("1672")]
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.ReadOnly(false)]
		[System.ComponentModel.TypeConverter(typeof(BooleanYesNoConverter))]
		public bool EnableInterlock2
		{
			get{return enableInterlock2;}
			set
			{
				enableInterlock2 = value;
				interlocksInvalid = AnyInterlockChanged();
			}
		}
		[GlobalizedCategory("CAT3,4030")]
		[System.ComponentModel.DisplayName("4033")]
		[System.ComponentModel.Description("4033")]
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.ReadOnly(false)]
		[System.ComponentModel.TypeConverter(typeof(BooleanLogicPolarityConverter))]
		public bool Interlock2High
		{
			get{return interlock2High;}
			set
			{
				interlock2High = value;
				interlocksInvalid = AnyInterlockChanged();
			}
		}

		[GlobalizedCategory("CAT3,4030")]
		[System.ComponentModel.DisplayName("1055")]
		[System.ComponentModel.Description("1055")]
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.ReadOnly(false)]
		public string Interlock2Description
		{
			get{return interlock2Description;}
			set
			{
				interlock2Description = value;
				interlocksInvalid = AnyInterlockChanged();
			}
		}

		[GlobalizedCategory("CAT4,4031")]
		[System.ComponentModel.DisplayName("1672")]
		[System.ComponentModel.Description("1672")]
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.ReadOnly(false)]
		[System.ComponentModel.TypeConverter(typeof(BooleanYesNoConverter))]
		public bool EnableInterlock3
		{
			get{return enableInterlock3;}
			set
			{
				enableInterlock3 = value;
				interlocksInvalid = AnyInterlockChanged();
			}
		}
		[GlobalizedCategory("CAT4,4031")]
		[System.ComponentModel.DisplayName("4033")]
		[System.ComponentModel.Description("4033")]
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.ReadOnly(false)]
		[System.ComponentModel.TypeConverter(typeof(BooleanLogicPolarityConverter))]
		public bool Interlock3High
		{
			get{return interlock3High;}
			set
			{
				interlock3High = value;
				interlocksInvalid = AnyInterlockChanged();
			}
		}

		[GlobalizedCategory("CAT4,4031")]
		[System.ComponentModel.DisplayName("1055")]
		[System.ComponentModel.Description("1055")]
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.ReadOnly(false)]
		public string Interlock3Description
		{
			get{return interlock3Description;}
			set
			{
				interlock3Description = value;
				interlocksInvalid = AnyInterlockChanged();
			}
		}

		[GlobalizedCategory("CAT5,4032")]
		[System.ComponentModel.DisplayName("1672")]
		[System.ComponentModel.Description("1672")]
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.ReadOnly(false)]
		[System.ComponentModel.TypeConverter(typeof(BooleanYesNoConverter))]
		public bool EnableInterlock4
		{
			get{return enableInterlock4;}
			set
			{
				enableInterlock4 = value;
				interlocksInvalid = AnyInterlockChanged();
			}
		}
		[GlobalizedCategory("CAT5,4032")]
		[System.ComponentModel.DisplayName("4033")]
		[System.ComponentModel.Description("4033")]
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.ReadOnly(false)]
		[System.ComponentModel.TypeConverter(typeof(BooleanLogicPolarityConverter))]
		public bool Interlock4High
		{
			get{return interlock4High;}
			set
			{
				interlock4High = value;
				interlocksInvalid = AnyInterlockChanged();
			}
		}

		[GlobalizedCategory("CAT5,4032")]
		[System.ComponentModel.DisplayName("1055")]
		[System.ComponentModel.Description("1055")]
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.ReadOnly(false)]
		public string Interlock4Description
		{
			get{return interlock4Description;}
			set
			{
				interlock4Description = value;
				interlocksInvalid = AnyInterlockChanged();
			}
		}
		#endregion

		/// <summary>
		/// Copies by round-tripping through the settings word. The copy therefore gets fresh
		/// originals equal to the current values. It also gets this record's descriptions and
		/// keeps the same Owner reference.
		/// </summary>
		public InterlocksRecord Clone()
		{
			// Owner is assigned after the constructor has run, and the copy's interlocksInvalid is
			// false even if this record's is true, because its originals equal its current values.
			int interlockWord = this.GetInterlockWord();
			InterlocksRecord copy = new InterlocksRecord(interlockWord) { Owner = Owner };
			// The descriptions are not in the word, so they are copied separately.
			copy.interlock1Description = copy.originalInterlock1Description = interlock1Description;
			copy.interlock2Description = copy.originalInterlock2Description = interlock2Description;
			copy.interlock3Description = copy.originalInterlock3Description = interlock3Description;
			copy.interlock4Description = copy.originalInterlock4Description = interlock4Description;
			return(copy);
		}
		
		/// <summary>
		/// Compares Owner by reference and the thirteen current values, stopping at the first
		/// difference. The originals and interlocksInvalid are not compared, and a null src throws
		/// NullReferenceException at the first access.
		/// </summary>
		public bool Equals(InterlocksRecord src)
		{
			if(src.Owner!=Owner)
			{
				return(false);
			}
			if(src.enableInterlocks!=enableInterlocks)
			{
				return(false);
			}
			if(src.enableInterlock1!=enableInterlock1)
			{
				return(false);
			}
			if(src.interlock1High!=interlock1High)
			{
				return(false);
			}
			if(src.interlock1Description!=interlock1Description)
			{
				return(false);
			}
			if(src.enableInterlock2!=enableInterlock2)
			{
				return(false);
			}
			if(src.interlock2High!=interlock2High)
			{
				return(false);
			}
			if(src.interlock2Description!=interlock2Description)
			{
				return(false);
			}
			if(src.enableInterlock3!=enableInterlock3)
			{
				return(false);
			}
			if(src.interlock3High!=interlock3High)
			{
				return(false);
			}
			if(src.interlock3Description!=interlock3Description)
			{
				return(false);
			}
			if(src.enableInterlock4!=enableInterlock4)
			{
				return(false);
			}
			if(src.interlock4High!=interlock4High)
			{
				return(false);
			}
			if(src.interlock4Description!=interlock4Description)
			{
				return(false);
			}
			return(true);
		}

		/// <summary>
		/// Bit layout: 4096 is the master enable, 256, 512, 1024 and 2048 enable interlocks 1 to 4,
		/// and 1, 2, 4 and 8 are their polarity bits, where a set bit means High is false. For
		/// example, 4353 (4096+256+1) gives the master on, interlock 1 enabled with High false, and
		/// interlocks 2 to 4 disabled with High true. Any other bits in the word are ignored.
		/// </summary>
		void SetInterlockWord(int interlockWord)
		{
			// Masking with a positive constant gives either zero or the mask itself, so >0 tests
			// the bit even when the word is negative.
			enableInterlocks = ((interlockWord & 4096)>0);
			enableInterlock1 = ((interlockWord & 256)>0);
			// Polarity is inverted: a clear bit gives High true, so a word of 0 leaves every
			// interlock High.
			interlock1High = !((interlockWord & 1)>0);
			enableInterlock2 = ((interlockWord & 512)>0);
			interlock2High = !((interlockWord & 2)>0);
			enableInterlock3 = ((interlockWord & 1024)>0);
			interlock3High = !((interlockWord & 4)>0);
			enableInterlock4 = ((interlockWord & 2048)>0);
			interlock4High = !((interlockWord & 8)>0);
		}

		/// <summary>
		/// Inverse of SetInterlockWord. Each flag adds its own distinct power of two, so the sums
		/// never carry into one another and the result uses only the thirteen bits listed there.
		/// Round trip: 4353 decodes and re-encodes to 4353, while 4353+16 re-encodes to 4353
		/// because bit 16 is dropped.
		/// </summary>
		internal int GetInterlockWord()
		{
			int interlockWord = 0;
			if(enableInterlocks)
			{
				interlockWord +=4096;
			}
			if(enableInterlock1)
			{
				interlockWord += 256;
			}
			// High true contributes nothing; only low polarity sets the bit, matching the
			// inversion in SetInterlockWord.
			if(!interlock1High)
			{
				interlockWord += 1;
			}
			if(enableInterlock2)
			{
				interlockWord += 512;
			}
			if(!interlock2High)
			{
				interlockWord += 2;
			}
			if(enableInterlock3)
			{
				interlockWord += 1024;
			}
			if(!interlock3High)
			{
				interlockWord += 4;
			}
			if(enableInterlock4)
			{
				interlockWord += 2048;
			}
			if(!interlock4High)
			{
				interlockWord += 8;
			}
			return(interlockWord);
		}

		/// <summary>
		/// Reads through the public properties, so it reflects the current values, not the
		/// originals.
		/// </summary>
		public void ManageBrowsableProps()
		{
			// Each per-interlock enable is visible only while the master enable is on.
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EnableInterlock1", EnableInterlocks, ref instanceProperties);
			// Polarity and description need both the master and that interlock enabled. For
			// example, with the master on and interlock 1 off, EnableInterlock1 is shown but
			// Interlock1High and Interlock1Description are hidden.
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Interlock1High", EnableInterlocks && EnableInterlock1, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Interlock1Description", EnableInterlocks && EnableInterlock1, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EnableInterlock2", EnableInterlocks, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Interlock2High", EnableInterlocks && EnableInterlock2, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Interlock2Description", EnableInterlocks && EnableInterlock2, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EnableInterlock3", EnableInterlocks, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Interlock3High", EnableInterlocks && EnableInterlock3, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Interlock3Description", EnableInterlocks && EnableInterlock3, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EnableInterlock4", EnableInterlocks, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Interlock4High", EnableInterlocks && EnableInterlock4, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Interlock4Description", EnableInterlocks && EnableInterlock4, ref instanceProperties);
			// Refreshing the type descriptor for this instance makes grids query the changed
			// property visibility again instead of keeping their cached properties.
			System.ComponentModel.TypeDescriptor.Refresh(this);
		}
	}
	#endregion
}
