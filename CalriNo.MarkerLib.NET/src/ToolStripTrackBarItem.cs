/*
 * Hosts a TrackBar inside a ToolStrip or StatusStrip item and exposes its range, value and step
 * settings as properties of the item. The host's subscribe and unsubscribe hooks attach and detach
 * OnScroll on the TrackBar's Scroll event. OnScroll re-raises the scroll to the item's own
 * subscribers with the item as sender.
 */
using System;
using System.Windows.Forms;	
using System.Windows.Forms.Design;	
using System.ComponentModel;	
using System.Drawing.Design;
using System.Runtime.CompilerServices;

/// <summary>
/// ToolStripControlHost item that simply hosts a TrackBar.
/// </summary>
[ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip | ToolStripItemDesignerAvailability.StatusStrip)]
public class ToolStripTrackBarItem : ToolStripControlHost
{
    /// <summary>
    /// With AutoSize off and anchoring on all four sides, the hosted TrackBar takes the item's size
    /// rather than its own preferred size.
    /// </summary>
    public ToolStripTrackBarItem()
        : base(new TrackBar
        {
            AutoSize = false,
            Anchor = (AnchorStyles.Top | AnchorStyles.Bottom) | (AnchorStyles.Left | AnchorStyles.Right)
        })
    {
    }

    /// <summary>
    /// Gets access to the TrackBar control itself. 
    /// </summary>
    [Browsable(false)]
    public TrackBar TrackBarControl
    {
        get
        {
            return Control as TrackBar;
        }
    }

    /// <summary>
    /// Handlers live in a private field so the public event can use custom add and remove, each of
    /// which Synchronized locks on the instance.
    /// </summary>
    event EventHandler scrollHandlers = null;
    public event EventHandler Scroll
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add { scrollHandlers += value; }
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove { scrollHandlers -= value; }
    }

    protected override void OnSubscribeControlEvents(Control c)
    {
        base.OnSubscribeControlEvents(c);
        TrackBar trackBar = (TrackBar)c;
        trackBar.Scroll += new EventHandler(OnScroll);
    }

    protected override void OnUnsubscribeControlEvents(Control c)
    {
        base.OnUnsubscribeControlEvents(c);
        // A new delegate for the same method and target removes the one added on subscribe,
        // because delegates compare equal by target and method.
        TrackBar trackBar = (TrackBar)c;
        // remove the event here
        trackBar.Scroll -= new EventHandler(OnScroll);
    }

    void OnScroll(object sender, EventArgs e)
    {
        // With no subscribers the scroll is ignored; otherwise handlers receive this item, not the
        // TrackBar, as sender.
        if (scrollHandlers != null)
            scrollHandlers(this, e);
    }

    #region Passthrough Properties TrackBarControl

    /// <summary>
    /// Each property reads and writes the hosted TrackBar directly; TrackBar throws if Value is set
    /// outside Minimum to Maximum.
    /// </summary>
    public int Minimum { get { return TrackBarControl.Minimum; } set { TrackBarControl.Minimum = value; } }
    public int Maximum { get { return TrackBarControl.Maximum; } set { TrackBarControl.Maximum = value; } }
    public int Value { get { return TrackBarControl.Value; } set { TrackBarControl.Value = value; } }
    public int SmallChange { get { return TrackBarControl.SmallChange; } set { TrackBarControl.SmallChange = value; } }
    public int LargeChange { get { return TrackBarControl.LargeChange; } set { TrackBarControl.LargeChange = value; } }
    public int TickFrequency { get { return TrackBarControl.TickFrequency; } set { TrackBarControl.TickFrequency = value; } }
    #endregion
}
