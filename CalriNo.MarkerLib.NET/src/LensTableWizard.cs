/*
 * Runs a multi-page wizard that either picks an existing correction table file or creates a new
 * one, and fills a LensConfig and a ScanHeadParameters object along the way. buttonNext_Click
 * picks the next page from the current page, the product code and the radio choices. It writes
 * names, paths, focus or deflection type and k-factor into lensConfiguration as it goes. After
 * each move, Manage sets Next, Back and the Cancel/OK state. The host learns the outcome only
 * through the CloseForm event: Cancel before the last page, OK on it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;
using CalriNo.MarkerLib.NET.Properties;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// A hosting form subscribes to CloseForm and reads LensConfiguration and HeadParameters after
	/// it receives OK.
	/// </summary>
	public sealed class LensTableWizard : UserControl
	{
		/// <summary>
		/// Raised from buttonCancel_Click, with DialogResult.Cancel while CancelMode is true and
		/// DialogResult.OK once the last page is shown.
		/// </summary>
		public delegate void CloseFormRequest(object sender, DialogResult dr);

		/// <summary>
		/// The setter unlocks a non-null configuration so the wizard can write into it; a null
		/// value is stored without that step.
		/// </summary>
		internal LensConfig LensConfiguration
		{
			get
			{
				return lensConfiguration;
			}
			set
			{
				lensConfiguration = value;
				if (value != null)
				{
					lensConfiguration.Locked = false;
				}
			}
		}

		/// <summary>
		/// The scan head property grid edits this same object, and CreateTable is later called on
		/// it to build a new table.
		/// </summary>
		internal ScanHeadParameters HeadParameters
		{
			get
			{
				return headParameters;
			}
			set
			{
				headParameters = value;
			}
		}

		/// <summary>
		/// The setter also relabels the Cancel button, so the button text and the result sent by
		/// buttonCancel_Click always change together.
		/// </summary>
		internal bool CancelMode
		{
			get
			{
				return cancelMode;
			}
			private set
			{
				cancelMode = value;
				if (cancelMode)
				{
					// Same text that LocalizeStrings gives the button, so cancel mode looks the
					// same as the start-up state.
					buttonCancel.Text = LocStr.GetLocStr(2);
					return;
				}
				else
				{
					buttonCancel.Text = LocStr.GetLocStr(258);
				}
			}
		}
		/// <summary>
		/// Replaces the designer placeholder texts with localized strings, so it must run after the
		/// constructor has built the controls. labelHeaderTitle8 is left out because
		/// buttonNext_Click fills it with the chosen display name. Both property-grid headers share
		/// string 3707.
		/// </summary>
		public void LocalizeStrings()
		{
			buttonBack.Text = LocStr.GetLocStr(594);
			buttonNext.Text = LocStr.GetLocStr(595);
			buttonCancel.Text = LocStr.GetLocStr(2);

			labelWelcome.Text = LocStr.GetLocStr(1035);
			labelDetails1.Text = LocStr.GetLocStr(1036);
			labelDetails2.Text = LocStr.GetLocStr(1037);
			labelPressNext.Text = LocStr.GetLocStr(592);

			labelHeaderTitle1.Text = LocStr.GetLocStr(1005);
			labelHeaderDetails1.Text = LocStr.GetLocStr(2995);
			radioButton1_1.Text = LocStr.GetLocStr(2997);
			radioButton1_2.Text = LocStr.GetLocStr(2998);

			labelHeaderTitle2.Text = LocStr.GetLocStr(1005);
			labelHeaderDetails2.Text = LocStr.GetLocStr(1038);

			labelHeaderTitle7.Text = LocStr.GetLocStr(1039);
			labelHeaderDetails7.Text = LocStr.GetLocStr(1040);
			label7_1.Text = LocStr.GetLocStr(1041);

			labelHeaderTitle4.Text = LocStr.GetLocStr(1042);
			labelHeaderDetails4.Text = LocStr.GetLocStr(1043);
			radioButton4_1.Text = LocStr.GetLocStr(3601);
			radioButton4_6.Text = LocStr.GetLocStr(4490);
			radioButton4_2.Text = LocStr.GetLocStr(3602);
			radioButton4_5.Text = LocStr.GetLocStr(4195);
			radioButton4_3.Text = LocStr.GetLocStr(4487);
			radioButton4_4.Text = LocStr.GetLocStr(3603);

			labelHeaderTitle9.Text = LocStr.GetLocStr(3924);
			labelHeaderDetails9.Text = LocStr.GetLocStr(3925);
			radioButton9_1.Text = LocStr.GetLocStr(3922);
			radioButton9_2.Text = LocStr.GetLocStr(3923);

			labelHeaderTitle3.Text = LocStr.GetLocStr(2292);
			labelHeaderDetails3.Text = LocStr.GetLocStr(2988);
			label3_1.Text = LocStr.GetLocStr(2996);

			labelHeaderTitle5.Text = LocStr.GetLocStr(2999);
			labelHeaderDetails5.Text = LocStr.GetLocStr(3707);
			labelHeaderDetails8.Text = LocStr.GetLocStr(3707);

			labelHeaderTitle6.Text = LocStr.GetLocStr(312);
			labelHeaderDetails6.Text = LocStr.GetLocStr(1050);

		}
		/// <summary>
		/// The custom accessors take a lock on this instance while changing the backing delegate
		/// ch.
		/// </summary>
		public event CloseFormRequest CloseForm
		{
			add
			{
				lock (this)
				{
					ch += value;
				}
			}
			remove
			{
				lock (this)
				{
					ch -= value;
				}
			}
		}

		/// <summary>
		/// Builds the controls, sets the home bitmap from resources and shows the home page through
		/// the tab control's NextPage.
		/// </summary>
		public LensTableWizard()
		{
			InitializeComponent();
			panelHomepageBitmap.BackgroundImage = Resources.lenswizardimage;
			wizardTabControl.NextPage(tabPageHome);
		}

		#region private members
		/// <summary>
		/// Stays null until the host subscribes; while it is null, the Cancel/OK button does
		/// nothing.
		/// </summary>
		private LensTableWizard.CloseFormRequest ch;
		/// <summary>
		/// Created lazily on the first rejected key press, and disposed again on the next accepted
		/// key or when the text box loses focus.
		/// </summary>
		private ToolTip validFileNameTip;
		/// <summary>
		/// Both default instances let the wizard run even if the host never assigns
		/// LensConfiguration or HeadParameters.
		/// </summary>
		private LensConfig lensConfiguration = new LensConfig();
		private ScanHeadParameters headParameters = new ScanHeadParameters();
		/// <summary>
		/// Starts true, which matches the home page, where the button must send Cancel.
		/// </summary>
		private bool cancelMode = true;

		/// <summary>
		/// Called after every page move. On the last page, Next is forced off, Back stays on and
		/// CancelMode becomes false, so the button shows string 258 and sends OK. On the home page,
		/// Back is off.
		/// </summary>
		private void Manage(bool enableNext)
		{
			buttonNext.Enabled = enableNext;

			// if we're at the last page then no Next
			if (wizardTabControl.CurrentPage == tabPageLast)
			{
				buttonNext.Enabled = false;
			}
			// if we're at the first page then no Back
			buttonBack.Enabled = (wizardTabControl.CurrentPage != tabPageHome);

			// if we're at the last page then Cancel becomes OK
			CancelMode = (wizardTabControl.CurrentPage != tabPageLast);
		}
		#endregion

		#region Event handlers
		/// <summary>
		/// Works as a state machine keyed on the current page. page ends as the destination, or
		/// null to stay put. enableNext is the starting state of Next on that destination page.
		/// </summary>
		private void buttonNext_Click(object sender, EventArgs e)
		{
			bool enableNext = false;
			TabPage page = null;

			if (wizardTabControl.CurrentPage == tabPageHome)
			{
				// For the CL12W product, the new-or-existing choice is skipped. radioButton1_1
				// keeps its designer default of checked, so the later branches follow the
				// existing-file path. Next stays off until button2_1_Click sets a file.
				if (LECLibrary.ProductCode == WinLaseProductCode.CL12W)
				{
					page = tabPageBrowseExisting;
				}
				else page = tabPageNewOrExisting;
				enableNext = (page != tabPageBrowseExisting);
			}
			else if (wizardTabControl.CurrentPage == tabPageNewOrExisting)
			{
				// Next stays off here too, because browsing for a file is what enables it.
				if (radioButton1_1.Checked) //Existing file
				{
					enableNext = false;
					page = tabPageBrowseExisting;
				}
				else
				{
					enableNext = true;
					page = tabPageCreateNew;
					// Selects the default text "corrfile1" so typing replaces it.
					textBox3_1.SelectAll();
				}
			}
			else if (wizardTabControl.CurrentPage == tabPageBrowseExisting)
			{
				enableNext = true;
				page = tabPageDisplayName;
				// Proposes the file name as the display name, for example "C:\t\lens.gcd" becomes
				// "lens", 4 characters, so Next is on. MaxLength does not limit text set from
				// code, so a name of 26 or more characters leaves Next off until the user shortens
				// it.
				textBox7_1.Text = Path.GetFileNameWithoutExtension(lensConfiguration.CorrTablePath);
				enableNext = textBox7_1.TextLength > 0 && textBox7_1.TextLength < 26;
				textBox7_1.SelectAll();
			}
			else if (wizardTabControl.CurrentPage == tabPageCreateNew)
			{
				enableNext = true;
				page = tabPageDisplayName;
				//build a temporary pathname with the name the user has entered on the Create New page
				//and take that name over into the form
				string tempPath = Path.GetTempPath();
				// For example, "corrfile1" becomes "corrfile1.gcd" in the user's temp folder. This
				// path is later handed to CreateTable on the scan head page.
				string tempName = Path.Combine(tempPath, textBox3_1.Text + ".gcd");
				lensConfiguration.CorrTablePath = tempName;
				textBox7_1.Text = textBox3_1.Text;
				enableNext = textBox7_1.TextLength > 0 && textBox7_1.TextLength < 26;
				textBox7_1.SelectAll();
			}
			else if (wizardTabControl.CurrentPage == tabPageDisplayName)
			{
				// Existing file leads to the focus or deflection choice and then the lens grid.
				// New file leads to the scan head grid, where the table is created.
				if (radioButton1_1.Checked) //if we need a correction file we need the focus type too, likewise the deflection type for 2D/2.5D
				{
					enableNext = true;
					if (LECLibrary.ProductCode == WinLaseProductCode.CL12W)
					{
						page = tabPageSelectDeflectionType;
					}
					else page = tabPageSelectFocusType;
				}
				else
				{
					enableNext = true;
					page = tabPageScanheadPropertyGrid;
					propertyGridScanHead.SelectedObject = headParameters;
					// Called with null on first display; later property edits pass their event
					// arguments instead.
					headParameters.ManageBrowsableProps(null);
				}
				//read display name
				lensConfiguration.DisplayName = textBox7_1.Text;
				labelHeaderTitle8.Text = textBox7_1.Text;
			}
			else if (wizardTabControl.CurrentPage == tabPageSelectFocusType)
			{
				enableNext = true;
				//comes after DisplayName page if we need a correction file. Now we need the lens parameters dialog too, where f-theta has to be selected
				page = tabPageLensPropertyGrid;
				//read focus
				if (radioButton4_1.Checked)
					lensConfiguration.LensFocusType = LensSystemType.lst_fTheta;
				else if (radioButton4_6.Checked)
					lensConfiguration.LensFocusType = LensSystemType.lst_FARO_FocusShifter;
				else if (radioButton4_2.Checked)
					lensConfiguration.LensFocusType = LensSystemType.lst_Raylase_FocusShifter;
				else if (radioButton4_5.Checked)
					lensConfiguration.LensFocusType = LensSystemType.lst_Scanlab_FocusShifter;
				else if (radioButton4_3.Checked)
					lensConfiguration.LensFocusType = LensSystemType.lst_Optotune_FocusShifter;
				else if (radioButton4_4.Checked)
					lensConfiguration.LensFocusType = LensSystemType.lst_PostObjective;
				// ManageBrowsableProps runs after the focus type is written, so it sees the new
				// type.
				propertyGridLens.SelectedObject = lensConfiguration;
				lensConfiguration.ManageBrowsableProps();
			}
			else if (wizardTabControl.CurrentPage == tabPageSelectDeflectionType)
			{
				enableNext = true;
				//comes after DisplayName page if we need a correction file. Now we need the lens parameters dialog too, where f-theta has to be selected
				page = tabPageLensPropertyGrid;
				//read deflection type
				if (radioButton9_1.Checked)
					lensConfiguration.DeflectionType = DeflectionSystemType.System_2D;
				else if (radioButton9_2.Checked)
					lensConfiguration.DeflectionType = DeflectionSystemType.System_2_5D;
				propertyGridLens.SelectedObject = lensConfiguration;
				lensConfiguration.ManageBrowsableProps();
			}
			else if (wizardTabControl.CurrentPage == tabPageScanheadPropertyGrid)
			{
				// Seeded with 500.0 and passed by ref. The value CreateTable leaves in it is
				// stored as KFactor only on success.
				double kfactor = 500.0;
				LECResponse lecr = headParameters.CreateTable(lensConfiguration.corrTablePath, ref kfactor);
				// On failure, page stays null. The wizard does not move and Manage is not called,
				// so the buttons keep their current state.
				if (lecr != LECResponse.NoError) // there was an error initializing, will not move!
				{
					//inform user
					taskdialog.Show(Handle, LocStr.GetLocStr(1005), LocStr.GetLocStr(2991), LocStr.GetLocStr(2975) + " " + lecr.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Stop);
					//and stay here
					enableNext = false;
					page = null;
				}
				else //error free setting the parameters, the kfactor should now be available
				{
					enableNext = true;
					page = tabPageLast;
					//read kfactor
					lensConfiguration.KFactor = kfactor;
					// Aperture is copied from the scan head parameters only after a successful
					// table creation.
					lensConfiguration.Aperture = headParameters.Aperture;
				}
			}
			else if (wizardTabControl.CurrentPage == tabPageLensPropertyGrid)
			{
				enableNext = true;
				page = tabPageLast;
			}
			// Manage runs only on a real move, because it depends on CurrentPage already being the
			// new page.
			if (page != null)
			{
				wizardTabControl.NextPage(page);
				Manage(enableNext);
			}
		}

		/// <summary>
		/// Manage(true) turns Next on for the page returned to; Back turns off if that page is the
		/// home page.
		/// </summary>
		private void buttonBack_Click(object sender, EventArgs e)
		{
			wizardTabControl.PreviousPage();
			Manage(true);
		}

		/// <summary>
		/// Closes nothing itself and only reports the result to the subscribers of CloseForm.
		/// </summary>
		private void buttonCancel_Click(object sender, EventArgs e)
		{
			if (ch != null)
			{
				if (CancelMode)
				{
					ch(this, DialogResult.Cancel);
				}
				else ch(this, DialogResult.OK);
			}
		}

		/// <summary>
		/// Starts in the remembered folder, or in the current directory when none is stored. On OK
		/// it remembers the filter and folder, shows and stores the path, and turns Next on.
		/// Cancelling the dialog changes nothing.
		/// </summary>
		private void button2_1_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog openFileDialog = new OpenFileDialog())
			{
				openFileDialog.InitialDirectory = Settings.Default.CorrTableInitialDirectory;
				if (openFileDialog.InitialDirectory == string.Empty) //e.g. first time
				{
					openFileDialog.InitialDirectory = Directory.GetCurrentDirectory();
				}
				openFileDialog.Title = LocStr.GetLocStr(1052);
				openFileDialog.Multiselect = false;
				// Seven filter entries. FilterIndex is 1-based, so the stored setting counts from
				// 1 as well.
				openFileDialog.Filter = "CTI Table|*.xml|GSI Table|*.asc|Belvevo Table|*.bin|RAYLASE Table|*.gcd|SCANLAB Table|*.ctb|SCAPS Table|*.csv|Any file (*.*)|*.*";
				openFileDialog.FilterIndex = Settings.Default.CorrTableInitialFilter;
				openFileDialog.FileName = "";
				if (openFileDialog.ShowDialog() == DialogResult.OK)
				{
					Settings.Default.CorrTableInitialFilter=openFileDialog.FilterIndex;
					Settings.Default.CorrTableInitialDirectory=Path.GetDirectoryName(openFileDialog.FileName);
					textBox2_1.Text = openFileDialog.FileName;
					lensConfiguration.CorrTablePath = openFileDialog.FileName;
					buttonNext.Enabled = true;
				}
			}
		}
		
		/// <summary>
		/// Lens grid edits call ManageBrowsableProps again, with no arguments.
		/// </summary>
		private void propertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			lensConfiguration.ManageBrowsableProps();
		}

		/// <summary>
		/// Unlike the lens grid, the scan head object receives the event arguments, so it can see
		/// which property changed.
		/// </summary>
		private void propertyGridScanHead_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			headParameters.ManageBrowsableProps(e);
		}

		/// <summary>
		/// Rejects any key that GetInvalidFileNameChars lists, by setting e.Handled. Backspace (8)
		/// is one of the control characters in that list, so it is exempted to keep deleting
		/// possible. Any accepted key hides and frees the tip.
		/// </summary>
		private void textBox3_1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			char[] charArray = Path.GetInvalidFileNameChars();
			foreach (char c in charArray)
			{
				if (c == e.KeyChar && e.KeyChar != 8) //8 = Backspace
				{
					if (validFileNameTip == null)
					{
						validFileNameTip = new ToolTip();
					}
					validFileNameTip.InitialDelay = 0; //ms
					validFileNameTip.IsBalloon = true;
					// After the localized text, the tip lists the printable characters that cannot
					// be used.
					string tipMessage = LocStr.GetLocStr(3712) + "\r\n       \\ / : * ? \" < > |";
					validFileNameTip.Show(tipMessage, textBox3_1, new Point(50, textBox3_1.Height));
					validFileNameTip.Show(tipMessage, textBox3_1, new Point(50, textBox3_1.Height));
					e.Handled = true;
					return;
				}
			}
			if (validFileNameTip != null)
			{
				validFileNameTip.Hide(textBox3_1);
				validFileNameTip.Dispose();
				validFileNameTip = null;
			}
		}

		/// <summary>
		/// Frees the tip when focus moves away, so a balloon does not stay behind on another page.
		/// </summary>
		private void textBox3_1_Leave(object sender, EventArgs e)
		{
			if (validFileNameTip != null)
			{
				validFileNameTip.Dispose();
				validFileNameTip = null;
			}
		}

		/// <summary>
		/// Accepts 1 to 25 characters, the same range buttonNext_Click checks and the MaxLength of
		/// 25 set in InitializeComponent.
		/// </summary>
		private void textBox7_1_TextChanged(object sender, EventArgs e)
		{
			buttonNext.Enabled = textBox7_1.TextLength > 0 && textBox7_1.TextLength < 26;
		}

		/// <summary>
		/// A new file name only has to be non-empty, because bad characters are already blocked on
		/// key press.
		/// </summary>
		private void textBox3_1_TextChanged(object sender, EventArgs e)
		{
			buttonNext.Enabled = textBox3_1.TextLength>0;
		}
		#endregion

		#region Designer
		private IContainer components;
		private WizardTabControl wizardTabControl;
		private TabPage tabPageHome;
		private TabPage tabPageNewOrExisting;
		private TabPage tabPageLast;
		private Panel panelButtons;
		private Label labelLine;
		private Button buttonBack;
		private Button buttonNext;
		private Button buttonCancel;
		private Label labelPressNext;
		private Label labelDetails2;
		private Label labelDetails1;
		private Label labelWelcome;
		private Panel panelHomepageBitmap;
		private Panel panelHeader;
		private Label labelHeaderDetails1;
		private Label labelHeaderTitle1;
		private RadioButton radioButton1_2;
		private RadioButton radioButton1_1;
		private TabPage tabPageBrowseExisting;
		private TabPage tabPageCreateNew;
		private Panel panel1;
		private Label labelHeaderDetails2;
		private Label labelHeaderTitle2;
		private Panel panel2;
		private Label labelHeaderDetails3;
		private Label labelHeaderTitle3;
		private Panel panel3;
		private Label labelHeaderDetails6;
		private Label labelHeaderTitle6;
		private TextBox textBox2_1;
		private Button button2_1;
		private TabPage tabPageSelectFocusType;
		private Panel panel4;
		private Label labelHeaderDetails4;
		private Label labelHeaderTitle4;
		private Label label1;
		private Label label2;
		private RadioButton radioButton4_3;
		private RadioButton radioButton4_2;
		private RadioButton radioButton4_1;
		private TabPage tabPageScanheadPropertyGrid;
		private Panel panel5;
		private Label labelHeaderDetails5;
		private Label labelHeaderTitle5;
		private TabPage tabPageDisplayName;
		private Panel panel6;
		private Label labelHeaderDetails7;
		private Label labelHeaderTitle7;
		private TextBox textBox7_1;
		private Label label7_1;
		private RadioButton radioButton4_4;
		private TabPage tabPageLensPropertyGrid;
		private Panel panel7;
		private Label labelHeaderDetails8;
		private Label labelHeaderTitle8;
		private PropertyGrid propertyGridLens;
		private PropertyGrid propertyGridScanHead;
		private Label label3_1;
		private TextBox textBox3_1;
		private TabPage tabPageSelectDeflectionType;
		private RadioButton radioButton9_2;
		private RadioButton radioButton9_1;
		private Panel panel8;
		private Label labelHeaderDetails9;
		private Label labelHeaderTitle9;
		private RadioButton radioButton4_5;
		private RadioButton radioButton4_6;

		/// <summary>
		/// components is never assigned in InitializeComponent, so only base.Dispose runs; it
		/// disposes the child controls held in Controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays out the 60-pixel header band docked at the top of a page. The property grids are
		/// placed at y = 60, below it. The placeholder texts are replaced by LocalizeStrings.
		/// </summary>
		private static void SetupHeaderPanel(Panel panel, Label details, Label title, int tabIndex)
		{
			panel.BackColor = SystemColors.GradientInactiveCaption;
			panel.Controls.Add(details);
			panel.Controls.Add(title);
			panel.Dock = DockStyle.Top;
			panel.Location = new Point(0, 0);
			panel.Padding = new Padding(3);
			panel.Size = new Size(472, 60);
			panel.TabIndex = tabIndex;

			details.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			details.AutoEllipsis = true;
			details.Location = new Point(40, 26);
			details.Size = new Size(420, 24);
			details.TabIndex = 3;
			details.Text = "HeaderMessageLabel";

			title.AutoSize = true;
			title.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
			title.Location = new Point(21, 9);
			title.Size = new Size(104, 13);
			title.TabIndex = 2;
			title.Text = "HeaderTitleLabel";
		}

		/// <summary>
		/// Gives every page the same 472 by 254 client size, and uses its name as the tab text.
		/// </summary>
		private static void SetupTabPage(TabPage page, string name, int tabIndex)
		{
			page.Location = new Point(4, 22);
			page.Name = name;
			page.Size = new Size(472, 254);
			page.TabIndex = tabIndex;
			page.Text = name;
			page.UseVisualStyleBackColor = true;
		}

		/// <summary>
		/// Every radio button sits at x = 40; only the vertical position changes.
		/// </summary>
		private static void SetupRadioButton(RadioButton radio, string name, int y, Size size, int tabIndex, string text)
		{
			radio.AutoSize = true;
			radio.Location = new Point(40, y);
			radio.Name = name;
			radio.Size = size;
			radio.TabIndex = tabIndex;
			radio.Text = text;
			radio.UseVisualStyleBackColor = true;
		}

		/// <summary>
		/// Suspends layout, builds and configures all controls, then resumes layout. The order the
		/// tab pages are added in is not the order the wizard visits them; buttonNext_Click alone
		/// decides that order.
		/// </summary>
		private void InitializeComponent()
		{
			panelButtons = new Panel();
			labelLine = new Label();
			buttonBack = new Button();
			buttonNext = new Button();
			buttonCancel = new Button();
			label1 = new Label();
			label2 = new Label();
			wizardTabControl = new WizardTabControl();
			tabPageHome = new TabPage();
			labelPressNext = new Label();
			labelDetails2 = new Label();
			labelDetails1 = new Label();
			labelWelcome = new Label();
			panelHomepageBitmap = new Panel();
			tabPageNewOrExisting = new TabPage();
			radioButton1_2 = new RadioButton();
			radioButton1_1 = new RadioButton();
			panelHeader = new Panel();
			labelHeaderDetails1 = new Label();
			labelHeaderTitle1 = new Label();
			tabPageBrowseExisting = new TabPage();
			button2_1 = new Button();
			textBox2_1 = new TextBox();
			panel1 = new Panel();
			labelHeaderDetails2 = new Label();
			labelHeaderTitle2 = new Label();
			tabPageDisplayName = new TabPage();
			label7_1 = new Label();
			textBox7_1 = new TextBox();
			panel6 = new Panel();
			labelHeaderDetails7 = new Label();
			labelHeaderTitle7 = new Label();
			tabPageSelectFocusType = new TabPage();
			radioButton4_5 = new RadioButton();
			radioButton4_4 = new RadioButton();
			radioButton4_3 = new RadioButton();
			radioButton4_2 = new RadioButton();
			radioButton4_1 = new RadioButton();
			panel4 = new Panel();
			labelHeaderDetails4 = new Label();
			labelHeaderTitle4 = new Label();
			tabPageSelectDeflectionType = new TabPage();
			radioButton9_2 = new RadioButton();
			radioButton9_1 = new RadioButton();
			panel8 = new Panel();
			labelHeaderDetails9 = new Label();
			labelHeaderTitle9 = new Label();
			tabPageCreateNew = new TabPage();
			label3_1 = new Label();
			textBox3_1 = new TextBox();
			panel2 = new Panel();
			labelHeaderDetails3 = new Label();
			labelHeaderTitle3 = new Label();
			tabPageScanheadPropertyGrid = new TabPage();
			propertyGridScanHead = new PropertyGrid();
			panel5 = new Panel();
			labelHeaderDetails5 = new Label();
			labelHeaderTitle5 = new Label();
			tabPageLensPropertyGrid = new TabPage();
			propertyGridLens = new PropertyGrid();
			panel7 = new Panel();
			labelHeaderDetails8 = new Label();
			labelHeaderTitle8 = new Label();
			tabPageLast = new TabPage();
			panel3 = new Panel();
			labelHeaderDetails6 = new Label();
			labelHeaderTitle6 = new Label();
			radioButton4_6 = new RadioButton();
			panelButtons.SuspendLayout();
			wizardTabControl.SuspendLayout();
			tabPageHome.SuspendLayout();
			tabPageNewOrExisting.SuspendLayout();
			panelHeader.SuspendLayout();
			tabPageBrowseExisting.SuspendLayout();
			panel1.SuspendLayout();
			tabPageDisplayName.SuspendLayout();
			panel6.SuspendLayout();
			tabPageSelectFocusType.SuspendLayout();
			panel4.SuspendLayout();
			tabPageSelectDeflectionType.SuspendLayout();
			panel8.SuspendLayout();
			tabPageCreateNew.SuspendLayout();
			panel2.SuspendLayout();
			tabPageScanheadPropertyGrid.SuspendLayout();
			panel5.SuspendLayout();
			tabPageLensPropertyGrid.SuspendLayout();
			panel7.SuspendLayout();
			tabPageLast.SuspendLayout();
			panel3.SuspendLayout();
			this.SuspendLayout();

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
			panelButtons.TabIndex = 3;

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
			buttonBack.Click += new EventHandler(buttonBack_Click);

			// buttonNext
			buttonNext.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			buttonNext.Location = new Point(270, 10);
			buttonNext.Name = "buttonNext";
			buttonNext.Size = new Size(88, 26);
			buttonNext.TabIndex = 1;
			buttonNext.Text = "Next >";
			buttonNext.UseVisualStyleBackColor = true;
			buttonNext.Click += new EventHandler(buttonNext_Click);

			// buttonCancel
			buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			buttonCancel.Location = new Point(378, 10);
			buttonCancel.Name = "buttonCancel";
			buttonCancel.Size = new Size(88, 26);
			buttonCancel.TabIndex = 0;
			buttonCancel.Text = "Cancel";
			buttonCancel.UseVisualStyleBackColor = true;
			buttonCancel.Click += new EventHandler(buttonCancel_Click);

			// label1
			label1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			label1.AutoEllipsis = true;
			label1.Location = new Point(37, 23);
			label1.Name = "label1";
			label1.Size = new Size(420, 30);
			label1.TabIndex = 3;
			label1.Text = "HeaderMessageLabel";

			// label2
			label2.AutoSize = true;
			label2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
			label2.Location = new Point(18, 6);
			label2.Name = "label2";
			label2.Size = new Size(104, 13);
			label2.TabIndex = 2;
			label2.Text = "HeaderTitleLabel";

			// wizardTabControl
			wizardTabControl.Controls.Add(tabPageHome);
			wizardTabControl.Controls.Add(tabPageNewOrExisting);
			wizardTabControl.Controls.Add(tabPageBrowseExisting);
			wizardTabControl.Controls.Add(tabPageDisplayName);
			wizardTabControl.Controls.Add(tabPageSelectFocusType);
			wizardTabControl.Controls.Add(tabPageSelectDeflectionType);
			wizardTabControl.Controls.Add(tabPageCreateNew);
			wizardTabControl.Controls.Add(tabPageScanheadPropertyGrid);
			wizardTabControl.Controls.Add(tabPageLensPropertyGrid);
			wizardTabControl.Controls.Add(tabPageLast);
			wizardTabControl.Dock = DockStyle.Fill;
			wizardTabControl.Location = new Point(0, 0);
			wizardTabControl.Margin = new Padding(0);
			wizardTabControl.Name = "wizardTabControl";
			wizardTabControl.SelectedIndex = 0;
			wizardTabControl.Size = new Size(480, 280);
			wizardTabControl.TabIndex = 1;

			// tabPageHome
			tabPageHome.BackColor = Color.Transparent;
			tabPageHome.Controls.Add(labelPressNext);
			tabPageHome.Controls.Add(labelDetails2);
			tabPageHome.Controls.Add(labelDetails1);
			tabPageHome.Controls.Add(labelWelcome);
			tabPageHome.Controls.Add(panelHomepageBitmap);
			SetupTabPage(tabPageHome, "tabPageHome", 0);

			// labelPressNext
			labelPressNext.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			labelPressNext.AutoSize = true;
			labelPressNext.Location = new Point(110, 227);
			labelPressNext.Name = "labelPressNext";
			labelPressNext.Size = new Size(114, 13);
			labelPressNext.TabIndex = 14;
			labelPressNext.Text = "Press Next to continue";

			// labelDetails2
			labelDetails2.AutoEllipsis = true;
			labelDetails2.Location = new Point(110, 115);
			labelDetails2.Name = "labelDetails2";
			labelDetails2.Size = new Size(340, 54);
			labelDetails2.TabIndex = 13;
			labelDetails2.Text = "WelcomeMessage2Label";

			// labelDetails1
			labelDetails1.AutoEllipsis = true;
			labelDetails1.Location = new Point(110, 43);
			labelDetails1.Name = "labelDetails1";
			labelDetails1.Size = new Size(340, 62);
			labelDetails1.TabIndex = 12;
			labelDetails1.Text = "WelcomeMessage1Label";

			// labelWelcome
			labelWelcome.AutoEllipsis = true;
			labelWelcome.AutoSize = true;
			labelWelcome.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
			labelWelcome.Location = new Point(110, 11);
			labelWelcome.Name = "labelWelcome";
			labelWelcome.Size = new Size(90, 13);
			labelWelcome.TabIndex = 11;
			labelWelcome.Text = "WelcomeLabel";

			// panelHomepageBitmap
			panelHomepageBitmap.BackColor = SystemColors.GradientActiveCaption;
			panelHomepageBitmap.BackgroundImageLayout = ImageLayout.Stretch;
			panelHomepageBitmap.Dock = DockStyle.Left;
			panelHomepageBitmap.Location = new Point(0, 0);
			panelHomepageBitmap.Margin = new Padding(0);
			panelHomepageBitmap.Name = "panelHomepageBitmap";
			panelHomepageBitmap.Size = new Size(100, 254);
			panelHomepageBitmap.TabIndex = 10;

			// tabPageNewOrExisting
			tabPageNewOrExisting.BackColor = SystemColors.Window;
			tabPageNewOrExisting.Controls.Add(radioButton1_2);
			tabPageNewOrExisting.Controls.Add(radioButton1_1);
			tabPageNewOrExisting.Controls.Add(panelHeader);
			SetupTabPage(tabPageNewOrExisting, "tabPageNewOrExisting", 2);

			SetupRadioButton(radioButton1_2, "radioButton1_2", 100, new Size(95, 17), 6, "Create new file");
			SetupRadioButton(radioButton1_1, "radioButton1_1", 77, new Size(77, 17), 5, "Existing file");
			radioButton1_1.Checked = true;
			radioButton1_1.TabStop = true;

			panelHeader.Name = "panelHeader";
			labelHeaderDetails1.Name = "labelHeaderDetails1";
			labelHeaderTitle1.Name = "labelHeaderTitle1";
			SetupHeaderPanel(panelHeader, labelHeaderDetails1, labelHeaderTitle1, 4);

			// tabPageBrowseExisting
			tabPageBrowseExisting.BackColor = SystemColors.Window;
			tabPageBrowseExisting.Controls.Add(button2_1);
			tabPageBrowseExisting.Controls.Add(textBox2_1);
			tabPageBrowseExisting.Controls.Add(panel1);
			SetupTabPage(tabPageBrowseExisting, "tabPageBrowseExisting", 4);

			// button2_1
			button2_1.Location = new Point(433, 78);
			button2_1.Name = "button2_1";
			button2_1.Size = new Size(27, 23);
			button2_1.TabIndex = 7;
			button2_1.Text = "...";
			button2_1.UseVisualStyleBackColor = true;
			button2_1.Click += new EventHandler(button2_1_Click);

			// textBox2_1
			textBox2_1.BackColor = SystemColors.Control;
			textBox2_1.BorderStyle = BorderStyle.FixedSingle;
			textBox2_1.Location = new Point(43, 80);
			textBox2_1.Name = "textBox2_1";
			textBox2_1.ReadOnly = true;
			textBox2_1.Size = new Size(384, 20);
			textBox2_1.TabIndex = 6;

			panel1.Name = "panel1";
			labelHeaderDetails2.Name = "labelHeaderDetails2";
			labelHeaderTitle2.Name = "labelHeaderTitle2";
			SetupHeaderPanel(panel1, labelHeaderDetails2, labelHeaderTitle2, 5);

			// tabPageDisplayName
			tabPageDisplayName.BackColor = SystemColors.Window;
			tabPageDisplayName.Controls.Add(label7_1);
			tabPageDisplayName.Controls.Add(textBox7_1);
			tabPageDisplayName.Controls.Add(panel6);
			SetupTabPage(tabPageDisplayName, "tabPageDisplayName", 8);

			// label7_1
			label7_1.Location = new Point(43, 103);
			label7_1.Name = "label7_1";
			label7_1.Size = new Size(384, 74);
			label7_1.TabIndex = 9;
			label7_1.Text = "label3";

			// textBox7_1
			textBox7_1.BackColor = SystemColors.Window;
			textBox7_1.BorderStyle = BorderStyle.FixedSingle;
			textBox7_1.Location = new Point(43, 80);
			textBox7_1.MaxLength = 25;
			textBox7_1.Name = "textBox7_1";
			textBox7_1.Size = new Size(384, 20);
			textBox7_1.TabIndex = 8;
			textBox7_1.TextChanged += new EventHandler(textBox7_1_TextChanged);

			panel6.Name = "panel6";
			labelHeaderDetails7.Name = "labelHeaderDetails7";
			labelHeaderTitle7.Name = "labelHeaderTitle7";
			SetupHeaderPanel(panel6, labelHeaderDetails7, labelHeaderTitle7, 7);

			// tabPageSelectFocusType
			tabPageSelectFocusType.BackColor = SystemColors.Window;
			tabPageSelectFocusType.Controls.Add(radioButton4_6);
			tabPageSelectFocusType.Controls.Add(radioButton4_5);
			tabPageSelectFocusType.Controls.Add(radioButton4_4);
			tabPageSelectFocusType.Controls.Add(radioButton4_3);
			tabPageSelectFocusType.Controls.Add(radioButton4_2);
			tabPageSelectFocusType.Controls.Add(radioButton4_1);
			tabPageSelectFocusType.Controls.Add(panel4);
			SetupTabPage(tabPageSelectFocusType, "tabPageSelectFocusType", 6);

			SetupRadioButton(radioButton4_5, "radioButton4_5", 147, new Size(139, 17), 11, "SCANLAB Focus Shifter");
			SetupRadioButton(radioButton4_4, "radioButton4_4", 193, new Size(170, 17), 10, "Post-Objective (no f-theta lens)");
			SetupRadioButton(radioButton4_3, "radioButton4_3", 170, new Size(134, 17), 9, "Optotune Focus Shifter");
			SetupRadioButton(radioButton4_2, "radioButton4_2", 124, new Size(139, 17), 8, "RAYLASE Focus Shifter");
			SetupRadioButton(radioButton4_1, "radioButton4_1", 77, new Size(99, 17), 7, "f-theta lens only");
			radioButton4_1.Checked = true;
			radioButton4_1.TabStop = true;

			panel4.Name = "panel4";
			labelHeaderDetails4.Name = "labelHeaderDetails4";
			labelHeaderTitle4.Name = "labelHeaderTitle4";
			SetupHeaderPanel(panel4, labelHeaderDetails4, labelHeaderTitle4, 6);

			// tabPageSelectDeflectionType
			tabPageSelectDeflectionType.Controls.Add(radioButton9_2);
			tabPageSelectDeflectionType.Controls.Add(radioButton9_1);
			tabPageSelectDeflectionType.Controls.Add(panel8);
			SetupTabPage(tabPageSelectDeflectionType, "tabPageSelectDeflectionType", 10);

			SetupRadioButton(radioButton9_2, "radioButton9_2", 100, new Size(113, 17), 10, "2.5D Focus Shifter");
			SetupRadioButton(radioButton9_1, "radioButton9_1", 77, new Size(72, 17), 9, "2D f-theta");
			radioButton9_1.Checked = true;
			radioButton9_1.TabStop = true;

			panel8.Name = "panel8";
			labelHeaderDetails9.Name = "labelHeaderDetails9";
			labelHeaderTitle9.Name = "labelHeaderTitle9";
			SetupHeaderPanel(panel8, labelHeaderDetails9, labelHeaderTitle9, 7);

			// tabPageCreateNew
			tabPageCreateNew.BackColor = SystemColors.Window;
			tabPageCreateNew.Controls.Add(label3_1);
			tabPageCreateNew.Controls.Add(textBox3_1);
			tabPageCreateNew.Controls.Add(panel2);
			SetupTabPage(tabPageCreateNew, "tabPageCreateNew", 5);

			// label3_1
			label3_1.Location = new Point(43, 103);
			label3_1.Name = "label3_1";
			label3_1.Size = new Size(384, 74);
			label3_1.TabIndex = 11;
			label3_1.Text = "label3";

			// textBox3_1
			textBox3_1.BackColor = SystemColors.Window;
			textBox3_1.BorderStyle = BorderStyle.FixedSingle;
			textBox3_1.Location = new Point(43, 80);
			textBox3_1.Name = "textBox3_1";
			textBox3_1.Size = new Size(384, 20);
			textBox3_1.TabIndex = 10;
			textBox3_1.Text = "corrfile1";
			textBox3_1.TextChanged += new EventHandler(textBox3_1_TextChanged);
			textBox3_1.Leave += new EventHandler(textBox3_1_Leave);
			textBox3_1.KeyPress += new KeyPressEventHandler(textBox3_1_KeyPress);

			panel2.Name = "panel2";
			labelHeaderDetails3.Name = "labelHeaderDetails3";
			labelHeaderTitle3.Name = "labelHeaderTitle3";
			SetupHeaderPanel(panel2, labelHeaderDetails3, labelHeaderTitle3, 5);

			// tabPageScanheadPropertyGrid
			tabPageScanheadPropertyGrid.BackColor = Color.Transparent;
			tabPageScanheadPropertyGrid.Controls.Add(propertyGridScanHead);
			tabPageScanheadPropertyGrid.Controls.Add(panel5);
			SetupTabPage(tabPageScanheadPropertyGrid, "tabPageScanheadPropertyGrid", 7);

			// propertyGridScanHead
			propertyGridScanHead.Dock = DockStyle.Fill;
			propertyGridScanHead.LineColor = SystemColors.ControlLight;
			propertyGridScanHead.Location = new Point(0, 60);
			propertyGridScanHead.Name = "propertyGridScanHead";
			propertyGridScanHead.PropertySort = PropertySort.Categorized;
			propertyGridScanHead.Size = new Size(472, 194);
			propertyGridScanHead.TabIndex = 7;
			propertyGridScanHead.ToolbarVisible = false;
			propertyGridScanHead.PropertyValueChanged += new PropertyValueChangedEventHandler(propertyGridScanHead_PropertyValueChanged);

			panel5.Name = "panel5";
			labelHeaderDetails5.Name = "labelHeaderDetails5";
			labelHeaderTitle5.Name = "labelHeaderTitle5";
			SetupHeaderPanel(panel5, labelHeaderDetails5, labelHeaderTitle5, 6);

			// tabPageLensPropertyGrid
			tabPageLensPropertyGrid.Controls.Add(propertyGridLens);
			tabPageLensPropertyGrid.Controls.Add(panel7);
			SetupTabPage(tabPageLensPropertyGrid, "tabPageLensPropertyGrid", 9);

			// propertyGridLens
			propertyGridLens.Dock = DockStyle.Fill;
			propertyGridLens.Location = new Point(0, 60);
			propertyGridLens.Name = "propertyGridLens";
			propertyGridLens.PropertySort = PropertySort.Categorized;
			propertyGridLens.Size = new Size(472, 194);
			propertyGridLens.TabIndex = 8;
			propertyGridLens.ToolbarVisible = false;
			propertyGridLens.PropertyValueChanged += new PropertyValueChangedEventHandler(propertyGrid_PropertyValueChanged);

			panel7.Name = "panel7";
			labelHeaderDetails8.Name = "labelHeaderDetails8";
			labelHeaderTitle8.Name = "labelHeaderTitle8";
			SetupHeaderPanel(panel7, labelHeaderDetails8, labelHeaderTitle8, 7);

			// tabPageLast
			tabPageLast.BackColor = SystemColors.Window;
			tabPageLast.Controls.Add(panel3);
			SetupTabPage(tabPageLast, "tabPageLast", 3);

			panel3.Name = "panel3";
			labelHeaderDetails6.Name = "labelHeaderDetails6";
			labelHeaderTitle6.Name = "labelHeaderTitle6";
			SetupHeaderPanel(panel3, labelHeaderDetails6, labelHeaderTitle6, 5);

			SetupRadioButton(radioButton4_6, "radioButton4_6", 100, new Size(119, 17), 12, "FARO Focus Shifter");

			// LensTableWizard
			this.AutoScaleMode = AutoScaleMode.Inherit;
			this.Controls.Add(wizardTabControl);
			this.Controls.Add(panelButtons);
			this.Margin = new Padding(0);
			this.MinimumSize = new Size(480, 325);
			this.Name = "LensTableWizard";
			this.Size = new Size(480, 325);
			panelButtons.ResumeLayout(false);
			wizardTabControl.ResumeLayout(false);
			tabPageHome.ResumeLayout(false);
			tabPageHome.PerformLayout();
			tabPageNewOrExisting.ResumeLayout(false);
			tabPageNewOrExisting.PerformLayout();
			panelHeader.ResumeLayout(false);
			panelHeader.PerformLayout();
			tabPageBrowseExisting.ResumeLayout(false);
			tabPageBrowseExisting.PerformLayout();
			panel1.ResumeLayout(false);
			panel1.PerformLayout();
			tabPageDisplayName.ResumeLayout(false);
			tabPageDisplayName.PerformLayout();
			panel6.ResumeLayout(false);
			panel6.PerformLayout();
			tabPageSelectFocusType.ResumeLayout(false);
			tabPageSelectFocusType.PerformLayout();
			panel4.ResumeLayout(false);
			panel4.PerformLayout();
			tabPageSelectDeflectionType.ResumeLayout(false);
			tabPageSelectDeflectionType.PerformLayout();
			panel8.ResumeLayout(false);
			panel8.PerformLayout();
			tabPageCreateNew.ResumeLayout(false);
			tabPageCreateNew.PerformLayout();
			panel2.ResumeLayout(false);
			panel2.PerformLayout();
			tabPageScanheadPropertyGrid.ResumeLayout(false);
			panel5.ResumeLayout(false);
			panel5.PerformLayout();
			tabPageLensPropertyGrid.ResumeLayout(false);
			panel7.ResumeLayout(false);
			panel7.PerformLayout();
			tabPageLast.ResumeLayout(false);
			panel3.ResumeLayout(false);
			panel3.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
