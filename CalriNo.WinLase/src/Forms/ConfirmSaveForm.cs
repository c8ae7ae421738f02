using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CalriNo.MarkerLib.NET;

namespace CalriNo.WinLase.Forms
{
    /// <summary>
    /// Asked when several modified jobs are about to close (MainForm.ConfirmSaveAndCloseJobs): lists
    /// them, each ticked, under the "save changes to" text. OK answers with the ticked jobs
    /// (JobSaveList, empty when none is ticked), which the caller saves; Cancel keeps them all open.
    /// </summary>
    internal class ConfirmSaveForm : Form
    {
        private Label labelPrompt;
        private CheckedListBox checkedListBoxJobs;
        private Button buttonOK;
        private Button buttonCancel;

        private LECJob[] jobList;

        internal ConfirmSaveForm()
        {
            InitializeComponent();
            LocalizeStrings();
        }

        /// <summary>
        /// The modified jobs to list; every one starts ticked.
        /// </summary>
        internal LECJob[] JobList
        {
            // Items are added in array order so a list index is also a jobList index, which
            // JobSaveList relies on. Setting it again replaces the list and ticks every item
            // again.
            set
            {
                jobList = value;
                checkedListBoxJobs.Items.Clear();
                foreach (LECJob job in jobList)
                {
                    // Only the file name is shown, so jobs with the same name in different folders
                    // look alike.
                    checkedListBoxJobs.Items.Add(Path.GetFileName(job.FilePath), true);
                }
            }
        }

        /// <summary>
        /// The jobs ticked to be saved, in list order.
        /// </summary>
        internal LECJob[] JobSaveList
        {
            get
            {
                List<LECJob> jobsToSave = new List<LECJob>();
                // CheckedIndices ascend, which gives list order. With nothing ticked the result is
                // an empty array, not null.
                foreach (int index in checkedListBoxJobs.CheckedIndices)
                {
                    jobsToSave.Add(jobList[index]);
                }
                return jobsToSave.ToArray();
            }
        }

        private void LocalizeStrings()
        {
            Text = CalriNo.MarkerLib.NET.LECLibrary.Instance.AppName;
            labelPrompt.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(129);
            buttonOK.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(1);
            buttonCancel.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(2);
        }

        private void InitializeComponent()
        {
            this.labelPrompt = new System.Windows.Forms.Label();
            this.checkedListBoxJobs = new System.Windows.Forms.CheckedListBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelPrompt
            // 
            this.labelPrompt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelPrompt.Location = new System.Drawing.Point(12, 9);
            this.labelPrompt.Name = "labelPrompt";
            this.labelPrompt.Size = new System.Drawing.Size(336, 20);
            this.labelPrompt.TabIndex = 0;
            // 
            // checkedListBoxJobs
            // 
            this.checkedListBoxJobs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkedListBoxJobs.CheckOnClick = true;
            this.checkedListBoxJobs.IntegralHeight = false;
            this.checkedListBoxJobs.Location = new System.Drawing.Point(12, 32);
            this.checkedListBoxJobs.Name = "checkedListBoxJobs";
            this.checkedListBoxJobs.Size = new System.Drawing.Size(336, 150);
            this.checkedListBoxJobs.TabIndex = 1;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(192, 192);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(273, 192);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            // 
            // ConfirmSaveForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(360, 227);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.checkedListBoxJobs);
            this.Controls.Add(this.labelPrompt);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfirmSaveForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }
    }
}
