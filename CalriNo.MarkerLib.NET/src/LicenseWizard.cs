/*
 * A user control that walks the user through licensing as a page-by-page wizard, held on a
 * WizardTabControl. buttonNext_Click reads the current page, the thisPC flag and the radio
 * choices, fills the next page's texts and moves there. On the action pages it calls
 * licensemanager, creating a license container first and then activating, importing or writing a
 * request file, or exporting a license file for another computer. Manage then sets the button
 * states, and the Cancel button raises CloseForm with a DialogResult that depends on whether the
 * last page is shown.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using CalriNo.MarkerLib.NET.Properties;
using CalriNo.LocalizedStrings;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
  public sealed partial class LicenseWizard : UserControl
  {

    /// <summary>
    /// Signature of the CloseForm event; the DialogResult tells the host form how the wizard ended.
    /// </summary>
    public delegate void CloseFormRequest(Object sender, DialogResult dr);
    /// <summary>
    /// Backing delegate for CloseForm; it is null while nothing is subscribed, and
    /// buttonCancel_Click checks for that before raising it.
    /// </summary>
    private CloseFormRequest closeForm;

    public event CloseFormRequest CloseForm
    {
      add { closeForm += value; }
      remove { closeForm -= value; }
    }

    /// <summary>
    /// Holds an empty string from the start; the activation key that is actually used is read from
    /// textBox7_1.
    /// </summary>
    string activationKey = String.Empty;
    /// <summary>
    /// Starts true to match radioButton10_1, which the designer checks by default;
    /// whichPC_CheckedChanged updates it, and it picks the branch taken on the key, import,
    /// output-folder and output-file pages.
    /// </summary>
    bool thisPC = true;
    /// <summary>
    /// Starts true, so the Cancel button reports DialogResult.Cancel until Manage reaches the last
    /// page.
    /// </summary>
    bool cancelMode = true;

    /// <summary>
    /// Setting this also relabels the Cancel button, so button text and close result always change
    /// together.
    /// </summary>
    internal bool CancelMode
    {
      get 
      { return cancelMode; }
      private set 
      { 
        cancelMode = value;
        if (cancelMode)
        {
          buttonCancel.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(2);
        }
        else
        {
          buttonCancel.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(258);
        }
      }
    }

    /// <summary>
    /// InitializeComponent must run first because the following lines use the controls it creates;
    /// the wizard then opens on the home page.
    /// </summary>
    public LicenseWizard()
    {
      InitializeComponent();
      this.panelHomepageBitmap.BackgroundImage = CalriNo.MarkerLib.NET.Properties.Resources.laserwizardimage;
      wizardTabControl.NextPage(this.tabPageHome);
    }

    /// <summary>
    /// Replaces the designer's placeholder texts with localized strings. The headers of the import,
    /// output-folder and output-file pages are not set here because buttonNext_Click fills them
    /// according to the path taken.
    /// </summary>
    public void LocalizeStrings()
    {
      this.buttonBack.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(594);
      this.buttonNext.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(595);
      this.buttonCancel.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(2);

      this.labelWelcome.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3038);
      this.labelDetails1.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3771);
      this.labelDetails2.Text = String.Empty;
      this.labelPressNext.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(592);

      this.labelHeaderTitle10.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3794);
      this.labelHeaderDetails10.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3795);

      this.radioButton10_1.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3774);
      this.radioButton10_2.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3775);

      this.labelHeaderTitle8.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3772);
      this.labelHeaderDetails8.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3773);

      this.radioButton8_1.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3777);
      this.radioButton8_2.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3785);
      this.radioButton8_3.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3786);

      this.label8_1.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3778);
      this.label8_2.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3793);
      this.label8_3.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3791);

      this.labelHeaderTitle7.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3777);
      this.labelHeaderDetails7.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3773);

      this.label7_1.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(3778);
      this.label7_3.Text = String.Empty;

      this.labelHeaderTitle6.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(312);
      this.label6_1.Text = String.Empty;
    }

    /// <summary>
    /// Called after every page move. Next follows the argument except on tabPageLast, where it is
    /// always off; Back is off only on the home page; CancelMode goes false only on the last page.
    /// For example, reaching tabPageLast with enableNext true leaves Next disabled, Back enabled
    /// and Cancel closing with OK.
    /// </summary>
    void Manage(bool enableNext)
    {
      this.buttonNext.Enabled = enableNext;
      if (wizardTabControl.CurrentPage == tabPageLast)
      {
        this.buttonNext.Enabled = false;
      }
      this.buttonBack.Enabled = wizardTabControl.CurrentPage != tabPageHome;
      CancelMode = wizardTabControl.CurrentPage != tabPageLast;
    }

    /// <summary>
    /// Works as a state machine keyed on the current page; each branch sets the target page and
    /// whether Next starts enabled, and the text-changed handlers enable Next later once the page
    /// has valid input.
    /// </summary>
    void buttonNext_Click(object sender, EventArgs e)
    {
      Boolean enableNext = false;
      TabPage nextTabPage = null;

      if (wizardTabControl.CurrentPage == tabPageHome)
      {
        enableNext = true;
        nextTabPage = this.tabPageWhichPC;
      }
      else if (wizardTabControl.CurrentPage == this.tabPageWhichPC)
      {
        // For this computer the user chooses a method next; for another computer the wizard goes
        // straight to key entry, with Next off until the key is valid.
        if (this.thisPC)
        {
          enableNext = true;
          nextTabPage = this.tabPageActivateThisPC;
        }
        else
        {
          enableNext = false;
          nextTabPage = this.tabPageEnterProductKey;
        }
      }
      else if (wizardTabControl.CurrentPage == this.tabPageActivateThisPC)
      {
        if (radioButton8_1.Checked)
        {
          enableNext = false;
          nextTabPage = this.tabPageEnterProductKey;
        }
        else if (radioButton8_2.Checked)
        {
          enableNext = false;
          nextTabPage = this.tabPageImportFile;
          // The import page is shared by both paths, so its header is filled here with the wording
          // for importing a license file.
          this.labelHeaderTitle11.Text = LocStr.GetLocStr(3785);
          this.labelHeaderDetails11.Text = LocStr.GetLocStr(3797);
        }
        else if (radioButton8_3.Checked)
        {
          enableNext = false;
          nextTabPage = this.tabPageBrowseOutputFilePath;
          this.labelHeaderTitle12.Text = LocStr.GetLocStr(3786);
          this.labelHeaderDetails12.Text = LocStr.GetLocStr(3784);
        }
      }
      else if (wizardTabControl.CurrentPage == this.tabPageEnterProductKey)
      {
        // For this computer the key is activated at once and the result is shown on tabPageLast.
        if (this.thisPC)
        {
          this.label7_3.Text = LocStr.GetLocStr(3801);
          // Refresh repaints the status text right away, since the calls below block the UI thread
          // until they return.
          this.label7_3.Refresh();
          Cursor.Current = Cursors.WaitCursor;

          // A container must be created before activation; if that fails, a generic message is
          // shown instead of the mapped activation error.
          LECResponse result = licensemanager.CreateLicenseContainer();
          if (result == LECResponse.LEC_NoError)
          {
            result = licensemanager.ActivateLicense(textBox7_1.Text);
            if(result == LECResponse.LEC_NoError)
            {
              this.labelHeaderTitle6.Text = LocStr.GetLocStr(3804);
              this.labelHeaderDetails6.Text = LocStr.GetLocStr(3792);
              this.label6_1.Text = LocStr.GetLocStr(603);
            }
            else
            {
              this.labelHeaderTitle6.Text = LocStr.GetLocStr(3822);
              this.labelHeaderDetails6.Text = GetErrorString(result);
            }
          }
          else
          {
            this.labelHeaderTitle6.Text = LocStr.GetLocStr(3822);
            this.labelHeaderDetails6.Text = LocStr.GetLocStr(3824);
          }

          // Whatever the result, the wizard goes to the last page with the cursor restored.
          Cursor.Current = Cursors.Default;
          enableNext = false;
          nextTabPage = this.tabPageLast;
        }
        else
        {
          enableNext = false;
          // For another computer, after the key is entered the user picks that computer's request
          // file.
          nextTabPage = this.tabPageImportFile;
          this.labelHeaderTitle11.Text = LocStr.GetLocStr(3781);
          this.labelHeaderDetails11.Text = LocStr.GetLocStr(3782);
        }
      }
      else if (wizardTabControl.CurrentPage == this.tabPageImportFile)
      {
        // Same container-then-action sequence as key activation, here importing the chosen license
        // file.
        if (this.thisPC)
        {
          Cursor.Current = Cursors.WaitCursor;
          LECResponse result = licensemanager.CreateLicenseContainer();
          if (result == LECResponse.LEC_NoError)
          {
            result = licensemanager.ImportLicenseFile(textBox11_1.Text);
            if (result == LECResponse.LEC_NoError)
            {
              this.labelHeaderTitle6.Text = LocStr.GetLocStr(3804);
              this.labelHeaderDetails6.Text = LocStr.GetLocStr(3792);
              this.label6_1.Text = LocStr.GetLocStr(603);
            }
            else
            {
              this.labelHeaderTitle6.Text = LocStr.GetLocStr(3822);
              this.labelHeaderDetails6.Text = GetErrorString(result);
            }
          }
          else
          {
            this.labelHeaderTitle6.Text = LocStr.GetLocStr(3822);
            this.labelHeaderDetails6.Text = LocStr.GetLocStr(3824);
          }

          Cursor.Current = Cursors.Default;
          enableNext = false;
          nextTabPage = this.tabPageLast;
        }
        else
        {
          enableNext = false;
          // For another computer, the user next picks where to write the exported license file.
          nextTabPage = this.tabPageBrowseOutputFilePath;
          this.labelHeaderTitle12.Text = LocStr.GetLocStr(3798);
          this.labelHeaderDetails12.Text = LocStr.GetLocStr(3799);
        }
      }
      else if (wizardTabControl.CurrentPage == this.tabPageBrowseOutputFilePath)
      {

        if (this.thisPC)
        {
          // Builds the request file path from the chosen folder, the machine name and the request
          // extension; for example, folder C:\Out on machine PC1 gives C:\Out\PC1 followed by that
          // extension.
          String output = textBox12_1.Text;
          String computerName = Environment.MachineName;
          output = Path.Combine(output, computerName);
          output += ".WibuCmRaC";

          Cursor.Current = Cursors.WaitCursor;

          LECResponse result = licensemanager.CreateLicenseContainer();
          if (result == LECResponse.LEC_NoError)
          {
            result = licensemanager.GenerateLicenseRequestFile(output);
            if (result == LECResponse.LEC_NoError)
            {
              this.labelHeaderTitle13.Text = LocStr.GetLocStr(3788);
              this.labelHeaderDetails13.Text = LocStr.GetLocStr(3789);
              this.label13_1.Text = LocStr.GetLocStr(3790);
              this.textBox13_1.Text = output;
              this.label13_2.Text = String.Empty;
              // Only a successful request file leads to the output-file page, with Next enabled;
              // both failure cases go to the last page.
              enableNext = true;
              nextTabPage = this.tabPageOutputFileCreated;
            }
            else
            {
              this.labelHeaderTitle6.Text = LocStr.GetLocStr(3825);
              this.labelHeaderDetails6.Text = GetErrorString(result);
              enableNext = false;
              nextTabPage = this.tabPageLast;
            }
          }
          else
          {
            this.labelHeaderTitle6.Text = LocStr.GetLocStr(3825);
            this.labelHeaderDetails6.Text = LocStr.GetLocStr(3824);
              enableNext = false;
              nextTabPage = this.tabPageLast;
          }

          Cursor.Current = Cursors.Default;
        }
        else
        {
          this.label7_3.Text = LocStr.GetLocStr(3801);
          this.label7_3.Refresh();

          // The key typed earlier on the product key page, the request file picked on the import
          // page and the folder chosen here together give the export inputs.
          String activationkey = textBox7_1.Text;
          // Keeps the text after the last backslash; with no backslash, LastIndexOf returns -1, so
          // the whole text is kept.
          String filename = this.textBox11_1.Text.Substring(this.textBox11_1.Text.LastIndexOf('\\') + 1);
          String outputDirectory = textBox12_1.Text;
          String output = Path.Combine(outputDirectory, filename);
          // Swaps the request extension for the license extension. Replace is case-sensitive and
          // changes every occurrence; for example, request D:\in\PC1 with folder E:\out gives
          // E:\out\PC1 with the license extension.
          output = output.Replace(".WibuCmRaC", ".WibuCmRaU");

          LECResponse result = licensemanager.ExportLicenseFile(activationkey, textBox11_1.Text, output);
          if (result == LECResponse.LEC_NoError)
          {
            this.labelHeaderTitle6.Text = LocStr.GetLocStr(3802);
            this.labelHeaderDetails6.Text = LocStr.GetLocStr(3803);
          }
          else
          {
            this.labelHeaderTitle6.Text = LocStr.GetLocStr(3823);
            this.labelHeaderDetails6.Text = GetErrorString(result);
          }

          Cursor.Current = Cursors.Default;
          enableNext = false;
          nextTabPage = this.tabPageLast;
        }
      }
      else if (wizardTabControl.CurrentPage == this.tabPageOutputFileCreated)
      {
        // This page only leads on to the last page; its header texts depend on the path.
        enableNext = false;
        nextTabPage = this.tabPageLast;

        if (this.thisPC)
        {
          this.labelHeaderTitle6.Text = LocStr.GetLocStr(3787);
          this.labelHeaderDetails6.Text = LocStr.GetLocStr(3789);
        }
        else
        {
          this.labelHeaderTitle6.Text = LocStr.GetLocStr(3805);
          this.labelHeaderDetails6.Text = LocStr.GetLocStr(3803);
        }
      }

      // No branch matched, for example on tabPageLast, so nothing changes.
      if (nextTabPage == null)
      { return; }

      // The page must change before Manage runs, because Manage reads CurrentPage.
      wizardTabControl.NextPage(nextTabPage);
      Manage(enableNext);
    }

    void buttonBack_Click(object sender, EventArgs e)
    {
      wizardTabControl.PreviousPage();
      // Next is re-enabled on the previous page without checking that page's input; on the last
      // page Manage still turns it off.
      Manage(true);
    }

    void buttonCancel_Click(object sender, EventArgs e)
    {
      // With no subscriber, the click does nothing.
      if (closeForm == null) { return; }
      if (CancelMode)
      {
        closeForm(this, DialogResult.Cancel);
        return;
      }
      else
      {
        closeForm(this, DialogResult.OK);
        return;
      }
    }

    void ValidateProductKey()
    {
      // Accepts exactly five groups of five uppercase letters or digits joined by hyphens, 29
      // characters in all; the textbox's Upper casing converts lowercase input before this check.
      System.Text.RegularExpressions.Regex productKeyRegex = new System.Text.RegularExpressions.Regex("^([A-Z0-9]{5}-){4}[A-Z0-9]{5}$");
      this.buttonNext.Enabled = productKeyRegex.IsMatch(this.textBox7_1.Text);
    }

    /// <summary>
    /// Opens in the remembered import folder and stores the folder of the chosen file for the next
    /// call; returns an empty string on cancel.
    /// </summary>
    string OpenFileDialog(string title, string filter, string defaultFileName)
    {
      using (OpenFileDialog dialog = new OpenFileDialog())
      {
        dialog.Title = title;
        dialog.Multiselect = false;
        dialog.Filter = filter;
        dialog.FileName = defaultFileName;
        dialog.InitialDirectory = Settings.Default.LicenseFileImportDir;

        if (dialog.ShowDialog() == DialogResult.OK)
        {
          Settings.Default.LicenseFileImportDir = Path.GetDirectoryName(dialog.FileName);

          return dialog.FileName;
        }
      }

      return String.Empty;
    }

    /// <summary>
    /// Returns the chosen folder, or an empty string when the dialog is cancelled.
    /// </summary>
    String BrowseForFolderDialog(string description)
    {
      using (FolderBrowserDialog dialog = new FolderBrowserDialog())
      {
        dialog.Description = description;
        if (dialog.ShowDialog() == DialogResult.OK)
        {
          return dialog.SelectedPath;
        }
      }

      return String.Empty;
    }

    /// <summary>
    /// Maps known failure codes to localized messages; any other code is shown by its enum name.
    /// </summary>
    String GetErrorString(LECResponse r)
    {
      switch (r)
      {
        case LECResponse.LEC_LicenseExpired:
          return LocStr.GetLocStr(4040);
        case LECResponse.LEC_CmContainerNotFound:
          return LocStr.GetLocStr(3826);
        case LECResponse.LEC_ActKeyAlreadyUsed:
          return LocStr.GetLocStr(3827);
        case LECResponse.LEC_ActKeyIncludesMaxActivations:
          return LocStr.GetLocStr(3828);
        case LECResponse.LEC_ActivationFailed:
          return LocStr.GetLocStr(3829);
        case LECResponse.LEC_LicenseFileContentError:
          return LocStr.GetLocStr(3834);
        case LECResponse.LEC_LicenseFileNotFound:
          return LocStr.GetLocStr(3830);
        case LECResponse.LEC_NoIntegrityCodeFound:
          return LocStr.GetLocStr(3831);
        case LECResponse.LEC_NoMatchingCmContainerFound:
          return LocStr.GetLocStr(3832);
        case LECResponse.LEC_NoReferenceCodeFound:
          return LocStr.GetLocStr(3833);
        default:
          return r.ToString();
      }
    }

    void whichPC_CheckedChanged(object sender, EventArgs e)
    {
      // Both radio buttons share this handler; the flag comes from which button raised the event,
      // not from its Checked state.
      this.thisPC = (sender == this.radioButton10_1);
    }

    private void textBox7_1_TextChanged(object sender, EventArgs e)
    {
      // Trims surrounding spaces from the key; assigning Text can re-enter this handler with text
      // that is already trimmed.
      String str = this.textBox7_1.Text.Trim();
      this.textBox7_1.Text = str;
      this.ValidateProductKey();
    }

    private void button11_1_Click(object sender, EventArgs e)
    {
      String title = String.Empty;
      String filter = String.Empty;
      String defaultFileName = String.Empty;

      // On this computer the user imports a license file; for another computer the user selects
      // that computer's request file.
      if (this.thisPC)
      {
        title = LocStr.GetLocStr(3785);
        filter = "License File|*.WibuCmRaU";
        defaultFileName = "*.WibuCmRaU";
      }
      else
      {
        title = LocStr.GetLocStr(3781);
        filter = "License Request File|*.WibuCmRaC";
        defaultFileName = "*.WibuCmRaC";
      }

      this.textBox11_1.Text = OpenFileDialog(title, filter, defaultFileName);
    }

    private void button12_1_Click(object sender, EventArgs e)
    {
      String description = String.Empty;

      if (this.thisPC)
      {
        description = LocStr.GetLocStr(3784);
      }
      else
      {
        description = LocStr.GetLocStr(3799);
      }
    
      // A cancelled dialog puts an empty string here, which turns Next off through
      // textBox12_1_TextChanged if the text changes.
      this.textBox12_1.Text = BrowseForFolderDialog(description);
    }

    private void textBox12_1_TextChanged(object sender, EventArgs e)
    {
      // Next is allowed only once a folder has been chosen.
      this.buttonNext.Enabled = (this.textBox12_1.Text.Length > 0);
    }

    private void textBox11_1_TextChanged(object sender, EventArgs e)
    {
      // Next is allowed only once a file has been chosen.
      this.buttonNext.Enabled = (this.textBox11_1.Text.Length > 0);
    }
  }
}
