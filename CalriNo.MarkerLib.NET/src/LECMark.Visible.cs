/*
 * Exposes this object's inspector properties, such as layer, size, location, rotation, mirror,
 * marking switches, pass and cell collections, MOTF settings and mark times, and checks and stores
 * what the inspector sets. Setters that change geometry go through ApplyTransform; setters that
 * change drawing or marking raise InvalidFlags so the object is redrawn or its nodes recalculated.
 * The constructor builds the collections before caching pens from the layer, and Dispose releases
 * the brushes and the pen cache.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.Windows.Forms;

using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
	public partial class LECMark : LECBaseFPGA, IDisposable
	{
		#region Constructor


		/// <summary>
		/// The layer name comes from the job's first layer. The pens are cached last because they
		/// depend on that layer.
		/// </summary>
		protected LECMark(LECJob owner)
			: base(owner)
		{
			// The job must have at least one layer, because the name is read from the first one.
			layerName = this.parentJob.LayerColl[0].Name;
			outlinePassCollection = new OutlinePassCollection(this);
			penParametersCollection = new MarkParametersCollection(this);

			fillPassCollection = new FillPassCollection(this);
			arrayCellCollection = new ArrayCellCollection(this);
			motorSettingsProfile = new MotorProfile(this);
			AffineTransformArray = new double[6];
			// Pens are cached after the collections exist, using the CurrentLayer of the new
			// object.
			CacheDrawingPens();
		}
		#endregion

		#region Virtual Properties

		[DisplayName("611")]
		[Description("611")]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(LayerAsPropertyConverter))]
		[GlobalizedCategory("CAT4,3154")]
		public override string LayerName
		{
			get
			{
				// The getter refreshes the field from CurrentLayer on each read, so the name
				// stored always matches the layer in use.
				layerName = CurrentLayer.Name;
				return layerName;
			}
			// A new layer needs new pens, so the cache is rebuilt here.
			set
			{
				// The field is written first because CacheDrawingPens reads the layer through
				// CurrentLayer.
				layerName = value;
				CacheDrawingPens();
			}
		}

		[DisplayName("4093")]
		[Description("4093")]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(BooleanYesNoConverter))]
		[GlobalizedCategory("CAT4,3154")]
		public bool LockAspectRatio
		{
			get { return lockAspectRatio; }
			set
			{
				lockAspectRatio = value;
				// Changing the lock only marks the object for redraw; the size is not changed.
				InvalidFlags |= ObjInvalidFlags.BitmapOrOrientationNeedsRedraw;
			}
		}

		[DisplayName("420")]
		[Description("420")]
		[Browsable(true)]
		[ReadOnly(false)]
		[MergableProperty(false)]
		[GlobalizedCategory("CAT4,3154")]
		public ObjSize ObjectSize
		{
			get
			{
				// The size is built from the current bounds on each read.
				return new ObjSize(BoundingRectangle.Width, BoundingRectangle.Height);
			}
			// A non-positive size, or an object with no size, is ignored. When the aspect ratio is
			// locked, the changed side sets the other one: 10x5 set to width 20 becomes 20x10.
			set
			{
				if (value.Width <= 0 || value.Height <= 0)
				{
					return;
				}

				// Scaling a side that is zero would divide by zero, so a locked ratio with a flat
				// side is refused.
				if ((BoundingRectangle.Width == 0 && BoundingRectangle.Height == 0)
					|| (LockAspectRatio && (BoundingRectangle.Width == 0 || BoundingRectangle.Height == 0)))
				{
					return;
				}

				var newSize = new ObjSize(value.Width, value.Height);
				if (LockAspectRatio)
				{
					if (value.Width != BoundingRectangle.Width)
					{
						newSize.Height = value.Width / BoundingRectangle.Width * BoundingRectangle.Height;
						newSize.Width = value.Width;
					}
					else if (value.Height != BoundingRectangle.Height)
					{
						// Example: a 10 by 5 object set to height 10 with the width unchanged
						// becomes 20 by 10.
						newSize.Width = value.Height / BoundingRectangle.Height * BoundingRectangle.Width;
						newSize.Height = value.Height;
					}
				}

				// The size is applied through ApplyTransform, which does the resize.
				ApplyTransform(this, new LECTransformEventArgs(this, TransformMode.ObjectSize, newSize, false));
			}
		}

		[DisplayName("3892")]
		[Description("3892")]
		[Browsable(true)]
		[ReadOnly(false)]
		[MergableProperty(false)]
		[TypeConverter(typeof(FloatDimensionConverter))]
		[GlobalizedCategory("CAT4,3154")]
		public float ObjectLength
		{
			get { return BoundingRectangle.Length; }
			set
			{
				if (value <= 0)
				{
					return;
				}

				// A length of zero or below is ignored; the rest goes through ApplyTransform.
				ApplyTransform(this, new LECTransformEventArgs(this, TransformMode.ObjectLength, value, false));
			}
		}

		[DisplayName("4004")]
		[Description("4004")]
		[Browsable(true)]
		[ReadOnly(false)]
		[MergableProperty(true)]
		[Editor(typeof(LocationOrigin2DEditor), typeof(UITypeEditor))]
		[TypeConverter(typeof(LocationOrigin2DConverter))]
		[GlobalizedCategory("CAT4,3154")]
		public LocationOrigin2D LocationOrigin
		{
			get { return locationOrigin; }
			set { locationOrigin = value; }
		}

		[DisplayName("4004")]
		[Description("4004")]
		[Browsable(true)]
		[ReadOnly(false)]
		[MergableProperty(true)]
		[Editor(typeof(LocationOrigin1DEditor), typeof(UITypeEditor))]
		[TypeConverter(typeof(LocationOrigin1DConverter))]
		[GlobalizedCategory("CAT4,3154")]
		public LocationOrigin1D LocOriginLeftCenterRight
		{
			get
			{
				// Only three of the 2D origins map to a 1D one; all others read back as Center.
				switch (locationOrigin)
				{
					case LocationOrigin2D.Center:
						return LocationOrigin1D.lolcr_Center;
					case LocationOrigin2D.lo_TopLeft:
						return LocationOrigin1D.lolcr_Left;
					case LocationOrigin2D.lo_TopRight:
						return LocationOrigin1D.lolcr_Right;
					default:
						return LocationOrigin1D.lolcr_Center;
				}
			}
			set
			{
				// Any other value is stored as Center, so the 1D editor can only pick among three
				// origins.
				switch (value)
				{
					case LocationOrigin1D.lolcr_Left:
						locationOrigin = LocationOrigin2D.lo_TopLeft;
						break;
					case LocationOrigin1D.lolcr_Center:
						locationOrigin = LocationOrigin2D.Center;
						break;
					case LocationOrigin1D.lolcr_Right:
						locationOrigin = LocationOrigin2D.lo_TopRight;
						break;
					default:
						locationOrigin = LocationOrigin2D.Center;
						break;
				}
			}
		}

		[DisplayName("491")]
		[Description("491")]
		[Browsable(true)]
		[ReadOnly(false)]
		[MergableProperty(false)]
		[GlobalizedCategory("CAT4,3154")]
		public ObjLocation ObjectLocation
		{
			// The location is taken from the clip rectangle for the chosen origin, named as the clip
			// rectangle names it (as LECJob.TransformObject moves it): Top is the lower world Y.
			get
			{
				var clip = ClipRectangle;
				// Example: a clip from 10 to 30 gives a center X of 20.
				var centerX = (clip.Right - clip.Left) / 2f + clip.Left;
				var centerY = (clip.Bottom - clip.Top) / 2f + clip.Top;
				switch (locationOrigin)
				{
					case LocationOrigin2D.Center:
						objectLocation.X = centerX;
						objectLocation.Y = centerY;
						break;
					case LocationOrigin2D.lo_TopLeft:
						objectLocation.X = clip.Left;
						objectLocation.Y = clip.Top;
						break;
					case LocationOrigin2D.lo_CenterLeft:
						objectLocation.X = clip.Left;
						objectLocation.Y = centerY;
						break;
					case LocationOrigin2D.lo_BottomLeft:
						objectLocation.X = clip.Left;
						objectLocation.Y = clip.Bottom;
						break;
					case LocationOrigin2D.BottomCenter:
						objectLocation.X = centerX;
						objectLocation.Y = clip.Bottom;
						break;
					case LocationOrigin2D.lo_BottomRight:
						objectLocation.X = clip.Right;
						objectLocation.Y = clip.Bottom;
						break;
					case LocationOrigin2D.lo_CenterRight:
						objectLocation.X = clip.Right;
						objectLocation.Y = centerY;
						break;
					case LocationOrigin2D.lo_TopRight:
						objectLocation.X = clip.Right;
						objectLocation.Y = clip.Top;
						break;
					case LocationOrigin2D.TopCenter:
						objectLocation.X = centerX;
						objectLocation.Y = clip.Top;
						break;
				}

				return objectLocation;
			}
			set
			{
				objectLocation = value;
				// The value is stored first and then handed to ApplyTransform, which moves the
				// object.
				ApplyTransform(this, new LECTransformEventArgs(this, TransformMode.ObjectLocation, objectLocation, false));
			}
		}

		[DisplayName("2385")]
		[Description("2385")]
		[Browsable(true)]
		[ReadOnly(false)]
		[MergableProperty(false)]
		[TypeConverter(typeof(DoubleAngleConverter))]
		[GlobalizedCategory("CAT4,3154")]
		public double ObjectRotation
		{
			get { return boundingRectangle.Rotation; }
			set
			{
				double angle = value;
				// Angles of 360 or more are wrapped, so 370 becomes 10. The transform gets the
				// change from the current rotation, not the absolute angle.
				if (Math.Abs(value) >= 360)
				{
					// The C# remainder keeps the sign, so -370 becomes -10, while 359 is left as
					// it is.
					angle = value % 360;
				}

				double currentRotation = boundingRectangle.Rotation;
				// Example: a current rotation of 30 set to 45 sends a change of 15 to the
				// transform.
				ApplyTransform(this, new LECTransformEventArgs(this, TransformMode.ObjectRotation, angle - currentRotation, false));
			}
		}

		[DisplayName("4099")]
		[Description("4099")]
		[Browsable(true)]
		[ReadOnly(false)]
		[MergableProperty(true)]
		[TypeConverter(typeof(ImageMirrorConverter))]
		[GlobalizedCategory("CAT4,3154")]
		public ImageMirror ObjectMirror
		{
			get { return objectMirror; }
			set
			{
				objectMirror = value;
				// Mirroring only marks the object for redraw here.
				InvalidFlags |= ObjInvalidFlags.BitmapOrOrientationNeedsRedraw;
			}
		}

		[DisplayName("456")]
		[Description("456")]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(BooleanYesNoConverter))]
		[GlobalizedCategory("CAT5,680")]
		public bool MarkOutline
		{
			get { return markOutline; }
			set
			{
				markOutline = value;
				InvalidFlags |= ObjInvalidFlags.BitmapOrOrientationNeedsRedraw;
			}
		}

		[DisplayName("3957")]
		[Description("3957")]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(BooleanYesNoConverter))]
		[GlobalizedCategory("CAT5,680")]
		public bool MarkFrame
		{
			get { return markFrame; }
			set
			{
				markFrame = value;
				InvalidFlags |= ObjInvalidFlags.BitmapOrOrientationNeedsRedraw;
			}
		}

		[DisplayName("1743")]
		[Description("1743")]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(BooleanYesNoConverter))]
		[GlobalizedCategory("CAT5,680")]
		public bool UsePens
		{
			get { return usePens; }
			set
			{
				usePens = value;
				InvalidFlags |= ObjInvalidFlags.BitmapOrOrientationNeedsRedraw;
			}
		}

		[DisplayName("3819")]
		[Description("3819")]
		[Browsable(true)]
		[ReadOnly(false)]
		[GlobalizedCategory("CAT5,680")]
		public MarkParametersCollection PenParametersColl
		{
			get { return penParametersCollection; }
			set { penParametersCollection = value; }
		}

		[DisplayName("3313")]
		[Description("3313")]
		[Browsable(false)]
		[ReadOnly(false)]
		[GlobalizedCategory("CAT5,680")]
		public OutlinePassCollection OutlinePassColl
		{
			get { return outlinePassCollection; }
			set
			{
				outlinePassCollection = value;
				InvalidFlags |= ObjInvalidFlags.BitmapOrOrientationNeedsRedraw;
			}
		}

		[DisplayName("3746")]
		[Description("3746")]
		[Browsable(false)]
		[ReadOnly(false)]
		[GlobalizedCategory("CAT5,680")]
		public OutlinePass SinglePenOutlinePass
		{
			// This reads the first outline pass, the one used while UsePens is on.
			get { return outlinePassCollection[0]; }
		}

		[DisplayName("457")]
		[Description("457")]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(BooleanYesNoConverter))]
		[GlobalizedCategory("CAT5,680")]
		public bool MarkFill
		{
			get
			{
				// These object types can never fill. The setter forces false and the getter
				// reports false.
				if (this is LECBitmap || this is LECLine || this is LECDrill || this is LECSpiral)
				{
					return false;
				}

				return markFill;
			}
			set
			{
				if (this is LECBitmap || this is LECLine || this is LECDrill || this is LECSpiral)
				{
					// For the four types that cannot fill, the stored value is forced to false
					// whatever is set.
					markFill = false;
				}
				else
				{
					markFill = value;
				}

				// The fill switch raises the node recalculation flag instead of the redraw flag.
				InvalidFlags |= ObjInvalidFlags.IndividualNodesRecalculate;
			}
		}

		[DisplayName("3195")]
		[Description("3195")]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(BooleanYesNoConverter))]
		[GlobalizedCategory("CAT5,680")]
		public bool MarkFillFirst
		{
			get { return markFillFirst; }
			// The fill order is stored with no flag, so it takes effect on the next rebuild raised
			// by something else.
			set { markFillFirst = value; }
		}

		[DisplayName("3314")]
		[Description("3314")]
		[Browsable(false)]
		[ReadOnly(false)]
		[GlobalizedCategory("CAT5,680")]
		public FillPassCollection FillPassColl
		{
			get { return fillPassCollection; }
			set
			{
				fillPassCollection = value;
				InvalidFlags |= ObjInvalidFlags.IndividualNodesRecalculate;
			}
		}

		[DisplayName("3965")]
		[Description("3965")]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(BooleanYesNoConverter))]
		[GlobalizedCategory("CAT6,3958")]
		public bool MarkInArray
		{
			get
			{
				// LE and CE products never array mark, whatever is stored.
				switch (LECLibrary.ProductCode)
				{
					case WinLaseProductCode.BuilderLE:
					case WinLaseProductCode.BuilderCE:
						return false;
					default:
						return markInArray;
				}
			}
			set
			{
				switch (LECLibrary.ProductCode)
				{
					case WinLaseProductCode.BuilderLE:
					case WinLaseProductCode.BuilderCE:
						// On the LE and CE products the stored value is forced to false and no
						// redraw flag is raised.
						markInArray = false;
						break;
					default:
						markInArray = value;
						InvalidFlags |= ObjInvalidFlags.BitmapOrOrientationNeedsRedraw;
						break;
				}
			}
		}

		[Browsable(false)]
		public bool CanArrayMark
		{
			// CanArrayMark uses ArrayCellColl, so a group member counts its group's cells.
			get { return MarkInArray && ArrayCellColl.Count > 0; }
		}

		[DisplayName("3967")]
		[Description("3967")]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(BooleanYesNoConverter))]
		[GlobalizedCategory("CAT6,3958")]
		public bool ShowArrayPreviewIndex
		{
			get { return showArrayPreviewIndex; }
			set
			{
				showArrayPreviewIndex = value;
				InvalidFlags |= ObjInvalidFlags.BitmapOrOrientationNeedsRedraw;
			}
		}

		[DisplayName("3966")]
		[Description("3966")]
		[Browsable(true)]
		[ReadOnly(false)]
		[GlobalizedCategory("CAT6,3958")]
		public Color ArrayPreviewIndexColor
		{
			get { return arrayPreviewIndexColor; }
			set
			{
				arrayPreviewIndexColor = value;
				InvalidFlags |= ObjInvalidFlags.BitmapOrOrientationNeedsRedraw;
			}
		}

		[DisplayName("3959")]
		[Description("3959")]
		[Browsable(true)]
		[ReadOnly(false)]
		[Editor(typeof(ArrayCellCollectionEditor), typeof(UITypeEditor))]
		[TypeConverter(typeof(ArrayCellCollectionConverter))]
		[GlobalizedCategory("CAT6,3958")]
		public ArrayCellCollection ArrayCellColl
		{
			get
			{
				// A group member uses its group's array cells instead of its own.
				if (IsInGroup && OwnerObjectGroup != null)
				{
					// The group is asked for its first array cell collection, which all members
					// then share.
					return OwnerObjectGroup.GetFirstArrayCellCollection();
				}

				return arrayCellCollection;
			}
			set { arrayCellCollection = value; }
		}

		[DisplayName("3348")]
		[Description("3348")]
		[Browsable(false)]
		[ReadOnly(false)]
		[TypeConverter(typeof(BooleanMOTFObjectTrackModeConverter))]
		[GlobalizedCategory("CAT7,1638")]
		public bool EnableBeginReset
		{
			get { return motfEnableBeginResetJump; }
			set { motfEnableBeginResetJump = value; }
		}

		[DisplayName("4474")]
		[Description("4474")]
		[Browsable(false)]
		[ReadOnly(false)]
		[TypeConverter(typeof(FloatDimensionConverter))]
		[GlobalizedCategory("CAT7,1638")]
		public float MOTFObjectSpacing
		{
			get { return motfObjectSpacing; }
			set
			{
				if (value < 0)
				{
					return;
				}

				// A negative spacing is ignored; zero is accepted.
				motfObjectSpacing = value;
			}
		}

		[DisplayName("3198")]
		[Description("3198")]
		[Browsable(false)]
		[ReadOnly(false)]
		[GlobalizedCategory("CAT7,1638")]
		public int MOTFResetJumpDelay
		{
			get { return motfResetJumpDelay; }
			set
			{
				// The delay must be between 1 and 100000. A value outside that range is ignored.
				if (value < 1 || value > 100000)
				{
					return;
				}

				motfResetJumpDelay = value;
			}
		}

		[DisplayName("3895")]
		[Description("3895")]
		[Browsable(false)]
		[ReadOnly(false)]
		[TypeConverter(typeof(BooleanMOTFCharacterTrackModeConverter))]
		[GlobalizedCategory("CAT7,1638")]
		public bool MOTFCharReset
		{
			get { return motfCharReset; }
			set
			{
				motfCharReset = value;
				InvalidFlags |= ObjInvalidFlags.BitmapOrOrientationNeedsRedraw;
			}
		}

		[DisplayName("3350")]
		[Description("3350")]
		[Browsable(false)]
		[ReadOnly(false)]
		[TypeConverter(typeof(FloatDimensionConverter))]
		[GlobalizedCategory("CAT7,1638")]
		public float MOTFCharacterSpacing
		{
			get { return motfCharacterSpacing; }
			set { motfCharacterSpacing = value; }
		}

		[DisplayName("3932")]
		[Description("3932")]
		[Browsable(false)]
		[ReadOnly(false)]
		[GlobalizedCategory("CAT7,1638")]
		public int MOTFCharResetJumpDelay
		{
			get { return motfCharResetJumpDelay; }
			set
			{
				if (value < 1 || value > 100000)
				{
					return;
				}

				// The character reset delay uses the same 1 to 100000 range as the object reset
				// delay.
				motfCharResetJumpDelay = value;
			}
		}

		[DisplayName("3201")]
		[Description("3201")]
		[Browsable(false)]
		[GlobalizedCategory("CAT8,1606")]
		public MotorProfile MotorSettingsProfile
		{
			get { return motorSettingsProfile; }
			set { motorSettingsProfile = value; }
		}

		[DisplayName("2182")]
		[Description("2182")]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(DoubleExecutionTimeConverter))]
		[GlobalizedCategory("CAT9,3768")]
		public override double DelayTime
		{
			get { return delayTime; }
		}

		[DisplayName("1877")]
		[Description("1877")]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(DoubleExecutionTimeConverter))]
		[GlobalizedCategory("CAT9,3768")]
		public override double JumpTime
		{
			get { return jumpTime; }
		}

		[DisplayName("2181")]
		[Description("2181")]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(DoubleExecutionTimeConverter))]
		[GlobalizedCategory("CAT9,3768")]
		public override double MarkTime
		{
			get { return markTime; }
		}

		[DisplayName("290")]
		[Description("290")]
		[Browsable(true)]
		[ReadOnly(false)]
		[MergableProperty(false)]
		[TypeConverter(typeof(DoubleExecutionTimeConverter))]
		[GlobalizedCategory("CAT9,3768")]
		public double TotalMarkTime
		{
			// The total is the sum of the three stored times, so it changes whenever any of them
			// is updated.
			get { return delayTime + jumpTime + markTime; }
		}

		#endregion

		#region Public Functions

		public void Dispose()
		{
			// The handle brushes and the index brush are released, and the pen cache then disposes
			// every pen it holds.
			handleBrush.Dispose();
			disabledHandleBrush.Dispose();
			if (arrayIndexBrush != null)
			{
				arrayIndexBrush.Dispose();
			}

			penCache.Dispose();
		}

		#endregion
	}
}
