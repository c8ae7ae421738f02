/*
	 * Module Name:	PropertyInspector.cs
	 * Description:	Display Property Inspector dealing with MarkerLib specific datatypes
	 * Project:		MarkerLib
	 */

using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing;

using System.Collections.Generic;

using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// The User control for PropertyInspector component.
	/// </summary>
	public sealed class PropertyInspector : UserControl
	{
		#region Constructor/Overrides/Dispose methods
		/// <summary>
		/// Builds the designer controls, then turns on optimized double buffering for the inner
		/// PropertyGrid. SetStyle is protected on Control, so it is reached through reflection with
		/// non-public instance binding flags.
		/// </summary>
		public PropertyInspector()
		{
			//
			// Required by the Windows Form Designer
			//
			InitializeComponent();

			//
			// We need to double buffer the PropertyGrid.
			//
			MethodInfo DoubleBufferPropertyInfo = typeof(Control).GetMethod("SetStyle", BindingFlags.NonPublic | BindingFlags.Instance);
			// The arguments follow SetStyle(ControlStyles, bool): the style flag to change, then
			// the value to give it.
			object[] arguments = new object[] { ControlStyles.OptimizedDoubleBuffer, true };
			DoubleBufferPropertyInfo.Invoke(this.propertyGrid, arguments);
		}

		/// <see cref="Control.OnCreateControl"/>
		protected override void OnCreateControl()
		{
			base.OnCreateControl();

			// Forces a window handle to exist, because the event handlers below marshal onto the
			// UI thread with this.BeginInvoke, which needs a handle.
			if (!this.IsHandleCreated)
				this.CreateHandle();

			//
			// Once a control is created, it has a parent form.
			//
			this.ParentForm.FormClosed += new FormClosedEventHandler(ParentForm_FormClosed);

			// Subscribes to the library singleton. These handlers are detached again in
			// ReleaseResources, which runs on the parent form's FormClosed or on Dispose,
			// whichever comes first.
			LECLibrary.Instance.OnPropertyInspectorBrowseObjects += new LECLibrary.UpdatePropertyInspectorEvent(LECLibrary_OnPropertyInspectorBrowseObjects);
			LECLibrary.Instance.OnDisplayUnitsChanged += new LECLibrary.DisplayUnitsEventHandler(LECLibrary_OnDisplayUnitsChanged);

			// Shows the library's last selection right away, so an inspector created after
			// something was selected does not start empty. The null sender is not this control, so
			// the self-sender check in the handler lets it through.
			LECLibrary_OnPropertyInspectorBrowseObjects(null, LECLibrary.Instance.LastSelectedObjects);
		}

		#region IDisposable Members
		/// <summary>
		/// Unhooks the library events before the designer components are disposed. If FormClosed
		/// already ran ReleaseResources, the call here does nothing.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			ReleaseResources();

			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// The flag is set before the events are detached, so only the first caller, FormClosed or
		/// Dispose, does the work.
		/// </summary>
		private void ReleaseResources()
		{
			if ( !resourcesReleased )
			{
				resourcesReleased = true;

				//
				// Deregister events
				//
				LECLibrary.Instance.OnPropertyInspectorBrowseObjects -= new LECLibrary.UpdatePropertyInspectorEvent(LECLibrary_OnPropertyInspectorBrowseObjects);
				LECLibrary.Instance.OnDisplayUnitsChanged -= new LECLibrary.DisplayUnitsEventHandler(LECLibrary_OnDisplayUnitsChanged);
			}
		}
		/// <summary>
		/// Set once by ReleaseResources and never cleared.
		/// </summary>
		private bool resourcesReleased = false;
		private System.ComponentModel.IContainer components;				// Required designer variable.
		#endregion
		#endregion

		#region Public members
		private System.Windows.Forms.PropertyGrid propertyGrid;
		private System.Windows.Forms.ComboBox comboBoxObjectList;

		#region SelectedObjects property
		/// <summary>
		/// Write-only. Each assignment pushes the array into the grid and then rebuilds the object
		/// drop-down from the same array, so the two stay in step.
		/// </summary>
		private object[] SelectedObjects
		{
			set
			{
               	propertyGrid.SelectedObjects = value;

				ManageObjectDropDown(value);
			}
		}
		#endregion

		#region PropertySort property
		/// <summary>
		/// Property grid categorized/alphabetical
		/// </summary>
		[Category("Operation")]
		[Description("Property grid categorized/alphabetical")]
		[DefaultValue(PropertySort.Categorized)]
		public PropertySort PropertySort
		{
			set { propertyGrid.PropertySort = value; }
			get { return(propertyGrid.PropertySort); }
		}
		#endregion

		#region ToolbarVisible property
		/// <summary>
		/// Tool bar visibility.
		/// </summary>
		[Category("Appearance")]
		[Description("Tool bar visibility.")]
		[DefaultValue(true)]
		public bool ToolbarVisible
		{
			set { propertyGrid.ToolbarVisible =value; }
			get { return(propertyGrid.ToolbarVisible); }
		}
		#endregion

		#region LocalizeStrings method
		public void LocalizeStrings()
		{
		}
		#endregion
		#endregion

		#region Private methods
		#region ManageObjectDropDown method
		/// <summary>
		/// Rebuilds the combo box according to the type of the first element. For an LECBase, it
		/// lists every object of the owning job and selects the job's first selected object, but
		/// only when exactly one object is browsed. For an LECJob or LECSegment, it lists the
		/// browsed array itself. For any other type, it lists the array and selects index 0.
		/// </summary>
		private void ManageObjectDropDown(object[] objArray)
		{
			comboBoxObjectList.Items.Clear();
			// Clearing first means a null or empty array leaves the box blank, with nothing
			// selected.
			comboBoxObjectList.SelectedIndex = -1;

			if (objArray == null || objArray.Length == 0)
				return;

			if (objArray[0] is LECBase)
			{
				// List all objects of the owning job and select the current one.
				LECBase baseObject = objArray[0] as LECBase;
				comboBoxObjectList.Items.AddRange(baseObject.ParentJob.ObjectList.ToArray());
				// Example: browsing two LECBase objects lists all of the job's objects with
				// nothing selected. IndexOf gives -1 when the job's selected object is not in
				// ObjectList, which also leaves nothing selected.
				if (objArray.Length == 1 && baseObject.ParentJob.SelectedObjectList.Count > 0)
					comboBoxObjectList.SelectedIndex = comboBoxObjectList.Items.IndexOf(baseObject.ParentJob.SelectedObjectList[0]);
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
				// Unlike the branches above, this selects index 0 even when several objects are
				// browsed.
				comboBoxObjectList.SelectedIndex = 0;
			}
		}
		#endregion
		#endregion

		#region Private event handlers
		#region LECLibrary_OnPropertyInspectorBrowseObjects event handler
		/// <summary>
		/// Takes selection broadcasts from the library. It ignores events that this control raised
		/// itself, and does nothing until the parent form has a handle. Calls from another thread
		/// are queued to the UI thread with BeginInvoke, so they run later, asynchronously.
		/// </summary>
		private void LECLibrary_OnPropertyInspectorBrowseObjects(object sender, object[] objarray)
		{
			if (sender == (object)this)
				return;

			if (this.ParentForm == null)
				return;

			if (!this.ParentForm.IsHandleCreated)
				return;

			// Needed to cross thread boundaries.
			if (this.ParentForm.InvokeRequired)
			{
				// Packs the arguments in the delegate's parameter order for BeginInvoke.
				object[] objArray = new object[2] { sender, objarray };
				this.BeginInvoke(new LECLibrary.UpdatePropertyInspectorEvent(this.Invoke_OnPropertyInspectorBrowseObjects), objArray);
			}
			else
			{
				Invoke_OnPropertyInspectorBrowseObjects(sender, objarray);
			}
		}

		/// <summary>
		/// Lets library listeners veto the browse. The args start as er_OK; if any
		/// BeforePropertyBrowseEvent handler sets er_Cancel, the grid keeps its current selection.
		/// </summary>
		private void Invoke_OnPropertyInspectorBrowseObjects(object sender, object[] objarray)
		{
			LECJobEventArgs cancelArg = new LECJobEventArgs(LECJobEventType.OnBeforeObjectPropertyBrowse, objarray, null);
			cancelArg.eventResult = LECEventResult.er_OK;
			LECLibrary.Instance.BeforePropertyBrowseEvent(sender, cancelArg);
			if (cancelArg.eventResult == LECEventResult.er_Cancel)
				return;

			this.SelectedObjects = objarray;
		}
		#endregion
		#region LECLibrary_OnDisplayUnitsChangedEvent event handler
		/// <summary>
		/// Uses the same guard and marshaling steps as the browse handler, but has no self-sender
		/// check.
		/// </summary>
		private void LECLibrary_OnDisplayUnitsChanged(object sender)
		{
			if (this.ParentForm == null)
				return;

			if (!this.ParentForm.IsHandleCreated)
				return;

			// Needed to cross thread boundaries.
			if (this.ParentForm.InvokeRequired)
			{
				object[] objArray = new object[1] { sender };
				this.BeginInvoke(new LECLibrary.DisplayUnitsEventHandler(this.Invoke_OnDisplayUnitsChanged), objArray);
			}
			else
			{
				Invoke_OnDisplayUnitsChanged(sender);
			}
		}

		/// <summary>
		/// After a unit change, asks each browsed LECMark, LECSmartMotion or LECJob to recompute
		/// its browsable properties. Each call receives a one-element array holding just that
		/// object.
		/// </summary>
		private void Invoke_OnDisplayUnitsChanged(object sender)
		{
			foreach (object o in propertyGrid.SelectedObjects)
			{
				if (o is LECMark)
					(o as LECMark).ManageBrowsableProps(new LECPropertyEventArgs(new object[] { o }, null, string.Empty));

				if (o is LECSmartMotion)
					(o as LECSmartMotion).ManageBrowsableProps(new LECPropertyEventArgs(new object[] { o }, null, string.Empty));
				else if (o is LECJob)
					(o as LECJob).ManageBrowsableProps(new LECPropertyEventArgs(new object[] { o }, null, string.Empty));
			}
		}
		#endregion

		#region ParentForm_FormClosed event handler
		/// <summary>
		/// Detaching on FormClosed stops library broadcasts from reaching a control whose form is
		/// gone.
		/// </summary>
		private void ParentForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			ReleaseResources();
		}
		#endregion

		#region comboBoxObjectList_DropDown event handler
		private void comboBoxObjectList_DropDown(object sender, EventArgs e)
		{
			// Update FontStyle to display selections while dropped down.
			controlsutil.UpdateFontStyle(comboBoxObjectList, FontStyle.Regular);
		}
		#endregion
		#region comboBoxObjectList_DropDownClosed event handler
		private void comboBoxObjectList_DropDownClosed(object sender, EventArgs e)
		{
			// Restore FontStyle to display inspector state while not dropped down.
			controlsutil.UpdateFontStyle(comboBoxObjectList, FontStyle.Bold);

			// The chosen item alone becomes the grid's selection and replaces any multi-selection.
			// An OnSelect job event carrying that item is then sent to the library, with this
			// control as sender.
			propertyGrid.SelectedObject = comboBoxObjectList.SelectedItem;

			LECLibrary.Instance.ManagedJobEvent(this, new LECJobEventArgs(LECJobEventType.OnSelect, new object[] { comboBoxObjectList.SelectedItem }, null));
			propertyGrid.Focus();
		}
		#endregion

		#region control_Resize event handler
		private void control_Resize(object sender, EventArgs e)
		{
			comboBoxObjectList.Refresh();
		}
		#endregion

	    #region propertyGrid_PropertyValueChanged event handler
		/// <summary>
		/// After a grid edit, rebuilds the drop-down from the current selection, then reports the
		/// change to the library.
		/// </summary>
		private void propertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			if (propertyGrid.SelectedObjects.Length == 0)
				return;

			ManageObjectDropDown(propertyGrid.SelectedObjects);

			object value = null;

			// Prefers the value of the parent grid item, so for a nested property the whole parent
			// object is reported. Failing that, it uses the changed item's own value; otherwise
			// the value stays null.
			if (e != null && e.ChangedItem != null && e.ChangedItem.Parent != null && e.ChangedItem.Parent.Value != null)
			{
				value = e.ChangedItem.Parent.Value;
			}
			else if (e != null && e.ChangedItem != null && e.ChangedItem.Value != null)
			{
				value = e.ChangedItem.Value;
			}

			// Special case
			string Name = e.ChangedItem.PropertyDescriptor.Name;
			// Example: editing a property declared on LECMark or LECFont reports the property's
			// own name. A property declared on any other type reports that type's name instead.
			if (e.ChangedItem.PropertyDescriptor.ComponentType.Name != "LECMark" &&
				e.ChangedItem.PropertyDescriptor.ComponentType.Name != "LECFont")
				Name = e.ChangedItem.PropertyDescriptor.ComponentType.Name;

			// Reports every browsed object, not only the one whose value changed.
			LECLibrary.Instance.InspectorPropertyChange(this, new LECPropertyEventArgs(propertyGrid.SelectedObjects, value, Name));
		}
	    #endregion
		#endregion

		#region Private methods
		#region InitializeComponent method
		/// <summary>
		/// Layout: the combo box is docked to the top and the grid fills the rest. Neither control
		/// is a tab stop, and the combo box font starts bold, matching its closed state.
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
		#endregion
	}
}
