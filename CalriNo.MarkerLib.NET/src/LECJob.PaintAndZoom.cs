/*
 * Handles the job's on-screen view: zooming, painting and editing. It zooms with the mouse wheel
 * or to fit a rectangle, paints the field and every visible mark into a double buffer, and pushes
 * drag transforms and node edits back into the marking library. The zoom level `ZoomScaleFactor`,
 * the pan offset `currentOrigin` and the two conversion matrices are shared across these methods.
 * `UpdateDrawingMatrices` rebuilds the matrices from the zoom and pan values, and `OnPaint` draws
 * nothing until a world-to-screen matrix exists. A drag runs `BeginMouseTransforms`, then
 * `TrackMouseTransforms` once per step, then `CommitMouseTransformsToNativeObjects`, which applies
 * the accumulated matrix to each selected mark and reloads its vectors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Security.Cryptography;
using CalriNo.LECDefinitions;
using RampType = CalriNo.MarkerLib.NET.LECSegment.SegmentPowerRampType;
using CalriNo.LocalizedStrings;
using CalriNo.LECCommonLib;
using WW.Cad.Drawing;
using WW.Cad.Model.Entities;
using WW.Cad.Model;
using WW.Math;

namespace CalriNo.MarkerLib.NET {
    public sealed partial class LECJob : GlobalizedObject, IDisposable {

        /// <summary>
        /// Zooms by 15% per wheel notch while keeping the world point under the cursor fixed on
        /// screen. A step is dropped entirely if it would reach or pass a limit; it is not clamped.
        /// For example, with a factor of 1.0 and a minimum of 0.9, scrolling down gives 0.85, which
        /// is not above 0.9, so nothing changes.
        /// </summary>
        internal void OnMouseWheel(object sender, MouseEventArgs e) {
            PointD worldPoint = new PointD(0, 0);
            // Records the world point under the cursor before the scale changes, so the pan can be
            // corrected afterwards.
            drawingutils.ScreenPointToWorldPoint(this.convertScreenToWorldMatrix, e.X, e.Y, ref worldPoint);
            double d = 1.0;
            bool r = false;
            if (e.Delta > 0) {
                d = this.ZoomScaleFactor * 1.15;
                if (d < this.maxZoomScaleFactor) {
                    this.ZoomScaleFactor = d;
                    r = true;
                }
            }
            else {
                d = this.ZoomScaleFactor * 0.85;
                if (d > this.minZoomScaleFactor) {
                    this.ZoomScaleFactor = d;
                    r = true;
                }
            }
            if (r) {
                Point screenPoint = new Point();
                // Maps that world point back to the screen with the current matrix. If it now
                // lands at (420,310) while the cursor is at (400,300), the origin moves by
                // (-20,-10), which brings the point back under the cursor.
                drawingutils.WorldPointToScreenPoint(this.convertWorldToScreenMatrix, worldPoint.X, worldPoint.Y, ref screenPoint);
                this.currentOrigin.X += (e.X - screenPoint.X);
                this.currentOrigin.Y += (e.Y - screenPoint.Y);
                // The matrices are rebuilt after the origin moves; the repaint then uses both the
                // new scale and the new pan.
                this.UpdateDrawingMatrices();
                this.drawingControl.Invalidate();
            }
        }
        internal void Refresh() {
            this.drawingControl.Invalidate();
        }
        /// <summary>
        /// Composes the whole view in the off-screen buffer and then copies it to the control in
        /// one step. A 1×1 clip rectangle skips the background, field and marks. Handles, the 2D
        /// vector display and rulers are still drawn over the current buffer, and the buffer is
        /// still rendered.
        /// </summary>
        internal void OnPaint(object sender, PaintEventArgs e) {
            if (memGraphics.CanDoubleBuffer() && convertWorldToScreenMatrix != null) {

                var isInJobContainer = this.ContainingControl != null && this.ContainingControl is JobContainer;

                LECMark o;
                LECJob.SpecialDrawing specialDrawing;

                // Only a clip area other than 1×1 redraws the background, field, bounding box and
                // marks.
                if (e.ClipRectangle.Width != 1 || e.ClipRectangle.Height != 1) {

                    RectangleF worldViewPort = new RectangleF();
                    // The world-space viewport covers the whole client area. Marks use it together
                    // with the clip rectangle to decide what to draw.
                    drawingutils.ScreenRectToWorldRect(this.convertScreenToWorldMatrix, this.memGraphics.ClientRectangle, ref worldViewPort);

                    // The clip rectangle is in screen pixels, so the background fill is drawn with
                    // the identity transform. The world transform is restored right after.
                    memGraphics.g.Transform = identityMatrix;
                    memGraphics.g.FillRectangle(backgroundBrush, e.ClipRectangle.X, e.ClipRectangle.Y, e.ClipRectangle.Width, e.ClipRectangle.Height);
                    memGraphics.g.Transform = convertWorldToScreenMatrix;

                    switch (CurrentLens.DeflectionType) {
                        case DeflectionSystemType.SquareField:
                        case DeflectionSystemType.SquareFieldRotated: {
                                memGraphics.g.FillRectangle(canvasBrush, FieldRectangle);
                                memGraphics.g.DrawRectangle(fieldBoundsPen, FieldRectangle);
                            } break;
                        case DeflectionSystemType.Polygon: {
                                memGraphics.g.FillRectangle(canvasBrush, FieldRectangle);
                                memGraphics.g.DrawRectangle(fieldMarginsPen, PolygonMarginsRectangle);
                                memGraphics.g.DrawRectangle(fieldBoundsPen, FieldRectangle);
                            } break;
                        case DeflectionSystemType.OrthogonalRotary: {
                                // The rotary field is drawn from the top of the visible viewport
                                // down to the field's vertical midline. Tracing the numbers: Y is
                                // the viewport Y and the height is Height/2 + (FieldRectangle.Y −
                                // viewport Y), so the bottom edge is FieldRectangle.Y + Height/2
                                // whatever the scroll position.
                                Rectangle localFieldRect = new Rectangle(FieldRectangle.X, (int)worldViewPort.Y, FieldRectangle.Width, (FieldRectangle.Height / 2) + (FieldRectangle.Y - (int)worldViewPort.Y));
                                memGraphics.g.FillRectangle(canvasBrush, localFieldRect);
                                memGraphics.g.DrawRectangle(fieldMarginsPen, PolygonMarginsRectangle);
                                memGraphics.g.DrawRectangle(fieldBoundsPen, localFieldRect);
                            } break;
                        default:
                            break;
                    }

                    // The bounding box appears only while the grab handles are on and no
                    // node-editing pointer mode is active. It is drawn in world coordinates,
                    // because the world transform is in effect at this point.
                    if ((grabHandles.handleState == GrabHandles.GrabHandleState.On) &&
                        (MousePointerMode != MouseMode.mouseAssignNode) && (MousePointerMode != MouseMode.mouseSlideNode) && (MousePointerMode != MouseMode.mouseInsertNode)) {
                        DrawBoundingBox(e, memGraphics.g);
                    }

                    o = null;
                    // Array previews for unselected marks need both the job flag and the user
                    // setting. The radial circle depends only on the user setting.
                    bool renderArrayPreviews            = ShowArrayPreview && Properties.Settings.Default.ShowArrayPreview;
                    bool renderRadialPIMThresholdCircle = Properties.Settings.Default.ShowRadialPreview;

                    if (isInJobContainer) {
                        (this.ContainingControl as JobContainer).Clear2DVectorDisplay();
                    }

                    // The clip rectangle is grown by 4 pixels on each side before conversion, so
                    // marks that only just touch the invalidated area are still drawn.
                    drawingutils.ScreenRectToWorldRect(this.convertScreenToWorldMatrix, Rectangle.Inflate(e.ClipRectangle, 4, 4), ref worldClipRectangle);
                    foreach (LECBase obj in objectList) {
                        if (obj is LECMark) {
                            o = obj as LECMark;
                            if (obj.CurrentLayer.Visible) {
                                // While a drag is in progress (move, scale, skew or rotate),
                                // selected marks are drawn with a group style. In every other
                                // state, selected marks show only their preview outline.
                                switch (this.dragRequest) {
                                    case TransformMode.Move:
                                    case TransformMode.Scale:
                                    case TransformMode.Skew:
                                    case TransformMode.Rotate: {
                                        if (selectedObjectList.Contains(obj)) {
                                            // A selected mark that belongs to a group is drawn as
                                            // part of its object group. Otherwise it is drawn as
                                            // part of the on-screen selection.
                                            specialDrawing = (obj.IsInGroup) ? (SpecialDrawing.ObjectGroup) : (SpecialDrawing.ScreenGroup);
                                        }
                                        else {
                                            specialDrawing = (SpecialDrawing.None);
                                        }
                                        // In the node assign, slide or insert modes, a selected
                                        // mark shows its editable segments instead of its normal
                                        // rendering.
                                        if ((MousePointerMode == MouseMode.mouseAssignNode || MousePointerMode == MouseMode.mouseSlideNode || MousePointerMode == MouseMode.mouseInsertNode) && selectedObjectList.Contains(obj)) {
                                            o.DrawSegments(this.memGraphics.g, this.convertWorldToScreenMatrix, this.worldClipRectangle, worldViewPort);
                                        }
                                        else {
                                            // The transform is set again before each normal draw,
                                            // because the segment drawing path receives the matrix
                                            // itself and may leave the Graphics transform changed.
                                            memGraphics.g.Transform = convertWorldToScreenMatrix;
                                            o.Draw(memGraphics, this.worldClipRectangle, worldViewPort, VectorlistType.Preview, specialDrawing);
                                            o.Draw(memGraphics, this.worldClipRectangle, worldViewPort, VectorlistType.Marking, specialDrawing);
                                            if (specialDrawing == SpecialDrawing.ScreenGroup || specialDrawing == SpecialDrawing.ObjectGroup) {
                                                o.DrawRadius(memGraphics, this.worldClipRectangle, worldViewPort, specialDrawing);
                                                // Selected marks in a drag show their array preview
                                                // whenever the job flag is on, without checking the
                                                // user setting.
                                                if (ShowArrayPreview) {
                                                    o.DrawArrayPreview(memGraphics, this.worldClipRectangle, worldViewPort, this.convertWorldToScreenMatrix, this.identityMatrix);
                                                }
                                            }
                                            else {
                                                if (renderRadialPIMThresholdCircle == true) {
                                                    o.DrawRadius(memGraphics, this.worldClipRectangle, worldViewPort, SpecialDrawing.None);
                                                }

                                                if (ShowArrayPreview && renderArrayPreviews) {
                                                    o.DrawArrayPreview(memGraphics, this.worldClipRectangle, worldViewPort, this.convertWorldToScreenMatrix, this.identityMatrix);
                                                }
                                            }
                                        }
                                    } break;
                                    case TransformMode.Reset:
                                    case TransformMode.Undo:
                                    case TransformMode.Transform:
                                    default: {
                                        // For a selected mark outside a drag, insert-node mode
                                        // still takes the normal path; only assign and slide modes
                                        // switch to segment drawing.
                                        if (selectedObjectList.Contains(obj)) {
                                            if (MousePointerMode != MouseMode.mouseAssignNode && MousePointerMode != MouseMode.mouseSlideNode) {
                                                // The orphan graphic holds the selection's position
                                                // from before the last transform. It is drawn as a
                                                // ghost only when that option is on.
                                                if (this.showPreviousObjPos && this.orphanGraphic != null) {
                                                    this.orphanGraphic.Draw(memGraphics, this.worldClipRectangle, worldViewPort, VectorlistType.Preview, SpecialDrawing.Orphan);
                                                }
                                                specialDrawing = (SpecialDrawing.TransformOther);
                                                // A transform that came from mouse scaling gets its
                                                // own drawing style; any other transform result uses
                                                // the generic style.
                                                if (TransformIsMouseScaling(this.dragResult)) {
                                                    specialDrawing = (SpecialDrawing.TransformScale);
                                                }
                                                memGraphics.g.Transform = convertWorldToScreenMatrix;
                                                // Selected marks here draw only the preview vector
                                                // list, not the marking list.
                                                o.Draw(memGraphics, this.worldClipRectangle, worldViewPort, VectorlistType.Preview, specialDrawing);
                                                o.DrawRadius(memGraphics, this.worldClipRectangle, worldViewPort, specialDrawing);
                                            }
                                            else {
                                                o.DrawSegments(this.memGraphics.g, this.convertWorldToScreenMatrix, this.worldClipRectangle, worldViewPort);
                                            }
                                        }
                                        else {
                                            memGraphics.g.Transform = convertWorldToScreenMatrix;
                                            o.Draw(memGraphics, this.worldClipRectangle, worldViewPort, VectorlistType.Preview, SpecialDrawing.None);
                                            o.Draw(memGraphics, this.worldClipRectangle, worldViewPort, VectorlistType.Marking, SpecialDrawing.None);
                                            if (renderRadialPIMThresholdCircle == true) {
                                                o.DrawRadius(memGraphics, this.worldClipRectangle, worldViewPort, SpecialDrawing.None);
                                            }
                                            if (renderArrayPreviews && ShowArrayPreview) {
                                                o.DrawArrayPreview(memGraphics, this.worldClipRectangle, worldViewPort, this.convertWorldToScreenMatrix, this.identityMatrix);
                                            }
                                        }
                                    } break;
                                }
                            }
                        }
                    }
                }

                if ((grabHandles.handleState == GrabHandles.GrabHandleState.On) &&
                    (MousePointerMode != MouseMode.mouseAssignNode) && (MousePointerMode != MouseMode.mouseSlideNode) && (MousePointerMode != MouseMode.mouseInsertNode))
                {
                    // Handles are positioned in screen pixels, so they are drawn with the identity
                    // transform, on top of the marks.
                    this.memGraphics.g.Transform = this.identityMatrix;
                    this.DrawHandles(e, this.memGraphics.g);
                }

                if (isInJobContainer) {
                    (ContainingControl as JobContainer).Display2DVectors();
                }

                // Rulers are drawn last, so they cover anything that extends under the ruler
                // strip.
                if (LECLibrary.Instance.RulersVisible) {
                    this.memGraphics.g.Transform = this.identityMatrix;
                    this.DrawRulers(e, this.memGraphics.g);
                }
                // Copies the finished buffer to the control's Graphics.
                memGraphics.Render(e.Graphics);
            }
        }
        /// <summary>
        /// Stores the control and creates the double buffer. The return value reports whether
        /// `CreateDoubleBuffer` succeeded.
        /// </summary>
        internal bool SetDrawingSurface(Control drawingControl, Graphics g, Rectangle clientRectangle, bool drawCentered) {
            this.drawingControl = drawingControl;
            // The cast applies before the division, so the result is integer-truncated: a visible
            // width of 801.0 gives an origin X of 400. `originalOrigin` is the reference point
            // that zoom-to-rectangle centres on.
            this.originalOrigin.X = (int)g.VisibleClipBounds.Width / 2;
            this.originalOrigin.Y = (int)g.VisibleClipBounds.Height / 2;
            // Without `drawCentered`, the existing pan offset is kept and only the reference
            // centre changes.
            if (drawCentered) {
                this.currentOrigin.X = (int)g.VisibleClipBounds.Width / 2;
                this.currentOrigin.Y = (int)g.VisibleClipBounds.Height / 2;
            }
            return this.memGraphics.CreateDoubleBuffer(g, clientRectangle);
        }
        /// <summary>
        /// Updates the colours of the existing brushes; the new colours show on the next paint.
        /// Nothing is repainted here.
        /// </summary>
        internal void ApplyDrawingSurfaceColor() {
            backgroundBrush.Color = this.BackgroundColor;
            canvasBrush.Color = this.CanvasColor;
            rulerBrush.Color = this.RulerColor;
        }
        /// <summary>
        /// Asks each mark to rebuild its cached pens. Objects that are not marks are skipped.
        /// </summary>
        internal void RefreshObjectDrawingPens() {
            foreach (LECBase obj in objectList) {
                if (obj is LECMark) {
                    (obj as LECMark).CacheDrawingPens();
                }
            }
        }
        /// <summary>
        /// Switches the buffer between anti-aliased, high-quality interpolation and the default,
        /// nearest-neighbour settings. Does nothing if no buffer exists yet.
        /// </summary>
        internal void SetEnhancedMode(bool enhanced) {
            if (memGraphics == null) {
                return;
            }
            if (enhanced) {
                memGraphics.g.SmoothingMode = SmoothingMode.AntiAlias;
                memGraphics.g.InterpolationMode = InterpolationMode.High;
            }
            else {
                memGraphics.g.SmoothingMode = SmoothingMode.Default;
                memGraphics.g.InterpolationMode = InterpolationMode.NearestNeighbor;
            }
        }

        /// <summary>
        /// Selects marks that lie inside, or with `includePartialObjects` merely overlap, a world
        /// rectangle. Each hit also brings in every other mark with the same `GroupMembership`. If
        /// nothing is hit, `SelectObjects` is not called and the current selection stays as it is.
        /// </summary>
        private void GroupObjectsInSelectionRect(RectangleF worldSelectionRectangle, bool includePartialObjects) {
            if (objectList.Count == 0) {
                return;
            }
            // A zero-width or zero-height rectangle, such as a plain click with no drag, selects
            // nothing.
            if (worldSelectionRectangle.Width == 0 || worldSelectionRectangle.Height == 0) {
                return;
            }

            List<LECBase> tempObjectList = new List<LECBase>();
            // Iterates over a copy of the object list, so the live list can change while selecting
            // without breaking the loop.
            tempObjectList.AddRange(objectList);

            LECMark o = null;
            List<object> newObjectList = new List<object>();
            bool objectCanBeAdded = false;
            foreach (LECBase obj in tempObjectList) {
                if (obj is LECMark) {
                    o = obj as LECMark;
                    objectCanBeAdded = false;

                    // Partial mode accepts any overlap. Otherwise the mark's whole clip rectangle
                    // must lie inside the selection.
                    if (includePartialObjects && worldSelectionRectangle.IntersectsWith(o.ClipRectangle)) {
                        objectCanBeAdded = true;
                    }
                    else if (worldSelectionRectangle.Contains(o.ClipRectangle)) {
                        objectCanBeAdded = true;
                    }
                    if (objectCanBeAdded) {
                        if (!newObjectList.Contains(o)) {
                            newObjectList.Add(o);
                        }
                        if (o.IsInGroup) {
                            // Group members are found by scanning the live object list. The
                            // `Contains` checks keep each mark in the result only once, even when
                            // several members of the same group are hit.
                            foreach (LECBase groupMemberCandidate in objectList) {
                                if (groupMemberCandidate is LECMark) {
                                    if ((groupMemberCandidate as LECMark).GroupMembership == o.GroupMembership) {
                                        if (!newObjectList.Contains(groupMemberCandidate)) {
                                            newObjectList.Add(groupMemberCandidate);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            if (newObjectList.Count > 0) {
                SelectObjects(newObjectList.ToArray());
            }
        }
        /// <summary>
        /// Draws the dotted rubber-band selection rectangle through raw GDI with an XOR pen.
        /// Drawing the same rectangle a second time restores the pixels underneath, so it can be
        /// erased without a repaint. A null brush leaves the inside unfilled.
        /// </summary>
        private void RubberRectangle(Graphics g, Point p1, Point p2) {
            //draw reversible selection rectangle
            IntPtr dc;
            IntPtr pen;
            IntPtr previousPen;
            IntPtr previousBrush;

            dc = g.GetHdc();
            pen = GDIPInvoke.CreatePen(GDIPenStyles.PS_DOT, 1, 0, 0, 0);

            GDIPInvoke.SetROP2(dc, GDIRasterDrawMode.R2_XORPEN);

            previousPen = GDIPInvoke.gSelectObject(dc, pen);
            previousBrush = GDIPInvoke.gSelectObject(dc, GDIPInvoke.GetStockObject(GDIBrushStyles.NULL_BRUSH));

            GDIPInvoke.Rectangle(dc, p1, p2);

            // The previous brush and pen are selected back into the device context before the pen
            // is deleted, because GDI objects should not be deleted while still selected.
            GDIPInvoke.gSelectObject(dc, previousBrush);
            GDIPInvoke.gSelectObject(dc, previousPen);

            GDIPInvoke.gDeleteObject(pen);

            // The HDC must be released before the Graphics can be used again.
            g.ReleaseHdc(dc);
        }

        /// <summary>
        /// Rebuilds both conversion matrices from the zoom factor and the current origin, disposing
        /// the old ones. It then repositions the grab handles, so handles follow every zoom and
        /// pan.
        /// </summary>
        internal void UpdateDrawingMatrices() {
            if (this.convertWorldToScreenMatrix != null) {
                this.convertWorldToScreenMatrix.Dispose();
                this.convertWorldToScreenMatrix = null;
            }

            if (this.convertScreenToWorldMatrix != null) {
                this.convertScreenToWorldMatrix.Dispose();
                this.convertScreenToWorldMatrix = null;
            }

            // The negative Y scale makes world Y point up on screen. With a zoom of 2 and an
            // origin of (400,300), the world point (10,5) maps to (420,290).
            this.convertWorldToScreenMatrix = new Matrix((float)this.ZoomScaleFactor, 0, 0, -(float)this.ZoomScaleFactor, 0, 0);
            this.convertWorldToScreenMatrix.Translate(this.currentOrigin.X, this.currentOrigin.Y, MatrixOrder.Append);

            // Screen-to-world is the inverse of a clone, so the two matrices always agree.
            this.convertScreenToWorldMatrix = this.convertWorldToScreenMatrix.Clone();
            this.convertScreenToWorldMatrix.Invert();

            PrepareHandles(this.convertWorldToScreenMatrix, this.SelectedObjectsBoundingRectangle);
        }
        /// <summary>
        /// Connects the points of the selected objects' bounding shape with straight lines, using
        /// whatever transform is set on `g`.
        /// </summary>
        internal void DrawBoundingBox(PaintEventArgs e, Graphics g) {
            g.DrawLines(boundingPen, this.SelectedObjectsBoundingRectangle.ToArray());
        }

        /// <summary>
        /// Each call shrinks the zoom factor by 15%. A factor already below the minimum snaps back
        /// to the minimum and the original centre. Because the 15% step is not checked against the
        /// limit, the factor can drop below the minimum once. For example, with a minimum of 0.5, a
        /// factor of 0.55 becomes 0.4675, and the next call resets it to 0.5.
        /// </summary>
        internal void ZoomOut() {
            //Zoom Out
            if (this.ZoomScaleFactor < minZoomScaleFactor) {
                this.currentOrigin.X = originalOrigin.X;
                this.currentOrigin.Y = originalOrigin.Y;

                this.ZoomScaleFactor = minZoomScaleFactor;
            }
            else {
                this.ZoomScaleFactor *= 0.85;
            }
            this.drawingControl.Invalidate();
        }

        /// <summary>
        /// Fits all markable objects into the view with no margin. Does nothing when there are no
        /// markable objects.
        /// </summary>
        internal void ZoomObjects() {
            if (this.MarkableObjectCount == 0) {
                return;
            }
            this.ZoomToWorldRect(this.AllObjectsClipRectangleNoHandles, 0, 0);
        }

        /// <summary>
        /// Fits the selected markable objects into the view with no margin. Does nothing when no
        /// markable object is selected.
        /// </summary>
        internal void ZoomSelection() {
            if (this.SelectedMarkableObjectCount == 0) {
                return;
            }
            this.ZoomToWorldRect(this.SelectedObjectsClipRectangleNoHandles, 0, 0);
        }

        internal void ZoomFull() {
            this.ZoomField(this.FieldRectangle);
        }

        /// <summary>
        /// Fits the field with a margin of 2.5% of its larger side. A 1000×600 field gets 25 units
        /// on each side, so 1050×650 is fitted.
        /// </summary>
        private void ZoomField(Rectangle worldFieldRectangle)
        {
            Rectangle worldClipRectangle = new Rectangle(worldFieldRectangle.Location, worldFieldRectangle.Size);
            int canvasDeltaOffset = 0;
            if (worldFieldRectangle.Size.Height > worldFieldRectangle.Size.Width)
            {
                canvasDeltaOffset = (int)(worldFieldRectangle.Size.Height * 0.025);
            }
            else
            {
                canvasDeltaOffset = (int)(worldFieldRectangle.Size.Width * 0.025);
            }

            this.ZoomToWorldRect(worldClipRectangle, canvasDeltaOffset, canvasDeltaOffset);
        }

        /// <summary>
        /// Picks the largest zoom at which the inflated rectangle fits the client area minus the
        /// ruler strip, clamps it to the zoom limits, and pans so the rectangle's centre sits at
        /// the reference centre. For example, a 780×580 usable area and a 1050×650 rectangle give
        /// 780/1050 ≈ 0.743; 650 × 0.743 ≈ 483 fits within 580, so the width decides.
        /// </summary>
        private void ZoomToWorldRect(Rectangle worldZoomRectangle, int inflateWidth, int inflateHeight) {
            Rectangle worldClipRectangle = new Rectangle(worldZoomRectangle.Location, worldZoomRectangle.Size);
            if ((inflateWidth != 0) || (inflateHeight != 0)) {
                worldClipRectangle.Inflate(inflateWidth, inflateHeight);
            }

            int offset = 0;
            if (LECLibrary.Instance.RulersVisible) {
                offset = this.rulerSize;
            }
            Point worldOrigin = drawingutils.GetRectCenter(worldClipRectangle);
            double scanheadWidth = (this.drawingControl.ClientRectangle.Width - offset);
            double scanheadHeight = (this.drawingControl.ClientRectangle.Height - offset);
            double areaWidth = worldClipRectangle.Width;
            double areaHeight = worldClipRectangle.Height;
            double factor = scanheadWidth / areaWidth;
            // If fitting the width would make the rectangle too tall, the height decides instead.
            // For a zero-width rectangle, the width ratio is infinite, so a nonzero height always
            // decides here. If both sides are zero, the factor stays infinite and the clamp below
            // caps it at the maximum.
            if (((areaHeight * factor) > scanheadHeight)) {
                factor = scanheadHeight / areaHeight;
            }
            if (factor < this.minZoomScaleFactor) {
                factor = this.minZoomScaleFactor;
            }
            else if (factor > this.maxZoomScaleFactor) {
                factor = this.maxZoomScaleFactor;
            }
            this.ZoomScaleFactor = factor;

            Point screenOrigin = new Point();
            // Finds where the rectangle's centre currently appears on screen, using the matrix as
            // it stands after the scale change.
            drawingutils.WorldPointToScreenPoint(this.convertWorldToScreenMatrix, worldOrigin.X, worldOrigin.Y, ref screenOrigin);
            // Shifts the origin so that the centre lands at the reference centre. The offset/2
            // term accounts for the ruler strip along the edges, using integer division.
            this.currentOrigin.X += (this.originalOrigin.X - (screenOrigin.X - offset / 2));
            this.currentOrigin.Y += (this.originalOrigin.Y - (screenOrigin.Y - offset / 2));
            this.UpdateDrawingMatrices();
            this.drawingControl.Invalidate();
        }

        /// <summary>
        /// Starts a mouse transform. It records the selection's starting clip rectangle and centre
        /// and resets the accumulated matrix to identity. Except for reset, undo and grid requests,
        /// it also captures a ghost of the current position for `OnPaint` to show during the
        /// transform.
        /// </summary>
        internal void BeginMouseTransforms(TransformMode dragRequest) {
            this.worldStartDragClipRectangle = this.SelectedObjectsClipRectangleNoHandles;
            this.worldStartDragClipCenter = drawingutils.GetRectCenter(worldStartDragClipRectangle);
            this.selectedObjectTransformMatrix.SetToIdentity();
            if ((dragRequest != TransformMode.Reset) && (dragRequest != TransformMode.Undo) && (dragRequest != TransformMode.Grid)) {
                this.CreateOrphanGraphic();
            }
        }
        /// <summary>
        /// Multiplies each incremental drag matrix into the running total. A null matrix is
        /// ignored.
        /// </summary>
        internal void TrackMouseTransforms(ref WLMatrix mat) {
            if (mat == null) {
                return;
            }
            this.selectedObjectTransformMatrix *= mat;
        }
        /// <summary>
        /// Applies the accumulated drag matrix to each selected mark in the library and reloads
        /// what the library produces. For every mark this is the preview vectors, then either
        /// pixels (bitmaps) or marking vectors (other marks), then the execute time. In
        /// user-control mode no library call is made and only the handles are refreshed.
        /// </summary>
        private void CommitMouseTransformsToNativeObjects(TransformMode transformMode, Matrix worldToScreenMatrix) {
            float[] xCoords = null;
            float[] yCoords = null;
            byte[] pixels = null;
            Size pixelDim = new Size();

            LECMark laserMark = null;
            // The coordinate and pixel buffers are declared once and passed by reference on every
            // library call in this loop.
            foreach (LECBase obj in selectedObjectList) {
                if (obj is LECMark) {
                    laserMark = obj as LECMark;
                    if (IsUserControl == false) {
                        // The wait cursor is shown only for the duration of the library transform.
                        Cursor.Current = Cursors.WaitCursor;
                        LECLibrary.Instance.TransformLECObject(this, laserMark, selectedObjectTransformMatrix, laserMark.GetTransformMode(transformMode));
                        Cursor.Current = Cursors.Default;

                        LECLibrary.Instance.GetLECObjectVectors(this, laserMark, VectorlistType.Preview, ref xCoords, ref yCoords);
                        laserMark.SetVectors(VectorlistType.Preview, ref xCoords, ref yCoords);

                        if (laserMark is LECBitmap) {
                            LECLibrary.Instance.GetLECObjectPixels(this, laserMark, ref pixels, ref pixelDim);
                            laserMark.SetPixels(ref pixels, pixelDim);
                        } else {
                            LECLibrary.Instance.GetLECObjectVectors(this, laserMark, VectorlistType.Marking, ref xCoords, ref yCoords);
                            laserMark.SetVectors(VectorlistType.Marking, ref xCoords, ref yCoords);
                        }
                        laserMark.GetExecuteTime();
                    }
                }
            }
            if (IsUserControl == false) {
                // Records the job state once, after all selected marks have changed, with the
                // undo/redo state that matches this kind of transform.
                LECLibrary.Instance.SetJobProps(this, LECLibrary.Instance.ConvertToUndoRedoState(transformMode));
            }
            PrepareHandles(worldToScreenMatrix, this.SelectedObjectsBoundingRectangle);
        }
        /// <summary>
        /// Writes the first selected mark's edited segments back as its outline, then reloads the
        /// preview and marking vectors the library produces from it. Only marks whose exact type is
        /// `LECVector` or `LECPolyline` are handled, so derived types are skipped.
        /// </summary>
        private void CommitSegmentEditsToNativeObject() {
            try {
                // Bulk mode starts before the early returns, and the finally block always ends it,
                // so no path can leave it open.
                BeginBulkOperation();
                if (SelectedObjectCount == 0) {
                    return;
                }
                LECBase obj = selectedObjectList[0];
                if (obj.GetType() != typeof(LECVector) && obj.GetType() != typeof(LECPolyline))
                {
                    return;
                }
                LECMark laserMark = obj as LECMark;
                laserMark.UpdateBoundingRect();
                // The segment list is flattened into a single coordinate array, which becomes the
                // local outline. In user-control mode, that array is also what gets sent to the
                // library.
                float[] xyCoords = RenderSegmentList(ref laserMark.polySegmentList);
                float[] pxyRepeats = null;
                laserMark.OutlineList = xyCoords;

                if (!IsUserControl) {
                    // commit segment list to backing store
                    LECLibrary.Instance.SetLECObjectVectors(this, laserMark, VectorlistType.Outline, xyCoords);

                    LECLibrary.Instance.GetLECObjectVectors(this, laserMark, VectorlistType.Preview, ref xyCoords, ref pxyRepeats);
                    laserMark.SetVectors(VectorlistType.Preview, ref xyCoords, ref pxyRepeats);

                    LECLibrary.Instance.GetLECObjectVectors(this, laserMark, VectorlistType.Marking, ref xyCoords, ref pxyRepeats);
                    laserMark.SetVectors(VectorlistType.Marking, ref xyCoords, ref pxyRepeats);
                }

                PrepareHandles(convertWorldToScreenMatrix, this.SelectedObjectsBoundingRectangle);
            } finally {
                EndBulkOperation();
            }
        }
        /// <summary>
        /// Finishes a slide of the single selected node. When a lead-in or lead-out is being
        /// dragged, it rebuilds that lead at the slide position and keeps its power. Otherwise it
        /// inserts a node at the slide position and deletes the node being replaced. It then
        /// re-renders the outline, syncs it with the library, marks the job dirty and raises a
        /// node-offset event.
        /// </summary>
        private void CommitSlideHintToNativeObject(LECSegment originalSegment) {
            try {
                this.BeginBulkOperation();
                if (this.SelectedObjectCount == 0) {
                    return;
                }
                if (originalSegment is null) {
                    return;
                }
                var laserMark = GetNodeEditTarget();
                if (laserMark is null) {
                    return;
                }
                // Invalidates the selection area before any change, so the old drawing is cleared;
                // the area is invalidated again at the end to cover the new shape. Any node count
                // other than one returns right after this first invalidation.
                this.drawingControl.Invalidate(this.SelectedObjectsClipRectangleWithHandles, false);

                if (laserMark.SelectedNodes.Count != 1) {
                    return;
                }
                var selectedSegment = laserMark.SelectedNodes.First();
                if (this.dragLeadType == LECSegment.SequenceLeadInOutType.Begin_Lead_In) {
                    // The lead is rebuilt at the slide position by turning the slide hint into the
                    // intersection hint that `AddLeadInAtIntersectionHint` uses.
                    selectedSegment.IntersectionHint = selectedSegment.SlideHint;

                    LECSegment leadInSegment = selectedSegment.ParentPolySegment.GetFirstSegment((s) => s.LeadInOutType == LECSegment.SequenceLeadInOutType.Begin_Lead_In);
                    // The lead-in's power is saved before it is deleted and written onto the new
                    // lead-in segment, so moving the lead keeps its power setting.
                    float temp = leadInSegment.TargetPercentPower;

                    this.DeleteLeadIn();
                    this.AddLeadInAtIntersectionHint();

                    leadInSegment = selectedSegment.ParentPolySegment.GetFirstSegment((s) => s.LeadInOutType == LECSegment.SequenceLeadInOutType.Begin_Lead_In);
                    leadInSegment.TargetPercentPower = temp;

                    // Both hints are cleared so later edits do not reuse this position.
                    selectedSegment.IntersectionHint = selectedSegment.SlideHint = null;
                }
                else if (this.dragLeadType == LECSegment.SequenceLeadInOutType.End_Lead_Out) {
                    selectedSegment.IntersectionHint = selectedSegment.SlideHint;

                    // Mirrors the lead-in case, using the last lead-out segment of the
                    // polysegment.
                    LECSegment leadOutSegment = selectedSegment.ParentPolySegment.GetLastSegment((s) => s.LeadInOutType == LECSegment.SequenceLeadInOutType.End_Lead_Out);
                    float temp = leadOutSegment.TargetPercentPower;

                    this.DeleteLeadOut();
                    this.AddLeadOutAtIntersectionHint();

                    leadOutSegment = selectedSegment.ParentPolySegment.GetLastSegment((s) => s.LeadInOutType == LECSegment.SequenceLeadInOutType.End_Lead_Out);
                    leadOutSegment.TargetPercentPower = temp;

                    selectedSegment.IntersectionHint = selectedSegment.SlideHint = null;
                }
                else {
                    // `selectedSegment` is passed by ref, so after the call it may refer to a
                    // different segment. A null result means no node was added; the outline is
                    // still re-rendered and synced below.
                    LECSegment newNode = laserMark.AddNodeAtSlideHintSegment(originalSegment, ref selectedSegment);
                    if (newNode != null) {
                        this.ClearSelectedNodes();

                        // A non-constant power ramp with a zero-length new node means both the new
                        // node and the original node are deleted. Otherwise only one of them is
                        // deleted, depending on whether the selected segment changed.
                        if (selectedSegment.PowerRampType != RampType.Constant && newNode.Length == 0) {
                            newNode.ParentPolySegment.SelectSegment(newNode, true);
                            if (originalSegment != selectedSegment) {
                                originalSegment.ParentPolySegment.SelectSegment(originalSegment, true);
                            }
                        }
                        else {
                            if (originalSegment == selectedSegment) {
                                newNode.ParentPolySegment.SelectSegment(newNode, true);
                            }
                            else {
                                originalSegment.ParentPolySegment.SelectSegment(originalSegment, true);
                            }
                        }

                        // If the delete fails, the method stops without re-rendering or syncing,
                        // although bulk mode is still ended by the finally block.
                        if (!laserMark.DeleteSelectedNodes()) {
                            return;
                        }
                        // Reselects the moved node so it stays active for the next edit.
                        selectedSegment.ParentPolySegment.SelectSegment(selectedSegment, true);
                    }
                }

                float[] xyCoords = RenderSegmentList(ref laserMark.polySegmentList);
                float[] pxyRepeats = null;
                laserMark.OutlineList = xyCoords;

                if (!IsUserControl) {
                    // commit segment list to backing store

                    LECLibrary.Instance.SetLECObjectVectors(this, laserMark, VectorlistType.Outline, xyCoords);

                    LECLibrary.Instance.GetLECObjectVectors(this, laserMark, VectorlistType.Preview, ref xyCoords, ref pxyRepeats);
                    laserMark.SetVectors(VectorlistType.Preview, ref xyCoords, ref pxyRepeats);

                    LECLibrary.Instance.GetLECObjectVectors(this, laserMark, VectorlistType.Marking, ref xyCoords, ref pxyRepeats);
                    laserMark.SetVectors(VectorlistType.Marking, ref xyCoords, ref pxyRepeats);
                }
                
                PrepareHandles(convertWorldToScreenMatrix, this.SelectedObjectsBoundingRectangle);

                // Marks the job dirty, raises the node-offset event for this mark, and pushes the
                // mark's properties to the library.
                this.Dirty = true;
                LECLibrary.Instance.ManagedJobEvent(this.ContainingControl, new LECJobEventArgs(LECJobEventType.OnObjectNodeOffset, new LECBase[] { laserMark }, this));
                LECLibrary.Instance.SetLECObjectProps(this, laserMark);

                this.drawingControl.Invalidate(this.SelectedObjectsClipRectangleWithHandles, false);
            } finally {
                this.EndBulkOperation();
            }
        }
        /// <summary>
        /// Applies the mark's `LegacyMatrix` to it as a combined rotate and move, then reloads its
        /// preview and marking vectors. Does nothing in user-control mode. Unlike the drag commit,
        /// there is no separate pixel path for bitmaps.
        /// </summary>
        private void TransformObject_Legacy(LECMark obj) {
            if (IsUserControl) {
                return;
            }
            LECLibrary.Instance.TransformLECObject(this, obj, obj.LegacyMatrix(), TransformMode.Rotate | TransformMode.Move);
            float[] xCoords = null;
            float[] yCoords = null;
            LECLibrary.Instance.GetLECObjectVectors(this, obj, VectorlistType.Preview, ref xCoords, ref yCoords);
            obj.SetVectors(VectorlistType.Preview, ref xCoords, ref yCoords);
            LECLibrary.Instance.GetLECObjectVectors(this, obj, VectorlistType.Marking, ref xCoords, ref yCoords);
            obj.SetVectors(VectorlistType.Marking, ref xCoords, ref yCoords);
            PrepareHandles(this.convertWorldToScreenMatrix, this.SelectedObjectsBoundingRectangle);
        }
    }
}
