using System;
using System.Drawing;
using System.Windows.Forms;

namespace CalriNo.WinLase.Forms
{
    /// <summary>
    /// The notice MainForm shows, modeless, while the library releases the connected laser systems
    /// on exit: the message it is given and the number of devices being released. The library's
    /// Dispose then blocks the UI thread, so the notice paints itself as soon as it is shown.
    /// </summary>
    internal class AppClosingForm : Form
    {
        private Label labelMessage;

        internal AppClosingForm(string message, int deviceCount)
        {
            InitializeComponent();

            labelMessage.Text = message + " (" + deviceCount + ")";
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            if (Visible)
                Refresh();
        }

        private void InitializeComponent()
        {
            this.labelMessage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelMessage
            // 
            this.labelMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelMessage.Location = new System.Drawing.Point(0, 0);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Padding = new System.Windows.Forms.Padding(12);
            this.labelMessage.Size = new System.Drawing.Size(320, 80);
            this.labelMessage.TabIndex = 0;
            this.labelMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // AppClosingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(320, 80);
            this.ControlBox = false;
            this.Controls.Add(this.labelMessage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "AppClosingForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
