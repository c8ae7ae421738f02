/*
 * Shows controller status in a WinForms user control as coloured "●"/"○" glyph labels, one row per
 * item, stacked in a top-down flow panel. Invoke_OnUpdateDeviceState reads a digital I/O word and
 * a temperature from the given device and sets the glyphs for four interlocks, the watchdog, the
 * controller error and the controller temperature. The head rows are only enabled or disabled.
 * Initialize must run before any state update, because the interlock array stays full of nulls
 * until CreateControlArray fills it. The device ID and friendly name are stored in, and read back
 * from, the Watch settings.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace CalriNo.MarkerLib.NET
{
    public sealed class SystemStatusWatch : BaseIOWatch
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Interlock LED labels in display order. Index i shows DIO bit 6 + i, so the array length
        /// must stay 4 to match the update loop.
        /// </summary>
        private Label[] label = new Label[4];

        public SystemStatusWatch()
        {
            InitializeComponent();
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            // Creates the window handle if it does not exist yet, so the control has one as soon
            // as it is created.
            if (!this.IsHandleCreated)
                this.CreateHandle();
        }

        public override void LocalizeStrings()
        {

        }

        /// <summary>
        /// The base class initialises first, then the interlock array is filled from the designer
        /// fields, which exist only after InitializeComponent.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();

            CreateControlArray();
            ApplyCustomLabels();
        }

        private void CreateControlArray()
        {
            label[0] = labelLEDInterlock1;
            label[1] = labelLEDInterlock2;
            label[2] = labelLEDInterlock3;
            label[3] = labelLEDInterlock4;
        }

        private void ApplyCustomLabels() { }

        /// <summary>
        /// Writes both values to the Watch settings. GetDeviceNames reads back the same two
        /// properties.
        /// </summary>
        protected override void SaveDeviceNames(String deviceID, String friendlyName)
        {
            CalriNo.MarkerLib.NET.Properties.Watch.Default.SystemStatusWatchDeviceID = deviceID;
            CalriNo.MarkerLib.NET.Properties.Watch.Default.SystemStatusWatchDeviceName = friendlyName;
        }

        protected override void GetDeviceNames(ref String deviceID, ref String friendlyName)
        {
            deviceID = CalriNo.MarkerLib.NET.Properties.Watch.Default.SystemStatusWatchDeviceID;
            friendlyName = CalriNo.MarkerLib.NET.Properties.Watch.Default.SystemStatusWatchDeviceName;
        }

        protected override void Invoke_OnUpdateDeviceState(BaseDetectedDevice baseDevice)
        {
            // Defaults for when no device is given. Bit 18 is set so the inverted watchdog check
            // shows "○", and a temperature of 10 lies inside the 10..40 band so that LED also
            // shows "○".
            UInt32 ioStatus = 0;

            ioStatus |= ((uint)(1 << 18));

            short temp = 10;
            if (baseDevice != null)
            {
                // A present device replaces both defaults completely. The preset bit 18 is not
                // kept.
                ioStatus = baseDevice.CurrentDIO;
                temp = baseDevice.ControllerTemperature;
            }

            panelInterlock1.Enabled = (baseDevice != null);
            panelInterlock2.Enabled = (baseDevice != null);
            panelInterlock3.Enabled = (baseDevice != null);
            panelInterlock4.Enabled = (baseDevice != null);

            int ctrOffset = 0;
            // Maps DIO bits 6..9 to label[0..3]. For example, ioStatus 0x140 has bits 6 and 8 set,
            // so label[0] and label[2] show a red "●" and the other two show a black "○".
            for (int ctr = 6; ctr < 10; ctr ++)
            {
                // Math.Pow returns a double, so the cast yields 64, 128, 256 and 512 for ctr 6 to
                // 9.
                int marker = (int)Math.Pow(2, ctr);
                if ((ioStatus & marker) > 0)
                {
                    label[ctrOffset].Text = "●";
                    label[ctrOffset].ForeColor = Color.Red;
                }
                else
                {
                    label[ctrOffset].Text = "○";
                    label[ctrOffset].ForeColor = Color.Black;
                }
                ctrOffset++;
            }

            panelWatchdog.Enabled = (baseDevice != null);
            // Inverted logic: the watchdog lights red when bit 18 is clear. 0x40000 shows "○" and
            // 0 shows "●".
            if ((ioStatus & (1 << 18)) == 0)
            {
                labelLEDWatchdog.Text = "●";
                labelLEDWatchdog.ForeColor = Color.Red;
            }
            else
            {
                labelLEDWatchdog.Text = "○";
                labelLEDWatchdog.ForeColor = Color.Black;
            }

            panelSystemError.Enabled = (baseDevice != null);
            // Bit 16 (0x10000) set lights the controller error LED.
            if ((ioStatus & (1 << 16)) > 0)
            {
                labelLEDSystemError.Text = "●";
                labelLEDSystemError.ForeColor = Color.Red;
            }
            else
            {
                labelLEDSystemError.Text = "○";
                labelLEDSystemError.ForeColor = Color.Black;
            }

            panelControllerTemperature.Enabled = (baseDevice != null);
            // The band is inclusive. 10 and 40 show "○", while 9 and 41 light red.
            if ((temp < 10) || (temp > 40))
            {
                labelLEDControllerTemperature.Text = "●";
                labelLEDControllerTemperature.ForeColor = Color.Red;
            }
            else
            {
                labelLEDControllerTemperature.Text = "○";
                labelLEDControllerTemperature.ForeColor = Color.Black;
            }

            // These head rows are only enabled or disabled. Their LED labels keep the "○" set in
            // InitializeComponent.
            panelHeadTemperature.Enabled = (baseDevice != null);
            panelHeadServoOK.Enabled = (baseDevice != null);
            panelHeadPosAck.Enabled = (baseDevice != null);
            panelHeadSync.Enabled = (baseDevice != null);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not from the finaliser
            // path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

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
            this.panelInterlock1 = new System.Windows.Forms.Panel();
            this.labelInterlock1 = new System.Windows.Forms.Label();
            this.labelLEDInterlock1 = new System.Windows.Forms.Label();
            this.panelInterlock2 = new System.Windows.Forms.Panel();
            this.labelInterlock2 = new System.Windows.Forms.Label();
            this.labelLEDInterlock2 = new System.Windows.Forms.Label();
            this.panelInterlock3 = new System.Windows.Forms.Panel();
            this.labelInterlock3 = new System.Windows.Forms.Label();
            this.labelLEDInterlock3 = new System.Windows.Forms.Label();
            this.panelInterlock4 = new System.Windows.Forms.Panel();
            this.labelInterlock4 = new System.Windows.Forms.Label();
            this.labelLEDInterlock4 = new System.Windows.Forms.Label();
            this.panelWatchdog = new System.Windows.Forms.Panel();
            this.labelWatchdog = new System.Windows.Forms.Label();
            this.labelLEDWatchdog = new System.Windows.Forms.Label();
            this.panelSystemError = new System.Windows.Forms.Panel();
            this.labelSystemError = new System.Windows.Forms.Label();
            this.labelLEDSystemError = new System.Windows.Forms.Label();
            this.panelControllerTemperature = new System.Windows.Forms.Panel();
            this.labelControllerTemperature = new System.Windows.Forms.Label();
            this.labelLEDControllerTemperature = new System.Windows.Forms.Label();
            this.panelHeadTemperature = new System.Windows.Forms.Panel();
            this.labelHeadOvertemp = new System.Windows.Forms.Label();
            this.labelLEDHeadOvertemp = new System.Windows.Forms.Label();
            this.panelHeadServoOK = new System.Windows.Forms.Panel();
            this.labelServoOK = new System.Windows.Forms.Label();
            this.labelLEDServoOK = new System.Windows.Forms.Label();
            this.panelHeadPosAck = new System.Windows.Forms.Panel();
            this.labelPosAck = new System.Windows.Forms.Label();
            this.labelLEDHeadPosAck = new System.Windows.Forms.Label();
            this.panelHeadSync = new System.Windows.Forms.Panel();
            this.labelHeadSync = new System.Windows.Forms.Label();
            this.labelLEDHeadSync = new System.Windows.Forms.Label();
            this.flowLayoutPanel.SuspendLayout();
            this.panelInterlock1.SuspendLayout();
            this.panelInterlock2.SuspendLayout();
            this.panelInterlock3.SuspendLayout();
            this.panelInterlock4.SuspendLayout();
            this.panelWatchdog.SuspendLayout();
            this.panelSystemError.SuspendLayout();
            this.panelControllerTemperature.SuspendLayout();
            this.panelHeadTemperature.SuspendLayout();
            this.panelHeadServoOK.SuspendLayout();
            this.panelHeadPosAck.SuspendLayout();
            this.panelHeadSync.SuspendLayout();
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
            this.flowLayoutPanel.Controls.Add(this.panelInterlock1);
            this.flowLayoutPanel.Controls.Add(this.panelInterlock2);
            this.flowLayoutPanel.Controls.Add(this.panelInterlock3);
            this.flowLayoutPanel.Controls.Add(this.panelInterlock4);
            this.flowLayoutPanel.Controls.Add(this.panelWatchdog);
            this.flowLayoutPanel.Controls.Add(this.panelSystemError);
            this.flowLayoutPanel.Controls.Add(this.panelControllerTemperature);
            this.flowLayoutPanel.Controls.Add(this.panelHeadTemperature);
            this.flowLayoutPanel.Controls.Add(this.panelHeadServoOK);
            this.flowLayoutPanel.Controls.Add(this.panelHeadPosAck);
            this.flowLayoutPanel.Controls.Add(this.panelHeadSync);
            this.flowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel.Location = new System.Drawing.Point(0, 21);
            this.flowLayoutPanel.Name = "flowLayoutPanel";
            this.flowLayoutPanel.Size = new System.Drawing.Size(182, 351);
            this.flowLayoutPanel.TabIndex = 3;
            // 
            // panelInterlock1
            // 
            this.panelInterlock1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.panelInterlock1.BackColor = System.Drawing.SystemColors.Window;
            this.panelInterlock1.Controls.Add(this.labelInterlock1);
            this.panelInterlock1.Controls.Add(this.labelLEDInterlock1);
            this.panelInterlock1.Location = new System.Drawing.Point(3, 3);
            this.panelInterlock1.Name = "panelInterlock1";
            this.panelInterlock1.Size = new System.Drawing.Size(150, 25);
            this.panelInterlock1.TabIndex = 15;
            // 
            // labelInterlock1
            // 
            this.labelInterlock1.AutoEllipsis = true;
            this.labelInterlock1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInterlock1.Location = new System.Drawing.Point(25, 5);
            this.labelInterlock1.Name = "labelInterlock1";
            this.labelInterlock1.Size = new System.Drawing.Size(125, 15);
            this.labelInterlock1.TabIndex = 1;
            this.labelInterlock1.Text = "Interlock 1";
            this.labelInterlock1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelLEDInterlock1
            // 
            this.labelLEDInterlock1.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelLEDInterlock1.Font = new System.Drawing.Font("Times New Roman", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLEDInterlock1.Location = new System.Drawing.Point(0, 0);
            this.labelLEDInterlock1.Name = "labelLEDInterlock1";
            this.labelLEDInterlock1.Size = new System.Drawing.Size(25, 25);
            this.labelLEDInterlock1.TabIndex = 0;
            this.labelLEDInterlock1.Text = "○";
            this.labelLEDInterlock1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelInterlock2
            // 
            this.panelInterlock2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.panelInterlock2.BackColor = System.Drawing.SystemColors.Window;
            this.panelInterlock2.Controls.Add(this.labelInterlock2);
            this.panelInterlock2.Controls.Add(this.labelLEDInterlock2);
            this.panelInterlock2.Location = new System.Drawing.Point(3, 34);
            this.panelInterlock2.Name = "panelInterlock2";
            this.panelInterlock2.Size = new System.Drawing.Size(150, 25);
            this.panelInterlock2.TabIndex = 16;
            // 
            // labelInterlock2
            // 
            this.labelInterlock2.AutoEllipsis = true;
            this.labelInterlock2.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInterlock2.Location = new System.Drawing.Point(25, 5);
            this.labelInterlock2.Name = "labelInterlock2";
            this.labelInterlock2.Size = new System.Drawing.Size(125, 15);
            this.labelInterlock2.TabIndex = 1;
            this.labelInterlock2.Text = "Interlock 2";
            this.labelInterlock2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelLEDInterlock2
            // 
            this.labelLEDInterlock2.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelLEDInterlock2.Font = new System.Drawing.Font("Times New Roman", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLEDInterlock2.Location = new System.Drawing.Point(0, 0);
            this.labelLEDInterlock2.Name = "labelLEDInterlock2";
            this.labelLEDInterlock2.Size = new System.Drawing.Size(25, 25);
            this.labelLEDInterlock2.TabIndex = 0;
            this.labelLEDInterlock2.Text = "○";
            this.labelLEDInterlock2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelInterlock3
            // 
            this.panelInterlock3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.panelInterlock3.BackColor = System.Drawing.SystemColors.Window;
            this.panelInterlock3.Controls.Add(this.labelInterlock3);
            this.panelInterlock3.Controls.Add(this.labelLEDInterlock3);
            this.panelInterlock3.Location = new System.Drawing.Point(3, 65);
            this.panelInterlock3.Name = "panelInterlock3";
            this.panelInterlock3.Size = new System.Drawing.Size(150, 25);
            this.panelInterlock3.TabIndex = 17;
            // 
            // labelInterlock3
            // 
            this.labelInterlock3.AutoEllipsis = true;
            this.labelInterlock3.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInterlock3.Location = new System.Drawing.Point(25, 5);
            this.labelInterlock3.Name = "labelInterlock3";
            this.labelInterlock3.Size = new System.Drawing.Size(125, 15);
            this.labelInterlock3.TabIndex = 1;
            this.labelInterlock3.Text = "Interlock 3";
            this.labelInterlock3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelLEDInterlock3
            // 
            this.labelLEDInterlock3.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelLEDInterlock3.Font = new System.Drawing.Font("Times New Roman", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLEDInterlock3.Location = new System.Drawing.Point(0, 0);
            this.labelLEDInterlock3.Name = "labelLEDInterlock3";
            this.labelLEDInterlock3.Size = new System.Drawing.Size(25, 25);
            this.labelLEDInterlock3.TabIndex = 0;
            this.labelLEDInterlock3.Text = "○";
            this.labelLEDInterlock3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelInterlock4
            // 
            this.panelInterlock4.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.panelInterlock4.BackColor = System.Drawing.SystemColors.Window;
            this.panelInterlock4.Controls.Add(this.labelInterlock4);
            this.panelInterlock4.Controls.Add(this.labelLEDInterlock4);
            this.panelInterlock4.Location = new System.Drawing.Point(3, 96);
            this.panelInterlock4.Name = "panelInterlock4";
            this.panelInterlock4.Size = new System.Drawing.Size(150, 25);
            this.panelInterlock4.TabIndex = 18;
            // 
            // labelInterlock4
            // 
            this.labelInterlock4.AutoEllipsis = true;
            this.labelInterlock4.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInterlock4.Location = new System.Drawing.Point(25, 5);
            this.labelInterlock4.Name = "labelInterlock4";
            this.labelInterlock4.Size = new System.Drawing.Size(125, 15);
            this.labelInterlock4.TabIndex = 1;
            this.labelInterlock4.Text = "Interlock 4";
            this.labelInterlock4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelLEDInterlock4
            // 
            this.labelLEDInterlock4.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelLEDInterlock4.Font = new System.Drawing.Font("Times New Roman", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLEDInterlock4.Location = new System.Drawing.Point(0, 0);
            this.labelLEDInterlock4.Name = "labelLEDInterlock4";
            this.labelLEDInterlock4.Size = new System.Drawing.Size(25, 25);
            this.labelLEDInterlock4.TabIndex = 0;
            this.labelLEDInterlock4.Text = "○";
            this.labelLEDInterlock4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelWatchdog
            // 
            this.panelWatchdog.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.panelWatchdog.BackColor = System.Drawing.SystemColors.Window;
            this.panelWatchdog.Controls.Add(this.labelWatchdog);
            this.panelWatchdog.Controls.Add(this.labelLEDWatchdog);
            this.panelWatchdog.Location = new System.Drawing.Point(3, 127);
            this.panelWatchdog.Name = "panelWatchdog";
            this.panelWatchdog.Size = new System.Drawing.Size(150, 25);
            this.panelWatchdog.TabIndex = 8;
            // 
            // labelWatchdog
            // 
            this.labelWatchdog.AutoEllipsis = true;
            this.labelWatchdog.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelWatchdog.Location = new System.Drawing.Point(25, 5);
            this.labelWatchdog.Name = "labelWatchdog";
            this.labelWatchdog.Size = new System.Drawing.Size(125, 15);
            this.labelWatchdog.TabIndex = 1;
            this.labelWatchdog.Text = "Controller Watchdog";
            this.labelWatchdog.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelLEDWatchdog
            // 
            this.labelLEDWatchdog.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelLEDWatchdog.Font = new System.Drawing.Font("Times New Roman", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLEDWatchdog.Location = new System.Drawing.Point(0, 0);
            this.labelLEDWatchdog.Name = "labelLEDWatchdog";
            this.labelLEDWatchdog.Size = new System.Drawing.Size(25, 25);
            this.labelLEDWatchdog.TabIndex = 0;
            this.labelLEDWatchdog.Text = "○";
            this.labelLEDWatchdog.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelSystemError
            // 
            this.panelSystemError.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.panelSystemError.BackColor = System.Drawing.SystemColors.Window;
            this.panelSystemError.Controls.Add(this.labelSystemError);
            this.panelSystemError.Controls.Add(this.labelLEDSystemError);
            this.panelSystemError.Location = new System.Drawing.Point(3, 158);
            this.panelSystemError.Name = "panelSystemError";
            this.panelSystemError.Size = new System.Drawing.Size(150, 25);
            this.panelSystemError.TabIndex = 9;
            // 
            // labelSystemError
            // 
            this.labelSystemError.AutoEllipsis = true;
            this.labelSystemError.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSystemError.Location = new System.Drawing.Point(25, 5);
            this.labelSystemError.Name = "labelSystemError";
            this.labelSystemError.Size = new System.Drawing.Size(125, 15);
            this.labelSystemError.TabIndex = 1;
            this.labelSystemError.Text = "Controller Error";
            this.labelSystemError.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelLEDSystemError
            // 
            this.labelLEDSystemError.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelLEDSystemError.Font = new System.Drawing.Font("Times New Roman", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLEDSystemError.Location = new System.Drawing.Point(0, 0);
            this.labelLEDSystemError.Name = "labelLEDSystemError";
            this.labelLEDSystemError.Size = new System.Drawing.Size(25, 25);
            this.labelLEDSystemError.TabIndex = 0;
            this.labelLEDSystemError.Text = "○";
            this.labelLEDSystemError.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelControllerTemperature
            // 
            this.panelControllerTemperature.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.panelControllerTemperature.BackColor = System.Drawing.SystemColors.Window;
            this.panelControllerTemperature.Controls.Add(this.labelControllerTemperature);
            this.panelControllerTemperature.Controls.Add(this.labelLEDControllerTemperature);
            this.panelControllerTemperature.Location = new System.Drawing.Point(3, 189);
            this.panelControllerTemperature.Name = "panelControllerTemperature";
            this.panelControllerTemperature.Size = new System.Drawing.Size(150, 25);
            this.panelControllerTemperature.TabIndex = 11;
            // 
            // labelControllerTemperature
            // 
            this.labelControllerTemperature.AutoEllipsis = true;
            this.labelControllerTemperature.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControllerTemperature.Location = new System.Drawing.Point(25, 5);
            this.labelControllerTemperature.Name = "labelControllerTemperature";
            this.labelControllerTemperature.Size = new System.Drawing.Size(125, 15);
            this.labelControllerTemperature.TabIndex = 1;
            this.labelControllerTemperature.Text = "Controller Temp";
            this.labelControllerTemperature.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelLEDControllerTemperature
            // 
            this.labelLEDControllerTemperature.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelLEDControllerTemperature.Font = new System.Drawing.Font("Times New Roman", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLEDControllerTemperature.Location = new System.Drawing.Point(0, 0);
            this.labelLEDControllerTemperature.Name = "labelLEDControllerTemperature";
            this.labelLEDControllerTemperature.Size = new System.Drawing.Size(25, 25);
            this.labelLEDControllerTemperature.TabIndex = 0;
            this.labelLEDControllerTemperature.Text = "○";
            this.labelLEDControllerTemperature.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelHeadTemperature
            // 
            this.panelHeadTemperature.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.panelHeadTemperature.BackColor = System.Drawing.SystemColors.Window;
            this.panelHeadTemperature.Controls.Add(this.labelHeadOvertemp);
            this.panelHeadTemperature.Controls.Add(this.labelLEDHeadOvertemp);
            this.panelHeadTemperature.Location = new System.Drawing.Point(3, 220);
            this.panelHeadTemperature.Name = "panelHeadTemperature";
            this.panelHeadTemperature.Size = new System.Drawing.Size(150, 25);
            this.panelHeadTemperature.TabIndex = 10;
            // 
            // labelHeadOvertemp
            // 
            this.labelHeadOvertemp.AutoEllipsis = true;
            this.labelHeadOvertemp.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHeadOvertemp.Location = new System.Drawing.Point(25, 5);
            this.labelHeadOvertemp.Name = "labelHeadOvertemp";
            this.labelHeadOvertemp.Size = new System.Drawing.Size(125, 15);
            this.labelHeadOvertemp.TabIndex = 1;
            this.labelHeadOvertemp.Text = "Head Temp";
            this.labelHeadOvertemp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelLEDHeadOvertemp
            // 
            this.labelLEDHeadOvertemp.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelLEDHeadOvertemp.Font = new System.Drawing.Font("Times New Roman", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLEDHeadOvertemp.Location = new System.Drawing.Point(0, 0);
            this.labelLEDHeadOvertemp.Name = "labelLEDHeadOvertemp";
            this.labelLEDHeadOvertemp.Size = new System.Drawing.Size(25, 25);
            this.labelLEDHeadOvertemp.TabIndex = 0;
            this.labelLEDHeadOvertemp.Text = "○";
            this.labelLEDHeadOvertemp.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelHeadServoOK
            // 
            this.panelHeadServoOK.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.panelHeadServoOK.BackColor = System.Drawing.SystemColors.Window;
            this.panelHeadServoOK.Controls.Add(this.labelServoOK);
            this.panelHeadServoOK.Controls.Add(this.labelLEDServoOK);
            this.panelHeadServoOK.Location = new System.Drawing.Point(3, 251);
            this.panelHeadServoOK.Name = "panelHeadServoOK";
            this.panelHeadServoOK.Size = new System.Drawing.Size(150, 25);
            this.panelHeadServoOK.TabIndex = 12;
            // 
            // labelServoOK
            // 
            this.labelServoOK.AutoEllipsis = true;
            this.labelServoOK.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelServoOK.Location = new System.Drawing.Point(25, 5);
            this.labelServoOK.Name = "labelServoOK";
            this.labelServoOK.Size = new System.Drawing.Size(125, 15);
            this.labelServoOK.TabIndex = 1;
            this.labelServoOK.Text = "Head Servo OK";
            this.labelServoOK.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelLEDServoOK
            // 
            this.labelLEDServoOK.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelLEDServoOK.Font = new System.Drawing.Font("Times New Roman", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLEDServoOK.Location = new System.Drawing.Point(0, 0);
            this.labelLEDServoOK.Name = "labelLEDServoOK";
            this.labelLEDServoOK.Size = new System.Drawing.Size(25, 25);
            this.labelLEDServoOK.TabIndex = 0;
            this.labelLEDServoOK.Text = "○";
            this.labelLEDServoOK.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelHeadPosAck
            // 
            this.panelHeadPosAck.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.panelHeadPosAck.BackColor = System.Drawing.SystemColors.Window;
            this.panelHeadPosAck.Controls.Add(this.labelPosAck);
            this.panelHeadPosAck.Controls.Add(this.labelLEDHeadPosAck);
            this.panelHeadPosAck.Location = new System.Drawing.Point(3, 282);
            this.panelHeadPosAck.Name = "panelHeadPosAck";
            this.panelHeadPosAck.Size = new System.Drawing.Size(150, 25);
            this.panelHeadPosAck.TabIndex = 13;
            // 
            // labelPosAck
            // 
            this.labelPosAck.AutoEllipsis = true;
            this.labelPosAck.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPosAck.Location = new System.Drawing.Point(25, 5);
            this.labelPosAck.Name = "labelPosAck";
            this.labelPosAck.Size = new System.Drawing.Size(125, 15);
            this.labelPosAck.TabIndex = 1;
            this.labelPosAck.Text = "Head Pos ACK";
            this.labelPosAck.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelLEDHeadPosAck
            // 
            this.labelLEDHeadPosAck.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelLEDHeadPosAck.Font = new System.Drawing.Font("Times New Roman", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLEDHeadPosAck.Location = new System.Drawing.Point(0, 0);
            this.labelLEDHeadPosAck.Name = "labelLEDHeadPosAck";
            this.labelLEDHeadPosAck.Size = new System.Drawing.Size(25, 25);
            this.labelLEDHeadPosAck.TabIndex = 0;
            this.labelLEDHeadPosAck.Text = "○";
            this.labelLEDHeadPosAck.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelHeadSync
            // 
            this.panelHeadSync.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.panelHeadSync.BackColor = System.Drawing.SystemColors.Window;
            this.panelHeadSync.Controls.Add(this.labelHeadSync);
            this.panelHeadSync.Controls.Add(this.labelLEDHeadSync);
            this.panelHeadSync.Location = new System.Drawing.Point(3, 313);
            this.panelHeadSync.Name = "panelHeadSync";
            this.panelHeadSync.Size = new System.Drawing.Size(150, 25);
            this.panelHeadSync.TabIndex = 14;
            // 
            // labelHeadSync
            // 
            this.labelHeadSync.AutoEllipsis = true;
            this.labelHeadSync.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHeadSync.Location = new System.Drawing.Point(25, 5);
            this.labelHeadSync.Name = "labelHeadSync";
            this.labelHeadSync.Size = new System.Drawing.Size(125, 15);
            this.labelHeadSync.TabIndex = 1;
            this.labelHeadSync.Text = "Head Sync";
            this.labelHeadSync.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelLEDHeadSync
            // 
            this.labelLEDHeadSync.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelLEDHeadSync.Font = new System.Drawing.Font("Times New Roman", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLEDHeadSync.Location = new System.Drawing.Point(0, 0);
            this.labelLEDHeadSync.Name = "labelLEDHeadSync";
            this.labelLEDHeadSync.Size = new System.Drawing.Size(25, 25);
            this.labelLEDHeadSync.TabIndex = 0;
            this.labelLEDHeadSync.Text = "○";
            this.labelLEDHeadSync.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // SystemStatusWatch
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.flowLayoutPanel);
            this.Name = "SystemStatusWatch";
            this.Size = new System.Drawing.Size(182, 372);
            this.Controls.SetChildIndex(this.flowLayoutPanel, 0);
            this.flowLayoutPanel.ResumeLayout(false);
            this.panelInterlock1.ResumeLayout(false);
            this.panelInterlock2.ResumeLayout(false);
            this.panelInterlock3.ResumeLayout(false);
            this.panelInterlock4.ResumeLayout(false);
            this.panelWatchdog.ResumeLayout(false);
            this.panelSystemError.ResumeLayout(false);
            this.panelControllerTemperature.ResumeLayout(false);
            this.panelHeadTemperature.ResumeLayout(false);
            this.panelHeadServoOK.ResumeLayout(false);
            this.panelHeadPosAck.ResumeLayout(false);
            this.panelHeadSync.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /* Toolstrip Items */
        private ToolStripLabel toolStripLabelInPort0;
        private ToolStripLabel toolStripLabel2;
        private ToolStripLabel toolStripLabel11;
        private ToolStripLabel toolStripLabel12;
        private ToolStripLabel toolStripLabel3;
        private ToolStripLabel toolStripLabel4;
        private ToolStripLabel toolStripLabel5;
        private ToolStripLabel toolStripLabel6;
        private ToolStripLabel toolStripLabel7;
        private ToolStripLabel toolStripLabel8;
        private ToolStripLabel toolStripLabel9;
        private ToolStripLabel toolStripLabel10;
        private ToolStripLabel toolStripLabelInPort1;
        private ToolStripLabel toolStripLabel1;
        private ToolStripLabel toolStripLabel13;
        private ToolStripLabel toolStripLabel14;

        /// <summary>
        /// The panels are added in a fixed order, and that Controls order, not TabIndex, sets the
        /// top-to-bottom row order in the TopDown flow.
        /// </summary>
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel;
        private System.Windows.Forms.Panel panelWatchdog;
        private System.Windows.Forms.Label labelWatchdog;
        private System.Windows.Forms.Label labelLEDWatchdog;
        private System.Windows.Forms.Panel panelSystemError;
        private System.Windows.Forms.Label labelSystemError;
        private System.Windows.Forms.Label labelLEDSystemError;
        private System.Windows.Forms.Panel panelHeadTemperature;
        private System.Windows.Forms.Label labelHeadOvertemp;
        private System.Windows.Forms.Label labelLEDHeadOvertemp;
        private System.Windows.Forms.Panel panelControllerTemperature;
        private System.Windows.Forms.Label labelControllerTemperature;
        private System.Windows.Forms.Label labelLEDControllerTemperature;
        private System.Windows.Forms.Panel panelHeadServoOK;
        private System.Windows.Forms.Label labelServoOK;
        private System.Windows.Forms.Label labelLEDServoOK;
        private System.Windows.Forms.Panel panelHeadPosAck;
        private System.Windows.Forms.Label labelPosAck;
        private System.Windows.Forms.Label labelLEDHeadPosAck;
        private System.Windows.Forms.Panel panelHeadSync;
        private System.Windows.Forms.Label labelHeadSync;
        private System.Windows.Forms.Label labelLEDHeadSync;
        /// <summary>
        /// The labelLEDInterlock fields are copied into the label array by CreateControlArray, so
        /// that method must be updated if any of them is replaced.
        /// </summary>
        private System.Windows.Forms.Panel panelInterlock1;
        private System.Windows.Forms.Label labelInterlock1;
        private System.Windows.Forms.Label labelLEDInterlock1;
        private System.Windows.Forms.Panel panelInterlock2;
        private System.Windows.Forms.Label labelInterlock2;
        private System.Windows.Forms.Label labelLEDInterlock2;
        private System.Windows.Forms.Panel panelInterlock3;
        private System.Windows.Forms.Label labelInterlock3;
        private System.Windows.Forms.Label labelLEDInterlock3;
        private System.Windows.Forms.Panel panelInterlock4;
        private System.Windows.Forms.Label labelInterlock4;
        private System.Windows.Forms.Label labelLEDInterlock4;
    }
}
