/*
 * Turns the mouse-down, mouse-move and mouse-up events of the drawing canvas into selection,
 * panning, zooming and editing for a job. OnMouseDown hit-tests what lies under the pointer and
 * records a pending drag request, OnMouseMove applies that request step by step, and OnMouseUp
 * commits whatever the moves carried out, raises job events, refreshes the property inspector and
 * resets the drag state. The three handlers share the press point, the previous screen and world
 * pointer positions, the drag request and drag result, the last hit-test result and the hit object
 * or segment, so a press must come before the moves and release that use them. The drag result is
 * only set during moves, so a click without motion reaches OnMouseUp with no transform to commit.
 */
namespace CalriNo.MarkerLib.NET
{
    using CalriNo;
    using CalriNo.LocalizedStrings;
    using CalriNo.MarkerLib;
    using CalriNo.MarkerLib.NET.Properties;
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Linq;
    using System.Windows.Forms;

    public sealed partial class LECJob : GlobalizedObject, IDisposable
    {
        /// <summary>
        /// Works out what a press hits and which drag the following moves should perform, stores
        /// both in fields, and returns the hit-test result. In the Selection, PolylineSelection and
        /// NodeEdit modes the press is hit-tested; in every other mode the result stays None and
        /// only the mouse mode and button choose the drag.
        /// </summary>
        internal LECDefinitions.HitTestResult OnMouseDown(object sender, MouseEventArgs e)
        {
            this.screenMouseDownPoint.X = e.X;
            this.screenMouseDownPoint.Y = e.Y;
            this.screenPreviousMousePoint.X = e.X;
            this.screenPreviousMousePoint.Y = e.Y;
            // The press is kept in both screen and world coordinates: later moves measure pan
            // steps in pixels and edit steps in world units, each against its own previous point.
            drawingutils.ScreenPointToWorldPoint(this.convertScreenToWorldMatrix, this.screenMouseDownPoint.X, this.screenMouseDownPoint.Y, ref this.worldMousePoint);
            this.worldPreviousMousePoint.X = this.worldMousePoint.X;
            this.worldPreviousMousePoint.Y = this.worldMousePoint.Y;
            // Clears everything left from the last press, so a hit test that finds nothing leaves
            // no stale object, segment or drag request behind.
            this.dragRequest = LECDefinitions.TransformMode.None;
            this.lastHitTestResult = LECDefinitions.HitTestResult.None;
            LECDefinitions.HitTestResult hit = LECDefinitions.HitTestResult.None;
            this.hitObject = null;
            this.hitSegment = null;
            // A right press shows the hand cursor loaded from the assembly's embedded resource,
            // though a handle hit further down can replace it.
            if (e.Button == MouseButtons.Right)
            {
                this.CanvasCursor = new Cursor(base.GetType().Assembly.GetManifestResourceStream("CalriNo.MarkerLib.NET.Resources.hand.cur"));
            }
            if (((this.MousePointerMode == LECDefinitions.MouseMode.Selection) || (this.MousePointerMode == LECDefinitions.MouseMode.PolylineSelection)) || (this.MousePointerMode == LECDefinitions.MouseMode.NodeEdit))
            {
                // Selection mode hit-tests whole objects and their grab handles, with the handle
                // part going into the local hit; the two segment modes hit-test segments instead,
                // with Shift passed through.
                if (this.MousePointerMode == LECDefinitions.MouseMode.Selection)
                {
                    this.HitTestObjects(new PointF((float) this.worldMousePoint.X, (float) this.worldMousePoint.Y), this.screenMouseDownPoint, ref this.hitObject, out this.lastHitTestResult, out hit);
                }
                else
                {
                    this.HitTestSegments(this.worldMousePoint, this.screenMouseDownPoint, (Control.ModifierKeys & Keys.Shift) == Keys.Shift, ref this.hitSegment, out this.lastHitTestResult);
                }
                // Grab handles are switched off for a left press in Selection mode, or for a right
                // press that hit something. The invalidated area includes the handles so they are
                // erased, and OnMouseUp switches them back on once the selection is not empty.
                if (((e.Button == MouseButtons.Left) && (this.MousePointerMode == LECDefinitions.MouseMode.Selection)) || ((e.Button == MouseButtons.Right) && (this.lastHitTestResult != LECDefinitions.HitTestResult.None)))
                {
                    if (this.grabHandles.handleState == GrabHandles.GrabHandleState.On)
                    {
                        this.grabHandles.handleState = GrabHandles.GrabHandleState.Off;
                        this.drawingControl.Invalidate(this.SelectedObjectsClipRectangleWithHandles, false);
                    }
                }
            }
            // The hit-test result picks the drag request. Presses on empty space are handled by
            // mouse mode, presses on objects or segments also change the selection, and presses on
            // grab handles only choose a resize or rotate mode.
            switch (this.lastHitTestResult)
            {
                case LECDefinitions.HitTestResult.None:
                    switch (this.MousePointerMode)
                    {
                        case LECDefinitions.MouseMode.Selection:
                        case LECDefinitions.MouseMode.PolylineSelection:
                        case LECDefinitions.MouseMode.NodeEdit:
                            // Any button other than left on empty space pans the whole viewport.
                            // The early return skips the cursor update, the right-button pan
                            // override and BeginMouseTransforms.
                            if (e.Button != MouseButtons.Left)
                            {
                                this.dragRequest = LECDefinitions.TransformMode.PanOnFullViewport;
                                return this.lastHitTestResult;
                            }
                            if (this.MousePointerMode == LECDefinitions.MouseMode.Selection)
                            {
                                // A left press on empty space in Selection mode starts a
                                // rubber-band block select. It first clears the selection, raises
                                // OnClearSelection for this job and empties the property
                                // inspector, so the band always builds a fresh selection.
                                this.dragRequest = LECDefinitions.TransformMode.BlockSelect;
                                this.ClearSelectedObjects(false);
                                LECLibrary.Instance.ManagedJobEvent(this.ContainingControl, new LECJobEventArgs(LECJobEventType.OnClearSelection, new LECJob[] { this }, null));
                                LECLibrary.Instance.PropertyInspectorBrowseObjects(this, null);
                                return this.lastHitTestResult;
                            }
                            // In the two segment modes, a left press on empty space starts a range
                            // select over segments and clears the selected nodes and the
                            // intersection hint first.
                            this.dragRequest = LECDefinitions.TransformMode.SegmentRangeSelect;
                            this.ClearSelectedNodes();
                            this.ClearIntersectionHint();
                            return this.lastHitTestResult;

                        case LECDefinitions.MouseMode.Zoom:
                        case LECDefinitions.MouseMode.Pan:
                            // In Zoom and Pan modes a press on empty space pans, whatever the
                            // button.
                            this.dragRequest = LECDefinitions.TransformMode.PanOnFullViewport;
                            return this.lastHitTestResult;

                        case LECDefinitions.MouseMode.ZoomSelection:
                            if (e.Button != MouseButtons.Left)
                            {
                                this.dragRequest = LECDefinitions.TransformMode.PanOnFullViewport;
                                return this.lastHitTestResult;
                            }
                            // In ZoomSelection mode a left press starts a zoom window, and any
                            // other button pans.
                            this.dragRequest = LECDefinitions.TransformMode.NewZoomWindow;
                            return this.lastHitTestResult;
                    }
                    break;

                case LECDefinitions.HitTestResult.NativeObject:
                    // Only the left button starts a move of the object. A right press still goes
                    // on to the selection update below, so it selects without dragging.
                    if (e.Button == MouseButtons.Left)
                    {
                        this.CanvasCursor = Cursors.SizeAll;
                        this.dragRequest = LECDefinitions.TransformMode.Drag;
                    }
                    // Holding Ctrl passes true to the selection helper. Handles are rebuilt around
                    // the new selection bounds before OnSelect reports the selected objects.
                    this.ManageObjectSelection((Control.ModifierKeys & Keys.Control) == Keys.Control, this.hitObject);
                    this.PrepareHandles(this.convertWorldToScreenMatrix, this.SelectedObjectsBoundingRectangle);
                    LECLibrary.Instance.ManagedJobEvent(this.ContainingControl, new LECJobEventArgs(LECJobEventType.OnSelect, this.SelectedObjectList.ToArray(), this));
                    break;

                case LECDefinitions.HitTestResult.LineerNode:
                    // A linear node hit sets up a move on the left button and raises OnSelect for
                    // the current selection, with no selection change of its own.
                    if (e.Button == MouseButtons.Left)
                    {
                        this.CanvasCursor = Cursors.SizeAll;
                        this.dragRequest = LECDefinitions.TransformMode.Drag;
                    }
                    LECLibrary.Instance.ManagedJobEvent(this.ContainingControl, new LECJobEventArgs(LECJobEventType.OnSelect, this.SelectedObjectList.ToArray(), this));
                    break;

                case LECDefinitions.HitTestResult.GroupObject:
                    if (e.Button == MouseButtons.Left)
                    {
                        this.CanvasCursor = Cursors.SizeAll;
                        this.dragRequest = LECDefinitions.TransformMode.Drag;
                    }
                    // Same as a single object hit, but the group selection helper is used for the
                    // hit object.
                    this.ManageObjectGroupSelection((Control.ModifierKeys & Keys.Control) == Keys.Control, this.hitObject);
                    this.PrepareHandles(this.convertWorldToScreenMatrix, this.SelectedObjectsBoundingRectangle);
                    LECLibrary.Instance.ManagedJobEvent(this.ContainingControl, new LECJobEventArgs(LECJobEventType.OnSelect, this.SelectedObjectList.ToArray(), this));
                    break;

                case LECDefinitions.HitTestResult.VertexNode:
                    // A vertex node drag is requested for any button and uses the default lead
                    // type. selectMatchedNode runs after the node selection is updated.
                    this.dragRequest = LECDefinitions.TransformMode.DragVertexNode;
                    this.dragLeadType = LECSegment.SequenceLeadInOutType.Default;
                    this.ManageNodeSelection((Control.ModifierKeys & Keys.Control) == Keys.Control, this.hitSegment);
                    this.selectMatchedNode();
                    break;

                case LECDefinitions.HitTestResult.PowerStateJunctionNode:
                case LECDefinitions.HitTestResult.LeadInOutJunctionNode:
                    // Junction nodes carry the lead-in/out type of the hit segment into the drag,
                    // so the later node edits know which lead they belong to.
                    this.dragLeadType = this.hitSegment.LeadInOutType;
                    this.dragRequest = LECDefinitions.TransformMode.DragVertexNode;
                    this.ManageNodeSelection((Control.ModifierKeys & Keys.Control) == Keys.Control, this.hitSegment);
                    this.selectMatchedNode();
                    break;

                case LECDefinitions.HitTestResult.Segment:
                    // A segment that is a Begin_Lead_In or End_Lead_Out gets a plain DragSegment.
                    // Every other segment type gets DragSegmentAndSplit, and OnMouseMove treats
                    // the two differently.
                    if ((this.hitSegment.LeadInOutType == LECSegment.SequenceLeadInOutType.Begin_Lead_In) || (this.hitSegment.LeadInOutType == LECSegment.SequenceLeadInOutType.End_Lead_Out))
                    {
                        this.dragRequest = LECDefinitions.TransformMode.DragSegment;
                    }
                    else
                    {
                        this.dragRequest = LECDefinitions.TransformMode.DragSegmentAndSplit;
                    }
                    this.dragLeadType = this.hitSegment.LeadInOutType;
                    this.ManageNodeSelection((Control.ModifierKeys & Keys.Control) == Keys.Control, this.hitSegment);
                    break;

                case LECDefinitions.HitTestResult.SegmentLabel:
                    // Clicking a segment label selects the segment but starts no drag.
                    this.dragRequest = LECDefinitions.TransformMode.None;
                    this.dragLeadType = this.hitSegment.LeadInOutType;
                    this.ManageSegmentSelection();
                    break;

                // Grab-handle hits from here on set only the drag request. The corner handles map
                // to the four rotate modes, and the edge handles, including the _B variants, map
                // to the four resize modes.
                case LECDefinitions.HitTestResult.TopRight:
                    this.dragRequest = LECDefinitions.TransformMode.GrabTransformRotateTopMiddle;
                    break;

                case LECDefinitions.HitTestResult.TopRight_B:
                case LECDefinitions.HitTestResult.Left_B:
                    this.dragRequest = LECDefinitions.TransformMode.GrabTransformResizeLeftRight;
                    break;

                case LECDefinitions.HitTestResult.BottomRight:
                    this.dragRequest = LECDefinitions.TransformMode.GrabTransformRotateBottomMiddle;
                    break;

                case LECDefinitions.HitTestResult.BottomRight_B:
                case LECDefinitions.HitTestResult.Bottom:
                    this.dragRequest = LECDefinitions.TransformMode.GrabTransformResizeTopBottom;
                    break;

                case LECDefinitions.HitTestResult.TopLeft:
                    this.dragRequest = LECDefinitions.TransformMode.GrabTransformRotateRightMiddle;
                    break;

                case LECDefinitions.HitTestResult.Left:
                case LECDefinitions.HitTestResult.Right_B:
                    this.dragRequest = LECDefinitions.TransformMode.GrabTransformResizeRight;
                    break;

                case LECDefinitions.HitTestResult.BottomLeft:
                    this.dragRequest = LECDefinitions.TransformMode.GrabTransformRotateLeftMiddle;
                    break;

                case LECDefinitions.HitTestResult.Top:
                case LECDefinitions.HitTestResult.Bottom_B:
                    this.dragRequest = LECDefinitions.TransformMode.GrabTransformResizeBottom;
                    break;

                // The middle handle moves the selection just like a press on an object body.
                case LECDefinitions.HitTestResult.Middle:
                    this.dragRequest = LECDefinitions.TransformMode.Drag;
                    break;
            }
            // With panWhenMouseOnObject set, a right press pans even when it landed on an object,
            // segment or handle, replacing the request chosen above.
            if ((e.Button == MouseButtons.Right) && this.panWhenMouseOnObject)
            {
                this.dragRequest = LECDefinitions.TransformMode.PanOnFullViewport;
            }
            // The cursor follows the handle part of the hit, which only the Selection-mode object
            // hit test fills. In other modes hit stays None and the cursor set above is kept.
            switch (hit)
            {
                case LECDefinitions.HitTestResult.TopRight:
                    this.CanvasCursor = Cursors.SizeNESW;
                    break;

                case LECDefinitions.HitTestResult.TopRight_B:
                case LECDefinitions.HitTestResult.Left_B:
                    this.CanvasCursor = Cursors.SizeWE;
                    break;

                case LECDefinitions.HitTestResult.BottomRight:
                    this.CanvasCursor = Cursors.SizeNWSE;
                    break;

                case LECDefinitions.HitTestResult.BottomRight_B:
                case LECDefinitions.HitTestResult.Bottom:
                    this.CanvasCursor = Cursors.SizeNS;
                    break;

                case LECDefinitions.HitTestResult.TopLeft:
                    this.CanvasCursor = Cursors.SizeNESW;
                    break;

                case LECDefinitions.HitTestResult.Left:
                case LECDefinitions.HitTestResult.Right_B:
                    this.CanvasCursor = Cursors.SizeWE;
                    break;

                case LECDefinitions.HitTestResult.BottomLeft:
                    this.CanvasCursor = Cursors.SizeNWSE;
                    break;

                case LECDefinitions.HitTestResult.Top:
                case LECDefinitions.HitTestResult.Bottom_B:
                    this.CanvasCursor = Cursors.SizeNS;
                    break;

                case LECDefinitions.HitTestResult.Middle:
                    this.CanvasCursor = Cursors.SizeAll;
                    break;
            }
            // Only a left press starts the transform, handing it the final drag request, including
            // None when nothing draggable was hit.
            if (e.Button == MouseButtons.Left)
            {
                this.BeginMouseTransforms(this.dragRequest);
            }
            return this.lastHitTestResult;
        }

        /// <summary>
        /// Applies one step of the drag chosen at press time, or updates the hover cursor when no
        /// button is held. Each step measures its change from the stored previous point and then
        /// moves that point to the current position.
        /// </summary>
        internal void OnMouseMove(object sender, MouseEventArgs e, Control drawingControl)
        {
            LECDefinitions.HitTestResult hitResult;
            LECDefinitions.HitTestResult handleResult;
            LECDefinitions.HitTestResult segmentHitResult;
            LECSegment foundSegment;
            Point screenLineEnd;
            LECSegment slideSegment;
            LECSegment splitSegment;
            // The world position is recomputed and reported to the library on every move, whether
            // or not a button is down.
            drawingutils.ScreenPointToWorldPoint(this.convertScreenToWorldMatrix, e.X, e.Y, ref this.worldMousePoint);
            LECLibrary.Instance.JobMouseMove(this, FormatMousePos(this.worldMousePoint.X, this.worldMousePoint.Y));
            // With no button held, only the hover cursor changes. It is set only while grab
            // handles are shown and not in the NodeEdit or PolylineSelection modes, and the method
            // returns before any drag logic.
            if (e.Button == MouseButtons.None)
            {
                if (this.grabHandles.handleState == GrabHandles.GrabHandleState.On)
                {
                    if ((this.MousePointerMode != LECDefinitions.MouseMode.NodeEdit) && (this.MousePointerMode != LECDefinitions.MouseMode.PolylineSelection))
                    {
                        this.HitTestHandles(new Point(e.X, e.Y), out hitResult, out handleResult);
                        switch (handleResult)
                        {
                            case LECDefinitions.HitTestResult.None:
                                this.CanvasCursor = this.DefaultCursor;
                                break;

                            case LECDefinitions.HitTestResult.TopRight:
                                this.CanvasCursor = Cursors.SizeNESW;
                                break;

                            case LECDefinitions.HitTestResult.TopRight_B:
                            case LECDefinitions.HitTestResult.Left_B:
                                this.CanvasCursor = Cursors.SizeWE;
                                break;

                            case LECDefinitions.HitTestResult.BottomRight:
                                this.CanvasCursor = Cursors.SizeNWSE;
                                break;

                            case LECDefinitions.HitTestResult.BottomRight_B:
                            case LECDefinitions.HitTestResult.Bottom:
                                this.CanvasCursor = Cursors.SizeNS;
                                break;

                            case LECDefinitions.HitTestResult.TopLeft:
                                this.CanvasCursor = Cursors.SizeNESW;
                                break;

                            case LECDefinitions.HitTestResult.Left:
                            case LECDefinitions.HitTestResult.Right_B:
                                this.CanvasCursor = Cursors.SizeWE;
                                break;

                            case LECDefinitions.HitTestResult.BottomLeft:
                                this.CanvasCursor = Cursors.SizeNWSE;
                                break;

                            case LECDefinitions.HitTestResult.Top:
                            case LECDefinitions.HitTestResult.Bottom_B:
                                this.CanvasCursor = Cursors.SizeNS;
                                break;

                            case LECDefinitions.HitTestResult.Middle:
                                this.CanvasCursor = Cursors.SizeAll;
                                break;
                        }
                    }
                }
                return;
            }
            if (e.Button == MouseButtons.Right)
            {
                // A right drag has a dead zone of under 5 pixels on each axis. Pressed at
                // (100,100), a move to (104,103) is ignored but (105,100) counts. The previous
                // points are not updated while inside the zone, so the first pan step afterwards
                // covers the whole 5 pixels.
                if ((Math.Abs(e.X - this.screenMouseDownPoint.X) < 5) && (Math.Abs(e.Y - this.screenMouseDownPoint.Y) < 5))
                {
                    return;
                }
                // A right drag is marked as RightMouseDrag. When the request has a handler below,
                // that handler then replaces the mark with the request itself.
                this.dragResult = LECDefinitions.TransformMode.RightMouseDrag;
            }
            // The selection area is invalidated before the change, while the properties still give
            // the old bounds, and again after the change. Both the old and the new positions get
            // repainted.
            switch (this.dragRequest)
            {
                case LECDefinitions.TransformMode.None:
                    return;

                case LECDefinitions.TransformMode.Drag:
                case LECDefinitions.TransformMode.DragVertexNode:
                case LECDefinitions.TransformMode.DragSegmentAndSplit:
                case LECDefinitions.TransformMode.GrabTransformResizeLeftRight:
                case LECDefinitions.TransformMode.GrabTransformResizeTopBottom:
                case LECDefinitions.TransformMode.GrabTransformResizeRight:
                case LECDefinitions.TransformMode.GrabTransformResizeBottom:
                case LECDefinitions.TransformMode.GrabTransformRotateTopMiddle:
                case LECDefinitions.TransformMode.GrabTransformRotateBottomMiddle:
                case LECDefinitions.TransformMode.GrabTransformRotateRightMiddle:
                case LECDefinitions.TransformMode.GrabTransformRotateLeftMiddle:
                case LECDefinitions.TransformMode.GrabTransformSheerBottomLeft:
                    drawingControl.Invalidate(this.SelectedObjectsClipRectangleWithHandles, false);
                    break;
            }
            switch (this.dragRequest)
            {
                case LECDefinitions.TransformMode.BlockSelect:
                case LECDefinitions.TransformMode.SegmentRangeSelect:
                case LECDefinitions.TransformMode.NewZoomWindow:
                    // The rectangle to the previous corner is drawn again before the one to the
                    // new corner, and OnMouseUp repeats the previous-corner call once more. Each
                    // rectangle drawn here is therefore drawn twice.
                    RubberRectangle(Graphics.FromHwnd(drawingControl.Handle), this.screenMouseDownPoint, this.screenPreviousMousePoint);
                    RubberRectangle(Graphics.FromHwnd(drawingControl.Handle), this.screenMouseDownPoint, new Point(e.X, e.Y));
                    this.screenPreviousMousePoint.X = e.X;
                    this.screenPreviousMousePoint.Y = e.Y;
                    this.dragResult = this.dragRequest;
                    break;

                case LECDefinitions.TransformMode.PanOnFullViewport:
                    // Panning shifts the origin by the pixel difference from the previous move:
                    // from (200,150) to (210,145) moves the origin by (+10,-5). The matrices are
                    // then rebuilt, so the world point computed at the top of this call used the
                    // old matrix.
                    this.currentOrigin.X += e.X - this.screenPreviousMousePoint.X;
                    this.currentOrigin.Y += e.Y - this.screenPreviousMousePoint.Y;
                    this.UpdateDrawingMatrices();
                    this.dragResult = this.dragRequest;
                    break;

                case LECDefinitions.TransformMode.DragVertexNode:
                    // Power-state nodes are stashed before the nodes are offset by the world
                    // difference since the last move. OnMouseUp restores them before the edits are
                    // committed.
                    this.stashPowerStateNodes();
                    this.OffsetNodesWithMouse(new CalriNo.LECCommonLib.PointD(this.worldMousePoint.X - this.worldPreviousMousePoint.X, this.worldMousePoint.Y - this.worldPreviousMousePoint.Y));
                    this.dragResult = this.dragRequest;
                    break;

                case LECDefinitions.TransformMode.DragSegment:
                {
                    // Only on the first move of a segment drag is the press re-tested at the hit
                    // segment's line end. The filter accepts linear segments, and for a
                    // Begin_Lead_In hit a Begin_Lead_Out or End_Lead_In segment; for an
                    // End_Lead_Out hit an End_Lead_In or Begin_Lead_Out segment.
                    if (this.dragResult != this.dragRequest)
                    {
                        foundSegment = null;
                        screenLineEnd = new Point();
                        drawingutils.WorldPointToScreenPoint(this.convertWorldToScreenMatrix, this.hitSegment.LineEnd.X, this.hitSegment.LineEnd.Y, ref screenLineEnd);
                        this.HitTestSegments(this.hitSegment.LineEnd, screenLineEnd, false, ref foundSegment, out segmentHitResult, (LECSegment s) =>
                        {
                            if (s.LeadInOutType == LECSegment.SequenceLeadInOutType.Lineer)
                            {
                                return true;
                            }
                            if ((this.hitSegment.LeadInOutType == LECSegment.SequenceLeadInOutType.Begin_Lead_In) && ((s.LeadInOutType == LECSegment.SequenceLeadInOutType.Begin_Lead_Out) || (s.LeadInOutType == LECSegment.SequenceLeadInOutType.End_Lead_In)))
                            {
                                return true;
                            }
                            if ((this.hitSegment.LeadInOutType == LECSegment.SequenceLeadInOutType.End_Lead_Out) && ((s.LeadInOutType == LECSegment.SequenceLeadInOutType.End_Lead_In) || (s.LeadInOutType == LECSegment.SequenceLeadInOutType.Begin_Lead_Out)))
                            {
                                return true;
                            }
                            return false;
                        });
                        // When such a segment is found, it takes over as the hit segment and
                        // becomes the node selection. Its slide hint is set to the original
                        // segment's line end, which becomes the anchor for the slide.
                        if ((segmentHitResult != LECDefinitions.HitTestResult.None) && (foundSegment != null))
                        {
                            foundSegment.SlideHint = this.hitSegment.LineEnd;
                            this.hitSegment = foundSegment;
                            this.ManageNodeSelection((Control.ModifierKeys & Keys.Control) == Keys.Control, this.hitSegment);
                        }
                    }
                    // The slide uses the first selected segment. Its slide hint falls back to its
                    // own line end the first time and is not moved afterwards.
                    slideSegment = this.SelectedSegmentList.FirstOrDefault<LECSegment>();
                    if (slideSegment.SlideHint == null)
                    {
                        slideSegment.SlideHint = new CalriNo.LECCommonLib.PointD(slideSegment.LineEnd);
                    }
                    // Sliding measures from the fixed slide hint, not from the previous mouse
                    // point, so each step passes the full offset since the anchor. With a hint of
                    // (10,5) and the pointer at (12.5,4) the offset is (2.5,-1).
                    this.SlideNodesWithMouse(new CalriNo.LECCommonLib.PointD(this.worldMousePoint.X - slideSegment.SlideHint.X, this.worldMousePoint.Y - slideSegment.SlideHint.Y));
                    this.dragResult = this.dragRequest;
                    break;
                }
                case LECDefinitions.TransformMode.DragSegmentAndSplit:
                    // A split drag follows the same anchored slide as a plain segment drag, but
                    // skips the first-move search for a neighbouring segment.
                    splitSegment = this.SelectedSegmentList.FirstOrDefault<LECSegment>();
                    if (splitSegment.SlideHint == null)
                    {
                        splitSegment.SlideHint = new CalriNo.LECCommonLib.PointD(splitSegment.LineEnd);
                    }
                    this.SlideNodesWithMouse(new CalriNo.LECCommonLib.PointD(this.worldMousePoint.X - splitSegment.SlideHint.X, this.worldMousePoint.Y - splitSegment.SlideHint.Y));
                    this.dragResult = this.dragRequest;
                    break;

                case LECDefinitions.TransformMode.Drag:
                case LECDefinitions.TransformMode.GrabTransformResizeLeftRight:
                case LECDefinitions.TransformMode.GrabTransformResizeTopBottom:
                case LECDefinitions.TransformMode.GrabTransformResizeRight:
                case LECDefinitions.TransformMode.GrabTransformResizeBottom:
                case LECDefinitions.TransformMode.GrabTransformRotateTopMiddle:
                case LECDefinitions.TransformMode.GrabTransformRotateBottomMiddle:
                case LECDefinitions.TransformMode.GrabTransformRotateRightMiddle:
                case LECDefinitions.TransformMode.GrabTransformRotateLeftMiddle:
                    // Moves, resizes and rotations pass the drag mode and the world difference
                    // since the previous move, so the group transform builds up step by step.
                    this.TransformGroupWithMouse(this.dragRequest, new CalriNo.LECCommonLib.PointD(this.worldMousePoint.X - this.worldPreviousMousePoint.X, this.worldMousePoint.Y - this.worldPreviousMousePoint.Y));
                    this.dragResult = this.dragRequest;
                    break;
            }
            switch (this.dragRequest)
            {
                case LECDefinitions.TransformMode.PanOnFullViewport:
                    drawingControl.Invalidate();
                    break;

                case LECDefinitions.TransformMode.DragVertexNode:
                case LECDefinitions.TransformMode.DragSegment:
                case LECDefinitions.TransformMode.DragSegmentAndSplit:
                    drawingControl.Invalidate(this.SelectedObjectsClipRectangleWithHandles, false);
                    break;

                case LECDefinitions.TransformMode.Drag:
                case LECDefinitions.TransformMode.GrabTransformResizeLeftRight:
                case LECDefinitions.TransformMode.GrabTransformResizeTopBottom:
                case LECDefinitions.TransformMode.GrabTransformResizeRight:
                case LECDefinitions.TransformMode.GrabTransformResizeBottom:
                case LECDefinitions.TransformMode.GrabTransformRotateTopMiddle:
                case LECDefinitions.TransformMode.GrabTransformRotateBottomMiddle:
                case LECDefinitions.TransformMode.GrabTransformRotateRightMiddle:
                case LECDefinitions.TransformMode.GrabTransformRotateLeftMiddle:
                case LECDefinitions.TransformMode.GrabTransformSheerBottomLeft:
                    drawingControl.Invalidate(this.SelectedObjectsClipRectangleWithHandles, false);
                    break;
            }
            // The previous points advance only after a completed step. Early returns for hover,
            // the right-button dead zone or a None request leave them as they were.
            this.worldPreviousMousePoint.X = this.worldMousePoint.X;
            this.worldPreviousMousePoint.Y = this.worldMousePoint.Y;
            this.screenPreviousMousePoint.X = e.X;
            this.screenPreviousMousePoint.Y = e.Y;
        }

        /// <summary>
        /// Finishes the gesture from what the moves actually did rather than what the press
        /// requested. It commits edits, raises events, sets undo/redo state, refreshes the property
        /// inspector, returns the performed drag mode and the hit result, and clears both drag
        /// fields.
        /// </summary>
        internal void OnMouseUp(object sender, MouseEventArgs e, out LECDefinitions.TransformMode mode, out LECDefinitions.HitTestResult hit)
        {
            bool rectIsCrossed;
            Rectangle r = new Rectangle();
            // Switching on the drag result means a press without motion commits nothing. A right
            // drag that stayed RightMouseDrag also matches no case here.
            switch (this.dragResult)
            {
                case LECDefinitions.TransformMode.None:
                    // In the segment modes a click without motion still repaints the selection
                    // area.
                    if ((this.MousePointerMode == LECDefinitions.MouseMode.PolylineSelection) || (this.MousePointerMode == LECDefinitions.MouseMode.NodeEdit))
                    {
                        this.drawingControl.Invalidate(this.SelectedObjectsClipRectangleWithHandles, false);
                    }
                    break;

                case LECDefinitions.TransformMode.BlockSelect:
                case LECDefinitions.TransformMode.SegmentRangeSelect:
                case LECDefinitions.TransformMode.NewZoomWindow:
                {
                    // The last rubber rectangle is drawn once more, then the two corners become a
                    // selection rectangle along with a flag telling whether the band was drawn
                    // crosswise.
                    RubberRectangle(Graphics.FromHwnd(this.drawingControl.Handle), this.screenMouseDownPoint, this.screenPreviousMousePoint);
                    rectIsCrossed = false;
                    Rectangle screenRect = drawingutils.MousePointsToSelectionRectangle(this.screenMouseDownPoint, this.screenPreviousMousePoint, out rectIsCrossed);
                    if (this.dragResult == LECDefinitions.TransformMode.BlockSelect)
                    {
                        RectangleF ef = new RectangleF();
                        drawingutils.ScreenRectToWorldRect(this.convertScreenToWorldMatrix, screenRect, ref ef);
                        this.GroupObjectsInSelectionRect(ef, rectIsCrossed);
                        this.drawingControl.Invalidate(this.SelectedObjectsClipRectangleWithHandles, false);
                        LECLibrary.Instance.ManagedJobEvent(this.ContainingControl, new LECJobEventArgs(LECJobEventType.OnSelect, this.SelectedObjectList.ToArray(), this));
                        break;
                    }
                    if (this.dragResult == LECDefinitions.TransformMode.SegmentRangeSelect)
                    {
                        // A segment range select works on the screen rectangle directly and raises
                        // OnObjectNodeSelect, with the job itself as the sender.
                        this.SelectSegmentsInSelectionRect(screenRect);
                        this.drawingControl.Invalidate(this.SelectedObjectsClipRectangleWithHandles, false);
                        LECLibrary.Instance.ManagedJobEvent(this, new LECJobEventArgs(LECJobEventType.OnObjectNodeSelect, this.SelectedObjectList.ToArray(), this));
                        break;
                    }
                    // A zoom window converts the band into a world Rectangle, zooms to it and
                    // records the ZoomWindow undo/redo state.
                    Rectangle zoomRect = new Rectangle();
                    drawingutils.ScreenRectToWorldRect(this.convertScreenToWorldMatrix, screenRect, ref zoomRect);
                    this.ZoomToWorldRect(zoomRect, 0, 0);
                    LECLibrary.Instance.SetJobProps(this, LECDefinitions.UndoRedoState.ZoomWindow);
                    break;
                }
                case LECDefinitions.TransformMode.PanOnFullViewport:
                    // Panning already updated the origin and matrices during the moves, so only
                    // the Pan undo/redo state remains to be recorded.
                    LECLibrary.Instance.SetJobProps(this, LECDefinitions.UndoRedoState.Pan);
                    break;

                case LECDefinitions.TransformMode.DragVertexNode:
                    // Power-state nodes are restored before the segment edits and the slide hint
                    // of the hit segment are written back to the object. The job is then marked
                    // dirty and the node-offset event is raised.
                    this.restorePowerStateNodes();
                    this.CommitSegmentEditsToNativeObject();
                    this.CommitSlideHintToNativeObject(this.hitSegment);
                    this.Dirty = true;
                    LECLibrary.Instance.ManagedJobEvent(this.ContainingControl, new LECJobEventArgs(LECJobEventType.OnObjectNodeOffset, new LECJob[] { this }, null));
                    LECLibrary.Instance.SetJobProps(this, LECDefinitions.UndoRedoState.MoveObjectVertexNode);
                    break;

                case LECDefinitions.TransformMode.DragSegment:
                case LECDefinitions.TransformMode.DragSegmentAndSplit:
                    // Segment slides only need the slide hint written back, followed by the same
                    // dirty flag, event and undo/redo state as a vertex drag.
                    this.CommitSlideHintToNativeObject(this.hitSegment);
                    this.Dirty = true;
                    LECLibrary.Instance.ManagedJobEvent(this.ContainingControl, new LECJobEventArgs(LECJobEventType.OnObjectNodeOffset, new LECJob[] { this }, null));
                    LECLibrary.Instance.SetJobProps(this, LECDefinitions.UndoRedoState.MoveObjectVertexNode);
                    break;

                case LECDefinitions.TransformMode.Drag:
                case LECDefinitions.TransformMode.GrabTransformResizeLeftRight:
                case LECDefinitions.TransformMode.GrabTransformResizeTopBottom:
                case LECDefinitions.TransformMode.GrabTransformResizeRight:
                case LECDefinitions.TransformMode.GrabTransformResizeBottom:
                case LECDefinitions.TransformMode.GrabTransformRotateTopMiddle:
                case LECDefinitions.TransformMode.GrabTransformRotateBottomMiddle:
                case LECDefinitions.TransformMode.GrabTransformRotateRightMiddle:
                case LECDefinitions.TransformMode.GrabTransformRotateLeftMiddle:
                    this.CanvasCursor = Cursors.Default;
                    // After committing the transforms, the screen area where the drag began is
                    // invalidated, grown by 4 pixels on each side; for example (50,60,100,40)
                    // becomes (46,56,108,48). The new selection area is invalidated as well.
                    this.CommitMouseTransformsToNativeObjects(this.dragResult, this.convertWorldToScreenMatrix);
                    drawingutils.WorldRectToScreenRect(this.convertWorldToScreenMatrix, this.WorldStartDragClipRectangle, ref r);
                    if (!r.IsEmpty)
                    {
                        r.Inflate(4, 4);
                        this.drawingControl.Invalidate(r, false);
                    }
                    this.drawingControl.Invalidate(this.SelectedObjectsClipRectangleWithHandles, false);
                    this.Dirty = true;
                    LECLibrary.Instance.ManagedJobEvent(this.ContainingControl, new LECJobEventArgs(LECJobEventType.OnObjectTransform, this.SelectedObjectList.ToArray(), this));
                    break;
            }
            // Grab handles come back on once the selection holds at least one markable object and
            // they are still off from the press.
            if ((this.SelectedMarkableObjectCount > 0) && (this.grabHandles.handleState == GrabHandles.GrabHandleState.Off))
            {
                this.grabHandles.handleState = GrabHandles.GrabHandleState.On;
                this.drawingControl.Invalidate(this.SelectedObjectsClipRectangleWithHandles, false);
            }
            // When the press hit nothing and the gesture was not a pan, the inspector is emptied
            // after a plain click or a segment range select, and otherwise shows the selected
            // objects. Node and segment hits show the selected segments, and any other hit shows
            // the selected objects.
            switch (this.lastHitTestResult)
            {
                case LECDefinitions.HitTestResult.None:
                    if (this.dragResult != LECDefinitions.TransformMode.PanOnFullViewport)
                    {
                        if ((this.dragResult == LECDefinitions.TransformMode.None) || (this.dragResult == LECDefinitions.TransformMode.SegmentRangeSelect))
                        {
                            LECLibrary.Instance.PropertyInspectorBrowseObjects(this, null);
                        }
                        else
                        {
                            LECLibrary.Instance.PropertyInspectorBrowseObjects(this, this.selectedObjectList.ToArray());
                        }
                    }
                    break;

                case LECDefinitions.HitTestResult.VertexNode:
                case LECDefinitions.HitTestResult.PowerStateJunctionNode:
                case LECDefinitions.HitTestResult.LeadInOutJunctionNode:
                case LECDefinitions.HitTestResult.Segment:
                case LECDefinitions.HitTestResult.SegmentLabel:
                    LECLibrary.Instance.PropertyInspectorBrowseObjects(this, this.SelectedSegmentList.ToArray());
                    break;

                default:
                    LECLibrary.Instance.PropertyInspectorBrowseObjects(this, this.selectedObjectList.ToArray());
                    break;
            }
            // The outputs are copied before the drag fields are reset to None, so the caller gets
            // what this gesture did and the next press starts clean.
            mode = this.dragResult;
            hit = this.lastHitTestResult;
            this.dragRequest = LECDefinitions.TransformMode.None;
            this.dragResult = LECDefinitions.TransformMode.None;
            this.CanvasCursor = this.DefaultCursor;
        }
    }
}
