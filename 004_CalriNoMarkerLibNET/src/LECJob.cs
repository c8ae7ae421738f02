using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using CalriNo.LocalizedStrings;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using CalriNo.WinLaserSystem;

using Belvevo.Definitions;
using Belvevo.Utility;

using WW.Math;

using WW.Cad.Base;
using WW.Cad.Model.Entities;
using WW.Cad.Model;
using WW.Cad.Drawing.GDI;
using WW.Cad.Drawing;

using FontStyle = CalriNo.LocalizedStrings.FontStyle;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// LECJob is the main object representing a marking job
	/// </summary>
	[DefaultProperty("LayerColl")]
	public sealed partial class LECJob : GlobalizedObject, IDisposable
	{
		#region Internal fields used only by LECJob

		private PropertyDescriptorCollection instanceProperties;
		internal Matrix	convertWorldToScreenMatrix = new Matrix();	//	used for converting from world coordinates to screen coordinates
		internal Matrix	convertScreenToWorldMatrix = new Matrix();	//	used for converting from screen coordinates to world coordinates
		private Matrix  identityMatrix = new Matrix();				//  identity matrix to reset the world screen matix
		/// <summary>
		/// This flag defers the check until the job is marked, rather than recalculating on every
		/// change.
		/// </summary>
		private bool	motfEnabledInvalid = false;					//  Set flag to re-calculate if the motfCode is enabled when job is marked, to avoid unnecessary calculations.
		private DBGraphics memGraphics;								//  Graphics object used for drawing jobs to memory buffer to be displayed in the DrawingControl.
		private Control drawingControl = null;						//  The drawing surface we're drawing to
		private HitTestResult lastHitTestResult = HitTestResult.inside;
		private TransformMode dragRequest = TransformMode.none;
		private TransformMode dragResult = TransformMode.none;
		private LECMark hitObject;
		private LECSegment hitSegment;
		private LECSegment.SequenceLeadInOutType dragLeadType;
		private LayerCollection	layerCollection;									//  Collection of layers in the job.

		private DeviceConfigurationMode configMode;						//  Device configuration mode (full or partial).
		private bool alwaysUseDefaultLaser;
		private BaseConfiguration lastExecutedLaser;
		private LaserConfig currentLaser = new LaserConfig();			//  Job specific laser configuration.
		private bool alwaysUseDefaultDeflectionSystem;
		private LensConfig currentLens = new LensConfig();				//  Job specific lens configuration.
		private LensConfig originalLens;								//  Lens configuration of the physical hardware. Since the user can alter the Job lens the Job lens may not match the hardware.
		private BaseConfiguration lastExecutedLens;
		private bool alwaysUseDefaultMotion;
		private MotionConfig currentMotion = new MotionConfig();		//  Job specific motion configuration.
		private BaseConfiguration lastExecutedMotion;
		private double leftMargin;
		private double topMargin;
		private double rightMargin;
		private double bottomMargin;
		private PolygonParameters polygonProfile;

		private TriggerMode startTriggerMode = TriggerMode.external;	//  Triggering mode used for running this job.

		private bool motfEnabled;										//  Enable MO jump tables if MO is being used?
		private MOTFJobSpacingMode motfSpacingMode;						//  MO job spacing calculation mode (user defined or auto calculated center to center spacing).
		private float motfJobSpacing;									//  MO job spacing center to center distance.

		private UserInputPort portNum;		//user input port to get program selection's #
		private uint waitTimeout;				//wait time for input program
		private bool saveJobEveryCycle;//whether or not to save the job every cycle

		private bool updateObjectsOnLoad;
		private ulong jobRef;
		private string guiMessage = LocStr.GetLocStr(3482);
		private bool enableWaitingOutput = true;
		private bool dirty;						//  Flag used to indicate that the job has been changed since it was last saved.
		private string jobName = "";            //  Text used to track the name of the file containing this job.  

		private int debounceTime = 10;			//  Number of milliseconds to delay after the PollMarkNow call to debounce contact closer problems.
		private int activeLayers = 1;			//  Number of layers used by this marking job.

		private object containingControl;								//  Windows Form or User Control, for use telling whether to clear the background before redrawing. 
		private List<LECBase> objectList;	//  Collection of marker objects (rectangles, ellipses, polygons, images, etc.) 
		private List<LECBase> selectedObjectList;						//  Collection of marker objects that are selected
		private MouseMode mousePointerMode;								//  Store mouse pointer mode
		private MouseMode previousMousePointerMode;
		/// <summary>
		/// The scale factor is multiplied into world coordinates, so 0.01 shows 100 world units per
		/// pixel.
		/// </summary>
		private double	_zoomScaleFactor= 0.01;							//  zooming - smaller than 1 is zooming out
		private Point	currentOrigin = new Point(0, 0);				//  Origin of the current view of the field
		// Specifies whether to show jump lines between objects in DrawingControl
		private bool showJumps;
		// Specifies whether to show segmented colors or one color for each object in DrawingControl
		private bool showColors;
		// Specifies whether to show each object's direction in DrawingControl
		private bool showDirection;
		// Specifies whether to preview the array while an array is selected
		private bool showArrayPreview;
		// Specifies whether the start position is defined in LaserMark
		private bool isDefault;
		// Specifies whether the objects in the ObjectList has been evaluated
		private bool objectsInvalid;
		// Mark Object that is drawn when a motion system adjusts the location of a marking command.
		private LECMark orphanGraphic = null;
		/// <summary>
		/// A counter of nested bulk operations.
		/// </summary>
		public int _bulkOperations;

		private int splitViewPercent= 20;
		private Cursor canvasCursor= Cursors.Arrow;
		private Cursor defaultCursor= Cursors.Arrow;

		private bool showScanHeadFieldSize = true;
		private bool isUserControl = true;
		#endregion

		#region Drawing and editing fields

		//  Handle used to determine which shape (if any) is currently being dragged.
		private GrabHandles grabHandles = new GrabHandles();

		/// <summary>
		/// These tolerances are in screen pixels, not world units, so hit testing behaves the same
		/// at every zoom level.
		/// </summary>
		private readonly float nodeHitTolerance = 5;							//  Tolerance in pixels between mouse pointer and node.
		private readonly float lineHitTolerance = 1.5f;							//  Tolerance in pixels between mouse pointer and line
		private readonly int maxSelectedNodes = 1000;							//  Maximum allowable number of graphic nodes to be selected at one time.
		private List<ObjectGroup> objectGroupList = new List<ObjectGroup>();		//  List of Mask Object Groups in use by this job.

		private System.Drawing.RectangleF worldClipRectangle = (System.Drawing.RectangleF) default(Rectangle);	//  World clip rectangle for the displayed field rectangle.
		private System.Drawing.Rectangle worldStartDragClipRectangle = new System.Drawing.Rectangle(0,0,0,0);	//  World clip rectangle of the start of a drag event in screen coordinates.
		private System.Drawing.Point worldStartDragClipCenter = new System.Drawing.Point(0,0);				//  World clip center of the start of a drag event in screen coordinates.
		//  List of bounding boxes that surround the selected group of objects in all selected end points.
		private List<PointF> boundingBoxList = new List<PointF>();
		//  Bounding box for a selected group of objects.
		private Rectangle selectedObjectsClipRectangleWithHandles = new Rectangle();
		
		private Point	originalOrigin = new Point(0,0);				//  Original location of the origin - saved so user's can reset the origin to where it was on job load.
		private bool	showPreviousObjPos = true;						//  Flag to force redrawing of previous objects ( true - drawn ) that are below z of zero.
		private int	rulerSize = 20;									//  Size in pixels of the ruler.

		/// <summary>
		/// The zoom scale is kept between this minimum and the maximum below.
		/// </summary>
		private double minZoomScaleFactor= .0001;						//  Minimum zooming factor - values less this indicate you zoomed off of the world object such that it can't be evaluated.
		private double maxZoomScaleFactor= 200;						//  Maximum zooming factor - values greater than this indicate too much precision that will affect precision marking.

		private WLMatrix selectedObjectTransformMatrix = new WLMatrix();		//  Memory for the transformation matrix for the selected object.
		private PointD worldMousePoint = new PointD(0,0);				//  mouse pointer in world (0,0) - (width - 1, height - 1)
		private PointD worldPreviousMousePoint = new PointD(0, 0);		//  mouse pointer in world of previous actions 
		private Point	screenMouseDownPoint = new Point();				//  the point of left button down (or right down if no object is down)
		private Point	screenPreviousMousePoint = new Point();			//  mouse pointer of previous actions
		private Cursor currentCursor = Cursors.Arrow;					//  Default cursor type.
		private bool	panWhenMouseOnObject = true;					//  Global flag determining whether defined pan behavior is to be used.

		//  Painting objects
		private SolidBrush canvasBrush = new SolidBrush(System.Drawing.SystemColors.Window);
		private SolidBrush backgroundBrush = new SolidBrush(System.Drawing.SystemColors.AppWorkspace);
		private SolidBrush rulerBrush = new SolidBrush(Color.DarkCyan);
		/// <summary>
		/// A pen width of -1 is passed as given.
		/// </summary>
		private Pen fieldBoundsPen = new Pen(Color.Purple, -1);
		private Pen fieldMarginsPen = new Pen(Color.Red, -1);
		private Pen handlePen= new Pen(Color.Black, -1);
		private Pen boundingPen= new Pen(Color.LightGray, -1);
		private Pen rulerPen = new Pen(Color.Black, -1);
		private Pen rulerEdgePen = new Pen(Color.LightGray, -1);
		private Font rulerFont = new Font("Microsoft Sans Serif", 7);

		private string jobFilePath = "";								//  Full path name to the file containing this job.
		private Color backgroundColor = Color.LightGray;				//  Color of the job's background (area outside of working volume).
		private Color canvasColor = Color.White;						//  Color of the job's canvas (nearly equivalent to the working volume).
		private Color workingVolumeColor = Color.LightBlue;			//  Color of the job's working volume (area that can be written to within the physical limits of the hardware).
		private Color rulerColor = Color.White;						//  Color of the job's ruler.
		private string jobNotes = "";                                  //  Notes specific to the job.
		private Color surfaceContourColor = Color.Linen;				//  Color used to represent the surface contour of a ScanAhead depth objects.
		private Color projectedLineToColor = Color.Black;				//  Color used to represent a line to projection that exceeds the limits of the laser.
		#endregion

		/// <summary>
		/// Constructor
		/// </summary>
		public LECJob(ulong jobRef)
		{
			// The property descriptors are captured once at construction for this instance.
			this.instanceProperties = TypeDescriptor.GetProperties(this);

			this.layerCollection = new LayerCollection();
			// A new job always starts with one layer, so the layer collection is never empty on
			// creation.
			this.layerCollection.Add(new Layer());

			handlePen.LineJoin = LineJoin.Miter;
			handlePen.StartCap = LineCap.Square;
			handlePen.EndCap = LineCap.Square;

			this.objectList = new List<LECBase>();
			this.selectedObjectList = new List<LECBase>();
			// The polygon profile is given a reference to this job.
			this.polygonProfile = new PolygonParameters(this);
			this.memGraphics = new DBGraphics();
			this.jobRef = jobRef;
		}

		#region IDisposable Members

		/// <summary>
		/// Dispose
		/// </summary>
		public void Dispose()
		{
			// Only LECMark items own disposable resources here; other LECBase items in the list
			// are skipped.
			foreach (LECBase item in this.ObjectList)
			{
				if(item is LECMark)
					(item as LECMark).Dispose();
			}

			// The GDI+ matrices, pens, brushes and font are released here, so the job must not be
			// drawn after Dispose.
			memGraphics.Dispose();
			convertWorldToScreenMatrix.Dispose();
			convertScreenToWorldMatrix.Dispose();
			identityMatrix.Dispose();

			canvasBrush.Dispose();
			backgroundBrush.Dispose();
			rulerBrush.Dispose();
			fieldBoundsPen.Dispose();
			fieldMarginsPen.Dispose();
			handlePen.Dispose();
			boundingPen.Dispose();
			rulerPen.Dispose();
			rulerEdgePen.Dispose();
			rulerFont.Dispose();
		}
		#endregion

		#region APIs

		/// <summary>
		/// Returns a string representation of the LECJob object
		/// </summary>
		/// <returns>The name of the LECJob</returns>
		public override string ToString()
		{
			return this.jobName;
		}
		#endregion

		#region WOLF Compatible Properties

		/// <summary>
		/// Gets or sets the collection of Ink Colors (used primarily to name the colors)
		/// </summary>
		[GlobalizedCategory("CAT1,321"), Description( "3409" ),
			 Browsable( true ),
			ReadOnly(false),
			DisplayName("3409")]// Ink Colors
		public LayerCollection LayerColl
		{
			get
			{
				return this.layerCollection;
			}
			set
			{
				this.layerCollection = value;
			}
		}


		/// <summary>
		/// Gets or sets the path name to the job's physical file.
		/// </summary>
		[GlobalizedCategory("CAT1,321"), Description( "3214" ),
			 Browsable( true ), DisplayName("3214"),
			ReadOnly(true)]// file path
		public string FilePath
		{
			get
			{
				return this.jobFilePath;
			}
			set
			{
				this.jobFilePath = value;
			}
		}

		/// <summary>
		/// Gets the directory portion of the path name of the job's file.
		/// </summary>
		[Browsable( false )]
		public string FileDirectory 
		{
			get 
			{
				return Path.GetDirectoryName( this.jobFilePath );
			}
		}

		/// <summary>
		/// Gets or sets the background color for marking jobs.
		/// </summary>
		[GlobalizedCategory("CAT1,321"), Description( "1529" ),
			 Browsable( true ),
			ReadOnly(false),
			DisplayName("1529")]// background color
		public System.Drawing.Color BackgroundColor
		{
			get
			{
				return this.backgroundColor;
			}
			set
			{
				this.backgroundColor = value;
			}
		}

		/// <summary>
		/// Gets or sets the drawing canvas color for marking jobs.
		/// </summary>
		[GlobalizedCategory("CAT1,321"), Description( "1729" ),
			 Browsable( true ),
			ReadOnly(false),
			DisplayName("1729")]// canvas
		public System.Drawing.Color CanvasColor
		{
			get
			{
				return this.canvasColor;
			}
			set
			{
				this.canvasColor = value;
			}
		}


		/// <summary>
		/// Gets or sets the working volume color for marking jobs.
		/// </summary>
		[GlobalizedCategory("CAT1,321"), Description( "4218" ),
			 Browsable( true ),
			ReadOnly(false),
			DisplayName("4218")]// Working Volume Color
		public System.Drawing.Color WorkingVolumeColor
		{
			get
			{
				return this.workingVolumeColor;
			}
			set
			{
				this.workingVolumeColor = value;
			}
		}

		/// <summary>
		/// Gets or sets the color used to show the ruler representing the working volume.
		/// </summary>
		[GlobalizedCategory("CAT1,321"), Description( "3887" ),
			 Browsable( true ),
			ReadOnly(false),
			DisplayName("3887")]// ruler color
		public System.Drawing.Color RulerColor
		{
			get
			{
				return rulerColor;
			}
			set
			{
				rulerColor = value;
			}
		}

		/// <summary>
		/// Gets the Artus margins (may or may not match the rotated polygon's margin. Artus's margins are specified in millimeters.
		/// </summary>
		[GlobalizedCategory("CAT1,321"), Description( "485" ),
			 Browsable( true ),
			 DisplayName("485"),// margins 
			ReadOnly(false),
			TypeConverter(typeof(FieldSizeConverter))]
		public FieldSize PolygonFieldSize
		{
			get
			{
				// FieldSize receives the margins in the order left, right, bottom, top.
				return new FieldSize(LeftMargin, RightMargin, BottomMargin, TopMargin);
			}
		}

		/// <summary>
		/// Gets or sets the job's comment text.
		/// </summary>
		[GlobalizedCategory("CAT1,321"), Description( "295" ),
			 Browsable( true ),
			 DisplayName("295"),// notes
			ReadOnly(false),
			EditorAttribute ( typeof ( System.ComponentModel.Design.MultilineStringEditor ), typeof ( System.Drawing.Design.UITypeEditor ) )]
		public string Notes 
		{ 
			get { return this.jobNotes; }
			set { this.jobNotes = value; }
		}

		/// <summary>
		/// Gets or sets the color used for surface contours in a height map
		/// </summary>
		[GlobalizedCategory("CAT2,3547"), Description("4217"),
			DisplayName("4217"), // surface contour color
			Browsable(true),
			ReadOnly(false)]
		public System.Drawing.Color SurfaceContourColor
		{
			get { return surfaceContourColor; }
			set { surfaceContourColor = value; }
		}


		/// <summary>
		/// Gets or sets the color used for an outgoing line
		/// </summary>
		[GlobalizedCategory("CAT2,3547"), Description("4361"),
			DisplayName("4361"), // projected line to color
			Browsable(true),
			ReadOnly(false)]
		public System.Drawing.Color ProjectedLineToColor
		{
			get { return projectedLineToColor; }
			set { projectedLineToColor = value; }
		}


		/// <summary>
		/// Gets or sets the configuration mode (full or partial).
		/// </summary>
		[GlobalizedCategory("CAT3,3362"), Description( "682" ),
			 Browsable( true ),
			 ReadOnly(false),
			 DisplayName("682"),// Config Mode
			 TypeConverter(typeof(DeviceConfigurationModeConverter))]
		public DeviceConfigurationMode ConfigMode
		{
			get
			{
				// For the listed products the mode is fixed regardless of the stored field. The
				// stored value is only returned for product codes not named here.
				switch (LECLibrary.ProductCode)
				{
					case WinLaseProductCode.RUNNER_2D:
					case WinLaseProductCode.POINTMASTER:
					case WinLaseProductCode.ARTUS:
					case WinLaseProductCode.POLYMARK:
					case WinLaseProductCode.FM3000:
					case WinLaseProductCode.ARTUSII:
						return DeviceConfigurationMode.@partial;
					case WinLaseProductCode.MARKER:
						return DeviceConfigurationMode.full;
				}
				return this.configMode;
			}
			set
			{
				// The setter applies the same product rule and ignores the value passed in for the
				// listed products. That keeps the stored field consistent with what the getter
				// reports.
				switch (LECLibrary.ProductCode)
				{
					case WinLaseProductCode.RUNNER_2D:
					case WinLaseProductCode.POINTMASTER:
					case WinLaseProductCode.ARTUS:
					case WinLaseProductCode.POLYMARK:
					case WinLaseProductCode.FM3000:
					case WinLaseProductCode.ARTUSII:
						this.configMode = DeviceConfigurationMode.@partial;
						return;
					case WinLaseProductCode.MARKER:
						this.configMode = DeviceConfigurationMode.full;
						return;
				}
				this.configMode = value;
			}
		}

		/// <summary>
		/// Gets or sets whether the job should reference the device's working parameters, or a set of local values...
		/// </summary>
		[Browsable(false)]
		public bool AlwaysUseDefaultLaser
		{
			get
			{
				return alwaysUseDefaultLaser;
			}
			set
			{
				alwaysUseDefaultLaser = value;
			}
		}


		/// <summary>
		/// Gets or sets current device settings used to configure Artus.
		/// </summary>
		[GlobalizedCategory("CAT3,3362"), Description( "561" ),
			 DisplayName("561"),// laser
			 Browsable( true ),
			 ReadOnly(false)]
		public LaserConfig CurrentLaser
		{
			get 
			{
				// The setter always writes the job's own laser, even while the default laser is
				// being returned here.
				if (this.alwaysUseDefaultLaser)
				{
					return LECLibrary.Instance.DefaultLaser;
				}
				else
				{
					return this.currentLaser;
				}
			}
			set 
			{ 
				// A null value is ignored, so the current laser can never become null through this
				// setter.
				if (value == null) 
				{
					return;
				}
				this.currentLaser = value;
			}
		}


		/// <summary>
		/// Gets or sets the last LaserConfig that was sent to the device - this is to reduce 
		/// the need to send to the device if the config hasn't been changed.
		/// </summary>
		[Browsable(false)]
		internal BaseConfiguration LastExecutedLaser
		{
			get 
			{
				return this.lastExecutedLaser;
			}
			set 
			{ 
				this.lastExecutedLaser = value;
			}
		}


		/// <summary>
		/// Gets or sets whether the job should reference the device's working parameters, or a set of local values...
		/// </summary>
		[Browsable(false)]
		public bool AlwaysUseDefaultDeflectionSystem
		{
			get
			{
				return alwaysUseDefaultDeflectionSystem;
			}
			set
			{
				alwaysUseDefaultDeflectionSystem = value;
			}
		}

		/// <summary>
		/// Gets or sets the original lens configuration as derived from winlase.cfg
		/// If the lens is changed by the user the margins must be recalculated. See CurrentLens property set
		/// </summary>
		[Browsable(false)]
		public LensConfig OriginalLens
		{
			get
			{
				return originalLens;
			}
			set
			{
				originalLens = value;
			}
		}

		/// <summary>
		/// Gets or sets current device settings used to configure Artus.
		/// </summary>
		[GlobalizedCategory("CAT3,3362"), Description( "3559" ),
			 DisplayName("3559"),// deflection system
			 Browsable( true ),
			 ReadOnly(false)]
		public LensConfig CurrentLens
		{
			get
			{
				// While the default deflection system is in use, the getter returns the device
				// default. The setter still writes the job's own lens, so a lens set in this state
				// is not seen until the flag is cleared.
				if (this.alwaysUseDefaultDeflectionSystem)
				{
					return LECLibrary.Instance.DefaultDeflectionSystem;
				}
				else
				{
					return this.currentLens;
				}
			}
			set 
			{
				if (value == null)
				{
					return;
				}
				// Setting the lens also replaces OriginalLens with a clone of it and recomputes
				// the margins. The margins must be rebuilt after the lens is stored, because their
				// limits read CurrentLens.FieldSize.
				this.currentLens = value;
				this.originalLens = this.currentLens.LensClone();
				this.InitializeMargins();
				// Zooming needs a drawing surface, so with no control attached the view is left as
				// is.
				if(drawingControl != null)
					this.ZoomField(this.FieldRectangle);
			}
		}


		/// <summary>
		/// Gets or sets the last LensConfig that was sent to the device - this is to reduce 
		/// the need to send to the device if the config hasn't been changed.
		/// </summary>
		[Browsable(false)]
		internal BaseConfiguration LastExecutedLens
		{
			get 
			{
				return this.lastExecutedLens;
			}
			set 
			{ 
				this.lastExecutedLens = value;
			}
		}


		/// <summary>
		/// Gets the system's field size rectangle in red, as dictated by the motion system.
		/// </summary>
		[Browsable(false)]
		public Rectangle FieldRectangle
		{
			get 
			{
				FieldSize fsRect = this.MaxFieldSize;
				// The field edges are truncated to whole units, so fractional field sizes lose
				// their fraction in the drawing rectangle.
				return new Rectangle((int)fsRect.XMin, (int)fsRect.YMin, (int)fsRect.Width, (int)fsRect.Height);
			}
		}


		/// <summary>
		/// Gets the maximum field size which will be based on the scan head deflection system.
		/// Verify the max field size for external motion systems, or verify max field size extension for XY2_100 motion.
		/// </summary>
		[GlobalizedCategory("CAT3,3362"), Description( "485" ),
			 TypeConverter(typeof(FieldSizeConverter)),
			 Browsable( true ),
			 DisplayName("485"),// maximum field size
			 ReadOnly(true)]
		public FieldSize MaxFieldSize
		{
			get
			{
				// Only XY2_100 motion uses the motion system's virtual canvas; every other motion
				// type uses the lens field size.
				if (this.CurrentMotion.SystemType != MotionSystemType.XY2_100)
				{
					return new FieldSize(this.CurrentLens.FieldSize);
				}
				else
				{
					return this.CurrentMotion.VirtualCanvasSize;
				}
			}
		}


		/// <summary>
		/// Gets or sets whether the job should reference the device's working parameters, or a set of local values...
		/// </summary>
		[Browsable(false)]
		public bool AlwaysUseDefaultMotion
		{
			get
			{
				return alwaysUseDefaultMotion;
			}
			set
			{
				alwaysUseDefaultMotion = value;
			}
		}

		/// <summary>
		/// Gets or sets a motion configuration that describes the motion settings used for this job.
		/// </summary>
		[Browsable( true ),
			 ReadOnly(false),
			 DisplayName("2662"),
			Description( "2662" ),// motion config
		GlobalizedCategory("CAT3,3362")]
		public MotionConfig CurrentMotion
		{
			get 
			{
				// While the default motion is in use, the job's own motion is still stored by the
				// setter but not returned.
				if (this.alwaysUseDefaultMotion)
				{
					return LECLibrary.Instance.DefaultMotion;
				}
				else
				{
					return this.currentMotion;
				}
			}
			set 
			{ 
				if (value == null) 
				{
					return;
				}
				this.currentMotion = value;
				// The field size can depend on the motion type, so the view is refitted when a
				// drawing control is attached.
				if(drawingControl != null)
					this.ZoomField(this.FieldRectangle);
			}
		}


		/// <summary>
		/// Gets or sets the last MotionConfig that was sent to the device - this is to reduce 
		/// the need to send to the device if the config hasn't been changed.
		/// </summary>
		[Browsable(false)]
		internal BaseConfiguration LastExecutedMotion
		{
			get 
			{
				return this.lastExecutedMotion;
			}
			set 
			{ 
				this.lastExecutedMotion = value;
			}
		}


		/// <summary>
		/// Gets or sets the color of the canvas of the BitmapData
		/// </summary>
		[GlobalizedCategory("CAT3,4237"), Description( "3994" ),
			 Browsable( true ),
			ReadOnly(false),
			DisplayName("3994")]// canvas color
		public String PolygonCanvasColor
		{
			get
			{
				return this.canvasColor.Name;
			}
			set
			{
				// Only the exact colour names of Black and White are recognised. The comparison is
				// case-sensitive, and any other name sets the canvas to black.
				if(value.Equals(System.Drawing.Color.Black.Name))
				{
					this.canvasColor = System.Drawing.Color.Black;
					return;
				}
				if(value.Equals(System.Drawing.Color.White.Name))
				{
					this.canvasColor = System.Drawing.Color.White;
					return;
				}
					this.canvasColor = System.Drawing.Color.Black;
			}
		}

		/// <summary>
		/// Gets or sets the number of repetitions in the Artus motion (1 or greater)
		/// </summary>
		[GlobalizedCategory("CAT3,4237"), Description( "3309" ),
			 Browsable( true ),
			ReadOnly(false),
			DisplayName("3309")]// repetitions
		public int PolygonRepetitions
		{
			get
			{
				return this.polygonProfile.Repetitions;
			}
			set
			{
				this.polygonProfile.Repetitions = value;			
			}
		}


		/// <summary>
		/// Gets or sets repeat mode (bidirectional or unidirectional) of the Artus motion
		/// </summary>
		[GlobalizedCategory("CAT3,4237"), Description( "4178" ),
			 Browsable( true ),
			ReadOnly(false),
			TypeConverter(typeof(BitmapRepeatModeConverter)),
			DisplayName("4178")]// polygon repeat mode
		public ElementRepeatMode PolygonRepeatMode
		{
			get
			{
				// Reading this property can change the profile: with DF_200_RC the stored repeat
				// mode is forced to unidirectional before it is returned.
				if (this.CurrentLens.DeflectionType == DeflectionSystemType.DF_200_RC)
				{
					this.polygonProfile.RepeatMode = ElementRepeatMode.unidirectional;
				}

				return this.polygonProfile.RepeatMode;
			}
			set
			{
				// With DF_200_RC the requested mode is discarded and unidirectional is stored
				// instead.
				if (this.CurrentLens.DeflectionType == DeflectionSystemType.DF_200_RC)
				{
					this.polygonProfile.RepeatMode = ElementRepeatMode.unidirectional;
				}
				else
				{
					this.polygonProfile.RepeatMode = value;
				}
			}
		}

		/// <summary>
		/// Gets the margin rectangle used to configure image size and DPI.
		/// </summary>
		[Browsable(false)]
		public System.Drawing.Rectangle PolygonMarginsRectangle
		{
			get 
			{
				// The rectangle's Y is the bottom margin and its height is top minus bottom,
				// because the margins are measured with Y increasing upward. Each margin is
				// truncated toward zero before subtracting, so left -10.7 and right 20.9 become
				// -10 and 20, giving a width of 30.
				return new Rectangle((int)this.LeftMargin, (int)this.BottomMargin, (int)this.RightMargin - (int)this.LeftMargin, (int)this.TopMargin - (int)this.BottomMargin);

			}
		}


		/// <summary>
		/// Gets the distance to the margin from center of rotation in mm
		/// </summary>
		[Browsable(false)]
		public double LeftMargin
		{
			get
			{
				return leftMargin;
			}
		}


		/// <summary>
		/// Gets/sets the distance to the margin from center of rotation in mm
		/// </summary>
		[GlobalizedCategory("CAT3,4237"), Description( "3991" ),
			 TypeConverter(typeof(DoubleDimensionConverter)),
			 Browsable( false ),
			ReadOnly(false),
			 DisplayName("3991")]// top margin
		public double TopMargin
		{
			get
			{
				return topMargin;
			}
			set
			{
				// Margins are only accepted when they stay inside the field and keep top above
				// bottom. Rejected values are dropped silently and the old margin stays.
				if (CurrentLens.DeflectionType == DeflectionSystemType.DF_200_RC)
				{
					// For DF_200_RC no upper field limit is checked, only that the value is not
					// positive.
					if (value > 0)  //Rotary deflection is flipped upside down from the normal coordinate axis. TopMargin must be negative. 
					{
						return;
					}
				}
				else
				{
					// For other lenses the top margin may not exceed half the field size, so a
					// field of 100 caps it at 50.
					if (value > CurrentLens.FieldSize / 2)
					{
						return;
					}
				}
				// The top margin must stay strictly above the bottom margin, so setting it equal
				// to the bottom is ignored.
				if (value <= bottomMargin)
				{
					return;
				}
				topMargin = value;
			}

		}


		/// <summary>
		/// Gets the distance to the margin from center of rotation in mm
		/// </summary>
		[Browsable(false)]
		public double RightMargin
		{
			get
			{
				return rightMargin;
			}
		}


		/// <summary>
		/// Gets/sets the distance to the margin from center of rotation in mm
		/// </summary>
		[GlobalizedCategory("CAT3,4237"), Description( "3993" ),
			 TypeConverter(typeof(DoubleDimensionConverter)),
			 Browsable( false ),
			ReadOnly(false),
			 DisplayName("3993")]// bottom margin
		public double BottomMargin
		{
			get
			{
				return bottomMargin;
			}
			set
			{
				// The bottom margin may not go below minus half the field size; a field of 100
				// gives a floor of -50. Unlike TopMargin, there is no separate rule for DF_200_RC
				// here.
				if (value < - CurrentLens.FieldSize / 2)
				{
					return;
				}
				// Keeps bottom strictly below top. Because each setter checks against the other
				// margin's current value, moving both margins past each other needs the right
				// order of calls.
				if (value >= topMargin)
				{
					return;
				}
				bottomMargin = value;
			}
		}


		/// <summary>
		/// Gets or sets the physical pixel pitch of the Artus output image in mm
		/// </summary>
		[GlobalizedCategory("CAT3,4237"), Description( "3915" ),
			 TypeConverter(typeof(DoubleDimensionConverter)),
			 Browsable( true ),
			ReadOnly(false),
			 DisplayName("3915")]// pixel pitch
		public double PixelPitch
		{
			get
			{
				return polygonProfile.PixelPitch;
			}
			set
			{
				polygonProfile.PixelPitch = value;
				// Every scan or image parameter change marks the job's objects for re-evaluation,
				// because their output depends on these values.
				this.ObjectsInvalid = true;
			}
		}


		/// <summary>
		/// Gets or sets the mode of alternating line delay for the Artus motion
		/// </summary>
		[GlobalizedCategory("CAT3,4237"), Description( "4492" ),
			 Browsable( true ),
			ReadOnly(false),
			TypeConverter(typeof(AlternatingModeConverter)),
			DisplayName("4492")]// alt line delay mode
		public AlternatingMode AlternatingLineDelayMode
		{
			get
			{
				return polygonProfile.AltLineDelayMode;
			}
			set
			{
				polygonProfile.AltLineDelayMode = value;
				this.ObjectsInvalid = true;
			}
		}


		/// <summary>
		/// Gets or sets the alternating line delay time for Artus motion
		/// </summary>
		[GlobalizedCategory("CAT3,4237"), Description( "4495" ),
			 Browsable( true ),
			ReadOnly(false),
			DisplayName("4495")]// line delay time
		public int LineDelayTime
		{
			get
			{
				return polygonProfile.AltLineDelay;
			}
			set
			{
				polygonProfile.AltLineDelay = value;
				this.ObjectsInvalid = true;
			}
		}


		/// <summary>
		/// Gets or sets the output DPI for ImageData when loading images.
		/// </summary>
		[GlobalizedCategory("CAT3,4237"), Description( "3872" ),
			 Browsable( true ),
			ReadOnly(false),
			DisplayName("3872")]// output dpi
		public int OutputDpi
		{
			get
			{
				return polygonProfile.OutputDpi;
			}
			set
			{
				polygonProfile.OutputDpi = value;
				this.ObjectsInvalid = true;
			}
		}


		/// <summary>
		/// Gets the output polygon size
		/// </summary>
		[GlobalizedCategory("CAT3,4237"), Description( "3861" ),
			 Browsable( true ),
			ReadOnly(false),
			DisplayName("3861")]// output size
		public string PolygonOutputSize 
		{ 
			get 
			{ 
				Size polygonOutputSize = polygonProfile.OutputBitmapSize;
				// The result is formatted as "width x height" using the bitmap size from the
				// profile.
				String outputSize = System.Convert.ToString(polygonOutputSize.Width) + " x " + System.Convert.ToString(polygonProfile.OutputBitmapSize.Height);
				return outputSize;
			} 
		}

		/// <summary>
		/// Gets or sets the polygon configuration table
		/// Implements: PolygonConfig
		/// Only applicable when a marker object (such as LECImage) configures polygon-based Artus motion.
		/// </summary>
		[Browsable(false)]
		public PolygonParameters PolygonProfile
		{
			get
			{
				return polygonProfile;
			}
			set
			{
				this.polygonProfile = value;
			}
		}

		/// <summary>
		/// Gets or sets the laser power
		/// </summary>
		[DisplayName("356"),
			GlobalizedCategory("CAT4,4235"),
			ReadOnly(false),
			 Description( "356" ),// laser power
			 Browsable( true )]
		public float LaserPower
		{
			get
			{
				return polygonProfile.LaserPower;
			}
			set
			{
				// The cast is a no-op because the value is already a float.
				polygonProfile.LaserPower = (float) value;
				this.ObjectsInvalid = true;
			}
		}


		/// <summary>
		/// Gets or sets the 8 bit word
		/// Implements: Eight bit Word
		/// </summary>
		[GlobalizedCategory("CAT4,4235"),
			ReadOnly(false),
			DisplayName("2500"),
			 Description( "2500" ),// 8-bit word
			 Browsable( true )]
		public int EightBitWord
		{
			get
			{
				return polygonProfile.EightBitWord;
			}
			set
			{
				polygonProfile.EightBitWord = value;
				this.ObjectsInvalid = true;
			}
		}


		/// <summary>
		/// Gets or sets the data delay
		/// </summary>
		[Browsable( true ),
			ReadOnly(false),
			GlobalizedCategory("CAT4,4235"),
			DisplayName("3918"),
			 Description( "3918" )]// data delay
		public int DataDelay
		{
			get
			{
				return polygonProfile.DataDelay;
			}
			set
			{
				polygonProfile.DataDelay = value;
				this.ObjectsInvalid = true;
			}
		}


		/// <summary>
		/// Gets or sets the scan rate for the Artus motion in kHz
		/// </summary>
		[ReadOnly(false),
			GlobalizedCategory("CAT4,4235"),
			DisplayName("3913"),
			 Description( "3913" ),// scan rate
			 Browsable( true )]
		public double ScanRate
		{
			get
			{
				return polygonProfile.ScanRate;
			}
			set
			{
				polygonProfile.ScanRate = value;
				this.ObjectsInvalid = true;
			}
		}


		/// <summary>
		/// Gets the calculated polygon rotational speed in RPM
		/// </summary>
		[Description( "3916" ),
			ReadOnly(false),
			GlobalizedCategory("CAT4,4235"),
			DisplayName("3916"), // polygon rpm
			 Browsable( true )]
		public double PolygonRPM 
		{ 
			get
			{
				// Each revolution sweeps FacetCount lines, so revolutions per minute are 60 *
				// ScanRate / FacetCount. For example, ScanRate 600 with 6 facets gives 6000. A
				// zero facet count gives infinity rather than an exception.
				return 60.0 * polygonProfile.ScanRate / CurrentLens.FacetCount;
			}
		}


		/// <summary>
		/// Gets the calculated pixel rate in the scan direction in Hz
		/// </summary>
		[DisplayName("4016"),
		 Browsable( true ),
			ReadOnly(false),
			GlobalizedCategory("CAT4,4235"),
			Description( "4016" ),// pixel rate
			TypeConverter(typeof(DoubleFrequencyConverter))]
		public double PixelRate
		{
			get
			{
				// Pixel rate is the scan rate times 720 divided by the facet count, times the scan
				// length divided by 1000 and by the lens's maximum angle, all divided by the pixel
				// pitch. With ScanRate 2, FacetCount 6, scan length 100, max angle 40 and pitch
				// 0.05, that is 2 * 120 * 0.0025 / 0.05 = 12. A zero facet count, max angle or
				// pitch makes this double division give infinity or NaN rather than throw.
				double value = ScanRate * (720.0 / CurrentLens.FacetCount) * (((CurrentLens.PolygonLensScanLength) / 1000) / CurrentLens.PolygonLensMaxAngle) / PixelPitch; // in Hz
				return value;
			}
		}

		#endregion

	}
}
