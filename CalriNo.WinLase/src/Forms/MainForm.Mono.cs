using System;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace CalriNo.WinLase.Forms
{
    /// <summary>
    /// What the main window needs to lay out under Mono's Windows Forms. Mono's ToolStripPanel sizes
    /// itself to its toolbar rows in its own layout, but as an auto-sized top-docked panel its container
    /// asks it for a preferred size that counts every toolbar item, hidden ones too, and gives the top
    /// panel most of the window, leaving the dock panel a strip. There the top panel keeps the height of
    /// its rows. A vertical toolbar with no available item (the Toolbox, all its tools gated by the
    /// licence) prefers its own width plus its padding, so each layout of its row widens it by its
    /// padding and raises another, without end: there the Toolbox has no padding.
    /// DockPanelSuite follows the active pane, content and document through a Windows hook on focus
    /// messages, which it leaves out under Mono: a click on another job tab changes the pane's active
    /// content but never DockPanel.ActiveDocument, so ActiveDocumentChanged (JobForm's ActivateJob) and
    /// the commands acting on the active job stay with the previous job. There a content shown in its
    /// pane makes the dock panel read them again, as it does when its focus tracking resumes.
    /// </summary>
    internal partial class MainForm : Form
    {
        protected override void OnLoad(EventArgs e)
        {
            // Contents restored from the saved layout while loading are added too.
            if (Type.GetType("Mono.Runtime") != null)
                dockPanel.ContentAdded += dockPanel_ContentAdded;

            base.OnLoad(e);

            if (Type.GetType("Mono.Runtime") != null)
            {
                toolStripContainer.TopToolStripPanel.AutoSize = false;
                toolStripToolbox.Padding = Padding.Empty;
                toolStripContainer.PerformLayout();
            }
        }

        private void dockPanel_ContentAdded(object sender, DockContentEventArgs e)
        {
            e.Content.DockHandler.Form.VisibleChanged -= DockContent_VisibleChanged;
            e.Content.DockHandler.Form.VisibleChanged += DockContent_VisibleChanged;
        }

        private void DockContent_VisibleChanged(object sender, EventArgs e)
        {
            // A pane shows only its active content. Resuming the focus tracking the dock panel's
            // SuspendLayout suspends refreshes its active document and raises ActiveDocumentChanged
            // when it changed.
            if (((Form)sender).Visible)
            {
                dockPanel.SuspendLayout(true);
                dockPanel.ResumeLayout(true, true);
            }
        }
    }
}
