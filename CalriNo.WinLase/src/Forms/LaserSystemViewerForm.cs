using System.Drawing;

namespace CalriNo.WinLase.Forms
{
    /// <summary>
    /// Dockable tool window of the laser systems the library detects (View > Laser System Explorer); it hosts MarkerLib.NET's SystemExplorer.
    /// </summary>
    internal class LaserSystemViewerForm : HostedToolForm
    {
        private CalriNo.MarkerLib.NET.SystemExplorer systemExplorer;

        internal LaserSystemViewerForm(MainForm parentForm)
            : this(parentForm, new CalriNo.MarkerLib.NET.SystemExplorer())
        {
        }

        private LaserSystemViewerForm(MainForm parentForm, CalriNo.MarkerLib.NET.SystemExplorer systemExplorer)
            : base(parentForm, systemExplorer, 3162, new Size(283, 249))
        {
            this.systemExplorer = systemExplorer;
            systemExplorer.LocalizeStrings();
        }

        protected override void LocalizeHosted()
        {
            if (systemExplorer != null)
                systemExplorer.LocalizeStrings();
        }
    }
}
