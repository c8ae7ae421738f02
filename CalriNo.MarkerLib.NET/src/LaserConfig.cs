/*
 * Holds the settings for one laser and presents them in a property grid, with localized labels
 * from attributes and visibility chosen at run time by ManageBrowsableProps. Many setters clamp
 * their input, and several cascade into others: LaserTick re-applies every tick-dependent setter,
 * the pulse-width and tickle-frequency setters re-bound the tickle widths, and
 * LaserPowerDataAssignment and Analog1Assignment both translate grid choices to and from the
 * shared laserPowerMap and tOUT1Raster fields. The same settings move through named byte records
 * (NumProperties, PropertiesToBytes, PropertyFromBytes), an XML writer, an INI reader and Copy,
 * and the byte-record methods and Copy also call into BaseConfiguration. Because clamps read other
 * fields, the INI reader and Copy order their writes: timing first, then the frequencies before
 * the pulse widths, with the minimum frequency written on both sides of the maximum.
 */
using System;
using System.ComponentModel;
using System.Xml;
using System.Text;
using System.IO;

using Microsoft.Win32;

using CalriNo;
using CalriNo.LocalizedStrings;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Several overrides finish by calling the BaseConfiguration version. Members such as
	/// displayName, currentFilePath, instanceProperties, RecordRef and usCulture are inherited
	/// rather than declared here.
	/// </summary>
	public sealed class LaserConfig : BaseConfiguration
	{
        /// <summary>
        /// Plain flags. Inside this class they are only saved, loaded, copied and compared.
        /// </summary>
        private bool fixedPower;
        private bool fixedFreq;
        private bool fixedPW;
        /// <summary>
        /// These are set through InitBits, MinBits and MaxBits, which clamp to 0..255. The
        /// initializers leave initBits and minBits at 0 and maxBits at 255.
        /// </summary>
        private int initBits;
        private int minBits;
        /// <summary>
        /// Held as an int and matched against casts of LECDefinitions.LaserPowerMap. The loaders
        /// write it without checks, so it can hold a value outside the four named maps, which the
        /// getters then handle through their default cases.
        /// </summary>
        private int laserPowerMap;
        private bool laserPowerMode;
        private int laserPowerDelay;
        private int laserModDelay;
        /// <summary>
        /// No initializer, so it starts at the DigitalRasterModeSignal value numbered 0, unlike
        /// laserMod1Raster and laserMod2Raster further down.
        /// </summary>
        private DigitalRasterModeSignal laserOn1Raster;
        /// <summary>
        /// Both start at 0. When LaserTick changes they are re-clamped through their own fixed
        /// ranges, not rescaled.
        /// </summary>
        private int enableDelay;
        private int enableTimeout;
        /// <summary>
        /// Stored as an int so the byte, XML and INI formats can carry it directly. LaserPowerType
        /// casts it to the enum.
        /// </summary>
        private int laserType = 1;
        private bool eightBitHigh = true;
        private bool powerLatchHigh = true;
        private int maxBits = 255;
        /// <summary>
        /// Starts at the AnalogOutputMode value numbered 0. In this class it only decides whether
        /// Analog2 is shown.
        /// </summary>
        private AnalogOutputMode tOUT2Raster;
        /// <summary>
        /// Starts at 0. Values reach it only through the Analog2 setter, so it stays inside 0..255.
        /// </summary>
        private int analog2;
        /// <summary>
        /// Starts non-null. Copy, IsEqual and PropertiesToBytes all call methods on this string.
        /// </summary>
        private string eightBitName = "Supplemental";
        /// <summary>
        /// LaserTick reads this for every frequency setter. The value picks one of four clamp
        /// ranges, and a value matching none of the named ticks leaves the frequency setters
        /// without a tick range.
        /// </summary>
        private int laserTiming = 5;
        /// <summary>
        /// The initializers bypass the setters, so the starting frequency and pulse-width pairs are
        /// not checked against the starting tick until a setter or LaserTick runs.
        /// </summary>
        private float minFrequency = 0.02f;
        private float maxFrequency = 250;
        /// <summary>
        /// minPulseWidth starts at 1, which is below the half-period floor of 2 that MinPulseWidth
        /// computes with the default frequencies. Passing 1 to that setter would store 2.
        /// </summary>
        private float minPulseWidth = 1;
        private float maxPulseWidth = 50000;
        /// <summary>
        /// Both are labelled with the percent suffix. Their setters refuse a value that would cross
        /// the other bound instead of clamping it.
        /// </summary>
        private int minDutyCycle = 1;
        private int maxDutyCycle = 100;
        /// <summary>
        /// Loaded from the INI key visiblepointer and written to XML as VisPtr.
        /// </summary>
        private bool visiblePointer;
        /// <summary>
        /// This and the other polarity flags default to true and are stored only. No logic in this
        /// class branches on them.
        /// </summary>
        private bool laserMOD1High = true;
        private bool laserMOD2High = true;
        /// <summary>
        /// The two tickle channels are independent. TickleWidth checks only tickleFrequency and
        /// TickleWidth2 checks only tickleFrequency2, while both share the pulse-width range.
        /// </summary>
        private float tickleFrequency = 5;
        private int tickleWidth = 1;
        private float tickleFrequency2 = 5;
        private int tickleWidth2 = 1;
        /// <summary>
        /// Together with laserPowerMap this decides what Analog1Assignment reports. The
        /// Analog1Assignment setter writes both fields as a pair.
        /// </summary>
        private AnalogOutputMode tOUT1Raster;
        /// <summary>
        /// Unlike laserOn1Raster, these two have explicit defaults of Latch and Pulse_Width.
        /// </summary>
        private DigitalRasterModeSignal laserMod1Raster = DigitalRasterModeSignal.Latch;
        private DigitalRasterModeSignal laserMod2Raster = DigitalRasterModeSignal.Pulse_Width;
        private bool laserOnHigh = true;
        private bool laserOn2High = true;
        private bool laserEnableHigh = true;
        private bool laserFPKHigh = true;
        /// <summary>
        /// No range check anywhere. Every loader copies whatever int it reads.
        /// </summary>
        private int initType;
        /// <summary>
        /// The initial 1 and 30 already lie inside the FpsWidth range of 1..500 and the FpsPosition
        /// range of -1000..1000.
        /// </summary>
        private int fpsWidth = 1;
        private int fpsPosition = 30;
        private bool initLaser;
        /// <summary>
        /// Stored and persisted without a range check. The value 2 is only the starting point.
        /// </summary>
        private int laserOn2Cfg = 2;
        /// <summary>
        /// Volts and watts bounds are stored as given, with no clamping and no ordering between min
        /// and max, unlike the frequency and pulse-width pairs.
        /// </summary>
        private float minVolts;
        private float maxVolts = 10;
        private bool fixedWatts = true;
        /// <summary>
        /// False pairs with the "%" unit text in FromINIFile, and any other unit text sets it.
        /// </summary>
        private bool wattsFlag;
        private float minWatts;
        private float maxWatts = 70;
        /// <summary>
        /// useExtPwrCtrl is loaded from the INI key extpwrctrl, while extPwrCtrl is loaded from
        /// knobpower.
        /// </summary>
        private bool useExtPwrCtrl;
        private bool extPwrCtrl;
        /// <summary>
        /// Defaults to true. It is stored, persisted, copied and compared only.
        /// </summary>
        private bool syncPowerAndGate = true;

        /// <summary>
        /// All laser state comes from the field initializers. Only the two labels inherited from
        /// BaseConfiguration are set here.
        /// </summary>
        public LaserConfig()
		{
            // The type and version strings label the "Data" element written by ToXML.
            this.configType = "LaserConfigData";
            this.configVersion = "1.0";
        }

        #region Concrete_Implementations
        /// <summary>
        /// Returns the overridden DisplayName, so any text produced through ToString is the laser's
        /// name.
        /// </summary>
        public override string ToString()
        {
            return this.DisplayName;
        }

        public override bool Equals(object obj)
        {
            // Laser fields are compared first, and the base comparison only runs when they all
            // match.
            if(!this.IsEqual(obj))
                return false;

            // base.Equals receives the same object and checks the shared base state only after
            // IsEqual has confirmed the type and every laser setting.
            return base.Equals(obj);
        }

        /// <summary>
        /// Hash comes from the base only, so laser settings do not affect it. Equal objects still
        /// share a hash as long as base.Equals agrees.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the object's displayname
        /// </summary>
        [Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [GlobalizedCategory("CAT1,1104")]
        [DisplayName("3049")]
        [Description("3049")]
        public override String DisplayName
        {// must be a global string id
            // Only the getter is overridden. Assignments such as those in FromINIFile use the
            // inherited setter.
            get
            {
                return this.displayName;
            }
        }

        /// <summary>
        /// Read-only in the grid. FromINIFile assigns the path through the inherited setter before
        /// it reads any key.
        /// </summary>
        [Browsable(true)]
        [System.ComponentModel.ReadOnly(true)]
        [GlobalizedCategory("CAT1,1104")]
        [DisplayName("3046")]
        [Description("3046")]
        public override String CurrentFilePath
        {
            get
            {
                // Only the file name is shown. The full path stays in currentFilePath.
                return Path.GetFileName(this.currentFilePath);
            }
        }
        /// <summary>
        /// Plain flag. FromINIFile derives it from the DISPLAY showpower key.
        /// </summary>
        [Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [TypeConverter(typeof(BooleanYesNoInvertedConverter))]
        [GlobalizedCategory("CAT1,1104")]
        [DisplayName("3724")]
        [Description("3724")]
        public Boolean FixedPower
        {
            get
            {
                return this.fixedPower;
            }
            set
            {
                this.fixedPower = value;
            }
        }
        /// <summary>
        /// Same pattern as FixedPower, loaded from the DISPLAY showfrequency key.
        /// </summary>
        [Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [TypeConverter(typeof(BooleanYesNoInvertedConverter))]
        [GlobalizedCategory("CAT1,1104")]
        [DisplayName("3725")]
        [Description("3725")]
        public Boolean FixedFreq
        {
            get
            {
                return this.fixedFreq;
            }
            set
            {
                this.fixedFreq = value;
            }
        }
        /// <summary>
        /// Same pattern as FixedPower, loaded from the DISPLAY showpulsewidth key.
        /// </summary>
        [Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [TypeConverter(typeof(BooleanYesNoInvertedConverter))]
        [GlobalizedCategory("CAT1,1104")]
        [DisplayName("3726")]
        [Description("3726")]
        public Boolean FixedPW
        {
            get
            {
                return this.fixedPW;
            }
            set
            {
                this.fixedPW = value;
            }
        }
        #region laserType
        /// <summary>
        /// Marked read-only for the grid but still settable in code. Every DigitalBits test in
        /// ManageBrowsableProps reads this property.
        /// </summary>
        [Browsable(true)]
        [System.ComponentModel.ReadOnly(true)]
        [TypeConverter(typeof(LaserTypeConverter))]
        [GlobalizedCategory("CAT1,1104")]
        [DisplayName("3727")]
        [Description("3727")]
        public LaserType LaserPowerType
        {
            get
            {
                // The stored int is cast without checking, so an unknown value read from a file
                // shows as an unnamed LaserType.
                return (LaserType)this.laserType;

            }
            set
            {
                // Stores the enum as its int. The grid only reflects the new type after
                // ManageBrowsableProps runs again.
                this.laserType = (int)value;
            }
        }
        #endregion

        /// <summary>
        /// Shown only for DigitalBits lasers and loaded from the INI key eightbitactivehigh.
        /// </summary>
        [Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [TypeConverter(typeof(BooleanLogicPolarityConverter))]
        [GlobalizedCategory("CAT2,3936")]
        [DisplayName("3717")]
        [Description("3717")]
        public Boolean EightBitHigh
        {
            get
            {
                return this.eightBitHigh;
            }
            set
            {
                this.eightBitHigh = value;
            }
        }
        /// <summary>
        /// Shown only when the laser is DigitalBits and LaserPowerMode is false. Loaded from
        /// powerlatchactivehigh.
        /// </summary>
        [Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [TypeConverter(typeof(BooleanLogicPolarityConverter))]
        [GlobalizedCategory("CAT2,3936")]
        [DisplayName("3718")]
        [Description("3718")]
        public Boolean PowerLatchHigh
        {
            get
            {
                return this.powerLatchHigh;
            }
            set
            {
                this.powerLatchHigh = value;
            }
        }

        /// <summary>
        /// Shown only for DigitalBits lasers. XML writes it as its own InitBits element, apart from
        /// the Bits min/max pair.
        /// </summary>
        [Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [GlobalizedCategory("CAT2,3936")]
        [DisplayName("3723")]
        [Description("3723")]
        public int InitBits
        {
            get
            {
                return this.initBits;
            }
            set
            {
                // Bit values are clamped into 0..255. MinBits and MaxBits are not kept in order
                // with each other.
                if ( value < 0 ) this.initBits = 0;
                else if ( value > 255 ) this.initBits = 255;
                else this.initBits = value;
            }
        }

        /// <summary>
        /// Same 0..255 clamp as InitBits: 300 stores 255, -4 stores 0 and 128 is kept.
        /// </summary>
        [Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [GlobalizedCategory("CAT2,3936")]
        [DisplayName("3736")]
        [Description("3736")]
        public int MinBits
        {
            get
            {
                return this.minBits;
            }
            set
            {
                if ( value < 0 ) this.minBits = 0;
                else if ( value > 255 ) this.minBits = 255;
                else this.minBits = value;
            }
        }

        /// <summary>
        /// Defaults to 255, the top of the shared 0..255 clamp.
        /// </summary>
        [Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [GlobalizedCategory("CAT2,3936")]
        [DisplayName("3739")]
        [Description("3739")]
        public int MaxBits
        {
            get
            {
                return this.maxBits;
            }
            set
            {
                if ( value < 0 ) this.maxBits = 0;
                else if ( value > 255 ) this.maxBits = 255;
                else this.maxBits = value;
            }
        }

        /// <summary>
        /// Hidden from the grid and read-only here. The raw map is written by
        /// LaserPowerDataAssignment, Analog1Assignment, the loaders and Copy.
        /// </summary>
        [Browsable(false)]
        internal int LaserPowerMap
        {
            get
            {
                return this.laserPowerMap;
            }
        }

        /// <summary>
        /// Maps laserPowerMap to one of two port choices and back. The getter only tells TOUT1 from
        /// TOUT2, while the setter also chooses power mode or laser current from Analog1Assignment.
        /// </summary>
        [Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [TypeConverter(typeof(PortDataAssignmentConverter))]
        [GlobalizedCategory("CAT2,3936")]
        [DisplayName("3733")]
        [Description("3733")]
        public PortDataAssignment LaserPowerDataAssignment
        {
            get
            {
                PortDataAssignment returnValue = PortDataAssignment.ModulationPortLSBsMSBs;
                // Both TOUT1 maps give the modulation port and both TOUT2 maps give TOUT2. An
                // unknown map value falls back to the modulation port.
                switch( this.laserPowerMap )
                {

                    case (int)LECDefinitions.LaserPowerMap.MapTOUT1LaserPowermode:
                        returnValue = PortDataAssignment.ModulationPortLSBsMSBs;
                        break;
                    case (int)LECDefinitions.LaserPowerMap.MapTOUT2LaserPowermode:
                        returnValue = PortDataAssignment.TOUT2LSBsMSBs;
                        break;
                    case (int)LECDefinitions.LaserPowerMap.MapTOUT1LaserCurrent:
                        returnValue = PortDataAssignment.ModulationPortLSBsMSBs;
                        break;
                    // For example, MapTOUT2LaserCurrent reads back as TOUT2LSBsMSBs, the same as
                    // MapTOUT2LaserPowermode.
                    case (int)LECDefinitions.LaserPowerMap.MapTOUT2LaserCurrent:
                        returnValue = PortDataAssignment.TOUT2LSBsMSBs;
                        break;
                    default:
                        returnValue = PortDataAssignment.ModulationPortLSBsMSBs;
                        break;
                }

                return returnValue;

            }
            set
            {
                // Choosing the modulation port maps to TOUT1 laser current unless Analog1 reports
                // PowerMonitor10, in which case it maps to TOUT1 power mode. Any other choice maps
                // to TOUT2 power mode.
                if ( value == PortDataAssignment.ModulationPortLSBsMSBs )
                {
                    // This reads Analog1Assignment, whose getter itself depends on laserPowerMap,
                    // so the result depends on the map held before this set.
                    if ( Analog1Assignment != Analog1DataAssignment.PowerMonitor10 )
                    {
                        // For example, with tOUT1Raster at AnalogLaserCurrent, Analog1Assignment
                        // reports LaserCurrent, which is not PowerMonitor10, so the map becomes
                        // TOUT1 laser current.
                        this.laserPowerMap = (int)LECDefinitions.LaserPowerMap.MapTOUT1LaserCurrent;
                    }
                    else
                    {
                        // Reached when tOUT1Raster is AnalogPowerMonitor10Volts and the old map is
                        // a power-mode map or an unknown value. It is also reached when
                        // tOUT1Raster is any mode other than the two the getter names.
                        this.laserPowerMap = (int)LECDefinitions.LaserPowerMap.MapTOUT1LaserPowermode;
                    }
                }
                else
                {
                    // Both TOUT2 maps read back as TOUT2, but this branch always stores the
                    // power-mode one, so a previous TOUT2 laser-current map is replaced.
                    this.laserPowerMap = (int)LECDefinitions.LaserPowerMap.MapTOUT2LaserPowermode;
                }
            }
        }

        /// <summary>
        /// Plain string with no length or null check. PropertiesToBytes stores it as UTF-16, and
        /// FromINIFile reads it from the DISPLAY eightbitname key.
        /// </summary>
        [Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [GlobalizedCategory("CAT2,3936")]
        [DisplayName("3735")]
        [Description("3735")]
        public String EightBitName
        {
            get
            {
                return this.eightBitName;
            }
            set
            {
                this.eightBitName = value;
            }
        }
        /// <summary>
        /// Read by ManageBrowsableProps when deciding whether PowerLatchHigh is shown. Loaded from
        /// the INI key laserpower7bits.
        /// </summary>
        [Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [TypeConverter(typeof(BooleanYesNoConverter))]
        [GlobalizedCategory("CAT2,3936")]
        [DisplayName("2498")]
        [Description("2498")]
        public Boolean LaserPowerMode
        {
            get
            {
                return this.laserPowerMode;
            }
            set
            {
                this.laserPowerMode = value;
            }
        }

        /// <summary>
        /// Clamped to 0..5000, so 7000 stores 5000 and -1 stores 0. Only DigitalBits lasers show
        /// it, with the milliseconds suffix on its label.
        /// </summary>
        [Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [GlobalizedCategory("CAT2,3936")]
        [DisplayName("563")]
        [Description("563")]
        public int LaserPowerDelay
        {
            get
            {
                return this.laserPowerDelay;
            }
            set
            {
                if ( value < 0 ) this.laserPowerDelay = 0;
                else if ( value > 5000 ) this.laserPowerDelay = 5000;
                else this.laserPowerDelay = value;
            }
        }
        #region laserTiming
        [Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [TypeConverter(typeof(LaserTimingConverter))]
        [GlobalizedCategory("CAT3,3937")]
        [DisplayName("1817")]
        [Description("1817")]
        public LaserTiming LaserTick
        {
            // A raw int cast, so an unknown stored timing reads back as an unnamed LaserTiming and
            // matches no clamp case in the frequency setters.
            get
            {
                return (LaserTiming)this.laserTiming;
            }
            set
            {
                // Timing is stored first, and every tick-dependent setter is then re-run so its
                // stored value fits the new tick's range.
                this.laserTiming = (int)value;

                // re-bound when timing changes
                MaxFrequency = maxFrequency;
                // Max is re-applied before min. Each frequency setter also clamps against the
                // other bound, so this order lets both settle inside the new tick range.
                MinFrequency = minFrequency;
                // Pulse widths follow the frequencies because their bounds come from 1000 /
                // frequency.
                MaxPulseWidth = maxPulseWidth;
                MinPulseWidth = minPulseWidth;
                // Tickle frequencies re-bound their widths, and the explicit width calls after
                // them apply the final pulse-width limits.
                TickleFrequency = tickleFrequency;
                TickleFrequency2 = tickleFrequency2;
                TickleWidth = tickleWidth;
                TickleWidth2 = tickleWidth2;
                // EnableTimeout and EnableDelay have fixed ranges that do not depend on the tick,
                // so re-applying them here only runs the same clamps again.
                EnableTimeout = enableTimeout;
                EnableDelay = enableDelay;
            }
        }
        #endregion

        /// <summary>
        /// Clamped to 0..6000 whatever the tick. The grid label gets the microseconds suffix.
        /// </summary>
        [Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [GlobalizedCategory("CAT3,3937")]
        [DisplayName("691")]
        [Description("691")]
        public int LaserModDelay
        {
            get
            {
                return this.laserModDelay;

            }
            set
            {
                if ( value < 0 ) this.laserModDelay = 0;
                else if ( value > 6000 ) this.laserModDelay = 6000;
                else this.laserModDelay = value;
            }
        }

        #region MinFrequency
        /// <summary>
		/// Sets and gets the min Frequency. When set, the value is range
		/// limited based on the tick and then limited to the max Frequency.
		/// </summary>
        [Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [GlobalizedCategory("CAT3,3937")]
        [DisplayName("3737")]
        [Description("3737")]
        public float MinFrequency
		{
			get
			{
                return this.minFrequency;
			}
			set
			{
				// The switch tests value, the raw input. Each case replaces newValue at most once,
				// with the nearer bound.
				float newValue = value;
				// A tick value not listed here skips range limiting, and only the max-frequency
				// clamp below applies.
				switch ( this.LaserTick )
				{
					// At 1 microsecond per tick the range is 0.0000125..25000. Each tenfold larger
					// tick divides both ends by ten.
					case LaserTiming.lt_UltraHigh:
						// Under lt_UltraHigh, an input of 0.000001 becomes 0.0000125 and 30000
						// becomes 25000.
						if ( value < 0.00001250f ) newValue = 0.00001250f;
						else if ( value > 25000 ) newValue = 25000;
						break;
					case LaserTiming.lt_High:
						// Under lt_High, 0.05 becomes 0.2, 8000 becomes 5000 and 100 is kept.
						if ( value < 0.2f ) newValue = 0.2f;
						else if ( value > 5000 ) newValue = 5000;
						break;
					case LaserTiming.lt_Medium:
						// Under lt_Medium, the default pair 0.02 and 250 already fits, and an
						// input of 600 becomes 500.
						if ( value < 0.02f ) newValue = 0.02f;
						else if ( value > 500 ) newValue = 500;
						break;
					case LaserTiming.lt_Low:
						// Under lt_Low, 0.001 becomes 0.002 and 80 becomes 50.
						if ( value < 0.002f ) newValue = 0.002f;
						else if ( value > 50) newValue = 50;
						break;
				}

                // The minimum may never exceed the current maximum. The maximum must therefore be
                // raised first before setting a higher minimum.
                if ( newValue > this.maxFrequency ) newValue = this.maxFrequency;
                // For example, under lt_Medium with a max of 250, an input of 300 passes the tick
                // range and then drops to 250, so min ends up equal to max.
                this.minFrequency = newValue;
			}
		}

		#endregion

		#region MaxFrequency
		/// <summary>
		/// Sets and gets the max Frequency. When set, the value is range
		/// limited based on the tick and then kept at or above the min Frequency.
		/// </summary>
        [Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [GlobalizedCategory("CAT3,3937")]
        [DisplayName("3738")]
        [Description("3738")]
		public float MaxFrequency
		{
			get
			{
                return this.maxFrequency;
			}
			set
			{
				// Applies the same four tick ranges as MinFrequency before the ordering check.
				float newValue = value;
				switch ( this.LaserTick )
				{
					case LaserTiming.lt_UltraHigh:
						if ( value < 0.00001250f ) newValue = 0.00001250f;
						else if ( value > 25000 ) newValue = 25000;
						break;
					case LaserTiming.lt_High:
						if ( value < 0.2f ) newValue = 0.2f;
						else if ( value > 5000 ) newValue = 5000;
						break;
					case LaserTiming.lt_Medium:
						if ( value < 0.02f ) newValue = 0.02f;
						else if ( value > 500 ) newValue = 500;
						break;
					case LaserTiming.lt_Low:
						if ( value < 0.002f ) newValue = 0.002f;
						else if ( value > 50) newValue = 50;
						break;
				}

				// The maximum may never fall below the current minimum, so the minimum must be
				// lowered first.
				if ( newValue < this.minFrequency ) newValue = this.minFrequency;
                // For example, under lt_Low with a min of 0.02, an input of 100 becomes 50, and
                // 0.001 becomes 0.002 and is then raised to 0.02.
                this.maxFrequency = newValue;
			}
		}

		#endregion

		#region MinPulseWidth
		/// <summary>
		/// This sets and gets the min Pulse Width. When set, the value is range limited
		/// based on the min and max Frequency and then kept at or below the max Pulse Width
		/// </summary>
        [Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [GlobalizedCategory("CAT3,3937")]
        [DisplayName("3742")]
        [Description("3742")]
		public float MinPulseWidth
		{
			get
			{
                return this.minPulseWidth;
			}
			set
			{
				float newValue = value;
				// The bounds are derived from the frequencies. With a max of 250 and a min of
				// 0.02, min = 4 and max = 50000, and half of min (2) is the lowest width allowed.
				float min = 1000f / this.maxFrequency;
				float max = 1000f / this.minFrequency;

				// The lower limit is half of 1000 / maxFrequency, while the upper limit is the
				// full 1000 / minFrequency, so the range is asymmetric.
				if ( value < min/2 )
				{
					newValue = min/2;
				}
				else if ( value > max )
				{
					// For example, with a min frequency of 0.02 the limit is 50000, so 60000 is
					// cut to 50000 before the MaxPulseWidth check.
					newValue = max;
				}

                // Kept at or below MaxPulseWidth after the frequency limits are applied.
                if ( newValue > this.MaxPulseWidth ) newValue = this.MaxPulseWidth;
                // With the default frequencies and a max width of 50000, an input of 1 is raised
                // to 2 and stored as 2.
                this.minPulseWidth = newValue;

                // re-bound when changed
                this.TickleWidth = this.tickleWidth;
                // The tickle widths depend on both pulse-width bounds, so they are re-clamped
                // after every store. A tickle width of 0 stays 0.
                this.TickleWidth2 = this.tickleWidth2;
            }
		}

		#endregion

		#region MaxPulseWidth
		/// <summary>
		/// Sets and gets the max Pulse Width. When set, the value is range limited
		/// based on the min and max Frequency and then kept at or above the min Pulse Width
		/// </summary>
        [Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [GlobalizedCategory("CAT3,3937")]
        [DisplayName("3743")]
        [Description("3743")]
		public float MaxPulseWidth
		{
			get
			{
                return this.maxPulseWidth;
			}
			set
			{
				float newValue = value;
				// Same derivation as MinPulseWidth: 1000 / max frequency and 1000 / min frequency.
				// The upper bound is tested first here.
				float min = 1000f / this.maxFrequency;
				float max = 1000f / this.minFrequency;

				// Float division does not throw. A minFrequency of 0, reachable only under a tick
				// with no range case, makes max positive infinity, so no upper cut applies.
				if ( value > max )
				{
					newValue = max;
				}
				else if ( value < min/2 )
				{
					// With a max frequency of 250 the floor is 4 / 2 = 2, so an input of 1 becomes
					// 2.
					newValue = min/2;
				}

                // Kept at or above MinPulseWidth, which wins over the frequency-derived maximum.
                if ( newValue < this.MinPulseWidth ) newValue = this.MinPulseWidth;
                // For example, with the default frequencies, 60000 is cut to 50000. If
                // MinPulseWidth is 3, an input of 1 is first raised to 2 and then to 3.
                this.maxPulseWidth = newValue;

                // re-bound when changed
                this.TickleWidth = this.tickleWidth;
                // Lowering the maximum can shorten a tickle width that was above it, since both
                // tickle setters cap at MaxPulseWidth.
                this.TickleWidth2 = this.tickleWidth2;
            }
		}

		#endregion


        /// <summary>
        /// Shown for every laser type with the percent suffix.
        /// </summary>
        [Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [GlobalizedCategory("CAT3,3937")]
        [DisplayName("3740")]
        [Description("3740")]
        public int MinDutyCycle
        {
            get
            {
                return this.minDutyCycle;
            }
            // For example, with min 1 and max 80, an input of 90 is ignored, -5 stores 0 and 40
            // stores 40.
            set
            {
                // A value above the current maximum is ignored rather than clamped, so the old
                // minimum stays.
                if ( value > this.maxDutyCycle ) return;
                else if ( value < 0 ) this.minDutyCycle = 0;
                else if ( value > 100 ) this.minDutyCycle = 100;
                else this.minDutyCycle = value;
            }
        }
        [Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [GlobalizedCategory("CAT3,3937")]
        [DisplayName("3741")]
        [Description("3741")]
        public int MaxDutyCycle
        {
            get
            {
                return this.maxDutyCycle;
            }
            // For example, with min 10, an input of 5 is ignored, 150 stores 100 and 60 stores 60.
            set
            {
                // A value below the current minimum is ignored rather than clamped.
                if ( value < this.minDutyCycle ) return;
                else if ( value < 0 ) this.maxDutyCycle = 0;
                else if ( value > 100 ) this.maxDutyCycle = 100;
                else this.maxDutyCycle = value;
            }
        }

        /// <summary>
        /// Shown for every laser type and loaded from the INI key lasermodactivehigh.
        /// </summary>
        [Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [TypeConverter(typeof(BooleanLogicPolarityConverter))]
        [GlobalizedCategory("CAT3,3937")]
        [DisplayName("3719")]
        [Description("3719")]
        public Boolean LaserMOD1High
        {
            get
            {
                return this.laserMOD1High;
            }
            set
            {
                this.laserMOD1High = value;
            }
        }
        /// <summary>
        /// Shown for every laser type and loaded from lasermod2activehigh.
        /// </summary>
        [Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [TypeConverter(typeof(BooleanLogicPolarityConverter))]
        [GlobalizedCategory("CAT3,3937")]
        [DisplayName("3720")]
        [Description("3720")]
        public Boolean LaserMOD2High
        {
            get
            {
                return this.laserMOD2High;
            }
            set
            {
                this.laserMOD2High = value;
            }
        }
        /// <summary>
        /// Setting it re-clamps TickleWidth against 1000 / new value. For example, raising it from
        /// 5 to 10 lowers the limit from 200 to 100, so a width of 150 becomes 100.
        /// </summary>
        [Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [GlobalizedCategory("CAT3,3937")]
        [DisplayName("3728")]
        [Description("3728")]
        public float TickleFrequency
        {
            get
            {
                return this.tickleFrequency;
            }
            set
            {
				// For example, under lt_Low an input of 80 becomes 50, which gives TickleWidth a
				// limit of 1000 / 50 = 20.
				float newValue = value;
				switch ( this.LaserTick )
				{
					case LaserTiming.lt_UltraHigh:
						if ( value < 0.00001250f ) newValue = 0.00001250f;
						else if ( value > 25000 ) newValue = 25000;
						break;
					case LaserTiming.lt_High:
						if ( value < 0.2f ) newValue = 0.2f;
						else if ( value > 5000 ) newValue = 5000;
						break;
					case LaserTiming.lt_Medium:
						if ( value < 0.02f ) newValue = 0.02f;
						else if ( value > 500 ) newValue = 500;
						break;
					case LaserTiming.lt_Low:
						if ( value < 0.002f ) newValue = 0.002f;
						else if ( value > 50) newValue = 50;
						break;
				}

                // Tickle frequency uses the same per-tick ranges as MinFrequency and MaxFrequency
                // but is not bound by them.
                tickleFrequency = newValue;

                // re-bound when changed
                this.TickleWidth = this.tickleWidth;
            }
        }

        /// <summary>
        /// The stored width is either exactly 0 or lies inside both the pulse-width range and one
        /// tickle period.
        /// </summary>
        [Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [GlobalizedCategory("CAT3,3937")]
        [DisplayName("3730")]
        [Description("3730")]
        public int TickleWidth
        {
            get
            {
                return this.tickleWidth;
            }
            set
            {
                // Zero bypasses every limit and is kept as is.
                if ( value == 0 )
                {
                    tickleWidth = value;
                    return;
                }

                // The width is handled as a float here because the pulse-width bounds and the
                // period limit are floats.
                float newValue = value;

                // The width is kept inside the pulse-width range first, then limited to one tickle
                // period.
                if ( newValue > MaxPulseWidth )
                    newValue = MaxPulseWidth;
                else if ( newValue < MinPulseWidth )
                    newValue = MinPulseWidth;

                // With a tickle frequency of 5 the limit is 1000 / 5 = 200. A width of 500 becomes
                // 200 if the pulse-width range allows it.
                float tickleLimit = 1000 / TickleFrequency;

                // For example, with a pulse range of 2..50000 and a tickle frequency of 5, an
                // input of 1 is raised to 2, stays under 200 and is stored as 2.
                if ( newValue > tickleLimit )
                    newValue = tickleLimit;

                // The fractional part is truncated, so a limit of 333.3 stores 333.
                this.tickleWidth = (int)newValue;
            }
        }
        /// <summary>
        /// Channel-two counterpart of TickleFrequency, with the same tick ranges. Setting it
        /// re-bounds only TickleWidth2.
        /// </summary>
        [Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [GlobalizedCategory("CAT3,3937")]
        [DisplayName("3729")]
        [Description("3729")]
        public float TickleFrequency2
        {
            get
            {
                return this.tickleFrequency2;
            }
            set
            {
				// Same per-tick clamp as TickleFrequency.
				float newValue = value;
				switch ( this.LaserTick )
				{
					case LaserTiming.lt_UltraHigh:
						if ( value < 0.00001250f ) newValue = 0.00001250f;
						else if ( value > 25000 ) newValue = 25000;
						break;
					case LaserTiming.lt_High:
						if ( value < 0.2f ) newValue = 0.2f;
						else if ( value > 5000 ) newValue = 5000;
						break;
					case LaserTiming.lt_Medium:
						if ( value < 0.02f ) newValue = 0.02f;
						else if ( value > 500 ) newValue = 500;
						break;
					case LaserTiming.lt_Low:
						if ( value < 0.002f ) newValue = 0.002f;
						else if ( value > 50) newValue = 50;
						break;
				}

                // This is not bound by MinFrequency or MaxFrequency, only by the tick range above.
                tickleFrequency2 = newValue;

                // re-bound when changed
                this.TickleWidth2 = this.tickleWidth2;
            }
        }
        [Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [GlobalizedCategory("CAT3,3937")]
        [DisplayName("3731")]
        [Description("3731")]
        public int TickleWidth2
        {
            get
            {
                return this.tickleWidth2;
            }
            set
            {
                // Zero bypasses every limit and is kept as is, as in TickleWidth.
                if ( value == 0 )
                {
                    tickleWidth2 = value;
                    return;
                }

                float newValue = value;

                // For example, with a pulse range of 2..40, an input of 100 becomes 40 before the
                // 1000 / TickleFrequency2 limit is applied.
                if ( newValue > MaxPulseWidth )
                    newValue = MaxPulseWidth;
                else if ( newValue < MinPulseWidth )
                    newValue = MinPulseWidth;

                // Same rule as TickleWidth but using TickleFrequency2. For example, 2.5 gives a
                // limit of 400.
                float tickleLimit = 1000 / TickleFrequency2;

                if ( newValue > tickleLimit )
                    newValue = tickleLimit;

                // The cast truncates toward zero, so a limit of 133.3 stores 133.
                this.tickleWidth2 = (int)newValue;
            }
        }

        /// <summary>
        /// Stored only. PropertyFromBytes casts the saved int back without checking that it names a
        /// member.
        /// </summary>
        [Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [TypeConverter(typeof(DigitalRasterModeSignalConverter))]
        [GlobalizedCategory("CAT3,3937")]
        [DisplayName("3843")]
        [Description("3843")]
        public DigitalRasterModeSignal LaserMod1Raster
        {
            get
            {
                return this.laserMod1Raster;
            }
            set
            {
                this.laserMod1Raster = value;
            }
        }
        [Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [TypeConverter(typeof(DigitalRasterModeSignalConverter))]
        [GlobalizedCategory("CAT3,3937")]
        [DisplayName("3844")]
        [Description("3844")]
        public DigitalRasterModeSignal LaserMod2Raster
        {
            get
            {
                return this.laserMod2Raster;
            }
            set
            {
                this.laserMod2Raster = value;
            }
        }

        /// <summary>
        /// Shown only for DigitalBits lasers and loaded from the INI key lasergateactivehigh.
        /// </summary>
        [Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [TypeConverter(typeof(BooleanLogicPolarityConverter))]
        [GlobalizedCategory("CAT4,3938")]
        [DisplayName("3721")]
        [Description("3721")]
        public Boolean LaserOnHigh
        {
            get
            {
                return this.laserOnHigh;
            }
            set
            {
                this.laserOnHigh = value;
            }
        }
        /// <summary>
        /// Shown only for DigitalBits lasers and loaded from lasergate2activehigh.
        /// </summary>
        [Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [TypeConverter(typeof(BooleanLogicPolarityConverter))]
        [GlobalizedCategory("CAT4,3938")]
        [DisplayName("3722")]
        [Description("3722")]
        public Boolean LaserOn2High
        {
            get
            {
                return this.laserOn2High;
            }
            set
            {
                this.laserOn2High = value;
            }
        }

        /// <summary>
        /// Starts at the enum value numbered 0 and is stored only.
        /// </summary>
        [Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [TypeConverter(typeof(DigitalRasterModeSignalConverter))]
        [GlobalizedCategory("CAT4,3938")]
        [DisplayName("3856")]
        [Description("3856")]
        public DigitalRasterModeSignal LaserOn1Raster
        {
            get
            {
                return this.laserOn1Raster;
            }
            set
            {
                this.laserOn1Raster = value;
            }
        }

        /// <summary>
        /// Shown only for DigitalBits lasers and loaded from laserenableactivehigh.
        /// </summary>
        [Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [TypeConverter(typeof(BooleanLogicPolarityConverter))]
        [GlobalizedCategory("CAT5,2202")]
        [DisplayName("3716")]
        [Description("3716")]
        public Boolean LaserEnableHigh
        {
            get
            {
                return this.laserEnableHigh;
            }
            set
            {
                this.laserEnableHigh = value;
            }
        }
        /// <summary>
        /// Uses the same display id 691 as LaserModDelay, so both show the same text with the
        /// microseconds suffix, in different categories.
        /// </summary>
        [Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [GlobalizedCategory("CAT5,2202")]
        [DisplayName("691")]
        [Description("691")]
        public int EnableDelay
        {
            get
            {
                return this.enableDelay;
            }
            set
            {
                // The delay allows up to 65000000, ten times the timeout limit below.
                if ( value < 0 ) this.enableDelay = 0;
                else if ( value > 65000000 ) this.enableDelay = 65000000;
                else this.enableDelay = value;
            }
        }
        /// <summary>
        /// Clamped to 0..6500000, so 7000000 stores 6500000. Only DigitalBits lasers show it.
        /// </summary>
        [Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [GlobalizedCategory("CAT5,2202")]
        [DisplayName("1096")]
        [Description("1096")]
        public int EnableTimeout
        {
            get
            {
                return this.enableTimeout;
            }
            set
            {
                if ( value < 0 ) this.enableTimeout = 0;
                else if ( value > 6500000 ) this.enableTimeout = 6500000;
                else this.enableTimeout = value;
            }
        }
        /// <summary>
        /// Uses the same display id 3716 as LaserEnableHigh but sits in a different category.
        /// Loaded from laserfpkactivehigh.
        /// </summary>
        [Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [TypeConverter(typeof(BooleanLogicPolarityConverter))]
        [GlobalizedCategory("CAT6,3715")]
        [DisplayName("3716")]
        [Description("3716")]
        public Boolean LaserFPKHigh
        {
            get
            {
                return this.laserFPKHigh;
            }
            set
            {
                this.laserFPKHigh = value;
            }
        }

        /// <summary>
        /// For example, 600 stores 500 and 250 is kept. The label gets the microseconds suffix.
        /// </summary>
        [Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [GlobalizedCategory("CAT6,3715")]
        [DisplayName("362")]
        [Description("362")]
        public int FpsWidth
        {
            get
            {
                return this.fpsWidth;
            }
            set
            {
                // Width is at least 1. Zero or negative input becomes 1.
                if ( value < 1 ) this.fpsWidth = 1;
                else if ( value > 500 ) this.fpsWidth = 500;
                else this.fpsWidth = value;
            }
        }
        /// <summary>
        /// For example, -1500 stores -1000 and 2000 stores 1000.
        /// </summary>
        [Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [GlobalizedCategory("CAT6,3715")]
        [DisplayName("418")]
        [Description("418")]
        public int FpsPosition
        {
            get
            {
                return this.fpsPosition;
            }
            set
            {
                // Position may be negative and is clamped to -1000..1000.
                if ( value < -1000 ) this.fpsPosition = -1000;
                else if ( value > 1000 ) this.fpsPosition = 1000;
                else this.fpsPosition = value;
            }
        }

        /// <summary>
        /// Reads tOUT1Raster together with laserPowerMap to give one of three choices, and writes
        /// both fields back when set.
        /// </summary>
        [Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [TypeConverter(typeof(Analog1DataAssignmentConverter))]
        [GlobalizedCategory("CAT7,3939")]
        [DisplayName("3732")]
        [Description("3732")]
        public Analog1DataAssignment Analog1Assignment
        {
            get
            {
                Analog1DataAssignment returnValue = Analog1DataAssignment.PowerMonitor10;

                // Only the PowerMonitor10 output mode consults the power map. The TOUT1 current
                // maps report LaserPowerMode and the power-mode maps report PowerMonitor10.
                switch( this.tOUT1Raster )
                {
                    case AnalogOutputMode.AnalogLaserCurrent:
                        returnValue = Analog1DataAssignment.LaserCurrent;
                        break;
                    case AnalogOutputMode.AnalogPowerMonitor10Volts:
                        // For example, raster AnalogPowerMonitor10Volts with map
                        // MapTOUT2LaserCurrent reports LaserPowerMode.
                        switch( this.laserPowerMap )
                        {
                            case (int)LECDefinitions.LaserPowerMap.MapTOUT1LaserPowermode:
                                returnValue = Analog1DataAssignment.PowerMonitor10;
                                break;
                            case (int)LECDefinitions.LaserPowerMap.MapTOUT2LaserPowermode:
                                returnValue = Analog1DataAssignment.PowerMonitor10;
                                break;
                            case (int)LECDefinitions.LaserPowerMap.MapTOUT1LaserCurrent:
                                returnValue = Analog1DataAssignment.LaserPowerMode;
                                break;
                            case (int)LECDefinitions.LaserPowerMap.MapTOUT2LaserCurrent:
                                returnValue = Analog1DataAssignment.LaserPowerMode;
                                break;
                            default:
                                returnValue = Analog1DataAssignment.PowerMonitor10;
                                break;
                        }
                        break;
                    default:
                        returnValue = Analog1DataAssignment.PowerMonitor10;
                        break;
                }

                return returnValue;
            }
            set
            {
                Analog1DataAssignment comboInput = value;

                // LaserCurrent and PowerMonitor10 keep the current port side and choose its
                // power-mode map. LaserPowerMode forces TOUT1 laser current. Any other value
                // changes nothing.
                switch( comboInput )
                {
                    case Analog1DataAssignment.LaserCurrent:
                        this.tOUT1Raster = AnalogOutputMode.AnalogLaserCurrent;
                        // The port is read before laserPowerMap is reassigned, so the existing
                        // TOUT1/TOUT2 choice is preserved.
                        if ( this.LaserPowerDataAssignment == LECDefinitions.PortDataAssignment.ModulationPortLSBsMSBs )
                            this.laserPowerMap = (int)LECDefinitions.LaserPowerMap.MapTOUT1LaserPowermode;
                        else
                            this.laserPowerMap = (int)LECDefinitions.LaserPowerMap.MapTOUT2LaserPowermode;
                        break;
                    // Same port-keeping rule as the LaserCurrent case. The two cases differ only
                    // in the raster they store.
                    case Analog1DataAssignment.PowerMonitor10:
                        this.tOUT1Raster = AnalogOutputMode.AnalogPowerMonitor10Volts;
                        if ( this.LaserPowerDataAssignment == LECDefinitions.PortDataAssignment.ModulationPortLSBsMSBs )
                            this.laserPowerMap = (int)LECDefinitions.LaserPowerMap.MapTOUT1LaserPowermode;
                        else
                            this.laserPowerMap = (int)LECDefinitions.LaserPowerMap.MapTOUT2LaserPowermode;
                        break;
                    // Only this case stores a laser-current map, and it pairs it with the
                    // PowerMonitor10Volts raster, which is the one combination the getter reads
                    // back as LaserPowerMode.
                    case Analog1DataAssignment.LaserPowerMode:
                        this.tOUT1Raster = AnalogOutputMode.AnalogPowerMonitor10Volts;
                        this.laserPowerMap = (int)LECDefinitions.LaserPowerMap.MapTOUT1LaserCurrent;
                        break;
                    default:
                        break;
                }
           }
        }

        /// <summary>
        /// Changing it changes whether Analog2 is shown, and that only takes effect when
        /// ManageBrowsableProps runs again.
        /// </summary>
        [Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [TypeConverter(typeof(Analog2RasterModeSignalConverter))]
        [GlobalizedCategory("CAT7,3939")]
        [DisplayName("3940")]
        [Description("3940")]
        public AnalogOutputMode TOUT2Raster
        {
            get
            {
                return this.tOUT2Raster;
            }
            set
            {
                this.tOUT2Raster = value;
            }
        }
        /// <summary>
        /// Labelled with the volts suffix. For example, 300 leaves the previous value and 128 is
        /// stored.
        /// </summary>
        [Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [TypeConverter(typeof(VoltageConverter))]
        [GlobalizedCategory("CAT7,3939")]
        [DisplayName("4241")]
        [Description("4241")]
        public int Analog2
        {
            get
            {
                return this.analog2;
            }
            set
            {
                // Values outside 0..255 are ignored and the previous value stays.
                if ( value < 0 || value > 255 ) return;
                this.analog2 = value;
            }
        }

        /// <summary>
        /// Shown for every laser type and stored only.
        /// </summary>
        [Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [TypeConverter(typeof(BooleanYesNoConverter))]
        [GlobalizedCategory("CAT8,1333")]
        [DisplayName("1672")]
        [Description("1672")]
        public Boolean VisiblePointer
        {
            get
            {
                return this.visiblePointer;
            }
            set
            {
                this.visiblePointer = value;
            }
        }
        /// <summary>
        /// Hidden from the grid. Setting it directly changes what Analog1Assignment reports, and
        /// through that, the map chosen by the LaserPowerDataAssignment setter.
        /// </summary>
        [Browsable(false)]
        public AnalogOutputMode TOUT1Raster
        {
            get
            {
                return this.tOUT1Raster;
            }
            set
            {
                this.tOUT1Raster = value;
            }
        }
        /// <summary>
        /// Hidden from the grid. Any int is accepted and persisted.
        /// </summary>
        [Browsable(false)]
        public int LaserOn2Cfg
        {
            get
            {
                return this.laserOn2Cfg;
            }
            set
            {
                this.laserOn2Cfg = value;
            }
        }

        #region Not_Configurable_Properties

        /// <summary>
        /// Properties in this region are hidden from the grid and store values without checks, yet
        /// they are still saved, loaded, copied and compared like the others.
        /// </summary>
        [Browsable(false)]
        public int InitType
        {
            get
            {
                return this.initType;
            }
            set
            {
                this.initType = value;
            }
        }
        /// <summary>
        /// INI initlaser loads it, with any non-zero value giving true.
        /// </summary>
        [Browsable(false)]
        public bool InitLaser
        {
            get
            {
                return this.initLaser;
            }
            set
            {
                this.initLaser = value;
            }
        }
        /// <summary>
        /// Stored as given, with no range or ordering check against MaxVolts.
        /// </summary>
        [Browsable(false)]
        public float MinVolts
        {
            get
            {
                return this.minVolts;
            }
            set
            {
                this.minVolts = value;
            }
        }
        /// <summary>
        /// Defaults to 10 and is stored without checks.
        /// </summary>
        [Browsable(false)]
        public float MaxVolts
        {
            get
            {
                return this.maxVolts;
            }
            set
            {
                this.maxVolts = value;
            }
        }
        /// <summary>
        /// Defaults to true. It is only persisted, copied and compared.
        /// </summary>
        [Browsable(false)]
        public bool FixedWatts
        {
            get
            {
                return this.fixedWatts;
            }
            set
            {
                this.fixedWatts = value;
            }
        }
        /// <summary>
        /// FromINIFile sets it from the DISPLAY laserpowerunits text, and ToXML writes it as the
        /// WattsUnits element.
        /// </summary>
        [Browsable(false)]
        public bool WattsFlag
        {
            get
            {
                return this.wattsFlag;
            }
            set
            {
                this.wattsFlag = value;
            }
        }
        /// <summary>
        /// Parsed with usCulture in FromINIFile and stored without checks.
        /// </summary>
        [Browsable(false)]
        public float MinWatts
        {
            get
            {
                return this.minWatts;
            }
            set
            {
                this.minWatts = value;
            }
        }
        /// <summary>
        /// Defaults to 70 and is stored without checks.
        /// </summary>
        [Browsable(false)]
        public float MaxWatts
        {
            get
            {
                return this.maxWatts;
            }
            set
            {
                this.maxWatts = value;
            }
        }
        /// <summary>
        /// Loaded from the INI key extpwrctrl.
        /// </summary>
        [Browsable(false)]
        public bool UseExtPwrCtrl
        {
            get
            {
                return this.useExtPwrCtrl;
            }
            set
            {
                this.useExtPwrCtrl = value;
            }
        }
        /// <summary>
        /// Loaded from the INI key knobpower.
        /// </summary>
        [Browsable(false)]
        public bool ExtPwrCtrl
        {
            get
            {
                return this.extPwrCtrl;
            }
            set
            {
                this.extPwrCtrl = value;
            }
        }
        /// <summary>
        /// Written to XML, the byte records and the INI reader under the name syncpowerandgate.
        /// </summary>
        [Browsable(false)]
        public bool SyncPowerAndGate
        {
            get
            {
                return this.syncPowerAndGate;
            }
            set
            {
                this.syncPowerAndGate = value;
            }
        }
        #endregion
        #endregion

        #region Methods
        /// <summary>
        /// Each increment stands for one record written by PropertiesToBytes. The count must stay
        /// in step with that method whenever a property is added or removed.
        /// </summary>
        public override int NumProperties(int ACount)
        {
            // ACount arrives holding the count already made by the caller. This method adds 54
            // laser records, the same 54 that PropertiesToBytes writes, so a call with 0 passes 54
            // to the base.
            ACount++; // InitType
            ACount++; // InitLaser
            ACount++; // LaserType
            ACount++; // LaserTiming
            ACount++; // LaserPowerMap
            ACount++; // LaserPowerMode,
            ACount++; // Analog2
            ACount++; // FpsWidth
            ACount++; // FpsPosition
            ACount++; // TickleWidth
            ACount++; // TickleWidth2
            ACount++; // TickleFrequency,
            ACount++; // TickleFrequency2,
            ACount++; // ExtPwrCtrl,
            ACount++; // UseExtPwrCtrl,
            ACount++; // VisiblePointer,
            ACount++; // LaserPowerDelay,
            ACount++; // LaserModDelay,
            ACount++; // EnableDelay,
            ACount++; // EnableTimeout
            ACount++; // LaserEnableHigh,
            ACount++; // LaserOnHigh,
            ACount++; // LaserOn2High
            ACount++; // EightBitHigh,
            ACount++; // PowerLatchHigh,
            ACount++; // LaserFPKHigh,
            ACount++; // LaserMOD1High,
            ACount++; // LaserMOD2High,
            ACount++; // LaserOn1Raster
            ACount++; // LaserMod1Raster
            ACount++; // LaserMod2Raster
            ACount++; // TOUT1Raster,
            ACount++; // TOUT2Raster,
            ACount++; // LaserOn2Cfg,
            ACount++; // MinWatts,
            ACount++; // MaxWatts,
            ACount++; // MinBits,
            ACount++; // MaxBits,
            ACount++; // InitBits,
            ACount++; // MinVolts,
            ACount++; // MaxVolts,
            ACount++; // MinFrequency,
            ACount++; // MaxFrequency,
            ACount++; // MinPulseWidth,
            ACount++; // MaxPulseWidth,
            ACount++; // MinDutyCycle,
            ACount++; // MaxDutyCycle,
            ACount++; // SyncPowerAndGate,

            // display parameters
            ACount++; // FixedPower
            ACount++; // FixedFreq
            ACount++; // FixedPW
            ACount++; // FixedWatts
            ACount++; // WattsFlag
            ACount++; // EightBitName

            // The base adds its own properties on top of this count.
            return base.NumProperties(ACount);
        }

        /// <summary>
        /// Matches a record by name and decodes it at dataOffset. Names not handled here are passed
        /// to the base.
        /// </summary>
        public override LECResponse PropertyFromBytes(ref byte[] byteArray, ref LECPropertyHeader propRecord)
        {
            #region returnResponse
            // LaserType, LaserTiming and LaserPowerMap are written to fields without checks.
            // Everything else goes through the clamping setters, so stored values outside their
            // ranges are changed on load.
            if ( propRecord.propertyName.Equals("LaserType") )
                this.laserType = BitConverter.ToInt32(byteArray, propRecord.dataOffset);

            else if ( propRecord.propertyName.Equals("InitType") )
                this.InitType = BitConverter.ToInt32(byteArray, propRecord.dataOffset);

            else if ( propRecord.propertyName.Equals("InitLaser") )
                this.InitLaser = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);

            else if ( propRecord.propertyName.Equals("LaserTiming") )
                this.laserTiming = BitConverter.ToInt32(byteArray, propRecord.dataOffset);

            else if ( propRecord.propertyName.Equals("LaserPowerMap") )
                this.laserPowerMap = BitConverter.ToInt32(byteArray, propRecord.dataOffset);

            else if ( propRecord.propertyName.Equals("Analog2") )
                this.Analog2 = BitConverter.ToInt32(byteArray, propRecord.dataOffset);

            else if ( propRecord.propertyName.Equals("FpsWidth") )
                this.FpsWidth = BitConverter.ToInt32(byteArray, propRecord.dataOffset);

            else if ( propRecord.propertyName.Equals("FpsPosition") )
                this.FpsPosition = BitConverter.ToInt32(byteArray, propRecord.dataOffset);

            else if ( propRecord.propertyName.Equals("TickleWidth") )
                this.TickleWidth = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            
            else if ( propRecord.propertyName.Equals("TickleWidth2") )
                this.TickleWidth2 = BitConverter.ToInt32(byteArray, propRecord.dataOffset);

            else if ( propRecord.propertyName.Equals("TickleFrequency") )
                this.TickleFrequency = BitConverter.ToSingle(byteArray, propRecord.dataOffset);

            else if ( propRecord.propertyName.Equals("TickleFrequency2") )
                this.TickleFrequency2 = BitConverter.ToSingle(byteArray, propRecord.dataOffset);

            else if ( propRecord.propertyName.Equals("ExtPwrCtrl") )
                this.ExtPwrCtrl = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);

            else if ( propRecord.propertyName.Equals("UseExtPwrCtrl") )
                this.UseExtPwrCtrl = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);

            else if ( propRecord.propertyName.Equals("VisiblePointer") )
                this.VisiblePointer = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);

            else if ( propRecord.propertyName.Equals("LaserPowerDelay") )
                this.LaserPowerDelay = BitConverter.ToInt32(byteArray, propRecord.dataOffset);

            else if ( propRecord.propertyName.Equals("LaserModDelay") )
                this.LaserModDelay = BitConverter.ToInt32(byteArray, propRecord.dataOffset);

            else if ( propRecord.propertyName.Equals("EnableDelay") )
                this.EnableDelay = BitConverter.ToInt32(byteArray, propRecord.dataOffset);

            else if ( propRecord.propertyName.Equals("EnableTimeout") )
                this.EnableTimeout = BitConverter.ToInt32(byteArray, propRecord.dataOffset);

            else if ( propRecord.propertyName.Equals("LaserEnableHigh") )
                this.LaserEnableHigh = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);

            else if ( propRecord.propertyName.Equals("LaserOnHigh") )
                this.LaserOnHigh = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);

            else if ( propRecord.propertyName.Equals("LaserOn2High") )
                this.LaserOn2High = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);

            else if ( propRecord.propertyName.Equals("EightBitHigh") )
                this.EightBitHigh = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);

            else if ( propRecord.propertyName.Equals("PowerLatchHigh") )
                this.PowerLatchHigh = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);

            else if ( propRecord.propertyName.Equals("LaserFPKHigh") )
                this.LaserFPKHigh = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);

            else if ( propRecord.propertyName.Equals("LaserMOD1High") )
                this.LaserMOD1High= BitConverter.ToBoolean(byteArray, propRecord.dataOffset);

            else if ( propRecord.propertyName.Equals("LaserMOD2High") )
                this.LaserMOD2High= BitConverter.ToBoolean(byteArray, propRecord.dataOffset);

            else if ( propRecord.propertyName.Equals("SyncPowerAndGate") )
                this.SyncPowerAndGate= BitConverter.ToBoolean(byteArray, propRecord.dataOffset);

            else if ( propRecord.propertyName.Equals("LaserOn2Cfg") )
                this.LaserOn2Cfg = BitConverter.ToInt32(byteArray, propRecord.dataOffset);

            else if ( propRecord.propertyName.Equals("LaserOn1Raster") )
                this.LaserOn1Raster = (DigitalRasterModeSignal)BitConverter.ToInt32(byteArray, propRecord.dataOffset);

            else if ( propRecord.propertyName.Equals("LaserMod1Raster") )
                this.LaserMod1Raster = (DigitalRasterModeSignal)BitConverter.ToInt32(byteArray, propRecord.dataOffset);

            else if ( propRecord.propertyName.Equals("LaserMod2Raster") )
                this.LaserMod2Raster = (DigitalRasterModeSignal)BitConverter.ToInt32(byteArray, propRecord.dataOffset);

            else if ( propRecord.propertyName.Equals("TOUT1Raster") )
                this.TOUT1Raster = (AnalogOutputMode)BitConverter.ToInt32(byteArray, propRecord.dataOffset);

            else if ( propRecord.propertyName.Equals("TOUT2Raster") )
                this.TOUT2Raster = (AnalogOutputMode)BitConverter.ToInt32(byteArray, propRecord.dataOffset);

            else if ( propRecord.propertyName.Equals("LaserPowerMode") )
                this.LaserPowerMode = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);

            else if ( propRecord.propertyName.Equals("MinWatts") )
                this.MinWatts= BitConverter.ToSingle(byteArray, propRecord.dataOffset);

            else if ( propRecord.propertyName.Equals("MaxWatts") )
                this.MaxWatts= BitConverter.ToSingle(byteArray, propRecord.dataOffset);

            else if ( propRecord.propertyName.Equals("MinBits") )
                this.MinBits= BitConverter.ToInt32(byteArray, propRecord.dataOffset);

            else if ( propRecord.propertyName.Equals("MaxBits") )
                this.MaxBits= BitConverter.ToInt32(byteArray, propRecord.dataOffset);

            else if ( propRecord.propertyName.Equals("InitBits") )
                this.InitBits= BitConverter.ToInt32(byteArray, propRecord.dataOffset);

            else if ( propRecord.propertyName.Equals("MinVolts") )
                this.MinVolts= BitConverter.ToSingle(byteArray, propRecord.dataOffset);

            else if ( propRecord.propertyName.Equals("MaxVolts") )
                this.MaxVolts= BitConverter.ToSingle(byteArray, propRecord.dataOffset);

            else if ( propRecord.propertyName.Equals("MinFrequency") )
                this.MinFrequency= BitConverter.ToSingle(byteArray, propRecord.dataOffset);

            else if ( propRecord.propertyName.Equals("MaxFrequency") )
                this.MaxFrequency= BitConverter.ToSingle(byteArray, propRecord.dataOffset);

            else if ( propRecord.propertyName.Equals("MinPulseWidth") )
                this.MinPulseWidth= BitConverter.ToSingle(byteArray, propRecord.dataOffset);

            else if ( propRecord.propertyName.Equals("MaxPulseWidth") )
                this.MaxPulseWidth= BitConverter.ToSingle(byteArray, propRecord.dataOffset);

            else if ( propRecord.propertyName.Equals("MinDutyCycle") )
                this.MinDutyCycle= BitConverter.ToInt32(byteArray, propRecord.dataOffset);

            else if ( propRecord.propertyName.Equals("MaxDutyCycle") )
                this.MaxDutyCycle= BitConverter.ToInt32(byteArray, propRecord.dataOffset);

            else if ( propRecord.propertyName.Equals("FixedPower") )
                this.FixedPower = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);

            else if ( propRecord.propertyName.Equals("FixedFreq") )
                this.FixedFreq = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);

            else if ( propRecord.propertyName.Equals("FixedPW") )
                this.FixedPW = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);

            else if ( propRecord.propertyName.Equals("FixedWatts") )
                this.FixedWatts = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);

            else if ( propRecord.propertyName.Equals("WattsFlag") )
                this.WattsFlag = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);

            else if ( propRecord.propertyName.Equals("EightBitName") )
            {
                // EightBitName is UTF-16 little-endian, and size is its length in bytes, so 10
                // bytes give 5 characters.
                UnicodeEncoding converter = new UnicodeEncoding();

                // Only the record's own byte slice is decoded, so no terminator is needed, and a
                // size of 0 gives an empty name.
                this.EightBitName = converter.GetString(byteArray, propRecord.dataOffset, propRecord.size);
            }
            else
                return base.PropertyFromBytes(ref byteArray, ref propRecord);
            #endregion

            // Every record name handled above reports LEC_OK, even when its setter clamped or
            // ignored the value.
            return LECResponse.LEC_OK;
        }

        /// <summary>
        /// Writes one name-tagged record per property. The name strings must match those in
        /// PropertyFromBytes exactly.
        /// </summary>
        public override int PropertiesToBytes(ref byte[] byteArray, String structName,
                                                 int arrayRank, ref int jumpTableStart,
                                                 ref int propertiesStart, ref int numProperties)
        {
            #region PropertiesToBytes
            // propArray is reused for every record. Each call passes the buffer, offsets and
            // counters by reference, so changes made by GetPropertyHeaders carry into the next
            // call.
            byte[] propArray = null;

            // Written from the raw field. PropertyFromBytes reads it back into the field with
            // ToInt32.
            propArray = BitConverter.GetBytes(this.laserType);
            objutils.GetPropertyHeaders(ref byteArray, structName, "LaserType", ref propArray,
                                                arrayRank, ref jumpTableStart, ref propertiesStart,
                                                ref numProperties);

            // BitConverter.GetBytes on an int gives 4 bytes in machine byte order, which
            // PropertyFromBytes reads with ToInt32 at dataOffset.
            propArray = BitConverter.GetBytes(InitType);
            objutils.GetPropertyHeaders(ref byteArray, structName, "InitType", ref propArray,
                                                arrayRank, ref jumpTableStart, ref propertiesStart,
                                                ref numProperties);

            // A bool becomes a single byte, read back with ToBoolean, which treats any non-zero
            // byte as true.
            propArray = BitConverter.GetBytes(InitLaser);
            objutils.GetPropertyHeaders(ref byteArray, structName, "InitLaser", ref propArray,
                                                arrayRank, ref jumpTableStart, ref propertiesStart,
                                                ref numProperties);

            // LaserTiming is written before the frequency and width records. When records are
            // applied in this order, those setters clamp with the saved tick.
            propArray = BitConverter.GetBytes(this.laserTiming);
            objutils.GetPropertyHeaders(ref byteArray, structName, "LaserTiming", ref propArray,
                                                arrayRank, ref jumpTableStart, ref propertiesStart,
                                                ref numProperties);

            // The map is written raw, so an unknown map value is saved and reloaded unchanged.
            propArray = BitConverter.GetBytes(this.laserPowerMap);
            objutils.GetPropertyHeaders(ref byteArray, structName, "LaserPowerMap", ref propArray,
                                                arrayRank, ref jumpTableStart, ref propertiesStart,
                                                ref numProperties);

            // Written from the getter as 4 bytes. On load the setter drops any value outside
            // 0..255.
            propArray = BitConverter.GetBytes(Analog2);
            objutils.GetPropertyHeaders(ref byteArray, structName, "Analog2", ref propArray,
                arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            propArray = BitConverter.GetBytes(FpsWidth);
            objutils.GetPropertyHeaders(ref byteArray, structName, "FpsWidth", ref propArray,
                                                arrayRank, ref jumpTableStart, ref propertiesStart,
                                                ref numProperties);
            propArray = BitConverter.GetBytes(FpsPosition);
            objutils.GetPropertyHeaders(ref byteArray, structName, "FpsPosition", ref propArray,
                arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            // When records are applied in this order, the tickle widths are clamped before the
            // pulse-width and tickle-frequency records arrive, and those later setters may reduce
            // them again.
            propArray = BitConverter.GetBytes(TickleWidth);
            objutils.GetPropertyHeaders(ref byteArray, structName, "TickleWidth", ref propArray,
                arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            propArray = BitConverter.GetBytes(TickleWidth2);
            objutils.GetPropertyHeaders(ref byteArray, structName, "TickleWidth2", ref propArray,
                arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            // Floats become 4 bytes and are read back with ToSingle, so the exact bit pattern
            // survives the round trip.
            propArray = BitConverter.GetBytes(TickleFrequency);
            objutils.GetPropertyHeaders(ref byteArray, structName, "TickleFrequency", ref propArray,
                arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            propArray = BitConverter.GetBytes(TickleFrequency2);
            objutils.GetPropertyHeaders(ref byteArray, structName, "TickleFrequency2", ref propArray,
                arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            propArray = BitConverter.GetBytes(ExtPwrCtrl);
            objutils.GetPropertyHeaders(ref byteArray, structName, "ExtPwrCtrl", ref propArray,
                arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            propArray = BitConverter.GetBytes(UseExtPwrCtrl);
            objutils.GetPropertyHeaders(ref byteArray, structName, "UseExtPwrCtrl", ref propArray,
                arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            propArray = BitConverter.GetBytes(VisiblePointer);
            objutils.GetPropertyHeaders(ref byteArray, structName, "VisiblePointer", ref propArray,
                arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            // Delays are written as stored. A LaserPowerDelay that came from an INI file is
            // therefore saved after its multiplication by 1000.
            propArray = BitConverter.GetBytes(LaserPowerDelay);
            objutils.GetPropertyHeaders(ref byteArray, structName, "LaserPowerDelay", ref propArray,
                arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            propArray = BitConverter.GetBytes(LaserModDelay);
            objutils.GetPropertyHeaders(ref byteArray, structName, "LaserModDelay", ref propArray,
                arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            propArray = BitConverter.GetBytes(EnableDelay);
            objutils.GetPropertyHeaders(ref byteArray, structName, "EnableDelay", ref propArray,
                arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            propArray = BitConverter.GetBytes(EnableTimeout);
            objutils.GetPropertyHeaders(ref byteArray, structName, "EnableTimeout", ref propArray,
                arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            propArray = BitConverter.GetBytes(LaserEnableHigh);
            objutils.GetPropertyHeaders(ref byteArray, structName, "LaserEnableHigh", ref propArray,
                arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            propArray = BitConverter.GetBytes(LaserOnHigh);
            objutils.GetPropertyHeaders(ref byteArray, structName, "LaserOnHigh", ref propArray,
                arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            propArray = BitConverter.GetBytes(LaserOn2High);
            objutils.GetPropertyHeaders(ref byteArray, structName, "LaserOn2High", ref propArray,
                arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            propArray = BitConverter.GetBytes(EightBitHigh);
            objutils.GetPropertyHeaders(ref byteArray, structName, "EightBitHigh", ref propArray,
                arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            propArray = BitConverter.GetBytes(PowerLatchHigh);
            objutils.GetPropertyHeaders(ref byteArray, structName, "PowerLatchHigh", ref propArray,
                arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            propArray = BitConverter.GetBytes(LaserFPKHigh);
            objutils.GetPropertyHeaders(ref byteArray, structName, "LaserFPKHigh", ref propArray,
                arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            propArray = BitConverter.GetBytes(LaserMOD1High);
            objutils.GetPropertyHeaders(ref byteArray, structName, "LaserMOD1High", ref propArray,
                arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            propArray = BitConverter.GetBytes(LaserMOD2High);
            objutils.GetPropertyHeaders(ref byteArray, structName, "LaserMOD2High", ref propArray,
                arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
            propArray = BitConverter.GetBytes(SyncPowerAndGate);
            objutils.GetPropertyHeaders(ref byteArray, structName, "SyncPowerAndGate", ref propArray,
                arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            propArray = BitConverter.GetBytes(LaserOn2Cfg);
            objutils.GetPropertyHeaders(ref byteArray, structName, "LaserOn2Cfg", ref propArray,
                arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            // Enum settings are written as their underlying ints, and PropertyFromBytes casts them
            // back.
            propArray = BitConverter.GetBytes((int)LaserOn1Raster);
            objutils.GetPropertyHeaders(ref byteArray, structName, "LaserOn1Raster", ref propArray,
                                                arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            propArray = BitConverter.GetBytes((int)LaserMod1Raster);
            objutils.GetPropertyHeaders(ref byteArray, structName, "LaserMod1Raster", ref propArray,
                                                arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            propArray = BitConverter.GetBytes((int)LaserMod2Raster);
            objutils.GetPropertyHeaders(ref byteArray, structName, "LaserMod2Raster", ref propArray,
                                                arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            propArray = BitConverter.GetBytes((int)TOUT1Raster);
            objutils.GetPropertyHeaders(ref byteArray, structName, "TOUT1Raster", ref propArray,
                arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            propArray = BitConverter.GetBytes((int)TOUT2Raster);
            objutils.GetPropertyHeaders(ref byteArray, structName, "TOUT2Raster", ref propArray,
                arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            propArray = BitConverter.GetBytes(LaserPowerMode);
            objutils.GetPropertyHeaders(ref byteArray, structName, "LaserPowerMode", ref propArray,
                arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            // Watts and volts go out as 4-byte floats, and the bit settings that follow as 4-byte
            // ints.
            propArray = BitConverter.GetBytes(MinWatts);
            objutils.GetPropertyHeaders(ref byteArray, structName, "MinWatts", ref propArray,
                arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            propArray = BitConverter.GetBytes(this.MaxWatts);
            objutils.GetPropertyHeaders(ref byteArray, structName, "MaxWatts", ref propArray,
                arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            propArray = BitConverter.GetBytes(this.MinBits);
            objutils.GetPropertyHeaders(ref byteArray, structName, "MinBits", ref propArray,
                arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            propArray = BitConverter.GetBytes(this.MaxBits);
            objutils.GetPropertyHeaders(ref byteArray, structName, "MaxBits", ref propArray,
                arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            propArray = BitConverter.GetBytes(this.InitBits);
            objutils.GetPropertyHeaders(ref byteArray, structName, "InitBits", ref propArray,
                arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            propArray = BitConverter.GetBytes(MinVolts);
            objutils.GetPropertyHeaders(ref byteArray, structName, "MinVolts", ref propArray,
                arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            propArray = BitConverter.GetBytes(MaxVolts);
            objutils.GetPropertyHeaders(ref byteArray, structName, "MaxVolts", ref propArray,
                arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            // The frequencies come before the pulse widths, so when records are read back in this
            // order, the pulse-width setters see the saved frequency bounds.
            propArray = BitConverter.GetBytes(MinFrequency);
            objutils.GetPropertyHeaders(ref byteArray, structName, "MinFrequency", ref propArray,
                arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            propArray = BitConverter.GetBytes(MaxFrequency);
            objutils.GetPropertyHeaders(ref byteArray, structName, "MaxFrequency", ref propArray,
                arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            // When records are read in this order, MinPulseWidth arrives before MaxPulseWidth, so
            // it is capped by the maximum held at that moment.
            propArray = BitConverter.GetBytes(MinPulseWidth);
            objutils.GetPropertyHeaders(ref byteArray, structName, "MinPulseWidth", ref propArray,
                arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            propArray = BitConverter.GetBytes(MaxPulseWidth);
            objutils.GetPropertyHeaders(ref byteArray, structName, "MaxPulseWidth", ref propArray,
                arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            propArray = BitConverter.GetBytes(MinDutyCycle);
            objutils.GetPropertyHeaders(ref byteArray, structName, "MinDutyCycle", ref propArray,
                arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            propArray = BitConverter.GetBytes(MaxDutyCycle);
            objutils.GetPropertyHeaders(ref byteArray, structName, "MaxDutyCycle", ref propArray,
                arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            // The display flags follow, matching the display group counted in NumProperties.
            propArray = BitConverter.GetBytes(FixedPower);
            objutils.GetPropertyHeaders(ref byteArray, structName, "FixedPower", ref propArray,
                arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            propArray = BitConverter.GetBytes(FixedFreq);
            objutils.GetPropertyHeaders(ref byteArray, structName, "FixedFreq", ref propArray,
                arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            propArray = BitConverter.GetBytes(FixedPW);
            objutils.GetPropertyHeaders(ref byteArray, structName, "FixedPW", ref propArray,
                arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            propArray = BitConverter.GetBytes(FixedWatts);
            objutils.GetPropertyHeaders(ref byteArray, structName, "FixedWatts", ref propArray,
                arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            propArray = BitConverter.GetBytes(WattsFlag);
            objutils.GetPropertyHeaders(ref byteArray, structName, "WattsFlag", ref propArray,
                arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            // The name is encoded as UTF-16 to match the decoding in PropertyFromBytes.
            UnicodeEncoding converter = new UnicodeEncoding();
            // Two bytes per character with no byte-order mark, so the default "Supplemental" gives
            // 24 bytes, and that length becomes the record size PropertyFromBytes decodes.
            propArray = converter.GetBytes(EightBitName.ToCharArray());
            objutils.GetPropertyHeaders(ref byteArray, structName, "EightBitName", ref propArray,
                arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
            #endregion

            // The base records follow the laser records in the same buffer.
            return base.PropertiesToBytes(ref byteArray, structName, arrayRank, ref jumpTableStart,
                                          ref propertiesStart, ref numProperties);
        }

        /// <summary>
        /// Appends unit strings to the localized names, then shows or hides properties by laser
        /// type. This must be re-run after a property that drives visibility changes.
        /// </summary>
        public override void ManageBrowsableProps()
        {
            #region PROPS
            // Each label pairs the localized text for the id used in the property's DisplayName
            // attribute with a unit suffix. For example, LaserPowerDelay uses 563 plus the
            // milliseconds string.
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("LaserPowerDelay",
                                                                LocStr.GetLocStr(563) + LECLibrary.DisplayMillisecondsString,
                                                                ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("LaserModDelay",
                                                                LocStr.GetLocStr(691) + LECLibrary.DisplayMicrosecondsString,
                                                                ref this.instanceProperties);
            // Frequency labels, including the tickle ones, use the frequency suffix. Pulse widths,
            // tickle widths and the enable and first-pulse settings use the microseconds suffix.
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("MinFrequency",
                                                                LocStr.GetLocStr(3737) + LECLibrary.DisplayFrequencyString,
                                                                ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("MaxFrequency",
                                                                LocStr.GetLocStr(3738) + LECLibrary.DisplayFrequencyString,
                                                                ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("MinPulseWidth",
                                                                LocStr.GetLocStr(3742) + LECLibrary.DisplayMicrosecondsString,
                                                                ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("MaxPulseWidth",
                                                                LocStr.GetLocStr(3743) + LECLibrary.DisplayMicrosecondsString,
                                                                ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("MinDutyCycle",
                                                                LocStr.GetLocStr(3740) + LECLibrary.DisplayPercentString,
                                                                ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("MaxDutyCycle",
                                                                LocStr.GetLocStr(3741) + LECLibrary.DisplayPercentString,
                                                                ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("TickleFrequency",
                                                                LocStr.GetLocStr(3728) + LECLibrary.DisplayFrequencyString,
                                                                ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("TickleWidth",
                                                                LocStr.GetLocStr(3730) + LECLibrary.DisplayMicrosecondsString,
                                                                ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("TickleFrequency2",
                                                                LocStr.GetLocStr(3729) + LECLibrary.DisplayFrequencyString,
                                                                ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("TickleWidth2",
                                                                LocStr.GetLocStr(3731) + LECLibrary.DisplayMicrosecondsString,
                                                                ref this.instanceProperties);
            // EnableDelay gets id 691, the same as LaserModDelay, so the two rows show the same
            // text.
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("EnableDelay",
                                                                LocStr.GetLocStr(691) + LECLibrary.DisplayMicrosecondsString,
                                                                ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("EnableTimeout",
                                                                LocStr.GetLocStr(1096) + LECLibrary.DisplayMicrosecondsString,
                                                                ref this.instanceProperties);
            // Both first-pulse settings get the microseconds suffix, including FpsPosition, which
            // may be negative.
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("FpsWidth",
                                                                LocStr.GetLocStr(362) + LECLibrary.DisplayMicrosecondsString,
                                                                ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("FpsPosition",
                                                                LocStr.GetLocStr(418) + LECLibrary.DisplayMicrosecondsString,
                                                                ref this.instanceProperties);
            // Analog2 is labelled with the volts suffix.
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("Analog2",
                                                                LocStr.GetLocStr(4241) + LECLibrary.DisplayVoltsString,
                                                                ref this.instanceProperties);

            // DisplayName and CurrentFilePath are shown for every laser type.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DisplayName", true, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CurrentFilePath", true, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ShowPower", true, ref this.instanceProperties);

            // LaserPowerType stays visible so the type is still on screen when the
            // DigitalBits-only rows are hidden.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserPowerType", true, ref this.instanceProperties);
            // Most power, enable and first-pulse settings are shown only for a DigitalBits laser.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EightBitHigh", this.LaserPowerType == LaserType.DigitalBits,
                                                                ref this.instanceProperties);
            // The power latch is hidden in 7-bit power mode.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PowerLatchHigh", this.LaserPowerType == LaserType.DigitalBits &&
                                                                                  !this.laserPowerMode,
                                                                ref this.instanceProperties);
            // The initial bits and the bit range are shown only for DigitalBits lasers.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("InitBits", this.LaserPowerType == LaserType.DigitalBits,
                                                                ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MinBits", this.LaserPowerType == LaserType.DigitalBits,
                                                                ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MaxBits", this.LaserPowerType == LaserType.DigitalBits,
                                                                ref this.instanceProperties);
            // Both assignment properties rewrite laserPowerMap and appear together only for
            // DigitalBits lasers.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserPowerDataAssignment", this.LaserPowerType == LaserType.DigitalBits,
                                                                ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Analog1Assignment", this.LaserPowerType == LaserType.DigitalBits,
                                                                ref this.instanceProperties);
            // The name is hidden only for the TOUT1 power-mode map, regardless of laser type.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EightBitName", this.laserPowerMap != (int)LECDefinitions.LaserPowerMap.MapTOUT1LaserPowermode,
                                                                ref this.instanceProperties);
            // The power-mode flag and the power delay are DigitalBits-only.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserPowerMode", this.LaserPowerType == LaserType.DigitalBits,
                                                                ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserPowerDelay", this.LaserPowerType == LaserType.DigitalBits,
                                                                ref this.instanceProperties);

            // The timing, modulation, frequency, tickle and duty-cycle rows are shown for every
            // laser type.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ShowFreq", true, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ShowPW", true, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserTick", true, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserMOD1High", true, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserMOD2High", true, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserModDelay", true, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MinFrequency", true, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MaxFrequency", true, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("TickleFrequency", true, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("TickleWidth", true, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("TickleFrequency2", true, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("TickleWidth2", true, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MinDutyCycle", true, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MaxDutyCycle", true, ref this.instanceProperties);

            // Unlike the frequency range, the pulse-width range is shown only for DigitalBits
            // lasers.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MinPulseWidth", this.LaserPowerType == LaserType.DigitalBits,
                                                                ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MaxPulseWidth", this.LaserPowerType == LaserType.DigitalBits,
                                                                ref this.instanceProperties);
            // Gate polarities, enable settings and first-pulse settings also follow
            // LaserPowerType.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserOnHigh", this.LaserPowerType == LaserType.DigitalBits,
                                                                ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserOn2High", this.LaserPowerType == LaserType.DigitalBits,
                                                                ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserEnableHigh", this.LaserPowerType == LaserType.DigitalBits,
                                                                ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EnableDelay", this.LaserPowerType == LaserType.DigitalBits,
                                                                ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EnableTimeout", this.LaserPowerType == LaserType.DigitalBits,
                                                                ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserFPKHigh", this.LaserPowerType == LaserType.DigitalBits,
                                                                ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FpsWidth", this.LaserPowerType == LaserType.DigitalBits,
                                                                ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FpsPosition", this.LaserPowerType == LaserType.DigitalBits,
                                                                ref this.instanceProperties);
            // Analog2 is shown only when TOUT2 is in the 10 V power-monitor mode.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Analog2", this.TOUT2Raster == AnalogOutputMode.AnalogPowerMonitor10Volts,
                                                                ref this.instanceProperties);

            // VisiblePointer is shown for every laser type.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("VisiblePointer", true, ref this.instanceProperties);

            #endregion
            // The base runs last, so its settings for shared properties override the ones made
            // here.
            base.ManageBrowsableProps();
        }

        /// <summary>
        /// Writes every setting as one flat "Data" element. Element names are short forms that
        /// differ from the property names.
        /// </summary>
        public override LECResponse ToXML(string fileName)
        {
            // The file is created or overwritten before anything is written.
            StreamWriter sw = File.CreateText(fileName);
            // The StreamWriter and this writer are created before the try, so an error opening the
            // file propagates to the caller instead of being turned into a return code.
            XmlTextWriter xmlOut = new XmlTextWriter(sw);

            try
            {
                // tabs holds the indent for level 0. Each child line writes it plus one tab, and
                // the closing tag uses it alone.
                String tabs = XmlHelper.Indent(0);

                // Line breaks are written explicitly with WriteWhitespace, so the layout does not
                // depend on the writer's formatting settings.
                xmlOut.WriteStartDocument();
                xmlOut.WriteWhitespace("\r\n");

                // The root carries the type and version labels from the base, which a reader can
                // check before parsing the children.
                xmlOut.WriteStartElement("Data");
                xmlOut.WriteAttributeString("type", this.ConfigType);
                xmlOut.WriteAttributeString("rev", this.Version);

                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");
                // ProductCode, HideFromUI and Locked come from the base and lead the element,
                // before the laser settings. ProductCode is written as its int value.
                xmlOut.WriteElementString("ProductCode", ((int)this.ProductCode).ToString());

                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");
                xmlOut.WriteElementString("HideFromUI", (this.HideFromUI.ToString()));

                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");
                xmlOut.WriteElementString("Locked", (this.Locked.ToString()));

                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");
                // The name is written under LsrName, not DisplayName.
                xmlOut.WriteElementString("LsrName", (this.DisplayName));

                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");
                // Type, timing and map are written from their raw int fields, matching how the
                // loaders store them.
                xmlOut.WriteElementString("LsrType", this.laserType.ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");
                xmlOut.WriteElementString("InitType", this.InitType.ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");
                xmlOut.WriteElementString("InitLaser", this.InitLaser.ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");
                xmlOut.WriteElementString("LsrTiming", this.laserTiming.ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");
                xmlOut.WriteElementString("LsrPowerMap", this.laserPowerMap.ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");
                xmlOut.WriteElementString("Analog2", this.Analog2.ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");
                xmlOut.WriteElementString("FpsWidth", this.FpsWidth.ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");
                xmlOut.WriteElementString("FpsPos", this.FpsPosition.ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");
                // XML element names differ from the byte-record names. For example, TickleWidth is
                // written as TickleWidth1 and TickleFrequency as TickleFreq1.
                xmlOut.WriteElementString("TickleWidth1", this.TickleWidth.ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");
                xmlOut.WriteElementString("TickleWidth2", this.TickleWidth2.ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");
                // Floats are written with usCulture so the decimal separator is always '.'.
                xmlOut.WriteElementString("TickleFreq1", this.TickleFrequency.ToString(this.usCulture));
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");
                xmlOut.WriteElementString("TickleFreq2", this.TickleFrequency2.ToString(this.usCulture));
				xmlOut.WriteWhitespace("\r\n" + tabs + "\t");
				// Bools use bool.ToString, which gives "True" or "False".
				xmlOut.WriteElementString("ExtPwrCtrl", this.ExtPwrCtrl.ToString());
				xmlOut.WriteWhitespace("\r\n" + tabs + "\t");
				xmlOut.WriteElementString("UseExtPwrCtrl", this.UseExtPwrCtrl.ToString());
				xmlOut.WriteWhitespace("\r\n" + tabs + "\t");
                xmlOut.WriteElementString("VisPtr", this.VisiblePointer.ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");
                xmlOut.WriteElementString("LsrPwrDly", this.LaserPowerDelay.ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");
                xmlOut.WriteElementString("LsrModDly", this.LaserModDelay.ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");
                xmlOut.WriteElementString("LsrEnaDly", this.EnableDelay.ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");
                xmlOut.WriteElementString("LsrEnaTmo", this.EnableTimeout.ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");
                xmlOut.WriteElementString("LENAHigh", this.LaserEnableHigh.ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");
                xmlOut.WriteElementString("LONHigh", this.LaserOnHigh.ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");
                xmlOut.WriteElementString("LON2High", this.LaserOn2High.ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");
                xmlOut.WriteElementString("EightBitHigh", this.EightBitHigh.ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");
                xmlOut.WriteElementString("PowerLatchHigh", this.PowerLatchHigh.ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");
                xmlOut.WriteElementString("LFPKHigh", this.LaserFPKHigh.ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");
                xmlOut.WriteElementString("LMOD1High", this.LaserMOD1High.ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");
                xmlOut.WriteElementString("LMOD2High", this.LaserMOD2High.ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");
                xmlOut.WriteElementString("SyncPowerAndGate", this.SyncPowerAndGate.ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");
                xmlOut.WriteElementString("LON2Cfg", this.LaserOn2Cfg.ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");
                // Enum settings are written as their underlying ints, not as member names.
                xmlOut.WriteElementString("LaserOn1Raster", ((int)LaserOn1Raster).ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");
                xmlOut.WriteElementString("LaserMod1Raster", ((int)LaserMod1Raster).ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");
                xmlOut.WriteElementString("LaserMod2Raster", ((int)LaserMod2Raster).ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");
                xmlOut.WriteElementString("TOUT1Raster", ((int)TOUT1Raster).ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");
                xmlOut.WriteElementString("TOUT2Raster", ((int)TOUT2Raster).ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");
                // LaserPowerMode is stored as text: true is "7bit" and false is "8bit".
                if ( this.LaserPowerMode ) xmlOut.WriteElementString("LsrPwrMode", "7bit");
                else xmlOut.WriteElementString("LsrPwrMode", "8bit");
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");
                // Paired settings are written as attributes of one empty element. With the
                // defaults this gives Watts min="0" max="70".
                xmlOut.WriteStartElement("Watts");
                xmlOut.WriteAttributeString("min", this.MinWatts.ToString(this.usCulture));
                xmlOut.WriteAttributeString("max", this.MaxWatts.ToString(this.usCulture));
                xmlOut.WriteEndElement();
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");
                // Ints are written without a culture argument. With the defaults this gives Bits
                // min="0" max="255".
                xmlOut.WriteStartElement("Bits");
                xmlOut.WriteAttributeString("min", this.MinBits.ToString());
                xmlOut.WriteAttributeString("max", this.MaxBits.ToString());
                xmlOut.WriteEndElement();
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");
                xmlOut.WriteElementString("InitBits", this.InitBits.ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");
                xmlOut.WriteStartElement("Volts");
                xmlOut.WriteAttributeString("min", this.MinVolts.ToString(this.usCulture));
                xmlOut.WriteAttributeString("max", this.MaxVolts.ToString(this.usCulture));
                xmlOut.WriteEndElement();
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");
                // With the default frequencies this gives Freq min="0.02" max="250".
                xmlOut.WriteStartElement("Freq");
                xmlOut.WriteAttributeString("min", this.MinFrequency.ToString(this.usCulture));
                xmlOut.WriteAttributeString("max", this.MaxFrequency.ToString(this.usCulture));
                xmlOut.WriteEndElement();
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");
                // With the defaults this gives Pulse min="1" max="50000".
                xmlOut.WriteStartElement("Pulse");
                xmlOut.WriteAttributeString("min", this.MinPulseWidth.ToString(this.usCulture));
                xmlOut.WriteAttributeString("max", this.MaxPulseWidth.ToString(this.usCulture));
                xmlOut.WriteEndElement();
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");
                // With the defaults this gives Duty min="1" max="100".
                xmlOut.WriteStartElement("Duty");
                xmlOut.WriteAttributeString("min", this.MinDutyCycle.ToString());
                xmlOut.WriteAttributeString("max", this.MaxDutyCycle.ToString());
                xmlOut.WriteEndElement();
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");
                xmlOut.WriteElementString("FixedPower", this.FixedPower.ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");
                xmlOut.WriteElementString("FixedFreq", this.FixedFreq.ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");
                xmlOut.WriteElementString("FixedPW", this.FixedPW.ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");
                xmlOut.WriteElementString("FixedWatts", this.FixedWatts.ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");
                // WattsFlag is written under the element name WattsUnits.
                xmlOut.WriteElementString("WattsUnits", this.WattsFlag.ToString());
                xmlOut.WriteWhitespace("\r\n" + tabs + "\t");
                // The writer escapes markup characters in the name, so any text can be stored.
                xmlOut.WriteElementString("EightBitName", this.EightBitName);

                // The last line break has no extra tab, so the closing tag lines up with the
                // opening one.
                xmlOut.WriteWhitespace("\r\n" + tabs);
                xmlOut.WriteEndElement();

                xmlOut.WriteEndDocument();

                // Both writers are closed before LEC_OK is returned.
                xmlOut.Close();
                sw.Close();
            }
            catch
            {
                // Any exception thrown while writing lands here. The file made by CreateText stays
                // on disk with whatever reached it.
                if ( xmlOut != null ) xmlOut.Close();
                if ( sw != null ) sw.Close();

                // Every write failure is reported as this single code.
                return LECResponse.LEC_INI_FILE_PARSE_ERROR;
            }

            // Reached only when every element was written and both writers closed.
            return LECResponse.LEC_OK;
        }

        public override LECResponse FromINIFile(string fileName)
        {
            // One builder with capacity 260 is reused for every string read, and each call passes
            // 260 as the size.
            StringBuilder resultString = new StringBuilder(260);
            // This stays empty when the LEC id key is missing, which skips the name trimming
            // below.
            string result = "";

            // A zero return leaves result empty.
            int ret = IniFile.GetPrivateProfileString("LEC", "id", "", resultString, 260, fileName);
            if ( ret != 0 )	result = resultString.ToString();

            // The path is recorded before any key is read, so it is set even if parsing later
            // throws.
            this.CurrentFilePath = fileName;

            // Get the laser name if available

            ret = IniFile.GetPrivateProfileString("LASER", "name", this.DisplayName, resultString, 260, fileName);
            // The current name is passed as the default, so a missing key does not blank the name.
            if ( ret != 0 ) this.DisplayName = resultString.ToString();

            // When the LEC id text appears after the start of the laser name, the name is cut
            // just before that text and trimmed.
            if ( result.Length > 0 )
            {
                // For example, with the name "Laser 10W LEC5" and id "LEC5", pos is 10 and
                // Substring(0, 9) gives "Laser 10W".
                int pos = this.DisplayName.IndexOf(result);
                // pos - 1 also drops the character just before the id. A name that starts with the
                // id (pos 0), or that lacks it (pos -1), is kept whole.
                if ( pos > 0 ) this.DisplayName = this.DisplayName.Substring(0, pos - 1).Trim();
            }

            // Type, timing and power map go straight to their fields, so they are not
            // range-checked here.
            this.laserType = IniFile.GetPrivateProfileInt("LASER", "type", this.laserType, fileName);

            // InitType accepts any int through its setter, so this is in effect a raw copy too.
            this.InitType = IniFile.GetPrivateProfileInt("CONFIG", "inittype", this.InitType, fileName);
            // The current value is passed as the default as 1 or 0. Any non-zero result gives true
            // and 0 gives false.
            this.InitLaser = IniFile.GetPrivateProfileInt("CONFIG", "initlaser", (this.InitLaser ? 1 : 0), fileName) == 0 ? false : true;
            // Timing is loaded before the frequency and pulse-width keys because those setters
            // clamp against the current LaserTick.
            this.laserTiming = IniFile.GetPrivateProfileInt("CONFIG", "timing", this.laserTiming, fileName);
            this.laserPowerMap = IniFile.GetPrivateProfileInt("CONFIG", "laserpowermap", this.laserPowerMap, fileName);
            // Analog2 drops out-of-range values, so an INI value of 300 keeps the current Analog2.
            this.Analog2 = IniFile.GetPrivateProfileInt("CONFIG", "analog2", this.Analog2, fileName);
            // FpsWidth and FpsPosition clamp instead of dropping: fps=0 stores 1 and fpspos=2000
            // stores 1000.
            this.FpsWidth = IniFile.GetPrivateProfileInt("CONFIG", "fps", this.FpsWidth, fileName);
            this.FpsPosition = IniFile.GetPrivateProfileInt("CONFIG", "fpspos", this.FpsPosition, fileName);
            // The tickle widths are loaded before the pulse-width and tickle-frequency keys, so
            // they are clamped against the values held before the load. Later setters that
            // re-bound them can reduce them again.
            this.TickleWidth = IniFile.GetPrivateProfileInt("CONFIG", "ticklewidth", this.TickleWidth, fileName);
            this.TickleWidth2 = IniFile.GetPrivateProfileInt("CONFIG", "ticklewidth2", this.TickleWidth2, fileName);
            // Floats are parsed with usCulture, so the file must use '.' as the decimal separator
            // whatever the machine locale.
            ret = IniFile.GetPrivateProfileString("CONFIG", "ticklefrequency", this.TickleFrequency.ToString(), resultString, 260, fileName);
            // Convert.ToSingle throws FormatException for text that is not a number. Nothing here
            // catches it, so the exception reaches the caller with only the earlier settings
            // loaded.
            if ( ret != 0 ) this.TickleFrequency = Convert.ToSingle(resultString.ToString(), this.usCulture);
            ret = IniFile.GetPrivateProfileString("CONFIG", "ticklefrequency2", this.TickleFrequency2.ToString(), resultString, 260, fileName);
            if ( ret != 0 ) this.TickleFrequency2 = Convert.ToSingle(resultString.ToString(), this.usCulture);

            // The key names cross over: knobpower feeds ExtPwrCtrl and extpwrctrl feeds
            // UseExtPwrCtrl.
            this.ExtPwrCtrl = (IniFile.GetPrivateProfileInt("CONFIG", "knobpower", (this.ExtPwrCtrl ? 1 : 0), fileName) == 0 ? false : true);
            this.UseExtPwrCtrl = (IniFile.GetPrivateProfileInt("CONFIG", "extpwrctrl", (this.UseExtPwrCtrl ? 1 : 0), fileName) == 0 ? false : true);
            this.VisiblePointer = (IniFile.GetPrivateProfileInt("CONFIG", "visiblepointer", (this.VisiblePointer ? 1 : 0), fileName) == 0 ? false : true);
            // The INI value is multiplied by 1000 before the setter clamps it to 0..5000, so a
            // stored 3 gives 3000 and anything above 5 ends up as 5000.
            this.LaserPowerDelay = IniFile.GetPrivateProfileInt("CONFIG", "laserdelay", this.LaserPowerDelay, fileName) * 1000;
            // Unlike laserdelay, lasermoddelay is used as read and clamped to 0..6000.
            this.LaserModDelay = IniFile.GetPrivateProfileInt("CONFIG", "lasermoddelay", this.LaserModDelay, fileName);
            // The enable delay and timeout are used as read and clamped to their fixed ranges.
            this.EnableDelay = IniFile.GetPrivateProfileInt("CONFIG", "enabledelay", this.EnableDelay, fileName);
            this.EnableTimeout = IniFile.GetPrivateProfileInt("CONFIG", "enabletimeout", this.EnableTimeout, fileName);
            // Each activehigh key maps non-zero to true and 0 to false. The key names differ from
            // the property names, for example lasergateactivehigh feeds LaserOnHigh.
            this.LaserEnableHigh = (IniFile.GetPrivateProfileInt("CONFIG", "laserenableactivehigh", (this.LaserEnableHigh ? 1 : 0), fileName) == 0 ? false : true);
            this.LaserOnHigh = (IniFile.GetPrivateProfileInt("CONFIG", "lasergateactivehigh", (this.LaserOnHigh ? 1 : 0), fileName) == 0 ? false : true);
            this.LaserOn2High = (IniFile.GetPrivateProfileInt("CONFIG", "lasergate2activehigh", (this.LaserOn2High ? 1 : 0), fileName) == 0 ? false : true);
            this.EightBitHigh = (IniFile.GetPrivateProfileInt("CONFIG", "eightbitactivehigh", (this.EightBitHigh ? 1 : 0), fileName) == 0 ? false : true);
            this.PowerLatchHigh = (IniFile.GetPrivateProfileInt("CONFIG", "powerlatchactivehigh", (this.PowerLatchHigh ? 1 : 0), fileName) == 0 ? false : true);
            this.LaserFPKHigh = (IniFile.GetPrivateProfileInt("CONFIG", "laserfpkactivehigh", (this.LaserFPKHigh ? 1 : 0), fileName) == 0 ? false : true);
            this.LaserMOD1High = (IniFile.GetPrivateProfileInt("CONFIG", "lasermodactivehigh", (this.LaserMOD1High ? 1 : 0), fileName) == 0 ? false : true);
            this.LaserMOD2High = (IniFile.GetPrivateProfileInt("CONFIG", "lasermod2activehigh", (this.LaserMOD2High ? 1 : 0), fileName) == 0 ? false : true);
            this.SyncPowerAndGate = (IniFile.GetPrivateProfileInt("CONFIG", "syncpowerandgate", (this.SyncPowerAndGate ? 1 : 0), fileName) == 0 ? false : true);
            // Read into LaserOn2Cfg without a range check.
            this.LaserOn2Cfg = IniFile.GetPrivateProfileInt("CONFIG", "lasergate2config", this.LaserOn2Cfg, fileName);
            this.LaserPowerMode = (IniFile.GetPrivateProfileInt("CONFIG", "laserpower7bits", (this.LaserPowerMode ? 1 : 0), fileName) == 0 ? false : true);
            ret = IniFile.GetPrivateProfileString("CONFIG", "minwatts", this.MinWatts.ToString(), resultString, 260, fileName);
            // Watts and volts are parsed with usCulture and stored without clamping.
            if ( ret != 0 ) this.MinWatts = Convert.ToSingle(resultString.ToString(), this.usCulture);
            ret = IniFile.GetPrivateProfileString("CONFIG", "maxwatts", this.MaxWatts.ToString(), resultString, 260, fileName);
            if ( ret != 0 ) this.MaxWatts = Convert.ToSingle(resultString.ToString(), this.usCulture);
            // The bit settings clamp to 0..255, so minbits=300 stores 255.
            this.MinBits = IniFile.GetPrivateProfileInt("CONFIG", "minbits", this.MinBits, fileName);
            this.MaxBits = IniFile.GetPrivateProfileInt("CONFIG", "maxbits", this.MaxBits, fileName);
            this.InitBits = IniFile.GetPrivateProfileInt("CONFIG", "initbits", this.InitBits, fileName);
            ret = IniFile.GetPrivateProfileString("CONFIG", "minvolts", this.MinVolts.ToString(), resultString, 260, fileName);
            if ( ret != 0 ) this.MinVolts = Convert.ToSingle(resultString.ToString(), this.usCulture);
            ret = IniFile.GetPrivateProfileString("CONFIG", "maxvolts", this.MaxVolts.ToString(), resultString, 260, fileName);
            if ( ret != 0 ) this.MaxVolts = Convert.ToSingle(resultString.ToString(), this.usCulture);
            // MinFrequency is read before MaxFrequency, so the new minimum is limited by the
            // maximum still held from before the load. It is read again once MaxFrequency is set.
            ret = IniFile.GetPrivateProfileString("CONFIG", "minfrequency", this.MinFrequency.ToString(), resultString, 260, fileName);
            if ( ret != 0 ) this.MinFrequency = Convert.ToSingle(resultString.ToString(), this.usCulture);
            ret = IniFile.GetPrivateProfileString("CONFIG", "maxfrequency", this.MaxFrequency.ToString(), resultString, 260, fileName);
            if ( ret != 0 ) this.MaxFrequency = Convert.ToSingle(resultString.ToString(), this.usCulture);
            // For example, under lt_Medium with a current max of 250 and a file holding min 300
            // and max 400: the first read keeps 250, max becomes 400, and this read stores 300.
            ret = IniFile.GetPrivateProfileString("CONFIG", "minfrequency", this.MinFrequency.ToString(), resultString, 260, fileName);
            if ( ret != 0 ) this.MinFrequency = Convert.ToSingle(resultString.ToString(), this.usCulture);
            // The pulse-width bounds depend on the frequencies just loaded, so these keys must
            // come after minfrequency and maxfrequency.
            ret = IniFile.GetPrivateProfileString("CONFIG", "minpulsewidth", this.MinPulseWidth.ToString(), resultString, 260, fileName);
            if ( ret != 0 ) this.MinPulseWidth = Convert.ToSingle(resultString.ToString(), this.usCulture);
            ret = IniFile.GetPrivateProfileString("CONFIG", "maxpulsewidth", this.MaxPulseWidth.ToString(), resultString, 260, fileName);
            // MaxPulseWidth is then kept at or above the MinPulseWidth just loaded.
            if ( ret != 0 ) this.MaxPulseWidth = Convert.ToSingle(resultString.ToString(), this.usCulture);
            // Min is read before max. For example, with a current max of 50, a file min of 60 and
            // max of 90 leaves the old min and stores max 90.
            this.MinDutyCycle = IniFile.GetPrivateProfileInt("CONFIG", "mindutycycle", this.MinDutyCycle, fileName);
            this.MaxDutyCycle = IniFile.GetPrivateProfileInt("CONFIG", "maxdutycycle", this.MaxDutyCycle, fileName);
            // The DISPLAY "show" keys are the inverse of the Fixed flags: showpower=0 loads
            // FixedPower as true, and any non-zero value loads it as false. The same holds for
            // showfrequency and showpulsewidth.
            this.FixedPower = (IniFile.GetPrivateProfileInt("DISPLAY", "showpower", (this.FixedPower ? 1 : 0), fileName) == 0 ? true : false);
            this.FixedFreq = (IniFile.GetPrivateProfileInt("DISPLAY", "showfrequency", (this.FixedFreq ? 1 : 0), fileName) == 0 ? true : false);
            this.FixedPW = (IniFile.GetPrivateProfileInt("DISPLAY", "showpulsewidth", (this.FixedPW ? 1 : 0), fileName) == 0 ? true : false);
            // The default passed is "%" when WattsFlag is false and empty when it is true, so a
            // missing key keeps the current flag.
            ret = IniFile.GetPrivateProfileString("DISPLAY", "laserpowerunits", (this.WattsFlag ? "" : "%"), resultString, 260, fileName);
            // Only the exact text "%" clears WattsFlag. Any other unit text, including an empty
            // string, sets it.
            this.WattsFlag = (resultString.ToString().CompareTo("%") == 0 ? false : true);
            // A zero return keeps the current name, which is also passed as the default.
            ret = IniFile.GetPrivateProfileString("DISPLAY", "eightbitname", this.EightBitName, resultString, 260, fileName);
            if ( ret != 0 ) this.EightBitName = resultString.ToString();

            // Returns LEC_OK whenever no exception is thrown. No key is treated as required.
            return LECResponse.LEC_OK;
        }

        public override void Copy(BaseConfiguration obj)
        {
            // A null or non-LaserConfig argument is ignored silently and the base copy is skipped
            // too.
            if ( obj == null ) return;
            if ( !( obj is LaserConfig ) ) return;

            // tmp is non-null here because obj passed the type test.
            LaserConfig tmp = obj as LaserConfig;

            // Type, timing and power map are copied field-to-field. Timing is copied first so that
            // the frequency setters below clamp with the source's tick.
            this.laserType = tmp.laserType;
            this.InitType = tmp.InitType;
            this.InitLaser = tmp.InitLaser;
            this.laserTiming = tmp.laserTiming;
            this.laserPowerMap = tmp.laserPowerMap;
            // The source can only hold an Analog2 in 0..255, so the setter keeps it.
            this.Analog2 = tmp.Analog2;
            this.FpsWidth = tmp.FpsWidth;
            this.FpsPosition = tmp.FpsPosition;
            // Tickle widths are copied before the pulse widths and tickle frequencies they are
            // checked against. Those later setters re-bound them again, so the widths are copied
            // once more after the pulse widths.
            this.TickleWidth = tmp.TickleWidth;
            this.TickleWidth2 = tmp.TickleWidth2;
            this.TickleFrequency = tmp.TickleFrequency;
            this.TickleFrequency2 = tmp.TickleFrequency2;
            this.ExtPwrCtrl = tmp.ExtPwrCtrl;
            this.UseExtPwrCtrl = tmp.UseExtPwrCtrl;
            this.VisiblePointer = tmp.VisiblePointer;
            // The delay is copied as a stored value, so the INI multiplication by 1000 is not
            // applied again.
            this.LaserPowerDelay = tmp.LaserPowerDelay;
            this.LaserModDelay = tmp.LaserModDelay;
            this.EnableDelay = tmp.EnableDelay;
            this.EnableTimeout = tmp.EnableTimeout;
            this.LaserEnableHigh = tmp.LaserEnableHigh;
            this.LaserOnHigh = tmp.LaserOnHigh;
            this.LaserOn2High = tmp.LaserOn2High;
            this.EightBitHigh = tmp.EightBitHigh;
            this.PowerLatchHigh = tmp.PowerLatchHigh;
            this.LaserFPKHigh = tmp.LaserFPKHigh;
            this.LaserMOD1High = tmp.LaserMOD1High;
            this.LaserMOD2High = tmp.LaserMOD2High;
            this.SyncPowerAndGate = tmp.SyncPowerAndGate;
            this.LaserOn2Cfg = tmp.LaserOn2Cfg;
            // Raster and polarity settings have plain setters, so they copy unchanged.
            this.LaserOn1Raster = tmp.LaserOn1Raster;
            this.LaserMod1Raster = tmp.LaserMod1Raster;
            this.LaserMod2Raster = tmp.LaserMod2Raster;
            // TOUT1Raster is copied with its plain setter after laserPowerMap, so the source's
            // raster and map arrive unchanged without going through Analog1Assignment.
            this.TOUT1Raster = tmp.TOUT1Raster;
            this.TOUT2Raster = tmp.TOUT2Raster;
            this.LaserPowerMode = tmp.LaserPowerMode;
            // The bits pass through the same 0..255 clamp the source already satisfies. Watts and
            // volts copy unchecked.
            this.MinWatts = tmp.MinWatts;
            this.MaxWatts = tmp.MaxWatts;
            this.MinBits = tmp.MinBits;
            this.MaxBits = tmp.MaxBits;
            this.InitBits = tmp.InitBits;
            this.MinVolts = tmp.MinVolts;
            this.MaxVolts = tmp.MaxVolts;
            // Setter order matters: MinFrequency is clamped to this object's current max before
            // MaxFrequency is copied, so it is copied again once MaxFrequency is in place.
            this.MinFrequency = tmp.MinFrequency;
            this.MaxFrequency = tmp.MaxFrequency;
            this.MinFrequency = tmp.MinFrequency;
            // Pulse widths follow the frequencies, so their bounds come from the copied frequency
            // pair.
            this.MinPulseWidth = tmp.MinPulseWidth;
            this.MaxPulseWidth = tmp.MaxPulseWidth;
            this.TickleWidth = tmp.TickleWidth;
            this.TickleWidth2 = tmp.TickleWidth2;
            // A duty-cycle value outside the current min/max pair is ignored rather than clamped.
            // If the source's min is above this object's max, MinDutyCycle stays unchanged.
            this.MinDutyCycle = tmp.MinDutyCycle;
            this.MaxDutyCycle = tmp.MaxDutyCycle;
            // The display flags and WattsFlag have plain setters and copy unchanged.
            this.FixedPower = tmp.FixedPower;
            this.FixedFreq = tmp.FixedFreq;
            this.FixedPW = tmp.FixedPW;
            this.FixedWatts = tmp.FixedWatts;
            this.WattsFlag = tmp.WattsFlag;
            // The name is read through tmp.EightBitName.Clone, so the source name must not be
            // null.
            this.EightBitName = (string)tmp.EightBitName.Clone();

            // Base state is copied last from the same object.
            base.Copy(obj);
        }

        public override BaseConfiguration Clone()
        {
            // The new object starts from the field defaults and is filled through Copy, so its
            // values pass through the same setters and ordering as Copy.
            LaserConfig Temp = new LaserConfig();
            Temp.Copy(this);
            // Clone keeps the same RecordRef as the source instead of getting a new one.
            Temp.RecordRef = this.RecordRef;
            // Returned as BaseConfiguration, so callers that need LaserConfig members cast it or
            // use LaserClone.
            return Temp;
        }

        /// <summary>
        /// Returns the same copy as Clone but typed as LaserConfig, so callers need no cast.
        /// </summary>
        public LaserConfig LaserClone()
        {
            // Same steps as Clone. Only the return type differs.
            LaserConfig Temp = new LaserConfig();
            Temp.Copy(this);
            Temp.RecordRef = this.RecordRef;
            return Temp;
        }

        /// <summary>
        /// Compares every persisted setting, comparing floats exactly. Base-class state is left to
        /// base.Equals.
        /// </summary>
        private bool IsEqual(object obj)
        {
            // The type test alone also rejects null, so the as cast below cannot return null.
            if(obj == null || !(obj is LaserConfig))
                return false;

            LaserConfig checkObj = obj as LaserConfig;

            // Type, timing and map are compared on raw fields. The rest are compared through
            // getters, which return their fields unchanged.
            if(this.laserType != checkObj.laserType)
                return false;

            if(this.InitType != checkObj.InitType)
                return false;

            if(this.InitLaser != checkObj.InitLaser)
                return false;

            if(this.laserTiming != checkObj.laserTiming)
                return false;

            if(this.laserPowerMap != checkObj.laserPowerMap)
                return false;

            if(this.Analog2 != checkObj.Analog2)
                return false;

            if(this.FpsWidth != checkObj.FpsWidth)
                return false;

            if(this.FpsPosition != checkObj.FpsPosition)
                return false;

            if(this.TickleWidth != checkObj.TickleWidth)
                return false;

            if(this.TickleWidth2 != checkObj.TickleWidth2)
                return false;

            // Floats are compared with !=, so a NaN, which Convert.ToSingle can parse from the INI
            // text, never equals anything, including itself.
            if(this.TickleFrequency != checkObj.TickleFrequency)
                return false;

            if(this.TickleFrequency2 != checkObj.TickleFrequency2)
                return false;

            if(this.ExtPwrCtrl != checkObj.ExtPwrCtrl)
                return false;

            if(this.UseExtPwrCtrl != checkObj.UseExtPwrCtrl)
                return false;

            if(this.VisiblePointer != checkObj.VisiblePointer)
                return false;

            if(this.LaserPowerDelay != checkObj.LaserPowerDelay)
                return false;

            if(this.LaserModDelay != checkObj.LaserModDelay)
                return false;

            if(this.EnableDelay != checkObj.EnableDelay)
                return false;

            if(this.EnableTimeout != checkObj.EnableTimeout)
                return false;

            if(this.LaserEnableHigh != checkObj.LaserEnableHigh)
                return false;

            if(this.LaserOnHigh != checkObj.LaserOnHigh)
                return false;

            if(this.LaserOn2High != checkObj.LaserOn2High)
                return false;

            if(this.EightBitHigh != checkObj.EightBitHigh)
                return false;

            if(this.PowerLatchHigh != checkObj.PowerLatchHigh)
                return false;

            if(this.LaserFPKHigh != checkObj.LaserFPKHigh)
                return false;

            if(this.LaserMOD1High != checkObj.LaserMOD1High)
                return false;

            if(this.LaserMOD2High != checkObj.LaserMOD2High)
                return false;

            if(this.SyncPowerAndGate != checkObj.SyncPowerAndGate)
                return false;

            if(this.LaserOn2Cfg != checkObj.LaserOn2Cfg)
                return false;

            // Enums are compared by underlying value, so an unnamed value still compares equal to
            // the same unnamed value.
            if(this.LaserOn1Raster != checkObj.LaserOn1Raster)
                return false;

            if(this.LaserMod1Raster != checkObj.LaserMod1Raster)
                return false;

            if(this.LaserMod2Raster != checkObj.LaserMod2Raster)
                return false;

            if(this.TOUT1Raster != checkObj.TOUT1Raster)
                return false;

            if(this.TOUT2Raster != checkObj.TOUT2Raster)
                return false;

            if(this.LaserPowerMode != checkObj.LaserPowerMode)
                return false;

            if(this.MinWatts != checkObj.MinWatts)
                return false;

            if(this.MaxWatts != checkObj.MaxWatts)
                return false;

            if(this.MinBits != checkObj.MinBits)
                return false;

            if(this.MaxBits != checkObj.MaxBits)
                return false;

            if(this.InitBits != checkObj.InitBits)
                return false;

            if(this.MinVolts != checkObj.MinVolts)
                return false;

            if(this.MaxVolts != checkObj.MaxVolts)
                return false;

            if(this.MinFrequency != checkObj.MinFrequency)
                return false;

            if(this.MaxFrequency != checkObj.MaxFrequency)
                return false;

            if(this.MinPulseWidth != checkObj.MinPulseWidth)
                return false;

            if(this.MaxPulseWidth != checkObj.MaxPulseWidth)
                return false;

            if(this.MinDutyCycle != checkObj.MinDutyCycle)
                return false;

            if(this.MaxDutyCycle != checkObj.MaxDutyCycle)
                return false;

            if(this.FixedPower != checkObj.FixedPower)
                return false;

            if(this.FixedFreq != checkObj.FixedFreq)
                return false;

            if(this.FixedPW != checkObj.FixedPW)
                return false;

            if(this.FixedWatts != checkObj.FixedWatts)
                return false;

            if(this.WattsFlag != checkObj.WattsFlag)
                return false;

            // The name is compared with Equals, so this object's EightBitName must not be null.
            if(!this.EightBitName.Equals(checkObj.EightBitName))
                return false;

            // Reached only when every laser setting matches. Equals then hands over to the base.
            return true;
        }
        #endregion
	}
}
