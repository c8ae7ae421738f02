/*
 * A WinForms control that pairs a PropertyGrid with a drop-down of objects and keeps both in step
 * with the LECLibrary singleton. Once created, it subscribes to the library's browse and
 * display-units events and at once shows the library's last selection. Browse requests may come
 * from any thread. They are marshalled to the UI thread and passed through the library's
 * before-browse hook, which can cancel them; otherwise they fill the grid and rebuild the
 * drop-down. Grid edits and drop-down picks are reported back to the library. The subscriptions
 * are dropped once, when the parent form closes or on dispose, whichever comes first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace CalriNo.MarkerLib.NET
{
    public sealed class PropertyInspector : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PropertyGrid propertyGrid;
        private System.Windows.Forms.ComboBox comboBoxObjectList;

        public PropertyInspector()
        {
            InitializeComponent();

            // property grid with double buffer
            System.Reflection.MethodInfo method = typeof(Control).GetMethod("SetStyle", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            // SetStyle is protected on Control, so it is reached through reflection to switch on
            // OptimizedDoubleBuffer for the grid from outside.
            object[] param = new object[] { ControlStyles.OptimizedDoubleBuffer, true };
            method.Invoke(propertyGrid, param);
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            // A window handle is needed before BeginInvoke can post marshalled library events to
            // this control.
            if (IsHandleCreated == false)
                CreateHandle();

            // Hooking FormClosed lets the library subscriptions be released when the form closes,
            // even if this control is disposed later.
            ParentForm.FormClosed += new FormClosedEventHandler(ParentForm_FormClosed);

            LECLibrary.Instance.OnPropertyInspectorBrowseObjects += new LECLibrary.UpdatePropertyInspectorEvent(LECLibrary_OnPropertyInspectorBrowseObjects);
            LECLibrary.Instance.OnDisplayUnitsChanged += new LECLibrary.DisplayUnitsEventHandler(LECLibrary_OnDisplayUnitsChanged);

            // Calling the handler directly with a null sender makes a control created after a
            // selection start with that selection instead of empty.
            LECLibrary_OnPropertyInspectorBrowseObjects(null, LECLibrary.Instance.LastSelectedObjects);
        }

        protected override void Dispose(bool disposing)
        {
            // Library subscriptions are removed before the base dispose, so the singleton no
            // longer calls into a disposed control.
            ReleaseResources();

            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// This flag is set on the first release, because ReleaseResources runs from both
        /// FormClosed and Dispose.
        /// </summary>
        bool resourcesReleased = false;

        private void ReleaseResources()
        {
            if (resourcesReleased == false)
            {
                resourcesReleased = true;

                // Removing a new delegate works because delegate equality compares the target and
                // the method, not the instance.
                LECLibrary.Instance.OnPropertyInspectorBrowseObjects -= new LECLibrary.UpdatePropertyInspectorEvent(LECLibrary_OnPropertyInspectorBrowseObjects);
                LECLibrary.Instance.OnDisplayUnitsChanged -= new LECLibrary.DisplayUnitsEventHandler(LECLibrary_OnDisplayUnitsChanged);
            }
        }

        /// <summary>
        /// This setter is write-only, so the grid and the drop-down are always replaced together.
        /// </summary>
        private object[] SelectedObjects
        {
            set
            {
                propertyGrid.SelectedObjects = value;
                ManageObjectDropDown(value);
            }
        }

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

        public bool ToolbarVisible
        {
            get { return propertyGrid.ToolbarVisible; }
            set { propertyGrid.ToolbarVisible = value; }
        }

        public void LocalizeStrings()
        {
        }

        /// <summary>
        /// The list and its selection are rebuilt from the objects shown. For a single LECBase, the
        /// list holds every object of its ParentJob, and the job's first selected object is picked;
        /// IndexOf yields -1 if that object is not listed. Jobs and segments are listed as given
        /// and picked only when exactly one is shown. Any other type picks the first entry.
        /// </summary>
        private void ManageObjectDropDown(object[] objArray)
        {
            comboBoxObjectList.Items.Clear();
            // Clearing the selection first means a null or empty input leaves the list empty with
            // nothing picked.
            comboBoxObjectList.SelectedIndex = -1;

            if (objArray == null || objArray.Length == 0)
                return;

            if (objArray[0] is LECBase)
            {
                comboBoxObjectList.Items.AddRange((objArray[0] as LECBase).ParentJob.ObjectList.ToArray());

                if (objArray.Length == 1 && (objArray[0] as LECBase).ParentJob.SelectedObjectList.Count > 0)
                    comboBoxObjectList.SelectedIndex = comboBoxObjectList.Items.IndexOf((objArray[0] as LECBase).ParentJob.SelectedObjectList[0]);
            }
            else if (objArray[0] is LECJob)
            {
                comboBoxObjectList.Items.AddRange(objArray);

                if (objArray.Length == 1)
                    comboBoxObjectList.SelectedIndex = comboBoxObjectList.Items.IndexOf(objArray[0]);
            }
            else if (objArray[0] is LECSegment)
            {
                comboBoxObjectList.Items.AddRange(objArray);

                if (objArray.Length == 1)
                    comboBoxObjectList.SelectedIndex = comboBoxObjectList.Items.IndexOf(objArray[0]);
            }
            else
            {
                comboBoxObjectList.Items.AddRange(objArray);
                comboBoxObjectList.SelectedIndex = 0;
            }
        }

        #region Library Event Handlers

        private void LECLibrary_OnPropertyInspectorBrowseObjects(object sender, object[] objarray)
        {
            // Requests whose sender is this control are skipped, so selections it reports itself
            // do not reset its own grid.
            if (sender == this)
                return;

            if (this.ParentForm == null)
                return;

            // Without a parent handle, the thread check and BeginInvoke cannot work, so the
            // request is dropped.
            if (this.ParentForm.IsHandleCreated == false)
                return;

            if (this.ParentForm.InvokeRequired == true)
            {
                object[] myArray = new object[2];

                myArray[0] = sender;
                myArray[1] = objarray;

                // The array matches the delegate's (sender, objarray) parameters. BeginInvoke
                // posts the call without waiting for the UI thread.
                BeginInvoke(new LECLibrary.UpdatePropertyInspectorEvent(Invoke_OnPropertyInspectorBrowseObjects), myArray);
            }
            else
            {
                Invoke_OnPropertyInspectorBrowseObjects(sender, objarray);
            }
        }

        private void Invoke_OnPropertyInspectorBrowseObjects(object sender, object[] objarray)
        {
            // The result starts as er_OK. A library handler that sets er_Cancel keeps the grid's
            // current contents.
            LECJobEventArgs e = new LECJobEventArgs(LECJobEventType.OnBeforeObjectPropertyBrowse, objarray, null);

            e.eventResult = LECEventResult.er_OK;

            LECLibrary.Instance.BeforePropertyBrowseEvent(sender, e);

            if (e.eventResult == LECEventResult.er_Cancel)
            {
                return;
            }

            SelectedObjects = objarray;
        }

        void LECLibrary_OnDisplayUnitsChanged(object sender)
        {
            if (this.ParentForm == null)
                return;

            if (this.ParentForm.IsHandleCreated == false)
                return;

            if (this.ParentForm.InvokeRequired == true)
            {
                object[] myArray = new object[1];

                myArray[0] = sender;

                BeginInvoke(new LECLibrary.DisplayUnitsEventHandler(Invoke_OnDisplayUnitsChanged), myArray);
            }
            else
            {
                Invoke_OnDisplayUnitsChanged(sender);
            }
        }

        private void Invoke_OnDisplayUnitsChanged(object sender)
        {
            // After the units change, each shown mark, smart motion or job recomputes which of its
            // properties are browsable. Each gets a one-element event argument holding only
            // itself.
            foreach (object o in propertyGrid.SelectedObjects)
            {
                if (o is LECMark)
                {
                    (o as LECMark).ManageBrowsableProps(new LECPropertyEventArgs(new object[] { o }, null, String.Empty));
                }
                if (o is LECSmartMotion)
                {
                    (o as LECSmartMotion).ManageBrowsableProps(new LECPropertyEventArgs(new object[] { o }, null, String.Empty));
                }
                else if (o is LECJob)
                {
                    (o as LECJob).ManageBrowsableProps(new LECPropertyEventArgs(new object[] { o }, null, String.Empty));
                }
            }
        }

        #endregion

        private void ParentForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            ReleaseResources();
        }

        #region local events

        private void comboBoxObjectList_DropDown(object sender, EventArgs e)
        {
            // The list text is regular while open and bold once closed.
            controlsutil.UpdateFontStyle(comboBoxObjectList, FontStyle.Regular);
        }

        private void comboBoxObjectList_DropDownClosed(object sender, EventArgs e)
        {
            controlsutil.UpdateFontStyle(comboBoxObjectList, FontStyle.Bold);
            // Picking an entry shows only that object and reports an OnSelect with this control as
            // sender.
            propertyGrid.SelectedObject = comboBoxObjectList.SelectedItem;
            LECLibrary.Instance.ManagedJobEvent(this, new LECJobEventArgs(LECJobEventType.OnSelect, new Object[] { comboBoxObjectList.SelectedItem }, null));
            propertyGrid.Focus();
        }

        private void control_Resize(object sender, EventArgs e)
        {
            // The drop-down is redrawn whenever the control resizes.
            comboBoxObjectList.Refresh();
        }

        private void propertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            if (propertyGrid.SelectedObjects.Length == 0)
                return;

            // The drop-down is rebuilt from the current selection, so its entries reflect the
            // edit.
            ManageObjectDropDown(propertyGrid.SelectedObjects);

            object value = null;
            string propName = null;

            // When the edited item has a parent with a value, the whole parent object is reported.
            // For example, changing a sub-field of an expandable property sends the expanded
            // object, not the sub-field.
            if (e != null && e.ChangedItem != null && e.ChangedItem.Parent != null && e.ChangedItem.Parent.Value != null)
                value = e.ChangedItem.Parent.Value;
            else if (e != null && e.ChangedItem != null && e.ChangedItem.Value != null)
                value = e.ChangedItem.Value;

            propName = e.ChangedItem.PropertyDescriptor.Name;
            // The property's own name is kept only when it is declared on LECMark or LECFont.
            // Otherwise the declaring type's name is sent: a property declared on a class X is
            // reported as "X".
            if (e.ChangedItem.PropertyDescriptor.ComponentType.Name != "LECMark" && e.ChangedItem.PropertyDescriptor.ComponentType.Name != "LECFont")
                propName = e.ChangedItem.PropertyDescriptor.ComponentType.Name;

            LECLibrary.Instance.InspectorPropertyChange(this, new LECPropertyEventArgs(propertyGrid.SelectedObjects, value, propName));
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// The combo box is docked at the top, 21 pixels high, and the grid fills the rest. The
        /// grid is added first, so the Top-docked combo box takes its strip before the Fill-docked
        /// grid takes the remaining space.
        /// </summary>
        private void InitializeComponent()
        {
            this.propertyGrid = new System.Windows.Forms.PropertyGrid();
            this.comboBoxObjectList = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // propertyGrid
            // 
            this.propertyGrid.BackColor = System.Drawing.SystemColors.Control;
            this.propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGrid.LineColor = System.Drawing.SystemColors.ControlLight;
            this.propertyGrid.Location = new System.Drawing.Point(0, 21);
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.propertyGrid.Size = new System.Drawing.Size(254, 208);
            this.propertyGrid.TabIndex = 4;
            this.propertyGrid.TabStop = false;
            this.propertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid_PropertyValueChanged);
            // 
            // comboBoxObjectList
            // 
            this.comboBoxObjectList.Dock = System.Windows.Forms.DockStyle.Top;
            this.comboBoxObjectList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxObjectList.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.comboBoxObjectList.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxObjectList.FormattingEnabled = true;
            this.comboBoxObjectList.IntegralHeight = false;
            this.comboBoxObjectList.ItemHeight = 13;
            this.comboBoxObjectList.Location = new System.Drawing.Point(0, 0);
            this.comboBoxObjectList.Name = "comboBoxObjectList";
            this.comboBoxObjectList.Size = new System.Drawing.Size(254, 21);
            this.comboBoxObjectList.TabIndex = 3;
            this.comboBoxObjectList.TabStop = false;
            this.comboBoxObjectList.DropDownClosed += new System.EventHandler(this.comboBoxObjectList_DropDownClosed);
            this.comboBoxObjectList.DropDown += new System.EventHandler(this.comboBoxObjectList_DropDown);
            // 
            // PropertyInspector
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.propertyGrid);
            this.Controls.Add(this.comboBoxObjectList);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "PropertyInspector";
            this.Size = new System.Drawing.Size(254, 229);
            this.Resize += new System.EventHandler(this.control_Resize);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
