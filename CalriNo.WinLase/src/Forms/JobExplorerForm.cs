using System;
using System.Drawing;
using System.Windows.Forms;


using CalriNo.MarkerLib.NET;
using WeifenLuo.WinFormsUI.Docking;

namespace CalriNo.WinLase.Forms
{
    internal partial class JobExplorerForm : DockContent
    {

        private bool resourcesReleased;
        private MainForm parentForm;

        #region EVENTS
        /// <summary>
        /// These events re-raise the hosted JobExplorer's context menu commands, so MainForm
        /// subscribes to this form instead of the inner control.
        /// </summary>
        public event JobExplorer.ContextMenuEventHandler QuickMarkItemClick;
        public event JobExplorer.ContextMenuEventHandler PreviewMarkItemClick;
        public event JobExplorer.ContextMenuEventHandler RunItemClick;
        public event JobExplorer.ContextMenuEventHandler RunRemotelyItemClick;
        public event JobExplorer.ContextMenuEventHandler PropertiesItemClick;
        public event JobExplorer.ContextMenuEventHandler TransformsItemClick;
        #endregion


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
        internal JobExplorerForm(MainForm parentForm)
        {
            // The parent is stored before InitializeComponent so it is set before any
            // designer-wired handler can fire.
            this.parentForm = parentForm;
            InitializeComponent();
            LocalizeStrings();

            // Initialize DockAreas to invalid combination before initializing with actual values
            // see WeifenLuo.WinFormsUI.Docking.DockAreas enum documentation...
            DockAreas = 0;

            // set the docking control appearance flags just incase the form is 
            // prematurely displayed
            DockAreas = DockAreas.Float | DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.DockBottom;

        }

        /// <summary>
        /// Constructor which takes the array of Laserlink jobs and a LECJob
        /// </summary>
        /// <param name="lsJobList"></param>
        internal JobExplorerForm(MainForm parentForm, LECJob[] jobList, LECJob currentJob)
        {
            // Same setup as the parentless-list constructor, followed by loading the given jobs
            // into the explorer.
            this.parentForm = parentForm;
            InitializeComponent();
            LocalizeStrings();

            // Initialize DockAreas to invalid combination before initializing with actual values
            // see WeifenLuo.WinFormsUI.Docking.DockAreas enum documentation...
            DockAreas = 0;


            // set the docking control appearance flags just incase the form is 
            // prematurely displayed
            DockAreas = DockAreas.Float | DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.DockBottom;

            // The list is loaded after the dock areas are set, so the panel is fully configured
            // before it holds jobs.
            jobExplorer.Refresh(jobList, currentJob);
        }

        #region ADDITIONAL INITIALIZATION
        #region OnCreateControl
        /// <summary>
        /// The culture subscription happens here rather than in the constructor, and is undone in
        /// ReleaseResources.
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
        /// ReleaseResources runs on every Dispose call so the static library event stops holding
        /// this form.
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
            // The caption is set on both the window and its dock tab.
            Text = LocalizedStrings.LocStr.GetLocStr(3150);
            TabText = LocalizedStrings.LocStr.GetLocStr(3150);

            floatingToolStripMenuItem.Text = LocalizedStrings.LocStr.GetLocStr(3163);
            closeToolStripMenuItem.Text = LocalizedStrings.LocStr.GetLocStr(103);
            saveToolStripMenuItem.Text = LocalizedStrings.LocStr.GetLocStr(80);
            saveJobToLaserSystemToolStripMenuItem.Text = LocalizedStrings.LocStr.GetLocStr(1621);
            closeToolStripMenuItem.Text = LocalizedStrings.LocStr.GetLocStr(103);
            closeAllButThisToolStripMenuItem.Text = LocalizedStrings.LocStr.GetLocStr(3190);
            jobExplorer.LocalizeStrings();
        }
        #endregion LocalizeStrings()
        #endregion GENERAL_ROUTINES


        /*****************************************************************
         **      EVENT_HANDLERS
        /*****************************************************************/
        #region EVENT_HANDLERS
        #region CONTROL EVENTS
        private void jobExplorer_QuickMarkItemClick(object sender, EventArgs e)
        {
            // Nothing happens when no one has subscribed; the original sender and arguments are
            // passed on unchanged.
            if (QuickMarkItemClick != null)
            {
                QuickMarkItemClick(sender, e);
            }
        }

        private void jobExplorer_PreviewMarkItemClick(object sender, EventArgs e)
        {
            if (PreviewMarkItemClick != null)
            {
                PreviewMarkItemClick(sender, e);
            }
        }

        private void jobExplorer_RunItemClick(object sender, EventArgs e)
        {
            if (RunItemClick != null)
            {
                RunItemClick(sender, e);
            }
        }

        private void jobExplorer_RunRemotelyItemClick(object sender, EventArgs e)
        {
            if (RunRemotelyItemClick != null)
            {
                RunRemotelyItemClick(sender, e);
            }
        }

        private void jobExplorer_PropertiesItemClick(object sender, EventArgs e)
        {
            if (PropertiesItemClick != null)
            {
                PropertiesItemClick(sender, e);
            }
        }

        private void jobExplorer_TransformsItemClick(object sender, EventArgs e)
        {
            if (TransformsItemClick != null)
            {
                TransformsItemClick(sender, e);
            }
        }

        /// <summary>
        /// The culture event may be raised on a worker thread; without a handle there is nothing to
        /// marshal to, so the update is skipped.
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

        private void JobExplorerForm_FormClosed(object sender, FormClosedEventArgs e)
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
