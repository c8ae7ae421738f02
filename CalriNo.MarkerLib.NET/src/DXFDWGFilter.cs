/*
 * Loads DWG or DXF drawings through the WW.Cad library and turns them into a flat list of floats
 * for the marker code. GetVersion opens a file only to report the CAD library version, the
 * drawing's format release and its declared units. ReadFile picks a reader by file extension,
 * builds a scale matrix from the import units and kFactor, validates the model, then has the
 * wireframe factory draw into a CoordinatesCollector bound to this instance. Afterwards the caller
 * reads the result with GetVectorList. The list and the HasDots, HasVectors and ThreeD flags live
 * on the instance, so each ReadFile replaces the results of the one before.
 */
using System;
using System.IO;
using System.Reflection;
using System.Drawing;
using System.Collections.Generic;
using CalriNo.LocalizedStrings;
using WW.Cad.Model;
using WW.Cad.Model.Entities;
using WW.Cad.Base;
using WW.Cad.Drawing;
using WW.Cad.Drawing.GDI;
using WW.Cad.Drawing.DrawContext.Wireframe;
using WW.Cad.IO;
using wwGeom = WW.Math.Geometry;
using WW.Math;
using WW.Drawing;
using WW.Math.Interpolation;

using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
	public sealed class DXFDWGFilter
	{
		private string lastError = "";
		/// <summary>
		/// Created anew by each ReadFile with a reference to this filter, and handed to the
		/// wireframe factory as the drawing target.
		/// </summary>
		private CoordinatesCollector	coordinatesCollector;
		/// <summary>
		/// Result of ReadFile, handed out as a copy by GetVectorList; it is null until a ReadFile
		/// call reaches its creation, so GetVectorList needs a prior read.
		/// </summary>
		internal List<float> 			vectorList;
		internal bool					matchPenColors;	
		private bool hasDots;
		private bool hasVectors;
		private bool threeD;
		//Instance variable for singleton design pattern
		private static readonly DXFDWGFilter instance = new DXFDWGFilter();

		/// <summary>
		/// Public alongside the static Instance, so a caller can create a separate filter whose
		/// vector list and flags are not shared with the singleton.
		/// </summary>
		public DXFDWGFilter()
		{ }

		//Singleton property
		public static DXFDWGFilter Instance
		{
			get
			{
				return instance;
			}
		}

		/// <summary>
		/// Cleared at the start of GetVersion and ReadFile; failure paths put a localized text,
		/// formatted validation messages or an exception message here.
		/// </summary>
		public string LastError
		{
			set
			{
				lastError = value;
			}

			get
			{
				return lastError;
			}
		}

		/// <summary>
		/// ReadFile resets this to false before drawing and copies it to its ref hasDots argument
		/// only on success; the field can only be changed through this internal setter.
		/// </summary>
		internal bool HasDots
		{
			set
			{
				hasDots = value;
			}
			
			get
			{
				return hasDots;
			}
		}

		internal bool HasVectors
		{
			set
			{
				hasVectors = value;
			}
			
			get
			{
				return hasVectors;
			}
		}

		/// <summary>
		/// Set from ReadFile's getThreeD before drawing, so anything that reads it while drawables
		/// are created sees the caller's choice for this read.
		/// </summary>
		internal bool ThreeD
		{
			set
			{
				threeD = value;
			}

			get
			{
				return threeD;
			}
		}


		///////////////////////////////////////////////////////////////
		//
		//
		//	Methods
		//
		//
		///////////////////////////////////////////////////////////////
		#region Methods

		public LECResponse GetVersion(string fileName, out string libraryVersion, out GraphicFileFormat fileVersion, out FileMeasurementUnits measurementUnits)
		{
			LECResponse resp;
			// Stays Unknown_Error unless a later branch sets it; the catch also returns it, with
			// the exception text in LastError.
			resp = LECResponse.Unknown_Error;
			
			// Outputs get defaults first, so a missing file, a wrong extension or an exception
			// still returns an empty library version, an unknown format and millimetres.
			libraryVersion	= "";
			fileVersion = GraphicFileFormat.DXF_DWG_UNKNOWN;
			measurementUnits = FileMeasurementUnits.FILEUNITS_MM;
			LastError = "";

			try
			{
				if(!File.Exists(fileName))
				{
					resp = LECResponse.File_Not_Found;
				}
				else
				{
					// Reports the version of the assembly that contains DxfModel, which is the CAD
					// library, not this filter.
					System.Version assemblyVersion = Assembly.GetAssembly(typeof(DxfModel)).GetName().Version;
					libraryVersion = assemblyVersion.ToString();

					DxfModel dxf = null;

					// The whole name is upper-cased before the extension is taken, so file.dwg and
					// FILE.DWG both go to DwgReader; any other extension returns FileType_Invalid
					// before anything is read.
					if(Path.GetExtension(fileName.ToUpper()).CompareTo(".DWG")==0)
					{
						dxf = DwgReader.Read(fileName);
					}
					else if(Path.GetExtension(fileName.ToUpper()).CompareTo(".DXF")==0)
					{
						dxf = DxfReader.Read(fileName);
					}
					else
					{
						return LECResponse.FileType_Invalid;
					}

					// Maps the header's release to the format enum; a release not listed here
					// falls to DXF_DWG_UNKNOWN.
					switch(dxf.Header.AcadVersion)
					{
						case DxfVersion.Dxf12:
							fileVersion = GraphicFileFormat.DXF_R12;
							break;
	
						case DxfVersion.Dxf13:
							fileVersion = GraphicFileFormat.DXF_R13;
							break;
	
						case DxfVersion.Dxf14:
							fileVersion = GraphicFileFormat.DXF_R14;
							break;
	
						case DxfVersion.Dxf15:
							fileVersion = GraphicFileFormat.DXF_2000;
							break;
	
						case DxfVersion.Dxf18:
							fileVersion = GraphicFileFormat.DXF_2004;
							break;
	
						case DxfVersion.Dxf21:
							fileVersion = GraphicFileFormat.DXF_2007;
							break;
	
						case DxfVersion.Dxf24:
							fileVersion = GraphicFileFormat.DXF_2010;
							break;
	
						default:
							fileVersion = GraphicFileFormat.DXF_DWG_UNKNOWN;
							break;
					}
	
					// R12 to R14 report AUTO. For the 2000 to 2010 releases the header's InsUnits
					// picks the unit, e.g. DrawingUnits.Inches gives FILEUNITS_INCHES. An InsUnits
					// value missing from the inner switch leaves the millimetre default.
					switch(dxf.Header.AcadVersion)
					{
						case DxfVersion.Dxf12:
						case DxfVersion.Dxf13:
						case DxfVersion.Dxf14:
							measurementUnits = FileMeasurementUnits.FILEUNITS_AUTO;
							break;
						
						case DxfVersion.Dxf15:
						case DxfVersion.Dxf18:
						case DxfVersion.Dxf21:
						case DxfVersion.Dxf24:
							switch(dxf.Header.InsUnits)
							{
								case DrawingUnits.Unitless:
									measurementUnits = FileMeasurementUnits.FILEUNITS_AUTO;
									break;
	
								case DrawingUnits.Inches:
									measurementUnits = FileMeasurementUnits.FILEUNITS_INCHES;
									break;
	
								case DrawingUnits.Feet:
									measurementUnits = FileMeasurementUnits.FILEUNITS_FEET;
									break;
	
								case DrawingUnits.Miles:
									measurementUnits = FileMeasurementUnits.FILEUNITS_MILES;
									break;
	
								case DrawingUnits.Millimeters:
									measurementUnits = FileMeasurementUnits.FILEUNITS_MM;
									break;
	
								case DrawingUnits.Centimeters:
									measurementUnits = FileMeasurementUnits.FILEUNITS_CM;		
									break;
	
								case DrawingUnits.Meters:
									measurementUnits = FileMeasurementUnits.FILEUNITS_METERS;
									break;
	
								case DrawingUnits.Kilometers:
									measurementUnits = FileMeasurementUnits.FILEUNITS_KM;
									break;
	
								case DrawingUnits.Microinches:
									measurementUnits = FileMeasurementUnits.FILEUNITS_mICHES;
									break;
	
								case DrawingUnits.Mils:
									measurementUnits = FileMeasurementUnits.FILEUNITS_MILS;
									break;
	
								case DrawingUnits.Yards:
									measurementUnits = FileMeasurementUnits.FILEUNITS_YARDS;
									break;
	
								case DrawingUnits.Angstroms:
									measurementUnits = FileMeasurementUnits.FILEUNITS_ANGSTROMS;
									break;
	
								case DrawingUnits.Nanometers:
									measurementUnits = FileMeasurementUnits.FILEUNITS_NM;
									break;
	
								case DrawingUnits.Microns:
									measurementUnits = FileMeasurementUnits.FILEUNITS_MICRONS;
									break;
	
								case DrawingUnits.Decimeters:
									measurementUnits = FileMeasurementUnits.FILEUNITS_DM;
									break;
	
								case DrawingUnits.Dekameters:
									measurementUnits = FileMeasurementUnits.FILEUNITS_DEKAMETERS;
									break;
	
								case DrawingUnits.Hectometers:
									measurementUnits = FileMeasurementUnits.FILEUNITS_HECTOMETERS;
									break;
	
								case DrawingUnits.Gigameters:
									measurementUnits = FileMeasurementUnits.FILEUNITS_GIGAMETERS;
									break;
	
								case DrawingUnits.AstronomicalUnits:
									measurementUnits = FileMeasurementUnits.FILEUNITS_ASTRONOMICAL;
									break;
	
								case DrawingUnits.LightYears:
									measurementUnits = FileMeasurementUnits.FILEUNITS_LIGHTYEARS;
									break;
	
								case DrawingUnits.Parsecs:
									measurementUnits = FileMeasurementUnits.FILEUNITS_PARSECS;
									break;
							}
							break;

						default:
							measurementUnits = FileMeasurementUnits.FILEUNITS_AUTO;
							break;
					}

					// Only the header was needed, so the model is released before NONE is
					// reported.
					dxf.Dispose();

					resp = LECResponse.NONE;
				}
			}
			catch(Exception e)
			{
				LastError = e.Message;
				resp = LECResponse.Unknown_Error;
			}

			return resp;
		}
		
	    //file format is determined by looking at the file extension
		public LECResponse ReadFile( string fileName, double kFactor, FileMeasurementUnits importUnits, int flattening, bool getThreeD, ref bool hasDots, ref bool hasVectors, ref int numVectors)
		{
			LastError = "";
		
			try
			{

				// A missing file returns File_Not_Found with a localized message and leaves every
				// ref output as it was.
				if (!File.Exists(fileName))
				{
					LastError 			= LocStr.GetLocStr( 3450 ); //message 
                    return LECResponse.File_Not_Found;
				}
				
				DxfModel dxf = null;

				// Same case-insensitive extension test as GetVersion; an unsupported extension
				// returns FileType_Invalid with a localized message.
				if(Path.GetExtension(fileName.ToUpper()).CompareTo(".DWG")==0)
				{
					dxf = DwgReader.Read(fileName);
				}
				else if(Path.GetExtension(fileName.ToUpper()).CompareTo(".DXF")==0)
				{
					dxf = DxfReader.Read(fileName);
				}
				else
				{
					LastError = LocStr.GetLocStr( 2990 ); //the message
                    return LECResponse.FileType_Invalid;
				}

				// modelFactor converts drawing units to millimetres. INCHES uses 25.4, AUTO keeps
				// the raw coordinates, and FILEUNITS_filesize reads the header's InsUnits. Every
				// other importUnits value leaves 1.0.
				double modelFactor = 1.0;

				vectorList = new List<float>();
				coordinatesCollector = new CoordinatesCollector(this);

                switch (importUnits)
				{
					case FileMeasurementUnits.FILEUNITS_INCHES:
						modelFactor = 25.4;
						break;
	
					case FileMeasurementUnits.FILEUNITS_AUTO:  //AUTO means no conversion with dxf absolute values
						modelFactor = 1.0;
						break;
	
					case FileMeasurementUnits.FILEUNITS_filesize:
						// Example: a drawing whose InsUnits is Feet gives 25.4 * 12 = 304.8, so a
						// 2-unit line becomes 609.6 before kFactor is applied.
						switch(dxf.Header.InsUnits)
						{
							case DrawingUnits.Angstroms:
								modelFactor = 1e-7;
								break;
							
							case DrawingUnits.AstronomicalUnits:
								modelFactor = 1;
								break;
	
							case DrawingUnits.Centimeters:
								modelFactor = 10;
								break;
	
							case DrawingUnits.Feet:
								modelFactor = (25.4 * 12);
								break;
							
							case DrawingUnits.Gigameters:
								modelFactor = 1;
								break;
	
							case DrawingUnits.Inches:
								modelFactor = 25.4;
								break;
	
							case DrawingUnits.Kilometers:
								modelFactor = 1000 * 1000;
								break;
	
							case DrawingUnits.LightYears:
								modelFactor = 1;
								break;
							
							case DrawingUnits.Meters:
								modelFactor = 1000;
								break;
	
							case DrawingUnits.Microinches:
								modelFactor = 25.4 / 1000 /1000;
								break;
	
							case DrawingUnits.Microns:
								modelFactor = 0.001;
								break;
	
							case DrawingUnits.Miles:
								modelFactor = 1;
								break;
	
							case DrawingUnits.Millimeters:
								modelFactor = 1;
								break;
	
							case DrawingUnits.Mils:
								modelFactor = 0.001 * 25.4;
								break;
	
							case DrawingUnits.Nanometers:
								modelFactor = 1e-6;
								break;
							
							case DrawingUnits.Parsecs:
								modelFactor = 1;
								break;
							
							case DrawingUnits.Unitless:
								modelFactor = 1;
								break;
							
							case DrawingUnits.Yards:
								modelFactor = 25.4 * 36;
								break;
	
							case DrawingUnits.Hectometers:
								modelFactor = 100000;
								break;
							
							case DrawingUnits.Dekameters:
								modelFactor = 10000;
								break;
							
							case DrawingUnits.Decimeters:
								modelFactor = 100;
								break;
						}
						break;
				}

				// The flags are reset before drawing so that only this file can set them; ThreeD
				// carries the caller's choice into the drawing stage.
				vectorList.Clear();
				HasDots = false;
				HasVectors = false;
				ThreeD = getThreeD;

                // Scales X and Y by modelFactor * kFactor and leaves Z unscaled; e.g. INCHES with
                // kFactor 2 maps x = 1 to 50.8.
                Matrix4D transformationMatrix = new Matrix4D(modelFactor * kFactor, 0, 0, 0,
                                                                 0, modelFactor * kFactor, 0, 0,
                                                                 0, 		 	 0,  1, 0,
                                                                 0, 			 0,  0, 1);

				// flattening is cast to short, so it must fit that range; the arc segment count is
				// raised to at least 3 by NoOfArcLineSegmentsMinimum.
				short noOfArcLineSegments = (short)flattening;
				short noOfSplineLineSegments = 3;  //default
				// Turns off line types, hatches, images, frozen or disabled layers and
				// construction points, and keeps text as text where possible.
				GraphicsConfig cfg = new GraphicsConfig( Color.White );
				cfg.ApplyLineType 						= false;
                cfg.CorrectColorForBackgroundColor = false;
				cfg.DisplayLineTypeElementShapes 		= false;
				cfg.DrawHatchPatterns 					= false;
				cfg.DrawImageFrame 						= false;
				cfg.DrawImages 							= false;
				cfg.HatchOverflowHandling 				= HatchOverflowHandling.CutToHatchBounds;
                cfg.MultiLineAttributeHandling = WW.Cad.Drawing.MultiLineAttributeHandling.CommonPropertiesAndLineInfo;
				cfg.NoOfArcLineSegments 				= noOfArcLineSegments;
				cfg.NoOfArcLineSegmentsMinimum 			= 3;  //override the flattening setting if user set it < 3
				cfg.NoOfSplineLineSegments 				= noOfSplineLineSegments;
				cfg.ShapeFlattenEpsilon 				= 20;  //default
				cfg.ShapeFlattenEpsilonForBoundsCalculation = 20;  //default
				cfg.ShowDimensionDefinitionPoints 		= false;
				cfg.ShowDisabledLayers 					= false;
				cfg.ShowFrozenLayers 					= false;
				cfg.ShowHatchBoundaries 				= false;
				cfg.ShowSplineApproximationPoints 		= false;
				cfg.ShowSplineControlPoints 			= false;
				cfg.ShowSplineInterpolatedPoints 		= false;
				cfg.ShowTextAlignmentPoints 			= false;
				cfg.TryDrawingTextAsText 				= true;
				cfg.UseSortEntsTables 					= false;
				cfg.UseSpatialFilters 					= false;
				
				ModelSpace ms = new ModelSpace( dxf, cfg, transformationMatrix );
			
				DxfMessage[]	validateMsgs;
				// A model that fails validation is disposed and File_Service_Error is returned.
				// LastError holds a generic localized text unless the validator produced messages,
				// which GetDXFMessageString then formats.
				if ( ! dxf.Validate( out validateMsgs ) ) 
				{
					dxf.Dispose();
					LastError = LocStr.GetLocStr( 812 );
					if ( validateMsgs != null && validateMsgs.Length > 0 )
					{
						LastError = GetDXFMessageString( validateMsgs );
					}
                    return LECResponse.File_Service_Error;
				}

				// Draws the active layout's entities first; the vector count afterwards tells
				// whether this produced anything.
				WireframeGraphicsFactoryUtil.CreateDrawables( coordinatesCollector, cfg, dxf, dxf.ActiveLayout, dxf.ActiveLayout.Entities, transformationMatrix);

				// When the active layout gave no vectors, drawing is tried again through the
				// overload that takes only the model.
				if ( vectorList.Count == 0 )
				{
					WireframeGraphicsFactoryUtil.CreateDrawables( coordinatesCollector, cfg, dxf, transformationMatrix);
				}
				//dispose of the docs
				dxf.Dispose();

				// numVectors is the number of floats in the list, and it is written even when the
				// empty-list failure below follows.
				numVectors  = vectorList.Count;
				
                // No geometry at all returns File_Breached_Failure, with the validator's messages
                // as the reason when there were any.
                if (this.vectorList.Count == 0)
                {
                    LastError = LocStr.GetLocStr(812);
                    if (validateMsgs != null && validateMsgs.Length > 0)
                    {
                        LastError = GetDXFMessageString(validateMsgs);
                    }
                    return LECResponse.File_Breached_Failure;
                }
                // The ref flags are written only on this success path.
                hasDots = this.HasDots;
                hasVectors = this.HasVectors;

                return LECResponse.NONE;
			} // end try
			catch(Exception e)
			{
				// Any exception from the readers or from drawing becomes Unknown_Error, with its
				// message in LastError.
				LastError = e.Message;
                return LECResponse.Unknown_Error;
            }
        }

		/// <summary>
		/// Returns a copy, so changes made by the caller do not reach the filter's list; vectorList
		/// must already exist, and only ReadFile creates it.
		/// </summary>
		public float[] GetVectorList()
		{
			return	vectorList.ToArray();
		}
		
		#endregion	//Methods

		/// <summary>
		/// Builds one line per Error or Fatal message: the localized severity, a colon and the
		/// status. Ignorable and Info entries are skipped but still counted. Once count passes 10,
		/// a final line gives how many remain; e.g. 15 messages stop after the 11th with "+ 4" and
		/// the localized more-messages text.
		/// </summary>
		private string GetDXFMessageString( DxfMessage[] messages )
		{
			string message = "";
			string severity = "";
			int count = 0;

			foreach ( DxfMessage m in messages )
			{
				count++;

				switch ( m.Severity )
				{
					case Severity.Ignorable:
					case Severity.Info:
						continue;
					
					case Severity.Error:
						severity = LocStr.GetLocStr( 2154 );		//"Error"
						break;
						
					case Severity.Fatal:
						severity = LocStr.GetLocStr( 140 );		//"Fatal"
						break;
				}
				
				message = message + severity + ": " + System.Convert.ToString( m.Status ) + "\r\n";
				
				if ( count > 10 )
				{
					message = message + "+ " + System.Convert.ToString( messages.Length - count ) + " " + LocStr.GetLocStr( 4368 );		//"more messages"
					break;
				}
			}

			return message;
		}


	}	// end DXFDWGFilter

}	// end CalriNo.MarkerLib.NET
