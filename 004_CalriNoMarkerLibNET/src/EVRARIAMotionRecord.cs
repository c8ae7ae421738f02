/*
 * Holds one device's motion settings (an on/off switch plus radius, width and height) for a
 * property grid, and flags each one that differs from its constructor value. Every setter stores
 * the new value and recomputes its public flag, and the three sizes accept only values of 1 or
 * more. ManageBrowsableProps labels the sizes with the current display units and shows them only
 * while the switch is on, with height further limited by the product code. Clone rebuilds from
 * current values, so a copy starts with all flags false.
 */
using System.ComponentModel;
using CalriNo.LocalizedStrings;
using CalriNo.LECCommonLib;

namespace CalriNo.MarkerLib.NET
{
  internal sealed class EVRARIAMotionRecord : GlobalizedObject
  {
    #region Private and internal member variables

    /// <summary>
    /// Captured in the constructor; ManageBrowsableProps edits it by ref.
    /// </summary>
    private PropertyDescriptorCollection instanceProperties = null;
    internal string deviceName = null;
    internal bool originalEnabled = false;
    /// <summary>
    /// The originals default to the same 1000 as the current values, but the constructor overwrites
    /// both.
    /// </summary>
    internal double originalRadius = 1000d;
    internal double originalWidth = 1000d;
    internal double originalHeight = 1000d;
    public bool enabledInvalid = false;
    public bool radiusInvalid = false;
    public bool widthInvalid = false;
    public bool heightInvalid = false;
    private object owner;
    private bool enabled = false;
    private double radius = 1000d;
    private double width = 1000d;
    private double height = 1000d;

    #endregion

    #region Public interface

    public EVRARIAMotionRecord(string deviceName, bool enabled, double radius, double width, double height)
    {
      this.instanceProperties = TypeDescriptor.GetProperties(this);
      this.deviceName = deviceName;
      this.enabled = enabled;
      this.radius = radius;
      this.width = width;
      this.height = height;
      this.originalEnabled = enabled;
      this.originalRadius = radius;
      this.originalWidth = width;
      this.originalHeight = height;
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


    [GlobalizedCategory("CAT1,2651"), Description("1672"), DisplayName("1672"), Browsable(true), ReadOnly(false), TypeConverter(typeof(CalriNo.LocalizedStrings.BooleanYesNoConverter))]
    public bool Enabled
    {
      get{return this.enabled;}

      set
      {
        this.enabled = value;
        enabledInvalid = !(this.enabled == originalEnabled);
      }
    }

    [GlobalizedCategory("CAT1,2651"), Description("1590"), DisplayName("1590"), Browsable(true), ReadOnly(false), TypeConverter(typeof(DoubleDimensionConverter))]
    public double Radius
    {
      get{return this.radius;}

      set
      {
        // Values below 1 are ignored without touching radius or its flag: 0.5 is dropped, while 1
        // is kept.
        if ( value>=1d) 
        {
          this.radius = value;
          radiusInvalid = !(this.radius == originalRadius);
        }
      }
    }

    [GlobalizedCategory("CAT1,2651"), Description("1650"), DisplayName("1650"), Browsable(true), ReadOnly(false), TypeConverter(typeof(DoubleDimensionConverter))]
    public double Width
    {
      get{return this.width;}

      set
      {
        // Same lower bound of 1 as Radius.
        if ( value>=1d) 
        {
        this.width = value;
        widthInvalid = !(this.width == originalWidth);
      }}
    }

    /// <summary>
    /// Hidden by this attribute, yet ManageBrowsableProps can make it browsable.
    /// </summary>
    [GlobalizedCategory("CAT1,2651"), Description("1651"), DisplayName("1651"), Browsable(false), ReadOnly(false), TypeConverter(typeof(DoubleDimensionConverter))]
    public double Height
    {
      get{return this.height;}
      set
      {
        if ( value>=1d) 
        {
          this.height = value;
          heightInvalid = !(this.height == originalHeight);
        }
      }
    }

    #endregion

    /// <summary>
    /// Turns this object into a deep-copied duplicate.
    /// </summary>
    public EVRARIAMotionRecord Clone()
    {
      EVRARIAMotionRecord clone = new EVRARIAMotionRecord(
        this.deviceName,
        this.enabled,
        this.radius,
        this.width,
        this.height);
      clone.Owner = this.Owner;
      return clone;
    }

    /// <summary>
    /// Compares this instance to src.
    /// </summary>
    /// <returns>True if all settings are the same.</returns>
    public bool Equals(EVRARIAMotionRecord src)
    {
      if (src.Owner!=this.Owner)
        return false;
      // Owner is compared by reference and the four settings exactly; deviceName takes no part.
      if (src.enabled != this.enabled)
        return false;
      if (src.radius!=this.radius)
        return false;
      if (src.width!=this.width)
        return false;
      if (src.height!=this.height)
        return false;
      return true;
    }
    #endregion

    public void ManageBrowsableProps()
    {
      // Units come from MarkerProperties.DisplayUnitsString as it is at call time.
      GlobalizedPropertyDescriptor.SetPropertyDisplayName("Radius", LocStr.GetLocStr(1590)+MarkerProperties.DisplayUnitsString, ref this.instanceProperties);
      GlobalizedPropertyDescriptor.SetPropertyDisplayName("Width", LocStr.GetLocStr(1650)+MarkerProperties.DisplayUnitsString, ref this.instanceProperties);
      GlobalizedPropertyDescriptor.SetPropertyDisplayName("Height", LocStr.GetLocStr(1651)+MarkerProperties.DisplayUnitsString , ref this.instanceProperties);
      // Radius and width appear only while Enabled is true, so toggling Enabled needs another call
      // before the grid updates.
      GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Radius", this.Enabled, ref this.instanceProperties);
      GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Width", this.Enabled, ref this.instanceProperties);
      // Height is shown only for the two EVRARIA product codes, and only when enabled.
      GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Height", this.Enabled && (MarkerProperties.ProductCode == WinLaseProductCode.EVRARIALaser || MarkerProperties.ProductCode == WinLaseProductCode.EVRARIAMopaLaser), ref this.instanceProperties);
      TypeDescriptor.Refresh(this);
    }




  }
}
