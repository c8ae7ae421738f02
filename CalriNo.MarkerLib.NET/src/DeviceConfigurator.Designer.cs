namespace CalriNo.MarkerLib.NET
{
    public sealed partial class DeviceConfigurator
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.treeViewCategories = new System.Windows.Forms.TreeView();
            this.comboBoxCurrentDevice = new System.Windows.Forms.ComboBox();
            this.imageList = new System.Windows.Forms.ImageList( this.components );
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.wizardTabControl = new CalriNo.MarkerLib.NET.WizardTabControl();
            this.tabPageBlank = new System.Windows.Forms.TabPage();
            this.tabPageLaser = new System.Windows.Forms.TabPage();
            this.treeViewLaserList = new System.Windows.Forms.TreeView();
            this.panel2 = new System.Windows.Forms.Panel();
            this.comboBoxLaserFileSource = new System.Windows.Forms.ComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelSelectedLaser = new System.Windows.Forms.Label();
            this.tabPageLens = new System.Windows.Forms.TabPage();
            this.treeViewLensList = new System.Windows.Forms.TreeView();
            this.panel5 = new System.Windows.Forms.Panel();
            this.comboBoxLensFileSource = new System.Windows.Forms.ComboBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.labelSelectedLens = new System.Windows.Forms.Label();
            this.tabPageMotion = new System.Windows.Forms.TabPage();
            this.treeViewMotionList = new System.Windows.Forms.TreeView();
            this.panel6 = new System.Windows.Forms.Panel();
            this.comboBoxMotionFileSource = new System.Windows.Forms.ComboBox();
            this.panel7 = new System.Windows.Forms.Panel();
            this.labelSelectedMotion = new System.Windows.Forms.Label();
            this.tabPagePropertyGrid = new System.Windows.Forms.TabPage();
            this.propertyGrid = new System.Windows.Forms.PropertyGrid();
            this.tabPageSaveSettings = new System.Windows.Forms.TabPage();
            this.richTextBoxLog = new System.Windows.Forms.RichTextBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.buttonSaveLogToFile = new System.Windows.Forms.Button();
            this.tabPageError = new System.Windows.Forms.TabPage();
            this.labelError = new System.Windows.Forms.Label();
            this.tabPageDebug = new System.Windows.Forms.TabPage();
            this.button1 = new System.Windows.Forms.Button();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.wizardTabControl.SuspendLayout();
            this.tabPageLaser.SuspendLayout();
            this.tabPageLens.SuspendLayout();
            this.tabPageMotion.SuspendLayout();
            this.tabPagePropertyGrid.SuspendLayout();
            this.tabPageSaveSettings.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tabPageError.SuspendLayout();
            this.tabPageDebug.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeViewCategories
            // 
            this.treeViewCategories.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewCategories.HideSelection = false;
            this.treeViewCategories.Location = new System.Drawing.Point( 0, 0 );
            this.treeViewCategories.Name = "treeViewCategories";
            this.treeViewCategories.ShowRootLines = false;
            this.treeViewCategories.Size = new System.Drawing.Size( 175, 306 );
            this.treeViewCategories.TabIndex = 0;
            this.treeViewCategories.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler( this.treeViewCategories_BeforeSelect );
            this.treeViewCategories.MouseDown += new System.Windows.Forms.MouseEventHandler( this.treeViewCategories_MouseDown );
            this.treeViewCategories.MouseUp += new System.Windows.Forms.MouseEventHandler( this.treeViewCategories_MouseUp );
            // 
            // comboBoxCurrentDevice
            // 
            this.comboBoxCurrentDevice.Dock = System.Windows.Forms.DockStyle.Top;
            this.comboBoxCurrentDevice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCurrentDevice.FormattingEnabled = true;
            this.comboBoxCurrentDevice.Location = new System.Drawing.Point( 0, 0 );
            this.comboBoxCurrentDevice.Margin = new System.Windows.Forms.Padding( 3, 3, 3, 10 );
            this.comboBoxCurrentDevice.Name = "comboBoxCurrentDevice";
            this.comboBoxCurrentDevice.Size = new System.Drawing.Size( 373, 21 );
            this.comboBoxCurrentDevice.TabIndex = 5;
            this.comboBoxCurrentDevice.DropDown += new System.EventHandler( this.comboBoxCurrentDevice_DropDown );
            this.comboBoxCurrentDevice.DropDownClosed += new System.EventHandler( this.comboBoxCurrentDevice_DropDownClosed );
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList.ImageSize = new System.Drawing.Size( 16, 16 );
            this.imageList.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer.IsSplitterFixed = true;
            this.splitContainer.Location = new System.Drawing.Point( 10, 10 );
            this.splitContainer.Margin = new System.Windows.Forms.Padding( 0 );
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add( this.treeViewCategories );
            this.splitContainer.Panel1.Padding = new System.Windows.Forms.Padding( 0, 0, 0, 2 );
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add( this.wizardTabControl );
            this.splitContainer.Panel2.Controls.Add( this.comboBoxCurrentDevice );
            this.splitContainer.Size = new System.Drawing.Size( 558, 308 );
            this.splitContainer.SplitterDistance = 175;
            this.splitContainer.SplitterWidth = 10;
            this.splitContainer.TabIndex = 9;
            // 
            // wizardTabControl
            // 
            this.wizardTabControl.Controls.Add( this.tabPageBlank );
            this.wizardTabControl.Controls.Add( this.tabPageLaser );
            this.wizardTabControl.Controls.Add( this.tabPageLens );
            this.wizardTabControl.Controls.Add( this.tabPageMotion );
            this.wizardTabControl.Controls.Add( this.tabPagePropertyGrid );
            this.wizardTabControl.Controls.Add( this.tabPageSaveSettings );
            this.wizardTabControl.Controls.Add( this.tabPageError );
            this.wizardTabControl.Controls.Add( this.tabPageDebug );
            this.wizardTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardTabControl.ItemSize = new System.Drawing.Size( 79, 12 );
            this.wizardTabControl.Location = new System.Drawing.Point( 0, 21 );
            this.wizardTabControl.Margin = new System.Windows.Forms.Padding( 0 );
            this.wizardTabControl.Name = "wizardTabControl";
            this.wizardTabControl.Padding = new System.Drawing.Point( 6, 0 );
            this.wizardTabControl.SelectedIndex = 0;
            this.wizardTabControl.Size = new System.Drawing.Size( 373, 287 );
            this.wizardTabControl.TabIndex = 0;
            // 
            // tabPageBlank
            // 
            this.tabPageBlank.BackColor = System.Drawing.Color.Transparent;
            this.tabPageBlank.Location = new System.Drawing.Point( 4, 16 );
            this.tabPageBlank.Name = "tabPageBlank";
            this.tabPageBlank.Padding = new System.Windows.Forms.Padding( 3 );
            this.tabPageBlank.Size = new System.Drawing.Size( 365, 267 );
            this.tabPageBlank.TabIndex = 0;
            this.tabPageBlank.Text = "tabPageBlank";
            this.tabPageBlank.UseVisualStyleBackColor = true;
            // 
            // tabPageLaser
            // 
            this.tabPageLaser.BackColor = System.Drawing.Color.Transparent;
            this.tabPageLaser.Controls.Add( this.treeViewLaserList );
            this.tabPageLaser.Controls.Add( this.panel2 );
            this.tabPageLaser.Controls.Add( this.comboBoxLaserFileSource );
            this.tabPageLaser.Controls.Add( this.panel1 );
            this.tabPageLaser.Controls.Add( this.labelSelectedLaser );
            this.tabPageLaser.Location = new System.Drawing.Point( 4, 16 );
            this.tabPageLaser.Name = "tabPageLaser";
            this.tabPageLaser.Padding = new System.Windows.Forms.Padding( 0, 10, 0, 3 );
            this.tabPageLaser.Size = new System.Drawing.Size( 365, 267 );
            this.tabPageLaser.TabIndex = 1;
            this.tabPageLaser.Text = "tabPageLaser";
            this.tabPageLaser.UseVisualStyleBackColor = true;
            // 
            // treeViewLaserList
            // 
            this.treeViewLaserList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.treeViewLaserList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewLaserList.ImageIndex = 0;
            this.treeViewLaserList.ImageList = this.imageList;
            this.treeViewLaserList.Location = new System.Drawing.Point( 0, 60 );
            this.treeViewLaserList.Margin = new System.Windows.Forms.Padding( 10 );
            this.treeViewLaserList.Name = "treeViewLaserList";
            this.treeViewLaserList.SelectedImageIndex = 0;
            this.treeViewLaserList.ShowLines = false;
            this.treeViewLaserList.ShowPlusMinus = false;
            this.treeViewLaserList.ShowRootLines = false;
            this.treeViewLaserList.Size = new System.Drawing.Size( 365, 204 );
            this.treeViewLaserList.TabIndex = 2;
            this.treeViewLaserList.AfterSelect += new System.Windows.Forms.TreeViewEventHandler( this.treeViewFileList_AfterSelect );
            // 
            // panel2
            // 
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point( 0, 52 );
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size( 365, 8 );
            this.panel2.TabIndex = 4;
            // 
            // comboBoxLaserFileSource
            // 
            this.comboBoxLaserFileSource.Dock = System.Windows.Forms.DockStyle.Top;
            this.comboBoxLaserFileSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLaserFileSource.FormattingEnabled = true;
            this.comboBoxLaserFileSource.Location = new System.Drawing.Point( 0, 31 );
            this.comboBoxLaserFileSource.Name = "comboBoxLaserFileSource";
            this.comboBoxLaserFileSource.Size = new System.Drawing.Size( 365, 21 );
            this.comboBoxLaserFileSource.TabIndex = 0;
            this.comboBoxLaserFileSource.DropDownClosed += new System.EventHandler( this.comboBoxLaserFileSource_DropDownClosed );
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point( 0, 23 );
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size( 365, 8 );
            this.panel1.TabIndex = 3;
            // 
            // labelSelectedLaser
            // 
            this.labelSelectedLaser.AutoSize = true;
            this.labelSelectedLaser.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelSelectedLaser.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte) ( 0 ) ) );
            this.labelSelectedLaser.Location = new System.Drawing.Point( 0, 10 );
            this.labelSelectedLaser.Margin = new System.Windows.Forms.Padding( 3, 10, 3, 0 );
            this.labelSelectedLaser.Name = "labelSelectedLaser";
            this.labelSelectedLaser.Size = new System.Drawing.Size( 19, 13 );
            this.labelSelectedLaser.TabIndex = 1;
            this.labelSelectedLaser.Text = "...";
            // 
            // tabPageLens
            // 
            this.tabPageLens.BackColor = System.Drawing.Color.Transparent;
            this.tabPageLens.Controls.Add( this.treeViewLensList );
            this.tabPageLens.Controls.Add( this.panel5 );
            this.tabPageLens.Controls.Add( this.comboBoxLensFileSource );
            this.tabPageLens.Controls.Add( this.panel4 );
            this.tabPageLens.Controls.Add( this.labelSelectedLens );
            this.tabPageLens.Location = new System.Drawing.Point( 4, 16 );
            this.tabPageLens.Name = "tabPageLens";
            this.tabPageLens.Padding = new System.Windows.Forms.Padding( 0, 10, 0, 3 );
            this.tabPageLens.Size = new System.Drawing.Size( 365, 267 );
            this.tabPageLens.TabIndex = 2;
            this.tabPageLens.Text = "tabPageLens";
            this.tabPageLens.UseVisualStyleBackColor = true;
            // 
            // treeViewLensList
            // 
            this.treeViewLensList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.treeViewLensList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewLensList.Location = new System.Drawing.Point( 0, 60 );
            this.treeViewLensList.Margin = new System.Windows.Forms.Padding( 10 );
            this.treeViewLensList.Name = "treeViewLensList";
            this.treeViewLensList.ShowLines = false;
            this.treeViewLensList.ShowPlusMinus = false;
            this.treeViewLensList.ShowRootLines = false;
            this.treeViewLensList.Size = new System.Drawing.Size( 365, 204 );
            this.treeViewLensList.TabIndex = 5;
            this.treeViewLensList.AfterSelect += new System.Windows.Forms.TreeViewEventHandler( this.treeViewFileList_AfterSelect );
            // 
            // panel5
            // 
            this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel5.Location = new System.Drawing.Point( 0, 52 );
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size( 365, 8 );
            this.panel5.TabIndex = 7;
            // 
            // comboBoxLensFileSource
            // 
            this.comboBoxLensFileSource.Dock = System.Windows.Forms.DockStyle.Top;
            this.comboBoxLensFileSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLensFileSource.FormattingEnabled = true;
            this.comboBoxLensFileSource.Location = new System.Drawing.Point( 0, 31 );
            this.comboBoxLensFileSource.Name = "comboBoxLensFileSource";
            this.comboBoxLensFileSource.Size = new System.Drawing.Size( 365, 21 );
            this.comboBoxLensFileSource.TabIndex = 3;
            this.comboBoxLensFileSource.DropDownClosed += new System.EventHandler( this.comboBoxLensFileSource_DropDownClosed );
            // 
            // panel4
            // 
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point( 0, 23 );
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size( 365, 8 );
            this.panel4.TabIndex = 6;
            // 
            // labelSelectedLens
            // 
            this.labelSelectedLens.AutoSize = true;
            this.labelSelectedLens.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelSelectedLens.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte) ( 0 ) ) );
            this.labelSelectedLens.Location = new System.Drawing.Point( 0, 10 );
            this.labelSelectedLens.Name = "labelSelectedLens";
            this.labelSelectedLens.Size = new System.Drawing.Size( 19, 13 );
            this.labelSelectedLens.TabIndex = 4;
            this.labelSelectedLens.Text = "...";
            // 
            // tabPageMotion
            // 
            this.tabPageMotion.Controls.Add( this.treeViewMotionList );
            this.tabPageMotion.Controls.Add( this.panel6 );
            this.tabPageMotion.Controls.Add( this.comboBoxMotionFileSource );
            this.tabPageMotion.Controls.Add( this.panel7 );
            this.tabPageMotion.Controls.Add( this.labelSelectedMotion );
            this.tabPageMotion.Location = new System.Drawing.Point( 4, 16 );
            this.tabPageMotion.Name = "tabPageMotion";
            this.tabPageMotion.Padding = new System.Windows.Forms.Padding( 0, 10, 0, 3 );
            this.tabPageMotion.Size = new System.Drawing.Size( 365, 267 );
            this.tabPageMotion.TabIndex = 7;
            this.tabPageMotion.Text = "tabPageMotion";
            this.tabPageMotion.UseVisualStyleBackColor = true;
            // 
            // treeViewMotionList
            // 
            this.treeViewMotionList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.treeViewMotionList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewMotionList.Location = new System.Drawing.Point( 0, 60 );
            this.treeViewMotionList.Margin = new System.Windows.Forms.Padding( 10 );
            this.treeViewMotionList.Name = "treeViewMotionList";
            this.treeViewMotionList.ShowLines = false;
            this.treeViewMotionList.ShowPlusMinus = false;
            this.treeViewMotionList.ShowRootLines = false;
            this.treeViewMotionList.Size = new System.Drawing.Size( 365, 204 );
            this.treeViewMotionList.TabIndex = 10;
            this.treeViewMotionList.AfterSelect += new System.Windows.Forms.TreeViewEventHandler( this.treeViewFileList_AfterSelect );
            // 
            // panel6
            // 
            this.panel6.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel6.Location = new System.Drawing.Point( 0, 52 );
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size( 365, 8 );
            this.panel6.TabIndex = 12;
            // 
            // comboBoxMotionFileSource
            // 
            this.comboBoxMotionFileSource.Dock = System.Windows.Forms.DockStyle.Top;
            this.comboBoxMotionFileSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMotionFileSource.FormattingEnabled = true;
            this.comboBoxMotionFileSource.Location = new System.Drawing.Point( 0, 31 );
            this.comboBoxMotionFileSource.Name = "comboBoxMotionFileSource";
            this.comboBoxMotionFileSource.Size = new System.Drawing.Size( 365, 21 );
            this.comboBoxMotionFileSource.TabIndex = 8;
            // 
            // panel7
            // 
            this.panel7.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel7.Location = new System.Drawing.Point( 0, 23 );
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size( 365, 8 );
            this.panel7.TabIndex = 11;
            // 
            // labelSelectedMotion
            // 
            this.labelSelectedMotion.AutoSize = true;
            this.labelSelectedMotion.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelSelectedMotion.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte) ( 0 ) ) );
            this.labelSelectedMotion.Location = new System.Drawing.Point( 0, 10 );
            this.labelSelectedMotion.Name = "labelSelectedMotion";
            this.labelSelectedMotion.Size = new System.Drawing.Size( 19, 13 );
            this.labelSelectedMotion.TabIndex = 9;
            this.labelSelectedMotion.Text = "...";
            // 
            // tabPagePropertyGrid
            // 
            this.tabPagePropertyGrid.BackColor = System.Drawing.Color.Transparent;
            this.tabPagePropertyGrid.Controls.Add( this.propertyGrid );
            this.tabPagePropertyGrid.Location = new System.Drawing.Point( 4, 16 );
            this.tabPagePropertyGrid.Name = "tabPagePropertyGrid";
            this.tabPagePropertyGrid.Padding = new System.Windows.Forms.Padding( 0, 10, 0, 2 );
            this.tabPagePropertyGrid.Size = new System.Drawing.Size( 365, 267 );
            this.tabPagePropertyGrid.TabIndex = 5;
            this.tabPagePropertyGrid.Text = "tabPagePropertyGrid";
            this.tabPagePropertyGrid.UseVisualStyleBackColor = true;
            // 
            // propertyGrid
            // 
            this.propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGrid.LineColor = System.Drawing.SystemColors.ControlLight;
            this.propertyGrid.Location = new System.Drawing.Point( 0, 10 );
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.propertyGrid.Size = new System.Drawing.Size( 365, 255 );
            this.propertyGrid.TabIndex = 4;
            this.propertyGrid.ToolbarVisible = false;
            this.propertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler( this.propertyGrid_PropertyValueChanged );
            // 
            // tabPageSaveSettings
            // 
            this.tabPageSaveSettings.BackColor = System.Drawing.Color.Transparent;
            this.tabPageSaveSettings.Controls.Add( this.richTextBoxLog );
            this.tabPageSaveSettings.Controls.Add( this.panel3 );
            this.tabPageSaveSettings.Location = new System.Drawing.Point( 4, 16 );
            this.tabPageSaveSettings.Name = "tabPageSaveSettings";
            this.tabPageSaveSettings.Padding = new System.Windows.Forms.Padding( 0, 10, 0, 2 );
            this.tabPageSaveSettings.Size = new System.Drawing.Size( 365, 267 );
            this.tabPageSaveSettings.TabIndex = 6;
            this.tabPageSaveSettings.Text = "tabPageSaveSettings";
            this.tabPageSaveSettings.UseVisualStyleBackColor = true;
            // 
            // richTextBoxLog
            // 
            this.richTextBoxLog.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBoxLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBoxLog.Location = new System.Drawing.Point( 0, 10 );
            this.richTextBoxLog.Name = "richTextBoxLog";
            this.richTextBoxLog.Size = new System.Drawing.Size( 365, 222 );
            this.richTextBoxLog.TabIndex = 2;
            this.richTextBoxLog.TabStop = false;
            this.richTextBoxLog.Text = "";
            // 
            // panel3
            // 
            this.panel3.Controls.Add( this.buttonSaveLogToFile );
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point( 0, 232 );
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size( 365, 33 );
            this.panel3.TabIndex = 4;
            // 
            // buttonSaveLogToFile
            // 
            this.buttonSaveLogToFile.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.buttonSaveLogToFile.AutoSize = true;
            this.buttonSaveLogToFile.Location = new System.Drawing.Point( 0, 8 );
            this.buttonSaveLogToFile.Name = "buttonSaveLogToFile";
            this.buttonSaveLogToFile.Size = new System.Drawing.Size( 88, 26 );
            this.buttonSaveLogToFile.TabIndex = 3;
            this.buttonSaveLogToFile.Text = " Save Log...";
            this.buttonSaveLogToFile.UseVisualStyleBackColor = true;
            this.buttonSaveLogToFile.Click += new System.EventHandler( this.buttonSaveLogToFile_Click );
            // 
            // tabPageError
            // 
            this.tabPageError.BackColor = System.Drawing.Color.Transparent;
            this.tabPageError.Controls.Add( this.labelError );
            this.tabPageError.Location = new System.Drawing.Point( 4, 16 );
            this.tabPageError.Name = "tabPageError";
            this.tabPageError.Padding = new System.Windows.Forms.Padding( 0, 10, 0, 2 );
            this.tabPageError.Size = new System.Drawing.Size( 365, 267 );
            this.tabPageError.TabIndex = 3;
            this.tabPageError.Text = "tabPageError";
            this.tabPageError.UseVisualStyleBackColor = true;
            // 
            // labelError
            // 
            this.labelError.AutoSize = true;
            this.labelError.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelError.ForeColor = System.Drawing.Color.Red;
            this.labelError.Location = new System.Drawing.Point( 0, 10 );
            this.labelError.Name = "labelError";
            this.labelError.Size = new System.Drawing.Size( 86, 13 );
            this.labelError.TabIndex = 0;
            this.labelError.Text = "Error Text here...";
            // 
            // tabPageDebug
            // 
            this.tabPageDebug.BackColor = System.Drawing.Color.Transparent;
            this.tabPageDebug.Controls.Add( this.button1 );
            this.tabPageDebug.Location = new System.Drawing.Point( 4, 16 );
            this.tabPageDebug.Name = "tabPageDebug";
            this.tabPageDebug.Padding = new System.Windows.Forms.Padding( 0, 10, 0, 2 );
            this.tabPageDebug.Size = new System.Drawing.Size( 365, 267 );
            this.tabPageDebug.TabIndex = 4;
            this.tabPageDebug.Text = "tabPageDebug";
            this.tabPageDebug.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point( 16, 13 );
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size( 88, 26 );
            this.button1.TabIndex = 0;
            this.button1.Text = "Go";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler( this.button1_Click );
            // 
            // DeviceConfigurator
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add( this.splitContainer );
            this.Name = "DeviceConfigurator";
            this.Padding = new System.Windows.Forms.Padding( 10, 10, 10, 0 );
            this.Size = new System.Drawing.Size( 578, 318 );
            this.splitContainer.Panel1.ResumeLayout( false );
            this.splitContainer.Panel2.ResumeLayout( false );
            this.splitContainer.ResumeLayout( false );
            this.wizardTabControl.ResumeLayout( false );
            this.tabPageLaser.ResumeLayout( false );
            this.tabPageLaser.PerformLayout();
            this.tabPageLens.ResumeLayout( false );
            this.tabPageLens.PerformLayout();
            this.tabPageMotion.ResumeLayout( false );
            this.tabPageMotion.PerformLayout();
            this.tabPagePropertyGrid.ResumeLayout( false );
            this.tabPageSaveSettings.ResumeLayout( false );
            this.panel3.ResumeLayout( false );
            this.panel3.PerformLayout();
            this.tabPageError.ResumeLayout( false );
            this.tabPageError.PerformLayout();
            this.tabPageDebug.ResumeLayout( false );
            this.ResumeLayout( false );

        }

        #endregion

        private System.Windows.Forms.TreeView treeViewCategories;
        private System.Windows.Forms.ComboBox comboBoxCurrentDevice;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.SplitContainer splitContainer;
        private WizardTabControl wizardTabControl;
        private System.Windows.Forms.TabPage tabPageBlank;
        private System.Windows.Forms.TabPage tabPageLaser;
        private System.Windows.Forms.Label labelError;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TreeView treeViewLaserList;
        private System.Windows.Forms.Label labelSelectedLaser;
        private System.Windows.Forms.PropertyGrid propertyGrid;
        private System.Windows.Forms.Button buttonSaveLogToFile;
        private System.Windows.Forms.RichTextBox richTextBoxLog;
        private System.Windows.Forms.TreeView treeViewLensList;
        private System.Windows.Forms.Label labelSelectedLens;
        private System.Windows.Forms.ComboBox comboBoxLensFileSource;
        private System.Windows.Forms.ComboBox comboBoxLaserFileSource;
        private System.Windows.Forms.TabPage tabPageLens;
        private System.Windows.Forms.TabPage tabPageError;
        private System.Windows.Forms.TabPage tabPageDebug;
        private System.Windows.Forms.TabPage tabPagePropertyGrid;
        private System.Windows.Forms.TabPage tabPageSaveSettings;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.TabPage tabPageMotion;
        private System.Windows.Forms.TreeView treeViewMotionList;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.ComboBox comboBoxMotionFileSource;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Label labelSelectedMotion;
    }
}
