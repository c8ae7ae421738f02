// ========================================================================
// Marker Object Library (MarkerLib.C#) Source Code
//
// ========================================================================

using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;


using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;
using System.Collections.Generic;
using System.Linq;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
    #region "LECJob Interface"
    /// <summary>
    /// Defines a marking job object.  Contains all of the objects that comprise a single marking job, their properties, and the methods to transform, execute, and edit them.  Also contains a <see cref="LECBase">layer collection</see> objects, to manage what objects are visible/markable, font collection methods, to manage what fonts are loaded, and a <see cref="LaserControl">laser control</see> reference.
    /// </summary>
    /// <remarks>
    /// Most of the methods formerly part of LECJob are now available directly on LECLibrary as shared methods.  LECJob, LECLibrary, and LaserControl can all be found in the NAMespace CalriNo.MarkerLib.NET.
    ///  <seealso cref="LECLibrary">LECLibrary Class</seealso>
    /// </remarks>
    public sealed partial class LECJob : GlobalizedObject, IDisposable
    {
        #region "Group Functions"
        #region "rectangle sel"
        /// <summary>
        /// Selects LECMark objects by a world-space rectangle: a mark counts if its ClipRectangle
        /// lies fully inside, or, when includePartialObjects is true, merely overlaps. Any hit that
        /// belongs to a group brings in every other mark of that GroupMembership, even marks lying
        /// outside the rectangle. Objects that are not LECMark are never selected here.
        /// </summary>
        private void GroupObjectsInSelectionRect(RectangleF worldSelectionRectangle, bool includePartialObjects)
        {
            // With no objects there is nothing to test, and SelectObjects is not reached, so the
            // existing selection is left as it is.
            if (objectList.Count == 0)
            {
                return;
            }
            // A rectangle with zero width or height selects nothing and also skips SelectObjects.
            if ((worldSelectionRectangle.Width == 0f) || (worldSelectionRectangle.Height == 0f))
            {
                return;
            }
            // The outer loop walks a copy of objectList taken here, while the group expansion
            // below reads objectList itself.
            List<LECBase> list = new List<LECBase>();
            list.AddRange(objectList);
            LECMark obj = null;
            // Collected marks, kept in first-found order. Each add is guarded by Contains, so a
            // mark reached both directly and through its group appears once.
            var tmpMarkerGroup = new List<object>();
            bool flag = false;
            foreach (LECBase item in list)
            {
                if (item is LECMark)
                {
                    obj = item as LECMark;
                    flag = false;
                    // RectangleF.IntersectsWith uses strict comparisons, so a clip rectangle that
                    // only touches an edge of the selection fails here. It then falls through to
                    // Contains, which includes edges.
                    if (includePartialObjects && worldSelectionRectangle.IntersectsWith(obj.ClipRectangle))
                    {
                        flag = true;
                    }
                    else if (worldSelectionRectangle.Contains(obj.ClipRectangle))
                    {
                        flag = true;
                    }

                    // The flag is reset for every item above, so a hit never carries over to the
                    // next object.
                    if (flag && !tmpMarkerGroup.Contains(obj))
                    {
                        tmpMarkerGroup.Add(obj);
                    }

                    // Group expansion: with marks A and B sharing GroupMembership, a hit on A adds
                    // B as well, wherever B lies. The whole list is rescanned for each grouped
                    // hit.
                    if (flag && obj.IsInGroup)
                    {
                        foreach (var item2 in objectList)
                        {
                            if (!(item2 is LECMark)) continue;
                            var tmp2 = item2 as LECMark;
                            if (tmp2.GroupMembership == obj.GroupMembership && !tmpMarkerGroup.Contains(tmp2))
                            {
                                tmpMarkerGroup.Add(tmp2);
                            }
                        }
                    }

                }
            }
            // SelectObjects runs only when at least one mark was found.
            if (tmpMarkerGroup.Count > 0)
            {
                SelectObjects(tmpMarkerGroup.ToArray());
            }
        }
        #endregion
        #endregion

        #region "Selection Rect Rendering"
        /// <summary>
        /// Draws a one-pixel dotted rectangle between two screen points through raw GDI, using XOR
        /// raster mode. Drawing the same rectangle a second time restores the pixels underneath.
        /// </summary>
        private void RubberRectangle(Graphics g, Point p1, Point p2)
        {
            // The Graphics object must not be used between GetHdc and the ReleaseHdc call at the
            // end.
            var hdc = g.GetHdc();
            var hPen = GDIPInvoke.CreatePen(GDIPenStyles.PS_DOT, 1, 0, 0, 0);
            // Under R2_XORPEN each pixel is combined with the pen colour by XOR rather than
            // overwritten.
            GDIPInvoke.SetROP2(hdc, GDIRasterDrawMode.R2_XORPEN);
            // Pen and null brush are selected in, and the previous objects are kept so they can be
            // put back. The null brush leaves the rectangle's interior unpainted.
            var hOldPen = GDIPInvoke.gSelectObject(hdc, hPen);
            var hOldBrush = GDIPInvoke.gSelectObject(hdc, GDIPInvoke.GetStockObject(GDIBrushStyles.NULL_BRUSH));
            GDIPInvoke.Rectangle(hdc, p1, p2);
            // The old brush and pen are selected back before the pen is deleted, since a GDI
            // object still selected into a device context should not be deleted.
            GDIPInvoke.gSelectObject(hdc, hOldBrush);
            GDIPInvoke.gSelectObject(hdc, hOldPen);
            GDIPInvoke.gDeleteObject(hPen);

            // Hands the device context back to the Graphics object.
            g.ReleaseHdc(hdc);

        }
        #endregion

        #region "Matrices"
        /// <summary>
        /// Rebuilds the pair of matrices between world and screen coordinates from ZoomScaleFactor
        /// and currentOrigin, disposing the previous pair first. It then recomputes the selection
        /// handles against the new world-to-screen matrix. ZoomToWorldRect calls it after moving
        /// currentOrigin so that drawing and hit testing use the new pan.
        /// </summary>
        internal void UpdateDrawingMatrices()
        {
            if (convertWorldToScreenMatrix != null)
            {
                convertWorldToScreenMatrix.Dispose();
                convertWorldToScreenMatrix = null;
            }
            if (convertScreenToWorldMatrix != null)
            {
                convertScreenToWorldMatrix.Dispose();
                convertScreenToWorldMatrix = null;
            }
            // Scales both axes by the zoom and negates Y, so world Y grows upward while screen Y
            // grows downward.
            convertWorldToScreenMatrix = new Matrix((float)ZoomScaleFactor, 0f, 0f, -(float)ZoomScaleFactor, 0f, 0f);
            // The translation is appended, so it applies in screen pixels after scaling. With zoom
            // 2 and origin (100,300), world (10,20) maps to (2*10+100, -2*20+300) = (120,260).
            convertWorldToScreenMatrix.Translate(currentOrigin.X, currentOrigin.Y, MatrixOrder.Append);
            // The reverse matrix is a clone that is then inverted, so the two always describe the
            // same mapping.
            convertScreenToWorldMatrix = convertWorldToScreenMatrix.Clone();
            convertScreenToWorldMatrix.Invert();
            // Handles are placed in screen space, so they must be recomputed whenever the mapping
            // changes.
            PrepareHandles(convertWorldToScreenMatrix, SelectedObjectsBoundingRectangle);
        }

        /// <summary>
        /// Strokes the selection outline with boundingPen as connected lines through the points of
        /// SelectedObjectsBoundingRectangle, in the order that ToArray returns them.
        /// </summary>
        internal void DrawBoundingBox(PaintEventArgs e, Graphics g)
        {
            g.DrawLines(boundingPen, SelectedObjectsBoundingRectangle.ToArray());
        }
        #endregion

        #region "Zoom Methods"

        /// <summary>
        /// Zooms out by 15% per call. The minimum is tested before shrinking, so one step may take
        /// the factor below minZoomScaleFactor. The next call then snaps back to the minimum and
        /// restores the original origin.
        /// </summary>
        internal void ZoomOut()
        {
            // Once below the minimum, the view is reset to the original pan as well as the minimum
            // zoom.
            if (ZoomScaleFactor < minZoomScaleFactor)
            {
                currentOrigin.X = originalOrigin.X;
                currentOrigin.Y = originalOrigin.Y;
                ZoomScaleFactor = (double)minZoomScaleFactor;
            }
            else
            {
                // Example: 1.0 becomes 0.85, then 0.7225 on the next call.
                ZoomScaleFactor = ZoomScaleFactor * 0.85;
            }
            // Only requests a repaint. The new factor reaches drawing through ZoomScaleFactor and
            // whatever its setter does.
            drawingControl.Invalidate();
        }

        /// <summary>
        /// Fits the view to every markable object, with no margin. Nothing happens when there is
        /// none.
        /// </summary>
        internal void ZoomObjects()
        {
            if (MarkableObjectCount == 0)
            {
                return;
            }
            // The rectangle excludes handles, so the zoom fits the object geometry itself.
            ZoomToWorldRect(AllObjectsClipRectangleNoHandles, 0, 0);
        }

        /// <summary>
        /// Fits the view to the selected markable objects, with no margin. Nothing happens when
        /// none is selected.
        /// </summary>
        internal void ZoomSelection()
        {
            if (SelectedMarkableObjectCount == 0)
            {
                return;
            }
            ZoomToWorldRect(SelectedObjectsClipRectangleNoHandles, 0, 0);
        }

        /// <summary>
        /// Fits the view to the whole FieldRectangle, with a small margin added by ZoomField.
        /// </summary>
        internal void ZoomFull()
        {
            ZoomField(FieldRectangle);
        }

        /// <summary>
        /// Adds a margin of 2.5% of the field's longer side to each side, truncated to an integer,
        /// then zooms to the enlarged rectangle.
        /// </summary>
        private void ZoomField(Rectangle worldFieldRectangle)
        {
            Rectangle worldZoomRectangle = new Rectangle(worldFieldRectangle.Location, worldFieldRectangle.Size);
            int inflateWidth = 0;
            // The longer side sets the margin for both axes. For a 200 by 100 field the margin is
            // 5, so the zoomed area is 210 by 110.
            if (worldFieldRectangle.Size.Height > worldFieldRectangle.Size.Width)
            {
                inflateWidth = (int)(worldFieldRectangle.Size.Height * 0.025);
            }
            else
            {
                inflateWidth = (int)(worldFieldRectangle.Size.Width * 0.025);
            }
            ZoomToWorldRect(worldZoomRectangle, inflateWidth, inflateWidth);
        }

        /// <summary>
        /// Chooses the largest zoom at which the rectangle, plus optional inflation, fits the
        /// client area less the rulers, within the min and max limits. It then pans so the
        /// rectangle's centre lands at originalOrigin, shifted by half the ruler size. It updates
        /// currentOrigin and the matrices, then requests a repaint.
        /// </summary>
        private void ZoomToWorldRect(Rectangle worldZoomRectangle, int inflateWidth, int inflateHeight)
        {
            Rectangle rectangle = new Rectangle(worldZoomRectangle.Location, worldZoomRectangle.Size);
            if ((inflateWidth != 0) || (inflateHeight != 0))
            {
                rectangle.Inflate(inflateWidth, inflateHeight);
            }
            // Visible rulers take rulerSize pixels from both the width and the height available
            // for drawing.
            int rulerOffset = 0;
            if (LECLibrary.Instance.RulersVisible)
            {
                rulerOffset = rulerSize;
            }
            Point rectCenter = drawingutils.GetRectCenter(rectangle);
            // Client size is in pixels, and world sizes are divided into it below, so the scale is
            // in pixels per world unit.
            double availableWidth = drawingControl.ClientRectangle.Width - rulerOffset;
            double availableHeight = drawingControl.ClientRectangle.Height - rulerOffset;
            double width = rectangle.Width;
            double height = rectangle.Height;
            // Fit to width first. For a 800 by 600 area and a 400 by 400 rectangle this gives 2,
            // but 400*2 = 800 exceeds 600.
            double scale = availableWidth / width;
            // Too tall at the width fit, so height decides: 600/400 = 1.5 in the example above. A
            // zero-width rectangle gives an infinite first scale, so this test or, when height is
            // also zero, the upper clamp below settles it.
            if ((height * scale) > availableHeight)
            {
                scale = availableHeight / height;
            }
            // The clamp can leave the rectangle overflowing the area at minimum zoom, or smaller
            // than the area at maximum zoom.
            if (scale < minZoomScaleFactor)
            {
                scale = minZoomScaleFactor;
            }
            else if (scale > maxZoomScaleFactor)
            {
                scale = maxZoomScaleFactor;
            }
            // Set before the centre is mapped, so the mapping below already reflects the new zoom
            // with the old origin.
            ZoomScaleFactor = scale;
            Point screenCenter = new Point();
            // This uses the matrix rebuilt for the new ZoomScaleFactor.
            drawingutils.WorldPointToScreenPoint(convertWorldToScreenMatrix, rectCenter.X, rectCenter.Y, ref screenCenter);
            // The translation is added in screen space, so shifting currentOrigin moves every
            // mapped point by the same amount. If the centre maps to (500,250), originalOrigin is
            // (400,300) and there are no rulers, the origin moves by (-100,+50). rulerOffset/2 is
            // integer division.
            currentOrigin.X += originalOrigin.X - (screenCenter.X - (rulerOffset / 2));
            currentOrigin.Y += originalOrigin.Y - (screenCenter.Y - (rulerOffset / 2));
            // Rebuilds the matrices with the moved origin. This also repositions the selection
            // handles.
            UpdateDrawingMatrices();
            drawingControl.Invalidate();
        }

        #endregion

        #region "Mouse Transforms"

        /// <summary>
        /// Starts a mouse drag of the selection. It records the starting clip rectangle and centre
        /// and resets the accumulated transform to identity. TrackMouseTransforms and the commit
        /// step then build on that.
        /// </summary>
        internal void BeginMouseTransforms(TransformMode dragRequest)
        {
            // Taken without handles, so the recorded start matches the objects' own extent.
            worldStartDragClipRectangle = SelectedObjectsClipRectangleNoHandles;
            worldStartDragClipCenter = drawingutils.GetRectCenter(worldStartDragClipRectangle);
            // Must be reset here; otherwise increments from an earlier drag would still be part of
            // the transform.
            selectedObjectTransformMatrix.SetToIdentity();
            // Left and right resize and rotation skip CreateOrphanGraphic. Every other mode calls
            // it.
            if (((dragRequest != TransformMode.LEC_TRANSFORM_RESIZE_LEFT) && (dragRequest != TransformMode.LEC_TRANSFORM_RESIZE_RIGHT)) && (dragRequest != TransformMode.LEC_TRANSFORM_ROTATE))
            {
                CreateOrphanGraphic();
            }
        }


        /// <summary>
        /// Folds one drag increment into the transform accumulated since BeginMouseTransforms.
        /// Composition follows WLMatrix's * operator, so increments must arrive in the order they
        /// occur.
        /// </summary>
        internal void TrackMouseTransforms(ref WLMatrix mat)
        {

            // A null increment is ignored and the accumulated transform is unchanged.
            if (mat == null)
            {
                return;
            }
            // The ref parameter is only read and never reassigned.
            selectedObjectTransformMatrix *= mat;
        }


        /// <summary>
        /// Applies the accumulated drag transform to every selected LECMark through the library,
        /// then reads the resulting geometry back into each managed object. Afterwards it records
        /// one undo/redo state for the whole drag and rebuilds the handles. In user-control mode
        /// every object is skipped, but the handles are still rebuilt.
        /// </summary>
        private void CommitMouseTransformsToNativeObjects(TransformMode transformMode, Matrix worldToScreenMatrix)
        {
            // Selected objects that are not LECMark are skipped.
            foreach (LECBase obj in selectedObjectList)
            {
                if (obj is LECMark)
                {
                    var obj2 = (obj as LECMark);
                    // IsUserControl does not change inside the loop, so in that mode no object is
                    // transformed.
                    if (IsUserControl) continue;
                    // The wait cursor is shown only around the transform call.
                    Cursor.Current = Cursors.WaitCursor;
                    // Each object maps the job-level drag mode to its own mode through
                    // GetTransformMode.
                    LECLibrary.Instance.TransformLECObject(this, obj2, selectedObjectTransformMatrix, obj2.GetTransformMode(transformMode));
                    Cursor.Current = Cursors.Default;
                    float[] array = null;
                    float[] array2 = null;
                    // The original outline layer is always read back. The two arrays start as null
                    // and are filled through the ref parameters.
                    LECLibrary.Instance.GetLECObjectVectors(this, obj2, VectorlistType.OrgOutlineLayer, ref array, ref array2);
                    obj2.SetVectors(VectorlistType.OrgOutlineLayer, ref array, ref array2);
                    // Bitmaps take their transformed pixels and size back instead of a transformed
                    // outline.
                    if (obj is LECBitmap)
                    {
                        byte[] numArray3 = null;
                        Size zeroSize = new Size();
                        LECLibrary.Instance.GetLECObjectPixels(this, obj2, ref numArray3, ref zeroSize);
                        obj2.SetPixels(ref numArray3, zeroSize);
                    }
                    else
                    {
                        // Non-bitmap marks refresh the transformed outline layer so it matches the
                        // library's copy.
                        LECLibrary.Instance.GetLECObjectVectors(this, obj2, VectorlistType.TransformedOutlineLayer, ref array, ref array2);
                        obj2.SetVectors(VectorlistType.TransformedOutlineLayer, ref array, ref array2);
                    }

                    obj2.GetExecuteTime();

                }
            }

            // One undo/redo state is recorded after the loop, covering all objects moved in this
            // drag.
            if (!IsUserControl) LECLibrary.Instance.SetJobProps(this, LECLibrary.Instance.ConvertToUndoRedoState(transformMode));


            // Uses the matrix passed in rather than the field, so the caller decides which mapping
            // places the handles.
            PrepareHandles(worldToScreenMatrix, SelectedObjectsBoundingRectangle);
        }
        #endregion

        #region "Segment Edits"

        /// <summary>
        /// Turns the edited segment list of the first selected object back into a flat outline. It
        /// stores that outline on the object and, outside user-control mode, pushes it to the
        /// library as the map-point buffer. The library's original and transformed outline layers
        /// are then read back.
        /// </summary>
        private void CommitSegmentEditsToNativeObject()
        {
            // BeginBulkOperation is called before the guards below, and the finally block always
            // calls EndBulkOperation, so every early return still ends the bulk operation.
            try
            {
                BeginBulkOperation();
                // Only selectedObjectList[0] is edited, even when several objects are selected.
                if (SelectedObjectCount == 0) return;
                LECBase o = selectedObjectList[0];
                // An exact type comparison: only LECVector and LECPolyline themselves qualify, not
                // types derived from them.
                if (o.GetType() != typeof(LECVector) && o.GetType() != typeof(LECPolyline)) return;
                LECMark polyLineObject = o as LECMark;
                polyLineObject.UpdateBoundingRect();
                // The bounding rectangle is updated and the current outline backed up before
                // OutlineList is replaced below.
                polyLineObject.BackupOutlineList();
                // Renders the segment list into the flat float outline that the library takes.
                float[] outlineArray = RenderSegmentList(ref polyLineObject.polySegmentList);
                float[] dummyArray = null;
                polyLineObject.OutlineList = outlineArray;
                // In user-control mode only the managed OutlineList is updated, and the library is
                // not touched.
                if (!IsUserControl)
                {
                    LECLibrary.Instance.SetLECObjectVectors(this, polyLineObject, VectorlistType.MapPointsBuffer, outlineArray);
                    LECLibrary.Instance.GetLECObjectVectors(this, polyLineObject, VectorlistType.OrgOutlineLayer, ref outlineArray, ref dummyArray);
                    polyLineObject.SetVectors(VectorlistType.OrgOutlineLayer, ref outlineArray, ref dummyArray);
                    LECLibrary.Instance.GetLECObjectVectors(this, polyLineObject, VectorlistType.TransformedOutlineLayer, ref outlineArray, ref dummyArray);
                    polyLineObject.SetVectors(VectorlistType.TransformedOutlineLayer, ref outlineArray, ref dummyArray);
                }
                // Handles are rebuilt from the edited geometry with the current world-to-screen
                // matrix.
                PrepareHandles(convertWorldToScreenMatrix, SelectedObjectsBoundingRectangle);
            }
            finally
            {
                EndBulkOperation();
            }
        }

        /// <summary>
        /// Finishes a slide-hint drag on the single selected node of the node-edit target. A
        /// dragged lead-in or lead-out is rebuilt at the hint, keeping its power. For any other
        /// drag a node is added at the hint and the selected nodes are removed. The outline is then
        /// re-rendered and synced to the library, the job is marked dirty, and a node-offset event
        /// is raised.
        /// </summary>
        private void CommitSlideHintToNativeObject(LECSegment originalSegment)
        {
            try
            {
                BeginBulkOperation();
                if (SelectedObjectCount == 0) return;
                // All guards sit inside the try, so EndBulkOperation still runs when they return.
                if (originalSegment == null) return;
                LECMark targetObject = GetNodeEditTarget();
                if (targetObject == null) return;
                // Invalidates the area before the edit. The call at the end covers the area after
                // it, so both old and new drawings are repainted.
                drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);
                // Needs exactly one selected node. With none or several it returns after the
                // invalidate, changing nothing.
                if (targetObject.SelectedNodes.Count != 1) return;
                LECSegment hintHost = targetObject.SelectedNodes.First();
                // dragLeadType decides the branch: lead-in, lead-out, or an ordinary node slide.
                if (dragLeadType == LECSegment.SequenceLeadInOutType.Begin_Lead_In)
                {
                    // The slide position becomes the intersection hint that
                    // AddLeadInAtIntersectionHint places the new lead-in at.
                    hintHost.IntersectionHint = hintHost.SlideHint;
                    LECSegment firstSegment = hintHost.ParentPolySegment.GetFirstSegment(s => s.LeadInOutType == LECSegment.SequenceLeadInOutType.Begin_Lead_In);
                    // The power is saved before DeleteLeadIn so that it can be put back on the
                    // rebuilt lead-in.
                    float desiredLeadpower = firstSegment.TargetPercentPower;
                    DeleteLeadIn();
                    AddLeadInAtIntersectionHint();
                    // Looked up again because the lead-in has been deleted and re-added, and the
                    // saved power goes onto the segment found now.
                    firstSegment = hintHost.ParentPolySegment.GetFirstSegment(s => s.LeadInOutType == LECSegment.SequenceLeadInOutType.Begin_Lead_In);
                    firstSegment.TargetPercentPower = desiredLeadpower;
                    // Both hints are cleared so neither carries over to a later drag.
                    hintHost.IntersectionHint = hintHost.SlideHint = null;
                }
                else if (dragLeadType == LECSegment.SequenceLeadInOutType.End_Lead_Out)
                {
                    // Same sequence as the lead-in branch, using the last End_Lead_Out segment.
                    hintHost.IntersectionHint = hintHost.SlideHint;
                    LECSegment lastSegment = hintHost.ParentPolySegment.GetLastSegment(s => s.LeadInOutType == LECSegment.SequenceLeadInOutType.End_Lead_Out);
                    float desiredLeadpower = lastSegment.TargetPercentPower;
                    DeleteLeadOut();
                    AddLeadOutAtIntersectionHint();
                    lastSegment = hintHost.ParentPolySegment.GetLastSegment(s => s.LeadInOutType == LECSegment.SequenceLeadInOutType.End_Lead_Out);
                    lastSegment.TargetPercentPower = desiredLeadpower;
                    hintHost.IntersectionHint = hintHost.SlideHint = null;
                }
                else
                {
                    // AddNodeAtSlideHintSegment may replace hintHost through the ref parameter, so
                    // the comparisons below use the returned host. When it returns null, no nodes
                    // are changed before the outline is re-rendered.
                    LECSegment newSegment = targetObject.AddNodeAtSlideHintSegment(originalSegment, ref hintHost);
                    if (newSegment != null)
                    {
                        // After ClearSelectedNodes, the nodes selected in the following steps are
                        // exactly the ones DeleteSelectedNodes removes.
                        ClearSelectedNodes();
                        // With a power ramp on the host and a zero-length new segment, the new
                        // segment is removed, along with the original segment when that is not the
                        // host. Otherwise just one of the two is removed: the new segment if the
                        // original is the host, else the original.
                        if ((hintHost.PowerRampType != 0) && (newSegment.Length == 0.0))
                        {
                            newSegment.ParentPolySegment.SelectSegment(newSegment, true);
                            if (originalSegment != hintHost)
                            {
                                originalSegment.ParentPolySegment.SelectSegment(originalSegment, true);
                            }
                        }
                        else if (originalSegment == hintHost)
                        {
                            newSegment.ParentPolySegment.SelectSegment(newSegment, true);
                        }
                        else
                        {
                            originalSegment.ParentPolySegment.SelectSegment(originalSegment, true);
                        }
                        // If deletion fails the method returns before re-rendering, so the object
                        // keeps its segment list without an outline refresh, event or dirty flag.
                        if (!targetObject.DeleteSelectedNodes())
                        {
                            return;
                        }
                        // The surviving host node is left selected.
                        hintHost.ParentPolySegment.SelectSegment(hintHost, true);
                    }
                }
                // The same re-render and library sync as in CommitSegmentEditsToNativeObject.
                float[] outlineArray = RenderSegmentList(ref targetObject.polySegmentList);
                float[] dummyArray = null;
                targetObject.OutlineList = outlineArray;
                // The library sync is skipped in user-control mode, but the dirty flag, the event
                // and SetLECObjectProps below still run.
                if (!IsUserControl)
                {
                    LECLibrary.Instance.SetLECObjectVectors(this, targetObject, VectorlistType.MapPointsBuffer, outlineArray);
                    LECLibrary.Instance.GetLECObjectVectors(this, targetObject, VectorlistType.OrgOutlineLayer, ref outlineArray, ref dummyArray);
                    targetObject.SetVectors(VectorlistType.OrgOutlineLayer, ref outlineArray, ref dummyArray);
                    LECLibrary.Instance.GetLECObjectVectors(this, targetObject, VectorlistType.TransformedOutlineLayer, ref outlineArray, ref dummyArray);
                    targetObject.SetVectors(VectorlistType.TransformedOutlineLayer, ref outlineArray, ref dummyArray);
                }
                PrepareHandles(convertWorldToScreenMatrix, SelectedObjectsBoundingRectangle);
                // Reached by both lead branches, and by the node branch unless deletion failed.
                Dirty = true;
                // Listeners receive the edited object as the only entry of the array.
                LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnObjectNodeOffset, new LECBase[] { targetObject }, this));
                LECLibrary.Instance.SetLECObjectProps(this, targetObject);
                // Repaints the selection area as it is after the edit.
                drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);
            }
            finally
            {
                EndBulkOperation();
            }
        }
        #endregion

        #region "Object Persitence"



        /// <summary>
        /// Applies the object's LegacyMatrix in accumulative mode, then reads both outline layers
        /// back and rebuilds the handles. Unlike TransformObject it does not read pixels back for
        /// bitmaps.
        /// </summary>
        private void TransformObject_Legacy(LECMark obj)
        {
            if (IsUserControl) return;
            // The matrix comes from the object itself, not from any parameter.
            WLMatrix matrix = obj.LegacyMatrix();
            LECLibrary.Instance.TransformLECObject(this, obj, matrix, TransformMode.Accumlative);
            float[] array = null;
            float[] array2 = null;
            // Both arrays start as null and are filled through the ref parameters.
            LECLibrary.Instance.GetLECObjectVectors(this, obj, VectorlistType.OrgOutlineLayer, ref array, ref array2);
            obj.SetVectors(VectorlistType.OrgOutlineLayer, ref array, ref array2);
            LECLibrary.Instance.GetLECObjectVectors(this, obj, VectorlistType.TransformedOutlineLayer, ref array, ref array2);
            obj.SetVectors(VectorlistType.TransformedOutlineLayer, ref array, ref array2);
            PrepareHandles(convertWorldToScreenMatrix, SelectedObjectsBoundingRectangle);
        }

        /// <summary>
        /// Builds one matrix and library transform mode from transformType and transformData,
        /// applies it through the library, then reads the geometry back. Cases that would change
        /// nothing return before the library call. TIME_FIT, and any type without a case, returns
        /// without doing anything. If transformData has the wrong runtime type, the case breaks
        /// without building a matrix. The library is then still called with the freshly constructed
        /// WLMatrix and Accumlative mode.
        /// </summary>
        private void TransformObject(LECMark obj, TransformMode transformType, object transformData)
        {
            if (IsUserControl) return;
            double angle = obj.ObjectRotation;
            var finalMatrix = new WLMatrix();
            var tmpMatrix = new WLMatrix();
            // The default mode applies unless a case replaces it.
            TransformMode tmpTransformMode = TransformMode.Accumlative;
            // Scaling cases share one pattern: move the bounding centre to the origin, undo the
            // object's rotation, scale, restore the rotation, move back. The object is thus scaled
            // along its own rotated axes around its centre.
            switch (transformType)
            {
                // The supplied matrix is used as given, in Align mode.
                case TransformMode.LEC_TRANSFORM_POINTS:
                    if (transformData is WLMatrix)
                    {
                        tmpMatrix = transformData as WLMatrix;
                        // An identity matrix would change nothing, so no library call is made.
                        if (tmpMatrix.IsIdentity())
                        {
                            return;
                        }
                        finalMatrix.SetToIdentity();
                        finalMatrix = tmpMatrix;
                        tmpTransformMode = TransformMode.Align;
                    }
                    break;

                // Moves the clip rectangle's centre to the given location. If Left is 10, Right is
                // 30 and X is 25, deltaX is 25 - 20 = 5.
                case TransformMode.LEC_TRANSFORM_LOCATION:
                    if (transformData is ObjLocation)
                    {
                        double deltaX = (transformData as ObjLocation).X - (((obj.ClipRectangle.Right - obj.ClipRectangle.Left) / 2f) + obj.ClipRectangle.Left);
                        double deltaY = (transformData as ObjLocation).Y - (((obj.ClipRectangle.Bottom - obj.ClipRectangle.Top) / 2f) + obj.ClipRectangle.Top);
                        // No movement means no library call.
                        if ((deltaX == 0.0) && (deltaY == 0.0))
                        {
                            return;
                        }
                        finalMatrix.SetToIdentity();
                        finalMatrix.ModifyMatrix(1.0, 1.0, deltaX, deltaY, 0.0);
                        tmpTransformMode = TransformMode.Parallel;
                    }
                    break;

                // Places the anchor chosen by LocationOrigin at the given point, as a parallel
                // translation.
                case TransformMode.LEC_TRANSFORM_SET_LOCATION:
                    if (transformData is ObjLocation)
                    {
                        double offsetX = 0.0;
                        double offsetY = 0.0;
                        // When LocationIsBoundingRect is true both offsets stay 0, so the method
                        // returns below without moving anything.
                        if (!obj.LocationIsBoundingRect)
                        {
                            // Each origin picks the clip-rectangle edge or centre used on each
                            // axis. BottomRight, for example, uses Right and Bottom.
                            switch (obj.LocationOrigin)
                            {
                                case LocationOrigin2D.Center:
                                    offsetX = (transformData as ObjLocation).X - (((obj.ClipRectangle.Right - obj.ClipRectangle.Left) / 2f) + obj.ClipRectangle.Left);
                                    offsetY = (transformData as ObjLocation).Y - (((obj.ClipRectangle.Bottom - obj.ClipRectangle.Top) / 2f) + obj.ClipRectangle.Top);
                                    break;

                                case LocationOrigin2D.TopLeft:
                                    offsetX = (transformData as ObjLocation).X - obj.ClipRectangle.Left;
                                    offsetY = (transformData as ObjLocation).Y - obj.ClipRectangle.Top;
                                    break;

                                case LocationOrigin2D.Left:
                                    offsetX = (transformData as ObjLocation).X - obj.ClipRectangle.Left;
                                    offsetY = (transformData as ObjLocation).Y - (((obj.ClipRectangle.Bottom - obj.ClipRectangle.Top) / 2f) + obj.ClipRectangle.Top);
                                    break;

                                case LocationOrigin2D.BottomLeft:
                                    offsetX = (transformData as ObjLocation).X - obj.ClipRectangle.Left;
                                    offsetY = (transformData as ObjLocation).Y - obj.ClipRectangle.Bottom;
                                    break;

                                case LocationOrigin2D.Bottom:
                                    offsetX = (transformData as ObjLocation).X - (((obj.ClipRectangle.Right - obj.ClipRectangle.Left) / 2f) + obj.ClipRectangle.Left);
                                    offsetY = (transformData as ObjLocation).Y - obj.ClipRectangle.Bottom;
                                    break;

                                case LocationOrigin2D.BottomRight:
                                    offsetX = (transformData as ObjLocation).X - obj.ClipRectangle.Right;
                                    offsetY = (transformData as ObjLocation).Y - obj.ClipRectangle.Bottom;
                                    break;

                                case LocationOrigin2D.Right:
                                    offsetX = (transformData as ObjLocation).X - obj.ClipRectangle.Right;
                                    offsetY = (transformData as ObjLocation).Y - (((obj.ClipRectangle.Bottom - obj.ClipRectangle.Top) / 2f) + obj.ClipRectangle.Top);
                                    break;

                                case LocationOrigin2D.TopRight:
                                    offsetX = (transformData as ObjLocation).X - obj.ClipRectangle.Right;
                                    offsetY = (transformData as ObjLocation).Y - obj.ClipRectangle.Top;
                                    break;

                                case LocationOrigin2D.Top:
                                    offsetX = (transformData as ObjLocation).X - (((obj.ClipRectangle.Right - obj.ClipRectangle.Left) / 2f) + obj.ClipRectangle.Left);
                                    offsetY = (transformData as ObjLocation).Y - obj.ClipRectangle.Top;
                                    break;
                            }
                        }
                        // The anchor is already at the target, or no offset was computed.
                        if ((offsetX == 0.0) && (offsetY == 0.0))
                        {
                            return;
                        }
                        finalMatrix.SetToIdentity();
                        finalMatrix.ModifyMatrix(1.0, 1.0, offsetX, offsetY, 0.0);
                        tmpTransformMode = TransformMode.Parallel;
                    }
                    break;

                // transformData is a target size. For a 50 by 20 bounding rectangle and a target
                // of 100 by 20, scaleX is 2 and scaleY is 1.
                case TransformMode.LEC_TRANSFORM_SCALE:
                    if (transformData is ObjSize)
                    {
                        // A zero-width or zero-height bounding rectangle leaves that axis unscaled.
                        double scaleX = (obj.BoundingRectangle.Width == 0f) ? 1.0 : (transformData as ObjSize).Width / obj.BoundingRectangle.Width;
                        double scaleY = (obj.BoundingRectangle.Height == 0f) ? 1.0 : (transformData as ObjSize).Height / obj.BoundingRectangle.Height;
                        // Both factors are 1, so the size already matches and nothing is applied.
                        if ((scaleX == 1.0) && (scaleY == 1.0))
                        {
                            return;
                        }
                        // From here the matrix is built by the shared centre, rotation and scale
                        // pattern.
                        finalMatrix.SetToIdentity();
                        float centerX = obj.BoundingRectangle.Center.X;
                        float centerY = obj.BoundingRectangle.Center.Y;
                        // Moves the bounding centre to the origin so the scale and rotation act
                        // around it.
                        finalMatrix.ModifyMatrix(1.0, 1.0, -centerX, -centerY, 0.0);
                        // Rotations are added only for a non-zero ObjectRotation.
                        if (angle != 0f)
                        {
                            tmpMatrix.SetToIdentity();
                            tmpMatrix.ModifyMatrix(1.0, 1.0, 0.0, 0.0, -angle);
                            finalMatrix *= tmpMatrix;
                        }
                        tmpMatrix.SetToIdentity();
                        // The non-uniform scale lies between the two rotations, so it acts along
                        // the object's own axes.
                        tmpMatrix.ModifyMatrix(scaleX, scaleY, 0.0, 0.0, 0.0);
                        finalMatrix *= tmpMatrix;
                        if (angle != 0f)
                        {
                            tmpMatrix.SetToIdentity();
                            tmpMatrix.ModifyMatrix(1.0, 1.0, 0.0, 0.0, angle);
                            finalMatrix *= tmpMatrix;
                        }
                        tmpMatrix.SetToIdentity();
                        tmpMatrix.ModifyMatrix(1.0, 1.0, centerX, centerY, 0.0);
                        finalMatrix *= tmpMatrix;
                        tmpTransformMode = TransformMode.Accumlative;
                    }
                    break;

                // The float is a target width, or a target height when the width is zero. Only
                // that one axis is scaled. Width 40 and value 20 give tmpX = 0.5, tmpY = 1.
                case TransformMode.LEC_TRANSFORM_SET_SIZE:
                    if (transformData is float)
                    {
                        double tmpX = 1.0;
                        double tmpY = 1.0;
                        // With a zero width, the height is the axis resized.
                        if (obj.BoundingRectangle.Width == 0f)
                        {
                            tmpY = ((float)transformData) / obj.BoundingRectangle.Height;
                        }
                        else
                        {
                            tmpX = ((float)transformData) / obj.BoundingRectangle.Width;
                        }
                        // There is no early return for a factor of 1, so the library call always
                        // follows.
                        finalMatrix.SetToIdentity();
                        float csterX = obj.BoundingRectangle.Center.X;
                        float csterY = obj.BoundingRectangle.Center.Y;
                        finalMatrix.ModifyMatrix(1.0, 1.0, -csterX, -csterY, 0.0);
                        if (angle != 0f)
                        {
                            tmpMatrix.SetToIdentity();
                            tmpMatrix.ModifyMatrix(1.0, 1.0, 0.0, 0.0, -angle);
                            finalMatrix *= tmpMatrix;
                        }
                        tmpMatrix.SetToIdentity();
                        tmpMatrix.ModifyMatrix(tmpX, tmpY, 0.0, 0.0, 0.0);
                        finalMatrix *= tmpMatrix;
                        if (angle != 0f)
                        {
                            tmpMatrix.SetToIdentity();
                            tmpMatrix.ModifyMatrix(1.0, 1.0, 0.0, 0.0, angle);
                            finalMatrix *= tmpMatrix;
                        }
                        tmpMatrix.SetToIdentity();
                        tmpMatrix.ModifyMatrix(1.0, 1.0, csterX, csterY, 0.0);
                        finalMatrix *= tmpMatrix;
                        tmpTransformMode = TransformMode.Accumlative;
                    }
                    break;

                // Here the float is used directly as a scale factor on both axes, not as a target
                // width.
                case TransformMode.LEC_TRANSFORM_SET_WIDTH:
                    if (transformData is float)
                    {
                        // Example: 1.5 enlarges both axes by 1.5 around the bounding centre.
                        float tmpScaleX = (float)transformData;
                        float tmpScaleY = tmpScaleX;
                        finalMatrix.SetToIdentity();
                        float lcenterX = obj.BoundingRectangle.Center.X;
                        float lcenterY = obj.BoundingRectangle.Center.Y;
                        finalMatrix.ModifyMatrix(1.0, 1.0, -lcenterX, -lcenterY, 0.0);
                        if (angle != 0f)
                        {
                            tmpMatrix.SetToIdentity();
                            tmpMatrix.ModifyMatrix(1.0, 1.0, 0.0, 0.0, -angle);
                            finalMatrix *= tmpMatrix;
                        }
                        tmpMatrix.SetToIdentity();
                        tmpMatrix.ModifyMatrix(tmpScaleX, tmpScaleY, 0.0, 0.0, 0.0);
                        finalMatrix *= tmpMatrix;
                        if (angle != 0f)
                        {
                            tmpMatrix.SetToIdentity();
                            tmpMatrix.ModifyMatrix(1.0, 1.0, 0.0, 0.0, angle);
                            finalMatrix *= tmpMatrix;
                        }
                        tmpMatrix.SetToIdentity();
                        tmpMatrix.ModifyMatrix(1.0, 1.0, lcenterX, lcenterY, 0.0);
                        finalMatrix *= tmpMatrix;
                        tmpTransformMode = TransformMode.Accumlative;
                    }
                    break;

                // The float is again a uniform factor on both axes.
                case TransformMode.LEC_TRANSFORM_SET_HEIGHT:
                    if (transformData is float)
                    {
                        float tmpScaleX = (float)transformData;
                        float tmpScaleY = tmpScaleX;
                        finalMatrix.SetToIdentity();

                        // No centre translation or rotation is built for this case, and the mode
                        // passed is Align.
                        finalMatrix.ModifyMatrix(tmpScaleX, tmpScaleY, 0.0, 0.0, 0.0);
                        tmpTransformMode = TransformMode.Align;
                    }
                    break;

                // The double is a rotation angle applied around the bounding centre. The case's
                // own mode value is passed to the library.
                case TransformMode.LEC_TRANSFORM_SET_CENTER:
                    if (transformData is double)
                    {
                        finalMatrix.SetToIdentity();
                        float floatdeltaX = obj.BoundingRectangle.Center.X;
                        float floatdeltaY = obj.BoundingRectangle.Center.Y;
                        finalMatrix.ModifyMatrix(1.0, 1.0, -floatdeltaX, -floatdeltaY, 0.0);
                        // With a zero angle, the matrix only moves out to the centre and back.
                        if (((double)transformData) != 0.0)
                        {
                            tmpMatrix.SetToIdentity();
                            tmpMatrix.ModifyMatrix(1.0, 1.0, 0.0, 0.0, (double)transformData);
                            finalMatrix *= tmpMatrix;
                        }
                        tmpMatrix.SetToIdentity();
                        tmpMatrix.ModifyMatrix(1.0, 1.0, floatdeltaX, floatdeltaY, 0.0);
                        finalMatrix *= tmpMatrix;
                        angle = (double)transformData;
                        tmpTransformMode = TransformMode.LEC_TRANSFORM_SET_CENTER;
                    }
                    break;

                // Shrinks an object that reaches MaxFieldSize on either axis uniformly, so that it
                // ends up just inside the limit.
                case TransformMode.LEC_TRANSFORM_FORCE_TO_FIT:
                    // Both sides are strictly below the limits, so the object already fits.
                    if ((obj.BoundingRectangle.Width < MaxFieldSize.Width) && (obj.BoundingRectangle.Height < MaxFieldSize.Height))
                    {
                        return;
                    }
                    {
                        double scaleX = 1.0;
                        double scaleY = 1.0;
                        // The factor is derived from the longer side and its own limit, and
                        // applied to both axes.
                        if (obj.BoundingRectangle.Width > obj.BoundingRectangle.Height)
                        {
                            // The 1.0001 margin lands the result slightly under the limit. For
                            // width 120 and limit 100, the factor is 100/120.012 ≈ 0.8333.
                            scaleX = ((float)MaxFieldSize.Width) / ((float)(obj.BoundingRectangle.Width * 1.0001f));
                            scaleY = scaleX;
                        }
                        else
                        {
                            scaleY = ((float)MaxFieldSize.Height) / ((float)(obj.BoundingRectangle.Height * 1.0001f));
                            scaleX = scaleY;
                        }
                        // A factor of exactly 1 needs no transform.
                        if ((scaleX == 1.0) && (scaleY == 1.0))
                        {
                            return;
                        }
                        finalMatrix.SetToIdentity();
                        float cterX = obj.BoundingRectangle.Center.X;
                        float cterY = obj.BoundingRectangle.Center.Y;
                        finalMatrix.ModifyMatrix(1.0, 1.0, -cterX, -cterY, 0.0);
                        if (angle != 0f)
                        {
                            tmpMatrix.SetToIdentity();
                            tmpMatrix.ModifyMatrix(1.0, 1.0, 0.0, 0.0, -angle);
                            finalMatrix *= tmpMatrix;
                        }
                        tmpMatrix.SetToIdentity();
                        tmpMatrix.ModifyMatrix(scaleX, scaleY, 0.0, 0.0, 0.0);
                        finalMatrix *= tmpMatrix;
                        if (angle != 0f)
                        {
                            tmpMatrix.SetToIdentity();
                            tmpMatrix.ModifyMatrix(1.0, 1.0, 0.0, 0.0, angle);
                            finalMatrix *= tmpMatrix;
                        }
                        tmpMatrix.SetToIdentity();
                        tmpMatrix.ModifyMatrix(1.0, 1.0, cterX, cterY, 0.0);
                        finalMatrix *= tmpMatrix;
                        tmpTransformMode = TransformMode.Accumlative;
                    }
                    break;

                // No transform is done for this type.
                case TransformMode.LEC_TRANSFORM_TIME_FIT:
                    return;

                // Unhandled types leave the object unchanged.
                default:
                    return;
            }
            // Every case that breaks instead of returning reaches this call.
            LECLibrary.Instance.TransformLECObject(this, obj, finalMatrix, tmpTransformMode);
            float[] array = null;
            float[] array2 = null;
            byte[] numArray3 = null;
            Size zeroSize = new Size();
            LECLibrary.Instance.GetLECObjectVectors(this, obj, VectorlistType.OrgOutlineLayer, ref array, ref array2);
            obj.SetVectors(VectorlistType.OrgOutlineLayer, ref array, ref array2);
            // As in the mouse commit, bitmaps read back pixels while other marks read back the
            // transformed outline.
            if (obj is LECBitmap)
            {
                LECLibrary.Instance.GetLECObjectPixels(this, obj, ref numArray3, ref zeroSize);
                obj.SetPixels(ref numArray3, zeroSize);
            }
            else
            {
                LECLibrary.Instance.GetLECObjectVectors(this, obj, VectorlistType.TransformedOutlineLayer, ref array, ref array2);
                obj.SetVectors(VectorlistType.TransformedOutlineLayer, ref array, ref array2);
            }
        }

        /// <summary>
        /// Runs TransformObject for a tool request, records an undo/redo state unless
        /// suppressSnapshot is true, and rebuilds the handles.
        /// </summary>
        private void TransformObjectWithTool(LECMark markObj, TransformMode transformType, object transformData, bool suppressSnapshot)
        {
            if (IsUserControl) return;
            // None is filtered out here, so neither a snapshot nor a handle rebuild happens.
            if (transformType == TransformMode.None)
            {
                return;
            }
            TransformObject(markObj, transformType, transformData);
            // TransformObject returns nothing, so the state is recorded even when it changed
            // nothing.
            if (!suppressSnapshot)
            {
                LECLibrary.Instance.SetJobProps(this, LECLibrary.Instance.ConvertToUndoRedoState(transformType));
            }
            // Handles follow the object's new geometry under the current world-to-screen matrix.
            PrepareHandles(convertWorldToScreenMatrix, SelectedObjectsBoundingRectangle);
        }
        #endregion
    }
}
#endregion
