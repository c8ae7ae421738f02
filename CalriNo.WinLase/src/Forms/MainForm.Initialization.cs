/*
 * Sets up the main window: the constructor builds the designer controls, switches to DPI scaling
 * and double-buffered painting, applies the saved theme, and then either shows the license wizard
 * or initializes the marker library while the splash screen owns any messages raised. Paired
 * properties expose the docked tool windows so other code can read or replace each reference.
 * Field initializers work out the running assembly's folder and two per-user layout file paths in
 * the user configuration folder. LocalizeStrings fills the menu captions, toolbar tooltips and
 * units list from numbered localized strings, and RegisterForLibraryEvents attaches the form's
 * handlers to the library singleton's events.
 */
using System;
using System.Windows.Forms;
using System.Configuration;
using System.Security.AccessControl;
using WeifenLuo.WinFormsUI.Docking;

using System.IO;
using System.Linq;
using System.Reflection;
using CalriNo;

namespace CalriNo.WinLase.Forms
{
    internal partial class MainForm : Form
    {


        /// <summary>
        /// Each window property here is a plain pass-through to its backing field: the setter only
        /// swaps the reference and does not show, hide, dock or dispose the form, so a caller
        /// replacing a window must handle the old instance itself.
        /// </summary>
        internal LaserSystemViewerForm LaserSystemViewerWindow
        {
            get { return laserSystemViewerWindow; }
            set { laserSystemViewerWindow = value; }
        }

        internal JobExplorerForm JobExplorerWindow
        {
            get { return jobExplorerWindow; }
            set { jobExplorerWindow = value; }
        }

        internal PropertiesForm PropertiesWindow
        {
            get { return propertiesWindow; }
            set { propertiesWindow = value; }
        }

        internal MarkPassForm MarkPassWindow
        {
            get { return markPassWindow; }
            set { markPassWindow = value; }
        }

        internal TransformationsForm TransformationsWindow
        {
            get { return transformationsWindow; }
            set { transformationsWindow = value; }
        }

        internal MotionManagerForm MotionManagerWindow
        {
            get { return motionManagerWindow; }
            set { motionManagerWindow = value; }
        }

        internal ProfileLibraryForm ProfileLibraryWindow
        {
            get { return profileLibraryWindow; }
            set { profileLibraryWindow = value; }
        }

        internal FontLibraryForm FontLibraryWindow
        {
            get { return fontLibraryWindow; }
            set { fontLibraryWindow = value; }
        }

        /// <summary>
        /// The four watch-window properties follow the same pattern; each holds a single reference,
        /// so at most one window of each kind is reachable through this form.
        /// </summary>
        internal SystemStatusWatchForm SystemStatusWatchWindow
        {
            get { return systemStatusWatchWindow; }
            set { systemStatusWatchWindow = value; }
        }

        internal UserInWatchForm UserInWatchWindow
        {
            get { return userInWatchWindow; }
            set { userInWatchWindow = value; }
        }

        internal UserOutWatchForm UserOutWatchWindow
        {
            get { return userOutWatchWindow; }
            set { userOutWatchWindow = value; }
        }

        internal ProcessControlWatchForm ProcessControlWatchWindow
        {
            get { return processControlWatchWindow; }
            set { processControlWatchWindow = value; }
        }

        /// <summary>
        /// Nothing in this getter creates the window on first access; it returns whatever the field
        /// holds at that moment.
        /// </summary>
        internal OutputForm OutputWindow
        {
            get { return outputWindow; }
            set { outputWindow = value; }
        }

        #region initialization

        /// <summary>
        /// The order matters here: designer controls must exist before scaling, paint styles and
        /// theme are applied. The user-message parent is set to the splash handle before the
        /// library can raise anything, and it is cleared only after the splash closes, so later
        /// messages are not tied to a window that no longer exists.
        /// </summary>
        internal MainForm()
        {
            InitializeComponent();

            // Assigned after InitializeComponent so it takes precedence over any scale mode the
            // designer code sets.
            AutoScaleMode =
                System.Windows.Forms.AutoScaleMode.Dpi;

            ToolStripBugWorkaround();

            // UserPaint with AllPaintingInWmPaint makes the form skip the separate background
            // erase and draw in one pass, and OptimizedDoubleBuffer renders off-screen first;
            // together with the redraw class styles in CreateParams this keeps resizing from
            // flickering.
            DoubleBuffered = true;
            SetStyle(ControlStyles.UserPaint |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer, true);

            // Applies the theme held in the MainFormSettings user settings, so the last saved
            // choice is in effect from start-up.
            SetVisualTheme(CalriNo.WinLase.Properties.MainFormSettings.Default.Theme);

            // Initialize the library
            string strErr = string.Empty;

            // The first element of this array is the program path. The switch test below compares
            // every element exactly and case-sensitively, so "/UNLICENSED" or "-unlicensed" would
            // not trigger the wizard.
            string[] ParsedCommands = Environment.GetCommandLineArgs();

            // Set Splash Screen as owner for any exceptions
            SetUserMessageParent(SplashScreen.SplashHandle);

            // When the switch is present, only the license wizard is shown, and this constructor
            // does not call InitializeLibrary on that path.
            if (ParsedCommands.Any(a => a == "/unlicensed"))
            {
                // Forces the activation display
                CalriNo.MarkerLib.NET.LECLibrary.Instance.ShowLicenseWizard();
            }
            else
            {
                // strErr is passed by reference, so the library can write an error text into it.
                CalriNo.MarkerLib.NET.LECLibrary.Instance.InitializeLibrary(ref strErr);
            }

            // Close Splash Screen
            SplashScreen.CloseSplash();

            // Clear out parent
            SetUserMessageParent(IntPtr.Zero);
        }

        /// <summary>
        /// Counter for untitled jobs; it starts at 1, not 0.
        /// </summary>
        private int untitledJobIndex = 1;
        /// <summary>
        /// Field initializers run before the constructor body, so this is fixed before
        /// InitializeComponent runs. It is the directory holding the running assembly, not the
        /// process's current working directory.
        /// </summary>
        private readonly string executingFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        /// <summary>
        /// Full path of the per-user roaming-and-local configuration file, which is the local
        /// user.config used by .NET settings.
        /// </summary>
        private readonly string userToolStripLayoutFullPath = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal).FilePath;
        private readonly string userDockFormsLayoutFullPath = Path.GetDirectoryName(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal).FilePath) + "\\dockforms.config";

        /// <summary>
        /// Adds the Win32 class styles that repaint the whole client area whenever the window's
        /// height or width changes, rather than only the newly exposed strip.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                // These values match the Win32 CS_VREDRAW and CS_HREDRAW window class style
                // constants.
                const int CS_VREDRAW = 0x1;
                const int CS_HREDRAW = 0x2;
                // The base value carries the settings the Form would use anyway; it is adjusted
                // and returned each time the property is read.
                CreateParams baseParams = base.CreateParams;
                // OR-ing keeps any class styles the base form already set; for example, a base
                // style of 0x8 becomes 0xB.
                baseParams.ClassStyle |= CS_VREDRAW | CS_HREDRAW;
                return baseParams;
            }
        }

        /// <summary>
        /// Sets each caption and tooltip from the string table by numeric ID, grouped by menu and
        /// toolbar. Because it only reassigns text and rebuilds the units list from scratch, it can
        /// be run again, such as after a culture change, without leaving duplicates.
        /// </summary>
        private void LocalizeStrings()
        {
            // Menu
            toolStripMenuItemFile.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3);
            toolStripMenuItemEdit.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(14);
            toolStripMenuItemView.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(20);
            toolStripMenuItemArrange.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(4351);
            toolStripMenuItemJob.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(321);
            toolStripMenuItemMark.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(1115);
            toolStripMenuItemSystem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(2291);
            toolStripMenuItemTools.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(53);
            toolStripMenuItemHelp.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(274);

            // File
            toolStripMenuItemNewJob.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(4);
            toolStripMenuItemOpenJob.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(5);
            toolStripMenuItemOpenFromLaserSystem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3363);
            // The recent job files and recent graphic files entries both use ID 3610, so they show
            // the same caption.
            toolStripMenuItemRecentJobFiles.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3610);
            toolStripMenuItemCloseJob.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(1258);
            toolStripMenuItemCloseAllJobs.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(1462);
            toolStripMenuItemCloseAllButThisJob.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3190);
            toolStripMenuItemSave.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(8);
            toolStripMenuItemSaveAs.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(9);
            toolStripMenuItemSaveToLaserSystem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(2127);
            toolStripMenuItemPrint.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(12);
            toolStripMenuItemImport.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(6);
            toolStripMenuItemExport.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(7);
            toolStripMenuItemRecentGraphicFiles.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3610);
            toolStripMenuItemExit.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(13);

            // Edit
            toolStripMenuItemUndo.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(85);
            toolStripMenuItemRedo.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3160);
            // Cut, copy, paste and delete use IDs 302, 303, 304 and 84, and the matching toolbar
            // buttons below use the same IDs, so menu and toolbar wording match.
            cutToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(302);
            copyToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(303);
            pasteObjectToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(304);
            deleteToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(84);
            selectAllToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3656);

            // View
            toolStripMenuItemSystemExplorer.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3162);
            toolStripMenuItemJobExplorer.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3150);
            toolStripMenuItemProfileLibrary.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(23);
            toolStripMenuItemMotionManager.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(2710);
            toolStripMenuItemQuickProperties.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3819);
            toolStripMenuItemPropertiesWindow.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3161);
            toolStripMenuItemTransformationWindow.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(4101);
            toolStripMenuItemFontLibrary.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3369);
            toolStripMenuItemOutputWindow.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3152);
            toolStripMenuItemWatchWindows.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(4338);
            toolStripMenuItemToolbars.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3158);
            toolStripMenuItemThemes.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3159);
            toolStripMenuItemRulers.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(26);

            // Rulers
            toolStripMenuItemMM.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(1117);
            toolStripMenuItemCM.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3538);
            toolStripMenuItemMIL.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3539);
            toolStripMenuItemInches.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(1118);

            // Watch Windows
            toolStripMenuItemSystemStatusWatch.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(4337);
            toolStripMenuItemUserInWatch.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3151);
            toolStripMenuItemUserOutWatch.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(4336);
            toolStripMenuItemProcessControlWatch.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(4339);

            // Toolbars
            toolStripMenuItemCredentials.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3280);
            toolStripMenuItemFormatting.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3281);
            toolStripMenuItemLayout.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3154);
            toolStripMenuItemMarking.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(1667);
            toolStripMenuItemStandard.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3282);
            toolStripMenuItemToolbox.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3283);
            toolStripMenuItemWindows.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(546);

            // Themes
            professionalThemeToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3216);
            systemThemeToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(767);
            officeBlackThemeToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3217);
            officeBlueThemeToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3218);
            officeSilverThemeToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3219);

            // Layout
            toolStripMenuItemAlign.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(119);
            toolStripMenuItemShaping.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(4350);
            toolStripMenuItemCenterSelection.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(4349);
            convertToPolylinesToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3411);
            combineToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3412);
            groupToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3414);
            ungroupToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3950);
            moveToLayerToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3410);

            // Object and Defaults
            toolStripMenuItemAddObject.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(32);
            toolStripMenuItemManageDefaults.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3764);
            // The object entries from here down share their IDs one to one, in the same order,
            // with the toolbox buttons further down, from 110 through 3187.
            lineToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(110);
            rectangleToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(111);
            roundedRectangleToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(2534);
            polygonToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(112);
            spiralToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3442);
            textToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(113);
            pointToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(115);
            barcodeToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(114);
            loopControlToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3233);
            waitInputToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3177);
            setOutputToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3178);
            timeDelayToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3179);
            showMessageToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3180);
            serialCommToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3181);
            runApplicationToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3182);
            alignmentToolToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3183);
            laserControlToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3184);
            linearMotionToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3185);
            rotaryMotionToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3186);
            xYMotionToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3187);

            // Mark
            toolStripMenuItemPreviewMark.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(798);
            toolStripMenuItemQuickMark.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(49);
            toolStripMenuItemRun.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(50);
            toolStripMenuItemRunRemotely.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(2962);

            // System
            configureToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(1977);
            iODiagnosticsToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(2271);

            // Tools
            toolStripMenuItemTranslationManager.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3578);
            toolStripMenuItemOptions.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3223);

            // Help
            toolStripMenuItemUserGuide.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(2957);
            toolStripMenuItemLicenseManager.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3769);
            toolStripMenuItemAbout.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(71);

            // ToolStrip

            // System
            toolStripLabelDefaultLaser.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(1126);
            // The System toolbar labels only get tooltips in this method; their displayed text is
            // not set here.
            toolStripLabelDefaultLens.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(3484);
            toolStripLabelDefaultMotion.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(4398);

            // Standard
            toolStripButtonNewJob.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(78);
            toolStripButtonOpenFile.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(79);
            toolStripButtonSave.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(80);
            toolStripButtonSaveAs.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(81);
            toolStripButtonPrint.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(82);
            toolStripButtonCut.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(302);
            toolStripButtonCopy.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(303);
            toolStripButtonPaste.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(304);
            toolStripButtonDelete.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(84);
            // The tooltip is the text for ID 154 followed by the menu item's shortcut in
            // parentheses; for example, a display string of "Ctrl+Z" gives "<text> (Ctrl+Z)". The
            // shortcut text is read as this line runs, so a later change to it shows only after
            // this method runs again, and a null or empty display string leaves "()" at the end.
            // The Undo menu item itself uses ID 85.
            toolStripButtonUndo.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(154) + " (" + toolStripMenuItemUndo.ShortcutKeyDisplayString + ")";
            // Redo uses ID 3160 for both the menu item and this tooltip, with the shortcut
            // appended the same way.
            toolStripButtonRedo.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(3160) + " (" + toolStripMenuItemRedo.ShortcutKeyDisplayString + ")";
            toolStripButtonImport.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(86);
            toolStripButtonExport.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(87);

            // Layout
            toolStripButtonArrow.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(106);
            toolStripButtonPan.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(3265);
            toolStripButtonNodeEdit.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(3378);

            toolStripButtonZoomIn.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(107);
            toolStripButtonZoomOut.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(108);
            toolStripButtonZoomObjects.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(3266);
            toolStripButtonZoomSelection.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(3267);
            toolStripButtonZoomFull.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(109);

            toolStripButtonGuidelines.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(92);
            toolStripButtonSnapToGuidelines.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(93);
            toolStripButtonGrid.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(94);
            toolStripButtonSnapToGrid.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(95);

            // Center selection and shaping reuse 4349 and 4350, the same IDs as their Layout menu
            // items, but the alignment button uses 2371 while the Align menu item uses 119.
            toolStripButtonCenterSelection.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(4349);
            toolStripButtonAlignment.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(2371);
            toolStripButtonShaping.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(4350);

            // Formatting
            toolStripComboBoxFont.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(96);
            toolStripButtonBold.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(97);
            toolStripButtonItalics.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(98);
            toolStripButtonLeftJustify.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(1158);
            toolStripButtonCenterJustify.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(1159);
            toolStripButtonRightJustify.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(1160);

            // Credentials
            toolStripComboBoxLoginLevel.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(3176);
            toolStripButtonAccess.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(99);

            // Marking
            toolStripButtonPreviewSelection.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(4353);
            toolStripButtonPreviewAll.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(4354);
            toolStripButtonQuickMark.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(88);
            toolStripButtonRun.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(89);

            // Toolbox
            toolStripButtonNewLine.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(110);
            toolStripButtonNewRectangle.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(111);
            toolStripButtonNewRoundedRectangle.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(2534);
            toolStripButtonNewPolygon.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(112);
            toolStripButtonNewSpiral.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(3442);
            toolStripButtonNewText.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(113);
            toolStripButtonNewPoint.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(115);
            toolStripButtonNewBarcode.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(114);
            toolStripButtonNewLoopControl.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(3233);
            toolStripButtonNewWaitInput.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(3177);
            toolStripButtonNewSetOutput.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(3178);
            toolStripButtonNewTimeDelay.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(3179);
            toolStripButtonNewShowMessage.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(3180);
            toolStripButtonNewSerialComm.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(3181);
            toolStripButtonNewRunApplication.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(3182);
            toolStripButtonNewAlignment.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(3183);
            toolStripButtonNewLaserControl.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(3184);
            toolStripButtonNewLinearMotion.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(3185);
            toolStripButtonNewRotaryMotion.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(3186);
            toolStripButtonNewXYMotion.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(3187);

            // The units combo box gets its tooltip here, and its item list is rebuilt at the end
            // of the method.
            toolStripComboBoxUnits.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(479);

            // Windows
            toolStripButtonLaserSystemExplorer.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(3162);
            toolStripButtonJobExplorer.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(3150);
            // The profile button uses ID 3189, while the matching View menu item uses 23.
            toolStripButtonProfileManager.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(3189);
            toolStripButtonMotionManager.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(2710);
            toolStripButtonProperties.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(3161);
            toolStripButtonTransformationWindow.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(4101);
            toolStripButtonFontLibrary.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(3369);
            toolStripButtonOutputWindow.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(3152);
            // The I/O ports button uses 3151, the same ID as the user-input watch menu item.
            toolStripButtonIOPorts.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(3151);

            // Items to populate length box
            toolStripComboBoxUnits.Items.Clear();
            // The list was cleared just above, so a second call replaces the four entries instead
            // of adding more. Clearing also drops the current selection (SelectedIndex becomes
            // -1). The items take indexes 0 to 3 in ruler-menu order, so code that maps a selected
            // index to a unit depends on this order.
            toolStripComboBoxUnits.Items.Add(CalriNo.LocalizedStrings.LocStr.GetLocStr(1117));
            toolStripComboBoxUnits.Items.Add(CalriNo.LocalizedStrings.LocStr.GetLocStr(3538));
            toolStripComboBoxUnits.Items.Add(CalriNo.LocalizedStrings.LocStr.GetLocStr(3539));
            toolStripComboBoxUnits.Items.Add(CalriNo.LocalizedStrings.LocStr.GetLocStr(1118));
        }

        /// <summary>
        /// Subscribes eight handlers to the library singleton. Because += adds a new subscription
        /// on each call, calling this twice would make every handler run twice per event. Nothing
        /// here unsubscribes, so the singleton keeps a reference to this form for as long as the
        /// subscriptions exist.
        /// </summary>
        private void RegisterForLibraryEvents()
        {
            CalriNo.MarkerLib.NET.LECLibrary.Instance.OnRemoteAPIEvent += LECLibrary_OnRemoteAPIEvent;
            CalriNo.MarkerLib.NET.LECLibrary.Instance.OnManagedJobEvent += LECLibrary_OnManagedJobEvent;
            CalriNo.MarkerLib.NET.LECLibrary.Instance.OnJobUndoRedoEvent += LECLibrary_OnJobUndoRedoEvent;
            CalriNo.MarkerLib.NET.LECLibrary.Instance.OnOptionsChangeEvent += LECLibrary_OnOptionsChangeEvent;
            CalriNo.MarkerLib.NET.LECLibrary.Instance.OnCultureChangeEvent += LECLibrary_OnCultureChangeEvent;
            CalriNo.MarkerLib.NET.LECLibrary.Instance.OnJobMouseMoveEvent += LECLibrary_OnJobMouseMoveEvent;
            CalriNo.MarkerLib.NET.LECLibrary.Instance.OnOpenFilesRequestEvent += LECLibrary_OnOpenFilesRequestEvent;
            CalriNo.MarkerLib.NET.LECLibrary.Instance.OnOpenDeviceFilesRequestEvent += LECLibrary_OnOpenDeviceFilesRequestEvent;
        }

        #endregion
    }
}
