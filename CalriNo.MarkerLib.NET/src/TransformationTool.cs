/*
 * A WinForms user control that lets the user edit and apply location, size, scale, rotation, nudge
 * or array transforms to the marks selected elsewhere in the program. When created it subscribes
 * to three events on the LECLibrary.Instance singleton. A selection event stores the objects and
 * runs RefreshSelectedObjects, which calls BuildTransforms (collects editable marks into a fresh
 * Transforms and enables toolbar buttons), DisplayTransforms (binds it to the grid for the current
 * displayMode) and ManageButtons (check marks and Apply buttons), in that order. Toolbar clicks
 * change displayMode and rerun that path. Apply calls Transforms.DoTransforms and reports the
 * result through InspectorPropertyChange.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
    public sealed class TransformationTool : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Disposed in Dispose when not null.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Set on the first call to ReleaseResources so the unsubscription runs only once, though
        /// both FormClosing and Dispose call it.
        /// </summary>
        private bool resourcesReleased = false;

        /// <summary>
        /// The array from the most recent selection event. RefreshSelectedObjects sets it to null
        /// when the first element is missing or is not an LECBase.
        /// </summary>
        private object[] selectedObjects;

        /// <summary>
        /// Defaults to Location, the first enum member. It picks the checked toolbar button, the
        /// properties ManageBrowsableProps shows, and the transform DoTransforms applies.
        /// </summary>
        private DisplayMode displayMode;

        /// <summary>
        /// Replaced by a new instance on every BuildTransforms call and null until the first one,
        /// which Invoke_OnDisplayUnitsChanged checks for.
        /// </summary>
        private Transforms currentTransforms;

        private bool enableNudgeButton = false;
        private bool enableSizeButton = false;
        private bool enableScaleButton = false;
        private bool enableRotateButton = false;
        private bool enableArrayButton = false;

        #region VS Generated Code

        /// <summary>
        /// Designer layout. The grid is added to Controls first so it docks last and fills the
        /// space between the top toolbar and the bottom panel. All six toolbar buttons share
        /// toolStripButton_Click, and both Apply buttons share buttonApply_Click, which tells them
        /// apart by sender. The Apply buttons start disabled until ManageButtons finds something in
        /// the grid.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TransformationTool));
            this.propertyGrid = new System.Windows.Forms.PropertyGrid();
            this.toolStripTop = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonLocation = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonNudge = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonSize = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonScale = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonRotate = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonArray = new System.Windows.Forms.ToolStripButton();
            this.panelApplyButtons = new System.Windows.Forms.Panel();
            this.buttonApply = new System.Windows.Forms.Button();
            this.buttonApplyToDuplicate = new System.Windows.Forms.Button();
            this.toolStripTop.SuspendLayout();
            this.panelApplyButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // propertyGrid
            // 
            this.propertyGrid.BackColor = System.Drawing.SystemColors.Control;
            this.propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGrid.HelpVisible = false;
            this.propertyGrid.LineColor = System.Drawing.SystemColors.ControlLight;
            this.propertyGrid.Location = new System.Drawing.Point(0, 23);
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.propertyGrid.Size = new System.Drawing.Size(347, 232);
            this.propertyGrid.TabIndex = 1;
            this.propertyGrid.ToolbarVisible = false;
            // 
            // toolStripTop
            // 
            this.toolStripTop.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripTop.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonLocation,
            this.toolStripSeparator1,
            this.toolStripButtonNudge,
            this.toolStripSeparator2,
            this.toolStripButtonSize,
            this.toolStripSeparator3,
            this.toolStripButtonScale,
            this.toolStripSeparator4,
            this.toolStripButtonRotate,
            this.toolStripSeparator6,
            this.toolStripButtonArray});
            this.toolStripTop.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.toolStripTop.Location = new System.Drawing.Point(0, 0);
            this.toolStripTop.Name = "toolStripTop";
            this.toolStripTop.Size = new System.Drawing.Size(347, 23);
            this.toolStripTop.TabIndex = 0;
            this.toolStripTop.TabStop = true;
            // 
            // toolStripButtonLocation
            // 
            this.toolStripButtonLocation.AutoToolTip = false;
            this.toolStripButtonLocation.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonLocation.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonLocation.Image")));
            this.toolStripButtonLocation.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonLocation.Name = "toolStripButtonLocation";
            this.toolStripButtonLocation.Size = new System.Drawing.Size(57, 19);
            this.toolStripButtonLocation.Text = "Location";
            this.toolStripButtonLocation.Click += new System.EventHandler(this.toolStripButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 23);
            // 
            // toolStripButtonNudge
            // 
            this.toolStripButtonNudge.AutoToolTip = false;
            this.toolStripButtonNudge.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonNudge.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonNudge.Image")));
            this.toolStripButtonNudge.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonNudge.Name = "toolStripButtonNudge";
            this.toolStripButtonNudge.Size = new System.Drawing.Size(47, 19);
            this.toolStripButtonNudge.Text = "Nudge";
            this.toolStripButtonNudge.Click += new System.EventHandler(this.toolStripButton_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 23);
            // 
            // toolStripButtonSize
            // 
            this.toolStripButtonSize.AutoToolTip = false;
            this.toolStripButtonSize.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonSize.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonSize.Image")));
            this.toolStripButtonSize.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSize.Name = "toolStripButtonSize";
            this.toolStripButtonSize.Size = new System.Drawing.Size(31, 19);
            this.toolStripButtonSize.Text = "Size";
            this.toolStripButtonSize.Click += new System.EventHandler(this.toolStripButton_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 23);
            // 
            // toolStripButtonScale
            // 
            this.toolStripButtonScale.AutoToolTip = false;
            this.toolStripButtonScale.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonScale.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonScale.Image")));
            this.toolStripButtonScale.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonScale.Name = "toolStripButtonScale";
            this.toolStripButtonScale.Size = new System.Drawing.Size(38, 19);
            this.toolStripButtonScale.Text = "Scale";
            this.toolStripButtonScale.Click += new System.EventHandler(this.toolStripButton_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 23);
            // 
            // toolStripButtonRotate
            // 
            this.toolStripButtonRotate.AutoToolTip = false;
            this.toolStripButtonRotate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonRotate.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonRotate.Image")));
            this.toolStripButtonRotate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRotate.Name = "toolStripButtonRotate";
            this.toolStripButtonRotate.Size = new System.Drawing.Size(45, 19);
            this.toolStripButtonRotate.Text = "Rotate";
            this.toolStripButtonRotate.Click += new System.EventHandler(this.toolStripButton_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 23);
            // 
            // toolStripButtonArray
            // 
            this.toolStripButtonArray.AutoToolTip = false;
            this.toolStripButtonArray.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonArray.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonArray.Image")));
            this.toolStripButtonArray.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonArray.Name = "toolStripButtonArray";
            this.toolStripButtonArray.Size = new System.Drawing.Size(39, 19);
            this.toolStripButtonArray.Text = "Array";
            this.toolStripButtonArray.Click += new System.EventHandler(this.toolStripButton_Click);
            // 
            // panelApplyButtons
            // 
            this.panelApplyButtons.Controls.Add(this.buttonApply);
            this.panelApplyButtons.Controls.Add(this.buttonApplyToDuplicate);
            this.panelApplyButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelApplyButtons.Location = new System.Drawing.Point(0, 255);
            this.panelApplyButtons.Name = "panelApplyButtons";
            this.panelApplyButtons.Size = new System.Drawing.Size(347, 60);
            this.panelApplyButtons.TabIndex = 2;
            // 
            // buttonApply
            // 
            this.buttonApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.buttonApply.AutoEllipsis = true;
            this.buttonApply.Enabled = false;
            this.buttonApply.Location = new System.Drawing.Point(3, 5);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new System.Drawing.Size(341, 23);
            this.buttonApply.TabIndex = 3;
            this.buttonApply.Text = "Apply";
            this.buttonApply.UseVisualStyleBackColor = true;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // buttonApplyToDuplicate
            // 
            this.buttonApplyToDuplicate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.buttonApplyToDuplicate.AutoEllipsis = true;
            this.buttonApplyToDuplicate.Enabled = false;
            this.buttonApplyToDuplicate.Location = new System.Drawing.Point(3, 32);
            this.buttonApplyToDuplicate.Name = "buttonApplyToDuplicate";
            this.buttonApplyToDuplicate.Size = new System.Drawing.Size(341, 23);
            this.buttonApplyToDuplicate.TabIndex = 4;
            this.buttonApplyToDuplicate.Text = "Apply To Duplicate";
            this.buttonApplyToDuplicate.UseVisualStyleBackColor = true;
            this.buttonApplyToDuplicate.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // TransformationTool
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.propertyGrid);
            this.Controls.Add(this.toolStripTop);
            this.Controls.Add(this.panelApplyButtons);
            this.Name = "TransformationTool";
            this.Size = new System.Drawing.Size(347, 315);
            this.toolStripTop.ResumeLayout(false);
            this.toolStripTop.PerformLayout();
            this.panelApplyButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        /// <summary>
        /// Controls created in InitializeComponent. Their declaration order differs from the
        /// toolbar order, which is set by the AddRange call.
        /// </summary>
        private System.Windows.Forms.PropertyGrid propertyGrid;
        private System.Windows.Forms.ToolStrip toolStripTop;
        private System.Windows.Forms.ToolStripButton toolStripButtonLocation;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolStripButtonSize;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton toolStripButtonScale;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton toolStripButtonNudge;
        private System.Windows.Forms.ToolStripButton toolStripButtonRotate;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.Panel panelApplyButtons;
        private System.Windows.Forms.Button buttonApply;
        private System.Windows.Forms.Button buttonApplyToDuplicate;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton toolStripButtonArray;
        #endregion

        #region Init & Release Resources

        public TransformationTool()
        {
            InitializeComponent();
            // SetStyle is protected on Control, so it is called through reflection to turn on
            // OptimizedDoubleBuffer for the property grid, which cannot be set from outside that
            // control.
            System.Reflection.MethodInfo mi = typeof(System.Windows.Forms.Control).GetMethod("SetStyle", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            object[] parameter = new object[] { ControlStyles.OptimizedDoubleBuffer, true };
            mi.Invoke(propertyGrid, parameter);
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // Forces this control's handle to exist, because the event handlers call BeginInvoke
            // on this control.
            if (!IsHandleCreated) { CreateHandle(); }
            // If the control is not yet on a form, no FormClosing hook is made, and only Dispose
            // will remove the library subscriptions.
            if (this.ParentForm != null) { this.ParentForm.FormClosing += new System.Windows.Forms.FormClosingEventHandler(ParentForm_FormClosing); }
            LECLibrary.Instance.OnPropertyInspectorBrowseObjects += new LECLibrary.UpdatePropertyInspectorEvent(LECLibrary_OnPropertyInspectorBrowseObjects);
            LECLibrary.Instance.OnInspectorPropertyChanged += new LECLibrary.PropertyChangedEventHandler(LECLibrary_OnInspectorPropertyChanged);
            LECLibrary.Instance.OnDisplayUnitsChanged += new LECLibrary.DisplayUnitsEventHandler(LECLibrary_OnDisplayUnitsChanged);
            // Replays the library's last selection so the grid is filled at once. A null sender
            // gets past the sender == this test, but it is still dropped if the parent form has no
            // handle yet.
            LECLibrary_OnPropertyInspectorBrowseObjects(null, LECLibrary.Instance.LastSelectedObjects);
        }

        protected override void Dispose(bool disposing)
        {
            // Called whatever the value of disposing, so the singleton's events stop calling into
            // a disposed control.
            ReleaseResources();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void ReleaseResources()
        {
            if (resourcesReleased == false)
            {
                resourcesReleased = true;
                // A new delegate instance still removes the earlier subscription, because delegate
                // removal matches on target and method.
                LECLibrary.Instance.OnPropertyInspectorBrowseObjects -= new LECLibrary.UpdatePropertyInspectorEvent(LECLibrary_OnPropertyInspectorBrowseObjects);
                LECLibrary.Instance.OnInspectorPropertyChanged -= new LECLibrary.PropertyChangedEventHandler(LECLibrary_OnInspectorPropertyChanged);
                LECLibrary.Instance.OnDisplayUnitsChanged -= new LECLibrary.DisplayUnitsEventHandler(LECLibrary_OnDisplayUnitsChanged);
            }
        }

        #endregion

        /// <summary>
        /// Passes straight through to the inner property grid; the designer default is Categorized.
        /// </summary>
        public System.Windows.Forms.PropertySort PropertySort
        {
            get { return propertyGrid.PropertySort; }
            set { propertyGrid.PropertySort = value; }
        }

        /// <summary>
        /// Passes straight through to the grid's own toolbar, which the designer hides.
        /// </summary>
        public bool ToolbarVisible
        {
            get { return propertyGrid.ToolbarVisible; }
            set { propertyGrid.ToolbarVisible = value; }
        }

        public void LocalizeStrings()
        {
            // Replaces the designer captions with strings looked up in LocStr by numeric id. The
            // Scale button keeps its designer caption.
            toolStripButtonLocation.Text = LocStr.GetLocStr(491);
            toolStripButtonSize.Text = LocStr.GetLocStr(420);
            toolStripButtonRotate.Text = LocStr.GetLocStr(421);
            toolStripButtonNudge.Text = LocStr.GetLocStr(422);
            toolStripButtonArray.Text = LocStr.GetLocStr(3337);
            buttonApply.Text = LocStr.GetLocStr(431);
            buttonApplyToDuplicate.Text = LocStr.GetLocStr(432);
        }

        private void RefreshSelectedObjects()
        {
            // Only the first element's type is tested. If it passes, the whole array goes on to
            // BuildTransforms, which keeps only LECMark items.
            if (selectedObjects == null || selectedObjects.Length == 0 || selectedObjects[0] == null || !(selectedObjects[0] is LECBase))
            {
                // The grid is cleared before ManageButtons runs because ManageButtons reads
                // propertyGrid.SelectedObjects to decide whether to disable everything.
                propertyGrid.SelectedObject = null;
                ManageButtons();
                selectedObjects = null;
                return;
            }

            BuildTransforms();
            DisplayTransforms();
            ManageButtons();
        }

        private void BuildTransforms()
        {
            // Built fresh on each call so flags from an earlier selection, such as ListHasBitmap,
            // never carry over.
            currentTransforms = new Transforms();

            if (selectedObjects == null) { return; }

            bool pass_hasline = false, pass_hastext = false, pass_hasradialtext = false;

            // Counts every LECMark, including ones on locked or hidden layers, while
            // ParentObjectList keeps only marks on unlocked, visible layers. With three marks, one
            // on a locked layer, count is 3 and the list holds 2.
            int count = 0;
            foreach (object obj in selectedObjects)
            {
                if (obj is LECMark)
                {
                    count++;
                    LECMark m = obj as LECMark;
                    // Only marks that pass this test set the pass_ flags, so the flags describe
                    // the editable marks alone.
                    if (!m.CurrentLayer.Locked && m.CurrentLayer.Visible)
                    {
                        currentTransforms.ParentObjectList.Add(m);

                        if (m is LECBitmap)
                        {
                            // Do not rotate bitmaps, they can not be 'rotated'
                            currentTransforms.ListHasBitmap = true;
                        }
                        if (m is LECLine)
                        {
                            pass_hasline = true;
                        }
                        if (m is LECFont)
                        {
                            pass_hastext = true;
                            if ((m as LECFont).IsRadial())
                            {
                                pass_hasradialtext = true;
                            }
                        }
                        if (m.LockAspectRatio)
                        {
                            currentTransforms.ListHasLockedAspectRatio = true;
                        }
                    }
                }
            }

            toolStripButtonLocation.Enabled = true;
            // The single or multiple branch uses the raw count, not the editable list. Array is
            // disabled in both branches.
            if (count == 1)
            {
                toolStripButtonNudge.Enabled = true;
                toolStripButtonSize.Enabled = true;
                toolStripButtonScale.Enabled = true;
                toolStripButtonRotate.Enabled = true;
                toolStripButtonArray.Enabled = false;
            }
            else
            {
                toolStripButtonNudge.Enabled = true;
                // With several marks, any radial text among the editable ones disables Size and
                // Scale. For example, a radial text plus a rectangle gives count 2, so both are
                // off; if displayMode was Size, CheckDisplayMode then resets it to Location.
                toolStripButtonSize.Enabled = !pass_hasradialtext;
                toolStripButtonScale.Enabled = !pass_hasradialtext;
                toolStripButtonRotate.Enabled = true;
                toolStripButtonArray.Enabled = false;
            }
            CheckDisplayMode();     // make sure that we are not stuck in a disabled mode...

            // The Single flags need exactly one editable mark. Two selected lines with one on a
            // hidden layer still give a list count of 1, so ListHasSingleLineObject becomes true.
            currentTransforms.ListHasSingleLineObject = pass_hasline && (currentTransforms.ParentObjectList.Count == 1);
            currentTransforms.ListHasSingleTextObject = pass_hastext && (currentTransforms.ParentObjectList.Count == 1);
            currentTransforms.ListHasSingleRadialTextObject = pass_hasradialtext && (currentTransforms.ParentObjectList.Count == 1);
        }

        private void DisplayTransforms()
        {
            // When no mark is editable, because none is an LECMark or all sit on locked or hidden
            // layers, the grid is emptied and the following ManageButtons call disables every
            // button.
            if (currentTransforms.ParentObjectList.Count == 0)
            {
                propertyGrid.SelectedObjects = null;
                return;
            }

            propertyGrid.SelectedObject = currentTransforms;
            currentTransforms.ManageBrowsableProps(displayMode);

            // Runs after the object is bound and its browsable properties are set for the mode, so
            // every shown category opens.
            propertyGrid.ExpandAllGridItems();
        }

        private void ManageButtons()
        {
            // In the empty case this also disables the toolbar buttons BuildTransforms just
            // enabled. Otherwise it only changes Checked, keeping BuildTransforms' Enabled values.
            if (propertyGrid.SelectedObjects == null || propertyGrid.SelectedObjects.Length == 0)
            {
                toolStripButtonLocation.Checked = false;
                toolStripButtonSize.Checked = false;
                toolStripButtonScale.Checked = false;
                toolStripButtonRotate.Checked = false;
                toolStripButtonNudge.Checked = false;
                toolStripButtonArray.Checked = false;

                toolStripButtonLocation.Enabled = false;
                toolStripButtonSize.Enabled = false;
                toolStripButtonScale.Enabled = false;
                toolStripButtonRotate.Enabled = false;
                toolStripButtonNudge.Enabled = false;
                toolStripButtonArray.Enabled = false;

                buttonApply.Enabled = false;
                buttonApplyToDuplicate.Enabled = false;
            }
            else
            {
                buttonApply.Enabled = true;
                buttonApplyToDuplicate.Enabled = true;
                // Exactly one button is checked, the one matching displayMode.
                switch (displayMode)
                {
                    case DisplayMode.Location:
                        toolStripButtonLocation.Checked = true;
                        toolStripButtonSize.Checked = false;
                        toolStripButtonScale.Checked = false;
                        toolStripButtonRotate.Checked = false;
                        toolStripButtonNudge.Checked = false;
                        toolStripButtonArray.Checked = false;
                        break;

                    case DisplayMode.Size:
                        toolStripButtonLocation.Checked = false;
                        toolStripButtonSize.Checked = true;
                        toolStripButtonScale.Checked = false;
                        toolStripButtonRotate.Checked = false;
                        toolStripButtonNudge.Checked = false;
                        toolStripButtonArray.Checked = false;
                        break;

                    case DisplayMode.Scale:
                        toolStripButtonLocation.Checked = false;
                        toolStripButtonSize.Checked = false;
                        toolStripButtonScale.Checked = true;
                        toolStripButtonRotate.Checked = false;
                        toolStripButtonNudge.Checked = false;
                        toolStripButtonArray.Checked = false;
                        break;

                    case DisplayMode.Rotate:
                        toolStripButtonLocation.Checked = false;
                        toolStripButtonSize.Checked = false;
                        toolStripButtonScale.Checked = false;
                        toolStripButtonRotate.Checked = true;
                        toolStripButtonNudge.Checked = false;
                        toolStripButtonArray.Checked = false;
                        break;

                    case DisplayMode.Nudge:
                        toolStripButtonLocation.Checked = false;
                        toolStripButtonSize.Checked = false;
                        toolStripButtonScale.Checked = false;
                        toolStripButtonRotate.Checked = false;
                        toolStripButtonNudge.Checked = true;
                        toolStripButtonArray.Checked = false;
                        break;

                    case DisplayMode.Array:
                        toolStripButtonLocation.Checked = false;
                        toolStripButtonSize.Checked = false;
                        toolStripButtonScale.Checked = false;
                        toolStripButtonRotate.Checked = false;
                        toolStripButtonNudge.Checked = false;
                        toolStripButtonArray.Checked = true;
                        break;
                }
            }
        }

        // if the mode is no longer valid, for whatever reason such as selecting a radial text,
        // we have to switch back to a default state so everything doesnt get disabled
        // so the mode switches back to location if none of the other modes are available.
        private void CheckDisplayMode()
        {
            // Location has no case and is never changed here, because BuildTransforms always
            // enables its button before this runs.
            switch (displayMode)
            {
                case DisplayMode.Size: if (!toolStripButtonSize.Enabled) { displayMode = DisplayMode.Location; } break;
                case DisplayMode.Scale: if (!toolStripButtonScale.Enabled) { displayMode = DisplayMode.Location; } break;
                case DisplayMode.Rotate: if (!toolStripButtonRotate.Enabled) { displayMode = DisplayMode.Location; } break;
                case DisplayMode.Nudge: if (!toolStripButtonNudge.Enabled) { displayMode = DisplayMode.Location; } break;
                case DisplayMode.Array: if (!toolStripButtonArray.Enabled) { displayMode = DisplayMode.Location; } break;
            }
        }

        #region Events

        private void LECLibrary_OnInspectorPropertyChanged(object sender, LECPropertyEventArgs e)
        {
            // Events that arrive before the control sits on a form with a handle are dropped, not
            // queued.
            if (ParentForm == null) { return; }
            if (!ParentForm.IsHandleCreated) { return; }
            if (ParentForm.InvokeRequired)
            {
                object[] args = new object[] { sender, e };
                // The check is made on the parent form, but the call is queued on this control
                // with BeginInvoke, so the raising thread does not wait for the grid rebuild.
                BeginInvoke(new LECLibrary.PropertyChangedEventHandler(Invoke_OnInspectorPropertyChanged), args);
                return;
            }

            Invoke_OnInspectorPropertyChanged(sender, e);
        }

        private void Invoke_OnInspectorPropertyChanged(object sender, LECPropertyEventArgs e)
        {
            // Rebuilds from the stored selectedObjects, so the grid shows the marks' current
            // values after any property change, not only ones made here.
            BuildTransforms();
            DisplayTransforms();
            ManageButtons();
        }

        private void LECLibrary_OnPropertyInspectorBrowseObjects(object sender, object[] objarray)
        {
            // Ignores selections this control itself broadcast.
            if (sender == this) { return; }
            if (ParentForm == null) { return; }
            if (!ParentForm.IsHandleCreated) { return; }
            if (ParentForm.InvokeRequired)
            {
                object[] args = new object[] { sender, objarray };
                // Same marshalling pattern as the property-changed handler: the work is queued
                // onto the UI thread.
                BeginInvoke(new LECLibrary.UpdatePropertyInspectorEvent(Invoke_OnPropertyInspectorBrowseObjects), args);
                return;
            }

            Invoke_OnPropertyInspectorBrowseObjects(sender, objarray);
        }

        private void Invoke_OnPropertyInspectorBrowseObjects(object sender, object[] objarray)
        {
            // The new array replaces the old one before the refresh; RefreshSelectedObjects may
            // set it back to null.
            selectedObjects = objarray;
            RefreshSelectedObjects();
        }

        private void LECLibrary_OnDisplayUnitsChanged(object sender)
        {
            if (ParentForm == null) { return; }
            if (!ParentForm.IsHandleCreated) { return; }
            if (ParentForm.InvokeRequired)
            {
                object[] args = new object[] { sender };
                BeginInvoke(new LECLibrary.DisplayUnitsEventHandler(Invoke_OnDisplayUnitsChanged), args);
                return;
            }

            Invoke_OnDisplayUnitsChanged(sender);
        }

        private void Invoke_OnDisplayUnitsChanged(object sender)
        {
            // Only resets which properties are browsable for the current mode and does not
            // rebuild. It does nothing before the first selection has built a Transforms.
            if (currentTransforms == null) { return; }
            currentTransforms.ManageBrowsableProps(displayMode);
        }

        private void ParentForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Unsubscribes while the form is closing, so library events that arrive during
            // shutdown are not handled.
            ReleaseResources();
        }

        private void toolStripButton_Click(object sender, EventArgs e)
        {
            ToolStripButton button = null;
            // Clicks from anything that is not a ToolStripButton are ignored.
            if (sender is ToolStripButton) { button = sender as ToolStripButton; }
            else { return; }
            
            if (button == toolStripButtonLocation) { displayMode = DisplayMode.Location; }
            else if (button == toolStripButtonSize) { displayMode = DisplayMode.Size; }
            else if (button == toolStripButtonScale) { displayMode = DisplayMode.Scale; }
            else if (button == toolStripButtonRotate) { displayMode = DisplayMode.Rotate; }
            else if (button == toolStripButtonNudge) { displayMode = DisplayMode.Nudge; }
            else if (button == toolStripButtonArray) { displayMode = DisplayMode.Array; }

            // Updates the check marks at once. RefreshSelectedObjects then rebuilds and calls
            // ManageButtons again, where CheckDisplayMode may have changed the mode back to
            // Location.
            ManageButtons();
            RefreshSelectedObjects();
        }

        private void buttonApply_Click(object sender, EventArgs e)
        {
            // Both Apply buttons land here; only the sender tells them apart.
            bool apply_to_duplicate = sender == buttonApplyToDuplicate;
            bool success = currentTransforms.DoTransforms(displayMode, apply_to_duplicate);
            // If DoTransforms reports failure, nothing is broadcast.
            if (!success) { return; }

            object ufloatpoint = null;
            string property = string.Empty;
            // Picks the value and property name to report. Scale is reported as "ObjectSize" with
            // ApplyObjectScale, and Nudge as "ObjectLocation" with the resulting location. Array
            // leaves the value null and the name empty.
            switch (displayMode)
            {
                case DisplayMode.Location: ufloatpoint = currentTransforms.ObjectLocation; property = "ObjectLocation"; break;
                case DisplayMode.Size: ufloatpoint = currentTransforms.ObjectSize; property = "ObjectSize"; break;
                case DisplayMode.Scale: ufloatpoint = currentTransforms.ApplyObjectScale; property = "ObjectSize"; break;
                case DisplayMode.Rotate: ufloatpoint = currentTransforms.ApplyObjectRotation; property = "ObjectRotate"; break;
                case DisplayMode.Nudge: ufloatpoint = currentTransforms.ObjectLocation; property = "ObjectLocation"; break;
                case DisplayMode.Array: break;
            }

            List<object> objarray = new List<object>();
            // Null entries are skipped, so the event carries only real marks.
            foreach (LECMark obj in currentTransforms.ParentObjectList)
            {
                if (obj != null) { objarray.Add(obj); }
            }
            // This control is passed as sender with the edited marks, so listeners can tell the
            // change came from this tool.
            LECLibrary.Instance.InspectorPropertyChange(this, new LECPropertyEventArgs(objarray.ToArray(), ufloatpoint, property));
        }

        #endregion

        /// <summary>
        /// Member order matters: Location is first, so it is the value displayMode starts with.
        /// </summary>
        internal enum DisplayMode { Location, Size, Scale, Rotate, Nudge, Array }

    }
}
