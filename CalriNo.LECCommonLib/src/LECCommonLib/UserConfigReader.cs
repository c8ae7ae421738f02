/*
 * Holds one user calibration set (X, Y and Z offsets, X and Y gains, a rotation and six text
 * values) and fills it from XML. The stream and string FromXML overloads wrap their input in an
 * XmlTextReader and pass it to the reader overload, which walks every node and sets a property for
 * each recognized element name. Elements absent from the input leave the current values untouched,
 * so a read merges into what is already set. Equality and hashing use only rotation, gains and X/Y
 * offsets, and the + operator combines two sets into a new one.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Globalization;

using CalriNo.LECDefinitions;
using CalriNo.SolbeLia;

namespace CalriNo.LECCommonLib {
  public class UserConfigReader : BaseConfig, IBaseXmlReader {
    /****************************************************************/
    // Constructors & Destructor
    /****************************************************************/
    public UserConfigReader() {
    } // END ctor

    /****************************************************************/
    // Constants
    /****************************************************************/
    public const UInt32 Opcode = 15;
    private static readonly string m_strDisplayName = "User Configuration";

    /****************************************************************/
    // Protected data fields
    /****************************************************************/

    private Int16 m_sXOffset;
    private Int16 m_sYOffset;
    private Int16 m_sZOffset;
    /// <summary>
    /// Gains start at 1.0 rather than 0, which the + operator relies on when it subtracts 1 from
    /// their sum.
    /// </summary>
    private float m_fXGain = 1.0f;
    private float m_fYGain = 1.0f;
    private float m_fRotation = 0.0f;
    private string m_strDefaultFileName = "UserConfig.xml";            // Default file name to read/write config data
    private string m_strType = "UserConfigData";                       // Type of data contained in file
    private string m_strVersion = "1.0";                               // Version of the file contents
    /// <summary>
    /// The text values are kept as ASCII bytes and start as empty arrays, so the getters and the
    /// clones in operator + have a buffer from construction on.
    /// </summary>
    protected byte[] m_byteUserVar1 = (new ASCIIEncoding()).GetBytes("");
    protected byte[] m_byteUserVar2 = (new ASCIIEncoding()).GetBytes("");
    protected byte[] m_byteUserVar3 = (new ASCIIEncoding()).GetBytes("");
    protected byte[] m_byteUserVar4 = (new ASCIIEncoding()).GetBytes("");
    protected byte[] m_byteUserVar5 = (new ASCIIEncoding()).GetBytes("");
    protected byte[] m_byteUserVar6 = (new ASCIIEncoding()).GetBytes("");

    /****************************************************************/
    // Public methods
    /****************************************************************/
    #region Accessors
    public override string DefaultFileName {
      get {
        return m_strDefaultFileName;
      }
    } // END DefaultFileName
    public override string Type {
      get {
        return m_strType;
      }
    } // END Type
    public override string Version {
      get {
        return m_strVersion;
      }
    } // END Version
    public static string DisplayName {
      get {
        return m_strDisplayName;
      }
    }

    public Int16 XOffset {
      get {
        return m_sXOffset;
      }
      set {
        m_sXOffset = value;
      }
    } // END XOffset
    public Int16 YOffset {
      get {
        return m_sYOffset;
      }
      set {
        m_sYOffset = value;
      }
    } // END YOffset
    public Int16 ZOffset {
      get {
        return m_sZOffset;
      }
      set {
        m_sZOffset = value;
      }
    } // END ZOffset
    public float XGain {
      get {
        return m_fXGain;
      }
      set {
        m_fXGain = value;
      }
    } // END XGain
    public float YGain {
      get {
        return m_fYGain;
      }
      set {
        m_fYGain = value;
      }
    } // END YGain
    public float Rotation {
      get {
        return m_fRotation;
      }
      set {
        m_fRotation = value;
      }
    } // END Rotation

    public string UserVar1 {
      get {
        // Only the byte count that ArrayEx.ValueLength reports for the whole buffer is decoded,
        // not necessarily the full array length.
        return Encoding.ASCII.GetString(m_byteUserVar1, 0,
            ArrayEx.ValueLength(m_byteUserVar1, 0, m_byteUserVar1.Length, Encoding.ASCII));
      }
      set {
        // ASCIIEncoding replaces each character outside 0 to 127 with '?', so "é" is stored and
        // read back as "?".
        m_byteUserVar1 = (new ASCIIEncoding()).GetBytes(value);
      }
    } // END UserVar1
    public string UserVar2 {
      get {
        return Encoding.ASCII.GetString(m_byteUserVar2, 0,
            ArrayEx.ValueLength(m_byteUserVar2, 0, m_byteUserVar2.Length, Encoding.ASCII));
      }
      set {
        m_byteUserVar2 = (new ASCIIEncoding()).GetBytes(value);
      }
    } // END UserVar2
    public string UserVar3 {
      get {
        return Encoding.ASCII.GetString(m_byteUserVar3, 0,
            ArrayEx.ValueLength(m_byteUserVar3, 0, m_byteUserVar3.Length, Encoding.ASCII));
      }
      set {
        m_byteUserVar3 = (new ASCIIEncoding()).GetBytes(value);
      }
    } // END UserVar3
    public string UserVar4 {
      get {
        return Encoding.ASCII.GetString(m_byteUserVar4, 0,
            ArrayEx.ValueLength(m_byteUserVar4, 0, m_byteUserVar4.Length, Encoding.ASCII));
      }
      set {
        m_byteUserVar4 = (new ASCIIEncoding()).GetBytes(value);
      }
    } // END UserVar4
    public string UserVar5 {
      get {
        return Encoding.ASCII.GetString(m_byteUserVar5, 0,
            ArrayEx.ValueLength(m_byteUserVar5, 0, m_byteUserVar5.Length, Encoding.ASCII));
      }
      set {
        m_byteUserVar5 = (new ASCIIEncoding()).GetBytes(value);
      }
    } // END UserVar5
    public string UserVar6 {
      get {
        return Encoding.ASCII.GetString(m_byteUserVar6, 0,
            ArrayEx.ValueLength(m_byteUserVar6, 0, m_byteUserVar6.Length, Encoding.ASCII));
      }
      set {
        m_byteUserVar6 = (new ASCIIEncoding()).GetBytes(value);
      }
    } // END UserVar6


    #endregion

    #region XML Methods
    public void FromXML(StreamReader poData) {
      XmlTextReader soRead = new XmlTextReader(poData);
      // With no resolver, references in the input to external DTDs or entities are not fetched.
      soRead.XmlResolver = null;

      FromXML(soRead);
      soRead.Close();
    } // END FromXML

    public void FromXML(string pstrData) {
      // An empty string returns at once and leaves every field as it was.
      if (pstrData.Length == 0) {
        return;
      }

      StringReader soStream = new StringReader(pstrData);
      XmlTextReader soRead = new XmlTextReader(soStream);
      soRead.XmlResolver = null;

      FromXML(soRead);
      soRead.Close();
      soStream.Close();
    } // END FromXML

    public void FromXML(XmlTextReader pxmlRead) {
      // Each pass either handles an element or advances one node; after a case has moved onto a
      // text node, the next pass reads past it through the else branch. The loop ends only when
      // Read reports the end of input, so known elements are picked up at any depth.
      while (true) {
        if (pxmlRead.NodeType == XmlNodeType.Element) {
          // Determine which element it is, and set the corresponding fields, as appropriate
          switch (pxmlRead.Name) {
            case "Data":
              // A type attribute that differs from Type ("UserConfigData") throws FormatException
              // and stops the parse; fields already set from earlier elements keep their new
              // values.
              string strType = pxmlRead.GetAttribute("type");
              if (strType.CompareTo(Type) != 0) {
                throw (new FormatException("Parsing " + strType + " when expecting " + Type));
              }
              pxmlRead.Read();
              break;
            case "XOff":
              // Moving one node ahead lands on the element's text; an empty element such as
              // <XOff></XOff> yields no Text node, so XOffset keeps its current value.
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text) {
                // Int16.Parse uses the current culture and throws for non-numeric text or values
                // outside -32768 to 32767, such as "40000", which ends the whole parse.
                XOffset = Int16.Parse(pxmlRead.Value);
              }
              break;
            case "YOff":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text) {
                YOffset = Int16.Parse(pxmlRead.Value);
              }
              break;
            case "ZOff":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text) {
                ZOffset = Int16.Parse(pxmlRead.Value);
              }
              break;
            case "XGain":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text) {
                // Gains and rotation are parsed with the invariant culture, so "1.5" is read the
                // same on every machine.
                XGain = Single.Parse(pxmlRead.Value, CultureInfo.InvariantCulture);
              }
              break;
            case "YGain":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text) {
                YGain = Single.Parse(pxmlRead.Value, CultureInfo.InvariantCulture);
              }
              break;
            case "Rotation":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text) {
                Rotation = Single.Parse(pxmlRead.Value, CultureInfo.InvariantCulture);
              }
              break;
            case "UserVar1":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text) {
                // The raw text goes through the setter, so it is ASCII-encoded like any other
                // assignment.
                UserVar1 = pxmlRead.Value;
              }
              break;
            case "UserVar2":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text) {
                UserVar2 = pxmlRead.Value;
              }
              break;
            case "UserVar3":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text) {
                UserVar3 = pxmlRead.Value;
              }
              break;
            case "UserVar4":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text) {
                UserVar4 = pxmlRead.Value;
              }
              break;
            case "UserVar5":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text) {
                UserVar5 = pxmlRead.Value;
              }
              break;
            case "UserVar6":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text) {
                UserVar6 = pxmlRead.Value;
              }
              break;
            default:
              // Unknown elements are stepped into rather than skipped, so their children still go
              // through this switch.
              pxmlRead.Read();
              break;
          }
        } else {
          if (!pxmlRead.Read()) {
            break;
          }
        }
      } // END while
    } // END FromXML
    #endregion} // END XML Methods



    /// <summary>
    /// Determines whether the specified System.Object is equal to the current
    /// System.Object.
    /// </summary>
    /// <param name="obj">The System.Object to compare with the current System.Object.</param>
    public override bool Equals(object obj) {
      // If parameter is null return false.
      if (obj == null || this.GetType() != obj.GetType()) {
        // Runtime types must match exactly, so an instance of a derived type never equals a plain
        // UserConfigReader.
        return false;
      }

      // Return true if the fields match:
      UserConfigReader config = (UserConfigReader)obj;
      // Only rotation, gains and X/Y offsets are compared; configs that differ just in ZOffset or
      // the user values count as equal.
      if (this.Rotation != config.Rotation) { return false; }
      if (this.XGain != config.XGain) { return false; }
      if (this.XOffset != config.XOffset) { return false; }
      if (this.YGain != config.YGain) { return false; }
      if (this.YOffset != config.YOffset) { return false; }

      return true;
    } // END Equals

    public override int GetHashCode() {
      // Folds the same five fields Equals compares, so equal configs give equal hashes: start at
      // 17, then for each field multiply by 37 and add its hash.
      int result = 17;

      result = 37 * result + Rotation.GetHashCode();
      result = 37 * result + XGain.GetHashCode();
      result = 37 * result + XOffset.GetHashCode();
      result = 37 * result + YGain.GetHashCode();
      result = 37 * result + YOffset.GetHashCode();

      return result;
    } // END GetHashCode

    // Overload of + operator
    public static UserConfigReader operator +(UserConfigReader poRet, UserConfigReader poSrc) {
      // Note that the gains are defaulted to 1.0, not 0, so we subtract 1 from
      //  the sum
      UserConfigReader soRet = new UserConfigReader();
      // Subtracting 1 keeps 1.0 neutral: gains of 1.2 and 1.1 combine to 1.3, and 1.0 plus any
      // gain g gives back g.
      soRet.XGain = poRet.XGain + poSrc.XGain - 1.0f;
      soRet.YGain = poRet.YGain + poSrc.YGain - 1.0f;
      // The sum is computed as int and then cast; in the default unchecked context 30000 + 10000 =
      // 40000 wraps to -25536.
      soRet.XOffset = (short)(poRet.XOffset + poSrc.XOffset);
      soRet.YOffset = (short)(poRet.YOffset + poSrc.YOffset);
      soRet.Rotation = poRet.Rotation + poSrc.Rotation;
      // ZOffset and the user values come from the left operand only; those of poSrc are ignored.
      soRet.ZOffset = poRet.ZOffset;
      // Cloning gives the result its own byte arrays, so it shares no buffer with poRet.
      soRet.m_byteUserVar1 = (byte[])poRet.m_byteUserVar1.Clone();
      soRet.m_byteUserVar2 = (byte[])poRet.m_byteUserVar2.Clone();
      soRet.m_byteUserVar3 = (byte[])poRet.m_byteUserVar3.Clone();
      soRet.m_byteUserVar4 = (byte[])poRet.m_byteUserVar4.Clone();
      soRet.m_byteUserVar5 = (byte[])poRet.m_byteUserVar5.Clone();
      soRet.m_byteUserVar6 = (byte[])poRet.m_byteUserVar6.Clone();

      return soRet;
    } // END operator +
  } // END class UserConfigReader
} // END namespace CalriNo.LECCommonLib
