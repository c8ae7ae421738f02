/*
 * Offers a drop-down of four localized choices for a ProjectionModel property and turns the chosen
 * one into a new ProjectionModel. The first entry, wrapped in angle brackets, opens a file dialog
 * for an STL model and remembers its folder in the settings; the others build a model with no file
 * name whose STLSource depends on the entry. A mouse click closes the drop-down through OnMouseUp.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;

namespace CalriNo.MarkerLib.NET
{
    public class ProjectionModelEditor : UITypeEditor
    {
        private IWindowsFormsEditorService edSvc = null;
        private OpenFileDialog ofd = null;
        private ListBox lb = null;

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context == null || context.Instance == null || provider == null)
            {
                return value;
            }
            if (context.PropertyDescriptor.PropertyType != typeof(ProjectionModel))
            {
                return value;
            }
            
            this.edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            if (this.edSvc == null)
            {
                return value;
            }

            lb = new ListBox();
	        lb.MouseUp += new MouseEventHandler(OnMouseUp);
	        lb.Sorted = false;
            lb.BorderStyle = BorderStyle.None;
	        // Entries are matched later by their text, so the texts added here must equal the
	        // comparisons below exactly.
	        lb.Items.Add( "<" + LocalizedStrings.LocStr.GetLocStr(510) + ">" );
	        lb.Items.Add( LocalizedStrings.LocStr.GetLocStr(3558) );
            lb.Items.Add(LocalizedStrings.LocStr.GetLocStr(4228));
            lb.Items.Add(LocalizedStrings.LocStr.GetLocStr(4233));

	        // With four entries the list is five item heights tall.
	        int count = System.Math.Min(lb.Items.Count, 10);
	        lb.Height = lb.GetItemHeight(0) * (count + 1);
	        	
	        edSvc.DropDownControl(lb);

            // Closing the drop-down without a selection keeps the current value.
            if (lb.SelectedItem == null)
            {
                return value;
            }

            if (lb.SelectedItem.ToString().Equals("<" + LocalizedStrings.LocStr.GetLocStr(510) + ">"))
            {
                using (ofd = new OpenFileDialog( ) )
                {
                    ofd.InitialDirectory = MarkerLib.NET.Properties.Settings.Default.SurfaceContourInitialDirectory;
                    
                    // With no remembered folder the dialog opens in the library's marker files
                    // folder.
                    if (ofd.InitialDirectory == string.Empty )
                    {
                        ofd.InitialDirectory =  LECLibrary.Instance.GetPath(LECDefinitions.LECFolderLocation.LEC_MARKER_FILES);
                    }
                    
                    ofd.Title = LocalizedStrings.LocStr.GetLocStr(3380);
                    ofd.Multiselect = false;

                    ofd.Filter = "3D Model|*.stl";
                    ofd.FileName = "";

                    if (ofd.ShowDialog() == DialogResult.OK)
                    {
                        // Remembers the chosen file's folder for the next dialog; the new model is
                        // named after the file without its extension, so part.stl gives the name
                        // part.
                        MarkerLib.NET.Properties.Settings.Default.SurfaceContourInitialDirectory = System.IO.Path.GetDirectoryName( ofd.FileName );
                        return new ProjectionModel()
                        {
                            Name = System.IO.Path.GetFileNameWithoutExtension(ofd.FileName),
                            FileName = ofd.FileName,
                            STLSource = LECDefinitions.STLType.STL_MAIN
                        };
                    }
                }
            }
            else
            {
                // Entries for localized strings 3558 and 4228 set STLSource to STL_NONE and
                // STL_CAMERA; entry 4233 matches neither test and keeps whatever STLSource a new
                // ProjectionModel starts with. The name is then the entry text.
                ProjectionModel pm = new ProjectionModel();
                pm.FileName = string.Empty;
                pm.Name = string.Empty;

                if (lb.SelectedItem.ToString().Equals(LocalizedStrings.LocStr.GetLocStr(3558)))
                {
                    pm.STLSource = LECDefinitions.STLType.STL_NONE;
                }
                else if (lb.SelectedItem.ToString().Equals(LocalizedStrings.LocStr.GetLocStr(4228)))
                {
                    pm.STLSource = LECDefinitions.STLType.STL_CAMERA;
                }

                pm.Name = lb.SelectedItem.ToString();
                return pm;
            }
            // Reached only when the file dialog is cancelled, leaving the value unchanged.
            return value;
        }
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }
        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            if (this.edSvc != null)
            {
                this.edSvc.CloseDropDown();
            }
        }

        private void ValueChanged(object sender, EventArgs e)
        {
            if (this.edSvc != null)
            {
                this.edSvc.CloseDropDown();
            }
        }
    }
}
