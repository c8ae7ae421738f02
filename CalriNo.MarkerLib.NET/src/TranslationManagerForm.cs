using System;
using System.IO;
using System.Collections.Generic;
using System.Collections;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using System.Globalization;
using CalriNo.LocalizedStrings;
using CalriNo.LECDefinitions;


namespace CalriNo.MarkerLib.NET {
    public partial class TranslationManagerForm : Form {
        class Record {
            internal object key;
            internal object value;
            internal Record(object key, object value) {
                this.key = key;
                this.value = value;
            }
        }

        // Member variables ----------------------------------------------------
        private string currentFileName = String.Empty;
        private List<CultureInfo> availableCultures;
        private List<string> importedStringList = new List<string>();

        private bool translationDirty;

        // The last selected item
        private object currentLanguageComboBoxSelectedObject;

        // Strings we localize
        private string selectLanguageString = String.Empty;
        private string notInLibraryString = String.Empty;
        private string importString = String.Empty;
        private string saveAsString = String.Empty;
        private string dirtyMessage = String.Empty;

        public TranslationManagerForm() {
            InitializeComponent();
            // The handle is forced into existence here because CheckIfDirty passes this.Handle to
            // the task dialog.
            if (!IsHandleCreated) this.CreateHandle();
            LocalizeStrings();
        }

        private void LocalizeStrings() {
            this.Text = LocStr.GetLocStr(3578);
            this.fileToolStripMenuItem.Text = LocStr.GetLocStr(3);
            this.newLocalizationToolStripMenuItem.Text = LocStr.GetLocStr(3580);
            this.importToolStripMenuItem.Text = LocStr.GetLocStr(6);
            this.saveToolStripMenuItem.Text = LocStr.GetLocStr(80);
            this.saveAsToolStripMenuItem.Text = LocStr.GetLocStr(81);
            this.toolStripLabelLanguageLibrary.Text = LocStr.GetLocStr(4445);
            this.editToolStripMenuItem.Text = LocStr.GetLocStr(14);
            this.cutToolStripMenuItem.Text = LocStr.GetLocStr(302);
            this.copyToolStripMenuItem.Text = LocStr.GetLocStr(303);
            this.pasteToolStripMenuItem.Text = LocStr.GetLocStr(304);
            this.dataGridView.Columns[0].HeaderText = LocStr.GetLocStr(1475);
            this.dataGridView.Columns[1].HeaderText = LocStr.GetLocStr(3576);
            this.dataGridView.Columns[2].HeaderText = LocStr.GetLocStr(3577);
            this.newToolStripButton.ToolTipText = LocStr.GetLocStr(3580);
            this.importToolStripButton.ToolTipText = LocStr.GetLocStr(86);
            this.saveToolStripButton.ToolTipText = LocStr.GetLocStr(80);
            this.saveAsToolStripButton.ToolTipText = LocStr.GetLocStr(81);
            this.cutToolStripButton.ToolTipText = LocStr.GetLocStr(302);
            this.copyToolStripButton.ToolTipText = LocStr.GetLocStr(303);
            this.pasteToolStripButton.ToolTipText = LocStr.GetLocStr(304);
            this.toolStripComboBoxLanguages.ToolTipText = LocStr.GetLocStr(3581);
            // This overwrites the tooltip set on the line above, so only 4446 is shown.
            this.toolStripComboBoxLanguages.ToolTipText = LocStr.GetLocStr(4446);
            selectLanguageString = LocStr.GetLocStr(3579);
            notInLibraryString = LocStr.GetLocStr(4444);
            importString = LocStr.GetLocStr(86);
            saveAsString = LocStr.GetLocStr(81);
            dirtyMessage = LocStr.GetLocStr(4443);
        }

        // Functions -----------------------------------------------------------
        internal void InitializeForm() {
            // Indexes are turned on for the whole library while this form is open and turned off
            // again in FormClosed. Raising the culture change event makes other windows redraw
            // with the new setting.
            CalriNo.LocalizedStrings.LocStr.ShowIndexes = true;
            LECLibrary.Instance.CultureChangeEvent(this);

            //format form from settings
            this.StartPosition = FormStartPosition.Manual;
            Location = Properties.Settings.Default.TranslationFormLocation;
            Size = Properties.Settings.Default.TranslationFormSize;
            // The saved state only ever holds Normal or Maximized, because FormClosing stores a
            // minimized window as Normal.
            WindowState = (FormWindowState)Properties.Settings.Default.TranslationFormWindowState;

            //Get a list of available languages
            availableCultures = LocStr.GetAvailableCultureCollection();

            // The base strings come from the "en" set, so English is the reference column whatever
            // culture is current.
            ResourceSet rs = LocStr.GetResourceSet(new CultureInfo("en"), false, true);
            IDictionaryEnumerator idEnum = rs.GetEnumerator();

            //Make the base language records and populate DataGridView, keys are strings here
            List<Record> records = new List<Record>();
            while (idEnum.MoveNext()) records.Add(new Record(idEnum.Key, idEnum.Value));
            // Row numbers double as resource keys, so the grid gets one row per base record plus
            // two spare rows. A record keyed 5 lands in row 5. Keys are expected to run from 1 up
            // without large gaps; a key of records.Count + 2 or more falls outside the grid.
            dataGridView.Rows.Add(records.Count + 2); // +2 for 0 and 1 index so display is ok
            int key = 0;
            // Any key that fails Convert.ToInt32 or falls outside the rows ends the whole loop
            // silently, leaving every later record unshown.
            try {
                foreach (Record record in records) {
                    key = Convert.ToInt32(record.key);
                    // Keys of 0 or below are skipped, so row 0 never gets an index or base string.
                    if (key > 0) { //Cutting out row 0 as it is empty
                        dataGridView.Rows[Convert.ToInt32(record.key)].Cells[0].Value = record.key;
                        dataGridView.Rows[Convert.ToInt32(record.key)].Cells[1].Value = record.value;
                    }
                }
            } catch (Exception) {
            }

            // The grid opens on the current UI culture. For English the combo shows the prompt
            // string and editing controls stay locked.
            CultureItem ci = new CultureItem(Thread.CurrentThread.CurrentUICulture);
            SetLangaugeComboBoxDisplayString(ci);

            PopulateLocalizedStrings(ci);
        }

        // The only time we popultate the ComboBox is when we hit the drop down button
        // This should be quick, but there is the chance we can skew the SelectedItem
        // that we save to compare against.
        private void PopulateLanguageComboBoxWithAvailableCultures() {
            // The combo is filled only when the drop-down opens, so Items at other times hold just
            // the single display entry set below.
            toolStripComboBoxLanguages.BeginUpdate();
            toolStripComboBoxLanguages.Items.Clear();
            foreach (CultureInfo ci in availableCultures)
                toolStripComboBoxLanguages.Items.Add(new CultureItem(ci));
            toolStripComboBoxLanguages.EndUpdate();
        }

        /// <summary>
        /// Takes the Strings from the objects and depending on the type of the object populates the ComboBox.
        /// Also it selects the current item.
        /// </summary>
        /// <param name="o">An ojbect containing a reference to a file name or a Culture Info.</param>
        private void SetLangaugeComboBoxDisplayString(object o) {
            // A null argument leaves the combo and the control lock state untouched.
            if (o == null) return;

            toolStripComboBoxLanguages.BeginUpdate();
            toolStripComboBoxLanguages.Items.Clear();
            bool enUS = false;
            if (o is CultureItem) {
                CultureItem c = o as CultureItem;
                // We dont include base (en) language files.
                if (c.cultureInfo.TwoLetterISOLanguageName.Equals("en")) {
                    toolStripComboBoxLanguages.Items.Add(selectLanguageString);
                    enUS = true;
                }
                else toolStripComboBoxLanguages.Items.Add(o);
                // The combo always holds exactly one item after this method runs, either the
                // culture or a placeholder string, and it is always selected.
                toolStripComboBoxLanguages.SelectedIndex = 0;
            } else if (o is string) { // Passing in a file name from an import
                // An imported file shows a fixed "not in library" label, not the file name. The
                // name only marks which branch runs.
                toolStripComboBoxLanguages.Items.Add(notInLibraryString);
                toolStripComboBoxLanguages.SelectedIndex = 0;
            }
            toolStripComboBoxLanguages.EndUpdate();
            ManageControls(enUS);
        }


        /// <summary>
        /// Takes object that has a Culture Info or a File Name string
        /// If it has Culture Info it gets all translations in the base class library created by WinForms Apps
        /// followed by creating a list of records to iterate through.
        /// 
        /// If a File Name String it is assumed that the ImportFile Dialog passed in a string and checks
        /// a list of strings the user imported from the *.tlf file.
        /// </summary>
        /// <param name="o">An object that is either a Culture Info, or a string containing the filename.</param>
        private void PopulateLocalizedStrings(object o) {
            if (o == null) return;

            if (o is CultureItem) {
                CultureItem culture = o as CultureItem;
                //clear out grid
                foreach (DataGridViewRow row in dataGridView.Rows) {
                    // Column 2 is cleared before the English check, so choosing English leaves an
                    // empty translation column.
                    row.Cells[2].Value = String.Empty; // Clear out current cell
                }

                // Returning here also skips the dirty reset at the end. This is harmless only
                // because the caller checked dirtiness first.
                if (culture.cultureInfo.TwoLetterISOLanguageName.Equals("en"))
                    return;

                //get and populate Localization DataGridView
                ResourceSet rs = LocStr.GetResourceSet(new CultureInfo(culture.cultureInfo.Name), true, false);
                IDictionaryEnumerator idEnum = rs.GetEnumerator();

                List<Record> records = new List<Record>();

                while (idEnum.MoveNext()) records.Add(new Record(idEnum.Key, idEnum.Value));

                int key = 0;
                foreach (Record record in records) {
                    key = Convert.ToInt32(record.key);
                    if (key > 0) { //Cutting out row 0 as it is empty
                        // A key outside the grid rows throws here, because this loop has no try
                        // block unlike the one in InitializeForm.
                        dataGridView.Rows[Convert.ToInt32(record.key)].Cells[2].Value = record.value;
                    }
                }
            } else if (o is string) { // Import
                // An empty import list leaves the current translations, the dirty flag and the
                // button states unchanged.
                if (importedStringList.Count == 0) return; // User gave us nothing... bail out quick.
                //clear out grid
                foreach (DataGridViewRow row in dataGridView.Rows) {
                    row.Cells[2].Value = String.Empty; // Clear out current cell
                }
                for (int j = 0; j < importedStringList.Count; j++) {
                    // Line 0 of an imported file is its header line, so it is never placed in the
                    // grid.
                    if (j != 0) {//Index 0 of the DataGridView string is this token.
                        // The imported line number is the row number. Extra lines beyond the last
                        // row are dropped instead of adding rows.
                        if (j > (dataGridView.Rows.Count - 1)) break; // stop the user change from crashing us
                        dataGridView.Rows[j].Cells[2].Value = importedStringList[j];
                    }
                }
            }
            // Freshly loaded text counts as unsaved-free, so Save and Save As stay disabled until
            // a cell is edited.
            translationDirty = false;
            saveToolStripButton.Enabled = false;
            saveAsToolStripButton.Enabled = false;
        }


        /// <summary>
        /// If we select English from the Drop Down we want to lock the 
        /// user out from overwriting the base language.
        /// </summary>
        /// <param name="lockControls">True if we want to lock user input</param>
        private void ManageControls(bool lockControls) {
            saveToolStripButton.Enabled = !lockControls;
            saveAsToolStripButton.Enabled = !lockControls;
            cutToolStripButton.Enabled = !lockControls;
            copyToolStripButton.Enabled = !lockControls;
            pasteToolStripButton.Enabled = !lockControls;
        }


        /// <summary>
        /// Clear the current localized strings.
        /// </summary>
        private void NewClick() {
            DialogResult dr = CheckIfDirty();
            // Cancel in the save prompt, or a cancelled Save As dialog, stops the clear.
            if (dr != DialogResult.OK) return;
            foreach (DataGridViewRow row in dataGridView.Rows) {
                // Clearing does not set the dirty flag, so the cleared grid can be closed without
                // a prompt.
                row.Cells[2].Value = String.Empty;
            }
        }

        /// <summary>
        /// Import a language file that is not included in the language library.
        /// </summary>
        private void ImportClick() {
            DialogResult dr = CheckIfDirty();
            if (dr != DialogResult.OK) return;
            using (OpenFileDialog op = new OpenFileDialog()) {
                op.Title = importString;
                op.InitialDirectory = Properties.Settings.Default.TranslationManagerImportDirectory;
                op.FileName = "*.tlf";
                op.Filter = "Translation File|*.tlf";
                op.Multiselect = false;
                if (op.ShowDialog() == DialogResult.OK) {
                    //Update settings
                    Properties.Settings.Default.TranslationManagerImportDirectory = Path.GetDirectoryName(op.FileName);

                    //get file and import strings
                    if (LoadFromFile(op.FileName)) {
                        // The combo label has to be set before the strings are filled.
                        // PopulateLocalizedStrings clears the save buttons, but ManageControls
                        // here would enable them again.
                        SetLangaugeComboBoxDisplayString(Path.GetFileName(op.FileName));
                        PopulateLocalizedStrings(Path.GetFileName(op.FileName));
                    }
                }
            }
        }

        /// <summary>
        /// If the file name is valid save to the current file. If not open up a dialog box.
        /// </summary>
        /// <returns>OK if the user initilizes a save, cancel if not error has occured</returns>
        private DialogResult SaveItemClick() {
            //if the filename is valid write to that file
            if (currentFileName.Equals(String.Empty)) return SaveAsItemClick();
            
            SaveToFile(currentFileName);
            return DialogResult.OK;
        }

        /// <summary>
        /// Opens up a dialog to save the current translation.
        /// </summary>
        /// <returns>OK if the user initilizes a save, cancel if not error has occured</returns>
        private DialogResult SaveAsItemClick() {
            DialogResult dr = DialogResult.OK;
            object selectedLanguage = toolStripComboBoxLanguages.SelectedItem;
            string filenameWithoutExt = String.Empty;
            if (selectedLanguage is CultureItem) {
                CultureItem ci = selectedLanguage as CultureItem;
                // The variable holds the full name with the extension, for example a NativeName of
                // "Deutsch" gives "Deutsch.tlf".
                filenameWithoutExt = ci.cultureInfo.NativeName + ".tlf";
            } else filenameWithoutExt = "localizedstrings.tlf";
            using (SaveFileDialog saveFileDialog1 = new SaveFileDialog()) {
                saveFileDialog1.Title = saveAsString;
                saveFileDialog1.Filter = "Translation File|*.tlf";
                saveFileDialog1.InitialDirectory = Properties.Settings.Default.TranslationManagerSaveDirectory;
                saveFileDialog1.FileName = filenameWithoutExt;
                dr = saveFileDialog1.ShowDialog();

                if (dr == DialogResult.OK) {
                    Properties.Settings.Default.TranslationManagerSaveDirectory = Path.GetDirectoryName(saveFileDialog1.FileName);
                    currentFileName = saveFileDialog1.FileName;
                    SaveToFile(currentFileName);
                }
            }
            // Cancel from this dialog flows back through CheckIfDirty, so closing or switching is
            // stopped when the user backs out of saving.
            return dr;
        }

        /// <summary>
        /// Open, import a file.
        /// </summary>
        /// <param name="fileName">The name of the file</param>
        /// <returns>True if successful, false if file doesnt exst, et.c</returns>
        bool LoadFromFile(string fileName) {
            if (!File.Exists(fileName)) return false;
            // The reader is not wrapped in using, so an exception while reading leaves the file
            // open.
            StreamReader sr = new StreamReader(fileName, true);
            string line = "";
            importedStringList.Clear();

            // The null returned at end of file is still added, so the list always ends with one
            // null entry. An empty file yields a list of just that null.
            while (line != null) {
                line = sr.ReadLine();
                importedStringList.Add(line);
            }
            sr.Close();
            return true;
        }

        /// <summary>
        /// Saves the current open project to disk.
        /// </summary>
        /// <param name="fileName">The name of the file to save to</param>
        void SaveToFile(string fileName) {
            using (TextWriter tw = new StreamWriter(fileName)) {
                // This header line is what the import skips as line 0. The writer is left at its
                // default encoding, so the 1252 in the header does not describe the bytes written.
                tw.WriteLine("OxCODE,MS Sans Serif,8,1252"); //make it look like a 1252, but its unicode so its not
                // Row i is written as line i of the file, counting the header as line 0. This
                // keeps save and import aligned. Row 0 is never written.
                for (int i = 1; i < dataGridView.Rows.Count; i++) { //Start at 1
                    //get strings
                    string str = (string)dataGridView.Rows[i].Cells[2].Value;
                    tw.WriteLine(str);
                }
            }
            translationDirty = false;
            saveToolStripButton.Enabled = false;
            saveAsToolStripButton.Enabled = false;
        }


        /// <summary>
        /// Checks if we have any pending changes which havent been saved. Asks the user if they want to save
        /// if there are changes, nothing will happen if there are no changes.
        /// </summary>
        /// <returns>OK if there are no changes or the sucesfully saved the changes. Cancel if the user wants to stay.</returns>
        DialogResult CheckIfDirty() {
            // With no edits there is no prompt, and the caller always goes ahead.
            if (!translationDirty) return DialogResult.OK;
            DialogResult dr = taskdialog.Show(this.Handle, LECLibrary.Instance.AppName, "",
                dirtyMessage, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
            // Cancelled
            if (dr == DialogResult.Cancel) return dr; // bail out
            // No
            if (dr == DialogResult.No) return DialogResult.OK;
            // Yes
            return SaveItemClick();
        }

        // Events --------------------------------------------------------------

        // Set up the form
        private void TranslationManagerForm_Load(object sender, EventArgs e) {
            InitializeForm();
        }

        
        /// <summary>
        /// Check if we are dirty, save our form info.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TranslationManagerForm_FormClosing(object sender, FormClosingEventArgs e) {
            DialogResult dr = CheckIfDirty();
            // Any result other than OK, including a cancelled Save As, keeps the form open.
            // Settings are then not written either.
            if (dr != DialogResult.OK) { // Cancel signals we dont want to close.
                e.Cancel = true; // keeps the window from closing
                return;
            }

            if (WindowState == FormWindowState.Normal) {
                Properties.Settings.Default.TranslationFormLocation = Location;
                Properties.Settings.Default.TranslationFormSize = Size;
                Properties.Settings.Default.TranslationFormWindowState = (int)FormWindowState.Normal;
            } else {
                // RestoreBounds is used so a maximized or minimized window saves its normal-size
                // bounds, not the screen-sized or off-screen ones.
                Properties.Settings.Default.TranslationFormLocation = RestoreBounds.Location;
                Properties.Settings.Default.TranslationFormSize = RestoreBounds.Size;
                if (WindowState == FormWindowState.Minimized)
                    Properties.Settings.Default.TranslationFormWindowState = (int)FormWindowState.Normal;
                else Properties.Settings.Default.TranslationFormWindowState = (int)FormWindowState.Maximized;
            }
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Once closed hide the index controls.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TranslationManagerForm_FormClosed(object sender, FormClosedEventArgs e) {
            LocStr.ShowIndexes = false;
            LECLibrary.Instance.CultureChangeEvent(this);
        }

        /// <summary>
        /// Save the current culture item so we can check when it changes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripComboBoxLanguages_Enter(object sender, EventArgs e) {
            // The selection is captured on Enter so it can be put back if the user cancels on
            // DropDownClosed.
            currentLanguageComboBoxSelectedObject = toolStripComboBoxLanguages.SelectedItem;
        }

        /// <summary>
        /// Populate the ComboBox when the DropDown button is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripComboBoxLanguages_DropDown(object sender, EventArgs e) {
            PopulateLanguageComboBoxWithAvailableCultures();
        }

        /// <summary>
        /// Check if the user wants change the current Culture Info. If so do so.
        /// If not, the program will bail out and leave the current culture selected.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripComboBoxLanguages_DropDownClosed(object sender, EventArgs e) {
            DialogResult dr = CheckIfDirty();
            if (dr != DialogResult.OK) {
                // The combo has already been refilled with every culture by DropDown. This resets
                // it to the single previous entry, and the grid is not touched.
                SetLangaugeComboBoxDisplayString(currentLanguageComboBoxSelectedObject);
                return;
            }
            if (toolStripComboBoxLanguages.SelectedItem != null) {
                currentFileName = String.Empty;
                SetLangaugeComboBoxDisplayString(toolStripComboBoxLanguages.SelectedItem);
                PopulateLocalizedStrings(toolStripComboBoxLanguages.SelectedItem);
            }
        }

        private void New_Click(object sender, EventArgs e) {
            NewClick();
        }

        private void Import_Click(object sender, EventArgs e) {
            ImportClick();
        }

        private void Save_Click(object sender, EventArgs e) {
            SaveItemClick();
        }

        private void SaveAs_Click(object sender, EventArgs e) {
            SaveAsItemClick();
        }

        private void dataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e) {
            // Any finished edit marks the grid dirty, even if the text did not change.
            translationDirty = true;
            saveToolStripButton.Enabled = true;
            saveAsToolStripButton.Enabled = true;
        }

    }
}
