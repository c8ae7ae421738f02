namespace CalriNo.MarkerLib.NET
{
    partial class AboutForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.labelProductName = new System.Windows.Forms.Label();
            this.labelProductVersion = new System.Windows.Forms.Label();
            this.labelCopyright = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.listBoxInstalledProducts = new System.Windows.Forms.ListBox();
            this.labelInstalledProducts = new System.Windows.Forms.Label();
            this.buttonCopyInfo = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.panelBanner = new System.Windows.Forms.Panel();
            this.labelDisclaimer = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelProductName
            // 
            this.labelProductName.AutoSize = true;
            this.labelProductName.Location = new System.Drawing.Point(12, 66);
            this.labelProductName.Name = "labelProductName";
            this.labelProductName.Size = new System.Drawing.Size(112, 13);
            this.labelProductName.TabIndex = 0;
            this.labelProductName.Text = "Current Product Name";
            // 
            // labelProductVersion
            // 
            this.labelProductVersion.AutoSize = true;
            this.labelProductVersion.Location = new System.Drawing.Point(12, 83);
            this.labelProductVersion.Name = "labelProductVersion";
            this.labelProductVersion.Size = new System.Drawing.Size(78, 13);
            this.labelProductVersion.TabIndex = 1;
            this.labelProductVersion.Text = "Version 6.1.0.1";
            // 
            // labelCopyright
            // 
            this.labelCopyright.AutoSize = true;
            this.labelCopyright.Location = new System.Drawing.Point(12, 100);
            this.labelCopyright.Name = "labelCopyright";
            this.labelCopyright.Size = new System.Drawing.Size(149, 13);
            this.labelCopyright.TabIndex = 2;
            this.labelCopyright.Text = "© 2018 Contoso Photonics, Inc.";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 117);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(93, 13);
            this.label4.TabIndex = 3;
            this.label4.Text = "All rights reserved.";
            // 
            // listBoxInstalledProducts
            // 
            this.listBoxInstalledProducts.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxInstalledProducts.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listBoxInstalledProducts.FormattingEnabled = true;
            this.listBoxInstalledProducts.Location = new System.Drawing.Point(12, 166);
            this.listBoxInstalledProducts.Name = "listBoxInstalledProducts";
            this.listBoxInstalledProducts.ScrollAlwaysVisible = true;
            this.listBoxInstalledProducts.Size = new System.Drawing.Size(349, 67);
            this.listBoxInstalledProducts.TabIndex = 5;
            this.listBoxInstalledProducts.SelectedIndexChanged += new System.EventHandler(this.listBoxInstalledProducts_SelectedIndexChanged);
            // 
            // labelInstalledProducts
            // 
            this.labelInstalledProducts.AutoSize = true;
            this.labelInstalledProducts.Location = new System.Drawing.Point(12, 150);
            this.labelInstalledProducts.Name = "labelInstalledProducts";
            this.labelInstalledProducts.Size = new System.Drawing.Size(93, 13);
            this.labelInstalledProducts.TabIndex = 6;
            this.labelInstalledProducts.Text = "Installed products:";
            // 
            // buttonCopyInfo
            // 
            this.buttonCopyInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCopyInfo.Enabled = false;
            this.buttonCopyInfo.Location = new System.Drawing.Point(367, 166);
            this.buttonCopyInfo.Name = "buttonCopyInfo";
            this.buttonCopyInfo.Size = new System.Drawing.Size(126, 26);
            this.buttonCopyInfo.TabIndex = 8;
            this.buttonCopyInfo.Text = "Copy Info";
            this.buttonCopyInfo.UseVisualStyleBackColor = true;
            this.buttonCopyInfo.Click += new System.EventHandler(this.buttonCopyInfo_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(403, 290);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(88, 26);
            this.buttonOK.TabIndex = 9;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // panelBanner
            // 
            this.panelBanner.BackgroundImage = global::CalriNo.MarkerLib.NET.Properties.Resources.wl6banner;
            this.panelBanner.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panelBanner.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelBanner.Location = new System.Drawing.Point(0, 0);
            this.panelBanner.Name = "panelBanner";
            this.panelBanner.Size = new System.Drawing.Size(503, 45);
            this.panelBanner.TabIndex = 10;
            // 
            // labelDisclaimer
            // 
            this.labelDisclaimer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelDisclaimer.Location = new System.Drawing.Point(12, 238);
            this.labelDisclaimer.Name = "labelDisclaimer";
            this.labelDisclaimer.Size = new System.Drawing.Size(349, 78);
            this.labelDisclaimer.TabIndex = 11;
            this.labelDisclaimer.Text = "Warning: This computer program is protected by copyright law and international tr" +
    "eaties. Unauthorized reproduction or distribution of this program, or any portio" +
    "n of it, is prohibited.";
            this.labelDisclaimer.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // AboutForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(503, 331);
            this.Controls.Add(this.labelDisclaimer);
            this.Controls.Add(this.panelBanner);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCopyInfo);
            this.Controls.Add(this.labelInstalledProducts);
            this.Controls.Add(this.listBoxInstalledProducts);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.labelCopyright);
            this.Controls.Add(this.labelProductVersion);
            this.Controls.Add(this.labelProductName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelProductName;
        private System.Windows.Forms.Label labelProductVersion;
        private System.Windows.Forms.Label labelCopyright;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ListBox listBoxInstalledProducts;
        private System.Windows.Forms.Label labelInstalledProducts;
        private System.Windows.Forms.Button buttonCopyInfo;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Panel panelBanner;
        private System.Windows.Forms.Label labelDisclaimer;

    }
}
