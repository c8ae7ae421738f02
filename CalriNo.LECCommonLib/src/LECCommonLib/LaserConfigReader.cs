/*
 * Holds one laser's configuration, starting from field defaults, and fills it from an XML document
 * whose Data element has the type LaserConfigData. The constructor runs Initialize, which seeds
 * the correction table and the two command-string lists. Any later FromXML call empties those
 * lists and refills them only from matching elements, while scalar settings keep their earlier
 * values unless an element overrides them. The string and StreamReader overloads wrap their input
 * in an XmlTextReader with no resolver and pass it to the XmlTextReader overload, which walks the
 * nodes flat and dispatches on element name to the property setters. Text settings are stored as
 * byte arrays and decoded to ASCII strings when read.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;
using System.Text;
using System.Globalization;
using CalriNo.SolbeLia;

namespace CalriNo.LECCommonLib
{
  /// <summary>
  /// Laser configuration reader
  /// </summary>
	public class LaserConfigReader : BaseConfig, IBaseXmlReader
	{
    public const uint Opcode = 6;
    private static readonly String m_strDisplayName = "Laser Configuration";
    /// <summary>
    /// Fixed en-US culture without user overrides, passed to every floating-point conversion in
    /// FromXML, so "0.02" reads as 0.02 whatever the machine locale; integer conversions get no
    /// provider and follow the current culture.
    /// </summary>
    private CultureInfo usCulture = new CultureInfo("en-US", false);
    /// <summary>The default filename associated with this settings class.</summary>
    private String m_strDefaultFileName = "LaserConfig.xml";
    /// <summary>The type attribute of the Data element in XML files associated with this settings class.</summary>
    private String m_strType = "LaserConfigData";
    /// <summary>The version of this settings class.</summary>
    private String m_strVersion = "1.0";

    /// <summary>
    /// Defaults to true on a fresh instance and is overwritten from the FixedPower element; the
    /// other Fixed flags follow the same pattern with their own elements.
    /// </summary>
    private bool m_bFixedPower = true;
    /// <summary>
    /// Fixed frequency
    /// </summary>
    private bool m_bFixedFreq = true;
    /// <summary>
    /// Fixed pulse width
    /// </summary>
    private bool m_bFixedPW = true;
    /// <summary>
    /// Fixed Watts
    /// </summary>
    private bool m_bFixedWatts = true;
    /// <summary>
    /// Watts flag
    /// </summary>
    private bool m_bWattsFlag;
    /// <summary>
    /// External power control
    /// </summary>
    private bool m_bExtPwrCtrl;
    /// <summary>
    /// Use or ignore external power control
    /// </summary>
    private bool m_bUseExtPwrCtrl;
    /// <summary>
    /// Visible pointer
    /// </summary>
    private bool m_bVisiblePointer;

    /// <summary>
    /// Set from the LENAHigh element; defaults to true.
    /// </summary>
    private bool m_bLaserEnableHigh=true;

    /// <summary>
    /// Set from the LONHigh element; defaults to true.
    /// </summary>
    private bool m_bLaserOnHigh=true;

    /// <summary>
    /// Set from the LON2High element; defaults to true.
    /// </summary>
    private bool m_bLaserOn2High=true;

    /// <summary>
    /// No case in FromXML sets this flag, so it changes only through the EightBitHigh property.
    /// </summary>
    private bool m_bEightBitHigh=true;

    /// <summary>
    /// An int despite the b prefix, default 2, read from the LON2Cfg element with Convert.ToInt32.
    /// </summary>
    private int m_bLaserOn2Cfg=2;

    /// <summary>
    /// Laser power mode
    /// </summary>
    private bool m_bLaserPowerMode;

    /// <summary>
    /// Set from the LMOD1High element; LMOD2High feeds the next field the same way.
    /// </summary>
    private bool m_bLaserMOD1High=true;

    private bool m_bLaserMOD2High=true;

    /// <summary>
    /// Set from the SyncPowerAndGate element; defaults to true.
    /// </summary>
    private bool m_bSyncPowerAndGate=true;

    /// <summary>
    /// LFPK high
    /// </summary>
    private bool m_bLaserFPKHigh=true;
    /// <summary>
    /// Initialize/do not initialize laser
    /// </summary>
    private bool m_bInitLaser;
    /// <summary>
    /// Minimum pulse width
    /// </summary>
    private float m_iMinPulseWidth=1.0f;
    /// <summary>
    /// Maximum pulse width
    /// </summary>
    private float m_iMaxPulseWidth=50000f;
    /// <summary>
    /// Minimum bits
    /// </summary>
    private int m_iMinBits;
    /// <summary>
    /// Maximum bits
    /// </summary>
    private int m_iMaxBits=100;
    /// <summary>
    /// Initial bits
    /// </summary>
    private int m_iInitBits=1;
    /// <summary>
    /// Fps Position
    /// </summary>
    private int m_iFpsPosition=30;
    /// <summary>
    /// FPS width
    /// </summary>
    private int m_iFpsWidth;
    /// <summary>
    /// Laser power delay
    /// </summary>
    private int m_iLaserPowerDelay;
    /// <summary>
    /// Tickle width
    /// </summary>
    private int m_iTickleWidth=1;
    /// <summary>
    /// Tickle frequency
    /// </summary>
    private float m_fTickleFrequency=5f;
    /// <summary>
    /// Tickle width
    /// </summary>
    private int m_iTickleWidth2=1;
    /// <summary>
    /// Tickle frequency
    /// </summary>
    private float m_fTickleFrequency2=5f;
    /// <summary>
    /// Minimum duty cycle
    /// </summary>
    private int m_iMinDutyCycle;
    /// <summary>
    /// Maximum duty cycle
    /// </summary>
    private int m_iMaxDutyCycle=100;
    /// <summary>
    /// Laser type
    /// </summary>
    private int m_iLaserType=1;
    /// <summary>
    /// Laser power map
    /// </summary>
    private int m_iLaserPowerMap;
    /// <summary>
    /// Analog 2
    /// </summary>
    private int m_iAnalog2;
    /// <summary>
    /// Correction table
    /// </summary>
    private ArrayList m_lstCorrTable = new ArrayList();
    /// <summary>
    /// Laser initialization type
    /// </summary>
    private int m_iInitType;
    /// <summary>
    /// Baudrate
    /// </summary>
    private uint m_uiBaudRate;
    /// <summary>
    /// Minimum frequency
    /// </summary>
    private float m_fMinFrequency=0.02f;
    /// <summary>
    /// MAximum frequency
    /// </summary>
    private float m_fMaxFrequency=250f;
    /// <summary>
    /// Minimum Watts
    /// </summary>
    private float m_fMinWatts;
    /// <summary>
    /// Maximum watts
    /// </summary>
    private float m_fMaxWatts=70f;
    /// <summary>
    /// Minimum volts
    /// </summary>
    private float m_fMinVolts;
    /// <summary>
    /// Maximum volts
    /// </summary>
    private float m_fMaxVolts=10f;
    /// <summary>
    /// Enable delay
    /// </summary>
    private uint m_uiEnableDelay;
    /// <summary>
    /// Enable timeout
    /// </summary>
    private uint m_uiEnableTimeout;
    /// <summary>
    /// Name of the laser
    /// </summary>
    protected byte[] m_byteLaserName = Encoding.Unicode.GetBytes("Default Laser");
    /// <summary>
    /// Held as UTF-16 bytes like m_byteLaserName; the EightBitName getter converts them to ASCII
    /// before building the string.
    /// </summary>
    protected byte[] m_byteEightBitName = Encoding.Unicode.GetBytes("Waveform Mode");
    /// <summary>
    /// Laser END
    /// </summary>
    protected byte[] m_byteLineEnd = Encoding.ASCII.GetBytes("");
    /// <summary>
    /// Laser delimiter
    /// </summary>
    protected byte[] m_byteDelimiter = Encoding.ASCII.GetBytes("");
    /// <summary>
    /// Laser Interlock text file
    /// </summary>
    protected byte[] m_byteInterlockTxtFile = Encoding.ASCII.GetBytes("");
    /// <summary>
    /// Init strings
    /// </summary>
    private ArrayList m_lstInitStrings = new ArrayList();
    /// <summary>
    /// De-Init strings
    /// </summary>
    private ArrayList m_lstDeinitStrings = new ArrayList();
    /// <summary>
    /// Maximum time needed for timing laser data to and from FPGA
    /// </summary>
    private uint m_uiLaserTiming=5;
    /// <summary>
    /// Delay between clocking high and enabling a laser 
    /// </summary>
    private uint m_uiLaserModDelay;
		/// <summary>
		/// Laser configuration reader
		/// </summary>
    public LaserConfigReader()
		{
      // Field initialisers run before the constructor body, so the three lists are empty here and
      // Initialize always seeds them on construction.
      Initialize();
    }

    /// <summary>
    /// Gets the default file name of this instance.
    /// </summary>
    public override String DefaultFileName
    {
      get { return m_strDefaultFileName; }
    }

    /// <summary>
    /// Gets the Type of the XML Data.
    /// </summary>
    public override String Type
    {
      // FromXML compares the Data element's type attribute against this value and rejects the
      // document on mismatch.
      get { return m_strType; }
    }

		/// <summary>
		/// Gets the version of this instance.
		/// </summary>
    public override String Version
    {
      get { return m_strVersion; }
    }

    /// <summary>
    /// Seeds each list only when it is empty, so a list that already holds items is left as it is.
    /// </summary>
    private void Initialize()
    {
      int iIdx;
      // Identity table with 256 entries: entry i holds i, from 0 to 255, so an unmodified table
      // maps every index to itself.
      if (CorrTable.Count == 0)
        for (iIdx = 0; iIdx < 256; iIdx++)
          CorrTable.Add(iIdx);
      // One one-byte array holding 0 goes into every slot of both lists, so all 30 slots share it;
      // writing into its bytes through one slot changes them all, whereas assigning a new array to
      // a slot does not.
      byte[] byArr = new byte[1];
      // 20 init slots and 10 deinit slots; FromXML does not keep these counts, because it clears
      // the lists and adds one slot per element it finds.
      if (InitStrings.Count == 0)
        for (int i = 0; i < 20; i++)
          InitStrings.Add(byArr);
      if (DeinitStrings.Count == 0)
        for (int i = 0; i < 10; i++)
          DeinitStrings.Add(byArr);
    }

		/// <summary>
		/// Static, so callers can show the name without creating a reader.
		/// </summary>
		public static String DisplayName
		{
			get
			{
				return m_strDisplayName;
			}
		}

    public bool FixedPower
    {
      get { return m_bFixedPower; }
      set { m_bFixedPower = value; }
    }

    public bool FixedFreq
    {
      get { return m_bFixedFreq; }
      set { m_bFixedFreq = value; }
    }

    public bool FixedPW
    {
      get { return m_bFixedPW; }
      set { m_bFixedPW = value; }
    }

    public bool FixedWatts
    {
      get { return m_bFixedWatts; }
      set { m_bFixedWatts = value; }
    }

    /// <summary>
    /// Set from the WattsUnits element; there is no element named WattsFlag.
    /// </summary>
    public bool WattsFlag
    {
      get { return m_bWattsFlag; }
      set { m_bWattsFlag = value; }
    }

    public bool ExtPwrCtrl
    {
      get { return m_bExtPwrCtrl; }
      set { m_bExtPwrCtrl = value; }
    }

    public bool UseExtPwrCtrl
    {
      get { return m_bUseExtPwrCtrl; }
      set { m_bUseExtPwrCtrl = value; }
    }

    /// <summary>
    /// Filled from the VisPtr element.
    /// </summary>
    public bool VisiblePointer
    {
      get { return m_bVisiblePointer; }
      set { m_bVisiblePointer = value; }
    }

    public bool LaserEnableHigh
    {
      get { return m_bLaserEnableHigh; }
      set { m_bLaserEnableHigh = value; }
    }

    public bool LaserOnHigh
    {
      get { return m_bLaserOnHigh; }
      set { m_bLaserOnHigh = value; }
    }

    public bool LaserOn2High
    {
      get { return m_bLaserOn2High; }
      set { m_bLaserOn2High = value; }
    }

    public bool EightBitHigh
    {
      get { return m_bEightBitHigh; }
      set { m_bEightBitHigh = value; }
    }

    /// <summary>
    /// Backed by m_bLaserOn2Cfg; the setter stores any integer as given.
    /// </summary>
    public int LaserOn2Cfg
    {
      get { return m_bLaserOn2Cfg; }
      set { m_bLaserOn2Cfg = value; }
    }

    /// <summary>
    /// FromXML sets this true only for the text 7bit in any letter case; every other text sets it
    /// false.
    /// </summary>
    public bool LaserPowerMode
    {
      get { return m_bLaserPowerMode; }
      set { m_bLaserPowerMode = value; }
    }


    public bool LaserMOD1High
    {
      get { return m_bLaserMOD1High; }
      set { m_bLaserMOD1High = value; }
    }

    public bool LaserMOD2High
    {
      get { return m_bLaserMOD2High; }
      set { m_bLaserMOD2High = value; }
    }

    public bool SyncPowerAndGate
    {
      get { return m_bSyncPowerAndGate; }
      set { m_bSyncPowerAndGate = value; }
    }
    
    public bool LaserFPKHigh
    {
      get { return m_bLaserFPKHigh; }
      set { m_bLaserFPKHigh = value; }
    }

    public bool InitLaser
    {
      get { return m_bInitLaser; }
      set { m_bInitLaser = value; }
    }

    /// <summary>
    /// Float-valued despite the i prefix on its field; set by MinPulse text or by the min attribute
    /// of Pulse, whichever comes later in the document.
    /// </summary>
    public float MinPulseWidth
    {
      get { return m_iMinPulseWidth; }
      set { m_iMinPulseWidth = value; }
    }

    public float MaxPulseWidth
    {
      get { return m_iMaxPulseWidth; }
      set { m_iMaxPulseWidth = value; }
    }

    /// <summary>
    /// Set by MinBits text or by the min attribute of Bits; the later one in the document wins.
    /// </summary>
    public int MinBits
    {
      get { return m_iMinBits; }
      set { m_iMinBits = value; }
    }

    public int MaxBits
    {
      get { return m_iMaxBits; }
      set { m_iMaxBits = value; }
    }

    public int InitBits
    {
      get { return m_iInitBits; }
      set { m_iInitBits = value; }
    }

    public int FpsPosition
    {
      get { return m_iFpsPosition; }
      set { m_iFpsPosition = value; }
    }

    public int FpsWidth
    {
      get { return m_iFpsWidth; }
      set { m_iFpsWidth = value; }
    }

    public int LaserPowerDelay
    {
      get { return m_iLaserPowerDelay; }
      set { m_iLaserPowerDelay = value; }
    }

    /// <summary>
    /// The XML element TickleWidth1 feeds this property, and TickleWidth2 feeds the TickleWidth2
    /// property.
    /// </summary>
    public int TickleWidth
    {
      get { return m_iTickleWidth; }
      set { m_iTickleWidth = value; }
    }

    public float TickleFrequency
    {
      get { return m_fTickleFrequency; }
      set { m_fTickleFrequency = value; }
    }

    public int TickleWidth2
    {
      get { return m_iTickleWidth2; }
      set { m_iTickleWidth2 = value; }
    }

    public float TickleFrequency2
    {
      get { return m_fTickleFrequency2; }
      set { m_fTickleFrequency2 = value; }
    }

    public int MinDutyCycle
    {
      get { return m_iMinDutyCycle; }
      set { m_iMinDutyCycle = value; }
    }

    public int MaxDutyCycle
    {
      get { return m_iMaxDutyCycle; }
      set { m_iMaxDutyCycle = value; }
    }

    public int LaserType
    {
      get { return m_iLaserType; }
      set { m_iLaserType = value; }
    }

    public int LaserPowerMap
    {
      get { return m_iLaserPowerMap; }
      set { m_iLaserPowerMap = value; }
    }

    public int Analog2
    {
      get { return m_iAnalog2; }
      set { m_iAnalog2 = value; }
    }

    /// <summary>
    /// The setter swaps in another list; FromXML reads Count on, clears and appends to whatever
    /// list is set at that time, so a null list makes FromXML throw.
    /// </summary>
    public ArrayList CorrTable
    {
      get { return m_lstCorrTable; }
      set { m_lstCorrTable = value; }
    }

    public int InitType
    {
      get { return m_iInitType; }
      set { m_iInitType = value; }
    }

    /// <summary>
    /// Parsed with Convert.ToUInt32, so negative text such as -1 throws OverflowException.
    /// </summary>
    public uint BaudRate
    {
      get { return m_uiBaudRate; }
      set { m_uiBaudRate = value; }
    }

    public float MinFrequency
    {
      get { return m_fMinFrequency; }
      set { m_fMinFrequency = value; }
    }

    public float MaxFrequency
    {
      get { return m_fMaxFrequency; }
      set { m_fMaxFrequency = value; }
    }

    public float MinWatts
    {
      get { return m_fMinWatts; }
      set { m_fMinWatts = value; }
    }

    public float MaxWatts
    {
      get { return m_fMaxWatts; }
      set { m_fMaxWatts = value; }
    }

    public float MinVolts
    {
      get { return m_fMinVolts; }
      set { m_fMinVolts = value; }
    }

    public float MaxVolts
    {
      get { return m_fMaxVolts; }
      set { m_fMaxVolts = value; }
    }

    /// <summary>
    /// Set from LsrEnaDly; EnableTimeout below comes from LsrEnaTmo.
    /// </summary>
    public uint EnableDelay
    {
      get { return m_uiEnableDelay; }
      set { m_uiEnableDelay = value; }
    }

    public uint EnableTimeout
    {
      get { return m_uiEnableTimeout; }
      set { m_uiEnableTimeout = value; }
    }

    public string LaserName
    {
      get
      {
        // Encoding.Convert re-encodes the stored UTF-16 bytes as ASCII, turning each character
        // outside ASCII into '?', so "Laser é" reads back as "Laser ?"; the string is then built
        // from the byte count that ArrayEx.ValueLength returns for those bytes.
        byte[] bytes = Encoding.Convert(Encoding.Unicode, Encoding.ASCII, m_byteLaserName);
        return Encoding.ASCII.GetString(bytes, 0, ArrayEx.ValueLength(bytes, 0,
                                                                      bytes.Length, Encoding.ASCII));
      }
      // Stored as UTF-16; a null value makes GetBytes throw ArgumentNullException.
      set { m_byteLaserName = Encoding.Unicode.GetBytes(value); }
    }

    public string EightBitName
    {
      get
      {
        byte[] bytes = Encoding.Convert(Encoding.Unicode, Encoding.ASCII, m_byteEightBitName);
        return Encoding.ASCII.GetString(bytes, 0, ArrayEx.ValueLength(bytes, 0,
                                                                      bytes.Length, Encoding.ASCII));
      }
      set { m_byteEightBitName = Encoding.Unicode.GetBytes(value); }
    }

    public string LineEnd
    {
      // The bytes are already ASCII, so unlike LaserName no conversion step comes before the
      // decode.
      get { return Encoding.ASCII.GetString(m_byteLineEnd, 0,
                                            ArrayEx.ValueLength(m_byteLineEnd, 0,
                                            m_byteLineEnd.Length, Encoding.ASCII)); }
      // Any non-ASCII character is stored as '?'.
      set { m_byteLineEnd = Encoding.ASCII.GetBytes(value); }
    }

    public string Delimiter
    {
      get { return Encoding.ASCII.GetString(m_byteDelimiter, 0,
                                            ArrayEx.ValueLength(m_byteDelimiter, 0,
                                            m_byteDelimiter.Length, Encoding.ASCII)); }
      set { m_byteDelimiter = Encoding.ASCII.GetBytes(value); }
    }

    public string InterlockTxtFile
    {
      get { return Encoding.ASCII.GetString(m_byteInterlockTxtFile, 0,
                                            ArrayEx.ValueLength(m_byteInterlockTxtFile, 0,
                                            m_byteInterlockTxtFile.Length, Encoding.ASCII)); }
      set { m_byteInterlockTxtFile = Encoding.ASCII.GetBytes(value); }
    }

    /// <summary>
    /// Elements are byte arrays; FromXML adds one per InitString element in document order, so a
    /// slot's index is its element's position among the InitString elements.
    /// </summary>
    public ArrayList InitStrings
    {
      get { return m_lstInitStrings; }
      set { m_lstInitStrings = value; }
    }

    public ArrayList DeinitStrings
    {
      get { return m_lstDeinitStrings; }
      set { m_lstDeinitStrings = value; }
    }

    /// <summary>
    /// Defaults to 5 and is set from the LsrTiming element.
    /// </summary>
    public uint LaserTiming
    {
      get { return m_uiLaserTiming; }
      set { m_uiLaserTiming = value; }
    }

    public uint LaserModDelay
    {
      get { return m_uiLaserModDelay; }
      set { m_uiLaserModDelay = value; }
    }

    /// <summary>
    /// Setting XmlResolver to null stops the reader from fetching external DTDs or entities named
    /// in the document; all parsing happens in the XmlTextReader overload.
    /// </summary>
    public void FromXML(StreamReader poData)
    {
      XmlTextReader readerXML = new XmlTextReader(poData);
      readerXML.XmlResolver = null;
      FromXML(readerXML);
      readerXML.Close();
    }

    public void FromXML(string pstrData)
    {
      // Empty input returns before anything is cleared, so the instance keeps all its current
      // values, lists included; a null string throws NullReferenceException here.
      if (pstrData.Length == 0)
        return;
      StringReader strReader = new StringReader(pstrData);
      XmlTextReader readerXML = new XmlTextReader(strReader);
      readerXML.XmlResolver = null;
      FromXML(readerXML);
      readerXML.Close();
      strReader.Close();
    }

    /// <summary>
    /// Treats the input as a flat stream of nodes and ignores nesting, so a known element name is
    /// applied wherever it appears, and later occurrences overwrite earlier ones.
    /// </summary>
    public void FromXML(XmlTextReader pxmlRead)
    {
      // Only the three lists are reset. Scalar settings absent from the XML keep their prior
      // values, and a list stays empty if the XML has no Entry, InitString or DeinitString
      // elements, because Initialize is not run again.
      if (CorrTable.Count != 0)
        CorrTable.Clear();
      if (InitStrings.Count != 0)
        InitStrings.Clear();
      if (DeinitStrings.Count != 0)
        DeinitStrings.Clear();

      // Each case reads one node and continues without a further read, so the loop next looks at
      // the node after the element: for <MinBits>3</MinBits> it reads the text 3, sets MinBits,
      // then lands on the end tag, which the else branch skips. After an empty element the next
      // node may already be an element, and continuing without reading lets it be dispatched too.
      // The loop ends only when Read returns false at the end of input.
      while (true)
      {
        if (pxmlRead.NodeType == XmlNodeType.Element)
        {
          switch (pxmlRead.Name)
          {
            case "Data":
              // GetAttribute returns null when type is missing, and CompareTo on null then throws
              // NullReferenceException; a different type throws FormatException such as "Parsing
              // Foo when expecting LaserConfigData".
              string strType = pxmlRead.GetAttribute("type");
              if (strType.CompareTo(Type) != 0)
                throw new System.FormatException("Parsing " + strType + " when expecting " + Type);
              // Steps into the Data element's content, whose children are then dispatched by the
              // same loop.
              pxmlRead.Read();
              continue;
            case "FixedPower":
              pxmlRead.Read();
              // Only a Text node counts, so an empty element, whitespace-only content or CDATA
              // leaves the property unchanged; Convert.ToBoolean accepts True or False in any
              // letter case and throws FormatException on other text such as 1.
              if (pxmlRead.NodeType == XmlNodeType.Text)
                FixedPower = Convert.ToBoolean(pxmlRead.Value);
              continue;
            case "FixedFreq":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text)
                FixedFreq = Convert.ToBoolean(pxmlRead.Value);
              continue;
            case "FixedPW":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text)
                FixedPW = Convert.ToBoolean(pxmlRead.Value);
              continue;
            case "FixedWatts":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text)
                FixedWatts = Convert.ToBoolean(pxmlRead.Value);
              continue;
            case "WattsUnits":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text)
                WattsFlag = Convert.ToBoolean(pxmlRead.Value);
              continue;
            case "ExtPwrCtrl":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text)
                ExtPwrCtrl = Convert.ToBoolean(pxmlRead.Value);
              continue;
            case "UseExtPwrCtrl":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text)
                UseExtPwrCtrl = Convert.ToBoolean(pxmlRead.Value);
              continue;
            case "VisPtr":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text)
                VisiblePointer = Convert.ToBoolean(pxmlRead.Value);
              continue;
            case "LENAHigh":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text)
                LaserEnableHigh = Convert.ToBoolean(pxmlRead.Value);
              continue;
            case "LONHigh":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text)
                LaserOnHigh = Convert.ToBoolean(pxmlRead.Value);
              continue;
            case "LON2High":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text)
                LaserOn2High = Convert.ToBoolean(pxmlRead.Value);
              continue;
            case "LON2Cfg":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text)
                LaserOn2Cfg = Convert.ToInt32(pxmlRead.Value);
              continue;
            case "LsrPwrMode":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text)
              {
                // ToLower uses the current culture; "7BIT" sets true, while "8bit" or any other
                // text sets false.
                if (pxmlRead.Value.ToLower().CompareTo("7bit") == 0)
                  LaserPowerMode = true;
                else
                  LaserPowerMode = false;
              }
              continue;
            case "LMOD1High":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text)
                LaserMOD1High = Convert.ToBoolean(pxmlRead.Value);
              continue;
            case "LMOD2High":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text)
                LaserMOD2High = Convert.ToBoolean(pxmlRead.Value);
              continue;
            case "LFPKHigh":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text)
                LaserFPKHigh = Convert.ToBoolean(pxmlRead.Value);
              continue;
            case "SyncPowerAndGate":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text)
                SyncPowerAndGate = Convert.ToBoolean(pxmlRead.Value);
              continue;
            case "InitLaser":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text)
                InitLaser = Convert.ToBoolean(pxmlRead.Value);
              continue;
            case "MinPulse":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text)
                MinPulseWidth = (float)Convert.ToDouble(pxmlRead.Value, usCulture);
              continue;
            case "MaxPulse":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text)
                MaxPulseWidth = (float)Convert.ToDouble(pxmlRead.Value, usCulture);
              continue;
            case "Pulse":
              MinPulseWidth = (float)Convert.ToDouble(pxmlRead.GetAttribute("min"), usCulture);
              MaxPulseWidth = (float)Convert.ToDouble(pxmlRead.GetAttribute("max"), usCulture);
              pxmlRead.Read();
              continue;
            case "MinBits":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text)
                MinBits = Convert.ToInt32(pxmlRead.Value);
              continue;
            case "MaxBits":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text)
                MaxBits = Convert.ToInt32(pxmlRead.Value);
              continue;
            case "Bits":
              // Same attribute form for integers; Convert.ToInt32 also maps a missing attribute to
              // 0 and, given no provider, parses with the current culture.
              MinBits = Convert.ToInt32(pxmlRead.GetAttribute("min"));
              MaxBits = Convert.ToInt32(pxmlRead.GetAttribute("max"));
              pxmlRead.Read();
              continue;
            case "InitBits":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text)
                InitBits = Convert.ToInt32(pxmlRead.Value);
              continue;
            case "FpsPos":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text)
                FpsPosition = Convert.ToInt32(pxmlRead.Value);
              continue;
            case "FpsWidth":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text)
                FpsWidth = Convert.ToInt32(pxmlRead.Value);
              continue;
            case "LsrPwrDly":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text)
                LaserPowerDelay = Convert.ToInt32(pxmlRead.Value);
              continue;
            case "TickleWidth1":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text)
                TickleWidth = Convert.ToInt32(pxmlRead.Value);
              continue;
            case "TickleFreq1":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text)
                TickleFrequency = (float)Convert.ToDouble(pxmlRead.Value, usCulture);
              continue;
            case "TickleWidth2":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text)
                TickleWidth2 = Convert.ToInt32(pxmlRead.Value);
              continue;
            case "TickleFreq2":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text)
                TickleFrequency2 = (float)Convert.ToDouble(pxmlRead.Value, usCulture);
              continue;
            case "MinDuty":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text)
                MinDutyCycle = Convert.ToInt32(pxmlRead.Value);
              continue;
            case "MaxDuty":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text)
                MaxDutyCycle = Convert.ToInt32(pxmlRead.Value);
              continue;
            case "Duty":
              MinDutyCycle = Convert.ToInt32(pxmlRead.GetAttribute("min"));
              MaxDutyCycle = Convert.ToInt32(pxmlRead.GetAttribute("max"));
              pxmlRead.Read();
              continue;
            case "LsrType":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text)
                LaserType = Convert.ToInt32(pxmlRead.Value);
              continue;
            case "LsrPowerMap":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text)
                LaserPowerMap = Convert.ToInt32(pxmlRead.Value);
              continue;
            case "Analog2":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text)
                Analog2 = Convert.ToInt32(pxmlRead.Value);
              continue;
            case "InitType":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text)
                InitType = Convert.ToInt32(pxmlRead.Value);
              continue;
            case "BaudRate":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text)
                BaudRate = Convert.ToUInt32(pxmlRead.Value);
              continue;
            case "MinFreq":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text)
                MinFrequency = (float)Convert.ToDouble(pxmlRead.Value, usCulture);
              continue;
            case "MaxFreq":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text)
                MaxFrequency = (float)Convert.ToDouble(pxmlRead.Value, usCulture);
              continue;
            // Same attribute pattern as Pulse, using the en-US culture for both limits; Watts and
            // Volts below work the same way.
            case "Freq":
              MinFrequency = (float)Convert.ToDouble(pxmlRead.GetAttribute("min"), usCulture);
              MaxFrequency = (float)Convert.ToDouble(pxmlRead.GetAttribute("max"), usCulture);
              pxmlRead.Read();
              continue;
            case "MinWatts":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text)
                MinWatts = (float)Convert.ToDouble(pxmlRead.Value, usCulture);
              continue;
            case "MaxWatts":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text)
                MaxWatts = (float)Convert.ToDouble(pxmlRead.Value, usCulture);
              continue;
            case "Watts":
              MinWatts = (float)Convert.ToDouble(pxmlRead.GetAttribute("min"), usCulture);
              MaxWatts = (float)Convert.ToDouble(pxmlRead.GetAttribute("max"), usCulture);
              pxmlRead.Read();
              continue;
            case "MinVolts":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text)
                MinVolts = (float)Convert.ToDouble(pxmlRead.Value, usCulture);
              continue;
            case "MaxVolts":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text)
                MaxVolts = (float)Convert.ToDouble(pxmlRead.Value, usCulture);
              continue;
            case "Volts":
              MinVolts = (float)Convert.ToDouble(pxmlRead.GetAttribute("min"), usCulture);
              MaxVolts = (float)Convert.ToDouble(pxmlRead.GetAttribute("max"), usCulture);
              pxmlRead.Read();
              continue;
            case "LsrEnaDly":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text)
                EnableDelay = Convert.ToUInt32(pxmlRead.Value);
              continue;
            case "LsrEnaTmo":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text)
                EnableTimeout = Convert.ToUInt32(pxmlRead.Value);
              continue;
            case "Entry":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text)
                CorrTable.Add(Convert.ToInt32(pxmlRead.Value));
              continue;
            case "LsrName":
              pxmlRead.Read();
              // Goes through the LaserName setter, which stores UTF-16 bytes.
              if (pxmlRead.NodeType == XmlNodeType.Text)
                LaserName = pxmlRead.Value;
              continue;
            case "EightBitName":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text)
                EightBitName = pxmlRead.Value;
              continue;
            case "InitStrEOL":
              pxmlRead.Read();
              // InitStrEOL fills LineEnd and InitStrDelim fills Delimiter; content made only of
              // spaces or line breaks arrives as a Whitespace node rather than Text, so it leaves
              // the value unchanged.
              if (pxmlRead.NodeType == XmlNodeType.Text)
                LineEnd = pxmlRead.Value;
              continue;
            case "InitStrDelim":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text)
                Delimiter = pxmlRead.Value;
              continue;
            case "Interlock":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text)
                InterlockTxtFile = pxmlRead.Value;
              continue;
            // An empty element, as ToXML writes an empty string, still holds its slot.
            case "InitString":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text)
                InitStrings.Add((new ASCIIEncoding()).GetBytes(pxmlRead.Value));
              else
                InitStrings.Add(new byte[0]);
              continue;
            case "DeinitString":
              pxmlRead.Read();
              // Same slot rule as InitString, applied to DeinitStrings.
              if (pxmlRead.NodeType == XmlNodeType.Text)
                DeinitStrings.Add((new ASCIIEncoding()).GetBytes(pxmlRead.Value));
              else
                DeinitStrings.Add(new byte[0]);
              continue;
            case "LsrTiming":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text)
                LaserTiming = Convert.ToUInt32(pxmlRead.Value);
              continue;
            case "LsrModDly":
              pxmlRead.Read();
              if (pxmlRead.NodeType == XmlNodeType.Text)
                LaserModDelay = Convert.ToUInt32(pxmlRead.Value);
              continue;
            default:
              // Unknown elements are stepped into rather than skipped whole, so any known element
              // nested inside one is still applied.
              pxmlRead.Read();
              continue;
          }
        }
        else if (!pxmlRead.Read())
          break;
      }
    }
	}
}
