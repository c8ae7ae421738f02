/*
 * Keeps the main window's toolbars, menus and status labels in step with application and job
 * state. InitializeMainForm runs once after the form loads. It sets up images, localization, event
 * hooks, window placement from saved settings, units, rulers, the docking layout and the
 * recent-file lists, then fills the status labels. ManageToolbarEnabledStates is the central
 * refresh: it disables every toolbar item, then re-enables what the active job allows, calling
 * ManageStringButtons and ManageLayoutButtons on the way. ManageUndoRedo turns undo and redo
 * states into localized text through GetUndoString and GetRedoString, and it stores the enable
 * flags in the undoEnable and redoEnable fields, which the toolbar refresh reads later.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Reflection;
using System.Resources;
using System.Linq;

using CalriNo;
using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;
using CalriNo.MarkerLib.NET;
using static CalriNo.MarkerLib.NET.MarkExecution;
using StringStyles = CalriNo.LECDefinitions.LECFontStyle;
using CalriNo.WinLase.Properties;
using WeifenLuo.WinFormsUI.Docking;

namespace CalriNo.WinLase.Forms
{
    internal partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Called after the form is loaded - sets a bunch of
        /// initializing stuff.
        /// </summary>
        private void InitializeMainForm()
        {
            // Every step runs inside one try, so a failure in any step skips all later ones,
            // including the dock layout, the MRU lists and the status labels. Control then goes to
            // the catch below, which sets forceClose and reports the error.
            try
            {
                // the resource manager for this is all messed up,
                // so for now, do it manually
                GetToolbarButtonAndMenuItemImages();

                // font scale all of the buttons and menu items
                FontScaleButtonsAndMenuItems();

                // Strings are localized before the title, labels and undo texts are filled in
                // below, because several later steps take their text from LocStr.
                LocalizeStrings();

                // hook up all the events
                RegisterForLibraryEvents();

                // set the title, and get the size and position from the last app launch
                this.Text = LECLibrary.Instance.CompanyName + " " + LECLibrary.Instance.AppName + " " + LECLibrary.Instance.LicenseDescriptor;
                // A Manual start position is needed for the Location assigned next to take effect;
                // with any other start position Windows picks where the form appears.
                StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                Location = MainFormSettings.Default.MainFormLocation;
                Size = MainFormSettings.Default.MainFormSize;
                // The window state is kept in settings as an integer and cast back to
                // FormWindowState here.
                WindowState = (System.Windows.Forms.FormWindowState)MainFormSettings.Default.MainFormWindowState;

                // set the current access level
                SetCurrentAccessLevel();

                // set units to last used
                SetCurrentUnits((int)LECLibrary.Instance.CurrentUnits);

                // set rulers visibility
                SetRulerVisibility(LECLibrary.Instance.RulersVisible);

                // try to restore toolstrip visibility based on
                // settings from last exit
                RestoreToolStripVisibility();

                // if reset, the user might have messed up the locations of the forms
                // and toolbars, so let's start fresh just to keep things tidy if we need it
                if (!Settings.Default.ResetDockForms)
                {
                    // if the user currently doesn't have a dockforms config file
                    // set up (first time use or something), copy the default
                    // which is the factory one.
                    string currentPath = Path.Combine(executingFolder, "dockforms.config");
                    // The factory layout beside the executable is copied only when the user has no
                    // layout file yet and the factory file exists, so an existing user layout is
                    // never overwritten.
                    if (!File.Exists(userDockFormsLayoutFullPath) && File.Exists(currentPath))
                    {
                        // make sure folder exists, because we're copying to the users settings folder
                        string folder = Path.GetDirectoryName(userDockFormsLayoutFullPath);
                        // File.Copy fails if the target folder is missing, so the user settings
                        // folder is created first. CreateDirectory also creates any missing parent
                        // folders.
                        if (!Directory.Exists(folder))
                        {
                            Directory.CreateDirectory(folder);
                        }

                        // A failed copy is reported but not rethrown, so startup goes on. The
                        // File.Exists check below then finds no user layout and skips the load.
                        try
                        {
                            // No overwrite flag is passed. This is fine because the check above
                            // already found that the target file does not exist.
                            File.Copy(currentPath, userDockFormsLayoutFullPath);
                        }
                        catch (Exception e)
                        {
                            // The message shows the exception text and its inner exception.
                            // Because the error is handled here, the outer catch never sees it.
                            MessageBox.Show("Error copying dockforms.config file + \r\n\r\n" + e.Message + "\r\n\r\n" + e.InnerException,
                                "Clone dockforms.config",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Hand);
                        }
                    }

                    // only try to load the file if it is exists
                    if (!MainFormSettings.Default.RestoreFormsToDefaults && File.Exists(userDockFormsLayoutFullPath))
                    {
                        // LoadFromXml calls DeserializeForm for each persisted entry to turn it
                        // back into a dock content. The load is skipped when
                        // RestoreFormsToDefaults is set, which leaves the panels as they were set
                        // up before this point.
                        dockPanel.LoadFromXml(userDockFormsLayoutFullPath, DeserializeForm);
                    }
                }
                else
                {
                    // The reset flag is consumed here. This launch skips both copying and loading
                    // the saved layout, and clearing the flag lets later launches load a layout
                    // again once the settings are saved.
                    Settings.Default.ResetDockForms = false;
                }

                // make the buttons right
                ManageToolbarEnabledStates(new LECJobEventArgs(LECJobEventType.JobEventNone, null, null));

                // make it visible....
                dockPanel.Visible = true;

                // set the allow permissions
                ManageDockPermissions();

                // set up mru lists
                mruJobFileList = new MruList(
                    LECLibrary.Instance.AppName,
                    toolStripMenuItemRecentJobFiles,
                    OptionsSettings.Default.MRUCount);
                // The job list fires FileSelected when the user picks an entry, and the handler
                // opens that job file.
                mruJobFileList.FileSelected += new MruList.FileSelectedEventHandler(mruList_JobFileSelected);
                // The graphic list uses the same app name and the same maximum count from the
                // options as the job list. It differs only in the submenu it fills and in the
                // handler that receives a chosen file.
                mruGraphicFileList = new MruList(
                    LECLibrary.Instance.AppName,
                    toolStripMenuItemRecentGraphicFiles,
                    OptionsSettings.Default.MRUCount);
                mruGraphicFileList.FileSelected += new MruList.FileSelectedEventHandler(mruList_GraphicFileSelected);

                // license state for font, graphics, etc
                ManageLicenseControlledButtonsAndMenus();

                // set up the labels for default laser/lens/motion config
                GetDefaultLaser();
                // Each of these helpers sets one status label, in the same way: the config's name
                // in a regular font, or a localized warning in bold when there is no config.
                GetDefaultLens();
                GetDefaultMotion();

                // Repaints the form once, after all the state changes above.
                Refresh();
            }
            catch (Exception e)
            {
                // close was set to false while doing the main form initialization
                forceClose = true;

                // Builds the error text from a localized heading plus whatever detail the
                // exception carries: its message, its inner exception's message and its source.
                // Each part goes on its own line and is skipped when null.
                string message = LocStr.GetLocStr(3760);
                if (e.Message != null)
                {
                    message += "\r\n\r\n" + e.Message;
                }
                if (e.InnerException != null)
                {
                    message += "\r\n" + e.InnerException.Message;
                }
                if (e.Source != null)
                {
                    message += "\r\n" + LocStr.GetLocStr(728) + ": " + e.Source;
                }

                // The dialog is modal, so initialization stops here until the user dismisses it.
                MessageBox.Show(
                    message,
                    LECLibrary.Instance.AppName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Sets the color scheme for the forms and those WeifenLuo.WinFormsUI
        /// </summary>
        /// <param name="styleString"></param>
        private void SetVisualTheme(string styleString)
        {
            // All tool strips that follow the manager switch to the professional renderer, with
            // visual styles off. The status strip has its RenderMode set directly, so that it
            // draws the same way.
            ToolStripManager.RenderMode = ToolStripManagerRenderMode.Professional;
            ToolStripManager.VisualStylesEnabled = false;
            statusStripBottom.RenderMode = ToolStripRenderMode.Professional;

            // Refreshes the dock panel so the new rendering shows at once, not at the next
            // repaint.
            dockPanel.Refresh();
        }

        /// <summary>
        /// Finds the layout toggle radio buttons and sets the appropriate one to "on" depending
        /// on the passed in mouse mode.
        /// </summary>
        /// <param name="pm"></param>
        private void ManageLayoutButtons(MouseMode pm)
        {
            // this does not need to be called in response to every mouse mode change, just the ones that
            // use the buttons...
            switch (pm)
            {
                // The four layout buttons act as a radio group: each case checks exactly one of
                // them and clears the other three. Mouse modes not listed here leave all four
                // buttons as they were.
                case MouseMode.EditObjects:
                    toolStripButtonArrow.Checked = true;
                    toolStripButtonNodeEdit.Checked = false;
                    toolStripButtonPan.Checked = false;
                    toolStripButtonZoomIn.Checked = false;
                    break;
                // Node editing and curve editing both show as the node-edit button.
                case MouseMode.EditNodes:
                case MouseMode.EditCurve:
                    toolStripButtonArrow.Checked = false;
                    toolStripButtonNodeEdit.Checked = true;
                    toolStripButtonPan.Checked = false;
                    toolStripButtonZoomIn.Checked = false;
                    break;
                case MouseMode.PanWindow:
                    toolStripButtonArrow.Checked = false;
                    toolStripButtonNodeEdit.Checked = false;
                    toolStripButtonPan.Checked = true;
                    toolStripButtonZoomIn.Checked = false;
                    break;
                case MouseMode.ZoomToRegion:
                    toolStripButtonArrow.Checked = false;
                    toolStripButtonNodeEdit.Checked = false;
                    toolStripButtonPan.Checked = false;
                    toolStripButtonZoomIn.Checked = true;
                    break;
            }            
        }

        /// <summary>
        /// Manages the format buttons
        /// </summary>
        private void ManageStringButtons(LECJob job)
        {
            // Only a single selected LECFont drives the text formatting controls. FirstOrDefault
            // yields null when nothing is selected, and the as cast yields null for any object
            // that is not a font, so in both cases every control below is disabled and cleared.
            LECFont fo = job.SelectedObjectList.FirstOrDefault() as LECFont;

            // if the user selected more than one object, we don't want to set
            // the text box
            if (job.SelectedObjectCount > 1)
            {
                // With several objects selected, the first one might be a font while the others
                // are not, so formatting is cleared instead of showing one object's face.
                fo = null;
            }
            toolStripComboBoxFont.Enabled = (fo != null);
            // An empty Text clears the combo box when there is no single selected font.
            toolStripComboBoxFont.Text = (fo != null) ? fo.FaceName : string.Empty;

            // Bold and Italic are offered only for Windows fonts. Any other kind of font leaves
            // both buttons disabled and unchecked.
            toolStripButtonBold.Enabled = (fo != null) ? fo.IsWindowsFont() : false;
            toolStripButtonItalics.Enabled = (fo != null) ? fo.IsWindowsFont() : false;
            // The Checked lines read fo only when the matching button is Enabled, and it is
            // enabled only when fo is non-null. Example: one Windows font with the Bold style
            // gives Bold enabled and checked, and Italic enabled but unchecked.
            toolStripButtonBold.Checked = (toolStripButtonBold.Enabled) ? ((fo.FontStyles & StringStyles.Bold) == StringStyles.Bold) : false;
            toolStripButtonItalics.Checked = (toolStripButtonItalics.Enabled) ? ((fo.FontStyles & StringStyles.Italics) == StringStyles.Italics) : false;

            // The justify buttons need a paragraph string with coRotate0 orientation. Any other
            // rotation, or a font that is not a paragraph, leaves all three disabled.
            toolStripButtonLeftJustify.Enabled = ((fo != null) && fo.IsParagraph() && (fo.Orientation == CharacterOrientation.coRotate0));
            toolStripButtonCenterJustify.Enabled = ((fo != null) && fo.IsParagraph() && (fo.Orientation == CharacterOrientation.coRotate0));
            toolStripButtonRightJustify.Enabled = ((fo != null) && fo.IsParagraph() && (fo.Orientation == CharacterOrientation.coRotate0));

            // The same guard applies: ParagraphStyle is read only when a button is enabled, so at
            // most one of the three is checked, the one that matches the style.
            toolStripButtonLeftJustify.Checked = (toolStripButtonLeftJustify.Enabled) ? (fo.ParagraphStyle == SimpleJustification.s_JustifyLeft) : false;
            toolStripButtonCenterJustify.Checked = (toolStripButtonCenterJustify.Enabled) ? (fo.ParagraphStyle == SimpleJustification.s_JustifyCenter) : false;
            toolStripButtonRightJustify.Checked = (toolStripButtonRightJustify.Enabled) ? (fo.ParagraphStyle == SimpleJustification.s_JustifyRight) : false;
        }

        /// <summary>
        /// Manages text of undo and redo buttons and menu
        /// </summary>
        /// <param name="undo"></param>
        /// <param name="redo"></param>
        private void ManageUndoRedo(UndoRedoState undo, UndoRedoState redo)
        {
            // The texts are set first to the generic labels used for the None state, so they stay
            // that way when there is no active job. Each tooltip adds the menu item's shortcut
            // text in brackets.
            toolStripMenuItemUndo.Text = LocStr.GetLocStr(154);
            toolStripButtonUndo.ToolTipText = LocStr.GetLocStr(154) +
                " (" + toolStripMenuItemUndo.ShortcutKeyDisplayString + ")";
            toolStripMenuItemRedo.Text = LocStr.GetLocStr(3160);
            toolStripButtonRedo.ToolTipText = LocStr.GetLocStr(3160) +
                " (" + toolStripMenuItemRedo.ShortcutKeyDisplayString + ")";

            // Only whether an active job exists matters here; the job itself is not read.
            LECJob job = GetActiveJob();

            if (job != null)
            {
                string undoString;
                // GetUndoString also writes the undoEnable field. ManageToolbarEnabledStates reads
                // that field later, so the toolbar refresh shows the state worked out here.
                GetUndoString(undo, out undoString, out undoEnable);
                toolStripMenuItemUndo.Text = undoString;
                toolStripButtonUndo.ToolTipText = undoString +
                    " (" + toolStripMenuItemUndo.ShortcutKeyDisplayString + ")";

                string redoString;
                GetRedoString(redo, out redoString, out redoEnable);
                toolStripMenuItemRedo.Text = redoString;
                toolStripButtonRedo.ToolTipText = redoString +
                    " (" + toolStripMenuItemRedo.ShortcutKeyDisplayString + ")";

                // The toolbar buttons and the menu items take the same two flags, so they always
                // agree after this branch.
                toolStripButtonUndo.Enabled = undoEnable;
                toolStripButtonRedo.Enabled = redoEnable;

                toolStripMenuItemUndo.Enabled = undoEnable;
                toolStripMenuItemRedo.Enabled = redoEnable;
            }
            else
            {
                // With no job, only the two buttons are disabled, and their texts keep the generic
                // defaults set above.
                toolStripButtonUndo.Enabled = false;
                toolStripButtonRedo.Enabled = false;
            }
        }

        /// <summary>
        /// Get the text description from the undo state
        /// </summary>
        /// <param name="state"></param>
        private void GetUndoString(UndoRedoState state, out string undoString, out bool undoEnable)
        {
            // Maps each undo state to a localized description. Every listed state except None
            // enables undo. A state with no case here, such as EditNodesMove, falls past the
            // switch and gets the generic text with undo still enabled.
            switch (state)
            {
                case UndoRedoState.None:
                    undoString = LocStr.GetLocStr(154);
                    undoEnable = false;
                    return;

                case UndoRedoState.EditTemplateLoadState:
                    undoString = LocStr.GetLocStr(155);
                    undoEnable = true;
                    return;

                case UndoRedoState.EditTemplateEditState:
                    undoString = LocStr.GetLocStr(4106);
                    undoEnable = true;
                    return;

                case UndoRedoState.EditTemplateRenameState:
                    undoString = LocStr.GetLocStr(162);
                    undoEnable = true;
                    return;

                case UndoRedoState.EditTemplateToolbarSetToAllString:
                    undoString = LocStr.GetLocStr(4107);
                    undoEnable = true;
                    return;

                case UndoRedoState.EditTemplateToolbarSwitchToAllStringSelector:
                    undoString = LocStr.GetLocStr(4115);
                    undoEnable = true;
                    return;

                case UndoRedoState.EditTemplateToolbarSetToAllGraphic:
                    undoString = LocStr.GetLocStr(4108);
                    undoEnable = true;
                    return;

                case UndoRedoState.EditTemplateToolbarIncrementAllString:
                    undoString = LocStr.GetLocStr(4175);
                    undoEnable = true;
                    return;

                case UndoRedoState.EditTemplateToolbarIncrementAllGraphic:
                    undoString = LocStr.GetLocStr(4174);
                    undoEnable = true;
                    return;

                case UndoRedoState.JobNameMacroChange:
                    undoString = LocStr.GetLocStr(158);
                    undoEnable = true;
                    return;

                case UndoRedoState.EditTemplateToolbarClear:
                    undoString = LocStr.GetLocStr(4109);
                    undoEnable = true;
                    return;

                case UndoRedoState.RotationChange:
                    undoString = LocStr.GetLocStr(157);
                    undoEnable = true;
                    return;

                case UndoRedoState.Add:
                    undoString = LocStr.GetLocStr(164);
                    undoEnable = true;
                    return;

                case UndoRedoState.Delete:
                    undoString = LocStr.GetLocStr(3694);
                    undoEnable = true;
                    return;

                case UndoRedoState.Group:
                    undoString = LocStr.GetLocStr(3744);
                    undoEnable = true;
                    return;

                case UndoRedoState.Ungroup:
                    undoString = LocStr.GetLocStr(3661);
                    undoEnable = true;
                    return;

                case UndoRedoState.Cut:
                    undoString = LocStr.GetLocStr(3272);
                    undoEnable = true;
                    return;

                case UndoRedoState.Paste:
                    undoString = LocStr.GetLocStr(163);
                    undoEnable = true;
                    return;

                // PasteSpecial uses the same description as Paste.
                case UndoRedoState.PasteSpecial:
                    undoString = LocStr.GetLocStr(163);
                    undoEnable = true;
                    return;

                case UndoRedoState.SingleObjectMove:
                    undoString = LocStr.GetLocStr(3697);
                    undoEnable = true;
                    return;

                case UndoRedoState.MultipleObjectMove:
                    undoString = LocStr.GetLocStr(3695);
                    undoEnable = true;
                    return;

                case UndoRedoState.LockObject:
                    undoString = LocStr.GetLocStr(3951);
                    undoEnable = true;
                    return;

                case UndoRedoState.EditNodesNoMove:
                    undoString = LocStr.GetLocStr(3952);
                    undoEnable = true;
                    return;

                case UndoRedoState.WeldObjectStart:
                    undoString = LocStr.GetLocStr(3953);
                    undoEnable = true;
                    return;

                case UndoRedoState.JobLaserChange:
                    undoString = LocStr.GetLocStr(3702);
                    undoEnable = true;
                    return;

                case UndoRedoState.JobMotionChange:
                    undoString = LocStr.GetLocStr(3703);
                    undoEnable = true;
                    return;
            }

            // This fallback is reached only for states that have no case above.
            undoString = LocStr.GetLocStr(154);
            undoEnable = true;
        }
        private void GetRedoString(UndoRedoState state, out string redoString, out bool redoEnable)
        {
            // Works like GetUndoString, but for redo. None disables redo; listed and unlisted
            // states enable it, and unlisted ones get the generic text after the switch.
            switch (state)
            {
                case UndoRedoState.None:
                    redoString = LocStr.GetLocStr(3160);
                    redoEnable = false;
                    return;

                case UndoRedoState.EditTemplateLoadState:
                    redoString = LocStr.GetLocStr(3273);
                    redoEnable = true;
                    return;

                case UndoRedoState.EditTemplateEditState:
                    redoString = LocStr.GetLocStr(4110);
                    redoEnable = true;
                    return;

                case UndoRedoState.EditTemplateRenameState:
                    redoString = LocStr.GetLocStr(4112);
                    redoEnable = true;
                    return;

                case UndoRedoState.EditTemplateToolbarSetToAllString:
                    redoString = LocStr.GetLocStr(4111);
                    redoEnable = true;
                    return;

                case UndoRedoState.EditTemplateToolbarSwitchToAllStringSelector:
                    redoString = LocStr.GetLocStr(3274);
                    redoEnable = true;
                    return;

                case UndoRedoState.EditTemplateToolbarSetToAllGraphic:
                    redoString = LocStr.GetLocStr(4113);
                    redoEnable = true;
                    return;

                case UndoRedoState.EditTemplateToolbarIncrementAllString:
                    redoString = LocStr.GetLocStr(4177);
                    redoEnable = true;
                    return;

                case UndoRedoState.EditTemplateToolbarIncrementAllGraphic:
                    redoString = LocStr.GetLocStr(4176);
                    redoEnable = true;
                    return;

                case UndoRedoState.JobNameMacroChange:
                    redoString = LocStr.GetLocStr(3276);
                    redoEnable = true;
                    return;

                case UndoRedoState.EditTemplateToolbarClear:
                    redoString = LocStr.GetLocStr(4114);
                    redoEnable = true;
                    return;

                case UndoRedoState.RotationChange:
                    redoString = LocStr.GetLocStr(3275);
                    redoEnable = true;
                    return;

                case UndoRedoState.Add:
                    redoString = LocStr.GetLocStr(3278);
                    redoEnable = true;
                    return;

                case UndoRedoState.Delete:
                    redoString = LocStr.GetLocStr(3698);
                    redoEnable = true;
                    return;

                case UndoRedoState.Group:
                    redoString = LocStr.GetLocStr(3745);
                    redoEnable = true;
                    return;

                case UndoRedoState.Ungroup:
                    redoString = LocStr.GetLocStr(3160);
                    redoEnable = true;
                    return;

                case UndoRedoState.Cut:
                    redoString = LocStr.GetLocStr(3272);
                    redoEnable = true;
                    return;

                case UndoRedoState.Paste:
                    redoString = LocStr.GetLocStr(3277);
                    redoEnable = true;
                    return;

                // PasteSpecial uses the same redo description as Paste.
                case UndoRedoState.PasteSpecial:
                    redoString = LocStr.GetLocStr(3277);
                    redoEnable = true;
                    return;

                case UndoRedoState.SingleObjectMove:
                    redoString = LocStr.GetLocStr(3701);
                    redoEnable = true;
                    return;

                case UndoRedoState.MultipleObjectMove:
                    redoString = LocStr.GetLocStr(3699);
                    redoEnable = true;
                    return;

                case UndoRedoState.LockObject:
                    redoString = LocStr.GetLocStr(3954);
                    redoEnable = true;
                    return;

                case UndoRedoState.EditNodesMove:
                    redoString = LocStr.GetLocStr(3700);
                    redoEnable = true;
                    return;

                case UndoRedoState.EditNodesNoMove:
                    redoString = LocStr.GetLocStr(3955);
                    redoEnable = true;
                    return;

                case UndoRedoState.WeldObjectStart:
                    redoString = LocStr.GetLocStr(3956);
                    redoEnable = true;
                    return;

                case UndoRedoState.JobLaserChange:
                    redoString = LocStr.GetLocStr(3704);
                    redoEnable = true;
                    return;

                case UndoRedoState.JobMotionChange:
                    redoString = LocStr.GetLocStr(3705);
                    redoEnable = true;
                    return;
            }

            // This fallback is reached only for states that have no case above.
            redoString = LocStr.GetLocStr(3160);
            redoEnable = true;
        }

        // permissions for floating
        private void ManageDockPermissions()
        {
            // Both permissions come from library settings. Nested docking is controlled separately
            // from plain docking, so one can be allowed without the other.
            dockPanel.AllowEndUserDocking = LECLibrary.Instance.AllowUserDocking;
            dockPanel.AllowEndUserNestedDocking = LECLibrary.Instance.AllowUserNestedDocking;
        }

        /// <summary>
        /// Centralized place to control which tool buttons should be set to disabled based
        /// on whether a job is loaded or not.
        /// </summary>
        private void ManageToolbarEnabledStates(LECJobEventArgs e)
        {
            // The job comes from the active job form's container. With no active form, j stays
            // null and only the items that are always available get turned on.
            JobForm jf = GetActiveJobForm();
            LECJob j = null;
            if (jf != null)
            {
                j = jf.JobContainerControl.CurrentJob;
            }

            // turn them all off and then turn on ones we want one
            formhelper.EnableToolStripItems(toolStripStandard, false);
            formhelper.EnableToolStripItems(toolStripTextFormatting, false);
            formhelper.EnableToolStripItems(toolStripMarking, false);
            formhelper.EnableToolStripItems(toolStripToolbox, false);
            formhelper.EnableToolStripItems(toolStripLayout, false);
            formhelper.EnableToolStripItems(toolStripCredentials, false);

            // do the common stuff
            toolStripButtonNewJob.Enabled = true;
            // New and Open stay enabled whether or not a job is open.
            toolStripButtonOpenFile.Enabled = true;

            if (j != null)
            {
                // Save follows the job's Dirty flag, so an unchanged job cannot be saved again,
                // while Save As is always available for an open job.
                toolStripButtonSave.Enabled = j.Dirty;
                toolStripButtonSaveAs.Enabled = true;
                // Print, Preview All and Zoom to Objects need at least one markable object. Cut,
                // Copy and Delete need at least one selected object of any kind.
                toolStripButtonPrint.Enabled = (j.MarkableObjectCount > 0);
                toolStripButtonCut.Enabled = (j.SelectedObjectCount > 0);
                toolStripButtonCopy.Enabled = (j.SelectedObjectCount > 0);
                // Paste depends on the library's clipboard state, not on the job.
                toolStripButtonPaste.Enabled = LECLibrary.Instance.CanPaste;
                toolStripButtonDelete.Enabled = (j.SelectedObjectCount > 0);
                // These read the flags cached by the last ManageUndoRedo call, not the job's own
                // undo state.
                toolStripButtonUndo.Enabled = undoEnable;
                toolStripButtonRedo.Enabled = redoEnable;
                toolStripButtonImport.Enabled = true;
                // Export needs at least one selected vector graphic.
                toolStripButtonExport.Enabled = (j.SelectedVectorGraphicObjectCount > 0);

                // The formatting controls are set after the blanket disable above, so only their
                // own rules decide which of them are enabled.
                ManageStringButtons(j);

                // preview
                toolStripButtonPreviewSelection.Enabled = (j.SelectedMarkableObjectCount > 0);
                toolStripButtonPreviewAll.Enabled = (j.MarkableObjectCount > 0);

                // mar(k)!
                toolStripButtonQuickMark.Enabled = (j.ObjectCount > 0);
                // Quick Mark and Run use ObjectCount instead of MarkableObjectCount, so any object
                // at all enables them.
                toolStripButtonRun.Enabled = (j.ObjectCount > 0);

                // toolbox
                formhelper.EnableToolStripItems(toolStripToolbox, true);

                // layout toolbar tools
                toolStripButtonArrow.Enabled = true;
                // Node editing needs exactly one selected object; zero or several selected objects
                // disable it.
                toolStripButtonNodeEdit.Enabled = (j.SelectedObjectCount == 1);
                toolStripButtonPan.Enabled = true;

                toolStripButtonZoomIn.Enabled = true;
                toolStripButtonZoomOut.Enabled = true;
                toolStripButtonZoomObjects.Enabled = (j.MarkableObjectCount > 0);
                toolStripButtonZoomSelection.Enabled = (j.SelectedMarkableObjectCount > 0);
                toolStripButtonZoomFull.Enabled = true;
                // Guidelines, grid, snapping, alignment and shaping stay disabled here whether or
                // not a job is open.
                toolStripButtonGuidelines.Enabled = false;
                toolStripButtonSnapToGuidelines.Enabled = false;
                toolStripButtonGrid.Enabled = false;
                toolStripButtonSnapToGrid.Enabled = false;
                toolStripButtonCenterSelection.Enabled = (j.SelectedMarkableObjectCount > 0);
                toolStripButtonAlignment.Enabled = false;
                toolStripButtonShaping.Enabled = false;

                // credentials
                toolStripComboBoxLoginLevel.Enabled = false;
                // The login level and access buttons stay disabled while a job is open, just as
                // the blanket disable left them.
                toolStripButtonAccess.Enabled = false;

                // enable the marking and arrange sub menu item choices
                toolStripMenuItemMark.Enabled = (j.ObjectCount > 0);
                // The Mark and Arrange submenus follow the same rule as Run: they need at least
                // one object.
                toolStripMenuItemArrange.Enabled = (j.ObjectCount > 0);

                // Layout buttons are also resynced on selection changes, because the mouse mode
                // may switch along with the selection.
                if (e.eventType == LECJobEventType.JobEventSelectionChanged)
                {
                    // For any other event type, the checked layout button is left as it was.
                    ManageLayoutButtons(j.MousePointerMode);
                }
            }
            else
            {
                // no job, no mark or arrange
                toolStripMenuItemMark.Enabled = false;
                toolStripMenuItemArrange.Enabled = false;
            }
        }

        /// <summary>
        /// Shows the mark dialog for the active job, if there is one and marking is enabled.
        /// </summary>
        /// <param name="type"></param>
        internal void ShowMarkDialog(MarkDialogType type)
        {
            // Two checks run in order: with no active job one warning is shown, and with marking
            // disabled another. Either one returns without opening the dialog.
            LECJob job = GetActiveJob();
            if (job == null)
            {
                taskdialog.Show(
                    this.Handle,
                    LECLibrary.Instance.AppName,
                    LocStr.GetLocStr(3234),
                    LocStr.GetLocStr(3235),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                return;
            }

            if (!LECLibrary.Instance.MarkingEnabled)
            {
                taskdialog.Show(
                    this.Handle,
                    LECLibrary.Instance.AppName,
                    LocStr.GetLocStr(3611),
                    LocStr.GetLocStr(3612),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                return;
            }

            // The mark form is modal and is disposed by the using block once it closes. It
            // receives the active job form's container control and the requested dialog type.
            using (MarkForm markForm = new MarkForm())
            {
                markForm.Initialize(GetActiveJobForm().JobContainerControl, type);
                markForm.ShowDialog();
            }
        }

        /// <summary>
        /// Shows the default laser name, or a bold warning if there is none.
        /// </summary>
        private void GetDefaultLaser()
        {
            // The label font is rebuilt from its current font with a new style, so the family and
            // size stay the same and only boldness changes. Regular is used for a named laser,
            // bold for the missing-laser warning.
            Font font;
            LaserConfig laser = LECLibrary.Instance.DefaultLaser;
            if (laser != null)
            {
                font = toolStripLabelDefaultLaser.Font;
                toolStripLabelDefaultLaser.Font = new Font(font, FontStyle.Regular);
                toolStripLabelDefaultLaser.Text = laser.DisplayName;
            }
            else
            {
                font = toolStripLabelDefaultLaser.Font;
                toolStripLabelDefaultLaser.Font = new Font(font, FontStyle.Bold);
                toolStripLabelDefaultLaser.Text = LocStr.GetLocStr(3623);
            }
        }

        /// <summary>
        /// Shows the default lens name, or a bold warning if there is none.
        /// </summary>
        private void GetDefaultLens()
        {
            Font font;
            // The lens label follows the library's DefaultDeflectionSystem.
            LensConfig lens = LECLibrary.Instance.DefaultDeflectionSystem;
            if (lens != null)
            {
                font = toolStripLabelDefaultLens.Font;
                toolStripLabelDefaultLens.Font = new Font(font, FontStyle.Regular);
                toolStripLabelDefaultLens.Text = lens.DisplayName;
            }
            else
            {
                font = toolStripLabelDefaultLens.Font;
                toolStripLabelDefaultLens.Font = new Font(font, FontStyle.Bold);
                toolStripLabelDefaultLens.Text = LocStr.GetLocStr(3622);
            }
        }

        /// <summary>
        /// Shows the default motion name, or a bold warning if there is none.
        /// A locked motion config is hidden.
        /// </summary>
        private void GetDefaultMotion()
        {
            Font font;
            MotionConfig motion = LECLibrary.Instance.DefaultMotion;
            // The visibility setting applies only when the motion config is missing or unlocked. A
            // locked config always hides the label.
            bool visible = LECLibrary.Instance.CurrentMotionConfigVisible;
            if (motion != null)
            {
                if (!motion.Locked)
                {
                    toolStripLabelDefaultMotion.Visible = visible;
                    font = toolStripLabelDefaultMotion.Font;
                    toolStripLabelDefaultMotion.Font = new Font(font, FontStyle.Regular);
                    // Both branches add two trailing spaces to the text shown in the label.
                    toolStripLabelDefaultMotion.Text = motion.DisplayName + "  ";
                }
                else
                {
                    // Only visibility changes here, so the label's old text and font stay in place
                    // while it is hidden.
                    toolStripLabelDefaultMotion.Visible = false;
                }
            }
            else
            {
                toolStripLabelDefaultMotion.Visible = visible;
                font = toolStripLabelDefaultMotion.Font;
                toolStripLabelDefaultMotion.Font = new Font(font, FontStyle.Bold);
                toolStripLabelDefaultMotion.Text = LocStr.GetLocStr(3653) + "  ";
            }
        }

        /// <summary>
        /// Sets the display units and checks the matching menu item.
        /// </summary>
        /// <param name="units"></param>
        private void SetCurrentUnits(int units)
        {
            // The integer is cast to DisplayUnits and checked with Enum.IsDefined. A value that is
            // not defined in the enum returns at once, leaving the combo box, the menu checks and
            // the library units unchanged.
            DisplayUnits displayUnits = (DisplayUnits)units;
            if (!Enum.IsDefined(typeof(DisplayUnits), displayUnits))
            {
                return;
            }

            // SelectedIndex uses the raw number, so the combo box items must be in the same order
            // as the DisplayUnits values.
            toolStripComboBoxUnits.SelectedIndex = units;
            // At most one of the four menu items is checked. A defined value other than these four
            // would leave all four unchecked.
            toolStripMenuItemMM.Checked = (displayUnits == DisplayUnits.Millimeters);
            toolStripMenuItemCM.Checked = (displayUnits == DisplayUnits.Centimeters);
            toolStripMenuItemMIL.Checked = (displayUnits == DisplayUnits.Mils);
            toolStripMenuItemInches.Checked = (displayUnits == DisplayUnits.Inches);

            // The library is updated last, and only after the value has passed the check above.
            LECLibrary.Instance.CurrentUnits = displayUnits;
        }

        private void SetCurrentAccessLevel()
        {
        }

        /// <summary>
        /// Shows or hides the rulers.
        /// </summary>
        /// <param name="visible"></param>
        private void SetRulerVisibility(bool visible)
        {
            // The menu check and the library flag are set together so they stay in step.
            toolStripMenuItemRulers.Checked = visible;
            LECLibrary.Instance.RulersVisible = visible;
        }
    }
}
