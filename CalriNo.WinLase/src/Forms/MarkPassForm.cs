using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CalriNo.LocalizedStrings;
using WeifenLuo.WinFormsUI.Docking;
using CalriNo.WinLase;

namespace CalriNo.WinLase.Forms
{
	/// <summary>
	/// Dockable, topmost panel showing the mark parameter inspector; its culture handling matches
	/// the I/O status panel.
	/// </summary>
	internal class MarkPassForm : DockContent
	{
		private System.ComponentModel.IContainer components;
    private CalriNo.MarkerLib.NET.MarkPassInspector markPassInspector;
    private ToolStripMenuItem floatingToolStripMenuItem;
    private ToolStripMenuItem closeToolStripMenuItem;
    private ContextMenuStrip dockFormsContextMenuStrip;
    private bool resourcesReleased = false;

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.markPassInspector = new CalriNo.MarkerLib.NET.MarkPassInspector();
      this.dockFormsContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.floatingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.dockFormsContextMenuStrip.SuspendLayout();
      this.SuspendLayout();
      // 
      // markPassInspector
      // 
      this.markPassInspector.Dock = System.Windows.Forms.DockStyle.Fill;
      this.markPassInspector.Location = new System.Drawing.Point(0, 0);
      this.markPassInspector.Name = "markPassInspector";
      this.markPassInspector.PropertySort = System.Windows.Forms.PropertySort.Categorized;
      this.markPassInspector.Size = new System.Drawing.Size(444, 284);
      this.markPassInspector.TabIndex = 0;
      this.markPassInspector.ToolbarVisible = false;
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
      // MarkPassForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(444, 284);
      this.Controls.Add(this.markPassInspector);
      this.Name = "MarkPassForm";
      this.TabPageContextMenuStrip = this.dockFormsContextMenuStrip;
      this.TabText = "Mark Parameters";
      this.Text = "Mark Parameters";
      this.TopMost = true;
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MarkPassForm_FormClosed);
      this.dockFormsContextMenuStrip.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    private MainForm parentForm;


    internal MarkPassForm(MainForm parentForm)
		{
      this.parentForm = parentForm;
			this.InitializeComponent();

      // Localize all strings on form.
      LocalizeStrings();

      // Set this container to be a dockable container.
      this.DockAreas = 0;
      // Top docking is excluded; the allowed areas are document, float, bottom, left and right.
      this.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Document | WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight;
		}

    protected override void OnCreateControl()
    {
      base.OnCreateControl();

      // The culture handler calls BeginInvoke, which needs a handle, so one is forced here even
      // before the panel is shown.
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
      // This drops the singleton's delegate to this form; without it a culture change could reach
      // a disposed form.
      this.ReleaseResources();

			if(disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}

    private void ReleaseResources()
    {
      // Explicitly release resources once.
      if (!this.resourcesReleased)
      {
        // The flag is set first so a second Dispose does not try to unsubscribe again.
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
      // Saved docking layouts store this type name, so renaming the class orphans them.
      return this.GetType().ToString();
    }

    /// <summary>
    /// Localize all user visible strings on form.
    /// </summary>
    public void LocalizeStrings()
    {
			this.Text = LocStr.GetLocStr(3819); //"Mark Parameters";
			this.TabText = LocStr.GetLocStr(3819); //"Mark Parameters";
      this.floatingToolStripMenuItem.Text = LocStr.GetLocStr(3163); //"Float";
      this.closeToolStripMenuItem.Text = LocStr.GetLocStr(103);  //"Close";
      this.markPassInspector.LocalizeStrings();
    }


		private void LECLibrary_OnCultureChangeEvent(object sender)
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
        // The call is posted rather than sent so the library thread is not blocked by the UI
        // thread.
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
			//Update the texts on the user interface with the new language
			LocalizeStrings();
		}


    private void MarkPassForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
    {
      // The parent is notified before the reference is cleared; swapping these lines would call
      // through null.
      this.parentForm.OnDockFormClose(this);
      parentForm = null;
    }

    /// <summary>Float foating menu item was clicked.</summary>
    /// <param name="sender">Object the generated this event.</param>
    /// <param name="e">Event data.</param>
    private void floatingToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // The panel floats at the cursor with its current size, so it appears where the menu was
      // used.
      this.FloatAt(new Rectangle(Cursor.Position, this.Size));
    }

    /// <summary>Close menu item was clicked.</summary>
    /// <param name="sender">Object the generated this event.</param>
    /// <param name="e">Event data.</param>
    private void closeToolStripMenuItem_Click(object sender, EventArgs e)
    {
      this.Close();
    }
  }
}
