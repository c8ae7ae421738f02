/*
 * Holds the settings of one marking lens and moves them between the property grid, a named binary
 * record format, an XML file and a key=value text file. Fields keep raw values, and properties add
 * range checks, unit scaling through kFactor (FieldSize and the eight table offsets) and a few
 * couplings, such as KFactor feeding ZKFactor for the OnlyFocusShift lens type and FacetCount
 * rebuilding the facet list. PropertyFromBytes reads records by name, PropertiesToBytes writes
 * them, and NumProperties counts what the writer will emit. FromINIFile and Copy are the other
 * ways in, and ToXML is another way out. ManageBrowsableProps picks the visible grid rows from the
 * lens type, deflection type, global product code and calibrate flag, and because several setters
 * read kFactor or lensFocusType, the order in which values arrive changes the result.
 */
using CalriNo;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;
using CalriNo.LocalizedStrings;

using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;



namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// Sealed, so these overrides cannot be extended further. NumProperties, PropertiesToBytes and
    /// Copy finish by calling the BaseConfiguration version after handling this class's own fields.
    /// PropertyFromBytes hands on only the record names it does not recognise. The numbers in the
    /// Description and DisplayName attributes are the same ids that ManageBrowsableProps passes to
    /// LocStr.GetLocStr when it rebuilds the labels at run time.
    /// </summary>
    public sealed class LensConfig : BaseConfiguration
    {
        
// ******************************************************************
// Public Calls
// ******************************************************************

        /// <summary>
        /// Constructor
        /// </summary>
        public LensConfig()
            : base()
        {
            // The collection starts empty. FacetCorrectionFlag or FacetCount fills it on first
            // use.
            polygonFacetCollection = new FacetCollection();
            // These are set after base() has run, so they replace whatever the base constructor
            // left in the inherited type tag and version fields. ToXML writes ConfigType and
            // Version as the type and rev attributes of its root element.
            configType = "LensConfigData";
            configVersion = "1.0";
        }

        /// <summary>
        /// ToString Override
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Returns the lens name, so list controls and string formatting that rely on ToString
            // show the name rather than the type name.
            return DisplayName;
        }

        /// <summary>
        /// Equals Override
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // IsEqual rejects null and any object that is not a LensConfig before it compares
            // fields. The base comparison therefore only ever sees another lens configuration
            // whose own fields all match.
            if (!IsEqual(obj)) return false;
            // Both the field comparison here and the base class's Equals must pass. GetHashCode
            // uses only the base, so equal objects still share a hash as long as the base class
            // keeps its own Equals and GetHashCode consistent.
            return base.Equals(obj);
        }

        /// <summary>
        /// GetHashCode Override
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }


// ******************************************************************
// Public Properties
// ******************************************************************

        private byte[] corrTableBytes;
        /// <summary>
        /// Full path of the contour file. The property hands out only the file name. This path is
        /// not written by PropertiesToBytes or ToXML, is not copied by Copy and is not compared by
        /// IsEqual, so it lives only as long as this instance.
        /// </summary>
        private string contourCurrentFilePath = string.Empty;
        /// <summary>
        /// Full correction-table path. It is internal so that code in the same assembly can reach
        /// the directory that the CorrTablePath getter strips. PropertyFromBytes, Copy and IsEqual
        /// all work on this field directly. ManageBrowsableProps treats an empty value, like an
        /// empty name, as an unconfigured lens and hides almost every row.
        /// </summary>
        internal string corrTablePath = string.Empty;
        /// <summary>
        /// Full contour correction-table path, also internal. Like the contour file path, it takes
        /// part in no serialization, copy or equality code in this class.
        /// </summary>
        internal string contourCorrTablePath = string.Empty;
        /// <summary>
        /// Written and read as a binary record, and Copy carries it over, but ToXML leaves it out.
        /// It has no grid row because its property is not browsable.
        /// </summary>
        private bool isContour;
        /// <summary>
        /// Default focal length. ToXML writes it twice, once as a truncated integer under FocalLen
        /// and once at full precision under FFocalLen.
        /// </summary>
        private double focalLength = 163;
        /// <summary>
        /// Scale between field units and dimension units. FieldSize, all eight table offsets and
        /// the PixelPitchMax ceiling are computed from this field on every access, so a change here
        /// moves all of them at once. The binary format saves this value and not FieldSize.
        /// </summary>
        private double kFactor = 500;
        /// <summary>
        /// Set only from the 'ytotarget' key in FromINIFile and hidden from the grid. Neither
        /// PropertiesToBytes nor ToXML writes it, so a value read from a text file does not survive
        /// a binary or XML save.
        /// </summary>
        private double yToTarget = 500;
        private double aperture = 15;
        /// <summary>
        /// Has no initializer, so it starts at the enum's zero value. It drives the
        /// KFactor-to-ZKFactor coupling and most of the visibility rules in ManageBrowsableProps.
        /// Both the binary and XML formats store it as an int under the name ZMode.
        /// </summary>
        private LensSystemType lensFocusType;
        /// <summary>
        /// Starts as Standard2D. ManageBrowsableProps treats Standard1D as a galvo system and
        /// FocusShift as a focus-shift system. Any other value gets neither set of rules.
        /// </summary>
        private DeflectionSystemType deflectionType = DeflectionSystemType.Standard2D;
        /// <summary>
        /// Together with facetCount, the max angle is the only input to PolygonDutyCycle. Its
        /// setter applies no range check.
        /// </summary>
        private double polygonLensMaxAngle = 45;
        private double polygonLensScanLength = 85000;
        /// <summary>
        /// The default of 8 is the bottom of the 8..30 range that the setter accepts.
        /// PropertyFromBytes and Copy write this field directly, so a loaded or copied count is not
        /// range-checked and need not match the number of facets in the collection.
        /// </summary>
        private int facetCount = 8;
        /// <summary>
        /// Off by default. While it is false, NumProperties does not count the facets and
        /// PropertiesToBytes does not write them, so the binary format carries facets only when
        /// this is set.
        /// </summary>
        private bool facetCorrectionFlag;
        /// <summary>
        /// Per-facet data for polygon scanners, created empty by the constructor. The loops in
        /// NumProperties, PropertiesToBytes, ToXML and Copy all use this collection's Count rather
        /// than facetCount, and the PolygonFacetCollection setter can replace the whole instance.
        /// </summary>
        private FacetCollection polygonFacetCollection;
        /// <summary>
        /// Pixel pitch limits in dimension units. The max setter accepts values from 10 up to a
        /// quarter of the field size. The min setter accepts any value from 1 up. Both drop
        /// anything else without an error.
        /// </summary>
        private double pixelPitchMax = 100;
        private double pixelPitchMin = 10;
        /// <summary>
        /// Scan rate limits. Both setters accept 1..10000 inclusive and drop anything outside that
        /// range.
        /// </summary>
        private double scanRateMax = 10000;
        private double scanRateMin = 1;
        /// <summary>
        /// Input port and trigger edge for the index signal, followed by the same pair for the SOS
        /// signal. Both file formats store these enums as ints.
        /// </summary>
        private UserInputPort indexPortNum = UserInputPort.uPortUserIn2;
        private TriggerMode indexStartTriggerMode = TriggerMode.RISING_EDGE;
        private UserInputPort sosPortNum = UserInputPort.uPortUserIn1;
        private TriggerMode sosStartTriggerMode = TriggerMode.RISING_EDGE;
        /// <summary>
        /// The default lies inside the 0.01..1e8 range that the setter clamps to, so a fresh
        /// instance needs no clamping.
        /// </summary>
        private double polygonGalvoJumpSpeed = 5000000;
        /// <summary>
        /// The default lies inside the 0..65500 range that the setter accepts. ToXML writes it as a
        /// plain integer, with no culture argument.
        /// </summary>
        private int polygonGalvoJumpDelay = 100;
        /// <summary>
        /// Mirror and objective geometry for the dual-axis focus lens. The grid shows these rows
        /// only for the Standard lens type, and no setter checks any of them.
        /// </summary>
        private double xYMirrorSeparation = 14400;
        private double yMirrorToTargetDistance = 185630;
        private double yMirrorToHousingDistance = 27230;
        private double objectiveToXMirrorDistance = 75000;
        private double objectiveFocalLength = 91270;
        /// <summary>
        /// The default is 2000. It stops being independent once KFactor is set while the lens type
        /// is OnlyFocusShift, because that setter copies kFactor into this field.
        /// </summary>
        private double zKFactor = 2000;
        /// <summary>
        /// Three focus-shift factors with no setter checks. Which of them the grid shows depends on
        /// the lens type: A and C for the Dynamic and ZTrack Z types, B only for ZTrack.
        /// </summary>
        private double focusShiftAFactor = 8;
        private double focusShiftBFactor = 8;
        private double focusShiftCFactor = 2;
        /// <summary>
        /// Stretch factors, shown for LensSystem2D and for all three 2D-with-Z lens types.
        /// </summary>
        private double xStretchFactor = 0.002;
        private double yStretchFactor = 0.002;
        /// <summary>
        /// Plus and minus scale factors for each axis, shown only for the LensSystem2D lens type.
        /// </summary>
        private double focusShiftXScalePlus = 1.0;
        private double focusShiftXScaleMinus = 1.0;
        private double focusShiftYScalePlus = 1.0;
        private double focusShiftYScaleMinus = 1.0;
        /// <summary>
        /// Z limits. Both default to 1.0, and the grid shows them for LensSystem2D and the Dynamic
        /// Z type.
        /// </summary>
        private double zMax = 1.0;
        private double zMin = 1.0;
        /// <summary>
        /// Has no initializer, so the minimum translator shift starts at 0 against a maximum of
        /// 9352.
        /// </summary>
        private double translatorShiftMin;
        private double translatorShiftMax = 9352;
        /// <summary>
        /// Mirror angle limits, symmetric at plus or minus 11.25 by default and shown in the grid
        /// through DoubleAngleConverter.
        /// </summary>
        private double xMirrorMinAngle = -11.25;
        private double xMirrorMaxAngle = 11.25;
        private double yMirrorMinAngle = -11.25;
        private double yMirrorMaxAngle = 11.25;
        /// <summary>
        /// Controls only which table rows the grid shows. Saving and loading treat it like any
        /// other flag, and it has no effect on the stored offsets, gains or rotations.
        /// </summary>
        private bool calibrateFlag;
        /// <summary>
        /// Raw offsets stored as integers in kFactor-scaled units. The public properties convert
        /// them to dimension units on every read. Copy and IsEqual work on these raw fields, not on
        /// the scaled values.
        /// </summary>
        private int table1XOffset;
        private int table1YOffset;
        private int table2XOffset;
        private int table2YOffset;
        private int table3XOffset;
        private int table3YOffset;
        private int table4XOffset;
        private int table4YOffset;
        /// <summary>
        /// Gains default to 1.0 and are stored and saved without any scaling. Unlike the offsets,
        /// they do not move when kFactor changes.
        /// </summary>
        private double table1XGain = 1.0;
        private double table1YGain = 1.0;
        private double table2XGain = 1.0;
        private double table2YGain = 1.0;
        private double table3XGain = 1.0;
        private double table3YGain = 1.0;
        private double table4XGain = 1.0;
        private double table4YGain = 1.0;
        /// <summary>
        /// Each rotation field backs two properties: a free-angle 2D view and a RestrictedRotation
        /// 3D view. Writing through either one changes what the other shows.
        /// </summary>
        private double table1Rotation;
        private double table2Rotation;
        private double table3Rotation;
        private double table4Rotation;

        /// <summary>
        /// Only the getter is overridden here, which attaches this class's grid attributes. The
        /// assignment to DisplayName in FromINIFile compiles, so a setter for it is inherited from
        /// the base class.
        /// </summary>
        [GlobalizedCategory("CAT1,3559"),
        Browsable(true), ReadOnly(false),
        Description("3049"), DisplayName("3049")]
        public override string DisplayName
        {
            get { return displayName; }
        }

        [GlobalizedCategory("CAT1,3559"),
        Browsable(true), ReadOnly(true),
        Description("3046"), DisplayName("3046")]
        public override string CurrentFilePath
        {

            // Display and serialization see only the file name. The full path stays in the field.
            get { return Path.GetFileName(currentFilePath); }
            // FromINIFile passes the full path to this setter. The field therefore keeps the
            // directory, while the grid and the CurrentFilePath element in ToXML see only the file
            // name.
            set { currentFilePath = value; }
        }

        /// <summary>
        /// Hidden from the grid. Apart from this property, nothing in this class reads or writes
        /// the field behind it.
        /// </summary>
        [Browsable(false)]
        public string ContourCurrentFilePath
        {

            get { return Path.GetFileName(contourCurrentFilePath); }
            set { contourCurrentFilePath = value; }
        }

        /// <summary>
        /// Read-only in the grid, yet it stays visible even while the lens is unconfigured,
        /// together with the name.
        /// </summary>
        [GlobalizedCategory("CAT1,3559"),
        Browsable(true), ReadOnly(true),
        Description("1005"), DisplayName("1005")]
        public string CorrTablePath
        {

            get { return Path.GetFileName(corrTablePath); }
            // Stores the value unchanged, full path included. PropertyFromBytes and Copy bypass
            // this setter and write the field directly.
            set { corrTablePath = value; }
        }

        [Browsable(false)]
        public string ContourCorrTablePath
        {

            // Strips the directory the same way as CorrTablePath. Nothing in this class writes
            // this pair to a file.
            get { return Path.GetFileName(contourCorrTablePath); }
            set { contourCorrTablePath = value; }
        }


        [Browsable(false)]
        public byte[] CorrTableBytes
        {
            // The getter returns the stored array itself, so a caller that changes its contents
            // changes this configuration as well.
            get { return corrTableBytes; }
            // Stores the caller's array reference. Setting it to null removes the CorrTableBytes
            // record from both NumProperties and PropertiesToBytes, which keeps the two in step.
            set { corrTableBytes = value; }

        }

        [Browsable(false)]
        public Boolean IsContour
        {

            get { return isContour; }
            set { isContour = value; }
        }

        /// <summary>
        /// Not backed by a field. It is derived from kFactor in both directions, and
        /// PropertiesToBytes saves KFactor instead. The value is a float and keeps about seven
        /// significant digits: kFactor 300 gives exactly 218450, while less even ratios are
        /// rounded.
        /// </summary>
        [GlobalizedCategory("CAT1,3559"),
        TypeConverter(typeof(FloatDimensionConverter)),
        Browsable(true), ReadOnly(false),
        Description("485"),
        DisplayName("485")]
        public float FieldSize
        {

            // Field size and KFactor are reciprocal: size = 65535 * 1000 / kFactor. With the
            // default kFactor of 500 that gives 131070; setting FieldSize to 131070 gives back
            // 500. The grid shows this in display units through FloatDimensionConverter.
            get { return (float)(((Math.Pow(2, 16) - 1) * 1000) / kFactor); }
            // Setting a field size of zero makes kFactor infinite, and every offset getter then
            // returns zero. Nothing here guards against that.
            set { kFactor = ((Math.Pow(2, 16) - 1) * 1000) / value; }
        }

        /// <summary>
        /// A plain value. The grid shows it only for the Standard lens type and only when the
        /// global product code is not Polygon.
        /// </summary>
        [GlobalizedCategory("CAT1,3559"),
        Browsable(true), ReadOnly(false),
        Description("1046"),
        DisplayName("1046")]
        public double FocalLength
        {

            get { return focalLength; }
            set { focalLength = value; }
        }

        /// <summary>
        /// Shown for every deflection type except Standard1D. FieldSize edits the same field and
        /// stays visible in that case.
        /// </summary>
        [GlobalizedCategory("CAT1,3559"),
        TypeConverter(typeof(DoubleScaleFactorConverter)),
        Browsable(true), ReadOnly(false),
        Description("1691"), DisplayName("1691")]
        public double KFactor
        {

            get { return kFactor; }
            set
            {
                // Every derived value follows at once. Setting 1000 drops FieldSize to 65535 and
                // the PixelPitchMax ceiling to 65535 * 0.25 = 16383.75, so a PixelPitchMax above
                // that can no longer be entered.
                kFactor = value;
                // For the OnlyFocusShift lens type, ZKFactor follows KFactor. Load order matters:
                // if a ZKFactor record arrives after a KFactor record, it overwrites the value
                // copied here.
                if (lensFocusType == LensSystemType.LensSystem2DWithZ_OnlyFocusShift)
                    zKFactor = kFactor;
            }
        }

        /// <summary>
        /// Hidden from the grid. FromINIFile is the only code in this class that writes it.
        /// </summary>
        [Browsable(false)]
        public double YToTarget
        {
            get { return yToTarget; }
            set { yToTarget = value; }
        }


        /// <summary>
        /// The attribute hides it, but ManageBrowsableProps makes it visible on non-polygon
        /// products once a name and a table path are set. ToXML writes it both truncated and at
        /// full precision.
        /// </summary>
        [GlobalizedCategory("CAT1,3559"),
        Browsable(false), ReadOnly(false),
        Description("487"), DisplayName("487")]
        public double Aperture
        {

            get { return aperture; }
            set { aperture = value; }
        }

        /// <summary>
        /// Read-only in the grid, so it changes only through the ZMode record, the '3D' text key or
        /// Copy. This setter does not touch zKFactor; the coupling runs only when KFactor is set
        /// afterwards.
        /// </summary>
        [GlobalizedCategory("CAT1,3559"),
        TypeConverter(typeof(LensSystemTypeConverter)),
        Browsable(false), ReadOnly(true),
        Description("3600"), DisplayName("3600")]
        public LensSystemType LensFocusType
        {

            get { return lensFocusType; }
            set { lensFocusType = value; }
        }

        /// <summary>
        /// Read-only in the grid. PropertyFromBytes loads it from an int, and ToXML writes it as
        /// that int.
        /// </summary>
        [GlobalizedCategory("CAT1,3559"),
        TypeConverter(typeof(DeflectionSystemTypeConverter)),
        Browsable(false), ReadOnly(true),
        Description("3919"), DisplayName("3919")]
        public DeflectionSystemType DeflectionType
        {

            get { return deflectionType; }
            set { deflectionType = value; }
        }

        /// <summary>
        /// The angle has no range check, and a new value changes PolygonDutyCycle immediately
        /// because the duty cycle is computed on each read.
        /// </summary>
        [GlobalizedCategory("CAT1,3559"),
        TypeConverter(typeof(DoubleAngleConverter)),
        Browsable(true), ReadOnly(false),
        Description("4009"), DisplayName("4009")]
        public double PolygonLensMaxAngle
        {

            get { return polygonLensMaxAngle; }
            set
            {
                polygonLensMaxAngle = value;

            }
        }

        /// <summary>
        /// No range check applies. The grid shows the value through DoubleDimensionConverter on
        /// polygon products only.
        /// </summary>
        [GlobalizedCategory("CAT1,3559"),
        TypeConverter(typeof(DoubleDimensionConverter)),
        Browsable(true), ReadOnly(false),
        Description("4017"), DisplayName("4017")]
        public double PolygonLensScanLength
        {

            get { return polygonLensScanLength; }
            set { polygonLensScanLength = value; }
        }
            
        [GlobalizedCategory("CAT1,3559"),
        Browsable(false), ReadOnly(false),
        Description("3912"), DisplayName("3912")]
        public int FacetCount
        {

            get { return facetCount; }
            set
            {
                // Counts outside 8..30 are dropped silently, with no exception. An accepted count
                // rebuilds the collection with new default facets, so any existing facet offsets
                // are lost.
                if (value < 8 || value > 30)
                    return;
                facetCount = value;
                // Clearing first means Count equals facetCount afterwards. For example, setting 12
                // drops the current facets and adds twelve default ones, while setting 40 changes
                // nothing at all.
                polygonFacetCollection.Clear();
                for (int i = 0; i < facetCount; i++)
                {

                    polygonFacetCollection.Add(new Facet());
                }
            }
        }

        /// <summary>
        /// Computed and never saved. At the 30-facet maximum with the default 45 angle it reaches
        /// 45 * 30 / 720 = 1.875, which the percent converter shows as 187.5%.
        /// </summary>
        [GlobalizedCategory("CAT1,3559"),
        TypeConverter(typeof(DoublePercentConverter)),
        Browsable(false), ReadOnly(true),
        Description("4010"), DisplayName("4010")]
        public double PolygonDutyCycle
        {

            // Duty cycle = maxAngle * facets / 720. With the defaults 45 * 8 / 720 = 0.5, which
            // the percent converter shows as 50%.
            get { return (polygonLensMaxAngle * facetCount) / 720.0; }
        }

        [GlobalizedCategory("CAT1,3559"),
        TypeConverter(typeof(BooleanYesNoConverter)),
        Browsable(false), ReadOnly(false),
        Description("4261"), DisplayName("4261")]
        public Boolean FacetCorrectionFlag
        {

            get { return facetCorrectionFlag; }
            set
            {
                // Turning the flag off keeps the facets in memory. Only the binary count and
                // writer skip them while it is false, so turning it back on restores the same
                // facets.
                facetCorrectionFlag = value;
                // The collection is filled only when it is empty. An existing collection of a
                // different size than facetCount is left as it is.
                if (facetCorrectionFlag && polygonFacetCollection.Count == 0)
                {
                    for (int i = 0; i < facetCount; i++)
                    {

                        polygonFacetCollection.Add(new Facet());
                    }

                }
            }
        }

        /// <summary>
        /// The setter stores the given collection itself, so the caller and this configuration
        /// share it afterwards. The grid shows it only for the FocusShift deflection type with the
        /// correction flag on.
        /// </summary>
        [GlobalizedCategory("CAT1,3559"),
        Browsable(false), ReadOnly(false),
        Description("4259"), DisplayName("4259")]
        public FacetCollection PolygonFacetCollection
        {

            get { return polygonFacetCollection; }
            set { polygonFacetCollection = value; }
        }

        [GlobalizedCategory("CAT1,3559"),
        TypeConverter(typeof(DoubleDimensionConverter)),
        Browsable(false), ReadOnly(false),
        Description("3927"), DisplayName("3927")]
        public double PixelPitchMax
        {

            get { return pixelPitchMax; }
            set
            {
                // Values under 10 are dropped and the old value stays. No comparison with
                // PixelPitchMin is made, so the two limits are checked independently of each
                // other.
                if (value < 10.0)
                    return;
                // The upper limit depends on the current kFactor through FieldSize. With kFactor
                // 500 the limit is 131070 * 0.25 = 32767.5. If a PixelPitchMax record is read
                // before the KFactor record, it is checked against the old field size.
                if (value > this.FieldSize * 0.25)
                    return;
                pixelPitchMax = value;
            }
        }

        [GlobalizedCategory("CAT1,3559"),
        TypeConverter(typeof(DoubleDimensionConverter)),
        Browsable(false), ReadOnly(false),
        Description("3926"), DisplayName("3926")]
        public double PixelPitchMin
        {

            get { return pixelPitchMin; }
            set
            {
                // Accepts any value of 1 or more, with no upper limit and no link to
                // PixelPitchMax. Smaller values are ignored without an error.
                if (value < 1.0) return;
                pixelPitchMin = value;
            }
        }

        [GlobalizedCategory("CAT1,3559"),
        Browsable(false), ReadOnly(false),
        Description("3929"), DisplayName("3929")]
        public double ScanRateMax
        {

            get { return scanRateMax; }
            set
            {
                // The accepted range is 1..10000 inclusive. For example, 0.5 and 10001 leave the
                // previous value in place, while 1 and 10000 are stored.
                if (value < 1.0)
                    return;
                if (value > 10000)
                    return;
                scanRateMax = value;
            }
        }

        [GlobalizedCategory("CAT1,3559"),
        Browsable(false), ReadOnly(false),
        Description("3928"), DisplayName("3928")]
        public double ScanRateMin
        {

            get { return scanRateMin; }
            set
            {
                // Uses the same 1..10000 range as ScanRateMax, checked on its own, so a minimum
                // above the maximum is accepted.
                if (value < 1.0)
                    return;
                if (value > 10000) return;
                scanRateMin = value;
            }
        }

        /// <summary>
        /// The setter checks nothing, so any int read back from a file becomes the enum value as it
        /// is.
        /// </summary>
        [GlobalizedCategory("CAT1,3559"),
        TypeConverter(typeof(UserInputPortConverter)),
        Browsable(true), ReadOnly(false),
        Description("4294"),
        DisplayName("4294")]
        public UserInputPort IndexPortNum
        {

            get { return indexPortNum; }
            set { indexPortNum = value; }
        }

        /// <summary>
        /// Trigger edge for the index input. It is saved under the binary name IndexTriggerMode but
        /// under the XML name IndexStartTriggerMode.
        /// </summary>
        [GlobalizedCategory("CAT1,3559"),
        TypeConverter(typeof(TriggerModeConverter)),
        Browsable(true), ReadOnly(false),
        Description("4293"), DisplayName("4293")]
        public TriggerMode IndexStartTriggerMode
        {

            get { return indexStartTriggerMode; }
            set { indexStartTriggerMode = value; }
        }

        /// <summary>
        /// The SOS signal defaults to the first user input, and the index signal defaults to the
        /// second.
        /// </summary>
        [GlobalizedCategory("CAT1,3559"),
        TypeConverter(typeof(UserInputPortConverter)),
        Browsable(true), ReadOnly(false),
        Description("3931"), DisplayName("3931")]
        public UserInputPort SOSPortNum
        {

            get { return sosPortNum; }
            set { sosPortNum = value; }
        }

        /// <summary>
        /// Saved as SOSTriggerMode in the binary format and as SOSStartTriggerMode in XML.
        /// </summary>
        [GlobalizedCategory("CAT1,3559"),
        TypeConverter(typeof(TriggerModeConverter)),
        Browsable(true), ReadOnly(false),
        Description("3930"), DisplayName("3930")]
        public TriggerMode SOSStartTriggerMode
        {

            get { return sosStartTriggerMode; }
            set { sosStartTriggerMode = value; }
        }

        [GlobalizedCategory("CAT1,3559"),
        TypeConverter(typeof(DoubleDimensionConverter)),
        Browsable(true), ReadOnly(false),
        Description("363"), DisplayName("363")]
        public double PolygonGalvoJumpSpeed
        {

            get { return polygonGalvoJumpSpeed; }
            set
            {
                // Out-of-range jump speeds are clamped to 0.01..1e8, not rejected. The range
                // checks in the other polygon setters drop out-of-range values instead.
                if (value < 0.01)
                {
                    // For example, 0 stores 0.01 and 2e8 stores 1e8. Both bounds themselves pass
                    // through unchanged, because the tests are strict.
                    polygonGalvoJumpSpeed = 0.01;
                    return;
                }
                else if (value > 100000000)
                {
                    polygonGalvoJumpSpeed = 100000000;
                    return;
                }

                polygonGalvoJumpSpeed = value;
            }
        }

        [GlobalizedCategory("CAT1,3559"),
        Browsable(true), ReadOnly(false),
        Description("364"), DisplayName("364")]
        public int PolygonGalvoJumpDelay
        {

            get { return polygonGalvoJumpDelay; }
            set
            {
                // Accepts 0..65500 inclusive. A value of -1 or 70000 leaves the previous delay in
                // place without any error.
                if ((value < 0) || (value > 65500))
                    return;

                polygonGalvoJumpDelay = value;
            }
        }

        /// <summary>
        /// Shown only for the Standard lens type. No setter in this geometry group checks its
        /// value.
        /// </summary>
        [GlobalizedCategory("CAT2,1001"),
        TypeConverter(typeof(DoubleDimensionConverter)),
        Browsable(true), ReadOnly(false),
        Description("3548"), DisplayName("3548")]
        public double XYMirrorSeparation
        {

            get { return xYMirrorSeparation; }
            set { xYMirrorSeparation = value; }
        }

        [GlobalizedCategory("CAT2,1001"),
        TypeConverter(typeof(DoubleDimensionConverter)),
        Browsable(true), ReadOnly(false),
        Description("3549"), DisplayName("3549")]
        public double YMirrorToTargetDistance
        {

            get { return yMirrorToTargetDistance; }
            set { yMirrorToTargetDistance = value; }
        }

        /// <summary>
        /// Its attributes reuse the id of YMirrorToTargetDistance, but ManageBrowsableProps
        /// relabels it at run time with a string id of its own, so the two rows end up with
        /// different labels.
        /// </summary>
        [GlobalizedCategory("CAT2,1001"),
        TypeConverter(typeof(DoubleDimensionConverter)),
        Browsable(true), ReadOnly(false),
        Description("3549"), DisplayName("3549")]
        public double YMirrorToHousingDistance
        {

            get { return yMirrorToHousingDistance; }
            set { yMirrorToHousingDistance = value; }
        }

        [GlobalizedCategory("CAT2,1001"),
        TypeConverter(typeof(DoubleDimensionConverter)),
        Browsable(true), ReadOnly(false),
        Description("3550"), DisplayName("3550")]
        public double ObjectiveToXMirrorDistance
        {

            get { return objectiveToXMirrorDistance; }
            set { objectiveToXMirrorDistance = value; }
        }

        [GlobalizedCategory("CAT2,1001"),
        TypeConverter(typeof(DoubleDimensionConverter)),
        Browsable(true), ReadOnly(false),
        Description("3551"), DisplayName("3551")]
        public double ObjectiveFocalLength
        {

            get { return objectiveFocalLength; }
            set { objectiveFocalLength = value; }
        }

        /// <summary>
        /// A plain setter. When KFactor is set on an OnlyFocusShift lens, this field is
        /// overwritten, and the grid hides it for that lens type.
        /// </summary>
        [GlobalizedCategory("CAT2,1001"),
        Browsable(true), ReadOnly(false),
        Description("4197"), DisplayName("4197")]
        public double ZKFactor
        {

            get { return zKFactor; }
            set { zKFactor = value; }
        }

        /// <summary>
        /// Shown for the Dynamic and ZTrack Z lens types.
        /// </summary>
        [GlobalizedCategory("CAT2,1001"),
        Browsable(true), ReadOnly(false),
        Description("3631"), DisplayName("3631")]
        public double FocusShiftAFactor
        {

            get { return focusShiftAFactor; }
            set { focusShiftAFactor = value; }
        }

        /// <summary>
        /// The only focus-shift factor that is shown solely for the ZTrack Z lens type.
        /// </summary>
        [GlobalizedCategory("CAT2,1001"),
        Browsable(true), ReadOnly(false),
        Description("3560"), DisplayName("3560")]
        public double FocusShiftBFactor
        {

            get { return focusShiftBFactor; }
            set { focusShiftBFactor = value; }
        }

        /// <summary>
        /// Shown for the Dynamic and ZTrack Z lens types, like the A factor.
        /// </summary>
        [GlobalizedCategory("CAT2,1001"),
        Browsable(true), ReadOnly(false),
        Description("3632"), DisplayName("3632")]
        public double FocusShiftCFactor
        {

            get { return focusShiftCFactor; }
            set { focusShiftCFactor = value; }
        }

        /// <summary>
        /// Shown for LensSystem2D and for all three 2D-with-Z lens types.
        /// </summary>
        [GlobalizedCategory("CAT2,1001"),
        Browsable(true), ReadOnly(false),
        Description("4213"), DisplayName("4213")]
        public double XStretchFactor
        {

            get { return xStretchFactor; }
            set { xStretchFactor = value; }
        }

        [GlobalizedCategory("CAT2,1001"),
        Browsable(true), ReadOnly(false),
        Description("4214"), DisplayName("4214")]
        public double YStretchFactor
        {

            get { return yStretchFactor; }
            set { yStretchFactor = value; }
        }

        /// <summary>
        /// This factor and the other three scale factors are shown only for the LensSystem2D lens
        /// type.
        /// </summary>
        [GlobalizedCategory("CAT2,1001"),
        Browsable(true), ReadOnly(false),
        Description("3636"), DisplayName("3636")]
        public double FocusShiftXScalePlus
        {

            get { return focusShiftXScalePlus; }
            set { focusShiftXScalePlus = value; }
        }

        [GlobalizedCategory("CAT2,1001"),
        Browsable(true), ReadOnly(false),
        Description("3638"), DisplayName("3638")]
        public double FocusShiftXScaleMinus
        {

            get { return focusShiftXScaleMinus; }
            set { focusShiftXScaleMinus = value; }
        }

        [GlobalizedCategory("CAT2,1001"),
        Browsable(true), ReadOnly(false),
        Description("3637"), DisplayName("3637")]
        public double FocusShiftYScalePlus
        {

            get { return focusShiftYScalePlus; }
            set { focusShiftYScalePlus = value; }
        }

        [GlobalizedCategory("CAT2,1001"),
        Browsable(true), ReadOnly(false),
        Description("3639"), DisplayName("3639")]
        public double FocusShiftYScaleMinus
        {

            get { return focusShiftYScaleMinus; }
            set { focusShiftYScaleMinus = value; }
        }

        /// <summary>
        /// Shown through the dimension converter for LensSystem2D and the Dynamic Z type. No setter
        /// relates ZMax to ZMin.
        /// </summary>
        [GlobalizedCategory("CAT2,1001"),
        Browsable(true), ReadOnly(false),
        TypeConverter(typeof(DoubleDimensionConverter)),
        Description("3641"), DisplayName("3641")]
        public double ZMax
        {

            get { return zMax; }
            set { zMax = value; }
        }

        [GlobalizedCategory("CAT2,1001"),
        Browsable(true), ReadOnly(false),
        TypeConverter(typeof(DoubleDimensionConverter)),
        Description("3642"), DisplayName("3642")]
        public double ZMin
        {

            get { return zMin; }
            set { zMin = value; }
        }

        /// <summary>
        /// Translator shift limits are shown only for the Standard lens type, and neither setter
        /// checks its value.
        /// </summary>
        [GlobalizedCategory("CAT2,1001"),
        Browsable(true), ReadOnly(false),
        TypeConverter(typeof(DoubleDimensionConverter)),
        Description("3552"), DisplayName("3552")]
        public double TranslatorShiftMin
        {

            get { return translatorShiftMin; }
            set { translatorShiftMin = value; }
        }

        [GlobalizedCategory("CAT2,1001"),
        Browsable(true), ReadOnly(false),
        TypeConverter(typeof(DoubleDimensionConverter)),
        Description("3553"), DisplayName("3553")]
        public double TranslatorShiftMax
        {

            get { return translatorShiftMax; }
            set { translatorShiftMax = value; }
        }

        /// <summary>
        /// Angle limits are shown only for the Standard lens type. Their setters store any value,
        /// including a minimum above the maximum.
        /// </summary>
        [GlobalizedCategory("CAT2,1001"),
        Browsable(true), ReadOnly(false),
        TypeConverter(typeof(DoubleAngleConverter)),
        Description("3554"), DisplayName("3554")]
        public double XMirrorMinAngle
        {

            get { return xMirrorMinAngle; }
            set { xMirrorMinAngle = value; }
        }

        [GlobalizedCategory("CAT2,1001"),
        Browsable(true), ReadOnly(false),
        TypeConverter(typeof(DoubleAngleConverter)),
        Description("3555"), DisplayName("3555")]
        public double XMirrorMaxAngle
        {

            get { return xMirrorMaxAngle; }
            set { xMirrorMaxAngle = value; }
        }

        [GlobalizedCategory("CAT2,1001"),
        Browsable(true), ReadOnly(false),
        TypeConverter(typeof(DoubleAngleConverter)),
        Description("3556"), DisplayName("3556")]
        public double YMirrorMinAngle
        {

            get { return yMirrorMinAngle; }
            set { yMirrorMinAngle = value; }
        }

        [GlobalizedCategory("CAT2,1001"),
        Browsable(true), ReadOnly(false),
        TypeConverter(typeof(DoubleAngleConverter)),
        Description("3557"), DisplayName("3557")]
        public double YMirrorMaxAngle
        {

            get { return yMirrorMaxAngle; }
            set { yMirrorMaxAngle = value; }
        }

        /// <summary>
        /// Changes only which table rows the grid shows. Its own row is hidden for the FocusShift
        /// deflection type.
        /// </summary>
        [GlobalizedCategory("CAT3,3569"),
        TypeConverter(typeof(BooleanYesNoConverter)),
        Browsable(true), ReadOnly(false),
        Description("3571"), DisplayName("3571")]
        public Boolean CalibrateFlag
        {

            get { return calibrateFlag; }
            set { calibrateFlag = value; }
        }

        [GlobalizedCategory("CAT3,3569"),
        TypeConverter(typeof(DoubleDimensionConverter)),
        Browsable(true), ReadOnly(false),
        Description("1209"), DisplayName("1209")]
        public double Table1XOffset
        {

            // Offsets are stored as integers in kFactor units and shown in dimension units: shown
            // = 1000 * raw / kFactor. With kFactor 500, a raw value of 250 shows as 500. Changing
            // kFactor later changes the shown value but leaves the raw value unchanged.
            get { return ((double)(1000 * table1XOffset)) / kFactor; }
            // The setter truncates toward zero. With kFactor 500, entering 3.9 stores (int)(1.95)
            // = 1, which reads back as 2. Values too large for an int do not throw, because the
            // cast is unchecked.
            set { table1XOffset = (int)((value * kFactor) / 1000); }
        }

        [GlobalizedCategory("CAT3,3569"),
        TypeConverter(typeof(DoubleDimensionConverter)),
        Browsable(true), ReadOnly(false),
        Description("1210"), DisplayName("1210")]
        public double Table1YOffset
        {

            // Uses the same scaling as the X offset. For example, with kFactor 250 a raw value of
            // 100 reads as 1000 * 100 / 250 = 400.
            get { return ((double)(1000 * table1YOffset)) / kFactor; }
            // With kFactor 250, entering 401 stores (int)(100.25) = 100, which reads back as 400,
            // so the shown value snaps to steps of 4.
            set { table1YOffset = (int)((value * kFactor) / 1000); }
        }

        [GlobalizedCategory("CAT3,3569"),
        TypeConverter(typeof(DoubleDimensionConverter)),
        Browsable(true), ReadOnly(false),
        Description("1209"), DisplayName("1209")]
        public double Table2XOffset
        {

            // Tables 2 to 4 use the same integer storage and kFactor scaling as table 1, although
            // the grid never shows their rows.
            get { return ((double)(1000 * table2XOffset)) / kFactor; }
            set { table2XOffset = (int)((value * kFactor) / 1000); }
        }

        [GlobalizedCategory("CAT3,3569"),
        TypeConverter(typeof(DoubleDimensionConverter)),
        Browsable(true), ReadOnly(false),
        Description("1210"), DisplayName("1210")]
        public double Table2YOffset
        {

            get { return ((double)(1000 * table2YOffset)) / kFactor; }
            set { table2YOffset = (int)((value * kFactor) / 1000); }
        }

        [GlobalizedCategory("CAT3,3569"),
        TypeConverter(typeof(DoubleDimensionConverter)),
        Browsable(true), ReadOnly(false),
        Description("1209"), DisplayName("1209")]
        public double Table3XOffset
        {

            get { return ((double)(1000 * table3XOffset)) / kFactor; }
            set { table3XOffset = (int)((value * kFactor) / 1000); }
        }

        [GlobalizedCategory("CAT3,3569"),
        TypeConverter(typeof(DoubleDimensionConverter)),
        Browsable(true), ReadOnly(false),
        Description("1210"), DisplayName("1210")]
        public double Table3YOffset
        {

            get { return ((double)(1000 * table3YOffset)) / kFactor; }
            set { table3YOffset = (int)((value * kFactor) / 1000); }
        }

        [GlobalizedCategory("CAT3,3569"),
        TypeConverter(typeof(DoubleDimensionConverter)),
        Browsable(true), ReadOnly(false),
        Description("1209"), DisplayName("1209")]
        public double Table4XOffset
        {

            get { return ((double)(1000 * table4XOffset)) / kFactor; }
            set { table4XOffset = (int)((value * kFactor) / 1000); }
        }

        [GlobalizedCategory("CAT3,3569"),
        TypeConverter(typeof(DoubleDimensionConverter)),
        Browsable(true), ReadOnly(false),
        Description("1210"), DisplayName("1210")]
        public double Table4YOffset
        {

            get { return ((double)(1000 * table4YOffset)) / kFactor; }
            set { table4YOffset = (int)((value * kFactor) / 1000); }
        }

        /// <summary>
        /// Gains are plain doubles, so unlike the offsets they keep the same value when kFactor
        /// changes.
        /// </summary>
        [GlobalizedCategory("CAT3,3569"),
        TypeConverter(typeof(DoubleScaleFactorConverter)),
        Browsable(true), ReadOnly(false),
        Description("2866"), DisplayName("2866")]
        public double Table1XGain
        {

            get { return table1XGain; }
            set { table1XGain = value; }
        }

        [GlobalizedCategory("CAT3,3569"),
        TypeConverter(typeof(DoubleScaleFactorConverter)),
        Browsable(true), ReadOnly(false),
        Description("2867"), DisplayName("2867")]
        public double Table1YGain
        {

            get { return table1YGain; }
            set { table1YGain = value; }
        }

        [GlobalizedCategory("CAT3,3569"),
        TypeConverter(typeof(DoubleScaleFactorConverter)),
        Browsable(true), ReadOnly(false),
        Description("2866"), DisplayName("2866")]
        public double Table2XGain
        {

            get { return table2XGain; }
            set { table2XGain = value; }
        }

        [GlobalizedCategory("CAT3,3569"),
        TypeConverter(typeof(DoubleScaleFactorConverter)),
        Browsable(true), ReadOnly(false),
        Description("2867"), DisplayName("2867")]
        public double Table2YGain
        {

            get { return table2YGain; }
            set { table2YGain = value; }
        }

        [GlobalizedCategory("CAT3,3569"),
        TypeConverter(typeof(DoubleScaleFactorConverter)),
        Browsable(true), ReadOnly(false),
        Description("2866"), DisplayName("2866")]
        public double Table3XGain
        {

            get { return table3XGain; }
            set { table3XGain = value; }
        }

        [GlobalizedCategory("CAT3,3569"),
        TypeConverter(typeof(DoubleScaleFactorConverter)),
        Browsable(true), ReadOnly(false),
        Description("2867"), DisplayName("2867")]
        public double Table3YGain
        {

            get { return table3YGain; }
            set { table3YGain = value; }
        }

        [GlobalizedCategory("CAT3,3569"),
        TypeConverter(typeof(DoubleScaleFactorConverter)),
        Browsable(true), ReadOnly(false),
        Description("2866"), DisplayName("2866")]
        public double Table4XGain
        {

            get { return table4XGain; }
            set { table4XGain = value; }
        }

        [GlobalizedCategory("CAT3,3569"),
        TypeConverter(typeof(DoubleScaleFactorConverter)),
        Browsable(true),
        Description("2867"),
        ReadOnly(false), DisplayName("2867")]
        public double Table4YGain
        {

            get { return table4YGain; }
            set { table4YGain = value; }
        }

        /// <summary>
        /// Free-angle view of table 1's rotation. It shows when calibrating on a lens type other
        /// than Standard outside polygon products; on a Standard lens the 3D view is shown instead.
        /// </summary>
        [GlobalizedCategory("CAT3,3569"),
        TypeConverter(typeof(DoubleAngleConverter)),
        Browsable(true), ReadOnly(false),
        Description("2385"), DisplayName("2385")]
        public double Table12DRotation
        {

            get { return table1Rotation; }
            set { table1Rotation = value; }
        }

        [GlobalizedCategory("CAT3,3569"),
        TypeConverter(typeof(DoubleAngleConverter)),
        Browsable(true), ReadOnly(false),
        Description("2385"), DisplayName("2385")]
        public double Table22DRotation
        {

            get { return table2Rotation; }
            set { table2Rotation = value; }
        }

        [GlobalizedCategory("CAT3,3569"),
        TypeConverter(typeof(DoubleAngleConverter)),
        Browsable(true), ReadOnly(false),
        Description("2385"), DisplayName("2385")]
        public double Table32DRotation
        {

            get { return table3Rotation; }
            set { table3Rotation = value; }
        }

        [GlobalizedCategory("CAT3,3569"),
        TypeConverter(typeof(DoubleAngleConverter)),
        Browsable(true), ReadOnly(false),
        Description("2385"), DisplayName("2385")]
        public double Table42DRotation
        {

            get { return table4Rotation; }
            set { table4Rotation = value; }
        }

        [GlobalizedCategory("CAT3,3569"),
        TypeConverter(typeof(RestrictedRotationConverter)),
        Browsable(true), ReadOnly(false),
        Description("2385"), DisplayName("2385")]
        public RestrictedRotation Table13DRotation
        {

            get
            {

                // The stored rotation is rounded to an int and shown only if it is a member of
                // RestrictedRotation. Any other angle shows as ZERO, but the stored angle stays as
                // it was.
                int numValue = Convert.ToInt32(table1Rotation);
                // Convert.ToInt32 rounds to the nearest integer with ties going to the even
                // number, so 89.6 and 90.5 both become 90 before the membership test.
                if (Enum.IsDefined(typeof(RestrictedRotation), numValue))
                {

                    return (RestrictedRotation)numValue;
                }
                else
                {

                    return RestrictedRotation.RR_Zero;
                }
            }
            // The chosen value is stored in the shared rotation field, which is also the one behind
            // the 2D rotation property.
            set { table1Rotation = (double)value; }
        }

        [GlobalizedCategory("CAT3,3569"),
        TypeConverter(typeof(RestrictedRotationConverter)),
        Browsable(true), ReadOnly(false),
        Description("2385"), DisplayName("2385")]
        public RestrictedRotation Table23DRotation
        {

            get
            {

                // Applies the same rounding and fallback as the table 1 3D view, here to table 2's
                // angle.
                int numValue = Convert.ToInt32(table2Rotation);
                if (Enum.IsDefined(typeof(RestrictedRotation), numValue))
                {

                    return (RestrictedRotation)numValue;
                }
                else
                {

                    return RestrictedRotation.RR_Zero;
                }
            }
            // Stores the enum's numeric value as the angle, which replaces any fractional angle
            // set through the 2D view.
            set { table2Rotation = (double)value; }
        }

        [GlobalizedCategory("CAT3,3569"),
        TypeConverter(typeof(RestrictedRotationConverter)),
        Browsable(true), ReadOnly(false),
        Description("2385"), DisplayName("2385")]
        public RestrictedRotation Table33DRotation
        {

            get
            {

                int numValue = Convert.ToInt32(table3Rotation);
                if (Enum.IsDefined(typeof(RestrictedRotation), numValue))
                {

                    return (RestrictedRotation)numValue;
                }
                else
                {

                    return RestrictedRotation.RR_Zero;
                }
            }
            set { table3Rotation = (double)value; }

        }

        [GlobalizedCategory("CAT3,3569"),
        TypeConverter(typeof(RestrictedRotationConverter)),
        Browsable(true), ReadOnly(false),
        Description("2385"), DisplayName("2385")]
        public RestrictedRotation Table43DRotation
        {

            get
            {

                int numValue = Convert.ToInt32(table4Rotation);
                if (Enum.IsDefined(typeof(RestrictedRotation), numValue))
                {

                    return (RestrictedRotation)numValue;
                }
                else
                {

                    return RestrictedRotation.RR_Zero;
                }
            }
            set { table4Rotation = (double)value; }
        }

// ******************************************************************
// Public Overridden Methods
// ******************************************************************


        public override int NumProperties(int aCount)
        {
            // This count must match the number of headers PropertiesToBytes emits. Add or remove a
            // counter together with its matching write.
            aCount++; // displayName
            // The increments run in a different order from the writes in PropertiesToBytes, so
            // when editing either list, match each counter to its record by name rather than by
            // position.
            aCount++; // currentFilePath
            aCount++; // corrTablePath
            aCount++; // kFactor
            aCount++; // zKFactor
            aCount++; // focusShiftAFactor
            aCount++; // focusShiftBFactor
            aCount++; // focusShiftCFactor
            aCount++; // xStretchFactor
            aCount++; // yStretchFactor
            aCount++; // focusShiftXScalePlus
            aCount++; // focusShiftYScalePlus
            aCount++; // focusShiftXScaleMinus
            aCount++; // focusShiftYScaleMinus
            aCount++; // zMax
            aCount++; // zMin
            aCount++; // aperture
            aCount++; // lensFocusType
            aCount++; // deflectionType
            aCount++; // polygonLensMaxAngle
            aCount++; // polygonLensScanLength
            aCount++; // facetCount
            // The flag itself is always counted. Only the facet records that follow it depend on
            // its value.
            aCount++; // facetCorrectionFlag

            // Facet properties are counted only when the correction flag is set, matching the
            // conditional write at 1648.
            if (facetCorrectionFlag)
                aCount += (polygonFacetCollection.Count * Facet.NumProperties());

            aCount++; // pixelPitchMax
            aCount++; // pixelPitchMin
            aCount++; // scanRateMax
            aCount++; // scanRateMin
            aCount++; // indexPortNum
            aCount++; // indexStartTriggerMode
            aCount++; // sosPortNum
            aCount++; // sosStartTriggerMode
            aCount++; // polygonGalvoJumpSpeed
            aCount++; // polygonGalvoJumpDelay
            aCount++; // xYMirrorSeparation
            aCount++; // yMirrorToTargetDistance
            aCount++; // yMirrorToHousingDistance
            aCount++; // objectiveToXMirrorDistance
            aCount++; // objectiveFocalLength
            aCount++; // focalLength
            aCount++; // isContour
            aCount++; // translatorShiftMin
            aCount++; // translatorShiftMax
            aCount++; // xMirrorMinAngle
            aCount++; // xMirrorMaxAngle
            aCount++; // yMirrorMinAngle
            aCount++; // yMirrorMaxAngle
            aCount++; // calibrateFlag
            aCount++; // table1XOffset
            aCount++; // table1YOffset
            aCount++; // table2XOffset
            aCount++; // table2YOffset
            aCount++; // table3XOffset
            aCount++; // table3YOffset
            aCount++; // table4XOffset
            aCount++; // table4YOffset
            aCount++; // table1XGain
            aCount++; // table1YGain
            aCount++; // table2XGain
            aCount++; // table2YGain
            aCount++; // table3XGain
            aCount++; // table3YGain
            aCount++; // table4XGain
            aCount++; // table4YGain
            aCount++; // table1Rotation
            aCount++; // table2Rotation
            aCount++; // table3Rotation
            aCount++; // table4Rotation

            // Optional record. It must be counted exactly when it is written at 1823.
            if (corrTableBytes != null)
            {
                // A present table adds one to the count however large the byte array is, because
                // the whole array goes out as a single record.
                aCount++; // corrTableBytes
            }

            // The base implementation receives the running total, and its return value is the
            // final count.
            return (base.NumProperties(aCount));
        }

        public override LECResponse PropertyFromBytes(ref byte[] byteArray, ref LECPropertyHeader propRecord)
        {
            // Facet records are recognised by structure name, not by property name.
            // PropertiesToBytes tags them with the structure name Facet and the facet's index as
            // the rank.
            if (propRecord.structName.Equals("Facet"))
            {
                Facet aFacet = null;
                // Facet records are matched by arrayRank. A rank beyond the current count appends
                // a single new facet. If the ranks arrive out of order, a facet can land at a
                // different index than its rank.
                if (polygonFacetCollection.Count < (propRecord.arrayRank + 1))
                {
                    // For example, with an empty collection the first record for rank 0 finds
                    // Count 0 < 1 and appends a facet. Later records for rank 0 find Count 1 and
                    // reuse index 0. A record for rank 1 then appends the second facet.
                    aFacet = new Facet();
                    polygonFacetCollection.Add(aFacet);
                }
                else
                {
                    aFacet = polygonFacetCollection[propRecord.arrayRank];

                }

                // The facet's own reader handles the record, and its response is returned
                // directly, so the OK at the end of this method is not reached for facets.
                return (Facet.PropertyFromBytes(ref aFacet, ref byteArray, ref propRecord));

            }
            else if (propRecord.propertyName.Equals("CorrTablePath"))
            {
                // The path is stored in UTF-16, matching the UnicodeEncoding used in
                // PropertiesToBytes. Only the file name is written, because the getter strips the
                // directory.
                corrTablePath = new System.Text.UnicodeEncoding().GetString(byteArray,
                        propRecord.dataOffset,
                        propRecord.size);
            }
            else if (propRecord.propertyName.Equals("CalibrateFlag"))
            {
                // Flags are read as one byte through BitConverter.ToBoolean, where any nonzero
                // byte means true.
                CalibrateFlag = BitConverter.ToBoolean(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("FocalLength"))
            {
                FocalLength = BitConverter.ToDouble(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("KFactor"))
            {
                // Goes through the setter, so the OnlyFocusShift coupling uses the lens type in
                // effect when this record is handled. PropertiesToBytes writes KFactor before
                // ZMode and ZKFactor, so when records come back in write order, the saved ZKFactor
                // is applied last.
                KFactor = BitConverter.ToDouble(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("ZKFactor"))
            {
                ZKFactor = BitConverter.ToDouble(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("IsContour"))
            {
                IsContour = BitConverter.ToBoolean(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("FocusShiftAFactor"))
            {
                FocusShiftAFactor = BitConverter.ToDouble(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("FocusShiftBFactor"))
            {
                FocusShiftBFactor = BitConverter.ToDouble(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("FocusShiftCFactor"))
            {
                FocusShiftCFactor = BitConverter.ToDouble(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("XStretchFactor"))
            {
                XStretchFactor = BitConverter.ToDouble(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("YStretchFactor"))
            {
                YStretchFactor = BitConverter.ToDouble(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("FocusShiftXScalePlus"))
            {
                FocusShiftXScalePlus = BitConverter.ToDouble(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("FocusShiftYScalePlus"))
            {
                FocusShiftYScalePlus = BitConverter.ToDouble(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("FocusShiftXScaleMinus"))
            {
                FocusShiftXScaleMinus = BitConverter.ToDouble(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("FocusShiftYScaleMinus"))
            {
                FocusShiftYScaleMinus = BitConverter.ToDouble(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("ZMax"))
            {
                ZMax = BitConverter.ToDouble(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("ZMin"))
            {
                ZMin = BitConverter.ToDouble(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("Aperture"))
            {
                // Plain doubles such as this one go through setters that only store the value, so
                // reading them through the property or the field gives the same result.
                Aperture = BitConverter.ToDouble(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("ZMode"))
            {
                // The record name "ZMode" maps to LensFocusType. The name on disk differs from the
                // property name.
                LensFocusType = (LensSystemType)
                    BitConverter.ToInt32(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("DeflectionType"))
            {
                // Cast from an int with no check, so a value outside the enum is kept and then
                // matches none of the galvo or focus-shift visibility rules.
                DeflectionType = (DeflectionSystemType)
                    BitConverter.ToInt32(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("PolygonLensMaxAngle"))
            {
                PolygonLensMaxAngle = BitConverter.ToDouble(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("PolygonLensScanLength"))
            {
                PolygonLensScanLength = BitConverter.ToDouble(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("FacetCount"))
            {
                // FacetCount and FacetCorrectionFlag are written to the fields directly, which
                // bypasses the 8..30 check and the collection rebuild in the setters. This way
                // facets loaded from Facet records are not cleared.
                facetCount = BitConverter.ToInt32(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("FacetCorrectionFlag"))
            {
                facetCorrectionFlag = BitConverter.ToBoolean(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("PixelPitchMax"))
            {
                // Goes through the setter, so a saved value outside the range from 10 to a quarter
                // of the field size is dropped and the previous value is kept. KFactor is written
                // before this record.
                PixelPitchMax = BitConverter.ToDouble(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("PixelPitchMin"))
            {
                PixelPitchMin = BitConverter.ToDouble(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("ScanRateMax"))
            {
                // Saved scan rates pass through the 1..10000 checks again. A record outside that
                // range is ignored, and the method still returns OK.
                ScanRateMax = BitConverter.ToDouble(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("ScanRateMin"))
            {
                ScanRateMin = BitConverter.ToDouble(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("IndexTriggerMode"))
            {
                // The record names "IndexTriggerMode" and "SOSTriggerMode" differ from the
                // property names. The writer at 1680 and 1688 must use the same names.
                IndexStartTriggerMode = (TriggerMode)
                    BitConverter.ToInt32(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("IndexPortNum"))
            {
                // Port numbers are cast from an int without a range check, like the trigger modes.
                IndexPortNum = (UserInputPort)
                    BitConverter.ToInt32(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("SOSTriggerMode"))
            {
                SOSStartTriggerMode = (TriggerMode)
                    BitConverter.ToInt32(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("SOSPortNum"))
            {
                SOSPortNum = (UserInputPort)
                    BitConverter.ToInt32(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("PolygonGalvoJumpSpeed"))
            {
                // The jump speed setter clamps again on load, and the delay setter below drops
                // values outside 0..65500.
                PolygonGalvoJumpSpeed = BitConverter.ToDouble(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("PolygonGalvoJumpDelay"))
            {
                PolygonGalvoJumpDelay = BitConverter.ToInt32(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("XYMirrorSeparation"))
            {
                XYMirrorSeparation = BitConverter.ToDouble(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("YMirrorToTargetDistance"))
            {
                YMirrorToTargetDistance = BitConverter.ToDouble(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("YMirrorToHousingDistance"))
            {
                YMirrorToHousingDistance = BitConverter.ToDouble(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("ObjectiveToXMirrorDistance"))
            {
                ObjectiveToXMirrorDistance = BitConverter.ToDouble(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("ObjectiveFocalLength"))
            {
                ObjectiveFocalLength = BitConverter.ToDouble(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("TranslatorShiftMin"))
            {
                TranslatorShiftMin = BitConverter.ToDouble(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("TranslatorShiftMax"))
            {
                TranslatorShiftMax = BitConverter.ToDouble(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("XMirrorMinAngle"))
            {
                XMirrorMinAngle = BitConverter.ToDouble(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("XMirrorMaxAngle"))
            {
                XMirrorMaxAngle = BitConverter.ToDouble(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("YMirrorMinAngle"))
            {
                YMirrorMinAngle = BitConverter.ToDouble(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("YMirrorMaxAngle"))
            {
                YMirrorMaxAngle = BitConverter.ToDouble(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("Table1XOffset"))
            {
                // The record holds the scaled double, so it is converted back to the raw int with
                // the kFactor loaded so far.
                table1XOffset = (int)Math.Round(BitConverter.ToDouble(byteArray,
                        propRecord.dataOffset) * kFactor / 1000);
            }
            else if (propRecord.propertyName.Equals("Table1YOffset"))
            {
                // Example round trip with kFactor 300: a raw 7 is written as 1000 * 7 / 300 =
                // 23.333..., and 23.333... * 300 / 1000 returns to 7 after rounding. The setter's
                // truncation could instead give 6 if the product fell just below 7.
                table1YOffset = (int)Math.Round(BitConverter.ToDouble(byteArray,
                        propRecord.dataOffset) * kFactor / 1000);
            }
            else if (propRecord.propertyName.Equals("Table2XOffset"))
            {
                // KFactor is written before the offsets, so in write order the divisor used here
                // is the one saved with them. A different kFactor applied afterwards would change
                // the shown values, not these raw integers.
                table2XOffset = (int)Math.Round(BitConverter.ToDouble(byteArray,
                        propRecord.dataOffset) * kFactor / 1000);
            }
            else if (propRecord.propertyName.Equals("Table2YOffset"))
            {
                table2YOffset = (int)Math.Round(BitConverter.ToDouble(byteArray,
                        propRecord.dataOffset) * kFactor / 1000);
            }
            else if (propRecord.propertyName.Equals("Table3XOffset"))
            {
                table3XOffset = (int)Math.Round(BitConverter.ToDouble(byteArray,
                        propRecord.dataOffset) * kFactor / 1000);
            }
            else if (propRecord.propertyName.Equals("Table3YOffset"))
            {
                table3YOffset = (int)Math.Round(BitConverter.ToDouble(byteArray,
                        propRecord.dataOffset) * kFactor / 1000);
            }
            else if (propRecord.propertyName.Equals("Table4XOffset"))
            {
                table4XOffset = (int)Math.Round(BitConverter.ToDouble(byteArray,
                        propRecord.dataOffset) * kFactor / 1000);
            }
            else if (propRecord.propertyName.Equals("Table4YOffset"))
            {
                table4YOffset = (int)Math.Round(BitConverter.ToDouble(byteArray,
                        propRecord.dataOffset) * kFactor / 1000);
            }
            else if (propRecord.propertyName.Equals("Table1XGain"))
            {
                // Gains are stored unscaled through setters that only assign the value.
                Table1XGain = BitConverter.ToDouble(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("Table1YGain"))
            {
                Table1YGain = BitConverter.ToDouble(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("Table2XGain"))
            {
                Table2XGain = BitConverter.ToDouble(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("Table2YGain"))
            {
                Table2YGain = BitConverter.ToDouble(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("Table3XGain"))
            {
                Table3XGain = BitConverter.ToDouble(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("Table3YGain"))
            {
                Table3YGain = BitConverter.ToDouble(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("Table4XGain"))
            {
                Table4XGain = BitConverter.ToDouble(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("Table4YGain"))
            {
                Table4YGain = BitConverter.ToDouble(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("Table1Rotation"))
            {
                // Rotations are set through the fields because the 3D setters would reset them to
                // zero.
                table1Rotation = BitConverter.ToDouble(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("Table2Rotation"))
            {
                table2Rotation = BitConverter.ToDouble(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("Table3Rotation"))
            {
                table3Rotation = BitConverter.ToDouble(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("Table4Rotation"))
            {
                table4Rotation = BitConverter.ToDouble(byteArray,
                        propRecord.dataOffset);
            }
            else if (propRecord.propertyName.Equals("CorrTableBytes"))
            {
                // The record's bytes are copied into a new array of exactly propRecord.size bytes,
                // so the configuration does not keep a reference to the caller's buffer.
                corrTableBytes = new byte[propRecord.size];
                Array.Copy(byteArray, propRecord.dataOffset, corrTableBytes, 0, propRecord.size);
            }
            else
                return (base.PropertyFromBytes(ref byteArray, ref propRecord));

            // Every recognised name returns OK, including records whose value a setter dropped for
            // being out of range.
            return (LECResponse.OK);

        }

        /// <summary>
        /// Each property becomes a named header plus its data. The reader matches on names, so the
        /// order affects only the layout. The exception is facets: on read they rely on arrayRank.
        /// </summary>
        public override int PropertiesToBytes(ref byte[] byteArray, string structName, int arrayRank, ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
        {
            // theBytes is reused for every record. Each call to GetPropertyHeaders takes it by ref
            // along with the three position counters, so each record is placed using the positions
            // the previous call left.
            byte[] theBytes = null;

            // CorrTablePath returns only the file name, so the directory is not persisted.
            theBytes = new System.Text.UnicodeEncoding().GetBytes(this.CorrTablePath);
            objutils.GetPropertyHeaders(ref byteArray, structName, "CorrTablePath", ref theBytes, arrayRank,
            ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes(CalibrateFlag);
            objutils.GetPropertyHeaders(ref byteArray, structName, "CalibrateFlag", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes(FocalLength);
            objutils.GetPropertyHeaders(ref byteArray, structName, "FocalLength", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            // Written through the property, which returns the field as it is, so the value saved
            // here is the same one FieldSize and the offsets are derived from.
            theBytes = BitConverter.GetBytes(KFactor);
            objutils.GetPropertyHeaders(ref byteArray, structName, "KFactor", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes(ZKFactor);
            objutils.GetPropertyHeaders(ref byteArray, structName, "ZKFactor", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes(IsContour);
            objutils.GetPropertyHeaders(ref byteArray, structName, "IsContour", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes(FocusShiftAFactor);
            objutils.GetPropertyHeaders(ref byteArray, structName, "FocusShiftAFactor", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes(FocusShiftBFactor);
            objutils.GetPropertyHeaders(ref byteArray, structName, "FocusShiftBFactor", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes(FocusShiftCFactor);
            objutils.GetPropertyHeaders(ref byteArray, structName, "FocusShiftCFactor", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes(XStretchFactor);
            objutils.GetPropertyHeaders(ref byteArray, structName, "XStretchFactor", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes(YStretchFactor);
            objutils.GetPropertyHeaders(ref byteArray, structName, "YStretchFactor", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes(FocusShiftXScalePlus);
            objutils.GetPropertyHeaders(ref byteArray, structName, "FocusShiftXScalePlus", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes(FocusShiftYScalePlus);
            objutils.GetPropertyHeaders(ref byteArray, structName, "FocusShiftYScalePlus", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes(FocusShiftXScaleMinus);
            objutils.GetPropertyHeaders(ref byteArray, structName, "FocusShiftXScaleMinus", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes(FocusShiftYScaleMinus);
            objutils.GetPropertyHeaders(ref byteArray, structName, "FocusShiftYScaleMinus", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes(ZMax);
            objutils.GetPropertyHeaders(ref byteArray, structName, "ZMax", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes(ZMin);
            objutils.GetPropertyHeaders(ref byteArray, structName, "ZMin", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes(Aperture);
            objutils.GetPropertyHeaders(ref byteArray, structName, "Aperture", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            // Enums are written as their int values, and the reader casts them back without
            // checks.
            theBytes = BitConverter.GetBytes((int)LensFocusType);
            objutils.GetPropertyHeaders(ref byteArray, structName, "ZMode", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes((int)DeflectionType);
            objutils.GetPropertyHeaders(ref byteArray, structName, "DeflectionType", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes(PolygonLensMaxAngle);
            objutils.GetPropertyHeaders(ref byteArray, structName, "PolygonLensMaxAngle", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes(PolygonLensScanLength);
            objutils.GetPropertyHeaders(ref byteArray, structName, "PolygonLensScanLength", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            // Written from the property, which returns the field unchanged, so a count that was
            // loaded without range checks is saved exactly as it was loaded.
            theBytes = BitConverter.GetBytes(FacetCount);
            objutils.GetPropertyHeaders(ref byteArray, structName, "FacetCount", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes(FacetCorrectionFlag);
            objutils.GetPropertyHeaders(ref byteArray, structName, "FacetCorrectionFlag", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            // Facets are nested under the fixed structure name Facet with their index as the rank,
            // whatever structName and arrayRank this call received.
            if (facetCorrectionFlag)
            {
                for (int i = 0; i < polygonFacetCollection.Count; i++)
                {
                    Facet f = polygonFacetCollection[i];
                    // The facet is copied into a local variable because an indexer result cannot
                    // be passed by ref.
                    Facet.PropertiesToBytes(ref f, ref byteArray, "Facet", i, ref jumpTableStart, ref propertiesStart, ref numProperties);
                }


            }

            theBytes = BitConverter.GetBytes(PixelPitchMax);
            objutils.GetPropertyHeaders(ref byteArray, structName, "PixelPitchMax", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes(PixelPitchMin);
            objutils.GetPropertyHeaders(ref byteArray, structName, "PixelPitchMin", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes(ScanRateMax);
            objutils.GetPropertyHeaders(ref byteArray, structName, "ScanRateMax", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes(ScanRateMin);
            objutils.GetPropertyHeaders(ref byteArray, structName, "ScanRateMin", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes((int)IndexPortNum);
            objutils.GetPropertyHeaders(ref byteArray, structName, "IndexPortNum", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes((int)IndexStartTriggerMode);
            objutils.GetPropertyHeaders(ref byteArray, structName, "IndexTriggerMode", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes((int)SOSPortNum);
            objutils.GetPropertyHeaders(ref byteArray, structName, "SOSPortNum", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes((int)SOSStartTriggerMode);
            objutils.GetPropertyHeaders(ref byteArray, structName, "SOSTriggerMode", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes(PolygonGalvoJumpSpeed);
            // These two use rank 0 where every other call passes arrayRank.
            objutils.GetPropertyHeaders(ref byteArray, structName, "PolygonGalvoJumpSpeed", ref theBytes, 0,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes(PolygonGalvoJumpDelay);
            objutils.GetPropertyHeaders(ref byteArray, structName, "PolygonGalvoJumpDelay", ref theBytes, 0,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes(XYMirrorSeparation);
            objutils.GetPropertyHeaders(ref byteArray, structName, "XYMirrorSeparation", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes(YMirrorToTargetDistance);
            objutils.GetPropertyHeaders(ref byteArray, structName, "YMirrorToTargetDistance", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes(YMirrorToHousingDistance);
            objutils.GetPropertyHeaders(ref byteArray, structName, "YMirrorToHousingDistance", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes(ObjectiveToXMirrorDistance);
            objutils.GetPropertyHeaders(ref byteArray, structName, "ObjectiveToXMirrorDistance", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes(ObjectiveFocalLength);
            objutils.GetPropertyHeaders(ref byteArray, structName, "ObjectiveFocalLength", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes(TranslatorShiftMin);
            objutils.GetPropertyHeaders(ref byteArray, structName, "TranslatorShiftMin", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes(TranslatorShiftMax);
            objutils.GetPropertyHeaders(ref byteArray, structName, "TranslatorShiftMax", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes(XMirrorMinAngle);
            objutils.GetPropertyHeaders(ref byteArray, structName, "XMirrorMinAngle", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes(XMirrorMaxAngle);
            objutils.GetPropertyHeaders(ref byteArray, structName, "XMirrorMaxAngle", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes(YMirrorMinAngle);
            objutils.GetPropertyHeaders(ref byteArray, structName, "YMirrorMinAngle", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes(YMirrorMaxAngle);
            objutils.GetPropertyHeaders(ref byteArray, structName, "YMirrorMaxAngle", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            // The property returns the scaled double, and the reader converts it back to the raw
            // int. Keep the writer and the reader in step if either one changes.
            theBytes = BitConverter.GetBytes(Table1XOffset);
            objutils.GetPropertyHeaders(ref byteArray, structName, "Table1XOffset", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes(Table1YOffset);
            objutils.GetPropertyHeaders(ref byteArray, structName, "Table1YOffset", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes(Table2XOffset);
            objutils.GetPropertyHeaders(ref byteArray, structName, "Table2XOffset", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes(Table2YOffset);
            objutils.GetPropertyHeaders(ref byteArray, structName, "Table2YOffset", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes(Table3XOffset);
            objutils.GetPropertyHeaders(ref byteArray, structName, "Table3XOffset", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes(Table3YOffset);
            objutils.GetPropertyHeaders(ref byteArray, structName, "Table3YOffset", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes(Table4XOffset);
            objutils.GetPropertyHeaders(ref byteArray, structName, "Table4XOffset", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes(Table4YOffset);
            objutils.GetPropertyHeaders(ref byteArray, structName, "Table4YOffset", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes(Table1XGain);
            objutils.GetPropertyHeaders(ref byteArray, structName, "Table1XGain", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes(Table1YGain);
            objutils.GetPropertyHeaders(ref byteArray, structName, "Table1YGain", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes(Table2XGain);
            objutils.GetPropertyHeaders(ref byteArray, structName, "Table2XGain", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes(Table2YGain);
            objutils.GetPropertyHeaders(ref byteArray, structName, "Table2YGain", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes(Table3XGain);
            objutils.GetPropertyHeaders(ref byteArray, structName, "Table3XGain", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes(Table3YGain);
            objutils.GetPropertyHeaders(ref byteArray, structName, "Table3YGain", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes(Table4XGain);
            objutils.GetPropertyHeaders(ref byteArray, structName, "Table4XGain", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes(Table4YGain);
            objutils.GetPropertyHeaders(ref byteArray, structName, "Table4YGain", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            // The binary records take the raw rotation fields, so fractional angles survive a save
            // even when only the 3D view is in use.
            theBytes = BitConverter.GetBytes(this.table1Rotation);
            objutils.GetPropertyHeaders(ref byteArray, structName, "Table1Rotation", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes(this.table2Rotation);
            objutils.GetPropertyHeaders(ref byteArray, structName, "Table2Rotation", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes(this.table3Rotation);
            objutils.GetPropertyHeaders(ref byteArray, structName, "Table3Rotation", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            theBytes = BitConverter.GetBytes(this.table4Rotation);
            objutils.GetPropertyHeaders(ref byteArray, structName, "Table4Rotation", ref theBytes, arrayRank,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            if (corrTableBytes != null)
            {
                // The stored array itself is passed, not a copy, just as the property hands it
                // out.
                theBytes = corrTableBytes;
                objutils.GetPropertyHeaders(ref byteArray, structName, "CorrTableBytes", ref theBytes, arrayRank,
                        ref jumpTableStart, ref propertiesStart, ref numProperties);
            }

            // The base class adds its own records after these, and its return value is passed back
            // as this method's result.
            return (base.PropertiesToBytes(ref byteArray, structName, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties));

        }

        /// <summary>
        /// Rebuilds the labels on every call from localized strings plus the current LECLibrary
        /// unit suffixes, then sets visibility on this instance's property list. With no name or no
        /// table path, it hides almost everything and returns without calling the base class.
        /// </summary>
        public override void ManageBrowsableProps()
        {
            // LENS SHORTCUT STRINGS.
            // OTHER
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("FieldSize",
              CalriNo.LocalizedStrings.LocStr.GetLocStr(485) + LecComLibNet.Serialization.LECLibrary.DisplayUnitsString,
              ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("FocalLength",
              CalriNo.LocalizedStrings.LocStr.GetLocStr(1046) + LecComLibNet.Serialization.LECLibrary.DisplayUnitsString,
              ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("KFactor",
              CalriNo.LocalizedStrings.LocStr.GetLocStr(1691) + LecComLibNet.Serialization.LECLibrary.DisplayKFactorString,
              ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("Aperture",
              CalriNo.LocalizedStrings.LocStr.GetLocStr(487) + LecComLibNet.Serialization.LECLibrary.DisplayUnitsString,
              ref instanceProperties);

            // POLYGON
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("PolygonLensMaxAngle",
              CalriNo.LocalizedStrings.LocStr.GetLocStr(4009) + LecComLibNet.Serialization.LECLibrary.DisplayDegreesString,
              ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("PolygonLensScanLength",
              CalriNo.LocalizedStrings.LocStr.GetLocStr(4017) + LecComLibNet.Serialization.LECLibrary.DisplayUnitsString,
              ref instanceProperties);
            // The duty cycle gets the percent suffix, matching its percent converter.
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("PolygonDutyCycle",
              CalriNo.LocalizedStrings.LocStr.GetLocStr(4010) + LecComLibNet.Serialization.LECLibrary.DisplayPercentString,
              ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("PixelPitchMax",
              CalriNo.LocalizedStrings.LocStr.GetLocStr(3927) + LecComLibNet.Serialization.LECLibrary.DisplayUnitsString,
              ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("PixelPitchMin",
              CalriNo.LocalizedStrings.LocStr.GetLocStr(3926) + LecComLibNet.Serialization.LECLibrary.DisplayUnitsString,
              ref instanceProperties);
            // Scan rate labels wrap a second localized string in parentheses instead of adding a
            // unit suffix.
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("ScanRateMax",
              CalriNo.LocalizedStrings.LocStr.GetLocStr(3929) + " ( " + CalriNo.LocalizedStrings.LocStr.GetLocStr(4015) + " ) ",
              ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyDisplayName("ScanRateMin",
              CalriNo.LocalizedStrings.LocStr.GetLocStr(3928) + " ( " + CalriNo.LocalizedStrings.LocStr.GetLocStr(4015) + " ) ",
              ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("PolygonFacetCollection",
              CalriNo.LocalizedStrings.LocStr.GetLocStr(4259) + LecComLibNet.Serialization.LECLibrary.DisplayUnitsString,
              ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("PolygonGalvoJumpSpeed",
              CalriNo.LocalizedStrings.LocStr.GetLocStr(363) + LecComLibNet.Serialization.LECLibrary.DisplaySpeedString,
              ref instanceProperties);
            // The jump delay is labelled in microseconds through its own suffix, while the jump
            // speed uses the speed suffix.
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("PolygonGalvoJumpDelay",
              CalriNo.LocalizedStrings.LocStr.GetLocStr(364) + LecComLibNet.Serialization.LECLibrary.DisplayMicrosecondsString,
              ref instanceProperties);

            // DUAL AXIS FOCUS LENS
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("YMirrorToTargetDistance",
              CalriNo.LocalizedStrings.LocStr.GetLocStr(3549) + LecComLibNet.Serialization.LECLibrary.DisplayUnitsString,
              ref instanceProperties);
            // Uses string 4360 rather than the 3549 in its attributes, so the two Y-mirror
            // distances get different labels at run time.
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("YMirrorToHousingDistance",
              CalriNo.LocalizedStrings.LocStr.GetLocStr(4360) + LecComLibNet.Serialization.LECLibrary.DisplayUnitsString,
              ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("ObjectiveToXMirrorDistance",
              CalriNo.LocalizedStrings.LocStr.GetLocStr(3550) + LecComLibNet.Serialization.LECLibrary.DisplayUnitsString,
              ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("ObjectiveFocalLength",
              CalriNo.LocalizedStrings.LocStr.GetLocStr(3551) + LecComLibNet.Serialization.LECLibrary.DisplayUnitsString,
              ref instanceProperties);

            // Z KFACTOR
            if ((LensFocusType == LensSystemType.LensSystem2DWithZ_Dynamic) ||
                (LensFocusType == LensSystemType.LensSystem2DWithZ_ZTrack))
            {
                // The ZKFactor label changes with the lens type, and both labels use the KFactor
                // unit suffix.
                GlobalizedPropertyDescriptor.SetPropertyDisplayName("ZKFactor",
                  CalriNo.LocalizedStrings.LocStr.GetLocStr(4197) + LecComLibNet.Serialization.LECLibrary.DisplayKFactorString,
                  ref instanceProperties);

            }
            else
            {
                GlobalizedPropertyDescriptor.SetPropertyDisplayName("ZKFactor",
                  CalriNo.LocalizedStrings.LocStr.GetLocStr(3560) + LecComLibNet.Serialization.LECLibrary.DisplayKFactorString,
                  ref instanceProperties);

            }

            // Stretch factors use a dedicated stretch suffix instead of the units suffix.
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("XStretchFactor",
              CalriNo.LocalizedStrings.LocStr.GetLocStr(4213) +
              LecComLibNet.Serialization.LECLibrary.DisplayStretchString,
              ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("YStretchFactor",
              CalriNo.LocalizedStrings.LocStr.GetLocStr(4214) +
              LecComLibNet.Serialization.LECLibrary.DisplayStretchString,
              ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyDisplayName("ZMax",
              CalriNo.LocalizedStrings.LocStr.GetLocStr(3641) + LecComLibNet.Serialization.LECLibrary.DisplayUnitsString,
              ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("ZMin",
              CalriNo.LocalizedStrings.LocStr.GetLocStr(3642) + LecComLibNet.Serialization.LECLibrary.DisplayUnitsString,
              ref instanceProperties);

            // FOCUSSHIFT
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("TranslatorShiftMin",
              CalriNo.LocalizedStrings.LocStr.GetLocStr(3552) + LecComLibNet.Serialization.LECLibrary.DisplayUnitsString,
              ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("TranslatorShiftMax",
              CalriNo.LocalizedStrings.LocStr.GetLocStr(3553) + LecComLibNet.Serialization.LECLibrary.DisplayUnitsString,
              ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("XMirrorMinAngle",
              CalriNo.LocalizedStrings.LocStr.GetLocStr(3554) + LecComLibNet.Serialization.LECLibrary.DisplayDegreesString,
              ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("XMirrorMaxAngle",
              CalriNo.LocalizedStrings.LocStr.GetLocStr(3555) + LecComLibNet.Serialization.LECLibrary.DisplayDegreesString,
              ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("YMirrorMinAngle",
              CalriNo.LocalizedStrings.LocStr.GetLocStr(3556) + LecComLibNet.Serialization.LECLibrary.DisplayDegreesString,
              ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("YMirrorMaxAngle",
              CalriNo.LocalizedStrings.LocStr.GetLocStr(3557) + LecComLibNet.Serialization.LECLibrary.DisplayDegreesString,
              ref instanceProperties);


            // CORRECTION TABLE
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("Table1XOffset",
              CalriNo.LocalizedStrings.LocStr.GetLocStr(1209) + LecComLibNet.Serialization.LECLibrary.DisplayUnitsString,
              ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("Table1YOffset",
              CalriNo.LocalizedStrings.LocStr.GetLocStr(1210) + LecComLibNet.Serialization.LECLibrary.DisplayUnitsString,
              ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("Table2XOffset",
              CalriNo.LocalizedStrings.LocStr.GetLocStr(1209) + LecComLibNet.Serialization.LECLibrary.DisplayUnitsString,
              ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("Table2YOffset",
              CalriNo.LocalizedStrings.LocStr.GetLocStr(1210) + LecComLibNet.Serialization.LECLibrary.DisplayUnitsString,
              ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("Table3XOffset",
              CalriNo.LocalizedStrings.LocStr.GetLocStr(1209) + LecComLibNet.Serialization.LECLibrary.DisplayUnitsString,
              ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("Table3YOffset",
              CalriNo.LocalizedStrings.LocStr.GetLocStr(1210) + LecComLibNet.Serialization.LECLibrary.DisplayUnitsString,
              ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("Table4XOffset",
              CalriNo.LocalizedStrings.LocStr.GetLocStr(1209) + LecComLibNet.Serialization.LECLibrary.DisplayUnitsString,
              ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("Table4YOffset",
              CalriNo.LocalizedStrings.LocStr.GetLocStr(1210) + LecComLibNet.Serialization.LECLibrary.DisplayUnitsString,
              ref instanceProperties);
            // All eight rotation rows, 2D and 3D alike, share string 2385 with the degrees suffix.
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("Table12DRotation",
              CalriNo.LocalizedStrings.LocStr.GetLocStr(2385) + LecComLibNet.Serialization.LECLibrary.DisplayDegreesString,
              ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("Table22DRotation",
              CalriNo.LocalizedStrings.LocStr.GetLocStr(2385) + LecComLibNet.Serialization.LECLibrary.DisplayDegreesString,
              ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("Table32DRotation",
              CalriNo.LocalizedStrings.LocStr.GetLocStr(2385) + LecComLibNet.Serialization.LECLibrary.DisplayDegreesString,
              ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("Table42DRotation",
              CalriNo.LocalizedStrings.LocStr.GetLocStr(2385) + LecComLibNet.Serialization.LECLibrary.DisplayDegreesString,
              ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("Table13DRotation",
              CalriNo.LocalizedStrings.LocStr.GetLocStr(2385) + LecComLibNet.Serialization.LECLibrary.DisplayDegreesString,
              ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("Table23DRotation",
              CalriNo.LocalizedStrings.LocStr.GetLocStr(2385) + LecComLibNet.Serialization.LECLibrary.DisplayDegreesString,
              ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("Table33DRotation",
              CalriNo.LocalizedStrings.LocStr.GetLocStr(2385) + LecComLibNet.Serialization.LECLibrary.DisplayDegreesString,
              ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("Table43DRotation",
              CalriNo.LocalizedStrings.LocStr.GetLocStr(2385) + LecComLibNet.Serialization.LECLibrary.DisplayDegreesString,
              ref instanceProperties);

            // Until the lens has a name and a correction table, only the name and table path are
            // shown, and everything else is hidden.
            if (displayName.Equals(string.Empty) || corrTablePath.Equals(string.Empty))
            {
                // In this branch the name and table path stay visible, and the full file path
                // stays hidden, just as in the configured branch below.
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DisplayName", true,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CurrentFilePath", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CorrTablePath", true,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FieldSize", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FocalLength", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("KFactor", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Aperture", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LensFocusType", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DeflectionType", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PolygonLensMaxAngle", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PolygonLensScanLength", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FacetCount", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FacetCorrectionFlag", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PolygonFacetCollection", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PolygonDutyCycle", false,
                        ref instanceProperties);
                // "PixelPitch" is not a property of this class. The call names it as it stands.
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PixelPitch", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PixelPitchMax", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PixelPitchMin", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ScanRateMax", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ScanRateMin", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("IndexStartTriggerMode", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("IndexPortNum", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SOSPortNum", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SOSStartTriggerMode", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PolygonGalvoJumpSpeed", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PolygonGalvoJumpDelay", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XYMirrorSeparation", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YMirrorToTargetDistance", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YMirrorToHousingDistance", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ObjectiveToXMirrorDistance", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ObjectiveFocalLength", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ZKFactor", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FocusShiftAFactor", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FocusShiftBFactor", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FocusShiftCFactor", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XStretchFactor", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YStretchFactor", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FocusShiftXScalePlus", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FocusShiftYScalePlus", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FocusShiftXScaleMinus", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FocusShiftYScaleMinus", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ZMax", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ZMin", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("TranslatorShiftMin", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("TranslatorShiftMax", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XMirrorMinAngle", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XMirrorMaxAngle", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YMirrorMinAngle", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YMirrorMaxAngle", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CalibrateFlag", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table1XOffset", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table1YOffset", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table2XOffset", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table2YOffset", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table3XOffset", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table3YOffset", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table4XOffset", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table4YOffset", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table1XGain", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table1YGain", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table2XGain", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table2YGain", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table3XGain", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table3YGain", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table4XGain", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table4YGain", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table12DRotation", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table22DRotation", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table32DRotation", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table42DRotation", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table13DRotation", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table23DRotation", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table33DRotation", false,
                        ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table43DRotation", false,
                        ref instanceProperties);

                // Returning here skips base.ManageBrowsableProps, so the base-class visibility
                // rules do not run until both a name and a table path are set.
                return;
            }

            // isStandard chooses between the 2D and 3D rotation views further down, and it also
            // gates the geometry and angle rows.
            bool isStandard = (LensFocusType == LensSystemType.Standard);
            // Polygon visibility depends on the global product code, not on this lens's
            // DeflectionType.
            bool isPolygon = (LECLibrary.ProductCode == WinLaseProductCode.Polygon);
            // Standard1D counts as a galvo system. It hides KFactor and the table 1 Y offset and Y
            // gain.
            bool isGalvo = (DeflectionType == DeflectionSystemType.Standard1D);
            // The FocusShift deflection type shows the facet correction rows and hides the
            // CalibrateFlag row.
            bool isFocusShift = (DeflectionType == DeflectionSystemType.FocusShift);

            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DisplayName", true,
                    ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CurrentFilePath", false,
                    ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CorrTablePath", true,
                    ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FieldSize", true,
                    ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FocalLength",
                (LensFocusType == LensSystemType.Standard) && (!isPolygon),
                    ref instanceProperties);
            // KFactor is hidden for Standard1D, while FieldSize, which edits the same field, stays
            // visible above.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("KFactor", !isGalvo,
                    ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Aperture", !isPolygon,
                    ref instanceProperties);
            // LensFocusType and Aperture hide on polygon products, while the polygon rows below
            // show only there.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LensFocusType", !isPolygon,
                    ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DeflectionType", true,
                    ref instanceProperties);

            // Polygon rows depend only on the product code, so a polygon product shows them
            // whatever DeflectionType is set.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PolygonLensMaxAngle", isPolygon,
                    ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PolygonLensScanLength", isPolygon,
                    ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FacetCount", isPolygon,
                    ref instanceProperties);
            // The correction flag row depends on the deflection type, not on the polygon product
            // code.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FacetCorrectionFlag", isFocusShift,
                    ref instanceProperties);
            // The facet list appears only when its flag row is visible and the flag is set.
            // Reading FacetCorrectionFlag here has no side effect, because only its setter fills
            // the list.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PolygonFacetCollection",
                    (isFocusShift) && (FacetCorrectionFlag),
                    ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PolygonDutyCycle", isPolygon,
                    ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PixelPitchMax", isPolygon,
                    ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PixelPitchMin", isPolygon,
                    ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ScanRateMax", isPolygon,
                    ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ScanRateMin", isPolygon,
                    ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("IndexStartTriggerMode", isPolygon,
                    ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("IndexPortNum", isPolygon,
                    ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SOSPortNum", isPolygon,
                    ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SOSStartTriggerMode", isPolygon,
                    ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PolygonGalvoJumpSpeed", isPolygon,
                    ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PolygonGalvoJumpDelay", isPolygon,
                    ref instanceProperties);

            // Only the row is hidden. The flag's current value still drives the table rows further
            // down.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CalibrateFlag", !isFocusShift,
                    ref instanceProperties);

            // The dual-axis geometry rows all share the Standard lens-type test.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XYMirrorSeparation",
                    (LensFocusType == LensSystemType.Standard),
                    ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YMirrorToTargetDistance",
                    (LensFocusType == LensSystemType.Standard),
                    ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YMirrorToHousingDistance",
                    (LensFocusType == LensSystemType.Standard),
                    ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ObjectiveToXMirrorDistance",
                    (LensFocusType == LensSystemType.Standard),
                    ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ObjectiveFocalLength",
                    (LensFocusType == LensSystemType.Standard),
                    ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("TranslatorShiftMin",
                    (LensFocusType == LensSystemType.Standard),
                    ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("TranslatorShiftMax",
                    (LensFocusType == LensSystemType.Standard),
                    ref instanceProperties);
            // ZKFactor is hidden for Standard and for OnlyFocusShift, the type whose KFactor
            // setter copies into it.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ZKFactor",
                    (LensFocusType == LensSystemType.LensSystem2D) ||
                    (LensFocusType == LensSystemType.LensSystem2DWithZ_Dynamic) ||
                    (LensFocusType == LensSystemType.LensSystem2DWithZ_ZTrack),
                    ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FocusShiftAFactor",
                    (LensFocusType == LensSystemType.LensSystem2DWithZ_Dynamic) ||
                    (LensFocusType == LensSystemType.LensSystem2DWithZ_ZTrack),
                    ref instanceProperties);
            // The B factor is the only focus-shift factor limited to the ZTrack type.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FocusShiftBFactor",
                    (LensFocusType == LensSystemType.LensSystem2DWithZ_ZTrack),
                    ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FocusShiftCFactor",
                    (LensFocusType == LensSystemType.LensSystem2DWithZ_Dynamic) ||
                    (LensFocusType == LensSystemType.LensSystem2DWithZ_ZTrack),
                    ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XStretchFactor",
                    (LensFocusType == LensSystemType.LensSystem2D) ||
                    (LensFocusType == LensSystemType.LensSystem2DWithZ_Dynamic) ||
                    (LensFocusType == LensSystemType.LensSystem2DWithZ_ZTrack) ||
                    (LensFocusType == LensSystemType.LensSystem2DWithZ_OnlyFocusShift),
                    ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YStretchFactor",
                    (LensFocusType == LensSystemType.LensSystem2D) ||
                    (LensFocusType == LensSystemType.LensSystem2DWithZ_Dynamic) ||
                    (LensFocusType == LensSystemType.LensSystem2DWithZ_ZTrack) ||
                    (LensFocusType == LensSystemType.LensSystem2DWithZ_OnlyFocusShift),
                    ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FocusShiftXScalePlus",
                    (LensFocusType == LensSystemType.LensSystem2D),
                    ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FocusShiftYScalePlus",
                    (LensFocusType == LensSystemType.LensSystem2D),
                    ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FocusShiftXScaleMinus",
                    (LensFocusType == LensSystemType.LensSystem2D),
                    ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FocusShiftYScaleMinus",
                    (LensFocusType == LensSystemType.LensSystem2D),
                    ref instanceProperties);

            // Z limits show for LensSystem2D and the Dynamic Z type, but not for ZTrack.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ZMax",
                    (LensFocusType == LensSystemType.LensSystem2D) ||
                    (LensFocusType == LensSystemType.LensSystem2DWithZ_Dynamic),
                    ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ZMin",
                    (LensFocusType == LensSystemType.LensSystem2D) ||
                    (LensFocusType == LensSystemType.LensSystem2DWithZ_Dynamic),
                    ref instanceProperties);

			// The mirror angle limits also require the Standard lens type.
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XMirrorMinAngle",
					(LensFocusType == LensSystemType.Standard),
					ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XMirrorMaxAngle",
					(LensFocusType == LensSystemType.Standard),
					ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YMirrorMinAngle",
					(LensFocusType == LensSystemType.Standard),
					ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YMirrorMaxAngle",
					(LensFocusType == LensSystemType.Standard),
					ref instanceProperties);

			// Only table 1 offsets, gains and rotations are ever shown. Tables 2 to 4 are kept and
			// serialized but always hidden.
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table1XOffset",
					(this.CalibrateFlag) && (!isPolygon),
					ref instanceProperties);
			// X rows hide on polygon products and Y rows hide on galvo deflection. For example,
			// calibrating on a polygon product shows the table 1 Y offset and Y gain but neither X
			// row.
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table1YOffset",
					(this.CalibrateFlag) && (!isGalvo),
					ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table2XOffset",
					false,
					ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table2YOffset",
					false,
					ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table3XOffset",
					false,
					ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table3YOffset",
					false,
					ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table4XOffset",
					false,
					ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table4YOffset",
					false,
					ref instanceProperties);

			// Gains follow the same X and Y rules as the offsets above.
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table1XGain",
					(this.CalibrateFlag) && (!isPolygon),
					ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table1YGain",
					(this.CalibrateFlag) && (!isGalvo),
					ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table2XGain",
					false,
					ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table2YGain",
					false,
					ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table3XGain",
					false,
					ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table3YGain",
					false,
					ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table4XGain",
					false,
					ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table4YGain",
					false,
					ref instanceProperties);

			// The 2D and 3D rotation views share one field. Only one of them is shown at a time,
			// selected by isStandard.
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table12DRotation",
					(this.CalibrateFlag) && (!isStandard) && (!isPolygon),
					ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table22DRotation",
					false,
					ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table32DRotation",
					false,
					ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table42DRotation",
					false,
					ref instanceProperties);

			// On a Standard lens the 3D view is shown instead, and unlike the 2D view it is not
			// hidden on polygon products.
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table13DRotation",
					(this.CalibrateFlag) && (isStandard),
					ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table23DRotation",
					false,
					ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table33DRotation",
					false,
					ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table43DRotation",
					false,
					ref instanceProperties);
            // The base is called last, so base-class visibility rules override any settings made
            // here for shared properties.
            base.ManageBrowsableProps();
        }

        /// <summary>
        /// Writes a flat XML file with one Data element that holds every setting as a child
        /// element, laying out the lines by hand with whitespace calls. Returns ERR_FILEWRITE if
        /// any write throws and OK otherwise.
        /// </summary>
        public override LECResponse ToXML(string fileName)
        {
            // XML
            StreamWriter outFile = File.CreateText(fileName);
            XmlTextWriter xmlOut = new XmlTextWriter(outFile);
            string tabs;

            try
            {
                // Each child element starts on a new line indented by tabs plus one more tab.
                tabs = XmlHelper.Indent(0);

                // Write header
                xmlOut.WriteStartDocument();
                xmlOut.WriteWhitespace("\r\n");
                // The root element records the configuration type and revision as attributes.
                xmlOut.WriteStartElement("Data");
                xmlOut.WriteAttributeString("type", this.ConfigType);
                xmlOut.WriteAttributeString("rev", this.Version);
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                // Write parameters to file
                xmlOut.WriteElementString("ProductCode", ((int)ProductCode).ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                // bool.ToString writes True or False.
                xmlOut.WriteElementString("HideFromUI", HideFromUI.ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("Locked", Locked.ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                // The lens name is written under the element name LensName rather than under the
                // property name.
                xmlOut.WriteElementString("LensName", this.DisplayName);
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                // Only the file name is written, through the CurrentFilePath getter.
                xmlOut.WriteElementString("CurrentFilePath", this.CurrentFilePath);
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("CorrTablePath", this.CorrTablePath);
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                // Integer and full-precision ("F"-prefixed) copies of the same value are both
                // written. The integer form truncates: a kFactor of 500.7 is written as 500.
                xmlOut.WriteElementString("KFactor", ((int)KFactor).ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                // usCulture keeps '.' as the decimal separator regardless of the machine locale,
                // matching the reader at 2691.
                xmlOut.WriteElementString("FKFactor", KFactor.ToString(usCulture));
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                // ZKFactor follows the same pattern of an integer element plus an F-prefixed
                // full-precision element.
                xmlOut.WriteElementString("ZKFactor", ((int)ZKFactor).ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("FZKFactor", ZKFactor.ToString(usCulture));
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("FocusShiftAFactor", FocusShiftAFactor.ToString(usCulture));
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("FocusShiftBFactor", FocusShiftBFactor.ToString(usCulture));
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("FocusShiftCFactor", FocusShiftCFactor.ToString(usCulture));
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("XStretchFactor", XStretchFactor.ToString(usCulture));
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("YStretchFactor", YStretchFactor.ToString(usCulture));
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("FocusShiftXScalePlus", FocusShiftXScalePlus.ToString(usCulture));
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("FocusShiftYScalePlus", FocusShiftYScalePlus.ToString(usCulture));
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("FocusShiftXScaleMinus", FocusShiftXScaleMinus.ToString(usCulture));
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("FocusShiftYScaleMinus", FocusShiftYScaleMinus.ToString(usCulture));
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("ZMax", ZMax.ToString(usCulture));
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("ZMin", ZMin.ToString(usCulture));
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                // The calibrate flag is written under the short name CalFlag.
                xmlOut.WriteElementString("CalFlag", CalibrateFlag.ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                // Focal length and aperture are also written as integer and full-precision pairs.
                // For example, 163.5 is written as 163 and as 163.5.
                xmlOut.WriteElementString("FocalLen", ((int)FocalLength).ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("FFocalLen", FocalLength.ToString(usCulture));
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("Aperture", ((int)Aperture).ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("FAperture", Aperture.ToString(usCulture));
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                // The lens type is written as its int value under ZMode, the same name the binary
                // format uses.
                xmlOut.WriteElementString("ZMode", ((int)LensFocusType).ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("DeflectionType", ((int)DeflectionType).ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("PolygonLensMaxAngle", PolygonLensMaxAngle.ToString(usCulture));
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("PolygonLensScanLength", PolygonLensScanLength.ToString(usCulture));
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                // FacetCount is written as stored, whether or not it matches the number of
                // FacetOffset elements that follow.
                xmlOut.WriteElementString("FacetCount", FacetCount.ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("FacetCorrectionFlag", FacetCorrectionFlag.ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");


                // Facet offsets are written without an index, in collection order. They are
                // written even when the correction flag is false.
                foreach (Facet f in PolygonFacetCollection)
                {

                    // Only YOffset is written for each facet.
                    xmlOut.WriteElementString("FacetOffset", f.YOffset.ToString(usCulture));
                    xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                }

                xmlOut.WriteElementString("PixelPitchMax", PixelPitchMax.ToString(usCulture));
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("PixelPitchMin", PixelPitchMin.ToString(usCulture));
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("ScanRateMax", ScanRateMax.ToString(usCulture));
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("ScanRateMin", ScanRateMin.ToString(usCulture));
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                // Port and trigger enums are written as ints. Here the trigger elements keep their
                // full property names.
                xmlOut.WriteElementString("IndexPortNum", ((int)IndexPortNum).ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("IndexStartTriggerMode", ((int)IndexStartTriggerMode).ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("SOSPortNum", ((int)SOSPortNum).ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("SOSStartTriggerMode", ((int)SOSStartTriggerMode).ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("PolygonGalvoJumpSpeed", PolygonGalvoJumpSpeed.ToString(usCulture));
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("PolygonGalvoJumpDelay", PolygonGalvoJumpDelay.ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("XYMirrorSeparation", XYMirrorSeparation.ToString(usCulture));
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("YMirrorToTargetDistance", YMirrorToTargetDistance.ToString(usCulture));
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("YMirrorToHousingDistance", YMirrorToHousingDistance.ToString(usCulture));
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("ObjectiveToXMirrorDistance", ObjectiveToXMirrorDistance.ToString(usCulture));
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("ObjectiveFocalLength", ObjectiveFocalLength.ToString(usCulture));
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("TranslatorShiftMin", TranslatorShiftMin.ToString(usCulture));
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("TranslatorShiftMax", TranslatorShiftMax.ToString(usCulture));
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("XMirrorMinAngle", XMirrorMinAngle.ToString(usCulture));
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("XMirrorMaxAngle", XMirrorMaxAngle.ToString(usCulture));
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("YMirrorMinAngle", YMirrorMinAngle.ToString(usCulture));
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("YMirrorMaxAngle", YMirrorMaxAngle.ToString(usCulture));
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                // Offsets are written as the scaled values from the properties, not as raw
                // integers. For example, a raw 3 with kFactor 400 is written as 7.5.
                xmlOut.WriteElementString("Tbl1XOff", Table1XOffset.ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("Tbl1YOff", Table1YOffset.ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("Tbl2XOff", Table2XOffset.ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("Tbl2YOff", Table2YOffset.ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("Tbl3XOff", Table3XOffset.ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("Tbl3YOff", Table3YOffset.ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("Tbl4XOff", Table4XOffset.ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("Tbl4YOff", Table4YOffset.ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                // Gains use the shortened Tbl element names as well.
                xmlOut.WriteElementString("Tbl1XGain", Table1XGain.ToString(usCulture));
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("Tbl1YGain", Table1YGain.ToString(usCulture));
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("Tbl2XGain", Table2XGain.ToString(usCulture));
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("Tbl2YGain", Table2YGain.ToString(usCulture));
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("Tbl3XGain", Table3XGain.ToString(usCulture));
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("Tbl3YGain", Table3YGain.ToString(usCulture));
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("Tbl4XGain", Table4XGain.ToString(usCulture));
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("Tbl4YGain", Table4YGain.ToString(usCulture));
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                // The raw fields are written, because the 3D properties would round the angles.
                xmlOut.WriteElementString("Tbl1Rotation", table1Rotation.ToString(usCulture));
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("Tbl2Rotation", table2Rotation.ToString(usCulture));
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("Tbl3Rotation", table3Rotation.ToString(usCulture));
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");

                xmlOut.WriteElementString("Tbl4Rotation", table4Rotation.ToString(usCulture));
                // The last whitespace has no extra tab, so the closing Data tag lines up with the
                // opening one.
                xmlOut.WriteWhitespace("\r\n" + tabs);


                // Done.
                xmlOut.WriteEndElement();
                xmlOut.WriteEndDocument();

                // Cleanup
                xmlOut.Close();
                outFile.Close();

                // Fall through
            }
            catch
            {
                // These checks always pass because both writers were created before the try. If
                // creating a writer throws, the method throws instead of returning ERR_FILEWRITE.
                if (xmlOut != null)
                {
                    xmlOut.Close();
                }
                if (outFile != null)
                {
                    outFile.Close();
                }
                // Any failure while writing returns ERR_FILEWRITE and leaves the partly written
                // file on disk.
                return LECResponse.ERR_FILEWRITE;

            }

            return LECResponse.OK;
        }

        /// <summary>
        /// Reads a plain key=value lens text file line by line and applies only the keys listed
        /// below, mostly through their setters. Parsing stops at the first value that fails to
        /// convert, and the keys before it stay applied.
        /// </summary>
        public override LECResponse FromINIFile(string fileName)
        {

            // Only ".txt" lens files are parsed. Any other extension returns ERR_FILEWRITE before
            // the path is recorded.
            if (System.IO.Path.GetExtension(fileName.ToLower()) != ".txt")
            {
                return LECResponse.ERR_FILEWRITE;
            }

            // The path is recorded before parsing, so it stays set even when the read below fails.
            this.CurrentFilePath = fileName;

            // Let's parse the lens file.
            System.IO.StreamReader inFile = null;

            try
            {
                // StreamReader uses its default encoding detection for the text file.
                inFile = new System.IO.StreamReader(fileName);

                // The key is everything before the first '='. Lines without '=' and unknown keys
                // are skipped.
                string line = inFile.ReadLine();
                // ReadLine returns null at the end of the file, which ends the loop. Blank lines
                // come back as empty strings and fail the '=' test.
                while (line != null)
                {
                    int eqloc = line.IndexOf('=');
                    if (eqloc >= 0)
                    {
                        // Neither key nor value is trimmed. For example, 'name = Lens' gives the
                        // key 'name ', which matches nothing, while 'Name=Lens' sets the name.
                        string sTemp = line.Substring(0, eqloc);
                        // Only the first '=' splits the line, so the value may itself contain '='
                        // characters.
                        string parm = line.Substring(eqloc + 1);

                        // Keys are matched without regard to case, except "3D", which must match
                        // exactly.
                        if (sTemp.ToLower().CompareTo("name") == 0)
                        {
                            // The rest of the line becomes the name exactly as written, spaces
                            // included.
                            DisplayName = parm;
                        }
                        else if (sTemp.ToLower().CompareTo("aperture") == 0)
                        {
                            // Numbers are parsed with usCulture. Text that is not a number throws,
                            // and the catch then returns ERR_FILEWRITE after the earlier keys have
                            // taken effect.
                            this.Aperture = System.Convert.ToDouble(parm, usCulture);
                        }
                        else if (sTemp.ToLower().CompareTo("focallength") == 0)
                        {
                            this.FocalLength = System.Convert.ToDouble(parm, usCulture);
                        }
                        else if (sTemp.ToLower().CompareTo("ytotarget") == 0)
                        {
                            this.YToTarget = System.Convert.ToDouble(parm, usCulture);
                        }
                        else if (sTemp.ToLower().CompareTo("calfactor") == 0)
                        {
                            // "calfactor" maps to KFactor and "zcalfactor" to ZKFactor.
                            this.KFactor = System.Convert.ToDouble(parm, usCulture);
                        }
                        else if (sTemp.ToLower().CompareTo("zcalfactor") == 0)
                        {
                            // Because 'calfactor' goes through the KFactor setter, on an
                            // OnlyFocusShift lens it also copies into ZKFactor. A 'zcalfactor'
                            // line later in the file replaces that copy, while one earlier in the
                            // file is overwritten by it.
                            this.ZKFactor = System.Convert.ToDouble(parm, usCulture);
                        }
                        else if (sTemp.ToLower().CompareTo("focusshiftafactor") == 0)
                        {
                            this.FocusShiftAFactor = System.Convert.ToDouble(parm, usCulture);
                        }
                        else if (sTemp.ToLower().CompareTo("focusshiftbfactor") == 0)
                        {
                            this.FocusShiftBFactor = System.Convert.ToDouble(parm, usCulture);
                        }
                        else if (sTemp.ToLower().CompareTo("focusshiftcfactor") == 0)
                        {
                            this.FocusShiftCFactor = System.Convert.ToDouble(parm, usCulture);
                        }
                        else if (sTemp.ToLower().CompareTo("xstretchfactor") == 0)
                        {
                            this.XStretchFactor = System.Convert.ToDouble(parm, usCulture);
                        }
                        else if (sTemp.ToLower().CompareTo("ystretchfactor") == 0)
                        {
                            this.YStretchFactor = System.Convert.ToDouble(parm, usCulture);
                        }
                        else if (sTemp.ToLower().CompareTo("focusshiftxscaleplus") == 0)
                        {
                            this.FocusShiftXScalePlus = System.Convert.ToDouble(parm, usCulture);
                        }
                        else if (sTemp.ToLower().CompareTo("focusshiftyscaleplus") == 0)
                        {
                            this.FocusShiftYScalePlus = System.Convert.ToDouble(parm, usCulture);
                        }
                        else if (sTemp.ToLower().CompareTo("focusshiftxscaleminus") == 0)
                        {
                            this.FocusShiftXScaleMinus = System.Convert.ToDouble(parm, usCulture);
                        }
                        else if (sTemp.ToLower().CompareTo("focusshiftyscaleminus") == 0)
                        {
                            this.FocusShiftYScaleMinus = System.Convert.ToDouble(parm, usCulture);
                        }
                        else if (sTemp.ToLower().CompareTo("zmax") == 0)
                        {
                            this.ZMax = System.Convert.ToDouble(parm, usCulture);
                        }
                        else if (sTemp.ToLower().CompareTo("zmin") == 0)
                        {
                            this.ZMin = System.Convert.ToDouble(parm, usCulture);
                        }
                        else if (sTemp.CompareTo("3D") == 0)
                        {
                            // The value is parsed with the current culture and cast to
                            // LensSystemType without a range check.
                            this.LensFocusType = (LensSystemType)System.Convert.ToInt16(parm);
                        }
                    }
                    line = inFile.ReadLine();
                }

                // close the stream
                inFile.Close();

                // Fall through.

            }
            catch
            {
                // inFile is still null if opening the file threw.
                if (inFile != null)
                {
                    inFile.Close();
                }
                // Open failures and parse failures both return ERR_FILEWRITE, the same code as a
                // wrong extension.
                return LECResponse.ERR_FILEWRITE;
            }

            return LECResponse.OK;

        }

        /// <summary>
        /// Only LensConfig sources are copied. Anything else, including null, leaves this object
        /// unchanged.
        /// </summary>
        public override void Copy(BaseConfiguration obj)
        {
            // Casting to object makes this a reference null test, even if BaseConfiguration
            // overloads ==.
            if ((object)obj == null) return;

            if (!(obj is LensConfig)) return;

            LensConfig copyMe = (obj as LensConfig);
            // Facets are cloned, so the copy does not share them with its source.
            polygonFacetCollection.Clear();
            foreach (Facet f in copyMe.PolygonFacetCollection)
            {

                polygonFacetCollection.Add(f.Clone());
            }
            // The field is copied, so the directory travels with it. string.Copy yields a separate
            // string instance.
            corrTablePath = string.Copy(copyMe.corrTablePath);
            // From here on, fields are assigned directly and setters are bypassed. facetCount is
            // not range-checked and does not rebuild the facets just cloned, kFactor does not
            // touch zKFactor, and pixelPitchMax skips its field-size limit.
            this.calibrateFlag = copyMe.calibrateFlag;
            this.focalLength = copyMe.focalLength;
            this.kFactor = copyMe.kFactor;
            this.zKFactor = copyMe.zKFactor;
            this.isContour = copyMe.isContour;
            this.focusShiftAFactor = copyMe.focusShiftAFactor;
            this.focusShiftBFactor = copyMe.focusShiftBFactor;
            this.focusShiftCFactor = copyMe.focusShiftCFactor;
            this.xStretchFactor = copyMe.xStretchFactor;
            this.yStretchFactor = copyMe.yStretchFactor;
            this.focusShiftXScalePlus = copyMe.focusShiftXScalePlus;
            this.focusShiftYScalePlus = copyMe.focusShiftYScalePlus;
            this.focusShiftXScaleMinus = copyMe.focusShiftXScaleMinus;
            this.focusShiftYScaleMinus = copyMe.focusShiftYScaleMinus;
            this.zMax = copyMe.zMax;
            this.zMin = copyMe.zMin;
            this.aperture = copyMe.aperture;
            this.lensFocusType = copyMe.lensFocusType;
            this.deflectionType = copyMe.deflectionType;
            this.polygonLensMaxAngle = copyMe.polygonLensMaxAngle;
            this.polygonLensScanLength = copyMe.polygonLensScanLength;
            this.facetCount = copyMe.facetCount;
            this.facetCorrectionFlag = copyMe.facetCorrectionFlag;
            this.pixelPitchMax = copyMe.pixelPitchMax;
            this.pixelPitchMin = copyMe.pixelPitchMin;
            this.scanRateMax = copyMe.scanRateMax;
            // yToTarget and corrTableBytes are not copied, and neither is contourCorrTablePath. A
            // clone keeps its own defaults for these.
            this.scanRateMin = copyMe.scanRateMin;
            // These six go through the property setters. The jump speed is therefore clamped
            // again, and a jump delay outside 0..65500 leaves the clone at its default.
            this.IndexPortNum = copyMe.IndexPortNum;
            this.IndexStartTriggerMode = copyMe.IndexStartTriggerMode;
            this.SOSPortNum = copyMe.SOSPortNum;
            this.SOSStartTriggerMode = copyMe.SOSStartTriggerMode;
            this.PolygonGalvoJumpSpeed = copyMe.PolygonGalvoJumpSpeed;
            this.PolygonGalvoJumpDelay = copyMe.PolygonGalvoJumpDelay;
            this.xYMirrorSeparation = copyMe.xYMirrorSeparation;
            this.yMirrorToTargetDistance = copyMe.yMirrorToTargetDistance;
            this.yMirrorToHousingDistance = copyMe.yMirrorToHousingDistance;
            this.objectiveToXMirrorDistance = copyMe.objectiveToXMirrorDistance;
            this.objectiveFocalLength = copyMe.objectiveFocalLength;
            this.translatorShiftMin = copyMe.translatorShiftMin;
            this.translatorShiftMax = copyMe.translatorShiftMax;
            this.xMirrorMinAngle = copyMe.xMirrorMinAngle;
            this.xMirrorMaxAngle = copyMe.xMirrorMaxAngle;
            this.yMirrorMinAngle = copyMe.yMirrorMinAngle;
            this.yMirrorMaxAngle = copyMe.yMirrorMaxAngle;
            // Raw offsets are copied along with kFactor, so the clone shows the same scaled
            // offsets as its source.
            this.table1XOffset = copyMe.table1XOffset;
            this.table1YOffset = copyMe.table1YOffset;
            this.table2XOffset = copyMe.table2XOffset;
            this.table2YOffset = copyMe.table2YOffset;
            this.table3XOffset = copyMe.table3XOffset;
            this.table3YOffset = copyMe.table3YOffset;
            this.table4XOffset = copyMe.table4XOffset;
            this.table4YOffset = copyMe.table4YOffset;
            this.table1XGain = copyMe.table1XGain;
            this.table1YGain = copyMe.table1YGain;
            this.table2XGain = copyMe.table2XGain;
            this.table2YGain = copyMe.table2YGain;
            this.table3XGain = copyMe.table3XGain;
            this.table3YGain = copyMe.table3YGain;
            this.table4XGain = copyMe.table4XGain;
            this.table4YGain = copyMe.table4YGain;
            // Rotations are copied as doubles, which keeps fractional angles.
            this.table1Rotation = copyMe.table1Rotation;
            this.table2Rotation = copyMe.table2Rotation;
            this.table3Rotation = copyMe.table3Rotation;
            this.table4Rotation = copyMe.table4Rotation;

            // Base-class state is copied last, after all of this class's fields.
            base.Copy(obj);
        }

        public override BaseConfiguration Clone()
        {
            // The new instance starts with the constructor defaults, and any field that Copy skips
            // keeps them.
            BaseConfiguration theClone = new LensConfig();

            theClone.Copy(this);
            // The clone shares RecordRef with the source.
            theClone.RecordRef = this.RecordRef;
            return (theClone);
        }

        /// <summary>
        /// Does the same as Clone, but is typed as LensConfig, so callers need no cast.
        /// </summary>
        public LensConfig LensClone()
        {
            LensConfig theClone = new LensConfig();

            theClone.Copy(this);
            theClone.RecordRef = this.RecordRef;

            return (theClone);
        }

        /// <summary>
        /// Looks for a file next to the config with the same base name, trying the extensions in
        /// the order below. The first one that exists wins. Returns an empty string if none of them
        /// exist.
        /// </summary>
        public string SearchForCorrFile(string configFile)
        {
            // For example, lenses/f163.txt gives the directory lenses and the name f163, so the
            // first candidate is lenses/f163.bin. With no directory part, the candidates are
            // relative to the current directory, and a null argument makes Path.Combine throw.
            string dirName = Path.GetDirectoryName(configFile);
            string fileName = Path.GetFileNameWithoutExtension(configFile);
            // From here on, dirName holds the full path without its extension, not a directory.
            dirName = Path.Combine(dirName, fileName);

            string retName = dirName + ".bin";

            // File.Exists returns false, rather than throwing, for a path it cannot check.
            if (File.Exists(retName))
            {

                return retName;
            }

            // For example, if both f163.xml and f163.csv exist, the .xml path is returned and .csv
            // is never checked.
            retName = dirName + ".xml";
            if (File.Exists(retName))
            {

                return retName;
            }

            retName = dirName + ".gcd";
            if (File.Exists(retName))
            {

                return retName;
            }

            retName = dirName + ".csv";
            if (File.Exists(retName))
            {

                return retName;
            }

            retName = dirName + ".asc";
            if (File.Exists(retName))
            {

                return retName;
            }

            retName = dirName + ".ctb";
            if (File.Exists(retName))
            {

                return retName;
            }


            return string.Empty;
        }

        /// <summary>
        /// Field-by-field comparison used by Equals. It returns false at the first difference and
        /// true only after every test passes.
        /// </summary>
        private Boolean IsEqual(object obj)
        {
            if (obj == null) return false;
            if (!(obj is LensConfig)) return false;

            LensConfig lhs = (obj as LensConfig);


            // Facet lists are compared with the collection's own Equals, so the result depends on
            // how FacetCollection defines equality.
            if (!this.PolygonFacetCollection.Equals(lhs.PolygonFacetCollection)) return false;
            // yToTarget, isContour and corrTableBytes are not part of equality.
            if (!this.corrTablePath.Equals(lhs.corrTablePath)) return false;
            if (this.calibrateFlag != lhs.calibrateFlag) return false;
            // Doubles are compared exactly. A value computed as 0.1 + 0.2 differs from a stored
            // 0.3, and a NaN field makes a configuration unequal even to itself.
            if (this.focalLength != lhs.focalLength) return false;
            if (this.kFactor != lhs.kFactor) return false;
            if (this.zKFactor != lhs.zKFactor) return false;
            if (this.focusShiftAFactor != lhs.focusShiftAFactor) return false;
            if (this.focusShiftBFactor != lhs.focusShiftBFactor) return false;
            if (this.focusShiftCFactor != lhs.focusShiftCFactor) return false;
            if (this.xStretchFactor != lhs.xStretchFactor) return false;
            if (this.yStretchFactor != lhs.yStretchFactor) return false;
            if (this.focusShiftXScalePlus != lhs.focusShiftXScalePlus) return false;
            if (this.focusShiftYScalePlus != lhs.focusShiftYScalePlus) return false;
            if (this.focusShiftXScaleMinus != lhs.focusShiftXScaleMinus) return false;
            if (this.focusShiftYScaleMinus != lhs.focusShiftYScaleMinus) return false;
            if (this.zMax != lhs.zMax) return false;
            if (this.zMin != lhs.zMin) return false;
            if (this.aperture != lhs.aperture) return false;
            if (this.lensFocusType != lhs.lensFocusType) return false;
            if (this.deflectionType != lhs.deflectionType) return false;
            if (this.polygonLensMaxAngle != lhs.polygonLensMaxAngle) return false;
            if (this.polygonLensScanLength != lhs.polygonLensScanLength) return false;
            // facetCount is compared as a number on its own, separately from the collection test
            // above.
            if (this.facetCount != lhs.facetCount) return false;
            if (this.facetCorrectionFlag != lhs.facetCorrectionFlag) return false;
            if (this.pixelPitchMax != lhs.pixelPitchMax) return false;
            if (this.pixelPitchMin != lhs.pixelPitchMin) return false;
            if (this.scanRateMax != lhs.scanRateMax) return false;
            if (this.scanRateMin != lhs.scanRateMin) return false;
            // These six are read through properties, which return their fields unchanged.
            if (this.IndexPortNum != lhs.IndexPortNum) return false;
            if (this.IndexStartTriggerMode != lhs.IndexStartTriggerMode) return false;
            if (this.SOSPortNum != lhs.SOSPortNum) return false;
            if (this.SOSStartTriggerMode != lhs.SOSStartTriggerMode) return false;
            if (this.PolygonGalvoJumpSpeed != lhs.PolygonGalvoJumpSpeed) return false;
            if (this.PolygonGalvoJumpDelay != lhs.PolygonGalvoJumpDelay) return false;
            if (this.xYMirrorSeparation != lhs.xYMirrorSeparation) return false;
            if (this.yMirrorToTargetDistance != lhs.yMirrorToTargetDistance) return false;
            if (this.yMirrorToHousingDistance != lhs.yMirrorToHousingDistance) return false;
            if (this.objectiveToXMirrorDistance != lhs.objectiveToXMirrorDistance) return false;
            if (this.objectiveFocalLength != lhs.objectiveFocalLength) return false;
            if (this.translatorShiftMin != lhs.translatorShiftMin) return false;
            if (this.translatorShiftMax != lhs.translatorShiftMax) return false;
            if (this.xMirrorMinAngle != lhs.xMirrorMinAngle) return false;
            if (this.xMirrorMaxAngle != lhs.xMirrorMaxAngle) return false;
            if (this.yMirrorMinAngle != lhs.yMirrorMinAngle) return false;
            if (this.yMirrorMaxAngle != lhs.yMirrorMaxAngle) return false;
            // Raw integer offsets are compared here. kFactor was compared above, so equal raw
            // values also mean equal shown values.
            if (this.table1XOffset != lhs.table1XOffset) return false;
            if (this.table1YOffset != lhs.table1YOffset) return false;
            if (this.table2XOffset != lhs.table2XOffset) return false;
            if (this.table2YOffset != lhs.table2YOffset) return false;
            if (this.table3XOffset != lhs.table3XOffset) return false;
            if (this.table3YOffset != lhs.table3YOffset) return false;
            if (this.table4XOffset != lhs.table4XOffset) return false;
            if (this.table4YOffset != lhs.table4YOffset) return false;
            if (this.table1XGain != lhs.table1XGain) return false;
            if (this.table1YGain != lhs.table1YGain) return false;
            if (this.table2XGain != lhs.table2XGain) return false;
            if (this.table2YGain != lhs.table2YGain) return false;
            if (this.table3XGain != lhs.table3XGain) return false;
            if (this.table3YGain != lhs.table3YGain) return false;
            if (this.table4XGain != lhs.table4XGain) return false;
            if (this.table4YGain != lhs.table4YGain) return false;
            if (this.table1Rotation != lhs.table1Rotation) return false;
            if (this.table2Rotation != lhs.table2Rotation) return false;
            if (this.table3Rotation != lhs.table3Rotation) return false;
            if (this.table4Rotation != lhs.table4Rotation) return false;

            return true;
        }

    }
}
