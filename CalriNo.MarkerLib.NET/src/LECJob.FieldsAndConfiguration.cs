using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Xml.Serialization;
using CalriNo.LocalizedStrings;
using System.Reflection;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using System.Windows.Forms.Design;
using System.Drawing.Text;
using System.Linq;
using WW.Cad.Model;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Stores marker job data and provides convenient methods to create
	/// and execute a marker job.
	/// </summary>
    [DefaultProperty("LayerColl")]
    public sealed partial class LECJob : GlobalizedObject, IDisposable
    {
        #region instance vars

        internal Matrix convertWorldToScreenMatrix = new Matrix();
        internal Matrix convertScreenToWorldMatrix = new Matrix();
        private Matrix identityMatrix = new Matrix();
        private readonly float nodeHitTolerance = 5.0F;                         //nodes have to be this close to mouse point to be selected
        private readonly float lineHitTolerance = 1.5F;                         //lines have to be this close to mouse point to be selected
        /// <summary>
        /// This caps how many nodes can be selected at one time.
        /// </summary>
        private readonly int maxSelectedNodes = 1000;                           //LEC cannot handle more than 1000 edges
        private GrabHandles grabHandles = new GrabHandles();

	    private PropertyDescriptorCollection instanceProperties = null;
        
        private RectangleF worldClipRectangle = new Rectangle();
        private List<PointF> boundingBoxList = new List<PointF>();

        private Point originalOrigin = new Point(0, 0);                         //set at startup to be the origin scissor location
        
        private bool showPreviousObjPos = true;
        private int rulerSize = 20;
        private double minZoomScaleFactor = 0.0001;
        private double maxZoomScaleFactor = 200;

        private bool motfEnabledInvalid = false;

		#region gui variables
		#region background drawing objects

        private SolidBrush canvasBrush = new SolidBrush(SystemColors.Window);
        private SolidBrush backgroundBrush = new SolidBrush(SystemColors.AppWorkspace);
        private SolidBrush rulerBrush = new SolidBrush(Color.DarkCyan);
        /// <summary>
        /// A negative pen width is treated by GDI+ as a one pixel line at any zoom level.
        /// </summary>
        private Pen fieldBoundsPen = new Pen(Color.Purple, -1.0F);
        private Pen fieldMarginsPen = new Pen(Color.Red, -1.0F);
        private Pen handlePen = new Pen(Color.Black, -1.0F);
        private Pen boundingPen = new Pen(Color.LightGray, -1.0F);
        private Pen rulerPen = new Pen(Color.Black, -1.0F);
        private Pen rulerEdgePen = new Pen(Color.LightGray, -1.0F);
        private Font rulerFont = new Font("Microsoft Sans Serif", 7);
		#endregion

        WLMatrix selectedObjectTransformMatrix = new WLMatrix();

        private System.Windows.Forms.Control drawingControl;                    //control the job is drawn on
        private HitTestResult lastHitTestResult;
        private TransformMode dragRequest;
        private TransformMode dragResult;
        private LECMark hitObject;
        private LECSegment hitSegment;
        private LECSegment.SequenceLeadInOutType dragLeadType;

        private PointD worldMousePoint = new PointD(0, 0);
        private PointD worldPreviousMousePoint = new PointD(0, 0);
        private Point screenMouseDownPoint = new Point();
        private Point screenPreviousMousePoint = new Point();
        private Cursor currentCursor = Cursors.Arrow;
		#endregion

		#region mark variables

		/// <summary>
		/// describes the layers in a marker job, including job cycles for each layer
		/// </summary>
        private LayerCollection layerCollection;

        private DBGraphics memGraphics;

		/// <summary>
		/// filename of LEC job
		/// </summary>
		private string jobFilePath = "";

        private LECMark orphanGraphic = null;

		/// <summary>
		/// current background color of drawing area
		/// </summary>
        private Color backgroundColor = Color.LightGray;

        /// <summary>
		/// current background color of drawing area
		/// </summary>
        private Color canvasColor = Color.White;

        /// <summary>
		/// current background color of drawing area
		/// </summary>
        private Color workingVolumeColor = Color.LightBlue;

		/// <summary>
		/// current background color of ruler
		/// </summary>
        private Color rulerColor = Color.White;

		/// <summary>
		/// notes stored with a job
		/// </summary>
        private string jobNotes = "";

		/// <summary>
		/// copy of modelling data from a tube mirror, swinger or galvo corrections table
		/// </summary>
        private ProjectionModel modelProjection = new ProjectionModel();

		/// <summary>
		/// model projection surface contour color
		/// </summary>
        private Color surfaceContourColor = Color.Linen;

		/// <summary>
		/// model projection projected line to color
		/// </summary>
        private Color projectedLineToColor = Color.Black;

		/// <summary>
		/// describes the currently selected configuration mode for the marker,
		/// one of { Scanhead, ThreeAxis, Polygon }
		/// </summary>
		private DeviceConfigurationMode configMode;

		/// <summary>
		/// if true, always overrides current LaserConfig with default.
		/// </summary>
		private bool alwaysUseDefaultLaser = false;

		/// <summary>
		/// describes the laser hardware being used
		/// </summary>
		private LaserConfig currentLaser = new LaserConfig();

		/// <summary>
		/// used in solely online to create a jobfile that is not shown as
		/// the recently used version of a motion processor
		/// </summary>
		private BaseConfiguration lastExecutedLaser = null;

		/// <summary>
		/// if true, always overrides current LensConfig with default
		/// </summary>
		private bool alwaysUseDefaultDeflectionSystem = false;

		/// <summary>
		/// describes the deflection system currently being used to mark the job
		/// </summary>
		private LensConfig currentLens = new LensConfig();

		/// <summary>
		/// the last read originalLens. used with a ModelProjection. 
		/// OriginalLens.LensClone() == CurrentLens iff ModelProjection.STLSource is File
		/// </summary>
		private LensConfig originalLens = null;

		/// <summary>
		/// used in solely online to create a jobfile that is not shown as
		/// the recently used version of a motion processor
		/// </summary>
		private BaseConfiguration lastExecutedLens = null;

		/// <summary>
		/// if true, always overrides current MotionConfig with default.
		/// </summary>
		private bool alwaysUseDefaultMotion = false;

		/// <summary>
		/// describes the motion system being used to mark the job
		/// </summary>
		private MotionConfig currentMotion = new MotionConfig();

		/// <summary>
		/// used in solely online to create a jobfile that is not shown as
		/// the recently used version of a motion processor
		/// </summary>
		private BaseConfiguration lastExecutedMotion = null;

		/// <summary>
		/// left margin of Polygon 400 or Polygon 700 marker job - in bits if scanhead in use. to be changed to inches.
		/// </summary>
        private double leftMargin;

		/// <summary>
		/// top margin of Polygon 400 or Polygon 700 marker job - in bits if scanhead in use. to be changed to inches.
		/// </summary>
        private double topMargin;

		/// <summary>
		/// right margin of Polygon 400 or Polygon 700 marker job - in bits if scanhead in use. to be changed to inches.
		/// </summary>
        private double rightMargin;

		/// <summary>
		/// bottom margin of Polygon 400 or Polygon 700 marker job - in bits if scanhead in use. to be changed to inches.
		/// </summary>
        private double bottomMargin;

		/// <summary>
		/// the current existing polygon field size settings (position scan field on piece)
		/// </summary>
        private PolygonParameters polygonProfile;

		/// <summary>
		/// provides a way to tell the DLL exactly when MOTF is being used - if firmware trigger spacing is being used
		/// </summary>
		private bool motfEnabled = false;

		/// <summary>
		/// configure with host calculated trigger spacing, or firmware trigger spacing for MOTF operation
		/// </summary>
		private MOTFJobSpacingMode motfSpacingMode;

		/// <summary>
		/// if firmware triggering is being used with MOTF, this value defines what the user entered as
		/// the job spacing. again - used solely by the DLL
		/// </summary>
		private float motfJobSpacing = 0;

		/// <summary>
		/// port to connect to winlase software, required property of MarkComm
		/// </summary>
		private UserInputPort portNum;

		/// <summary>
		/// the amount of time to wait (in seconds) for a bad connection
		/// </summary>
		private uint waitTimeout;

		private bool saveJobEveryCycle = false;
		#endregion

		#region instance-specific variables

		/// <summary>
		/// represents the number that winlase gets when this particular job object is executed
		/// </summary>
		private ulong jobRef;

		/// <summary>
		/// true if this job has been edited since its last save or load from file. false if brand new.
		/// </summary>
		private bool dirty = false;

		/// <summary>
		/// reference to the control that contains this joblist. used to invalidate joblist when properties change.
		/// </summary>
		private object containingControl = null;
		#endregion


		#region Gui variables for drawing object positions on screen - onlypresent is containingControl != null

        private List<LECBase> objectList;                                       //all of the objects in the Job
        private List<LECBase> selectedObjectList;                               //selected objects. automatically hooked up via the mousedown in LECJOb

        private MouseMode mousePointerMode;                                     //defines the mouse behavior in the drawing area
        private MouseMode previousMousePointerMode;                             //used by pressing space or rightclick
        private bool showJumps = false;                                         //toolbar toggle, shows jump lines between objects
        private bool showColors = false;                                        //toolbar toggle, shows colors in object seg line segments
        private bool showDirection = false;                                     //toolbar toggle, shows arrow at the end and middle of a seg
        private bool showArrayPreview = false;                                  //toolbar toggle, how previewing of arrays is displayed (immediate or in general redraw
        private bool isDefault = false;                                         //is this the default job
        private bool objectsInvalid = false;                                    //do mark objects need to re-transform their list of seg objects,
                                                                                //actually only used for polygon mode

        public int _bulkOperations;

        private string guiMessage = LocalizedStrings.LocStr.GetLocStr(3482);    //a message to display on the gui to the operator
        private bool enableWaitingOutput = true;                                //send a "waiting" message to text output
		private string jobName = "";															//this is used for the ToString method of the LECJob, 
																	//which is how it gets named in the job list

        private TriggerMode startTriggerMode = TriggerMode.ExternalStart;       //flag to trigger start of job - software or external event, only used by online
        private int debounceTime = 10;                                          //how long to wait after hardware digital input changes before believing that the value is stable, in milliseconds
        private int activeLayers = 1;                                           //how many layers to show in the drawing area at one time, starts at 1 for default job
        private double _zoomScaleFactor = 0.01;
        private Point currentOrigin = new Point(0, 0);                          //used to shift the screen and all drawing objects
        private int splitViewPercent = 20;                                      //percentage to allot the object viewer (20%) and EEditView (80%)

		#region gui cursors
        private Cursor canvasCursor = Cursors.Arrow;
        private Cursor defaultCursor = Cursors.Arrow;
		#endregion

        private bool showScanHeadFieldSize = true;                              //draw red field rectangle into Marker Control in SCANHEAD mode

        private bool isUserControl = true;                                      //don't save this job. only save default job. used by g3 only.

		private bool panWhenMouseOnObject = true;                               //cursor changes to hand when it is on an object, if on, 
		                                                                        //then hitting space will pan also when on an object 

		//zooming and panning
        private Rectangle worldStartDragClipRectangle = new Rectangle(0, 0, 0, 0);      //this is the true mouse start drag
        private Point worldStartDragClipCenter = new Point(0, 0);                       //this is the true mouse start drag centerpoint

        private List<ObjectGroup> objectGroupList = new List<ObjectGroup>();            //a list of objects that are grouped for machining jobs
        private Rectangle selectedObjectsClipRectangleWithHandles;
		#endregion

        #endregion

        #region methods

		/// <summary>
		/// constructor - jobRef used to start EXECUTE command
		/// </summary>
		/// <param name="jobRef">the jobref to use to identify marks in EXECUTECOMMAND</param>
        public LECJob(ulong jobRef)
        {
            //this is used for local should serialize parameters, several classes as inner implementations of PropertyDescriptorCollection
			instanceProperties = TypeDescriptor.GetProperties(this);

            //initialize the marker job - setup variables
            layerCollection = new LayerCollection();

            // A new job always starts with one layer, matching activeLayers starting at 1.
            layerCollection.Add(new Layer());

            // Square caps and miter joins draw grab handles with sharp corners.
            handlePen.LineJoin = LineJoin.Miter;
            handlePen.StartCap = LineCap.Square;
            handlePen.EndCap = LineCap.Square;

			objectList = new List<LECBase>();
			selectedObjectList = new List<LECBase>();
            // The polygon profile keeps a reference back to this job.
            polygonProfile = new PolygonParameters(this);

            memGraphics = new DBGraphics();

            this.jobRef = jobRef;
        }

        public override string ToString()
        {
            return jobName;
        }

        #region disposable
        public void Dispose()
		{
			// Only LECMark objects own resources that are released here. Other objects in the list
			// are left alone.
			foreach (LECBase gr in ObjectList)
			{
				if (gr is LECMark)
				{
					(gr as LECMark).Dispose();
				}
			}
			// The pens, brushes, matrices and font created with the job are released here. The job
			// must not be drawn after Dispose.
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

        #region properties

        #region shown in grid
		[Description("3409")]
		[Browsable(true), ReadOnly(false), DisplayName("3409")]
		[GlobalizedCategory("CAT1,321")]
		public LayerCollection LayerColl
        {
            set { layerCollection = value; }
            get { return layerCollection; }
        }

		[Description("3214")]
		[Browsable(true), DisplayName("3214"), ReadOnly(true)]
		[GlobalizedCategory("CAT1,321")]
        public string FilePath
        {
            get { return jobFilePath; }
            set { jobFilePath = value; }
        }

        [Browsable(false)]
        public string FileDirectory
        {
            // Returns null for an empty path or a root path, and throws for an invalid path.
            get { return Path.GetDirectoryName(jobFilePath); }
        }

		[DisplayName("1529"), Description("1529")]
		[Browsable(true), ReadOnly(false), GlobalizedCategory("CAT1,321")]
		public Color BackgroundColor
        {
            get { return backgroundColor; }
            set { backgroundColor = value; }
        }

		[Browsable(true), ReadOnly(false)]
		[DisplayName("1729"), Description("1729")]
		[GlobalizedCategory("CAT1,321")]
        public Color CanvasColor
        {
            get { return canvasColor; }
            set { canvasColor = value; }
        }

        [Browsable(true), GlobalizedCategory("CAT1,321")]
        [ReadOnly(false), DisplayName("4218"), Description("4218")]
        public Color WorkingVolumeColor
        {
            get { return workingVolumeColor; }
            set { workingVolumeColor = value; }
        }

		[Browsable(true), ReadOnly(false)]
		[DisplayName("3887"), Description("3887")]
		[GlobalizedCategory("CAT1,321")]
		public Color RulerColor
        {
            get { return rulerColor; }
            set { rulerColor = value; }
        }

		[TypeConverter(typeof(FieldSizeConverter))]
        [Browsable(true), 
		DisplayName("485"), Description("485"), ReadOnly(false), GlobalizedCategory("CAT1,321")]
        public FieldSize PolygonFieldSize
        {
            // The margins are passed in the order left, right, bottom, top. The value is built
            // fresh on every read and has no setter.
            get { return new FieldSize(this.LeftMargin, this.RightMargin, this.BottomMargin, this.TopMargin); }
        }

        [Browsable(true), ReadOnly(false), GlobalizedCategory("CAT1,321")]
        [DisplayName("295"), Description("295")]
        [Editor(typeof(MultilineStringEditor), typeof(UITypeEditor))]
        public string Notes
        {
            get { return jobNotes; }
            set { jobNotes = value; }
        }
        #endregion

        #region stuff to do with the 3d marking modelling box
		[DisplayName("4022"), Description("4022")]
		[Browsable(true), ReadOnly(false), GlobalizedCategory("CAT2,3547")]
		[Editor(typeof(ProjectionModelEditor), typeof(UITypeEditor))]
		public ProjectionModel ModelProjection
        {
            get { return modelProjection; }
            // A null value is stored, but every later step is skipped. ModelProjectionName handles
            // a null model, while ConfigMode reads STLSource and would throw on it.
            set
            {
                modelProjection = value;
                if (value != null)
                {
                    modelProjection.ParentJob = this;
                    // Viewer, lens and zoom updates only happen while the job sits inside a
                    // JobContainer, so a job outside any container only records the model and its
                    // parent.
                    if (ContainingControl != null && ContainingControl is JobContainer)
                    {
                        LECResponse response = LECResponse.LEC_OK;
                        JobContainer jc = ContainingControl as JobContainer;
                        switch (modelProjection.STLSource)
                        {
                            case STLType.Off:
                                jc.CloseModelViewer();
                                // Turning the projection off restores the lens saved before the
                                // model was loaded and marks the correction table for rebuilding.
                                // This assigns the field directly and skips the CurrentLens setter
                                // side effects, and originalLens may be null here.
                                if (originalLens != null)
                                    currentLens = originalLens;
                                jc.CorrectionTableInvalid = true;
                                break;
                            case STLType.InMarkspace:
                            case STLType.File:
                                response = jc.LoadSTL();
                                // When the model fails to load, the new model stays assigned, but
                                // originalLens is not updated and the zoom and property refresh do
                                // not happen.
                                if (response != LECResponse.LEC_OK)
                                {
                                    taskdialog.Show(jc.Handle, LocalizedStrings.LocStr.GetLocStr(3380),
                                        LocalizedStrings.LocStr.GetLocStr(808), LocalizedStrings.LocStr.GetLocStr(2975)
                                        + " " + response.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return;
                                }
                                // After a successful load the current lens is saved as
                                // originalLens so that setting the source to Off can restore it.
                                originalLens = currentLens.LensClone();
                                break;
                            default:
                                break;
                        }
                        ZoomFull();
                        ManageBrowsableProps(new LECPropertyEventArgs(new object[] { this }, null, String.Empty));
                    }
                }
            }
        }

        [DisplayName("3762"), Description("3762")]
        [GlobalizedCategory("CAT2,3547")]
        [Browsable(true), ReadOnly(false)]
		public string ModelProjectionName
        {
            get { if (modelProjection == null) return String.Empty; return modelProjection.Name; }
            // The name is converted to a legal FTP file name before it is stored, so the value
            // read back can differ from the value set. The name is dropped when there is no model.
            set { if (modelProjection != null) modelProjection.Name = FileManagement.ConvertToLegalFTPFileName(value); }
        }

		[DisplayName("4217"), Description("4217")]
		[Browsable(true), ReadOnly(false), GlobalizedCategory("CAT2,3547")]
		public Color SurfaceContourColor
        {
            get { return surfaceContourColor; }
            set { surfaceContourColor = value; }
        }


		[DisplayName("4361"), Description("4361")]
		[Browsable(true), ReadOnly(false), GlobalizedCategory("CAT2,3547")]
		public Color ProjectedLineToColor
        {
            get { return projectedLineToColor; }
            set { projectedLineToColor = value; }
        }

        #endregion 

		#region config parameters - not shown on grid
		[Browsable(false)]
		public bool AlwaysUseDefaultLaser
		{
			get { return alwaysUseDefaultLaser; }
			set { alwaysUseDefaultLaser = value; }
		}
        #endregion
		#region config parameters - not shown on grid
		[Browsable(false)]
		public bool AlwaysUseDefaultDeflectionSystem
		{
			get { return alwaysUseDefaultDeflectionSystem; }
			set { alwaysUseDefaultDeflectionSystem = value; }
		}

        [Browsable(false)]
        public LensConfig OriginalLens
        {
            get { return this.originalLens; }
            set { this.originalLens = value; }
        }
		#endregion
		#region config parameters - not shown on grid
		[Browsable(false)]
		public bool AlwaysUseDefaultMotion
		{
			get { return alwaysUseDefaultMotion; }
			set { alwaysUseDefaultMotion = value; }
		}
        #endregion

        #region config parameters - shown on grid
        //added for TypeEditor

		[TypeConverter(typeof(DeviceConfigurationModeConverter))]
		[DisplayName("682"), Description("682")]
		[Browsable(true), ReadOnly(false), GlobalizedCategory("CAT3,3362")]
        public DeviceConfigurationMode ConfigMode
        {
            // For the listed 3D, FTheta and Projection products the mode is always ThreeAxis, and
            // for WinLase it is always Scanhead. Only other product codes return the stored
            // configMode.
            get 
            {
                switch (LECLibrary.ProductCode)
                {
                    case WinLaseProductCode.MarkWorks_3D:
                    case WinLaseProductCode.WinLase_3D:
                    case WinLaseProductCode.WinLase_FTheta:
                    case WinLaseProductCode.MarkWorks_FTheta:
                    case WinLaseProductCode.WinLase_Projection:
                    case WinLaseProductCode.MarkWorks_Projection:
                        return DeviceConfigurationMode.ThreeAxis;
                    case WinLaseProductCode.WinLase:
                        return DeviceConfigurationMode.Scanhead;
                    default:
                        return this.configMode; 
                }
            }
            set
            {
                // For products with a fixed mode the stored field is forced to that mode and the
                // method returns early. In that case the lens, laser and motion configurations are
                // not reset to their defaults.
                switch (LECLibrary.ProductCode)
                {
                    case WinLaseProductCode.MarkWorks_3D:
                    case WinLaseProductCode.WinLase_3D:
                    case WinLaseProductCode.WinLase_FTheta:
                    case WinLaseProductCode.MarkWorks_FTheta:
                    case WinLaseProductCode.WinLase_Projection:
                    case WinLaseProductCode.MarkWorks_Projection:
                        this.configMode = DeviceConfigurationMode.ThreeAxis;
                        return;
                    case WinLaseProductCode.WinLase:
                        this.configMode = DeviceConfigurationMode.Scanhead;
                        return;
                    default:
                        break;
                }

                // Changing the mode replaces the lens, laser and motion with the library defaults.
                // Because the CurrentLens setter runs, the margins are reset and the view is
                // re-zoomed as a side effect.
                this.configMode = value;
                this.CurrentLens = LECLibrary.Instance.DefaultDeflectionSystem;
                this.CurrentLaser = LECLibrary.Instance.DefaultLaser;
                this.CurrentMotion = LECLibrary.Instance.DefaultMotion;

                if (configMode == DeviceConfigurationMode.ThreeAxis)
                {
                    // In ThreeAxis mode an active projection is replaced by an empty model whose
                    // STLSource is left at its default. The replacement goes through the
                    // ModelProjection setter so the container reacts to it.
                    if (this.modelProjection.STLSource != STLType.Off)
                    {
                        ProjectionModel pm = new ProjectionModel();
                        pm.FileName = String.Empty;
                        pm.Name = String.Empty;
                        this.ModelProjection = pm;
                    }
                }
            }
        }

        [Description("561")]
        [DisplayName("561")]
        [GlobalizedCategory("CAT3,3362")]
        [Editor(typeof(LaserConfigEditor), typeof(UITypeEditor))]
        [Browsable(true), ReadOnly(false)]
        public LaserConfig CurrentLaser
        {
            get
            {
                // While the default flag is set the library default is returned and the stored
                // laser is kept but not used, so a value set at that time does not show until the
                // flag is cleared.
                if (this.alwaysUseDefaultLaser)
                    return LECLibrary.Instance.DefaultLaser;
                else
                    return this.currentLaser;
            }
            set
            {
                // A null value is ignored and the previous laser stays in place.
                if (value == null) return;
                this.currentLaser = value;
            }
        }

		/// <summary>
		/// returns the last started laser
		/// </summary>
        [Browsable(false)]
		internal BaseConfiguration LastExecutedLaser
		{
			set { this.lastExecutedLaser = value; }
			get { return this.lastExecutedLaser; }
		}
		#endregion
		#region config parameters - shown on grid
		[DisplayName("3559"), Description("3559")]
		[Editor(typeof(LensConfigEditor), typeof(UITypeEditor))]
		[Browsable(true), ReadOnly(false), GlobalizedCategory("CAT3,3362")]
        public LensConfig CurrentLens
        {
            get 
            {
                // While the default flag is set the library default deflection system is returned
                // and the stored lens is ignored.
                if (this.alwaysUseDefaultDeflectionSystem)
                    return LECLibrary.Instance.DefaultDeflectionSystem;
                else
                    return this.currentLens; 
            }
            set
            {
				if (value == null) return;

                this.currentLens = value;
                // Every new lens also becomes the new originalLens as a clone, so an Off
                // projection restores this lens and not an earlier one.
                this.originalLens = this.currentLens.LensClone();
                // Margins are reinitialized here because the TopMargin and BottomMargin limits
                // depend on the lens field size.
                this.InitializeMargins();
                
				// Zooming needs a drawing control, so a job that is not shown only stores the
				// lens.
				if (drawingControl != null)
                    this.ZoomField(this.FieldRectangle);

                if (this.ContainingControl != null && this.ContainingControl is JobContainer)
                {
                    (this.ContainingControl as JobContainer).SetThreeAxisDeflectionSystem();
                }
            }
        }

		/// <summary>
		/// returns the last started lens
		/// </summary>
        [Browsable(false)]
		internal BaseConfiguration LastExecutedLens
		{
			set { this.lastExecutedLens = value; }
			get { return this.lastExecutedLens; }
		}

		/// <summary>
		/// returns a rectangle in bits according to the CurrentLens FieldSize in spiral mode
		/// </summary>
        [Browsable(false)]
		public Rectangle FieldRectangle
		{
			get
			{
				FieldSize fs = this.MaxFieldSize;
				// The field bounds are truncated to int, so fractional field sizes are rounded
				// toward zero.
				return new Rectangle((int)fs.XMin, (int)fs.YMin, (int)fs.Width, (int)fs.Height);
			}
		}

		#endregion
		#region config parameters - shown on grid - read only
		[DisplayName("485"), Description("485"), 
        Browsable(true), ReadOnly(true), GlobalizedCategory("CAT3,3362"),
		TypeConverter(typeof(FieldSizeConverter))]
		public FieldSize MaxFieldSize
		{
			get
			{			
				// A polygon motion system takes the field from its virtual canvas. Every other
				// system uses a square field built from the lens field size.
				if (this.CurrentMotion.SystemType != MotionSystemType.Polygon)
					return new FieldSize(this.CurrentLens.FieldSize);
				else
					return this.CurrentMotion.VirtualCanvasSize;
            }
		}
		#endregion

		#region config parameters - shown on grid
		[Browsable(true), ReadOnly(false), GlobalizedCategory("CAT3,3362")]
		[DisplayName("2662"), Description("2662")]
		[Editor(typeof(MotionConfigEditor), typeof(UITypeEditor))]
        public MotionConfig CurrentMotion
        {
            get
            {
                // While the default flag is set the library default motion is returned and the
                // stored motion is ignored.
                if (this.alwaysUseDefaultMotion)
                    return LECLibrary.Instance.DefaultMotion;
                else
                    return this.currentMotion;
            }
			set 
			{ 
				if (value == null) return;

                this.currentMotion = value;

				if (drawingControl != null)
					this.ZoomField(this.FieldRectangle);
			}
        }

		/// <summary>
		/// returns the last started motion config
		/// </summary>
        [Browsable(false)]
		internal BaseConfiguration LastExecutedMotion
		{
			set { this.lastExecutedMotion = value; }
			get { return this.lastExecutedMotion; }
		}

		#endregion

		#region polygon specific properties
		[Browsable(true), DisplayName("3994"), Description("3994")]
		[GlobalizedCategory("CAT3,4237")]
		[Editor(typeof(PolygonPageColorEditor), typeof(UITypeEditor))]
		[ReadOnly(false)]
		public string PolygonCanvasColor
		{
            get { return canvasColor.Name; }
			// Only Black and White are kept as named values. Any other name, including one that
			// differs only in case, sets the canvas to black. A null value throws here because
			// Equals is called on it.
			set
			{
                if (value.Equals(Color.Black.Name))
                {
                    this.canvasColor = Color.Black;
                    return;
                }
                if (value.Equals(Color.White.Name))
                {
                    this.canvasColor = Color.White;
                    return;
                }
                this.canvasColor = Color.Black;
			}
		}

		[Browsable(true), Description("3309")]
		[GlobalizedCategory("CAT3,4237")]
		[ReadOnly(false), DisplayName("3309")]
		public int PolygonRepetitions
		{
            get { return this.polygonProfile.Repetitions; }
            set { this.polygonProfile.Repetitions = value; }
		}

        [GlobalizedCategory("CAT3,4237")]
		[Description("4178")]
		[DisplayName("4178")]
		[Browsable(true), ReadOnly(false)]
		[TypeConverter(typeof(BitmapRepeatModeConverter))]
		public ElementRepeatMode PolygonRepeatMode
		{
			// The getter can change state: for a custom lens it forces the repeat mode back to
			// Standard before returning it, so reading the property alone can overwrite a stored
			// mode.
			get 
            {
                if (this.CurrentLens.DeflectionType == DeflectionSystemType.Custom)
                {
                    this.polygonProfile.RepeatMode = ElementRepeatMode.Standard;
                }

                return this.polygonProfile.RepeatMode; 
            }
            set 
            { 
                // For a custom lens any requested mode is replaced by Standard, so a custom lens
                // can only use Standard repetition.
                if (this.CurrentLens.DeflectionType == DeflectionSystemType.Custom)
                {
                    this.polygonProfile.RepeatMode = ElementRepeatMode.Standard;
                    return;
                }

                this.polygonProfile.RepeatMode = value; 
            }
		}

        [Browsable(false)]
        public Rectangle PolygonMarginsRectangle
        {
            // The y coordinate is BottomMargin and the height is TopMargin minus BottomMargin, so
            // the rectangle grows upward in world units, not downward as in screen coordinates.
            // Each margin is truncated to int before subtracting, so fractional margins lose up to
            // one unit in width or height; for example left 1.7 and right 10.2 give x 1 and width
            // 9.
            get { return new Rectangle(
                (int)this.LeftMargin,
                (int)this.BottomMargin,
                (int)this.RightMargin - (int)this.LeftMargin,
                (int)this.TopMargin - (int)this.BottomMargin); }
        }

        [Browsable(false)]
        public double LeftMargin
        {
            get { return leftMargin; }
        }

        [TypeConverter(typeof(DoubleDimensionConverter))]
        [DisplayName("3991"), Description("3991")]
		[Browsable(false), ReadOnly(false), GlobalizedCategory("CAT3,4237")]
        public double TopMargin
        {
            get { return topMargin; }
            // A new top margin must stay above the bottom margin and, for a non-custom lens, no
            // higher than half the lens field size. With a field size of 100 the accepted range is
            // from just above bottomMargin up to 50. Out-of-range values are dropped silently and
            // the old value is kept.
            set { 
                // With a custom deflection system only zero or negative top margins are accepted,
                // so the upper limit is 0 instead of half the field size.
                if (this.CurrentLens.DeflectionType == DeflectionSystemType.Custom)
                {
                    if(value > 0)
                        return;
                }
                else
                {
                    if (value > this.CurrentLens.FieldSize / 2)
                        return;
                }

                // The strict comparison rejects a top margin equal to the bottom margin, so the
                // margin rectangle never has zero or negative height.
                if (value <= this.bottomMargin)
                    return;

                topMargin = value; 
            }
        }

        [Browsable(false)]
        public double RightMargin
        {
            get { return rightMargin; }
        }

        [TypeConverter(typeof(DoubleDimensionConverter))]
		[DisplayName("3993"), Description("3993")]
		[Browsable(false), ReadOnly(false), GlobalizedCategory("CAT3,4237")]
        public double BottomMargin
        {
            get { return bottomMargin; }
            // The bottom margin must stay at or above minus half the lens field size and below the
            // top margin. With a field size of 100 it may range from -50 up to, but not including,
            // topMargin. Rejected values leave the old margin in place.
            set { 
                if (value < -this.CurrentLens.FieldSize / 2)
                    return;
                if (value >= this.topMargin)
                    return;

                bottomMargin = value; 
            }
        }

		[DisplayName("3915")]
		[TypeConverter(typeof(DoubleDimensionConverter))]
		[Browsable(true), ReadOnly(false), GlobalizedCategory("CAT3,4237")]
		[Description("3915")]
		public double PixelPitch
		{
            get { return this.polygonProfile.PixelPitch; }
			set
			{
                this.polygonProfile.PixelPitch = value;
				// Changing the pitch marks the objects to be regenerated, since their segments
				// depend on the polygon settings.
				this.ObjectsInvalid = true;
			}
		}

		[GlobalizedCategory("CAT3,4237")]
		[DisplayName("4492")]
		[Description("4492")]
		[Browsable(true), ReadOnly(false)]
		[TypeConverter(typeof(AlternatingModeConverter))]
		public AlternatingMode AlternatingLineDelayMode
		{
            get { return polygonProfile.AltLineDelayMode; }
			set
			{
                this.polygonProfile.AltLineDelayMode = value;
				this.ObjectsInvalid = true;
			}
		}

		[Description("4495"), DisplayName("4495")]
		[GlobalizedCategory("CAT3,4237")]
		[Browsable(true), ReadOnly(false)]
		public int LineDelayTime
		{
            get { return polygonProfile.AltLineDelay; }
			set
			{
                polygonProfile.AltLineDelay = value;
				this.ObjectsInvalid = true;
			}
		}

		/// <summary>
		/// The line delay as a distance, in display units (ManageBrowsableProps gives it the units
		/// label). The engine takes the delay as LineDelayTime, so this value stays with the job
		/// object and is not shown in the grid.
		/// </summary>
		[Description("4495"), DisplayName("4495")]
		[GlobalizedCategory("CAT3,4237")]
		[TypeConverter(typeof(DoubleDimensionConverter))]
		[Browsable(false), ReadOnly(false)]
		public double LineDelayDistance { get; set; }

        [Description("3872"),
        DisplayName("3872"), GlobalizedCategory("CAT3,4237")]
		[Browsable(true), ReadOnly(false)]
        public int OutputDpi
        {
            get { return polygonProfile.OutputDpi; }
            set
            {
                this.polygonProfile.OutputDpi = value;
                this.ObjectsInvalid = true;
            }
        }
		#endregion

        #endregion

        #endregion
    }
}
