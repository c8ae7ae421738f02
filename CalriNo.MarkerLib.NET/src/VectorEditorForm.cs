/*
 * Hosts a vector list editor on the left and a property inspector on the right, split by a
 * splitter, above a panel with Save and Cancel. Callers load vectors with Initialize, show the
 * form, then read results back through GetObjectCount and GetEditedVectors. The splitter's
 * distance from the right edge is kept in one field, updated when the form is shown and when the
 * splitter moves, and reapplied on every resize.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;


namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// Modal editor for vector lists. Save closes the dialog with DialogResult.OK and Cancel closes
    /// it with DialogResult.Cancel.
    /// </summary>
    public class VectorEditorForm : Form
    {
        private VectorListEditor vectorListEditor;
        private Panel panelButtons;
        private Button buttonSave;
        private Button buttonCancel;
        private Splitter splitter1;
        private PropertyInspector propertyInspector;
        private IContainer components;
        /// <summary>
        /// Width of the area right of the splitter. Keeping it fixed means resizing the form
        /// changes only the vector editor.
        /// </summary>
        private int currentSplitPositionFromRight = 135;

        public VectorEditorForm()
        {
            InitializeComponent();

            // Forces the window handle to exist before the form is shown, so calls such as
            // Initialize reach a created handle.
            if (!this.IsHandleCreated)
            {
                this.CreateHandle();
            }

            // Must follow InitializeComponent, because it writes to vectorListEditor, which that
            // method creates.
            LocalizeStrings();
        }

        private void LocalizeStrings()
        {
            Text = LocStr.GetLocStr(1325);
            vectorListEditor.LocalizeStrings();
        }

        internal LECResponse Initialize(float[] vectors, double fieldSize)
        {
            vectorListEditor.ZoomObjectsButtonVisible = true;
            vectorListEditor.ZoomSelectionButtonVisible = true;
            vectorListEditor.ZoomFullButtonVisible = true;

            // The response comes straight from SetVectors, so the loading status reaches the
            // caller unchanged.
            return vectorListEditor.SetVectors(vectors, fieldSize);
        }

        internal int GetObjectCount()
        {
            return vectorListEditor.GetObjectCount();
        }

        /// <summary>
        /// The index is passed unchanged to the editor's GetVectors, and GetObjectCount gives the
        /// count to loop over.
        /// </summary>
        internal float[] GetEditedVectors(int index)
        {
            return vectorListEditor.GetVectors(index);
        }

        private void VectorEditorForm_Shown(object sender, EventArgs e)
        {
            vectorListEditor.OnFormShow();
            // Measured after layout has run. A client width of 582 with the split at 300 stores
            // 282.
            currentSplitPositionFromRight = ClientRectangle.Width - splitter1.SplitPosition;
        }

        private void VectorEditorForm_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        private void splitter1_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // Stores the new width right of the split so that the next resize keeps it.
            currentSplitPositionFromRight = ClientRectangle.Width - splitter1.SplitPosition;
        }

        private void VectorEditorForm_Resize(object sender, EventArgs e)
        {
            // Restores the stored right-hand width. Widening to 682 with 282 stored puts the split
            // at 400.
            splitter1.SplitPosition = ClientRectangle.Width - currentSplitPositionFromRight;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Docking runs from the last added control back, so panelButtons takes the bottom,
        /// vectorListEditor the left, then the splitter, and propertyInspector fills what remains.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelButtons = new System.Windows.Forms.Panel();
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.propertyInspector = new CalriNo.MarkerLib.NET.PropertyInspector();
            this.vectorListEditor = new CalriNo.MarkerLib.NET.VectorListEditor();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonSave);
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 289);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(582, 45);
            this.panelButtons.TabIndex = 1;
            // 
            // buttonSave
            // 
            this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonSave.Location = new System.Drawing.Point(388, 10);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(88, 26);
            this.buttonSave.TabIndex = 1;
            this.buttonSave.Text = "Save";
            this.buttonSave.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(482, 10);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(88, 26);
            this.buttonCancel.TabIndex = 0;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(300, 0);
            this.splitter1.MinExtra = 0;
            this.splitter1.MinSize = 0;
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(4, 289);
            this.splitter1.TabIndex = 2;
            this.splitter1.TabStop = false;
            this.splitter1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitter1_SplitterMoved);
            // 
            // propertyInspector
            // 
            this.propertyInspector.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyInspector.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.propertyInspector.Location = new System.Drawing.Point(304, 0);
            this.propertyInspector.Name = "propertyInspector";
            this.propertyInspector.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.propertyInspector.Size = new System.Drawing.Size(278, 289);
            this.propertyInspector.TabIndex = 3;
            this.propertyInspector.ToolbarVisible = false;
            // 
            // vectorListEditor
            // 
            this.vectorListEditor.Dock = System.Windows.Forms.DockStyle.Left;
            this.vectorListEditor.Location = new System.Drawing.Point(0, 0);
            this.vectorListEditor.MinimumSize = new System.Drawing.Size(300, 225);
            this.vectorListEditor.Name = "vectorListEditor";
            this.vectorListEditor.Size = new System.Drawing.Size(300, 289);
            this.vectorListEditor.TabIndex = 0;
            // 
            // VectorEditorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(582, 334);
            this.ControlBox = false;
            this.Controls.Add(this.propertyInspector);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.vectorListEditor);
            this.Controls.Add(this.panelButtons);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(425, 350);
            this.Name = "VectorEditorForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "VectorEditorForm";
            this.Shown += new System.EventHandler(this.VectorEditorForm_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.VectorEditorForm_FormClosed);
            this.Resize += new System.EventHandler(this.VectorEditorForm_Resize);
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
