using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
	//------------------------------------------------------------------------
	public class LECMark : LECBaseFPGA, IDisposable
	{
		#region Fields
		private Font cellIndexFont;
		private Brush arrayIndexBrush;
		protected LECCommonLib.BoundingRectF drawingBoundingRect;
		private bool lockAspectRatio;
		private ImageMirror objectMirror;
		private bool usePens;
		private bool markFill;
		private bool markFillFirst;
		/// <summary>
		/// Read through ArrayCellColl, which returns the group's first collection instead of this
		/// field while the mark sits in a group.
		/// </summary>
		internal ArrayCellCollection arrayCellCollection;
		private bool motfEnableBeginResetJump;
		private float motfObjectSpacing;
		private bool motfCharReset;
		private float motfCharacterSpacing;
		private bool enableMOTF;
		private FillStyle objFillStyle;
		private LECDefinitions.ImageType objOutlineElementType;
		private LECDefinitions.ImageType objFillElementType;
		private PassMode objPassMode;
		private FillPath objFillPath;
		private int fillSlope1;
		private int fillLineGrowth;
		private int fillGapTolerance;
		private int spacingGrowth;
		private int pixelPulseCount;
		private int dotPulseCount;
		private MarkParametersCollection profileCollection;
		private MotorProfile motorSettingsProfile;
		protected bool runtimeUIUpdate;
		private bool hasFrame;
		/// <summary>
		/// Flat float triples: opcode, then two values. Every reader steps through it by 3.
		/// </summary>
		protected float[] outlineList;
		protected float[] outlineDisplayList;
		private float[] fillDisplayList;
		private int leadinXJump;
		private int leadinYJump;
		private int leadinZJump;
		private int motfBeginResetXJump;
		private int motfBeginResetYJump;
		private int motfBeginResetZJump;
		private bool motfEnableEndResetJump;
		private int motfEndResetXJump;
		private int motfEndResetYJump;
		private int motfEndResetZJump;
		private int motfWaitForCount;
		private int motfCharWaitForCount;
		private double[] affineTransformArray;
		[Browsable(false)]
		private LECSegment intersectionHintSegment;
		/// <summary>
		/// Reset transform used between drawing lines in world space and node handles in screen
		/// space.
		/// </summary>
		private Matrix identityMatrix = new Matrix();
		internal PenCacheObject penCache = new PenCacheObject();
		protected Brush disabledHandleBrush = Brushes.Gray;
		protected Brush handleBrush = Brushes.Black;
		/// <summary>
		/// Lead-ins, lead-outs and power inflections taken out by StashPowerStateNodes, kept as
		/// distances along their poly-segment so they can be put back after the geometry changes.
		/// </summary>
		private List<NodeStash> _stashSegments = new List<NodeStash>();
		private LocationOrigin2D locationOrigin = LocationOrigin2D.LeftBottom;
		private ObjLocation objectLocation = new ObjLocation(0, 0);
		private bool markOutline = true;
		private bool markFrame = true;
		private bool markInArray = true;
		private bool showArrayPreviewIndex = true;
		private Color arrayPreviewIndexColor = Color.MediumBlue;
		private int motfResetJumpDelay = 100;
		private int motfCharResetJumpDelay = 100;
		private int numPasses = 1;
		private int fillNumPasses = 1;
		private int fillSpacing = 1000;
		private int fillSlope2 = 90;
		private int curveParam1 = 6;
		private int curveParam2 = 10;
		private float pixelSpacing = 100f;
		private int dotSpacing = 100;
		private int pixelScreenSize = 50;
		protected LECDefinitions.RuntimeUpdateMode runtimeUpdateMode = LECDefinitions.RuntimeUpdateMode.Always;
		protected LECCommonLib.BoundingRectF boundingRectangle;
		internal List<LECPolySegment> polySegmentList = new List<LECPolySegment>();
		internal List<LECPolySegment> polySegmentClipboardList = new List<LECPolySegment>();
		/// <summary>
		/// Kept in step by the segments themselves; the node-editing checks below read it for the
		/// current selection.
		/// </summary>
		private readonly HashSet<LECSegment> _selectedNodes = new HashSet<LECSegment>();
		#endregion

		#region Constructor
		/// <summary>
		/// Always builds exactly eight profiles; NumProperties and PropertiesToBytes both index
		/// profiles 0 to 7 and would fail with fewer.
		/// </summary>
		protected LECMark(LECJob owner)
			: base(owner)
		{
			// Initialize defaults
			profileCollection = new MarkParametersCollection(this);

			for (int i = 0; i < 8; i++)
			{
				profileCollection.Add(new MarkParameters(this));
			}

			motorSettingsProfile = new MotorProfile(this);

			affineTransformArray = new double[6];
			
			// Runs last because it reads the current layer and the owning job's direction setting.
			CacheDrawingPens();
		}

		/// <summary>
		/// Releases only brushes and pens this object created; the shared stock brushes are
		/// compared by reference and left alone.
		/// </summary>
		public void Dispose()
		{
			// The stock Brushes.Black instance is shared by the whole process and must never be
			// disposed here.
			if (handleBrush != null && handleBrush != Brushes.Black)
				handleBrush.Dispose();

			if (disabledHandleBrush != null && disabledHandleBrush != Brushes.Gray)
				disabledHandleBrush.Dispose();

			if (arrayIndexBrush != null)
				arrayIndexBrush.Dispose();

			if (penCache != null)
				penCache.Dispose();
		}

		#endregion

		#region IBrowsableObject Members

		#region Browsable Properties
		[GlobalizedCategory("CAT4,3154")]
		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("611")]
		[Description("611")]
		[TypeConverter(typeof(LayerAsPropertyConverter))]
		public override String LayerName
		{
			get
			{
				// The getter overwrites the stored name with the current layer's name, so a value
				// set without changing the layer does not survive the next read.
				layerName = this.CurrentLayer.Name;
				return layerName;
			}
			set
			{
				layerName = value;
				// Pen colours come from the layer, so the pen cache is rebuilt whenever the layer
				// changes.
				CacheDrawingPens();
			}
		}

		[GlobalizedCategory("CAT4,3154")]
		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("4093")]
		[Description("4093")]
		[TypeConverter(typeof(BooleanYesNoConverter))]
		public bool LockAspectRatio
		{
			get { return lockAspectRatio; }
			set
			{
				lockAspectRatio = value;
				InvalidFlags |= ObjInvalidFlags.InvalidateRuntimeData;
			}
		}

		[GlobalizedCategory("CAT4,3154")]
		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("420")]
		[Description("420")]
		[MergableProperty(false)]
		public ObjSize ObjectSize
		{
			// Width and height come from the same bounding rectangle; the second read goes through
			// the property again and returns the same value for an unchanged mark.
			get
			{
				LECCommonLib.BoundingRectF bounds = BoundingRectangle;
				return new ObjSize(bounds.Width, BoundingRectangle.Height);
			}
			set
			{
				// Zero or negative sizes are ignored silently rather than rejected.
				if (value.Width <= 0 ||
					value.Height <= 0)
					return;

				// A mark with no extent cannot be scaled, since the ratio below would divide by
				// zero.
				if (BoundingRectangle.Width == 0 && BoundingRectangle.Height == 0)
					return;

				ObjSize objSize = new ObjSize(value.Width, value.Height);

				// Whichever dimension changed drives the other. Example: a 10 x 5 mark set to
				// width 20 becomes 20 x 10. If both changed, width wins.
				if (LockAspectRatio == true)
				{
					if (value.Width != BoundingRectangle.Width && BoundingRectangle.Width != 0)
					{
						objSize.Height = value.Width / BoundingRectangle.Width * BoundingRectangle.Height;
						objSize.Width = value.Width;
					}
					else if (value.Height != BoundingRectangle.Height && BoundingRectangle.Height != 0)
					{
						objSize.Width = value.Height / BoundingRectangle.Height * BoundingRectangle.Width;
						objSize.Height = value.Height;
					}
				}

				// The transform is routed through ApplyTransform so that the outline, fill and
				// bounds are updated together.
				ApplyTransform(this, new LECTransformEventArgs(this, TransformMode.SetSize, objSize, false));
			}
		}

		[GlobalizedCategory("CAT4,3154")]
		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("3892")]
		[Description("3892")]
		[TypeConverter(typeof(FloatDimensionConverter))]
		[MergableProperty(false)]
		public float ObjectLength
		{
			get
			{
				return BoundingRectangle.Length;
			}
			set
			{
				if (value <= 0)
					return;

				ApplyTransform(this, new LECTransformEventArgs(this, TransformMode.SetLength, value, false));
			}
		}

		[GlobalizedCategory("CAT4,3154")]
		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("4004")]
		[Description("4004")]
		[TypeConverter(typeof(LocationOrigin2DConverter))]
		[MergableProperty(true)]
		public LocationOrigin2D LocationOrigin
		{
			get
			{
				return locationOrigin;
			}
			set
			{
				locationOrigin = value;
			}
		}

		[GlobalizedCategory("CAT4,3154")]
		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("4004")]
		[Description("4004")]
		[TypeConverter(typeof(LocationOrigin1DConverter))]
		[MergableProperty(true)]
		public LocationOrigin1D LocOriginLeftCenterRight
		{
			get
			{
				// Only the three bottom-row and centre origins map to a 1D value; every other 2D
				// origin reads back as Center.
				switch (this.locationOrigin)
				{
					case LocationOrigin2D.Center:
						return LocationOrigin1D.Center;
					case LocationOrigin2D.LeftBottom:
						return LocationOrigin1D.Left;
					case LocationOrigin2D.RightBottom:
						return LocationOrigin1D.Right;
					default:
						return LocationOrigin1D.Center;
				}
			}
			set
			{
				LocationOrigin1D loc = value;

				switch (loc)
				{
					case LocationOrigin1D.Left:
						this.locationOrigin = LocationOrigin2D.LeftBottom;
						break;

					case LocationOrigin1D.Center:
						this.locationOrigin = LocationOrigin2D.Center;
						break;

					case LocationOrigin1D.Right:
						this.locationOrigin = LocationOrigin2D.RightBottom;
						break;

					default:
						this.locationOrigin = LocationOrigin2D.Center;
						break;
				}		

			}
		}

		[GlobalizedCategory("CAT4,3154")]
		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("491")]
		[Description("491")]
		[MergableProperty(false)]
		public ObjLocation ObjectLocation
		{
			get
			{
				// LocationIsBoundingRect always returns false, so the clip rectangle branch below
				// is the one that runs.
				if (LocationIsBoundingRect == true)
				{
					switch (locationOrigin)
					{
						case LocationOrigin2D.Center:
							objectLocation.X = BoundingRectangle.Center.X;
							objectLocation.Y = BoundingRectangle.Center.Y;
							break;

						case LocationOrigin2D.LeftBottom:
							objectLocation.X = BoundingRectangle.LeftBottom.X;
							objectLocation.Y = BoundingRectangle.LeftBottom.Y;
							break;

						case LocationOrigin2D.LeftCenter:
							objectLocation.X = BoundingRectangle.LeftCenter.X;
							objectLocation.Y = BoundingRectangle.LeftCenter.Y;
							break;

						case LocationOrigin2D.LeftTop:
							objectLocation.X = BoundingRectangle.LeftTop.X;
							objectLocation.Y = BoundingRectangle.LeftTop.Y;
							break;

						case LocationOrigin2D.TopCenter:
							objectLocation.X = BoundingRectangle.TopCenter.X;
							objectLocation.Y = BoundingRectangle.TopCenter.Y;
							break;

						case LocationOrigin2D.RightTop:
							objectLocation.X = BoundingRectangle.RightTop.X;
							objectLocation.Y = BoundingRectangle.RightTop.Y;
							break;

						case LocationOrigin2D.RightCenter:
							objectLocation.X = BoundingRectangle.RightCenter.X;
							objectLocation.Y = BoundingRectangle.RightCenter.Y;
							break;

						case LocationOrigin2D.RightBottom:
							objectLocation.X = BoundingRectangle.RightBottom.X;
							objectLocation.Y = BoundingRectangle.RightBottom.Y;
							break;

						case LocationOrigin2D.BottomCenter:
							objectLocation.X = BoundingRectangle.BottomCenter.X;
							objectLocation.Y = BoundingRectangle.BottomCenter.Y;
							break;

						default:
							break;
					}

					return objectLocation;
				}

				// In these coordinates Top holds the smaller Y and Bottom the larger, so
				// LeftBottom reads Top and LeftTop reads Bottom.
				switch (locationOrigin)
				{
					case LocationOrigin2D.Center:
						// Midpoint of the clip rectangle. Example: Left 10, Right 30 gives X 20.
						objectLocation.X = ((ClipRectangle.Right - ClipRectangle.Left) / 2) + ClipRectangle.Left;
						objectLocation.Y = ((ClipRectangle.Bottom - ClipRectangle.Top) / 2) + ClipRectangle.Top;
						break;

					case LocationOrigin2D.LeftBottom:
						objectLocation.X = ClipRectangle.Left;
						objectLocation.Y = ClipRectangle.Top;
						break;

					case LocationOrigin2D.LeftCenter:
						objectLocation.X = ClipRectangle.Left;
						objectLocation.Y = ((ClipRectangle.Bottom - ClipRectangle.Top) / 2) + ClipRectangle.Top;
						break;

					case LocationOrigin2D.LeftTop:
						objectLocation.X = ClipRectangle.Left;
						objectLocation.Y = ClipRectangle.Bottom;
						break;

					case LocationOrigin2D.TopCenter:
						objectLocation.X = ((ClipRectangle.Right - ClipRectangle.Left) / 2) + ClipRectangle.Left;
						objectLocation.Y = ClipRectangle.Bottom;
						break;

					case LocationOrigin2D.RightTop:
						objectLocation.X = ClipRectangle.Right;
						objectLocation.Y = ClipRectangle.Bottom;
						break;

					case LocationOrigin2D.RightCenter:
						objectLocation.X = ClipRectangle.Right;
						objectLocation.Y = ((ClipRectangle.Bottom - ClipRectangle.Top) / 2) + ClipRectangle.Top;
						break;

					case LocationOrigin2D.RightBottom:
						objectLocation.X = ClipRectangle.Right;
						objectLocation.Y = ClipRectangle.Top;
						break;

					case LocationOrigin2D.BottomCenter:
						objectLocation.X = ((ClipRectangle.Right - ClipRectangle.Left) / 2) + ClipRectangle.Left;
						objectLocation.Y = ClipRectangle.Top;
						break;

					default:
						break;
				}

				return objectLocation;
			}
			set
			{
				// The stored location is the target point; ApplyTransform moves the mark so its
				// chosen origin lands there.
				this.objectLocation = value;

				ApplyTransform(this, new LECTransformEventArgs(this, TransformMode.SetLocation, this.objectLocation, false));
			}
		}

		[GlobalizedCategory("CAT4,3154")]
		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("2385")]
		[Description("2385")]
		[TypeConverter(typeof(DoubleAngleConverter))]
		[MergableProperty(false)]
		public double ObjectRotation
		{
			get
			{
				return this.boundingRectangle.Rotation;
			}
			set
			{
				// Folds angles of a full turn or more into one turn while keeping the sign.
				// Example: 370 becomes 10, -725 becomes -5.
				double val = value;

				if (Math.Abs(value) >= 360.0)
					val = value % 360;

				double currentRotation = this.boundingRectangle.Rotation;
				// SetRotation takes a delta, so the current rotation is subtracted. Example:
				// current 30, requested 45 sends 15.
				double newRotation = val - currentRotation;
				ApplyTransform(this, new LECTransformEventArgs(
					this, TransformMode.SetRotation, newRotation, false));
			}
		}

		[GlobalizedCategory("CAT4,3154")]
		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("4099")]
		[Description("4099")]
		[TypeConverter(typeof(ImageMirrorConverter))]
		[MergableProperty(true)]
		public ImageMirror ObjectMirror
		{
			get
			{
				return objectMirror;
			}
			set
			{
				objectMirror = value;
				InvalidFlags |= ObjInvalidFlags.InvalidateRuntimeData;
			}
		}
		#endregion

		#region Outline Properties
		[GlobalizedCategory("CAT5,680")]
		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("456")]
		[Description("456")]
		[TypeConverter(typeof(BooleanYesNoConverter))]
		public bool MarkOutline
		{
			get
			{
				return markOutline;
			}
			set
			{
				markOutline = value;
				InvalidFlags |= ObjInvalidFlags.InvalidateRuntimeData;
			}
		}

		[GlobalizedCategory("CAT5,680")]
		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("3957")]
		[Description("3957")]
		[TypeConverter(typeof(BooleanYesNoConverter))]
		public bool MarkFrame
		{
			get
			{
				return markFrame;
			}
			set
			{
				markFrame = value;
				InvalidFlags |= ObjInvalidFlags.InvalidateRuntimeData;
			}
		}
		#endregion

		#region Fill Properties

		
		[GlobalizedCategory("CAT5,680")]
		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("1743")]
		[Description("1743")]
		[TypeConverter(typeof(BooleanYesNoConverter))]
		public bool UsePens
		{
			get
			{
				return usePens;
			}
			set
			{
				usePens = value;
				this.InvalidFlags |= ObjInvalidFlags.InvalidateRuntimeData;
			}
		}

		[GlobalizedCategory("CAT5,680")]
		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("457")]
		[Description("457")]
		[TypeConverter(typeof(BooleanYesNoConverter))]
		public bool MarkFill
		{
			// These mark kinds never report a fill, whatever is stored.
			get
			{
				if (this is LECBitmap ||
					this is LECLine ||
					this is LECDrill ||
					this is LECSpiral)
					return false;
				else
					return markFill;
			}
			set
			{
				// Setting a fill on these kinds stores false so a later type check cannot
				// resurrect an old true value.
				if (this is LECBitmap ||
					this is LECLine ||
					this is LECDrill ||
					this is LECSpiral)
					markFill = false;
				else
					markFill = value;

				// Fill data is invalidated even when the stored value did not change, so the fill
				// is always regenerated.
				this.InvalidFlags |= ObjInvalidFlags.InvalidateFillData;
			}
		}

		[GlobalizedCategory("CAT5,680")]
		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("3195")]
		[Description("3195")]
		[TypeConverter(typeof(BooleanYesNoConverter))]
		public bool MarkFillFirst
		{
			get
			{
                return markFillFirst;
			}
			set
			{
                markFillFirst = value;
			}
		}
		#endregion

		#region Mark In Array
		[GlobalizedCategory("CAT6,3958")]
		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("3965")]
		[Description("3965")]
		[TypeConverter(typeof(BooleanYesNoConverter))]
		public bool MarkInArray
		{
			get
			{
				// For these two product codes array marking is never enabled, whatever was stored.
				switch (LECLibrary.ProductCode)
				{
					case WinLaseProductCode.WPC_SP200:
					case WinLaseProductCode.WPC_SP500:
						return false;
					default:
						return this.markInArray;
				}
			}
			set
			{
				switch (LECLibrary.ProductCode)
				{
					case WinLaseProductCode.WPC_SP200:
					case WinLaseProductCode.WPC_SP500:
						// Runtime data is not invalidated here because the value cannot change for
						// these products.
						this.markInArray = false;
						break;
					default:
						this.markInArray = value;
						this.InvalidFlags |= ObjInvalidFlags.InvalidateRuntimeData;
						break;
				}
				
			}
		}


		[Browsable(false)]
		public bool CanArrayMark
		{
			get
			{
				// Needs at least one cell; a mark in a group uses the group's cells.
				return this.MarkInArray && this.ArrayCellColl.Count > 0;
			}
		}

		[GlobalizedCategory("CAT6,3958")]
		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("3967")]
		[Description("3967")]
		[TypeConverter(typeof(BooleanYesNoConverter))]
		public bool ShowArrayPreviewIndex
		{
			get
			{
				return showArrayPreviewIndex;
			}
			set
			{
				showArrayPreviewIndex = value;
				InvalidFlags |= ObjInvalidFlags.InvalidateRuntimeData;
			}
		}

		[GlobalizedCategory("CAT6,3958")]
		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("3966")]
		[Description("3966")]
		public Color ArrayPreviewIndexColor
		{
			get
			{
				return arrayPreviewIndexColor;
			}
			set
			{
				arrayPreviewIndexColor = value;
				InvalidFlags |= ObjInvalidFlags.InvalidateRuntimeData;
			}
		}

		[GlobalizedCategory("CAT6,3958")]
		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("3959")]
		[Description("3959")]
		[TypeConverter(typeof(ArrayCellCollectionConverter))]
		public ArrayCellCollection ArrayCellColl
		{
			get
			{
				// Members of a group share the group's first array collection, so setting this
				// field has no visible effect while grouped.
				if (this.IsInGroup && this.OwnerObjectGroup != null)
					return this.OwnerObjectGroup.GetFirstArrayCellCollection();
				else
					return this.arrayCellCollection;
			}
			set
			{
				this.arrayCellCollection = value;
			}
		}
		#endregion

		#region Motion On the Fly
		[GlobalizedCategory("CAT7,1638")]
		[Browsable(false)]
		[ReadOnly(false)]
		[DisplayName("3348")]
		[Description("3348")]
		[TypeConverter(typeof(BooleanMOTFObjectTrackModeConverter))]
		public bool EnableBeginReset
		{
			get
			{
				return this.motfEnableBeginResetJump;
			}
			set
			{
				motfEnableBeginResetJump = value;
			}
		}

		[GlobalizedCategory("CAT7,1638")]
		[Browsable(false)]
		[DisplayName("4474")]
		[Description("4474")]
		[TypeConverter(typeof(FloatDimensionConverter))]
		[ReadOnly(false)]
		public float MOTFObjectSpacing
		{
			get
			{
				return motfObjectSpacing;
			}
			set
			{
				// Negative spacing is ignored.
				if (value < 0.0)
					return;

				motfObjectSpacing = value;
			}
		}

		[GlobalizedCategory("CAT7,1638")]
		[Browsable(false)]
		[ReadOnly(false)]
		[DisplayName("3198")]
		[Description("3198")]
		public int MOTFResetJumpDelay
		{
			get
			{
				return this.motfResetJumpDelay;
			}
			set
			{
				// Delays outside 1 to 100000 are ignored and the old value kept.
				if (value < 1 ||
					value > 100000)
					return;

				this.motfResetJumpDelay = value;
			}
		}

		[GlobalizedCategory("CAT7,1638")]
		[Browsable(false)]
		[ReadOnly(false)]
		[DisplayName("3895")]
		[Description("3895")]
		[TypeConverter(typeof(BooleanMOTFCharacterTrackModeConverter))]
		public bool MOTFCharReset
		{
			get
			{
				return this.motfCharReset;
			}
			set
			{
				this.motfCharReset = value;
				InvalidFlags |= ObjInvalidFlags.InvalidateRuntimeData;
			}
		}

		[GlobalizedCategory("CAT7,1638")]
		[Browsable(false)]
		[ReadOnly(false)]
		[DisplayName("3350")]
		[Description("3350")]
		[TypeConverter(typeof(FloatDimensionConverter))]
		public float MOTFCharacterSpacing
		{
			get
			{
				return this.motfCharacterSpacing;
			}
			set
			{
				this.motfCharacterSpacing = value;
			}
		}

		[GlobalizedCategory("CAT7,1638")]
		[Browsable(false)]
		[ReadOnly(false)]
		[DisplayName("3932")]
		[Description("3932")]
		public int MOTFCharResetJumpDelay
		{
			get
			{
				return this.motfCharResetJumpDelay;
			}
			set
			{
				if (value < 1 ||
					value > 100000)
					return;

				this.motfCharResetJumpDelay = value;
			}
		}

		[GlobalizedCategory("CAT5,1638")]
		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("1685")]
		[Description("1685")]
		[TypeConverter(typeof(BooleanYesNoConverter))]
		public bool EnableMOTF
		{
			get
			{
				return this.enableMOTF;
			}
			set
			{
				this.enableMOTF = value;
			}
		}
		#endregion

		#region Mark Engine Settings

		[Browsable(false)]
		public FillStyle MarkFillStyle
		{
			get
			{
				return objFillStyle;
			}
			set
			{
				objFillStyle = value;
				this.InvalidFlags |= ObjInvalidFlags.InvalidateFillData;
			}
		}

		[Browsable(false)]
		public LECDefinitions.ImageType OutlineElementType
		{
			get
			{
				return objOutlineElementType;
			}
			set
			{
				objOutlineElementType = value;
			}
		}

		[Browsable(false)]
		public LECDefinitions.ImageType FillElementType
		{
			get
			{
				return objFillElementType;
			}
			set
			{
				objFillElementType = value;
			}
		}

		[GlobalizedCategory("1667")]
		[Browsable(true)]
		[ReadOnly(false)]
		[DefaultValue(PassMode.Together)]
		[DisplayName("353")]
		[Description("353")]
		[TypeConverter(typeof(PassModeConverter))]
		public PassMode MarkPassMode
		{
			get
			{
				return objPassMode;
			}
			set
			{
				objPassMode = value;
			}
		}

		[GlobalizedCategory("1667")]
		[Browsable(true)]
		[ReadOnly(false)]
		[DefaultValue(1)]
		[DisplayName("355")]
		[Description("355")]
		public int NumPasses
		{
			get
			{
				return numPasses;
			}
			set
			{
				// Range 1 to 32767 keeps the value within a signed 16-bit field.
				if (value < 1 ||
					value > 32767)
					return;

				numPasses = value;
			}
		}

		[GlobalizedCategory("731")]
		[Browsable(true)]
		[ReadOnly(false)]
		[DefaultValue(FillPath.Normal)]
		[DisplayName("3268")]
		[Description("3268")]
		public FillPath MarkFillPath
		{
			get
			{
				return objFillPath;
			}
			set
			{
				objFillPath = value;
				this.InvalidFlags |= ObjInvalidFlags.InvalidateFillData;
			}
		}

		[GlobalizedCategory("731")]
		[Browsable(true)]
		[ReadOnly(false)]
		[DefaultValue(1)]
		[DisplayName("3270")]
		[Description("3270")]
		public int MarkFillNumPasses
		{
			get
			{
				return fillNumPasses;
			}
			set
			{
				// Only one or two fill passes are accepted.
				if (value < 1 ||
					value > 2)
					return;

				fillNumPasses = value;
				this.InvalidFlags |= ObjInvalidFlags.InvalidateFillData;
			}
		}

		[GlobalizedCategory("731")]
		[Browsable(true)]
		[ReadOnly(false)]
		[DefaultValue(1000)]
		[DisplayName("447")]
		[Description("447")]
		public int MarkFillSpacing
		{
			get
			{
				return fillSpacing;
			}
			set
			{
				// Zero spacing is refused, which would otherwise produce no line separation.
				if (value < 1 ||
					value > 32767)
					return;

				fillSpacing = value;
				this.InvalidFlags |= ObjInvalidFlags.InvalidateFillData;
			}
		}

		[GlobalizedCategory("731")]
		[Browsable(true)]
		[ReadOnly(false)]
		[DefaultValue(0)]
		[DisplayName("716")]
		[Description("716")]
		public int MarkFillSlope1
		{
			get
			{
				return fillSlope1;
			}
			set
			{
				// Slopes are angles limited to -90 to 90 degrees.
				if (value < -90 ||
					value > 90)
					return;

				fillSlope1 = value;
				this.InvalidFlags |= ObjInvalidFlags.InvalidateFillData;
			}
		}

		[GlobalizedCategory("731")]
		[Browsable(true)]
		[ReadOnly(false)]
		[DefaultValue(90)]
		[DisplayName("717")]
		[Description("717")]
		public int MarkFillSlope2
		{
			get
			{
				return fillSlope2;
			}
			set
			{
				if (value < -90 ||
					value > 90)
					return;

				fillSlope2 = value;
				this.InvalidFlags |= ObjInvalidFlags.InvalidateFillData;
			}
		}

		[GlobalizedCategory("731")]
		[Browsable(true)]
		[ReadOnly(false)]
		[DefaultValue(0)]
		[DisplayName("3196")]
		[Description("3196")]
		public int FillLineGrowth
		{
			get
			{
				return fillLineGrowth;
			}
			set
			{
				if (value < -1000 ||
					value > 1000)
					return;

				fillLineGrowth = value;
				this.InvalidFlags |= ObjInvalidFlags.InvalidateFillData;
			}
		}

		[GlobalizedCategory("731")]
		[Browsable(true)]
		[ReadOnly(false)]
		[DefaultValue(0)]
		[DisplayName("3100")]
		[Description("3100")]
		public int FillGapTolerance
		{
			get
			{
				return fillGapTolerance;
			}
			set
			{
				// The field starts at 0 although the setter never accepts 0; a fresh mark
				// therefore sends 0 until a value is set.
				if (value < 1 ||
					value > 30000)
					return;

				fillGapTolerance = value;
				this.InvalidFlags |= ObjInvalidFlags.InvalidateFillData;
			}
		}

		[GlobalizedCategory("731")]
		[Browsable(true)]
		[ReadOnly(false)]
		[DefaultValue(0)]
		[DisplayName("1847")]
		[Description("1847")]
		public int SpacingGrowth
		{
			get
			{
				return spacingGrowth;
			}
			set
			{
				if (value < -100 ||
					value > 100)
					return;

				spacingGrowth = value;
				this.InvalidFlags |= ObjInvalidFlags.InvalidateFillData;
			}
		}

		[GlobalizedCategory("731")]
		[Browsable(true)]
		[ReadOnly(false)]
		[DefaultValue(6)]
		[DisplayName("3209")]
		[Description("3209")]
		public int CurveParam1
		{
			get
			{
				return curveParam1;
			}
			set
			{
				if (value < 1 ||
					value > 100)
					return;

				curveParam1 = value;
				this.InvalidFlags |= ObjInvalidFlags.InvalidateFillData;
			}
		}

		[GlobalizedCategory("731")]
		[Browsable(true)]
		[ReadOnly(false)]
		[DefaultValue(10)]
		[DisplayName("3210")]
		[Description("3210")]
		public int CurveParam2
		{
			get
			{
				return curveParam2;
			}
			set
			{
				if (value < 1 ||
					value > 1000)
					return;

				curveParam2 = value;
				this.InvalidFlags |= ObjInvalidFlags.InvalidateFillData;
			}
		}

		[GlobalizedCategory("731")]
		[Browsable(true)]
		[ReadOnly(false)]
		[DefaultValue(1)]
		[DisplayName("1721")]
		[Description("1721")]
		public int PixelPulseCount
		{
			get
			{
				return pixelPulseCount;
			}
			set
			{
				// Zero pulses is accepted, unlike the spacing setters which still take 0 but
				// below.
				if (value < 0 ||
					value > 9999999)
					return;

				pixelPulseCount = value;
			}
		}

		[GlobalizedCategory("731")]
		[Browsable(true)]
		[ReadOnly(false)]
		[DefaultValue(100)]
		[DisplayName("1728")]
		[Description("1728")]
		public float PixelSpacing
		{
			get
			{
				return pixelSpacing;
			}
			set
			{
				// Zero spacing is accepted here; upper limit is the 16-bit unsigned maximum.
				if (value < 0 ||
					value > 65535)
					return;

				pixelSpacing = value;
				this.InvalidFlags |= ObjInvalidFlags.InvalidateFillData;
			}
		}

		[GlobalizedCategory("731")]
		[Browsable(true)]
		[ReadOnly(false)]
		[DefaultValue(1)]
		[DisplayName("1721")]
		[Description("1721")]
		public int DotPulseCount
		{
			get
			{
				return dotPulseCount;
			}
			set
			{
				if (value < 0 ||
					value > 9999999)
					return;

				dotPulseCount = value;
			}
		}

		[GlobalizedCategory("731")]
		[Browsable(true)]
		[ReadOnly(false)]
		[DefaultValue(100)]
		[DisplayName("1728")]
		[Description("1728")]
		public int DotSpacing
		{
			get
			{
				return dotSpacing;
			}
			set
			{
				if (value < 0 ||
					value > 65535)
					return;

				dotSpacing = value;
				this.InvalidFlags |= ObjInvalidFlags.InvalidateFillData;
			}
		}

		[GlobalizedCategory("731")]
		[Browsable(true)]
		[ReadOnly(false)]
		[DefaultValue(100)]
		[DisplayName("1732")]
		[Description("1732")]
		public int PixelScreenSize
		{
			get
			{
				return pixelScreenSize;
			}
			set
			{
				if (value < 1 ||
					value > 65535)
					return;

				pixelScreenSize = value;
				this.InvalidFlags |= ObjInvalidFlags.InvalidateFillData;
			}
		}

		[GlobalizedCategory("77")]
		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("3202")]
		[Description("3202")]
		public MarkParametersCollection Profiles
		{
			get
			{
				return this.profileCollection;
			}
			set
			{
				this.profileCollection = value;
			}
		}

		[GlobalizedCategory("CAT8,1606")]
		[Browsable(false)]
		[DisplayName("3201")]
		[Description("3201")]
		public MotorProfile MotorSettingsProfile
		{
			get
			{
				return motorSettingsProfile;
			}
			set
			{
				motorSettingsProfile = value;
			}
		}
		#endregion

		#region Execution Times
		[GlobalizedCategory("CAT9,3768")]
		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("2182")]
		[Description("2182")]
		[TypeConverter(typeof(DoubleExecutionTimeConverter))]
		public override double DelayTime
		{
			get
			{
				return delayTime;
			}
		}

		[GlobalizedCategory("CAT9,3768")]
		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("1877")]
		[Description("1877")]
		[TypeConverter(typeof(DoubleExecutionTimeConverter))]
		public override double JumpTime
		{
			get
			{
				return jumpTime;
			}
		}

		[GlobalizedCategory("CAT9,3768")]
		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("2181")]
		[Description("2181")]
		[TypeConverter(typeof(DoubleExecutionTimeConverter))]
		public override double MarkTime
		{
			get
			{
				return markTime;
			}
		}

		[GlobalizedCategory("CAT9,3768")]
		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("290")]
		[Description("290")]
		[TypeConverter(typeof(DoubleExecutionTimeConverter))]
		[MergableProperty(false)]
		public double TotalMarkTime
		{
			get
			{
				// Sum of the three times held by the base object; each is read-only here.
				return delayTime + jumpTime + markTime;
			}
		}
		#endregion
		#endregion

		#region Browsable Properties
		[Browsable(false)]
		public virtual RuntimeUpdateMode RuntimeUpdateMode
		{
			get
			{
				return runtimeUpdateMode;
			}
			set
			{
				runtimeUpdateMode = value;
			}
		}

		[Browsable(false)]
		public virtual bool RuntimeUIUpdate
		{
			get
			{
				return runtimeUIUpdate;
			}
			set
			{
				runtimeUIUpdate = value;
			}
		}

		[Browsable(false)]
		internal bool HasFrame
		{
			get
			{
				return hasFrame;
			}
			set
			{
				hasFrame = value;
			}
		}

		[Browsable(false)]
		internal override bool IsInGroup
		{
			get
			{
				// Any positive membership count means the mark belongs to a group.
				return GroupMembership > 0;
			}
		}
		
		[Browsable(false)]
		internal bool LocationIsBoundingRect
		{
			get
			{
				return false;
			}
		}

		[Browsable(false)]
		internal override ObjectGroup OwnerObjectGroup
		{
			get
			{
				return ownerObjectGroup;
			}
			set
			{
				ownerObjectGroup = value;
			}
		}

		[Browsable(false)]
		public override int GroupMembership
		{
			get
			{
				return groupMembership;
			}
			set
			{
				// Values outside 0 to 32767 are ignored.
				if (value < 0 ||
					value > 32767)
					return;

				groupMembership = value;
			}
		}

		[Browsable(false)]
		public float[] OutlineList
		{
			get
			{
				return outlineList;
			}
			set
			{
				outlineList = value;
			}
		}

		[Browsable(false)]
		public float[] OutlineDisplayList
		{
			get
			{
				return outlineDisplayList;
			}
			set
			{
				outlineDisplayList = value;
			}
		}

		[Browsable(false)]
		public float[] OutlineBackupList
		{
			get
			{
				return outlineBackupList;
			}
			set
			{
				outlineBackupList = value;
			}
		}
		
		[Browsable(false)]
		public float[] FillDisplayList
		{
			get
			{
				return fillDisplayList;
			}
			set
			{
				fillDisplayList = value;
			}
		}
		
		[Browsable(false)]
		public int LeadinXJump
		{
			get
			{
				return leadinXJump;
			}
			set
			{
				// Jump offsets are limited to the signed 16-bit range, -32768 to 32767.
				if (value < -32768 ||
					value > 32767)
					return;

				leadinXJump = value;
			}
		}

		[Browsable(false)]
		public int LeadinYJump
		{
			get
			{
				return leadinYJump;
			}
			set
			{
				if (value < -32768 ||
					value > 32767)
					return;

				leadinYJump = value;
			}
		}

		[Browsable(false)]
		public int LeadinZJump
		{
			get
			{
				return leadinZJump;
			}
			set
			{
				if (value < -32768 ||
					value > 32767)
					return;

				leadinZJump = value;
			}
		}

		[Browsable(false)]
		public int BeginResetX
		{
			get
			{
				return this.motfBeginResetXJump;
			}
			set
			{
				if (value < -32768 ||
					value > 32767)
					return;

				this.motfBeginResetXJump = value;
			}
		}

		[Browsable(false)]
		public int BeginResetY
		{
			get
			{
				return this.motfBeginResetYJump;
			}
			set
			{
				if (value < -32768 ||
					value > 32767)
					return;

				this.motfBeginResetYJump = value;
			}
		}

		[Browsable(false)]
		public int BeginResetZ
		{
			get
			{
				return this.motfBeginResetZJump;
			}
			set
			{
				if (value < -32768 ||
					value > 32767)
					return;

				this.motfBeginResetZJump = value;
			}
		}

		[Browsable(false)]
		public bool EnableEndReset
		{
			get
			{
				return this.motfEnableEndResetJump;
			}
			set
			{
				this.motfEnableEndResetJump = value;
			}
		}

		[Browsable(false)]
		public int EndResetX
		{
			get
			{
				return this.motfEndResetXJump;
			}
			set
			{
				if (value < -32768 ||
					value > 32767)
					return;

				this.motfEndResetXJump = value;
			}
		}

		[Browsable(false)]
		public int EndResetY
		{
			get
			{
				return this.motfEndResetYJump;
			}
			set
			{
				if (value < -32768 ||
					value > 32767)
					return;

				this.motfEndResetYJump = value;
			}
		}

		[Browsable(false)]
		public int EndResetZ
		{
			get
			{
				return this.motfEndResetZJump;
			}
			set
			{
				if (value < -32768 ||
					value > 32767)
					return;

				this.motfEndResetZJump = value;
			}
		}

		[Browsable(false)]
		public int MOTFWaitForCount
		{
			get
			{
				return motfWaitForCount;
			}
			set
			{
				// No range check, unlike the other on-the-fly values.
				this.motfWaitForCount = value;
			}
		}

		[Browsable(false)]
		public int MOTFCharWaitForCount
		{
			get
			{
				return motfCharWaitForCount;
			}
			set
			{
				this.motfCharWaitForCount = value;
			}
		}
		#endregion

		#region Private Properties
		[Browsable(false)]
		internal bool IsZeroDimension
		{
			get
			{
				LECCommonLib.BoundingRectF bounds = BoundingRectangle;
				// Zero only when both dimensions are zero; a horizontal or vertical line still has
				// a dimension.
				if (bounds.Height == 0
					&& bounds.Width == 0)
					return true;

				return false;
			}
		}

		[Browsable(false)]
		public LECCommonLib.BoundingRectF BoundingRectangle
		{
			get
			{
				// Bitmaps report their clip rectangle as the bounds instead of the stored
				// rectangle.
				if (this is LECBitmap)
					return this.boundingRectangle.ClipAsBoundingRectF;

				return this.boundingRectangle;
			}
		}

		[Browsable(false)]
		public RectangleF ClipRectangle
		{
			get
			{
				return BoundingRectangle.Clip;
			}
		}

		[Browsable(false)]
		public Rectangle ClipRectangleWithArrayPreview
		{
			get
			{
				return BoundingRectangle.Clip;
			}
		}

		[Browsable(false)]
		public double[] AffineTransformArray
		{
			get
			{
				return affineTransformArray;
			}
			set
			{
				affineTransformArray = value;
			}
		}

		[Browsable(false)]
		internal List<LECPolySegment> PolySegmentList
		{
			get
			{
				return this.polySegmentList;
			}
		}

		[Browsable(false)]
		internal List<LECPolySegment> PolySegmentClipboardList
		{
			get
			{
				return this.polySegmentClipboardList;
			}
		}

		internal LECSegment IntersectionHintSegment
		{
			get
			{
				return this.intersectionHintSegment;
			}
			set
			{
				intersectionHintSegment = value;
			}
		}

		[Browsable(false)]
		internal bool SelectedNodesCanCopy
		{
			get
			{
				// Copy needs whole poly-segments; a single partly selected one blocks the copy.
				int polySelectedCount = 0;
				foreach (LECPolySegment ps in this.PolySegmentList)
				{
					if (ps.SelectionState == LECPolySegment.NodeSelectionState.Partial)
						return false;

					if (ps.SelectionState == LECPolySegment.NodeSelectionState.All)
						polySelectedCount++;
				}

				return polySelectedCount > 0;
			}
		}

		[Browsable(false)]
		internal bool SelectedNodesCanDelete
		{
			get
			{
				// we can't delete all nodes. At least
				// one node must remain.
				foreach (LECPolySegment ps in this.PolySegmentList)
				{
					if (ps.SelectionState != LECPolySegment.NodeSelectionState.None)
					{
						// True as soon as one selected node anywhere can be removed; each
						// poly-segment decides what is deletable.
						if (ps.AtLeastOneSelectedNodeIsDeletable)
							return true;
					}
				}

				return false;
			}
		}

		[Browsable(false)]
		internal bool SelectedNodesCanBreakApart
		{
			get
			{
				// Either one single dead-end node, or one or more sequential partial selections,
				// but never a mix of the two.
				int polySelectedCount = 0;
				bool hasSelectedDeadEnd = false;

				foreach (LECPolySegment ps in this.PolySegmentList)
				{
					switch (ps.SelectionState)
					{
						
						case LECPolySegment.NodeSelectionState.One:
							// A selection of one poly-segment holding more than one node cannot be
							// split at a single point.
							if (ps.SelectedNodeCount > 1)
								return false;
							else if (hasSelectedDeadEnd || polySelectedCount > 0)
								return false;
							else if (ps.BreakApartNodeRef != null)
								hasSelectedDeadEnd = true;
							else
								return false;
							break;

						case LECPolySegment.NodeSelectionState.Partial:
							if (hasSelectedDeadEnd)
								return false;

							if (ps.SelectedNodesAreSequential == false)
								return false;
							
							polySelectedCount++;
							break;

						// A wholly selected poly-segment cannot be split apart.
						case LECPolySegment.NodeSelectionState.All:
							return false;
					}
				}

				if (polySelectedCount > 0)
					return true;

				if (hasSelectedDeadEnd)
					return true;

				return false;
			}
		}

		[Browsable(false)]
		internal bool SelectedNodesCanBreakOut
		{
			get
			{
				int partialCount = 0;
				int polySelectedCount = 0;

				foreach (LECPolySegment ps in this.PolySegmentList)
				{
					switch (ps.SelectionState)
					{
						case LECPolySegment.NodeSelectionState.One:
							return false;

						case LECPolySegment.NodeSelectionState.Partial:
							if (ps.SelectedNodesAreSequential == false)
								return false;

							partialCount++;
							break;

						case LECPolySegment.NodeSelectionState.All:
							polySelectedCount++;
							break;
					}
				}

				// At least two poly-segments must remain unselected, counting the first which
				// holds the bounding corners; otherwise nothing would be left behind.
				if (polySelectedCount >= this.PolySegmentList.Count - 1)
					return false;

				if (polySelectedCount > 0)
					return true;

				if (partialCount > 0)
					return true;

				return false;
			}
		}

		[Browsable(false)]
		internal bool SelectedNodesCanReverseCurve
		{
			get
			{
				foreach (LECPolySegment ps in this.PolySegmentList)
				{
					if (ps.SelectionState != LECPolySegment.NodeSelectionState.None)
						return true;
				}

				return false;
			}
		}

		[Browsable(false)]
		internal bool SelectedNodesCanJoin
		{
			get
			{
				// Join needs exactly one selected first node and one selected last node, each in a
				// different poly-segment.
				LECPolySegment first = null;
				LECPolySegment last = null;
				LECSegment selectedSeg = null;

				foreach (LECPolySegment ps in this.PolySegmentList)
				{
					if (ps.SelectedNodeCount > 1)
						return false;

					if (ps.SelectedNodeCount == 1)
					{
						selectedSeg = ps.GetSelectedSegment();

						if (selectedSeg == null)
							return false;

						// A third single-node selection fails here once both ends are taken.
						if (first != null && last != null)
							return false;

						if (ps.IsFirst(selectedSeg))
						{
							if (first != null)
								return false;
							else
								first = ps;
						}
						else if (ps.IsLast(selectedSeg))
						{
							if (last != null)
								return false;
							else
								last = ps;
						}
					}
				}

				if (first == null || last == null)
					return false;

				return true;
			}
		}

		[Browsable(false)]
		internal bool SelectedNodesCanBeCoincident
		{
			get
			{
				int numSelectedNodes = 0;

				foreach (LECPolySegment ps in this.PolySegmentList)
				{
					// Power inflection points are excluded because moving them would change the
					// ramp.
					if (ps.SelectedSegmentList.Any(n => n.PowerRampType == LECSegment.SegmentPowerRampType.Inflection))
						return false;

					numSelectedNodes += ps.SelectedNodeCount;
				}

				// Coincidence needs at least two selected nodes.
				if (numSelectedNodes > 1)
					return true;

				return false;
			}
		}

		[Browsable(false)]
		internal bool SelectedNodesAreDefaultType
		{
			get
			{
				foreach (LECPolySegment ps in this.PolySegmentList)
				{
					foreach (LECSegment seg in ps.SelectedSegmentList)
					{
						if (seg.LeadInOutType != LECSegment.SequenceLeadInOutType.Default)
							return false;
					}
				}

				return true;
			}
		}

		[Browsable(false)]
		internal bool SelectedNodesAreLeadInType
		{
			get
			{
				foreach (LECPolySegment ps in this.PolySegmentList)
				{
					foreach (LECSegment seg in ps.SelectedSegmentList)
					{
						if (seg.IsLeadIn == false)
							return false;
					}
				}

				return true;
			}
		}

		[Browsable(false)]
		internal bool SelectedNodesAreLeadOutType
		{
			get
			{
				foreach (LECPolySegment ps in this.PolySegmentList)
				{
					foreach (LECSegment seg in ps.SelectedSegmentList)
					{
						if (seg.IsLeadOut == false)
							return false;
					}
				}

				return true;
			}
		}

		[Browsable(false)]
		internal HashSet<LECSegment> SelectedNodes
		{
			get
			{
				return this._selectedNodes;
			}
		}
		#endregion

		#region Protected
		/// <summary>
		/// Must count exactly the records PropertiesToBytes writes, in the same conditions; any
		/// property added to one must be added to the other.
		/// </summary>
		protected override int NumProperties(int ACount)
		{
			if (outlineList != null)
				ACount++;

			// Same null checks as in PropertiesToBytes, so an absent list adds no record.
			if (FillDisplayList != null)
				ACount++;

			if (AffineTransformArray != null)
				ACount ++;

			ACount ++;		//Rotation
			ACount ++;		//FillElementType
			ACount ++;		//RuntimeUpdateMode
			ACount ++;		//MarkOutline
			ACount ++;		//MarkFill
			ACount ++;		//MarkFillFirst
			ACount ++;		//MarkFillPath
			ACount ++;		//MarkFillNumPasses
			ACount ++;		//MarkFillStyle
			ACount ++;		//MarkFillSpacing
			ACount ++;		//FillLineGrowth
			ACount ++;		//FillGapTolerance
			ACount ++;		//MarkFillSlope1
			ACount ++;		//MarkFillSlope2
			ACount ++;		//SpacingGrowth
			ACount ++;		//CurveParam1
			ACount ++;		//CurveParam2
			ACount ++;		//PixelSpacing
			ACount ++;		//DotSpacing
			ACount ++;		//PixelScreenSize
			ACount ++;		//OutlineElementType
			// Pixel pulse count, left out for drill marks to match PropertiesToBytes.
			if (!(this is LECDrill))
			    ACount ++;
			// Dot pulse count, written for every kind.
			ACount ++;
			ACount ++;		//GroupMembership
			ACount ++;		//EnableMOTF
			ACount ++;		//MOTFCharReset
			ACount ++;		//MOTFResetJumpDelay
			ACount ++;		//MOTFCharResetJumpDelay
			ACount ++;		//LeadinXJump
			ACount ++;		//LeadinYJump
			ACount ++;		//LeadinZJump
			ACount ++;		//EnableBeginReset
			ACount ++;		//BeginResetXJump
			ACount ++;		//BeginResetYJump
			ACount ++;		//BeginResetZJump
			ACount ++;		//EnableEndReset
			ACount ++;		//EndResetXJump
			ACount ++;		//EndResetYJump
			ACount ++;		//EndResetZJump
			ACount ++;		//MOTFWaitForCount
			ACount ++;		//MOTFCharWaitForCount
			// Motor profile reports its own record count.
			ACount += MotorProfile.NumProperties(); //MotorProfile
			// Each per-profile line counts one record for each of the eight profiles.
			ACount += 8;	//Profile[i].MarkSpeed
			ACount += 8;	//Profile[i].JumpSpeed
			ACount += 8;	//Profile[i].JumpDelay
			ACount += 8;	//Profile[i].MarkDelay
			ACount += 8;	//Profile[i].PolyDelay
			ACount += 8;	//Profile[i].LaserPower
			ACount += 8;	//Profile[i].LaserOff
			ACount += 8;	//Profile[i].LaserOn
			ACount += 8;	//Profile[i].TAxisPosition
			ACount += 8;	//Profile[i].ThreeDAxisPosition
			ACount += 8;	//Profile[i].T1Frequency
			ACount += 8;	//Profile[i].T2PulseWidth
			ACount += 8;	//Profile[i].EightBitWord
			ACount += 8;	//Profile[i].VariJumpDelay
			ACount += 8;	//Profile[i].VariJumpLength
			ACount += 8;	//Profile[i].WobbleAmplitude
			ACount += 8;	//Profile[i].WobbleFrequency
			ACount += 8;	//Profile[i].PowerReset
			ACount += 8;	//Profile[i].VariablePolydelay
			ACount += 8;	//Profile[i].UseVariablePolydelay
			ACount ++;		//NumPasses
			ACount ++;		//MarkPassMode
			return base.NumProperties(ACount);
		}

		protected override LECResponse PropertyFromBytes(ref byte[] byteArray, ref LECPropertyHeader propRecord)
		{
			return LECResponse.Ok;
		}

		/// <summary>
		/// Writes one record per property; the order and the conditional records must match
		/// NumProperties. Each record advances jumpTableStart and propertiesStart.
		/// </summary>
		protected override int PropertiesToBytes(ref byte[] byteArray, ref int jumpTableStart,
			ref int propertiesStart, ref int numProperties)
		{
			byte[] tmpProperty = null;

			if (OutlineList != null)
			{
				// Raw float bytes, four per entry. Example: a 300-entry list gives 1200 bytes.
				tmpProperty = new byte[OutlineList.Length * sizeof(float)];
				Buffer.BlockCopy(OutlineList, 0, tmpProperty, 0, OutlineList.Length * sizeof(float));
				objutils.GetPropertyHeaders(
							ref byteArray,					//Header information byte array
							"",								//Property group name
							"NativeOutlineList",			//Property value identifier
							ref tmpProperty,				//Property value
							0,								//Jump ID
							ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
							ref propertiesStart,			//Current offset from start of packet to start of unparsed data
							ref numProperties);				//Number of objects in the jump
			}

			if (FillDisplayList != null)
			{
				tmpProperty = new byte[FillDisplayList.Length * sizeof(float)];
				Buffer.BlockCopy(FillDisplayList, 0, tmpProperty, 0, FillDisplayList.Length * sizeof(float));
				objutils.GetPropertyHeaders(
							ref byteArray,					//Header information byte array
							"",								//Property group name
							"NativeFillList",				//Property value identifier
							ref tmpProperty,				//Property value
							0,								//Jump ID
							ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
							ref propertiesStart,			//Current offset from start of packet to start of unparsed data
							ref numProperties);				//Number of objects in the jump
			}

			if (AffineTransformArray != null)
			{
				// Six doubles give 48 bytes.
				tmpProperty = new byte[AffineTransformArray.Length * sizeof(double)];
				Buffer.BlockCopy(AffineTransformArray, 0, tmpProperty, 0, AffineTransformArray.Length * sizeof(double));
				objutils.GetPropertyHeaders(
							ref byteArray,					//Header information byte array
							"",								//Property group name
							"AffineTransformArray",			//Property value identifier
							ref tmpProperty,				//Property value
							0,								//Jump ID
							ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
							ref propertiesStart,			//Current offset from start of packet to start of unparsed data
							ref numProperties);				//Number of objects in the jump
			}

			tmpProperty = BitConverter.GetBytes(this.ObjectRotation);
			objutils.GetPropertyHeaders(
				ref byteArray,					//Header information byte array
				"",								//Property group name
				"Rotation",						//Property value identifier
				ref tmpProperty,				//Property value
				0,								//Jump ID
				ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
				ref propertiesStart,			//Current offset from start of packet to start of unparsed data
				ref numProperties);				//Number of objects in the jump

			// The fill element type is written under the name MarkImageType.
			tmpProperty = BitConverter.GetBytes((int)FillElementType);
			objutils.GetPropertyHeaders(
						ref byteArray,					//Header information byte array
						"",								//Property group name
						"MarkImageType",				//Property value identifier
						ref tmpProperty,				//Property value
						0,								//Jump ID
						ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
						ref propertiesStart,			//Current offset from start of packet to start of unparsed data
						ref numProperties);				//Number of objects in the jump

			tmpProperty = BitConverter.GetBytes((int)RuntimeUpdateMode);
			objutils.GetPropertyHeaders(
						ref byteArray,					//Header information byte array
						"",								//Property group name
						"RuntimeUpdateMode",			//Property value identifier
						ref tmpProperty,				//Property value
						0,								//Jump ID
						ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
						ref propertiesStart,			//Current offset from start of packet to start of unparsed data
						ref numProperties);				//Number of objects in the jump

			tmpProperty = BitConverter.GetBytes(this.MarkOutline);
			objutils.GetPropertyHeaders(
						ref byteArray,					//Header information byte array
						"",								//Property group name
						"MarkOutline",					//Property value identifier
						ref tmpProperty,				//Property value
						0,								//Jump ID
						ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
						ref propertiesStart,			//Current offset from start of packet to start of unparsed data
						ref numProperties);				//Number of objects in the jump

			tmpProperty = BitConverter.GetBytes(this.MarkFill);
			objutils.GetPropertyHeaders(
						ref byteArray,					//Header information byte array
						"",								//Property group name
						"MarkFill",						//Property value identifier
						ref tmpProperty,				//Property value
						0,								//Jump ID
						ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
						ref propertiesStart,			//Current offset from start of packet to start of unparsed data
						ref numProperties);				//Number of objects in the jump

			tmpProperty = BitConverter.GetBytes(this.MarkFillFirst);
			objutils.GetPropertyHeaders(
						ref byteArray,					//Header information byte array
						"",								//Property group name
						"MarkFillFirst",				//Property value identifier
						ref tmpProperty,				//Property value
						0,								//Jump ID
						ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
						ref propertiesStart,			//Current offset from start of packet to start of unparsed data
						ref numProperties);				//Number of objects in the jump

			tmpProperty = BitConverter.GetBytes((int)this.MarkFillPath);
			objutils.GetPropertyHeaders(
						ref byteArray,					//Header information byte array
						"",								//Property group name
						"MarkFillPath",					//Property value identifier
						ref tmpProperty,				//Property value
						0,								//Jump ID
						ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
						ref propertiesStart,			//Current offset from start of packet to start of unparsed data
						ref numProperties);				//Number of objects in the jump

			tmpProperty = BitConverter.GetBytes(this.MarkFillNumPasses);
			objutils.GetPropertyHeaders(
						ref byteArray,					//Header information byte array
						"",								//Property group name
						"MarkFillNumPasses",			//Property value identifier
						ref tmpProperty,				//Property value
						0,								//Jump ID
						ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
						ref propertiesStart,			//Current offset from start of packet to start of unparsed data
						ref numProperties);				//Number of objects in the jump

			tmpProperty = BitConverter.GetBytes((int)this.MarkFillStyle);
			objutils.GetPropertyHeaders(
						ref byteArray,					//Header information byte array
						"",								//Property group name
						"MarkFillStyle",				//Property value identifier
						ref tmpProperty,				//Property value
						0,								//Jump ID
						ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
						ref propertiesStart,			//Current offset from start of packet to start of unparsed data
						ref numProperties);				//Number of objects in the jump

			tmpProperty = BitConverter.GetBytes(this.MarkFillSpacing);
			objutils.GetPropertyHeaders(
						ref byteArray,					//Header information byte array
						"",								//Property group name
						"MarkFillSpacing",				//Property value identifier
						ref tmpProperty,				//Property value
						0,								//Jump ID
						ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
						ref propertiesStart,			//Current offset from start of packet to start of unparsed data
						ref numProperties);				//Number of objects in the jump

			tmpProperty = BitConverter.GetBytes(this.FillLineGrowth);
			objutils.GetPropertyHeaders(
						ref byteArray,					//Header information byte array
						"",								//Property group name
						"FillLineGrowth",				//Property value identifier
						ref tmpProperty,				//Property value
						0,								//Jump ID
						ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
						ref propertiesStart,			//Current offset from start of packet to start of unparsed data
						ref numProperties);				//Number of objects in the jump

			tmpProperty = BitConverter.GetBytes(this.FillGapTolerance);
			objutils.GetPropertyHeaders(
						ref byteArray,					//Header information byte array
						"",								//Property group name
						"FillGapTolerance",				//Property value identifier
						ref tmpProperty,				//Property value
						0,								//Jump ID
						ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
						ref propertiesStart,			//Current offset from start of packet to start of unparsed data
						ref numProperties);				//Number of objects in the jump

			tmpProperty = BitConverter.GetBytes(this.MarkFillSlope1);
			objutils.GetPropertyHeaders(
						ref byteArray,					//Header information byte array
						"",								//Property group name
						"MarkFillSlope1",				//Property value identifier
						ref tmpProperty,				//Property value
						0,								//Jump ID
						ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
						ref propertiesStart,			//Current offset from start of packet to start of unparsed data
						ref numProperties);				//Number of objects in the jump

			tmpProperty = BitConverter.GetBytes(this.MarkFillSlope2);
			objutils.GetPropertyHeaders(
						ref byteArray,					//Header information byte array
						"",								//Property group name
						"MarkFillSlope2",				//Property value identifier
						ref tmpProperty,				//Property value
						0,								//Jump ID
						ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
						ref propertiesStart,			//Current offset from start of packet to start of unparsed data
						ref numProperties);				//Number of objects in the jump

			tmpProperty = BitConverter.GetBytes(this.SpacingGrowth);
			objutils.GetPropertyHeaders(
						ref byteArray,					//Header information byte array
						"",								//Property group name
						"SpacingGrowth",				//Property value identifier
						ref tmpProperty,				//Property value
						0,								//Jump ID
						ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
						ref propertiesStart,			//Current offset from start of packet to start of unparsed data
						ref numProperties);				//Number of objects in the jump

			tmpProperty = BitConverter.GetBytes(this.CurveParam1);
			objutils.GetPropertyHeaders(
						ref byteArray,					//Header information byte array
						"",								//Property group name
						"CurveParam1",					//Property value identifier
						ref tmpProperty,				//Property value
						0,								//Jump ID
						ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
						ref propertiesStart,			//Current offset from start of packet to start of unparsed data
						ref numProperties);				//Number of objects in the jump

			tmpProperty = BitConverter.GetBytes(this.CurveParam2);
			objutils.GetPropertyHeaders(
						ref byteArray,					//Header information byte array
						"",								//Property group name
						"CurveParam2",					//Property value identifier
						ref tmpProperty,				//Property value
						0,								//Jump ID
						ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
						ref propertiesStart,			//Current offset from start of packet to start of unparsed data
						ref numProperties);				//Number of objects in the jump

			tmpProperty = BitConverter.GetBytes(this.PixelSpacing);
			objutils.GetPropertyHeaders(
						ref byteArray,					//Header information byte array
						"",								//Property group name
						"PixelSpacing",					//Property value identifier
						ref tmpProperty,				//Property value
						0,								//Jump ID
						ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
						ref propertiesStart,			//Current offset from start of packet to start of unparsed data
						ref numProperties);				//Number of objects in the jump

			tmpProperty = BitConverter.GetBytes(this.DotSpacing);
			objutils.GetPropertyHeaders(
						ref byteArray,					//Header information byte array
						"",								//Property group name
						"DotSpacing",					//Property value identifier
						ref tmpProperty,				//Property value
						0,								//Jump ID
						ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
						ref propertiesStart,			//Current offset from start of packet to start of unparsed data
						ref numProperties);				//Number of objects in the jump

			tmpProperty = BitConverter.GetBytes(this.PixelScreenSize);
			objutils.GetPropertyHeaders(
						ref byteArray,					//Header information byte array
						"",								//Property group name
						"PixelScreenSize",				//Property value identifier
						ref tmpProperty,				//Property value
						0,								//Jump ID
						ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
						ref propertiesStart,			//Current offset from start of packet to start of unparsed data
						ref numProperties);				//Number of objects in the jump

			tmpProperty = BitConverter.GetBytes((int)this.OutlineElementType);
			objutils.GetPropertyHeaders(
						ref byteArray,					//Header information byte array
						"",								//Property group name
						"OutlineElementType",			//Property value identifier
						ref tmpProperty,				//Property value
						0,								//Jump ID
						ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
						ref propertiesStart,			//Current offset from start of packet to start of unparsed data
						ref numProperties);				//Number of objects in the jump

			// Skipped for drills; NumProperties skips the same record.
			if (!(this is LECDrill))
			{
			    tmpProperty = BitConverter.GetBytes(this.PixelPulseCount);
			    objutils.GetPropertyHeaders(
				ref byteArray,					//Header information byte array
				"",								//Property group name
				"PixelPulseCount",				//Property value identifier
				ref tmpProperty,				//Property value
				0,								//Jump ID
				ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
				ref propertiesStart,			//Current offset from start of packet to start of unparsed data
				ref numProperties);				//Number of objects in the jump

			}
			tmpProperty = BitConverter.GetBytes(this.DotPulseCount);
			objutils.GetPropertyHeaders(
						ref byteArray,					//Header information byte array
						"",								//Property group name
						"DotPulseCount",				//Property value identifier
						ref tmpProperty,				//Property value
						0,								//Jump ID
						ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
						ref propertiesStart,			//Current offset from start of packet to start of unparsed data
						ref numProperties);				//Number of objects in the jump

			tmpProperty = BitConverter.GetBytes(this.GroupMembership);
			objutils.GetPropertyHeaders(
						ref byteArray,					//Header information byte array
						"",								//Property group name
						"GroupMembership",				//Property value identifier
						ref tmpProperty,				//Property value
						0,								//Jump ID
						ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
						ref propertiesStart,			//Current offset from start of packet to start of unparsed data
						ref numProperties);				//Number of objects in the jump

			tmpProperty = BitConverter.GetBytes(this.EnableMOTF);
			objutils.GetPropertyHeaders(
						ref byteArray,					//Header information byte array
						"",								//Property group name
						"EnableMOTF",					//Property value identifier
						ref tmpProperty,				//Property value
						0,								//Jump ID
						ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
						ref propertiesStart,			//Current offset from start of packet to start of unparsed data
						ref numProperties);				//Number of objects in the jump

			tmpProperty = BitConverter.GetBytes(this.MOTFCharReset);
			objutils.GetPropertyHeaders(
						ref byteArray,					//Header information byte array
						"",								//Property group name
						"MOTFCharReset",				//Property value identifier
						ref tmpProperty,				//Property value
						0,								//Jump ID
						ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
						ref propertiesStart,			//Current offset from start of packet to start of unparsed data
						ref numProperties);				//Number of objects in the jump

			tmpProperty = BitConverter.GetBytes(this.MOTFResetJumpDelay);
			objutils.GetPropertyHeaders(
						ref byteArray,					//Header information byte array
						"",								//Property group name
						"MOTFResetJumpDelay",			//Property value identifier
						ref tmpProperty,				//Property value
						0,								//Jump ID
						ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
						ref propertiesStart,			//Current offset from start of packet to start of unparsed data
						ref numProperties);				//Number of objects in the jump

			tmpProperty = BitConverter.GetBytes(this.MOTFCharResetJumpDelay);
			objutils.GetPropertyHeaders(
						ref byteArray,					//Header information byte array
						"",								//Property group name
						"MOTFCharResetJumpDelay",		//Property value identifier
						ref tmpProperty,				//Property value
						0,								//Jump ID
						ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
						ref propertiesStart,			//Current offset from start of packet to start of unparsed data
						ref numProperties);				//Number of objects in the jump

			tmpProperty = BitConverter.GetBytes(this.LeadinXJump);
			objutils.GetPropertyHeaders(
						ref byteArray,					//Header information byte array
						"",								//Property group name
						"LeadinXJump",					//Property value identifier
						ref tmpProperty,				//Property value
						0,								//Jump ID
						ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
						ref propertiesStart,			//Current offset from start of packet to start of unparsed data
						ref numProperties);				//Number of objects in the jump

			tmpProperty = BitConverter.GetBytes(this.LeadinYJump);
			objutils.GetPropertyHeaders(
						ref byteArray,					//Header information byte array
						"",								//Property group name
						"LeadinYJump",					//Property value identifier
						ref tmpProperty,				//Property value
						0,								//Jump ID
						ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
						ref propertiesStart,			//Current offset from start of packet to start of unparsed data
						ref numProperties);				//Number of objects in the jump

			tmpProperty = BitConverter.GetBytes(this.LeadinZJump);
			objutils.GetPropertyHeaders(
						ref byteArray,					//Header information byte array
						"",								//Property group name
						"LeadinZJump",					//Property value identifier
						ref tmpProperty,				//Property value
						0,								//Jump ID
						ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
						ref propertiesStart,			//Current offset from start of packet to start of unparsed data
						ref numProperties);				//Number of objects in the jump

			tmpProperty = BitConverter.GetBytes(this.EnableBeginReset);
			objutils.GetPropertyHeaders(
						ref byteArray,					//Header information byte array
						"",								//Property group name
						"EnableBeginReset",				//Property value identifier
						ref tmpProperty,				//Property value
						0,								//Jump ID
						ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
						ref propertiesStart,			//Current offset from start of packet to start of unparsed data
						ref numProperties);				//Number of objects in the jump

			tmpProperty = BitConverter.GetBytes(this.BeginResetX);
			objutils.GetPropertyHeaders(
						ref byteArray,					//Header information byte array
						"",								//Property group name
						"BeginResetX",					//Property value identifier
						ref tmpProperty,				//Property value
						0,								//Jump ID
						ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
						ref propertiesStart,			//Current offset from start of packet to start of unparsed data
						ref numProperties);				//Number of objects in the jump

			tmpProperty = BitConverter.GetBytes(this.BeginResetY);
			objutils.GetPropertyHeaders(
						ref byteArray,					//Header information byte array
						"",								//Property group name
						"BeginResetY",					//Property value identifier
						ref tmpProperty,				//Property value
						0,								//Jump ID
						ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
						ref propertiesStart,			//Current offset from start of packet to start of unparsed data
						ref numProperties);				//Number of objects in the jump

			tmpProperty = BitConverter.GetBytes(this.BeginResetZ);
			objutils.GetPropertyHeaders(
						ref byteArray,					//Header information byte array
						"",								//Property group name
						"BeginResetZ",					//Property value identifier
						ref tmpProperty,				//Property value
						0,								//Jump ID
						ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
						ref propertiesStart,			//Current offset from start of packet to start of unparsed data
						ref numProperties);				//Number of objects in the jump

			tmpProperty = BitConverter.GetBytes(this.EnableEndReset);
			objutils.GetPropertyHeaders(
						ref byteArray,					//Header information byte array
						"",								//Property group name
						"EnableEndReset",				//Property value identifier
						ref tmpProperty,				//Property value
						0,								//Jump ID
						ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
						ref propertiesStart,			//Current offset from start of packet to start of unparsed data
						ref numProperties);				//Number of objects in the jump

			tmpProperty = BitConverter.GetBytes(this.EndResetX);
			objutils.GetPropertyHeaders(
						ref byteArray,					//Header information byte array
						"",								//Property group name
						"EndResetX",					//Property value identifier
						ref tmpProperty,				//Property value
						0,								//Jump ID
						ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
						ref propertiesStart,			//Current offset from start of packet to start of unparsed data
						ref numProperties);				//Number of objects in the jump

			tmpProperty = BitConverter.GetBytes(this.EndResetY);
			objutils.GetPropertyHeaders(
						ref byteArray,					//Header information byte array
						"",								//Property group name
						"EndResetY",					//Property value identifier
						ref tmpProperty,				//Property value
						0,								//Jump ID
						ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
						ref propertiesStart,			//Current offset from start of packet to start of unparsed data
						ref numProperties);				//Number of objects in the jump

			tmpProperty = BitConverter.GetBytes(this.EndResetZ);
			objutils.GetPropertyHeaders(
						ref byteArray,					//Header information byte array
						"",								//Property group name
						"EndResetZ",					//Property value identifier
						ref tmpProperty,				//Property value
						0,								//Jump ID
						ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
						ref propertiesStart,			//Current offset from start of packet to start of unparsed data
						ref numProperties);				//Number of objects in the jump

			tmpProperty = BitConverter.GetBytes(this.MOTFWaitForCount);
			objutils.GetPropertyHeaders(
						ref byteArray,					//Header information byte array
						"",								//Property group name
						"MOTFWaitForCount",				//Property value identifier
						ref tmpProperty,				//Property value
						0,								//Jump ID
						ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
						ref propertiesStart,			//Current offset from start of packet to start of unparsed data
						ref numProperties);				//Number of objects in the jump

			tmpProperty = BitConverter.GetBytes(this.MOTFCharWaitForCount);
			objutils.GetPropertyHeaders(
						ref byteArray,					//Header information byte array
						"",								//Property group name
						"MOTFCharWaitForCount",			//Property value identifier
						ref tmpProperty,				//Property value
						0,								//Jump ID
						ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
						ref propertiesStart,			//Current offset from start of packet to start of unparsed data
						ref numProperties);				//Number of objects in the jump

			// Motor settings are written between the single values and the profiles, matching the
			// counting order.
			MotorProfile.PropertiesToBytes(ref this.motorSettingsProfile, ref byteArray, "MotorSettingsProfile", ref jumpTableStart,
				ref propertiesStart, ref numProperties);

			for (int i = 0; i < 8; i++)
			{
				// The profile index doubles as the jump ID so the eight sets of values can be told
				// apart.
				tmpProperty = BitConverter.GetBytes(this.Profiles[i].MarkSpeed);
				objutils.GetPropertyHeaders(
							ref byteArray,					//Header information byte array
							"Profiles",						//Property group name
							"MarkSpeed",					//Property value identifier
							ref tmpProperty,				//Property value
							i,					//Jump ID
							ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
							ref propertiesStart,			//Current offset from start of packet to start of unparsed data
							ref numProperties);				//Number of objects in the jump

				tmpProperty = BitConverter.GetBytes(this.Profiles[i].JumpSpeed);
				objutils.GetPropertyHeaders(
							ref byteArray,					//Header information byte array
							"Profiles",						//Property group name
							"JumpSpeed",					//Property value identifier
							ref tmpProperty,				//Property value
							i,					//Jump ID
							ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
							ref propertiesStart,			//Current offset from start of packet to start of unparsed data
							ref numProperties);				//Number of objects in the jump

				tmpProperty = BitConverter.GetBytes(this.Profiles[i].JumpDelay);
				objutils.GetPropertyHeaders(
							ref byteArray,					//Header information byte array
							"Profiles",						//Property group name
							"JumpDelay",					//Property value identifier
							ref tmpProperty,				//Property value
							i,					//Jump ID
							ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
							ref propertiesStart,			//Current offset from start of packet to start of unparsed data
							ref numProperties);				//Number of objects in the jump

				tmpProperty = BitConverter.GetBytes(this.Profiles[i].MarkDelay);
				objutils.GetPropertyHeaders(
							ref byteArray,					//Header information byte array
							"Profiles",						//Property group name
							"MarkDelay",					//Property value identifier
							ref tmpProperty,				//Property value
							i,					//Jump ID
							ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
							ref propertiesStart,			//Current offset from start of packet to start of unparsed data
							ref numProperties);				//Number of objects in the jump

				tmpProperty = BitConverter.GetBytes(this.Profiles[i].PolyDelay);
				objutils.GetPropertyHeaders(
							ref byteArray,					//Header information byte array
							"Profiles",						//Property group name
							"PolyDelay",					//Property value identifier
							ref tmpProperty,				//Property value
							i,					//Jump ID
							ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
							ref propertiesStart,			//Current offset from start of packet to start of unparsed data
							ref numProperties);				//Number of objects in the jump

				tmpProperty = BitConverter.GetBytes(this.Profiles[i].LaserPower);
				objutils.GetPropertyHeaders(
							ref byteArray,					//Header information byte array
							"Profiles",						//Property group name
							"LaserPower",					//Property value identifier
							ref tmpProperty,				//Property value
							i,					//Jump ID
							ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
							ref propertiesStart,			//Current offset from start of packet to start of unparsed data
							ref numProperties);				//Number of objects in the jump

				tmpProperty = BitConverter.GetBytes(this.Profiles[i].LaserOff);
				objutils.GetPropertyHeaders(
							ref byteArray,					//Header information byte array
							"Profiles",						//Property group name
							"LaserOff",						//Property value identifier
							ref tmpProperty,				//Property value
							i,					//Jump ID
							ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
							ref propertiesStart,			//Current offset from start of packet to start of unparsed data
							ref numProperties);				//Number of objects in the jump

				tmpProperty = BitConverter.GetBytes(this.Profiles[i].LaserOn);
				objutils.GetPropertyHeaders(
							ref byteArray,					//Header information byte array
							"Profiles",						//Property group name
							"LaserOn",						//Property value identifier
							ref tmpProperty,				//Property value
							i,					//Jump ID
							ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
							ref propertiesStart,			//Current offset from start of packet to start of unparsed data
							ref numProperties);				//Number of objects in the jump

				tmpProperty = BitConverter.GetBytes(this.Profiles[i].TAxisPosition);
				objutils.GetPropertyHeaders(
							ref byteArray,					//Header information byte array
							"Profiles",						//Property group name
							"TAxisPosition",				//Property value identifier
							ref tmpProperty,				//Property value
							i,					//Jump ID
							ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
							ref propertiesStart,			//Current offset from start of packet to start of unparsed data
							ref numProperties);				//Number of objects in the jump

				tmpProperty = BitConverter.GetBytes(this.Profiles[i].ThreeDAxisPosition);
				objutils.GetPropertyHeaders(
							ref byteArray,					//Header information byte array
							"Profiles",						//Property group name
							"ThreeDAxisPosition",			//Property value identifier
							ref tmpProperty,				//Property value
							i,					//Jump ID
							ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
							ref propertiesStart,			//Current offset from start of packet to start of unparsed data
							ref numProperties);				//Number of objects in the jump

				tmpProperty = BitConverter.GetBytes(this.Profiles[i].T1Frequency);
				objutils.GetPropertyHeaders(
							ref byteArray,					//Header information byte array
							"Profiles",						//Property group name
							"T1Frequency",					//Property value identifier
							ref tmpProperty,				//Property value
							i,					//Jump ID
							ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
							ref propertiesStart,			//Current offset from start of packet to start of unparsed data
							ref numProperties);				//Number of objects in the jump

				tmpProperty = BitConverter.GetBytes(this.Profiles[i].T2PulseWidth);
				objutils.GetPropertyHeaders(
							ref byteArray,					//Header information byte array
							"Profiles",						//Property group name
							"T2PulseWidth",					//Property value identifier
							ref tmpProperty,				//Property value
							i,					//Jump ID
							ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
							ref propertiesStart,			//Current offset from start of packet to start of unparsed data
							ref numProperties);				//Number of objects in the jump

				tmpProperty = BitConverter.GetBytes(this.Profiles[i].EightBitWord);
				objutils.GetPropertyHeaders(
							ref byteArray,					//Header information byte array
							"Profiles",						//Property group name
							"EightBitWord",					//Property value identifier
							ref tmpProperty,				//Property value
							i,					//Jump ID
							ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
							ref propertiesStart,			//Current offset from start of packet to start of unparsed data
							ref numProperties);				//Number of objects in the jump

				tmpProperty = BitConverter.GetBytes(this.Profiles[i].VariJumpDelay);
				objutils.GetPropertyHeaders(
							ref byteArray,					//Header information byte array
							"Profiles",						//Property group name
							"VariJumpDelay",				//Property value identifier
							ref tmpProperty,				//Property value
							i,					//Jump ID
							ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
							ref propertiesStart,			//Current offset from start of packet to start of unparsed data
							ref numProperties);				//Number of objects in the jump


				tmpProperty = BitConverter.GetBytes(this.Profiles[i].VariJumpLength);
				objutils.GetPropertyHeaders(
							ref byteArray,					//Header information byte array
							"Profiles",						//Property group name
							"VariJumpLength",				//Property value identifier
							ref tmpProperty,				//Property value
							i,					//Jump ID
							ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
							ref propertiesStart,			//Current offset from start of packet to start of unparsed data
							ref numProperties);				//Number of objects in the jump


				tmpProperty = BitConverter.GetBytes(this.Profiles[i].WobbleAmplitude);
				objutils.GetPropertyHeaders(
							ref byteArray,					//Header information byte array
							"Profiles",						//Property group name
							"WobbleAmplitude",				//Property value identifier
							ref tmpProperty,				//Property value
							i,					//Jump ID
							ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
							ref propertiesStart,			//Current offset from start of packet to start of unparsed data
							ref numProperties);				//Number of objects in the jump


				tmpProperty = BitConverter.GetBytes(this.Profiles[i].WobbleFrequency);
				objutils.GetPropertyHeaders(
							ref byteArray,					//Header information byte array
							"Profiles",						//Property group name
							"WobbleFrequency",				//Property value identifier
							ref tmpProperty,				//Property value
							i,					//Jump ID
							ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
							ref propertiesStart,			//Current offset from start of packet to start of unparsed data
							ref numProperties);				//Number of objects in the jump

				tmpProperty = BitConverter.GetBytes(this.Profiles[i].PowerReset);
				objutils.GetPropertyHeaders(
							ref byteArray,					//Header information byte array
							"Profiles",						//Property group name
							"PowerReset",					//Property value identifier
							ref tmpProperty,				//Property value
							i,					//Jump ID
							ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
							ref propertiesStart,			//Current offset from start of packet to start of unparsed data
							ref numProperties);				//Number of objects in the jump

				tmpProperty = BitConverter.GetBytes(this.Profiles[i].VariablePolydelay);
				objutils.GetPropertyHeaders(
							ref byteArray,					//Header information byte array
							"Profiles",						//Property group name
							"VariablePolydelay",			//Property value identifier
							ref tmpProperty,				//Property value
							i,					//Jump ID
							ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
							ref propertiesStart,			//Current offset from start of packet to start of unparsed data
							ref numProperties);				//Number of objects in the jump

				tmpProperty = BitConverter.GetBytes(this.Profiles[i].UseVariablePolydelay);
				objutils.GetPropertyHeaders(
							ref byteArray,					//Header information byte array
							"Profiles",						//Property group name
							"UseVariablePolydelay",			//Property value identifier
							ref tmpProperty,				//Property value
							i,					//Jump ID
							ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
							ref propertiesStart,			//Current offset from start of packet to start of unparsed data
							ref numProperties);				//Number of objects in the jump
			}

			tmpProperty = BitConverter.GetBytes(this.NumPasses);
			objutils.GetPropertyHeaders(
						ref byteArray,					//Header information byte array
						"",								//Property group name
						"NumPasses",					//Property value identifier
						ref tmpProperty,				//Property value
						0,								//Jump ID
						ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
						ref propertiesStart,			//Current offset from start of packet to start of unparsed data
						ref numProperties);				//Number of objects in the jump

			tmpProperty = BitConverter.GetBytes((int)this.MarkPassMode);
			objutils.GetPropertyHeaders(
						ref byteArray,					//Header information byte array
						"",								//Property group name
						"MarkPassMode",					//Property value identifier
						ref tmpProperty,				//Property value
						0,								//Jump ID
						ref jumpTableStart,				//Offset from start of packet to start of FPGA headers
						ref propertiesStart,			//Current offset from start of packet to start of unparsed data
						ref numProperties);				//Number of objects in the jump

			// Base properties follow this object's records.
			return base.PropertiesToBytes(ref byteArray, ref jumpTableStart,
				ref propertiesStart, ref numProperties);
		}

		internal override bool HitTest(PointF p)
		{
			// The cheap clip test runs first and rejects most points before the bounding rectangle
			// test.
			if (ClipRectangle.Contains(p) == false)
				return false;
			
			return BoundingRectangle.Contains(p);
		}

		internal override bool HitTest(RectangleF r)
		{
			// Used for culling: any overlap of the view with the clip rectangle counts.
			return this.ClipRectangleWithArrayPreview.IntersectsWith(drawingutils.RectangleFToRectangle(r));
		}

		/// <summary>
		/// Finds the node or line under the mouse. With Shift the search runs forward and prefers
		/// ordinary nodes over power inflections; without it, backward and prefers inflections. If
		/// no node is hit, a line hit is tried and the nearest point on it is stored as the
		/// intersection hint.
		/// </summary>
		protected internal void SegmentHitTestHelper(
			LECCommonLib.PointD worldMousePoint,
			Point screenMousePoint,
			bool shiftDown,
			RectangleF worldClipRectangle,
			double nodeHitTolerance,
			double lineHitTolerance,
			MouseMode mousePointerMode,
			ref LECSegment hitSegment,
			out HitTestResult hitResult,
			Predicate<LECSegment> predicate)
		{
			hitResult = HitTestResult.NoHit;
			// Cleared first so a stale hint from a previous move is never used after a miss.
			this.IntersectionHintSegment = null;
			hitSegment = null;
			LECPolySegment ps;
			LECSegment seg;

			if (shiftDown == true)
			{
				for (int i = 0; i < this.PolySegmentList.Count; i++)
				{
					ps = this.PolySegmentList[i];

					for (int j = 0; j < ps.SegmentList.Count; j++)
					{
						seg = ps.SegmentList[j];

						switch (seg.OpCode)
						{
							case WinLaseOpcodes.LL_Corner:
							case WinLaseOpcodes.UL_Corner:
							case WinLaseOpcodes.UR_Corner:
							case WinLaseOpcodes.LR_Corner:
								// Bounding corner segments are never editable nodes.
								continue;
						}

						if (drawingutils.RectContainsLine(ref worldClipRectangle,
							new LECCommonLib.Vector2DD(
							seg.LineBegin.X,
							seg.LineBegin.Y,
							seg.LineEnd.X,
							seg.LineEnd.Y)) == true)
						{
							RectangleF screenHit = RectangleF.Inflate(seg.NodeHandleRect, (float)nodeHitTolerance, (float)nodeHitTolerance);

							if (screenHit.Contains(screenMousePoint))
							{
								if (predicate == null || predicate(seg) == true)
								{
									// An inflection node is kept only until an ordinary node on
									// the same spot is found, which then wins and ends the search.
									if (hitSegment == null ||
										seg.PowerRampType != LECSegment.SegmentPowerRampType.Inflection) 
									{
										hitSegment = seg;
										hitResult = seg.HitTest(mousePointerMode);
										
										if (hitSegment.PowerRampType != LECSegment.SegmentPowerRampType.Inflection)
										{
											return;
										}
									}
								}
							}
						}
					}
				}
			}
			else
			{
				for (int i = this.PolySegmentList.Count - 1; i >= 0; i--)
				{
					ps = this.PolySegmentList[i];

					for (int j = ps.SegmentList.Count - 1; j >= 0; j--)
					{
						seg = (LECSegment)ps.SegmentList[j];

						switch (seg.OpCode)
						{
							case WinLaseOpcodes.LL_Corner:
							case WinLaseOpcodes.UL_Corner:
							case WinLaseOpcodes.UR_Corner:
							case WinLaseOpcodes.LR_Corner:
								continue;
						}

						// Continuation lead segments are not picked as nodes without Shift.
						if (seg.LeadInOutType == LECSegment.SequenceLeadInOutType.Continue_Lead)
							continue;

						if (drawingutils.RectContainsLine(ref worldClipRectangle,
							new LECCommonLib.Vector2DD(
							seg.LineBegin.X,
							seg.LineBegin.Y,
							seg.LineEnd.X,
							seg.LineEnd.Y)) == true)
						{
							RectangleF screenHit = RectangleF.Inflate(seg.NodeHandleRect, (float)nodeHitTolerance, (float)nodeHitTolerance);

							if (screenHit.Contains(screenMousePoint) == true)
							{
								if (predicate == null || predicate(seg) == true)
								{
									// Here the reverse: an ordinary node is kept until an
									// inflection on the same spot is found.
									if (hitSegment == null ||
										seg.PowerRampType == LECSegment.SegmentPowerRampType.Inflection)
									{
										hitSegment = seg;
										hitResult = seg.HitTest(mousePointerMode);
										
										if (hitSegment.PowerRampType == LECSegment.SegmentPowerRampType.Inflection)
										{
											return;
										}
									}
								}
							}
						}
					}
				}
			}

			// A node hit takes precedence over a line hit.
			if (hitSegment != null)
				return;
				
			LECCommonLib.PointD hintPoint = new LECCommonLib.PointD(0, 0);
			foreach (LECPolySegment currentPolySegment in this.PolySegmentList)
			{
				foreach (LECSegment currentSegment in currentPolySegment.SegmentList)
				{
					switch (currentSegment.OpCode)
					{
						case WinLaseOpcodes.Jump:
						case WinLaseOpcodes.LL_Corner:
						case WinLaseOpcodes.UL_Corner:
						case WinLaseOpcodes.UR_Corner:
						case WinLaseOpcodes.LR_Corner:
							break;

						default:
							switch (currentSegment.LeadInOutType)
							{
								case LECSegment.SequenceLeadInOutType.Begin_Lead_In:
								case LECSegment.SequenceLeadInOutType.Begin_End_Lead_Out:
								case LECSegment.SequenceLeadInOutType.Continue_Lead:
								case LECSegment.SequenceLeadInOutType.End_Lead_In:
								case LECSegment.SequenceLeadInOutType.End_Lead_Out:
									// Lead segments can only be hit as lines while Shift is held.
									if (shiftDown == false)
										continue;
									break;
							}

							if (drawingutils.RectContainsLine(ref worldClipRectangle,
								new LECCommonLib.Vector2DD(
									currentSegment.LineBegin.X,
									currentSegment.LineBegin.Y,
									currentSegment.LineEnd.X,
									currentSegment.LineEnd.Y)) == true)
							{
								if (predicate == null || predicate(currentSegment) == true)
								{
									if (lecmath.PointOnLine(
										worldMousePoint,
										currentSegment.LineBegin,
										currentSegment.LineEnd,
										lineHitTolerance,
										ref hintPoint) == true)
									{
										hitSegment = currentSegment;
										hitSegment.IntersectionHint = new LECCommonLib.PointD(hintPoint);
										this.IntersectionHintSegment = hitSegment;
										hitResult = HitTestResult.Line;
										return;
									}
								}
							}
							
							break;
					}
				}
			}
		}

		protected internal HitTestResult RectangleContainsNodeHelper(MouseMode mousePointerMode, LECSegment seg, RectangleF screenSelectionRectangle)
		{
			if (screenSelectionRectangle.Contains(seg.NodeHandleRect) == false)
				return HitTestResult.NoHit;

			return seg.HitTest(mousePointerMode);
		}

        /// <summary>
        /// Each pen is cloned from the layer and the previous clone disposed, so this object owns
        /// every cached pen and may change its colour freely.
        /// </summary>
        internal virtual void CacheDrawingPens()
		{
            Layer layer = this.CurrentLayer;
			// Direction-aware pens are used only for selected states; unselected pens always
			// ignore the direction setting.
			bool showDirection = parentJob.ShowDirection;
			
			if (penCache.defaultPen != null)
				penCache.defaultPen.Dispose();
            penCache.defaultPen = (Pen)layer.GetJumpPen(Layer.JumpPenTask.Default, false).Clone();

			if (penCache.transformPen != null)
				penCache.transformPen.Dispose();
            penCache.transformPen = (Pen)layer.GetMarkPen(Layer.MarkPenTask.Transform, false).Clone();

			if (penCache.outlineSelectedDisabledPen != null)
				penCache.outlineSelectedDisabledPen.Dispose();
            penCache.outlineSelectedDisabledPen = (Pen)layer.GetMarkPen(Layer.MarkPenTask.OutlineSelectedDisabled, showDirection).Clone();

			if (penCache.outlineJumpSelectedDisabledPen != null)
				penCache.outlineJumpSelectedDisabledPen.Dispose();
            penCache.outlineJumpSelectedDisabledPen = (Pen)layer.GetJumpPen(Layer.JumpPenTask.OutlineJumpSelectedDisabled, showDirection).Clone();

			if (penCache.outlineUnselectedDisabledPen != null)
				penCache.outlineUnselectedDisabledPen.Dispose();
            penCache.outlineUnselectedDisabledPen = (Pen)layer.GetMarkPen(Layer.MarkPenTask.OutlineUnselectedDisabled, false).Clone();


			if (penCache.outlineSelectedPen != null)
				penCache.outlineSelectedPen.Dispose();
            penCache.outlineSelectedPen = (Pen)layer.GetMarkPen(Layer.MarkPenTask.OutlineSelected, showDirection).Clone();

			if (penCache.outlineJumpSelectedPen != null)
				penCache.outlineJumpSelectedPen.Dispose();
            penCache.outlineJumpSelectedPen = (Pen)layer.GetJumpPen(Layer.JumpPenTask.OutlineJumpSelected, showDirection).Clone();


			if (penCache.outlineUnselectedPen != null)
				penCache.outlineUnselectedPen.Dispose();
            penCache.outlineUnselectedPen = (Pen)layer.GetMarkPen(Layer.MarkPenTask.OutlineUnselected, false).Clone();

			if (penCache.outlineJumpUnselectedPen != null)
				penCache.outlineJumpUnselectedPen.Dispose();
            penCache.outlineJumpUnselectedPen = (Pen)layer.GetJumpPen(Layer.JumpPenTask.OutlineJumpUnselected, false).Clone();


			if (penCache.fillSelectedPen != null)
				penCache.fillSelectedPen.Dispose();
            penCache.fillSelectedPen = (Pen)layer.GetMarkPen(Layer.MarkPenTask.FillSelected, showDirection).Clone();

			if (penCache.fillJumpSelectedPen != null)
				penCache.fillJumpSelectedPen.Dispose();
            penCache.fillJumpSelectedPen = (Pen)layer.GetJumpPen(Layer.JumpPenTask.FillJumpSelected, showDirection).Clone();


			if (penCache.fillUnselectedPen != null)
				penCache.fillUnselectedPen.Dispose();
            penCache.fillUnselectedPen = (Pen)layer.GetMarkPen(Layer.MarkPenTask.FillUnselected, false).Clone();

			if (penCache.fillJumpUnselectedPen != null)
				penCache.fillJumpUnselectedPen.Dispose();
            penCache.fillJumpUnselectedPen = (Pen)layer.GetJumpPen(Layer.JumpPenTask.FillJumpUnselected, false).Clone();


			if (penCache.segmentOutlinePen != null)
				penCache.segmentOutlinePen.Dispose();
            penCache.segmentOutlinePen = (Pen)layer.GetMarkPen(Layer.MarkPenTask.SegmentOutlineUnselected, showDirection).Clone();

			if (penCache.segmentOutlinePenSelected != null)
				penCache.segmentOutlinePenSelected.Dispose();
            penCache.segmentOutlinePenSelected = (Pen)layer.GetMarkPen(Layer.MarkPenTask.SegmentOutlineSelected, showDirection).Clone();

			if (penCache.segmentJumpPen != null)
				penCache.segmentJumpPen.Dispose();
            penCache.segmentJumpPen = (Pen)layer.GetJumpPen(Layer.JumpPenTask.SegmentJumpUnselected, showDirection).Clone();

			if (penCache.segmentJumpPenSelected != null)
				penCache.segmentJumpPenSelected.Dispose();
            penCache.segmentJumpPenSelected = (Pen)layer.GetJumpPen(Layer.JumpPenTask.SegmentJumpSelected, showDirection).Clone();

			if (penCache.segmentLeadInPen != null)
				penCache.segmentLeadInPen.Dispose();
            penCache.segmentLeadInPen = (Pen)layer.GetMarkPen(Layer.MarkPenTask.SegmentLeadIn, showDirection).Clone();

			if (penCache.segmentLeadOutPen != null)
				penCache.segmentLeadOutPen.Dispose();
            penCache.segmentLeadOutPen = (Pen)layer.GetMarkPen(Layer.MarkPenTask.SegmentLeadout, showDirection).Clone();
		}

		private void GetVectorDrawingPens(
			VectorlistType listType,
			LECJob.SpecialDrawing drawMode,
			ref Pen outlinePen,
			ref Pen jumpPen)
		{
			switch(listType)
			{
				case VectorlistType.Outline:
					// Transform previews use the transform pen regardless of the marking state.
					if (drawMode == LECJob.SpecialDrawing.TransformScale ||
						drawMode == LECJob.SpecialDrawing.TransformOther)
					{
						outlinePen = penCache.transformPen;
						jumpPen = penCache.defaultPen;
					}
					else
					{
						// A mark whose outline is switched off is drawn with disabled pens.
						if (this.MarkOutline == false)
						{
							if (drawMode == LECJob.SpecialDrawing.ScreenGroup ||
								drawMode == LECJob.SpecialDrawing.ObjectGroup)
							{
								outlinePen = penCache.outlineSelectedDisabledPen;
								jumpPen = penCache.outlineJumpSelectedDisabledPen;
							}
							else
							{
								outlinePen = penCache.outlineUnselectedDisabledPen;
								jumpPen = penCache.defaultPen;
							}
						}
						else
						{
							if (drawMode == LECJob.SpecialDrawing.ScreenGroup ||
								drawMode == LECJob.SpecialDrawing.ObjectGroup)
							{
								outlinePen = penCache.outlineSelectedPen;
								jumpPen = penCache.outlineJumpSelectedPen;
							}
							else
							{
								outlinePen = penCache.outlineUnselectedPen;
								jumpPen = penCache.outlineJumpUnselectedPen;
							}
						}
					}
					break;

				case VectorlistType.Fill:
					if(drawMode == LECJob.SpecialDrawing.ScreenGroup ||
						drawMode == LECJob.SpecialDrawing.ObjectGroup)
					{
						outlinePen = penCache.fillSelectedPen;
						jumpPen = penCache.fillJumpSelectedPen;
					}
					else
					{
						outlinePen = penCache.fillUnselectedPen;
						jumpPen = penCache.fillJumpUnselectedPen;
					}
					break;

				default:
					break;
			}
		}

		protected virtual Color GetPenColor(int pen, Color currentColor)
		{
			return currentColor;
        }

		internal void Draw(
			DBGraphics memGraphics,
			RectangleF worldClipRectangle,
			RectangleF worldClientRectangle,
			VectorlistType listType,
            LECJob.SpecialDrawing drawMode)
		{
			float[] listToDraw = null;

			// Both branches draw the outline list; the display list is not used here.
			if (drawMode == LECJob.SpecialDrawing.TransformScale ||
				drawMode == LECJob.SpecialDrawing.TransformOther)
			{
				listToDraw = this.OutlineList;
			}
			else
			{
				listToDraw = this.OutlineList;
			}
			
			if (listType == VectorlistType.Fill)
			{
				// A missing fill list simply draws nothing.
				if (this.FillDisplayList == null)
					return;

				listToDraw = this.FillDisplayList;
			}

			this.DrawList(memGraphics,
				worldClipRectangle,
				worldClientRectangle,
				listType, 
				listToDraw,
				drawMode);
		}

        /// <summary>
        /// Draws a triple-encoded vector list. Jumps only move the pen; line opcodes draw from the
        /// last point. To keep redraws fast, only every (varJumpCountGoal+1)-th visible line is
        /// drawn.
        /// </summary>
        internal virtual void DrawList(
            DBGraphics memGraphics,
            RectangleF worldClipRectangle,
            RectangleF worldClientRectangle,
            VectorlistType listType, float[] listToDraw, LECJob.SpecialDrawing drawMode)
        {
            if (listToDraw == null)
                return;

            bool showJumps = parentJob.ShowJumps;
            Pen outlinePen = null;
            Pen jumpPen = null;
            GetVectorDrawingPens(listType, drawMode, ref outlinePen, ref jumpPen);

            if (drawMode != LECJob.SpecialDrawing.ArrayCell)
            {
                // Array cells keep the rectangle set by DrawArrayPreview instead.
                drawingBoundingRect = this.BoundingRectangle.Clone();
            }
            else
            {
                outlinePen = penCache.arrayPreviewPen;
            }

            // Drawing counts as consuming the pending runtime and fill changes; the flags are
            // cleared even if the mark is then culled.
            this.InvalidFlags &= ~ObjInvalidFlags.InvalidateRuntimeData;
            this.InvalidFlags &= ~ObjInvalidFlags.InvalidateFillData;

            // Orphan drawing bypasses culling.
            if (drawMode != LECJob.SpecialDrawing.Orphan && HitTest(worldClipRectangle) == false)
            {
                return;
            }

            SolidBrush pointBrush = new SolidBrush(outlinePen.Color);
            bool firstPoint = true;

            LECCommonLib.PointF4D beginPoint = new LECCommonLib.PointF4D(0, 0, 0, 0);

            // A fixed 4-pixel dot converted to world units. Example: zoom factor 2 gives 2 world
            // units.
            double SizeOfPoint = 4.0D / parentJob.ZoomScaleFactor;

            LECCommonLib.WinLaseOpcodes opCode;
            //x0 is the first point of this line, x1 is the second, y0 is the first point of this line, y1 is the second point of this line
            LECCommonLib.Vector2DD currentLine= new LECCommonLib.Vector2DD();

            PointF tempPointF = new PointF(0, 0);
            float[] tempDisplayList;
            int intVarJump = 0;
            int varJumpCountGoal = 0;

            if (listType == VectorlistType.Outline)
            {
                //Make a calculation, basically, draw every nth line.
                LECCommonLib.BoundingRectF curBoundingRectF = drawingutils.GetBoundingRectF(listToDraw);
                // Mean of width and height. Top is subtracted from... here Top minus Bottom is
                // taken as the height.
                float widthCurrentMark = ((curBoundingRectF.Right - curBoundingRectF.Left) + (curBoundingRectF.Top - curBoundingRectF.Bottom)) / 2; //This is height and width of mark
                //The Panel's Size
                if (widthCurrentMark > 0f)
                {
                    //The clip rectangle's current size on the panel
                    float PanelSize = (worldClientRectangle.Right - worldClientRectangle.Left + (worldClientRectangle.Bottom - worldClientRectangle.Top)) / 2;
                    // Example: panel mean 1000, mark mean 100 gives zoom 10.
                    float currentZoom = PanelSize / widthCurrentMark;
                    //Working on default max points for speed
                    float defaultNumPoints = 150000.0f / (listToDraw.Length / 3f);//listToDraw.Length des divided by 3 = number of lines;
                    // With zoom 10 and 15 above the goal is negative and clamped to 0, so every
                    // line is drawn; only small, dense marks skip lines.
                    varJumpCountGoal = (int)currentZoom - (int)defaultNumPoints;
                    if(varJumpCountGoal < 0)
                        varJumpCountGoal = 0;
                    #region slow down selector
                    
                    if (drawMode == LECJob.SpecialDrawing.TransformScale || drawMode == LECJob.SpecialDrawing.TransformOther ||
                        drawMode == LECJob.SpecialDrawing.Orphan || drawMode == LECJob.SpecialDrawing.ArrayCell)
                    {
                        // Previews skip twice as many lines as normal drawing.
                        varJumpCountGoal = varJumpCountGoal * 2;
                    }
                    #endregion
                }
                else
                    varJumpCountGoal = 0;
            }

            for (int i = 0; i < listToDraw.Length; i += 3)
            {
                opCode = (LECCommonLib.WinLaseOpcodes)((int)listToDraw[i]);

                switch (opCode)
                {
                    case LECCommonLib.WinLaseOpcodes.VectorPen:
                        if (UsePens == true)
                        {
                            if (MarkOutline == true && listType == VectorlistType.Outline)
                            {
                                if(drawMode==LECJob.SpecialDrawing.ScreenGroup || drawMode == LECJob.SpecialDrawing.ObjectGroup)
                                {
                                    // Pen numbers of 0 or less keep the current colour.
                                    if ((int)listToDraw[i + 1] > 0)
                                    {
                                        outlinePen.Color = GetPenColor((int)listToDraw[i + 1], outlinePen.Color);

                                        if(pointBrush != null)
                                            pointBrush.Dispose();

                                        // Point dots follow the new pen colour.
                                        pointBrush = new SolidBrush(outlinePen.Color);
                                    }
                                }
                            }
                        }
                        break;
                    case LECCommonLib.WinLaseOpcodes.Jump:
                    case LECCommonLib.WinLaseOpcodes.VariJump:
                        // The first jump only sets the start point; there is no previous point to
                        // draw from.
                        if (showJumps == true && firstPoint == false)
                        {
                            if (drawingutils.LineClip(ref worldClipRectangle,
                                    new LECCommonLib.Vector2DD(
                                        beginPoint.X,
                                        beginPoint.Y,
                                        listToDraw[i + 1],
                                        listToDraw[i + 2]),
                                    ref currentLine) == true)
                            {
                                //For speed sake, we might want to shut this off
                                if (intVarJump == varJumpCountGoal)
                                {
                                    if (opCode == LECCommonLib.WinLaseOpcodes.VariJump)
                                        memGraphics.g.DrawLine(penCache.jumpFirePen,
                                            (float)currentLine.x0,
                                            (float)currentLine.y0,
                                            (float)currentLine.x1,
                                            (float)currentLine.y1);
                                    else
                                        memGraphics.g.DrawLine(jumpPen,
                                            (float)currentLine.x0,
                                            (float)currentLine.y0,
                                            (float)currentLine.x1,
                                            (float)currentLine.y1);

                                    intVarJump = 0;
                                }
                                else
                                    intVarJump++;
                            }
                        }

                        // VariJump end points get a dot even when jumps are hidden.
                        if (opCode == LECCommonLib.WinLaseOpcodes.VariJump
                            && drawingutils.PointInRect(ref worldClipRectangle,
                                    listToDraw[i + 1],  listToDraw[i + 2]))
                        {
                            memGraphics.g.FillEllipse(pointBrush,
                                (float)(listToDraw[i + 1] - SizeOfPoint / 2),
                                (float)(listToDraw[i + 2] - SizeOfPoint / 2),
                                (float)SizeOfPoint,
                                (float)SizeOfPoint);
                        }

                        beginPoint.X = listToDraw[i + 1];
                        beginPoint.Y = listToDraw[i + 2];
                        beginPoint.Z = 0;
                        firstPoint = false;
                        break;
                    case LECCommonLib.WinLaseOpcodes.VectorPolyLine:
                    case LECCommonLib.WinLaseOpcodes.VectorSplineLine:
                    case LECCommonLib.WinLaseOpcodes.VectorLine:
                    case LECCommonLib.WinLaseOpcodes.VectorSplineCurve:
                        if (drawingutils.LineClip(ref worldClipRectangle,
                            new LECCommonLib.Vector2DD(
                                beginPoint.X,
                                beginPoint.Y,
                                listToDraw[i + 1],
                                listToDraw[i + 2]),
                            ref currentLine) == true)
                        {
                            //We can jump every line we like and still draw the correct curve shape
                            if (intVarJump == varJumpCountGoal)
                            {
                                memGraphics.g.DrawLine(outlinePen, 
                                    (float)currentLine.x0,
                                    (float)currentLine.y0,
                                    (float)currentLine.x1,
                                    (float)currentLine.y1);

                                intVarJump = 0;
                            }
                            else
                                intVarJump++;
                        }
                        beginPoint.X = listToDraw[i + 1];
                        beginPoint.Y = listToDraw[i + 2];
                        beginPoint.Z = 0;
                        break;
                    case LECCommonLib.WinLaseOpcodes.SetCenter:
                        //Set Offset
                        tempPointF.X = listToDraw[i + 1];
                        // Centre stored for the following polygon or spiral opcode.
                        tempPointF.Y = listToDraw[i + 2];
                        break;
                    case LECCommonLib.WinLaseOpcodes.DrawSpiral:
                    case LECCommonLib.WinLaseOpcodes.DrawPoly:
                        if (opCode == LECCommonLib.WinLaseOpcodes.DrawPoly)
                            tempDisplayList = objutils.GetPolygon(tempPointF, listToDraw[i + 1], (int)listToDraw[i + 2]);
                        else// Spirals
                            tempDisplayList = objutils.GetSpiral(tempPointF, listToDraw[i + 1], listToDraw[i + 2]);

                        // Expanded shape lists are drawn recursively with the same pens and
                        // clipping.
                        DrawList(memGraphics, worldClipRectangle, worldClientRectangle, listType, tempDisplayList, drawMode);
                        break;
                }
            }

            // pointBrush may have been replaced during the loop; only the last one is still live
            // here.
            if (pointBrush != null)
                pointBrush.Dispose();
        }

        internal virtual void DrawRadius(
            DBGraphics memGraphics,
            RectangleF worldClipRectangle,
            RectangleF worldClientRectangle,
            LECJob.SpecialDrawing drawMode)
        {

        }

		internal void DrawArrayPreview(
			DBGraphics memGraphics,
			RectangleF worldClipRectangle,
			RectangleF worldClientRectangle,
			Matrix worldToScreenMatrix,
			Matrix screenMatrix)
		{
			//If this mark object is not array-able, just return.
			if (!CanArrayMark)
				return;

			if(this.ShowArrayPreviewIndex)
			{
				LECCommonLib.BoundingRectF screenBoundingRect = new LECCommonLib.BoundingRectF();
				drawingutils.WorldBoundingRectFToScreenBoundingRectF(
					worldToScreenMatrix, BoundingRectangle, ref screenBoundingRect);
			
				this.AdjustArrayCellIndexFontHeight(memGraphics.g, screenBoundingRect);
			}

			// Numbering starts at 2; the mark itself counts as cell 1.
			int cellIndex = 2;
			foreach (ArrayCell arrayCell in this.ArrayCellColl)
			{
				this.penCache.arrayPreviewPen.Color = arrayCell.CellPreviewColor;

				// Each cell resets the world transform because the index label switches to the
				// screen transform.
				memGraphics.g.Transform = worldToScreenMatrix;
				this.drawingBoundingRect = this.BoundingRectangle.Clone();
				// Each cell preview is the mark's bounds moved by that cell's offset.
				this.drawingBoundingRect.Offset((float)arrayCell.CellXOffset, (float)arrayCell.CellYOffset);

				//Don't mark cell.
				if (arrayCell.MarkCell == false)
				{
					// A skipped cell is drawn as its outline with both diagonals crossed.
					memGraphics.g.DrawLines(this.penCache.arrayPreviewPen, drawingBoundingRect.ToArray());
					memGraphics.g.DrawLine(this.penCache.arrayPreviewPen, drawingBoundingRect.LeftTop, drawingBoundingRect.RightBottom);
					memGraphics.g.DrawLine(this.penCache.arrayPreviewPen, drawingBoundingRect.LeftBottom, drawingBoundingRect.RightTop);
				}
				else
				{
					switch(arrayCell.CellPreviewMode)
					{
						case PreviewMode.ClipRectangle:
						default:
							this.penCache.arrayPreviewPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
							memGraphics.g.DrawLines(this.penCache.arrayPreviewPen, drawingBoundingRect.ToArray());
							break;
						case PreviewMode.BoundingRect:
							this.penCache.arrayPreviewPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
							memGraphics.g.DrawRectangle(this.penCache.arrayPreviewPen, drawingBoundingRect.Clip);
							break;
						case PreviewMode.BitmapRepresentation:
							float[] bitmap = null;

							if(this is LECBitmap)
							{
								// Bitmaps pass a null list, which DrawList returns from at once.
								this.DrawList(memGraphics,
									worldClipRectangle,
									worldClientRectangle,
									VectorlistType.Outline,
									bitmap,
									LECJob.SpecialDrawing.ArrayCell);
							}
							else
							{
								// Works on a copy so the offset does not move the mark's own
								// display list.
								bitmap = this.GetArrayDisplayList(cellIndex);
								lecmath.OffsetList(bitmap, arrayCell.CellXOffset, 
									arrayCell.CellYOffset);
								this.DrawList(memGraphics,
									worldClipRectangle,
									worldClientRectangle,
									VectorlistType.Outline,
									bitmap,
									LECJob.SpecialDrawing.ArrayCell);
							}
							break;
					}
				}

				if (this.ShowArrayPreviewIndex)
				{
					//Redraw cell index using new info.
					LECCommonLib.BoundingRectF screenBoundingRect = new LECCommonLib.BoundingRectF();
					drawingutils.WorldBoundingRectFToScreenBoundingRectF(
						worldToScreenMatrix, this.drawingBoundingRect, ref screenBoundingRect);
					memGraphics.g.Transform = screenMatrix;
					this.DrawArrayCellValue(memGraphics.g, cellIndex, screenBoundingRect);
				}

				//Increment
				cellIndex++;
			}
		}

		private void AdjustArrayCellIndexFontHeight(Graphics g, LECCommonLib.BoundingRectF cellScreenBoundingRect)
		{
			//assigning height of text as target height
			float targetHeight = cellScreenBoundingRect.Height;
			// The minimum equals the base, so the loop runs once and always keeps a 20-point font.
			int minFontSize = 20;
			int baseFontSize = 20;

			if (this.cellIndexFont != null)
				this.cellIndexFont.Dispose();

			// loop through font size attempts
			for (int currentFontSize = baseFontSize;
				currentFontSize >= minFontSize;
				currentFontSize--)
			{
				//create new font at decreasing size
				this.cellIndexFont = new Font("Microsoft Sans Serif", currentFontSize);

				// Height of one digit decides whether the font fits the cell.
				SizeF measuredSize = g.MeasureString("0", cellIndexFont);

				if (targetHeight > measuredSize.Height)
					return;

				if (currentFontSize == minFontSize)
					return;

				this.cellIndexFont.Dispose();
			}
		}

		private void DrawArrayCellValue(Graphics g, int value,
			LECCommonLib.BoundingRectF screenBoundingRect)
		{
			//where to put the array cell number in relation to its representation.
			PointF arrayCellOffset = new PointF(screenBoundingRect.Left, screenBoundingRect.Bottom); 
			//measure the size of index CellXOffset cellIndex
			SizeF stringSize = g.MeasureString(value.ToString(), this.cellIndexFont);
			//minus the length to find out how small the string is
			float remainingHeight = screenBoundingRect.Height - stringSize.Height;
			//minus the length to find out how small the string is
			float remainingWidth = screenBoundingRect.Width - stringSize.Width;
			//adding to the current front position so that number is written in middle
			arrayCellOffset.X += remainingWidth / 2;
			//adding to the current front position so that number is written in middle
			arrayCellOffset.Y += (remainingHeight / 2);
			//Dispose of existing brush (may have a new color).
			if (this.arrayIndexBrush != null)
				this.arrayIndexBrush.Dispose();

			// Recreated on every call so a changed preview colour is always used.
			this.arrayIndexBrush = new SolidBrush(this.ArrayPreviewIndexColor);
			g.DrawString(value.ToString(), this.cellIndexFont, this.arrayIndexBrush,
				arrayCellOffset);
		}

		/// <summary>
		/// Draws poly-segment lines and node handles in screen pixels. Lines are drawn with the
		/// world transform, handles with the identity transform. Any exception is logged rather
		/// than allowed to break painting.
		/// </summary>
		internal void DrawSegments(Graphics g,
			Matrix convertWorldToScreenMatrix,
			RectangleF worldClipRectangle,
			RectangleF worldClientRectangle)
		{
			try
			{
				bool showJumps = parentJob.ShowJumps;
				bool showColors = parentJob.ShowColors;
				bool supportsNodeEditing = this.SupportsNodeEditing();

				LECCommonLib.BoundingRectF curBoundingRectF = drawingutils.GetBoundingRectF(ref this.polySegmentList);
				float widthCurrentMark = ((curBoundingRectF.Right - curBoundingRectF.Left) + (curBoundingRectF.Top - curBoundingRectF.Bottom)) / 2; //This is height and width of mark
				float PanelSize = (worldClientRectangle.Right - worldClientRectangle.Left + (worldClientRectangle.Bottom - worldClientRectangle.Top)) / 2;
				// Zero extent gives an infinite zoom; the integer cast below then decides the skip
				// count.
				float zoomNumber = PanelSize / widthCurrentMark;

				//Speed, not all nodes will be drawn, depending on fpga and zoom number
				float speedLimiter = 10000f / this.polySegmentList.Count;
				int varJumpCountGoal = (int)(1.5f * zoomNumber) - (int)speedLimiter;
				if (varJumpCountGoal < 0)
					varJumpCountGoal = 0;

				LECCommonLib.Vector2DD currentLine = new LECCommonLib.Vector2DD();

				LECCommonLib.PointD hintPoint = new LECCommonLib.PointD(0, 0);

				bool firstPoint = true;

				int intVarJump = 0;

				bool firstNode = true;

				for (int i = 0; i < this.polySegmentList.Count; i++)
				{
					LECPolySegment curPolySegment = this.PolySegmentList[i];

					Pen selectThis = this.penCache.segmentOutlinePenSelected;
					Pen selectThis2 = this.penCache.segmentJumpPenSelected;

					if (curPolySegment.SelectionState == LECPolySegment.NodeSelectionState.None)
					{
						selectThis = this.penCache.segmentOutlinePen;
						selectThis2 = this.penCache.segmentJumpPen;
					}

					PointF[] points = curPolySegment.SegmentList.Select(seg => new PointF((float)seg.LineEnd.X, (float)seg.LineEnd.Y)).ToArray();
					// Handle positions are converted to screen pixels once per poly-segment.
					convertWorldToScreenMatrix.TransformPoints(points);

					for (int j = 0; j < curPolySegment.SegmentList.Count; j++)
					{
						LECSegment currentSegment = (LECSegment)curPolySegment.SegmentList[j];

						switch (currentSegment.OpCode)
						{
							case WinLaseOpcodes.Jump:
							case WinLaseOpcodes.VariJump:

								// Screen position of the node, used later for mouse hit tests.
								currentSegment.NodeHandleRect = new RectangleF(points[j], new Size(0, 0));

								if (drawingutils.LineClip(
									ref worldClipRectangle,
									new LECCommonLib.Vector2DD(
									hintPoint.X,
									hintPoint.Y,
									currentSegment.LineEnd.X,
									currentSegment.LineEnd.Y),
									ref currentLine) == true)
								{
									if (intVarJump == varJumpCountGoal)
									{
										if (showJumps == true &&
											firstPoint == false)
										{
											g.Transform = convertWorldToScreenMatrix;
												g.DrawLine(
												selectThis2,
												(float)currentLine.x0,
												(float)currentLine.y0,
												(float)currentLine.x1,
												(float)currentLine.y1);
										}

										g.Transform = this.identityMatrix;

										// A handle is drawn only when the clipped line still ends
										// at the real node, so handles outside the view are
										// skipped.
										if (currentLine.x1 == currentSegment.LineEnd.X &&
											currentLine.y1 == currentSegment.LineEnd.Y)
										{
											if (currentSegment.Selected == true)
											{
												if (currentSegment.PowerRampType != LECSegment.SegmentPowerRampType.None)
												{
													currentSegment.DrawNode(g, penCache.selectedFirstInflectionPen, LECSegment.NodeHandleSize.Large);
												}
												else
												{
													currentSegment.DrawNode(g, penCache.selectedFirstNodePen, LECSegment.NodeHandleSize.Large);
												}
											}
											else
											{
												if (currentSegment.PowerRampType != LECSegment.SegmentPowerRampType.None)
												{
													currentSegment.DrawNode(g, penCache.unselectedFirstInflectionPen, LECSegment.NodeHandleSize.Large);
												}
												else
												{
													currentSegment.DrawNode(g, penCache.unselectedFirstNodePen, LECSegment.NodeHandleSize.Large);
												}
											}
										}

										intVarJump = 0;
									}
									else
										intVarJump++;
								}

								hintPoint.X = currentSegment.LineEnd.X;
								hintPoint.Y = currentSegment.LineEnd.Y;

								firstPoint = false;
								break;

							case WinLaseOpcodes.VectorPolyLine:
							case WinLaseOpcodes.VectorSplineLine:
							case WinLaseOpcodes.VectorLine:
							case WinLaseOpcodes.VectorSplineCurve:

								currentSegment.NodeHandleRect = new RectangleF(points[j], new Size(0, 0));

								if (drawingutils.LineClip(
									ref worldClipRectangle,
									new LECCommonLib.Vector2DD(
										hintPoint.X,
										hintPoint.Y,
										currentSegment.LineEnd.X,
										currentSegment.LineEnd.Y),
									ref currentLine) == true)
								{
									//for speed sake
									if (intVarJump == varJumpCountGoal)
									{
										if(showColors)
											penCache.segmentOutlinePen.Color = GetPenColor((int)curPolySegment.PenColor, penCache.segmentOutlinePen.Color);

										// Leads other than a Begin_Lead_Out start are drawn later
										// with the lead pens, not with the outline pen.
										if (currentSegment.IsLeadIn == false &&
											(currentSegment.IsLeadOut == false ||
											currentSegment.LeadInOutType == LECSegment.SequenceLeadInOutType.Begin_Lead_Out))
										{
											g.Transform = convertWorldToScreenMatrix;
											g.DrawLine(
												selectThis,
												(float)currentLine.x0,
												(float)currentLine.y0,
												(float)currentLine.x1,
												(float)currentLine.y1);
										}

										g.Transform = this.identityMatrix;

										if (currentLine.x1 == currentSegment.LineEnd.X &&
											currentLine.y1 == currentSegment.LineEnd.Y)
										{
											if (currentSegment.Selected == true)
											{
												// Line opcodes end a poly-segment and get the small
												// last-node handle.
												if (currentSegment.OpCode == LECCommonLib.WinLaseOpcodes.VectorLine || currentSegment.OpCode == LECCommonLib.WinLaseOpcodes.VectorSplineLine)
												{
													if (currentSegment.PowerRampType != LECSegment.SegmentPowerRampType.None)
													{
														currentSegment.DrawNode(g, penCache.selectedLastInflectionPen, LECSegment.NodeHandleSize.Small);
													}
													else
													{
														currentSegment.DrawNode(g, penCache.selectedLastNodePen, LECSegment.NodeHandleSize.Small);
													}
												}
												else
												{
													// The first node, or any node of a mark that cannot
													// be edited, gets the disabled look.
													if (supportsNodeEditing == false || firstNode == true)
													{
														currentSegment.DrawNode(g, penCache.disabledSelectedNodePen, LECSegment.NodeHandleSize.Medium);
													}
													else
													{
														if (currentSegment.PowerRampType != LECSegment.SegmentPowerRampType.None)
														{
															currentSegment.DrawNode(g, penCache.selectedMiddleInflectionPen, LECSegment.NodeHandleSize.Medium);
														}
														else
														{
															currentSegment.DrawNode(g, penCache.selectedMiddleNodePen, LECSegment.NodeHandleSize.Medium);
														}
													}
												}
											}
											else
											{
												if (currentSegment.OpCode == LECCommonLib.WinLaseOpcodes.VectorLine || currentSegment.OpCode == LECCommonLib.WinLaseOpcodes.VectorSplineLine)
												{
													if (currentSegment.PowerRampType != LECSegment.SegmentPowerRampType.None)
													{
														currentSegment.DrawNode(g, penCache.unselectedLastInflectionPen, LECSegment.NodeHandleSize.Small);
													}
													else
													{
														currentSegment.DrawNode(g, penCache.unselectedLastNodePen, LECSegment.NodeHandleSize.Small);
													}
												}
												else
												{
													if (supportsNodeEditing == false || firstNode == true)
													{
														currentSegment.DrawNode(g, penCache.disabledUnselectedNodePen, LECSegment.NodeHandleSize.Medium);
													}
													else
													{
														if (currentSegment.PowerRampType != LECSegment.SegmentPowerRampType.None)
														{
															currentSegment.DrawNode(g, penCache.unselectedMiddleInflectionPen, LECSegment.NodeHandleSize.Medium);
														}
														else
														{
															currentSegment.DrawNode(g, penCache.unselectedMiddleNodePen, LECSegment.NodeHandleSize.Medium);
														}
													}
												}
											}
										}

										if (currentSegment == this.IntersectionHintSegment)
										{
											currentSegment.DrawIntersectionHint(g,
												penCache.unselectedMiddleNodePen,
												convertWorldToScreenMatrix);
										}

										if (currentSegment.SlideHint != null)
										{
											currentSegment.DrawSlideHint(g,
												penCache.unselectedMiddleNodePen,
												convertWorldToScreenMatrix);
										}

										intVarJump = 0;
									}
									else
										intVarJump++;
								}

								hintPoint.X = currentSegment.LineEnd.X;
								hintPoint.Y = currentSegment.LineEnd.Y;
								break;
						}
					}

					if (curPolySegment.HasLeadIn == true || curPolySegment.HasLeadOut == true)
					{
						// Each poly-segment starts from the origin for its lead pass.
						hintPoint.X = hintPoint.Y = 0;

						g.Transform = convertWorldToScreenMatrix;

						for (int j = 0; j < curPolySegment.SegmentList.Count; j++)
						{
							LECSegment currentSegment = (LECSegment)curPolySegment.SegmentList[j];

							if (drawingutils.LineClip(
								ref worldClipRectangle,
								new LECCommonLib.Vector2DD(
								hintPoint.X,
								hintPoint.Y,
								currentSegment.LineEnd.X,
								currentSegment.LineEnd.Y),
								ref currentLine) == true)
							{
								if (currentSegment.IsLeadIn == true && currentSegment.LeadInOutType != LECSegment.SequenceLeadInOutType.Begin_Lead_In)
								{
									g.DrawLine(penCache.segmentLeadInPen, (float)currentLine.x0, (float)currentLine.y0, (float)currentLine.x1, (float)currentLine.y1);
								}
								else if (currentSegment.IsLeadOut == true && currentSegment.LeadInOutType != LECSegment.SequenceLeadInOutType.Begin_Lead_Out)
								{
									g.DrawLine(penCache.segmentLeadOutPen, (float)currentLine.x0, (float)currentLine.y0, (float)currentLine.x1, (float)currentLine.y1);
								}
							}

							hintPoint.X = currentSegment.LineEnd.X;
							hintPoint.Y = currentSegment.LineEnd.Y;
						}
					}
				}

				// Stashed lead and ramp points are shown as slide hints at their saved distances.
				this.DrawStashedNodes(g, convertWorldToScreenMatrix);
			}
			catch(Exception ex)
			{

				LECLibrary.Instance.LogAlways("LECMark.DrawSegments - Exception: " + ex.Message + " " + ex.StackTrace);
			}
		}

		internal void DrawStashedNodes(Graphics g, Matrix convertWorldToScreenMatrix)
		{
			LECPolySegment parent;
			LECSegment seg;
			LECCommonLib.PointD slideHint;
			foreach (NodeStash stash in this._stashSegments)
			{
				parent = stash.parent;

				// Lead-in distances are measured from the end of the path, all others from the
				// start.
				if (stash.segment.LeadInOutType == LECSegment.SequenceLeadInOutType.Begin_Lead_In)
				{
					parent.GetPointAtDistanceFromEnd(stash.distance, out seg,
						out slideHint, false);
					if (seg == null)
					{
						// The saved distance no longer fits on the resized path.
						throw new InvalidOperationException("Mark Resized too small for lead in.");
					}

					seg.SlideHint = slideHint;
					seg.DrawSlideHint(g, penCache.unselectedFirstNodePen, convertWorldToScreenMatrix);
					seg.SlideHint = null;
				}
				else
				{
					parent.GetPointAtDistanceFromBeginning(stash.distance, out seg,
						out slideHint, false);
					// A missing point for other kinds is skipped rather than reported.
					if (seg != null)
					{
						seg.SlideHint = slideHint;
						seg.DrawSlideHint(g, stash.segment.LeadInOutType == LECSegment.SequenceLeadInOutType.End_Lead_Out ? penCache.unselectedLastNodePen : penCache.unselectedMiddleInflectionPen, convertWorldToScreenMatrix);
						seg.SlideHint = null;
					}
				}
			}
		}

		protected virtual bool SupportsNodeEditing()
		{
			return false;
		}

		/// <summary>
		/// Poly-segments are disposed before the list is cleared, so anything still holding one
		/// must not use it after this.
		/// </summary>
		private void ClearPolySegmentList(List<LECPolySegment> list)
		{
			foreach (LECPolySegment ps in list)
			{
				ps.Dispose();
			}

			list.Clear();
		}

		private LECResponse BuildPatternList(float[] vectors)
		{
			return LECResponse.ListMemoryFull;
		}

		internal void SelectAllNodes()
		{
			foreach (LECPolySegment ps in this.PolySegmentList)
			{
				ps.Selected = true;
			}
		}

		private void ClearSelection()
		{
			foreach (LECPolySegment ps in this.PolySegmentList)
			{
				ps.Selected = false;
			}
		}

		/// <summary>
		/// Rebuilds the poly-segment tree from the outline list. The four bounding corners form the
		/// first poly-segment; each jump starts a new one, closed by a VariJump or a line opcode.
		/// Lead and ramp opcodes mark the segment before or after them.
		/// </summary>
		internal void RenderPolySegmentList()
		{
			if(this.OutlineList == null ||
				this.OutlineList.Length == 0)
				return;

			// Old poly-segments are disposed before rebuilding.
			this.ClearPolySegmentList(this.polySegmentList);
			LECPolySegment currentPolySeg = null;
			LECCommonLib.WinLaseOpcodes opCode;
			LECCommonLib.PointF4D tempBegin = new LECCommonLib.PointF4D(0, 0, 0, 0);
			WinLasePens penColor = WinLasePens.wlPen1;
			LECSegment currentSegment = null;

			bool setNextSegLeadIn = false;
			bool setNextSegLeadOut = false;
			bool setNextSegBeginEndLeadOut = false;
			bool setNextSegContinueLead = false;
			bool setNextSegEndLeadIn = false;
			bool setNextSegEndLeadOut = false;
			

			for (int tempCounter = 0; tempCounter < OutlineList.Length; tempCounter += 3)
			{
				opCode = (LECCommonLib.WinLaseOpcodes)((int)OutlineList[tempCounter]);

				switch (opCode)
				{
					case LECCommonLib.WinLaseOpcodes.EndList:
						break;

					case LECCommonLib.WinLaseOpcodes.NoOp:
						break;

					case LECCommonLib.WinLaseOpcodes.LL_Corner:
					case LECCommonLib.WinLaseOpcodes.UL_Corner:
					case LECCommonLib.WinLaseOpcodes.UR_Corner:
					case LECCommonLib.WinLaseOpcodes.LR_Corner:

						// create new poly-segment at the first corner
						if (opCode == WinLaseOpcodes.LL_Corner)
						{
							currentPolySeg = new LECPolySegment(this.PolySegmentList, this);
						}

						currentSegment = new LECSegment(currentPolySeg, opCode,
							new LECCommonLib.PointD(0, 0),
							new LECCommonLib.PointD(this.OutlineList[tempCounter + 1], this.OutlineList[tempCounter + 2]));

						currentPolySeg.AddSegment(currentSegment);

						if (opCode == WinLaseOpcodes.LR_Corner)
						{
							PolySegmentList.Add(currentPolySeg);
						}

						break;

					case WinLaseOpcodes.SequenceLeadIn:
						setNextSegLeadIn = true;
						break;

					case WinLaseOpcodes.SequenceLeadOut:
						setNextSegLeadOut = true;
						break;

					// This marker is read but sets no flag, so no segment is ever given this type
					// here.
					case WinLaseOpcodes.SequenceBeginEndLeadOut:
						break;

					case WinLaseOpcodes.SequenceContinueLead:
						setNextSegContinueLead = true;
						break;

					case WinLaseOpcodes.SequenceEndLeadIn:
						setNextSegEndLeadIn = true;
						break;

					case WinLaseOpcodes.SequenceEndLeadOut:
						setNextSegEndLeadOut = true;
						break;

					case LECCommonLib.WinLaseOpcodes.PowerChangeBegin:
						// Power ramp opcodes apply to the segment just built; one before any
						// segment is ignored.
						if (currentSegment != null)
						{
							currentSegment.PowerRampType = LECSegment.SegmentPowerRampType.Begin;
							currentSegment.TargetPercentPower = OutlineList[tempCounter + 1];
						}
						break;

					case LECCommonLib.WinLaseOpcodes.PowerChangeInflection:
						if (currentSegment != null)
						{
							currentSegment.PowerRampType = LECSegment.SegmentPowerRampType.Inflection;
							currentSegment.TargetPercentPower = OutlineList[tempCounter + 1];
						}
						break;

					case LECCommonLib.WinLaseOpcodes.PowerChangeEnd:
						if (currentSegment != null)
						{
							currentSegment.PowerRampType = LECSegment.SegmentPowerRampType.End;
							currentSegment.TargetPercentPower = OutlineList[tempCounter + 1];
						}
						break;

					case LECCommonLib.WinLaseOpcodes.VectorPen:
						// Pen numbers outside 1 to 8 fall back to pen 1.
						if ((int)OutlineList[tempCounter + 1] < 1 || (int)OutlineList[tempCounter + 1] > 8)
							penColor = WinLasePens.wlPen1;
						else
							penColor = (WinLasePens)(int)OutlineList[tempCounter + 1];
						break;

					case LECCommonLib.WinLaseOpcodes.Jump:
					case LECCommonLib.WinLaseOpcodes.VariJump:
					case LECCommonLib.WinLaseOpcodes.VectorPolyLine:
					case LECCommonLib.WinLaseOpcodes.VectorSplineLine:
					case LECCommonLib.WinLaseOpcodes.VectorLine:
					case LECCommonLib.WinLaseOpcodes.VectorSplineCurve:
						if (opCode == LECCommonLib.WinLaseOpcodes.Jump || opCode == LECCommonLib.WinLaseOpcodes.VariJump)
						{
							currentPolySeg = new LECPolySegment(this.PolySegmentList, this);
							currentPolySeg.PenColor = penColor;
						}

						currentSegment = new LECSegment(currentPolySeg, opCode,
							new LECCommonLib.PointD(tempBegin.X, tempBegin.Y),
							new LECCommonLib.PointD(this.OutlineList[tempCounter + 1], this.OutlineList[tempCounter + 2]));

						// Only one lead flag is applied per segment, in this order of priority;
						// any other pending flag waits for the next segment.
						if(setNextSegLeadIn)
						{
							setNextSegLeadIn = false;
							currentSegment.LeadInOutType = LECSegment.SequenceLeadInOutType.Begin_Lead_In;
							currentSegment.Locked = true;
						}
						else if(setNextSegLeadOut)
						{
							setNextSegLeadOut = false;
							currentSegment.LeadInOutType = LECSegment.SequenceLeadInOutType.Begin_Lead_Out;
							currentSegment.Locked = true;
							// A lead-out also locks the segment before it, which is where the
							// lead-out joins the path.
							currentPolySeg.SegmentList[currentPolySeg.SegmentList.Count - 1].Locked = true;
						}
						else if(setNextSegBeginEndLeadOut)
						{
							setNextSegBeginEndLeadOut = false;
							currentSegment.LeadInOutType = LECSegment.SequenceLeadInOutType.Begin_End_Lead_Out;
							currentSegment.Locked = true;
						}
						else if(setNextSegContinueLead)
						{
							setNextSegContinueLead = false;
							currentSegment.LeadInOutType = LECSegment.SequenceLeadInOutType.Continue_Lead;
							currentSegment.Locked = true;
						}
						else if(setNextSegEndLeadIn)
						{
							setNextSegEndLeadIn = false;
							currentSegment.LeadInOutType = LECSegment.SequenceLeadInOutType.End_Lead_In;
							currentSegment.Locked = true;
						}
						else if(setNextSegEndLeadOut)
						{
							setNextSegEndLeadOut = false;
							currentSegment.LeadInOutType = LECSegment.SequenceLeadInOutType.End_Lead_Out;
							currentSegment.Locked = true;
						}

						currentPolySeg.AddSegment(currentSegment);

						if (opCode == LECCommonLib.WinLaseOpcodes.VariJump ||
							opCode == LECCommonLib.WinLaseOpcodes.VectorLine ||
							opCode == LECCommonLib.WinLaseOpcodes.VectorSplineLine)
						{
							// These opcodes end a poly-segment. A poly-segment without one is
							// never added to the list.
							PolySegmentList.Add(currentPolySeg);
						}

						// The next segment begins where this one ended.
						tempBegin.X = this.OutlineList[tempCounter + 1];
						tempBegin.Y = this.OutlineList[tempCounter + 2];
						tempBegin.Z = 0;
						break;
				}
			}
		}

		/// <summary>
		/// Removes lead and ramp nodes before a geometry edit and records their distances. Returns
		/// false when there is nothing to stash or a stash is already pending, so callers restore
		/// only when this returns true.
		/// </summary>
		internal bool StashPowerStateNodes()
		{
			if (this._stashSegments.Count > 0 ||
				this.PolySegmentList.All(ps => ps.PowerInflectionNodeCount == 0))
				return false;

			try
			{
				// Bulk mode keeps the deletions from each reparsing the ramp or updating the
				// inspector.
				ParentJob.BeginBulkOperation();
				List<LECSegment> originalSelection = new List<LECSegment>(this.SelectedNodes);

				foreach (LECSegment s in originalSelection)
				{
					// The user's selection is cleared so only stashed nodes are deleted, then
					// reselected afterwards.
					s.ParentPolySegment.SelectSegment(s, false);
				}

				LECSegment seg;
				LECPolySegment currentPoly;

				double curDist;
				NodeStash iStash, tStash;
				for (int i = 0; i < this.polySegmentList.Count; i++)
				{
					currentPoly = this.polySegmentList[i];
					curDist = 0;
					int j = 0;

					if (currentPoly.SegmentList[0].LeadInOutType == LECSegment.SequenceLeadInOutType.Begin_Lead_In)
					{
						seg = currentPoly.SegmentList[0];
						iStash = new NodeStash() { distance = 0, parent = currentPoly, segment = seg };

						// The lead-in length runs across any continuation segments. Example:
						// lengths 2 and 3 give a distance of 5.
						do
						{
							j++;
							seg = currentPoly.SegmentList[j];
							iStash.distance += seg.Length;
						} while (currentPoly.SegmentList[j].LeadInOutType == LECSegment.SequenceLeadInOutType.Continue_Lead);

						_stashSegments.Add(iStash);

						currentPoly.SelectSegment(seg, true);
					}

					for (j = 1; j < currentPoly.SegmentList.Count; j++)
					{
						seg = currentPoly.SegmentList[j];
						// Distances restart at the lead-out start.
						if (seg.LeadInOutType == LECSegment.SequenceLeadInOutType.Begin_Lead_Out)
						{
							curDist = 0;
							continue;
						}

						curDist += seg.Length;

						if (seg.PowerRampType == LECSegment.SegmentPowerRampType.Inflection ||
							seg.LeadInOutType == LECSegment.SequenceLeadInOutType.End_Lead_Out)
						{
							tStash = new NodeStash() { distance = curDist, parent = currentPoly, segment = seg };
							_stashSegments.Add(tStash);
							currentPoly.SelectSegment(seg, true);
						}
					}
				}

				this.DeleteSelectedNodes();

				foreach (LECSegment s in originalSelection)
				{
					s.ParentPolySegment.SelectSegment(s, true);
				}
			}
			finally
			{
				ParentJob.EndBulkOperation();
			}

			return true;
		}

		/// <summary>
		/// Puts stashed nodes back at their saved distances on the current geometry, then reparses
		/// power ramps once per affected poly-segment.
		/// </summary>
		internal void RestorePowerStateNodes()
		{
			if (this._stashSegments.Count == 0)
				return;

			try
			{
				ParentJob.BeginBulkOperation();
				List<LECSegment> originalSelection = new List<LECSegment>(this.SelectedNodes);

				LECPolySegment poly;
				LECSegment seg;

				LECCommonLib.PointD slideHint;

				LECSegment newSeg;
				foreach (NodeStash s in _stashSegments)
				{
					poly = s.parent;
					// Each insertion works on an empty selection because the add methods fall back
					// to the intersection hint only when nothing is selected.
					this.ClearSelection();

					if (s.segment.LeadInOutType == LECSegment.SequenceLeadInOutType.Begin_Lead_In)
					{
						poly.GetPointAtDistanceFromEnd(s.distance, out seg,
						out slideHint, false);
						// Throwing here leaves the stash list unchanged; the bulk operation is
						// still ended.
						if (seg == null)
						{
							throw new InvalidOperationException("Mark Resized too small for lead in.");
						}

						seg.IntersectionHint = slideHint;
						this.IntersectionHintSegment = seg;
						if (this.AddLeadInAtSelectedSegment())
						{
							newSeg = poly.SegmentList[0];
							newSeg.TargetPercentPower = s.segment.TargetPercentPower;
						}
					}
					else
					{
						poly.GetPointAtDistanceFromBeginning(s.distance, out seg,
						out slideHint, false);
						if (seg == null)
						{
							if (s.segment.LeadInOutType == LECSegment.SequenceLeadInOutType.End_Lead_Out)
							{
								throw new InvalidOperationException("Mark Resized too small for lead out.");
							}
						}
						else
						{
							seg.IntersectionHint = slideHint;
							this.IntersectionHintSegment = seg;

							if (s.segment.LeadInOutType == LECSegment.SequenceLeadInOutType.End_Lead_Out)
							{
								if (this.AddLeadOutAtSelectedSegment())
								{
									newSeg = poly.SegmentList.Last();
									newSeg.TargetPercentPower = s.segment.TargetPercentPower;
								}
							}
							else
							{
								this.AddPowerRampNodeAtIntersectionHint();
								seg.TargetPercentPower = s.segment.TargetPercentPower;
							}
						}
					}

				}

				// Each poly-segment is reparsed once even if it held several stashed nodes.
				var polyList = this._stashSegments.Select(s => s.parent).Distinct();

				foreach (LECPolySegment ps in polyList)
				{
					ps.ParseNodesForPowerRampProperties();
				}

				this._stashSegments.Clear();
				this.ClearSelection();

				foreach (LECSegment s in originalSelection)
				{
					s.ParentPolySegment.SelectSegment(s, true);
				}

				LECLibrary.Instance.PropertyInspectorBrowseObjects(this, originalSelection.ToArray());
			}
			finally
			{
				this._stashSegments.Clear();
				ParentJob.EndBulkOperation();
			}
		}

		/// <summary>
		/// Moves selected nodes, growing the bounds to include them. Lead and ramp nodes are taken
		/// out and restored around the move.
		/// </summary>
		internal void OffsetNodes(LECCommonLib.PointD worldOffset)
		{
			bool hasPowerNodes = this.StashPowerStateNodes();

			double curLeft = boundingRectangle.Left;
			double curTop = boundingRectangle.Top;
			double curRight = boundingRectangle.Right;
			double curBottom = boundingRectangle.Bottom;

			foreach (LECSegment seg in this.SelectedNodes)
			{
				seg.OffsetLineEnd(worldOffset);

				switch (seg.OpCode)
				{
					case WinLaseOpcodes.Jump:
					case WinLaseOpcodes.VariJump:
					case WinLaseOpcodes.VectorPolyLine:
					case WinLaseOpcodes.VectorSplineLine:
					case WinLaseOpcodes.VectorLine:
					case WinLaseOpcodes.VectorSplineCurve:
					case WinLaseOpcodes.SetCenter:
						break;

					default:
						continue;
				}

				// Bounds only grow here; moving a node inward does not shrink them.
				curLeft = Math.Min(seg.LineEnd.X, curLeft);
				curTop = Math.Max(seg.LineEnd.Y, curTop);
				curRight = Math.Max(seg.LineEnd.X, curRight);
				curBottom = Math.Min(seg.LineEnd.Y, curBottom);
			}

			this.updateBoundingRect(curLeft, curTop, curRight, curBottom);

			if (hasPowerNodes == true)
				this.RestorePowerStateNodes();
		}

		/// <summary>
		/// Slides one selected node along its path, moving to the neighbouring segment when it
		/// passes an end, and snaps to an end point within one large handle width on screen.
		/// </summary>
		internal void SlideNodes(LECCommonLib.PointD worldOffset, Matrix convertWorldToScreenMatrix)
		{
			if (this.SelectedNodes.Count != 1)
				return;

			LECSegment seg = this.SelectedNodes.First();

			if (seg.OpCode == WinLaseOpcodes.LL_Corner ||
				seg.OpCode == WinLaseOpcodes.UL_Corner ||
				seg.OpCode == WinLaseOpcodes.LR_Corner ||
				seg.OpCode == WinLaseOpcodes.UR_Corner)
				return;

			LECPolySegment poly = seg.ParentPolySegment;

			LECSegment prev = poly.GetSegment(seg.PolySegmentIndex - 1);
			LECSegment next = poly.GetSegment(seg.PolySegmentIndex + 1);

			// The previous segment is only a target if it is ordinary and not a jump.
			if (prev == null ||
				prev.LeadInOutType != LECSegment.SequenceLeadInOutType.Default ||
				prev.OpCode == WinLaseOpcodes.Jump)
			{
				prev = null;
			}

			if (next == null ||
				next.LeadInOutType == LECSegment.SequenceLeadInOutType.End_Lead_Out ||
				next.LeadInOutType == LECSegment.SequenceLeadInOutType.Continue_Lead)
			{
				next = null;
			}

			if (seg.SlideHint == null)
			{
				// A slide starts from the beginning of the segment.
				seg.SlideHint = seg.LineBegin;
			}

			LECCommonLib.PointD p = seg.SlideHint + worldOffset;

			LECCommonLib.PointD on1 = new LECCommonLib.PointD(0, 0);
			LECCommonLib.PointD on2 = new LECCommonLib.PointD(0, 0);
			
			double dist = double.MaxValue;

			// A zero-length segment has no direction, so the point is moved onto whichever
			// neighbour is closer.
			if (seg.Length == 0)
			{
				double prevDist = double.MaxValue;
				double nextDist = double.MaxValue;

				if (prev != null)
				{
					lecmath.DistanceToLine(p, prev.LineBegin, prev.LineEnd, ref prevDist, ref on1);
				}

				if (next != null)
				{
					lecmath.DistanceToLine(p, next.LineBegin, next.LineEnd, ref nextDist, ref on2);
				}

				if (prevDist < nextDist)
				{
					changeSlideSegment(ref seg, prev, on1);
				}
				else if (next != null)
				{
					changeSlideSegment(ref seg, next, on2);
				}
			}
			else
			{
				LECCommonLib.IntersectionType hit = lecmath.DistanceToLine(p, seg.LineBegin, seg.LineEnd, ref dist, ref on1);
				switch (hit)
				{
					case LECCommonLib.IntersectionType.Hit:
						seg.SlideHint = new LECCommonLib.PointD(on1);
						break;

					case LECCommonLib.IntersectionType.Beginning:
						if (prev != null)
							changeSlideSegment(ref seg, prev, prev.LineEnd);
						break;

					case LECCommonLib.IntersectionType.End:
						if (next != null)
							changeSlideSegment(ref seg, next, next.LineEnd);
						break;
				}
			}

			double handleWidth = LECSegment.LargeHandleSize.Width;

			Point hint = new Point();
			drawingutils.WorldPointToScreenPoint(convertWorldToScreenMatrix,
				seg.SlideHint.X, seg.SlideHint.Y, ref hint);
			LECCommonLib.PointD intersectionPoint = new LECCommonLib.PointD(hint.X, hint.Y);

			drawingutils.WorldPointToScreenPoint(convertWorldToScreenMatrix,
				seg.LineBegin.X, seg.LineBegin.Y, ref hint);
			LECCommonLib.PointD lineBegin = new LECCommonLib.PointD(hint.X, hint.Y);

			// Snapping is measured in screen pixels so it feels the same at every zoom.
			if(lecmath.Length(intersectionPoint, lineBegin) < handleWidth)
			{
				seg.SlideHint = new LECCommonLib.PointD(seg.LineBegin);
			}
			else
			{
				drawingutils.WorldPointToScreenPoint(convertWorldToScreenMatrix,
					seg.LineEnd.X, seg.LineEnd.Y, ref hint);
				LECCommonLib.PointD lineEnd = new LECCommonLib.PointD(hint.X, hint.Y);

				if(lecmath.Length(intersectionPoint, lineEnd) < handleWidth)
				{
					seg.SlideHint = new LECCommonLib.PointD(seg.LineEnd);
				}
			}
		}

		private static void changeSlideSegment(ref LECSegment currentSegment, LECSegment newSegment, LECCommonLib.PointD newSlideHint)
		{
			// Moves both the selection and the slide hint to the new segment and updates the
			// caller's reference.
			LECPolySegment poly = currentSegment.ParentPolySegment;
			currentSegment.SlideHint = null;
			poly.SelectSegment(currentSegment, false);
			poly.SelectSegment(newSegment, true);
			newSegment.SlideHint = newSlideHint;
			currentSegment = newSegment;
		}

		internal void UpdateBoundingRect()
		{
			double curLeft = 0;
			double curBottom = 0;
			double curTop = 0;
			double curRight = 0;

			foreach (LECPolySegment ps in this.PolySegmentList)
			{
				foreach (LECSegment seg in ps.SegmentList)
				{
					switch (seg.OpCode)
					{
						case WinLaseOpcodes.Jump:
						case WinLaseOpcodes.VariJump:
						case WinLaseOpcodes.VectorPolyLine:
						case WinLaseOpcodes.VectorSplineLine:
						case WinLaseOpcodes.VectorLine:
						case WinLaseOpcodes.VectorSplineCurve:
						case WinLaseOpcodes.SetCenter:
							break;

						default:
							continue;
					}

					curLeft = Math.Min(seg.LineEnd.X, curLeft);
					curBottom = Math.Max(seg.LineEnd.Y, curBottom);
					curTop = Math.Max(seg.LineEnd.X, curTop);
					curRight = Math.Min(seg.LineEnd.Y, curRight);
				}
			}

			this.updateBoundingRect(curLeft, curBottom, curTop, curRight);

		}

		/// <summary>
		/// Writes the four corner segments of the first poly-segment and the stored bounds from the
		/// same values.
		/// </summary>
		private void updateBoundingRect(double left, double top, double right, double bottom)
		{
			LECSegment leftBottom;
			LECSegment leftTop;
			LECSegment rightBottom;
			LECSegment rightTop;

			GetBoundingSegments(out leftBottom, out leftTop, out rightBottom, out rightTop);

			leftBottom.LineEnd.X = left;
			leftBottom.LineEnd.Y = bottom;

			leftTop.LineEnd.X = left;
			leftTop.LineEnd.Y = top;

			rightBottom.LineEnd.X = right;
			rightBottom.LineEnd.Y = bottom;

			rightTop.LineEnd.X = right;
			rightTop.LineEnd.Y = top;

			this.boundingRectangle = new LECCommonLib.BoundingRectF(
				(float)left, (float)top, (float)right, (float)bottom);
		}

		/// <summary>
		/// Inserts a plain node at the hint point and clears the hint.
		/// </summary>
		internal bool AddVectorNodeAtIntersectionHint()
		{
			if (this.IntersectionHintSegment == null)
				return false;

			LECSegment newSeg = this.IntersectionHintSegment.ParentPolySegment.InsertAfterIntersectionHint(this.IntersectionHintSegment);

			if(newSeg == null)
			{
				return false;
			}

			this.IntersectionHintSegment.LeadInOutType = LECSegment.SequenceLeadInOutType.Default;
			this.IntersectionHintSegment.PowerRampType = LECSegment.SegmentPowerRampType.None;
			LECLibrary.Instance.PropertyInspectorBrowseObjects(this, new object[] { IntersectionHintSegment });
			this.IntersectionHintSegment = null;
			
			return true;
		}

		internal bool AddPowerRampNodeAtIntersectionHint()
		{
			if (this.IntersectionHintSegment == null)
				return false;

			LECPolySegment poly = this.IntersectionHintSegment.ParentPolySegment;
			
			LECSegment newSeg = poly.InsertAfterIntersectionHint(this.IntersectionHintSegment);

			if(newSeg == null)
			{
				return false;
			}

			this.IntersectionHintSegment.LeadInOutType = LECSegment.SequenceLeadInOutType.Default;
			this.IntersectionHintSegment.PowerRampType = LECSegment.SegmentPowerRampType.Inflection;

			// In bulk operations the ramp is reparsed once by the caller.
			if (this.ParentJob.RunningBulkOperation == false)
			{
				poly.ParseNodesForPowerRampProperties();
				LECLibrary.Instance.PropertyInspectorBrowseObjects(this, new object[] { IntersectionHintSegment });
			}
			
			this.IntersectionHintSegment = null;

			return true;
		}

		/// <summary>
		/// Inserts a node at the slide hint and gives it the original node's lead and power
		/// settings. Returns null if there is no hint or the insert fails.
		/// </summary>
		internal LECSegment AddNodeAtSlideHintSegment(LECSegment originalSegment, ref LECSegment slideHintSegment)
		{
			if(slideHintSegment.SlideHint == null)
			{
				return null;
			}
		
			LECSegment newSeg = 
				slideHintSegment.ParentPolySegment.InsertAfterSlideHint(ref slideHintSegment);

			if(newSeg == null)
			{
				return null;
			}

			slideHintSegment.LeadInOutType = originalSegment.LeadInOutType;
			slideHintSegment.PowerRampType = originalSegment.PowerRampType;
			slideHintSegment.TargetPercentPower = originalSegment.TargetPercentPower;

			LECLibrary.Instance.PropertyInspectorBrowseObjects(this, new object[]{slideHintSegment});

			slideHintSegment.SlideHint = null;

			return newSeg;
		}

		/// <summary>
		/// Uses the single selected node, or the intersection hint when nothing is selected. A jump
		/// node or a path that already has a lead-in is refused.
		/// </summary>
		internal bool AddLeadInAtSelectedSegment()
		{
			LECSegment originalSegment = null;

			if (this.SelectedNodes.Count == 0)
			{
				if (this.IntersectionHintSegment == null)
					return false;

				originalSegment = this.IntersectionHintSegment;
			}
			else
			{
				if (this.SelectedNodes.Count != 1)
					return false;

				originalSegment = this.SelectedNodes.First();

				if (originalSegment.OpCode == WinLaseOpcodes.Jump)
					return false;
			}

			if (originalSegment.ParentPolySegment.HasLeadIn)
				return false;

			LECSegment newSeg = originalSegment.ParentPolySegment.AddLeadInAtSegment(originalSegment);

			if (newSeg == null)
			{
				return false;
			}

			originalSegment.ParentPolySegment.SelectSegment(newSeg, true);
			LECLibrary.Instance.PropertyInspectorBrowseObjects(this,
				newSeg.ParentPolySegment.SelectedSegmentList.ToArray());
			
			this.IntersectionHintSegment = null;

			return true;
		}

		internal bool AddLeadOutAtSelectedSegment()
		{
			LECSegment originalSegment = null;

			if (this.SelectedNodes.Count == 0)
			{
				if (this.IntersectionHintSegment == null)
					return false;

				originalSegment = this.IntersectionHintSegment;
			}
			else
			{
				if (this.SelectedNodes.Count != 1)
					return false;

				originalSegment = this.SelectedNodes.First();

				if (originalSegment.OpCode == WinLaseOpcodes.Jump)
					return false;
			}

			if (originalSegment.ParentPolySegment.HasLeadOut)
				return false;

			LECSegment newSeg = originalSegment.ParentPolySegment.AddLeadOutAtSegment(originalSegment);

			if (newSeg == null)
			{
				return false;
			}

			originalSegment.ParentPolySegment.SelectSegment(newSeg, true);
			LECLibrary.Instance.PropertyInspectorBrowseObjects(this,
				newSeg.ParentPolySegment.SelectedSegmentList.ToArray());
			
			this.IntersectionHintSegment = null;

			return true;
		}

		/// <summary>
		/// Stores references, not copies; pasting clones them.
		/// </summary>
		internal bool CopySelectedPolySegmentsToClipboard()
		{
			this.polySegmentClipboardList.Clear();

			foreach (LECPolySegment p in this.polySegmentList)
			{
				if (p.SelectionState == LECPolySegment.NodeSelectionState.All)
				{
					this.polySegmentClipboardList.Add(p);
				}
			}

			return true;
		}

		internal bool PastePolySegmentsFromClipboard()
		{
			foreach (LECPolySegment p in this.PolySegmentList)
			{
				p.DeselectAll();
			}

			LECPolySegment newPs;
			foreach (LECPolySegment clipPs in this.polySegmentClipboardList)
			{
				// Pasted poly-segments are clones, so the clipboard can be pasted again.
				newPs = clipPs.Clone();
				newPs.Selected = true;
				PolySegmentList.Add(newPs);
			}

			return true;
		}

		/// <summary>
		/// Splits each selected poly-segment at its first and last selected nodes. The selection
		/// shown afterwards belongs to the last poly-segment split.
		/// </summary>
		internal bool
			BreakApartSelectedNodes()
		{
			LECSegment s1;
			LECSegment s2 = null;

			List<LECPolySegment> breakApartList = new List<LECPolySegment>();

			List<LECPolySegment> newPolySegmentList = new List<LECPolySegment>();

			object[] newSelection = null;

			foreach (LECPolySegment p in PolySegmentList)
			{
				newPolySegmentList.Add(p);

				if (p.SelectionState != LECPolySegment.NodeSelectionState.None)
				{
					s1 = null;
					s2 = null;

					foreach (LECSegment s in p.SegmentList)
					{
						if (s.Selected == true)
						{
							if (s1 == null)
							{
								s1 = s;
							}
							else
							{
								s2 = s;
							}
						}
					}

					if (s1 != null)
					{
						s1.ParentPolySegment.BreakApart(s1, s2, ref breakApartList);

						foreach (LECPolySegment p2 in breakApartList)
						{
							newPolySegmentList.Add(p2);
						}

						if (breakApartList.Count == 2)
							newSelection = breakApartList[0].SegmentList.ToArray();
						else
							newSelection = new object[] { breakApartList[0].SegmentList[0] };

						// The pieces are disposed after being added to the new list.
						this.ClearPolySegmentList(breakApartList);
					}
				}
			}

			this.ClearPolySegmentList(this.polySegmentList);

			foreach (LECPolySegment pNew in newPolySegmentList)
			{
				this.polySegmentList.Add(pNew);
			}

			LECLibrary.Instance.PropertyInspectorBrowseObjects(this, newSelection);
			return true;
		}

		/// <summary>
		/// Moves wholly selected poly-segments, and the first piece of sequentially selected
		/// partial ones, into newObjectPolySegments as clones; the rest stay and the bounds are
		/// recomputed.
		/// </summary>
		internal bool
			BreakOutSelectedNodes(ref List<LECPolySegment> newObjectPolySegments)
		{
			LECSegment s1;
			LECSegment s2 = null;

			List<LECPolySegment> breakApartList = new List<LECPolySegment>();

			List<LECPolySegment> retainPolySegmentList = new List<LECPolySegment>();

			foreach (LECPolySegment p in PolySegmentList)
			{
				if (p.SelectionState == LECPolySegment.NodeSelectionState.None)
				{
					// this poly is not selected
					retainPolySegmentList.Add(p);
					continue;
				}

				if (p.SelectionState == LECPolySegment.NodeSelectionState.All)
				{
					newObjectPolySegments.Add(p.Clone());
					continue;
				}

				if (p.SelectionState == LECPolySegment.NodeSelectionState.Partial)
				{
					retainPolySegmentList.Add(p);

					s1 = null;
					s2 = null;

					foreach (LECSegment s in p.SegmentList)
					{
						if (s.Selected == true)
						{
							if (s1 == null)
							{
								s1 = s;
							}
							else
							{
								s2 = s;
							}
						}
					}

					// A partial selection needs two selected nodes to cut out a piece.
					if (s1 != null && s2 != null)
					{
						s1.ParentPolySegment.BreakApart(s1, s2, ref breakApartList);
						newObjectPolySegments.Add(breakApartList[0].Clone());
						retainPolySegmentList.Add(breakApartList[1]);

						this.ClearPolySegmentList(breakApartList);
					}
				}
			}

			this.ClearPolySegmentList(this.polySegmentList);
			this.polySegmentList.AddRange(retainPolySegmentList);

			LECSegment lb = null;
			LECSegment lt = null;
			LECSegment rb = null;
			LECSegment rt = null;

			double curLeft = 0;
			double curBottom = 0;
			double curTop = 0;
			double curRight = 0;
			bool firstEver = true;

			LECPolySegment curPoly = null;

			for (int i = 0; i < this.PolySegmentList.Count; i++)
			{
				curPoly = polySegmentList[i];

				for (int j = 0; j < curPoly.SegmentList.Count; j++)
				{
					switch (curPoly.SegmentList[j].OpCode)
					{
						case WinLaseOpcodes.VectorPolyLine:
						case WinLaseOpcodes.VectorSplineLine:
						case WinLaseOpcodes.VectorLine:
						case WinLaseOpcodes.VectorSplineCurve:
						case WinLaseOpcodes.SetCenter:
							break;

						case WinLaseOpcodes.Jump:
						case WinLaseOpcodes.VariJump:
							break;

						case WinLaseOpcodes.UL_Corner:
							lt = curPoly.SegmentList[j];
							continue;

						case WinLaseOpcodes.UR_Corner:
							rt = curPoly.SegmentList[j];
							continue;

						case WinLaseOpcodes.LR_Corner:
							rb = curPoly.SegmentList[j];
							continue;

						case WinLaseOpcodes.LL_Corner:
							lb = curPoly.SegmentList[j];
							continue;

						default:
							continue;
					}

					// Bounds start from the first real point rather than from zero so they are not
					// pulled towards the origin.
					if (firstEver == true)
					{
						curLeft = curPoly.SegmentList[j].LineEnd.X;
						curRight = curLeft;
						curTop = curPoly.SegmentList[j].LineEnd.Y;
						curBottom = curTop;

						firstEver = false;
					}
					else
					{
						curLeft = Math.Min(curPoly.SegmentList[j].LineEnd.X, curLeft);
						curTop = Math.Max(curPoly.SegmentList[j].LineEnd.Y, curTop);
						curRight = Math.Max(curPoly.SegmentList[j].LineEnd.X, curRight);
						curBottom = Math.Min(curPoly.SegmentList[j].LineEnd.Y, curBottom);
					}
				}
			}

			lb.LineEnd.X = curLeft;
			lb.LineEnd.Y = curBottom;

			lt.LineEnd.X = curLeft;
			lt.LineEnd.Y = curTop;

			rb.LineEnd.X = curRight;
			rb.LineEnd.Y = curBottom;

			rt.LineEnd.X = curRight;
			rt.LineEnd.Y = curTop;

			this.boundingRectangle = new LECCommonLib.BoundingRectF(
				(float)curLeft,
				(float)curTop,
				(float)curRight,
				(float)curBottom);

			return true;
		}

		/// <summary>
		/// Joins the poly-segment whose first node is selected with the one whose last node is
		/// selected, at the midpoint of the two nodes, then recomputes the bounds.
		/// </summary>
		internal virtual bool JoinSelectedNodes()
		{
			LECSegment lb = null;
			LECSegment lt = null;

			LECSegment rb = null;
			LECSegment rt = null;

			double curLeft = 0;
			double curBottom = 0;
			double curTop = 0;
			double curRight = 0;
			bool firstEver = true;

			LECPolySegment curPoly = null;

			LECPolySegment p1 = null;
			LECPolySegment p2 = null;

			LECSegment joinSegment1 = null;

			for (int i = 0; i < this.PolySegmentList.Count; i++)
			{
				curPoly = polySegmentList[i];

				if (curPoly.SelectedNodeCount > 1)
					return false;

				if (curPoly.SelectedNodeCount == 1)
				{
					joinSegment1 = curPoly.GetSelectedSegment();

					if (joinSegment1 == null)
						return false;

					if (p1 != null && p2 != null)
						return false;

					if (curPoly.IsFirst(joinSegment1))
					{
						if (p1 != null)
							return false;
						else
							p1 = curPoly;
					}
					else if (curPoly.IsLast(joinSegment1))
					{
						if (p2 != null)
							return false;
						else
							p2 = curPoly;
					}
				}
				else
				{
					for (int j = 0; j < curPoly.SegmentList.Count; j++)
					{
						switch (curPoly.SegmentList[j].OpCode)
						{
							case WinLaseOpcodes.VectorPolyLine:
							case WinLaseOpcodes.VectorSplineLine:
							case WinLaseOpcodes.VectorLine:
							case WinLaseOpcodes.VectorSplineCurve:
							case WinLaseOpcodes.SetCenter:
								break;

							case WinLaseOpcodes.Jump:
							case WinLaseOpcodes.VariJump:
								break;

							case WinLaseOpcodes.UL_Corner:
								lt = curPoly.SegmentList[j];
								continue;

							case WinLaseOpcodes.UR_Corner:
								rt = curPoly.SegmentList[j];
								continue;

							case WinLaseOpcodes.LR_Corner:
								rb = curPoly.SegmentList[j];
								continue;

							case WinLaseOpcodes.LL_Corner:
								lb = curPoly.SegmentList[j];
								continue;

							default:
								continue;
						}

						if (firstEver == true)
						{
							curLeft = curPoly.SegmentList[j].LineEnd.X;
							curRight = curLeft;
							curTop = curPoly.SegmentList[j].LineEnd.Y;
							curBottom = curTop;

							firstEver = false;
						}
						else
						{
							curLeft = Math.Min(curPoly.SegmentList[j].LineEnd.X, curLeft);
							curTop = Math.Max(curPoly.SegmentList[j].LineEnd.Y, curTop);
							curRight = Math.Max(curPoly.SegmentList[j].LineEnd.X, curRight);
							curBottom = Math.Min(curPoly.SegmentList[j].LineEnd.Y, curBottom);
						}
					}
				}
			}

			if (p1 == null || p2 == null)
				return false;

			int index1 = this.PolySegmentList.IndexOf(p1);
			int index2 = this.PolySegmentList.IndexOf(p2);

			// Keeps the joined path at the earlier position in the list.
			if (index1 < index2)
			{
				p2.SetIndex(index1);
			}

			LECSegment segA = p1.GetSelectedSegment();
			LECSegment segB = p2.GetSelectedSegment();

			LECCommonLib.PointD midPoint = lecmath.MidPoint(segA.LineEnd, segB.LineEnd);

			// p1 is removed only after its segments have been joined into p2.
			p2.Join(p1, midPoint);
			p1.Remove();

			for (int i = 0; i < p2.SegmentList.Count; i++)
			{
				switch (p2.SegmentList[i].OpCode)
				{
					case WinLaseOpcodes.VectorPolyLine:
					case WinLaseOpcodes.VectorSplineLine:
					case WinLaseOpcodes.VectorLine:
					case WinLaseOpcodes.VectorSplineCurve:
					case WinLaseOpcodes.SetCenter:
						break;

					case WinLaseOpcodes.Jump:
					case WinLaseOpcodes.VariJump:
						break;

					default:
						continue;
				}

				if (firstEver == true)
				{
					curLeft = p2.SegmentList[i].LineEnd.X;
					curRight = curLeft;
					curTop = p2.SegmentList[i].LineEnd.Y;
					curBottom = curTop;

					firstEver = false;
				}
				else
				{
					curLeft = Math.Min(p2.SegmentList[i].LineEnd.X, curLeft);
					curTop = Math.Max(p2.SegmentList[i].LineEnd.Y, curTop);
					curRight = Math.Max(p2.SegmentList[i].LineEnd.X, curRight);
					curBottom = Math.Min(p2.SegmentList[i].LineEnd.Y, curBottom);
				}
			}

			lb.LineEnd.X = curLeft;
			lb.LineEnd.Y = curBottom;

			lt.LineEnd.X = curLeft;
			lt.LineEnd.Y = curTop;

			rb.LineEnd.X = curRight;
			rb.LineEnd.Y = curBottom;

			rt.LineEnd.X = curRight;
			rt.LineEnd.Y = curTop;

			this.boundingRectangle = new LECCommonLib.BoundingRectF(
				(float)curLeft,
				(float)curTop,
				(float)curRight,
				(float)curBottom);

			LECLibrary.Instance.PropertyInspectorBrowseObjects(this,
				new object[] { segB });

			return true;
		}

		internal bool ReverseCurveSelectedNodes()
		{
			// The user is asked first because reversing removes power ramp nodes.
			if (this.SelectedNodes.Any(n => n.ParentPolySegment.PowerInflectionNodeCount > 0))
			{
				if (taskdialog.Show(Application.OpenForms[0].Handle, LocStr.GetLocStr(3693),
					LocStr.GetLocStr(4506), MessageBoxButtons.YesNo,
					MessageBoxIcon.Exclamation) == DialogResult.No)
				{
					return false;
				}
			}

			LECPolySegment[] affectedPolies = SelectedNodes.Select(n => n.ParentPolySegment).Distinct().ToArray();

			this.ClearSelection();

			foreach (LECPolySegment poly in affectedPolies)
			{
				poly.SelectSegments(poly.PowerChangeSegments, true);
				poly.ParentObject.DeleteSelectedNodes();

				// A single-point path has no direction to reverse.
				if (!poly.IsPoint)
					poly.ReverseCurve();
			}
			return true;
		}

		/// <summary>
		/// Moves every selected node onto the first selected one, in list order, then recomputes
		/// the bounds.
		/// </summary>
		internal bool MakeNodesCoincident()
		{
			LECSegment lb = null;
			LECSegment lt = null;

			LECSegment rb = null;
			LECSegment rt = null;

			double curLeft = 0;
			double curBottom = 0;
			double curTop = 0;
			double curRight = 0;
			bool firstEver = true;

			LECPolySegment curPoly = null;
			LECSegment currentSegment = null;
			LECCommonLib.PointD destPoint = null;
			List<LECSegment> selectedSegments = new List<LECSegment>();

			for (int i = 0; i < this.PolySegmentList.Count; i++)
			{
				curPoly = polySegmentList[i];

				for (int j = 0; j < curPoly.SegmentList.Count; j++)
				{
					currentSegment = curPoly.SegmentList[j];

					if (currentSegment.Selected == true)
					{
						if (destPoint == null)
						{
							destPoint = new LECCommonLib.PointD(currentSegment.LineEnd);
						}
						else
						{
							currentSegment.LineEnd = new LECCommonLib.PointD(destPoint);
						}

						selectedSegments.Add(currentSegment);
					}

					switch (curPoly.SegmentList[j].OpCode)
					{
						case WinLaseOpcodes.VectorPolyLine:
						case WinLaseOpcodes.VectorSplineLine:
						case WinLaseOpcodes.VectorLine:
						case WinLaseOpcodes.VectorSplineCurve:
						case WinLaseOpcodes.SetCenter:
							break;

						case WinLaseOpcodes.Jump:
						case WinLaseOpcodes.VariJump:
							break;

						case WinLaseOpcodes.UL_Corner:
							lt = curPoly.SegmentList[j];
							continue;

						case WinLaseOpcodes.UR_Corner:
							rt = curPoly.SegmentList[j];
							continue;

						case WinLaseOpcodes.LR_Corner:
							rb = curPoly.SegmentList[j];
							continue;

						case WinLaseOpcodes.LL_Corner:
							lb = curPoly.SegmentList[j];
							continue;

						default:
							continue;
					}

					if (firstEver == true)
					{
						curLeft = curPoly.SegmentList[j].LineEnd.X;
						curRight = curLeft;
						curTop = curPoly.SegmentList[j].LineEnd.Y;
						curBottom = curTop;

						firstEver = false;
					}
					else
					{
						curLeft = Math.Min(curPoly.SegmentList[j].LineEnd.X, curLeft);
						curTop = Math.Max(curPoly.SegmentList[j].LineEnd.Y, curTop);
						curRight = Math.Max(curPoly.SegmentList[j].LineEnd.X, curRight);
						curBottom = Math.Min(curPoly.SegmentList[j].LineEnd.Y, curBottom);
					}
				}
			}

			lb.LineEnd.X = curLeft;
			lb.LineEnd.Y = curBottom;

			lt.LineEnd.X = curLeft;
			lt.LineEnd.Y = curTop;

			rb.LineEnd.X = curRight;
			rb.LineEnd.Y = curBottom;

			rt.LineEnd.X = curRight;
			rt.LineEnd.Y = curTop;

			this.boundingRectangle = new LECCommonLib.BoundingRectF(
				(float)curLeft,
				(float)curTop,
				(float)curRight,
				(float)curBottom);

			LECLibrary.Instance.PropertyInspectorBrowseObjects(this,
				selectedSegments.ToArray());

			return true;
		}

		internal bool DeleteSelectedNodes()
		{
			return this.DeleteNodes(LECPolySegment.DeleteNodeMode.DeleteSelected);
		}

		internal bool DeleteLeadIn()
		{
			return this.DeleteNodes(LECPolySegment.DeleteNodeMode.RemoveLeadIn);
		}

		internal bool DeleteLeadOut()
		{
			return this.DeleteNodes(LECPolySegment.DeleteNodeMode.RemoveLeadOut);
		}

		/// <summary>
		/// Deletes nodes by mode and rebuilds the bounds from what remains. The first poly-segment
		/// holds the corners and is always kept untouched.
		/// </summary>
		private bool DeleteNodes(LECPolySegment.DeleteNodeMode deleteMode)
		{
			try
			{
				ParentJob.BeginBulkOperation();

				LECSegment lb = null;
				LECSegment lt = null;
				LECSegment rb = null;
				LECSegment rt = null;

				double curLeft = 0;
				double curBottom = 0;
				double curTop = 0;
				double curRight = 0;
				bool firstEver = true;

				LECPolySegment curPoly = null;

				if (deleteMode == LECPolySegment.DeleteNodeMode.DeleteSelected)
				{
					// Leads are removed through their own modes first so their joins are handled
					// before ordinary deletion.
					if (SelectedNodes.Any(s => s.IsLeadIn))
					{
						this.DeleteNodes(LECPolySegment.DeleteNodeMode.RemoveLeadIn);
					}

					if (SelectedNodes.Any(s => s.IsLeadOut))
					{
						this.DeleteNodes(LECPolySegment.DeleteNodeMode.RemoveLeadOut);
					}
				}

				List<LECPolySegment> newPolySegmentList = new List<LECPolySegment>();

				for (int i = 0; i < polySegmentList.Count; i++)
				{
					curPoly = polySegmentList[i];

					if (i == 0)
					{
						for (int j = 0; j < curPoly.SegmentList.Count; j++)
						{
							switch (curPoly.SegmentList[j].OpCode)
							{
								case WinLaseOpcodes.UL_Corner:
									lt = curPoly.SegmentList[j];
									break;

								case WinLaseOpcodes.UR_Corner:
									rt = curPoly.SegmentList[j];
									break;

								case WinLaseOpcodes.LR_Corner:
									rb = curPoly.SegmentList[j];
									break;

								case WinLaseOpcodes.LL_Corner:
									lb = curPoly.SegmentList[j];
									break;
							}
						}

						newPolySegmentList.Add(curPoly);
					}
					else
					{
						// Each poly-segment extends the running bounds with the nodes it keeps and
						// reports whether it still has any.
						bool keepCurPolySeg = curPoly.DeleteSelected(deleteMode, ref firstEver, ref curLeft, ref curBottom, ref curTop,
							ref curRight);

						if (keepCurPolySeg)
						{
							curPoly.ParseNodesForPowerRampProperties();
							newPolySegmentList.Add(curPoly);
						}
					}
				}

				this.ClearPolySegmentList(this.polySegmentList);

				this.polySegmentList.AddRange(newPolySegmentList);

				// Only the corner poly-segment left means nothing was kept; the bounds are left as
				// they were and false is returned.
				if (this.polySegmentList.Count > 1)
				{
					lb.LineEnd.X = curLeft;
					lb.LineEnd.Y = curBottom;

					lt.LineEnd.X = curLeft;
					lt.LineEnd.Y = curTop;

					rb.LineEnd.X = curRight;
					rb.LineEnd.Y = curBottom;

					rt.LineEnd.X = curRight;
					rt.LineEnd.Y = curTop;

					this.boundingRectangle = new LECCommonLib.BoundingRectF(
						(float)curLeft,
						(float)curTop,
						(float)curRight,
						(float)curBottom);

					return true;
				}
				else
				{
					return false;
				}
			}
			finally
			{
				this.ParentJob.EndBulkOperation();
			}
		}

		#region Read file Stuff
		internal virtual void TransformObjectOutline(ref LECCommonLib.WLMatrix transformMat)
		{
			if (transformMat == null)
				return;

			lecmath.TransformVectorList(
				transformMat,
				this.OutlineList);

			this.boundingRectangle = drawingutils.GetBoundingRectF(this.OutlineList);
		}

		/// <summary>
		/// Looks only in the first poly-segment; outputs stay null if a corner is missing.
		/// </summary>
		public void GetBoundingSegments(out LECSegment leftbottom, out LECSegment lefttop, out LECSegment rightbottom, out LECSegment righttop)
		{
			LECSegment temp = null;
			righttop = null;
			leftbottom = lefttop = rightbottom = temp;

			foreach (LECSegment seg in this.PolySegmentList[0].SegmentList)
			{
				switch (seg.OpCode)
				{
					case WinLaseOpcodes.LL_Corner:
						leftbottom = seg;
						break;
					case WinLaseOpcodes.UL_Corner:
						lefttop = seg;
						break;
					case WinLaseOpcodes.LR_Corner:
						rightbottom = seg;
						break;
					case WinLaseOpcodes.UR_Corner:
						righttop = seg;
						break;
				}
			}
		}

		#endregion

		public override void CopyAsDefault(LECBase obj)
		{
			LECMark copyObj = obj as LECMark;

			if (copyObj == null)
				return;

			base.CopyAsDefault(obj);
		}

		internal void CopyGroupDependantProperties(LECMark obj)
		{
			
		}

		private void UpdateAllCollections(LECPropertyEventArgs e)
		{
			return;
		}
		
		/// <summary>
		/// Prepends a bounding rectangle record to the given vectors. Example: a 9-float list
		/// becomes 9 plus SizeInList floats.
		/// </summary>
		public void SetVectors(float[] list)
		{
			if (list == null || 
				list.Length == 0)
				return;

			//Determine bounding rect from list (should not exceed bounding rect
			//stored in property.
			RectangleF r = drawingutils.GetClippingRectF(list);
			LECCommonLib.BoundingRectF bounds = 
				new LECCommonLib.BoundingRectF(r);

			OutlineList = new float[list.Length + LECCommonLib.BoundingRectF.SizeInList];
			drawingutils.AddBoundingRectF(bounds, OutlineList);

			//skip bounding rect to copy all vectors.
			Buffer.BlockCopy(list, 0, OutlineList, LECCommonLib.BoundingRectF.SizeInList*sizeof(float),
				list.Length*sizeof(float));

			this.boundingRectangle = drawingutils.GetBoundingRectF(OutlineList);
		}

		internal virtual LECCommonLib.BoundingRectF GetMarkedBoundary()
		{
			return this.boundingRectangle;
		}

		/// <summary>
		/// For outlines a null list clears the outline but leaves the display list as it was.
		/// </summary>
		internal void SetVectors(VectorlistType vectorType, ref float[] vectorList, ref float[] displayList)
		{	
			if(vectorType == VectorlistType.Outline)
			{
				if (vectorList == null)
				{
					OutlineList = null;
					return;
				}
				
				OutlineList = vectorList;
				OutlineDisplayList = displayList;
				boundingRectangle = drawingutils.GetBoundingRectF(OutlineList);
				this.UpdateCharacterMetrics();
				return;
			}
			else if(vectorType == VectorlistType.Fill)
			{
                if (displayList == null)
                    FillDisplayList = null;
                else
				    FillDisplayList = displayList;
            }
        }

		internal virtual void SetPixels(ref byte[] pixelList, Size arraySize)	
		{
			return;
		}

		/// <summary>
		/// Returns a copy so a caller may offset it without changing the stored display list.
		/// </summary>
		internal virtual float[] GetArrayDisplayList(int cellIndex)
		{
            float[] arrayDisplayList = new float[this.OutlineDisplayList.Length];
            Buffer.BlockCopy(this.OutlineDisplayList, 0, arrayDisplayList,
                0, OutlineDisplayList.Length * sizeof(float));
            return arrayDisplayList;
        }
		
		internal virtual void UpdateCharacterMetrics() { return; }

		internal virtual TransformMode GetTransformMode(TransformMode currentMode)
		{
			return currentMode;
		}
		
		internal virtual bool IsRadial()
		{
			return false;
		}

		
		public void SetOutlineList(float[] list)
		{
			this.OutlineList = list;
		}

		public void SetFillList(float[] list)
		{
			this.FillDisplayList = list;
		}
		
		public void SetAffineTransformArray(double A, double B, double C, 
			double D, double Xo, double Yo)
		{
			affineTransformArray[0] = A;
			affineTransformArray[1] = B;
			affineTransformArray[2] = C;
			affineTransformArray[3] = D;
			affineTransformArray[4] = Xo;
			affineTransformArray[5] = Yo;
		}

		/// <summary>
		/// Identity matrix.
		/// </summary>
		internal virtual LECCommonLib.WLMatrix LegacyMatrix()
		{
			LECCommonLib.WLMatrix randomSnowFlakeMatrixObject = new LECCommonLib.WLMatrix();
			randomSnowFlakeMatrixObject.SetMatrix(1, 0, 0, 1, 0, 0);
			return randomSnowFlakeMatrixObject;
		}

		internal override bool ShouldShowExecuteTimes()
		{
			return LECLibrary.Instance.MarkExecutionTimesVisible;
		}

		internal override void GetExecuteTime()
		{
			
		}

        internal void BuildPenParametersCollection()
        {
            
        }

		internal virtual ShowSizeMode GetSizeMode()
		{
			return ShowSizeMode.Size;
		}

		internal virtual bool CanShowRotation()
		{
			return true;
		}

		internal virtual bool CanShowLockAspectRatio()
		{
			return true;
		}

		internal virtual LocationOriginMode GetLocationOriginMode()
		{
			return LocationOriginMode.All;
		}
		#endregion

		/// <summary>
		/// Pens owned by one mark. Layer pens are filled in by CacheDrawingPens; fixed pens are
		/// created here. Dispose releases all of them.
		/// </summary>
		internal sealed class PenCacheObject
		{
			internal Pen defaultPen;

			internal Pen transformPen;

			internal Pen outlineSelectedDisabledPen;
			internal Pen outlineJumpSelectedDisabledPen;
			internal Pen outlineUnselectedDisabledPen;

			internal Pen outlineSelectedPen;
			internal Pen outlineJumpSelectedPen;
			internal Pen outlineUnselectedPen;
			internal Pen outlineJumpUnselectedPen;

			internal Pen fillSelectedPen;
			internal Pen fillJumpSelectedPen;
			internal Pen fillUnselectedPen;
			internal Pen fillJumpUnselectedPen;

			internal Pen jumpFirePen = new Pen(Color.BlueViolet, 5.0F);
			internal Pen arrayPreviewPen = new Pen(Color.Black, 1.0F);

			internal Pen baselineSelectedPen;
			internal Pen ascentSelectedPen;
			internal Pen descentSelectedPen;
			
			internal Pen unselectedFirstNodePen = new Pen(Color.DarkGreen, 1.0F);
			internal Pen selectedFirstNodePen = new Pen(Color.Green, 2.0F);
			internal Pen unselectedMiddleNodePen = new Pen(Color.Black, 1.0F);
			internal Pen selectedMiddleNodePen = new Pen(Color.Black, 2.0F);
			internal Pen unselectedLastNodePen = new Pen(Color.DarkRed, 1.0F);
			internal Pen selectedLastNodePen = new Pen(Color.Red, 2.0F);

			internal Pen unselectedFirstInflectionPen = new Pen(Color.DarkGreen, 1.0F);
			internal Pen selectedFirstInflectionPen = new Pen(Color.Green, 2.0F);
			internal Pen unselectedMiddleInflectionPen = new Pen(Color.Black, 1.0F);
			internal Pen selectedMiddleInflectionPen = new Pen(Color.Black, 2.0F);
			internal Pen unselectedLastInflectionPen = new Pen(Color.DarkRed, 1.0F);
			internal Pen selectedLastInflectionPen = new Pen(Color.Red, 2.0F);

			internal Pen disabledUnselectedNodePen = new Pen(Color.Gray, 1.0F);
			internal Pen disabledSelectedNodePen = new Pen(Color.Gray, 2.0F);

			internal Pen segmentOutlinePen;
			internal Pen segmentOutlinePenSelected;
			internal Pen segmentJumpPen;
			internal Pen segmentJumpPenSelected;
			internal Pen segmentLeadInPen;
			internal Pen segmentLeadOutPen;

			internal void Dispose()
			{
				if (this.defaultPen != null)
					this.defaultPen.Dispose();

				if (this.transformPen != null)
					this.transformPen.Dispose();

				if (this.outlineSelectedDisabledPen != null)
					this.outlineSelectedDisabledPen.Dispose();

				if (this.outlineJumpSelectedDisabledPen != null)
					this.outlineJumpSelectedDisabledPen.Dispose();

				if (this.outlineUnselectedDisabledPen != null)
					this.outlineUnselectedDisabledPen.Dispose();

				if (this.outlineSelectedPen != null)
					this.outlineSelectedPen.Dispose();

				if (this.outlineJumpSelectedPen != null)
					this.outlineJumpSelectedPen.Dispose();

				if (this.outlineUnselectedPen != null)
					this.outlineUnselectedPen.Dispose();

				if (this.outlineJumpUnselectedPen != null)
					this.outlineJumpUnselectedPen.Dispose();

				if (this.fillSelectedPen != null)
					this.fillSelectedPen.Dispose();

				if (this.fillJumpSelectedPen != null)
					this.fillJumpSelectedPen.Dispose();

				if (this.fillUnselectedPen != null)
					this.fillUnselectedPen.Dispose();

				if (this.fillJumpUnselectedPen != null)
					this.fillJumpUnselectedPen.Dispose();

				this.jumpFirePen.Dispose();

				this.arrayPreviewPen.Dispose();

				if (this.baselineSelectedPen != null)
					this.baselineSelectedPen.Dispose();

				if (this.ascentSelectedPen != null)
					this.ascentSelectedPen.Dispose();

				if (this.descentSelectedPen != null)
					this.descentSelectedPen.Dispose();

				if (this.segmentOutlinePen != null)
					this.segmentOutlinePen.Dispose();

				if (this.segmentOutlinePenSelected != null)
					this.segmentOutlinePenSelected.Dispose();

				if (this.segmentJumpPen != null)
					this.segmentJumpPen.Dispose();

				if (this.segmentJumpPenSelected != null)
					this.segmentJumpPenSelected.Dispose();

				if (this.segmentLeadInPen != null)
					this.segmentLeadInPen.Dispose();

				if (this.segmentLeadOutPen != null)
					this.segmentLeadOutPen.Dispose();

				this.unselectedFirstNodePen.Dispose();
				this.selectedFirstNodePen.Dispose();
				this.unselectedMiddleNodePen.Dispose();
				this.selectedMiddleNodePen.Dispose();
				this.unselectedLastNodePen.Dispose();
				this.selectedLastNodePen.Dispose();
				this.disabledUnselectedNodePen.Dispose();
				this.disabledSelectedNodePen.Dispose();

				this.unselectedFirstInflectionPen.Dispose();
				this.selectedFirstInflectionPen.Dispose();
				this.unselectedMiddleInflectionPen.Dispose();
				this.selectedMiddleInflectionPen.Dispose();
				this.unselectedLastInflectionPen.Dispose();
				this.selectedLastInflectionPen.Dispose();
			}
		} 

		/// <summary>
		/// A stashed lead or ramp node: its path, the removed segment and its distance along the
		/// path.
		/// </summary>
		private struct NodeStash
		{
			public double distance;
			public LECPolySegment parent;
			public LECSegment segment;
		}

		internal enum ShowSizeMode
		{ 
			None, 
			Length, 
			Size 
		}

		internal enum LocationOriginMode
		{
			All,
			LeftCenterRight,
			Center,
		}
	}
}
