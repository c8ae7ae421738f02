/*
 * Exposes a job's settings and its selection state as properties. The browsable ones carry
 * category, display-name and description attributes plus type converters for a property grid,
 * while the hidden ones serve the editor. Most setters just store into backing fields, but some
 * silently drop out-of-range values and a few start follow-up work: the MOTF invalid flag, the
 * zoom matrices and the drawing pens. Selection queries scan objectList or selectedObjectList by
 * runtime type, and every node-editing query goes through GetNodeEditTarget, answering false, zero
 * or empty when it returns no mark.
 */
#define TRACE

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

using System.Security.Permissions;
using CalriNo.LocalizedStrings;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;


namespace CalriNo.MarkerLib.NET
{
    public sealed partial class LECJob : GlobalizedObject, IDisposable
    {
        #region Public Properties

        #region Set Job Parameters Properties

		[GlobalizedCategory("CAT5,1638" )]
        [Description("1672")]
        [ReadOnly(false)]
        [TypeConverter(typeof(BooleanYesNoConverter))]
        [DisplayName("1672")]
        [Browsable(true)] 
        public bool MOTFEnabled
		{
		    // Reads as false whenever factory automation is off, even if the stored flag is still
		    // true from an earlier setting.
		    get 
			{
				if (!LECLibrary.Instance.FactoryAutomationEnabled)
					return false;

				return motfEnabled; 
			}
		    set 
			{
				// The old value is captured so the invalid flag is raised only on a real change.
				// For example, stored true, automation now off, assigning true stores false and
				// flags the change.
				bool prev = this.motfEnabled;

				// With factory automation off, any assignment is coerced to false, so the stored
				// flag can never become true in that state.
				if (!LECLibrary.Instance.FactoryAutomationEnabled)
					motfEnabled = false;
				else
					motfEnabled = value; 

				// motfEnabledInvalid is only ever set here, never cleared, so whatever consumes it
				// must reset it.
				if (prev != motfEnabled)
					motfEnabledInvalid = true;
			}
		}

		[DisplayName("4470" ), TypeConverter(typeof(MOTFSpacingModeConverter))]
		[GlobalizedCategory("CAT5,1638" )]
        [ReadOnly(false)]
        [Description("4470")]
        [Browsable(true)] 
        public MOTFJobSpacingMode MOTFSpacingMode 
		{
		    get { return motfSpacingMode; }
		    set { motfSpacingMode = value; }
		}

		[ReadOnly(false)]
		[TypeConverter(typeof(FloatDimensionConverter))]
		[GlobalizedCategory("CAT5,1638")]
		[DisplayName("2956")]
		[Description("2956")]
		[Browsable(false)] 
		public float MOTFJobSpacing 
		{
		    get { return motfJobSpacing; }
		    set 
			{
				// Negative spacings are ignored without any error, so the previous value stays in
				// place; zero is accepted.
				if (value < 0)
					return;

				motfJobSpacing = value; 
			}
		}

		[TypeConverter(typeof(UserInputPortConverter))]
		[ReadOnly(false)]
		[GlobalizedCategory("CAT6,1606")]
		[DisplayName("3215")]
		[Description("3215")]
		[Browsable(true)] 
        public UserInputPort PortNum 
		{
		    get { return portNum; }
		    set { portNum = value; }
		}

        [DisplayName("2429")]
        [ReadOnly(false)]
        [Browsable(true)] 
        [TypeConverter(typeof(TriggerModeConverter))]
		[GlobalizedCategory("CAT6,1606")]
        [Description("2429")]
        public TriggerMode StartTriggerMode
        {
            get { return startTriggerMode; }
            set { startTriggerMode = value;}
        }

        [TypeConverter(typeof(SC1TriggerModeConverter))]
        [DisplayName("620")]
        [Description("620")]
        [ReadOnly(false)]
        [GlobalizedCategory("CAT6,1606")]
        [Browsable(true)]
        public SC1TriggerMode SC1StartTriggerMode
        {
            get
            {
                // Every TriggerMode other than Immediate, not only Wait, reads back as
                // WaitforInput.
                return this.StartTriggerMode == TriggerMode.Immediate ? SC1TriggerMode.Manual : SC1TriggerMode.WaitforInput;
            }
            set
            {
                // Manual maps to Immediate and anything else to Wait, so writing through this
                // property replaces any other StartTriggerMode with one of those two values.
                this.StartTriggerMode = value == SC1TriggerMode.Manual ? TriggerMode.Immediate : TriggerMode.Wait;
            }
        }

        [ReadOnly(false)]
		[Browsable(true)] 
        [Description("1096" )]
        [GlobalizedCategory("CAT6,1606")]
		[DisplayName("1096" )]
        public uint WaitTimeout 
		{
		    get { return waitTimeout; }
		    set 
			{
				// Values above 1,000,000,000 are ignored without error and leave the old timeout
				// in place.
				if (value < 0 || value > 1000000000)
					return;

				waitTimeout = value; 
			}
		}

        [ReadOnly(false)]
		[Browsable(true)] 
        [GlobalizedCategory("CAT6,1606")]
		[DisplayName("452" )]
        [Description("452" )]
        public string GUIMessage 
        {
            get { return guiMessage; }
            set { guiMessage = value; }
        }

		[GlobalizedCategory("CAT6,1606" )]
        [Description("2496")]
		[DisplayName("2496")]
        [TypeConverter(typeof(BooleanYesNoConverter))]
        [Browsable(true)] 
        [ReadOnly(false)]
        public bool SaveJobEveryCycle
        {
            get { return saveJobEveryCycle; }
            set { saveJobEveryCycle = value; }
        }

        /// <summary>
        /// Hidden from the grid; a plain flag with no logic of its own here.
        /// </summary>
        [Browsable(false)]
        public bool UpdateObjectsOnLoad
        {
            get { return updateObjectsOnLoad; }
            set { updateObjectsOnLoad = value; }
        }
        #endregion Set Job Parameters Properties

		[DisplayName("4179" )]
        [ReadOnly(false)]
		[GlobalizedCategory("CAT7,3768" )]
        [Description("4179")]
        [Browsable(true)] 
		public string PolygonPageScanTime 
		{
			get 
            {
                // Time for one pass is the output bitmap height divided by the scan rate.
                double li = (PolygonProfile.OutputBitmapSize.Height / PolygonProfile.ScanRate);
                // Repetitions multiply the time only in FixedRepeat mode and only when above one;
                // other repeat modes count as a single pass.
                if (PolygonProfile.RepeatMode == ElementRepeatMode.FixedRepeat && PolygonProfile.Repetitions > 1)
                    li = li * PolygonProfile.Repetitions;
                // Scaled by 1000 before formatting. Example: height 2000 and rate 500 give 4;
                // FixedRepeat with 3 repetitions gives 12, so 12000 is passed to FormatTime.
                return UnitsConverter.FormatTime(li * 1000);
			}
		}

		[DisplayName("4183" )]
		[GlobalizedCategory("CAT7,4182" )]
        [ReadOnly(false)]
        [Browsable(true)] 
        [Description("4183" )]
		public string JobExecuteTime 
		{
			get 
			{
                // get total mark time, jump time, delay time
                double totalMarkTime = 0;
                // Objects whose current layer is not markable add nothing, so hidden or disabled
                // layers drop out of the estimate.
                foreach (LECBase lb in this.ObjectList)
                {
                    if (lb.CurrentLayer.Markable)
                    {
                        // Each object contributes its delay, jump and mark times, and the sum goes
                        // to FormatTime with no scaling.
                        totalMarkTime += lb.DelayTime + lb.JumpTime + lb.MarkTime;
                    }
                }
                return UnitsConverter.FormatTime(totalMarkTime);
            }
		}

		[Browsable(false)] 
        public bool EnableWaitingOutput
        {
            get { return enableWaitingOutput; }
            set { enableWaitingOutput = value; }
        }
        #endregion Set Job Parameters Properties

		#region JDG Status Properties
		[Browsable(false)] 
        public string Name
        {
			get { return jobName; }
			set { jobName = value; }
        }

		[Browsable(false)] 
        public int DebounceTime
        {
            get { return debounceTime; }
            set 
			{
				// Accepts 0 through 32767 inclusive; anything outside that range is ignored and
				// the old value kept.
				if (value < 0 || value > 32767)
					return;
					
				debounceTime = value; 
			}
        }

		[Browsable(false)] 
        public int ActiveLayers
        {
            get { return activeLayers; }
            set { activeLayers = value; }
        }
		#endregion JDG Status Properties

		#region JDG Files Properties
		[Browsable(false)] 
        public string ImageKey
        {
            // A constant key, the same for every job.
            get { return "jobfileimage"; }
        }

        [Browsable(false)]
        internal ulong JobRef
        {
            // Read-only here; the field is assigned elsewhere in the class.
            get { return jobRef; }
        }

		[Browsable(false)] 
        public bool Dirty 
		{
			get { return dirty; }
			set { dirty = value; }
		}

		[Browsable(false)] 
        internal object ContainingControl 
		{
			get { return containingControl; }
			set { containingControl = value; }
		}
		#endregion JDG Files Properties

		#region Job Display Properties
		[Browsable(false)] 
        public double ZoomScaleFactor 
        {
            // The stored factor is only the last assigned value; the setter spreads it to the
            // drawing code.
            get { return _zoomScaleFactor; }
            set 
            { 
                // Each assignment, even of an unchanged value, pushes the zoom into drawingutils
                // and then calls UpdateDrawingMatrices, in that order.
                _zoomScaleFactor = value;
                drawingutils.SetZoom(value);
                UpdateDrawingMatrices();
            }
        }

		[Browsable(false)] 
        public Point CurrentOrigin
        {
            get { return currentOrigin; }
            set { currentOrigin = value; }
        }

		[Browsable(false)] 
        public int SplitViewPercent
        {
            get { return splitViewPercent; }
            set { splitViewPercent = value; }
        }
		#endregion Job Display Properties

		#region Job Graphics Properties

		[Browsable(false)] 
		public List<LECBase> ObjectList
		{
			// Returns the backing list itself, so callers that add or remove entries change the
			// job's object list directly.
			get { return objectList; }
		}

		[Browsable(false)] 
		public List<LECBase> SelectedObjectList
		{
			// Also the backing list, and the list that every Selected* count and capability check
			// below scans.
			get { return selectedObjectList; }
		}

		[Browsable(false)]
		internal HashSet<LECSegment> SelectedSegmentList
		{
			get
            {
                // Node selection lives on the single mark being node-edited, not on the job.
                LECMark lecMarkInNodeEdit = GetNodeEditTarget();
                // Without a node-edit target, a new empty set is returned on each call, so adding
                // to it affects nothing.
                if (lecMarkInNodeEdit == null)
                    return new HashSet<LECSegment>();
                return lecMarkInNodeEdit.SelectedNodes;
			}
		}

        [Browsable(false)]
        internal List<LECPolySegment> PolylinesWithSelectedSegmentList
        {
            get
            {
                // Collects every poly-segment of the node-edit target that holds at least one
                // selected segment, in PolySegmentList order.
                List<LECPolySegment> polyWithSelectedSeg = new List<LECPolySegment>();
                LECMark lecMarkInNodeEdit = GetNodeEditTarget();
                if (lecMarkInNodeEdit == null)
                    return polyWithSelectedSeg;
                foreach (LECPolySegment polySeg in lecMarkInNodeEdit.PolySegmentList)
                {
                    foreach (LECSegment seg in polySeg.SegmentList)
                    {
                        if(seg.Selected)
                        {
                            polyWithSelectedSeg.Add(polySeg);
                            // Stops at the first selected segment, so a poly-segment with several
                            // selected segments is listed only once.
                            break;
                        }
                    }
                }
                return polyWithSelectedSeg;
            }
        }

		[Browsable(false)] 
		public int ObjectCount
		{
			get { return objectList.Count; }
		}

		[Browsable(false)] 
		public int SelectedObjectCount
		{
			get { return SelectedObjectList.Count; }
		}

		[Browsable(false)] 
		public int VectorGraphicObjectCount
		{
			get 
			{
				int count = 0;
				// Counts marks except bitmaps. Objects that are not LECMark are skipped.
				foreach (LECBase b in objectList)
				{
					if (b is LECMark && !(b is LECBitmap))
						count++;
				}

				return count;
			}
		}

		[Browsable(false)] 
		public int MarkableObjectCount
		{
			get 
			{
				int count = 0;
				foreach (LECBase lb in objectList)
				{
					// Counts every LECMark, bitmaps included, whatever layer it sits on.
					if (lb is LECMark)
						count++;
				}

				return count;
			}
		}

		[Browsable(false)] 
		public int SelectedMarkableObjectCount
		{
			get 
			{
				int count = 0;
				// The same test as MarkableObjectCount, applied to the selection.
				foreach (LECBase lb in selectedObjectList)
				{
					if (lb is LECMark)
						count++;
				}

				return count;
			}
		}

		[Browsable(false)] 
		public int SelectedVectorGraphicObjectCount
		{
			get 
			{
				int count = 0;
				// The selection counterpart of VectorGraphicObjectCount: marks that are not
				// bitmaps.
				foreach (LECBase b in selectedObjectList)
				{
					if (b is LECMark && !(b is LECBitmap))
						count++;
				}

				return count;
			}
		}

		[Browsable(false)] 
		public int ExecutableObjectCount
		{
			get 
			{
				int count = 0;
				// Objects that are not marks always count. Marks count only when their current
				// layer is markable. Example: three marks, one on a non-markable layer, plus two
				// other objects gives 4.
				foreach (LECBase b in objectList)
				{
					if (b is LECMark)
					{
						if (b.CurrentLayer.Markable)
							count++;
					} 
					else
						count++;
				}
				
				return count;
			}
		}

		[Browsable(false)] 
		internal int SelectedPolylineObjectCount
		{
			get 
			{
				int count = 0;
				// Matches LECPolyline and any subclass of it.
				foreach (LECBase b in selectedObjectList)
				{
					if (b is LECPolyline)
						count++;
				}

				return count;
			}
		}

		[Browsable(false)] 
		internal int SelectedStringObjectCount
		{
			get 
			{
				int count = 0;
				foreach (LECBase b in selectedObjectList)
				{
					// Matches LECString and any subclass, so an LECFont selection is counted too
					// when it derives from it.
					if (b is LECString)
						count++;
				}

				return count;
			}
		}

		[Browsable(false)] 
		internal LECMark FirstMarkableObject
		{
			get 
			{
				// Scans the whole object list, not the selection, and returns null when no mark
				// exists.
				foreach (LECBase b in ObjectList)
				{
					if (b is LECMark)
						return b as LECMark;
				}

				return null;
			}
		}

		[Browsable(false)] 
		internal LECPolyline FirstSelectedPolylineObject
		{
			get 
			{
				// Selection order decides which polyline is first; null when none is selected.
				foreach (LECBase b in selectedObjectList)
				{
					if (b is LECPolyline)
						return b as LECPolyline;
				}

				return null;
			}
		}

		[Browsable(false)] 
		internal LECString FirstSelectedStringObject
		{
			get 
			{
				// Null when the selection holds no string.
				foreach (LECBase b in selectedObjectList)
				{
					if (b is LECString)
						return b as LECString;
				}

				return null;
			}
		}

		[Browsable(false)] 
		public bool SelectedObjectsCanCombine
		{
			get 
			{
				// One polyline together with one string may combine without node editing enabled,
				// and even when other objects are also selected.
				if (SelectedPolylineObjectCount == 1 && SelectedStringObjectCount == 1)
					return true;

				if (!LECLibrary.Instance.VectorNodeEditingEnabled)
					return false;
						
				// Apart from that pairing, combining needs node editing, at least two selected
				// objects, and only polylines in the selection.
				if (SelectedObjectCount < 2)
					return false;

				if ((SelectedPolylineObjectCount == SelectedObjectCount))
					return true;

				return false;
			}
		}

		[Browsable(false)] 
		public bool SelectedObjectCanBreakApart
		{
			get 
			{
				// Exactly one selected string is required, but only the first selection entry is
				// examined, so the answer is false when that string is not first.
				if (SelectedStringObjectCount != 1)
					return false;

				LECString lfo = selectedObjectList[0] as LECString;
				if (lfo == null)
					return false;
						
				return lfo.HasFrame;
			}
		}

		[Browsable(false)] 
		public bool SelectedObjectIsLECFont
		{
			get 
			{
				if (SelectedStringObjectCount != 1)
					return false;

				// Also looks only at the first selected entry, after confirming that exactly one
				// selected object is a string.
				return (selectedObjectList[0] as LECFont) != null;
			}
		}

		[Browsable(false)] 
		public bool SelectedObjectsCanGroup
		{
			get 
			{
				if (!LECLibrary.Instance.GroupingEnabled)
					return false;

				if (SelectedObjectCount < 2)
					return false;
						
				// All selected objects must be marks; this check also keeps the LECMark cast in
				// the loop below from meeting another type.
				if (SelectedMarkableObjectCount != SelectedObjectCount)
					return false;

				foreach (LECMark lo in selectedObjectList)
				{
					// A nonzero GroupMembership blocks grouping, so a selection already containing
					// a grouped mark cannot be grouped again.
					if (lo.GroupMembership != 0)
						return false;
				}

				return true;
			}
		}

		[Browsable(false)] 
		public bool SelectedObjectsCanUngroup
		{
			get 
			{
				if (!LECLibrary.Instance.GroupingEnabled)
					return false;

				if (SelectedObjectCount < 2)
					return false;
						
				// The same gate as grouping: grouping enabled, two or more selected, all of them
				// marks.
				if (SelectedMarkableObjectCount != SelectedObjectCount)
					return false;

				foreach (LECMark lo in selectedObjectList)
				{
					// Every selected mark must have a nonzero GroupMembership; a mixed selection
					// can be neither grouped nor ungrouped.
					if (lo.GroupMembership == 0)
						return false;
				}

				return true;
			}
		}

		[Browsable(false)] 
		public bool SelectedObjectsCanConvertToPolylines
		{
			get 
			{
				if (!LECLibrary.Instance.VectorNodeEditingEnabled)
					return false;

				if (SelectedObjectCount == 0)
					return false;

				// Any polyline in the selection blocks conversion, even when the other selected
				// objects could be converted.
				if (SelectedPolylineObjectCount > 0)
					return false;

				// True only when every selected object is a non-bitmap mark.
				return (SelectedVectorGraphicObjectCount == SelectedObjectCount);
			}
		}

		[Browsable(false)] 
		public bool SelectedObjectsCanMoveToLayer
		{
			get 
			{
				// Moving to another layer needs a second layer to move to, so fewer than two
				// layers always returns false.
				if (layerCollection.Count < 2)
					return false;

				if (SelectedObjectCount == 0)
					return false;

				// Every selected object must be a mark.
				return (SelectedMarkableObjectCount == SelectedObjectCount);
			}
		}

		[Browsable(false)] 
		public bool CanAddNode
		{
			get 
			{
				LECMark lo = GetNodeEditTarget();
				if (lo == null)
					return false;

				// Adding a node needs a hint segment on the node-edit target's path.
				if (lo.IntersectionHintSegment == null)
					return false;

				// Only Normal and Begin_Lead_Out segments accept a new node; every other
				// lead-in/out type is refused.
				if (lo.IntersectionHintSegment.LeadInOutType != LECSegment.SequenceLeadInOutType.Normal &&
                    lo.IntersectionHintSegment.LeadInOutType != LECSegment.SequenceLeadInOutType.Begin_Lead_Out)
				    return false;

				return (lo.IntersectionHintSegment != null);
			}
		}

		[Browsable(false)] 
		public bool CanAddLeadIn
		{
			get 
			{

                // Lead-in editing is offered only for the SC2 product code.
                if ((int)LECLibrary.ProductCode != (int)WinLaseProductCode.SC2)
                    return false;

				LECMark lo = GetNodeEditTarget();
				if (lo == null)
					return false;

				// With no node selected, the hint segment decides: its poly-segment must lack a
				// lead-in and the path must be closed.
				if (lo.SelectedNodes.Count == 0)
				{
					if (lo.IntersectionHintSegment == null)
						return false;
					if (lo.IntersectionHintSegment.ParentPolySegment.HasLeadIn)
						return false;
                    return lo.IntersectionHintSegment.ClosedPath;
				}
				else if (lo.SelectedNodes.Count != 1)
					return false;
				else
				{
					// The single selected segment must belong to a poly-segment without a lead-in,
					// must not be a jump, and must lie on a closed path.
					LECSegment segment = lo.SelectedNodes.First();
					if (segment.ParentPolySegment.HasLeadIn == true)
						return false;

					if (segment.OpCode == WinLaseOpcodes.WINLASE_JUMPABS ||
						segment.OpCode == WinLaseOpcodes.WINLASE_JUMPREL)
						return false;

					return segment.ClosedPath;
				}
			}
		}

		[Browsable(false)] 
		public bool CanAddLeadOut
		{
			get 
			{

                // Mirrors CanAddLeadIn, but checks HasLeadOut instead of HasLeadIn.
                if ((int)LECLibrary.ProductCode != (int)WinLaseProductCode.SC2)
                    return false;

				LECMark lo = GetNodeEditTarget();
				if (lo == null)
					return false;

				// With nothing selected, the hint segment is used; with one selected node, that
				// node is used.
				if (lo.SelectedNodes.Count == 0)
				{
					if (lo.IntersectionHintSegment == null)
						return false;
					if (lo.IntersectionHintSegment.ParentPolySegment.HasLeadOut)
						return false;
                    return lo.IntersectionHintSegment.ClosedPath;
				}
				else if (lo.SelectedNodes.Count != 1)
					return false;
				else
				{
					LECSegment segment = lo.SelectedNodes.First();
					if (segment.ParentPolySegment.HasLeadOut == true)
						return false;

					// Absolute and relative jump segments cannot take a lead-out.
					if (segment.OpCode == WinLaseOpcodes.WINLASE_JUMPABS ||
						segment.OpCode == WinLaseOpcodes.WINLASE_JUMPREL)
						return false;


					return segment.ClosedPath;
				}
			}
		}

		[Browsable(false)] 
		public bool CanAddInflection
		{
			get 
			{
                // Inflection editing is SC2-only, like lead-in and lead-out.
                if ((int)LECLibrary.ProductCode != (int)WinLaseProductCode.SC2)
                    return false;
				LECMark lo = GetNodeEditTarget();
				if (lo == null)
					return false;

				if (lo.IntersectionHintSegment == null)
					return false;

				// The same segment-type rule as CanAddNode: only Normal or Begin_Lead_Out hint
				// segments.
				if (lo.IntersectionHintSegment.LeadInOutType != LECSegment.SequenceLeadInOutType.Normal &&
                    lo.IntersectionHintSegment.LeadInOutType != LECSegment.SequenceLeadInOutType.Begin_Lead_Out)
                    return false;
				return (lo.IntersectionHintSegment != null);
			}
		}

		[Browsable(false)] 
		public bool CanDeleteInflection
		{
			get 
			{
                if ((int)LECLibrary.ProductCode != (int)WinLaseProductCode.SC2)
                    return false;
				LECMark lo = GetNodeEditTarget();
				if (lo == null)
					return false;

				// The selected nodes must be deletable and must not be lead-in or lead-out nodes.
				return (lo.SelectedNodesCanDelete && !lo.SelectedNodesAreLeadInType && !lo.SelectedNodesAreLeadOutType);
			}
		}

		[Browsable(false)] 
		public bool SelectedNodesCanCopy
		{
			get 
			{
				// This and the node queries below forward to the node-edit target and return false
				// when there is none.
				LECMark m = GetNodeEditTarget();
				if (m == null)
					return false;

				return m.SelectedNodesCanCopy;
			}
		}

		[Browsable(false)] 
		public bool SelectedNodesCanJoin
		{
			get 
			{
				LECMark m = GetNodeEditTarget();
				if (m == null)
					return false;

				// Joining is decided by the mark; the job only supplies the node-edit target.
				return m.SelectedNodesCanJoin;		
			}
		}

		[Browsable(false)] 
		public bool SelectedNodesCanBreakApart
		{
			get 
			{
				LECMark m = GetNodeEditTarget();
				if (m == null)
					return false;

				return m.SelectedNodesCanBreakApart;		
			}
		}

        [Browsable(false)]
        public bool SelectedNodesCanBreakOut
        {
            get
            {
                LECMark m = GetNodeEditTarget();
                if (m == null)
                    return false;

                // Delegates to the mark, like the other node queries.
                return m.SelectedNodesCanBreakOut;
            }
        }

		[Browsable(false)] 
		public bool SelectedNodesCanReverseCurve
		{
			get 
			{
				LECMark m = GetNodeEditTarget();
				if (m == null)
					return false;

				// No node-edit target means no curve can be reversed.
				return m.SelectedNodesCanReverseCurve;		
			}
		}

		[Browsable(false)] 
		public bool SelectedNodesCanBeCoincident
		{
			get 
			{
				LECMark m = GetNodeEditTarget();
				if (m == null)
					return false;

				// Forwarded to the mark's own rule for coincident nodes.
				return m.SelectedNodesCanBeCoincident;		
			}
		}

		[Browsable(false)] 
		public bool SelectedNodesAreDefaultType
		{
			get 
			{
				LECMark m = GetNodeEditTarget();
				if (m == null)
					return false;

				// With no target this is false, so it cannot be read as "all selected nodes are
				// default".
				return m.SelectedNodesAreDefaultType;		
			}
		}

		[Browsable(false)] 
		public bool SelectedNodesAreLeadInType
		{
			get 
			{
				LECMark m = GetNodeEditTarget();
				if (m == null)
					return false;

				// The same false-when-no-target rule as the other node queries.
				return m.SelectedNodesAreLeadInType;		
			}
		}

		[Browsable(false)] 
		public bool SelectedNodesAreLeadOutType
		{
			get 
			{
				LECMark m = GetNodeEditTarget();
				if (m == null)
					return false;

				// Also checked by CanDeleteInflection to block deleting lead-out nodes.
				return m.SelectedNodesAreLeadOutType;		
			}
		}

		[Browsable(false)] 
		public int ClipboardNodeListCount
		{
			get 
			{
				// The clipboard belongs to the node-edit target, so without a target the count is
				// 0 even if copied nodes exist on another mark.
				LECMark m = GetNodeEditTarget();
				if (m == null)
					return 0;

				return m.PolySegmentClipboardList.Count;		
			}
		}

		[Browsable(false)] 
		public bool SelectedObjectCanSaveProfile
		{
			get 
			{
                // Profile saving is not offered for the SC1 product code.
                if ((int)LECLibrary.ProductCode == (int)WinLaseProductCode.SC1)
                    return false;

				// Exactly one object must be selected, and it must be a mark.
				if (selectedObjectList.Count == 1 && SelectedMarkableObjectCount == 1)
					return true;

				return false;
			}
        }

		[Browsable(false)] 
		public bool SelectedObjectCanCopyProfile
		{
			get 
			{
                // The same rule as SelectedObjectCanSaveProfile.
                if ((int)LECLibrary.ProductCode == (int)WinLaseProductCode.SC1)
                    return false;

				if (selectedObjectList.Count == 1 && SelectedMarkableObjectCount == 1)
					return true;

				return false;
			}
		}

		[Browsable(false)] 
		public LECBase this[int index]
		{
			get
			{
				// Direct List<T> access; an index outside 0..ObjectCount-1 throws
				// ArgumentOutOfRangeException.
				return objectList[index];
			}
			set
			{
				// Replaces the entry in the object list only; the selection list is not updated.
				objectList[index] = value;
			}
		}

		[Browsable(false)]
		public Cursor CanvasCursor
		{
			get { return (canvasCursor); }
			set { canvasCursor = value; }
		}

		[Browsable(false)]
		public Cursor DefaultCursor
		{
			get { return defaultCursor; }
			set
			{
				// Setting the default cursor also resets the current canvas cursor to it.
				defaultCursor = value;
				CanvasCursor = value;
			}
		}

		[Browsable(false)] 
		public MouseMode MousePointerMode
		{
			// Read-only here; the mouse modes are changed elsewhere in the class.
			get { return mousePointerMode; }
		}

		[Browsable(false)] 
		public MouseMode PreviousMousePointerMode
		{
			get { return previousMousePointerMode; }
		}
		#endregion Job Graphics Properties

		[Browsable(false)] 
		internal bool ShowJumps
		{
			get { return showJumps; }
			set { showJumps = value; }
		}

		[Browsable(false)] 
		internal bool ShowColors
		{
			get { return showColors; }
			set { showColors = value; }
		}

		[Browsable(false)] 
		internal bool ShowDirection
		{
			get { return showDirection; }
			set 
			{ 
				// The object drawing pens are rebuilt after the flag changes, since the pens
				// depend on it.
				showDirection = value;
				RefreshObjectDrawingPens();
			}
		}

		[Browsable(false)] 
		internal bool ShowArrayPreview
		{
			// A plain flag; unlike ShowDirection, changing it does not refresh the pens.
			get { return showArrayPreview; }
			set { showArrayPreview = value; }
		}

		[Browsable(false)] 
		internal bool ShowScanHeadFieldSize
		{
			get { return showScanHeadFieldSize; }
			set { showScanHeadFieldSize = value; }
		}

		[Browsable(false)] 
		internal bool IsUserControl
		{
			get { return isUserControl; }
			set { isUserControl = value; }
		}

        #region Private Properties
		[Browsable(false)] 
        internal bool IsDefault
        {
            get { return isDefault; }
            set { isDefault = value; }
        }

		private LECMark SingleLECMarkObject
		{
			get 
			{
				// Counts selected marks and keeps the last one found; objects that are not marks
				// are ignored.
				LECMark lmo = null;
				int count = 0;
				foreach (LECBase b in selectedObjectList)
				{
					if (b is LECMark)
					{
						count++;
						lmo = b as LECMark;
					}
				}

				// Returns null for zero marks and for two or more, so only a single-mark selection
				// yields an object.
				if (count == 1)
					return lmo;

				return null;			
			}
		}

		[Browsable(false)] 
		internal bool ObjectsInvalid
		{
			get { return objectsInvalid; }
			set { objectsInvalid = value; }
		}

		[Browsable(false)] 
		internal List<ObjectGroup> ObjectGroupList
		{
			get { return objectGroupList; }
			set { objectGroupList = value; }
		}

		[Browsable(false)] 
		internal bool ContourCapable
		{
			get 
			{
				// Contour support needs the library feature flag and a lens focus type among the
				// five listed; any other lens type gives false.
				if (!LECLibrary.Instance.ContourEnabled) 
					return false;

				return ((this.CurrentLens.LensFocusType == LensSystemType.FTheta) ||
					(this.CurrentLens.LensFocusType == LensSystemType.Mixed) ||
                    (this.CurrentLens.LensFocusType == LensSystemType.Nonconformal) || 
					(this.CurrentLens.LensFocusType == LensSystemType.XY) ||
					(this.CurrentLens.LensFocusType == LensSystemType.Collimating));

			}
		}

		[Browsable(false)] 
		internal LECMark OrphanGraphic
		{
			get { return orphanGraphic; }
		}

		[Browsable(false)] 
		internal Rectangle WorldStartDragClipRectangle
		{
			get { return worldStartDragClipRectangle; }
		}

		[Browsable(false)] 
		internal Point WorldStartDragClipCenter
		{
			get { return worldStartDragClipCenter; }
		}

		[Browsable(false)]
		internal BoundingRectF SelectedObjectsBoundingRectangle
		{
			get 
			{
				// A single selected mark returns its own bounding rectangle; otherwise the
				// rectangle is built from the union of clip rectangles.
				LECMark lo = SingleLECMarkObject;
				if (lo != null)
					return lo.BoundingRectangle;

				return new BoundingRectF(SelectedObjectsClipRectangleNoHandles);
			}
		}

		[Browsable(false)]
		internal Rectangle SelectedObjectsClipRectangleNoHandles
		{
			get 
			{
				// cr1 holds the first mark's clip, and cr2 the running union once a second mark is
				// seen.
				Rectangle cr1 = new Rectangle(); 
				Rectangle cr2 = new Rectangle();

				int count = 0;
				LECMark lo = null;

				foreach (LECBase b in selectedObjectList)
				{
					if (b is LECMark)
					{
						lo = b as LECMark;
						// Example: clips (0,0,10,10) and (20,5,10,10) give cr2 = (0,0,30,15).
						if (count == 0)
							cr1 = lo.BoundingRectangle.Clip;
						else if (count == 1)
							cr2 = Rectangle.Union(cr1, lo.BoundingRectangle.Clip);
						else
							cr2 = Rectangle.Union(cr2, lo.BoundingRectangle.Clip);

						count++;
					}
				}

				// With one mark, cr1 is returned. With none, cr2 is still the empty default
				// Rectangle. Objects that are not marks never widen the result.
				if (count == 1)
					return cr1;

				return cr2;
			}
		}
        #endregion Private Properties

    }
}
