namespace CalriNo.MarkerLib.NET {
	partial class FontLibrary {
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.folderExplorer = new CalriNo.MarkerLib.NET.FolderExplorer();
			this.SuspendLayout();
			// 
			// folderExplorer
			// 
			this.folderExplorer.AllowDrop = true;
			this.folderExplorer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.folderExplorer.Location = new System.Drawing.Point(0, 0);
			this.folderExplorer.Name = "folderExplorer";
			this.folderExplorer.Size = new System.Drawing.Size(276, 260);
			this.folderExplorer.TabIndex = 1;
			this.folderExplorer.DeleteClick += new CalriNo.MarkerLib.NET.FolderExplorer.FileActionHandler(this.folderExplorer_DeleteClick);
			this.folderExplorer.DragDrop += new System.Windows.Forms.DragEventHandler(this.folderExplorer_DragDrop);
			this.folderExplorer.AddFileClick += new CalriNo.MarkerLib.NET.FolderExplorer.FileActionHandler(this.folderExplorer_AddFileClick);
			this.folderExplorer.DragEnter += new System.Windows.Forms.DragEventHandler(this.folderExplorer_DragEnter);
			this.folderExplorer.ExportFileClick += new CalriNo.MarkerLib.NET.FolderExplorer.FileActionHandler(this.folderExplorer_ExportFileClick);
			this.folderExplorer.DragOver += new System.Windows.Forms.DragEventHandler(this.folderExplorer_DragOver);
			// 
			// FontLibrary
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.folderExplorer);
			this.Name = "FontLibrary";
			this.Size = new System.Drawing.Size(276, 260);
			this.ResumeLayout(false);

		}

		#endregion

		private FolderExplorer folderExplorer;

	}
}
