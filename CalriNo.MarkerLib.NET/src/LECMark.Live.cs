/*
 * Exposes the mark object's runtime, MOTF and lead-in jump settings, its geometry accessors, and
 * the checks the node editor runs before copy, delete, break, join, reverse or coincident actions.
 * Each jump and reset offset is guarded the same way: a value outside the 16-bit signed range is
 * dropped and the stored field keeps its old value. The node checks walk PolySegmentList and read
 * each poly segment's SelectionState, SelectedNodeCount or SelectedSegmentList, so they reflect
 * whatever selection the editor last applied. CurrentMarkingProfile moves data between this
 * object's pass collections and a separate MarkingProfile, cloning the passes in both directions.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using MarkLib;
using M3D;
using System.Drawing.Drawing2D;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;
using CalriNo.LocalizedStrings;

/*
 There are 3 point types:
 1) Absolute world points - absolute world dimension values - may be negative
 2) Relative world points - relative values from 0 - may be negative
 3) Screen points - typically positive screen points

 Points that represent a change in distance are always relative. 
 
 For points or rectangles are relative, they are ALSO considered CLIP points.
 */

namespace CalriNo.MarkerLib.NET
{
	public partial class LECMark
	{
		#region Properties
		[Browsable(false)]
		public virtual RuntimeUpdateMode RuntimeUpdateMode
		{
			get { return runtimeUpdateMode; }
			set { runtimeUpdateMode = value; }
		}

		[Browsable(false)]
		public virtual bool RuntimeUIUpdate
		{
			get { return runtimeUIUpdate; }
			set { runtimeUIUpdate = value; }
		}

		[Browsable(false)]
		internal bool HasFrame
		{
			get { return hasFrame; }
			set { hasFrame = value; }
		}

		[Browsable(false)]
		internal override bool IsInGroup
		{
			// Any positive membership count means the object belongs to at least one group; zero
			// means it is ungrouped.
			get { return (GroupMembership > 0); }
		}

		[Browsable(false)]
		internal bool LocationIsBoundingRect
		{
			// Always reports false, so callers treat the location and the bounding rectangle as
			// separate values.
			get
			{
				// Object location is the same as the object bounding rectangle.
				return false;
			}
		}

		[Browsable(false)]
		internal override ObjectGroup OwnerObjectGroup
		{
			get { return ownerObjectGroup; }
			set { ownerObjectGroup = value; }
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
				// Only values from 0 to 0x7FFF (32767) are stored. A negative value, or one such
				// as 40000, returns without any change, so the previous membership stays and the
				// caller gets no error.
				if (value < 0 || Convert.ToInt32(value) > Convert.ToInt32(0x7FFF))
					return;

				groupMembership = value;
			}
		}

		[Browsable(false)]
		public float[] OutlineList
		{
			get
			{
				// The getter returns the array itself, so a caller that edits its elements changes
				// this object's outline. SetVectors builds this list with a bounding rectangle
				// header in front of the vectors.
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
				// Outline passes are timed against this list, and GetArrayDisplayList copies it
				// for each array cell.
				return outlineDisplayList;
			}
			set
			{
				outlineDisplayList = value;
			}
		}

		[Browsable(false)]
		public float[] FillDisplayList
		{
			get
			{
				// Fill passes are timed against this list; SetVectors with the Fill type replaces
				// it without touching the outline.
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
			get { return leadinXJump; }
			set
			{
				// Jump offsets must fit a 16-bit signed value, -32768 to 32767. A value of 32768
				// is dropped and the old value kept. The Y, Z and reset offsets below follow the
				// same rule.
				if (value < Int16.MinValue || value > Int16.MaxValue)
					return;

				leadinXJump = value;
			}
		}

		[Browsable(false)]
		public int LeadinYJump
		{
			get { return leadinYJump; }
			set
			{
				if (value < Int16.MinValue || value > Int16.MaxValue)
					return;

				leadinYJump = value;
			}
		}

		[Browsable(false)]
		public int LeadinZJump
		{
			get { return leadinZJump; }
			set
			{
				if (value < Int16.MinValue || value > Int16.MaxValue)
					return;

				leadinZJump = value;
			}
		}

		[Browsable(false)]
		public int BeginResetX
		{
			get
			{
				return motfBeginResetXJump;
			}

			set
			{
				// Same Int16 range check as the lead-in jumps; out-of-range values are ignored.
				if (value < Int16.MinValue || value > Int16.MaxValue)
					return;

				motfBeginResetXJump = value;
			}
		}

		[Browsable(false)]
		public int BeginResetY
		{
			get
			{
				return motfBeginResetYJump;
			}

			set
			{
				if (value < Int16.MinValue || value > Int16.MaxValue)
					return;

				motfBeginResetYJump = value;
			}
		}

		[Browsable(false)]
		public int BeginResetZ
		{
			get
			{
				return motfBeginResetZJump;
			}

			set
			{
				if (value < Int16.MinValue || value > Int16.MaxValue)
					return;

				motfBeginResetZJump = value;
			}
		}

		[Browsable(false)]
		public bool EnableEndReset
		{
			get
			{
				// Only the flag is stored here; the end reset offsets below keep their values
				// whether it is on or off.
				return motfEnableEndResetJump;
			}

			set
			{
				motfEnableEndResetJump = value;
			}
		}

		[Browsable(false)]
		public int EndResetX
		{
			get
			{
				return motfEndResetXJump;
			}

			set
			{
				if (value < Int16.MinValue || value > Int16.MaxValue)
					return;

				motfEndResetXJump = value;
			}
		}

		[Browsable(false)]
		public int EndResetY
		{
			get
			{
				return motfEndResetYJump;
			}

			set
			{
				if (value < Int16.MinValue || value > Int16.MaxValue)
					return;

				motfEndResetYJump = value;
			}
		}

		[Browsable(false)]
		public int EndResetZ
		{
			get
			{
				return motfEndResetZJump;
			}

			set
			{
				if (value < Int16.MinValue || value > Int16.MaxValue)
					return;

				motfEndResetZJump = value;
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
				// Unlike the jump offsets, this has no range check; any int, including a negative
				// one, is stored.
				motfWaitForCount = value;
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
				motfCharWaitForCount = value;
			}
		}

		#endregion

		#region SelectionTool
		[Browsable(false)]
		internal bool IsZeroDimension
		{
			get
			{
				// Reads the property rather than the field, so a bitmap object is tested against
				// its clip-based rectangle.
				var b = BoundingRectangle;
				// True only when both sides are zero; a horizontal line of width 5 and height 0
				// does not count as zero-dimension.
				return b.Height == 0 && b.Width == 0;
			}
		}

		[Browsable(false)]
		internal float ClipInflation
		{
			// Taken from the outline pass collection, so it follows whatever ElementInflation that
			// collection reports.
			get { return outlinePassCollection.ElementInflation; }
		}

		[Browsable(false)]
		public BoundingRectF BoundingRectangle
		{
			get
			{
				// Bitmap objects report a rectangle rebuilt from their clip region instead of the
				// stored one.
				if (this is LECBitmap)
				{
					return boundingRectangle.ClipAsBoundingRectF;
				}

				return boundingRectangle;
			}
		}

		[Browsable(false)]
		public RectangleF ClipRectangle
		{
			get
			{
				// Derived from BoundingRectangle on every read, so it carries the bitmap special
				// case as well.
				return BoundingRectangle.Clip;
			}
		}

		[Browsable(false)]
		public Rectangle ClipRectangleWithArrayPreview
		{
			get
			{
				// Without array marking, the plain clip is returned unchanged.
				if (CanArrayMark)
				{
					double arrayLeft = 0;
					double arrayTop = 0;
					double arrayRight = 0;
					double arrayBottom = 0;
					// The arguments go in left, right, top, bottom order, which differs from the
					// order the locals are declared in.
					ArrayCellColl.GetArrayMinMax(ref arrayLeft, ref arrayRight, ref arrayTop, ref arrayBottom);

					// Each offset is truncated toward zero before it is added. For example, a clip
					// with Left 10 and Right 50, plus arrayLeft -5.7 and arrayRight 20.2, gives
					// left 5, right 70 and width 65.
					var left = this.BoundingRectangle.Clip.Left + (int)arrayLeft;
					var right = this.BoundingRectangle.Clip.Right + (int)arrayRight;
					var top = this.BoundingRectangle.Clip.Top + (int)arrayTop;
					var bottom = this.BoundingRectangle.Clip.Bottom + (int)arrayBottom;
					return new Rectangle(left, top, right - left, bottom - top);
				}

				return this.BoundingRectangle.Clip;
			}
		}

		#endregion

		#region MovingTool
		[Browsable(false)]
		public double[] AffineTransformArray
		{
			get
			{
				// The array is returned and stored by reference; no copy is made in either
				// direction.
				return affineTransformArray;
			}
			set
			{
				affineTransformArray = value;
			}
		}
		#endregion

		#region Marking Profile

		[Browsable(false)]
		internal MarkingProfile CurrentMarkingProfile
		{
			get
			{
				// The getter always builds a new profile, so changing the returned object never
				// affects this mark unless it is assigned back.
				var result = new MarkingProfile();
				result.MarkOutline = this.MarkOutline;
				result.MarkFill = this.MarkFill;
				result.MarkFillFirst = this.MarkFillFirst;
				result.OutlinePassColl.Clear();
				result.FillPassColl.Clear();

				if (outlinePassCollection.Count > 0)
				{
					foreach (var pass in outlinePassCollection)
					{
						// Each pass is cloned with this mark as the argument, so the profile holds
						// its own pass objects.
						result.OutlinePassColl.Add(pass.Clone(this));
					}
				}

				if (fillPassCollection.Count > 0)
				{
					foreach (FillPass pass in fillPassCollection)
					{
						result.FillPassColl.Add(pass.Clone(this));
					}
				}

				return result;
			}

			set
			{
				// A null profile is ignored, and the current passes and flags stay as they were.
				if (value == null)
				{
					return;
				}

				// Both collections are emptied before the flags are copied, so a profile with no
				// passes leaves the mark with none.
				OutlinePassColl.Clear();
				FillPassColl.Clear();

				MarkOutline = value.MarkOutline;
				MarkFill = value.MarkFill;
				MarkFillFirst = value.MarkFillFirst;
				if (value.OutlinePassColl.Count > 0)
				{
					OutlinePassColl.Clear();
					foreach (OutlinePass pass in value.OutlinePassColl)
					{
						OutlinePassColl.Add(pass.Clone(this));
					}
				}

				if (value.FillPassColl.Count > 0)
				{
					foreach (FillPass pass in value.FillPassColl)
					{
						FillPassColl.Add(pass.Clone(this));
					}
				}

				// After the passes change, the object is flagged for a redraw and for node
				// recalculation.
				InvalidFlags |= ObjInvalidFlags.BitmapOrOrientationNeedsRedraw;
				InvalidFlags |= ObjInvalidFlags.IndividualNodesRecalculate;
			}
		}

		#endregion

		#region Vector Node Editing
		[Browsable(false)]
		internal List<LECPolySegment> PolySegmentList
		{
			// Returns the live list, so callers that add or remove entries change the object's
			// geometry directly.
			get { return polySegmentList; }
		}

		[Browsable(false)]
		internal List<LECPolySegment> PolySegmentClipboardList
		{
			// CopySelectedPolySegmentsToClipboard fills this list and
			// PastePolySegmentsFromClipboard reads it.
			get { return polySegmentClipboardList; }
		}

		internal LECSegment IntersectionHintSegment
		{
			get
			{
				// Names the segment whose IntersectionHint marks where a node should go.
				// AddVectorNodeAtIntersectionHint, AddPowerRampNodeAtIntersectionHint and the
				// lead-in and lead-out adders read it and clear it on success.
				return intersectionHintSegment;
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
				// Copying needs at least one fully selected poly segment and no partly selected
				// one. A contour with a single selected node (state One) neither blocks the copy
				// nor counts toward it.
				int selectedCount = 0;
				foreach (LECPolySegment polySegment in PolySegmentList)
				{
					if (polySegment.SelectionState == LECPolySegment.NodeSelectionState.Partial)
					{
						// All selected nodes in a polySegment must be selected.
						return false;
					}

					if (polySegment.SelectionState == LECPolySegment.NodeSelectionState.All)
					{
						selectedCount++;
					}
				}

				return selectedCount > 0;
			}
		}

		[Browsable(false)]
		internal bool SelectedNodesCanDelete
		{
			get
			{
				// Returns true at the first selected poly segment that reports a deletable
				// selected node; with nothing selected it returns false.
				foreach (LECPolySegment polySegment in PolySegmentList)
				{
					if (polySegment.SelectionState != LECPolySegment.NodeSelectionState.None)
					{
						if (polySegment.AtLeastOneSelectedNodeIsDeletable)
						{
							return true;
						}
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
				// selected counts partial selections and breakApart marks one single-node
				// selection; the two may not be mixed.
				int selected = 0;
				bool breakApart = false;
				foreach (LECPolySegment polySegment in PolySegmentList)
				{
					if (polySegment.SelectionState == LECPolySegment.NodeSelectionState.One)
					{
						if (polySegment.SelectedNodeCount > 1)
						{
							// This is invalid - can't have more than one selected per contour.
							return false;
						}

						// A single-node selection is accepted only as the one break point. It must
						// have a BreakApartNodeRef and come before any partial selection, so a
						// second One, or a One that follows a Partial, fails.
						if (breakApart == false && selected == 0 && polySegment.BreakApartNodeRef != null)
						{
							breakApart = true;
						}
						else
						{
							// This is invalid - can't have more than one break apart node, or a partial selection with it, in this object.
							return false;
						}
					}
					else if (polySegment.SelectionState == LECPolySegment.NodeSelectionState.Partial)
					{
						if (breakApart)
						{
							// This is invalid - can't have another partial node selection if another contour vector has a single node.
							return false;
						}

						if (polySegment.SelectedNodesAreSequential == false)
						{
							// This is not valid, there can be no holes in the node selection.
							return false;
						}

						selected++;
					}
					else if (polySegment.SelectionState == LECPolySegment.NodeSelectionState.All)
					{
						// This is invalid - can't break a contour apart by node if the whole contour is selected.
						return false;
					}
				}

				// For example, two contours that each have a sequential run of nodes selected
				// return true, and so does one contour with a single break node.
				if (selected > 0)
				{
					return true;
				}

				if (breakApart)
				{
					return true;
				}

				return false;
			}
		}

		[Browsable(false)]
		internal bool SelectedNodesCanBreakOut
		{
			get
			{
				// partial counts contours that have a sequential run selected; all counts contours
				// that are fully selected and would leave the object entirely.
				int partial = 0;
				int all = 0;
				foreach (LECPolySegment polySegment in PolySegmentList)
				{
					if (polySegment.SelectionState == LECPolySegment.NodeSelectionState.One)
					{
						// This is invalid - a single selected node cannot be broken out.
						return false;
					}

					if (polySegment.SelectionState == LECPolySegment.NodeSelectionState.Partial)
					{
						if (polySegment.SelectedNodesAreSequential == false)
						{
							// This is not valid, there can be no holes in the node selection.
							return false;
						}

						partial++;
					}
					else if (polySegment.SelectionState == LECPolySegment.NodeSelectionState.All)
					{
						// Don't count all - only the remaining contours
						all++;
					}
				}

				// Cannot break out all polysegments.
				if (all >= PolySegmentList.Count - 1)
				{
					return false;
				}

				// This point is reached only when at least two poly segments are not fully
				// selected. With four poly segments, two fully selected pass and three fail above.
				if (all > 0)
				{
					return true;
				}

				if (partial > 0)
				{
					return true;
				}

				return false;
			}
		}

		[Browsable(false)]
		internal bool SelectedNodesCanReverseCurve
		{
			get
			{
				// Any selection in any contour, whatever its state, allows a reversal.
				foreach (LECPolySegment polySegment in PolySegmentList)
				{
					if (polySegment.SelectionState != LECPolySegment.NodeSelectionState.None)
					{
						return true;
					}
				}


				return false;
			}
		}

		[Browsable(false)]
		internal bool SelectedNodesCanJoin
		{
			get
			{
				// firstPolySegment holds the contour whose selected node is its first segment, and
				// lastPolySegment the one whose selected node is its last. JoinSelectedNodes
				// repeats this scan before it joins.
				LECPolySegment firstPolySegment = null;
				LECPolySegment lastPolySegment = null;
				LECSegment lastSegment = null;
				foreach (var polySegment in PolySegmentList)
				{
					if (polySegment.SelectedNodeCount > 1)
					{
						// Only work with one selected node per vector.
						return false;
					}

					// A single selected node that is neither first nor last in its contour sets
					// neither reference and is passed over.
					if (polySegment.SelectedNodeCount == 1)
					{
						lastSegment = polySegment.GetSelectedSegment();
						if (lastSegment == null)
						{
							// There may be with more than one selected node in this vector.
							return false;
						}

						if (firstPolySegment != null && lastPolySegment != null)
						{
							// More than one vector has exactly one selected node.
							return false;
						}

						if (polySegment.IsFirst(lastSegment))
						{
							// Selected node at the beginning of this vector.
							if (firstPolySegment != null)
							{
								// More than one vector has a
								// selected node at the beginning.
								return false;
							}

							firstPolySegment = polySegment;
						}
						else if (polySegment.IsLast(lastSegment))
						{
							// Selected node at the end of this vector.
							if (lastPolySegment != null)
							{
								// More than one vector has a
								// selected node at the end.
								return false;
							}

							lastPolySegment = polySegment;
						}
					}
				}

				// A join needs both ends; a start node alone, or an end node alone, returns false.
				if (firstPolySegment == null || lastPolySegment == null)
				{
					return false;
				}

				return true;
			}
		}

		[Browsable(false)]
		internal bool SelectedNodesCanBeCoincident
		{
			get
			{
				var selected = 0;
				foreach (var polySegment in this.PolySegmentList)
				{
					// Any selected inflection node blocks the action, even when several other
					// nodes are selected.
					if (polySegment.SelectedSegmentList.Any(n => n.PowerRampType == LECSegment.SegmentPowerRampType.Inflection))
					{
						return false;
					}

					selected += polySegment.SelectedNodeCount;
				}

				// At least two selected nodes are needed across all contours; they may be in the
				// same contour or in different ones.
				if (selected > 1)
				{
					return true;
				}

				return false;
			}
		}

		[Browsable(false)]
		internal bool SelectedNodesAreDefaultType
		{
			get
			{
				// With no selected nodes the loop finds nothing and the property returns true; the
				// lead-in and lead-out checks below behave the same way.
				foreach (LECPolySegment polySegment in this.PolySegmentList)
				{
					foreach (LECSegment segment in polySegment.SelectedSegmentList)
					{
						if (segment.LeadInOutType != LECSegment.SequenceLeadInOutType.Default)
						{
							return false;
						}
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
				foreach (var polySegment in this.PolySegmentList)
				{
					foreach (var segment in polySegment.SelectedSegmentList)
					{
						if (!segment.IsLeadIn)
						{
							return false;
						}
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
				foreach (var polySegment in this.PolySegmentList)
				{
					foreach (var segment in polySegment.SelectedSegmentList)
					{
						if (!segment.IsLeadOut)
						{
							return false;
						}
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
				return _selectedNodes;
			}
		}

		/// <summary>
		/// There is one set per mark and it is never replaced. StashPowerStateNodes and
		/// RestorePowerStateNodes copy it before they change the selection.
		/// </summary>
		private readonly HashSet<LECSegment> _selectedNodes = new HashSet<LECSegment>();

		#endregion
	}
}
