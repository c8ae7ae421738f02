using CalriNo.MarkerLib.NET;
using WeifenLuo.WinFormsUI.Docking;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CalriNo.WinLase.Forms
{
   internal partial class MotionManagerForm : DockContent
   {
      bool resourcesReleased;       // have the resources been released?
      MainForm parentForm;          // allows us to signal MainForm when this window closes

      internal MotionManagerForm(MainForm parentForm)
      {
         this.parentForm = parentForm;

         InitializeComponent();
         // Must follow InitializeComponent, because it overwrites the English designer texts of
         // controls created there.
         LocalizeStrings();

         DockAreas = 0;
         DockAreas = DockAreas.Float | DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.DockBottom;
      }

      protected override void OnCreateControl()
      {
         base.OnCreateControl();

         // must cause HANDLE to already exist because OnCultureChangeEvent uses BeginInvoke
         if (!IsHandleCreated)
         {
            CreateHandle();
         }

         // register for events we care about
         LECLibrary.Instance.OnCultureChangeEvent += LECLibrary_OnCultureChangeEvent;
      }

      protected override void Dispose(bool disposing)
      {
         // Runs whether or not disposing is true, so the library singleton stops calling into this
         // form on either path.
         ReleaseResources();

         if (disposing && components != null)
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      private void ReleaseResources()
      {
         if (!resourcesReleased)
         {
            // The flag is set before unsubscribing, so repeated Dispose calls remove the handler
            // only once.
            resourcesReleased = true;

            LECLibrary.Instance.OnCultureChangeEvent -= LECLibrary_OnCultureChangeEvent;
         }
      }

      protected override string GetPersistString()
      {
         // Returns the namespace-qualified type name, so renaming or moving this class changes the
         // stored value.
         return GetType().ToString();
      }

      public void LocalizeStrings()
      {
         Text = LocalizedStrings.LocStr.GetLocStr(2710); //"Motion Manager";
         TabText = LocalizedStrings.LocStr.GetLocStr(2710); // "Motion Manager";
         floatingToolStripMenuItem.Text = LocalizedStrings.LocStr.GetLocStr(3163); // "Float";
         closeToolStripMenuItem.Text = LocalizedStrings.LocStr.GetLocStr(103); // "Close";

         motionManager.LocalizeStrings();
      }

      #region Event Handlers
      /// <summary>
      /// Called when the culture changes, e.g. due to user command.
      /// Note that only one (or no) culture change ever occurs per program run.
      /// </summary>
      private void LECLibrary_OnCultureChangeEvent(object sender)
      {
         // Without a handle BeginInvoke cannot be used, so the change is dropped. The constructor
         // has already localized the strings.
         if (!IsHandleCreated)
         {
            return;
         }

         if (InvokeRequired)
         {
            object[] args = { sender };
            // Queues the update on the UI thread without blocking the thread that raised the
            // event.
            BeginInvoke(new LECLibrary.CultureChangeNotification(Invoke_OnCultureChangeEvent), args);
            return;
         }

         Invoke_OnCultureChangeEvent(sender);
      }

      private void Invoke_OnCultureChangeEvent(object sender)
      {
         LocalizeStrings();
      }

      private void MotionManagerForm_FormClosed(object sender, FormClosedEventArgs e)
      {
         parentForm.OnDockFormClose(this);
         parentForm = null;
      }

      private void floatingToolStripMenuItem_Click(object sender, EventArgs e)
      {
         // Floats at the cursor position, keeping the current size.
         FloatAt(new Rectangle(Cursor.Position, Size));
      }

      private void closeToolStripMenuItem_Click(object sender, EventArgs e)
      {
         Close();
      }
      #endregion
   }
}
