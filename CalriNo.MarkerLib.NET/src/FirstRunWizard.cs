using System;
using System.Windows.Forms;
using CalriNo.MarkerLib.NET.Properties;
using CalriNo.LocalizedStrings;
using System.IO;
using System.Security;
using System.Runtime;
using System.Security.Permissions;

namespace CalriNo.MarkerLib.NET
{
    internal sealed partial class FirstRunWizard : UserControl
    {
        private string activationKey = string.Empty;
        /// <summary>
        /// The default true matches radioButton10_1, which is checked at design time.
        /// </summary>
        private bool thisPC = true;
        private bool cancelMode = true;

        // Event
        public event CloseFormRequest CloseForm;

        // Delegate
        public delegate void CloseFormRequest(object sender, DialogResult dr);

        /// <summary>
        /// The home-page image is set in code after InitializeComponent, which creates the panel.
        /// </summary>
        public FirstRunWizard()
        {
            InitializeComponent();

            // Load image
            panelHomepageBitmap.BackgroundImage = Resources.laserwizardimage;
        }

        internal bool CancelMode
        {
            get { return cancelMode; }
            // This setter is private so the button caption and the close result cannot get out of
            // step. buttonCancel_Click reads this value to choose the DialogResult.
            private set
            {
                cancelMode = value;
                if (cancelMode == true)
                {
                    buttonCancel.Text = LocStr.GetLocStr(2);
                }
                else
                {
                    buttonCancel.Text = LocStr.GetLocStr(258);	// Finish
                }
            }
        }

        /// <summary>
        /// The constructor does not call this. The host must call it to replace the design-time
        /// placeholder texts.
        /// </summary>
        public void LocalizeStrings()
        {
            buttonBack.Text = LocStr.GetLocStr(594);    // &Back
            buttonNext.Text = LocStr.GetLocStr(595);  // &Next
            buttonCancel.Text = LocStr.GetLocStr(2);    // Cancel

            // Home page
            labelWelcome.Text = LocStr.GetLocStr(3038); // This wizard will guide you through the steps needed to activate software on this PC.
            labelDetails1.Text = LocStr.GetLocStr(3771);	// You will need to have your product key at hand.
            // The second welcome line is blanked so its design-time placeholder text never shows.
            labelDetails2.Text = string.Empty;
            labelPressNext.Text = LocStr.GetLocStr(592);    // Press Next to continue

            // Page 10
            labelHeaderTitle10.Text = LocStr.GetLocStr(3794);
            labelHeaderDetails10.Text = LocStr.GetLocStr(3795);
            radioButton10_1.Text = LocStr.GetLocStr(3774);
            radioButton10_2.Text = LocStr.GetLocStr(3775);

            // Page 8
            labelHeaderTitle8.Text = LocStr.GetLocStr(3772);
            labelHeaderDetails8.Text = LocStr.GetLocStr(3773);
            radioButton8_1.Text = LocStr.GetLocStr(3777);
            radioButton8_2.Text = LocStr.GetLocStr(3785);
            radioButton8_3.Text = LocStr.GetLocStr(3786);
            label8_1.Text = LocStr.GetLocStr(3778);
            label8_2.Text = LocStr.GetLocStr(3793);
            label8_3.Text = LocStr.GetLocStr(3791);

            // Page 7
            labelHeaderTitle7.Text = LocStr.GetLocStr(3777);
            labelHeaderDetails7.Text = LocStr.GetLocStr(3773);
            label7_1.Text = LocStr.GetLocStr(3778);
            label7_2.Text = LocStr.GetLocStr(3779);

            // Page 4
            labelHeaderTitle4.Text = LocStr.GetLocStr(3780);
            labelHeaderDetails4.Text = LocStr.GetLocStr(3796);

            // Page 6
            labelHeaderTitle6.Text = LocStr.GetLocStr(312);
        }

        /// <summary>
        /// Sets the Next state chosen by the caller, turns off Back on the home page, and switches
        /// Cancel into Finish mode on the last page.
        /// </summary>
        private void Manage(bool enableNext)
        {
            // Enable Back button when we're no longer on the first page
            buttonNext.Enabled = enableNext;
            buttonBack.Enabled = (wizardTabControl.CurrentPage == tabPageHome) ? false : true;
            // Only the last page switches the Cancel button into Finish mode. That is what makes
            // closing report OK instead of Cancel.
            CancelMode = (wizardTabControl.CurrentPage == tabPageLast) ? false : true;
        }

        /// <summary>
        /// Moves to the next page based on the current page and the thisPC route. Headers for the
        /// target page are filled in before the move.
        /// </summary>
        private void buttonNext_Click(object sender, EventArgs e)
        {
            bool nextButtonState = false;
            TabPage tp = null;

            if (wizardTabControl.CurrentPage == tabPageHome)
            {
                // Next button is always enabled on this page
                nextButtonState = true;

                // Work out which page to go next to
                tp = tabPageWhichPC;
            }
            else if (wizardTabControl.CurrentPage == tabPageWhichPC)
            {
                nextButtonState = true;

                if (thisPC == true)
                {
                    // Work out which page to go next to
                    tp = tabPageActivateThisPC;
                }
                else
                {
                    nextButtonState = false;
                    tp = tabPageEnterProductKey;
                }
            }
            else if (wizardTabControl.CurrentPage == tabPageActivateThisPC)
            {
                // The checked option on the activation page chooses the branch. If none is
                // checked, tp stays null.
                if (radioButton8_1.Checked == true)
                {
                    // Next button is enabled when product key is 29 characters long
                    nextButtonState = false;

                    // Work out which page to go next to
                    tp = tabPageEnterProductKey;
                }
                else if (radioButton8_2.Checked == true)
                {
                    nextButtonState = false;

                    // Work out which page to go next to
                    tp = tabPageImportFile;
                    // The import page header is set here and at the product-key branch with
                    // different texts, so the header shows which route led to the page.
                    this.labelHeaderTitle11.Text = LocStr.GetLocStr(3785);   // Import License File
                    this.labelHeaderDetails11.Text = LocStr.GetLocStr(3797);
                }
                else if (radioButton8_3.Checked == true)
                {
                    nextButtonState = false;

                    // Work out which page to go next to
                    tp = tabPageBrowseOutputFilePath;
                    // The folder page header differs between this route and the import-file route
                    // further down.
                    this.labelHeaderTitle12.Text = LocStr.GetLocStr(3786);   // Export License Request File
                    this.labelHeaderDetails12.Text = LocStr.GetLocStr(3784);
                }
            }
            else if (wizardTabControl.CurrentPage == tabPageEnterProductKey)
            {
                if (thisPC == true)
                {
                    // Next button is always disabled on this page as the authorization is in progress
                    nextButtonState = false;

                    // Work out which page to go next to
                    tp = tabPageBusyAuthorizing;
                }
                else
                {
                    // Next button is disabled as we want to prompt the user to enter
                    // the location of the output file
                    nextButtonState = false;

                    // Work out which page to go next to
                    tp = tabPageImportFile;
                    // On the other-computer route, the import page asks for a request file instead
                    // of a license file, matching the filter used in button11_1_Click.
                    this.labelHeaderTitle11.Text = LocStr.GetLocStr(3781);   // Import License File
                    this.labelHeaderDetails11.Text = LocStr.GetLocStr(3782);
                }
            }
            else if (wizardTabControl.CurrentPage == tabPageImportFile)
            {
                // Next button is validated on this page
                if (thisPC == true)
                {
                    System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                    // The path comes from the read-only text box that the open dialog filled.
                    LECDefinitions.LECResponse resp = licensemanager.ImportLicenseFile(textBox11_1.Text);
                    System.Windows.Forms.Cursor.Current = Cursors.Default;
                    if (resp != LECDefinitions.LECResponse.lsSUCCESS)
                    {
                        LECDefinitions.taskdialog.Show(this.Handle, 
                            LocStr.GetLocStr(3785),	// License File Import Error
                            LocStr.GetLocStr(3807), // Could not import license file:
                            LocStr.GetLocStr(2975)	// Error Code
								+ " " + resp.ToString(),
                            MessageBoxButtons.OK, 
                            MessageBoxIcon.Error);
                        // Returning here leaves the wizard on the import page with its buttons
                        // unchanged, so the operator can pick another file and press Next again.
                        return;
                    }
                    nextButtonState = false;

                    // Work out which page to go next to
                    tp = tabPageLast;
                    this.labelHeaderTitle6.Text = LocStr.GetLocStr(3804);
                    this.labelHeaderDetails6.Text = LocStr.GetLocStr(3792);
                }
                else
                {
                    nextButtonState = false;

                    // Work out which page to go next to
                    tp = tabPageBrowseOutputFilePath;
                    this.labelHeaderTitle12.Text = LocStr.GetLocStr(3798);
                    this.labelHeaderDetails12.Text = LocStr.GetLocStr(3799);
                }
            }
            else if (wizardTabControl.CurrentPage == tabPageBrowseOutputFilePath)
            {
                if (thisPC == true)
                {
                    string newPath = textBox12_1.Text;
                    string rawFileName = Environment.MachineName;
                    // The request file is named after this computer. For example, folder C:\Req on
                    // machine PC01 gives C:\Req\PC01.WibuCmRaC.
                    newPath = Path.Combine(newPath, rawFileName);
                    newPath += ".WibuCmRaC";

                    System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                    // The whole path, including the machine-name file name, is passed to the
                    // license manager.
                    LECDefinitions.LECResponse resp = licensemanager.GenerateLicenseRequestFile(newPath);
                    System.Windows.Forms.Cursor.Current = Cursors.Default;
                    if (resp != LECDefinitions.LECResponse.lsSUCCESS)
                    {
                        LECDefinitions.taskdialog.Show(this.Handle, 
                            LocStr.GetLocStr(3786),	// License Request File Error
                            LocStr.GetLocStr(3806),	// Could not create license request file:
                            LocStr.GetLocStr(2975)	// Error Code
								+ " " + resp.ToString(),
                            MessageBoxButtons.OK, 
                            MessageBoxIcon.Error);
                        // Returning here leaves the wizard on the folder page, so the operator can
                        // choose another folder and retry.
                        return;
                    }

                    // Next button is always enabled on this page
                    nextButtonState = true;

                    // Work out which page to go next to
                    tp = tabPageOutputFileCreated;
                    this.labelHeaderTitle13.Text = LocStr.GetLocStr(3788);   // Request File Created
                    this.labelHeaderDetails13.Text = LocStr.GetLocStr(3789);
                    this.label13_1.Text = LocStr.GetLocStr(3790);
                    // The created path is shown so the operator can find the file to send on.
                    this.textBox13_1.Text = newPath;
                    this.label13_2.Text = string.Empty;
                }
                else
                {
                    // Next button is always enabled on this page
                    nextButtonState = true;

                    // Work out which page to go next to
                    tp = tabPageBusyAuthorizing;
                    this.labelHeaderTitle4.Text = LocStr.GetLocStr(3800);
                    this.labelHeaderDetails4.Text = LocStr.GetLocStr(3801);
                }
            }
            else if (wizardTabControl.CurrentPage == tabPageBusyAuthorizing)
            {
                if (thisPC == true)
                {
                    nextButtonState = false;

                    // Work out which page to go next to
                    tp = tabPageLast;
                    this.labelHeaderTitle6.Text = LocStr.GetLocStr(3804);
                    this.labelHeaderDetails6.Text = LocStr.GetLocStr(3792);
                }
                else
                {
                    // Next button is always enabled on this page
                    nextButtonState = true;

                    // Work out which page to go next to
                    tp = tabPageOutputFileCreated;
                    this.labelHeaderTitle13.Text = LocStr.GetLocStr(3802);
                    this.labelHeaderDetails13.Text = LocStr.GetLocStr(3803);
                    this.label13_1.Text = LocStr.GetLocStr(3790);
                    this.label13_2.Text = string.Empty;
                }
            }
            else if (wizardTabControl.CurrentPage == tabPageOutputFileCreated)
            {
                // Both routes end on the last page. thisPC only selects which header texts appear
                // there.
                nextButtonState = false;
                tp = tabPageLast;

                // The texts on the last page depend on the route, so they are set here at the
                // moment of the move rather than in LocalizeStrings.
                if (thisPC == true)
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

            // If no branch above picked a page, for example when no option on the activation page
            // is checked, Next does nothing and the button state stays as it was.
            if (tp != null)
            {
                this.wizardTabControl.NextPage(tp);
                // Manage runs after the page change, so it judges Back and Cancel/Finish against
                // the new page.
                Manage(nextButtonState);
            }
        }

        private void buttonBack_Click(object sender, EventArgs e)
        {
            // Next is enabled on any page reached by Back, even on pages that start with Next
            // disabled when reached going forward.
            wizardTabControl.PreviousPage();

            // The previous page going back is always available
            Manage(true);
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Has the callback been setup? It should be assigned by the parent control
            if (CloseForm != null)
            {
                // Cancel mode closes with DialogResult.Cancel. Finish mode, on the last page,
                // closes with DialogResult.OK.
                if (CancelMode == true)
                {
                    CloseForm(this, DialogResult.Cancel);
                }
                else
                {
                    CloseForm(this, DialogResult.OK);
                }
            }
        }

        private void ValidateProductKey()
        {
            // Next is enabled only at exactly 29 characters. Only the length is checked, not the
            // characters or where the dashes are.
            buttonNext.Enabled = (textBox7_1.TextLength == 29) ? true : false; // 23 letters plus 6 dashes
        }

        private string OpenFileDialog(string title, string filter, string defaultFileName)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Title = title;
                dlg.Multiselect = false;
                dlg.Filter = filter;
                dlg.FileName = defaultFileName;
                dlg.InitialDirectory = Settings.Default.LicenseFileImportDir;

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // The chosen folder is remembered so the next open dialog starts there. This
                    // happens only when the operator confirms a file.
                    Settings.Default.LicenseFileImportDir = Path.GetDirectoryName(dlg.FileName);
                    return dlg.FileName;
                }
            }
            // A cancelled dialog yields an empty string rather than null, so callers can check
            // Length directly.
            return string.Empty;
        }

        private string BrowseForFolderDialog(string description)
        {
            using (FolderBrowserDialog dlg = new FolderBrowserDialog())
            {
                dlg.Description = description;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    return dlg.SelectedPath;
                }
            }
            // A cancelled dialog yields an empty string rather than null.
            return string.Empty;
        }

        private void whichPC_CheckedChanged(object sender, EventArgs e)
        {
            // Both "which PC" radio buttons share this handler. The value depends on which button
            // raised the event, not on its Checked state.
            thisPC = (sender == radioButton10_1);
        }

        private void textBox7_1_TextChanged(object sender, EventArgs e)
        {
            ValidateProductKey();
        }

        private void button11_1_Click(object sender, EventArgs e)
        {
            string importFileTitle = string.Empty;
            string importFileFilter = string.Empty;
            string importFileName = string.Empty;

            // The open dialog filter follows the route: license files on this PC, request files
            // otherwise.
            if (thisPC == true)
            {
                importFileTitle = LocStr.GetLocStr(3785);
                importFileFilter = "License File|*.WibuCmRaU";
                importFileName = "*.WibuCmRaU";
            }
            else
            {
                importFileTitle = LocStr.GetLocStr(3781);
                importFileFilter = "License Request File|*.WibuCmRaC";
                importFileName = "*.WibuCmRaC";
            }

            // Setting the text raises TextChanged, which enables or disables Next. A cancelled
            // dialog returns an empty string and so disables it.
            textBox11_1.Text = OpenFileDialog(importFileTitle, importFileFilter,  importFileName);
        }

        private void button12_1_Click(object sender, EventArgs e)
        {
            string filePathDescription = string.Empty;

            // The folder dialog prompt follows the route taken.
            if (thisPC == true)
            {
                filePathDescription = LocStr.GetLocStr(3784);
            }
            else
            {
                filePathDescription = LocStr.GetLocStr(3799);
            }

            // Setting the text raises TextChanged. An empty result from a cancelled folder dialog
            // disables Next.
            textBox12_1.Text = BrowseForFolderDialog(filePathDescription);
        }

        private void textBox12_1_TextChanged(object sender, EventArgs e)
        {
            // The folder box is read-only, so it only changes through the browse button, and any
            // non-empty path counts as chosen.
            buttonNext.Enabled = (textBox12_1.Text.Length > 0) ? true : false;
        }

        private void textBox11_1_TextChanged(object sender, EventArgs e)
        {
            // The file box is read-only, so only the open dialog fills it, and any non-empty path
            // enables Next.
            buttonNext.Enabled = (textBox11_1.Text.Length > 0) ? true : false;
        }
    }
}
