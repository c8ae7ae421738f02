/*
 * Shows a device-file manager control that fills the window and hands it the job given to the
 * constructor. The title depends on whether that job is null. Window location and size are read
 * from application settings on Load, then written back and saved on FormClosing, so the next
 * opening reuses the last placement.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using CalriNo;
using CalriNo.LocalizedStrings;
using CalriNo.WinLase.Properties;

namespace CalriNo.WinLase.Forms
{
  /// <summary>
  /// LECJob file manager form.
  /// </summary>
  public class ManageDeviceFilesForm : System.Windows.Forms.Form
  {
    private System.ComponentModel.IContainer components;
    private CalriNo.MarkerLib.NET.DeviceFileManager deviceFileManager = null;

    protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
        
			}
			base.Dispose( disposing );
		}
    #region Windows Form Designer generated code
    private void InitializeComponent()
		{
      deviceFileManager = new CalriNo.MarkerLib.NET.DeviceFileManager();
			this.SuspendLayout();
			// 
			// deviceFileManager
			// 
			this.deviceFileManager.Dock = System.Windows.Forms.DockStyle.Fill;
			this.deviceFileManager.Job = null;
			this.deviceFileManager.Location = new System.Drawing.Point(0, 0);
			this.deviceFileManager.MinimumSize = new System.Drawing.Size(400, 250);
			this.deviceFileManager.Name = "deviceFileManager";
			this.deviceFileManager.Size = new System.Drawing.Size(479, 303);
			this.deviceFileManager.TabIndex = 0;
			// 
			// ManageDeviceFilesForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(479, 303);
			this.Controls.Add(this.deviceFileManager);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(415, 290);
			this.Name = "ManageDeviceFilesForm";
			this.ShowIcon = false;
			this.Text = "ManageDeviceFilesForm";
			this.Load += new System.EventHandler(this.ManageDeviceFilesForm_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ManageDeviceFilesForm_FormClosing);
			this.ResumeLayout(false);

		}


    #endregion
    #region Constructor
    public ManageDeviceFilesForm(CalriNo.MarkerLib.NET.LECJob job)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

      // This must follow InitializeComponent, which sets Job to null, and come before
      // LocalizeStrings, which reads Job to pick the title.
      deviceFileManager.Job = job;
      //Localize the strings
      LocalizeStrings();
    }
    #endregion

    private void LocalizeStrings()
    {
      if (deviceFileManager.Job != null)
        this.Text = LocStr.GetLocStr(1621); //"Job Files";
      else
        this.Text = LocStr.GetLocStr(4207); //"Device Files";

      // The hosted control localizes its own texts after the form title is set.
      deviceFileManager.LocalizeStrings();
    }

    /// <summary>
    /// Restore Form settings from saved settings.
    /// </summary>
    private void RestoreFormControls()
    {
      this.Location = Settings.Default.ManageDeviceFilesFormLocation;
      this.Size = Settings.Default.ManageDeviceFilesFormSize;
    }

    private void ManageDeviceFilesForm_Load(object sender, System.EventArgs e)
    {
      RestoreFormControls();
    }

    private void ManageDeviceFilesForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
    {
      Settings.Default.ManageDeviceFilesFormLocation = this.Location;
      Settings.Default.ManageDeviceFilesFormSize = this.Size;
      Settings.Default.Save();
    }

  }
}
