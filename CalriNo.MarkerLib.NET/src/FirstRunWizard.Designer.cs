using CalriNo.MarkerLib.NET.Properties;
using CalriNo.LocalizedStrings;
namespace CalriNo.MarkerLib.NET
{
    partial class FirstRunWizard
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelButtons = new System.Windows.Forms.Panel();
            this.labelLine = new System.Windows.Forms.Label();
            this.buttonBack = new System.Windows.Forms.Button();
            this.buttonNext = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.wizardTabControl = new WizardTabControl();
            this.tabPageHome = new System.Windows.Forms.TabPage();
            this.labelPressNext = new System.Windows.Forms.Label();
            this.labelDetails2 = new System.Windows.Forms.Label();
            this.labelDetails1 = new System.Windows.Forms.Label();
            this.labelWelcome = new System.Windows.Forms.Label();
            this.panelHomepageBitmap = new System.Windows.Forms.Panel();
            this.tabPageWhichPC = new System.Windows.Forms.TabPage();
            this.radioButton10_2 = new System.Windows.Forms.RadioButton();
            this.radioButton10_1 = new System.Windows.Forms.RadioButton();
            this.panel5 = new System.Windows.Forms.Panel();
            this.labelHeaderDetails10 = new System.Windows.Forms.Label();
            this.labelHeaderTitle10 = new System.Windows.Forms.Label();
            this.tabPageActivateThisPC = new System.Windows.Forms.TabPage();
            this.label8_3 = new System.Windows.Forms.Label();
            this.label8_2 = new System.Windows.Forms.Label();
            this.label8_1 = new System.Windows.Forms.Label();
            this.radioButton8_1 = new System.Windows.Forms.RadioButton();
            this.radioButton8_3 = new System.Windows.Forms.RadioButton();
            this.radioButton8_2 = new System.Windows.Forms.RadioButton();
            this.panel3 = new System.Windows.Forms.Panel();
            this.labelHeaderDetails8 = new System.Windows.Forms.Label();
            this.labelHeaderTitle8 = new System.Windows.Forms.Label();
            this.tabPageEnterProductKey = new System.Windows.Forms.TabPage();
            this.label7_1 = new System.Windows.Forms.Label();
            this.label7_2 = new System.Windows.Forms.Label();
            this.textBox7_1 = new System.Windows.Forms.TextBox();
            this.panelHeader = new System.Windows.Forms.Panel();
            this.labelHeaderDetails7 = new System.Windows.Forms.Label();
            this.labelHeaderTitle7 = new System.Windows.Forms.Label();
            this.tabPageImportFile = new System.Windows.Forms.TabPage();
            this.button11_1 = new System.Windows.Forms.Button();
            this.textBox11_1 = new System.Windows.Forms.TextBox();
            this.panel6 = new System.Windows.Forms.Panel();
            this.labelHeaderDetails11 = new System.Windows.Forms.Label();
            this.labelHeaderTitle11 = new System.Windows.Forms.Label();
            this.tabPageBrowseOutputFilePath = new System.Windows.Forms.TabPage();
            this.button12_1 = new System.Windows.Forms.Button();
            this.textBox12_1 = new System.Windows.Forms.TextBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.labelHeaderDetails12 = new System.Windows.Forms.Label();
            this.labelHeaderTitle12 = new System.Windows.Forms.Label();
            this.tabPageOutputFileCreated = new System.Windows.Forms.TabPage();
            this.label13_2 = new System.Windows.Forms.Label();
            this.textBox13_1 = new System.Windows.Forms.TextBox();
            this.label13_1 = new System.Windows.Forms.Label();
            this.panel8 = new System.Windows.Forms.Panel();
            this.labelHeaderDetails13 = new System.Windows.Forms.Label();
            this.labelHeaderTitle13 = new System.Windows.Forms.Label();
            this.tabPageBusyAuthorizing = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelHeaderDetails4 = new System.Windows.Forms.Label();
            this.labelHeaderTitle4 = new System.Windows.Forms.Label();
            this.tabPageLast = new System.Windows.Forms.TabPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.labelHeaderDetails6 = new System.Windows.Forms.Label();
            this.labelHeaderTitle6 = new System.Windows.Forms.Label();
            this.panelButtons.SuspendLayout();
            this.wizardTabControl.SuspendLayout();
            this.tabPageHome.SuspendLayout();
            this.tabPageWhichPC.SuspendLayout();
            this.panel5.SuspendLayout();
            this.tabPageActivateThisPC.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tabPageEnterProductKey.SuspendLayout();
            this.panelHeader.SuspendLayout();
            this.tabPageImportFile.SuspendLayout();
            this.panel6.SuspendLayout();
            this.tabPageBrowseOutputFilePath.SuspendLayout();
            this.panel4.SuspendLayout();
            this.tabPageOutputFileCreated.SuspendLayout();
            this.panel8.SuspendLayout();
            this.tabPageBusyAuthorizing.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabPageLast.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.labelLine);
            this.panelButtons.Controls.Add(this.buttonBack);
            this.panelButtons.Controls.Add(this.buttonNext);
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 280);
            this.panelButtons.Margin = new System.Windows.Forms.Padding(0);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(480, 45);
            this.panelButtons.TabIndex = 2;
            // 
            // labelLine
            // 
            this.labelLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLine.Location = new System.Drawing.Point(0, 1);
            this.labelLine.Name = "labelLine";
            this.labelLine.Size = new System.Drawing.Size(480, 2);
            this.labelLine.TabIndex = 3;
            // 
            // buttonBack
            // 
            this.buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBack.Location = new System.Drawing.Point(176, 10);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(88, 26);
            this.buttonBack.TabIndex = 2;
            this.buttonBack.Text = "< Back";
            this.buttonBack.UseVisualStyleBackColor = true;
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // buttonNext
            // 
            this.buttonNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonNext.Location = new System.Drawing.Point(270, 10);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(88, 26);
            this.buttonNext.TabIndex = 1;
            this.buttonNext.Text = "Next >";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Location = new System.Drawing.Point(378, 10);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(88, 26);
            this.buttonCancel.TabIndex = 0;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.AutoEllipsis = true;
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(37, 23);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(111, 13);
            this.label4.TabIndex = 3;
            this.label4.Text = "HeaderMessageLabel";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(18, 6);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(104, 13);
            this.label5.TabIndex = 2;
            this.label5.Text = "HeaderTitleLabel";
            // 
            // wizardTabControl
            // 
            this.wizardTabControl.Controls.Add(this.tabPageHome);
            this.wizardTabControl.Controls.Add(this.tabPageWhichPC);
            this.wizardTabControl.Controls.Add(this.tabPageActivateThisPC);
            this.wizardTabControl.Controls.Add(this.tabPageEnterProductKey);
            this.wizardTabControl.Controls.Add(this.tabPageImportFile);
            this.wizardTabControl.Controls.Add(this.tabPageBrowseOutputFilePath);
            this.wizardTabControl.Controls.Add(this.tabPageOutputFileCreated);
            this.wizardTabControl.Controls.Add(this.tabPageBusyAuthorizing);
            this.wizardTabControl.Controls.Add(this.tabPageLast);
            this.wizardTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardTabControl.Location = new System.Drawing.Point(0, 0);
            this.wizardTabControl.Margin = new System.Windows.Forms.Padding(0);
            this.wizardTabControl.Name = "wizardTabControl";
            this.wizardTabControl.SelectedIndex = 0;
            this.wizardTabControl.Size = new System.Drawing.Size(480, 280);
            this.wizardTabControl.TabIndex = 1;
            // 
            // tabPageHome
            // 
            this.tabPageHome.AutoScroll = true;
            this.tabPageHome.Controls.Add(this.labelPressNext);
            this.tabPageHome.Controls.Add(this.labelDetails2);
            this.tabPageHome.Controls.Add(this.labelDetails1);
            this.tabPageHome.Controls.Add(this.labelWelcome);
            this.tabPageHome.Controls.Add(this.panelHomepageBitmap);
            this.tabPageHome.Location = new System.Drawing.Point(4, 22);
            this.tabPageHome.Margin = new System.Windows.Forms.Padding(0);
            this.tabPageHome.Name = "tabPageHome";
            this.tabPageHome.Size = new System.Drawing.Size(472, 254);
            this.tabPageHome.TabIndex = 0;
            this.tabPageHome.Text = "tabPageHome";
            this.tabPageHome.UseVisualStyleBackColor = true;
            // 
            // labelPressNext
            // 
            this.labelPressNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelPressNext.AutoSize = true;
            this.labelPressNext.Location = new System.Drawing.Point(110, 227);
            this.labelPressNext.Name = "labelPressNext";
            this.labelPressNext.Size = new System.Drawing.Size(114, 13);
            this.labelPressNext.TabIndex = 9;
            this.labelPressNext.Text = "Press Next to continue";
            // 
            // labelDetails2
            // 
            this.labelDetails2.AutoEllipsis = true;
            this.labelDetails2.Location = new System.Drawing.Point(110, 115);
            this.labelDetails2.Name = "labelDetails2";
            this.labelDetails2.Size = new System.Drawing.Size(340, 54);
            this.labelDetails2.TabIndex = 8;
            this.labelDetails2.Text = "WelcomeMessage2Label";
            // 
            // labelDetails1
            // 
            this.labelDetails1.AutoEllipsis = true;
            this.labelDetails1.Location = new System.Drawing.Point(110, 43);
            this.labelDetails1.Name = "labelDetails1";
            this.labelDetails1.Size = new System.Drawing.Size(340, 62);
            this.labelDetails1.TabIndex = 7;
            this.labelDetails1.Text = "WelcomeMessage1Label";
            // 
            // labelWelcome
            // 
            this.labelWelcome.AutoEllipsis = true;
            this.labelWelcome.AutoSize = true;
            this.labelWelcome.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelWelcome.Location = new System.Drawing.Point(110, 11);
            this.labelWelcome.Name = "labelWelcome";
            this.labelWelcome.Size = new System.Drawing.Size(90, 13);
            this.labelWelcome.TabIndex = 6;
            this.labelWelcome.Text = "WelcomeLabel";
            // 
            // panelHomepageBitmap
            // 
            this.panelHomepageBitmap.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.panelHomepageBitmap.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panelHomepageBitmap.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelHomepageBitmap.Location = new System.Drawing.Point(0, 0);
            this.panelHomepageBitmap.Margin = new System.Windows.Forms.Padding(0);
            this.panelHomepageBitmap.Name = "panelHomepageBitmap";
            this.panelHomepageBitmap.Size = new System.Drawing.Size(100, 254);
            this.panelHomepageBitmap.TabIndex = 5;
            // 
            // tabPageWhichPC
            // 
            this.tabPageWhichPC.Controls.Add(this.radioButton10_2);
            this.tabPageWhichPC.Controls.Add(this.radioButton10_1);
            this.tabPageWhichPC.Controls.Add(this.panel5);
            this.tabPageWhichPC.Location = new System.Drawing.Point(4, 22);
            this.tabPageWhichPC.Name = "tabPageWhichPC";
            this.tabPageWhichPC.Size = new System.Drawing.Size(472, 257);
            this.tabPageWhichPC.TabIndex = 6;
            this.tabPageWhichPC.Text = "tabPageWhichPC";
            this.tabPageWhichPC.UseVisualStyleBackColor = true;
            // 
            // radioButton10_2
            // 
            this.radioButton10_2.AutoSize = true;
            this.radioButton10_2.Enabled = false;
            this.radioButton10_2.Location = new System.Drawing.Point(43, 103);
            this.radioButton10_2.Name = "radioButton10_2";
            this.radioButton10_2.Size = new System.Drawing.Size(208, 17);
            this.radioButton10_2.TabIndex = 14;
            this.radioButton10_2.Text = "Activate software on another computer";
            this.radioButton10_2.UseVisualStyleBackColor = true;
            this.radioButton10_2.CheckedChanged += new System.EventHandler(this.whichPC_CheckedChanged);
            // 
            // radioButton10_1
            // 
            this.radioButton10_1.AutoSize = true;
            this.radioButton10_1.Checked = true;
            this.radioButton10_1.Location = new System.Drawing.Point(43, 80);
            this.radioButton10_1.Name = "radioButton10_1";
            this.radioButton10_1.Size = new System.Drawing.Size(188, 17);
            this.radioButton10_1.TabIndex = 13;
            this.radioButton10_1.TabStop = true;
            this.radioButton10_1.Text = "Activate software on this computer";
            this.radioButton10_1.UseVisualStyleBackColor = true;
            this.radioButton10_1.CheckedChanged += new System.EventHandler(this.whichPC_CheckedChanged);
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.panel5.Controls.Add(this.labelHeaderDetails10);
            this.panel5.Controls.Add(this.labelHeaderTitle10);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Padding = new System.Windows.Forms.Padding(3);
            this.panel5.Size = new System.Drawing.Size(472, 60);
            this.panel5.TabIndex = 4;
            // 
            // labelHeaderDetails10
            // 
            this.labelHeaderDetails10.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelHeaderDetails10.AutoEllipsis = true;
            this.labelHeaderDetails10.AutoSize = true;
            this.labelHeaderDetails10.Location = new System.Drawing.Point(40, 26);
            this.labelHeaderDetails10.Name = "labelHeaderDetails10";
            this.labelHeaderDetails10.Size = new System.Drawing.Size(111, 13);
            this.labelHeaderDetails10.TabIndex = 3;
            this.labelHeaderDetails10.Text = "HeaderMessageLabel";
            // 
            // labelHeaderTitle10
            // 
            this.labelHeaderTitle10.AutoSize = true;
            this.labelHeaderTitle10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHeaderTitle10.Location = new System.Drawing.Point(21, 9);
            this.labelHeaderTitle10.Name = "labelHeaderTitle10";
            this.labelHeaderTitle10.Size = new System.Drawing.Size(104, 13);
            this.labelHeaderTitle10.TabIndex = 2;
            this.labelHeaderTitle10.Text = "HeaderTitleLabel";
            // 
            // tabPageActivateThisPC
            // 
            this.tabPageActivateThisPC.Controls.Add(this.label8_3);
            this.tabPageActivateThisPC.Controls.Add(this.label8_2);
            this.tabPageActivateThisPC.Controls.Add(this.label8_1);
            this.tabPageActivateThisPC.Controls.Add(this.radioButton8_1);
            this.tabPageActivateThisPC.Controls.Add(this.radioButton8_3);
            this.tabPageActivateThisPC.Controls.Add(this.radioButton8_2);
            this.tabPageActivateThisPC.Controls.Add(this.panel3);
            this.tabPageActivateThisPC.Location = new System.Drawing.Point(4, 22);
            this.tabPageActivateThisPC.Name = "tabPageActivateThisPC";
            this.tabPageActivateThisPC.Size = new System.Drawing.Size(472, 257);
            this.tabPageActivateThisPC.TabIndex = 4;
            this.tabPageActivateThisPC.Text = "tabPageActivateThisPC";
            this.tabPageActivateThisPC.UseVisualStyleBackColor = true;
            // 
            // label8_3
            // 
            this.label8_3.AutoSize = true;
            this.label8_3.Location = new System.Drawing.Point(61, 200);
            this.label8_3.Name = "label8_3";
            this.label8_3.Size = new System.Drawing.Size(289, 13);
            this.label8_3.TabIndex = 18;
            this.label8_3.Text = "Email this file to your software vendor to obtain a license file.";
            this.label8_3.UseWaitCursor = true;
            // 
            // label8_2
            // 
            this.label8_2.AutoSize = true;
            this.label8_2.Location = new System.Drawing.Point(61, 150);
            this.label8_2.Name = "label8_2";
            this.label8_2.Size = new System.Drawing.Size(235, 13);
            this.label8_2.TabIndex = 17;
            this.label8_2.Text = "A license file will have a .WibuCmRaU extension";
            this.label8_2.UseWaitCursor = true;
            // 
            // label8_1
            // 
            this.label8_1.AutoSize = true;
            this.label8_1.Location = new System.Drawing.Point(61, 100);
            this.label8_1.Name = "label8_1";
            this.label8_1.Size = new System.Drawing.Size(344, 13);
            this.label8_1.TabIndex = 16;
            this.label8_1.Text = "The product key looks like this: XXXXX-XXXXX-XXXXX-XXXXX-XXXXX";
            this.label8_1.UseWaitCursor = true;
            // 
            // radioButton8_1
            // 
            this.radioButton8_1.AutoSize = true;
            this.radioButton8_1.Enabled = false;
            this.radioButton8_1.Location = new System.Drawing.Point(43, 80);
            this.radioButton8_1.Name = "radioButton8_1";
            this.radioButton8_1.Size = new System.Drawing.Size(118, 17);
            this.radioButton8_1.TabIndex = 15;
            this.radioButton8_1.Text = "Enter a product key";
            this.radioButton8_1.UseVisualStyleBackColor = true;
            // 
            // radioButton8_3
            // 
            this.radioButton8_3.AutoSize = true;
            this.radioButton8_3.Checked = true;
            this.radioButton8_3.Location = new System.Drawing.Point(43, 180);
            this.radioButton8_3.Name = "radioButton8_3";
            this.radioButton8_3.Size = new System.Drawing.Size(168, 17);
            this.radioButton8_3.TabIndex = 14;
            this.radioButton8_3.TabStop = true;
            this.radioButton8_3.Text = "Generate a license request file";
            this.radioButton8_3.UseVisualStyleBackColor = true;
            // 
            // radioButton8_2
            // 
            this.radioButton8_2.AutoSize = true;
            this.radioButton8_2.Enabled = false;
            this.radioButton8_2.Location = new System.Drawing.Point(43, 130);
            this.radioButton8_2.Name = "radioButton8_2";
            this.radioButton8_2.Size = new System.Drawing.Size(106, 17);
            this.radioButton8_2.TabIndex = 13;
            this.radioButton8_2.Text = "Import license file";
            this.radioButton8_2.UseVisualStyleBackColor = true;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.panel3.Controls.Add(this.labelHeaderDetails8);
            this.panel3.Controls.Add(this.labelHeaderTitle8);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Padding = new System.Windows.Forms.Padding(3);
            this.panel3.Size = new System.Drawing.Size(472, 60);
            this.panel3.TabIndex = 4;
            // 
            // labelHeaderDetails8
            // 
            this.labelHeaderDetails8.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelHeaderDetails8.AutoEllipsis = true;
            this.labelHeaderDetails8.AutoSize = true;
            this.labelHeaderDetails8.Location = new System.Drawing.Point(40, 26);
            this.labelHeaderDetails8.Name = "labelHeaderDetails8";
            this.labelHeaderDetails8.Size = new System.Drawing.Size(111, 13);
            this.labelHeaderDetails8.TabIndex = 3;
            this.labelHeaderDetails8.Text = "HeaderMessageLabel";
            // 
            // labelHeaderTitle8
            // 
            this.labelHeaderTitle8.AutoSize = true;
            this.labelHeaderTitle8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHeaderTitle8.Location = new System.Drawing.Point(21, 9);
            this.labelHeaderTitle8.Name = "labelHeaderTitle8";
            this.labelHeaderTitle8.Size = new System.Drawing.Size(104, 13);
            this.labelHeaderTitle8.TabIndex = 2;
            this.labelHeaderTitle8.Text = "HeaderTitleLabel";
            // 
            // tabPageEnterProductKey
            // 
            this.tabPageEnterProductKey.BackColor = System.Drawing.Color.Transparent;
            this.tabPageEnterProductKey.Controls.Add(this.label7_1);
            this.tabPageEnterProductKey.Controls.Add(this.label7_2);
            this.tabPageEnterProductKey.Controls.Add(this.textBox7_1);
            this.tabPageEnterProductKey.Controls.Add(this.panelHeader);
            this.tabPageEnterProductKey.Location = new System.Drawing.Point(4, 22);
            this.tabPageEnterProductKey.Name = "tabPageEnterProductKey";
            this.tabPageEnterProductKey.Size = new System.Drawing.Size(472, 257);
            this.tabPageEnterProductKey.TabIndex = 1;
            this.tabPageEnterProductKey.Text = "tabPageEnterProductKey";
            this.tabPageEnterProductKey.UseVisualStyleBackColor = true;
            this.tabPageEnterProductKey.UseWaitCursor = true;
            // 
            // label7_1
            // 
            this.label7_1.AutoSize = true;
            this.label7_1.Location = new System.Drawing.Point(40, 110);
            this.label7_1.Name = "label7_1";
            this.label7_1.Size = new System.Drawing.Size(344, 13);
            this.label7_1.TabIndex = 17;
            this.label7_1.Text = "The product key looks like this: XXXXX-XXXXX-XXXXX-XXXXX-XXXXX";
            this.label7_1.UseWaitCursor = true;
            // 
            // label7_2
            // 
            this.label7_2.AutoSize = true;
            this.label7_2.Location = new System.Drawing.Point(40, 130);
            this.label7_2.Name = "label7_2";
            this.label7_2.Size = new System.Drawing.Size(175, 13);
            this.label7_2.TabIndex = 14;
            this.label7_2.Text = "Dashes will be added automatically.";
            this.label7_2.UseWaitCursor = true;
            // 
            // textBox7_1
            // 
            this.textBox7_1.BackColor = System.Drawing.SystemColors.Control;
            this.textBox7_1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox7_1.Location = new System.Drawing.Point(43, 80);
            this.textBox7_1.Name = "textBox7_1";
            this.textBox7_1.Size = new System.Drawing.Size(247, 20);
            this.textBox7_1.TabIndex = 10;
            this.textBox7_1.UseWaitCursor = true;
            this.textBox7_1.TextChanged += new System.EventHandler(this.textBox7_1_TextChanged);
            // 
            // panelHeader
            // 
            this.panelHeader.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.panelHeader.Controls.Add(this.labelHeaderDetails7);
            this.panelHeader.Controls.Add(this.labelHeaderTitle7);
            this.panelHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHeader.Location = new System.Drawing.Point(0, 0);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Padding = new System.Windows.Forms.Padding(3);
            this.panelHeader.Size = new System.Drawing.Size(472, 60);
            this.panelHeader.TabIndex = 3;
            this.panelHeader.UseWaitCursor = true;
            // 
            // labelHeaderDetails7
            // 
            this.labelHeaderDetails7.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelHeaderDetails7.AutoEllipsis = true;
            this.labelHeaderDetails7.AutoSize = true;
            this.labelHeaderDetails7.Location = new System.Drawing.Point(40, 26);
            this.labelHeaderDetails7.Name = "labelHeaderDetails7";
            this.labelHeaderDetails7.Size = new System.Drawing.Size(111, 13);
            this.labelHeaderDetails7.TabIndex = 3;
            this.labelHeaderDetails7.Text = "HeaderMessageLabel";
            this.labelHeaderDetails7.UseWaitCursor = true;
            // 
            // labelHeaderTitle7
            // 
            this.labelHeaderTitle7.AutoSize = true;
            this.labelHeaderTitle7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHeaderTitle7.Location = new System.Drawing.Point(21, 9);
            this.labelHeaderTitle7.Name = "labelHeaderTitle7";
            this.labelHeaderTitle7.Size = new System.Drawing.Size(104, 13);
            this.labelHeaderTitle7.TabIndex = 2;
            this.labelHeaderTitle7.Text = "HeaderTitleLabel";
            this.labelHeaderTitle7.UseWaitCursor = true;
            // 
            // tabPageImportFile
            // 
            this.tabPageImportFile.Controls.Add(this.button11_1);
            this.tabPageImportFile.Controls.Add(this.textBox11_1);
            this.tabPageImportFile.Controls.Add(this.panel6);
            this.tabPageImportFile.Location = new System.Drawing.Point(4, 22);
            this.tabPageImportFile.Name = "tabPageImportFile";
            this.tabPageImportFile.Size = new System.Drawing.Size(472, 257);
            this.tabPageImportFile.TabIndex = 7;
            this.tabPageImportFile.Text = "tabPageImportFile";
            this.tabPageImportFile.UseVisualStyleBackColor = true;
            // 
            // button11_1
            // 
            this.button11_1.Location = new System.Drawing.Point(413, 78);
            this.button11_1.Name = "button11_1";
            this.button11_1.Size = new System.Drawing.Size(27, 23);
            this.button11_1.TabIndex = 20;
            this.button11_1.Text = "...";
            this.button11_1.UseVisualStyleBackColor = true;
            this.button11_1.Click += new System.EventHandler(this.button11_1_Click);
            // 
            // textBox11_1
            // 
            this.textBox11_1.BackColor = System.Drawing.SystemColors.Control;
            this.textBox11_1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox11_1.Location = new System.Drawing.Point(43, 80);
            this.textBox11_1.Name = "textBox11_1";
            this.textBox11_1.ReadOnly = true;
            this.textBox11_1.Size = new System.Drawing.Size(364, 20);
            this.textBox11_1.TabIndex = 19;
            this.textBox11_1.TextChanged += new System.EventHandler(this.textBox11_1_TextChanged);
            // 
            // panel6
            // 
            this.panel6.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.panel6.Controls.Add(this.labelHeaderDetails11);
            this.panel6.Controls.Add(this.labelHeaderTitle11);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel6.Location = new System.Drawing.Point(0, 0);
            this.panel6.Name = "panel6";
            this.panel6.Padding = new System.Windows.Forms.Padding(3);
            this.panel6.Size = new System.Drawing.Size(472, 60);
            this.panel6.TabIndex = 5;
            // 
            // labelHeaderDetails11
            // 
            this.labelHeaderDetails11.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelHeaderDetails11.AutoEllipsis = true;
            this.labelHeaderDetails11.AutoSize = true;
            this.labelHeaderDetails11.Location = new System.Drawing.Point(40, 26);
            this.labelHeaderDetails11.Name = "labelHeaderDetails11";
            this.labelHeaderDetails11.Size = new System.Drawing.Size(111, 13);
            this.labelHeaderDetails11.TabIndex = 3;
            this.labelHeaderDetails11.Text = "HeaderMessageLabel";
            // 
            // labelHeaderTitle11
            // 
            this.labelHeaderTitle11.AutoSize = true;
            this.labelHeaderTitle11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHeaderTitle11.Location = new System.Drawing.Point(21, 9);
            this.labelHeaderTitle11.Name = "labelHeaderTitle11";
            this.labelHeaderTitle11.Size = new System.Drawing.Size(104, 13);
            this.labelHeaderTitle11.TabIndex = 2;
            this.labelHeaderTitle11.Text = "HeaderTitleLabel";
            // 
            // tabPageBrowseOutputFilePath
            // 
            this.tabPageBrowseOutputFilePath.Controls.Add(this.button12_1);
            this.tabPageBrowseOutputFilePath.Controls.Add(this.textBox12_1);
            this.tabPageBrowseOutputFilePath.Controls.Add(this.panel4);
            this.tabPageBrowseOutputFilePath.Location = new System.Drawing.Point(4, 22);
            this.tabPageBrowseOutputFilePath.Name = "tabPageBrowseOutputFilePath";
            this.tabPageBrowseOutputFilePath.Size = new System.Drawing.Size(472, 257);
            this.tabPageBrowseOutputFilePath.TabIndex = 10;
            this.tabPageBrowseOutputFilePath.Text = "tabPageBrowseOutputFilePath";
            this.tabPageBrowseOutputFilePath.UseVisualStyleBackColor = true;
            // 
            // button12_1
            // 
            this.button12_1.Location = new System.Drawing.Point(413, 78);
            this.button12_1.Name = "button12_1";
            this.button12_1.Size = new System.Drawing.Size(27, 23);
            this.button12_1.TabIndex = 22;
            this.button12_1.Text = "...";
            this.button12_1.UseVisualStyleBackColor = true;
            this.button12_1.Click += new System.EventHandler(this.button12_1_Click);
            // 
            // textBox12_1
            // 
            this.textBox12_1.BackColor = System.Drawing.SystemColors.Control;
            this.textBox12_1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox12_1.Location = new System.Drawing.Point(43, 80);
            this.textBox12_1.Name = "textBox12_1";
            this.textBox12_1.ReadOnly = true;
            this.textBox12_1.Size = new System.Drawing.Size(364, 20);
            this.textBox12_1.TabIndex = 21;
            this.textBox12_1.TextChanged += new System.EventHandler(this.textBox12_1_TextChanged);
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.panel4.Controls.Add(this.labelHeaderDetails12);
            this.panel4.Controls.Add(this.labelHeaderTitle12);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Padding = new System.Windows.Forms.Padding(3);
            this.panel4.Size = new System.Drawing.Size(472, 60);
            this.panel4.TabIndex = 7;
            // 
            // labelHeaderDetails12
            // 
            this.labelHeaderDetails12.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelHeaderDetails12.AutoEllipsis = true;
            this.labelHeaderDetails12.AutoSize = true;
            this.labelHeaderDetails12.Location = new System.Drawing.Point(40, 26);
            this.labelHeaderDetails12.Name = "labelHeaderDetails12";
            this.labelHeaderDetails12.Size = new System.Drawing.Size(111, 13);
            this.labelHeaderDetails12.TabIndex = 3;
            this.labelHeaderDetails12.Text = "HeaderMessageLabel";
            // 
            // labelHeaderTitle12
            // 
            this.labelHeaderTitle12.AutoSize = true;
            this.labelHeaderTitle12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHeaderTitle12.Location = new System.Drawing.Point(21, 9);
            this.labelHeaderTitle12.Name = "labelHeaderTitle12";
            this.labelHeaderTitle12.Size = new System.Drawing.Size(104, 13);
            this.labelHeaderTitle12.TabIndex = 2;
            this.labelHeaderTitle12.Text = "HeaderTitleLabel";
            // 
            // tabPageOutputFileCreated
            // 
            this.tabPageOutputFileCreated.Controls.Add(this.label13_2);
            this.tabPageOutputFileCreated.Controls.Add(this.textBox13_1);
            this.tabPageOutputFileCreated.Controls.Add(this.label13_1);
            this.tabPageOutputFileCreated.Controls.Add(this.panel8);
            this.tabPageOutputFileCreated.Location = new System.Drawing.Point(4, 22);
            this.tabPageOutputFileCreated.Name = "tabPageOutputFileCreated";
            this.tabPageOutputFileCreated.Size = new System.Drawing.Size(472, 257);
            this.tabPageOutputFileCreated.TabIndex = 9;
            this.tabPageOutputFileCreated.Text = "tabPageOutputFileCreated";
            this.tabPageOutputFileCreated.UseVisualStyleBackColor = true;
            // 
            // label13_2
            // 
            this.label13_2.AutoSize = true;
            this.label13_2.Location = new System.Drawing.Point(40, 126);
            this.label13_2.Name = "label13_2";
            this.label13_2.Size = new System.Drawing.Size(131, 13);
            this.label13_2.TabIndex = 11;
            this.label13_2.Text = "Additional message here...";
            // 
            // textBox13_1
            // 
            this.textBox13_1.Location = new System.Drawing.Point(43, 103);
            this.textBox13_1.Name = "textBox13_1";
            this.textBox13_1.ReadOnly = true;
            this.textBox13_1.Size = new System.Drawing.Size(380, 20);
            this.textBox13_1.TabIndex = 10;
            // 
            // label13_1
            // 
            this.label13_1.AutoSize = true;
            this.label13_1.Location = new System.Drawing.Point(40, 80);
            this.label13_1.Name = "label13_1";
            this.label13_1.Size = new System.Drawing.Size(168, 13);
            this.label13_1.TabIndex = 9;
            this.label13_1.Text = "The output file can be found here:";
            // 
            // panel8
            // 
            this.panel8.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.panel8.Controls.Add(this.labelHeaderDetails13);
            this.panel8.Controls.Add(this.labelHeaderTitle13);
            this.panel8.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel8.Location = new System.Drawing.Point(0, 0);
            this.panel8.Name = "panel8";
            this.panel8.Padding = new System.Windows.Forms.Padding(3);
            this.panel8.Size = new System.Drawing.Size(472, 60);
            this.panel8.TabIndex = 6;
            // 
            // labelHeaderDetails13
            // 
            this.labelHeaderDetails13.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelHeaderDetails13.AutoEllipsis = true;
            this.labelHeaderDetails13.AutoSize = true;
            this.labelHeaderDetails13.Location = new System.Drawing.Point(40, 26);
            this.labelHeaderDetails13.Name = "labelHeaderDetails13";
            this.labelHeaderDetails13.Size = new System.Drawing.Size(111, 13);
            this.labelHeaderDetails13.TabIndex = 3;
            this.labelHeaderDetails13.Text = "HeaderMessageLabel";
            // 
            // labelHeaderTitle13
            // 
            this.labelHeaderTitle13.AutoSize = true;
            this.labelHeaderTitle13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHeaderTitle13.Location = new System.Drawing.Point(21, 9);
            this.labelHeaderTitle13.Name = "labelHeaderTitle13";
            this.labelHeaderTitle13.Size = new System.Drawing.Size(104, 13);
            this.labelHeaderTitle13.TabIndex = 2;
            this.labelHeaderTitle13.Text = "HeaderTitleLabel";
            // 
            // tabPageBusyAuthorizing
            // 
            this.tabPageBusyAuthorizing.BackColor = System.Drawing.Color.Transparent;
            this.tabPageBusyAuthorizing.Controls.Add(this.panel1);
            this.tabPageBusyAuthorizing.Location = new System.Drawing.Point(4, 22);
            this.tabPageBusyAuthorizing.Name = "tabPageBusyAuthorizing";
            this.tabPageBusyAuthorizing.Size = new System.Drawing.Size(472, 257);
            this.tabPageBusyAuthorizing.TabIndex = 2;
            this.tabPageBusyAuthorizing.Text = "tabPageBusyAuthorizing";
            this.tabPageBusyAuthorizing.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.panel1.Controls.Add(this.labelHeaderDetails4);
            this.panel1.Controls.Add(this.labelHeaderTitle4);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(3);
            this.panel1.Size = new System.Drawing.Size(472, 60);
            this.panel1.TabIndex = 4;
            // 
            // labelHeaderDetails4
            // 
            this.labelHeaderDetails4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelHeaderDetails4.AutoEllipsis = true;
            this.labelHeaderDetails4.AutoSize = true;
            this.labelHeaderDetails4.Location = new System.Drawing.Point(40, 26);
            this.labelHeaderDetails4.Name = "labelHeaderDetails4";
            this.labelHeaderDetails4.Size = new System.Drawing.Size(111, 13);
            this.labelHeaderDetails4.TabIndex = 3;
            this.labelHeaderDetails4.Text = "HeaderMessageLabel";
            // 
            // labelHeaderTitle4
            // 
            this.labelHeaderTitle4.AutoSize = true;
            this.labelHeaderTitle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHeaderTitle4.Location = new System.Drawing.Point(21, 9);
            this.labelHeaderTitle4.Name = "labelHeaderTitle4";
            this.labelHeaderTitle4.Size = new System.Drawing.Size(104, 13);
            this.labelHeaderTitle4.TabIndex = 2;
            this.labelHeaderTitle4.Text = "HeaderTitleLabel";
            // 
            // tabPageLast
            // 
            this.tabPageLast.BackColor = System.Drawing.Color.Transparent;
            this.tabPageLast.Controls.Add(this.panel2);
            this.tabPageLast.Location = new System.Drawing.Point(4, 22);
            this.tabPageLast.Name = "tabPageLast";
            this.tabPageLast.Size = new System.Drawing.Size(472, 257);
            this.tabPageLast.TabIndex = 3;
            this.tabPageLast.Text = "tabPageLast";
            this.tabPageLast.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.panel2.Controls.Add(this.labelHeaderDetails6);
            this.panel2.Controls.Add(this.labelHeaderTitle6);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(3);
            this.panel2.Size = new System.Drawing.Size(472, 60);
            this.panel2.TabIndex = 4;
            // 
            // labelHeaderDetails6
            // 
            this.labelHeaderDetails6.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelHeaderDetails6.AutoEllipsis = true;
            this.labelHeaderDetails6.AutoSize = true;
            this.labelHeaderDetails6.Location = new System.Drawing.Point(40, 26);
            this.labelHeaderDetails6.Name = "labelHeaderDetails6";
            this.labelHeaderDetails6.Size = new System.Drawing.Size(111, 13);
            this.labelHeaderDetails6.TabIndex = 3;
            this.labelHeaderDetails6.Text = "HeaderMessageLabel";
            // 
            // labelHeaderTitle6
            // 
            this.labelHeaderTitle6.AutoSize = true;
            this.labelHeaderTitle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHeaderTitle6.Location = new System.Drawing.Point(21, 9);
            this.labelHeaderTitle6.Name = "labelHeaderTitle6";
            this.labelHeaderTitle6.Size = new System.Drawing.Size(104, 13);
            this.labelHeaderTitle6.TabIndex = 2;
            this.labelHeaderTitle6.Text = "HeaderTitleLabel";
            // 
            // FirstRunWizard
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.wizardTabControl);
            this.Controls.Add(this.panelButtons);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MinimumSize = new System.Drawing.Size(480, 325);
            this.Name = "FirstRunWizard";
            this.Size = new System.Drawing.Size(480, 325);
            this.panelButtons.ResumeLayout(false);
            this.wizardTabControl.ResumeLayout(false);
            this.tabPageHome.ResumeLayout(false);
            this.tabPageHome.PerformLayout();
            this.tabPageWhichPC.ResumeLayout(false);
            this.tabPageWhichPC.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.tabPageActivateThisPC.ResumeLayout(false);
            this.tabPageActivateThisPC.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.tabPageEnterProductKey.ResumeLayout(false);
            this.tabPageEnterProductKey.PerformLayout();
            this.panelHeader.ResumeLayout(false);
            this.panelHeader.PerformLayout();
            this.tabPageImportFile.ResumeLayout(false);
            this.tabPageImportFile.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.tabPageBrowseOutputFilePath.ResumeLayout(false);
            this.tabPageBrowseOutputFilePath.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.tabPageOutputFileCreated.ResumeLayout(false);
            this.tabPageOutputFileCreated.PerformLayout();
            this.panel8.ResumeLayout(false);
            this.panel8.PerformLayout();
            this.tabPageBusyAuthorizing.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tabPageLast.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.Label labelLine;
        private System.Windows.Forms.Button buttonBack;
        private System.Windows.Forms.Button buttonNext;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TabPage tabPageLast;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label labelHeaderDetails6;
        private System.Windows.Forms.Label labelHeaderTitle6;
        private System.Windows.Forms.TabPage tabPageBusyAuthorizing;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labelHeaderDetails4;
        private System.Windows.Forms.Label labelHeaderTitle4;
        private System.Windows.Forms.TabPage tabPageEnterProductKey;
        private System.Windows.Forms.Panel panelHeader;
        private System.Windows.Forms.Label labelHeaderDetails7;
        private System.Windows.Forms.Label labelHeaderTitle7;
        private System.Windows.Forms.TabPage tabPageHome;
        private System.Windows.Forms.Label labelPressNext;
        private System.Windows.Forms.Label labelDetails2;
        private System.Windows.Forms.Label labelDetails1;
        private System.Windows.Forms.Label labelWelcome;
        private System.Windows.Forms.Panel panelHomepageBitmap;
        private WizardTabControl wizardTabControl;
        private System.Windows.Forms.TabPage tabPageActivateThisPC;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label labelHeaderDetails8;
        private System.Windows.Forms.Label labelHeaderTitle8;
        private System.Windows.Forms.TextBox textBox7_1;
        private System.Windows.Forms.RadioButton radioButton8_3;
        private System.Windows.Forms.RadioButton radioButton8_2;
        private System.Windows.Forms.Label label7_2;
        private System.Windows.Forms.TabPage tabPageWhichPC;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Label labelHeaderDetails10;
        private System.Windows.Forms.Label labelHeaderTitle10;
        private System.Windows.Forms.RadioButton radioButton10_2;
        private System.Windows.Forms.RadioButton radioButton10_1;
        private System.Windows.Forms.TabPage tabPageImportFile;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Label labelHeaderDetails11;
        private System.Windows.Forms.Label labelHeaderTitle11;
        private System.Windows.Forms.Button button11_1;
        private System.Windows.Forms.TextBox textBox11_1;
        private System.Windows.Forms.TabPage tabPageOutputFileCreated;
        private System.Windows.Forms.RadioButton radioButton8_1;
        private System.Windows.Forms.Label label8_1;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.Label labelHeaderDetails13;
        private System.Windows.Forms.Label labelHeaderTitle13;
        private System.Windows.Forms.TabPage tabPageBrowseOutputFilePath;
        private System.Windows.Forms.Label label13_2;
        private System.Windows.Forms.TextBox textBox13_1;
        private System.Windows.Forms.Label label13_1;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label labelHeaderDetails12;
        private System.Windows.Forms.Label labelHeaderTitle12;
        private System.Windows.Forms.Label label7_1;
        private System.Windows.Forms.Button button12_1;
        private System.Windows.Forms.TextBox textBox12_1;
        private System.Windows.Forms.Label label8_2;
        private System.Windows.Forms.Label label8_3;
    }
}
