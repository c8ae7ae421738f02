using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CalriNo.LocalizedStrings;

namespace CalriNo.WinLase.Forms
{
  /// <summary>
  /// Dockable panel hosting the I/O status view; it follows culture changes from the shared
  /// LECLibrary instance while its handle exists.
  /// </summary>
  internal class SystemStatusWatchForm : WeifenLuo.WinFormsUI.Docking.DockContent
  {
    #region Private Fields
    private bool resourcesReleased = false;
    private MainForm parentForm;
    private System.ComponentModel.IContainer components;
    private ContextMenuStrip dockFormsContextMenuStrip;
    private ToolStripMenuItem floatingToolStripMenuItem;
    private ToolStripMenuItem closeToolStripMenuItem;
    private CalriNo.MarkerLib.NET.SystemStatusWatch systemStatusWatch;
    #endregion

    internal SystemStatusWatchForm(MainForm parentForm)
    {
      this.parentForm = parentForm;
      this.InitializeComponent();
      // Localize all strings on form.

      LocalizeStrings();
      // Set this container to be a dockable container.
      this.DockAreas = 0;
      // Top docking is left out, so the panel can only be a document, float, or dock bottom, left
      // or right.
      this.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Document | WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight;
    }

    protected override void OnCreateControl()
    {
      base.OnCreateControl();

      // Culture changes are marshalled with BeginInvoke, which needs a window handle, so one is
      // created even while the panel is hidden.
      if (!this.IsHandleCreated)
        // Force the handle to be created so we can use BeginInvoke safely even if were not yet visible
        this.CreateHandle();

      // Register for notification of a change in the culture of the current thread.
      CalriNo.MarkerLib.NET.LECLibrary.Instance.OnCultureChangeEvent += new CalriNo.MarkerLib.NET.LECLibrary.CultureChangeNotification(LECLibrary_OnCultureChangeEvent);
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      // The library singleton holds a delegate to this form and would keep it alive, and call into
      // it after disposal, unless it is unsubscribed here.
      this.ReleaseResources();

      if (disposing && (components != null))
        components.Dispose();

      base.Dispose(disposing);
    }

    private void ReleaseResources()
    {
      // Explicitly release resources once.
      if (!this.resourcesReleased)
      {
        // The flag is set first so repeated Dispose calls unsubscribe only once. Removing with a
        // new delegate works because delegates compare by target and method.
        this.resourcesReleased = true;
        // Unregister for notification of a change in the culture of the current thread.
        CalriNo.MarkerLib.NET.LECLibrary.Instance.OnCultureChangeEvent -= new CalriNo.MarkerLib.NET.LECLibrary.CultureChangeNotification(LECLibrary_OnCultureChangeEvent);
      }
    }
    /// <summary>
    /// Get a string that identifies this dock content.
    /// </summary>
    /// <returns>A string used in serializing docking layout.</returns>
    protected override string GetPersistString()
    {
      // Saved docking layouts store this full type name, so renaming or moving the class stops old
      // layouts from restoring the panel.
      return GetType().ToString();
    }

    /// <summary>
    /// Localize all user visible strings on form.
    /// </summary>
    public void LocalizeStrings()
    {
      this.Text = LocStr.GetLocStr(4337); //"I/O Port Status";
      this.TabText = LocStr.GetLocStr(4337); //"I/O Port Status";

      this.floatingToolStripMenuItem.Text = LocStr.GetLocStr(3163); //"Float";
      this.closeToolStripMenuItem.Text = LocStr.GetLocStr(103);  //"Close";

      this.systemStatusWatch.LocalizeStrings();
    }

    void LECLibrary_OnCultureChangeEvent(object sender)
    {
      // Don't bother updating if the handle has not been created yet.
      if (this.IsHandleCreated == false)
        return;

      // We may be on a different thread than form was created on so we need
      // to check and see if we need to use BeginInvoke.
      if (this.InvokeRequired)
      {
        // We're not on the same thread, so use BeginInvoke.
        object[] arParams = { sender };
        // Posting asynchronously keeps the raising thread from waiting on the UI thread.
        this.BeginInvoke(new CalriNo.MarkerLib.NET.LECLibrary.CultureChangeNotification(this.Invoke_OnCultureChangeEvent), arParams);
      }
      else
      {
        // We're on the same thread, so use Invoke.
        this.Invoke_OnCultureChangeEvent(sender);
      }
    }

    void Invoke_OnCultureChangeEvent(object sender)
    {
      LocalizeStrings();
    }

    private void IOPortsForm_FormClosing(Object sender, System.Windows.Forms.FormClosingEventArgs e)
    {
      ToolStripManager.SaveSettings(this);
    }


    private void IOPortsForm_FormClosed(Object sender, System.Windows.Forms.FormClosedEventArgs e)
    {
      this.parentForm.OnDockFormClose(this);
    }

    /// <summary>Float foating menu item was clicked.</summary>
    /// <param name="sender">Object the generated this event.</param>
    /// <param name="e">Event data.</param>
    private void floatingToolStripMenuItem_Click(object sender, EventArgs e)
    {
      this.FloatAt(new Rectangle(System.Windows.Forms.Cursor.Position, this.Size));
    }

    /// <summary>Close menu item was clicked.</summary>
    /// <param name="sender">Object the generated this event.</param>
    /// <param name="e">Event data.</param>
    private void closeToolStripMenuItem_Click(object sender, EventArgs e)
    {
      this.Close();
    }

    #region Windows Form Designer generated code
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SystemStatusWatchForm));
      this.dockFormsContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.floatingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.systemStatusWatch = new CalriNo.MarkerLib.NET.SystemStatusWatch();
      this.dockFormsContextMenuStrip.SuspendLayout();
      this.SuspendLayout();
      // 
      // dockFormsContextMenuStrip
      // 
      this.dockFormsContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.floatingToolStripMenuItem,
            this.closeToolStripMenuItem});
      this.dockFormsContextMenuStrip.Name = "dockFormsContextMenuStrip";
      this.dockFormsContextMenuStrip.Size = new System.Drawing.Size(104, 48);
      // 
      // floatingToolStripMenuItem
      // 
      this.floatingToolStripMenuItem.Name = "floatingToolStripMenuItem";
      this.floatingToolStripMenuItem.Size = new System.Drawing.Size(103, 22);
      this.floatingToolStripMenuItem.Text = "Float";
      this.floatingToolStripMenuItem.Click += new System.EventHandler(this.floatingToolStripMenuItem_Click);
      // 
      // closeToolStripMenuItem
      // 
      this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
      this.closeToolStripMenuItem.Size = new System.Drawing.Size(103, 22);
      this.closeToolStripMenuItem.Text = "Close";
      this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
      // 
      // systemStatusWatch
      // 
      this.systemStatusWatch.Dock = System.Windows.Forms.DockStyle.Fill;
      this.systemStatusWatch.Location = new System.Drawing.Point(0, 0);
      this.systemStatusWatch.Name = "systemStatusWatch";
      this.systemStatusWatch.Size = new System.Drawing.Size(377, 305);
      this.systemStatusWatch.TabIndex = 1;
      // 
      // SystemStatusWatchForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(377, 305);
      this.Controls.Add(this.systemStatusWatch);
      this.DoubleBuffered = true;
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "SystemStatusWatchForm";
      this.TabPageContextMenuStrip = this.dockFormsContextMenuStrip;
      this.TabText = "IO Port Status";
      this.Text = "IO Port Status";
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.IOPortsForm_FormClosed);
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.IOPortsForm_FormClosing);
      this.dockFormsContextMenuStrip.ResumeLayout(false);
      this.ResumeLayout(false);
    }
    #endregion

  } // SystemStatusWatchForm
}
