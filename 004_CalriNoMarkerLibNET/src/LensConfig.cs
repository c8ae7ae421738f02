using System;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.Xml;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Subclass of the BaseConfiguration which represents the Lens Configuration
	/// </summary>
	public sealed class LensConfig : BaseConfiguration
	{
		// Serializable fields (to XML file)
		private double focalLength = 163; // mm
		/// <summary>
		/// kFactor is bits per mm of field, so the field size is 65535000 / kFactor; the default
		/// 500 gives 131070.
		/// </summary>
		private double kFactor = 500; // Field size in mm. (65535000/kFactor = field size in mm)
		private double yToTarget = 500; // Distance from exit of lens to target image plane in mm
		private string contourCurrentFilePath = string.Empty; //Filepath need for contour data
		internal string corrTablePath = string.Empty;
		internal string contourCorrTablePath = string.Empty;
		private bool calibrateFlag = false; // Calibration flag
		private double aperture = 15; // mm
		private LensSystemType lensFocusType = LensSystemType.ZModeNone;
		private DeflectionSystemType deflectionType = DeflectionSystemType.TwoDee;
		private double polygonLensMaxAngle = 45; // Max Angle (45 degrees is good)
		/// <summary>
		/// Nothing in this class computes the scan length; it is only stored, copied and compared.
		/// </summary>
		private double polygonLensScanLength = 85000; //Calculated
		private int facetCount = 8; // This is the number of polygon facet.
		private bool facetCorrectionFlag = false; // Flag to indicate whether or not to correct for facet angle inaccuracies
		private double pixelPitchMax = 100; // maximum perpendicular distance between two sample plots (laser artifact size) - x1000 to avoid rounding
		private double pixelPitchMin = 10; // minimum perpendicular distance between two sample plots (laser artifact size) - x1000 to avoid rounding
		private double scanRateMax = 10000; // - x1000 to avoid rounding
		private double scanRateMin = 1;
		private UserInputPort indexPortNum = UserInputPort.Port1;	// Port to use for index start
		private TriggerMode indexStartTriggerMode = TriggerMode.Free;	// Free, Low2High or High2Low
		private UserInputPort sosPortNum = UserInputPort.Disabled;		// Port to use for start of mark
		private TriggerMode sosStartTriggerMode = TriggerMode.Free;		// Free, Low2High or High2Low
		private double polygonGalvoJumpSpeed = 5e6;	// bpms
		private int polygonGalvoJumpDelay = 100; // microseconds
		/// <summary>
		/// Facet entries are only serialized when facetCorrectionFlag is set, but the XML writer
		/// always writes them all.
		/// </summary>
		private FacetCollection polygonFacetCollection; //Members of collection are the amount that the facet angle differ from the average between two facets

		private double xYMirrorSeparation = 14400;	// Separation between the x mirror and y mirror in micrometers
		private double yMirrorToTargetDistance = 185630;	// Distance from the Y mirror to the marking plane in micrometers
		private double yMirrorToHousingDistance = 27230; // Distance from the Y mirror to the end of the housing in micrometers
		private double objectiveToXMirrorDistance = 75000;	// Distance from the objective to the X mirror in micrometers
		private double objectiveFocalLength = 91270;	// Focal length of the objective in micrometers
		private double zKFactor = 2000;	// Expand/focus scale factor bits/mm
		private double focusShiftAFactor = 8; // Variables to calculate shift along Z
		private double focusShiftBFactor = 8; //
		private double focusShiftCFactor = 2;
		private double xStretchFactor = 0.002; // Used to stretch the X axis in the event that the optics are focusing to a plane other than a circle
		private double yStretchFactor = 0.002;
		private double focusShiftXScalePlus = 1; // Used to stretch the markfield for additional focus of a lens
		private double focusShiftXScaleMinus = 1; //								(will not language these for UI edits but is 
		private double focusShiftYScalePlus = 1;  //								available for manual .dat file maniuplations)
		private double focusShiftYScaleMinus = 1; //
		private double zMax = 1; // Max Z setting
		private double zMin = 1; // Min Z setting
		private double translatorShiftMin = 0; // Translator shift min in micrometers (Units are calculated as mm but stored as microns)
		private double translatorShiftMax = 9352; // Translator shift max in micrometers (Units are calculated as mm but stored as microns)
		private double xMirrorMinAngle = -11.25; // X mirror minimum angle in degrees
		private double xMirrorMaxAngle = 11.25; // X mirror maximum angle in degrees
		private double yMirrorMinAngle = -11.25; // Y mirror minimum angle in degrees
		private double yMirrorMaxAngle = 11.25; // Y mirror maximum angle in degrees
		// Used for calibration
		private int table1XOffset = 0; // Table1 X offset in 1000ths
		private int table1YOffset = 0; // Table1 Y offset in 1000ths
		private int table2XOffset = 0; // Table2 X offset in 1000ths
		private int table2YOffset = 0; // Table2 Y offset in 1000ths
		private int table3XOffset = 0; // Table3 X offset in 1000ths
		private int table3YOffset = 0; // Table3 Y offset in 1000ths
		private int table4XOffset = 0; // Table4 X offset in 1000ths
		private int table4YOffset = 0; // Table4 Y offset in 1000ths
		private double table1XGain = 1; // Table1 X gain in 1000ths
		private double table1YGain = 1; // Table1 Y gain in 1000ths
		private double table2XGain = 1; // Table2 X gain in 1000ths
		private double table2YGain = 1; // Table2 Y gain in 1000ths
		private double table3XGain = 1; // Table3 X gain in 1000ths
		private double table3YGain = 1; // Table3 Y gain in 1000ths
		private double table4XGain = 1; // Table4 X gain in 1000ths
		private double table4YGain = 1; // Table4 Y gain in 1000ths
		private double table1Rotation = 0; // Table1 Rotation  in degrees
		private double table2Rotation = 0; // Table2 Rotation  in degrees
		private double table3Rotation = 0; // Table3 Rotation  in degrees
		private double table4Rotation = 0; // Table4 Rotation  in degrees
		private bool isContour	= false; // Used to keep track of whether a contour file is loaded.

		//Don't include in classes public properties.  Causes problems.
		private byte[] corrTableBytes = null; // Stores the table information or path to table		

		/// <summary>
		/// Lens class constructor
		/// </summary>
		public LensConfig()			
		{
			// The collection starts empty even though facetCount is 8; it is filled by the
			// FacetCount or FacetCorrectionFlag setters, or by facet records during a load.
			polygonFacetCollection = new FacetCollection();

			configType	= "LensConfigData";
			configVersion = "1.0";
		}

		// Serializable environment properties with overrides from BaseConfiguration

		/// <summary>
		/// Converts the LensConfig to its user-friendly representative
		/// </summary>
		/// <returns>String containing the LensConfig's user-friendly name</returns>
		public override string ToString()
		{
			return DisplayName;
		}
		/// <summary>
		/// Compares LensConfigs for equality
		/// </summary>
		/// <param name="obj">the other LensConfig</param>
		/// <returns>true/false for equal/non-equal</returns>
		public override bool Equals(object obj)
		{
			// Lens fields are compared first, so base.Equals is only reached when every lens
			// setting matches.
			if (!IsEqual(obj)) return false;

			return base.Equals (obj);
		}
		/// <summary>
		/// Computes the HashCode for the class
		/// </summary>
		/// <returns>An integer contraining the object's hashcode</returns>
		public override int GetHashCode()
		{
			// The hash ignores the lens fields, so two configs equal by Equals get the same hash
			// as long as the base hash agrees.
			return base.GetHashCode();
		}

		/// <summary>
		/// Gets the name of the Lens object -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT1,3559"), DisplayName("3049"), Description("3049"), Browsable(true), ReadOnly(false)]
		public override string DisplayName
		{ get { return displayName; } }

		/// <summary>
		/// Gets/Sets the path of the file the Lens object was loaded from -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT1,3559"), DisplayName("3046"), Description("3046"), Browsable(true), ReadOnly(true)]
		public override string CurrentFilePath { get { return Path.GetFileName(currentFilePath); } set { currentFilePath = value; } }

		/// <summary>
		/// Gets/Sets the Lens object's current file path -- used with contour lens (undocumented)
		/// </summary>
		[Browsable(false)]
		public string ContourCurrentFilePath { get { return Path.GetFileName(contourCurrentFilePath); } set { contourCurrentFilePath = value; } }

		/// <summary>
		/// Gets/Sets the Lens object's correction table -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT1,3559"), DisplayName("1005"), Description("1005"), Browsable(true), ReadOnly(true)]
		public string CorrTablePath{ get { return Path.GetFileName(corrTablePath); } set { corrTablePath = value; } }

		/// <summary>
		/// Gets/Sets the Lens object's contour correction table -- used with contour lens (undocumented)
		/// </summary>
		[Browsable(false)]
		public string ContourCorrTablePath { get { return Path.GetFileName(contourCorrTablePath); } set { contourCorrTablePath = value; } }

		/// <summary>
		/// Gets/Sets the Lens object's correction table as an array of bytes -- properties description and accessibility
		/// </summary>
		[Browsable(false)]
		public byte[] CorrTableBytes
		{
			get { return corrTableBytes; }
			set { corrTableBytes = value; }
		}

		/// <summary>
		/// Gets/Sets whether or not the Lens object is being loaded as a contour lens -- used with contour lens (undocumented)
		/// </summary>
		[Browsable(false)]
		public bool IsContour
		{
			get { return isContour; }
			set { isContour = value; }
		}

		/// <summary>
		/// Gets/Sets the lens' marking field calibration constant -- properties description and accessibility
		/// Represents the FOV of the lens which equals 65535000 / KFactor.
		/// </summary>
		[GlobalizedCategory("CAT1,3559"), DisplayName("485"), Description("485"), Browsable(true), ReadOnly(false), TypeConverter(typeof(FloatDimensionConverter))]
		public float FieldSize
		{
			// The float cast rounds: with kFactor 500 the getter gives 131070, and setting 131070
			// gives back kFactor 500. Setting 0 makes kFactor infinite.
			get { return (float)(65535000.0 / kFactor); }
			set { kFactor = 65535000.0 / value; }
		}

		/// <summary>
		/// Gets/Sets the lens' focal length constant -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT1,3559"), DisplayName("1046"), Description("1046"), Browsable(true), ReadOnly(false)]
		public double FocalLength
		{
			get { return focalLength; }
			set { focalLength = value; }
		}

		/// <summary>
		/// Gets/Sets the lens' KFactor -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT1,3559"), DisplayName("1691"), Description("1691"), Browsable(true), ReadOnly(false), TypeConverter(typeof(DoubleScaleFactorConverter))]
		public double KFactor
		{
			get { return kFactor; }
			set 
			{ 
				// With a unit plane correction lens the Z factor follows the XY factor. During a
				// binary load ZMode is read after KFactor, so this copy uses whatever lens type is
				// set at that moment, and a later ZKFactor record overrides it.
				kFactor = value;
				//if 3D system, zKFactor == KFactor
				if (lensFocusType == LensSystemType.UnitPlaneCorrection)
				{
					zKFactor = kFactor;
				}
			}
		}

		/// <summary>
		/// Gets/Sets the distance from the lens to marking plane -- properties description and accessibility
		/// </summary>
		[Browsable( false)]
		public double YToTarget
		{
			get { return yToTarget; }
			set { yToTarget = value; }
		}

		/// <summary>
		/// Gets/Sets the lens' calculated aperture diameter -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT1,3559"), DisplayName("487"), Description("487"), Browsable(false), ReadOnly(false)]
		public double Aperture
		{
			get { return aperture; }
			set { aperture = value; }
		}

		/// <summary>
		/// Gets/Sets the type of lens. -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT1,3559"), DisplayName("3600"), Description("3600"), Browsable(false), ReadOnly(true), TypeConverter(typeof(LensSystemTypeConverter))]
		public LensSystemType LensFocusType
		{
			get { return lensFocusType; }
			set { lensFocusType = value; }
		}

		/// <summary>
		/// Gets/Sets whether it is a galvo or polygon lens system -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT1,3559"), DisplayName("3919"), Description("3919"), Browsable(false), ReadOnly(true), TypeConverter(typeof(DeflectionSystemTypeConverter))]
		public DeflectionSystemType DeflectionType
		{
			get { return deflectionType; }
			set { deflectionType = value; }
		}

		/// <summary>
		/// Gets/Sets the polygon lens's max deflection angle in degrees -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT1,3559"), DisplayName("4009"), Description("4009"), Browsable(true), ReadOnly(false), TypeConverter(typeof(DoubleAngleConverter))]
		public double PolygonLensMaxAngle
		{
			get { return polygonLensMaxAngle; }
			set { polygonLensMaxAngle = value; }
		}

		/// <summary>
		/// Gets/Sets the calculated scan length of the polygon in micrometers -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT1,3559"), DisplayName("4017"), Description("4017"), Browsable(true), ReadOnly(false), TypeConverter(typeof(DoubleDimensionConverter))]
		public double PolygonLensScanLength
		{
			get { return polygonLensScanLength; }
			set { polygonLensScanLength = value; }
		}

		/// <summary>
		/// Gets/Sets the polygon lens's number of facets -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT1,3559"), DisplayName("3912"), Description("3912"), Browsable(false), ReadOnly(false)]
		public int FacetCount
		{
			get { return facetCount; }
			set 
			{ 
				//limit number to 8 through 30
				if (value < 8 || value > 30) return;
				
				//new facet number		
				facetCount = value;
				
				//clear existing polygon facet collection
				polygonFacetCollection.Clear();
				//build new polygon facet collection to store facet info.
				for (int i = 0; i < facetCount; i++)
				{
					polygonFacetCollection.Add(new Facet());
				}
			}
		}

		/// <summary>
		/// Gets the duty cycle of the polygon -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT1,3559"), DisplayName("4010"), Description("4010"), Browsable(false), ReadOnly(true), TypeConverter(typeof(DoublePercentConverter))]
		public double PolygonDutyCycle
		{
			// The result is a fraction, not a percent: 45 degrees with 8 facets gives 45 * 8 / 720
			// = 0.5.
			get { return polygonLensMaxAngle * facetCount / 720; } 
		}

		/// <summary>
		/// Gets/Sets whether or not the polygon's facets will be corrected for accuracy
		/// </summary>
		[GlobalizedCategory("CAT1,3559"), DisplayName("4261"), Description("4261"), Browsable(false), ReadOnly(false), TypeConverter(typeof(CalriNo.LocalizedStrings.BooleanYesNoConverter))]
		public bool FacetCorrectionFlag
		{
			get { return facetCorrectionFlag; }
			set 
			{ 
				// Turning the flag on fills the facets from facetCount only when none exist;
				// existing offsets are kept. Turning it off keeps them in memory.
				facetCorrectionFlag = value;
				//if the facetcorrection has just been turned on and the facet collection is empty (could have been loaded any other time)
				if (facetCorrectionFlag == true && polygonFacetCollection.Count == 0)
				{
					//use FacetCount to initialize collection
					for (int i = 0; i < facetCount; i++)
					{
						polygonFacetCollection.Add(new Facet());
					}
				}
			}
		}

		/// <summary>
		/// Gets/Sets the polygon's facet correction offsets -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT1,3559"), DisplayName("4259"), Description("4259"), Browsable(false), ReadOnly(false)]
		public FacetCollection PolygonFacetCollection
		{
			get { return polygonFacetCollection; }
			set { polygonFacetCollection = value; }
		}

		/// <summary>
		/// Gets/Sets the polygon lens's maximum allowed pixel pitch (mark resolution) -- properties description and accessibility
		/// The pixel pitch can be no greater than 25% of the FOV to help generate smooth and continuous shading.
		/// </summary>
		[GlobalizedCategory("CAT1,3559"), DisplayName("3927"), Description("3927"), Browsable(false), ReadOnly(false), TypeConverter(typeof(DoubleDimensionConverter))]
		public double PixelPitchMax
		{
			get { return pixelPitchMax; }
			set
			{
				// Out-of-range values are ignored, not clamped. The upper bound follows the
				// current field size; with kFactor 500 it is 131070 * 0.25 = 32767.5.
				if (value < 10)	return;
				// Because this check reads FieldSize, loading KFactor before PixelPitchMax decides
				// which values are accepted.
				if (value > FieldSize * 0.25) return;

				pixelPitchMax = value;
			}
		}
		/// <summary>
		/// Gets/Sets the polygon lens's minimum allowed pixel pitch (mark resolution) -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT1,3559"), DisplayName("3926"), Description("3926"), Browsable(false), ReadOnly(false), TypeConverter(typeof(DoubleDimensionConverter))]
		public double PixelPitchMin
		{
			get { return pixelPitchMin; }
			set
			{ 
				// Only values below 1 are rejected; nothing keeps the minimum below PixelPitchMax.
				if (value < 1) return;

				pixelPitchMin = value; 
			}
		}

		/// <summary>
		/// Gets/Sets the polygon's allowed maximum scan rate -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT1,3559"), DisplayName("3929"), Description("3929"), Browsable(false), ReadOnly(false)]
		public double ScanRateMax
		{
			get { return scanRateMax; }
			set 
			{
				// Both scan rate limits accept 1..10000 and ignore anything outside; the two are
				// not checked against each other.
				if (value < 1) 	return;
				if (value > 10000) return;

				scanRateMax = value;
			}
		}
		/// <summary>
		/// Gets/Sets the polygon's allowed minimum scan rate -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT1,3559"), DisplayName("3928"), Description("3928"), Browsable(false), ReadOnly(false)]
		public double ScanRateMin
		{
			get { return scanRateMin; }
			set 
			{
				if (value < 1) 	return;
				if (value > 10000) return;

				scanRateMin = value;
			}
		}

		/// <summary>
		/// Gets/Sets the polygon's index port number -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT1,3559"), DisplayName("4294"), Description("4294"), Browsable(true), ReadOnly(false), TypeConverter(typeof(UserInputPortConverter))]
		public UserInputPort IndexPortNum { get { return indexPortNum; } set { indexPortNum = value; } }

		/// <summary>
		/// Gets/Sets the polygon's index trigger mode (defaults to free run) -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT1,3559"), DisplayName("4293"), Description("4293"), Browsable(true), ReadOnly(false), TypeConverter(typeof(TriggerModeConverter))]
		public TriggerMode IndexStartTriggerMode { get { return indexStartTriggerMode; } set { indexStartTriggerMode = value; } }

		/// <summary>
		/// Gets/Sets the polygon's Start Of Scan port number (defaults to Disable) -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT1,3559"), DisplayName("3931"), Description("3931"), Browsable(true), ReadOnly(false), TypeConverter(typeof(UserInputPortConverter))]
		public UserInputPort SOSPortNum { get { return sosPortNum; } set { sosPortNum = value; } }

		/// <summary>
		/// Gets/Sets the polygon's Start Of Scan trigger mode (defaults to free run) -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT1,3559"), DisplayName("3930"), Description("3930"), Browsable(true), ReadOnly(false), TypeConverter(typeof(TriggerModeConverter))]
		public TriggerMode SOSStartTriggerMode { get { return sosStartTriggerMode; } set { sosStartTriggerMode = value; } }

		/// <summary>
		/// Gets/Sets the polygon lens's jump speed in bpms -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT1,3559"), DisplayName("363"), Description("363"), Browsable(true), ReadOnly(false), TypeConverter(typeof(DoubleDimensionConverter))]
		public double PolygonGalvoJumpSpeed
		{
			get { return polygonGalvoJumpSpeed; } 
			set 
			{ 
				//lower limit 0.01 bit per ms
				if(value < 0.01) 
				{
					polygonGalvoJumpSpeed = 0.01; 
					return;
				}
				//upper limit 1e8 bit per ms
				if (value > 100000000)
				{	
					polygonGalvoJumpSpeed = 100000000;
					return;
				}

				polygonGalvoJumpSpeed = value;
			}
		}

		/// <summary>
		/// Gets/Sets the polygon lens's jump delay in microseconds -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT1,3559"), DisplayName("364"), Description("364"), Browsable(true), ReadOnly(false)]
		public int PolygonGalvoJumpDelay
		{
			get { return polygonGalvoJumpDelay; }
			set 
			{ 
				// A value outside 0..65500 leaves the previous delay in place.
				if (value < 0 || value > 65500) return;

				polygonGalvoJumpDelay = value;
			}
		}

		/// <summary>
		/// Gets/Sets lens' separation between the X mirror and the Y mirro in micrometers -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT2,1001"), DisplayName("3548"), Description("3548"), Browsable(true), ReadOnly(false), TypeConverter(typeof(DoubleDimensionConverter))]
		public double XYMirrorSeparation
		{
			get { return xYMirrorSeparation; }
			set { xYMirrorSeparation = value; }
		}
		/// <summary>
		/// Gets/Sets lens' distance from the Y mirror to the marking plane in micrometers -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT2,1001"), DisplayName("3549"), Description("3549"), Browsable(true), ReadOnly(false), TypeConverter(typeof(DoubleDimensionConverter))]
		public double YMirrorToTargetDistance
		{
			get { return yMirrorToTargetDistance; }
			set { yMirrorToTargetDistance = value; }
		}

		/// <summary>
		/// Gets/Sets lens' distance from the Y mirror to the end of the housing -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT2,1001"), DisplayName("3549"), Description("3549"), Browsable(true), ReadOnly(false), TypeConverter(typeof(DoubleDimensionConverter))]
		public double YMirrorToHousingDistance
		{
			get { return yMirrorToHousingDistance; }
			set { yMirrorToHousingDistance = value; }
		}

		/// <summary>
		/// Gets/Sets lens' distance from the objective to the X mirror in micrometers -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT2,1001"), DisplayName("3550"), Description("3550"), Browsable(true), ReadOnly(false), TypeConverter(typeof(DoubleDimensionConverter))]
		public double ObjectiveToXMirrorDistance
		{
			get { return objectiveToXMirrorDistance; }
			set { objectiveToXMirrorDistance = value; }
		}

		/// <summary>
		/// Gets/Sets lens' objective focal length in micrometers -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT2,1001"), DisplayName("3551"), Description("3551"), Browsable(true), ReadOnly(false), TypeConverter(typeof(DoubleDimensionConverter))]
		public double ObjectiveFocalLength
		{
			get { return objectiveFocalLength; }
			set { objectiveFocalLength = value; }
		}

		/// <summary>
		/// Gets/Sets the lens' Z calibration factor -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT2,1001"), DisplayName("4197"), Description("4197"), Browsable(true), ReadOnly(false)]
		public double ZKFactor
		{
			get { return zKFactor; }
			set { zKFactor = value; } 
		}

		/// <summary>
		/// Gets/Sets the lens' A focuse shift factor -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT2,1001"), DisplayName("3631"), Description("3631"), Browsable(true), ReadOnly(false)]
		public double FocusShiftAFactor 
		{
			get { return focusShiftAFactor; }
			set { focusShiftAFactor = value; } 
		}

		/// <summary>
		/// Gets/Sets the lens' B focus shift factor -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT2,1001"), DisplayName("3560"), Description("3560"), Browsable(true), ReadOnly(false)]
		public double FocusShiftBFactor 
		{
			get { return focusShiftBFactor; }
			set { focusShiftBFactor = value; } 
		}

		/// <summary>
		/// Gets/Sets the lens' C focus shift factor -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT2,1001"), DisplayName("3632"), Description("3632"), Browsable(true), ReadOnly(false)]
		public double FocusShiftCFactor 
		{
			get { return focusShiftCFactor; }
			set { focusShiftCFactor = value; } 
		}


		/// <summary>
		/// Gets/Sets the lens' X stretch factor -- properties description and accessibility
		/// Used for stretching when there is optical distortion between the x and the y calibration
		/// </summary>
		[GlobalizedCategory("CAT2,1001"), DisplayName("4213"), Description("4213"), Browsable(true), ReadOnly(false)]
		public double XStretchFactor 
		{
			get { return xStretchFactor; }
			set { xStretchFactor = value; } 
		}

		/// <summary>
		/// Gets/Sets the lens' Y stretch factor -- properties description and accessibility
		/// Used for stretching when there is optical distortion between the x and the y calibration
		/// </summary>
		[GlobalizedCategory("CAT2,1001"), DisplayName("4214"), Description("4214"), Browsable(true), ReadOnly(false)]
		public double YStretchFactor 
		{
			get { return yStretchFactor; }
			set { yStretchFactor = value; } 
		}

		/// <summary>
		/// Gets/Sets the lens' X focus shift for increasing Y -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT2,1001"), DisplayName("3636"), Description("3636"), Browsable(true), ReadOnly(false)]
		public double FocusShiftXScalePlus 
		{
			get { return focusShiftXScalePlus; }
			set { focusShiftXScalePlus = value; } 
		}

		/// <summary>
		/// Gets/Sets the lens' X focus shift for decreasing Y -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT2,1001"), DisplayName("3638"), Description("3638"), Browsable(true), ReadOnly(false)]
		public double FocusShiftXScaleMinus 
		{
			get { return focusShiftXScaleMinus; }
			set { focusShiftXScaleMinus = value; } 
		}

		/// <summary>
		/// Gets/Sets the lens' Y focus shift for increasing X -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT2,1001"), DisplayName("3637"), Description("3637"), Browsable(true), ReadOnly(false)]
		public double FocusShiftYScalePlus 
		{
			get { return focusShiftYScalePlus; }
			set { focusShiftYScalePlus = value; } 
		}

		/// <summary>
		/// Gets/Sets the lens' Y focus shift for decreasing X -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT2,1001"), DisplayName("3639"), Description("3639"), Browsable(true), ReadOnly(false)]
		public double FocusShiftYScaleMinus 
		{
			get { return focusShiftYScaleMinus; }
			set { focusShiftYScaleMinus = value; } 
		}

		/// <summary>
		/// Gets/Sets the lens' max focus shift in micrometers -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT2,1001"), DisplayName("3641"), Description("3641"), Browsable(true), ReadOnly(false), TypeConverter(typeof(DoubleDimensionConverter))]
		public double ZMax 
		{
			get { return zMax; }
			set { zMax = value; } 
		}

		/// <summary>
		/// Gets/Sets the lens' min focus shift in micrometers -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT2,1001"), DisplayName("3642"), Description("3642"), Browsable(true), ReadOnly(false), TypeConverter(typeof(DoubleDimensionConverter))]
		public double ZMin 
		{
			get { return zMin; }
			set { zMin = value; } 
		}

		/// <summary>
		/// Gets/Sets the lens' min translator shift in micrometers -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT2,1001"), DisplayName("3552"), Description("3552"), Browsable(true), ReadOnly(false), TypeConverter(typeof(DoubleDimensionConverter))]
		public double TranslatorShiftMin 
		{
			get { return translatorShiftMin; }
			set { translatorShiftMin = value; } 
		}

		/// <summary>
		/// Gets/Sets the lens' max translator shift in micrometers -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT2,1001"), DisplayName("3553"), Description("3553"), Browsable(true), ReadOnly(false), TypeConverter(typeof(DoubleDimensionConverter))]
		public double TranslatorShiftMax 
		{
			get { return translatorShiftMax; }
			set { translatorShiftMax = value; } 
		}

		/// <summary>
		/// Gets/Sets the lens' min X mirror angle in degrees -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT2,1001"), DisplayName("3554"), Description("3554"), Browsable(true), ReadOnly(false), TypeConverter(typeof(DoubleAngleConverter))]
		public double XMirrorMinAngle 
		{
			get { return xMirrorMinAngle; }
			set { xMirrorMinAngle = value; } 
		}

		/// <summary>
		/// Gets/Sets the lens' max X mirror angle in degrees -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT2,1001"), DisplayName("3555"), Description("3555"), Browsable(true), ReadOnly(false), TypeConverter(typeof(DoubleAngleConverter))]
		public double XMirrorMaxAngle 
		{
			get { return xMirrorMaxAngle; }
			set { xMirrorMaxAngle = value; } 
		}

		/// <summary>
		/// Gets/Sets the lens' min Y mirror angle in degrees -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT2,1001"), DisplayName("3556"), Description("3556"), Browsable(true), ReadOnly(false), TypeConverter(typeof(DoubleAngleConverter))]
		public double YMirrorMinAngle 
		{
			get { return yMirrorMinAngle; }
			set { yMirrorMinAngle = value; } 
		}

		/// <summary>
		/// Gets/Sets the lens' max Y mirror angle in degrees -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT2,1001"), DisplayName("3557"), Description("3557"), Browsable(true), ReadOnly(false), TypeConverter(typeof(DoubleAngleConverter))]
		public double YMirrorMaxAngle 
		{
			get { return yMirrorMaxAngle; }
			set { yMirrorMaxAngle = value; } 
		}

		/// <summary>
		/// Gets/Sets the lens' calibration flag -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT3,3569"), DisplayName("3571"), Description("3571"), Browsable(true), ReadOnly(false), TypeConverter(typeof(CalriNo.LocalizedStrings.BooleanYesNoConverter))]
		public bool CalibrateFlag
		{
			get { return calibrateFlag; }
			set { calibrateFlag = value; }
		}

		/// <summary>
		/// Gets/Sets the lens' X offset for the first calibration table -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT3,3569"), DisplayName("1209"), Description("1209"), Browsable(true), ReadOnly(false), TypeConverter(typeof(DoubleDimensionConverter))]
		public double Table1XOffset
		{
			// Offsets are stored in raw units: with kFactor 500 a stored 500 reads as 1000 * 500 /
			// 500 = 1000.
			get { return 1000 * table1XOffset / kFactor; }
			// The cast truncates toward zero, so a value of 1.5 with kFactor 500 gives 1.5 * 500 /
			// 1000 = 0.75, which is stored as 0.
			set { table1XOffset = (int)(value * kFactor / 1000); }
		}

		/// <summary>
		/// Gets/Sets the lens' Y offset for the first calibration table -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT3,3569"), DisplayName("1210"), Description("1210"), Browsable(true), ReadOnly(false), TypeConverter(typeof(DoubleDimensionConverter))]
		public double Table1YOffset
		{
			get { return 1000 * table1YOffset / kFactor; }
			set { table1YOffset = (int)(value * kFactor / 1000); }
		}

		/// <summary>
		/// Gets/Sets the lens' X offset for the second calibration table -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT3,3569"), DisplayName("1209"), Description("1209"), Browsable(true), ReadOnly(false), TypeConverter(typeof(DoubleDimensionConverter))]
		public double Table2XOffset
		{
			get { return 1000 * table2XOffset / kFactor; }
			set { table2XOffset = (int)(value * kFactor / 1000); }
		}

		/// <summary>
		/// Gets/Sets the lens' Y offset for the second calibration table -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT3,3569"), DisplayName("1210"), Description("1210"), Browsable(true), ReadOnly(false), TypeConverter(typeof(DoubleDimensionConverter))]
		public double Table2YOffset
		{
			get { return 1000 * table2YOffset / kFactor; }
			set { table2YOffset = (int)(value * kFactor / 1000); }
		}

		/// <summary>
		/// Gets/Sets the lens' X offset for the third calibration table -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT3,3569"), DisplayName("1209"), Description("1209"), Browsable(true), ReadOnly(false), TypeConverter(typeof(DoubleDimensionConverter))]
		public double Table3XOffset
		{
			get { return 1000 * table3XOffset / kFactor; }
			set { table3XOffset = (int)(value * kFactor / 1000); }
		}

		/// <summary>
		/// Gets/Sets the lens' Y offset for the third calibration table -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT3,3569"), DisplayName("1210"), Description("1210"), Browsable(true), ReadOnly(false), TypeConverter(typeof(DoubleDimensionConverter))]
		public double Table3YOffset
		{
			get { return 1000 * table3YOffset / kFactor; }
			set { table3YOffset = (int)(value * kFactor / 1000); }
		}

		/// <summary>
		/// Gets/Sets the lens' X offset for the fourth calibration table -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT3,3569"), DisplayName("1209"), Description("1209"), Browsable(true), ReadOnly(false), TypeConverter(typeof(DoubleDimensionConverter))]
		public double Table4XOffset
		{
			get { return 1000 * table4XOffset / kFactor; }
			set { table4XOffset = (int)(value * kFactor / 1000); }
		}

		/// <summary>
		/// Gets/Sets the lens' Y offset for the fourth calibration table -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT3,3569"), DisplayName("1210"), Description("1210"), Browsable(true), ReadOnly(false), TypeConverter(typeof(DoubleDimensionConverter))]
		public double Table4YOffset
		{
			get { return 1000 * table4YOffset / kFactor; }
			set { table4YOffset = (int)(value * kFactor / 1000); }
		}

		/// <summary>
		/// Gets/Sets the lens' first calibration table's X gain -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT3,3569"), DisplayName("2866"), Description("2866"), Browsable(true), ReadOnly(false), TypeConverter(typeof(DoubleScaleFactorConverter))]
		public double Table1XGain
		{
			get { return table1XGain; }
			set { table1XGain = value; } 
		}

		/// <summary>
		/// Gets/Sets the lens' first calibration table's Y gain -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT3,3569"), DisplayName("2867"), Description("2867"), Browsable(true), ReadOnly(false), TypeConverter(typeof(DoubleScaleFactorConverter))]
		public double Table1YGain
		{
			get { return table1YGain; }
			set { table1YGain = value; } 
		}

		/// <summary>
		/// Gets/Sets the lens' second calibration table's X gain -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT3,3569"), DisplayName("2866"), Description("2866"), Browsable(true), ReadOnly(false), TypeConverter(typeof(DoubleScaleFactorConverter))]
		public double Table2XGain
		{
			get { return table2XGain; }
			set { table2XGain = value; } 
		}

		/// <summary>
		/// Gets/Sets the lens' second calibration table's Y gain -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT3,3569"), DisplayName("2867"), Description("2867"), Browsable(true), ReadOnly(false), TypeConverter(typeof(DoubleScaleFactorConverter))]
		public double Table2YGain
		{
			get { return table2YGain; }
			set { table2YGain = value; } 
		}

		/// <summary>
		/// Gets/Sets the lens' third calibration table's X gain -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT3,3569"), DisplayName("2866"), Description("2866"), Browsable(true), ReadOnly(false), TypeConverter(typeof(DoubleScaleFactorConverter))]
		public double Table3XGain
		{
			get { return table3XGain; }
			set { table3XGain = value; } 
		}

		/// <summary>
		/// Gets/Sets the lens' third calibration table's Y gain -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT3,3569"), DisplayName("2867"), Description("2867"), Browsable(true), ReadOnly(false), TypeConverter(typeof(DoubleScaleFactorConverter))]
		public double Table3YGain
		{
			get { return table3YGain; }
			set { table3YGain = value; } 
		}

		/// <summary>
		/// Gets/Sets the lens' fourth calibration table's X gain -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT3,3569"), DisplayName("2866"), Description("2866"), Browsable(true), ReadOnly(false), TypeConverter(typeof(DoubleScaleFactorConverter))]
		public double Table4XGain
		{
			get { return table4XGain; }
			set { table4XGain = value; } 
		}

		/// <summary>
		/// Gets/Sets the lens' fourth calibration table's Y gain -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT3,3569"), DisplayName("2867"), Description("2867"), Browsable(true), ReadOnly(false), TypeConverter(typeof(DoubleScaleFactorConverter))]
		public double Table4YGain
		{
			get { return table4YGain; }
			set { table4YGain = value; } 
		}

		/// <summary>
		/// Gets/Sets the lens' first calibration table's rotation from user input -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT3,3569"), DisplayName("2385"), Description("2385"), Browsable(true), ReadOnly(false), TypeConverter(typeof(DoubleAngleConverter))]
		public double Table12DRotation
		{
			get { return table1Rotation; }
			set { table1Rotation = value; } 
		}
		/// <summary>
		/// Gets/Sets the lens' second calibration table's rotation from user input -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT3,3569"), DisplayName("2385"), Description("2385"), Browsable(true), ReadOnly(false), TypeConverter(typeof(DoubleAngleConverter))]
		public double Table22DRotation
		{
			get { return table2Rotation; }
			set { table2Rotation = value; } 
		}
		/// <summary>
		/// Gets/Sets the lens' third calibration table's rotation from user input -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT3,3569"), DisplayName("2385"), Description("2385"), Browsable(true), ReadOnly(false), TypeConverter(typeof(DoubleAngleConverter))]
		public double Table32DRotation
		{
			get { return table3Rotation; }
			set { table3Rotation = value; } 
		}
		/// <summary>
		/// Gets/Sets the lens' fourth calibration table's rotation from user input -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT3,3569"), DisplayName("2385"), Description("2385"), Browsable(true), ReadOnly(false), TypeConverter(typeof(DoubleAngleConverter))]
		public double Table42DRotation
		{
			get { return table4Rotation; }
			set { table4Rotation = value; } 
		}

		/// <summary>
		/// Gets/Sets the lens' first calibration table's rotation from combo rotation selection when rotation is set to sane preset angles (0, 90, 180, or 270 degrees) -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT3,3569"), DisplayName("2385"), Description("2385"), Browsable(true), ReadOnly(false), TypeConverter(typeof(RestrictedRotationConverter))]
		public RestrictedRotation Table13DRotation
		{
			get
			{ 
				// Convert.ToInt32 rounds to the nearest whole degree, so 89.6 becomes 90 before it
				// is matched against the enumeration.
				int val = Convert.ToInt32(table1Rotation);
				//If the value is one of these enumeration constants, return it,
				//	otherwise return 0.
				//The 0 should never really be shown anyway.
				if (Enum.IsDefined(typeof(RestrictedRotation), val))
					return (RestrictedRotation)val;
				else
					return RestrictedRotation.R0Degrees;
			}
			set { table1Rotation = (double)value; }
		}
		/// <summary>
		/// Gets/Sets the lens' *second* calibration table's rotation from combo rotation selection when rotation is set to sane preset angles (0, 90, 180, or 270 degrees) -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT3,3569"), DisplayName("2385"), Description("2385"), Browsable(true), ReadOnly(false), TypeConverter(typeof(RestrictedRotationConverter))]
		public RestrictedRotation Table23DRotation
		{
			get
			{ 
				int val = Convert.ToInt32(table2Rotation);
				//If the value is one of these enumeration constants, return it,
				//	otherwise return 0.
				//The 0 should never really be shown anyway.
				if (Enum.IsDefined(typeof(RestrictedRotation), val))
					return (RestrictedRotation)val;
				else
					return RestrictedRotation.R0Degrees;
			}
			set { table2Rotation = (double)value; }
		}
		/// <summary>
		/// Gets/Sets the lens' *third* calibration table's rotation from combo rotation selection when rotation is set to sane preset angles (0, 90, 180, or 270 degrees) -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT3,3569"), DisplayName("2385"), Description("2385"), Browsable(true), ReadOnly(false), TypeConverter(typeof(RestrictedRotationConverter))]
		public RestrictedRotation Table33DRotation
		{
			get
			{ 
				int val = Convert.ToInt32(table3Rotation);
				//If the value is one of these enumeration constants, return it,
				//	otherwise return 0.
				//The 0 should never really be shown anyway.
				if (Enum.IsDefined(typeof(RestrictedRotation), val))
					return (RestrictedRotation)val;
				else
					return RestrictedRotation.R0Degrees;
			}
			set { table3Rotation = (double)value; }
		}
		/// <summary>
		/// Gets/Sets the lens' *fourth* calibration table's rotation from combo rotation selection when rotation is set to sane preset angles (0, 90, 180, or 270 degrees) -- properties description and accessibility
		/// </summary>
		[GlobalizedCategory("CAT3,3569"), DisplayName("2385"), Description("2385"), Browsable(true), ReadOnly(false), TypeConverter(typeof(RestrictedRotationConverter))]
		public RestrictedRotation Table43DRotation
		{
			get
			{ 
				int val = Convert.ToInt32(table4Rotation);
				//If the value is one of these enumeration constants, return it,
				//	otherwise return 0.
				//The 0 should never really be shown anyway.
				if (Enum.IsDefined(typeof(RestrictedRotation), val))
					return (RestrictedRotation)val;
				else
					return RestrictedRotation.R0Degrees;
			}
			set { table4Rotation = (double)value; }
		}

		//Public methods

		/// <summary>
		/// A call by call which variable properties need serializing
		/// </summary>
		/// <param name="ACount">the calling number of variable properties</param>
		/// <returns>The building number of variable properties</returns>
		public override int NumProperties(int ACount)
		{
			// Each increment must match one record written by PropertiesToBytes, under the same
			// conditions, or the header count will not agree with the data.
			ACount++;	// CorrTablePath 
			ACount++;	// CalibrateFlag
			ACount++;	// FocalLength
			ACount++;	// KFactor
			ACount++;	// ZKFactor
			ACount++;	// IsContour
			ACount++;	// FocusShiftAFactor
			ACount++;	// FocusShiftBFactor
			ACount++;	// FocusShiftCFactor
			ACount++;	// XStretchFactor
			ACount++;	// YStretchFactor
			ACount++;	// FocusShiftXScalePlus
			ACount++;	// FocusShiftYScalePlus
			ACount++;	// FocusShiftXScaleMinus
			ACount++;	// FocusShiftYScaleMinus
			ACount++;	// ZMax
			ACount++;	// ZMin
			ACount++;	// Aperture
			ACount++;	// LensFocusType
			ACount++;	// DeflectionType
			ACount++;	// PolygonLensMaxAngle
			ACount++;	// PolygonLensScanLength
			ACount++;	// FacetCount
			ACount++;	// FacetCorrectionFlag
			//if the facets are not corrected skip these properties
			if (facetCorrectionFlag)
			{
				// Facets count only when facet correction is on, and each one adds
				// Facet.NumProperties records, matching the loop in PropertiesToBytes.
				ACount += polygonFacetCollection.Count * Facet.NumProperties();	// PolygonFacetCollection
			}
			ACount++;	// PixelPitchMax
			ACount++;	// PixelPitchMin
			ACount++;	// ScanRateMax
			ACount++;	// ScanRateMin
			ACount++;	// IndexPortNum
			ACount++;	// IndexTriggerMode
			ACount++;	// SOSPortNum
			ACount++;	// SOSTriggerMode
			ACount++;	// PolygonGalvoJumpSpeed
			ACount++;	// PolygonGalvoJumpDelay
			ACount++;	// XYMirrorSeparation
			ACount++;	// YMirrorToTargetDistance
			ACount++;	// YMirrorToHousingDistance
			ACount++;	// ObjectiveToXMirrorDistance
			ACount++;	// ObjectiveFocalLength
			ACount++;	// TranslatorShiftMin
			ACount++;	// TranslatorShiftMax
			ACount++;	// XMirrorMinAngle
			ACount++;	// XMirrorMaxAngle
			ACount++;	// YMirrorMinAngle
			ACount++;	// YMirrorMaxAngle
			ACount++;	// Table1XOffset
			ACount++;	// Table1YOffset
			ACount++;	// Table2XOffset
			ACount++;	// Table2YOffset
			ACount++;	// Table3XOffset
			ACount++;	// Table3YOffset
			ACount++;	// Table4XOffset
			ACount++;	// Table4YOffset
			ACount++;	// Table1XGain
			ACount++;	// Table1YGain
			ACount++;	// Table2XGain
			ACount++;	// Table2YGain
			ACount++;	// Table3XGain
			ACount++;	// Table3YGain
			ACount++;	// Table4XGain
			ACount++;	// Table4YGain
			ACount++;	// Table1Rotation
			ACount++;	// Table2Rotation
			ACount++;	// Table3Rotation
			ACount++;	// Table4Rotation
			// Counted only when bytes exist, which is the same condition that controls writing
			// them.
			if (corrTableBytes != null) ACount++;	// CorrTableBytes

			// Base records are counted after the lens records, in the same order that
			// PropertiesToBytes hands on to the base.
			return base.NumProperties(ACount);
		}

		/// <summary>
		/// Serializes a variable property of this class from a byte array
		/// </summary>
		/// <param name="byteArray">the byte array</param>
		/// <param name="propRecord">the property header record</param>
		/// <returns>An enumerated LECResponse</returns>
		public override LECResponse PropertyFromBytes(ref byte[] byteArray, ref LECPropertyHeader propRecord)
		{
			//If this is a Facet, handle differently.
			if (propRecord.structName.Equals("Facet"))
			{
				//The Facet index is the array rank.
				Facet lFacet = null;
				// Facet records add one facet when their rank is one past the current end, so
				// ranks are expected to arrive in ascending order with no gaps.
				if (polygonFacetCollection.Count < propRecord.arrayRank + 1)
				{
					lFacet = new Facet(); //New Facet object.
					//Add to the collection of Facets.
					polygonFacetCollection.Add(lFacet);
				}
				else
				{
					// An existing facet is updated in place, so loading into a populated
					// collection overwrites offsets rather than adding to them.
					lFacet = polygonFacetCollection[propRecord.arrayRank]; //Use the existing collection.
				}

				//Generic Facet retrieval of its properties.
				return Facet.PropertyFromBytes(ref lFacet, ref byteArray, ref propRecord);
			}

			if (propRecord.propertyName.Equals("CorrTablePath"))
			{
				// The path is read as UTF-16 over exactly size bytes, matching the UnicodeEncoding
				// used when it is written.
				corrTablePath = new UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);
				return (LECResponse.OK); 
			}
			if (propRecord.propertyName.Equals("CalibrateFlag")) 
			{ 
				// Most fields are set through their public setters, so range checks and side
				// effects, such as the KFactor to ZKFactor copy, also apply during a load.
				CalibrateFlag = BitConverter.ToBoolean(byteArray, propRecord.dataOffset); return (LECResponse.OK);
			}
			if (propRecord.propertyName.Equals("FocalLength")) 
			{ 
				FocalLength = BitConverter.ToDouble(byteArray, propRecord.dataOffset); return (LECResponse.OK);
			}
			if (propRecord.propertyName.Equals("KFactor")) 
			{ 
				KFactor = BitConverter.ToDouble(byteArray, propRecord.dataOffset); return (LECResponse.OK);
			}
			if (propRecord.propertyName.Equals("ZKFactor")) 
			{ 
				ZKFactor = BitConverter.ToDouble(byteArray, propRecord.dataOffset); return (LECResponse.OK); 
			}
			if (propRecord.propertyName.Equals("IsContour")) 
			{ 
				IsContour = BitConverter.ToBoolean(byteArray, propRecord.dataOffset); return (LECResponse.OK); 
			}
			if (propRecord.propertyName.Equals("FocusShiftAFactor")) 
			{ 
				FocusShiftAFactor = BitConverter.ToDouble(byteArray, propRecord.dataOffset); return (LECResponse.OK); 
			}
			if (propRecord.propertyName.Equals("FocusShiftBFactor")) 
			{ 
				FocusShiftBFactor = BitConverter.ToDouble(byteArray, propRecord.dataOffset); return (LECResponse.OK); 
			}
			if (propRecord.propertyName.Equals("FocusShiftCFactor")) 
			{ 
				FocusShiftCFactor = BitConverter.ToDouble(byteArray, propRecord.dataOffset); return (LECResponse.OK);
			}
			if (propRecord.propertyName.Equals("XStretchFactor")) 
			{ 
				XStretchFactor = BitConverter.ToDouble(byteArray, propRecord.dataOffset); return (LECResponse.OK); 
			}
			if (propRecord.propertyName.Equals("YStretchFactor")) 
			{ 
				YStretchFactor = BitConverter.ToDouble(byteArray, propRecord.dataOffset); return (LECResponse.OK); 
			}
			if (propRecord.propertyName.Equals("FocusShiftXScalePlus")) 
			{ 
				FocusShiftXScalePlus = BitConverter.ToDouble(byteArray, propRecord.dataOffset); return (LECResponse.OK); 
			}
			if (propRecord.propertyName.Equals("FocusShiftYScalePlus")) 
			{ 
				FocusShiftYScalePlus = BitConverter.ToDouble(byteArray, propRecord.dataOffset); return (LECResponse.OK); 
			}
			if (propRecord.propertyName.Equals("FocusShiftXScaleMinus")) 
			{ 
				FocusShiftXScaleMinus = BitConverter.ToDouble(byteArray, propRecord.dataOffset); return (LECResponse.OK); 
			}
			if (propRecord.propertyName.Equals("FocusShiftYScaleMinus")) 
			{ 
				FocusShiftYScaleMinus = BitConverter.ToDouble(byteArray, propRecord.dataOffset);  return (LECResponse.OK); 
			}
			if (propRecord.propertyName.Equals("ZMax")) 
			{ 
				ZMax = BitConverter.ToDouble(byteArray, propRecord.dataOffset); return (LECResponse.OK); 
			}
			if (propRecord.propertyName.Equals("ZMin")) 
			{ 
				ZMin = BitConverter.ToDouble(byteArray, propRecord.dataOffset); return (LECResponse.OK); 
			}
			if (propRecord.propertyName.Equals("Aperture")) 
			{ 
				Aperture = BitConverter.ToDouble(byteArray, propRecord.dataOffset);  return (LECResponse.OK); 
			}
			if (propRecord.propertyName.Equals("ZMode")) 
			{ 
				// The lens type is stored under the record name ZMode, not LensFocusType.
				LensFocusType = (LensSystemType)(BitConverter.ToInt32(byteArray, propRecord.dataOffset));  return (LECResponse.OK);
			}
			if (propRecord.propertyName.Equals("DeflectionType")) 
			{ 
				DeflectionType = (DeflectionSystemType)(BitConverter.ToInt32(byteArray, propRecord.dataOffset));  return (LECResponse.OK);
			}
			if (propRecord.propertyName.Equals("PolygonLensMaxAngle")) 
			{ 
				PolygonLensMaxAngle = BitConverter.ToDouble(byteArray, propRecord.dataOffset);  return (LECResponse.OK);
			}
			if (propRecord.propertyName.Equals("PolygonLensScanLength")) 
			{ 
				PolygonLensScanLength = BitConverter.ToDouble(byteArray, propRecord.dataOffset);  return (LECResponse.OK); 
			}
			if (propRecord.propertyName.Equals("FacetCount")) 
			{
				//set value manually to avoid init-ing the FacetCollection
				facetCount = BitConverter.ToInt32(byteArray, propRecord.dataOffset);  return (LECResponse.OK); 
			}
			if (propRecord.propertyName.Equals("FacetCorrectionFlag")) 
			{ 
				// Set directly so that turning the flag on does not create default facets on top
				// of the ones being loaded.
				facetCorrectionFlag = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);  return (LECResponse.OK);
			}
			if (propRecord.propertyName.Equals("PixelPitchMax")) 
			{ 
				PixelPitchMax = BitConverter.ToDouble(byteArray, propRecord.dataOffset);  return (LECResponse.OK);
			}
			if (propRecord.propertyName.Equals("PixelPitchMin")) 
			{ 
				PixelPitchMin = BitConverter.ToDouble(byteArray, propRecord.dataOffset);  return (LECResponse.OK);
			}
			if (propRecord.propertyName.Equals("ScanRateMax")) 
			{ 
				ScanRateMax = BitConverter.ToDouble(byteArray, propRecord.dataOffset);  return (LECResponse.OK);
			}
			if (propRecord.propertyName.Equals("ScanRateMin")) 
			{ 
				ScanRateMin = BitConverter.ToDouble(byteArray, propRecord.dataOffset);   return (LECResponse.OK); 
			}
			if (propRecord.propertyName.Equals("IndexTriggerMode")) 
			{ 
				IndexStartTriggerMode = (TriggerMode)(BitConverter.ToInt32(byteArray, propRecord.dataOffset));  return (LECResponse.OK);
			}
			if (propRecord.propertyName.Equals("IndexPortNum")) 
			{ 
				IndexPortNum = (UserInputPort)(BitConverter.ToInt32(byteArray, propRecord.dataOffset));  return (LECResponse.OK);
			}
			if (propRecord.propertyName.Equals("SOSTriggerMode")) 
			{ 
				SOSStartTriggerMode = (TriggerMode)(BitConverter.ToInt32(byteArray, propRecord.dataOffset)); return (LECResponse.OK);
			}
			if (propRecord.propertyName.Equals("SOSPortNum")) 
			{ 
				SOSPortNum = (UserInputPort)(BitConverter.ToInt32(byteArray, propRecord.dataOffset)); return (LECResponse.OK);
			}
			if (propRecord.propertyName.Equals("PolygonGalvoJumpSpeed")) 
			{ 
				PolygonGalvoJumpSpeed = BitConverter.ToDouble(byteArray, propRecord.dataOffset); return (LECResponse.OK);
			}
			if (propRecord.propertyName.Equals("PolygonGalvoJumpDelay")) 
			{ 
				PolygonGalvoJumpDelay = BitConverter.ToInt32(byteArray, propRecord.dataOffset); return (LECResponse.OK);
			}
			if (propRecord.propertyName.Equals("XYMirrorSeparation")) 
			{ 
				XYMirrorSeparation = BitConverter.ToDouble(byteArray, propRecord.dataOffset); return (LECResponse.OK);
			}
			if (propRecord.propertyName.Equals("YMirrorToTargetDistance")) 
			{ 
				YMirrorToTargetDistance = BitConverter.ToDouble(byteArray, propRecord.dataOffset);  return (LECResponse.OK);
			}
			if (propRecord.propertyName.Equals("YMirrorToHousingDistance")) 
			{ 
				YMirrorToHousingDistance = BitConverter.ToDouble(byteArray, propRecord.dataOffset);  return (LECResponse.OK);
			}
			if (propRecord.propertyName.Equals("ObjectiveToXMirrorDistance")) 
			{ 
				ObjectiveToXMirrorDistance = BitConverter.ToDouble(byteArray, propRecord.dataOffset); return (LECResponse.OK);
			}
			if (propRecord.propertyName.Equals("ObjectiveFocalLength")) 
			{
				ObjectiveFocalLength = BitConverter.ToDouble(byteArray, propRecord.dataOffset);  return (LECResponse.OK); 
			}
			if (propRecord.propertyName.Equals("TranslatorShiftMin")) 
			{ 
				TranslatorShiftMin = BitConverter.ToDouble(byteArray, propRecord.dataOffset);  return (LECResponse.OK);
			}
			if (propRecord.propertyName.Equals("TranslatorShiftMax")) 
			{
				TranslatorShiftMax = BitConverter.ToDouble(byteArray, propRecord.dataOffset);  return (LECResponse.OK); 
			}
			if (propRecord.propertyName.Equals("XMirrorMinAngle")) 
			{ 
				XMirrorMinAngle = BitConverter.ToDouble(byteArray, propRecord.dataOffset);  return (LECResponse.OK);
			}
			if (propRecord.propertyName.Equals("XMirrorMaxAngle")) 
			{ 
				XMirrorMaxAngle = BitConverter.ToDouble(byteArray, propRecord.dataOffset);  return (LECResponse.OK);
			}
			if (propRecord.propertyName.Equals("YMirrorMinAngle")) 
			{ 
				YMirrorMinAngle = BitConverter.ToDouble(byteArray, propRecord.dataOffset);  return (LECResponse.OK);
			}
			if (propRecord.propertyName.Equals("YMirrorMaxAngle")) 
			{ 
				YMirrorMaxAngle = BitConverter.ToDouble(byteArray, propRecord.dataOffset);  return (LECResponse.OK);
			}
			if (propRecord.propertyName.Equals("Table1XOffset")) 
			{
				// Offset records hold the scaled double and are converted back to raw units
				// with the kFactor loaded so far.
				table1XOffset = (int)Math.Round(BitConverter.ToDouble(byteArray, propRecord.dataOffset) * kFactor / 1000);  return (LECResponse.OK); 
			}
			if (propRecord.propertyName.Equals("Table1YOffset")) 
			{
				table1YOffset = (int)Math.Round(BitConverter.ToDouble(byteArray, propRecord.dataOffset) * kFactor / 1000);  return (LECResponse.OK); 
			}
			if (propRecord.propertyName.Equals("Table2XOffset")) 
			{
				table2XOffset = (int)Math.Round(BitConverter.ToDouble(byteArray, propRecord.dataOffset) * kFactor / 1000);  return (LECResponse.OK); 
			}
			if (propRecord.propertyName.Equals("Table2YOffset")) 
			{
				table2YOffset = (int)Math.Round(BitConverter.ToDouble(byteArray, propRecord.dataOffset) * kFactor / 1000);  return (LECResponse.OK); 
			}
			if (propRecord.propertyName.Equals("Table3XOffset")) 
			{
				table3XOffset = (int)Math.Round(BitConverter.ToDouble(byteArray, propRecord.dataOffset) * kFactor / 1000);  return (LECResponse.OK); 
			}
			if (propRecord.propertyName.Equals("Table3YOffset")) 
			{
				table3YOffset = (int)Math.Round(BitConverter.ToDouble(byteArray, propRecord.dataOffset) * kFactor / 1000);  return (LECResponse.OK); 
			}
			if (propRecord.propertyName.Equals("Table4XOffset")) 
			{
				table4XOffset = (int)Math.Round(BitConverter.ToDouble(byteArray, propRecord.dataOffset) * kFactor / 1000);  return (LECResponse.OK); 
			}
			if (propRecord.propertyName.Equals("Table4YOffset")) 
			{
				table4YOffset = (int)Math.Round(BitConverter.ToDouble(byteArray, propRecord.dataOffset) * kFactor / 1000);  return (LECResponse.OK); 
			}
			if (propRecord.propertyName.Equals("Table1XGain")) 
			{ 
				Table1XGain = BitConverter.ToDouble(byteArray, propRecord.dataOffset);  return (LECResponse.OK);
			}
			if (propRecord.propertyName.Equals("Table1YGain")) 
			{ 
				Table1YGain = BitConverter.ToDouble(byteArray, propRecord.dataOffset);  return (LECResponse.OK);
			}
			if (propRecord.propertyName.Equals("Table2XGain")) 
			{ 
				Table2XGain = BitConverter.ToDouble(byteArray, propRecord.dataOffset);  return (LECResponse.OK);
			}
			if (propRecord.propertyName.Equals("Table2YGain")) 
			{ 
				Table2YGain = BitConverter.ToDouble(byteArray, propRecord.dataOffset);  return (LECResponse.OK);
			}
			if (propRecord.propertyName.Equals("Table3XGain")) 
			{ 
				Table3XGain = BitConverter.ToDouble(byteArray, propRecord.dataOffset);  return (LECResponse.OK);
			}
			if (propRecord.propertyName.Equals("Table3YGain")) 
			{ 
				Table3YGain = BitConverter.ToDouble(byteArray, propRecord.dataOffset);  return (LECResponse.OK);
			}
			if (propRecord.propertyName.Equals("Table4XGain")) 
			{ 
				Table4XGain = BitConverter.ToDouble(byteArray, propRecord.dataOffset);  return (LECResponse.OK);
			}
			if (propRecord.propertyName.Equals("Table4YGain")) 
			{ 
				Table4YGain = BitConverter.ToDouble(byteArray, propRecord.dataOffset); return (LECResponse.OK);
			}
			if (propRecord.propertyName.Equals("Table1Rotation")) 
			{ 
				// Rotations are assigned directly so that any angle is kept, not only the preset ones.
				table1Rotation = BitConverter.ToDouble(byteArray, propRecord.dataOffset);  return (LECResponse.OK);
			}
			if (propRecord.propertyName.Equals("Table2Rotation")) 
			{ 
				table2Rotation = BitConverter.ToDouble(byteArray, propRecord.dataOffset);  return (LECResponse.OK);
			}
			if (propRecord.propertyName.Equals("Table3Rotation")) 
			{ 
				table3Rotation = BitConverter.ToDouble(byteArray, propRecord.dataOffset);  return (LECResponse.OK);
			}
			if (propRecord.propertyName.Equals("Table4Rotation")) 
			{ 
				table4Rotation = BitConverter.ToDouble(byteArray, propRecord.dataOffset);  return (LECResponse.OK);
			}
			if (propRecord.propertyName.Equals("CorrTableBytes")) 
			{ 
				corrTableBytes = new byte[propRecord.size];
				Array.Copy(byteArray, propRecord.dataOffset, corrTableBytes, 0, propRecord.size);  return (LECResponse.OK);
			}
			// Names not handled here go to the base class, which decides what an unknown record
			// returns.
			return base.PropertyFromBytes(ref byteArray, ref propRecord);
		}

		/// <summary>
		/// Serializes a variable property of this class to a byte array
		/// </summary>
		/// <param name="byteArray">the byte array</param>
		/// <param name="structName">the name of the object's class</param>
		/// <param name="arrayRank">the array (if this object is part of a collection) index of this object</param>
		/// <param name="jumpTableStart">the offset of the serialized object's jumptable</param>
		/// <param name="propertiesStart">the offset of the serialized object's properties</param>
		/// <param name="numProperties">the number of serialized object's properties</param>
		/// <returns></returns>
		public override int PropertiesToBytes(ref byte[] byteArray, string structName,
			int arrayRank, ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
		{
			byte[] propByteArray = null;

			// Writes only the file name returned by CorrTablePath, so a reload gets back a name
			// without its directory.
			propByteArray = new UnicodeEncoding().GetBytes(CorrTablePath);
			objutils.GetPropertyHeaders(ref byteArray, structName, "CorrTablePath", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(CalibrateFlag);
			objutils.GetPropertyHeaders(ref byteArray, structName, "CalibrateFlag", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(FocalLength);
			objutils.GetPropertyHeaders(ref byteArray, structName, "FocalLength", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(KFactor);
			objutils.GetPropertyHeaders(ref byteArray, structName, "KFactor", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(ZKFactor);
			objutils.GetPropertyHeaders(ref byteArray, structName, "ZKFactor", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(IsContour);
			objutils.GetPropertyHeaders(ref byteArray, structName, "IsContour", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(FocusShiftAFactor);
			objutils.GetPropertyHeaders(ref byteArray, structName, "FocusShiftAFactor", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(FocusShiftBFactor);
			objutils.GetPropertyHeaders(ref byteArray, structName, "FocusShiftBFactor", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(FocusShiftCFactor);
			objutils.GetPropertyHeaders(ref byteArray, structName, "FocusShiftCFactor", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(XStretchFactor);
			objutils.GetPropertyHeaders(ref byteArray, structName, "XStretchFactor", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(YStretchFactor);
			objutils.GetPropertyHeaders(ref byteArray, structName, "YStretchFactor", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(FocusShiftXScalePlus);
			objutils.GetPropertyHeaders(ref byteArray, structName, "FocusShiftXScalePlus", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(FocusShiftYScalePlus);
			objutils.GetPropertyHeaders(ref byteArray, structName, "FocusShiftYScalePlus", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(FocusShiftXScaleMinus);
			objutils.GetPropertyHeaders(ref byteArray, structName, "FocusShiftXScaleMinus", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(FocusShiftYScaleMinus);
			objutils.GetPropertyHeaders(ref byteArray, structName, "FocusShiftYScaleMinus", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(ZMax);
			objutils.GetPropertyHeaders(ref byteArray, structName, "ZMax", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(ZMin);
			objutils.GetPropertyHeaders(ref byteArray, structName, "ZMin", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(Aperture);
			objutils.GetPropertyHeaders(ref byteArray, structName, "Aperture", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes((int)LensFocusType);
			// Record names here must match the strings in PropertyFromBytes exactly; the lens type
			// is written as ZMode.
			objutils.GetPropertyHeaders(ref byteArray, structName, "ZMode", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes((int)DeflectionType);
			objutils.GetPropertyHeaders(ref byteArray, structName, "DeflectionType", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(PolygonLensMaxAngle);
			objutils.GetPropertyHeaders(ref byteArray, structName, "PolygonLensMaxAngle", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(PolygonLensScanLength);
			objutils.GetPropertyHeaders(ref byteArray, structName, "PolygonLensScanLength", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(FacetCount);
			objutils.GetPropertyHeaders(ref byteArray, structName, "FacetCount", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(FacetCorrectionFlag);
			objutils.GetPropertyHeaders(ref byteArray, structName, "FacetCorrectionFlag", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			
			// Facets are written with the struct name Facet and their index as the array rank,
			// which is how PropertyFromBytes finds them.
			if (facetCorrectionFlag) //only when flag is on
			{
				for (int i = 0; i < polygonFacetCollection.Count; i++)
				{
					Facet f = polygonFacetCollection[i];
					Facet.PropertiesToBytes(ref f, ref byteArray, "Facet", i, ref jumpTableStart, ref propertiesStart, ref numProperties);
				}
			}
			propByteArray = BitConverter.GetBytes(PixelPitchMax);
			objutils.GetPropertyHeaders(ref byteArray, structName, "PixelPitchMax", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(PixelPitchMin);
			objutils.GetPropertyHeaders(ref byteArray, structName, "PixelPitchMin", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(ScanRateMax);
			objutils.GetPropertyHeaders(ref byteArray, structName, "ScanRateMax", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(ScanRateMin);
			objutils.GetPropertyHeaders(ref byteArray, structName, "ScanRateMin", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes((int)IndexPortNum);
			objutils.GetPropertyHeaders(ref byteArray, structName, "IndexPortNum", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes((int)IndexStartTriggerMode);
			objutils.GetPropertyHeaders(ref byteArray, structName, "IndexTriggerMode", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes((int)SOSPortNum);
			objutils.GetPropertyHeaders(ref byteArray, structName, "SOSPortNum", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes((int)SOSStartTriggerMode);
			objutils.GetPropertyHeaders(ref byteArray, structName, "SOSTriggerMode", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(PolygonGalvoJumpSpeed);
			// These two records are written with array rank 0 instead of the caller's arrayRank.
			objutils.GetPropertyHeaders(ref byteArray, structName, "PolygonGalvoJumpSpeed", ref propByteArray, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(PolygonGalvoJumpDelay);
			objutils.GetPropertyHeaders(ref byteArray, structName, "PolygonGalvoJumpDelay", ref propByteArray, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(XYMirrorSeparation);
			objutils.GetPropertyHeaders(ref byteArray, structName, "XYMirrorSeparation", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(YMirrorToTargetDistance);
			objutils.GetPropertyHeaders(ref byteArray, structName, "YMirrorToTargetDistance", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(YMirrorToHousingDistance);
			objutils.GetPropertyHeaders(ref byteArray, structName, "YMirrorToHousingDistance", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(ObjectiveToXMirrorDistance);
			objutils.GetPropertyHeaders(ref byteArray, structName, "ObjectiveToXMirrorDistance", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(ObjectiveFocalLength);
			objutils.GetPropertyHeaders(ref byteArray, structName, "ObjectiveFocalLength", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(TranslatorShiftMin);
			objutils.GetPropertyHeaders(ref byteArray, structName, "TranslatorShiftMin", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(TranslatorShiftMax);
			objutils.GetPropertyHeaders(ref byteArray, structName, "TranslatorShiftMax", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(XMirrorMinAngle);
			objutils.GetPropertyHeaders(ref byteArray, structName, "XMirrorMinAngle", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(XMirrorMaxAngle);
			objutils.GetPropertyHeaders(ref byteArray, structName, "XMirrorMaxAngle", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(YMirrorMinAngle);
			objutils.GetPropertyHeaders(ref byteArray, structName, "YMirrorMinAngle", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(YMirrorMaxAngle);
			objutils.GetPropertyHeaders(ref byteArray, structName, "YMirrorMaxAngle", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			// Offset properties are doubles, so this writes eight bytes of the scaled value.
			propByteArray = BitConverter.GetBytes(Table1XOffset);
			objutils.GetPropertyHeaders(ref byteArray, structName, "Table1XOffset", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(Table1YOffset);
			objutils.GetPropertyHeaders(ref byteArray, structName, "Table1YOffset", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(Table2XOffset);
			objutils.GetPropertyHeaders(ref byteArray, structName, "Table2XOffset", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(Table2YOffset);
			objutils.GetPropertyHeaders(ref byteArray, structName, "Table2YOffset", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(Table3XOffset);
			objutils.GetPropertyHeaders(ref byteArray, structName, "Table3XOffset", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(Table3YOffset);
			objutils.GetPropertyHeaders(ref byteArray, structName, "Table3YOffset", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(Table4XOffset);
			objutils.GetPropertyHeaders(ref byteArray, structName, "Table4XOffset", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(Table4YOffset);
			objutils.GetPropertyHeaders(ref byteArray, structName, "Table4YOffset", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(Table1XGain);
			objutils.GetPropertyHeaders(ref byteArray, structName, "Table1XGain", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(Table1YGain);
			objutils.GetPropertyHeaders(ref byteArray, structName, "Table1YGain", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(Table2XGain);
			objutils.GetPropertyHeaders(ref byteArray, structName, "Table2XGain", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(Table2YGain);
			objutils.GetPropertyHeaders(ref byteArray, structName, "Table2YGain", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(Table3XGain);
			objutils.GetPropertyHeaders(ref byteArray, structName, "Table3XGain", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(Table3YGain);
			objutils.GetPropertyHeaders(ref byteArray, structName, "Table3YGain", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(Table4XGain);
			objutils.GetPropertyHeaders(ref byteArray, structName, "Table4XGain", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(Table4YGain);
			objutils.GetPropertyHeaders(ref byteArray, structName, "Table4YGain", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			// The raw rotation fields are written because the 2D and 3D rotation properties are
			// two views of the same four fields.
			propByteArray = BitConverter.GetBytes(table1Rotation);
			objutils.GetPropertyHeaders(ref byteArray, structName, "Table1Rotation", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(table2Rotation);
			objutils.GetPropertyHeaders(ref byteArray, structName, "Table2Rotation", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(table3Rotation);
			objutils.GetPropertyHeaders(ref byteArray, structName, "Table3Rotation", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			propByteArray = BitConverter.GetBytes(table4Rotation);
			objutils.GetPropertyHeaders(ref byteArray, structName, "Table4Rotation", ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			//Save Correction Table byte array (if it exists)
			if (corrTableBytes != null)
			{
				propByteArray = corrTableBytes;
				objutils.GetPropertyHeaders(ref byteArray, structName, "CorrTableBytes",
					ref propByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			}

			// Base records follow the lens records; the order must match NumProperties.
			return base.PropertiesToBytes(ref byteArray, structName, arrayRank, ref jumpTableStart,
				ref propertiesStart, ref numProperties);
		}

		/// <summary>
		/// Manages which properties are to be browsable and which are not
		/// Note: it is the overriden method.  It always calls the base's method
		/// to insure that the base's prpoerties are properly manipulated too.
		/// </summary>
		public override void ManageBrowsableProps()
		{
			//sets the language strings for all units
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("FieldSize", 
				LocStr.GetLocStr(485) + LECLibrary.DisplayUnitsString, ref instanceProperties);
			// Unit suffixes are added at runtime from LECLibrary so that the labels follow the
			// chosen display units.
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("FocalLength", 
				LocStr.GetLocStr(1046) + LECLibrary.DisplayUnitsString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("KFactor", 
				LocStr.GetLocStr(1691) + LECLibrary.DisplayKFactorString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("Aperture", 
				LocStr.GetLocStr(487) + LECLibrary.DisplayUnitsString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("PolygonLensMaxAngle",
				LocStr.GetLocStr(4009) + LECLibrary.DisplayDegreesString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("PolygonLensScanLength",
				LocStr.GetLocStr(4017) + LECLibrary.DisplayUnitsString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("PolygonDutyCycle",
				LocStr.GetLocStr(4010) + LECLibrary.DisplayPercentString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("PixelPitchMax",
				LocStr.GetLocStr(3927) + LECLibrary.DisplayUnitsString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("PixelPitchMin",
				LocStr.GetLocStr(3926) + LECLibrary.DisplayUnitsString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("ScanRateMax",
				LocStr.GetLocStr(3929) + " ( " + LocStr.GetLocStr(4015) + " )", ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("ScanRateMin",
				LocStr.GetLocStr(3928) + " ( " + LocStr.GetLocStr(4015) + " )", ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("PolygonFacetCollection",
				LocStr.GetLocStr(4259) + LECLibrary.DisplayUnitsString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("PolygonGalvoJumpSpeed",
				LocStr.GetLocStr(363) + LECLibrary.DisplaySpeedString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("PolygonGalvoJumpDelay",
				LocStr.GetLocStr(364) + LECLibrary.DisplayMicrosecondsString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("YMirrorToTargetDistance",
				LocStr.GetLocStr(3549) + LECLibrary.DisplayUnitsString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("YMirrorToHousingDistance",
				LocStr.GetLocStr(4360) + LECLibrary.DisplayUnitsString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("ObjectiveToXMirrorDistance",
				LocStr.GetLocStr(3550) + LECLibrary.DisplayUnitsString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("ObjectiveFocalLength",
				LocStr.GetLocStr(3551) + LECLibrary.DisplayUnitsString, ref instanceProperties);
			// ZKFactor gets label 4197 for unit plane lenses and 3560 for all other types.
			if (LensFocusType == LensSystemType.UnitPlaneCorrection ||
				LensFocusType == LensSystemType.UnitPlaneNoCorrection)
				GlobalizedPropertyDescriptor.SetPropertyDisplayName("ZKFactor",
					LocStr.GetLocStr(4197) + LECLibrary.DisplayKFactorString, ref instanceProperties);
			else
				GlobalizedPropertyDescriptor.SetPropertyDisplayName("ZKFactor",
					LocStr.GetLocStr(3560) + LECLibrary.DisplayKFactorString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("XStretchFactor",
				LocStr.GetLocStr(4213) + LECLibrary.DisplayStretchString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("YStretchFactor",
				LocStr.GetLocStr(4214) + LECLibrary.DisplayStretchString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("ZMax",
				LocStr.GetLocStr(3641) + LECLibrary.DisplayUnitsString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("ZMin",
				LocStr.GetLocStr(3642) + LECLibrary.DisplayUnitsString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("TranslatorShiftMin",
				LocStr.GetLocStr(3552) + LECLibrary.DisplayUnitsString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("TranslatorShiftMax",
				LocStr.GetLocStr(3553) + LECLibrary.DisplayUnitsString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("XMirrorMinAngle",
				LocStr.GetLocStr(3554) + LECLibrary.DisplayDegreesString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("XMirrorMaxAngle",
				LocStr.GetLocStr(3555) + LECLibrary.DisplayDegreesString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("YMirrorMinAngle",
				LocStr.GetLocStr(3556) + LECLibrary.DisplayDegreesString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("YMirrorMaxAngle",
				LocStr.GetLocStr(3557) + LECLibrary.DisplayDegreesString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("Table1XOffset",
				LocStr.GetLocStr(1209) + LECLibrary.DisplayUnitsString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("Table1YOffset",
				LocStr.GetLocStr(1210) + LECLibrary.DisplayUnitsString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("Table2XOffset",
				LocStr.GetLocStr(1209) + LECLibrary.DisplayUnitsString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("Table2YOffset",
				LocStr.GetLocStr(1210) + LECLibrary.DisplayUnitsString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("Table3XOffset",
				LocStr.GetLocStr(1209) + LECLibrary.DisplayUnitsString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("Table3YOffset",
				LocStr.GetLocStr(1210) + LECLibrary.DisplayUnitsString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("Table4XOffset",
				LocStr.GetLocStr(1209) + LECLibrary.DisplayUnitsString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("Table4YOffset",
				LocStr.GetLocStr(1210) + LECLibrary.DisplayUnitsString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("Table12DRotation",
				LocStr.GetLocStr(2385) + LECLibrary.DisplayDegreesString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("Table22DRotation",
				LocStr.GetLocStr(2385) + LECLibrary.DisplayDegreesString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("Table32DRotation",
				LocStr.GetLocStr(2385) + LECLibrary.DisplayDegreesString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("Table42DRotation",
				LocStr.GetLocStr(2385) + LECLibrary.DisplayDegreesString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("Table13DRotation",
				LocStr.GetLocStr(2385) + LECLibrary.DisplayDegreesString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("Table23DRotation",
				LocStr.GetLocStr(2385) + LECLibrary.DisplayDegreesString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("Table33DRotation",
				LocStr.GetLocStr(2385) + LECLibrary.DisplayDegreesString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("Table43DRotation",
				LocStr.GetLocStr(2385) + LECLibrary.DisplayDegreesString, ref instanceProperties);
			//Now handle accessibility and browsability.
			//No Lens file loaded (ie brand new, no settings, no defaults loaded)
			if (displayName.Equals(string.Empty) ||
				corrTablePath.Equals(string.Empty))
			{
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DisplayName", true, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CurrentFilePath", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CorrTablePath", true, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FieldSize", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FocalLength", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("KFactor", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Aperture", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LensFocusType", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DeflectionType", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PolygonLensMaxAngle", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PolygonLensScanLength", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FacetCount", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FacetCorrectionFlag", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PolygonFacetCollection", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PolygonDutyCycle", false, ref instanceProperties);
				// PixelPitch is not a property of this class; the call is made anyway.
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PixelPitch", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PixelPitchMax", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PixelPitchMin", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ScanRateMax", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ScanRateMin", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("IndexStartTriggerMode", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("IndexPortNum", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SOSPortNum", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SOSStartTriggerMode", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PolygonGalvoJumpSpeed", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PolygonGalvoJumpDelay", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XYMirrorSeparation", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YMirrorToTargetDistance", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YMirrorToHousingDistance", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ObjectiveToXMirrorDistance", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ObjectiveFocalLength", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ZKFactor", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FocusShiftAFactor", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FocusShiftBFactor", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FocusShiftCFactor", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XStretchFactor", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YStretchFactor", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FocusShiftXScalePlus", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FocusShiftYScalePlus", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FocusShiftXScaleMinus", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FocusShiftYScaleMinus", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ZMax", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ZMin", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("TranslatorShiftMin", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("TranslatorShiftMax", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XMirrorMinAngle", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XMirrorMaxAngle", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YMirrorMinAngle", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YMirrorMaxAngle", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CalibrateFlag", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table1XOffset", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table1YOffset", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table2XOffset", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table2YOffset", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table3XOffset", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table3YOffset", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table4XOffset", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table4YOffset", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table1XGain", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table1YGain", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table2XGain", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table2YGain", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table3XGain", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table3YGain", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table4XGain", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table4YGain", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table12DRotation", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table22DRotation", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table32DRotation", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table42DRotation", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table13DRotation", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table23DRotation", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table33DRotation", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table43DRotation", false, ref instanceProperties);

				//return without doing further editing.
				return;
			}
			//Lens file loaded.
			//Cache certain key properties.
			bool lLensIs2D = (LensFocusType == LensSystemType.NoZModeInstalled);
			// The product code is global, so the same lens shows different fields depending on
			// which product is running.
			bool lProductIsMS5 = (LECLibrary.ProductCode == WinLaseProductCode.MarkingStation5);
			bool lIsGalvoSystem = (DeflectionType == DeflectionSystemType.TwoDee);
			bool lIsPolygonSystem = (DeflectionType == DeflectionSystemType.Polygon);

			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DisplayName", true, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CurrentFilePath", false, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CorrTablePath", true, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FieldSize", true, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FocalLength", lLensIs2D && !lProductIsMS5, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("KFactor", !lIsGalvoSystem, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Aperture", !lProductIsMS5, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LensFocusType",!lProductIsMS5, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DeflectionType",true, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PolygonLensMaxAngle", lProductIsMS5, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PolygonLensScanLength", lProductIsMS5, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FacetCount", lProductIsMS5, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FacetCorrectionFlag", lIsPolygonSystem, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PolygonFacetCollection", lIsPolygonSystem && FacetCorrectionFlag, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PolygonDutyCycle", lProductIsMS5, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PixelPitchMax", lProductIsMS5, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PixelPitchMin", lProductIsMS5, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ScanRateMax", lProductIsMS5, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ScanRateMin", lProductIsMS5, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("IndexStartTriggerMode", lProductIsMS5, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("IndexPortNum", lProductIsMS5, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SOSPortNum", lProductIsMS5, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SOSStartTriggerMode", lProductIsMS5, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PolygonGalvoJumpSpeed", lProductIsMS5, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PolygonGalvoJumpDelay", lProductIsMS5, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CalibrateFlag", !lIsGalvoSystem, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XYMirrorSeparation", LensFocusType == LensSystemType.ZModeNone, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YMirrorToTargetDistance", LensFocusType == LensSystemType.ZModeNone, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YMirrorToHousingDistance", LensFocusType == LensSystemType.ZModeNone, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ObjectiveToXMirrorDistance", LensFocusType == LensSystemType.ZModeNone, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ObjectiveFocalLength", LensFocusType == LensSystemType.ZModeNone, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("TranslatorShiftMin", LensFocusType == LensSystemType.ZModeNone, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("TranslatorShiftMax", LensFocusType == LensSystemType.ZModeNone, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ZKFactor",
				LensFocusType == LensSystemType.UnitPlaneNoCorrection ||
				LensFocusType == LensSystemType.UnitPlaneCorrection ||
				LensFocusType == LensSystemType.WaterEtch, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FocusShiftAFactor",
				LensFocusType == LensSystemType.UnitPlaneCorrection ||
				LensFocusType == LensSystemType.UnitPlaneNoCorrection, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FocusShiftBFactor",
				LensFocusType == LensSystemType.UnitPlaneNoCorrection, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FocusShiftCFactor",
				LensFocusType == LensSystemType.UnitPlaneCorrection ||
				LensFocusType == LensSystemType.UnitPlaneNoCorrection, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XStretchFactor",
				LensFocusType == LensSystemType.WaterEtch ||
				LensFocusType == LensSystemType.UnitPlaneCorrection ||
				LensFocusType == LensSystemType.UnitPlaneNoCorrection ||
				LensFocusType == LensSystemType.DynamicUnitPlaneCorrection, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YStretchFactor", 
				LensFocusType == LensSystemType.WaterEtch ||
				LensFocusType == LensSystemType.UnitPlaneCorrection ||
				LensFocusType == LensSystemType.UnitPlaneNoCorrection ||
				LensFocusType == LensSystemType.DynamicUnitPlaneCorrection, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FocusShiftXScalePlus",
				LensFocusType == LensSystemType.UnitPlaneCorrection, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FocusShiftYScalePlus",
				LensFocusType == LensSystemType.UnitPlaneCorrection, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FocusShiftXScaleMinus",
				LensFocusType == LensSystemType.UnitPlaneCorrection, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FocusShiftYScaleMinus",
				LensFocusType == LensSystemType.UnitPlaneCorrection, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ZMax",
				LensFocusType == LensSystemType.UnitPlaneCorrection ||
				LensFocusType == LensSystemType.UnitPlaneNoCorrection, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ZMin",
				LensFocusType == LensSystemType.UnitPlaneCorrection ||
				LensFocusType == LensSystemType.UnitPlaneNoCorrection, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XMirrorMinAngle",
				LensFocusType == LensSystemType.ZModeNone, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XMirrorMaxAngle",
				LensFocusType == LensSystemType.ZModeNone, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YMirrorMinAngle",
				LensFocusType == LensSystemType.ZModeNone, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YMirrorMaxAngle",
				LensFocusType == LensSystemType.ZModeNone, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table1XOffset",
				CalibrateFlag && !lProductIsMS5, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table1YOffset",
				CalibrateFlag && !lIsGalvoSystem, ref instanceProperties);
			// Tables 2 to 4 are always hidden once a lens is loaded, even though they are still
			// saved and compared.
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table2XOffset",
				false, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table2YOffset",
				false, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table3XOffset",
				false, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table3YOffset",
				false, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table4XOffset",
				false, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table4YOffset",
				false, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table1XGain",
				CalibrateFlag && !lProductIsMS5, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table1YGain",
				CalibrateFlag && !lIsGalvoSystem, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table2XGain",
				false, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table2YGain",
				false, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table3XGain",
				false, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table3YGain",
				false, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table4XGain",
				false, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table4YGain",
				false, ref instanceProperties);
			// The free-angle rotation is shown only for lenses that are not 2D, and the preset
			// combo only for 2D lenses, so at most one of the two table 1 rotation editors is
			// visible.
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table12DRotation",
				CalibrateFlag && !lLensIs2D && !lProductIsMS5, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table22DRotation",
				false, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table32DRotation",
				false, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table42DRotation",
				false, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table13DRotation",
				CalibrateFlag && lLensIs2D, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table23DRotation",
				false, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table33DRotation",
				false, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Table43DRotation",
				false, ref instanceProperties);


			//Now call the base's method which will also insure the base's properties
			//are also properly managed.
			base.ManageBrowsableProps();
		}

		/// <summary>
		/// Saves the LensConfig object to an XML description data file
		/// </summary>
		/// <param name="fileName">path to the XML file</param>
		/// <returns>An enumerated LECResponse</returns>
		public override LECResponse ToXML(string fileName)
		{
			//overrides base implementation to include Lens items
			StreamWriter sw = File.CreateText(fileName);
			// The writer wraps the StreamWriter, so closing it also closes the stream; the later
			// sw.Close is harmless.
			XmlTextWriter xw = new XmlTextWriter(sw);

			string strIndent;
			try
			{
				// Indent 0 is used, so each element sits one tab in from the root.
				strIndent = LECCommonLib.XmlHelper.Indent(0);
				xw.WriteStartDocument();
				xw.WriteWhitespace("\r\n");
				xw.WriteStartElement("Data");
				xw.WriteAttributeString("type", ConfigType);//configType
				xw.WriteAttributeString("rev", Version);	//configVersion
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("ProductCode", ((int)ProductCode).ToString());
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("HideFromUI", HideFromUI.ToString());
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("Locked", Locked.ToString());
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("LensName", DisplayName);
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("CurrentFilePath", CurrentFilePath);
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("CorrTablePath", CorrTablePath);
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				// Each factor is written twice: a truncated integer (KFactor) and a full value in
				// US culture (FKFactor), so readers that need only the integer still work.
				xw.WriteElementString("KFactor", ((int)KFactor).ToString());
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				// usCulture fixes the decimal point so that files can be moved between machines
				// with different regional settings.
				xw.WriteElementString("FKFactor", KFactor.ToString(usCulture));
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("ZKFactor", ((int)ZKFactor).ToString());
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("FZKFactor", ZKFactor.ToString(usCulture));
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("FocusShiftAFactor", FocusShiftAFactor.ToString(usCulture));
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("FocusShiftBFactor", FocusShiftBFactor.ToString(usCulture));
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("FocusShiftCFactor", FocusShiftCFactor.ToString(usCulture));
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("XStretchFactor", XStretchFactor.ToString(usCulture));
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("YStretchFactor", YStretchFactor.ToString(usCulture));
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("FocusShiftXScalePlus", FocusShiftXScalePlus.ToString(usCulture));
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("FocusShiftYScalePlus", FocusShiftYScalePlus.ToString(usCulture));
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("FocusShiftXScaleMinus", FocusShiftXScaleMinus.ToString(usCulture));
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("FocusShiftYScaleMinus", FocusShiftYScaleMinus.ToString(usCulture));
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("ZMax", ZMax.ToString(usCulture));
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("ZMin", ZMin.ToString(usCulture));
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				// bool.ToString gives True or False.
				xw.WriteElementString("CalFlag", CalibrateFlag.ToString());
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("FocalLen", ((int)FocalLength).ToString());
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("FFocalLen", FocalLength.ToString(usCulture));
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("Aperture", ((int)Aperture).ToString());
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("FAperture", Aperture.ToString(usCulture));
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("ZMode", ((int)LensFocusType).ToString());
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("DeflectionType", ((int)DeflectionType).ToString());
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("PolygonLensMaxAngle", PolygonLensMaxAngle.ToString(usCulture));
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("PolygonLensScanLength", PolygonLensScanLength.ToString(usCulture));
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("FacetCount", FacetCount.ToString());
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("FacetCorrectionFlag", FacetCorrectionFlag.ToString());
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				// Facets are written whether or not facet correction is on; each one becomes an
				// unindexed FacetOffset element, and only its YOffset is saved.
				foreach (Facet f in PolygonFacetCollection)
				{
					xw.WriteElementString("FacetOffset", f.YOffset.ToString(usCulture));
					xw.WriteWhitespace("\r\n" + strIndent + "\t");
				}
				xw.WriteElementString("PixelPitchMax", PixelPitchMax.ToString(usCulture));
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("PixelPitchMin", PixelPitchMin.ToString(usCulture));
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("ScanRateMax", ScanRateMax.ToString(usCulture));
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("ScanRateMin", ScanRateMin.ToString(usCulture));
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("IndexPortNum", ((int)IndexPortNum).ToString());
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("IndexStartTriggerMode", ((int)IndexStartTriggerMode).ToString());
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("SOSPortNum", ((int)SOSPortNum).ToString());
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("SOSStartTriggerMode", ((int)SOSStartTriggerMode).ToString());
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("PolygonGalvoJumpSpeed", PolygonGalvoJumpSpeed.ToString(usCulture));
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("PolygonGalvoJumpDelay", PolygonGalvoJumpDelay.ToString());
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("XYMirrorSeparation", XYMirrorSeparation.ToString(usCulture));
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("YMirrorToTargetDistance", YMirrorToTargetDistance.ToString(usCulture));
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("YMirrorToHousingDistance", YMirrorToHousingDistance.ToString(usCulture));
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("ObjectiveToXMirrorDistance", ObjectiveToXMirrorDistance.ToString(usCulture));
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("ObjectiveFocalLength", ObjectiveFocalLength.ToString(usCulture));
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("TranslatorShiftMin", TranslatorShiftMin.ToString(usCulture));
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("TranslatorShiftMax", TranslatorShiftMax.ToString(usCulture));
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("XMirrorMinAngle", XMirrorMinAngle.ToString(usCulture));
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("XMirrorMaxAngle", XMirrorMaxAngle.ToString(usCulture));
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("YMirrorMinAngle", YMirrorMinAngle.ToString(usCulture));
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("YMirrorMaxAngle", YMirrorMaxAngle.ToString(usCulture));
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				// The offsets are written as scaled doubles using the current culture, unlike the
				// gains below, which use usCulture.
				xw.WriteElementString("Tbl1XOff", Table1XOffset.ToString());
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("Tbl1YOff", Table1YOffset.ToString()); 
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("Tbl2XOff", Table2XOffset.ToString());
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("Tbl2YOff", Table2YOffset.ToString()); 
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("Tbl3XOff", Table3XOffset.ToString());
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("Tbl3YOff", Table3YOffset.ToString()); 
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("Tbl4XOff", Table4XOffset.ToString());
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("Tbl4YOff", Table4YOffset.ToString()); 
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("Tbl1XGain", Table1XGain.ToString(usCulture));
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("Tbl1YGain", Table1YGain.ToString(usCulture));
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("Tbl2XGain", Table2XGain.ToString(usCulture));
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("Tbl2YGain", Table2YGain.ToString(usCulture));
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("Tbl3XGain", Table3XGain.ToString(usCulture));
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("Tbl3YGain", Table3YGain.ToString(usCulture));
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("Tbl4XGain", Table4XGain.ToString(usCulture));
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("Tbl4YGain", Table4YGain.ToString(usCulture));
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("Tbl1Rotation", table1Rotation.ToString(usCulture));
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("Tbl2Rotation", table2Rotation.ToString(usCulture));
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("Tbl3Rotation", table3Rotation.ToString(usCulture));
				xw.WriteWhitespace("\r\n" + strIndent + "\t");
				xw.WriteElementString("Tbl4Rotation", table4Rotation.ToString(usCulture));
				xw.WriteWhitespace("\r\n" + strIndent);
				xw.WriteEndElement();
				xw.WriteEndDocument();
				xw.Close();
				sw.Close();
			}
			catch
			{
				// Any failure after the file is created leaves a partial file on disk and returns
				// FILE_WRITE_FAILED.
				if (xw != null) xw.Close();
				if (sw != null) sw.Close();
				return (LECResponse.FILE_WRITE_FAILED);
			}
			return (LECResponse.OK);
		}

		/// <summary>
		/// Loads the class properties from a lens description file (.txt)
		/// </summary>
		/// <param name="fileName">path to the file</param>
		/// <returns>An enumerated LECResponse</returns>
		public override LECResponse FromINIFile(string fileName)
		{
			//Only support .txt files.
			if (Path.GetExtension(fileName.ToLower()) != ".txt")
				return LECResponse.FILE_INVALID_FORMAT;

			// The path is recorded before the file is opened, so it changes even when reading
			// fails.
			CurrentFilePath  = fileName;
			StreamReader sr = null;
			try
			{
				sr = new StreamReader(fileName); // Open the current .txt lens file
				string strLine = sr.ReadLine(); 
				while (strLine != null)
				{
					// Lines without '=' are skipped. The key is everything before the first '='
					// and the value everything after it, so values may contain '='. Keys are not
					// trimmed, so spaces around them stop a match.
					int iPos = strLine.IndexOf('=');
					if (iPos >= 0)           
					{
						string s1 = strLine.Substring(0, iPos);
						string s2 = strLine.Substring(iPos+1);
						// Keys are compared in lower case, and a key seen more than once takes its
						// last value.
						if (s1.ToLower().CompareTo("name") == 0) DisplayName = s2;
						if (s1.ToLower().CompareTo("aperture") == 0) Aperture = Convert.ToDouble(s2,usCulture);
						if (s1.ToLower().CompareTo("focallength") == 0) FocalLength = Convert.ToDouble(s2,usCulture);
						// This key and the 3D key below are matched case-sensitively, unlike the
						// rest.
						if (s1.CompareTo("ytotarget") == 0)	YToTarget = Convert.ToDouble(s2, usCulture);
						// calfactor goes through the KFactor setter, so with a unit plane
						// correction lens already set it also overwrites ZKFactor; a later
						// zcalfactor line wins.
						if (s1.ToLower().CompareTo("calfactor") == 0) KFactor = Convert.ToDouble(s2,usCulture);
						if (s1.ToLower().CompareTo("zcalfactor") == 0) ZKFactor = Convert.ToDouble(s2,usCulture);
						if (s1.ToLower().CompareTo("focusshiftafactor") == 0) FocusShiftAFactor = Convert.ToDouble(s2,usCulture);
						if (s1.ToLower().CompareTo("focusshiftbfactor") == 0) FocusShiftBFactor = Convert.ToDouble(s2,usCulture);
						if (s1.ToLower().CompareTo("focusshiftcfactor") == 0) FocusShiftCFactor = Convert.ToDouble(s2,usCulture);
						if (s1.ToLower().CompareTo("xstretchfactor") == 0) XStretchFactor = Convert.ToDouble(s2,usCulture);
						if (s1.ToLower().CompareTo("ystretchfactor") == 0) YStretchFactor = Convert.ToDouble(s2,usCulture);
						if (s1.ToLower().CompareTo("focusshiftxscaleplus") == 0) FocusShiftXScalePlus = Convert.ToDouble(s2,usCulture);
						if (s1.ToLower().CompareTo("focusshiftyscaleplus") == 0) FocusShiftYScalePlus = Convert.ToDouble(s2,usCulture);
						if (s1.ToLower().CompareTo("focusshiftxscaleminus") == 0) FocusShiftXScaleMinus = Convert.ToDouble(s2,usCulture);
						if (s1.ToLower().CompareTo("focusshiftyscaleminus") == 0) FocusShiftYScaleMinus = Convert.ToDouble(s2,usCulture);
						if (s1.ToLower().CompareTo("zmax") == 0) ZMax = Convert.ToDouble(s2,usCulture);
						if (s1.ToLower().CompareTo("zmin") == 0) ZMin = Convert.ToDouble(s2,usCulture);
						// Convert.ToInt16 uses the current culture, and the number is cast to the
						// enum without any range check.
						if (s1.CompareTo("3D") == 0) LensFocusType = (LensSystemType)Convert.ToInt16(s2);
					}
					strLine = sr.ReadLine();
				}
				sr.Close();
			}
			catch
			{
				// A parse error stops reading at that line; values read before it are kept, and
				// the method still returns OK.
				if (sr != null) sr.Close();
			}
			//Retain old behavior, returning OK.
			return (LECResponse.OK);
		}
		/// <summary>
		/// Makes a deep copy of this class' instantiation
		/// </summary>
		/// <param name="obj">the BaseConfiguration to deep copy</param>
		public override void Copy(BaseConfiguration obj)
		{
			// A null or a non-lens argument is ignored, and the base fields are not copied either.
			if ((obj == null) || !(obj is LensConfig)) return;

			// now the lens specifics
			LensConfig lensConfig = obj as LensConfig; //We know what type we are, but still check.
			//clear the list
			polygonFacetCollection.Clear();
			//deep-copy each facet and add
			foreach (Facet facet in lensConfig.PolygonFacetCollection)
			{
				// Facets are cloned so that the copy's offsets can change without changing the
				// source's.
				polygonFacetCollection.Add(facet.Clone());
			}

			// corrTableBytes is not copied, so the target keeps its own table bytes.
			corrTablePath = string.Copy(lensConfig.corrTablePath);
			calibrateFlag = lensConfig.calibrateFlag;
			focalLength = lensConfig.focalLength;
			kFactor = lensConfig.kFactor;
			zKFactor = lensConfig.zKFactor;
			isContour = lensConfig.isContour;
			focusShiftAFactor = lensConfig.focusShiftAFactor;
			focusShiftBFactor = lensConfig.focusShiftBFactor;
			focusShiftCFactor = lensConfig.focusShiftCFactor;
			xStretchFactor = lensConfig.xStretchFactor;
			yStretchFactor = lensConfig.yStretchFactor;
			focusShiftXScalePlus = lensConfig.focusShiftXScalePlus;
			focusShiftYScalePlus = lensConfig.focusShiftYScalePlus;
			focusShiftXScaleMinus = lensConfig.focusShiftXScaleMinus;			
			focusShiftYScaleMinus = lensConfig.focusShiftYScaleMinus;
			zMax = lensConfig.zMax;
			zMin = lensConfig.zMin;
			aperture = lensConfig.aperture;
			lensFocusType = lensConfig.lensFocusType;
			deflectionType = lensConfig.deflectionType;
			polygonLensMaxAngle = lensConfig.polygonLensMaxAngle;
			polygonLensScanLength = lensConfig.polygonLensScanLength;
			// Assigning fields skips the setters, so the count and flag are copied without
			// rebuilding the cloned facets.
			facetCount = lensConfig.facetCount;
			facetCorrectionFlag = lensConfig.facetCorrectionFlag;
			pixelPitchMax = lensConfig.pixelPitchMax;
			pixelPitchMin = lensConfig.pixelPitchMin;
			scanRateMax = lensConfig.scanRateMax;
			scanRateMin = lensConfig.scanRateMin;
			// These go through their setters; the jump speed is clamped and an out-of-range delay
			// leaves the target's old value.
			IndexPortNum = lensConfig.IndexPortNum;
			IndexStartTriggerMode = lensConfig.IndexStartTriggerMode;
			SOSPortNum = lensConfig.SOSPortNum;
			SOSStartTriggerMode = lensConfig.SOSStartTriggerMode;
			PolygonGalvoJumpSpeed = lensConfig.PolygonGalvoJumpSpeed;
			PolygonGalvoJumpDelay = lensConfig.PolygonGalvoJumpDelay;
			xYMirrorSeparation = lensConfig.xYMirrorSeparation;
			yMirrorToTargetDistance = lensConfig.yMirrorToTargetDistance;
			yMirrorToHousingDistance = lensConfig.yMirrorToHousingDistance;
			objectiveToXMirrorDistance = lensConfig.objectiveToXMirrorDistance;
			objectiveFocalLength = lensConfig.objectiveFocalLength;
			translatorShiftMin = lensConfig.translatorShiftMin;
			translatorShiftMax = lensConfig.translatorShiftMax;
			xMirrorMinAngle = lensConfig.xMirrorMinAngle;
			xMirrorMaxAngle = lensConfig.xMirrorMaxAngle;
			yMirrorMinAngle = lensConfig.yMirrorMinAngle;
			yMirrorMaxAngle= lensConfig.yMirrorMaxAngle;
			table1XOffset = lensConfig.table1XOffset;
			table1YOffset = lensConfig.table1YOffset;
			table2XOffset = lensConfig.table2XOffset;
			table2YOffset = lensConfig.table2YOffset;
			table3XOffset = lensConfig.table3XOffset;
			table3YOffset = lensConfig.table3YOffset;
			table4XOffset = lensConfig.table4XOffset;
			table4YOffset = lensConfig.table4YOffset;
			table1XGain = lensConfig.table1XGain;
			table1YGain = lensConfig.table1YGain;
			table2XGain = lensConfig.table2XGain;
			table2YGain = lensConfig.table2YGain;
			table3XGain = lensConfig.table3XGain;
			table3YGain = lensConfig.table3YGain;
			table4XGain =lensConfig. table4XGain;
			table4YGain = lensConfig.table4YGain;
			table1Rotation = lensConfig.table1Rotation;
			table2Rotation = lensConfig.table2Rotation;
			table3Rotation = lensConfig.table3Rotation;
			table4Rotation = lensConfig.table4Rotation;

			// Base class
			base.Copy(obj); 
		}

		/// <summary>
		/// Deep copies and returns a copy of itself
		/// </summary>
		/// <returns>A BaseConfiguration type</returns>
		public override BaseConfiguration Clone()
		{
			BaseConfiguration ret = new LensConfig();
			ret.Copy(this);
			// Copy leaves the record reference alone, so Clone sets it afterwards to keep the same
			// identity.
			ret.RecordRef = RecordRef; // Also copy ID number
			return ret;
		}

		/// <summary>
		/// Deep copies and returns a copy of itself
		/// </summary>
		/// <returns>A LensConfig type</returns>
		public LensConfig LensClone()
		{
			LensConfig ret = new LensConfig();
			ret.Copy(this);
			ret.RecordRef = RecordRef; // Also copy ID number
			return ret;
		}

		/// <summary>
		/// Will search for a file with the same name as the .txt file but with a
		///	different extension
		/// </summary>
		/// <param name="configFile">the path to the .txt config file </param>
		/// <returns>the found corresponding file's path.  If not found it returns String.Empty.</returns>
		public string SearchForCorrFile(string configFile)
		{
			//Get the directory and the file name without extension
			string dir = Path.GetDirectoryName(configFile);
			// Only the directory and base name are used, so any extension on configFile is
			// replaced.
			string file = Path.GetFileNameWithoutExtension(configFile);
			//Remove the extension.
			configFile = Path.Combine(dir, file);
			//correct file could be in any of these types.
			string ret = configFile + ".bin";
			// The first extension found, in this order, wins: .bin, .xml, .gcd, .csv, .asc, .ctb.
			if (File.Exists(ret)) return ret;
			ret = configFile + ".xml";
			if (File.Exists(ret)) return ret;
			ret = configFile + ".gcd";
			if (File.Exists(ret)) return ret;
			ret = configFile + ".csv";
			if (File.Exists(ret)) return ret;
			ret = configFile + ".asc";
			if (File.Exists(ret)) return ret;
			ret = configFile + ".ctb";
			if (File.Exists(ret)) return ret;
			//Couldn't find it.
			return String.Empty;
		}
		//Private methods
		private bool IsEqual(object obj)
		{
			if ((obj == null) || !(obj is LensConfig)) return false;

			LensConfig lensConfig = obj as LensConfig;

			// Facet collections are compared with their own Equals before any scalar field.
			if (!PolygonFacetCollection.Equals(lensConfig.PolygonFacetCollection))
				return false;
			// Compares full stored paths, not the file names returned by CorrTablePath.
			if (!corrTablePath.Equals(lensConfig.corrTablePath))
				return false;
			if (calibrateFlag != lensConfig.calibrateFlag)
				return false;
			if (focalLength != lensConfig.focalLength)
				return false;
			// Doubles are compared exactly, so values that differ only by rounding from a round
			// trip count as different.
			if (kFactor != lensConfig.kFactor)
				return false;	
			if (zKFactor != lensConfig.zKFactor)
				return false;		
			if (focusShiftAFactor != lensConfig.focusShiftAFactor)
				return false;		
			if (focusShiftBFactor != lensConfig.focusShiftBFactor)
				return false;		
			if (focusShiftCFactor != lensConfig.focusShiftCFactor)
				return false;		
			if (xStretchFactor != lensConfig.xStretchFactor)
				return false;		
			if (yStretchFactor != lensConfig.yStretchFactor)
				return false;		
			if (focusShiftXScalePlus != lensConfig.focusShiftXScalePlus)
				return false;	
			if (focusShiftYScalePlus != lensConfig.focusShiftYScalePlus)
				return false;		
			if (focusShiftXScaleMinus != lensConfig.focusShiftXScaleMinus)
				return false;				
			if (focusShiftYScaleMinus != lensConfig.focusShiftYScaleMinus)
				return false;		
			if (zMax != lensConfig.zMax)
				return false;		
			if (zMin != lensConfig.zMin)
				return false;		
			if (aperture != lensConfig.aperture)
				return false;			
			if (lensFocusType != lensConfig.lensFocusType)
				return false;	
			if (deflectionType != lensConfig.deflectionType)
				return false;
			if (polygonLensMaxAngle != lensConfig.polygonLensMaxAngle)
				return false;
			if (polygonLensScanLength != lensConfig.polygonLensScanLength)
				return false;	
			if (facetCount != lensConfig.facetCount)
				return false;	
			if (facetCorrectionFlag != lensConfig.facetCorrectionFlag)
				return false;	
			if (pixelPitchMax != lensConfig.pixelPitchMax)
				return false;	
			if (pixelPitchMin != lensConfig.pixelPitchMin)
				return false;
			if (scanRateMax != lensConfig.scanRateMax)
				return false;	
			if (scanRateMin != lensConfig.scanRateMin)
				return false;	
			if (IndexPortNum != lensConfig.IndexPortNum)
				return false;
			if (IndexStartTriggerMode != lensConfig.IndexStartTriggerMode)
				return false;					
			if (SOSPortNum != lensConfig.SOSPortNum)
				return false;
			if (SOSStartTriggerMode != lensConfig.SOSStartTriggerMode)
				return false;		
			if (PolygonGalvoJumpSpeed != lensConfig.PolygonGalvoJumpSpeed)
				return false;
			if (PolygonGalvoJumpDelay != lensConfig.PolygonGalvoJumpDelay)
				return false;
			if (xYMirrorSeparation != lensConfig.xYMirrorSeparation)
				return false;	
			if (yMirrorToTargetDistance != lensConfig.yMirrorToTargetDistance)
				return false;
			if (yMirrorToHousingDistance != lensConfig.yMirrorToHousingDistance)
				return false;
			if (objectiveToXMirrorDistance != lensConfig.objectiveToXMirrorDistance)
				return false;
			if (objectiveFocalLength != lensConfig.objectiveFocalLength)
				return false;
			if (translatorShiftMin != lensConfig.translatorShiftMin)
				return false;
			if (translatorShiftMax != lensConfig.translatorShiftMax)
				return false;
			if (xMirrorMinAngle != lensConfig.xMirrorMinAngle)
				return false; 
			if (xMirrorMaxAngle != lensConfig.xMirrorMaxAngle)
				return false;
			if (yMirrorMinAngle != lensConfig.yMirrorMinAngle)
				return false;
			if (yMirrorMaxAngle != lensConfig.yMirrorMaxAngle)
				return false;	
			// Raw integer offsets are compared, so two configs with different kFactor can be equal
			// here while showing different offsets.
			if (table1XOffset != lensConfig.table1XOffset)	
				return false;
			if (table1YOffset != lensConfig.table1YOffset)
				return false;	
			if (table2XOffset != lensConfig.table2XOffset)	
				return false;	
			if (table2YOffset != lensConfig.table2YOffset)
				return false;
			if (table3XOffset != lensConfig.table3XOffset)
				return false;	
			if (table3YOffset != lensConfig.table3YOffset)
				return false;	
			if (table4XOffset != lensConfig.table4XOffset)
				return false;	
			if (table4YOffset != lensConfig.table4YOffset)
				return false;	
			if (table1XGain != lensConfig.table1XGain)
				return false;	
			if (table1YGain != lensConfig.table1YGain)
				return false;	
			if (table2XGain != lensConfig.table2XGain)
				return false;	
			if (table2YGain != lensConfig.table2YGain)
				return false;	
			if (table3XGain != lensConfig.table3XGain)
				return false;	
			if (table3YGain != lensConfig.table3YGain)
				return false;	
			if (table4XGain != lensConfig.table4XGain)
				return false;	
			if (table4YGain != lensConfig.table4YGain)
				return false;		
			if (table1Rotation != lensConfig.table1Rotation)
				return false;	
			if (table2Rotation != lensConfig.table2Rotation)
				return false;	
			if (table3Rotation != lensConfig.table3Rotation)
				return false;	
			if (table4Rotation != lensConfig.table4Rotation)
				return false;	

			else
				return true;
		}
	}
}
