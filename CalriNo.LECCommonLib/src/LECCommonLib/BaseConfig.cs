using System;

namespace CalriNo.LECCommonLib {
  /// <summary>
  /// Base for stored configuration records. Subclasses supply the file name, type tag and version.
  /// ServerName and MACAddressString have no setters, so only derived classes can fill their
  /// backing fields, which start empty.
  /// </summary>
  public abstract class BaseConfig {
    /****************************************************************/
    // Constructors & Destructor
    /****************************************************************/
    protected string m_strServerName = "";              // Name uniquely identifying the source server
    protected string macAddress = "";                   // MAC address corresponding to source server

    protected BaseConfig() {
    } // END request ctor

    /****************************************************************/
    // Public methods
    /****************************************************************/
    public abstract string DefaultFileName { get;}
    public abstract string Type { get;}
    public abstract string Version { get;}

    // Accessors
    public string ServerName {
      get {
        return m_strServerName;
      }
    }
    public string MACAddressString {
      get {
        return macAddress;
      }
    }

    /****************************************************************/
    // Data fields
    /****************************************************************/
    public static int iIPLength = 8;
  }
}
