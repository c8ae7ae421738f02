/*
 * Handles the main window's toolbars, license-driven menus and job-opening paths. Toolbar
 * visibility is restored from and saved to ToolBarSettings.Default, and toolbar and menu images
 * come from the native library. Toolbar image sizes are scaled to the screen DPI, and menu items
 * and buttons are shown or hidden from the feature flags of the shared LECLibrary.Instance.
 * Untitled job windows are created in the dock panel and numbered by the untitledJobIndex counter.
 * Picks from the most-recently-used list and the device file dialog also lead here.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using WeifenLuo.WinFormsUI;
using WeifenLuo.WinFormsUI.Docking;
using Microsoft.Win32;

using CalriNo.MarkerLib.NET;
using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;
using CalriNo.WinLase.Properties;

namespace CalriNo.WinLase.Forms
{
	internal partial class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Fixes the bug in Toolstrip where if you assign docking in
		/// the designer the program crashes
		/// </summary>
		private void ToolStripBugWorkaround()
		{
			// Fix bug in Tool Strips
			toolStripStandard.Dock = DockStyle.Right;
			// Every strip gets the same right docking, so any toolstrip added to the form needs
			// its own line here as well.
			toolStripCredentials.Dock = DockStyle.Right;
			toolStripTextFormatting.Dock = DockStyle.Right;
			toolStripLayout.Dock = DockStyle.Right;
			toolStripMarking.Dock = DockStyle.Right;
			toolStripToolbox.Dock = DockStyle.Right;
			toolStripWindows.Dock = DockStyle.Right;
		}

		/// <summary>
		/// Reads the saved per-toolbar flags and applies them one to one, then overrides the text
		/// formatting strip. That last assignment is unconditional: a saved true is ignored when
		/// the license is absent, and a saved false is ignored when it is present.
		/// </summary>
		private void RestoreToolStripVisibility()
		{
			// Each flag maps to exactly one strip; SaveToolStripVisibility writes the same seven
			// flags back, so the two methods must list the same toolbars.
			toolStripStandard.Visible = ToolBarSettings.Default.StandardToolbarVisible;
			toolStripCredentials.Visible = ToolBarSettings.Default.CredentialsToolbarVisible;
			toolStripTextFormatting.Visible = ToolBarSettings.Default.TextFormattingToolbarVisible;
			toolStripLayout.Visible = ToolBarSettings.Default.LayoutToolbarVisible;
			toolStripMarking.Visible = ToolBarSettings.Default.MarkingToolbarVisible;
			toolStripToolbox.Visible = ToolBarSettings.Default.ToolboxToolbarVisible;
			toolStripWindows.Visible = ToolBarSettings.Default.WindowsToolbarVisible;

			// Text Formatting toolbar only visible if TextFormatting license
			toolStripTextFormatting.Visible = LECLibrary.Instance.TextFormattingEnabled;
		}

		/// <summary>
		/// Copies each strip's current Visible state into the settings object and persists it with
		/// Save. WinForms reports Visible as false whenever the control or any parent is not
		/// displayed. The values stored therefore reflect what is on screen at the moment of the
		/// call.
		/// </summary>
		private void SaveToolStripVisibility()
		{
			// Save toolbar visibility
			ToolBarSettings.Default.CredentialsToolbarVisible = this.toolStripCredentials.Visible;
			ToolBarSettings.Default.StandardToolbarVisible = this.toolStripStandard.Visible;
			// Because RestoreToolStripVisibility forces this strip to the license flag, the value
			// saved here follows the license rather than the user's earlier choice.
			ToolBarSettings.Default.TextFormattingToolbarVisible = this.toolStripTextFormatting.Visible;
			ToolBarSettings.Default.LayoutToolbarVisible = this.toolStripLayout.Visible;
			ToolBarSettings.Default.MarkingToolbarVisible = this.toolStripMarking.Visible;
			ToolBarSettings.Default.ToolboxToolbarVisible = this.toolStripToolbox.Visible;
			ToolBarSettings.Default.WindowsToolbarVisible = this.toolStripWindows.Visible;

			// Save the settings
			ToolBarSettings.Default.Save();
		}

		/// <summary>
		/// This is used because getting the images of the buttons and menu items
		/// from the resource files did not insert a real null into the resulting picture.
		/// They would have a gray area at the bottom.
		/// </summary>
		private void GetToolbarButtonAndMenuItemImages()
		{
			// Marking Menu

			lineToolStripMenuItem.Image = (Image)LECLibrary.Instance.GetObjImage(NativeObjID.MO_NEWLINE);
			// Each call asks the native library for the icon of one object type and casts the
			// returned object to Image. A null result gives the item no image, while a non-Image
			// result makes the cast throw InvalidCastException.
			rectangleToolStripMenuItem.Image = (Image)LECLibrary.Instance.GetObjImage(NativeObjID.MO_NEWRECT);
			roundedRectangleToolStripMenuItem.Image = (Image)LECLibrary.Instance.GetObjImage(NativeObjID.MO_NEWRNDRECT);
			polygonToolStripMenuItem.Image = (Image)LECLibrary.Instance.GetObjImage(NativeObjID.MO_NEWPOLY);
			spiralToolStripMenuItem.Image = (Image)LECLibrary.Instance.GetObjImage(NativeObjID.MO_NEWSPIRAL);
			textToolStripMenuItem.Image = (Image)LECLibrary.Instance.GetObjImage(NativeObjID.MO_NEWTEXT);
			pointToolStripMenuItem.Image = (Image)LECLibrary.Instance.GetObjImage(NativeObjID.MO_NEWPOINT);
			barcodeToolStripMenuItem.Image = (Image)LECLibrary.Instance.GetObjImage(NativeObjID.MO_NEWBARCODE);
			loopControlToolStripMenuItem.Image = (Image)LECLibrary.Instance.GetObjImage(NativeObjID.MO_NEWLOOPCONTROL);
			waitInputToolStripMenuItem.Image = (Image)LECLibrary.Instance.GetObjImage(NativeObjID.MO_NEWWAITINPUT);
			setOutputToolStripMenuItem.Image = (Image)LECLibrary.Instance.GetObjImage(NativeObjID.MO_NEWSETOUTPUT);
			timeDelayToolStripMenuItem.Image = (Image)LECLibrary.Instance.GetObjImage(NativeObjID.MO_NEWTIMEDELAY);
			showMessageToolStripMenuItem.Image = (Image)LECLibrary.Instance.GetObjImage(NativeObjID.MO_NEWSHOWMESSAGE);
			serialCommToolStripMenuItem.Image = (Image)LECLibrary.Instance.GetObjImage(NativeObjID.MO_NEWSERIALCOMM);
			runApplicationToolStripMenuItem.Image = (Image)LECLibrary.Instance.GetObjImage(NativeObjID.MO_NEWRUNAPPLICATION);
			laserControlToolStripMenuItem.Image = (Image)LECLibrary.Instance.GetObjImage(NativeObjID.MO_NEWLASERCONTROL);
			alignmentToolToolStripMenuItem.Image = (Image)LECLibrary.Instance.GetObjImage(NativeObjID.MO_NEWALIGNMENT);
			rotaryMotionToolStripMenuItem.Image = (Image)LECLibrary.Instance.GetObjImage(NativeObjID.MO_NEWROTARYMOTION);
			linearMotionToolStripMenuItem.Image = (Image)LECLibrary.Instance.GetObjImage(NativeObjID.MO_NEWLINEARMOTION);
			// The menu images end here; the toolbar block below repeats the same object IDs so
			// that menu item and button show the same icon.
			xYMotionToolStripMenuItem.Image = (Image)LECLibrary.Instance.GetObjImage(NativeObjID.MO_NEWXYMOTION);

			// Marking toolbar

			toolStripButtonNewLine.Image = (Image)LECLibrary.Instance.GetObjImage(NativeObjID.MO_NEWLINE);
			// The toolbar buttons mirror the Marking menu one to one by NativeObjID, so a new
			// object type needs an entry in both blocks. It also needs matching visibility lines
			// in ManageLicenseControlledButtonsAndMenus.
			toolStripButtonNewRectangle.Image = (Image)LECLibrary.Instance.GetObjImage(NativeObjID.MO_NEWRECT);
			toolStripButtonNewRoundedRectangle.Image = (Image)LECLibrary.Instance.GetObjImage(NativeObjID.MO_NEWRNDRECT);
			toolStripButtonNewPolygon.Image = (Image)LECLibrary.Instance.GetObjImage(NativeObjID.MO_NEWPOLY);
			toolStripButtonNewSpiral.Image = (Image)LECLibrary.Instance.GetObjImage(NativeObjID.MO_NEWSPIRAL);
			toolStripButtonNewText.Image = (Image)LECLibrary.Instance.GetObjImage(NativeObjID.MO_NEWTEXT);
			toolStripButtonNewPoint.Image = (Image)LECLibrary.Instance.GetObjImage(NativeObjID.MO_NEWPOINT);
			toolStripButtonNewBarcode.Image = (Image)LECLibrary.Instance.GetObjImage(NativeObjID.MO_NEWBARCODE);
			toolStripButtonNewLoopControl.Image = (Image)LECLibrary.Instance.GetObjImage(NativeObjID.MO_NEWLOOPCONTROL);
			toolStripButtonNewWaitInput.Image = (Image)LECLibrary.Instance.GetObjImage(NativeObjID.MO_NEWWAITINPUT);
			toolStripButtonNewSetOutput.Image = (Image)LECLibrary.Instance.GetObjImage(NativeObjID.MO_NEWSETOUTPUT);
			toolStripButtonNewShowMessage.Image = (Image)LECLibrary.Instance.GetObjImage(NativeObjID.MO_NEWSHOWMESSAGE);
			toolStripButtonNewTimeDelay.Image = (Image)LECLibrary.Instance.GetObjImage(NativeObjID.MO_NEWTIMEDELAY);
			toolStripButtonNewSerialComm.Image = (Image)LECLibrary.Instance.GetObjImage(NativeObjID.MO_NEWSERIALCOMM);
			toolStripButtonNewRunApplication.Image = (Image)LECLibrary.Instance.GetObjImage(NativeObjID.MO_NEWRUNAPPLICATION);
			toolStripButtonNewAlignment.Image = (Image)LECLibrary.Instance.GetObjImage(NativeObjID.MO_NEWALIGNMENT);
			toolStripButtonNewLaserControl.Image = (Image)LECLibrary.Instance.GetObjImage(NativeObjID.MO_NEWLASERCONTROL);
			toolStripButtonNewLinearMotion.Image = (Image)LECLibrary.Instance.GetObjImage(NativeObjID.MO_NEWLINEARMOTION);
			toolStripButtonNewRotaryMotion.Image = (Image)LECLibrary.Instance.GetObjImage(NativeObjID.MO_NEWROTARYMOTION);
			toolStripButtonNewXYMotion.Image = (Image)LECLibrary.Instance.GetObjImage(NativeObjID.MO_NEWXYMOTION);
		}

		/// <summary>
		/// When you use the Visual Studio editor to scale a window or form
		/// out of 96 dpi, it will scale the image lists for the tool strips.
		/// The scale factor is rounded down to a 50% increment.
		/// </summary>
		private void FontScaleButtonsAndMenuItems()
		{
			// The larger of the horizontal and vertical DPI is compared with the 96 DPI baseline,
			// so a screen at 144 DPI gives dpiMag 1.5.
			Graphics g = this.CreateGraphics();
			double dpiMag = Math.Max(g.DpiX, g.DpiY) / 96.0;
			// Rounds the magnification down to a multiple of 0.5 using integer division: 1.5
			// becomes 150, 150/50 is 3, 3*50 is 150, giving 1.5. At 120 DPI, 1.25 becomes 125,
			// 125/50 is 2, giving 1.0. At 72 DPI, 0.75 becomes 75, 75/50 is 1, giving 0.5, so
			// scaling can also shrink images.
			double dpiScaler = (int)Math.Floor(dpiMag * 100) / 50 * 50 / 100.0;
			// Exact comparison works because the scaler is built from integers divided by 100.0
			// into a multiple of 0.5, which doubles represent exactly. At a factor of 1.0 the
			// designer sizes are left untouched.
			if (dpiScaler == 1.0)
				return;

			// Each strip's ImageScalingSize is multiplied and truncated, so a 16x16 size at 1.5
			// becomes 24x24. The current size is the input, so running this method a second time
			// would compound the scaling.
			toolStripStandard.ImageScalingSize = new Size((int)(toolStripStandard.ImageScalingSize.Width * dpiScaler), (int)(toolStripStandard.ImageScalingSize.Height * dpiScaler));
			toolStripLayout.ImageScalingSize = new Size((int)(toolStripLayout.ImageScalingSize.Width * dpiScaler), (int)(toolStripLayout.ImageScalingSize.Height * dpiScaler));
			toolStripToolbox.ImageScalingSize = new Size((int)(toolStripToolbox.ImageScalingSize.Width * dpiScaler), (int)(toolStripToolbox.ImageScalingSize.Height * dpiScaler));
			toolStripWindows.ImageScalingSize = new Size((int)(toolStripWindows.ImageScalingSize.Width * dpiScaler), (int)(toolStripWindows.ImageScalingSize.Height * dpiScaler));
			toolStripMarking.ImageScalingSize = new Size((int)(toolStripMarking.ImageScalingSize.Width * dpiScaler), (int)(toolStripMarking.ImageScalingSize.Height * dpiScaler));
			toolStripCredentials.ImageScalingSize = new Size((int)(toolStripCredentials.ImageScalingSize.Width * dpiScaler), (int)(toolStripCredentials.ImageScalingSize.Height * dpiScaler));
			toolStripTextFormatting.ImageScalingSize = new Size((int)(toolStripTextFormatting.ImageScalingSize.Width * dpiScaler), (int)(toolStripTextFormatting.ImageScalingSize.Height * dpiScaler));
		}

		/// <summary>
		/// Sets Visible on menu items and toolbar buttons from the library's feature flags.
		/// Creation items use ValidateObjectType for their object ID, and some entries are fixed
		/// true or false whatever the license. Separators follow the flag of the group they
		/// introduce, and the separator before Align and Shaping shows when either of those items
		/// is visible. The Job menu item appears when vector objects, automation or motion is
		/// enabled.
		/// </summary>
		private void ManageLicenseControlledButtonsAndMenus()
		{
			// 
			//	File Menu Items
			// 

			// Print
			toolStripMenuItemPrint.Visible = false;
			// Print and the separator that goes with it are hidden together, so the File menu does
			// not show a dangling divider.
			toolStripSeparator27.Visible = false;

			// Import
			toolStripMenuItemImport.Visible = LECLibrary.Instance.ImportEnabled;

			// Export
			toolStripMenuItemExport.Visible = LECLibrary.Instance.ExportEnabled;

			//
			//	Tools Menu
			//

			// Profile Library
			toolStripMenuItemProfileLibrary.Visible = LECLibrary.Instance.ProfileLibraryEnabled;

			// Motion Manager
			toolStripMenuItemMotionManager.Visible = LECLibrary.Instance.MotionEnabled;

			// Quick Properties
			toolStripMenuItemQuickProperties.Visible = LECLibrary.Instance.QuickPropertiesEnabled;

			// Transformation Window
			toolStripMenuItemTransformationWindow.Visible = true;

			// Output Window
			toolStripMenuItemOutputWindow.Visible = true;

			// Watch Windows
			toolStripMenuItemWatchWindows.Visible = LECLibrary.Instance.WatchWindowsEnabled;

			// Font Library
			toolStripMenuItemFontLibrary.Visible = LECLibrary.Instance.FontLibraryEnabled;

			// Align
			toolStripMenuItemAlign.Visible = LECLibrary.Instance.AlignmentEnabled;

			// Shaping
			toolStripMenuItemShaping.Visible = LECLibrary.Instance.ShapingEnabled;

			// Separator
			toolStripSeparator18.Visible = toolStripMenuItemAlign.Visible | toolStripMenuItemShaping.Visible;

			// CenterSelection
			toolStripMenuItemCenterSelection.Visible = true;

			// Convert Text to Polylines
			convertToPolylinesToolStripMenuItem.Visible = LECLibrary.Instance.VectorNodeEditingEnabled;

			// Combine Selection
			combineToolStripMenuItem.Visible = LECLibrary.Instance.VectorNodeEditingEnabled;

			// Group
			groupToolStripMenuItem.Visible = LECLibrary.Instance.GroupingEnabled;

			// Ungroup
			ungroupToolStripMenuItem.Visible = LECLibrary.Instance.GroupingEnabled;

			// Move to layer
			moveToLayerToolStripMenuItem.Visible = LECLibrary.Instance.LayersEnabled;

			// 
			//	Mark Menu Items
			// 
			toolStripMenuItemJob.Visible = LECLibrary.Instance.VectorObjectsEnabled || LECLibrary.Instance.AutomationEnabled || LECLibrary.Instance.MotionEnabled;

			// Line
			lineToolStripMenuItem.Visible = LECLibrary.Instance.ValidateObjectType(NativeObjID.MO_NEWLINE);

			// Rounded Rectangle
			roundedRectangleToolStripMenuItem.Visible = LECLibrary.Instance.ValidateObjectType(NativeObjID.MO_NEWRNDRECT);

			// Square
			rectangleToolStripMenuItem.Visible = LECLibrary.Instance.ValidateObjectType(NativeObjID.MO_NEWRECT);

			// Polygon
			polygonToolStripMenuItem.Visible = LECLibrary.Instance.ValidateObjectType(NativeObjID.MO_NEWPOLY);

			// Spiral
			spiralToolStripMenuItem.Visible = LECLibrary.Instance.ValidateObjectType(NativeObjID.MO_NEWSPIRAL);

			// Text
			textToolStripMenuItem.Visible = LECLibrary.Instance.ValidateObjectType(NativeObjID.MO_NEWTEXT);

			// Point
			pointToolStripMenuItem.Visible = LECLibrary.Instance.ValidateObjectType(NativeObjID.MO_NEWPOINT);

			// Barcode
			barcodeToolStripMenuItem.Visible = LECLibrary.Instance.ValidateObjectType(NativeObjID.MO_NEWBARCODE);

			// Separator
			toolStripSeparator13.Visible = LECLibrary.Instance.AutomationEnabled;

			// Loop Control
			loopControlToolStripMenuItem.Visible = LECLibrary.Instance.ValidateObjectType(NativeObjID.MO_NEWLOOPCONTROL);

			// Wait Input
			waitInputToolStripMenuItem.Visible = LECLibrary.Instance.ValidateObjectType(NativeObjID.MO_NEWWAITINPUT);

			// Set Output
			setOutputToolStripMenuItem.Visible = LECLibrary.Instance.ValidateObjectType(NativeObjID.MO_NEWSETOUTPUT);

			// Time Delay
			timeDelayToolStripMenuItem.Visible = LECLibrary.Instance.ValidateObjectType(NativeObjID.MO_NEWTIMEDELAY);

			// Show Message
			showMessageToolStripMenuItem.Visible = LECLibrary.Instance.ValidateObjectType(NativeObjID.MO_NEWSHOWMESSAGE);

			// Serial Comm
			serialCommToolStripMenuItem.Visible = LECLibrary.Instance.ValidateObjectType(NativeObjID.MO_NEWSERIALCOMM);

			// Run Application
			runApplicationToolStripMenuItem.Visible = LECLibrary.Instance.ValidateObjectType(NativeObjID.MO_NEWRUNAPPLICATION);

			// Laser Control
			laserControlToolStripMenuItem.Visible = LECLibrary.Instance.ValidateObjectType(NativeObjID.MO_NEWLASERCONTROL);

			// Alignment Tool
			alignmentToolToolStripMenuItem.Visible = LECLibrary.Instance.ValidateObjectType(NativeObjID.MO_NEWALIGNMENT);

			// Separator
			toolStripSeparator14.Visible = LECLibrary.Instance.MotionEnabled;

			// Rotary Motion
			rotaryMotionToolStripMenuItem.Visible = LECLibrary.Instance.ValidateObjectType(NativeObjID.MO_NEWROTARYMOTION);

			// Linear Motion
			linearMotionToolStripMenuItem.Visible = LECLibrary.Instance.ValidateObjectType(NativeObjID.MO_NEWLINEARMOTION);

			// XY Motion
			xYMotionToolStripMenuItem.Visible = LECLibrary.Instance.ValidateObjectType(NativeObjID.MO_NEWXYMOTION);

			// 
			//	Preview Menu Items
			// 

			// Preview Selection
			toolStripMenuItemPreviewMark.Visible = LECLibrary.Instance.PreviewMarkingEnabled;

			// 
			//	Run Menu Items
			// 

			// Run Remotely
			toolStripMenuItemRunRemotely.Visible = LECLibrary.Instance.RunRemotelyEnabled;

			// 
			//	Window Menu Items
			// 

			// System
			toolStripMenuItemSystem.Visible = LECLibrary.Instance.SystemConfigurationEnabled;

			// 
			//	Standard Toolbar Buttons
			//

			// Node Edit
			toolStripButtonNodeEdit.Visible = LECLibrary.Instance.VectorNodeEditingEnabled;

			// Guidelines
			toolStripButtonGuidelines.Visible = false;

			// Snap to Guidelines
			toolStripButtonSnapToGuidelines.Visible = false;

			// Grid
			toolStripButtonGrid.Visible = false;

			// Snap to Grid
			toolStripButtonSnapToGrid.Visible = false;

			// CenterSelection
			toolStripButtonCenterSelection.Visible = true;

			// Align
			toolStripButtonAlignment.Visible = LECLibrary.Instance.AlignmentEnabled;

			// Shaping
			toolStripButtonShaping.Visible = LECLibrary.Instance.ShapingEnabled;

			// Preview Selection
			toolStripButtonPreviewSelection.Visible = LECLibrary.Instance.PreviewMarkingEnabled;

			// Preview All
			toolStripButtonPreviewAll.Visible = LECLibrary.Instance.PreviewMarkingEnabled;

			// Separator
			toolStripSeparator26.Visible = LECLibrary.Instance.PreviewMarkingEnabled;

			// Print
			toolStripButtonPrint.Visible = false;

			//
			//	Marking Toolbar Buttons
			//

			// Line
			toolStripButtonNewLine.Visible = LECLibrary.Instance.ValidateObjectType(NativeObjID.MO_NEWLINE);

			// Rectangle
			toolStripButtonNewRectangle.Visible = LECLibrary.Instance.ValidateObjectType(NativeObjID.MO_NEWRECT);

			// Rounded Rectangle
			toolStripButtonNewRoundedRectangle.Visible = LECLibrary.Instance.ValidateObjectType(NativeObjID.MO_NEWRNDRECT);

			// Polygon
			toolStripButtonNewPolygon.Visible = LECLibrary.Instance.ValidateObjectType(NativeObjID.MO_NEWPOLY);

			// Spyral
			toolStripButtonNewSpiral.Visible = LECLibrary.Instance.ValidateObjectType(NativeObjID.MO_NEWSPIRAL);

			// Text
			toolStripButtonNewText.Visible = LECLibrary.Instance.ValidateObjectType(NativeObjID.MO_NEWTEXT);

			// Point
			toolStripButtonNewPoint.Visible = LECLibrary.Instance.ValidateObjectType(NativeObjID.MO_NEWPOINT);

			// Barcode
			toolStripButtonNewBarcode.Visible = LECLibrary.Instance.ValidateObjectType(NativeObjID.MO_NEWBARCODE);

			// Separator
			toolStripMarkAutomationSeparator.Visible = LECLibrary.Instance.AutomationEnabled;

			// Loop Control
			toolStripButtonNewLoopControl.Visible = LECLibrary.Instance.ValidateObjectType(NativeObjID.MO_NEWLOOPCONTROL);

			// Wait Input
			toolStripButtonNewWaitInput.Visible = LECLibrary.Instance.ValidateObjectType(NativeObjID.MO_NEWWAITINPUT);

			// Set Output
			toolStripButtonNewSetOutput.Visible = LECLibrary.Instance.ValidateObjectType(NativeObjID.MO_NEWSETOUTPUT);

			// Show Message
			toolStripButtonNewShowMessage.Visible = LECLibrary.Instance.ValidateObjectType(NativeObjID.MO_NEWSHOWMESSAGE);

			// Time Delay
			toolStripButtonNewTimeDelay.Visible = LECLibrary.Instance.ValidateObjectType(NativeObjID.MO_NEWTIMEDELAY);

			// Serial Comm
			toolStripButtonNewSerialComm.Visible = LECLibrary.Instance.ValidateObjectType(NativeObjID.MO_NEWSERIALCOMM);

			// Run Application
			toolStripButtonNewRunApplication.Visible = LECLibrary.Instance.ValidateObjectType(NativeObjID.MO_NEWRUNAPPLICATION);

			// Alignment
			toolStripButtonNewAlignment.Visible = LECLibrary.Instance.ValidateObjectType(NativeObjID.MO_NEWALIGNMENT);

			// Laser Control
			toolStripButtonNewLaserControl.Visible = LECLibrary.Instance.ValidateObjectType(NativeObjID.MO_NEWLASERCONTROL);

			// Linear Motion
			toolStripButtonNewLinearMotion.Visible = LECLibrary.Instance.ValidateObjectType(NativeObjID.MO_NEWLINEARMOTION);

			// Rotary Motion
			toolStripButtonNewRotaryMotion.Visible = LECLibrary.Instance.ValidateObjectType(NativeObjID.MO_NEWROTARYMOTION);

			// XY Motion
			toolStripButtonNewXYMotion.Visible = LECLibrary.Instance.ValidateObjectType(NativeObjID.MO_NEWXYMOTION);

			//
			//	Tools Toolbar Buttons
			//

			// Profile Manager
			toolStripButtonProfileManager.Visible = LECLibrary.Instance.ProfileLibraryEnabled;

			// Font Library
			toolStripButtonFontLibrary.Visible = LECLibrary.Instance.FontLibraryEnabled;

			// Motion Manager
			toolStripButtonMotionManager.Visible = LECLibrary.Instance.MotionEnabled;

			// I/0 Ports
			toolStripButtonIOPorts.Visible = false;

			// Transformation Window
			this.toolStripButtonTransformationWindow.Visible = true;

			// 
			//	User Toolbar
			//
			this.toolStripButtonImport.Visible = LECLibrary.Instance.ImportEnabled;

			// Import and Export buttons use the same flags as their File menu items, keeping
			// toolbar and menu in agreement.
			this.toolStripButtonExport.Visible = LECLibrary.Instance.ExportEnabled;

			// The three labels for the current laser, lens and motion configuration each follow
			// their own library flag.
			this.toolStripLabelDefaultLaser.Visible = LECLibrary.Instance.CurrentLaserConfigVisible;
			this.toolStripLabelDefaultLens.Visible = LECLibrary.Instance.CurrentLensConfigVisible;
			this.toolStripLabelDefaultMotion.Visible = LECLibrary.Instance.CurrentMotionConfigVisible;
		}

		/// <summary>
		/// Creates a new job window
		/// </summary>
		/// <returns>The status of the call</returns>
		private LECResponse CreateNewJob()
		{
			// Create the native job
			JobForm frm = NewJobForm();

			// Show the window so that it gets created
			frm.Show(this.dockPanel, DockState.Document);

			// Need to do this so that job window really gets displayed
			//	this forces it to process the windows messages
			Application.DoEvents();

			// The untitled prefix comes from the localized string table, so the default job name
			// follows the UI language.
			String untitledJob = LocStr.GetLocStr(LocID.LOC_UNTITLED_JOB);

			// Create the native job and associated data structures
			String jobFileName = untitledJob + untitledJobIndex++ + ".job";
			// The name is the prefix, the counter value and ".job"; if the prefix were "Job" and
			// the counter 3, this call uses "Job3.job" and the next one "Job4.job". The
			// post-increment happens before NewJob runs, so a failed creation still uses up a
			// number. NewJob is called only after Show and DoEvents, once the window's controls
			// exist.
			LECResponse response = frm.JobContainerControl.NewJob(jobFileName);

			// Did creation of the job associated with job window fail?
			if (response != LECResponse.Success)
			{
				// On failure the half-built window is closed first, so no empty document tab
				// remains behind the error.
				frm.Close();

				// Lets the close be processed before the modal task dialog blocks the message
				// loop.
				Application.DoEvents();
				// The detail line appends the response's enum name to the localized text so the
				// specific failure code is visible.
				taskdialog.Show(this.Handle, LocStr.GetLocStr(LocID.LOC_ERROR), LocStr.GetLocStr(LocID.LOC_FAILED_CREATE_NEW_JOB), (LocStr.GetLocStr(LocID.LOC_UNABLE_TO_COMPLETE_THE_REQUESTED_OPERATI) + " " + response.ToString()), MessageBoxButtons.OK, MessageBoxIcon.Error);
				// The failing response is returned unchanged, letting callers tell the failure
				// apart from Success.
				return response;
			}

			// Reached only when NewJob returned Success.
			return LECResponse.Success;
		}

		/// <summary>
		/// Callback for a pick from the most-recently-used list. The return value tells the list
		/// whether to keep the entry: true keeps it, false removes it.
		/// </summary>
		private bool mruList_JobFileSelected(String fileName)
		{
			// When opening jobs is not licensed, the user is warned and the entry is kept, since
			// the file itself is still valid.
			if (!LECLibrary.Instance.OpenJobEnabled)
			{
				taskdialog.Show(this.Handle, LECLibrary.Instance.AppName, LocStr.GetLocStr(LocID.LOC_FEATURE_NOT_AVAILABLE), LocStr.GetLocStr(LocID.LOC_FEATURE_NOT_AVAILABLE_TEXT), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return true;
			}

			// Cannot open file
			if (!File.Exists(fileName))
			{
				// For a missing file the user chooses: Yes drops the entry from the list, No keeps
				// it.
				DialogResult result = taskdialog.Show(this.Handle, LocStr.GetLocStr(LocID.LOC_ERROR), LocStr.GetLocStr(LocID.LOC_FILE_NOT_FOUND), LocStr.GetLocStr(LocID.LOC_FILE_REMOVE_DIALOG), MessageBoxButtons.YesNo, MessageBoxIcon.Error);
				if (result == DialogResult.Yes)
				{
					return false; // remove from the list
				}
				return true; // just let the window stay in the MRU list
			}

			// The single path is wrapped in an array so the shared multi-file open routine handles
			// it. The method returns true whatever that routine does, so the entry stays after any
			// open attempt.
			OpenJobFromFileArray(new String[] { fileName });
			return true;
		}

		/// <summary>
		/// Opens the device file management dialog modally with a null argument; nothing is
		/// returned to the caller.
		/// </summary>
		private void OpenJobFromLaserSystem()
		{
			// The using block disposes the dialog once ShowDialog returns, whichever way the user
			// closed it.
			using (ManageDeviceFilesForm frm = new ManageDeviceFilesForm(null))
			{
				frm.ShowDialog();
			}
		}

	}
}
