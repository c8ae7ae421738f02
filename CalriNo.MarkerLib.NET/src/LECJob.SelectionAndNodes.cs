using System;
using System.Collections.Generic;
using CalriNo.MarkerLib;
using CalriNo.LECDefinitions;
using System.Drawing;
using CalriNo.LECCommonLib;
using System.Windows.Forms;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Managed job class
	/// </summary>
	public sealed partial class LECJob : GlobalizedObject, IDisposable
	{
		/// <summary>
		/// Select the specified objects, clearing selection status from all others. Applicable
		/// only to planar layer objects. (Can't select nodes using this method.) Set
		/// property <c>Selected</c> in the native object as appropriate.
		/// </summary>
		/// <param name="toSelectArray">Array of objects to select. Each object is a valid LECObject object
		/// native to the marker library implementation.
		/// </param>
		public void SelectObjects(object[] toSelectArray)
		{
			// de-activate any active grab handles
			if (grabHandles.handleState == GrabHandles.GrabHandleState.On)
			{
				// Invalidate while the old selection still defines the rectangle. Once cleared,
				// that area is no longer repainted and the old handles would stay on screen.
				grabHandles.handleState = GrabHandles.GrabHandleState.Off;
				drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);
			}
			else
				grabHandles.handleState = GrabHandles.GrabHandleState.Off;

			// Clearing happens before the argument checks, so a null or empty array leaves nothing
			// selected.
			ClearSelectedObjects(false);

			// just return if passed an empty array
			if (toSelectArray == null ||
				toSelectArray.Length == 0)
				return;

			// just return if the first object is not a valid object
			if (!((toSelectArray[0] as LECBase) is LECBase))
				return;

			// now handle planar objects, setting the Selected state accordingly
			bool doHandling = false;
			// Each element is cast to LECBase here, but only the first was checked. Callers must
			// pass LECBase objects throughout or the cast throws.
			foreach(LECBase lObj in toSelectArray)
			{
				// Passing true takes the toggle path, so each object adds to the selection instead
				// of replacing it. An object listed twice toggles back off.
				ManageObjectSelection(true, lObj);
				if (lObj is LECMark)
					doHandling = true;
			}

			// prepare to redraw handles if drawing planar objects
			if (doHandling)
			{
				PrepareHandles(convertWorldToScreenMatrix, SelectedObjectsBoundingRectangle);
				// Handles are turned on only when at least one LECMark was selected.
				grabHandles.handleState = GrabHandles.GrabHandleState.On;
			}

			drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);
		}

		/// <summary>
		/// Delete selected objects and clear selection list.
		/// </summary>
		internal void DeleteSelected()
		{
			// in node edit mode, delete the selected nodes
			if (MousePointerMode == MouseMode.NodeEdit ||
				MousePointerMode == MouseMode.AdvancedNodeEdit)
			{
				// If no node is deleted here (no single mark is targeted, or none of its nodes is
				// selected), control falls through and the whole selected objects are deleted
				// instead.
				if (DeleteSelectedNodes())
				{
					// remove node
					stashPowerStateNodes();
					restorePowerStateNodes();
					Dirty = true;
					LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnObjectNodeDelete, new LECJob[] { this }, null));
					LECLibrary.Instance.PropertyInspectorBrowseObjects(this, null);
					return;
				}
			}

			// remove individual marks
			grabHandles.handleState = GrabHandles.GrabHandleState.Off;
			// Repaint the area of the current selection before its objects are removed and the
			// selection is cleared.
			drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);
			foreach (LECBase lObj in selectedObjectList)
			{
				//delete from marklib if not an user control (ie, optimized out)
				if (!IsUserControl)
					LECLibrary.Instance.DeleteLECObject(this, lObj);
				
				ObjectList.Remove(lObj);
			}

			// Passing true skips resetting Selected and the native call, since these objects were
			// just removed from the native job and the object list.
			ClearSelectedObjects(true);
			Dirty = true;
			LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnObjectDelete, new LECJob[] { this }, null));
			LECLibrary.Instance.PropertyInspectorBrowseObjects(this, null);
		}

		/// <summary>
		/// Delete the lead-in for the selected polyline, effectively turning it off.
		/// </summary>
		internal void RemoveLeadIn()
		{
			// if not in node edit mode, bail out
			if (MousePointerMode != MouseMode.NodeEdit)
				return;
			

			// Only NodeEdit gets this far. AdvancedNodeEdit returns above, unlike in
			// DeleteSelected.
			if (DeleteLeadIn())
			{
				// remove node
				Dirty = true;
				LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnObjectNodeDelete, new LECJob[] { this }, null));
				LECLibrary.Instance.PropertyInspectorBrowseObjects(this, null);
				return;
			}
		}

		/// <summary>
		/// Delete the lead-out for the selected polyline, effectively turning it off.
		/// </summary>
		internal void RemoveLeadOut()
		{
			// if not in node edit mode, bail out
			if (MousePointerMode != MouseMode.NodeEdit)
				return;


			// Only NodeEdit gets this far. AdvancedNodeEdit returns above, as for lead-ins.
			if (DeleteLeadOut())
			{
				// remove node
				Dirty = true;
				LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnObjectNodeDelete, new LECJob[] { this }, null));
				LECLibrary.Instance.PropertyInspectorBrowseObjects(this, null);
				return;
			}
		}

		/// <summary>
		/// Nudge selected objects by a small amount in the direction of the arrow key
		/// </summary>
		internal void NudgeSelected(Keys k, bool altPressed)
		{
			// For example, a NudgeOffset of 0.1 and a SuperNudge of 10 give a nudge of 1.0 when
			// Alt is held.
			double nudgeExtent = LECLibrary.Instance.NudgeOffset;
			if(altPressed)
				nudgeExtent *= LECLibrary.Instance.SuperNudge;

			double xNudge = 0, yNudge = 0;
			// Up adds positive Y and Down negative Y. Any other key leaves both offsets at zero,
			// yet the job is still marked dirty and the events below still fire.
			switch (k)
			{
				case Keys.Up:
					yNudge = nudgeExtent;
					break;
				case Keys.Down:
					yNudge = -nudgeExtent;
					break;
				case Keys.Left:
					xNudge = -nudgeExtent;
					break;
				case Keys.Right:
					xNudge = nudgeExtent;
					break;
			}

			ObjLocation newObjLocation = null;

			List<LECMark> selObjs = new List<LECMark>();
			// A user control moves nothing here, so selObjs stays empty and the events below
			// report an empty selection.
			if (!this.IsUserControl)
			{
				foreach (LECBase lObj in selectedObjectList)
				{
					var obj = lObj as LECMark;

					if (obj != null)
					{
						// In node edit mode only the selected nodes move. The invalidates before
						// and after repaint both the old and the new node positions.
						if (MousePointerMode == MouseMode.NodeEdit || MousePointerMode == MouseMode.AdvancedNodeEdit)
						{
							drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);
							obj.OffsetNodes(new PointD(xNudge, yNudge));
							CommitSegmentEditsToNativeObject();
							drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);
							// In node mode this runs once per mark with JobChanged. The final call
							// with Changed runs in both modes.
							LECLibrary.Instance.SetJobProps(this, UndoRedoState.JobChanged);
						}
						else
						{
							// Build the target location from the current one plus the offset; the
							// move itself is applied through ApplyTransform.
							newObjLocation = new ObjLocation(obj.ObjectLocation);
							newObjLocation.X += xNudge;
							newObjLocation.Y += yNudge;
							obj.ApplyTransform(this, new LECTransformEventArgs(obj, TransformMode.Translate, newObjLocation, true));
						}
						selObjs.Add(obj);
					}
				}
			}

			Dirty = true;
			// ToArray builds a separate array for the event and for the inspector.
			LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnSelect, selObjs.ToArray(), this));
			LECLibrary.Instance.PropertyInspectorBrowseObjects(this, selObjs.ToArray());
			LECLibrary.Instance.SetJobProps(this, UndoRedoState.Changed);
		}

		#region Support methods
		/// <summary>
		/// Manage mouse operations for selecting and unselecting objects in planar layers
		/// </summary>
		private void ManageObjectSelection(bool ctrlDown, LECBase obj)
		{
			// With ctrlDown this object alone toggles. Otherwise a click on an unselected object
			// replaces the whole selection, and a click on a selected one returns before the
			// native sync below.
			if (ctrlDown)
			{
				// in CTL-key mode, if selected, unselect
				if (obj.Selected)
				{
					obj.Selected = false;
					selectedObjectList.Remove(obj);
				}
				else
				{
					// in CTL-key mode, if not selected, select
					obj.Selected = true;
					selectedObjectList.Add(obj);
				}
			}
			else
			{
				// not in CTL key mode		
				// if already selected, just return
				if (obj.Selected)
					return;

				// not already selected, unselect all, select the new object and add to list
				ClearSelectedObjects(false);
				obj.Selected = true;
				selectedObjectList.Add(obj);
			}

			// update underlying job if needed
			if (!IsUserControl)
				LECLibrary.Instance.SetLECObjectSelected(this, obj, obj.Selected);
		}

		/// <summary>
		/// Manage a group selection : select all that belong to the same family as the object
		/// </summary>
		private void ManageObjectGroupSelection(bool ctrlDown, LECBase obj)
		{
			// only support marks
			if (!(obj is LECMark))
				return;

			LECMark mark = (LECMark)obj;

			if (ctrlDown)
			{
				if (obj.Selected)
				{
					// in CTL-key mode, if selected, unselect all in family
					LECMark markLoop = null;
					// A family is every mark with equal GroupMembership. The clicked mark matches
					// itself, so it is included.
					foreach (LECBase lObj in objectList)
					{
						if (lObj is LECMark)
						{
							markLoop = (LECMark)lObj;
							if (markLoop.GroupMembership == mark.GroupMembership)
							{
								markLoop.Selected = false;
								selectedObjectList.Remove(markLoop);
							}
						}
					}
				}
				else
				{
					// in CTL-key mode, if not selected, select all in family
					LECMark markLoop = null;
					foreach (LECBase lObj in objectList)
					{
						if (lObj is LECMark)
						{
							markLoop = (LECMark)lObj;
							if (markLoop.GroupMembership == mark.GroupMembership)
							{
								// Contains keeps a mark from entering the list twice when part of
								// the family was already selected.
								if (!selectedObjectList.Contains(markLoop))
								{
									markLoop.Selected = true;
									selectedObjectList.Add(markLoop);
								}
							}
						}
					}
				}
			}
			else
			{
				// not in CTL key mode, if obj is already selected, return, otherwise select family
				if (obj.Selected)
					return;

				ClearSelectedObjects(false);
				LECMark markLoop = null;
				foreach (LECBase lObj in objectList)
				{
					if (lObj is LECMark)
					{
						markLoop = (LECMark)lObj;
						if (markLoop.GroupMembership == mark.GroupMembership)
						{
							if (!selectedObjectList.Contains(markLoop))
							{
								markLoop.Selected = true;
								selectedObjectList.Add(markLoop);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Clear selection state from object(s)
		/// </summary>
		private void ClearSelectedObjects(bool deleting)
		{
			// clear selection state
			if (!deleting)
			{
				// When not deleting, each object's flag and native selected state are reset before
				// the list is emptied.
				foreach (LECBase lObj in selectedObjectList)
				{
					lObj.Selected = false;
					if (!IsUserControl) LECLibrary.Instance.SetLECObjectSelected(this, lObj, false);
				}
			}

			selectedObjectList.Clear();
			orphanGraphic = null;

			// Drag start state is reset along with the selection, so a later drag does not begin
			// from the old rectangle.
			worldStartDragClipRectangle = new Rectangle(0, 0, 0, 0);
			worldStartDragClipCenter = new Point(0, 0);
			
			drawingutils.SetRectEmpty(ref selectedObjectsClipRectangleWithHandles);
		}

		/// <summary>
		/// Add the objects flagged as selected to the selection list and push the appropriate action
		/// to the drawing module
		/// </summary>
		internal void SynchronizeSelectedObjectsWithSelectedObjectList()
		{
			bool haveSelected = false;
			bool haveMarks = false;
			// Entries already in selectedObjectList are not checked. Calling this while the list
			// holds flagged objects adds them a second time.
			foreach (LECBase lObj in objectList)
			{
				if (lObj.Selected)
				{
					selectedObjectList.Add(lObj);
					haveSelected = true;
					if (lObj is LECMark)
						haveMarks = true;
				}
			}

			if (haveSelected)
			{
				// Handles are shown only when a mark is among the selected objects.
				if (haveMarks)
				{
					PrepareHandles(convertWorldToScreenMatrix, SelectedObjectsBoundingRectangle);
					grabHandles.handleState = GrabHandles.GrabHandleState.On;
				}
				drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);
				LECLibrary.Instance.ManagedJobEvent(ContainingControl,
					new LECJobEventArgs(LECJobEventType.OnSelect, SelectedObjectList.ToArray(), this));
			}
		}

		#region Node selection
		/// <summary>
		/// Select the specified segments, clearing selection status from all others, and selecting
		/// the specified segments.
		/// </summary>
		/// <param name="toSelectArray">Array of nodes to select. Each node is a valid LECSegment object
		/// native to the marker library implementation.
		/// </param>
		public void SelectNodes(object[] toSelectArray)
		{
			// Only the node edit target is cleared, and only the first element is type checked.
			// Later elements that are not LECSegment are skipped by the as cast.
			ClearSelectedNodes();

			// just return if passed an empty array
			if (toSelectArray == null ||
				toSelectArray.Length == 0)
				return;

			// just return if the first object is not a valid LECSegment
			if (!((toSelectArray[0] as LECSegment) is LECSegment))
				return;

			LECSegment s = null;
			for (int i = 0; i < toSelectArray.Length; i++)
			{
				s = toSelectArray[i] as LECSegment;
				if (s != null)
					s.ParentPolySegment.SelectSegment(s, true);
			}

			// notify interested parties
			LECLibrary.Instance.ManagedJobEvent(ContainingControl,
					new LECJobEventArgs(LECJobEventType.OnObjectNodeSelect, toSelectArray, this));
			drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);
		}

		internal void SelectPolylineContainingSelectedNode()
		{
			List<LECPolySegment> polyList = PolylinesWithSelectedSegmentList;
			if (polyList.Count == 0)
				return;

			// ok we know we have a valid polyline; build up the children of it and select them
			List<LECSegment> segList = new List<LECSegment>();
			// Every segment of every polyline holding a selected node is collected, so a partial
			// selection widens to whole polylines.
			foreach (LECPolySegment poly in polyList)
				foreach (LECSegment seg in poly.SegmentList)
					segList.Add(seg);

			{
				object[] segArr = segList.ToArray();
				// SelectNodes clears first, so node selection on the target outside polyList is
				// dropped.
				SelectNodes(segArr);
				LECLibrary.Instance.PropertyInspectorBrowseObjects(this, segArr);
			}
		}

		/// <summary>
		/// Clear the selection state of target, logically eliminating nodes underneath.
		/// </summary>
		internal void ClearSelectedNodes()
		{
			// Selection is cleared at polyline level and only on the node edit target. Nodes of
			// any other mark keep their state.
			LECMark mark = GetNodeEditTarget();
			if (mark == null)
				return;
			foreach (LECPolySegment p in mark.PolySegmentList)
				p.Selected = false;
		}

		/// <summary>
		/// Clear the intersection hint state of target, logically eliminating nodes underneath color hints.
		/// </summary>
		internal void ClearIntersectionHint()
		{
			LECMark mark = GetNodeEditTarget();
			if (mark == null)
				return;
			mark.IntersectionHintSegment = null;
		}

		/// <summary>
		/// Manage mouse operations for selecting and unselecting nodes in a target mark
		/// </summary>
		private void ManageNodeSelection(bool ctrlDown, LECSegment seg)
		{
			LECMark mark = GetNodeEditTarget();
			if (mark == null)
				return;

			// CTL key down
			if (ctrlDown)
			{
				// in CTL-key mode, if hit segment already selected, unselect polysegment
				// if not selected, select. Otherwise toggle current state											
				seg.ParentPolySegment.SelectSegment(seg, !seg.Selected);
				// The event carries the owning mark, not the toggled segment.
				LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnObjectNodeSelect, new LECBase[] { mark }, this));
			}
			else
			{
				if (seg.Selected)
					return;

				// not in CTL key mode, if hit segment already selected, return
				ClearSelectedNodes();
				seg.ParentPolySegment.SelectSegment(seg, true);
				LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnObjectNodeSelect, new LECBase[] { mark }, this));
			}
		}

		/// <summary>
		/// If the selected node (bracketed by) lead-in/lead-out then select the node
		/// bracketed...
		/// </summary>
		private void selectMatchedNode()
		{
			if (!hitSegment.Selected)
				return;

			LECPolySegment polySeg = hitSegment.ParentPolySegment;
			if (!(polySeg.HasLeadIn || polySeg.HasLeadOut))
				return;

			// We have a valid polyline that has a lead-in or a lead-out. Find the 
			// first non-lead-in node, and the last non-lead-out node.
			// If the hit node is not one of them, return.
			// If the hit node is one of them, find its counterpart and select that node.
			LECSegment firstSeg = polySeg.GetFirstSegment(s => { return s.LeadInOutType == LECSegment.SequenceLeadInOutType.None ||
																s.LeadInOutType == LECSegment.SequenceLeadInOutType.End_Lead_In; });
			// firstSeg is the first regular node or the node ending the lead-in. lastSeg is the
			// last regular node or the node starting the lead-out. Selecting one of them also
			// selects the other, so the two nodes bracketing the lead-in and lead-out are selected
			// together.
			LECSegment lastSeg = polySeg.GetLastSegment(s => { return s.LeadInOutType == LECSegment.SequenceLeadInOutType.None ||
															s.LeadInOutType == LECSegment.SequenceLeadInOutType.Begin_Lead_Out; });
			
			// With a single such node, firstSeg and lastSeg are the same node and both tests just
			// reselect it.
			if ((hitSegment == lastSeg) && (firstSeg != null))
				firstSeg.ParentPolySegment.SelectSegment(firstSeg, true);
			if ((hitSegment == firstSeg) && (lastSeg != null))
				lastSeg.ParentPolySegment.SelectSegment(lastSeg, true);
		}

		/// <summary>
		/// User hit a line
		/// </summary>
		private void ManageSegmentSelection()
		{
			ClearSelectedNodes();
			// This reads selectedObjectList[0], so at least one object must be selected or it
			// throws.
			LECLibrary.Instance.ManagedJobEvent(ContainingControl,
					new LECJobEventArgs(LECJobEventType.OnObjectSegmentSelect, new LECBase[] { selectedObjectList[0] }, this));
		}

        /// <summary>
        /// Restore the last outline list if available
        /// </summary>
        internal bool RestoreBackupOutline() {
            // Undo works only when exactly one mark is selected (see GetNodeEditTarget).
            LECMark seg = GetNodeEditTarget();
            if (seg == null) return false;
            // The old area is invalidated before the restore and the new area after it, so both
            // the previous and the restored outline get repainted.
            drawingControl.Invalidate(this.SelectedObjectsClipRectangleWithHandles, false);
            // Returns false without repainting again or raising an event when the mark has no
            // backup to restore.
            if (seg.RestoreBackupOutlineList() == false)
                return false;

            // The restored outline list must be re-rendered before the handles are rebuilt,
            // because the bounding rectangle comes from the rendered result.
            seg.RenderPolySegmentList();
            PrepareHandles(convertWorldToScreenMatrix, SelectedObjectsBoundingRectangle);
            drawingControl.Invalidate(this.SelectedObjectsClipRectangleWithHandles, false);
            LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(
                LECJobEventType.OnJobUndo, new LECBase[] { seg }, this));
            return true;
        }

		/// <summary>
		/// Find the target for node editing. Return null if non-existent.
		/// </summary>
		private LECMark GetNodeEditTarget()
		{
			// Node editing needs exactly one selected object, and it must be a LECMark. Every node
			// operation returns early otherwise.
			if (SelectedObjectCount != 1)
				return null;
			if (selectedObjectList[0] is LECMark)
				return (selectedObjectList[0] as LECMark);
			return null;
		}

		/// <summary>
		/// Add a node at the location of the intersection hint.
		/// </summary>
		/// <returns>true if one node or more were added, false otherwise</returns>
		internal bool AddVectorNodeAtIntersectionHint()
		{
			LECMark mark = GetNodeEditTarget();
			if (mark == null)
				return false;

			// Invalidate the old extent first. The invalidate after PrepareHandles covers the new
			// extent, so both the erased area and the redrawn area are repainted.
			drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);
			bool result = mark.AddVectorNodeAtIntersectionHint();
			if (result)
			{
				// manage native object for node count change
				// recalculate outline and sync native object
				float[] outlineVectors = RenderSegmentList(ref mark.polySegmentList);
				// The new outline must be pushed to the native object before Points and
				// LeadInOutPoints are read back. Read in the other order, they would come from the
				// state before the edit.
				float[] outlineAux = null;
				mark.OutlineList = outlineVectors;
				if (!IsUserControl)
				{
					LECLibrary.Instance.SetLECObjectVectors(this, mark, VectorlistType.Outline, outlineVectors);
					LECLibrary.Instance.GetLECObjectVectors(this, mark, VectorlistType.Points, ref outlineVectors, ref outlineAux);
					mark.SetVectors(VectorlistType.Points, ref outlineVectors, ref outlineAux);
					LECLibrary.Instance.GetLECObjectVectors(this, mark, VectorlistType.LeadInOutPoints, ref outlineVectors, ref outlineAux);
					mark.SetVectors(VectorlistType.LeadInOutPoints, ref outlineVectors, ref outlineAux);
				}
				PrepareHandles(convertWorldToScreenMatrix, SelectedObjectsBoundingRectangle);
				Dirty = true;
				LECLibrary.Instance.ManagedJobEvent(ContainingControl,
					new LECJobEventArgs(LECJobEventType.OnObjectNodeAdd, new LECBase[] { mark }, this));
				LECLibrary.Instance.SetLECObjectProps(this, mark);
				drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);
			}

			return result;
		}

		/// <summary>
		/// Add a power ramp node at the location of the intersection hint.
		/// </summary>
		/// <returns>true if a node was successfully added, false otherwise</returns>
		internal bool AddPowerRampNodeAtIntersectionHint()
		{
			LECMark mark = GetNodeEditTarget();
			if (mark == null)
				return false;

			drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);
			bool result = mark.AddPowerRampNodeAtIntersectionHint();
			if (result)
			{
				// manage native object for node count change
				// recalculate outline and sync native object
				float[] outlineVectors = RenderSegmentList(ref mark.polySegmentList);
				float[] outlineAux = null;
				mark.OutlineList = outlineVectors;
				if (!IsUserControl)
				{
					LECLibrary.Instance.SetLECObjectVectors(this, mark, VectorlistType.Outline, outlineVectors);
					LECLibrary.Instance.GetLECObjectVectors(this, mark, VectorlistType.Points, ref outlineVectors, ref outlineAux);
					mark.SetVectors(VectorlistType.Points, ref outlineVectors, ref outlineAux);
					LECLibrary.Instance.GetLECObjectVectors(this, mark, VectorlistType.LeadInOutPoints, ref outlineVectors, ref outlineAux);
					mark.SetVectors(VectorlistType.LeadInOutPoints, ref outlineVectors, ref outlineAux);
				}
				PrepareHandles(convertWorldToScreenMatrix, SelectedObjectsBoundingRectangle);
				Dirty = true;
				LECLibrary.Instance.ManagedJobEvent(ContainingControl,
					new LECJobEventArgs(LECJobEventType.OnObjectNodeAdd, new LECBase[] { mark }, this));
				LECLibrary.Instance.SetLECObjectProps(this, mark);
				drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);
			}

			return result;
		}

		/// <summary>
		/// Add a lead-in node at the location of the intersection hint.
		/// </summary>
		/// <returns>true if lead-in was added, false otherwise</returns>
		internal bool AddLeadInAtIntersectionHint()
		{
			LECMark mark = GetNodeEditTarget();
			if (mark == null)
				return false;

			drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);
			bool result = mark.AddLeadInAtSelectedSegment();
			if (result)
			{
				// manage native object for node count change
				// recalculate outline and sync native object
				float[] outlineVectors = RenderSegmentList(ref mark.polySegmentList);
				float[] outlineAux = null;
				mark.OutlineList = outlineVectors;
				if (!IsUserControl)
				{
					LECLibrary.Instance.SetLECObjectVectors(this, mark, VectorlistType.Outline, outlineVectors);
					LECLibrary.Instance.GetLECObjectVectors(this, mark, VectorlistType.Points, ref outlineVectors, ref outlineAux);
					mark.SetVectors(VectorlistType.Points, ref outlineVectors, ref outlineAux);
					LECLibrary.Instance.GetLECObjectVectors(this, mark, VectorlistType.LeadInOutPoints, ref outlineVectors, ref outlineAux);
					mark.SetVectors(VectorlistType.LeadInOutPoints, ref outlineVectors, ref outlineAux);
				}
				PrepareHandles(convertWorldToScreenMatrix, SelectedObjectsBoundingRectangle);
				Dirty = true;
				LECLibrary.Instance.ManagedJobEvent(ContainingControl,
					new LECJobEventArgs(LECJobEventType.OnObjectNodeAdd, new LECBase[] { mark }, this));
				drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);
			}

			return result;
		}

		/// <summary>
		/// Add a lead-out node at the location of the intersection hint.
		/// </summary>
		/// <returns>true if lead-out was added, false otherwise</returns>
		internal bool AddLeadOutAtIntersectionHint()
		{
			LECMark mark = GetNodeEditTarget();
			if (mark == null)
				return false;

			drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);
			bool result = mark.AddLeadOutAtSelectedSegment();
			if (result)
			{
				// manage native object for node count change
				// recalculate outline and sync native object
				float[] outlineVectors = RenderSegmentList(ref mark.polySegmentList);
				float[] outlineAux = null;
				mark.OutlineList = outlineVectors;
				if (!IsUserControl)
				{
					LECLibrary.Instance.SetLECObjectVectors(this, mark, VectorlistType.Outline, outlineVectors);
					LECLibrary.Instance.GetLECObjectVectors(this, mark, VectorlistType.Points, ref outlineVectors, ref outlineAux);
					mark.SetVectors(VectorlistType.Points, ref outlineVectors, ref outlineAux);
					LECLibrary.Instance.GetLECObjectVectors(this, mark, VectorlistType.LeadInOutPoints, ref outlineVectors, ref outlineAux);
					mark.SetVectors(VectorlistType.LeadInOutPoints, ref outlineVectors, ref outlineAux);
				}
				PrepareHandles(convertWorldToScreenMatrix, SelectedObjectsBoundingRectangle);
				Dirty = true;
				LECLibrary.Instance.ManagedJobEvent(ContainingControl,
					new LECJobEventArgs(LECJobEventType.OnObjectNodeAdd, new LECBase[] { mark }, this));
				drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);
			}

			return result;
		}

		/// <summary>
		/// Reverse direction of curve bounded by selected nodes.
		/// </summary>
		/// <returns>true if one node was reversed, false otherwise</returns>
		internal bool ReverseCurveSelectedNodes()
		{
			LECMark mark = GetNodeEditTarget();
			if (mark == null)
				return false;

			drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);
			bool result = mark.ReverseCurveSelectedNodes();
			if (result)
			{
				// manage native object for node count change
				// recalculate outline and sync native object
				float[] outlineVectors = RenderSegmentList(ref mark.polySegmentList);
				float[] outlineAux = null;
				mark.OutlineList = outlineVectors;
				if (!IsUserControl)
				{
					LECLibrary.Instance.SetLECObjectVectors(this, mark, VectorlistType.Outline, outlineVectors);
					LECLibrary.Instance.GetLECObjectVectors(this, mark, VectorlistType.Points, ref outlineVectors, ref outlineAux);
					mark.SetVectors(VectorlistType.Points, ref outlineVectors, ref outlineAux);
					LECLibrary.Instance.GetLECObjectVectors(this, mark, VectorlistType.LeadInOutPoints, ref outlineVectors, ref outlineAux);
					mark.SetVectors(VectorlistType.LeadInOutPoints, ref outlineVectors, ref outlineAux);
				}
				PrepareHandles(convertWorldToScreenMatrix, SelectedObjectsBoundingRectangle);
				Dirty = true;
				LECLibrary.Instance.ManagedJobEvent(ContainingControl,
					new LECJobEventArgs(LECJobEventType.OnObjectNodeReverseCurve, new LECBase[] { mark }, this));
				drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);
			}

			return result;
		}

		/// <summary>
		/// Break apart nodes selected in node editing into two objects
		/// </summary>
		/// <returns>true if nodes broken up, false otherwise</returns>
		internal bool BreakApartSelectedNodes()
		{
			LECMark mark = GetNodeEditTarget();
			if (mark == null)
				return false;
			
			drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);
			bool result = mark.BreakApartSelectedNodes();
			if (result)
			{
				// manage native object for node count change
				// recalculate outline and sync native object
				float[] outlineVectors = RenderSegmentList(ref mark.polySegmentList);
				float[] outlineAux = null;
				mark.OutlineList = outlineVectors;
				if (!IsUserControl)
				{
					LECLibrary.Instance.SetLECObjectVectors(this, mark, VectorlistType.Outline, outlineVectors);
					LECLibrary.Instance.GetLECObjectVectors(this, mark, VectorlistType.Points, ref outlineVectors, ref outlineAux);
					mark.SetVectors(VectorlistType.Points, ref outlineVectors, ref outlineAux);
					LECLibrary.Instance.GetLECObjectVectors(this, mark, VectorlistType.LeadInOutPoints, ref outlineVectors, ref outlineAux);
					mark.SetVectors(VectorlistType.LeadInOutPoints, ref outlineVectors, ref outlineAux);
				}
				PrepareHandles(convertWorldToScreenMatrix, SelectedObjectsBoundingRectangle);
				drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);
				Dirty = true;
				LECLibrary.Instance.ManagedJobEvent(ContainingControl,
					new LECJobEventArgs(LECJobEventType.OnObjectNodeBreakApart, new LECBase[] { mark }, this));
			}

			return result;
		}

		/// <summary>
		/// Break out nodes selected in node editing into a new mark
		/// </summary>
		/// <returns>true if nodes broken up, false otherwise</returns>
		internal bool BreakOutSelectedNodes()
		{
			LECMark mark = GetNodeEditTarget();
			if (mark == null)
				return false;
			
			drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);
			List<LECPolySegment> newMarkSegmentList = new List<LECPolySegment>();
			// Returns before any resync if nothing was broken out. The invalidate above has still
			// run.
			if (!mark.BreakOutSelectedNodes(ref newMarkSegmentList))
				return false;

			float[] outlineVectors = RenderSegmentList(ref mark.polySegmentList);
			float[] outlineAux = null;
			mark.OutlineList = outlineVectors;
			if (!IsUserControl)
			{
				LECLibrary.Instance.SetLECObjectVectors(this, mark, VectorlistType.Outline, outlineVectors);
				LECLibrary.Instance.GetLECObjectVectors(this, mark, VectorlistType.Points, ref outlineVectors, ref outlineAux);
				mark.SetVectors(VectorlistType.Points, ref outlineVectors, ref outlineAux);
				LECLibrary.Instance.GetLECObjectVectors(this, mark, VectorlistType.LeadInOutPoints, ref outlineVectors, ref outlineAux);
				mark.SetVectors(VectorlistType.LeadInOutPoints, ref outlineVectors, ref outlineAux);
			}
			PrepareHandles(convertWorldToScreenMatrix, SelectedObjectsBoundingRectangle);
			drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);
			Dirty = true;
			LECLibrary.Instance.ManagedJobEvent(ContainingControl,
				new LECJobEventArgs(LECJobEventType.OnObjectBreakApart, new LECBase[] { mark }, this));

			// create a new mark with the selected nodes; select it, drop it into edit mode
			float[] p = RenderSegmentList(ref newMarkSegmentList);
			// The source mark is resynced first, then the broken-out segments are rendered into a
			// new polyline object.
			LECMark newMark = AddPolylineObject(mark, p);
			// SelectObjects replaces the selection with the new mark, which makes it the node edit
			// target for SelectAllNodes.
			SelectObjects(new object[] { newMark });
			OnObjectPropertyChange(new LECPropertyEventArgs(new object[] { newMark }, null, ""));
			if (newMark != null)
				newMark.SelectAllNodes();

			LECLibrary.Instance.ManagedJobEvent(ContainingControl,
				new LECJobEventArgs(LECJobEventType.OnSelect, new LECBase[] { newMark }, this));
			LECLibrary.Instance.PropertyInspectorBrowseObjects(this, newMark.PolySegmentList.ToArray());

			return true;
		}

		/// <summary>
		/// Join together nodes selected in node editing
		/// </summary>
		/// <returns>true if node(s) joined successfully, false otherwise</returns>
		internal bool JoinSelectedNodes()
		{
			LECMark mark = GetNodeEditTarget();
			if (mark == null)
				return false;

			drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);
			bool result = mark.JoinSelectedNodes();
			if (result)
			{
				// manage native object for node count change
				// recalculate outline and sync native object
				float[] outlineVectors = RenderSegmentList(ref mark.polySegmentList);
				float[] outlineAux = null;
				mark.OutlineList = outlineVectors;
				if (!IsUserControl)
				{
					LECLibrary.Instance.SetLECObjectVectors(this, mark, VectorlistType.Outline, outlineVectors);
					LECLibrary.Instance.GetLECObjectVectors(this, mark, VectorlistType.Points, ref outlineVectors, ref outlineAux);
					mark.SetVectors(VectorlistType.Points, ref outlineVectors, ref outlineAux);
					LECLibrary.Instance.GetLECObjectVectors(this, mark, VectorlistType.LeadInOutPoints, ref outlineVectors, ref outlineAux);
					mark.SetVectors(VectorlistType.LeadInOutPoints, ref outlineVectors, ref outlineAux);
				}
				PrepareHandles(convertWorldToScreenMatrix, SelectedObjectsBoundingRectangle);
				Dirty = true;
				LECLibrary.Instance.ManagedJobEvent(ContainingControl,
					new LECJobEventArgs(LECJobEventType.OnObjectNodeJoin, new LECBase[] { mark }, this));
				drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);
			}
			return result;

		}

		/// <summary>
		/// Set selected nodes to have the same location.
		/// </summary>
		/// <returns>true if offset successful, false otherwise</returns>
		internal bool MakeCoincidentSelectedNodes()
		{
			LECMark mark = GetNodeEditTarget();
			if (mark == null)
				return false;
			
			// stash away power nodes before processing
			stashPowerStateNodes();

			drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);
			bool result = mark.MakeNodesCoincident();
			if (result)
			{
				// manage native object for node count change
				// recalculate outline and sync native object
				float[] outlineVectors = RenderSegmentList(ref mark.polySegmentList);
				float[] outlineAux = null;
				mark.OutlineList = outlineVectors;
				if (!IsUserControl)
				{
					LECLibrary.Instance.SetLECObjectVectors(this, mark, VectorlistType.Outline, outlineVectors);
					LECLibrary.Instance.GetLECObjectVectors(this, mark, VectorlistType.Points, ref outlineVectors, ref outlineAux);
					mark.SetVectors(VectorlistType.Points, ref outlineVectors, ref outlineAux);
					LECLibrary.Instance.GetLECObjectVectors(this, mark, VectorlistType.LeadInOutPoints, ref outlineVectors, ref outlineAux);
					mark.SetVectors(VectorlistType.LeadInOutPoints, ref outlineVectors, ref outlineAux);
				}
				PrepareHandles(convertWorldToScreenMatrix, SelectedObjectsBoundingRectangle);
				Dirty = true;
				LECLibrary.Instance.ManagedJobEvent(ContainingControl,
					new LECJobEventArgs(LECJobEventType.OnObjectNodeOffset, new LECBase[] { mark }, this));
				drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);
				
				// restore the stashed power state nodes
				restorePowerStateNodes();
				return true;
			}

			// The failure path still restores what was stashed above.
			restorePowerStateNodes();
			return false;
		}

		/// <summary>
		/// Delete nodes selected in node editing
		/// </summary>
		/// <returns>true if node deleted, false otherwise</returns>
		private bool DeleteSelectedNodes()
		{
			// This sets no Dirty flag and raises no event. DeleteSelected does both when this
			// returns true.
			LECMark mark = GetNodeEditTarget();
			if (mark == null)
				return false;

			drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);
			bool result = mark.DeleteSelectedNodes();
			if (result)
			{
				// manage native object for node count change
				// recalculate outline and sync native object
				float[] outlineVectors = RenderSegmentList(ref mark.polySegmentList);
				float[] outlineAux = null;
				mark.OutlineList = outlineVectors;
				if (!IsUserControl)
				{
					LECLibrary.Instance.SetLECObjectVectors(this, mark, VectorlistType.Outline, outlineVectors);
					LECLibrary.Instance.GetLECObjectVectors(this, mark, VectorlistType.Points, ref outlineVectors, ref outlineAux);
					mark.SetVectors(VectorlistType.Points, ref outlineVectors, ref outlineAux);
					LECLibrary.Instance.GetLECObjectVectors(this, mark, VectorlistType.LeadInOutPoints, ref outlineVectors, ref outlineAux);
					mark.SetVectors(VectorlistType.LeadInOutPoints, ref outlineVectors, ref outlineAux);
				}
				PrepareHandles(convertWorldToScreenMatrix, SelectedObjectsBoundingRectangle);
				drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Copy selected nodes to clipboard
		/// </summary>
		/// <returns>true if successful, false otherwise</returns>
		internal bool CopySelectedNodesToClipboard()
		{
			LECMark mark = GetNodeEditTarget();
			if (mark == null)
				return false;

			// Copying leaves the mark unchanged, so there is no repaint, no Dirty flag and no
			// event.
			return mark.CopySelectedPolySegmentsToClipboard();
		}

		/// <summary>
		/// Paste nodes from clipboard
		/// </summary>
		/// <returns>true if nodes added to current object successfully, false otherwise</returns>
		internal bool PasteNodesFromClipboard()
		{
			LECMark mark = GetNodeEditTarget();
			if (mark == null)
				return false;
		
			drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);
			bool result = mark.PastePolySegmentsFromClipboard();
			if (result)
			{
				// manage native object for node count change
				// recalculate outline and sync native object
				float[] outlineVectors = RenderSegmentList(ref mark.polySegmentList);
				float[] outlineAux = null;
				mark.OutlineList = outlineVectors;
				if (!IsUserControl)
				{
					LECLibrary.Instance.SetLECObjectVectors(this, mark, VectorlistType.Outline, outlineVectors);
					LECLibrary.Instance.GetLECObjectVectors(this, mark, VectorlistType.Points, ref outlineVectors, ref outlineAux);
					mark.SetVectors(VectorlistType.Points, ref outlineVectors, ref outlineAux);
					LECLibrary.Instance.GetLECObjectVectors(this, mark, VectorlistType.LeadInOutPoints, ref outlineVectors, ref outlineAux);
					mark.SetVectors(VectorlistType.LeadInOutPoints, ref outlineVectors, ref outlineAux);
				}
				PrepareHandles(convertWorldToScreenMatrix, SelectedObjectsBoundingRectangle);
				Dirty = true;
				LECLibrary.Instance.ManagedJobEvent(ContainingControl,
					new LECJobEventArgs(LECJobEventType.OnObjectNodePaste, new LECBase[] { mark }, this));
				drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);
			}

			return result;
		}
		#endregion
		#endregion
	}
}
