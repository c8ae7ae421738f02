/*
 * Shows a default job and its objects in a tree so the user can edit their default settings.
 * BrowseDefaultJob builds a job flagged as default and fills its properties and object list
 * through LECLibrary. RefreshTreeView then rebuilds the tree, with the job as root and each
 * validated object as a child, and caches icons in the image list by ImageKey. The tree's own
 * selection is always cancelled: MouseDown records the pressed node's Tag, and MouseUp restyles
 * that node and enables Edit. Edit clones the selection as a default and shows it in a property
 * inspector. On OK it copies the clone back and pushes it to the library.
 */
using CalriNo.LocalizedStrings;
using CalriNo.LECDefinitions;
using CalriNo.MarkerLib.NET.Properties;

namespace CalriNo.MarkerLib.NET {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Security.Permissions;
    using Microsoft.Win32;

    internal sealed class JobDefaultsManager : UserControl {
        /// <summary>
        /// Job built by BrowseDefaultJob; while it is null, RefreshTreeView returns without
        /// touching the tree.
        /// </summary>
        private LECJob currentJob;
        /// <summary>
        /// Tag of the node last pressed, so either currentJob or one of its LECBase objects; reset
        /// to null on every tree rebuild.
        /// </summary>
        private object selectedObject;
        /// <summary>
        /// Copy that the inspector dialog edits; its values reach selectedObject only when the
        /// dialog returns OK.
        /// </summary>
        private object clonedObject;
        private IContainer components;
        private Button buttonImport;
        private TreeView treeViewObjects;
        private Button buttonEdit;
        private Button buttonExport;
        private ImageList imageListObjects;

        /// <summary>
        /// The designer container also owns imageListObjects, because the list was created with it,
        /// so disposing the container releases the icons too.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.buttonImport = new System.Windows.Forms.Button();
            this.treeViewObjects = new System.Windows.Forms.TreeView();
            this.imageListObjects = new System.Windows.Forms.ImageList(this.components);
            this.buttonEdit = new System.Windows.Forms.Button();
            this.buttonExport = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // buttonImport
            // 
            this.buttonImport.Anchor = AnchorStyles.Top| AnchorStyles.Right;
            this.buttonImport.Enabled = false;
            this.buttonImport.Location = new System.Drawing.Point(413, 0);
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Size = new System.Drawing.Size(88, 26);
            this.buttonImport.TabIndex = 13;
            this.buttonImport.Text = "Import...";
            this.buttonImport.UseVisualStyleBackColor = true;
            this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
            // 
            // treeViewObjects
            // 
            this.treeViewObjects.Anchor = (((AnchorStyles.Top|AnchorStyles.Bottom)|AnchorStyles.Left)|AnchorStyles.Right);
            this.treeViewObjects.HideSelection = false;
            this.treeViewObjects.ImageIndex = 0;
            this.treeViewObjects.ImageList = this.imageListObjects;
            this.treeViewObjects.ItemHeight = 18;
            this.treeViewObjects.Location = new System.Drawing.Point(0, 0);
            this.treeViewObjects.Name = "treeViewObjects";
            this.treeViewObjects.SelectedImageIndex = 0;
            this.treeViewObjects.ShowLines = false;
            this.treeViewObjects.Size = new System.Drawing.Size(407, 300);
            this.treeViewObjects.TabIndex = 15;
            this.treeViewObjects.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeViewObjects_MouseUp);
            this.treeViewObjects.MouseDown += new MouseEventHandler(this.treeViewObjects_MouseDown);
            this.treeViewObjects.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeViewObjects_BeforeSelect);
            // 
            // imageListObjects
            // 
            this.imageListObjects.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageListObjects.ImageSize = new System.Drawing.Size(16, 16);
            this.imageListObjects.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // buttonEdit
            // 
            this.buttonEdit.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonEdit.Enabled = false;
            this.buttonEdit.Location = new System.Drawing.Point(412, 32);
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.Size = new System.Drawing.Size(88, 26);
            this.buttonEdit.TabIndex = 17;
            this.buttonEdit.Text = "Edit...";
            this.buttonEdit.UseVisualStyleBackColor = true;
            this.buttonEdit.Click += new System.EventHandler(this.buttonEdit_Click);
            // 
            // buttonExport
            // 
            this.buttonExport.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonExport.Enabled = false;
            this.buttonExport.Location = new System.Drawing.Point(412, 64);
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.Size = new System.Drawing.Size(88, 26);
            this.buttonExport.TabIndex = 20;
            this.buttonExport.Text = "Export...";
            this.buttonExport.UseVisualStyleBackColor = true;
            this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
            // 
            // JobDefaultsManager
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.buttonExport);
            this.Controls.Add(this.buttonEdit);
            this.Controls.Add(this.treeViewObjects);
            this.Controls.Add(this.buttonImport);
            this.MinimumSize = new System.Drawing.Size(340, 176);
            this.Name = "JobDefaultsManager";
            this.Size = new System.Drawing.Size(500, 300);
            this.ResumeLayout(false);
        }

        public JobDefaultsManager() {
            InitializeComponent();
        }

        /// <summary>
        /// Replaces the designer's English captions with localized ones; it is not called from the
        /// constructor, so the host has to call it.
        /// </summary>
        public void LocalizeStrings() {
            this.buttonImport.Text = LocStr.GetLocStr(6);
            this.buttonEdit.Text = LocStr.GetLocStr(2036);
            this.buttonExport.Text = LocStr.GetLocStr(7);
        }

        /// <summary>
        /// Assigns currentJob before the library calls, so a failure leaves the new job stored
        /// while the tree still shows the previous content.
        /// </summary>
        internal void BrowseDefaultJob() {

            currentJob = new LECJob(0);
            currentJob.IsUserControl = false;
            currentJob.IsDefault = true;
            currentJob.Name = LocStr.GetLocStr(1635);
            currentJob.FilePath = string.Empty;		// Don't care since we don't need to commit.

            // Each library call stops the method on any response other than LEC_OK, so the tree is
            // rebuilt only after both succeed.
            if (LECLibrary.Instance.GetJobProps(currentJob)!= LECResponse.LEC_OK) {
                return;
            }
            if (LECLibrary.Instance.PopulateManagedObjectListFromNativeJob(currentJob) != LECResponse.LEC_OK) {
                return;
            }
            this.RefreshTreeView();
        }

        private void RefreshTreeView() {
            if (currentJob == null)
                return;
            // Clears the selection because the nodes whose tags it came from are about to be
            // removed.
            this.selectedObject = null;
            this.treeViewObjects.BeginUpdate();
            this.treeViewObjects.Nodes.Clear();
            // Images are cleared together with the nodes, so icon indices restart at 0 and no
            // cached key points at an entry from an earlier job.
            this.imageListObjects.Images.Clear();

            int iImageIdx;
            TreeNode rootNode = null;

            iImageIdx = AddTreeNodeImage(currentJob);
            // The root label comes from a localized string, not from currentJob.Name.
            rootNode = new TreeNode(LocStr.GetLocStr(3818), iImageIdx, iImageIdx);
            rootNode.Tag = currentJob;
            this.treeViewObjects.Nodes.Add(rootNode);

            TreeNode tn = null;
            NativeObjID eType = NativeObjID.LO_NONE;
            foreach (LECBase baseobj in this.currentJob.ObjectList) {
                // Fills eType with the object's native type ID, which the library then uses to
                // decide whether the object gets a node.
                baseobj.GetType(ref eType);
                
                // Objects that fail validation get no node, so they cannot be selected or edited
                // here.
                if (LECLibrary.Instance.ValidateObjectType(eType)) {
                    iImageIdx = AddTreeNodeImage(baseobj);
                    tn = new TreeNode(baseobj.GetTypeName(), iImageIdx, iImageIdx);
                    tn.Tag = baseobj;
                    rootNode.Nodes.Add(tn);
                }
            }
            this.treeViewObjects.ExpandAll();
            this.treeViewObjects.EndUpdate();
        }

        /// <summary>
        /// Returns the job icon's index and adds the jobfile bitmap at most once per ImageKey. On
        /// an empty list, the first call adds it at index 0 and names it with job.ImageKey; later
        /// calls with that key return 0.
        /// </summary>
        private int AddTreeNodeImage(LECJob job) {
            int iImageIdx;
            if (this.imageListObjects.Images.ContainsKey(job.ImageKey)) {
                return this.imageListObjects.Images.IndexOfKey(job.ImageKey);
            }
            this.imageListObjects.Images.Add(CalriNo.MarkerLib.NET.Properties.Resources.jobfile);
            iImageIdx = this.imageListObjects.Images.Count - 1;
            this.imageListObjects.Images.SetKeyName(iImageIdx, job.ImageKey);
            return iImageIdx;
        }

        /// <summary>
        /// Adds one bitmap per distinct ImageKey and returns its index, or -1 with nothing added
        /// when no icon matches. Shapes, tasks and fonts match by exact runtime type, so subclasses
        /// of those types fall through to -1.
        /// </summary>
        private int AddTreeNodeImage(LECBase baseobj) {
            int iImageIdx;
            if (this.imageListObjects.Images.ContainsKey(baseobj.ImageKey)) {
                return this.imageListObjects.Images.IndexOfKey(baseobj.ImageKey);
            }
            //  Shapes
            if (baseobj.GetType() == typeof(LECLine)) {
                this.imageListObjects.Images.Add(Resources.lineobj);
            } else if (baseobj.GetType() == typeof(LECRect)) {
                this.imageListObjects.Images.Add(Resources.rectangleobj);
            } else if (baseobj.GetType() == typeof(LECRoundedRect)) {
                this.imageListObjects.Images.Add(Resources.roundedrectangleobj);
            } else if (baseobj.GetType() == typeof(LECPolygon)) {
                this.imageListObjects.Images.Add(Resources.polygonobj);
            } else if (baseobj.GetType() == typeof(LECSpiral)) {
                this.imageListObjects.Images.Add(Resources.spiralobj);
            } else if (baseobj.GetType() == typeof(LECVector)) {
                this.imageListObjects.Images.Add(Resources.vectorobj);
            } else if (baseobj.GetType() == typeof(LECPolyline)) {
                this.imageListObjects.Images.Add(Resources.polylineobj);
            } else if (baseobj.GetType() == typeof(LECDrill)) {
                this.imageListObjects.Images.Add(Resources.pointobj);
            } else if (baseobj.GetType() == typeof(LECBarcode)) {
                this.imageListObjects.Images.Add(Resources.barcodeobj);
            }
            //  Tasks
            else if (baseobj.GetType() == typeof(LECWaitPort)) {
                this.imageListObjects.Images.Add(Resources.waitinputobj);
            } else if (baseobj.GetType() == typeof(LECSetPort)) {
                this.imageListObjects.Images.Add(Resources.setoutputobj);
            } else if (baseobj.GetType() == typeof(LECTimeDelay)) {
                this.imageListObjects.Images.Add(Resources.timedelayobj);
            } else if (baseobj.GetType() == typeof(LECUI)) {
                this.imageListObjects.Images.Add(Resources.showmsgobj);
            } else if (baseobj.GetType() == typeof(LECRS232)) {
                // Three communication types share the serialcommobj bitmap, but it is added again
                // for each distinct ImageKey that is not yet cached.
                this.imageListObjects.Images.Add(Resources.serialcommobj);
            } else if (baseobj.GetType() == typeof(LECCANBus)) {
                this.imageListObjects.Images.Add(Resources.serialcommobj);
            } else if (baseobj.GetType() == typeof(LECLAN)) {
                this.imageListObjects.Images.Add(Resources.serialcommobj);
            } else if (baseobj.GetType() == typeof(LECWinCEShell)) {
                this.imageListObjects.Images.Add(Resources.runappobj);
            } else if (baseobj.GetType() == typeof(LECAlignment)) {
                this.imageListObjects.Images.Add(Resources.alignmentobj);
            } else if (baseobj.GetType() == typeof(LECLaserControl)) {
                this.imageListObjects.Images.Add(Resources.lasercontrolobj);
            } else if (baseobj.GetType() == typeof(LECLoopControl)) {
                this.imageListObjects.Images.Add(Resources.loopcontrolobj);
            }
            // Text Objects
            else if (baseobj.GetType() == typeof(LECFont)) {
                // Font objects choose their icon from the ImageKey string rather than from their
                // type.
                if (baseobj.ImageKey.CompareTo("lasertextimage") == 0) {
                    this.imageListObjects.Images.Add(Resources.lasertextobj);
                } else if (baseobj.ImageKey.CompareTo("truetypetextimage") == 0) {
                    this.imageListObjects.Images.Add(Resources.truetypetextobj);
                } else {
                    // Returns before anything is added, so no entry is keyed for this font and
                    // every such font repeats the comparison.
                    return -1;	// No image
                }
            }
            // Motion
            else if (baseobj is LECLinearMotion) {
                this.imageListObjects.Images.Add(Resources.linearmotionobj);
            } else if (baseobj is LECRotaryMotion) {
                this.imageListObjects.Images.Add(Resources.rotarymotionobj);
            } else if (baseobj is LECXYMotion) {
                this.imageListObjects.Images.Add(Resources.xymotionobj);
            }
            else {
                return -1;
            }
            // The new bitmap is always last; naming it with the object's ImageKey lets later
            // objects with the same key reuse it through the cache check above.
            iImageIdx = this.imageListObjects.Images.Count - 1;
            this.imageListObjects.Images.SetKeyName(iImageIdx, baseobj.ImageKey);
            return iImageIdx;
        }

        private void DisableButtons() {
            this.buttonEdit.Enabled = false;
            this.buttonExport.Enabled = false;
        }

        /// <summary>
        /// Passes selectedObject as the only tag to controlsutil.SetNodesToStyleByTag, with
        /// bold/regular and blue/black as the styles, inside BeginUpdate/EndUpdate so the tree
        /// repaints once.
        /// </summary>
        private void ChangeObjectSelection() {
            this.treeViewObjects.BeginUpdate();
            controlsutil.SetNodesToStyleByTag(this.treeViewObjects, new List<object>{ this.selectedObject },
FontStyle.Bold, FontStyle.Regular, Color.Blue, Color.Black);
            this.treeViewObjects.EndUpdate();

            // Edit is enabled only when a pressed node supplied a non-null selection.
            this.buttonEdit.Enabled = (this.selectedObject != null);

            return;
        }


        #region Event Handler

        /// <summary>
        /// Cancels every built-in selection, so the tree's own highlight never moves; the selection
        /// lives only in selectedObject and the node styling.
        /// </summary>
        private void treeViewObjects_BeforeSelect(object sender, TreeViewCancelEventArgs e) {
            e.Cancel = true;
        }

        /// <summary>
        /// Pressing on empty space leaves selectedObject unchanged, and the following MouseUp
        /// restyles the same node again.
        /// </summary>
        private void treeViewObjects_MouseDown(object sender, MouseEventArgs e) {
            TreeNode node = this.treeViewObjects.GetNodeAt(e.Location);
            if (node == null)
                return;
            this.selectedObject = node.Tag;
        }

        /// <summary>
        /// Applies the styling on release, after MouseDown has already updated selectedObject.
        /// </summary>
        private void treeViewObjects_MouseUp(object sender, MouseEventArgs e) {
            this.ChangeObjectSelection();
        }

        private void buttonImport_Click(object sender, EventArgs e) {
        }

        private void buttonEdit_Click(object sender, EventArgs e) {
            if (this.selectedObject == null) {
                return;
            }

            // LECJob is tested first, so a job gets the job-level clone even if it could also
            // match LECBase.
            if (this.selectedObject is LECJob) {
                LECJob clonedJob = (this.selectedObject as LECJob).CloneAsDefault();
                this.clonedObject = clonedJob;
            } else if (this.selectedObject is LECBase) {
                LECBase clonedLECObj = (this.selectedObject as LECBase).CloneAsDefault();
                this.clonedObject = clonedLECObj;
            }

            // The dialog edits only the clone, so any result other than OK discards the changes
            // and leaves the original untouched.
            using (ConfigurationPropertyInspectorForm dlgObjectProperties = new ConfigurationPropertyInspectorForm(this.clonedObject)) {
                if (dlgObjectProperties.ShowDialog() == DialogResult.OK) {
                    LECResponse res = LECResponse.LEC_ERRUNKNOWN;
                    if (clonedObject is LECJob) {
                        LECJob newJob = clonedObject as LECJob;
                        LECJob oldJob = selectedObject as LECJob;
                        // Copies the edited defaults back into the original job before sending it
                        // to the library with UndoRedoState.Done.
                        oldJob.CopyAsDefault(newJob);

                        //  apply current job task modified
                        res = LECLibrary.Instance.SetJobProps(oldJob, UndoRedoState.Done);
                        // On failure, shows an error dialog whose detail line ends with the
                        // response name, then returns; the copied values stay in oldJob.
                        if (res != LECResponse.LEC_OK) {
                            taskdialog.Show(this.Handle, LocStr.GetLocStr(1635), LocStr.GetLocStr(3398),
                                LocStr.GetLocStr(2975) + " " + res.ToString(),
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    } else if (clonedObject is LECBase) {
                        LECBase newLECObj = clonedObject as LECBase;
                        LECBase oldLECObj = selectedObject as LECBase;
                        // Writes the edited defaults into the original object, which is then sent
                        // together with its ParentJob.
                        oldLECObj.CopyAsDefault(newLECObj);

                        //  apply current job task modified
                        res = LECLibrary.Instance.SetLECObjectProps(oldLECObj.ParentJob, oldLECObj);
                        if (res != LECResponse.LEC_OK) {
                            taskdialog.Show(this.Handle, LocStr.GetLocStr(1635), LocStr.GetLocStr(3398),
                                LocStr.GetLocStr(2975) + " " + res.ToString(),
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        // A second call pushes the parent job's properties after the object has
                        // been applied.
                        res = LECLibrary.Instance.SetJobProps(oldLECObj.ParentJob, UndoRedoState.Done);
                        if (res != LECResponse.LEC_OK) {
                            taskdialog.Show(this.Handle, LocStr.GetLocStr(1635), LocStr.GetLocStr(3398),
                                LocStr.GetLocStr(2975) + " " + res.ToString(),
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                }
            }
        }

        private void buttonExport_Click(object sender, EventArgs e) {
        }

        #endregion
    }
}
