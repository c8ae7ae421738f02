namespace CalriNo.MarkerLib.NET
{
    public partial class TranslationManagerForm : global::System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            global::System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new global::System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TranslationManagerForm));
            this.dataGridView = new global::System.Windows.Forms.DataGridView();
            this.IndexColumn = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NativeStringColumn = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LocalizedSringColumn = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
            this.menuStrip = new global::System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.newLocalizationToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.importToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new global::System.Windows.Forms.ToolStripSeparator();
            this.saveToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.cutToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip = new global::System.Windows.Forms.ToolStrip();
            this.newToolStripButton = new global::System.Windows.Forms.ToolStripButton();
            this.importToolStripButton = new global::System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new global::System.Windows.Forms.ToolStripSeparator();
            this.saveToolStripButton = new global::System.Windows.Forms.ToolStripButton();
            this.saveAsToolStripButton = new global::System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator = new global::System.Windows.Forms.ToolStripSeparator();
            this.cutToolStripButton = new global::System.Windows.Forms.ToolStripButton();
            this.copyToolStripButton = new global::System.Windows.Forms.ToolStripButton();
            this.pasteToolStripButton = new global::System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new global::System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabelLanguageLibrary = new global::System.Windows.Forms.ToolStripLabel();
            this.toolStripComboBoxLanguages = new global::System.Windows.Forms.ToolStripComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.menuStrip.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.AllowUserToResizeRows = false;
            this.dataGridView.BorderStyle = global::System.Windows.Forms.BorderStyle.None;
            this.dataGridView.ColumnHeadersBorderStyle = global::System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dataGridView.ColumnHeadersHeightSizeMode = global::System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Columns.AddRange(new global::System.Windows.Forms.DataGridViewColumn[] {
            this.IndexColumn,
            this.NativeStringColumn,
            this.LocalizedSringColumn});
            dataGridViewCellStyle1.Alignment = global::System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = global::System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = global::System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = global::System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle1.SelectionForeColor = global::System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.WrapMode = global::System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView.DefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.dataGridView.Location = new global::System.Drawing.Point(0, 49);
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.RowHeadersVisible = false;
            this.dataGridView.RowHeadersWidthSizeMode = global::System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.dataGridView.RowTemplate.Resizable = global::System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView.SelectionMode = global::System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dataGridView.Size = new global::System.Drawing.Size(683, 414);
            this.dataGridView.TabIndex = 0;
            this.dataGridView.CellEndEdit += new global::System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellEndEdit);
            // 
            // IndexColumn
            // 
            this.IndexColumn.AutoSizeMode = global::System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.IndexColumn.FillWeight = 24.11168F;
            this.IndexColumn.HeaderText = "Index";
            this.IndexColumn.Name = "IndexColumn";
            this.IndexColumn.ReadOnly = true;
            this.IndexColumn.Resizable = global::System.Windows.Forms.DataGridViewTriState.False;
            this.IndexColumn.SortMode = global::System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.IndexColumn.ToolTipText = "String Index";
            this.IndexColumn.Width = 50;
            // 
            // NativeStringColumn
            // 
            this.NativeStringColumn.AutoSizeMode = global::System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.NativeStringColumn.FillWeight = 50.0F;
            this.NativeStringColumn.HeaderText = "Native String";
            this.NativeStringColumn.Name = "NativeStringColumn";
            this.NativeStringColumn.ReadOnly = true;
            this.NativeStringColumn.SortMode = global::System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.NativeStringColumn.ToolTipText = "Native String";
            // 
            // LocalizedSringColumn
            // 
            this.LocalizedSringColumn.AutoSizeMode = global::System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.LocalizedSringColumn.FillWeight = 50.0F;
            this.LocalizedSringColumn.HeaderText = "Localized String";
            this.LocalizedSringColumn.Name = "LocalizedSringColumn";
            this.LocalizedSringColumn.SortMode = global::System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.LocalizedSringColumn.ToolTipText = "Localized String";
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem});
            this.menuStrip.Location = new global::System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new global::System.Drawing.Size(683, 24);
            this.menuStrip.TabIndex = 1;
            this.menuStrip.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
            this.newLocalizationToolStripMenuItem,
            this.importToolStripMenuItem,
            this.toolStripMenuItem1,
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.ShortcutKeyDisplayString = "(F)";
            this.fileToolStripMenuItem.Size = new global::System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // newLocalizationToolStripMenuItem
            // 
            this.newLocalizationToolStripMenuItem.Image = global::CalriNo.MarkerLib.NET.Properties.Resources.newbtn;
            this.newLocalizationToolStripMenuItem.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.newLocalizationToolStripMenuItem.Name = "newLocalizationToolStripMenuItem";
            this.newLocalizationToolStripMenuItem.Size = new global::System.Drawing.Size(195, 22);
            this.newLocalizationToolStripMenuItem.Text = "New Localization";
            this.newLocalizationToolStripMenuItem.Click += new global::System.EventHandler(this.New_Click);
            // 
            // importToolStripMenuItem
            // 
            this.importToolStripMenuItem.Image = global::CalriNo.MarkerLib.NET.Properties.Resources.importimage;
            this.importToolStripMenuItem.ImageScaling = global::System.Windows.Forms.ToolStripItemImageScaling.None;
            this.importToolStripMenuItem.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            this.importToolStripMenuItem.Size = new global::System.Drawing.Size(195, 22);
            this.importToolStripMenuItem.Text = "Import...";
            this.importToolStripMenuItem.Click += new global::System.EventHandler(this.Import_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new global::System.Drawing.Size(192, 6);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Image = global::CalriNo.MarkerLib.NET.Properties.Resources.save;
            this.saveToolStripMenuItem.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = global::System.Windows.Forms.Keys.S | global::System.Windows.Forms.Keys.Control;
            this.saveToolStripMenuItem.Size = new global::System.Drawing.Size(195, 22);
            this.saveToolStripMenuItem.Text = "Save";
            this.saveToolStripMenuItem.Click += new global::System.EventHandler(this.Save_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Image = global::CalriNo.MarkerLib.NET.Properties.Resources.saveas;
            this.saveAsToolStripMenuItem.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.ShortcutKeys = ((global::System.Windows.Forms.Keys)(((global::System.Windows.Forms.Keys.S | global::System.Windows.Forms.Keys.Shift) 
            | global::System.Windows.Forms.Keys.Control)));
            this.saveAsToolStripMenuItem.Size = new global::System.Drawing.Size(195, 22);
            this.saveAsToolStripMenuItem.Text = "Save As...";
            this.saveAsToolStripMenuItem.Click += new global::System.EventHandler(this.SaveAs_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
            this.cutToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new global::System.Drawing.Size(39, 20);
            this.editToolStripMenuItem.Text = "Edit";
            // 
            // cutToolStripMenuItem
            // 
            this.cutToolStripMenuItem.Image = global::CalriNo.MarkerLib.NET.Properties.Resources.cut;
            this.cutToolStripMenuItem.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            this.cutToolStripMenuItem.ShortcutKeys = global::System.Windows.Forms.Keys.X | global::System.Windows.Forms.Keys.Control;
            this.cutToolStripMenuItem.Size = new global::System.Drawing.Size(144, 22);
            this.cutToolStripMenuItem.Text = "Cut";
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Image = global::CalriNo.MarkerLib.NET.Properties.Resources.copyimage;
            this.copyToolStripMenuItem.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = global::System.Windows.Forms.Keys.C | global::System.Windows.Forms.Keys.Control;
            this.copyToolStripMenuItem.Size = new global::System.Drawing.Size(144, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Image = global::CalriNo.MarkerLib.NET.Properties.Resources.paste;
            this.pasteToolStripMenuItem.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.ShortcutKeys = global::System.Windows.Forms.Keys.V | global::System.Windows.Forms.Keys.Control;
            this.pasteToolStripMenuItem.Size = new global::System.Drawing.Size(144, 22);
            this.pasteToolStripMenuItem.Text = "Paste";
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
            this.newToolStripButton,
            this.importToolStripButton,
            this.toolStripSeparator2,
            this.saveToolStripButton,
            this.saveAsToolStripButton,
            this.toolStripSeparator,
            this.cutToolStripButton,
            this.copyToolStripButton,
            this.pasteToolStripButton,
            this.toolStripSeparator1,
            this.toolStripLabelLanguageLibrary,
            this.toolStripComboBoxLanguages});
            this.toolStrip.Location = new global::System.Drawing.Point(0, 24);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new global::System.Drawing.Size(683, 25);
            this.toolStrip.TabIndex = 2;
            // 
            // newToolStripButton
            // 
            this.newToolStripButton.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.newToolStripButton.Image = global::CalriNo.MarkerLib.NET.Properties.Resources.newbtn;
            this.newToolStripButton.ImageScaling = global::System.Windows.Forms.ToolStripItemImageScaling.None;
            this.newToolStripButton.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.newToolStripButton.Name = "newToolStripButton";
            this.newToolStripButton.Size = new global::System.Drawing.Size(23, 22);
            this.newToolStripButton.Text = "&New";
            this.newToolStripButton.Click += new global::System.EventHandler(this.New_Click);
            // 
            // importToolStripButton
            // 
            this.importToolStripButton.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.importToolStripButton.Image = global::CalriNo.MarkerLib.NET.Properties.Resources.importimage;
            this.importToolStripButton.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.importToolStripButton.Name = "importToolStripButton";
            this.importToolStripButton.Size = new global::System.Drawing.Size(23, 22);
            this.importToolStripButton.Text = "toolStripButton1";
            this.importToolStripButton.Click += new global::System.EventHandler(this.Import_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new global::System.Drawing.Size(6, 25);
            // 
            // saveToolStripButton
            // 
            this.saveToolStripButton.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.saveToolStripButton.Enabled = false;
            this.saveToolStripButton.Image = global::CalriNo.MarkerLib.NET.Properties.Resources.save;
            this.saveToolStripButton.ImageScaling = global::System.Windows.Forms.ToolStripItemImageScaling.None;
            this.saveToolStripButton.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.saveToolStripButton.Name = "saveToolStripButton";
            this.saveToolStripButton.Size = new global::System.Drawing.Size(23, 22);
            this.saveToolStripButton.Click += new global::System.EventHandler(this.Save_Click);
            // 
            // saveAsToolStripButton
            // 
            this.saveAsToolStripButton.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.saveAsToolStripButton.Enabled = false;
            this.saveAsToolStripButton.Image = global::CalriNo.MarkerLib.NET.Properties.Resources.saveas;
            this.saveAsToolStripButton.ImageScaling = global::System.Windows.Forms.ToolStripItemImageScaling.None;
            this.saveAsToolStripButton.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.saveAsToolStripButton.Name = "saveAsToolStripButton";
            this.saveAsToolStripButton.Size = new global::System.Drawing.Size(23, 22);
            this.saveAsToolStripButton.Click += new global::System.EventHandler(this.SaveAs_Click);
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            this.toolStripSeparator.Size = new global::System.Drawing.Size(6, 25);
            // 
            // cutToolStripButton
            // 
            this.cutToolStripButton.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cutToolStripButton.Image = ((global::System.Drawing.Image)(resources.GetObject("cutToolStripButton.Image")));
            this.cutToolStripButton.ImageScaling = global::System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cutToolStripButton.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.cutToolStripButton.Name = "cutToolStripButton";
            this.cutToolStripButton.Size = new global::System.Drawing.Size(23, 22);
            this.cutToolStripButton.Text = "C&ut";
            // 
            // copyToolStripButton
            // 
            this.copyToolStripButton.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.copyToolStripButton.Image = ((global::System.Drawing.Image)(resources.GetObject("copyToolStripButton.Image")));
            this.copyToolStripButton.ImageScaling = global::System.Windows.Forms.ToolStripItemImageScaling.None;
            this.copyToolStripButton.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.copyToolStripButton.Name = "copyToolStripButton";
            this.copyToolStripButton.Size = new global::System.Drawing.Size(23, 22);
            this.copyToolStripButton.Text = "&Copy";
            // 
            // pasteToolStripButton
            // 
            this.pasteToolStripButton.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.pasteToolStripButton.Image = ((global::System.Drawing.Image)(resources.GetObject("pasteToolStripButton.Image")));
            this.pasteToolStripButton.ImageScaling = global::System.Windows.Forms.ToolStripItemImageScaling.None;
            this.pasteToolStripButton.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.pasteToolStripButton.Name = "pasteToolStripButton";
            this.pasteToolStripButton.Size = new global::System.Drawing.Size(23, 22);
            this.pasteToolStripButton.Text = "&Paste";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new global::System.Drawing.Size(6, 25);
            // 
            // toolStripLabelLanguageLibrary
            // 
            this.toolStripLabelLanguageLibrary.Name = "toolStripLabelLanguageLibrary";
            this.toolStripLabelLanguageLibrary.Size = new global::System.Drawing.Size(127, 22);
            this.toolStripLabelLanguageLibrary.Text = "Available Translations: ";
            // 
            // toolStripComboBoxLanguages
            // 
            this.toolStripComboBoxLanguages.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripComboBoxLanguages.Name = "toolStripComboBoxLanguages";
            this.toolStripComboBoxLanguages.Size = new global::System.Drawing.Size(300, 25);
            this.toolStripComboBoxLanguages.Enter += new global::System.EventHandler(this.toolStripComboBoxLanguages_Enter);
            this.toolStripComboBoxLanguages.DropDown += new global::System.EventHandler(this.toolStripComboBoxLanguages_DropDown);
            this.toolStripComboBoxLanguages.DropDownClosed += new global::System.EventHandler(this.toolStripComboBoxLanguages_DropDownClosed);
            // 
            // TranslationManagerForm
            // 
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new global::System.Drawing.Size(683, 463);
            this.Controls.Add(this.dataGridView);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.menuStrip);
            this.MainMenuStrip = this.menuStrip;
            this.MinimumSize = new global::System.Drawing.Size(470, 350);
            this.Name = "TranslationManagerForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = global::System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Translation Manager";
            this.TopMost = true;
            this.Load += new global::System.EventHandler(this.TranslationManagerForm_Load);
            this.FormClosed += new global::System.Windows.Forms.FormClosedEventHandler(this.TranslationManagerForm_FormClosed);
            this.FormClosing += new global::System.Windows.Forms.FormClosingEventHandler(this.TranslationManagerForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private global::System.Windows.Forms.DataGridView dataGridView;
        private global::System.Windows.Forms.MenuStrip menuStrip;
        private global::System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private global::System.Windows.Forms.ToolStrip toolStrip;
        private global::System.Windows.Forms.ToolStripButton newToolStripButton;
        private global::System.Windows.Forms.ToolStripButton saveAsToolStripButton;
        private global::System.Windows.Forms.ToolStripSeparator toolStripSeparator;
        private global::System.Windows.Forms.ToolStripButton cutToolStripButton;
        private global::System.Windows.Forms.ToolStripButton copyToolStripButton;
        private global::System.Windows.Forms.ToolStripButton pasteToolStripButton;
        private global::System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private global::System.Windows.Forms.ToolStripMenuItem newLocalizationToolStripMenuItem;
        private global::System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private global::System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private global::System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private global::System.Windows.Forms.ToolStripMenuItem cutToolStripMenuItem;
        private global::System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private global::System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn IndexColumn;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn NativeStringColumn;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn LocalizedSringColumn;
        private global::System.Windows.Forms.ToolStripComboBox toolStripComboBoxLanguages;
        private global::System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private global::System.Windows.Forms.ToolStripButton saveToolStripButton;
        private global::System.Windows.Forms.ToolStripLabel toolStripLabelLanguageLibrary;
        private global::System.Windows.Forms.ToolStripMenuItem importToolStripMenuItem;
        private global::System.Windows.Forms.ToolStripButton importToolStripButton;
        private global::System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
    }
}
