/*
 * Shows the library's log lines in a read-only rich text box and lets the user change which log
 * categories the library records. OnCreateControl subscribes to the library's log event.
 * OnLogEvent, which may run on another thread, adds each line to a locked shared queue and
 * schedules one UI-thread UpdateOutputWindow, which appends every queued line at once and enables
 * the save, copy and clear buttons. Opening the Filters drop-down or the context menu rebuilds its
 * items from settings read from the library. menu_ItemClicked matches the clicked text, changes
 * the cached flags and writes all settings back, and Dispose unsubscribes once through
 * ReleaseResources.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalriNo.LECCommonLib;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// Log panel. It shows messages raised by LECLibrary and edits the library's log category flags
    /// through the Filters drop-down and the context menu.
    /// </summary>
    public sealed class OutputLog : System.Windows.Forms.UserControl
    {
        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Every message is appended here, and Save, Copy and Clear act on its whole text rather
        /// than on a selection.
        /// </summary>
        private RichTextBox richTextBox;
		private System.Windows.Forms.ToolStrip toolStripMenu;
		/// <summary>
		/// Its drop-down is emptied and refilled by PopulateMenuItems each time it opens, so items
		/// added to it in the designer would not survive the first opening.
		/// </summary>
		private System.Windows.Forms.ToolStripSplitButton toolStripButtonFilters;
		private System.Windows.Forms.ToolStripButton toolStripButtonClearAll;
        /// <summary>
        /// Shares menu_ItemClicked with the Filters drop-down, and like it is rebuilt on every
        /// opening.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem clearAllToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		/// <summary>
		/// Save, copy and clear start disabled in the designer. UpdateOutputWindow enables them
		/// when text arrives, and ClearAll disables them again.
		/// </summary>
		private System.Windows.Forms.ToolStripButton toolStripButtonSaveToFile;
		private System.Windows.Forms.ToolStripButton toolStripButtonCopyToClipboard;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private ToolStripButton toolStripButtonFlushMemoryLogs;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.richTextBox = new System.Windows.Forms.RichTextBox();
			this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.clearAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenu = new System.Windows.Forms.ToolStrip();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButtonFilters = new System.Windows.Forms.ToolStripSplitButton();
			this.toolStripButtonSaveToFile = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonCopyToClipboard = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonClearAll = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonFlushMemoryLogs = new System.Windows.Forms.ToolStripButton();
			this.contextMenuStrip.SuspendLayout();
			this.toolStripMenu.SuspendLayout();
			this.SuspendLayout();
            // 
            // richTextBox
            // 
            this.richTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.richTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBox.ContextMenuStrip = this.contextMenuStrip;
            this.richTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBox.Location = new System.Drawing.Point(0, 25);
            this.richTextBox.Name = "richTextBox";
            this.richTextBox.ReadOnly = true;
            this.richTextBox.Size = new System.Drawing.Size(380, 193);
            this.richTextBox.TabIndex = 3;
            this.richTextBox.Text = "";
            this.richTextBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.richTextBox_MouseDown);
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.clearAllToolStripMenuItem,
            this.toolStripMenuItem1});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(119, 32);
            this.contextMenuStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.menu_ItemClicked);
            this.contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_Opening);
            // 
            // clearAllToolStripMenuItem
            // 
            this.clearAllToolStripMenuItem.Name = "clearAllToolStripMenuItem";
            this.clearAllToolStripMenuItem.Size = new System.Drawing.Size(118, 22);
            this.clearAllToolStripMenuItem.Text = "Clear All";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(115, 6);
            // 
            // toolStripMenu
            // 
			this.toolStripMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonFilters,
            this.toolStripSeparator2,
            this.toolStripButtonSaveToFile,
            this.toolStripButtonCopyToClipboard,
            this.toolStripSeparator1,
			this.toolStripButtonFlushMemoryLogs,
            this.toolStripButtonClearAll});
            this.toolStripMenu.Location = new System.Drawing.Point(0, 0);
            this.toolStripMenu.Name = "toolStripMenu";
            this.toolStripMenu.Size = new System.Drawing.Size(380, 25);
            this.toolStripMenu.TabIndex = 4;
            this.toolStripMenu.Text = "toolStrip1";
            // 
            // toolStripSeparator2
            // 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
			// 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonFilters
            // 
			this.toolStripButtonFilters.Image = global::CalriNo.MarkerLib.NET.Properties.Resources.filter;
            this.toolStripButtonFilters.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFilters.Name = "toolStripButtonFilters";
            this.toolStripButtonFilters.Size = new System.Drawing.Size(70, 22);
            this.toolStripButtonFilters.Text = "Filters";
            this.toolStripButtonFilters.DropDownOpening += new System.EventHandler(this.toolStripButton_DropDownOpening);
            this.toolStripButtonFilters.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.menu_ItemClicked);
            // 
            // toolStripButtonSaveToFile
            // 
            this.toolStripButtonSaveToFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSaveToFile.Enabled = false;
			this.toolStripButtonSaveToFile.Image = global::CalriNo.MarkerLib.NET.Properties.Resources.save;
            this.toolStripButtonSaveToFile.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonSaveToFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSaveToFile.Name = "toolStripButtonSaveToFile";
            this.toolStripButtonSaveToFile.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonSaveToFile.Click += new System.EventHandler(this.toolStripButtonSaveToFile_Click);
            // 
            // toolStripButtonCopyToClipboard
            // 
            this.toolStripButtonCopyToClipboard.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCopyToClipboard.Enabled = false;
			this.toolStripButtonCopyToClipboard.Image = global::CalriNo.MarkerLib.NET.Properties.Resources.copyimage;
            this.toolStripButtonCopyToClipboard.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonCopyToClipboard.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCopyToClipboard.Name = "toolStripButtonCopyToClipboard";
            this.toolStripButtonCopyToClipboard.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonCopyToClipboard.Click += new System.EventHandler(this.toolStripButtonCopyToClipboard_Click);
            // 
            // toolStripButtonClearAll
            // 
			this.toolStripButtonClearAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonClearAll.Enabled = false;
			this.toolStripButtonClearAll.Image = global::CalriNo.MarkerLib.NET.Properties.Resources.clearall;
			this.toolStripButtonClearAll.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButtonClearAll.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonClearAll.Name = "toolStripButtonClearAll";
			this.toolStripButtonClearAll.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonClearAll.ToolTipText = "Clear All";
			this.toolStripButtonClearAll.Click += new System.EventHandler(this.toolStripButtonClearAll_Click);
			// 
			// toolStripButtonFlushMemoryLogs
			// 
			this.toolStripButtonFlushMemoryLogs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonFlushMemoryLogs.Image = global::CalriNo.MarkerLib.NET.Properties.Resources.flushmemlogs;
			this.toolStripButtonFlushMemoryLogs.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButtonFlushMemoryLogs.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonFlushMemoryLogs.Name = "toolStripButtonFlushMemoryLogs";
			this.toolStripButtonFlushMemoryLogs.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonFlushMemoryLogs.Click += new System.EventHandler(this.toolStripButtonFlushMemoryLogs_Click);
			// 
			// OutputLog
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.richTextBox);
			this.Controls.Add(this.toolStripMenu);
			this.Name = "OutputLog";
			this.Size = new System.Drawing.Size(380, 218);
			this.contextMenuStrip.ResumeLayout(false);
			this.toolStripMenu.ResumeLayout(false);
			this.toolStripMenu.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
        }
		#endregion

        #region attributes
        /// <summary>
        /// Set by the first ReleaseResources call so that later calls leave the library event
        /// alone.
        /// </summary>
        private bool resourcesReleased;
        private bool logMemory;
        /// <summary>
        /// logFlags, maxFileSize and newLogAtBoot cache the library settings. They are refreshed
        /// each time a menu opens, and menu_ItemClicked edits logFlags and sends all three back.
        /// </summary>
        private LoggingFlag logFlags;
        private int maxFileSize;
        private bool newLogAtBoot;
        /// <summary>
        /// Lines waiting for the UI thread. The logging thread and the UI thread both use it,
        /// always under a lock on the list itself. A count of one right after an add means this
        /// line must schedule the update.
        /// </summary>
        private readonly List<string> queuedLines = new List<string>();
        #endregion
        #region constructor
		private List<string> logStringList = new List<string>();

        /// <summary>
        /// Builds the designer layout only. The log subscription waits for OnCreateControl.
        /// </summary>
        public OutputLog()
        {
            InitializeComponent();
        }
        #endregion
        #region methods
        /// <summary>
        /// The handle is forced here so that BeginInvoke works before the panel is first shown.
        /// </summary>
        protected override void OnCreateControl()
        {
            // The base call comes first so the control finishes its own creation before the handle
            // check.
            base.OnCreateControl();
            if (!this.IsHandleCreated)
            {
                this.CreateHandle();
            }
			// Each subscription here is undone by ReleaseResources. The flag there keeps a
			// repeated Dispose from removing it twice.
			LECLibrary.Instance.OnLogEvent += new LECLibrary.LogEventNotification(OnLogEvent);
			// Hidden as soon as the control is created, although the button keeps its image, click
			// handler and localized tooltip.
			toolStripButtonFlushMemoryLogs.Visible = false;
        }
        protected override void Dispose(bool disposing)
        {
            // Called on both the disposing and the finalizer path, so the library's event stops
            // referring to this control either way.
            ReleaseResources();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void ReleaseResources()
        {
            if (!resourcesReleased)
            {
                resourcesReleased = true;
				// A new delegate removes the earlier one because delegates compare equal by target
				// and method.
				LECLibrary.Instance.OnLogEvent -= new LECLibrary.LogEventNotification(OnLogEvent);
            }
        }
        /// <summary>
        /// Only toolbar texts are set here. Menu item texts are localized as PopulateMenuItems
        /// builds them. The constructor does not call this method.
        /// </summary>
        public void LocalizeStrings()
        {
            this.toolStripButtonSaveToFile.ToolTipText = LocalizedStrings.LocStr.GetLocStr(81);
            this.toolStripButtonCopyToClipboard.ToolTipText = LocalizedStrings.LocStr.GetLocStr(3810);
            this.toolStripButtonFilters.Text = LocalizedStrings.LocStr.GetLocStr(3654);
            this.toolStripButtonFilters.ToolTipText = LocalizedStrings.LocStr.GetLocStr(3654);
            this.toolStripButtonClearAll.ToolTipText = LocalizedStrings.LocStr.GetLocStr(3659);
			toolStripButtonFlushMemoryLogs.ToolTipText = LocalizedStrings.LocStr.GetLocStr(4370);
        }
        /// <summary>
        /// The menu is rebuilt each time it opens, and the settings are re-read from the library,
        /// so the checks match changes made elsewhere. menu_ItemClicked finds items by their
        /// localized text, so the text used here must match it.
        /// </summary>
        private void PopulateMenuItems(object sender)
        {
            ToolStripItemCollection items = null;
            ToolStripItem item = null;
            // Only the Filters drop-down and the context menu are handled. Any other sender
            // returns before the settings are read or any items are cleared.
            if (sender == this.toolStripButtonFilters)
                items = this.toolStripButtonFilters.DropDownItems;
            else if (sender == this.contextMenuStrip)
                items = this.contextMenuStrip.Items;
            else
                return;
			// Refreshes the three cached settings, which menu_ItemClicked later writes back as a
			// set.
			LECLibrary.Instance.GetLogSettings(ref logFlags, ref maxFileSize, ref newLogAtBoot);
            items.Clear();
            // Only the context menu gets Copy and Clear All. Both are disabled while the log is
            // empty.
            if (sender == this.contextMenuStrip)
            {
                item = items.Add(LocalizedStrings.LocStr.GetLocStr(3810), CalriNo.MarkerLib.NET.Properties.Resources.copyimage);
                item.ImageTransparentColor = Color.Magenta;
                item.ImageScaling = ToolStripItemImageScaling.None;
                // The text length is read when the menu opens, so a line that arrives while the
                // menu is open does not enable these items until the next opening.
                item.Enabled = this.richTextBox.Text.Length > 0;
                item = items.Add(LocalizedStrings.LocStr.GetLocStr(3659), CalriNo.MarkerLib.NET.Properties.Resources.clearall);
                item.ImageTransparentColor = Color.Magenta;
                item.ImageScaling = ToolStripItemImageScaling.None;
                item.Enabled = this.richTextBox.Text.Length > 0;
                // A "-" entry becomes a separator line.
                items.Add("-");
            }
            // This item and the next one are matched by their text in menu_ItemClicked. There, the
            // first replaces the whole flag set with a fixed mask and the second clears every
            // flag.
            item = items.Add(LocalizedStrings.LocStr.GetLocStr(3656), CalriNo.MarkerLib.NET.Properties.Resources.selectall);
            item.ImageTransparentColor = Color.Magenta;
            item.ImageScaling = ToolStripItemImageScaling.None;
            items.Add(LocalizedStrings.LocStr.GetLocStr(3655));
            items.Add("-");
            // General is always shown as checked and has no flag to toggle.
            item = items.Add(LocalizedStrings.LocStr.GetLocStr(229)); // General
            ((ToolStripMenuItem)item).Checked = true;
            // A category is checked when its bit is set in logFlags. For example, flags 0b110 and
            // a bit of 0b010 AND to 0b010, which is above zero, so the item shows a check. The
            // casts to ToolStripMenuItem work because the menu collections create menu items for
            // plain text.
            item = items.Add(LocalizedStrings.LocStr.GetLocStr(3660));
            ((ToolStripMenuItem)item).Checked = (logFlags & LoggingFlag.LOG_FLAG_OBREREN) > 0;
            item = items.Add(LocalizedStrings.LocStr.GetLocStr(3138));
            ((ToolStripMenuItem)item).Checked = (logFlags & LoggingFlag.LOG_FLAG_DATABASE) > 0;
            item = items.Add(LocalizedStrings.LocStr.GetLocStr(3137));
            ((ToolStripMenuItem)item).Checked = (logFlags & LoggingFlag.LOG_FLAG_ANALYSIS) > 0;
            item = items.Add(LocalizedStrings.LocStr.GetLocStr(3139));
            ((ToolStripMenuItem)item).Checked = (logFlags & LoggingFlag.LOG_FLAG_COPYJOB) > 0;
            item = items.Add(LocalizedStrings.LocStr.GetLocStr(3136));
            ((ToolStripMenuItem)item).Checked = (logFlags & LoggingFlag.LOG_FLAG_HATCH) > 0;
            item = items.Add(LocalizedStrings.LocStr.GetLocStr(3134));
            ((ToolStripMenuItem)item).Checked = (logFlags & LoggingFlag.LOG_FLAG_BASE) > 0;
            item = items.Add(LocalizedStrings.LocStr.GetLocStr(3135));
            ((ToolStripMenuItem)item).Checked = (logFlags & LoggingFlag.lf_APICommand) > 0;
            item = items.Add(LocalizedStrings.LocStr.GetLocStr(3142));
            ((ToolStripMenuItem)item).Checked = (logFlags & LoggingFlag.lf_Always) > 0;
            item = items.Add(LocalizedStrings.LocStr.GetLocStr(3141));
            ((ToolStripMenuItem)item).Checked = (logFlags & LoggingFlag.lf_JobPropertyChange) > 0;
            item = items.Add(LocalizedStrings.LocStr.GetLocStr(3140));
            ((ToolStripMenuItem)item).Checked = (logFlags & LoggingFlag.LOG_FLAG_EVENT) > 0;

        }
        /// <summary>
        /// Selection is hidden while the whole text is selected and copied, so the highlight does
        /// not flash on screen.
        /// </summary>
        private void Copy()
        {
            this.richTextBox.HideSelection = true;
            this.richTextBox.Refresh();
            this.richTextBox.SelectAll();
            this.richTextBox.Copy();
            // The selection is dropped again so the log is not left fully selected after the copy.
            this.richTextBox.DeselectAll();
            this.richTextBox.HideSelection = false;        
            this.richTextBox.Refresh();             
        }
        /// <summary>
        /// Buttons are disabled to match the empty log. They are enabled again on the next appended
        /// message.
        /// </summary>
        private void ClearAll()
        {
            // queuedLines is not touched, so lines that are already scheduled still appear after
            // the clear.
            this.richTextBox.Clear();
            this.richTextBox.Refresh();
			this.toolStripButtonSaveToFile.Enabled = false;
			this.toolStripButtonCopyToClipboard.Enabled = false;
			this.toolStripButtonClearAll.Enabled = false;

        }
        /// <summary>
        /// This can be called on a non-UI thread. Messages are dropped while there is no parent
        /// form or its handle is not yet created. BeginInvoke queues the update without blocking
        /// the logging thread. The flag is not passed on.
        /// </summary>
        private void OnLogEvent(object sender, LoggingFlag flag, string s)
        {
            // ParentForm is tested for null before its handle is checked, and a line that fails
            // either test is never queued.
            if (this.ParentForm == null)
                return;
           if ( !this.ParentForm.IsHandleCreated )
               return;
            // A line logged while an update is queued goes with that update.
            lock (queuedLines)
            {
                queuedLines.Add(s);
                // For example, three lines that arrive before the UI thread runs give counts 1, 2
                // and 3. Only the first schedules a call, and that call appends all three.
                if (queuedLines.Count > 1)
                    return;
            }
            // Off the UI thread the update goes through BeginInvoke on this control, whose handle
            // OnCreateControl forces. On the UI thread it runs at once and empties the queue
            // itself.
            if (this.ParentForm.InvokeRequired)
            {
                // The argument order must match OutputWindowUIEventHandler: sender first, then the
                // text.
                object[] args = new object[2] { sender, s };
                this.BeginInvoke(new OutputWindowUIEventHandler(UpdateOutputWindow), args);
                return;
            }
            UpdateOutputWindow(sender, s);

        }
        private void UpdateOutputWindow(object sender, string s)
        {
            // Every line queued until the update runs is appended at once, and the log, just added
            // to, is not read back: under Mono each append to the RichTextBox and each read of its
            // Text cost more as the log grows, so one update per line of a repeated run's events
            // fell ever further behind and left the window no time for input.
            lock (queuedLines)
            {
                // The argument is overwritten. It was also the first queued line, so the joined
                // text already holds it, with the lines separated by newlines.
                s = string.Join(Environment.NewLine, queuedLines.ToArray());
                queuedLines.Clear();
            }
            // ScrollToCaret after the append keeps the newest line in view.
            this.richTextBox.AppendText(s + Environment.NewLine);
            this.richTextBox.ScrollToCaret();
            // Any append enables the three buttons that ClearAll disabled.
            this.toolStripButtonSaveToFile.Enabled = true;
            this.toolStripButtonCopyToClipboard.Enabled = true;
            this.toolStripButtonClearAll.Enabled = true;
        }
        private void richTextBox_MouseDown(object sender, MouseEventArgs e)
        {
            // Clearing the selection on right-click makes the context menu act on the whole log.
            if ( e.Button == MouseButtons.Right)
                this.richTextBox.DeselectAll();
        }
        /// <summary>
        /// The sender tells PopulateMenuItems which collection to rebuild.
        /// </summary>
        private void toolStripButton_DropDownOpening(object sender, EventArgs e)
        {
            PopulateMenuItems(sender);
        }
        /// <summary>
        /// Same rebuild as the Filters drop-down, with the extra Copy and Clear All items that are
        /// only given to the context menu.
        /// </summary>
        private void contextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            PopulateMenuItems(sender);
        }
        /// <summary>
        /// Changes the flags last read when a menu opened. Each category click XORs its one bit, so
        /// a second click undoes the first: with CMD set, one click clears it and the next sets it
        /// again.
        /// </summary>
        private void menu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The cached flags are taken as an unsigned number so that a single bit can be toggled
            // with XOR. Items are found by comparing their localized text, so the first branch
            // whose text matches wins.
            UInt32 flags = (UInt32)logFlags;
            if (e.ClickedItem.Text.Equals(LocalizedStrings.LocStr.GetLocStr(3810)))
            {
                Copy();
            }
            else if (e.ClickedItem.Text.Equals(LocalizedStrings.LocStr.GetLocStr(3659)))
            {
                ClearAll();
            }
            else if (e.ClickedItem.Text.Equals(LocalizedStrings.LocStr.GetLocStr(3656)))
            {
                // Replaces every category at once, whatever was set before.
                logFlags = (LoggingFlag)(1535);
            }
            else if (e.ClickedItem.Text.Equals(LocalizedStrings.LocStr.GetLocStr(3655)))
            {
                // Clears all categories. The General item has no branch, so clicking it changes
                // nothing but still triggers the write-back below.
                logFlags = (LoggingFlag)(0);
            }
            else if (e.ClickedItem.Text.Equals(LocalizedStrings.LocStr.GetLocStr(3134)))
            {
                flags ^= (UInt32)LoggingFlag.LOG_FLAG_BASE;
                logFlags = (LoggingFlag)(flags);
            }
            else if (e.ClickedItem.Text.Equals(LocalizedStrings.LocStr.GetLocStr(3135)))
            {
                flags ^= (UInt32)LoggingFlag.lf_APICommand;
                logFlags = (LoggingFlag)(flags);
            }
            else if (e.ClickedItem.Text.Equals(LocalizedStrings.LocStr.GetLocStr(3136)))
            {
                flags ^= (UInt32)LoggingFlag.LOG_FLAG_HATCH;
                logFlags = (LoggingFlag)(flags);
            }
            else if (e.ClickedItem.Text.Equals(LocalizedStrings.LocStr.GetLocStr(3137)))
            {
                flags ^= (UInt32)LoggingFlag.LOG_FLAG_ANALYSIS;
                logFlags = (LoggingFlag)(flags);
            }
            else if (e.ClickedItem.Text.Equals(LocalizedStrings.LocStr.GetLocStr(3660))) // Obreren
            {
            	flags ^= (UInt32)LoggingFlag.LOG_FLAG_OBREREN;
                logFlags = (LoggingFlag)(flags);
            }
            else if (e.ClickedItem.Text.Equals(LocalizedStrings.LocStr.GetLocStr(3138)))
            {
                flags ^= (UInt32)LoggingFlag.LOG_FLAG_DATABASE;
                logFlags = (LoggingFlag)(flags);
            }
            else if (e.ClickedItem.Text.Equals(LocalizedStrings.LocStr.GetLocStr(3139)))
            {
                flags ^= (UInt32)LoggingFlag.LOG_FLAG_COPYJOB;
                logFlags = (LoggingFlag)(flags);
            }
            else if (e.ClickedItem.Text.Equals(LocalizedStrings.LocStr.GetLocStr(3142)))
            {
                flags ^= (UInt32)LoggingFlag.lf_Always;
                logFlags = (LoggingFlag)(flags);
            }
            else if (e.ClickedItem.Text.Equals(LocalizedStrings.LocStr.GetLocStr(3140)))
            {
                flags ^= (UInt32)LoggingFlag.LOG_FLAG_EVENT;
                logFlags = (LoggingFlag)(flags);
            }
            else if (e.ClickedItem.Text.Equals(LocalizedStrings.LocStr.GetLocStr(3141)))
            {
                flags ^= (UInt32)LoggingFlag.lf_JobPropertyChange;
                logFlags = (LoggingFlag)(flags);
            }
			else if (e.ClickedItem.Text.Equals(LocalizedStrings.LocStr.GetLocStr(4369)))
			{
				// This acts on the item's check state before the click: a checked item turns
				// memory statistics off and an unchecked one turns them on. The item's Checked
				// value itself is not changed here.
				if (((ToolStripMenuItem)e.ClickedItem).Checked)
				{
					logMemory = false;
					LECLibrary.Instance.LogMemory(LogMemoryOp.MEMORY_STATS_DISABLE);
				}
				else
				{
					logMemory = true;
					LECLibrary.Instance.LogMemory(LogMemoryOp.MEMORY_STATS_ENABLE);
				}
			}
			// Runs after every click, including Copy and Clear. maxFileSize and newLogAtBoot are
			// written back unchanged from the last read.
			LECLibrary.Instance.SetLogSettings(logFlags, maxFileSize, newLogAtBoot);
        }
        private void toolStripButtonClearAll_Click(object sender, EventArgs e)
        {
            ClearAll();
        }
        /// <summary>
        /// The dialog is disposed by the using block whether or not the user confirms.
        /// </summary>
        private void toolStripButtonSaveToFile_Click(object sender, EventArgs e)
        {
            using (System.Windows.Forms.SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                saveFileDialog.Title = LocalizedStrings.LocStr.GetLocStr(81);
                saveFileDialog.Filter = "Text Document|*.txt";
                // The dialog starts in the folder stored after the last confirmed save.
                saveFileDialog.InitialDirectory = CalriNo.MarkerLib.NET.Properties.Settings.Default.OutputLogInitialDirectory;
                // Offers the same default file name every time.
                saveFileDialog.FileName = "wl6outputlog.txt";
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // The chosen folder becomes the starting folder for the next save.
                    CalriNo.MarkerLib.NET.Properties.Settings.Default.OutputLogInitialDirectory = System.IO.Path.GetDirectoryName(saveFileDialog.FileName);
                    // Saved as plain text, so any formatting is dropped.
                    this.richTextBox.SaveFile(saveFileDialog.FileName, RichTextBoxStreamType.PlainText);
                }
            }
        }

        private void toolStripButtonCopyToClipboard_Click(object sender, EventArgs e)
        {
            Copy();
        }
		/// <summary>
		/// Asks the library to flush its memory logs. The text box and the cached settings are not
		/// touched.
		/// </summary>
		private void toolStripButtonFlushMemoryLogs_Click(object sender, EventArgs e)
		{
			LECLibrary.Instance.LogMemory(LogMemoryOp.MEMORY_FLUSH_MEMORY_LOGS);
		} 
		#endregion

		/// <summary>
		/// Signature used with BeginInvoke in OnLogEvent. It matches UpdateOutputWindow, whose
		/// parameters receive the two-element argument array.
		/// </summary>
		private delegate void OutputWindowUIEventHandler(object sender, string s);
    }
}
