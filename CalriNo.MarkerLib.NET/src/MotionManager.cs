/*
 * Hosts a WinForms panel for choosing a marker device, browsing the default motion configuration
 * as a tree, editing per-axis move settings in a property grid, and starting or stopping a move.
 * The parent form's Load event starts everything: it restores saved settings, builds the tree and
 * starts two foreground worker threads that wait on AutoResetEvents. The Go and Jog buttons signal
 * the motion thread, which makes a blocking native call. Progress comes back as native motion
 * messages, which go through ManageFormState and are marshalled to the UI thread. There they set
 * the enabled state of the buttons, the grid and the device combo, and update the axis node texts.
 * The fields selectedObject, executingNow and runtimeResponseCode are shared between the UI thread
 * and the motion thread, and closing the form is refused while executingNow is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;
using CalriNo.MarkerLib.NET.Properties;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// A single instance coordinates three threads: the UI thread, the motion worker, and whichever
    /// thread raises the LECLibrary events. Every control change from a non-UI thread goes through
    /// a BeginInvoke wrapper.
    /// </summary>
    public sealed class MotionManager : UserControl
    {
        /// <summary>
        /// Builds only the child controls. Library events are hooked in OnCreateControl, and the
        /// worker threads start from the parent form's Load handler.
        /// </summary>
        public MotionManager()
        {
            InitializeComponent();
        }

        /// <summary>
        /// MotionStatusData - Helper class to simplify stuffing various communication messages
        /// </summary>
        private sealed class MotionStatusData
        {
            public MotionStatusData()
            {
            }

            /// <summary>
            /// Takes one native motion message as a snapshot. It is built on the callback's thread
            /// and handed to the UI thread through ManageFormState, so the UI never reads the
            /// callback arguments directly.
            /// </summary>
            public MotionStatusData(string motionDeviceName, MotorAxes targetAxis, double xAxisPosition, double yAxisPosition,
                int xMotionStatus, int yMotionStatus, int xSwitchStatus, int ySwitchStatus, int xErrorCode, int yErrorCode,
                string xExtendedInfo, string yExtendedInfo)
            {
                this.motionDeviceName = motionDeviceName;
                this.targetAxis = targetAxis;

                this.xAxisPosition = xAxisPosition;
                this.yAxisPosition = yAxisPosition;
                this.xMotionStatus = xMotionStatus;
                this.yMotionStatus = yMotionStatus;
                this.xSwitchStatus = xSwitchStatus;
                this.ySwitchStatus = ySwitchStatus;
                this.xErrorCode = xErrorCode;
                this.yErrorCode = yErrorCode;
                this.xExtendedInfo = xExtendedInfo;
                this.yExtendedInfo = yExtendedInfo;
            }

            /// <summary>
            /// Overwrites every field of an existing instance, so currData stays one object for the
            /// whole life of the control. Only references are copied for the two string fields.
            /// </summary>
            internal void Copy(MotionStatusData data)
            {
                motionDeviceName = data.motionDeviceName;
                targetAxis = data.targetAxis;

                xAxisPosition = data.xAxisPosition;
                yAxisPosition = data.yAxisPosition;
                xMotionStatus = data.xMotionStatus;
                yMotionStatus = data.yMotionStatus;
                xSwitchStatus = data.xSwitchStatus;
                ySwitchStatus = data.ySwitchStatus;
                xErrorCode = data.xErrorCode;
                yErrorCode = data.yErrorCode;
                xExtendedInfo = data.xExtendedInfo;
                yExtendedInfo = data.yExtendedInfo;
            }

            /// <summary>
            /// The defaults mean a freshly built instance has non-null names. Until the first
            /// update arrives, currData searches the tree for an empty device name and finds
            /// nothing to change.
            /// </summary>
            internal string motionDeviceName = string.Empty;
            internal MotorAxes targetAxis;

            internal double xAxisPosition;
            internal double yAxisPosition;
            internal int xMotionStatus;
            internal int yMotionStatus;
            internal int xSwitchStatus;
            internal int ySwitchStatus;
            internal int xErrorCode;
            internal int yErrorCode;
            internal string xExtendedInfo = string.Empty;
            internal string yExtendedInfo = string.Empty;
        }

        /// <summary>
        /// AutoResetEvent releases one waiting thread per Set and then resets by itself. Several
        /// clicks while a move runs therefore leave at most one pending start.
        /// </summary>
        private AutoResetEvent startMotionEvent = new AutoResetEvent(false);
        private Thread startMotionThread;

        /// <summary>
        /// Signalled by the Stop button and by DestroyWorkerThreads. The abort thread only waits on
        /// it.
        /// </summary>
        private AutoResetEvent abortEvent = new AutoResetEvent(false);
        private Thread abortThread;

        /// <summary>
        /// deviceNodeList and axisNodeList are rebuilt together with the tree. errorNodeList tracks
        /// the error nodes inserted under motionConfigNode so that ClearErrorNodes can remove them
        /// later.
        /// </summary>
        private List<TreeNode> deviceNodeList = new List<TreeNode>();
        private List<TreeNode> axisNodeList = new List<TreeNode>();
        private List<TreeNode> errorNodeList = new List<TreeNode>();

        /// <summary>
        /// Root of the tree. Its Tag is the current MotionConfig, and synchronous error nodes are
        /// inserted under it.
        /// </summary>
        private TreeNode motionConfigNode;

        /// <summary>
        /// resourcesReleased makes ReleaseResources run once, even though both FormClosing and
        /// Dispose call it. Terminated is set once and read by both worker loops as their exit
        /// condition.
        /// </summary>
        private bool resourcesReleased = false;
        private bool Terminated = false;

        private BaseDetectedDevice currentMotionDevice;
        private MotionConfig currentMotionConfig;

        /// <summary>
        /// Holds the last runtime update, so that a change of display units can redraw the position
        /// text in the new units.
        /// </summary>
        private MotionStatusData currData = new MotionStatusData();
        /// <summary>
        /// This is the Tag of the tree node last pressed with the mouse: a MotionConfig, a
        /// BaseMotionDevice, a MotionMoveParameters, or null. The motion thread reads it when it
        /// starts a move.
        /// </summary>
        private object selectedObject = null;
        /// <summary>
        /// Set by the motion thread when a move begins. It is cleared by the ready, complete and
        /// error states, and while it is true, mouse selection, Refresh and form closing are
        /// ignored or refused.
        /// </summary>
        private bool executingNow = false;
        /// <summary>
        /// Written by the motion thread after ExecuteMotion returns. PostSynchronousErrorNode later
        /// reads it on the UI thread to label the error node.
        /// </summary>
        private LECResponse runtimeResponseCode = LECResponse.Success;

        private IContainer components = null;
        private ToolStrip toolStripMenu;
        private ToolStripButton toolStripButtonRefresh;
        private TreeView treeView;
        private PropertyGrid propertyGrid;
        private ImageList imageListSystem;
        private SplitContainer splitContainer;
        private Panel panelControls;
        private ToolStrip toolStrip;
        private ToolStripButton toolStripButtonGo;
        private ToolStripButton toolStripButtonStop;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel toolStripStatusLabelStatus;
        private ToolStripButton toolStripButtonJogMinus;
        private ToolStripButton toolStripButtonJogPlus;
        private ComboBox comboBoxDeviceList;

        // Create delegate for Invoke_InitializeTreeView, etc.
        private delegate void InitTreeViewHandler();

        // Create delegates for marshalling InvokeRequired
        private delegate void InvokeManageFormStateHandler(FormState state, MotionStatusData data);

        /// <summary>
        /// Each value stands for one set of enabled and disabled controls, applied by
        /// InvokeManageFormState. Native motion messages choose most of these values, while
        /// selection, Refresh and Stop choose the rest.
        /// </summary>
        private enum FormState
        {
            Idle,
            MotionReady,
            NoDevice,
            MotionStart,
            MotionInitializeConnections,
            MotionInitializeControllers,
            MotionExecuting,
            MotionStatusUpdate,
            MotionComplete,
            Aborting,
            SynchronousExecuteError,
            RuntimeExecuteError
        }

        /// <summary>
        /// Keys for the images that GetRootNodeImageIndex adds to the tree's image list when first
        /// needed.
        /// </summary>
        private enum NodeImageType
        {
            LEC,
            MotionConfig,
            AxisOnly,
            Error
        }

        /// <summary>
        /// Setting up here, rather than in the constructor, lets ParentForm be resolved. The handle
        /// has to exist before any BeginInvoke from a worker or callback thread can reach this
        /// control.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            if (!IsHandleCreated)
            {
                CreateHandle();
            }

            selectedObject = null;

            ManageLicenseControlledButtonsAndMenus();

            // Without a parent form, Load never fires, so Initialize, the tree and the worker
            // threads never start.
            if (this.ParentForm != null)
            {
                this.ParentForm.Load += new EventHandler(ParentForm_Load);
                this.ParentForm.FormClosing += new FormClosingEventHandler(ParentForm_FormClosing);
            }

            // These subscriptions are removed in ReleaseResources. Removing a freshly created
            // delegate works because delegates with the same target and method compare equal.
            LECLibrary.Instance.OnNativeMotionMessage += new LECLibrary.MotionEventNotification(LECLibrary_OnNativeMotionMessage);
            LECLibrary.Instance.OnDisplayUnitsChanged += new LECLibrary.DisplayUnitsEventHandler(LECLibrary_OnDisplayUnitsChanged);
            LECLibrary.Instance.OnOptionsChangeEvent += new LECLibrary.OptionsChangeNotification(LECLibrary_OnOptionsChangeEvent);
        }

        /// <summary>
        /// ReleaseResources runs first, so the worker threads are stopped and library events
        /// unhooked before the child controls are disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            ReleaseResources();

            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Idempotent through resourcesReleased. The first call from FormClosing or Dispose stops
        /// the threads and unsubscribes, and every later call does nothing.
        /// </summary>
        void ReleaseResources()
        {
            if (!resourcesReleased)
            {
                DestroyWorkerThreads();

                resourcesReleased = true;

                LECLibrary.Instance.OnNativeMotionMessage -= new LECLibrary.MotionEventNotification(LECLibrary_OnNativeMotionMessage);
                LECLibrary.Instance.OnDisplayUnitsChanged -= new LECLibrary.DisplayUnitsEventHandler(LECLibrary_OnDisplayUnitsChanged);
                LECLibrary.Instance.OnOptionsChangeEvent -= new LECLibrary.OptionsChangeNotification(LECLibrary_OnOptionsChangeEvent);
            }
        }

        /// <summary>
        /// Replaces the design-time button texts and tooltips with localized strings. It has an
        /// effect only when the host calls it.
        /// </summary>
        public void LocalizeStrings()
        {
            toolStripButtonGo.Text = LocStr.GetLocStr(LocStr.StrID.StartMotion);
            toolStripButtonStop.Text = LocStr.GetLocStr(LocStr.StrID.StopMotion);
            toolStripButtonRefresh.ToolTipText = LocStr.GetLocStr(LocStr.StrID.TT_Refresh);
            toolStripButtonJogMinus.ToolTipText = LocStr.GetLocStr(LocStr.StrID.TT_MotionJogMinus);
            toolStripButtonJogPlus.ToolTipText = LocStr.GetLocStr(LocStr.StrID.TT_MotionJogPlus);
            toolStripButtonGo.ToolTipText = LocStr.GetLocStr(LocStr.StrID.StartMotion);
            toolStripButtonStop.ToolTipText = LocStr.GetLocStr(LocStr.StrID.StopMotion);
        }

        /// <summary>
        /// Both threads are foreground threads, so the process keeps running until they leave their
        /// loops. DestroyWorkerThreads must therefore run before exit.
        /// </summary>
        void
        CreateWorkerThreads()
        {
            startMotionThread = new Thread(new ThreadStart(InitiateMotionSequenceThread));
            startMotionThread.IsBackground = false;
            startMotionThread.Name = "InitiateMotionSequenceThread";
            startMotionThread.Start();

            abortThread = new Thread(new ThreadStart(InitiateAbortSequenceThread));
            abortThread.IsBackground = false;
            abortThread.Name = "InitiateAbortSequenceThread";
            abortThread.Start();
        }

        /// <summary>
        /// Terminated has to be set before the events are signalled: each thread wakes from
        /// WaitOne, sees the flag and returns. Each Join waits at most one second.
        /// </summary>
        void
        DestroyWorkerThreads()
        {
            Terminated = true;
            startMotionEvent.Set();
            abortEvent.Set();

            if (startMotionThread != null)
            {
                // A thread that is blocked inside ExecuteMotion cannot see the flag, so this Join
                // can time out and leave that thread running.
                startMotionThread.Join(1000);
            }
            if (abortThread != null)
            {
                abortThread.Join(1000);
            }
        }

        void ManageLicenseControlledButtonsAndMenus()
        {
        }

        /// <summary>
        /// Returns without doing anything when there is no parent form or no handle yet, so state
        /// changes raised before the form exists are dropped.
        /// </summary>
        void
        ManageFormState(FormState state, MotionStatusData data)
        {
            if (this.ParentForm == null)
            {
                return;
            }

            if (!this.ParentForm.IsHandleCreated)
            {
                return;
            }


            // BeginInvoke posts the call and does not wait. States posted one after another are
            // handled on the UI thread in the order they were posted.
            if (this.ParentForm.InvokeRequired)
            {
                object[] objArray = new object[] { state, data };
                this.BeginInvoke(new InvokeManageFormStateHandler(InvokeManageFormState), objArray);
                return;
            }
            InvokeManageFormState(state, data);
        }

        /// <summary>
        /// Runs on the UI thread. Go and the Jog buttons are enabled only in MotionReady and
        /// MotionComplete, and Stop only in MotionExecuting and MotionStatusUpdate.
        /// </summary>
        void
        InvokeManageFormState(FormState state, MotionStatusData data)
        {
            switch (state)
            {
                case FormState.NoDevice:
                    toolStripStatusLabelStatus.Text = string.Empty;
                    comboBoxDeviceList.Enabled = true;
                    propertyGrid.Enabled = false;
                    toolStripButtonRefresh.Enabled = false;
                    toolStripButtonJogMinus.Enabled = false;
                    toolStripButtonJogPlus.Enabled = false;
                    toolStripButtonGo.Enabled = false;
                    toolStripButtonStop.Enabled = false;
                    break;

                case FormState.Idle:
                    toolStripStatusLabelStatus.Text = string.Empty;
                    comboBoxDeviceList.Enabled = true;
                    propertyGrid.Enabled = false;
                    toolStripButtonRefresh.Enabled = true;
                    toolStripButtonJogMinus.Enabled = false;
                    toolStripButtonJogPlus.Enabled = false;
                    toolStripButtonGo.Enabled = false;
                    toolStripButtonStop.Enabled = false;
                    break;

                // Both states re-enable editing and starting, and they clear executingNow, which
                // ends the lock on closing and on selection.
                case FormState.MotionReady:
                case FormState.MotionComplete:
                    toolStripStatusLabelStatus.Text = LocStr.GetLocStr(LocStr.StrID.Done);
                    comboBoxDeviceList.Enabled = true;
                    propertyGrid.Enabled = true;
                    toolStripButtonRefresh.Enabled = false;
                    toolStripButtonJogMinus.Enabled = true;
                    toolStripButtonJogPlus.Enabled = true;
                    toolStripButtonGo.Enabled = true;
                    toolStripButtonStop.Enabled = false;
                    executingNow = false;
                    break;

                case FormState.MotionStart:
                    toolStripStatusLabelStatus.Text = LocStr.GetLocStr(LocStr.StrID.MotionPreparing);
                    comboBoxDeviceList.Enabled = false;
                    propertyGrid.Enabled = false;
                    toolStripButtonRefresh.Enabled = false;
                    toolStripButtonJogMinus.Enabled = false;
                    toolStripButtonJogPlus.Enabled = false;
                    toolStripButtonGo.Enabled = false;
                    toolStripButtonStop.Enabled = false;

                    // Removes the error nodes left by an earlier failed start before a new run
                    // begins.
                    ClearErrorNodes();
                    break;

                case FormState.MotionInitializeConnections:
                    toolStripStatusLabelStatus.Text = LocStr.GetLocStr(LocStr.StrID.WaitingForDevice);
                    comboBoxDeviceList.Enabled = false;
                    propertyGrid.Enabled = false;
                    toolStripButtonRefresh.Enabled = false;
                    toolStripButtonJogMinus.Enabled = false;
                    toolStripButtonJogPlus.Enabled = false;
                    toolStripButtonGo.Enabled = false;
                    toolStripButtonStop.Enabled = false;
                    break;

                case FormState.MotionInitializeControllers:
                    toolStripStatusLabelStatus.Text = LocStr.GetLocStr(LocStr.StrID.MotionInitializing);
                    comboBoxDeviceList.Enabled = false;
                    propertyGrid.Enabled = false;
                    toolStripButtonRefresh.Enabled = false;
                    toolStripButtonJogMinus.Enabled = false;
                    toolStripButtonJogPlus.Enabled = false;
                    toolStripButtonGo.Enabled = false;
                    toolStripButtonStop.Enabled = false;
                    break;

                case FormState.MotionExecuting:
                    toolStripStatusLabelStatus.Text = LocStr.GetLocStr(LocStr.StrID.Executing);
                    comboBoxDeviceList.Enabled = false;
                    propertyGrid.Enabled = false;
                    toolStripButtonRefresh.Enabled = false;
                    toolStripButtonJogMinus.Enabled = false;
                    toolStripButtonJogPlus.Enabled = false;
                    toolStripButtonGo.Enabled = false;
                    toolStripButtonStop.Enabled = true;
                    break;

                // Leaves the status text as it is and only rewrites the position text of the
                // matching axis node with the values in data.
                case FormState.MotionStatusUpdate:
                    PopulateRuntimeData(data);
                    comboBoxDeviceList.Enabled = false;
                    propertyGrid.Enabled = false;
                    toolStripButtonRefresh.Enabled = false;
                    toolStripButtonJogMinus.Enabled = false;
                    toolStripButtonJogPlus.Enabled = false;
                    toolStripButtonGo.Enabled = false;
                    toolStripButtonStop.Enabled = true;
                    break;

                case FormState.Aborting:
                    toolStripStatusLabelStatus.Text = LocStr.GetLocStr(LocStr.StrID.Aborting);
                    comboBoxDeviceList.Enabled = false;
                    propertyGrid.Enabled = false;
                    toolStripButtonRefresh.Enabled = false;
                    toolStripButtonJogMinus.Enabled = false;
                    toolStripButtonJogPlus.Enabled = false;
                    toolStripButtonGo.Enabled = false;
                    toolStripButtonStop.Enabled = false;
                    break;

                // Reached when ExecuteMotion returns something other than Success. The error node
                // is labelled from runtimeResponseCode, which the motion thread set just before.
                case FormState.SynchronousExecuteError:
                    toolStripStatusLabelStatus.Text = LocStr.GetLocStr(LocStr.StrID.ExecuteError);
                    comboBoxDeviceList.Enabled = true;
                    propertyGrid.Enabled = true;
                    toolStripButtonRefresh.Enabled = true;
                    toolStripButtonJogMinus.Enabled = false;
                    toolStripButtonJogPlus.Enabled = false;
                    toolStripButtonGo.Enabled = true;
                    toolStripButtonStop.Enabled = false;
                    executingNow = false;

                    PostSynchronousErrorNode();
                    break;

                // The native error message passes null data here, so PopulateRuntimeData returns
                // at once and the axis text keeps the last position.
                case FormState.RuntimeExecuteError:
                    PopulateRuntimeData(data);
                    toolStripStatusLabelStatus.Text = LocStr.GetLocStr(LocStr.StrID.RuntimeExecuteError);
                    comboBoxDeviceList.Enabled = true;
                    propertyGrid.Enabled = true;
                    toolStripButtonRefresh.Enabled = true;
                    toolStripButtonJogMinus.Enabled = false;
                    toolStripButtonJogPlus.Enabled = false;
                    toolStripButtonGo.Enabled = true;
                    toolStripButtonStop.Enabled = false;
                    executingNow = false;
                    break;
            }

            // Save this for re-population when display units are changed
            if (data != null)
            {
                // Only non-null data replaces currData. Pure state changes keep the last position,
                // which is then used for unit redraws.
                currData.Copy(data);
                data = null;
            }

            // We have to switch the focus in order to prevent the tree view from expanding whenever you use the keyboard's
            // up and down keys to change the selected tree view item
            treeView.Focus();
        }

        /// <summary>
        /// Called once from the parent form's Load. The device combo starts with exactly one entry:
        /// the saved device's friendly name if it is still available, or the localized no-device
        /// text otherwise.
        /// </summary>
        void
        Initialize()
        {
            comboBoxDeviceList.Items.Clear();
            currentMotionDevice = null;

            splitContainer.SplitterDistance = Properties.Motion.Default.SplitterDistance;

            // A device that is still known but no longer available is treated the same as one that
            // is not found: currentMotionDevice stays null and Go will report an error.
            BaseDetectedDevice deviceFound = LECDetectionManager.Instance.FindDeviceByID(Properties.Motion.Default.DeviceID);

            if (deviceFound != null)
            {
                if (LECDetectionManager.Instance.DeviceAvailable(deviceFound))
                {
                    currentMotionDevice = deviceFound;
                    comboBoxDeviceList.Items.Add(deviceFound.FriendlyName);
                    comboBoxDeviceList.SelectedIndex = 0;
                    ManageFormState(FormState.Idle, null);
                }
                else
                {
                    comboBoxDeviceList.Items.Add(LocStr.GetLocStr(LocStr.StrID.NoDeviceFound));
                    comboBoxDeviceList.SelectedIndex = 0;
                    ManageFormState(FormState.NoDevice, null);
                }
            }
            else
            {
                comboBoxDeviceList.Items.Add(LocStr.GetLocStr(LocStr.StrID.NoDeviceFound));
                comboBoxDeviceList.SelectedIndex = 0;
                ManageFormState(FormState.NoDevice, null);
            }

            // If the tree is built synchronously, it ends by setting Idle, which replaces the Idle
            // or NoDevice state set above.
            OnInitializeTreeView();

            // Threads are started only after the tree and the device have been settled, so a start
            // signal can only come later, from a button click.
            CreateWorkerThreads();
        }

        /// <summary>
        /// The Jog move method shows the two jog buttons in place of Go. Every other move method
        /// shows Go alone. The visibility of Stop is never changed here.
        /// </summary>
        void
        ManageGoButtons(SingleAxisMoveMethod moveMethod)
        {
            if (moveMethod == SingleAxisMoveMethod.Jog)
            {
                toolStripButtonJogMinus.Visible = true;
                toolStripButtonJogPlus.Visible = true;
                toolStripButtonGo.Visible = false;
            }
            else
            {
                toolStripButtonJogMinus.Visible = false;
                toolStripButtonJogPlus.Visible = false;
                toolStripButtonGo.Visible = true;
            }
        }

        /// <summary>
        /// Converts a position in world units to display units, formats it and appends the unit
        /// suffix. The result is the part after the colon in an axis node's text.
        /// </summary>
        String
        FormatPositionString(double realWorldPos)
        {
            String str = UnitsConverter.FormatDimension(UnitsConverter.WorldToDisplay(realWorldPos));
            return str + LECLibrary.DisplayUnitsString;
        }

        /// <summary>
        /// The node has no Tag, so clicking it leaves the grid empty and sets the Idle state.
        /// motionConfigNode must already exist, which means the tree has to have been built.
        /// </summary>
        void
        PostSynchronousErrorNode()
        {
            TreeNode errorNode = new TreeNode(GetErrorString(runtimeResponseCode),
                GetRootNodeImageIndex(NodeImageType.Error),
                GetRootNodeImageIndex(NodeImageType.Error));

            errorNodeList.Add(errorNode);

            treeView.BeginUpdate();

            // Index 0 puts the error above the device nodes, under the configuration root.
            motionConfigNode.Nodes.Insert(0, errorNode);

            treeView.EndUpdate();
        }

        /// <summary>
        /// Each tracked node removes itself from the tree, and then the list is emptied, so
        /// repeated calls are harmless.
        /// </summary>
        void
        ClearErrorNodes()
        {
            treeView.BeginUpdate();

            foreach (TreeNode node in errorNodeList)
            {
                node.Remove();
            }

            treeView.EndUpdate();

            errorNodeList.Clear();
        }

        /// <summary>
        /// Three motion errors have localized texts. Any other response falls back to
        /// Convert.ToString of the enum, which gives its member name, or the number if the value
        /// has no name.
        /// </summary>
        String
        GetErrorString(LECResponse motionResponse)
        {
            switch (motionResponse)
            {
                case LECResponse.__ErrMotionHardLimitExceeded:
                    return LocStr.GetLocStr(LocStr.StrID.MotionErrHardLimitExceeded);
                case LECResponse.__ErrMotionTaskOverlap:
                    return LocStr.GetLocStr(LocStr.StrID.MotionErrOverlap);
                case LECResponse.__ErrMotionAxisNotLicensed:
                    return LocStr.GetLocStr(LocStr.StrID.MotionErrNotLicensed);
            }
            return System.Convert.ToString(motionResponse);
        }

        /// <summary>
        /// Every axis node gets its own object, filled from the same saved defaults. After a
        /// rebuild, every axis therefore starts with whatever was saved last, no matter which axis
        /// was edited.
        /// </summary>
        MotionMoveParameters
        GetNewMotionMoveParameters(BaseMotionDevice ownerDevice, MotorAxes targetAxis)
        {
            MotionMoveParameters moveParams = new MotionMoveParameters(ownerDevice, targetAxis)
            {
                axisMoveMethod = Properties.Motion.Default.AxisMoveMethod,

                // Circular motion params
                PartRadius = Properties.Motion.Default.PartRadius,
                moveLinear = Properties.Motion.Default.MoveLinear,

                IVelocity = Properties.Motion.Default.IVelocity,
                SVelocity = Properties.Motion.Default.SVelocity,

                AccelRamp = Properties.Motion.Default.AccelRamp,
                DecelRamp = Properties.Motion.Default.DecelRamp
            };

            return moveParams;
        }

        /// <summary>
        /// Writes one axis's edited values back to the shared defaults and saves them. This is the
        /// only way edits outlast a tree rebuild, because each rebuild creates fresh parameter
        /// objects.
        /// </summary>
        void
        SaveMotionMoveParameters(MotionMoveParameters mmp)
        {
            Properties.Motion.Default.AxisMoveMethod = mmp.axisMoveMethod;

            Properties.Motion.Default.PartRadius = mmp.PartRadius;
            Properties.Motion.Default.MoveLinear = mmp.moveLinear;


            Properties.Motion.Default.IVelocity = mmp.IVelocity;
            Properties.Motion.Default.SVelocity = mmp.SVelocity;

            Properties.Motion.Default.AccelRamp = mmp.AccelRamp;
            Properties.Motion.Default.DecelRamp = mmp.DecelRamp;

            Properties.Motion.Default.Save();
        }

        // Helper Functions

        void OnInitializeTreeView()
        {
            // Uses the same guard and marshalling pattern as ManageFormState. Before the form
            // handle exists, the rebuild request is dropped.
            if (this.ParentForm == null)
            {
                return;
            }

            if (!this.ParentForm.IsHandleCreated)
            {
                return;
            }

            if (this.ParentForm.InvokeRequired)
            {
                this.BeginInvoke(new InitTreeViewHandler(Invoke_InitializeTreeView));
                return;
            }

            Invoke_InitializeTreeView();
        }

        /// <summary>
        /// Rebuilds the whole tree from LECLibrary's default motion configuration. The root holds
        /// device nodes, and each device node holds an X axis node and, for an XY table only, a Y
        /// axis node. The Tags are, in that order, MotionConfig, BaseMotionDevice and
        /// MotionMoveParameters.
        /// </summary>
        void
        Invoke_InitializeTreeView()
        {
            treeView.BeginUpdate();

            // Clearing the nodes drops any error nodes and any runtime position texts, so the
            // lists and the selection are reset to match.
            selectedObject = null;
            treeView.Nodes.Clear();
            deviceNodeList.Clear();
            axisNodeList.Clear();

            errorNodeList.Clear();

            currentMotionConfig = LECLibrary.Instance.DefaultMotion;

            motionConfigNode = new TreeNode(currentMotionConfig.DisplayName,
                GetRootNodeImageIndex(NodeImageType.MotionConfig),
                GetRootNodeImageIndex(NodeImageType.MotionConfig));
            motionConfigNode.Tag = currentMotionConfig;
            treeView.Nodes.Add(motionConfigNode);

            TreeNode motionDeviceNode = null;
            TreeNode axisNodeX = null, axisNodeY = null;

            foreach (BaseMotionDevice motionDevice in currentMotionConfig.MotionDeviceColl)
            {
                motionDeviceNode = new TreeNode(motionDevice.ToString(),
                    GetRootNodeImageIndex(motionDevice.MotionType),
                    GetRootNodeImageIndex(motionDevice.MotionType));

                motionDeviceNode.Tag = motionDevice;
                motionConfigNode.Nodes.Add(motionDeviceNode);
                deviceNodeList.Add(motionDeviceNode);
                controlsutil.UpdateNodeFontStyle(treeView, motionDeviceNode, FontStyle.Regular, Color.Black);

                axisNodeX = new TreeNode("X (" + motionDevice.XAxisAddressName + ")",
                    GetRootNodeImageIndex(NodeImageType.AxisOnly),
                    GetRootNodeImageIndex(NodeImageType.AxisOnly));

                // The Tag carries the owner device and the axis, which the motion thread later
                // passes to ExecuteMotion.
                axisNodeX.Tag = GetNewMotionMoveParameters(motionDevice, MotorAxes.XAxis);

                motionDeviceNode.Nodes.Add(axisNodeX);
                axisNodeList.Add(axisNodeX);

                // Only an XY table gets a second axis node. Linear and rotary devices show X
                // alone.
                if (motionDevice.MotionType == DeviceMotorType.dmt_XYTable)
                {
                    axisNodeY = new TreeNode("Y (" + motionDevice.YAxisAddressName + ")",
                        GetRootNodeImageIndex(NodeImageType.AxisOnly),
                        GetRootNodeImageIndex(NodeImageType.AxisOnly));

                    axisNodeY.Tag = GetNewMotionMoveParameters(motionDevice, MotorAxes.YAxis);

                    motionDeviceNode.Nodes.Add(axisNodeY);
                    axisNodeList.Add(axisNodeY);
                }
            }

            treeView.ExpandAll();

            treeView.EndUpdate();

            // Ends every rebuild in Idle, with Go and Jog disabled, because the previous selection
            // object no longer exists.
            ManageFormState(FormState.Idle, null);
        }

        /// <summary>
        /// A null argument does nothing. If no axis node matches the device name and axis, or if
        /// the match has no device parent, nothing changes either.
        /// </summary>
        void
        PopulateRuntimeData(MotionStatusData data)
        {
            if (data == null)
            {
                return;
            }

            TreeNode foundNode = controlsutil.FindNodeByMotionDeviceAxis(treeView, data.motionDeviceName, data.targetAxis);

            if (foundNode != null)
            {
                if (foundNode.Parent.Tag is BaseMotionDevice)
                {
                    BaseMotionDevice dev = foundNode.Parent.Tag as BaseMotionDevice;
                    treeView.BeginUpdate();

                    if (foundNode != null)
                    {
                        // Only the position for the axis named in data is shown. An X update shows
                        // xAxisPosition as "X (address): value+units", and the Y position is
                        // ignored.
                        switch (data.targetAxis)
                        {
                            case MotorAxes.XAxis:
                                foundNode.Text = "X (" + dev.XAxisAddressName + "): " + FormatPositionString(data.xAxisPosition);
                                break;

                            case MotorAxes.YAxis:
                                foundNode.Text = "Y (" + dev.YAxisAddressName + "): " + FormatPositionString(data.yAxisPosition);
                                break;
                        }
                    }

                    treeView.EndUpdate();
                }
            }
        }


        /// <summary>
        /// The image list is filled lazily. The first call for a key adds the image to
        /// imageListSystem, which is the tree's ImageList, and later calls find it by key. An
        /// unhandled value returns -1.
        /// </summary>
        int
        GetRootNodeImageIndex(NodeImageType imageType)
        {
            switch (imageType)
            {
                case NodeImageType.LEC:
                    if (treeView.ImageList.Images.IndexOfKey("lec") == -1)
                    {
                        imageListSystem.Images.Add("lec", Properties.Resources.lecdevice);
                    }
                    return treeView.ImageList.Images.IndexOfKey("lec");
                case NodeImageType.MotionConfig:
                    if (treeView.ImageList.Images.IndexOfKey("motionconfig") == -1)
                    {
                        imageListSystem.Images.Add("motionconfig", Properties.Resources.motion);
                    }
                    return treeView.ImageList.Images.IndexOfKey("motionconfig");
                case NodeImageType.AxisOnly:
                    if (treeView.ImageList.Images.IndexOfKey("axisonly") == -1)
                    {
                        imageListSystem.Images.Add("axisonly", Properties.Resources.motionaxis);
                    }
                    return treeView.ImageList.Images.IndexOfKey("axisonly");
                case NodeImageType.Error:
                    if (treeView.ImageList.Images.IndexOfKey("error") == -1)
                    {
                        imageListSystem.Images.Add("error", Properties.Resources.error);
                    }
                    return treeView.ImageList.Images.IndexOfKey("error");
            }
            return -1;
        }

        /// <summary>
        /// Chooses a device node's image from its motor type, adding the image on first use in the
        /// same way. Other motor types return -1.
        /// </summary>
        int
        GetRootNodeImageIndex(DeviceMotorType motorType)
        {
            switch (motorType)
            {
                case DeviceMotorType.dmt_LinearMotion:
                    if (treeView.ImageList.Images.IndexOfKey("linearmotion") == -1)
                    {
                        imageListSystem.Images.Add("linearmotion", Properties.Resources.linearmotionobj);
                    }
                    return treeView.ImageList.Images.IndexOfKey("linearmotion");

                case DeviceMotorType.dmt_RotaryMotion:
                    if (treeView.ImageList.Images.IndexOfKey("rotarymotion") == -1)
                    {
                        imageListSystem.Images.Add("rotarymotion", Properties.Resources.rotarymotionobj);
                    }
                    return treeView.ImageList.Images.IndexOfKey("rotarymotion");

                case DeviceMotorType.dmt_XYTable:
                    if (treeView.ImageList.Images.IndexOfKey("xytable") == -1)
                    {
                        imageListSystem.Images.Add("xytable", Properties.Resources.xymotionobj);
                    }
                    return treeView.ImageList.Images.IndexOfKey("xytable");
            }
            return -1;
        }

        /// <summary>
        /// Called after a mouse release. A click on empty space leaves selectedObject null and
        /// returns here, so the grid and the state stay as they were.
        /// </summary>
        void
        ChangeSelection()
        {
            if (selectedObject == null)
            {
                return;
            }

            treeView.BeginUpdate();

            // Reset the Bold on each of the parent node.

            controlsutil.SetNodesToStyleByTag(treeView, new List<Object>(new object[] { selectedObject }),
                FontStyle.Bold, FontStyle.Regular, Color.Blue, Color.Black);

            treeView.EndUpdate();

            // Only an axis node can be edited and started. Its parameters go into the grid, the Go
            // or Jog buttons are matched to its move method, and MotionReady enables them.
            if (selectedObject is MotionMoveParameters)
            {
                LECLibrary.Instance.PropertyInspectorBrowseObjects(this, null);
                propertyGrid.SelectedObject = selectedObject;
                (selectedObject as MotionMoveParameters).ManageBrowsableProps();
                ManageGoButtons((selectedObject as MotionMoveParameters).axisMoveMethod);
                ManageFormState(FormState.MotionReady, null);
            }
            else
            {
                propertyGrid.SelectedObject = null;
                ManageFormState(FormState.Idle, null);
            }
        }

        void
        InitiateMotionSequenceThread()
        {
            while (!Terminated)
            {
                // Blocks until Go, Jog or shutdown signals the event. One signal releases one pass
                // of the loop.
                startMotionEvent.WaitOne();

                // A shutdown signal also wakes this wait, so the flag is checked again before any
                // motion is attempted.
                if (Terminated)
                {
                    return;
                }

                // Set before the blocking call, so that closing the form and clicking the tree are
                // refused while the device moves.
                executingNow = true;

                // Go checked that this was a MotionMoveParameters before signalling. It is read
                // again here, on this thread, when the move begins.
                MotionMoveParameters moveParams = selectedObject as MotionMoveParameters;

                // ExecuteMotion will hang here until finished.
                runtimeResponseCode = MarkerLibPInvoke.ExecuteMotion(currentMotionDevice.DeviceID,
                    moveParams.ownerDevice.Name, moveParams.targetAxis, moveParams.ToBytes());

                // On Success the UI is not changed here. The native motion messages drive it, and
                // MotionMoveComplete or MotionMoveError clears executingNow.
                if (runtimeResponseCode != LECResponse.Success)
                {
                    executingNow = false;
                    ManageFormState(FormState.SynchronousExecuteError, null);
                }
            }
        }

        /// <summary>
        /// Waits on abortEvent. Each time it wakes, it leaves if Terminated is set and otherwise
        /// waits again.
        /// </summary>
        void
        InitiateAbortSequenceThread()
        {
            while (!Terminated)
            {
                abortEvent.WaitOne();

                if (Terminated)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Parent form Load is the single trigger that builds the control's state and starts its
        /// threads.
        /// </summary>
        void
        ParentForm_Load(object sender, EventArgs e)
        {
            Initialize();
        }

        void
        ParentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelling keeps the form open while a move runs, so the threads and subscriptions
            // are not torn down in the middle of a motion.
            if (executingNow)
            {
                e.Cancel = true;
                return;
            }

            ReleaseResources();
        }

        /// <summary>
        /// Runs on whatever thread the library raises the event from. Each motion event is turned
        /// into a FormState, and only MotionMoveUpdate also carries position data.
        /// </summary>
        void
        LECLibrary_OnNativeMotionMessage(string motionDeviceName, MotorAxes targetAxis, LECMotionEvents motionEvent,
            double xAxisPosition, double yAxisPosition, int xMotionStatus, int yMotionStatus, int xSwitchStatus,
            int ySwitchStatus, int xErrorCode, int yErrorCode, string xExtendedInfo, string yExtendedInfo)
        {
            MotionStatusData data;

            switch (motionEvent)
            {
                case LECMotionEvents.MotionConnection:
                    ManageFormState(FormState.MotionInitializeConnections, null);
                    break;

                case LECMotionEvents.MotionInitialize:
                    ManageFormState(FormState.MotionInitializeControllers, null);
                    break;

                case LECMotionEvents.MotionMoveStart:
                    ManageFormState(FormState.MotionExecuting, null);
                    break;

                // Every position update allocates a new snapshot, so the queued UI call never sees
                // arguments that a later callback has overwritten.
                case LECMotionEvents.MotionMoveUpdate:
                    data = new MotionStatusData(motionDeviceName, targetAxis, xAxisPosition, yAxisPosition,
                        xMotionStatus, yMotionStatus, xSwitchStatus, ySwitchStatus, xErrorCode, yErrorCode,
                        xExtendedInfo, yExtendedInfo);

                    ManageFormState(FormState.MotionStatusUpdate, data);
                    break;

                case LECMotionEvents.MotionMoveComplete:
                    ManageFormState(FormState.MotionComplete, null);
                    break;

                case LECMotionEvents.MotionMoveError:
                    ManageFormState(FormState.RuntimeExecuteError, null);
                    break;
            }
        }

        /// <summary>
        /// Marshals the change to the UI thread with the same guard pattern. Before the form handle
        /// exists, the change is ignored.
        /// </summary>
        void
        LECLibrary_OnDisplayUnitsChanged(object sender)
        {
            if (this.ParentForm == null)
            {
                return;
            }

            if (!this.ParentForm.IsHandleCreated)
            {
                return;
            }

            if (this.ParentForm.InvokeRequired)
            {
                object[] objArray = new object[] { sender };
                this.BeginInvoke(new LECLibrary.DisplayUnitsEventHandler(Invoke_OnDisplayUnitsChanged), objArray);
                return;
            }
            Invoke_OnDisplayUnitsChanged(sender);
        }

        /// <summary>
        /// Refreshes the grid's visible properties for the selected axis, then redraws the last
        /// stored position in the new units from currData.
        /// </summary>
        void
        Invoke_OnDisplayUnitsChanged(object sender)
        {
            if (selectedObject is MotionMoveParameters)
            {
                (selectedObject as MotionMoveParameters).ManageBrowsableProps();
            }

            PopulateRuntimeData(currData);
        }

        void
        LECLibrary_OnOptionsChangeEvent(object sender, LECOptionEventArgs e)
        {
            // Option changes that this control raised itself are ignored. Of the others, only a
            // change of default motion system rebuilds the tree.
            if (sender == this)
            {
                return;
            }

            switch (e.type)
            {
                case LECOptionsType.DefaultMotionSystem:
                    OnInitializeTreeView();
                    break;
            }
        }

        /// <summary>
        /// Refused while a move runs, because a rebuild would throw away the nodes the runtime
        /// updates are written to.
        /// </summary>
        void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            if (executingNow)
            {
                return;
            }
            OnInitializeTreeView();
        }

        /// <summary>
        /// Replaces the one display string with the live list of detected device objects, so any
        /// choice made in the list is a BaseDetectedDevice.
        /// </summary>
        void comboBoxDeviceList_DropDown(object sender, EventArgs e)
        {
            controlsutil.UpdateFontStyle(comboBoxDeviceList, FontStyle.Regular);
            comboBoxDeviceList.Items.Clear();

            BaseDetectedDevice[] deviceListArray = LECDetectionManager.Instance.DeviceListArray;

            foreach (BaseDetectedDevice dev in deviceListArray)
            {
                comboBoxDeviceList.Items.Add(dev);
            }
        }

        /// <summary>
        /// Clearing the items in DropDown resets the selection. Closing without a choice therefore
        /// leaves SelectedItem null, which takes the no-device path and sets currentMotionDevice to
        /// null.
        /// </summary>
        void comboBoxDeviceList_DropDownClosed(object sender, EventArgs e)
        {
            controlsutil.UpdateFontStyle(comboBoxDeviceList,FontStyle.Bold);

            if (comboBoxDeviceList.SelectedItem == null)
            {
                currentMotionDevice = null;
                comboBoxDeviceList.Items.Clear();
                comboBoxDeviceList.Items.Add(LocStr.GetLocStr(LocStr.StrID.NoDeviceFound));
                comboBoxDeviceList.SelectedIndex = 0;
            }
            else
            {
                // A chosen device is saved to settings and the list collapses back to its friendly
                // name, so Initialize can restore it next time.
                if (comboBoxDeviceList.SelectedItem is BaseDetectedDevice)
                {
                    currentMotionDevice = comboBoxDeviceList.SelectedItem as BaseDetectedDevice;
                    Properties.Motion.Default.DeviceID = currentMotionDevice.DeviceID;
                    Properties.Motion.Default.DeviceName = currentMotionDevice.FriendlyName;
                    Properties.Motion.Default.Save();

                    comboBoxDeviceList.Items.Clear();
                    comboBoxDeviceList.Items.Add(currentMotionDevice.FriendlyName);
                    comboBoxDeviceList.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Every native selection is cancelled. The selection is tracked only through
        /// selectedObject and the bold styling applied in ChangeSelection.
        /// </summary>
        void treeView_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            e.Cancel = true;
        }

        void treeView_MouseDown(object sender, MouseEventArgs e)
        {
            if (executingNow)
            {
                return;
            }

            // Reset first, so a press on empty space clears the selection instead of keeping the
            // previous node.
            selectedObject = null;

            TreeNode node = treeView.GetNodeAt(e.Location);

            if (node == null)
            {
                return;
            }

            selectedObject = node.Tag;
        }

        /// <summary>
        /// The mouse press chooses the object and the release applies it. Both are ignored while
        /// executingNow is set.
        /// </summary>
        void treeView_MouseUp(object sender, MouseEventArgs e)
        {
            if (executingNow)
            {
                return;
            }

            ChangeSelection();
        }

        /// <summary>
        /// Jog minus, Jog plus and Go are all wired to this handler, and each of them starts the
        /// same move with the selected parameters.
        /// </summary>
        void toolStripButtonGo_Click(object sender, EventArgs e)
        {
            if (currentMotionDevice == null)
            {
                taskdialog.Show(this.Handle, LocStr.GetLocStr(LocStr.StrID.GenericError),
                    LocStr.GetLocStr(LocStr.StrID.SelectMotionDevice),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (!(selectedObject is MotionMoveParameters))
            {
                taskdialog.Show(this.Handle, LocStr.GetLocStr(LocStr.StrID.GenericError),
                    LocStr.GetLocStr(LocStr.StrID.SelectMotionDevice),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Disabled at once on the UI thread, so a second click cannot queue another start
            // before the native messages update the state.
            toolStripButtonJogMinus.Enabled = false;
            toolStripButtonJogPlus.Enabled = false;
            toolStripButtonGo.Enabled = false;
            startMotionEvent.Set();
        }

        void toolStripButtonStop_Click(object sender, EventArgs e)
        {
            if (currentMotionDevice == null)
            {
                taskdialog.Show(this.Handle, LocStr.GetLocStr(LocStr.StrID.GenericError),
                    LocStr.GetLocStr(LocStr.StrID.SelectMotionDevice),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (!(selectedObject is MotionMoveParameters))
            {
                taskdialog.Show(this.Handle, LocStr.GetLocStr(LocStr.StrID.GenericError),
                    LocStr.GetLocStr(LocStr.StrID.SelectMotionDevice),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            toolStripButtonStop.Enabled = false;

            // Sets the Aborting state before signalling, so Stop, Go and Jog are already disabled
            // when the abort thread wakes.
            ManageFormState(FormState.Aborting, null);
            abortEvent.Set();
        }

        /// <summary>
        /// An edit can change the move method, so the visible properties and the Go or Jog buttons
        /// are re-evaluated before the values are saved as the new defaults.
        /// </summary>
        void propertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            MotionMoveParameters mmp = null;

            if (selectedObject is MotionMoveParameters)
            {
                mmp = selectedObject as MotionMoveParameters;
                mmp.ManageBrowsableProps();
                ManageGoButtons(mmp.axisMoveMethod);

                SaveMotionMoveParameters(mmp);
            }
        }

        /// <summary>
        /// Saves on every move of the splitter. Initialize applies the saved distance on the next
        /// load.
        /// </summary>
        void splitContainer_SplitterMoved(object sender, SplitterEventArgs e)
        {
            Properties.Motion.Default.SplitterDistance = splitContainer.SplitterDistance;
            Properties.Motion.Default.Save();
        }

        #region Component Designer generated code

        /// <summary>
        /// Lays out a top toolbar with Refresh, then a horizontal split with the tree above and the
        /// grid, device combo, button panel and status strip below. The run buttons start disabled
        /// and Go starts hidden. ManageGoButtons and InvokeManageFormState decide their later
        /// visibility and enabled state.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolStripMenu = new ToolStrip();
            this.toolStripButtonRefresh = new ToolStripButton();
            this.treeView = new TreeView();
            this.imageListSystem = new ImageList(this.components);
            this.propertyGrid = new PropertyGrid();
            this.splitContainer = new SplitContainer();
            this.comboBoxDeviceList = new ComboBox();
            this.panelControls = new Panel();
            this.toolStrip = new ToolStrip();
            this.toolStripButtonJogMinus = new ToolStripButton();
            this.toolStripButtonJogPlus = new ToolStripButton();
            this.toolStripButtonGo = new ToolStripButton();
            this.toolStripButtonStop = new ToolStripButton();
            this.statusStrip = new StatusStrip();
            this.toolStripStatusLabelStatus = new ToolStripStatusLabel();
            this.toolStripMenu.SuspendLayout();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.panelControls.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            //
            // toolStripMenu
            //
            this.toolStripMenu.Items.AddRange(new ToolStripItem[] {
                this.toolStripButtonRefresh});
            this.toolStripMenu.Location = new Point(0, 0);
            this.toolStripMenu.Name = "toolStripMenu";
            this.toolStripMenu.Size = new Size(212, 25);
            this.toolStripMenu.TabIndex = 5;
            this.toolStripMenu.Text = "toolStrip1";
            //
            // toolStripButtonRefresh
            //
            this.toolStripButtonRefresh.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRefresh.Image = Properties.Resources.refresh;
            this.toolStripButtonRefresh.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripButtonRefresh.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonRefresh.Name = "toolStripButtonRefresh";
            this.toolStripButtonRefresh.Size = new Size(23, 22);
            this.toolStripButtonRefresh.Click += new EventHandler(this.toolStripButtonRefresh_Click);
            //
            // treeView
            //
            this.treeView.BorderStyle = BorderStyle.None;
            this.treeView.Dock = DockStyle.Fill;
            this.treeView.ImageIndex = 0;
            this.treeView.ImageList = this.imageListSystem;
            this.treeView.Location = new Point(0, 0);
            this.treeView.Name = "treeView";
            this.treeView.SelectedImageIndex = 0;
            this.treeView.Size = new Size(212, 168);
            this.treeView.TabIndex = 7;
            this.treeView.MouseUp += new MouseEventHandler(this.treeView_MouseUp);
            this.treeView.MouseDown += new MouseEventHandler(this.treeView_MouseDown);
            this.treeView.BeforeSelect += new TreeViewCancelEventHandler(this.treeView_BeforeSelect);
            //
            // imageListSystem
            //
            this.imageListSystem.ColorDepth = ColorDepth.Depth24Bit;
            this.imageListSystem.ImageSize = new Size(16, 16);
            this.imageListSystem.TransparentColor = Color.Magenta;
            //
            // propertyGrid
            //
            this.propertyGrid.Dock = DockStyle.Fill;
            this.propertyGrid.HelpVisible = false;
            this.propertyGrid.LineColor = SystemColors.ControlLight;
            this.propertyGrid.Location = new Point(0, 0);
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.PropertySort = PropertySort.Categorized;
            this.propertyGrid.Size = new Size(212, 182);
            this.propertyGrid.TabIndex = 9;
            this.propertyGrid.ToolbarVisible = false;
            this.propertyGrid.PropertyValueChanged += new PropertyValueChangedEventHandler(this.propertyGrid_PropertyValueChanged);
            //
            // splitContainer
            //
            this.splitContainer.Dock = DockStyle.Fill;
            this.splitContainer.Location = new Point(0, 25);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = Orientation.Horizontal;
            //
            // splitContainer.Panel1
            //
            this.splitContainer.Panel1.Controls.Add(this.treeView);
            //
            // splitContainer.Panel2
            //
            this.splitContainer.Panel2.Controls.Add(this.propertyGrid);
            this.splitContainer.Panel2.Controls.Add(this.comboBoxDeviceList);
            this.splitContainer.Panel2.Controls.Add(this.panelControls);
            this.splitContainer.Panel2.Controls.Add(this.statusStrip);
            this.splitContainer.Size = new Size(212, 432);
            this.splitContainer.SplitterDistance = 168;
            this.splitContainer.TabIndex = 12;
            this.splitContainer.SplitterMoved += new SplitterEventHandler(this.splitContainer_SplitterMoved);
            //
            // comboBoxDeviceList
            //
            this.comboBoxDeviceList.Dock = DockStyle.Bottom;
            this.comboBoxDeviceList.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxDeviceList.FlatStyle = FlatStyle.Popup;
            this.comboBoxDeviceList.FormattingEnabled = true;
            this.comboBoxDeviceList.Location = new Point(0, 182);
            this.comboBoxDeviceList.Name = "comboBoxDeviceList";
            this.comboBoxDeviceList.Size = new Size(212, 21);
            this.comboBoxDeviceList.TabIndex = 12;
            this.comboBoxDeviceList.DropDownClosed += new EventHandler(this.comboBoxDeviceList_DropDownClosed);
            this.comboBoxDeviceList.DropDown += new EventHandler(this.comboBoxDeviceList_DropDown);
            //
            // panelControls
            //
            this.panelControls.Controls.Add(this.toolStrip);
            this.panelControls.Dock = DockStyle.Bottom;
            this.panelControls.Location = new Point(0, 203);
            this.panelControls.Name = "panelControls";
            this.panelControls.Size = new Size(212, 35);
            this.panelControls.TabIndex = 10;
            //
            // toolStrip
            //
            this.toolStrip.AutoSize = false;
            this.toolStrip.BackColor = SystemColors.Control;
            this.toolStrip.Dock = DockStyle.Fill;
            this.toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip.ImageScalingSize = new Size(100, 50);
            this.toolStrip.Items.AddRange(new ToolStripItem[] {
                this.toolStripButtonJogMinus,
                this.toolStripButtonJogPlus,
                this.toolStripButtonGo,
                this.toolStripButtonStop});
            this.toolStrip.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolStrip.Location = new Point(0, 0);
            this.toolStrip.Margin = new Padding(5);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Padding = new Padding(5);
            this.toolStrip.Size = new Size(212, 35);
            this.toolStrip.TabIndex = 0;
            this.toolStrip.Text = "toolStrip1";
            //
            // toolStripButtonJogMinus
            //
            this.toolStripButtonJogMinus.AutoSize = false;
            this.toolStripButtonJogMinus.BackColor = SystemColors.Control;
            this.toolStripButtonJogMinus.BackgroundImageLayout = ImageLayout.None;
            this.toolStripButtonJogMinus.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonJogMinus.Enabled = false;
            this.toolStripButtonJogMinus.Image = Properties.Resources.go2;
            this.toolStripButtonJogMinus.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripButtonJogMinus.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonJogMinus.Name = "toolStripButtonJogMinus";
            this.toolStripButtonJogMinus.Size = new Size(32, 32);
            this.toolStripButtonJogMinus.Text = "   GO";
            this.toolStripButtonJogMinus.ToolTipText = "Jog -";
            this.toolStripButtonJogMinus.Click += new EventHandler(this.toolStripButtonGo_Click);
            //
            // toolStripButtonJogPlus
            //
            this.toolStripButtonJogPlus.AutoSize = false;
            this.toolStripButtonJogPlus.BackColor = SystemColors.Control;
            this.toolStripButtonJogPlus.BackgroundImageLayout = ImageLayout.None;
            this.toolStripButtonJogPlus.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonJogPlus.Enabled = false;
            this.toolStripButtonJogPlus.Image = Properties.Resources.go;
            this.toolStripButtonJogPlus.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripButtonJogPlus.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonJogPlus.Name = "toolStripButtonJogPlus";
            this.toolStripButtonJogPlus.Size = new Size(32, 32);
            this.toolStripButtonJogPlus.Text = "   GO";
            this.toolStripButtonJogPlus.ToolTipText = "Jog -";
            this.toolStripButtonJogPlus.Click += new EventHandler(this.toolStripButtonGo_Click);
            //
            // toolStripButtonGo
            //
            this.toolStripButtonGo.AutoSize = false;
            this.toolStripButtonGo.BackColor = SystemColors.Control;
            this.toolStripButtonGo.BackgroundImageLayout = ImageLayout.None;
            this.toolStripButtonGo.Enabled = false;
            this.toolStripButtonGo.Image = Properties.Resources.go;
            this.toolStripButtonGo.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripButtonGo.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonGo.Name = "toolStripButtonGo";
            this.toolStripButtonGo.Size = new Size(100, 32);
            this.toolStripButtonGo.Text = "   GO";
            this.toolStripButtonGo.Visible = false;
            this.toolStripButtonGo.Click += new EventHandler(this.toolStripButtonGo_Click);
            //
            // toolStripButtonStop
            //
            this.toolStripButtonStop.AutoSize = false;
            this.toolStripButtonStop.Enabled = false;
            this.toolStripButtonStop.Image = Properties.Resources.stop;
            this.toolStripButtonStop.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripButtonStop.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonStop.Name = "toolStripButtonStop";
            this.toolStripButtonStop.Size = new Size(100, 32);
            this.toolStripButtonStop.Text = "   STOP";
            this.toolStripButtonStop.Click += new EventHandler(this.toolStripButtonStop_Click);
            //
            // statusStrip
            //
            this.statusStrip.Items.AddRange(new ToolStripItem[] {
                this.toolStripStatusLabelStatus});
            this.statusStrip.Location = new Point(0, 238);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new Size(212, 22);
            this.statusStrip.TabIndex = 11;
            this.statusStrip.Text = "statusStrip1";
            //
            // toolStripStatusLabelStatus
            //
            this.toolStripStatusLabelStatus.Name = "toolStripStatusLabelStatus";
            this.toolStripStatusLabelStatus.Size = new Size(48, 17);
            this.toolStripStatusLabelStatus.Text = "Ready...";
            //
            // MotionManager
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.toolStripMenu);
            this.Name = "MotionManager";
            this.Size = new Size(212, 457);
            this.toolStripMenu.ResumeLayout(false);
            this.toolStripMenu.PerformLayout();
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.Panel2.PerformLayout();
            this.splitContainer.ResumeLayout(false);
            this.panelControls.ResumeLayout(false);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
