using System.Windows.Forms;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// TreeView that paints through a double buffer, so the device and folder trees do not
    /// flicker while their nodes and images are updated.
    /// </summary>
    public class DbTreeView : TreeView
    {
        public DbTreeView()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
            DoubleBuffered = true;
        }
    }
}
