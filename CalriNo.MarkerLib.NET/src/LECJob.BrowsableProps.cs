/*
 * Decides which properties of a job appear in a property grid, and what labels they carry. It
 * draws on library-wide visibility flags, the product code, the configuration mode, the license
 * mask and the job's own lens, laser, motion, projection and MOTF settings. The single method runs
 * in fixed stages: unit-bearing display names first, then lens and model projection visibility,
 * then laser, motion, layer and MOTF visibility, then a product-specific batch, and last a set of
 * entries hidden for a default job. Later stages overwrite earlier ones for the same descriptor,
 * so their order decides the final result. It then passes the call on to layers, the model
 * projection and, when flagged, every mark, and ends by refreshing the type descriptor.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using MarkLib;
using CalriNo.LocalizedStrings; 
using CalriNo.MarkerLib.NET;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// LECJob defines all of the attributes for describing a particular WinLase job.  It contains
    /// LaserConfig, Motion and Lens configurations, a set of LECMarks for drawing, as well as attributes
    /// for downloading the job to the WinLase subsystem and executing it.
    /// </summary>
    public sealed partial class LECJob : GlobalizedObject, IDisposable
    {
        /// <summary>
        /// Sets display names and IsBrowsable flags on the per-instance descriptors that
        /// GetInstanceProperty returns, so two jobs can show different property sets at the same
        /// time. The argument is read only for containedProperty, which picks the child objects to
        /// refresh, and is otherwise handed on unchanged to layers and marks. Each lookup is cast
        /// with as and used at once, so every property name string here must name a property the
        /// descriptor machinery exposes for this instance. Nothing is cached between calls, so
        /// calling again after a setting changes recomputes every flag from the current state.
        /// </summary>
        internal void ManageBrowsableProps(LECPropertyEventArgs e)
        {
            // Modify units labels 
            (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "MaxFieldSize") as GlobalizedPropertyDescriptor).DisplayName = 
                LocStr.GetLocStr(485) + LECLibrary.DisplayUnitsString;
            (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "PolygonFieldSize") as GlobalizedPropertyDescriptor).DisplayName =
                LocStr.GetLocStr(485) + LECLibrary.DisplayUnitsString;
            (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "PolygonOutputSize") as GlobalizedPropertyDescriptor).DisplayName =
                LocStr.GetLocStr(3861) + " ( " + LocStr.GetLocStr(2595) + " )";
            (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "OutputDpi") as GlobalizedPropertyDescriptor).DisplayName =
                LocStr.GetLocStr(3872) + LECLibrary.DisplayDPIString;
            (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "WaitTimeout") as GlobalizedPropertyDescriptor).DisplayName =
                LocStr.GetLocStr(1096) + LECLibrary.DisplayMillisecondsString;
            (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "TopMargin") as GlobalizedPropertyDescriptor).DisplayName = LocStr.GetLocStr(3991) + LECLibrary.DisplayUnitsString;
            (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "BottomMargin") as GlobalizedPropertyDescriptor).DisplayName = LocStr.GetLocStr(3993) + LECLibrary.DisplayUnitsString;
            (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "ScanRate") as GlobalizedPropertyDescriptor).DisplayName =
                LocStr.GetLocStr(3913) + " ( " + LocStr.GetLocStr(4015) + " )";
            (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "PixelRate") as GlobalizedPropertyDescriptor).DisplayName = LocStr.GetLocStr(4016) + LECLibrary.DisplayFrequencyString;
            (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "PixelPitch") as GlobalizedPropertyDescriptor).DisplayName = LocStr.GetLocStr(3915) + LECLibrary.DisplayUnitsString;
            (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "LineDelayDistance") as GlobalizedPropertyDescriptor).DisplayName = LocStr.GetLocStr(4495) + LECLibrary.DisplayUnitsString;
            (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "LaserPower") as GlobalizedPropertyDescriptor).DisplayName = LocStr.GetLocStr(356) + LECLibrary.DisplayPercentString;
            (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "DataDelay") as GlobalizedPropertyDescriptor).DisplayName = LocStr.GetLocStr(3918) + LECLibrary.DisplayMicrosecondsString;
            (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "LineDelayTime") as GlobalizedPropertyDescriptor).DisplayName = LocStr.GetLocStr(4495) + LECLibrary.DisplayTenNanosecondsString;
            (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "MOTFJobSpacing") as GlobalizedPropertyDescriptor).DisplayName = LocStr.GetLocStr(2956) + LECLibrary.DisplayUnitsString;

			// The labels above join a localized prefix with a unit suffix from the library, so
			// they follow the current display units. MaxFieldSize and PolygonFieldSize get the
			// same text, and LineDelayDistance and LineDelayTime share a prefix but differ in
			// suffix. PolygonOutputSize and ScanRate take a second localized string in parentheses
			// instead of a library suffix. The product code is read once into a local and drives
			// both switch statements below: the first only when the lens configuration is hidden,
			// the second always.
			LECCommonLib.WinLaseProductCode product = LECLibrary.ProductCode;

            // ModelProjection
			bool supportedByHardware;
            // When the library exposes the lens configuration, ConfigMode drives the lens and
            // model projection entries; otherwise the product switch in the else branch decides.
            // On this path MaxFieldSize is hidden only when the current motion system type is
            // X4_SYSTEM, and PolygonFieldSize is always hidden here. The second product switch
            // further down can still overwrite both of these.
            if (LECLibrary.Instance.CurrentLensConfigVisible)
            {
                // Contour capability gates only the ModelProjection entry itself. The name entry
                // and the three color entries depend instead on whether the projection has an STL
                // source other than STL_NONE. So with a source set but no contour capability,
                // those four stay visible while ModelProjection is hidden.
                supportedByHardware = ContourCapable;

                (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "MaxFieldSize") as GlobalizedPropertyDescriptor).IsBrowsable = (currentMotion.SystemType != LECDefinitions.MotionSystemType.X4_SYSTEM);
                (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "PolygonFieldSize") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                // Hardware mode shows CurrentLens and applies the projection rules. Software mode
                // applies the same projection rules but hides CurrentLens. NO_CONFIGURATION hides
                // all six entries. A ConfigMode value outside these three matches no branch, so
                // those six descriptors keep whatever IsBrowsable value they already held from an
                // earlier call or from their initial state.
                if (ConfigMode == LECDefinitions.DeviceConfigurationMode.HARDWARE_CONFIGURATION)
                {
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "CurrentLens") as GlobalizedPropertyDescriptor).IsBrowsable = true;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "ModelProjection") as GlobalizedPropertyDescriptor).IsBrowsable =
                    	supportedByHardware;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "ModelProjectionName") as GlobalizedPropertyDescriptor).IsBrowsable =
                        (modelProjection.STLSource != LECDefinitions.STLType.STL_NONE);
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "SurfaceContourColor") as GlobalizedPropertyDescriptor).IsBrowsable =
                        (modelProjection.STLSource != LECDefinitions.STLType.STL_NONE);
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "ProjectedLineToColor") as GlobalizedPropertyDescriptor).IsBrowsable =
                        (modelProjection.STLSource != LECDefinitions.STLType.STL_NONE);
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "WorkingVolumeColor") as GlobalizedPropertyDescriptor).IsBrowsable =
                        (modelProjection.STLSource != LECDefinitions.STLType.STL_NONE);
                }
                else if (ConfigMode == LECDefinitions.DeviceConfigurationMode.NO_CONFIGURATION)
                {
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "CurrentLens") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "ModelProjection") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "ModelProjectionName") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "SurfaceContourColor") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "ProjectedLineToColor") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "WorkingVolumeColor") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                }
                else if (ConfigMode == LECDefinitions.DeviceConfigurationMode.SOFTWARE_CONFIGURATION)
                {
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "CurrentLens") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "ModelProjection") as GlobalizedPropertyDescriptor).IsBrowsable =
                    	supportedByHardware;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "ModelProjectionName") as GlobalizedPropertyDescriptor).IsBrowsable =
                        (modelProjection.STLSource != LECDefinitions.STLType.STL_NONE);
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "SurfaceContourColor") as GlobalizedPropertyDescriptor).IsBrowsable =
                        (modelProjection.STLSource != LECDefinitions.STLType.STL_NONE);
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "ProjectedLineToColor") as GlobalizedPropertyDescriptor).IsBrowsable =
                        (modelProjection.STLSource != LECDefinitions.STLType.STL_NONE);
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "WorkingVolumeColor") as GlobalizedPropertyDescriptor).IsBrowsable =
                        (modelProjection.STLSource != LECDefinitions.STLType.STL_NONE);
                }
            }
            else
            {            
                // Without a visible lens configuration the product code decides. The two named
                // groups both show CurrentLens, hide the five model projection entries and hide
                // MaxFieldSize only for an X4_SYSTEM motion system. Any other product hides all
                // seven, MaxFieldSize included. PolygonFieldSize is not assigned anywhere in this
                // switch, so on this path it keeps its earlier value unless the second switch sets
                // it.
                switch (product)
                {
                    // First group of products sharing one pattern. The currentMotion system type,
                    // not the product code, decides MaxFieldSize, so an X4 product with a non-X4
                    // motion system still shows it.
                    case LECCommonLib.WinLaseProductCode.WINLASE_AXIAL:
                    case LECCommonLib.WinLaseProductCode.WINLASE_GALVO:
                    case LECCommonLib.WinLaseProductCode.WINLASE_X4:
                        (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "CurrentLens") as GlobalizedPropertyDescriptor).IsBrowsable = true;
                        (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "ModelProjection") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                        (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "ModelProjectionName") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                        (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "SurfaceContourColor") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                        (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "ProjectedLineToColor") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                        (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "WorkingVolumeColor") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                        (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "MaxFieldSize") as GlobalizedPropertyDescriptor).IsBrowsable =
                            (currentMotion.SystemType != LECDefinitions.MotionSystemType.X4_SYSTEM);
                        break;
                    // This group is a separate case label but assigns exactly the same values as
                    // the group above; changing one pattern without the other would make these
                    // products behave differently.
                    case LECCommonLib.WinLaseProductCode.WINLASE_FTHETA:
                    case LECCommonLib.WinLaseProductCode.WINLASE_FTHETA_LITE:
                    case LECCommonLib.WinLaseProductCode.WINLASE_FTHETA_LITE95:
                        (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "CurrentLens") as GlobalizedPropertyDescriptor).IsBrowsable = true;
                        (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "ModelProjection") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                        (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "ModelProjectionName") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                        (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "SurfaceContourColor") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                        (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "ProjectedLineToColor") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                        (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "WorkingVolumeColor") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                        (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "MaxFieldSize") as GlobalizedPropertyDescriptor).IsBrowsable =
                            (currentMotion.SystemType != LECDefinitions.MotionSystemType.X4_SYSTEM);
                        break;
                    // Every product not named above lands here, including the one that the second
                    // switch handles with lens-dependent rules. That product therefore starts with
                    // the lens entry and MaxFieldSize hidden, and the second switch then sets
                    // MaxFieldSize to false again and decides PolygonFieldSize.
                    default:
                        (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "CurrentLens") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                        (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "ModelProjection") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                        (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "ModelProjectionName") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                        (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "SurfaceContourColor") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                        (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "ProjectedLineToColor") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                        (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "WorkingVolumeColor") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                        (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "MaxFieldSize") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                        break;
                }
            }
 
            // Laser configuration is offered only when the library makes it visible and the job is
            // in hardware configuration mode; software mode or no configuration hides it. The
            // default-job block further down hides CurrentLaser again whatever this evaluates to.
            bool laserConfigBrowsable = LECLibrary.Instance.CurrentLaserConfigVisible &&
                        ConfigMode == LECDefinitions.DeviceConfigurationMode.HARDWARE_CONFIGURATION;
            (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "CurrentLaser") as GlobalizedPropertyDescriptor).IsBrowsable = laserConfigBrowsable;
            
            // Motion follows the same two-condition rule as laser. Unlike CurrentLaser, it is not
            // hidden again for a default job, so a default job can still show CurrentMotion.
            bool motionConfigBrowsable = LECLibrary.Instance.CurrentMotionConfigVisible && ConfigMode == LECDefinitions.DeviceConfigurationMode.HARDWARE_CONFIGURATION;
            (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "CurrentMotion") as GlobalizedPropertyDescriptor).IsBrowsable = motionConfigBrowsable;
            
            // Layer collection visibility tests a single bit of the license mask with a bitwise
            // AND, so other bits have no effect on it. Its DisplayName is rewritten below with the
            // layer count whether or not it is browsable. The three MOTF entries that follow form
            // a chain, each needing the conditions of the one before. With factory automation on,
            // MOTFEnabled true and spacing mode JobSpaceDisabled, MOTFEnabled and MOTFSpacingMode
            // show but MOTFJobSpacing stays hidden. With MOTFEnabled false, only MOTFEnabled
            // itself shows.
            bool layerBrowsable = (LECLibrary.License & 0x200000UL) != 0;
            (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "LayerColl") as GlobalizedPropertyDescriptor).IsBrowsable = layerBrowsable;

            (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "MOTFEnabled") as GlobalizedPropertyDescriptor).IsBrowsable = LECLibrary.Instance.FactoryAutomationEnabled;
            (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "MOTFSpacingMode") as GlobalizedPropertyDescriptor).IsBrowsable = LECLibrary.Instance.FactoryAutomationEnabled && MOTFEnabled;
            (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "MOTFJobSpacing") as GlobalizedPropertyDescriptor).IsBrowsable = LECLibrary.Instance.FactoryAutomationEnabled && MOTFEnabled && MOTFSpacingMode != LECDefinitions.MOTFJobSpacingMode.JobSpaceDisabled;

            // Second product switch sets the canvas, polygon, timing, laser power, trigger, port
            // and execution entries. It runs after the lens block, so where it assigns the same
            // descriptor (MaxFieldSize, PolygonFieldSize) its value wins. Only one case reads the
            // job's lens, laser and delay settings. The three case groups before that case share
            // one fixed pattern, and the default case uses another.
            switch (product)
            {
                // These products show CanvasColor, SC1StartTriggerMode and GUIMessage and hide
                // every other entry in the batch. ConfigMode is among the hidden entries, so the
                // mode that the lens, laser and motion rules read cannot be edited in the grid for
                // these products.
                case LECCommonLib.WinLaseProductCode.WINLASE_AXIAL:
                case LECCommonLib.WinLaseProductCode.WINLASE_FTHETA:
                case LECCommonLib.WinLaseProductCode.WINLASE_FTHETA_LITE95:
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "CanvasColor") as GlobalizedPropertyDescriptor).IsBrowsable = true;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "PolygonCanvasColor") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "PolygonRepeatMode") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "PolygonRepetitions") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "TopMargin") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "BottomMargin") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "PixelPitch") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "AlternatingLineDelayMode") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "LineDelayTime") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "OutputDpi") as GlobalizedPropertyDescriptor).IsBrowsable = false;    
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "PolygonOutputSize") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "LaserPower") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "EightBitWord") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "DataDelay") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "ScanRate") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "PixelRate") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "PolygonRPM") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "ConfigMode") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "StartTriggerMode") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "SC1StartTriggerMode") as GlobalizedPropertyDescriptor).IsBrowsable = true;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "PortNum") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "WaitTimeout") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "GUIMessage") as GlobalizedPropertyDescriptor).IsBrowsable = true;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "SaveJobEveryCycle") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "JobExecuteTime") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "PolygonPageScanTime") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    break;
                // Assigns exactly the same values as the group above even though it is a separate
                // case. A change to one of these fixed patterns has to be repeated in each copy to
                // keep the products matching.
                case LECCommonLib.WinLaseProductCode.WINLASE_FTHETA_LITE:
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "CanvasColor") as GlobalizedPropertyDescriptor).IsBrowsable = true;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "PolygonCanvasColor") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "PolygonRepeatMode") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "PolygonRepetitions") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "TopMargin") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "BottomMargin") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "PixelPitch") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "AlternatingLineDelayMode") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "LineDelayTime") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "OutputDpi") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "PolygonOutputSize") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "LaserPower") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "EightBitWord") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "DataDelay") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "ScanRate") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "PixelRate") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "PolygonRPM") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "ConfigMode") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "StartTriggerMode") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "SC1StartTriggerMode") as GlobalizedPropertyDescriptor).IsBrowsable = true;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "PortNum") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "WaitTimeout") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "GUIMessage") as GlobalizedPropertyDescriptor).IsBrowsable = true;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "SaveJobEveryCycle") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "JobExecuteTime") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "PolygonPageScanTime") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    break;
                // Same fixed pattern again. LaserPower, EightBitWord and the polygon timing
                // entries stay hidden, and StartTriggerMode gives way to SC1StartTriggerMode.
                case LECCommonLib.WinLaseProductCode.WINLASE_GALVO:
                case LECCommonLib.WinLaseProductCode.WINLASE_X4:
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "CanvasColor") as GlobalizedPropertyDescriptor).IsBrowsable = true;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "PolygonCanvasColor") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "PolygonRepeatMode") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "PolygonRepetitions") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "TopMargin") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "BottomMargin") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "PixelPitch") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "AlternatingLineDelayMode") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "LineDelayTime") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "OutputDpi") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "PolygonOutputSize") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "LaserPower") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "EightBitWord") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "DataDelay") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "ScanRate") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "PixelRate") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "PolygonRPM") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "ConfigMode") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "StartTriggerMode") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "SC1StartTriggerMode") as GlobalizedPropertyDescriptor).IsBrowsable = true;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "PortNum") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "WaitTimeout") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "GUIMessage") as GlobalizedPropertyDescriptor).IsBrowsable = true;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "SaveJobEveryCycle") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "JobExecuteTime") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "PolygonPageScanTime") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    break;
                // The only case that reads lens deflection type, repetition count, alternating
                // line delay mode and laser settings. Most polygon geometry entries show for
                // GALVO_SYSTEM or POLYGON_SYSTEM deflection. PolygonRepetitions needs
                // POLYGON_SYSTEM, and PolygonRepeatMode also needs more than one repetition: with
                // polygon deflection, 1 repetition hides the mode and 2 shows it. MaxFieldSize is
                // forced hidden, overriding the lens block, and PolygonCanvasColor replaces
                // CanvasColor. CurrentLens and CurrentLaser are dereferenced directly, so both
                // must be set while this product is active.
                case LECCommonLib.WinLaseProductCode.WINLASE_GALVO_POORE:
					(GlobalizedPropertyDescriptor.GetInstanceProperty(this, "MaxFieldSize") as GlobalizedPropertyDescriptor).IsBrowsable = false;
					(GlobalizedPropertyDescriptor.GetInstanceProperty(this, "PolygonFieldSize") as GlobalizedPropertyDescriptor).IsBrowsable = 
						(CurrentLens.DeflectionType == LECDefinitions.DeflectionSystemType.GALVO_SYSTEM ||
						 CurrentLens.DeflectionType == LECDefinitions.DeflectionSystemType.POLYGON_SYSTEM);
					(GlobalizedPropertyDescriptor.GetInstanceProperty(this, "CanvasColor") as GlobalizedPropertyDescriptor).IsBrowsable = false;
					(GlobalizedPropertyDescriptor.GetInstanceProperty(this, "PolygonCanvasColor") as GlobalizedPropertyDescriptor).IsBrowsable = true;
					(GlobalizedPropertyDescriptor.GetInstanceProperty(this, "PolygonRepeatMode") as GlobalizedPropertyDescriptor).IsBrowsable = 
						(CurrentLens.DeflectionType == LECDefinitions.DeflectionSystemType.POLYGON_SYSTEM && PolygonRepetitions > 1);
					(GlobalizedPropertyDescriptor.GetInstanceProperty(this, "PolygonRepetitions") as GlobalizedPropertyDescriptor).IsBrowsable = 
						(CurrentLens.DeflectionType == LECDefinitions.DeflectionSystemType.POLYGON_SYSTEM);
					(GlobalizedPropertyDescriptor.GetInstanceProperty(this, "TopMargin") as GlobalizedPropertyDescriptor).IsBrowsable = 
						(CurrentLens.DeflectionType == LECDefinitions.DeflectionSystemType.GALVO_SYSTEM ||
						 CurrentLens.DeflectionType == LECDefinitions.DeflectionSystemType.POLYGON_SYSTEM);
					(GlobalizedPropertyDescriptor.GetInstanceProperty(this, "BottomMargin") as GlobalizedPropertyDescriptor).IsBrowsable = 
						(CurrentLens.DeflectionType == LECDefinitions.DeflectionSystemType.GALVO_SYSTEM ||
						 CurrentLens.DeflectionType == LECDefinitions.DeflectionSystemType.POLYGON_SYSTEM);
					(GlobalizedPropertyDescriptor.GetInstanceProperty(this, "PixelPitch") as GlobalizedPropertyDescriptor).IsBrowsable = true;
					(GlobalizedPropertyDescriptor.GetInstanceProperty(this, "AlternatingLineDelayMode") as GlobalizedPropertyDescriptor).IsBrowsable = true;
					(GlobalizedPropertyDescriptor.GetInstanceProperty(this, "LineDelayTime") as GlobalizedPropertyDescriptor).IsBrowsable = 
						(AlternatingLineDelayMode != LECDefinitions.AlternatingMode.NO_OFFSET);
					(GlobalizedPropertyDescriptor.GetInstanceProperty(this, "OutputDpi") as GlobalizedPropertyDescriptor).IsBrowsable = true;    
					(GlobalizedPropertyDescriptor.GetInstanceProperty(this, "PolygonOutputSize") as GlobalizedPropertyDescriptor).IsBrowsable = 
						(CurrentLens.DeflectionType == LECDefinitions.DeflectionSystemType.GALVO_SYSTEM ||
						 CurrentLens.DeflectionType == LECDefinitions.DeflectionSystemType.POLYGON_SYSTEM);
					(GlobalizedPropertyDescriptor.GetInstanceProperty(this, "ScanRate") as GlobalizedPropertyDescriptor).IsBrowsable = true;
					(GlobalizedPropertyDescriptor.GetInstanceProperty(this, "PixelRate") as GlobalizedPropertyDescriptor).IsBrowsable = true;
					(GlobalizedPropertyDescriptor.GetInstanceProperty(this, "PolygonRPM") as GlobalizedPropertyDescriptor).IsBrowsable = true;
					(GlobalizedPropertyDescriptor.GetInstanceProperty(this, "LaserPower") as GlobalizedPropertyDescriptor).IsBrowsable = 
						(CurrentLaser.LaserPowerType == LECDefinitions.LaserType.PULSE && !CurrentLaser.FixedPower);
					(GlobalizedPropertyDescriptor.GetInstanceProperty(this, "EightBitWord") as GlobalizedPropertyDescriptor).IsBrowsable = (CurrentLaser.LaserPowerMap > 1);
					(GlobalizedPropertyDescriptor.GetInstanceProperty(this, "EightBitWord") as GlobalizedPropertyDescriptor).DisplayName = CurrentLaser.EightBitName;
					(GlobalizedPropertyDescriptor.GetInstanceProperty(this, "DataDelay") as GlobalizedPropertyDescriptor).IsBrowsable = 
						(CurrentLens.DeflectionType == LECDefinitions.DeflectionSystemType.GALVO_SYSTEM ||
						 CurrentLens.DeflectionType == LECDefinitions.DeflectionSystemType.POLYGON_SYSTEM);
					(GlobalizedPropertyDescriptor.GetInstanceProperty(this, "ConfigMode") as GlobalizedPropertyDescriptor).IsBrowsable = false;
					(GlobalizedPropertyDescriptor.GetInstanceProperty(this, "StartTriggerMode") as GlobalizedPropertyDescriptor).IsBrowsable = true;
					(GlobalizedPropertyDescriptor.GetInstanceProperty(this, "SC1StartTriggerMode") as GlobalizedPropertyDescriptor).IsBrowsable = false;
					(GlobalizedPropertyDescriptor.GetInstanceProperty(this, "PortNum") as GlobalizedPropertyDescriptor).IsBrowsable = true;
					(GlobalizedPropertyDescriptor.GetInstanceProperty(this, "WaitTimeout") as GlobalizedPropertyDescriptor).IsBrowsable = true;
					(GlobalizedPropertyDescriptor.GetInstanceProperty(this, "GUIMessage") as GlobalizedPropertyDescriptor).IsBrowsable = true;
					(GlobalizedPropertyDescriptor.GetInstanceProperty(this, "SaveJobEveryCycle") as GlobalizedPropertyDescriptor).IsBrowsable = false;
					(GlobalizedPropertyDescriptor.GetInstanceProperty(this, "JobExecuteTime") as GlobalizedPropertyDescriptor).IsBrowsable = false;
					(GlobalizedPropertyDescriptor.GetInstanceProperty(this, "PolygonPageScanTime") as GlobalizedPropertyDescriptor).IsBrowsable = true;
					// LaserPower above shows only for a PULSE laser without fixed power.
					// EightBitWord shows when the laser's power map value exceeds 1, for example
					// 2, and takes its label from the laser's EightBitName, so that label is only
					// refreshed while this product is active. LineDelayTime shows whenever
					// AlternatingLineDelayMode is anything other than NO_OFFSET. StartTriggerMode,
					// PortNum, WaitTimeout and PolygonPageScanTime show here, while
					// SaveJobEveryCycle and JobExecuteTime stay hidden.
					break;
				// Unlisted products get the broadest fixed pattern. CanvasColor, ConfigMode,
				// StartTriggerMode, PortNum, WaitTimeout, GUIMessage, SaveJobEveryCycle and
				// JobExecuteTime show, and every polygon, timing and laser-power entry is hidden.
				// This is the only pattern that makes ConfigMode itself browsable, and that value
				// feeds the lens, laser and motion rules at the top of the method.
				default:
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "CanvasColor") as GlobalizedPropertyDescriptor).IsBrowsable = true;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "PolygonCanvasColor") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "PolygonRepeatMode") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "PolygonRepetitions") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "TopMargin") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "BottomMargin") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "PixelPitch") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "AlternatingLineDelayMode") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "LineDelayTime") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "OutputDpi") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "PolygonOutputSize") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "LaserPower") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "EightBitWord") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "DataDelay") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "ScanRate") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "PixelRate") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "PolygonRPM") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "ConfigMode") as GlobalizedPropertyDescriptor).IsBrowsable = true;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "StartTriggerMode") as GlobalizedPropertyDescriptor).IsBrowsable = true;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "SC1StartTriggerMode") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "PortNum") as GlobalizedPropertyDescriptor).IsBrowsable = true;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "WaitTimeout") as GlobalizedPropertyDescriptor).IsBrowsable = true;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "GUIMessage") as GlobalizedPropertyDescriptor).IsBrowsable = true;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "SaveJobEveryCycle") as GlobalizedPropertyDescriptor).IsBrowsable = true;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "JobExecuteTime") as GlobalizedPropertyDescriptor).IsBrowsable = true;
                    (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "PolygonPageScanTime") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                    break;
            }

            // A default job hides file path, notes, laser, lens, model projection, field size and
            // two timing entries. This block must stay after both switches because it overwrites
            // values they set; placed earlier, the product patterns would show these entries
            // again. CurrentMotion, LayerColl, the MOTF entries and PolygonFieldSize are left as
            // computed above.
            if (IsDefault)
            {
                (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "FilePath") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "Notes") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "CurrentLaser") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "ModelProjection") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "ModelProjectionName") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "CurrentLens") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "MaxFieldSize") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "PolygonPageScanTime") as GlobalizedPropertyDescriptor).IsBrowsable = false;
                (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "JobExecuteTime") as GlobalizedPropertyDescriptor).IsBrowsable = false;
            }

            string label = "";
			// The layer collection label is rebuilt on every call from the current count. Three
			// layers give the localized text, two spaces and "(3)", and an empty collection gives
			// "(0)", so the count in the grid tracks additions and removals.
			label = LocStr.GetLocStr(3409) + "  (" + Convert.ToString(LayerColl.Count) + ")";
            (GlobalizedPropertyDescriptor.GetInstanceProperty(this, "LayerColl") as GlobalizedPropertyDescriptor).DisplayName = label;

            // containedProperty sets the scope of the layer refresh. Null refreshes every layer, a
            // Layer refreshes just that one, and any other type refreshes no layer here. Each
            // layer receives the same argument object.
            if (e.containedProperty == null)
            {
                // Iterates the live collection, so a layer's own ManageBrowsableProps must not add
                // or remove layers while this loop runs.
                foreach (Layer layer in LayerColl)
                    layer.ManageBrowsableProps(e);
            }
            else if (e.containedProperty is Layer)
                (e.containedProperty as Layer).ManageBrowsableProps(e);

            // The model projection is refreshed on every call, whatever containedProperty holds,
            // and receives no argument.
            modelProjection.ManageBrowsableProps();
            // Marks are refreshed only when motfEnabledInvalid is set or the change came from a
            // LaserConfig. Otherwise the mark loop is skipped, so ordinary edits do not walk the
            // whole object list.
            if (motfEnabledInvalid || e.containedProperty is LaserConfig)
            {
                // The flag is cleared before the loop, so one pass consumes it. The next call
                // skips the marks unless the flag is set again or a LaserConfig is involved.
                motfEnabledInvalid = false;
                // Only LECMark entries in ObjectList are refreshed; other LECBase objects in the
                // list are passed over, and each mark receives the same event arguments.
                foreach (LECBase lObj in ObjectList)
                {
                    // After this loop, TypeDescriptor.Refresh clears cached descriptor data for
                    // this object and raises the Refreshed event, so a bound property grid rereads
                    // the flags and names set here. It has to come after every assignment and
                    // child call above, or the grid would show a partly updated set.
                    if (lObj is LECMark)
                        (lObj as LECMark).ManageBrowsableProps(e);
                }
            }
            // Refresh property grid
            TypeDescriptor.Refresh(this);
        }
   }
}
