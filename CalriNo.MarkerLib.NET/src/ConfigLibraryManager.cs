/*
 * Manages the installed laser, deflection-system and motion configurations held by LECLibrary,
 * showing one kind at a time as a flat, sorted list with buttons to import, create, edit, copy,
 * export and remove. Setting ConfigurationType calls ManageUI, which reloads the list from the
 * library and tags each node with its configuration object. Selecting a node stores that object in
 * currentConfig and enables buttons from the license bits, the Locked flag and the product code.
 * Each button handler acts on currentConfig through LECLibrary, shows a task dialog with the
 * returned status on failure, and on success calls ManageUI again to reselect the affected item by
 * display name. SelectionChanged is raised on every selection and, with null arguments, after a
 * reload that selects nothing; SelectionEdited is raised after a property edit is saved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using CalriNo.MarkerLib.NET.Properties;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
  /// <summary>
  /// A UserControl class to encapsulate the management and display of LEC Laser configuration files.
  /// </summary>
  internal sealed partial  class ConfigLibraryManager : UserControl
  {

    #region Constructors
    /// <summary>
    /// A constructor for the ConfigLibraryManager class
    /// </summary>
    public ConfigLibraryManager()
    {
      // InitializeComponent creates every button disabled and the tree view empty, so nothing
      // appears until ConfigurationType is assigned.
      InitializeComponent();
    }
#endregion

    #region Custom Event Management

    /// <summary>
    /// The definition of the SelectionChanged Event
    /// </summary>
    /// <param name="sender">the class firing the event</param>
    /// <param name="e">an arguments class</param>
    public delegate void SelectionChangedEventHandler(object sender, TreeViewEventArgs e);

    /// <summary>
    /// The definition of the SelectionEdited Event
    /// </summary>
    /// <param name="sender">the class firing the event</param>
    /// <param name="originalConfig">the original config object</param>
    /// <param name="newConfig">the new config object</param>
    public delegate void SelectionEditedEventHandler(object sender, BaseConfiguration originalConfig, BaseConfiguration newConfig);

    /// <summary>
    /// The event for when the selection changes
    /// </summary>
    public event SelectionChangedEventHandler SelectionChanged;

    /// <summary>
    /// The event for when the selection is edited by the user
    /// </summary>
    public event SelectionEditedEventHandler SelectionEdited;
    #endregion Custom Events

    #region Private Members

    /// <summary>
    /// License bit masks. A feature is allowed only when (LECLibrary.License &amp; mask) == mask;
    /// ManageUI and treeView_AfterSelect both test the bits this way.
    /// </summary>
    private const ulong LaserConfigurationLicenseMask = 0x8000;
    private const ulong DeflectionSystemConfigurationLicenseMask = 0x80;
    private const ulong MotionConfigurationLicenseMask = 0x2000000;

    /// <summary>
    /// Starts as None, so ManageUI takes its default branch: an empty list with Import and New
    /// disabled.
    /// </summary>
    private ConfigurationFileType configurationType = ConfigurationFileType.None;

    #endregion Private Members

    #region Public Properties

    /// <summary>
    /// A property to set the value of the configurationType member.
    /// </summary>
    public ConfigurationFileType ConfigurationType
    {
      // Write-only. Every assignment clears and reloads the list from the library, even when the
      // value is unchanged, and afterward no item is selected.
      set
      {
        configurationType = value;
        // An empty name means nothing is reselected, so ManageUI raises SelectionChanged with null
        // arguments instead.
        ManageUI(string.Empty);
      }
    }

    /// <summary>
    /// When true, Remove shows a confirmation with a check box; ticking it sets this flag to false,
    /// after which Remove asks with a plain Yes/No dialog.
    /// </summary>
    private bool askBeforeDeleteFlag = true;
    /// <summary>
    /// A property to get/set the value of the askBeforeDeleteFlag member.
    /// </summary>
    public bool AskBeforeDeleteFlag
    {
      get
      {
        return askBeforeDeleteFlag;
      }
      set
      {
        askBeforeDeleteFlag = value;
      }
    }
    #endregion Public Properties

    /// <summary>
    /// Setter-only overrides for the state chosen by treeView_AfterSelect. The next selection or
    /// reload resets these buttons again.
    /// </summary>
    internal bool CopyButtonEnabled
    {
      set
      {
        this.buttonCopy.Enabled = value;
      }
    }

    internal bool ExportButtonEnabled
    {
      set
      {
        this.buttonExport.Enabled = value;
      }
    }

    internal bool RemoveButtonEnabled
    {
      set
      {
        this.buttonRemove.Enabled = value;
      }
    }

    #region Methods

    /// <summary>
    /// Replaces the designer's captions with localized text. The Edit caption is set again on each
    /// selection, depending on whether the item is locked.
    /// </summary>
    public void LocalizeStrings()
    {
      this.buttonImport.Text = LocStr.GetLocStr(6);
      this.buttonNew.Text = LocStr.GetLocStr(1394);
      this.buttonCopy.Text = LocStr.GetLocStr(3570);
      this.buttonEdit.Text = LocStr.GetLocStr(41);
      this.buttonExport.Text = LocStr.GetLocStr(7);
      this.buttonRemove.Text = LocStr.GetLocStr(1183);

    }

    /// <summary>
    /// Initializes the UI based on the the setting of the configuration type member.
    /// </summary>
    private void ManageUI(string fileToSelect)
    {
      TreeNode tn = null;
      // BeginUpdate holds off repainting while the nodes are cleared and re-added. Every exit
      // path, including the early return in the default case, has to reach EndUpdate.
      this.treeView.BeginUpdate();
      this.treeView.Nodes.Clear();
      switch (this.configurationType)
      {
        case ConfigurationFileType.LaserConfigurationFile:
          // Import and New depend only on the license bit and the configuration type, not on the
          // selection, so DisableButtons below leaves them as set here.
          this.buttonImport.Enabled = ((LECLibrary.License & LaserConfigurationLicenseMask) == LaserConfigurationLicenseMask);
          this.buttonNew.Enabled = ((LECLibrary.License & LaserConfigurationLicenseMask) == LaserConfigurationLicenseMask);
          List<LaserConfig> laserList = new List<LaserConfig>();
          // The library fills the list through the ref parameter. Each node shows DisplayName and
          // keeps the configuration object in Tag, which the selection and button handlers read
          // back.
          LECLibrary.Instance.GetInstalledLaserList(ref laserList, false, true);
          foreach (LaserConfig laserItem in laserList)
          {
            tn = new TreeNode();
            tn.Text = laserItem.DisplayName;
            // GetImageIndex adds the icon to the image list on the first request for a key, so
            // later nodes receive the same index.
            tn.ImageIndex = this.GetImageIndex("Laser");
            tn.SelectedImageIndex = this.GetImageIndex("Laser");
            tn.Tag = laserItem;
            this.treeView.Nodes.Add(tn);
          }
          break;
        case ConfigurationFileType.DeflectionSystemConfigurationFile:
          this.buttonImport.Enabled = ((LECLibrary.License & DeflectionSystemConfigurationLicenseMask) == DeflectionSystemConfigurationLicenseMask);
          this.buttonNew.Enabled = ((LECLibrary.License & DeflectionSystemConfigurationLicenseMask) == DeflectionSystemConfigurationLicenseMask);
          List<LensConfig> lensList = new List<LensConfig>();
          LECLibrary.Instance.GetInstalledDeflectionSystemList(ref lensList, false, true);
          foreach (LensConfig lensItem in lensList)
          {
            tn = new TreeNode();
            tn.Text = lensItem.DisplayName;
            tn.ImageIndex = this.GetImageIndex("Lens");
            tn.SelectedImageIndex = this.GetImageIndex("Lens");
            tn.Tag = lensItem;
            this.treeView.Nodes.Add(tn);
          }
          break;
        case ConfigurationFileType.MotionConfigurationFile:
          this.buttonImport.Enabled = ((LECLibrary.License & MotionConfigurationLicenseMask) == MotionConfigurationLicenseMask);
          this.buttonNew.Enabled = ((LECLibrary.License & MotionConfigurationLicenseMask) == MotionConfigurationLicenseMask);
          List<MotionConfig> motionList = new List<MotionConfig>();
          LECLibrary.Instance.GetInstalledMotionList(ref motionList, false, true);
          foreach (MotionConfig motionItem in motionList)
          {
            tn = new TreeNode();
            tn.Text = motionItem.DisplayName;
            tn.ImageIndex = this.GetImageIndex("Motion");
            tn.SelectedImageIndex = this.GetImageIndex("Motion");
            tn.Tag = motionItem;
            this.treeView.Nodes.Add(tn);
          }
          break;
        default:
          // With no known type the tree stays empty, and the early return skips sorting,
          // DisableButtons and the SelectionChanged event.
          this.buttonImport.Enabled = false;
          this.buttonNew.Enabled = false;
          this.treeView.EndUpdate();          
          return;
      } // end switch (configurationType)

      // Sorting orders the nodes by their text, so the order in which the library returned them is
      // not kept.
      this.treeView.Sort();      
      this.treeView.EndUpdate();
      // Clearing the nodes also removed the selection, so the selection-dependent buttons stay off
      // until a node is selected again.
      this.DisableButtons();
      // The match is an exact, case-sensitive comparison with the node text, and the first match
      // wins when display names repeat. Assigning SelectedNode fires treeView_AfterSelect, which
      // sets the buttons and raises SelectionChanged.
      if (!fileToSelect.Equals(String.Empty))
      {
        bool foundSelection = false;
        foreach (TreeNode node in this.treeView.Nodes)
        {
          if (node.Text.Equals(fileToSelect))
          {
            this.treeView.SelectedNode = node;
            foundSelection = true;
            break;
          }
        }
        // When no node matches the requested name, nothing is selected and, unlike the empty-name
        // path, SelectionChanged is not raised here.
        if (foundSelection)
        {
          this.treeView.Focus();
        }
      }
      else if (SelectionChanged != null)
      {
        // Subscribers receive a null TreeViewEventArgs in this case and must treat it as nothing
        // selected.
        SelectionChanged(this, null);
      }      
      return;
    }

    /// <summary>
    /// A convenience method that, given a unique key, returns 
    /// the associated index for the ImageList of the TreeView.
    /// </summary>
    /// <param name="key">the image key</param>
    /// <returns>the index of the image in the ImageList</returns>
    private int GetImageIndex(string key)
    {
      // Images are added on first use under their key, and IndexOfKey returns -1 when a key is
      // absent. For example, the first "Laser" request on an empty image list adds the laser
      // bitmap at index 0 and returns 0; later requests return 0 without adding. All unknown keys
      // share a single "Default" entry.
      switch (key)
      {
        case "Laser":
          if (this.treeView.ImageList.Images.IndexOfKey(key) == -1)
          {
            this.treeView.ImageList.Images.Add(key, global::CalriNo.MarkerLib.NET.Properties.Resources.laser);
          }
          return this.treeView.ImageList.Images.IndexOfKey(key);
        case "Lens":
          if (this.treeView.ImageList.Images.IndexOfKey(key) == -1)
          {
            this.treeView.ImageList.Images.Add(key, global::CalriNo.MarkerLib.NET.Properties.Resources.lens);
          }
          return this.treeView.ImageList.Images.IndexOfKey(key);
        case "Motion":
          if (this.treeView.ImageList.Images.IndexOfKey(key) == -1)
          {
            this.treeView.ImageList.Images.Add(key, global::CalriNo.MarkerLib.NET.Properties.Resources.motion);
          }
          return this.treeView.ImageList.Images.IndexOfKey(key);
        default:
          if (this.treeView.ImageList.Images.IndexOfKey("Default") == -1)
          {
            this.treeView.ImageList.Images.Add("Default", global::CalriNo.MarkerLib.NET.Properties.Resources._default);
          }
          return this.treeView.ImageList.Images.IndexOfKey("Default");
      }
    }

    /// <summary>
    /// Disables the buttons.
    /// </summary>
    private void DisableButtons()
    {
      // Import and New are left untouched because their state comes from the license and the
      // configuration type, not from the selection.
      this.buttonEdit.Enabled = false;
      this.buttonCopy.Enabled = false;
      this.buttonExport.Enabled = false;
      this.buttonRemove.Enabled = false;
    }

    /// <summary>
    /// A bool used to determine if the displayName member 
    /// matches any existing displayNames in the tree view.
    /// </summary>
    /// <param name="searchName">the display name </param>
    /// <returns>true if found, false otherwise</returns>
    private bool DisplayNameExists(string searchName)
    {
      // Scans only the top-level nodes, which are the only nodes ManageUI creates. Nodes whose Tag
      // is not a BaseConfiguration are skipped, and the name comparison is case-sensitive.
      foreach (TreeNode node in this.treeView.Nodes)
      {
        if ((node.Tag != null) && 
            (node.Tag is BaseConfiguration) &&
            (node.Tag as BaseConfiguration).DisplayName.Equals(searchName))
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// A bool used to determine if the currentFilePath 
    /// member matches any existing currentFilePaths in 
    /// the tree view.
    /// </summary>
    /// <param name="searchName">the file name</param>
    /// <returns>true if found, false otherwise</returns>
    private bool CurrentFilePathExists(string searchName)
    {
      // Uses the same scan as DisplayNameExists, but compares CurrentFilePath exactly as stored,
      // with no path normalization or case folding.
      foreach (TreeNode node in this.treeView.Nodes)
      {
        if ((node.Tag != null) && 
            (node.Tag is BaseConfiguration) &&
            (node.Tag as BaseConfiguration).CurrentFilePath.Equals(searchName))
        {
          return true;
        }
      }
      return false;
    }

    #endregion Methods

    #region Responses To Form Controls

    /// <summary>
    /// Configuration of the last selected node, which Edit, Copy, Export and Remove all act on.
    /// Only treeView_AfterSelect assigns it.
    /// </summary>
    BaseConfiguration currentConfig = null;

    /// <summary>
    /// A response method for when the selection changes.
    /// </summary>
    /// <param name="sender">the class firing the event</param>
    /// <param name="e">the event arguments</param>
    private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
    {
      // The buttons start disabled, so a node without a configuration in its Tag leaves them all
      // off.
      this.DisableButtons();
      if ((e.Node != null) && 
          (e.Node.Tag != null) &&
          (e.Node.Tag is BaseConfiguration))
      {
        this.currentConfig = e.Node.Tag as BaseConfiguration;

        // Stays true for any other BaseConfiguration subclass, for which no license bit is
        // checked.
        bool enable = true;

        if (currentConfig is LaserConfig)
        {
          enable = ((LECLibrary.License & LaserConfigurationLicenseMask) == LaserConfigurationLicenseMask);
        }
        else if (currentConfig is LensConfig)
        {
          enable = ((LECLibrary.License & DeflectionSystemConfigurationLicenseMask) == DeflectionSystemConfigurationLicenseMask);
        }
        else if (currentConfig is MotionConfig)
        {
          enable = ((LECLibrary.License & MotionConfigurationLicenseMask) == MotionConfigurationLicenseMask);
        }

        // Locked items can be copied and exported, license permitting, but cannot be edited or
        // removed. The Edit caption switches between two localized texts to match.
        if (currentConfig.Locked)
        {
          this.buttonEdit.Text = LocStr.GetLocStr(41);
          this.buttonEdit.Enabled = false;

          this.buttonCopy.Enabled = enable;
          this.buttonExport.Enabled = enable;
          this.buttonRemove.Enabled = false;
        }
        else
        {
          this.buttonEdit.Text = LocStr.GetLocStr(2036);
          this.buttonEdit.Enabled = enable;

          this.buttonCopy.Enabled = enable;
          this.buttonExport.Enabled = enable;
          this.buttonRemove.Enabled = enable;
        }

        // For the listed product codes, Copy and Export are forced off whatever the license or
        // lock state. Other codes keep the settings made above.
        switch ((WinLaseProductCode)(LECLibrary.ProductCode))
        {
          case WinLaseProductCode.WLC_BASE:
          case WinLaseProductCode.WLC_CIRCLE:
          case WinLaseProductCode.WLC_ML32:
          case WinLaseProductCode.WLC_ML32C:
          case WinLaseProductCode.WLC_ML32SM:
          case WinLaseProductCode.WLC_SM:
            {
              this.buttonCopy.Enabled = false;
              this.buttonExport.Enabled = false;
              break;
            }
        } // end switch productCode
      }
      // Raised for every selection, including nodes without a usable Tag. The sender passed on is
      // the tree view, not this control.
      if (SelectionChanged != null)
      {
        SelectionChanged(sender, e);
      }
    }

    /// <summary>
    /// A response method for when the import button is pressed.
    /// </summary>
    /// <param name="sender">the class firing the event</param>
    /// <param name="e">the event args</param>
    private void buttonImport_Click(object sender, EventArgs e)
    {
      string newDisplayName = String.Empty;
      // The using block disposes the dialog when the import finishes or is cancelled.
      using (OpenFileDialog importDialog = new OpenFileDialog())
      {
        importDialog.Title = LocStr.GetLocStr(86);
        importDialog.InitialDirectory = Settings.Default.ConfigLibraryManagerImportDir;
        importDialog.Filter = "Config File|*.xml";
        importDialog.FileName = "*.xml";

        if (importDialog.ShowDialog() != DialogResult.OK)
        {
          return;
        }
        // The chosen folder is remembered only after the user confirms with OK, and it becomes the
        // start folder for the next import.
        Settings.Default.ConfigLibraryManagerImportDir = Path.GetDirectoryName(importDialog.FileName);

        // The status starts as an error, so a configuration type of None ends in the error dialog
        // rather than in a silent return.
        LECResponse status = LECResponse.LS_ERROR;
        if (configurationType == ConfigurationFileType.LaserConfigurationFile)
        {
          // The library reports the display name it assigned through the ref parameter; ManageUI
          // uses that name to select the new node.
          status = LECLibrary.Instance.InstallLaser(importDialog.FileName, ref newDisplayName);
        }
        else if (configurationType == ConfigurationFileType.DeflectionSystemConfigurationFile)
        {
          status = LECLibrary.Instance.InstallDeflectionSystem(importDialog.FileName, ref newDisplayName);
        }
        else if (configurationType == ConfigurationFileType.MotionConfigurationFile)
        {
          status = LECLibrary.Instance.InstallMotion(importDialog.FileName, ref newDisplayName);
        }

        if (status != LECResponse.LS_OK)
        {
          taskdialog.Show(
            this.Handle,
            LocStr.GetLocStr(3046),
            LocStr.GetLocStr(3596),
            LocStr.GetLocStr(2975) + " " + status.ToString(),
            MessageBoxButtons.OK,
            MessageBoxIcon.Error);

          return;
        }
        this.ManageUI(newDisplayName);
      }
    }

    /// <summary>
    /// A response method for when the new button is pressed.
    /// </summary>
    /// <param name="sender">the class firing the event</param>
    /// <param name="e">the event args</param>
    private void buttonNew_Click(object sender, EventArgs e)
    {
      // Starts as an error, as in Import: with no known type, no wizard opens and the error dialog
      // is shown.
      LECResponse status = LECResponse.LS_ERROR;
      string newDisplayName = string.Empty;
      if (configurationType == ConfigurationFileType.LaserConfigurationFile)
      {
        // The new configuration is stamped with the current product code before the wizard fills
        // it in place, so its result is read from this same object.
        LaserConfig newLaserConfig = new LaserConfig();
        newLaserConfig.ProductCode = LECLibrary.ProductCode;
        using (LaserWizardForm laserWithd = new LaserWizardForm(newLaserConfig))
        {
          DialogResult dlgResult = laserWithd.ShowDialog();
          // Only Cancel aborts; any other dialog result goes on to install the configuration.
          if (dlgResult == DialogResult.Cancel)
          {
            return;
          }
          newDisplayName = newLaserConfig.DisplayName;
          status = LECLibrary.Instance.InstallLaser(newLaserConfig);
          // The list is reloaded and the new name reselected before the status is examined below
          // the if-chain.
          this.ManageUI(newDisplayName);

        }
      }
      else if (configurationType == ConfigurationFileType.DeflectionSystemConfigurationFile)
      {
        LensConfig newLensConfig = new LensConfig();
        newLensConfig.ProductCode = LECLibrary.ProductCode;
        using (LensTableWizardForm lensWithd = new LensTableWizardForm(newLensConfig))
        {
          DialogResult dlgResult = lensWithd.ShowDialog();
          if (dlgResult == DialogResult.Cancel)
          {
            return;
          }
          newDisplayName = newLensConfig.DisplayName;
          status = LECLibrary.Instance.InstallDeflectionSystem(newLensConfig);
          this.ManageUI(newDisplayName);
        }
      }
      else if (configurationType == ConfigurationFileType.MotionConfigurationFile)
      {
        MotionConfig newMotionConfig = new MotionConfig();
        newMotionConfig.ProductCode = LECLibrary.ProductCode;
        using (MotionWizardForm motionWizard = new MotionWizardForm(newMotionConfig))
        {
          DialogResult dlgResult = motionWizard.ShowDialog();
          if (dlgResult == DialogResult.Cancel)
          {
            return;
          }
          newDisplayName = newMotionConfig.DisplayName;
          status = LECLibrary.Instance.InstallMotion(newMotionConfig);
          this.ManageUI(newDisplayName);
        }
      }
      if (status != LECResponse.LS_OK)
      {
        taskdialog.Show(
          this.Handle,
          LocStr.GetLocStr(3046),
          LocStr.GetLocStr(3597),
          LocStr.GetLocStr(2975) + " " + status.ToString(),
          MessageBoxButtons.OK,
          MessageBoxIcon.Error);
      }
    }

    /// <summary>
    /// A response method for when the edit button is pressed.
    /// </summary>
    /// <param name="sender">the class firing the event</param>
    /// <param name="e">the event args</param>
    private void buttonEdit_Click(object sender, EventArgs e)
    {
      // Nothing happens if no node has been selected since the control was created.
      if (this.currentConfig == null)
      {
        return;
      }

      string newDisplayName = String.Empty;



      // Edits are made on a clone, so cancelling the form or a failed save leaves the selected
      // configuration unchanged. RecordRef is copied from the original so that the clone passed to
      // the Set...Props call carries the same reference.
      BaseConfiguration newConfigMember = currentConfig.Clone();
      newConfigMember.RecordRef = currentConfig.RecordRef;

      using (ConfigurationPropertyInspectorForm cpif = new ConfigurationPropertyInspectorForm(newConfigMember))
      {

        if (cpif.ShowDialog() == DialogResult.OK)
        {
          LECResponse status = LECResponse.LS_ERROR;
          // The setter is chosen by the original's runtime type, and the clone is cast to that
          // same type.
          if (this.currentConfig is LaserConfig)
          {
            status = LECLibrary.Instance.SetLaserProps(newConfigMember as LaserConfig);
          }
          else if (this.currentConfig is LensConfig)
          {
            status = LECLibrary.Instance.SetDeflectionSystemProps(newConfigMember as LensConfig);
          }
          else if (this.currentConfig is MotionConfig)
          {
            status = LECLibrary.Instance.SetMotionProps(newConfigMember as MotionConfig);
          }

          if (status != LECResponse.LS_OK)
          {
            taskdialog.Show(
              this.Handle,
              LocStr.GetLocStr(3046),
              LocStr.GetLocStr(3398),
              LocStr.GetLocStr(2975) + " " + status.ToString(),
              MessageBoxButtons.OK,
              MessageBoxIcon.Error);
            return;
          }
          // Subscribers see the old and the new values while currentConfig still holds the old
          // ones; Copy overwrites them right after.
          if (SelectionEdited != null)
          {
            SelectionEdited(this, currentConfig, newConfigMember);
          }
          // Copying into the original in place keeps currentConfig current. The reload then
          // reselects by the display name, which may have been changed in the form.
          currentConfig.Copy(newConfigMember);
          newDisplayName = currentConfig.DisplayName;
          this.ManageUI(newDisplayName);

        }
      }
    }

    /// <summary>
    /// A response method for when the copy button is pressed.
    /// </summary>
    /// <param name="sender">the class firing the event</param>
    /// <param name="e">the event args</param>
    private void buttonCopy_Click(object sender, EventArgs e)
    {
      // If the user didn't selection something, then return.
      if (this.currentConfig == null)
      {
        return;
      }
      string newDisplayName = string.Empty;
      LECResponse status = LECResponse.LS_ERROR;


      // The library creates the duplicate and returns its display name through the ref parameter.
      // On success, the list is reloaded with the copy selected.
      if (this.currentConfig is LaserConfig)
      {
        status = LECLibrary.Instance.CloneLaser(this.currentConfig as LaserConfig, ref newDisplayName);
      }
      else if (this.currentConfig is LensConfig)
      {
        status = LECLibrary.Instance.CloneDeflectionSystem(this.currentConfig as LensConfig, ref newDisplayName);
      }
      else if (this.currentConfig is MotionConfig)
      {
        status = LECLibrary.Instance.CloneMotion(this.currentConfig as MotionConfig, ref newDisplayName);
      }

      if (status != LECResponse.LS_OK)
      {
        taskdialog.Show(
          this.Handle,
          LocStr.GetLocStr(3046),
          LocStr.GetLocStr(3582),
          LocStr.GetLocStr(2975) + " " + status.ToString(),
          MessageBoxButtons.OK,
          MessageBoxIcon.Error);
        return;
      }
      this.ManageUI(newDisplayName);
    }

    /// <summary>
    /// A response method for when the export button is pressed.
    /// </summary>
    /// <param name="sender">the class firing the event</param>
    /// <param name="e">the event args</param>
    private void buttonExport_Click(object sender, EventArgs e)
    {
      // Any exception from the dialog, path building or file copying is logged and shown in a
      // dialog, and is not rethrown.
      try
      {
        if (this.currentConfig == null)
        {
          return;
        }
        using (FolderBrowserDialog exportDialog = new FolderBrowserDialog())
        {
          exportDialog.SelectedPath = Settings.Default.ConfigLibraryManagerExportDir;
          exportDialog.Description = LocStr.GetLocStr(1132);
          if (exportDialog.ShowDialog() == DialogResult.OK)
          {
            Settings.Default.ConfigLibraryManagerExportDir = exportDialog.SelectedPath;
            List<string> fileConflicts = new List<string>();

            // The exported file keeps the source's file name. For example, CurrentFilePath
            // "lasers\a.xml" with the chosen folder "Out" gives "Out\a.xml".
            string exportConfigPath = Path.Combine(exportDialog.SelectedPath,
              Path.GetFileName(currentConfig.CurrentFilePath));
            string exportCorrTablePath = string.Empty;

            if (File.Exists(exportConfigPath))
            {
              fileConflicts.Add(Path.GetFileName(exportConfigPath));
            }
            // Deflection-system configurations also export their correction table, named after the
            // file in CorrTablePath.
            if (currentConfig is LensConfig)
            {
              exportCorrTablePath = Path.Combine(exportDialog.SelectedPath,
                Path.GetFileName((currentConfig as LensConfig).CorrTablePath));
              if (File.Exists(exportCorrTablePath))
              {
                fileConflicts.Add(Path.GetFileName(exportCorrTablePath));
              }
            }

            // Conflicting names are joined one per line with CRLF for the warning. Choosing No
            // cancels the whole export, while Yes overwrites the existing files.
            if (fileConflicts.Count > 0)
            {
              string fileConflictsString = string.Empty;
              foreach (string conflict in fileConflicts)
              {
                if (fileConflictsString.Equals(string.Empty))
                {
                  fileConflictsString += conflict;
                }
                else
                {
                  fileConflictsString += "\r\n" + conflict;
                }
              }
              bool ignore = false;
              {
                DialogResult result = taskdialog.Show(
                  this.Handle,
                  LocStr.GetLocStr(3583),
                  LocStr.GetLocStr(3584),
                  fileConflictsString,
                  String.Empty,
                  ref ignore,
                  String.Empty,
                  MessageBoxButtons.YesNo,
                  MessageBoxIcon.Warning,
                  MessageBoxIcon.Error);
                if (result == DialogResult.No)
                {
                  return;
                }
              }
            } // end if (fileConflicts.Count > 0)
            // Sources are the stored paths combined with the library folder for the
            // configuration's type. If a stored path is already absolute, Path.Combine returns it
            // unchanged.
            string basePath = string.Empty;
            if (currentConfig is LensConfig)
            {
              basePath = LECLibrary.Instance.GetPath(LECFolderLocation.DeflectionSystemFolder);
            }
            else if (currentConfig is LaserConfig)
            {
              basePath = LECLibrary.Instance.GetPath(LECFolderLocation.LaserConfigFolder);
            }
            else if (currentConfig is MotionConfig)
            {
              basePath = LECLibrary.Instance.GetPath(LECFolderLocation.MotionConfigFolder);
            }

            // The final true allows File.Copy to overwrite, which the conflict prompt above has
            // already confirmed.
            File.Copy(
              Path.Combine(basePath, currentConfig.CurrentFilePath), 
              exportConfigPath, 
              true);

            // An empty target path means the item is not a LensConfig, so only the configuration
            // file is copied.
            if (!exportCorrTablePath.Equals(string.Empty))
            {
              File.Copy(
                Path.Combine(basePath, (currentConfig as LensConfig).CorrTablePath), 
                exportCorrTablePath, 
                true);
            }
          } // end if (exportDialog.ShowDialog() == DialogResult.OK)
        } // end using (FolderBrowserDialog exportDialog)
      } // end try
      catch (Exception ex)
      {
        // The entry is written with lf_Always. The dialog shows the message followed by the inner
        // exception, which adds nothing when there is none.
        LECLibrary.Instance.Log(LoggingFlag.lf_Always, "ConfigLibrarymanager.buttonExport_Click - EXCEPTION -" + ex.Message);
        taskdialog.Show(this.Handle, "Export", LocStr.GetLocStr(4363), ex.Message + "\r\n\r\n" + ex.InnerException, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }// end catch      
    }

    /// <summary>
    /// A response method for when the remove button is pressed.
    /// </summary>
    /// <param name="sender">the class firing the event</param>
    /// <param name="e">the event args</param>
    private void buttonRemove_Click(object sender, EventArgs e)
    {
      DialogResult result;
      // With the flag set, the confirmation carries a check box whose state comes back in newFlag.
      // Either way the user must answer Yes before anything is removed.
      if (askBeforeDeleteFlag)
      {
        bool newFlag = false;
        result = taskdialog.Show(
          this.Handle,
          LocStr.GetLocStr(1183),
          LocStr.GetLocStr(3604),
          currentConfig.DisplayName,
          LocStr.GetLocStr(3605),
          ref newFlag,
          String.Empty,
          MessageBoxButtons.YesNo,
          MessageBoxIcon.Warning,
          MessageBoxIcon.None);
        // The flag is updated before the No check, so ticking the box takes effect even when the
        // removal is cancelled.
        askBeforeDeleteFlag = !newFlag;
        if (result == DialogResult.No)
        {
          return;
        }
      }
      else
      {
        result = taskdialog.Show(
          this.Handle,
          LocStr.GetLocStr(1183),
          LocStr.GetLocStr(3604),
          currentConfig.DisplayName,
          MessageBoxButtons.YesNo,
          MessageBoxIcon.Warning);
        if (result == DialogResult.No)
        {
          return;
        }
      }

      // Starts as an error, so a configuration of an unrecognized subclass reports failure rather
      // than appearing to be removed.
      LECResponse status = LECResponse.LS_ERROR;

      if (this.currentConfig is LaserConfig)
      {
        status = LECLibrary.Instance.RemoveLaser(this.currentConfig as LaserConfig);
      }
      else if (this.currentConfig is LensConfig)
      {
        status = LECLibrary.Instance.RemoveDeflectionSystem(this.currentConfig as LensConfig);
      }
      else if (this.currentConfig is MotionConfig)
      {
        status = LECLibrary.Instance.RemoveMotion(this.currentConfig as MotionConfig);
      }

      if (status != LECResponse.LS_OK)
      {
        taskdialog.Show(
          this.Handle,
          LocStr.GetLocStr(3046),
          LocStr.GetLocStr(3567),
          LocStr.GetLocStr(2975) + " " + status.ToString(),
          MessageBoxButtons.OK,
          MessageBoxIcon.Error);
        return;
      }
      // An empty name means nothing is reselected: the selection buttons stay off and
      // SelectionChanged is raised with null arguments.
      this.ManageUI(String.Empty);
    }
    #endregion Responses To Form Controls
  }
}
