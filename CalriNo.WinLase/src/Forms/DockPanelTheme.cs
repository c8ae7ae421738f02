using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace CalriNo.WinLase.Forms
{
    /// <summary>
    /// The docking theme of the main window's dock panel. DockPanelSuite 3.x draws its panes through
    /// a theme, and a dock panel refuses to show content (DockState.Document, Float, ...) under its
    /// built-in placeholder theme; the package ships no public theme (the VS20xx themes are separate
    /// packages). This one uses the built-in theme's plain pane, splitter and indicator parts, taken
    /// from a fresh DockPanel; the built-in caption and tab strip measure 0 high and draw nothing, so
    /// the panes get the plain caption and tab strip below. DockPanelSuite 3.x also keeps the dock panel's skin in its
    /// theme (DockPanel.Skin is read-only there), so the theme carries the skin MainForm's designer
    /// code builds; that code gives the panel this theme as it creates it, before any window is shown
    /// or the saved layout is loaded.
    /// </summary>
    internal class DockPanelTheme : ThemeBase
    {
        internal DockPanelTheme(DockPanelSkin skin)
        {
            Skin = skin;

            DockPanelExtender builtIn;
            using (DockPanel panel = new DockPanel())
            {
                builtIn = panel.Theme.Extender;
            }

            Extender.AutoHideStripFactory = builtIn.AutoHideStripFactory;
            Extender.AutoHideWindowFactory = builtIn.AutoHideWindowFactory;
            Extender.DockIndicatorFactory = builtIn.DockIndicatorFactory;
            Extender.DockOutlineFactory = builtIn.DockOutlineFactory;
            Extender.DockPaneCaptionFactory = new CaptionFactory();
            Extender.DockPaneFactory = builtIn.DockPaneFactory;
            Extender.DockPaneSplitterControlFactory = builtIn.DockPaneSplitterControlFactory;
            Extender.DockPaneStripFactory = new StripFactory();
            Extender.DockWindowFactory = builtIn.DockWindowFactory;
            Extender.FloatWindowFactory = builtIn.FloatWindowFactory;
            Extender.PaneIndicatorFactory = builtIn.PaneIndicatorFactory;
            Extender.PanelIndicatorFactory = builtIn.PanelIndicatorFactory;
            Extender.WindowSplitterControlFactory = builtIn.WindowSplitterControlFactory;
        }

        private class CaptionFactory : DockPanelExtender.IDockPaneCaptionFactory
        {
            public DockPaneCaptionBase CreateDockPaneCaption(DockPane pane)
            {
                return new Caption(pane);
            }
        }

        private class StripFactory : DockPanelExtender.IDockPaneStripFactory
        {
            public DockPaneStripBase CreateDockPaneStrip(DockPane pane)
            {
                return new Strip(pane);
            }
        }

        /// <summary>
        /// A tool window pane's caption: the pane's caption text on the system caption colours, the
        /// active colours while the pane is active. Dragging it docks the pane (DockPaneCaptionBase).
        /// </summary>
        private class Caption : DockPaneCaptionBase
        {
            internal Caption(DockPane pane) : base(pane)
            {
                SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            }

            protected override int MeasureHeight()
            {
                return Font.Height + 6;
            }

            protected override void OnRefreshChanges()
            {
                Invalidate();
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                bool active = DockPane.IsActivated;
                e.Graphics.Clear(active ? SystemColors.ActiveCaption : SystemColors.InactiveCaption);
                TextRenderer.DrawText(e.Graphics, DockPane.CaptionText, Font, new Rectangle(4, 0, Width - 8, Height),
                    active ? SystemColors.ActiveCaptionText : SystemColors.InactiveCaptionText,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
            }
        }

        /// <summary>
        /// A pane's tab strip: one tab per content, as wide as its tab text, the active content's tab
        /// raised. Documents always show the strip (at the top); tool windows only when the pane holds
        /// more than one (at the bottom). Clicking a tab activates its content (DockPaneStripBase).
        /// </summary>
        private class Strip : DockPaneStripBase
        {
            internal Strip(DockPane pane) : base(pane)
            {
                SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            }

            private bool IsDocument
            {
                get { return Appearance == DockPane.AppearanceStyle.Document; }
            }

            protected override int MeasureHeight()
            {
                if (!IsDocument && Tabs.Count <= 1)
                    return 0;
                return Font.Height + 8;
            }

            protected override void OnRefreshChanges()
            {
                Invalidate();
            }

            protected override Rectangle GetTabBounds(Tab tab)
            {
                int x = 2;
                foreach (Tab t in Tabs)
                {
                    int width = TextRenderer.MeasureText(t.Content.DockHandler.TabText ?? string.Empty, Font).Width + 12;
                    if (t == tab)
                        return new Rectangle(x, IsDocument ? 2 : 0, width, Height - 2);
                    x += width;
                }
                return Rectangle.Empty;
            }

            protected override int HitTest(Point point)
            {
                for (int i = 0; i < Tabs.Count; i++)
                    if (GetTabBounds(Tabs[i]).Contains(point))
                        return i;
                return -1;
            }

            protected override void EnsureTabVisible(IDockContent content)
            {
                Invalidate();
            }

            public override GraphicsPath GetOutline(int index)
            {
                GraphicsPath path = new GraphicsPath();
                path.AddRectangle(RectangleToScreen(GetTabBounds(Tabs[index])));
                path.AddRectangle(DockPane.RectangleToScreen(DockPane.ClientRectangle));
                return path;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                e.Graphics.Clear(SystemColors.Control);
                foreach (Tab tab in Tabs)
                {
                    Rectangle bounds = GetTabBounds(tab);
                    bool active = tab.Content == DockPane.ActiveContent;
                    e.Graphics.FillRectangle(active ? SystemBrushes.Window : SystemBrushes.ControlLight, bounds);
                    e.Graphics.DrawRectangle(SystemPens.ControlDark, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
                    TextRenderer.DrawText(e.Graphics, tab.Content.DockHandler.TabText, Font, bounds, SystemColors.ControlText,
                        TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
                }
            }
        }
    }
}
