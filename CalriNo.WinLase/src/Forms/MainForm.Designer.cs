#pragma warning disable 1591

namespace CalriNo.WinLase.Forms
{
    partial class MainForm
    {
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            WeifenLuo.WinFormsUI.Docking.DockPanelSkin dockPanelSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPanelSkin();
            WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin autoHideStripSkin1 = new WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient1 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin dockPaneStripSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient dockPaneStripGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient2 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient2 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient3 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient4 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient5 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient3 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient6 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient7 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            this.statusStripBottom = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelMouseCoordinates = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelRemoteAPIStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripLabelDefaultLaser = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripLabelDefaultLens = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripLabelDefaultMotion = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStandard = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonNewJob = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonOpenFile = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSaveAs = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPrint = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonCut = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonCopy = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPaste = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonUndo = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRedo = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonImport = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonExport = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonGuideBeam = new System.Windows.Forms.ToolStripButton();
            this.menuStripTop = new System.Windows.Forms.MenuStrip();
            this.toolStripMenuItemFile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemNewJob = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemOpenJob = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemOpenFromLaserSystem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRecentJobFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemCloseJob = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCloseAllJobs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCloseAllButThisJob = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemSave = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSaveToLaserSystem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator27 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemImport = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemExport = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRecentGraphicFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemExit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRedo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator22 = new System.Windows.Forms.ToolStripSeparator();
            this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteObjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new global::CalriNo.WinLase.Forms.MenuItemTextboxSafe();
            this.toolStripSeparator19 = new System.Windows.Forms.ToolStripSeparator();
            this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemView = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSystemExplorer = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemJobExplorer = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemProfileLibrary = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemMotionManager = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemQuickProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemPropertiesWindow = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemTransformationWindow = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemFontLibrary = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemOutputWindow = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemWatchWindows = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemProcessControlWatch = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSystemStatusWatch = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemUserInWatch = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemUserOutWatch = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemToolbars = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCredentials = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemFormatting = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemLayout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemMarking = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemStandard = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemToolbox = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemWindows = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemThemes = new System.Windows.Forms.ToolStripMenuItem();
            this.officeBlackThemeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.officeBlueThemeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.professionalThemeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.officeSilverThemeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.systemThemeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRulers = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemMM = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCM = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemMIL = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemInches = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemArrange = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAlign = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemShaping = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator18 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemCenterSelection = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator21 = new System.Windows.Forms.ToolStripSeparator();
            this.convertToPolylinesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.combineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.groupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ungroupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator20 = new System.Windows.Forms.ToolStripSeparator();
            this.moveToLayerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemJob = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAddObject = new System.Windows.Forms.ToolStripMenuItem();
            this.lineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rectangleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.roundedRectangleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.polygonToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.spiralToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.textToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pointToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.barcodeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.loopControlToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.waitInputToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setOutputToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timeDelayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showMessageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.serialCommToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.runApplicationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.laserControlToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.alignmentToolToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.rotaryMotionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.linearMotionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.xYMotionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator23 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemManageDefaults = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemMark = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemPreviewMark = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemQuickMark = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRun = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRunRemotely = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSystem = new System.Windows.Forms.ToolStripMenuItem();
            this.configureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator24 = new System.Windows.Forms.ToolStripSeparator();
            this.iODiagnosticsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemTools = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemTranslationManager = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemConvertLanguageFile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemTXTLensConvertor = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCFGLaserConvertor = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCorrectionFileConvertor = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemOpenXMLFile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItembuildSinCosTables = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemBitmapBuilder = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemUserGuide = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemLicenseManager = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator25 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripContainer = new System.Windows.Forms.ToolStripContainer();
            this.dockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.toolStripLayout = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonArrow = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonNodeEdit = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPan = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonZoomIn = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonZoomOut = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonZoomObjects = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonZoomSelection = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonZoomFull = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonGuidelines = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSnapToGuidelines = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonGrid = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSnapToGrid = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonCenterSelection = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAlignment = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonShaping = new System.Windows.Forms.ToolStripButton();
            this.toolStripToolbox = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonNewLine = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonNewRectangle = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonNewRoundedRectangle = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonNewPolygon = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonNewSpiral = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonNewText = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonNewPoint = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonNewBarcode = new System.Windows.Forms.ToolStripButton();
            this.toolStripMarkAutomationSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonNewLoopControl = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonNewWaitInput = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonNewSetOutput = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonNewShowMessage = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonNewTimeDelay = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonNewSerialComm = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonNewRunApplication = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonNewAlignment = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonNewLaserControl = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonNewLinearMotion = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonNewRotaryMotion = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonNewXYMotion = new System.Windows.Forms.ToolStripButton();
            this.toolStripTextFormatting = new System.Windows.Forms.ToolStrip();
            this.toolStripComboBoxFont = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripButtonBold = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonItalics = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonLeftJustify = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonCenterJustify = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRightJustify = new System.Windows.Forms.ToolStripButton();
            this.toolStripWindows = new System.Windows.Forms.ToolStrip();
            this.toolStripComboBoxUnits = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripButtonLaserSystemExplorer = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonJobExplorer = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonProfileManager = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonMotionManager = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonProperties = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonTransformationWindow = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonFontLibrary = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonOutputWindow = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonIOPorts = new System.Windows.Forms.ToolStripButton();
            this.toolStripMarking = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonPreviewSelection = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPreviewAll = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator26 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonQuickMark = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRun = new System.Windows.Forms.ToolStripButton();
            this.toolStripCredentials = new System.Windows.Forms.ToolStrip();
            this.toolStripComboBoxLoginLevel = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripButtonAccess = new System.Windows.Forms.ToolStripButton();
            this.importDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.exportDialog = new System.Windows.Forms.SaveFileDialog();
            this.statusStripBottom.SuspendLayout();
            this.toolStripStandard.SuspendLayout();
            this.menuStripTop.SuspendLayout();
            this.toolStripContainer.ContentPanel.SuspendLayout();
            this.toolStripContainer.LeftToolStripPanel.SuspendLayout();
            this.toolStripContainer.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer.SuspendLayout();
            this.toolStripLayout.SuspendLayout();
            this.toolStripToolbox.SuspendLayout();
            this.toolStripTextFormatting.SuspendLayout();
            this.toolStripWindows.SuspendLayout();
            this.toolStripMarking.SuspendLayout();
            this.toolStripCredentials.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStripBottom
            // 
            this.statusStripBottom.BackColor = System.Drawing.SystemColors.Control;
            this.statusStripBottom.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.statusStripBottom.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelMouseCoordinates,
            this.toolStripStatusLabelRemoteAPIStatus,
            this.toolStripLabelDefaultLaser,
            this.toolStripLabelDefaultLens,
            this.toolStripLabelDefaultMotion});
            this.statusStripBottom.Location = new System.Drawing.Point(0, 757);
            this.statusStripBottom.Name = "statusStripBottom";
            this.statusStripBottom.ShowItemToolTips = true;
            this.statusStripBottom.Size = new System.Drawing.Size(1003, 24);
            this.statusStripBottom.TabIndex = 1;
            this.statusStripBottom.Text = "statusStrip1";
            // 
            // toolStripStatusLabelMouseCoordinates
            // 
            this.toolStripStatusLabelMouseCoordinates.ForeColor = System.Drawing.SystemColors.ControlText;
            this.toolStripStatusLabelMouseCoordinates.Image = global::CalriNo.WinLase.Properties.Resources.mousecoordinates;
            this.toolStripStatusLabelMouseCoordinates.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.toolStripStatusLabelMouseCoordinates.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripStatusLabelMouseCoordinates.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripStatusLabelMouseCoordinates.Margin = new System.Windows.Forms.Padding(5, 3, 0, 2);
            this.toolStripStatusLabelMouseCoordinates.Name = "toolStripStatusLabelMouseCoordinates";
            this.toolStripStatusLabelMouseCoordinates.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.toolStripStatusLabelMouseCoordinates.Size = new System.Drawing.Size(539, 19);
            this.toolStripStatusLabelMouseCoordinates.Spring = true;
            this.toolStripStatusLabelMouseCoordinates.Text = "0,0";
            this.toolStripStatusLabelMouseCoordinates.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // toolStripStatusLabelRemoteAPIStatus
            // 
            this.toolStripStatusLabelRemoteAPIStatus.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripStatusLabelRemoteAPIStatus.ForeColor = System.Drawing.SystemColors.ControlText;
            this.toolStripStatusLabelRemoteAPIStatus.Name = "toolStripStatusLabelRemoteAPIStatus";
            this.toolStripStatusLabelRemoteAPIStatus.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.toolStripStatusLabelRemoteAPIStatus.Size = new System.Drawing.Size(5, 19);
            // 
            // toolStripLabelDefaultLaser
            // 
            this.toolStripLabelDefaultLaser.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripLabelDefaultLaser.ForeColor = System.Drawing.SystemColors.ControlText;
            this.toolStripLabelDefaultLaser.Image = ((System.Drawing.Image)(resources.GetObject("toolStripLabelDefaultLaser.Image")));
            this.toolStripLabelDefaultLaser.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripLabelDefaultLaser.Name = "toolStripLabelDefaultLaser";
            this.toolStripLabelDefaultLaser.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.toolStripLabelDefaultLaser.Size = new System.Drawing.Size(160, 19);
            this.toolStripLabelDefaultLaser.Text = "Laser System Configuration ";
            this.toolStripLabelDefaultLaser.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.toolStripLabelDefaultLaser.ToolTipText = "Laser System";
            // 
            // toolStripLabelDefaultLens
            // 
            this.toolStripLabelDefaultLens.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
            this.toolStripLabelDefaultLens.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripLabelDefaultLens.ForeColor = System.Drawing.SystemColors.ControlText;
            this.toolStripLabelDefaultLens.Image = ((System.Drawing.Image)(resources.GetObject("toolStripLabelDefaultLens.Image")));
            this.toolStripLabelDefaultLens.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripLabelDefaultLens.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripLabelDefaultLens.Name = "toolStripLabelDefaultLens";
            this.toolStripLabelDefaultLens.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.toolStripLabelDefaultLens.Size = new System.Drawing.Size(144, 19);
            this.toolStripLabelDefaultLens.Text = " Field Size Configuration";
            this.toolStripLabelDefaultLens.ToolTipText = "Field Size";
            // 
            // toolStripLabelDefaultMotion
            // 
            this.toolStripLabelDefaultMotion.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
            this.toolStripLabelDefaultMotion.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripLabelDefaultMotion.ForeColor = System.Drawing.SystemColors.ControlText;
            this.toolStripLabelDefaultMotion.Image = ((System.Drawing.Image)(resources.GetObject("toolStripLabelDefaultMotion.Image")));
            this.toolStripLabelDefaultMotion.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripLabelDefaultMotion.Name = "toolStripLabelDefaultMotion";
            this.toolStripLabelDefaultMotion.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.toolStripLabelDefaultMotion.Size = new System.Drawing.Size(135, 19);
            this.toolStripLabelDefaultMotion.Text = "Motion Configuration ";
            this.toolStripLabelDefaultMotion.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.toolStripLabelDefaultMotion.ToolTipText = "Motion Configuration";
            // 
            // toolStripStandard
            // 
            this.toolStripStandard.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripStandard.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripStandard.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStripStandard.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonNewJob,
            this.toolStripButtonOpenFile,
            this.toolStripButtonSave,
            this.toolStripButtonSaveAs,
            this.toolStripButtonPrint,
            this.toolStripSeparator5,
            this.toolStripButtonCut,
            this.toolStripButtonCopy,
            this.toolStripButtonPaste,
            this.toolStripButtonDelete,
            this.toolStripSeparator6,
            this.toolStripButtonUndo,
            this.toolStripButtonRedo,
            this.toolStripSeparator7,
            this.toolStripButtonImport,
            this.toolStripButtonExport});
            this.toolStripStandard.Location = new System.Drawing.Point(6, 0);
            this.toolStripStandard.Name = "toolStripStandard";
            this.toolStripStandard.Padding = new System.Windows.Forms.Padding(0);
            this.toolStripStandard.Size = new System.Drawing.Size(319, 25);
            this.toolStripStandard.TabIndex = 0;
            // 
            // toolStripButtonNewJob
            // 
            this.toolStripButtonNewJob.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonNewJob.Image = Properties.Resources.newimage;
            this.toolStripButtonNewJob.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonNewJob.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonNewJob.Name = "toolStripButtonNewJob";
            this.toolStripButtonNewJob.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonNewJob.ToolTipText = "New Job";
            this.toolStripButtonNewJob.Click += new System.EventHandler(this.newJobItem_Click);
            // 
            // toolStripButtonOpenFile
            // 
            this.toolStripButtonOpenFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonOpenFile.Image = Properties.Resources.openimage;
            this.toolStripButtonOpenFile.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonOpenFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonOpenFile.Name = "toolStripButtonOpenFile";
            this.toolStripButtonOpenFile.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonOpenFile.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.toolStripButtonOpenFile.ToolTipText = "Open Job";
            this.toolStripButtonOpenFile.Click += new System.EventHandler(this.openJobItem_Click);
            // 
            // toolStripButtonSave
            // 
            this.toolStripButtonSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSave.Image = Properties.Resources.save;
            this.toolStripButtonSave.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSave.Name = "toolStripButtonSave";
            this.toolStripButtonSave.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonSave.ToolTipText = "Save Job";
            this.toolStripButtonSave.Click += new System.EventHandler(this.saveJobItem_Click);
            // 
            // toolStripButtonSaveAs
            // 
            this.toolStripButtonSaveAs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSaveAs.Image = Properties.Resources.saveas;
            this.toolStripButtonSaveAs.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonSaveAs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSaveAs.Name = "toolStripButtonSaveAs";
            this.toolStripButtonSaveAs.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonSaveAs.ToolTipText = "Save Job As";
            this.toolStripButtonSaveAs.Click += new System.EventHandler(this.saveJobAsItem_Click);
            // 
            // toolStripButtonPrint
            // 
            this.toolStripButtonPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPrint.Image = Properties.Resources.printimage;
            this.toolStripButtonPrint.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPrint.Name = "toolStripButtonPrint";
            this.toolStripButtonPrint.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonPrint.ToolTipText = "Print";
            this.toolStripButtonPrint.Click += new System.EventHandler(this.toolStripButtonPrint_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonCut
            // 
            this.toolStripButtonCut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCut.Image = Properties.Resources.cutimage;
            this.toolStripButtonCut.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonCut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCut.Name = "toolStripButtonCut";
            this.toolStripButtonCut.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonCut.ToolTipText = "Cut";
            this.toolStripButtonCut.Click += new System.EventHandler(this.cutMenuItem_Click);
            // 
            // toolStripButtonCopy
            // 
            this.toolStripButtonCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCopy.Image = Properties.Resources.copyimage;
            this.toolStripButtonCopy.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCopy.Name = "toolStripButtonCopy";
            this.toolStripButtonCopy.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonCopy.ToolTipText = "Copy";
            this.toolStripButtonCopy.Click += new System.EventHandler(this.copyMenuItem_Click);
            // 
            // toolStripButtonPaste
            // 
            this.toolStripButtonPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPaste.Image = Properties.Resources.pasteimage;
            this.toolStripButtonPaste.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPaste.Name = "toolStripButtonPaste";
            this.toolStripButtonPaste.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonPaste.ToolTipText = "Paste";
            this.toolStripButtonPaste.Click += new System.EventHandler(this.pasteObjectMenuItem_Click);
            // 
            // toolStripButtonDelete
            // 
            this.toolStripButtonDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDelete.Image = Properties.Resources.deleteimage;
            this.toolStripButtonDelete.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDelete.Name = "toolStripButtonDelete";
            this.toolStripButtonDelete.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonDelete.ToolTipText = "Delete";
            this.toolStripButtonDelete.Click += new System.EventHandler(this.deleteMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonUndo
            // 
            this.toolStripButtonUndo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUndo.Enabled = false;
            this.toolStripButtonUndo.Image = Properties.Resources.undoimage;
            this.toolStripButtonUndo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonUndo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUndo.Name = "toolStripButtonUndo";
            this.toolStripButtonUndo.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonUndo.ToolTipText = "Undo";
            this.toolStripButtonUndo.Click += new System.EventHandler(this.itemUndo_Click);
            // 
            // toolStripButtonRedo
            // 
            this.toolStripButtonRedo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRedo.Enabled = false;
            this.toolStripButtonRedo.Image = Properties.Resources.redoimage;
            this.toolStripButtonRedo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonRedo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRedo.Name = "toolStripButtonRedo";
            this.toolStripButtonRedo.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonRedo.ToolTipText = "Redo";
            this.toolStripButtonRedo.Click += new System.EventHandler(this.itemRedo_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonImport
            // 
            this.toolStripButtonImport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonImport.Image = Properties.Resources.importimage;
            this.toolStripButtonImport.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonImport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonImport.Name = "toolStripButtonImport";
            this.toolStripButtonImport.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonImport.Click += new System.EventHandler(this.graphicImport_Click);
            // 
            // toolStripButtonExport
            // 
            this.toolStripButtonExport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonExport.Image = Properties.Resources.exportimage;
            this.toolStripButtonExport.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonExport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonExport.Name = "toolStripButtonExport";
            this.toolStripButtonExport.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonExport.Click += new System.EventHandler(this.graphicExport_Click);
            // 
            // toolStripButtonGuideBeam
            // 
            this.toolStripButtonGuideBeam.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonGuideBeam.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonGuideBeam.ImageTransparentColor = System.Drawing.Color.Red;
            this.toolStripButtonGuideBeam.Name = "toolStripButtonGuideBeam";
            this.toolStripButtonGuideBeam.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonGuideBeam.Text = "toolStripButton7";
            // 
            // menuStripTop
            // 
            this.menuStripTop.BackColor = System.Drawing.SystemColors.Control;
            this.menuStripTop.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.menuStripTop.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemFile,
            this.toolStripMenuItemEdit,
            this.toolStripMenuItemView,
            this.toolStripMenuItemArrange,
            this.toolStripMenuItemJob,
            this.toolStripMenuItemMark,
            this.toolStripMenuItemSystem,
            this.toolStripMenuItemTools,
            this.toolStripMenuItemHelp});
            this.menuStripTop.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.menuStripTop.Location = new System.Drawing.Point(0, 0);
            this.menuStripTop.Name = "menuStripTop";
            this.menuStripTop.Size = new System.Drawing.Size(1003, 23);
            this.menuStripTop.TabIndex = 3;
            // 
            // toolStripMenuItemFile
            // 
            this.toolStripMenuItemFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemNewJob,
            this.toolStripMenuItemOpenJob,
            this.toolStripMenuItemOpenFromLaserSystem,
            this.toolStripMenuItemRecentJobFiles,
            this.toolStripSeparator9,
            this.toolStripMenuItemCloseJob,
            this.toolStripMenuItemCloseAllJobs,
            this.toolStripMenuItemCloseAllButThisJob,
            this.toolStripSeparator3,
            this.toolStripMenuItemSave,
            this.toolStripMenuItemSaveAs,
            this.toolStripMenuItemSaveToLaserSystem,
            this.toolStripSeparator16,
            this.toolStripMenuItemPrint,
            this.toolStripSeparator27,
            this.toolStripMenuItemImport,
            this.toolStripMenuItemExport,
            this.toolStripMenuItemRecentGraphicFiles,
            this.toolStripSeparator10,
            this.toolStripMenuItemExit});
            this.toolStripMenuItemFile.Name = "toolStripMenuItemFile";
            this.toolStripMenuItemFile.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F | System.Windows.Forms.Keys.Alt)));
            this.toolStripMenuItemFile.Size = new System.Drawing.Size(37, 19);
            this.toolStripMenuItemFile.Text = "&File";
            this.toolStripMenuItemFile.DropDownOpening += new System.EventHandler(this.toolStripMenuItemFile_DropDownOpening);
            // 
            // toolStripMenuItemNewJob
            // 
            this.toolStripMenuItemNewJob.Image = global::CalriNo.WinLase.Properties.Resources.newimage;
            this.toolStripMenuItemNewJob.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemNewJob.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripMenuItemNewJob.Name = "toolStripMenuItemNewJob";
            this.toolStripMenuItemNewJob.ShortcutKeyDisplayString = "(N)";
            this.toolStripMenuItemNewJob.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.N | System.Windows.Forms.Keys.Control)));
            this.toolStripMenuItemNewJob.Size = new System.Drawing.Size(235, 22);
            this.toolStripMenuItemNewJob.Text = "New Job";
            this.toolStripMenuItemNewJob.Click += new System.EventHandler(this.newJobItem_Click);
            // 
            // toolStripMenuItemOpenJob
            // 
            this.toolStripMenuItemOpenJob.Image = global::CalriNo.WinLase.Properties.Resources.openimage;
            this.toolStripMenuItemOpenJob.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemOpenJob.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripMenuItemOpenJob.Name = "toolStripMenuItemOpenJob";
            this.toolStripMenuItemOpenJob.Size = new System.Drawing.Size(235, 22);
            this.toolStripMenuItemOpenJob.Text = "Open Job...";
            this.toolStripMenuItemOpenJob.Click += new System.EventHandler(this.openJobItem_Click);
            // 
            // toolStripMenuItemOpenFromLaserSystem
            // 
            this.toolStripMenuItemOpenFromLaserSystem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemOpenFromLaserSystem.Name = "toolStripMenuItemOpenFromLaserSystem";
            this.toolStripMenuItemOpenFromLaserSystem.Size = new System.Drawing.Size(235, 22);
            this.toolStripMenuItemOpenFromLaserSystem.Text = "Open Job From Laser System...";
            this.toolStripMenuItemOpenFromLaserSystem.Click += new System.EventHandler(this.toolStripMenuItemOpenFromLaserSystem_Click);
            // 
            // toolStripMenuItemRecentJobFiles
            // 
            this.toolStripMenuItemRecentJobFiles.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemRecentJobFiles.Name = "toolStripMenuItemRecentJobFiles";
            this.toolStripMenuItemRecentJobFiles.Size = new System.Drawing.Size(235, 22);
            this.toolStripMenuItemRecentJobFiles.Text = "Recent Files";
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(232, 6);
            // 
            // toolStripMenuItemCloseJob
            // 
            this.toolStripMenuItemCloseJob.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemCloseJob.Name = "toolStripMenuItemCloseJob";
            this.toolStripMenuItemCloseJob.Size = new System.Drawing.Size(235, 22);
            this.toolStripMenuItemCloseJob.Text = "Close Job";
            this.toolStripMenuItemCloseJob.Click += new System.EventHandler(this.closeJob_Click);
            // 
            // toolStripMenuItemCloseAllJobs
            // 
            this.toolStripMenuItemCloseAllJobs.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemCloseAllJobs.Name = "toolStripMenuItemCloseAllJobs";
            this.toolStripMenuItemCloseAllJobs.Size = new System.Drawing.Size(235, 22);
            this.toolStripMenuItemCloseAllJobs.Text = "Close All Jobs";
            this.toolStripMenuItemCloseAllJobs.Click += new System.EventHandler(this.closeAllJobs_Click);
            // 
            // toolStripMenuItemCloseAllButThisJob
            // 
            this.toolStripMenuItemCloseAllButThisJob.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemCloseAllButThisJob.Name = "toolStripMenuItemCloseAllButThisJob";
            this.toolStripMenuItemCloseAllButThisJob.Size = new System.Drawing.Size(235, 22);
            this.toolStripMenuItemCloseAllButThisJob.Text = "Close All But This Job";
            this.toolStripMenuItemCloseAllButThisJob.Click += new System.EventHandler(this.closeAllButThisJob_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(232, 6);
            // 
            // toolStripMenuItemSave
            // 
            this.toolStripMenuItemSave.Image = global::CalriNo.WinLase.Properties.Resources.save;
            this.toolStripMenuItemSave.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripMenuItemSave.Name = "toolStripMenuItemSave";
            this.toolStripMenuItemSave.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control)));
            this.toolStripMenuItemSave.Size = new System.Drawing.Size(235, 22);
            this.toolStripMenuItemSave.Text = "Save Job";
            this.toolStripMenuItemSave.Click += new System.EventHandler(this.saveJobItem_Click);
            // 
            // toolStripMenuItemSaveAs
            // 
            this.toolStripMenuItemSaveAs.Image = global::CalriNo.WinLase.Properties.Resources.saveas;
            this.toolStripMenuItemSaveAs.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemSaveAs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripMenuItemSaveAs.Name = "toolStripMenuItemSaveAs";
            this.toolStripMenuItemSaveAs.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.Control)));
            this.toolStripMenuItemSaveAs.Size = new System.Drawing.Size(235, 22);
            this.toolStripMenuItemSaveAs.Text = "Save Job As...";
            this.toolStripMenuItemSaveAs.Click += new System.EventHandler(this.saveJobAsItem_Click);
            // 
            // toolStripMenuItemSaveToLaserSystem
            // 
            this.toolStripMenuItemSaveToLaserSystem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemSaveToLaserSystem.Name = "toolStripMenuItemSaveToLaserSystem";
            this.toolStripMenuItemSaveToLaserSystem.Size = new System.Drawing.Size(235, 22);
            this.toolStripMenuItemSaveToLaserSystem.Text = "Save Job To Laser System...";
            this.toolStripMenuItemSaveToLaserSystem.Click += new System.EventHandler(this.toolStripMenuItemSaveToLaserSystem_Click);
            // 
            // toolStripSeparator16
            // 
            this.toolStripSeparator16.Name = "toolStripSeparator16";
            this.toolStripSeparator16.Size = new System.Drawing.Size(232, 6);
            // 
            // toolStripMenuItemPrint
            // 
            this.toolStripMenuItemPrint.Image = global::CalriNo.WinLase.Properties.Resources.printimage;
            this.toolStripMenuItemPrint.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripMenuItemPrint.Name = "toolStripMenuItemPrint";
            this.toolStripMenuItemPrint.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control)));
            this.toolStripMenuItemPrint.Size = new System.Drawing.Size(235, 22);
            this.toolStripMenuItemPrint.Text = "Print...";
            // 
            // toolStripSeparator27
            // 
            this.toolStripSeparator27.Name = "toolStripSeparator27";
            this.toolStripSeparator27.Size = new System.Drawing.Size(232, 6);
            // 
            // toolStripMenuItemImport
            // 
            this.toolStripMenuItemImport.Image = global::CalriNo.WinLase.Properties.Resources.importimage;
            this.toolStripMenuItemImport.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemImport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripMenuItemImport.Name = "toolStripMenuItemImport";
            this.toolStripMenuItemImport.Size = new System.Drawing.Size(235, 22);
            this.toolStripMenuItemImport.Text = "Import...";
            this.toolStripMenuItemImport.Click += new System.EventHandler(this.graphicImport_Click);
            // 
            // toolStripMenuItemExport
            // 
            this.toolStripMenuItemExport.Image = global::CalriNo.WinLase.Properties.Resources.exportimage;
            this.toolStripMenuItemExport.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemExport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripMenuItemExport.Name = "toolStripMenuItemExport";
            this.toolStripMenuItemExport.Size = new System.Drawing.Size(235, 22);
            this.toolStripMenuItemExport.Text = "Export...";
            this.toolStripMenuItemExport.Click += new System.EventHandler(this.graphicExport_Click);
            // 
            // toolStripMenuItemRecentGraphicFiles
            // 
            this.toolStripMenuItemRecentGraphicFiles.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemRecentGraphicFiles.Name = "toolStripMenuItemRecentGraphicFiles";
            this.toolStripMenuItemRecentGraphicFiles.Size = new System.Drawing.Size(235, 22);
            this.toolStripMenuItemRecentGraphicFiles.Text = "Recent Files";
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(232, 6);
            // 
            // toolStripMenuItemExit
            // 
            this.toolStripMenuItemExit.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemExit.Name = "toolStripMenuItemExit";
            this.toolStripMenuItemExit.Size = new System.Drawing.Size(235, 22);
            this.toolStripMenuItemExit.Text = "Exit";
            this.toolStripMenuItemExit.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // toolStripMenuItemEdit
            // 
            this.toolStripMenuItemEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemUndo,
            this.toolStripMenuItemRedo,
            this.toolStripSeparator22,
            this.cutToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteObjectToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.toolStripSeparator19,
            this.selectAllToolStripMenuItem});
            this.toolStripMenuItemEdit.Name = "toolStripMenuItemEdit";
            this.toolStripMenuItemEdit.ShortcutKeyDisplayString = "(E)";
            this.toolStripMenuItemEdit.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.E | System.Windows.Forms.Keys.Alt)));
            this.toolStripMenuItemEdit.Size = new System.Drawing.Size(39, 19);
            this.toolStripMenuItemEdit.Tag = "14";
            this.toolStripMenuItemEdit.Text = "Edit";
            this.toolStripMenuItemEdit.DropDownOpening += new System.EventHandler(this.toolStripMenuItemEdit_DropDownOpening);
            // 
            // toolStripMenuItemUndo
            // 
            this.toolStripMenuItemUndo.Enabled = false;
            this.toolStripMenuItemUndo.Image = global::CalriNo.WinLase.Properties.Resources.undoimage;
            this.toolStripMenuItemUndo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemUndo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripMenuItemUndo.Name = "toolStripMenuItemUndo";
            this.toolStripMenuItemUndo.ShortcutKeyDisplayString = "Ctrl+Z";
            this.toolStripMenuItemUndo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Z | System.Windows.Forms.Keys.Control)));
            this.toolStripMenuItemUndo.Size = new System.Drawing.Size(164, 22);
            this.toolStripMenuItemUndo.Text = "Undo";
            this.toolStripMenuItemUndo.Click += new System.EventHandler(this.itemUndo_Click);
            // 
            // toolStripMenuItemRedo
            // 
            this.toolStripMenuItemRedo.Enabled = false;
            this.toolStripMenuItemRedo.Image = global::CalriNo.WinLase.Properties.Resources.redoimage;
            this.toolStripMenuItemRedo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemRedo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripMenuItemRedo.Name = "toolStripMenuItemRedo";
            this.toolStripMenuItemRedo.ShortcutKeyDisplayString = "Ctrl+Y";
            this.toolStripMenuItemRedo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Y | System.Windows.Forms.Keys.Control)));
            this.toolStripMenuItemRedo.Size = new System.Drawing.Size(164, 22);
            this.toolStripMenuItemRedo.Text = "Redo";
            this.toolStripMenuItemRedo.Click += new System.EventHandler(this.itemRedo_Click);
            // 
            // toolStripSeparator22
            // 
            this.toolStripSeparator22.Name = "toolStripSeparator22";
            this.toolStripSeparator22.Size = new System.Drawing.Size(161, 6);
            // 
            // cutToolStripMenuItem
            // 
            this.cutToolStripMenuItem.Image = global::CalriNo.WinLase.Properties.Resources.cutimage;
            this.cutToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cutToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            this.cutToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.X | System.Windows.Forms.Keys.Control)));
            this.cutToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.cutToolStripMenuItem.Text = "Cut";
            this.cutToolStripMenuItem.Click += new System.EventHandler(this.cutMenuItem_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Image = global::CalriNo.WinLase.Properties.Resources.copyimage;
            this.copyToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.copyToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control)));
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyMenuItem_Click);
            // 
            // pasteObjectToolStripMenuItem
            // 
            this.pasteObjectToolStripMenuItem.Image = global::CalriNo.WinLase.Properties.Resources.pasteimage;
            this.pasteObjectToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.pasteObjectToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.pasteObjectToolStripMenuItem.Name = "pasteObjectToolStripMenuItem";
            this.pasteObjectToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.V | System.Windows.Forms.Keys.Control)));
            this.pasteObjectToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.pasteObjectToolStripMenuItem.Text = "Paste";
            this.pasteObjectToolStripMenuItem.Click += new System.EventHandler(this.pasteObjectMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Image = global::CalriNo.WinLase.Properties.Resources.deleteimage;
            this.deleteToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.deleteToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteMenuItem_Click);
            // 
            // toolStripSeparator19
            // 
            this.toolStripSeparator19.Name = "toolStripSeparator19";
            this.toolStripSeparator19.Size = new System.Drawing.Size(161, 6);
            // 
            // selectAllToolStripMenuItem
            // 
            this.selectAllToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            this.selectAllToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.A | System.Windows.Forms.Keys.Control)));
            this.selectAllToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.selectAllToolStripMenuItem.Text = "Select All";
            this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.selectAllMenuItem_Click);
            // 
            // toolStripMenuItemView
            // 
            this.toolStripMenuItemView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemSystemExplorer,
            this.toolStripMenuItemJobExplorer,
            this.toolStripMenuItemProfileLibrary,
            this.toolStripMenuItemMotionManager,
            this.toolStripSeparator2,
            this.toolStripMenuItemQuickProperties,
            this.toolStripMenuItemPropertiesWindow,
            this.toolStripMenuItemTransformationWindow,
            this.toolStripMenuItemFontLibrary,
            this.toolStripMenuItemOutputWindow,
            this.toolStripMenuItemWatchWindows,
            this.toolStripSeparator1,
            this.toolStripMenuItemToolbars,
            this.toolStripMenuItemThemes,
            this.toolStripMenuItemRulers,
            this.toolStripSeparator17,
            this.toolStripMenuItemMM,
            this.toolStripMenuItemCM,
            this.toolStripMenuItemMIL,
            this.toolStripMenuItemInches});
            this.toolStripMenuItemView.Name = "toolStripMenuItemView";
            this.toolStripMenuItemView.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this.toolStripMenuItemView.Size = new System.Drawing.Size(44, 19);
            this.toolStripMenuItemView.Tag = "20";
            this.toolStripMenuItemView.Text = "View";
            this.toolStripMenuItemView.DropDownOpening += new System.EventHandler(this.toolStripMenuItemView_DropDownOpening);
            // 
            // toolStripMenuItemSystemExplorer
            // 
            this.toolStripMenuItemSystemExplorer.Image = global::CalriNo.WinLase.Properties.Resources.lasersystemexplorerimage;
            this.toolStripMenuItemSystemExplorer.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemSystemExplorer.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripMenuItemSystemExplorer.Name = "toolStripMenuItemSystemExplorer";
            this.toolStripMenuItemSystemExplorer.Size = new System.Drawing.Size(221, 22);
            this.toolStripMenuItemSystemExplorer.Text = "Laser System Explorer";
            this.toolStripMenuItemSystemExplorer.Click += new System.EventHandler(this.systemExplorerToolStripMenuItem_Click);
            // 
            // toolStripMenuItemJobExplorer
            // 
            this.toolStripMenuItemJobExplorer.Image = global::CalriNo.WinLase.Properties.Resources.jobexplorerimage;
            this.toolStripMenuItemJobExplorer.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemJobExplorer.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripMenuItemJobExplorer.Name = "toolStripMenuItemJobExplorer";
            this.toolStripMenuItemJobExplorer.Size = new System.Drawing.Size(221, 22);
            this.toolStripMenuItemJobExplorer.Text = "Job Explorer";
            this.toolStripMenuItemJobExplorer.Click += new System.EventHandler(this.jobExplorerToolStripMenuItem_Click);
            // 
            // toolStripMenuItemProfileLibrary
            // 
            this.toolStripMenuItemProfileLibrary.Image = global::CalriNo.WinLase.Properties.Resources.profileimage;
            this.toolStripMenuItemProfileLibrary.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemProfileLibrary.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripMenuItemProfileLibrary.Name = "toolStripMenuItemProfileLibrary";
            this.toolStripMenuItemProfileLibrary.Size = new System.Drawing.Size(221, 22);
            this.toolStripMenuItemProfileLibrary.Text = "Profile Library";
            this.toolStripMenuItemProfileLibrary.Click += new System.EventHandler(this.profileManagertoolStripMenuItem_Click);
            // 
            // toolStripMenuItemMotionManager
            // 
            this.toolStripMenuItemMotionManager.Image = global::CalriNo.WinLase.Properties.Resources.motion;
            this.toolStripMenuItemMotionManager.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemMotionManager.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripMenuItemMotionManager.Name = "toolStripMenuItemMotionManager";
            this.toolStripMenuItemMotionManager.Size = new System.Drawing.Size(221, 22);
            this.toolStripMenuItemMotionManager.Text = "Motion Manager";
            this.toolStripMenuItemMotionManager.Click += new System.EventHandler(this.motionManagerToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(218, 6);
            // 
            // toolStripMenuItemQuickProperties
            // 
            this.toolStripMenuItemQuickProperties.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemQuickProperties.Name = "toolStripMenuItemQuickProperties";
            this.toolStripMenuItemQuickProperties.Size = new System.Drawing.Size(221, 22);
            this.toolStripMenuItemQuickProperties.Text = "Mark Parameters";
            this.toolStripMenuItemQuickProperties.Click += new System.EventHandler(this.toolStripMenuItemQuickProperties_Click);
            // 
            // toolStripMenuItemPropertiesWindow
            // 
            this.toolStripMenuItemPropertiesWindow.Image = global::CalriNo.WinLase.Properties.Resources.propertiesimage;
            this.toolStripMenuItemPropertiesWindow.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemPropertiesWindow.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripMenuItemPropertiesWindow.Name = "toolStripMenuItemPropertiesWindow";
            this.toolStripMenuItemPropertiesWindow.ShortcutKeyDisplayString = "";
            this.toolStripMenuItemPropertiesWindow.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this.toolStripMenuItemPropertiesWindow.Size = new System.Drawing.Size(221, 22);
            this.toolStripMenuItemPropertiesWindow.Text = "Properties Window";
            this.toolStripMenuItemPropertiesWindow.Click += new System.EventHandler(this.propertiesWindowToolStripMenuItem_Click);
            // 
            // toolStripMenuItemTransformationWindow
            // 
            this.toolStripMenuItemTransformationWindow.Image = global::CalriNo.WinLase.Properties.Resources.dimensionimage;
            this.toolStripMenuItemTransformationWindow.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemTransformationWindow.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripMenuItemTransformationWindow.Name = "toolStripMenuItemTransformationWindow";
            this.toolStripMenuItemTransformationWindow.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.toolStripMenuItemTransformationWindow.Size = new System.Drawing.Size(221, 22);
            this.toolStripMenuItemTransformationWindow.Text = "Transformation Window";
            this.toolStripMenuItemTransformationWindow.Click += new System.EventHandler(this.toolStripMenuItemTransformationWindow_Click);
            // 
            // toolStripMenuItemFontLibrary
            // 
            this.toolStripMenuItemFontLibrary.Image = global::CalriNo.WinLase.Properties.Resources.fontfolder;
            this.toolStripMenuItemFontLibrary.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemFontLibrary.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripMenuItemFontLibrary.Name = "toolStripMenuItemFontLibrary";
            this.toolStripMenuItemFontLibrary.Size = new System.Drawing.Size(221, 22);
            this.toolStripMenuItemFontLibrary.Text = "Font Library";
            this.toolStripMenuItemFontLibrary.Click += new System.EventHandler(this.toolStripMenuItemFontLibrary_Click);
            // 
            // toolStripMenuItemOutputWindow
            // 
            this.toolStripMenuItemOutputWindow.Image = global::CalriNo.WinLase.Properties.Resources.outputwindow;
            this.toolStripMenuItemOutputWindow.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemOutputWindow.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripMenuItemOutputWindow.Name = "toolStripMenuItemOutputWindow";
            this.toolStripMenuItemOutputWindow.Size = new System.Drawing.Size(221, 22);
            this.toolStripMenuItemOutputWindow.Text = "Output";
            this.toolStripMenuItemOutputWindow.Click += new System.EventHandler(this.toolStripMenuItemOutputWindow_Click);
            // 
            // toolStripMenuItemWatchWindows
            // 
            this.toolStripMenuItemWatchWindows.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemProcessControlWatch,
            this.toolStripMenuItemSystemStatusWatch,
            this.toolStripMenuItemUserInWatch,
            this.toolStripMenuItemUserOutWatch});
            this.toolStripMenuItemWatchWindows.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemWatchWindows.Name = "toolStripMenuItemWatchWindows";
            this.toolStripMenuItemWatchWindows.Size = new System.Drawing.Size(221, 22);
            this.toolStripMenuItemWatchWindows.Text = "Watch Windows";
            // 
            // toolStripMenuItemProcessControlWatch
            // 
            this.toolStripMenuItemProcessControlWatch.Image = global::CalriNo.WinLase.Properties.Resources.ioimage;
            this.toolStripMenuItemProcessControlWatch.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemProcessControlWatch.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripMenuItemProcessControlWatch.Name = "toolStripMenuItemProcessControlWatch";
            this.toolStripMenuItemProcessControlWatch.Size = new System.Drawing.Size(194, 22);
            this.toolStripMenuItemProcessControlWatch.Text = "Process Control Watch";
            this.toolStripMenuItemProcessControlWatch.Click += new System.EventHandler(this.toolStripMenuItemProcessControlWatch_Click);
            // 
            // toolStripMenuItemSystemStatusWatch
            // 
            this.toolStripMenuItemSystemStatusWatch.Image = global::CalriNo.WinLase.Properties.Resources.ioimage;
            this.toolStripMenuItemSystemStatusWatch.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemSystemStatusWatch.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripMenuItemSystemStatusWatch.Name = "toolStripMenuItemSystemStatusWatch";
            this.toolStripMenuItemSystemStatusWatch.Size = new System.Drawing.Size(194, 22);
            this.toolStripMenuItemSystemStatusWatch.Text = "System Status Watch";
            this.toolStripMenuItemSystemStatusWatch.Click += new System.EventHandler(this.toolStripMenuItemSystemStatusWatch_Click);
            // 
            // toolStripMenuItemUserInWatch
            // 
            this.toolStripMenuItemUserInWatch.Image = global::CalriNo.WinLase.Properties.Resources.ioimage;
            this.toolStripMenuItemUserInWatch.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemUserInWatch.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripMenuItemUserInWatch.Name = "toolStripMenuItemUserInWatch";
            this.toolStripMenuItemUserInWatch.Size = new System.Drawing.Size(194, 22);
            this.toolStripMenuItemUserInWatch.Text = "User In Watch";
            this.toolStripMenuItemUserInWatch.Click += new System.EventHandler(this.toolStripMenuItemUserInWatch_Click);
            // 
            // toolStripMenuItemUserOutWatch
            // 
            this.toolStripMenuItemUserOutWatch.Image = global::CalriNo.WinLase.Properties.Resources.ioimage;
            this.toolStripMenuItemUserOutWatch.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemUserOutWatch.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripMenuItemUserOutWatch.Name = "toolStripMenuItemUserOutWatch";
            this.toolStripMenuItemUserOutWatch.Size = new System.Drawing.Size(194, 22);
            this.toolStripMenuItemUserOutWatch.Text = "User Out Watch";
            this.toolStripMenuItemUserOutWatch.Click += new System.EventHandler(this.toolStripMenuItemUserOutWatch_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(218, 6);
            // 
            // toolStripMenuItemToolbars
            // 
            this.toolStripMenuItemToolbars.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemCredentials,
            this.toolStripMenuItemFormatting,
            this.toolStripMenuItemLayout,
            this.toolStripMenuItemMarking,
            this.toolStripMenuItemStandard,
            this.toolStripMenuItemToolbox,
            this.toolStripMenuItemWindows});
            this.toolStripMenuItemToolbars.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemToolbars.Name = "toolStripMenuItemToolbars";
            this.toolStripMenuItemToolbars.Size = new System.Drawing.Size(221, 22);
            this.toolStripMenuItemToolbars.Text = "Toolbars";
            this.toolStripMenuItemToolbars.DropDownOpening += new System.EventHandler(this.toolbarsToolStripMenuItem_DropDownOpening);
            // 
            // toolStripMenuItemCredentials
            // 
            this.toolStripMenuItemCredentials.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemCredentials.Name = "toolStripMenuItemCredentials";
            this.toolStripMenuItemCredentials.Size = new System.Drawing.Size(133, 22);
            this.toolStripMenuItemCredentials.Text = "Credentials";
            this.toolStripMenuItemCredentials.Click += new System.EventHandler(this.viewToolStripMenuItem_Click);
            // 
            // toolStripMenuItemFormatting
            // 
            this.toolStripMenuItemFormatting.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemFormatting.Name = "toolStripMenuItemFormatting";
            this.toolStripMenuItemFormatting.Size = new System.Drawing.Size(133, 22);
            this.toolStripMenuItemFormatting.Text = "Formatting";
            this.toolStripMenuItemFormatting.Click += new System.EventHandler(this.viewToolStripMenuItem_Click);
            // 
            // toolStripMenuItemLayout
            // 
            this.toolStripMenuItemLayout.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemLayout.Name = "toolStripMenuItemLayout";
            this.toolStripMenuItemLayout.Size = new System.Drawing.Size(133, 22);
            this.toolStripMenuItemLayout.Text = "Layout";
            this.toolStripMenuItemLayout.Click += new System.EventHandler(this.viewToolStripMenuItem_Click);
            // 
            // toolStripMenuItemMarking
            // 
            this.toolStripMenuItemMarking.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemMarking.Name = "toolStripMenuItemMarking";
            this.toolStripMenuItemMarking.Size = new System.Drawing.Size(133, 22);
            this.toolStripMenuItemMarking.Text = "Marking";
            this.toolStripMenuItemMarking.Click += new System.EventHandler(this.viewToolStripMenuItem_Click);
            // 
            // toolStripMenuItemStandard
            // 
            this.toolStripMenuItemStandard.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemStandard.Name = "toolStripMenuItemStandard";
            this.toolStripMenuItemStandard.Size = new System.Drawing.Size(133, 22);
            this.toolStripMenuItemStandard.Text = "Standard";
            this.toolStripMenuItemStandard.Click += new System.EventHandler(this.viewToolStripMenuItem_Click);
            // 
            // toolStripMenuItemToolbox
            // 
            this.toolStripMenuItemToolbox.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemToolbox.Name = "toolStripMenuItemToolbox";
            this.toolStripMenuItemToolbox.Size = new System.Drawing.Size(133, 22);
            this.toolStripMenuItemToolbox.Text = "Toolbox";
            this.toolStripMenuItemToolbox.Click += new System.EventHandler(this.viewToolStripMenuItem_Click);
            // 
            // toolStripMenuItemWindows
            // 
            this.toolStripMenuItemWindows.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemWindows.Name = "toolStripMenuItemWindows";
            this.toolStripMenuItemWindows.Size = new System.Drawing.Size(133, 22);
            this.toolStripMenuItemWindows.Text = "Windows";
            this.toolStripMenuItemWindows.Click += new System.EventHandler(this.viewToolStripMenuItem_Click);
            // 
            // toolStripMenuItemThemes
            // 
            this.toolStripMenuItemThemes.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.officeBlackThemeToolStripMenuItem,
            this.officeBlueThemeToolStripMenuItem,
            this.professionalThemeToolStripMenuItem,
            this.officeSilverThemeToolStripMenuItem,
            this.systemThemeToolStripMenuItem});
            this.toolStripMenuItemThemes.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemThemes.Name = "toolStripMenuItemThemes";
            this.toolStripMenuItemThemes.Size = new System.Drawing.Size(221, 22);
            this.toolStripMenuItemThemes.Text = "Visual Themes";
            this.toolStripMenuItemThemes.DropDownOpening += new System.EventHandler(this.toolStripMenuItemThemes_DropDownOpening);
            // 
            // officeBlackThemeToolStripMenuItem
            // 
            this.officeBlackThemeToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.officeBlackThemeToolStripMenuItem.Name = "officeBlackThemeToolStripMenuItem";
            this.officeBlackThemeToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
            this.officeBlackThemeToolStripMenuItem.Text = "Black";
            this.officeBlackThemeToolStripMenuItem.Visible = false;
            this.officeBlackThemeToolStripMenuItem.Click += new System.EventHandler(this.themeChangeToolStripMenuItem_Click);
            // 
            // officeBlueThemeToolStripMenuItem
            // 
            this.officeBlueThemeToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.officeBlueThemeToolStripMenuItem.Name = "officeBlueThemeToolStripMenuItem";
            this.officeBlueThemeToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
            this.officeBlueThemeToolStripMenuItem.Text = "Blue";
            this.officeBlueThemeToolStripMenuItem.Visible = false;
            this.officeBlueThemeToolStripMenuItem.Click += new System.EventHandler(this.themeChangeToolStripMenuItem_Click);
            // 
            // professionalThemeToolStripMenuItem
            // 
            this.professionalThemeToolStripMenuItem.Checked = true;
            this.professionalThemeToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.professionalThemeToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.professionalThemeToolStripMenuItem.Name = "professionalThemeToolStripMenuItem";
            this.professionalThemeToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
            this.professionalThemeToolStripMenuItem.Text = "Professional";
            this.professionalThemeToolStripMenuItem.Click += new System.EventHandler(this.themeChangeToolStripMenuItem_Click);
            // 
            // officeSilverThemeToolStripMenuItem
            // 
            this.officeSilverThemeToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.officeSilverThemeToolStripMenuItem.Name = "officeSilverThemeToolStripMenuItem";
            this.officeSilverThemeToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
            this.officeSilverThemeToolStripMenuItem.Text = "Silver";
            this.officeSilverThemeToolStripMenuItem.Visible = false;
            this.officeSilverThemeToolStripMenuItem.Click += new System.EventHandler(this.themeChangeToolStripMenuItem_Click);
            // 
            // systemThemeToolStripMenuItem
            // 
            this.systemThemeToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.systemThemeToolStripMenuItem.Name = "systemThemeToolStripMenuItem";
            this.systemThemeToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
            this.systemThemeToolStripMenuItem.Text = "System";
            this.systemThemeToolStripMenuItem.Visible = false;
            this.systemThemeToolStripMenuItem.Click += new System.EventHandler(this.themeChangeToolStripMenuItem_Click);
            // 
            // toolStripMenuItemRulers
            // 
            this.toolStripMenuItemRulers.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemRulers.Name = "toolStripMenuItemRulers";
            this.toolStripMenuItemRulers.Size = new System.Drawing.Size(221, 22);
            this.toolStripMenuItemRulers.Text = "Rulers";
            this.toolStripMenuItemRulers.Click += new System.EventHandler(this.toolStripMenuItemRulers_Click);
            // 
            // toolStripSeparator17
            // 
            this.toolStripSeparator17.Name = "toolStripSeparator17";
            this.toolStripSeparator17.Size = new System.Drawing.Size(218, 6);
            // 
            // toolStripMenuItemMM
            // 
            this.toolStripMenuItemMM.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemMM.Name = "toolStripMenuItemMM";
            this.toolStripMenuItemMM.Size = new System.Drawing.Size(221, 22);
            this.toolStripMenuItemMM.Text = "mm";
            this.toolStripMenuItemMM.Click += new System.EventHandler(this.toolStripMenuItemUnitsChange_Click);
            // 
            // toolStripMenuItemCM
            // 
            this.toolStripMenuItemCM.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemCM.Name = "toolStripMenuItemCM";
            this.toolStripMenuItemCM.Size = new System.Drawing.Size(221, 22);
            this.toolStripMenuItemCM.Text = "cm";
            this.toolStripMenuItemCM.Click += new System.EventHandler(this.toolStripMenuItemUnitsChange_Click);
            // 
            // toolStripMenuItemMIL
            // 
            this.toolStripMenuItemMIL.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemMIL.Name = "toolStripMenuItemMIL";
            this.toolStripMenuItemMIL.Size = new System.Drawing.Size(221, 22);
            this.toolStripMenuItemMIL.Text = "mil";
            this.toolStripMenuItemMIL.Click += new System.EventHandler(this.toolStripMenuItemUnitsChange_Click);
            // 
            // toolStripMenuItemInches
            // 
            this.toolStripMenuItemInches.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemInches.Name = "toolStripMenuItemInches";
            this.toolStripMenuItemInches.Size = new System.Drawing.Size(221, 22);
            this.toolStripMenuItemInches.Text = "inches";
            this.toolStripMenuItemInches.Click += new System.EventHandler(this.toolStripMenuItemUnitsChange_Click);
            // 
            // toolStripMenuItemArrange
            // 
            this.toolStripMenuItemArrange.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemAlign,
            this.toolStripMenuItemShaping,
            this.toolStripSeparator18,
            this.toolStripMenuItemCenterSelection,
            this.toolStripSeparator21,
            this.convertToPolylinesToolStripMenuItem,
            this.combineToolStripMenuItem,
            this.groupToolStripMenuItem,
            this.ungroupToolStripMenuItem,
            this.toolStripSeparator20,
            this.moveToLayerToolStripMenuItem});
            this.toolStripMenuItemArrange.Name = "toolStripMenuItemArrange";
            this.toolStripMenuItemArrange.Size = new System.Drawing.Size(61, 19);
            this.toolStripMenuItemArrange.Text = "Arrange";
            this.toolStripMenuItemArrange.DropDownOpening += new System.EventHandler(this.toolStripMenuItemArrange_DropDownOpening);
            // 
            // toolStripMenuItemAlign
            // 
            this.toolStripMenuItemAlign.Image = global::CalriNo.WinLase.Properties.Resources.alignimage;
            this.toolStripMenuItemAlign.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemAlign.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripMenuItemAlign.Name = "toolStripMenuItemAlign";
            this.toolStripMenuItemAlign.Size = new System.Drawing.Size(177, 22);
            this.toolStripMenuItemAlign.Text = "Align";
            // 
            // toolStripMenuItemShaping
            // 
            this.toolStripMenuItemShaping.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemShaping.Name = "toolStripMenuItemShaping";
            this.toolStripMenuItemShaping.Size = new System.Drawing.Size(177, 22);
            this.toolStripMenuItemShaping.Text = "Shaping";
            // 
            // toolStripSeparator18
            // 
            this.toolStripSeparator18.Name = "toolStripSeparator18";
            this.toolStripSeparator18.Size = new System.Drawing.Size(174, 6);
            // 
            // toolStripMenuItemCenterSelection
            // 
            this.toolStripMenuItemCenterSelection.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItemCenterSelection.Image")));
            this.toolStripMenuItemCenterSelection.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemCenterSelection.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripMenuItemCenterSelection.Name = "toolStripMenuItemCenterSelection";
            this.toolStripMenuItemCenterSelection.Size = new System.Drawing.Size(177, 22);
            this.toolStripMenuItemCenterSelection.Text = "Center Selection";
            this.toolStripMenuItemCenterSelection.Click += new System.EventHandler(this.centerSelection_Click);
            // 
            // toolStripSeparator21
            // 
            this.toolStripSeparator21.Name = "toolStripSeparator21";
            this.toolStripSeparator21.Size = new System.Drawing.Size(174, 6);
            // 
            // convertToPolylinesToolStripMenuItem
            // 
            this.convertToPolylinesToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.convertToPolylinesToolStripMenuItem.Name = "convertToPolylinesToolStripMenuItem";
            this.convertToPolylinesToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.convertToPolylinesToolStripMenuItem.Text = "Convert To Polyline";
            this.convertToPolylinesToolStripMenuItem.Click += new System.EventHandler(this.convertToPolylinesToolStripMenuItem_Click);
            // 
            // combineToolStripMenuItem
            // 
            this.combineToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.combineToolStripMenuItem.Name = "combineToolStripMenuItem";
            this.combineToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.combineToolStripMenuItem.Text = "Combine";
            this.combineToolStripMenuItem.Click += new System.EventHandler(this.combineToolStripMenuItem_Click);
            // 
            // groupToolStripMenuItem
            // 
            this.groupToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("groupToolStripMenuItem.Image")));
            this.groupToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.groupToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.groupToolStripMenuItem.Name = "groupToolStripMenuItem";
            this.groupToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.groupToolStripMenuItem.Text = "Group";
            this.groupToolStripMenuItem.Click += new System.EventHandler(this.groupToolStripMenuItem_Click);
            // 
            // ungroupToolStripMenuItem
            // 
            this.ungroupToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.ungroupToolStripMenuItem.Name = "ungroupToolStripMenuItem";
            this.ungroupToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.ungroupToolStripMenuItem.Text = "Ungroup";
            this.ungroupToolStripMenuItem.Click += new System.EventHandler(this.ungroupToolStripMenuItem_Click);
            // 
            // toolStripSeparator20
            // 
            this.toolStripSeparator20.Name = "toolStripSeparator20";
            this.toolStripSeparator20.Size = new System.Drawing.Size(174, 6);
            // 
            // moveToLayerToolStripMenuItem
            // 
            this.moveToLayerToolStripMenuItem.Image = global::CalriNo.WinLase.Properties.Resources.layers;
            this.moveToLayerToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.moveToLayerToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.moveToLayerToolStripMenuItem.Name = "moveToLayerToolStripMenuItem";
            this.moveToLayerToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.moveToLayerToolStripMenuItem.Text = "Move to Layer...";
            this.moveToLayerToolStripMenuItem.Click += new System.EventHandler(this.moveToLayerToolStripMenuItem_Click);
            // 
            // toolStripMenuItemJob
            // 
            this.toolStripMenuItemJob.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemAddObject,
            this.toolStripSeparator23,
            this.toolStripMenuItemManageDefaults});
            this.toolStripMenuItemJob.Name = "toolStripMenuItemJob";
            this.toolStripMenuItemJob.Size = new System.Drawing.Size(37, 19);
            this.toolStripMenuItemJob.Text = "Job";
            this.toolStripMenuItemJob.DropDownOpening += new System.EventHandler(this.toolStripMenuItemJob_DropDownOpening);
            // 
            // toolStripMenuItemAddObject
            // 
            this.toolStripMenuItemAddObject.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lineToolStripMenuItem,
            this.rectangleToolStripMenuItem,
            this.roundedRectangleToolStripMenuItem,
            this.polygonToolStripMenuItem,
            this.spiralToolStripMenuItem,
            this.textToolStripMenuItem,
            this.pointToolStripMenuItem,
            this.barcodeToolStripMenuItem,
            this.toolStripSeparator13,
            this.loopControlToolStripMenuItem,
            this.waitInputToolStripMenuItem,
            this.setOutputToolStripMenuItem,
            this.timeDelayToolStripMenuItem,
            this.showMessageToolStripMenuItem,
            this.serialCommToolStripMenuItem,
            this.runApplicationToolStripMenuItem,
            this.laserControlToolStripMenuItem,
            this.alignmentToolToolStripMenuItem,
            this.toolStripSeparator14,
            this.rotaryMotionToolStripMenuItem,
            this.linearMotionToolStripMenuItem,
            this.xYMotionToolStripMenuItem});
            this.toolStripMenuItemAddObject.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemAddObject.Name = "toolStripMenuItemAddObject";
            this.toolStripMenuItemAddObject.Size = new System.Drawing.Size(172, 22);
            this.toolStripMenuItemAddObject.Text = "Add";
            // 
            // lineToolStripMenuItem
            // 
            this.lineToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.lineToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.lineToolStripMenuItem.Name = "lineToolStripMenuItem";
            this.lineToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.lineToolStripMenuItem.Text = "Line";
            this.lineToolStripMenuItem.Click += new System.EventHandler(this.toolStripButtonAddObject_Click);
            // 
            // rectangleToolStripMenuItem
            // 
            this.rectangleToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.rectangleToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.rectangleToolStripMenuItem.Name = "rectangleToolStripMenuItem";
            this.rectangleToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.rectangleToolStripMenuItem.Text = "Rectangle";
            this.rectangleToolStripMenuItem.Click += new System.EventHandler(this.toolStripButtonAddObject_Click);
            // 
            // roundedRectangleToolStripMenuItem
            // 
            this.roundedRectangleToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.roundedRectangleToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.roundedRectangleToolStripMenuItem.Name = "roundedRectangleToolStripMenuItem";
            this.roundedRectangleToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.roundedRectangleToolStripMenuItem.Text = "Rounded Rectangle";
            this.roundedRectangleToolStripMenuItem.Click += new System.EventHandler(this.toolStripButtonAddObject_Click);
            // 
            // polygonToolStripMenuItem
            // 
            this.polygonToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.polygonToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.polygonToolStripMenuItem.Name = "polygonToolStripMenuItem";
            this.polygonToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.polygonToolStripMenuItem.Text = "Polygon";
            this.polygonToolStripMenuItem.Click += new System.EventHandler(this.toolStripButtonAddObject_Click);
            // 
            // spiralToolStripMenuItem
            // 
            this.spiralToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.spiralToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.spiralToolStripMenuItem.Name = "spiralToolStripMenuItem";
            this.spiralToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.spiralToolStripMenuItem.Text = "Spiral";
            this.spiralToolStripMenuItem.Click += new System.EventHandler(this.toolStripButtonAddObject_Click);
            // 
            // textToolStripMenuItem
            // 
            this.textToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.textToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.textToolStripMenuItem.Name = "textToolStripMenuItem";
            this.textToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.textToolStripMenuItem.Text = "Text";
            this.textToolStripMenuItem.Click += new System.EventHandler(this.toolStripButtonAddObject_Click);
            // 
            // pointToolStripMenuItem
            // 
            this.pointToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.pointToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.pointToolStripMenuItem.Name = "pointToolStripMenuItem";
            this.pointToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.pointToolStripMenuItem.Text = "Point";
            this.pointToolStripMenuItem.Click += new System.EventHandler(this.toolStripButtonAddObject_Click);
            // 
            // barcodeToolStripMenuItem
            // 
            this.barcodeToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.barcodeToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.barcodeToolStripMenuItem.Name = "barcodeToolStripMenuItem";
            this.barcodeToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.barcodeToolStripMenuItem.Text = "Barcode";
            this.barcodeToolStripMenuItem.Click += new System.EventHandler(this.toolStripButtonAddObject_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            this.toolStripSeparator13.Size = new System.Drawing.Size(174, 6);
            // 
            // loopControlToolStripMenuItem
            // 
            this.loopControlToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.loopControlToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.loopControlToolStripMenuItem.Name = "loopControlToolStripMenuItem";
            this.loopControlToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.loopControlToolStripMenuItem.Text = "Loop Control";
            this.loopControlToolStripMenuItem.Click += new System.EventHandler(this.toolStripButtonAddObject_Click);
            // 
            // waitInputToolStripMenuItem
            // 
            this.waitInputToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.waitInputToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.waitInputToolStripMenuItem.Name = "waitInputToolStripMenuItem";
            this.waitInputToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.waitInputToolStripMenuItem.Text = "Wait Input";
            this.waitInputToolStripMenuItem.Click += new System.EventHandler(this.toolStripButtonAddObject_Click);
            // 
            // setOutputToolStripMenuItem
            // 
            this.setOutputToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.setOutputToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.setOutputToolStripMenuItem.Name = "setOutputToolStripMenuItem";
            this.setOutputToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.setOutputToolStripMenuItem.Text = "Set Output";
            this.setOutputToolStripMenuItem.Click += new System.EventHandler(this.toolStripButtonAddObject_Click);
            // 
            // timeDelayToolStripMenuItem
            // 
            this.timeDelayToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.timeDelayToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.timeDelayToolStripMenuItem.Name = "timeDelayToolStripMenuItem";
            this.timeDelayToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.timeDelayToolStripMenuItem.Text = "Time Delay";
            this.timeDelayToolStripMenuItem.Click += new System.EventHandler(this.toolStripButtonAddObject_Click);
            // 
            // showMessageToolStripMenuItem
            // 
            this.showMessageToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.showMessageToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.showMessageToolStripMenuItem.Name = "showMessageToolStripMenuItem";
            this.showMessageToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.showMessageToolStripMenuItem.Text = "Show Message";
            this.showMessageToolStripMenuItem.Click += new System.EventHandler(this.toolStripButtonAddObject_Click);
            // 
            // serialCommToolStripMenuItem
            // 
            this.serialCommToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.serialCommToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.serialCommToolStripMenuItem.Name = "serialCommToolStripMenuItem";
            this.serialCommToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.serialCommToolStripMenuItem.Text = "Serial Comm";
            this.serialCommToolStripMenuItem.Click += new System.EventHandler(this.toolStripButtonAddObject_Click);
            // 
            // runApplicationToolStripMenuItem
            // 
            this.runApplicationToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.runApplicationToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.runApplicationToolStripMenuItem.Name = "runApplicationToolStripMenuItem";
            this.runApplicationToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.runApplicationToolStripMenuItem.Text = "Run Application";
            this.runApplicationToolStripMenuItem.Click += new System.EventHandler(this.toolStripButtonAddObject_Click);
            // 
            // laserControlToolStripMenuItem
            // 
            this.laserControlToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.laserControlToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.laserControlToolStripMenuItem.Name = "laserControlToolStripMenuItem";
            this.laserControlToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.laserControlToolStripMenuItem.Text = "Laser Control";
            this.laserControlToolStripMenuItem.Click += new System.EventHandler(this.toolStripButtonAddObject_Click);
            // 
            // alignmentToolToolStripMenuItem
            // 
            this.alignmentToolToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.alignmentToolToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.alignmentToolToolStripMenuItem.Name = "alignmentToolToolStripMenuItem";
            this.alignmentToolToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.alignmentToolToolStripMenuItem.Text = "Alignment Tool";
            this.alignmentToolToolStripMenuItem.Click += new System.EventHandler(this.toolStripButtonAddObject_Click);
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            this.toolStripSeparator14.Size = new System.Drawing.Size(174, 6);
            this.toolStripSeparator14.Visible = false;
            this.toolStripSeparator14.Click += new System.EventHandler(this.toolStripButtonAddObject_Click);
            // 
            // rotaryMotionToolStripMenuItem
            // 
            this.rotaryMotionToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.rotaryMotionToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.rotaryMotionToolStripMenuItem.Name = "rotaryMotionToolStripMenuItem";
            this.rotaryMotionToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.rotaryMotionToolStripMenuItem.Text = "Rotary Motion";
            this.rotaryMotionToolStripMenuItem.Visible = false;
            this.rotaryMotionToolStripMenuItem.Click += new System.EventHandler(this.toolStripButtonAddObject_Click);
            // 
            // linearMotionToolStripMenuItem
            // 
            this.linearMotionToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.linearMotionToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.linearMotionToolStripMenuItem.Name = "linearMotionToolStripMenuItem";
            this.linearMotionToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.linearMotionToolStripMenuItem.Text = "Linear Motion";
            this.linearMotionToolStripMenuItem.Visible = false;
            this.linearMotionToolStripMenuItem.Click += new System.EventHandler(this.toolStripButtonAddObject_Click);
            // 
            // xYMotionToolStripMenuItem
            // 
            this.xYMotionToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.xYMotionToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.xYMotionToolStripMenuItem.Name = "xYMotionToolStripMenuItem";
            this.xYMotionToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.xYMotionToolStripMenuItem.Text = "XY Motion";
            this.xYMotionToolStripMenuItem.Visible = false;
            this.xYMotionToolStripMenuItem.Click += new System.EventHandler(this.toolStripButtonAddObject_Click);
            // 
            // toolStripSeparator23
            // 
            this.toolStripSeparator23.Name = "toolStripSeparator23";
            this.toolStripSeparator23.Size = new System.Drawing.Size(169, 6);
            // 
            // toolStripMenuItemManageDefaults
            // 
            this.toolStripMenuItemManageDefaults.Name = "toolStripMenuItemManageDefaults";
            this.toolStripMenuItemManageDefaults.Size = new System.Drawing.Size(172, 22);
            this.toolStripMenuItemManageDefaults.Text = "Manage Defaults...";
            this.toolStripMenuItemManageDefaults.Click += new System.EventHandler(this.toolStripMenuItemManageDefaults_Click);
            // 
            // toolStripMenuItemMark
            // 
            this.toolStripMenuItemMark.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemPreviewMark,
            this.toolStripMenuItemQuickMark,
            this.toolStripMenuItemRun,
            this.toolStripMenuItemRunRemotely});
            this.toolStripMenuItemMark.Name = "toolStripMenuItemMark";
            this.toolStripMenuItemMark.Size = new System.Drawing.Size(46, 19);
            this.toolStripMenuItemMark.Text = "Mark";
            this.toolStripMenuItemMark.DropDownOpening += new System.EventHandler(this.toolStripMenuItemMark_DropDownOpening);
            // 
            // toolStripMenuItemPreviewMark
            // 
            this.toolStripMenuItemPreviewMark.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemPreviewMark.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripMenuItemPreviewMark.Name = "toolStripMenuItemPreviewMark";
            this.toolStripMenuItemPreviewMark.ShortcutKeys = System.Windows.Forms.Keys.F4;
            this.toolStripMenuItemPreviewMark.Size = new System.Drawing.Size(161, 22);
            this.toolStripMenuItemPreviewMark.Text = "PreviewMark";
            this.toolStripMenuItemPreviewMark.Click += new System.EventHandler(this.previewMark_Click);
            // 
            // toolStripMenuItemQuickMark
            // 
            this.toolStripMenuItemQuickMark.Image = global::CalriNo.WinLase.Properties.Resources.quickmarkimage;
            this.toolStripMenuItemQuickMark.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemQuickMark.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripMenuItemQuickMark.Name = "toolStripMenuItemQuickMark";
            this.toolStripMenuItemQuickMark.ShortcutKeys = System.Windows.Forms.Keys.F8;
            this.toolStripMenuItemQuickMark.Size = new System.Drawing.Size(161, 22);
            this.toolStripMenuItemQuickMark.Text = "QuickMark";
            this.toolStripMenuItemQuickMark.Click += new System.EventHandler(this.quickMark_Click);
            // 
            // toolStripMenuItemRun
            // 
            this.toolStripMenuItemRun.Image = global::CalriNo.WinLase.Properties.Resources.runimage;
            this.toolStripMenuItemRun.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemRun.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripMenuItemRun.Name = "toolStripMenuItemRun";
            this.toolStripMenuItemRun.ShortcutKeys = System.Windows.Forms.Keys.F12;
            this.toolStripMenuItemRun.Size = new System.Drawing.Size(161, 22);
            this.toolStripMenuItemRun.Text = "Run";
            this.toolStripMenuItemRun.Click += new System.EventHandler(this.run_Click);
            // 
            // toolStripMenuItemRunRemotely
            // 
            this.toolStripMenuItemRunRemotely.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemRunRemotely.Name = "toolStripMenuItemRunRemotely";
            this.toolStripMenuItemRunRemotely.Size = new System.Drawing.Size(161, 22);
            this.toolStripMenuItemRunRemotely.Text = "Run Remotely";
            this.toolStripMenuItemRunRemotely.Click += new System.EventHandler(this.runRemotely_Click);
            // 
            // toolStripMenuItemSystem
            // 
            this.toolStripMenuItemSystem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.configureToolStripMenuItem,
            this.toolStripSeparator24,
            this.iODiagnosticsToolStripMenuItem});
            this.toolStripMenuItemSystem.Name = "toolStripMenuItemSystem";
            this.toolStripMenuItemSystem.Size = new System.Drawing.Size(87, 19);
            this.toolStripMenuItemSystem.Text = "Laser System";
            this.toolStripMenuItemSystem.DropDownOpening += new System.EventHandler(this.toolStripMenuItemLaserSystem_DropDownOpening);
            // 
            // configureToolStripMenuItem
            // 
            this.configureToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.configureToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.configureToolStripMenuItem.Name = "configureToolStripMenuItem";
            this.configureToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.configureToolStripMenuItem.Text = "Configure...";
            this.configureToolStripMenuItem.Click += new System.EventHandler(this.toolStripMenuItemConfigure_Click);
            // 
            // toolStripSeparator24
            // 
            this.toolStripSeparator24.Name = "toolStripSeparator24";
            this.toolStripSeparator24.Size = new System.Drawing.Size(161, 6);
            // 
            // iODiagnosticsToolStripMenuItem
            // 
            this.iODiagnosticsToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.iODiagnosticsToolStripMenuItem.Name = "iODiagnosticsToolStripMenuItem";
            this.iODiagnosticsToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.iODiagnosticsToolStripMenuItem.Text = "I/O Diagnostics...";
            this.iODiagnosticsToolStripMenuItem.Click += new System.EventHandler(this.iODiagnosticsToolStripMenuItem_Click);
            // 
            // toolStripMenuItemTools
            // 
            this.toolStripMenuItemTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemTranslationManager,
            this.toolStripMenuItemConvertLanguageFile,
            this.toolStripMenuItemTXTLensConvertor,
            this.toolStripMenuItemCFGLaserConvertor,
            this.toolStripMenuItemCorrectionFileConvertor,
            this.toolStripMenuItemOpenXMLFile,
            this.toolStripMenuItembuildSinCosTables,
            this.toolStripMenuItemBitmapBuilder,
            this.toolStripSeparator4,
            this.toolStripMenuItemOptions});
            this.toolStripMenuItemTools.Name = "toolStripMenuItemTools";
            this.toolStripMenuItemTools.Size = new System.Drawing.Size(47, 19);
            this.toolStripMenuItemTools.Tag = "53";
            this.toolStripMenuItemTools.Text = "Tools";
            this.toolStripMenuItemTools.DropDownOpening += new System.EventHandler(this.toolStripMenuItemTools_DropDownOpening);
            // 
            // toolStripMenuItemTranslationManager
            // 
            this.toolStripMenuItemTranslationManager.Image = global::CalriNo.WinLase.Properties.Resources.languages;
            this.toolStripMenuItemTranslationManager.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemTranslationManager.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripMenuItemTranslationManager.Name = "toolStripMenuItemTranslationManager";
            this.toolStripMenuItemTranslationManager.Size = new System.Drawing.Size(206, 22);
            this.toolStripMenuItemTranslationManager.Text = "Translation Manager";
            this.toolStripMenuItemTranslationManager.Click += new System.EventHandler(this.toolStripMenuItemTranslationManager_Click);
            // 
            // toolStripMenuItemConvertLanguageFile
            // 
            this.toolStripMenuItemConvertLanguageFile.Name = "toolStripMenuItemConvertLanguageFile";
            this.toolStripMenuItemConvertLanguageFile.Size = new System.Drawing.Size(206, 22);
            this.toolStripMenuItemConvertLanguageFile.Text = "Convert TLF to TXT";
            this.toolStripMenuItemConvertLanguageFile.Visible = false;
            this.toolStripMenuItemConvertLanguageFile.Click += new System.EventHandler(this.convertLanguageFileToolStripMenuItem_Click);
            // 
            // toolStripMenuItemTXTLensConvertor
            // 
            this.toolStripMenuItemTXTLensConvertor.Name = "toolStripMenuItemTXTLensConvertor";
            this.toolStripMenuItemTXTLensConvertor.Size = new System.Drawing.Size(206, 22);
            this.toolStripMenuItemTXTLensConvertor.Text = "Lens TXT to XML Tool";
            this.toolStripMenuItemTXTLensConvertor.Visible = false;
            this.toolStripMenuItemTXTLensConvertor.Click += new System.EventHandler(this.toolStripMenuItemTXTLensConvertor_Click);
            // 
            // toolStripMenuItemCFGLaserConvertor
            // 
            this.toolStripMenuItemCFGLaserConvertor.Name = "toolStripMenuItemCFGLaserConvertor";
            this.toolStripMenuItemCFGLaserConvertor.Size = new System.Drawing.Size(206, 22);
            this.toolStripMenuItemCFGLaserConvertor.Text = "Laser CFG to XML Tool";
            this.toolStripMenuItemCFGLaserConvertor.Visible = false;
            this.toolStripMenuItemCFGLaserConvertor.Click += new System.EventHandler(this.toolStripMenuItemCFGLaserConvertor_Click);
            // 
            // toolStripMenuItemCorrectionFileConvertor
            // 
            this.toolStripMenuItemCorrectionFileConvertor.Name = "toolStripMenuItemCorrectionFileConvertor";
            this.toolStripMenuItemCorrectionFileConvertor.Size = new System.Drawing.Size(206, 22);
            this.toolStripMenuItemCorrectionFileConvertor.Text = "Correction File Converter";
            this.toolStripMenuItemCorrectionFileConvertor.Visible = false;
            // 
            // toolStripMenuItemOpenXMLFile
            // 
            this.toolStripMenuItemOpenXMLFile.Name = "toolStripMenuItemOpenXMLFile";
            this.toolStripMenuItemOpenXMLFile.Size = new System.Drawing.Size(206, 22);
            this.toolStripMenuItemOpenXMLFile.Text = "Open XML File";
            this.toolStripMenuItemOpenXMLFile.Visible = false;
            this.toolStripMenuItemOpenXMLFile.Click += new System.EventHandler(this.toolStripMenuItemOpenXMLFile_Click);
            // 
            // toolStripMenuItembuildSinCosTables
            // 
            this.toolStripMenuItembuildSinCosTables.Name = "toolStripMenuItembuildSinCosTables";
            this.toolStripMenuItembuildSinCosTables.Size = new System.Drawing.Size(206, 22);
            this.toolStripMenuItembuildSinCosTables.Text = "Build Sin/Cos Tables";
            this.toolStripMenuItembuildSinCosTables.Visible = false;
            this.toolStripMenuItembuildSinCosTables.Click += new System.EventHandler(this.buildSinCosTablesToolStripMenuItem_Click);
            // 
            // toolStripMenuItemBitmapBuilder
            // 
            this.toolStripMenuItemBitmapBuilder.Name = "toolStripMenuItemBitmapBuilder";
            this.toolStripMenuItemBitmapBuilder.Size = new System.Drawing.Size(206, 22);
            this.toolStripMenuItemBitmapBuilder.Text = "Bitmap Builder";
            this.toolStripMenuItemBitmapBuilder.Visible = false;
            this.toolStripMenuItemBitmapBuilder.Click += new System.EventHandler(this.toolStripMenuItemBitmapBuilder_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(203, 6);
            // 
            // toolStripMenuItemOptions
            // 
            this.toolStripMenuItemOptions.Image = global::CalriNo.WinLase.Properties.Resources.toolsoptions;
            this.toolStripMenuItemOptions.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemOptions.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripMenuItemOptions.Name = "toolStripMenuItemOptions";
            this.toolStripMenuItemOptions.ShortcutKeys = System.Windows.Forms.Keys.F3;
            this.toolStripMenuItemOptions.Size = new System.Drawing.Size(206, 22);
            this.toolStripMenuItemOptions.Text = "Options...";
            this.toolStripMenuItemOptions.Click += new System.EventHandler(this.toolStripMenuItemOptions_Click);
            // 
            // toolStripMenuItemHelp
            // 
            this.toolStripMenuItemHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemUserGuide,
            this.toolStripMenuItem1,
            this.toolStripMenuItemLicenseManager,
            this.toolStripSeparator25,
            this.toolStripMenuItemAbout});
            this.toolStripMenuItemHelp.Name = "toolStripMenuItemHelp";
            this.toolStripMenuItemHelp.Size = new System.Drawing.Size(44, 19);
            this.toolStripMenuItemHelp.Text = "Help";
            // 
            // toolStripMenuItemUserGuide
            // 
            this.toolStripMenuItemUserGuide.Name = "toolStripMenuItemUserGuide";
            this.toolStripMenuItemUserGuide.Size = new System.Drawing.Size(186, 22);
            this.toolStripMenuItemUserGuide.Text = "User Guide...";
            this.toolStripMenuItemUserGuide.Click += new System.EventHandler(this.toolStripMenuItemUserGuide_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(183, 6);
            // 
            // toolStripMenuItemLicenseManager
            // 
            this.toolStripMenuItemLicenseManager.Name = "toolStripMenuItemLicenseManager";
            this.toolStripMenuItemLicenseManager.Size = new System.Drawing.Size(186, 22);
            this.toolStripMenuItemLicenseManager.Text = "Software Activation...";
            this.toolStripMenuItemLicenseManager.Click += new System.EventHandler(this.toolStripMenuItemLicenseManager_Click);
            // 
            // toolStripSeparator25
            // 
            this.toolStripSeparator25.Name = "toolStripSeparator25";
            this.toolStripSeparator25.Size = new System.Drawing.Size(183, 6);
            // 
            // toolStripMenuItemAbout
            // 
            this.toolStripMenuItemAbout.Name = "toolStripMenuItemAbout";
            this.toolStripMenuItemAbout.Size = new System.Drawing.Size(186, 22);
            this.toolStripMenuItemAbout.Text = "About...";
            this.toolStripMenuItemAbout.Click += new System.EventHandler(this.toolStripMenuItemAbout_Click);
            // 
            // toolStripContainer
            // 
            // 
            // toolStripContainer.ContentPanel
            // 
            this.toolStripContainer.ContentPanel.BackColor = System.Drawing.Color.Transparent;
            this.toolStripContainer.ContentPanel.Controls.Add(this.dockPanel);
            this.toolStripContainer.ContentPanel.Size = new System.Drawing.Size(955, 684);
            this.toolStripContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // toolStripContainer.LeftToolStripPanel
            // 
            this.toolStripContainer.LeftToolStripPanel.Controls.Add(this.toolStripLayout);
            this.toolStripContainer.LeftToolStripPanel.Controls.Add(this.toolStripToolbox);
            this.toolStripContainer.Location = new System.Drawing.Point(0, 23);
            this.toolStripContainer.Name = "toolStripContainer";
            this.toolStripContainer.Size = new System.Drawing.Size(1003, 734);
            this.toolStripContainer.TabIndex = 7;
            this.toolStripContainer.Text = "toolStripContainer";
            // 
            // toolStripContainer.TopToolStripPanel
            // 
            this.toolStripContainer.TopToolStripPanel.Controls.Add(this.toolStripStandard);
            this.toolStripContainer.TopToolStripPanel.Controls.Add(this.toolStripTextFormatting);
            this.toolStripContainer.TopToolStripPanel.Controls.Add(this.toolStripCredentials);
            this.toolStripContainer.TopToolStripPanel.Controls.Add(this.toolStripWindows);
            this.toolStripContainer.TopToolStripPanel.Controls.Add(this.toolStripMarking);
            // 
            // dockPanel
            // 
            this.dockPanel.ActiveAutoHideContent = null;
            this.dockPanel.AutoSize = true;
            this.dockPanel.BackColor = System.Drawing.SystemColors.Control;
            this.dockPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.dockPanel.CausesValidation = false;
            this.dockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dockPanel.DockBackColor = System.Drawing.SystemColors.AppWorkspace;
            this.dockPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingWindow;
            this.dockPanel.ForeColor = System.Drawing.SystemColors.WindowText;
            this.dockPanel.Location = new System.Drawing.Point(0, 0);
            this.dockPanel.Name = "dockPanel";
            this.dockPanel.ShowDocumentIcon = true;
            this.dockPanel.Size = new System.Drawing.Size(955, 684);
            dockPanelGradient1.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient1.StartColor = System.Drawing.SystemColors.ControlLight;
            autoHideStripSkin1.DockStripGradient = dockPanelGradient1;
            tabGradient1.EndColor = System.Drawing.SystemColors.Control;
            tabGradient1.StartColor = System.Drawing.SystemColors.Control;
            tabGradient1.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            autoHideStripSkin1.TabGradient = tabGradient1;
            autoHideStripSkin1.TextFont = new System.Drawing.Font("Segoe UI", 9F);
            dockPanelSkin1.AutoHideStripSkin = autoHideStripSkin1;
            tabGradient2.EndColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.StartColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.ActiveTabGradient = tabGradient2;
            dockPanelGradient2.EndColor = System.Drawing.SystemColors.Control;
            dockPanelGradient2.StartColor = System.Drawing.SystemColors.Control;
            dockPaneStripGradient1.DockStripGradient = dockPanelGradient2;
            tabGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.InactiveTabGradient = tabGradient3;
            dockPaneStripSkin1.DocumentGradient = dockPaneStripGradient1;
            dockPaneStripSkin1.TextFont = new System.Drawing.Font("Segoe UI", 9F);
            tabGradient4.EndColor = System.Drawing.SystemColors.ActiveCaption;
            tabGradient4.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient4.StartColor = System.Drawing.SystemColors.GradientActiveCaption;
            tabGradient4.TextColor = System.Drawing.SystemColors.ActiveCaptionText;
            dockPaneStripToolWindowGradient1.ActiveCaptionGradient = tabGradient4;
            tabGradient5.EndColor = System.Drawing.SystemColors.Control;
            tabGradient5.StartColor = System.Drawing.SystemColors.Control;
            tabGradient5.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.ActiveTabGradient = tabGradient5;
            dockPanelGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            dockPaneStripToolWindowGradient1.DockStripGradient = dockPanelGradient3;
            tabGradient6.EndColor = System.Drawing.SystemColors.InactiveCaption;
            tabGradient6.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient6.StartColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient6.TextColor = System.Drawing.SystemColors.InactiveCaptionText;
            dockPaneStripToolWindowGradient1.InactiveCaptionGradient = tabGradient6;
            tabGradient7.EndColor = System.Drawing.Color.Transparent;
            tabGradient7.StartColor = System.Drawing.Color.Transparent;
            tabGradient7.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            dockPaneStripToolWindowGradient1.InactiveTabGradient = tabGradient7;
            dockPaneStripSkin1.ToolWindowGradient = dockPaneStripToolWindowGradient1;
            dockPanelSkin1.DockPaneStripSkin = dockPaneStripSkin1;
            this.dockPanel.Theme = new DockPanelTheme(dockPanelSkin1);
            this.dockPanel.TabIndex = 6;
            // 
            // toolStripLayout
            // 
            this.toolStripLayout.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripLayout.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripLayout.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStripLayout.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonArrow,
            this.toolStripButtonNodeEdit,
            this.toolStripButtonPan,
            this.toolStripButtonZoomIn,
            this.toolStripButtonZoomOut,
            this.toolStripButtonZoomObjects,
            this.toolStripButtonZoomSelection,
            this.toolStripButtonZoomFull,
            this.toolStripSeparator11,
            this.toolStripButtonGuidelines,
            this.toolStripButtonSnapToGuidelines,
            this.toolStripButtonGrid,
            this.toolStripButtonSnapToGrid,
            this.toolStripSeparator15,
            this.toolStripButtonCenterSelection,
            this.toolStripButtonAlignment,
            this.toolStripButtonShaping});
            this.toolStripLayout.Location = new System.Drawing.Point(0, 3);
            this.toolStripLayout.Name = "toolStripLayout";
            this.toolStripLayout.Size = new System.Drawing.Size(24, 351);
            this.toolStripLayout.TabIndex = 0;
            // 
            // toolStripButtonArrow
            // 
            this.toolStripButtonArrow.Checked = true;
            this.toolStripButtonArrow.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripButtonArrow.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonArrow.Image = global::CalriNo.WinLase.Properties.Resources.arrowimage;
            this.toolStripButtonArrow.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonArrow.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonArrow.Name = "toolStripButtonArrow";
            this.toolStripButtonArrow.Size = new System.Drawing.Size(22, 20);
            this.toolStripButtonArrow.Click += new System.EventHandler(this.toolStripButtonPointerState_Click);
            // 
            // toolStripButtonNodeEdit
            // 
            this.toolStripButtonNodeEdit.BackColor = System.Drawing.Color.Transparent;
            this.toolStripButtonNodeEdit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonNodeEdit.Enabled = false;
            this.toolStripButtonNodeEdit.Image = global::CalriNo.WinLase.Properties.Resources.nodeedit;
            this.toolStripButtonNodeEdit.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonNodeEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonNodeEdit.Name = "toolStripButtonNodeEdit";
            this.toolStripButtonNodeEdit.Size = new System.Drawing.Size(22, 20);
            this.toolStripButtonNodeEdit.Click += new System.EventHandler(this.toolStripButtonPointerState_Click);
            // 
            // toolStripButtonPan
            // 
            this.toolStripButtonPan.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPan.Image = global::CalriNo.WinLase.Properties.Resources.hand;
            this.toolStripButtonPan.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonPan.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPan.Name = "toolStripButtonPan";
            this.toolStripButtonPan.Size = new System.Drawing.Size(22, 20);
            this.toolStripButtonPan.Click += new System.EventHandler(this.toolStripButtonPointerState_Click);
            // 
            // toolStripButtonZoomIn
            // 
            this.toolStripButtonZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonZoomIn.Image = global::CalriNo.WinLase.Properties.Resources.zoominimage;
            this.toolStripButtonZoomIn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonZoomIn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonZoomIn.Name = "toolStripButtonZoomIn";
            this.toolStripButtonZoomIn.Size = new System.Drawing.Size(22, 19);
            this.toolStripButtonZoomIn.Click += new System.EventHandler(this.toolStripButtonPointerState_Click);
            // 
            // toolStripButtonZoomOut
            // 
            this.toolStripButtonZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonZoomOut.Image = global::CalriNo.WinLase.Properties.Resources.zoomoutimage;
            this.toolStripButtonZoomOut.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonZoomOut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonZoomOut.Name = "toolStripButtonZoomOut";
            this.toolStripButtonZoomOut.Size = new System.Drawing.Size(22, 19);
            this.toolStripButtonZoomOut.Click += new System.EventHandler(this.toolStripButtonPointerState_Click);
            // 
            // toolStripButtonZoomObjects
            // 
            this.toolStripButtonZoomObjects.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonZoomObjects.Image = global::CalriNo.WinLase.Properties.Resources.zoomobjects;
            this.toolStripButtonZoomObjects.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonZoomObjects.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonZoomObjects.Name = "toolStripButtonZoomObjects";
            this.toolStripButtonZoomObjects.Size = new System.Drawing.Size(22, 20);
            this.toolStripButtonZoomObjects.Click += new System.EventHandler(this.toolStripButtonPointerState_Click);
            // 
            // toolStripButtonZoomSelection
            // 
            this.toolStripButtonZoomSelection.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonZoomSelection.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonZoomSelection.Image")));
            this.toolStripButtonZoomSelection.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonZoomSelection.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonZoomSelection.Name = "toolStripButtonZoomSelection";
            this.toolStripButtonZoomSelection.Size = new System.Drawing.Size(22, 20);
            this.toolStripButtonZoomSelection.Click += new System.EventHandler(this.toolStripButtonPointerState_Click);
            // 
            // toolStripButtonZoomFull
            // 
            this.toolStripButtonZoomFull.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonZoomFull.Image = global::CalriNo.WinLase.Properties.Resources.zoomfull;
            this.toolStripButtonZoomFull.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonZoomFull.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonZoomFull.Name = "toolStripButtonZoomFull";
            this.toolStripButtonZoomFull.Size = new System.Drawing.Size(22, 20);
            this.toolStripButtonZoomFull.Click += new System.EventHandler(this.toolStripButtonPointerState_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(22, 6);
            this.toolStripSeparator11.Visible = false;
            // 
            // toolStripButtonGuidelines
            // 
            this.toolStripButtonGuidelines.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonGuidelines.Image = global::CalriNo.WinLase.Properties.Resources.guidelinesimage;
            this.toolStripButtonGuidelines.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonGuidelines.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonGuidelines.Name = "toolStripButtonGuidelines";
            this.toolStripButtonGuidelines.Size = new System.Drawing.Size(22, 20);
            // 
            // toolStripButtonSnapToGuidelines
            // 
            this.toolStripButtonSnapToGuidelines.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSnapToGuidelines.Image = global::CalriNo.WinLase.Properties.Resources.snaptoguidelinesimage;
            this.toolStripButtonSnapToGuidelines.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonSnapToGuidelines.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSnapToGuidelines.Name = "toolStripButtonSnapToGuidelines";
            this.toolStripButtonSnapToGuidelines.Size = new System.Drawing.Size(22, 20);
            // 
            // toolStripButtonGrid
            // 
            this.toolStripButtonGrid.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonGrid.Image = global::CalriNo.WinLase.Properties.Resources.gridimage;
            this.toolStripButtonGrid.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonGrid.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonGrid.Name = "toolStripButtonGrid";
            this.toolStripButtonGrid.Size = new System.Drawing.Size(22, 20);
            // 
            // toolStripButtonSnapToGrid
            // 
            this.toolStripButtonSnapToGrid.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSnapToGrid.Image = global::CalriNo.WinLase.Properties.Resources.snaptogridimage;
            this.toolStripButtonSnapToGrid.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonSnapToGrid.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSnapToGrid.Name = "toolStripButtonSnapToGrid";
            this.toolStripButtonSnapToGrid.Size = new System.Drawing.Size(22, 20);
            // 
            // toolStripSeparator15
            // 
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            this.toolStripSeparator15.Size = new System.Drawing.Size(22, 6);
            // 
            // toolStripButtonCenterSelection
            // 
            this.toolStripButtonCenterSelection.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCenterSelection.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonCenterSelection.Image")));
            this.toolStripButtonCenterSelection.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonCenterSelection.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCenterSelection.Name = "toolStripButtonCenterSelection";
            this.toolStripButtonCenterSelection.Size = new System.Drawing.Size(22, 20);
            this.toolStripButtonCenterSelection.Click += new System.EventHandler(this.centerSelection_Click);
            // 
            // toolStripButtonAlignment
            // 
            this.toolStripButtonAlignment.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAlignment.Image = global::CalriNo.WinLase.Properties.Resources.alignimage;
            this.toolStripButtonAlignment.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonAlignment.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAlignment.Name = "toolStripButtonAlignment";
            this.toolStripButtonAlignment.Size = new System.Drawing.Size(22, 20);
            this.toolStripButtonAlignment.Text = "toolStripButton5";
            // 
            // toolStripButtonShaping
            // 
            this.toolStripButtonShaping.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonShaping.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonShaping.Image")));
            this.toolStripButtonShaping.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonShaping.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonShaping.Name = "toolStripButtonShaping";
            this.toolStripButtonShaping.Size = new System.Drawing.Size(22, 20);
            this.toolStripButtonShaping.ToolTipText = "Shaping Tool";
            // 
            // toolStripToolbox
            // 
            this.toolStripToolbox.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripToolbox.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripToolbox.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStripToolbox.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonNewLine,
            this.toolStripButtonNewRectangle,
            this.toolStripButtonNewRoundedRectangle,
            this.toolStripButtonNewPolygon,
            this.toolStripButtonNewSpiral,
            this.toolStripButtonNewText,
            this.toolStripButtonNewPoint,
            this.toolStripButtonNewBarcode,
            this.toolStripMarkAutomationSeparator,
            this.toolStripButtonNewLoopControl,
            this.toolStripButtonNewWaitInput,
            this.toolStripButtonNewSetOutput,
            this.toolStripButtonNewShowMessage,
            this.toolStripButtonNewTimeDelay,
            this.toolStripButtonNewSerialComm,
            this.toolStripButtonNewRunApplication,
            this.toolStripButtonNewAlignment,
            this.toolStripButtonNewLaserControl,
            this.toolStripSeparator12,
            this.toolStripButtonNewLinearMotion,
            this.toolStripButtonNewRotaryMotion,
            this.toolStripButtonNewXYMotion});
            this.toolStripToolbox.Location = new System.Drawing.Point(24, 3);
            this.toolStripToolbox.Name = "toolStripToolbox";
            this.toolStripToolbox.Size = new System.Drawing.Size(24, 127);
            this.toolStripToolbox.TabIndex = 2;
            // 
            // toolStripButtonNewLine
            // 
            this.toolStripButtonNewLine.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonNewLine.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonNewLine.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonNewLine.Name = "toolStripButtonNewLine";
            this.toolStripButtonNewLine.Size = new System.Drawing.Size(22, 4);
            this.toolStripButtonNewLine.Click += new System.EventHandler(this.toolStripButtonAddObject_Click);
            // 
            // toolStripButtonNewRectangle
            // 
            this.toolStripButtonNewRectangle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonNewRectangle.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonNewRectangle.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonNewRectangle.Name = "toolStripButtonNewRectangle";
            this.toolStripButtonNewRectangle.Size = new System.Drawing.Size(22, 4);
            this.toolStripButtonNewRectangle.Click += new System.EventHandler(this.toolStripButtonAddObject_Click);
            // 
            // toolStripButtonNewRoundedRectangle
            // 
            this.toolStripButtonNewRoundedRectangle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonNewRoundedRectangle.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonNewRoundedRectangle.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonNewRoundedRectangle.Name = "toolStripButtonNewRoundedRectangle";
            this.toolStripButtonNewRoundedRectangle.Size = new System.Drawing.Size(22, 4);
            this.toolStripButtonNewRoundedRectangle.Click += new System.EventHandler(this.toolStripButtonAddObject_Click);
            // 
            // toolStripButtonNewPolygon
            // 
            this.toolStripButtonNewPolygon.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonNewPolygon.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonNewPolygon.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonNewPolygon.Name = "toolStripButtonNewPolygon";
            this.toolStripButtonNewPolygon.Size = new System.Drawing.Size(22, 4);
            this.toolStripButtonNewPolygon.Click += new System.EventHandler(this.toolStripButtonAddObject_Click);
            // 
            // toolStripButtonNewSpiral
            // 
            this.toolStripButtonNewSpiral.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonNewSpiral.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonNewSpiral.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonNewSpiral.Name = "toolStripButtonNewSpiral";
            this.toolStripButtonNewSpiral.Size = new System.Drawing.Size(22, 4);
            this.toolStripButtonNewSpiral.Text = "toolStripButton1";
            this.toolStripButtonNewSpiral.Click += new System.EventHandler(this.toolStripButtonAddObject_Click);
            // 
            // toolStripButtonNewText
            // 
            this.toolStripButtonNewText.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonNewText.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonNewText.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonNewText.Name = "toolStripButtonNewText";
            this.toolStripButtonNewText.Size = new System.Drawing.Size(22, 4);
            this.toolStripButtonNewText.Click += new System.EventHandler(this.toolStripButtonAddObject_Click);
            // 
            // toolStripButtonNewPoint
            // 
            this.toolStripButtonNewPoint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonNewPoint.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonNewPoint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonNewPoint.Name = "toolStripButtonNewPoint";
            this.toolStripButtonNewPoint.Size = new System.Drawing.Size(22, 4);
            this.toolStripButtonNewPoint.Click += new System.EventHandler(this.toolStripButtonAddObject_Click);
            // 
            // toolStripButtonNewBarcode
            // 
            this.toolStripButtonNewBarcode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonNewBarcode.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonNewBarcode.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonNewBarcode.Name = "toolStripButtonNewBarcode";
            this.toolStripButtonNewBarcode.Size = new System.Drawing.Size(22, 4);
            this.toolStripButtonNewBarcode.Click += new System.EventHandler(this.toolStripButtonAddObject_Click);
            // 
            // toolStripMarkAutomationSeparator
            // 
            this.toolStripMarkAutomationSeparator.Name = "toolStripMarkAutomationSeparator";
            this.toolStripMarkAutomationSeparator.Size = new System.Drawing.Size(22, 6);
            // 
            // toolStripButtonNewLoopControl
            // 
            this.toolStripButtonNewLoopControl.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonNewLoopControl.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonNewLoopControl.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonNewLoopControl.Name = "toolStripButtonNewLoopControl";
            this.toolStripButtonNewLoopControl.Size = new System.Drawing.Size(22, 4);
            this.toolStripButtonNewLoopControl.Click += new System.EventHandler(this.toolStripButtonAddObject_Click);
            // 
            // toolStripButtonNewWaitInput
            // 
            this.toolStripButtonNewWaitInput.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonNewWaitInput.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonNewWaitInput.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonNewWaitInput.Name = "toolStripButtonNewWaitInput";
            this.toolStripButtonNewWaitInput.Size = new System.Drawing.Size(22, 4);
            this.toolStripButtonNewWaitInput.Click += new System.EventHandler(this.toolStripButtonAddObject_Click);
            // 
            // toolStripButtonNewSetOutput
            // 
            this.toolStripButtonNewSetOutput.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonNewSetOutput.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonNewSetOutput.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonNewSetOutput.Name = "toolStripButtonNewSetOutput";
            this.toolStripButtonNewSetOutput.Size = new System.Drawing.Size(22, 4);
            this.toolStripButtonNewSetOutput.Click += new System.EventHandler(this.toolStripButtonAddObject_Click);
            // 
            // toolStripButtonNewShowMessage
            // 
            this.toolStripButtonNewShowMessage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonNewShowMessage.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonNewShowMessage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonNewShowMessage.Name = "toolStripButtonNewShowMessage";
            this.toolStripButtonNewShowMessage.Size = new System.Drawing.Size(22, 4);
            this.toolStripButtonNewShowMessage.Click += new System.EventHandler(this.toolStripButtonAddObject_Click);
            // 
            // toolStripButtonNewTimeDelay
            // 
            this.toolStripButtonNewTimeDelay.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonNewTimeDelay.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonNewTimeDelay.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonNewTimeDelay.Name = "toolStripButtonNewTimeDelay";
            this.toolStripButtonNewTimeDelay.Size = new System.Drawing.Size(22, 4);
            this.toolStripButtonNewTimeDelay.Click += new System.EventHandler(this.toolStripButtonAddObject_Click);
            // 
            // toolStripButtonNewSerialComm
            // 
            this.toolStripButtonNewSerialComm.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonNewSerialComm.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonNewSerialComm.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonNewSerialComm.Name = "toolStripButtonNewSerialComm";
            this.toolStripButtonNewSerialComm.Size = new System.Drawing.Size(22, 4);
            this.toolStripButtonNewSerialComm.Click += new System.EventHandler(this.toolStripButtonAddObject_Click);
            // 
            // toolStripButtonNewRunApplication
            // 
            this.toolStripButtonNewRunApplication.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonNewRunApplication.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonNewRunApplication.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonNewRunApplication.Name = "toolStripButtonNewRunApplication";
            this.toolStripButtonNewRunApplication.Size = new System.Drawing.Size(22, 4);
            this.toolStripButtonNewRunApplication.Click += new System.EventHandler(this.toolStripButtonAddObject_Click);
            // 
            // toolStripButtonNewAlignment
            // 
            this.toolStripButtonNewAlignment.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonNewAlignment.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonNewAlignment.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonNewAlignment.Name = "toolStripButtonNewAlignment";
            this.toolStripButtonNewAlignment.Size = new System.Drawing.Size(22, 4);
            this.toolStripButtonNewAlignment.Click += new System.EventHandler(this.toolStripButtonAddObject_Click);
            // 
            // toolStripButtonNewLaserControl
            // 
            this.toolStripButtonNewLaserControl.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonNewLaserControl.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonNewLaserControl.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonNewLaserControl.Name = "toolStripButtonNewLaserControl";
            this.toolStripButtonNewLaserControl.Size = new System.Drawing.Size(22, 4);
            this.toolStripButtonNewLaserControl.Click += new System.EventHandler(this.toolStripButtonAddObject_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(22, 6);
            this.toolStripSeparator12.Visible = false;
            this.toolStripSeparator12.Click += new System.EventHandler(this.toolStripButtonAddObject_Click);
            // 
            // toolStripButtonNewLinearMotion
            // 
            this.toolStripButtonNewLinearMotion.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonNewLinearMotion.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonNewLinearMotion.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonNewLinearMotion.Name = "toolStripButtonNewLinearMotion";
            this.toolStripButtonNewLinearMotion.Size = new System.Drawing.Size(22, 4);
            this.toolStripButtonNewLinearMotion.Visible = false;
            this.toolStripButtonNewLinearMotion.Click += new System.EventHandler(this.toolStripButtonAddObject_Click);
            // 
            // toolStripButtonNewRotaryMotion
            // 
            this.toolStripButtonNewRotaryMotion.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonNewRotaryMotion.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonNewRotaryMotion.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonNewRotaryMotion.Name = "toolStripButtonNewRotaryMotion";
            this.toolStripButtonNewRotaryMotion.Size = new System.Drawing.Size(22, 4);
            this.toolStripButtonNewRotaryMotion.Visible = false;
            this.toolStripButtonNewRotaryMotion.Click += new System.EventHandler(this.toolStripButtonAddObject_Click);
            // 
            // toolStripButtonNewXYMotion
            // 
            this.toolStripButtonNewXYMotion.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonNewXYMotion.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonNewXYMotion.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonNewXYMotion.Name = "toolStripButtonNewXYMotion";
            this.toolStripButtonNewXYMotion.Size = new System.Drawing.Size(22, 4);
            this.toolStripButtonNewXYMotion.Visible = false;
            this.toolStripButtonNewXYMotion.Click += new System.EventHandler(this.toolStripButtonAddObject_Click);
            // 
            // toolStripTextFormatting
            // 
            this.toolStripTextFormatting.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripTextFormatting.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripTextFormatting.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStripTextFormatting.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripComboBoxFont,
            this.toolStripButtonBold,
            this.toolStripButtonItalics,
            this.toolStripSeparator8,
            this.toolStripButtonLeftJustify,
            this.toolStripButtonCenterJustify,
            this.toolStripButtonRightJustify});
            this.toolStripTextFormatting.Location = new System.Drawing.Point(295, 25);
            this.toolStripTextFormatting.Name = "toolStripTextFormatting";
            this.toolStripTextFormatting.Size = new System.Drawing.Size(247, 25);
            this.toolStripTextFormatting.TabIndex = 5;
            // 
            // toolStripComboBoxFont
            // 
            this.toolStripComboBoxFont.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.toolStripComboBoxFont.Name = "toolStripComboBoxFont";
            this.toolStripComboBoxFont.Size = new System.Drawing.Size(121, 25);
            this.toolStripComboBoxFont.DropDown += new System.EventHandler(this.toolStripComboBoxFont_DropDown);
            this.toolStripComboBoxFont.SelectedIndexChanged += new System.EventHandler(this.ToolStripComboBoxFont_SelectedIndexChanged);
            // 
            // toolStripButtonBold
            // 
            this.toolStripButtonBold.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonBold.Image = global::CalriNo.WinLase.Properties.Resources.boldimage;
            this.toolStripButtonBold.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonBold.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonBold.Name = "toolStripButtonBold";
            this.toolStripButtonBold.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonBold.Click += new System.EventHandler(this.toolStripButtonStyle_Click);
            // 
            // toolStripButtonItalics
            // 
            this.toolStripButtonItalics.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonItalics.Image = global::CalriNo.WinLase.Properties.Resources.italicsimage;
            this.toolStripButtonItalics.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonItalics.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonItalics.Name = "toolStripButtonItalics";
            this.toolStripButtonItalics.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonItalics.Click += new System.EventHandler(this.toolStripButtonStyle_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonLeftJustify
            // 
            this.toolStripButtonLeftJustify.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonLeftJustify.Image = global::CalriNo.WinLase.Properties.Resources.leftjustifyimage;
            this.toolStripButtonLeftJustify.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonLeftJustify.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonLeftJustify.Name = "toolStripButtonLeftJustify";
            this.toolStripButtonLeftJustify.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonLeftJustify.Click += new System.EventHandler(this.toolStripButtonJustify_Click);
            // 
            // toolStripButtonCenterJustify
            // 
            this.toolStripButtonCenterJustify.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCenterJustify.Image = global::CalriNo.WinLase.Properties.Resources.centerjustifyimage;
            this.toolStripButtonCenterJustify.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonCenterJustify.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCenterJustify.Name = "toolStripButtonCenterJustify";
            this.toolStripButtonCenterJustify.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonCenterJustify.Click += new System.EventHandler(this.toolStripButtonJustify_Click);
            // 
            // toolStripButtonRightJustify
            // 
            this.toolStripButtonRightJustify.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRightJustify.Image = global::CalriNo.WinLase.Properties.Resources.rightjustifyimage;
            this.toolStripButtonRightJustify.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonRightJustify.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRightJustify.Name = "toolStripButtonRightJustify";
            this.toolStripButtonRightJustify.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonRightJustify.Click += new System.EventHandler(this.toolStripButtonJustify_Click);
            // 
            // toolStripWindows
            // 
            this.toolStripWindows.AllowItemReorder = true;
            this.toolStripWindows.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripWindows.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripWindows.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStripWindows.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripComboBoxUnits,
            this.toolStripButtonLaserSystemExplorer,
            this.toolStripButtonJobExplorer,
            this.toolStripButtonProfileManager,
            this.toolStripButtonMotionManager,
            this.toolStripButtonProperties,
            this.toolStripButtonTransformationWindow,
            this.toolStripButtonFontLibrary,
            this.toolStripButtonOutputWindow,
            this.toolStripButtonIOPorts});
            this.toolStripWindows.Location = new System.Drawing.Point(3, 25);
            this.toolStripWindows.Name = "toolStripWindows";
            this.toolStripWindows.Size = new System.Drawing.Size(292, 25);
            this.toolStripWindows.TabIndex = 6;
            // 
            // toolStripComboBoxUnits
            // 
            this.toolStripComboBoxUnits.AutoSize = false;
            this.toolStripComboBoxUnits.Name = "toolStripComboBoxUnits";
            this.toolStripComboBoxUnits.Size = new System.Drawing.Size(80, 23);
            this.toolStripComboBoxUnits.DropDownClosed += new System.EventHandler(this.toolStripComboBoxUnits_DropDownClosed);
            // 
            // toolStripButtonLaserSystemExplorer
            // 
            this.toolStripButtonLaserSystemExplorer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonLaserSystemExplorer.Image = global::CalriNo.WinLase.Properties.Resources.lasersystemexplorerimage;
            this.toolStripButtonLaserSystemExplorer.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonLaserSystemExplorer.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonLaserSystemExplorer.Name = "toolStripButtonLaserSystemExplorer";
            this.toolStripButtonLaserSystemExplorer.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonLaserSystemExplorer.Click += new System.EventHandler(this.systemExplorerToolStripMenuItem_Click);
            // 
            // toolStripButtonJobExplorer
            // 
            this.toolStripButtonJobExplorer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonJobExplorer.Image = global::CalriNo.WinLase.Properties.Resources.jobexplorerimage;
            this.toolStripButtonJobExplorer.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonJobExplorer.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonJobExplorer.Name = "toolStripButtonJobExplorer";
            this.toolStripButtonJobExplorer.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonJobExplorer.Click += new System.EventHandler(this.jobExplorerToolStripMenuItem_Click);
            // 
            // toolStripButtonProfileManager
            // 
            this.toolStripButtonProfileManager.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonProfileManager.Image = global::CalriNo.WinLase.Properties.Resources.profileimage;
            this.toolStripButtonProfileManager.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonProfileManager.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.toolStripButtonProfileManager.Name = "toolStripButtonProfileManager";
            this.toolStripButtonProfileManager.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonProfileManager.Click += new System.EventHandler(this.profileManagertoolStripMenuItem_Click);
            // 
            // toolStripButtonMotionManager
            // 
            this.toolStripButtonMotionManager.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonMotionManager.Image = global::CalriNo.WinLase.Properties.Resources.motion;
            this.toolStripButtonMotionManager.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonMotionManager.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonMotionManager.Name = "toolStripButtonMotionManager";
            this.toolStripButtonMotionManager.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonMotionManager.Click += new System.EventHandler(this.motionManagerToolStripMenuItem_Click);
            // 
            // toolStripButtonProperties
            // 
            this.toolStripButtonProperties.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonProperties.Image = global::CalriNo.WinLase.Properties.Resources.propertiesimage;
            this.toolStripButtonProperties.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonProperties.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonProperties.Name = "toolStripButtonProperties";
            this.toolStripButtonProperties.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonProperties.Click += new System.EventHandler(this.propertiesWindowToolStripMenuItem_Click);
            // 
            // toolStripButtonTransformationWindow
            // 
            this.toolStripButtonTransformationWindow.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonTransformationWindow.Image = global::CalriNo.WinLase.Properties.Resources.dimensionimage;
            this.toolStripButtonTransformationWindow.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonTransformationWindow.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonTransformationWindow.Name = "toolStripButtonTransformationWindow";
            this.toolStripButtonTransformationWindow.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonTransformationWindow.Click += new System.EventHandler(this.toolStripMenuItemTransformationWindow_Click);
            // 
            // toolStripButtonFontLibrary
            // 
            this.toolStripButtonFontLibrary.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFontLibrary.Image = global::CalriNo.WinLase.Properties.Resources.fontfolder;
            this.toolStripButtonFontLibrary.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonFontLibrary.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFontLibrary.Name = "toolStripButtonFontLibrary";
            this.toolStripButtonFontLibrary.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonFontLibrary.Click += new System.EventHandler(this.toolStripMenuItemFontLibrary_Click);
            // 
            // toolStripButtonOutputWindow
            // 
            this.toolStripButtonOutputWindow.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonOutputWindow.Image = global::CalriNo.WinLase.Properties.Resources.outputwindow;
            this.toolStripButtonOutputWindow.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonOutputWindow.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonOutputWindow.Name = "toolStripButtonOutputWindow";
            this.toolStripButtonOutputWindow.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonOutputWindow.Click += new System.EventHandler(this.toolStripMenuItemOutputWindow_Click);
            // 
            // toolStripButtonIOPorts
            // 
            this.toolStripButtonIOPorts.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonIOPorts.Image = global::CalriNo.WinLase.Properties.Resources.ioimage;
            this.toolStripButtonIOPorts.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonIOPorts.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonIOPorts.Name = "toolStripButtonIOPorts";
            this.toolStripButtonIOPorts.Size = new System.Drawing.Size(23, 22);
            // 
            // toolStripMarking
            // 
            this.toolStripMarking.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripMarking.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripMarking.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStripMarking.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonPreviewSelection,
            this.toolStripButtonPreviewAll,
            this.toolStripSeparator26,
            this.toolStripButtonQuickMark,
            this.toolStripButtonRun});
            this.toolStripMarking.Location = new System.Drawing.Point(542, 25);
            this.toolStripMarking.Name = "toolStripMarking";
            this.toolStripMarking.Size = new System.Drawing.Size(132, 25);
            this.toolStripMarking.TabIndex = 7;
            // 
            // toolStripButtonPreviewSelection
            // 
            this.toolStripButtonPreviewSelection.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPreviewSelection.Image = global::CalriNo.WinLase.Properties.Resources.previewselected;
            this.toolStripButtonPreviewSelection.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonPreviewSelection.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPreviewSelection.Name = "toolStripButtonPreviewSelection";
            this.toolStripButtonPreviewSelection.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonPreviewSelection.ToolTipText = "Preview Selection";
            this.toolStripButtonPreviewSelection.Click += new System.EventHandler(this.previewMark_Click);
            // 
            // toolStripButtonPreviewAll
            // 
            this.toolStripButtonPreviewAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPreviewAll.Image = global::CalriNo.WinLase.Properties.Resources.previewall;
            this.toolStripButtonPreviewAll.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonPreviewAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPreviewAll.Name = "toolStripButtonPreviewAll";
            this.toolStripButtonPreviewAll.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonPreviewAll.ToolTipText = "Preview All";
            this.toolStripButtonPreviewAll.Click += new System.EventHandler(this.previewMark_Click);
            // 
            // toolStripSeparator26
            // 
            this.toolStripSeparator26.Name = "toolStripSeparator26";
            this.toolStripSeparator26.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonQuickMark
            // 
            this.toolStripButtonQuickMark.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonQuickMark.Image = global::CalriNo.WinLase.Properties.Resources.quickmarkimage;
            this.toolStripButtonQuickMark.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonQuickMark.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonQuickMark.Name = "toolStripButtonQuickMark";
            this.toolStripButtonQuickMark.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonQuickMark.Text = "toolStripButton1";
            this.toolStripButtonQuickMark.Click += new System.EventHandler(this.quickMark_Click);
            // 
            // toolStripButtonRun
            // 
            this.toolStripButtonRun.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRun.Image = global::CalriNo.WinLase.Properties.Resources.runimage;
            this.toolStripButtonRun.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonRun.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRun.Name = "toolStripButtonRun";
            this.toolStripButtonRun.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonRun.Text = "toolStripButton1";
            this.toolStripButtonRun.Click += new System.EventHandler(this.run_Click);
            // 
            // toolStripCredentials
            // 
            this.toolStripCredentials.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripCredentials.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripCredentials.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStripCredentials.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripComboBoxLoginLevel,
            this.toolStripButtonAccess});
            this.toolStripCredentials.Location = new System.Drawing.Point(325, 0);
            this.toolStripCredentials.Name = "toolStripCredentials";
            this.toolStripCredentials.Size = new System.Drawing.Size(149, 25);
            this.toolStripCredentials.TabIndex = 1;
            // 
            // toolStripComboBoxLoginLevel
            // 
            this.toolStripComboBoxLoginLevel.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.toolStripComboBoxLoginLevel.Name = "toolStripComboBoxLoginLevel";
            this.toolStripComboBoxLoginLevel.Size = new System.Drawing.Size(121, 25);
            // 
            // toolStripButtonAccess
            // 
            this.toolStripButtonAccess.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAccess.Image = global::CalriNo.WinLase.Properties.Resources.access;
            this.toolStripButtonAccess.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonAccess.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAccess.Name = "toolStripButtonAccess";
            this.toolStripButtonAccess.Size = new System.Drawing.Size(23, 22);
            // 
            // importDialog
            // 
            this.importDialog.FilterIndex = 0;
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.CheckPathExists = false;
            this.saveFileDialog.FilterIndex = global::CalriNo.WinLase.Properties.Settings.Default.SaveJobFilterIndex;
            this.saveFileDialog.RestoreDirectory = true;
            // 
            // openFileDialog
            // 
            this.openFileDialog.FilterIndex = global::CalriNo.WinLase.Properties.Settings.Default.LoadJobFilterIndex;
            this.openFileDialog.Multiselect = true;
            // 
            // exportDialog
            // 
            this.exportDialog.CheckPathExists = false;
            this.exportDialog.FilterIndex = global::CalriNo.WinLase.Properties.Settings.Default.ExportFilterIndex;
            this.exportDialog.InitialDirectory = global::CalriNo.WinLase.Properties.Settings.Default.ExportDir;
            this.exportDialog.RestoreDirectory = true;
            // 
            // MainForm
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.ClientSize = new System.Drawing.Size(1003, 781);
            this.Controls.Add(this.toolStripContainer);
            this.Controls.Add(this.statusStripBottom);
            this.Controls.Add(this.menuStripTop);
            this.ForeColor = System.Drawing.SystemColors.Control;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainForm";
            this.Text = "WinLase 6";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.MainForm_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.MainForm_DragEnter);
            this.statusStripBottom.ResumeLayout(false);
            this.statusStripBottom.PerformLayout();
            this.toolStripStandard.ResumeLayout(false);
            this.toolStripStandard.PerformLayout();
            this.menuStripTop.ResumeLayout(false);
            this.menuStripTop.PerformLayout();
            this.toolStripContainer.ContentPanel.ResumeLayout(false);
            this.toolStripContainer.ContentPanel.PerformLayout();
            this.toolStripContainer.LeftToolStripPanel.ResumeLayout(false);
            this.toolStripContainer.LeftToolStripPanel.PerformLayout();
            this.toolStripContainer.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer.TopToolStripPanel.PerformLayout();
            this.toolStripContainer.ResumeLayout(false);
            this.toolStripContainer.PerformLayout();
            this.toolStripLayout.ResumeLayout(false);
            this.toolStripLayout.PerformLayout();
            this.toolStripToolbox.ResumeLayout(false);
            this.toolStripToolbox.PerformLayout();
            this.toolStripTextFormatting.ResumeLayout(false);
            this.toolStripTextFormatting.PerformLayout();
            this.toolStripWindows.ResumeLayout(false);
            this.toolStripWindows.PerformLayout();
            this.toolStripMarking.ResumeLayout(false);
            this.toolStripMarking.PerformLayout();
            this.toolStripCredentials.ResumeLayout(false);
            this.toolStripCredentials.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
} 
#pragma warning restore 1591
