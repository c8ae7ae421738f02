namespace CalriNo.WinLase.Forms
{
    partial class JobExplorerForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private CalriNo.MarkerLib.NET.JobExplorer jobExplorer;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripJobFile;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveJobToLaserSystemToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeAllButThisToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip dockFormsContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem floatingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JobExplorerForm));
            this.jobExplorer = new CalriNo.MarkerLib.NET.JobExplorer();
            this.contextMenuStripJobFile = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveJobToLaserSystemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeAllButThisToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dockFormsContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.floatingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripJobFile.SuspendLayout();
            this.dockFormsContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // jobExplorer
            // 
            this.jobExplorer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.jobExplorer.Location = new System.Drawing.Point(0, 0);
            this.jobExplorer.Name = "jobExplorer";
            this.jobExplorer.Size = new System.Drawing.Size(371, 291);
            this.jobExplorer.TabIndex = 0;
            this.jobExplorer.PreviewMarkItemClick += new CalriNo.MarkerLib.NET.JobExplorer.ContextMenuEventHandler(this.jobExplorer_PreviewMarkItemClick);
            this.jobExplorer.RunItemClick += new CalriNo.MarkerLib.NET.JobExplorer.ContextMenuEventHandler(this.jobExplorer_RunItemClick);
            this.jobExplorer.RunRemotelyItemClick += new CalriNo.MarkerLib.NET.JobExplorer.ContextMenuEventHandler(this.jobExplorer_RunRemotelyItemClick);
            this.jobExplorer.QuickMarkItemClick += new CalriNo.MarkerLib.NET.JobExplorer.ContextMenuEventHandler(this.jobExplorer_QuickMarkItemClick);
            this.jobExplorer.TransformsItemClick += new CalriNo.MarkerLib.NET.JobExplorer.ContextMenuEventHandler(this.jobExplorer_TransformsItemClick);
            this.jobExplorer.PropertiesItemClick += new CalriNo.MarkerLib.NET.JobExplorer.ContextMenuEventHandler(this.jobExplorer_PropertiesItemClick);
            // 
            // contextMenuStripJobFile
            // 
            this.contextMenuStripJobFile.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveToolStripMenuItem,
            this.saveJobToLaserSystemToolStripMenuItem,
            this.toolStripSeparator1,
            this.closeToolStripMenuItem,
            this.closeAllButThisToolStripMenuItem});
            this.contextMenuStripJobFile.Name = "contextMenuStrip";
            this.contextMenuStripJobFile.Size = new System.Drawing.Size(196, 98);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Image = global::CalriNo.WinLase.Properties.Resources.save;
            this.saveToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.saveToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
            this.saveToolStripMenuItem.Text = "Save";
            // 
            // saveJobToLaserSystemToolStripMenuItem
            // 
            this.saveJobToLaserSystemToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.saveJobToLaserSystemToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.saveJobToLaserSystemToolStripMenuItem.Name = "saveJobToLaserSystemToolStripMenuItem";
            this.saveJobToLaserSystemToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
            this.saveJobToLaserSystemToolStripMenuItem.Text = "Save To Laser System...";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(192, 6);
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.closeToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
            this.closeToolStripMenuItem.Text = "Close";
            // 
            // closeAllButThisToolStripMenuItem
            // 
            this.closeAllButThisToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.closeAllButThisToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.closeAllButThisToolStripMenuItem.Name = "closeAllButThisToolStripMenuItem";
            this.closeAllButThisToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
            this.closeAllButThisToolStripMenuItem.Text = "Close All But This";
            // 
            // dockFormsContextMenuStrip
            // 
            this.dockFormsContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.floatingToolStripMenuItem,
            this.toolStripMenuItem1});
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
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(103, 22);
            this.toolStripMenuItem1.Text = "Close";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
            // 
            // JobExplorerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(371, 291);
            this.Controls.Add(this.jobExplorer);
            this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)(((((WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom)));
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "JobExplorerForm";
            this.TabPageContextMenuStrip = dockFormsContextMenuStrip;
            this.TabText = "Job Explorer";
            this.Text = "Job Explorer";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.JobExplorerForm_FormClosed);
            this.contextMenuStripJobFile.ResumeLayout(false);
            this.dockFormsContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion


    }
}
