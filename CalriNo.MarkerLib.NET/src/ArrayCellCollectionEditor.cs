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
    /// <summary>
    /// Property-grid editor for ArrayCellCollection, with an extra Build action that generates a
    /// whole grid of cells relative to the mark.
    /// </summary>
    public class ArrayCellCollectionEditor : UITypeEditor
    {
        IWindowsFormsEditorService edSvc = null;
        ArrayCellCollectionEditorForm cef = null;
        ArrayCellCollection originalcollection = null;
        ArrayCellCollection clonedcollection = null;
        /// <summary>
        /// With 0, any item found in the collection can be removed, including the first one.
        /// </summary>
        int minimumItemCount = 0;

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context == null || context.Instance == null || provider == null)
                return value;

            edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (edSvc == null)
                return value;

            LECMark originalmarker;

            // During multi-selection the grid passes an object[]. In that case the collection is
            // taken from the first LECMark selected, not from value.
            if (context.Instance is object[])
            {
                // If the first selected object is not an LECMark, editing is abandoned and value
                // is returned unchanged.
                originalmarker = (context.Instance as object[])[0] as LECMark;
                if (originalmarker == null)
                    return value;

                originalcollection = originalmarker.arrayCellCollection;
            }
            else
            {
                originalcollection = value as ArrayCellCollection;
                if (originalcollection == null)
                    return value;
            }

            // The dialog edits only this clone. The value passed in is returned unchanged unless the
            // user confirms with OK.
            clonedcollection = originalcollection.Clone();

            cef = new ArrayCellCollectionEditorForm();
            cef.StartPosition = FormStartPosition.CenterParent;
            cef.Text = LocStr.GetLocStr(3961);
            cef.CollectionListLabel = LocStr.GetLocStr(3962);
            cef.AddButtonText = LocStr.GetLocStr(3963);
            cef.CloneButtonText = LocStr.GetLocStr(4092);
            cef.SetCollection(clonedcollection);
            if (clonedcollection.Count > 0)
                cef.SelectedObjects = new object[] { clonedcollection[0] };

            // Add collection specific event handlers
            cef.AddButtonClick += new BaseCollectionEditorForm.CollectionChangeHandler(bcef_AddButtonClick);
            cef.CloneButtonClick += new BaseCollectionEditorForm.CollectionChangeHandler(bcef_CloneButtonClick);
            cef.RemoveButtonClick += new BaseCollectionEditorForm.CollectionChangeHandler(bcef_RemoveButtonClick);
            cef.BuildButtonClick += new BaseCollectionEditorForm.CollectionChangeHandler(bcef_BuildButtonClick);
            cef.UpButtonClick += new BaseCollectionEditorForm.CollectionChangeHandler(bcef_UpButtonClick);
            cef.DownButtonClick += new BaseCollectionEditorForm.CollectionChangeHandler(bcef_DownButtonClick);
            cef.PropertyValueChanged += new LECLibrary.PropertyValueChangedEventHandler(bcef_PropertyValueChanged);
            cef.FormClosed += new FormClosedEventHandler(bcef_FormClosed);

            DialogResult dr = edSvc.ShowDialog(cef);

            if (dr == DialogResult.OK)
            {
                return clonedcollection;
            } 
            else
                return value;
        } 

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Refreshes which properties are browsable on every cell after any change. Tree labels are
        /// rebuilt only when the changed property's label matches localized string 219.
        /// </summary>
        private void bcef_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            bool updattetreeviewlabels = false;

            if (e.ChangedItem.Label.Equals(LocStr.GetLocStr(219)))
                updattetreeviewlabels = true;

            foreach (ArrayCell ac in clonedcollection)
                ac.ManageBrowsableProps(new LECPropertyEventArgs(new Object[] { ac }, null, string.Empty));

            if (updattetreeviewlabels == true)
                cef.RefreshTreeViewLabels(clonedcollection);

        }

        private void bcef_AddButtonClick(object sender, object[] items, EventArgs e)
        {
            ArrayCell arraycell = new ArrayCell(clonedcollection.ParentObject);
            clonedcollection.Add(arraycell);

            cef.SetCollection(clonedcollection);
            cef.SelectedObjects = new object[] { arraycell };
        }

        /// <summary>
        /// Clones the single selected cell. In any other case a fresh default cell is added
        /// instead.
        /// </summary>
        private void bcef_CloneButtonClick(object sender, object[] items, EventArgs e)
        {
            ArrayCell arraycell = null;
            if (items != null && items.Length == 1 && items[0] != null && items[0] is ArrayCell)
                arraycell = (items[0] as ArrayCell).Clone(clonedcollection.ParentObject);
            else
                arraycell = new ArrayCell(clonedcollection.ParentObject);

            clonedcollection.Add(arraycell);

            cef.SetCollection(clonedcollection);
            cef.SelectedObjects = new object[] { arraycell };

        }

        /// <summary>
        /// Each selected item is removed if it is present in the collection. The foreach casts
        /// every element to ArrayCell, so any other type throws.
        /// </summary>
        private void bcef_RemoveButtonClick(object sender, object[] items, EventArgs e)
        {
            if (items == null) return;

            foreach (ArrayCell ac in items)
            {
                if (ac != null && clonedcollection.IndexOf(ac) >= minimumItemCount)
                {
                    clonedcollection.Remove(ac);
                }
            }

            cef.SetCollection(clonedcollection);
        }

        /// <summary>
        /// Appends generated cells to the existing collection without clearing it first, so
        /// building twice adds a second set of cells.
        /// </summary>
        private void bcef_BuildButtonClick(object sender, object[] items, EventArgs e)
        {
            if (items == null || items.Length != 1)
                return;

            // The form sends the build settings as the only element of items. Any other payload is
            // ignored.
            if (!(items[0] is ArrayCellCollectionEditorForm.ArrayBuildProperties))
                return;

            ArrayCellCollectionEditorForm.ArrayBuildProperties abp = items[0] as ArrayCellCollectionEditorForm.ArrayBuildProperties;

            // first figured out the x and y base multipliers
            int x_mult = 1;
            int y_mult = 1;

            // The signs set which way offsets grow from the mark for each start corner. UpperLeft
            // gives +x and -y, LowerRight gives -x and +y, UpperRight gives -x and -y, and
            // LowerLeft gives +x and +y (Y grows upward).
            if (abp.StartLocation == LECDefinitions.ArrayMarkingStartPosition.amsp_TopLeft)
            {
                x_mult = 1;
                y_mult = -1;
            }
            else if (abp.StartLocation == LECDefinitions.ArrayMarkingStartPosition.amsp_TopRight)
            {
                x_mult = -1; 
                y_mult = -1;    
            }
            else if (abp.StartLocation == LECDefinitions.ArrayMarkingStartPosition.amsp_BottomRight)
            {
                x_mult = -1;
                y_mult = 1;
            }
            else if (abp.StartLocation == LECDefinitions.ArrayMarkingStartPosition.amsp_BottomLeft)
            {
                x_mult = 1;
                y_mult = 1;
            }
            

            ArrayCell ac = null;

            bool reverse = false; // whether or not to serpentine by reversing direction of each row / column
            // Grid position (0,0) is the mark itself, so no cell is made for it. An R×C grid
            // therefore adds R*C-1 cells, for example 3×4 adds 11.
            bool first = true;    // boolean flag to skip first because it is the mark itself

            if (abp.ArrayOrder == LECDefinitions.ArrayMarkingOrder.LeftRightTopBottom)
            {
                // ArrayMarkingOrder = Left to Right, Top to Bottom


                // Loop through each row
                for (int i = 0; i < abp.RowCount; i++)
                {
                    // Loop through each column
                    for (int j = 0; j < abp.ColumnCount; j++)
                    {
                        if (first == true)
                        {
                            first = false;
                            continue;
                        }

                        ac = new ArrayCell(clonedcollection.ParentObject);
                        ac.CellPreviewMode = abp.CellPreviewMode;

                        // since the cells are placed relative to the mark
                        // the offset = number * pitch * multiplier
                        // note that the y value is offset by the row
                        // and the x value is offset by the column
                        ac.CellYOffset = i * abp.RowPitch * y_mult;

                        if (reverse == false) // columns are filled in normally
                            ac.CellXOffset = j * abp.ColumnPitch * x_mult;
                        else // every other row, columns are filled in in reverse order
                            ac.CellXOffset = (abp.ColumnCount - j - 1) * abp.ColumnPitch * x_mult;

                        clonedcollection.Add(ac);
                    }

                    // With a path other than Serpentine, reverse stays false and every row runs
                    // the same way.
                    if (abp.ArrayPath == LECDefinitions.ArrayMarkingPath.Serpentine)
                        reverse = !reverse;     // Every other row, path serpentines back
                }
            }
            else // (LECDefinitions.ArrayMarkingOrder.TopBottomLeftRight)
            {
                // ArrayMarkingOrder = Top to Bottom, Left to Right

                for (int i = 0; i < abp.ColumnCount; i++)
                {
                    for (int j = 0; j < abp.RowCount; j++)
                    {
                        if (first == true)
                        {
                            first = false;
                            continue;
                        }

                        ac = new ArrayCell(clonedcollection.ParentObject);
                        ac.CellPreviewMode = abp.CellPreviewMode;

                        // since the cells are placed relative to the mark
                        // the offset = number * pitch * multiplier
                        // note that the y value is offset by the row
                        // and the x value is offset by the column
                        ac.CellXOffset = i * abp.ColumnPitch * x_mult;


                        if (reverse == false) // rows are filled in normally
                            ac.CellYOffset = j * abp.RowPitch * y_mult;
                        else // every other column, rows are filled in in reverse order
                            ac.CellYOffset = (abp.RowCount - j - 1) * abp.RowPitch * y_mult;

                        clonedcollection.Add(ac);
                    }

                    if (abp.ArrayPath == LECDefinitions.ArrayMarkingPath.Serpentine)
                        reverse = !reverse;     // Every other column, path serpentines back
                }
            }

            // The selection is not set here, so the cells just added are not selected.
            cef.SetCollection(clonedcollection);
        }

        /// <summary>
        /// Moves the one selected cell up a place, clamped at index 0.
        /// </summary>
        private void bcef_UpButtonClick(object sender, object[] items, EventArgs e)
        {
            if (items == null) return;
            if (items.Length != 1) return;
            ArrayCell ac = items[0] as ArrayCell;
            if (ac == null) return;

            int i = clonedcollection.IndexOf(ac) - 1;
            if (i < 0)
                i = 0;

            clonedcollection.Remove(ac);
            clonedcollection.Add(ac, i);

            cef.RefreshCollection(clonedcollection);
        }

        /// <summary>
        /// Moves the one selected cell down a place, clamped to the last index.
        /// </summary>
        private void bcef_DownButtonClick(object sender, object[] items, EventArgs e)
        {
            if (items == null) return;
            if (items.Length != 1) return;
            ArrayCell ac = items[0] as ArrayCell;
            if (ac == null) return;

            int i = clonedcollection.IndexOf(ac) + 1;
            if (i >= clonedcollection.Count - 1)
                i = clonedcollection.Count - 1;


            clonedcollection.Remove(ac);
            clonedcollection.Add(ac, i);

            cef.RefreshCollection(clonedcollection);
        }

        /// <summary>
        /// Detaches the handlers on close. CloneButtonClick is not detached here.
        /// </summary>
        void bcef_FormClosed(object sender, FormClosedEventArgs e)
        {
            cef.AddButtonClick -= new BaseCollectionEditorForm.CollectionChangeHandler(bcef_AddButtonClick);
            cef.RemoveButtonClick -= new BaseCollectionEditorForm.CollectionChangeHandler(bcef_RemoveButtonClick);
            cef.BuildButtonClick -= new BaseCollectionEditorForm.CollectionChangeHandler(bcef_BuildButtonClick);
            cef.UpButtonClick -= new BaseCollectionEditorForm.CollectionChangeHandler(bcef_UpButtonClick);
            cef.DownButtonClick -= new BaseCollectionEditorForm.CollectionChangeHandler(bcef_DownButtonClick);
            cef.PropertyValueChanged -= new LECLibrary.PropertyValueChangedEventHandler(bcef_PropertyValueChanged);
            cef.FormClosed -= new FormClosedEventHandler(bcef_FormClosed);
        }

    }
}
