/*
 * Shows a DeviceConfigurator control in a dialog with Apply and Cancel buttons, and reports the
 * outcome of pushing its settings to a device. The control's ConfigurationChanged event turns
 * Apply on or off. Apply disables both buttons, shows a wait cursor and calls
 * ApplySettingsToDevice. A direct result is handled at once. LEC_CONTROL_IS_UPDATING instead
 * defers the result to the ConfigurationComplete event, which is marshalled onto the UI thread.
 * SetDevice must be called before Apply can do anything useful.
 */
namespace CalriNo.MarkerLib.NET {
    using System;
    using System.Windows.Forms;
    using System.ComponentModel;
    using CalriNo.LocalizedStrings;
    using CalriNo.LECDefinitions;

    public class DeviceConfiguratorForm : System.Windows.Forms.Form {
        private System.Windows.Forms.Button buttonApply;
        private System.Windows.Forms.Button buttonCancel;
        private CalriNo.MarkerLib.NET.DeviceConfigurator deviceConfigurator;
        private System.Windows.Forms.Label labelError;
        private System.Windows.Forms.Panel panelButtons;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public DeviceConfiguratorForm() {
            //
            // Required for Windows Form Designer support
            //
            this.InitializeComponent();
            // The handle is forced into existence here so that IsHandleCreated is true and
            // BeginInvoke works when ConfigurationComplete is raised, even before the dialog is
            // shown.
            if(!this.IsHandleCreated) this.CreateHandle();
            this.LocalizeStrings();
        }
        #region "Public api's"
        public void LocalizeStrings() {
            this.Text = LocStr.GetLocStr(3362);
            this.buttonApply.Text = LocStr.GetLocStr(1247);
            buttonCancel.Text = LocStr.GetLocStr(2);
            this.deviceConfigurator.LocalizeStrings();
        }
        public void SetDevice(BaseDetectedDevice device) {
           deviceConfigurator.Device = device;
        }
        #endregion
        /// <summary>
        /// Matches the signature of ConfigProcessComplete so that BeginInvoke can queue that method
        /// with the result as its only argument.
        /// </summary>
        private delegate void ConfigCompleteEventHandler(LECResponse result);

        /// <summary>
        /// Can be raised off the UI thread. BeginInvoke queues the work without blocking the
        /// raising thread. Without a window handle the result is dropped, and the buttons stay
        /// disabled.
        /// </summary>
        private void deviceConfigurator_ConfigurationComplete(object sender, LECResponse result) {
            if(!this.IsHandleCreated) return;
            if(this.InvokeRequired) {
                object[] args ={result};
                this.BeginInvoke(
                    new ConfigCompleteEventHandler(ConfigProcessComplete), args);
                return;
            }
            this.ConfigProcessComplete(result);
        }
        /// <summary>
        /// Uses the same rules as the immediate-result branch of applySettings_Click. Both buttons
        /// come back on. An error shows the localized prefix plus the enum name. On success Apply
        /// stays off until the control reports new pending changes.
        /// </summary>
        private void ConfigProcessComplete(LECResponse result) {
            Cursor.Current = Cursors.Default;
            buttonApply.Enabled = true;
            buttonCancel.Enabled = true;
            if(result != LECResponse.LEC_RESPONSE_OK) {
                labelError.Visible = true;
                labelError.Text = LocStr.GetLocStr(3398) + " : " + result.ToString();
                return;
            }
            buttonApply.Enabled = false;
            buttonCancel.Text = LocStr.GetLocStr(258);
        }

        /// <summary>
        /// Apply is enabled exactly while the control reports unsaved changes.
        /// </summary>
        private void deviceConfigurator_ConfigurationChanged(object sender, bool pendingChanges) {
            buttonApply.Enabled = pendingChanges;
        }
        private void applySettings_Click(object sender, System.EventArgs e) {
            labelError.Visible = false;
            buttonApply.Enabled = false;
            buttonCancel.Enabled = false;
            Cursor.Current = Cursors.WaitCursor;
            LECResponse lecResult;
            lecResult = this.deviceConfigurator.ApplySettingsToDevice();
            // LEC_CONTROL_IS_UPDATING means the result will come later through
            // ConfigurationComplete, so the buttons and wait cursor stay as set until then.
            if(lecResult != LECResponse.LEC_CONTROL_IS_UPDATING) {
                Cursor.Current = Cursors.Default;
                buttonApply.Enabled = true;
                buttonCancel.Enabled = true;
                if(lecResult != LECResponse.LEC_RESPONSE_OK) {
                    labelError.Visible = true;
                    labelError.Text = LocStr.GetLocStr(3398) + " : " + lecResult.ToString();
                    return;
                }
                buttonApply.Enabled = false;
                // The Cancel button keeps DialogResult.Cancel, so only its caption changes after a
                // successful apply.
                buttonCancel.Text = LocStr.GetLocStr(258);
            }
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if(disposing) {
                if(components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.buttonApply = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelError = new System.Windows.Forms.Label();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.deviceConfigurator = new CalriNo.MarkerLib.NET.DeviceConfigurator();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonApply
            // 
            this.buttonApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonApply.Enabled = false;
            this.buttonApply.Location = new System.Drawing.Point(395, 10);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new System.Drawing.Size(88, 26);
            this.buttonApply.TabIndex = 6;
            this.buttonApply.Text = "Apply";
            this.buttonApply.UseVisualStyleBackColor = true;
            this.buttonApply.Click += new System.EventHandler(this.applySettings_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(489, 10);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(88, 26);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // labelError
            // 
            this.labelError.AutoSize = true;
            this.labelError.ForeColor = System.Drawing.Color.Red;
            this.labelError.Location = new System.Drawing.Point(12, 16);
            this.labelError.Name = "labelError";
            this.labelError.Size = new System.Drawing.Size(92, 13);
            this.labelError.TabIndex = 8;
            this.labelError.Text = "Error report here...";
            this.labelError.Visible = false;
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Controls.Add(this.labelError);
            this.panelButtons.Controls.Add(this.buttonApply);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 271);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(587, 45);
            this.panelButtons.TabIndex = 9;
            // 
            // deviceConfigurator
            // 
            this.deviceConfigurator.Device = null;
            this.deviceConfigurator.Dock = System.Windows.Forms.DockStyle.Fill;
            this.deviceConfigurator.Location = new System.Drawing.Point(0, 0);
            this.deviceConfigurator.Name = "deviceConfigurator";
            this.deviceConfigurator.Padding = new System.Windows.Forms.Padding(10, 10, 10, 0);
            this.deviceConfigurator.Size = new System.Drawing.Size(587, 271);
            this.deviceConfigurator.TabIndex = 7;
            this.deviceConfigurator.ConfigurationChanged += new CalriNo.MarkerLib.NET.DeviceConfigurator.ConfigurationChangedEventHandler(this.deviceConfigurator_ConfigurationChanged);
            this.deviceConfigurator.ConfigurationComplete += new CalriNo.MarkerLib.NET.DeviceConfigurator.ConfigurationCompleteEventHandler(this.deviceConfigurator_ConfigurationComplete);
            // 
            // DeviceConfiguratorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(587, 316);
            this.ControlBox = false;
            this.Controls.Add(this.deviceConfigurator);
            this.Controls.Add(this.panelButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DeviceConfiguratorForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DeviceConfiguratorForm";
            this.panelButtons.ResumeLayout(false);
            this.panelButtons.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
