namespace CalriNo.MarkerLib.NET
{
    partial class UserInWatch
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;




        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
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
            this.panelUserIn1 = new System.Windows.Forms.Panel();
            this.labelUserIn1 = new System.Windows.Forms.Label();
            this.labelLEDUserIn1 = new System.Windows.Forms.Label();
            this.panelUserIn2 = new System.Windows.Forms.Panel();
            this.labelUserIn2 = new System.Windows.Forms.Label();
            this.labelLEDUserIn2 = new System.Windows.Forms.Label();
            this.panelUserIn3 = new System.Windows.Forms.Panel();
            this.labelUserIn3 = new System.Windows.Forms.Label();
            this.labelLEDUserIn3 = new System.Windows.Forms.Label();
            this.panelUserIn4 = new System.Windows.Forms.Panel();
            this.labelUserIn4 = new System.Windows.Forms.Label();
            this.labelLEDUserIn4 = new System.Windows.Forms.Label();
            this.flowLayoutPanel.SuspendLayout();
            this.panelUserIn1.SuspendLayout();
            this.panelUserIn2.SuspendLayout();
            this.panelUserIn3.SuspendLayout();
            this.panelUserIn4.SuspendLayout();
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
            this.flowLayoutPanel.Controls.Add(this.panelUserIn1);
            this.flowLayoutPanel.Controls.Add(this.panelUserIn2);
            this.flowLayoutPanel.Controls.Add(this.panelUserIn3);
            this.flowLayoutPanel.Controls.Add(this.panelUserIn4);
            this.flowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel.Location = new System.Drawing.Point( 0, 21 );
            this.flowLayoutPanel.Name = "flowLayoutPanel";
            this.flowLayoutPanel.Size = new System.Drawing.Size(224, 200);
            this.flowLayoutPanel.TabIndex = 3;
            // 
            // panelUserIn1
            // 
            this.panelUserIn1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.panelUserIn1.BackColor = System.Drawing.SystemColors.Window;
            this.panelUserIn1.Controls.Add(this.labelUserIn1);
            this.panelUserIn1.Controls.Add(this.labelLEDUserIn1);
            this.panelUserIn1.Location = new System.Drawing.Point(3, 3);
            this.panelUserIn1.Name = "panelUserIn1";
            this.panelUserIn1.Size = new System.Drawing.Size(150, 25);
            this.panelUserIn1.TabIndex = 15;
            // 
            // labelUserIn1
            // 
            this.labelUserIn1.AutoEllipsis = true;
            this.labelUserIn1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelUserIn1.Location = new System.Drawing.Point(25, 5);
            this.labelUserIn1.Name = "labelUserIn1";
            this.labelUserIn1.Size = new System.Drawing.Size(125, 15);
            this.labelUserIn1.TabIndex = 1;
            this.labelUserIn1.Text = "User In 1";
            this.labelUserIn1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelLEDUserIn1
            // 
            this.labelLEDUserIn1.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelLEDUserIn1.Font = new System.Drawing.Font("Times New Roman", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLEDUserIn1.Location = new System.Drawing.Point(0, 0);
            this.labelLEDUserIn1.Name = "labelLEDUserIn1";
            this.labelLEDUserIn1.Size = new System.Drawing.Size(25, 25);
            this.labelLEDUserIn1.TabIndex = 0;
            this.labelLEDUserIn1.Text = "○";
            this.labelLEDUserIn1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelUserIn2
            // 
            this.panelUserIn2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.panelUserIn2.BackColor = System.Drawing.SystemColors.Window;
            this.panelUserIn2.Controls.Add(this.labelUserIn2);
            this.panelUserIn2.Controls.Add(this.labelLEDUserIn2);
            this.panelUserIn2.Location = new System.Drawing.Point(3, 34);
            this.panelUserIn2.Name = "panelUserIn2";
            this.panelUserIn2.Size = new System.Drawing.Size(150, 25);
            this.panelUserIn2.TabIndex = 16;
            // 
            // labelUserIn2
            // 
            this.labelUserIn2.AutoEllipsis = true;
            this.labelUserIn2.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelUserIn2.Location = new System.Drawing.Point(25, 5);
            this.labelUserIn2.Name = "labelUserIn2";
            this.labelUserIn2.Size = new System.Drawing.Size(125, 15);
            this.labelUserIn2.TabIndex = 1;
            this.labelUserIn2.Text = "User In 2";
            this.labelUserIn2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelLEDUserIn2
            // 
            this.labelLEDUserIn2.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelLEDUserIn2.Font = new System.Drawing.Font("Times New Roman", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLEDUserIn2.Location = new System.Drawing.Point(0, 0);
            this.labelLEDUserIn2.Name = "labelLEDUserIn2";
            this.labelLEDUserIn2.Size = new System.Drawing.Size(25, 25);
            this.labelLEDUserIn2.TabIndex = 0;
            this.labelLEDUserIn2.Text = "○";
            this.labelLEDUserIn2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelUserIn3
            // 
            this.panelUserIn3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.panelUserIn3.BackColor = System.Drawing.SystemColors.Window;
            this.panelUserIn3.Controls.Add(this.labelUserIn3);
            this.panelUserIn3.Controls.Add(this.labelLEDUserIn3);
            this.panelUserIn3.Location = new System.Drawing.Point(3, 65);
            this.panelUserIn3.Name = "panelUserIn3";
            this.panelUserIn3.Size = new System.Drawing.Size(150, 25);
            this.panelUserIn3.TabIndex = 17;
            // 
            // labelUserIn3
            // 
            this.labelUserIn3.AutoEllipsis = true;
            this.labelUserIn3.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelUserIn3.Location = new System.Drawing.Point(25, 5);
            this.labelUserIn3.Name = "labelUserIn3";
            this.labelUserIn3.Size = new System.Drawing.Size(125, 15);
            this.labelUserIn3.TabIndex = 1;
            this.labelUserIn3.Text = "User In 3";
            this.labelUserIn3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelLEDUserIn3
            // 
            this.labelLEDUserIn3.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelLEDUserIn3.Font = new System.Drawing.Font("Times New Roman", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLEDUserIn3.Location = new System.Drawing.Point(0, 0);
            this.labelLEDUserIn3.Name = "labelLEDUserIn3";
            this.labelLEDUserIn3.Size = new System.Drawing.Size(25, 25);
            this.labelLEDUserIn3.TabIndex = 0;
            this.labelLEDUserIn3.Text = "○";
            this.labelLEDUserIn3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelUserIn4
            // 
            this.panelUserIn4.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.panelUserIn4.BackColor = System.Drawing.SystemColors.Window;
            this.panelUserIn4.Controls.Add(this.labelUserIn4);
            this.panelUserIn4.Controls.Add(this.labelLEDUserIn4);
            this.panelUserIn4.Location = new System.Drawing.Point(3, 96);
            this.panelUserIn4.Name = "panelUserIn4";
            this.panelUserIn4.Size = new System.Drawing.Size(150, 25);
            this.panelUserIn4.TabIndex = 18;
            // 
            // labelUserIn4
            // 
            this.labelUserIn4.AutoEllipsis = true;
            this.labelUserIn4.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelUserIn4.Location = new System.Drawing.Point(25, 5);
            this.labelUserIn4.Name = "labelUserIn4";
            this.labelUserIn4.Size = new System.Drawing.Size(125, 15);
            this.labelUserIn4.TabIndex = 1;
            this.labelUserIn4.Text = "User In 4";
            this.labelUserIn4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelLEDUserIn4
            // 
            this.labelLEDUserIn4.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelLEDUserIn4.Font = new System.Drawing.Font("Times New Roman", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLEDUserIn4.Location = new System.Drawing.Point(0, 0);
            this.labelLEDUserIn4.Name = "labelLEDUserIn4";
            this.labelLEDUserIn4.Size = new System.Drawing.Size(25, 25);
            this.labelLEDUserIn4.TabIndex = 0;
            this.labelLEDUserIn4.Text = "○";
            this.labelLEDUserIn4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // UserInWatch
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.flowLayoutPanel);
            this.Name = "UserInWatch";
            this.Size = new System.Drawing.Size(224, 221);
            this.Controls.SetChildIndex(this.flowLayoutPanel, 0);
            this.flowLayoutPanel.ResumeLayout(false);
            this.panelUserIn1.ResumeLayout(false);
            this.panelUserIn2.ResumeLayout(false);
            this.panelUserIn3.ResumeLayout(false);
            this.panelUserIn4.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        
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
        private System.Windows.Forms.Panel panelUserIn1;
        private System.Windows.Forms.Label labelUserIn1;
        private System.Windows.Forms.Label labelLEDUserIn1;
        private System.Windows.Forms.Panel panelUserIn2;
        private System.Windows.Forms.Label labelUserIn2;
        private System.Windows.Forms.Label labelLEDUserIn2;
        private System.Windows.Forms.Panel panelUserIn3;
        private System.Windows.Forms.Label labelUserIn3;
        private System.Windows.Forms.Label labelLEDUserIn3;
        private System.Windows.Forms.Panel panelUserIn4;
        private System.Windows.Forms.Label labelUserIn4;
        private System.Windows.Forms.Label labelLEDUserIn4;
    }
}
