using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Belvevo.Security;
using WW.Cad.Model;
using WW.Cad.Model.Entities;

using CalriNo.LocalizedStrings;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
	public sealed partial class LECJob : GlobalizedObject, IDisposable
	{
		internal void OnMouseMove(object sender, MouseEventArgs e, Control drawingControl)

		{
			// The world point is computed first so the host's position readout and every drag case
			// below work from the same converted coordinate.
			drawingutils.ScreenPointToWorldPoint(convertScreenToWorldMatrix, e.X, e.Y, ref worldMousePoint);
            LECLibrary.Instance.JobMouseMove(this, FormatMousePos(worldMousePoint.X, worldMousePoint.Y));
            if (e.Button == MouseButtons.None)
            {
				HitTestResult hitHandleIndex;
				HitTestResult hitMark;
				// exit if we have no selected objects - i.e. grab handles are not active
				if (grabHandles.handleState == GrabHandles.GrabHandleState.Off)
				{
					return;
				}
				// Edit segment slide mode (or power state mode) have no grab handles.
				if (MousePointerMode == MouseMode.EditSegmentSlide ||
					MousePointerMode == MouseMode.EditPowerState)
				{
					return;
				}
				HitTestHandles(new System.Drawing.Point(e.X, e.Y), out hitHandleIndex, out hitMark);
				switch (hitMark)
				{
					case HitTestResult.None:
						{
							CanvasCursor = DefaultCursor;
							break;
						}
					case HitTestResult.HandleDegTopLeft:
						{
							CanvasCursor = Cursors.SizeNESW;
							break;
						}
					case HitTestResult.HandleDegLeft:
					case HitTestResult.HandleDegRight:
						{
							CanvasCursor = Cursors.SizeWE;
							break;
						}
					case HitTestResult.HandleDegTopRight:
						{
							CanvasCursor = Cursors.SizeNWSE;
							break;
						}
					case HitTestResult.HandleDegBottom:
					case HitTestResult.HandleDegTop:
						{
							CanvasCursor = Cursors.SizeNS;
							break;
						}
					case HitTestResult.HandleLowerLeft:
						{
							CanvasCursor = Cursors.SizeNESW;
							break;
						}
					case HitTestResult.HandleLeft:
					case HitTestResult.HandleRight:
						{
							CanvasCursor = Cursors.SizeWE;
							break;
						}
					case HitTestResult.HandleLowerRight:
						{
							CanvasCursor = Cursors.SizeNWSE;
							break;
						}
					case HitTestResult.HandleBottom:
					case HitTestResult.HandleUp:
						{
							CanvasCursor = Cursors.SizeNS;
							break;
						}
					case HitTestResult.HandleRotation:
						{
							CanvasCursor = Cursors.SizeAll;
							break;
						}
				}
				return;
			}
			if (e.Button == MouseButtons.Right)
			{
				// We had better not be panning
				if (Math.Abs(e.X - screenMouseDownPoint.X) < 5 && Math.Abs(e.Y - screenMouseDownPoint.Y) < 5)
				{
					return;
				}
				dragResult = TransformMode.OutRightDrag;
			}

			switch (dragRequest)
			{
				case TransformMode.None:
					{
						return;
					}
				case TransformMode.InGroupBodyTranslate:			// Mouse moving over object group
				case TransformMode.InNodeTranslate:
				case TransformMode.InNodePowerState:
				case TransformMode.InGroupDegTLBodyScale:
				case TransformMode.InGroupDegLBodyScale:
				case TransformMode.InGroupDegBLBodyScale:
				case TransformMode.InGroupDegBBodyScale:
				case TransformMode.InGroupDegBRBodyScale:
				case TransformMode.InGroupDegRBodyScale:
				case TransformMode.InGroupDegTRBodyScale:
				case TransformMode.InGroupDegTBodyScale:
				case TransformMode.InGroupRotate:
					{
						// The old selection area is invalidated before the transform below, and
						// the new area after it. Both are needed so the region the selection
						// vacates gets repainted as well.
						drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);
						break;
					}
			}

			switch (dragRequest)
			{
				case TransformMode.OutSelect:						// Drawing select rectangle
				case TransformMode.OutZoom:							// Drawing zoom rectangle
				case TransformMode.OutNodeSelect:					// Drawing node select rectangle
					{
						// The rubber rectangle is reversible. Drawing it again at the previous
						// corner erases the last one, and the second call draws the new one. Both
						// calls must stay paired and in this order, or traces are left on the
						// canvas.
						RubberRectangle(Graphics.FromHwnd(drawingControl.Handle), screenMouseDownPoint, screenPreviousMousePoint);
						// Draw the new rectangle by calling DrawReversibleRectangle again.
						RubberRectangle(Graphics.FromHwnd(drawingControl.Handle), screenMouseDownPoint, new System.Drawing.Point(e.X, e.Y));
						screenPreviousMousePoint.X = e.X;
						screenPreviousMousePoint.Y = e.Y;
						dragResult = dragRequest;
						break;
					}
				case TransformMode.OutPan:						// Pan the drawing canvas
					{
						// Panning moves the screen origin by the raw pixel delta. World
						// coordinates are then rebuilt from that origin.
						currentOrigin.X += (e.X - screenPreviousMousePoint.X);
						currentOrigin.Y += (e.Y - screenPreviousMousePoint.Y);
						UpdateDrawingMatrices();
						dragResult = dragRequest;
						break;
					}
				case TransformMode.InNodeTranslate:					// Drag selected nodes
					{
						// Power-state nodes are stashed before the offset is applied. They are
						// restored on mouse up, before the edits are committed.
						stashPowerStateNodes();
						OffsetNodesWithMouse(new PointD(worldMousePoint.X - worldPreviousMousePoint.X, worldMousePoint.Y - worldPreviousMousePoint.Y));
						dragResult = dragRequest;
						break;
					}
				case TransformMode.InNodeSlide:						// Slide nodes
					{
						// dragResult still differs from dragRequest only on the first move of a
						// slide. That is the one point where the slid segment may be swapped for
						// another one hit near the end of the grabbed segment.
						if (dragResult != dragRequest)
						{
							// New drag has been started, check if segment has been changed
							LECSegment sl = null;
							System.Drawing.Point wp = new System.Drawing.Point();
							drawingutils.WorldPointToScreenPoint(convertWorldToScreenMatrix, hitSegment.LineEnd.X, hitSegment.LineEnd.Y, ref wp);
							PointD hitpt = hitSegment.LineEnd;
							System.Drawing.Point spt = wp;
							bool bUnselectAll = false;
							// Only slide segments are accepted. Beyond those, a matching lead
							// segment is allowed only when the grabbed segment is a begin lead-in
							// or an end lead-out.
							Predicate<LECSegment> segAllowed_func = s => 
							{
								// Only slide function are allowed - no way to toggle power states
								if (s.LeadInOutType == LECSegment.SequenceLeadInOutType.Slide_Seg)
								{
									return true;
								}
								// Beginlead in mode, end mark or endlead out allowed
								if (hitSegment.LeadInOutType == LECSegment.SequenceLeadInOutType.Begin_Lead_In)
								{
									if (s.LeadInOutType == LECSegment.SequenceLeadInOutType.Begin_Lead_Out ||
										s.LeadInOutType == LECSegment.SequenceLeadInOutType.End_Lead_In)
									{
										return true;
									}
								}
								// End leaf out mode, begin mark or beginlead in allowed
								if (hitSegment.LeadInOutType == LECSegment.SequenceLeadInOutType.End_Lead_Out)
								{
									if (s.LeadInOutType == LECSegment.SequenceLeadInOutType.End_Lead_In ||
										s.LeadInOutType == LECSegment.SequenceLeadInOutType.Begin_Lead_Out)
									{
										return true;
									}
								}
								return false;
							};
							HitTestSegments(hitpt, spt, bUnselectAll, ref sl, out var hit, segAllowed_func);
							if (hit != HitTestResult.None && sl != null)
							{
								// The new segment inherits the grabbed segment's end as its slide
								// hint, so the slide continues from where the mouse grabbed it.
								sl.SlideHint = hitSegment.LineEnd;
								hitSegment = sl;
								ManageNodeSelection((Control.ModifierKeys & Keys.Control) == Keys.Control, hitSegment);
							}
						}
						LECSegment s0 = SelectedSegmentList.FirstOrDefault();
						// The slide hint is set lazily to the segment end. The offset passed on is
						// measured from this fixed hint, not from the previous mouse point, so it
						// is the total displacement for the whole drag.
						if (s0.SlideHint == null)
						{
							s0.SlideHint = new PointD(s0.LineEnd);
						}
						SlideNodesWithMouse(new PointD(worldMousePoint.X - s0.SlideHint.X, worldMousePoint.Y - s0.SlideHint.Y));
						dragResult = dragRequest;
						break;
					}
				case TransformMode.InNodePowerState:				// Power state reflects back to LineStart of next segment
					{
						LECSegment s1 = SelectedSegmentList.FirstOrDefault();
						if (s1.SlideHint == null)
						{
							s1.SlideHint = new PointD(s1.LineEnd);
						}
						SlideNodesWithMouse(new PointD(worldMousePoint.X - s1.SlideHint.X, worldMousePoint.Y - s1.SlideHint.Y));
						dragResult = dragRequest;
						break;
					}
				case TransformMode.InGroupBodyTranslate:			// Mouse moving over object group
				case TransformMode.InGroupDegTLBodyScale:
				case TransformMode.InGroupDegLBodyScale:
				case TransformMode.InGroupDegBLBodyScale:
				case TransformMode.InGroupDegBBodyScale:
				case TransformMode.InGroupDegBRBodyScale:
				case TransformMode.InGroupDegRBodyScale:
				case TransformMode.InGroupDegTRBodyScale:
				case TransformMode.InGroupDegTBodyScale:
					{
						TransformGroupWithMouse(dragRequest, new PointD(worldMousePoint.X - worldPreviousMousePoint.X, worldMousePoint.Y - worldPreviousMousePoint.Y));
						dragResult = dragRequest;
						break;
					}
				default:
					break;
			}
			switch (dragRequest)
			{
				case TransformMode.OutPan:
					{
						drawingControl.Invalidate();
						break;
					}
				case TransformMode.InNodeTranslate:
				case TransformMode.InNodeSlide:
				case TransformMode.InNodePowerState:
					{
						drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);
						break;
					}
				case TransformMode.InGroupBodyTranslate:			// Mouse moving over object group
				case TransformMode.InGroupDegTLBodyScale:
				case TransformMode.InGroupDegLBodyScale:
				case TransformMode.InGroupDegBLBodyScale:
				case TransformMode.InGroupDegBBodyScale:
				case TransformMode.InGroupDegBRBodyScale:
				case TransformMode.InGroupDegRBodyScale:
				case TransformMode.InGroupDegTRBodyScale:
				case TransformMode.InGroupDegTBodyScale:
				case TransformMode.InGroupRotate:
					{
						drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);
						break;
					}
				default:
					break;
			}

			// The previous points are updated only after every case has run, so each drag step
			// applies the delta since the last move, not the total since mouse down.
			worldPreviousMousePoint.X = worldMousePoint.X;
			worldPreviousMousePoint.Y = worldMousePoint.Y;
			screenPreviousMousePoint.X = e.X;
			screenPreviousMousePoint.Y = e.Y;
		}

		/// <summary>
		/// The drag is committed according to dragResult, not dragRequest. A mouse down that never
		/// moved commits nothing.
		/// </summary>
		internal void OnMouseUp(object sender, MouseEventArgs e, out TransformMode mode, out HitTestResult hit)
		{
			// Mouse Up can complete a drag (on left mouse up or right mouse up)
			switch (dragResult)
			{
				case TransformMode.None:                        // This is when we did a mouse down but didn't do anything (like drag)
					if (MousePointerMode == MouseMode.EditSegmentSlide ||
						MousePointerMode == MouseMode.EditPowerState)
					{
							drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);
					}
					break;
				case TransformMode.OutSelect:
				case TransformMode.OutNodeSelect:
				case TransformMode.OutZoom:
					// This erases the last rubber rectangle drawn by OnMouseMove before the
					// selection is applied. If this call were removed, the XOR outline would stay
					// on the screen.
					RubberRectangle(Graphics.FromHwnd(drawingControl.Handle), screenMouseDownPoint, screenPreviousMousePoint);
					{
						bool isCrossing = false;
						Rectangle selectRect;
						// Compute and sort the rectangle
						selectRect = drawingutils.MousePointsToSelectionRectangle(screenMouseDownPoint, screenPreviousMousePoint, out isCrossing);
						if (dragResult == TransformMode.OutSelect)
						{
							RectangleF worldSelect = new RectangleF();
							// Select group of objects under this rectangle
							drawingutils.ScreenRectToWorldRect(convertScreenToWorldMatrix, selectRect, ref worldSelect);
							GroupObjectsInSelectionRect(worldSelect, isCrossing);
							drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);
							LECLibrary.Instance.ManagedJobEvent(
								ContainingControl,
								new LECJobEventArgs(
									LECJobEventType.OnSelect,
									SelectedObjectList.ToArray(),
									this));
						}
						else if (dragResult == TransformMode.OutNodeSelect)
						{
							SelectSegmentsInSelectionRect(selectRect);
							drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);
							LECLibrary.Instance.ManagedJobEvent(this,
								new LECJobEventArgs(
									LECJobEventType.OnObjectNodeSelect,
									SelectedObjectList.ToArray(),
									this));
						}
						else
						{
							Rectangle worldSelect = new Rectangle();
							// Zoom in on area
							drawingutils.ScreenRectToWorldRect(convertScreenToWorldMatrix, selectRect, ref worldSelect);
							ZoomToWorldRect(worldSelect, 0, 0);
							LECLibrary.Instance.SetJobProps(this, UndoRedoState.endWorldZoom);
						}
					}
					break;
				case TransformMode.OutPan:
					LECLibrary.Instance.SetJobProps(this, UndoRedoState.endPan);
					break;
				case TransformMode.InNodeTranslate:
					{
						// Power-state nodes are restored first so that the commit sees them as
						// they were stashed at the start of the drag.
						restorePowerStateNodes();
						CommitSegmentEditsToNativeObject();
						CommitSlideHintToNativeObject(hitSegment);
						Dirty = true;
						LECLibrary.Instance.ManagedJobEvent(ContainingControl,
							new LECJobEventArgs(
								LECJobEventType.OnObjectNodeOffset,
								new[] { this },
								null));
						LECLibrary.Instance.SetJobProps(this, UndoRedoState.jobDirty);
					}
					break;
				case TransformMode.InNodeSlide:
				case TransformMode.InNodePowerState:
					{
						CommitSlideHintToNativeObject(hitSegment);
						Dirty = true;
						LECLibrary.Instance.ManagedJobEvent(ContainingControl,
							new LECJobEventArgs(
								LECJobEventType.OnObjectNodeOffset,
								new[] { this },
								null));
						LECLibrary.Instance.SetJobProps(this, UndoRedoState.jobDirty);
					}
					break;
				case TransformMode.InGroupBodyTranslate:			// Mouse moving over object group
				case TransformMode.InGroupDegTLBodyScale:
				case TransformMode.InGroupDegLBodyScale:
				case TransformMode.InGroupDegBLBodyScale:
				case TransformMode.InGroupDegBBodyScale:
				case TransformMode.InGroupDegBRBodyScale:
				case TransformMode.InGroupDegRBodyScale:
				case TransformMode.InGroupDegTRBodyScale:
				case TransformMode.InGroupDegTBodyScale:
					CanvasCursor = Cursors.Default;
					CommitMouseTransformsToNativeObjects(dragResult, convertWorldToScreenMatrix);
					{
						// Attempting to minimize update region
						// Invalidate original object rect
						Rectangle WorldClipRect = new Rectangle();
						Rectangle ScreenClipRect;
						// The clip rectangle from the start of the drag is converted to screen
						// space and grown by 4 pixels. This lets the area the objects left
						// repaint, with a margin for outlines.
						drawingutils.WorldRectToScreenRect(convertWorldToScreenMatrix, WorldStartDragClipRectangle, ref WorldClipRect);
						ScreenClipRect = WorldClipRect;
						if (!ScreenClipRect.IsEmpty)
						{
							ScreenClipRect.Inflate(4, 4);
							drawingControl.Invalidate(ScreenClipRect, false);
						}
					}
					drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);
					Dirty = true;
					LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnObjectTransform, SelectedObjectList.ToArray(), this));
					break;
			}
			// Grab handles are switched on once any markable object is selected. This covers
			// selections made by the rubber rectangle.
			if (SelectedMarkableObjectCount > 0 && grabHandles.handleState == GrabHandles.GrabHandleState.Off)
			{
				grabHandles.handleState = GrabHandles.GrabHandleState.On;
				drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);
			}

			// Update Property Inspector - This method is to send messages to the host that there was an event on the LECJob
			// Host will create a LECJob, register with events and parses these messages with information

			switch (lastHitTestResult)
			{
				// LECJob case must hit... check if object present - if not show LECJob properties
				case HitTestResult.None:
					{
						// After a click that hit nothing, a pan leaves the property inspector
						// unchanged. A plain click or a node rubber-select shows the job's own
						// properties instead.
						if (dragResult != TransformMode.OutPan)
						{
							// Not the ideal information or location.  Created to preserve prior LECJob to selected object
							// for now sends LECJob Object whenever mouse click is not on marking field, to show default LECJob properties.
							if (dragResult == TransformMode.None || dragResult == TransformMode.OutNodeSelect)
							{
								LECLibrary.Instance.PropertyInspectorBrowseObjects(this, null);
							}
							else
							{
								LECLibrary.Instance.PropertyInspectorBrowseObjects(this, selectedObjectList.ToArray());
							}
						}
						break;
					}
				case HitTestResult.SegmentTranslate:
				case HitTestResult.SegmentSlide:
				case HitTestResult.SegmentPowerState:
				case HitTestResult.RubberSegSelect:
				case HitTestResult.InGrpSegmentTranslate:
					{
						LECLibrary.Instance.PropertyInspectorBrowseObjects(this, SelectedSegmentList.ToArray());
						break;
					}
				default:
					LECLibrary.Instance.PropertyInspectorBrowseObjects(this, selectedObjectList.ToArray());
					break;
			}

			// The mode and hit are reported before the drag state is reset, so the caller sees
			// what was just completed.
			mode = dragResult;
			hit = lastHitTestResult;

			// Resetting both modes here makes the next mouse move with no drag return early in the
			// first switch.
			dragRequest = TransformMode.None;
			dragResult = TransformMode.None;
			CanvasCursor = DefaultCursor;
		}

		/// <summary>
		/// Zooms about the cursor. Each notch scales by 1.15 in or 0.85 out. The two steps are not
		/// inverses: 1.0 * 1.15 * 0.85 = 0.9775, so one notch in and one out leaves the view
		/// slightly smaller.
		/// </summary>
		internal void OnMouseWheel(object sender, MouseEventArgs e)
		{
			PointD pW = new PointD(0, 0);
			double scaleFactor = 1;
			bool zoomed = false;

			// The world point under the cursor is captured before the scale changes. After the
			// change it is mapped back to the screen and the origin is shifted by the difference,
			// so that point stays under the cursor.
			drawingutils.ScreenPointToWorldPoint(convertScreenToWorldMatrix, e.X, e.Y, ref pW);

			if (e.Delta > 0)
			{
				scaleFactor = ZoomScaleFactor * 1.15;
				// The limits are strict. A step that would reach or pass maxZoomScaleFactor (or
				// minZoomScaleFactor below) is dropped whole rather than clamped, so nothing is
				// moved or repainted.
				if (scaleFactor < maxZoomScaleFactor)
				{
					ZoomScaleFactor = scaleFactor;
					zoomed = true;
				}
			}
			else
			{
				scaleFactor = ZoomScaleFactor * .85;
				if (scaleFactor > minZoomScaleFactor)
				{
					ZoomScaleFactor = scaleFactor;
					zoomed = true;
				}
			}

			if (zoomed)
			{
				System.Drawing.Point p = new System.Drawing.Point();
				drawingutils.WorldPointToScreenPoint(convertWorldToScreenMatrix, pW.X, pW.Y, ref p);

				// Example: if the world point now maps to (520, 300) while the cursor is at (500,
				// 300), the origin moves by -20 in X.
				currentOrigin.X += (e.X - p.X);
				currentOrigin.Y += (e.Y - p.Y);
				UpdateDrawingMatrices();
				drawingControl.Invalidate();
			}
		}

		/// <summary>
		/// Refresh the ManagedControl (force OnPaint to be called) 
		/// </summary>
		internal void Refresh()
		{
			drawingControl.Invalidate();
		}

		/// <summary>
		/// This OnPaint comes from the container - it is not he one (on this object) supplied by .NET- so we can directly
		/// draw into the Graphics object.
		/// </summary>
		/// <param name="sender">object that send the message</param>
		/// <param name="e">PaintEventArgs that gives access to the Graphics object</param>
		internal void OnPaint(Object sender, PaintEventArgs e)
		{
			// Painting is skipped until a double buffer exists and the view matrices are set.
			if (!memGraphics.CanDoubleBuffer() || convertWorldToScreenMatrix == null)
			{
				return;
			}

			RectangleF worldRect = new RectangleF();

			// A 1x1 clip skips the field and the marks. Handles are still drawn and the buffer is
			// still blitted.
			if ((e.ClipRectangle.Width != 1 || e.ClipRectangle.Height != 1))
			{
				drawingutils.ScreenRectToWorldRect(convertScreenToWorldMatrix, memGraphics.ClientRectangle, ref worldRect);
				// Fill the background area.
				memGraphics.g.Transform = identityMatrix;
				memGraphics.g.FillRectangle(backgroundBrush, e.ClipRectangle.X, e.ClipRectangle.Y, e.ClipRectangle.Width, e.ClipRectangle.Height);
				memGraphics.g.Transform = convertWorldToScreenMatrix;

				// The field deflection system type determines how we show the marking field graphically.
				// Polygon margins need to be the same for X and Y for now.
				switch (CurrentLens.DeflectionType)
				{
					case DeflectionSystemType.Galvos:					// X,Y Over center
					case DeflectionSystemType.Scanner:					// Scanner over center
						{
							// Fill the marking field and draw field bounds
							memGraphics.g.FillRectangle(canvasBrush, FieldRectangle);
							memGraphics.g.DrawRectangle(fieldBoundsPen, FieldRectangle);
						}
						break;
					case DeflectionSystemType.Polygon:					// Polygon
						{
							// Fill the marking field, draw margins and draw field bounds
							memGraphics.g.FillRectangle(canvasBrush, FieldRectangle);
							memGraphics.g.DrawRectangle(fieldMarginsPen, PolygonMarginsRectangle);
							memGraphics.g.DrawRectangle(fieldBoundsPen, FieldRectangle);
						}
						break;
					case DeflectionSystemType.PolyScan:					// Standard Polygon/Scanner
						{
							Rectangle FieldRectY = FieldRectangle;
							// The fill runs from the top of the visible world down to the field's
							// mid-height. Example: field Y -50, height 100, view top -80: height =
							// 50 + 30 = 80, covering -80 to 0.
							Rectangle halfRect = new Rectangle(FieldRectY.X, (int)worldRect.Y, FieldRectangle.Width, (int)(FieldRectangle.Height / 2.0f) + (FieldRectangle.Y - (int)worldRect.Y));
							// Fill the marking field, draw margins and draw field bounds
							memGraphics.g.FillRectangle(canvasBrush, halfRect);
							memGraphics.g.DrawRectangle(fieldMarginsPen, PolygonMarginsRectangle);
							// Use the computed halfRect for field bounds
							memGraphics.g.DrawRectangle(fieldBoundsPen, halfRect);
						}
						break;
				}
				if (grabHandles.handleState == GrabHandles.GrabHandleState.On)
				{
					// If we're in power, node edit or slide, don't draw the fences (or handles)
					if (MousePointerMode != MouseMode.EditSegmentSlide &&
						MousePointerMode != MouseMode.EditPowerState &&
						MousePointerMode != MouseMode.EditNode)
					{
						DrawBoundingBox(e, memGraphics.g);
					}
				}
				LECMark orphan = null;
				bool bShowArrayPreview = Properties.Settings.Default.ShowArrayPreview;
				bool bShowRadialPreview = Properties.Settings.Default.ShowRadialPreview;
				// The clip is grown by 4 pixels before conversion, so mark strokes that straddle
				// the edge are still drawn.
				drawingutils.ScreenRectToWorldRect(convertScreenToWorldMatrix, Rectangle.Inflate(e.ClipRectangle, 4, 4), ref worldClipRectangle);
				foreach (LECBase entity in objectList)
				{
					if (entity is LECMark)
					{
						orphan = entity as LECMark;
						if (entity.CurrentLayer.Visible)
						{
							switch (dragRequest)
							{
								case TransformMode.None:
								case TransformMode.OutSelect:
								case TransformMode.OutZoom:
								case TransformMode.OutPan:
									{
										SpecialDrawing specialDraw = SpecialDrawing.None;
										if (selectedObjectList.Contains(entity))
										{
											if (entity.IsInGroup)
											{
												specialDraw = SpecialDrawing.ObjectGroup;
											}
											else
											{
												specialDraw = SpecialDrawing.ScreenGroup;
											}
										}
										if (MousePointerMode == MouseMode.EditSegmentSlide ||
											MousePointerMode == MouseMode.EditPowerState ||
											MousePointerMode == MouseMode.EditNode)
										{
											if (selectedObjectList.Contains(entity))
											{
												// Selected objects draw just segments
												orphan.DrawSegments(memGraphics.g, convertWorldToScreenMatrix, worldClipRectangle, worldRect);
												break;
											}
										}
										memGraphics.g.Transform = convertWorldToScreenMatrix;
										// Draw the mark entity
										orphan.Draw(memGraphics, worldClipRectangle, worldRect, VectorlistType.ColoredVectorlist, specialDraw);
										orphan.Draw(memGraphics, worldClipRectangle, worldRect, VectorlistType.DotVectorlist, specialDraw);
										if (specialDraw == SpecialDrawing.ScreenGroup || specialDraw == SpecialDrawing.ObjectGroup)
										{
											// Selected object: draw its radial preview, and the array preview if enabled
											orphan.DrawRadius(memGraphics, worldClipRectangle, worldRect, specialDraw);
											if (ShowArrayPreview)
											{
												// ONLY if array preview mode
												orphan.DrawArrayPreview(memGraphics, worldClipRectangle, worldRect, convertWorldToScreenMatrix, identityMatrix);
											}
										}
										else
										{
                                            if (bShowRadialPreview)
                                            {
                                                orphan.DrawRadius(memGraphics, worldClipRectangle, worldRect, SpecialDrawing.None);
                                            }
											if (ShowArrayPreview && bShowArrayPreview)
											{
												// ONLY if array preview mode
												orphan.DrawArrayPreview(memGraphics, worldClipRectangle, worldRect, convertWorldToScreenMatrix, identityMatrix);
											}
                                        }
									}
									break;
								default:
									{
                                        if (selectedObjectList.Contains(entity))
										{
                                            if (MousePointerMode != MouseMode.EditSegmentSlide &&
												MousePointerMode != MouseMode.EditPowerState)
                                            {
		                                        // While dragging, the pre-drag image is drawn first,
		                                        // in orphan colors, so the moving copy paints over
		                                        // it.
		                                        if (showPreviousObjPos && orphanGraphic != null)
		                                        {
			                                        // Draw the before image in the orphan color scheme
			                                        orphanGraphic.Draw(memGraphics, worldClipRectangle, worldRect, VectorlistType.ColoredVectorlist, SpecialDrawing.Orphan);
		                                        }
		                                        SpecialDrawing specialDraw = SpecialDrawing.TransformOther;
		                                        if (TransformIsMouseScaling(dragResult))
		                                        {
			                                        specialDraw = SpecialDrawing.TransformScale;
		                                        }
												memGraphics.g.Transform = convertWorldToScreenMatrix;
												// Draw the colored vectorlist and radius
												orphan.Draw(memGraphics, worldClipRectangle, worldRect, VectorlistType.ColoredVectorlist, specialDraw);
												orphan.DrawRadius(memGraphics, worldClipRectangle, worldRect, specialDraw);
                                            }
                                            else
                                            {
                                                orphan.DrawSegments(memGraphics.g, convertWorldToScreenMatrix, worldClipRectangle, worldRect);
                                            }
                                        }
                                        else
                                        {
                                            memGraphics.g.Transform = convertWorldToScreenMatrix;
											// This is an unselected entity, draw it unselected
											orphan.Draw(memGraphics, worldClipRectangle, worldRect, VectorlistType.ColoredVectorlist, SpecialDrawing.None);
											orphan.Draw(memGraphics, worldClipRectangle, worldRect, VectorlistType.DotVectorlist, SpecialDrawing.None);
											if (bShowRadialPreview)
                                            {
                                                orphan.DrawRadius(memGraphics, worldClipRectangle, worldRect, SpecialDrawing.None);
											}
											if (bShowArrayPreview && ShowArrayPreview)
											{
												// Unselected mark entity, radial array and active array only
												orphan.DrawArrayPreview(memGraphics, worldClipRectangle, worldRect, convertWorldToScreenMatrix, identityMatrix);
											}
										}
									}
									break;
							}
						}
					}
				}
			}

			// Draw grab handles, no need to transform these
			if (grabHandles.handleState == GrabHandles.GrabHandleState.On)
			{
				// If we're in power, node edit or slide, don't draw the fences (or handles)
				if (MousePointerMode != MouseMode.EditSegmentSlide &&
					MousePointerMode != MouseMode.EditPowerState &&
					MousePointerMode != MouseMode.EditNode)
				{
					memGraphics.g.Transform = identityMatrix;
					DrawHandles(e, memGraphics.g);
				}
			}
			// Blit to the screen.
			memGraphics.Render(e.Graphics);
		}


		/// <summary>
		/// Call to link LECJob to ManagedControl, and create the double buffer.
		/// </summary>
		/// <param name="drawingControl">ManagedControl (must provide Invalidate())</param>
		/// <param name="g">Graphics object from ManagedControl context</param>
		/// <param name="clientRectangle">ManagedControl.ClientRectangle, or if created, Graphics object ClipRectangle</param>
		/// <param name="drawCentered">Specify whether or not to draw centered</param>
		/// <returns></returns>
		internal bool SetDrawingSurface(Control drawingControl, Graphics g, Rectangle clientRectangle, bool drawCentered)
		{
			this.drawingControl = drawingControl;

			// Compute equivalent of Visual Basic's VisibleClipBounds
			// We don't have the Region available during the paint process so we approximate the dimensions...
			originalOrigin.X = (int)(g.VisibleClipBounds.Width / 2.0);
			originalOrigin.Y = (int)(g.VisibleClipBounds.Height / 2.0);

			if (drawCentered)
			{
				currentOrigin.X = (int)(g.VisibleClipBounds.Width / 2.0);
				currentOrigin.Y = (int)(g.VisibleClipBounds.Height / 2.0);
			}

			// If all goes well we should have successfully created a double buffer!
			return memGraphics.CreateDoubleBuffer(g, clientRectangle);
		}

		/// <summary>
		/// Updates the drawing surface color based on the LECJob.BackgroundColor, CanvasColor and RulerColor properties.
		/// </summary>
		internal void ApplyDrawingSurfaceColor()
		{
			backgroundBrush.Color = BackgroundColor;
			canvasBrush.Color = CanvasColor;
			rulerBrush.Color = RulerColor;
		}

		/// <summary>
		/// Call to update the drawing pens for LECLayer based on the Layer's properties.
		/// </summary>
		internal void RefreshObjectDrawingPens()
		{
			foreach (LECBase entity in objectList)
			{
				if (entity is LECMark)
				{
					(entity as LECMark).CacheDrawingPens();
				}
			}
		}

		/// <summary>
		/// Sets anti-aliasing on/off globally
		/// </summary>
		/// <param name="enhanced">If true, anti-alias</param>
		internal void SetEnhancedMode(bool enhanced)
		{
			// This returns without effect when no double buffer object exists.
			if (memGraphics == null)
			{
				return;
			}
			if (enhanced)
			{
				memGraphics.g.SmoothingMode = SmoothingMode.AntiAlias;
				memGraphics.g.InterpolationMode = InterpolationMode.High;
			}
			else
			{
				memGraphics.g.SmoothingMode = SmoothingMode.Default;
				memGraphics.g.InterpolationMode = InterpolationMode.NearestNeighbor;
			}
		}
	}
}
