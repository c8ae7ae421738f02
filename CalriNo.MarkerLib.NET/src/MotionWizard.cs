/*
 * A four-page wizard control that moves the user from a welcome page, through a name entry page
 * and a property grid editing a MotionConfig, to a final page. buttonNext_Click picks the next
 * page from the current one, and Back steps back one page. Both then call Manage, which sets the
 * Back and Next buttons and CancelMode. CancelMode decides the caption of the cancel button and
 * whether buttonCancel_Click reports Cancel or OK through CloseForm. One MotionConfig instance is
 * shared by the name page, the grid and the MotionConfiguration property.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
	public sealed class MotionWizard : UserControl
	{
		public delegate void CloseFormRequest(object sender, DialogResult dr);

		private IContainer components;

		private WizardTabControl wizardTabControl;

		private TabPage tabPageHome;

		private TabPage tabPageDisplayName;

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

		private Panel panel2;

		private Label labelHeaderDetails6;

		private Label labelHeaderTitle6;

		private TabPage tabPageMotionPropertyGrid;

		private Panel panel3;

		private Label labelHeaderDetails8;

		private Label labelHeaderTitle8;

		private TextBox textBox7_1;

		private PropertyGrid propertyGridLaser;

		/// <summary>
		/// Backing delegate for CloseForm, raised only from buttonCancel_Click.
		/// </summary>
		private CloseFormRequest closeForm;

		private MotionConfig motionConfiguration = new MotionConfig();

		/// <summary>
		/// Starts true, which matches the welcome page, where the button reports Cancel.
		/// </summary>
		private bool cancelMode = true;

		public event CloseFormRequest CloseForm
		{
			// Add and remove lock on the instance so concurrent subscriptions do not lose
			// handlers.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				closeForm += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				closeForm -= value;
			}
		}

		/// <summary>
		/// The grid is bound to this object, and DisplayName is written to it, only when the user
		/// leaves the name page. A replacement set later is not shown in the grid until that page
		/// is passed again.
		/// </summary>
		public MotionConfig MotionConfiguration
		{
			get
			{
				return motionConfiguration;
			}
			set
			{
				motionConfiguration = value;
			}
		}

		internal bool CancelMode
		{
			get
			{
				return cancelMode;
			}
			// Besides storing the flag, this updates the button caption from localized string 2 or
			// 258, so each Manage call rewrites the text.
			private set
			{
				cancelMode = value;
				if (cancelMode)
				{
					buttonCancel.Text = LocStr.GetLocStr(2);
				}
				else
				{
					buttonCancel.Text = LocStr.GetLocStr(258);
				}
			}
		}

		public MotionWizard()
		{
			InitializeComponent();
			panelHomepageBitmap.BackgroundImage = Properties.Resources.laserwizardimage;
			// Opens on the welcome page so Back starts disabled by position.
			wizardTabControl.NextPage(tabPageHome);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			panelButtons = new Panel();
			labelLine = new Label();
			buttonBack = new Button();
			buttonNext = new Button();
			buttonCancel = new Button();
			label4 = new Label();
			label5 = new Label();
			wizardTabControl = new WizardTabControl();
			tabPageHome = new TabPage();
			labelPressNext = new Label();
			labelDetails2 = new Label();
			labelDetails1 = new Label();
			labelWelcome = new Label();
			panelHomepageBitmap = new Panel();
			tabPageDisplayName = new TabPage();
			textBox7_1 = new TextBox();
			panelHeader = new Panel();
			labelHeaderDetails7 = new Label();
			labelHeaderTitle7 = new Label();
			tabPageMotionPropertyGrid = new TabPage();
			propertyGridLaser = new PropertyGrid();
			panel3 = new Panel();
			labelHeaderDetails8 = new Label();
			labelHeaderTitle8 = new Label();
			tabPageLast = new TabPage();
			panel2 = new Panel();
			labelHeaderDetails6 = new Label();
			labelHeaderTitle6 = new Label();
			panelButtons.SuspendLayout();
			wizardTabControl.SuspendLayout();
			tabPageHome.SuspendLayout();
			tabPageDisplayName.SuspendLayout();
			panelHeader.SuspendLayout();
			tabPageMotionPropertyGrid.SuspendLayout();
			panel3.SuspendLayout();
			tabPageLast.SuspendLayout();
			panel2.SuspendLayout();
			SuspendLayout();
			// panelButtons
			panelButtons.Controls.Add(labelLine);
			panelButtons.Controls.Add(buttonBack);
			panelButtons.Controls.Add(buttonNext);
			panelButtons.Controls.Add(buttonCancel);
			panelButtons.Dock = DockStyle.Bottom;
			panelButtons.Location = new Point(0, 280);
			panelButtons.Margin = new Padding(0);
			panelButtons.Name = "panelButtons";
			panelButtons.Size = new Size(480, 45);
			panelButtons.TabIndex = 2;
			// labelLine
			labelLine.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			labelLine.BorderStyle = BorderStyle.Fixed3D;
			labelLine.Location = new Point(0, 1);
			labelLine.Name = "labelLine";
			labelLine.Size = new Size(480, 2);
			labelLine.TabIndex = 3;
			// buttonBack
			buttonBack.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			buttonBack.Location = new Point(176, 10);
			buttonBack.Name = "buttonBack";
			buttonBack.Size = new Size(88, 26);
			buttonBack.TabIndex = 2;
			buttonBack.Text = "< Back";
			buttonBack.UseVisualStyleBackColor = true;
			buttonBack.Click += buttonBack_Click;
			// buttonNext
			buttonNext.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			buttonNext.Location = new Point(270, 10);
			buttonNext.Name = "buttonNext";
			buttonNext.Size = new Size(88, 26);
			buttonNext.TabIndex = 1;
			buttonNext.Text = "Next >";
			buttonNext.UseVisualStyleBackColor = true;
			buttonNext.Click += buttonNext_Click;
			// buttonCancel
			buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			buttonCancel.Location = new Point(378, 10);
			buttonCancel.Name = "buttonCancel";
			buttonCancel.Size = new Size(88, 26);
			buttonCancel.TabIndex = 0;
			buttonCancel.Text = "Cancel";
			buttonCancel.UseVisualStyleBackColor = true;
			buttonCancel.Click += buttonCancel_Click;
			// label4
			label4.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			label4.AutoEllipsis = true;
			label4.AutoSize = true;
			label4.Location = new Point(37, 23);
			label4.Name = "label4";
			label4.Size = new Size(111, 13);
			label4.TabIndex = 3;
			label4.Text = "HeaderMessageLabel";
			// label5
			label5.AutoSize = true;
			label5.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			label5.Location = new Point(18, 6);
			label5.Name = "label5";
			label5.Size = new Size(104, 13);
			label5.TabIndex = 2;
			label5.Text = "HeaderTitleLabel";
			// wizardTabControl
			wizardTabControl.Controls.Add(tabPageHome);
			wizardTabControl.Controls.Add(tabPageDisplayName);
			wizardTabControl.Controls.Add(tabPageMotionPropertyGrid);
			wizardTabControl.Controls.Add(tabPageLast);
			wizardTabControl.Dock = DockStyle.Fill;
			wizardTabControl.Location = new Point(0, 0);
			wizardTabControl.Margin = new Padding(0);
			wizardTabControl.Name = "wizardTabControl";
			wizardTabControl.SelectedIndex = 0;
			wizardTabControl.Size = new Size(480, 280);
			wizardTabControl.TabIndex = 1;
			// tabPageHome
			tabPageHome.AutoScroll = true;
			tabPageHome.Controls.Add(labelPressNext);
			tabPageHome.Controls.Add(labelDetails2);
			tabPageHome.Controls.Add(labelDetails1);
			tabPageHome.Controls.Add(labelWelcome);
			tabPageHome.Controls.Add(panelHomepageBitmap);
			tabPageHome.Location = new Point(4, 22);
			tabPageHome.Margin = new Padding(0);
			tabPageHome.Name = "tabPageHome";
			tabPageHome.Size = new Size(472, 254);
			tabPageHome.TabIndex = 0;
			tabPageHome.Text = "tabPageHome";
			tabPageHome.UseVisualStyleBackColor = true;
			// labelPressNext
			labelPressNext.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			labelPressNext.AutoSize = true;
			labelPressNext.Location = new Point(110, 227);
			labelPressNext.Name = "labelPressNext";
			labelPressNext.Size = new Size(114, 13);
			labelPressNext.TabIndex = 9;
			labelPressNext.Text = "Press Next to continue";
			// labelDetails2
			labelDetails2.AutoEllipsis = true;
			labelDetails2.Location = new Point(110, 115);
			labelDetails2.Name = "labelDetails2";
			labelDetails2.Size = new Size(340, 54);
			labelDetails2.TabIndex = 8;
			labelDetails2.Text = "WelcomeMessage2Label";
			// labelDetails1
			labelDetails1.AutoEllipsis = true;
			labelDetails1.Location = new Point(110, 43);
			labelDetails1.Name = "labelDetails1";
			labelDetails1.Size = new Size(340, 62);
			labelDetails1.TabIndex = 7;
			labelDetails1.Text = "WelcomeMessage1Label";
			// labelWelcome
			labelWelcome.AutoEllipsis = true;
			labelWelcome.AutoSize = true;
			labelWelcome.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			labelWelcome.Location = new Point(110, 11);
			labelWelcome.Name = "labelWelcome";
			labelWelcome.Size = new Size(90, 13);
			labelWelcome.TabIndex = 6;
			labelWelcome.Text = "WelcomeLabel";
			// panelHomepageBitmap
			panelHomepageBitmap.BackColor = SystemColors.GradientActiveCaption;
			panelHomepageBitmap.BackgroundImageLayout = ImageLayout.Stretch;
			panelHomepageBitmap.Dock = DockStyle.Left;
			panelHomepageBitmap.Location = new Point(0, 0);
			panelHomepageBitmap.Margin = new Padding(0);
			panelHomepageBitmap.Name = "panelHomepageBitmap";
			panelHomepageBitmap.Size = new Size(100, 254);
			panelHomepageBitmap.TabIndex = 5;
			// tabPageDisplayName
			tabPageDisplayName.BackColor = Color.Transparent;
			tabPageDisplayName.Controls.Add(textBox7_1);
			tabPageDisplayName.Controls.Add(panelHeader);
			tabPageDisplayName.Location = new Point(4, 22);
			tabPageDisplayName.Name = "tabPageDisplayName";
			tabPageDisplayName.Size = new Size(472, 254);
			tabPageDisplayName.TabIndex = 1;
			tabPageDisplayName.Text = "tabPageDisplayName";
			tabPageDisplayName.UseVisualStyleBackColor = true;
			// textBox7_1
			textBox7_1.BackColor = SystemColors.Control;
			textBox7_1.BorderStyle = BorderStyle.FixedSingle;
			textBox7_1.Location = new Point(43, 80);
			textBox7_1.Name = "textBox7_1";
			textBox7_1.Size = new Size(384, 20);
			textBox7_1.TabIndex = 10;
			textBox7_1.TextChanged += textBox7_1_TextChanged;
			// panelHeader
			panelHeader.BackColor = SystemColors.GradientInactiveCaption;
			panelHeader.Controls.Add(labelHeaderDetails7);
			panelHeader.Controls.Add(labelHeaderTitle7);
			panelHeader.Dock = DockStyle.Top;
			panelHeader.Location = new Point(0, 0);
			panelHeader.Name = "panelHeader";
			panelHeader.Padding = new Padding(3);
			panelHeader.Size = new Size(472, 60);
			panelHeader.TabIndex = 3;
			// labelHeaderDetails7
			labelHeaderDetails7.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			labelHeaderDetails7.AutoEllipsis = true;
			labelHeaderDetails7.AutoSize = true;
			labelHeaderDetails7.Location = new Point(40, 26);
			labelHeaderDetails7.Name = "labelHeaderDetails7";
			labelHeaderDetails7.Size = new Size(111, 13);
			labelHeaderDetails7.TabIndex = 3;
			labelHeaderDetails7.Text = "HeaderMessageLabel";
			// labelHeaderTitle7
			labelHeaderTitle7.AutoSize = true;
			labelHeaderTitle7.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			labelHeaderTitle7.Location = new Point(21, 9);
			labelHeaderTitle7.Name = "labelHeaderTitle7";
			labelHeaderTitle7.Size = new Size(104, 13);
			labelHeaderTitle7.TabIndex = 2;
			labelHeaderTitle7.Text = "HeaderTitleLabel";
			// tabPageMotionPropertyGrid
			tabPageMotionPropertyGrid.Controls.Add(propertyGridLaser);
			tabPageMotionPropertyGrid.Controls.Add(panel3);
			tabPageMotionPropertyGrid.Location = new Point(4, 22);
			tabPageMotionPropertyGrid.Name = "tabPageMotionPropertyGrid";
			tabPageMotionPropertyGrid.Size = new Size(472, 254);
			tabPageMotionPropertyGrid.TabIndex = 4;
			tabPageMotionPropertyGrid.Text = "tabPageMotionPropertyGrid";
			tabPageMotionPropertyGrid.UseVisualStyleBackColor = true;
			// propertyGridLaser
			propertyGridLaser.Dock = DockStyle.Fill;
			propertyGridLaser.LineColor = SystemColors.ControlLight;
			propertyGridLaser.Location = new Point(0, 60);
			propertyGridLaser.Name = "propertyGridLaser";
			propertyGridLaser.PropertySort = PropertySort.Categorized;
			propertyGridLaser.Size = new Size(472, 194);
			propertyGridLaser.TabIndex = 5;
			propertyGridLaser.ToolbarVisible = false;
			propertyGridLaser.PropertyValueChanged += propertyGridLaser_PropertyValueChanged;
			// panel3
			panel3.BackColor = SystemColors.GradientInactiveCaption;
			panel3.Controls.Add(labelHeaderDetails8);
			panel3.Controls.Add(labelHeaderTitle8);
			panel3.Dock = DockStyle.Top;
			panel3.Location = new Point(0, 0);
			panel3.Name = "panel3";
			panel3.Padding = new Padding(3);
			panel3.Size = new Size(472, 60);
			panel3.TabIndex = 4;
			// labelHeaderDetails8
			labelHeaderDetails8.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			labelHeaderDetails8.AutoEllipsis = true;
			labelHeaderDetails8.AutoSize = true;
			labelHeaderDetails8.Location = new Point(40, 26);
			labelHeaderDetails8.Name = "labelHeaderDetails8";
			labelHeaderDetails8.Size = new Size(111, 13);
			labelHeaderDetails8.TabIndex = 3;
			labelHeaderDetails8.Text = "HeaderMessageLabel";
			// labelHeaderTitle8
			labelHeaderTitle8.AutoSize = true;
			labelHeaderTitle8.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			labelHeaderTitle8.Location = new Point(21, 9);
			labelHeaderTitle8.Name = "labelHeaderTitle8";
			labelHeaderTitle8.Size = new Size(104, 13);
			labelHeaderTitle8.TabIndex = 2;
			labelHeaderTitle8.Text = "HeaderTitleLabel";
			// tabPageLast
			tabPageLast.BackColor = Color.Transparent;
			tabPageLast.Controls.Add(panel2);
			tabPageLast.Location = new Point(4, 22);
			tabPageLast.Name = "tabPageLast";
			tabPageLast.Size = new Size(472, 254);
			tabPageLast.TabIndex = 3;
			tabPageLast.Text = "tabPageLast";
			tabPageLast.UseVisualStyleBackColor = true;
			// panel2
			panel2.BackColor = SystemColors.GradientInactiveCaption;
			panel2.Controls.Add(labelHeaderDetails6);
			panel2.Controls.Add(labelHeaderTitle6);
			panel2.Dock = DockStyle.Top;
			panel2.Location = new Point(0, 0);
			panel2.Name = "panel2";
			panel2.Padding = new Padding(3);
			panel2.Size = new Size(472, 60);
			panel2.TabIndex = 4;
			// labelHeaderDetails6
			labelHeaderDetails6.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			labelHeaderDetails6.AutoEllipsis = true;
			labelHeaderDetails6.AutoSize = true;
			labelHeaderDetails6.Location = new Point(40, 26);
			labelHeaderDetails6.Name = "labelHeaderDetails6";
			labelHeaderDetails6.Size = new Size(111, 13);
			labelHeaderDetails6.TabIndex = 3;
			labelHeaderDetails6.Text = "HeaderMessageLabel";
			// labelHeaderTitle6
			labelHeaderTitle6.AutoSize = true;
			labelHeaderTitle6.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			labelHeaderTitle6.Location = new Point(21, 9);
			labelHeaderTitle6.Name = "labelHeaderTitle6";
			labelHeaderTitle6.Size = new Size(104, 13);
			labelHeaderTitle6.TabIndex = 2;
			labelHeaderTitle6.Text = "HeaderTitleLabel";
			// MotionWizard
			AutoScaleMode = AutoScaleMode.Inherit;
			Controls.Add(wizardTabControl);
			Controls.Add(panelButtons);
			Margin = new Padding(0);
			MinimumSize = new Size(480, 325);
			Name = "MotionWizard";
			Size = new Size(480, 325);
			panelButtons.ResumeLayout(false);
			wizardTabControl.ResumeLayout(false);
			tabPageHome.ResumeLayout(false);
			tabPageHome.PerformLayout();
			tabPageDisplayName.ResumeLayout(false);
			tabPageDisplayName.PerformLayout();
			panelHeader.ResumeLayout(false);
			panelHeader.PerformLayout();
			tabPageMotionPropertyGrid.ResumeLayout(false);
			panel3.ResumeLayout(false);
			panel3.PerformLayout();
			tabPageLast.ResumeLayout(false);
			panel2.ResumeLayout(false);
			panel2.PerformLayout();
			ResumeLayout(false);
		}

		/// <summary>
		/// Replaces the designer placeholder texts. Nothing in this control calls it, so the labels
		/// keep their placeholders until the host calls it.
		/// </summary>
		public void LocalizeStrings()
		{
			buttonBack.Text = LocStr.GetLocStr(594);
			buttonNext.Text = LocStr.GetLocStr(595);
			buttonCancel.Text = LocStr.GetLocStr(2);
			labelWelcome.Text = LocStr.GetLocStr(4438);
			labelDetails1.Text = LocStr.GetLocStr(4439);
			labelDetails2.Text = LocStr.GetLocStr(4440);
			labelPressNext.Text = LocStr.GetLocStr(592);
			labelHeaderTitle7.Text = LocStr.GetLocStr(4441);
			labelHeaderDetails7.Text = LocStr.GetLocStr(4442);
			labelHeaderDetails8.Text = LocStr.GetLocStr(3707);
			labelHeaderTitle6.Text = LocStr.GetLocStr(312);
			labelHeaderDetails6.Text = LocStr.GetLocStr(1050);
		}

		/// <summary>
		/// The caller's enableNext choice is overridden to false on the last page. For example,
		/// Next pressed on the grid page passes true and lands on the last page. That leaves Next
		/// disabled, Back enabled and CancelMode false, so the button then returns OK.
		/// </summary>
		private void Manage(bool enableNext)
		{
			buttonNext.Enabled = enableNext;
			if (wizardTabControl.CurrentPage == tabPageLast)
			{
				buttonNext.Enabled = false;
			}
			buttonBack.Enabled = wizardTabControl.CurrentPage != tabPageHome;
			// On the last page the cancel button becomes the finish button and reports OK instead
			// of Cancel.
			CancelMode = wizardTabControl.CurrentPage != tabPageLast;
		}

		/// <summary>
		/// Each page maps to its successor. On the last page no branch matches, so tabPage stays
		/// null.
		/// </summary>
		private void buttonNext_Click(object sender, EventArgs e)
		{
			bool enableNext = false;
			TabPage tabPage = null;
			if (wizardTabControl.CurrentPage == tabPageHome)
			{
				// Next is enabled on the name page only while the text box holds a valid length.
				enableNext = textBox7_1.TextLength > 0 && textBox7_1.TextLength < 21;
				tabPage = tabPageDisplayName;
			}
			else if (wizardTabControl.CurrentPage == tabPageDisplayName)
			{
				enableNext = true;
				tabPage = tabPageMotionPropertyGrid;
				// The name is copied into the configuration before the grid shows it, so the grid
				// and the header title show the text accepted here.
				motionConfiguration.DisplayName = textBox7_1.Text;
				labelHeaderTitle8.Text = textBox7_1.Text;
				propertyGridLaser.SelectedObject = motionConfiguration;
				// Called after the object is assigned so visibility is set for the values the grid
				// now shows.
				motionConfiguration.ManageBrowsableProps();
			}
			else if (wizardTabControl.CurrentPage == tabPageMotionPropertyGrid)
			{
				enableNext = true;
				tabPage = tabPageLast;
			}
			// A null page means no move, so Manage is skipped and the buttons stay as they are.
			if (tabPage != null)
			{
				wizardTabControl.NextPage(tabPage);
				Manage(enableNext);
			}
		}

		/// <summary>
		/// Returning to the name page keeps the text already typed, so enabling Next matches the
		/// earlier check.
		/// </summary>
		private void buttonBack_Click(object sender, EventArgs e)
		{
			wizardTabControl.PreviousPage();
			// Going back always re-enables Next, since every earlier page was already passed with
			// valid input.
			Manage(true);
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			// With no subscriber the click does nothing; the control never closes its own form.
			if (closeForm != null)
			{
				// The result depends on the page the wizard is on when the click happens.
				if (CancelMode)
				{
					closeForm(this, DialogResult.Cancel);
				}
				else
				{
					closeForm(this, DialogResult.OK);
				}
			}
		}

		private void propertyGridLaser_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			// Each edit can change which properties should be browsable, so visibility is
			// recomputed after every change.
			motionConfiguration.ManageBrowsableProps();
		}

		/// <summary>
		/// This handler runs while the name page is shown and overrides whatever Manage set for
		/// Next.
		/// </summary>
		private void textBox7_1_TextChanged(object sender, EventArgs e)
		{
			// Next is enabled only for 1 to 20 characters; an empty name or one of 21 or more
			// keeps the user on this page.
			buttonNext.Enabled = textBox7_1.TextLength > 0 && textBox7_1.TextLength < 21;
		}
	}
}
