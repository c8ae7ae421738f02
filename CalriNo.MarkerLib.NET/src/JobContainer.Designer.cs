using System.Windows.Forms;
namespace CalriNo.MarkerLib.NET
{
	partial class JobContainer
	{
		/// <summary>
		/// Design Container
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Component Designer generated code

		/// <summary>
		/// Component designer generated code
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JobContainer));
			this.splitContainer = new System.Windows.Forms.SplitContainer();
			this.scrollableControl = new System.Windows.Forms.ScrollableControl();
			this.toolStripTop = new System.Windows.Forms.ToolStrip();
			this.toolStripButtonShowColors = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButtonShowJumps = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButtonShowDirection = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButtonArrayPreview = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStringLabelNodeScale = new System.Windows.Forms.ToolStripLabel();
			this.nodeScaleTextBox = new System.Windows.Forms.ToolStripTextBox();
			this.nodeScaleBar = new ToolStripTrackBarItem();
			this.contextMenuStripObject = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.quickMarkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.previewMarkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator67 = new System.Windows.Forms.ToolStripSeparator();
			this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.copyObjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteObjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
			this.convertToPolylinesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.combineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.removeFrameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.groupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ungroupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.moveToLayerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.saveProfileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.copyProfileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.pasteProfileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
			this.propertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.transformsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenuStripVectorNodes = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.addLeadInToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.addInflectionToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.addLeadOutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
			this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
			this.selectPolylineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
			this.joinToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.breakApartNodesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.breakOutNodesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.reverseCurveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.makeCoincidentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.removeLeadInToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.removeLeadOutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenuStripJob = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.pasteJobToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.jobtoolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.runToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.runRemotelyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.jobToolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.snapMarginsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.resetMarginsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.jobToolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.setNudgeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.jobToolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveToLaserSystemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.jobToolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenuStripInflectionNodes = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.addInflectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.makeInflectionCoincidentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
			this.copyInflectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteInflectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.splitContainer.Panel1.SuspendLayout();
			this.splitContainer.SuspendLayout();
			this.toolStripTop.SuspendLayout();
			this.contextMenuStripObject.SuspendLayout();
			this.contextMenuStripVectorNodes.SuspendLayout();
			this.contextMenuStripJob.SuspendLayout();
			this.contextMenuStripInflectionNodes.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainer
			// 
			this.splitContainer.BackColor = System.Drawing.SystemColors.ControlLight;
			this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer.Location = new System.Drawing.Point(0, 0);
			this.splitContainer.Name = "splitContainer";
			// 
			// splitContainer.Panel1
			// 
			this.splitContainer.Panel1.Controls.Add(this.scrollableControl);
			this.splitContainer.Panel1.Controls.Add(this.toolStripTop);
			this.splitContainer.Panel2Collapsed = true;
			this.splitContainer.Size = new System.Drawing.Size(686, 272);
			this.splitContainer.SplitterDistance = 349;
			this.splitContainer.SplitterIncrement = 4;
			this.splitContainer.TabIndex = 12;
			this.splitContainer.MouseDown += new System.Windows.Forms.MouseEventHandler(this.splitContainer_MouseDown);
			this.splitContainer.MouseMove += new System.Windows.Forms.MouseEventHandler(this.splitContainer_MouseMove);
			this.splitContainer.MouseUp += new System.Windows.Forms.MouseEventHandler(this.splitContainer_MouseUp);
			// 
			// scrollableControl
			// 
			this.scrollableControl.BackColor = System.Drawing.Color.White;
			this.scrollableControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.scrollableControl.Location = new System.Drawing.Point(0, 25);
			this.scrollableControl.Name = "scrollableControl";
			this.scrollableControl.Size = new System.Drawing.Size(686, 247);
			this.scrollableControl.TabIndex = 13;
			this.scrollableControl.Paint += new System.Windows.Forms.PaintEventHandler(this.scrollableControl_Paint);
			this.scrollableControl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.scrollableControl_KeyDown);
			this.scrollableControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.scrollableControl_MouseDown);
			this.scrollableControl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.scrollableControl_MouseMove);
			this.scrollableControl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.scrollableControl_MouseUp);
			this.scrollableControl.Resize += new System.EventHandler(this.scrollableControl_Resize);
			// 
			// toolStripTop
			// 
			this.toolStripTop.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStripTop.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonShowColors,
            this.toolStripSeparator2,
            this.toolStripButtonShowJumps,
            this.toolStripSeparator3,
            this.toolStripButtonShowDirection,
            this.toolStripSeparator4,
            this.toolStripButtonArrayPreview,
            this.toolStripSeparator6,
            this.toolStringLabelNodeScale,
            this.nodeScaleTextBox,
            this.nodeScaleBar});
			this.toolStripTop.Location = new System.Drawing.Point(0, 0);
			this.toolStripTop.Name = "toolStripTop";
			this.toolStripTop.Size = new System.Drawing.Size(686, 25);
			this.toolStripTop.TabIndex = 12;
			this.toolStripTop.Text = "toolStrip1";
			// 
			// toolStripButtonShowColors
			// 
			this.toolStripButtonShowColors.AutoToolTip = false;
			this.toolStripButtonShowColors.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripButtonShowColors.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonShowColors.Image")));
			this.toolStripButtonShowColors.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonShowColors.Name = "toolStripButtonShowColors";
			this.toolStripButtonShowColors.Size = new System.Drawing.Size(77, 22);
			this.toolStripButtonShowColors.Text = "Show Colors";
			this.toolStripButtonShowColors.Click += new System.EventHandler(this.toolStripButtonShowColors_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
			// 
			// toolStripButtonShowJumps
			// 
			this.toolStripButtonShowJumps.AutoToolTip = false;
			this.toolStripButtonShowJumps.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripButtonShowJumps.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonShowJumps.Image")));
			this.toolStripButtonShowJumps.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonShowJumps.Name = "toolStripButtonShowJumps";
			this.toolStripButtonShowJumps.Size = new System.Drawing.Size(77, 22);
			this.toolStripButtonShowJumps.Text = "Show Jumps";
			this.toolStripButtonShowJumps.Click += new System.EventHandler(this.toolStripButtonShowJumps_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
			// 
			// toolStripButtonShowDirection
			// 
			this.toolStripButtonShowDirection.AutoToolTip = false;
			this.toolStripButtonShowDirection.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripButtonShowDirection.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonShowDirection.Image")));
			this.toolStripButtonShowDirection.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonShowDirection.Name = "toolStripButtonShowDirection";
			this.toolStripButtonShowDirection.Size = new System.Drawing.Size(91, 22);
			this.toolStripButtonShowDirection.Text = "Show Direction";
			this.toolStripButtonShowDirection.Click += new System.EventHandler(this.toolStripButtonShowDirection_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
			// 
			// toolStripButtonArrayPreview
			// 
			this.toolStripButtonArrayPreview.AutoToolTip = false;
			this.toolStripButtonArrayPreview.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripButtonArrayPreview.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonArrayPreview.Image")));
			this.toolStripButtonArrayPreview.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonArrayPreview.Name = "toolStripButtonArrayPreview";
			this.toolStripButtonArrayPreview.Size = new System.Drawing.Size(83, 22);
			this.toolStripButtonArrayPreview.Text = "Array Preview";
			this.toolStripButtonArrayPreview.Click += new System.EventHandler(this.toolStripButtonArrayPreview_Click);
			// 
			// toolStringLabelNodeScale
			// 
			this.toolStringLabelNodeScale.Name = "toolStringLabelNodeScale";
			this.toolStringLabelNodeScale.Size = new System.Drawing.Size(66, 22);
			this.toolStringLabelNodeScale.Text = "Node Scale";
			// 
			// nodeScaleTextBox
			// 
			this.nodeScaleTextBox.Name = "nodeScaleTextBox";
			this.nodeScaleTextBox.ReadOnly = true;
			this.nodeScaleTextBox.Size = new System.Drawing.Size(35, 25);
			this.nodeScaleTextBox.Text = "999%";
			this.nodeScaleTextBox.TextBoxTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// nodeScaleBar
			// 
			this.nodeScaleBar.AutoSize = false;
			this.nodeScaleBar.BackColor = System.Drawing.SystemColors.InactiveBorder;
			this.nodeScaleBar.LargeChange = 50;
			this.nodeScaleBar.Maximum = 500;
			this.nodeScaleBar.Minimum = 10;
			this.nodeScaleBar.Name = "nodeScaleBar";
			this.nodeScaleBar.Size = new System.Drawing.Size(200, 22);
			this.nodeScaleBar.SmallChange = 1;
			this.nodeScaleBar.Text = "nodeScaleBar";
			this.nodeScaleBar.TickFrequency = 50;
			this.nodeScaleBar.Value = 100;
			this.nodeScaleBar.Scroll += new System.EventHandler(this.nodeScaleBar_Scroll);
			// 
			// contextMenuStripObject
			// 
			this.contextMenuStripObject.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.quickMarkToolStripMenuItem,
            this.previewMarkToolStripMenuItem,
            this.toolStripSeparator67,
            this.cutToolStripMenuItem,
            this.copyObjectToolStripMenuItem,
            this.deleteObjectToolStripMenuItem,
            this.toolStripMenuItem2,
            this.convertToPolylinesToolStripMenuItem,
            this.combineToolStripMenuItem,
            this.removeFrameToolStripMenuItem,
            this.groupToolStripMenuItem,
            this.ungroupToolStripMenuItem,
            this.moveToLayerToolStripMenuItem,
            this.toolStripMenuItem1,
            this.saveProfileToolStripMenuItem,
            this.copyProfileToolStripMenuItem,
            this.pasteProfileToolStripMenuItem,
            this.toolStripMenuItem4,
            this.propertiesToolStripMenuItem,
            this.transformsToolStripMenuItem});
			this.contextMenuStripObject.Name = "contextMenuStrip";
			this.contextMenuStripObject.Size = new System.Drawing.Size(178, 380);
			// 
			// quickMarkToolStripMenuItem
			// 
			this.quickMarkToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("quickMarkToolStripMenuItem.Image")));
			this.quickMarkToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.quickMarkToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.quickMarkToolStripMenuItem.Name = "quickMarkToolStripMenuItem";
			this.quickMarkToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F8;
			this.quickMarkToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
			this.quickMarkToolStripMenuItem.Text = "QuickMark...";
			this.quickMarkToolStripMenuItem.Click += new System.EventHandler(this.quickMarkToolStripMenuItem_Click);
			// 
			// previewMarkToolStripMenuItem
			// 
			this.previewMarkToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.previewMarkToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.previewMarkToolStripMenuItem.Name = "previewMarkToolStripMenuItem";
			this.previewMarkToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F4;
			this.previewMarkToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
			this.previewMarkToolStripMenuItem.Text = "PreviewMark...";
			this.previewMarkToolStripMenuItem.Click += new System.EventHandler(this.previewMarkToolStripMenuItem_Click);
			// 
			// toolStripSeparator67
			// 
			this.toolStripSeparator67.Name = "toolStripSeparator67";
			this.toolStripSeparator67.Size = new System.Drawing.Size(174, 6);
			// 
			// cutToolStripMenuItem
			// 
			this.cutToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("cutToolStripMenuItem.Image")));
			this.cutToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.cutToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
			this.cutToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.X | System.Windows.Forms.Keys.Control)));
			this.cutToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
			this.cutToolStripMenuItem.Text = "Cut";
			this.cutToolStripMenuItem.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
			// 
			// copyObjectToolStripMenuItem
			// 
			this.copyObjectToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("copyObjectToolStripMenuItem.Image")));
			this.copyObjectToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.copyObjectToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.copyObjectToolStripMenuItem.Name = "copyObjectToolStripMenuItem";
			this.copyObjectToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control)));
			this.copyObjectToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
			this.copyObjectToolStripMenuItem.Text = "Copy";
			this.copyObjectToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
			// 
			// deleteObjectToolStripMenuItem
			// 
			this.deleteObjectToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("deleteObjectToolStripMenuItem.Image")));
			this.deleteObjectToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.deleteObjectToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.deleteObjectToolStripMenuItem.Name = "deleteObjectToolStripMenuItem";
			this.deleteObjectToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
			this.deleteObjectToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
			this.deleteObjectToolStripMenuItem.Text = "Delete";
			this.deleteObjectToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new System.Drawing.Size(174, 6);
			// 
			// convertToPolylinesToolStripMenuItem
			// 
			this.convertToPolylinesToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.convertToPolylinesToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.convertToPolylinesToolStripMenuItem.Name = "convertToPolylinesToolStripMenuItem";
			this.convertToPolylinesToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
			this.convertToPolylinesToolStripMenuItem.Text = "Convert To Polyline";
			this.convertToPolylinesToolStripMenuItem.Click += new System.EventHandler(this.convertToPolylinesToolStripMenuItem_Click);
			// 
			// combineToolStripMenuItem
			// 
			this.combineToolStripMenuItem.Name = "combineToolStripMenuItem";
			this.combineToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
			this.combineToolStripMenuItem.Text = "Combine";
			this.combineToolStripMenuItem.Click += new System.EventHandler(this.combineToolStripMenuItem_Click);
			// 
			// removeFrameToolStripMenuItem
			// 
			this.removeFrameToolStripMenuItem.Name = "removeFrameToolStripMenuItem";
			this.removeFrameToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
			this.removeFrameToolStripMenuItem.Text = "Remove Frame";
			this.removeFrameToolStripMenuItem.Click += new System.EventHandler(this.removeFrameToolStripMenuItem_Click);
			// 
			// groupToolStripMenuItem
			// 
			this.groupToolStripMenuItem.Image = global::CalriNo.MarkerLib.NET.Properties.Resources.objectgroup;
			this.groupToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.groupToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.groupToolStripMenuItem.Name = "groupToolStripMenuItem";
			this.groupToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
			this.groupToolStripMenuItem.Text = "Group";
			this.groupToolStripMenuItem.Click += new System.EventHandler(this.groupToolStripMenuItem_Click);
			// 
			// ungroupToolStripMenuItem
			// 
			this.ungroupToolStripMenuItem.Name = "ungroupToolStripMenuItem";
			this.ungroupToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
			this.ungroupToolStripMenuItem.Text = "Ungroup";
			this.ungroupToolStripMenuItem.Click += new System.EventHandler(this.ungroupToolStripMenuItem_Click);
			// 
			// moveToLayerToolStripMenuItem
			// 
			this.moveToLayerToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("moveToLayerToolStripMenuItem.Image")));
			this.moveToLayerToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.moveToLayerToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.moveToLayerToolStripMenuItem.Name = "moveToLayerToolStripMenuItem";
			this.moveToLayerToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
			this.moveToLayerToolStripMenuItem.Text = "Move to Layer";
			this.moveToLayerToolStripMenuItem.Click += new System.EventHandler(this.moveToLayerToolStripMenuItem_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(174, 6);
			// 
			// saveProfileToolStripMenuItem
			// 
			this.saveProfileToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("saveProfileToolStripMenuItem.Image")));
			this.saveProfileToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.saveProfileToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.saveProfileToolStripMenuItem.Name = "saveProfileToolStripMenuItem";
			this.saveProfileToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
			this.saveProfileToolStripMenuItem.Text = "Save Profile";
			this.saveProfileToolStripMenuItem.Click += new System.EventHandler(this.saveProfileToolStripMenuItem_Click);
			// 
			// copyProfileToolStripMenuItem
			// 
			this.copyProfileToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("copyProfileToolStripMenuItem.Image")));
			this.copyProfileToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.copyProfileToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.copyProfileToolStripMenuItem.Name = "copyProfileToolStripMenuItem";
			this.copyProfileToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
			this.copyProfileToolStripMenuItem.Text = "Copy Profile";
			this.copyProfileToolStripMenuItem.Click += new System.EventHandler(this.copyProfileToolStripMenuItem_Click);
			// 
			// pasteProfileToolStripMenuItem
			// 
			this.pasteProfileToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("pasteProfileToolStripMenuItem.Image")));
			this.pasteProfileToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.pasteProfileToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.pasteProfileToolStripMenuItem.Name = "pasteProfileToolStripMenuItem";
			this.pasteProfileToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
			this.pasteProfileToolStripMenuItem.Text = "Paste Profile";
			this.pasteProfileToolStripMenuItem.Click += new System.EventHandler(this.pasteProfileToolStripMenuItem_Click);
			// 
			// toolStripMenuItem4
			// 
			this.toolStripMenuItem4.Name = "toolStripMenuItem4";
			this.toolStripMenuItem4.Size = new System.Drawing.Size(174, 6);
			// 
			// propertiesToolStripMenuItem
			// 
			this.propertiesToolStripMenuItem.Image = global::CalriNo.MarkerLib.NET.Properties.Resources.propertiesimage;
			this.propertiesToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.propertiesToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
			this.propertiesToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F2;
			this.propertiesToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
			this.propertiesToolStripMenuItem.Text = "Properties...";
			this.propertiesToolStripMenuItem.Click += new System.EventHandler(this.propertiesToolStripMenuItem_Click);
			// 
			// transformsToolStripMenuItem
			// 
			this.transformsToolStripMenuItem.Image = global::CalriNo.MarkerLib.NET.Properties.Resources.dimensionimage;
			this.transformsToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.transformsToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.transformsToolStripMenuItem.Name = "transformsToolStripMenuItem";
			this.transformsToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
			this.transformsToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
			this.transformsToolStripMenuItem.Text = "Transforms...";
			this.transformsToolStripMenuItem.Click += new System.EventHandler(this.transformsToolStripMenuItem_Click);
			// 
			// contextMenuStripVectorNodes
			// 
			this.contextMenuStripVectorNodes.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addLeadInToolStripMenuItem,
            this.addToolStripMenuItem,
            this.addInflectionToolStripMenuItem2,
            this.addLeadOutToolStripMenuItem,
            this.toolStripMenuItem7,
            this.copyToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.toolStripMenuItem3,
            this.selectPolylineToolStripMenuItem,
            this.toolStripMenuItem6,
            this.joinToolStripMenuItem,
            this.breakApartNodesToolStripMenuItem,
            this.breakOutNodesToolStripMenuItem,
            this.reverseCurveToolStripMenuItem,
            this.makeCoincidentToolStripMenuItem});
			this.contextMenuStripVectorNodes.Name = "contextMenuStripNodeEdit";
			this.contextMenuStripVectorNodes.Size = new System.Drawing.Size(182, 286);
			// 
			// addLeadInToolStripMenuItem
			// 
			this.addLeadInToolStripMenuItem.Image = global::CalriNo.MarkerLib.NET.Properties.Resources.addleadinnode;
			this.addLeadInToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.addLeadInToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.addLeadInToolStripMenuItem.Name = "addLeadInToolStripMenuItem";
			this.addLeadInToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
			this.addLeadInToolStripMenuItem.Text = "Add Lead-In";
			this.addLeadInToolStripMenuItem.Click += new System.EventHandler(this.addLeadInToolStripMenuItem_Click);
			// 
			// addToolStripMenuItem
			// 
			this.addToolStripMenuItem.Image = global::CalriNo.MarkerLib.NET.Properties.Resources.addnode;
			this.addToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.addToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.addToolStripMenuItem.Name = "addToolStripMenuItem";
			this.addToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
			this.addToolStripMenuItem.Text = "Add Vector Node";
			this.addToolStripMenuItem.Click += new System.EventHandler(this.addToolStripMenuItem_Click);
			// 
			// addInflectionToolStripMenuItem2
			// 
			this.addInflectionToolStripMenuItem2.Image = global::CalriNo.MarkerLib.NET.Properties.Resources.addinflection;
			this.addInflectionToolStripMenuItem2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.addInflectionToolStripMenuItem2.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.addInflectionToolStripMenuItem2.Name = "addInflectionToolStripMenuItem2";
			this.addInflectionToolStripMenuItem2.Size = new System.Drawing.Size(181, 22);
			this.addInflectionToolStripMenuItem2.Text = "Add Inflection Node";
			this.addInflectionToolStripMenuItem2.Click += new System.EventHandler(this.addInflectionToolStripMenuItem_Click);
			// 
			// addLeadOutToolStripMenuItem
			// 
			this.addLeadOutToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("addLeadOutToolStripMenuItem.Image")));
			this.addLeadOutToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.addLeadOutToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.addLeadOutToolStripMenuItem.Name = "addLeadOutToolStripMenuItem";
			this.addLeadOutToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
			this.addLeadOutToolStripMenuItem.Text = "Add Lead-Out";
			this.addLeadOutToolStripMenuItem.Click += new System.EventHandler(this.addLeadOutToolStripMenuItem_Click);
			// 
			// toolStripMenuItem7
			// 
			this.toolStripMenuItem7.Name = "toolStripMenuItem7";
			this.toolStripMenuItem7.Size = new System.Drawing.Size(178, 6);
			// 
			// copyToolStripMenuItem
			// 
			this.copyToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("copyToolStripMenuItem.Image")));
			this.copyToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.copyToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
			this.copyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control)));
			this.copyToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
			this.copyToolStripMenuItem.Text = "Copy";
			this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyNodesToolStripMenuItem_Click);
			// 
			// deleteToolStripMenuItem
			// 
			this.deleteToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("deleteToolStripMenuItem.Image")));
			this.deleteToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.deleteToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
			this.deleteToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
			this.deleteToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
			this.deleteToolStripMenuItem.Text = "Delete";
			this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
			// 
			// toolStripMenuItem3
			// 
			this.toolStripMenuItem3.Name = "toolStripMenuItem3";
			this.toolStripMenuItem3.Size = new System.Drawing.Size(178, 6);
			// 
			// selectPolylineToolStripMenuItem
			// 
			this.selectPolylineToolStripMenuItem.Name = "selectPolylineToolStripMenuItem";
			this.selectPolylineToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
			this.selectPolylineToolStripMenuItem.Text = "Select Polyline";
			this.selectPolylineToolStripMenuItem.Click += new System.EventHandler(this.selectPolylineToolStripMenuItem_Click);
			// 
			// toolStripMenuItem6
			// 
			this.toolStripMenuItem6.Name = "toolStripMenuItem6";
			this.toolStripMenuItem6.Size = new System.Drawing.Size(178, 6);
			// 
			// joinToolStripMenuItem
			// 
			this.joinToolStripMenuItem.Image = global::CalriNo.MarkerLib.NET.Properties.Resources.join;
			this.joinToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.joinToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.joinToolStripMenuItem.Name = "joinToolStripMenuItem";
			this.joinToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
			this.joinToolStripMenuItem.Text = "Join";
			this.joinToolStripMenuItem.Click += new System.EventHandler(this.joinToolStripMenuItem_Click);
			// 
			// breakApartNodesToolStripMenuItem
			// 
			this.breakApartNodesToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("breakApartNodesToolStripMenuItem.Image")));
			this.breakApartNodesToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.breakApartNodesToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.breakApartNodesToolStripMenuItem.Name = "breakApartNodesToolStripMenuItem";
			this.breakApartNodesToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
			this.breakApartNodesToolStripMenuItem.Text = "Break Apart";
			this.breakApartNodesToolStripMenuItem.Click += new System.EventHandler(this.breakApartToolStripMenuItem_Click);
			// 
			// breakOutNodesToolStripMenuItem
			// 
			this.breakOutNodesToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("breakOutNodesToolStripMenuItem.Image")));
			this.breakOutNodesToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.breakOutNodesToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.breakOutNodesToolStripMenuItem.Name = "breakOutNodesToolStripMenuItem";
			this.breakOutNodesToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
			this.breakOutNodesToolStripMenuItem.Text = "Break Out";
			this.breakOutNodesToolStripMenuItem.Click += new System.EventHandler(this.breakOutToolStripMenuItem_Click);
			// 
			// reverseCurveToolStripMenuItem
			// 
			this.reverseCurveToolStripMenuItem.Image = global::CalriNo.MarkerLib.NET.Properties.Resources.reverse;
			this.reverseCurveToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.reverseCurveToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.reverseCurveToolStripMenuItem.Name = "reverseCurveToolStripMenuItem";
			this.reverseCurveToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
			this.reverseCurveToolStripMenuItem.Text = "Reverse Order";
			this.reverseCurveToolStripMenuItem.Click += new System.EventHandler(this.reverseCurveToolStripMenuItem_Click);
			// 
			// makeCoincidentToolStripMenuItem
			// 
			this.makeCoincidentToolStripMenuItem.Image = global::CalriNo.MarkerLib.NET.Properties.Resources.coincident;
			this.makeCoincidentToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.makeCoincidentToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.makeCoincidentToolStripMenuItem.Name = "makeCoincidentToolStripMenuItem";
			this.makeCoincidentToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
			this.makeCoincidentToolStripMenuItem.Text = "Make Coincident";
			this.makeCoincidentToolStripMenuItem.Click += new System.EventHandler(this.makeCoincidentToolStripMenuItem_Click);
			// 
			// removeLeadInToolStripMenuItem
			// 
			this.removeLeadInToolStripMenuItem.Image = global::CalriNo.MarkerLib.NET.Properties.Resources.delete;
			this.removeLeadInToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.removeLeadInToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.removeLeadInToolStripMenuItem.Name = "removeLeadInToolStripMenuItem";
			this.removeLeadInToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
			this.removeLeadInToolStripMenuItem.Text = "Delete Lead-In";
			this.removeLeadInToolStripMenuItem.Click += new System.EventHandler(this.removeLeadInToolStripMenuItem_Click);
			// 
			// removeLeadOutToolStripMenuItem
			// 
			this.removeLeadOutToolStripMenuItem.Image = global::CalriNo.MarkerLib.NET.Properties.Resources.delete;
			this.removeLeadOutToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.removeLeadOutToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.removeLeadOutToolStripMenuItem.Name = "removeLeadOutToolStripMenuItem";
			this.removeLeadOutToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
			this.removeLeadOutToolStripMenuItem.Text = "Delete Lead-Out";
			this.removeLeadOutToolStripMenuItem.Click += new System.EventHandler(this.removeLeadOutToolStripMenuItem_Click);
			// 
			// contextMenuStripJob
			// 
			this.contextMenuStripJob.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pasteJobToolStripMenuItem,
            this.jobtoolStripSeparator6,
            this.runToolStripMenuItem,
            this.runRemotelyToolStripMenuItem,
            this.jobToolStripSeparator2,
            this.snapMarginsToolStripMenuItem,
            this.resetMarginsToolStripMenuItem,
            this.jobToolStripSeparator3,
            this.setNudgeToolStripMenuItem,
            this.jobToolStripSeparator5,
            this.saveToolStripMenuItem,
            this.saveToLaserSystemToolStripMenuItem,
            this.jobToolStripSeparator4,
            this.closeToolStripMenuItem});
			this.contextMenuStripJob.Name = "contextMenuStrip";
			this.contextMenuStripJob.Size = new System.Drawing.Size(195, 232);
			// 
			// pasteJobToolStripMenuItem
			// 
			this.pasteJobToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("pasteJobToolStripMenuItem.Image")));
			this.pasteJobToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.pasteJobToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.pasteJobToolStripMenuItem.Name = "pasteJobToolStripMenuItem";
			this.pasteJobToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.V | System.Windows.Forms.Keys.Control)));
			this.pasteJobToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
			this.pasteJobToolStripMenuItem.Text = "Paste";
			this.pasteJobToolStripMenuItem.Click += new System.EventHandler(this.pasteJobToolStripMenuItem_Click);
			// 
			// jobtoolStripSeparator6
			// 
			this.jobtoolStripSeparator6.Name = "jobtoolStripSeparator6";
			this.jobtoolStripSeparator6.Size = new System.Drawing.Size(191, 6);
			// 
			// runToolStripMenuItem
			// 
			this.runToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("runToolStripMenuItem.Image")));
			this.runToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.runToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.runToolStripMenuItem.Name = "runToolStripMenuItem";
			this.runToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F12;
			this.runToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
			this.runToolStripMenuItem.Text = "Run...";
			this.runToolStripMenuItem.Click += new System.EventHandler(this.runToolStripMenuItem_Click);
			// 
			// runRemotelyToolStripMenuItem
			// 
			this.runRemotelyToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.runRemotelyToolStripMenuItem.Name = "runRemotelyToolStripMenuItem";
			this.runRemotelyToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
			this.runRemotelyToolStripMenuItem.Text = "Run Remotely";
			this.runRemotelyToolStripMenuItem.Click += new System.EventHandler(this.runRemotelyToolStripMenuItem_Click);
			// 
			// jobToolStripSeparator2
			// 
			this.jobToolStripSeparator2.Name = "jobToolStripSeparator2";
			this.jobToolStripSeparator2.Size = new System.Drawing.Size(191, 6);
			// 
			// snapMarginsToolStripMenuItem
			// 
			this.snapMarginsToolStripMenuItem.Name = "snapMarginsToolStripMenuItem";
			this.snapMarginsToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
			this.snapMarginsToolStripMenuItem.Text = "Snap Margins";
			this.snapMarginsToolStripMenuItem.Click += new System.EventHandler(this.snapMarginsToolStripMenuItem_Click);
			// 
			// resetMarginsToolStripMenuItem
			// 
			this.resetMarginsToolStripMenuItem.Name = "resetMarginsToolStripMenuItem";
			this.resetMarginsToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
			this.resetMarginsToolStripMenuItem.Text = "Reset Margins";
			this.resetMarginsToolStripMenuItem.Click += new System.EventHandler(this.resetMarginsToolStripMenuItem_Click);
			// 
			// jobToolStripSeparator3
			// 
			this.jobToolStripSeparator3.Name = "jobToolStripSeparator3";
			this.jobToolStripSeparator3.Size = new System.Drawing.Size(191, 6);
			// 
			// setNudgeToolStripMenuItem
			// 
			this.setNudgeToolStripMenuItem.Name = "setNudgeToolStripMenuItem";
			this.setNudgeToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
			this.setNudgeToolStripMenuItem.Text = "Set Nudge...";
			this.setNudgeToolStripMenuItem.Click += new System.EventHandler(this.setNudgeToolStripMenuItem_Click);
			// 
			// jobToolStripSeparator5
			// 
			this.jobToolStripSeparator5.Name = "jobToolStripSeparator5";
			this.jobToolStripSeparator5.Size = new System.Drawing.Size(191, 6);
			// 
			// saveToolStripMenuItem
			// 
			this.saveToolStripMenuItem.Image = global::CalriNo.MarkerLib.NET.Properties.Resources.save;
			this.saveToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.saveToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
			this.saveToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control)));
			this.saveToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
			this.saveToolStripMenuItem.Text = "Save Job";
			this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
			// 
			// saveToLaserSystemToolStripMenuItem
			// 
			this.saveToLaserSystemToolStripMenuItem.Name = "saveToLaserSystemToolStripMenuItem";
			this.saveToLaserSystemToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
			this.saveToLaserSystemToolStripMenuItem.Text = "Save To Laser System...";
			this.saveToLaserSystemToolStripMenuItem.Click += new System.EventHandler(this.saveToLaserSystemToolStripMenuItem_Click);
			// 
			// jobToolStripSeparator4
			// 
			this.jobToolStripSeparator4.Name = "jobToolStripSeparator4";
			this.jobToolStripSeparator4.Size = new System.Drawing.Size(191, 6);
			// 
			// closeToolStripMenuItem
			// 
			this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
			this.closeToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
			this.closeToolStripMenuItem.Text = "Close";
			this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
			// 
			// contextMenuStripInflectionNodes
			// 
			this.contextMenuStripInflectionNodes.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addInflectionToolStripMenuItem,
            this.makeInflectionCoincidentToolStripMenuItem,
            this.toolStripMenuItem5,
            this.copyInflectionToolStripMenuItem,
            this.deleteInflectionToolStripMenuItem,
            this.removeLeadInToolStripMenuItem,
            this.removeLeadOutToolStripMenuItem});
			this.contextMenuStripInflectionNodes.Name = "contextMenuStripNodeEdit";
			this.contextMenuStripInflectionNodes.Size = new System.Drawing.Size(182, 142);
			// 
			// addInflectionToolStripMenuItem
			// 
			this.addInflectionToolStripMenuItem.Image = global::CalriNo.MarkerLib.NET.Properties.Resources.addinflection;
			this.addInflectionToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.addInflectionToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.addInflectionToolStripMenuItem.Name = "addInflectionToolStripMenuItem";
			this.addInflectionToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
			this.addInflectionToolStripMenuItem.Text = "Add Inflection Node";
			this.addInflectionToolStripMenuItem.Click += new System.EventHandler(this.addInflectionToolStripMenuItem_Click);
			// 
			// makeInflectionCoincidentToolStripMenuItem
			// 
			this.makeInflectionCoincidentToolStripMenuItem.Image = global::CalriNo.MarkerLib.NET.Properties.Resources.coincident;
			this.makeInflectionCoincidentToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.makeInflectionCoincidentToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.makeInflectionCoincidentToolStripMenuItem.Name = "makeInflectionCoincidentToolStripMenuItem";
			this.makeInflectionCoincidentToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
			this.makeInflectionCoincidentToolStripMenuItem.Text = "Make Coincident";
			this.makeInflectionCoincidentToolStripMenuItem.Click += new System.EventHandler(this.makeCoincidentToolStripMenuItem_Click);
			// 
			// toolStripMenuItem5
			// 
			this.toolStripMenuItem5.Name = "toolStripMenuItem5";
			this.toolStripMenuItem5.Size = new System.Drawing.Size(178, 6);
			// 
			// copyInflectionToolStripMenuItem
			// 
			this.copyInflectionToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("copyInflectionToolStripMenuItem.Image")));
			this.copyInflectionToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.copyInflectionToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.copyInflectionToolStripMenuItem.Name = "copyInflectionToolStripMenuItem";
			this.copyInflectionToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control)));
			this.copyInflectionToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
			this.copyInflectionToolStripMenuItem.Text = "Copy";
			this.copyInflectionToolStripMenuItem.Click += new System.EventHandler(this.copyNodesToolStripMenuItem_Click);
			// 
			// deleteInflectionToolStripMenuItem
			// 
			this.deleteInflectionToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("deleteInflectionToolStripMenuItem.Image")));
			this.deleteInflectionToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.deleteInflectionToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.deleteInflectionToolStripMenuItem.Name = "deleteInflectionToolStripMenuItem";
			this.deleteInflectionToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
			this.deleteInflectionToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
			this.deleteInflectionToolStripMenuItem.Text = "Delete";
			this.deleteInflectionToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
			// 
			// JobContainer
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.splitContainer);
			this.Name = "JobContainer";
			this.Size = new System.Drawing.Size(686, 272);
			this.splitContainer.Panel1.ResumeLayout(false);
			this.splitContainer.Panel1.PerformLayout();
			this.splitContainer.ResumeLayout(false);
			this.toolStripTop.ResumeLayout(false);
			this.toolStripTop.PerformLayout();
			this.contextMenuStripObject.ResumeLayout(false);
			this.contextMenuStripVectorNodes.ResumeLayout(false);
			this.contextMenuStripJob.ResumeLayout(false);
			this.contextMenuStripInflectionNodes.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.SplitContainer splitContainer;
		private System.Windows.Forms.ScrollableControl scrollableControl;
		private System.Windows.Forms.ToolStrip toolStripTop;
		private System.Windows.Forms.ToolStripButton toolStripButtonShowJumps;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripButton toolStripButtonShowDirection;
		private System.Windows.Forms.ContextMenuStrip contextMenuStripObject;
		private System.Windows.Forms.ToolStripMenuItem quickMarkToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem previewMarkToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator67;
		private System.Windows.Forms.ToolStripMenuItem cutToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem copyObjectToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem moveToLayerToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem convertToPolylinesToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem combineToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem groupToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem saveProfileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem copyProfileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem pasteProfileToolStripMenuItem;
		private System.Windows.Forms.ContextMenuStrip contextMenuStripVectorNodes;
		private System.Windows.Forms.ToolStripMenuItem addToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
		private System.Windows.Forms.ToolStripMenuItem joinToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem breakApartNodesToolStripMenuItem;
		private System.Windows.Forms.ContextMenuStrip contextMenuStripJob;
		private System.Windows.Forms.ToolStripMenuItem pasteJobToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator jobtoolStripSeparator6;
		private System.Windows.Forms.ToolStripMenuItem runToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem runRemotelyToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem deleteObjectToolStripMenuItem;
		private System.Windows.Forms.ToolStripButton toolStripButtonShowColors;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem makeCoincidentToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem reverseCurveToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem removeFrameToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem ungroupToolStripMenuItem;
		private System.Windows.Forms.ToolStripButton toolStripButtonArrayPreview;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
		private System.Windows.Forms.ToolStripMenuItem propertiesToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem transformsToolStripMenuItem;
		private ToolStripSeparator jobToolStripSeparator2;
		private ToolStripMenuItem snapMarginsToolStripMenuItem;
		private ToolStripSeparator jobToolStripSeparator3;
		private ToolStripMenuItem saveToolStripMenuItem;
		private ToolStripMenuItem saveToLaserSystemToolStripMenuItem;
		private ToolStripSeparator jobToolStripSeparator4;
		private ToolStripMenuItem closeToolStripMenuItem;
		private ToolStripMenuItem resetMarginsToolStripMenuItem;
		private ToolStripMenuItem setNudgeToolStripMenuItem;
		private ToolStripSeparator jobToolStripSeparator5;
		private ToolStripMenuItem breakOutNodesToolStripMenuItem;
		private ContextMenuStrip contextMenuStripInflectionNodes;
		private ToolStripMenuItem addInflectionToolStripMenuItem;
		private ToolStripMenuItem addInflectionToolStripMenuItem2;
		private ToolStripMenuItem copyInflectionToolStripMenuItem;
		private ToolStripMenuItem deleteInflectionToolStripMenuItem;
		private ToolStripSeparator toolStripMenuItem5;
		private ToolStripMenuItem selectPolylineToolStripMenuItem;
		private ToolStripSeparator toolStripMenuItem6;
		private ToolStripMenuItem addLeadInToolStripMenuItem;
		private ToolStripMenuItem addLeadOutToolStripMenuItem;
		private ToolStripMenuItem removeLeadInToolStripMenuItem;
		private ToolStripMenuItem removeLeadOutToolStripMenuItem;
		private ToolStripSeparator toolStripMenuItem7;
		private ToolStripMenuItem makeInflectionCoincidentToolStripMenuItem;
		private ToolStripLabel toolStringLabelNodeScale;
		private ToolStripTextBox nodeScaleTextBox;
		private ToolStripTrackBarItem nodeScaleBar;
		private ToolStripSeparator toolStripSeparator6;




	}
}
