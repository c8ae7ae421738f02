/*
 * Handles a mouse press on the design canvas and the mode changes around it. OnMouseDown first
 * records where the press happened, in both screen and world coordinates. It then runs the hit
 * test that suits the current pointer mode: grab handles and objects through HitTestObjects, or
 * the nodes of the edit target through HitTestSegments. The result is turned into a selection
 * change, a pending dragRequest and a canvas cursor, and a left press then starts
 * BeginMouseTransforms. SetMousePointerMode switches between arrow, node edit, inflection edit,
 * pan and zoom, and sets the cursor, events and property inspector to match. The methods share
 * state kept on the job: lastHitTestResult, hitObject, hitSegment, dragRequest and
 * mousePointerMode.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using WW.Threading;

using CalriNo.LECCommonLib;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
  /// <summary>
  /// Represents an entire design
  /// </summary>
  public sealed partial class LECJob : GlobalizedObject, IDisposable
  {
    #region Select and Hit Test Methods
    /// <summary>
    /// Tests in a fixed order and stops at the first hit: grab handles, then the selected objects,
    /// then every object. hitObj is written only when an object is hit; on a handle hit or a miss
    /// it keeps whatever the caller passed in.
    /// </summary>
    private void HitTestObjects(PointF worldMousePoint, System.Drawing.Point screenMousePoint, ref LECMark hitObj,
        out LECDefinitions.HitTestResult actualHit, out LECDefinitions.HitTestResult rotatedHit)
    {
      // Both results start as MISS, so a point that hits nothing reports MISS for both.
      actualHit = LECDefinitions.HitTestResult.MISS;
      rotatedHit = LECDefinitions.HitTestResult.MISS;

      LECDefinitions.HitTestResult handleHit, rotatedHandleHit;
      // Handles are tested with the screen point, not the world point. Returning on a handle hit
      // lets a handle win over any object drawn underneath it.
      HitTestHandles(screenMousePoint, out handleHit, out rotatedHandleHit);
      if (handleHit != LECDefinitions.HitTestResult.MISS)
      {
        actualHit = handleHit;
        rotatedHit = rotatedHandleHit;
        return;
      }
      //Hit Test Selected Objects first
      foreach (LECBase bobj in selectedObjectList)
      {
        // Objects on hidden or locked layers are skipped, so they can never be picked here.
        if (!bobj.CurrentLayer.Visible || bobj.CurrentLayer.Locked)
          continue;

        if (bobj.HitTest(worldMousePoint))
        {
          // A hit on an already selected object reports LINESEGMENT instead of OBJECT. OnMouseDown
          // then starts a move without changing the selection, so clicking one member of a
          // multi-selection keeps the whole selection.
          hitObj = bobj as LECMark;
          // Any positive GroupMembership reports GROUPOBJECT, which sends OnMouseDown to group
          // selection instead of single-object selection.
          if (hitObj.GroupMembership > 0)
          {
            actualHit = LECDefinitions.HitTestResult.GROUPOBJECT;
            rotatedHit = LECDefinitions.HitTestResult.GROUPOBJECT;
          }
          else
          {
            actualHit = LECDefinitions.HitTestResult.LINESEGMENT;
            rotatedHit = LECDefinitions.HitTestResult.LINESEGMENT;
          }
          return;
        }
      }
      //Hit Test All Objects
      foreach (LECBase bobj in objectList)
      {
        if (!bobj.CurrentLayer.Visible || bobj.CurrentLayer.Locked)
          continue;

        // The first object in objectList order that reports a hit wins, even if other objects also
        // contain the point.
        if (bobj.HitTest(worldMousePoint))
        {
          hitObj = bobj as LECMark;
          if (hitObj.GroupMembership > 0)
          {
            actualHit = LECDefinitions.HitTestResult.GROUPOBJECT;
            rotatedHit = LECDefinitions.HitTestResult.GROUPOBJECT;
          }
          else
          {
            actualHit = LECDefinitions.HitTestResult.OBJECT;
            rotatedHit = LECDefinitions.HitTestResult.OBJECT;
          }
          return;
        }
      }
    }

    /// <summary>
    /// Convenience overload that applies no segment filter, passing a null predicate.
    /// </summary>
    void HitTestSegments(LECCommonLib.PointD worldMousePoint, System.Drawing.Point screenMousePoint, bool shiftDown, ref LECSegment seg, out LECDefinitions.HitTestResult actualHit)
    {
      HitTestSegments(worldMousePoint, screenMousePoint, shiftDown, ref seg, out actualHit, null);
    }

    /// <summary>
    /// Leaves actualHit as MISS, without testing, when the point is outside the handle clip area,
    /// when there is no node-edit target, or when the target's layer is hidden or locked. Only one
    /// mark, the node-edit target, is ever tested.
    /// </summary>
    private void HitTestSegments(LECCommonLib.PointD worldMousePoint, System.Drawing.Point screenMousePoint, bool shiftDown,
       ref LECSegment seg, out LECDefinitions.HitTestResult actualHit, Predicate<LECSegment> predicate)
    {
      actualHit = LECDefinitions.HitTestResult.MISS;

      //optimization: If we cannot actually hit the grab handles don't keep trying every time we mouse move - ignore
      if (!(SelectedObjectsClipRectangleWithHandles.Contains(screenMousePoint)))
        return;

      LECMark markJob;
      markJob = GetNodeEditTarget();

      if (markJob == null)
        return;

      if (!(markJob.CurrentLayer.Visible) || markJob.CurrentLayer.Locked)
        return;

      // The line tolerance is given in screen units and converted to world units through the
      // current matrix, so the pick distance stays the same in pixels at any zoom.
      // nodeHitTolerance is passed on unconverted, next to the screen point.
      float hitTolerance = drawingutils.ScreenDistanceToWorldDistance(convertScreenToWorldMatrix, lineHitTolerance);

      markJob.SegmentHitTest(worldMousePoint, screenMousePoint, shiftDown, worldClipRectangle,
         nodeHitTolerance, hitTolerance, mousePointerMode, ref seg, out actualHit, predicate);
    }

    /// <summary>
    /// Rubber-band node selection: visits every segment of every polysegment of the node-edit
    /// target and selects those the screen rectangle contains. Nodes already selected stay
    /// selected. lastHitTestResult ends as the result of the last node matched, or MISS if none
    /// matched.
    /// </summary>
    private void SelectSegmentsInSelectionRect(RectangleF screenSelectionRectangle)
    {
      LECMark markJob;
      int matched = 0;
      markJob = GetNodeEditTarget();

      if (markJob == null)
        return;

      // An empty rectangle, for example a click with no drag, selects nothing and leaves
      // lastHitTestResult untouched.
      if (screenSelectionRectangle.IsEmpty)
        return;

      if (!(markJob.CurrentLayer.Visible) || markJob.CurrentLayer.Locked)
        return;

      lastHitTestResult = LECDefinitions.HitTestResult.MISS;
      LECDefinitions.HitTestResult actualHit = LECDefinitions.HitTestResult.MISS;

      foreach (LECPolySegment polySeg in markJob.PolySegmentList)
      {
        foreach (LECSegment node in polySeg.SegmentList)
        {
          // The cap is checked before each node is tested. For example, with maxSelectedNodes 3
          // and five nodes inside the rectangle, three are selected, and the warning appears when
          // the fourth is reached. The nodes already selected stay selected. With exactly three
          // nodes in total, no warning is shown.
          if (matched == maxSelectedNodes)
          {
            System.Windows.Forms.MessageBox.Show(LocStr.GetLocStr(3673) + "\r\n\r\n" +
                                                 LocStr.GetLocStr(3674),
                                                 LocStr.GetLocStr(3675),
                                                 System.Windows.Forms.MessageBoxButtons.OK,
                                                 System.Windows.Forms.MessageBoxIcon.Warning);
            return;
          }

          // The pointer mode is passed along, so the containment test can differ between node edit
          // and inflection edit.
          actualHit = markJob.RectangleContainsNode(mousePointerMode, node, screenSelectionRectangle);
          if (actualHit != LECDefinitions.HitTestResult.MISS)
          {
            lastHitTestResult = actualHit;
            // Selection goes through the node's own parent polysegment rather than through the
            // loop's polySeg variable.
            node.ParentPolySegment.SelectSegment(node, true);
            matched++;
          }
        }
      }
    }

    /// <summary>
    /// Gives the grab handles the rotation of the single selected mark, so they return both the
    /// unrotated handle (actualHandle) and the handle as it appears on screen (rotatedHandle). With
    /// no single mark, or when that mark is a bitmap, the rotation stays 0.
    /// </summary>
    internal void HitTestHandles(System.Drawing.Point clientMousePoint, out LECDefinitions.HitTestResult actualHandle, out LECDefinitions.HitTestResult rotatedHandle)
    {
      actualHandle = LECDefinitions.HitTestResult.MISS;
      rotatedHandle = LECDefinitions.HitTestResult.MISS;
      double selectedObjectRotation = 0.0d;
      LECMark obj = SingleLECMarkObject;
      if (obj != null && !(obj is LECBitmap))
      {
        selectedObjectRotation = obj.ObjectRotation;
      }
      grabHandles.HitTestHandles(clientMousePoint, selectedObjectRotation, out actualHandle, out rotatedHandle);
    }
    #endregion

    /// <summary>
    /// Sets the mouse pointer mode to the given pointer mode.
    /// </summary>
    /// <param name="mode">The requested mouse pointer mode.</param>
    internal void SetMousePointerMode(LECDefinitions.MouseMode mode)
    {
      SetMousePointerMode(mode, true);
    }

    /// <summary>
    /// Sets the mouse pointer mode to the given pointer mode.
    /// </summary>
    /// <param name="mode">The requested mouse pointer mode.</param>
    /// <param name="allowUndo">Whether the job properties are updated for undo.</param>
    internal void SetMousePointerMode(LECDefinitions.MouseMode mode, bool allowUndo)
    {
      // Outside the user control, node and inflection editing fall back to DEFAULT when the
      // library has that editing switched off. The switch below therefore runs the arrow-mode
      // branch instead.
      if (!(IsUserControl))
      {
        if ((mode == LECDefinitions.MouseMode.NODEEDIT) && (!(LECLibrary.Instance.VectorNodeEditingEnabled)))
        {
          mode = LECDefinitions.MouseMode.DEFAULT;
        }
        if ((mode == LECDefinitions.MouseMode.INFLECTIONEDIT) && (!(LECLibrary.Instance.InflectionNodeEditingEnabled)))
        {
          mode = LECDefinitions.MouseMode.DEFAULT;
        }
      }

      switch (mode)
      {

        // Arrow mode invalidates the handle area so that node markers or handles are repainted. It
        // shows the current selection in the property inspector. The undo state is recorded
        // whatever allowUndo says.
        case LECDefinitions.MouseMode.DEFAULT:
          {
            DefaultCursor = Cursors.Arrow;
            this.mousePointerMode = mode;
            //Redraw the marking job
            drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);
            LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnArrowMouseMode, new LECJob[] { this }, null));
            LECLibrary.Instance.PropertyInspectorBrowseObjects(this, selectedObjectList.ToArray());
            if (!(IsUserControl))
            {
              LECLibrary.Instance.SetJobProps(this, LECDefinitions.UndoRedoState.Any);
            }
            break;
          }
        case LECDefinitions.MouseMode.NODEEDIT:
          {
            //Code which applies to UC and the plug-in
            if (!IsUserControl && !LECLibrary.Instance.VectorNodeEditingEnabled)
            {
              return;
            }
            else if (GetNodeEditTarget() == null)
            {
              return;
            }
            else
            {
              // The target's polysegments and pen parameters are rebuilt before the mode changes
              // and the area is invalidated, so the repaint uses current node data.
              GetNodeEditTarget().RenderPolySegmentList();
              GetNodeEditTarget().BuildPenParametersCollection();
              // The cursor comes from a resource embedded in this assembly. A new Cursor object is
              // created on every call.
              DefaultCursor = new System.Windows.Forms.Cursor(this.GetType().Assembly.GetManifestResourceStream("CalriNo.MarkerLib.NET.Resources.nodeedit.cur"));
              this.mousePointerMode = mode;
              //Redraw the marking job
              drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);
              LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnNodeEditMouseMode, new LECJob[] { this }, null));
              // The property inspector is cleared while nodes are being edited.
              LECLibrary.Instance.PropertyInspectorBrowseObjects(this, null);
              if (!(IsUserControl))
              {
                if (allowUndo)
                {
                  LECLibrary.Instance.SetJobProps(this, LECDefinitions.UndoRedoState.Any);
                }
              }
            }
            break;
          }
        case LECDefinitions.MouseMode.INFLECTIONEDIT:
          {
            //Code which applies to UC and the plug-in
            if (!IsUserControl && !LECLibrary.Instance.VectorNodeEditingEnabled)
            {
              return;
            }
            else if (GetNodeEditTarget() == null)
            {
              return;
            }
            else
            {
              // Same steps as node edit; only the event raised differs.
              GetNodeEditTarget().RenderPolySegmentList();
              GetNodeEditTarget().BuildPenParametersCollection();
              DefaultCursor = new System.Windows.Forms.Cursor(this.GetType().Assembly.GetManifestResourceStream("CalriNo.MarkerLib.NET.Resources.nodeedit.cur"));
              this.mousePointerMode = mode;
              //Redraw the marking job
              drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);
              LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnInflectionEditMouseMode, new LECJob[] { this }, null));
              LECLibrary.Instance.PropertyInspectorBrowseObjects(this, null);
              if (!(IsUserControl))
              {
                if (allowUndo)
                {
                  LECLibrary.Instance.SetJobProps(this, LECDefinitions.UndoRedoState.Any);
                }
              }
            }
            break;
          }
        case LECDefinitions.MouseMode.PAN:
          {
            DefaultCursor = new System.Windows.Forms.Cursor(this.GetType().Assembly.GetManifestResourceStream("CalriNo.MarkerLib.NET.Resources.hand.cur"));
            // Panning started from node or inflection edit is stored as PAN_NODEEDIT, so the
            // node-edit context stays known while panning. OnPanMouseMode is raised either way. No
            // repaint is requested.
            if ((mousePointerMode == LECDefinitions.MouseMode.NODEEDIT) || (mousePointerMode == LECDefinitions.MouseMode.INFLECTIONEDIT))
            {
              mousePointerMode = LECDefinitions.MouseMode.PAN_NODEEDIT;
            }
            else
            {
              mousePointerMode = mode;
            }
            LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnPanMouseMode, new LECJob[] { this }, null));
            break;
          }
        // This branch only raises the event. The stored mode and the cursor are left as they were.
        case LECDefinitions.MouseMode.PAN_NODEEDIT:
          {
            //Pan during node edit state
            LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnPanNodeEditMouseMode, new LECJob[] { this }, null));
            break;
          }
        case LECDefinitions.MouseMode.ZOOM:
          {
            DefaultCursor = new System.Windows.Forms.Cursor(this.GetType().Assembly.GetManifestResourceStream("CalriNo.MarkerLib.NET.Resources.zoomin.cur"));
            this.mousePointerMode = mode;
            // Only zoom writes previousMousePointerMode here. The other modes leave it unchanged.
            this.previousMousePointerMode = mode;
            LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnZoomMouseMode, new LECJob[] { this }, null));
            break;
          }
      }
    }

    /// <summary>
    /// Produces "x,y" with each coordinate converted by UnitsConverter.
    /// </summary>
    private string FormatMousePos(double x, double y)
    {
      return UnitsConverter.ConvertTo(x) + "," + UnitsConverter.ConvertTo(y);
    }

    
    /// <summary>
    /// Returns the hit result and leaves dragRequest set for the later move and up handling. Misses
    /// return early, so for them neither the right-button pan override nor BeginMouseTransforms is
    /// reached.
    /// </summary>
    internal LECDefinitions.HitTestResult OnMouseDown(object sender, MouseEventArgs e)
    {
      // The press point is also stored as the previous point, so the first move measures its
      // distance from the press.
      screenMouseDownPoint.X = e.X;
      screenMouseDownPoint.Y = e.Y;

      screenPreviousMousePoint.X = e.X;
      screenPreviousMousePoint.Y = e.Y;

      // The world point is derived from the screen point through the screen-to-world matrix, then
      // copied as the previous world point.
      drawingutils.ScreenPointToWorldPoint(convertScreenToWorldMatrix, screenMouseDownPoint.X, screenMouseDownPoint.Y, ref worldMousePoint);

      worldPreviousMousePoint.X = worldMousePoint.X;
      worldPreviousMousePoint.Y = worldMousePoint.Y;

      //Reset hit test result
      dragRequest = LECDefinitions.TransformMode.NONE;
      // Results from the last press are cleared so they cannot carry over. The local rotated
      // result stays MISS unless HitTestObjects sets it, so the node-edit, pan and zoom modes
      // never get a resize cursor from the code below.
      lastHitTestResult = LECDefinitions.HitTestResult.MISS;
      LECDefinitions.HitTestResult rotatedHitTestResult = LECDefinitions.HitTestResult.MISS;
      hitObject = null;
      hitSegment = null;

      if (e.Button == MouseButtons.Right)
      {
        // A right press shows the hand cursor at once, since a right drag can pan.
        CanvasCursor = new Cursor(this.GetType().Assembly.GetManifestResourceStream("CalriNo.MarkerLib.NET.Resources.hand.cur"));
      }


      #region Perform object Hit Test

      // Only the arrow and node-edit modes hit test. In pan and zoom the result stays MISS and
      // goes straight to the pan or zoom drag.
      if ((MousePointerMode == LECDefinitions.MouseMode.DEFAULT) ||
           (MousePointerMode == LECDefinitions.MouseMode.NODEEDIT) ||
           (MousePointerMode == LECDefinitions.MouseMode.INFLECTIONEDIT))
      {
        if (MousePointerMode == LECDefinitions.MouseMode.DEFAULT)
        {
          // The world point is narrowed to float for the object hit tests.
          HitTestObjects(new PointF((float)worldMousePoint.X, (float)worldMousePoint.Y), screenMouseDownPoint, ref hitObject, out lastHitTestResult, out rotatedHitTestResult);
        }
        else if ((MousePointerMode == LECDefinitions.MouseMode.NODEEDIT) || (MousePointerMode == LECDefinitions.MouseMode.INFLECTIONEDIT))
        {
          // The Shift key state is read at the time of the press and passed to the segment test.
          HitTestSegments(worldMousePoint, screenMouseDownPoint,
            ((Control.ModifierKeys & Keys.Shift) == Keys.Shift), ref hitSegment, out lastHitTestResult);
        }

        // Grab handles are switched off for any left press in arrow mode, and for a right press
        // that hit something. The handle area is invalidated so the screen repaints without them;
        // object hits rebuild them below with PrepareHandles.
        if ((e.Button == MouseButtons.Left && MousePointerMode == LECDefinitions.MouseMode.DEFAULT) ||
              (e.Button == MouseButtons.Right && lastHitTestResult != LECDefinitions.HitTestResult.MISS))
        {
          if (grabHandles.handleState == GrabHandles.GrabHandleState.On)
          {
            grabHandles.handleState = GrabHandles.GrabHandleState.Off;
            drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);
          }
        }
      }
      #endregion

      #region Manage Depending on the Hit TEst result
      switch (lastHitTestResult)
      {
        // In the arrow and node modes, a left press on empty space starts a rubber-band select and
        // clears the current object or node selection first. Any other button pans.
        case LECDefinitions.HitTestResult.MISS:           //0
          {
            switch (MousePointerMode)
            {
              case LECDefinitions.MouseMode.DEFAULT:
              case LECDefinitions.MouseMode.NODEEDIT:
              case LECDefinitions.MouseMode.INFLECTIONEDIT:
                {
                  if (e.Button == MouseButtons.Left)
                  {
                    if (MousePointerMode == LECDefinitions.MouseMode.DEFAULT)
                    {
                      dragRequest = LECDefinitions.TransformMode.DRAGSELECT;
                      ClearSelectedObjects(false);
                      LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnClearSelection, new LECJob[] { this }, null));
                      LECLibrary.Instance.PropertyInspectorBrowseObjects(this, null);
                    }
                    else
                    {
                      dragRequest = LECDefinitions.TransformMode.NODEDRAGSELECT;
                      ClearSelectedNodes();
                      ClearIntersectionHint();
                    }
                  }
                  else
                  {
                    dragRequest = LECDefinitions.TransformMode.DRAGPAN;
                  }
                  return lastHitTestResult;
                }
              case LECDefinitions.MouseMode.PAN:
              case LECDefinitions.MouseMode.PAN_NODEEDIT:
                {
                  dragRequest = LECDefinitions.TransformMode.DRAGPAN;
                  return lastHitTestResult;
                }
              case LECDefinitions.MouseMode.ZOOM:
                {
                  // In zoom mode a left drag zooms and any other button pans.
                  if (e.Button == MouseButtons.Left)
                  {
                    dragRequest = LECDefinitions.TransformMode.DRAGZOOM;
                  }
                  else
                  {
                    dragRequest = LECDefinitions.TransformMode.DRAGPAN;
                  }
                  return lastHitTestResult;
                }
            }
            break;
          }
        // Both the left and the right button change the selection, but only the left button arms a
        // move. Ctrl is passed so the selection helpers can add to the selection instead of
        // replacing it. The handles are rebuilt around the new selection's bounds.
        case LECDefinitions.HitTestResult.OBJECT://1
        case LECDefinitions.HitTestResult.GROUPOBJECT://3
          {
            if (e.Button == MouseButtons.Left)
            {
              CanvasCursor = Cursors.SizeAll;
              dragRequest = LECDefinitions.TransformMode.DRAGMOVE;

            }

            if (lastHitTestResult == LECDefinitions.HitTestResult.OBJECT)
            {
              ManageObjectSelection(((Control.ModifierKeys & Keys.Control) == Keys.Control), hitObject);
              PrepareHandles(convertWorldToScreenMatrix, SelectedObjectsBoundingRectangle);
            }
            else
            {
              ManageObjectGroupSelection(((Control.ModifierKeys & Keys.Control) == Keys.Control), hitObject);
              PrepareHandles(convertWorldToScreenMatrix, SelectedObjectsBoundingRectangle);
            }
            LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnSelect, this.SelectedObjectList.ToArray(), this));
            break;
          }
        // The object was already selected, so the selection is left unchanged and only the move is
        // armed.
        case LECDefinitions.HitTestResult.LINESEGMENT:  //2
          {
            if (e.Button == MouseButtons.Left)
            {
              CanvasCursor = Cursors.SizeAll;
              dragRequest = LECDefinitions.TransformMode.DRAGMOVE;
            }
            LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnSelect, this.SelectedObjectList.ToArray(), this));
            break;
          }
        case LECDefinitions.HitTestResult.VECTORSTART:
          {
            // A plain vector start uses the Default lead type. Ctrl extends the node selection,
            // and selectMatchedNode then runs on the result.
            dragRequest = LECDefinitions.TransformMode.DRAGNODESTART;
            dragLeadType = LECSegment.SequenceLeadInOutType.Default;
            ManageNodeSelection(((Control.ModifierKeys & Keys.Control) == Keys.Control), hitSegment);
            selectMatchedNode();
            break;
          }
        case LECDefinitions.HitTestResult.BEGINLEADINSTART:
        case LECDefinitions.HitTestResult.ENDLEADOUTSTART:
          {
            // The lead type is taken from the hit segment, so the drag knows which lead-in or
            // lead-out start is moving.
            dragLeadType = hitSegment.LeadInOutType;
            dragRequest = LECDefinitions.TransformMode.DRAGNODESTART;
            ManageNodeSelection(((Control.ModifierKeys & Keys.Control) == Keys.Control), hitSegment);
            selectMatchedNode();
            break;
          }
        case LECDefinitions.HitTestResult.VECTORENDPOINT:
          {
            if ((hitSegment.LeadInOutType == LECSegment.SequenceLeadInOutType.Begin_Lead_In) ||
                (hitSegment.LeadInOutType == LECSegment.SequenceLeadInOutType.End_Lead_Out))
            {
              //You can only move the entire point - because the lead in and lead out points are actually the same point!
              dragRequest = LECDefinitions.TransformMode.DRAGNODE;
            }
            else
            {
              // Ordinary segments let the end point be dragged on its own.
              dragRequest = LECDefinitions.TransformMode.DRAGNODEENDPOINT;
            }
            dragLeadType = hitSegment.LeadInOutType;
            ManageNodeSelection(((Control.ModifierKeys & Keys.Control) == Keys.Control), hitSegment);
            break;
          }
        case LECDefinitions.HitTestResult.LEADINSTRING:
          {
            // A hit on the lead-in string selects the segment but arms no drag.
            dragRequest = LECDefinitions.TransformMode.NONE;
            dragLeadType = hitSegment.LeadInOutType;
            ManageSegmentSelection();
            break;
          }
        // The unrotated handle decides which side the scale acts on. Each MID handle maps to the
        // same transform as its edge handle.
        case LECDefinitions.HitTestResult.RH_TOPRIGHT:
          {
            dragRequest = LECDefinitions.TransformMode.SCALETOPRIGHT;
            break;
          }
        case LECDefinitions.HitTestResult.RH_LEFT:
        case LECDefinitions.HitTestResult.RH_MIDLEFT:
          {
            dragRequest = LECDefinitions.TransformMode.SCALELEFT;
            break;
          }
        case LECDefinitions.HitTestResult.RH_TOPLEFT:
          {
            dragRequest = LECDefinitions.TransformMode.SCALETOPLEFT;
            break;
          }
        case LECDefinitions.HitTestResult.RH_BOTTOM:
        case LECDefinitions.HitTestResult.RH_MIDBOTTOM:
          {
            dragRequest = LECDefinitions.TransformMode.SCALEBOTTOM;
            break;
          }
        case LECDefinitions.HitTestResult.RH_BOTTOMLEFT:
          {
            dragRequest = LECDefinitions.TransformMode.SCALEBOTTOMLEFT;
            break;
          }
        case LECDefinitions.HitTestResult.RH_RIGHT:
        case LECDefinitions.HitTestResult.RH_MIDRIGHT:
          {
            dragRequest = LECDefinitions.TransformMode.SCALERIGHT;
            break;
          }
        case LECDefinitions.HitTestResult.RH_BOTTOMRIGHT:
          {
            dragRequest = LECDefinitions.TransformMode.SCALEBOTTOMRIGHT;
            break;
          }
        case LECDefinitions.HitTestResult.RH_TOP:
        case LECDefinitions.HitTestResult.RH_MIDTOP:
          {
            dragRequest = LECDefinitions.TransformMode.SCALETOP;
            break;
          }
        case LECDefinitions.HitTestResult.RH_ROTATE:
          {
            // The rotate handle arms DRAGMOVE.
            dragRequest = LECDefinitions.TransformMode.DRAGMOVE;
            break;
          }
      }

      // When panWhenMouseOnObject is set, a right press on anything hit pans instead. Any
      // selection change above has already been applied by this point.
      if ((e.Button == MouseButtons.Right) && panWhenMouseOnObject)
      {
        dragRequest = LECDefinitions.TransformMode.DRAGPAN;
      }
      #endregion

      #region Set the correct Transform direction
      // The cursor follows the rotated result, so the arrow matches the handle's direction as
      // drawn on a rotated object.
      switch (rotatedHitTestResult)
      {
        case LECDefinitions.HitTestResult.RH_TOPRIGHT:
          {
            CanvasCursor = Cursors.SizeNESW;
            break;
          }
        case LECDefinitions.HitTestResult.RH_LEFT:
        case LECDefinitions.HitTestResult.RH_MIDLEFT:
          {
            CanvasCursor = Cursors.SizeWE;
            break;
          }
        case LECDefinitions.HitTestResult.RH_TOPLEFT:
          {
            CanvasCursor = Cursors.SizeNWSE;
            break;
          }
        case LECDefinitions.HitTestResult.RH_BOTTOM:
        case LECDefinitions.HitTestResult.RH_MIDBOTTOM:
          {
            CanvasCursor = Cursors.SizeNS;
            break;
          }
        case LECDefinitions.HitTestResult.RH_BOTTOMLEFT:
          {
            CanvasCursor = Cursors.SizeNESW;
            break;
          }
        case LECDefinitions.HitTestResult.RH_RIGHT:
        case LECDefinitions.HitTestResult.RH_MIDRIGHT:
          {
            CanvasCursor = Cursors.SizeWE;
            break;
          }
        case LECDefinitions.HitTestResult.RH_BOTTOMRIGHT:
          {
            CanvasCursor = Cursors.SizeNWSE;
            break;
          }
        case LECDefinitions.HitTestResult.RH_TOP:
        case LECDefinitions.HitTestResult.RH_MIDTOP:
          {
            CanvasCursor = Cursors.SizeNS;
            break;
          }
        case LECDefinitions.HitTestResult.RH_ROTATE:
          {
            CanvasCursor = Cursors.SizeAll;
            break;
          }
      }
      #endregion

      // Only the left button starts the transform here. A right-button DRAGPAN stays only as
      // dragRequest.
      if (e.Button == MouseButtons.Left)
      {
        BeginMouseTransforms(dragRequest);
      }
      return lastHitTestResult;
    }

  }
}
