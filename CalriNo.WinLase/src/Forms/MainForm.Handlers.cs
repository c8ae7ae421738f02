using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using CalriNo;
using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;
using CalriNo.MarkerLib.NET;
using CalriNo.WinLase.Properties;

namespace CalriNo.WinLase.Forms
{
    /// <summary>
    /// The menu and toolbar handlers MainForm.Designer.cs wires and the tree has no body for. Each one
    /// hands its item to what the job container, the library or the other MainForm methods already
    /// offer for it (the job container's own context menu does the same things).
    /// </summary>
    internal partial class MainForm : Form
    {
        #region Edit

        void cutMenuItem_Click(object sender, EventArgs e)
        {
            JobForm theJobForm = GetActiveJobForm();
            if (theJobForm == null) return;

            theJobForm.JobContainerControl.Cut();
        }

        void copyMenuItem_Click(object sender, EventArgs e)
        {
            JobForm theJobForm = GetActiveJobForm();
            if (theJobForm == null) return;

            theJobForm.JobContainerControl.Copy();
        }

        void pasteObjectMenuItem_Click(object sender, EventArgs e)
        {
            JobForm theJobForm = GetActiveJobForm();
            if (theJobForm == null) return;

            theJobForm.JobContainerControl.Paste();
        }

        void deleteMenuItem_Click(object sender, EventArgs e)
        {
            JobForm theJobForm = GetActiveJobForm();
            if (theJobForm == null) return;

            theJobForm.JobContainerControl.RemoveSelectedObjects();
        }

        void selectAllMenuItem_Click(object sender, EventArgs e)
        {
            JobForm theJobForm = GetActiveJobForm();
            if (theJobForm == null) return;

            theJobForm.JobContainerControl.SelectAll();
        }

        #endregion

        #region Import / export

        /// <summary>
        /// Imports a graphic file into the active job; a successful import goes on the recent
        /// graphic files list when asked.
        /// </summary>
        private void ImportGraphic(string fileName, bool addToMruList)
        {
            JobForm theJobForm = GetActiveJobForm();
            if (theJobForm == null) return;

            string errorString;
            Cursor.Current = Cursors.WaitCursor;
            LECResponse response = theJobForm.JobContainerControl.Import(fileName, out errorString);
            Cursor.Current = Cursors.Default;

            if (response != LECResponse.OK)
            {
                taskdialog.Show(this.Handle, LocStr.GetLocStr(86), errorString,
                    LocStr.GetLocStr(2975) + " " + response.ToString(),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (addToMruList)
            {
                mruGraphicFileList.AddFile(fileName);
            }
        }

        /// <summary>
        /// File > Recent Files (graphics): imports the chosen file. As for the job list, true keeps the
        /// entry and false removes it.
        /// </summary>
        private bool mruList_GraphicFileSelected(String fileName)
        {
            if (!LECLibrary.Instance.OpenJobEnabled)
            {
                taskdialog.Show(this.Handle, LECLibrary.Instance.AppName, LocStr.GetLocStr(LocID.LOC_FEATURE_NOT_AVAILABLE), LocStr.GetLocStr(LocID.LOC_FEATURE_NOT_AVAILABLE_TEXT), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return true;
            }

            if (!File.Exists(fileName))
            {
                DialogResult result = taskdialog.Show(this.Handle, LocStr.GetLocStr(LocID.LOC_ERROR), LocStr.GetLocStr(LocID.LOC_FILE_NOT_FOUND), LocStr.GetLocStr(LocID.LOC_FILE_REMOVE_DIALOG), MessageBoxButtons.YesNo, MessageBoxIcon.Error);
                if (result == DialogResult.Yes)
                {
                    return false;
                }
                return true;
            }

            ImportGraphic(fileName, true);
            return true;
        }

        /// <summary>
        /// File > Export: writes the selected vectors of the active job to a WinLase object (.wlo)
        /// or TruView object (.mcl) file, the two formats the library exports.
        /// </summary>
        void graphicExport_Click(object sender, EventArgs e)
        {
            JobForm theJobForm = GetActiveJobForm();
            if (theJobForm == null) return;

            exportDialog.Title = LocStr.GetLocStr(87);
            exportDialog.InitialDirectory = Settings.Default.ExportDir;
            if (exportDialog.InitialDirectory == String.Empty)
                exportDialog.InitialDirectory = LECLibrary.Instance.GetPath(LECFolderLocation.ImportExportFilesFolder);

            exportDialog.Filter = "WinLase Object|*.wlo|TruView Object|*.mcl";
            exportDialog.FilterIndex = Settings.Default.ExportFilterIndex;
            if (exportDialog.ShowDialog() == DialogResult.OK)
            {
                Settings.Default.ExportDir = Path.GetDirectoryName(exportDialog.FileName);
                Settings.Default.ExportFilterIndex = exportDialog.FilterIndex;

                GraphicFileFormat format = (exportDialog.FilterIndex == 2) ? GraphicFileFormat.MCL : GraphicFileFormat.MarkLib;
                string errorString;
                LECResponse response = theJobForm.JobContainerControl.CurrentJob.Export(exportDialog.FileName, FileMeasurementUnits.Millimeters, format, out errorString);
                if (response != LECResponse.OK)
                {
                    taskdialog.Show(this.Handle, LocStr.GetLocStr(87), errorString,
                        LocStr.GetLocStr(2975) + " " + response.ToString(),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        #endregion

        #region Arrange

        void convertToPolylinesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            JobForm theJobForm = GetActiveJobForm();
            if (theJobForm == null) return;

            theJobForm.JobContainerControl.ConvertSelectedToPolylines();
        }

        void combineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            JobForm theJobForm = GetActiveJobForm();
            if (theJobForm == null) return;

            theJobForm.JobContainerControl.CombineSelected();
        }

        void groupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            JobForm theJobForm = GetActiveJobForm();
            if (theJobForm == null) return;

            theJobForm.JobContainerControl.GroupSelected();
        }

        void ungroupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            JobForm theJobForm = GetActiveJobForm();
            if (theJobForm == null) return;

            theJobForm.JobContainerControl.UngroupSelected();
        }

        /// <summary>
        /// Moves the selection to the layer the clicked item carries in its Tag, as the job
        /// container's layer items do.
        /// </summary>
        void moveToLayerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            JobForm theJobForm = GetActiveJobForm();
            if (theJobForm == null) return;

            ToolStripMenuItem tsmi = sender as ToolStripMenuItem;
            if (tsmi == null || !(tsmi.Tag is Layer))
                return;

            theJobForm.JobContainerControl.MoveSelectedToLayer(tsmi.Tag as Layer);
        }

        #endregion

        #region Formatting

        /// <summary>
        /// Lists the fonts installed in the library each time the font box opens.
        /// </summary>
        void toolStripComboBoxFont_DropDown(object sender, EventArgs e)
        {
            string text = toolStripComboBoxFont.Text;

            toolStripComboBoxFont.Items.Clear();
            foreach (InstalledFont font in LECLibrary.Instance.FontCollection)
            {
                toolStripComboBoxFont.Items.Add(font.Name);
            }
            toolStripComboBoxFont.Text = text;
        }

        /// <summary>
        /// Gives the selected text object the chosen font. ManageStringButtons also sets the box
        /// to the object's own font, which is not a change.
        /// </summary>
        void ToolStripComboBoxFont_SelectedIndexChanged(object sender, EventArgs e)
        {
            JobForm theJobForm = GetActiveJobForm();
            if (theJobForm == null || toolStripComboBoxFont.SelectedItem == null) return;

            string faceName = toolStripComboBoxFont.SelectedItem.ToString();
            LECFont fo = theJobForm.JobContainerControl.CurrentJob.SelectedObjectList.FirstOrDefault() as LECFont;
            if (fo != null && fo.FaceName != faceName)
            {
                theJobForm.JobContainerControl.SetSelectedFont(faceName);
            }
        }

        void toolStripButtonStyle_Click(object sender, EventArgs e)
        {
            JobForm theJobForm = GetActiveJobForm();
            if (theJobForm == null) return;

            if (sender == toolStripButtonBold)
                theJobForm.JobContainerControl.ToggleBold();
            else if (sender == toolStripButtonItalics)
                theJobForm.JobContainerControl.ToggleItalix();
        }

        void toolStripButtonJustify_Click(object sender, EventArgs e)
        {
            JobForm theJobForm = GetActiveJobForm();
            if (theJobForm == null) return;

            if (sender == toolStripButtonLeftJustify)
                theJobForm.JobContainerControl.SetSelectedJustify(SimpleJustification.s_JustifyLeft);
            else if (sender == toolStripButtonCenterJustify)
                theJobForm.JobContainerControl.SetSelectedJustify(SimpleJustification.s_JustifyCenter);
            else if (sender == toolStripButtonRightJustify)
                theJobForm.JobContainerControl.SetSelectedJustify(SimpleJustification.s_JustifyRight);
        }

        #endregion

        #region View

        /// <summary>
        /// The units box lists the units in DisplayUnits order (LocalizeStrings), so its index is the unit.
        /// </summary>
        void toolStripComboBoxUnits_DropDownClosed(object sender, EventArgs e)
        {
            SetCurrentUnits(toolStripComboBoxUnits.SelectedIndex);
        }

        void toolStripMenuItemUnitsChange_Click(object sender, EventArgs e)
        {
            if (sender == toolStripMenuItemMM)
                SetCurrentUnits((int)DisplayUnits.Millimeters);
            else if (sender == toolStripMenuItemCM)
                SetCurrentUnits((int)DisplayUnits.Centimeters);
            else if (sender == toolStripMenuItemMIL)
                SetCurrentUnits((int)DisplayUnits.Mils);
            else if (sender == toolStripMenuItemInches)
                SetCurrentUnits((int)DisplayUnits.Inches);
        }

        void toolStripMenuItemRulers_Click(object sender, EventArgs e)
        {
            SetRulerVisibility(!toolStripMenuItemRulers.Checked);
        }

        #endregion

        #region Laser System

        /// <summary>
        /// Laser System > Configure: the device configurator with no device picked, as the System
        /// Explorer opens it when nothing is selected there (Detect, then Configure).
        /// </summary>
        void toolStripMenuItemConfigure_Click(object sender, EventArgs e)
        {
            using (DeviceConfiguratorForm configForm = new DeviceConfiguratorForm())
            {
                configForm.SetDevice(null);
                configForm.ShowDialog();
            }
        }

        /// <summary>
        /// I/O Diagnostics is always hidden (toolStripMenuItemLaserSystem_DropDownOpening) and the tree
        /// has no diagnostics window: nothing to do, as for Run Remotely.
        /// </summary>
        void iODiagnosticsToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        #endregion

        #region Tools

        void toolStripMenuItemTranslationManager_Click(object sender, EventArgs e)
        {
            LECLibrary.Instance.ShowTranslationManager();
        }

        void toolStripMenuItemBitmapBuilder_Click(object sender, EventArgs e)
        {
            LECLibrary.Instance.ShowBitmapBuilder();
        }

        // The hidden developer tools below (Visible = false in the designer) have no converter or
        // table builder anywhere in the tree: nothing to do, as for Run Remotely.

        void toolStripMenuItemTXTLensConvertor_Click(object sender, EventArgs e)
        {
        }

        void toolStripMenuItemCFGLaserConvertor_Click(object sender, EventArgs e)
        {
        }

        void toolStripMenuItemOpenXMLFile_Click(object sender, EventArgs e)
        {
        }

        void buildSinCosTablesToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        #endregion
    }
}
