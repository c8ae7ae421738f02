/*
 * LECSegment models one straight line of a polyline, with begin and end points in carriage
 * coordinate space, an opcode, a lead-in/out role and a power-ramp role, and it always lives
 * inside a parent LECPolySegment. Many properties hand their work to that parent: pen color,
 * running length, incremental power, selection state and list index are all read through it.
 * Moving an end point also moves the begin point of the parent's next vector segment, which keeps
 * the chain connected. The drawing methods rebuild the parent's shared gPath for each handle or
 * hint and then fill or stroke it. The attributes on the public properties control how they appear
 * in a property grid.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Linq;
using System.Diagnostics;
using System.Runtime.InteropServices;
using CalriNo.LocalizedStrings;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;


namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Represents a single vector used within a polygonal line segment sequence.
	/// </summary>
	[DebuggerDisplay("{ToString()} Ramp<{PowerRampType}>")]
	public sealed class LECSegment : GlobalizedObject, INotifyPropertyChanged
	{
		/// <summary>
		/// Fires whenever a bindable property is modified to receive notification of the changes.
		/// </summary>
		/// <remarks>We are using the INotifyPropertyChanged interface because it allows for tight binding between properties on
		/// the UI and the sender of the propertychanged method call.</remarks>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Base sizes before scaling: 3x3 for both hints and 2, 3 and 4 for the three handle sizes;
		/// the static properties below scale them on every read.
		/// </summary>
		private static readonly SizeF _selectionHintSize = new SizeF(3, 3);
		private static readonly SizeF _slideHintSize = new SizeF(3, 3);
		private static readonly SizeF _smallHandleSize = new SizeF(2, 2);
		private static readonly SizeF _mediumHandleSize = new SizeF(3, 3);
		private static readonly SizeF _largeHandleSize = new SizeF(4, 4);
		/// <summary>
		/// Scratch point filled by reference with a hint's screen position, shared by
		/// DrawIntersectionHint and DrawSlideHint.
		/// </summary>
		PointF screenHintCenter = new PointF();
		private PropertyDescriptorCollection instanceProperties;

		private WinLaseOpcodes opCode = WinLaseOpcodes.None;
		private SequenceLeadInOutType vectorType = SequenceLeadInOutType.Default;
		private SegmentPowerRampType powerRampType = SegmentPowerRampType.None;

		/// <summary>
		/// Assigned once from a new Guid in each constructor, so a segment made by Clone gets its
		/// own ID rather than the source's.
		/// </summary>
		[Browsable(false)]
		public readonly string ID;
		private PointD lineBegin;       //in carriage coordinate space 
		private PointD lineEnd;         //in carriage coordinate space
		private PointD intersectionHint;        //for display and selection support (in carriage space)
		private PointD slideHint;               //in carriage space
		/// <summary>
		/// DrawNode inflates this rectangle in place, so callers are expected to assign the handle
		/// rectangle before each draw; otherwise the growth from earlier draws adds up.
		/// </summary>
		private RectangleF nodeHandleRect; //the screen space handle used for display and selection support
		private RectangleF hintRect;
		/// <summary>
		/// Stored value defaults to 100 and the setter clamps it to 0..100, but TargetPercentPower
		/// reports 100 whenever the segment has no ramp role.
		/// </summary>
		private float targetPercentPower = 100.0f;
		//a direct link to the parent PolySegment in which this LECSegment belongs
		private LECPolySegment parentPolySegment;
		[Browsable(false)]
		private bool locked;


		//constructors


        /// <summary>
        /// Initializes a new instance of the <c>Segment</c> class.
        /// </summary>

        public LECSegment() :
			base()
		{
			//manually assign the unique ID for this segment
			this.ID = Guid.NewGuid().ToString();
			this.instanceProperties = TypeDescriptor.GetProperties(this);
		}

		/// <summary>
		/// Used by the parent when building its list; each point is wrapped in a new PointD rather
		/// than stored as passed.
		/// </summary>
		internal LECSegment(LECPolySegment parentPolySegment, WinLaseOpcodes opcode, PointD lineBegin, PointD lineEnd) :
			base()
		{
			this.ID = Guid.NewGuid().ToString();
			this.parentPolySegment = parentPolySegment;
			this.opCode = opcode;
			this.lineBegin = new PointD(lineBegin);
			this.lineEnd = new PointD(lineEnd);
			this.instanceProperties = TypeDescriptor.GetProperties(this);
		}

		/// <summary>
		/// Lead role of a segment; Default marks an ordinary path segment, while Continue_Lead
		/// takes its meaning from the run of neighbours around it (see IsLeadIn and IsLeadOut).
		/// </summary>
		public enum SequenceLeadInOutType
		{
			Default = 0,
			Begin_Lead_In,
			Begin_Lead_Out,
			Begin_End_Lead_Out,
			Continue_Lead,
			End_Lead_In,
			End_Lead_Out,
		}
		/// <summary>
		/// Role of the segment's end node in a power ramp; None means the node takes no part in a
		/// ramp.
		/// </summary>
		public enum SegmentPowerRampType
		{
			None = 0,
			Begin,
			Inflection,
			End,
		}
		internal enum NodeHandleSize
		{
			Small,
			Medium,
			Large,
		}

		/// <summary>
		/// Builds a label from a lead-type prefix, the opcode text and, for ramp nodes, the ramp
		/// name; for example End_Lead_Out with ramp Begin gives "(End_Lead_Out) " + opcode text + "
		/// &lt;Begin&gt;". Begin_End_Lead_Out reuses the Begin_Lead_Out prefix.
		/// </summary>
		public override string ToString()
		{
			string retVal = string.Empty;
			switch (this.vectorType)
			{
				case SequenceLeadInOutType.Begin_Lead_In:
					retVal = "(Begin_Lead_In) ";
					break;

				case SequenceLeadInOutType.Begin_Lead_Out:
				case SequenceLeadInOutType.Begin_End_Lead_Out:
					retVal = "(Begin_Lead_Out) ";
					break;

				case SequenceLeadInOutType.Continue_Lead:
					retVal = "(Continue_Lead) ";
					break;

				case SequenceLeadInOutType.End_Lead_In:
					retVal = "(End_Lead_In) ";
					break;

				case SequenceLeadInOutType.End_Lead_Out:
					retVal = "(End_Lead_Out) ";
					break;

				case SequenceLeadInOutType.Default:
					// For ordinary segments the prefix is a localized string chosen by opcode: one
					// for Vector, one shared by Jump and MoveTo, and none for any other opcode.
					if (this.OpCode == WinLaseOpcodes.Vector)
					{
						retVal = "(" + LocStr.GetLocStr(4462) + ") ";
					}
					else if (this.OpCode == WinLaseOpcodes.Jump || this.OpCode == WinLaseOpcodes.MoveTo)
					{
						retVal = "(" + LocStr.GetLocStr(3664) + ") ";
					}
					else
					{
						//shown if new node created during carriage polyline segment drawing operation.
						//These segments are reset when a new line/polyline is drawn or when escape
						//is clicked.
						retVal = string.Empty;
					}
					break;
			}
			retVal += WinLaseOpcodeConverter.ConvertToString(this.OpCode);
			// The enum member name is appended as text, so a Begin ramp node yields the suffix "
			// <Begin>".
			if (this.PowerRampType != SegmentPowerRampType.None)
			{
				retVal += " <" + this.PowerRampType + ">";
			}
			return retVal;
		}

		#region bindable Properties
		[Browsable(true),
		ReadOnly(true),
		GlobalizedCategory("CAT1,3154"),
		Description("3688"),
		DisplayName("3688"),
		TypeConverter(typeof(BooleanYesNoConverter))]
		public bool ClosedPath
		{
			get
			{
				// Paths with fewer than three segments are never reported as closed.
				if ((this.ParentPolySegment.SegmentList.Count < 3)) return false;

				// The first match among Default or End_Lead_In segments and the last match among
				// Default or Begin_Lead_Out segments are the two whose points are compared.
				LECSegment segFirst = this.ParentPolySegment.GetFirstSegment(s => ((s.LeadInOutType == SequenceLeadInOutType.Default) || (s.LeadInOutType == SequenceLeadInOutType.End_Lead_In)));
				LECSegment segLast = this.ParentPolySegment.GetLastSegment(s => ((s.LeadInOutType == SequenceLeadInOutType.Default) || (s.LeadInOutType == SequenceLeadInOutType.Begin_Lead_Out)));
				// Closure compares the first segment's begin point with the last segment's end
				// point.
				return (segFirst.LineBegin.Equals(segLast.LineEnd));
			}
		}

		/// <summary>
		/// Gets or sets the opcode of this segment.
		/// </summary>
		[Browsable(true),
		ReadOnly(true),
		MergableProperty(false),
		GlobalizedCategory("CAT1,3154"),
		Description("3662"),
		DisplayName("3662"),
		TypeConverter(typeof(WinLaseOpcodeConverter))]
		public WinLaseOpcodes OpCode
		{
			get { return opCode; }
			set { opCode = value; }
		}

		[Browsable(true),
		ReadOnly(false),
		GlobalizedCategory("CAT1,3154"),
		Description("1744"),
		DisplayName("1744")]
		public WinLasePens PenColor
		{
			get { return this.ParentPolySegment.PenColor; }
			// Writes the color to the parent, then ORs ObjInvalidFlags.Pen into the parent
			// object's InvalidFlags, leaving any other set flags in place.
			set { this.ParentPolySegment.PenColor = value; this.parentPolySegment.ParentObject.InvalidFlags |= ObjInvalidFlags.Pen; }
		}

		[Browsable(false)]
		public SequenceLeadInOutType LeadInOutType
		{
			get { return this.vectorType; }
			set { this.vectorType = value; }
		}

		[Browsable(false)]
		public SegmentPowerRampType PowerRampType
		{
			get { return this.powerRampType; }
			// Stores the new value, calls ManageBrowsableProps and raises PropertyChanged for
			// "PowerRampType"; the event fires even when the value is unchanged.
			set
			{
				this.powerRampType = value;
				this.ManageBrowsableProps();
                this.onPropertyChanged("PowerRampType");
			}
		}

		/// <summary>
		/// Gets the length of the segment.
		/// </summary>
		[Browsable(true),
		ReadOnly(false),
		MergableProperty(false),
		GlobalizedCategory("CAT1,3154"),
		Description("4469"),
		DisplayName("4469"),
		TypeConverter(typeof(DoubleDimensionConverter))]
		public double Length
		{
			get
			{
				// Straight-line distance between the two stored points, computed on every read.
				return lecmath.Length(this.lineBegin, this.lineEnd);
			}
		}

		/// <summary>
		/// Gets the length of the polyline up to this segment.
		/// </summary>
		[Browsable(true),
		ReadOnly(false),
		MergableProperty(false),
		GlobalizedCategory("CAT1,3154"),
		Description("4468"),
		DisplayName("4468"),
		TypeConverter(typeof(DoubleDimensionConverter))]
		public double PolylineLength
		{
			get
			{
				// The running total is computed by the parent from this segment's position in its
				// list.
				return this.ParentPolySegment.LengthTo(this);
			}
		}


		/// <summary>
		/// Gets or sets the starting X position of the vector.
		/// </summary>
		[Browsable(true),
		ReadOnly(true),
		MergableProperty(true),
		GlobalizedCategory("CAT1,3154"),
		Description("4066"),
		DisplayName("4066"),
		TypeConverter(typeof(DoubleDimensionConverter))]
		public double BeginXLocation
		{
			get { return this.lineBegin.X; }
			// Unlike the end setters, this changes only this segment; the previous segment's end
			// point is left as it is.
			set
			{
				this.lineBegin.X = value;
			}
		}

		/// <summary>
		/// Gets or sets the starting Y position of the vector.
		/// </summary>
		[Browsable(true),
		ReadOnly(true),
		MergableProperty(true),
		GlobalizedCategory("CAT1,3154"),
		Description("4067"),
		DisplayName("4067"),
		TypeConverter(typeof(DoubleDimensionConverter))]
		public double BeginYLocation
		{
			get { return this.lineBegin.Y; }
			set
			{
				this.lineBegin.Y = value;
			}
		}

		/// <summary>
		/// Gets or sets the ending X position of the vector.
		/// </summary>
		[Browsable(true),
		ReadOnly(false),
		MergableProperty(true),
		GlobalizedCategory("CAT1,3154"),
		Description("4070"),
		DisplayName("4070"),
		TypeConverter(typeof(DoubleDimensionConverter))]
		public double EndXLocation
		{
			get { return this.lineEnd.X; }
			set
			{
				this.lineEnd.X = value;

				//When a node is being moved, we need to also set the next segments' line begin to the new lineEnd
				//
				LECSegment nextSeg = this.ParentPolySegment.GetNextVectorSegment(this);
				// When the parent reports no next vector segment, only this segment's end point
				// moves.
				if (nextSeg != null)
				{
					nextSeg.lineBegin.X = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the ending Y position of the vector.
		/// </summary>
		[Browsable(true),
		ReadOnly(false),
		MergableProperty(true),
		GlobalizedCategory("CAT1,3154"),
		Description("4071"),
		DisplayName("4071"),
		TypeConverter(typeof(DoubleDimensionConverter))]
		public double EndYLocation
		{
			get { return this.lineEnd.Y; }
			set
			{
				this.lineEnd.Y = value;
				// Keeps the Y coordinate linked the same way EndXLocation does for X.
				LECSegment nextSeg = this.ParentPolySegment.GetNextVectorSegment(this);
				if (nextSeg != null)
				{
					nextSeg.lineBegin.Y = value;
				}
			}
		}

		[Browsable(true),
		ReadOnly(false),
		MergableProperty(false),
		GlobalizedCategory("CAT2,4457"),
		Description("4458"),
		DisplayName("4458"),
		TypeConverter(typeof(FloatLaserPowerConverter))]
		public float TargetPercentPower
		{
			get
			{
				// Segments with no ramp role always report full power; the stored value is kept
				// and comes back once a ramp type is set again.
				if (this.PowerRampType == SegmentPowerRampType.None) return 100f;
				return this.targetPercentPower;
			}
			set
			{
				// Out-of-range input is clamped rather than rejected: 120 becomes 100, -5 becomes
				// 0 and 42.5 is kept.
				if (value < 0.0f)
				{
					this.targetPercentPower = 0.0f;
				}
				else if (value > 100.0f)
				{
					this.targetPercentPower = 100.0f;
				}
				else
				{
					this.targetPercentPower = value;
				}
			}
		}

		[Browsable(true),
		ReadOnly(true),
		MergableProperty(false),
		GlobalizedCategory("CAT2,4457"),
		Description("4459"),
		DisplayName("4459"),
		TypeConverter(typeof(FloatLaserPowerConverter))]
		public float PreviousPercentPower
		{
			get
			{
				// The parent finds the preceding inflection node; with none, this segment's own
				// stored target is returned.
				LECSegment seg = this.parentPolySegment.GetPreviousPowerInflectionNode(this);
				if (seg == null) return this.targetPercentPower;
				// Reads the raw field, so the previous node's stored power is returned even if
				// that node's ramp type is None.
				return seg.targetPercentPower;
			}
		}

		[Browsable(true),
		ReadOnly(true),
		MergableProperty(false),
		GlobalizedCategory("CAT2,4457"),
		Description("4467"),
		DisplayName("4467"),
		TypeConverter(typeof(FloatLaserPowerConverter))]
		public float NodePercentPower
		{
			// The power interpolated at this node is computed by the parent across its ramp.
			get { return this.parentPolySegment.GetIncrementalPowerAtNode(this); }
		}

		#endregion

		#region Design-time support

		/// <summary>
		/// Setting LineBegin or LineEnd directly replaces the stored point without updating any
		/// neighbouring segment, unlike EndXLocation and EndYLocation.
		/// </summary>
		[Browsable(false)]
		internal PointD LineBegin
		{
			get { return this.lineBegin; }
			set { this.lineBegin = value; }
		}

		[Browsable(false)]
		internal PointD LineEnd
		{
			get { return this.lineEnd; }
			set { this.lineEnd = value; }
		}

		[Browsable(false)]
		internal PointD IntersectionHint
		{
			get { return this.intersectionHint; }
			set { this.intersectionHint = value; }
		}

		[Browsable(false)]
		internal PointD SlideHint
		{
			get { return this.slideHint; }
			set { this.slideHint = value; }
		}

		[Browsable(false)]
		internal RectangleF NodeHandleRect
		{
			get { return this.nodeHandleRect; }
			set { this.nodeHandleRect = value; }
		}

		/// <summary>
		/// Has no setter; DrawIntersectionHint and DrawSlideHint rebuild it, so it holds the screen
		/// rectangle of the last hint drawn.
		/// </summary>
		[Browsable(false)]
		internal RectangleF HintRect
		{
			get { return this.hintRect; }
		}

		[Browsable(false)]
		internal bool Selected
		{
			// True only while the parent's SelectedSegmentList contains this instance.
			get { return (this.ParentPolySegment.SelectedSegmentList.Contains(this)); }
		}

		[Browsable(false)]
		internal LECPolySegment ParentPolySegment
		{
			get { return this.parentPolySegment; }
			set { this.parentPolySegment = value; }
		}

		#region screen sizes

		#region selection hint
		/// <summary>
		/// Scaled from the base size on every read, so any change in scaling applies the next time
		/// it is read.
		/// </summary>
		[Browsable(false)]
		internal static SizeF SelectionHintSize
		{
			get { return drawingutils.Scaled(_selectionHintSize); }
		}
		#endregion

		#region slide hint
		[Browsable(false)]
		internal static SizeF SlideHintSize
		{
			get { return drawingutils.Scaled(_slideHintSize); }
		}
		#endregion

		#region handle size

		/// <summary>
		/// Gets the size of the handles drawn around a line object when it is in edit mode.
		/// </summary>
		/// <remarks>The size is zoom-presevable.</remarks>
		[Browsable(false)]
		internal static SizeF SmallHandleSize
		{
			get { return drawingutils.Scaled(_smallHandleSize); }
		}


		/// <summary>
		/// Gets the size of the handles drawn around a line object when it is in edit mode.
		/// </summary>
		/// <remarks>The size is zoom-presevable.</remarks>
		[Browsable(false)]
		internal static SizeF MediumHandleSize
		{
			get { return drawingutils.Scaled(_mediumHandleSize); }
		}
		#endregion

		#region handle size

		/// <summary>
		/// Gets the size of the handles drawn around a line object when it is in edit mode.
		/// </summary>
		/// <remarks>The size is zoom-presevable.</remarks>
		[Browsable(false)]
		internal static SizeF LargeHandleSize
		{
			get { return drawingutils.Scaled(_largeHandleSize); }
		}
		#endregion

		#endregion

		[Browsable(false)]
		internal bool IntersectionHintOnEndPoint
		{
			get
			{
				// An unset hint counts as off the end points; otherwise the hint matches when
				// PointD.Equals finds it equal to either end.
				if (this.IntersectionHint == null) return false;
				return (this.IntersectionHint.Equals(this.LineBegin) || this.IntersectionHint.Equals(this.LineEnd));
			}
		}

		[Browsable(false)]
		internal bool SlideHintOnEndPoint
		{
			get
			{
				// Same test as IntersectionHintOnEndPoint, applied to the slide hint.
				if (this.SlideHint == null) return false;
				return (this.SlideHint.Equals(this.LineBegin) || this.SlideHint.Equals(this.LineEnd));
			}
		}


		internal bool Locked
		{
			get { return this.locked; }
			set { this.locked = value; }
		}

		/// <summary>
		/// Fixed lead types are answered directly; a Continue_Lead segment is a lead-in only if the
		/// run of Continue_Lead segments before it starts at a Begin_Lead_In.
		/// </summary>
		[Browsable(false)]
		internal bool IsLeadIn
		{
			get
			{
				bool retVal = false;
				switch (this.LeadInOutType)
				{
					case SequenceLeadInOutType.Default:
					case SequenceLeadInOutType.Begin_Lead_Out:
					case SequenceLeadInOutType.Begin_End_Lead_Out:
					case SequenceLeadInOutType.End_Lead_Out:
						return false;

					case SequenceLeadInOutType.Begin_Lead_In:
					case SequenceLeadInOutType.End_Lead_In:
						return true;

					case SequenceLeadInOutType.Continue_Lead:
						// Walks backwards from this segment's own index. For [Begin_Lead_In,
						// Continue_Lead, this] the loop checks index 2, then 1, then finds index 0
						// and returns true; a Default segment at index 1 would end the walk with
						// false.
						for (int i = this.PolySegmentIndex; i >= 0; i--)
						{
							if (this.ParentPolySegment.SegmentList[i].LeadInOutType == SequenceLeadInOutType.Begin_Lead_In)
							{
								retVal = true;
								break;
							}
							else if (this.ParentPolySegment.SegmentList[i].LeadInOutType != SequenceLeadInOutType.Continue_Lead)
							{
								break;
							}
						}
						break;
				}
				return retVal;
			}
		}

		[Browsable(false)]
		internal bool IsLeadOut
		{
			get
			{
				bool retVal = false;
				switch (this.LeadInOutType)
				{
					case SequenceLeadInOutType.Default:
					case SequenceLeadInOutType.Begin_Lead_In:
					case SequenceLeadInOutType.End_Lead_In:
						return false;

					case SequenceLeadInOutType.Begin_Lead_Out:
					case SequenceLeadInOutType.Begin_End_Lead_Out:
					case SequenceLeadInOutType.End_Lead_Out:
						return true;

					case SequenceLeadInOutType.Continue_Lead:
						// Mirrors IsLeadIn going forwards: the Continue_Lead run must end at an
						// End_Lead_Out; any other type stops the walk with false.
						for (int i = this.PolySegmentIndex; i < this.ParentPolySegment.SegmentList.Count; i++)
						{
							if (this.ParentPolySegment.SegmentList[i].LeadInOutType == SequenceLeadInOutType.End_Lead_Out)
							{
								retVal = true;
								break;
							}
							else if (this.ParentPolySegment.SegmentList[i].LeadInOutType != SequenceLeadInOutType.Continue_Lead)
							{
								break;
							}
						}
						break;
				}
				return retVal;
			}
		}

		/// <summary>
		/// Gets the index of this segment as found in the PolySegment. Useful for determining where this segment falls along the sequence.
		/// </summary>
		[Browsable(false)]
		internal int PolySegmentIndex
		{
			// IndexOf returns -1 when this segment is not in the parent's list.
			get { return this.ParentPolySegment.SegmentList.IndexOf(this); }
		}

		#endregion

		#region Internal methods
		internal void ManageBrowsableProps()
		{
		}

		/// <summary>
		/// The result depends only on PowerRampType, one value per ramp role; NoHit is returned
		/// only for a value outside the four members.
		/// </summary>
		internal HitTestResult HitTest(MouseMode mousePointerMode)
		{
			HitTestResult retVal = HitTestResult.NoHit;
			switch (this.PowerRampType)
			{
				case SegmentPowerRampType.None:
					retVal = HitTestResult.PowerRampNode;
					break;
				case SegmentPowerRampType.Begin:
					retVal = HitTestResult.PowerRampNodeBegin;
					break;
				case SegmentPowerRampType.Inflection:
					retVal = HitTestResult.PowerRampNodeInflection;
					break;
				case SegmentPowerRampType.End:
					retVal = HitTestResult.PowerRampNodeEnd;
					break;
			}

			return retVal;
		}


		/// <summary>
		/// Goes through the end setters so the next vector segment's begin point moves as well; an
		/// offset of (2, 0) adds 2 to both X values and skips Y.
		/// </summary>
		internal void OffsetLineEnd(PointD offset)
		{
			if (offset.X != 0.0)
			{
				this.EndXLocation += offset.X;
			}
			if (offset.Y != 0.0)
			{
				this.EndYLocation += offset.Y;
			}
		}

		/// <summary>
		/// Grows the handle rectangle by the chosen size on every side, with any other size value
		/// treated as Large; a zero-size rectangle with Small becomes a square twice the scaled
		/// handle size across, centred on the node.
		/// </summary>
		internal void DrawNode(Graphics g, Pen p, NodeHandleSize size)
		{
			switch (size)
			{
				case NodeHandleSize.Small:
					this.nodeHandleRect.Inflate(SmallHandleSize);
					break;

				case NodeHandleSize.Medium:
					this.nodeHandleRect.Inflate(MediumHandleSize);
					break;

				case NodeHandleSize.Large:
					this.nodeHandleRect.Inflate(LargeHandleSize);
					break;

				default:
					this.nodeHandleRect.Inflate(LargeHandleSize);
					break;
			}

			// gPath is one scratch path shared by the parent, so each draw disposes of the
			// previous shape before building a new one.
			if (this.parentPolySegment.gPath != null)
			{
				this.parentPolySegment.gPath.Dispose();
			}
			this.parentPolySegment.gPath = new GraphicsPath();

			// Plain nodes get a square; ramp nodes get an extra scaled 1.25 margin on each side
			// and then a triangle for Inflection or a diamond for Begin and End.
			if (this.PowerRampType == SegmentPowerRampType.None)
			{
				this.parentPolySegment.gPath.AddRectangle(this.nodeHandleRect);
			}
			else
			{
				this.nodeHandleRect.Inflate(drawingutils.Scaled(new SizeF(1.25f, 1.25f)));
				if (this.PowerRampType == SegmentPowerRampType.Inflection)
				{
					this.parentPolySegment.gPath.StartFigure();
					// The triangle runs from bottom-left to top-centre to bottom-right, and
					// CloseFigure closes the base.
					this.parentPolySegment.gPath.AddLine(new PointF(this.nodeHandleRect.Left, this.nodeHandleRect.Bottom), new PointF(this.nodeHandleRect.Left + this.nodeHandleRect.Width / 2F, this.nodeHandleRect.Top));
					this.parentPolySegment.gPath.AddLine(new PointF(this.nodeHandleRect.Left + this.nodeHandleRect.Width / 2F, this.nodeHandleRect.Top), new PointF(this.nodeHandleRect.Right, this.nodeHandleRect.Bottom));
					this.parentPolySegment.gPath.CloseFigure();
				}
				else // begin or end ramp node handles are diamond-shaped
				{
					float halfWidth = this.nodeHandleRect.Width / 2.0F, halfHeight = this.nodeHandleRect.Height / 2.0F;

					this.parentPolySegment.gPath.StartFigure();
					// The three lines trace left-middle, top-middle, right-middle and
					// bottom-middle, and CloseFigure adds the fourth edge back to left-middle.
					this.parentPolySegment.gPath.AddLine(new PointF(this.nodeHandleRect.Left, this.nodeHandleRect.Top + halfHeight), new PointF(this.nodeHandleRect.Left + halfWidth, this.nodeHandleRect.Top));
					this.parentPolySegment.gPath.AddLine(new PointF(this.nodeHandleRect.Left + halfWidth, this.nodeHandleRect.Top), new PointF(this.nodeHandleRect.Right, this.nodeHandleRect.Top + halfHeight));
					this.parentPolySegment.gPath.AddLine(new PointF(this.nodeHandleRect.Right, this.nodeHandleRect.Top + halfHeight), new PointF(this.nodeHandleRect.Left + halfWidth, this.nodeHandleRect.Bottom));
					this.parentPolySegment.gPath.CloseFigure();
				}
			}


			//Small node handles are drawn without relating them to the select state of the nodes. This Is
			//due to their use in multiple selection support. They are simply there when the polysegment
			//is in edit mode. Only when you actually select the nodes will they change to filled.
			if (size == NodeHandleSize.Small || size == NodeHandleSize.Large)
			{
				// Small and Large handles are filled with the pen's color; Medium handles are only
				// outlined.
				using (SolidBrush brush = new SolidBrush(p.Color))
				{
					g.FillPath(brush, this.parentPolySegment.gPath);
				}
			}
			else
			{
				g.DrawPath(p, this.parentPolySegment.gPath);
			}
		}

		internal void DrawIntersectionHint(Graphics g, Pen p, Matrix convertWorldToScreenMatrix)
		{
			// Maps the hint from world to screen coordinates, then inflates a zero-size rectangle
			// at that point so the circle is centred on the hint.
			drawingutils.WorldPointToScreenPoint(convertWorldToScreenMatrix, (float)this.IntersectionHint.X, (float)this.IntersectionHint.Y, ref this.screenHintCenter);
			this.hintRect = new RectangleF(this.screenHintCenter, new Size(0, 0));
			this.hintRect.Inflate(SelectionHintSize);
			using (SolidBrush brush = new SolidBrush(p.Color))
			{
				// Filled first and then outlined with the same pen, which gives the circle a
				// stroked edge.
				g.FillEllipse(brush, this.hintRect);
			}
			g.DrawEllipse(p, this.hintRect);
		}

		internal void DrawSlideHint(Graphics g, Pen p, Matrix convertWorldToScreenMatrix)
		{
			// Centres the rectangle on the slide hint the same way DrawIntersectionHint does, then
			// draws an upward triangle in the parent's shared path.
			drawingutils.WorldPointToScreenPoint(convertWorldToScreenMatrix, (float)this.SlideHint.X, (float)this.SlideHint.Y, ref this.screenHintCenter);
			this.hintRect = new RectangleF(this.screenHintCenter, new Size(0, 0));
			this.hintRect.Inflate(SlideHintSize);

			if (this.parentPolySegment.gPath != null)
			{
				this.parentPolySegment.gPath.Dispose();
			}
			this.parentPolySegment.gPath = new GraphicsPath();
			this.parentPolySegment.gPath.StartFigure();
			this.hintRect.Inflate(new SizeF(1.25f, 1.25f));
			this.parentPolySegment.gPath.AddLine(new PointF(this.hintRect.Left, this.hintRect.Bottom), new PointF(this.hintRect.Left + this.hintRect.Width / 2, this.hintRect.Top));
			this.parentPolySegment.gPath.AddLine(new PointF(this.hintRect.Left + this.hintRect.Width / 2, this.hintRect.Top), new PointF(this.hintRect.Right, this.hintRect.Bottom));
			this.parentPolySegment.gPath.CloseFigure();
			// Only filled, with no outline stroke, unlike the intersection hint.
			using (SolidBrush brush = new SolidBrush(p.Color))
			{
				g.FillPath(brush, this.parentPolySegment.gPath);
			}
		}

		#endregion

		#region cloning

		/// <summary>
		/// The parameterless constructor gives the clone a fresh ID; Copy then fills in the state,
		/// and the clone keeps the same parent reference.
		/// </summary>
		internal LECSegment Clone()
		{
			LECSegment ns = new LECSegment();
			ns.Copy(this);
			return ns;
		}

		/// <summary>
		/// A null source leaves this instance unchanged; the hints, hint rectangle and locked flag
		/// are not copied and keep their defaults.
		/// </summary>
		private void Copy(LECSegment seg)
		{
			if (seg == null)
				return;

			this.opCode = seg.opCode;
			this.vectorType = seg.vectorType;
			// Goes through the property setter, so the clone raises PropertyChanged for
			// "PowerRampType" during the copy.
			this.PowerRampType = seg.PowerRampType;

			this.lineBegin = new PointD(seg.lineBegin);
			this.lineEnd = new PointD(seg.lineEnd);
			this.nodeHandleRect = new RectangleF(seg.nodeHandleRect.Location, seg.nodeHandleRect.Size);
			this.parentPolySegment = seg.parentPolySegment;
			this.targetPercentPower = seg.targetPercentPower;
		}

		private void onPropertyChanged(String propertyName)
		{
			// The event is raised only when there are subscribers, with this segment as the
			// sender.
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion
	}
}
