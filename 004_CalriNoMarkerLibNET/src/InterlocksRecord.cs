/*
 * Holds the settings of four interlocks and a master enable, converts them to and from one integer
 * word, and exposes them as localized property-grid properties. The constructor decodes the word
 * with SetInterlockWord and then copies every value into the original fields. Each property setter
 * stores its value and then calls AnyInterlockChanged, so interlocksInvalid shows whether anything
 * differs from those copies. GetInterlockWord encodes the current flags back into a word. Clone
 * builds a new record from that word and then copies the descriptions, which the word does not
 * hold. ManageBrowsableProps shows or hides the per-interlock properties according to the enable
 * flags and asks the grid to refresh.
 */
namespace CalriNo.MarkerLib.NET
{
  using System.ComponentModel;
  using CalriNo.LocalizedStrings;

  /// <summary>
  /// Interlocks record class.
  /// </summary>
  internal sealed class InterlocksRecord : GlobalizedObject
  {
    // base class properties collection.
    private PropertyDescriptorCollection instanceProperties;       // collection of base instance properties.
    /// <summary>
    /// Default descriptions. The word has no bits for text, so a record built from a word alone
    /// starts with these, and the constructor records them as the originals.
    /// </summary>
    private string interlock1Description = "Interlock 1";
    private string interlock2Description = "Interlock 2";
    private string interlock3Description = "Interlock 3";
    private string interlock4Description = "Interlock 4";
    /// <summary>
    /// Copies of every property taken in the constructor. For the descriptions, Clone can also set
    /// them. AnyInterlockChanged compares against these, and no setter in this class updates them.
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
    /// True when at least one property differs from its original. It starts false and only the
    /// property setters recompute it, so writing the private fields directly, as Clone does, leaves
    /// it unchanged.
    /// </summary>
    public bool interlocksInvalid;

    /// <summary>
    /// Constructor.
    /// </summary>
    internal InterlocksRecord(int interlockWord)
    {
      // Get instance properties
      this.instanceProperties = TypeDescriptor.GetProperties(this);

      // Set and Get privates
      this.SetInterlockWord(interlockWord);
      // The copies are taken after decoding, so a newly built record reports no changes. Every
      // value comes from the word except the descriptions, which still hold their defaults.
      originalEnableInterlocks = this.enableInterlocks;
      originalEnableInterlock1 = this.enableInterlock1;
      originalInterlock1High = this.interlock1High;
      originalInterlock1Description = this.interlock1Description;
      originalEnableInterlock2 = this.enableInterlock2;
      originalInterlock2High = this.interlock2High;
      originalInterlock2Description = this.interlock2Description;
      originalEnableInterlock3 = this.enableInterlock3;
      originalInterlock3High = this.interlock3High;
      originalInterlock3Description = this.interlock3Description;
      originalEnableInterlock4 = this.enableInterlock4;
      originalInterlock4High = this.interlock4High;
      originalInterlock4Description = this.interlock4Description;
    }

    /// <summary>
    /// Compares all thirteen editable values with their originals. The result is worked out again
    /// on every call and never kept from before, so setting a property back to its original value
    /// clears interlocksInvalid. Descriptions are compared as strings by value, so equal text from
    /// another instance does not count as a change.
    /// </summary>
    private bool AnyInterlockChanged()
    {
      return this.enableInterlocks != this.originalEnableInterlocks
        || this.enableInterlock1 != this.originalEnableInterlock1
        || this.interlock1High != this.originalInterlock1High
        || this.interlock1Description != this.originalInterlock1Description
        || this.enableInterlock2 != this.originalEnableInterlock2
        || this.interlock2High != this.originalInterlock2High
        || this.interlock2Description != this.originalInterlock2Description
        || this.enableInterlock3 != this.originalEnableInterlock3
        || this.interlock3High != this.originalInterlock3High
        || this.interlock3Description != this.originalInterlock3Description
        || this.enableInterlock4 != this.originalEnableInterlock4
        || this.interlock4High != this.originalInterlock4High
        || this.interlock4Description != this.originalInterlock4Description;
    }

    /// <summary>
    /// Hidden from the grid. It has no bits in the word, but Clone copies it and Equals compares it
    /// by reference.
    /// </summary>
    [Browsable(false)]
    public object Owner
    {
      get{return this.owner;}
      set{this.owner = value;}
    }
    private object owner;

    // Generic
    [GlobalizedCategory("CAT1,1149")]
    [DisplayName("1152")]
    [Description("1152")]
    [ReadOnly(false)]
    [TypeConverter(typeof(BooleanYesNoConverter))]
    [Browsable(true)]
    public bool EnableInterlocks
    {
      get{return this.enableInterlocks;}
      set
      {
        // The field must be written before AnyInterlockChanged runs, because that method reads the
        // fields. Every setter below follows the same order: store the value, then recompute.
        this.enableInterlocks = value;
        // interlocksInvalid reflects whether any property still differs from its original.
        this.interlocksInvalid = this.AnyInterlockChanged();
      }
    }
    /// <summary>
    /// Master switch, stored in bit 0x1000. When it is false, ManageBrowsableProps hides the
    /// per-interlock properties, but their values are kept and GetInterlockWord still encodes them.
    /// </summary>
    private bool enableInterlocks;

    // ==============================================================================================================================

    // Interlock 1
    [GlobalizedCategory("CAT2,4029")]
    [DisplayName("1672")]
    [Description("1672")]
    [ReadOnly(false)]
    [TypeConverter(typeof(BooleanYesNoConverter))]
    [Browsable(true)]
    public bool EnableInterlock1
    {
      get{return this.enableInterlock1;}
      set
      {
        this.enableInterlock1 = value;
        this.interlocksInvalid = this.AnyInterlockChanged();
      }
    }
    private bool enableInterlock1;

    /// <summary>
    /// Edited through BooleanLogicPolarityConverter, not the yes/no converter. The word stores this
    /// flag inverted: true here means its low bit is clear (see SetInterlockWord).
    /// </summary>
    [GlobalizedCategory("CAT2,4029")]
    [DisplayName("4033")]
    [Description("4033")]
    [ReadOnly(false)]
    [TypeConverter(typeof(BooleanLogicPolarityConverter))]
    [Browsable(true)]
    public bool Interlock1High
    {
      get{return this.interlock1High;}
      set
      {
        this.interlock1High = value;
        this.interlocksInvalid = this.AnyInterlockChanged();
      }
    }
    private bool interlock1High;

    /// <summary>
    /// Free text with no bit in the word. It survives Clone only because Clone copies it
    /// explicitly.
    /// </summary>
    [GlobalizedCategory("CAT2,4029")]
    [DisplayName("1055")]
    [Description("1055")]
    [ReadOnly(false)]
    [Browsable(true)]
    public string Interlock1Description
    {
      get{return this.interlock1Description;}
      set
      {
        this.interlock1Description = value;
        this.interlocksInvalid = this.AnyInterlockChanged();
      }
    }

    // ==============================================================================================================================

    // Interlock 2
    [GlobalizedCategory("CAT3,4030")]
    [DisplayName("1672")]
    [Description("1672")]
    [ReadOnly(false)]
    [TypeConverter(typeof(BooleanYesNoConverter))]
    [Browsable(true)]
    public bool EnableInterlock2
    {
      get{return this.enableInterlock2;}
      set
      {
        this.enableInterlock2 = value;
        this.interlocksInvalid = this.AnyInterlockChanged();
      }
    }
    private bool enableInterlock2;

    /// <summary>
    /// Each interlock group uses the same display-name and description keys as the other groups and
    /// differs only in its category. The four groups therefore show the same labels under separate
    /// categories.
    /// </summary>
    [GlobalizedCategory("CAT3,4030")]
    [DisplayName("4033")]
    [Description("4033")]
    [ReadOnly(false)]
    [TypeConverter(typeof(BooleanLogicPolarityConverter))]
    [Browsable(true)]
    public bool Interlock2High
    {
      get{return this.interlock2High;}
      set
      {
        this.interlock2High = value;
        this.interlocksInvalid = this.AnyInterlockChanged();
      }
    }
    private bool interlock2High;

    [GlobalizedCategory("CAT3,4030")]
    [DisplayName("1055")]
    [Description("1055")]
    [ReadOnly(false)]
    [Browsable(true)]
    public string Interlock2Description
    {
      get{return this.interlock2Description;}
      set
      {
        this.interlock2Description = value;
        this.interlocksInvalid = this.AnyInterlockChanged();
      }
    }

    // ==============================================================================================================================

    // Interlock 3
    [GlobalizedCategory("CAT4,4031")]
    [DisplayName("1672")]
    [Description("1672")]
    [ReadOnly(false)]
    [TypeConverter(typeof(BooleanYesNoConverter))]
    [Browsable(true)]
    public bool EnableInterlock3
    {
      get{return this.enableInterlock3;}
      set
      {
        this.enableInterlock3 = value;
        this.interlocksInvalid = this.AnyInterlockChanged();
      }
    }
    private bool enableInterlock3;

    [GlobalizedCategory("CAT4,4031")]
    [DisplayName("4033")]
    [Description("4033")]
    [ReadOnly(false)]
    [TypeConverter(typeof(BooleanLogicPolarityConverter))]
    [Browsable(true)]
    public bool Interlock3High
    {
      get{return this.interlock3High;}
      set
      {
        this.interlock3High = value;
        this.interlocksInvalid = this.AnyInterlockChanged();
      }
    }
    private bool interlock3High;

    [GlobalizedCategory("CAT4,4031")]
    [DisplayName("1055")]
    [Description("1055")]
    [ReadOnly(false)]
    [Browsable(true)]
    public string Interlock3Description
    {
      get{return this.interlock3Description;}
      set
      {
        this.interlock3Description = value;
        this.interlocksInvalid = this.AnyInterlockChanged();
      }
    }

    // ==============================================================================================================================

    // Interlock 4
    [GlobalizedCategory("CAT5,4032")]
    [DisplayName("1672")]
    [Description("1672")]
    [ReadOnly(false)]
    [TypeConverter(typeof(BooleanYesNoConverter))]
    [Browsable(true)]
    public bool EnableInterlock4
    {
      get{return this.enableInterlock4;}
      set
      {
        this.enableInterlock4 = value;
        this.interlocksInvalid = this.AnyInterlockChanged();
      }
    }
    private bool enableInterlock4;

    [GlobalizedCategory("CAT5,4032")]
    [DisplayName("4033")]
    [Description("4033")]
    [ReadOnly(false)]
    [TypeConverter(typeof(BooleanLogicPolarityConverter))]
    [Browsable(true)]
    public bool Interlock4High
    {
      get{return this.interlock4High;}
      set
      {
        this.interlock4High = value;
        this.interlocksInvalid = this.AnyInterlockChanged();
      }
    }
    private bool interlock4High;

    /// <summary>
    /// Like the other descriptions, this is shown by ManageBrowsableProps only while both
    /// EnableInterlocks and EnableInterlock4 are true.
    /// </summary>
    [GlobalizedCategory("CAT5,4032")]
    [DisplayName("1055")]
    [Description("1055")]
    [ReadOnly(false)]
    [Browsable(true)]
    public string Interlock4Description
    {
      get{return this.interlock4Description;}
      set
      {
        this.interlock4Description = value;
        this.interlocksInvalid = this.AnyInterlockChanged();
      }
    }

    // ==============================================================================================================================

    /// <summary>
    /// Function returns a new InterlockRecord containing the information
    /// from the 'this' InterlockRecord.
    /// </summary>
    public InterlocksRecord Clone()
    {
      // The descriptions are not in the word, so they are copied separately below.
      int interlockWord = this.GetInterlockWord();
      // Building the copy from the encoded word makes its originals equal this record's current
      // values, not this record's originals. So the copy starts with no pending changes even when
      // this record has some.
      InterlocksRecord interlocksRecordCopy = new InterlocksRecord(interlockWord);
      // Owner is shared by reference, which Equals needs in order to treat the copy as equal.
      interlocksRecordCopy.Owner = this.Owner;
      // The chained assignment writes the text into both the current field and the original field,
      // skipping the setter. The description therefore does not count as changed, and
      // interlocksInvalid stays false.
      interlocksRecordCopy.interlock1Description = interlocksRecordCopy.originalInterlock1Description = this.interlock1Description;
      interlocksRecordCopy.interlock2Description = interlocksRecordCopy.originalInterlock2Description = this.interlock2Description;
      interlocksRecordCopy.interlock3Description = interlocksRecordCopy.originalInterlock3Description = this.interlock3Description;
      interlocksRecordCopy.interlock4Description = interlocksRecordCopy.originalInterlock4Description = this.interlock4Description;
      // All other information is in the interlockWord;
      return interlocksRecordCopy;
    }

    /// <summary>
    /// Function returns 'true' if both this Interlock Record has
    /// the same values as passed in 'src', 'false' otherwise.
    /// </summary>
    public bool Equals(InterlocksRecord src)
    {
      // Owner is typed object, so this is a reference comparison: records with equal flags but
      // different owner instances are not equal. The original fields and interlocksInvalid are not
      // compared. src must not be null, because its fields are read directly.
      if (src.Owner != this.Owner) return false;
      if (src.enableInterlocks != this.enableInterlocks) return false;
      if (src.enableInterlock1 != this.enableInterlock1) return false;
      if (src.interlock1High != this.interlock1High) return false;
      if (src.interlock1Description != this.interlock1Description) return false;
      if (src.enableInterlock2 != this.enableInterlock2) return false;
      if (src.interlock2High != this.interlock2High) return false;
      if (src.interlock2Description != this.interlock2Description) return false;
      if (src.enableInterlock3 != this.enableInterlock3) return false;
      if (src.interlock3High != this.interlock3High) return false;
      if (src.interlock3Description != this.interlock3Description) return false;
      if (src.enableInterlock4 != this.enableInterlock4) return false;
      if (src.interlock4High != this.interlock4High) return false;
      if (src.interlock4Description != this.interlock4Description) return false;
      return true;
    }

    /// <summary>
    /// Function takes "int" and sets bools according to the received int.
    /// </summary>
    private void SetInterlockWord(int interlockWord)
    {
      // Bit layout: 0x1000 is the master enable, 0x100, 0x200, 0x400 and 0x800 enable interlocks 1
      // to 4, and 0x01, 0x02, 0x04 and 0x08 are their polarity bits. Any other bits are ignored,
      // so they are lost on a round trip through GetInterlockWord. Each mask is a positive
      // constant, so the masked value is never negative and the > 0 test works even for a negative
      // word.
      this.enableInterlocks = ((interlockWord & 0x1000) > 0) ? true : false;

      this.enableInterlock1 = ((interlockWord & 0x100) > 0) ? true : false;
      // Polarity is inverted: a set bit gives interlock1High false. Example: the word 0x1101 gives
      // master on, interlock 1 enabled and low, and interlocks 2 to 4 disabled and high.
      this.interlock1High = ((interlockWord & 0x01) > 0) ? false : true;

      this.enableInterlock2 = ((interlockWord & 0x200) > 0) ? true : false;
      this.interlock2High = ((interlockWord & 0x02) > 0) ? false : true;

      this.enableInterlock3 = ((interlockWord & 0x400) > 0) ? true : false;
      this.interlock3High = ((interlockWord & 0x04) > 0) ? false : true;

      this.enableInterlock4 = ((interlockWord & 0x800) > 0) ? true : false;
      this.interlock4High = ((interlockWord & 0x08) > 0) ? false : true;
    }

    /// <summary>
    /// Function returns an "int" generated by processing 'this' record.
    /// </summary>
    internal int GetInterlockWord()
    {
      // Reverses SetInterlockWord for the bits that method reads. Each flag adds a different bit,
      // so the addition never carries and works like a bitwise OR. Example: master on, interlock 1
      // enabled and low, the rest disabled and high gives 0x1000 + 0x100 + 0x01 = 0x1101. The
      // largest result, with everything enabled and low, is 0x1F0F.
      int interlockWord = 0x0000;
      if (this.enableInterlocks) interlockWord += 0x1000;

      if (this.enableInterlock1) interlockWord += 0x100;
      if (!this.interlock1High) interlockWord += 0x01;

      if (this.enableInterlock2) interlockWord += 0x200;
      if (!this.interlock2High) interlockWord += 0x02;

      if (this.enableInterlock3) interlockWord += 0x400;
      if (!this.interlock3High) interlockWord += 0x04;

      if (this.enableInterlock4) interlockWord += 0x800;
      if (!this.interlock4High) interlockWord += 0x08;
      return interlockWord;
    }

    // Special 'browsable' manager for interlocks tab
    public void ManageBrowsableProps()
    {
// tab1
      GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EnableInterlock1", this.EnableInterlocks, ref instanceProperties);
      // A per-interlock enable is visible whenever the master enable is on. Its polarity and
      // description appear only when both the master and that interlock's own enable are on. These
      // values are read when the method runs, so it must be called again after either enable
      // changes. The collection taken in the constructor is passed by ref, so
      // SetPropertyIsBrowsable can replace it.
      GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Interlock1High", this.EnableInterlocks && this.EnableInterlock1, ref instanceProperties);
      GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Interlock1Description", this.EnableInterlocks && this.EnableInterlock1, ref instanceProperties);
// tab2
      GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EnableInterlock2", this.EnableInterlocks, ref instanceProperties);
      GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Interlock2High", this.EnableInterlocks && this.EnableInterlock2, ref instanceProperties);
      GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Interlock2Description", this.EnableInterlocks && this.EnableInterlock2, ref instanceProperties);
// tab3
      GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EnableInterlock3", this.EnableInterlocks, ref instanceProperties);
      GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Interlock3High", this.EnableInterlocks && this.EnableInterlock3, ref instanceProperties);
      GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Interlock3Description", this.EnableInterlocks && this.EnableInterlock3, ref instanceProperties);
// tab4
      GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EnableInterlock4", this.EnableInterlocks, ref instanceProperties);
      GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Interlock4High", this.EnableInterlocks && this.EnableInterlock4, ref instanceProperties);
      // After all twelve visibility updates, the grid is told once to refresh, so it reads the
      // whole property list again.
      GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Interlock4Description", this.EnableInterlocks && this.EnableInterlock4, ref instanceProperties);

      // notify the grid to refresh the whole list of properties
      TypeDescriptor.Refresh(this);
    }
  }
}
