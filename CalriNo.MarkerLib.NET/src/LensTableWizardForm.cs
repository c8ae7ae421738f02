/*
 * A dialog hosting a LensTableWizard that fills its client area. The constructor builds the
 * controls, makes sure the window handle exists, and loads localized text for the form and the
 * wizard. Only then does it give the lens configuration to the wizard. When the wizard raises
 * CloseForm, the form takes the DialogResult passed with it and closes.
 */
using System.Windows.Forms;

using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Form that wraps the lens correction table wizard, allowing one to be used independently.
	/// </summary>
	internal class LensTableWizardForm : Form
	{
		private System.ComponentModel.IContainer components = null;
		private LensTableWizard lensTableWizard;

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
			this.lensTableWizard = new LensTableWizard();
			this.SuspendLayout();
			// 
			// lensTableWizard
			// 
			this.lensTableWizard.Dock = DockStyle.Fill;
			this.lensTableWizard.Location = new System.Drawing.Point(0, 0);
			this.lensTableWizard.Margin = new Padding(0);
			this.lensTableWizard.MinimumSize = new System.Drawing.Size(480, 350);
			this.lensTableWizard.Name = "lensTableWizard";
			this.lensTableWizard.Size = new System.Drawing.Size(484, 352);
			this.lensTableWizard.TabIndex = 0;
			this.lensTableWizard.CloseForm += new CalriNo.MarkerLib.NET.LensTableWizard.CloseFormRequest(this.lensTableWizard_CloseForm);
			// 
			// LensTableWizardForm
			// 
			this.ClientSize = new System.Drawing.Size(484, 352);
			this.Controls.Add(this.lensTableWizard);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(500, 390);
			this.Name = "LensTableWizardForm";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Install New Correction File Wizard";
			this.ResumeLayout(false);
		}
		#endregion


		/// <summary>
		/// Initializes a new instance of the LensTableWizardForm class.
		/// </summary>
		/// <param name="lens">Lens configuration to install correction file into.</param>
		public LensTableWizardForm(LensConfig lens)
		{
			InitializeComponent();

			if (!IsHandleCreated)
				CreateHandle();

			LocalizeStrings();

			this.lensTableWizard.LensConfiguration = lens;
		}

		/// <summary>
		/// Load localized strings.
		/// </summary>
		private void LocalizeStrings()
		{
			this.Text = LocStr.GetLocStr(1034);

			lensTableWizard.LocalizeStrings();
		}

		private void lensTableWizard_CloseForm(object sender, DialogResult dr)
		{
			// Setting DialogResult before closing makes ShowDialog return the wizard's result.
			this.DialogResult = dr;
			this.Close();
		}
	}
}
