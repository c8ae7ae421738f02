/*
 * Hosts at most one marking job on a double-buffered canvas inside a split container, and shows an
 * optional 3D model viewer in the second panel when the job carries an STL source. Canvas mouse,
 * key, paint and resize events are forwarded to the current LECJob. After each right-click the
 * job's hit test picks which of four context menus appears and which items it enables. Edits made
 * here are pushed back through LECLibrary.Instance.SetJobProps with an undo category and broadcast
 * as managed job events. Handlers subscribed in OnCreateControl take library notifications that
 * may arrive on other threads, repost them to the UI thread, and act only when they name this
 * control's job. For 3D jobs, the viewer's projected grid is turned into a correction table.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;
using CalriNo.SolbeLia;
using CalriNo.LocalizedStrings;
using CalriNo.MarkerLib.NET;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace CalriNo.MarkerLib.NET
{
	public sealed partial class JobContainer : UserControl
	{
		#region Fields

		/// <summary>
		/// Set by ReleaseResources so the library event subscriptions are removed only once, even
		/// when Dispose runs more than once.
		/// </summary>
		private bool resourcesReleased;
		/// <summary>
		/// Non-null only while the 3D panel is open: OpenModelViewer creates it and
		/// CloseModelViewer disposes it and sets it back to null. Has3DModel and most of the 3D
		/// helpers test this field before they do anything.
		/// </summary>
		private ModelViewer modelViewer;
		/// <summary>
		/// Built by SetThreeAxisDeflectionSystem from the current lens and handed to the model
		/// viewer. ProcessProjectedPoints reads its mirror angle limits and focus mapping, and
		/// stops with an error while it is still null.
		/// </summary>
		private DeflectionSystemLib.CDeflectionSystem deflectionSystem;
		/// <summary>
		/// True between a CutObject clipboard event that came from this job and the next
		/// PasteComplete event. While it is true, PasteComplete deletes the objects it carries.
		/// </summary>
		private bool cutOperationPending;
		/// <summary>
		/// Environment.TickCount value of the previous mouse-wheel event. canvas_MouseWheel
		/// compares it against mouseWheelInterval to decide whether to restart the timer.
		/// </summary>
		private int lastMouseWheelTime;
		/// <summary>
		/// Set by a model-viewer drag once the model has actually moved. The mouse-up handler reads
		/// it so the job is marked dirty and re-broadcast only after a real transform.
		/// </summary>
		private bool modelTransformed;
		/// <summary>
		/// The single job shown by this control. NewJob and LoadJobFromFile refuse to run while it
		/// is set. CloseJob disposes it and clears it. Most canvas handlers return early while it
		/// is null.
		/// </summary>
		private LECJob currentJob;
		/// <summary>
		/// Flag exposed through CorrectionTableInvalid. GetActiveLensAndTableBytes clears it after
		/// it has loaded a 2D vendor table.
		/// </summary>
		private bool correctionTableInvalid;
		/// <summary>
		/// Interval in milliseconds for mouseWheelTimer, and also the window within which a new
		/// wheel event restarts the timer instead of letting it run out.
		/// </summary>
		private int mouseWheelInterval = 2000;
		/// <summary>
		/// Screen point where the job context menu was last opened. setNudgeToolStripMenuItem_Click
		/// opens its input form at this point.
		/// </summary>
		private Point jobContextMenuLocation = default(Point);
		/// <summary>
		/// Empty for a job made by NewJob. It is set to the file path after a successful load, a
		/// save to file, or a remote-API save.
		/// </summary>
		private string jobPath = "";
		/// <summary>
		/// Static, so one timer is shared by every JobContainer instance. Every OnCreateControl
		/// call adds one more Tick subscription to OnMouseWheelTimerEvent, and that handler only
		/// stops the timer.
		/// </summary>
		private static System.Windows.Forms.Timer mouseWheelTimer = new System.Windows.Forms.Timer();

		#endregion

		#region Constructors

		/// <summary>
		/// Builds the designer controls, then turns on user painting and double buffering for the
		/// canvas.
		/// </summary>
		public JobContainer()
		{
			this.InitializeComponent();
			// SetStyle is protected on Control, so it cannot be called on another control
			// directly. Reflection fetches the non-public instance method and invokes it on
			// scrollableControl with the three paint styles set to true.
			MethodInfo method = typeof(Control).GetMethod("SetStyle", BindingFlags.Instance | BindingFlags.NonPublic);
			object[] args = { ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true };
			method.Invoke(scrollableControl, args);
		}
		#endregion

		#region Event Handlers

		/// <summary>
		/// Runs once the control is created. It forces a window handle, wires the timer,
		/// visibility, form-closing and wheel handlers, applies license-based visibility, and
		/// subscribes to nine LECLibrary notifications that ReleaseResources later removes.
		/// </summary>
		protected override void OnCreateControl()
		{
			base.OnCreateControl();

			// Create a handle whether the control is visible or not
			if (!this.IsHandleCreated)
			{
				this.CreateHandle();
			}

			// The timer starts disabled. canvas_MouseWheel is the only place that starts it.
			mouseWheelTimer.Enabled = false;
			mouseWheelTimer.Tick += new EventHandler(OnMouseWheelTimerEvent);

			this.VisibleChanged += new EventHandler(this.JobContainer_VisibleChanged);

			// set up license-controlled buttons, menuitems
			this.ManageLicenseControlledButtonsAndMenus();

			this.ParentForm.FormClosing += new FormClosingEventHandler(this.ParentForm_FormClosing);
			// Mouse-wheel events are wired here in code. The other canvas mouse events are wired
			// in InitializeComponent.
			this.scrollableControl.MouseWheel += new MouseEventHandler(this.canvas_MouseWheel);

			// create event listeners
			LECLibrary.Instance.OnNativeJobMessage += new LECLibrary.JobEventNotification(LECLibrary_OnNativeJobMessage);
			// Each of these library subscriptions is matched by a removal in ReleaseResources. A
			// handler added here without a matching removal would stay attached to the library
			// singleton after the control is disposed.
			LECLibrary.Instance.OnNativeStringChange += new LECLibrary.StringEventNotification(LECLibrary_OnNativeStringChange);
			LECLibrary.Instance.OnManagedJobEvent += new LECLibrary.JobEventHandler(LECLibrary_OnManagedJobEvent);
			LECLibrary.Instance.OnInspectorPropertyChanged += new LECLibrary.PropertyChangedEventHandler(LECLibrary_OnInspectorPropertyChanged);
			LECLibrary.Instance.OnClipboardEvent += new LECLibrary.ClipboardNotification(LECLibrary_OnClipboardEvent);
			LECLibrary.Instance.OnRulerVisibilityChanged += new LECLibrary.RulerVisibilityEventHandler(LECLibrary_OnRulerVisibilityEvent);
			LECLibrary.Instance.OnRemoteAPIEvent += new LECLibrary.RemoteAPIEventNotification(LECLibrary_OnRemoteAPIEvent);
			LECLibrary.Instance.OnDisplayUnitsChanged += new LECLibrary.DisplayUnitsEventHandler(LECLibrary_OnDisplayUnitsChanged);
			LECLibrary.Instance.OnOptionsChangeEvent += new LECLibrary.OptionsChangeNotification(LECLibrary_OnOptionsChangeEvent);
		}

		/// <summary>
		/// Keyboard shortcuts for the canvas. Delete works with or without modifiers. Cut, copy,
		/// paste and nudge need Ctrl, and a nudge also passes whether Alt is held.
		/// </summary>
		private void scrollableControl_KeyDown(object sender, KeyEventArgs e)
		{
			// if there isn't a current job, then we've got nothing to update, so bail out.
			if (this.currentJob == null)
				return;

			// Focus moves to the canvas so that later key presses keep arriving at this handler.
			scrollableControl.Focus();
			// Delete is checked before the Ctrl test, so Ctrl+Delete also deletes. The early
			// return stops it from going on into the modifier switch.
			if (e.KeyCode == Keys.Delete)
			{
				this.Delete();
				return;
			}
			// ModifierKeys reads the live keyboard state when the handler runs, not e.Modifiers.
			if ((ModifierKeys & Keys.Control) == Keys.Control)
			{
				switch (e.KeyCode)
				{
					// Ctrl+W is caught here and does nothing.
					case Keys.W:
						break;
					case Keys.X:
						this.Cut();
						break;
					case Keys.C:
						this.Copy();
						break;
					case Keys.V:
						this.Paste();
						break;
					// All four Ctrl+arrow keys fall through to one Nudge call. The key code tells
					// the job which direction to move, and the Alt flag is passed along with it.
					case Keys.Left:
					case Keys.Up:
					case Keys.Right:
					case Keys.Down:
						this.Nudge(e.KeyCode, (ModifierKeys & Keys.Alt) == Keys.Alt);
						break;
				}
			}
		}

		/// <summary>
		/// Keeps mouseWheelTimer running until mouseWheelInterval has passed since the last wheel
		/// event, then passes the event on to the job.
		/// </summary>
		private void canvas_MouseWheel(object sender, MouseEventArgs e)
		{
			// if there isn't a current job, then we've got nothing to update, so bail out.
			if (this.currentJob == null)
				return;

			// If the timer is idle it is started. If it is already running and the previous event
			// came within the interval, Stop then Start resets its countdown. Example with 2000
			// ms: events at t=0 and t=1500 start the timer and then restart it, so it stops at
			// t=3500 unless another event arrives first.
			int nowTime = Environment.TickCount;
			// ticktime is in milliseconds.
			if (mouseWheelTimer.Enabled == false)
			{
				mouseWheelTimer.Interval = mouseWheelInterval;
				mouseWheelTimer.Start();
			}
			else if (nowTime - lastMouseWheelTime < mouseWheelInterval)
			{
				mouseWheelTimer.Stop();
				mouseWheelTimer.Start();
			}

			this.lastMouseWheelTime = nowTime;
			// The job does the zooming or scrolling itself. This control only tracks timing.
			this.currentJob.OnMouseWheel(sender, e);
		}

		/// <summary>
		/// this stops the mouse wheel timer once it expires.
		/// </summary>
		/// <param name="obj"></param>
		/// <param name="e"></param>
		private static void OnMouseWheelTimerEvent(object obj, EventArgs e)
		{
			mouseWheelTimer.Stop();
		}

		/// <summary>
		/// Focus is taken first so keyboard shortcuts reach the canvas after a click. The cursor is
		/// refreshed from the job before the job handles the press.
		/// </summary>
		private void scrollableControl_MouseDown(object sender, MouseEventArgs e)
		{
			// if there isn't a current job, then we've got nothing to update, so bail out.
			if (this.currentJob == null)
				return;

			scrollableControl.Focus();
			scrollableControl.Cursor = this.currentJob.CanvasCursor;
			this.currentJob.OnMouseDown(sender, e);
		}

		private void scrollableControl_MouseMove(object sender, MouseEventArgs e)
		{
			// if there isn't a current job, then we've got nothing to update, so bail out.
			if (this.currentJob == null)
				return;

			// The cursor is updated on every move because the job may change CanvasCursor as the
			// pointer passes over different hit regions.
			scrollableControl.Cursor = this.currentJob.CanvasCursor;
			this.currentJob.OnMouseMove(sender, e, scrollableControl);
		}

		/// <summary>
		/// Lets the job finish the press first. On a right-click, it then uses the job's hit-test
		/// result and mouse mode to choose, set up and show one of the four context menus.
		/// </summary>
		private void scrollableControl_MouseUp(object sender, MouseEventArgs e)
		{
			// if there isn't a current job, then we've got nothing to update, so bail out.
			if (this.currentJob == null)
				return;

			LECDefinitions.TransformMode transformMode = TransformMode.transformNone;
			LECDefinitions.HitTestResult hitTestResult = HitTestResult.HitNone;

			// The job reports whether a transform was under way and what the pointer hit. Both out
			// values start as none before the call.
			this.currentJob.OnMouseUp(sender, e, out transformMode, out hitTestResult);

			if (e.Button == MouseButtons.Right)
			{
				// A right-click that ends a transform shows no menu, so dragging with the right
				// button does not also pop a menu.
				if (transformMode != TransformMode.transformNone)
					return;

				switch (hitTestResult)
				{
					// Empty canvas: the job menu. In node or inflection edit mode it is cut down
					// to Paste, which is enabled only when the job's node clipboard holds nodes.
					case HitTestResult.HitNone:
						{
							if ((currentJob.MousePointerMode == MouseMode.NodeEdit) || (currentJob.MousePointerMode == MouseMode.InflectionEdit))
							{
								pasteJobToolStripMenuItem.Enabled = CurrentJob.ClipboardNodeListCount > 0;

								runToolStripMenuItem.Visible = false;
								runRemotelyToolStripMenuItem.Visible = false;
								snapMarginsToolStripMenuItem.Visible = false;
								resetMarginsToolStripMenuItem.Visible = false;
								setNudgeToolStripMenuItem.Visible = false;
								saveToolStripMenuItem.Visible = false;
								saveToLaserSystemToolStripMenuItem.Visible = false;
								closeToolStripMenuItem.Visible = false;
								jobToolStripSeparator2.Visible = false;
								jobToolStripSeparator3.Visible = false;
								jobToolStripSeparator4.Visible = false;
								jobToolStripSeparator5.Visible = false;
							}
							else
							{
								runToolStripMenuItem.Visible = true;
								runRemotelyToolStripMenuItem.Visible = LECLibrary.Instance.RunRemotelyEnabled;
								// The two margin items and their separator appear only for the
								// Scan and Lissajous deflection types of the current lens.
								snapMarginsToolStripMenuItem.Visible = (currentJob.CurrentLens.DeflectionType == DeflectionSystemType.Scan) || (currentJob.CurrentLens.DeflectionType == DeflectionSystemType.Lissajous);
								resetMarginsToolStripMenuItem.Visible = (currentJob.CurrentLens.DeflectionType == DeflectionSystemType.Scan) || (currentJob.CurrentLens.DeflectionType == DeflectionSystemType.Lissajous);
								setNudgeToolStripMenuItem.Visible = true;
								saveToolStripMenuItem.Visible = true;
								saveToLaserSystemToolStripMenuItem.Visible = true;
								jobToolStripSeparator2.Visible = true;
								jobToolStripSeparator3.Visible = (currentJob.CurrentLens.DeflectionType == DeflectionSystemType.Scan) || (currentJob.CurrentLens.DeflectionType == DeflectionSystemType.Lissajous);
								jobToolStripSeparator4.Visible = true;
								jobToolStripSeparator5.Visible = true;
								closeToolStripMenuItem.Visible = true;

								// Paste follows the library's object clipboard here. Run,
								// run-remotely and the margin commands need at least one object in
								// the job.
								pasteJobToolStripMenuItem.Enabled = LECLibrary.Instance.CanPaste;
								runToolStripMenuItem.Enabled = currentJob.ObjectCount > 0;
								runRemotelyToolStripMenuItem.Enabled = currentJob.ObjectCount > 0;
								snapMarginsToolStripMenuItem.Enabled = currentJob.ObjectCount > 0;
								resetMarginsToolStripMenuItem.Enabled = currentJob.ObjectCount > 0;
								// This second assignment decides whether the save-to-laser-system
								// item is visible, replacing the true set a few lines above.
								saveToLaserSystemToolStripMenuItem.Visible = LECLibrary.Instance.SaveToLaserSystemEnabled;
							}

							// The job menu opens only when Paste, Run or Run Remotely is enabled.
							// Its screen position is kept for the nudge dialog.
							if (pasteJobToolStripMenuItem.Enabled || runToolStripMenuItem.Enabled || runRemotelyToolStripMenuItem.Enabled)
							{
								// Create a variable for the location using the MouseEventArgs' x and y values
								this.jobContextMenuLocation = this.scrollableControl.PointToScreen(e.Location);

								// Finally lets have the ContextMenuStrip appear.

								contextMenuStripJob.Show(this.jobContextMenuLocation);
							}
							break;
						}
					// Whole-object hit: the object menu with combine, remove-frame, group and
					// ungroup hidden. The profile items follow what the job reports for the
					// current selection.
					case HitTestResult.HitFullObject:
						{
							this.quickMarkToolStripMenuItem.Enabled = true;
							this.previewMarkToolStripMenuItem.Enabled = true;
							this.cutToolStripMenuItem.Enabled = true;
							this.copyObjectToolStripMenuItem.Enabled = true;
							this.deleteObjectToolStripMenuItem.Enabled = true;
							this.moveToLayerToolStripMenuItem.Enabled = currentJob.SelectedObjectsCanMoveToLayer;
							this.convertToPolylinesToolStripMenuItem.Visible = currentJob.SelectedObjectsCanConvertToPolylines;
							this.combineToolStripMenuItem.Visible = false;
							this.removeFrameToolStripMenuItem.Visible = false;
							this.groupToolStripMenuItem.Visible = false;
							this.ungroupToolStripMenuItem.Visible = false;

							this.saveProfileToolStripMenuItem.Enabled = currentJob.SelectedObjectCanSaveProfile;
							this.copyProfileToolStripMenuItem.Enabled = currentJob.SelectedObjectCanCopyProfile;
							this.pasteProfileToolStripMenuItem.Enabled = currentJob.SelectedObjectsCanPasteProfile;

							// The layer submenu is rebuilt just before the menu is shown, and only
							// when moving to a layer is allowed.
							if (this.moveToLayerToolStripMenuItem.Enabled)
								PopulateAvailableLayers();

							this.contextMenuStripObject.Show(this.scrollableControl.PointToScreen(e.Location));
							break;
						}
					// Hit on this frame position: the object menu with every optional item driven
					// by the job's selection capabilities.
					case HitTestResult.FrameSE:
						{
							this.quickMarkToolStripMenuItem.Enabled = true;
							this.previewMarkToolStripMenuItem.Enabled = true;
							this.cutToolStripMenuItem.Enabled = true;
							this.copyObjectToolStripMenuItem.Enabled = true;
							this.deleteObjectToolStripMenuItem.Enabled = true;
							this.moveToLayerToolStripMenuItem.Enabled = currentJob.SelectedObjectsCanMoveToLayer;
							this.convertToPolylinesToolStripMenuItem.Visible = currentJob.SelectedObjectsCanConvertToPolylines;
							this.combineToolStripMenuItem.Visible = currentJob.SelectedObjectsCanCombine;
							this.removeFrameToolStripMenuItem.Visible = currentJob.SelectedObjectCanBreakApart;
							this.groupToolStripMenuItem.Visible = currentJob.SelectedObjectsCanGroup;
							this.ungroupToolStripMenuItem.Visible = currentJob.SelectedObjectsCanUngroup;

							this.saveProfileToolStripMenuItem.Enabled = currentJob.SelectedObjectCanSaveProfile;
							this.copyProfileToolStripMenuItem.Enabled = currentJob.SelectedObjectCanCopyProfile;
							this.pasteProfileToolStripMenuItem.Enabled = currentJob.SelectedObjectsCanPasteProfile;

							if (this.moveToLayerToolStripMenuItem.Enabled)
								PopulateAvailableLayers();

							this.contextMenuStripObject.Show(this.scrollableControl.PointToScreen(e.Location));
							break;
						}

					// Hit on this frame position: layer move, convert, combine and remove-frame
					// are off, and the three profile items are disabled. Only group and ungroup
					// follow the job.
					case HitTestResult.FrameE:
						{
							this.quickMarkToolStripMenuItem.Enabled = true;
							this.previewMarkToolStripMenuItem.Enabled = true;
							this.cutToolStripMenuItem.Enabled = true;
							this.copyObjectToolStripMenuItem.Enabled = true;
							this.deleteObjectToolStripMenuItem.Enabled = true;
							this.moveToLayerToolStripMenuItem.Enabled = false;
							this.convertToPolylinesToolStripMenuItem.Visible = false;
							this.combineToolStripMenuItem.Visible = false;
							this.removeFrameToolStripMenuItem.Visible = false;
							this.groupToolStripMenuItem.Visible = currentJob.SelectedObjectsCanGroup;
							this.ungroupToolStripMenuItem.Visible = currentJob.SelectedObjectsCanUngroup;

							this.saveProfileToolStripMenuItem.Enabled = false;
							this.copyProfileToolStripMenuItem.Enabled = false;
							this.pasteProfileToolStripMenuItem.Enabled = false;

							if (this.moveToLayerToolStripMenuItem.Enabled)
								PopulateAvailableLayers();

							this.contextMenuStripObject.Show(this.scrollableControl.PointToScreen(e.Location));
							break;
						}

					// Hit on an existing vector node of any of these three kinds: the vector-node
					// menu. Adding a node or inflection is disabled because those items act on a
					// line hit, not a node.
					case HitTestResult.HitLeadIn:
					case HitTestResult.HitRegular:
					case HitTestResult.HitLeadOut:
						{
							this.addLeadInToolStripMenuItem.Enabled = currentJob.CanAddLeadIn;
							this.addToolStripMenuItem.Enabled = false;
							this.addInflectionToolStripMenuItem2.Enabled = false;
							this.addLeadOutToolStripMenuItem.Enabled = currentJob.CanAddLeadOut;
							this.copyToolStripMenuItem.Enabled = currentJob.SelectedNodesCanCopy;
							// Plain Delete is shown only for default-type nodes. Lead-in and
							// lead-out nodes get their own removal items instead.
							this.deleteToolStripMenuItem.Visible = currentJob.SelectedNodesAreDefaultType;
							this.removeLeadInToolStripMenuItem.Visible = currentJob.SelectedNodesAreLeadInType;
							this.removeLeadOutToolStripMenuItem.Visible = currentJob.SelectedNodesAreLeadOutType;
							this.selectPolylineToolStripMenuItem.Enabled = true;
							this.joinToolStripMenuItem.Enabled = currentJob.SelectedNodesCanJoin;
							this.breakApartNodesToolStripMenuItem.Enabled = currentJob.SelectedNodesCanBreakApart;
							this.breakOutNodesToolStripMenuItem.Enabled = currentJob.SelectedNodesCanBreakOut;
							this.reverseCurveToolStripMenuItem.Enabled = currentJob.SelectedNodesCanReverseCurve;
							this.makeCoincidentToolStripMenuItem.Enabled = currentJob.SelectedNodesCanBeCoincident;
							this.contextMenuStripVectorNodes.Show(this.scrollableControl.PointToScreen(e.Location));
							break;
						}
					// Hit on a power-ramp node: the inflection-node menu with every add item
					// disabled. Delete is available when the job says the inflection can be
					// deleted.
					case HitTestResult.HitPowerRamp:
						{
							this.addLeadInToolStripMenuItem.Enabled = false;
							this.addInflectionToolStripMenuItem.Enabled = false;
							this.addInflectionToolStripMenuItem2.Enabled = false;
							this.addLeadOutToolStripMenuItem.Enabled = false;
							this.deleteToolStripMenuItem.Visible = false;
							this.removeLeadInToolStripMenuItem.Visible = currentJob.SelectedNodesAreLeadInType;
							this.removeLeadOutToolStripMenuItem.Visible = currentJob.SelectedNodesAreLeadOutType;
							this.deleteInflectionToolStripMenuItem.Visible = currentJob.CanDeleteInflection;
							this.deleteInflectionToolStripMenuItem.Enabled = true;
							this.copyInflectionToolStripMenuItem.Enabled = currentJob.SelectedNodesCanCopy;
							this.makeInflectionCoincidentToolStripMenuItem.Enabled = currentJob.SelectedNodesCanBeCoincident;
							this.contextMenuStripInflectionNodes.Show(this.scrollableControl.PointToScreen(e.Location));
							break;
						}
					// Line hit: the menu depends on the edit mode. Node-edit mode gets the add
					// items of the vector menu, inflection-edit mode gets the inflection menu with
					// only add enabled, and any other mode shows no menu.
					case HitTestResult.HitLine:
						{ // inflection node-edit mode uses the HitLine case to provide context-sensitive stuff on the line.
							if (currentJob.MousePointerMode == MouseMode.NodeEdit)
							{
								this.addLeadInToolStripMenuItem.Enabled = currentJob.CanAddLeadIn;
								this.addToolStripMenuItem.Enabled = currentJob.CanAddNode;
								this.addLeadOutToolStripMenuItem.Enabled = currentJob.CanAddLeadOut;
								this.addInflectionToolStripMenuItem2.Enabled = currentJob.CanAddInflection;
								this.copyToolStripMenuItem.Enabled = false;
								this.deleteToolStripMenuItem.Visible = false;
								this.removeLeadInToolStripMenuItem.Visible = false;
								this.removeLeadOutToolStripMenuItem.Visible = false;
								this.selectPolylineToolStripMenuItem.Enabled = false;
								this.joinToolStripMenuItem.Enabled = false;
								this.breakApartNodesToolStripMenuItem.Enabled = false;
								this.breakOutNodesToolStripMenuItem.Enabled = false;
								this.reverseCurveToolStripMenuItem.Enabled = false;
								this.makeCoincidentToolStripMenuItem.Enabled = false;
								this.contextMenuStripVectorNodes.Show(this.scrollableControl.PointToScreen(e.Location));
							}
							else if (currentJob.MousePointerMode == MouseMode.InflectionEdit)
							{
								this.addInflectionToolStripMenuItem.Enabled = currentJob.CanAddInflection;
								this.copyInflectionToolStripMenuItem.Enabled = false;
								this.deleteInflectionToolStripMenuItem.Enabled = false;
								this.makeInflectionCoincidentToolStripMenuItem.Enabled = false;
								this.contextMenuStripInflectionNodes.Show(this.scrollableControl.PointToScreen(e.Location));
							}
							break;
						}
				}
			}
		}

		/// <summary>
		/// All drawing is done by the job. With no job, nothing is drawn beyond the control's own
		/// background handling.
		/// </summary>
		private void scrollableControl_Paint(object sender, PaintEventArgs e)
		{
			// if there isn't a current job, then we've got nothing to update, so bail out.
			if (this.currentJob == null)
				return;

			this.currentJob.OnPaint(sender, e);
		}

		/// <summary>
		/// After a resize the job gets a new Graphics and client rectangle so its drawing surface
		/// matches the canvas size.
		/// </summary>
		private void scrollableControl_Resize(object sender, EventArgs e)
		{
			// if there isn't a current job, then we've got nothing to update, so bail out.
			if (this.currentJob == null)
				return;

			// Resize passes false as the last argument, while NewJob and a remote assignment pass
			// true and a file load passes its preview flag.
			this.currentJob.SetDrawingSurface(this.scrollableControl, this.scrollableControl.CreateGraphics(), this.scrollableControl.ClientRectangle, false);
		}

		/// <summary>
		/// Copies the saved toggle choices from user settings into the toolbar buttons and the job.
		/// Only visible buttons are restored, so a hidden button leaves the job's setting
		/// unchanged. currentJob must already be set.
		/// </summary>
		private void RestoreDrawingModes()
		{
			if (this.toolStripButtonShowColors.Visible)
			{
				this.toolStripButtonShowColors.Checked = Properties.Settings.Default.JobContainerShowColors;
				this.currentJob.ShowColors = this.toolStripButtonShowColors.Checked;
			}
			if (this.toolStripButtonShowJumps.Visible)
			{
				this.toolStripButtonShowJumps.Checked = Properties.Settings.Default.JobContainerShowJumps;
				this.currentJob.ShowJumps = this.toolStripButtonShowJumps.Checked;
			}
			if (this.toolStripButtonShowDirection.Visible)
			{
				this.toolStripButtonShowDirection.Checked = Properties.Settings.Default.JobContainerShowDirection;
				this.currentJob.ShowDirection = this.toolStripButtonShowDirection.Checked;
			}
			if (this.toolStripButtonArrayPreview.Visible)
			{
				this.toolStripButtonArrayPreview.Checked = Properties.Settings.Default.JobContainerShowPreview;
				this.currentJob.ShowArrayPreview = this.toolStripButtonArrayPreview.Checked;
			}
		}

		#endregion

		#region Finalization

		/// <summary>
		/// Removes the library subscriptions before the designer components and the base control
		/// are disposed. This runs whether or not disposing is true.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			this.ReleaseResources();

			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Unsubscribes every handler added in OnCreateControl from the LECLibrary singleton. The
		/// flag makes repeated calls harmless.
		/// </summary>
		private void ReleaseResources()
		{
			if (!resourcesReleased)
			{
				// The flag is set before the removals, so a second Dispose call does nothing.
				resourcesReleased = true;
				// remove event listeners
				LECLibrary.Instance.OnNativeJobMessage -= new LECLibrary.JobEventNotification(LECLibrary_OnNativeJobMessage);
				// Removing with a new delegate instance works because C# delegate equality
				// compares the target object and method, not the delegate reference.
				LECLibrary.Instance.OnNativeStringChange -= new LECLibrary.StringEventNotification(LECLibrary_OnNativeStringChange);
				LECLibrary.Instance.OnManagedJobEvent -= new LECLibrary.JobEventHandler(LECLibrary_OnManagedJobEvent);
				LECLibrary.Instance.OnInspectorPropertyChanged -= new LECLibrary.PropertyChangedEventHandler(LECLibrary_OnInspectorPropertyChanged);
				LECLibrary.Instance.OnClipboardEvent -= new LECLibrary.ClipboardNotification(LECLibrary_OnClipboardEvent);
				LECLibrary.Instance.OnRulerVisibilityChanged -= new LECLibrary.RulerVisibilityEventHandler(LECLibrary_OnRulerVisibilityEvent);
				LECLibrary.Instance.OnRemoteAPIEvent -= new LECLibrary.RemoteAPIEventNotification(LECLibrary_OnRemoteAPIEvent);
				LECLibrary.Instance.OnDisplayUnitsChanged -= new LECLibrary.DisplayUnitsEventHandler(LECLibrary_OnDisplayUnitsChanged);
				LECLibrary.Instance.OnOptionsChangeEvent -= new LECLibrary.OptionsChangeNotification(LECLibrary_OnOptionsChangeEvent);
			}
		}
		#endregion

		#region Events

		/// <summary>
		/// Menu commands that this control does not carry out itself are raised through these
		/// events for the host to handle. Each click handler raises its event only when something
		/// is subscribed.
		/// </summary>
		public delegate void ContextMenuEventHandler(object sender, EventArgs e);

		public event ContextMenuEventHandler QuickMarkItemClick;
		public event ContextMenuEventHandler PreviewMarkItemClick;
		public event ContextMenuEventHandler RunItemClick;
		public event ContextMenuEventHandler RunRemotelyItemClick;
		public event ContextMenuEventHandler PropertiesItemClick;
		public event ContextMenuEventHandler TransformsItemClick;
		#endregion

		#region public properties
		public LECJob CurrentJob
		{
			get { return currentJob; }
		}

		public string JobPath
		{
			get { return jobPath; }
		}
		/// <summary>
		/// True exactly while the 3D model viewer exists.
		/// </summary>
		public bool Has3DModel
		{
			get { return (modelViewer != null); }
		}
		public bool CorrectionTableInvalid
		{
			get { return correctionTableInvalid; }
			set { correctionTableInvalid = value; }
		}
		/// <summary>
		/// Always false without a 3D model. Setting it without a model is ignored, so the job's
		/// projection flag is only touched when the viewer is open.
		/// </summary>
		public bool SurfaceContourInvalid
		{
			get { return ( Has3DModel && (CurrentJob.ModelProjection.SurfaceContourInvalid == true)); }
			set 
			{ 
				if (Has3DModel == true)
					CurrentJob.ModelProjection.SurfaceContourInvalid = value;
			}
		}
		#endregion

		#region public functions
		/// <summary>
		/// Loads all toolbar and menu texts from the localized string table by numeric id. Items
		/// that share an id get the same text: the three Copy items, the three Delete items, the
		/// two Make Coincident items and the two Add Inflection items.
		/// </summary>
		public void LocalizeStrings()
		{
			toolStripButtonShowColors.Text = LocStr.GetLocStr(3665);
			// The designer turns AutoToolTip off, so the tooltip text is set here and matches the
			// button text.
			toolStripButtonShowColors.ToolTipText = LocStr.GetLocStr(3665);

			toolStripButtonShowJumps.Text = LocStr.GetLocStr(732);
			toolStripButtonShowJumps.ToolTipText = LocStr.GetLocStr(732);

			toolStripButtonShowDirection.Text = LocStr.GetLocStr(3379);
			toolStripButtonShowDirection.ToolTipText = LocStr.GetLocStr(3379);

			toolStripButtonArrayPreview.Text = LocStr.GetLocStr(3964);
			toolStripButtonArrayPreview.ToolTipText = LocStr.GetLocStr(3964);

			toolStringLabelNodeScale.Text = LocStr.GetLocStr(4497);

			pasteJobToolStripMenuItem.Text = LocStr.GetLocStr(304);
			runToolStripMenuItem.Text = LocStr.GetLocStr(50);
			runRemotelyToolStripMenuItem.Text = LocStr.GetLocStr(2962);
			snapMarginsToolStripMenuItem.Text = LocStr.GetLocStr(4236);
			resetMarginsToolStripMenuItem.Text = LocStr.GetLocStr(4239);
			setNudgeToolStripMenuItem.Text = LocStr.GetLocStr(4334);
			saveToolStripMenuItem.Text = LocStr.GetLocStr(80);
			saveToLaserSystemToolStripMenuItem.Text = LocStr.GetLocStr(1621);
			closeToolStripMenuItem.Text = LocStr.GetLocStr(103);

			quickMarkToolStripMenuItem.Text = LocStr.GetLocStr(49);
			previewMarkToolStripMenuItem.Text = LocStr.GetLocStr(798);
			cutToolStripMenuItem.Text = LocStr.GetLocStr(302);
			copyObjectToolStripMenuItem.Text = LocStr.GetLocStr(303);
			deleteObjectToolStripMenuItem.Text = LocStr.GetLocStr(84);
			moveToLayerToolStripMenuItem.Text = LocStr.GetLocStr(3410);
			convertToPolylinesToolStripMenuItem.Text = LocStr.GetLocStr(3411);
			combineToolStripMenuItem.Text = LocStr.GetLocStr(3412);
			removeFrameToolStripMenuItem.Text = LocStr.GetLocStr(3949);
			groupToolStripMenuItem.Text = LocStr.GetLocStr(3414);
			ungroupToolStripMenuItem.Text = LocStr.GetLocStr(3950);
			saveProfileToolStripMenuItem.Text = LocStr.GetLocStr(183);
			copyProfileToolStripMenuItem.Text = LocStr.GetLocStr(184);
			pasteProfileToolStripMenuItem.Text = LocStr.GetLocStr(185);
			propertiesToolStripMenuItem.Text = LocStr.GetLocStr(41);
			transformsToolStripMenuItem.Text = LocStr.GetLocStr(4208);

			addLeadInToolStripMenuItem.Text = LocStr.GetLocStr(4465);
			addToolStripMenuItem.Text = LocStr.GetLocStr(32);
			addInflectionToolStripMenuItem2.Text = LocStr.GetLocStr(4463);
			addLeadOutToolStripMenuItem.Text = LocStr.GetLocStr(4466);
			copyToolStripMenuItem.Text = LocStr.GetLocStr(303);
			deleteToolStripMenuItem.Text = LocStr.GetLocStr(84);
			removeLeadInToolStripMenuItem.Text = LocStr.GetLocStr(4484);
			removeLeadOutToolStripMenuItem.Text = LocStr.GetLocStr(4485);
			selectPolylineToolStripMenuItem.Text = LocStr.GetLocStr(3298);
			joinToolStripMenuItem.Text = LocStr.GetLocStr(3443);
			breakApartNodesToolStripMenuItem.Text = LocStr.GetLocStr(3413);
			breakOutNodesToolStripMenuItem.Text = LocStr.GetLocStr(4412);
			reverseCurveToolStripMenuItem.Text = LocStr.GetLocStr(3693);
			makeCoincidentToolStripMenuItem.Text = LocStr.GetLocStr(3687);

			makeInflectionCoincidentToolStripMenuItem.Text = LocStr.GetLocStr(3687);
			addInflectionToolStripMenuItem.Text = LocStr.GetLocStr(4463);
			copyInflectionToolStripMenuItem.Text = LocStr.GetLocStr(303);
			deleteInflectionToolStripMenuItem.Text = LocStr.GetLocStr(84);
		}

		/// <summary>
		/// set up license-controlled buttons, menuitems
		/// </summary>
		void ManageLicenseControlledButtonsAndMenus()
		{
			// Runs from OnCreateControl. It hides the colors button, disables the three toggle
			// buttons until a selection event enables them, and sets item visibility from the
			// product code and license flags. scrollableControl_MouseUp sets several of these
			// Visible values again before each object menu is shown.
			this.toolStripButtonShowColors.Visible = false;
			this.toolStripSeparator2.Visible = false;

			this.toolStripButtonShowJumps.Enabled = false;
			this.toolStripButtonShowDirection.Enabled = false;
			this.toolStripButtonArrayPreview.Enabled = false;

			// The jumps and direction buttons and their separators are hidden only for the
			// HPGLPLotter product code.
			this.toolStripButtonShowJumps.Visible = !(LECLibrary.ProductCode == WinLaseProductCode.HPGLPLotter);
			this.toolStripSeparator3.Visible = !(LECLibrary.ProductCode == WinLaseProductCode.HPGLPLotter);

			this.toolStripButtonShowDirection.Visible = !(LECLibrary.ProductCode == WinLaseProductCode.HPGLPLotter);
			this.toolStripSeparator4.Visible = !(LECLibrary.ProductCode == WinLaseProductCode.HPGLPLotter);

			// The array-preview button follows the library's array-marking flag and has no
			// separator of its own.
			this.toolStripButtonArrayPreview.Visible = LECLibrary.Instance.ArrayMarkingEnabled;

			// context menu items that need changing
			this.convertToPolylinesToolStripMenuItem.Visible = LECLibrary.Instance.VectorNodeEditingEnabled;
			this.combineToolStripMenuItem.Visible = LECLibrary.Instance.VectorNodeEditingEnabled;
			this.removeFrameToolStripMenuItem.Visible = LECLibrary.Instance.VectorNodeEditingEnabled;

			this.groupToolStripMenuItem.Visible = LECLibrary.Instance.GroupingEnabled;
			this.ungroupToolStripMenuItem.Visible = LECLibrary.Instance.GroupingEnabled;
			this.moveToLayerToolStripMenuItem.Visible = LECLibrary.Instance.LayersEnabled;
			// The separator before convert/combine appears when at least one of the three optional
			// feature groups below it is enabled.
			this.toolStripMenuItem2.Visible = LECLibrary.Instance.VectorNodeEditingEnabled ||
											  LECLibrary.Instance.GroupingEnabled ||
											  LECLibrary.Instance.LayersEnabled;

			// The three profile items and their separator follow the profile-management flag
			// together.
			this.saveProfileToolStripMenuItem.Visible = LECLibrary.Instance.ProfileManagementEnabled;
			this.copyProfileToolStripMenuItem.Visible = LECLibrary.Instance.ProfileManagementEnabled;
			this.pasteProfileToolStripMenuItem.Visible = LECLibrary.Instance.ProfileManagementEnabled;
			this.toolStripMenuItem1.Visible = LECLibrary.Instance.ProfileManagementEnabled;

			// The lead-in and lead-out add and remove items follow the inflection-node editing
			// flag.
			this.addLeadInToolStripMenuItem.Visible = LECLibrary.Instance.InflectionNodeEditingEnabled;
			this.addLeadOutToolStripMenuItem.Visible = LECLibrary.Instance.InflectionNodeEditingEnabled;
			this.removeLeadInToolStripMenuItem.Visible = LECLibrary.Instance.InflectionNodeEditingEnabled;
			this.removeLeadOutToolStripMenuItem.Visible = LECLibrary.Instance.InflectionNodeEditingEnabled;
		}

		/// <summary>
		/// The four zoom commands only forward to the job and do nothing while no job is open.
		/// </summary>
		public void ZoomFull()
		{
			// if there isn't a current job, then we've got nothing to update, so bail out.
			if (this.currentJob == null)
				return;

			this.currentJob.ZoomFull();
		}

		public void ZoomOut()
		{
			// if there isn't a current job, then we've got nothing to update, so bail out.
			if (this.currentJob == null)
				return;

			this.currentJob.ZoomOut();
		}

		public void ZoomObjects()
		{
			// if there isn't a current job, then we've got nothing to update, so bail out.
			if (this.currentJob == null)
				return;

			this.currentJob.ZoomObjects();
		}

		public void ZoomSelection()
		{
			// if there isn't a current job, then we've got nothing to update, so bail out.
			if (this.currentJob == null)
				return;

			this.currentJob.ZoomSelection();
		}

		/// <summary>
		/// Undo is applied to the job, announced to the library as OnJobUndo, and then the canvas
		/// is repainted. Redo follows the same sequence.
		/// </summary>
		public void Undo()
		{
			this.currentJob.Undo_Redo(LECJobEventType.OnJobUndo);

			LECLibrary.Instance.ManagedJobEvent(this, new LECJobEventArgs(LECJobEventType.OnJobUndo, new LECJob[] { currentJob }));

			this.scrollableControl.Invalidate();
		}

		public void Redo()
		{
			this.currentJob.Undo_Redo(LECJobEventType.OnJobRedo);

			LECLibrary.Instance.ManagedJobEvent(this, new LECJobEventArgs(LECJobEventType.OnJobRedo, new LECJob[] { currentJob }));

			this.scrollableControl.Invalidate();
		}

		/// <summary>
		/// One answer from a missing-resource prompt: the name the job asked for and what to use
		/// instead. An empty replacement records that the user chose to go on without that file.
		/// </summary>
		private class MissingResourceRecord
		{
			public string missingResource;
			public string replacementResource;

			public MissingResourceRecord(string missingResource, string replacmentResource)
			{
				this.missingResource = missingResource;
				this.replacementResource = replacmentResource;
			}
		}

		/// <summary>
		/// Remember earlier answers so a resource referenced several times in one job is asked
		/// about once. Both lists are cleared when the JobLoadWarningPresent_24 event arrives.
		/// </summary>
		private List<MissingResourceRecord> missingFileList = new List<MissingResourceRecord>();
		private List<MissingResourceRecord> missingFontList = new List<MissingResourceRecord>();

		/// <summary>
		/// Creates an empty job through the library and connects it to the canvas. It then
		/// collapses the 3D panel, restores the toolbar toggles, announces the job, shows it in the
		/// inspector and pushes its properties. It returns lec_response_only_one_job if a job is
		/// already open.
		/// </summary>
		public LECResponse NewJob(string jobTitle)
		{
			if (this.currentJob != null)
				return LECDefinitions.LECResponse.lec_response_only_one_job;

			// The library fills currentJob through the ref argument. On failure the error is
			// returned before any wiring.
			LECResponse resp = LECLibrary.Instance.NewJob(jobTitle, ref this.currentJob);
			if (resp != LECResponse.lec_response_ok)
				return resp;

			this.currentJob.ContainingControl = this;
			// The drawing setup runs in this order: surface, surface color, matrices, then
			// zoom-to-fit.
			this.currentJob.SetDrawingSurface(this.scrollableControl, this.scrollableControl.CreateGraphics(), this.scrollableControl.ClientRectangle, true);
			this.currentJob.ApplyDrawingSurfaceColor();
			this.currentJob.UpdateDrawingMatrices();
			this.currentJob.ZoomFull();

			// A new job has no model, so the second panel is collapsed and hidden.
			this.splitContainer.Panel2Collapsed = true;
			this.splitContainer.Panel2.Hide();

			// Drawing modes are restored after the surface exists, because RestoreDrawingModes
			// writes to currentJob.
			this.RestoreDrawingModes();

			// notify LECLibrary that a new job has been opened
			LECLibrary.Instance.ManagedJobEvent(this, new LECJobEventArgs(LECJobEventType.OnJobOpened, new LECJob[] { currentJob }));

			// refresh the Inspector.
			LECLibrary.Instance.PropertyInspectorBrowseObjects(this, new object[] { this.currentJob });
			this.currentJob.ManageBrowsableProps(new CalriNo.MarkerLib.NET.LECPropertyEventArgs(new object[] { this.currentJob }));

			// URS_AllButMarkable is the undo category passed when a job is first pushed after
			// opening.
			resp = LECLibrary.Instance.SetJobProps(this.currentJob, UndoRedoState.URS_AllButMarkable);
			if (resp != LECResponse.lec_response_ok)
				return resp;

			this.jobPath = "";

			this.setNodeScaleVisibility(CurrentJob.MousePointerMode == MouseMode.NodeEdit);
			this.scrollableControl.Invalidate();

			return LECResponse.lec_response_ok;
		}

		/// <summary>
		/// Loads a job file through the library and wires it up in the same way as NewJob. It also
		/// opens the 3D viewer when the job names an STL source, synchronizes selection and mouse
		/// mode, and records the path only after every step has succeeded.
		/// </summary>
		public LECResponse LoadJobFromFile(string jobPath)
		{
			if (this.currentJob != null)
				return LECDefinitions.LECResponse.lec_response_only_one_job;

			LECResponse resp = LECLibrary.Instance.LoadJobFromFile(jobPath, ref this.currentJob);
			if (resp != LECResponse.lec_response_ok)
				return resp;

			this.currentJob.ContainingControl = this;
			bool isPreview = false;
			// The extension test is case-insensitive, so ".DAT" and ".Wlj" also count. These files
			// get a light gray background, a white canvas and a true preview flag for the drawing
			// surface.
			if ((System.IO.Path.GetExtension(jobPath).ToLower().Equals(".dat")) || (System.IO.Path.GetExtension(jobPath).ToLower().Equals(".wlj")))
			{
				isPreview = true;
				currentJob.BackgroundColor = Color.LightGray;
				currentJob.CanvasColor = Color.White;
			}
			this.currentJob.SetDrawingSurface(this.scrollableControl, this.scrollableControl.CreateGraphics(), this.scrollableControl.ClientRectangle, isPreview);
			this.currentJob.ApplyDrawingSurfaceColor();
			this.currentJob.UpdateDrawingMatrices();

			// The STL step runs before the opened event is posted. If the model cannot be shown,
			// its error is returned and the job is never announced.
			resp = this.LoadSTLFromJob();
			if (resp != LECResponse.lec_response_ok)
				return resp;

			// restore the drawing modes from user preferences
			this.RestoreDrawingModes();

			// notify LECLibrary that a new job has been opened
			LECLibrary.Instance.ManagedJobEvent(this, new LECJobEventArgs(LECJobEventType.OnJobOpened, new LECJob[] { this.currentJob }));

			// refresh the Inspector.
			LECLibrary.Instance.PropertyInspectorBrowseObjects(this, new object[] { this.currentJob });
			this.currentJob.ManageBrowsableProps(new CalriNo.MarkerLib.NET.LECPropertyEventArgs(new object[] { this.currentJob }));

			// do selection synch
			this.currentJob.SynchronizeSelectedObjectsWithSelectedObjectList();

			// Setting the mode the job already has re-applies that mode's handling to the freshly
			// loaded job.
			this.currentJob.SetMousePointerMode(this.currentJob.MousePointerMode);  // sets proper mouse modes for job

			resp = LECLibrary.Instance.SetJobProps(this.currentJob, LECDefinitions.UndoRedoState.URS_AllButMarkable);
			if (resp != LECResponse.lec_response_ok)
				return resp;

			this.currentJob.ObjectsInvalid = false;

			this.splitContainer.Refresh();

			setNodeScaleVisibility(CurrentJob.MousePointerMode == MouseMode.NodeEdit);

			this.jobPath = jobPath;

			return LECResponse.lec_response_ok;
		}

		/// <summary>
		/// Writes the current job to a file. When a 3D model is shown, the viewer's camera matrix
		/// is first stored in the job's projection and pushed, so the file keeps the current view.
		/// After a successful write it updates the job's name, path and dirty flag and posts
		/// OnJobSaved.
		/// </summary>
		public LECResponse SaveJobToFile(string jobPath)
		{
			// if there isn't a current job, then we've got nothing to save, so bail out.
			if (this.currentJob == null)
				return LECResponse.lec_response_cannot_save_without_job;

			LECResponse resp = LECResponse.lec_response_ok;
			// The matrix bytes are copied into ModelProjection.ViewMatrixBytes and pushed with
			// URS_ModelViewMatrix before the save call writes the job.
			if (Has3DModel == true)
			{
				LensConfig currentLens = CurrentJob.CurrentLens;
				GetModelViewMatrixBytes();
				LECLibrary.Instance.SetJobProps(CurrentJob, UndoRedoState.URS_ModelViewMatrix);
			}

			resp = LECLibrary.Instance.SaveJobToFile(jobPath, this.currentJob);
			if (resp != LECResponse.lec_response_ok)
				return resp;

			// Job name and path are updated only after the write succeeds. For example,
			// "jobs/part1.job" gives the name "part1.job".
			this.jobPath = jobPath;

			// post a save event to LECLibrary
			CurrentJob.Name = Path.GetFileName(jobPath);
			CurrentJob.FilePath = jobPath;
			CurrentJob.Dirty = false;
			LECLibrary.Instance.ManagedJobEvent(this, new LECJobEventArgs(LECJobEventType.OnJobSaved, new LECJob[] { this.currentJob }));
			return LECResponse.lec_response_ok;
		}

		public LECResponse SaveJobToDeviceFile(string jobPath, string deviceID)
		{
			return LECResponse.lec_response_ok;
		}

		/// <summary>
		/// Closes the job in a fixed order: library close, a closing event while the job still
		/// exists, dispose, clear the field, repaint, a closed event, then an empty inspector. The
		/// library's close response is returned even when it is not ok, after the job has already
		/// been disposed.
		/// </summary>
		public LECResponse CloseJob()
		{
			if (this.currentJob == null)
				return LECResponse.lec_response_cannot_save_without_job;

			LECResponse resp = LECLibrary.Instance.CloseJob(this.currentJob);
			// post a CloseEvent to LECLibrary
			LECLibrary.Instance.ManagedJobEvent(this, new LECJobEventArgs(LECJobEventType.OnJobClosing, new LECJob[] { this.currentJob }));

			// currentJob is cleared right after dispose, so every later handler sees no job and
			// returns early.
			this.currentJob.Dispose();
			this.currentJob = null;

			this.scrollableControl.Refresh();

			// post a ClosedEvent to LECLibrary
			LECLibrary.Instance.ManagedJobEvent(this, new LECJobEventArgs(LECJobEventType.OnJobClosed, new LECJob[1]));

			// remove the browse item from the Inspector
			LECLibrary.Instance.PropertyInspectorBrowseObjects(this, null);
			return resp;
		}

		/// <summary>
		/// Adds a new object of the given native kind. It first leaves node or inflection edit mode
		/// for Arrow mode, and pushes an addition undo step only when the job actually created the
		/// object. It returns null when there is no job.
		/// </summary>
		public LECBase Add(NativeObjID objID)
		{
			if (this.currentJob == null)
				return null;

			if ((currentJob.MousePointerMode == MouseMode.NodeEdit) || (currentJob.MousePointerMode == MouseMode.InflectionEdit))
				currentJob.SetMousePointerMode(MouseMode.Arrow);

			LECBase newObject = currentJob.AddObject(objID);
			if (newObject != null)
			{
				// do job update
				LECLibrary.Instance.SetJobProps(this.currentJob, UndoRedoState.URS_Addition);
			}

			return newObject;
		}

		/// <summary>
		/// Queries the file for its format and suggested units, then imports it as a bitmap or as
		/// vector graphics. Like Add, it leaves node modes first. An addition undo step is pushed
		/// only when the import succeeds.
		/// </summary>
		public LECResponse Import(string fileName, out string errorString)
		{
			// need to know what the file is before we can add it.  First, see what kind of element this is.
			GraphicFileFormat format = GraphicFileFormat.Unknown;
			FileMeasurementUnits suggestedUnits = FileMeasurementUnits.Millimeters;
			string shortName = string.Empty;
			// The file is examined before the mouse mode changes, so an unreadable file returns
			// without touching the job.
			LECResponse resp = CurrentJob.GetGraphicFileInfo(fileName, out shortName, out format, out suggestedUnits, out errorString);
			if (resp != LECResponse.lec_response_ok)
				return resp;

			if (currentJob.MousePointerMode == MouseMode.NodeEdit || currentJob.MousePointerMode == MouseMode.InflectionEdit)
				currentJob.SetMousePointerMode(MouseMode.Arrow);

			// Only RasterImage goes to the bitmap importer. Every other format, including Unknown,
			// goes to the vector importer with the suggested units.
			if (format == GraphicFileFormat.RasterImage)
				resp = currentJob.ImportBitmap(fileName, out errorString);
			else
				resp = currentJob.ImportVectorGraphic(fileName, shortName, suggestedUnits, format, out errorString);

			if (resp == LECResponse.lec_response_ok)
			{
				// do job update
				LECLibrary.Instance.SetJobProps(this.currentJob, UndoRedoState.URS_Addition);
			}

			return resp;
		}

		/// <summary>
		/// Selects every object by broadcasting an OnSelect event and showing all objects in the
		/// inspector. It does nothing with no job or an empty job.
		/// </summary>
		public void SelectAll()
		{
			if (this.currentJob == null)
				return;

			if (this.currentJob.ObjectList.Count == 0)
				return;

			object[] objArray = this.currentJob.ObjectList.ToArray();
			// The job itself is passed as sender, not this control. So the sender != this test in
			// the OnSelect branch of Invoke_OnManagedJobEvent lets the selection through when the
			// event arrives there.
			LECLibrary.Instance.ManagedJobEvent(this.currentJob, new LECJobEventArgs(LECJobEventType.OnSelect, objArray, this.currentJob));
			LECLibrary.Instance.PropertyInspectorBrowseObjects(this, objArray);
		}

		/// <summary>
		/// Centres the selection after leaving node modes, recorded as a position change. It does
		/// nothing when nothing is selected.
		/// </summary>
		public void CenterSelected()
		{
			if (this.currentJob == null)
				return;

			if (this.currentJob.SelectedObjectList.Count == 0)
				return;

			if ((currentJob.MousePointerMode == MouseMode.NodeEdit) || (currentJob.MousePointerMode == MouseMode.InflectionEdit))
				currentJob.SetMousePointerMode(MouseMode.Arrow);

			this.currentJob.CenterSelected();
			// do job update
			LECLibrary.Instance.SetJobProps(this.currentJob, UndoRedoState.URS_Position);
		}

		/// <summary>
		/// Each of these selection commands calls the job operation and then pushes the job with an
		/// undo category that names the edit. These methods do not check for a missing job.
		/// </summary>
		public void ConvertSelectedToPolylines()
		{
			this.currentJob.ConvertSelectedToPolylines();
			// do job update
			LECLibrary.Instance.SetJobProps(this.currentJob, UndoRedoState.URS_ConvertToPolylines);
		}

		public void CombineSelected()
		{
			this.currentJob.CombineSelected();
			// do job update
			LECLibrary.Instance.SetJobProps(this.currentJob, UndoRedoState.URS_Boolean);
		}

		public void BreakApartFrameFromSelected()
		{
			this.currentJob.BreakApartFrameFromSelected();
			// do job update
			LECLibrary.Instance.SetJobProps(this.currentJob, UndoRedoState.URS_BreakApart);
		}

		public void GroupSelected()
		{
			this.currentJob.GroupSelected();
			// do job update
			LECLibrary.Instance.SetJobProps(this.currentJob, UndoRedoState.URS_Group);
		}

		public void UngroupSelected()
		{
			this.currentJob.UngroupSelected();
			// do job update
			LECLibrary.Instance.SetJobProps(this.currentJob, UndoRedoState.URS_Ungroup);
		}

		/// <summary>
		/// Called from the per-layer items built by PopulateAvailableLayers. The layer move is
		/// recorded under URS_Transformation.
		/// </summary>
		public void MoveSelectedToLayer(Layer l)
		{
			this.currentJob.MoveSelectedToLayer(l);
			// do job update
			LECLibrary.Instance.SetJobProps(this.currentJob, UndoRedoState.URS_Transformation);
		}

		/// <summary>
		/// Also called when another sender posts OnObjectDelete for this job.
		/// </summary>
		public void RemoveSelectedObjects()
		{
			if (this.currentJob == null)
				return;

			this.currentJob.DeleteSelected();
			// do job update
			LECLibrary.Instance.SetJobProps(this.currentJob, UndoRedoState.URS_Deletion);
		}

		/// <summary>
		/// Font, justification, bold and italic changes go straight to the job, without a
		/// SetJobProps call here.
		/// </summary>
		public void SetSelectedFont(string faceName)
		{
			if (this.currentJob == null)
				return;

			this.currentJob.SetSelectedFont(faceName);
		}

		public void SetSelectedJustify(SimpleJustification justification)
		{
			if (this.currentJob == null)
				return;

			this.currentJob.SetSelectedJustificatilon(justification);
		}

		public void ToggleBold()
		{
			if (this.currentJob == null)
				return;

			this.currentJob.ToggleBold();
		}

		public void ToggleItalix()
		{
			if (this.currentJob == null)
				return;

			this.currentJob.ToggleItalix();
		}

		/// <summary>
		/// Used from outside the control. It does the same as the snap-margins menu item, recorded
		/// under URS_Margins.
		/// </summary>
		internal void SnapMargins()
		{
			currentJob.SnapMargins();
			LECLibrary.Instance.SetJobProps(this.currentJob, UndoRedoState.URS_Margins);
		}


		internal void ResetMargins()
		{
			currentJob.ResetMargins();
			LECLibrary.Instance.SetJobProps(this.currentJob, UndoRedoState.URS_Margins);
		}

		// remote API functions
		public LECResponse RemoteAPIAssignJob(ulong jobRef, string jobName)
		{
			// Binds the job named by a remote-API reference to this control and wires it the way a
			// load does. Unlike LoadJobFromFile there is no single-job check, no drawing-mode
			// restore and no property push.
			LECResponse resp = LECLibrary.Instance.RemoteAPIAssignJob(jobRef, jobName, ref this.currentJob);
			if (resp != LECResponse.lec_response_ok)
				return resp;

			this.currentJob.ContainingControl = this;
			this.currentJob.SetDrawingSurface(this.scrollableControl, this.scrollableControl.CreateGraphics(), this.scrollableControl.ClientRectangle, true);
			this.currentJob.ApplyDrawingSurfaceColor();
			this.currentJob.UpdateDrawingMatrices();

			resp = this.LoadSTLFromJob();
			if (resp != LECResponse.lec_response_ok)
				return resp;

			// notify LECLibrary that a new job has been opened
			LECLibrary.Instance.ManagedJobEvent(this, new LECJobEventArgs(LECJobEventType.OnJobOpened, new LECJob[] { this.currentJob }));

			// refresh the Inspector.
			LECLibrary.Instance.PropertyInspectorBrowseObjects(this, new object[] { this.currentJob });
			this.currentJob.ManageBrowsableProps(new CalriNo.MarkerLib.NET.LECPropertyEventArgs(new object[] { this.currentJob }));

			splitContainer.Refresh();

			setNodeScaleVisibility(CurrentJob.MousePointerMode == MouseMode.NodeEdit);

			return LECResponse.lec_response_ok;
		}

		/// <summary>
		/// Writes no file itself. It only records the path, renames the job, clears its dirty flag
		/// and posts OnJobSaved.
		/// </summary>
		internal LECResponse RemoteAPISaveJob(string jobPath)
		{
			this.jobPath = jobPath;

			// post a save event to LECLibrary
			CurrentJob.Name = Path.GetFileName(jobPath);
			CurrentJob.FilePath = jobPath;
			CurrentJob.Dirty = false;
			LECLibrary.Instance.ManagedJobEvent(this, new LECJobEventArgs(LECJobEventType.OnJobSaved, new LECJob[] { this.currentJob }));
			return LECResponse.lec_response_ok;
		}

		/// <summary>
		/// The library resolves the remote reference to an object, and the job adds it. The
		/// addition undo step is pushed only when the job returns the added object. The method
		/// reports ok in both cases once the library lookup has succeeded.
		/// </summary>
		internal LECResponse RemoteAPIAddObject(ulong objRef, string objName)
		{
			LECBase newObj = null;
			LECResponse resp = LECLibrary.Instance.RemoteAPIAddObject(this.currentJob, objRef, ref newObj);
			if (resp != LECResponse.lec_response_ok)
				return resp;

			LECBase addedObject = currentJob.RemoteAPIAddObject(newObj);
			if (addedObject != null)
				LECLibrary.Instance.SetJobProps(this.currentJob, UndoRedoState.URS_Addition);

			return LECResponse.lec_response_ok;
		}

		/// <summary>
		/// Looks the object up by its remote reference. An unknown reference returns
		/// lec_response_invalid_object_ref without touching the job.
		/// </summary>
		internal LECResponse RemoteAPIRefreshObject(ulong objRef, string objName)
		{
			LECBase refObj = this.currentJob.GetObjectByRef(objRef);
			if (refObj == null)
				return LECResponse.lec_response_invalid_object_ref;

			this.currentJob.RemoteAPIRefreshObject(refObj);
			LECLibrary.Instance.SetJobProps(this.currentJob, UndoRedoState.URS_Transformation);

			return LECResponse.lec_response_ok;
		}

		/// <summary>
		/// Refreshes every object in the job and pushes a single transformation step for the whole
		/// batch.
		/// </summary>
		internal LECResponse RemoteAPIRefreshAllObjects(string objName)
		{
			foreach (LECBase obj in currentJob.ObjectList)
				currentJob.RemoteAPIRefreshObject(obj);

			LECLibrary.Instance.SetJobProps(this.currentJob, UndoRedoState.URS_Transformation);

			return LECResponse.lec_response_ok;
		}

		/// <summary>
		/// Same lookup rule as RemoteAPIRefreshObject, followed by a deletion undo step.
		/// </summary>
		internal LECResponse RemoteAPIDeleteObject(ulong objRef, string objName)
		{
			LECBase refObj = this.currentJob.GetObjectByRef(objRef);
			if (refObj == null)
				return LECResponse.lec_response_invalid_object_ref;

			this.currentJob.RemoteAPIDeleteObject(refObj);
			LECLibrary.Instance.SetJobProps(this.currentJob, UndoRedoState.URS_Deletion);

			return LECResponse.lec_response_ok;
		}
		#endregion

		#region internal functions

		/// <summary>
		/// Opens the viewer if needed, fetches the job's STL, and loads it using the saved
		/// view-matrix bytes. It then reads the resulting workpiece placement back into the job's
		/// projection and refreshes the projection display.
		/// </summary>
		internal LECResponse LoadSTL()
		{
			LECResponse resp = OpenModelViewer();
			// DoEvents processes the window messages already queued after the viewer was added,
			// before the result is checked.
			Application.DoEvents();
			if (resp != LECResponse.lec_response_ok)
				return resp;

			STL.CStl theSTL = null;

			resp = currentJob.ModelProjection.GetCStl(ref theSTL);
			if (resp != LECResponse.lec_response_ok)
				return resp;
			// UseBytes positions the camera from the bytes stored in the job, whereas
			// OnModelProjectionPropertyChange keeps the current camera.
			resp = modelViewer.LoadCStl(ref theSTL, currentJob.ModelProjection, ModelViewer.ViewMatrixMode.UseBytes);
			if (resp != LECResponse.lec_response_ok)
				return resp;

			// The model viewer has been populated with an STL file and positioned
			// We can now read the position of the model so the projection information
			// can be saved to the Job.
			GetModelMatrices();
			// The refresh comes after GetModelMatrices, so it uses the placement just written into
			// the projection.
			modelViewer.RefreshProjectionModel(CurrentJob.ModelProjection);
			return LECResponse.lec_response_ok;
		}

		/// <summary>
		/// A job whose STL source is None keeps the 3D panel collapsed and counts as success. If
		/// loading fails, the panel is collapsed and the error is returned.
		/// </summary>
		internal LECResponse LoadSTLFromJob()
		{
			if (currentJob.ModelProjection.STLSource == STLType.None)
			{
				splitContainer.Panel2Collapsed = true;
				splitContainer.Panel2.Hide();
				return LECResponse.lec_response_ok;
			}

			LECResponse resp = this.LoadSTL();
			if (resp != LECResponse.lec_response_ok)
			{
				splitContainer.Panel2Collapsed = true;
				splitContainer.Panel2.Hide();
				return resp;
			}

			return LECResponse.lec_response_ok;
		}

		/// <summary>
		/// Creates the 3D viewer once. A second call returns ok at once. A missing 3D license bit
		/// returns lec_response_too_few_licenses before anything is created.
		/// </summary>
		private LECResponse OpenModelViewer()
		{
			if (modelViewer != null)
				return LECDefinitions.LECResponse.lec_response_ok;

			// License check for 3D Capability
			if ((LECLibrary.License & LecLicenseKey.feature3D) == 0)
				return LECResponse.lec_response_too_few_licenses;

			modelViewer = new ModelViewer();
			modelViewer.BackColor = Color.White;
			modelViewer.Dock = System.Windows.Forms.DockStyle.Fill;
			modelViewer.Location = new System.Drawing.Point(0, 0);
			// These viewer events route preview, XML export, drag and render-result notifications
			// back into this control.
			modelViewer.Preview_Click += new EventHandler(ModelViewer_Preview_Click);
			modelViewer.CreateXML_Click += new EventHandler(ModelViewer_CreateXML_Click);
			modelViewer.LPC_Mouse_Down += new EventHandler(ModelViewer_LPC_Mouse_Down);
			modelViewer.LPC_Mouse_Move += new EventHandler(ModelViewer_LPC_Mouse_Move);
			modelViewer.LPC_Mouse_Up += new EventHandler(ModelViewer_LPC_Mouse_Up);
			modelViewer.On_LPC_Result += new EventHandler(ModelViewer_On_LPC_Result);
			modelViewer.TabIndex = 0;
			modelViewer.LocalizeStrings();
			splitContainer.Panel2.Controls.Add(modelViewer);

			// The split position comes from the job's stored percentage of the container width.
			// For example, 40 percent of 686 pixels gives (40 * 686) / 100 = 274 in integer
			// arithmetic.
			splitContainer.SplitterDistance = (currentJob.SplitViewPercent * splitContainer.Size.Width) / 100;
			splitContainer.Panel2Collapsed = false;
			// Both calls test modelViewer, so they must follow its assignment above to have any
			// effect.
			SetThreeAxisDeflectionSystem();
			SetModelViewerViewOptions();
			return LECDefinitions.LECResponse.lec_response_ok;
		}

		/// <summary>
		/// Removes the viewer from the panel, collapses the panel, detaches the viewer's handlers,
		/// disposes it and clears the field, which makes Has3DModel false.
		/// </summary>
		public void CloseModelViewer()
		{
			if (modelViewer == null)
				return;

			splitContainer.Panel2.Controls.Remove(modelViewer);
			splitContainer.Panel2Collapsed = true;
			splitContainer.Panel2.Hide();

			// Handlers are detached before Dispose so the disposed viewer keeps no references back
			// to this control.
			this.modelViewer.Preview_Click -= new System.EventHandler(this.ModelViewer_Preview_Click);
			this.modelViewer.CreateXML_Click -= new System.EventHandler(this.ModelViewer_CreateXML_Click);
			this.modelViewer.LPC_Mouse_Down -= new System.EventHandler(this.ModelViewer_LPC_Mouse_Down);
			this.modelViewer.LPC_Mouse_Move -= new System.EventHandler(this.ModelViewer_LPC_Mouse_Move);
			this.modelViewer.LPC_Mouse_Up -= new System.EventHandler(this.ModelViewer_LPC_Mouse_Up);
			this.modelViewer.Dispose();
			this.modelViewer = null;
		}

		/// <summary>
		/// Builds a deflection model that fits the current lens's focus type and gives it to the
		/// viewer. Three-axis and the f-theta family receive lens geometry and mirror limits, and
		/// any other type gets a default model with no values copied.
		/// </summary>
		public void SetThreeAxisDeflectionSystem()
		{
			if (modelViewer == null)
				return;

			if (CurrentJob.CurrentLens.LensFocusType == LensSystemType.ThreeAxis)
			{
				deflectionSystem = new DeflectionSystemLib.CDeflectionSystem();

				// Lengths from the lens are divided by 1000 and angles are copied unchanged. For
				// example, a mirror separation of 12 becomes 0.012.
				deflectionSystem.mirrorDistance = CurrentJob.CurrentLens.XYMirrorSeparation / 1000d;
				deflectionSystem.yRadius = CurrentJob.CurrentLens.YMirrorToTargetDistance / 1000d;
				deflectionSystem.lensMirrorDistance = CurrentJob.CurrentLens.ObjectiveToXMirrorDistance / 1000d;
				deflectionSystem.focalLength = CurrentJob.CurrentLens.ObjectiveFocalLength / 1000d;
				deflectionSystem.lensShiftMin = CurrentJob.CurrentLens.TranslatorShiftMin / 1000d;
				deflectionSystem.lensShiftMax = CurrentJob.CurrentLens.TranslatorShiftMax / 1000d;
				deflectionSystem.mirror_x_Min = CurrentJob.CurrentLens.XMirrorMinAngle;
				deflectionSystem.mirror_x_Max = CurrentJob.CurrentLens.XMirrorMaxAngle;
				deflectionSystem.mirror_y_Min = CurrentJob.CurrentLens.YMirrorMinAngle;
				deflectionSystem.mirror_y_Max = CurrentJob.CurrentLens.YMirrorMaxAngle;
			}
			else if ((CurrentJob.CurrentLens.LensFocusType == LensSystemType.FTheta)
				|| (CurrentJob.CurrentLens.LensFocusType == LensSystemType.Hybrid)
				|| (CurrentJob.CurrentLens.LensFocusType == LensSystemType.Iris)
				|| (CurrentJob.CurrentLens.LensFocusType == LensSystemType.SphericalHurryScurry))
			{
				// The f-theta family uses a different model class and fills focusShiftMin/Max from
				// the translator shift range, where the three-axis branch fills lensShiftMin/Max.
				deflectionSystem = new FThetaDeflectionSystemLib.CFThetaDeflectionSystem();

				deflectionSystem.mirrorDistance = CurrentJob.CurrentLens.XYMirrorSeparation / 1000d;
				deflectionSystem.yRadius = CurrentJob.CurrentLens.YMirrorToTargetDistance / 1000d;
				deflectionSystem.lensMirrorDistance = CurrentJob.CurrentLens.ObjectiveToXMirrorDistance / 1000d;
				deflectionSystem.focalLength = CurrentJob.CurrentLens.ObjectiveFocalLength / 1000d;
				deflectionSystem.focusShiftMin = CurrentJob.CurrentLens.TranslatorShiftMin / 1000d;
				deflectionSystem.focusShiftMax = CurrentJob.CurrentLens.TranslatorShiftMax / 1000d;
				deflectionSystem.mirror_x_Min = CurrentJob.CurrentLens.XMirrorMinAngle;
				deflectionSystem.mirror_x_Max = CurrentJob.CurrentLens.XMirrorMaxAngle;
				deflectionSystem.mirror_y_Min = CurrentJob.CurrentLens.YMirrorMinAngle;
				deflectionSystem.mirror_y_Max = CurrentJob.CurrentLens.YMirrorMaxAngle;
			}
			else
				deflectionSystem = new DeflectionSystemLib.CDeflectionSystem();

			// The projection is refreshed after the swap so the display uses the new deflection
			// model.
			modelViewer.SetDeflectionSystem(deflectionSystem);
			modelViewer.RefreshProjectionModel(CurrentJob.ModelProjection);
		}

		/// <summary>
		/// Most of the viewer colors are fixed here. Only the projected line color, canvas,
		/// workpiece and workspace colors come from the job, so this is re-run when the inspector
		/// changes a job color or boolean.
		/// </summary>
		public void SetModelViewerViewOptions()
		{
			if (modelViewer == null || currentJob == null)
				return;

			modelViewer.PatternJumpToColor = Color.Blue;
			modelViewer.PatternJumpToPointColor = Color.White;
			modelViewer.PatternLineToPointColor = Color.White;
			modelViewer.PatternMoveToColor = Color.Blue;
			modelViewer.PatternMoveToPointColor = Color.White;
			modelViewer.ProjectedNormalColor = Color.White;
			modelViewer.ProjectedErrorNormalColor = Color.White;
			modelViewer.ProjectedJumpToColor = Color.White;
			modelViewer.ProjectedJumpToPointColor = Color.White;
			modelViewer.ProjectedLineToColor = currentJob.ProjectedLineToColor;
			modelViewer.ProjectedLineToPointColor = Color.White;
			modelViewer.ProjectedMoveToColor = Color.Orange;
			modelViewer.ProjectedMoveToPointColor = Color.White;
			modelViewer.ProjectedErrorLineColor = Color.Red;
			modelViewer.PatternGridColor = Color.White;
			modelViewer.ProjectedErrorPointColor = Color.Red;
			modelViewer.ProjectedGridColor = Color.Green;
			modelViewer.CanvasColor = currentJob.BackgroundColor;
			modelViewer.WorkpieceColor = currentJob.SurfaceContourColor;
			modelViewer.WorkspaceColor = currentJob.WorkingVolumeColor;
		}

		/// <summary>
		/// Copies the viewer's camera state into the projection so it can be saved with the job and
		/// used again by LoadSTL.
		/// </summary>
		private void GetModelViewMatrixBytes()
		{
			if (modelViewer == null)
				return;

			CurrentJob.ModelProjection.ViewMatrixBytes = modelViewer.GetViewMatrixBytes();
		}

		/// <summary>
		/// Reads the workpiece bounding box, offset and rotation from the viewer and writes them
		/// into the job's projection. Lengths are multiplied by 1000, the inverse of the division
		/// in SetThreeAxisDeflectionSystem.
		/// </summary>
		private void GetModelMatrices()
		{
			if (modelViewer == null)
				return;

			STL.CBoundingBox bb = modelViewer.GetWorkpieceBB();
			double xOffset;
			double yOffset;
			double zOffset;
			double xRotation;
			double yRotation;
			double zRotation = 0;
			modelViewer.GetWorkpieceMatrix(out xOffset, out yOffset, out zOffset, out xRotation, out yRotation, out zRotation);
			// For example, a box top of 0.025 in viewer units becomes top = 25. The three
			// rotations are copied without scaling.
			CurrentJob.ModelProjection.top = (bb.max.Z) * 1000;
			CurrentJob.ModelProjection.bottom = (bb.min.Z) * 1000;
			CurrentJob.ModelProjection.front = (bb.min.Y) * 1000;
			CurrentJob.ModelProjection.back = (bb.max.Y) * 1000;
			CurrentJob.ModelProjection.left = (bb.min.X) * 1000;
			CurrentJob.ModelProjection.right = (bb.max.X) * 1000;
			CurrentJob.ModelProjection.XLocation = xOffset * 1000;
			CurrentJob.ModelProjection.YLocation = yOffset * 1000;
			CurrentJob.ModelProjection.ZLocation = zOffset * 1000;
			CurrentJob.ModelProjection.Roll = xRotation;
			CurrentJob.ModelProjection.Pitch = yRotation;
			CurrentJob.ModelProjection.Yaw = zRotation;
			// The two mirror distances are copied from the lens unchanged, with no scaling.
			CurrentJob.ModelProjection.yMirrorToFocusDistance = CurrentJob.CurrentLens.YMirrorToTargetDistance;
			CurrentJob.ModelProjection.yMirrorToHousingDistance = CurrentJob.CurrentLens.YMirrorToHousingDistance;
		}

		/// <summary>
		/// Provides the lens and a ready-to-send correction table. With a 3D model the table is
		/// built from the projected grid and the lens is switched to contour mode. Otherwise the
		/// lens's vendor table file is loaded. The lens is returned only when every step succeeds.
		/// </summary>
		public LECResponse GetActiveLensAndTableBytes(ref LensConfig lens, ref BaseCorrTable table)
		{
			LECResponse resp = LECResponse.lec_response_ok;
			if (Has3DModel == true)
			{
				resp = this.Build3DTable(false, ref table);
				if (resp != LECResponse.lec_response_ok)
					return resp;
				// The contour table and config file names both come from a legalized version of
				// the projection name, with ".bin" and "_config.xml" appended.
				string name = fileutil.ConvertToLegalFTPName(CurrentJob.ModelProjection.Name);
				CurrentJob.CurrentLens.ContourCorrTablePath = name + ".bin";
				CurrentJob.CurrentLens.ContourCurrentFilePath = name + "_config.xml";
				CurrentJob.CurrentLens.IsContour = true;
				SurfaceContourInvalid = false;
			}
			else
			{
				// 2D path: the table type is chosen by the file extension under the library's
				// table folder. An extension with no table type gives a null instance, which is
				// reported as lec_response_cannot_allocate_mark_list.
				string correctionTablePath = System.IO.Path.Combine(LECLibrary.Instance.GetPath(LECFolderLocation.TableDir), CurrentJob.CurrentLens.CorrTablePath);
				table = BaseCorrTable.GetTableInstance(System.IO.Path.GetExtension(correctionTablePath));
				if (table == null)
					return LECResponse.lec_response_cannot_allocate_mark_list;

				resp = table.FromVendorTableFile(correctionTablePath);
				if (resp != LECResponse.lec_response_ok)
					return resp;

				// repopulates the array of corrections from the internal XML config object
				// then builds the directly sendable table.
				table.ToBytes();

				CurrentJob.CurrentLens.IsContour = false;
				CorrectionTableInvalid = false;
			}
			lens = CurrentJob.CurrentLens;
			return resp;
		}

		public LECResponse Clear2DVectorDisplay()
		{
			if (modelViewer == null)
				return LECResponse.lec_response_ok;

			return modelViewer.Clear2DPatternList();
		}

		public LECResponse Add2DVectorPattern(List<MarkLib.CMark> patternList)
		{
			if (modelViewer == null)
				return LECResponse.lec_response_ok;

			return modelViewer.AddTo2DPatternList(patternList);
		}

		public LECResponse Display2DVectors()
		{
			if (modelViewer == null)
				return LECResponse.lec_response_ok;

			return modelViewer.Display2DPatternList(CurrentJob.ModelProjection);
		}

		public void OnModelProjectionPropertyChange()
		{
			if (modelViewer == null)
				return;

			if (CurrentJob.ModelProjection.STLSource != STLType.ScriptMemory)
			{
				STL.CStl theSTL = null;

				LECResponse resp = CurrentJob.ModelProjection.GetCStl(ref theSTL);
				if (resp != LECResponse.lec_response_ok)
					return;
				resp = modelViewer.LoadCStl(ref theSTL, CurrentJob.ModelProjection, ModelViewer.ViewMatrixMode.UseCurrent);
				if (resp != LECResponse.lec_response_ok)
					return;
			}

			modelViewer.RefreshProjectionModel(CurrentJob.ModelProjection);
		}

		#endregion

		#region private functions

		/// <summary>
		/// Fills pointList with a gridDim by gridDim square of test points centred on the origin
		/// and spanning the lens field. Points inside the model's X/Y bounding box get
		/// pointAttribute and points outside get Default. Any exception is reported as
		/// lec_response_cannot_allocate_mark_list.
		/// </summary>
		private LECResponse BuildGridList(ref List<MarkLib.CMark> pointList, MarkLib.MarkAttribute pointAttribute, STL.CBoundingBox modelBB)
		{
			// I need these to propertly assign a grid dim
			double modelLeft = modelBB.min.X;
			double modelRight = modelBB.max.X;
			double modelFront = modelBB.min.Y;
			double modelBack = modelBB.max.Y;

			// The grid dimension stored on the projection is rounded to an int by Convert.ToInt32.
			int gridDim = Convert.ToInt32(CurrentJob.ModelProjection.GridDimension);
			double fieldSize = CurrentJob.CurrentLens.FieldSize / 1000;
			// The field is centred: a field of 0.1 after scaling runs from -0.05 to +0.05 on both
			// axes.
			M3D.CVector startPoint = new M3D.CVector(-fieldSize / 2, -fieldSize / 2, 0);
			M3D.CVector endPoint = new M3D.CVector(fieldSize / 2, fieldSize / 2, 0);

			try
			{
				// calculate grid spacing
				double x, y;

				// The spacing divides the field span by gridDim - 1 so that both edges are
				// included. For example, a span of 0.1 with gridDim 5 gives 0.025, so the points
				// sit at -0.05, -0.025, 0, 0.025 and 0.05.
				double deltaX = endPoint.x - startPoint.x;
				deltaX = deltaX / (gridDim - 1);
				double deltaY = endPoint.y - startPoint.y;
				deltaY = deltaY / (gridDim - 1);

				// all points in the grid are placed at a smart z spacing.
				MarkLib.CMark testPoint;
				// Rows run over y (i) and columns over x (j). The list is therefore row-major from
				// the most negative y, which is the order ProcessProjectedPoints and
				// BuildTablePoints rely on.
				for (int i = 0; i < gridDim; i++)
					for (int j = 0; j < gridDim; j++)
					{
						// calculate coordinates for the correct index
						y = startPoint.y + (i * deltaY);
						x = startPoint.x + (j * deltaX);
						// Every test point starts at z = 100. Only its X/Y position decides its
						// attribute.
						testPoint = new MarkLib.CMark(new M3D.CVector(x, y, 100));

						// if outside workpiece bounding boundaries
						if (((x < modelLeft) || (x > modelRight) || (y < modelFront) || (y > modelBack)) == true)
						{
							testPoint.attribute = MarkLib.MarkAttribute.Default;
						}
						else
						{
							testPoint.attribute = pointAttribute;
						}
						pointList.Add(testPoint);
					}
				return LECResponse.lec_response_ok;
			}
			catch
			{
				// A bare catch turns any failure while building the list, such as an allocation
				// failure, into this one response code.
				return LECResponse.lec_response_cannot_allocate_mark_list;
			}
		}

		/// <summary>
		/// Runs the grid through the viewer at correction plane 0 so the projected points can be
		/// seen, without building a table. It returns lec_response_basicbcl_1013 when there is no
		/// viewer.
		/// </summary>
		private LECResponse BuildPreviewList()
		{
			if (modelViewer == null)
				return LECResponse.lec_response_basicbcl_1013;

			List<MarkLib.CMark> pointList = new List<MarkLib.CMark>();
			LECResponse resp = BuildGridList(ref pointList, MarkLib.MarkAttribute.Mark, modelViewer.GetWorkpieceBB());
			if (resp != LECResponse.lec_response_ok)
				return resp;

			resp = modelViewer.DisplayTablePoints(pointList, CurrentJob.ModelProjection, 0);
			if (resp != LECResponse.lec_response_ok)
				return resp;

			List<MarkLib.CMark> projectedPattern = new List<MarkLib.CMark>();
			resp = modelViewer.GetProjectedTablePoints(ref projectedPattern);
			if (resp != LECResponse.lec_response_ok)
				return resp;

			return LECResponse.lec_response_ok;
		}

		/// <summary>
		/// Turns each projected grid point's mirror angles and focus-lens position into signed
		/// 16-bit corrections, relative to where an evenly spaced grid would put it. The list must
		/// hold exactly gridDim * gridDim points in row-major order, and deflectionSystem must
		/// exist.
		/// </summary>
		private LECResponse ProcessProjectedPoints(ref List<MarkLib.CMark> projectedPoints)
		{
			int gridDim = Convert.ToInt32(CurrentJob.ModelProjection.GridDimension);
			// The middle index. For gridDim 5, halfDim is 2, so columns 0 to 2 use the
			// negative-side formula and columns 3 to 4 use the positive side.
			int halfDim = (gridDim - 1) / 2;

			if ((projectedPoints == null) || (deflectionSystem == null))
				return LECResponse.lec_response_cannot_allocate_mark_list;

			// A projected list of the wrong length is refused, because n walks the grid by index
			// and would pair points with the wrong row and column.
			if (projectedPoints.Count != (gridDim * gridDim))
				return LECResponse.lec_response_cannot_allocate_mark_list;

			double coor;
			double deltaCoor;
			short sCoor;
			short sCoor2;
			int lensFocus;

			int n = 0;
			double minMirror_x = 1000000;
			double minMirror_y = 1000000;
			double maxMirror_x = -1000000;
			double maxMirror_y = -1000000;
			foreach (MarkLib.CMark pt in projectedPoints)
			{
				if (pt.mirror_x > maxMirror_x)
					maxMirror_x = pt.mirror_x;
				if (pt.mirror_y > maxMirror_y)
					maxMirror_y = pt.mirror_y;
				if (pt.mirror_x < minMirror_x)
					minMirror_x = pt.mirror_x;
				if (pt.mirror_y < minMirror_y)
					minMirror_y = pt.mirror_y; 
			}
			for (int i = 0; i < gridDim; i++)
			{
				for (int j = 0; j < gridDim; j++)
				{
					// Positive side: the angle is scaled by 32767 / max, and the ideal position (j
					// - halfDim) * 32767 / halfDim is subtracted. For gridDim 5 and j = 4 the
					// ideal value is 32767, so a point exactly at the maximum angle gives a
					// correction of 0.
					if (j > halfDim)
					{
						coor = (projectedPoints[n].mirror_x * 32767.0) / deflectionSystem.mirror_x_Max;
						deltaCoor = ((j - halfDim) * 32767.0) / halfDim;
						sCoor = (short)(coor - deltaCoor);
					}
					else
					{
						// Negative side: the angle is scaled by 32768 / -min, and the ideal offset
						// (halfDim - j) * 32768 / halfDim is added. For j = 0, a point at the
						// minimum angle gives -32768 + 32768 = 0.
						coor = (projectedPoints[n].mirror_x * 32768.0) / -deflectionSystem.mirror_x_Min;
						deltaCoor = ((halfDim - j) * 32768.0) / halfDim;
						sCoor = (short)(coor + deltaCoor);
					}
					// Rows use the same split as columns, applied to mirror_y with the y angle
					// limits.
					if (i > halfDim)
					{
						coor = (projectedPoints[n].mirror_y * 32767.0) / deflectionSystem.mirror_y_Max;
						deltaCoor = ((i - halfDim) * 32767.0) / halfDim;
						sCoor2 = (short)(coor - deltaCoor);
					}
					else
					{
						coor = (projectedPoints[n].mirror_y * 32768.0) / -deflectionSystem.mirror_y_Min;
						deltaCoor = ((halfDim - i) * 32768.0) / halfDim;
						sCoor2 = (short)(coor + deltaCoor);
					}

					double xDelta = deflectionSystem.lensImageDistance(projectedPoints[n].lFocusLens);
					double xOffset = deflectionSystem.lensShift0;
					double xPositionRelative = deflectionSystem.zShiftRelativePosition(projectedPoints[n].lFocusLens);
					// The focus position, relative to the shift range, is scaled to 0 to 65535 and
					// truncated to an int. For example, 0.5 gives 32767.
					double tablePosition = xPositionRelative * 65535.0;
					lensFocus = (int) tablePosition;

					projectedPoints[n].corr_x = sCoor;
					projectedPoints[n].corr_y = sCoor2;
					// The focus value is re-centred around zero and clamped to the Int16 range.
					// For example, 32767 gives -1, and a relative position of 1.2 gives 78642 -
					// 32768 = 45874, which is clamped to 32767.
					projectedPoints[n].corr_shift = lensFocus - 32768;
					if (projectedPoints[n].corr_shift < Int16.MinValue)			//Saturation to keep lens from 
						projectedPoints[n].corr_shift = Int16.MinValue;			//hitting a limit and fault
					else if (projectedPoints[n].corr_shift > Int16.MaxValue)
						projectedPoints[n].corr_shift = Int16.MaxValue;
					n++;
				}
			}
			return LECResponse.lec_response_ok;
		}

		/// <summary>
		/// Copies the corrections into the table slot by slot in list order: corr_x to X, corr_y to
		/// Y and corr_shift to Z. A count that differs from the table length is refused before
		/// anything is written.
		/// </summary>
		private LECResponse BuildTablePoints(ref BaseCorrTable table, ref List<MarkLib.CMark> projectedPattern)
		{
			if (projectedPattern.Count != table.CorrectionPointTable.Length)
				return LECResponse.lec_response_corr_table_has_wrong_number_of_points;

			int n = 0;
			foreach (MarkLib.CMark pt in projectedPattern)
			{
				table.CorrectionPointTable[n].X = pt.corr_x;
				table.CorrectionPointTable[n].Y = pt.corr_y;
				table.CorrectionPointTable[n].Z = pt.corr_shift;
				n++;
			}
			return LECResponse.lec_response_ok;
		}

		/// <summary>
		/// Full 3D table build: grid, display at the projection's Z correction plane, fetch
		/// projected points, convert them to corrections for the supported lens types, fill a new
		/// table and serialize it. When generateXML is true the user is then asked where to save an
		/// XML copy.
		/// </summary>
		private LECResponse Build3DTable(bool generateXML, ref BaseCorrTable corrTable) 
		{
			if (modelViewer == null)
				return LECResponse.lec_response_basicbcl_1013;

			// build grid list
			List<MarkLib.CMark> pointList = new List<MarkLib.CMark>();
			LECResponse resp = BuildGridList(ref pointList, MarkLib.MarkAttribute.Mark, modelViewer.GetWorkpieceBB());
			if (resp != LECResponse.lec_response_ok)
				return resp;

			// The grid is displayed at the projection's ZCorrectionPlane, whereas BuildPreviewList
			// uses plane 0.
			resp = modelViewer.DisplayTablePoints(pointList, CurrentJob.ModelProjection, CurrentJob.ModelProjection.ZCorrectionPlane);
			if (resp != LECResponse.lec_response_ok)
                return resp;

			List<MarkLib.CMark> projectedPattern = new List<MarkLib.CMark>();
			resp = modelViewer.GetProjectedTablePoints(ref projectedPattern);
			if (resp != LECResponse.lec_response_ok)
                return resp;

			if (projectedPattern.Count == 0)
				return LECResponse.lec_response_projected_marks_source_empty;

			// Only three-axis and the f-theta family go through ProcessProjectedPoints. For other
			// lens types, the corr fields are copied as the viewer returned them.
			if (CurrentJob.CurrentLens.LensFocusType == LensSystemType.ThreeAxis)
			{
				resp = ProcessProjectedPoints(ref projectedPattern);
				if (resp != LECResponse.lec_response_ok)
					return resp;
			}
			else if( (CurrentJob.CurrentLens.LensFocusType == LensSystemType.FTheta) 
				|| (CurrentJob.CurrentLens.LensFocusType == LensSystemType.Hybrid)
				|| (CurrentJob.CurrentLens.LensFocusType == LensSystemType.Iris)
				|| (CurrentJob.CurrentLens.LensFocusType == LensSystemType.SphericalHurryScurry))
				{
				resp = ProcessProjectedPoints(ref projectedPattern);
				if (resp != LECResponse.lec_response_ok)
					return resp;
			}

			// The incoming corrTable argument is replaced by a new table instance whose fixed
			// point count BuildTablePoints checks.
			corrTable = new BelvevoCorrTable();

			resp = BuildTablePoints(ref corrTable, ref projectedPattern);
            if (resp != LECResponse.lec_response_ok)
                return resp;

			// repopulates the array of corrections from the internal XML config object
			// then builds the directly sendable table and changes the resp as necessary.
			resp = corrTable.ToBytes();
			if (resp != LECResponse.lec_response_ok)
				return resp;

			// for stl testing as in visual inspection of the corrections in
			// a model viewer - do not generate XML file.
			if (generateXML == false)
				return LECResponse.lec_response_ok;

			// The dialog starts in the folder saved from the previous export and proposes a
			// legalized lens display name as the file name.
			using (SaveFileDialog saveDialog = new SaveFileDialog())
			{
				saveDialog.Title = "Save As XML";
				saveDialog.Filter = "XML Document|*.xml";
				saveDialog.InitialDirectory = Properties.Settings.Default.ModelViewerSaveFileInitialDirectory;
				string name = CurrentJob.CurrentLens.DisplayName;
				saveDialog.FileName = fileutil.ConvertToLegalFTPName(name);
				// Cancelling the dialog still returns ok, because the table itself has already
				// been built.
				if (saveDialog.ShowDialog() == DialogResult.OK)
				{
					Properties.Settings.Default.ModelViewerSaveFileInitialDirectory = Path.GetDirectoryName(saveDialog.FileName);
					resp = corrTable.ToXmlFile(saveDialog.FileName);
					if (resp != LECResponse.lec_response_ok)
					{
						MessageBox.Show("Error writing XML file. Error code: " + resp.ToString());
						return resp;
					}
				}
			}

			return LECResponse.lec_response_ok;
		}

		/// <summary>
		/// Shows the node-scale controls only in node-edit mode, then switches the job's mode.
		/// </summary>
		public void SetMousePointerMode(MouseMode mode)
		{
			setNodeScaleVisibility(mode == MouseMode.NodeEdit);
			currentJob.SetMousePointerMode(mode);
		}

		/// <summary>
		/// Label, track bar, percentage box and their separator are shown or hidden together.
		/// </summary>
		private void setNodeScaleVisibility(bool vis)
		{
			toolStringLabelNodeScale.Visible = vis;
			nodeScaleBar.Visible = vis;
			nodeScaleTextBox.Visible = vis;
			toolStripSeparator6.Visible = vis;
		}

		#endregion

		#region event handlers

		void ParentForm_FormClosing(object sender, FormClosingEventArgs e)
		{
		}

		/// <summary>
		/// IsSplitterFixed is used as the drag-in-progress flag. Setting it stops the built-in
		/// splitter drag, so only splitContainer_MouseMove moves the splitter.
		/// </summary>
		private void splitContainer_MouseDown(object sender, MouseEventArgs e)
		{
			splitContainer.IsSplitterFixed = true;
		}

		private void splitContainer_MouseUp(object sender, MouseEventArgs e)
		{
			splitContainer.IsSplitterFixed = false;
			// The split is stored as a truncated percentage of the width. For example, a distance
			// of 274 on a 686-pixel container gives 274 / 686 * 100 = 39.94, stored as 39.
			currentJob.SplitViewPercent = (int)(((float)splitContainer.SplitterDistance / (float)splitContainer.Size.Width) * 100f);
		}

		/// <summary>
		/// Moves the splitter by hand while the left button is held and a drag is in progress.
		/// Releasing or changing the button ends the drag.
		/// </summary>
		private void splitContainer_MouseMove(object sender, MouseEventArgs e)
		{
			if (((SplitContainer)sender).IsSplitterFixed == false)
				return;

			if (e.Button.Equals(MouseButtons.Left) == true)
			{
				if (((SplitContainer)sender).Orientation.Equals(Orientation.Vertical) == true)
				{
					// Positions at or beyond the container edge are ignored, so the splitter
					// cannot be dragged to zero or to the full width.
					if ((e.X > 0) && (e.X < ((SplitContainer)sender).Width))
					{
						((SplitContainer)sender).SplitterDistance = e.X;
						((SplitContainer)sender).Refresh();
					}
				}
				else if ((e.Y > 0) && e.Y < ((SplitContainer)sender).Height)
				{
					((SplitContainer)sender).SplitterDistance = e.Y;
					((SplitContainer)sender).Refresh();
				}
			}
			else
				((SplitContainer)sender).IsSplitterFixed = false;
		}

		/// <summary>
		/// Paste, Run and Run Remotely in the job menu go to the same code paths as the keyboard
		/// shortcut or the host events.
		/// </summary>
		private void pasteJobToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Paste();
		}

		private void runToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (RunItemClick != null)
				this.RunItemClick.Invoke(sender, e);
		}

		private void runRemotelyToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (RunRemotelyItemClick != null)
				this.RunRemotelyItemClick.Invoke(sender, e);
		}

		/// <summary>
		/// Same steps as SnapMargins, run from the job menu.
		/// </summary>
		private void snapMarginsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			currentJob.SnapMargins();
			LECLibrary.Instance.SetJobProps(this.currentJob, UndoRedoState.URS_Margins);
		}

		private void resetMarginsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			currentJob.ResetMargins();
			LECLibrary.Instance.SetJobProps(this.currentJob, UndoRedoState.URS_Margins);
		}

		/// <summary>
		/// Asks for a new nudge step in display units, next to where the job menu was opened. The
		/// value is stored in world units on the library only when the text changed, parses as a
		/// number and is positive.
		/// </summary>
		private void setNudgeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			double currNudge = LECLibrary.Instance.NudgeOffset;
			FramelessSmallGetTextForm fgtfItem = new FramelessSmallGetTextForm(this.jobContextMenuLocation);
			// The current value is shown converted and formatted in display units, so an unchanged
			// text can be recognized below.
			string dispOffset = UnitsConverter.FormatDimension(UnitsConverter.WorldToDisplay(currNudge));
			fgtfItem.Textbox1Text = dispOffset;
			fgtfItem.TextLabelText1 = LocStr.GetLocStr(4335) + LECLibrary.DisplayUnitsString;
			DialogResult drItem = fgtfItem.ShowDialog(this);
			if (drItem == DialogResult.Cancel)
				return;
			// Leaving the text exactly as shown counts as no change, so the stored world value is
			// not rounded by a round trip.
			if (fgtfItem.Textbox1Text.Equals(dispOffset))
				return;

			double newOffset = 0;
			// Text that does not parse is ignored without a message.
			if (Double.TryParse(fgtfItem.Textbox1Text, out newOffset) == true)
			{
				// get rid of 0 dimension selection first
				if (newOffset <= 0)
					return;

				// for 7.1, the nudge item is now in display units
				double nudgeVal = UnitsConverter.DisplayToWorld(newOffset);
				LECLibrary.Instance.NudgeOffset = nudgeVal;
			}
		}

		/// <summary>
		/// Save, save-to-laser-system and close only post the matching request event with this job.
		/// This control does no saving or closing itself here.
		/// </summary>
		private void saveToolStripMenuItem_Click(object sender, EventArgs e)
		{
			LECLibrary.Instance.ManagedJobEvent(this, new LECJobEventArgs(LECJobEventType.OnJobSave, new LECJob[] { this.currentJob }));
		}

		private void saveToLaserSystemToolStripMenuItem_Click(object sender, EventArgs e)
		{
			LECLibrary.Instance.ManagedJobEvent(this, new LECJobEventArgs(LECJobEventType.OnJobSaveToLaserSystem, new LECJob[] { this.currentJob }));
		}

		private void closeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			LECLibrary.Instance.ManagedJobEvent(this, new LECJobEventArgs(LECJobEventType.OnJobClose, new LECJob[] { this.currentJob }));
		}

		/// <summary>
		/// QuickMark, PreviewMark, Properties and Transforms are raised to the host through the
		/// public events.
		/// </summary>
		private void quickMarkToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (this.QuickMarkItemClick != null)
				this.QuickMarkItemClick.Invoke(sender, e);
		}

		private void previewMarkToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (this.PreviewMarkItemClick != null)
				this.PreviewMarkItemClick.Invoke(sender, e);
		}

		private void cutToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Cut();
		}

		private void copyToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Copy();
		}

		private void convertToPolylinesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ConvertSelectedToPolylines();
		}

		private void combineToolStripMenuItem_Click(object sender, EventArgs e)
		{
			CombineSelected();
		}

		private void removeFrameToolStripMenuItem_Click(object sender, EventArgs e)
		{
			BreakApartFrameFromSelected();
		}

		private void groupToolStripMenuItem_Click(object sender, EventArgs e)
		{
			GroupSelected();
		}

		private void ungroupToolStripMenuItem_Click(object sender, EventArgs e)
		{
			UngroupSelected();
		}

		private void moveToLayerToolStripMenuItem_Click(object sender, EventArgs e)
		{
			
		}

		/// <summary>
		/// Saves the single selected mark's marking profile as a new named profile in a folder the
		/// user picks. More or fewer selected objects, a non-mark object, a cancel or a non-folder
		/// choice all return without saving.
		/// </summary>
		private void saveProfileToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (CurrentJob.SelectedObjectList.Count != 1)
				return;

			// compute a clean, more flexible control location
			// than the one on the context menu object itself.
			Rectangle popBounds = this.contextMenuStripObject.Bounds;
			// The naming form is placed at the object menu's screen position rather than at the
			// click point.
			Point popUpLocationStart = new Point(popBounds.X, contextMenuStripObject.Bounds.Y);

			// only allow profile saving on LECMark objects.
			LECMark mObj = CurrentJob.SelectedObjectList[0] as LECMark;
			if (mObj == null)
				return;

			// The form starts with a name built from the object's name and lists the profile
			// folders with the root hidden.
			FramelessGetTextForm fgtfItem = new FramelessGetTextForm(popUpLocationStart);
			fgtfItem.TextFieldText = LocStr.GetLocStr(3752) + " (" + mObj.ObjectName + ")";
			fgtfItem.TitleText = LocStr.GetLocStr(3755);
			fgtfItem.TextLabelText = LocStr.GetLocStr(219);
			fgtfItem.FolderLabelText = LocStr.GetLocStr(1220);
			fgtfItem.EnableTextEntry = true;
			fgtfItem.BrowseFolder = true;
			fgtfItem.HideRoot = true;
			fgtfItem.FolderList = LECLibrary.Instance.GetMarkingProfileFoldersWithRoot();
			DialogResult drItem = fgtfItem.ShowDialog(this);

			if (drItem == DialogResult.Cancel)
				return;

			MarkingProfile mkProfile = mObj.CurrentMarkingProfile;
			// Only a DirectoryInfo choice is accepted. Any other kind of selection ends the save.
			if (!(fgtfItem.SelectedFolder is DirectoryInfo))
				return;
			DirectoryInfo saveProfileFolder = fgtfItem.SelectedFolder as DirectoryInfo;
			string saveProfilePath = string.Empty;
			if (!fgtfItem.SelectedFolder.Equals(string.Empty))
				saveProfilePath = fileutil.ConvertToLegalDirectoryName(saveProfileFolder.FullName);

			// named profile, needs some finagling.
			string safeFileName = fileutil.ConvertToLegalFileName(fgtfItem.TextFieldText);
			string newFilePath = string.Empty;
			// The typed name is made into a legal file name first. The library creates the profile
			// file and reports its path through newFilePath.
			LECResponse resp = LECLibrary.Instance.NewMarkingProfile(saveProfilePath, ref mkProfile, safeFileName, ref newFilePath);
			if (resp != LECResponse.lec_response_ok)
				return;
			// Listeners are told the profile library changed only after the library call succeeds.
			LECLibrary.Instance.ProfileLibraryChanged(this, e);
		}

		/// <summary>
		/// Copy and paste of a profile are sent through the library's clipboard event. Pasting is
		/// applied in Invoke_OnClipboardEvent.
		/// </summary>
		private void copyProfileToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// physically copy the profile to the clipboard
			// if profile is loaded from or not from a file, hopefully
			// LECLibrary.Instance will manage this.
			LECLibrary.Instance.ClipboardEvent(this, new LECClipboardEventArgs(LECClipboardEventType.CopyProfile, CurrentJob.SelectedObjectList.ToArray(), CurrentJob));
		}

		private void pasteProfileToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// paste the profile from the clipboard.
			LECLibrary.Instance.ClipboardEvent(this, new LECClipboardEventArgs(LECClipboardEventType.PasteProfile, CurrentJob.SelectedObjectList.ToArray(), CurrentJob));
		}

		private void propertiesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (this.PropertiesItemClick != null)
				this.PropertiesItemClick.Invoke(sender, e);
		}

		private void transformsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (this.TransformsItemClick != null)
				this.TransformsItemClick.Invoke(sender, e);
		}

		/// <summary>
		/// Each node-editing command asks the job to act at the stored intersection hint or on the
		/// selected nodes, and pushes a URS_Nodes undo step only when the job reports a change.
		/// </summary>
		private void addLeadInToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (currentJob.AddLeadInAtIntersectionHint() == true)
				LECLibrary.Instance.SetJobProps(this.currentJob, UndoRedoState.URS_Nodes);
		}

		private void addLeadOutToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (currentJob.AddLeadOutAtIntersectionHint() == true)
				LECLibrary.Instance.SetJobProps(this.currentJob, UndoRedoState.URS_Nodes);
		}

		private void addToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (currentJob.AddVectorNodeAtIntersectionHint() == true)
				LECLibrary.Instance.SetJobProps(this.currentJob, UndoRedoState.URS_Nodes);
		}

		/// <summary>
		/// Shared by the copy items in the vector and inflection menus. Copy decides from the mouse
		/// mode whether nodes or objects are copied.
		/// </summary>
		private void copyNodesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Copy();
		}

		/// <summary>
		/// Shared by the delete items in all three menus that have one, and by the Delete key.
		/// </summary>
		private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Delete();
		}

		private void removeLeadInToolStripMenuItem_Click(object sender, EventArgs e)
		{
			RemoveLeadIn();
		}

		private void removeLeadOutToolStripMenuItem_Click(object sender, EventArgs e)
		{
			RemoveLeadOut();
		}

		private void selectPolylineToolStripMenuItem_Click(object sender, EventArgs e)
		{
			SelectPolyline();
		}

		private void joinToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (currentJob.JoinSelectedNodes() == true)
				LECLibrary.Instance.SetJobProps(this.currentJob, UndoRedoState.URS_Nodes);
		}

		private void breakApartToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (currentJob.BreakApartSelectedNodes() == true)
				LECLibrary.Instance.SetJobProps(this.currentJob, UndoRedoState.URS_Nodes);
		}

		private void breakOutToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (currentJob.BreakOutSelectedNodes() == true)
				LECLibrary.Instance.SetJobProps(this.currentJob, UndoRedoState.URS_Nodes);
		}

		private void reverseCurveToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (currentJob.ReverseCurveSelectedNodes() == true)
				LECLibrary.Instance.SetJobProps(this.currentJob, UndoRedoState.URS_Nodes);
		}

		private void makeCoincidentToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (currentJob.MakeCoincidentSelectedNodes() == true)
				LECLibrary.Instance.SetJobProps(this.currentJob, UndoRedoState.URS_Nodes);
		}

		private void addInflectionToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (currentJob.AddPowerRampNodeAtIntersectionHint() == true)
				LECLibrary.Instance.SetJobProps(this.currentJob, UndoRedoState.URS_Nodes);
		}
		#endregion

		#region misc event handlers

		/// <summary>
		/// Cut applies to objects only and is ignored in node and inflection edit modes. The object
		/// is removed later, when a paste completes.
		/// </summary>
		public void Cut()
		{
			if ((currentJob.MousePointerMode == MouseMode.NodeEdit) || (currentJob.MousePointerMode == MouseMode.InflectionEdit))
				return;

			LECLibrary.Instance.ClipboardEvent(this, new LECClipboardEventArgs(LECClipboardEventType.CutObject, CurrentJob.SelectedObjectList.ToArray(), CurrentJob));
		}
		/// <summary>
		/// In the node modes the job keeps its own node clipboard. Otherwise the selected objects
		/// go to the library clipboard.
		/// </summary>
		public void Copy()
		{
			if ((currentJob.MousePointerMode == MouseMode.NodeEdit) || (currentJob.MousePointerMode == MouseMode.InflectionEdit))
			{
				currentJob.CopySelectedNodesToClipboard();
			}
			else
				LECLibrary.Instance.ClipboardEvent(this, new LECClipboardEventArgs(LECClipboardEventType.CopyObject, CurrentJob.SelectedObjectList.ToArray(), CurrentJob));
		}
		/// <summary>
		/// In the node modes pasted nodes are recorded as URS_Copy when the job reports a paste.
		/// Otherwise two clipboard events are sent in order.
		/// </summary>
		public void Paste()
		{
			if ((currentJob.MousePointerMode == MouseMode.NodeEdit) || (currentJob.MousePointerMode == MouseMode.InflectionEdit))
			{
				if (currentJob.PasteNodesFromClipboard() == true)
					LECLibrary.Instance.SetJobProps(this.currentJob, UndoRedoState.URS_Copy);
			}
			else
			{
				// PasteObject clones the clipboard objects into the job first. PasteComplete
				// follows so that any pending cut is resolved only after the clones exist.
				LECLibrary.Instance.ClipboardEvent(this, new LECClipboardEventArgs(LECClipboardEventType.PasteObject, CurrentJob.SelectedObjectList.ToArray(), CurrentJob));
				LECLibrary.Instance.ClipboardEvent(this, new LECClipboardEventArgs(LECClipboardEventType.PasteComplete, null, CurrentJob));
			}
		}
		/// <summary>
		/// One delete path serves both objects and nodes, and both are recorded as URS_Deletion.
		/// </summary>
		private void Delete()
		{
			currentJob.DeleteSelected();
			LECLibrary.Instance.SetJobProps(this.currentJob, UndoRedoState.URS_Deletion);
		}
		/// <summary>
		/// Lead-in and lead-out removal are recorded as deletions.
		/// </summary>
		private void RemoveLeadIn()
		{
			currentJob.RemoveLeadIn();
			LECLibrary.Instance.SetJobProps(this.currentJob, UndoRedoState.URS_Deletion);
		}

		private void RemoveLeadOut()
		{
			currentJob.RemoveLeadOut();
			LECLibrary.Instance.SetJobProps(this.currentJob, UndoRedoState.URS_Deletion);
		}
		private void SelectPolyline()
		{
			currentJob.SelectPolylineContainingSelectedNode();
		}

		/// <summary>
		/// The job moves the selection for the arrow key, using a different step when Alt is held,
		/// and the move is recorded as URS_Position.
		/// </summary>
		private void Nudge(Keys k, bool altPressed)
		{
			currentJob.NudgeSelected(k, altPressed);
			LECLibrary.Instance.SetJobProps(this.currentJob, UndoRedoState.URS_Position);
		}

		/// <summary>
		/// Rebuilds the move-to-layer submenu from the job's layers. The current layer is ticked
		/// only when exactly one markable object is selected and it is a mark.
		/// </summary>
		private void PopulateAvailableLayers()
		{
			string currentLayerName = string.Empty;
			if ((CurrentJob.SelectedObjectCount == 1) && (CurrentJob.SelectedMarkableObjectCount == 1))
			{
				LECMark mObj = CurrentJob.SelectedObjectList[0] as LECMark;
				if (mObj != null)
					currentLayerName = mObj.LayerName;
			}

			// Old entries are cleared first so repeated right-clicks do not pile up duplicate
			// layer items.
			this.moveToLayerToolStripMenuItem.DropDownItems.Clear();
			ToolStripMenuItem tsmi = null;

			foreach (Layer l in CurrentJob.LayerColl)
			{
				tsmi = new ToolStripMenuItem(l.Name);
				tsmi.Visible = true;
				// The Layer is stored in Tag so that layerItem_Click can move the selection
				// without looking the layer up by name.
				tsmi.Tag = l;
				tsmi.Click += new System.EventHandler(layerItem_Click);
				this.moveToLayerToolStripMenuItem.DropDownItems.Add(tsmi);
				if (l.Name.Equals(currentLayerName))
					tsmi.Checked = true;
			}
		}
		#endregion

		#region 3d view event handlers

		/// <summary>
		/// Viewer preview button: builds the preview and shows an error dialog with the response
		/// code when it fails.
		/// </summary>
		private void ModelViewer_Preview_Click(object sender, EventArgs e)
		{
			LECResponse resp = BuildPreviewList();
			if (resp != LECResponse.lec_response_ok)
				taskdialog.Show(this.Handle, LocStr.GetLocStr(626), LocStr.GetLocStr(4362), LocStr.GetLocStr(2975) + " " + resp.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// Viewer XML button: builds the 3D table with the XML save step. Build3DTable replaces the
		/// table allocated here.
		/// </summary>
		private void ModelViewer_CreateXML_Click(object sender, EventArgs e)
		{
			// Only a table object is needed as the ref argument. Build3DTable assigns its own
			// instance.
			BaseCorrTable corrTable = new BaseCorrTable();
			LECResponse resp = Build3DTable(true, ref corrTable);
			if( resp != LECResponse.lec_response_ok)
				taskdialog.Show(this.Handle, LocStr.GetLocStr(2998), LocStr.GetLocStr(4362), LocStr.GetLocStr(2975) + " " + resp.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// Start of a viewer drag: the moved flag is reset and the inspector switches to the
		/// projection model.
		/// </summary>
		private void ModelViewer_LPC_Mouse_Down(object sender, EventArgs e)
		{
			if (modelViewer == null)
				return;

			// do not know what has changed
			modelTransformed = false;
			LECLibrary.Instance.PropertyInspectorBrowseObjects(this, new object[] { CurrentJob.ModelProjection });
		}

		/// <summary>
		/// Ignored when the model is locked. Otherwise the drag is marked as a real move and
		/// broadcast on every movement, so the projection is updated continuously.
		/// </summary>
		private void ModelViewer_LPC_Mouse_Move(object sender, EventArgs e)
		{
			if (modelViewer == null)
				return;

			if (CurrentJob.ModelProjection.ModelLocked == true)
				return;

			modelTransformed = true;

			// Handled here by Invoke_OnManagedJobEvent when it arrives, which reads the viewer
			// matrices into the job and pushes them.
			LECLibrary.Instance.ManagedJobEvent(this, new LECJobEventArgs(LECJobEventType.On3DModelTransform, new object[] { CurrentJob }));
			LECLibrary.Instance.PropertyInspectorBrowseObjects(this, new object[] { CurrentJob.ModelProjection });
		}

		/// <summary>
		/// Only a drag that actually moved the unlocked model marks the job dirty and sends one
		/// last transform event.
		/// </summary>
		private void ModelViewer_LPC_Mouse_Up(object sender, EventArgs e)
		{
			if (modelViewer == null)
				return;

			if (CurrentJob.ModelProjection.ModelLocked == true)
				return;
			if (modelTransformed == true)
			{
				modelTransformed = false;
				CurrentJob.Dirty = true;
				LECLibrary.Instance.ManagedJobEvent(this, new LECJobEventArgs(LECJobEventType.On3DModelTransform, new object[] { CurrentJob }));
				LECLibrary.Instance.PropertyInspectorBrowseObjects(this, new object[] { CurrentJob.ModelProjection });
			}
		}

		/// <summary>
		/// The viewer's latest error text is copied into the projection's RenderState.
		/// </summary>
		private void ModelViewer_On_LPC_Result(object sender, EventArgs e)
		{
			if (modelViewer == null)
				return;

			CurrentJob.ModelProjection.RenderState = modelViewer.lastErrorMessage;
		}
		#endregion

		#region lecLibrary event handlers
		/// <summary>
		/// Entry for native job notifications. If there is no parent form or it has no handle, the
		/// notification is dropped. From another thread it is posted to the UI thread. Otherwise it
		/// is handled at once.
		/// </summary>
		private void LECLibrary_OnNativeJobMessage(
			ulong jobRef,
			ulong objRef,
			LECDefinitions.LECJobEvents eventCode,
			LECResponse responseCode,
			ref int payload1,
			ref int payload2,
			ref int payload3,
			ref string string1,
			ref string string2,
			ref byte[] bytes1,
			ref byte[] bytes2,
			ref LECResponse uiResultCode)
		{
			// "delay" method to avoid cross thread ui notifications.
			// i forgot that machine native windows messages need to return
			// in a timely manner, and DoEvents() was blowing root beer
			// out of my ass while trying to dismiss a messagebox here.
			if (this.ParentForm == null)
				return;
			// Without a created form handle BeginInvoke cannot post, so the notification is
			// dropped.
			if (this.ParentForm.IsHandleCreated == false)
				return;
			// BeginInvoke returns without waiting. Only the direct call in the else branch can
			// hand values back to the caller through the ref parameters.
			if (this.ParentForm.InvokeRequired == true)
			{
				// The posted call receives the current values boxed in this array, in the same
				// order as the delegate's parameters.
				object[] args = new object[] { jobRef, objRef, eventCode, responseCode, payload1, payload2, payload3, string1, string2, bytes1, bytes2, uiResultCode };
				// post native event notification.
				this.BeginInvoke(new LECLibrary.JobEventNotification(Invoke_OnNativeJobMessage), args);
			}
		else
				Invoke_OnNativeJobMessage(jobRef, objRef, eventCode, responseCode, ref payload1, ref payload2, ref payload3, ref string1, ref string2, ref bytes1, ref bytes2, ref uiResultCode);
		}

		/// <summary>
		/// Answers job-load questions from the native side while this control has no job yet. It
		/// sets uiResultCode to continue, skip or cancel, and can substitute a file path through
		/// string1.
		/// </summary>
		private void Invoke_OnNativeJobMessage(
			ulong jobRef,
			ulong objRef,
			LECDefinitions.LECJobEvents eventCode,
			LECResponse responseCode,
			ref int payload1,
			ref int payload2,
			ref int payload3,
			ref string string1,
			ref string string2,
			ref byte[] bytes1,
			ref byte[] bytes2,
			ref LECResponse uiResultCode)
		{
			// as a rule, if CurrentJob != null then there's nothing to do here.
			// responses are used to spawn error popups - eventually they may drive
			// status messages.
			if (this.CurrentJob == null)
			{
				switch (eventCode)
				{
					// Start of a load that may need conversion. The remembered answers are
					// cleared, and the user is asked only when the saved setting asks for it.
					case LECJobEvents.JobLoadWarningPresent_24:
						missingFileList.Clear();
						missingFontList.Clear();

						// The stored setting is inverted: the checkbox means "do not ask again".
						// Only a Cancel result from the dialog turns into a cancel; any other answer
						// lets the load continue.
						bool checkboxChecked = !Properties.Settings.Default.AskBeforeConvertWLJFiles;

						// The default answer is to continue. Only a Cancel in the dialog below
						// changes it.
						uiResultCode = LECResponse.lec_response_ok;
						if (checkboxChecked == false)
						{
							List<CommandLinkRecord> choices_1 = new List<CommandLinkRecord>();
							choices_1.Add(new CommandLinkRecord(LocStr.GetLocStr(4156) + "\n" + LocStr.GetLocStr(4157), false, DialogResult.OK, LocStr.GetLocStr(1)));
							choices_1.Add(new CommandLinkRecord(LocStr.GetLocStr(3504), false, DialogResult.Cancel, LocStr.GetLocStr(2)));
							DialogResult drConvertWLJ = taskdialog.Show(this.Handle, LocStr.GetLocStr(319), LocStr.GetLocStr(4135), LocStr.GetLocStr(4136), LocStr.GetLocStr(3605), ref checkboxChecked, string.Empty, string.Empty, string.Empty, string.Empty, false, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxIcon.None, choices_1);
							// The checkbox state is written back inverted, so ticking "do not ask
							// again" turns the prompt off for later loads.
							Properties.Settings.Default.AskBeforeConvertWLJFiles = !checkboxChecked;
							if (drConvertWLJ != DialogResult.Cancel)
								break;

							uiResultCode = LECResponse.lec_response_evil_cancel_operation;
							break;
						}
						break;

					case LECJobEvents.JobLoadOk_25:
						uiResultCode = LECResponse.lec_response_ok;
						break;

					// A referenced file is missing. string2 carries the missing name and string1
					// receives a replacement path. Earlier answers for the same name are reused
					// without asking.
					case LECJobEvents.JobLoadMissingResource_26:
						// see if the known missing resources are already in the internal lists.
						// no sense asking again.
						MissingResourceRecord mrr = null;
						// The match is an exact, case-sensitive string comparison against earlier
						// missing names.
						foreach (MissingResourceRecord mrrItem in missingFileList)
							if (mrrItem.missingResource.Equals(string2) == true)
							{
								mrr = mrrItem;
								break;
							}

						if (mrr != null)
						{
							// An earlier skip, stored as an empty replacement, is reported as a
							// failed load of that file. An earlier replacement path is handed back
							// as string1.
							if (mrr.replacementResource.Equals(string.Empty) == true)
								uiResultCode = LECResponse.lec_response_job_failed_to_load_missing_file;
							else
							{
								// substitute this file load place for the one allegedly missing.
								string1 = mrr.replacementResource;
								uiResultCode = LECResponse.lec_response_ok;
							}
							return;
						}

						// The lowercased extension picks the dialog filter and title. For example,
						// "logo.DXF" selects the ".dxf" entry.
						string extension = Path.GetExtension(string2).ToLower();
						bool suppressHeader = false;
						string filterString = string.Empty;
						string importString = string.Empty;

						switch (extension)
						{
							case ".ai":
								filterString = "Adobe Illustrator|*.ai";
								importString = LocStr.GetLocStr(4144);
								break;
							case ".bmp":
								filterString = "Windows Bitmap|*.bmp";
								importString = LocStr.GetLocStr(957);
								break;
							case ".cdr":
								filterString = "CorelDRAW|*.cdr";
								importString = LocStr.GetLocStr(4143);
								break;
							case ".dxf":
								filterString = "AutoCAD (DXF)|*.dxf";
								importString = LocStr.GetLocStr(1264);
								break;
							case ".dwg":
								filterString = "AutoCAD (DWG)|*.dwg";
								importString = LocStr.GetLocStr(4142);
								break;
							case ".emf":
								filterString = "Enhanced Metafile|*.emf";
								importString = LocStr.GetLocStr(956);
								break;
							case ".eps":
								filterString = "Postscript|*.eps";
								importString = LocStr.GetLocStr(1265);
								break;
							case ".ex2":
								filterString = "Excellon2 File|*.ex2";
								importString = LocStr.GetLocStr(1740);
								break;
							case ".gif":
								filterString = "GIF Bitmap|*.gif";
								importString = LocStr.GetLocStr(957);
								break;
							case ".jpg":
								filterString = "JPEG Bitmap|*.jpg";
								importString = LocStr.GetLocStr(957);
								break;
							case ".mcl":
								filterString = "TruView Object|*.mcl";
								importString = LocStr.GetLocStr(1350);
								break;
							case ".pdf":
								filterString = "PDF|*.pdf";
								importString = LocStr.GetLocStr(4141);
								break;
							case ".plt":
								filterString = "HPGL Plotter|*.plt";
								importString = LocStr.GetLocStr(954);
								break;
							case ".png":
								filterString = "PNG Bitmap|*.png";
								importString = LocStr.GetLocStr(957);
								break;
							case ".tif":
								filterString = "TIFF Bitmap|*.tif";
								importString = LocStr.GetLocStr(957);
								break;
							case ".wlo":
								filterString = "WinLase Object|*.wlo";
								importString = LocStr.GetLocStr(955);
								break;
							case ".wmf":
								filterString = "Windows Metafile|*.wmf";
								importString = LocStr.GetLocStr(1061);
								break;
							// An extension outside this list takes the generic path below, which
							// cannot offer a file picker.
							default:
								suppressHeader = true;
								break;
						}

						// With no known type the user can skip the file or cancel the load. This
						// answer is not remembered.
						if (suppressHeader == true)
						{
							// somehow we ended up here without a usable file extension.
							string message = LocStr.GetLocStr(3356) 
								+ ": " + extension 
								+ "\r\n" + LocStr.GetLocStr(3591) 
								+ ": " + string2.ToLower();

							List<CommandLinkRecord> choices_1 = new List<CommandLinkRecord>();
							choices_1.Add(new CommandLinkRecord(LocStr.GetLocStr(4146) + "\n" + LocStr.GetLocStr(4158), false, DialogResult.OK, LocStr.GetLocStr(1)));
							choices_1.Add(new CommandLinkRecord(LocStr.GetLocStr(3504), false, DialogResult.Cancel, LocStr.GetLocStr(2)));

							DialogResult drCancel = taskdialog.Show(this.Handle, LocStr.GetLocStr(319), LocStr.GetLocStr(4138), LocStr.GetLocStr(4139), message, LocStr.GetLocStr(4152), LocStr.GetLocStr(4150), true, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, choices_1);

							// OK means continue without this file. Any other result cancels the
							// load.
							if (drCancel == DialogResult.OK)
								uiResultCode = LECResponse.lec_response_job_failed_to_load_missing_file;
							else
								uiResultCode = LECResponse.lec_response_evil_cancel_operation;
						}
						else
						{
							// For a known type the user can locate the file (Yes), skip it (No) or
							// cancel the load.
							List<CommandLinkRecord> choices_1 = new List<CommandLinkRecord>();
							choices_1.Add(new CommandLinkRecord(LocStr.GetLocStr(4145), false, DialogResult.Yes, LocStr.GetLocStr(596)));
							choices_1.Add(new CommandLinkRecord(LocStr.GetLocStr(4146) + "\n" + LocStr.GetLocStr(4158), false, DialogResult.No, LocStr.GetLocStr(597)));
							choices_1.Add(new CommandLinkRecord(LocStr.GetLocStr(3504), false, DialogResult.Cancel, LocStr.GetLocStr(2)));

							DialogResult drAddFile = taskdialog.Show(this.Handle, LocStr.GetLocStr(319), LocStr.GetLocStr(3450), LocStr.GetLocStr(4155), string2.ToLower(), LocStr.GetLocStr(4152), LocStr.GetLocStr(4150), false, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, choices_1);

							if (drAddFile == DialogResult.Cancel)
							{
								uiResultCode = LECResponse.lec_response_evil_cancel_operation;
								return;
							}

							// A skip is remembered with an empty replacement, so later references
							// to the same file are skipped without asking.
							if (drAddFile == DialogResult.No)
							{
								mrr = new MissingResourceRecord(string2, string.Empty);
								missingFileList.Add(mrr);
								uiResultCode = LECResponse.lec_response_job_failed_to_load_missing_file;
								return;
							}

							// present a OpenFileDialog here, with the correct
							// extension and associated things
							using (OpenFileDialog theDialog = new OpenFileDialog())
							{
								theDialog.Title = importString;
								theDialog.InitialDirectory = Properties.Settings.Default.MissingFileImportDirectory;
								theDialog.Filter = filterString;
								// The picker is limited to the missing file's extension, and its
								// folder is remembered for the next search.
								theDialog.FileName = "*" + extension;
								theDialog.Multiselect = false;
								// Closing the picker without a file cancels the whole load.
								if (theDialog.ShowDialog() != DialogResult.OK)
								{
									uiResultCode = LECResponse.lec_response_evil_cancel_operation;
									break;
								}

								Properties.Settings.Default.MissingFileImportDirectory = Path.GetDirectoryName(theDialog.FileName);

								// if everything is dandy, return the new path to the native DLL
								string1 = theDialog.FileName;
							}
							// The chosen path is remembered as the replacement for this missing
							// name and handed back through string1.
							mrr = new MissingResourceRecord(string2, string1);
							missingFileList.Add(mrr);
							uiResultCode = LECResponse.lec_response_ok;
						}
						break;

					// A font is missing. Here string1 is the missing font and string2 its
					// substitute, the reverse of the file case. A font already answered is
					// accepted without asking.
					case LECJobEvents.JobLoadMissingFont_27:
						// see if the known missing resources are already in the internal lists.
						// no sense asking again.
						MissingResourceRecord mrrFont = null;
						foreach (MissingResourceRecord mrrItem in missingFontList)
							if (mrrItem.missingResource.Equals(string1) == true)
							{
								mrrFont = mrrItem;
								break;
							}

						if (mrrFont != null)
						{
							uiResultCode = LECResponse.lec_response_ok;
							break;
						}
						else
						{
							string message = LocStr.GetLocStr(4148) + ": " + string1
								+ "\r\n" + LocStr.GetLocStr(4149) + ": " + string2;

							List<CommandLinkRecord> choices_1 = new List<CommandLinkRecord>();
							choices_1.Add(new CommandLinkRecord(LocStr.GetLocStr(4154), false, DialogResult.Yes, LocStr.GetLocStr(596)));
							choices_1.Add(new CommandLinkRecord(LocStr.GetLocStr(3504), false, DialogResult.Cancel, LocStr.GetLocStr(2)));

							DialogResult drFontFile = taskdialog.Show(this.Handle, LocStr.GetLocStr(319), LocStr.GetLocStr(4147), LocStr.GetLocStr(4153), message, LocStr.GetLocStr(4152), LocStr.GetLocStr(4150), false, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, choices_1);

							if (drFontFile == DialogResult.Cancel)
							{
								uiResultCode = LECResponse.lec_response_evil_cancel_operation;
								break;
							}

							// Any answer other than Cancel accepts the substitute and remembers
							// the pair for the rest of the load.
							mrrFont = new MissingResourceRecord(string1, string2);
							missingFontList.Add(mrrFont);
							uiResultCode = LECResponse.lec_response_ok;
						}
						break;
				}
			}
		}

		/// <summary>
		/// Same marshalling as LECLibrary_OnNativeJobMessage, for text-object outline updates
		/// coming from the native side.
		/// </summary>
		private void LECLibrary_OnNativeStringChange(ulong jobRef, ulong objRef, string newString, ref float[] vectorOutline, ref float[] vectorFill, ref float[] displayOutline, ref float[] displayFill)
		{
			// "delay" method to avoid cross thread ui notifications.
			// i forgot that machine native windows messages need to return
			// in a timely manner, and DoEvents() was blowing root beer
			// out of my ass while trying to dismiss a messagebox here.
			if (this.ParentForm == null)
				return;
			if (this.ParentForm.IsHandleCreated == false)
				return;
			if (this.ParentForm.InvokeRequired == true)
			{
				object[] args = new object[] { jobRef, objRef, newString, vectorOutline, vectorFill, displayOutline, displayFill};
				// post native event notification.
				this.BeginInvoke(new LECLibrary.StringEventNotification(Invoke_OnNativeStringChange), args);
			}
			else
				Invoke_OnNativeStringChange(jobRef, objRef, newString, ref vectorOutline, ref vectorFill, ref displayOutline, ref displayFill);
		}

		/// <summary>
		/// Passes the new outline and fill arrays to the job, but only when the notification names
		/// this control's job.
		/// </summary>
		private void Invoke_OnNativeStringChange(ulong jobRef, ulong objRef, string newString, ref float[] vectorOutline, ref float[] vectorFill, ref float[] displayOutline, ref float[] displayFill)
		{
			if (this.CurrentJob == null)
				return;

			// Several containers can subscribe to the same library, so the job reference filters
			// out notifications for other jobs.
			if (CurrentJob.JobRef != jobRef)
				return;

			CurrentJob.OnObjectStringChange(objRef, newString, ref vectorOutline, ref vectorFill, ref displayOutline, ref displayFill);
		}

		/// <summary>
		/// Same marshalling as the other library notifications, for managed job events posted by
		/// any container.
		/// </summary>
		private void LECLibrary_OnManagedJobEvent(object sender, LECJobEventArgs e)
		{
			// "delay" method to avoid cross thread ui notifications.
			// i forgot that machine native windows messages need to return
			// in a timely manner, and DoEvents() was blowing root beer
			// out of my ass while trying to dismiss a messagebox here.
			if (this.ParentForm == null)
				return;
			if (this.ParentForm.IsHandleCreated == false)
				return;
			if (this.ParentForm.InvokeRequired == true)
			{
				object[] args = new object[] { sender, e };
				// post native event notification.
				this.BeginInvoke(new LECLibrary.JobEventHandler(Invoke_OnManagedJobEvent), args);
			}
			else
				Invoke_OnManagedJobEvent(sender, e);
		}

		/// <summary>
		/// Reacts to job events from any source. It syncs selection, keeps the toolbar toggles in
		/// step with the selection and mouse mode, and applies 3D transforms. Most cases act only
		/// when the event names this control's job.
		/// </summary>
		private void Invoke_OnManagedJobEvent(object sender, LECJobEventArgs e)
		{
			switch (e.eventType)
			{
				// Another source cleared the selection of this job: node modes are left, nothing
				// stays selected and the toggle buttons are reset.
				case LECJobEventType.OnClearSelection:
					{
						// Events this control sent itself are skipped, because it has already
						// applied them.
						if (sender == this)
							return;

						if ((e.objArray != null) && (e.objArray.Length > 0) && (e.objArray[0] is LECJob) && (e.objArray[0] == CurrentJob))
						{
							if ((currentJob.MousePointerMode == MouseMode.NodeEdit) || (currentJob.MousePointerMode == MouseMode.InflectionEdit))
								currentJob.SetMousePointerMode(MouseMode.Arrow);

							CurrentJob.SelectObjects(null);
							toolStripButtonShowColors.Visible = false;
							toolStripSeparator2.Visible = false;
							toolStripButtonShowJumps.Enabled = false;
							toolStripButtonShowDirection.Enabled = false;
							toolStripButtonArrayPreview.Enabled = false;
						}
					}
					break;

				// Selection events come in three forms: with this job as parent, with objects of
				// this job, or with segments of one of its polylines. Only selections from other
				// senders are applied. The toggle buttons are enabled when any selected object is
				// markable.
				case LECJobEventType.OnSelect:
					{
						if (e.parentObject != null && e.parentObject is LECJob)
						{
							if (e.parentObject == CurrentJob)
							{
								// For events from this control the selection is already in place,
								// so only the toolbar state is updated.
								if (sender != this)
									CurrentJob.SelectObjects(e.objArray);

								toolStripButtonShowColors.Visible = false;
								toolStripSeparator2.Visible = false;
								toolStripButtonShowJumps.Enabled = CurrentJob.SelectedMarkableObjectCount > 0;
								toolStripButtonShowDirection.Enabled = CurrentJob.SelectedMarkableObjectCount > 0;
								toolStripButtonArrayPreview.Enabled = CurrentJob.SelectedMarkableObjectCount > 0;
							}
						}
						else if((e.objArray != null) && (e.objArray.Length > 0))
						{
							// Without a parent, the job is found through the first array element,
							// so a mixed array is judged by its first entry.
							if(e.objArray[0] is LECBase && ((LECBase)e.objArray[0]).ParentJob == CurrentJob)
							{
								if (sender != this)
									CurrentJob.SelectObjects(e.objArray);

								toolStripButtonShowColors.Visible = false;
								toolStripSeparator2.Visible = false;
								toolStripButtonShowJumps.Enabled = CurrentJob.SelectedMarkableObjectCount > 0;
								toolStripButtonShowDirection.Enabled = CurrentJob.SelectedMarkableObjectCount > 0;
								toolStripButtonArrayPreview.Enabled = CurrentJob.SelectedMarkableObjectCount > 0;
							}
							else if((e.objArray[0] is LECSegment) && ((LECSegment)e.objArray[0]).ParentPolySegment.ParentObject.ParentJob == CurrentJob)
							{
								// Segment selections select nodes rather than objects.
								if (sender != this)
									CurrentJob.SelectNodes(e.objArray);

								toolStripButtonShowColors.Visible = false;
								toolStripSeparator2.Visible = false;
								toolStripButtonShowJumps.Enabled = CurrentJob.SelectedMarkableObjectCount > 0;
								toolStripButtonShowDirection.Enabled = CurrentJob.SelectedMarkableObjectCount > 0;
								toolStripButtonArrayPreview.Enabled = CurrentJob.SelectedMarkableObjectCount > 0;
							}
						}
					}
					break;

				// Another source asked this job to delete its selection. This control deletes it
				// and disables the toggle buttons.
				case LECJobEventType.OnObjectDelete:
					{
						if (sender == this)
							return;

						if ((e.objArray != null) && (e.objArray.Length > 0) && (e.objArray[0] is LECJob) && (e.objArray[0] == CurrentJob))
						{
							// RemoveSelectedObjects also pushes the deletion undo step.
							RemoveSelectedObjects();
							toolStripButtonShowColors.Visible = false;
							toolStripSeparator2.Visible = false;
							toolStripButtonShowJumps.Enabled = false;
							toolStripButtonShowDirection.Enabled = false;
							toolStripButtonArrayPreview.Enabled = false;
						}
					}
					break;

				// In Arrow mode the colors button is hidden and the other toggles follow whether
				// markable objects are selected.
				case LECJobEventType.OnArrowMouseMode:
					{
						if ((e.objArray != null) && (e.objArray.Length > 0) && (e.objArray[0] is LECJob) && (e.objArray[0] == CurrentJob))
						{
							toolStripButtonShowColors.Visible = false;
							toolStripSeparator2.Visible = false;
							toolStripButtonShowJumps.Enabled = CurrentJob.SelectedMarkableObjectCount > 0;
							toolStripButtonShowDirection.Enabled = CurrentJob.SelectedMarkableObjectCount > 0;
							toolStripButtonArrayPreview.Enabled = CurrentJob.SelectedMarkableObjectCount > 0;
						}
					}
					break;

				// In node and inflection edit modes the colors button appears, jumps and direction
				// are always enabled, and array preview is disabled.
				case LECJobEventType.OnObjectNodeSelect:
				case LECJobEventType.OnNodeEditMouseMode:
				case LECJobEventType.OnInflectionEditMouseMode:
					{
						if ((e.objArray != null) && (e.objArray.Length > 0) && (e.objArray[0] is LECJob) && (e.objArray[0] == CurrentJob))
						{
							toolStripButtonShowColors.Visible = true;
							toolStripSeparator2.Visible = true;
							toolStripButtonShowJumps.Enabled = true;
							toolStripButtonShowDirection.Enabled = true;
							toolStripButtonArrayPreview.Enabled = false;
						}
					}
					break;

				// Sent by viewer drags and inspector projection edits. The viewer's current
				// placement is copied into the job and pushed as a projection-model change.
				case LECJobEventType.On3DModelTransform:
					{
						if ((e.objArray != null) && (e.objArray.Length > 0) && (e.objArray[0] is LECJob) && (e.objArray[0] == CurrentJob))
						{
							// this message comes from hardware lockouts, so it should be safe to just get the matrices.
							GetModelMatrices();
							LECLibrary.Instance.SetJobProps(CurrentJob, UndoRedoState.URS_LensProjectionModel);
						}
					}
					break;
			}
		}

		/// <summary>
		/// Same marshalling as the other library notifications, for property edits made in the
		/// inspector.
		/// </summary>
		private void LECLibrary_OnInspectorPropertyChanged(object sender, LECPropertyEventArgs e)
		{
			// "delay" method to avoid cross thread ui notifications.
			// i forgot that machine native windows messages need to return
			// in a timely manner, and DoEvents() was blowing root beer
			// out of my ass while trying to dismiss a messagebox here.
			if (this.ParentForm == null)
				return;
			if (this.ParentForm.IsHandleCreated == false)
				return;
			if (this.ParentForm.InvokeRequired == true)
			{
				object[] args = new object[] { sender, e };
				// post native event notification.
				this.BeginInvoke(new LECLibrary.PropertyChangedEventHandler(Invoke_OnInspectorPropertyChanged), args);
			}
			else
				Invoke_OnInspectorPropertyChanged(sender, e);
		}

		/// <summary>
		/// Sends an inspector edit to the right handler according to the type of the first selected
		/// object, and ignores objects that belong to another job.
		/// </summary>
		private void Invoke_OnInspectorPropertyChanged(object sender, LECPropertyEventArgs e)
		{
			if (e.selectedObjects == null)
				return;

			// For jobs the array is searched for this control's job. Only the first match is
			// handled, and other jobs in the array are skipped.
			if (e.selectedObjects[0] is LECJob)
			{
				LECJob theJob = null;
				foreach (object obj in e.selectedObjects)
				{
					theJob = obj as LECJob;
					if (theJob != CurrentJob)
						continue;

					// Every job property edit is pushed as URS_Margins before the 3D-specific
					// follow-ups run.
					theJob.OnJobPropertyChange(e);
					LECLibrary.Instance.SetJobProps(CurrentJob, UndoRedoState.URS_Margins);

					// With a viewer open, a lens change rebuilds the deflection model, and a color
					// or boolean change reapplies the viewer colors.
					if (Has3DModel == true)
					{
						// Lens Changes
						if (e.containedProperty is LensConfig)
							SetThreeAxisDeflectionSystem();
						else if (e.containedProperty is Color)
							SetModelViewerViewOptions();
						else if (e.containedProperty is Boolean)
							SetModelViewerViewOptions();
					}

					// model projection changes
					if (e.containedProperty is ProjectionModel)
						OnModelProjectionPropertyChange();

					break;
				}
			}
			else if (e.selectedObjects[0] is LECBase)
			{
				// Object edits are passed to the owning job, which must be this control's job.
				LECBase obj = e.selectedObjects[0] as LECBase;
				if (obj.ParentJob != CurrentJob)
					return;
				obj.ParentJob.OnObjectPropertyChange(e);
			}
			else if (e.selectedObjects[0] is ProjectionModel)
			{
				// Direct projection edits reload the model, update the job, broadcast a transform
				// so matrices are read back, and push the projection.
				ProjectionModel inspectorProjectionModel = e.selectedObjects[0] as ProjectionModel;
				if (inspectorProjectionModel.ParentJob != CurrentJob)
					return;
				OnModelProjectionPropertyChange();
				CurrentJob.OnJobPropertyChange(e);
				// 3d view projectionmodel changes need to be synched up on the dlllib side of things
				// since more settings come out of the projection model than there is a panel -
				// i forget most of the things that get stuffed in there.
				LECLibrary.Instance.ManagedJobEvent(this, new LECJobEventArgs(LECJobEventType.On3DModelTransform, new LECJob[] { CurrentJob }));
				LECLibrary.Instance.SetJobProps(CurrentJob, UndoRedoState.URS_LensProjectionModel);
			}
			else if (e.selectedObjects[0] is LECSegment)
			{
				// Segment edits are checked against the job that owns the segment's polyline and
				// are pushed as node changes.
				LECSegment inspectorSegment = e.selectedObjects[0] as LECSegment;
				if (inspectorSegment.ParentPolySegment.ParentObject.ParentJob != CurrentJob)
					return;
				CurrentJob.OnSegmentPropertyChange(e);
				LECLibrary.Instance.SetJobProps(CurrentJob, UndoRedoState.URS_Nodes);
			}
		}

		/// <summary>
		/// Same marshalling as the other library notifications, for clipboard events.
		/// </summary>
		internal void LECLibrary_OnClipboardEvent(object sender, LECClipboardEventArgs e)
		{
			// "delay" method to avoid cross thread ui notifications.
			// i forgot that machine native windows messages need to return
			// in a timely manner, and DoEvents() was blowing root beer
			// out of my ass while trying to dismiss a messagebox here.
			if (this.ParentForm == null)
				return;
			if (this.ParentForm.IsHandleCreated == false)
				return;
			if (this.ParentForm.InvokeRequired == true)
			{
				object[] args = new object[] { sender, e };
				// post native event notification.
				this.BeginInvoke(new LECLibrary.ClipboardNotification(Invoke_OnClipboardEvent), args);
			}
			else
				Invoke_OnClipboardEvent(sender, e);
		}

		/// <summary>
		/// Tracks cut/paste state and applies pastes and profile pastes to this job. Events without
		/// a job as parent are ignored.
		/// </summary>
		internal void Invoke_OnClipboardEvent(object sender, LECClipboardEventArgs e)
		{
			if (e.parentObject == null || !(e.parentObject is LECJob))
				return;

			// Cut and copy only set or clear cutOperationPending here. The clipboard contents are
			// kept by the library.
			switch (e.eventType)
			{
				// inflection mode means cut, copy, paste refer to the vector nodes, which means the disposition of these
				// nodes is handled by the LECJob directly.
				case LECClipboardEventType.CutObject:
					// don't cut if the source is from a different job.
					if ((e.parentObject as LECJob) == CurrentJob)
						this.cutOperationPending = true;
					else
						this.cutOperationPending = false;
					break;
				// A copy cancels any pending cut, so a following paste will not delete the
				// originals.
				case LECClipboardEventType.CopyObject:
					// good source of nodes to paste.  Nothing else to do.
					this.cutOperationPending = false;
					break;
				// Only pastes aimed at this job clone the clipboard objects. A successful clone is
				// recorded as URS_Copy.
				case LECClipboardEventType.PasteObject:
					// get the object out of the clipboard.
					if ((e.parentObject as LECJob) == CurrentJob)
					{
						if ((e.objArray != null) && (e.objArray.Length > 0))
							if (CurrentJob.CloneObjects(e.objArray) == LECResponse.lec_response_ok)
								LECLibrary.Instance.SetJobProps(this.CurrentJob, UndoRedoState.URS_Copy);
					}
					break;
				// A pending cut deletes the objects carried by this event once the paste has
				// finished, recorded as a deletion.
				case LECClipboardEventType.PasteComplete:
					// wait until the paste action has completed because a "CutObject" means data that has
					// been copied - once the last paste has been accomplished, you can delete the
					// cut objects, otherwise the newly added nodes get removed from the target job
					// as well since the old nodes had been in the lecjob's child list.
					if (this.cutOperationPending == true)
					{
						if ((e.objArray != null) && (e.objArray.Length > 0))
						{
							CurrentJob.DeleteObjects(e.objArray);
							LECLibrary.Instance.SetJobProps(this.CurrentJob, UndoRedoState.URS_Deletion);
						}
					}
					// The pending flag is cleared after every paste completion, so one cut is
					// resolved by at most one paste.
					this.cutOperationPending = false;
					break;

				// Gives every mark in the event the library's clipboard profile. Null entries are
				// skipped. Then one undo step is pushed and the inspector refreshed.
				case LECClipboardEventType.PasteProfile:
					if ((e.parentObject as LECJob) == CurrentJob)
					{
						if ((e.objArray != null) && (e.objArray.Length > 0))
						{
							foreach (LECMark m in e.objArray)
							{
								if (m == null)
									continue;

								// Each mark gets the profile and a "MarkingProfile"
								// property-change notice, so the job treats it like an inspector
								// edit.
								m.CurrentMarkingProfile = LECLibrary.Instance.ClipboardMarkingProfile;
								CurrentJob.OnObjectPropertyChange(new CalriNo.MarkerLib.NET.LECPropertyEventArgs(e.objArray, m.CurrentMarkingProfile, "MarkingProfile"));
							}
							LECLibrary.Instance.SetJobProps(this.CurrentJob, UndoRedoState.URS_ObjectPropertyChanged);
							LECLibrary.Instance.PropertyInspectorBrowseObjects(this, CurrentJob.SelectedObjectList.ToArray());
						}
					}
					break;
				case LECClipboardEventType.CopyProfile:
				case LECClipboardEventType.CopyLibraryProfile:
					break;

			}
		}

		/// <summary>
		/// Same marshalling as the other library notifications, for ruler visibility changes.
		/// </summary>
		internal void LECLibrary_OnRulerVisibilityEvent(object sender, bool visibility)
		{
			// "delay" method to avoid cross thread ui notifications.
			// i forgot that machine native windows messages need to return
			// in a timely manner, and DoEvents() was blowing root beer
			// out of my ass while trying to dismiss a messagebox here.
			if (this.ParentForm == null)
				return;
			if (this.ParentForm.IsHandleCreated == false)
				return;
			if (this.ParentForm.InvokeRequired == true)
			{
				object[] args = new object[] { sender, visibility };
				// post native event notification.
				this.BeginInvoke(new LECLibrary.RulerVisibilityEventHandler(Invoke_OnRulerVisibilityEvent), args);
			}
			else
				Invoke_OnRulerVisibilityEvent(sender, visibility);
		}

		/// <summary>
		/// The job is redrawn so rulers appear or disappear. The visibility value itself is not
		/// used here.
		/// </summary>
		internal void Invoke_OnRulerVisibilityEvent(object sender, bool visibility)
		{
			if (this.CurrentJob != null)
				this.CurrentJob.Refresh();
		}

		/// <summary>
		/// Same marshalling as the other library notifications, for remote-API requests.
		/// </summary>
		internal void LECLibrary_OnRemoteAPIEvent(ulong jobRef, ulong objRef, LECDefinitions.RemoteAPIEvent apiEvent, string s)
		{
			// "delay" method to avoid cross thread ui notifications.
			// i forgot that machine native windows messages need to return
			// in a timely manner, and DoEvents() was blowing root beer
			// out of my ass while trying to dismiss a messagebox here.
			if (this.ParentForm == null)
				return;
			if (this.ParentForm.IsHandleCreated == false)
				return;
			if (this.ParentForm.InvokeRequired == true)
			{
				object[] args = new object[] { jobRef, objRef, apiEvent, s };
				// post native event notification.
				this.BeginInvoke(new LECLibrary.RemoteAPIEventNotification(Invoke_OnRemoteAPIEvent), args);
			}
			else
				Invoke_OnRemoteAPIEvent(jobRef, objRef, apiEvent, s);
		}
		
		/// <summary>
		/// Runs a remote-API request against this job when the job reference matches. Response
		/// codes from the helpers are not passed on.
		/// </summary>
		internal void Invoke_OnRemoteAPIEvent(ulong jobRef, ulong objRef, LECDefinitions.RemoteAPIEvent apiEvent, string s)
		{
			if (currentJob == null)
				return;
			// Requests for other jobs are ignored, so several containers can share the one
			// library.
			if (jobRef != currentJob.JobRef)
				return;

			switch (apiEvent)
			{
				case LECDefinitions.RemoteAPIEvent.api_job_save:
					this.RemoteAPISaveJob(s);
					break;
				case LECDefinitions.RemoteAPIEvent.api_add_object:
					this.RemoteAPIAddObject(objRef, s);
					break;
				case LECDefinitions.RemoteAPIEvent.api_refresh_object:
					this.RemoteAPIRefreshObject(objRef, s);
					break;
				case LECDefinitions.RemoteAPIEvent.api_refresh_all:
					this.RemoteAPIRefreshAllObjects(s);
					break;
				case LECDefinitions.RemoteAPIEvent.api_delete_object:
					this.RemoteAPIDeleteObject(objRef, s);
					break;
			}
		}

		/// <summary>
		/// Same marshalling as the other library notifications, for option changes.
		/// </summary>
		private void LECLibrary_OnOptionsChangeEvent(object sender, LECOptionEventArgs e)
		{
			// "delay" method to avoid cross thread ui notifications.
			// i forgot that machine native windows messages need to return
			// in a timely manner, and DoEvents() was blowing root beer
			// out of my ass while trying to dismiss a messagebox here.
			if (this.ParentForm == null)
				return;
			if (this.ParentForm.IsHandleCreated == false)
				return;
			if (this.ParentForm.InvokeRequired == true)
			{
				object[] args = new object[] { sender, e };
				// post native event notification.
				this.BeginInvoke(new LECLibrary.OptionsChangeNotification(Invoke_OnOptionsChangeEvent), args);
			}
			else
				Invoke_OnOptionsChangeEvent(sender, e);
		}

		/// <summary>
		/// Applies changes to the default lens, laser or motion system to this job, or redraws it
		/// for preview flag changes. Changes this control sent, and changes arriving while there is
		/// no job, are ignored.
		/// </summary>
		private void Invoke_OnOptionsChangeEvent(object sender, LECOptionEventArgs e)
		{
			if (sender == this)
				return;

			if (this.CurrentJob == null)
				return;

			switch (e.type)
			{
				// The job takes the new default lens. Without contour capability the projection is
				// reset to a new model, otherwise the 3D deflection model is rebuilt.
				case LECOptionsType.DefaultDeflectionSystem:
					{
						this.CurrentJob.CurrentLens = LECLibrary.Instance.DefaultDeflectionSystem;

						// deflection system should manage the
						// default profile in this case.
						if (this.CurrentJob.ContourCapable == false)
						{
							// A new ProjectionModel replaces the old one, so a non-contour lens
							// keeps no 3D settings.
							ProjectionModel projMod = new ProjectionModel();
							this.CurrentJob.ModelProjection = projMod;
						}
						else
						{
							SetThreeAxisDeflectionSystem();
						}
						this.CurrentJob.ManageBrowsableProps(new LECPropertyEventArgs(new object[]{CurrentJob}));
						LECLibrary.Instance.SetJobProps(this.CurrentJob, UndoRedoState.URS_Margins);
					}
					break;

				// A laser change also refreshes every object, after the properties are pushed.
				case LECOptionsType.DefaultLaser:
					{
						CurrentJob.CurrentLaser = LECLibrary.Instance.DefaultLaser;
						CurrentJob.ManageBrowsableProps(new LECPropertyEventArgs(new object[] { CurrentJob }));
						LECLibrary.Instance.SetJobProps(this.CurrentJob, UndoRedoState.URS_Margins);
						// The objects are refreshed after the push, so they see the new laser.
						CurrentJob.RefreshAllObjects();
					}
					break;

				case LECOptionsType.DefaultMotionSystem:
					{
						CurrentJob.CurrentMotion = LECLibrary.Instance.DefaultMotion;
						CurrentJob.ManageBrowsableProps(new LECPropertyEventArgs(new object[] { CurrentJob }));
						LECLibrary.Instance.SetJobProps(this.CurrentJob, UndoRedoState.URS_Margins);
					}
					break;

				// Preview flag changes only need a redraw.
				case LECOptionsType.ObjPreviewFlags:
					CurrentJob.Refresh();
					break;

				case LECOptionsType.UICulture:
					break;

				case LECOptionsType.DockPermissions:
					break;
			}
		}

		/// <summary>
		/// Display-unit changes repaint the canvas and re-evaluate the projection's browsable
		/// properties when there is one.
		/// </summary>
		internal void LECLibrary_OnDisplayUnitsChanged(object sender)
		{
			scrollableControl.Invalidate();

			// Both the job and its projection may be missing here, so both are checked.
			if (CurrentJob != null && CurrentJob.ModelProjection != null)
				CurrentJob.ModelProjection.ManageBrowsableProps();
		}

		#endregion

		#region hungarian stuff - do not remove

		private void toolStripDropDownButtonEditMode_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			if (e.ClickedItem.Text.Equals(LocStr.GetLocStr(4464)) == true)
				currentJob.SetMousePointerMode(MouseMode.InflectionEdit);
			else
				currentJob.SetMousePointerMode(MouseMode.NodeEdit);
		}

		/// <summary>
		/// Each toggle button flips its own Checked state, saves it to user settings for
		/// RestoreDrawingModes, and applies it to the job when there is one.
		/// </summary>
		private void toolStripButtonShowColors_Click(object sender, EventArgs e)
		{
			// The button is toggled by hand here, because the designer does not set CheckOnClick.
			this.toolStripButtonShowColors.Checked = !(this.toolStripButtonShowColors.Checked);
			Properties.Settings.Default.JobContainerShowColors = this.toolStripButtonShowColors.Checked;
			if (this.currentJob != null)
			{
				this.currentJob.ShowColors = this.toolStripButtonShowColors.Checked;
				this.scrollableControl.Invalidate();
			}
		}

		private void toolStripButtonShowJumps_Click(object sender, EventArgs e)
		{
			this.toolStripButtonShowJumps.Checked = !(this.toolStripButtonShowJumps.Checked);
			Properties.Settings.Default.JobContainerShowJumps = this.toolStripButtonShowJumps.Checked;
			if (this.currentJob != null)
			{
				this.currentJob.ShowJumps = this.toolStripButtonShowJumps.Checked;
				this.scrollableControl.Invalidate();
			}
		}

		private void toolStripButtonShowDirection_Click(object sender, EventArgs e)
		{
			this.toolStripButtonShowDirection.Checked = !(this.toolStripButtonShowDirection.Checked);
			Properties.Settings.Default.JobContainerShowDirection = this.toolStripButtonShowDirection.Checked;
			if (this.currentJob != null)
			{
				this.currentJob.ShowDirection = this.toolStripButtonShowDirection.Checked;
				this.scrollableControl.Invalidate();
			}
		}

		private void toolStripButtonArrayPreview_Click(object sender, EventArgs e)
		{
			this.toolStripButtonArrayPreview.Checked = !(this.toolStripButtonArrayPreview.Checked);
			Properties.Settings.Default.JobContainerShowPreview = this.toolStripButtonArrayPreview.Checked;
			if (this.currentJob != null)
			{
				this.currentJob.ShowArrayPreview = this.toolStripButtonArrayPreview.Checked;
				this.scrollableControl.Invalidate();
			}
		}

		/// <summary>
		/// Layer submenu items carry their Layer in Tag. Clicks from anything else are ignored.
		/// </summary>
		private void layerItem_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem tsmi = sender as ToolStripMenuItem;
			if (tsmi == null || !(tsmi.Tag is Layer))
				return;

			MoveSelectedToLayer(tsmi.Tag as Layer);
		}

		/// <summary>
		/// The track bar sets the node scale as a fraction. For example, a value of 150 gives 1.5
		/// and the text "150%". The canvas is then repainted.
		/// </summary>
		private void nodeScaleBar_Scroll(object sender, EventArgs e) {
			// The scale is kept in drawingutils.NodeScale rather than in this control, so it is
			// read back when the control becomes visible.
			drawingutils.NodeScale = (float)nodeScaleBar.Value / 100f;
			nodeScaleTextBox.Text = nodeScaleBar.Value + "%";
			scrollableControl.Invalidate();
		}

		/// <summary>
		/// Whenever the control is shown again, the track bar is synced with the stored node scale.
		/// </summary>
		private void JobContainer_VisibleChanged(object sender, EventArgs e) {
			if(Visible)
				UpdateNodeScaleBar();
		}

		/// <summary>
		/// Turns the stored scale back into a percentage. For example, 1.234 gives
		/// Math.Round(123.4) = 123 and the text "123%".
		/// </summary>
		internal void UpdateNodeScaleBar() {
			this.nodeScaleBar.Value = (int)Math.Round(drawingutils.NodeScale*100f);
			nodeScaleTextBox.Text = nodeScaleBar.Value + "%";
		}

		#endregion
	}
}
