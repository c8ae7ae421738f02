/*
 * Shows the FirstRunWizard control filling a fixed-size dialog. When the wizard raises CloseForm,
 * the handler copies the wizard's DialogResult onto the form and closes it, so ShowDialog returns
 * the wizard's result. The constructor builds the controls first, then creates the handle, sets
 * the localized title and asks the wizard to localize its own texts.
 */
using System;
using System.Windows.Forms;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// Dialog that hosts the FirstRunWizard control (the activation wizard offered at a start with
    /// no active product), as LicenseWizardForm hosts the licence wizard. The dialog result is the
    /// one the wizard closes with.
    /// </summary>
    internal class FirstRunWizardForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private FirstRunWizard firstRunWizard;

        #region "Dispose and Initialize Component"
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null and only the base
            // disposal runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.firstRunWizard = new FirstRunWizard();
            this.SuspendLayout();
            // 
            // firstRunWizard
            // 
            this.firstRunWizard.Dock = DockStyle.Fill;
            this.firstRunWizard.Location = new System.Drawing.Point(0, 0);
            this.firstRunWizard.Margin = new Padding(0);
            this.firstRunWizard.MinimumSize = new System.Drawing.Size(480, 325);
            this.firstRunWizard.Name = "firstRunWizard";
            this.firstRunWizard.TabIndex = 0;
            this.firstRunWizard.CloseForm += new CalriNo.MarkerLib.NET.FirstRunWizard.CloseFormRequest(this.firstRunWizard_CloseForm);
            // 
            // FirstRunWizardForm
            // 
            this.ClientSize = new System.Drawing.Size(480, 325);
            this.Controls.Add(this.firstRunWizard);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(496, 363);
            this.Name = "FirstRunWizardForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
        #endregion

        public FirstRunWizardForm()
        {
            InitializeComponent();

            if (!IsHandleCreated)
                CreateHandle();

            // The wizard's texts are set by its host (FirstRunWizard.LocalizeStrings).
            this.Text = LocStr.GetLocStr(3770);
            firstRunWizard.LocalizeStrings();
        }

        private void firstRunWizard_CloseForm(object sender, DialogResult dr)
        {
            // The result is set before Close so ShowDialog returns the wizard's choice.
            this.DialogResult = dr;
            this.Close();
        }
    }
}
