using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CalriNo.LocalizedStrings;
using CalriNo.MarkerLib.NET;

namespace CalriNo
{
    /// <summary>
    /// Dialog that edits a collection: the items are listed in a tree on the left, the selected
    /// items are shown in a property grid on the right. The add, clone, remove and move buttons
    /// only raise events; the collection editors that host the form change the collection and
    /// hand it back with SetCollection or RefreshCollection. OK and Cancel close the dialog with
    /// that result.
    /// </summary>
    public class BaseCollectionEditorForm : Form
    {
        /// <summary>
        /// Handler of the button events; items holds the objects selected when the button was
        /// pressed.
        /// </summary>
        public delegate void CollectionChangeHandler(object sender, object[] items, EventArgs e);

        /// <summary>
        /// Each event passes the grid's selection at the time of the click; with no handler
        /// attached the click does nothing.
        /// </summary>
        public event CollectionChangeHandler AddButtonClick;
        public event CollectionChangeHandler CloneButtonClick;
        public event CollectionChangeHandler RemoveButtonClick;
        public event CollectionChangeHandler UpButtonClick;
        public event CollectionChangeHandler DownButtonClick;
        public event LECLibrary.PropertyValueChangedEventHandler PropertyValueChanged;

        private IContainer components = null;
        private Label labelCollectionList;
        private TreeView treeViewCollection;
        private Button buttonUp;
        private Button buttonDown;
        private Button buttonAdd;
        private Button buttonClone;
        private Button buttonRemove;
        private Button buttonWorkspace;
        private PropertyGrid propertyGrid;
        private Button buttonOK;
        private Button buttonCancel;

        private bool autoIndexItemsInTreeView = true;
        private bool workspaceVisible;

        public BaseCollectionEditorForm()
        {
            // InitializeComponent must run first, since the images and texts go onto the controls
            // it creates.
            InitializeComponent();
            this.buttonUp.Image = ArrowImage(true);
            this.buttonDown.Image = ArrowImage(false);
            LocalizeStrings();
        }

        #region Properties
        public string CollectionListLabel
        {
            get { return labelCollectionList.Text; }
            set { labelCollectionList.Text = value; }
        }

        public string AddButtonText
        {
            get { return buttonAdd.Text; }
            set { buttonAdd.Text = value; }
        }

        public string CloneButtonText
        {
            get { return buttonClone.Text; }
            set { buttonClone.Text = value; }
        }

        public string WorkspaceButtonText
        {
            get { return buttonWorkspace.Text; }
            set { buttonWorkspace.Text = value; }
        }

        public bool WorkspaceButtonVisible
        {
            get { return buttonWorkspace.Visible; }
            set { buttonWorkspace.Visible = value; }
        }

        public bool AddButtonVisible
        {
            get { return buttonAdd.Visible; }
            set { buttonAdd.Visible = value; }
        }

        public bool RemoveButtonVisible
        {
            get { return buttonRemove.Visible; }
            set { buttonRemove.Visible = value; }
        }

        public bool UpDownButtonsVisible
        {
            // The getter reads only the up button; the setter keeps both in step.
            get { return buttonUp.Visible; }
            set
            {
                buttonUp.Visible = value;
                buttonDown.Visible = value;
            }
        }

        /// <summary>
        /// When true (the default) each tree label starts with the item's list index.
        /// </summary>
        public bool AutoIndexItemsInTreeView
        {
            get { return autoIndexItemsInTreeView; }
            set { autoIndexItemsInTreeView = value; }
        }

        /// <summary>
        /// The objects shown in the property grid. Setting it also selects the tree node of the
        /// first object.
        /// </summary>
        public object[] SelectedObjects
        {
            get { return propertyGrid.SelectedObjects; }
            set
            {
                // the node is selected first, since selecting it shows only its own object
                TreeNode node = null;
                if (value != null && value.Length > 0)
                    node = FindNode(value[0]);
                if (node != null)
                    treeViewCollection.SelectedNode = node;
                propertyGrid.SelectedObjects = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Called from the constructor, so an override runs before the derived constructor body.
        /// Only Remove, OK and Cancel get texts here; hosts set the others through the text
        /// properties.
        /// </summary>
        internal virtual void LocalizeStrings()
        {
            buttonRemove.Text = LocStr.GetLocStr(1183);
            buttonOK.Text = LocStr.GetLocStr(1);
            buttonCancel.Text = LocStr.GetLocStr(2);
        }

        /// <summary>
        /// Lists the collection in the tree. Objects selected before that are still in the
        /// collection stay selected; otherwise the grid is emptied.
        /// </summary>
        public void SetCollection(IEnumerable collection)
        {
            // Read before the tree is refilled, as FillTree drops every node.
            object[] selected = SelectedObjects;
            FillTree(collection);

            ArrayList stillThere = new ArrayList();
            if (selected != null)
            {
                foreach (object o in selected)
                {
                    // FindNode compares references, so an item replaced by an equal copy counts as
                    // removed.
                    if (FindNode(o) != null)
                        stillThere.Add(o);
                }
            }
            // An empty array empties the grid and leaves no node selected.
            SelectedObjects = stillThere.ToArray();
        }

        /// <summary>
        /// Lists the collection again after its order changed, keeping the selection.
        /// </summary>
        public void RefreshCollection(IEnumerable collection)
        {
            object[] selected = SelectedObjects;
            FillTree(collection);
            // Only the first object is reselected. Selecting its node raises AfterSelect, which
            // narrows the grid to that object alone. If it is gone, the grid keeps the old
            // objects.
            if (selected != null && selected.Length > 0)
            {
                TreeNode node = FindNode(selected[0]);
                if (node != null)
                    treeViewCollection.SelectedNode = node;
            }
            propertyGrid.Refresh();
        }

        /// <summary>
        /// Rewrites the label of every node from its item, e.g. after a name changed.
        /// </summary>
        public void RefreshTreeViewLabels(IEnumerable collection)
        {
            // Items and nodes are paired by position. Items past the last node are skipped, nodes
            // past the last item keep their label, and tags are not changed.
            int i = 0;
            foreach (object item in collection)
            {
                if (i < treeViewCollection.Nodes.Count)
                    treeViewCollection.Nodes[i].Text = GetLabel(i, item);
                i++;
            }
        }

        /// <summary>
        /// Shows or hides the derived form's workspace; the workspace button toggles it.
        /// </summary>
        protected virtual void ShowWorkspace(bool show)
        {
        }

        /// <summary>
        /// The index shown in the tree for the item at currentIndex of the collection.
        /// </summary>
        protected virtual int GetListIndex(int currentIndex)
        {
            // Override to shift the shown number; returning currentIndex + 1 turns "0: Red" into
            // "1: Red".
            return currentIndex;
        }

        private void FillTree(IEnumerable collection)
        {
            // No redraw while the nodes are rebuilt. A null collection leaves the tree empty.
            treeViewCollection.BeginUpdate();
            treeViewCollection.Nodes.Clear();
            if (collection != null)
            {
                int i = 0;
                foreach (object item in collection)
                {
                    TreeNode node = new TreeNode(GetLabel(i, item));
                    // FindNode and AfterSelect reach the item only through the Tag.
                    node.Tag = item;
                    treeViewCollection.Nodes.Add(node);
                    i++;
                }
            }
            treeViewCollection.EndUpdate();
        }

        private string GetLabel(int index, object item)
        {
            // A null item gets empty text, so with indexing on its label is just "2: ".
            string text = (item == null) ? string.Empty : item.ToString();
            if (autoIndexItemsInTreeView)
                return GetListIndex(index).ToString() + ": " + text;
            return text;
        }

        private TreeNode FindNode(object item)
        {
            foreach (TreeNode node in treeViewCollection.Nodes)
            {
                if (node.Tag == item)
                    return node;
            }
            return null;
        }

        private static Bitmap ArrowImage(bool up)
        {
            // The triangle spans x 3 to 13 and y 5 to 11, in the ControlText color current when
            // the form is built.
            Bitmap bitmap = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                Point[] triangle = up
                    ? new Point[] { new Point(3, 11), new Point(13, 11), new Point(8, 5) }
                    : new Point[] { new Point(3, 5), new Point(13, 5), new Point(8, 11) };
                g.FillPolygon(SystemBrushes.ControlText, triangle);
            }
            return bitmap;
        }

        private void RaiseButtonEvent(CollectionChangeHandler handler, object sender, EventArgs e)
        {
            if (handler != null)
                handler(sender, SelectedObjects, e);
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// A CloneButtonClick handler must be attached before the form loads; one attached later
        /// does not show the button, and hiding Add also hides Clone.
        /// </summary>
        private void BaseCollectionEditorForm_Load(object sender, EventArgs e)
        {
            // Clone is offered only where the editor handles it.
            buttonClone.Visible = buttonAdd.Visible && CloneButtonClick != null;
        }

        private void treeViewCollection_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Choosing a node shows only its object, replacing any multiple selection.
            if (e.Node != null)
                propertyGrid.SelectedObjects = new object[] { e.Node.Tag };
        }

        private void propertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // Listeners run before the refresh, so values they change show at once.
            if (PropertyValueChanged != null)
                PropertyValueChanged(s, e);
            propertyGrid.Refresh();
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            RaiseButtonEvent(AddButtonClick, sender, e);
        }

        private void buttonClone_Click(object sender, EventArgs e)
        {
            RaiseButtonEvent(CloneButtonClick, sender, e);
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            RaiseButtonEvent(RemoveButtonClick, sender, e);
        }

        private void buttonUp_Click(object sender, EventArgs e)
        {
            RaiseButtonEvent(UpButtonClick, sender, e);
        }

        private void buttonDown_Click(object sender, EventArgs e)
        {
            RaiseButtonEvent(DownButtonClick, sender, e);
        }

        private void buttonWorkspace_Click(object sender, EventArgs e)
        {
            // The flag starts false, so the first click asks to show the workspace. The base
            // ShowWorkspace does nothing, and the button stays hidden until WorkspaceButtonVisible
            // is set.
            workspaceVisible = !workspaceVisible;
            ShowWorkspace(workspaceVisible);
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.labelCollectionList = new System.Windows.Forms.Label();
            this.treeViewCollection = new System.Windows.Forms.TreeView();
            this.buttonUp = new System.Windows.Forms.Button();
            this.buttonDown = new System.Windows.Forms.Button();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonClone = new System.Windows.Forms.Button();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.buttonWorkspace = new System.Windows.Forms.Button();
            this.propertyGrid = new System.Windows.Forms.PropertyGrid();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelCollectionList
            // 
            this.labelCollectionList.AutoSize = true;
            this.labelCollectionList.Location = new System.Drawing.Point(9, 9);
            this.labelCollectionList.Name = "labelCollectionList";
            this.labelCollectionList.TabIndex = 0;
            // 
            // treeViewCollection
            // 
            this.treeViewCollection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.treeViewCollection.HideSelection = false;
            this.treeViewCollection.Location = new System.Drawing.Point(12, 28);
            this.treeViewCollection.Name = "treeViewCollection";
            this.treeViewCollection.ShowLines = false;
            this.treeViewCollection.ShowPlusMinus = false;
            this.treeViewCollection.ShowRootLines = false;
            this.treeViewCollection.Size = new System.Drawing.Size(204, 238);
            this.treeViewCollection.TabIndex = 1;
            this.treeViewCollection.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewCollection_AfterSelect);
            // 
            // buttonUp
            // 
            this.buttonUp.Location = new System.Drawing.Point(222, 28);
            this.buttonUp.Name = "buttonUp";
            this.buttonUp.Size = new System.Drawing.Size(26, 26);
            this.buttonUp.TabIndex = 2;
            this.buttonUp.UseVisualStyleBackColor = true;
            this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
            // 
            // buttonDown
            // 
            this.buttonDown.Location = new System.Drawing.Point(222, 60);
            this.buttonDown.Name = "buttonDown";
            this.buttonDown.Size = new System.Drawing.Size(26, 26);
            this.buttonDown.TabIndex = 3;
            this.buttonDown.UseVisualStyleBackColor = true;
            this.buttonDown.Click += new System.EventHandler(this.buttonDown_Click);
            // 
            // buttonAdd
            // 
            this.buttonAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonAdd.Location = new System.Drawing.Point(12, 273);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(76, 26);
            this.buttonAdd.TabIndex = 4;
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonClone
            // 
            this.buttonClone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonClone.Location = new System.Drawing.Point(91, 273);
            this.buttonClone.Name = "buttonClone";
            this.buttonClone.Size = new System.Drawing.Size(76, 26);
            this.buttonClone.TabIndex = 5;
            this.buttonClone.UseVisualStyleBackColor = true;
            this.buttonClone.Click += new System.EventHandler(this.buttonClone_Click);
            // 
            // buttonRemove
            // 
            this.buttonRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonRemove.Location = new System.Drawing.Point(170, 273);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(78, 26);
            this.buttonRemove.TabIndex = 6;
            this.buttonRemove.UseVisualStyleBackColor = true;
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // buttonWorkspace
            // 
            this.buttonWorkspace.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonWorkspace.Location = new System.Drawing.Point(254, 273);
            this.buttonWorkspace.Name = "buttonWorkspace";
            this.buttonWorkspace.Size = new System.Drawing.Size(90, 26);
            this.buttonWorkspace.TabIndex = 7;
            this.buttonWorkspace.UseVisualStyleBackColor = true;
            this.buttonWorkspace.Visible = false;
            this.buttonWorkspace.Click += new System.EventHandler(this.buttonWorkspace_Click);
            // 
            // propertyGrid
            // 
            this.propertyGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.propertyGrid.LineColor = System.Drawing.SystemColors.ControlLight;
            this.propertyGrid.Location = new System.Drawing.Point(254, 28);
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.propertyGrid.Size = new System.Drawing.Size(293, 238);
            this.propertyGrid.TabIndex = 8;
            this.propertyGrid.ToolbarVisible = false;
            this.propertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid_PropertyValueChanged);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(375, 273);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(83, 26);
            this.buttonOK.TabIndex = 9;
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(464, 273);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(83, 26);
            this.buttonCancel.TabIndex = 10;
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // BaseCollectionEditorForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(559, 311);
            this.Controls.Add(this.labelCollectionList);
            this.Controls.Add(this.treeViewCollection);
            this.Controls.Add(this.buttonUp);
            this.Controls.Add(this.buttonDown);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.buttonClone);
            this.Controls.Add(this.buttonRemove);
            this.Controls.Add(this.buttonWorkspace);
            this.Controls.Add(this.propertyGrid);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(575, 350);
            this.Name = "BaseCollectionEditorForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.BaseCollectionEditorForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
