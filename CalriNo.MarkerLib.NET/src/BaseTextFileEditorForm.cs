using System;
using System.IO;
using System.Windows.Forms;

using CalriNo.LocalizedStrings;
using CalriNo.LECDefinitions;

namespace CalriNo
{
    /// <summary>
    /// Small editor for a text file (a merge file). FileName names the file to edit; an empty
    /// name starts a new file. OK writes the text to FileName, asking for a name first when
    /// there is none, and closes with OK; FileName then holds the file written.
    /// </summary>
    public class BaseTextFileEditorForm : Form
    {
        /// <summary>
        /// Both dialogs show the same filter; FilterIndex 1 selects its first pair, the text files.
        /// </summary>
        private const string fileFilter = "Text Files|*.txt|CSV Files|*.csv";

        private string fileName = string.Empty;
        private string initialDirectory = string.Empty;
        private string openDialogTitle = string.Empty;
        private string saveAsDialogTitle = string.Empty;

        private System.ComponentModel.IContainer components = null;
        private TextBox textBoxText;
        private Panel panelButtons;
        private Button buttonOpen;
        private Button buttonSaveAs;
        private Button buttonOK;
        private Button buttonCancel;

        public BaseTextFileEditorForm()
        {
            InitializeComponent();
            LocalizeStrings();
        }

        #region Properties
        public string WindowTitle
        {
            get { return Text; }
            set { Text = value; }
        }

        public string OpenDialogTitle
        {
            get { return openDialogTitle; }
            set { openDialogTitle = value; }
        }

        public string SaveAsDialogTitle
        {
            get { return saveAsDialogTitle; }
            set { saveAsDialogTitle = value; }
        }

        public string FileName
        {
            get { return fileName; }
            // Null is stored as empty, so the IsNullOrEmpty and Path calls below always get a
            // string.
            set { fileName = (value == null) ? string.Empty : value; }
        }

        public string InitialDirectory
        {
            get { return initialDirectory; }
            set { initialDirectory = value; }
        }
        #endregion

        private void LocalizeStrings()
        {
            buttonOpen.Text = LocStr.GetLocStr(510);
            buttonSaveAs.Text = LocStr.GetLocStr(81);
            buttonOK.Text = LocStr.GetLocStr(1);
            buttonCancel.Text = LocStr.GetLocStr(2);
        }

        /// <summary>
        /// File.ReadAllText throws on failure and nothing here catches it; fileName changes only
        /// after the text has loaded.
        /// </summary>
        private void LoadFile(string path)
        {
            textBoxText.Text = File.ReadAllText(path);
            fileName = path;
        }

        /// <summary>
        /// Asks for a file name; false when the user cancels.
        /// </summary>
        private bool AskSaveFileName()
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Title = saveAsDialogTitle;
                dialog.Filter = fileFilter;
                dialog.FilterIndex = 1;
                // A file that already has a name opens the dialog in that file's folder; otherwise
                // InitialDirectory is used.
                dialog.InitialDirectory = string.IsNullOrEmpty(fileName) ? initialDirectory : Path.GetDirectoryName(fileName);
                dialog.FileName = Path.GetFileName(fileName);
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return false;
                // fileName is replaced only when the user confirms; on cancel it keeps its old
                // value.
                fileName = dialog.FileName;
                return true;
            }
        }

        private bool SaveFile()
        {
            // A failed write is reported here and returns false, so the caller can keep the form
            // open.
            try
            {
                File.WriteAllText(fileName, textBoxText.Text);
                return true;
            }
            catch (Exception ex)
            {
                taskdialog.Show(Handle, WindowTitle, fileName, ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        private void BaseTextFileEditorForm_Load(object sender, EventArgs e)
        {
            // A name whose file does not exist yet leaves the text empty but keeps the name, so OK
            // creates the file there.
            if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName))
                LoadFile(fileName);
        }

        private void buttonOpen_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Title = openDialogTitle;
                dialog.Filter = fileFilter;
                dialog.FilterIndex = 1;
                dialog.Multiselect = false;
                dialog.InitialDirectory = initialDirectory;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    LoadFile(dialog.FileName);
            }
        }

        private void buttonSaveAs_Click(object sender, EventArgs e)
        {
            // The chosen name stays in FileName even if the write then fails.
            if (AskSaveFileName())
                SaveFile();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Order matters: a name must exist before SaveFile. Cancelling the name dialog or a
            // failed write leaves the form open with no DialogResult.
            if (string.IsNullOrEmpty(fileName) && !AskSaveFileName())
                return;
            if (!SaveFile())
                return;
            DialogResult = DialogResult.OK;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.textBoxText = new System.Windows.Forms.TextBox();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.buttonOpen = new System.Windows.Forms.Button();
            this.buttonSaveAs = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxText
            // 
            this.textBoxText.AcceptsReturn = true;
            this.textBoxText.AcceptsTab = true;
            this.textBoxText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxText.Multiline = true;
            this.textBoxText.Name = "textBoxText";
            this.textBoxText.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxText.TabIndex = 0;
            this.textBoxText.WordWrap = false;
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonOpen);
            this.panelButtons.Controls.Add(this.buttonSaveAs);
            this.panelButtons.Controls.Add(this.buttonOK);
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(484, 42);
            this.panelButtons.TabIndex = 1;
            // 
            // buttonOpen
            // 
            this.buttonOpen.Location = new System.Drawing.Point(8, 8);
            this.buttonOpen.Name = "buttonOpen";
            this.buttonOpen.Size = new System.Drawing.Size(88, 26);
            this.buttonOpen.TabIndex = 0;
            this.buttonOpen.UseVisualStyleBackColor = true;
            this.buttonOpen.Click += new System.EventHandler(this.buttonOpen_Click);
            // 
            // buttonSaveAs
            // 
            this.buttonSaveAs.Location = new System.Drawing.Point(102, 8);
            this.buttonSaveAs.Name = "buttonSaveAs";
            this.buttonSaveAs.Size = new System.Drawing.Size(88, 26);
            this.buttonSaveAs.TabIndex = 1;
            this.buttonSaveAs.UseVisualStyleBackColor = true;
            this.buttonSaveAs.Click += new System.EventHandler(this.buttonSaveAs_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(294, 8);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(88, 26);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(388, 8);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(88, 26);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // BaseTextFileEditorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(484, 362);
            this.Controls.Add(this.textBoxText);
            this.Controls.Add(this.panelButtons);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(420, 240);
            this.Name = "BaseTextFileEditorForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.BaseTextFileEditorForm_Load);
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
