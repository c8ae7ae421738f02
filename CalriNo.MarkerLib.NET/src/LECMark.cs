/*
 * Edits the vector nodes of a mark object and keeps its bounding data in line with them. The
 * geometry lives in polySegmentList, where the first poly segment carries four corner segments
 * with the RECT-family opcodes. Most edits finish by writing new extents into those corners and
 * rebuilding boundingRectangle. Power-ramp and lead nodes depend on position, so OffsetNodes
 * removes them with StashPowerStateNodes, moves the geometry, and reinserts them at the same path
 * distances with RestorePowerStateNodes; both use the _stashSegments list. Other members turn
 * outline triples into an array vector pattern, rebuild pen parameters from SELECT_PEN opcodes,
 * keep an outline backup and hold the cached drawing pens.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.ComponentModel;
using System.Linq;

using MarkLib;
using M3D;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;
using CalriNo.SolbeLia;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
	public partial class LECMark : LECBaseFPGA, IDisposable
	{
		#region Fields

		private Matrix identityMatrix = new Matrix();
		internal PenCacheObject penCache = new PenCacheObject();
		protected Brush disabledHandleBrush = Brushes.Gray;
		protected Brush handleBrush = Brushes.Black;
		private Font cellIndexFont = null;
		private Brush arrayIndexBrush = null;

		protected BoundingRectF drawingBoundingRect;
		/// <summary>
		/// Replaced rather than changed in place by updateBoundingRect, the node edits and
		/// SetVectors; the BoundingRectangle property reads it.
		/// </summary>
		protected BoundingRectF boundingRectangle = new BoundingRectF();

		private LocationOrigin2D locationOrigin = LocationOrigin2D.lo_TopLeft;
		private ObjLocation objectLocation = new ObjLocation(0.0, 0.0);
		private bool lockAspectRatio;
		private ImageMirror objectMirror = ImageMirror.im_None;
		private bool markOutline = true;
		private bool usePens;
		private MarkParametersCollection penParametersCollection;
		internal OutlinePassCollection outlinePassCollection;
		private bool markFill = false;
		private bool markFillFirst = false;
		internal FillPassCollection fillPassCollection;
		private bool markFrame = true;
		private bool markInArray = true;
		internal ArrayCellCollection arrayCellCollection;
		private bool showArrayPreviewIndex = true;
		private Color arrayPreviewIndexColor = Color.MediumBlue;
		private bool motfEnableBeginResetJump = false;
		private float motfObjectSpacing;
		private int motfResetJumpDelay = 100;
		private bool motfCharReset = false;
		private float motfCharacterSpacing;
		private int motfCharResetJumpDelay = 100;
		private MotorProfile motorSettingsProfile;
		protected RuntimeUpdateMode runtimeUpdateMode = RuntimeUpdateMode.um_UpdateFirstThenMark;
		protected bool runtimeUIUpdate = false;
		private bool hasFrame = false;

		protected float[] outlineList;
		protected float[] outlineDisplayList;
		/// <summary>
		/// Only BackupOutlineList fills this and RestoreBackupOutlineList consumes it; null means
		/// no backup is held.
		/// </summary>
		protected float[] outlineBackupList;

		private float[] fillDisplayList;

		private int leadinXJump;
		private int leadinYJump;
		private int leadinZJump;
		private int motfBeginResetXJump;
		private int motfBeginResetYJump;
		private int motfBeginResetZJump;
		private bool motfEnableEndResetJump = false;
		private int motfEndResetXJump;
		private int motfEndResetYJump;
		private int motfEndResetZJump;
		private int motfWaitForCount = 0;
		private int motfCharWaitForCount = 0;

		private double[] affineTransformArray;

		/// <summary>
		/// Index 0 holds the corner segments read by GetBoundingSegments; DeleteNodes always keeps
		/// that entry and only edits the others.
		/// </summary>
		internal List<LECPolySegment> polySegmentList = new List<LECPolySegment>();
		/// <summary>
		/// Holds references to the copied poly segments; the cloning happens at paste time.
		/// </summary>
		internal List<LECPolySegment> polySegmentClipboardList = new List<LECPolySegment>();

		[Browsable(false)]
		private LECSegment intersectionHintSegment;

		#endregion

		#region Array Vector List Generation

		/// <summary>
		/// Reused across calls to BuildPatternList and cleared at the start of each call.
		/// </summary>
		private List<MarkLib.CMark> vectorPatternList = new List<CMark>();

		private LECResponse BuildPatternList(float[] vectors)
		{
			// A null vector list returns FileIO without touching the pattern list.
			if (vectors == null) return LECResponse.FileIO;

			vectorPatternList.Clear();
			
			MarkLib.CMark mark = null;
			int count = 0;

			count = vectors.Length;
			// The vectors are read as triples of opcode, X and Y, so the length must be a multiple
			// of three.
			for (int i = 0; i < count; i += 3)
			{
				mark = null;
				switch ((WinLaseOpcodes)(int)vectors[i])
				{
					case WinLaseOpcodes.WINLASE_OPCODE_JUMP_TO:
					{
						// The coordinates are divided by 1000; a triple of jump, 2500, -1000
						// becomes the point (2.5, -1.0, 0).
						mark = new CMark(new CVector(vectors[i + 1] / 1000d, vectors[i + 2] / 1000d, 0));
						// A jump gets the JUMP attribute only when the job shows jumps; otherwise
						// it is recorded with the OFF attribute.
						if (parentJob.ShowJumps)
						{
							mark.attribute = MarkAttribute.MARK_ATTR_JUMP;
						}
						else
						{
							mark.attribute = MarkAttribute.MARK_ATTR_OFF;
						}

						vectorPatternList.Add(mark);
						break;
					}

					// All four line-to opcodes are treated alike and become ON points.
					case WinLaseOpcodes.WINLASE_OPCODE_LINE_TO_Z:
					case WinLaseOpcodes.WINLASE_OPCODE_LINE_TO_7BIT:
					case WinLaseOpcodes.WINLASE_OPCODE_LINE_TO_20BIT:
					case WinLaseOpcodes.WINLASE_OPCODE_LINE_TO_14BIT:
					{
						mark = new CMark(new CVector(vectors[i + 1] / 1000d, vectors[i + 2] / 1000d, 0));
						mark.attribute = MarkAttribute.MARK_ATTR_ON;
						vectorPatternList.Add(mark);
						break;
					}

					// A target-reached entry records its position with the OFF attribute. Opcodes
					// not listed in this switch add nothing to the pattern.
					case WinLaseOpcodes.WINLASE_OPCODE_TARGET_REACHED:
					{
						mark = new CMark(new CVector(vectors[i + 1] / 1000d, vectors[i + 2] / 1000d, 0));
						mark.attribute = MarkAttribute.MARK_ATTR_OFF;
						vectorPatternList.Add(mark);
						break;
					}
				}
			}

			// The job's containing control must be a JobContainer; the result of its
			// Add2DVectorPattern call is returned as this method's result.
			return (ParentJob.ContainingControl as JobContainer).Add2DVectorPattern(vectorPatternList);
		}

		#endregion

		#region Vector Node Editing

		internal bool StashPowerStateNodes()
		{
			// A non-empty stash means an earlier stash has not been restored yet, so nothing is
			// stashed twice.
			if (_stashSegments.Count > 0)
			{
				return false;
			}

			// Returns false when no contour has inflection nodes, even if leads exist; OffsetNodes
			// then skips the restore.
			if (polySegmentList.All(ps => ps.PowerInflectionNodeCount == 0))
			{
				return false;
			}

			bool returnVal;
			try
			{
				// Runs as one bulk operation; EndBulkOperation in the finally block runs even if
				// an exception ends the work partway.
				ParentJob.BeginBulkOperation();

				// The current selection is saved and cleared, so only the stashed nodes are
				// selected when DeleteSelectedNodes runs. The saved selection is put back at the
				// end.
				var restoreSelectedSegments = new List<LECSegment>(SelectedNodes);
				foreach (var s in restoreSelectedSegments)
				{
					s.ParentPolySegment.SelectSegment(s, false);
				}

				LECSegment segment = null;
				for (int i = 0; i < polySegmentList.Count; i++)
				{
					var polySeg = polySegmentList[i];

					// Find lead in start and distance.
					double distance = 0;
					int index = 0;
					// A lead-in is measured from its start through every Continue_Lead segment,
					// and the last lead segment reached is the node selected for deletion.
					if (polySeg.SegmentList[0].LeadInOutType == LECSegment.SequenceLeadInOutType.Begin_Lead_In)
					{
						segment = polySeg.SegmentList[0];
						var leadInStash = new NodeStash
						{
							distance = 0,
							parent = polySeg,
							segment = segment,
						};

						// The first segment after the chain that is not Continue_Lead is also
						// added and becomes the selected node. For example, Continue_Lead lengths
						// 2 and 2 followed by a segment of length 1 give a distance of 5.
						do
						{
							index++;
							segment = polySeg.SegmentList[index];
							leadInStash.distance += segment.Length;
						} while (polySeg.SegmentList[index].LeadInOutType == LECSegment.SequenceLeadInOutType.Continue_Lead);

						_stashSegments.Add(leadInStash);
						polySeg.SelectSegment(segment, true);
					}

					// Skip the first segment.
					index = 1;

					// Find the other nodes and distances.
					for (; index < polySeg.SegmentList.Count; index++)
					{
						segment = polySeg.SegmentList[index];
						// Begin_Lead_Out resets the running distance. An End_Lead_Out is therefore
						// stored as its distance from that reset point, while inflections before
						// it keep their distance from segment 1.
						if (segment.LeadInOutType == LECSegment.SequenceLeadInOutType.Begin_Lead_Out)
						{
							// Skip the beginning lead out.
							distance = 0;
							continue;
						}

						// The distance accumulates from segment 1 onward, including any lead-in
						// segments. For example, lengths 5, then 3 (an inflection), then 4 (an
						// inflection) stash the distances 8 and 12.
						distance += segment.Length;
						if (segment.PowerRampType == LECSegment.SegmentPowerRampType.Inflection
							|| segment.LeadInOutType == LECSegment.SequenceLeadInOutType.End_Lead_Out)
						{
							_stashSegments.Add(new NodeStash
							{
								distance = distance,
								parent = polySeg,
								segment = segment,
							});
							polySeg.SelectSegment(segment, true);
						}
					}
				}

				// Removes every node selected above in one pass, then reselects the nodes that
				// were selected on entry.
				DeleteSelectedNodes();
				foreach (var s in restoreSelectedSegments)
				{
					s.ParentPolySegment.SelectSegment(s, true);
				}

				returnVal = true;
			}
			finally
			{
				ParentJob.EndBulkOperation();
			}

			return returnVal;
		}

		internal void RestorePowerStateNodes()
		{
			// With nothing stashed there is nothing to restore, so a second call does nothing.
			if (_stashSegments.Count == 0)
			{
				return;
			}

			try
			{
				ParentJob.BeginBulkOperation();

				var restoreSelectedSegments = new List<LECSegment>(SelectedNodes);

				foreach (var stash in _stashSegments)
				{
					var parentSegment = stash.parent;
					// The selection is cleared for each stash entry because the lead-in and
					// lead-out adders fall back to IntersectionHintSegment only when no node is
					// selected.
					ClearSelection();

					if (stash.segment.LeadInOutType == LECSegment.SequenceLeadInOutType.Begin_Lead_In)
					{
						// Lead In.
						parentSegment.GetPointAtDistanceFromEnd(stash.distance, out var intersectionSegment, out var leadInPosition, false);
						// The lead-in distance is measured back from the path end. If no segment
						// is found, the path is now shorter than the stored lead-in and the whole
						// restore stops with an exception.
						if (intersectionSegment == null)
						{
							throw new InvalidOperationException("Mark Resized too small for lead in.");
						}

						intersectionSegment.IntersectionHint = leadInPosition;
						IntersectionHintSegment = intersectionSegment;
						// On success the new lead-in is segment 0, which receives the stashed
						// target power.
						if (AddLeadInAtSelectedSegment())
						{
							var segment = parentSegment.SegmentList[0];
							segment.TargetPercentPower = stash.segment.TargetPercentPower;
						}

						continue;
					}

					parentSegment.GetPointAtDistanceFromBeginning(stash.distance, out var secondarySegment, out var position, false);
					// If no point is found, an inflection is simply dropped, while a lead-out
					// stops the restore like the lead-in case.
					if (secondarySegment == null)
					{
						if (stash.segment.LeadInOutType == LECSegment.SequenceLeadInOutType.End_Lead_Out)
						{
							throw new InvalidOperationException("Mark Resized too small for lead out.");
						}

						continue;
					}

					// The hint segment is set first so that the lead-out or ramp node is inserted
					// at the recovered position.
					secondarySegment.IntersectionHint = position;
					IntersectionHintSegment = secondarySegment;
					if (stash.segment.LeadInOutType == LECSegment.SequenceLeadInOutType.End_Lead_Out)
					{
						// Lead out.
						if (AddLeadOutAtSelectedSegment())
						{
							// Set the last segment target power.
							var segment = parentSegment.SegmentList.Last();
							segment.TargetPercentPower = stash.segment.TargetPercentPower;
						}
					}
					else
					{
						// Just an inflection.
						AddPowerRampNodeAtIntersectionHint();
						// The hint segment takes the stashed power after the insert. Inside the
						// bulk operation the ramp parse is skipped by the insert, so it is done
						// once per contour below.
						secondarySegment.TargetPercentPower = stash.segment.TargetPercentPower;
					}
				}

				// Each parent contour is parsed once, however many nodes it got back.
				var distinct = _stashSegments.Select(s => s.parent).Distinct();
				foreach (var p in distinct)
				{
					p.ParseNodesForPowerRampProperties();
				}

				_stashSegments.Clear();
				ClearSelection();
				foreach (var s in restoreSelectedSegments)
				{
					s.ParentPolySegment.SelectSegment(s, true);
				}

				// The inspector is pointed back at the nodes that were selected originally.
				LECLibrary.Instance.PropertyInspectorBrowseObjects(this, restoreSelectedSegments.ToArray());
			}
			finally
			{
				// Clearing here as well means an exception during the restore does not leave an
				// old stash that would block the next StashPowerStateNodes.
				_stashSegments.Clear();
				ParentJob.EndBulkOperation();
			}
		}

		internal void OffsetNodes(PointD worldOffset)
		{
			// Power and lead nodes are taken out before the move and put back at the same path
			// distances afterwards, so they follow the moved path.
			bool returnPowerState = StashPowerStateNodes();

			//Update BoundingRect
			double left = boundingRectangle.Left;
			double top = boundingRectangle.Top;
			double right = boundingRectangle.Right;
			double bottom = boundingRectangle.Bottom;

			// The extents start from the current rectangle and only grow, so moving a node inward
			// does not shrink the bounds here.
			foreach (LECSegment segment in SelectedNodes)
			{
				segment.OffsetLineEnd(worldOffset);

				switch (segment.OpCode)
				{
					case WinLaseOpcodes.WINLASE_OPCODE_JUMP_TO:
					case WinLaseOpcodes.WINLASE_OPCODE_LINE_TO_Z:
					case WinLaseOpcodes.WINLASE_OPCODE_LINE_TO_7BIT:
					case WinLaseOpcodes.WINLASE_OPCODE_LINE_TO_20BIT:
					case WinLaseOpcodes.WINLASE_OPCODE_LINE_TO_14BIT:
					case WinLaseOpcodes.WINLASE_OPCODE_TARGET_REACHED:
					case WinLaseOpcodes.WINLASE_OPCODE_POLYGON_CENTER:
					{
						left = Math.Min(segment.LineEnd.X, left);
						// top takes the larger Y and bottom the smaller, so a larger Y is treated
						// as higher.
						top = Math.Max(segment.LineEnd.Y, top);
						right = Math.Max(segment.LineEnd.X, right);
						bottom = Math.Min(segment.LineEnd.Y, bottom);
						break;
					}
				}
			}

			updateBoundingRect(left, top, right, bottom); //left, top, right, bottom (world)

			if (returnPowerState)
			{
				// The restore runs only when this call made the stash.
				RestorePowerStateNodes();
			}
		}

		internal void SlideNodes(PointD worldOffset, Matrix convertWorldToScreenMatrix)
		{
			// Sliding applies to exactly one selected node; with zero or several selected, nothing
			// changes.
			if (SelectedNodes.Count != 1)
			{
				// Slide only one node at a time.
				return;
			}

			var seg = SelectedNodes.First();
			switch (seg.OpCode)
			{
				// The four corner segments of the bounding rectangle are never slid.
				case WinLaseOpcodes.WINLASE_OPCODE_RECT:
				case WinLaseOpcodes.WINLASE_OPCODE_LSW_RECT:
				case WinLaseOpcodes.WINLASE_OPCODE_RECT_RIGHT:
				case WinLaseOpcodes.WINLASE_OPCODE_LSW_RECT_RIGHT:
					// These are not movable nodes.
					return;
			}

			var p = seg.ParentPolySegment;
			var segPrevious = p.GetSegment(seg.PolySegmentIndex - 1);
			var segNext = p.GetSegment(seg.PolySegmentIndex + 1);
			// A previous neighbour that is a lead segment or a jump is not a candidate to slide
			// onto.
			if (segPrevious != null
				&& (segPrevious.LeadInOutType != LECSegment.SequenceLeadInOutType.Default
					|| segPrevious.OpCode == WinLaseOpcodes.WINLASE_OPCODE_JUMP_TO))
			{
				// This is a lead in or lead out segment.
				segPrevious = null;
			}

			// A next neighbour that is part of a lead (a continuing lead or a lead-out end) is
			// also excluded.
			if (segNext != null
				&& (segNext.LeadInOutType == LECSegment.SequenceLeadInOutType.End_Lead_Out
					|| segNext.LeadInOutType == LECSegment.SequenceLeadInOutType.Continue_Lead))
			{
				// This is a lead in or lead out segment.
				segNext = null;
			}

			// Store original slide hint.
			if (seg.SlideHint == null)
			{
				// The hint starts at the node's own begin point and then adds each offset, so
				// repeated calls during one drag are measured from the first position.
				seg.SlideHint = seg.LineBegin;
			}

			var newSlideHint = seg.SlideHint + worldOffset;
			var closestPoint = new PointD(0, 0);
			var closestPointNext = new PointD(0, 0);
			var hitIntersectionDistance = double.MaxValue;
			// A node of zero length has no line of its own, so the hint goes to whichever
			// neighbour line is closer. When both distances stay at MaxValue and segNext is null,
			// the hint stays on this node.
			if (seg.Length == 0)
			{
				// Choose the closest segment.
				double distance = double.MaxValue;
				double distanceNext = double.MaxValue;
				if (segPrevious != null)
				{
					lecmath.DistanceToLine(newSlideHint, segPrevious.LineBegin,
						segPrevious.LineEnd, ref distance, ref closestPoint);
				}

				if (segNext != null)
				{
					lecmath.DistanceToLine(newSlideHint, segNext.LineBegin,
						segNext.LineEnd, ref distanceNext, ref closestPointNext);
				}

				// A tie, including both distances at MaxValue, goes to the next neighbour when one
				// exists.
				if (distance < distanceNext)
				{
					changeSlideSegment(ref seg, segPrevious, closestPoint);
				}
				else if (segNext != null)
				{
					changeSlideSegment(ref seg, segNext, closestPointNext);
				}
			}
			else
			{
				// Determine how close the hit is to this node's line.
				var hit = lecmath.DistanceToLine(newSlideHint, seg.LineBegin,
					seg.LineEnd, ref hitIntersectionDistance, ref closestPoint);
				// LinePointAHit keeps this node and moves the hint to the closest point on its
				// line. LinePointBHit moves the selection to the previous neighbour at its
				// LineEnd, and LinesDoNotIntersect moves it to the next neighbour at its LineEnd.
				// Any other result leaves the hint unchanged.
				switch (hit)
				{
					case IntersectionType.LinePointAHit:
						// Set the intersection hint by looking at this segment.
						seg.SlideHint = new PointD(closestPoint);
						break;

					case IntersectionType.LinePointBHit:
						if (segPrevious == null)
						{
							break;
						}

						changeSlideSegment(ref seg, segPrevious, segPrevious.LineEnd);
						break;

					case IntersectionType.LinesDoNotIntersect:
						// Hint the next segment.
						if (segNext == null)
						{
							break;
						}

						changeSlideSegment(ref seg, segNext, segNext.LineEnd);
						break;
				}
			}

			// Constrict slide hints to existing node positions.
			var slideHintRadius = LECSegment.LargeHandleSize.Width;
			// Snapping is measured in screen pixels, so the LargeHandleSize.Width tolerance is the
			// same at every zoom. By this point seg may already be a neighbour chosen by the
			// switch above.
			var tmp = new Point();
			drawingutils.WorldPointToScreenPoint(convertWorldToScreenMatrix, seg.SlideHint.X, seg.SlideHint.Y, ref tmp);
			var screenPoint = new PointD(tmp.X, tmp.Y);

			// Check proximity to this node.
			drawingutils.WorldPointToScreenPoint(convertWorldToScreenMatrix, seg.LineBegin.X, seg.LineBegin.Y, ref tmp);
			var screenPointThis = new PointD(tmp.X, tmp.Y);
			// When the hint is within the radius of the node's begin point, it snaps there and the
			// end point is not checked.
			if (lecmath.Length(screenPoint, screenPointThis) < slideHintRadius)
			{
				// Close enough to this node.
				seg.SlideHint = new PointD(seg.LineBegin);
				return;
			}

			// Check proximity to the next node.
			drawingutils.WorldPointToScreenPoint(convertWorldToScreenMatrix, seg.LineEnd.X, seg.LineEnd.Y, ref tmp);
			var screenPointNext = new PointD(tmp.X, tmp.Y);
			if (lecmath.Length(screenPoint, screenPointNext) < slideHintRadius)
			{
				// Close enough to the next node.
				seg.SlideHint = new PointD(seg.LineEnd);
			}
		}

		private static void changeSlideSegment(ref LECSegment currentSegment, LECSegment newSegment, PointD newSlideHint)
		{
			// Clears the old node's hint, moves the selection to the new segment, gives that
			// segment the hint, and updates the caller's variable through ref.
			var parentPolySegment = currentSegment.ParentPolySegment;
			currentSegment.SlideHint = null;
			parentPolySegment.SelectSegment(currentSegment, false);
			parentPolySegment.SelectSegment(newSegment, true);
			newSegment.SlideHint = newSlideHint;
			currentSegment = newSegment;
		}

		internal void UpdateBoundingRect()
		{
			// The extents start at zero rather than at the first point, so the result always
			// contains the origin; points with X from 5 to 10 give left 0 and right 10.
			double left = 0;
			double top = 0;
			double right = 0;
			double bottom = 0;

			foreach (LECPolySegment polySegment in polySegmentList)
			{
				foreach (LECSegment segment in polySegment.SegmentList)
				{
					switch (segment.OpCode)
					{
						// Only positioning opcodes are counted; the corner segments are left out
						// so their old values do not feed back into the result.
						case WinLaseOpcodes.WINLASE_OPCODE_JUMP_TO:
						case WinLaseOpcodes.WINLASE_OPCODE_LINE_TO_Z:
						case WinLaseOpcodes.WINLASE_OPCODE_LINE_TO_7BIT:
						case WinLaseOpcodes.WINLASE_OPCODE_LINE_TO_20BIT:
						case WinLaseOpcodes.WINLASE_OPCODE_LINE_TO_14BIT:
						case WinLaseOpcodes.WINLASE_OPCODE_TARGET_REACHED:
						case WinLaseOpcodes.WINLASE_OPCODE_POLYGON_CENTER:
						{
							left = Math.Min(segment.LineEnd.X, left);
							top = Math.Max(segment.LineEnd.Y, top);
							right = Math.Max(segment.LineEnd.X, right);
							bottom = Math.Min(segment.LineEnd.Y, bottom);
							break;
						}
					}
				}
			}

			updateBoundingRect(left, top, right, bottom); //left, top, right, bottom (world)
		}

		private void updateBoundingRect(double left, double top, double right, double bottom)
		{
			LECSegment leftbottom, lefttop, rightbottom, righttop; //order by position
			// Requires the first poly segment to hold all four corner segments.
			GetBoundingSegments(out leftbottom, out lefttop, out rightbottom, out righttop);

			// The corners are written as left-bottom, left-top, right-bottom and right-top from
			// the same four extents, and the float rectangle is then rebuilt from those extents.
			leftbottom.LineEnd.X = left;
			leftbottom.LineEnd.Y = bottom;
			lefttop.LineEnd.X = left;
			lefttop.LineEnd.Y = top;
			rightbottom.LineEnd.X = right;
			rightbottom.LineEnd.Y = bottom;
			righttop.LineEnd.X = right;
			righttop.LineEnd.Y = top;

			boundingRectangle = new BoundingRectF(
				(float)left,
				(float)top,
				(float)right,
				(float)bottom);
		}

		internal bool AddVectorNodeAtIntersectionHint()
		{
			if (IntersectionHintSegment == null)
			{
				return false;
			}

			// Returns false without side effects when there is no hint or the poly segment does
			// not insert a node.
			var newSegment = IntersectionHintSegment.ParentPolySegment.InsertAfterIntersectionHint(IntersectionHintSegment);
			if (newSegment == null)
			{
				return false;
			}

			// The hint segment is then given the default lead type and no power ramp and shown in
			// the inspector. The hint is cleared so it cannot be used twice.
			IntersectionHintSegment.LeadInOutType = LECSegment.SequenceLeadInOutType.Default;
			IntersectionHintSegment.PowerRampType = LECSegment.SegmentPowerRampType.None;
			LECLibrary.Instance.PropertyInspectorBrowseObjects(this, new object[] { IntersectionHintSegment });
			IntersectionHintSegment = null;

			return true;
		}

		internal bool AddPowerRampNodeAtIntersectionHint()
		{
			if (IntersectionHintSegment == null)
			{
				return false;
			}

			var parentPolySegment = IntersectionHintSegment.ParentPolySegment;
			if (parentPolySegment.InsertAfterIntersectionHint(IntersectionHintSegment) == null)
			{
				return false;
			}

			IntersectionHintSegment.LeadInOutType = LECSegment.SequenceLeadInOutType.Default;
			// This is the same insert as a plain vector node, except that the hint segment becomes
			// an inflection node.
			IntersectionHintSegment.PowerRampType = LECSegment.SegmentPowerRampType.Inflection;

			// Inside a bulk operation the ramp parse and inspector update are left to the caller,
			// as RestorePowerStateNodes does once all inserts are done.
			if (!parentJob.RunningBulkOperation)
			{
				parentPolySegment.ParseNodesForPowerRampProperties();
				LECLibrary.Instance.PropertyInspectorBrowseObjects(this, new object[] { IntersectionHintSegment });
			}

			IntersectionHintSegment = null;

			return true;
		}

		internal LECSegment AddNodeAtSlideHintSegment(LECSegment originalSegment, ref LECSegment slideHintSegment)
		{
			// A slide hint set by SlideNodes is required; without one, nothing is inserted.
			if (slideHintSegment.SlideHint == null)
			{
				return null;
			}

			// slideHintSegment is passed by ref, so the insert can replace it. The lead, ramp and
			// power values below are copied onto whatever segment it refers to after the call.
			var newSegment = slideHintSegment.ParentPolySegment.InsertAfterSlideHint(ref slideHintSegment);
			if (newSegment == null)
			{
				return null;
			}

			slideHintSegment.LeadInOutType = originalSegment.LeadInOutType;
			slideHintSegment.PowerRampType = originalSegment.PowerRampType;
			slideHintSegment.TargetPercentPower = originalSegment.TargetPercentPower;
			LECLibrary.Instance.PropertyInspectorBrowseObjects(this, new object[] { slideHintSegment });
			// The hint is cleared and the newly inserted segment is returned.
			slideHintSegment.SlideHint = null;

			return newSegment;
		}

		internal bool AddLeadInAtSelectedSegment()
		{
			LECSegment firstSegment = null;
			// With nothing selected, the intersection hint is the anchor. With one selected node,
			// that node is the anchor unless it is a JUMP_TO. Two or more selected nodes return
			// false.
			if (SelectedNodes.Count == 0)
			{
				// Attempt to add a lead in based on the intersection hint.
				if (IntersectionHintSegment == null)
				{
					return false;
				}

				firstSegment = IntersectionHintSegment;
			}
			else if (SelectedNodes.Count == 1)
			{
				// Check for valid node selection.
				firstSegment = SelectedNodes.First();
				if (firstSegment.OpCode == WinLaseOpcodes.WINLASE_OPCODE_JUMP_TO)
				{
					// Can't add lead in to this first node.
					return false;
				}

			}
			else
			{
				// Cannot add lead in with more than one selected node.
				return false;
			}

			// Check for existing lead in.
			if (firstSegment.ParentPolySegment.HasLeadIn)
			{
				// A node selected within a lead segment could cause multiple lead in vectors which is not allowed.
				return false;
			}

			// A contour that already has a lead-in was refused above, so each contour has at most
			// one. The returned lead segment is selected and shown in the inspector.
			var leadInIndex = firstSegment.ParentPolySegment.AddLeadInAtSegment(firstSegment);
			if (leadInIndex == null)
			{
				return false;
			}

			firstSegment.ParentPolySegment.SelectSegment(leadInIndex, true);
			LECLibrary.Instance.PropertyInspectorBrowseObjects(this, leadInIndex.ParentPolySegment.SelectedSegmentList.ToArray());
			// The hint is cleared only on success; a failed attempt keeps it.
			IntersectionHintSegment = null;
			return true;
		}

		internal bool AddLeadOutAtSelectedSegment()
		{
			// Mirrors AddLeadInAtSelectedSegment, using HasLeadOut and AddLeadOutAtSegment
			// instead.
			LECSegment firstSegment = null;
			if (SelectedNodes.Count == 0)
			{
				// Attempt to add a lead out based on the intersection hint.
				if (IntersectionHintSegment == null)
				{
					return false;
				}

				firstSegment = IntersectionHintSegment;
			}
			else if (SelectedNodes.Count == 1)
			{
				// Check for valid node selection.
				firstSegment = SelectedNodes.First();
				if (firstSegment.OpCode == WinLaseOpcodes.WINLASE_OPCODE_JUMP_TO)
				{
					// Can't add lead out to this first node.
					return false;
				}

			}
			else
			{
				// Cannot add lead out with more than one selected node.
				return false;
			}

			// Check for existing lead out.
			if (firstSegment.ParentPolySegment.HasLeadOut)
			{
				// A node selected within a lead segment could cause multiple lead out vectors which is not allowed.
				return false;
			}

			var leadOutIndex = firstSegment.ParentPolySegment.AddLeadOutAtSegment(firstSegment);
			if (leadOutIndex == null)
			{
				return false;
			}

			firstSegment.ParentPolySegment.SelectSegment(leadOutIndex, true);
			LECLibrary.Instance.PropertyInspectorBrowseObjects(this, leadOutIndex.ParentPolySegment.SelectedSegmentList.ToArray());
			IntersectionHintSegment = null;

			return true;
		}

		internal bool CopySelectedPolySegmentsToClipboard()
		{
			// Every copy replaces the clipboard with the fully selected poly segments themselves,
			// not clones; partly selected contours are skipped.
			polySegmentClipboardList.Clear();
			foreach (var ps in polySegmentList)
			{
				if (ps.SelectionState == LECPolySegment.NodeSelectionState.All)
				{
					polySegmentClipboardList.Add(ps);
				}
			}

			return true;
		}

		internal bool PastePolySegmentsFromClipboard()
		{
			// Existing selections are cleared so that only the pasted copies end up selected.
			foreach (var ps in PolySegmentList)
			{
				ps.DeselectAll();
			}

			foreach (var ps in polySegmentClipboardList)
			{
				// Each paste clones again, so pasting twice adds two independent sets. Both
				// clipboard methods always return true.
				var psCopy = ps.Clone();
				psCopy.Selected = true;
				PolySegmentList.Add(psCopy);
			}

			return true;
		}

		internal bool BreakApartSelectedNodes()
		{
			LECSegment firstSegment;
			LECSegment secondSegment = null;

			List<LECPolySegment> breakApartList = new List<LECPolySegment>();
			List<LECPolySegment> newList = new List<LECPolySegment>();
			object[] segmentsToSelect = null;
			foreach (LECPolySegment polySegment in polySegmentList)
			{
				newList.Add(polySegment);
				if (polySegment.SelectionState != LECPolySegment.NodeSelectionState.None)
				{
					firstSegment = null;
					secondSegment = null;

					// secondSegment ends up as the last selected segment after the first one, so a
					// run of selected nodes is broken between its two ends. With a single selected
					// node it stays null.
					foreach (LECSegment segment in polySegment.SegmentList)
					{
						if (segment.Selected)
						{
							if (firstSegment == null)
							{
								firstSegment = segment;
							}
							else
							{
								secondSegment = segment;
							}
						}
					}
					if (firstSegment != null)
					{
						firstSegment.ParentPolySegment.BreakApart(firstSegment, secondSegment, ref breakApartList);
						foreach (LECPolySegment polySegment2 in breakApartList)
						{
							newList.Add(polySegment2);
						}

						// When the break gives two pieces, the whole first piece goes to the
						// inspector; otherwise only its first segment does. When several contours
						// are broken, the last one decides.
						if (breakApartList.Count == 2)
						{
							segmentsToSelect = breakApartList[0].SegmentList.ToArray();
						}
						else
						{
							segmentsToSelect = new object[] { breakApartList[0].SegmentList[0] };
						}

						ClearPolySegmentList(breakApartList);
					}
				}
			}

			// The object's list is emptied and then refilled from newList in the original order,
			// with each contour's pieces placed after it.
			ClearPolySegmentList(polySegmentList);
			foreach (LECPolySegment polySegment in newList)
			{
				polySegmentList.Add(polySegment);
			}

			LECLibrary.Instance.PropertyInspectorBrowseObjects(this, segmentsToSelect);

			return true;
		}

		internal bool BreakOutSelectedNodes(ref List<LECPolySegment> newObjectPolySegments)
		{
			LECSegment firstSegment;
			LECSegment secondSegment = null;

			List<LECPolySegment> breakApartList = new List<LECPolySegment>();
			List<LECPolySegment> newList = new List<LECPolySegment>();
			foreach (LECPolySegment polySegment in polySegmentList)
			{
				// Unselected contours stay. Fully selected ones are cloned into
				// newObjectPolySegments and are not kept in this object. A partly selected contour
				// is split between its first and last selected nodes; piece 0 is cloned out and
				// piece 1 stays.
				if (polySegment.SelectionState == LECPolySegment.NodeSelectionState.None)
				{
					newList.Add(polySegment);
				}
				else if (polySegment.SelectionState == LECPolySegment.NodeSelectionState.All)
				{
					LECPolySegment newPolySeg = polySegment.Clone();
					newObjectPolySegments.Add(newPolySeg);
				}
				else if (polySegment.SelectionState == LECPolySegment.NodeSelectionState.Partial)
				{
					newList.Add(polySegment);

					firstSegment = null;
					secondSegment = null;

					foreach (LECSegment segment in polySegment.SegmentList)
					{
						if (segment.Selected)
						{
							if (firstSegment == null)
							{
								firstSegment = segment;
							}
							else
							{
								secondSegment = segment;
							}
						}
					}

					// A partial selection of only one node splits nothing.
					if ((firstSegment != null) && (secondSegment != null))
					{
						firstSegment.ParentPolySegment.BreakApart(firstSegment, secondSegment, ref breakApartList);

						newObjectPolySegments.Add(breakApartList[0].Clone());
						newList.Add(breakApartList[1]);
						ClearPolySegmentList(breakApartList);
					}
				}
			}

			ClearPolySegmentList(polySegmentList);
			polySegmentList.AddRange(newList);

			LECSegment leftbottom = null;
			LECSegment lefttop = null;
			LECSegment rightbottom = null;
			LECSegment righttop = null;
			double left = 0;
			double top = 0;
			double right = 0;
			double bottom = 0;
			// Here the extents are seeded from the first positioning point, unlike
			// UpdateBoundingRect, so the rectangle fits the remaining geometry exactly.
			bool first = true;
			foreach (LECPolySegment polySegment in PolySegmentList)
			{
				foreach (LECSegment segment in polySegment.SegmentList)
				{
					switch (segment.OpCode)
					{
						// The corner segments are collected in the same scan so their end points
						// can be rewritten afterwards.
						case WinLaseOpcodes.WINLASE_OPCODE_RECT:
							leftbottom = segment;
							break;

						case WinLaseOpcodes.WINLASE_OPCODE_LSW_RECT:
							lefttop = segment;
							break;

						case WinLaseOpcodes.WINLASE_OPCODE_RECT_RIGHT:
							rightbottom = segment;
							break;

						case WinLaseOpcodes.WINLASE_OPCODE_LSW_RECT_RIGHT:
							righttop = segment;
							break;

						case WinLaseOpcodes.WINLASE_OPCODE_JUMP_TO:
						case WinLaseOpcodes.WINLASE_OPCODE_LINE_TO_Z:
						case WinLaseOpcodes.WINLASE_OPCODE_LINE_TO_7BIT:
						case WinLaseOpcodes.WINLASE_OPCODE_LINE_TO_20BIT:
						case WinLaseOpcodes.WINLASE_OPCODE_LINE_TO_14BIT:
						case WinLaseOpcodes.WINLASE_OPCODE_TARGET_REACHED:
						case WinLaseOpcodes.WINLASE_OPCODE_POLYGON_CENTER:

							if (first)
							{
								left = segment.LineEnd.X;
								right = left;
								bottom = segment.LineEnd.Y;
								top = bottom;
								first = false;
							}
							else
							{
								left = Math.Min(segment.LineEnd.X, left);
								top = Math.Max(segment.LineEnd.Y, top);
								right = Math.Max(segment.LineEnd.X, right);
								bottom = Math.Min(segment.LineEnd.Y, bottom);
							}
							break;
					}
				}
			}

			//order by position
			leftbottom.LineEnd.X = left;
			leftbottom.LineEnd.Y = bottom;
			lefttop.LineEnd.X = left;
			lefttop.LineEnd.Y = top;
			rightbottom.LineEnd.X = right;
			rightbottom.LineEnd.Y = bottom;
			righttop.LineEnd.X = right;
			righttop.LineEnd.Y = top;

			boundingRectangle = new BoundingRectF((float)left,
									(float)top,
									(float)right,
									(float)bottom);

			return true;
		}

		internal virtual bool JoinSelectedNodes()
		{
			LECSegment leftbottom = null;
			LECSegment lefttop = null;
			LECSegment rightbottom = null;
			LECSegment righttop = null;
			double left = 0;
			double top = 0;
			double right = 0;
			double bottom = 0;
			bool first = true;

			LECPolySegment polySegment;
			LECPolySegment firstPolySegment = null, lastPolySegment = null;
			LECSegment lastSegment = null;

			// Validation follows the same rules as SelectedNodesCanJoin. Contours without a
			// selected node add their points, and the corner segments, to the extents.
			for (int i = 0; i < polySegmentList.Count; i++)
			{
				polySegment = polySegmentList[i];
				if (polySegment.SelectedNodeCount > 1)
				{
					// Only work with one selected node per vector.
					return false;
				}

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
				else
				{
					// Recalculate bounding rectangle.
					for (int j = 0; j < polySegment.SegmentList.Count; j++)
					{
						switch (polySegment.SegmentList[j].OpCode)
						{
							case WinLaseOpcodes.WINLASE_OPCODE_RECT:
								leftbottom = polySegment.SegmentList[j];
								break;

							case WinLaseOpcodes.WINLASE_OPCODE_LSW_RECT:
								lefttop = polySegment.SegmentList[j];
								break;

							case WinLaseOpcodes.WINLASE_OPCODE_RECT_RIGHT:
								rightbottom = polySegment.SegmentList[j];
								break;

							case WinLaseOpcodes.WINLASE_OPCODE_LSW_RECT_RIGHT:
								righttop = polySegment.SegmentList[j];
								break;

							case WinLaseOpcodes.WINLASE_OPCODE_JUMP_TO:
							case WinLaseOpcodes.WINLASE_OPCODE_LINE_TO_Z:
							case WinLaseOpcodes.WINLASE_OPCODE_LINE_TO_7BIT:
							case WinLaseOpcodes.WINLASE_OPCODE_LINE_TO_20BIT:
							case WinLaseOpcodes.WINLASE_OPCODE_LINE_TO_14BIT:
							case WinLaseOpcodes.WINLASE_OPCODE_TARGET_REACHED:
							case WinLaseOpcodes.WINLASE_OPCODE_POLYGON_CENTER:

								if (first)
								{
									left = polySegment.SegmentList[j].LineEnd.X;
									right = left;
									bottom = polySegment.SegmentList[j].LineEnd.Y;
									top = bottom;
									first = false;
								}
								else
								{
									left = Math.Min(polySegment.SegmentList[j].LineEnd.X, left);
									top = Math.Max(polySegment.SegmentList[j].LineEnd.Y, top);
									right = Math.Max(polySegment.SegmentList[j].LineEnd.X, right);
									bottom = Math.Min(polySegment.SegmentList[j].LineEnd.Y, bottom);
								}
								break;
						}
					}
				}
			}

			if (firstPolySegment == null || lastPolySegment == null)
			{
				return false;
			}

			int firstIndex = PolySegmentList.IndexOf(firstPolySegment);
			int lastIndex = PolySegmentList.IndexOf(lastPolySegment);
			// When the start contour comes before the end contour in the list, the end contour is
			// moved to the start contour's index.
			if (firstIndex < lastIndex)
			{
				lastPolySegment.SetIndex(firstIndex);
			}

			var newFirst = firstPolySegment.GetSelectedSegment();
			var newLast = lastPolySegment.GetSelectedSegment();
			// The two selected ends meet at their midpoint; ends at (0,0) and (4,2) join at (2,1).
			var midPoint = lecmath.MidPoint(newFirst.LineEnd, newLast.LineEnd);
			var addEnd = lastPolySegment;
			// lastPolySegment absorbs firstPolySegment, which is then removed from the object.
			addEnd.Join(firstPolySegment, midPoint);
			firstPolySegment.Remove();

			// The joined contour's points are added to the extents already gathered from the
			// untouched contours.
			foreach (var segment in addEnd.SegmentList)
			{
				switch (segment.OpCode)
				{
					case WinLaseOpcodes.WINLASE_OPCODE_JUMP_TO:
					case WinLaseOpcodes.WINLASE_OPCODE_LINE_TO_Z:
					case WinLaseOpcodes.WINLASE_OPCODE_LINE_TO_7BIT:
					case WinLaseOpcodes.WINLASE_OPCODE_LINE_TO_20BIT:
					case WinLaseOpcodes.WINLASE_OPCODE_LINE_TO_14BIT:
					case WinLaseOpcodes.WINLASE_OPCODE_TARGET_REACHED:
					case WinLaseOpcodes.WINLASE_OPCODE_POLYGON_CENTER:

						if (first)
						{
							left = segment.LineEnd.X;
							right = left;
							bottom = segment.LineEnd.Y;
							top = bottom;
							first = false;
						}
						else
						{
							left = Math.Min(segment.LineEnd.X, left);
							top = Math.Max(segment.LineEnd.Y, top);
							right = Math.Max(segment.LineEnd.X, right);
							bottom = Math.Min(segment.LineEnd.Y, bottom);
						}
						break;
				}
			}

			//order by position
			leftbottom.LineEnd.X = left;
			leftbottom.LineEnd.Y = bottom;
			lefttop.LineEnd.X = left;
			lefttop.LineEnd.Y = top;
			rightbottom.LineEnd.X = right;
			rightbottom.LineEnd.Y = bottom;
			righttop.LineEnd.X = right;
			righttop.LineEnd.Y = top;

			boundingRectangle = new BoundingRectF((float)left,
									(float)top,
									(float)right,
									(float)bottom);

			// The inspector shows the end node of the joined contour.
			LECLibrary.Instance.PropertyInspectorBrowseObjects(this, new object[] { newLast });
			return true;
		}

		internal bool ReverseCurveSelectedNodes()
		{
			// Reversing removes power-change nodes, so the user is asked to confirm when any
			// selected node belongs to a contour that has inflections. Answering No returns false.
			var count = SelectedNodes.Where(n => n.ParentPolySegment.PowerInflectionNodeCount > 0).Count();
			if (count > 0)
			{
				var dialogResult = LECDefinitions.taskdialog.Show(
					Application.OpenForms[0].Handle,
					LocStr.GetLocStr(3693),
					LocStr.GetLocStr(4506),
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Warning);
				if (dialogResult == DialogResult.No)
				{
					return false;
				}
			}

			// Each affected contour is handled once, even when several of its nodes are selected.
			var affectedNodes = SelectedNodes.Select(n => n.ParentPolySegment).Distinct().ToArray();
			ClearSelection();
			foreach (var polySeg in affectedNodes)
			{
				// The contour's power-change segments are selected and deleted before the
				// reversal.
				polySeg.SelectSegments(polySeg.PowerChangeSegments, true);
				polySeg.ParentObject.DeleteSelectedNodes();

				// A contour that is a single point is not reversed.
				if (!polySeg.IsPoint)
				{
					polySeg.ReverseCurve();
				}
			}

			return true;
		}

		internal bool MakeNodesCoincident()
		{
			LECSegment leftbottom = null;
			LECSegment lefttop = null;
			LECSegment rightbottom = null;
			LECSegment righttop = null;
			double left = 0;
			double top = 0;
			double right = 0;
			double bottom = 0;
			bool first = true;

			LECPolySegment polySegment;
			LECSegment segment;
			PointD coincidentPoint = null;

			List<LECSegment> affectedSegments = new List<LECSegment>();

			for (int i = 0; i < polySegmentList.Count; i++)
			{
				polySegment = polySegmentList[i];
				for (int j = 0; j < polySegment.SegmentList.Count; j++)
				{
					segment = polySegment.SegmentList[j];
					if (segment.Selected)
					{
						// The first selected node in list order sets the target point, and every
						// later selected node gets its own copy of that point.
						if (coincidentPoint == null)
						{
							coincidentPoint = new PointD(segment.LineEnd);
						}
						else
						{
							segment.LineEnd = new PointD(coincidentPoint);
						}

						affectedSegments.Add(segment);
					}

					// The extents are gathered in the same pass, after the move, so they include
					// the moved positions.
					switch (polySegment.SegmentList[j].OpCode)
					{
						case WinLaseOpcodes.WINLASE_OPCODE_RECT:
							leftbottom = polySegment.SegmentList[j];
							break;

						case WinLaseOpcodes.WINLASE_OPCODE_LSW_RECT:
							lefttop = polySegment.SegmentList[j];
							break;

						case WinLaseOpcodes.WINLASE_OPCODE_RECT_RIGHT:
							rightbottom = polySegment.SegmentList[j];
							break;

						case WinLaseOpcodes.WINLASE_OPCODE_LSW_RECT_RIGHT:
							righttop = polySegment.SegmentList[j];
							break;

						case WinLaseOpcodes.WINLASE_OPCODE_JUMP_TO:
						case WinLaseOpcodes.WINLASE_OPCODE_LINE_TO_Z:
						case WinLaseOpcodes.WINLASE_OPCODE_LINE_TO_7BIT:
						case WinLaseOpcodes.WINLASE_OPCODE_LINE_TO_20BIT:
						case WinLaseOpcodes.WINLASE_OPCODE_LINE_TO_14BIT:
						case WinLaseOpcodes.WINLASE_OPCODE_TARGET_REACHED:
						case WinLaseOpcodes.WINLASE_OPCODE_POLYGON_CENTER:

							if (first)
							{
								left = polySegment.SegmentList[j].LineEnd.X;
								right = left;
								bottom = polySegment.SegmentList[j].LineEnd.Y;
								top = bottom;
								first = false;
							}
							else
							{
								left = Math.Min(polySegment.SegmentList[j].LineEnd.X, left);
								top = Math.Max(polySegment.SegmentList[j].LineEnd.Y, top);
								right = Math.Max(polySegment.SegmentList[j].LineEnd.X, right);
								bottom = Math.Min(polySegment.SegmentList[j].LineEnd.Y, bottom);
							}
							break;
					}
				}
			}

			//order by position
			leftbottom.LineEnd.X = left;
			leftbottom.LineEnd.Y = bottom;
			lefttop.LineEnd.X = left;
			lefttop.LineEnd.Y = top;
			rightbottom.LineEnd.X = right;
			rightbottom.LineEnd.Y = bottom;
			righttop.LineEnd.X = right;
			righttop.LineEnd.Y = top;

			boundingRectangle = new BoundingRectF((float)left,
									(float)top,
									(float)right,
									(float)bottom);

			LECLibrary.Instance.PropertyInspectorBrowseObjects(this, affectedSegments.ToArray());

			return true;
		}

		internal bool DeleteSelectedNodes()
		{
			return DeleteNodes(LECPolySegment.DeleteNodeMode.DeleteSelected);
		}

		internal bool DeleteLeadIn()
		{
			return DeleteNodes(LECPolySegment.DeleteNodeMode.RemoveLeadIn);
		}

		internal bool DeleteLeadOut()
		{
			return DeleteNodes(LECPolySegment.DeleteNodeMode.RemoveLeadOut);
		}

		private bool DeleteNodes(LECPolySegment.DeleteNodeMode deleteMode)
		{
			LECSegment leftbottom = null;
			LECSegment lefttop = null;
			LECSegment rightbottom = null;
			LECSegment righttop = null;
			double left = 0;
			double top = 0;
			double right = 0;
			double bottom = 0;
			bool first = true;
			try
			{
				parentJob.BeginBulkOperation();

				// Selected lead nodes are removed first through the lead modes, each in its own
				// nested bulk operation, before the general delete runs.
				if (deleteMode == LECPolySegment.DeleteNodeMode.DeleteSelected)
				{
					if (SelectedNodes.Any(s => s.IsLeadIn))
					{
						DeleteNodes(LECPolySegment.DeleteNodeMode.RemoveLeadIn);
					}

					if (SelectedNodes.Any(s => s.IsLeadOut))
					{
						DeleteNodes(LECPolySegment.DeleteNodeMode.RemoveLeadOut);
					}
				}

				LECPolySegment polySegment;
				List<LECPolySegment> newList = new List<LECPolySegment>();

				for (int i = 0; i < polySegmentList.Count; i++)
				{
					polySegment = polySegmentList[i];
					// Nothing is ever deleted from poly segment 0; it is kept and scanned only for
					// the corner segments.
					if (i == 0)
					{
						for (int j = 0; j < polySegment.SegmentList.Count; j++)
						{
							switch (polySegment.SegmentList[j].OpCode)
							{
								case WinLaseOpcodes.WINLASE_OPCODE_RECT:
									leftbottom = polySegment.SegmentList[j];
									break;
								case WinLaseOpcodes.WINLASE_OPCODE_LSW_RECT:
									lefttop = polySegment.SegmentList[j];
									break;
								case WinLaseOpcodes.WINLASE_OPCODE_RECT_RIGHT:
									rightbottom = polySegment.SegmentList[j];
									break;
								case WinLaseOpcodes.WINLASE_OPCODE_LSW_RECT_RIGHT:
									righttop = polySegment.SegmentList[j];
									break;
							}
						}

						newList.Add(polySegment);
					}
					else
					{
						// DeleteSelected applies the mode and feeds each remaining point into the
						// shared extents through ref. A contour is kept only when it returns true,
						// and it is then reparsed for power ramps.
						bool segsRemoved = polySegment.DeleteSelected(deleteMode, ref first, ref left, ref top, ref right, ref bottom);
						if (segsRemoved)
						{
							polySegment.ParseNodesForPowerRampProperties();
							newList.Add(polySegment);
						}
					}
				}

				ClearPolySegmentList(polySegmentList);
				polySegmentList.AddRange(newList);

				// The corners and rectangle are updated, and true is returned, only when contours
				// besides index 0 remain. Otherwise the rectangle is left as it was and the result
				// is false.
				if (polySegmentList.Count > 1)
				{
					//order by position
					leftbottom.LineEnd.X = left;
					leftbottom.LineEnd.Y = bottom;
					lefttop.LineEnd.X = left;
					lefttop.LineEnd.Y = top;
					rightbottom.LineEnd.X = right;
					rightbottom.LineEnd.Y = bottom;
					righttop.LineEnd.X = right;
					righttop.LineEnd.Y = top;

					boundingRectangle = new BoundingRectF((float)left,
											(float)top,
											(float)right,
											(float)bottom);

					return true;
				}
				else
				{
					return false;
				}
			}
			finally
			{
				// The bulk operation is closed even on the early returns above.
				ParentJob.EndBulkOperation();
			}
		}

		#endregion

		#region Clipping

		internal virtual void TransformObjectOutline(ref WLMatrix transformMat)
		{
			// A null matrix is ignored. Otherwise OutlineList is transformed in place and the
			// bounding rectangle is rebuilt from it.
			if (transformMat == null)
			{
				return;
			}

			lecmath.TransformVectorList(transformMat, OutlineList);
			boundingRectangle = drawingutils.GetBoundingRectF(OutlineList);
		}

		private void ClearPolySegmentList(List<LECPolySegment> list)
		{
			// Each poly segment is disposed before the list is cleared, so its entries must not be
			// used after this call.
			foreach (LECPolySegment polySegment in list)
			{
				polySegment.Dispose();
			}

			list.Clear();
		}

		public void GetBoundingSegments(out LECSegment leftbottom, out LECSegment lefttop,
			out LECSegment rightbottom, out LECSegment righttop)
		{
			LECSegment noSegment = null;
			righttop = null;
			// Only the first poly segment is searched. A corner it lacks comes back null, and if
			// an opcode appears twice the later segment wins. An empty list throws from the
			// indexer.
			leftbottom = lefttop = rightbottom = noSegment;
			foreach (LECSegment segment in PolySegmentList[0].SegmentList)
			{
				switch (segment.OpCode)
				{
					case WinLaseOpcodes.WINLASE_OPCODE_RECT:
						leftbottom = segment;
						break;
					case WinLaseOpcodes.WINLASE_OPCODE_LSW_RECT:
						lefttop = segment;
						break;
					case WinLaseOpcodes.WINLASE_OPCODE_RECT_RIGHT:
						rightbottom = segment;
						break;
					case WinLaseOpcodes.WINLASE_OPCODE_LSW_RECT_RIGHT:
						righttop = segment;
						break;
				}
			}
		}

		#endregion

		#region Function Override

		public override void CopyAsDefault(LECBase obj)
		{
			// Sources that are not a LECMark are ignored.
			LECMark source = obj as LECMark;
			if (source == null)
			{
				return;
			}

			// The profile property clones the passes in its getter and again in its setter, so no
			// pass object is shared with the source.
			CurrentMarkingProfile = source.CurrentMarkingProfile;
			// Array cells are replaced only when the source has some; an empty source leaves this
			// object's cells as they are.
			if (source.arrayCellCollection.Count > 0)
			{
				arrayCellCollection.Clear();
				foreach (ArrayCell arrayCell in source.arrayCellCollection)
				{
					arrayCellCollection.Add(arrayCell.Clone(this));
				}
			}

			LockAspectRatio = source.LockAspectRatio;
			RuntimeUpdateMode = source.RuntimeUpdateMode;
			RuntimeUIUpdate = source.RuntimeUIUpdate;
			ObjectMirror = source.ObjectMirror;
			MarkFrame = source.MarkFrame;
			MarkInArray = source.MarkInArray;
			ArrayPreviewIndexColor = source.ArrayPreviewIndexColor;
			ShowArrayPreviewIndex = source.ShowArrayPreviewIndex;
			LocationOrigin = source.LocationOrigin;
			base.CopyAsDefault(obj);
		}

		#endregion

		#region Group and Array

		internal void CopyGroupDependantProperties(LECMark obj)
		{
			// Copies only the array-marking and preview settings; geometry and passes are left
			// alone.
			MarkInArray = obj.MarkInArray;
			ShowArrayPreviewIndex = obj.ShowArrayPreviewIndex;
			ArrayPreviewIndexColor = obj.ArrayPreviewIndexColor;
		}

		#endregion

		#region Property Manager

		private void UpdateAllCollections(LECPropertyEventArgs e)
		{
			// Passes the same event args to every outline pass, fill pass and array cell, so each
			// can adjust its own browsable properties.
			foreach (var obj in outlinePassCollection)
			{
				obj.ManageBrowsableProps(e);
			}

			foreach (var obj in fillPassCollection)
			{
				obj.ManageBrowsableProps(e);
			}

			foreach (var obj in arrayCellCollection)
			{
				obj.ManageBrowsableProps(e);
			}
		}

		#endregion

		#region Internal Only

		public void SetVectors(float[] list)
		{
			// A null or empty list leaves the current outline untouched.
			if (list == null || list.Length == 0)
			{
				return;
			}

			var clip = drawingutils.GetClippingRectF(list);
			var bounding = new BoundingRectF(clip);

			// The outline is the bounding rectangle header followed by the vectors. BlockCopy
			// works in bytes, hence the factor 4, the size of a float. A 30-float list gives an
			// array of 30 plus SizeInList floats, with the vectors starting at float index
			// SizeInList.
			OutlineList = new float[list.Length + BoundingRectF.SizeInList];
			drawingutils.AddBoundingRectF(bounding, OutlineList);
			Buffer.BlockCopy(list, 0, OutlineList, BoundingRectF.SizeInList * 4, list.Length * 4);

			// The stored rectangle is read back from the header just written.
			boundingRectangle = drawingutils.GetBoundingRectF(OutlineList);
		}

		internal virtual BoundingRectF GetMarkedBoundary()
		{
			return boundingRectangle;
		}

		internal void SetVectors(VectorlistType vectorType, ref float[] vectorList, ref float[] displayList)
		{
			switch (vectorType)
			{
				case VectorlistType.Outline:
					// A null outline clears OutlineList but keeps the previous display list.
					// Otherwise both lists are replaced, the bounds are recomputed and
					// UpdateCharacterMetrics is called for subclasses.
					if (vectorList == null)
					{
						OutlineList = null;
					}
					else
					{
						OutlineList = vectorList;
						OutlineDisplayList = displayList;
						boundingRectangle = drawingutils.GetBoundingRectF(OutlineList);
						UpdateCharacterMetrics();
					}
					break;

				case VectorlistType.Fill:
					// Fill replaces only the display list; vectorList is not used for fills.
					if (displayList == null)
					{
						FillDisplayList = null;
					}
					else
					{
						FillDisplayList = displayList;
					}
					break;
			}
		}

		internal virtual void SetPixels(ref byte[] pixelList, Size arraySize)
		{
		}

		internal virtual float[] GetArrayDisplayList(int cellIndex)
		{
			// The base version ignores cellIndex and returns a new copy of the whole outline
			// display list, which callers may change freely.
			float[] newList = new float[OutlineDisplayList.Length];
			Buffer.BlockCopy(OutlineDisplayList, 0, newList, 0, OutlineDisplayList.Length * 4);
			return newList;
		}

		internal virtual void UpdateCharacterMetrics()
		{
		}

		internal virtual TransformMode GetTransformMode(TransformMode currentMode)
		{
			return currentMode;
		}

		internal virtual bool IsRadial()
		{
			return false;
		}

		internal virtual WLMatrix LegacyMatrix()
		{
			// This is the identity matrix: scale 1, no shear, no translation.
			WLMatrix matrix = new WLMatrix();
			matrix.SetMatrix(1, 0, 0, 1, 0, 0);
			return matrix;
		}

		internal void BuildPenParametersCollection()
		{
			// Only vector and polyline objects take part. Other types, and empty outlines, return
			// with the rebuild flag still set.
			if (!(this is LECVector || this is LECPolyline))
			{
				return;
			}

			if (OutlineList == null || OutlineList.Length == 0)
			{
				return;
			}

			// The old entries stay in tempCollection for lookup by colour. The default parameters
			// are added there as a fallback, not to the rebuilt collection.
			var tempCollection = PenParametersColl.Clone();
			PenParametersColl.Clear();

			//Add default marking params
			MarkParameters defaultMarkingParam = LECLibrary.Instance.DefaultMarkingProfile.DefaultMarkParameters.Clone();
			defaultMarkingParam.ParentObject = this;
			defaultMarkingParam.ScreenColor = Color.Black;
			tempCollection.Add(defaultMarkingParam);

			//iterate through the vectors looking for marking parameters
			WinLaseOpcodes outlineCommand = WinLaseOpcodes.WINLASE_OPCODE_DUAL_PEN;
			Color screenColor = Color.Black;
			MarkParameters currentMarkingParamObj = null;

			for (int count = 0; count < OutlineList.Length; count += 3)
			{
				outlineCommand = (WinLaseOpcodes)(int)OutlineList[count];

				switch (outlineCommand)
				{
					case WinLaseOpcodes.WINLASE_OPCODE_SELECT_PEN:
					{
						//resolve colors using screen color and job pen colors
						screenColor = GetPenColor((int)OutlineList[count + 1], screenColor);
						// Each SELECT_PEN opcode resolves its pen number to a colour and adds one
						// entry: a matching existing entry, or a clone of the defaults with that
						// colour. New clones go only into PenParametersColl, so a new colour met
						// twice produces two clones.
						currentMarkingParamObj = tempCollection.GetMarkParametersByScreenColor(screenColor);
						if (currentMarkingParamObj == null)
						{
							//didn't find a marking parameter for this screen color, so create one
							MarkParameters newParams = defaultMarkingParam.Clone();
							newParams.ScreenColor = screenColor;
							PenParametersColl.Add(newParams);
						}
						else
						{
							PenParametersColl.Add(currentMarkingParamObj);
						}
					}
					break;
				}
			}

			// Clearing this flag marks the pen parameters as current.
			InvalidFlags &= ~ObjInvalidFlags.PenParametersNeedRebuild;
		}

		/// <summary>
		/// These base versions return the most permissive settings; subclasses override them to
		/// limit size display, rotation, aspect lock or origin choices.
		/// </summary>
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

		internal enum ShowSizeMode
		{
			None = 0,
			Length = 1,
			Size = 2,
		}

		internal enum LocationOriginMode
		{
			All,
			LeftCenterRight,
			Center,
		}

		#endregion

		#region Internal Classes

		/// <summary>
		/// Holds the pens used to draw the object. Pens created by field initializers always exist
		/// and are disposed unconditionally; the others start null and are null-checked in Dispose.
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
			internal Pen jumpFirePen = new Pen(Color.BlueViolet, 5);
			internal Pen arrayPreviewPen = new Pen(Color.Black, 1);

			internal Pen fillSelectedPen;
			internal Pen fillJumpSelectedPen;
			internal Pen fillUnselectedPen;
			internal Pen fillJumpUnselectedPen;

			internal Pen baselineSelectedPen;
			internal Pen ascentSelectedPen;
			internal Pen descentSelectedPen;

			internal Pen unselectedFirstNodePen = new Pen(Color.DarkGreen, 1);
			internal Pen selectedFirstNodePen = new Pen(Color.Green, 2);
			internal Pen unselectedMiddleNodePen = new Pen(Color.Black, 1);
			internal Pen selectedMiddleNodePen = new Pen(Color.Black, 2);
			internal Pen unselectedLastNodePen = new Pen(Color.DarkRed, 1);
			internal Pen selectedLastNodePen = new Pen(Color.Red, 2);

			internal Pen unselectedFirstInflectionPen = new Pen(Color.DarkGreen, 1);
			internal Pen selectedFirstInflectionPen = new Pen(Color.Green, 2);
			internal Pen unselectedMiddleInflectionPen = new Pen(Color.Black, 1);
			internal Pen selectedMiddleInflectionPen = new Pen(Color.Black, 2);
			internal Pen unselectedLastInflectionPen = new Pen(Color.DarkRed, 1);
			internal Pen selectedLastInflectionPen = new Pen(Color.Red, 2);

			internal Pen disabledUnselectedNodePen = new Pen(Color.Gray, 1);
			internal Pen disabledSelectedNodePen = new Pen(Color.Gray, 2);

			internal Pen segmentOutlinePen;
			internal Pen segmentOutlinePenSelected;
			internal Pen segmentJumpPen;
			internal Pen segmentJumpPenSelected;
			internal Pen segmentLeadInPen;
			internal Pen segmentLeadOutPen;

			/// <summary>
			/// This is a plain method, not an IDisposable implementation, so the owner must call it
			/// to release the pens.
			/// </summary>
			internal void Dispose()
			{
				if (defaultPen != null)
				{
					defaultPen.Dispose();
				}

				if (transformPen != null)
				{
					transformPen.Dispose();
				}

				if (outlineSelectedDisabledPen != null)
				{
					outlineSelectedDisabledPen.Dispose();
				}

				if (outlineJumpSelectedDisabledPen != null)
				{
					outlineJumpSelectedDisabledPen.Dispose();
				}

				if (outlineUnselectedDisabledPen != null)
				{
					outlineUnselectedDisabledPen.Dispose();
				}

				if (outlineSelectedPen != null)
				{
					outlineSelectedPen.Dispose();
				}

				if (outlineJumpSelectedPen != null)
				{
					outlineJumpSelectedPen.Dispose();
				}

				if (outlineUnselectedPen != null)
				{
					outlineUnselectedPen.Dispose();
				}

				if (outlineJumpUnselectedPen != null)
				{
					outlineJumpUnselectedPen.Dispose();
				}

				if (fillSelectedPen != null)
				{
					fillSelectedPen.Dispose();
				}

				if (fillJumpSelectedPen != null)
				{
					fillJumpSelectedPen.Dispose();
				}

				if (fillUnselectedPen != null)
				{
					fillUnselectedPen.Dispose();
				}

				if (fillJumpUnselectedPen != null)
				{
					fillJumpUnselectedPen.Dispose();
				}

				jumpFirePen.Dispose();
				arrayPreviewPen.Dispose();
				if (baselineSelectedPen != null)
				{
					baselineSelectedPen.Dispose();
				}

				if (ascentSelectedPen != null)
				{
					ascentSelectedPen.Dispose();
				}

				if (descentSelectedPen != null)
				{
					descentSelectedPen.Dispose();
				}

				if (segmentOutlinePen != null)
				{
					segmentOutlinePen.Dispose();
				}

				if (segmentOutlinePenSelected != null)
				{
					segmentOutlinePenSelected.Dispose();
				}

				if (segmentJumpPen != null)
				{
					segmentJumpPen.Dispose();
				}

				if (segmentJumpPenSelected != null)
				{
					segmentJumpPenSelected.Dispose();
				}

				if (segmentLeadInPen != null)
				{
					segmentLeadInPen.Dispose();
				}

				if (segmentLeadOutPen != null)
				{
					segmentLeadOutPen.Dispose();
				}

				unselectedFirstNodePen.Dispose();
				selectedFirstNodePen.Dispose();
				unselectedMiddleNodePen.Dispose();
				selectedMiddleNodePen.Dispose();
				unselectedLastNodePen.Dispose();
				selectedLastNodePen.Dispose();
				disabledUnselectedNodePen.Dispose();
				disabledSelectedNodePen.Dispose();
				unselectedFirstInflectionPen.Dispose();
				selectedFirstInflectionPen.Dispose();
				unselectedMiddleInflectionPen.Dispose();
				selectedMiddleInflectionPen.Dispose();
				unselectedLastInflectionPen.Dispose();
				selectedLastInflectionPen.Dispose();
			}
		}

		/// <summary>
		/// Non-empty from a successful StashPowerStateNodes until the matching
		/// RestorePowerStateNodes.
		/// </summary>
		private readonly List<NodeStash> _stashSegments = new List<NodeStash>();

		/// <summary>
		/// Describes one removed power or lead node. It holds the node's contour, the original
		/// segment (kept for its lead type and target power), and the path distance used to find
		/// its new position.
		/// </summary>
		private struct NodeStash
		{
			public LECPolySegment parent;
			public LECSegment segment;
			public double distance;
		}

		#endregion

		internal void BackupOutlineList()
		{
			// Keeps a separate copy, so later edits to OutlineList do not reach the backup. An
			// empty outline leaves any earlier backup in place.
			if (OutlineList == null || OutlineList.Length == 0)
				return;

			outlineBackupList = new float[OutlineList.Length];
			Buffer.BlockCopy(OutlineList, 0, outlineBackupList, 0, 
				OutlineList.Length*sizeof(float));
		}

		internal bool RestoreBackupOutlineList()
		{
			// A backup can be restored once; the copy is dropped afterwards, so a second call
			// returns false.
			if (outlineBackupList == null || outlineBackupList.Length == 0)
				return false;

			//Restore outline list from backup.
			OutlineList = new float[outlineBackupList.Length];
			Buffer.BlockCopy(outlineBackupList, 0, OutlineList, 0,
				outlineBackupList.Length*sizeof(float));

			//Destroy backup object.
			outlineBackupList = null;

			//Redetermine bounding box.
			this.boundingRectangle = drawingutils.GetBoundingRectF(OutlineList);
			
			return true;
		}
	}
}
