using CalriNo.MarkerLib.NET;

namespace CalriNo.WinLase.Forms
{
	partial class UserOutWatchForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ContextMenuStrip dockFormsContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem floatingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;

        UserOutWatch userOutWatch;

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserOutWatchForm));
            this.dockFormsContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.floatingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.userOutWatch = new CalriNo.MarkerLib.NET.UserOutWatch();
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
            // userOutWatch
            // 
            this.userOutWatch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.userOutWatch.Location = new System.Drawing.Point(0, 0);
            this.userOutWatch.Name = "userOutWatch";
            this.userOutWatch.Size = new System.Drawing.Size(377, 305);
            this.userOutWatch.TabIndex = 1;
            // 
            // UserOutWatchForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(377, 305);
            this.Controls.Add(this.userOutWatch);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "UserOutWatchForm";
            this.TabPageContextMenuStrip = dockFormsContextMenuStrip;
            this.TabText = "IO Port Status";
            this.Text = "IO Port Status";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.IOPortsForm_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.IOPortsForm_FormClosing);
            this.dockFormsContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
