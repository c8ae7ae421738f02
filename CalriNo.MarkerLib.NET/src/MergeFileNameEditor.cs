/*
 * Offers a drop-down of actions for a merge file path: browse for an existing file, create a new
 * one, or edit the current one. After the drop-down closes, the selected entry's text is matched
 * against the same localized strings to choose an action. Browse runs an open-file dialog, and New
 * or Edit runs a text file editor form. When either dialog ends with OK, its folder is remembered
 * in a settings value and its file name is returned. Any other outcome returns the old path.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using CalriNo;
using CalriNo.LocalizedStrings;
using CalriNo.MarkerLib.NET;

namespace CalriNo.MarkerLib.NET
{
    public class MergeFileNameEditor : UITypeEditor
    {
        /// <summary>
        /// Actions the drop-down entries map to; the order of the entries is not used for matching.
        /// </summary>
        enum MergeAction {Browse, Edit, New}

        IWindowsFormsEditorService edSvc = null;
        System.Windows.Forms.ListBox lb;

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context == null || context.Instance == null || provider == null)
                return value;

            if (context.PropertyDescriptor.PropertyType != typeof(string))
                return value;
            
            edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (edSvc == null)
                return value;

            // A non-string value becomes null here, so the Edit entry is left out and null is
            // returned when nothing is chosen.
            string returnvalue = value as string;

            lb = new System.Windows.Forms.ListBox();
            lb.MouseUp += new System.Windows.Forms.MouseEventHandler(OnMouseUp);
            lb.BorderStyle = System.Windows.Forms.BorderStyle.None;
            lb.Sorted = false;
            // Browse and New are always listed; Edit is added only when there is a current path to
            // open.
            lb.Items.Add(LocStr.GetLocStr(510));
            lb.Items.Add(LocStr.GetLocStr(1394));
            if (!string.IsNullOrEmpty(returnvalue))
                lb.Items.Add(LocStr.GetLocStr(2036));

            // set the height of the listbox to a max of three items. more than three is ugly.
            int i = Math.Min(lb.Items.Count, 3);
            // With at most three entries, the height is at most four rows.
            lb.Height = lb.GetItemHeight(0) * (i + 1); // add one for good measure

            edSvc.DropDownControl(lb);

            if (lb.SelectedItem == null)
                return returnvalue;

            // Browse is the default if the selected text matches none of the three localized
            // strings.
            MergeAction action = MergeAction.Browse;
            if (lb.SelectedItem != null)
            {
                if (lb.SelectedItem.ToString().Equals(LocStr.GetLocStr(510)))
                    action = MergeAction.Browse;
                else if (lb.SelectedItem.ToString().Equals(LocStr.GetLocStr(1394)))
                    action = MergeAction.New;
                else if (lb.SelectedItem.ToString().Equals(LocStr.GetLocStr(2036)))
                    action = MergeAction.Edit;
            }

            if (action == MergeAction.Browse)
            {
                using (OpenFileDialog browseDialog = new OpenFileDialog())
                {
                    browseDialog.Title = LocStr.GetLocStr(771);
                    browseDialog.Multiselect = false;
                    // The filter has two entries, text and CSV; index 1 selects the first, text
                    // files.
                    browseDialog.Filter = "Text Files|*.txt|CSV Files|*.csv";
                    browseDialog.FilterIndex = 1;
                    browseDialog.FileName = string.Empty;
                    browseDialog.InitialDirectory = Properties.Settings.Default.MergeFileImportDirectory;
                    if (browseDialog.ShowDialog() == DialogResult.OK) {
                        // Stores the chosen file's folder so the next browse or edit starts there.
                        Properties.Settings.Default.MergeFileImportDirectory = System.IO.Path.GetDirectoryName(browseDialog.FileName);
                        return browseDialog.FileName;
                    }
                }
            }
            else if (action == MergeAction.New || action == MergeAction.Edit)
            {
                BaseTextFileEditorForm textEditor = null;

                try
                {
                    textEditor = new BaseTextFileEditorForm();               
                    textEditor.StartPosition = FormStartPosition.CenterParent;
                    textEditor.WindowTitle = LocStr.GetLocStr(299);
                    textEditor.OpenDialogTitle = LocStr.GetLocStr(307);
                    textEditor.SaveAsDialogTitle = LocStr.GetLocStr(305);

                    // Edit loads the current file into the editor; New starts from an empty file
                    // name.
                    if (action == MergeAction.Edit)
                        textEditor.FileName = returnvalue;
                    else
                        textEditor.FileName = string.Empty;

                    textEditor.InitialDirectory = Properties.Settings.Default.MergeFileImportDirectory;

                    if (textEditor.ShowDialog() == DialogResult.OK)
                    {
                        Properties.Settings.Default.MergeFileImportDirectory = System.IO.Path.GetDirectoryName(textEditor.FileName);
                        return textEditor.FileName;
                    }
                }
                finally
                {
                    // The editor form is disposed on every path, including the early returns
                    // inside the try.
                    if (textEditor != null)
                        textEditor.Dispose();
                }
            }

            // Reached on cancel in either dialog, so the property keeps its old path.
            return returnvalue;
        }


        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        /// <summary>
        /// Closing on mouse-up commits the clicked entry; selecting with the keyboard alone does
        /// not close the drop-down.
        /// </summary>
        void OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (edSvc != null)
            {
                edSvc.CloseDropDown();
            }
        }
    }
}
