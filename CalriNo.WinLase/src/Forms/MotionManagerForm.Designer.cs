namespace CalriNo.WinLase.Forms
{
   internal partial class MotionManagerForm : WeifenLuo.WinFormsUI.Docking.DockContent
   {
      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;

      #region Component Designer generated code

      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         this.dockFormsContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
         this.floatingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.motionManager = new CalriNo.MarkerLib.NET.MotionManager();
         this.dockFormsContextMenuStrip.SuspendLayout();
         this.SuspendLayout();
         //
         // dockFormsContextMenuStrip
         //
         this.dockFormsContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.floatingToolStripMenuItem,
            this.closeToolStripMenuItem});
         this.dockFormsContextMenuStrip.Name = "dockFormsContextMenuStrip";
         this.dockFormsContextMenuStrip.Size = new System.Drawing.Size(104, 48);
         //
         // floatingToolStripMenuItem
         //
         this.floatingToolStripMenuItem.Name = "floatingToolStripMenuItem";
         this.floatingToolStripMenuItem.Size = new System.Drawing.Size(103, 22);
         this.floatingToolStripMenuItem.Text = "Float";
         this.floatingToolStripMenuItem.Click += new System.EventHandler(this.floatingToolStripMenuItem_Click);
         //
         // closeToolStripMenuItem
         //
         this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
         this.closeToolStripMenuItem.Size = new System.Drawing.Size(103, 22);
         this.closeToolStripMenuItem.Text = "Close";
         this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
         //
         // motionManager
         //
         this.motionManager.Dock = System.Windows.Forms.DockStyle.Fill;
         this.motionManager.Location = new System.Drawing.Point(0, 0);
         this.motionManager.Name = "motionManager";
         this.motionManager.Size = new System.Drawing.Size(292, 266);
         this.motionManager.TabIndex = 1;
         //
         // MotionManagerForm
         //
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.ClientSize = new System.Drawing.Size(292, 266);
         this.Controls.Add(this.motionManager);
         this.DoubleBuffered = true;
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
         this.Name = "MotionManagerForm";
         this.TabPageContextMenuStrip = this.dockFormsContextMenuStrip;
         this.TabText = "Motion Manager";
         this.Text = "Motion Manager";
         this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MotionManagerForm_FormClosed);
         this.dockFormsContextMenuStrip.ResumeLayout(false);
         this.ResumeLayout(false);

      }

      #endregion

      private System.Windows.Forms.ContextMenuStrip dockFormsContextMenuStrip;
      private System.Windows.Forms.ToolStripMenuItem floatingToolStripMenuItem;
      private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
      private CalriNo.MarkerLib.NET.MotionManager motionManager;
   }
}
