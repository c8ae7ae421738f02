using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Security.Permissions;

using CalriNo.MarkerLib;
using CalriNo;
using CalriNo.LocalizedStrings;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;


namespace CalriNo.MarkerLib.NET {
  /// <summary>
  /// LECJob implements the LaserGraphics Job object.
  /// This class is serializable, supports Undo/Redo and events,
  /// maintains a collection of supported Laser Event Cue (LaserGraphics Mark) objects,
  /// and supports a variety of properties, methods, and events used for most aspects of job creation, storage, and serialization and deserialization.
  /// </summary>
  public sealed partial class LECJob : GlobalizedObject, IDisposable {

    /// <summary>
    /// Returns true if we should suppress a snapshot for the object properties we track
    /// </summary>
    /// <param name="propertyName"></param>
    /// <returns></returns>
    private bool SuppressSnapshot(string propertyName) {
      // A null name or any name not listed returns false.
      switch (propertyName) {
        case "ObjectRotation":
        case "ObjectCenter":
        case "ObjectSize":
        case "ObjectLength":
        case "ObjectLocation":
        case "ObjectProfile":
        case "CharacterPointSize":
        case "CharacterAscenderHeight":
        case "CharacterDescenderHeight":
        return true;
      }
      return false;
    }

    /// <summary>
    /// Draws the handles on the client area.
    /// </summary>
    internal void DrawHandles(PaintEventArgs e, Graphics g) {
      // Handles are redrawn only when the repaint area touches them.
      if (e.ClipRectangle.IntersectsWith(SelectedObjectsClipRectangleWithHandles)) {
        grabHandles.Draw(g, handlePen);
      }
    }

    /// <summary>
    /// Prepares the handles to be drawn (transforms the handles)
    /// </summary>
    internal void PrepareHandles(Matrix convertWorldToScreenMatrix, BoundingRectF boundingRect) {
      // With no objects, the handles keep whatever was last prepared.
      if (objectList.Count == 0) {
        return;
      }
      // Calculate the screen bounding rect
      BoundingRectF screenBoundingRect = new BoundingRectF();
      drawingutils.WorldBoundingRectFToScreenBoundingRectF(convertWorldToScreenMatrix, boundingRect, ref screenBoundingRect);
      // Determine flags
      bool lockAspectRatio, enableHandles;
      GetHandleFlags(out lockAspectRatio, out enableHandles);
      // Prepare the grab handles
      grabHandles.PrepareHandles(screenBoundingRect, lockAspectRatio, enableHandles);
    }

    /// <summary>
    /// Draws the rulers around the draw control.
    /// </summary>
    /// <remarks>Caution: there is a problem with the way the .NET library draws a string
    /// with a transformation (the string is not drawn at the correct spot). Avoid
    /// introducing transformations in this method.</remarks>
    private void DrawRulers(PaintEventArgs e, Graphics g) {
      Rectangle horizontalRect = new Rectangle(0, 0, drawingControl.ClientRectangle.Width, rulerSize);
      Rectangle verticalRect = new Rectangle(0, rulerSize, rulerSize, drawingControl.ClientRectangle.Height);
      bool drawHorizontalRulers = horizontalRect.IntersectsWith(e.ClipRectangle);
      bool drawVerticalRulers = verticalRect.IntersectsWith(e.ClipRectangle);
      if (!drawHorizontalRulers && !drawVerticalRulers) {
        return;
      }
      // Check the range of the X and Y ruler values that need to be drawn
      PointF screenMin = new PointF(rulerSize, rulerSize);
      PointF[] screenMinPoints = new PointF[] { screenMin };
      convertScreenToWorldMatrix.TransformPoints(screenMinPoints);
      screenMin = screenMinPoints[0];
      PointF screenMax = new Point(drawingControl.ClientRectangle.Width, drawingControl.ClientRectangle.Height);
      PointF[] screenMaxPoints = new PointF[] { screenMax };
      convertScreenToWorldMatrix.TransformPoints(screenMaxPoints);
      screenMax = screenMaxPoints[0];
      // Convert from world and get the proper ruler increments
      screenMin.X = (float) UnitsConverter.WorldToDisplay(screenMin.X);
      screenMin.Y = (float) UnitsConverter.WorldToDisplay(screenMin.Y);
      screenMax.X = (float) UnitsConverter.WorldToDisplay(screenMax.X);
      screenMax.Y = (float) UnitsConverter.WorldToDisplay(screenMax.Y);
      int majorIncrement;
      float minorIncrement;
      int numIncrements;
      // World Y is larger at the top of the client, so the Y range is min minus max. The start
      // point below steps one major increment back from the visible minimum and snaps to a
      // multiple of it. C# % keeps the dividend's sign, so X min 17 with major 8 gives 9 - 1 = 8,
      // and X min -5 gives -13 - (-5) = -8, both at or before the visible edge. Y steps the other
      // way because the loop walks Y downward.
      CalculateRulerIncrement(drawingControl.ClientRectangle.Width, drawingControl.ClientRectangle.Height, screenMax.X - screenMin.X, screenMin.Y - screenMax.Y, out majorIncrement, out minorIncrement, out numIncrements);
      // Determine the starting ruler values to draw
      PointF startRulerPoint = new PointF((int)(screenMin.X - majorIncrement - (screenMin.X - majorIncrement) % majorIncrement), 
                                          (int)(screenMin.Y + majorIncrement - (screenMin.Y + majorIncrement) % majorIncrement));
      // Draw the ruler panes
      if (drawHorizontalRulers) {
        g.FillRectangle(rulerBrush, horizontalRect);
        g.DrawLine(rulerEdgePen, rulerSize, rulerSize, drawingControl.ClientRectangle.Width, rulerSize);
      }
      if (drawVerticalRulers) {
        g.FillRectangle(rulerBrush, verticalRect);
        g.DrawLine(rulerEdgePen, rulerSize, rulerSize, rulerSize, drawingControl.ClientRectangle.Height);
      }
      // Draw the ruler lines
      while (startRulerPoint.X < screenMax.X || startRulerPoint.Y > screenMax.Y) {
        // Start by drawing the major increments and values
        PointF rulerPoint = new PointF(startRulerPoint.X,
                                       startRulerPoint.Y);
        // The loop runs while either axis still has values left, and each axis checks its own
        // bound before drawing. Ruler values are in display units and go back to world units
        // before the world-to-screen matrix is applied.
        rulerPoint.X = (int) UnitsConverter.DisplayToWorld(rulerPoint.X);
        rulerPoint.Y = (int) UnitsConverter.DisplayToWorld(rulerPoint.Y);
        PointF[] rulerPoints = new PointF[] { rulerPoint };
        convertWorldToScreenMatrix.TransformPoints(rulerPoints);
        rulerPoint = rulerPoints[0];
        // Draw the horizontal major values and increment
        if (drawHorizontalRulers && rulerPoint.X > rulerSize && startRulerPoint.X < screenMax.X) {
          // Major ticks at or left of rulerSize are skipped so they don't draw over the vertical
          // ruler or the corner.
          g.DrawLine(rulerPen, rulerPoint.X, rulerSize, rulerPoint.X, 0);
          DrawRulerValue(g, (int) startRulerPoint.X, new PointF(rulerPoint.X, 0), true, rulerSize);
        }
        // Draw the vertical major value and increment
        if (drawVerticalRulers && rulerPoint.Y > rulerSize && startRulerPoint.Y > screenMax.Y) {
          g.DrawLine(rulerPen, rulerSize, rulerPoint.Y, 0, rulerPoint.Y);
          DrawRulerValue(g, (int) startRulerPoint.Y, new PointF(0, rulerPoint.Y), false, rulerSize);
        }
        // Draw the minor increments
        for (int i = 1; i < numIncrements; i++) {
          // Draw the horizontal and vertical minor values (no values)
          PointF minorRulerPoint = new PointF(startRulerPoint.X + i * minorIncrement,
                                              startRulerPoint.Y + i * minorIncrement);
          minorRulerPoint.X = (int) UnitsConverter.DisplayToWorld(minorRulerPoint.X);
          minorRulerPoint.Y = (int) UnitsConverter.DisplayToWorld(minorRulerPoint.Y);
          PointF[] minorRulerPoints = new PointF[] { minorRulerPoint };
          convertWorldToScreenMatrix.TransformPoints(minorRulerPoints);
          minorRulerPoint = minorRulerPoints[0];
          // Draw the mid ruler line (minor) longer than the others
          int tickHeight;
          // numIncrements is always 4, so i == 2 is the middle tick. A smaller tickHeight gives a
          // longer line because ticks run from rulerSize toward 0, and major ticks run all the way
          // to 0.
          if (i == numIncrements / 2) {
            tickHeight = 13;
          } else {
            tickHeight = 16;
          }
          // Draw the horizontal and vertical tick marks
          if (drawHorizontalRulers && minorRulerPoint.X > rulerSize) {
            g.DrawLine(rulerPen, minorRulerPoint.X, rulerSize, minorRulerPoint.X, tickHeight);
          }
          if (drawVerticalRulers && minorRulerPoint.Y > rulerSize) {
            g.DrawLine(rulerPen, rulerSize, minorRulerPoint.Y, tickHeight, minorRulerPoint.Y);
          }
        }
        startRulerPoint.X += majorIncrement;
        startRulerPoint.Y -= majorIncrement;
      }
    }

    /// <summary>
    /// This function determines the ruler increment based on range of the Min and Max ruler values.
    /// The major increment is rounded to a tidy value and split into 4 equal parts (minor increment lines).
    /// </summary>
    /// <param name="clientWidth">Client window width.</param>
    /// <param name="clientHeight">Client window height.</param>
    /// <param name="xRange">The range of the X values (in world units).</param>
    /// <param name="yRange">The range of the Y values (in world units).</param>
    /// <param name="majorIncrement">Returns the major increment (in world units).</param>
    /// <param name="minorIncrement">Returns the minor increment (in world units).</param>
    /// <param name="numIncrements">Returns the number of line increments.</param>
    private void CalculateRulerIncrement(int clientWidth, int clientHeight, float xRange, float yRange, out int majorIncrement, out float minorIncrement, out int numIncrements) {
      // Base our increments on the larger of the xRange and yRange
      float dataRange = xRange;
      if (yRange > xRange) {
        dataRange = yRange;
      }
      int clientDimension = clientWidth;
      if (clientHeight > clientWidth) {
        clientDimension = clientHeight;
      }
      // The range is scaled per 120 client pixels. A 1200-pixel client gives 10, so a 73-unit
      // range becomes 7.3.
      float pointsPerInch = clientDimension / 120.0f;
      dataRange /= pointsPerInch;
      float inc = 0;
      // First compute the approx. tick interval.
      if (dataRange < 2.0) {          // tick every 1 unit?
        // A zero or negative range also lands here and becomes 1.
        if (dataRange < 1.5) {        // tick every 1 unit...  close?
          dataRange = 1;              // .5 unit is too close, make it 1
        } else {                      // has to be 2.
          dataRange = 2;              // tick every 2 units
        }
      } else if (dataRange >= 2.0 && dataRange < 10.0) { // tick every 5- or 10- units?
        // For example, 7.3 % 2 = 1.3, which is not below 1, so it rounds up to 8; 6.6 rounds down
        // to 6.
        inc = dataRange % 2.0f;
        if (inc < 1) {                // closer to even 2 value?
          dataRange -= inc;
        } else {                      // closer to even 4 value?  (this is to make even 2, then even 4, then even 6)
          dataRange = dataRange + 2 - inc;
        }
      } else {
        // For example, 34 rounds down to 30 and 35 rounds up to 40.
        inc = dataRange % 10;         // even 10 or 5s?
        if (inc < 5) {                // even 10 value is closer
          dataRange -= inc;           // round down
        } else {
          dataRange = dataRange + 10 - inc; // round up to even 10 value
        }
      }
      // Every branch yields at least 1: below 2 gives 1 or 2, the next branch at least 2, the last
      // at least 10. So majorIncrement is never 0, and the % in DrawRulers never divides by zero.
      majorIncrement = (int) dataRange;
      // For example, a major increment of 8 gives a minor increment of 2, four steps per major.
      minorIncrement = dataRange / 4.0f;
      numIncrements = 4;
    }

    /// <summary>
    /// This function draws the number of the ruler at the requested position. It positions
    /// the number properly so that its high right corner appears at the position value. Thus avoiding
    /// overlapping the pane frame itself.
    /// </summary>
    /// <remarks>Caution: there is a problem with the way the .NET library draws a string
    /// with a transformation (the string is not drawn at the correct spot). Avoid
    /// introducing transformations in this method.</remarks>
    private void DrawRulerValue(Graphics g, int value, PointF position, bool horizontal, int rulersize) {
      StringFormat stringFormat = new StringFormat(StringFormatFlags.MeasureTrailingSpaces);
      PointF drawPoint = new PointF(position.X, position.Y);
      // Get the width and height of the value string to draw (assuming it's drawn horizontally)
      if (horizontal) {
        // The string is measured with a 200-pixel layout width.
        SizeF strSize = g.MeasureString(value.ToString(), rulerFont, 200, stringFormat);
        // Adjust the drawing position to account for side and bottom borders
        // and the size of the string (which will be drawn horizontally)
        drawPoint.X = position.X - (int) strSize.Width - 2;
        // A label that would start inside the vertical ruler is dropped rather than clipped. The
        // vertical branch has no such check.
        if (drawPoint.X < rulersize) {
          return;
        }
        g.DrawString(value.ToString(),
                     rulerFont,
                     new SolidBrush(Color.Black),
                     drawPoint,
                     stringFormat);
      } else {  // Vertical string
        SizeF strSize = g.MeasureString(value.ToString(), rulerFont, 200, stringFormat);
        // Adjust the drawing position to account for side and bottom borders
        // and the size of the string (which will be drawn vertically, so we want the width)
        g.TranslateTransform(0, strSize.Width);
        // After TranslateTransform and then RotateTransform (default prepend order), a drawing
        // point (x, y) lands on screen at (y, strSize.Width - x), so the label text runs upward
        // along the ruler.
        g.RotateTransform(-90);
        // position.X is 0 here, so the label starts at screen Y = position.Y + 2 + width and ends
        // 2 pixels below the tick, the same 2-pixel gap the horizontal label keeps to the left of
        // its tick.
        drawPoint.X = position.X - position.Y - 2;
        drawPoint.Y = 0;
        g.DrawString(value.ToString(),
                     rulerFont,
                     new SolidBrush(Color.Black),
                     drawPoint,
                     stringFormat);
        // ResetTransform clears the whole transform, not just the two steps above, so no transform
        // set by a caller survives a vertical label.
        g.ResetTransform();
      }
    }

    /// <summary>
    /// This function determines appropriate handle flags based on the currently
    /// selected objects.
    /// </summary>
    private void GetHandleFlags(out bool lockAspectRatio, out bool enableHandles) {
      lockAspectRatio = false;
      enableHandles = true;
      LECMark lastLECMark = null;
      int numMarkObjects = 0;
      // Objects that are not LECMark are ignored and not counted.
      foreach (LECBase obj in selectedObjectList) {
        if (obj is LECMark) {
          lastLECMark = obj as LECMark;
          numMarkObjects++;
          // One mark with a locked aspect ratio locks it for the whole selection.
          if (lastLECMark.LockAspectRatio) {
            lockAspectRatio = true;
          }
          // For now disable grab handles on radial type laser objects
          if (lastLECMark.IsRadial()) {
            enableHandles = false;
          }
        }
      }
      // If we have one lemark type object selected, always enable the grab handles
      if (numMarkObjects == 1) {
        enableHandles = true;
      }
    }

    /// <summary>
    /// Performs a general hit test (and checks which LEC Mark Object it hits, if any).
    /// This method returns the LECMark type object hit (or leaves it unchanged if none), along with
    /// the most appropriate action to take based on the mouse pointer mode and
    /// the object hit, if any.
    /// </summary>
    /// <param name="worldMousePoint">The mouse cursor point in world units.</param>
    /// <param name="screenMousePoint">The mouse cursor point in screen coordinates.</param>
    /// <param name="hitObj">Returns the object that was specifically hit.</param>
    /// <param name="actualHit">
    /// Returns a resulting hit test flag appropriate for invoking
    /// a zoom, pan, or actual mouse down action.
    /// </param>
    /// <param name="rotatedHit">
    /// Returns a resulting hit test flag appropriate for invoking
    /// a zoom, pan, or actual mouse down action, for use in the handles for rotated objects.
    /// If this value is not 0, then the mouse click occurred on a rotated region.
    /// </param>
    private void HitTestObjects(PointF worldMousePoint,
                                Point screenMousePoint,
                                ref LECMark hitObj,
                                out HitTestResult actualHit,
                                out HitTestResult rotatedHit) {
      // hitObj is left as passed in when nothing is hit.
      actualHit = 0;
      rotatedHit = 0;
      // First check for a handle hit
      HitTestResult handleHit, rotatedHandleHit;
      // Handles take priority over any object beneath them.
      HitTestHandles(screenMousePoint, out handleHit, out rotatedHandleHit);
      if (handleHit != 0) {
        actualHit = handleHit;
        rotatedHit = rotatedHandleHit;
        return;
      }
      // Check selected object hit test first for those objects that are beneath the mouse cursor
      foreach (LECBase obj in selectedObjectList) {
        // Selected objects are tested before objectList, so a selected object lying under another
        // one still takes the click. The first match in list order wins. Objects on hidden or
        // locked layers never hit.
        if (obj.CurrentLayer.Visible && !obj.CurrentLayer.Locked && obj.HitTest(worldMousePoint)) {
          hitObj = obj as LECMark;
          // Group members report HitGroupMember whether they were found among selected or regular
          // objects.
          if (hitObj.GroupMembership > 0) {
            actualHit = HitTestResult.HitGroupMember;
            rotatedHit = HitTestResult.HitGroupMember;
          } else {
            actualHit = HitTestResult.HitSelectedObject;
            rotatedHit = HitTestResult.HitSelectedObject;
          }
          return;
        }
      }      
      // Now go through all our regular objects
      foreach (LECBase obj in objectList) {
        if (obj.CurrentLayer.Visible && !obj.CurrentLayer.Locked && obj.HitTest(worldMousePoint)) {
          hitObj = obj as LECMark;
          if (hitObj.GroupMembership > 0) {
            actualHit = HitTestResult.HitGroupMember;
            rotatedHit = HitTestResult.HitGroupMember;
          } else {
            actualHit = HitTestResult.HitObject;
            rotatedHit = HitTestResult.HitObject;
          }
          return;
        }
      }
    }

    /// <summary>
    /// Given the current mouse pointer location, performs a hit test of any polysegment node,
    /// and if a node or its parent polysegment is hit, updates the parent polysegment's list
    /// of selected and unselected nodes accordingly. Also toggles the selected state of polysegments
    /// as necessary.
    /// </summary>
    /// <param name="worldMousePoint">The mouse cursor point in world units.</param>
    /// <param name="screenMousePoint">The mouse cursor point in screen units.</param>
    /// <param name="shiftDown">True if the shift key is pressed when the click event occurred.</param>
    private void HitTestSegments(PointD worldMousePoint,
                                 Point screenMousePoint,
                                 bool shiftDown,
                                 ref LECSegment seg,
                                 out HitTestResult actualHit) {
      // A null predicate is passed through unchanged.
      HitTestSegments(worldMousePoint, screenMousePoint, shiftDown, ref seg, out actualHit, null);
    }

    /// <summary>
    /// Given the current mouse pointer location, performs a hit test of any polysegment node,
    /// and if a node or its parent polysegment is hit, updates the parent polysegment's list
    /// of selected and unselected nodes accordingly. Also toggles the selected state of polysegments
    /// as necessary.
    /// </summary>
    /// <param name="worldMousePoint">The mouse cursor point in world units.</param>
    /// <param name="screenMousePoint">The mouse cursor point in screen units.</param>
    /// <param name="shiftDown">True if the shift key is pressed when the click event occurred.</param>
    private void HitTestSegments(PointD worldMousePoint,
                                 Point screenMousePoint,
                                 bool shiftDown,
                                 ref LECSegment seg,
                                 out HitTestResult actualHit,
                                 Predicate<LECSegment> predicate) {
      actualHit = 0;
      // If the mouse is outside the selected objects' area, exit
      if (!SelectedObjectsClipRectangleWithHandles.Contains(screenMousePoint)) {
        return;
      }
      // Make sure our LECMark node editing target exists
      LECMark lecMark = GetNodeEditTarget();
      if (lecMark == null) {
        return;
      }
      // Check if the target is a visible and editable layer
      if (!lecMark.CurrentLayer.Visible || lecMark.CurrentLayer.Locked) {
        return;
      }
      // Convert the line tolerance to world coordinates
      float worldLineTolerance = drawingutils.ScreenDistanceToWorldDistance(convertScreenToWorldMatrix, lineHitTolerance);
      // Finally, check if we've hit any nodes - this all depends on what mode we're in
      lecMark.SegmentHitTest(worldMousePoint, screenMousePoint, shiftDown, worldClipRectangle, nodeHitTolerance, worldLineTolerance, mousePointerMode, ref seg, out actualHit, predicate);
    }

    /// <summary>
    /// Selects every polysegment node that lies within the given selection rectangle.
    /// </summary>
    /// <param name="screenSelectionRectangle">The rectangle used to perform the selection in client coordinates.</param>
    private void SelectSegmentsInSelectionRect(RectangleF screenSelectionRectangle) {
      LECMark lecMark = GetNodeEditTarget();
      if (lecMark == null) {
        return;
      }
      // The edit target is checked before the rectangle, so an empty rectangle with no target
      // returns at the first check.
      if (screenSelectionRectangle.IsEmpty) {
        return;
      }
      // Check if the target is a visible and editable layer
      if (!lecMark.CurrentLayer.Visible || lecMark.CurrentLayer.Locked) {
        return;
      }
      // Clear the right click state as we're moving around
      lastHitTestResult = 0;
      int selectedNodes = 0;
      // Note that this is a 'one way' selection. We can unselect nodes by clicking on them.
      HitTestResult hitTestResult = 0;
      // Find which segments have their node(s) within the selection rectangle
      foreach (LECPolySegment polySegment in lecMark.PolySegmentList) {
        foreach (LECSegment segment in polySegment.SegmentList) {
          // The cap is checked before each segment. Once maxSelectedNodes have been selected and
          // another segment remains, the message shows and the loop stops. Nodes already selected
          // stay selected.
          if (selectedNodes == maxSelectedNodes) {
            MessageBox.Show(LocStr.GetLocStr(LocStr.s.LESCL_UnableToCompleteOperationTooManyNodesSelected) + "\r\n\r\n" + LocStr.GetLocStr(LocStr.s.LESCL_PleaseSelectFewerNodes), LocStr.GetLocStr(LocStr.s.LESCL_RestrictionViolation), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return;
          }
          hitTestResult = lecMark.RectangleContainsNode(mousePointerMode, segment, screenSelectionRectangle);
          if (hitTestResult != 0) {
            lastHitTestResult = hitTestResult;
            // Selection is only added here, never removed.
            segment.ParentPolySegment.SelectSegment(segment, true);
            selectedNodes++;
          }
        }
      }
    }

    /// <summary>
    /// Performs a hit test for the handles of the relative mark type objects.
    /// </summary>
    /// <param name="clientMousePoint">The location of the mouse cursor in client coordinates.</param>
    /// <param name="actualHandle">Returns the type of handle that was hit.</param>
    /// <param name="rotatedHandle">Returns the type of handle that was hit taking into account possible object rotation.</param>
    internal void HitTestHandles(Point clientMousePoint, out HitTestResult actualHandle, out HitTestResult rotatedHandle) {
      actualHandle = 0;
      rotatedHandle = 0;
      // Check if we're rotating, if so, use the rotated object's rotation
      double rotationAngle = 0;
      // Rotation is used only for a single non-bitmap mark. Bitmaps and multi-object selections
      // test unrotated handles.
      LECMark singleSelectedObject = SingleLECMarkObject;
      if (singleSelectedObject != null && !(singleSelectedObject is LECBitmap)) {
        rotationAngle = singleSelectedObject.ObjectRotation;
      }
      grabHandles.HitTestHandles(clientMousePoint, rotationAngle, out actualHandle, out rotatedHandle);
    }

    /// <summary>
    /// Invoked when the mouse pointer mode changes
    /// </summary>
    /// <param name="mode"></param>
    internal void SetMousePointerMode(MouseMode mode) {
      // This overload always allows an undo state.
      SetMousePointerMode(mode, true);
    }

    /// <summary>
    /// Invoked when the mouse pointer mode changes. Here we enable/disable related usability
    /// flags based on the mode, fire any events to let clients know this happened, change
    /// the cursor, etc.
    /// </summary>
    /// <param name="mode">The new mouse pointer mode.</param>
    /// <param name="allowUndo">True if we're allowing an Undo state to be taken, false if not.</param>
    internal void SetMousePointerMode(MouseMode mode, bool allowUndo) {
      // Ensure usability of features is dependent upon licensing when a user controls this mode value
      if (!IsUserControl) {
        // The licence downgrade applies only when not IsUserControl. It turns into Arrow mode,
        // which then commits an undo state even when allowUndo is false.
        if (mode == MouseMode.NodeEditMode && !LECLibrary.Instance.VectorNodeEditingEnabled) {
          mode = MouseMode.ArrowMouseMode;
        }
        if (mode == MouseMode.InflectionEditMode && !LECLibrary.Instance.InflectionNodeEditingEnabled) {
          mode = MouseMode.ArrowMouseMode;
        }
      }
      switch (mode) {
        case MouseMode.ArrowMouseMode:
        DefaultCursor = Cursors.Arrow;
        mousePointerMode = mode;
        // Invalidate the entire area covered by the mark, to erase any zoom-in/zoom-out
        // rectangle drawings
        drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);
        // Publish an event for the new mouse mode
        LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnArrowMouseMode, new LECJob[] { this }, null));
        LECLibrary.Instance.PropertyInspectorBrowseObjects(this, selectedObjectList.ToArray());
        // Allow an undo state to be taken here
        if (!IsUserControl) {
          LECLibrary.Instance.SetJobProps(this, UndoRedoState.CommitState);
        }
        return;
        case MouseMode.NodeEditMode:
        // Ensure usability of features is dependent upon licensing when a user controls this mode value
        if (!IsUserControl && !LECLibrary.Instance.VectorNodeEditingEnabled) {
          // These early returns leave the mode, cursor and property inspector as they were and
          // publish no event.
          return;
        }
        if (GetNodeEditTarget() == null) {
          return;
        }
        GetNodeEditTarget().RenderPolySegmentList();
        GetNodeEditTarget().BuildPenParametersCollection();
        // A new Cursor is built from the embedded resource each time this mode is entered.
        DefaultCursor = new Cursor(this.GetType().Assembly.GetManifestResourceStream("CalriNo.MarkerLib.NET.Resources.nodeedit.cur"));
        mousePointerMode = mode;
        // Invalidate the entire area covered by the mark, to erase any zoom-in/zoom-out
        // rectangle drawings
        drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);
        // Publish an event for the new mouse mode
        LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnNodeEditMouseMode, new LECJob[] { this }, null));
        // Clear the property inspector
        LECLibrary.Instance.PropertyInspectorBrowseObjects(this, null);
        // Allow an undo state to be taken here
        if (!IsUserControl) {
          if (allowUndo) {
            LECLibrary.Instance.SetJobProps(this, UndoRedoState.CommitState);
          }
        }
        return;
        case MouseMode.InflectionEditMode:
        // Ensure usability of features is dependent upon licensing when a user controls this mode value
        if (!IsUserControl && !LECLibrary.Instance.VectorNodeEditingEnabled) {
          return;
        }
        if (GetNodeEditTarget() == null) {
          return;
        }
        GetNodeEditTarget().RenderPolySegmentList();
        GetNodeEditTarget().BuildPenParametersCollection();
        DefaultCursor = new Cursor(this.GetType().Assembly.GetManifestResourceStream("CalriNo.MarkerLib.NET.Resources.nodeedit.cur"));
        mousePointerMode = mode;
        // Invalidate the entire area covered by the mark, to erase any zoom-in/zoom-out
        // rectangle drawings
        drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);
        // Publish an event for the new mouse mode
        LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnInflectionEditMouseMode, new LECJob[] { this }, null));
        // Clear the property inspector
        LECLibrary.Instance.PropertyInspectorBrowseObjects(this, null);
        // Allow an undo state to be taken here
        if (!IsUserControl) {
          if (allowUndo) {
            LECLibrary.Instance.SetJobProps(this, UndoRedoState.CommitState);
          }
        }
        return;
        case MouseMode.PanMode:
        DefaultCursor = new Cursor(this.GetType().Assembly.GetManifestResourceStream("CalriNo.MarkerLib.NET.Resources.hand.cur"));
        // Make this a temporary mode, so switch pan mode back in effect to nodeedit mode
        if (mousePointerMode == MouseMode.NodeEditMode || mousePointerMode == MouseMode.InflectionEditMode) {
          // From node or inflection editing, pan becomes PanNodeEditMode, but the event published
          // is still OnPanMouseMode. Pan neither invalidates nor commits an undo state.
          mousePointerMode = MouseMode.PanNodeEditMode;
        } else {
          mousePointerMode = mode;
        }
        // Publish an event for the new mouse mode
        LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnPanMouseMode, new LECJob[] { this }, null));
        return;
        case MouseMode.PanNodeEditMode:
        // Publish an event for the new mouse mode
        LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnPanNodeEditMouseMode, new LECJob[] { this }, null));
        return;
        case MouseMode.ZoomInMode:
        DefaultCursor = new Cursor(this.GetType().Assembly.GetManifestResourceStream("CalriNo.MarkerLib.NET.Resources.zoomin.cur"));
        mousePointerMode = mode;
        // Only zoom-in records previousMousePointerMode.
        previousMousePointerMode = mode;
        // Publish an event for zooming over
        LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnZoomMouseMode, new LECJob[] { this }, null));
        return;
      }
      // Any other mode value changes nothing.
      return;
    }

    private string FormatMousePos(double x, double y) {
      // X and Y are joined by a comma with no space, each converted through
      // UnitsConverter.ConvertTo.
      return UnitsConverter.ConvertTo(x) + "," + UnitsConverter.ConvertTo(y);
    }

  }
}
