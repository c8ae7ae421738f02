using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// Borderless dialog with a text field and an optional folder list; OK stays disabled until the
    /// text holds a non-whitespace character.
    /// </summary>
    public class FramelessGetTextForm : Form
    {
        private Point screenLocation;
        private List<object> folderList = new List<object>();
        private object hiddenRoot;
        private bool hideRoot;
        private object selectedFolder;

        private System.ComponentModel.IContainer components;
        private Panel panelTop;
        private Button buttonOk;
        private Button buttonCancel;
        private Label labelTitle;
        private ComboBox comboBoxFolder;
        private TextBox textBoxText;
        private Label labelFolder;
        private Label labelText;
        private Panel panelButtons;
        private Panel panelBackgound;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelTop = new System.Windows.Forms.Panel();
            this.labelTitle = new System.Windows.Forms.Label();
            this.comboBoxFolder = new System.Windows.Forms.ComboBox();
            this.textBoxText = new System.Windows.Forms.TextBox();
            this.labelFolder = new System.Windows.Forms.Label();
            this.labelText = new System.Windows.Forms.Label();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.panelBackgound = new System.Windows.Forms.Panel();
            this.panelTop.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.panelBackgound.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.labelTitle);
            this.panelTop.Controls.Add(this.comboBoxFolder);
            this.panelTop.Controls.Add(this.textBoxText);
            this.panelTop.Controls.Add(this.labelFolder);
            this.panelTop.Controls.Add(this.labelText);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(289, 114);
            this.panelTop.TabIndex = 7;
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTitle.Location = new System.Drawing.Point(17, 17);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(59, 13);
            this.labelTitle.TabIndex = 11;
            this.labelTitle.Text = "labelTitle";
            // 
            // comboBoxFolder
            // 
            this.comboBoxFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxFolder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFolder.Enabled = false;
            this.comboBoxFolder.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.comboBoxFolder.FormattingEnabled = true;
            this.comboBoxFolder.Location = new System.Drawing.Point(101, 79);
            this.comboBoxFolder.Name = "comboBoxFolder";
            this.comboBoxFolder.Size = new System.Drawing.Size(178, 21);
            this.comboBoxFolder.TabIndex = 10;
            this.comboBoxFolder.SelectionChangeCommitted += new System.EventHandler(this.comboBoxFolder_SelectionChangeCommitted);
            this.comboBoxFolder.DropDown += new System.EventHandler(this.comboBoxFolder_DropDown);
            // 
            // textBoxText
            // 
            this.textBoxText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxText.Location = new System.Drawing.Point(101, 46);
            this.textBoxText.Name = "textBoxText";
            this.textBoxText.Size = new System.Drawing.Size(178, 20);
            this.textBoxText.TabIndex = 9;
            this.textBoxText.TextChanged += new System.EventHandler(this.textBoxText_TextChanged);
            // 
            // labelFolder
            // 
            this.labelFolder.AutoSize = true;
            this.labelFolder.Enabled = false;
            this.labelFolder.Location = new System.Drawing.Point(17, 82);
            this.labelFolder.Name = "labelFolder";
            this.labelFolder.Size = new System.Drawing.Size(58, 13);
            this.labelFolder.TabIndex = 8;
            this.labelFolder.Text = "labelFolder";
            // 
            // labelText
            // 
            this.labelText.AutoSize = true;
            this.labelText.Location = new System.Drawing.Point(17, 49);
            this.labelText.Name = "labelText";
            this.labelText.Size = new System.Drawing.Size(50, 13);
            this.labelText.TabIndex = 7;
            this.labelText.Text = "labelText";
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Enabled = false;
            this.buttonOk.Location = new System.Drawing.Point(95, 10);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(88, 26);
            this.buttonOk.TabIndex = 13;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(189, 10);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(88, 26);
            this.buttonCancel.TabIndex = 12;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonOk);
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 114);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(289, 45);
            this.panelButtons.TabIndex = 14;
            // 
            // panelBackgound
            // 
            this.panelBackgound.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelBackgound.Controls.Add(this.panelTop);
            this.panelBackgound.Controls.Add(this.panelButtons);
            this.panelBackgound.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBackgound.Location = new System.Drawing.Point(0, 0);
            this.panelBackgound.Name = "panelBackgound";
            this.panelBackgound.Size = new System.Drawing.Size(291, 161);
            this.panelBackgound.TabIndex = 15;
            // 
            // FramelessGetTextForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(291, 161);
            this.Controls.Add(this.panelBackgound);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FramelessGetTextForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Load += new System.EventHandler(this.FramelessGetTextForm_Load);
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            this.panelBackgound.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Creates an instance of the form.
        /// </summary>
        /// <param name="screenLocation">The top left corner of the marking field on screen.</param>
        public FramelessGetTextForm(Point screenLocation)
        {
            InitializeComponent();

            // Creates the window handle during construction so the form's controls exist before
            // the caller sets properties and shows it.
            if (!IsHandleCreated)
            {
                CreateHandle();
            }

            this.screenLocation = screenLocation;

            LocalizeStrings();
        }

        internal string TitleText { set { labelTitle.Text = value; } }

        internal string TextLabelText { set { labelText.Text = value; } }

        internal string FolderLabelText { set { labelFolder.Text = value; } }

        internal string TextFieldText { get { return textBoxText.Text; } set { textBoxText.Text = value; } }

        internal bool EnableTextEntry
        {
            set
            {
                labelText.Enabled = value;
                textBoxText.Enabled = value;
            }
        }

        internal bool BrowseFolder
        {
            set
            {
                labelFolder.Enabled = value;
                comboBoxFolder.Enabled = value;
            }
        }

        internal bool HideRoot
        {
            set
            {
                hideRoot = value;               
            }
        }

        internal object SelectedFolder { get { return selectedFolder; } }

        internal List<object> FolderList
        {
            set
            {
                // A null or empty list is ignored and the previous list is kept.
                if ((value == null) || (value.Count == 0))
                {
                    return;
                }

                folderList = value;

                // HideRoot must be set before FolderList, because only then is the first entry
                // taken out and used as the default selected folder.
                if (hideRoot)    // then take out the root folder from folders.
                {
                    hiddenRoot = folderList[0];

                    selectedFolder = hiddenRoot;   // set the selected folder to root.

                    // Removes the entry from the list the caller passed in, so the caller's list
                    // is changed too.
                    folderList.Remove(hiddenRoot); // taking it out from the list
                }

                comboBoxFolder.Items.Clear();
                // The combo box is left empty here and only filled when it drops down.
                comboBoxFolder.SelectedIndex = -1;
            }
        }

        private void LocalizeStrings()
        {
            buttonOk.Text = LocStr.GetLocStr(1); // Button "Ok"
            buttonCancel.Text = LocStr.GetLocStr(2); // Button "Cancel"
        }

        private void FramelessGetTextForm_Load(object sender, EventArgs e)
        {
            Rectangle rectangle = new Rectangle(screenLocation, this.Size);

            // The rectangle grows by 10 pixels on each side, so a 291 by 161 form is placed as if
            // it were 311 by 181.
            rectangle.Inflate(new Size(10, 10));

            DesktopLocation = drawingutils.GetOptimumFormLocation(rectangle);
        }

        private void textBoxText_TextChanged(object sender, EventArgs e)
        {
            if (textBoxText.Text.Length == 0)
            {
                buttonOk.Enabled = false;
                return;
            }

            // Text made only of whitespace keeps OK disabled, the same as empty text.
            foreach (char c in textBoxText.Text)
            {
                if (!Char.IsWhiteSpace(c))
                {
                    buttonOk.Enabled = true;
                    return;
                }
            }
            
            buttonOk.Enabled = false;
        }

        private void comboBoxFolder_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (comboBoxFolder.SelectedItem == null)
            {
                // With no item selected, falls back to the hidden root, which is null when the
                // root was not hidden.
                selectedFolder = hiddenRoot;
            }
            else
            {
                selectedFolder = comboBoxFolder.SelectedItem;
            }

            buttonOk.Focus(); // just to get the comboBoxFolder lose the focus.
        }

        private void comboBoxFolder_DropDown(object sender, EventArgs e)
        {
            comboBoxFolder.Items.Clear();

            // Every entry must be a FileSystemInfo, or the cast throws; null entries are skipped.
            foreach (System.IO.FileSystemInfo fileSystemInfo in folderList)
            {
                if (fileSystemInfo != null)
                {
                    comboBoxFolder.Items.Add(fileSystemInfo);
                }
            }
        }
    }
}
