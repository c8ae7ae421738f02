/*
 * Reads DWG or DXF drawings through the WW.Cad library and flattens their geometry into one list
 * of floats that upper layers fetch as an array. GetVersion opens a file only to report the
 * library version, the drawing format and its declared units. ReadFile opens the file and builds a
 * matrix that scales X and Y by a unit factor times an extra factor. It then validates the model
 * and has the library draw the active layout wireframe into a CoordinatesCollector, whose
 * callbacks append coded records to the filter's vectorList and raise its HasDots and HasVectors
 * flags. GetVectorList copies that list, so it needs a prior ReadFile, and each ReadFile replaces
 * the list; GetVersion and ReadFile report failures as LECResponse codes with the text in
 * LastError.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Reflection;

using WW.Math;
using WW.Math.Geometry;
using WW.Cad.Base;
using WW.Cad.Model;
using WW.Cad.Model.Entities;
using WW.Cad.IO;
using WW.Cad.Drawing; 
using WW.Drawing;

using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// Holds the state of one read: the float list filled by the collector, the flags the collector
    /// raises and the 3D switch. A shared Instance exists, but the public constructor also allows
    /// separate instances, each with its own fields.
    /// </summary>
    public sealed class DXFDWGFilter
    {
        // Static object constructed when the class it loaded the first time
        private static readonly DXFDWGFilter instance = new DXFDWGFilter();

        #region "CTORs"

        /// <summary>
        /// Leaves vectorList null until ReadFile runs, so GetVectorList called before any read
        /// throws a NullReferenceException.
        /// </summary>
        public DXFDWGFilter()
		{
		}

        #endregion

        #region "Variables and properties"

        /// <summary>
        /// Reset at the start of each GetVersion and ReadFile call, so it only describes the most
        /// recent call.
        /// </summary>
        private string lastError = "";

        /// <summary>
        /// Replaced on every ReadFile; building it also repoints the collector's static link at
        /// this filter.
        /// </summary>
        private CoordinatesCollector coordinatesCollector;
        /// <summary>
        /// Flat stream of coded records, written only by CoordinatesCollector. It holds floats
        /// rather than entities, and its Count is what ReadFile reports as numVectors.
        /// </summary>
        internal List<float> vectorList;
        /// <summary>
        /// When true, every polyline record gets colour index 0 instead of a per-colour index from
        /// ProcessColor.
        /// </summary>
        internal bool matchPenColors = false;
        /// <summary>
        /// ReadFile resets these three flags before drawing. The collector reads ThreeD to decide
        /// whether Z values are written, and it sets HasDots or HasVectors when it appends records.
        /// </summary>
        private bool hasDots = false;
        private bool hasVectors = false;
        private bool threeD = false;

        /// <summary>
        /// Retrun the instantiated object on reenter 
        /// </summary>
        public static DXFDWGFilter Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Store last error messages to be used by upper layers
        /// </summary>
        public string LastError
        {
            get
            {  
                return lastError;
            }

            set
            {
                lastError = value;
            }

        }

        internal bool HasDots
        {
            get
            {
                return hasDots;
            }

            set
            {
                hasDots = value;
            }

        }

        internal bool HasVectors
        {
            get
            {
                return hasVectors;
            }

            set
            {
                hasVectors = value;
            }

        }

        /// <summary>
        /// When true, every coordinate in vectorList carries a Z value right after X and Y, so
        /// consumers must read three values per point instead of two.
        /// </summary>
        internal bool ThreeD
        {
            get
            {
                return threeD;
            }

            set
            {
                threeD = value;
            }

        }

        #endregion        
        
        #region "Load and get information"

        /// <summary>
        /// Get basic information from a file. Like version given by library
        /// and internal file format. 
        /// </summary>
        /// <param name="fileName">File to be parsed</param>
        /// <param name="libraryVersion">Version of library used</param>
        /// <param name="fileVersion">Version of AutoCAD file</param>
        /// <returns></returns>
        public LECResponse GetVersion(string fileName, out string libraryVersion, out GraphicFileFormat fileVersion, out FileMeasurementUnits measurementUnits)
        {
            // The out values get defaults first (empty version, Undetected, Millimeter), so
            // callers see defined values even after an early return or an exception.
            libraryVersion = string.Empty;

            LastError = string.Empty;
            fileVersion = GraphicFileFormat.Undetected;
            measurementUnits = FileMeasurementUnits.Millimeter;
            
            try
            {
                // Returns FileDoesNotExist with LastError left empty, unlike ReadFile, which fills
                // it with a localized text.
                if (!System.IO.File.Exists(fileName))
                    return LECResponse.FileDoesNotExist;

                // The reported version is that of the assembly holding DxfModel, so it is known
                // before the file is read.
                System.Version assemblyVersion = Assembly.GetAssembly(typeof(DxfModel)).GetName().Version;
                libraryVersion = assemblyVersion.ToString();

                // Try to instantiate a document from the path
                DxfModel model = null;
                // The name is upper-cased before the extension is taken, so "plan.dwg" and
                // "PLAN.DWG" both give ".DWG". Any other extension returns
                // GraphicFileTypeNotSupported without opening the file.
                if (System.IO.Path.GetExtension(fileName.ToUpper()).CompareTo(".DWG") == 0)
                    model = DwgReader.Read(fileName);
                else if (System.IO.Path.GetExtension(fileName.ToUpper()).CompareTo(".DXF") == 0)
                    model = DxfReader.Read(fileName);
                else // Extension don't match .dxf/.dwg
                    return LECResponse.GraphicFileTypeNotSupported;

                // Maps the header version to the format enum one to one; any version not among
                // these seven gives Undetected.
                switch (model.Header.AcadVersion)
                {
                    case DxfVersion.Dxf12:
                        fileVersion = GraphicFileFormat.DXF_R13DWG;
                        break;
                    case DxfVersion.Dxf13: 
                        fileVersion = GraphicFileFormat.DXF_R14AC1012DWG;
                        break;
                    case DxfVersion.Dxf14: 
                        fileVersion = GraphicFileFormat.DXF_ADT;
                        break;
                    case DxfVersion.Dxf15: 
                        fileVersion = GraphicFileFormat.DXF_2000DWG;
                        break;
                    case DxfVersion.Dxf18: 
                        fileVersion = GraphicFileFormat.DXF_2004DWG;
                        break;
                    case DxfVersion.Dxf21: 
                        fileVersion = GraphicFileFormat.DXF_ARCH2005DWG;
                        break;
                    case DxfVersion.Dxf24: 
                        fileVersion = GraphicFileFormat.DXF_ARCH2007DWG;
                        break;
                    default: 
                        fileVersion = GraphicFileFormat.Undetected;
                        break;
                }

                // The three oldest versions are reported Unitless whatever the header says. The
                // four newer ones take the header InsUnits, and an InsUnits value missing from the
                // inner switch keeps the Millimeter default set above.
                switch (model.Header.AcadVersion)
                {
                    case DxfVersion.Dxf12:
                    case DxfVersion.Dxf13:
                    case DxfVersion.Dxf14:
                        measurementUnits = FileMeasurementUnits.Unitless;
                        break;
                    case DxfVersion.Dxf15:
                    case DxfVersion.Dxf18:
                    case DxfVersion.Dxf21:
                    case DxfVersion.Dxf24:
                    {
                        switch (model.Header.InsUnits)
                        {
                            case DrawingUnits.Unitless: measurementUnits = FileMeasurementUnits.Unitless; break;
                            case DrawingUnits.Inches: measurementUnits = FileMeasurementUnits.Inch; break;
                            case DrawingUnits.Feet: measurementUnits = FileMeasurementUnits.Feet; break;
                            case DrawingUnits.Miles: measurementUnits = FileMeasurementUnits.Miles; break;
                            case DrawingUnits.Millimeters: measurementUnits = FileMeasurementUnits.Millimeter; break;
                            case DrawingUnits.Centimeters: measurementUnits = FileMeasurementUnits.Centimeter; break;
                            case DrawingUnits.Meters: measurementUnits = FileMeasurementUnits.Meters; break;
                            case DrawingUnits.Kilometers: measurementUnits = FileMeasurementUnits.Kilometers; break;
                            case DrawingUnits.Microinches: measurementUnits = FileMeasurementUnits.Microinch; break;
                            case DrawingUnits.Mils: measurementUnits = FileMeasurementUnits.Mil; break;
                            case DrawingUnits.Yards: measurementUnits = FileMeasurementUnits.Yard; break;
                            case DrawingUnits.Angstroms: measurementUnits = FileMeasurementUnits.Angstrom; break;
                            case DrawingUnits.Nanometers: measurementUnits = FileMeasurementUnits.Nanometer; break;
                            case DrawingUnits.Microns: measurementUnits = FileMeasurementUnits.Micron; break;
                            case DrawingUnits.Decimeters: measurementUnits = FileMeasurementUnits.Decimeter; break;
                            case DrawingUnits.Decameters: measurementUnits = FileMeasurementUnits.Decameter; break;
                            case DrawingUnits.Hectometers: measurementUnits = FileMeasurementUnits.Hectometer; break;
                            case DrawingUnits.Gigameters: measurementUnits = FileMeasurementUnits.Gigameter; break;
                            case DrawingUnits.AstronomicalUnits: measurementUnits = FileMeasurementUnits.AstronomicalUnit; break;
                            case DrawingUnits.LightYears: measurementUnits = FileMeasurementUnits.LightYear; break;
                            case DrawingUnits.Parsecs: measurementUnits = FileMeasurementUnits.Parsec; break;
                        }
                    }
                    break;
                    default:
                        measurementUnits = FileMeasurementUnits.Unitless;
                        break;
                }

                // The model is needed only for its header, so it is released before returning.
                model.Dispose();

                return LECResponse.OK;
            }
            catch (System.Exception exc)
            {
                // Any exception from reading or parsing becomes GraphicFileReadError, with its
                // message kept in LastError.
                LastError = exc.Message;
                return LECResponse.GraphicFileReadError;
            }
        }

        /// <summary>
        /// Read a file (.dwg or .dxf) and return necesary information
        /// to upper layers
        /// </summary>
        /// <param name="fileName">Name of DWG/DXF File</param>
        /// <param name="kFactor">Additional scale factor</param>
        /// <param name="importUnits">Units used to import the drawing</param>
        /// <param name="flattening">Number of line segments used for arcs</param>
        /// <param name="getThreeD">Write the Z coordinate too</param>
        /// <param name="hasDots">Does the file contian dots</param>
        /// <param name="hasVectors">Does the file contian vectors</param>
        /// <param name="numVectors">Number of values in the vector list</param>
        /// <returns>Response object containing errors or OK</returns>
        public LECResponse ReadFile(string fileName, double kFactor, FileMeasurementUnits importUnits, int flattening, bool getThreeD, ref bool hasDots,
                                            ref bool hasVectors, ref int numVectors)
        {
            // Each call starts a fresh read: LastError, vectorList, the collector and the flags
            // are all replaced, so the results of a previous call are lost. The ref outputs
            // hasDots and hasVectors are written only on success, while numVectors is also written
            // when the drawing turns out empty.
            LastError = "";
            try
            {
                // Check if file exists
                if (!System.IO.File.Exists(fileName))
                {
                    // A missing file is reported before the extension is checked.
                    LastError = LocalizedStrings.LocStr.GetLocStr(3450);
                    return LECResponse.FileDoesNotExist;
                }

                // Try to instantiate a document from the path
                DxfModel model = null;
                // Same case-insensitive extension rule as GetVersion: only .DWG and .DXF are
                // opened.
                if (System.IO.Path.GetExtension(fileName.ToUpper()).CompareTo(".DWG") == 0)
                    model = DwgReader.Read(fileName);
                else if (System.IO.Path.GetExtension(fileName.ToUpper()).CompareTo(".DXF") == 0)
                    model = DxfReader.Read(fileName);
                else // Extension don't match .dxf/.dwg
                {
                    LastError = LocalizedStrings.LocStr.GetLocStr(2990);
                    return LECResponse.GraphicFileTypeNotSupported;
                }

                // Scale factor so the drawing is in millimeters.
                double scaleFactor = 1.0;
                // A new list and a new collector are made on every call. The collector's
                // constructor also clears the static colour table, so colour indices restart at 1
                // for each file.
                vectorList = new List<float>();
                coordinatesCollector = new CoordinatesCollector(this);
                // Only Inch, Millimeter and UnitsInFile are handled here; any other importUnits
                // value keeps 1.0, so drawing units are taken as millimetres.
                switch (importUnits)
                {
                    case FileMeasurementUnits.Inch:
                        scaleFactor = 25.4;
                        break;
                    case FileMeasurementUnits.Millimeter:
                        scaleFactor = 1.0;
                        break;
                    case FileMeasurementUnits.UnitsInFile:
                    {
                        // Converts the header's InsUnits into millimetres per drawing unit, for
                        // example Feet gives 304.8 and Meters gives 1000. AstronomicalUnits,
                        // Gigameters, LightYears, Miles and Parsecs keep 1.0, as do Unitless and
                        // any value not listed.
                        switch (model.Header.InsUnits)
                        {
                            case DrawingUnits.Angstroms:
                                scaleFactor = 1e-7;
                                break;
                            case DrawingUnits.AstronomicalUnits:
                                scaleFactor = 1.0;
                                break;
                            case DrawingUnits.Centimeters:
                                scaleFactor = 10;
                                break;
                            case DrawingUnits.Decameters:
                                scaleFactor = 10000;
                                break;
                            case DrawingUnits.Decimeters:
                                scaleFactor = 100;
                                break;
                            case DrawingUnits.Feet:
                                scaleFactor = 304.8;
                                break;
                            case DrawingUnits.Gigameters:
                                scaleFactor = 1.0;
                                break;
                            case DrawingUnits.Hectometers:
                                scaleFactor = 100000;
                                break;
                            case DrawingUnits.Inches:
                                scaleFactor = 25.4;
                                break;
                            case DrawingUnits.Kilometers:
                                scaleFactor = 1e6;
                                break;
                            case DrawingUnits.LightYears:
                                scaleFactor = 1.0;
                                break;
                            case DrawingUnits.Meters:
                                scaleFactor = 1000;
                                break;
                            case DrawingUnits.Microinches:
                                scaleFactor = 2.54e-5;
                                break;
                            case DrawingUnits.Microns:
                                scaleFactor = 0.001;
                                break;
                            case DrawingUnits.Miles:
                                scaleFactor = 1.0;
                                break;
                            case DrawingUnits.Millimeters:
                                scaleFactor = 1;
                                break;
                            case DrawingUnits.Mils:
                                scaleFactor = 0.0254;
                                break;
                            case DrawingUnits.Nanometers:
                                scaleFactor = 1e-6;
                                break;
                            case DrawingUnits.Parsecs:
                                scaleFactor = 1.0;
                                break;
                            case DrawingUnits.Unitless:
                                scaleFactor = 1;
                                break;
                            case DrawingUnits.Yards:
                                scaleFactor = 914.4;
                                break;
                        }
                    }
                    break;
                    default: // Drawing taken as millimeters
                        scaleFactor = 1.0;
                        break;
                }

                vectorList.Clear();
                this.HasDots = false;
                this.HasVectors = false;
                // Must be set before drawing starts, because the collector checks ThreeD on every
                // record it writes.
                this.ThreeD = getThreeD;

                // Scales X and Y by scaleFactor times kFactor and leaves Z and translation
                // unchanged. Example: Inch with kFactor 2 gives 50.8, so a point at (1, 3) lands
                // at (50.8, 152.4) while its Z stays as read.
                Matrix4D matrix4D = new Matrix4D(scaleFactor * kFactor, 0, 0, 0, 0, scaleFactor * kFactor, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 );
                
                // The caller's flattening sets the arc segment count, while splines always use 3
                // segments; the arc minimum set below is also 3.
                short arcFlattening = (short)flattening;
                short splineFlattening = (short)3;
                // The settings below switch off line types, hatch patterns and boundaries, images,
                // disabled and frozen layers, and spline, text and dimension helper points, and
                // ask for text to be drawn as text.
                GraphicsConfig graphicsConfig = new GraphicsConfig((ArgbColor)System.Drawing.Color.White);

                graphicsConfig.ApplyLineType = false;
                graphicsConfig.CorrectColorForBackgroundColor = false;
                graphicsConfig.DisplayLineTypeElementShapes = false;
                graphicsConfig.DrawHatchPatterns = false;
                graphicsConfig.DrawImageFrame = false;
                graphicsConfig.DrawImages = false;
                graphicsConfig.HatchOverflowHandling = HatchOverflowHandling.TryToAdjustLineType;
                graphicsConfig.MultiLineAttributeHandling = MultiLineAttributeHandling.Grouped;
                graphicsConfig.NoOfArcLineSegments = arcFlattening;
                graphicsConfig.NoOfArcLineSegmentsMinimum = 3;
                graphicsConfig.NoOfSplineLineSegments = splineFlattening;
                graphicsConfig.ShapeFlattenEpsilon = 20;
                graphicsConfig.ShapeFlattenEpsilonForBoundsCalculation = 20;
                graphicsConfig.ShowDimensionDefinitionPoints = false;
                graphicsConfig.ShowDisabledLayers = false;
                graphicsConfig.ShowFrozenLayers = false;
                graphicsConfig.ShowHatchBoundaries = false;
                graphicsConfig.ShowSplineApproximationPoints = false;
                graphicsConfig.ShowSplineControlPoints = false;
                graphicsConfig.ShowSplineInterpolatedPoints = false;
                graphicsConfig.ShowTextAlignmentPoints = false;
                graphicsConfig.TryDrawingTextAsText = true;
                graphicsConfig.UseSortEntsTables = false;
                graphicsConfig.UseSpatialFilters = false;

                new DrawContext.Wireframe.ModelSpace(model, graphicsConfig, matrix4D);
                DxfMessage[] dxfMessages;

                // Validation runs before drawing. On failure the model is released and LastError
                // gets the generic localized text, which is replaced by a summary of the library
                // messages when there are any.
                if (!model.Validate(out dxfMessages))
                {
                    model.Dispose();
                    LastError = LocalizedStrings.LocStr.GetLocStr(812);
                    if (dxfMessages != null && dxfMessages.Length > 0)
                        LastError = GetDXFMessageString(dxfMessages);
                    return LECResponse.GraphicFileInvalid;
                }

                // Draws the entities of the active layout into the collector; each geometry
                // callback appends records to vectorList.
                WireframeGraphicsFactoryUtil.CreateDrawables(coordinatesCollector, graphicsConfig, model, model.ActiveLayout, model.ActiveLayout.Entities, matrix4D);
                // If the active layout produced no values at all, a second pass uses the overload
                // without a layout. If that also yields nothing, the file is reported empty below.
                if (this.vectorList.Count == 0) // If in model space, iterate through the main layout
                    WireframeGraphicsFactoryUtil.CreateDrawables(coordinatesCollector, graphicsConfig, model, matrix4D);
                
                model.Dispose();


                // numVectors counts floats in the list, not entities or points.
                numVectors = this.vectorList.Count;

                // An empty list is reported as GraphicFileEmpty, using the same message rule as a
                // failed validation; dxfMessages here are still those from the earlier Validate
                // call.
                if (this.vectorList.Count == 0)
                {
                    LastError = LocalizedStrings.LocStr.GetLocStr(812);
                    if (dxfMessages != null && dxfMessages.Length > 0)
                        LastError = GetDXFMessageString(dxfMessages);
                    return LECResponse.GraphicFileEmpty;
                }

                // The ref outputs are copied from the flags the collector raised during drawing.
                hasDots = this.HasDots;
                hasVectors = this.HasVectors;

                return LECResponse.OK;
            }
            catch (System.Exception exc)
            {
                LastError = exc.Message;
                return LECResponse.GraphicFileReadError;
            }
        }

        /// <summary>
        /// Get list of vectors read sofar, and transform vector list
        /// to an arry
        /// </summary>
        /// <returns></returns>
        public float[] GetVectorList()
        {
            // Copies the list into a new array. The filter keeps its own list until the next
            // ReadFile.
            return this.vectorList.ToArray();
        }

        #endregion
        		
        #region "Auxiliar methods"

        /// <summary>
        /// Transform the list of messages from the .Net CAD library to
        /// a string
        /// </summary>
        /// <param name="messages"></param>
        /// <returns></returns>
        private string GetDXFMessageString(DxfMessage[] messages)
        {
            // Builds one line per Warning or Error message: the localized severity, a colon and
            // the Status. Information and Success messages are skipped but still counted. Once the
            // count passes ten on a written message, it appends a "+ N" line with the number of
            // remaining messages and stops. Example: 15 error messages give 11 lines, then "+ 4"
            // and the localized text.
            string errorStr = string.Empty;
            string severity = string.Empty;
            int counter = 0;
            foreach (DxfMessage message in messages)
            {
                counter++;
                switch (message.Severity)
                {
                    case Severity.Information: continue;
                    case Severity.Success: continue;
                    case Severity.Warning:
                        severity = LocalizedStrings.LocStr.GetLocStr(2154);
                        break;
                    case Severity.Error:
                        severity = LocalizedStrings.LocStr.GetLocStr(140);
                        break;
                }
                errorStr = errorStr + severity + ": " + Convert.ToString(message.Status) + "\r\n";
                if (counter > 10)
                {
                    errorStr = errorStr + "+ " + Convert.ToString(messages.Length - counter) + " " +
                        LocalizedStrings.LocStr.GetLocStr(4368);
                    break; // Too much info... 
                }
            }
            return errorStr;
        }

        #endregion
	}

    #region "Entity writing classes"

    /// <summary>
    /// Class used to collect coordinates from the DXF reader
    /// </summary>
    class CoordinatesCollector : BaseWireframeGraphicsFactory 
    {
        /// <summary>
        /// Each new collector repoints the static cadFilter link and clears the static colour
        /// table. From then on, all static members write to the filter that built the latest
        /// collector, and its colour indices start again at 1.
        /// </summary>
        public CoordinatesCollector(DXFDWGFilter filterOwner)
        {
            cadFilter = filterOwner;
            detectedColors.Clear();
        }

        /// <summary>
        /// Entity and insert boundaries need no record; records are written only by the geometry
        /// callbacks.
        /// </summary>
        public override void BeginEntity(DxfEntity entity, DrawContext.Wireframe drawContext)
        {
        }

        public override void BeginInsert(DxfInsert insert)
        {
        }

        /// <summary>
        /// Writes one dot record: 22, X, Y, an optional Z, then 1, 10, 0 and, in 3D, one more 0.
        /// The colour argument is not used.
        /// </summary>
        public override void CreateDot(DxfEntity entity, DrawContext.Wireframe drawContext, ArgbColor color, bool forText, Vector4D position)
        {
            Point3D p = (Point3D)position;

            cadFilter.vectorList.Add(22);
            cadFilter.vectorList.Add((float)p.X); cadFilter.vectorList.Add((float)p.Y);
            // In 3D mode the Z value follows Y in every coordinate written by this class, and in
            // 2D it is left out.
            if(cadFilter.ThreeD)
                cadFilter.vectorList.Add((float)p.Z);
            cadFilter.vectorList.Add(1);
            // Write the widh to use for the dot
            cadFilter.vectorList.Add(10);   
            cadFilter.vectorList.Add(0); 
            if(cadFilter.ThreeD)
                cadFilter.vectorList.Add(0);
            cadFilter.HasDots = true;
        }
        
        /// <summary>
        /// Defers to the base class; this override appends nothing to vectorList itself.
        /// </summary>
        public override void CreateImage(DxfRasterImage rasterImage, DrawContext.Wireframe drawContext, Polyline4D clipPolygon, Polyline4D imageBoundary, Vector4D transformedOrigin, Vector4D transformedXAxis, Vector4D transformedYAxis)
        {
            base.CreateImage(rasterImage, drawContext, clipPolygon, imageBoundary, transformedOrigin, transformedXAxis, transformedYAxis);
        }
        
        /// <summary>
        /// Writes a line record: 0, start X, Y and optional Z, then 3 and the end X, Y and optional
        /// Z. Unlike polylines, it carries no colour index.
        /// </summary>
        public override void CreateLine(DxfEntity entity, DrawContext.Wireframe drawContext, ArgbColor color, bool forText, Vector4D start, Vector4D end)
        {
            Point3D startP = (Point3D)start;
            Point3D endP = (Point3D)end;

            cadFilter.vectorList.Add(0); // Type
            cadFilter.vectorList.Add((float)startP.X); cadFilter.vectorList.Add((float)startP.Y);
            if (cadFilter.ThreeD)
                cadFilter.vectorList.Add((float)startP.Z);
            cadFilter.vectorList.Add(3);   //   Point count
            cadFilter.vectorList.Add((float)endP.X); cadFilter.vectorList.Add((float)endP.Y);
            if (cadFilter.ThreeD)
                cadFilter.vectorList.Add((float)endP.Z);
            cadFilter.HasVectors = true;
        }
        
        public override void CreateMText(DxfMText text, DrawContext.Wireframe drawContext)
        {
            base.CreateMText(text, drawContext);
        }
        
        /// <summary>
        /// Filled or not, a path is written as polylines. The fill, colour and background arguments
        /// are ignored, and the colour index comes from the entity through ProcessColor.
        /// </summary>
        public override void CreatePath(DxfEntity entity, DrawContext.Wireframe drawContext, ArgbColor color, bool forText, IList<Polyline4D> polylines, bool fill, bool correctForBackgroundColor)
        {
            WritePolylines(polylines, entity);
        }
        
        public override void CreatePathAsOne(DxfEntity entity, DrawContext.Wireframe drawContext, ArgbColor color, bool forText, IList<Polyline4D> polylines, bool fill, bool correctForBackgroundColor)
        {
            WritePolylines(polylines, entity);
        }

        public override void CreateRay(DxfEntity entity, DrawContext.Wireframe drawContext, ArgbColor color, Segment4D segment)
        {
            base.CreateRay(entity, drawContext, color, segment);
        }

        public override void CreateShape(DxfEntity entity, DrawContext.Wireframe drawContext, ArgbColor color, bool forText, IShape4D shape)
        {
            // The shape is first converted to polylines, then written with the same closing rule
            // as paths.
            WritePolylines(shape.ToPolylines4D(-0.01), entity);
        }
        
        public override void CreateText(DxfText text, DrawContext.Wireframe drawContext, ArgbColor color)
        {
            base.CreateText(text, drawContext, color);
        }
        
        public override void CreateXLine(DxfEntity entity, DrawContext.Wireframe drawContext, ArgbColor color, Vector4D? startPoint, Segment4D segment)
        {
            base.CreateXLine(entity, drawContext, color, startPoint, segment);
        }
        
        public override void EndEntity()
        {
        }
        
        public override void EndInsert()
        {
        }

        /// <summary>
        /// Write polylines to stream
        /// </summary>
        /// <param name="polylines">List of polylines</param>
        /// <param name="entity">Owner entity </param>
        private static void WritePolylines(IList<Polyline4D> polylines, DxfEntity entity)
        {
            // Decides once per entity whether its polylines close, then writes each polyline as a
            // header record followed by one coded record per further point. Trace for a closed
            // lightweight polyline A, B, C, where C differs from A, without ThreeD: 7, colour, 0,
            // 0, Ax, Ay, then 4, Bx, By, then 5, Cx, Cy, and a closing 6, Ax, Ay.
            bool getClosed = false;

            // Only the types tested here can be closed; any other entity type is written as open.
            if (entity is DxfLwPolyline)
            {
                DxfLwPolyline polyline = entity as DxfLwPolyline;
                getClosed = polyline.Closed;
            }
            else if (entity is DxfPolyline2D)
            {
                DxfPolyline2D polyline = entity as DxfPolyline2D;
                getClosed = polyline.Closed;
            }
            else if (entity is DxfSpline)
            {
                DxfSpline polyline = entity as DxfSpline;
                getClosed = polyline.Closed;
            }
            else if (entity is DxfEllipse)
            {
                DxfEllipse ellipse = entity as DxfEllipse;
                // An ellipse counts as closed only when its start and end parameters are exactly
                // equal.
                if (ellipse.StartParameter == ellipse.EndParameter)
                    getClosed = true;
            }
            else if (entity is DxfHatch)
            {
                getClosed = false;
            }
            else if (entity is DxfMText)
            {
                getClosed = true;
            }
            else if (entity is DxfText)
            {
                getClosed = true;
            }
            
            // last is rebuilt for every point and first once per polyline; only their X and Y are
            // compared below.
            LECCommonLib.PointD4D last = null;
            int idx = 0;
            bool pointsAdded = false;

            // One colour index per entity, shared by all of its polylines.
            int colorIndex = ProcessColor(entity.Color);
            
            foreach (Polyline4D polyline in polylines)
            {
                LECCommonLib.PointD4D first = null;

                // Per-polyline state is reset here so that each polyline starts with its own
                // header record and its own closing decision.
                idx = 0;
                pointsAdded = false;
                foreach (Vector4D point in polyline)
                {
                    Point3D p = (Point3D)point;
                    last = new LECCommonLib.PointD4D(colorIndex, p.X, p.Y, p.Z);
                    if (first == null)
                        first = new LECCommonLib.PointD4D(colorIndex, p.X, p.Y, p.Z);

                    // The first point always gets the header record with the colour, so a
                    // one-point polyline ends up with only this header.
                    if (idx == 0)
                    {
                        // Insert point from T command
                        // Type
                        cadFilter.vectorList.Add(7f);
                        // Color
                        cadFilter.vectorList.Add((float)colorIndex);
                        // Width (always zero (0))
                        cadFilter.vectorList.Add(0);
                        // Z (for 3D)
                        if (cadFilter.ThreeD)
                            cadFilter.vectorList.Add(0);
                        // Flags (EMPTY)
                        cadFilter.vectorList.Add(0); 

                        // INSERT COORS
                        cadFilter.vectorList.Add((float)p.X); cadFilter.vectorList.Add((float)p.Y);
                        if (cadFilter.ThreeD)
                            cadFilter.vectorList.Add((float)p.Z);
                    }
                    else if (idx == 1)
                    {
                        // Insert point from M command
                        if (polyline.Count == 2 ) // 2 POINTS DETECTED...
                        {
                            // A two-point polyline ends here with code 3; its second point never
                            // reaches the last-point branch below.
                            cadFilter.vectorList.Add(3f);
                            cadFilter.vectorList.Add((float)p.X); cadFilter.vectorList.Add((float)p.Y);
                            if (cadFilter.ThreeD)
                                cadFilter.vectorList.Add((float)p.Z);
                        }
                        else // MANY POINTS DETECTED
                        {
                            // With three or more points, the second point gets 4 and the later
                            // points go to the branches below.
                            cadFilter.vectorList.Add(4f);
                            cadFilter.vectorList.Add((float)p.X); cadFilter.vectorList.Add((float)p.Y);
                            if (cadFilter.ThreeD)
                                cadFilter.vectorList.Add((float)p.Z);
                        }
                    }
                    else if (idx == polyline.Count - 1) 
                    {
                        // Insert point from A command - CHECK IF CLOSED
                        if (getClosed)
                        { 
                            // CHECK IF THE FIRST AND LAST ARE THE SAME ... MARK A AS FINAL
                            if ((last.X != first.X) || (last.Y != first.Y))
                            {
                                // The polyline is closed, but its last point differs from the
                                // first in X or Y. The last point is written as an inner point,
                                // and the polyline is closed afterwards by repeating the first
                                // point.
                                cadFilter.vectorList.Add(5f);
                                pointsAdded = true;
                            }
                            else
                            {
                                // Already back at the start in X and Y (Z is not compared), so no
                                // extra closing record is needed.
                                cadFilter.vectorList.Add(6f);
                            }
                        }
                        else
                        {
                            cadFilter.vectorList.Add(6f);
                        }                        
                        cadFilter.vectorList.Add((float)p.X); cadFilter.vectorList.Add((float)p.Y);
                        if (cadFilter.ThreeD)
                            cadFilter.vectorList.Add((float)p.Z);
                    }
                    else
                    {
                        // Insert point from A command 
                        cadFilter.vectorList.Add(5f);
                        cadFilter.vectorList.Add((float)p.X); cadFilter.vectorList.Add((float)p.Y);
                        if (cadFilter.ThreeD)
                            cadFilter.vectorList.Add((float)p.Z);
                    }
                    idx++;
                }
                // ADD THE CLOSING POINT AS A
                if (pointsAdded)
                {
                    // Closing record that returns to the first point of this same polyline.
                    cadFilter.vectorList.Add(6f);
                    cadFilter.vectorList.Add((float)first.X); cadFilter.vectorList.Add((float)first.Y);
                    if (cadFilter.ThreeD)
                        cadFilter.vectorList.Add((float) first.Z);
                }
            }
            // Set after every call, even when polylines is empty and nothing was appended.
            cadFilter.HasVectors = true;
        }

        /// <summary>
        /// Check if the color is already in the global list, if not, we add a new color,
        /// if so, we return the corresponding index. We are limited to 8 colors mamaximum.
        /// 
        /// Colors starts from 0 (zero). Custom colors from 1 to 7
        /// </summary>
        /// <param name="currentColor">Actual color from vector</param>
        /// <returns></returns>
        private static int ProcessColor(EntityColor currentColor)
        {
            // Maps an entity colour to a pen index by its text form. The first seven distinct
            // colours get 1 to 7 in order of appearance, and any further colour gets 8. Example:
            // red, blue, red gives 1, 2, 1, and an eighth distinct colour gives 8. The table is
            // static and is cleared only when a new collector is built.
            if (cadFilter.matchPenColors)
                return 0;
            
            string currentColorParsed = currentColor.ToString();
            int idx = detectedColors.IndexOf(currentColorParsed);
            if (idx > -1) // FOUND
                return idx + 1;
            else
            {
                // ArrayList.Add returns the index of the new element, so the seventh new colour,
                // stored at index 6, returns 7.
                if (detectedColors.Count < 7)
                    return detectedColors.Add(currentColorParsed) + 1;
                else
                    return 8;
            }
        }

        // Local link to this class
        private static DXFDWGFilter cadFilter = null;
        // Only use custom colors from 1 to 7
        private static ArrayList detectedColors = new ArrayList();
    }

    #endregion
}
