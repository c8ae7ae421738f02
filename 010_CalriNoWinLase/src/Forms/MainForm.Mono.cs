using System;
using System.Windows.Forms;

namespace CalriNo.WinLase.Forms
{
    /// <summary>
    /// What the main window needs to lay out under Mono's Windows Forms. Mono's ToolStripPanel sizes
    /// itself to its toolbar rows in its own layout, but as an auto-sized top-docked panel its container
    /// asks it for a preferred size that counts every toolbar item, hidden ones too, and gives the top
    /// panel most of the window, leaving the dock panel a strip. There the top panel keeps the height of
    /// its rows.
    /// </summary>
    internal partial class MainForm : Form
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (Type.GetType("Mono.Runtime") != null)
            {
                toolStripContainer.TopToolStripPanel.AutoSize = false;
                toolStripContainer.PerformLayout();
            }
        }
    }
}
