/*
 * Shows the marking parameters of one pass of the selected marks in a property grid, with two
 * drop-downs that pick outline or fill and the pass number. Selections arrive through LECLibrary
 * events, and also from LastSelectedObjects when the control is created. Each refresh calls
 * BuildPassArrays, then DisplayPassArray, then ManageComboBoxes, in that order, because each reads
 * what the one before wrote: the pass lists, the maximum counts and the grid's SelectedObjects.
 * The pass indexes and the chosen pass type stay in fields between refreshes, and grid edits are
 * sent back through LECLibrary.InspectorPropertyChange.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// Object used to View and edit mark pass settings
    /// </summary>
    public sealed partial class MarkPassInspector : UserControl  
    {
        /// <summary>
        /// Lets ReleaseResources unsubscribe only once, although both FormClosing and Dispose call
        /// it.
        /// </summary>
        private bool resourcesReleased = false;
        /// <summary>
        /// Zero-based pass shown for outline marks, shared by all selected marks; BuildPassArrays
        /// resets it to 0 when any outline mark has too few passes.
        /// </summary>
        private int outlinePassIndex = 0;
        private int fillPassIndex = 0;
        /// <summary>
        /// Localized name of the chosen pass type, which GetCurrentType compares against the same
        /// strings; it starts on the outline text.
        /// </summary>
        private string currentPassType = LocStr.GetLocStr(3531);
        /// <summary>
        /// Largest pass count among the selected marks of each type; it sets how many entries the
        /// pass number combo gets.
        /// </summary>
        private int maxOutlinePasses = 0;
        private int maxFillPasses = 0;
        /// <summary>
        /// Parameters of the chosen pass taken from each selected mark; the grid edits these
        /// arrays, so one change in the grid applies to every mark in them.
        /// </summary>
        private List<MarkParameters> outlinePassList = new List<MarkParameters>();
        private List<MarkParameters> fillPassList = new List<MarkParameters>();
        /// <summary>
        /// Last selection received from LECLibrary; it may hold objects that are not marks, and
        /// BuildPassArrays skips those.
        /// </summary>
        private object[] selectedObjects = null;

        public MarkPassInspector()
        {
            InitializeComponent();

            // SetStyle is protected on Control, so reflection is used to turn on
            // OptimizedDoubleBuffer for the grid from outside it.
            MethodInfo setStyle = typeof(Control).GetMethod("SetStyle", BindingFlags.NonPublic | BindingFlags.Instance);
            object[] parameters = new object[2];
            parameters[0] = ControlStyles.OptimizedDoubleBuffer;
            parameters[1] = true;
            setStyle.Invoke(propertyGrid, parameters);
        }

        /// <summary>
        /// Subscriptions are made here and not in the constructor because they use ParentForm,
        /// which is only reachable once the control sits on a form.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (!IsHandleCreated)
            {
                // The event handlers call this control's BeginInvoke, which needs the control's
                // own handle.
                CreateHandle();
            }
            ParentForm.FormClosing += new FormClosingEventHandler(ParentForm_FormClosing);
            LECLibrary.Instance.OnPropertyInspectorBrowseObjects += new LECLibrary.UpdatePropertyInspectorEvent(LECLibrary_OnPropertyInspectorBrowseObjects);
            LECLibrary.Instance.OnInspectorPropertyChanged += new LECLibrary.PropertyChangedEventHandler(LECLibrary_OnInspectorPropertyChanged);
			LECLibrary.Instance.OnDisplayUnitsChanged += new LECLibrary.DisplayUnitsEventHandler(LECLibrary_OnDisplayUnitsChanged);
			// Replays the library's last selection so the grid is filled at once instead of
			// waiting for the next selection event; a null sender gets past the sender == this
			// check.
			LECLibrary_OnPropertyInspectorBrowseObjects(null, LECLibrary.Instance.LastSelectedObjects);
		}

        protected override void Dispose(bool disposing)
        {
            // Runs whether or not disposing is true, so the library singleton's events stop
            // referring to this control.
            ReleaseResources();

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void ReleaseResources()
        {
            if (!resourcesReleased)
            {
                resourcesReleased = true;
                // Removing with a new delegate works because delegates compare equal when their
                // target and method match.
                LECLibrary.Instance.OnPropertyInspectorBrowseObjects -= new LECLibrary.UpdatePropertyInspectorEvent(LECLibrary_OnPropertyInspectorBrowseObjects);
                LECLibrary.Instance.OnInspectorPropertyChanged -= new LECLibrary.PropertyChangedEventHandler(LECLibrary_OnInspectorPropertyChanged);
				LECLibrary.Instance.OnDisplayUnitsChanged -= new LECLibrary.DisplayUnitsEventHandler(LECLibrary_OnDisplayUnitsChanged);
            }
        }

        /// <summary>
        /// Gets and sets the property sortin style for the property grid.
        /// </summary>
        public PropertySort PropertySort
        {
            get
            {
                return propertyGrid.PropertySort;
            }
            set
            {
                propertyGrid.PropertySort = value;
            }
        }
        /// <summary>
        /// Gets and sets the visibility property for the toolbar of the property grid
        /// </summary>
        public bool ToolbarVisible
        {
            get
            {
                return propertyGrid.ToolbarVisible;
            }
            set
            {
                propertyGrid.ToolbarVisible = value;
            }
        }
        public void LocalizeStrings()
        {
        }
        #region private methods
        private void RefreshSelectedObjects()
        {
            // Only element zero is type-checked; BuildPassArrays filters the later elements by
            // testing for LECMark.
            if (selectedObjects == null || selectedObjects.Length == 0 || selectedObjects[0] == null || !(selectedObjects[0] is LECBase))
            {
                propertyGrid.SelectedObject = null;
                ManageComboBoxes(false, PassType.None);
                selectedObjects = null;
				return;
            }
            BuildPassArrays();
            PassType defaultPassType = DisplayPassArray();
            // The combos are filled only when DisplayPassArray left objects in the grid.
            ManageComboBoxes(!(propertyGrid.SelectedObjects == null), defaultPassType);
        }

        /// <summary>
        /// The first loop clamps the shared indexes against every mark before anything is
        /// collected. Example: outline marks with 3 and 2 passes and outlinePassIndex 2; the first
        /// loop resets the index to 0 because 2 &gt; 1, the second adds pass 0 of both marks, and
        /// maxOutlinePasses becomes 3. Marks whose MarkOutline is false add nothing to the outline
        /// list or maximum.
        /// </summary>
        private void BuildPassArrays()
        {
            outlinePassList.Clear();
            fillPassList.Clear();
            maxOutlinePasses = 0;
            maxFillPasses = 0;
            MarkParameters mp = null;
            if(selectedObjects == null)
                return;
            foreach (object o in selectedObjects)
            {
                LECMark m = o as LECMark;
                if (m == null)
                    continue;
                if (m.MarkOutline && outlinePassIndex > m.OutlinePassColl.Count - 1)
                    outlinePassIndex = 0;
                if (m.MarkFill && fillPassIndex > m.FillPassColl.Count - 1)
                    fillPassIndex = 0;
            }
            foreach (object o in selectedObjects)
            {
                if (o is LECMark)
                {
                    LECMark mark = o as LECMark;
                    if (mark.MarkOutline)
                    {
                        // The shared pass index was already reset to 0 above when any mark has
                        // fewer passes, so every mark adds the same pass number.
                        if (outlinePassIndex > mark.OutlinePassColl.Count - 1)
                            outlinePassIndex = 0;
                        // A mark with zero passes is reset to index 0, but 0 < 0 fails, so it adds
                        // nothing and leaves the maximum unchanged.
                        if (outlinePassIndex < mark.OutlinePassColl.Count)
                        {
                            mp = mark.OutlinePassColl[outlinePassIndex].MarkingParameters;
                            outlinePassList.Add(mp);
                        }
                        maxOutlinePasses = Math.Max(maxOutlinePasses, mark.OutlinePassColl.Count);
                    }
                    if (mark.MarkFill)
                    {
                        if (fillPassIndex > mark.FillPassColl.Count - 1)
                            fillPassIndex = 0;
                        if (fillPassIndex < mark.FillPassColl.Count)
                        {
                            mp = mark.FillPassColl[fillPassIndex].MarkingParameters;
                            fillPassList.Add(mp);
                        }
                        maxFillPasses = Math.Max(maxFillPasses, mark.FillPassColl.Count);
                    }
                }
            }
        }

        /// <summary>
        /// If the chosen type has no passes, the other type is used: with Outline chosen but only
        /// fill marks selected, Fill is returned and the fill parameters fill the grid. If
        /// currentPassType matches neither string, None is returned and the grid is cleared.
        /// </summary>
        private PassType DisplayPassArray()
        {//return the most approrpiate pass type I.E if outlinePassType is avail default to this first
            if (outlinePassList.Count == 0 && fillPassList.Count == 0)
            {
                propertyGrid.SelectedObjects = null;
                return PassType.None;
            }
            PassType retVal = GetCurrentType();//Current state is unchanged
            if (outlinePassList.Count == 0 && fillPassList.Count == 0)
                retVal = PassType.None;//no passes selected just use null
            if (retVal == PassType.Outline && outlinePassList.Count == 0)
                retVal = PassType.Fill;
            else if (retVal == PassType.Fill && fillPassList.Count == 0)
                retVal = PassType.Outline;
            if (retVal == PassType.Outline)
                propertyGrid.SelectedObjects = outlinePassList.ToArray();
            else if (retVal == PassType.Fill)
                propertyGrid.SelectedObjects = fillPassList.ToArray();
            else propertyGrid.SelectedObjects = null;
            return retVal;
        }

        /// <summary>
        /// Both combos are always emptied first, so with enableFlag false they stay empty. The type
        /// combo lists only types that have passes; the number combo gets a localized label plus a
        /// 1-based number for each pass of the browsed type, so a maximum of 3 gives entries
        /// numbered 1, 2 and 3.
        /// </summary>
        private void ManageComboBoxes(bool enableFlag, PassType browseTarget)
        {
            comboBoxPassType.Items.Clear();
            comboBoxPassNum.Items.Clear();
            comboBoxPassType.SelectedIndex = -1;
            comboBoxPassNum.SelectedIndex = -1;
            if (enableFlag)
            {
                comboBoxPassType.Items.Clear();
                comboBoxPassNum.Items.Clear();
                if (propertyGrid.SelectedObjects == null)
                    return;
                if (outlinePassList.Count > 0)
                    comboBoxPassType.Items.Add(LocStr.GetLocStr(3531));
                if (fillPassList.Count > 0)
                    comboBoxPassType.Items.Add(LocStr.GetLocStr(3304));

                if (outlinePassList.Count == 0 && fillPassList.Count == 0)
                    return;
                if (browseTarget == PassType.Outline)
                {
                    if (maxOutlinePasses > 0)
                        for (int i = 1; i < maxOutlinePasses + 1; ++i)
                            comboBoxPassNum.Items.Add(LocStr.GetLocStr(3305) + " " + Convert.ToString(i));
                }
                else if (browseTarget == PassType.Fill)
                {
                    if (maxFillPasses > 0)
                        for (int i = 1; i < maxFillPasses + 1; ++i)
                            comboBoxPassNum.Items.Add(LocStr.GetLocStr(3305) + " " + Convert.ToString(i));
                }
                // The entry is found by its text because the type combo holds only the types
                // present, so Fill can sit at index 0.
                if (browseTarget == PassType.Outline)
                    comboBoxPassType.SelectedIndex = comboBoxPassType.Items.IndexOf(LocStr.GetLocStr(3531));
                else if (browseTarget == PassType.Fill)
                    comboBoxPassType.SelectedIndex = comboBoxPassType.Items.IndexOf(LocStr.GetLocStr(3304));
                else comboBoxPassType.SelectedIndex = -1;
                if (comboBoxPassType.SelectedIndex != -1)
                {
                    // Pass indexes are zero-based like the combo, and BuildPassArrays kept them
                    // below every mark's count, which is at most the maximum used for the entries.
                    if (browseTarget == PassType.Outline )
                        comboBoxPassNum.SelectedIndex = outlinePassIndex;
                    else
                        comboBoxPassNum.SelectedIndex = fillPassIndex;
                }
                else
                {
                    // No type could be selected, so the grid is emptied as well.
                    comboBoxPassNum.SelectedIndex = -1;
                    propertyGrid.SelectedObjects = null;
                }
            }
        }
        #endregion

        #region Event Handlers
        private void LECLibrary_OnInspectorPropertyChanged(object sender, LECPropertyEventArgs e)
        {
            // Skips changes this control published itself in propertyGrid_PropertyValueChanged.
            if (sender == this)
                return;

			if (ParentForm == null)
				return;

			if (!ParentForm.IsHandleCreated)
				return;

			// When the event is raised off the UI thread, the work is queued with BeginInvoke;
			// otherwise it runs directly.
			if (ParentForm.InvokeRequired) {
				object[] args = new object[] { sender, e };
				BeginInvoke(new LECLibrary.PropertyChangedEventHandler(Invoke_OnInspectorPropertyChanged), args);
			} else {
				Invoke_OnInspectorPropertyChanged(sender, e);
			}
        }

        private void Invoke_OnInspectorPropertyChanged(object sender, LECPropertyEventArgs e)
        {
            // Rebuilds from the stored selection, re-reading the pass collections so changed
            // counts or outline/fill flags show up.
            BuildPassArrays();
            PassType defaultPassType = DisplayPassArray();
            ManageComboBoxes( !(propertyGrid.SelectedObjects == null), defaultPassType );
        }

        private void LECLibrary_OnPropertyInspectorBrowseObjects(object sender, object[] objarray)
        {
            if (sender == this)
                return;

			if (ParentForm == null)
				return;

			if (!ParentForm.IsHandleCreated )
				return;

			
			if (ParentForm.InvokeRequired) {
				object[] args = new object[] { sender, objarray };
				BeginInvoke(new LECLibrary.UpdatePropertyInspectorEvent(Invoke_OnPropertyInspectorBrowseObjects), args);
			} else {
				Invoke_OnPropertyInspectorBrowseObjects(sender, objarray);
			}
        }

        private void Invoke_OnPropertyInspectorBrowseObjects(object sender, object[] objarray)
        {
            // Stored before the refresh because RefreshSelectedObjects reads the field, not the
            // argument.
            selectedObjects = objarray;
            RefreshSelectedObjects();
        }

		internal void LECLibrary_OnDisplayUnitsChanged(object sender) 
		{
			if (ParentForm == null)
				return;

			if (!ParentForm.IsHandleCreated)
				return;

			if (ParentForm.InvokeRequired) {
				object[] args = new object[] { sender };
				BeginInvoke(new LECLibrary.DisplayUnitsEventHandler(Invoke_OnDisplayUnitsChanged), args);
			} else {
				Invoke_OnDisplayUnitsChanged(sender);
			}
		}

		internal void Invoke_OnDisplayUnitsChanged(object sender)
		{
			// Each MarkParameters in the grid updates which of its properties are browsable, given
			// event args whose selection is just itself.
			foreach (object o in propertyGrid.SelectedObjects) {
				if (o is MarkParameters) {
					(o as MarkParameters).ManageBrowsableProps(new LECPropertyEventArgs(new object[] { o }, null, string.Empty));
				}
			}
		}

        private void ParentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Unsubscribes as the form closes, ahead of Dispose.
            ReleaseResources();
        }

        private void comboBoxPassType_DropDownClosed(object sender, EventArgs e)
        {
            // Focus moves to the grid, then the chosen item's text becomes currentPassType, and a
            // full refresh rebuilds the number combo for the new type.
            propertyGrid.Focus();
            currentPassType = comboBoxPassType.Text;
            BuildPassArrays();
            PassType defaultPassType = DisplayPassArray();
            ManageComboBoxes(!(propertyGrid.SelectedObjects == null), defaultPassType);
        }

        private void comboBoxPassNum_DropDownClosed(object sender, EventArgs e)
        {
            propertyGrid.Focus();
            if (comboBoxPassNum.SelectedIndex < 0)
                return;
            // Only the index changes and the combos are not rebuilt, so their selection stays. The
            // outline text picks the outline index; any other item sets the fill index.
            if (LocStr.GetLocStr(3531).Equals(comboBoxPassType.SelectedItem))
                outlinePassIndex = comboBoxPassNum.SelectedIndex;
            else
                fillPassIndex = comboBoxPassNum.SelectedIndex;
            BuildPassArrays();
            DisplayPassArray();
        }

        private void control_Resize(object sender, EventArgs e)
        {
            comboBoxPassType.Refresh();
            comboBoxPassNum.Refresh();
        }

        private void propertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            if (propertyGrid.SelectedObjects.Length == 0)
                return;
            object oldValue = null;
            // The old value is taken from the changed item's grandparent in the grid, when each
            // level exists.
            if (e != null && e.ChangedItem != null && e.ChangedItem.Parent != null && e.ChangedItem.Parent.Parent != null && e.ChangedItem.Parent.Parent.Value != null)
            {
                oldValue = e.ChangedItem.Parent.Parent.Value;
            }
            String propertyName = e.ChangedItem.PropertyDescriptor.Name;
            // For properties not declared on LECMark, the declaring type's name is sent instead of
            // the property name.
            if (e.ChangedItem.PropertyDescriptor.ComponentType.Name != "LECMark")
            {
                propertyName = e.ChangedItem.PropertyDescriptor.ComponentType.Name;
            }
            List<object> pgSelectedObjects = new List<object>();
            // Every grid object is cast to MarkParameters and mapped to its ParentObject, so
            // listeners receive the owning objects.
            foreach (MarkParameters o in propertyGrid.SelectedObjects)
            {
                //Guard againt null to prevent unhadled exceptions during unit tests
                if (o != null)
                {
                    pgSelectedObjects.Add(o.ParentObject);
                }
            }
            // Passing this as sender makes this control's own handler skip the resulting change
            // event.
            LECLibrary.Instance.InspectorPropertyChange(this, new LECPropertyEventArgs(pgSelectedObjects.ToArray(), oldValue, propertyName));
        }
        #endregion

		private enum PassType { None = -1, Outline = 0, Fill = 1 };
        /// <summary>
        /// Maps the stored localized text back to a PassType; any other text gives None.
        /// </summary>
        private PassType GetCurrentType()
        {
            if (currentPassType.Equals(LocStr.GetLocStr(3531)))
                return PassType.Outline;
            if (currentPassType.Equals(LocStr.GetLocStr(3304)))
                return PassType.Fill;
            return PassType.None;
        }
    }
}
