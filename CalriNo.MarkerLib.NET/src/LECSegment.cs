/*
 * Models one straight piece of a polyline owned by an LECPolySegment: its begin and end points,
 * its opcode, its lead-in/lead-out role and its power-ramp role with a target laser power.
 * Component-model attributes expose these members to a property grid. ManageBrowsableProps
 * rewrites their display names, visibility and read-only flags to match the ramp type, and the
 * PowerRampType setter reruns it. Many members delegate to the parent poly-segment (pen, lengths,
 * node power, neighbouring segments), so the parent must be set before those members are read.
 * Editing an end coordinate also moves the next vector segment's begin point. The drawing methods
 * build grip or hint shapes into the parent's shared gPath and paint them.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using System.Drawing.Drawing2D;

using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;
using CalriNo.SolbeLia;
using CalriNo.LocalizedStrings;


namespace CalriNo.MarkerLib.NET
{
    //The DebuggerDisplay string below declares how to display the class essentially as a tooltip 
    //in debug mode.
    [DebuggerDisplay("{ToString()} Ramp<{PowerRampType}>")]
    public sealed class LECSegment : GlobalizedObject, INotifyPropertyChanged
    {
        // Declaring an event delegate.
        private PropertyChangedEventHandler _PropertyChanged;

        // Declaring an event delegate.
        public event PropertyChangedEventHandler PropertyChanged
        {
            // Specifying that the add accessor of
            // the event is synchronized.
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add
            {
                // MethodImplOptions.Synchronized locks on this instance, so subscribing and
                // unsubscribing from different threads cannot lose a handler during the delegate
                // combine.
                _PropertyChanged += value;
            }
            // Specifying that the remove accessor of
            // the event is synchronized.
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove
            {
                _PropertyChanged -= value;
            }
        }


        // -----------------------------------------------
        #region Statics

        //These need to be readonly as they are a part of the designer file (i.e. shops have the ability to manually adjust these values)
        //if they are not user customizable values they should be consts in drawingutils there definition should match the original definition here
        static readonly SizeF _selectionHintSize = new SizeF(3.0f, 3.0f);
        /// <summary>
        /// Each size is added on every side by RectangleF.Inflate, so it is half the final width
        /// and height; the static properties below pass these values through drawingutils.Scaled
        /// each time they are read.
        /// </summary>
        static readonly SizeF _slideHintSize = new SizeF(3.0f, 3.0f);
        static readonly SizeF _smallHandleSize = new SizeF(2.0f, 2.0f);
        static readonly SizeF _mediumHandleSize = new SizeF(3.0f, 3.0f);
        static readonly SizeF _largeHandleSize = new SizeF(4.0f, 4.0f);


        #endregion Statics

        #region Internal definitions
        /// <summary>
        /// Chooses the grip inflation in DrawNode; Small and Large grips are filled with the pen
        /// colour, while Medium grips are only outlined.
        /// </summary>
        internal enum NodeHandleSize
        {
            Small,
            Medium,
            Large
        }
        #endregion

        #region Public definitions


        /// <summary>
        /// Role of a segment in a lead-in/lead-out sequence; IsLeadIn and IsLeadOut classify these
        /// values, with Continue_Lead resolved by scanning neighbouring segments.
        /// </summary>
        public enum SequenceLeadInOutType
        {
            Default,
            Begin_Lead_In,
            Begin_Lead_Out,
            Begin_End_Lead_Out,
            Continue_Lead,
            End_Lead_In,
            End_Lead_Out,
            // The type plain segments carry, as ClosedPath and LECPolySegment test it.
            Lineer = Default, None = Default,
        }

        /// <summary>
        /// Role of the segment's end node in a power ramp. Constant has the same value as None, so
        /// the two compare equal. HitTest, DrawNode and ManageBrowsableProps all switch on this
        /// value.
        /// </summary>
        public enum SegmentPowerRampType
        {
            None,
            Constant = None,
            Begin,
            Inflection,
            End
        }
        #endregion Public definitions


        #region Public Members and Initialization
        /// <summary>
        /// A fresh GUID string is set in every constructor; because the field is readonly and Copy
        /// does not touch it, a Clone gets its own new ID.
        /// </summary>
        [Browsable(false)]
        public readonly string ID;
        /// <summary>
        /// Backs LeadInOutType; ToString, IsLeadIn and IsLeadOut read it.
        /// </summary>
        private SequenceLeadInOutType vectorType = SequenceLeadInOutType.Default;
        private SegmentPowerRampType powerRampType = SegmentPowerRampType.None;

        /// <summary>
        /// Both points stay null after the public constructor until LineBegin/LineEnd or Copy set
        /// them; Length and the location properties dereference them.
        /// </summary>
        private PointD lineBegin = null;
        private PointD lineEnd = null;

        /// <summary>
        /// Starts as an absolute line opcode; ToString only adds a prefix for jump and vector
        /// opcodes.
        /// </summary>
        private WinLaseOpcodes opCode = WinLaseOpcodes.LineAbs;
        /// <summary>
        /// Scratch point filled by WorldPointToScreenPoint in the hint drawing methods and then
        /// used as the corner of hintRect.
        /// </summary>
        private PointF screenHintCenter = new PointF();
        /// <summary>
        /// Stored power in percent, kept within 0..100 by the TargetPercentPower setter;
        /// PreviousPercentPower reads this raw field of another segment.
        /// </summary>
        private float targetPercentPower = 100;

        /// <summary>
        /// World-space hint points, null when no hint is shown; the *OnEndPoint properties test
        /// them against the segment's end points.
        /// </summary>
        private PointD intersectionHint = null;
        private PointD slideHint = null;
        /// <summary>
        /// Screen rectangle that DrawNode inflates in place into the grip shape's bounds.
        /// </summary>
        private RectangleF nodeHandleRect = new RectangleF(0, 0, 0, 0);
        private RectangleF hintRect = new RectangleF(0, 0, 0, 0);

        /// <summary>
        /// Owning poly-segment; most computed properties and both hint draws go through it, so it
        /// must be non-null for them.
        /// </summary>
        private LECPolySegment parentPolySegment = null;
        [Browsable(false)]
        private bool locked = false; //denotes that the segment node should not be moved

        /// <summary>
        /// Per-instance descriptor collection taken at construction and passed by ref to the
        /// GlobalizedPropertyDescriptor helpers, which adjust names, visibility and read-only state
        /// on it.
        /// </summary>
        PropertyDescriptorCollection instanceProperties;



        /// <summary>
        /// Leaves parent and points null; Clone uses this constructor and then fills the fields
        /// through Copy.
        /// </summary>
        public LECSegment()
        {
            ID = Guid.NewGuid().ToString();
            instanceProperties = TypeDescriptor.GetProperties(this);
        }

        /// <summary>
        /// Stores new PointD instances built from the given points rather than the argument
        /// references themselves.
        /// </summary>
        internal LECSegment(LECPolySegment parentPolySegment, WinLaseOpcodes opcode, PointD lineBegin, PointD lineEnd)
        {
            ID = Guid.NewGuid().ToString();
            this.parentPolySegment = parentPolySegment;
            this.opCode = opcode;
            this.lineBegin = new PointD(lineBegin);
            this.lineEnd = new PointD(lineEnd);
            instanceProperties = TypeDescriptor.GetProperties(this);
        }
        #endregion Public Members and Initialization

        #region Helper Methods

        /// <summary>
        /// Builds a label of an optional role prefix, the converted opcode name, and the ramp type
        /// in angle brackets when it is not None, e.g. a Begin ramp on a Default segment gives the
        /// jump or vector prefix, the opcode text and " &lt;Begin&gt;".
        /// </summary>
        public override string ToString()
        {
            string s = string.Empty;
            // Lineer and None equal Default, so they take the Default branch; a Default segment
            // with any opcode other than a jump or vector one gets no prefix.
            switch (vectorType)
            {
                case SequenceLeadInOutType.Default:
                    if (opCode == WinLaseOpcodes.JumpAbs)
                        s = "(" + LocStr.GetLocStr(4462) + ") ";
                    else if (opCode == WinLaseOpcodes.VectorAbsWithRevEnd || opCode == WinLaseOpcodes.VectorAbs)
                        s = "(" + LocStr.GetLocStr(3664) + ") ";
                    break;
                case SequenceLeadInOutType.Begin_Lead_In:
                    s = "(Begin_Lead_In) ";
                    break;
                case SequenceLeadInOutType.Begin_Lead_Out:
                // Begin_End_Lead_Out shares the Begin_Lead_Out label.
                case SequenceLeadInOutType.Begin_End_Lead_Out:
                    s = "(Begin_Lead_Out) ";
                    break;
                case SequenceLeadInOutType.Continue_Lead:
                    s = "(Continue_Lead) ";
                    break;
                case SequenceLeadInOutType.End_Lead_In:
                    s = "(End_Lead_In) ";
                    break;
                case SequenceLeadInOutType.End_Lead_Out:
                    s = "(End_Lead_Out) ";
                    break;
            }

            // The opcode name always follows the prefix, whatever the role.
            s += WinLaseOpcodeConverter.ConvertToString(opCode);

            if (this.PowerRampType != SegmentPowerRampType.None)
                s += " <" + this.PowerRampType + ">";

            return s;
        }
        #endregion Helper Methods

        #region Public Properties

        [GlobalizedCategory("CAT1,3154"),
         DisplayName("3688"),
         Description("3688"),
         Browsable(true),
         ReadOnly(true),
         TypeConverter(typeof(BooleanYesNoConverter))]
        public bool ClosedPath
        {
            get
            {

                // With fewer than three segments the path is never reported as closed, even if the
                // ends meet.
                if (ParentPolySegment.SegmentList.Count < 3)
                    return false;

                // Lead segments are skipped when picking the ends. The first real segment may be
                // Default or End_Lead_In, and the last may be Default or Begin_Lead_Out. The path
                // is closed when the first chosen segment begins where the last one ends.
                LECSegment firstSeg = ParentPolySegment.GetFirstSegment(delegate(LECSegment s)
                {
                    return
                        s.LeadInOutType == LECSegment.SequenceLeadInOutType.Default ||
                        s.LeadInOutType == LECSegment.SequenceLeadInOutType.End_Lead_In;
                }
                );

                LECSegment lastSeg = ParentPolySegment.GetLastSegment(delegate(LECSegment s)
                {
                    return
                        s.LeadInOutType == LECSegment.SequenceLeadInOutType.Default ||
                        s.LeadInOutType == LECSegment.SequenceLeadInOutType.Begin_Lead_Out;
                }
                );

                // Example: Default segments (0,0)->(5,0), (5,0)->(5,5), (5,5)->(0,0) give first
                // begin (0,0) equal to last end (0,0), so the path is closed.
                return firstSeg.LineBegin.Equals(lastSeg.LineEnd);
            }
        }

        [GlobalizedCategory("CAT1,3154"),
         DisplayName("3662"),
         Description("3662"),
         Browsable(true),
         ReadOnly(true),
         TypeConverter(typeof(WinLaseOpcodeConverter)),
         MergableProperty(false)]
        public WinLaseOpcodes OpCode
        {
            get { return opCode; }
            set { opCode = value; }
        }

        /// <summary>
        /// Pen colour is held by the parent poly-segment, so setting it on one segment changes
        /// every segment sharing that parent.
        /// </summary>
        [GlobalizedCategory("CAT1,3154"),
         DisplayName("1744"),
         Description("1744"),
         Browsable(true),
         ReadOnly(false)]
        public WinLasePens PenColor
        {
            get
            {
                //return the wlp value that corresponds to the polysegments pen
                return ParentPolySegment.PenColor;
            }
            set
            {
                ParentPolySegment.PenColor = value;
                // Flags the parent's owning object as needing to be marked again after the pen
                // change.
                parentPolySegment.ParentObject.InvalidFlags |= ObjInvalidFlags.DoMark;
            }
        }

        [Browsable(false)]
        public SequenceLeadInOutType LeadInOutType { get { return vectorType; } set { vectorType = value; } }
        /// <summary>
        /// Setting the ramp type refreshes the grid layout through ManageBrowsableProps before
        /// raising PropertyChanged, so listeners see the updated descriptors.
        /// </summary>
        [Browsable(false)]
        public SegmentPowerRampType PowerRampType
        {
            get { return powerRampType; }
            set
            {
                this.powerRampType = value;
                this.ManageBrowsableProps();
                onPropertyChanged("PowerRampType");
            }
        }

        /// <summary>
        /// Straight-line distance between lineBegin and lineEnd computed by lecmath.Length; there
        /// is no setter, so the grid cannot change it.
        /// </summary>
        [GlobalizedCategory("CAT1,3154"),
           DisplayName("4469"),
           Description("4469"),
           Browsable(true),
           ReadOnly(false),
           TypeConverter(typeof(DoubleDimensionConverter)),
           MergableProperty(false)]
        public double Length
        {//
            //Returns the default Length of the segment
            get { return lecmath.Length(lineBegin, lineEnd); }
        }

        /// <summary>
        /// Cumulative length along the parent polyline up to this segment, computed by the parent's
        /// LengthTo.
        /// </summary>
        [GlobalizedCategory("CAT1,3154"),
           DisplayName("4468"),
           Description("4468"),
           Browsable(true),
           ReadOnly(false),
           TypeConverter(typeof(DoubleDimensionConverter)),
           MergableProperty(false)]
        public double PolylineLength
        {//Returns the length of the polyline up to this segment
            get { return this.ParentPolySegment.LengthTo(this); }
        }

        /// <summary>
        /// Unlike the end-location setters, the begin setters change only this segment and leave
        /// the previous segment's end point as it is.
        /// </summary>
        [GlobalizedCategory("CAT1,3154"),
            DisplayName("4066"),
            Description("4066"),
            Browsable(true),
            ReadOnly(true),
            TypeConverter(typeof(DoubleDimensionConverter)),
            MergableProperty(true)]
        public double BeginXLocation
        {
            get { return lineBegin.X; }
            set { lineBegin.X = value; }
        }

        [GlobalizedCategory("CAT1,3154"),
           DisplayName("4067"),
           Description("4067"),
           Browsable(true),
           ReadOnly(true),
           TypeConverter(typeof(DoubleDimensionConverter)),
           MergableProperty(true)]
        public double BeginYLocation
        {
            get { return lineBegin.Y; }
            set { lineBegin.Y = value; }
        }

        /// <summary>
        /// Setting an end coordinate keeps the path joined by giving the next vector segment the
        /// same begin coordinate; with no next segment only this one changes.
        /// </summary>
        [GlobalizedCategory("CAT1,3154"),
          DisplayName("4070"),
          Description("4070"),
          Browsable(true),
          ReadOnly(false),
          TypeConverter(typeof(DoubleDimensionConverter)),
          MergableProperty(true)]
        public double EndXLocation
        {
            get { return lineEnd.X; }
            set
            {
                lineEnd.X = value;
                LECSegment nextSeg = ParentPolySegment.GetNextVectorSegment(this);
                if (nextSeg != null)
                    nextSeg.lineBegin.X = value;
            }
        }

        [GlobalizedCategory("CAT1,3154"),
             DisplayName("4071"),
             Description("4071"),
             Browsable(true),
             ReadOnly(false),
             TypeConverter(typeof(DoubleDimensionConverter)),
             MergableProperty(true)]
        public double EndYLocation
        {
            get { return lineEnd.Y; }
            set
            {
                lineEnd.Y = value;
                LECSegment nextSeg = ParentPolySegment.GetNextVectorSegment(this);
                if (nextSeg != null)
                    nextSeg.lineBegin.Y = value;
            }
        }

        /// <summary>
        /// Power reached at the previous power-inflection node; when the parent finds none, this
        /// segment's own stored target is shown instead.
        /// </summary>
        [GlobalizedCategory("CAT2,4457"),
         DisplayName("4459"),
         Description("4459"),
         Browsable(true),
         ReadOnly(true),
         TypeConverter(typeof(FloatLaserPowerConverter)),
         MergableProperty(false)]
        public float PreviousPercentPower
        {
            get
            {
                LECSegment prevSeg = parentPolySegment.GetPreviousPowerInflectionNode(this);
                // Reads the other segment's raw field, so the 100% override that
                // TargetPercentPower applies to None segments is not used here.
                return prevSeg == null ? targetPercentPower : prevSeg.targetPercentPower;
            }
        }

        /// <summary>
        /// Percent power the ramp reaches at this node; a segment with ramp type None always
        /// reports 100 while keeping its stored value.
        /// </summary>
        [GlobalizedCategory("CAT2,4457"),
        DisplayName("4458"),
        Description("4458"),
        Browsable(true),
        ReadOnly(false),
        TypeConverter(typeof(FloatLaserPowerConverter)),
        MergableProperty(false)]
        public float TargetPercentPower
        {//
            get
            {
                if (PowerRampType == SegmentPowerRampType.None)
                    return 100f;
                return targetPercentPower;
            }
            set
            {
                // Clamps to 0..100, e.g. setting 150 stores 100 and setting -5 stores 0.
                if (value < 0)
                    this.targetPercentPower = 0;
                else if (value > 100)
                    this.targetPercentPower = 100;
                else
                    this.targetPercentPower = value;
            }
        }

        /// <summary>
        /// Power at this node as interpolated by the parent along its ramp; read-only in the grid.
        /// </summary>
        [GlobalizedCategory("CAT2,4457"),
        DisplayName("4467"),
        Description("4467"),
        Browsable(true),
        ReadOnly(true),
        TypeConverter(typeof(FloatLaserPowerConverter)),
        MergableProperty(false)]
        public float NodePercentPower
        {
            get { return parentPolySegment.GetIncrementalPowerAtNode(this); }
        }


        /// <summary>
        /// Returns the stored PointD reference, so callers that mutate it change this segment
        /// directly.
        /// </summary>
        [Browsable(false)]
        internal PointD LineBegin
        {
            get { return lineBegin; }
            set { lineBegin = value; }
        }
        [Browsable(false)]
        internal PointD LineEnd
        {
            get { return lineEnd; }
            set { lineEnd = value; }
        }

        [Browsable(false)]
        internal PointD IntersectionHint
        {
            get { return intersectionHint; }
            set { intersectionHint = value; }
        }
        [Browsable(false)]
        internal PointD SlideHint
        {
            get { return slideHint; }
            set { slideHint = value; }
        }
        [Browsable(false)]
        internal RectangleF NodeHandleRect
        {
            get { return nodeHandleRect; }
            set { nodeHandleRect = value; }
        }

        /// <summary>
        /// Read-only view of the rectangle last built by DrawIntersectionHint or DrawSlideHint.
        /// </summary>
        [Browsable(false)]
        internal RectangleF HintRect
        {
            get { return hintRect; }
        }
        /// <summary>
        /// Selection is kept by the parent; this segment counts as selected only while it is in the
        /// parent's SelectedSegmentList.
        /// </summary>
        [Browsable(false)]
        internal Boolean Selected
        {
            get
            {
                return this.ParentPolySegment.SelectedSegmentList.Contains(this);
            }
        }



        [Browsable(false)]
        internal LECPolySegment ParentPolySegment
        {
            get { return parentPolySegment; }
            set { parentPolySegment = value; }
        }
        /// <summary>
        /// Each call rescales the base size through drawingutils.Scaled rather than caching a
        /// value.
        /// </summary>
        [Browsable(false)]
        internal static SizeF SelectionHintSize
        {
            get { return drawingutils.Scaled(_selectionHintSize); }
        }
        [Browsable(false)]
        internal static SizeF SlideHintSize
        {
            get { return drawingutils.Scaled(_slideHintSize); }
        }
        [Browsable(false)]
        internal static SizeF SmallHandleSize
        {
            get { return drawingutils.Scaled(_smallHandleSize); }
        }
        [Browsable(false)]
        internal static SizeF MediumHandleSize
        {
            get { return drawingutils.Scaled(_mediumHandleSize); }
        }
        [Browsable(false)]
        internal static SizeF LargeHandleSize
        {
            get { return drawingutils.Scaled(_largeHandleSize); }
        }

        /// <summary>
        /// True when a hint exists and equals either end point; false whenever no hint is set.
        /// </summary>
        [Browsable(false)]
        internal Boolean IntersectionHintOnEndPoint
        {
            get
            {
                if (this.IntersectionHint == null)
                    return false;

                return IntersectionHint.Equals(LineBegin) || IntersectionHint.Equals(LineEnd);
            }
        }

        [Browsable(false)]
        internal Boolean SlideHintOnEndPoint
        {
            get
            {
                if (this.SlideHint == null)
                    return false;

                return SlideHint.Equals(LineBegin) || SlideHint.Equals(LineEnd);
            }
        }

        /// <summary>
        /// Plain flag read and written by other code; nothing in this class checks it.
        /// </summary>
        internal bool Locked
        {
            get { return locked; }
            set
            {
                locked = value;
            }
        }

        /// <summary>
        /// Begin_Lead_In and End_Lead_In are lead-ins directly; a Continue_Lead is one only when it
        /// belongs to a run that started with a Begin_Lead_In.
        /// </summary>
        [Browsable(false)]
        internal bool IsLeadIn //Begin_Lead_In or End_Lead_In
        {
            get
            {
                bool isLeadIn = false;
                switch (this.LeadInOutType)
                {
                    case SequenceLeadInOutType.Default:
                    case SequenceLeadInOutType.Begin_Lead_Out:
                    case SequenceLeadInOutType.Begin_End_Lead_Out:
                    case SequenceLeadInOutType.End_Lead_Out:
                        isLeadIn = false;
                        break;
                    case SequenceLeadInOutType.Begin_Lead_In:
                    case SequenceLeadInOutType.End_Lead_In:
                        isLeadIn = true;
                        break;
                    // Example: roles [Begin_Lead_In, Continue_Lead, Continue_Lead] with this at
                    // index 2 walks 2, 1, 0 and finds Begin_Lead_In, so true; roles [Default,
                    // Continue_Lead] stop at Default, so false.
                    case SequenceLeadInOutType.Continue_Lead:
                        //search backwards from this segments index for a Begin_Lead_In segment, 
                        //fail and return false if we find a segment in between that is not a continue_lead segment
                        int thisIndex = this.PolySegmentIndex;
                        for (int i = thisIndex; i >= 0; i--)
                        {
                            if (this.ParentPolySegment.SegmentList[i].LeadInOutType == SequenceLeadInOutType.Begin_Lead_In)
                            {
                                isLeadIn = true;
                                break;
                            }
                            else if (this.ParentPolySegment.SegmentList[i].LeadInOutType != SequenceLeadInOutType.Continue_Lead)
                                break;
                        }
                        break;
                }
                return isLeadIn;
            }
        }

        /// <summary>
        /// Begin_Lead_Out, Begin_End_Lead_Out and End_Lead_Out are lead-outs directly; a
        /// Continue_Lead is one only when a run of Continue_Lead segments after it ends in
        /// End_Lead_Out.
        /// </summary>
        [Browsable(false)]
        internal bool IsLeadOut
        {
            get
            {
                bool isLeadIn = false;
                switch (this.LeadInOutType)
                {
                    case SequenceLeadInOutType.Default:
                    case SequenceLeadInOutType.Begin_Lead_In:
                    case SequenceLeadInOutType.End_Lead_In:
                        isLeadIn = false;
                        break;
                    case SequenceLeadInOutType.Begin_Lead_Out:
                    case SequenceLeadInOutType.Begin_End_Lead_Out:
                    case SequenceLeadInOutType.End_Lead_Out:
                        isLeadIn = true;
                        break;
                    // The scan starts at this segment, which is itself Continue_Lead, and stops at
                    // the first other role; a Begin_Lead_Out met first ends the scan with false.
                    case SequenceLeadInOutType.Continue_Lead:
                        //search forward from this segments index for a End_Lead_Out segment, 
                        //fail and return false if we find a segment in between that is not a continue_lead segment
                        int thisIndex = this.PolySegmentIndex;
                        for (int i = thisIndex; i < this.ParentPolySegment.SegmentList.Count; i++)
                        {
                            if (this.ParentPolySegment.SegmentList[i].LeadInOutType == SequenceLeadInOutType.End_Lead_Out)
                            {
                                isLeadIn = true;
                                break;
                            }
                            else if (this.ParentPolySegment.SegmentList[i].LeadInOutType != SequenceLeadInOutType.Continue_Lead)
                                break;
                        }
                        break;
                }
                return isLeadIn;
            }
        }
        /// <summary>
        /// Position in the parent's SegmentList found by a linear IndexOf each time it is read.
        /// </summary>
        [Browsable(false)]
        internal int PolySegmentIndex
        {
            get
            {
                return this.ParentPolySegment.SegmentList.IndexOf(this);
            }
        }

        #endregion Public Properties

        #region Segment Methods
        /// <summary>
        /// Rebuilds this segment's grid presentation: localized names with unit or percent
        /// suffixes, then visibility and read-only flags chosen by PowerRampType, then a
        /// TypeDescriptor refresh.
        /// </summary>
        internal void ManageBrowsableProps()
        {
            // Does nothing while detached from a parent or parent object, or during a bulk job
            // operation, which skips the descriptor work for each segment in large edits.
            if (this.ParentPolySegment == null ||
                this.ParentPolySegment.ParentObject == null ||
                this.ParentPolySegment.ParentObject.ParentJob.RunningBulkOperation)
                return;

            // Display names are reset on every call so the unit and percent suffixes follow the
            // current display settings.
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("PreviousPercentPower",
                        LocStr.GetLocStr((int)StringPaths.LCID_SEGMENTPROPERTIES_PREVIOUSPERCENTPOWER_SEGMENT, "Previous Percent Power (%)") + LECLibrary.DisplayPercentString, ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyDisplayName("TargetPercentPower",
                LocStr.GetLocStr((int)StringPaths.LCID_SEGMENTPROPERTIES_TARGETPERCENTPOWER_SEGMENT, "Target Percent Power (%)") + LECLibrary.DisplayPercentString, ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyDisplayName("NodePercentPower",
                LocStr.GetLocStr((int)StringPaths.LCID_SEGMENTPROPERTIES_PERCENTPOWER_SEGMENT, "Incremental Percent Power (%)") + LECLibrary.DisplayPercentString, ref instanceProperties);


            GlobalizedPropertyDescriptor.SetPropertyDisplayName("BeginXLocation",
                LocStr.GetLocStr((int)StringPaths.LCID_SEGMENTPROPERTIES_BEGINXLOCATION_SEGMENT, "Absolute Begin X (mm)") + LECLibrary.DisplayUnitsString, ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyDisplayName("BeginYLocation",
                LocStr.GetLocStr((int)StringPaths.LCID_SEGMENTPROPERTIES_BEGINYLOCATION_SEGMENT, "Absolute Begin Y (mm)") + LECLibrary.DisplayUnitsString, ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyDisplayName("EndXLocation",
                LocStr.GetLocStr((int)StringPaths.LCID_SEGMENTPROPERTIES_ENDXLOCATION_SEGMENT, "Absolute End X (mm)") + LECLibrary.DisplayUnitsString, ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyDisplayName("EndYLocation",
                LocStr.GetLocStr((int)StringPaths.LCID_SEGMENTPROPERTIES_ENDYLOCATION_SEGMENT, "Absolute End Y (mm)") + LECLibrary.DisplayUnitsString, ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyDisplayName("Length",
                LocStr.GetLocStr((int)StringPaths.LCID_SEGMENTPROPERTIES_LENGTH_SEGMENT, "Length (mm)") + LECLibrary.DisplayUnitsString, ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyDisplayName("PolylineLength",
                    LocStr.GetLocStr((int)StringPaths.LCID_SEGMENTPROPERTIES_POLYLINELENGTH_SEGMENT, "Polyline Length (mm)") + LECLibrary.DisplayUnitsString, ref instanceProperties);

            // Every branch sets the same browsable set, so switching ramp types never leaves a
            // property in a stale state; only the pen, the power entries and end-point editability
            // differ between them.
            switch (this.PowerRampType)
            {
                case SegmentPowerRampType.None: //(all ramps default to this and must be set to another type after...never set back to none)
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ClosedPath", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("OpCode", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PenColor", true, ref instanceProperties);        
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Length", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PolylineLength", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("BeginXLocation", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("BeginYLocation", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EndXLocation", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EndYLocation", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PreviousPercentPower", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("TargetPercentPower", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("NodePercentPower", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsReadOnly("EndXLocation", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsReadOnly("EndYLocation", false, ref instanceProperties);
                    break;
                // A ramp start hides the pen and node power and shows the target; the previous
                // power is shown only when the parent has a lead-in.
                case SegmentPowerRampType.Begin:
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ClosedPath", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("OpCode", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PenColor", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Length", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PolylineLength", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("BeginXLocation", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("BeginYLocation", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EndXLocation", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EndYLocation", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PreviousPercentPower", parentPolySegment.HasLeadIn, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("TargetPercentPower", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("NodePercentPower", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsReadOnly("EndXLocation", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsReadOnly("EndYLocation", false, ref instanceProperties);
                    break;
                // Inflection and End nodes show the previous power unless this segment is a
                // lead-in.
                case SegmentPowerRampType.Inflection:
                case SegmentPowerRampType.End:
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ClosedPath", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("OpCode", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PenColor", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Length", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PolylineLength", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("BeginXLocation", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("BeginYLocation", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EndXLocation", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EndYLocation", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PreviousPercentPower", !IsLeadIn, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("TargetPercentPower", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("NodePercentPower", false, ref instanceProperties);
                    // An inflection node's end point is locked in the grid, while an End node's
                    // end point stays editable.
                    if (this.PowerRampType == SegmentPowerRampType.Inflection)
                    {
                        GlobalizedPropertyDescriptor.SetPropertyIsReadOnly("EndXLocation", true, ref instanceProperties);
                        GlobalizedPropertyDescriptor.SetPropertyIsReadOnly("EndYLocation", true, ref instanceProperties);
                    }
                    else
                    {
                        GlobalizedPropertyDescriptor.SetPropertyIsReadOnly("EndXLocation", false, ref instanceProperties);
                        GlobalizedPropertyDescriptor.SetPropertyIsReadOnly("EndYLocation", false, ref instanceProperties);
                    }
                    break;
            }

            // Forces TypeDescriptor to discard cached descriptors for this object so a bound grid
            // picks up the new names and flags.
            TypeDescriptor.Refresh(this);
        }

        /// <summary>
        /// Test whether this node is [clicked] on and return the type
        /// </summary>
        /// <param name="mousePointerMode"></param>
        /// <returns></returns>
        internal HitTestResult HitTest(MouseMode mousePointerMode)
        {
            // No geometry is tested and the mouse mode is not read; the result depends only on the
            // ramp type, e.g. an Inflection segment yields InflectionNode.
            HitTestResult hitType = HitTestResult.None;
            switch (PowerRampType)
            {
                case SegmentPowerRampType.None:
                    hitType = HitTestResult.PreNode;
                    break;
                case SegmentPowerRampType.Begin:
                    hitType = HitTestResult.BeginNode;
                    break;
                case SegmentPowerRampType.Inflection:
                    hitType = HitTestResult.InflectionNode;
                    break;
                case SegmentPowerRampType.End:
                    hitType = HitTestResult.EndNode;
                    break;
            }
            return hitType;
        }

        /// <summary>
        /// move the shape by the given x, y offset
        /// </summary>
        internal void OffsetLineEnd(PointD offset)
        {
            // Goes through the location setters so the next vector segment's begin point follows;
            // a zero component is skipped and leaves both segments untouched on that axis.
            if (offset.X != 0)
            {
                this.EndXLocation += offset.X;
            }

            if (offset.Y != 0)
            {
                this.EndYLocation += offset.Y;
            }
        }

        #endregion Segment Methods

        #region Drawing
        /// <summary>
        /// Grows nodeHandleRect by the scaled handle size, builds the grip shape for the ramp type
        /// into the parent's shared gPath, then fills or outlines it.
        /// </summary>
        internal void DrawNode(Graphics g, Pen p, NodeHandleSize size)
        {

            // Inflate changes the field in place, e.g. a zero-size rectangle at a point with
            // Medium size becomes a square 6 scaled units wide centered on that point.
            switch (size)
            {
                case NodeHandleSize.Small:
                    nodeHandleRect.Inflate(SmallHandleSize);
                    break;
                case NodeHandleSize.Medium:
                    nodeHandleRect.Inflate(MediumHandleSize);
                    break;
                case NodeHandleSize.Large:
                    nodeHandleRect.Inflate(LargeHandleSize);
                    break;
                default:
                    // Any value outside the three sizes is inflated like Large, but the fill test
                    // below only fills Small and Large, so such a grip is outlined.
                    nodeHandleRect.Inflate(LargeHandleSize);
                    break;
            }

            // The parent holds one GraphicsPath for all its grips and hints, so the previous path
            // is disposed before a new one replaces it.
            if (parentPolySegment.gPath != null)
                parentPolySegment.gPath.Dispose();

            //Set the shape used to draw the node grip marker (Instance)
            parentPolySegment.gPath = new GraphicsPath();
            // Plain nodes get a square; inflection nodes an upward triangle; Begin and End nodes
            // share a diamond.
            if (this.PowerRampType == SegmentPowerRampType.None)
            {
                parentPolySegment.gPath.AddRectangle(nodeHandleRect);
            }
            else if (this.PowerRampType == SegmentPowerRampType.Inflection)
            {
                //Set the shape used to draw the node inflection grip marker (Instance)
                nodeHandleRect.Inflate(drawingutils.Scaled(new SizeF(1.25f, 1.25f)));
                parentPolySegment.gPath.StartFigure();
                parentPolySegment.gPath.AddLine(nodeHandleRect.Left, nodeHandleRect.Bottom, nodeHandleRect.Left + nodeHandleRect.Width / 2, nodeHandleRect.Top);
                parentPolySegment.gPath.AddLine(nodeHandleRect.Left + nodeHandleRect.Width / 2, nodeHandleRect.Top, nodeHandleRect.Right, nodeHandleRect.Bottom);
                parentPolySegment.gPath.CloseFigure();
            }
            else
            {
                //Set the shape used to draw the begin/end node gripmarker (Instance)
                nodeHandleRect.Inflate(drawingutils.Scaled(new SizeF(1.25f, 1.25f)));
                // Half extents locate the diamond's four points at the middles of the rectangle's
                // edges; CloseFigure joins the bottom point back to the left one.
                float width = nodeHandleRect.Width / 2;
                float height = nodeHandleRect.Height / 2;
                parentPolySegment.gPath.StartFigure();
                parentPolySegment.gPath.AddLine(nodeHandleRect.Left, nodeHandleRect.Top + height, nodeHandleRect.Left + width, nodeHandleRect.Top);
                parentPolySegment.gPath.AddLine(nodeHandleRect.Left + width, nodeHandleRect.Top, nodeHandleRect.Right, nodeHandleRect.Top + height);
                parentPolySegment.gPath.AddLine(nodeHandleRect.Right, nodeHandleRect.Top + height, nodeHandleRect.Left + width, nodeHandleRect.Bottom);
                parentPolySegment.gPath.CloseFigure();
            }

            // Filled grips use a temporary brush in the pen colour that is disposed right after
            // the fill.
            if (size == NodeHandleSize.Small || size == NodeHandleSize.Large)
            {
                SolidBrush b = new SolidBrush(p.Color);
                g.FillPath(b, parentPolySegment.gPath);
                b.Dispose();
            }
            else
            {
                g.DrawPath(p, parentPolySegment.gPath);
            }
        }

        /// <summary>
        /// Maps IntersectionHint from world to screen with the given matrix, then draws a filled
        /// and outlined circle around it; IntersectionHint must be set before calling.
        /// </summary>
        internal void DrawIntersectionHint(Graphics g, Pen p, Matrix convertWorldToScreenMatrix)
        {
            drawingutils.WorldPointToScreenPoint(convertWorldToScreenMatrix, (float)IntersectionHint.X,
                        (float)IntersectionHint.Y, ref screenHintCenter);

            // A zero-size rectangle at the screen point, inflated by the scaled hint size, gives a
            // circle centered on the hint.
            hintRect = new RectangleF(this.screenHintCenter, new Size(0, 0));
            hintRect.Inflate(SelectionHintSize);
            SolidBrush b = new SolidBrush(p.Color);
            g.FillEllipse(b, hintRect);
            b.Dispose();
            g.DrawEllipse(p, hintRect);
        }

        /// <summary>
        /// Draws the slide hint as a filled upward triangle at its screen position, reusing and
        /// replacing the parent's shared gPath; SlideHint must be set before calling.
        /// </summary>
        internal void DrawSlideHint(Graphics g, Pen p, Matrix convertWorldToScreenMatrix)
        {
            drawingutils.WorldPointToScreenPoint(convertWorldToScreenMatrix, (float)SlideHint.X,
                        (float)SlideHint.Y, ref screenHintCenter);

            hintRect = new RectangleF(this.screenHintCenter, new Size(0, 0));
            hintRect.Inflate(SlideHintSize);

            if (parentPolySegment.gPath != null)
                parentPolySegment.gPath.Dispose();

            parentPolySegment.gPath = new GraphicsPath();
            parentPolySegment.gPath.StartFigure();
            // This extra inflation is not passed through drawingutils.Scaled, unlike the matching
            // step in DrawNode.
            hintRect.Inflate(new SizeF(1.25f, 1.25f));
            parentPolySegment.gPath.AddLine(hintRect.Left, hintRect.Bottom, hintRect.Left + hintRect.Width / 2, hintRect.Top);
            parentPolySegment.gPath.AddLine(hintRect.Left + hintRect.Width / 2, hintRect.Top, hintRect.Right, hintRect.Bottom);
            parentPolySegment.gPath.CloseFigure();

            SolidBrush b = new SolidBrush(p.Color);
            g.FillPath(b, parentPolySegment.gPath);
            b.Dispose();
        }

        #endregion Drawing

        #region Cloning and Copying

        /// <summary>
        /// Produces a detached-looking copy that still points to the same parent but carries a new
        /// ID.
        /// </summary>
        internal LECSegment Clone()
        {
            LECSegment newSegment = new LECSegment();
            newSegment.Copy(this);
            return newSegment;
        }

        /// <summary>
        /// A null source leaves this segment unchanged.
        /// </summary>
        private void Copy(LECSegment seg)
        {
            if (seg == null)
                return;

            this.opCode = seg.opCode;
            this.vectorType = seg.vectorType;
            // Goes through the property setter, so ManageBrowsableProps runs and PropertyChanged
            // is raised; on a fresh clone the parent is still null here, so the descriptor update
            // returns early.
            this.PowerRampType = seg.PowerRampType;

            // New PointD instances are built so that moving the copy's points does not act on the
            // source's stored references.
            this.lineBegin = new PointD(seg.lineBegin);
            this.lineEnd = new PointD(seg.lineEnd);

            this.nodeHandleRect = new RectangleF(seg.nodeHandleRect.Location, seg.nodeHandleRect.Size);

            // The parent reference is shared rather than copied; the clone is not added to the
            // parent's segment list here.
            this.parentPolySegment = seg.parentPolySegment;

            this.targetPercentPower = seg.targetPercentPower;
        }

        #endregion Cloning and Copying

        /// <summary>
        /// Raises PropertyChanged with this segment as sender when any handler is attached; with no
        /// subscribers it does nothing.
        /// </summary>
        private void onPropertyChanged(string propertyName)
        {
            // if event has subscribes
            if (_PropertyChanged != null)
            {
                _PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
