/*
 * Declares the state of the main window: the menu bar, the tool strips, the status strip and their
 * items, the file dialogs and a docking panel. A Dispose override releases the designer's
 * component container and then hands off to the base form. A native entry point exported by
 * UserMsgUs.dll takes a window handle, so a caller can pass this form's Handle to it. Two internal
 * flags can be set from anywhere in the assembly. The form also keeps two MruList instances, undo
 * and redo booleans, and one reference per tool window for the rest of the class to share.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace CalriNo.WinLase.Forms
{
	/// <summary>
	/// This class defines the main form for Warp Line.
	/// </summary>
	internal partial class MainForm : Form
	{
#region	Class MainForm - private variables

        #region User interface

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private StatusStrip statusStripBottom;
		/// <summary>
		/// A ToolStripMenuItem field declared here only appears on screen once it is added to this
		/// strip's Items or to another item's DropDownItems; declaring the field alone puts nothing
		/// into the menu.
		/// </summary>
		private MenuStrip menuStripTop;
		/// <summary>
		/// Each ToolStrip is a separate bar. A ToolStripButton shows only after it is added to one
		/// bar's Items, and a ToolStripItem belongs to one owner at a time. Adding a button to a
		/// second bar therefore moves it off the first rather than showing it on both.
		/// </summary>
		private ToolStrip toolStripStandard;
		private ToolStripButton toolStripButtonOpenFile;
		private ToolStripMenuItem toolStripMenuItemFile;
		private ToolStripMenuItem toolStripMenuItemEdit;
		private ToolStripMenuItem toolStripMenuItemView;
		private ToolStripMenuItem toolStripMenuItemNewJob;
		private ToolStripMenuItem toolStripMenuItemOpenJob;
		private ToolStripMenuItem toolStripMenuItemCloseJob;
		private ToolStripMenuItem toolStripMenuItemThemes;
		private ToolStripMenuItem professionalThemeToolStripMenuItem;
		private ToolStripButton toolStripButtonNewJob;
		private ToolStripMenuItem toolStripMenuItemSystemExplorer;
		private ToolStripMenuItem toolStripMenuItemJobExplorer;
		/// <summary>
		/// A ToolStripSeparator only draws a dividing line between its neighbours in a strip or
		/// drop-down and carries no command; the number in its name does not tell where it sits.
		/// </summary>
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem toolStripMenuItemToolbars;
		private ToolStripMenuItem toolStripMenuItemStandard;
		private ToolStripMenuItem toolStripMenuItemTools;
		private ToolStripMenuItem toolStripMenuItemPropertiesWindow;
		private ToolStripMenuItem toolStripMenuItemProfileLibrary;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripMenuItem toolStripMenuItemOutputWindow;
		private ToolStripMenuItem toolStripMenuItemMotionManager;
		private ToolStripMenuItem toolStripMenuItemCloseAllJobs;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripMenuItem toolStripMenuItemExit;
		private ToolStripMenuItem toolStripMenuItemConvertLanguageFile;
		/// <summary>
		/// One of four file dialogs (open, save, import, export). Each FileDialog instance keeps
		/// its own Filter, FileName and InitialDirectory, so settings made on one before ShowDialog
		/// do not carry over to another.
		/// </summary>
		private OpenFileDialog openFileDialog;
		/// <summary>
		/// ToolStripContainer supplies four edge panels that can hold ToolStrips, and the user can
		/// drag bars between them; a ContentPanel fills the middle of the window.
		/// </summary>
		private ToolStripContainer toolStripContainer;
		/// <summary>
		/// Docking host from the WeifenLuo.WinFormsUI.Docking library, where content windows can be
		/// docked to its edges, tabbed together or floated. Because it is a Control, base.Dispose
		/// releases it only if it sits in the form's control tree.
		/// </summary>
		private WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel;
		private ToolStripSeparator toolStripSeparator4;
		private ToolStripMenuItem toolStripMenuItemHelp;
		private ToolStripButton toolStripButtonSave;
		private ToolStripButton toolStripButtonSaveAs;
		private ToolStripButton toolStripButtonPrint;
		private ToolStripSeparator toolStripSeparator5;
		private ToolStripButton toolStripButtonCut;
		private ToolStripButton toolStripButtonCopy;
		private ToolStripButton toolStripButtonPaste;
		private ToolStripButton toolStripButtonDelete;
		private ToolStripSeparator toolStripSeparator6;
		private ToolStripButton toolStripButtonUndo;
		private ToolStripButton toolStripButtonRedo;
		private ToolStripSeparator toolStripSeparator7;
		private ToolStripButton toolStripButtonImport;
		private ToolStripButton toolStripButtonExport;
		private ToolStrip toolStripToolbox;
		private ToolStripButton toolStripButtonGuideBeam;
		private ToolStripButton toolStripButtonNewLine;
		private ToolStripButton toolStripButtonNewRectangle;
		private ToolStripButton toolStripButtonNewRoundedRectangle;
		private ToolStripButton toolStripButtonNewPolygon;
		private ToolStrip toolStripTextFormatting;
		private ToolStripButton toolStripButtonNewText;
		/// <summary>
		/// ToolStripComboBox hosts a standard ComboBox: its entries are in Items and the chosen one
		/// is in SelectedItem or Text. SelectedIndex is -1 when nothing is chosen, so code reading
		/// the selection has to handle that case.
		/// </summary>
		private ToolStripComboBox toolStripComboBoxFont;
		private ToolStripButton toolStripButtonBold;
		private ToolStripButton toolStripButtonItalics;
		private ToolStripSeparator toolStripSeparator8;
		private ToolStripButton toolStripButtonLeftJustify;
		private ToolStripButton toolStripButtonCenterJustify;
		private ToolStripButton toolStripButtonRightJustify;
		private ToolStrip toolStripLayout;
		private ToolStripButton toolStripButtonArrow;
		private ToolStripButton toolStripButtonZoomIn;
		private ToolStripButton toolStripButtonZoomOut;
		private ToolStripButton toolStripButtonZoomFull;
		private ToolStripButton toolStripButtonNewBarcode;
		private ToolStripButton toolStripButtonNewPoint;
		private ToolStrip toolStripCredentials;
		private ToolStripButton toolStripButtonAccess;
		/// <summary>
		/// Same ToolStripComboBox behaviour as the font box, so an empty selection here also gives
		/// SelectedIndex -1 and a null SelectedItem.
		/// </summary>
		private ToolStripComboBox toolStripComboBoxLoginLevel;
		private ToolStrip toolStripWindows;
		private ToolStripButton toolStripButtonLaserSystemExplorer;
		private ToolStripButton toolStripButtonJobExplorer;
		private ToolStripButton toolStripButtonProfileManager;
		private ToolStripButton toolStripButtonMotionManager;
		private ToolStripButton toolStripButtonProperties;
		private ToolStripButton toolStripButtonIOPorts;
		private ToolStripMenuItem toolStripMenuItemFormatting;
		private ToolStripMenuItem toolStripMenuItemWindows;
		private ToolStripMenuItem toolStripMenuItemToolbox;
		private ToolStripMenuItem toolStripMenuItemCredentials;
		private ToolStripMenuItem toolStripMenuItemLayout;
		private ToolStripButton toolStripButtonGuidelines;
		private ToolStripButton toolStripButtonSnapToGuidelines;
		private ToolStripButton toolStripButtonGrid;
		private ToolStripButton toolStripButtonSnapToGrid;
		private ToolStripButton toolStripButtonAlignment;
		private ToolStripSeparator toolStripSeparator9;
		private ToolStripMenuItem toolStripMenuItemSave;
		private ToolStripMenuItem toolStripMenuItemSaveAs;
		private ToolStripSeparator toolStripSeparator10;
		private SaveFileDialog saveFileDialog;
		private ToolStripMenuItem toolStripMenuItemTransformationWindow;
		private ToolStripSeparator toolStripMarkAutomationSeparator;
		private ToolStripButton toolStripButtonNewWaitInput;
		private ToolStripButton toolStripButtonNewSetOutput;
		private ToolStripButton toolStripButtonNewTimeDelay;
		private ToolStripButton toolStripButtonNewShowMessage;
		private ToolStripButton toolStripButtonNewSerialComm;
		private ToolStripButton toolStripButtonNewRunApplication;
		private ToolStripButton toolStripButtonNewAlignment;
		private ToolStripButton toolStripButtonNewLaserControl;
		private ToolStripSeparator toolStripSeparator12;
		private ToolStripButton toolStripButtonNewLinearMotion;
		private ToolStripButton toolStripButtonNewRotaryMotion;
		private ToolStripButton toolStripButtonNewXYMotion;
		private ToolStripMenuItem toolStripMenuItemJob;
		private ToolStripMenuItem toolStripMenuItemAddObject;
		private ToolStripMenuItem lineToolStripMenuItem;
		private ToolStripMenuItem rectangleToolStripMenuItem;
		private ToolStripMenuItem roundedRectangleToolStripMenuItem;
		private ToolStripMenuItem polygonToolStripMenuItem;
		private ToolStripMenuItem textToolStripMenuItem;
        private ToolStripMenuItem pointToolStripMenuItem;
        private ToolStripMenuItem barcodeToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator13;
		private ToolStripMenuItem waitInputToolStripMenuItem;
		private ToolStripMenuItem setOutputToolStripMenuItem;
		private ToolStripMenuItem timeDelayToolStripMenuItem;
		private ToolStripMenuItem showMessageToolStripMenuItem;
		private ToolStripMenuItem serialCommToolStripMenuItem;
		private ToolStripMenuItem runApplicationToolStripMenuItem;
		private ToolStripMenuItem alignmentToolToolStripMenuItem;
		private ToolStripMenuItem laserControlToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator14;
		private ToolStripMenuItem linearMotionToolStripMenuItem;
		private ToolStripMenuItem rotaryMotionToolStripMenuItem;
		private ToolStripMenuItem xYMotionToolStripMenuItem;
		private ToolStripMenuItem toolStripMenuItemTranslationManager;
        private ToolStripMenuItem systemThemeToolStripMenuItem;
        private ToolStripMenuItem officeBlackThemeToolStripMenuItem;
        private ToolStripMenuItem officeBlueThemeToolStripMenuItem;
        private ToolStripMenuItem officeSilverThemeToolStripMenuItem;
		private ToolStripMenuItem toolStripMenuItemCloseAllButThisJob;
		/// <summary>
		/// A ToolStripMenuItem's DropDownItems is not bound to any list, so entries placed under
		/// this item stay unchanged until code replaces them. The same holds for
		/// toolStripMenuItemRecentGraphicFiles below.
		/// </summary>
		private ToolStripMenuItem toolStripMenuItemRecentJobFiles;
		private ToolStripSeparator toolStripSeparator16;
		private ToolStripMenuItem toolStripMenuItemImport;
		private ToolStripMenuItem toolStripMenuItemExport;
		private ToolStripMenuItem toolStripMenuItemOptions;
		private ToolStripMenuItem toolStripMenuItemMark;
		private ToolStripMenuItem toolStripMenuItemPreviewMark;
		private ToolStripMenuItem toolStripMenuItemQuickMark;
		private ToolStripMenuItem toolStripMenuItemRun;
		private ToolStripButton toolStripButtonPan;
		private ToolStripButton toolStripButtonZoomObjects;
		private ToolStripButton toolStripButtonZoomSelection;
		private ToolStripMenuItem toolStripMenuItemUndo;
		private ToolStripMenuItem toolStripMenuItemRedo;
		private OpenFileDialog importDialog;
		private ToolStrip toolStripMarking;
		private ToolStripButton toolStripButtonQuickMark;
		private ToolStripButton toolStripButtonRun;
		private ToolStripMenuItem toolStripMenuItemMarking;
		private ToolStripMenuItem toolStripMenuItemSystem;
		private ToolStripMenuItem configureToolStripMenuItem;
		private ToolStripMenuItem toolStripMenuItemSaveToLaserSystem;
		private ToolStripMenuItem toolStripMenuItemOpenFromLaserSystem;
		private ToolStripMenuItem toolStripMenuItemFontLibrary;
		private ToolStripButton toolStripButtonNodeEdit;
		private ToolStripSeparator toolStripSeparator24;
		private ToolStripMenuItem iODiagnosticsToolStripMenuItem;
		private ToolStripMenuItem toolStripMenuItemRunRemotely;
		private ToolStripButton toolStripButtonNewSpiral;
		/// <summary>
		/// This is a SaveFileDialog like saveFileDialog, unlike importDialog, so it has
		/// OverwritePrompt, which is on by default and asks before an existing file is replaced.
		/// </summary>
		private SaveFileDialog exportDialog;
		private ToolStripMenuItem spiralToolStripMenuItem;
        /// <summary>
        /// Units can be picked both here and through the four unit menu items below (MM, CM, MIL,
        /// Inches). Nothing in these declarations ties the two together, so keeping them in
        /// agreement depends on event code updating both.
        /// </summary>
        private ToolStripComboBox toolStripComboBoxUnits;
        private ToolStripSeparator toolStripSeparator17;
        private ToolStripMenuItem toolStripMenuItemMM;
        private ToolStripMenuItem toolStripMenuItemCM;
        private ToolStripMenuItem toolStripMenuItemMIL;
        private ToolStripMenuItem toolStripMenuItemInches;
        private ToolStripMenuItem toolStripMenuItemTXTLensConvertor;
        private ToolStripMenuItem toolStripMenuItemCFGLaserConvertor;
        private ToolStripMenuItem toolStripMenuItemCorrectionFileConvertor;
        private ToolStripMenuItem toolStripMenuItemOpenXMLFile;
        /// <summary>
        /// Status labels for the default laser, lens and motion are plain text holders; their Text
        /// shows whatever was last assigned and never refreshes by itself.
        /// </summary>
        private ToolStripStatusLabel toolStripLabelDefaultLaser;
        private ToolStripStatusLabel toolStripLabelDefaultLens;
        private ToolStripMenuItem toolStripMenuItembuildSinCosTables;
        private ToolStripMenuItem toolStripMenuItemQuickProperties;
        private ToolStripButton toolStripButtonTransformationWindow;
        private ToolStripButton toolStripButtonFontLibrary;
        private ToolStripButton toolStripButtonOutputWindow;
        private ToolStripMenuItem toolStripMenuItemRecentGraphicFiles;
        private ToolStripSeparator toolStripSeparator22;
        private ToolStripMenuItem cutToolStripMenuItem;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripMenuItem pasteObjectToolStripMenuItem;
        /// <summary>
        /// Unlike the neighbouring menu items, this field's type is MenuItemTextboxSafe, so
        /// whatever code constructs this entry must create that type. Changing the field's type
        /// changes what that construction has to produce.
        /// </summary>
        private MenuItemTextboxSafe deleteToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator19;
        private ToolStripSeparator toolStripSeparator23;
        private ToolStripMenuItem toolStripMenuItemManageDefaults;
        private ToolStripMenuItem toolStripMenuItemLicenseManager;
        /// <summary>
        /// As with other ToolStrip items, a status text produced on another thread should be set
        /// through the form's Invoke or BeginInvoke, because WinForms items are only updated safely
        /// on the UI thread.
        /// </summary>
        private ToolStripStatusLabel toolStripStatusLabelRemoteAPIStatus;
        private ToolStripStatusLabel toolStripStatusLabelMouseCoordinates;
        private ToolStripMenuItem toolStripMenuItemAbout;
        private ToolStripSeparator toolStripSeparator25;
        private ToolStripMenuItem toolStripMenuItemRulers;
        private ToolStripMenuItem loopControlToolStripMenuItem;
        private ToolStripButton toolStripButtonNewLoopControl;
        private ToolStripMenuItem toolStripMenuItemBitmapBuilder;
        private ToolStripMenuItem toolStripMenuItemWatchWindows;
        private ToolStripMenuItem toolStripMenuItemUserInWatch;
        private ToolStripMenuItem toolStripMenuItemUserOutWatch;
        private ToolStripMenuItem toolStripMenuItemSystemStatusWatch;
        private ToolStripMenuItem toolStripMenuItemProcessControlWatch;
        private ToolStripMenuItem selectAllToolStripMenuItem;
        private ToolStripButton toolStripButtonShaping;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripSeparator toolStripSeparator15;
        private ToolStripButton toolStripButtonCenterSelection;
        private ToolStripMenuItem toolStripMenuItemArrange;
        private ToolStripMenuItem toolStripMenuItemAlign;
        private ToolStripMenuItem toolStripMenuItemShaping;
        private ToolStripSeparator toolStripSeparator18;
        private ToolStripMenuItem toolStripMenuItemCenterSelection;
        private ToolStripSeparator toolStripSeparator21;
        private ToolStripMenuItem convertToPolylinesToolStripMenuItem;
        private ToolStripMenuItem combineToolStripMenuItem;
        private ToolStripMenuItem groupToolStripMenuItem;
        private ToolStripMenuItem ungroupToolStripMenuItem;
        private ToolStripMenuItem moveToLayerToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator20;
        private ToolStripButton toolStripButtonPreviewSelection;
        private ToolStripButton toolStripButtonPreviewAll;
        private ToolStripSeparator toolStripSeparator26;
        private ToolStripMenuItem toolStripMenuItemPrint;
        private ToolStripSeparator toolStripSeparator27;
        private ToolStripStatusLabel toolStripLabelDefaultMotion;
        private ToolStripMenuItem toolStripMenuItemUserGuide;
        private ToolStripSeparator toolStripMenuItem1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // components is the designer's IContainer for non-control components, and it is
            // disposed only when disposing is true. On the finalizer path (false) other managed
            // objects may already have been finalized and must not be touched. The null check
            // covers a form whose designer code never created the container. base.Dispose runs in
            // both cases so the Form can release its own window handle and child controls.
            if( disposing && ( components != null ) ) components.Dispose();
            base.Dispose( disposing );
        }
        #endregion
     
        #region Interfaces

        // Window to receive messages from UserMsg server.

        [DllImport("UserMsgUs.dll", EntryPoint = "SetParentWindow")]
        private static extern uint SetUserMessageParent(IntPtr hWnd);

        #endregion

		#region Links
		
		// Boolean used to signal "Don't Ask Again" checking in OnClosing().
		internal bool dontAskAgainFlag = false;
		
		// Boolean used to signal "Force to close" checking is OnClosing().
		// System always asks you if you are sure you wants to shut down when you click on the X ...
		// We do not want to ask if a direct exit has been called.
		internal bool forceClose = false;
		#endregion
		
		#region Assistance
		
		/// <summary>
		/// MRU list for job documens.
		/// </summary>
		private MruList mruJobFileList;

		/// <summary>
		/// MRU list for graphic documens.
		/// </summary>
		private MruList mruGraphicFileList;
				
		/// <summary>
		/// Undo enable / disable.
		/// </summary>
		private bool undoEnable;

		/// <summary>
		/// Redo enable / disable.
		/// </summary>
		private bool redoEnable;
		#endregion
		
		#region Tools
		
	    /// <summary>
	    /// One reference per tool window, each holding at most one instance at a time; every field
	    /// starts as null, as C# fields do, until code assigns it. A WinForms form shown
	    /// non-modally is disposed when it is closed, and the field then still points to the
	    /// disposed object, so IsDisposed is worth checking before reuse.
	    /// </summary>
	    private LaserSystemViewerForm laserSystemViewerWindow;
		private JobExplorerForm jobExplorerWindow;
		private PropertiesForm propertiesWindow;
		private MarkPassForm markPassWindow;
		private TransformationsForm transformationsWindow;
		private MotionManagerForm motionManagerWindow;
		private ProfileLibraryForm profileLibraryWindow;
		private FontLibraryForm fontLibraryWindow;
		private SystemStatusWatchForm systemStatusWatchWindow;
		private UserInWatchForm userInWatchWindow;
		private UserOutWatchForm userOutWatchWindow;
		private ProcessControlWatchForm processControlWatchWindow;
		/// <summary>
		/// Last of the tool window references; like the others it is private, so only MainForm's
		/// own code can read or assign it.
		/// </summary>
		private OutputForm outputWindow;
		#endregion
#endregion
	}
}
