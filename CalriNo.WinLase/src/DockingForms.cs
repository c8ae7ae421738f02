// The forms' designer code names DockPanelSuite's namespace (WeifenLuo.WinFormsUI) DockingForms,
// as in DockingForms.Docking.DockPanel; this alias points that name at it.
global using DockingForms = WeifenLuo.WinFormsUI;
