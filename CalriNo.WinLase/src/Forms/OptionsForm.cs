using System;
using System.Drawing;
using System.Windows.Forms;
using CalriNo.MarkerLib.NET.User_Controls_Public;

namespace CalriNo.WinLase.Forms
{
    /// <summary>
    /// Tools > Options and Job > Manage Defaults: a dialog around MarkerLib.NET's Options panel. OK
    /// has the panel save the choices and notify the library (Options.ProcessChanges); Cancel leaves
    /// them unsaved.
    /// </summary>
    internal class OptionsForm : Form
    {
        private Options options;
        private Panel panelButtons;
        private Button buttonOK;
        private Button buttonCancel;

        internal OptionsForm()
        {
            InitializeComponent();
            LocalizeStrings();
        }

        private void LocalizeStrings()
        {
            Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3223);
            buttonOK.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(1);
            buttonCancel.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(2);
        }

        /// <summary>
        /// OK has no designer DialogResult, so the dialog closes only here, after ProcessChanges
        /// returns. Enter (AcceptButton) takes the same path. Cancel closes through its own
        /// DialogResult with no handler, so nothing is processed.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            options.ProcessChanges();
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.options = new CalriNo.MarkerLib.NET.User_Controls_Public.Options();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // options
            // 
            this.options.Dock = System.Windows.Forms.DockStyle.Fill;
            this.options.Location = new System.Drawing.Point(0, 0);
            this.options.Name = "options";
            this.options.Size = new System.Drawing.Size(594, 297);
            this.options.TabIndex = 0;
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonOK);
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 297);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(594, 40);
            this.panelButtons.TabIndex = 1;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(426, 8);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(507, 8);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            // 
            // OptionsForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(594, 337);
            this.Controls.Add(this.options);
            this.Controls.Add(this.panelButtons);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(610, 375);
            this.Name = "OptionsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "OptionsForm";
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
