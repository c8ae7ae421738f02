/*
 * Provides a five-page laser configuration wizard: home, laser name, power type, a property grid
 * and a last page, shown one at a time in a WizardTabControl. Back and Next step between pages. On
 * each Next step the handler picks the target page from the current one, copies that page's input
 * into the shared LaserConfig, switches page, and then calls Manage to set the button states for
 * the new page. The shared cancelMode flag, kept in step by Manage, decides whether a Cancel click
 * raises CloseForm with Cancel or OK. The host must call LocalizeStrings to replace the designer
 * placeholder captions.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Security.AccessControl;
using CalriNo.MarkerLib.NET.Properties;
using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// The LaserWizard UserControl class guides the user through creating a laser configuration.
    /// </summary>
	public sealed class LaserWizard : UserControl
	{
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Pages are added in the order home, name, type, grid, last, and that is the order the
        /// Next handler walks.
        /// </summary>
        private WizardTabControl wizardTabControl;
        private TabPage tabPageHome;
        private TabPage tabPageDisplayName;
        private TabPage tabPageSelectLaserType;
        private TabPage tabPageLast;
        private Label labelPressNext;
        private Label labelDetails2;
        private Label labelDetails1;
        private Label labelWelcome;
        private Panel panelHomepageBitmap;
        private Panel panelButtons;
        private Label labelLine;
        private Button buttonBack;
        private Button buttonNext;
        private Button buttonCancel;
        private Panel panelHeader;
        private Label labelHeaderDetails7;
        private Label labelHeaderTitle7;
        private Label label4;
        private Label label5;
        private Panel panel1;
        private Label labelHeaderDetails4;
        private Label labelHeaderTitle4;
        private Panel panel2;
        private Label labelHeaderDetails6;
        private Label labelHeaderTitle6;
        private TabPage tabPageLaserPropertyGrid;
        private Panel panel3;
        private Label labelHeaderDetails8;
        private Label labelHeaderTitle8;
        /// <summary>
        /// Holds the laser name; its length decides whether Next is enabled on the name page.
        /// </summary>
        private TextBox textBox7_1;
        /// <summary>
        /// Left unbound until the type page is left, when it is bound to laserConfiguration.
        /// </summary>
        private PropertyGrid propertyGridLaser;
        private RadioButton radioButton4_2;
        /// <summary>
        /// This button starts checked in the designer, so PWM is the chosen type unless the user
        /// switches to discrete.
        /// </summary>
        private RadioButton radioButton4_1;
        private Label label4_1;


        /// <summary>
        /// Cleans up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // The base call runs for both values of disposing, after the container is released.
            base.Dispose(disposing);
        }

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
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
            this.wizardTabControl = new CalriNo.MarkerLib.NET.WizardTabControl();
            this.tabPageHome = new System.Windows.Forms.TabPage();
            this.labelPressNext = new System.Windows.Forms.Label();
            this.labelDetails2 = new System.Windows.Forms.Label();
            this.labelDetails1 = new System.Windows.Forms.Label();
            this.labelWelcome = new System.Windows.Forms.Label();
            this.panelHomepageBitmap = new System.Windows.Forms.Panel();
            this.tabPageDisplayName = new System.Windows.Forms.TabPage();
            this.textBox7_1 = new System.Windows.Forms.TextBox();
            this.panelHeader = new System.Windows.Forms.Panel();
            this.labelHeaderDetails7 = new System.Windows.Forms.Label();
            this.labelHeaderTitle7 = new System.Windows.Forms.Label();
            this.tabPageSelectLaserType = new System.Windows.Forms.TabPage();
            this.label4_1 = new System.Windows.Forms.Label();
            this.radioButton4_2 = new System.Windows.Forms.RadioButton();
            this.radioButton4_1 = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelHeaderDetails4 = new System.Windows.Forms.Label();
            this.labelHeaderTitle4 = new System.Windows.Forms.Label();
            this.tabPageLaserPropertyGrid = new System.Windows.Forms.TabPage();
            this.propertyGridLaser = new System.Windows.Forms.PropertyGrid();
            this.panel3 = new System.Windows.Forms.Panel();
            this.labelHeaderDetails8 = new System.Windows.Forms.Label();
            this.labelHeaderTitle8 = new System.Windows.Forms.Label();
            this.tabPageLast = new System.Windows.Forms.TabPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.labelHeaderDetails6 = new System.Windows.Forms.Label();
            this.labelHeaderTitle6 = new System.Windows.Forms.Label();
            this.panelButtons.SuspendLayout();
            this.wizardTabControl.SuspendLayout();
            this.tabPageHome.SuspendLayout();
            this.tabPageDisplayName.SuspendLayout();
            this.panelHeader.SuspendLayout();
            this.tabPageSelectLaserType.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabPageLaserPropertyGrid.SuspendLayout();
            this.panel3.SuspendLayout();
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
            this.wizardTabControl.Controls.Add(this.tabPageDisplayName);
            this.wizardTabControl.Controls.Add(this.tabPageSelectLaserType);
            this.wizardTabControl.Controls.Add(this.tabPageLaserPropertyGrid);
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
            // tabPageDisplayName
            // 
            this.tabPageDisplayName.BackColor = System.Drawing.Color.Transparent;
            this.tabPageDisplayName.Controls.Add(this.textBox7_1);
            this.tabPageDisplayName.Controls.Add(this.panelHeader);
            this.tabPageDisplayName.Location = new System.Drawing.Point(4, 22);
            this.tabPageDisplayName.Name = "tabPageDisplayName";
            this.tabPageDisplayName.Size = new System.Drawing.Size(472, 254);
            this.tabPageDisplayName.TabIndex = 1;
            this.tabPageDisplayName.Text = "tabPageDisplayName";
            this.tabPageDisplayName.UseVisualStyleBackColor = true;
            // 
            // textBox7_1
            // 
            this.textBox7_1.BackColor = System.Drawing.SystemColors.Control;
            this.textBox7_1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox7_1.Location = new System.Drawing.Point(43, 80);
            this.textBox7_1.Name = "textBox7_1";
            this.textBox7_1.Size = new System.Drawing.Size(384, 20);
            this.textBox7_1.TabIndex = 10;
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
            // 
            // tabPageSelectLaserType
            // 
            this.tabPageSelectLaserType.BackColor = System.Drawing.Color.Transparent;
            this.tabPageSelectLaserType.Controls.Add(this.label4_1);
            this.tabPageSelectLaserType.Controls.Add(this.radioButton4_2);
            this.tabPageSelectLaserType.Controls.Add(this.radioButton4_1);
            this.tabPageSelectLaserType.Controls.Add(this.panel1);
            this.tabPageSelectLaserType.Location = new System.Drawing.Point(4, 22);
            this.tabPageSelectLaserType.Name = "tabPageSelectLaserType";
            this.tabPageSelectLaserType.Size = new System.Drawing.Size(472, 254);
            this.tabPageSelectLaserType.TabIndex = 2;
            this.tabPageSelectLaserType.Text = "tabPageSelectLaserType";
            this.tabPageSelectLaserType.UseVisualStyleBackColor = true;
            // 
            // label4_1
            // 
            this.label4_1.Location = new System.Drawing.Point(40, 134);
            this.label4_1.Name = "label4_1";
            this.label4_1.Size = new System.Drawing.Size(384, 74);
            this.label4_1.TabIndex = 10;
            this.label4_1.Text = "label3";
            // 
            // radioButton4_2
            // 
            this.radioButton4_2.AutoSize = true;
            this.radioButton4_2.Location = new System.Drawing.Point(43, 103);
            this.radioButton4_2.Name = "radioButton4_2";
            this.radioButton4_2.Size = new System.Drawing.Size(99, 17);
            this.radioButton4_2.TabIndex = 8;
            this.radioButton4_2.Text = "Discrete control";
            this.radioButton4_2.UseVisualStyleBackColor = true;
            // 
            // radioButton4_1
            // 
            this.radioButton4_1.AutoSize = true;
            this.radioButton4_1.Checked = true;
            this.radioButton4_1.Location = new System.Drawing.Point(43, 80);
            this.radioButton4_1.Name = "radioButton4_1";
            this.radioButton4_1.Size = new System.Drawing.Size(173, 17);
            this.radioButton4_1.TabIndex = 7;
            this.radioButton4_1.TabStop = true;
            this.radioButton4_1.Text = "Pulse Wdith Modulation (PWM)";
            this.radioButton4_1.UseVisualStyleBackColor = true;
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
            // tabPageLaserPropertyGrid
            // 
            this.tabPageLaserPropertyGrid.Controls.Add(this.propertyGridLaser);
            this.tabPageLaserPropertyGrid.Controls.Add(this.panel3);
            this.tabPageLaserPropertyGrid.Location = new System.Drawing.Point(4, 22);
            this.tabPageLaserPropertyGrid.Name = "tabPageLaserPropertyGrid";
            this.tabPageLaserPropertyGrid.Size = new System.Drawing.Size(472, 254);
            this.tabPageLaserPropertyGrid.TabIndex = 4;
            this.tabPageLaserPropertyGrid.Text = "tabPageLaserPropertyGrid";
            this.tabPageLaserPropertyGrid.UseVisualStyleBackColor = true;
            // 
            // propertyGridLaser
            // 
            this.propertyGridLaser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGridLaser.LineColor = System.Drawing.SystemColors.ControlLight;
            this.propertyGridLaser.Location = new System.Drawing.Point(0, 60);
            this.propertyGridLaser.Name = "propertyGridLaser";
            this.propertyGridLaser.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.propertyGridLaser.Size = new System.Drawing.Size(472, 194);
            this.propertyGridLaser.TabIndex = 5;
            this.propertyGridLaser.ToolbarVisible = false;
            this.propertyGridLaser.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGridLaser_PropertyValueChanged);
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
            // tabPageLast
            // 
            this.tabPageLast.BackColor = System.Drawing.Color.Transparent;
            this.tabPageLast.Controls.Add(this.panel2);
            this.tabPageLast.Location = new System.Drawing.Point(4, 22);
            this.tabPageLast.Name = "tabPageLast";
            this.tabPageLast.Size = new System.Drawing.Size(472, 254);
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
            // LaserWizard
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.wizardTabControl);
            this.Controls.Add(this.panelButtons);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MinimumSize = new System.Drawing.Size(480, 325);
            this.Name = "LaserWizard";
            this.Size = new System.Drawing.Size(480, 325);
            this.panelButtons.ResumeLayout(false);
            this.wizardTabControl.ResumeLayout(false);
            this.tabPageHome.ResumeLayout(false);
            this.tabPageHome.PerformLayout();
            this.tabPageDisplayName.ResumeLayout(false);
            this.tabPageDisplayName.PerformLayout();
            this.panelHeader.ResumeLayout(false);
            this.panelHeader.PerformLayout();
            this.tabPageSelectLaserType.ResumeLayout(false);
            this.tabPageSelectLaserType.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tabPageLaserPropertyGrid.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.tabPageLast.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #region Fields

	    /// <summary>
	    /// Starts as a fresh configuration; a caller may replace it through LaserConfiguration
	    /// before the wizard reaches the grid page.
	    /// </summary>
	    private LaserConfig laserConfiguration = new LaserConfig();
	    /// <summary>
	    /// True means a Cancel click reports DialogResult.Cancel; it starts true to match the page
	    /// the wizard opens on.
	    /// </summary>
	    private bool cancelMode = true;

	    #endregion Fields

	    #region Constructors

	    /// <summary>
        /// Creates an instance of LaserWizard.
        /// </summary>
		public LaserWizard()
		{
			InitializeComponent();
			// The image fills the left home panel, which the designer docks left and sets to
			// stretch its background.
			panelHomepageBitmap.BackgroundImage = Resources.laserwizardimage;
		    // Shows the home page first; Manage is not called here, so the initial button states
		    // come from the designer and LocalizeStrings.
		    wizardTabControl.NextPage(tabPageHome);
		}

		#endregion Constructors

		#region Events

		/// <summary>
		/// A CloseForm event is raised when the user finishes working with the LaserWizard.
		/// </summary>
		public event CloseFormRequest CloseForm;

		/// <summary>
		/// Delegate for the CloseForm event.
		/// </summary>
		/// <param name="sender">Object that raised the event.</param>
		/// <param name="dr">DialogResult which can be Cancel or OK </param> 
		public delegate void CloseFormRequest(object sender, DialogResult dr);

		#endregion Events

		#region Properties

		/// <summary>
		/// Gets or sets the laser configuration being used.
		/// </summary>
        /// <value>The laser configuration being used.</value>
		public LaserConfig LaserConfiguration
		{
			get { return laserConfiguration; }
			// The grid is not rebound here. The name is written into whichever object is current
			// when leaving the name page, so an object set after that step never gets the typed
			// name.
			set { laserConfiguration = value; }
		}

		/// <summary>
		/// Only Manage assigns this, through the private setter; outside code can read it but not
		/// change it.
		/// </summary>
		internal bool CancelMode
		{
			get { return cancelMode; }
			// Setting this also relabels the Cancel button, so the caption always matches the
			// result a click will report.
			private set
			{
				cancelMode = value;
				if (cancelMode)
				{
					buttonCancel.Text = LocStr.GetLocStr(StringID.IDS_CANCEL_BUTTON);
				}
				else
				{
					// A different caption from the Cancel one marks that a click will now report
					// OK.
					buttonCancel.Text = LocStr.GetLocStr(StringID.IDS_STRING258);
				}
			}
		}

        #endregion Properties

        #region Methods

        /// <summary>
        /// LocalizeStrings localizes all of the strings on this control.
        /// </summary>
        public void LocalizeStrings()
		{
			// The constructor does not call this, so until the host does, every caption shows its
			// designer placeholder text.
			buttonBack.Text = LocStr.GetLocStr(StringID.IDS_STRING594);
			buttonNext.Text = LocStr.GetLocStr(StringID.IDS_STRING595);
			// Resets the caption to Cancel; if this runs while on the last page, the caption no
			// longer matches CancelMode until Manage runs again.
			buttonCancel.Text = LocStr.GetLocStr(StringID.IDS_CANCEL_BUTTON);

			labelWelcome.Text = LocStr.GetLocStr(StringID.IDS_STRING555);
			labelDetails1.Text = LocStr.GetLocStr(StringID.IDS_STRING600);
			labelDetails2.Text = LocStr.GetLocStr(StringID.IDS_STRING557);
			labelPressNext.Text = LocStr.GetLocStr(StringID.IDS_STRING592);

			labelHeaderTitle7.Text = LocStr.GetLocStr(StringID.IDS_STRING559);
			labelHeaderDetails7.Text = LocStr.GetLocStr(StringID.IDS_STRING560);

			labelHeaderTitle4.Text = LocStr.GetLocStr(StringID.IDS_STRING561);
			labelHeaderDetails4.Text = LocStr.GetLocStr(StringID.IDS_STRING562);
		    // These calls replace the designer texts of the radio buttons, so the English captions
		    // in InitializeComponent are only placeholders.
		    radioButton4_1.Text = LocStr.GetLocStr(StringID.IDS_STRING2198);
		    radioButton4_2.Text = LocStr.GetLocStr(StringID.IDS_STRING2199);
		    label4_1.Text = LocStr.GetLocStr(StringID.IDS_STRING2188);

		    // The title on the grid page is not set here; it is filled with the laser name when
		    // leaving the name page.
		    labelHeaderDetails8.Text = LocStr.GetLocStr(StringID.IDS_STRING3707);

			labelHeaderTitle6.Text = LocStr.GetLocStr(StringID.IDS_STRING312);
			labelHeaderDetails6.Text = LocStr.GetLocStr(StringID.IDS_STRING1050);
		}

        #endregion Methods

        #region Event Handlers

        #region Buttons

        /// <summary>
        /// Reads CurrentPage, so it must run after the page switch. Example: from the grid page,
        /// NextPage(tabPageLast) then Manage(true) gives Next disabled, Back enabled and CancelMode
        /// false.
        /// </summary>
        private void Manage(bool enableNext)
        {
            buttonNext.Enabled = enableNext;
            if (wizardTabControl.CurrentPage == tabPageLast)
            {
                // The last page overrides the caller's request; there is no page after it.
                buttonNext.Enabled = false;
            }
            // Back is disabled on the home page only; on every other page it is enabled.
            buttonBack.Enabled = (wizardTabControl.CurrentPage != tabPageHome);

            // The Cancel button doubles as the finish button: on the last page CancelMode turns
            // false, the caption changes, and a click reports OK instead of Cancel.
            CancelMode = (wizardTabControl.CurrentPage != tabPageLast);
        }

	    /// <summary>
	    /// Each branch names the target page and the Next state to use on it, and copies the
	    /// current page's input into laserConfiguration. The page switch comes before Manage
	    /// because Manage reads the new current page.
	    /// </summary>
	    private void buttonNext_Click(object sender, EventArgs e)
	    {
	        bool enableNext = false;
	        TabPage nextTab = null;

	        if (wizardTabControl.CurrentPage == tabPageHome)
	        {
	            // Next is enabled on the name page only while the text box holds a valid length, so
	            // an empty name cannot be accepted before the user types.
	            enableNext = textBox7_1.TextLength > 0 && textBox7_1.TextLength < 21;
	            // The check uses the box's current text. An empty box gives false, five characters
	            // give true, and 21 characters give false, the same rule as the TextChanged
	            // handler.
	            nextTab = tabPageDisplayName;
            }
	        else if (wizardTabControl.CurrentPage == tabPageDisplayName)
	        {
	            enableNext = true;
	            nextTab = tabPageSelectLaserType;
                // The name is copied into the configuration only when leaving this page; edits
                // made after going Back take effect on the next Next.
                laserConfiguration.DisplayName = textBox7_1.Text;
                // The grid page's header title shows the typed name instead of a localized string.
                labelHeaderTitle8.Text = textBox7_1.Text;
	        }
	        else if (wizardTabControl.CurrentPage == tabPageSelectLaserType)
	        {
	            enableNext = true;
	            nextTab = tabPageLaserPropertyGrid;
                // Both radio buttons sit on the same page, so at most one is checked; any state
                // other than 4_1 being checked selects Discrete.
                if (radioButton4_1.Checked)
                {
                    laserConfiguration.LaserPowerType = LaserType.PWM;
                }
                else
                {
                    laserConfiguration.LaserPowerType = LaserType.Discrete;
                }
                // The power type is set before the grid is bound and before ManageBrowsableProps
                // runs, so the grid is built for the chosen PWM or discrete mode. Reversing these
                // steps would show properties for the previous type.
                propertyGridLaser.SelectedObject = laserConfiguration;
                laserConfiguration.ManageBrowsableProps();
	        }
            else if (wizardTabControl.CurrentPage == tabPageLaserPropertyGrid)
            {
                enableNext = true;
                // The true passed on for the last page is overridden by Manage, which disables
                // Next there.
                nextTab = tabPageLast;
            }
            // On the last page no branch matches, so Next does nothing even if it were somehow
            // enabled.
            if (nextTab == null)
            {
                return;
            }
            wizardTabControl.NextPage(nextTab);
	        Manage(enableNext);
	    }

		/// <summary>
		/// Going Back from the last page makes Manage set CancelMode to true again, so the button
		/// returns to reporting Cancel.
		/// </summary>
		private void buttonBack_Click(object sender, EventArgs e)
		{
			wizardTabControl.PreviousPage();
	        // Back always re-enables Next, even on the name page with an empty box, because only a
	        // text change re-runs the length check.
	        Manage(true);
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			// With no subscriber the click does nothing; the control never closes or hides itself.
			if (CloseForm == null)
			{
				return;
			}

			// The result is read from the field, which Manage keeps in step with the current page,
			// so reaching the last page is what makes a click count as OK.
			if (cancelMode)
			{
				// The wizard only reports the result; closing or hiding it is left to the
				// subscriber.
				CloseForm(this, DialogResult.Cancel);
			}
			else
			{
				CloseForm(this, DialogResult.OK);
			}
		}

        #endregion Buttons

        /// <summary>
        /// Only fires for edits made in the grid, so changes to laserConfiguration from code do not
        /// recompute visibility here.
        /// </summary>
        private void propertyGridLaser_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // A value change can alter which properties apply, so visibility is recomputed after
            // every edit in the grid.
            laserConfiguration.ManageBrowsableProps();
        }

        private void textBox7_1_TextChanged(object sender, EventArgs e)
        {
            // Next is enabled only for a name of 1 to 20 characters; an empty box or 21 characters
            // or more disables it. This handler fires only while the name page is shown, so other
            // pages keep the state set by Manage.
            buttonNext.Enabled = textBox7_1.TextLength > 0 && textBox7_1.TextLength < 21;
        }
		#endregion Event Handlers
    }
}
