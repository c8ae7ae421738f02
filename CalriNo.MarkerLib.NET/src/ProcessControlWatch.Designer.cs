namespace CalriNo.MarkerLib.NET
{
    partial class ProcessControlWatch
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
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
        private System.Windows.Forms.Panel panelReadyToMark;
        private System.Windows.Forms.Label labelReadyToMark;
        private System.Windows.Forms.Label labelLEDReadyToMark;
        private System.Windows.Forms.Panel panelJobBusy;
        private System.Windows.Forms.Label labelJobBusy;
        private System.Windows.Forms.Label labelLEDJobBusy;
        private System.Windows.Forms.Panel panelMarkInProgress;
        private System.Windows.Forms.Label labelMarkInProgress;
        private System.Windows.Forms.Label labelLEDMarkInProgress;
        private System.Windows.Forms.Panel panelStartMark;
        private System.Windows.Forms.Label labelStartMark;
        private System.Windows.Forms.Label labelLEDStartMark;
        private System.Windows.Forms.Panel panelAbort;
        private System.Windows.Forms.Label labelAbort;
        private System.Windows.Forms.Label labelLEDAbort;
        private System.Windows.Forms.Panel panelJobSelect;
        private System.Windows.Forms.Label labelJobSelect;
        private System.Windows.Forms.Label labelLEDJobSelect;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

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
            this.panelJobSelect = new System.Windows.Forms.Panel();
            this.labelJobSelect = new System.Windows.Forms.Label();
            this.labelLEDJobSelect = new System.Windows.Forms.Label();
            this.panelReadyToMark = new System.Windows.Forms.Panel();
            this.labelReadyToMark = new System.Windows.Forms.Label();
            this.labelLEDReadyToMark = new System.Windows.Forms.Label();
            this.panelStartMark = new System.Windows.Forms.Panel();
            this.labelStartMark = new System.Windows.Forms.Label();
            this.labelLEDStartMark = new System.Windows.Forms.Label();
            this.panelAbort = new System.Windows.Forms.Panel();
            this.labelAbort = new System.Windows.Forms.Label();
            this.labelLEDAbort = new System.Windows.Forms.Label();
            this.panelJobBusy = new System.Windows.Forms.Panel();
            this.labelJobBusy = new System.Windows.Forms.Label();
            this.labelLEDJobBusy = new System.Windows.Forms.Label();
            this.panelMarkInProgress = new System.Windows.Forms.Panel();
            this.labelMarkInProgress = new System.Windows.Forms.Label();
            this.labelLEDMarkInProgress = new System.Windows.Forms.Label();
            this.flowLayoutPanel.SuspendLayout();
            this.panelJobSelect.SuspendLayout();
            this.panelReadyToMark.SuspendLayout();
            this.panelStartMark.SuspendLayout();
            this.panelAbort.SuspendLayout();
            this.panelJobBusy.SuspendLayout();
            this.panelMarkInProgress.SuspendLayout();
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
            this.flowLayoutPanel.Controls.Add(this.panelJobSelect);
            this.flowLayoutPanel.Controls.Add(this.panelReadyToMark);
            this.flowLayoutPanel.Controls.Add(this.panelStartMark);
            this.flowLayoutPanel.Controls.Add(this.panelAbort);
            this.flowLayoutPanel.Controls.Add(this.panelJobBusy);
            this.flowLayoutPanel.Controls.Add(this.panelMarkInProgress);
            this.flowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel.Location = new System.Drawing.Point(0, 21);
            this.flowLayoutPanel.Name = "flowLayoutPanel";
            this.flowLayoutPanel.Size = new System.Drawing.Size(198, 224);
            this.flowLayoutPanel.TabIndex = 3;
            // 
            // panelJobSelect
            // 
            this.panelJobSelect.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.panelJobSelect.BackColor = System.Drawing.SystemColors.Window;
            this.panelJobSelect.Controls.Add(this.labelJobSelect);
            this.panelJobSelect.Controls.Add(this.labelLEDJobSelect);
            this.panelJobSelect.Enabled = false;
            this.panelJobSelect.Location = new System.Drawing.Point(3, 3);
            this.panelJobSelect.Name = "panelJobSelect";
            this.panelJobSelect.Size = new System.Drawing.Size(150, 25);
            this.panelJobSelect.TabIndex = 10;
            // 
            // labelJobSelect
            // 
            this.labelJobSelect.AutoEllipsis = true;
            this.labelJobSelect.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelJobSelect.Location = new System.Drawing.Point(25, 5);
            this.labelJobSelect.Name = "labelJobSelect";
            this.labelJobSelect.Size = new System.Drawing.Size(125, 15);
            this.labelJobSelect.TabIndex = 1;
            this.labelJobSelect.Text = "Job Select";
            this.labelJobSelect.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelLEDJobSelect
            // 
            this.labelLEDJobSelect.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelLEDJobSelect.Font = new System.Drawing.Font("Times New Roman", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLEDJobSelect.Location = new System.Drawing.Point(0, 0);
            this.labelLEDJobSelect.Name = "labelLEDJobSelect";
            this.labelLEDJobSelect.Size = new System.Drawing.Size(25, 25);
            this.labelLEDJobSelect.TabIndex = 0;
            this.labelLEDJobSelect.Text = "○";
            this.labelLEDJobSelect.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelReadyToMark
            // 
            this.panelReadyToMark.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.panelReadyToMark.BackColor = System.Drawing.SystemColors.Window;
            this.panelReadyToMark.Controls.Add(this.labelReadyToMark);
            this.panelReadyToMark.Controls.Add(this.labelLEDReadyToMark);
            this.panelReadyToMark.Enabled = false;
            this.panelReadyToMark.Location = new System.Drawing.Point(3, 34);
            this.panelReadyToMark.Name = "panelReadyToMark";
            this.panelReadyToMark.Size = new System.Drawing.Size(150, 25);
            this.panelReadyToMark.TabIndex = 5;
            // 
            // labelReadyToMark
            // 
            this.labelReadyToMark.AutoEllipsis = true;
            this.labelReadyToMark.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelReadyToMark.Location = new System.Drawing.Point(25, 5);
            this.labelReadyToMark.Name = "labelReadyToMark";
            this.labelReadyToMark.Size = new System.Drawing.Size(125, 15);
            this.labelReadyToMark.TabIndex = 1;
            this.labelReadyToMark.Text = "Ready To Mark";
            this.labelReadyToMark.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelLEDReadyToMark
            // 
            this.labelLEDReadyToMark.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelLEDReadyToMark.Font = new System.Drawing.Font("Times New Roman", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLEDReadyToMark.Location = new System.Drawing.Point(0, 0);
            this.labelLEDReadyToMark.Name = "labelLEDReadyToMark";
            this.labelLEDReadyToMark.Size = new System.Drawing.Size(25, 25);
            this.labelLEDReadyToMark.TabIndex = 0;
            this.labelLEDReadyToMark.Text = "○";
            this.labelLEDReadyToMark.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelStartMark
            // 
            this.panelStartMark.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.panelStartMark.BackColor = System.Drawing.SystemColors.Window;
            this.panelStartMark.Controls.Add(this.labelStartMark);
            this.panelStartMark.Controls.Add(this.labelLEDStartMark);
            this.panelStartMark.Enabled = false;
            this.panelStartMark.Location = new System.Drawing.Point(3, 65);
            this.panelStartMark.Name = "panelStartMark";
            this.panelStartMark.Size = new System.Drawing.Size(150, 25);
            this.panelStartMark.TabIndex = 8;
            // 
            // labelStartMark
            // 
            this.labelStartMark.AutoEllipsis = true;
            this.labelStartMark.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStartMark.Location = new System.Drawing.Point(25, 5);
            this.labelStartMark.Name = "labelStartMark";
            this.labelStartMark.Size = new System.Drawing.Size(125, 15);
            this.labelStartMark.TabIndex = 1;
            this.labelStartMark.Text = "Start Mark";
            this.labelStartMark.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelLEDStartMark
            // 
            this.labelLEDStartMark.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelLEDStartMark.Font = new System.Drawing.Font("Times New Roman", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLEDStartMark.Location = new System.Drawing.Point(0, 0);
            this.labelLEDStartMark.Name = "labelLEDStartMark";
            this.labelLEDStartMark.Size = new System.Drawing.Size(25, 25);
            this.labelLEDStartMark.TabIndex = 0;
            this.labelLEDStartMark.Text = "○";
            this.labelLEDStartMark.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelAbort
            // 
            this.panelAbort.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.panelAbort.BackColor = System.Drawing.SystemColors.Window;
            this.panelAbort.Controls.Add(this.labelAbort);
            this.panelAbort.Controls.Add(this.labelLEDAbort);
            this.panelAbort.Enabled = false;
            this.panelAbort.Location = new System.Drawing.Point(3, 96);
            this.panelAbort.Name = "panelAbort";
            this.panelAbort.Size = new System.Drawing.Size(150, 25);
            this.panelAbort.TabIndex = 9;
            // 
            // labelAbort
            // 
            this.labelAbort.AutoEllipsis = true;
            this.labelAbort.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAbort.Location = new System.Drawing.Point(25, 5);
            this.labelAbort.Name = "labelAbort";
            this.labelAbort.Size = new System.Drawing.Size(125, 15);
            this.labelAbort.TabIndex = 1;
            this.labelAbort.Text = "Abort";
            this.labelAbort.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelLEDAbort
            // 
            this.labelLEDAbort.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelLEDAbort.Font = new System.Drawing.Font("Times New Roman", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLEDAbort.Location = new System.Drawing.Point(0, 0);
            this.labelLEDAbort.Name = "labelLEDAbort";
            this.labelLEDAbort.Size = new System.Drawing.Size(25, 25);
            this.labelLEDAbort.TabIndex = 0;
            this.labelLEDAbort.Text = "○";
            this.labelLEDAbort.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelJobBusy
            // 
            this.panelJobBusy.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.panelJobBusy.BackColor = System.Drawing.SystemColors.Window;
            this.panelJobBusy.Controls.Add(this.labelJobBusy);
            this.panelJobBusy.Controls.Add(this.labelLEDJobBusy);
            this.panelJobBusy.Enabled = false;
            this.panelJobBusy.Location = new System.Drawing.Point(3, 127);
            this.panelJobBusy.Name = "panelJobBusy";
            this.panelJobBusy.Size = new System.Drawing.Size(150, 25);
            this.panelJobBusy.TabIndex = 6;
            // 
            // labelJobBusy
            // 
            this.labelJobBusy.AutoEllipsis = true;
            this.labelJobBusy.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelJobBusy.Location = new System.Drawing.Point(25, 5);
            this.labelJobBusy.Name = "labelJobBusy";
            this.labelJobBusy.Size = new System.Drawing.Size(125, 15);
            this.labelJobBusy.TabIndex = 1;
            this.labelJobBusy.Text = "Job Busy";
            this.labelJobBusy.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelLEDJobBusy
            // 
            this.labelLEDJobBusy.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelLEDJobBusy.Font = new System.Drawing.Font("Times New Roman", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLEDJobBusy.Location = new System.Drawing.Point(0, 0);
            this.labelLEDJobBusy.Name = "labelLEDJobBusy";
            this.labelLEDJobBusy.Size = new System.Drawing.Size(25, 25);
            this.labelLEDJobBusy.TabIndex = 0;
            this.labelLEDJobBusy.Text = "○";
            this.labelLEDJobBusy.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelMarkInProgress
            // 
            this.panelMarkInProgress.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.panelMarkInProgress.BackColor = System.Drawing.SystemColors.Window;
            this.panelMarkInProgress.Controls.Add(this.labelMarkInProgress);
            this.panelMarkInProgress.Controls.Add(this.labelLEDMarkInProgress);
            this.panelMarkInProgress.Enabled = false;
            this.panelMarkInProgress.Location = new System.Drawing.Point(3, 158);
            this.panelMarkInProgress.Name = "panelMarkInProgress";
            this.panelMarkInProgress.Size = new System.Drawing.Size(150, 25);
            this.panelMarkInProgress.TabIndex = 7;
            // 
            // labelMarkInProgress
            // 
            this.labelMarkInProgress.AutoEllipsis = true;
            this.labelMarkInProgress.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMarkInProgress.Location = new System.Drawing.Point(25, 5);
            this.labelMarkInProgress.Name = "labelMarkInProgress";
            this.labelMarkInProgress.Size = new System.Drawing.Size(125, 15);
            this.labelMarkInProgress.TabIndex = 1;
            this.labelMarkInProgress.Text = "Mark In Progress";
            this.labelMarkInProgress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelLEDMarkInProgress
            // 
            this.labelLEDMarkInProgress.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelLEDMarkInProgress.Font = new System.Drawing.Font("Times New Roman", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLEDMarkInProgress.Location = new System.Drawing.Point(0, 0);
            this.labelLEDMarkInProgress.Name = "labelLEDMarkInProgress";
            this.labelLEDMarkInProgress.Size = new System.Drawing.Size(25, 25);
            this.labelLEDMarkInProgress.TabIndex = 0;
            this.labelLEDMarkInProgress.Text = "○";
            this.labelLEDMarkInProgress.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ProcessControlWatch
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.flowLayoutPanel);
            this.Name = "ProcessControlWatch";
            this.Size = new System.Drawing.Size(198, 245);
            this.Controls.SetChildIndex(this.flowLayoutPanel, 0);
            this.flowLayoutPanel.ResumeLayout(false);
            this.panelJobSelect.ResumeLayout(false);
            this.panelReadyToMark.ResumeLayout(false);
            this.panelStartMark.ResumeLayout(false);
            this.panelAbort.ResumeLayout(false);
            this.panelJobBusy.ResumeLayout(false);
            this.panelMarkInProgress.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
