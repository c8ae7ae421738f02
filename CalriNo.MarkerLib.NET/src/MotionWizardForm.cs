/*
 * Dialog that hosts a MotionWizard filling its client area, for editing the MotionConfig passed to
 * the constructor. The constructor builds the controls, ensures the window handle exists,
 * localizes the title and the wizard, then hands the configuration to the wizard. When the wizard
 * raises CloseForm, the form takes that DialogResult as its own and closes, so ShowDialog returns
 * the wizard's result.
 */
using CalriNo.LocalizedStrings;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class MotionWizardForm : Form {
        #region members
        private IContainer components;
		private MotionWizard motionWizard;
		#endregion
        
        #region ctor &dtor

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            LaserConfig config = new LaserConfig();
            this.motionWizard = new CalriNo.MarkerLib.NET.MotionWizard();
            this.SuspendLayout();
            //
            //  motionWizard
            //
            motionWizard.Dock = DockStyle.Fill;
            motionWizard.MotionConfiguration = null;
            motionWizard.Location = new System.Drawing.Point(0, 0);
            motionWizard.Margin = new System.Windows.Forms.Padding(0);
            motionWizard.MinimumSize = new System.Drawing.Size(480, 325);
            motionWizard.Name = "motionWizard";
            motionWizard.Size = new System.Drawing.Size(484, 352);
            motionWizard.TabIndex = 0;
            motionWizard.CloseForm += new CalriNo.MarkerLib.NET.MotionWizard.CloseFormRequest(this.motionWizard_CloseForm);
            // 
            // MotionWizardForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 352);
            this.Controls.Add(motionWizard);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(500, 390);
            this.Name = "MotionWizardForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Motion Configuration Wizard";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// ctor
        /// </summary>
        public MotionWizardForm(MotionConfig motion) {
            InitializeComponent();

            // Creates the handle before localizing and assigning the configuration, so that work
            // runs on a window that already exists.
            if (this.IsHandleCreated == false) {
                this.CreateHandle();
            }
            this.LocalizeStrings();

            // The configuration is assigned last, after the designer has set it to null.
            this.motionWizard.MotionConfiguration = motion;
        }
        #endregion

        #region methods
        private void LocalizeStrings() {
            this.Text = LocStr.GetLocStr(4391);
            motionWizard.LocalizeStrings();
        }
        #endregion

        #region Event Handlers
        private void motionWizard_CloseForm(Object sender, DialogResult dr) {
            this.DialogResult = dr;
            this.Close();
        }
        #endregion
   }
}
