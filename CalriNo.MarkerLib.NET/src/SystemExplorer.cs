/*
	 * Module Name:	SystemExplorer.cs
	 * Description:	Provide a user interface for LEC devices connected and discovered on the network.
	 * This control allows management of files on the device.
	 * 
	 * Project:		MarkerLib
	 */

using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;

using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// User control for the SystemExplorer.
	/// </summary>
	public sealed class SystemExplorer : UserControl
	{
		#region Constructor/Overrides/Dispose methods
		/// <summary>
		/// The default view is set only after InitializeComponent, because the ExplorerView setter
		/// touches deviceListener and deviceBrowser, which must already exist.
		/// </summary>
		public SystemExplorer()
		{
			//
			// Required by the Windows Form Designer
			//
			InitializeComponent();

			//
			// Ensure default display state.
			//
			ExplorerView = ViewMode.ViewBoth;
		}

		/// <see cref="Control.OnCreateControl"/>
		protected override void OnCreateControl()
		{
			base.OnCreateControl();

			// Forces a window handle, because the library handlers marshal with this.BeginInvoke,
			// which needs one.
			if (!this.IsHandleCreated)
				this.CreateHandle();

			//
			// Ensure default display state.
			//
			ExplorerView = ViewMode.ViewBoth;

			//
			// Once a control is created, it has a parent form.
			//
			this.ParentForm.FormClosing += new FormClosingEventHandler(ParentForm_FormClosing);

			//
			// Register events
			//
			LECLibrary.Instance.OnManagedJobEvent += new LECLibrary.JobEventHandler(LECLibrary_OnManagedJobEvent);
			// Both library handlers are detached in ReleaseResources, which runs on the parent
			// form's FormClosing or on Dispose, whichever comes first.
			LECLibrary.Instance.OnOptionsChangeEvent += new LECLibrary.OptionsChangeNotification(LECLibrary_OnOptionsChangeEvent);

			// Device listening starts only after the library events are hooked up. The listener's
			// resources are released again in ReleaseResources.
			deviceListener.StartListening();
			// Panel2 holds deviceBrowser, so collapsing it hides the file view whatever
			// ExplorerView says.
			splitContainer.Panel2Collapsed = ((LECLibrary.License & 4ul) == 0); // Hide folder view for restricted licenses
		}

		#region IDisposable Members
		/// <summary>
		/// Releases the listener and unhooks events before the designer components go. After
		/// FormClosing has already run, that step does nothing.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			ReleaseResources();

			if (disposing && ( components != null ))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// The flag is set first, so only the first call releases the listener and detaches the two
		/// library events; later calls return at once.
		/// </summary>
		private void ReleaseResources()
		{
			if ( !resourcesReleased )
			{
				resourcesReleased = true;

				//
				// Release all dependent resources.
				//
				if (deviceListener != null)
					deviceListener.ReleaseResources();

				//
				// Deregister events
				//
				LECLibrary.Instance.OnManagedJobEvent -= new LECLibrary.JobEventHandler(LECLibrary_OnManagedJobEvent);
				LECLibrary.Instance.OnOptionsChangeEvent -= new LECLibrary.OptionsChangeNotification(LECLibrary_OnOptionsChangeEvent);
			}
		}
		/// <summary>
		/// Set once by ReleaseResources and never cleared.
		/// </summary>
		private bool resourcesReleased = false;
		private System.ComponentModel.IContainer components;	// Required designer variable.
		#endregion
		#endregion

		#region Public members
		private System.Windows.Forms.ImageList imageListSystem;
		private System.Windows.Forms.SplitContainer splitContainer;
		private DeviceBrowser deviceBrowser;
		private DeviceListener deviceListener;
		private System.Windows.Forms.ContextMenuStrip contextMenuStripDevice;
		private System.Windows.Forms.ToolStripMenuItem configureToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem iODiagnosticsToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem releaseToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem connectToolStripMenuItem;
		#region View mode enumeration
		/// <summary>
		/// Chooses which of the two child views is visible.
		/// </summary>
		public enum ViewMode
		{
			DeviceViewOnly,
			FolderViewOnly,
			ViewBoth
		}
		/// <summary>
		/// Backing field for ExplorerView. It starts as ViewBoth, and both the constructor and
		/// OnCreateControl set it to ViewBoth again.
		/// </summary>
		private ViewMode viewMode = ViewMode.ViewBoth;
		#endregion

		#region ExplorerView property
		/// <summary>
		/// Control the visibility of both the device view and the folder view. Allow any one view to be displayed.
		/// </summary>
		public ViewMode ExplorerView
		{
			// Stores the mode, then sets Visible on the two children. A value outside the enum is
			// still stored, but hits the default branch and leaves visibility as it was.
			set
			{
				viewMode = value;
				switch (viewMode)
				{
					default:
						break;
					case ViewMode.ViewBoth:
						deviceListener.Visible = true;
						deviceBrowser.Visible = true;
						break;
					case ViewMode.DeviceViewOnly:
						deviceListener.Visible = true;
						deviceBrowser.Visible = false;
						break;
					case ViewMode.FolderViewOnly:
						deviceListener.Visible = false;
						deviceBrowser.Visible = true;
						break;
				}
			}
			get { return viewMode; }
		}
		#endregion

		#region LocalizeStrings method
		/// <summary>
		/// Replaces the menu texts with strings looked up by numeric id, then lets both child
		/// controls localize their own strings.
		/// </summary>
		public void LocalizeStrings()
		{
			configureToolStripMenuItem.Text = LocStr.GetLocStr(1977 /* &Configure... */);
			connectToolStripMenuItem.Text = LocStr.GetLocStr(2122 /* Connect */);
			releaseToolStripMenuItem.Text = LocStr.GetLocStr(2123 /* Release */);
			iODiagnosticsToolStripMenuItem.Text = LocStr.GetLocStr(2271 /* I/&O Diagnostics... */);

			deviceBrowser.LocalizeStrings();
			deviceListener.LocalizeStrings();
		}
		#endregion

		#region Reset method
		/// <summary>
		/// Delegates to the listener. It also runs when a DeviceDetection option change arrives
		/// from another sender.
		/// </summary>
		public void Reset()
		{
			deviceListener.Reset();
		}
		#endregion
		#endregion

		#region Public event handlers
		#region ParentForm_FormClosing event handler
		private void ParentForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			ReleaseResources();
		}
		#endregion

		#region deviceListener_OnDropFilesOnDevice event handler
		/// <summary>
		/// Passes files dropped from outside onto a device folder to the browser, together with the
		/// overwrite choice from the event.
		/// </summary>
		private void deviceListener_OnDropFilesOnDevice(object sender, LECDropFilesOnDeviceEventArgs e)
		{
			deviceBrowser.AddFiles(e.folder, e.files, e.overwrite);
		}
		#endregion
		#region deviceListener_OnDropDeviceFilesOnDevice event handler
		/// <summary>
		/// Passes a drag between two devices to the browser, which copies the listed files from the
		/// source folder to the target folder.
		/// </summary>
		private void deviceListener_OnDropDeviceFilesOnDevice(object sender, LECDropDeviceFilesOnDeviceEventArgs e)
		{
			deviceBrowser.CopyFilesBetweenDevices(e.sourceDevice, e.sourceFolder, e.targetFolder, e.files, e.overwrite);
		}
		#endregion
		#region deviceListener_MouseDown event handler
		/// <summary>
		/// Acts only on a right-click raised by a detected device. Item visibility comes from the
		/// library flags; Configure, Connect and Release are then all disabled and re-enabled by
		/// state. Example: STATUS_CONNECTED enables Configure and Release, while Connect stays off.
		/// A state that is not listed keeps all three disabled.
		/// </summary>
		private void deviceListener_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right && sender is BaseDetectedDevice)
			{
				configureToolStripMenuItem.Visible = LECLibrary.Instance.SystemConfigurationEnabled;
				toolStripSeparator1.Visible = LECLibrary.Instance.SystemConfigurationEnabled;
				iODiagnosticsToolStripMenuItem.Visible = false;
				toolStripSeparator2.Visible = false;
				connectToolStripMenuItem.Visible = LECLibrary.Instance.ConnectToDeviceEnabled;
				releaseToolStripMenuItem.Visible = true;

				configureToolStripMenuItem.Enabled = false;
				connectToolStripMenuItem.Enabled = false;
				releaseToolStripMenuItem.Enabled = false;

				BaseDetectedDevice device = sender as BaseDetectedDevice;

				// Modify device context menu according to its device state.
				switch (device.StateCode)
				{
					case ConnectionStatus.STATUS_NONE:
						connectToolStripMenuItem.Enabled = true;
						configureToolStripMenuItem.Enabled = true;
						break;
					case ConnectionStatus.STATUS_CONNECTED:
						configureToolStripMenuItem.Enabled = true;
						releaseToolStripMenuItem.Enabled = true;
						break;
					// Only allow configuration in these states.
					case ConnectionStatus.STATUS_BUSY:
					case ConnectionStatus.STATUS_UPDATING_FIRMWARE:
					case ConnectionStatus.STATUS_UPDATING_STATUSDATA:
						configureToolStripMenuItem.Enabled = true;
						break;
				}

				contextMenuStripDevice.Show(this.PointToScreen(e.Location));
				// The click handlers read Tag to find the device the menu was opened for.
				contextMenuStripDevice.Tag = device;
			}
		}
		#endregion
		#region configureToolStripMenuItem_Click event handler
		/// <summary>
		/// When Tag holds no detected device, the dialog starts with SetDevice(null). Otherwise it
		/// is given the tagged device. ShowDialog blocks until the dialog closes.
		/// </summary>
		private void configureToolStripMenuItem_Click(object sender, EventArgs e)
		{
			DeviceConfiguratorForm configForm = null;
			if (contextMenuStripDevice.Tag == null ||
				!(contextMenuStripDevice.Tag is BaseDetectedDevice))
			{
				configForm = new DeviceConfiguratorForm();
				// Nothing is selected. Start from scratch (Detect --> Configure)
				configForm.SetDevice(null);
			}
			else
			{
				configForm = new DeviceConfiguratorForm();
				// A device in the list is selected. Configure it.
				configForm.SetDevice(contextMenuStripDevice.Tag as BaseDetectedDevice);
			}
			configForm.ShowDialog();
		}
		#endregion
		#region connectToolStripMenuItem_Click event handler
		/// <summary>
		/// Returns silently when Tag does not hold a detected device. Any response other than
		/// RESPONSE_ALLOK appears in an error box, with the response name after a blank line.
		/// </summary>
		private void connectToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (contextMenuStripDevice.Tag == null ||
				!(contextMenuStripDevice.Tag is BaseDetectedDevice))
				return;

			LECResponse connectResult = LECLibrary.Instance.ConnectLECDevice(contextMenuStripDevice.Tag as BaseDetectedDevice);
			if (connectResult != LECResponse.RESPONSE_ALLOK)
			{
				MessageBox.Show(LocStr.GetLocStr(4309 /* Failed to connect to device. */) + "\r\n\r\n" + Convert.ToString(connectResult), LocStr.GetLocStr(4191 /* Connect device */), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		#endregion
		#region releaseToolStripMenuItem_Click event handler
		/// <summary>
		/// Mirrors the connect handler: silent without a tagged device, and an error box for any
		/// response other than RESPONSE_ALLOK.
		/// </summary>
		private void releaseToolStripMenuItem_Click(object sender, EventArgs e)
		{
            if (contextMenuStripDevice.Tag == null ||
                !(contextMenuStripDevice.Tag is BaseDetectedDevice))
                return;

			LECResponse disconnectResult = LECLibrary.Instance.DisconnectLECDevice(contextMenuStripDevice.Tag as BaseDetectedDevice);
			if (disconnectResult != LECResponse.RESPONSE_ALLOK)
				{
				MessageBox.Show(LocStr.GetLocStr(4310 /* Failed to disconnect from device. */) + "\r\n\r\n" + Convert.ToString(disconnectResult), LocStr.GetLocStr(2123 /* Release */), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
		}
		#endregion
		#endregion

		#region Private event handlers
		#region LECLibrary_OnManagedJobEvent event handler
		/// <summary>
		/// Does nothing until the parent form has a handle. Calls from another thread are queued to
		/// the UI thread with BeginInvoke and run asynchronously.
		/// </summary>
		private void LECLibrary_OnManagedJobEvent(object sender, LECJobEventArgs e)
		{
			if (this.ParentForm == null)
				return;

			if (!this.ParentForm.IsHandleCreated)
				return;

			// Needed to cross thread boundaries.
			if (this.ParentForm.InvokeRequired)
			{
				object[] objArray = new object[2] { sender, e };
				this.BeginInvoke(new LECLibrary.JobEventHandler(this.Invoke_OnManagedJobEvent), objArray);
			}
			else
			{
				Invoke_OnManagedJobEvent(sender, e);
			}
		}

		/// <summary>
		/// Handles only events whose sender is a DeviceListener. For OnSelect, the first element
		/// chooses the browser view: a device shows its storage list, a storage shows its folders,
		/// and a folder shows its files. A null or empty array, or any other element type, clears
		/// the browser, and so does OnClearSelection.
		/// </summary>
		private void Invoke_OnManagedJobEvent(object sender, LECJobEventArgs e)
		{
			if (!(sender is DeviceListener))
				return;

			switch (e.eventType)
			{
				case LECJobEventType.OnSelect:
					if (e.objArray == null || e.objArray.Length == 0)
					{
						deviceBrowser.Clear();
						break;
					}
					if (e.objArray[0] is BaseDetectedDevice)
					{
						deviceBrowser.DisplayStorageList(e.objArray[0] as BaseDetectedDevice);
						break;
					}
					if (e.objArray[0] is LECDeviceStorage)
					{
						deviceBrowser.DisplayFolderList(e.objArray[0] as LECDeviceStorage);
						break;
					}
					if (e.objArray[0] is LECDeviceFolders)
					{
						deviceBrowser.DisplayFileList(e.objArray[0] as LECDeviceFolders);
						break;
					}
					deviceBrowser.Clear();
					break;
				case LECJobEventType.OnClearSelection:
					deviceBrowser.Clear();
					break;
				default:
					break;
			}
		}
		#endregion

		#region LECLibrary_OnOptionsChangeEvent event handler
		/// <summary>
		/// Uses the same handle guard and thread marshaling as the job event handler.
		/// </summary>
		private void LECLibrary_OnOptionsChangeEvent(object sender, LECOptionEventArgs e)
		{
			if (this.ParentForm == null)
				return;

			if (!this.ParentForm.IsHandleCreated)
				return;

			// Needed to cross thread boundaries.
			if (this.ParentForm.InvokeRequired)
			{
				object[] objArray = new object[2] { sender, e };
				this.BeginInvoke(new LECLibrary.OptionsChangeNotification(this.Invoke_OnOptionsChangeEvent), objArray);
			}
			else
			{
				Invoke_OnOptionsChangeEvent(sender, e);
			}
		}

		/// <summary>
		/// Ignores changes this control sent itself. A DeviceDetection change resets the listener;
		/// other option types are ignored.
		/// </summary>
		private void Invoke_OnOptionsChangeEvent(object sender, LECOptionEventArgs e)
		{
			if (sender == (object)this)
				return;

			switch(e.type)
			{
				case LECOptionsType.DeviceDetection:
					Reset();
					break;
			}
		}
		#endregion
		#endregion

		#region Private methods
		#region InitializeComponent method
		/// <summary>
		/// Designer layout: the listener sits in the top panel of a horizontal split and the
		/// browser in the bottom panel. The listener's mouse-down and drop events are wired to the
		/// handlers above. The I/O Diagnostics item has no click handler.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.imageListSystem = new System.Windows.Forms.ImageList(this.components);
			this.splitContainer = new System.Windows.Forms.SplitContainer();
			this.deviceListener = new CalriNo.MarkerLib.NET.DeviceListener();
			this.deviceBrowser = new CalriNo.MarkerLib.NET.DeviceBrowser();
			this.contextMenuStripDevice = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.configureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.iODiagnosticsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.connectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.releaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.splitContainer.Panel1.SuspendLayout();
			this.splitContainer.Panel2.SuspendLayout();
			this.splitContainer.SuspendLayout();
			this.contextMenuStripDevice.SuspendLayout();
			this.SuspendLayout();
			// 
			// imageListSystem
			// 
			this.imageListSystem.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.imageListSystem.ImageSize = new System.Drawing.Size(16, 16);
			this.imageListSystem.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// splitContainer
			// 
			this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer.Location = new System.Drawing.Point(0, 0);
			this.splitContainer.Name = "splitContainer";
			this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer.Panel1
			// 
			this.splitContainer.Panel1.Controls.Add(this.deviceListener);
			// 
			// splitContainer.Panel2
			// 
			this.splitContainer.Panel2.Controls.Add(this.deviceBrowser);
			this.splitContainer.Size = new System.Drawing.Size(283, 249);
			this.splitContainer.SplitterDistance = 123;
			this.splitContainer.TabIndex = 6;
			// 
			// deviceListener
			// 
			this.deviceListener.AllowDrop = true;
			this.deviceListener.Dock = System.Windows.Forms.DockStyle.Fill;
			this.deviceListener.Location = new System.Drawing.Point(0, 0);
			this.deviceListener.Name = "deviceListener";
			this.deviceListener.Size = new System.Drawing.Size(283, 123);
			this.deviceListener.TabIndex = 0;
			this.deviceListener.DeviceListenerMouseDown += deviceListener_MouseDown;
			this.deviceListener.OnDropDeviceFilesOnDevice += deviceListener_OnDropDeviceFilesOnDevice;
			this.deviceListener.OnDropFilesOnDevice += deviceListener_OnDropFilesOnDevice;
			// 
			// deviceBrowser
			// 
			this.deviceBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.deviceBrowser.Location = new System.Drawing.Point(0, 0);
			this.deviceBrowser.Name = "deviceBrowser";
			this.deviceBrowser.Size = new System.Drawing.Size(283, 122);
			this.deviceBrowser.TabIndex = 0;
			// 
			// contextMenuStripDevice
			// 
			this.contextMenuStripDevice.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.configureToolStripMenuItem,
            this.toolStripSeparator1,
            this.iODiagnosticsToolStripMenuItem,
            this.toolStripSeparator2,
            this.connectToolStripMenuItem,
            this.releaseToolStripMenuItem});
			this.contextMenuStripDevice.Name = "contextMenuStripDevice";
			this.contextMenuStripDevice.Size = new System.Drawing.Size(165, 126);
			// 
			// configureToolStripMenuItem
			// 
			this.configureToolStripMenuItem.Name = "configureToolStripMenuItem";
			this.configureToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
			this.configureToolStripMenuItem.Text = "Configure...";
			this.configureToolStripMenuItem.Click += new System.EventHandler(this.configureToolStripMenuItem_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(161, 6);
			// 
			// iODiagnosticsToolStripMenuItem
			// 
			this.iODiagnosticsToolStripMenuItem.Name = "iODiagnosticsToolStripMenuItem";
			this.iODiagnosticsToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
			this.iODiagnosticsToolStripMenuItem.Text = "I/O Diagnostics...";
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(161, 6);
			// 
			// connectToolStripMenuItem
			// 
			this.connectToolStripMenuItem.Name = "connectToolStripMenuItem";
			this.connectToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
			this.connectToolStripMenuItem.Text = "Connect";
			this.connectToolStripMenuItem.Click += new System.EventHandler(this.connectToolStripMenuItem_Click);
			// 
			// releaseToolStripMenuItem
			// 
			this.releaseToolStripMenuItem.Name = "releaseToolStripMenuItem";
			this.releaseToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
			this.releaseToolStripMenuItem.Text = "Disconnect";
			this.releaseToolStripMenuItem.Click += new System.EventHandler(this.releaseToolStripMenuItem_Click);
			// 
			// SystemExplorer
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.splitContainer);
			this.Name = "SystemExplorer";
			this.Size = new System.Drawing.Size(283, 249);
			this.splitContainer.Panel1.ResumeLayout(false);
			this.splitContainer.Panel2.ResumeLayout(false);
			this.splitContainer.ResumeLayout(false);
			this.contextMenuStripDevice.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
