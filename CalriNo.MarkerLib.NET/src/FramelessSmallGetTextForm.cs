using System;
using System.Drawing;
using System.Windows.Forms;

using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// Borderless dialog with one labelled text field, shown beside a screen location (the
    /// point where a context menu was opened). Enter accepts, Escape cancels.
    /// </summary>
    public class FramelessSmallGetTextForm : Form
    {
        private Point screenLocation;

        private System.ComponentModel.IContainer components = null;
        private Panel panelBackground;
        private Label labelText1;
        private TextBox textBox1;
        private Button buttonOk;
        private Button buttonCancel;

        /// <summary>
        /// Creates an instance of the form.
        /// </summary>
        /// <param name="screenLocation">The screen point the form is placed beside.</param>
        public FramelessSmallGetTextForm(Point screenLocation)
        {
            InitializeComponent();

            // Creating the handle here means the window exists before the form is first shown.
            if (!IsHandleCreated)
            {
                CreateHandle();
            }

            this.screenLocation = screenLocation;

            LocalizeStrings();
        }

        /// <summary>
        /// Write-only; the label is never read back.
        /// </summary>
        internal string TextLabelText1 { set { labelText1.Text = value; } }

        internal string Textbox1Text { get { return textBox1.Text; } set { textBox1.Text = value; } }

        private void LocalizeStrings()
        {
            buttonOk.Text = LocStr.GetLocStr(1); // Button "Ok"
            buttonCancel.Text = LocStr.GetLocStr(2); // Button "Cancel"
        }

        private void FramelessSmallGetTextForm_Load(object sender, EventArgs e)
        {
            // The rectangle is grown by 10 pixels on each side before placement, e.g. the 231×84
            // form at (100, 100) becomes 251×104 at (90, 90).
            Rectangle rectangle = new Rectangle(screenLocation, this.Size);
            rectangle.Inflate(new Size(10, 10));
            DesktopLocation = drawingutils.GetOptimumFormLocation(rectangle);
            // Selecting the preset text lets typing replace it at once.
            textBox1.SelectAll();
            textBox1.Focus();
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
            this.panelBackground = new System.Windows.Forms.Panel();
            this.labelText1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.panelBackground.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelBackground
            // 
            this.panelBackground.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelBackground.Controls.Add(this.labelText1);
            this.panelBackground.Controls.Add(this.textBox1);
            this.panelBackground.Controls.Add(this.buttonOk);
            this.panelBackground.Controls.Add(this.buttonCancel);
            this.panelBackground.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBackground.Location = new System.Drawing.Point(0, 0);
            this.panelBackground.Name = "panelBackground";
            this.panelBackground.Size = new System.Drawing.Size(231, 84);
            this.panelBackground.TabIndex = 0;
            // 
            // labelText1
            // 
            this.labelText1.AutoSize = true;
            this.labelText1.Location = new System.Drawing.Point(9, 15);
            this.labelText1.Name = "labelText1";
            this.labelText1.TabIndex = 0;
            // 
            // textBox1
            // 
            this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox1.Location = new System.Drawing.Point(129, 12);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(90, 20);
            this.textBox1.TabIndex = 1;
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Location = new System.Drawing.Point(49, 47);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(82, 26);
            this.buttonOk.TabIndex = 2;
            this.buttonOk.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(137, 47);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(82, 26);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // FramelessSmallGetTextForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(231, 84);
            this.Controls.Add(this.panelBackground);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FramelessSmallGetTextForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Load += new System.EventHandler(this.FramelessSmallGetTextForm_Load);
            this.panelBackground.ResumeLayout(false);
            this.panelBackground.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
