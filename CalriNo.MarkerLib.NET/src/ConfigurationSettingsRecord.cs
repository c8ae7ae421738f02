/*
 * Describes a configuration file by folder location, file name and a display name with its
 * original form, plus owner and parent references. BaseConfigRecord holds these values with plain
 * accessors, copies them in Clone and compares them in Equals. LensConfigRecord adds a correction
 * file name from which it derives the config file name, and supplies its own Clone and Equals that
 * include it.
 */
using System.IO;
using CalriNo.LECDefinitions;
namespace CalriNo.MarkerLib.NET
{
	internal class BaseConfigRecord
	{
    protected object settingsOwner;
    protected object parentObject;
    protected LECFolderLocation location = LECFolderLocation.Undefined;
    protected string configFileName = string.Empty;
    protected string originalDisplayName = "";
    protected string displayName = "";

    #region public interface

    public BaseConfigRecord(object parentObject, LECFolderLocation location, string fileName, string originalDisplayName, string displayName)
		{
      this.parentObject = parentObject;
      this.location = location;
      this.configFileName = fileName;
      this.originalDisplayName = originalDisplayName;
      this.displayName = displayName;
		}

    public override string ToString()
    {
      return this.DisplayName;
    }
    public object SettingsOwner
    {
      get{return this.settingsOwner;}
      set{this.settingsOwner = value;}
    }
    public object ParentObject
    {
      get{return this.parentObject;}
      set{this.parentObject = value;}
    }
    public LECFolderLocation Location
    {
      get{return this.location;}
      set{this.location = value;}
    }
    public string ConfigFileName
    {
      get{return this.configFileName;}
      set{this.configFileName = value;}
    }
    public string OriginalDisplayName
    {
      get{return this.originalDisplayName;}
      set{this.originalDisplayName = value;}
    }
    public string DisplayName
    {
      get{return this.displayName;}
      set{this.displayName = value;}
    }
    public BaseConfigRecord Clone()
    {
      BaseConfigRecord clone = new BaseConfigRecord(
        this.parentObject,
        this.location,
        this.configFileName,
        this.originalDisplayName,
        this.displayName);
      // SettingsOwner is not a constructor argument, so it is copied separately.
      clone.SettingsOwner = this.SettingsOwner;

      return clone;
    }
    /// <summary>
    /// Compares owner by reference, then location, file name and original display name; DisplayName
    /// and ParentObject take no part.
    /// </summary>
    public bool Equals(BaseConfigRecord src)
    {
      if (src.SettingsOwner != this.SettingsOwner)
        return false;
      if (src.Location != this.Location)
        return false;
      if (src.ConfigFileName != this.ConfigFileName)
        return false;
      if (src.OriginalDisplayName != this.OriginalDisplayName)
        return false;
      return true;
    }

    #endregion  //public interface

  }



  /// <summary>
  /// Specific to lens config record
  /// </summary>
  internal sealed class LensConfigRecord : BaseConfigRecord
  {
    private string corrFileName = "";

    /// <summary>
    /// The config file name is the correction file's name without folder or extension, followed by
    /// "_config.xml", so "f160.cor" gives "f160_config.xml". The display name fills both display
    /// fields.
    /// </summary>
    public LensConfigRecord(object parentObject, LECFolderLocation location, string corrFileName, string displayName)
    : base(parentObject, location, Path.GetFileNameWithoutExtension(corrFileName)+"_config.xml", displayName, displayName)
    {
      this.corrFileName = corrFileName;
    }
    public string CorrFileName
    {
      get{return this.corrFileName;}
      set{this.corrFileName = value;}
    }
    public LensConfigRecord Clone()
    {
      LensConfigRecord clone = new LensConfigRecord(
        this.parentObject,
        this.location,
        this.corrFileName,
        this.displayName);
      // The constructor recomputes ConfigFileName and resets OriginalDisplayName from displayName,
      // so both are copied afterwards to keep values changed through their setters.
      clone.SettingsOwner = this.SettingsOwner;
      clone.OriginalDisplayName = this.OriginalDisplayName;
      clone.ConfigFileName = this.ConfigFileName;
      return clone;
    }
    /// <summary>
    /// Adds CorrFileName to the base tests. This method hides rather than overrides the base one,
    /// so a call through a BaseConfigRecord reference runs the base Equals.
    /// </summary>
    public bool Equals(LensConfigRecord src)
    {
      if (src.SettingsOwner != this.SettingsOwner)
        return false;
      if (src.Location != this.Location)
        return false;
      if (src.ConfigFileName != this.ConfigFileName)
        return false;
      if (src.CorrFileName != this.CorrFileName)
        return false;
      if (src.OriginalDisplayName != this.OriginalDisplayName)
        return false;
      return true;
    }
  } //LensConfigRecord
}
