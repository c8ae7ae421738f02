/*
 * Holds one device's calibration values (X and Y offset, X and Y gain, and rotation) for editing
 * in a property grid. It also tracks which of those values differ from the ones it was built with.
 * The constructor stores each value twice, as the current value and as its original. Each property
 * setter updates the current value and sets the matching public flag whenever the two no longer
 * match. Clone builds a fresh record from the current values, so the copy's originals equal those
 * values and its flags start false. ManageBrowsableProps appends display units to the offset
 * labels, editing the descriptor collection captured in the constructor.
 */
using System.ComponentModel;
using CalriNo.LocalizedStrings;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
namespace CalriNo.MarkerLib.NET
{
  internal sealed class CalibrationRecord : GlobalizedObject
  {
    #region Private and internal member variables

    /// <summary>
    /// Captured from TypeDescriptor in the constructor and handed by ref to the descriptor helpers
    /// in ManageBrowsableProps, so any replacement they make is kept in this field.
    /// </summary>
    private PropertyDescriptorCollection instanceProperties = null;
    internal string deviceName = null;
    /// <summary>
    /// Snapshot of the constructor arguments; within this class only the constructor assigns these,
    /// and the setters compare against them.
    /// </summary>
    internal double originalXOffset = 0d;
    internal double originalYOffset = 0d;
    internal double originalXGain = 1d;
    internal double originalYGain = 1d;
    internal double originalRotation = 0d;
    /// <summary>
    /// True while the matching current value differs from its original; the test is exact double
    /// equality, so setting a value back to exactly its original clears the flag.
    /// </summary>
    public bool xOffsetInvalid = false;
    public bool yOffsetInvalid = false;
    public bool xGainInvalid = false;
    public bool yGainInvalid = false;
    public bool rotationInvalid = false;
    private object owner;
    private double xOffset = 0d;
    private double yOffset = 0d;
    private double xGain = 0d;
    private double yGain = 0d;
    private double rotation = 0d;

    #endregion

    #region Public interface

    public CalibrationRecord(string deviceName, double xOffset, double yOffset, double xGain, double yGain, double rotation)
    {
      this.instanceProperties = TypeDescriptor.GetProperties(this);
      this.deviceName = deviceName;
      this.xOffset = xOffset;
      this.yOffset = yOffset;
      this.xGain = xGain;
      this.yGain = yGain;
      this.rotation = rotation;
      this.originalXOffset = xOffset;
      this.originalYOffset = yOffset;
      this.originalXGain = xGain;
      this.originalYGain = yGain;
      this.originalRotation = rotation;
    }
    public override string ToString()
    {
      return deviceName;
    }

    #region Browsable properties

    /// <summary>
    /// Get or sets the owner of these settings.
    /// </summary>
    [Browsable(false)]
    public object Owner
    {
      get{return this.owner;}

      set{this.owner = value;}
    }

    [GlobalizedCategory("CAT1,616"), Description("1209"), DisplayName("1209"), Browsable(true), ReadOnly(false), TypeConverter(typeof(DoubleDimensionConverter))]
    public double XOffset
    {
      get{return this.xOffset;}

      set
      {
        this.xOffset = value;
        xOffsetInvalid = !(this.xOffset == originalXOffset);
      }
    }

    [GlobalizedCategory("CAT1,616"), Description("1210"), DisplayName("1210"), Browsable(true), ReadOnly(false), TypeConverter(typeof(DoubleDimensionConverter))]
    public double YOffset
    {
      get{return this.yOffset;}

      set
      {
        this.yOffset = value;
        yOffsetInvalid = !(this.yOffset == originalYOffset);
      }
    }

    [GlobalizedCategory("CAT1,616"), Description("2866"), DisplayName("2866"), Browsable(true), ReadOnly(false), TypeConverter(typeof(DoubleScaleFactorConverter))]
    public double XGain
    {
      get{return this.xGain;}

      set
      {
        // Values outside -20 to 20 inclusive are dropped without notice: setting 25 leaves both
        // xGain and xGainInvalid as they were, while exactly 20 is accepted.
        if (value<-20d || value > 20d)
          return;
        
        this.xGain = value;
        xGainInvalid = !(this.xGain == originalXGain);
      }
    }

    [GlobalizedCategory("CAT1,616"), Description("2867"), DisplayName("2867"), Browsable(true), ReadOnly(false), TypeConverter(typeof(DoubleScaleFactorConverter))]
    public double YGain
    {
      get{return this.yGain;}

      set
      {
        // Same inclusive range of -20 to 20 as XGain.
        if (value<-20d || value > 20d)
          return;

        this.yGain = value;
        yGainInvalid = !(this.yGain == originalYGain);
      }
    }

    [GlobalizedCategory("CAT1,616"), Description("2385"), DisplayName("2385"), Browsable(true), ReadOnly(false), TypeConverter(typeof(DoubleAngleConverter))]
    public double Rotation
    {
      get{return this.rotation;}
      set
      {
        // Accepts -180 to 180 inclusive; 181 is ignored, while -180 and 180 are both kept.
        if (value<-180d || value > 180d)
          return;

        this.rotation = value;
        rotationInvalid = !(this.rotation == originalRotation);
      } 
    }
    #endregion

    /// <summary>
    /// Turns this object into a deep-copied duplicate.
    /// </summary>
    public CalibrationRecord Clone()
    {
      // The constructor makes the current values the clone's originals, so every invalid flag on
      // the clone is false even where this record's flags are true.
      CalibrationRecord clone = new CalibrationRecord(deviceName, xOffset, yOffset, xGain, yGain, rotation);
      clone.Owner = this.Owner;
      return clone;
    }

    /// <summary>
    /// Compares this instance to src.
    /// </summary>
    /// <returns>True if all settings are the same.</returns>
    public bool Equals(CalibrationRecord src)
    {
      // Owner is compared by reference and the five values by exact equality; deviceName takes no
      // part.
      if (src.Owner!=this.Owner)
        return false;
      if (src.XOffset!=this.xOffset)
        return false;
      if (src.YOffset!=this.yOffset)
        return false;
      if (src.XGain!=this.xGain)
        return false;
      if (src.YGain!=this.yGain)
        return false;
      if (src.Rotation!=this.rotation)
        return false;
      return true;
    }
    #endregion

    public void ManageBrowsableProps()
    {
      // The label becomes the localized text followed by MarkerProperties.DisplayUnitsString as it
      // is at call time, so a later change of units needs another call.
      GlobalizedPropertyDescriptor.SetPropertyDisplayName("XOffset", LocStr.GetLocStr(1209)+MarkerProperties.DisplayUnitsString, ref this.instanceProperties);
      GlobalizedPropertyDescriptor.SetPropertyDisplayName("YOffset", LocStr.GetLocStr(1210)+MarkerProperties.DisplayUnitsString, ref this.instanceProperties);
      // Drops cached descriptors for this instance so a bound property grid re-reads the changed
      // names.
      TypeDescriptor.Refresh(this);
    }



  }
}
