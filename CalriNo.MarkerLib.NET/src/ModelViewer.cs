/*
 * Hosts a 3D laser projection view with a toolbar and a status strip. A workpiece mesh is loaded
 * and placed from a ProjectionModel, 2D mark lists are collected and handed to the projection
 * control, and the result is drawn. Every call into the control returns a result that is converted
 * into an LECResponse and also raised through On_LPC_Result. The hasWorkpiece flag is set only by
 * a successful LoadCStl, and every pattern method except GetProjectedTablePoints refuses to run
 * until it is set. Display toggles are stored in application settings and reapplied through
 * ManageWorkspaceViews. Progress events from the control drive the status strip's progress bar.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using CalriNo;
using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;
using LaserProjectionControl;
using CalriNo.LECCommonLib;

namespace CalriNo.MarkerLib.NET {
	/// <summary>
	/// The LPC fills the area between the toolbar and the status strip (Dock Fill). It stays hidden
	/// until OnCreateControl finds the license bit and LoadCStl later shows it.
	/// </summary>
	internal sealed class ModelViewer : UserControl {

		#region Events

		/// <summary>
		/// These events re-raise toolbar and control actions to the owner. The mouse events drop
		/// the control's LpcMouseMoveArgs and pass a new empty EventArgs, so listeners get no
		/// coordinates from them.
		/// </summary>
		public event EventHandler Preview_Click;
		public event EventHandler CreateXML_Click;
		public event EventHandler LPC_Mouse_Down;
		public event EventHandler LPC_Mouse_Move;
		public event EventHandler LPC_Mouse_Up;
		public event EventHandler On_LPC_Result;

		#endregion

		#region Properties

		[Description("Last error message")]
		internal String lastErrorMessage {
			// Read straight from the control on each access, so after any call it reports whatever
			// the control last stored.
			get { return LPC.lastErrorMessage; }
		}

		[Description("Allowed angle deviation")]
		private double allowedAngleDeviation {get; set;}

		/// <summary>
		/// Like every color property here, it is write-only and forwards to the control at once; to
		/// read a color back, use lpc.
		/// </summary>
		[Description("background color of the graphics area")]
		internal System.Drawing.Color CanvasColor {
			set { LPC.CanvasColor = value; }
		}

		/// <summary>
		/// Unlike the color properties, this and the other auto-properties below are plain values
		/// held on this wrapper. The control's settings with the same names are set separately, for
		/// example by the designer code or ManageWorkspaceViews.
		/// </summary>
		[Description("rotation angle around z for an additional coordinate system")]
		internal System.Double CustomCoordinatesystemRotation {get; set;}

		[Description("measure points")]
		internal System.Boolean measurePoints {get; set;}

		[Description("view menu mode")]
		internal LaserProjectionControl.ViewMenuModes MenuMode {get; set;}

		[Description("The axis to move when the mouse is dragging")]
		internal LaserProjectionControl.MouseMoveAxes MouseMoveAxis {get; set;}

		[Description("What will the mouse drag")]
		internal LaserProjectionControl.MouseMoveModes MouseMoveMode {get; set;}

		[Description("rendering color for grid points")]
		internal System.Drawing.Color PatternGridColor {
			set { LPC.PatternGridColor = value; }
		}

		[Description("color of jump vector in pattern")]
		internal System.Drawing.Color PatternJumpToColor {
			set { LPC.PatternJumpToColor = value; }
		}

		[Description("color of jump points in pattern")]
		internal System.Drawing.Color PatternJumpToPointColor {
			set { LPC.PatternJumpToPointColor = value; }
		}

		[Description("color of line to points in pattern")]
		internal System.Drawing.Color PatternLineToPointColor {
			set { LPC.PatternLineToPointColor = value; }
		}

		[Description("color of move to lines in pattern")]
		internal System.Drawing.Color PatternMoveToColor {
			set { LPC.PatternMoveToColor = value; }
		}

		[Description("color of move to points in pattern")]
		internal System.Drawing.Color PatternMoveToPointColor {
			set { LPC.PatternMoveToPointColor = value; }
		}

		[Description("error color of projected pattern")]
		internal System.Drawing.Color ProjectedErrorLineColor {
			set { LPC.ProjectedErrorLineColor = value; }
		}

		[Description("Color of error normals")]
		internal System.Drawing.Color ProjectedErrorNormalColor {
			set { LPC.ProjectedErrorNormalColor = value; }
		}

		[Description("Color of unmarkable grid points")]
		internal System.Drawing.Color ProjectedErrorPointColor {
			set { LPC.ProjectedErrorPointColor = value; }
		}

		[Description("rendering color for projected grid points")]
		internal System.Drawing.Color ProjectedGridColor {
			set { LPC.ProjectedGridColor = value; }
		}

		[Description("color of jump vector in pattern")]
		internal System.Drawing.Color ProjectedJumpToColor {
			set { LPC.ProjectedJumpToColor= value; }
		}

		[Description("color of jump points in pattern")]
		internal System.Drawing.Color ProjectedJumpToPointColor {
			set { LPC.ProjectedJumpToPointColor = value; }
		}

		[Description("color of line to lines in pattern")]
		internal System.Drawing.Color ProjectedLineToColor {
			set { LPC.ProjectedLineToColor = value; }
		}

		[Description("color of line to points in pattern")]
		internal System.Drawing.Color ProjectedLineToPointColor {
			set { LPC.ProjectedLineToPointColor = value; }
		}

		[Description("color of move to lines in pattern")]
		internal System.Drawing.Color ProjectedMoveToColor {
			set { LPC.ProjectedMoveToColor = value; }
		}

		[Description("color of move to points in pattern")]
		internal System.Drawing.Color ProjectedMoveToPointColor {
			set { LPC.ProjectedMoveToPointColor = value; }
		}

		[Description("normal color of projected pattern")]
		internal System.Drawing.Color ProjectedNormalColor {
			set { LPC.ProjectedNormalColor = value; }
		}

		[Description("render mode")]
		internal DeflectionSystemLib.RenderMode renderMode {get; set;}

		[Description("display/hide workpiece bounding box")]
		internal System.Boolean showBoundingBox {get; set;}

		[Description("display an additional rotated coordinate system")]
		internal System.Boolean ShowCustomCoordinatesystem {get; set;}

		[Description("display/hide workpiece")]
		internal System.Boolean showWorkpiece {get; set;}

		[Description("show/hide working volume")]
		internal System.Boolean showWorkspace {get; set;}

		[Description("display an additional rotated coordinate system")]
		internal System.Boolean ShowWorkspieceCoordinatesystem {get; set;}

		[Description("get boundigbox of the transformed workpiece")]
		internal STL.CBoundingBox transformedWorkpieceBox {get; set;}

		[Description("unprojected 2D drawing visible")]
		internal System.Boolean UnprojectedDrawingVisible {get; set;}

		[Description("get current view matrix")]
		internal M3D.CMatrix ViewMatrix {get; set;}

		[Description("rendering color for workpiece")]
		internal System.Drawing.Color WorkpieceColor {
			set { LPC.WorkpieceColor =  value; }
		}

		[Description("get stl of working volume")]
		internal STL.CStl Workspace {get; set;}

		[Description("Color of working volume")]
		internal System.Drawing.Color WorkspaceColor {
			set { LPC.WorkspaceColor = value; }
		}

		[Description("Not sure what this does...")]
		internal Double zDefault {get; set;}

		#endregion

		#region Fields

		/// <summary>
		/// Becomes true only after setWorkpiece reports OK in LoadCStl, and is cleared at the start
		/// of each non-null load. The pattern methods test it before touching the control.
		/// </summary>
		private bool hasWorkpiece = false;
		private bool locked;
		/// <summary>
		/// Created in InitializeComponent. Every rendering, projection and view call in this class
		/// goes through this one instance.
		/// </summary>
		private LaserProjectionControl.LaserProjectionControl LPC;
		// Required designer variable.
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolStrip toolStrip;
		private System.Windows.Forms.ToolStripButton toolStripButtonPreviewTableMapping;
		private System.Windows.Forms.StatusStrip statusStrip;
		private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel;
		private System.Windows.Forms.ToolStripSplitButton toolStripSplitButtonView;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem showDeflectionSystemToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem showBeamOnlyToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem hideDeflectionSystemToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem showWorkingVolumeToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem showWorkpieceCoordinateSystemToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem showWorkpieceBoundsToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem zoomFullToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
		private System.Windows.Forms.ToolStripMenuItem topToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem bottomToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem frontToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem backToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem leftToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem rightToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem iSOToolStripMenuItem;
		private System.Windows.Forms.ToolStripButton toolStripButtonCreateXML;
		private System.Windows.Forms.ToolStripMenuItem show2DPatternToolStripMenuItem;

		#endregion

		#region 2DList

		/// <summary>
		/// AddTo2DPatternList appends to this list, Display2DPatternList sends it to the control,
		/// and Clear2DPatternList empties it. LoadCStl does not reset it, so marks added before a
		/// new workpiece loads are still sent afterwards.
		/// </summary>
		private List<MarkLib.CMark> vectorPatternList = new List<MarkLib.CMark>();

		#endregion

		#region Constructor

		/// <summary>
		/// Builds the child controls and wires their events. Licensing, settings and visibility are
		/// handled later, in OnCreateControl.
		/// </summary>
		public ModelViewer() {
			InitializeComponent();
		}

		#endregion

		#region Overrides

		/// <summary>
		/// Runs once, when the control is first created. Both the toolbar and the LPC are hidden
		/// before the license test, so an unlicensed viewer shows only the status strip.
		/// </summary>
		protected override void OnCreateControl() {
			base.OnCreateControl();

			// Forces the window handle to exist so that later BeginInvoke calls from
			// OnStatusChange have a handle to post to.
			if (!IsHandleCreated) {
				CreateHandle();
			}

			toolStrip.Visible = false;
			LPC.Visible = false;

			// The projection control is set up only when bit value 8 is set in the license;
			// without it the toolbar and the control stay hidden.
			if ((LECLibrary.License & 8ul) > 0ul) {
				InitializeLaserProjectionControl();
			}
		}

		#endregion

		[Description("Allowed angle deviation")]
		internal LaserProjectionControl.LaserProjectionControl lpc {
			get { return LPC; }
		}

		/// <summary>
		/// Write-only. It only stores the value in locked.
		/// </summary>
		internal bool Locked {
			set { locked = value; }
		}

		/// <summary>
		/// Call after the control exists. It overwrites the designer's English captions. The
		/// control's own navigation menu texts are passed as a SortedList keyed by names such as
		/// MNU_top.
		/// </summary>
		internal void LocalizeStrings() {
			// Main toolbar
			this.toolStripSplitButtonView.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr((int)(LCID.VIEW));
			// The split button's tooltip uses the same VIEW string as its caption.
			this.toolStripSplitButtonView.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr((int)(LCID.VIEW)); 
			this.showDeflectionSystemToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr((int)(LCID.SHOW_DEFLECTION_SYSTEM));
			this.showBeamOnlyToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr((int)(LCID.SHOW_BEAM_ONLY));
			this.hideDeflectionSystemToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr((int)(LCID.HIDE_DEFLECTION_SYSTEM));
			this.showWorkingVolumeToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr((int)(LCID.SHOW_WORKING_VOLUME));
			this.showWorkpieceCoordinateSystemToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr((int)(LCID.SHOW_WP_PLANE));
			this.showWorkpieceBoundsToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr((int)(LCID.SHOW_WP_Bounds));
			this.show2DPatternToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr((int)(LCID.SHOW_PATTERN));
			this.zoomFullToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr((int)(LCID.ZOOM_TO_FIELD));
			this.topToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr((int)(LCID.TOP));
			this.bottomToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr((int)(LCID.BOTTOM));
			this.frontToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr((int)(LCID.FRONT));
			this.backToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr((int)(LCID.BACK));
			this.leftToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr((int)(LCID.LEFT));
			this.rightToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr((int)(LCID.RIGHT));
			this.iSOToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr((int)(LCID.ISO));
			this.toolStripButtonPreviewTableMapping.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr((int)(LCID.PREVIEW));

			// The status text is reset to READY, the same text that UpdateStatusStrip shows when a
			// projection ends.
			this.toolStripStatusLabel.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr((int)(LCID.READY));
			// SortedList.Add throws on a duplicate key, so each MNU_ key may appear only once in
			// this list.
			System.Collections.SortedList locStrings = new System.Collections.SortedList();
			locStrings.Add("MNU_help", CalriNo.LocalizedStrings.LocStr.GetLocStr((int)(LCID.MNU_HELP)));
			locStrings.Add("MNU_top", CalriNo.LocalizedStrings.LocStr.GetLocStr((int)(LCID.TOP)));
			locStrings.Add("MNU_back", CalriNo.LocalizedStrings.LocStr.GetLocStr((int)(LCID.BACK)));
			locStrings.Add("MNU_bottom", CalriNo.LocalizedStrings.LocStr.GetLocStr((int)(LCID.BOTTOM)));
			locStrings.Add("MNU_front", CalriNo.LocalizedStrings.LocStr.GetLocStr((int)(LCID.FRONT)));
			locStrings.Add("MNU_left", CalriNo.LocalizedStrings.LocStr.GetLocStr((int)(LCID.LEFT)));
			locStrings.Add("MNU_right", CalriNo.LocalizedStrings.LocStr.GetLocStr((int)(LCID.RIGHT)));
			locStrings.Add("MNU_iso", CalriNo.LocalizedStrings.LocStr.GetLocStr((int)(LCID.ISO)));
			locStrings.Add("MNU_zoom_all", CalriNo.LocalizedStrings.LocStr.GetLocStr((int)(LCID.MNU_ZOOM_ALL)));
			locStrings.Add("MNU_zoom_in", CalriNo.LocalizedStrings.LocStr.GetLocStr((int)(LCID.MNU_ZOOM_IN)));
			locStrings.Add("MNU_zoom_out", CalriNo.LocalizedStrings.LocStr.GetLocStr((int)(LCID.MNU_ZOOM_OUT)));
			LPC.setMenuStrings(locStrings);
		}

		/// <summary>
		/// The order matters. The deflection system is set up first, then the toolbar is shown.
		/// Mouse and menu modes are set next, the saved settings are applied, and finally the view
		/// area is hidden until a workpiece loads.
		/// </summary>
		private void InitializeLaserProjectionControl() {
			// Milliseconds since 1999-01-01 UTC, rounded to the nearest whole value and passed to
			// the control in hexadecimal.
			long time = (long) ((DateTime.Now.ToUniversalTime() - new DateTime(1999, 1, 1)).TotalMilliseconds + 0.5);
			LPC.setDeflectionSystem(time.ToString("X"));
			toolStrip.Visible = true;

			// These three values are set on the control directly; the wrapper's own MouseMoveMode,
			// MenuMode and zDefault properties are not read here.
			LPC.MouseMoveMode = LaserProjectionControl.MouseMoveModes.ROTATE_VIEW;
			LPC.MenuMode = LaserProjectionControl.ViewMenuModes.NAVIGATION_BUTTONS;
			LPC.zDefault = 0.0;

			// SetControlsEnabled(false) comes after the settings are applied. It hides the LPC and
			// greys out the View button; LoadCStl turns both back on.
			ManageWorkspaceViews();
			SetControlsEnabled(false);
			LECLibrary.Instance.Log(LoggingFlag.DEBUGGING, "ModelViewer.InitializeLaserProjectionControl - Success");
		}

		/// <summary>
		/// Applies the saved display settings to the control. The menu handlers write the setting
		/// first and then call this method, so it always reads the new value.
		/// </summary>
		private void ManageWorkspaceViews() {
			// send the focus back to the LaserProjectionControl
			// to return zoom, drag functionality and xy movement
			LPC.Focus();

			// Stored values are 0 deflection, 1 beam only and 2 no deflection; any other value
			// falls back to deflection.
			switch (Properties.Settings.Default.ModelViewerDeflectionSystemView) {
				case 0:
					LPC.renderMode = DeflectionSystemLib.RenderMode.Deflection;
					break;
				case 1:
					LPC.renderMode = DeflectionSystemLib.RenderMode.Beam;
					break;
				case 2:
					LPC.renderMode = DeflectionSystemLib.RenderMode.NoDeflection;
					break;
				default:
					LPC.renderMode = DeflectionSystemLib.RenderMode.Deflection;
					break;
			}

			// The four display flags and pattern visibility are copied from settings on every
			// call. Anything changed on the control alone is overwritten the next time a menu
			// handler runs.
			LPC.showWorkspace = Properties.Settings.Default.ModelViewerShowWS;
			LPC.showBoundingBox = Properties.Settings.Default.ModelViewerShowWPBoundingBox;
			LPC.ShowWorkspieceCoordinatesystem = Properties.Settings.Default.ModelViewerShowWPCoordinateSystem;
			LPC.ShowCustomCoordinatesystem = Properties.Settings.Default.ModelViewerShowCustomCoordinateSystem;
			LPC.PatternVisible = Properties.Settings.Default.ModelViewerShow2DPattern;
			// The XML button is hidden every time this runs, so the designer's default visibility
			// never takes effect once the control is initialized.
			toolStripButtonCreateXML.Visible = false;
		}

		/// <summary>
		/// Shows or hides the view area and enables or disables the View drop-down together. The
		/// toolbar's own visibility is set elsewhere.
		/// </summary>
		private void SetControlsEnabled(bool state) {

			LPC.Visible = state;
			toolStripSplitButtonView.Enabled = state;
		}

		/// <summary>
		/// Replaces the deflection system instance the designer code assigned.
		/// </summary>
		internal void SetDeflectionSystem(DeflectionSystemLib.CDeflectionSystem deflectionSystem) {
			LPC.DeflectionSystem = deflectionSystem;
		}

		/// <summary>
		/// LPC is refreshed before the view matrix is read, and the matrix is serialized with
		/// BinaryFormatter; LoadCStl reads these bytes back with UseBytes.
		/// </summary>
		internal byte[] GetViewMatrixBytes() {
			LPC.Refresh();
			M3D.CMatrix viewMatrix = LPC.ViewMatrix;

			IFormatter formatter = new BinaryFormatter();
			MemoryStream ms = new MemoryStream();
			formatter.Serialize(ms, viewMatrix);

			// ToArray copies the whole buffer no matter where the stream position is, so the bytes
			// are complete even though the stream is not rewound.
			Byte[] b = ms.ToArray();
			ms.Close();

			return b;
		}

		#region LasercontrolFunctions

		/// <summary>
		/// Every LPC result goes through here, and On_LPC_Result is raised for every result,
		/// including OK, so listeners can read lastErrorMessage afterwards.
		/// </summary>
		private LECResponse ConvertReturnValue(LaserProjectionControlResult result) {
			// if we have a listener to this event, fire it
			if (On_LPC_Result != null) {
				On_LPC_Result(this, new EventArgs());
			}

			// Both WORKSPACE_VIOLATION and a missing workpiece come back as WORKPIECE_IS_INVALID,
			// so callers cannot tell the two cases apart from the code alone.
			switch (result) {
				case LaserProjectionControlResult.OK:
					return LECResponse.OK;
				case LaserProjectionControlResult.WORKSPACE_VIOLATION:
					return LECResponse.WORKPIECE_IS_INVALID;
				case LaserProjectionControlResult.DEFLECTION_ANGLE_OUT_OF_RANGE:
					return LECResponse.DEFLECTION_ANGLE_OUT_OF_RANGE;
				case LaserProjectionControlResult.WRONG_INPUT_PARAMETERS:
					return LECResponse.WRONG_INPUT_PARAMETERS;
				case LaserProjectionControlResult.LASERCONTROL_ERROR:
					return LECResponse.LASERCONTROL_ERROR;
				// Any result without its own mapping is reported as WRONG_INPUT_PARAMETERS.
				default:
					return LECResponse.WRONG_INPUT_PARAMETERS;
			}
		}

		/// <summary>
		/// The values are passed through unchanged. No factor of 1000 is applied on the way back,
		/// unlike the position arguments on the way in.
		/// </summary>
		internal void GetWorkpieceMatrix(out double x, out double y,out double z, out double roll,out double pitch, out double yaw) {
			LPC.getWorkpieceMatix(out x, out y, out z, out roll, out pitch, out yaw);
		}

		/// <summary>
		/// Returns the control's current box object, not a copy made here.
		/// </summary>
		internal STL.CBoundingBox GetWorkpieceBB() {
			return LPC.transformedWorkpieceBox;
		}

		private M3D.CVector GetMarking0PointVector(ProjectionModel pm) {
			// Model values are divided by 1000 before they reach the control; a value of 1500
			// becomes 1.5. The same scale is used for every location and length passed to LPC.
			return new M3D.CVector(pm.Marking0PointX / 1000, pm.Marking0PointY / 1000, pm.Marking0PointZ / 1000);
		}

		private M3D.CVector GetCylinderAxisPointVector(ProjectionModel pm) {
			// The axis point sits one start radius below the workpiece location in z. Example:
			// ZLocation 50 and CylinderStartRadius 20 give z = 30 / 1000 = 0.03.
			return (new M3D.CVector(pm.XLocation / 1000, pm.YLocation / 1000, (pm.ZLocation-pm.CylinderStartRadius) / 1000));
		}

		/// <summary>
		/// The axis direction gets the same 1/1000 scale, so (0, 0, 1000) becomes (0, 0, 1): the
		/// direction is kept and only the length changes.
		/// </summary>
		private M3D.CVector GetCylinderAxisVectorVector(ProjectionModel pm) {
			return (new M3D.CVector(pm.CylinderAxisVectorX / 1000, pm.CylinderAxisVectorY / 1000, pm.CylinderAxisVectorZ / 1000));
		}

		/// <summary>
		/// Re-places the current workpiece and changes the projection mode without reloading the
		/// mesh. It does not touch hasWorkpiece or the wrapping cylinder, and it reads
		/// pm.ProjectionMode rather than the lpcProjectionMode used by LoadCStl.
		/// </summary>
		internal void RefreshProjectionModel(ProjectionModel pm) {
			// setWorkpieceMatrix and the mode change may move the camera, so the view is saved
			// here and restored at the end to keep what the user is looking at.
			M3D.CMatrix mtx = LPC.ViewMatrix;
			// The angle limit is sent before the matrix, in the same order LoadCStl uses.
			LPC.allowedAngleDeviation = pm.AllowedAngleDeviation;

			LPC.setWorkpieceMatrix(	pm.XLocation / 1000,
									pm.YLocation / 1000,
									pm.ZLocation / 1000,
									pm.Roll,
									pm.Pitch,
									pm.Yaw,
									1
				);

			// Z projection maps to direct mode and cylindrical projection to cylinder mode; polar
			// wrapping and any unlisted value map to polar mode.
			switch (pm.ProjectionMode) {
				case LECDefinitions.VectorProjectionMode.vpm_ZProjection:
					LPC.ProjectionMode = LaserProjectionControl.ProjectionModes.PMODE_DIRECT;
					break;
				case LECDefinitions.VectorProjectionMode.vpm_CylindricalProjection:
					LPC.ProjectionMode = LaserProjectionControl.ProjectionModes.PMODE_CYLINDER;
					break;
				case LECDefinitions.VectorProjectionMode.vpm_PolarWrapping:
				default:
					LPC.ProjectionMode = LaserProjectionControl.ProjectionModes.PMODE_POLAR;
					break;
			}

			LPC.ViewMatrix = mtx;
			LPC.Refresh(); //Force a refresh of the display
		}

		/// <summary>
		/// A null stl returns INVALID_PARAMETER before any state changes, so a workpiece loaded
		/// earlier stays valid. stl is passed by ref but is not reassigned in this method.
		/// </summary>
		internal LECResponse LoadCStl(ref STL.CStl stl, ProjectionModel model, ViewMatrixMode mode) {
			if (stl == null) return LECResponse.INVALID_PARAMETER;
			// Cleared first so that a failed load below leaves every pattern call refusing with
			// WORKPIECE_IS_INVALID until a later load succeeds.
			hasWorkpiece = false;

			// The view is shown before loading, so it stays visible even when a step below fails.
			SetControlsEnabled(true);
			LPC.Visible = true;

			// The view is captured before the workpiece is replaced so UseCurrent can put the
			// camera back afterwards.
			M3D.CMatrix mtx = LPC.ViewMatrix;
			LPC.allowedAngleDeviation = model.AllowedAngleDeviation;

			// The last argument 1 is passed unchanged on every call; roll, pitch and yaw are
			// passed without scaling, unlike the positions.
			LPC.setWorkpieceMatrix(	model.XLocation / 1000,
									model.YLocation / 1000,
									model.ZLocation / 1000,
									model.Roll,
									model.Pitch,
									model.Yaw,
									1
				);

			LaserProjectionControlResult lpcResult;
			LECResponse lecResponse;

			// In cylinder mode the wrapping cylinder has to be set before the mesh; if that fails
			// the method returns early and the workpiece stays unset.
			if (model.lpcProjectionMode == LPCProjectionModes.CYLINDER) {
				// The radius is scaled like the positions: CylinderStartRadius 20 becomes 0.02.
				// ChordError is passed without scaling.
				lpcResult = LPC.SetCylinderForWrapping( GetCylinderAxisPointVector(model),
														GetCylinderAxisVectorVector(model),
														model.CylinderStartRadius / 1000,
														model.ChordError
					);

				lecResponse = ConvertReturnValue(lpcResult);
				if (lecResponse != LECResponse.OK) return lecResponse;
			}
			//load meshes
			lpcResult = LPC.setWorkpiece(stl);
			lecResponse = ConvertReturnValue(lpcResult);

			if (lecResponse != LECResponse.OK) { return lecResponse; }
			hasWorkpiece = true;

			// Default has no case here, so the view stays as setWorkpiece left it.
			switch(mode) {

				case ViewMatrixMode.UseBytes:
					if(model.ViewMatrixBytes != null) {
						// Bytes come from GetViewMatrixBytes; the binder limits which types may be
						// created while reading them. When ViewMatrixBytes is null the view is
						// left as setWorkpiece left it.
						Stream ms = new MemoryStream(model.ViewMatrixBytes);
						IFormatter ifm = new BinaryFormatter();
						ifm.Binder = new ViewMatrixBinder();
						// The cast throws if the top object is not a CMatrix, and any exception
						// from Deserialize or the binder passes to the caller. At that point
						// hasWorkpiece is already true.
						M3D.CMatrix matrix = (M3D.CMatrix)ifm.Deserialize(ms);
						LPC.ViewMatrix = matrix;
						ms.Close();
					}
					break;
				case ViewMatrixMode.UseCurrent:
					LPC.ViewMatrix = mtx;
					LPC.Refresh(); //force a refresh of the display
					break;
			}
            // Runs only when the load succeeded. Every early return above skips it.
            model.ManageBrowsableProps();

			return LECResponse.OK;
		}

		#region Patternlist

		/// <summary>
		/// Clearing also pushes the empty list to the control, so the displayed pattern is emptied
		/// as well.
		/// </summary>
		internal LECResponse Clear2DPatternList() {
			if (!hasWorkpiece) { return LECResponse.WORKPIECE_IS_INVALID; }
			vectorPatternList.Clear();
			// The result of set2dPattern is returned, so clearing can still report a control error
			// even though the local list is already empty.
			return SetPatternListToLPC(vectorPatternList);
		}

		/// <summary>
		/// Only appends to the local list; nothing reaches the control until Display2DPatternList
		/// is called. Repeated calls add duplicate marks.
		/// </summary>
		internal LECResponse AddTo2DPatternList(List<MarkLib.CMark> patternList) {
			// A null list is refused only after the workpiece check, so without a workpiece a null
			// argument yields WORKPIECE_IS_INVALID.
			if (!hasWorkpiece) { return LECResponse.WORKPIECE_IS_INVALID; }
			if (patternList == null) { return LECResponse.INVALID_PARAMETER; }
			vectorPatternList.AddRange(patternList);
			return LECResponse.OK;
		}

		/// <summary>
		/// First sends the whole accumulated list to the control, then projects it. If sending
		/// fails, no projection runs.
		/// </summary>
		internal LECResponse Display2DPatternList(ProjectionModel projection) {
			if (!hasWorkpiece) { return LECResponse.WORKPIECE_IS_INVALID; }
			LECResponse lecResult = SetPatternListToLPC(vectorPatternList);
			if (lecResult != LECResponse.OK) { return lecResult; }
			// Uses the model's marking plane height and shows no progress bar, unlike
			// DisplayTablePoints.
			return DisplayPatternList(projection, projection.MarkingPlaneHeight, false);
		}

		/// <summary>
		/// Replaces the control's pattern with tablePoints; the accumulated vectorPatternList is
		/// left untouched.
		/// </summary>
		internal LECResponse DisplayTablePoints(List<MarkLib.CMark> tablePoints, ProjectionModel projection, Double zProjectionHeight) {
			// Sends tablePoints in place of the current pattern. A later Display2DPatternList
			// sends vectorPatternList again and replaces it.
			if (!hasWorkpiece) { return LECResponse.WORKPIECE_IS_INVALID; }
			LECResponse lecResult = SetPatternListToLPC(tablePoints);
			if (lecResult != LECResponse.OK) { return lecResult; }
			return DisplayPatternList(projection, zProjectionHeight, true);
		}

		/// <summary>
		/// Unlike the other pattern methods, this does not test hasWorkpiece. Without a workpiece
		/// the result is whatever the control reports. The control fills the list passed by
		/// reference.
		/// </summary>
		internal LECResponse GetProjectedTablePoints(ref List<MarkLib.CMark> projectedPoints) {
			LaserProjectionControlResult lpcResult = LPC.getProjectedPattern(ref projectedPoints);
			LECResponse lecResult = ConvertReturnValue(lpcResult);
			if (lecResult != LECResponse.OK) {
				LECLibrary.Instance.Log(LoggingFlag.DEBUGGING, "ModelViewer.GetProjectedTablePoints.LPC.getProjectedPattern - Failed with error code " + lpcResult.ToString());
			}
			
			return lecResult;
		}

		/// <summary>
		/// Repeats the workpiece test, so this private helper refuses on its own even if a caller
		/// skipped it.
		/// </summary>
		private LECResponse SetPatternListToLPC(List<MarkLib.CMark> patternList) {
			if (!hasWorkpiece) { return LECResponse.WORKPIECE_IS_INVALID; }
			LaserProjectionControlResult lpcResult = LPC.set2dPattern(patternList);
			LECResponse lecResult = ConvertReturnValue(lpcResult);
			if (lecResult != LECResponse.OK) {
				LECLibrary.Instance.Log(LoggingFlag.DEBUGGING, "ModelViewer.SetPatternListToLPC.LPC.set2dPattern - Failed with error code " + lpcResult.ToString());
			}
			return lecResult;
		}

		/// <summary>
		/// The progress bar is driven by events: a call with 0 shows the bar without moving it,
		/// each LpcProgress event adds 1, and -1 at the end resets and hides it. Even with
		/// showProgressBar false, progress events from the control still show and advance the bar
		/// until the final reset.
		/// </summary>
		private LECResponse DisplayPatternList(ProjectionModel pm, Double zProjectionHeight, Boolean showProgressBar) {
			try {
				LaserProjectionControlResult lpcResult = LaserProjectionControlResult.OK;

				// The 2D pattern is moved only in z, by the projection height in the same 1/1000
				// scale; x, y and the rotations stay at zero.
				LPC.set2dMatrix(0, 0, (zProjectionHeight / 1000), 0, 0, 0, 1);

				if (showProgressBar) {
					// A value of 0 makes the bar visible at its current value and sets the label
					// to PROJECTING_POINTS.
					OnStatusChange(this, 0, CalriNo.LocalizedStrings.LocStr.GetLocStr((int)(LCID.PROJECTING_POINTS)));
				}

				// Any mode other than these three runs no projection, and lpcResult stays OK.
				switch (pm.lpcProjectionMode) {
					case LPCProjectionModes.SEMISPHERE:
						lpcResult = LPC.projectPattern();
						break;
					case LPCProjectionModes.ANGULAR:
						lpcResult = LPC.polarWrapping();
						break;
					case LPCProjectionModes.CYLINDER:
						lpcResult = LPC.cylinderWrapping();
						break;
				}

				// This reset runs whether or not the bar was shown, so it also hides a bar that
				// progress events made visible.
				OnStatusChange(this, -1, CalriNo.LocalizedStrings.LocStr.GetLocStr((int)(LCID.READY)));

				// The result only raises On_LPC_Result; OK is returned whatever the projection
				// reported, so callers learn of projection errors only through that event.
				ConvertReturnValue(lpcResult);
				return LECResponse.OK;

			} catch (Exception ex) {
				// Hides the progress bar again after a failure, so it is not left showing a
				// partial value.
				OnStatusChange(this, -1, CalriNo.LocalizedStrings.LocStr.GetLocStr((int)(LCID.READY)));
				LECLibrary.Instance.Log(LoggingFlag.DEBUGGING, "ModelViewer.DisplayPattern - Exception - " + ex.Message);
				return LECResponse.UNKNOWN_ERROR;
			}
		}

		#endregion

		#endregion

		#region Event Handling

		/// <summary>
		/// A progressValue of -1 resets and hides the bar, and any other value is added to it.
		/// Calls from other threads are posted to the UI thread; without a parent form or its
		/// handle the update is dropped.
		/// </summary>
		private void OnStatusChange(object sender, int progressValue, string statusLabel) {
			if (ParentForm == null) {
				return;
			}

            if (!ParentForm.IsHandleCreated) {
				return;
			}

			if (ParentForm.InvokeRequired) {
				// The argument order must match StatusStripUIHandler, because BeginInvoke maps the
				// array to parameters by position.
				object[] args = { sender, progressValue, statusLabel };
				this.BeginInvoke(new StatusStripUIHandler(this.UpdateStatusStrip), args);
				return;
			}
			UpdateStatusStrip(this, progressValue, statusLabel);
		}

		/// <summary>
		/// Touches the strip's items directly, so it must run on the UI thread. OnStatusChange
		/// makes sure of that.
		/// </summary>
		private void UpdateStatusStrip(object sender, int progressValue, string statusLabel) {
			if (progressValue == -1) {
				// reset and hide the progress bar
				toolStripProgressBar.Value = 0;
				toolStripProgressBar.Visible = false;
			} else {
				// Example: a bar at 40 with a step of 1 becomes 41; after 60 such steps it reaches
				// 100 and further steps leave it there.
				int currentValue = toolStripProgressBar.Value;
				// Increments that would go past 100 are skipped rather than clamped, so at 99 a
				// step of 2 leaves the bar at 99.
				if (currentValue + progressValue <= 100) {
					toolStripProgressBar.Value += progressValue;
				}
				toolStripProgressBar.Visible = true;
			}

			// An empty label keeps the current status text, which is how the per-step progress
			// calls update only the bar.
			if (!statusLabel.Equals(string.Empty)) {
				toolStripStatusLabel.Text = statusLabel;
			}

			// Refresh repaints the strip at once instead of waiting for the message loop, so
			// progress can show while a long synchronous projection call is running.
			statusStrip.Refresh();
		}

		/// <summary>
		/// The sender passed on is the LPC, not this wrapper.
		/// </summary>
		private void LPC_LpcMouseDown(object myObject, LpcMouseMoveArgs e) {
			if (LPC_Mouse_Down != null) {
				LPC_Mouse_Down(myObject, new EventArgs());
			}
		}

		private void LPC_LpcMouseMove(object myObject, LpcMouseMoveArgs e) {
			if (LPC_Mouse_Move != null) {
				LPC_Mouse_Move(myObject, new EventArgs());
			}
		}

		/// <summary>
		/// Unlike the down and move handlers, the up handler passes the original EventArgs through.
		/// </summary>
		private void LPC_LpcMouseUp(object myObject, System.EventArgs Args) {
			if (LPC_Mouse_Up != null) {
				LPC_Mouse_Up(myObject, Args);
			}
		}

		/// <summary>
		/// Each progress event from the control moves the bar one step.
		/// </summary>
		private void LPC_LpcProgress(object myObject, EventArgs Args) {
			OnStatusChange(this, 1, string.Empty); // Increment
		}

		/// <summary>
		/// The check marks are re-synced from settings each time the drop-down opens. A stored
		/// value other than 0, 1 or 2 leaves the three deflection items as they were.
		/// </summary>
		private void toolStripSplitButtonView_DropDownOpening(object sender, EventArgs e) {
			switch (Properties.Settings.Default.ModelViewerDeflectionSystemView) {
				case 0:	//Deflection
					showDeflectionSystemToolStripMenuItem.Checked = true;
					showBeamOnlyToolStripMenuItem.Checked = false;
					hideDeflectionSystemToolStripMenuItem.Checked = false;

					break;
				case 1:	//Beam
					showDeflectionSystemToolStripMenuItem.Checked = false;
					showBeamOnlyToolStripMenuItem.Checked = true;
					hideDeflectionSystemToolStripMenuItem.Checked = false;

					break;
				case 2:	//No Deflection
					showDeflectionSystemToolStripMenuItem.Checked = false;
					showBeamOnlyToolStripMenuItem.Checked = false;
					hideDeflectionSystemToolStripMenuItem.Checked = true;

					break;
			}

			// The option that is already active is disabled so it cannot be chosen again.
			showDeflectionSystemToolStripMenuItem.Enabled = !showDeflectionSystemToolStripMenuItem.Checked;
			showBeamOnlyToolStripMenuItem.Enabled = !showBeamOnlyToolStripMenuItem.Checked;
			hideDeflectionSystemToolStripMenuItem.Enabled = !hideDeflectionSystemToolStripMenuItem.Checked;

			// The four toggle items mirror the same settings that ManageWorkspaceViews applies, so
			// the menu and the view agree when the drop-down opens.
			showWorkingVolumeToolStripMenuItem.Checked = Properties.Settings.Default.ModelViewerShowWS;
			showWorkpieceCoordinateSystemToolStripMenuItem.Checked = Properties.Settings.Default.ModelViewerShowWPCoordinateSystem;
			showWorkpieceBoundsToolStripMenuItem.Checked = Properties.Settings.Default.ModelViewerShowWPBoundingBox;
			show2DPatternToolStripMenuItem.Checked = Properties.Settings.Default.ModelViewerShow2DPattern;
		}

		/// <summary>
		/// newValue stays 0 if the sender is none of the three items, which selects the deflection
		/// view.
		/// </summary>
		private void deflectionSystemViewToolStripMenuItem_Click(object sender, EventArgs e) {
			// set checked state for the new view configuration
			int newValue = 0;
			// Comparing by reference lets the three deflection items share this one handler.
			if (sender == showDeflectionSystemToolStripMenuItem) {
				showDeflectionSystemToolStripMenuItem.Checked = true;
				showBeamOnlyToolStripMenuItem.Checked = false;
				hideDeflectionSystemToolStripMenuItem.Checked = false;
				newValue = 0;
			} else if (sender == showBeamOnlyToolStripMenuItem) {
				showDeflectionSystemToolStripMenuItem.Checked = false;
				showBeamOnlyToolStripMenuItem.Checked = true;
				hideDeflectionSystemToolStripMenuItem.Checked = false;
				newValue = 1;
			} else if (sender == hideDeflectionSystemToolStripMenuItem) {
				showDeflectionSystemToolStripMenuItem.Checked = false;
				showBeamOnlyToolStripMenuItem.Checked = false;
				hideDeflectionSystemToolStripMenuItem.Checked = true;
				newValue = 2;
			}

			// store the value so it can be restored on startup
			Properties.Settings.Default.ModelViewerDeflectionSystemView = newValue;

			ManageWorkspaceViews();
		}

		/// <summary>
		/// The designer does not set CheckOnClick, so each toggle handler flips Checked itself,
		/// then stores it, then reapplies all the views.
		/// </summary>
		private void showWorkingVolumeToolStripMenuItem_Click(object sender, EventArgs e) {

			showWorkingVolumeToolStripMenuItem.Checked = !showWorkingVolumeToolStripMenuItem.Checked;

			// store the value so it can be restored on startup
			Properties.Settings.Default.ModelViewerShowWS = showWorkingVolumeToolStripMenuItem.Checked;

			ManageWorkspaceViews();
		}

		private void showWorkpieceCoordinateSystemToolStripMenuItem_Click(object sender, EventArgs e) {
			showWorkpieceCoordinateSystemToolStripMenuItem.Checked = !showWorkpieceCoordinateSystemToolStripMenuItem.Checked;

			// store the value so it can be restored on startup
			Properties.Settings.Default.ModelViewerShowWPCoordinateSystem = showWorkpieceCoordinateSystemToolStripMenuItem.Checked;

			ManageWorkspaceViews();
		}

		private void showWorkpieceBoundsToolStripMenuItem_Click(object sender, EventArgs e) {
			showWorkpieceBoundsToolStripMenuItem.Checked = !showWorkpieceBoundsToolStripMenuItem.Checked;

			// store the value so it can be restored on startup
			Properties.Settings.Default.ModelViewerShowWPBoundingBox = showWorkpieceBoundsToolStripMenuItem.Checked;

			ManageWorkspaceViews();
		}

		private void show2DPatternToolStripMenuItem_Click(object sender, EventArgs e) {
			show2DPatternToolStripMenuItem.Checked = !show2DPatternToolStripMenuItem.Checked;

			// store the value so it can be restored on startup
			Properties.Settings.Default.ModelViewerShow2DPattern = show2DPatternToolStripMenuItem.Checked;

			ManageWorkspaceViews();
		}

		/// <summary>
		/// The ISO item is also wired here but matches no branch, so it leaves the view unchanged.
		/// </summary>
		private void changeViewToolStripMenuItem_Click(object sender, EventArgs e) {
			if (sender == topToolStripMenuItem) {
				LPC.ViewTop();
			} else if (sender == bottomToolStripMenuItem) {
				LPC.ViewBottom();
			} else if (sender == leftToolStripMenuItem) {
				LPC.ViewLeft();
			} else if (sender == rightToolStripMenuItem) {
				LPC.ViewRight();
			} else if (sender == frontToolStripMenuItem) {
				LPC.ViewFront();
			} else if (sender == backToolStripMenuItem) {
				LPC.ViewBack();
			}
		}

		/// <summary>
		/// Wired to the Zoom To Field item. The zoom itself is done by the control.
		/// </summary>
		private void zoomToObjectsToolStripMenuItem_Click(object sender, EventArgs e) {
			LPC.ViewZoomAll();
		}

		/// <summary>
		/// The wait cursor covers only the time Preview_Click listeners run synchronously; it is
		/// put back to Default afterwards, not to whatever cursor was showing before.
		/// </summary>
		private void toolStripButtonPreviewTableMapping_Click(object sender, EventArgs e) {
			// while in design view set cursor to wait
			Cursor.Current = Cursors.WaitCursor;

			// fire event if there are listeners
			if (Preview_Click != null) {
				Preview_Click(sender, e);
			}

			// set cursor back to previous state
			Cursor.Current = Cursors.Default;
		}

		private void toolStripButtonCreateXML_Click(object sender, EventArgs e) {
			// while in design view set cursor to wait
			Cursor.Current = Cursors.WaitCursor;

			// fire event if there are listeners
			if (CreateXML_Click != null) {
				CreateXML_Click(sender, e);
			}

			// set cursor back to previous state
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Passes the original sender and arguments through, unlike ConvertReturnValue, which
		/// raises the event with this wrapper as sender and new empty EventArgs.
		/// </summary>
		private void OnLPCError(object sender, EventArgs e) {
			// send the event along
			if (On_LPC_Result != null) {
				On_LPC_Result(sender, e);
			}
		}

		#endregion

		#region Dispose
		///<summary> 
		/// Clean up any resources being used.
		///</summary>
		protected override void Dispose(bool disposing) {
			// Only the components container is disposed here. The LPC and the strips are child
			// controls and are disposed through the base Control.Dispose.
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion
		#region WinForms Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			DeflectionSystemLib.CDeflectionSystem deflectionSystem = new DeflectionSystemLib.CDeflectionSystem();
			STL.CBoundingBox boundingBox = new STL.CBoundingBox();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModelViewer));
			this.LPC = new LaserProjectionControl.LaserProjectionControl();
			this.toolStrip = new System.Windows.Forms.ToolStrip();
			this.toolStripSplitButtonView = new System.Windows.Forms.ToolStripSplitButton();
			this.showDeflectionSystemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.showBeamOnlyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.hideDeflectionSystemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.showWorkingVolumeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.showWorkpieceCoordinateSystemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.showWorkpieceBoundsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.show2DPatternToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
			this.zoomFullToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
			this.topToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.bottomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.frontToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.backToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.leftToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.rightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.iSOToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButtonPreviewTableMapping = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonCreateXML = new System.Windows.Forms.ToolStripButton();
			this.statusStrip = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
			this.toolStrip.SuspendLayout();
			this.statusStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// LPC
			// 
			this.LPC.AutoSize = true;
			this.LPC.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.LPC.CanvasColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.LPC.CustomCoordinatesystemRotation = 0D;
			this.LPC.DeflectionSystem = deflectionSystem;
			this.LPC.Dock = System.Windows.Forms.DockStyle.Fill;
			this.LPC.DrawtoColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.LPC.Location = new System.Drawing.Point(0, 25);
			this.LPC.measurePoints = false;
			this.LPC.MenuMode = LaserProjectionControl.ViewMenuModes.NAVIGATION_BUTTONS;
			this.LPC.MovetoColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
			this.LPC.Name = "LPC";
			this.LPC.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.LPC.PatternGridColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
			this.LPC.PatternJumpToColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.LPC.PatternJumpToPointColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.LPC.PatternLineToColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.LPC.PatternLineToPointColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.LPC.PatternMoveToColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.LPC.PatternMoveToPointColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.LPC.PatternVisible = true;
			this.LPC.ProjectedErrorLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.LPC.ProjectedErrorNormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.LPC.ProjectedErrorPointColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.LPC.ProjectedGridColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
			this.LPC.ProjectedJumpToColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.LPC.ProjectedJumpToPointColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.LPC.ProjectedLineToColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.LPC.ProjectedLineToPointColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.LPC.ProjectedMoveToColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.LPC.ProjectedMoveToPointColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.LPC.ProjectedNormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.LPC.ProjectionMode = default(LaserProjectionControl.ProjectionModes);
			this.LPC.renderMode = DeflectionSystemLib.RenderMode.Deflection;
			this.LPC.showBoundingBox = false;
			this.LPC.ShowCustomCoordinatesystem = false;
			this.LPC.showWorkpiece = true;
			this.LPC.showWorkspace = false;
			this.LPC.ShowWorkspieceCoordinatesystem = true;
			this.LPC.Size = new System.Drawing.Size(610, 353);
			this.LPC.TabIndex = 0;
			this.LPC.transformedWorkpieceBox = boundingBox;
			this.LPC.ViewMatrix = ((M3D.CMatrix)(resources.GetObject("LPC.ViewMatrix")));
			this.LPC.WorkpieceColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
			this.LPC.WorkspaceColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
			this.LPC.LpcMouseUp += new LaserProjectionControl.LaserProjectionControl.MouseUpHandler(this.LPC_LpcMouseUp);
			this.LPC.LpcMouseDown += new LaserProjectionControl.LaserProjectionControl.MouseDownHandler(this.LPC_LpcMouseDown);
			this.LPC.LpcProgress += new LaserProjectionControl.LaserProjectionControl.ProgressHandler(this.LPC_LpcProgress);
			this.LPC.LpcMouseMove += new LaserProjectionControl.LaserProjectionControl.MouseMoveHandler(this.LPC_LpcMouseMove);
			// 
			// toolStrip
			// 
			this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSplitButtonView,
            this.toolStripSeparator2,
            this.toolStripButtonPreviewTableMapping,
            this.toolStripButtonCreateXML});
			this.toolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
			this.toolStrip.Location = new System.Drawing.Point(0, 0);
			this.toolStrip.Name = "toolStrip";
			this.toolStrip.Size = new System.Drawing.Size(610, 25);
			this.toolStrip.TabIndex = 1;
			// 
			// toolStripSplitButtonView
			// 
			this.toolStripSplitButtonView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripSplitButtonView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showDeflectionSystemToolStripMenuItem,
            this.showBeamOnlyToolStripMenuItem,
            this.hideDeflectionSystemToolStripMenuItem,
            this.toolStripMenuItem1,
            this.showWorkingVolumeToolStripMenuItem,
            this.showWorkpieceCoordinateSystemToolStripMenuItem,
            this.showWorkpieceBoundsToolStripMenuItem,
            this.show2DPatternToolStripMenuItem,
            this.toolStripMenuItem2,
            this.zoomFullToolStripMenuItem,
            this.toolStripMenuItem3,
            this.topToolStripMenuItem,
            this.bottomToolStripMenuItem,
            this.frontToolStripMenuItem,
            this.backToolStripMenuItem,
            this.leftToolStripMenuItem,
            this.rightToolStripMenuItem,
            this.iSOToolStripMenuItem});
			this.toolStripSplitButtonView.Image = ((System.Drawing.Image)(resources.GetObject("toolStripSplitButtonView.Image")));
			this.toolStripSplitButtonView.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripSplitButtonView.Name = "toolStripSplitButtonView";
			this.toolStripSplitButtonView.Size = new System.Drawing.Size(48, 22);
			this.toolStripSplitButtonView.Text = "View";
			this.toolStripSplitButtonView.DropDownOpening += new System.EventHandler(this.toolStripSplitButtonView_DropDownOpening);
			// 
			// showDeflectionSystemToolStripMenuItem
			// 
			this.showDeflectionSystemToolStripMenuItem.Name = "showDeflectionSystemToolStripMenuItem";
			this.showDeflectionSystemToolStripMenuItem.Size = new System.Drawing.Size(265, 22);
			this.showDeflectionSystemToolStripMenuItem.Text = "Show DeflectionSystem";
			this.showDeflectionSystemToolStripMenuItem.Click += new System.EventHandler(this.deflectionSystemViewToolStripMenuItem_Click);
			// 
			// showBeamOnlyToolStripMenuItem
			// 
			this.showBeamOnlyToolStripMenuItem.Name = "showBeamOnlyToolStripMenuItem";
			this.showBeamOnlyToolStripMenuItem.Size = new System.Drawing.Size(265, 22);
			this.showBeamOnlyToolStripMenuItem.Text = "Show Beam Only";
			this.showBeamOnlyToolStripMenuItem.Click += new System.EventHandler(this.deflectionSystemViewToolStripMenuItem_Click);
			// 
			// hideDeflectionSystemToolStripMenuItem
			// 
			this.hideDeflectionSystemToolStripMenuItem.Name = "hideDeflectionSystemToolStripMenuItem";
			this.hideDeflectionSystemToolStripMenuItem.Size = new System.Drawing.Size(265, 22);
			this.hideDeflectionSystemToolStripMenuItem.Text = "Hide Deflection System";
			this.hideDeflectionSystemToolStripMenuItem.Click += new System.EventHandler(this.deflectionSystemViewToolStripMenuItem_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(262, 6);
			// 
			// showWorkingVolumeToolStripMenuItem
			// 
			this.showWorkingVolumeToolStripMenuItem.Name = "showWorkingVolumeToolStripMenuItem";
			this.showWorkingVolumeToolStripMenuItem.Size = new System.Drawing.Size(265, 22);
			this.showWorkingVolumeToolStripMenuItem.Text = "Show Working Volume";
			this.showWorkingVolumeToolStripMenuItem.Click += new System.EventHandler(this.showWorkingVolumeToolStripMenuItem_Click);
			// 
			// showWorkpieceCoordinateSystemToolStripMenuItem
			// 
			this.showWorkpieceCoordinateSystemToolStripMenuItem.Name = "showWorkpieceCoordinateSystemToolStripMenuItem";
			this.showWorkpieceCoordinateSystemToolStripMenuItem.Size = new System.Drawing.Size(265, 22);
			this.showWorkpieceCoordinateSystemToolStripMenuItem.Text = "Show Workpiece Coordinate System";
			this.showWorkpieceCoordinateSystemToolStripMenuItem.Click += new System.EventHandler(this.showWorkpieceCoordinateSystemToolStripMenuItem_Click);
			// 
			// showWorkpieceBoundsToolStripMenuItem
			// 
			this.showWorkpieceBoundsToolStripMenuItem.Name = "showWorkpieceBoundsToolStripMenuItem";
			this.showWorkpieceBoundsToolStripMenuItem.Size = new System.Drawing.Size(265, 22);
			this.showWorkpieceBoundsToolStripMenuItem.Text = "Show Workpiece Bounds";
			this.showWorkpieceBoundsToolStripMenuItem.Click += new System.EventHandler(this.showWorkpieceBoundsToolStripMenuItem_Click);
			// 
			// show2DPatternToolStripMenuItem
			// 
			this.show2DPatternToolStripMenuItem.Name = "show2DPatternToolStripMenuItem";
			this.show2DPatternToolStripMenuItem.Size = new System.Drawing.Size(265, 22);
			this.show2DPatternToolStripMenuItem.Text = "Show 2D Pattern";
			this.show2DPatternToolStripMenuItem.Click += new System.EventHandler(this.show2DPatternToolStripMenuItem_Click);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new System.Drawing.Size(262, 6);
			// 
			// zoomFullToolStripMenuItem
			// 
			this.zoomFullToolStripMenuItem.Image = global::CalriNo.MarkerLib.NET.Properties.Resources.zoomfull;
			this.zoomFullToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.zoomFullToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.zoomFullToolStripMenuItem.Name = "zoomFullToolStripMenuItem";
			this.zoomFullToolStripMenuItem.Size = new System.Drawing.Size(265, 22);
			this.zoomFullToolStripMenuItem.Text = "Zoom To Field";
			this.zoomFullToolStripMenuItem.Click += new System.EventHandler(this.zoomToObjectsToolStripMenuItem_Click);
			// 
			// toolStripMenuItem3
			// 
			this.toolStripMenuItem3.Name = "toolStripMenuItem3";
			this.toolStripMenuItem3.Size = new System.Drawing.Size(262, 6);
			// 
			// topToolStripMenuItem
			// 
			this.topToolStripMenuItem.Name = "topToolStripMenuItem";
			this.topToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T)));
			this.topToolStripMenuItem.Size = new System.Drawing.Size(265, 22);
			this.topToolStripMenuItem.Text = "Top ";
			this.topToolStripMenuItem.Click += new System.EventHandler(this.changeViewToolStripMenuItem_Click);
			// 
			// bottomToolStripMenuItem
			// 
			this.bottomToolStripMenuItem.Name = "bottomToolStripMenuItem";
			this.bottomToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.B)));
			this.bottomToolStripMenuItem.Size = new System.Drawing.Size(265, 22);
			this.bottomToolStripMenuItem.Text = "Bottom";
			this.bottomToolStripMenuItem.Click += new System.EventHandler(this.changeViewToolStripMenuItem_Click);
			// 
			// frontToolStripMenuItem
			// 
			this.frontToolStripMenuItem.Name = "frontToolStripMenuItem";
			this.frontToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
			this.frontToolStripMenuItem.Size = new System.Drawing.Size(265, 22);
			this.frontToolStripMenuItem.Text = "Front";
			this.frontToolStripMenuItem.Click += new System.EventHandler(this.changeViewToolStripMenuItem_Click);
			// 
			// backToolStripMenuItem
			// 
			this.backToolStripMenuItem.Name = "backToolStripMenuItem";
			this.backToolStripMenuItem.Size = new System.Drawing.Size(265, 22);
			this.backToolStripMenuItem.Text = "Back";
			this.backToolStripMenuItem.Click += new System.EventHandler(this.changeViewToolStripMenuItem_Click);
			// 
			// leftToolStripMenuItem
			// 
			this.leftToolStripMenuItem.Name = "leftToolStripMenuItem";
			this.leftToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.L)));
			this.leftToolStripMenuItem.Size = new System.Drawing.Size(265, 22);
			this.leftToolStripMenuItem.Text = "Left";
			this.leftToolStripMenuItem.Click += new System.EventHandler(this.changeViewToolStripMenuItem_Click);
			// 
			// rightToolStripMenuItem
			// 
			this.rightToolStripMenuItem.Name = "rightToolStripMenuItem";
			this.rightToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
			this.rightToolStripMenuItem.Size = new System.Drawing.Size(265, 22);
			this.rightToolStripMenuItem.Text = "Right";
			this.rightToolStripMenuItem.Click += new System.EventHandler(this.changeViewToolStripMenuItem_Click);
			// 
			// iSOToolStripMenuItem
			// 
			this.iSOToolStripMenuItem.Name = "iSOToolStripMenuItem";
			this.iSOToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.I)));
			this.iSOToolStripMenuItem.Size = new System.Drawing.Size(265, 22);
			this.iSOToolStripMenuItem.Text = "ISO";
			this.iSOToolStripMenuItem.Click += new System.EventHandler(this.changeViewToolStripMenuItem_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
			// 
			// toolStripButtonPreviewTableMapping
			// 
			this.toolStripButtonPreviewTableMapping.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripButtonPreviewTableMapping.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonPreviewTableMapping.Image")));
			this.toolStripButtonPreviewTableMapping.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonPreviewTableMapping.Name = "toolStripButtonPreviewTableMapping";
			this.toolStripButtonPreviewTableMapping.Size = new System.Drawing.Size(69, 22);
			this.toolStripButtonPreviewTableMapping.Text = "2D Preview";
			this.toolStripButtonPreviewTableMapping.Click += new System.EventHandler(this.toolStripButtonPreviewTableMapping_Click);
			// 
			// toolStripButtonCreateXML
			// 
			this.toolStripButtonCreateXML.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripButtonCreateXML.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonCreateXML.Image")));
			this.toolStripButtonCreateXML.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonCreateXML.Name = "toolStripButtonCreateXML";
			this.toolStripButtonCreateXML.Size = new System.Drawing.Size(67, 22);
			this.toolStripButtonCreateXML.Text = "Make XML";
			this.toolStripButtonCreateXML.Click += new System.EventHandler(this.toolStripButtonCreateXML_Click);
			// 
			// statusStrip
			// 
			this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel,
            this.toolStripProgressBar});
			this.statusStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
			this.statusStrip.Location = new System.Drawing.Point(0, 378);
			this.statusStrip.Name = "statusStrip";
			this.statusStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.ManagerRenderMode;
			this.statusStrip.Size = new System.Drawing.Size(610, 22);
			this.statusStrip.SizingGrip = false;
			this.statusStrip.TabIndex = 2;
			// 
			// toolStripStatusLabel
			// 
			this.toolStripStatusLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripStatusLabel.Name = "toolStripStatusLabel";
			this.toolStripStatusLabel.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
			this.toolStripStatusLabel.Size = new System.Drawing.Size(39, 17);
			this.toolStripStatusLabel.Spring = true;
			this.toolStripStatusLabel.Text = "Ready";
			this.toolStripStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// toolStripProgressBar
			// 
			this.toolStripProgressBar.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.toolStripProgressBar.Name = "toolStripProgressBar";
			this.toolStripProgressBar.Size = new System.Drawing.Size(200, 18);
			this.toolStripProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
			this.toolStripProgressBar.Visible = false;
			// 
			// ModelViewer
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.LPC);
			this.Controls.Add(this.statusStrip);
			this.Controls.Add(this.toolStrip);
			this.DoubleBuffered = true;
			this.Name = "ModelViewer";
			this.Size = new System.Drawing.Size(610, 400);
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			this.statusStrip.ResumeLayout(false);
			this.statusStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Enums

		/// <summary>
		/// Tells LoadCStl how to set the view after a workpiece loads: Default leaves whatever the
		/// control set, UseBytes restores a stored matrix, UseCurrent keeps the view from before
		/// the load.
		/// </summary>
		internal enum ViewMatrixMode {
			Default,
			UseBytes,
			UseCurrent,
		}

		#endregion

		#region Delegates

		/// <summary>
		/// Has the same signature as UpdateStatusStrip, so OnStatusChange can post that method
		/// through BeginInvoke.
		/// </summary>
		private delegate void StatusStripUIHandler(object sender, Int32 progressValue, String statusLabel);

		#endregion

		#region Serialization

		// Restricts stored view matrix data to the matrix library's types and plain data
		private sealed class ViewMatrixBinder : SerializationBinder {
			/// <summary>
			/// Resolves each type named in stored view matrix bytes; only types from the matrix
			/// library's assembly, or plain data types from the core library, are allowed, and
			/// anything else throws a SerializationException, so deserialization stops at the first
			/// unexpected type.
			/// </summary>
			public override Type BindToType(string assemblyName, string typeName) {
				// Compares by simple assembly name only, so stored bytes still resolve when the
				// version or public key token recorded in them differs from the loaded assembly.
				string simpleName = new System.Reflection.AssemblyName(assemblyName).Name;
				// Stays null unless one of the two assembly branches resolves an allowed type;
				// null leads to the exception below.
				Type type = null;

				// Any type found in the matrix library's assembly is accepted, not only CMatrix
				// itself, because the matrix may contain other types from the same assembly.
				if (simpleName == typeof(M3D.CMatrix).Assembly.GetName().Name) {
					// Assembly.GetType returns null for a name it does not find, so an unknown
					// type name also ends in the SerializationException.
					type = typeof(M3D.CMatrix).Assembly.GetType(typeName);
				} else if (simpleName == typeof(object).Assembly.GetName().Name) {
					type = typeof(object).Assembly.GetType(typeName);
					// A core library type is kept only when it is plain data; any other core type
					// falls through to the exception below.
					if (type != null && !IsPlainDataType(type)) {
						type = null;
					}
				}

				if (type == null) {
					throw new SerializationException("Unexpected type in view matrix data: " + typeName);
				}
				// The resolved type is returned only when it came from the matrix library or
				// passed the plain data test.
				return type;
			}

			private static bool IsPlainDataType(Type type) {
				// Unwraps nested array types, so double[][] is checked as double and passes, while
				// an array of a non-plain type is still refused.
				while (type.IsArray) {
					// GetElementType also unwraps multidimensional arrays, so double[,] is checked
					// as double.
					type = type.GetElementType();
				}
				// Primitives, enums, string, decimal and DateTime are the only core types allowed
				// as matrix content.
				return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime);
			}
		}

		#endregion
	}
}
