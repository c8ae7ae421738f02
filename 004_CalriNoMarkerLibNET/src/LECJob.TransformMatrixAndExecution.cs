/*
 * Applies mouse-driven rotate, move and handle-scale transforms to the selected marks, and
 * provides the job's node-edit, execution, preview and undo entry points. TransformGroupWithMouse
 * builds one matrix per selected LECMark and applies it to that mark's outline. For handle scaling
 * it calls BuildTransformMatrix against the selection's bounding rectangle. It then hands whatever
 * matrix it last built to TrackMouseTransforms. The execution, preview, abort and undo members
 * return NotSupported or do nothing when the job is a user control; otherwise they forward to the
 * LECLibrary singleton, and execution first drops unmarkable and out-of-bounds objects.
 */
using System;


using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Collections.Generic;

using CalriNo;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;

using CalriNo.LocalizedStrings;

using CalriNo.MarkerLib.NET;


namespace CalriNo.MarkerLib.NET
{
    public sealed partial class LECJob : GlobalizedObject, IDisposable
    {

        //
        // Methods
        //

        private void TransformGroupWithMouse(TransformMode type, object transformData)
        {
            // NoTransform returns before TrackMouseTransforms, so tracking is not updated for it.
            if (type == TransformMode.NoTransform)
                return;

            LECMark mobj = null;
            WLMatrix mat = new WLMatrix();
            WLMatrix tmat = new WLMatrix();
            // The single-object flag decides whether BuildTransformMatrix compensates for the
            // mark's own rotation.
            bool single = (SelectedMarkableObjectCount == 1);
            // The group rectangle is read once, before any outline changes, so every mark in the
            // loop scales against the same original bounds.
            BoundingRectF br = SelectedObjectsBoundingRectangle;

            // Objects that are not LECMark are skipped, and mat is reused across iterations rather
            // than accumulated.
            foreach (LECBase obj in selectedObjectList)
            {
                if (obj is LECMark)
                {
                    mobj = obj as LECMark;

                    switch (type)
                    {
                        case TransformMode.TransformRotation:
                            // The payload must be a boxed double; any other type leaves the mark
                            // untouched for this mode.
                            if (transformData is double)
                            {
                                mat.SetToIdentity();
                                BoundingRectF brr = mobj.BoundingRectangle;
                                // The pivot is the mark's own bounding center, not the group
                                // center, so each mark turns in place.
                                PointF p = brr.Center;
                                double xt = p.X;
                                double yt = mobj.BoundingRectangle.Center.Y;
                                mat.ModifyMatrix(1.0, 1.0, -xt, -yt, 0);
                                // Undoing the current rotation and then applying the requested
                                // angle nets transformData minus ObjectRotation: with 30 current
                                // and 90 requested, the net turn is 60.
                                double rot = mobj.ObjectRotation;
                                if (rot != 0)
                                {
                                    tmat.SetToIdentity();
                                    tmat.ModifyMatrix(1.0, 1.0, 0.0, 0.0, -rot);
                                    mat = mat * tmat;
                                }

                                // A zero angle is skipped, since it would only add an identity
                                // step.
                                if ((double)transformData != 0)
                                {
                                    tmat.SetToIdentity();
                                    tmat.ModifyMatrix(1.0, 1.0, 0.0, 0.0, (double)transformData);
                                    mat = mat * tmat;
                                }

                                tmat.SetToIdentity();
                                tmat.ModifyMatrix(1.0, 1.0, xt, yt, 0);
                                mat = mat * tmat;
                                mobj.TransformObjectOutline(ref mat);
                            }
                            break;

                        case TransformMode.TransformMoving:
                            // A move translates every selected mark by the same PointD offset.
                            if (transformData is PointD)
                            {
                                mat.SetToIdentity();
                                mat.ModifyMatrix(1.0, 1.0, ((PointD)transformData).X, ((PointD)transformData).Y, 0);
                                mobj.TransformObjectOutline(ref mat);
                            }
                            break;

                        case TransformMode.TransformScaleLeft:
                        case TransformMode.TransformScaleRight:
                        case TransformMode.TransformScaleTop:
                        case TransformMode.TransformScaleBottom:
                        case TransformMode.TransformScaleTopLeft:
                        case TransformMode.TransformScaleTopRight:
                        case TransformMode.TransformScaleBottomLeft:
                        case TransformMode.TransformScaleBottomRight:
                            // The PointD payload only gates scaling; the factors come from
                            // worldMousePoint inside BuildTransformMatrix.
                            if (transformData is PointD)
                            {
                                BuildTransformMatrix(br, single, mobj, ref mat, type);
                                mobj.TransformObjectOutline(ref mat);
                            }
                            break;
                    }
                }
            }

            // mat holds the matrix built for the last mark processed, or its initial value if the
            // loop built none.
            TrackMouseTransforms(ref mat);
        }

        private void OffsetNodesWithMouse(PointD worldOffset)
        {
            // The node-edit helpers below all do nothing when there is no node-edit target.
            LECMark editTarget = GetNodeEditTarget();
            if (editTarget == null)
                return;

            editTarget.OffsetNodes(worldOffset); 
        }


        private void SlideNodesWithMouse(PointD worldOffset)
        {
            LECMark editTarget = GetNodeEditTarget();
            if (editTarget == null)
                return;

            // Sliding also receives the world-to-screen matrix, unlike a plain offset.
            editTarget.SlideNodes(worldOffset, convertWorldToScreenMatrix);
        }

        private void stashPowerStateNodes()
        {
            LECMark editTarget = GetNodeEditTarget();
            if (editTarget == null)
                return;

            // Saves the target's node state so that restorePowerStateNodes can put it back later.
            editTarget.StashPowerStateNodes();
        }

        private void restorePowerStateNodes()
        {
            LECMark editTarget = GetNodeEditTarget();
            if (editTarget == null)
                return;

            editTarget.RestorePowerStateNodes();
        }

        /// <summary>
        /// Composes a handle-drag scale into mat. It moves the group center to the origin,
        /// optionally undoes the object's rotation and shifts the fixed anchor to the origin. It
        /// then scales by how far the mouse reaches, and reverses the shift, rotation and centering
        /// in that order.
        /// </summary>
        private void BuildTransformMatrix(BoundingRectF originalBR, bool singleObj, LECMark obj, ref WLMatrix mat, TransformMode dm)
        {
            mat.SetToIdentity();

            WLMatrix tMat = new WLMatrix();
            tMat.SetToIdentity();
            WLMatrix tMat2 = new WLMatrix();
            tMat2.SetToIdentity();

            int x = 0;
            int y = 0;

            bool constrainAR = false;

            // The object can report plain scaling for this handle, which has the same effect as
            // holding Ctrl.
            bool transformIsModeScale = (obj.GetTransformMode(dm) == TransformMode.TransformModeScale);

            // Only corner handles can scale about the center; edge handles always keep their
            // opposite edge fixed.
            if ((Control.ModifierKeys & Keys.Control) == Keys.Control || transformIsModeScale)
            {
                switch (dm)
                {
                    case TransformMode.TransformScaleTopLeft:
                    case TransformMode.TransformScaleTopRight:
                    case TransformMode.TransformScaleBottomLeft:
                    case TransformMode.TransformScaleBottomRight:
                        constrainAR = true;
                        break;
                }
            }

            //
            // place Original on zero plane
            //

            x -= (int)originalBR.Center.X;
            // The (int) cast truncates toward zero, so a center X of 10.7 gives an offset of -10.
            y -= (int)originalBR.Center.Y;

            mat.SetMatrix(1.0, 0.0, 0.0, 1.0, x, y);			// to the origin
            // tMat is a separate chain used only to map the mouse point, not the object.
            tMat.SetMatrix(1.0, 0.0, 0.0, 1.0, x, y);


            //
            // Transform the mouse world point by any inverse rotation required prior to scaling.
            //

            PointD worldMouse = worldMousePoint;
            double rot = obj.ObjectRotation;
            if (rot != 0)
            {
                // Only a single, non-bitmap object is scaled along its own rotated axes; groups
                // and bitmaps scale along world axes.
                if (singleObj && !(obj is LECBitmap))
                { // apply rotation compensation factor
                    tMat2.SetToIdentity();
                    tMat2.ModifyMatrix(1.0, 1.0, 0, 0, -rot);
                    mat = mat * tMat2;
                    tMat *= tMat2;
                }
            }

            //
            // Apply transformation transform to mouse world and
            // mouse world for unscaled, but positioned corners.
            //

            tMat2.SetToIdentity();
            // Translating back by the center makes tMat a pure rotation about the center, so
            // worldMouse stays in world coordinates and can be compared with the originalBR edges
            // below.
            tMat2.ModifyMatrix(1.0, 1.0, -x, -y, 0);
            tMat *= tMat2;
            worldMouse = tMat.ApplyTransform(worldMousePoint);

            //
            // Place origin at target corner (shift, but don't rotate, or scale)
            //

            TransformMode constraintDM = dm;
            // With the center as anchor, the shift before scaling is zero.
            if (constrainAR)
                constraintDM = TransformMode.TransformModeScale;

            switch (constraintDM)
            {
                case TransformMode.TransformModeScale:
                case TransformMode.TransformModeRotate:
                    x = y = 0;
                    break;
                case TransformMode.TransformScaleTopLeft:
                    // A negative half-size shift moves the anchor onto the origin so that scaling
                    // leaves it fixed; a Width of 25 truncates to 12.
                    x = -(int)((originalBR.Width) / 2.0);
                    y = -(int)((originalBR.Height) / 2.0);
                    break;
                case TransformMode.TransformScaleLeft:
                    x = -(int)((originalBR.Width) / 2.0);
                    y = 0;
                    break;
                case TransformMode.TransformScaleBottomLeft:
                    x = -(int)((originalBR.Width) / 2.0);
                    y = (int)((originalBR.Height) / 2.0);
                    break;
                case TransformMode.TransformScaleBottom:
                    x = 0;
                    y = (int)((originalBR.Height) / 2.0);
                    break;
                case TransformMode.TransformScaleBottomRight:
                    x = (int)((originalBR.Width) / 2.0);
                    y = (int)((originalBR.Height) / 2.0);
                    break;
                case TransformMode.TransformScaleRight:
                    x = (int)((originalBR.Width) / 2.0);
                    y = 0;
                    break;
                case TransformMode.TransformScaleTopRight:
                    x = (int)((originalBR.Width) / 2.0);
                    y = -(int)((originalBR.Height) / 2.0);
                    break;
                case TransformMode.TransformScaleTop:
                    x = 0;
                    y = -(int)((originalBR.Height) / 2.0);
                    break;
            }
            tMat2.SetToIdentity();
            tMat2.ModifyMatrix(1.0, 1.0, x, y, 0);
            mat *= tMat2;

            //
            // Perform scaling with available aspect ratio handling
            //

            double scx = 1.0;
            double scy = 1.0;

            // Each factor is the mouse's distance from the named edge divided by the original
            // size; for Right with Left 0, Width 100 and mouse X 150, scx is 1.5.
            switch (dm)
            {
                case TransformMode.TransformScaleTopLeft:
                    scx = -(worldMouse.X - originalBR.Right) / originalBR.Width;
                    scy = (worldMouse.Y - originalBR.Top) / originalBR.Height;
                    break;
                case TransformMode.TransformScaleLeft:
                    scx = -(worldMouse.X - originalBR.Right) / originalBR.Width;
                    scy = 1.0;
                    break;
                case TransformMode.TransformScaleBottomLeft:
                    scx = -(worldMouse.X - originalBR.Right) / originalBR.Width;
                    scy = (worldMouse.Y - originalBR.Bottom) / originalBR.Height;
                    break;
                case TransformMode.TransformScaleBottom:
                    scx = 1.0;
                    scy = (worldMouse.Y - originalBR.Bottom) / originalBR.Height;
                    break;
                case TransformMode.TransformScaleBottomRight:
                    scx = (worldMouse.X - originalBR.Left) / originalBR.Width;
                    scy = (worldMouse.Y - originalBR.Bottom) / originalBR.Height;
                    break;
                case TransformMode.TransformScaleRight:
                    scx = (worldMouse.X - originalBR.Left) / originalBR.Width;
                    scy = 1.0;
                    break;
                case TransformMode.TransformScaleTopRight:
                    scx = (worldMouse.X - originalBR.Left) / originalBR.Width;
                    scy = -(worldMouse.Y - originalBR.Top) / originalBR.Height;
                    break;
                case TransformMode.TransformScaleTop:
                    scx = 1.0;
                    scy = -(worldMouse.Y - originalBR.Top) / originalBR.Height;
                    break;
            }

            // Taking the absolute value means a drag past the fixed edge gives a positive factor,
            // not a mirrored one.
            scx = Math.Abs(scx);
            scy = Math.Abs(scy);

            switch (dm)
            {
                case TransformMode.TransformScaleTopLeft:
                case TransformMode.TransformScaleBottomLeft:
                case TransformMode.TransformScaleBottomRight:
                case TransformMode.TransformScaleTopRight:
                case TransformMode.TransformModeScale:
                    // Corner scaling locks the aspect ratio unless Shift is held, by giving both
                    // axes the larger factor: 1.2 and 0.8 become 1.2 and 1.2.
                    if ((Control.ModifierKeys & Keys.Shift) != Keys.Shift)
                    {
                        if (scx > scy)
                            scy = scx;
                        else
                            scx = scy;
                    }
                    break;
            }


            // A zero factor, from the mouse sitting on the fixed edge, skips scaling instead of
            // collapsing the object.
            if (scx != 0 && scy != 0)
            {
                tMat2.SetToIdentity();
                tMat2.ModifyMatrix(scx, scy, 0, 0, 0);
                mat = mat * tMat2;
            }

            //
            // Put origin back in the direction of the scaling
            //

            if (constrainAR)
                constraintDM = TransformMode.TransformModeScale;

            // These offsets are the negatives of the earlier anchor shift, which returns the
            // anchor to its place relative to the center.
            switch (constraintDM)
            {
                case TransformMode.TransformModeScale:
                case TransformMode.TransformModeRotate:
                    x = y = 0;
                    break;
                case TransformMode.TransformScaleTopLeft:
                    x = (int)((originalBR.Width) / 2.0);
                    y = (int)((originalBR.Height) / 2.0);
                    break;
                case TransformMode.TransformScaleLeft:
                    x = (int)((originalBR.Width) / 2.0);
                    y = 0;
                    break;
                case TransformMode.TransformScaleBottomLeft:
                    x = (int)((originalBR.Width) / 2.0);
                    y = -(int)((originalBR.Height) / 2.0);
                    break;
                case TransformMode.TransformScaleBottom:
                    x = 0;
                    y = -(int)((originalBR.Height) / 2.0);
                    break;
                case TransformMode.TransformScaleBottomRight:
                    x = -(int)((originalBR.Width) / 2.0);
                    y = -(int)((originalBR.Height) / 2.0);
                    break;
                case TransformMode.TransformScaleRight:
                    x = -(int)((originalBR.Width) / 2.0);
                    y = 0;
                    break;
                case TransformMode.TransformScaleTopRight:
                    x = -(int)((originalBR.Width) / 2.0);
                    y = (int)((originalBR.Height) / 2.0);
                    break;
                case TransformMode.TransformScaleTop:
                    x = 0;
                    y = (int)((originalBR.Height) / 2.0);
                    break;
            }
            tMat2.SetToIdentity();
            tMat2.ModifyMatrix(1.0, 1.0, x, y, 0);
            mat = mat * tMat2;

            //
            // reapply any 90-270 rotation of single objects
            //

            if (rot != 0)
            {
                // The rotation is restored only under the same condition that removed it, keeping
                // the two steps paired.
                if (singleObj && !(obj is LECBitmap))
                {
                    tMat2.SetToIdentity();
                    tMat2.ModifyMatrix(1.0, 1.0, 0, 0, rot);
                    mat = mat * tMat2;
                }
            }

            //
            // Put object bounding center back on the absolute plane
            //

            PointF p = originalBR.Center;
            // The center is truncated the same way as at the start, so the two center shifts
            // cancel.
            x = (int)p.X;
            y = (int)originalBR.Center.Y;
            tMat2.ModifyMatrix(1.0, 1.0, x, y, 0);
            mat = mat * tMat2;
        }

        private bool TransformIsMouseScaling(TransformMode mode)
        {
            // Rotate mode also counts here, together with the eight handle modes and plain scale.
            switch (mode)
            {
                case TransformMode.TransformScaleLeft:
                case TransformMode.TransformScaleRight:
                case TransformMode.TransformScaleTop:
                case TransformMode.TransformScaleBottom:
                case TransformMode.TransformScaleTopLeft:
                case TransformMode.TransformScaleTopRight:
                case TransformMode.TransformScaleBottomLeft:
                case TransformMode.TransformScaleBottomRight:
                case TransformMode.TransformModeScale:
                case TransformMode.TransformModeRotate:
                    return true;
                default:
                    return false;
            }
        }

        internal enum SpecialDrawing
        {                                        // Modes within modes for specialized drawing
            None,
            TransformScale,                         // transform scaling
            TransformOther,
            ScreenGroup,                            // drawing for a screen driven selected group
            ObjectGroup,                            // drawing for a pointer driven selected group
            Orphan,                                 // single item selected
            NodeEdit,                               // Node editing
            ArrayCell,                              // drawing a mark array cell
        }

        internal void GetExecutionTime(bool allObjects, ref double delays, ref double jumps, ref double marks)
        {
            // All three totals start at zero and stay zero for the listed product codes; otherwise
            // they are summed over the whole job or over the selection.
            delays = jumps = marks = 0;
            switch (LECLibrary.ProductCode)
            {
                case WinLaseProductCode.M1070:
                case WinLaseProductCode.M656:
                case WinLaseProductCode.M1865:
                case WinLaseProductCode.TimeMaster:
                case WinLaseProductCode.Solo10:
                case WinLaseProductCode.M678Pulse:
                case WinLaseProductCode.Protocol:
                    break;
                default:
                    if (allObjects)
                    {
                        foreach (LECBase b in ObjectList)
                        {
                            delays += b.DelayTime;
                            jumps += b.JumpTime;
                            marks += b.MarkTime;
                        }
                    }
                    else
                    {
                        foreach (LECBase b in SelectedObjectList)
                        {
                            delays += b.DelayTime;
                            jumps += b.JumpTime;
                            marks += b.MarkTime;
                        }
                    }
                    break;
            }
        }

        public void UIExecutionArmed(bool armed)
        {
            // User-control jobs skip arming entirely.
            if (IsUserControl)
                return;

            LECLibrary.Instance.UIExecutionArmed(this, armed);
        }

        // EXECUTION

        public LECResponse ExecuteAll(bool maskIO, bool repeat, bool cacheList, BaseDetectedDevice targetDevice)                         // same as ExecuteGroup, but for each object in the list
		{
            // ExecuteAll walks the whole ObjectList, whereas ExecuteGroup walks only the
            // selection; the filtering and result are otherwise the same.
            if (IsUserControl)
                return LECResponse.NotSupported;

            List<LECBase> markableList = new List<LECBase>();
            LECMark markedObject = null;
            // The out-of-bounds list is read once before the loop.
            List<string> objectsOutOfBoundsInJob = ObjectOutOfBoundsList;

            foreach (LECBase obj in ObjectList)
            {
                if (obj.CurrentLayer.Markable)
                {
                    if (obj is LECMark)
                    {
                        markedObject = obj as LECMark;
                        // GetMarkedBoundary runs for every mark on a markable layer, even one
                        // skipped just after.
                        markedObject.GetMarkedBoundary();

                        // Matching is by ObjectName, so a mark is skipped whenever its name
                        // appears in the list. Marks with neither outline nor fill are skipped
                        // too. Non-mark objects on markable layers are always kept.
                        if (objectsOutOfBoundsInJob.Contains(obj.ObjectName) || (!markedObject.MarkOutline && !markedObject.MarkFill))
                            continue;
                    }

                    markableList.Add(obj);

                }
            }

            // An empty result returns EmptyJob without calling the library.
            if (markableList.Count == 0)
                return LECResponse.EmptyJob;

            return LECLibrary.Instance.ExecuteLECObjects(targetDevice, this, markableList.ToArray(), maskIO, repeat);
		}

        public LECResponse ExecuteGroup(bool maskIO, bool repeat, bool cacheList, BaseDetectedDevice targetDevice)                   // executes the group in controller memory
        {
            if (IsUserControl)
                return LECResponse.NotSupported;

            List<LECBase> markableList = new List<LECBase>();
            LECMark markedObject = null;
            // This uses the out-of-bounds list for the selection rather than for the whole job.
            List<string> objectsOutOfBoundsInSelection = SelectedObjectOutOfBoundsList;

            foreach (LECBase obj in selectedObjectList)
            {
                if (obj.CurrentLayer.Markable)
                {
                    if (obj is LECMark)
                    {
                        markedObject = obj as LECMark;
                        markedObject.GetMarkedBoundary();

                        if (objectsOutOfBoundsInSelection.Contains(obj.ObjectName) || (!markedObject.MarkOutline && !markedObject.MarkFill))
                            continue;
                    }

                    markableList.Add(obj);

                }
            }

            if (markableList.Count == 0)
                return LECResponse.EmptyJob;

            return LECLibrary.Instance.ExecuteLECObjects(targetDevice, this, markableList.ToArray(), maskIO, repeat);
        }

        public LECResponse AbortJob()
        {
            if (IsUserControl)
                return LECResponse.NotSupported;

            // Abort and the preview calls below only gate on user-control jobs and pass their
            // arguments straight to the library.
            return LECLibrary.Instance.AbortJob();
        }

        // PREVIEW

        public LECResponse TransformPreview(int speed, PreviewMode mode, WLMatrix matrix)
        {
            if (IsUserControl)
                return LECResponse.NotSupported;

            return LECLibrary.Instance.TransformPreview(speed, mode, matrix);
        }

        public LECResponse GetPreviewTransform(ref WLMatrix matrix)
        {
            if (IsUserControl)
                return LECResponse.NotSupported;

            return LECLibrary.Instance.GetPreviewTransform(ref matrix);
        }

        public LECResponse AbortPreview()
        {
            if (IsUserControl)
                return LECResponse.NotSupported;

            return LECLibrary.Instance.AbortPreview();
        }

        // UNDO/REDO Support

        public void Undo_Redo(LECJobEventType t)                                        // for an Undo or Redo case
        {
            if (IsUserControl)
                return;

            // The wait cursor covers only the library undo or redo call.
            Cursor.Current = Cursors.WaitCursor;
            // An event type other than undo or redo changes nothing in the library but still
            // resets the selection below.
            if (t == LECJobEventType.OnJobUndo)
                LECLibrary.Instance.Undo(this);
            else
                if (t == LECJobEventType.OnJobRedo)
                LECLibrary.Instance.Redo(this);

            Cursor.Current = Cursors.Default;

            // Handles, the selection and the selected nodes are cleared, since they may refer to
            // objects the undo replaced or removed.
            grabHandles.handleState = GrabHandles.GrabHandleState.Off;
            ClearSelectedObjects(false);
            ClearSelectedNodes();
            // Re-announces the current mouse mode so that listeners resync after the reset.
            if (mousePointerMode == MouseMode.MouseNodeEdit)
                LECLibrary.Instance.ManagedJobEvent(this.ContainingControl, new LECJobEventArgs(LECJobEventType.OnNodeEditMouseMode, new LECJob[] { this }, null));
            else if (mousePointerMode == MouseMode.MouseInflectionEdit)
                LECLibrary.Instance.ManagedJobEvent(this.ContainingControl, new LECJobEventArgs(LECJobEventType.OnInflectionEditMouseMode, new LECJob[] { this }, null));
            else
                LECLibrary.Instance.ManagedJobEvent(this.ContainingControl, new LECJobEventArgs(LECJobEventType.OnArrowMouseMode, new LECJob[] { this }, null));

            // The selection is synchronized before the mouse mode is reapplied and the drawing
            // matrices are rebuilt.
            SynchronizeSelectedObjectsWithSelectedObjectList();
            SetMousePointerMode(mousePointerMode, false);
            UpdateDrawingMatrices();
        }

        // Events

        internal void OnObjectApplyTransform(object sender, LECTransformEventArgs e)       // while dragging something around
        {
            // Only LECMark objects are handled; any other sender object is ignored.
            if (e.obj == null)
                return;

            LECBase obj = e.obj as LECBase;
            if (obj is LECMark)
            {

                // The old handle area is invalidated before the transform, while the clip
                // rectangle still reflects the old positions.
                if (grabHandles.handleState == GrabHandles.GrabHandleState.On)          // clean up the handles of the objects selected
                    drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);


                Rectangle r = new Rectangle();
                // The drag rectangle is converted to screen space and inflated by 4 pixels on each
                // side so that its outline edges are repainted; the false argument leaves child
                // controls alone.
                drawingutils.WorldRectToScreenRect(convertWorldToScreenMatrix, WorldStartDragClipRectangle, ref r);
                if (!r.IsEmpty)
                {
                    r.Inflate(4, 4);
                    drawingControl.Invalidate(r, false);    //our temporary scaling rectangle
                }

                TransformObjectWithTool(obj as LECMark, e.type, e.transformData, e.suppressSnapshot);                    // now redraw the object

                // After the transform, the same property yields the new area to repaint.
                drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);          // the new handles, and selected objects

                // Marks the job as changed before raising the transform event.
                Dirty = true;
                LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnObjectTransform, new LECBase[] { e.obj as LECBase }, this));
            }
        }
    }
}
