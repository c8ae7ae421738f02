using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// Tree of the loaded jobs, each with the objects it holds; the current job is shown bold.
    /// Clicking an object selects it as the job container does. The context menu raises the same
    /// mark, run, transforms and properties commands as the job container's menu.
    /// </summary>
    public class JobExplorer : UserControl
    {
        public delegate void ContextMenuEventHandler(object sender, EventArgs e);

        public event ContextMenuEventHandler QuickMarkItemClick;
        public event ContextMenuEventHandler PreviewMarkItemClick;
        public event ContextMenuEventHandler RunItemClick;
        public event ContextMenuEventHandler RunRemotelyItemClick;
        public event ContextMenuEventHandler TransformsItemClick;
        public event ContextMenuEventHandler PropertiesItemClick;

        private System.ComponentModel.IContainer components = null;
        private DbTreeView treeView;
        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem quickMarkToolStripMenuItem;
        private ToolStripMenuItem previewMarkToolStripMenuItem;
        private ToolStripMenuItem runToolStripMenuItem;
        private ToolStripMenuItem runRemotelyToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem transformsToolStripMenuItem;
        private ToolStripMenuItem propertiesToolStripMenuItem;
        // the jobs shown, kept so the tree follows the jobs the library reports opened and closed
        private List<LECJob> jobs = new List<LECJob>();
        private LECJob currentJob;

        public JobExplorer()
        {
            InitializeComponent();
            LECLibrary.Instance.OnManagedJobEvent += new LECLibrary.JobEventHandler(LECLibrary_OnManagedJobEvent);
        }

        public void LocalizeStrings()
        {
            quickMarkToolStripMenuItem.Text = LocStr.GetLocStr(49);
            previewMarkToolStripMenuItem.Text = LocStr.GetLocStr(798);
            runToolStripMenuItem.Text = LocStr.GetLocStr(50);
            runRemotelyToolStripMenuItem.Text = LocStr.GetLocStr(2962);
            transformsToolStripMenuItem.Text = LocStr.GetLocStr(4208);
            propertiesToolStripMenuItem.Text = LocStr.GetLocStr(41);
        }

        /// <summary>
        /// Lists the jobs and their objects; currentJob is expanded and shown bold.
        /// </summary>
        public void Refresh(LECJob[] jobList, LECJob currentJob)
        {
            // Copies the array so later changes to jobs leave the caller's array untouched; a null
            // array gives an empty list.
            jobs = new List<LECJob>(jobList ?? new LECJob[0]);
            this.currentJob = currentJob;
            treeView.BeginUpdate();
            treeView.Nodes.Clear();
            if (jobList != null)
            {
                foreach (LECJob job in jobList)
                {
                    // Null entries are skipped and get no node.
                    if (job == null)
                        continue;

                    TreeNode jobNode = new TreeNode(job.ToString());
                    jobNode.Tag = job;
                    foreach (LECBase obj in job.ObjectList)
                    {
                        TreeNode objectNode = new TreeNode(obj.ToString());
                        objectNode.Tag = obj;
                        jobNode.Nodes.Add(objectNode);
                    }
                    treeView.Nodes.Add(jobNode);

                    // Compared by reference, so only the same job instance is shown bold.
                    if (job == currentJob)
                    {
                        jobNode.NodeFont = new Font(treeView.Font, FontStyle.Bold);
                        // the text is set again so the node is measured with the bold font
                        jobNode.Text = job.ToString();
                        jobNode.Expand();
                    }
                }
            }
            treeView.EndUpdate();
        }

        private void LECLibrary_OnManagedJobEvent(object sender, LECJobEventArgs e)
        {
            // events raised off the UI thread are posted to it
            if (InvokeRequired)
            {
                // BeginInvoke posts the call and returns, so the handler runs again later on the
                // UI thread with the same arguments.
                BeginInvoke(new LECLibrary.JobEventHandler(LECLibrary_OnManagedJobEvent), new object[] { sender, e });
                return;
            }

            // Only the first element is used; events with no job in it are ignored.
            LECJob job = (e.objArray != null && e.objArray.Length > 0) ? e.objArray[0] as LECJob : null;
            if (job == null)
                return;

            switch (e.eventType)
            {
                case LECJobEventType.OnJobOpened:
                    // The check keeps a job that is reported opened twice from being listed twice.
                    if (!jobs.Contains(job))
                        jobs.Add(job);
                    currentJob = job;
                    break;
                case LECJobEventType.OnJobActivate:
                    currentJob = job;
                    break;
                case LECJobEventType.OnJobClosing:
                    // Remove does nothing if the job was never listed.
                    jobs.Remove(job);
                    if (currentJob == job)
                        currentJob = null;
                    break;
                default:
                    // Other event types return here, so the tree is rebuilt only for the three
                    // handled above.
                    return;
            }
            // The whole tree is rebuilt, so node selection and expansion other than the current
            // job's are lost.
            Refresh(jobs.ToArray(), currentJob);
        }

        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // only selections the user makes are passed on
            if (e.Action == TreeViewAction.Unknown || e.Node == null)
                return;

            // Nodes whose tag is not an LECBase are not passed on as a selection.
            if (e.Node.Tag is LECBase)
                LECLibrary.Instance.ManagedJobEvent(this, new LECJobEventArgs(LECJobEventType.OnSelect, new object[] { e.Node.Tag }, null));
        }

        private void treeView_MouseDown(object sender, MouseEventArgs e)
        {
            // a right click selects the node under the pointer before the menu opens
            if (e.Button == MouseButtons.Right)
            {
                TreeNode node = treeView.GetNodeAt(e.X, e.Y);
                if (node != null)
                    treeView.SelectedNode = node;
            }
        }

        private void RaiseMenuEvent(ContextMenuEventHandler handler, object sender, EventArgs e)
        {
            // A menu command with no subscriber does nothing.
            if (handler != null)
                handler(sender, e);
        }

        private void quickMarkToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RaiseMenuEvent(QuickMarkItemClick, sender, e);
        }

        private void previewMarkToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RaiseMenuEvent(PreviewMarkItemClick, sender, e);
        }

        private void runToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RaiseMenuEvent(RunItemClick, sender, e);
        }

        private void runRemotelyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RaiseMenuEvent(RunRemotelyItemClick, sender, e);
        }

        private void transformsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RaiseMenuEvent(TransformsItemClick, sender, e);
        }

        private void propertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RaiseMenuEvent(PropertiesItemClick, sender, e);
        }

        protected override void Dispose(bool disposing)
        {
            // The library instance keeps a reference to this control until the handler is removed;
            // a new delegate for the same method and target removes the one added in the
            // constructor.
            LECLibrary.Instance.OnManagedJobEvent -= new LECLibrary.JobEventHandler(LECLibrary_OnManagedJobEvent);
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.treeView = new CalriNo.MarkerLib.NET.DbTreeView();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.quickMarkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.previewMarkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.runToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.runRemotelyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.transformsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.propertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeView
            // 
            this.treeView.ContextMenuStrip = this.contextMenuStrip;
            this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView.HideSelection = false;
            this.treeView.Location = new System.Drawing.Point(0, 0);
            this.treeView.Name = "treeView";
            this.treeView.Size = new System.Drawing.Size(250, 300);
            this.treeView.TabIndex = 0;
            this.treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterSelect);
            this.treeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeView_MouseDown);
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.quickMarkToolStripMenuItem,
            this.previewMarkToolStripMenuItem,
            this.runToolStripMenuItem,
            this.runRemotelyToolStripMenuItem,
            this.toolStripSeparator1,
            this.transformsToolStripMenuItem,
            this.propertiesToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            // 
            // quickMarkToolStripMenuItem
            // 
            this.quickMarkToolStripMenuItem.Name = "quickMarkToolStripMenuItem";
            this.quickMarkToolStripMenuItem.Click += new System.EventHandler(this.quickMarkToolStripMenuItem_Click);
            // 
            // previewMarkToolStripMenuItem
            // 
            this.previewMarkToolStripMenuItem.Name = "previewMarkToolStripMenuItem";
            this.previewMarkToolStripMenuItem.Click += new System.EventHandler(this.previewMarkToolStripMenuItem_Click);
            // 
            // runToolStripMenuItem
            // 
            this.runToolStripMenuItem.Name = "runToolStripMenuItem";
            this.runToolStripMenuItem.Click += new System.EventHandler(this.runToolStripMenuItem_Click);
            // 
            // runRemotelyToolStripMenuItem
            // 
            this.runRemotelyToolStripMenuItem.Name = "runRemotelyToolStripMenuItem";
            this.runRemotelyToolStripMenuItem.Click += new System.EventHandler(this.runRemotelyToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // transformsToolStripMenuItem
            // 
            this.transformsToolStripMenuItem.Image = global::CalriNo.MarkerLib.NET.Properties.Resources.dimensionimage;
            this.transformsToolStripMenuItem.Name = "transformsToolStripMenuItem";
            this.transformsToolStripMenuItem.Click += new System.EventHandler(this.transformsToolStripMenuItem_Click);
            // 
            // propertiesToolStripMenuItem
            // 
            this.propertiesToolStripMenuItem.Image = global::CalriNo.MarkerLib.NET.Properties.Resources.propertiesimage;
            this.propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
            this.propertiesToolStripMenuItem.Click += new System.EventHandler(this.propertiesToolStripMenuItem_Click);
            // 
            // JobExplorer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeView);
            this.Name = "JobExplorer";
            this.Size = new System.Drawing.Size(250, 300);
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
