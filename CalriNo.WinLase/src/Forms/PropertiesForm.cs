using System.Drawing;

namespace CalriNo.WinLase.Forms
{
    /// <summary>
    /// Dockable properties window (View > Properties Window, and Properties in the job, Job Explorer and Profile Library context menus); it hosts MarkerLib.NET's PropertyInspector.
    /// </summary>
    internal class PropertiesForm : HostedToolForm
    {
        private CalriNo.MarkerLib.NET.PropertyInspector propertyInspector;

        internal PropertiesForm(MainForm parentForm)
            : this(parentForm, new CalriNo.MarkerLib.NET.PropertyInspector())
        {
        }

        private PropertiesForm(MainForm parentForm, CalriNo.MarkerLib.NET.PropertyInspector propertyInspector)
            : base(parentForm, propertyInspector, 3161, new Size(254, 229))
        {
            this.propertyInspector = propertyInspector;
            propertyInspector.LocalizeStrings();
        }

        protected override void LocalizeHosted()
        {
            if (propertyInspector != null)
                propertyInspector.LocalizeStrings();
        }
    }
}
