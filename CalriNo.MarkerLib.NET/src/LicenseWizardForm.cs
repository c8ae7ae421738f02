/*
 * Shows a license wizard control that fills the whole form. The constructor builds the controls,
 * makes sure the window handle exists, then sets the localized title and asks the wizard to
 * localize its own text. When the wizard raises CloseForm, the form takes the result it passes in
 * and closes.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Summary description for LicenseWizard.
	/// </summary>
	public class LicenseWizardForm : System.Windows.Forms.Form
	{
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private LicenseWizard licenseWizard;

		public LicenseWizardForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			if(!this.IsHandleCreated) this.CreateHandle();
			LocalizeStrings();
		}

		private void LocalizeStrings() {
			this.Text = LocStr.GetLocStr(3770);
			this.licenseWizard.LocalizeStrings();
		}
		
		/// <summary>
		/// The form takes the wizard's result before closing, so a caller using ShowDialog gets the
		/// wizard's choice back.
		/// </summary>
		private void licenseWizard_CloseForm(object sender, DialogResult dr) {
			this.DialogResult = dr;
			this.Close();
		}
		
		#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.licenseWizard = new LicenseWizard();
            this.SuspendLayout();
            // 
            // licenseWizard
            // 
            this.licenseWizard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.licenseWizard.Location = new System.Drawing.Point(0, 0);
            this.licenseWizard.Margin = new System.Windows.Forms.Padding(0);
            this.licenseWizard.MinimumSize = new System.Drawing.Size(480, 325);
            this.licenseWizard.Name = "licenseWizard";
            this.licenseWizard.Size = new System.Drawing.Size(484, 352);
            this.licenseWizard.TabIndex = 0;
            this.licenseWizard.CloseForm += new LicenseWizard.CloseFormRequest(this.licenseWizard_CloseForm);
            // 
            // LicenseWizardForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 352);
            this.Controls.Add(this.licenseWizard);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(500, 390);
            this.Name = "LicenseWizardForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "LicenseWizardForm";
            this.TopMost = true;
            this.ResumeLayout(false);

		}
		#endregion
	}
}
