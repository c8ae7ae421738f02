/*
 * Holds the settings for one laser and the controller signals that drive it, keeps the timing
 * values inside their allowed ranges, and moves them to and from binary property records, an XML
 * file and a laser .ini file. Several setters depend on each other: the tick unit picks the
 * frequency range, the frequency limits bound the pulse-width limits, and the pulse-width limits
 * and tickle frequencies bound the tickle widths, so setting the tick, a pulse-width limit or a
 * tickle frequency re-runs the dependent setters on their stored values. The PORTC and Analog-1
 * assignments share one encoded field, laserPowerMap, which both of those properties read before
 * they write it. NumProperties, PropertiesToBytes, PropertyFromBytes, ToXML, Copy and IsEqual each
 * cover the same 54 settings, and ManageBrowsableProps picks which of them a property grid shows
 * for the current laser type. Loading and copying assign minimums before maximums because each
 * limit setter checks against the value already stored.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Xml;

using CalriNo.LocalizedStrings;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET {
   /// <summary>
   /// Configuration settings describing a laser and the controller signals that drive it.
   /// </summary>
   public sealed class LaserConfig: BaseConfiguration {
      /// <summary>
      /// Kept as an int so PropertyFromBytes, FromINIFile and Copy can assign the raw number
      /// directly; LaserPowerType casts it to and from LaserType, and ManageBrowsableProps compares
      /// that cast with EVRARIA to decide which rows are visible.
      /// </summary>
      int laserType = (int)LaserType.EVRARIA;
      bool fixedPower = false;
      bool fixedFreq = false;
      bool fixedPW = false;
      bool eightBitHigh = true;
      bool powerLatchHigh = true;
      int initBits = 0;
      int minBits = 0;
      int maxBits = 255;
      /// <summary>
      /// Encodes the PORTC and Analog-1 assignments together as a value from 0 to 3, as the case
      /// comments in LaserPowerDataAssignment spell out. It is written by that property's setter,
      /// by the Analog1Assignment setter and directly by the loaders and Copy, and
      /// ManageBrowsableProps shows EightBitName only while it is not 0.
      /// </summary>
      int laserPowerMap = 0;
      string eightBitName = "Supplemental";
      bool laserPowerMode = false;
      int laserPowerDelay = 0;
      /// <summary>
      /// Raw value behind LaserTick. Assigning this field directly, as PropertyFromBytes,
      /// FromINIFile and Copy do, changes the frequency ranges that later setter calls apply, but
      /// it does not re-clamp values already stored; only the LaserTick setter does that.
      /// </summary>
      int laserTiming = 5;
      /// <summary>
      /// Field initializers do not pass through the setters, so these defaults are not checked
      /// against any tick range until a setter runs; for example the minimum of 0.02 sits below the
      /// 0.20 floor the frequency setters use for LaserTiming.us5.
      /// </summary>
      float minFrequency = 2.00E-2f;
      float maxFrequency = 2.50E2f;
      /// <summary>
      /// The pulse-width setters bound these by the frequency limits: with the default frequencies
      /// of 0.02 and 250, the allowed span is 2 (half of 1000/250) up to 50000 (1000/0.02).
      /// </summary>
      float minPulseWidth = 1.0f;
      float maxPulseWidth = 50000f;
      /// <summary>
      /// Percent limits for gating duty cycle; their setters drop any value that would put the
      /// minimum above the maximum instead of clamping it.
      /// </summary>
      int minDutyCycle = 1;
      int maxDutyCycle = 100;
      int laserModDelay = 0;
      bool laserMOD1High = true;
      bool laserMOD2High = true;
      /// <summary>
      /// Frequency and width pairs for the ON (first) and OFF (second) tickle phases. Each width
      /// setter caps its width at 1000 divided by its own frequency, which is 200 for the default
      /// frequency of 5.
      /// </summary>
      float tickleFrequency = 5.0f;
      int tickleWidth = 1;
      float tickleFrequency2 = 5.0f;
      int tickleWidth2 = 1;
      DigitalRasterModeSignal laserMod1Raster = DigitalRasterModeSignal.MOD2;
      DigitalRasterModeSignal laserMod2Raster = DigitalRasterModeSignal.LASERON2;
      bool laserOnHigh = true;
      bool laserOn2High = true;
      bool laserEnableHigh = true;
      int enableDelay = 0;
      int enableTimeout = 0;
      bool laserFPKHigh = true;
      int fpsWidth = 1;
      int fpsPosition = 30;
      DigitalRasterModeSignal laserOn1Raster = DigitalRasterModeSignal.LASERON1;
      /// <summary>
      /// Only stored and carried through the loaders; no setter here checks it, so any int is
      /// accepted.
      /// </summary>
      int laserOn2Cfg = 2;
      /// <summary>
      /// Backs both Analog1Assignment, which derives its result from this value together with
      /// laserPowerMap, and the hidden TOUT1Raster property, which sets it with no effect on
      /// laserPowerMap.
      /// </summary>
      AnalogOutputMode tOUT1Raster = AnalogOutputMode.PWM0;
      AnalogOutputMode tOUT2Raster = AnalogOutputMode.OFF;
      /// <summary>
      /// The Analog2 setter accepts only 0 to 255 and ignores anything else; the grid row is shown
      /// only while TOUT2Raster is OFF.
      /// </summary>
      int analog2 = 0;
      bool visiblePointer = false;
      int initType = 0;
      bool initLaser = false;
      float minVolts = 0.0f;
      float maxVolts = 10.0f;
      bool fixedWatts = true;
      bool wattsFlag = false;
      float minWatts = 0.0f;
      float maxWatts = 70.0f;
      bool useExtPwrCtrl = false;
      bool extPwrCtrl = false;
      bool syncPowerAndGate = true;

      /// <summary>Default constructor.</summary>
      public LaserConfig() {
         // Sets the base type label and version string; every setting declared here starts from
         // its field initializer, which does not pass through the setters' clamps.
         configType = "LaserConfigData";
         configVersion = "1.0";
      }

      /// <summary>Get the label to display for this object.</summary>
      /// <returns>A string containing the laser name.</returns>
      public override String ToString() {
         // Returns the DisplayName property, so any list that shows objects through ToString shows
         // the laser name.
         return DisplayName;
      }

      /// <summary>Compare the given object with this one for equality.</summary>
      /// <param>
      /// object obj (input): Object to compare to current object.
      /// </param>
      /// <returns>True, if the two objects are equal.</returns>
      public override bool Equals(object obj) {
         // IsEqual checks the 54 settings declared in this class first; only when they all match
         // does the base class comparison decide the result.
         if (!this.IsEqual(obj))
            return(false);
         return(base.Equals(obj));
      }

      /// <summary>Equals requires GetHashCode be defined; so define it here by calling base.</summary>
      /// <returns>The integer hashcode of the current object.</returns> 
      public override int GetHashCode() {
         // Delegates entirely to the base, so none of the settings declared in this class feed
         // into the hash value.
         return(base.GetHashCode());
      }

/********************************************************************
   Display only area 1 display name and display only properties
*********************************************************************/
      /// <summary>The Name of the current laser configuration.</summary>
      [GlobalizedCategoryAttribute("CAT1,1104"),
      DisplayName("3049"), Description("3049"),
      Browsable(true), ReadOnly(false)]
      public override String DisplayName {
         get {
            // Returns the base field unchanged; FromINIFile assigns the name through this
            // property, after which it may have the serial number cut off the end.
            return displayName;
         }
      }

      /// <summary>Print the current file name of the laser file containing this configuration. It is a read only property for display purposes.</summary>
      /// <summary><b>NOTE:</b> The caller must override the parameter for display.</summary>
      [GlobalizedCategoryAttribute("CAT1,1104"),
      DisplayName("3046"), Description("3046"),
      ReadOnly(true), Browsable(true)]
      public override String CurrentFilePath {
         get {
            // Path.GetFileName drops the directory part, so a path ending in laser.ini displays as
            // laser.ini, even though FromINIFile stores the full path it was handed.
            return Path.GetFileName(this.currentFilePath);
         }
      }

/********************************************************************
   Configurable area 2 specifications
*********************************************************************/

      /// <summary>If TRUE, use the internal fixed power supply to drive the laser.</summary>
      /// <remarks>Default is FALSE.</remarks>
      [GlobalizedCategoryAttribute("CAT1,1104"),
      DisplayName("3724"), Description("3724"),
      ReadOnly(false), Browsable(true), TypeConverter(typeof(BooleanYesNoInvertedConverter))]
      public bool FixedPower {
         // A plain flag with no validation. The grid shows it through an inverted yes/no
         // converter, and FromINIFile sets it true when the DISPLAY section's showpower key reads
         // zero.
         get {
            return(fixedPower);
         }
         set {
            fixedPower = value;
         }
      }

      /// <summary>If TRUE, use the internal fixed power supply to drive the laser.</summary>
      /// <remarks>Default is FALSE.</remarks>
      [GlobalizedCategoryAttribute("CAT1,1104"),
      DisplayName("3725"), Description("3725"),
      ReadOnly(false), Browsable(true), TypeConverter(typeof(BooleanYesNoInvertedConverter))]
      public bool FixedFreq {
         // Same pattern as FixedPower; FromINIFile sets it true when the showfrequency key reads
         // zero.
         get {
            return(fixedFreq);
         }
         set {
            fixedFreq = value;
         }
      }

      /// <summary>If TRUE, use the internal fixed power supply to drive the laser.</summary>
      /// <remarks>Default is FALSE.</remarks>
      [GlobalizedCategoryAttribute("CAT1,1104"),
      DisplayName("3726"), Description("3726"),
      ReadOnly(false), Browsable(true), TypeConverter(typeof(BooleanYesNoInvertedConverter))]
      public bool FixedPW {
         // Same pattern as FixedPower; FromINIFile sets it true when the showpulsewidth key reads
         // zero.
         get {
            return(fixedPW);
         }
         set {
            fixedPW = value;
         }
      }

      /// <summary>Specify the type of laser currently installed.</summary>
      [GlobalizedCategoryAttribute("CAT1,1104"),
      DisplayName("3727"), Description("3727"),
      Browsable(true), ReadOnly(true), TypeConverter(typeof(LaserTypeConverter))]
      public LaserType LaserPowerType {
         get {
            // The stored int is cast to LaserType, so any number loaded from a file becomes a
            // LaserType even if it names no member. The grid marks the row read-only, but code can
            // still use the setter.
            return(LaserType)this.laserType;
         }
         set {
            this.laserType = (int)value;
         }
      }

/********************************************************************
   Configurable area 2 specifications - category changed to area 3
*********************************************************************/

      /// <summary>Specify the logic levels or polarity of the 7-8 Bit Data signal.</summary>
      /// <remarks>True means the logic high indicates true values, false otherwise.</remarks>
      [GlobalizedCategoryAttribute("CAT2,3936"),
      DisplayName("3717"), Description("3717"),
      ReadOnly(false), Browsable(true), TypeConverter(typeof(BooleanLogicPolarityConverter))]
      public bool EightBitHigh {
         get {
            return(this.eightBitHigh);
         }
         set {
            this.eightBitHigh = value;
         }
      }

      /// <summary>Specify the logic levels or polarity of the Power Latch signal.</summary>
      /// <remarks>True means the logic high indicates true values, false otherwise.</remarks>
      [GlobalizedCategoryAttribute("CAT2,3936"),
      DisplayName("3718"), Description("3718"),
      ReadOnly(false), Browsable(true), TypeConverter(typeof(BooleanLogicPolarityConverter))]
      public bool PowerLatchHigh {
         get {
            return(this.powerLatchHigh);
         }
         set {
            this.powerLatchHigh = value;
         }
      }

      /// <summary>Number of bits to present to the DAC port when first 'powered on.'.</summary>
      [GlobalizedCategoryAttribute("CAT2,3936"),
      DisplayName("3723"), Description("3723"),
      Browsable(true), ReadOnly(false)]
      public int InitBits {
         get {
            return(this.initBits);
         }
         set {
            // Clamped to the range 0 to 255 of an 8-bit DAC value, so 300 becomes 255 and -4
            // becomes 0. It is not compared with MinBits or MaxBits.
            if (value < 0)
               this.initBits = 0;
            else if (value > 255)
               this.initBits = 255;
            else
               this.initBits = value;
         }
      }

      /// <summary>The minimum DAC value allowed.</summary>
      [GlobalizedCategoryAttribute("CAT2,3936"),DisplayName("3736"),Description("3736"),Browsable(true),ReadOnly(false)]
      public int MinBits {
         get {
            return(this.minBits);
         }
         set {
            // Clamped on its own to 0 to 255; there is no check against MaxBits, so a minimum
            // larger than the maximum is accepted as given.
            if (value < 0)
               this.minBits = 0;
            else if (value > 255)
               this.minBits = 255;
            else
               this.minBits = value;
         }
      }

      /// <summary>The maximum DAC value allowed.</summary>
      [GlobalizedCategoryAttribute("CAT2,3936"),DisplayName("3739"),Description("3739"),Browsable(true),ReadOnly(false)]
      public int MaxBits {
         get {
            return(this.maxBits);
         }
         set {
            // Clamped on its own to 0 to 255 with no comparison against MinBits.
            if (value < 0)
               this.maxBits = 0;
            else if (value > 255)
               this.maxBits = 255;
            else
               this.maxBits = value;
         }
      }

      /// <summary>Private; but used internally by frequency assignment translation routine</summary>
      [Browsable(false)]
      internal int LaserPowerMap {
         // Read-only view of the encoded PORTC and Analog-1 value; the field itself is changed
         // through LaserPowerDataAssignment, Analog1Assignment or the loaders.
         get {
            return(this.laserPowerMap);
         }
      }

      /// <summary>How data that is formerly written to PORTC</summary>
      [GlobalizedCategoryAttribute("CAT2,3936"),DisplayName("3733"),Description("3733"),Browsable(true),ReadOnly(false), TypeConverter(typeof(PortDataAssignmentConverter))]
      public PortDataAssignment LaserPowerDataAssignment {
         get {
            PortDataAssignment retVal = PortDataAssignment.LaserPower;

            // Only the PORTC half of the encoding matters here: values 0 and 1 give LaserPower, 2
            // and 3 give FilterPercentKHz, and any other stored number falls back to the
            // LaserPower preset in retVal.
            switch(this.laserPowerMap) {
               case 0:      // PORTC=LSRPWR; Analog-1=LSRPWR
                  retVal = PortDataAssignment.LaserPower;
                  break;
               case 1: 	    // PORTC=LSRPWR; Analog-1=FPK
                  retVal = PortDataAssignment.LaserPower;
                  break;
               case 2: 	    // PORTC=FPK; Analog-1=LSRPWR
                  retVal = PortDataAssignment.FilterPercentKHz;
                  break;
               case 3: 	    // PORTC=FPK; Analog-1=FPK
                  retVal = PortDataAssignment.FilterPercentKHz;
                  break;
            }
            return(retVal);
         }
         set {
            // The Analog-1 half is kept by asking Analog1Assignment before overwriting the map:
            // for LaserPower, map 0 is stored when Analog-1 reports LaserPower and 1 otherwise.
            // Any other PORTC value stores 2 whatever Analog-1 held. Each property reads the
            // other's current state before writing, so the two setters never call each other in a
            // loop.
            if(value == PortDataAssignment.LaserPower) {
               // Analog1Assignment reports TOUT2 when tOUT1Raster is ANALOG2, so in that mode this
               // test fails and map 1 is stored.
               if(this.Analog1Assignment == Analog1DataAssignment.LaserPower)
                  laserPowerMap = 0;
               else
                  laserPowerMap = 1;
            } else {
               laserPowerMap = 2;
            }
         }
      }

      /// <summary>NonTCP name of the ON2 (8-Bit) configuration.</summary>
      [GlobalizedCategoryAttribute("CAT2,3936"),DisplayName("3735"),Description("3735"),Browsable(true),ReadOnly(false)]
      public string EightBitName {
         // No validation, so null is accepted here; the value is saved as UTF-16 bytes by
         // PropertiesToBytes, as an element by ToXML and under the DISPLAY eightbitname key in the
         // .ini file.
         get {
            return(this.eightBitName);
         }
         set {
            this.eightBitName = value;
         }
      }

      /// <summary>Specify whether the laser path has an inline power control device that is exercised when the master opens his gate.</summary>
      /// <remarks>True means the controller drives power to the light path when gating is ON.  False means the controller will not exercise any power control as the gate changes.</remarks>
      [GlobalizedCategoryAttribute("CAT2,3936"),DisplayName("2498"),Description("2498"),
      TypeConverter(typeof(BooleanYesNoConverter)),
      Browsable(true), ReadOnly(false)]
      public bool LaserPowerMode {
         // True is written to XML as "7bit" and read from the .ini key laserpower7bits; while it
         // is true ManageBrowsableProps hides the PowerLatchHigh row.
         get {
            return(this.laserPowerMode);
         }
         set {
            this.laserPowerMode = value;
         }
      }

      /// <summary>Delay time between the application of power to the unit and when the laser is engaged.</summary>
      [GlobalizedCategoryAttribute("CAT2,3936"),DisplayName("563"),Description("563"),Browsable(true),ReadOnly(false)]
      public int LaserPowerDelay {
         get {
            return(this.laserPowerDelay);
         }
         set {
            // Clamped to 0 to 5000. ManageBrowsableProps labels it with the milliseconds suffix,
            // and FromINIFile multiplies the file's value by 1000 before it reaches this clamp, so
            // 2 becomes 2000 and 7 becomes 7000, which is then stored as 5000.
            if (value < 0)
               this.laserPowerDelay = 0;
            else if (value > 5000)
               this.laserPowerDelay = 5000;
            else
               this.laserPowerDelay = value;
         }
      }

/********************************************************************
   Configurable area 3 specifications
*********************************************************************/

      /// <summary>What tick units to use in LSRTICK, expressed as an exponent of ten.</summary>
      [Browsable(true), ReadOnly(false), GlobalizedCategoryAttribute("CAT3,3937")]
      [DisplayName("1817"), Description("1817"), TypeConverter(typeof(LaserTimingConverter))]
      public LaserTiming LaserTick {
         get {
            // The stored int is cast back to the enum; the four ranges handled by the frequency
            // setters cover only us, us5, us50 and us500, so other values leave frequencies
            // unbounded by tick.
            return (LaserTiming)this.laserTiming;
         }
         set {
            // Storing the new tick first is what changes the ranges the following setters apply;
            // each setter is then handed its own stored value so it is re-clamped to the new
            // range.
            this.laserTiming = (int)value;
            // Maximum is re-applied before minimum, so the max clamps to the new range and the min
            // is then limited by that max. Example: switching to us500 with 0.02 and 250 stored,
            // the max becomes 50 and the min stays 0.02, which already lies in 0.002 to 50.
            this.MaxFrequency = maxFrequency;
            this.MinFrequency = minFrequency;
            // Pulse widths come after both frequencies because their bounds are computed from the
            // new frequency limits, and each pulse-width setter re-validates the tickle widths
            // itself.
            this.MaxPulseWidth = this.maxPulseWidth;
            this.MinPulseWidth = this.minPulseWidth;
            // Tickle frequencies are re-clamped to the new tick range, and each setter then
            // re-validates its own width against the new period.
            this.TickleFrequency = this.tickleFrequency;
            this.TickleFrequency2 = this.tickleFrequency2;
            this.TickleWidth = this.tickleWidth;
            this.TickleWidth2 = this.tickleWidth2;
            // These two ranges do not depend on the tick; assigning them back only re-applies
            // their fixed limits.
            this.EnableTimeout = this.enableTimeout;
            this.EnableDelay = this.enableDelay;
         }
      }

      /// <summary>Delay time between when Laser Power is turned ON and the laser gating signal is applied.</summary>
      [Browsable(true), ReadOnly(false), GlobalizedCategoryAttribute("CAT3,3937")]
      [DisplayName("691"), Description("691")]
      public int LaserModDelay {
         get {
            return(this.laserModDelay);
         }
         set {
            // Clamped to 0 to 6000 with no dependence on the tick unit.
            if (value < 0)
               this.laserModDelay = 0;
            else if (value > 6000)
               this.laserModDelay = 6000;
            else
               this.laserModDelay = value;
         }
      }

      /// <summary>Minimum operating laser frequency in LSRTICK units.</summary>
      [GlobalizedCategoryAttribute("CAT3,3937"),DisplayName("3737"),Description("3737"),Browsable(true),ReadOnly(false)]
      public float MinFrequency {
         get {
            return(this.minFrequency);
         }
         set {
            float setVal = value;
            
            // The tick picks the allowed range: us allows 1.25e-5 to 2.5e4, us5 allows 0.20 to
            // 5.0e3, us50 allows 2.0e-2 to 5.0e2 and us500 allows 2.0e-3 to 5.0e1. With no default
            // case, any other tick skips this step and only the maximum below limits the value.
            switch (this.LaserTick) {
            case CalriNo.LECDefinitions.LaserTiming.us:
            if (value < 1.25e-5)
               setVal = 1.25e-5f;
            else if (value > 2.5e4)
               setVal = 2.5e4f;
            break;
               
            case CalriNo.LECDefinitions.LaserTiming.us5:
            if (value < 0.20)
               setVal = 0.20f;
            else if (value > 5.0e3)
               setVal = 5.0e3f;
            break;

            case CalriNo.LECDefinitions.LaserTiming.us50:
            if (value < 2.0e-2)
               setVal = 2.0e-2f;
            else if (value > 5.0e2)
               setVal = 5.0e2f;
            break;
            
            case CalriNo.LECDefinitions.LaserTiming.us500:
            if (value < 2.0e-3)
               setVal = 2.0e-3f;
            else if (value > 5.0e1)
               setVal = 5.0e1f;
            break;
            }
            // After the tick clamp the minimum is capped at the stored maximum. Example under us50
            // with a maximum of 250: 0.01 becomes 0.02, and 600 becomes 500 and then 250.
            if (setVal > this.maxFrequency)
               setVal = this.maxFrequency;

            // Changing the minimum does not re-run the pulse-width setters, so those limits keep
            // whatever bounds they had until they or LaserTick are set again.
            this.minFrequency = setVal;
         }
      }

      /// <summary>Maximum operating laser frequency in LSRTICK units.</summary>
      [GlobalizedCategoryAttribute("CAT3,3937"),DisplayName("3738"),Description("3738"),Browsable(true),ReadOnly(false)]
      public float MaxFrequency {
         get {
            return(this.maxFrequency);
         }
         set {
            float setVal = value;
            
            // Uses the same four tick ranges as MinFrequency; with no default case, other ticks
            // leave the value limited only by the minimum below.
            switch (this.LaserTick) {
            case CalriNo.LECDefinitions.LaserTiming.us:
               if (value < 1.25e-5)
                  setVal = 1.25e-5f;
               else if (value > 2.5e4)
                  setVal = 2.5e4f;
               break;
               
            case CalriNo.LECDefinitions.LaserTiming.us5:
               if (value < 0.20)
                  setVal = 0.20f;
               else if (value > 5.0e3)
                  setVal = 5.0e3f;
               break;

            case CalriNo.LECDefinitions.LaserTiming.us50:
               if (value < 2.0e-2)
                  setVal = 2.0e-2f;
               else if (value > 5.0e2)
                  setVal = 5.0e2f;
               break;
            
            case CalriNo.LECDefinitions.LaserTiming.us500:
               if (value < 2.0e-3)
                  setVal = 2.0e-3f;
               else if (value > 5.0e1)
                  setVal = 5.0e1f;
               break;
            }
            // The maximum is raised to the stored minimum when it falls below it, so setting 0.01
            // when the minimum is 0.5 stores 0.5.
            if (setVal < this.minFrequency)
               setVal = this.minFrequency;

            this.maxFrequency = setVal;
         }
      }

      /// <summary>Minimum in LSRTICK units.</summary>
      [GlobalizedCategoryAttribute("CAT3,3937"),DisplayName("3742"),Description("3742"),Browsable(true),ReadOnly(false)]
      public float MinPulseWidth {
         get {
            return(this.minPulseWidth);
         }
         set {
            float setVal = value;
            // Periods are 1000 divided by the frequency limits; the highest frequency gives the
            // shortest period. In float arithmetic a zero frequency yields an infinite period
            // rather than an exception.
            float shortestPeriod = 1000f/this.maxFrequency;
            float longestPeriod = 1000f/this.minFrequency;

            // The lower bound is half the shortest period and the upper bound the longest period.
            // With frequency limits 0.02 and 250: 1 becomes 2 and 60000 becomes 50000.
            if (value < shortestPeriod/2.0f)
               setVal = shortestPeriod/2.0f;
            else if (value > longestPeriod)
               setVal = longestPeriod;

            // Then the minimum is capped at the current maximum pulse width, read through the
            // property.
            if (setVal > this.MaxPulseWidth)
               setVal = this.MaxPulseWidth;

            this.minPulseWidth = setVal;
            
            // Tickle widths are clamped by the pulse-width limits, so each is re-applied from its
            // stored value to fit the new minimum.
            this.TickleWidth = this.tickleWidth;
            this.TickleWidth2 = this.tickleWidth2;
         }
      }

      /// <summary>Maximum in LSRTICK units.</summary>
      [GlobalizedCategoryAttribute("CAT3,3937"),DisplayName("3743"),Description("3743"),Browsable(true),ReadOnly(false)]
      public float MaxPulseWidth {
         get {
            return(this.maxPulseWidth);
         }
         set {
            float setVal = value;
            float shortestPeriod = 1000f/this.maxFrequency;
            float longestPeriod = 1000f/this.minFrequency;

            // The same two bounds as MinPulseWidth, tested upper first: anything above the longest
            // period is cut to it, anything below half the shortest period is raised to that.
            if (value > longestPeriod)
               setVal = longestPeriod;
            else if (value < shortestPeriod/2.0f)
               setVal = shortestPeriod/2.0f;

            // The maximum is never stored below the current minimum pulse width; for example 1
            // with a minimum of 5 stores 5.
            if (setVal < this.MinPulseWidth)
               setVal = this.MinPulseWidth;

            this.maxPulseWidth = setVal;
            
            // Re-applies the stored tickle widths so they fit under the new maximum.
            this.TickleWidth = this.tickleWidth;
            this.TickleWidth2 = this.tickleWidth2;
         }
      }

      /// <summary>Minimum gating duty cycle in percent.</summary>
      [GlobalizedCategoryAttribute("CAT3,3937"),DisplayName("3740"),Description("3740"),Browsable(true),ReadOnly(false)]
      public int MinDutyCycle {
         get {
            return(this.minDutyCycle);
         }
         set {
            // A value above the current maximum is ignored outright and the old minimum stays, so
            // a caller setting both limits must keep min at or below max at each step. Otherwise
            // the value is clamped to 0 to 100.
            if (value > this.maxDutyCycle)
               return;

            if (value < 0)
               this.minDutyCycle = 0;
            else if (value > 100)
               this.minDutyCycle = 100;
            else
               this.minDutyCycle = value;
         }
      }

      /// <summary>Maximum gating duty cycle in percent.</summary>
      [GlobalizedCategoryAttribute("CAT3,3937"),DisplayName("3741"),Description("3741"),Browsable(true),ReadOnly(false)]
      public int MaxDutyCycle {
         get {
            return(this.maxDutyCycle);
         }
         set {
            // A value below the current minimum is ignored and the old maximum stays; otherwise it
            // is clamped to 0 to 100.
            if (value < this.minDutyCycle)
               return;

            if (value < 0)
               this.maxDutyCycle = 0;
            else if (value > 100)
               this.maxDutyCycle = 100;
            else
               this.maxDutyCycle = value;
         }
      }

      /// <summary>Specify the logic levels or polarity of the LON1 output to the Laser Power Control Unit.</summary>
      /// <remarks>True means the logic high indicates true values, false otherwise.</remarks>
      [GlobalizedCategoryAttribute("CAT3,3937"),
      DisplayName("3719"), Description("3719"),
      ReadOnly(false), Browsable(true), TypeConverter(typeof(BooleanLogicPolarityConverter))]
      public bool LaserMOD1High {
         get {
            return(this.laserMOD1High);
         }
         set {
            this.laserMOD1High = value;
         }
      }

      /// <summary>Specify the logic levels or polarity of the LON2 output to the Laser Power Control Unit.</summary>
      /// <remarks>True means the logic high indicates true values, false otherwise.</remarks>
      [GlobalizedCategoryAttribute("CAT3,3937"),
      DisplayName("3720"), Description("3720"),
      ReadOnly(false), Browsable(true), TypeConverter(typeof(BooleanLogicPolarityConverter))]
      public bool LaserMOD2High {
         get {
            return (this.laserMOD2High);
         }
         set {
            this.laserMOD2High = value;
         }
      }

      /// <summary>The 'ON' laser frequency, expressed in Hertz in all cases.</summary>
      [GlobalizedCategoryAttribute("CAT3,3937"),
      DisplayName("3728"), Description("3728"),
      ReadOnly(false), Browsable(true)]
      public float TickleFrequency {
         get {
            return (this.tickleFrequency);
         }
         set {
            #region Check value against frequency range.

            // The tickle frequency is clamped to the same four tick ranges as MinFrequency and
            // MaxFrequency, but it is not checked against those stored limits.
            float setVal = value;
            switch (this.LaserTick) {
               case CalriNo.LECDefinitions.LaserTiming.us:
               if (value < 1.25e-5)
                  setVal = 1.25e-5f;
               else if (value > 2.5e4)
                  setVal = 2.5e4f;
               break;
               
               case CalriNo.LECDefinitions.LaserTiming.us5:
               if (value < 0.20)
                  setVal = 0.20f;
               else if (value > 5.0e3)
                  setVal = 5.0e3f;
               break;

               case CalriNo.LECDefinitions.LaserTiming.us50:
               if (value < 2.0e-2)
                  setVal = 2.0e-2f;
               else if (value > 5.0e2)
                  setVal = 5.0e2f;
               break;
            
               case CalriNo.LECDefinitions.LaserTiming.us500:
               if (value < 2.0e-3)
                  setVal = 2.0e-3f;
               else if (value > 5.0e1)
                  setVal = 5.0e1f;
               break;
            }
            this.tickleFrequency = setVal;
            #endregion Check value against frequency range.

            #region Revalidate TickWidth based on stored value.
            // Re-applying the stored width caps it at the new period; raising the frequency from 5
            // to 10 cuts the period from 200 to 100, so a stored width of 150 becomes 100.
            this.TickleWidth = this.tickleWidth;
            #endregion Revalidate TickWidth based on stored value.
         }
      }

      /// <summary>The 'ON' laser pulse width, expressed in LSRTICK units (with a maximum of 12-bits (4096 ticks).</summary>
      [GlobalizedCategoryAttribute("CAT3,3937"),
      DisplayName("3730"), Description("3730"),
      ReadOnly(false), Browsable(true)]
      public int TickleWidth {
         get {
            return(this.tickleWidth);
         }
         set {
            // Zero is stored as is, skipping every bound below, so 0 survives loading and copying
            // even when MinPulseWidth is larger.
            if (value == 0) {
               this.tickleWidth = value;
               return;
            }

            float setVal = value;

            // Nonzero values are first clamped into the pulse-width limits; negative input
            // therefore becomes MinPulseWidth.
            if (setVal > this.MaxPulseWidth)
               setVal = this.MaxPulseWidth;
            else if (setVal < this.MinPulseWidth)
               setVal = this.MinPulseWidth;

            // The width is also capped at one period of the tickle frequency, 1000 divided by it;
            // at 5 the period is 200, so 300 becomes 200.
            float period = 1000/this.TickleFrequency;	// device pulse width in milli seconds
            if (setVal > period)
               setVal = period;

            // The cast truncates toward zero, so a bound of 2.5 is stored as 2.
            this.tickleWidth = (int) setVal;
         }
      }

      /// <summary>The 'OFF' laser frequency, expressed in Hertz in all cases.</summary>
      [GlobalizedCategoryAttribute("CAT3,3937"),
      DisplayName("3729"), Description("3729"),
      ReadOnly(false), Browsable(true)]
      public float TickleFrequency2 {
         get {
            return(this.tickleFrequency2);
         }
         set {
            #region Check value against frequency range.

            // Same tick ranges as TickleFrequency; this value only constrains TickleWidth2.
            float setVal = value;
            switch (this.LaserTick) {
               case CalriNo.LECDefinitions.LaserTiming.us:
               if (value < 1.25e-5)
                  setVal = 1.25e-5f;
               else if (value > 2.5e4)
                  setVal = 2.5e4f;
               break;
               
               case CalriNo.LECDefinitions.LaserTiming.us5:
               if (value < 0.20)
                  setVal = 0.20f;
               else if (value > 5.0e3)
                  setVal = 5.0e3f;
               break;

               case CalriNo.LECDefinitions.LaserTiming.us50:
               if (value < 2.0e-2)
                  setVal = 2.0e-2f;
               else if (value > 5.0e2)
                  setVal = 5.0e2f;
               break;
            
               case CalriNo.LECDefinitions.LaserTiming.us500:
               if (value < 2.0e-3)
                  setVal = 2.0e-3f;
               else if (value > 5.0e1)
                  setVal = 5.0e1f;
               break;
            }
            this.tickleFrequency2 = setVal;
            #endregion Check value against frequency range.

            #region Revalidate TickWidth based on stored value.
            // Caps the stored OFF-phase width at the new period, as TickleFrequency does for the
            // ON phase.
            this.TickleWidth2 = this.tickleWidth2;
            #endregion Revalidate TickWidth based on stored value.
         }
      }

      /// <summary>The 'OFF' laser pulse width, expressed in LSRTICK units (with a minimum of 1; but no maximum).</summary>
      [GlobalizedCategoryAttribute("CAT3,3937"),
      DisplayName("3731"), Description("3731"),
      ReadOnly(false), Browsable(true)]
      public int TickleWidth2 {
         get {
            return(this.tickleWidth2);
         }
         set {
            // Zero bypasses the limits here too, exactly as in TickleWidth.
            if (value == 0) {
               this.tickleWidth2 = value;
               return;
            }

            float setVal = value;

            if (setVal > this.MaxPulseWidth)
               setVal = this.MaxPulseWidth;
            else if (setVal < this.MinPulseWidth)
               setVal = this.MinPulseWidth;

            // Uses TickleFrequency2 for the period; clamping and truncation otherwise follow
            // TickleWidth.
            float period = 1000/this.TickleFrequency2;	// device pulse width in milli seconds
            if (setVal > period)
               setVal = period;

            this.tickleWidth2 = (int) setVal;
         }
      }

      /// <summary>The digital raster mode signal to assign to the "LaserMod1" parameter.</summary>
      [GlobalizedCategoryAttribute("CAT3,3937"),
      DisplayName("3843"), Description("3843"),
      ReadOnly(false), Browsable(true), TypeConverter(typeof(DigitalRasterModeSignalConverter))]
      public DigitalRasterModeSignal LaserMod1Raster {
         get {
            return(this.laserMod1Raster);
         }
         set {
            this.laserMod1Raster = value;
         }
      }

      /// <summary>The digital raster mode signal to assign to the "LaserMod2" parameter.</summary>
      [GlobalizedCategoryAttribute("CAT3,3937"),
      DisplayName("3844"), Description("3844"),
      ReadOnly(false), Browsable(true), TypeConverter(typeof(DigitalRasterModeSignalConverter))]
      public DigitalRasterModeSignal LaserMod2Raster {
         get {
            return(this.laserMod2Raster);
         }
         set {
            this.laserMod2Raster = value;
         }
      }
      /********************************************************************
         Configurable area 4 specifications
      *********************************************************************/

      /// <summary>Specify the logic levels or polarity of the LON1 output to the Laser Power Control Unit.</summary>
      /// <remarks>True means the logic high indicates true values, false otherwise.</remarks>
      [GlobalizedCategoryAttribute("CAT4,3938"),
      DisplayName("3721"), Description("3721"),
      ReadOnly(false), Browsable(true), TypeConverter(typeof(BooleanLogicPolarityConverter))]
      public bool LaserOnHigh {
         get {
            return(this.laserOnHigh);
         }
         set {
            this.laserOnHigh = value;
         }
      }

      /// <summary>Specify the logic levels or polarity of the LON2 output to the Laser Power Control Unit when driven in the CLEAR LINE.</summary>
      /// <remarks>True means the logic high indicates true values, false otherwise.</remarks>
      [GlobalizedCategoryAttribute("CAT4,3938"),
      DisplayName("3722"), Description("3722"),
      ReadOnly(false), Browsable(true), TypeConverter(typeof(BooleanLogicPolarityConverter))]
      public bool LaserOn2High {
         get {
            return(this.laserOn2High);
         }
         set {
            this.laserOn2High = value;
         }
      }

      /// <summary>The digital raster mode signal to assign to the "LaserOn1" parameter.</summary>
      [GlobalizedCategoryAttribute("CAT4,3938"),
      DisplayName("3856"), Description("3856"),
      ReadOnly(false), Browsable(true), TypeConverter(typeof(DigitalRasterModeSignalConverter))]
      public DigitalRasterModeSignal LaserOn1Raster {
         get {
            return(this.laserOn1Raster);
         }
         set {
            this.laserOn1Raster = value;
         }
      }
      /********************************************************************
         Configurable area 5 specifications
      *********************************************************************/

      /// <summary>Specify the logic levels or polarity of the 7-8 Bit Data signal.</summary>
      /// <remarks>True means the logic high indicates true values, false otherwise.</remarks>
      [GlobalizedCategoryAttribute("CAT5,2202"),
      DisplayName("3716"), Description("3716"),
      ReadOnly(false), Browsable(true), TypeConverter(typeof(BooleanLogicPolarityConverter))]
      public bool LaserEnableHigh {
         get {
            return(this.laserEnableHigh);
         }
         set {
            this.laserEnableHigh = value;
         }
      }

      /// <summary>The amount of time from a laser radiating, expressed in LSRTICK units (with a maximum of 12-bits (4096 ticks).</summary>
      [GlobalizedCategoryAttribute("CAT5,2202"),
      DisplayName("691"), Description("691"),
      ReadOnly(false), Browsable(true)]
      public int EnableDelay {
         get {
            return (this.enableDelay);
         }
         set {
            // Clamped to 0 to 65,000,000, independent of the tick unit; LaserTick re-applies this
            // same fixed range.
            if (value < 0)
               this.enableDelay = 0;
            else if (value > 65000000)
               this.enableDelay = 65000000;
            else
               this.enableDelay = value;
         }
      }

      /// <summary>The amount of time the controller will assert the 'LaserEnabled' signal (when in pCMD or Centram modes) for a single command, expressed in LSRTICK units (with a maximum of 12-bits (4096 ticks).</summary>
      [GlobalizedCategoryAttribute("CAT5,2202"),
      DisplayName("1096"), Description("1096"),
      ReadOnly(false), Browsable(true)]
      public int EnableTimeout {
         get {
            return (this.enableTimeout);
         }
         set {
            // Clamped to 0 to 6,500,000, independent of the tick unit.
            if (value < 0)
               this.enableTimeout = 0;
            else if (value > 6500000 )
               this.enableTimeout = 6500000;
            else
               this.enableTimeout = value;
         }
      }
      /********************************************************************
         Configurable area 6 specifications
      *********************************************************************/

      /// <summary>Specify the logic levels or polarity of the FPK signal.</summary>
      /// <remarks>True means the logic high indicates true values, false otherwise.</remarks>
      [GlobalizedCategoryAttribute("CAT6,3715"),
      DisplayName("3716"), Description("3716"),
      ReadOnly(false), Browsable(true), TypeConverter(typeof(BooleanLogicPolarityConverter))]
      public bool LaserFPKHigh {
         get {
            return(this.laserFPKHigh);
         }
         set {
            this.laserFPKHigh = value;
         }
      }

      /// <summary>The 'FPK On Width', expressed in LSRTICK units (with a maximum of 12-bits (4096 ticks) and minimum of 1 (no zeros allowed to control electronics).</summary>
      [GlobalizedCategoryAttribute("CAT6,3715"),
      DisplayName("362"), Description("362"),
      ReadOnly(false), Browsable(true)]
      public int FpsWidth {
         get {
            return(this.fpsWidth);
         }
         set {
            // Clamped to 1 to 500; zero or negative input becomes 1.
            if (value < 1)
               this.fpsWidth = 1;
            else if (value > 500)
               this.fpsWidth = 500;
            else
               this.fpsWidth = value;
         }
      }

      /// <summary>The distance between the start of the 'FPK OFF time' and the 'FPK ON time', expressed in LSRTICK units (with a minimum of 100 and a maximum of 4095 (4096 ticks).</summary>
      [GlobalizedCategoryAttribute("CAT6,3715"),
      DisplayName("418"), Description("418"),
      ReadOnly(false), Browsable(true)]
      public int FpsPosition {
         get {
            return(this.fpsPosition);
         }
         set {
            // Clamped to -1000 to 1000, so negative positions are accepted.
            if (value < -1000)
               this.fpsPosition = -1000;
            else if (value > 1000)
               this.fpsPosition = 1000;
            else
               this.fpsPosition = value;
         }
      }
      /********************************************************************
         Configurable area 7 specifications
      *********************************************************************/

      /// <summary>Assigns the meaning of analog data to TOUT1 (i.e., frequency, or current laser power).</summary>
      /// <remarks>This value is based on the combination of properties 'LaserPowerDataAssignment' and 'TOUT1Raster.'</remarks>
      [GlobalizedCategoryAttribute("CAT7,3939"),
      DisplayName("3732"), Description("3732"),
      ReadOnly(false), Browsable(true), TypeConverter(typeof(Analog1DataAssignmentConverter))]
      public Analog1DataAssignment Analog1Assignment {
         get {
            Analog1DataAssignment retval = Analog1DataAssignment.LaserPower;

            // ANALOG2 on TOUT1 is reported as TOUT2 regardless of laserPowerMap.
            if (this.tOUT1Raster == AnalogOutputMode.ANALOG2)   // Controller mode; not a "user" assignable mode.
               retval = Analog1DataAssignment.TOUT2;
            else if (this.tOUT1Raster == AnalogOutputMode.PWM0) {
               // In PWM0 mode the Analog-1 half of the map decides: 0 and 2 give LaserPower, 1 and
               // 3 give TOUT1. Any other raster mode, or a map outside 0 to 3, yields LaserPower.
               switch(this.laserPowerMap) {
                  case 0:      // PORTC=LSRPWR; Analog-1=LSRPWR
                     retval = Analog1DataAssignment.LaserPower;
                     break;
                  case 1: 	    // PORTC=LSRPWR; Analog-1=FPK
                     retval = Analog1DataAssignment.TOUT1;
                     break;
                  case 2: 	    // PORTC=FPK; Analog-1=LSRPWR
                     retval = Analog1DataAssignment.LaserPower;
                     break;
                  case 3: 	    // PORTC=FPK; Analog-1=FPK
                     retval = Analog1DataAssignment.TOUT1;
                     break;
                  default:
                     retval = Analog1DataAssignment.LaserPower;
                     break;
               }
            }
            return (retval);
         }
         set {
            // The cast is to the value's own type and has no effect.
            Analog1DataAssignment aval = (Analog1DataAssignment)value;
            switch(aval) {
               case Analog1DataAssignment.TOUT2:			 //ANALOG2
                  this.tOUT1Raster = AnalogOutputMode.ANALOG2;
                  // The PORTC half is kept by reading LaserPowerDataAssignment before overwriting:
                  // a map of 1 becomes 0 and a map of 3 becomes 2.
                  this.laserPowerMap = this.LaserPowerDataAssignment == PortDataAssignment.LaserPower ? 0 : 2;
                  break;
               case Analog1DataAssignment.LaserPower:      // PORTC=LSRPWR; Analog-1=LSRPWR
                  this.tOUT1Raster = AnalogOutputMode.PWM0;
                  // Same PORTC-preserving rule as the TOUT2 case, with TOUT1 switched back to
                  // PWM0.
                  this.laserPowerMap = this.LaserPowerDataAssignment == PortDataAssignment.LaserPower ? 0 : 2;
                  break;
               case Analog1DataAssignment.TOUT1:      // PORTC=LSRPWR; Analog-1=FPK
                  this.tOUT1Raster = AnalogOutputMode.PWM0;
                  // Map 1 is stored whatever the PORTC half held before, so a map of 2 or 3
                  // becomes 1. Enum values not listed in the switch leave both fields unchanged.
                  this.laserPowerMap = 1;
                  break;
            }
         }
      }

      /// <summary>The analog raster mode signal to assign to the "TOUT2" parameter.</summary>
      [GlobalizedCategoryAttribute("CAT7,3939"),
      DisplayName("3940"), Description("3940"),
      ReadOnly(false), Browsable(true), TypeConverter(typeof(Analog2RasterModeSignalConverter))]
      public AnalogOutputMode TOUT2Raster {
         get {
            return(this.tOUT2Raster);
         }
         set {
            // No validation; ManageBrowsableProps shows the Analog2 row only when this is OFF.
            this.tOUT2Raster = value;
         }
      }

      /// <summary>Voltage value of Analog-2</summary>
      [GlobalizedCategoryAttribute("CAT7,3939"),
      DisplayName("4241"), Description("4241"),
      ReadOnly(false), Browsable(true), TypeConverter(typeof(VoltageConverter))]
      public int Analog2 {
         get {
            return(this.analog2);
         }
         set {
            // Out-of-range values are ignored rather than clamped, so 300 leaves the previous
            // value in place, including when it comes from a file.
            if (value < 0 || value > 255)
               return;

            this.analog2 = value;
         }
      }

      /********************************************************************
         Configurable area 8 specifications
      *********************************************************************/


      /// <summary>Specify whether the controller should leave the visible pointer enabled (I) or disable the pointer during the ON phase of an operation.</summary>
      /// <remarks>True (or 'Yes' leaves the pointer enabled in all cases; false means the controller should disable the pointer when the laser is active.</remarks>
      [GlobalizedCategoryAttribute("CAT8,1333"), Browsable(true), ReadOnly(false),
      TypeConverter(typeof(BooleanYesNoConverter)),
      DisplayName("1672"), Description("1672")]
      public bool VisiblePointer {
         get {
            return(this.visiblePointer);
         }
         set {
            this.visiblePointer = value;
         }
      }

      #region Display only properties
      /// <summary>Display only property indicating the analog raster mode assignment of the Tout-1 port.</summary>
      [Browsable(false)]
      public AnalogOutputMode TOUT1Raster {
         get {
            return(this.tOUT1Raster);
         }
         set {
            // Writes the raw field without touching laserPowerMap, unlike Analog1Assignment, which
            // changes both.
            this.tOUT1Raster = value;
         }
      }

      /// <summary>Controller configuration of the laser gating channel-2 operation. (Display only)</summary>
      /// <remarks>Acceptable values are: 0 (Off), 1 (sync/scan), or 2 (Free Run).</remarks>
      [Browsable(false)]
      public int LaserOn2Cfg {
         get {
            return(this.laserOn2Cfg);
         }
         set {
            // Accepts any int; the range in the remarks is not enforced.
            this.laserOn2Cfg = value;
         }
      }
      /// <summary>Display only property to hold the Laser Initialization Type.</summary>
      ///  <remarks>The initialization type is stored in model-specific data for the device.</remarks>
      [Browsable(false)]
      public int InitType {
         get {
            return(this.initType);
         }
         set {
            this.initType = value;
         }
      }

      /// <summary>Display only property to hold the Laser Initialization flag.</summary>
      ///  <remarks>The initialization flag is stored in model-specific data for the device.</remarks>
      [Browsable(false)]
      public bool InitLaser {
         get {
            return(this.initLaser);
         }
         set {
            this.initLaser = value;
         }
      }

      /// <summary>The <i>TOUT 0V</i> value stored in the laser file.</summary>
      [Browsable(false)]
      public float MinVolts {
         get {
            return(this.minVolts);
         }
         set {
            this.minVolts = value;
         }
      }

      /// <summary>The <i>TOUT 10V</i> value stored in the laser file.</summary>
      [Browsable(false)]
      public float MaxVolts {
         get {
            return(this.maxVolts);
         }
         set {
            this.maxVolts = value;
         }
      }

      /// <summary>Display only property to hold the Fixed Watts flag.</summary>
      ///  <remarks>The fixed watts flag is stored in model-specific data for the device.</remarks>
      [Browsable(false)]
      public bool FixedWatts {
         get {
            return(this.fixedWatts);
         }
         set {
            this.fixedWatts = value;
         }
      }

      /// <summary>Display only property to hold the Watts Flag.</summary>
      /// <remarks>The watts flag is stored in model-specific data for the device.</remarks>
      [Browsable(false)]
      public bool WattsFlag {
         get {
            return(this.wattsFlag);
         }
         set {
            this.wattsFlag = value;
         }
      }

      /// <summary>The minimum number of Watts that the laser can output.</summary>
      [Browsable(false)]
      public float MinWatts {
         get {
            return(this.minWatts);
         }
         set {
            this.minWatts = value;
         }
      }

      /// <summary>The maximum number of Watts that the laser can output.</summary>
      [Browsable(false)]
      public float MaxWatts {
         get {
            return(this.maxWatts);
         }
         set {
            this.maxWatts = value;
         }
      }

      /// <summary>Display only property representing if the laser supports external power control.</summary>
      [Browsable(false)]
      public bool UseExtPwrCtrl {
         get {
            return(this.useExtPwrCtrl);
         }
         set {
            this.useExtPwrCtrl = value;
         }
      }

      /// <summary>Display only property for whether the knob power is on.</summary>
      [Browsable(false)]
      public bool ExtPwrCtrl {
         get {
            return(this.extPwrCtrl);
         }
         set {
            this.extPwrCtrl = value;
         }
      }

      /// <summary>Display only property for whether the laser is enabled.</summary>
      [Browsable(false)]
      public bool SyncPowerAndGate {
         get {
            return(this.syncPowerAndGate);
         }
         set {
            this.syncPowerAndGate = value;
         }
      }
      #endregion Display only properties

      /// <summary>Overridden: Add the count of sub-object PropertyCounts to a running count for this class.</summary>
      public override int NumProperties(int ACount) {
         // One increment per setting; the 54 counted here match the 54 property records
         // PropertiesToBytes writes, so adding a setting means updating this list, both byte
         // methods, ToXML, Copy and IsEqual together.
         ACount++;	// laserType
         ACount++;	// fixedPower
         ACount++;	// fixedFreq
         ACount++;	// fixedPW
         ACount++;	// eightBitHigh
         ACount++;	// powerLatchHigh
         ACount++;	// initBits
         ACount++;	// minBits
         ACount++;	// maxBits
         ACount++;	// laserPowerMap							 
         ACount++;	// eightBitName
         ACount++;	// laserPowerMode
         ACount++;	// laserPowerDelay
         ACount++;	// laserTiming
         ACount++;	// minFrequency
         ACount++;	// maxFrequency
         ACount++;	// minPulseWidth
         ACount++;	// maxPulseWidth
         ACount++;	// minDutyCycle
         ACount++;	// maxDutyCycle
         ACount++;	// laserModDelay
         ACount++;	// laserMOD1High
         ACount++;	// laserMOD2High
         ACount++;	// tickleFrequency
         ACount++;	// tickleWidth
         ACount++;	// tickleFrequency2
         ACount++;	// tickleWidth2
         ACount++;	// laserMod1Raster
         ACount++;	// laserMod2Raster
         ACount++;	// laserOnHigh
         ACount++;	// laserOn2High
         ACount++;	// laserEnableHigh
         ACount++;	// enableDelay
         ACount++;	// enableTimeout
         ACount++;	// laserFPKHigh
         ACount++;	// fpsWidth
         ACount++;	// fpsPosition
         ACount++;	// laserOn1Raster
         ACount++;	// laserOn2Cfg
         ACount++;	// tOUT1Raster
         ACount++;	// tOUT2Raster
         ACount++;	// analog2	
         ACount++;   // visiblePointer
         ACount++;   // initType
         ACount++;   // initLaser
         ACount++;   // minVolts
         ACount++;   // maxVolts
         ACount++;   // fixedWatts
         ACount++;   // wattsFlag
         ACount++;   // minWatts
         ACount++;   // maxWatts
         ACount++;   // useExtPwrCtrl
         ACount++;   // extPwrCtrl
         ACount++;   // syncPowerAndGate

         // The running count is handed to the base so it can add its own properties.
         return base.NumProperties(ACount);
      }

      /// <summary>Overridden: Output a section of a MARQ data record describing LaserConfig.</summary>
      /// <param>byte[] byteArray (input): A stream of data for a named data structure.</param>
      /// <param>LECPropertyHeader propRecord (input): A property record read from an array.</param>
      /// <returns>An integer indicating if the property was found to fill o the byte stream.</returns> 
      public override LECResponse PropertyFromBytes(ref byte[] byteArray, ref LECPropertyHeader propRecord) {
         // Names are matched with string.Equals, which is ordinal and case-sensitive, so only
         // exact names from PropertiesToBytes are recognised. Every match returns 0 straight away.
         if (propRecord.propertyName.Equals("LaserType")) {
            // Read into the raw field, so no cast check or LaserTick re-clamping happens.
            // BitConverter uses the machine's byte order, the same as the writer.
            this.laserType = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            return (LECResponse) 0;
         } else if (propRecord.propertyName.Equals("InitType")) {
            this.InitType = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            return (LECResponse) 0;
         } else if (propRecord.propertyName.Equals("InitLaser")) {
            this.InitLaser = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
            return (LECResponse) 0;
         } else if (propRecord.propertyName.Equals("LaserTiming")) {
            // Assigning the raw tick means only setters called after this record use the new
            // range; values already set are not re-clamped.
            this.laserTiming = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            return (LECResponse) 0;
         } else if (propRecord.propertyName.Equals("LaserPowerMap")) {
            this.laserPowerMap = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            return (LECResponse) 0;
         } else if (propRecord.propertyName.Equals("Analog2")) {
            // Values loaded through properties pass through their setters, so clamps and ignore
            // rules apply against whatever related settings are already in the object when the
            // record is read.
            this.Analog2 = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            return (LECResponse) 0;
         } else if (propRecord.propertyName.Equals("FpsWidth")) {
            this.FpsWidth = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            return (LECResponse) 0;
         } else if (propRecord.propertyName.Equals("FpsPosition")) {
            this.FpsPosition = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            return (LECResponse) 0;
         } else if (propRecord.propertyName.Equals("TickleWidth")) {
            // The width is clamped against the pulse-width limits and frequency present at this
            // moment; later records for those values re-run this setter on the stored width, not
            // on the file's value.
            this.TickleWidth = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            return (LECResponse) 0;
         } else if (propRecord.propertyName.Equals("TickleWidth2")) {
            this.TickleWidth2 = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            return (LECResponse) 0;
         } else if (propRecord.propertyName.Equals("TickleFrequency")) {
            this.TickleFrequency = BitConverter.ToSingle(byteArray, propRecord.dataOffset);
            return (LECResponse) 0;
         } else if (propRecord.propertyName.Equals("TickleFrequency2")) {
            this.TickleFrequency2 = BitConverter.ToSingle(byteArray, propRecord.dataOffset);
            return (LECResponse) 0;
         } else if (propRecord.propertyName.Equals("ExtPwrCtrl")) {
            this.ExtPwrCtrl = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
            return (LECResponse) 0;
         } else if (propRecord.propertyName.Equals("UseExtPwrCtrl")) {
            this.UseExtPwrCtrl = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
            return (LECResponse) 0;
         } else if (propRecord.propertyName.Equals("VisiblePointer")) {
            this.VisiblePointer = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
            return (LECResponse) 0;
         } else if (propRecord.propertyName.Equals("LaserPowerDelay")) {
            this.LaserPowerDelay = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            return (LECResponse) 0;
         } else if (propRecord.propertyName.Equals("LaserModDelay")) {
            this.LaserModDelay = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            return (LECResponse) 0;
         } else if (propRecord.propertyName.Equals("EnableDelay")) {
            this.EnableDelay = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            return (LECResponse) 0;
         } else if (propRecord.propertyName.Equals("EnableTimeout")) {
            this.EnableTimeout = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            return (LECResponse) 0;
         } else if (propRecord.propertyName.Equals("LaserEnableHigh")) {
            this.LaserEnableHigh = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
            return (LECResponse) 0;
         } else if (propRecord.propertyName.Equals("LaserOnHigh")) {
            this.LaserOnHigh = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
            return (LECResponse) 0;
         } else if (propRecord.propertyName.Equals("LaserOn2High")) {
            this.LaserOn2High = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
            return (LECResponse) 0;
         } else if (propRecord.propertyName.Equals("EightBitHigh")) {
            this.EightBitHigh = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
            return (LECResponse) 0;
         } else if (propRecord.propertyName.Equals("PowerLatchHigh")) {
            this.PowerLatchHigh = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
            return (LECResponse) 0;
         } else if (propRecord.propertyName.Equals("LaserFPKHigh")) {
            this.LaserFPKHigh = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
            return (LECResponse) 0;
         } else if (propRecord.propertyName.Equals("LaserMOD1High")) {
            this.LaserMOD1High = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
            return (LECResponse) 0;
         } else if (propRecord.propertyName.Equals("LaserMOD2High")) {
            this.LaserMOD2High = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
            return (LECResponse) 0;
         } else if (propRecord.propertyName.Equals("SyncPowerAndGate")) {
            this.SyncPowerAndGate = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
            return (LECResponse) 0;
         } else if (propRecord.propertyName.Equals("LaserOn2Cfg")) {
            this.LaserOn2Cfg = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            return (LECResponse) 0;
         } else if (propRecord.propertyName.Equals("LaserOn1Raster")) {
            // The four-byte int written from the enum is cast back without checking that it names
            // a member.
            this.LaserOn1Raster = (DigitalRasterModeSignal)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            return (LECResponse) 0;
         } else if (propRecord.propertyName.Equals("LaserMod1Raster")) {
            this.LaserMod1Raster = (DigitalRasterModeSignal)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            return (LECResponse) 0;
         } else if (propRecord.propertyName.Equals("LaserMod2Raster")) {
            this.LaserMod2Raster = (DigitalRasterModeSignal)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            return (LECResponse) 0;
         } else if (propRecord.propertyName.Equals("TOUT1Raster")) {
            this.TOUT1Raster = (AnalogOutputMode)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            return (LECResponse) 0;
         } else if (propRecord.propertyName.Equals("TOUT2Raster")) {
            this.TOUT2Raster = (AnalogOutputMode)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            return (LECResponse) 0;
         } else if (propRecord.propertyName.Equals("LaserPowerMode")) {
            this.LaserPowerMode = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
            return (LECResponse) 0;
         } else if (propRecord.propertyName.Equals("MinWatts")) {
            this.MinWatts = BitConverter.ToSingle(byteArray, propRecord.dataOffset);
            return (LECResponse) 0;
         } else if (propRecord.propertyName.Equals("MaxWatts")) {
            this.MaxWatts = BitConverter.ToSingle(byteArray, propRecord.dataOffset);
            return (LECResponse) 0;
         } else if (propRecord.propertyName.Equals("MinBits")) {
            this.MinBits = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            return (LECResponse) 0;
         } else if (propRecord.propertyName.Equals("MaxBits")) {
            this.MaxBits = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            return (LECResponse) 0;
         } else if (propRecord.propertyName.Equals("InitBits")) {
            this.InitBits = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            return (LECResponse) 0;
         } else if (propRecord.propertyName.Equals("MinVolts")) {
            this.MinVolts = BitConverter.ToSingle(byteArray, propRecord.dataOffset);
            return (LECResponse) 0;
         } else if (propRecord.propertyName.Equals("MaxVolts")) {
            this.MaxVolts = BitConverter.ToSingle(byteArray, propRecord.dataOffset);
            return (LECResponse) 0;
         } else if (propRecord.propertyName.Equals("MinFrequency")) {
            this.MinFrequency = BitConverter.ToSingle(byteArray, propRecord.dataOffset);
            return (LECResponse) 0;
         } else if (propRecord.propertyName.Equals("MaxFrequency")) {
            this.MaxFrequency = BitConverter.ToSingle(byteArray, propRecord.dataOffset);
            return (LECResponse) 0;
         } else if (propRecord.propertyName.Equals("MinPulseWidth")) {
            this.MinPulseWidth = BitConverter.ToSingle(byteArray, propRecord.dataOffset);
            return (LECResponse) 0;
         } else if (propRecord.propertyName.Equals("MaxPulseWidth")) {
            this.MaxPulseWidth = BitConverter.ToSingle(byteArray, propRecord.dataOffset);
            return (LECResponse) 0;
         } else if (propRecord.propertyName.Equals("MinDutyCycle")) {
            this.MinDutyCycle = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            return (LECResponse) 0;
         } else if (propRecord.propertyName.Equals("MaxDutyCycle")) {
            this.MaxDutyCycle = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            return (LECResponse) 0;
         } else if (propRecord.propertyName.Equals("FixedPower")) {
            this.FixedPower = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
            return (LECResponse) 0;
         } else if (propRecord.propertyName.Equals("FixedFreq")) {
            this.FixedFreq = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
            return (LECResponse) 0;
         } else if (propRecord.propertyName.Equals("FixedPW")) {
            this.FixedPW = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
            return (LECResponse) 0;
         } else if (propRecord.propertyName.Equals("FixedWatts")) {
            this.FixedWatts = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
            return (LECResponse) 0;
         } else if (propRecord.propertyName.Equals("WattsFlag")) {
            this.WattsFlag = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
            return (LECResponse) 0;
         } else if (propRecord.propertyName.Equals("EightBitName")) {
            // UnicodeEncoding with no arguments is little-endian UTF-16, matching the writer, and
            // the record size gives the byte count to decode.
            UnicodeEncoding enc = new UnicodeEncoding();
            this.EightBitName = enc.GetString(byteArray, propRecord.dataOffset, propRecord.size);
            return (LECResponse) 0;
         }

         // Names not handled here are passed to the base class, which returns its own response.
         return base.PropertyFromBytes(ref byteArray, ref propRecord);
      }

      /// <summary>Overridden: Serialize a section of a MARQ data record describing LaserConfig.</summary>
      /// <param>byte[] byteArray (output): A stream of data for a named data structure.</param>
      /// <param>string structName (input): The name of the structure associated with the byte array.</param>
      /// <param>int arrayRank (input): The rank of the structure to check for index information.</param>
      /// <param>int jumpTableStart (input): Offset to next available space in the jump table of the stream.</param>
      /// <param>int propertiesStart (input): Offset to next available space in the propery data area of the stream.</param>
      /// <param>int numProperties (input): New number of properties of the structure in the data stream.</param>
      /// <returns>An integer indicating the final length of the byte stream.</returns> 
      public override int PropertiesToBytes(ref byte[] byteArray, string structName, int arrayRank, ref int jumpTableStart, ref int propertiesStart, ref int numProperties) {
         byte[] retData = null;

         // Each setting becomes its BitConverter bytes: four for ints, floats and enums cast to
         // int, one for bools. The same ref offsets and count are threaded through every call so
         // records land one after another.
         retData = BitConverter.GetBytes(this.laserType);

         // The record name given here is what PropertyFromBytes matches, so each name must stay
         // identical in both methods.
         objutils.GetPropertyHeaders(ref byteArray, structName, "LaserType", ref retData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties); 
         retData = BitConverter.GetBytes(this.InitType);
         objutils.GetPropertyHeaders(ref byteArray, structName, "InitType", ref retData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties); 
         retData = BitConverter.GetBytes(this.InitLaser);
         objutils.GetPropertyHeaders(ref byteArray, structName, "InitLaser", ref retData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties); 
         retData = BitConverter.GetBytes(this.laserTiming);
         objutils.GetPropertyHeaders(ref byteArray, structName, "LaserTiming", ref retData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties); 
         retData = BitConverter.GetBytes(this.laserPowerMap);
         objutils.GetPropertyHeaders(ref byteArray, structName, "LaserPowerMap", ref retData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties); 
         retData = BitConverter.GetBytes(this.Analog2);
         objutils.GetPropertyHeaders(ref byteArray, structName, "Analog2", ref retData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties); 
         retData = BitConverter.GetBytes(this.FpsWidth);
         objutils.GetPropertyHeaders(ref byteArray, structName, "FpsWidth", ref retData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties); 
         retData = BitConverter.GetBytes(this.FpsPosition);
         objutils.GetPropertyHeaders(ref byteArray, structName, "FpsPosition", ref retData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties); 
         retData = BitConverter.GetBytes(this.TickleWidth);
         objutils.GetPropertyHeaders(ref byteArray, structName, "TickleWidth", ref retData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties); 
         retData = BitConverter.GetBytes(this.TickleWidth2);
         objutils.GetPropertyHeaders(ref byteArray, structName, "TickleWidth2", ref retData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties); 
         retData = BitConverter.GetBytes(this.TickleFrequency);
         objutils.GetPropertyHeaders(ref byteArray, structName, "TickleFrequency", ref retData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties); 
         retData = BitConverter.GetBytes(this.TickleFrequency2);
         objutils.GetPropertyHeaders(ref byteArray, structName, "TickleFrequency2", ref retData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties); 
         retData = BitConverter.GetBytes(this.ExtPwrCtrl);
         objutils.GetPropertyHeaders(ref byteArray, structName, "ExtPwrCtrl", ref retData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties); 
         retData = BitConverter.GetBytes(this.UseExtPwrCtrl);
         objutils.GetPropertyHeaders(ref byteArray, structName, "UseExtPwrCtrl", ref retData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties); 
         retData = BitConverter.GetBytes(this.VisiblePointer);
         objutils.GetPropertyHeaders(ref byteArray, structName, "VisiblePointer", ref retData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties); 
         retData = BitConverter.GetBytes(this.LaserPowerDelay);
         objutils.GetPropertyHeaders(ref byteArray, structName, "LaserPowerDelay", ref retData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties); 
         retData = BitConverter.GetBytes(this.LaserModDelay);
         objutils.GetPropertyHeaders(ref byteArray, structName, "LaserModDelay", ref retData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties); 
         retData = BitConverter.GetBytes(this.EnableDelay);
         objutils.GetPropertyHeaders(ref byteArray, structName, "EnableDelay", ref retData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties); 
         retData = BitConverter.GetBytes(this.EnableTimeout);
         objutils.GetPropertyHeaders(ref byteArray, structName, "EnableTimeout", ref retData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties); 
         retData = BitConverter.GetBytes(this.LaserEnableHigh);
         objutils.GetPropertyHeaders(ref byteArray, structName, "LaserEnableHigh", ref retData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties); 
         retData = BitConverter.GetBytes(this.LaserOnHigh);
         objutils.GetPropertyHeaders(ref byteArray, structName, "LaserOnHigh", ref retData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties); 
         retData = BitConverter.GetBytes(this.LaserOn2High);
         objutils.GetPropertyHeaders(ref byteArray, structName, "LaserOn2High", ref retData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties); 
         retData = BitConverter.GetBytes(this.EightBitHigh);
         objutils.GetPropertyHeaders(ref byteArray, structName, "EightBitHigh", ref retData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties); 
         retData = BitConverter.GetBytes(this.PowerLatchHigh);
         objutils.GetPropertyHeaders(ref byteArray, structName, "PowerLatchHigh", ref retData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties); 
         retData = BitConverter.GetBytes(this.LaserFPKHigh);
         objutils.GetPropertyHeaders(ref byteArray, structName, "LaserFPKHigh", ref retData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties); 
         retData = BitConverter.GetBytes(this.LaserMOD1High);
         objutils.GetPropertyHeaders(ref byteArray, structName, "LaserMOD1High", ref retData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties); 
         retData = BitConverter.GetBytes(this.LaserMOD2High);
         objutils.GetPropertyHeaders(ref byteArray, structName, "LaserMOD2High", ref retData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties); 
         retData = BitConverter.GetBytes(this.SyncPowerAndGate);
         objutils.GetPropertyHeaders(ref byteArray, structName, "SyncPowerAndGate", ref retData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties); 
         retData = BitConverter.GetBytes(this.LaserOn2Cfg);
         objutils.GetPropertyHeaders(ref byteArray, structName, "LaserOn2Cfg", ref retData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties); 
         // Enums are cast to int so they occupy four bytes, which is what ToInt32 reads back.
         retData = BitConverter.GetBytes((int)this.LaserOn1Raster);
         objutils.GetPropertyHeaders(ref byteArray, structName, "LaserOn1Raster", ref retData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties); 
         retData = BitConverter.GetBytes((int)this.LaserMod1Raster);
         objutils.GetPropertyHeaders(ref byteArray, structName, "LaserMod1Raster", ref retData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties); 
         retData = BitConverter.GetBytes((int)this.LaserMod2Raster);
         objutils.GetPropertyHeaders(ref byteArray, structName, "LaserMod2Raster", ref retData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties); 
         retData = BitConverter.GetBytes((int)this.TOUT1Raster);
         objutils.GetPropertyHeaders(ref byteArray, structName, "TOUT1Raster", ref retData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties); 
         retData = BitConverter.GetBytes((int)this.TOUT2Raster);
         objutils.GetPropertyHeaders(ref byteArray, structName, "TOUT2Raster", ref retData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties); 
         retData = BitConverter.GetBytes(this.LaserPowerMode);
         objutils.GetPropertyHeaders(ref byteArray, structName, "LaserPowerMode", ref retData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties); 
         retData = BitConverter.GetBytes(this.MinWatts);
         objutils.GetPropertyHeaders(ref byteArray, structName, "MinWatts", ref retData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties); 
         retData = BitConverter.GetBytes(this.MaxWatts);
         objutils.GetPropertyHeaders(ref byteArray, structName, "MaxWatts", ref retData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties); 
         retData = BitConverter.GetBytes(this.MinBits);
         objutils.GetPropertyHeaders(ref byteArray, structName, "MinBits", ref retData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties); 
         retData = BitConverter.GetBytes(this.MaxBits);
         objutils.GetPropertyHeaders(ref byteArray, structName, "MaxBits", ref retData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties); 
         retData = BitConverter.GetBytes(this.InitBits);
         objutils.GetPropertyHeaders(ref byteArray, structName, "InitBits", ref retData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties); 
         retData = BitConverter.GetBytes(this.MinVolts);
         objutils.GetPropertyHeaders(ref byteArray, structName, "MinVolts", ref retData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties); 
         retData = BitConverter.GetBytes(this.MaxVolts);
         objutils.GetPropertyHeaders(ref byteArray, structName, "MaxVolts", ref retData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties); 
         retData = BitConverter.GetBytes(this.MinFrequency);
         objutils.GetPropertyHeaders(ref byteArray, structName, "MinFrequency", ref retData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties); 
         retData = BitConverter.GetBytes(this.MaxFrequency);
         objutils.GetPropertyHeaders(ref byteArray, structName, "MaxFrequency", ref retData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties); 
         retData = BitConverter.GetBytes(this.MinPulseWidth);
         objutils.GetPropertyHeaders(ref byteArray, structName, "MinPulseWidth", ref retData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties); 
         retData = BitConverter.GetBytes(this.MaxPulseWidth);
         objutils.GetPropertyHeaders(ref byteArray, structName, "MaxPulseWidth", ref retData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties); 
         retData = BitConverter.GetBytes(this.MinDutyCycle);
         objutils.GetPropertyHeaders(ref byteArray, structName, "MinDutyCycle", ref retData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties); 
         retData = BitConverter.GetBytes(this.MaxDutyCycle);
         objutils.GetPropertyHeaders(ref byteArray, structName, "MaxDutyCycle", ref retData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties); 
         retData = BitConverter.GetBytes(this.FixedPower);
         objutils.GetPropertyHeaders(ref byteArray, structName, "FixedPower", ref retData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties); 
         retData = BitConverter.GetBytes(this.FixedFreq);
         objutils.GetPropertyHeaders(ref byteArray, structName, "FixedFreq", ref retData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties); 
         retData = BitConverter.GetBytes(this.FixedPW);
         objutils.GetPropertyHeaders(ref byteArray, structName, "FixedPW", ref retData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties); 
         retData = BitConverter.GetBytes(this.FixedWatts);
         objutils.GetPropertyHeaders(ref byteArray, structName, "FixedWatts", ref retData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties); 
         retData = BitConverter.GetBytes(this.WattsFlag);
         objutils.GetPropertyHeaders(ref byteArray, structName, "WattsFlag", ref retData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties); 
         // The name is written as UTF-16 bytes, so its record size is twice the character count.
         UnicodeEncoding enc = new UnicodeEncoding();
         retData = enc.GetBytes(this.EightBitName);
         objutils.GetPropertyHeaders(ref byteArray, structName, "EightBitName", ref retData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties); 

         // The base class appends its own properties to the same stream and its return value is
         // passed straight back.
         return(base.PropertiesToBytes(ref byteArray, structName, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties));
      }

      /// <summary>Toggle specific properties based on usage needs. This method is called by the laser browser UI manager.</summary>
      public override void ManageBrowsableProps() {
         #region Dynamic documentation paramaters for region 2 (laser characteristics)
         // Each display name is rebuilt from the same localized number used in the property's
         // attribute plus a unit suffix from LECLibrary, so the label shows the unit the value is
         // in.
         GlobalizedPropertyDescriptor.SetPropertyDisplayName("LaserPowerDelay", LocStr.GetLocStr(563) + LECLibrary.DisplayMillisecondsString, ref this.instanceProperties);
         #endregion Dynamic documentation paramaters for region 2 (laser characteristics)
         #region Dynamic documentation paramaters for region 3 (timing characteristics)
         GlobalizedPropertyDescriptor.SetPropertyDisplayName("LaserModDelay", LocStr.GetLocStr(691) + LECLibrary.DisplayMicrosecondsString, ref this.instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyDisplayName("MinFrequency", LocStr.GetLocStr(3737) + LECLibrary.DisplayFrequencyString, ref this.instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyDisplayName("MaxFrequency", LocStr.GetLocStr(3738) + LECLibrary.DisplayFrequencyString, ref this.instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyDisplayName("MinPulseWidth", LocStr.GetLocStr(3742) + LECLibrary.DisplayMicrosecondsString, ref this.instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyDisplayName("MaxPulseWidth", LocStr.GetLocStr(3743) + LECLibrary.DisplayMicrosecondsString, ref this.instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyDisplayName("MinDutyCycle", LocStr.GetLocStr(3740) + LECLibrary.DisplayPercentString, ref this.instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyDisplayName("MaxDutyCycle", LocStr.GetLocStr(3741) + LECLibrary.DisplayPercentString, ref this.instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyDisplayName("TickleFrequency", LocStr.GetLocStr(3728) + LECLibrary.DisplayFrequencyString, ref this.instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyDisplayName("TickleWidth", LocStr.GetLocStr(3730) + LECLibrary.DisplayMicrosecondsString, ref this.instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyDisplayName("TickleFrequency2", LocStr.GetLocStr(3729) + LECLibrary.DisplayFrequencyString, ref this.instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyDisplayName("TickleWidth2", LocStr.GetLocStr(3731) + LECLibrary.DisplayMicrosecondsString, ref this.instanceProperties);
         #endregion Dynamic documentation paramaters for region 3 (timing characteristics)
         #region Dynamic documentation paramaters for region 5 (power delay timings)
         GlobalizedPropertyDescriptor.SetPropertyDisplayName("EnableDelay", LocStr.GetLocStr(691) + LECLibrary.DisplayMicrosecondsString, ref this.instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyDisplayName("EnableTimeout", LocStr.GetLocStr(1096) + LECLibrary.DisplayMicrosecondsString, ref this.instanceProperties);
         #endregion Dynamic documentation paramaters for region 5 (power delay timings)
         #region Dynamic documentation paramaters for regions 6 and 7 (FPS and analog timings)
         GlobalizedPropertyDescriptor.SetPropertyDisplayName("FpsWidth", LocStr.GetLocStr(362) + LECLibrary.DisplayMicrosecondsString, ref this.instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyDisplayName("FpsPosition", LocStr.GetLocStr(418) + LECLibrary.DisplayMicrosecondsString, ref this.instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyDisplayName("Analog2", LocStr.GetLocStr(4241) + LECLibrary.DisplayVoltsString, ref this.instanceProperties);
         #endregion Dynamic documentation paramaters for regions 6 and 7 (FPS and analog timings)

         // Always show; e.g. area 2 and 3
         GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DisplayName", true, ref this.instanceProperties);
         // From here on, visibility is recomputed from current settings on each call, so the grid
         // must call this again after LaserPowerType, LaserPowerMode, laserPowerMap or TOUT2Raster
         // changes for rows to appear or disappear.
         GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CurrentFilePath", true, ref this.instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ShowPower", true, ref this.instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserPowerType", true, ref this.instanceProperties);


         #region LSRTYPE-dependent area 3 and 5 properties
         // Hide if NOT EVRARIA or LAB300.
         GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EightBitHigh", this.LaserPowerType == LaserType.EVRARIA, ref this.instanceProperties);															 
         // The power latch row appears only for EVRARIA lasers that are not in 7-bit power mode.
         GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PowerLatchHigh", ((this.LaserPowerType == LaserType.EVRARIA) && (!this.LaserPowerMode)), ref this.instanceProperties);
         // The DAC bit settings and both port assignment rows are shown only for EVRARIA.
         GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("InitBits", this.LaserPowerType == LaserType.EVRARIA, ref this.instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MinBits", this.LaserPowerType == LaserType.EVRARIA, ref this.instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MaxBits", this.LaserPowerType == LaserType.EVRARIA, ref this.instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserPowerDataAssignment", this.LaserPowerType == LaserType.EVRARIA, ref this.instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Analog1Assignment", this.LaserPowerType == LaserType.EVRARIA, ref this.instanceProperties);
         // Shown whenever the map is not 0, that is for any encoding other than LaserPower on both
         // PORTC and Analog-1.
         GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EightBitName", (this.laserPowerMap != 0), ref this.instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserPowerMode", this.LaserPowerType == LaserType.EVRARIA, ref this.instanceProperties);
         #endregion LSRTYPE-dependent area 3 and 5 properties

         #region LSRTYPE-dependent area 2 and 3 properties
         GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserPowerDelay", this.LaserPowerType == LaserType.EVRARIA, ref this.instanceProperties);

         // LAB and LAB150 on/off power sensing (not PortPower sensing)
         GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ShowFreq", true, ref this.instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ShowPW", true, ref this.instanceProperties);

         #region Always show; but some are readonly for LAB and LAB150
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
         #endregion End always show; but some are readonly for LAB and LAB150

         // Hide if LAB or LAB150 (not EVRARIA).
         GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MinPulseWidth", this.LaserPowerType == LaserType.EVRARIA, ref this.instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MaxPulseWidth", this.LaserPowerType == LaserType.EVRARIA, ref this.instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserOnHigh", this.LaserPowerType == LaserType.EVRARIA, ref this.instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserOn2High", this.LaserPowerType == LaserType.EVRARIA, ref this.instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserEnableHigh", this.LaserPowerType == LaserType.EVRARIA, ref this.instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EnableDelay", this.LaserPowerType == LaserType.EVRARIA, ref this.instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EnableTimeout", this.LaserPowerType == LaserType.EVRARIA, ref this.instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserFPKHigh", this.LaserPowerType == LaserType.EVRARIA, ref this.instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FpsWidth", this.LaserPowerType == LaserType.EVRARIA, ref this.instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FpsPosition", this.LaserPowerType == LaserType.EVRARIA, ref this.instanceProperties);
         #endregion LSRTYPE-dependent area 2 and 3 properties

         // area 7
         GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Analog2", (this.TOUT2Raster == AnalogOutputMode.OFF), ref this.instanceProperties);

         // area 8
         GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("VisiblePointer", true, ref this.instanceProperties);

         // The base class applies its own visibility rules after this class's rows are set.
         base.ManageBrowsableProps();
      }

      #region File Saving / Loading Methods

/*************************************************************
__________________XML File Format_________________
<Data type="MarqLaserConfig" rev="1.00">
    <ProductCode>int (11 = Large or 12 = Compact or 13=LAB)</ProductCode>
    <HideFromUI>True | False</HideFromUI>
    <Locked>True | False</Locked>
	<LsrName>string</LsrName>			// display name of laser (must be unique)
	<LsrType>1 (EVRARIA) | 0 (LAB)</LsrType>						 
	<InitType>int</InitType>
	<InitLaser>True | False</InitLaser>
	<LsrTiming>5 (us5) | 4 (us50)</LsrTiming>	// A value to be stuffed to the LSRTICK Mxx system parameter.
	<LsrPowerMap>0 | 1 | 2 | 3</LsrPowerMap>
	<Analog2>V</Analog2>		// value to place in analog-2 setting; if TOUT2RASTER = 0
	<FpsWidth>4096 microsec</FpsWidth>	// usec to place in FPS parameter
	<FpsPos>10500 microsec</FpsPos>		// usec to place in FPS parameter
	<TickleWidth1>2700 usec</TickleWidth1>	// usec placed in OW(L) parameter
	<TickleWidth2>6400 usec</TickleWidth2>	// usec placed in CW(L) parameter
	<TickleFreq1>5 kHz</TickleFreq1>		// kHz placed in OFR parameter
	<TickleFreq2>2 kHz</TickleFreq2>		// kHz placed in CFR parameter
	<ExtPwrCtrl>True | False</ExtPwrCtrl>
	<UseExtPwrCtrl>True | False</UseExtPwrCtrl>
	<VisPtr>True | False</VisPtr>
	<LsrPwrDly>1000 ms</LsrPwrDly>		// ms placed in PDLY parameter
	<LsrModDly>500 microsec</LsrModDly>	// usec placed in LDELAY param
	<LsrEnaDly>1911 microsec</LsrEnaDly>	// usec placed in LDELAY param; a singleton item in EVRARIA/LAB300
	<LsrEnaTmo>12288 microsec</LsrEnaTmo>	// usec placed in LUTIME param; a singleton item in EVRARIA/LAB300
	<LENAHigh>True | False</LENAHigh>
	<LONHigh>True | False</LONHigh>
	<LON2High>True | False</LON2High>
	<EightBitHigh>True | False</EightBitHigh>
	<PowerLatchHigh>True | False</PowerLatchHigh>
	<LFPKHigh>True | False</LFPKHigh>
	<LMOD1High>True | False</LMOD1High>
	<LMOD2High>True | False</LMOD2High>
	<SyncPowerAndGate>True | False</SyncPowerAndGate>
	<LON2Cfg>int</LON2Cfg>	// a or b
	<LaserOn1Raster>0-7</LaserOn1Raster>
	<LaserMod1Raster>0-7</LaserMod1Raster>
	<LaserMod2Raster>0-7</LaserMod2Raster>
	<TOUT1Raster>0-1</TOUT1Raster>
	<TOUT2Raster>0-1</TOUT2Raster>
	<LsrPwrMode>8bit | 7bit</LsrPwrMode>
	<Watts min="0.0" max="70.0"/>
	<Bits min="0" max="255"/>
	<InitBits>0-255</InitBits>
	<Volts min="0.0" max="10.0"/>
	<Freq min="0.02" max="250"/>
	<Pulse min="20.0" max="4000"/>
	<Duty min="0" max="100"/>
	<FixedPower>True | False</FixedPower>
	<FixedFreq>True | False</FixedFreq>
	<FixedPW>True | False</FixedPW>
	<FixedWatts>True | False</FixedWatts>
	<WattsUnits>True | False</WattsUnits>
	<EightBitName>8BitName</EightBitName>
</Data>
__________________End XML File Format_________________
*************************************************************/
      /// <summary>Write the current laser settings to an XML file.</summary>
      /// <param>string fileName: Path to the XML file to write (may include directory location).</param>
      /// <returns>An integer indicating if the object set could be written to the file.</returns>
      public override LECResponse ToXML(string fileName) {
         // File.CreateText creates or overwrites the file. It and the XmlTextWriter are built
         // before the try, so a failure to open the file throws to the caller instead of becoming
         // an error code.
         StreamWriter sw = File.CreateText(fileName);
         XmlTextWriter xw = new XmlTextWriter(sw);
         string indent;

         try {
            indent = XmlHelper.Indent(0);

            #region Standard Data Tag
            // Line breaks and indents are written by hand with WriteWhitespace, since no
            // formatting option is set on the writer.
            xw.WriteStartDocument();
            xw.WriteWhitespace(CrLf);
            xw.WriteStartElement("Data");
            xw.WriteAttributeString("type", this.ConfigType);
            xw.WriteAttributeString("rev", this.Version);
            #endregion Standard Data Tag

            #region General laser configuration information
            xw.WriteWhitespace(CrLf + indent + Tab);
            xw.WriteElementString("ProductCode", ((int) this.ProductCode).ToString());
            xw.WriteWhitespace(CrLf + indent + Tab);
            xw.WriteElementString("HideFromUI", this.HideFromUI.ToString());
            xw.WriteWhitespace(CrLf + indent + Tab);
            xw.WriteElementString("Locked", this.Locked.ToString());
            xw.WriteWhitespace(CrLf + indent + Tab);
            xw.WriteElementString("LsrName", this.DisplayName);
            xw.WriteWhitespace(CrLf + indent + Tab);
            // Element names differ from property names in several places, for example LsrTiming,
            // FpsPos, VisPtr and WattsUnits, so anything parsing this output has to use the tag
            // names written here.
            xw.WriteElementString("LsrType", this.laserType.ToString());
            xw.WriteWhitespace(CrLf + indent + Tab);
            xw.WriteElementString("InitType", InitType.ToString());
            xw.WriteWhitespace(CrLf + indent + Tab);
            xw.WriteElementString("InitLaser", InitLaser.ToString());
            xw.WriteWhitespace(CrLf + indent + Tab);
            xw.WriteElementString("LsrTiming", this.laserTiming.ToString());
            xw.WriteWhitespace(CrLf + indent + Tab);
            xw.WriteElementString("LsrPowerMap", this.laserPowerMap.ToString());
            xw.WriteWhitespace(CrLf + indent + Tab);
            xw.WriteElementString("Analog2", this.Analog2.ToString());
            xw.WriteWhitespace(CrLf + indent + Tab);
            xw.WriteElementString("FpsWidth", this.FpsWidth.ToString());
            xw.WriteWhitespace(CrLf + indent + Tab);
            xw.WriteElementString("FpsPos", this.FpsPosition.ToString());
            xw.WriteWhitespace(CrLf + indent + Tab);
            xw.WriteElementString("TickleWidth1", this.TickleWidth.ToString());
            xw.WriteWhitespace(CrLf + indent + Tab);
            xw.WriteElementString("TickleWidth2", this.TickleWidth2.ToString());
            xw.WriteWhitespace(CrLf + indent + Tab);
            // Floats use usCulture so the decimal separator does not depend on the machine's
            // regional settings; ints and bools use plain ToString, which gives digits and True or
            // False.
            xw.WriteElementString("TickleFreq1", this.TickleFrequency.ToString(usCulture));
            xw.WriteWhitespace(CrLf + indent + Tab);
            xw.WriteElementString("TickleFreq2", this.TickleFrequency2.ToString(usCulture));
            xw.WriteWhitespace(CrLf + indent + Tab);
            xw.WriteElementString("ExtPwrCtrl", this.ExtPwrCtrl.ToString());
            xw.WriteWhitespace(CrLf + indent + Tab);
            xw.WriteElementString("UseExtPwrCtrl", this.UseExtPwrCtrl.ToString());
            xw.WriteWhitespace(CrLf + indent + Tab);
            xw.WriteElementString("VisPtr", this.VisiblePointer.ToString());
            xw.WriteWhitespace(CrLf + indent + Tab);
            xw.WriteElementString("LsrPwrDly", this.LaserPowerDelay.ToString());
            xw.WriteWhitespace(CrLf + indent + Tab);
            xw.WriteElementString("LsrModDly", this.LaserModDelay.ToString());
            xw.WriteWhitespace(CrLf + indent + Tab);
            xw.WriteElementString("LsrEnaDly", this.EnableDelay.ToString());
            xw.WriteWhitespace(CrLf + indent + Tab);
            xw.WriteElementString("LsrEnaTmo", this.EnableTimeout.ToString());
            xw.WriteWhitespace(CrLf + indent + Tab);
            xw.WriteElementString("LENAHigh", this.LaserEnableHigh.ToString());
            xw.WriteWhitespace(CrLf + indent + Tab);
            xw.WriteElementString("LONHigh", this.LaserOnHigh.ToString());
            xw.WriteWhitespace(CrLf + indent + Tab);
            xw.WriteElementString("LON2High", this.LaserOn2High.ToString());
            xw.WriteWhitespace(CrLf + indent + Tab);
            xw.WriteElementString("EightBitHigh", this.EightBitHigh.ToString());
            xw.WriteWhitespace(CrLf + indent + Tab);
            xw.WriteElementString("PowerLatchHigh", this.PowerLatchHigh.ToString());
            xw.WriteWhitespace(CrLf + indent + Tab);
            xw.WriteElementString("LFPKHigh", this.LaserFPKHigh.ToString());
            xw.WriteWhitespace(CrLf + indent + Tab);
            xw.WriteElementString("LMOD1High", this.LaserMOD1High.ToString());
            xw.WriteWhitespace(CrLf + indent + Tab);
            xw.WriteElementString("LMOD2High", this.LaserMOD2High.ToString());
            xw.WriteWhitespace(CrLf + indent + Tab);
            xw.WriteElementString("SyncPowerAndGate", this.SyncPowerAndGate.ToString());
            xw.WriteWhitespace(CrLf + indent + Tab);
            xw.WriteElementString("LON2Cfg", this.LaserOn2Cfg.ToString());
            #endregion General laser configuration information

            #region Raster mode Settings
            xw.WriteWhitespace(CrLf + indent + Tab);
            xw.WriteElementString("LaserOn1Raster", ((int)this.LaserOn1Raster).ToString());

            xw.WriteWhitespace(CrLf + indent + Tab);
            xw.WriteElementString("LaserMod1Raster", ((int)this.LaserMod1Raster).ToString());

            xw.WriteWhitespace(CrLf + indent + Tab);
            xw.WriteElementString("LaserMod2Raster", ((int)this.LaserMod2Raster).ToString());

            xw.WriteWhitespace(CrLf + indent + Tab);
            xw.WriteElementString("TOUT1Raster", ((int)this.TOUT1Raster).ToString());

            xw.WriteWhitespace(CrLf + indent + Tab);
            xw.WriteElementString("TOUT2Raster", ((int)this.TOUT2Raster).ToString());
            #endregion Raster mode Settings

            #region Power control settings
            xw.WriteWhitespace(CrLf + indent + Tab);
            // LaserPowerMode true is written as "7bit" and false as "8bit", matching the .ini key
            // laserpower7bits.
            if (this.LaserPowerMode == true)
               xw.WriteElementString("LsrPwrMode", "7bit");
            else
               xw.WriteElementString("LsrPwrMode", "8bit");

            #region Power ranges; 100%, %, Volts, Bits...this list must stay in sync with other LEC and UI code elements
            xw.WriteWhitespace(CrLf + indent + Tab);
            // Paired limits are written as min and max attributes on one empty element each rather
            // than as separate elements.
            xw.WriteStartElement("Watts");
            xw.WriteAttributeString("min", this.MinWatts.ToString(usCulture));
            xw.WriteAttributeString("max", this.MaxWatts.ToString(usCulture));
            xw.WriteEndElement();
      
            xw.WriteWhitespace(CrLf + indent + Tab);
            xw.WriteStartElement("Bits");
            xw.WriteAttributeString("min", this.MinBits.ToString());
            xw.WriteAttributeString("max", this.MaxBits.ToString());
            xw.WriteEndElement();

            xw.WriteWhitespace(CrLf + indent + Tab);
            xw.WriteElementString("InitBits", this.InitBits.ToString());

            xw.WriteWhitespace(CrLf + indent + Tab);
            xw.WriteStartElement("Volts");
            xw.WriteAttributeString("min", this.MinVolts.ToString(usCulture));
            xw.WriteAttributeString("max", this.MaxVolts.ToString(usCulture));
            xw.WriteEndElement();
            #endregion Power ranges; 100%, %, Volts, Bits...this list must stay in sync with other LEC and UI code elements
            #endregion Power control settings

            #region Frequency and pulse with control ranges
            xw.WriteWhitespace(CrLf + indent + Tab);
            xw.WriteStartElement("Freq");
            // Frequency and pulse-width limits are written through their properties, after
            // whatever clamping the setters already applied.
            xw.WriteAttributeString("min", MinFrequency.ToString(usCulture));
            xw.WriteAttributeString("max", MaxFrequency.ToString(usCulture));
            xw.WriteEndElement();

            xw.WriteWhitespace(CrLf + indent + Tab);
            xw.WriteStartElement("Pulse");
            xw.WriteAttributeString("min", MinPulseWidth.ToString(usCulture));
            xw.WriteAttributeString("max", MaxPulseWidth.ToString(usCulture));
            xw.WriteEndElement();

            xw.WriteWhitespace(CrLf + indent + Tab);
            xw.WriteStartElement("Duty");
            xw.WriteAttributeString("min", this.MinDutyCycle.ToString());
            xw.WriteAttributeString("max", this.MaxDutyCycle.ToString());
            xw.WriteEndElement();
            #endregion Frequency and pulse with control ranges

            #region UI display specifications
            xw.WriteWhitespace(CrLf + indent + Tab);
            xw.WriteElementString("FixedPower", FixedPower.ToString());
            xw.WriteWhitespace(CrLf + indent + Tab);
            xw.WriteElementString("FixedFreq", FixedFreq.ToString());
            xw.WriteWhitespace(CrLf + indent + Tab);
            xw.WriteElementString("FixedPW", FixedPW.ToString());
            xw.WriteWhitespace(CrLf + indent + Tab);
            xw.WriteElementString("FixedWatts", FixedWatts.ToString());
            xw.WriteWhitespace(CrLf + indent + Tab);
            xw.WriteElementString("WattsUnits", WattsFlag.ToString());

            /* v4.1.469 needed to persist eight bit names during U/I changes. */
            xw.WriteWhitespace(CrLf + indent + Tab);
            xw.WriteElementString("EightBitName", this.EightBitName);
            #endregion /UI display specifications

            xw.WriteWhitespace(CrLf + indent);
            xw.WriteEndElement();     // </Data>    

            // Closing the document closes the Data element; the writer and the underlying stream
            // are closed explicitly on success.
            xw.WriteEndDocument();
            xw.Close();
            sw.Close();
         } catch {
            if (xw != null)
               xw.Close();

            if (sw != null)
               sw.Close();

            // Any exception while writing closes both writers and turns into the not-found error
            // code, possibly leaving a partly written file.
            return (LECResponse) LECError.LEC_ERRNF;
         }
         // Zero signals success to the caller.
         return (LECResponse) 0;
      }

      /// <summary>Overridden: read a laser.ini file and populate a LaserConfig object from it.</summary>
      /// <param>string fileName: Path to the laser.ini file to read (may include directory location).</param>
      /// <returns>An integer indicating if the object set could be read from the file.</returns>
      public override LECResponse FromINIFile(string fileName) {
         // Buffer of 260 characters reused for every string read below; each read passes that same
         // capacity.
         StringBuilder retString = new StringBuilder(260);
         string serialNum = "";
         int length;

         // The LEC section's id key is read only so it can be removed from the end of the laser
         // name.
         if ((length = IniFile.GetPrivateProfileString("LEC", "id", "", retString, 260, fileName)) != 0)
            serialNum = retString.ToString();

         // The full path is stored, while the CurrentFilePath getter shows only the file name.
         this.CurrentFilePath = fileName;	// File path is NOT read from .ini file...it was provided by the caller to this method

         // Each read passes the current value as the default, so a key missing from the file
         // leaves that setting as it was.
         if ((length = IniFile.GetPrivateProfileString("LASER", "name", this.DisplayName, retString, 260, fileName)) != 0)
            this.DisplayName = retString.ToString();

         #region Remove region-1 serial number if it exists as last in name; DisplayName is identical at this point
         if (serialNum.Length > 0) {
            // When the serial number appears after the start of the name, the name is cut just
            // before the character preceding it and trimmed. For example, with serial 123, "Laser 123"
            // becomes "Laser".
            int i = this.DisplayName.IndexOf(serialNum);
            // Requires i greater than 0, so a serial number at the very start of the name is left
            // in place.
            if (i > 0)
               this.DisplayName = this.DisplayName.Substring(0, i-1).Trim();
         }
         #endregion
      
         #region .ini specified laser characteristics
         // Type, tick and power map go straight into their fields without the setters; reading the
         // tick this early means the frequency and width setters below clamp against the file's
         // tick range.
         this.laserType = IniFile.GetPrivateProfileInt("LASER", "type", this.laserType, fileName);
         this.InitType = IniFile.GetPrivateProfileInt("CONFIG", "inittype", this.InitType, fileName);
         // Bool keys are read as ints, defaulting to 1 or 0 from the current value; any nonzero
         // number gives true.
         this.InitLaser = (IniFile.GetPrivateProfileInt("CONFIG", "initlaser", this.InitLaser==true ? 1 : 0, fileName) == 0 ? false : true);
         this.laserTiming = IniFile.GetPrivateProfileInt("CONFIG", "timing", this.laserTiming, fileName);
         this.laserPowerMap = IniFile.GetPrivateProfileInt("CONFIG", "laserpowermap", this.laserPowerMap, fileName);
         this.Analog2 = IniFile.GetPrivateProfileInt("CONFIG", "analog2", this.Analog2, fileName);
         this.FpsWidth = IniFile.GetPrivateProfileInt("CONFIG", "fps", this.FpsWidth, fileName);
         this.FpsPosition = IniFile.GetPrivateProfileInt("CONFIG", "fpspos", this.FpsPosition, fileName);
         this.TickleWidth = IniFile.GetPrivateProfileInt("CONFIG", "ticklewidth", this.TickleWidth, fileName);
         this.TickleWidth2 = IniFile.GetPrivateProfileInt("CONFIG", "ticklewidth2", this.TickleWidth2, fileName);
         // Float keys are read as text and parsed with usCulture; text that is not a number makes
         // Convert.ToSingle throw, and the exception leaves this method.
         if ((length = IniFile.GetPrivateProfileString("CONFIG", "ticklefrequency", this.TickleFrequency.ToString(usCulture), retString, 260, fileName)) != 0)
            this.TickleFrequency = Convert.ToSingle(retString.ToString(), usCulture);
         if ((length = IniFile.GetPrivateProfileString("CONFIG", "ticklefrequency2", this.TickleFrequency2.ToString(usCulture), retString, 260, fileName)) != 0)
            this.TickleFrequency2 = Convert.ToSingle(retString.ToString(), usCulture);
         // ExtPwrCtrl comes from the knobpower key and UseExtPwrCtrl from the extpwrctrl key.
         this.ExtPwrCtrl = (IniFile.GetPrivateProfileInt("CONFIG", "knobpower", this.ExtPwrCtrl==true ? 1 : 0, fileName) == 0 ? false : true);
         this.UseExtPwrCtrl = (IniFile.GetPrivateProfileInt("CONFIG", "extpwrctrl", this.UseExtPwrCtrl==true ? 1 : 0, fileName) == 0 ? false : true);
         this.VisiblePointer = (IniFile.GetPrivateProfileInt("CONFIG", "visiblepointer", this.VisiblePointer ==true ? 1 : 0, fileName) == 0 ? false : true);
         // The string read with an empty default only tests whether the key has a value; when it
         // does, the int is read and multiplied by 1000 before LaserPowerDelay clamps it to 5000.
         if ((length = IniFile.GetPrivateProfileString("CONFIG", "laserdelay", "", retString, 260, fileName)) != 0)
            this.LaserPowerDelay = IniFile.GetPrivateProfileInt("CONFIG", "laserdelay", this.LaserPowerDelay, fileName)*1000;
         this.LaserModDelay = IniFile.GetPrivateProfileInt("CONFIG", "lasermoddelay", this.LaserModDelay, fileName);
         this.EnableDelay = IniFile.GetPrivateProfileInt("CONFIG", "enabledelay", this.EnableDelay, fileName);
         this.EnableTimeout = IniFile.GetPrivateProfileInt("CONFIG", "enabletimeout", this.EnableTimeout, fileName);
         this.LaserEnableHigh = (IniFile.GetPrivateProfileInt("CONFIG", "laserenableactivehigh", this.LaserEnableHigh==true ? 1 : 0, fileName) == 0 ? false : true);
         this.LaserOnHigh = (IniFile.GetPrivateProfileInt("CONFIG", "lasergateactivehigh", this.LaserOnHigh==true ? 1 : 0, fileName) == 0 ? false : true);
         this.LaserOn2High = (IniFile.GetPrivateProfileInt("CONFIG", "lasergate2activehigh", this.LaserOn2High==true ? 1 : 0, fileName) == 0 ? false : true);
         this.EightBitHigh = (IniFile.GetPrivateProfileInt("CONFIG", "eightbitactivehigh", this.EightBitHigh==true ? 1 : 0, fileName) == 0 ? false : true);
         this.PowerLatchHigh = (IniFile.GetPrivateProfileInt("CONFIG", "powerlatchactivehigh", this.PowerLatchHigh==true ? 1 : 0, fileName) == 0 ? false : true);
         this.LaserFPKHigh = (IniFile.GetPrivateProfileInt("CONFIG", "laserfpkactivehigh", this.LaserFPKHigh==true ? 1 : 0, fileName) == 0 ? false : true);
         this.LaserMOD1High = (IniFile.GetPrivateProfileInt("CONFIG", "lasermodactivehigh", this.LaserMOD1High==true ? 1 : 0, fileName) == 0 ? false : true);
         this.LaserMOD2High = (IniFile.GetPrivateProfileInt("CONFIG", "lasermod2activehigh", this.LaserMOD2High==true ? 1 : 0, fileName) == 0 ? false : true);
         this.SyncPowerAndGate = (IniFile.GetPrivateProfileInt("CONFIG", "syncpowerandgate", this.SyncPowerAndGate == true ? 1 : 0, fileName) == 0 ? false : true);
         // No key is read for the five raster settings or FixedWatts, so those keep whatever this
         // object held before the call.
         this.LaserOn2Cfg = IniFile.GetPrivateProfileInt("CONFIG", "lasergate2config", this.LaserOn2Cfg, fileName);
         this.LaserPowerMode = (IniFile.GetPrivateProfileInt("CONFIG", "laserpower7bits", this.LaserPowerMode==true ? 1 : 0, fileName) == 0 ? false : true);
         if ((length = IniFile.GetPrivateProfileString("CONFIG", "minwatts", this.MinWatts.ToString(usCulture), retString, 260, fileName)) != 0)
            this.MinWatts = Convert.ToSingle(retString.ToString(), usCulture);
         if ((length = IniFile.GetPrivateProfileString("CONFIG", "maxwatts", this.MaxWatts.ToString(usCulture), retString, 260, fileName)) != 0)
            this.MaxWatts = Convert.ToSingle(retString.ToString(), usCulture);
         // Bits are clamped by their setters to 0 to 255 each.
         this.MinBits = IniFile.GetPrivateProfileInt("CONFIG", "minbits", this.MinBits, fileName);
         this.MaxBits = IniFile.GetPrivateProfileInt("CONFIG", "maxbits", this.MaxBits, fileName);
         this.InitBits = IniFile.GetPrivateProfileInt("CONFIG", "initbits", this.InitBits, fileName);
         if ((length = IniFile.GetPrivateProfileString("CONFIG", "minvolts", this.MinVolts.ToString(usCulture), retString, 260, fileName)) != 0)
            this.MinVolts = Convert.ToSingle(retString.ToString(), usCulture);
         if ((length = IniFile.GetPrivateProfileString("CONFIG", "maxvolts", this.MaxVolts.ToString(usCulture), retString, 260, fileName)) != 0)
            this.MaxVolts = Convert.ToSingle(retString.ToString(), usCulture);
         // Min is read before max; MinFrequency is held at or below the max already present, so
         // it is read again once MaxFrequency is set.
         if ((length = IniFile.GetPrivateProfileString("CONFIG", "minfrequency", this.MinFrequency.ToString(usCulture), retString, 260, fileName)) != 0)
            this.MinFrequency = Convert.ToSingle(retString.ToString(), usCulture);
         if ((length = IniFile.GetPrivateProfileString("CONFIG", "maxfrequency", this.MaxFrequency.ToString(usCulture), retString, 260, fileName)) != 0)
            this.MaxFrequency = Convert.ToSingle(retString.ToString(), usCulture);
         if ((length = IniFile.GetPrivateProfileString("CONFIG", "minfrequency", this.MinFrequency.ToString(usCulture), retString, 260, fileName)) != 0)
            this.MinFrequency = Convert.ToSingle(retString.ToString(), usCulture);
         if ((length = IniFile.GetPrivateProfileString("CONFIG", "minpulsewidth", this.MinPulseWidth.ToString(usCulture), retString, 260, fileName)) != 0)
            this.MinPulseWidth = Convert.ToSingle(retString.ToString(), usCulture);
         if ((length = IniFile.GetPrivateProfileString("CONFIG", "maxpulsewidth", this.MaxPulseWidth.ToString(usCulture), retString, 260, fileName)) != 0)
            this.MaxPulseWidth = Convert.ToSingle(retString.ToString(), usCulture);
         // Minimum is set before maximum, so a file minimum above the current maximum is dropped
         // by the MinDutyCycle setter.
         this.MinDutyCycle = IniFile.GetPrivateProfileInt("CONFIG", "mindutycycle", this.MinDutyCycle, fileName);
         this.MaxDutyCycle = IniFile.GetPrivateProfileInt("CONFIG", "maxdutycycle", this.MaxDutyCycle, fileName);
         #endregion /.ini specified laser characteristics
         
         #region UI display characteristics stored in laser file
         // The display flags are stored inverted: a showpower value of zero sets FixedPower true
         // and any nonzero value sets it false; the two lines after it follow the same rule.
         this.FixedPower = IniFile.GetPrivateProfileInt("DISPLAY", "showpower", this.FixedPower==true ? 1 : 0, fileName) == 0 ? true : false;
         this.FixedFreq = IniFile.GetPrivateProfileInt("DISPLAY", "showfrequency", this.FixedFreq==true ? 1 : 0, fileName) == 0 ? true : false;
         this.FixedPW = IniFile.GetPrivateProfileInt("DISPLAY", "showpulsewidth", this.FixedPW==true ? 1 : 0, fileName) == 0 ? true : false;
         
         //WattsFlag = true and string unused for watts (can only be %)
         length = IniFile.GetPrivateProfileString("DISPLAY", "laserpowerunits", this.WattsFlag ? "" : "%", retString, 260, fileName);
         // Exactly "%" gives false; any other text, including an empty value, gives true. The
         // default passed above reproduces the current setting when the key is missing.
         this.WattsFlag = (retString.ToString().CompareTo("%")==0 ? false : true);

         if ((length = IniFile.GetPrivateProfileString("DISPLAY", "eightbitname", this.EightBitName, retString, 260, fileName)) != 0)
            this.EightBitName = retString.ToString();
         #endregion 

         // No-error is returned whenever the method completes; absent keys are not reported.
         return (LECResponse) LECError.LEC_NOERR;
      }

      #endregion File Saving / Loading Methods

      #region Copy methods and class cloning operations
      /// <summary>Copy a LaserConfig object to this one.</summary>
      /// <param>object obj (input): An object to copy to this one.</param>
      public override void Copy(BaseConfiguration obj) {
         // A null argument or one of another configuration type is ignored without any error.
         if (obj == null)
            return;

         if (!(obj is LaserConfig))
            return;

         LaserConfig inObj = obj as LaserConfig;

         // Type, tick and map are copied into raw fields first so the setters that follow clamp
         // against the source's tick range.
         this.laserType = inObj.laserType;
         this.InitType = inObj.InitType;
         this.InitLaser = inObj.InitLaser;
         this.laserTiming = inObj.laserTiming;
         this.laserPowerMap = inObj.laserPowerMap;
         this.Analog2 = inObj.Analog2;
         this.FpsWidth = inObj.FpsWidth;
         this.FpsPosition = inObj.FpsPosition;
         // Tickle widths are copied before the tickle frequencies and the pulse-width limits, so
         // each setter checks against this object's bounds at that moment; they are copied once
         // more after the pulse widths.
         this.TickleWidth = inObj.TickleWidth;
         this.TickleWidth2 = inObj.TickleWidth2;
         this.TickleFrequency = inObj.TickleFrequency;
         this.TickleFrequency2 = inObj.TickleFrequency2;
         this.ExtPwrCtrl = inObj.ExtPwrCtrl;
         this.UseExtPwrCtrl = inObj.UseExtPwrCtrl;
         this.VisiblePointer = inObj.VisiblePointer;
         this.LaserPowerDelay = inObj.LaserPowerDelay;
         this.LaserModDelay = inObj.LaserModDelay;
         this.EnableDelay = inObj.EnableDelay;
         this.EnableTimeout = inObj.EnableTimeout;
         this.LaserEnableHigh = inObj.LaserEnableHigh;
         this.LaserOnHigh = inObj.LaserOnHigh;
         this.LaserOn2High = inObj.LaserOn2High;
         this.EightBitHigh = inObj.EightBitHigh;
         this.PowerLatchHigh = inObj.PowerLatchHigh;
         this.LaserFPKHigh = inObj.LaserFPKHigh;
         this.LaserMOD1High = inObj.LaserMOD1High;
         this.LaserMOD2High = inObj.LaserMOD2High;
         this.SyncPowerAndGate = inObj.SyncPowerAndGate;
         this.LaserOn2Cfg = inObj.LaserOn2Cfg;
         this.LaserOn1Raster = inObj.LaserOn1Raster;
         this.LaserMod1Raster = inObj.LaserMod1Raster;
         this.LaserMod2Raster = inObj.LaserMod2Raster;
         // Copied through the hidden property so laserPowerMap, already copied, is not rewritten
         // by Analog1Assignment.
         this.TOUT1Raster = inObj.TOUT1Raster;
         this.TOUT2Raster = inObj.TOUT2Raster;
         this.LaserPowerMode = inObj.LaserPowerMode;
         this.MinWatts = inObj.MinWatts;
         this.MaxWatts = inObj.MaxWatts;
         this.MinBits = inObj.MinBits;
         this.MaxBits = inObj.MaxBits;
         this.InitBits = inObj.InitBits;
         this.MinVolts = inObj.MinVolts;
         this.MaxVolts = inObj.MaxVolts;
         // Min is copied before max for frequency, pulse width and duty cycle. Each min setter
         // compares against this object's current max; MinFrequency is copied again once
         // MaxFrequency is in place.
         this.MinFrequency = inObj.MinFrequency;
         this.MaxFrequency = inObj.MaxFrequency;
         this.MinFrequency = inObj.MinFrequency;
         this.MinPulseWidth = inObj.MinPulseWidth;
         this.MaxPulseWidth = inObj.MaxPulseWidth;
         this.TickleWidth = inObj.TickleWidth;
         this.TickleWidth2 = inObj.TickleWidth2;
         this.MinDutyCycle = inObj.MinDutyCycle;
         this.MaxDutyCycle = inObj.MaxDutyCycle;
         this.FixedPower = inObj.FixedPower;
         this.FixedFreq = inObj.FixedFreq;
         this.FixedPW = inObj.FixedPW;
         this.FixedWatts = inObj.FixedWatts;
         this.WattsFlag = inObj.WattsFlag;
         // string.Copy gives this object its own string instance for the name.
         this.EightBitName = string.Copy(inObj.EightBitName);

         // The base class copies its own settings last.
         base.Copy(obj);
      }

      /// <summary>Clone a BaseConfiguration object/// </summary>
      /// <returns> A new BaseConfiguration object that the caller is responsible for disposing.</returns>
      public override BaseConfiguration Clone() {
         // A new default object is filled through Copy, so the clone's values pass through the
         // same setters and clamps.
         BaseConfiguration retObj = new LaserConfig();
         
         retObj.Copy(this);

         // RecordRef is assigned explicitly after Copy.
         retObj.RecordRef= this.RecordRef;

         return(retObj);
      }

      /// <summary>
      /// Clone a BaseConfiguration object returning it as a LaserConfig rather than a BaseConfiguration.
      /// This avoids the caller having to cast the result from the cast provided by Clone
      /// </summary>
      /// <returns> A new LaserConfig object that the caller is responsible for disposing.</returns>
      public LaserConfig LaserClone() {
         // Same steps as Clone, typed as LaserConfig so callers need no cast.
         LaserConfig retObj = new LaserConfig();
         retObj.Copy(this);
         retObj.RecordRef= this.RecordRef;

         return(retObj);
      }

      /// <summary>This private method allows Equals() method to compare itself to a known object but does minimal comparisons.</summary>
      /// <param>object obj (input): An object to compare to this one.</param>
      /// <returns>True, if objects are found to be equal.  False, otherwise.</returns>
      private bool IsEqual(object obj) {
         // Null or an object of another type compares unequal.
         if( (obj == null) || !(obj is LaserConfig) )
            return false;

         LaserConfig inObj = obj as LaserConfig;

         if (this.laserType != inObj.laserType)
            return(false);
         if (this.InitType != inObj.InitType)
            return(false);
         if (this.InitLaser != inObj.InitLaser)
            return(false);
         if (this.laserTiming != inObj.laserTiming)
            return(false);
         if (this.laserPowerMap != inObj.laserPowerMap)
            return(false);
         if (this.Analog2 != inObj.Analog2)
            return(false);
         if (this.FpsWidth != inObj.FpsWidth)
            return(false);
         if (this.FpsPosition != inObj.FpsPosition)
            return(false);
         if (this.TickleWidth != inObj.TickleWidth)
            return(false);
         if (this.TickleWidth2 != inObj.TickleWidth2)
            return(false);
         // Floats are compared exactly, so values that differ only by rounding count as different.
         if (this.TickleFrequency != inObj.TickleFrequency)
            return(false);
         if (this.TickleFrequency2 != inObj.TickleFrequency2)
            return(false);
         if (this.ExtPwrCtrl != inObj.ExtPwrCtrl)
            return(false);
         if (this.UseExtPwrCtrl != inObj.UseExtPwrCtrl)
            return(false);
         if (this.VisiblePointer != inObj.VisiblePointer)
            return(false);
         if (this.LaserPowerDelay != inObj.LaserPowerDelay)
            return(false);
         if (this.LaserModDelay != inObj.LaserModDelay)
            return(false);
         if (this.EnableDelay != inObj.EnableDelay)
            return(false);
         if (this.EnableTimeout != inObj.EnableTimeout)
            return(false);
         if (this.LaserEnableHigh != inObj.LaserEnableHigh)
            return(false);
         if (this.LaserOnHigh != inObj.LaserOnHigh)
            return(false);
         if (this.LaserOn2High != inObj.LaserOn2High)
            return(false);
         if (this.EightBitHigh != inObj.EightBitHigh)
            return(false);
         if (this.PowerLatchHigh != inObj.PowerLatchHigh)
            return(false);
         if (this.LaserFPKHigh != inObj.LaserFPKHigh)
            return(false);
         if (this.LaserMOD1High != inObj.LaserMOD1High)
            return(false);
         if (this.LaserMOD2High != inObj.LaserMOD2High)
            return(false);
         if (this.SyncPowerAndGate != inObj.SyncPowerAndGate)
            return(false);
         if (this.LaserOn2Cfg != inObj.LaserOn2Cfg)
            return(false);
         if (this.LaserOn1Raster != inObj.LaserOn1Raster)
            return(false);
         if (this.LaserMod1Raster != inObj.LaserMod1Raster)
            return(false);
         if (this.LaserMod2Raster != inObj.LaserMod2Raster)
            return(false);
         if (this.TOUT1Raster != inObj.TOUT1Raster)
            return(false);
         if (this.TOUT2Raster != inObj.TOUT2Raster)
            return(false);
         if (this.LaserPowerMode != inObj.LaserPowerMode)
            return(false);
         if (this.MinWatts != inObj.MinWatts)
            return(false);
         if (this.MaxWatts != inObj.MaxWatts)
            return(false);
         if (this.MinBits != inObj.MinBits)
            return(false);
         if (this.MaxBits != inObj.MaxBits)
            return(false);
         if (this.InitBits != inObj.InitBits)
            return(false);
         if (this.MinVolts != inObj.MinVolts)
            return(false);
         if (this.MaxVolts != inObj.MaxVolts)
            return(false);
         if (this.MinFrequency != inObj.MinFrequency)
            return(false);
         if (this.MaxFrequency != inObj.MaxFrequency)
            return(false);
         if (this.MinPulseWidth != inObj.MinPulseWidth)
            return(false);
         if (this.MaxPulseWidth != inObj.MaxPulseWidth)
            return(false);
         if (this.MinDutyCycle != inObj.MinDutyCycle)
            return(false);
         if (this.MaxDutyCycle != inObj.MaxDutyCycle)
            return(false);
         if (this.FixedPower != inObj.FixedPower)
            return(false);
         if (this.FixedFreq != inObj.FixedFreq)
            return(false);
         if (this.FixedPW != inObj.FixedPW)
            return(false);
         if (this.FixedWatts != inObj.FixedWatts)
            return(false);
         if (this.WattsFlag != inObj.WattsFlag)
            return(false);
         // string.Equals here is ordinal and case-sensitive.
         if (!this.EightBitName.Equals(inObj.EightBitName))
            return(false);
         // All 54 settings matched; Equals then asks the base class.
         return(true);
      }
      #endregion Copy methods and class cloning operations
   }
}
