using System;
using System.Windows.Forms;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// Dialog that hosts the LaserWizard control, as LensTableWizardForm hosts the lens table
    /// wizard. The wizard fills in the laser configuration passed in; the dialog result is the
    /// one the wizard closes with.
    /// </summary>
    internal class LaserWizardForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private LaserWizard laserWizard;

        #region "Dispose and Initialize Component"
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.laserWizard = new LaserWizard();
            this.SuspendLayout();
            // 
            // laserWizard
            // 
            this.laserWizard.Dock = DockStyle.Fill;
            this.laserWizard.Location = new System.Drawing.Point(0, 0);
            this.laserWizard.Margin = new Padding(0);
            this.laserWizard.Name = "laserWizard";
            this.laserWizard.TabIndex = 0;
            this.laserWizard.CloseForm += new CalriNo.MarkerLib.NET.LaserWizard.CloseFormRequest(this.laserWizard_CloseForm);
            // 
            // LaserWizardForm
            // 
            this.ClientSize = new System.Drawing.Size(480, 325);
            this.Controls.Add(this.laserWizard);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(496, 363);
            this.Name = "LaserWizardForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the LaserWizardForm class.
        /// </summary>
        /// <param name="laser">Laser configuration the wizard fills in.</param>
        public LaserWizardForm(LaserConfig laser)
        {
            InitializeComponent();

            if (!IsHandleCreated)
                CreateHandle();

            laserWizard.LocalizeStrings();

            this.laserWizard.LaserConfiguration = laser;
        }

        private void laserWizard_CloseForm(object sender, DialogResult dr)
        {
            this.DialogResult = dr;
            this.Close();
        }
    }
}
