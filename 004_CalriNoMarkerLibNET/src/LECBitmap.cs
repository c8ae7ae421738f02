using System;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Drawing.Imaging;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;
using WW.Math;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// WinLase Bitmap or Array object
	/// </summary>
	[DefaultProperty("ObjectName")]
	public sealed class LECBitmap : LECGraphic
	{
		//LEC Definitions
		private byte[] pixelData;									// pixel data (from LEC_SIZE locations)

		private float originalPitch = 30f;							// original resolution
		private int originalXDpi = 96;     
		private int originalYDpi = 96;										
		private Size originalBitmapSize = new Size(0,0);

		private Size outputBitmapSize = new Size(0,0);		
		private RasterMode rasterScanMode;							// raster scan mode
		private BitmapPixelMode pixelMode;							// pixel mode that pixel is drawn in
		private BitmapPixelDepth pixelDepth = BitmapPixelDepth.BitmapPixelDepth2;		// pixel depth
		private bool invertPixels = false;							// make values opposite
		private int cornerColor = 0;								// color to make corner (non bitmap) pixels
		private int threshold = 128;									// threshold for turning pixels on in BW mode

		private float horizontalPitch = 30f;						// horizontal pitch
		private double partRadius = 1;								// radius of the partial circle to draw around each pixel, 1=no partial					// the value is in LEUNits: 10.0 LEUnits = 1 mm
		private bool resetIndexer = false;							// home the indexer at start of read
		private int indexerSpeed = 1000;							// speed at which to move to the indexed location		// the value is in LEUnits/sec, changed from WWUnits to LEUnits for version 7.0
		private int indexerDelay = 0;								// how long to pause after moving to the indexer location before scanning across
		private int indexerHome = 0;								// indexer home position (relative to Position0)	 // the value is in LEUnits, changed from WWUnits to LEUnits for version 7.0

		/// <summary>
		/// Constructs a new bitmap object for the given parent job.
		/// </summary>
		/// <param name="owner">parent job</param>
		public LECBitmap(LECJob owner) : base(owner){}
		
		/// <summary>
		/// Gets the name of the type of the object.
		/// </summary>
		/// <returns>name of type of the object</returns>
		public override string GetTypeName()
		{
			// The type name is a localized string looked up by its numeric ID.
			return LocStr.GetLocStr(926);
		}
		/// <summary>
		/// Gets the key of the image representing this object in the object list view.
		/// </summary>
		[Browsable(false)]
		public override string ImageKey
		{
			get 
			{
				return "bitmapimage";
			}	
		}
			
		/// <summary>
		/// Used to get or set the Name of this LECObject in the LECJob.
		/// </summary>
		[GlobalizedCategoryAttribute("CAT1,926")]
		public override string ObjectName
		{
			get 
			{
				return objName;
			}
			set 
			{
				objName = value;
			}
		}

		/// <summary>
		/// Used to get or set the Source File Name of the Bitmap.
		/// </summary>
		[GlobalizedCategoryAttribute("CAT1,926")]		
		public override string SourceFileName
		{
			get 
			{
				return sourceFileName;
			}
			set 
			{
				sourceFileName = value;
			}
		}
		/// <summary>
		/// Used to get or set the pixel data of the Bitmap.
		/// </summary>
		[Browsable(false)]
		internal byte[] PixelData
		{
			get 
			{
				return pixelData;
			}
			set 
			{
				pixelData = value;
			}
		}
		/// <summary>
		/// Used to get or set the OriginalPitch of the Bitmap.
		/// </summary>
		[GlobalizedCategoryAttribute("CAT1,926")]				
		[Browsable(true)]
		[ReadOnly(false)]
		[Description("3879")]
		[DisplayName("3879")]
		[TypeConverter(typeof(FloatDimensionConverter))]
		public float OriginalPitch
		{
			get 
			{
				return originalPitch;
			}
		}
		
		/// <summary>
		/// Used to get or set the OriginalXDPI of the Bitmap.
		/// </summary>
		[GlobalizedCategoryAttribute("CAT1,926")]		
		[Browsable(true)]
		[DisplayName("3859")]
		[ReadOnly(false)]
		[Description("3859")]
		public int OriginalXDpi
		{
			get 
			{
				return originalXDpi;
			}
		}
		/// <summary>
		/// Used to get or set the OriginalYDPI of the Bitmap.
		/// </summary>
		[Browsable(false)]
		public int OriginalYDpi
		{
			get 
			{
				return originalYDpi;
			}
		}
		/// <summary>
		/// Used to get or set the OriginalSize of the Bitmap.
		/// </summary>
		[Browsable(false)]
		internal Size OriginalBitmapSize
		{
			get 
			{
				return originalBitmapSize;
			}
			set 
			{
				originalBitmapSize = value;
			}
		}
		
		/// <summary>
		/// Used to get or set the OriginalSize of the Bitmap.
		/// </summary>
		[GlobalizedCategoryAttribute("CAT1,926")]
		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("3860")]
		[Description("3860")]
		public string OriginalSize
		{
			get 
			{
				return Convert.ToString(originalBitmapSize.Width) + " x " + Convert.ToString(originalBitmapSize.Height);
			}
		}
		/// <summary>
		/// Gets the OutputDpi of the Bitmap.
		/// </summary>
		[GlobalizedCategoryAttribute("CAT1,926")]
		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("3872")]
		[Description("3872")]
		public int OutputDpi
		{
			get 
			{
				// Rounds to the nearest whole DPI by adding 0.5 before truncating; 25400 per inch
				// means the pitch is read in micrometres. Example: pitch 30 gives 25400/30 =
				// 846.67, plus 0.5, giving 847. Pitch 254 gives exactly 100. This reads
				// HorizontalPitch, so on TL3 it follows the polygon profile's pixel pitch, not the
				// stored field.
				return (int)((25400d/this.HorizontalPitch)+0.5);
			}
		}
		/// <summary>
		/// Used to get or set the OutputSize of the Bitmap, in pixels.
		/// </summary>
		[Browsable(false)]
		internal Size OutputBitmapSize
		{
			get 
			{
				// The pixel count is the object size divided by the pitch, truncated toward zero,
				// so a partial pixel at the edge is dropped. Example: width 3005 at pitch 30 gives
				// 100.16, stored as 100. The result is recomputed on every read, so it always
				// tracks the current ObjectSize and pitch.
				outputBitmapSize.Width = (int)(ObjectSize.Width/HorizontalPitch);
				outputBitmapSize.Height = (int)(ObjectSize.Height/HorizontalPitch);
				return outputBitmapSize;
			}
		}
	
		/// <summary>
		/// Used to get or set the OutputSize of the Bitmap.
		/// </summary>
		[GlobalizedCategoryAttribute("CAT1,926")]		
		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("3861")]
		[Description("3861")]
		public string OutputSize
		{
			get 
			{
				Size outputSize = this.OutputBitmapSize;
				// The width comes from the copy taken above, and the height comes from a second
				// read of OutputBitmapSize; both reads compute from the same ObjectSize and pitch.
				return Convert.ToString(outputSize.Width) + " x " + Convert.ToString(this.OutputBitmapSize.Height);
			}
		}
		/// <summary>
		/// Used to get or set the notes for this LECObject.
		/// </summary>
		[GlobalizedCategoryAttribute("CAT1,926")]
		public override string Notes
		{
			get 
			{
				return objNotes;
			}
			set 
			{
				objNotes = value;
			}
		}
		/// <summary>
		/// Used to get or set the RasterScanMode of the Bitmap.
		/// </summary>
		[GlobalizedCategoryAttribute("CAT2,4234")]		
		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("3845")]
		[Description("3845")]
		[TypeConverter(typeof(RasterModeConverter))]
		public RasterMode RasterScanMode
		{
			get 
			{
				// On these models the stored mode is ignored and RasterMode0 is always reported.
				// Output and saved data therefore show RasterMode0 whatever the field holds.
				switch (LECLibrary.ProductCode)
				{
					case WinLaseProductCode.ModelPL:
					case WinLaseProductCode.ModelTL3:
					case WinLaseProductCode.ModelPSL:
					case WinLaseProductCode.ModelSL:
					case WinLaseProductCode.ModelL:
					case WinLaseProductCode.ModelIM:
					case WinLaseProductCode.ModelGLS:
						return RasterMode.RasterMode0;
					default:
						return rasterScanMode;
				}
			}
			set 
			{
				// The same model list as the getter. Keep the two switches in step, or a saved
				// value will differ from what is reported.
				switch (LECLibrary.ProductCode)
				{
					case WinLaseProductCode.ModelPL:
					case WinLaseProductCode.ModelTL3:
					case WinLaseProductCode.ModelPSL:
					case WinLaseProductCode.ModelSL:
					case WinLaseProductCode.ModelL:
					case WinLaseProductCode.ModelIM:
					case WinLaseProductCode.ModelGLS:
						rasterScanMode = RasterMode.RasterMode0;
						break;
					default:
						rasterScanMode = value;
						break;
				}
			}
		}	
		/// <summary>
		/// Used to get or set the PixelMode of the Bitmap.
		/// </summary>
		[GlobalizedCategoryAttribute("CAT2,4234")]			
		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("3840")]
		[Description("3840")]
		[TypeConverter(typeof(BitmapPixelModeConverter))]
		public BitmapPixelMode PixelMode
		{
			get 
			{
				// TL3 is checked first and always reports BolderDotMode. The other listed models
				// always report NormalPixelMode. Only the default case returns the stored mode.
				switch (LECLibrary.ProductCode)
				{
					case WinLaseProductCode.ModelTL3:
						return BitmapPixelMode.BolderDotMode;	//fixed to BolderDot
					case WinLaseProductCode.ModelPL:
					case WinLaseProductCode.ModelPSL:
					case WinLaseProductCode.ModelSL:
					case WinLaseProductCode.ModelL:
					case WinLaseProductCode.ModelIM:
					case WinLaseProductCode.ModelGLS:
						return BitmapPixelMode.NormalPixelMode;
					default:
						return pixelMode;
				}
			}
			set 
			{
				// This mirrors the getter's model list. The stored field is forced so that it
				// matches what the getter reports.
				switch (LECLibrary.ProductCode)
				{
					case WinLaseProductCode.ModelTL3:
						pixelMode =  BitmapPixelMode.BolderDotMode;	//fixed to BolderDot
						break;
					case WinLaseProductCode.ModelPL:
					case WinLaseProductCode.ModelPSL:
					case WinLaseProductCode.ModelSL:
					case WinLaseProductCode.ModelL:
					case WinLaseProductCode.ModelIM:
					case WinLaseProductCode.ModelGLS:
						pixelMode = BitmapPixelMode.NormalPixelMode;
						break;
					default:
						pixelMode = value;
						break;
				}
			}
		}	
		/// <summary>
		/// Used to get or set the PixelDepth of the Bitmap.
		/// </summary>
		[GlobalizedCategoryAttribute("CAT2,4234")]			
		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("3869")]
		[Description("3869")]
		[TypeConverter(typeof(BitmapPixelDepthConverter))]
		public BitmapPixelDepth PixelDepth
		{
			get 
			{
				// TL3 is absent here, so unlike the scan and pixel modes, TL3 keeps a selectable
				// pixel depth. ManageBrowsableProps shows PixelDepth for TL3 to match.
				switch (LECLibrary.ProductCode)
				{
					case WinLaseProductCode.ModelPL:
					case WinLaseProductCode.ModelPSL:
					case WinLaseProductCode.ModelSL:
					case WinLaseProductCode.ModelL:
					case WinLaseProductCode.ModelIM:
					case WinLaseProductCode.ModelGLS:
						return BitmapPixelDepth.BitmapPixelDepth1;
					default:
						return pixelDepth;
				}
			}
			set 
			{
				// This must list the same models as the getter above.
				switch (LECLibrary.ProductCode)
				{
					case WinLaseProductCode.ModelPL:
					case WinLaseProductCode.ModelPSL:
					case WinLaseProductCode.ModelSL:
					case WinLaseProductCode.ModelL:
					case WinLaseProductCode.ModelIM:
					case WinLaseProductCode.ModelGLS:
						pixelDepth = BitmapPixelDepth.BitmapPixelDepth1;
						break;
					default:
						pixelDepth = value;
						break;
				}
			}
		}
		/// <summary>
		/// Used to get or set the Threshold of the Bitmap.
		/// </summary>
		[GlobalizedCategoryAttribute("CAT2,4234")]			
		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("2464")]
		[Description("2464")]
		public int Threshold
		{
			get 
			{
				return threshold;
			}
			set 
			{
				// Values outside 0 to 255 are ignored, and the old value stays. The range matches
				// one byte of grey level.
				if (value > 255 || value < 0)
				{
					return;
				}
				threshold = value;
			}
		}
		/// <summary>
		/// Used to get or set the InvertPixels of the Bitmap.
		/// </summary>
		[GlobalizedCategoryAttribute("CAT2,4234")]			
		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("459")]
		[Description("459")]
		[TypeConverter(typeof(BooleanYesNoConverter))]
		public bool InvertPixels
		{
			get 
			{
				return invertPixels;
			}
			set 
			{
				invertPixels = value;
				// The draw flag is set so the next redraw picks up the inverted pixels. DrawList
				// clears this flag after drawing.
				InvalidFlags |= ObjInvalidFlags.Draw;
			}
		}
		/// <summary>
		/// Used to get or set the CornerColor of the Bitmap.
		/// </summary>
		[GlobalizedCategoryAttribute("CAT2,4234")]			
		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("1552")]
		[Description("1552")]
		public int CornerColor
		{
			get 
			{
				return cornerColor;
			}
			set 
			{
				// The same 0 to 255 byte range as Threshold. Out-of-range values leave the colour
				// unchanged and do not mark the object for redraw.
				if (value > 255 || value < 0)
				{
					return;
				}
				cornerColor = value;
				InvalidFlags |= ObjInvalidFlags.Draw;
			}
		}
		/// <summary>
		/// Used to get or set the HorizontalPitch of the Bitmap.
		/// </summary>
		[GlobalizedCategoryAttribute("CAT2,4234")]			
		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("3839")]
		[Description("3839")]
		[TypeConverter(typeof(FloatDimensionConverter))]
		public float HorizontalPitch
		{
			get 
			{
				// On TL3 the pitch always comes from the parent job's polygon profile, so the
				// stored horizontalPitch is never returned there. This needs ParentJob and its
				// PolygonProfile to be set on that model.
				if (LECLibrary.ProductCode == WinLaseProductCode.ModelTL3)	//TL3: horizontal resolution restricted to polygon pixel resolution (in current Polygon profile)
				{
					return (float)ParentJob.PolygonProfile.PixelPitch;
				}
				else
				{
					return horizontalPitch;
				}
			}
			set 
			{
				// Values outside 1 to 10000 are dropped without notice, and the old pitch stays.
				// This also applies to values read from a file through PropertyFromBytes.
				if (value > 10000f || value < 1f) // start at 1u resolution
				{
					return;
				}
				// On TL3 a valid value is accepted but never stored, because the getter reads the
				// profile pitch instead.
				if (LECLibrary.ProductCode == WinLaseProductCode.ModelTL3)	//TL3: horizontal resolution restricted to polygon pixel resolution (in current Polygon profile)
				{
				}
				else
				{
					horizontalPitch = value;
				}
			}
		}
		/// <summary>
		/// Get or set the VerticalPitch of the Bitmap.
		/// </summary>
		[GlobalizedCategoryAttribute("CAT2,4234")]			
		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("3838")]
		[Description("3838")]
		[TypeConverter(typeof(FloatDimensionConverter))]
		public float VerticalPitch
		{
			get 
			{
				// The vertical pitch has no field of its own; it always equals the horizontal
				// pitch, so output pixels stay square.
				return this.HorizontalPitch;
			}
			set 
			{
				// The TL3 check comes before the range check, so on TL3 every value is ignored.
				if (LECLibrary.ProductCode == WinLaseProductCode.ModelTL3)
				{
					return;
				}
				if (value > 10000f || value < 1f) // start at 1u resolution
				{
					return;
				}
				// Setting the vertical pitch writes the shared horizontalPitch field, so whichever
				// pitch is set last wins, both on load and in CopyAsDefault.
				horizontalPitch = value;
			}
		}
		/// <summary>
		/// Used to get or set the PartRadius of the Bitmap.
		/// </summary>
		[GlobalizedCategoryAttribute("CAT4,926")]			
		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("1590")]
		[Description("1590")]
		[TypeConverter(typeof(DoubleDimensionConverter))]
		public double PartRadius
		{
			get 
			{
				return partRadius;
			}
			set 
			{
				// The accepted radius is 0.1 to 10000. The field comment gives 10 LEUnits = 1 mm,
				// so 10000 is 1000 mm. A value of 1 is the default and means no partial circle.
				if (value > 10000d || value < 0.1) // radius from .1 to 10000
				{
					return;
				}
				partRadius = value;
			}
		}
		/// <summary>
		/// Used to get or set the ResetIndexer of the Bitmap.
		/// </summary>
		[GlobalizedCategoryAttribute("CAT4,926")]			
		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("4064")]
		[Description("4064")]
		[TypeConverter(typeof(BooleanYesNoConverter))]
		public bool ResetIndexer
		{
			get 
			{
				return resetIndexer;
			}
			set 
			{
				resetIndexer = value;
			}
		}
		/// <summary>
		/// Used to get or set the IndexerSpeed of the Bitmap.
		/// </summary>
		[GlobalizedCategoryAttribute("CAT4,926")]			
		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("1480")]
		[Description("1480")]
		public int IndexerSpeed
		{
			get 
			{
				return indexerSpeed;
			}
			set 
			{
				// The speed is in LEUnits per second and must be 1 to 10000. Zero is rejected, so
				// the speed is never zero.
				if (value > 10000 || value < 1) // speeds from 1 to 10000
				{
					return;
				}
				indexerSpeed = value;
			}
		}
		/// <summary>
		/// Used to get or set the IndexerDelay of the Bitmap.
		/// </summary>
		[GlobalizedCategoryAttribute("CAT4,926")]			
		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("3084")]
		[Description("3084")]
		public int IndexerDelay
		{
			get 
			{
				return indexerDelay;
			}
			set 
			{
				// The delay is in milliseconds, from 0 to 655000, which is 655 s.
				if (value < 0 || value > 655000)	// from 0 - 655000 ms (655 sec)
				{
					return;
				}
				indexerDelay = value;
			}
		}
		/// <summary>
		/// Used to get or set the IndexerHome of the Bitmap.
		/// For v7.0, changed from TransformOffset (in WWUnits) to LEUnits
		/// </summary>
		[GlobalizedCategoryAttribute("CAT4,926")]			
		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("1482")]
		[Description("1482")]
		public int IndexerHome
		{
			get 
			{
				return indexerHome;
			}
			set 
			{
				// The position must fit a signed 16-bit value, -32768 to 32767 LEUnits, relative
				// to Position0.
				if (value > 32767 || value < -32768) // positions from -32768 to 32767
				{
					return;
				}
				indexerHome = value;
			}
		}
		/// <summary>
		/// The number of properties in the Class LECBitmap - modify if you add or delete properties
		/// </summary>
		protected override int NumProperties(int ACount)
		{
			// One count per property written in PropertiesToBytes. The 13 entries here must match
			// the 13 GetPropertyHeaders calls, or the header table size will be wrong.
			ACount += 1; // horizontal pitch
			ACount += 1; // vertical pitch
			ACount += 1; // raster scan mode
			ACount += 1; // pixel mode
			ACount += 1; // pixel depth
			ACount += 1; // inverted pixels
			ACount += 1; // corner color
			ACount += 1; // threshold
			ACount += 1; // part radius
			ACount += 1; // reset indexer
			ACount += 1; // indexer speed
			ACount += 1; // indexer delay
			ACount += 1; // indexer home
			return base.NumProperties(ACount);
		}
		/// <summary>
		/// Set the WinLase properties from the byte array.
		/// </summary>
		/// <param name="byteArray"></param>
		/// <param name="propRecord"></param>
		protected override LECResponse PropertyFromBytes(ref byte[] byteArray, ref LECPropertyHeader propRecord)
		{
			// Each property is matched by its saved name string. Unknown names fall through to the
			// base class.
			if (propRecord.propertyName.Equals("PixelData"))
			{
				// A zero-size record leaves the current pixelData as it is, whether null or an
				// earlier array. The data is copied into a new array, so the input buffer can be
				// reused.
				if (propRecord.size > 0)
				{
					int readSize = propRecord.size;
					pixelData = new byte[readSize];
					Buffer.BlockCopy(byteArray, (int)propRecord.dataOffset, pixelData, 0, (int)propRecord.size);
				}
				return LECResponse.R_OK;
			}
			else if (propRecord.propertyName.Equals("OriginalHeight"))
			{
				// The original size, DPI and pitch are written straight to fields, with no range
				// check. These properties have no setters.
				this.originalBitmapSize.Height = BitConverter.ToInt32(byteArray, (int)propRecord.dataOffset);
				return LECResponse.R_OK;
			}
			else if (propRecord.propertyName.Equals("OriginalWidth"))
			{
				this.originalBitmapSize.Width = BitConverter.ToInt32(byteArray, (int)propRecord.dataOffset);
				return LECResponse.R_OK;
			}
			else if (propRecord.propertyName.Equals("OriginalXDpi"))
			{
				originalXDpi = BitConverter.ToInt32(byteArray, (int)propRecord.dataOffset);
				return LECResponse.R_OK;
			}
			else if (propRecord.propertyName.Equals("OriginalYDpi"))
			{
				originalYDpi = BitConverter.ToInt32(byteArray, (int)propRecord.dataOffset);
				return LECResponse.R_OK;
			}
			else if (propRecord.propertyName.Equals("OriginalPitch"))
			{
				originalPitch = BitConverter.ToSingle(byteArray, (int)propRecord.dataOffset);
				return LECResponse.R_OK;
			}
			else if (propRecord.propertyName.Equals("HorizontalPitch"))
			{
				// HorizontalPitch and VerticalPitch go through their setters, so range limits and
				// the TL3 rule apply. Both write the same field, so the one read last takes
				// effect.
				this.HorizontalPitch = BitConverter.ToSingle(byteArray, (int)propRecord.dataOffset);
				return LECResponse.R_OK;
			}
			else if (propRecord.propertyName.Equals("VerticalPitch"))
			{
				this.VerticalPitch = BitConverter.ToSingle(byteArray, (int)propRecord.dataOffset);
				return LECResponse.R_OK;
			}
			else if (propRecord.propertyName.Equals("RasterScanMode"))
			{
				// The mode, depth and range values go through their setters. A saved value that
				// the current model forces, or that lies out of range, is replaced or dropped on
				// load.
				RasterScanMode = (RasterMode)(BitConverter.ToInt32(byteArray, (int)propRecord.dataOffset));
				return LECResponse.R_OK;
			}
			else if (propRecord.propertyName.Equals("PixelMode"))
			{
				PixelMode = (BitmapPixelMode)(BitConverter.ToInt32(byteArray, (int)propRecord.dataOffset));
				return LECResponse.R_OK;
			}
			else if (propRecord.propertyName.Equals("PixelDepth"))
			{
				PixelDepth = (BitmapPixelDepth)(BitConverter.ToInt32(byteArray, (int)propRecord.dataOffset));
				return LECResponse.R_OK;
			}
			else if (propRecord.propertyName.Equals("InvertPixels"))
			{
				InvertPixels = (BitConverter.ToBoolean(byteArray, (int)propRecord.dataOffset));
				return LECResponse.R_OK;
			}
			else if (propRecord.propertyName.Equals("CornerColor"))
			{
				CornerColor = (BitConverter.ToInt32(byteArray, (int)propRecord.dataOffset));
				return LECResponse.R_OK;
			}
			else if (propRecord.propertyName.Equals("Threshold"))
			{
				Threshold = (BitConverter.ToInt32(byteArray, (int)propRecord.dataOffset));
				return LECResponse.R_OK;
			}
			else if (propRecord.propertyName.Equals("BitmapPartRadius"))
			{
				// The saved name is "BitmapPartRadius", not the property name; it must match the
				// name written in PropertiesToBytes.
				PartRadius = (double)(BitConverter.ToDouble(byteArray, (int)propRecord.dataOffset));
				return LECResponse.R_OK;
			}
			else if (propRecord.propertyName.Equals("ResetIndexer"))
			{
				ResetIndexer = (BitConverter.ToBoolean(byteArray, (int)propRecord.dataOffset));
				return LECResponse.R_OK;
			}
			else if (propRecord.propertyName.Equals("IndexerSpeed"))
			{
				IndexerSpeed = (BitConverter.ToInt32(byteArray, (int)propRecord.dataOffset));
				return LECResponse.R_OK;
			}
			else if (propRecord.propertyName.Equals("IndexerDelay"))
			{
				IndexerDelay = (BitConverter.ToInt32(byteArray, (int)propRecord.dataOffset));
				return LECResponse.R_OK;
			}
			else if (propRecord.propertyName.Equals("IndexerHome"))
			{
				IndexerHome = (BitConverter.ToInt32(byteArray, (int)propRecord.dataOffset));
				return LECResponse.R_OK;
			}
			return base.PropertyFromBytes(ref byteArray, ref propRecord);
		}
		/// <summary>
		/// Transfers the properties of the instance into a byte[] starting at jumpTableStart and propertiesStart respectively.
		/// </summary>
		/// <param name="byteArray">the data array that holds all inserted bytes</param>
		/// <param name="jumpTableStart">the position in the data array where to start saving property headers</param>
		/// <param name="propertiesStart">the position in the data array where to save property values</param>
		/// <param name="numProperties">the returned length of the byte array</param>
		protected override int PropertiesToBytes(ref byte[] byteArray, ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
		{
			byte[] source;
			// An empty type name is passed with every header here.
			string TypeName = "";
			// Values are read through the getters, so model-forced modes and the TL3 profile pitch
			// are what get saved. VerticalPitch and HorizontalPitch both write the same value.
			source = BitConverter.GetBytes(this.VerticalPitch);
			objutils.GetPropertyHeaders(ref byteArray, TypeName, "VerticalPitch", ref source, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			source = BitConverter.GetBytes(HorizontalPitch);
			objutils.GetPropertyHeaders(ref byteArray, TypeName, "HorizontalPitch", ref source, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			source = BitConverter.GetBytes((int)RasterScanMode);
			objutils.GetPropertyHeaders(ref byteArray, TypeName, "RasterScanMode", ref source, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			source = BitConverter.GetBytes((int)PixelMode);
			objutils.GetPropertyHeaders(ref byteArray, TypeName, "PixelMode", ref source, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			source = BitConverter.GetBytes((int)PixelDepth);
			objutils.GetPropertyHeaders(ref byteArray, TypeName, "PixelDepth", ref source, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			source = BitConverter.GetBytes(InvertPixels);
			objutils.GetPropertyHeaders(ref byteArray, TypeName, "InvertPixels", ref source, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			source = BitConverter.GetBytes((int)CornerColor);
			objutils.GetPropertyHeaders(ref byteArray, TypeName, "CornerColor", ref source, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			source = BitConverter.GetBytes(Threshold);
			objutils.GetPropertyHeaders(ref byteArray, TypeName, "Threshold", ref source, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			source = BitConverter.GetBytes(PartRadius);
			objutils.GetPropertyHeaders(ref byteArray, TypeName, "BitmapPartRadius", ref source, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			source = BitConverter.GetBytes(ResetIndexer);
			objutils.GetPropertyHeaders(ref byteArray, TypeName, "ResetIndexer", ref source, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			source = BitConverter.GetBytes(IndexerSpeed);
			objutils.GetPropertyHeaders(ref byteArray, TypeName, "IndexerSpeed", ref source, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			source = BitConverter.GetBytes(IndexerDelay);
			objutils.GetPropertyHeaders(ref byteArray, TypeName, "IndexerDelay", ref source, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			source = BitConverter.GetBytes(IndexerHome);
			objutils.GetPropertyHeaders(ref byteArray, TypeName, "IndexerHome", ref source, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			// PixelData and the original size, DPI and pitch are not written here, though
			// PropertyFromBytes reads them. Those records come from elsewhere in the save path.
			return base.PropertiesToBytes(ref byteArray, ref jumpTableStart, ref propertiesStart, ref numProperties);
		}
		/// <summary>
		/// Sets the display names and the visibility of the properties of this object.
		/// </summary>
		/// <param name="e">property event arguments</param>
		public override void ManageBrowsableProps(LECPropertyEventArgs e)
		{
			// Each label gets the current unit or DPI suffix, so it is reset on every call to
			// follow the current display settings.
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("OriginalXDpi", LocStr.GetLocStr(3859) + LECLibrary.DisplayDPIString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("OriginalPitch", LocStr.GetLocStr(3879) + LECLibrary.DisplayUnitsString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("OriginalSize", LocStr.GetLocStr(3860) + " ( " + LocStr.GetLocStr(2595) + " )", ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("HorizontalPitch", LocStr.GetLocStr(3839) + LECLibrary.DisplayUnitsString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("VerticalPitch", LocStr.GetLocStr(3838) + LECLibrary.DisplayUnitsString, ref instanceProperties);					
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("OutputSize", LocStr.GetLocStr(3861) + " ( " + LocStr.GetLocStr(2595) + " )", ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("OutputDpi", LocStr.GetLocStr(3872) + LECLibrary.DisplayDPIString, ref instanceProperties);

			// Visibility follows the same model groups as the property getters, so hidden fields
			// are the ones the model forces.
			switch (LECLibrary.ProductCode)
			{
				case WinLaseProductCode.ModelPL:
				case WinLaseProductCode.ModelPSL:
				case WinLaseProductCode.ModelSL:
				case WinLaseProductCode.ModelL:
				case WinLaseProductCode.ModelIM:
				case WinLaseProductCode.ModelGLS:
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("OriginalPitch", true, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RasterScanMode", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PixelMode", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PixelDepth", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Threshold", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("HorizontalPitch", true, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("VerticalPitch", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("OutputDpi", true, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("OutputSize", true, ref instanceProperties);
					break;
				case WinLaseProductCode.ModelTL3:
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("OriginalPitch", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RasterScanMode", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PixelMode", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PixelDepth", true, ref instanceProperties);	// both modelTL3's, normal and enhanced, support extended entry
					// Threshold is shown only when PixelDepth is not BitmapPixelDepth2. This reads
					// the getter, so it follows the model rule.
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Threshold", (PixelDepth != BitmapPixelDepth.BitmapPixelDepth2), ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("HorizontalPitch", false, ref instanceProperties);	// auto-set, read only
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("VerticalPitch", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("OutputDpi", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("OutputSize", true, ref instanceProperties);
					break;
				default: 
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("OriginalPitch", true, ref instanceProperties);
					// The raster mode field is shown only when extended raster mode is enabled in
					// the library instance.
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RasterScanMode", LECLibrary.Instance.ExtendedRasterModeEnabled, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PixelMode", true, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PixelDepth", true, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Threshold", (PixelDepth != BitmapPixelDepth.BitmapPixelDepth2), ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("HorizontalPitch", true, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("VerticalPitch", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("OutputDpi", true, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("OutputSize", true, ref instanceProperties);
					break;
			}
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("InvertPixels", true, ref instanceProperties);
			// The corner colour is shown only for rotations other than 0, 90, 180 and 270, where
			// the rotated image leaves corner areas outside the bitmap. The test uses exact
			// equality, so 90.0001 counts as non-square.
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CornerColor", ((ObjectRotation != 0.0d)
				&&(ObjectRotation != 90.0d)&&(ObjectRotation != 180.0d)&&(ObjectRotation != 270.0d)), ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PartRadius", false, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ResetIndexer", false, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("IndexerSpeed", false, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("IndexerDelay", false, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("IndexerHome", false, ref instanceProperties);
			// A type-default object has no image, so the size and resolution fields are hidden.
			// This comes after the model switch so that it overrides it.
			if(IsDefault)
			{
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("OriginalSize", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("OriginalXDpi", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("OriginalPitch", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("OutputDpi", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("OutputSize", false, ref instanceProperties);
			}
			// The base call comes last, so base-class rules can still override the visibility set
			// here.
			base.ManageBrowsableProps(e);
		}
		/// <summary>
		/// Gets the type of the object. Internal use.
		/// </summary>
		/// <param name="objType">New type of the object.</param> 
		internal override void GetType(ref NativeObjID objType)
		{
			objType = CalriNo.LECDefinitions.NativeObjID.ARRAY;
		}
		/// <summary>
		/// Creates and returns a new LECBitmap encapsulated in a LECBase with all values set to its type specification defaults.
		/// This is memory effecient with respect to actual LECBitmap.
		/// </summary>
		/// <param name="parentJob">The LECJob in which the instance will be located.</param>
		/// <returns>The cloned instance of this LECBitmap with all values set to its type specification defaults.</returns>
		public override LECBase ShallowClone(LECJob parentJob)
		{
			// Only a new default object is made; no values are copied from this instance.
			return new LECBitmap(parentJob);
		}
		/// <summary>
		/// Creates a new LECBitmap of this instance with all values set to its type specification defaults.
		/// </summary>
		/// <returns>The cloned instance of this LECBitmap which has values reset to its type specification defaults.</returns>
		public override LECBase CloneAsDefault()
		{
			LECBase newObject =  new LECBitmap(ParentJob);
			newObject.CopyAsDefault(this);
			return newObject;
		}
		/// <summary>
		/// Copies the data of the specified LECBase into this instance as it's TypeDefaults.
		/// TypeDefaults are the default settings of the instance.
		/// </summary>
		/// <param name="obj">The LECBase whose data will be copied into this instance.</param>
		public override void CopyAsDefault(LECBase obj)
		{
			// Objects of another type are ignored, and the base-class values are not copied
			// either.
			LECBitmap newBitmap = obj as LECBitmap;
			if(newBitmap == null)
			{
				return;
			}
			// Pitch is copied first because it affects other settings. VerticalPitch then writes
			// the same field again.
			this.HorizontalPitch = newBitmap.HorizontalPitch;	//doing this first sicne it effects other settings
			this.VerticalPitch = newBitmap.VerticalPitch;
			this.RasterScanMode = newBitmap.RasterScanMode;
			this.PixelMode = newBitmap.PixelMode;
			this.PixelDepth = newBitmap.PixelDepth;
			this.InvertPixels = newBitmap.InvertPixels;
			this.CornerColor = newBitmap.CornerColor;
			this.Threshold = newBitmap.Threshold;
			this.PartRadius = newBitmap.PartRadius;
			this.ResetIndexer = newBitmap.ResetIndexer;
			this.IndexerSpeed = newBitmap.IndexerSpeed;
			this.IndexerDelay = newBitmap.IndexerDelay;
			this.IndexerHome = newBitmap.IndexerHome;

			base.CopyAsDefault(obj);
		}
		/// <summary>
		/// Initializes an array with the passed, new, bitmap-pixels.
		/// Internal use only.
		/// </summary>
		/// <param name="pixelList">List of new pixel values for the pixel array.</param>
		/// <param name="arraySize">Dimensions of the new pixel array.</param>
		internal override void SetPixels(ref byte[] pixelList, Size arraySize)
		{
			// A null list clears the pixel data but keeps the old original size and bounding
			// rectangle.
			if (pixelList == null)
			{
				PixelData = null;
			}
			else
			{
				PixelData = pixelList;
				this.originalBitmapSize = arraySize;
				// The bounding rectangle is rebuilt from the outline list, not from arraySize.
				this.boundingRectangle = drawingutils.GetBoundingRectF(this.OutlineList);
			}
		}
		/// <summary>
		///  	Internal use.
		/// </summary>
		internal override void GetExecuteTime()
		{
		}
		/// <summary>
		/// Gets the displaymode,indicating whether the Size or center position is to be displayed for current object, Internal use.
		/// </summary>
		/// <returns>Display mode</returns>
		internal override LECMark.ShowSizeMode GetSizeMode()
		{
			return LECMark.ShowSizeMode.Size;
		}
		/// <summary>
		/// Gets whether the object supports locking aspect ratio for scaling.
		/// </summary>
		/// <returns></returns>
		internal override bool CanShowLockAspectRatio()
		{
			//only application is allowed to select locket aspect on Array, else focus will continuously move between W and H fields for
			// scaling
			if (LECLibrary.ProductCode == WinLaseProductCode.ModelTL3)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		/// <summary>
		/// Chang the outlinelist of an object accordingly if an object is transformed with the passed transformation matrix.
		/// May be internal.
		/// </summary>
		/// <param name="transformMat">The transformation matrix that represents the form of transformation of the object.</param>
		internal override void TransformObjectOutline(ref WLMatrix transformMat)
		{
			if (transformMat == null)
				return;
			//transform outlines
			lecmath.TransformVectorList(transformMat, this.OutlineList);
			// The bounding rectangle must be rebuilt after the outline moves, or drawing and hit
			// tests will use the old extents.
			this.boundingRectangle = drawingutils.GetBoundingRectF(this.OutlineList);
		}
		/// <summary>
		/// Draws the bitmap into the graphics.
		/// </summary>
		/// <param name="memGraphics">The graphics to draw into.</param> 
		/// <param name="worldClipRectangle">The damaged rectangle of the graphics object in world coordingates.</param> 
		/// <param name="worldClientRectangle">The clientrectangle of the graphics object in world coordinates.</param> 
		/// <param name="listType">The type of list (fill or contour).</param> 
		/// <param name="listToDraw">The fill- or contour-list to draw.</param> 
		/// <param name="drawMode">Special drawing effect.</param> 
		internal override void DrawList(DBGraphics memGraphics,
			RectangleF worldClipRectangle,
			RectangleF worldClientRectangle,
			VectorlistType listType,
			float[] listToDraw,
			LECJob.SpecialDrawing drawMode)
		{
			// Without pixel data nothing is drawn, and the invalid flags stay set.
			if (pixelData == null)
			{
				return;
			}
			ImageAttributes imageAttributes = new ImageAttributes();
			float[] colorScales = objutils.GetColorMatrix(drawMode);
			imageAttributes.SetColorMatrix(colorScales);

			// Half offset puts pixel centres on the target grid, so scaled edges line up with the
			// bounding rectangle.
			memGraphics.g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Half;

			Bitmap bitmapData = objutils.SetPixelData(this.pixelData, this.originalBitmapSize, drawMode);
			BoundingRectF bbRect = BoundingRectangle.Clone();
			// Array cells draw into their own cell rectangle, not the object's bounding rectangle.
			if (drawMode == LECJob.SpecialDrawing.ArrayCell)
				bbRect = drawingBoundingRect.Clone();

			// The rectangle starts at Bottom, not Top, which fits world coordinates with the y
			// axis flipped. The coordinates are truncated to whole units.
			memGraphics.g.DrawImage(bitmapData, new Rectangle((int)bbRect.Left, 
				(int)bbRect.Bottom, 
				(int)bbRect.Width, 
				(int)bbRect.Height),
				0, 0, bitmapData.Width, bitmapData.Height,
				GraphicsUnit.Pixel,
				imageAttributes);
			// The bitmap is built anew on each draw, so it is disposed here to free its GDI
			// memory.
			bitmapData.Dispose();
			// Both draw and execution flags are cleared only after a successful draw.
			InvalidFlags &= ~ObjInvalidFlags.Draw;
			InvalidFlags &= ~ObjInvalidFlags.Execution;
		}
	}
}
