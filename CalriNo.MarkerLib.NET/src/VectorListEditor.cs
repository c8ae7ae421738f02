/*
 * Hosts a vector editing canvas that wraps one LECJob holding a single polyline loaded by
 * SetVectors and read back by GetVectors. Mouse, wheel, key and paint events from the scrollable
 * canvas are forwarded to that job, which does the editing and drawing. Events from the shared
 * LECLibrary singleton arrive on any thread, are moved to the UI thread, and drive the toolbar
 * state: checked mode buttons, undo availability and the show toggles. A typical order is
 * SetVectors, then OnFormShow once the form is visible, then GetObjectCount and GetVectors to read
 * the edited result. Library event subscriptions are added in OnCreateControl and removed once in
 * ReleaseResources.
 */
namespace CalriNo.MarkerLib.NET
{
  using System;
  using System.Windows.Forms;
  using System.Reflection;

  using CalriNo.LocalizedStrings;
  using CalriNo.LECDefinitions;
  using LECDef = CalriNo.LECDefinitions;

  public sealed partial class VectorListEditor : UserControl
  {
    #region Private variables
    // Tracks whether Dispose has been called
    bool resourcesReleased = false;

    /// <summary>
    /// Null until SetVectors succeeds. Every handler that checks it returns early while it is null;
    /// the context menu handlers, OnFormShow, GetObjectCount and GetVectors need it set first.
    /// </summary>
    LECJob currentJob = null;
    #endregion

    /// <summary>
    /// Constructor
    /// </summary>
    public VectorListEditor()
    {
      // Designer controls must exist before SetStyle is applied to scrollableControl below.
      InitializeComponent();

      // SetStyle is protected on Control, so it is reached through reflection to set styles on the
      // child ScrollableControl rather than on this UserControl.
      MethodInfo method = typeof(Control).GetMethod("SetStyle", BindingFlags.Instance | BindingFlags.NonPublic);
      // UserPaint with AllPaintingInWmPaint and OptimizedDoubleBuffer makes the canvas paint only
      // through the Paint handler into an off-screen buffer, so the job's drawing is shown in one
      // step.
      object[] setStyleParams = new object[] { ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
               ControlStyles.OptimizedDoubleBuffer, true };
      method.Invoke(scrollableControl, setStyleParams);
    }

    /// <summary>
    /// Called when this control is created, initializes additional internal variables
    /// </summary>
    protected override void OnCreateControl()
    {
      // The base call raises the CreateControl event before the extra setup below runs.
      base.OnCreateControl();

      // A handle is needed before the cross-thread library handlers can call BeginInvoke on this
      // control.
      if (!IsHandleCreated)
        CreateHandle();

      // Show Direction starts disabled; managedJob_OnChanged enables it once a job reports a
      // selection or a node edit mode.
      toolStripButtonShowDirection.Enabled = false;

      // MouseWheel is wired in code here, unlike the other canvas events set up in
      // InitializeComponent.
      scrollableControl.MouseWheel += new MouseEventHandler(canvas_MouseWheel);
      // These subscriptions to the process-wide LECLibrary singleton are removed in
      // ReleaseResources; without that removal the singleton would keep this control reachable and
      // keep calling it after disposal.
      LECLibrary.Instance.OnBeforePropertyBrowseEvent += new LECLibrary.PropertyBrowseEventHandler(LECLibrary_OnBeforePropertyBrowseEvent);
      LECLibrary.Instance.OnInspectorPropertyChanged += new LECLibrary.PropertyChangedEventHandler(LECLibrary_OnInspectorPropertyChanged);
      LECLibrary.Instance.OnManagedJobEvent += new LECLibrary.JobEventHandler(LECLibrary_OnManagedJobEvent);
    }

    /// <summary>
    /// A method of the parent Control class that is called when the resources of this control
    /// are to be released.
    /// </summary>
    /// <param name="disposing">
    /// <c>true</c> if Dispose is being called respectively because the
    /// component is being disposed; <c>false</c> if the component
    /// is being finalized by the garbage collector
    /// </param>
    protected override void Dispose(bool disposing)
    {
      // Runs for both disposing and finalizing calls; the resourcesReleased flag keeps repeated
      // Dispose calls from unsubscribing twice.
      ReleaseResources();

      if (disposing && (components != null))
      {
        components.Dispose();
      }

      base.Dispose(disposing);
    }

    /// <summary>
    /// Removes object and event references and deallocates memory
    /// </summary>
    private void ReleaseResources()
    {
      // Guard so a second Dispose call does nothing.
      if (resourcesReleased)
        return;

      resourcesReleased = true;

      // New delegate instances can remove the earlier handlers because delegates compare equal
      // when they share target and method.
      scrollableControl.MouseWheel -= new MouseEventHandler(canvas_MouseWheel);
      LECLibrary.Instance.OnBeforePropertyBrowseEvent -= new LECLibrary.PropertyBrowseEventHandler(LECLibrary_OnBeforePropertyBrowseEvent);
      LECLibrary.Instance.OnInspectorPropertyChanged -= new LECLibrary.PropertyChangedEventHandler(LECLibrary_OnInspectorPropertyChanged);
      LECLibrary.Instance.OnManagedJobEvent -= new LECLibrary.JobEventHandler(LECLibrary_OnManagedJobEvent);
    }

    /// <summary>
    /// The job that SetVectors created, or null before then.
    /// </summary>
    public LECJob Job 
    { 
      get 
      { 
        return currentJob; 
      } 
    }

    /// <summary>
    /// Write-only setters that let internal callers hide individual left-toolbar buttons.
    /// </summary>
    internal bool ArrowButtonVisible { set { toolStripButtonArrow.Visible = value; } }
    internal bool NodeEditButtonVisible { set { toolStripButtonNodeEdit.Visible = value; } }
    internal bool PanButtonVisible { set { toolStripButtonPan.Visible = value; } }
    internal bool ZoomInButtonVisible { set { toolStripButtonZoomIn.Visible = value; } }
    internal bool ZoomOutButtonVisible { set { toolStripButtonZoomOut.Visible = value; } }
    internal bool ZoomObjectsButtonVisible { set { toolStripButtonZoomObjects.Visible = value; } }
    internal bool ZoomSelectionButtonVisible { set { toolStripButtonZoomSelection.Visible = value; } }
    internal bool ZoomFullButtonVisible { set { toolStripButtonZoomFull.Visible = value; } }

    #region Public methods
    /// <summary>
    /// Loads string resources for LocalizedStrings and updates the user interfaces
    /// </summary>
    internal void LocalizeStrings()
    {
      // Each text comes from LocStr by a LSID id. Buttons with text display style get both Text
      // and ToolTipText; the image-only buttons get only a tooltip.
      Text = LocStr.GetLocStr((int)LSID.eLSID_Vectors);
      toolStripButtonUndo.ToolTipText = LocStr.GetLocStr((int)LSID.eLSID_MKLD_Undo);
      toolStripButtonShowColors.Text = LocStr.GetLocStr((int)LSID.eLSID_ShowcolorsinVectorEditor);
      toolStripButtonShowColors.ToolTipText = LocStr.GetLocStr((int)LSID.eLSID_ShowcolorsinVectorEditor);
      toolStripButtonShowJumps.Text = LocStr.GetLocStr((int)LSID.eLSID_MKLD_ShowJumps);
      toolStripButtonShowJumps.ToolTipText = LocStr.GetLocStr((int)LSID.eLSID_MKLD_ShowJumps);
      toolStripButtonShowDirection.Text = LocStr.GetLocStr((int)LSID.eLSID_DirectionOfScanInVectorEditor);
      toolStripButtonShowDirection.ToolTipText = LocStr.GetLocStr((int)LSID.eLSID_DirectionOfScanInVectorEditor);
      toolStripButtonArrow.ToolTipText = LocStr.GetLocStr((int)LSID.eLSID_Arrow);
      toolStripButtonPan.ToolTipText = LocStr.GetLocStr((int)LSID.eLSID_PanSelectionMouseMode);
      toolStripButtonNodeEdit.ToolTipText = LocStr.GetLocStr((int)LSID.eLSID_NodeEditMouseMode);
      toolStripButtonZoomIn.ToolTipText = LocStr.GetLocStr((int)LSID.eLSID_MKLD_ZoomIn);
      toolStripButtonZoomOut.ToolTipText = LocStr.GetLocStr((int)LSID.eLSID_MKLD_ZoomOut);
      toolStripButtonZoomObjects.ToolTipText = LocStr.GetLocStr((int)LSID.eLSID_ZoomObjectsCommand);
      toolStripButtonZoomSelection.ToolTipText = LocStr.GetLocStr((int)LSID.eLSID_ZoomSelectionCommand);
      toolStripButtonZoomFull.ToolTipText = LocStr.GetLocStr((int)LSID.eLSID_Full);
      addToolStripMenuItem.Text = LocStr.GetLocStr((int)LSID.eLSID_Add);
      copyNodesToolStripMenuItem.Text = LocStr.GetLocStr((int)LSID.eLSID_MKLD_Copy);
      pasteNodesToolStripMenuItem.Text = LocStr.GetLocStr((int)LSID.eLSID_Paste);
      deleteToolStripMenuItem.Text = LocStr.GetLocStr((int)LSID.eLSID_Delete);
      joinToolStripMenuItem.Text = LocStr.GetLocStr((int)LSID.eLSID_Join);
      breakApartToolStripMenuItem.Text = LocStr.GetLocStr((int)LSID.eLSID_BreakApart);
      reverseCurveToolStripMenuItem.Text = LocStr.GetLocStr((int)LSID.eLSID_CurveReverse);
      makeCoincidentToolStripMenuItem.Text = LocStr.GetLocStr((int)LSID.eLSID_MakeCoincident);
    }

    /// <summary>
    /// Replaces any earlier job with a new one holding a single polyline built from the flat float
    /// array. A null or empty array returns lec_maxPolyListLimitReached and leaves the current job
    /// unchanged.
    /// </summary>
    internal CalriNo.LECDefinitions.LECResponse SetVectors(float[] vectors, double fieldSize)
    {
      if (vectors == null || vectors.Length == 0)
        return LECResponse.lec_maxPolyListLimitReached;

      // Initialize the currentjob in the object store
      currentJob = new LECJob(0);
      // Field size is narrowed from double to float to match the lens property.
      currentJob.CurrentLens.FieldSize = (float)fieldSize;
      // Layer 0 draws jump segments in the same color whether selected or not.
      currentJob.LayerColl[0].SegmentJumpColorSelected = System.Drawing.Color.SpringGreen;
      currentJob.LayerColl[0].SegmentJumpColorUnselected = System.Drawing.Color.SpringGreen;

      // Add the vectors to the object store
      LECPolyline adPL = new LECPolyline(currentJob);
      // The raw vectors go to the polyline, and the polyline is added to the job, so the job's
      // object count becomes 1 after this call.
      adPL.SetVectors(vectors);
      currentJob.AddObject(adPL);

      return LECResponse.lec_Ok; 
    }

    /// <summary>
    /// Needs a job from SetVectors; the count can change as the user joins or breaks apart nodes.
    /// </summary>
    internal int GetObjectCount()
    {
      return currentJob.ObjectCount;
    }

    /// <summary>
    /// Returns a new array copied from the polyline's outline at objIndex, or null when there are
    /// no objects, the index is past the end, the object is not an LECPolyline, or the outline is
    /// empty.
    /// </summary>
    internal float[] GetVectors(int objIndex)
    {
      if (currentJob.ObjectCount == 0 || objIndex > currentJob.ObjectCount - 1)
        return null;

      if (currentJob[objIndex] is LECPolyline)
      {
        LECPolyline adPL = (currentJob[objIndex] as LECPolyline);
        if (adPL.OutlineList == null || adPL.OutlineList.Length == 0)
          return null;

        // If the list starts with the uniqueness flag, trim the leading 12 header values
        int trimAmt = 0;
        // Worked example: an outline of 20 floats whose first value is 1000.0f gives trimAmt 12,
        // so 8 floats are copied starting at byte offset 48; without the flag all 20 are copied.
        if (adPL.OutlineList[0] == 1000.0f)
          trimAmt = 12;

        float[] vecs = new float[adPL.OutlineList.Length - trimAmt];
        // BlockCopy counts in bytes, hence the sizeof(float) factors on both the offset and the
        // length.
        System.Buffer.BlockCopy(adPL.OutlineList, trimAmt * sizeof(float), vecs, 0, (adPL.OutlineList.Length - trimAmt) * sizeof(float));
        return vecs;
      }
      else
        return null;
    }
    #endregion

    #region Layout buttons
    /// <summary>
    /// Depresses or pops out button images that reflect the given mouse mode
    /// </summary>
    /// <param name="pm">The MouseMode to update the layout buttons with</param>
    private void ManageLayoutButtons(MouseMode pm)
    {
      // Only the four mode buttons are toggled; zoom out and the three fit-zoom buttons are single
      // actions with no checked state. modeZoom checks the Zoom In button, and any other MouseMode
      // value leaves all four unchanged.
      switch (pm)
      {
        case MouseMode.modeArrow:
          toolStripButtonArrow.Checked = true;
          toolStripButtonNodeEdit.Checked = false;
          toolStripButtonPan.Checked = false;
          toolStripButtonZoomIn.Checked = false;
          break;
        case MouseMode.modeNodeEdit:
          toolStripButtonArrow.Checked = false;
          toolStripButtonNodeEdit.Checked = true;
          toolStripButtonPan.Checked = false;
          toolStripButtonZoomIn.Checked = false;
          break;
        case MouseMode.modePan:
          toolStripButtonArrow.Checked = false;
          toolStripButtonNodeEdit.Checked = false;
          toolStripButtonPan.Checked = true;
          toolStripButtonZoomIn.Checked = false;
          break;
        case MouseMode.modeZoom:
          toolStripButtonArrow.Checked = false;
          toolStripButtonNodeEdit.Checked = false;
          toolStripButtonPan.Checked = false;
          toolStripButtonZoomIn.Checked = true;
          break;
      }
    }
    #endregion

    #region Form event handlers
    /// <summary>
    /// Keys are handled only while a job exists.
    /// </summary>
    private void scrollableControl_KeyDown(Object sender, KeyEventArgs e)
    {
      if (currentJob == null)
        return;

      scrollableControl.Focus();

      // Delete is handled first and does not return, so Ctrl+Delete also falls through to the
      // Control checks, which then match neither C nor V.
      if (e.KeyCode == Keys.Delete) Delete();
      // Control.ModifierKeys reads the current keyboard state rather than e.Modifiers.
      if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
      {
        if (e.KeyCode == Keys.C)
        {
          Copy();
          return;
        }
        if (e.KeyCode == Keys.V)
        {
          Paste();
          return;
        }
      }
    }

    /// <summary>
    /// Wheel input is passed unchanged to the job, which decides how to use it.
    /// </summary>
    private void canvas_MouseWheel(Object sender, MouseEventArgs e)
    {
      if (currentJob == null)
        return;

      currentJob.OnMouseWheel(sender, e);
    }

    private void scrollableControl_MouseDown(Object sender, MouseEventArgs e)
    {
      // Focus is taken before the null check so the canvas receives later KeyDown events even with
      // no job loaded.
      scrollableControl.Focus();

      if (currentJob == null)
        return;

      currentJob.OnMouseDown(sender, e);
    }

    /// <summary>
    /// Moves the scroll area of the form if this control is in pan mode
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void scrollableControl_MouseMove(Object sender, MouseEventArgs e)
    {
      if (currentJob == null)
        return;

      // The cursor is refreshed from the job on every move so it follows the job's current mouse
      // mode; the canvas is passed along so the job can act on it while panning.
      scrollableControl.Cursor = currentJob.CanvasCursor;
      currentJob.OnMouseMove(sender, e, scrollableControl);
    }

    private void scrollableControl_MouseUp(Object sender, MouseEventArgs e)
    {
      if (currentJob == null)
        return;

      // OnMouseUp reports through out parameters whether a transform was in progress and what lay
      // under the pointer; both choose the context menu below.
      TransformMode transformMode;
      HitTestResult htr;
      currentJob.OnMouseUp(sender, e, out transformMode, out htr);

      if (e.Button == MouseButtons.Right)
      {
        // A right-button release that ends a transform shows no menu.
        if (transformMode != TransformMode.modeNoTransform)
          return;

        // Each hit result enables its own set of items: empty space allows only Paste, and only
        // when nodes are on the job's clipboard; a node allows Delete and whichever actions the
        // current node selection supports; a segment allows only Add. Any other hit result shows
        // no menu.
        switch (htr)
        {
          case HitTestResult.htNothing:
            addToolStripMenuItem.Enabled = false;
            copyNodesToolStripMenuItem.Enabled = false;
            pasteNodesToolStripMenuItem.Enabled = (Job.ClipboardNodeListCount > 0);
            deleteToolStripMenuItem.Enabled = false;
            joinToolStripMenuItem.Enabled = false;
            breakApartToolStripMenuItem.Enabled = false;
            reverseCurveToolStripMenuItem.Enabled = false;
            makeCoincidentToolStripMenuItem.Enabled = false;
            contextMenuStripNodeEdit.Show(scrollableControl.PointToScreen(e.Location));
            break;
          case HitTestResult.htOnNode:
            addToolStripMenuItem.Enabled = false;
            copyNodesToolStripMenuItem.Enabled = currentJob.SelectedNodesCanCopy;
            pasteNodesToolStripMenuItem.Enabled = false;
            deleteToolStripMenuItem.Enabled = true;
            joinToolStripMenuItem.Enabled = currentJob.SelectedNodesCanJoin;
            breakApartToolStripMenuItem.Enabled = currentJob.SelectedNodesCanBreakApart;
            reverseCurveToolStripMenuItem.Enabled = currentJob.SelectedNodesCanReverseCurve;
            makeCoincidentToolStripMenuItem.Enabled = currentJob.SelectedNodesCanBeCoincident;
            contextMenuStripNodeEdit.Show(scrollableControl.PointToScreen(e.Location));
            break;
          case HitTestResult.htOnSegment:
            addToolStripMenuItem.Enabled = true;
            copyNodesToolStripMenuItem.Enabled = false;
            pasteNodesToolStripMenuItem.Enabled = false;
            deleteToolStripMenuItem.Enabled = false;
            joinToolStripMenuItem.Enabled = false;
            breakApartToolStripMenuItem.Enabled = false;
            reverseCurveToolStripMenuItem.Enabled = false;
            makeCoincidentToolStripMenuItem.Enabled = false;
            contextMenuStripNodeEdit.Show(scrollableControl.PointToScreen(e.Location));
            break;
        }
      }
    }

    /// <summary>
    /// All drawing is done by the job on the double-buffered canvas.
    /// </summary>
    private void scrollableControl_Paint(Object sender, PaintEventArgs e)
    {
      if (currentJob == null)
        return;

      currentJob.OnPaint(sender, e);
    }

    private void scrollableControl_Resize(object sender, EventArgs e)
    {
      if (currentJob == null)
        return;

      // The job gets a fresh Graphics and the new client rectangle on each resize; the last
      // argument is false here, while OnFormShow passes true.
      currentJob.SetDrawingSurface(scrollableControl, scrollableControl.CreateGraphics(), scrollableControl.ClientRectangle, false);
    }

    #endregion

    #region Event references
    /// <summary>
    /// Reads the job from the first element of objArray, updates the three Show buttons for the
    /// event type, then passes the event on to the library's ManagedJobEvent.
    /// </summary>
    internal void managedJob_OnChanged(Object sender, LECJobEventArgs e)
    {
      LECJob job = null;

      if (e.objArray != null && e.objArray.Length > 0 && e.objArray[0] is LECJob)
        job = e.objArray[0] as LECJob;

      if (job != null)
      {
        switch (e.eventType)
        {
          // In arrow mode Show Colors is disabled, and Jumps and Direction are usable only while
          // at least one object is selected.
          case LECJobEventType.OnSelect:
          case LECJobEventType.OnArrowMouseMode:
            toolStripButtonShowColors.Enabled = false;
            toolStripButtonShowJumps.Enabled = (job.SelectedObjectCount > 0);
            toolStripButtonShowDirection.Enabled = (job.SelectedObjectCount > 0);
            break;
          // Node-level events and node edit modes enable all three Show buttons.
          case LECJobEventType.OnObjectNodeSelect:
          case LECJobEventType.OnNodeEditMouseMode:
          case LECJobEventType.OnInflectionEditMouseMode:
            toolStripButtonShowColors.Enabled = true;
            toolStripButtonShowJumps.Enabled = true;
            toolStripButtonShowDirection.Enabled = true;
            break;
          case LECJobEventType.OnPanMouseMode:
            break;
          default:
            break;
        }
      }
      else
      {
        // Without a job in the arguments, Jumps and Direction are disabled while Show Colors keeps
        // its state.
        toolStripButtonShowJumps.Enabled = false;
        toolStripButtonShowDirection.Enabled = false;
      }

      // Forwarded even when no job was found in the arguments.
      LECLibrary.Instance.ManagedJobEvent(sender, e);
    }

    /// <summary>
    /// Library events may be raised off the UI thread. Nothing happens until a parent form with a
    /// handle exists; otherwise the work is queued with BeginInvoke, which returns before the
    /// handler runs.
    /// </summary>
    private void LECLibrary_OnManagedJobEvent(Object sender, LECJobEventArgs e)
    {
      if (this.ParentForm == null)
        return;

      if (!this.ParentForm.IsHandleCreated)
        return;

      if (this.ParentForm.InvokeRequired)
      {
        Object[] args = { sender, e };
        BeginInvoke(new LECLibrary.JobEventHandler(Invoke_OnManagedJobEvent), args);
      }
      else
        Invoke_OnManagedJobEvent(sender, e);
    }

    /// <summary>
    /// Runs on the UI thread and maps library events to toolbar state.
    /// </summary>
    private void Invoke_OnManagedJobEvent(Object sender, LECJobEventArgs e)
    {
      LECJob[] jobs = null;

      if (e.objArray != null && e.objArray.Length > 0 && e.objArray[0] is LECJob)
      {
        if (e.objArray is LECJob[])
          jobs = e.objArray as LECJob[];
        else
        {
          jobs = new LECJob[e.objArray.Length];
          for (int i = 0; i < e.objArray.Length; i++)
            jobs[i] = e.objArray[i] as LECJob;
        }
      }

      // Mouse mode events sync the checked mode button. Object-level edits disable Undo and
      // node-level edits enable it; the remaining listed types change nothing here.
      switch (e.eventType)
      {
        case LECJobEventType.OnArrowMouseMode:
          ManageLayoutButtons(MouseMode.modeArrow);
          break;
        case LECJobEventType.OnNodeEditMouseMode:
          ManageLayoutButtons(MouseMode.modeNodeEdit);
          break;
        case LECJobEventType.OnPanMouseMode:
        // Both pan variants check the Pan button.
        case LECJobEventType.OnPanNodeEditMouseMode:
          ManageLayoutButtons(MouseMode.modePan);
          break;
        case LECJobEventType.OnZoomMouseMode:
          ManageLayoutButtons(MouseMode.modeZoom);
          break;
        case LECJobEventType.OnObjectAdd:
        case LECJobEventType.OnObjectTransform:
        case LECJobEventType.OnObjectDelete:
        case LECJobEventType.OnObjectBreakApart:
          // Undo here covers only node edits, so whole-object changes turn it off.
          toolStripButtonUndo.Enabled = false;
          break;
        case LECJobEventType.OnObjectNodeAdd:
        case LECJobEventType.OnObjectNodeOffset:
        case LECJobEventType.OnObjectNodeReverseCurve:
        case LECJobEventType.OnObjectNodeBreakApart:
        case LECJobEventType.OnObjectNodeJoin:
        case LECJobEventType.OnObjectNodePaste:
        case LECJobEventType.OnObjectNodeDelete:
          // Re-enabled after each node edit; toolStripButtonUndo_Click turns it off again once it
          // is used.
          toolStripButtonUndo.Enabled = true;
          break;
        case LECJobEventType.OnSelect:
        case LECJobEventType.OnClearSelection:
        case LECJobEventType.OnObjectIndexChange:
        case LECJobEventType.OnBeforeObjectPropertyBrowse:
        case LECJobEventType.OnObjectPropertyChanged:
        case LECJobEventType.On3DModelTransform:
        case LECJobEventType.On3DViewportTransform:
        case LECJobEventType.OnObjectSegmentSelect:
        case LECJobEventType.OnObjectSegmentPropertyChange:
        case LECJobEventType.OnObjectNodeSelect:
        case LECJobEventType.OnObjectGroup:
        case LECJobEventType.OnObjectUngroup:
        case LECJobEventType.OnInflectionEditMouseMode:
          break;
        default:
          break;
      }
    }

    /// <summary>
    /// Processes events related to property grid changes
    /// </summary>
    /// <param name="sender">The sender of the event</param>
    /// <param name="e">Arguments to the event</param>
    private void LECLibrary_OnInspectorPropertyChanged(Object sender, LECPropertyEventArgs e)
    {
      // Same parent form and thread checks as LECLibrary_OnManagedJobEvent.
      if (this.ParentForm == null)
        return;

      if (!this.ParentForm.IsHandleCreated)
        return;

      if (this.ParentForm.InvokeRequired)
      {
        Object[] args = { sender, e };
        BeginInvoke(new LECLibrary.PropertyChangedEventHandler(Invoke_OnInspectorPropertyChanged), args);
      }
      else
        Invoke_OnInspectorPropertyChanged(sender, e);
    }

    /// <summary>
    /// Processes events related to property grid changes
    /// </summary>
    /// <param name="sender">The sender of the event</param>
    /// <param name="e">Arguments to the event</param>
    private void Invoke_OnInspectorPropertyChanged(Object sender, LECPropertyEventArgs e)
    {
      // Only the first selected object is looked at.
      if (e.selectedObjects == null)
        return;

      if (e.selectedObjects[0] is LECSegment)
      {
        LECSegment seg = e.selectedObjects[0] as LECSegment;

        // Segment changes are applied only when the segment's parent chain leads to this control's
        // job, so property changes meant for other jobs are ignored.
        if (seg.ParentPolySegment.ParentObject.ParentJob == this.currentJob)
        {
          currentJob.OnSegmentPropertyChange(e);
        }
      }
    }

    /// <summary>
    /// Processes events that validate editors for the property grid
    /// </summary>
    /// <param name="sender">The sender of the event</param>
    /// <param name="e">Argument to the event</param>
    private void LECLibrary_OnBeforePropertyBrowseEvent(Object sender, LECJobEventArgs e)
    {
      // Same parent form and thread checks as LECLibrary_OnManagedJobEvent.
      if (this.ParentForm == null)
        return;

      if (!this.ParentForm.IsHandleCreated)
        return;

      if (this.ParentForm.InvokeRequired)
      {
        Object[] args = { sender, e };
        BeginInvoke(new LECLibrary.PropertyBrowseEventHandler(Invoke_OnBeforePropertyBrowseEvent), args);
      }
      else
        Invoke_OnBeforePropertyBrowseEvent(sender, e);
    }

    /// <summary>
    /// Processes events that validate editors for the property grid
    /// </summary>
    /// <param name="sender">The sender of the event</param>
    /// <param name="e">Argument to the event</param>
    private void Invoke_OnBeforePropertyBrowseEvent(Object sender, LECJobEventArgs e)
    {
      // No objects means nothing to refuse, so browsing is allowed.
      if (e.objArray == null || e.objArray.Length == 0)
      {
        e.eventResult = LECEventResult.er_OK;
        return;
      }

      // The property grid may browse only segments; any other first object sets er_Cancel.
      if (e.objArray[0] is LECSegment)
        e.eventResult = LECEventResult.er_OK;
      else
        e.eventResult = LECEventResult.er_Cancel;
    }
    #endregion

    #region Private methods
    /// <summary>
    /// Copy and Paste act only in node edit mode; in other modes the key press or menu item does
    /// nothing.
    /// </summary>
    private void Copy()
    {
      if (currentJob.MousePointerMode == MouseMode.modeNodeEdit)
        currentJob.CopySelectedNodesToClipboard();
    }
    private void Paste()
    {
      if (currentJob.MousePointerMode == MouseMode.modeNodeEdit)
        currentJob.PasteNodesFromClipboard();
    }
    /// <summary>
    /// Unlike Copy and Paste, deletion is passed to the job in every mouse mode.
    /// </summary>
    private void Delete()
    {
      currentJob.DeleteSelected();
    }

    #endregion

    /// <summary>
    /// Initializes the layout of objects drawn onto the canvas of this control within a pop form
    /// </summary>
    internal void OnFormShow()
    {
      // Needs a job from SetVectors. The drawing surface is attached before ZoomFull so the zoom
      // runs against this canvas's client rectangle.
      currentJob.SetDrawingSurface(scrollableControl, scrollableControl.CreateGraphics(), scrollableControl.ClientRectangle, true);
      currentJob.ApplyDrawingSurfaceColor();
      currentJob.ZoomFull();
      // The first object, the single polyline after SetVectors, is selected so it is active when
      // the form shows.
      if (currentJob.ObjectCount > 0)
        currentJob.SelectObjects(new Object[] { currentJob[0] });
    }

    /// <summary>
    /// Shared by all left-toolbar buttons and by this control's own Click, whose sender matches no
    /// branch and so does nothing. The checked state is never set here; it changes only when the
    /// job raises a mouse mode event handled by ManageLayoutButtons.
    /// </summary>
    private void toolStripButtonPointerState_Click(object sender, EventArgs e)
    {
      if (currentJob == null)
        return;

      if (sender == toolStripButtonArrow)
      {
        // Clicking the mode that is already active does not set it again.
        if (toolStripButtonArrow.Checked)
          return;

        currentJob.SetMousePointerMode(MouseMode.modeArrow);
      }
      else if (sender == toolStripButtonNodeEdit)
      {
        if (toolStripButtonNodeEdit.Checked)
          return;

        currentJob.SetMousePointerMode(MouseMode.modeNodeEdit);
      }
      else if (sender == toolStripButtonPan)
      {
        if (toolStripButtonPan.Checked)
          return;

        currentJob.SetMousePointerMode(MouseMode.modePan);
      }
      else if (sender == toolStripButtonZoomIn)
      {
        if (toolStripButtonZoomIn.Checked)
          return;

        currentJob.SetMousePointerMode(MouseMode.modeZoom);
      }
      else if (sender == toolStripButtonZoomOut)
      {
        // The zoom out and the three fit-zoom buttons run once and leave the current mouse mode
        // unchanged.
        currentJob.ZoomOut();
      }
      else if (sender == toolStripButtonZoomObjects)
      {
        currentJob.ZoomObjects();
      }
      else if (sender == toolStripButtonZoomSelection)
      {
        currentJob.ZoomSelection();
      }
      else if (sender == toolStripButtonZoomFull)
      {
        currentJob.ZoomFull();
      }
    }

    private void toolStripButtonShowColors_Click(object sender, EventArgs e)
    {
      // The button is toggled by hand because the designer does not set CheckOnClick. The new
      // state reaches the job only if one exists, and Invalidate repaints the canvas with it.
      toolStripButtonShowColors.Checked = !toolStripButtonShowColors.Checked;
      if (currentJob != null)
      {
        currentJob.ShowColors = toolStripButtonShowColors.Checked;
        scrollableControl.Invalidate();
      }
    }

    private void toolStripButtonShowJumps_Click(object sender, EventArgs e)
    {
      // Same toggle pattern as Show Colors, applied to ShowJumps.
      toolStripButtonShowJumps.Checked = !toolStripButtonShowJumps.Checked;
      if (currentJob != null)
      {
        currentJob.ShowJumps = toolStripButtonShowJumps.Checked;
        scrollableControl.Invalidate();
      }
    }

    private void toolStripButtonShowDirection_Click(object sender, EventArgs e)
    {
      // Same toggle pattern as Show Colors, applied to ShowDirection.
      toolStripButtonShowDirection.Checked = !toolStripButtonShowDirection.Checked;
      if (currentJob != null)
      {
        currentJob.ShowDirection = toolStripButtonShowDirection.Checked;
        scrollableControl.Invalidate();
      }
    }

    #region Context Menu Item Functions
    /// <summary>
    /// Inserts a node on nearest segment's closest point
    /// </summary>
    /// <param name="sender">Sender of the event</param>
    /// <param name="e">Arguments of MouseEvents</param>
    private void addToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // Enabled only after a right-click hit on a segment; the job inserts the node from the hint
      // it kept from that hit.
      currentJob.AddVectorNodeAtIntersectionHint();
    }

    /// <summary>
    /// Copies the selected nodes to an object cache
    /// </summary>
    /// <param name="sender">Sender of the event</param>
    /// <param name="e">Arguments of MouseEvents</param>
    private void copyNodesToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // Shares the node edit mode check with Ctrl+C.
      Copy();
    }

    /// <summary>
    /// Pastes an object cache at the last position of the mouse
    /// </summary>
    /// <param name="sender">Sender of the event</param>
    /// <param name="e">Arguments of MouseEvents</param>
    private void pasteJobToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // Enabled only when a right-click on empty space found nodes on the job's clipboard.
      Paste();
    }

    /// <summary>
    /// Deletes the selected vector nodes
    /// </summary>
    /// <param name="sender">Sender of the event</param>
    /// <param name="e">Arguments of MouseEvents</param>
    private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // Enabled only after a right-click on a node.
      Delete();
    }

    /// <summary>
    /// Joins the fist and last selected vector nodes
    /// </summary>
    /// <param name="sender">Sender of the event</param>
    /// <param name="e">Arguments of MouseEvents</param>
    private void joinToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // Enabled when the job reports that the selected nodes can be joined.
      currentJob.JoinSelectedNodes();
    }

    /// <summary>
    /// Disconnects the fist and last selected vector nodes
    /// </summary>
    /// <param name="sender">Sender of the event</param>
    /// <param name="e">Arguments of MouseEvents</param>
    private void breakApartToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // Enabled when the job reports that the selected nodes can be broken apart.
      currentJob.BreakApartSelectedNodes();
    }

    private void reverseCurveToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // Enabled when the job reports that the selected nodes' curve can be reversed.
      currentJob.ReverseCurveSelectedNodes();
    }

    private void makeCoincidentToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // Enabled when the job reports that the selected nodes can be made coincident.
      currentJob.MakeCoincidentSelectedNodes();
    }
    #endregion

    private void toolStripButtonUndo_Click(object sender, EventArgs e)
    {
      // The button is disabled before the outline is restored and stays off until the next node
      // edit event turns it back on, so it offers one restore per edit.
      toolStripButtonUndo.Enabled = false;
      currentJob.RestoreBackupOutline();
    }

  }
}
