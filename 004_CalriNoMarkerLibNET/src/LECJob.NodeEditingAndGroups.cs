/*
 * Performs node-level editing on a single selected mark and groups or ungroups selected marks
 * within the job. Every node edit first calls GetNodeEditTarget, which yields a mark only when
 * exactly one object is selected and it is an LECMark. Most edits then repaint the old area, back
 * up the outline, and ask the mark to do the edit. On success they flatten the mark's polysegments
 * into a float vector with RenderSegmentList and store it as OutlineList. Outside a user control
 * they also push it to LECLibrary and read back power and lead data, then rebuild grab handles,
 * raise a job event and repaint. Grouping numbers a new ObjectGroup, fills it with the selected
 * marks and pulls them into consecutive positions in objectList.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using WW.Cad.Drawing;
using WW.Cad.Base;


using CalriNo.LocalizedStrings;
using CalriNo.LECCommonLib;
using DXFAttributes = WW.Cad.Model.Tables.DxfAttributes;
using DXFEntity = WW.Cad.Model.Entities.Entity;
using XDataEntries = WW.Cad.Model.Tables.ExtendedDataEntries;

namespace CalriNo.MarkerLib.NET {
	/// <summary> 
	/// A job consists of a group of objects, and defines the bounds of a work piece that the objects are drawn on
	/// </summary>
	public sealed partial class LECJob : GlobalizedObject, IDisposable{

        /// <summary>
        /// Sync the object list with the selected objects list, so the selected objects list
        /// </summary>
        internal void SynchronizeSelectedObjectsWithSelectedObjectList() {
            // foundSel records whether any object had its Selected flag set, and foundMark whether
            // at least one of those is an LECMark.
            bool foundSel = false;
            bool foundMark = false;
            // Appends each object whose Selected flag is set, in objectList order, to
            // selectedObjectList; the list is not emptied first.
            foreach (LECBase obj in objectList) {
                if (!obj.Selected)
                    continue;
                selectedObjectList.Add(obj);
                foundSel = true;
                if (obj is LECMark)
                    foundMark = true;
            }
            // With nothing selected, no handles are rebuilt, nothing is repainted and no OnSelect
            // event is raised.
            if (foundSel) {
                //selected objects may contain marks, on which we show node vector dots
                //reset the grab handles to the new group since the selected object(s) may have changed
                if (foundMark) {
                    // Grab handles are rebuilt from the current world-to-screen matrix and the
                    // selection's bounding rectangle only when a mark is among the selected
                    // objects, then switched on.
                    PrepareHandles(this.convertWorldToScreenMatrix, this.SelectedObjectsBoundingRectangle);
                    grabHandles.handleState = GrabHandles.GrabHandleState.On;
                }
                // Repaints the selection area including handles, passing false so child controls
                // are not invalidated.
                drawingControl.Invalidate(this.SelectedObjectsClipRectangleWithHandles, false);
                // The event carries every selected object, not only the marks.
                LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(
                    LECJobEventType.OnSelect, SelectedObjectList.ToArray(), this));
            }
        }



		#region object selection, intersection hint etc


		/// <summary>
		/// This method will be removed when the navigation is implemented in the labeling application 
		/// </summary>
		/// <param name="toSelectArray"></param>
		public void SelectNodes(object[] toSelectArray) {
			// Existing node selection is dropped first, so the call replaces rather than extends
			// it; ClearSelectedNodes acts only when exactly one mark is selected.
			ClearSelectedNodes();
			// A null or empty array leaves the node selection cleared and raises no event.
			if(toSelectArray == null || toSelectArray.Length == 0) return;
			// Only the first element's type gates the whole call; if it is not an LECSegment
			// nothing is selected and no event is raised.
			if((toSelectArray[0] as LECSegment) == null) return;
			LECSegment nseg = null;
			// Later elements that are not segments are skipped one by one, so [segA, x, segB]
			// selects segA and segB.
			for(int i=0;i < toSelectArray.Length; i++) {
				nseg = toSelectArray[i] as LECSegment;
				// Selection goes through the segment's parent polysegment rather than setting a
				// flag on the segment directly.
				if(nseg != null) nseg.ParentPolySegment.SelectSegment(nseg, true);
			}
			// The event carries the array exactly as passed, including any non-segment entries.
			LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(
                            LECJobEventType.OnObjectNodeSelect, toSelectArray, this));
            drawingControl.Invalidate(this.SelectedObjectsClipRectangleWithHandles, false);
        }

		/// <summary>
		/// Select the all the segment ends (interpolated points) on all polylinks containing
		/// highlighted segments. Selected nodes are blue and end nodes mouse-overed are orange
		/// </summary>
		internal void SelectPolylineContainingSelectedNode() {
			// Polylines that hold at least one selected segment; with none, the method returns
			// without touching the selection.
			List<LECPolySegment> polySegLst = this.PolylinesWithSelectedSegmentList;
			if(polySegLst.Count == 0) return;
			List<LECSegment> sel = new List<LECSegment>();
			// Flattens every segment of those polylines, so two polylines of 3 and 4 segments give
			// 7 nodes to select.
			foreach(LECPolySegment seg in polySegLst){
				foreach(LECSegment subSeg in seg.SegmentList){
					sel.Add(subSeg);
				}
			}//end for each lec polysegment
			object[] selected = sel.ToArray();
			// SelectNodes clears the current node selection before selecting the collected nodes,
			// then raises OnObjectNodeSelect.
			SelectNodes(selected);
			// The property inspector is shown the same segment array that was selected.
			LECLibrary.Instance.PropertyInspectorBrowseObjects(this, selected);
		}


		internal void ClearSelectedNodes() {
			// Node selection is cleared by turning off Selected on each polysegment of the lone
			// selected mark; with no single mark selected this does nothing.
			LECMark seg = GetNodeEditTarget();
			if(seg == null) return;
			foreach(LECPolySegment pseg in seg.PolySegmentList)
				pseg.Selected = false;
		}
		
        internal void ClearIntersectionHint() {
			// Drops the mark's intersection hint segment; does nothing unless exactly one mark is
			// selected.
			LECMark seg = GetNodeEditTarget();
			if(seg == null) return;
			seg.IntersectionHintSegment = null;
		}

		//select or deselect segments on ctrl click, otherwise one a time
		private void ManageNodeSelection(bool ctrlDown, LECSegment seg) {
			// No node edit target means the click is ignored and no event is raised.
			LECMark segParent = GetNodeEditTarget();
			if(segParent == null) return;
			// With Ctrl held, the clicked node's selection is flipped while the rest of the node
			// selection stays as it is.
			if (ctrlDown) {
				seg.ParentPolySegment.SelectSegment(seg, !seg.Selected);
				// The node-select event names the parent mark, not the clicked segment.
				LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(
					LECJobEventType.OnObjectNodeSelect, new LECBase[]{segParent}, this));
				return;
			}
			// Without Ctrl, clicking a node that is already selected keeps the whole current node
			// selection and raises no event.
			if(seg.Selected) return;
			// Otherwise the click replaces the node selection with just this node.
			ClearSelectedNodes();
			seg.ParentPolySegment.SelectSegment(seg, true);
            LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(
                            LECJobEventType.OnObjectNodeSelect, new LECBase[] { segParent }, this));
        }

		//if we selected a lead in/out we want to see the matched lead out/in and vice versa
		private void selectMatchedNode() {
			// Reads the hitSegment field, so it must be set before this runs, and acts only when
			// that segment is now selected.
			if(hitSegment.Selected) { //means we just selected it
				// Only polysegments with a lead-in or a lead-out take part in matching.
				LECPolySegment pseg = hitSegment.ParentPolySegment;
			    if(pseg.HasLeadIn || pseg.HasLeadOut){
					// lead is the first segment GetFirstSegment finds whose lead type is None or
					// End_Lead_In.
					LECSegment lead = pseg.GetFirstSegment(delegate(LECSegment s){
                        return (s.LeadInOutType == LECSegment.SequenceLeadInOutType.None ||
                            s.LeadInOutType == LECSegment.SequenceLeadInOutType.End_Lead_In);
					});
					// matchLead is the last segment GetLastSegment finds whose lead type is None
					// or Begin_Lead_Out.
					LECSegment matchLead = pseg.GetLastSegment(delegate(LECSegment s){
                        return (s.LeadInOutType == LECSegment.SequenceLeadInOutType.None ||
                            s.LeadInOutType == LECSegment.SequenceLeadInOutType.Begin_Lead_Out);
					});
					// Selecting one of the two ends also selects the other, so the matched lead-in
					// and lead-out show together; the null checks cover a polysegment where no
					// segment fits.
					if(hitSegment == matchLead && lead != null){
						lead.ParentPolySegment.SelectSegment(lead, true);
					}
					if(hitSegment == lead  && matchLead != null){
						matchLead.ParentPolySegment.SelectSegment(matchLead, true);
					}
				}
			}
		}

//select all segments on a sequence, for property inspection
		private void ManageSegmentSelection() {
			// Clears node selection, then reports the first selected object for segment-level
			// inspection; selectedObjectList must not be empty here or the index read throws.
			ClearSelectedNodes();
			LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(
				LECJobEventType.OnObjectSegmentSelect, new LECBase[]{selectedObjectList[0]}, this));
		}

		/// <summary>
		/// Returns the mark to edit nodes on; zero selected objects, more than one, or a single
		/// non-mark all give null, which every node operation treats as "do nothing".
		/// </summary>
		private LECMark GetNodeEditTarget() {
			if(SelectedObjectCount != 1)
				return null;
			if(!(selectedObjectList[0] is LECMark))
				return null;
			return (selectedObjectList[0] as LECMark);
		}

        /// <summary>
        /// Template for the node edits below: returns false with no changes when there is no
        /// target, and false after only a repaint and outline backup when the mark rejects the
        /// edit.
        /// </summary>
        internal bool AddVectorNodeAtIntersectionHint() {
            LECMark seg = GetNodeEditTarget();
            if (seg == null) return false;
            // The area is invalidated before the edit so the old outline is repainted even if the
            // edit changes the bounds.
            drawingControl.Invalidate(this.SelectedObjectsClipRectangleWithHandles, false);
            // The outline is backed up before the mark changes its polysegments.
            seg.BackupOutlineList();
            if (seg.AddVectorNodeAtIntersectionHint()) {
                // The edited polysegments are flattened into the job vector format; the field is
                // passed by ref, as RenderSegmentList requires.
                float[] outlist = RenderSegmentList(ref seg.polySegmentList);
                float[] back = null;
                seg.OutlineList = outlist;
                // Inside a user control only the local OutlineList is updated and LECLibrary is
                // not called.
                if (!IsUserControl) {
                    // The library receives the new outline first, and only then is asked for the
                    // process parameters and lead outlines matching it.
                    LECLibrary.Instance.SetLECObjectVectors(this, seg, LECDefinitions.VectorlistType.OutlineVector, outlist);
                    //restore the power settings
                    LECLibrary.Instance.GetLECObjectVectors(this, seg, LECDefinitions.VectorlistType.ProcessParameters, ref outlist, ref back);
                    seg.SetVectors(LECDefinitions.VectorlistType.ProcessParameters, ref outlist, ref back);
                    LECLibrary.Instance.GetLECObjectVectors(this, seg, LECDefinitions.VectorlistType.LeadInOutOutlines, ref outlist, ref back);
                    seg.SetVectors(LECDefinitions.VectorlistType.LeadInOutOutlines, ref outlist, ref back);
                }
                // Handles are rebuilt because adding a node can change the bounding rectangle.
                PrepareHandles(convertWorldToScreenMatrix, SelectedObjectsBoundingRectangle);
                Dirty = true;
                LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(
                    LECJobEventType.OnObjectNodeAdd, new LECBase[] { seg }, this));
                // Unlike the lead and join edits, node and power-ramp additions also push the
                // mark's properties to the library.
                LECLibrary.Instance.SetLECObjectProps(this, seg);
                // A second repaint covers the new bounds after the edit.
                drawingControl.Invalidate(this.SelectedObjectsClipRectangleWithHandles, false);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same sequence as AddVectorNodeAtIntersectionHint, with the mark adding a power-ramp node
        /// at the hint instead of a vector node.
        /// </summary>
        internal bool AddPowerRampNodeAtIntersectionHint() {
            LECMark seg = GetNodeEditTarget();
            if (seg == null) return false;
            drawingControl.Invalidate(this.SelectedObjectsClipRectangleWithHandles, false);
            seg.BackupOutlineList();
            // Success here leads to a ramp marker in the rendered vector, since RenderSegmentList
            // writes an extra record for each segment with a power ramp type.
            if (seg.AddPowerRampNodeAtIntersectionHint()) {
                float[] outlist = RenderSegmentList(ref seg.polySegmentList);
                float[] back = null;
                seg.OutlineList = outlist;
                if (!IsUserControl) {
                    LECLibrary.Instance.SetLECObjectVectors(this, seg, LECDefinitions.VectorlistType.OutlineVector, outlist);
                    //restore the power settings
                    LECLibrary.Instance.GetLECObjectVectors(this, seg, LECDefinitions.VectorlistType.ProcessParameters, ref outlist, ref back);
                    seg.SetVectors(LECDefinitions.VectorlistType.ProcessParameters, ref outlist, ref back);
                    LECLibrary.Instance.GetLECObjectVectors(this, seg, LECDefinitions.VectorlistType.LeadInOutOutlines, ref outlist, ref back);
                    seg.SetVectors(LECDefinitions.VectorlistType.LeadInOutOutlines, ref outlist, ref back);
                }
                PrepareHandles(convertWorldToScreenMatrix, SelectedObjectsBoundingRectangle);
                Dirty = true;
                LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(
                    LECJobEventType.OnObjectNodeAdd, new LECBase[] { seg }, this));
                LECLibrary.Instance.SetLECObjectProps(this, seg);
                drawingControl.Invalidate(this.SelectedObjectsClipRectangleWithHandles, false);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Adds a lead-in at the selected segment; despite the method name, the mark call does not
        /// use the intersection hint.
        /// </summary>
        internal bool AddLeadInAtIntersectionHint() {
			LECMark seg = GetNodeEditTarget();
			if(seg == null) return false;
            drawingControl.Invalidate(this.SelectedObjectsClipRectangleWithHandles, false);
			seg.BackupOutlineList();
			// A false result leaves the outline backed up but unchanged, and no event is raised.
			if(seg.AddLeadInAtSelectedSegment()) {
				float[] outlist = RenderSegmentList(ref seg.polySegmentList);
                float[] back = null;
                seg.OutlineList = outlist;
                if (!IsUserControl) {
				    LECLibrary.Instance.SetLECObjectVectors(this, seg, LECDefinitions.VectorlistType.OutlineVector, outlist);
                    //restore the power settings
                    LECLibrary.Instance.GetLECObjectVectors(this, seg, LECDefinitions.VectorlistType.ProcessParameters, ref outlist, ref back);
                    seg.SetVectors(LECDefinitions.VectorlistType.ProcessParameters, ref outlist, ref back);
                    LECLibrary.Instance.GetLECObjectVectors(this, seg, LECDefinitions.VectorlistType.LeadInOutOutlines, ref outlist, ref back);
                    seg.SetVectors(LECDefinitions.VectorlistType.LeadInOutOutlines, ref outlist, ref back);
                }
				PrepareHandles(convertWorldToScreenMatrix, SelectedObjectsBoundingRectangle);
				Dirty = true;
				// Raises the same OnObjectNodeAdd event as node additions, but does not call
				// SetLECObjectProps.
				LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(
					LECJobEventType.OnObjectNodeAdd, new LECBase[]{seg}, this));
                drawingControl.Invalidate(this.SelectedObjectsClipRectangleWithHandles, false);
				return true;
			}
			return false;
		}

        /// <summary>
        /// Mirror of AddLeadInAtIntersectionHint for a lead-out at the selected segment.
        /// </summary>
        internal bool AddLeadOutAtIntersectionHint() {
			LECMark seg = GetNodeEditTarget();
			if(seg == null) return false;
            drawingControl.Invalidate(this.SelectedObjectsClipRectangleWithHandles, false);
			seg.BackupOutlineList();
			// RenderSegmentList writes a lead marker record before each segment that carries a
			// lead type, so the new lead-out appears in the vector.
			if(seg.AddLeadOutAtSelectedSegment()) {
				float[] outlist = RenderSegmentList(ref seg.polySegmentList);
                float[] back = null;
                seg.OutlineList = outlist;
                if (!IsUserControl) {
				    LECLibrary.Instance.SetLECObjectVectors(this, seg, LECDefinitions.VectorlistType.OutlineVector, outlist);
                    //restore the power settings
                    LECLibrary.Instance.GetLECObjectVectors(this, seg, LECDefinitions.VectorlistType.ProcessParameters, ref outlist, ref back);
                    seg.SetVectors(LECDefinitions.VectorlistType.ProcessParameters, ref outlist, ref back);
                    LECLibrary.Instance.GetLECObjectVectors(this, seg, LECDefinitions.VectorlistType.LeadInOutOutlines, ref outlist, ref back);
                    seg.SetVectors(LECDefinitions.VectorlistType.LeadInOutOutlines, ref outlist, ref back);
                }
                PrepareHandles(convertWorldToScreenMatrix, SelectedObjectsBoundingRectangle);
				Dirty = true;
				LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(
					LECJobEventType.OnObjectNodeAdd, new LECBase[]{seg}, this));
                drawingControl.Invalidate(this.SelectedObjectsClipRectangleWithHandles, false);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Reverses the curve of the selected nodes and reports OnObjectNodeReverseCurve; otherwise
		/// the same as the node additions.
		/// </summary>
		internal bool ReverseCurveSelectedNodes() {
            LECMark seg = GetNodeEditTarget();
            if (seg == null) return false;
            drawingControl.Invalidate(this.SelectedObjectsClipRectangleWithHandles, false);
            seg.BackupOutlineList();
            // The mark decides whether the reversal applies; on false nothing beyond the initial
            // repaint and backup happens.
            if (seg.ReverseCurveSelectedNodes()) {
                float[] outlist = RenderSegmentList(ref seg.polySegmentList);
                float[] back = null;
                seg.OutlineList = outlist;
                if (!IsUserControl) {
                    LECLibrary.Instance.SetLECObjectVectors(this, seg, LECDefinitions.VectorlistType.OutlineVector, outlist);
                    //restore the power settings
                    LECLibrary.Instance.GetLECObjectVectors(this, seg, LECDefinitions.VectorlistType.ProcessParameters, ref outlist, ref back);
                    seg.SetVectors(LECDefinitions.VectorlistType.ProcessParameters, ref outlist, ref back);
                    LECLibrary.Instance.GetLECObjectVectors(this, seg, LECDefinitions.VectorlistType.LeadInOutOutlines, ref outlist, ref back);
                    seg.SetVectors(LECDefinitions.VectorlistType.LeadInOutOutlines, ref outlist, ref back);
                }
                PrepareHandles(convertWorldToScreenMatrix, SelectedObjectsBoundingRectangle);
                Dirty = true;
                LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(
                    LECJobEventType.OnObjectNodeReverseCurve, new LECBase[] { seg }, this));
                drawingControl.Invalidate(this.SelectedObjectsClipRectangleWithHandles, false);
                return true;
            }

            return false;
		}

		/// <summary>
		/// Splits the mark at the selected nodes while keeping the result in the same mark.
		/// </summary>
		internal bool BreakApartSelectedNodes() {
			LECMark seg = GetNodeEditTarget();
			if(seg == null) return false;
            drawingControl.Invalidate(this.SelectedObjectsClipRectangleWithHandles, false);
            seg.BackupOutlineList();
			// A false result returns at once, after the repaint and outline backup.
			if(!seg.BreakApartSelectedNodes()) return false;
				float[] outlist = RenderSegmentList(ref seg.polySegmentList);
            float[] back = null;
                seg.OutlineList = outlist;
                if (!IsUserControl) {
				LECLibrary.Instance.SetLECObjectVectors(this, seg, LECDefinitions.VectorlistType.OutlineVector, outlist);
                //restore the power settings
                LECLibrary.Instance.GetLECObjectVectors(this, seg, LECDefinitions.VectorlistType.ProcessParameters, ref outlist, ref back);
                seg.SetVectors(LECDefinitions.VectorlistType.ProcessParameters, ref outlist, ref back);
                LECLibrary.Instance.GetLECObjectVectors(this, seg, LECDefinitions.VectorlistType.LeadInOutOutlines, ref outlist, ref back);
                seg.SetVectors(LECDefinitions.VectorlistType.LeadInOutOutlines, ref outlist, ref back);
            }
				PrepareHandles(convertWorldToScreenMatrix, SelectedObjectsBoundingRectangle);
            // Here the repaint comes before Dirty and the event, which does not change what is
            // drawn.
            drawingControl.Invalidate(this.SelectedObjectsClipRectangleWithHandles, false);
            Dirty = true;
            LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(
				LECJobEventType.OnObjectNodeBreakApart, new LECBase[]{seg}, this));
			return true;
		}

        /// <summary>
        /// Removes the selected nodes from the mark into a new polyline mark that becomes the
        /// selection.
        /// </summary>
        internal bool BreakOutSelectedNodes() {
            LECMark seg = GetNodeEditTarget();
            if (seg == null) return false;
            drawingControl.Invalidate(this.SelectedObjectsClipRectangleWithHandles, false);
            seg.BackupOutlineList();
            // The mark fills extracted with the polysegments it removed; they are rendered
            // separately after the remaining outline is stored.
            List<LECPolySegment> extracted = new List<LECPolySegment>();
            if (!seg.BreakOutSelectedNodes(ref extracted)) return false;
                float[] outlist = RenderSegmentList(ref seg.polySegmentList);
            float[] back = null;
                seg.OutlineList = outlist;
                if (!IsUserControl) {
                LECLibrary.Instance.SetLECObjectVectors(this, seg, LECDefinitions.VectorlistType.OutlineVector, outlist);
                //restore the power settings
                LECLibrary.Instance.GetLECObjectVectors(this, seg, LECDefinitions.VectorlistType.ProcessParameters, ref outlist, ref back);
                seg.SetVectors(LECDefinitions.VectorlistType.ProcessParameters, ref outlist, ref back);
                LECLibrary.Instance.GetLECObjectVectors(this, seg, LECDefinitions.VectorlistType.LeadInOutOutlines, ref outlist, ref back);
                seg.SetVectors(LECDefinitions.VectorlistType.LeadInOutOutlines, ref outlist, ref back);
            }
                PrepareHandles(convertWorldToScreenMatrix, SelectedObjectsBoundingRectangle);
            drawingControl.Invalidate(this.SelectedObjectsClipRectangleWithHandles, false);
            Dirty = true;
            // The event for the source mark is OnObjectBreakApart, not the node-level break-apart
            // event.
            LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(
                LECJobEventType.OnObjectBreakApart, new LECBase[] { seg }, this));
            //Create the new polysegment
            outlist = RenderSegmentList(ref extracted);
            // The new polyline object is built from the source mark and the extracted vector.
            LECMark newSeg = AddPolylineObject(seg, outlist);
            // Selection moves to the new mark, so later node edits target it rather than the
            // source.
            SelectObjects(new object[]{ newSeg});
            OnObjectPropertyChange(new LECPropertyEventArgs(new object[]{newSeg}, null, ""));
            // All nodes of the new mark are selected so its full outline shows as node-selected.
            if (newSeg != null) newSeg.SelectAllNodes();
            // A separate OnSelect event reports the selection change after the break-out event.
            LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(
                LECJobEventType.OnSelect, new LECBase[] { newSeg }, this));
            // The inspector browses the new mark's polysegments rather than the mark itself.
            LECLibrary.Instance.PropertyInspectorBrowseObjects(this, newSeg.PolySegmentList.ToArray());
            return true;
        }

		/// <summary>
		/// Joins the selected nodes inside the mark and reports OnObjectNodeJoin.
		/// </summary>
		internal bool JoinSelectedNodes() {
			LECMark seg = GetNodeEditTarget();
			if(seg == null) return false;
            drawingControl.Invalidate(this.SelectedObjectsClipRectangleWithHandles, false);
            seg.BackupOutlineList();
			// The mark decides whether the selected nodes can be joined; with false the outline
			// stays as backed up.
			if(seg.JoinSelectedNodes()){
					float[] outlist = RenderSegmentList(ref seg.polySegmentList);
                float[] back = null;
                        seg.OutlineList = outlist;
                        if (!IsUserControl) {
					LECLibrary.Instance.SetLECObjectVectors(this, seg, LECDefinitions.VectorlistType.OutlineVector, outlist);
                    //restore the power settings
                    LECLibrary.Instance.GetLECObjectVectors(this, seg, LECDefinitions.VectorlistType.ProcessParameters, ref outlist, ref back);
                    seg.SetVectors(LECDefinitions.VectorlistType.ProcessParameters, ref outlist, ref back);
                    LECLibrary.Instance.GetLECObjectVectors(this, seg, LECDefinitions.VectorlistType.LeadInOutOutlines, ref outlist, ref back);
                    seg.SetVectors(LECDefinitions.VectorlistType.LeadInOutOutlines, ref outlist, ref back);
                }
					PrepareHandles(convertWorldToScreenMatrix, SelectedObjectsBoundingRectangle);
				    Dirty = true;
				    LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(
					    LECJobEventType.OnObjectNodeJoin, new LECBase[]{seg}, this));
            	    drawingControl.Invalidate(this.SelectedObjectsClipRectangleWithHandles, false);
					return true;
				}
            return false;
		}

        /// <summary>
        /// Moves the selected nodes onto a common point; power state is stashed first and restored
        /// on both the success and the failure path.
        /// </summary>
        internal bool MakeCoincidentSelectedNodes() {
			LECMark seg = GetNodeEditTarget();
			if(seg == null) return false;
            // The stash happens before any repaint or backup, so every return after this point
            // must restore it.
            stashPowerStateNodes();
            drawingControl.Invalidate(this.SelectedObjectsClipRectangleWithHandles, false);
            seg.BackupOutlineList();
            if (seg.MakeNodesCoincident()) {
                float[] outlist = RenderSegmentList(ref seg.polySegmentList);
                float[] back = null;
                seg.OutlineList = outlist;
                if (!IsUserControl) {
                    LECLibrary.Instance.SetLECObjectVectors(this, seg, LECDefinitions.VectorlistType.OutlineVector, outlist);
                    //restore the power settings
                    LECLibrary.Instance.GetLECObjectVectors(this, seg, LECDefinitions.VectorlistType.ProcessParameters, ref outlist, ref back);
                    seg.SetVectors(LECDefinitions.VectorlistType.ProcessParameters, ref outlist, ref back);
                    LECLibrary.Instance.GetLECObjectVectors(this, seg, LECDefinitions.VectorlistType.LeadInOutOutlines, ref outlist, ref back);
                    seg.SetVectors(LECDefinitions.VectorlistType.LeadInOutOutlines, ref outlist, ref back);
                }
                PrepareHandles(convertWorldToScreenMatrix, SelectedObjectsBoundingRectangle);
                Dirty = true;
                // Reported as an OnObjectNodeOffset event, since the nodes are moved rather than
                // added.
                LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(
                    LECJobEventType.OnObjectNodeOffset, new LECBase[] { seg }, this));
                drawingControl.Invalidate(this.SelectedObjectsClipRectangleWithHandles, false);
                // Power state is restored after the library write-back and the event.
                restorePowerStateNodes();

                return true;
            }
            restorePowerStateNodes();
            return false;
		}


		/// <summary>
		/// Deletes the selected nodes and refreshes outline, vectors, handles and display; it
		/// neither sets Dirty nor raises a job event.
		/// </summary>
		private bool DeleteSelectedNodes() {
			LECMark seg = GetNodeEditTarget();
			if(seg == null) return false;
            drawingControl.Invalidate(this.SelectedObjectsClipRectangleWithHandles, false);
            seg.BackupOutlineList();
			if(seg.DeleteSelectedNodes()){
					float[] outlist = RenderSegmentList(ref seg.polySegmentList);
                float[] back = null;
                        seg.OutlineList = outlist;
                        if (!IsUserControl) {
					LECLibrary.Instance.SetLECObjectVectors(this, seg, LECDefinitions.VectorlistType.OutlineVector, outlist);
                    //restore the power settings
                    LECLibrary.Instance.GetLECObjectVectors(this, seg, LECDefinitions.VectorlistType.ProcessParameters, ref outlist, ref back);
                    seg.SetVectors(LECDefinitions.VectorlistType.ProcessParameters, ref outlist, ref back);
                    LECLibrary.Instance.GetLECObjectVectors(this, seg, LECDefinitions.VectorlistType.LeadInOutOutlines, ref outlist, ref back);
                    seg.SetVectors(LECDefinitions.VectorlistType.LeadInOutOutlines, ref outlist, ref back);
                }
					PrepareHandles(convertWorldToScreenMatrix, SelectedObjectsBoundingRectangle);
            	    drawingControl.Invalidate(this.SelectedObjectsClipRectangleWithHandles, false);
					return true;
				}

            return false;
		}

		/// <summary>
		/// Copying changes nothing in the job, so there is no backup, repaint or event; the result
		/// is the mark's own success flag.
		/// </summary>
		internal bool CopySelectedNodesToClipboard() {
			LECMark seg = GetNodeEditTarget();
			if(seg == null) return false;
			return seg.CopySelectedPolySegmentsToClipboard();
		}

		/// <summary>
		/// Inserts clipboard polysegments into the target mark and reports OnObjectNodePaste.
		/// </summary>
		internal bool PasteNodesFromClipboard() {
			LECMark seg = GetNodeEditTarget();
			if(seg == null) return false;
            drawingControl.Invalidate(this.SelectedObjectsClipRectangleWithHandles, false);
            seg.BackupOutlineList();
            // If the mark pastes nothing the call returns false after only the repaint and backup.
            if (seg.PastePolySegmentsFromClipboard()){
					float[] outlist = RenderSegmentList(ref seg.polySegmentList);
                float[] back = null;
                seg.OutlineList = outlist;
                if (!IsUserControl) {
                        LECLibrary.Instance.SetLECObjectVectors(this, seg, LECDefinitions.VectorlistType.OutlineVector, outlist);
                    //restore the power settings
                    LECLibrary.Instance.GetLECObjectVectors(this, seg, LECDefinitions.VectorlistType.ProcessParameters, ref outlist, ref back);
                    seg.SetVectors(LECDefinitions.VectorlistType.ProcessParameters, ref outlist, ref back);
                    LECLibrary.Instance.GetLECObjectVectors(this, seg, LECDefinitions.VectorlistType.LeadInOutOutlines, ref outlist, ref back);
                    seg.SetVectors(LECDefinitions.VectorlistType.LeadInOutOutlines, ref outlist, ref back);
                }
                    PrepareHandles(convertWorldToScreenMatrix, SelectedObjectsBoundingRectangle);
				    Dirty = true;
					LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(
						LECJobEventType.OnObjectNodePaste, new LECBase[]{seg}, this));
            	    drawingControl.Invalidate(this.SelectedObjectsClipRectangleWithHandles, false);
					return true;
			}
			return false;
		}

		/// <summary>
		/// Removes the mark's lead-in; unlike the other edits it takes no outline backup, sets no
		/// Dirty flag and raises no event.
		/// </summary>
		private bool DeleteLeadIn() {
			LECMark seg = GetNodeEditTarget();
			if(seg == null) return false;
            drawingControl.Invalidate(this.SelectedObjectsClipRectangleWithHandles, false);
			if(seg.DeleteLeadIn()){
					float[] outlist = RenderSegmentList(ref seg.polySegmentList);
                float[] back = null;
                seg.OutlineList = outlist;
                if (!IsUserControl) {
				    LECLibrary.Instance.SetLECObjectVectors(this, seg, LECDefinitions.VectorlistType.OutlineVector, outlist);
                    //restore the power settings
                    LECLibrary.Instance.GetLECObjectVectors(this, seg, LECDefinitions.VectorlistType.ProcessParameters, ref outlist, ref back);
                    seg.SetVectors(LECDefinitions.VectorlistType.ProcessParameters, ref outlist, ref back);
                    LECLibrary.Instance.GetLECObjectVectors(this, seg, LECDefinitions.VectorlistType.LeadInOutOutlines, ref outlist, ref back);
                    seg.SetVectors(LECDefinitions.VectorlistType.LeadInOutOutlines, ref outlist, ref back);
                }
            	    PrepareHandles(convertWorldToScreenMatrix, SelectedObjectsBoundingRectangle);
            	    drawingControl.Invalidate(this.SelectedObjectsClipRectangleWithHandles, false);
					return true;
				}

            return false;
		}

		/// <summary>
		/// Mirror of DeleteLeadIn for the lead-out, with the same omissions.
		/// </summary>
		private bool DeleteLeadOut() {
			LECMark seg = GetNodeEditTarget();
			if(seg == null) return false;
            drawingControl.Invalidate(this.SelectedObjectsClipRectangleWithHandles, false);
			if(seg.DeleteLeadOut()){
					float[] outlist = RenderSegmentList(ref seg.polySegmentList);
                float[] back = null;
                seg.OutlineList = outlist;
                if (!IsUserControl) {
				    LECLibrary.Instance.SetLECObjectVectors(this, seg, LECDefinitions.VectorlistType.OutlineVector, outlist);
                    //restore the power settings
                    LECLibrary.Instance.GetLECObjectVectors(this, seg, LECDefinitions.VectorlistType.ProcessParameters, ref outlist, ref back);
                    seg.SetVectors(LECDefinitions.VectorlistType.ProcessParameters, ref outlist, ref back);
                    LECLibrary.Instance.GetLECObjectVectors(this, seg, LECDefinitions.VectorlistType.LeadInOutOutlines, ref outlist, ref back);
                    seg.SetVectors(LECDefinitions.VectorlistType.LeadInOutOutlines, ref outlist, ref back);
                }
            	    PrepareHandles(convertWorldToScreenMatrix, SelectedObjectsBoundingRectangle);
            	    drawingControl.Invalidate(this.SelectedObjectsClipRectangleWithHandles, false);
					return true;
				}

            return false;
		}

		#endregion




		/// <summary>
		/// Converts a polysegment into an array of floats for the job file vector
		/// </summary>
		/// <param name="listToRender"></param>
		/// <returns></returns>
		internal float[] RenderSegmentList(ref List<LECPolySegment> listToRender){
            // A null or empty list gives null rather than an empty array, so callers storing the
            // result may store null.
            if(listToRender == null || listToRender.Count == 0) return null;
            // Every record written is three floats: an opcode followed by two operands.
            LECDefinitions.WinLasePens lastPen = LECDefinitions.WinLasePens.None;
			bool firstPolySeg = true;
            List<float> dumpList = new List<float>();
            foreach (LECPolySegment pSeg in listToRender){
                // The first polysegment never writes a pen record, and lastPen stays None while it
                // is processed.
                if(!firstPolySeg){
                    // From the second polysegment on, a pen record is written when the pen differs
                    // from the last one written; pens P, P give a record for the second P, because
                    // lastPen was still None.
                    if(pSeg.PenColor != lastPen){
                        lastPen = pSeg.PenColor;
                        dumpList.Add((float)WinLaseOpcodes.SetPenProperties);
                        dumpList.Add((float)pSeg.PenColor);
                        dumpList.Add(0); //pen velocity?
                    }
				}else{
					firstPolySeg = false;
				}
                // For each segment the output is an optional lead record, then the segment triple
                // (opcode, X, Y), then an optional ramp record, then an optional pen-correction
                // block.
                foreach (LECSegment seg in pSeg.SegmentList){
                    // Lead records carry zero operands; only the opcode marks where a lead starts,
                    // continues or ends.
                    if(seg.LeadInOutType == LECSegment.SequenceLeadInOutType.Begin_Lead_In) {
                        dumpList.Add((float)WinLaseOpcodes.SetParameterBeginLeadIn);
                        dumpList.Add(0);
                        dumpList.Add(0); //pen velocity?
                    }else if(seg.LeadInOutType == LECSegment.SequenceLeadInOutType.Begin_Lead_Out) {
                        dumpList.Add((float)WinLaseOpcodes.SetParameterSegmentLeadOut);
                        dumpList.Add(0);
                        dumpList.Add(0); //pen velocity?
                    }else if(seg.LeadInOutType == LECSegment.SequenceLeadInOutType.Begin_End_Lead_Out) {
                        dumpList.Add((float)WinLaseOpcodes.SetParameterBeginEndLeadIn);
                        dumpList.Add(0);
                        dumpList.Add(0); //pen velocity?
                    }else if(seg.LeadInOutType == LECSegment.SequenceLeadInOutType.Continue_Lead) {
                        dumpList.Add((float)WinLaseOpcodes.SetParameterContinueLeadInOut);
                        dumpList.Add(0);
                        dumpList.Add(0); //pen velocity?
                    }else if(seg.LeadInOutType == LECSegment.SequenceLeadInOutType.End_Lead_In) {
                        dumpList.Add((float)WinLaseOpcodes.SetParameterEndLeadIn);
                        dumpList.Add(0);
                        dumpList.Add(0); //pen velocity?
                    }else if(seg.LeadInOutType == LECSegment.SequenceLeadInOutType.End_Lead_Out) {
                        dumpList.Add((float)WinLaseOpcodes.SetParameterEndLeadOut);
                        dumpList.Add(0);
                        dumpList.Add(0); //pen velocity?
                    }
                    // The segment's own record: its opcode and end point, so one plain segment
                    // yields exactly 3 floats.
                    dumpList.Add((float)seg.OpCode);
                    dumpList.Add((float)seg.LineEnd.X);
                    dumpList.Add((float)seg.LineEnd.Y);
                    // A segment with a ramp type adds a triple of ramp opcode, target percent
                    // power and 0, so a ramp-begin segment yields 6 floats.
                    if(seg.PowerRampType != LECSegment.SegmentPowerRampType.None) {
                        if(seg.PowerRampType == LECSegment.SegmentPowerRampType.Begin) {
                            dumpList.Add((float)WinLaseOpcodes.PowerRampBegin);
                        }else if(seg.PowerRampType == LECSegment.SegmentPowerRampType.Inflection) {
                            dumpList.Add((float)WinLaseOpcodes.PowerRampInflection);
                        }else if(seg.PowerRampType == LECSegment.SegmentPowerRampType.End) {
                            dumpList.Add((float)WinLaseOpcodes.PowerRampEnd);
                        }
                        dumpList.Add(seg.TargetPercentPower);
                        dumpList.Add(0);
                    }
                    // Polygon segments are followed by three parameter triples (9 floats), all
                    // with zero operands.
                    if (seg.OpCode == WinLaseOpcodes.Polygon){
                        dumpList.Add((float)WinLaseOpcodes.SetParameterPenCorrection);
                        dumpList.Add(0);
                        dumpList.Add(0); //pen velocity?
                        dumpList.Add((float)WinLaseOpcodes.PenCorrection);
                        dumpList.Add(0);
                        dumpList.Add(0); //pen velocity?
                        dumpList.Add((float)WinLaseOpcodes.SetParameterPenRun);
                        dumpList.Add(0);
                        dumpList.Add(0); //pen velocity?
                    }
                }
            }
            // The flat array is what callers store as OutlineList and send as the outline vector.
            return dumpList.ToArray();
		}//end RenderSegmentList

        /// <summary>
        /// Returns the group with this membership number, creating and registering a new empty one
        /// when none matches, so it never returns null.
        /// </summary>
        internal ObjectGroup GetObjectGroup(int groupMembership){
            ObjectGroup og;
            // Linear search; the first group with a matching number wins if duplicates exist.
            foreach (ObjectGroup theGroup in objectGroupList) {
                if (theGroup.groupMembership == groupMembership){
                    og = theGroup;
                    return og;
                }
            }
            // The new group is added through the ObjectGroupList property, while the search above
            // reads the objectGroupList field.
            og = new ObjectGroup();
            og.groupMembership = groupMembership;
            ObjectGroupList.Add(og);
            return og;
        }


        /// <summary>
        /// Puts the selected marks into a newly numbered group and pulls them into consecutive
        /// positions in objectList.
        /// </summary>
        internal void GroupSelected(){
            // The guard decides whether the current selection may be grouped; if not, nothing
            // changes and no event is raised.
            if (!SelectedObjectsCanGroup)
                return;
            // A fresh membership number, so GetObjectGroup creates the group here instead of
            // finding an existing one.
            int nextGroup = GetNextGroupMembership();
            ObjectGroup og = GetObjectGroup(nextGroup);
            LECMark lastMark = null;
            int indx = 0;
            //first set the group and reorder the markers if necessary
            foreach (LECMark m in selectedObjectList){
                // Null entries are skipped and get no membership.
                if (m == null) continue;
                m.GroupMembership = nextGroup;
                m.OwnerObjectGroup = og;
                og.objList.Add(m);
                // The first mark anchors the group: its objectList position is the start index and
                // its properties are the source for the others.
                if (lastMark == null){
                    lastMark = m;
                    indx = objectList.IndexOf(m);
                    continue;
                }
                // Each later mark should sit one past the previous; with marks at 5 and 9, the
                // second expects index 6 and is passed to SetObjectListIndex with 6.
                if (objectList.IndexOf(m) != ++indx)
                    SetObjectListIndex(m, indx);
                // lastMark is never reassigned, so each later mark copies group-dependent
                // properties from the first mark.
                if (m != lastMark)
                    m.CopyGroupDependantProperties(lastMark);
            }

            // Property change, Dirty flag, group event and inspector refresh follow, all over the
            // full selection list.
            OnObjectPropertyChange(new LECPropertyEventArgs(selectedObjectList.ToArray(), null, ""));
            Dirty = true;
            LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(
                                        LECJobEventType.OnObjectGroup, selectedObjectList.ToArray(), this));
            LECLibrary.Instance.PropertyInspectorBrowseObjects(this, selectedObjectList.ToArray());
        }

        /// <summary>
        /// Clears group membership on the selected marks and drops their group from the job.
        /// </summary>
        internal void UngroupSelected(){
            // The guard decides whether the selection may be ungrouped; if not, nothing changes
            // and no event is raised.
            if (!SelectedObjectsCanUngroup)
                return;
            ObjectGroup og = null;
            foreach (LECMark m in selectedObjectList){
                if (m == null){
                    continue;
                }
                // og ends up holding the group of the last non-null mark in the selection.
                og = m.OwnerObjectGroup;
                // Membership 0 is the value written for "no group".
                m.GroupMembership = 0;
                m.OwnerObjectGroup = null;
            }
            // Only the group held in og is removed from objectGroupList; if no non-null mark was
            // selected, none is removed.
            if (og != null)
                objectGroupList.Remove(og);
            OnObjectPropertyChange(new LECPropertyEventArgs(selectedObjectList.ToArray(), null, ""));
            Dirty = true;
            LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(
                                        LECJobEventType.OnObjectUngroup, selectedObjectList.ToArray(), this));
            LECLibrary.Instance.PropertyInspectorBrowseObjects(this, selectedObjectList.ToArray());
        }


	}//end job class
}//end ns
