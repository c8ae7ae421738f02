/*
 * Provides an options panel: a tree of option categories on the left, and on the right a
 * WizardTabControl that shows one page per category. Each tree node's Tag is a CurrentOption
 * naming its page. A mouse click puts that Tag into selectedObjects, and ChangeSelection then
 * reloads the page from Properties.Settings, NumberDisplayAttributes, LECLibrary or the detection
 * manager before showing it. Control handlers on each page write their setting at once and raise
 * an "Invalid" flag. ProcessChanges, called by the host, saves the settings and raises one library
 * event per raised flag. Which nodes exist depends on LECLibrary.ProductCode.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Drawing;
using System.Windows.Forms;

namespace CalriNo.MarkerLib.NET
{
	namespace User_Controls_Public
	{
		/// <summary>
		/// Sealed UserControl. Settings are changed live as the user edits. The host calls
		/// ProcessChanges to persist them and to broadcast which groups changed.
		/// </summary>
		public sealed class Options : UserControl
		{
			/// <summary>
			/// Guards ReleaseResources so that only its first call, from FormClosing or Dispose,
			/// does anything.
			/// </summary>
			private bool resourcesReleased = false;

			/// <summary>
			/// Holds the Tag of the node last clicked. MouseDown replaces its contents rather than
			/// appending, so it holds at most one entry. ChangeSelection only reads element 0.
			/// </summary>
			private List<Object>				selectedObjects = new List<Object>();
			/// <summary>
			/// Points at the Tag object of the clicked node. Each node owns its own CurrentOption,
			/// so a baseConfig stored here stays attached to that node when the user returns to it
			/// later.
			/// </summary>
			private CurrentOption				currentOption = null;
			/// <summary>
			/// Raised by RefreshConfigFilePanel. When it is set, PostProcessChanges copies
			/// configLibraryManager.AskBeforeDeleteFlag into the settings and then clears it.
			/// </summary>
			private Boolean						askBeforeDeleteConfigFileFlagInvalid = false;
			/// <summary>
			/// These flags are raised by page handlers and read by ProcessChanges, each one mapping
			/// to one library event. Apart from askBeforeDeleteConfigFileFlagInvalid, no code here
			/// clears them, so a flag stays set for the life of the control once raised.
			/// </summary>
			private Boolean						deviceDetectionInvalid = false;
			private Boolean						deviceDefaultConnectionInvalid = false;
			private Boolean						defaultDeflectionSystemInvalid = false;
			private Boolean						defaultLaserInvalid = false;
			private Boolean						defaultMotionSystemInvalid = false;
			private Boolean						uiCultureInvalid = false;
			private Boolean						dockPermissionsInvalid = false;
			private Boolean						previewFlagsInvalid = false;
			private Boolean						displayUnitsInvalid = false;

			private System.ComponentModel.IContainer components = null;
			/// <summary>
			/// Mouse handlers drive selection here, and BeforeSelect cancels the built-in
			/// selection. SelectedNode therefore never moves, and node styling shows the choice
			/// instead.
			/// </summary>
			private System.Windows.Forms.TreeView treeView;
			private System.Windows.Forms.Label labelDefault;
			private System.Windows.Forms.ComboBox comboBoxConnectionMode;
			private System.Windows.Forms.Label labelSearchMode;
			private System.Windows.Forms.Label labelDeviceDescription;
			private System.Windows.Forms.Label labelDeviceMode;
			private System.Windows.Forms.ComboBox comboBoxVisibleDevices;
			private System.Windows.Forms.CheckBox checkBoxAskBeforeDeleteConfigFiles;
			private System.Windows.Forms.CheckBox checkBoxAllowUserNestedDocking;
			private System.Windows.Forms.CheckBox checkBoxAllowUserDocking;
			private System.Windows.Forms.Label labelLanguage;
			private System.Windows.Forms.ComboBox comboBoxLanguages;
			private System.Windows.Forms.Button buttonDefault;
			private System.Windows.Forms.TextBox textBoxDefaultConfigName;
			private ConfigLibraryManager configLibraryManager;
			private System.Windows.Forms.ComboBox comboBoxDeviceList;
			private JobDefaultsManager jobDefaultsManager;
			private System.Windows.Forms.SplitContainer splitContainer;
			/// <summary>
			/// The page shown is switched with NextPage, passing one of the TabPage fields below.
			/// </summary>
			private WizardTabControl wizardTabControl;
			private System.Windows.Forms.TabPage tabPageConfigLibrary;
			private System.Windows.Forms.TabPage tabPageJobDefaults;
			private System.Windows.Forms.TabPage tabPageUI;
			private System.Windows.Forms.TabPage tabPageDevices;
			/// <summary>
			/// Shown at start-up, and whenever the clicked Tag is not a CurrentOption.
			/// </summary>
			private System.Windows.Forms.TabPage tabPageBlank;
			private System.Windows.Forms.Panel panel1;
			private System.Windows.Forms.Panel panel2;
			private System.Windows.Forms.ComboBox comboBoxExclusiveDevice;
			private System.Windows.Forms.Label label1;
			private System.Windows.Forms.Label labelSystemDefault;
			private System.Windows.Forms.CheckBox checkBoxAskBeforeConvertWLJFiles;
			private System.Windows.Forms.CheckBox checkBoxAlwaysShowRadialPreview;
			private System.Windows.Forms.CheckBox checkBoxAlwaysShowArrayPreview;
			private System.Windows.Forms.CheckBox checkBoxWarnOnOutOfBoundsObjects;
			private System.Windows.Forms.TabPage tabPageAdministration;
			private System.Windows.Forms.TabPage tabPageWorkspace;
			private System.Windows.Forms.Label label2;
			private System.Windows.Forms.Label labelExample;
			private System.Windows.Forms.Label labelMILExample2;
			private System.Windows.Forms.Label labelCMExample2;
			private System.Windows.Forms.Label labelINExample2;
			private System.Windows.Forms.Label labelMMExample2;
			private System.Windows.Forms.Label labelMIL;
			private System.Windows.Forms.Label labelCM;
			private System.Windows.Forms.Label labelIN;
			private System.Windows.Forms.Label labelMM;
			private System.Windows.Forms.Label labelMILExample;
			private System.Windows.Forms.Label labelCMExample;
			private System.Windows.Forms.Label labelINExample;
			private System.Windows.Forms.Label labelMMExample;
			private System.Windows.Forms.ComboBox comboBoxMILSignificantDigits;
			private System.Windows.Forms.CheckBox checkBoxDimensionFixedPoint;
			private System.Windows.Forms.ComboBox comboBoxINSignificantDigits;
			private System.Windows.Forms.ComboBox comboBoxCMSignificantDigits;
			private System.Windows.Forms.ComboBox comboBoxMMSignificantDigits;
			private System.Windows.Forms.Label labelResolutionTitle;
			private System.Windows.Forms.Label labelNudge;
			private System.Windows.Forms.Label labelSuperNudge;
			private System.Windows.Forms.Label labelSuperNudgeUnits;
			private System.Windows.Forms.Label labelNudgeUnits;
			/// <summary>
			/// Value holds the Properties.Settings SuperNudge multiplier. Minimum is 2 and the
			/// default NumericUpDown maximum is 100.
			/// </summary>
			private System.Windows.Forms.NumericUpDown numericUpDownSuperNudge;
			/// <summary>
			/// Designer settings give three decimal places, a step of 0.01 and a range of 0.001 to
			/// 10. Values are in display units and are converted to world units before they are
			/// stored.
			/// </summary>
			private System.Windows.Forms.NumericUpDown numericUpDownNudge;
			private System.Windows.Forms.TabPage tabPageWatchWindows;

			///
			/// this class is a private internally-used storage bin for the state that is 
			/// in operation as the user navigates and uses the control. An 
			/// instance exists during each navigation state.
			///
			private class CurrentOption
			{
				/// <summary>
				/// Selects both the panel refresh that ChangeSelection runs and the page that it
				/// shows.
				/// </summary>
				public TabPage				currentPage = null;
				/// <summary>
				/// Null until configLibraryManager_SelectionChanged stores the config the user
				/// picked. buttonDefault_Click and SelectionEdited read it back.
				/// </summary>
				public BaseConfiguration	baseConfig = null;
				/// <summary>
				/// LASER or OPTICS separates the two nodes that share tabPageConfigLibrary. Every
				/// other page uses UNDEFINED, which RefreshConfigFilePanel ignores.
				/// </summary>
				public LECDefinitions.ConfigurationFileType configFileType = LECDefinitions.ConfigurationFileType.UNDEFINED;

				/// <summary>
				/// baseConfig is left null. It is filled in only after a config is selected on the
				/// library page.
				/// </summary>
				public CurrentOption ( TabPage page, LECDefinitions.ConfigurationFileType fileType )
				{
					this.currentPage = page;
					this.configFileType = fileType;
				}
			}
	
			///
			///	this is a public enum that lets the parent application instruct the control
			/// as to its initial state of operation.
			/// 
			public enum OptionSelection
			{
				JobDefaults
			}

			/// <summary>
			/// Order matters. InitializeComponent must create the controls before LocalizeStrings
			/// and RefreshDevicesPanel write to them. The devices combos are filled once here,
			/// before that page is ever shown. InitTreeView runs last to show the blank page and
			/// add the nodes.
			/// </summary>
			public Options()
			{
				InitializeComponent();
				LocalizeStrings();

				this.RefreshDevicesPanel();

				InitTreeView();
			}

			/// <summary>
			/// Makes sure a window handle exists, then subscribes to the hosting form's
			/// FormClosing. The control must sit on a Form by this point, because a null ParentForm
			/// would throw here.
			/// </summary>
			protected override void OnCreateControl()
			{
				base.OnCreateControl();
			
				if( !this.IsHandleCreated ) 
					this.CreateHandle();

				this.ParentForm.FormClosing += new FormClosingEventHandler( this.ParentForm_FormClosing );						
			}

			/// <summary>
			/// Order: first run the guarded release, then dispose designer components (only when
			/// disposing), then let the base class finish.
			/// </summary>
			protected override void Dispose(bool disposing)
			{
				ReleaseResources();

				if(disposing && (components != null))
				{
					components.Dispose();
				}

				base.Dispose(disposing);
			}

			/// <summary>
			/// Only the guard flag is set, so a call from ParentForm_FormClosing followed by a call
			/// from Dispose acts once.
			/// </summary>
			private void ReleaseResources()
			{
				if ( !resourcesReleased )
				{
					resourcesReleased = true;
				}
			}

			/// <summary>
			/// Sets the initial tab page selection
			/// </summary>
			public OptionSelection InitialSelection
			{
				set
				{
					OptionSelection selection = value;
				}
			}

			/// <summary>
			/// Sets only the texts on the config page's bottom panel. The other pages set their
			/// labels in their Refresh methods, each time they are shown.
			/// </summary>
			public void LocalizeStrings()
			{
				buttonDefault.Text = LocalizedStrings.LocStr.GetLocStr(1123);
				labelSystemDefault.Text = LocalizedStrings.LocStr.GetLocStr(4024);
			}

			/// <summary>
			/// Shows the blank page before any node exists, so nothing is displayed until the first
			/// click.
			/// </summary>
			private void InitTreeView()
			{
				this.wizardTabControl.NextPage(this.tabPageBlank);		// display welcome screen

				// add our Tree View elements - hardcoded per product
				TreeNode newNode = new TreeNode();

				LECCommonLib.WinLaseProductCode productCode = LECLibrary.ProductCode;
				// The product code picks which nodes are added and in what order. A code not
				// listed in any case adds no nodes, leaving only the blank page.
				switch(productCode)
				{
					// The full set has seven nodes: UI, Workspace, Devices, laser library, optics
					// library, watch windows and job defaults. The two library nodes share one
					// page and differ only by file type.
					case LECCommonLib.WinLaseProductCode.WinLase_3D:
					case LECCommonLib.WinLaseProductCode.WinLase_F_Theta:
					case LECCommonLib.WinLaseProductCode.WinLase_GV:
					case LECCommonLib.WinLaseProductCode.WinLase_Radial:
					case LECCommonLib.WinLaseProductCode.WinLase_Evolution:
						newNode = new TreeNode();
						newNode.Text = LocalizedStrings.LocStr.GetLocStr(2554);
						newNode.Tag = new CurrentOption(this.tabPageUI, LECDefinitions.ConfigurationFileType.UNDEFINED);
						treeView.Nodes.Add(newNode);
	
						newNode = new TreeNode();
						newNode.Text = LocalizedStrings.LocStr.GetLocStr(513);
						newNode.Tag = new CurrentOption(this.tabPageWorkspace, LECDefinitions.ConfigurationFileType.UNDEFINED);
						treeView.Nodes.Add(newNode);

						newNode = new TreeNode();
						newNode.Text = LocalizedStrings.LocStr.GetLocStr(3345);
						newNode.Tag = new CurrentOption(this.tabPageDevices, LECDefinitions.ConfigurationFileType.UNDEFINED);
						treeView.Nodes.Add(newNode);

						newNode = new TreeNode();
						newNode.Text = LocalizedStrings.LocStr.GetLocStr(3387);
						// LASER makes RefreshConfigFilePanel load the laser library into the
						// shared config page.
						newNode.Tag = new CurrentOption(this.tabPageConfigLibrary, LECDefinitions.ConfigurationFileType.LASER);
						treeView.Nodes.Add(newNode);

						newNode = new TreeNode();
						newNode.Text = LocalizedStrings.LocStr.GetLocStr(3386);
						// OPTICS makes the same page load the lens/deflection library.
						newNode.Tag = new CurrentOption(this.tabPageConfigLibrary, LECDefinitions.ConfigurationFileType.OPTICS);
						treeView.Nodes.Add(newNode);

						newNode = new TreeNode();
						newNode.Text = LocalizedStrings.LocStr.GetLocStr(4352);
						newNode.Tag = new CurrentOption(this.tabPageWatchWindows, LECDefinitions.ConfigurationFileType.UNDEFINED);
						treeView.Nodes.Add(newNode);
	
						newNode = new TreeNode();
						newNode.Text = LocalizedStrings.LocStr.GetLocStr(1635);
						newNode.Tag = new CurrentOption(this.tabPageJobDefaults, LECDefinitions.ConfigurationFileType.UNDEFINED);
						treeView.Nodes.Add(newNode);

						break;

					// The same as the full set minus the job defaults node, giving six nodes.
					case LECCommonLib.WinLaseProductCode.WinLase_Lite:
						newNode = new TreeNode();
						newNode.Text = LocalizedStrings.LocStr.GetLocStr(2554);
						newNode.Tag = new CurrentOption(this.tabPageUI, LECDefinitions.ConfigurationFileType.UNDEFINED);
						treeView.Nodes.Add(newNode);
	
						newNode = new TreeNode();
						newNode.Text = LocalizedStrings.LocStr.GetLocStr(513);
						newNode.Tag = new CurrentOption(this.tabPageWorkspace, LECDefinitions.ConfigurationFileType.UNDEFINED);
						treeView.Nodes.Add(newNode);

						newNode = new TreeNode();
						newNode.Text = LocalizedStrings.LocStr.GetLocStr(3345);
						newNode.Tag = new CurrentOption(this.tabPageDevices, LECDefinitions.ConfigurationFileType.UNDEFINED);
						treeView.Nodes.Add(newNode);

						newNode = new TreeNode();
						newNode.Text = LocalizedStrings.LocStr.GetLocStr(3387);
						newNode.Tag = new CurrentOption(this.tabPageConfigLibrary, LECDefinitions.ConfigurationFileType.LASER);
						treeView.Nodes.Add(newNode);

						newNode = new TreeNode();
						newNode.Text = LocalizedStrings.LocStr.GetLocStr(3386);
						newNode.Tag = new CurrentOption(this.tabPageConfigLibrary, LECDefinitions.ConfigurationFileType.OPTICS);
						treeView.Nodes.Add(newNode);

						newNode = new TreeNode();
						newNode.Text = LocalizedStrings.LocStr.GetLocStr(4352);
						newNode.Tag = new CurrentOption(this.tabPageWatchWindows, LECDefinitions.ConfigurationFileType.UNDEFINED);
						treeView.Nodes.Add(newNode);

						break;

					// These products get only the UI, Workspace and job defaults nodes, with no
					// device or library pages.
					case LECCommonLib.WinLaseProductCode.ZA_2:
					case LECCommonLib.WinLaseProductCode.FiberView_250:
					case LECCommonLib.WinLaseProductCode.FiberView_300:

						newNode = new TreeNode();
						newNode.Text = LocalizedStrings.LocStr.GetLocStr(2554);
						newNode.Tag = new CurrentOption(this.tabPageUI, LECDefinitions.ConfigurationFileType.UNDEFINED);
						treeView.Nodes.Add(newNode);
	
						newNode = new TreeNode();
						newNode.Text = LocalizedStrings.LocStr.GetLocStr(513);
						newNode.Tag = new CurrentOption(this.tabPageWorkspace, LECDefinitions.ConfigurationFileType.UNDEFINED);
						treeView.Nodes.Add(newNode);

						newNode = new TreeNode();
						newNode.Text = LocalizedStrings.LocStr.GetLocStr(1635);
						newNode.Tag = new CurrentOption(this.tabPageJobDefaults, LECDefinitions.ConfigurationFileType.UNDEFINED);
						treeView.Nodes.Add(newNode);

						break;

					// Here the laser library and watch windows nodes are left out, while Devices,
					// the optics library and job defaults stay.
					case LECCommonLib.WinLaseProductCode.Electrophoresis_100:
					case LECCommonLib.WinLaseProductCode.Electrophoresis_200:
					case LECCommonLib.WinLaseProductCode.Electrophoresis_300:

						newNode = new TreeNode();
						newNode.Text = LocalizedStrings.LocStr.GetLocStr(2554);
						newNode.Tag = new CurrentOption(this.tabPageUI, LECDefinitions.ConfigurationFileType.UNDEFINED);
						treeView.Nodes.Add(newNode);
	
						newNode = new TreeNode();
						newNode.Text = LocalizedStrings.LocStr.GetLocStr(513);
						newNode.Tag = new CurrentOption(this.tabPageWorkspace, LECDefinitions.ConfigurationFileType.UNDEFINED);
						treeView.Nodes.Add(newNode);

						newNode = new TreeNode();
						newNode.Text = LocalizedStrings.LocStr.GetLocStr(3345);
						newNode.Tag = new CurrentOption(this.tabPageDevices, LECDefinitions.ConfigurationFileType.UNDEFINED);
						treeView.Nodes.Add(newNode);

						newNode = new TreeNode();
						newNode.Text = LocalizedStrings.LocStr.GetLocStr(3386);
						newNode.Tag = new CurrentOption(this.tabPageConfigLibrary, LECDefinitions.ConfigurationFileType.OPTICS);
						treeView.Nodes.Add(newNode);
	
						newNode = new TreeNode();
						newNode.Text = LocalizedStrings.LocStr.GetLocStr(1635);
						newNode.Tag = new CurrentOption(this.tabPageJobDefaults, LECDefinitions.ConfigurationFileType.UNDEFINED);
						treeView.Nodes.Add(newNode);

						break;
				}
			}

			/// 
			/// Save the selections the User made and notify the library of the changes
			/// 
			public void ProcessChanges()
			{
				// store our settings
				this.PostProcessChanges();
				// PostProcessChanges runs before Save so that the ask-before-delete value copied
				// from configLibraryManager is persisted in the same save. The events below are
				// raised only after the save.
				Properties.Settings.Default.Save();
			
				// check and see if any changes need to be made to the parent menu form
				if(this.deviceDetectionInvalid)
				{
					// Each check raises at most one OptionsChangeEvent, tagged with the
					// LECOptionsType matching its flag, in the fixed order written here.
					LECLibrary.Instance.OptionsChangeEvent( this, new LECOptionEventArgs(LECOptionsType.DeviceDetection) );
				}

				// check and see if any changes need to be made to the parent menu form
				if(this.deviceDefaultConnectionInvalid)
				{
					LECLibrary.Instance.OptionsChangeEvent( this, new LECOptionEventArgs(LECOptionsType.DeviceDefaultConnection) );
				}
				
				// check and see if any changes need to be made to the parent menu form
				if(this.defaultDeflectionSystemInvalid)
				{
					LECLibrary.Instance.OptionsChangeEvent( this, new LECOptionEventArgs(LECOptionsType.DefaultDeflectionSystem) );
				}
				
				// check and see if any changes need to be made to the parent menu form
				if(this.defaultLaserInvalid)
				{
					LECLibrary.Instance.OptionsChangeEvent( this, new LECOptionEventArgs(LECOptionsType.DefaultLaser) );
				}
				
				// check and see if any changes need to be made to the parent menu form
				if(this.defaultMotionSystemInvalid)
				{
					LECLibrary.Instance.OptionsChangeEvent( this, new LECOptionEventArgs(LECOptionsType.DefaultMotionSystem) );
				}

				// check and see if any changes need to be made to the parent menu form
				if(this.displayUnitsInvalid)
				{
					// Display-unit changes use their own DisplayUnitsChangeEvent instead of an
					// OptionsChangeEvent.
					LECLibrary.Instance.DisplayUnitsChangeEvent( this );
				}
				
				// check and see if any changes need to be made to the parent menu form
				if(this.uiCultureInvalid)
				{
					// A culture change raises two events: the generic options event first, then
					// CultureChangeEvent.
					LECLibrary.Instance.OptionsChangeEvent( this, new LECOptionEventArgs(LECOptionsType.UICulture) );
					LECLibrary.Instance.CultureChangeEvent( this );
				}

				// check and see if any changes need to be made to the dock permissions
				if(this.dockPermissionsInvalid)
				{
					LECLibrary.Instance.OptionsChangeEvent( this, new LECOptionEventArgs(LECOptionsType.DockPermissions) );
				}
				
				// check and see if any changes need to be made to the parent menu form
				if(this.previewFlagsInvalid)
				{
					LECLibrary.Instance.OptionsChangeEvent( this, new LECOptionEventArgs(LECOptionsType.ObjPreviewFlags) );
				}
			}

			private void PostProcessChanges()
			{
				// The flag is raised whenever the config library page has been refreshed. Visiting
				// that page is therefore enough for the manager's current flag to be copied back
				// into the settings.
				if(askBeforeDeleteConfigFileFlagInvalid != false)
				{
					Properties.Settings.Default.AskBeforeDeleteConfigFiles = this.configLibraryManager.AskBeforeDeleteFlag;
					askBeforeDeleteConfigFileFlagInvalid = false;
				}
			}


			///
			/// this method manages the changing of the UI style for the selected items in the 
			/// task list. It also allows for Tag objects to be singular or grouped under another 
			/// tag parent.
			/// 
			/// this method also handles the invocation of the wizard pages
			/// 
			private void ChangeSelection()
			{
				// BeginUpdate/EndUpdate wrap the restyling so the tree repaints once. controlsutil
				// matches node Tags against selectedObjects and applies the bold/blue and
				// regular/black styles.
				treeView.BeginUpdate();
				controlsutil.SetNodesToStyleByTag(	treeView, 
													selectedObjects, 
													FontStyle.Bold, 
													FontStyle.Regular, 
													System.Drawing.Color.Blue, 
													System.Drawing.Color.Black);
				treeView.EndUpdate();

				// hook our page instance finder to the selected item
				if(selectedObjects.Count > 0 )
				{
					// Only the first entry counts. A Tag of another type falls through to the
					// blank page.
					if(selectedObjects[0] is CurrentOption)
					{
						currentOption = selectedObjects[0] as CurrentOption;
						// The matching panel refresh runs before NextPage, so the page appears
						// with current values. tabPageWatchWindows has no branch and is shown as
						// it is.
						if(currentOption.currentPage == tabPageAdministration)
						{
							this.RefreshAdministrationPanel();
						}
						else if(currentOption.currentPage == tabPageUI)
						{
							this.RefreshUIPanel();
						}
						else if(currentOption.currentPage == tabPageWorkspace)
						{
							this.RefreshWorkspacePanel();
						}
						else if(currentOption.currentPage == tabPageDevices)
						{
							this.RefreshDevicesPanel();
						}
						else if(currentOption.currentPage == tabPageConfigLibrary)
						{
							this.RefreshConfigFilePanel();
						}
						else if(currentOption.currentPage == tabPageJobDefaults)
						{
							this.RefreshJobDefaultsPanel();
						}

						this.wizardTabControl.NextPage(currentOption.currentPage);
						// Returning here skips the blank-page fallback below.
						return;
					}
				}

				// Reached when nothing has been clicked yet. currentOption keeps its previous
				// value in that case.
				this.wizardTabControl.NextPage(this.tabPageBlank);
			}

			/// ////////////////////////////////////////////////////////////////////////////
			/// ////  ADMINISTRATION SPECIFIC METHODS
			/// ////////////////////////////////////////////////////////////////////////////

			private void RefreshAdministrationPanel()
			{
			}

			/// ////////////////////////////////////////////////////////////////////////////
			/// ////  UI SPECIFIC METHODS
			/// ////////////////////////////////////////////////////////////////////////////

			private void RefreshUIPanel()
			{
				// get the culture info objects that we can use. If the
				// the current culture is already in the list of available
				// then we will have that note as selected.

				labelLanguage.Text				= LocalizedStrings.LocStr.GetLocStr(1124);
				// Every checkbox caption is localized again each time the UI page opens.
				checkBoxAskBeforeDeleteConfigFiles.Text = LocalizedStrings.LocStr.GetLocStr(3606);
				checkBoxAllowUserDocking.Text	= LocalizedStrings.LocStr.GetLocStr(3608);
				checkBoxAllowUserNestedDocking.Text = LocalizedStrings.LocStr.GetLocStr(3609);
				
				checkBoxAskBeforeConvertWLJFiles.Text = LocalizedStrings.LocStr.GetLocStr(4137);		// ask before converting .wlj files

				checkBoxAlwaysShowArrayPreview.Text = LocalizedStrings.LocStr.GetLocStr(4184);	// always show array preview list
				checkBoxAlwaysShowRadialPreview.Text = LocalizedStrings.LocStr.GetLocStr(4185);	// always show radial preview list

				checkBoxWarnOnOutOfBoundsObjects.Text = LocalizedStrings.LocStr.GetLocStr(466);	// warn about out of bounds objects

				// fill the UI list box with localized versions of all the 
				// available locales. If the culture has already been selected
				// or currently is set, then also update that pointer.

				this.comboBoxLanguages.Items.Clear();
				// Each available culture becomes one entry, after the system-default entry.
				List<CultureInfo> tempCultureInfo = LocalizedStrings.LocStr.GetAvailableCultureCollection();
				String currentCulture = LECLibrary.Instance.UICulture;


				// default culture is at top
				this.comboBoxLanguages.Items.Add(new LocalizedStrings.CultureItem(null));	// pass null to pick up the system default

				// Stays 0, the system-default entry, unless a culture's Name equals the stored
				// UICulture. If several names match, the last match wins.
				int listIndex = 0;
				foreach(CultureInfo ci in tempCultureInfo)
				{
					// Items.Add returns the new index, so the first culture lands at 1. For
					// cultures [en-US, de-DE] and a stored "de-DE", the indexes are 1 and 2, and
					// listIndex becomes 2.
					int counter = this.comboBoxLanguages.Items.Add( new LocalizedStrings.CultureItem( ci ) );
					if(ci.Name.Equals(currentCulture))
					{
						listIndex = counter;
					}
				}

				this.comboBoxLanguages.SelectedIndex = listIndex;

				// query state and display for user docking, the ask-before prompts
				// and the preview flags
				this.ManageDockChecks();
				this.ManageDontAskChecks();
				this.ManageAlwaysShowChecks();
			}

			/// <summary>
			/// Nested docking is enabled only when docking is checked. With docking off it shows
			/// unchecked, but the stored AllowUserNestedDocking setting is left unchanged, so
			/// re-checking docking brings back its earlier value.
			/// </summary>
			private void ManageDockChecks()
			{
				this.checkBoxAllowUserDocking.Checked = Properties.Settings.Default.AllowUserDocking;
				this.checkBoxAllowUserNestedDocking.Enabled = this.checkBoxAllowUserDocking.Checked ;

				if(this.checkBoxAllowUserDocking.Checked == false)
				{
					this.checkBoxAllowUserNestedDocking.Checked = false;
				}
				else
				{
					this.checkBoxAllowUserNestedDocking.Checked = Properties.Settings.Default.AllowUserNestedDocking;
				}

			}

			/// <summary>
			/// Mirrors the two ask-before settings into their checkboxes.
			/// </summary>
			private void ManageDontAskChecks()
			{
				this.checkBoxAskBeforeDeleteConfigFiles.Checked			= Properties.Settings.Default.AskBeforeDeleteConfigFiles;
				this.checkBoxAskBeforeConvertWLJFiles.Checked			= Properties.Settings.Default.AskBeforeConvertWLJFiles;
			}

			/// <summary>
			/// Mirrors the two preview settings and the out-of-bounds warning into their
			/// checkboxes.
			/// </summary>
			private void ManageAlwaysShowChecks()
			{
				this.checkBoxAlwaysShowArrayPreview.Checked				= Properties.Settings.Default.ShowArrayPreview;
				this.checkBoxAlwaysShowRadialPreview.Checked			= Properties.Settings.Default.ShowRadialPreview;

				this.checkBoxWarnOnOutOfBoundsObjects.Checked			= Properties.Settings.Default.WarnOnOutOfBoundsObjects;
			}

			/// <summary>
			/// Runs on every close of the drop-down. It writes only when the chosen culture differs
			/// from the stored one.
			/// </summary>
			private void comboBoxLanguages_DropDownClosed(object sender, EventArgs e)
			{

				String currentCulture = LECLibrary.Instance.UICulture;
				String setCulture = "";

				// Index 0 is the system-default entry, so choosing it leaves setCulture as the
				// empty string it was initialized with.
				if( (this.comboBoxLanguages.SelectedIndex > 0 ) &&
					(this.comboBoxLanguages.SelectedItem is LocalizedStrings.CultureItem) )
				{
					LocalizedStrings.CultureItem newCulture = (LocalizedStrings.CultureItem)this.comboBoxLanguages.SelectedItem;
					setCulture = newCulture.cultureInfo.Name;
				}

				// String.CompareTo returns non-zero for a null currentCulture, so a null stored
				// culture is always overwritten.
				if(setCulture.CompareTo(currentCulture) != 0)
				{
					// The culture is written to LECLibrary right away. The related events are
					// raised later, in ProcessChanges.
					LECLibrary.Instance.UICulture = setCulture;	// save the configuration setting
					this.uiCultureInvalid = true;				// and notify the user to refresh the display
				}

			}

			/// <summary>
			/// Both docking checkboxes share this handler, and the sender picks which setting is
			/// written.
			/// </summary>
			private void checkBoxAllowDocking_Click(object sender, EventArgs e)
			{
				if(sender == checkBoxAllowUserDocking)
				{
					Properties.Settings.Default.AllowUserDocking = this.checkBoxAllowUserDocking.Checked;
				}
				else if (sender == checkBoxAllowUserNestedDocking)
				{
					Properties.Settings.Default.AllowUserNestedDocking = this.checkBoxAllowUserNestedDocking.Checked;
				}

				// The flag is raised on any click of either box. ManageDockChecks then recomputes
				// the nested box. Example: unchecking docking stores false, and the nested box
				// becomes disabled and shows unchecked.
				this.dockPermissionsInvalid = true;
				this.ManageDockChecks();
			}

			/// <summary>
			/// Writes the setting at once, and the copy held by the config library manager with it,
			/// so PostProcessChanges copies back the same value.
			/// </summary>
			private void checkBoxAskBeforeDeleteConfigFiles_Click(object sender, EventArgs e)
			{
				Properties.Settings.Default.AskBeforeDeleteConfigFiles = this.checkBoxAskBeforeDeleteConfigFiles.Checked;
				this.configLibraryManager.AskBeforeDeleteFlag = this.checkBoxAskBeforeDeleteConfigFiles.Checked;
			}

			private void checkBoxAskBeforeConvertWLJFiles_Click(object sender, EventArgs e)
			{
				// This setting raises no Invalid flag, so ProcessChanges sends no event for it.
				Properties.Settings.Default.AskBeforeConvertWLJFiles = this.checkBoxAskBeforeConvertWLJFiles.Checked;
			}

			private void checkBoxAlwaysShowArrayPreview_Click(object sender, EventArgs e)
			{
				Properties.Settings.Default.ShowArrayPreview = this.checkBoxAlwaysShowArrayPreview.Checked;
				// The array and radial preview boxes share previewFlagsInvalid, which produces one
				// ObjPreviewFlags event.
				this.previewFlagsInvalid = true;
			}

			private void checkBoxAlwaysShowRadialPreview_Click(object sender, EventArgs e)
			{
				Properties.Settings.Default.ShowRadialPreview = this.checkBoxAlwaysShowRadialPreview.Checked;
				this.previewFlagsInvalid = true;
			}

			private void checkBoxWarnOnOutOfBoundsObjects_Click(object sender, EventArgs e)
			{
				// This setting raises no flag either, so it is only persisted by Save.
				Properties.Settings.Default.WarnOnOutOfBoundsObjects = this.checkBoxWarnOnOutOfBoundsObjects.Checked;
			}

			
			/// ////////////////////////////////////////////////////////////////////////////
			/// ////  WORKSPACE SPECIFIC METHODS
			/// ////////////////////////////////////////////////////////////////////////////

			private void RefreshWorkspacePanel()
			{
				// Captions and unit names are reloaded on every visit, using LECLibrary's unit
				// strings for the four unit rows.
				checkBoxDimensionFixedPoint.Text		= LocalizedStrings.LocStr.GetLocStr(4348);

				labelMM.Text							= LECLibrary.GetUnitsString(LECDefinitions.DisplayUnits.UNITS_MILLIMETERS);
				labelIN.Text							= LECLibrary.GetUnitsString(LECDefinitions.DisplayUnits.UNITS_INCHES);
				labelCM.Text							= LECLibrary.GetUnitsString(LECDefinitions.DisplayUnits.UNITS_CENTIMETERS);
				labelMIL.Text							= LECLibrary.GetUnitsString(LECDefinitions.DisplayUnits.UNITS_MILLIINCH);

				labelNudge.Text							= LocalizedStrings.LocStr.GetLocStr(4335);
				labelSuperNudge.Text					= LocalizedStrings.LocStr.GetLocStr(4342);

				// The fixed-point box and the digit combos must be filled before RefreshExamples,
				// because it reads their current state.
				this.ManageFixedPointChecks();
				this.ManageSignificantDigitComboBoxes();
				this.RefreshExamples();
				this.ManageNudge();
			}

			private void ManageFixedPointChecks()
			{
				this.checkBoxDimensionFixedPoint.Checked = NumberDisplayAttributes.Instance.DimensionFixedPoint;
			}

			private void ManageSignificantDigitComboBoxes()
			{
				// create our significant digits options
				this.comboBoxMMSignificantDigits.BeginUpdate();
				this.comboBoxMMSignificantDigits.Items.Clear();
				this.comboBoxMMSignificantDigits.Items.Add(LocalizedStrings.LocStr.GetLocStr(2941));
				this.comboBoxMMSignificantDigits.Items.Add(LocalizedStrings.LocStr.GetLocStr(2942));
				this.comboBoxMMSignificantDigits.Items.Add(LocalizedStrings.LocStr.GetLocStr(2943));
				this.comboBoxMMSignificantDigits.Items.Add(LocalizedStrings.LocStr.GetLocStr(2944));
				this.comboBoxMMSignificantDigits.Items.Add(LocalizedStrings.LocStr.GetLocStr(2945));
				this.comboBoxMMSignificantDigits.Items.Add(LocalizedStrings.LocStr.GetLocStr(2946));
				// The stored NumberDisplayAttributes index becomes the selection directly, with no
				// translation.
				this.comboBoxMMSignificantDigits.SelectedIndex = NumberDisplayAttributes.Instance.MMSignificantDigits;
				this.comboBoxMMSignificantDigits.EndUpdate();
			
				// create our significant digits options
				this.comboBoxINSignificantDigits.BeginUpdate();
				this.comboBoxINSignificantDigits.Items.Clear();
				this.comboBoxINSignificantDigits.Items.Add(LocalizedStrings.LocStr.GetLocStr(2941));
				this.comboBoxINSignificantDigits.Items.Add(LocalizedStrings.LocStr.GetLocStr(2942));
				this.comboBoxINSignificantDigits.Items.Add(LocalizedStrings.LocStr.GetLocStr(2943));
				this.comboBoxINSignificantDigits.Items.Add(LocalizedStrings.LocStr.GetLocStr(2944));
				this.comboBoxINSignificantDigits.Items.Add(LocalizedStrings.LocStr.GetLocStr(2945));
				this.comboBoxINSignificantDigits.Items.Add(LocalizedStrings.LocStr.GetLocStr(2946));
				this.comboBoxINSignificantDigits.SelectedIndex = NumberDisplayAttributes.Instance.INSignificantDigits;
				this.comboBoxINSignificantDigits.EndUpdate();

				// create our significant digits options
				this.comboBoxCMSignificantDigits.BeginUpdate();
				this.comboBoxCMSignificantDigits.Items.Clear();
				this.comboBoxCMSignificantDigits.Items.Add(LocalizedStrings.LocStr.GetLocStr(2941));
				this.comboBoxCMSignificantDigits.Items.Add(LocalizedStrings.LocStr.GetLocStr(2942));
				this.comboBoxCMSignificantDigits.Items.Add(LocalizedStrings.LocStr.GetLocStr(2943));
				this.comboBoxCMSignificantDigits.Items.Add(LocalizedStrings.LocStr.GetLocStr(2944));
				this.comboBoxCMSignificantDigits.Items.Add(LocalizedStrings.LocStr.GetLocStr(2945));
				this.comboBoxCMSignificantDigits.Items.Add(LocalizedStrings.LocStr.GetLocStr(2946));
				this.comboBoxCMSignificantDigits.SelectedIndex = NumberDisplayAttributes.Instance.CMSignificantDigits;
				this.comboBoxCMSignificantDigits.EndUpdate();

				// create our significant digits options
				this.comboBoxMILSignificantDigits.BeginUpdate();
				this.comboBoxMILSignificantDigits.Items.Clear();
				this.comboBoxMILSignificantDigits.Items.Add(LocalizedStrings.LocStr.GetLocStr(2941));
				this.comboBoxMILSignificantDigits.Items.Add(LocalizedStrings.LocStr.GetLocStr(2942));
				this.comboBoxMILSignificantDigits.Items.Add(LocalizedStrings.LocStr.GetLocStr(2943));
				this.comboBoxMILSignificantDigits.Items.Add(LocalizedStrings.LocStr.GetLocStr(2944));
				this.comboBoxMILSignificantDigits.Items.Add(LocalizedStrings.LocStr.GetLocStr(2945));
				this.comboBoxMILSignificantDigits.Items.Add(LocalizedStrings.LocStr.GetLocStr(2946));
				this.comboBoxMILSignificantDigits.SelectedIndex = NumberDisplayAttributes.Instance.MILSignificantDigits;
				this.comboBoxMILSignificantDigits.EndUpdate();
			}

			private void RefreshExamples()
			{
				// Formats the two sample values, 1.0 and 1.12345, using the combo selections and
				// checkbox on screen rather than the stored attributes. The preview therefore
				// follows the UI even before a value is saved.
				this.labelMMExample.Text	= UnitsConverter.FormatString(1.0,	this.comboBoxMMSignificantDigits.SelectedIndex, this.checkBoxDimensionFixedPoint.Checked );
				this.labelMMExample2.Text	= UnitsConverter.FormatString(1.12345,	this.comboBoxMMSignificantDigits.SelectedIndex, this.checkBoxDimensionFixedPoint.Checked );
				this.labelINExample.Text	= UnitsConverter.FormatString(1.0,	this.comboBoxINSignificantDigits.SelectedIndex, this.checkBoxDimensionFixedPoint.Checked );
				this.labelINExample2.Text	= UnitsConverter.FormatString(1.12345,	this.comboBoxINSignificantDigits.SelectedIndex, this.checkBoxDimensionFixedPoint.Checked );
				this.labelCMExample.Text	= UnitsConverter.FormatString(1.0,	this.comboBoxCMSignificantDigits.SelectedIndex, this.checkBoxDimensionFixedPoint.Checked );
				this.labelCMExample2.Text	= UnitsConverter.FormatString(1.12345,	this.comboBoxCMSignificantDigits.SelectedIndex, this.checkBoxDimensionFixedPoint.Checked );
				this.labelMILExample.Text	= UnitsConverter.FormatString(1.0,	this.comboBoxMILSignificantDigits.SelectedIndex, this.checkBoxDimensionFixedPoint.Checked );
				this.labelMILExample2.Text	= UnitsConverter.FormatString(1.12345,	this.comboBoxMILSignificantDigits.SelectedIndex, this.checkBoxDimensionFixedPoint.Checked );
			}

			private void ManageNudge()
			{
				// NudgeOffset is stored in world units. It is converted to display units and
				// formatted before it is placed in the spinner's text.
				this.numericUpDownNudge.Text			= UnitsConverter.FormatDimension( UnitsConverter.WorldToDisplay( Properties.Settings.Default.NudgeOffset ) );
				// A SuperNudge outside the spinner's 2 to 100 range makes NumericUpDown.Value
				// throw.
				this.numericUpDownSuperNudge.Value		= (decimal)Properties.Settings.Default.SuperNudge;
				


				// Example for the multiplier label: with nudge text "0.100" and unit "mm" it reads
				// "x 0.100  mm".
				this.labelNudgeUnits.Text	= LECLibrary.GetUnitsString( LECLibrary.Instance.CurrentUnits );
				this.labelSuperNudgeUnits.Text = "x " + this.numericUpDownNudge.Text  + "  " + this.labelNudgeUnits.Text;
			}


			/// <summary>
			/// All four digit combos share this handler. The sender decides which
			/// NumberDisplayAttributes field takes the selected index.
			/// </summary>
			private void significantDigits_DropDownClosed(object sender, EventArgs e)
			{
				if(sender == this.comboBoxMMSignificantDigits)
				{
					NumberDisplayAttributes.Instance.MMSignificantDigits = this.comboBoxMMSignificantDigits.SelectedIndex;
				}
				else if(sender == this.comboBoxINSignificantDigits)
				{
					NumberDisplayAttributes.Instance.INSignificantDigits = this.comboBoxINSignificantDigits.SelectedIndex;
				}
				else if(sender == this.comboBoxCMSignificantDigits)
				{
					NumberDisplayAttributes.Instance.CMSignificantDigits = this.comboBoxCMSignificantDigits.SelectedIndex;
				}
				else if(sender == this.comboBoxMILSignificantDigits)
				{
					NumberDisplayAttributes.Instance.MILSignificantDigits = this.comboBoxMILSignificantDigits.SelectedIndex;
				}

				this.RefreshExamples();
				// Raised on every close, even when the same entry is picked again.
				this.displayUnitsInvalid = true;
			}

			private void checkBoxFixedPoint_Click(object sender, EventArgs e)
			{
				if(sender == this.checkBoxDimensionFixedPoint)
				{
					// Only the fixed-point box is wired here, and the sender check keeps it that
					// way if more controls share the handler.
					NumberDisplayAttributes.Instance.DimensionFixedPoint = this.checkBoxDimensionFixedPoint.Checked;
				}

				this.RefreshExamples();
				this.displayUnitsInvalid = true;
			}

			private void numericUpDownSuperNudge_ValueChanged(object sender, EventArgs e)
			{
				// The cast drops any fraction. The spinner has no decimal places, so the value is
				// already whole.
				Properties.Settings.Default.SuperNudge = (int)this.numericUpDownSuperNudge.Value;
			}

			private void numericUpDownNudge_ValueChanged(object sender, EventArgs e)
			{
				// The multiplier label is rebuilt using the spinner's DecimalPlaces (3), so 0.1
				// shows as "0.100". The value is then converted from display units back to world
				// units, the reverse of ManageNudge.
				this.labelSuperNudgeUnits.Text = "x " + this.numericUpDownNudge.Value.ToString( "F" + this.numericUpDownNudge.DecimalPlaces )  + "  " + this.labelNudgeUnits.Text;
				Properties.Settings.Default.NudgeOffset = UnitsConverter.DisplayToWorld( Convert.ToDouble( this.numericUpDownNudge.Value ) );
			}

			/// ////////////////////////////////////////////////////////////////////////////
			/// ////  DEVICE DETECTION SPECIFIC METHODS
			/// ////////////////////////////////////////////////////////////////////////////

			private void RefreshDevicesPanel()
			{
				// Also called from the constructor, so every caption and list here must work
				// before the page is first shown.
				labelDeviceMode.Text				 = CalriNo.LocalizedStrings.LocStr.GetLocStr(3246);
				labelSearchMode.Text				 = CalriNo.LocalizedStrings.LocStr.GetLocStr(3245);
				labelDeviceDescription.Text			 = CalriNo.LocalizedStrings.LocStr.GetLocStr(3247);

				//////////////////////////////////////////////
				// fill in the visible device detection flag data.
				//
				this.comboBoxVisibleDevices.Items.Clear();
				// The four entries fill indexes 0 to 3, and the flag mappings below depend on that
				// order.
				this.comboBoxVisibleDevices.Items.Add(CalriNo.LocalizedStrings.LocStr.GetLocStr(3229));
				this.comboBoxVisibleDevices.Items.Add(CalriNo.LocalizedStrings.LocStr.GetLocStr(3225));
				this.comboBoxVisibleDevices.Items.Add(CalriNo.LocalizedStrings.LocStr.GetLocStr(3226));
				this.comboBoxVisibleDevices.Items.Add(CalriNo.LocalizedStrings.LocStr.GetLocStr(3754));

				// based on the product class, query the mark state flags
				LECCommonLib.WinLaseProductCode productCode = LECLibrary.ProductCode;
				switch(productCode)
				{
					case LECCommonLib.WinLaseProductCode.WinLase_3D:
					case LECCommonLib.WinLaseProductCode.WinLase_F_Theta:
					case LECCommonLib.WinLaseProductCode.WinLase_GV:
					case LECCommonLib.WinLaseProductCode.WinLase_Radial:
					case LECCommonLib.WinLaseProductCode.WinLase_Evolution:
					default:
						// Maps the stored flag to an entry: 1 to index 1, 2 to index 2, 4 to index
						// 3, and any other value to index 0. The default label shares this branch,
						// so unlisted products are handled like the WinLase ones.
						if( Properties.Settings.Default.VisibleBroadcastDeviceFlags == 1 )
						{
							this.comboBoxVisibleDevices.SelectedIndex = 1;
						}
						else if( Properties.Settings.Default.VisibleBroadcastDeviceFlags == 2 )
						{
							this.comboBoxVisibleDevices.SelectedIndex = 2;
						}
						else if( Properties.Settings.Default.VisibleBroadcastDeviceFlags == 4 )
						{
							this.comboBoxVisibleDevices.SelectedIndex = 3;
						}
						else
						{
							this.comboBoxVisibleDevices.SelectedIndex = 0;
						}
						this.comboBoxVisibleDevices.Enabled = true;
						break;

					// For these products the selection is fixed at entry 1 and the combo is
					// disabled.
					case LECCommonLib.WinLaseProductCode.ZA_2:
					case LECCommonLib.WinLaseProductCode.FiberView_250:
					case LECCommonLib.WinLaseProductCode.FiberView_300:
					case LECCommonLib.WinLaseProductCode.Electrophoresis_100:
					case LECCommonLib.WinLaseProductCode.Electrophoresis_200:
					case LECCommonLib.WinLaseProductCode.Electrophoresis_300:
						this.comboBoxVisibleDevices.SelectedIndex = 1;
						this.comboBoxVisibleDevices.Enabled = false;
						break;
				}


				//////////////////////////////////////////////
				// fill in the exclusive device detection flag data.
				//
				this.comboBoxExclusiveDevice.Items.Clear();

				// if we have never made a selection, then show the placeholder entry,
				// otherwise show the stored device name
				if( Properties.Settings.Default.ExclusiveDeviceName.Equals(String.Empty) )
				{
					this.comboBoxExclusiveDevice.Items.Add(LocalizedStrings.LocStr.GetLocStr(3910));
				}
				else
				{
					this.comboBoxExclusiveDevice.Items.Add(Properties.Settings.Default.ExclusiveDeviceName);
				}
				this.comboBoxExclusiveDevice.SelectedIndex = 0;


				//////////////////////////////////////////////
				// fill in the default connection mode data
				//
				this.comboBoxConnectionMode.Items.Clear();
				this.comboBoxConnectionMode.Items.Add(LocalizedStrings.LocStr.GetLocStr(3230));
				this.comboBoxConnectionMode.Items.Add(LocalizedStrings.LocStr.GetLocStr(3757));
				this.comboBoxConnectionMode.Items.Add(LocalizedStrings.LocStr.GetLocStr(3231));
				// The stored mode must lie in 0 to 2. Setting SelectedIndex raises
				// SelectedIndexChanged, which runs comboBoxConnectionMode_DropDownClosed and
				// therefore also updates visibility.
				this.comboBoxConnectionMode.SelectedIndex = Properties.Settings.Default.DefaultConnectionMode;
				// Whether the mode may be changed is decided by LECDetectionManager, not by this
				// control.
				this.comboBoxConnectionMode.Enabled = LECDetectionManager.Instance.AllowConnectionModeChange;


				//////////////////////////////////////////////
				// fill in the default connection device
				//
				this.comboBoxDeviceList.Items.Clear();
				// As with the exclusive device, the combo shows one item, a placeholder or the
				// stored name, until it is opened.
				if(Properties.Settings.Default.DefaultMarkExecutionDeviceName.Equals(String.Empty))
				{
					this.comboBoxDeviceList.Items.Add(LocalizedStrings.LocStr.GetLocStr(2071));
				}
				else
				{
					this.comboBoxDeviceList.Items.Add(Properties.Settings.Default.DefaultMarkExecutionDeviceName);	// name property string
				}
				this.comboBoxDeviceList.SelectedIndex = 0;
				// Hides or shows the explicit-device controls to match the connection mode just
				// loaded.
				this.ManageDisplayModeOptions();
			}

			private void comboBoxVisibleDevices_DropDownClosed(object sender, EventArgs e)
			{
				if( Properties.Settings.Default.VisibleBroadcastDeviceFlags != this.comboBoxVisibleDevices.SelectedIndex )
				{
					this.deviceDetectionInvalid = true;

					// Maps a list index to the stored flag: 0 to 7, 1 to 1, 2 to 2, 3 to 4. This
					// reverses the mapping in RefreshDevicesPanel for indexes 1 to 3, while index
					// 0 stores 7.
					int newFlag = 0;
					switch(this.comboBoxVisibleDevices.SelectedIndex)
					{
						case 0:
							newFlag = 7;
							break;
						case 1:
							newFlag = 1;
							break;
						case 2:
							newFlag = 2;
							break;
						case 3:
							newFlag = 4;
							break;
						case 4:
							newFlag = 3;
							break;
					}

					Properties.Settings.Default.VisibleBroadcastDeviceFlags = newFlag;

				}
			}

			/// <summary>
			/// The designer wires this handler to SelectedIndexChanged, so it runs on programmatic
			/// index changes as well as user picks.
			/// </summary>
			private void comboBoxConnectionMode_DropDownClosed(object sender, EventArgs e)
			{
				// Visibility is updated before the comparison, so it follows the index even when
				// the stored mode is unchanged.
				this.ManageDisplayModeOptions();

				if( Properties.Settings.Default.DefaultConnectionMode != this.comboBoxConnectionMode.SelectedIndex )
				{
					this.deviceDefaultConnectionInvalid = true;
					Properties.Settings.Default.DefaultConnectionMode = this.comboBoxConnectionMode.SelectedIndex ;
				}

			}

			private void comboBoxDeviceList_DropDown(object sender, EventArgs e)
			{
				// The list is rebuilt from LECDetectionManager's current devices each time it
				// opens. The placeholder or stored name shown before is dropped.
				this.comboBoxDeviceList.Items.Clear();

				// start by updating the device list, just in case anything changed dynamically
				BaseDetectedDevice[] deviceList =  LECDetectionManager.Instance.DeviceListArray;
				foreach(BaseDetectedDevice device in deviceList)
				{
					this.comboBoxDeviceList.Items.Add(device.FriendlyName);
				}
			}

			private void comboBoxDeviceList_DropDownClosed(object sender, EventArgs e)
			{
				// SelectedItem is null when the user closes without picking, which keeps the
				// stored name. The visible Text, a device FriendlyName, is what gets stored.
				if(this.comboBoxDeviceList.SelectedItem != null)
				{
					Properties.Settings.Default.DefaultMarkExecutionDeviceName = this.comboBoxDeviceList.Text;
				}
			}

			private void comboBoxExclusiveDevice_DropDown(object sender, EventArgs e)
			{
				this.comboBoxExclusiveDevice.Items.Clear();
				// The placeholder is put back at index 0, so device names start at index 1. That
				// lets the close handler treat index 0 as "no exclusive device".
				this.comboBoxExclusiveDevice.Items.Add( LocalizedStrings.LocStr.GetLocStr(3910) );

				// start by updating the device list, just in case anything changed dynamically
				BaseDetectedDevice[] deviceList =  LECDetectionManager.Instance.DeviceListArray;
				foreach(BaseDetectedDevice device in deviceList)
				{
					this.comboBoxExclusiveDevice.Items.Add(device.FriendlyName);
				}

			}

			private void comboBoxExclusiveDevice_DropDownClosed(object sender, EventArgs e)
			{
				if(this.comboBoxExclusiveDevice.SelectedItem != null)
				{
					// if the first element is selected, then clear our exclusive device name
					// otherwise, store the drop down selection in the config
					if(this.comboBoxExclusiveDevice.SelectedIndex == 0)
					{
						Properties.Settings.Default.ExclusiveDeviceName = String.Empty;
					}
					else
					{
						Properties.Settings.Default.ExclusiveDeviceName = this.comboBoxExclusiveDevice.Text;
					}
				}
			}

			private void ManageDisplayModeOptions()
			{
				// Modes 0 and 1 hide the device identifier controls and mode 2 shows them. Any
				// other index, such as -1, leaves visibility as it was.
				switch(this.comboBoxConnectionMode.SelectedIndex)
				{
					case 0:		// laser interface
					case 1:		// motion interface
						this.labelDeviceDescription.Visible = false;
						this.comboBoxDeviceList.Visible = false;
						break;
					case 2:		// explicit interface
						this.labelDeviceDescription.Visible = true;
						this.comboBoxDeviceList.Visible = true;
						break;
				}
			}


			/// ////////////////////////////////////////////////////////////////////////////
			/// ////  CONFIGURATION FILE SPECIFIC METHODS
			/// ////////////////////////////////////////////////////////////////////////////

			private void RefreshConfigFilePanel()
			{
				// Runs for both library nodes, which share this page. currentOption.configFileType
				// picks the library.
				labelDefault.Text = LocalizedStrings.LocStr.GetLocStr(229);

				this.configLibraryManager.LocalizeStrings();
				// Pushes the stored ask-before-delete flag into the manager and raises the flag.
				// This way PostProcessChanges later copies back whatever the manager holds,
				// including changes made on this page.
				this.configLibraryManager.AskBeforeDeleteFlag = Properties.Settings.Default.AskBeforeDeleteConfigFiles;
				this.askBeforeDeleteConfigFileFlagInvalid = true;

				if(this.currentOption.configFileType == LECDefinitions.ConfigurationFileType.OPTICS)
				{
					this.RefreshLensConfigPanel();
				}
				else if(this.currentOption.configFileType == LECDefinitions.ConfigurationFileType.LASER)
				{
					this.RefreshLaserConfigPanel();
				}
				else if(this.currentOption.configFileType == LECDefinitions.ConfigurationFileType.MOTION)
				{
					this.RefreshMotionConfigPanel();
				}
			}

			
			private void RefreshLaserConfigPanel()
			{
				// The manager's type is switched first, then the read-only text box shows the
				// current default's DisplayName. If no default exists, the text box keeps its old
				// text.
				this.configLibraryManager.ConfigurationType = LECDefinitions.ConfigurationFileType.LASER; 
				if(LECLibrary.Instance.DefaultLaser != null)
				{
					this.textBoxDefaultConfigName.Text = LECLibrary.Instance.DefaultLaser.DisplayName;
				}
			}

			private void RefreshLensConfigPanel()
			{
				// Same pattern for lens/deflection configs, using LECLibrary's
				// DefaultDeflectionSystem.
				this.configLibraryManager.ConfigurationType = LECDefinitions.ConfigurationFileType.OPTICS; 
				if(LECLibrary.Instance.DefaultDeflectionSystem != null)
				{
					this.textBoxDefaultConfigName.Text = LECLibrary.Instance.DefaultDeflectionSystem.DisplayName;
				}
			}

			private void RefreshMotionConfigPanel()
			{
				// Same pattern for motion configs, using LECLibrary's DefaultMotion.
				this.configLibraryManager.ConfigurationType = LECDefinitions.ConfigurationFileType.MOTION; 
				if(LECLibrary.Instance.DefaultMotion != null)
				{
					this.textBoxDefaultConfigName.Text = LECLibrary.Instance.DefaultMotion.DisplayName;
				}
			}

			private void configLibraryManager_SelectionChanged(object sender, TreeViewEventArgs e)
			{
				// A null event or node disables Set As Default. A node whose Tag is not a
				// BaseConfiguration enables the button but leaves the other buttons unchanged.
				if( (e != null) && (e.Node != null) )
				{
					buttonDefault.Enabled = true;
					if( (e.Node.Tag != null) &&	(e.Node.Tag is BaseConfiguration) )
					{
						BaseConfiguration config = e.Node.Tag as BaseConfiguration;
                        // A config counts as the default when its DisplayName equals the text box.
                        // Two configs sharing a display name are therefore both treated as
                        // default.
                        Boolean isDefault = config.DisplayName.Equals(this.textBoxDefaultConfigName.Text);

                        buttonDefault.Enabled = !isDefault;							// default configs cannot be set to default
						// Copy and Export follow Cloneable. Remove needs the config to be neither
						// locked nor the default.
						this.configLibraryManager.CopyButtonEnabled = config.Cloneable;		// default loads cannot be copied
						this.configLibraryManager.ExportButtonEnabled = config.Cloneable;	// default loads cannot be exported
						this.configLibraryManager.RemoveButtonEnabled = (!config.Locked) && (!isDefault);	// neither default configs nor in use configs can be removed
  
						// Stored on the clicked node's CurrentOption, which buttonDefault_Click
						// and SelectionEdited read.
						this.currentOption.baseConfig = config;
					}
				}
				else
				{
					buttonDefault.Enabled = false;
				}
			}

			private void configLibraryManager_SelectionEdited(object sender, BaseConfiguration originalConfig, BaseConfiguration newConfig)
			{
				// The Invalid flag raised depends on the edited config's runtime type, whichever
				// config was edited.
				if(newConfig is LaserConfig)
				{
					this.defaultLaserInvalid = true;
				}
				else if(newConfig is LensConfig)
				{
					this.defaultDeflectionSystemInvalid = true;
				}
				else if(newConfig is MotionConfig)
				{
					this.defaultMotionSystemInvalid = true;
				}

				if( originalConfig.DisplayName.Equals( this.currentOption.baseConfig.DisplayName ) )
				{
					this.textBoxDefaultConfigName.Text = newConfig.DisplayName;
					this.configLibraryManager.RemoveButtonEnabled = false;
				}
				
			}
	
			private void buttonDefault_Click(object sender, EventArgs e)
			{
				// Does nothing until a config has been selected on this page.
				if( this.currentOption.baseConfig != null )
				{
					this.textBoxDefaultConfigName.Text = this.currentOption.baseConfig.DisplayName;
					// The new default cannot be removed, which matches the rule in
					// SelectionChanged.
					this.configLibraryManager.RemoveButtonEnabled = false;
						
					// The page's file type and the config's runtime type must both match before a
					// LECLibrary default is replaced and its Invalid flag raised.
					switch(currentOption.configFileType)
					{
						case LECDefinitions.ConfigurationFileType.OPTICS:
							if(this.currentOption.baseConfig is LensConfig)
							{
								LECLibrary.Instance.DefaultDeflectionSystem = this.currentOption.baseConfig as LensConfig;
								this.defaultDeflectionSystemInvalid = true;
							}
							break;
						case LECDefinitions.ConfigurationFileType.LASER:
							if(this.currentOption.baseConfig is LaserConfig)
							{
								LECLibrary.Instance.DefaultLaser = this.currentOption.baseConfig as LaserConfig;
								this.defaultLaserInvalid = true;
							}
							break;	
						case LECDefinitions.ConfigurationFileType.MOTION:
							if(this.currentOption.baseConfig is MotionConfig)
							{
								LECLibrary.Instance.DefaultMotion = this.currentOption.baseConfig as MotionConfig;
								this.defaultMotionSystemInvalid = true;
							}
							break;
					}
				} 
			}


			/// ////////////////////////////////////////////////////////////////////////////
			/// ////  WATCH WINDOWS SPECIFIC METHODS
			/// ////////////////////////////////////////////////////////////////////////////

			private void RefreshWatchWindowsPanel()
			{
			}

			/// ////////////////////////////////////////////////////////////////////////////
			/// ////  JOB DEFAULTS SPECIFIC METHODS
			/// ////////////////////////////////////////////////////////////////////////////

			private void RefreshJobDefaultsPanel()
			{
				// Localizes the job defaults manager's own strings, then calls BrowseDefaultJob on
				// each visit.
				this.jobDefaultsManager.LocalizeStrings();
				this.jobDefaultsManager.BrowseDefaultJob(); 
			}


			/// 
			/// Release our resources HERE instead of in the PARENT's OnClosed() method
			///
			private void ParentForm_FormClosing(object sender, FormClosingEventArgs e)
			{
				// Releases resources while the form closes. A later Dispose finds
				// resourcesReleased set and skips the work.
				this.ReleaseResources();
			}

			///
			///	W A R N I N G  W A R N I N G  W A R N I N G  W A R N I N G  W A R N I N G  W A R N I N G  W A R N I N G  W A R N I N G  W A R N I N G  W A R N I N G  
			///	  B E F O R E  S E L E C T   
			///	  This function cancels the propogation of the "before select" command from the 
			///	  mouse control. This prevents the node selection from taking effect, so that a user must 
			///	  click a second time to set the node selection.
			///
			private void treeView_BeforeSelect(object sender, TreeViewCancelEventArgs e)
			{
				// Cancels every selection change, from mouse or keyboard. Keyboard navigation
				// therefore never switches pages, since only the mouse handlers call
				// ChangeSelection.
				e.Cancel = true;
			}
	
			///
			///	M O U S E   D O W N
			///	Once the user clicks on the item, save the click
			///	information to build the current selection. Since the 
			///	click could be upon any object within the control, we 
			///	need to get the node at the mouse location and use that
			///	as our selection and deal with it from there.
			/// 
			private void treeView_MouseDown(object sender, MouseEventArgs e)
			{
				// Finds the node under the pointer. A click on empty tree space returns without
				// touching selectedObjects.
				TreeNode testNode = treeView.GetNodeAt(e.Location);

				if(testNode == null)
					return;

				// if we are putting a new item on the list, then clear the slate
				if(selectedObjects.Contains(testNode.Tag) == false)
				{
					selectedObjects.Clear();
					selectedObjects.Add(testNode.Tag);
				}
			}

			///
			///	M O U S E   U P
			///	User has released the mouse button. Take that "click" event and 
			///	change the item selection to match what the user desired.
			/// 
			private void treeView_MouseUp(object sender, MouseEventArgs e)
			{
				// Runs on every mouse-up, whatever the button. After a click on empty space,
				// MouseDown left the list as it was, so the previous page is refreshed and shown
				// again.
				this.ChangeSelection();
			}

			#region Component Designer generated code

			/// <summary>
			/// Designer-built layout: the tree in the fixed left panel and eight pages in the tab
			/// control. It also wires each handler, including SelectedIndexChanged on the
			/// connection-mode combo and the two configLibraryManager events.
			/// </summary>
			private void InitializeComponent()
			{
				this.labelDefault = new System.Windows.Forms.Label();
				this.splitContainer = new System.Windows.Forms.SplitContainer();
				this.treeView = new System.Windows.Forms.TreeView();
				this.wizardTabControl = new WizardTabControl();
				this.tabPageBlank = new System.Windows.Forms.TabPage();
				this.tabPageConfigLibrary = new System.Windows.Forms.TabPage();
				this.panel2 = new System.Windows.Forms.Panel();
				this.configLibraryManager = new ConfigLibraryManager();
				this.panel1 = new System.Windows.Forms.Panel();
				this.labelSystemDefault = new System.Windows.Forms.Label();
				this.textBoxDefaultConfigName = new System.Windows.Forms.TextBox();
				this.buttonDefault = new System.Windows.Forms.Button();
				this.tabPageJobDefaults = new System.Windows.Forms.TabPage();
				this.jobDefaultsManager = new JobDefaultsManager();
				this.tabPageUI = new System.Windows.Forms.TabPage();
				this.checkBoxWarnOnOutOfBoundsObjects = new System.Windows.Forms.CheckBox();
				this.checkBoxAlwaysShowRadialPreview = new System.Windows.Forms.CheckBox();
				this.checkBoxAlwaysShowArrayPreview = new System.Windows.Forms.CheckBox();
				this.checkBoxAskBeforeConvertWLJFiles = new System.Windows.Forms.CheckBox();
				this.labelLanguage = new System.Windows.Forms.Label();
				this.checkBoxAskBeforeDeleteConfigFiles = new System.Windows.Forms.CheckBox();
				this.comboBoxLanguages = new System.Windows.Forms.ComboBox();
				this.checkBoxAllowUserNestedDocking = new System.Windows.Forms.CheckBox();
				this.checkBoxAllowUserDocking = new System.Windows.Forms.CheckBox();
				this.tabPageDevices = new System.Windows.Forms.TabPage();
				this.label1 = new System.Windows.Forms.Label();
				this.comboBoxExclusiveDevice = new System.Windows.Forms.ComboBox();
				this.comboBoxDeviceList = new System.Windows.Forms.ComboBox();
				this.comboBoxVisibleDevices = new System.Windows.Forms.ComboBox();
				this.comboBoxConnectionMode = new System.Windows.Forms.ComboBox();
				this.labelDeviceMode = new System.Windows.Forms.Label();
				this.labelSearchMode = new System.Windows.Forms.Label();
				this.labelDeviceDescription = new System.Windows.Forms.Label();
				this.tabPageWorkspace = new System.Windows.Forms.TabPage();
				this.numericUpDownNudge = new System.Windows.Forms.NumericUpDown();
				this.numericUpDownSuperNudge = new System.Windows.Forms.NumericUpDown();
				this.labelSuperNudgeUnits = new System.Windows.Forms.Label();
				this.labelNudgeUnits = new System.Windows.Forms.Label();
				this.labelSuperNudge = new System.Windows.Forms.Label();
				this.labelNudge = new System.Windows.Forms.Label();
				this.labelResolutionTitle = new System.Windows.Forms.Label();
				this.label2 = new System.Windows.Forms.Label();
				this.labelExample = new System.Windows.Forms.Label();
				this.labelMILExample2 = new System.Windows.Forms.Label();
				this.labelCMExample2 = new System.Windows.Forms.Label();
				this.labelINExample2 = new System.Windows.Forms.Label();
				this.labelMMExample2 = new System.Windows.Forms.Label();
				this.labelMIL = new System.Windows.Forms.Label();
				this.labelCM = new System.Windows.Forms.Label();
				this.labelIN = new System.Windows.Forms.Label();
				this.labelMM = new System.Windows.Forms.Label();
				this.labelMILExample = new System.Windows.Forms.Label();
				this.labelCMExample = new System.Windows.Forms.Label();
				this.labelINExample = new System.Windows.Forms.Label();
				this.labelMMExample = new System.Windows.Forms.Label();
				this.comboBoxMILSignificantDigits = new System.Windows.Forms.ComboBox();
				this.checkBoxDimensionFixedPoint = new System.Windows.Forms.CheckBox();
				this.comboBoxINSignificantDigits = new System.Windows.Forms.ComboBox();
				this.comboBoxCMSignificantDigits = new System.Windows.Forms.ComboBox();
				this.comboBoxMMSignificantDigits = new System.Windows.Forms.ComboBox();
				this.tabPageAdministration = new System.Windows.Forms.TabPage();
				this.tabPageWatchWindows = new System.Windows.Forms.TabPage();
				this.splitContainer.Panel1.SuspendLayout();
				this.splitContainer.Panel2.SuspendLayout();
				this.splitContainer.SuspendLayout();
				this.wizardTabControl.SuspendLayout();
				this.tabPageConfigLibrary.SuspendLayout();
				this.panel2.SuspendLayout();
				this.panel1.SuspendLayout();
				this.tabPageJobDefaults.SuspendLayout();
				this.tabPageUI.SuspendLayout();
				this.tabPageDevices.SuspendLayout();
				this.tabPageWorkspace.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)(this.numericUpDownNudge)).BeginInit();
				((System.ComponentModel.ISupportInitialize)(this.numericUpDownSuperNudge)).BeginInit();
				this.SuspendLayout();
				// 
				// labelDefault
				// 
				this.labelDefault.AutoSize = true;
				this.labelDefault.Location = new System.Drawing.Point(9, 0);
				this.labelDefault.Name = "labelDefault";
				this.labelDefault.Size = new System.Drawing.Size(41, 13);
				this.labelDefault.TabIndex = 26;
				this.labelDefault.Text = "Default";
				// 
				// splitContainer
				// 
				this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
				this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
				this.splitContainer.IsSplitterFixed = true;
				this.splitContainer.Location = new System.Drawing.Point(10, 10);
				this.splitContainer.Name = "splitContainer";
				this.splitContainer.Panel1.Controls.Add(this.treeView);
				this.splitContainer.Panel1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 2);
				this.splitContainer.Panel2.Controls.Add(this.wizardTabControl);
				this.splitContainer.Size = new System.Drawing.Size(574, 287);
				this.splitContainer.SplitterDistance = 175;
				this.splitContainer.SplitterWidth = 10;
				this.splitContainer.TabIndex = 21;
				// 
				// treeView
				// 
				this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
				this.treeView.HideSelection = false;
				this.treeView.Location = new System.Drawing.Point(0, 0);
				this.treeView.Name = "treeView";
				this.treeView.ShowRootLines = false;
				this.treeView.Size = new System.Drawing.Size(175, 285);
				this.treeView.TabIndex = 13;
				this.treeView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeView_MouseUp);
				this.treeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeView_MouseDown);
				this.treeView.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView_BeforeSelect);
				// 
				// wizardTabControl
				// 
				this.wizardTabControl.Controls.Add(this.tabPageBlank);
				this.wizardTabControl.Controls.Add(this.tabPageConfigLibrary);
				this.wizardTabControl.Controls.Add(this.tabPageJobDefaults);
				this.wizardTabControl.Controls.Add(this.tabPageUI);
				this.wizardTabControl.Controls.Add(this.tabPageDevices);
				this.wizardTabControl.Controls.Add(this.tabPageWorkspace);
				this.wizardTabControl.Controls.Add(this.tabPageAdministration);
				this.wizardTabControl.Controls.Add(this.tabPageWatchWindows);
				this.wizardTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
				this.wizardTabControl.ItemSize = new System.Drawing.Size(79, 12);
				this.wizardTabControl.Location = new System.Drawing.Point(0, 0);
				this.wizardTabControl.Margin = new System.Windows.Forms.Padding(0);
				this.wizardTabControl.Name = "wizardTabControl";
				this.wizardTabControl.Padding = new System.Drawing.Point(6, 0);
				this.wizardTabControl.SelectedIndex = 0;
				this.wizardTabControl.Size = new System.Drawing.Size(389, 287);
				this.wizardTabControl.TabIndex = 0;
				// 
				// tabPageBlank
				// 
				this.tabPageBlank.BackColor = System.Drawing.SystemColors.Control;
				this.tabPageBlank.Location = new System.Drawing.Point(4, 16);
				this.tabPageBlank.Name = "tabPageBlank";
				this.tabPageBlank.Padding = new System.Windows.Forms.Padding(0, 10, 0, 2);
				this.tabPageBlank.Size = new System.Drawing.Size(381, 267);
				this.tabPageBlank.TabIndex = 4;
				this.tabPageBlank.Text = "tabPageBlank";
				// 
				// tabPageConfigLibrary
				// 
				this.tabPageConfigLibrary.BackColor = System.Drawing.SystemColors.Control;
				this.tabPageConfigLibrary.Controls.Add(this.panel2);
				this.tabPageConfigLibrary.Controls.Add(this.panel1);
				this.tabPageConfigLibrary.Location = new System.Drawing.Point(4, 16);
				this.tabPageConfigLibrary.Name = "tabPageConfigLibrary";
				this.tabPageConfigLibrary.Padding = new System.Windows.Forms.Padding(0, 0, 0, 2);
				this.tabPageConfigLibrary.Size = new System.Drawing.Size(381, 267);
				this.tabPageConfigLibrary.TabIndex = 0;
				this.tabPageConfigLibrary.Text = "tabPageConfigLibrary";
				// 
				// panel2
				// 
				this.panel2.Controls.Add(this.configLibraryManager);
				this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
				this.panel2.Location = new System.Drawing.Point(0, 0);
				this.panel2.Name = "panel2";
				this.panel2.Size = new System.Drawing.Size(381, 196);
				this.panel2.TabIndex = 4;
				// 
				// configLibraryManager
				// 
				this.configLibraryManager.AskBeforeDeleteFlag = true;
				this.configLibraryManager.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
				this.configLibraryManager.Dock = System.Windows.Forms.DockStyle.Fill;
				this.configLibraryManager.Location = new System.Drawing.Point(0, 0);
				this.configLibraryManager.Name = "configLibraryManager";
				this.configLibraryManager.Size = new System.Drawing.Size(381, 196);
				this.configLibraryManager.TabIndex = 2;
				this.configLibraryManager.SelectionChanged += new ConfigLibraryManager.SelectionChangedEventHandler(this.configLibraryManager_SelectionChanged);
				this.configLibraryManager.SelectionEdited += new ConfigLibraryManager.SelectionEditedEventHandler(this.configLibraryManager_SelectionEdited);
				// 
				// panel1
				// 
				this.panel1.Controls.Add(this.labelSystemDefault);
				this.panel1.Controls.Add(this.textBoxDefaultConfigName);
				this.panel1.Controls.Add(this.buttonDefault);
				this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
				this.panel1.Location = new System.Drawing.Point(0, 196);
				this.panel1.Name = "panel1";
				this.panel1.Size = new System.Drawing.Size(381, 69);
				this.panel1.TabIndex = 3;
				// 
				// labelSystemDefault
				// 
				this.labelSystemDefault.AutoSize = true;
				this.labelSystemDefault.Location = new System.Drawing.Point(0, 5);
				this.labelSystemDefault.Name = "labelSystemDefault";
				this.labelSystemDefault.Size = new System.Drawing.Size(78, 13);
				this.labelSystemDefault.TabIndex = 2;
				this.labelSystemDefault.Text = "System Default";
				// 
				// textBoxDefaultConfigName
				// 
				this.textBoxDefaultConfigName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
				this.textBoxDefaultConfigName.BackColor = System.Drawing.SystemColors.Window;
				this.textBoxDefaultConfigName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.textBoxDefaultConfigName.Location = new System.Drawing.Point(0, 19);
				this.textBoxDefaultConfigName.Name = "textBoxDefaultConfigName";
				this.textBoxDefaultConfigName.ReadOnly = true;
				this.textBoxDefaultConfigName.Size = new System.Drawing.Size(381, 20);
				this.textBoxDefaultConfigName.TabIndex = 1;
				// 
				// buttonDefault
				// 
				this.buttonDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
				this.buttonDefault.Location = new System.Drawing.Point(240, 41);
				this.buttonDefault.Name = "buttonDefault";
				this.buttonDefault.Size = new System.Drawing.Size(141, 26);
				this.buttonDefault.TabIndex = 0;
				this.buttonDefault.Text = "Set As Default";
				this.buttonDefault.UseVisualStyleBackColor = true;
				this.buttonDefault.Click += new System.EventHandler(this.buttonDefault_Click);
				// 
				// tabPageJobDefaults
				// 
				this.tabPageJobDefaults.BackColor = System.Drawing.SystemColors.Control;
				this.tabPageJobDefaults.Controls.Add(this.jobDefaultsManager);
				this.tabPageJobDefaults.Location = new System.Drawing.Point(4, 16);
				this.tabPageJobDefaults.Name = "tabPageJobDefaults";
				this.tabPageJobDefaults.Padding = new System.Windows.Forms.Padding(0, 0, 0, 2);
				this.tabPageJobDefaults.Size = new System.Drawing.Size(381, 267);
				this.tabPageJobDefaults.TabIndex = 1;
				this.tabPageJobDefaults.Text = "tabPageJobDefaults";
				// 
				// jobDefaultsManager
				// 
				this.jobDefaultsManager.Dock = System.Windows.Forms.DockStyle.Fill;
				this.jobDefaultsManager.Location = new System.Drawing.Point(0, 0);
				this.jobDefaultsManager.MinimumSize = new System.Drawing.Size(340, 176);
				this.jobDefaultsManager.Name = "jobDefaultsManager";
				this.jobDefaultsManager.Size = new System.Drawing.Size(381, 265);
				this.jobDefaultsManager.TabIndex = 0;
				// 
				// tabPageUI
				// 
				this.tabPageUI.BackColor = System.Drawing.SystemColors.Control;
				this.tabPageUI.Controls.Add(this.checkBoxWarnOnOutOfBoundsObjects);
				this.tabPageUI.Controls.Add(this.checkBoxAlwaysShowRadialPreview);
				this.tabPageUI.Controls.Add(this.checkBoxAlwaysShowArrayPreview);
				this.tabPageUI.Controls.Add(this.checkBoxAskBeforeConvertWLJFiles);
				this.tabPageUI.Controls.Add(this.labelLanguage);
				this.tabPageUI.Controls.Add(this.checkBoxAskBeforeDeleteConfigFiles);
				this.tabPageUI.Controls.Add(this.comboBoxLanguages);
				this.tabPageUI.Controls.Add(this.checkBoxAllowUserNestedDocking);
				this.tabPageUI.Controls.Add(this.checkBoxAllowUserDocking);
				this.tabPageUI.Location = new System.Drawing.Point(4, 16);
				this.tabPageUI.Name = "tabPageUI";
				this.tabPageUI.Padding = new System.Windows.Forms.Padding(0, 10, 0, 2);
				this.tabPageUI.Size = new System.Drawing.Size(381, 267);
				this.tabPageUI.TabIndex = 2;
				this.tabPageUI.Text = "tabPageUI";
				// 
				// checkBoxWarnOnOutOfBoundsObjects
				// 
				this.checkBoxWarnOnOutOfBoundsObjects.AutoSize = true;
				this.checkBoxWarnOnOutOfBoundsObjects.Location = new System.Drawing.Point(3, 214);
				this.checkBoxWarnOnOutOfBoundsObjects.Name = "checkBoxWarnOnOutOfBoundsObjects";
				this.checkBoxWarnOnOutOfBoundsObjects.Size = new System.Drawing.Size(260, 17);
				this.checkBoxWarnOnOutOfBoundsObjects.TabIndex = 11;
				this.checkBoxWarnOnOutOfBoundsObjects.Text = "Warn about out of bounds objects before marking";
				this.checkBoxWarnOnOutOfBoundsObjects.UseVisualStyleBackColor = true;
				this.checkBoxWarnOnOutOfBoundsObjects.Click += new System.EventHandler(this.checkBoxWarnOnOutOfBoundsObjects_Click);
				// 
				// checkBoxAlwaysShowRadialPreview
				// 
				this.checkBoxAlwaysShowRadialPreview.AutoSize = true;
				this.checkBoxAlwaysShowRadialPreview.Location = new System.Drawing.Point(3, 190);
				this.checkBoxAlwaysShowRadialPreview.Name = "checkBoxAlwaysShowRadialPreview";
				this.checkBoxAlwaysShowRadialPreview.Size = new System.Drawing.Size(184, 17);
				this.checkBoxAlwaysShowRadialPreview.TabIndex = 10;
				this.checkBoxAlwaysShowRadialPreview.Text = "Always show Radial Text preview";
				this.checkBoxAlwaysShowRadialPreview.UseVisualStyleBackColor = true;
				this.checkBoxAlwaysShowRadialPreview.Click += new System.EventHandler(this.checkBoxAlwaysShowRadialPreview_Click);
				// 
				// checkBoxAlwaysShowArrayPreview
				// 
				this.checkBoxAlwaysShowArrayPreview.AutoSize = true;
				this.checkBoxAlwaysShowArrayPreview.Location = new System.Drawing.Point(3, 167);
				this.checkBoxAlwaysShowArrayPreview.Name = "checkBoxAlwaysShowArrayPreview";
				this.checkBoxAlwaysShowArrayPreview.Size = new System.Drawing.Size(195, 17);
				this.checkBoxAlwaysShowArrayPreview.TabIndex = 9;
				this.checkBoxAlwaysShowArrayPreview.Text = "Always show Array Marking preview";
				this.checkBoxAlwaysShowArrayPreview.UseVisualStyleBackColor = true;
				this.checkBoxAlwaysShowArrayPreview.Click += new System.EventHandler(this.checkBoxAlwaysShowArrayPreview_Click);
				// 
				// checkBoxAskBeforeConvertWLJFiles
				// 
				this.checkBoxAskBeforeConvertWLJFiles.AutoSize = true;
				this.checkBoxAskBeforeConvertWLJFiles.Location = new System.Drawing.Point(3, 121);
				this.checkBoxAskBeforeConvertWLJFiles.Name = "checkBoxAskBeforeConvertWLJFiles";
				this.checkBoxAskBeforeConvertWLJFiles.Size = new System.Drawing.Size(176, 17);
				this.checkBoxAskBeforeConvertWLJFiles.TabIndex = 8;
				this.checkBoxAskBeforeConvertWLJFiles.Text = "Ask before converting WLJ files";
				this.checkBoxAskBeforeConvertWLJFiles.UseVisualStyleBackColor = true;
				this.checkBoxAskBeforeConvertWLJFiles.Click += new System.EventHandler(this.checkBoxAskBeforeConvertWLJFiles_Click);
				// 
				// labelLanguage
				// 
				this.labelLanguage.AutoSize = true;
				this.labelLanguage.Location = new System.Drawing.Point(2, 16);
				this.labelLanguage.Name = "labelLanguage";
				this.labelLanguage.Size = new System.Drawing.Size(123, 13);
				this.labelLanguage.TabIndex = 1;
				this.labelLanguage.Text = "Default display language";
				// 
				// checkBoxAskBeforeDeleteConfigFiles
				// 
				this.checkBoxAskBeforeDeleteConfigFiles.AutoSize = true;
				this.checkBoxAskBeforeDeleteConfigFiles.Location = new System.Drawing.Point(3, 144);
				this.checkBoxAskBeforeDeleteConfigFiles.Name = "checkBoxAskBeforeDeleteConfigFiles";
				this.checkBoxAskBeforeDeleteConfigFiles.Size = new System.Drawing.Size(171, 17);
				this.checkBoxAskBeforeDeleteConfigFiles.TabIndex = 7;
				this.checkBoxAskBeforeDeleteConfigFiles.Text = "Ask before deleting Config files";
				this.checkBoxAskBeforeDeleteConfigFiles.UseVisualStyleBackColor = true;
				this.checkBoxAskBeforeDeleteConfigFiles.Click += new System.EventHandler(this.checkBoxAskBeforeDeleteConfigFiles_Click);
				// 
				// comboBoxLanguages
				// 
				this.comboBoxLanguages.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
				this.comboBoxLanguages.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				this.comboBoxLanguages.FormattingEnabled = true;
				this.comboBoxLanguages.Location = new System.Drawing.Point(4, 34);
				this.comboBoxLanguages.Name = "comboBoxLanguages";
				this.comboBoxLanguages.Size = new System.Drawing.Size(374, 21);
				this.comboBoxLanguages.TabIndex = 0;
				this.comboBoxLanguages.DropDownClosed += new System.EventHandler(this.comboBoxLanguages_DropDownClosed);
				// 
				// checkBoxAllowUserNestedDocking
				// 
				this.checkBoxAllowUserNestedDocking.AutoSize = true;
				this.checkBoxAllowUserNestedDocking.Location = new System.Drawing.Point(3, 98);
				this.checkBoxAllowUserNestedDocking.Name = "checkBoxAllowUserNestedDocking";
				this.checkBoxAllowUserNestedDocking.Size = new System.Drawing.Size(169, 17);
				this.checkBoxAllowUserNestedDocking.TabIndex = 6;
				this.checkBoxAllowUserNestedDocking.Text = "Allow nested Window docking";
				this.checkBoxAllowUserNestedDocking.UseVisualStyleBackColor = true;
				this.checkBoxAllowUserNestedDocking.Click += new System.EventHandler(this.checkBoxAllowDocking_Click);
				// 
				// checkBoxAllowUserDocking
				// 
				this.checkBoxAllowUserDocking.AutoSize = true;
				this.checkBoxAllowUserDocking.Location = new System.Drawing.Point(3, 75);
				this.checkBoxAllowUserDocking.Name = "checkBoxAllowUserDocking";
				this.checkBoxAllowUserDocking.Size = new System.Drawing.Size(134, 17);
				this.checkBoxAllowUserDocking.TabIndex = 3;
				this.checkBoxAllowUserDocking.Text = "Allow Window docking";
				this.checkBoxAllowUserDocking.UseVisualStyleBackColor = true;
				this.checkBoxAllowUserDocking.Click += new System.EventHandler(this.checkBoxAllowDocking_Click);
				// 
				// tabPageDevices
				// 
				this.tabPageDevices.BackColor = System.Drawing.SystemColors.Control;
				this.tabPageDevices.Controls.Add(this.label1);
				this.tabPageDevices.Controls.Add(this.comboBoxExclusiveDevice);
				this.tabPageDevices.Controls.Add(this.comboBoxDeviceList);
				this.tabPageDevices.Controls.Add(this.comboBoxVisibleDevices);
				this.tabPageDevices.Controls.Add(this.comboBoxConnectionMode);
				this.tabPageDevices.Controls.Add(this.labelDeviceMode);
				this.tabPageDevices.Controls.Add(this.labelSearchMode);
				this.tabPageDevices.Controls.Add(this.labelDeviceDescription);
				this.tabPageDevices.Location = new System.Drawing.Point(4, 16);
				this.tabPageDevices.Name = "tabPageDevices";
				this.tabPageDevices.Padding = new System.Windows.Forms.Padding(0, 10, 0, 2);
				this.tabPageDevices.Size = new System.Drawing.Size(381, 267);
				this.tabPageDevices.TabIndex = 3;
				this.tabPageDevices.Text = "tabPageDevices";
				// 
				// label1
				// 
				this.label1.AutoSize = true;
				this.label1.Location = new System.Drawing.Point(2, 70);
				this.label1.Name = "label1";
				this.label1.Size = new System.Drawing.Size(126, 13);
				this.label1.TabIndex = 23;
				this.label1.Text = "Visibility in System Viewer";
				// 
				// comboBoxExclusiveDevice
				// 
				this.comboBoxExclusiveDevice.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
				this.comboBoxExclusiveDevice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				this.comboBoxExclusiveDevice.FormattingEnabled = true;
				this.comboBoxExclusiveDevice.Location = new System.Drawing.Point(4, 88);
				this.comboBoxExclusiveDevice.Name = "comboBoxExclusiveDevice";
				this.comboBoxExclusiveDevice.Size = new System.Drawing.Size(374, 21);
				this.comboBoxExclusiveDevice.TabIndex = 22;
				this.comboBoxExclusiveDevice.DropDownClosed += new System.EventHandler(this.comboBoxExclusiveDevice_DropDownClosed);
				this.comboBoxExclusiveDevice.DropDown += new System.EventHandler(this.comboBoxExclusiveDevice_DropDown);
				// 
				// comboBoxDeviceList
				// 
				this.comboBoxDeviceList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
				this.comboBoxDeviceList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				this.comboBoxDeviceList.FormattingEnabled = true;
				this.comboBoxDeviceList.Location = new System.Drawing.Point(4, 196);
				this.comboBoxDeviceList.Name = "comboBoxDeviceList";
				this.comboBoxDeviceList.Size = new System.Drawing.Size(374, 21);
				this.comboBoxDeviceList.TabIndex = 20;
				this.comboBoxDeviceList.DropDownClosed += new System.EventHandler(this.comboBoxDeviceList_DropDownClosed);
				this.comboBoxDeviceList.DropDown += new System.EventHandler(this.comboBoxDeviceList_DropDown);
				// 
				// comboBoxVisibleDevices
				// 
				this.comboBoxVisibleDevices.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
				this.comboBoxVisibleDevices.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				this.comboBoxVisibleDevices.FormattingEnabled = true;
				this.comboBoxVisibleDevices.Location = new System.Drawing.Point(4, 34);
				this.comboBoxVisibleDevices.Name = "comboBoxVisibleDevices";
				this.comboBoxVisibleDevices.Size = new System.Drawing.Size(374, 21);
				this.comboBoxVisibleDevices.TabIndex = 0;
				this.comboBoxVisibleDevices.DropDownClosed += new System.EventHandler(this.comboBoxVisibleDevices_DropDownClosed);
				// 
				// comboBoxConnectionMode
				// 
				this.comboBoxConnectionMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
				this.comboBoxConnectionMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				this.comboBoxConnectionMode.FormattingEnabled = true;
				this.comboBoxConnectionMode.Location = new System.Drawing.Point(4, 142);
				this.comboBoxConnectionMode.Name = "comboBoxConnectionMode";
				this.comboBoxConnectionMode.Size = new System.Drawing.Size(374, 21);
				this.comboBoxConnectionMode.TabIndex = 9;
				this.comboBoxConnectionMode.SelectedIndexChanged += new System.EventHandler(this.comboBoxConnectionMode_DropDownClosed);
				// 
				// labelDeviceMode
				// 
				this.labelDeviceMode.AutoSize = true;
				this.labelDeviceMode.Location = new System.Drawing.Point(2, 16);
				this.labelDeviceMode.Name = "labelDeviceMode";
				this.labelDeviceMode.Size = new System.Drawing.Size(119, 13);
				this.labelDeviceMode.TabIndex = 1;
				this.labelDeviceMode.Text = "Laser System Detection";
				// 
				// labelSearchMode
				// 
				this.labelSearchMode.AutoSize = true;
				this.labelSearchMode.Location = new System.Drawing.Point(2, 124);
				this.labelSearchMode.Name = "labelSearchMode";
				this.labelSearchMode.Size = new System.Drawing.Size(91, 13);
				this.labelSearchMode.TabIndex = 8;
				this.labelSearchMode.Text = "Connection Mode";
				// 
				// labelDeviceDescription
				// 
				this.labelDeviceDescription.AutoSize = true;
				this.labelDeviceDescription.Location = new System.Drawing.Point(2, 178);
				this.labelDeviceDescription.Name = "labelDeviceDescription";
				this.labelDeviceDescription.Size = new System.Drawing.Size(113, 13);
				this.labelDeviceDescription.TabIndex = 2;
				this.labelDeviceDescription.Text = "Laser System Identifier";
				// 
				// tabPageWorkspace
				// 
				this.tabPageWorkspace.BackColor = System.Drawing.SystemColors.Control;
				this.tabPageWorkspace.Controls.Add(this.numericUpDownNudge);
				this.tabPageWorkspace.Controls.Add(this.numericUpDownSuperNudge);
				this.tabPageWorkspace.Controls.Add(this.labelSuperNudgeUnits);
				this.tabPageWorkspace.Controls.Add(this.labelNudgeUnits);
				this.tabPageWorkspace.Controls.Add(this.labelSuperNudge);
				this.tabPageWorkspace.Controls.Add(this.labelNudge);
				this.tabPageWorkspace.Controls.Add(this.labelResolutionTitle);
				this.tabPageWorkspace.Controls.Add(this.label2);
				this.tabPageWorkspace.Controls.Add(this.labelExample);
				this.tabPageWorkspace.Controls.Add(this.labelMILExample2);
				this.tabPageWorkspace.Controls.Add(this.labelCMExample2);
				this.tabPageWorkspace.Controls.Add(this.labelINExample2);
				this.tabPageWorkspace.Controls.Add(this.labelMMExample2);
				this.tabPageWorkspace.Controls.Add(this.labelMIL);
				this.tabPageWorkspace.Controls.Add(this.labelCM);
				this.tabPageWorkspace.Controls.Add(this.labelIN);
				this.tabPageWorkspace.Controls.Add(this.labelMM);
				this.tabPageWorkspace.Controls.Add(this.labelMILExample);
				this.tabPageWorkspace.Controls.Add(this.labelCMExample);
				this.tabPageWorkspace.Controls.Add(this.labelINExample);
				this.tabPageWorkspace.Controls.Add(this.labelMMExample);
				this.tabPageWorkspace.Controls.Add(this.comboBoxMILSignificantDigits);
				this.tabPageWorkspace.Controls.Add(this.checkBoxDimensionFixedPoint);
				this.tabPageWorkspace.Controls.Add(this.comboBoxINSignificantDigits);
				this.tabPageWorkspace.Controls.Add(this.comboBoxCMSignificantDigits);
				this.tabPageWorkspace.Controls.Add(this.comboBoxMMSignificantDigits);
				this.tabPageWorkspace.Location = new System.Drawing.Point(4, 16);
				this.tabPageWorkspace.Name = "tabPageWorkspace";
				this.tabPageWorkspace.Padding = new System.Windows.Forms.Padding(3);
				this.tabPageWorkspace.Size = new System.Drawing.Size(381, 267);
				this.tabPageWorkspace.TabIndex = 5;
				this.tabPageWorkspace.Text = "tabPageWorkspace";
				// 
				// numericUpDownNudge
				// 
				this.numericUpDownNudge.DecimalPlaces = 3;
				this.numericUpDownNudge.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
				this.numericUpDownNudge.Location = new System.Drawing.Point(190, 183);
				this.numericUpDownNudge.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
				this.numericUpDownNudge.Minimum = new decimal(new int[] { 1, 0, 0, 196608 });
				this.numericUpDownNudge.Name = "numericUpDownNudge";
				this.numericUpDownNudge.Size = new System.Drawing.Size(82, 20);
				this.numericUpDownNudge.TabIndex = 39;
				this.numericUpDownNudge.Value = new decimal(new int[] { 1, 0, 0, 196608 });
				this.numericUpDownNudge.ValueChanged += new System.EventHandler(this.numericUpDownNudge_ValueChanged);
				// 
				// numericUpDownSuperNudge
				// 
				this.numericUpDownSuperNudge.Location = new System.Drawing.Point(190, 209);
				this.numericUpDownSuperNudge.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
				this.numericUpDownSuperNudge.Name = "numericUpDownSuperNudge";
				this.numericUpDownSuperNudge.Size = new System.Drawing.Size(48, 20);
				this.numericUpDownSuperNudge.TabIndex = 38;
				this.numericUpDownSuperNudge.Value = new decimal(new int[] { 2, 0, 0, 0 });
				this.numericUpDownSuperNudge.ValueChanged += new System.EventHandler(this.numericUpDownSuperNudge_ValueChanged);
				// 
				// labelSuperNudgeUnits
				// 
				this.labelSuperNudgeUnits.AutoSize = true;
				this.labelSuperNudgeUnits.Location = new System.Drawing.Point(247, 211);
				this.labelSuperNudgeUnits.Name = "labelSuperNudgeUnits";
				this.labelSuperNudgeUnits.Size = new System.Drawing.Size(61, 13);
				this.labelSuperNudgeUnits.TabIndex = 37;
				this.labelSuperNudgeUnits.Text = "x 0.100 mm";
				// 
				// labelNudgeUnits
				// 
				this.labelNudgeUnits.AutoSize = true;
				this.labelNudgeUnits.Location = new System.Drawing.Point(278, 186);
				this.labelNudgeUnits.Name = "labelNudgeUnits";
				this.labelNudgeUnits.Size = new System.Drawing.Size(23, 13);
				this.labelNudgeUnits.TabIndex = 36;
				this.labelNudgeUnits.Text = "mm";
				// 
				// labelSuperNudge
				// 
				this.labelSuperNudge.AutoSize = true;
				this.labelSuperNudge.Location = new System.Drawing.Point(4, 211);
				this.labelSuperNudge.Name = "labelSuperNudge";
				this.labelSuperNudge.Size = new System.Drawing.Size(145, 13);
				this.labelSuperNudge.TabIndex = 34;
				this.labelSuperNudge.Text = "Super Nudge ( Ctrl-Alt-Arrow )";
				// 
				// labelNudge
				// 
				this.labelNudge.AutoSize = true;
				this.labelNudge.Location = new System.Drawing.Point(4, 186);
				this.labelNudge.Name = "labelNudge";
				this.labelNudge.Size = new System.Drawing.Size(147, 13);
				this.labelNudge.TabIndex = 32;
				this.labelNudge.Text = "Keyboard Nudge ( Ctrl-Arrow )";
				// 
				// labelResolutionTitle
				// 
				this.labelResolutionTitle.AutoSize = true;
				this.labelResolutionTitle.Location = new System.Drawing.Point(2, 16);
				this.labelResolutionTitle.Name = "labelResolutionTitle";
				this.labelResolutionTitle.Size = new System.Drawing.Size(146, 13);
				this.labelResolutionTitle.TabIndex = 31;
				this.labelResolutionTitle.Text = "Dimension Display Resolution";
				// 
				// label2
				// 
				this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.label2.ForeColor = System.Drawing.Color.Blue;
				this.label2.Location = new System.Drawing.Point(297, 16);
				this.label2.Name = "label2";
				this.label2.Size = new System.Drawing.Size(60, 13);
				this.label2.TabIndex = 30;
				this.label2.Text = "(1.12345)";
				// 
				// labelExample
				// 
				this.labelExample.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.labelExample.ForeColor = System.Drawing.Color.Blue;
				this.labelExample.Location = new System.Drawing.Point(229, 16);
				this.labelExample.Name = "labelExample";
				this.labelExample.Size = new System.Drawing.Size(60, 13);
				this.labelExample.TabIndex = 29;
				this.labelExample.Text = "(1.00000)";
				// 
				// labelMILExample2
				// 
				this.labelMILExample2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.labelMILExample2.ForeColor = System.Drawing.SystemColors.ControlText;
				this.labelMILExample2.Location = new System.Drawing.Point(299, 118);
				this.labelMILExample2.Name = "labelMILExample2";
				this.labelMILExample2.Size = new System.Drawing.Size(60, 13);
				this.labelMILExample2.TabIndex = 26;
				this.labelMILExample2.Text = "1.12345";
				// 
				// labelCMExample2
				// 
				this.labelCMExample2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.labelCMExample2.ForeColor = System.Drawing.SystemColors.ControlText;
				this.labelCMExample2.Location = new System.Drawing.Point(299, 91);
				this.labelCMExample2.Name = "labelCMExample2";
				this.labelCMExample2.Size = new System.Drawing.Size(60, 13);
				this.labelCMExample2.TabIndex = 25;
				this.labelCMExample2.Text = "1.12345";
				// 
				// labelINExample2
				// 
				this.labelINExample2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.labelINExample2.ForeColor = System.Drawing.SystemColors.ControlText;
				this.labelINExample2.Location = new System.Drawing.Point(299, 64);
				this.labelINExample2.Name = "labelINExample2";
				this.labelINExample2.Size = new System.Drawing.Size(60, 13);
				this.labelINExample2.TabIndex = 24;
				this.labelINExample2.Text = "1.12345";
				// 
				// labelMMExample2
				// 
				this.labelMMExample2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.labelMMExample2.ForeColor = System.Drawing.SystemColors.ControlText;
				this.labelMMExample2.Location = new System.Drawing.Point(299, 37);
				this.labelMMExample2.Name = "labelMMExample2";
				this.labelMMExample2.Size = new System.Drawing.Size(60, 13);
				this.labelMMExample2.TabIndex = 23;
				this.labelMMExample2.Text = "1.12345";
				// 
				// labelMIL
				// 
				this.labelMIL.AutoSize = true;
				this.labelMIL.Location = new System.Drawing.Point(4, 118);
				this.labelMIL.Name = "labelMIL";
				this.labelMIL.Size = new System.Drawing.Size(31, 13);
				this.labelMIL.TabIndex = 20;
				this.labelMIL.Text = "( mil )";
				// 
				// labelCM
				// 
				this.labelCM.AutoSize = true;
				this.labelCM.Location = new System.Drawing.Point(4, 91);
				this.labelCM.Name = "labelCM";
				this.labelCM.Size = new System.Drawing.Size(33, 13);
				this.labelCM.TabIndex = 19;
				this.labelCM.Text = "( cm )";
				// 
				// labelIN
				// 
				this.labelIN.AutoSize = true;
				this.labelIN.Location = new System.Drawing.Point(4, 64);
				this.labelIN.Name = "labelIN";
				this.labelIN.Size = new System.Drawing.Size(27, 13);
				this.labelIN.TabIndex = 18;
				this.labelIN.Text = "( in )";
				// 
				// labelMM
				// 
				this.labelMM.AutoSize = true;
				this.labelMM.Location = new System.Drawing.Point(4, 37);
				this.labelMM.Name = "labelMM";
				this.labelMM.Size = new System.Drawing.Size(35, 13);
				this.labelMM.TabIndex = 17;
				this.labelMM.Text = "( mm )";
				// 
				// labelMILExample
				// 
				this.labelMILExample.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.labelMILExample.ForeColor = System.Drawing.SystemColors.ControlText;
				this.labelMILExample.Location = new System.Drawing.Point(231, 118);
				this.labelMILExample.Name = "labelMILExample";
				this.labelMILExample.Size = new System.Drawing.Size(60, 13);
				this.labelMILExample.TabIndex = 14;
				this.labelMILExample.Text = "1.12345";
				// 
				// labelCMExample
				// 
				this.labelCMExample.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.labelCMExample.ForeColor = System.Drawing.SystemColors.ControlText;
				this.labelCMExample.Location = new System.Drawing.Point(231, 91);
				this.labelCMExample.Name = "labelCMExample";
				this.labelCMExample.Size = new System.Drawing.Size(60, 13);
				this.labelCMExample.TabIndex = 13;
				this.labelCMExample.Text = "1.12345";
				// 
				// labelINExample
				// 
				this.labelINExample.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.labelINExample.ForeColor = System.Drawing.SystemColors.ControlText;
				this.labelINExample.Location = new System.Drawing.Point(231, 64);
				this.labelINExample.Name = "labelINExample";
				this.labelINExample.Size = new System.Drawing.Size(60, 13);
				this.labelINExample.TabIndex = 12;
				this.labelINExample.Text = "1.12345";
				// 
				// labelMMExample
				// 
				this.labelMMExample.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.labelMMExample.ForeColor = System.Drawing.SystemColors.ControlText;
				this.labelMMExample.Location = new System.Drawing.Point(231, 37);
				this.labelMMExample.Name = "labelMMExample";
				this.labelMMExample.Size = new System.Drawing.Size(60, 13);
				this.labelMMExample.TabIndex = 11;
				this.labelMMExample.Text = "1.12345";
				// 
				// comboBoxMILSignificantDigits
				// 
				this.comboBoxMILSignificantDigits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				this.comboBoxMILSignificantDigits.FormattingEnabled = true;
				this.comboBoxMILSignificantDigits.Location = new System.Drawing.Point(57, 115);
				this.comboBoxMILSignificantDigits.Name = "comboBoxMILSignificantDigits";
				this.comboBoxMILSignificantDigits.Size = new System.Drawing.Size(145, 21);
				this.comboBoxMILSignificantDigits.TabIndex = 8;
				this.comboBoxMILSignificantDigits.DropDownClosed += new System.EventHandler(this.significantDigits_DropDownClosed);
				// 
				// checkBoxDimensionFixedPoint
				// 
				this.checkBoxDimensionFixedPoint.AutoSize = true;
				this.checkBoxDimensionFixedPoint.Location = new System.Drawing.Point(7, 147);
				this.checkBoxDimensionFixedPoint.Name = "checkBoxDimensionFixedPoint";
				this.checkBoxDimensionFixedPoint.Size = new System.Drawing.Size(78, 17);
				this.checkBoxDimensionFixedPoint.TabIndex = 5;
				this.checkBoxDimensionFixedPoint.Text = "Fixed Point";
				this.checkBoxDimensionFixedPoint.UseVisualStyleBackColor = true;
				this.checkBoxDimensionFixedPoint.Click += new System.EventHandler(this.checkBoxFixedPoint_Click);
				// 
				// comboBoxINSignificantDigits
				// 
				this.comboBoxINSignificantDigits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				this.comboBoxINSignificantDigits.FormattingEnabled = true;
				this.comboBoxINSignificantDigits.Location = new System.Drawing.Point(57, 61);
				this.comboBoxINSignificantDigits.Name = "comboBoxINSignificantDigits";
				this.comboBoxINSignificantDigits.Size = new System.Drawing.Size(145, 21);
				this.comboBoxINSignificantDigits.TabIndex = 4;
				this.comboBoxINSignificantDigits.DropDownClosed += new System.EventHandler(this.significantDigits_DropDownClosed);
				// 
				// comboBoxCMSignificantDigits
				// 
				this.comboBoxCMSignificantDigits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				this.comboBoxCMSignificantDigits.FormattingEnabled = true;
				this.comboBoxCMSignificantDigits.Location = new System.Drawing.Point(57, 88);
				this.comboBoxCMSignificantDigits.Name = "comboBoxCMSignificantDigits";
				this.comboBoxCMSignificantDigits.Size = new System.Drawing.Size(145, 21);
				this.comboBoxCMSignificantDigits.TabIndex = 3;
				this.comboBoxCMSignificantDigits.DropDownClosed += new System.EventHandler(this.significantDigits_DropDownClosed);
				// 
				// comboBoxMMSignificantDigits
				// 
				this.comboBoxMMSignificantDigits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				this.comboBoxMMSignificantDigits.FormattingEnabled = true;
				this.comboBoxMMSignificantDigits.Location = new System.Drawing.Point(57, 34);
				this.comboBoxMMSignificantDigits.Name = "comboBoxMMSignificantDigits";
				this.comboBoxMMSignificantDigits.Size = new System.Drawing.Size(145, 21);
				this.comboBoxMMSignificantDigits.TabIndex = 0;
				this.comboBoxMMSignificantDigits.DropDownClosed += new System.EventHandler(this.significantDigits_DropDownClosed);
				// 
				// tabPageAdministration
				// 
				this.tabPageAdministration.BackColor = System.Drawing.SystemColors.Control;
				this.tabPageAdministration.Location = new System.Drawing.Point(4, 16);
				this.tabPageAdministration.Name = "tabPageAdministration";
				this.tabPageAdministration.Padding = new System.Windows.Forms.Padding(3);
				this.tabPageAdministration.Size = new System.Drawing.Size(381, 267);
				this.tabPageAdministration.TabIndex = 6;
				this.tabPageAdministration.Text = "tabPageAdministration";
				// 
				// tabPageWatchWindows
				// 
				this.tabPageWatchWindows.Location = new System.Drawing.Point(4, 16);
				this.tabPageWatchWindows.Name = "tabPageWatchWindows";
				this.tabPageWatchWindows.Padding = new System.Windows.Forms.Padding(3);
				this.tabPageWatchWindows.Size = new System.Drawing.Size(381, 267);
				this.tabPageWatchWindows.TabIndex = 7;
				this.tabPageWatchWindows.Text = "tabPageWatchWindows";
				this.tabPageWatchWindows.UseVisualStyleBackColor = true;
				// 
				// Options
				// 
				this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
				this.Controls.Add(this.splitContainer);
				this.Name = "Options";
				this.Padding = new System.Windows.Forms.Padding(10, 10, 10, 0);
				this.Size = new System.Drawing.Size(594, 297);
				this.splitContainer.Panel1.ResumeLayout(false);
				this.splitContainer.Panel2.ResumeLayout(false);
				this.splitContainer.ResumeLayout(false);
				this.wizardTabControl.ResumeLayout(false);
				this.tabPageConfigLibrary.ResumeLayout(false);
				this.panel2.ResumeLayout(false);
				this.panel1.ResumeLayout(false);
				this.panel1.PerformLayout();
				this.tabPageJobDefaults.ResumeLayout(false);
				this.tabPageUI.ResumeLayout(false);
				this.tabPageUI.PerformLayout();
				this.tabPageDevices.ResumeLayout(false);
				this.tabPageDevices.PerformLayout();
				this.tabPageWorkspace.ResumeLayout(false);
				this.tabPageWorkspace.PerformLayout();
				((System.ComponentModel.ISupportInitialize)(this.numericUpDownNudge)).EndInit();
				((System.ComponentModel.ISupportInitialize)(this.numericUpDownSuperNudge)).EndInit();
				this.ResumeLayout(false);

			}

			#endregion
		}	// class

	}		// namespace User_Controls_Public

}			// namespace CalriNo.MarkerLib.NET
