using WeifenLuo.WinFormsUI.Docking;

namespace CalriNo.WinLase.Forms
{
    /// <summary>
    /// The docking theme of the main window's dock panel. DockPanelSuite 3.x draws its panes through
    /// a theme, and a dock panel refuses to show content (DockState.Document, Float, ...) under its
    /// built-in placeholder theme; the package ships no public theme (the VS20xx themes are separate
    /// packages). This one uses the built-in theme's plain pane, tab, caption, splitter and indicator
    /// parts, taken from a fresh DockPanel. DockPanelSuite 3.x also keeps the dock panel's skin in its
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
            Extender.DockPaneCaptionFactory = builtIn.DockPaneCaptionFactory;
            Extender.DockPaneFactory = builtIn.DockPaneFactory;
            Extender.DockPaneSplitterControlFactory = builtIn.DockPaneSplitterControlFactory;
            Extender.DockPaneStripFactory = builtIn.DockPaneStripFactory;
            Extender.DockWindowFactory = builtIn.DockWindowFactory;
            Extender.FloatWindowFactory = builtIn.FloatWindowFactory;
            Extender.PaneIndicatorFactory = builtIn.PaneIndicatorFactory;
            Extender.PanelIndicatorFactory = builtIn.PanelIndicatorFactory;
            Extender.WindowSplitterControlFactory = builtIn.WindowSplitterControlFactory;
        }
    }
}
