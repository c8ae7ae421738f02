/*
 * Shows the state of four output bits from a detected device as indicator circles: a filled green
 * circle when a bit is set, a hollow black one when it is clear. Initialize fills the label array
 * with the four indicator labels, and the update method then indexes that array, so Initialize
 * must run before any update. The selected device ID and friendly name are written to the Watch
 * settings and read back from them. With no device, the four panels are disabled and every
 * indicator shows as clear.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// This control displays the state of the User Out bits on the LMC board/DIO expansion board.
	/// </summary>
	public sealed class UserOutWatch : BaseIOWatch
	{	
		#region Private fields
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolStripLabel toolStripLabelInPort0;
		private System.Windows.Forms.ToolStripLabel toolStripLabel2;
		private System.Windows.Forms.ToolStripLabel toolStripLabel11;
		private System.Windows.Forms.ToolStripLabel toolStripLabel12;
		private System.Windows.Forms.ToolStripLabel toolStripLabel3;
		private System.Windows.Forms.ToolStripLabel toolStripLabel4;
		private System.Windows.Forms.ToolStripLabel toolStripLabel5;
		private System.Windows.Forms.ToolStripLabel toolStripLabel6;
		private System.Windows.Forms.ToolStripLabel toolStripLabel7;
		private System.Windows.Forms.ToolStripLabel toolStripLabel8;
		private System.Windows.Forms.ToolStripLabel toolStripLabel9;
		private System.Windows.Forms.ToolStripLabel toolStripLabel10;
		private System.Windows.Forms.ToolStripLabel toolStripLabelInPort1;
		private System.Windows.Forms.ToolStripLabel toolStripLabel1;
		private System.Windows.Forms.ToolStripLabel toolStripLabel13;
		private System.Windows.Forms.ToolStripLabel toolStripLabel14;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel;
		private System.Windows.Forms.Panel panelUserOut1;
		private System.Windows.Forms.Label labelUserOut1;
		private System.Windows.Forms.Label labelLEDUserOut1;
		private System.Windows.Forms.Panel panelUserOut2;
		private System.Windows.Forms.Label labelUserOut2;
		private System.Windows.Forms.Label labelLEDUserOut2;
		private System.Windows.Forms.Panel panelUserOut3;
		private System.Windows.Forms.Label labelUserOut3;
		private System.Windows.Forms.Label labelLEDUserOut3;
		private System.Windows.Forms.Panel panelUserOut4;
		private System.Windows.Forms.Label labelUserOut4;
		private System.Windows.Forms.Label labelLEDUserOut4;
		/// <summary>
		/// Has 20 slots, but only indexes 0 to 3 are filled by CreateControlArray and read by the
		/// update loop.
		/// </summary>
		private Label[] label = new Label[20];

		#endregion

		#region Constructors
		public UserOutWatch()
		{
			InitializeComponent();
		}
		#endregion

		#region Protected methods
		protected override void OnCreateControl()
		{
			base.OnCreateControl();

			if (!this.IsHandleCreated)
			{
				// Creates the window handle.
				this.CreateHandle();
			}
		}

		public override void LocalizeStrings()
		{
		}

		protected override void Initialize()
		{
			base.Initialize();

			CreateControlArray();
			ApplyCustomLabels();
		}

		private void CreateControlArray()
		{
			// Index order must match the loop order in Invoke_OnUpdateDeviceState: index 0 is User
			// Out 1 and maps to bit 10, and index 3 is User Out 4 and maps to bit 13.
			label[0] = labelLEDUserOut1;
			label[1] = labelLEDUserOut2;
			label[2] = labelLEDUserOut3;
			label[3] = labelLEDUserOut4;
		}

		private void ApplyCustomLabels()
		{
		}

		protected override void SaveDeviceNames(string deviceID, string friendlyName)
		{
			// Stores the selection in the Watch settings so that GetDeviceNames can return it
			// later.
			Properties.Watch.Default.UserOutWatchDeviceID = deviceID;
			Properties.Watch.Default.UserOutWatchDeviceName = friendlyName;
		}

		protected override void GetDeviceNames(ref string deviceID, ref string friendlyName)
		{
			deviceID = Properties.Watch.Default.UserOutWatchDeviceID;
			friendlyName = Properties.Watch.Default.UserOutWatchDeviceName;
		}
		#endregion

		#region Overrides
		protected override void Invoke_OnUpdateDeviceState(BaseDetectedDevice baseDevice)
		{
			// Stays 0 when no device is passed in, so every indicator is drawn as clear.
			uint userOut = 0;

			if (baseDevice != null)
			{
				userOut = baseDevice.CurrentDIO;
			}

			panelUserOut1.Enabled = baseDevice != null;
			panelUserOut2.Enabled = baseDevice != null;
			panelUserOut3.Enabled = baseDevice != null;
			panelUserOut4.Enabled = baseDevice != null;

			int o = 0;

			// Bits 10 to 13 map to indicators 0 to 3. For example, CurrentDIO 3072 (1024 + 2048)
			// sets bits 10 and 11, so User Out 1 and 2 turn green and User Out 3 and 4 stay
			// hollow.
			for (int i = 10; i < 14; i++)
			{
				int x = (int)Math.Pow(2, i);

				if ((userOut & x) > 0)
				{
					label[o].Text = "●";
					label[o].ForeColor = Color.Green;
				}
				else
				{
					label[o].Text = "○";
					label[o].ForeColor = Color.Black;
				}

				o++;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// disposing is true only on an explicit Dispose call, and only then is the designer
			// container released.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Designer generated methods
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
			this.toolStripLabelInPort0 = new System.Windows.Forms.ToolStripLabel();
			this.toolStripLabel12 = new System.Windows.Forms.ToolStripLabel();
			this.toolStripLabel11 = new System.Windows.Forms.ToolStripLabel();
			this.toolStripLabel4 = new System.Windows.Forms.ToolStripLabel();
			this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
			this.toolStripLabel6 = new System.Windows.Forms.ToolStripLabel();
			this.toolStripLabel5 = new System.Windows.Forms.ToolStripLabel();
			this.toolStripLabel8 = new System.Windows.Forms.ToolStripLabel();
			this.toolStripLabel7 = new System.Windows.Forms.ToolStripLabel();
			this.toolStripLabel10 = new System.Windows.Forms.ToolStripLabel();
			this.toolStripLabel9 = new System.Windows.Forms.ToolStripLabel();
			this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
			this.toolStripLabelInPort1 = new System.Windows.Forms.ToolStripLabel();
			this.toolStripLabel13 = new System.Windows.Forms.ToolStripLabel();
			this.toolStripLabel14 = new System.Windows.Forms.ToolStripLabel();
			this.flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
			this.panelUserOut1 = new System.Windows.Forms.Panel();
			this.labelUserOut1 = new System.Windows.Forms.Label();
			this.labelLEDUserOut1 = new System.Windows.Forms.Label();
			this.panelUserOut2 = new System.Windows.Forms.Panel();
			this.labelUserOut2 = new System.Windows.Forms.Label();
			this.labelLEDUserOut2 = new System.Windows.Forms.Label();
			this.panelUserOut3 = new System.Windows.Forms.Panel();
			this.labelUserOut3 = new System.Windows.Forms.Label();
			this.labelLEDUserOut3 = new System.Windows.Forms.Label();
			this.panelUserOut4 = new System.Windows.Forms.Panel();
			this.labelUserOut4 = new System.Windows.Forms.Label();
			this.labelLEDUserOut4 = new System.Windows.Forms.Label();
			this.flowLayoutPanel.SuspendLayout();
			this.panelUserOut1.SuspendLayout();
			this.panelUserOut2.SuspendLayout();
			this.panelUserOut3.SuspendLayout();
			this.panelUserOut4.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStripLabel2
			// 
			this.toolStripLabel2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
			this.toolStripLabel2.Name = "toolStripLabel2";
			this.toolStripLabel2.Size = new System.Drawing.Size(14, 22);
			this.toolStripLabel2.Text = "●";
			// 
			// toolStripLabelInPort0
			// 
			this.toolStripLabelInPort0.Name = "toolStripLabelInPort0";
			this.toolStripLabelInPort0.Size = new System.Drawing.Size(52, 22);
			this.toolStripLabelInPort0.Text = "User In 1";
			// 
			// toolStripLabel12
			// 
			this.toolStripLabel12.ForeColor = System.Drawing.Color.Red;
			this.toolStripLabel12.Name = "toolStripLabel12";
			this.toolStripLabel12.Size = new System.Drawing.Size(14, 22);
			this.toolStripLabel12.Text = "●";
			// 
			// toolStripLabel11
			// 
			this.toolStripLabel11.Name = "toolStripLabel11";
			this.toolStripLabel11.Size = new System.Drawing.Size(52, 22);
			this.toolStripLabel11.Text = "User In 7";
			// 
			// toolStripLabel4
			// 
			this.toolStripLabel4.ForeColor = System.Drawing.Color.Red;
			this.toolStripLabel4.Name = "toolStripLabel4";
			this.toolStripLabel4.Size = new System.Drawing.Size(14, 22);
			this.toolStripLabel4.Text = "●";
			// 
			// toolStripLabel3
			// 
			this.toolStripLabel3.Name = "toolStripLabel3";
			this.toolStripLabel3.Size = new System.Drawing.Size(52, 22);
			this.toolStripLabel3.Text = "User In 3";
			// 
			// toolStripLabel6
			// 
			this.toolStripLabel6.ForeColor = System.Drawing.Color.Red;
			this.toolStripLabel6.Name = "toolStripLabel6";
			this.toolStripLabel6.Size = new System.Drawing.Size(14, 22);
			this.toolStripLabel6.Text = "●";
			// 
			// toolStripLabel5
			// 
			this.toolStripLabel5.Name = "toolStripLabel5";
			this.toolStripLabel5.Size = new System.Drawing.Size(52, 22);
			this.toolStripLabel5.Text = "User In 4";
			// 
			// toolStripLabel8
			// 
			this.toolStripLabel8.ForeColor = System.Drawing.Color.Red;
			this.toolStripLabel8.Name = "toolStripLabel8";
			this.toolStripLabel8.Size = new System.Drawing.Size(14, 22);
			this.toolStripLabel8.Text = "●";
			// 
			// toolStripLabel7
			// 
			this.toolStripLabel7.Name = "toolStripLabel7";
			this.toolStripLabel7.Size = new System.Drawing.Size(52, 22);
			this.toolStripLabel7.Text = "User In 5";
			// 
			// toolStripLabel10
			// 
			this.toolStripLabel10.ForeColor = System.Drawing.Color.Red;
			this.toolStripLabel10.Name = "toolStripLabel10";
			this.toolStripLabel10.Size = new System.Drawing.Size(14, 22);
			this.toolStripLabel10.Text = "●";
			// 
			// toolStripLabel9
			// 
			this.toolStripLabel9.Name = "toolStripLabel9";
			this.toolStripLabel9.Size = new System.Drawing.Size(52, 22);
			this.toolStripLabel9.Text = "User In 6";
			// 
			// toolStripLabel1
			// 
			this.toolStripLabel1.ForeColor = System.Drawing.Color.Red;
			this.toolStripLabel1.Name = "toolStripLabel1";
			this.toolStripLabel1.Size = new System.Drawing.Size(14, 22);
			this.toolStripLabel1.Text = "●";
			// 
			// toolStripLabelInPort1
			// 
			this.toolStripLabelInPort1.Name = "toolStripLabelInPort1";
			this.toolStripLabelInPort1.Size = new System.Drawing.Size(52, 22);
			this.toolStripLabelInPort1.Text = "User In 2";
			// 
			// toolStripLabel13
			// 
			this.toolStripLabel13.ForeColor = System.Drawing.Color.Red;
			this.toolStripLabel13.Name = "toolStripLabel13";
			this.toolStripLabel13.Size = new System.Drawing.Size(14, 22);
			this.toolStripLabel13.Text = "●";
			// 
			// toolStripLabel14
			// 
			this.toolStripLabel14.Name = "toolStripLabel14";
			this.toolStripLabel14.Size = new System.Drawing.Size(52, 22);
			this.toolStripLabel14.Text = "User In 8";
			// 
			// flowLayoutPanel
			// 
			this.flowLayoutPanel.BackColor = System.Drawing.SystemColors.ControlLight;
			this.flowLayoutPanel.Controls.Add(this.panelUserOut1);
			this.flowLayoutPanel.Controls.Add(this.panelUserOut2);
			this.flowLayoutPanel.Controls.Add(this.panelUserOut3);
			this.flowLayoutPanel.Controls.Add(this.panelUserOut4);
			this.flowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.flowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			this.flowLayoutPanel.Location = new System.Drawing.Point(0, 21);
			this.flowLayoutPanel.Name = "flowLayoutPanel";
			this.flowLayoutPanel.Size = new System.Drawing.Size(226, 197);
			this.flowLayoutPanel.TabIndex = 3;
			// 
			// panelUserOut1
			// 
			this.panelUserOut1.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.panelUserOut1.BackColor = System.Drawing.SystemColors.Window;
			this.panelUserOut1.Controls.Add(this.labelUserOut1);
			this.panelUserOut1.Controls.Add(this.labelLEDUserOut1);
			this.panelUserOut1.Location = new System.Drawing.Point(3, 3);
			this.panelUserOut1.Name = "panelUserOut1";
			this.panelUserOut1.Size = new System.Drawing.Size(150, 25);
			this.panelUserOut1.TabIndex = 15;
			// 
			// labelUserOut1
			// 
			this.labelUserOut1.AutoEllipsis = true;
			this.labelUserOut1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelUserOut1.Location = new System.Drawing.Point(25, 5);
			this.labelUserOut1.Name = "labelUserOut1";
			this.labelUserOut1.Size = new System.Drawing.Size(125, 15);
			this.labelUserOut1.TabIndex = 1;
			this.labelUserOut1.Text = "User Out 1";
			this.labelUserOut1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelLEDUserOut1
			// 
			this.labelLEDUserOut1.Dock = System.Windows.Forms.DockStyle.Left;
			this.labelLEDUserOut1.Font = new System.Drawing.Font("Times New Roman", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelLEDUserOut1.Location = new System.Drawing.Point(0, 0);
			this.labelLEDUserOut1.Name = "labelLEDUserOut1";
			this.labelLEDUserOut1.Size = new System.Drawing.Size(25, 25);
			this.labelLEDUserOut1.TabIndex = 0;
			this.labelLEDUserOut1.Text = "○";
			this.labelLEDUserOut1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// panelUserOut2
			// 
			this.panelUserOut2.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.panelUserOut2.BackColor = System.Drawing.SystemColors.Window;
			this.panelUserOut2.Controls.Add(this.labelUserOut2);
			this.panelUserOut2.Controls.Add(this.labelLEDUserOut2);
			this.panelUserOut2.Location = new System.Drawing.Point(3, 34);
			this.panelUserOut2.Name = "panelUserOut2";
			this.panelUserOut2.Size = new System.Drawing.Size(150, 25);
			this.panelUserOut2.TabIndex = 16;
			// 
			// labelUserOut2
			// 
			this.labelUserOut2.AutoEllipsis = true;
			this.labelUserOut2.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelUserOut2.Location = new System.Drawing.Point(25, 5);
			this.labelUserOut2.Name = "labelUserOut2";
			this.labelUserOut2.Size = new System.Drawing.Size(125, 15);
			this.labelUserOut2.TabIndex = 1;
			this.labelUserOut2.Text = "User Out 2";
			this.labelUserOut2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelLEDUserOut2
			// 
			this.labelLEDUserOut2.Dock = System.Windows.Forms.DockStyle.Left;
			this.labelLEDUserOut2.Font = new System.Drawing.Font("Times New Roman", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelLEDUserOut2.Location = new System.Drawing.Point(0, 0);
			this.labelLEDUserOut2.Name = "labelLEDUserOut2";
			this.labelLEDUserOut2.Size = new System.Drawing.Size(25, 25);
			this.labelLEDUserOut2.TabIndex = 0;
			this.labelLEDUserOut2.Text = "○";
			this.labelLEDUserOut2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// panelUserOut3
			// 
			this.panelUserOut3.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.panelUserOut3.BackColor = System.Drawing.SystemColors.Window;
			this.panelUserOut3.Controls.Add(this.labelUserOut3);
			this.panelUserOut3.Controls.Add(this.labelLEDUserOut3);
			this.panelUserOut3.Location = new System.Drawing.Point(3, 65);
			this.panelUserOut3.Name = "panelUserOut3";
			this.panelUserOut3.Size = new System.Drawing.Size(150, 25);
			this.panelUserOut3.TabIndex = 17;
			// 
			// labelUserOut3
			// 
			this.labelUserOut3.AutoEllipsis = true;
			this.labelUserOut3.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelUserOut3.Location = new System.Drawing.Point(25, 5);
			this.labelUserOut3.Name = "labelUserOut3";
			this.labelUserOut3.Size = new System.Drawing.Size(125, 15);
			this.labelUserOut3.TabIndex = 1;
			this.labelUserOut3.Text = "User Out 3";
			this.labelUserOut3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelLEDUserOut3
			// 
			this.labelLEDUserOut3.Dock = System.Windows.Forms.DockStyle.Left;
			this.labelLEDUserOut3.Font = new System.Drawing.Font("Times New Roman", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelLEDUserOut3.Location = new System.Drawing.Point(0, 0);
			this.labelLEDUserOut3.Name = "labelLEDUserOut3";
			this.labelLEDUserOut3.Size = new System.Drawing.Size(25, 25);
			this.labelLEDUserOut3.TabIndex = 0;
			this.labelLEDUserOut3.Text = "○";
			this.labelLEDUserOut3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// panelUserOut4
			// 
			this.panelUserOut4.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.panelUserOut4.BackColor = System.Drawing.SystemColors.Window;
			this.panelUserOut4.Controls.Add(this.labelUserOut4);
			this.panelUserOut4.Controls.Add(this.labelLEDUserOut4);
			this.panelUserOut4.Location = new System.Drawing.Point(3, 96);
			this.panelUserOut4.Name = "panelUserOut4";
			this.panelUserOut4.Size = new System.Drawing.Size(150, 25);
			this.panelUserOut4.TabIndex = 18;
			// 
			// labelUserOut4
			// 
			this.labelUserOut4.AutoEllipsis = true;
			this.labelUserOut4.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelUserOut4.Location = new System.Drawing.Point(25, 5);
			this.labelUserOut4.Name = "labelUserOut4";
			this.labelUserOut4.Size = new System.Drawing.Size(125, 15);
			this.labelUserOut4.TabIndex = 1;
			this.labelUserOut4.Text = "User Out 4";
			this.labelUserOut4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelLEDUserOut4
			// 
			this.labelLEDUserOut4.Dock = System.Windows.Forms.DockStyle.Left;
			this.labelLEDUserOut4.Font = new System.Drawing.Font("Times New Roman", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelLEDUserOut4.Location = new System.Drawing.Point(0, 0);
			this.labelLEDUserOut4.Name = "labelLEDUserOut4";
			this.labelLEDUserOut4.Size = new System.Drawing.Size(25, 25);
			this.labelLEDUserOut4.TabIndex = 0;
			this.labelLEDUserOut4.Text = "○";
			this.labelLEDUserOut4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// UserOutWatch
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.flowLayoutPanel);
			this.Name = "UserOutWatch";
			this.Size = new System.Drawing.Size(226, 218);
			this.Controls.SetChildIndex(this.flowLayoutPanel, 0);
			this.flowLayoutPanel.ResumeLayout(false);
			this.panelUserOut1.ResumeLayout(false);
			this.panelUserOut2.ResumeLayout(false);
			this.panelUserOut3.ResumeLayout(false);
			this.panelUserOut4.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
