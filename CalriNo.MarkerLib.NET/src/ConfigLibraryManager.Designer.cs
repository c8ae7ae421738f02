namespace CalriNo.MarkerLib.NET
{
  partial class ConfigLibraryManager
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.buttonImport = new System.Windows.Forms.Button();
      this.buttonRemove = new System.Windows.Forms.Button();
      this.treeView = new System.Windows.Forms.TreeView();
      this.imageList = new System.Windows.Forms.ImageList(this.components);
      this.buttonEdit = new System.Windows.Forms.Button();
      this.buttonNew = new System.Windows.Forms.Button();
      this.buttonCopy = new System.Windows.Forms.Button();
      this.buttonExport = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // buttonImport
      // 
      this.buttonImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonImport.Enabled = false;
      this.buttonImport.Location = new System.Drawing.Point(352, 0);
      this.buttonImport.Name = "buttonImport";
      this.buttonImport.Size = new System.Drawing.Size(88, 26);
      this.buttonImport.TabIndex = 13;
      this.buttonImport.Text = "Import...";
      this.buttonImport.UseVisualStyleBackColor = true;
      this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
      // 
      // buttonRemove
      // 
      this.buttonRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonRemove.Enabled = false;
      this.buttonRemove.Location = new System.Drawing.Point(352, 160);
      this.buttonRemove.Name = "buttonRemove";
      this.buttonRemove.Size = new System.Drawing.Size(88, 26);
      this.buttonRemove.TabIndex = 12;
      this.buttonRemove.Text = "Remove";
      this.buttonRemove.UseVisualStyleBackColor = true;
      this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
      // 
      // treeView
      // 
      this.treeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.treeView.HideSelection = false;
      this.treeView.ImageIndex = 0;
      this.treeView.ImageList = this.imageList;
      this.treeView.Location = new System.Drawing.Point(0, 0);
      this.treeView.Name = "treeView";
      this.treeView.SelectedImageIndex = 0;
      this.treeView.ShowLines = false;
      this.treeView.ShowPlusMinus = false;
      this.treeView.ShowRootLines = false;
      this.treeView.Size = new System.Drawing.Size(346, 277);
      this.treeView.TabIndex = 15;
      this.treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterSelect);
      // 
      // imageList
      // 
      this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
      this.imageList.ImageSize = new System.Drawing.Size(16, 16);
      this.imageList.TransparentColor = System.Drawing.Color.Magenta;
      // 
      // buttonEdit
      // 
      this.buttonEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonEdit.Enabled = false;
      this.buttonEdit.Location = new System.Drawing.Point(352, 64);
      this.buttonEdit.Name = "buttonEdit";
      this.buttonEdit.Size = new System.Drawing.Size(88, 26);
      this.buttonEdit.TabIndex = 17;
      this.buttonEdit.Text = "Properties...";
      this.buttonEdit.UseVisualStyleBackColor = true;
      this.buttonEdit.Click += new System.EventHandler(this.buttonEdit_Click);
      // 
      // buttonNew
      // 
      this.buttonNew.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonNew.Enabled = false;
      this.buttonNew.Location = new System.Drawing.Point(352, 32);
      this.buttonNew.Name = "buttonNew";
      this.buttonNew.Size = new System.Drawing.Size(88, 26);
      this.buttonNew.TabIndex = 18;
      this.buttonNew.Text = "New...";
      this.buttonNew.UseVisualStyleBackColor = true;
      this.buttonNew.Click += new System.EventHandler(this.buttonNew_Click);
      // 
      // buttonCopy
      // 
      this.buttonCopy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonCopy.Enabled = false;
      this.buttonCopy.Location = new System.Drawing.Point(352, 96);
      this.buttonCopy.Name = "buttonCopy";
      this.buttonCopy.Size = new System.Drawing.Size(88, 26);
      this.buttonCopy.TabIndex = 19;
      this.buttonCopy.Text = "Copy...";
      this.buttonCopy.UseVisualStyleBackColor = true;
      this.buttonCopy.Click += new System.EventHandler(this.buttonCopy_Click);
      // 
      // buttonExport
      // 
      this.buttonExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonExport.Enabled = false;
      this.buttonExport.Location = new System.Drawing.Point(352, 128);
      this.buttonExport.Name = "buttonExport";
      this.buttonExport.Size = new System.Drawing.Size(88, 26);
      this.buttonExport.TabIndex = 20;
      this.buttonExport.Text = "Export...";
      this.buttonExport.UseVisualStyleBackColor = true;
      this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
      // 
      // ConfigLibraryManager
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
      this.Controls.Add(this.buttonExport);
      this.Controls.Add(this.buttonCopy);
      this.Controls.Add(this.buttonNew);
      this.Controls.Add(this.buttonEdit);
      this.Controls.Add(this.treeView);
      this.Controls.Add(this.buttonImport);
      this.Controls.Add(this.buttonRemove);
      this.Name = "ConfigLibraryManager";
      this.Size = new System.Drawing.Size(439, 277);
      this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.Button buttonImport;
    private System.Windows.Forms.Button buttonRemove;
    private System.Windows.Forms.TreeView treeView;
    private System.Windows.Forms.Button buttonEdit;
    private System.Windows.Forms.Button buttonNew;
    private System.Windows.Forms.Button buttonCopy;
    private System.Windows.Forms.Button buttonExport;
    private System.Windows.Forms.ImageList imageList;
  }
}
