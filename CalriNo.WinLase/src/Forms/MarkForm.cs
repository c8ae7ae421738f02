/*
 * Hosts one MarkExecution control, docked to fill, in a top-most sizable tool window that has no
 * control box, minimize or maximize button, and no taskbar entry. The constructor builds and
 * localizes the child. Initialize must then be called to give the child its JobContainer and
 * dialog type and to title the window from the current job. The window's location and size
 * round-trip through application Settings: Load restores them and FormClosing writes and saves
 * them.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using CalriNo.MarkerLib.NET;
using CalriNo.WinLase.Properties;

namespace CalriNo.WinLase.Forms
{
    /// <summary>
    /// Mark form provides modeless dialog for marking
    /// </summary>
    internal class MarkForm : Form
    {
        #region Data members

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Child control that fills the client area. It is created in InitializeComponent, so it
        /// exists only after that call, which LocalizeStrings and Initialize both rely on.
        /// </summary>
        private MarkExecution markExecution;
        #endregion Data members

        #region Constructors/Destructors

        /// <summary>
        /// Constructor 
        /// </summary>
        internal MarkForm()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because it forwards to markExecution, which is null
            // until then.
            LocalizeStrings();
        }

        #endregion Constructors/Destructors

        #region Overloads

        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            // Makes sure a native window handle exists once the control has been created.
            if (!this.IsHandleCreated)
            {
                this.CreateHandle();
            }
        }

        #endregion Overloads

        #region Private Methods

        private void LocalizeStrings()
        {
            this.markExecution.LocalizeStrings();
        }

        #endregion Private Methods

        #region Public Methods

        internal void Initialize(JobContainer jobContainer, MarkExecution.MarkDialogType dialogType)
        {
            this.markExecution.JobContainerControl = jobContainer;
            this.markExecution.CurrentDialogType = dialogType;
            // Title is the localized entry, " - " and the job name; for a job named "Part7" it
            // ends in " - Part7". jobContainer and its CurrentJob must be non-null here.
            this.Text = LocalizedStrings.LocStr.GetLocStr(1115) + " - " + jobContainer.CurrentJob.Name;
        }
        #endregion Public Methods

        #region Event Handlers
        /// <summary>
        /// Restore the form's size
        /// </summary>
        private void RestoreFormControls()
        {
            // StartPosition is Manual, so the stored Location replaces the designer default of
            // (10,10). A stored size smaller than MinimumSize (520 x 300) is raised to that
            // minimum by the form.
            this.Location = Settings.Default.MarkFormLocation;
            this.Size = Settings.Default.MarkFormSize;
        }

        /// <summary>
        /// On LOAD event
        /// </summary>
        private void MarkForm_Load(object sender, EventArgs e)
        {
            RestoreFormControls();
        }

        /// <summary>
        /// On CLOSING event
        /// </summary>
        private void MarkForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // New mode and reserved properies should be placed here
            Settings.Default.MarkFormLocation = this.Location;
            Settings.Default.MarkFormSize = this.Size;
            // Writes both values to the settings store so the next MarkForm's Load picks them up.
            Settings.Default.Save();
        }

        #endregion Event Handlers

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.markExecution = new MarkExecution();
            this.SuspendLayout();
            // 
            // markExecution
            // 
            this.markExecution.Dock = DockStyle.Fill;
            this.markExecution.Location = new System.Drawing.Point(0, 0);
            this.markExecution.MinimumSize = new System.Drawing.Size(500, 225);
            this.markExecution.Name = "markExecution";
            this.markExecution.Size = new System.Drawing.Size(562, 269);
            this.markExecution.TabIndex = 0;
            // 
            // MarkForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(562, 269);
            this.ControlBox = false;
            this.Controls.Add(this.markExecution);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Location = new System.Drawing.Point(10, 10);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(520, 300);
            this.Name = "MarkForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Mark Form";
            this.TopMost = true;
            this.Load += new EventHandler(MarkForm_Load);
            this.FormClosing += new FormClosingEventHandler(MarkForm_FormClosing);
            this.ResumeLayout(false);

        }


        #endregion Component Designer generated code
    }
}
