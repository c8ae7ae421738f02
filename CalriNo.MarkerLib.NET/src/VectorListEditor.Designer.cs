namespace CalriNo.MarkerLib.NET
{
  using CalriNo.LocalizedStrings;

  partial class VectorListEditor : global::System.Windows.Forms.UserControl
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private global::System.ComponentModel.IContainer components = null;

    #region Component Designer generated code

    private void InitializeComponent()
    {
      this.components = new global::System.ComponentModel.Container();
      global::System.ComponentModel.ComponentResourceManager resources = 
        new global::System.ComponentModel.ComponentResourceManager(typeof(VectorListEditor));
      this.scrollableControl = new System.Windows.Forms.ScrollableControl();
      this.toolStripLeft = new System.Windows.Forms.ToolStrip();
      this.toolStripButtonArrow = new System.Windows.Forms.ToolStripButton();
      this.toolStripButtonNodeEdit = new System.Windows.Forms.ToolStripButton();
      this.toolStripButtonPan = new System.Windows.Forms.ToolStripButton();
      this.toolStripButtonZoomIn = new System.Windows.Forms.ToolStripButton();
      this.toolStripButtonZoomOut = new System.Windows.Forms.ToolStripButton();
      this.toolStripButtonZoomObjects = new System.Windows.Forms.ToolStripButton();
      this.toolStripButtonZoomSelection = new System.Windows.Forms.ToolStripButton();
      this.toolStripButtonZoomFull = new System.Windows.Forms.ToolStripButton();
      this.toolStripTop = new System.Windows.Forms.ToolStrip();
      this.toolStripButtonUndo = new System.Windows.Forms.ToolStripButton();
      this.toolStripButtonShowColors = new System.Windows.Forms.ToolStripButton();
      this.toolStripButtonShowJumps = new System.Windows.Forms.ToolStripButton();
      this.toolStripButtonShowDirection = new System.Windows.Forms.ToolStripButton();
      this.contextMenuStripNodeEdit = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.copyNodesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.pasteNodesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
      this.joinToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.breakApartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.reverseCurveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.makeCoincidentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripLeft.SuspendLayout();
      this.toolStripTop.SuspendLayout();
      this.contextMenuStripNodeEdit.SuspendLayout();
      this.SuspendLayout();
      // 
      // scrollableControl
      // 
      this.scrollableControl.AllowDrop = true;
      this.scrollableControl.BackColor = global::System.Drawing.Color.White;
      this.scrollableControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.scrollableControl.Location = new System.Drawing.Point(25, 25);
      this.scrollableControl.Name = "scrollableControl";
      this.scrollableControl.Size = new System.Drawing.Size(346, 208);
      this.scrollableControl.TabIndex = 18;
      this.scrollableControl.Paint += new System.Windows.Forms.PaintEventHandler(this.scrollableControl_Paint);
      this.scrollableControl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.scrollableControl_MouseMove);
      this.scrollableControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.scrollableControl_MouseDown);
      this.scrollableControl.Resize += new System.EventHandler(this.scrollableControl_Resize);
      this.scrollableControl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.scrollableControl_MouseUp);
      this.scrollableControl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.scrollableControl_KeyDown);
      // 
      // toolStripLeft
      // 
      this.toolStripLeft.AutoSize = false;
      this.toolStripLeft.Dock = System.Windows.Forms.DockStyle.Left;
      this.toolStripLeft.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      this.toolStripLeft.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonArrow,
            this.toolStripButtonNodeEdit,
            this.toolStripButtonPan,
            this.toolStripButtonZoomIn,
            this.toolStripButtonZoomOut,
            this.toolStripButtonZoomObjects,
            this.toolStripButtonZoomSelection,
            this.toolStripButtonZoomFull});
      this.toolStripLeft.Location = new System.Drawing.Point(0, 25);
      this.toolStripLeft.Name = "toolStripLeft";
      this.toolStripLeft.Size = new System.Drawing.Size(25, 208);
      this.toolStripLeft.TabIndex = 20;
      // 
      // toolStripButtonArrow
      // 
      this.toolStripButtonArrow.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.toolStripButtonArrow.Image = global::CalriNo.MarkerLib.NET.Properties.Resources.arrowbtn;
      this.toolStripButtonArrow.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.toolStripButtonArrow.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.toolStripButtonArrow.Name = "toolStripButtonArrow";
      this.toolStripButtonArrow.Size = new System.Drawing.Size(23, 20);
      this.toolStripButtonArrow.Click += new System.EventHandler(this.toolStripButtonPointerState_Click);
      // 
      // toolStripButtonNodeEdit
      // 
      this.toolStripButtonNodeEdit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.toolStripButtonNodeEdit.Image = global::CalriNo.MarkerLib.NET.Properties.Resources.nodeedit;
      this.toolStripButtonNodeEdit.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.toolStripButtonNodeEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.toolStripButtonNodeEdit.Name = "toolStripButtonNodeEdit";
      this.toolStripButtonNodeEdit.Size = new System.Drawing.Size(23, 20);
      this.toolStripButtonNodeEdit.Click += new System.EventHandler(this.toolStripButtonPointerState_Click);
      // 
      // toolStripButtonPan
      // 
      this.toolStripButtonPan.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.toolStripButtonPan.Image = global::CalriNo.MarkerLib.NET.Properties.Resources.handbmp;
      this.toolStripButtonPan.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.toolStripButtonPan.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.toolStripButtonPan.Name = "toolStripButtonPan";
      this.toolStripButtonPan.Size = new System.Drawing.Size(23, 20);
      this.toolStripButtonPan.Click += new System.EventHandler(this.toolStripButtonPointerState_Click);
      // 
      // toolStripButtonZoomIn
      // 
      this.toolStripButtonZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.toolStripButtonZoomIn.Image = global::CalriNo.MarkerLib.NET.Properties.Resources.zoominbtn;
      this.toolStripButtonZoomIn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.toolStripButtonZoomIn.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.toolStripButtonZoomIn.Name = "toolStripButtonZoomIn";
      this.toolStripButtonZoomIn.Size = new System.Drawing.Size(23, 19);
      this.toolStripButtonZoomIn.Click += new System.EventHandler(this.toolStripButtonPointerState_Click);
      // 
      // toolStripButtonZoomOut
      // 
      this.toolStripButtonZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.toolStripButtonZoomOut.Image = global::CalriNo.MarkerLib.NET.Properties.Resources.zoomoutbtn;
      this.toolStripButtonZoomOut.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.toolStripButtonZoomOut.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.toolStripButtonZoomOut.Name = "toolStripButtonZoomOut";
      this.toolStripButtonZoomOut.Size = new System.Drawing.Size(23, 19);
      this.toolStripButtonZoomOut.Click += new System.EventHandler(this.toolStripButtonPointerState_Click);
      // 
      // toolStripButtonZoomObjects
      // 
      this.toolStripButtonZoomObjects.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.toolStripButtonZoomObjects.Image = global::CalriNo.MarkerLib.NET.Properties.Resources.zoomobjects;
      this.toolStripButtonZoomObjects.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.toolStripButtonZoomObjects.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.toolStripButtonZoomObjects.Name = "toolStripButtonZoomObjects";
      this.toolStripButtonZoomObjects.Size = new System.Drawing.Size(23, 20);
      this.toolStripButtonZoomObjects.Click += new System.EventHandler(this.toolStripButtonPointerState_Click);
      // 
      // toolStripButtonZoomSelection
      // 
      this.toolStripButtonZoomSelection.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.toolStripButtonZoomSelection.Image = global::CalriNo.MarkerLib.NET.Properties.Resources.zoomselection;
      this.toolStripButtonZoomSelection.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.toolStripButtonZoomSelection.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.toolStripButtonZoomSelection.Name = "toolStripButtonZoomSelection";
      this.toolStripButtonZoomSelection.Size = new System.Drawing.Size(23, 20);
      this.toolStripButtonZoomSelection.Click += new System.EventHandler(this.toolStripButtonPointerState_Click);
      // 
      // toolStripButtonZoomFull
      // 
      this.toolStripButtonZoomFull.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.toolStripButtonZoomFull.Image = global::CalriNo.MarkerLib.NET.Properties.Resources.zoomfull;
      this.toolStripButtonZoomFull.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.toolStripButtonZoomFull.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.toolStripButtonZoomFull.Name = "toolStripButtonZoomFull";
      this.toolStripButtonZoomFull.Size = new System.Drawing.Size(23, 20);
      this.toolStripButtonZoomFull.Click += new System.EventHandler(this.toolStripButtonPointerState_Click);
      // 
      // toolStripTop
      // 
      this.toolStripTop.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      this.toolStripTop.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonUndo,
            this.toolStripButtonShowColors,
            this.toolStripButtonShowJumps,
            this.toolStripButtonShowDirection});
      this.toolStripTop.Location = new System.Drawing.Point(0, 0);
      this.toolStripTop.Name = "toolStripTop";
      this.toolStripTop.Size = new System.Drawing.Size(371, 25);
      this.toolStripTop.TabIndex = 17;
      this.toolStripTop.Text = "toolStrip1";
      // 
      // toolStripButtonUndo
      // 
      this.toolStripButtonUndo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.toolStripButtonUndo.Enabled = false;
      this.toolStripButtonUndo.Image = global::CalriNo.MarkerLib.NET.Properties.Resources.undobtn;
      this.toolStripButtonUndo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.toolStripButtonUndo.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.toolStripButtonUndo.Name = "toolStripButtonUndo";
      this.toolStripButtonUndo.Size = new System.Drawing.Size(23, 22);
      this.toolStripButtonUndo.Click += new System.EventHandler(this.toolStripButtonUndo_Click);
      // 
      // toolStripButtonShowColors
      // 
      this.toolStripButtonShowColors.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.toolStripButtonShowColors.Image = ((global::System.Drawing.Image)(resources.GetObject("toolStripButtonShowColors.Image")));
      this.toolStripButtonShowColors.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.toolStripButtonShowColors.Name = "toolStripButtonShowColors";
      this.toolStripButtonShowColors.Size = new System.Drawing.Size(77, 22);
      this.toolStripButtonShowColors.Text = "Show Colors";
      this.toolStripButtonShowColors.Click += new System.EventHandler(this.toolStripButtonShowColors_Click);
      // 
      // toolStripButtonShowJumps
      // 
      this.toolStripButtonShowJumps.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.toolStripButtonShowJumps.Image = ((global::System.Drawing.Image)(resources.GetObject("toolStripButtonShowJumps.Image")));
      this.toolStripButtonShowJumps.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.toolStripButtonShowJumps.Name = "toolStripButtonShowJumps";
      this.toolStripButtonShowJumps.Size = new System.Drawing.Size(77, 22);
      this.toolStripButtonShowJumps.Text = "Show Jumps";
      this.toolStripButtonShowJumps.Click += new System.EventHandler(this.toolStripButtonShowJumps_Click);
      // 
      // toolStripButtonShowDirection
      // 
      this.toolStripButtonShowDirection.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.toolStripButtonShowDirection.Image = ((global::System.Drawing.Image)(resources.GetObject("toolStripButtonShowDirection.Image")));
      this.toolStripButtonShowDirection.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.toolStripButtonShowDirection.Name = "toolStripButtonShowDirection";
      this.toolStripButtonShowDirection.Size = new System.Drawing.Size(91, 22);
      this.toolStripButtonShowDirection.Text = "Show Direction";
      this.toolStripButtonShowDirection.Click += new System.EventHandler(this.toolStripButtonShowDirection_Click);
      // 
      // contextMenuStripNodeEdit
      // 
      this.contextMenuStripNodeEdit.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addToolStripMenuItem,
            this.copyNodesToolStripMenuItem,
            this.pasteNodesToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.toolStripMenuItem3,
            this.joinToolStripMenuItem,
            this.breakApartToolStripMenuItem,
            this.reverseCurveToolStripMenuItem,
            this.makeCoincidentToolStripMenuItem});
      this.contextMenuStripNodeEdit.Name = "contextMenuStripNodeEdit";
      this.contextMenuStripNodeEdit.Size = new System.Drawing.Size(165, 208);
      // 
      // addToolStripMenuItem
      // 
      this.addToolStripMenuItem.Image = global::CalriNo.MarkerLib.NET.Properties.Resources.addnode;
      this.addToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.addToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.addToolStripMenuItem.Name = "addToolStripMenuItem";
      this.addToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
      this.addToolStripMenuItem.Text = "Add";
      this.addToolStripMenuItem.Click += new System.EventHandler(this.addToolStripMenuItem_Click);
      // 
      // copyNodesToolStripMenuItem
      // 
      this.copyNodesToolStripMenuItem.Image = global::CalriNo.MarkerLib.NET.Properties.Resources.copyimage;
      this.copyNodesToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.copyNodesToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.copyNodesToolStripMenuItem.Name = "copyNodesToolStripMenuItem";
      this.copyNodesToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
      this.copyNodesToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
      this.copyNodesToolStripMenuItem.Text = "Copy";
      this.copyNodesToolStripMenuItem.Click += new System.EventHandler(this.copyNodesToolStripMenuItem_Click);
      // 
      // pasteNodesToolStripMenuItem
      // 
      this.pasteNodesToolStripMenuItem.Image = global::CalriNo.MarkerLib.NET.Properties.Resources.paste;
      this.pasteNodesToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.pasteNodesToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.pasteNodesToolStripMenuItem.Name = "pasteNodesToolStripMenuItem";
      this.pasteNodesToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
      this.pasteNodesToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
      this.pasteNodesToolStripMenuItem.Text = "Paste";
      this.pasteNodesToolStripMenuItem.Click += new System.EventHandler(this.pasteJobToolStripMenuItem_Click);
      // 
      // deleteToolStripMenuItem
      // 
      this.deleteToolStripMenuItem.Image = global::CalriNo.MarkerLib.NET.Properties.Resources.delete;
      this.deleteToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.deleteToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
      this.deleteToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
      this.deleteToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
      this.deleteToolStripMenuItem.Text = "Delete";
      this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
      // 
      // toolStripMenuItem3
      // 
      this.toolStripMenuItem3.Name = "toolStripMenuItem3";
      this.toolStripMenuItem3.Size = new System.Drawing.Size(161, 6);
      // 
      // joinToolStripMenuItem
      // 
      this.joinToolStripMenuItem.Image = global::CalriNo.MarkerLib.NET.Properties.Resources.join;
      this.joinToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.joinToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.joinToolStripMenuItem.Name = "joinToolStripMenuItem";
      this.joinToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
      this.joinToolStripMenuItem.Text = "Join";
      this.joinToolStripMenuItem.Click += new System.EventHandler(this.joinToolStripMenuItem_Click);
      // 
      // breakApartToolStripMenuItem
      // 
      this.breakApartToolStripMenuItem.Image = global::CalriNo.MarkerLib.NET.Properties.Resources.breakapart;
      this.breakApartToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.breakApartToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.breakApartToolStripMenuItem.Name = "breakApartToolStripMenuItem";
      this.breakApartToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
      this.breakApartToolStripMenuItem.Text = "Break Apart";
      this.breakApartToolStripMenuItem.Click += new System.EventHandler(this.breakApartToolStripMenuItem_Click);
      // 
      // reverseCurveToolStripMenuItem
      // 
      this.reverseCurveToolStripMenuItem.Name = "reverseCurveToolStripMenuItem";
      this.reverseCurveToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
      this.reverseCurveToolStripMenuItem.Text = "Reverse Curve";
      this.reverseCurveToolStripMenuItem.Click += new System.EventHandler(this.reverseCurveToolStripMenuItem_Click);
      // 
      // makeCoincidentToolStripMenuItem
      // 
      this.makeCoincidentToolStripMenuItem.Name = "makeCoincidentToolStripMenuItem";
      this.makeCoincidentToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
      this.makeCoincidentToolStripMenuItem.Text = "Make Coincident";
      this.makeCoincidentToolStripMenuItem.Click += new System.EventHandler(this.makeCoincidentToolStripMenuItem_Click);
      // 
      // VectorListEditor
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
      this.Controls.Add(this.scrollableControl);
      this.Controls.Add(this.toolStripLeft);
      this.Controls.Add(this.toolStripTop);
      this.MinimumSize = new System.Drawing.Size(300, 225);
      this.Name = "VectorListEditor";
      this.Size = new System.Drawing.Size(371, 233);
      this.Click += new System.EventHandler(this.toolStripButtonPointerState_Click);
      this.toolStripLeft.ResumeLayout(false);
      this.toolStripLeft.PerformLayout();
      this.toolStripTop.ResumeLayout(false);
      this.toolStripTop.PerformLayout();
      this.contextMenuStripNodeEdit.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private System.Windows.Forms.ScrollableControl scrollableControl;
    private System.Windows.Forms.ToolStrip toolStripLeft;
    private System.Windows.Forms.ToolStripButton toolStripButtonPan;
    private System.Windows.Forms.ToolStripButton toolStripButtonZoomIn;
    private System.Windows.Forms.ToolStripButton toolStripButtonZoomOut;
    private System.Windows.Forms.ToolStripButton toolStripButtonZoomFull;
    private System.Windows.Forms.ToolStrip toolStripTop;
    private System.Windows.Forms.ToolStripButton toolStripButtonShowJumps;
    private System.Windows.Forms.ToolStripButton toolStripButtonShowDirection;
    private System.Windows.Forms.ToolStripButton toolStripButtonNodeEdit;
    private System.Windows.Forms.ToolStripButton toolStripButtonArrow;
    private System.Windows.Forms.ToolStripButton toolStripButtonZoomObjects;
    private System.Windows.Forms.ToolStripButton toolStripButtonZoomSelection;
    private System.Windows.Forms.ContextMenuStrip contextMenuStripNodeEdit;
    private System.Windows.Forms.ToolStripMenuItem addToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
    private System.Windows.Forms.ToolStripMenuItem joinToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem breakApartToolStripMenuItem;
    private System.Windows.Forms.ToolStripButton toolStripButtonShowColors;
    private System.Windows.Forms.ToolStripMenuItem copyNodesToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem pasteNodesToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem makeCoincidentToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem reverseCurveToolStripMenuItem;
    private System.Windows.Forms.ToolStripButton toolStripButtonUndo;

    #endregion
  }

}
