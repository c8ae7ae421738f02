using System;
using System.Drawing;
using System.Windows.Forms;


using CalriNo.MarkerLib.NET;
using WeifenLuo.WinFormsUI.Docking;

namespace CalriNo.WinLase.Forms
{
    internal partial class UserOutWatchForm : DockContent
    {
        private bool resourcesReleased;
        private MainForm parentForm;


        /*****************************************************************
         **      CONSTRUCTORS/MAK_DESTRUCTORS
        /*****************************************************************/
        #region CONSTRUCTORS/MAK_DESTRUCTORS
        /// <summary>
        /// Constructor which takes no arguments but requires the parent to be passed in. This constructor
        /// is used when only connected to LMC or a UserIO which doesn't have bench configurtion. Access the
        /// JobExplorer through the general Palette.
        /// </summary>
        /// <param name="parentForm"></param>
        internal UserOutWatchForm(MainForm parentForm)
        {
            // The parent is stored before InitializeComponent so it is set before any
            // designer-wired handler can fire.
            this.parentForm = parentForm;
            InitializeComponent();
            // Captions are set right away so the panel never shows the designer's fixed English
            // text.
            LocalizeStrings();

            // Initialize DockAreas to invalid combination before initializing with actual values
            // see WeifenLuo.WinFormsUI.Docking.DockAreas enum documentation...
            DockAreas = 0;

            // set the docking control appearance flags just incase the form is prematurely displayed
            DockAreas = DockAreas.Float | DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.DockBottom;

        }

        #region ADDITIONAL INITIALIZATION
        #region OnCreateControl
        /// <summary>
        /// The culture subscription happens here rather than in the constructor, so it is only made
        /// once the control exists, and is undone in ReleaseResources.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            // ensure that this control will have a window handle created.
            // never displayed and required for invokes to operate properly...
            if (!IsHandleCreated)
            {
                CreateHandle();
            }

            LECLibrary.Instance.OnCultureChangeEvent += new LECLibrary.CultureChangeNotification(LECLibrary_OnCultureChangeEvent);
        }
        #endregion OnCreateControl
        #endregion ADDITIONAL INITIALIZATION

        #region RELEASE RESOURCES
        /// <summary>
        /// ReleaseResources runs on every Dispose call, including finalizer-driven ones, so the
        /// static library event stops holding this form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // ensure that each control releases any needed resources
            ReleaseResources();

            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Unsubscribe to events to prevent resource leaks.
        /// </summary>
        private void ReleaseResources()
        {
            // unsubscribe to events in order to prevent resource leaks
            if (!resourcesReleased)
            {
                // The flag is set first so a second Dispose does not unsubscribe twice.
                resourcesReleased = true;
                LECLibrary.Instance.OnCultureChangeEvent -= new LECLibrary.CultureChangeNotification(LECLibrary_OnCultureChangeEvent);
            }
        }
        #endregion RELEASE RESOURCES

        #endregion CONSTRUCTORS/MAK_DESTRUCTORS

        #region Button handlers
        /// <summary>
        /// The docking layout saves this string and uses it to recognize the panel when the layout
        /// is restored.
        /// </summary>
        protected override string GetPersistString()
        {
            return GetType().ToString();
        }
        #endregion


        /*****************************************************************
         **      GENERAL_ROUTINES
        /*****************************************************************/
        #region GENERAL_ROUTINES
        #region LocalizeStrings()
        public void LocalizeStrings()
        {
            Text = LocalizedStrings.LocStr.GetLocStr(4336);
            TabText = LocalizedStrings.LocStr.GetLocStr(4336);

            floatingToolStripMenuItem.Text = LocalizedStrings.LocStr.GetLocStr(3163);
            closeToolStripMenuItem.Text = LocalizedStrings.LocStr.GetLocStr(103);
            // The hosted control's own captions are refreshed along with the form's.
            userOutWatch.LocalizeStrings();
        }
        #endregion LocalizeStrings()
        #endregion GENERAL_ROUTINES

        #region EVENT_HANDLERS
        #region CONTROL EVENTS
        /// <summary>
        /// The culture event may be raised on a worker thread.
        /// </summary>
        private void LECLibrary_OnCultureChangeEvent(object sender)
        {
            // IMPORTANT:
            //              Unless we guarantee this Button object's window handle has been created
            //              the following Invoke call may fail...
            if (!IsHandleCreated)
                return;

            // BeginInvoke posts the update to the UI thread without blocking the thread that
            // raised the event.
            if (InvokeRequired)
                BeginInvoke(new LECLibrary.CultureChangeNotification(Invoke_OnCultureChangeEvent), new object[] { sender });
            else
                Invoke_OnCultureChangeEvent(sender);
        }
        #endregion CONTROL EVENTS


        #region INVOKED EVENT HANDLER METHODS
        private void Invoke_OnCultureChangeEvent(object sender)
        {
            LocalizeStrings();
        }
        #endregion INVOKED EVENT HANDLER METHODS
        #endregion EVENT_HANDLERS

        private void IOPortsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Toolstrip layout is saved while the form and its strips still exist, before it
            // closes.
            ToolStripManager.SaveSettings(this);
        }

        private void IOPortsForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The parent is told first, then the reference is dropped so the closed panel does not
            // keep the main form reachable.
            parentForm.OnDockFormClose(this);
            parentForm = null;
        }

        private void floatingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The floating window opens at the mouse pointer with the panel's current size.
            FloatAt(new Rectangle(Cursor.Position, Size));
        }

        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
