/*
 * Holds an editable friendly name for one device and flags it when it differs from the name it was
 * built with, while the fixed device name serves as the display text.
 */
using System;
using System.ComponentModel;
using CalriNo.LocalizedStrings;
using WW.Math;

namespace CalriNo.MarkerLib.NET
{
  internal sealed class PCIeNameRecord : GlobalizedObject
  {
    #region Private and internal member variables

    private PropertyDescriptorCollection instanceProperties = null;
    internal string deviceName = null;
    internal string originalFriendlyName = null;
    public bool friendlyNameInvalid = false;
    private object owner;
    private string friendlyName = String.Empty;

    #endregion

    #region Public interface

    public PCIeNameRecord(string deviceName, string friendlyName)
    {
      this.instanceProperties = TypeDescriptor.GetProperties(this);
      this.deviceName = deviceName;
      this.friendlyName = friendlyName;
      this.originalFriendlyName = friendlyName;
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

    [GlobalizedCategory("CAT1,219"), Description("219"), DisplayName("219"), Browsable(true), ReadOnly(false)]
    public string FriendlyName
    {
      get{return this.friendlyName;}

      set
      {
        // Stored first and then cut to 20 characters, so a 25-character entry keeps its first 20,
        // and the flag compares the cut name with the original.
        this.friendlyName = value;
        if (friendlyName.Length>20)
          this.friendlyName = friendlyName.Substring(0, 20);
        // String != compares content, so typing the original name back clears the flag.
        this.friendlyNameInvalid = (this.friendlyName!=this.originalFriendlyName);
      }
    }

    #endregion
    /// <summary>
    /// Turns this object into a deep-copied duplicate.
    /// </summary>
    public PCIeNameRecord Clone()
    {
      // The clone's original is the current friendly name, so its flag starts false.
      PCIeNameRecord clone = new PCIeNameRecord(this.deviceName,this.friendlyName);
      clone.Owner = this.Owner;
      return clone;
    }

    /// <summary>
    /// Compares this instance to src.
    /// </summary>
    /// <returns>True if all settings are the same.</returns>
    public bool Equals(PCIeNameRecord src)
    {
      // Owner is compared by reference and the friendly name by content; deviceName is not
      // compared.
      if (src.Owner!=this.Owner)
        return false;
      if (src.friendlyName != this.friendlyName)
        return false;
      return true;
    }
    #endregion

    public void ManageBrowsableProps()
    {

    }




  }
}
