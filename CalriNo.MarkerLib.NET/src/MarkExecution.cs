/*
 * Runs a loaded job on a chosen marking device, either as a preview the operator can nudge with
 * move buttons or arrow keys, or as a real mark run, and shows progress, timing and engine
 * prompts. Click handlers on the UI thread only check the device, job path, bounds and
 * configuration, then set an event that wakes one of six worker threads, which make the long
 * engine calls. The engine and the device report back through two library callbacks, and these
 * turn each event into a FormState value. ManageFormState marshals that value to the UI thread,
 * where one switch sets button enablement, status text and the progress bar for that state. The
 * parent must assign JobContainerControl before its form loads, because the Load handler runs
 * Initialize, which picks the device, computes time estimates and starts the workers. Engine
 * prompts block the engine's callback thread on userInteractionCompleteEvent until a button press
 * on the UI thread answers them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Media;
using System.Windows.Forms;

using CalriNo;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;
using CalriNo.MarkerLib.NET.Properties;

namespace CalriNo.MarkerLib.NET
{
   /// <summary>
   /// Sealed control hosted on a parent form. It hooks the parent's Load, key and closing events in
   /// OnCreateControl, so it must already be placed on a form when its control is created, or
   /// Initialize never runs.
   /// </summary>
   public sealed class MarkExecution : UserControl
   {
      #region Enumerations

      /// <summary>
      /// Three dialog modes, each with an alias of the same numeric value, so Preview equals
      /// PreviewMark, MarkWindow equals QuickMark and MarkRun equals Run. The mode picks which
      /// panel is in front, which button takes focus by default, and whether an abort calls
      /// AbortPreview or AbortJob.
      /// </summary>
      public enum MarkDialogType
      {
         PreviewMark,
         Preview = PreviewMark,
         QuickMark,
         MarkWindow = QuickMark,
         Run,
         MarkRun = Run
      }

      /// <summary>
      /// Chooses whether a preview, and the later step that applies its moves, covers only the
      /// job's selected objects or every object in the job's list.
      /// </summary>
      public enum PreviewObjects
      {
         Selected,
         All
      }

      enum ButtonSize
      {
         Small,
         Medium,
         Large,
         XL,
         XXL,
         Jumbo
      }

      /// <summary>
      /// Copied from the Repeat checkbox into displayMode when a run starts. The EndJob handler
      /// reads it to decide between ending the run and counting another cycle.
      /// </summary>
      enum RepeatState
      {
         None,
         RepeatEnabled
      }

      /// <summary>
      /// States passed to ManageFormState. The trailing numbers are the implicit enum values
      /// counted up from Default at 0, so inserting a member shifts every value after it.
      /// </summary>
      internal enum FormState               //Length 46
      {
         Default,                             //0
         Form_NoDevice,                       //1
         Form_NoJob,                          //2
         Form_NoJobPath,                      //3
         Form_NoExecutableObjects,            //4
         Form_ObjectOutOfBounds,              //5
         Form_Idle,                           //6
         //Intermediate States           
         JobEngine_DeviceConnecting,          //7
         JobEngine_LaserUploading,            //8
         JobEngine_LensUploading,             //9
         JobEngine_SurfaceContourBuilding,    //10
         JobEngine_SurfaceContourUploading,   //11
         JobEngine_InitializingMotionConnections, //12
         JobEngine_InitializingMotionControllers, //13
         Form_ConfigUploadCanceled,           //14
         Form_ConfigUploadComplete,           //15
         //Manual Movement State
         Form_PreviewMoving,                  //16
         Form_PreviewMovingComplete,          //17
         Form_PreviewTransformsApplied,       //18
         JobEngine_PreviewBuilding,           //19
         JobEngine_PreviewExecuting,          //20
         //Execute States           
         Device_WaitingIO,                    //21
         Device_WaitingIOComplete,            //22
         Form_ExecuteStarted,                 //23
         Device_Executing,                    //24
         Device_ExecuteRepeat,                //25
         Device_ExecuteComplete,              //26
         Form_ExecuteError,                   //27
         JobEngine_BuildingObject,            //28
         Device_BeginObjectSent,              //29
         Device_EndObjectSent,                //30
         //Special States
         JobEngine_UIStringRequest,           //31
         JobEngine_UIMessageRequest,          //32
         JobEngine_UIMessageCustomRequest,    //33
         JobEngine_UITextMergeStartRequest,   //34
         Form_MarkTimesInvalid,               //35
         Form_Aborting,                       //36
         Form_SetDialogMode,                  //37
         //Device States
         JobEngine_RuntimeError,              //38
         JobEngine_JobAbort,                  //39
         Device_ErrorEvent,                   //40
         Device_AbortComplete,                //41
         Device_InterlockAssert,              //42
         Device_InterlockDeassert,            //43
         Device_ConnectionLost,               //44
         Device_GeneralError                  //45
      }

      #endregion //Enumerations

      #region Variables

      /// <summary>
      /// One thread for each kind of background work. Each loops on WaitOne of its matching event
      /// below, so work requested from the UI thread runs off it. All are created in
      /// CreateWorkerThreads and stopped by DestroyWorkerThreads.
      /// </summary>
      Thread buttonRepeatThread = null;
      Thread startPreviewThread = null;
      Thread startMarkThread = null;
      Thread startTimerThread = null;
      Thread abortThread = null;
      Thread transformPreviewThread = null;
      /// <summary>
      /// Manual-reset events stay signalled until reset. userInteractionCompleteEvent releases the
      /// engine thread blocked in a prompt. waitingForPreviewRepeatEvent is set while the move loop
      /// is idle. movePreviewRepeatEvent stays set while a move button is held, so the move loop
      /// keeps running.
      /// </summary>
      ManualResetEvent userInteractionCompleteEvent = new ManualResetEvent(false);
      ManualResetEvent waitingForPreviewRepeatEvent = new ManualResetEvent(false);
      ManualResetEvent movePreviewRepeatEvent = new ManualResetEvent(false);
      /// <summary>
      /// Auto-reset events release one WaitOne of their worker and then clear themselves, so each
      /// Set is used up by a single pass. Two Sets made before the worker waits again count as one
      /// request.
      /// </summary>
      AutoResetEvent startPreviewEvent = new AutoResetEvent(false);
      AutoResetEvent startMarkEvent = new AutoResetEvent(false);
      AutoResetEvent startTimerEvent = new AutoResetEvent(false);
      AutoResetEvent abortEvent = new AutoResetEvent(false);
      AutoResetEvent transformPreviewEvent = new AutoResetEvent(false);

      private DeviceConfigurator deviceManager = new DeviceConfigurator();
      /// <summary>
      /// Last result from the engine or the device. It is written by worker threads and both
      /// callbacks, and read by the error states to build their status text.
      /// </summary>
      private LECResponse runtimeResponseCode = LECResponse.SUCCESS;

      private bool resourcesReleased = false;
      /// <summary>
      /// Busy flags shared by the UI thread, the workers and the callbacks. While either is true,
      /// the property setters ignore new values and CloseClick asks before closing.
      /// UpdateTimesThread loops only while markingNow holds.
      /// </summary>
      private bool markingNow = false;
      private bool previewingNow = false;
      /// <summary>
      /// True while a preview program is being built or retransformed. buttonMove_MouseDown ignores
      /// presses until JobEngine_PreviewExecuting clears it.
      /// </summary>
      private bool previewingBuildingNow = false;
      private RepeatState displayMode = RepeatState.None;
      private int numObjects = 0;
      private bool maskDeviceEndJob = false;
      private bool runtimeErrorLatch = false;
      /// <summary>
      /// Lets DestroyWorkerThreads return at once when the form closes before Initialize reached
      /// CreateWorkerThreads, for example after the no-job or no-executable-objects early returns.
      /// </summary>
      private bool workerThreadsCreated = false;
      /// <summary>
      /// Set by the Laser_PS_Not_Enabled device event and cleared by Laser_PS_Enabled. While it is
      /// set, a device Process_Abort event does not return the form to the ready state.
      /// </summary>
      private bool interlockLatch = false;
      /// <summary>
      /// The command button pressed last: Mark for All, Selected, or Preview once a move has
      /// started. It is null until the first press. Focus, the bounds check, the choice between
      /// ExecuteAll and ExecuteGroup, and the time estimate all branch on it.
      /// </summary>
      private Button lastButton = null;

      /// <summary>
      /// Context copied out of the latest engine or device callback so the UI thread can show it
      /// when the queued state runs. Each callback overwrites the previous values.
      /// </summary>
      private int currentObjIndex = 0;
      private int currentBookmark = 0;
      private int currentTextMergeLineCount = 0;
      private ulong currentJobRef = 0;
      private ulong currentObjectRef = 0;
      private string currentObjectName = string.Empty;
      private string currentObjectString = string.Empty;
      private string currentTextMergeFile = string.Empty;
      private string currentUIPromptTitle = string.Empty;
      private string currentUIPromptMessage = string.Empty;
      private string currentSupplementalMessage = string.Empty;
      private UIPromptIcon currentUIPromptIcon = UIPromptIcon.Information;
      private BaseDetectedDevice currentDevice = null;

      /// <summary>
      /// Set by VerifyDeviceConfiguration and by the click handlers. updateDevice is true only
      /// after the operator chose Yes. The other three say which uploads the worker must perform on
      /// its next wake before anything else.
      /// </summary>
      private bool updateDevice = false;
      private bool updateLaser = false;
      private bool updateLensConfig = false;
      private bool updateSurfaceContour = false;
      /// <summary>
      /// Raised around each laser or lens upload so that a Connection_Lost device event raised
      /// during it is not treated as a lost device.
      /// </summary>
      private bool updatingConfigFiles = false;

      /// <summary>
      /// Environment.TickCount values and differences in milliseconds. A start time of 0 means not
      /// started, which UpdateTimesThread shows as zero elapsed time.
      /// </summary>
      private int cycleCounter = 0;
      private int cycleStartTime = 0;
      private int markStartTime = 0;
      private int lastCycleTime = 0;
      private int lastMarkTime = 0;
      /// <summary>
      /// Engine estimates for the whole job and for the selected objects, computed once in
      /// Initialize. UpdateTimesThread picks one by lastButton and subtracts the elapsed
      /// milliseconds from it.
      /// </summary>
      private double jobMarkAllTime = 0;
      private double jobMarkGroupTime = 0;

      /// <summary>
      /// Milliseconds between updates from UpdateTimesThread, so about five updates a second. It is
      /// also the unit of the two-periods test in the Form_MarkTimesInvalid state.
      /// </summary>
      private int timeUpdatePeriod = 200;

      /// <summary>
      /// True while the engine thread is blocked in a prompt. While it is set, Mark, Selected and
      /// Stop answer the prompt instead of doing their normal actions.
      /// </summary>
      private bool waitingForUserInteraction = false;
      /// <summary>
      /// Answer handed back to the engine: SUCCESS, USER_OMITTED_DATA or USER_ABORT_PROCESS.
      /// ProcessWaitForUserComplete sets it before it releases the wait, so the engine thread reads
      /// the new value.
      /// </summary>
      private LECResponse waitForUserResultCode = LECResponse.SUCCESS;
      private string userSuppliedString = string.Empty;
      /// <summary>
      /// One-based text-merge line chosen by the operator. It starts at 1 to match the designer
      /// text, and textBoxTextMergeLineNum_TextChanged keeps it within the file's line count.
      /// </summary>
      private int userSuppliedLineNumber = 1;

      readonly string millisecondstring = LocStr.GetLocStr(2580);
      readonly string secondstring = LocStr.GetLocStr(2586);
      /// <summary>
      /// Written by UpdateTimesThread and read on the UI thread by the Form_MarkTimesInvalid state.
      /// The thread floors it at 0.
      /// </summary>
      double estimatedTimeRemaining = 0.0;

      /// <summary>
      /// Start mode chosen with the text-merge radio buttons. Its default matches
      /// radioButtonFileStart, which the designer marks as checked.
      /// </summary>
      LECCommonLib.TextMergeStart userSuppliedTextMergeStart = LECCommonLib.TextMergeStart.BeginningOfFile;

      /// <summary>
      /// Stop flag for every worker loop. DestroyWorkerThreads sets it and no code here clears it,
      /// so loops started again on this instance would exit at once.
      /// </summary>
      bool Terminated = false;

      /// <summary>
      /// Holds one move step, not a running total. BuildTransforms rewrites it for each step, and
      /// the move-end handlers reset it to identity. TransformPreview passes it to the engine.
      /// </summary>
      WLMatrix currentPreviewTransform = new WLMatrix();

      #region Move Enumeration

      /// <summary>
      /// Direction of the held move button or arrow key, and None between moves. BuildTransforms
      /// maps each value to a positive or negative X or Y translation.
      /// </summary>
      enum MoveDirection
      {
         None,
         XPos,
         XNeg,
         YPos,
         YNeg
      }

      #endregion

      private MoveDirection lastMoveDirection = MoveDirection.None;
      /// <summary>
      /// TickCount when the current move began. The time held since then picks the step size in
      /// BuildTransforms.
      /// </summary>
      private int movePreviewClickTime = 0;
      /// <summary>
      /// Tells the first KeyDown of a held arrow key apart from the auto-repeat ones that follow.
      /// </summary>
      private bool moveKeyDown = false;

      #region References From Parent UI

      /// <summary>
      /// Set by the parent through JobContainerControl. Initialize throws while it is still null,
      /// and the run, preview and prompt paths read CurrentJob from it.
      /// </summary>
      private JobContainer jobContainerControl = null;
      /// <summary>
      /// Read when a preview starts and again when its moves are applied, so both cover the same
      /// object set.
      /// </summary>
      private MarkExecution.PreviewObjects objectsToPreview = MarkExecution.PreviewObjects.Selected;
      /// <summary>
      /// Starts as QuickMark. PreviewClick switches it to PreviewMark, and buttonExecute_Click
      /// switches PreviewMark to Run, so the mode can change while the dialog is open.
      /// </summary>
      private MarkDialogType currentDialogType = MarkDialogType.QuickMark;

      #endregion

      #region Controls

      /// <summary>
      /// Designer container that owns the image list, error provider and tooltip. Dispose releases
      /// it.
      /// </summary>
      private System.ComponentModel.IContainer components = null;
      private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
      private System.Windows.Forms.ToolStripMenuItem iOStatusToolStripMenuItem;
      private System.Windows.Forms.ToolStripMenuItem somethingElseToolStripMenuItem;
      private System.Windows.Forms.Button buttonMark;
      private System.Windows.Forms.Button buttonStop;
      private System.Windows.Forms.Button buttonClose;
      private System.Windows.Forms.Button buttonSelected;
      private System.Windows.Forms.ImageList imageList;
      private System.Windows.Forms.ToolStrip toolStripCurrent;
      private System.Windows.Forms.ToolStripLabel toolStripLabelCycleTimeLabel;
      private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
      private System.Windows.Forms.ToolStripLabel toolStripLabelMarkTimeLabel;
      private System.Windows.Forms.ToolStripLabel toolStripLabelCycleCountLabel;
      private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
      private System.Windows.Forms.ToolStripLabel toolStripLabelCycleTime;
      private System.Windows.Forms.ToolStripLabel toolStripLabelMarkTime;
      private System.Windows.Forms.ToolStripLabel toolStripLabelCycleCount;
      private System.Windows.Forms.Panel panelExecute;
      private System.Windows.Forms.Label labelLastCycleTime;
      private System.Windows.Forms.Label labelRemainingTime;
      private System.Windows.Forms.ProgressBar progressBar;
      private System.Windows.Forms.CheckBox checkBoxRepeat;
      private System.Windows.Forms.ComboBox comboBoxDeviceList;
      private System.Windows.Forms.Label labelProcessStatus;
      private System.Windows.Forms.Panel panelGetString;
      private System.Windows.Forms.TextBox textBoxUserSuppliedString;
      private System.Windows.Forms.Label labelObjectName;
      private System.Windows.Forms.Panel panelUIPrompt;
      private System.Windows.Forms.Label labelUIPromptMessage;
      private System.Windows.Forms.PictureBox pictureBoxUIPromptIcon;
      private System.Windows.Forms.ErrorProvider errorProvider;
      private System.Windows.Forms.Panel panelTextMerge;
      private System.Windows.Forms.Label labelTextMergeMessage;
      private System.Windows.Forms.RadioButton radioButtonBookmark;
      private System.Windows.Forms.RadioButton radioButtonLineNumber;
      private System.Windows.Forms.RadioButton radioButtonFileStart;
      private System.Windows.Forms.TextBox textBoxTextMergeBookmark;
      private System.Windows.Forms.TextBox textBoxTextMergeLineNum;
      private System.Windows.Forms.Label labelAvailableLines;
      private System.Windows.Forms.Panel panelPreviewMark;
      private System.Windows.Forms.Label labelScanSpeed;
      private System.Windows.Forms.TrackBar trackBarSpeed;
      private System.Windows.Forms.RadioButton radioButtonObject;
      private System.Windows.Forms.RadioButton radioButtonFormfit;
      private System.Windows.Forms.RadioButton radioButtonBounds;
      private System.Windows.Forms.RadioButton radioButtonExtents;
      private System.Windows.Forms.Button buttonYNeg;
      private System.Windows.Forms.Button buttonXPos;
      private System.Windows.Forms.Button buttonXNeg;
      private System.Windows.Forms.Button buttonYPos;
      private System.Windows.Forms.Button buttonPreview;
      private System.Windows.Forms.ToolTip toolTip1;

      #endregion

      #endregion //Variables

      #region Constructors & Destructor

      /// <summary>
      /// Builds the child controls, then clears the sample error text that the designer puts on
      /// panelGetString, so no error icon shows until ValidateString finds a problem.
      /// </summary>
      public MarkExecution()
      {
         InitializeComponent();
         errorProvider.SetError(panelGetString, string.Empty);
      }

      /// <summary>
      /// Connects the control to its parent form and to the engine. The parent's Load runs
      /// Initialize, KeyDown and KeyUp drive Escape and keyboard moves, and FormClosing stops the
      /// workers. With no parent form at this point, none of these hooks are made.
      /// </summary>
      protected override void OnCreateControl()
      {
         base.OnCreateControl();

         // A handle is forced here because ManageFormState calls BeginInvoke on this control,
         // which needs a handle to post to.
         if (!IsHandleCreated)
            CreateHandle();

         if (ParentForm != null)
         {
            ParentForm.Load += new System.EventHandler(this.ParentForm_Load);
            ParentForm.KeyDown += new KeyEventHandler(this.ParentForm_KeyDown);
            ParentForm.KeyUp += new KeyEventHandler(this.ParentForm_KeyUp);
            ParentForm.FormClosing += new FormClosingEventHandler(this.ParentForm_FormClosing);
         }

         // These static engine events are unsubscribed in ReleaseResources. Without that, the
         // library would keep calling into a disposed control.
         LECLibrary.Instance.OnNativeJobMessage += new LECLibrary.JobEventNotification(job_OnNativeJobMessage);
         LECLibrary.Instance.OnDeviceEvent += new LECLibrary.DeviceEventNotification(device_EventNotification);
      }

      /// <summary>
      /// ReleaseResources runs whether disposing is true or false, so the library events are
      /// detached on either path before the components are released.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         ReleaseResources();

         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      void ReleaseResources()
      {
         // The flag makes the release idempotent. Both FormClosing and Dispose call it.
         if (resourcesReleased == false)
         {
            resourcesReleased = true;

            // A newly created delegate removes the earlier subscription because delegates compare
            // equal by target and method, which match the ones added in OnCreateControl.
            LECLibrary.Instance.OnNativeJobMessage -= new LECLibrary.JobEventNotification(job_OnNativeJobMessage);
            LECLibrary.Instance.OnDeviceEvent -= new LECLibrary.DeviceEventNotification(device_EventNotification);
         }
      }

      #endregion //Constructors & Destructor

      #region Properties

      /// <summary>
      /// Write-only. Assigning null shows the no-job state at once. A non-null container is used
      /// only when Initialize runs on the parent form's Load.
      /// </summary>
      public JobContainer JobContainerControl
      {
         set
         {
            // These setters are ignored while a preview or mark is running, so the job, mode and
            // scope cannot change mid-run.
            if (previewingNow || markingNow)
               return;

            this.jobContainerControl = value;
            if( this.jobContainerControl == null )
            {
               ManageFormState( FormState.Form_NoJob, ServerEvents.DeviceEvent_No_Event );
            }
         }
      }

      /// <summary>
      /// Besides storing the mode, it restores the Repeat checkbox from the saved setting and
      /// requests the no-device state. Before the parent form has a handle, ManageFormState drops
      /// that request, so only the field and the checkbox change.
      /// </summary>
      public MarkDialogType CurrentDialogType
      {
         set
         {
            if (previewingNow || markingNow)
               return;

            this.currentDialogType = value;
            this.checkBoxRepeat.Checked = Properties.Settings.Default.ProcessRepeat;
            ManageFormState(FormState.Form_NoDevice, ServerEvents.DeviceEvent_No_Event);
         }
      }

      /// <summary>
      /// Ignored while a run or preview is active, so the preview and the later apply step always
      /// use the value that was set when the preview started.
      /// </summary>
      public MarkExecution.PreviewObjects ObjectsToPreview
      {
         set
         {
            if (previewingNow || markingNow)
               return;

            this.objectsToPreview = value;
         }
      }

      #endregion

      #region Publics

      /// <summary>
      /// Replaces the designer captions with localized text. The parent has to call it, since
      /// nothing in this control does. Later state changes overwrite some of these captions, such
      /// as Mark's text during prompts and Preview's during moves.
      /// </summary>
      public void LocalizeStrings()
      {
         toolStripLabelCycleTimeLabel.Text = LocStr.GetLocStr(291);
         toolStripLabelMarkTimeLabel.Text = LocStr.GetLocStr(398);
         toolStripLabelCycleCountLabel.Text = LocStr.GetLocStr(289);

         buttonMark.Text = LocStr.GetLocStr(3474);
         buttonSelected.Text = LocStr.GetLocStr(3475);
         buttonPreview.Text = LocStr.GetLocStr(4371);
         buttonStop.Text = LocStr.GetLocStr(3476);
         checkBoxRepeat.Text = LocStr.GetLocStr(394);
         buttonClose.Text = LocStr.GetLocStr(3477);

         radioButtonFileStart.Text = LocStr.GetLocStr(1174);
         radioButtonLineNumber.Text = LocStr.GetLocStr(1175);
         radioButtonBookmark.Text = LocStr.GetLocStr(1176);

         radioButtonExtents.Text = LocStr.GetLocStr(3985);
         radioButtonBounds.Text = LocStr.GetLocStr(3986);
         radioButtonFormfit.Text = LocStr.GetLocStr(3987);
         radioButtonObject.Text = LocStr.GetLocStr(3989);
         labelScanSpeed.Text = LocStr.GetLocStr(4356);
      }

      #endregion //Publics

      #region Privates

      #region Form State Management

      /// <summary>
      /// Signature used to post a state change to the UI thread through BeginInvoke.
      /// </summary>
      internal delegate void InvokeManageFormStateHandler(FormState state, ServerEvents serverEvent);

      /// <summary>
      /// Entry point for most UI changes and callable from any thread. From a worker it returns
      /// before the controls change, so a caller must not assume the new state is already on
      /// screen.
      /// </summary>
      private void ManageFormState(FormState state, ServerEvents serverEvent)
      {
         // State changes are dropped before the parent form has a handle. BeginInvoke would throw
         // without a handle, and there is no UI to update yet.
         if (this.ParentForm == null)
            return;
         if (this.ParentForm.IsHandleCreated == false)
            return;

         // Engine and device callbacks arrive on worker threads. BeginInvoke queues the update to
         // the UI thread without blocking the caller. This matters because some callers then block
         // on userInteractionCompleteEvent, which only the UI thread can set.
         if (this.ParentForm.InvokeRequired)
         {
            object[] args = new object[] { state, serverEvent };
            // BeginInvoke is called on this control while InvokeRequired is checked on the parent
            // form. Both share the same UI thread.
            this.BeginInvoke(new InvokeManageFormStateHandler(InvokeManageFormState), args);
         }
         else InvokeManageFormState(state, serverEvent);
      }

      /// <summary>
      /// Runs on the UI thread and applies one state to the controls. States that touch only a few
      /// controls, such as Device_Executing or the object sent states, leave the rest as the
      /// previous state set them.
      /// </summary>
      private void InvokeManageFormState(FormState state, ServerEvents serverEvent)
      {
         // Once an error state has set runtimeErrorLatch, every later state change is dropped,
         // including Idle and abort. Only Initialize clears the latch, so the error message stays
         // on screen until the dialog is reopened.
         if (runtimeErrorLatch)
         {
            return; //If we have an error latched, don't reset the UI
         }

         switch (state)
         {
            // Brings the panel for the current mode to the front. All five panels share one
            // location and size, so only the front one is seen. After each prompt the engine
            // thread requests this state to hide the prompt panel, and for the Mark modes it also
            // restores the All and Selected captions.
            case FormState.Form_SetDialogMode:
            {
               switch (this.currentDialogType)
               {
                  case MarkDialogType.QuickMark:
                  case MarkDialogType.Run:
                  {
                     buttonMark.Text = LocStr.GetLocStr(3474);
                     buttonSelected.Text = LocStr.GetLocStr(3475); 
                     panelExecute.BringToFront();
                     break;
                  }

                  case MarkDialogType.PreviewMark:
                  {
                     panelPreviewMark.BringToFront();
                     break;
                  }
               }
               break;
            }

            // Only the device list and Close stay usable, so the operator can pick another device
            // or leave.
            case FormState.Form_NoDevice:
            {
               comboBoxDeviceList.Enabled = true;
               buttonClose.Enabled = true;
               buttonMark.Enabled = false;
               buttonSelected.Enabled = false;
               buttonPreview.Enabled = false;
               buttonStop.Enabled = false;
               labelProcessStatus.Text = LocStr.GetLocStr(3284);
               labelRemainingTime.Text = string.Empty;
               ManageProgressBar(state);
               toolStripLabelCycleCount.Text = string.Empty;
               toolStripLabelCycleTime.Text = string.Empty;
               toolStripLabelMarkTime.Text = string.Empty;
               labelLastCycleTime.Text = string.Empty;
               checkBoxRepeat.Enabled = false;
               // States that return here skip ManageFocusedControl and the final Refresh calls at
               // the end of the method. States that break fall through to them.
               return;
            }

            // Unlike the no-device state, the device list is disabled too, leaving only Close.
            case FormState.Form_NoJob:
            {
               comboBoxDeviceList.Enabled = false;
               buttonClose.Enabled = true;
               buttonMark.Enabled = false;
               buttonSelected.Enabled = false;
               buttonPreview.Enabled = false;
               buttonStop.Enabled = false;
               labelProcessStatus.Text = LocStr.GetLocStr(3234);
               labelRemainingTime.Text = string.Empty;
               ManageProgressBar(state);
               toolStripLabelCycleCount.Text = string.Empty;
               toolStripLabelCycleTime.Text = string.Empty;
               toolStripLabelMarkTime.Text = string.Empty;
               labelLastCycleTime.Text = string.Empty;
               checkBoxRepeat.Enabled = false;
               return;
            }

            // Raised by buttonExecute_Click when VerifyJobPath returns Cancel. As in the other
            // blocked states, only Close stays enabled.
            case FormState.Form_NoJobPath:
            {
               comboBoxDeviceList.Enabled = false;
               buttonClose.Enabled = true;
               buttonMark.Enabled = false;
               buttonSelected.Enabled = false;
               buttonPreview.Enabled = false;
               buttonStop.Enabled = false;
               labelProcessStatus.Text = LocStr.GetLocStr(4479);
               labelRemainingTime.Text = string.Empty;
               ManageProgressBar(state);
               toolStripLabelCycleCount.Text = string.Empty;
               toolStripLabelCycleTime.Text = string.Empty;
               toolStripLabelMarkTime.Text = string.Empty;
               labelLastCycleTime.Text = string.Empty;
               checkBoxRepeat.Enabled = false;
               return;
            }

            // Raised by Initialize when the job has no executable objects. The run buttons stay
            // disabled.
            case FormState.Form_NoExecutableObjects:
            {
               comboBoxDeviceList.Enabled = false;
               buttonClose.Enabled = true;
               buttonMark.Enabled = false;
               buttonSelected.Enabled = false;
               buttonPreview.Enabled = false;
               buttonStop.Enabled = false;
               labelProcessStatus.Text = LocStr.GetLocStr(3811);
               labelRemainingTime.Text = string.Empty;
               ManageProgressBar(state);
               toolStripLabelCycleCount.Text = string.Empty;
               toolStripLabelCycleTime.Text = string.Empty;
               toolStripLabelMarkTime.Text = string.Empty;
               labelLastCycleTime.Text = string.Empty;
               checkBoxRepeat.Enabled = false;
               return;
            }

            // Raised when the operator cancels the out-of-bounds dialog.
            case FormState.Form_ObjectOutOfBounds:
            {
               comboBoxDeviceList.Enabled = false;
               buttonClose.Enabled = true;
               buttonMark.Enabled = false;
               buttonSelected.Enabled = false;
               buttonPreview.Enabled = false;
               buttonStop.Enabled = false;
               labelProcessStatus.Text = LocStr.GetLocStr(779);
               labelRemainingTime.Text = string.Empty;
               ManageProgressBar(state);
               toolStripLabelCycleCount.Text = string.Empty;
               toolStripLabelCycleTime.Text = string.Empty;
               toolStripLabelMarkTime.Text = string.Empty;
               labelLastCycleTime.Text = string.Empty;
               checkBoxRepeat.Enabled = false;
               return;
            }

            // Ready state. It shows 0 cycles and dashes for the times, enables Repeat, and then
            // falls through to the focus and refresh steps.
            case FormState.Form_Idle:
            {
               comboBoxDeviceList.Enabled = true;
               buttonClose.Enabled = true;
               buttonMark.Enabled = true;
               buttonSelected.Enabled = true;
               buttonPreview.Enabled = true;
               buttonStop.Enabled = false;
               labelProcessStatus.Text = LocStr.GetLocStr(292);
               labelRemainingTime.Text = string.Empty;
               ManageProgressBar(state);
               toolStripLabelCycleCount.Text = "0";
               toolStripLabelCycleTime.Text = "--";
               toolStripLabelMarkTime.Text = "--";
               labelLastCycleTime.Text = string.Empty;
               checkBoxRepeat.Enabled = true;
               break;
            }

            // In the connecting, upload and motion states, Stop is the only command left enabled,
            // so a long connect or upload can still be aborted.
            case FormState.JobEngine_DeviceConnecting:
            {
               comboBoxDeviceList.Enabled = false;
               buttonClose.Enabled = false;
               buttonMark.Enabled = false;
               buttonSelected.Enabled = false;
               buttonPreview.Enabled = false;
               buttonStop.Enabled = true;
               labelProcessStatus.Text = LocStr.GetLocStr(3286);
               labelRemainingTime.Text = string.Empty;
               ManageProgressBar(state);
               checkBoxRepeat.Enabled = false;
               return;
            }

            // The upload states call Refresh themselves because they return before the shared
            // Refresh at the end of the method.
            case FormState.JobEngine_LaserUploading:
            {
               comboBoxDeviceList.Enabled = false;
               buttonClose.Enabled = false;
               buttonMark.Enabled = false;
               buttonSelected.Enabled = false;
               buttonPreview.Enabled = false;
               buttonStop.Enabled = true;
               labelProcessStatus.Text = LocStr.GetLocStr(3459) + ". " + LocStr.GetLocStr(2285);
               labelRemainingTime.Text = string.Empty;
               ManageProgressBar(state);
               checkBoxRepeat.Enabled = false;
               Refresh();
               return;
            }

            case FormState.JobEngine_LensUploading:
            {
               comboBoxDeviceList.Enabled = false;
               buttonClose.Enabled = false;
               buttonMark.Enabled = false;
               buttonSelected.Enabled = false;
               buttonPreview.Enabled = false;
               buttonStop.Enabled = true;
               labelProcessStatus.Text = LocStr.GetLocStr(3462) + ". " + LocStr.GetLocStr(2285);
               labelRemainingTime.Text = string.Empty;
               ManageProgressBar(state);
               checkBoxRepeat.Enabled = false;
               Refresh();
               return;
            }

            case FormState.JobEngine_SurfaceContourBuilding:
            {
               comboBoxDeviceList.Enabled = false;
               buttonClose.Enabled = false;
               buttonMark.Enabled = false;
               buttonSelected.Enabled = false;
               buttonPreview.Enabled = false;
               buttonStop.Enabled = true;
               labelProcessStatus.Text = LocStr.GetLocStr(3486) + ". " + LocStr.GetLocStr(2285);
               labelRemainingTime.Text = string.Empty;
               ManageProgressBar(state);
               checkBoxRepeat.Enabled = false;
               Refresh();
               return;
            }

            case FormState.JobEngine_SurfaceContourUploading:
            {
               comboBoxDeviceList.Enabled = false;
               buttonClose.Enabled = false;
               buttonMark.Enabled = false;
               buttonSelected.Enabled = false;
               buttonPreview.Enabled = false;
               buttonStop.Enabled = true;
               labelProcessStatus.Text = LocStr.GetLocStr(3485) + ". " + LocStr.GetLocStr(2285);
               labelRemainingTime.Text = string.Empty;
               ManageProgressBar(state);
               checkBoxRepeat.Enabled = false;
               Refresh();
               return;
            }

            // Returns to a ready layout after the operator cancels the configuration dialog.
            // Unlike Form_Idle, it leaves Repeat disabled and keeps the counters.
            case FormState.Form_ConfigUploadCanceled:
            {
               comboBoxDeviceList.Enabled = true;
               buttonClose.Enabled = true;
               buttonMark.Enabled = true;
               buttonSelected.Enabled = true;
               buttonPreview.Enabled = true;
               buttonStop.Enabled = false;
               labelProcessStatus.Text = LocStr.GetLocStr(292);
               labelRemainingTime.Text = string.Empty;
               ManageProgressBar(state);
               checkBoxRepeat.Enabled = false;
               Refresh();
               break;
            }

            // Shown after a worker finishes an accepted upload. The bar reaches 100 and the status
            // puts a completion message before the ready text.
            case FormState.Form_ConfigUploadComplete:
            {
               comboBoxDeviceList.Enabled = true;
               buttonClose.Enabled = true;
               buttonMark.Enabled = true;
               buttonSelected.Enabled = true;
               buttonPreview.Enabled = true;
               buttonStop.Enabled = false;
               labelProcessStatus.Text = LocStr.GetLocStr(1507) + " " + LocStr.GetLocStr(292);
               labelRemainingTime.Text = string.Empty;
               ManageProgressBar(state);
               checkBoxRepeat.Enabled = false;
               Refresh();
               break;
            }

            case FormState.JobEngine_InitializingMotionConnections:
            {
               comboBoxDeviceList.Enabled = false;
               buttonClose.Enabled = false;
               buttonMark.Enabled = false;
               buttonSelected.Enabled = false;
               buttonPreview.Enabled = false;
               buttonStop.Enabled = true;
               labelProcessStatus.Text = LocStr.GetLocStr(2711) + ". " + LocStr.GetLocStr(2285);
               labelRemainingTime.Text = string.Empty;
               ManageProgressBar(state);
               checkBoxRepeat.Enabled = false;
               Refresh();
               return;
            }

            case FormState.JobEngine_InitializingMotionControllers:
            {
               comboBoxDeviceList.Enabled = false;
               buttonClose.Enabled = false;
               buttonMark.Enabled = false;
               buttonSelected.Enabled = false;
               buttonPreview.Enabled = false;
               buttonStop.Enabled = true;
               labelProcessStatus.Text = LocStr.GetLocStr(4408) + ". " + LocStr.GetLocStr(2285);
               labelRemainingTime.Text = string.Empty;
               ManageProgressBar(state);
               checkBoxRepeat.Enabled = false;
               Refresh();
               return;
            }

            // The status comes from the job's GUIMessage while the device waits for its start
            // input. Only Stop is touched, so the other buttons keep the settings from
            // ExecuteStarted.
            case FormState.Device_WaitingIO:
            {
               buttonStop.Enabled = true;
               labelProcessStatus.Text = jobContainerControl.CurrentJob.GUIMessage;
               ManageProgressBar(state);
               return;
            }

            case FormState.Device_WaitingIOComplete:
            {
               labelProcessStatus.Text = jobContainerControl.CurrentJob.GUIMessage + " : " + LocStr.GetLocStr(3397);
               ManageProgressBar(state);
               return;
            }

            // Clears the times to dashes and shows cycleCounter. Nothing here resets that counter,
            // so the count keeps rising across runs within one dialog.
            case FormState.Form_ExecuteStarted:
            {
               comboBoxDeviceList.Enabled = false;
               buttonClose.Enabled = false;
               buttonMark.Enabled = false;
               buttonSelected.Enabled = false;
               buttonPreview.Enabled = false;
               buttonStop.Enabled = true;
               labelProcessStatus.Text = string.Empty;
               labelRemainingTime.Text = string.Empty;
               ManageProgressBar(state);
               toolStripLabelCycleCount.Text = Convert.ToString(cycleCounter);
               toolStripLabelCycleTime.Text = "--";
               toolStripLabelMarkTime.Text = "--";
               labelLastCycleTime.Text = string.Empty;
               checkBoxRepeat.Enabled = false;
               return;
            }

            // Changes Preview's caption to the finish-move text. PreviewClick compares the caption
            // with that text to decide whether a press ends the move and applies it, or starts a
            // preview.
            case FormState.Form_PreviewMoving:
            {
               comboBoxDeviceList.Enabled = false;
               buttonClose.Enabled = false;
               buttonMark.Enabled = false;
               buttonSelected.Enabled = false;
               buttonPreview.Enabled = false;
               buttonPreview.Text = LocStr.GetLocStr(4355);
               buttonStop.Enabled = true;
               labelProcessStatus.Text = LocStr.GetLocStr(4172);
               labelRemainingTime.Text = string.Empty;
               ManageProgressBar(state);
               checkBoxRepeat.Enabled = false;
               return;
            }

            // Re-enables Preview, which now carries the finish-move caption, and Stop.
            // ManageFocusedControl then moves focus to Preview.
            case FormState.Form_PreviewMovingComplete:
            {
               comboBoxDeviceList.Enabled = false;
               buttonClose.Enabled = false;
               buttonMark.Enabled = false;
               buttonSelected.Enabled = false;
               buttonPreview.Enabled = true;
               buttonStop.Enabled = true;
               labelProcessStatus.Text = LocStr.GetLocStr(4169);
               labelRemainingTime.Text = string.Empty;
               ManageProgressBar(state);
               checkBoxRepeat.Enabled = false;
               break;
            }

            case FormState.Device_Executing:
            {
               ManageProgressBar(state);
               return;
            }

            // For the FormFit and Object modes, the mode buttons and speed bar are locked while
            // the program is built. JobEngine_PreviewExecuting unlocks them.
            case FormState.JobEngine_PreviewBuilding:
            {
               comboBoxDeviceList.Enabled = false;
               buttonClose.Enabled = false;
               buttonMark.Enabled = false;
               buttonSelected.Enabled = false;
               buttonPreview.Enabled = false;
               buttonStop.Enabled = true;
               if (Properties.Settings.Default.PreviewModeState == PreviewMode.FormFit ||
                   Properties.Settings.Default.PreviewModeState == PreviewMode.Object)
               {
                  radioButtonExtents.Enabled = false;
                  radioButtonBounds.Enabled = false;
                  radioButtonFormfit.Enabled = false;
                  radioButtonObject.Enabled = false;
                  trackBarSpeed.Enabled = false;
               }
               labelProcessStatus.Text = LocStr.GetLocStr(4168);
               labelRemainingTime.Text = string.Empty;
               ManageProgressBar(state);
               checkBoxRepeat.Enabled = false;
               break;
            }

            // Clearing previewingBuildingNow lets buttonMove_MouseDown accept move presses again.
            case FormState.JobEngine_PreviewExecuting:
            {
               previewingBuildingNow = false;

               comboBoxDeviceList.Enabled = false;
               buttonClose.Enabled = false;
               buttonMark.Enabled = false;
               buttonSelected.Enabled = false;
               buttonPreview.Enabled = false;
               buttonStop.Enabled = true;
               trackBarSpeed.Enabled = true;
               radioButtonExtents.Enabled = true;
               radioButtonBounds.Enabled = true;
               radioButtonFormfit.Enabled = true;
               radioButtonObject.Enabled = true;
               labelProcessStatus.Text = LocStr.GetLocStr(4169);
               labelRemainingTime.Text = string.Empty;
               ManageProgressBar(state);
               checkBoxRepeat.Enabled = false;
               break;
            }

            // currentObjectName has been set by the BuildingObject callback just before it posts
            // this state.
            case FormState.JobEngine_BuildingObject:
            {
               comboBoxDeviceList.Enabled = false;
               buttonClose.Enabled = false;
               buttonMark.Enabled = false;
               buttonSelected.Enabled = false;
               buttonPreview.Enabled = false;
               buttonStop.Enabled = true;
               labelProcessStatus.Text = LocStr.GetLocStr(3336) + " '" + currentObjectName + "'...";
               labelRemainingTime.Text = string.Empty;
               ManageProgressBar(state);
               checkBoxRepeat.Enabled = false;
               return;
            }

            case FormState.Device_BeginObjectSent:
            {
               labelProcessStatus.Text = LocStr.GetLocStr(3285) + " '" + currentObjectName + "'...";
               ManageProgressBar(state);
               return;
            }

            case FormState.Device_EndObjectSent:
            {
               ManageProgressBar(state);
               return;
            }

            case FormState.Form_MarkTimesInvalid:
            {
               // The remaining-time text is shown only while more than two update periods are
               // left. With the 200 ms period, that means more than 400 ms, which avoids a
               // flickering "0 s" near the end.
               if (estimatedTimeRemaining > (timeUpdatePeriod * 2))
               {
                  labelRemainingTime.Text = LocStr.GetLocStr(3766) + " " + UnitsConverter.FormatTime(estimatedTimeRemaining) + "...";
               }
               else
               {
                  labelRemainingTime.Text = string.Empty; 
               }
               toolStripLabelCycleTime.Text = UnitsConverter.FormatTime(lastCycleTime);
               toolStripLabelMarkTime.Text = UnitsConverter.FormatTime(lastMarkTime);
               return;
            }

            case FormState.Device_ExecuteRepeat:
            {
               labelRemainingTime.Text = string.Empty;
               ManageProgressBar(state);
               toolStripLabelCycleCount.Text = Convert.ToString(cycleCounter);
               toolStripLabelCycleTime.Text = UnitsConverter.FormatTime(lastCycleTime);
               toolStripLabelMarkTime.Text = UnitsConverter.FormatTime(lastMarkTime);
               labelLastCycleTime.Text = LocStr.GetLocStr(3767) + " " + UnitsConverter.FormatTime(lastCycleTime);
               // The cycle times are cleared after being displayed so the next cycle is measured
               // from its own BeginJob and not from the previous one.
               ResetCycleTimes();
               break;
            }

            // Single-cycle end. Every command is usable again and the final times stay on screen
            // until the next start clears them.
            case FormState.Device_ExecuteComplete:
            {
               comboBoxDeviceList.Enabled = true;
               buttonClose.Enabled = true;
               buttonMark.Enabled = true;
               buttonSelected.Enabled = true;
               buttonPreview.Enabled = true;
               buttonStop.Enabled = false;
               labelProcessStatus.Text = LocStr.GetLocStr(3765);
               labelRemainingTime.Text = string.Empty;
               ManageProgressBar(state);
               toolStripLabelCycleCount.Text = Convert.ToString(cycleCounter);
               toolStripLabelCycleTime.Text = UnitsConverter.FormatTime(lastCycleTime);
               toolStripLabelMarkTime.Text = UnitsConverter.FormatTime(lastMarkTime);
               labelLastCycleTime.Text = string.Empty;
               checkBoxRepeat.Enabled = true;
               break;
            }

            // Every command button, Stop included, is disabled until an abort or error state
            // arrives.
            case FormState.Form_Aborting:
            {
               comboBoxDeviceList.Enabled = false;
               buttonClose.Enabled = false;
               buttonMark.Enabled = false;
               buttonSelected.Enabled = false;
               buttonPreview.Enabled = false;
               buttonStop.Enabled = false;
               labelProcessStatus.Text = LocStr.GetLocStr(2278);
               labelRemainingTime.Text = string.Empty;
               ManageProgressBar(state);
               checkBoxRepeat.Enabled = false;
               return;
            }

            // The engine's abort report and the device's abort event both return to ready, and
            // restore the Preview caption that a move may have changed.
            case FormState.JobEngine_JobAbort:
            case FormState.Device_AbortComplete:
            {
               comboBoxDeviceList.Enabled = true;
               buttonClose.Enabled = true;
               buttonMark.Enabled = true;
               buttonSelected.Enabled = true;
               buttonPreview.Enabled = true;
               buttonStop.Enabled = false;
               labelProcessStatus.Text = LocStr.GetLocStr(292);
               buttonPreview.Text = LocStr.GetLocStr(4371);
               labelRemainingTime.Text = string.Empty;
               ManageProgressBar(state);
               checkBoxRepeat.Enabled = true;
               break;
            }

            // Turns the command buttons into prompt answers: relabelled Mark accepts, relabelled
            // Selected skips, and Stop aborts. Mark's enablement is then decided by
            // ValidateString, which TextChanged runs when the box is cleared and refilled below.
            case FormState.JobEngine_UIStringRequest:
            {
               panelGetString.BringToFront();
               comboBoxDeviceList.Enabled = false;
               buttonClose.Enabled = false;
               buttonMark.Enabled = false;
               buttonSelected.Enabled = true;
               buttonPreview.Enabled = false;
               buttonStop.Enabled = true;
               // Clearing first raises TextChanged even when the new text equals the old one, so
               // ValidateString always checks the text shown for this prompt.
               textBoxUserSuppliedString.Clear();
               textBoxUserSuppliedString.Text = currentObjectString;
               textBoxUserSuppliedString.SelectAll();
               labelProcessStatus.Text = LocStr.GetLocStr(790);
               buttonMark.Text = LocStr.GetLocStr(4086);
               buttonSelected.Text = LocStr.GetLocStr(3454);
               labelObjectName.Text = currentObjectName;
               ManageProgressBar(state);
               System.Media.SystemSounds.Beep.Play();
               break;
            }

            // Relabelled Mark accepts the chosen start and Stop aborts. Selected stays disabled,
            // so this prompt cannot be skipped.
            case FormState.JobEngine_UITextMergeStartRequest:
            {
               panelTextMerge.BringToFront();
               comboBoxDeviceList.Enabled = false;
               buttonClose.Enabled = false;
               buttonMark.Enabled = true;
               buttonSelected.Enabled = false;
               buttonPreview.Enabled = false;
               buttonStop.Enabled = true;
               labelProcessStatus.Text = LocStr.GetLocStr(1172);
               buttonMark.Text = LocStr.GetLocStr(4086);
               labelTextMergeMessage.Text = LocStr.GetLocStr(1165) + "\r\n" + currentTextMergeFile+ "\r\n\r\n" + LocStr.GetLocStr(1173);
               // The range shown is one-based. textBoxTextMergeLineNum_TextChanged enforces the
               // same bounds of 1 to currentTextMergeLineCount.
               labelAvailableLines.Text = "(1 - " + Convert.ToString(currentTextMergeLineCount) + ")";
               textBoxTextMergeBookmark.Text = Convert.ToString(currentBookmark + 1);
               // currentBookmark is zero-based from the engine and shown one-based. A bookmark of
               // 0 leaves nothing to resume from, so that option is disabled.
               radioButtonBookmark.Enabled = currentBookmark > 0;
               ManageProgressBar(state);
               System.Media.SystemSounds.Beep.Play();
               break;
            }

            // Acknowledge-only prompt: relabelled Mark is the only enabled answer, and Stop is
            // disabled. An icon value outside the three cases keeps the previous image.
            case FormState.JobEngine_UIMessageRequest:
            {
               panelUIPrompt.BringToFront();
               switch (currentUIPromptIcon)
               {
                  case UIPromptIcon.Information:
                  {
                     pictureBoxUIPromptIcon.Image = System.Drawing.SystemIcons.Information.ToBitmap();
                     break;
                  }

                  case UIPromptIcon.Warning:
                  {
                     pictureBoxUIPromptIcon.Image = System.Drawing.SystemIcons.Warning.ToBitmap();
                     break;
                  }

                  case UIPromptIcon.Error:
                  {
                     pictureBoxUIPromptIcon.Image = System.Drawing.SystemIcons.Error.ToBitmap();
                     break;
                  }
               }
               comboBoxDeviceList.Enabled = false;
               buttonClose.Enabled = false;
               buttonMark.Enabled = true;
               buttonSelected.Enabled = false;
               buttonPreview.Enabled = false;
               buttonStop.Enabled = false;
               buttonMark.Text = LocStr.GetLocStr(1);
               labelProcessStatus.Text = string.Empty;
               labelProcessStatus.Text = currentUIPromptTitle;
               labelUIPromptMessage.Text = currentUIPromptMessage + "\r\n\r\n" + currentSupplementalMessage;
               ManageProgressBar(state);
               System.Media.SystemSounds.Beep.Play();
               break;
            }

            // Unlike the system prompt, Stop stays enabled here, and the engine receives the
            // answer code through uiResultCode.
            case FormState.JobEngine_UIMessageCustomRequest:
            {
               panelUIPrompt.BringToFront();
               pictureBoxUIPromptIcon.Image = System.Drawing.SystemIcons.Information.ToBitmap();
               comboBoxDeviceList.Enabled = false;
               buttonClose.Enabled = false;
               buttonMark.Enabled = true;
               buttonSelected.Enabled = false;
               buttonPreview.Enabled = false;
               buttonStop.Enabled = true;
               buttonMark.Text = LocStr.GetLocStr(4086);
               labelProcessStatus.Text = currentUIPromptTitle;
               labelUIPromptMessage.Text = currentUIPromptMessage;
               ManageProgressBar(state);
               System.Media.SystemSounds.Beep.Play();
               break;
            }

            case FormState.JobEngine_RuntimeError:
            {
               // Setting the latch here makes this state sticky. Any later state change is ignored
               // until Initialize runs again.
               runtimeErrorLatch = true;
               comboBoxDeviceList.Enabled = true;
               buttonClose.Enabled = true;
               buttonStop.Enabled = false;
               buttonMark.Enabled = false;
               buttonSelected.Enabled = false;
               buttonPreview.Enabled = false;
               labelProcessStatus.Text = GetProcessErrorLabel( runtimeResponseCode );
               labelRemainingTime.Text = string.Empty;
               ManageProgressBar(state);
               checkBoxRepeat.Enabled = false;
               break;
            }

            // Latches the error and asks the library for display text for the sub-event carried in
            // serverEvent. It returns before the focus step, with Close as the only enabled
            // button.
            case FormState.Device_ErrorEvent:
            {
               runtimeErrorLatch = true;
               comboBoxDeviceList.Enabled = false;
               buttonClose.Enabled = true;
               buttonMark.Enabled = false;
               buttonSelected.Enabled = false;
               buttonPreview.Enabled = false;
               buttonStop.Enabled = false;
               labelProcessStatus.Text = LECLibrary.Instance.GetDeviceErrorEventString(serverEvent);
               labelRemainingTime.Text = string.Empty;
               ManageProgressBar(state);
               checkBoxRepeat.Enabled = false;
               return;
            }

            // This state is not latched, so a later Laser_PS_Enabled event can replace its message
            // with the deassert text.
            case FormState.Device_InterlockAssert:
            {
               comboBoxDeviceList.Enabled = false;
               buttonClose.Enabled = true;
               buttonMark.Enabled = false;
               buttonSelected.Enabled = false;
               buttonPreview.Enabled = false;
               buttonStop.Enabled = false;
               labelProcessStatus.Text = LocStr.GetLocStr(2540) + " " + ((int)runtimeResponseCode).ToString();
               labelRemainingTime.Text = string.Empty;
               ManageProgressBar(state);
               checkBoxRepeat.Enabled = false;
               return;
            }

            // Only the status text and bar change. The buttons keep the settings from the assert
            // state.
            case FormState.Device_InterlockDeassert:
            {
               labelProcessStatus.Text = LocStr.GetLocStr(3093);
               labelRemainingTime.Text = string.Empty;
               ManageProgressBar(state);
               break;
            }

            // Latched error that shows the response code's enum name after a fixed prefix.
            case FormState.Form_ExecuteError:
            case FormState.Device_GeneralError:
            {
               runtimeErrorLatch = true;
               comboBoxDeviceList.Enabled = true;
               buttonClose.Enabled = true;
               buttonMark.Enabled = false;
               buttonSelected.Enabled = false;
               buttonPreview.Enabled = false;
               buttonStop.Enabled = false;
               labelProcessStatus.Text = LocStr.GetLocStr(2350) + " : " + runtimeResponseCode.ToString();
               labelRemainingTime.Text = string.Empty;
               ManageProgressBar(state);
               checkBoxRepeat.Enabled = true;
               break;
            }
         }

         // Focus is chosen after all the enable flags are set, because ManageFocusedControl reads
         // Enabled to decide where focus may go.
         ManageFocusedControl(state);
         labelProcessStatus.Refresh();
         labelRemainingTime.Refresh();
         Refresh();
      }

      #endregion

      #region Private Function(s)

      /// <summary>
      /// Runs once from the parent form's Load. It checks the job, configures the form, selects a
      /// device, computes time estimates and sets the preview options, and only then arms the job
      /// and starts the workers. The no-job and no-object returns skip thread creation, which
      /// workerThreadsCreated records for the close path.
      /// </summary>
      private void Initialize()
      {
         // The parent must assign JobContainerControl before the form loads. Nothing here can run
         // without a job container.
         if (jobContainerControl == null)
         {
            throw new InvalidOperationException("JobContainerControl property cannot be null");
         }

         // With ControlBox false the title bar shows no close box, and the minimize, maximize and
         // help buttons are hidden too.
         ParentForm.ControlBox = false;
         ParentForm.MinimizeBox = false;
         ParentForm.MaximizeBox = false;
         ParentForm.HelpButton = false;

         ManageLicenseDependentControls();

         // With KeyPreview the parent form sees key presses before the focused child, which lets
         // ParentForm_KeyDown handle Escape and the arrow keys.
         ParentForm.KeyPreview = true;

         //Constrain speed to minimum and maximum values
         Properties.Settings.Default.PreviewModeSpeed = Math.Min( Properties.Settings.Default.PreviewModeSpeed, trackBarSpeed.Maximum );
         // For example, a stored 20000000 is lowered to the designer maximum of 10000000, and a
         // stored 500 is raised to the minimum of 1000000, before the trackbar is set.
         Properties.Settings.Default.PreviewModeSpeed = Math.Max( Properties.Settings.Default.PreviewModeSpeed, trackBarSpeed.Minimum );
         this.trackBarSpeed.Value = Properties.Settings.Default.PreviewModeSpeed;

         // No move is pending when the dialog opens.
         currentPreviewTransform.SetToIdentity();

         // The mode panel is chosen before any job or device state, so the states below draw over
         // the correct panel.
         ManageFormState(FormState.Form_SetDialogMode, ServerEvents.DeviceEvent_No_Event);

         if (jobContainerControl.CurrentJob == null)
         {
            ManageFormState(FormState.Form_NoJob, ServerEvents.DeviceEvent_No_Event);
            return;
         }

         if (jobContainerControl.CurrentJob.ExecutableObjectCount < 1)
         {
            ManageFormState(FormState.Form_NoExecutableObjects, ServerEvents.DeviceEvent_No_Event);
            return;
         }

         // Connection modes are: 0 uses the first detected device, 1 uses the last-used device,
         // and 2 uses a device named in settings. In each case the list holds a single item,
         // either the device or a message string.
         switch( Properties.Settings.Default.DefaultConnectionMode )
         {
            case 0:   //Auto Connect
            {
               if (LECDetectionManager.Instance.DeviceList.Count != 0 &&
                  LECDetectionManager.Instance.DeviceAvailable(LECDetectionManager.Instance.DeviceList[0]) == true)
               {
                  this.comboBoxDeviceList.Items.Add(LECDetectionManager.Instance.DeviceList[0]);
                  this.comboBoxDeviceList.SelectedIndex = 0;
                  ManageFormState(FormState.Form_Idle, ServerEvents.DeviceEvent_No_Event);
               }
               else
               {
                  // A message string, not a device, becomes the only item. PreviewClick,
                  // buttonExecute_Click and StopClick then refuse to act, because the selection is
                  // not a BaseDetectedDevice.
                  this.comboBoxDeviceList.Items.Add(LocStr.GetLocStr(2071));
                  this.comboBoxDeviceList.SelectedIndex = 0;
                  ManageFormState(FormState.Form_NoDevice, ServerEvents.DeviceEvent_No_Event);
               }
               break;
            }

            case 1:   //Previous Connected
            {
               if (LECDetectionManager.Instance.DeviceAvailable(LECDetectionManager.Instance.LastUsedDevice))
               {
                  this.comboBoxDeviceList.Items.Add(LECDetectionManager.Instance.LastUsedDevice);
                  this.comboBoxDeviceList.SelectedIndex = 0;
                  ManageFormState(FormState.Form_Idle, ServerEvents.DeviceEvent_No_Event);
               }
               else
               {
                  this.comboBoxDeviceList.Items.Add(LocStr.GetLocStr(2071));
                  this.comboBoxDeviceList.SelectedIndex = 0;
                  ManageFormState(FormState.Form_NoDevice, ServerEvents.DeviceEvent_No_Event);
               }
               break;
            }

            case 2:   //Specific Device
            {
               BaseDetectedDevice device = LECDetectionManager.Instance.FindDeviceByFriendlyName(Properties.Settings.Default.DefaultMarkExecutionDeviceName);
               if (device != null)
               {
                  if (LECDetectionManager.Instance.DeviceAvailable(device))
                  {
                     this.comboBoxDeviceList.Items.Add(device);
                     this.comboBoxDeviceList.SelectedIndex = 0;
                     ManageFormState(FormState.Form_Idle, ServerEvents.DeviceEvent_No_Event);
                  }
                  else
                  {
                     this.comboBoxDeviceList.Items.Add(LocStr.GetLocStr(3758));  //device is in use
                     this.comboBoxDeviceList.SelectedIndex = 0;
                     ManageFormState(FormState.Form_NoDevice, ServerEvents.DeviceEvent_No_Event);
                  }
               }
               else
               {
                  this.comboBoxDeviceList.Items.Add(LocStr.GetLocStr(3756)); //Unable to see specified device
                  this.comboBoxDeviceList.SelectedIndex = 0;
                  ManageFormState(FormState.Form_NoDevice, ServerEvents.DeviceEvent_No_Event);
               }
               break;
            }
         }

         //Calculate jobMarkAllTime;  
         double jobDelayTime = 0;
         double jobJumpTime = 0;
         double jobMarkTime = 0;

         // Get execution time for entire job
         jobContainerControl.CurrentJob.GetExecutionTime(true, ref jobDelayTime, ref jobJumpTime, ref jobMarkTime);
         // Each total is delay plus jump plus mark time, and UpdateTimesThread later subtracts
         // elapsed TickCount milliseconds from it.
         jobMarkAllTime = jobDelayTime + jobJumpTime + jobMarkTime;

         // Get execution time for selected objects
         jobContainerControl.CurrentJob.GetExecutionTime(false, ref jobDelayTime, ref jobJumpTime, ref jobMarkTime);
         jobMarkGroupTime = jobDelayTime + jobJumpTime + jobMarkTime;

         //Common Variables
         runtimeErrorLatch = false;

         // Checking the radio buttons here also rewrites the stored preview mode when the
         // selection cannot support it.
         ManagePreviewMode(jobContainerControl.CurrentJob.SelectedMarkableObjectCount);

         if (this.currentDialogType == MarkDialogType.PreviewMark)
         {
            // This runs before the workers exist. PreviewClick only sets startPreviewEvent, which
            // is auto-reset and stays signalled, so PreviewThread finds it set on its first wait
            // and starts the preview.
            ManagePreviewStartup();
         }

         // Execution is armed before the worker threads start. CloseClick disarms it after the
         // threads have been stopped.
         jobContainerControl.CurrentJob.UIExecutionArmed(true);
         CreateWorkerThreads();
      }

      /// <summary>
      /// Starts a preview on load when a real device is selected. With a message item selected it
      /// does nothing, and the operator must choose a device and press Preview.
      /// </summary>
      private void ManagePreviewStartup()
      {
         if (this.comboBoxDeviceList.SelectedItem != null && this.comboBoxDeviceList.SelectedItem is BaseDetectedDevice)
         {
            currentDevice = this.comboBoxDeviceList.SelectedItem as BaseDetectedDevice;
         }
         else return;

         PreviewClick(/* buttonText */ string.Empty);
      }

      /// <summary>
      /// Checks the radio button that matches the saved mode, falling back to Extents for unknown
      /// values, then limits the choices to the selection size. For example, with 3 objects
      /// selected and FormFit saved, the setting becomes Extents and no other mode can be chosen.
      /// </summary>
      private void ManagePreviewMode(int numSelectedObjects)
      {
         switch (Settings.Default.PreviewModeState)
         {
            case PreviewMode.Object:
            {
               this.radioButtonObject.Checked = true;
               break;
            }

            case PreviewMode.pm_Extents:
            {
               this.radioButtonExtents.Checked = true;
               break;
            }

            case PreviewMode.Bounds:
            {
               this.radioButtonBounds.Checked = true;
               break;
            }

            case PreviewMode.FormFit:
            {
               this.radioButtonFormfit.Checked = true;
               break;
            }

            default:
            {
               this.radioButtonExtents.Checked = true;
               break;
            }
         }

         // With no selection only Extents is allowed, and with several objects only Extents is
         // enabled. All four modes are enabled only for exactly one object. The setting is forced
         // to Extents whenever the selection cannot support the stored mode.
         if (numSelectedObjects == 0)  //Selecton is extents only.
         {
            Settings.Default.PreviewModeState = PreviewMode.pm_Extents;
            this.radioButtonExtents.Checked = true;
            this.radioButtonExtents.Enabled = false;
            this.radioButtonBounds.Enabled = false;
            this.radioButtonFormfit.Enabled = false;
            this.radioButtonObject.Enabled = false;
         }
         else if (numSelectedObjects == 1)  //Selection allows all objects.
         {
            this.radioButtonExtents.Enabled = true;
            this.radioButtonBounds.Enabled = true;
            this.radioButtonFormfit.Enabled = true;
            this.radioButtonObject.Enabled = true;
         }
         else //Selection only supports extents and bounds.
         {
            Settings.Default.PreviewModeState = PreviewMode.pm_Extents;
            this.radioButtonExtents.Checked = true;
            this.radioButtonExtents.Enabled = true;
            this.radioButtonBounds.Enabled = false;
            this.radioButtonFormfit.Enabled = false;
            this.radioButtonObject.Enabled = false;
         }
      }

      /// <summary>
      /// Picks the focused control after a state change. Move and prompt states have fixed targets.
      /// Otherwise focus goes back to the last pressed button, or to a default for the dialog mode
      /// when nothing has been pressed yet.
      /// </summary>
      private void ManageFocusedControl(FormState formState)
      {
         switch (formState)
         {
            case FormState.Form_PreviewMovingComplete:
            {
               this.ActiveControl = buttonPreview;
               break;
            }

            // After moves are applied to the objects, focus goes to Selected.
            case FormState.Form_PreviewTransformsApplied:
            {
               this.ActiveControl = buttonSelected;
               break;
            }

            // The prompt's text box takes focus so the operator can type at once.
            case FormState.JobEngine_UIStringRequest:
            {
               this.ActiveControl = textBoxUserSuppliedString;
               break;
            }

            default:
            {
               switch( this.currentDialogType )
               {
                  case MarkDialogType.QuickMark:
                  {
                     if (lastButton != null)
                     {
                        this.ActiveControl = lastButton;
                     }
                     else if (buttonSelected.Enabled)
                     {
                        this.ActiveControl = buttonSelected;
                     }
                     break;
                  }

                  case MarkDialogType.Run:
                  {
                     if (lastButton != null)
                     {
                        this.ActiveControl = lastButton;
                     }
                     else if (buttonMark.Enabled)
                     {
                        this.ActiveControl = buttonMark;
                     }
                     break;
                  }

                  case MarkDialogType.PreviewMark:
                  {
                     if (lastButton != null)
                     {
                        this.ActiveControl = lastButton;
                     }
                     else if (buttonMark.Enabled)
                     {
                        this.ActiveControl = buttonPreview;
                     }
                     break;
                  }
               }
               break;
            }
         }
         // If a state disabled every command button, Close is re-enabled so the dialog always has
         // a way out.
         if (buttonMark.Enabled == false && buttonSelected.Enabled == false && buttonPreview.Enabled == false && buttonStop.Enabled == false && buttonClose.Enabled == false)
         {
            buttonClose.Enabled = true;
         }
      }

      /// <summary>
      /// Hide/Unhide controls as determined by the license
      /// </summary>
      private void ManageLicenseDependentControls()
      {
         // These product codes hide the scan-speed controls. All others show them.
         switch (LECLibrary.ProductCode)
         {
            case WinLaseProductCode.PM6200:
            case WinLaseProductCode.PM6700:
            case WinLaseProductCode.PMStarter:
            case WinLaseProductCode.FlexM6200:
            case WinLaseProductCode.FlexM6700:
            case WinLaseProductCode.FlexM6Starter:
            {
               labelScanSpeed.Visible = false;
               trackBarSpeed.Visible = false;
               break;
            }
            default:
            {
               labelScanSpeed.Visible = true;
               trackBarSpeed.Visible = true;
               break;
            }
         }

         // The Object mode button is always hidden, even though ManagePreviewMode may enable it.
         radioButtonObject.Visible = false;
      }

      #endregion

      #region Mark Execution

      /// <summary>
      /// UI-thread half of starting a preview. It checks the device, asks about configuration
      /// uploads, switches to preview mode and signals PreviewThread, which makes the engine call.
      /// Mark, Selected and Preview are disabled before the checks so a second press cannot queue
      /// another start.
      /// </summary>
      private void PreviewClick( string buttonText )
      {
         // While a move is in progress, the Preview button's text is switched to the finish-move
         // caption. Pressing it then stops the preview and applies the moves instead of starting a
         // new one.
         if ( buttonText.Equals(LocStr.GetLocStr(4355)) )
         {
            this.buttonMark.Enabled = false;
            this.buttonSelected.Enabled = false;
            this.buttonPreview.Enabled = false;

            // StopClick queues the abort on the abort thread. ApplyPreviewTransformToObjects then
            // asks the engine for its preview transform and moves the objects by it.
            StopClick();
            ApplyPreviewTransformToObjects();
            return;
         }

         if (this.comboBoxDeviceList.SelectedItem != null && this.comboBoxDeviceList.SelectedItem is BaseDetectedDevice)
         {
            currentDevice = this.comboBoxDeviceList.SelectedItem as BaseDetectedDevice;
         }
         else
         {
            taskdialog.Show( this.Handle, 
               LocStr.GetLocStr(2291), LocStr.GetLocStr(2140), MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
         }

         this.buttonMark.Enabled = false;
         this.buttonSelected.Enabled = false;
         this.buttonPreview.Enabled = false;

         DialogResult contourResult = DialogResult.None;
         LECResponse result = VerifyDeviceConfiguration(out contourResult);

         if (result != LECResponse.SUCCESS)
         {
            return; //Invalid configuration
         }
         
         // Cancel leaves a ready layout. No carries on without uploading, and only Yes sets
         // updateDevice.
         if (contourResult == DialogResult.Cancel)
         {
            ManageFormState(FormState.Form_ConfigUploadCanceled, ServerEvents.DeviceEvent_No_Event);
            return; //Cancel Button or Cancel Form
         }

         if (contourResult == DialogResult.Yes)
         {
            this.updateDevice = true;
         }
         else
         {
            this.updateDevice = false;
         }


         // On the first execution, if we are using the preview mode switch to it.
         if (this.currentDialogType != MarkDialogType.PreviewMark)
         {
            this.currentDialogType = MarkDialogType.PreviewMark;
            ManageFormState(FormState.Form_SetDialogMode, ServerEvents.DeviceEvent_No_Event);
         }

         // Auto-reset, so PreviewThread makes exactly one pass for this press.
         this.startPreviewEvent.Set();
      }

      /// <summary>
      /// Hands the run to InitiateMarkSequenceThread. buttonExecute_Click has already set
      /// lastButton, displayMode and updateDevice, which that thread and the device callback read.
      /// </summary>
      private void ExecuteClick()
      {
         this.startMarkEvent.Set();
      }

      /// <summary>
      /// Closes the dialog. When busy, it first confirms and aborts. In every case it then stops
      /// the workers, disarms execution and closes the parent form.
      /// </summary>
      private void CloseClick()
      {
         //Don't allow the dialog to close while busy.  Warn the user, then cancel the job and close the dialog.
         if (previewingNow || markingNow)
         {
            // Closing while busy asks for confirmation, then aborts before the worker threads are
            // stopped.
            DialogResult result = taskdialog.Show(this.Handle, 
               LocStr.GetLocStr(896), LocStr.GetLocStr(3480), 
               LocStr.GetLocStr(3481) + "\r\n" + LocStr.GetLocStr(316), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

            if (result == DialogResult.No)
            {
               return;
            }

            StopClick(); //Stop the mark execution
            // The abort runs here so it cannot be skipped when the abort thread sees Terminated.
            if (this.currentDialogType == MarkDialogType.PreviewMark)
            {
               jobContainerControl.CurrentJob.AbortPreview();
            }
            else
            {
               jobContainerControl.CurrentJob.AbortJob();
            }
         }

         // The threads are stopped before execution is disarmed and the form is closed.
         DestroyWorkerThreads();
         if (this.jobContainerControl.CurrentJob != null)
         {
            jobContainerControl.CurrentJob.UIExecutionArmed(false);
         }
         // Closing raises FormClosing, which calls DestroyWorkerThreads again. Terminated is
         // already set by then, so that pass only re-signals the events and joins threads that
         // have finished.
         this.ParentForm.Close();  //Close the dialog
      }

      /// <summary>
      /// Turns the time a move has been held into one translation step on currentPreviewTransform.
      /// With MoveDirection.None the matrix stays at identity, so the engine receives no shift.
      /// </summary>
      private void BuildTransforms(int elapsedTime)
      {
         int moveDelta = 0;
         // The step size grows with how long the button has been held, in milliseconds. For
         // example, under 100 ms gives 1 unit, 700 ms gives 30, and 2000 ms or more gives 1600.
         if (elapsedTime < 100)
         {
            moveDelta = 1;
         }
         else if (elapsedTime < 200)
         {
            moveDelta = 2;
         }
         else if (elapsedTime < 600)
         {
            moveDelta = 10;
         }
         else if (elapsedTime < 800)
         {
            moveDelta = 30;
         }
         else if (elapsedTime < 1000)
         {
            moveDelta = 60;
         }
         else if (elapsedTime < 1200)
         {
            moveDelta = 200;
         }
         else if (elapsedTime < 1500)
         {
            moveDelta = 400;
         }
         else if (elapsedTime < 2000)
         {
            moveDelta = 800;
         }
         else
         {
            moveDelta = 1600;
         }
         
         // Each step is a fresh translation and not an accumulated one. The engine applies each
         // increment to the preview, and MouseUp resets the transform to identity.
         currentPreviewTransform.SetToIdentity();

         if (lastMoveDirection == MoveDirection.XPos)
         {
            currentPreviewTransform.SetMatrix(1.0, 0.0, 0.0, 1.0, (double)moveDelta, 0.0);
         }
         else if (lastMoveDirection == MoveDirection.XNeg)
         {
            currentPreviewTransform.SetMatrix(1.0, 0.0, 0.0, 1.0, (double)(-moveDelta), 0.0);
         }
         else if (lastMoveDirection == MoveDirection.YPos)
         {
            currentPreviewTransform.SetMatrix(1.0, 0.0, 0.0, 1.0, 0.0, (double)moveDelta);
         }
         else if (lastMoveDirection == MoveDirection.YNeg)
         {
            currentPreviewTransform.SetMatrix(1.0, 0.0, 0.0, 1.0, 0.0, (double)(-moveDelta));
         }

      }

      /// <summary>
      /// Makes a previewed move permanent. It reads the engine's preview transform, applies it to
      /// each mark object in the preview set whose layer is markable, and commits the job through
      /// SetJobProps if any object moved.
      /// </summary>
      private void ApplyPreviewTransformToObjects()
      {
         WLMatrix transform = null;
         jobContainerControl.CurrentJob.GetPreviewTransform(ref transform);
         // A missing or identity preview transform means nothing was moved, so the job is left
         // unchanged.
         if (transform == null || transform.IsIdentity())
         {
            return;
         }

         //Get our transform list.  This may be all objects in the job or just the selected.
         List<LECBase> previewObjList = jobContainerControl.CurrentJob.SelectedObjectList;
         // This uses the same set that objectsToPreview gave ExecutePreview, so the objects moved
         // are the ones that were shown.
         if (this.objectsToPreview == MarkExecution.PreviewObjects.All)
         {
            previewObjList = jobContainerControl.CurrentJob.ObjectList;
         }

         LECMark markObject = null;
         bool transformsApplied = false;
         foreach (LECBase obj in previewObjList)
         {
            // Objects that are not LECMark are skipped.
            if (obj is LECMark)
            {
               markObject = obj as LECMark;
               // Only marks on a markable layer are moved, and job properties are committed only
               // if at least one was moved.
               if (markObject.CurrentLayer.Markable == true)
               {
                  markObject.ApplyTransform(this, new LECTransformEventArgs(markObject,TransformMode.PreviewMode, transform, true));
                  transformsApplied = true;
               }
            }
         }

         if ( transformsApplied )
         {
            LECLibrary.Instance.SetJobProps(jobContainerControl.CurrentJob, UndoRedoState.Normal);
         }
         // This state has no case in InvokeManageFormState. It only moves the focus to the
         // Selected button.
         ManageFormState(FormState.Form_PreviewTransformsApplied, ServerEvents.DeviceEvent_No_Event);
      }

      /// <summary>
      /// Formats the stored speed in display units, followed by the library's speed unit text, for
      /// the trackbar tooltip.
      /// </summary>
      private string GetTrackbarToolTipText()
      {
         string scanSpeedText = Convert.ToString(UnitsConverter.ConvertTo(Settings.Default.PreviewModeSpeed));
         return (scanSpeedText + " " + LECLibrary.DisplaySpeedString);
      }

      /// <summary>
      /// The same buttons serve as Accept, Skip and Stop while a prompt is open. The sender decides
      /// the result code passed back to the waiting engine thread.
      /// </summary>
      private void ProcessWaitForUserComplete(object sender)
      {
         // Cleared first so that later clicks on Mark, Selected or Stop go back to their normal
         // actions.
         waitingForUserInteraction = false;
         if (sender == buttonMark)
         {
            // The entered text is saved before the waiting thread is released, because the thread
            // reads userSuppliedString as soon as it wakes.
            this.userSuppliedString = textBoxUserSuppliedString.Text;
            this.waitForUserResultCode = LECResponse.SUCCESS;
            this.userInteractionCompleteEvent.Set();
         }
         else if (sender == buttonSelected)
         {
            this.waitForUserResultCode = LECResponse.USER_OMITTED_DATA;
            this.userInteractionCompleteEvent.Set();
         }
         else if (sender == buttonStop)
         {
            this.waitForUserResultCode = LECResponse.USER_ABORT_PROCESS;
            this.userInteractionCompleteEvent.Set();
         }
      }

      /// <summary>
      /// Shows the aborting state and signals the abort thread, which calls AbortPreview or
      /// AbortJob off the UI thread. With a message item selected it shows an error and aborts
      /// nothing.
      /// </summary>
      private void StopClick()
      {
         //Validate our device still exists
         if (this.comboBoxDeviceList.SelectedItem != null && this.comboBoxDeviceList.SelectedItem is BaseDetectedDevice)
         {
            currentDevice = this.comboBoxDeviceList.SelectedItem as BaseDetectedDevice;
         }
         else
         {
            taskdialog.Show( this.Handle,
            LocStr.GetLocStr(2291), LocStr.GetLocStr(2140), MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
         }

         ManageFormState(FormState.Form_Aborting, ServerEvents.DeviceEvent_No_Event);
         abortEvent.Set();
      }

      /// <summary>
      /// Sends the current move step, mode and speed to the engine. It is called on the UI thread
      /// by keys, the speed bar and the Extents or Bounds buttons, on MoveButtonRepeatThread, and
      /// on TransformPreviewThread.
      /// </summary>
      private void TransformPreview()
      {
         previewingBuildingNow = true;
         // The speed uses the same integer division by 1000 as ExecutePreview, so a live update
         // matches the running preview.
         jobContainerControl.CurrentJob.TransformPreview(Settings.Default.PreviewModeSpeed / 1000, Settings.Default.PreviewModeState, this.currentPreviewTransform);
         previewingBuildingNow = false;
      }

      #endregion

      #region Dialog

      /// <summary>
      /// Checks to see if the device needs configuration or ramping parameter update prior to
      /// starting a mark execution.
      /// </summary>
      /// <returns>SUCCESS if configuration is valid, a failure result if it is not.  Calling routine should abort the process</returns>
      private LECResponse VerifyDeviceConfiguration(out DialogResult dialogResultReturnValue)
      {
         dialogResultReturnValue = DialogResult.None;
         // The update flags are cleared on every call, so a choice from an earlier run does not
         // carry over to this one.
         updateLaser = false;
         updateLensConfig = false;
         updateSurfaceContour = false;

         // Index 0 holds the device's file name or the unmodified display name, and index 1 what
         // the job will send. Index 0 stays null when that item needs no update, and the
         // supplement text below uses that to pick its lines.
         string[] laserDisplayNames = new string[2];
         string[] lensDisplayNames = new string[2];
         string updateLaserFile = string.Empty;
         string updateLensFile = string.Empty;

         // Outside these two config modes nothing is checked, and the method returns SUCCESS with
         // no dialog.
         if (jobContainerControl.CurrentJob.ConfigMode == DeviceConfigurationMode.LensSetup ||
            jobContainerControl.CurrentJob.ConfigMode == DeviceConfigurationMode.Laser)
         {
            // A job without a laser file cannot be compared, so the run is blocked before the
            // device is opened.
            if (jobContainerControl.CurrentJob.CurrentLaser == null ||
               jobContainerControl.CurrentJob.CurrentLaser.CurrentFilePath.Equals(string.Empty))
            {
               string laserAppendString = LocStr.GetLocStr(3494);
               if (jobContainerControl.CurrentJob.ConfigMode == DeviceConfigurationMode.Laser)
               {
                  laserAppendString = LocStr.GetLocStr(4343);
               }

               taskdialog.Show(this.Handle,
               LocStr.GetLocStr(3362), LocStr.GetLocStr(3495), laserAppendString, MessageBoxButtons.OK, MessageBoxIcon.Error);
               return LECResponse.BLOCK_LASERCONFIG_MISSING;
            }

            LECResponse result = LECResponse.SUCCESS;

            // Config mode is opened read-only just to compare the device's laser and lens with the
            // job's. Every exit that follows releases it, except the missing-lens return.
            if (currentDevice.InConfigMode == false)
            {
               Cursor.Current = Cursors.WaitCursor;
               //Connect in read only mode
               result = currentDevice.SetDeviceConfigMode(false);
               Cursor.Current = Cursors.Default;
               if (result != LECResponse.SUCCESS)
               {
                  taskdialog.Show(this.Handle, 
                     LocStr.GetLocStr(3362), LocStr.GetLocStr(2131), LocStr.GetLocStr(2975) + " " + result.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                  return result; //Did not connect! 
               }
            }

            bool laserDifferent = false;
            // laserDifferent reports that the device holds a different laser than the job. A laser
            // changed since the last run on this device is caught separately by comparing with
            // LastExecutedLaser.
            result = currentDevice.LaserNeedsUpdate(jobContainerControl.CurrentJob.CurrentLaser, out updateLaserFile, out laserDifferent);
            if (result != LECResponse.SUCCESS)
            {
               taskdialog.Show(this.Handle,
                  LocStr.GetLocStr(3362), LocStr.GetLocStr(2131), LocStr.GetLocStr(2975) + " " + result.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);

               LECLibrary.Instance.Log(LoggingFlag.lf_Always, "MarkExecution.VerifyDeviceConfiguration.SetDeviceConfigMode1 - Error: " + result.ToString());

               //We have an error, so close before letting the calling code abort what is going on...
               currentDevice.ReleaseDeviceConfigMode();
               return result;
            }

            //We haven't run this job yet.  Check to see if the current laser is different than the one in the device
            if (laserDifferent == true)
            {
               //Set our strings - first element is previous, second is current
               laserDisplayNames[0] = updateLaserFile;
               laserDisplayNames[1] = jobContainerControl.CurrentJob.CurrentLaser.DisplayName;
               updateLaser = true;
            }
            else if (jobContainerControl.CurrentJob.LastExecutedLaser != null && jobContainerControl.CurrentJob.CurrentLaser.Equals(jobContainerControl.CurrentJob.LastExecutedLaser) == false)
            {
               //Added the (Modified) to the current laser to indicate that the laser settings were changed since
               //the last execution.
               laserDisplayNames[0] = jobContainerControl.CurrentJob.CurrentLaser.DisplayName;
               laserDisplayNames[1] = jobContainerControl.CurrentJob.CurrentLaser.DisplayName + " (Modified)";
               updateLaser = true;
            }

            // Like the laser check, a missing lens file blocks the run with an error dialog.
            if (jobContainerControl.CurrentJob.CurrentLens == null ||
               jobContainerControl.CurrentJob.CurrentLens.CurrentFilePath.Equals(string.Empty))
            {
               string appendString = LocStr.GetLocStr(3489);
               if (jobContainerControl.CurrentJob.ConfigMode == DeviceConfigurationMode.Laser)
               {
                  appendString = LocStr.GetLocStr(4343);
               }

               taskdialog.Show(this.Handle,
               LocStr.GetLocStr(3362), LocStr.GetLocStr(3487), appendString, MessageBoxButtons.OK, MessageBoxIcon.Error);
               return LECResponse.BLOCK_LENSCONFIG_MISSING;
            }

            // Lens Error: Lens table must be created
            if (jobContainerControl.SurfaceContourInvalid == true)
            {
               // An invalid surface contour skips the lens comparison and leads to the two-choice
               // contour dialog below.
               updateSurfaceContour = true;  //No update possible
            }
            else
            {
               //Run the needs update routine before adding data
               bool lensDifferent = false;
               result = currentDevice.LensNeedsUpdate(jobContainerControl.CurrentJob.CurrentLens, out updateLensFile, out lensDifferent);
               if (result != LECResponse.SUCCESS)
               {
                  taskdialog.Show(this.Handle, 
                     LocStr.GetLocStr(3362), LocStr.GetLocStr(2131), LocStr.GetLocStr(2975) + " " + result.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);

                  LECLibrary.Instance.Log(LoggingFlag.lf_Always, "MarkExecution.VerifyDeviceConfiguration.SetDeviceConfigMode2 - Error: " + result.ToString());

                  //We have an error, so close before letting the calling code abort what is going on...
                  currentDevice.ReleaseDeviceConfigMode();
                  return result;
               }

               //We haven't run this job yet.  Check to see if the current lens is different than the one in the device
               if (lensDifferent == true)
               {
                  //Set our strings - first element is previous, second is current
                  lensDisplayNames[0] = updateLensFile;
                  lensDisplayNames[1] = jobContainerControl.CurrentJob.CurrentLens.DisplayName;
                  updateLensConfig = true;
               }
               else if (jobContainerControl.CurrentJob.LastExecutedLens != null && jobContainerControl.CurrentJob.CurrentLens.Equals(jobContainerControl.CurrentJob.LastExecutedLens) == false)
               {
                  //Added the (Modified) to the current lens to indicate that the lens settings were changed since
                  //the last execution.
                  lensDisplayNames[0] = jobContainerControl.CurrentJob.CurrentLens.DisplayName;
                  lensDisplayNames[1] = jobContainerControl.CurrentJob.CurrentLens.DisplayName + " (Modified)";
                  updateLensConfig = true;
               }
            }
         }
            
         // When nothing needs updating, dialogResultReturnValue stays None. Callers then run
         // without an upload, because only Yes sets updateDevice.
         if (updateLensConfig == false && updateSurfaceContour == false && updateLaser == false)
         {
            //If no configuration possible, no reason to create dialog box.
            currentDevice.ReleaseDeviceConfigMode();
            return LECResponse.SUCCESS;
         }

         //Failure case.  Lens hasn't been marked yet
         if (updateSurfaceContour == true)
         {
            // Contour case: Yes leads the worker to LoadActiveLensConfigFile, and Cancel stops.
            // This dialog offers no option to run without updating.
            List<CommandLinkRecord> options = new List<CommandLinkRecord>();
            options.Add(new CommandLinkRecord(LocStr.GetLocStr(4161) + "\n" + LocStr.GetLocStr(4166), false , DialogResult.Yes, LocStr.GetLocStr(596)));
            options.Add(new CommandLinkRecord(LocStr.GetLocStr(3504), false, DialogResult.Cancel, LocStr.GetLocStr(2)));

            dialogResultReturnValue = taskdialog.Show( this.Handle, LocStr.GetLocStr(3362), LocStr.GetLocStr(4163),
               LocStr.GetLocStr(4165), string.Empty, string.Empty, string.Empty, false, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, options);
         }
         else
         {
            // The Yes caption's second line differs between lens-setup mode and laser mode.
            string yesBold = LocStr.GetLocStr(3502) + "\n" + LocStr.GetLocStr(4159);

            //Add additional message when we are updating the configs
            if (jobContainerControl.CurrentJob.ConfigMode == DeviceConfigurationMode.LensSetup)
            {
               yesBold = LocStr.GetLocStr(3502) + "\n" + LocStr.GetLocStr(4162);
            }

            // The lines shown depend on which items changed. For example, when only the laser
            // differs, two laser lines are shown, the job's first and then the device's.
            string supplementString = string.Empty;
            //Add additional information supplementing the warning dialog
            if (lensDisplayNames[0] != null && laserDisplayNames[0] != null)
            {
               supplementString = LocStr.GetLocStr(700) + " " + LocStr.GetLocStr(484) + ": " + lensDisplayNames[1] + "\r\n" +
                  LocStr.GetLocStr(700) + " " + LocStr.GetLocStr(1104) + ": " + laserDisplayNames[1] + "\r\n\r\n" +
                  LocStr.GetLocStr(2291) + " " + LocStr.GetLocStr(484) + ": " + lensDisplayNames[0] + "\r\n" +
                  LocStr.GetLocStr(2291) + " " + LocStr.GetLocStr(1104) + ": " + laserDisplayNames[0];
            }
            else if (lensDisplayNames[0] == null && laserDisplayNames[0] != null)
            {
               supplementString = LocStr.GetLocStr(700) + " " + LocStr.GetLocStr(1104) + ": " + laserDisplayNames[1] + "\r\n" +
                        LocStr.GetLocStr(2291) + " " + LocStr.GetLocStr(1104) + ": " + laserDisplayNames[0];
            }
            else if (lensDisplayNames[0] != null && laserDisplayNames[0] == null)
            {
               supplementString = LocStr.GetLocStr(700) + " " + LocStr.GetLocStr(484) + ": " + lensDisplayNames[1] + "\r\n" +
                        LocStr.GetLocStr(2291) + " " + LocStr.GetLocStr(484) + ": " + lensDisplayNames[0];

            }

            // Three choices: Yes uploads before running, No runs with the device as it is, and
            // Cancel stops.
            List<CommandLinkRecord> options = new List<CommandLinkRecord>();
            options.Add(new CommandLinkRecord(yesBold, false, DialogResult.Yes, LocStr.GetLocStr(596)));
            options.Add(new CommandLinkRecord(LocStr.GetLocStr(3503) + "\n" + LocStr.GetLocStr(4160), false, DialogResult.No, LocStr.GetLocStr(597)));
            options.Add(new CommandLinkRecord(LocStr.GetLocStr(3504), false, DialogResult.Cancel, LocStr.GetLocStr(2)));

            //Check for updates and Ask user if they want to update.
            dialogResultReturnValue = taskdialog.Show( this.Handle, LocStr.GetLocStr(3362), LocStr.GetLocStr(3497),
               LocStr.GetLocStr(3501), supplementString, LocStr.GetLocStr(3506), LocStr.GetLocStr(3505), false, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, options);
         }

         //Close the device for now so that our config engine can re-init it when it comes time to begin execution...
         currentDevice.ReleaseDeviceConfigMode();
         return LECResponse.SUCCESS; //All done
      }

      /// <summary>
      /// OK lets the run continue. Cancel makes buttonExecute_Click show Form_NoJobPath and stop.
      /// </summary>
      private DialogResult VerifyJobPath()
      {
         // A job path is needed only when the job is saved every cycle.
         if (!jobContainerControl.CurrentJob.SaveJobEveryCycle)
         {
            return DialogResult.OK;
         }
         else if (!jobContainerControl.CurrentJob.FileDirectory.Equals(string.Empty))
         {
            return DialogResult.OK;
         }

         //We are set to overwrite, but we don't have a valid path
         string additionalString = LocStr.GetLocStr(4456) + "\r\n\r\n" + LocStr.GetLocStr(4480);
         taskdialog.Show( this.Handle, LocStr.GetLocStr(896), LocStr.GetLocStr(4479), 
            additionalString, MessageBoxButtons.OK, MessageBoxIcon.Warning);

         return DialogResult.Cancel;
      }

      /// <summary>
      /// Returns OK when nothing is out of bounds. Otherwise it lists each out-of-bounds entry and
      /// returns the operator's choice. Only Cancel stops the run, so Yes carries on marking with
      /// those objects.
      /// </summary>
      private DialogResult VerifyObjectBounds()
      {
         int numOutOfBounds = 0;
         List<string> oobStrings = null;

         // The All button checks the whole job's out-of-bounds list. Any other button checks only
         // the selected objects.
         if (lastButton == buttonMark)
         {
            numOutOfBounds = jobContainerControl.CurrentJob.ObjectOutOfBoundsList.Count;
            oobStrings = jobContainerControl.CurrentJob.ObjectOutOfBoundsList;
         }
         else
         {
            numOutOfBounds = jobContainerControl.CurrentJob.SelectedObjectOutOfBoundsList.Count;
            oobStrings = jobContainerControl.CurrentJob.SelectedObjectOutOfBoundsList;
         }

         string outOfBoundsString = string.Empty;
         if (numOutOfBounds == 0)
         {
            return DialogResult.OK;
         }
         else if (numOutOfBounds == 1)
         {
            outOfBoundsString = LocStr.GetLocStr(780);
         }
         else
         {
            outOfBoundsString = LocStr.GetLocStr(4346);
         }

         string bulletString = LocStr.GetLocStr(402) + "\n" + LocStr.GetLocStr(4347);
         string additionalMessageString = string.Empty;
         bool first = true;
         // Joins the entries with CRLF and no trailing break, so two entries A and B become A, a
         // line break, then B.
         foreach (string loopString in oobStrings)
         {
            if (first)
            {
               first = false;
               additionalMessageString += loopString;
            }
            else
            {
               additionalMessageString += "\r\n" + loopString;
            }
         }

         List<CommandLinkRecord> options = new List<CommandLinkRecord>();
         options.Add(new CommandLinkRecord(bulletString, false, DialogResult.Yes, LocStr.GetLocStr(402)));
         options.Add(new CommandLinkRecord(LocStr.GetLocStr(3504), false, DialogResult.Cancel, LocStr.GetLocStr(2)));
         return taskdialog.Show( this.Handle,
            LocStr.GetLocStr(3362), LocStr.GetLocStr(779), outOfBoundsString, additionalMessageString, LocStr.GetLocStr(3343), LocStr.GetLocStr(3342),
            false, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, options);
      }

      /// <summary>
      /// Uploads the job's laser settings on a worker thread. The engine callback is called
      /// directly to show the upload state through ManageFormState. Config mode is opened writable
      /// only when it is not already open, and released after SetActiveLaser.
      /// </summary>
      private LECResponse LoadActiveLaserConfigFile(BaseDetectedDevice device)
      {
         string waitMessage = string.Empty;
         LECResponse result = LECResponse.SUCCESS;
         int pLen = 0;
         byte[] buf = null;
         // The engine's own event handler is called directly so the UI shows the laser-upload
         // state. Throwaway refs fill the payload slots that the event does not use.
         job_OnNativeJobMessage(0, 0, LECJobEvents.UploadLaser, LECResponse.SUCCESS, ref pLen, ref pLen, ref pLen,
            ref waitMessage, ref waitMessage, ref buf, ref buf, ref result);

         //Set the device laser on the next mark object execution.
         if (currentDevice.InConfigMode == false)
         {
            Cursor.Current = Cursors.WaitCursor;
            result = device.SetDeviceConfigMode(true);
            Cursor.Current = Cursors.Default;
            if (result != LECResponse.SUCCESS)
            {
               return result; //Did not connect! 
            }
         }

         result = device.SetActiveLaser(jobContainerControl.CurrentJob.CurrentLaser);
         // Config mode is released straight after the upload so the job engine can open the device
         // again when marking starts.
         device.ReleaseDeviceConfigMode();
         return result;
      }

      /// <summary>
      /// Builds the active lens and correction table, then uploads them. Jobs with a 3D model first
      /// show the contour-building state. Config mode is opened and released the same way as for
      /// the laser.
      /// </summary>
      private LECResponse LoadActiveLensConfigFile(BaseDetectedDevice device)
      {
         string waitMessage = string.Empty;
         LECResponse result = LECResponse.SUCCESS;
         int pLen = 0;
         byte[] buf = null;

         if (jobContainerControl.Has3DModel)
         {
            //Tell GUI we are building SC
            job_OnNativeJobMessage(0, 0, LECJobEvents.BuildingSurfaceContour, LECResponse.SUCCESS, ref pLen, ref pLen, ref pLen,
              ref waitMessage, ref waitMessage, ref buf, ref buf, ref result);
         }

         LensConfig outputLens = null;
         BaseCorrTable table = new BaseCorrTable();
             
         // The lens and correction table are built before the upload event, so a build failure
         // returns without the form ever showing the upload state.
         result = jobContainerControl.GetActiveLensAndTableBytes(ref outputLens, ref table);
         if (result != LECResponse.SUCCESS)
         {
            return result;
         }

         //Tell GUI we are Uploading
         job_OnNativeJobMessage(0, 0, LECJobEvents.UploadLens, LECResponse.SUCCESS, ref pLen, ref pLen, ref pLen,
            ref waitMessage, ref waitMessage, ref buf, ref buf, ref result);

         //Set the device lens on the next mark object execution.
         if (currentDevice.InConfigMode == false)
         {
            Cursor.Current = Cursors.WaitCursor;
            result = device.SetDeviceConfigMode(true);
            Cursor.Current = Cursors.Default;
            if (result != LECResponse.SUCCESS)
            {
               return result; //Did not connect! 
            }
         }

         result = device.SetActiveLens(outputLens, table);
         device.ReleaseDeviceConfigMode();
         return result;
      }

      #endregion

      /// <summary>
      /// Sets the bar to a fixed value for each state. For example, ExecuteStarted sets 0,
      /// Device_BeginObjectSent sets 70 and Device_EndObjectSent sets 100.
      /// </summary>
      private void ManageProgressBar(FormState state)
      {
         switch (state)
         {
            // Progress values are fixed milestones, not real percentages. Aborting leaves the bar
            // where it is, and unlisted states reset it to 0.
            case FormState.JobEngine_SurfaceContourBuilding:
            {
               progressBar.Value = 30;
               break;
            }

            case FormState.JobEngine_LaserUploading:
            {
               progressBar.Value = 40;
               break;
            }

            case FormState.JobEngine_LensUploading:
            {
               progressBar.Value = 50;
               break;
            }

            case FormState.JobEngine_SurfaceContourUploading:
            {
               progressBar.Value = 50;
               break;
            }

            case FormState.Form_ConfigUploadComplete:
            {
               progressBar.Value = 100;
               break;
            }

            case FormState.Form_ExecuteStarted:
            {
               progressBar.Value = 0;
               break;
            }

            case FormState.JobEngine_DeviceConnecting:
            {
               progressBar.Value = 10;
               break;
            }

            case FormState.Device_WaitingIO:
            {
               progressBar.Value = 15;
               break;
            }

            case FormState.Device_WaitingIOComplete:
            {
               progressBar.Value = 20;
               break;
            }

            case FormState.Device_Executing:
            {
               progressBar.Value = 25;
               break;
            }

            case FormState.JobEngine_BuildingObject:
            {
               progressBar.Value = 30;
               break;
            }

            case FormState.Device_BeginObjectSent:
            {
               progressBar.Value = 70;
               break;
            }

            case FormState.Device_EndObjectSent:
            {
               progressBar.Value = 100;
               break;
            }

            case FormState.Device_ExecuteRepeat:
            case FormState.Device_ExecuteComplete:
            {
               progressBar.Value = 100;
               break;
            }

            case FormState.Form_Aborting:
            {
               //Keep the current progress while aborting
               break;
            }

            default:
            {
               progressBar.Value = 0;
               break;
            }
         }
      }

      /// <summary>
      /// Sets all four timing fields to 0, which UpdateTimesThread reads as not started and shows
      /// as zero times.
      /// </summary>
      void ResetCycleTimes()
      {
         cycleStartTime = 0;
         markStartTime = 0;
         lastCycleTime = 0;
         lastMarkTime = 0;
      }

      /// <summary>
      /// Validates prompt text against the object the prompt belongs to, found through
      /// currentObjectRef. Any error message is shown by the error provider on the prompt panel.
      /// </summary>
      private void ValidateString( string stringToValidate )
      {
         bool validationError = false;
         string errorString = string.Empty;

         LECBase obj = jobContainerControl.CurrentJob.GetObjectByRef(currentObjectRef);
         LECResponse result = LECResponse.SUCCESS;
         if (obj is LECBarcode)
         {
            LECBarcode barcode = obj as LECBarcode;

            result = LECLibrary.Instance.ValidateBarcodeString(barcode.CodeType, barcode.QRCodeEncodeModeType, barcode.Code39Encoding,
               barcode.Code128SubsetType, stringToValidate, ref errorString);
         }
         else
         {
            result = LECLibrary.Instance.ValidateTextString(stringToValidate, ref errorString);
         }

         if( result != LECResponse.SUCCESS )
         {
            errorProvider.SetError(panelGetString, errorString);
            validationError = true;
         }
         else
         {
            errorProvider.SetError(panelGetString, string.Empty);
         }

         //Detect Empty String Entry
         int numLength = stringToValidate.Length;
         // Accept is enabled only for non-empty text that passes validation. Barcodes are checked
         // with their own encoding settings and everything else as plain text.
         buttonMark.Enabled = ( !validationError && ( numLength > 0 ) );
      }

      #region Engine Helper Threads - NOT IN MAIN GUI THREAD!

      /// <summary>
      /// Starts six named threads, each a wait loop on its own event. It is called once from
      /// Initialize after the job is armed.
      /// </summary>
      private void CreateWorkerThreads()
      {
         buttonRepeatThread = new Thread(new ThreadStart(this.MoveButtonRepeatThread));
         // These threads are not background threads, so they keep the process alive until
         // DestroyWorkerThreads ends their loops. Only the timer thread is a background thread.
         buttonRepeatThread.IsBackground = false;
         buttonRepeatThread.Name = "MoveButtonRepeatThread";
         buttonRepeatThread.Start();

         startPreviewThread = new Thread(new ThreadStart(this.PreviewThread));
         startPreviewThread.IsBackground = false;
         startPreviewThread.Name = "PreviewThread";
         startPreviewThread.Start();

         startMarkThread = new Thread(new ThreadStart(this.InitiateMarkSequenceThread));
         startMarkThread.IsBackground = false;
         startMarkThread.Name = "InitiateMarkSequenceThread";
         startMarkThread.Start();

         startTimerThread = new Thread(new ThreadStart(this.UpdateTimesThread));
         startTimerThread.IsBackground = true;
         startTimerThread.Name = "UpdateTimesLoopThread";
         startTimerThread.Start();

         abortThread = new Thread(new ThreadStart(this.InitiateAbortSequenceThread));
         abortThread.IsBackground = false;
         abortThread.Name = "InitiateAbortSequenceThread";
         abortThread.Start();

         transformPreviewThread = new Thread(new ThreadStart(this.TransformPreviewThread));
         transformPreviewThread.IsBackground = false;
         transformPreviewThread.Name = "TransformPreviewThread";
         transformPreviewThread.Start();

         workerThreadsCreated = true;
      }

      /// <summary>
      /// Each thread is blocked in WaitOne, so besides setting Terminated, its event must be set
      /// for it to wake and see the flag.
      /// </summary>
      private void DestroyWorkerThreads()
      {
         if (workerThreadsCreated == false)
         {
            return; //Threads haven't even been started
         }

         // Terminated is set before every event, so each loop sees it on waking and returns
         // without doing more work.
         Terminated = true;
         movePreviewRepeatEvent.Set();
         startPreviewEvent.Set();
         startMarkEvent.Set();
         startTimerEvent.Set();
         abortEvent.Set();
         transformPreviewEvent.Set();

         // Each join waits at most 1 s. Threads that are not background threads and are still busy
         // in an engine call can outlive the dialog.
         buttonRepeatThread.Join(1000);

         startPreviewThread.Join(1000);
         startMarkThread.Join(1000);
         startTimerThread.Join(1000);
         abortThread.Join(1000);
         transformPreviewThread.Join(1000);
      }

      /// <summary>
      /// Worker for Preview presses. Each wake either uploads configuration or starts
      /// ExecutePreview, never both.
      /// </summary>
      private void PreviewThread()
      {
         while( Terminated == false )
         {
            startPreviewEvent.WaitOne();
            if (Terminated == true)
            {
               return;
            }

            // When an upload was accepted, this pass only uploads the configuration and returns to
            // the ready state. The operator must press again to start the preview itself.
            if (updateDevice == true)
            {
               // The laser is uploaded before the lens. A laser failure skips the lens upload too.
               if (this.updateLaser)
               {
                  updatingConfigFiles = true;
                  runtimeResponseCode = LoadActiveLaserConfigFile(currentDevice);
                  updatingConfigFiles = false;
                  if (runtimeResponseCode != LECResponse.SUCCESS)
                  {
                     ManageFormState(FormState.Form_ExecuteError, ServerEvents.DeviceEvent_No_Event);
                     // On an upload failure, continue returns to waiting for the next start
                     // signal. LastExecuted* is not updated, so the next attempt will detect the
                     // difference again.
                     continue;
                  }
               }

               if (this.updateLensConfig || this.updateSurfaceContour)
               {
                  updatingConfigFiles = true;
                  runtimeResponseCode = LoadActiveLensConfigFile(currentDevice);
                  updatingConfigFiles = false;
                  if (runtimeResponseCode != LECResponse.SUCCESS)
                  {
                     ManageFormState(FormState.Form_ExecuteError, ServerEvents.DeviceEvent_No_Event);
                     continue;
                  }
               }

               // Recording clones as the last executed settings lets later runs detect edits made
               // to the job's laser or lens after this upload.
               jobContainerControl.CurrentJob.LastExecutedLaser = jobContainerControl.CurrentJob.CurrentLaser.Clone();
               jobContainerControl.CurrentJob.LastExecutedLens = jobContainerControl.CurrentJob.CurrentLens.Clone();
               ManageFormState(FormState.Form_ConfigUploadComplete, ServerEvents.DeviceEvent_No_Event);
            }
            else
            {
               previewingBuildingNow = true;
               previewingNow = true;
               ManageFormState(FormState.Form_ExecuteStarted, ServerEvents.DeviceEvent_No_Event);
               // PreviewModeSpeed is divided by 1000 with integer division. For example, the
               // trackbar default of 5000000 is passed as 5000.
               runtimeResponseCode = jobContainerControl.CurrentJob.ExecutePreview(currentDevice, Settings.Default.PreviewModeSpeed / 1000, objectsToPreview,
                  Settings.Default.PreviewModeState);

               // On success, previewingNow stays true. It is cleared later by the JobComplete or
               // device events, not by this thread.
               if (runtimeResponseCode != LECResponse.SUCCESS)
               {
                  previewingNow = false;
                  previewingBuildingNow = false;
                  if (runtimeResponseCode == LECResponse.USER_ABORT_PROCESS)
                  {
                     ManageFormState(FormState.JobEngine_JobAbort, ServerEvents.DeviceEvent_No_Event);
                  }
                  else
                  {
                     ManageFormState(FormState.Form_ExecuteError, ServerEvents.DeviceEvent_No_Event);
                  }
               }
            }
         }
      }

      /// <summary>
      /// Repeats preview moves while a move button is held. For example, after 700 ms the steps are
      /// 30 units each, sent about every 33 ms plus the time of the engine call.
      /// </summary>
      private void MoveButtonRepeatThread()
      {
         while (Terminated == false)
         {
            // Signalled while this thread is idle and waiting. buttonMove_MouseUp waits on it, up
            // to 1 s, so that the final transform has finished before the move is treated as
            // complete.
            waitingForPreviewRepeatEvent.Set();
            // movePreviewRepeatEvent is a ManualResetEvent. While it stays set, the loop repeats
            // about every 33 ms and grows the step as the button is held longer.
            movePreviewRepeatEvent.WaitOne();
            waitingForPreviewRepeatEvent.Reset();

            if (Terminated == true)
            {
               return;
            }

            BuildTransforms((Environment.TickCount - movePreviewClickTime));
            TransformPreview();

            //Generic delay
            Thread.Sleep(33);
         }
      }

      /// <summary>
      /// Worker for Mark and Selected presses, shaped like PreviewThread. On the run path it
      /// records the current laser and lens as last executed before starting, so the next
      /// VerifyDeviceConfiguration compares against them.
      /// </summary>
      private void InitiateMarkSequenceThread()
      {
         while ( Terminated == false )
         {
            startMarkEvent.WaitOne();
            if (Terminated == true)
            {
               return;
            }

            // As in PreviewThread, an accepted upload uses up this start request. Marking begins
            // only on the next press.
            if (updateDevice == true)
            {
               if (this.updateLaser)
               {
                  updatingConfigFiles = true;
                  runtimeResponseCode = LoadActiveLaserConfigFile(currentDevice);
                  updatingConfigFiles = false;
                  if (runtimeResponseCode != LECResponse.SUCCESS)
                  {
                     ManageFormState(FormState.Form_ExecuteError, ServerEvents.DeviceEvent_No_Event);
                     continue;
                  }
               }

               if (this.updateLensConfig || this.updateSurfaceContour)
               {
                  updatingConfigFiles = true;
                  runtimeResponseCode = LoadActiveLensConfigFile(currentDevice);
                  updatingConfigFiles = false;
                  if (runtimeResponseCode != LECResponse.SUCCESS)
                  {
                     ManageFormState(FormState.Form_ExecuteError, ServerEvents.DeviceEvent_No_Event);
                     continue;
                  }
               }

               jobContainerControl.CurrentJob.LastExecutedLaser = jobContainerControl.CurrentJob.CurrentLaser.Clone();
               jobContainerControl.CurrentJob.LastExecutedLens = jobContainerControl.CurrentJob.CurrentLens.Clone();
               ManageFormState(FormState.Form_ConfigUploadComplete, ServerEvents.DeviceEvent_No_Event);
            }
            else
            {
               jobContainerControl.CurrentJob.LastExecutedLaser = jobContainerControl.CurrentJob.CurrentLaser.Clone();
               jobContainerControl.CurrentJob.LastExecutedLens = jobContainerControl.CurrentJob.CurrentLens.Clone();
               numObjects = jobContainerControl.CurrentJob.ObjectCount;
               markingNow = true;
               // The timer thread is woken before ResetCycleTimes. It sees markStartTime at 0 and
               // reports zero times until BeginJob sets the start time.
               startTimerEvent.Set();
               ResetCycleTimes();
               ManageFormState(FormState.Form_ExecuteStarted, ServerEvents.DeviceEvent_No_Event);

               //If last click was 'All' button
               if (lastButton == buttonMark)
               {
                  // The first argument tells the engine whether this is a QuickMark run. The
                  // repeat flag is read from the checkbox here, on the worker thread.
                  runtimeResponseCode = jobContainerControl.CurrentJob.ExecuteAll(
                     (currentDialogType == MarkDialogType.QuickMark),
                     checkBoxRepeat.Checked,
                     false,
                     currentDevice);
               }
               else
               {
                  runtimeResponseCode = jobContainerControl.CurrentJob.ExecuteGroup(
                     (currentDialogType == MarkDialogType.QuickMark),
                     checkBoxRepeat.Checked,
                     false,
                     currentDevice);
               }

               // On success markingNow stays true. The EndJob, abort or error handlers clear it
               // later.
               if (runtimeResponseCode != LECResponse.SUCCESS)
               {
                  markingNow = false;
                  ManageFormState(FormState.Form_ExecuteError, ServerEvents.DeviceEvent_No_Event);
               }
            }
         }
      }

      /// <summary>
      /// Background ticker for run times. After startTimerEvent it computes remaining, cycle and
      /// mark times from TickCount every timeUpdatePeriod milliseconds and posts
      /// Form_MarkTimesInvalid until markingNow turns false.
      /// </summary>
      private void UpdateTimesThread()
      {
         while (Terminated == false)
         {
            startTimerEvent.WaitOne();
            if (Terminated == true)
            {
               return;
            }

            // The timer loop only runs while markingNow is true. When marking ends, it goes back
            // to waiting for the next start signal.
            while (markingNow)
            {
               if (markStartTime > 0)
               {
                  if (lastButton == buttonMark)
                  {
                     // The remaining time is the engine's estimate minus the elapsed time, floored
                     // at 0. For example, an estimate of 3000 ms with 1200 ms elapsed leaves 1800
                     // ms.
                     estimatedTimeRemaining = jobMarkAllTime - (Environment.TickCount - markStartTime);
                  }
                  else
                  {
                     estimatedTimeRemaining = jobMarkGroupTime - (Environment.TickCount - markStartTime);
                  }
                  if (estimatedTimeRemaining < 0)
                  {
                     estimatedTimeRemaining = 0;
                  }
               }
               else
               {
                  estimatedTimeRemaining = 0;
               }

               // Between cycles ExecuteRepeat resets the times to 0, so the cycle time reads 0
               // until the next start sets cycleStartTime.
               if (cycleStartTime > 0)
               {
                  lastCycleTime = (Environment.TickCount - cycleStartTime);
               }
               else
               {
                  lastCycleTime = 0;
               }

               if (markStartTime > 0)
               {
                  lastMarkTime = (Environment.TickCount - markStartTime);
               }
               else
               {
                  lastMarkTime = 0;
               }

               ManageFormState(FormState.Form_MarkTimesInvalid, ServerEvents.DeviceEvent_No_Event);
               Thread.Sleep(timeUpdatePeriod);
            }
         }
      }

      /// <summary>
      /// Makes abort calls off the UI thread. The return to ready comes later from JobComplete or
      /// the device's Process_Abort event, and this thread reports only a failed abort call.
      /// </summary>
      private void InitiateAbortSequenceThread()
      {
         while( Terminated == false )
         {
            abortEvent.WaitOne();
            if (Terminated == true)
            {
               return;
            }

            LECResponse result = LECResponse.SUCCESS;

            if (this.currentDialogType == MarkDialogType.PreviewMark)
            {
               result = jobContainerControl.CurrentJob.AbortPreview();
            }
            else
            {
               result = jobContainerControl.CurrentJob.AbortJob();
            }

            if (result != LECResponse.SUCCESS)
            {
               ManageFormState(FormState.Form_ExecuteError, ServerEvents.DeviceEvent_No_Event);
            }
         }
      }

      /// <summary>
      /// Rebuilds FormFit and Object previews off the UI thread when their radio buttons are chosen
      /// during a preview.
      /// </summary>
      private void TransformPreviewThread()
      {
         while (Terminated == false)
         {
            transformPreviewEvent.WaitOne();
            if (Terminated == true)
            {
               return;
            }
            TransformPreview();
         }
      }

      #endregion

      /// <summary>
      /// Used by the JobEngine_RuntimeError state to build its status text.
      /// </summary>
      private string GetProcessErrorLabel(LECResponse response)
      {
         switch (response)
         {
            // A cancellation by the user gets its own message instead of the generic error text
            // with the code.
            case LECResponse.MARKINGDATA_CANCELLED:   //Canceled By User
            {
               return (LocStr.GetLocStr(4088));
            }

            default:
            {
               return (LocStr.GetLocStr(4305) + " : " + runtimeResponseCode.ToString());
            }
         }
      }

      #endregion //Private Functions

      // * ========== Event Handlers ==========

      private void ParentForm_Load(object sender, EventArgs e)
      {
         // All setup waits for Load, by which time the parent has assigned the properties and the
         // form has a handle for ManageFormState.
         Initialize();
      }

      /// <summary>
      /// Escape acts like Stop only while Stop is enabled. Arrow keys move the preview only while a
      /// preview is running.
      /// </summary>
      private void ParentForm_KeyDown(object sender, KeyEventArgs e)
      {
         switch (e.KeyCode)
         {
            case Keys.Escape:
               if (buttonStop.Enabled == true)
               {
                  StopClick();
               }
               break;

            case Keys.Left:
            case Keys.Up:
            case Keys.Right:
            case Keys.Down:
            {
               if (previewingNow == false)
               {
                  break;
               }

               // Key repeat fires KeyDown many times. The start time is taken only on the first
               // press so the step keeps growing while the key is held.
               if (moveKeyDown == false)
               {
                  moveKeyDown = true;
                  lastButton = buttonPreview;
                  ManageFormState(FormState.Form_PreviewMoving, ServerEvents.DeviceEvent_No_Event);
                  movePreviewClickTime = Environment.TickCount;
               }

               if (e.KeyCode == Keys.Left)
               {
                  lastMoveDirection = MoveDirection.XNeg;
               }
               else if (e.KeyCode == Keys.Right)
               {
                  lastMoveDirection = MoveDirection.XPos;
               }
               else if (e.KeyCode == Keys.Up)
               {
                  lastMoveDirection = MoveDirection.YPos;
               }
               else if (e.KeyCode == Keys.Down)
               {
                  lastMoveDirection = MoveDirection.YNeg;
               }

               // Keyboard moves are applied here on the UI thread, one per key-repeat event,
               // instead of through MoveButtonRepeatThread.
               BuildTransforms((Environment.TickCount - movePreviewClickTime));
               TransformPreview();
               break;
            }
         }
      }

      /// <summary>
      /// Ends a keyboard move. It clears the step, the direction and the first-press flag, so the
      /// next press starts again at the smallest step.
      /// </summary>
      private void ParentForm_KeyUp(object sender, KeyEventArgs e)
      {
         switch (e.KeyCode)
         {
            case Keys.Left:
            case Keys.Up:
            case Keys.Right:
            case Keys.Down:
            {
               if (previewingNow == true)
               {
                  ManageFormState(FormState.Form_PreviewMovingComplete, ServerEvents.DeviceEvent_No_Event);
                  currentPreviewTransform.SetToIdentity();
                  moveKeyDown = false;
                  lastMoveDirection = MoveDirection.None;
               }
               break;
            }
         }
      }

      /// <summary>
      /// Runs for every close, including the one CloseClick starts, so the workers are stopped and
      /// the library events detached however the form is closed.
      /// </summary>
      private void ParentForm_FormClosing(object sender, FormClosingEventArgs e)
      {
         DestroyWorkerThreads();
         ReleaseResources();
      }

      /// <summary>
      /// Engine callback, run on the engine's thread. It records the refs, turns the event into a
      /// FormState, and for prompt events blocks until the operator answers, then writes the answer
      /// into the ref parameters and uiResultCode. The upload helpers also call it directly with
      /// zero refs.
      /// </summary>
      private void job_OnNativeJobMessage(ulong jobRef, ulong objRef, LECJobEvents eventCode, LECResponse responseCode,
         ref int payload1, ref int payload2, ref int payload3, ref string string1, ref string string2, ref byte[] bytes1, ref byte[] bytes2, ref LECResponse uiResultCode)
      {
         // These refs are overwritten on every callback. ValidateString later uses
         // currentObjectRef to find the object a string prompt belongs to.
         currentJobRef = jobRef;
         currentObjectRef = objRef;

         LECLibrary.Instance.Log(LoggingFlag.lf_JobExecution, "MarkExecution.job_EventNotification: " + eventCode);
         // Default answer. Only the prompt cases overwrite it.
         uiResultCode = LECResponse.SUCCESS;

         switch (eventCode)
         {
            case LECJobEvents.JobComplete:
            {
               runtimeResponseCode = responseCode;
               previewingNow = false;
               markingNow = false;
               // JobComplete is raised here only for ended runs that are not normal completions.
               // User aborts and cancellations return to the ready state, and every other code
               // latches as an error.
               if (runtimeResponseCode == LECResponse.USER_ABORT_PROCESS || runtimeResponseCode == LECResponse.MARKINGDATA_CANCELLED)
               {
                  ManageFormState(FormState.JobEngine_JobAbort, ServerEvents.DeviceEvent_No_Event);
               }
               else
               {
                  ManageFormState(FormState.JobEngine_RuntimeError, ServerEvents.DeviceEvent_No_Event);
               }
               break;
            }

            case LECJobEvents.DeviceConnecting:
            {
               ManageFormState(FormState.JobEngine_DeviceConnecting, ServerEvents.DeviceEvent_No_Event);
               break;
            }

            case LECJobEvents.UploadLaser:
            {
               ManageFormState(FormState.JobEngine_LaserUploading, ServerEvents.DeviceEvent_No_Event);
               break;
            }

            case LECJobEvents.UploadLens:
            {
               ManageFormState(FormState.JobEngine_LensUploading, ServerEvents.DeviceEvent_No_Event);
               break;
            }

            case LECJobEvents.BuildingSurfaceContour:
            {
               ManageFormState(FormState.JobEngine_SurfaceContourBuilding, ServerEvents.DeviceEvent_No_Event);
               break;
            }

            case LECJobEvents.UploadSurfaceContour:
            {
               ManageFormState(FormState.JobEngine_SurfaceContourUploading, ServerEvents.DeviceEvent_No_Event);
               break;
            }

            case LECJobEvents.PreviewProgramBuilding:
            {
               ManageFormState(FormState.JobEngine_PreviewBuilding, ServerEvents.DeviceEvent_No_Event);
               break;
            }

            case LECJobEvents.PreviewProgramExecuting:
            {
               ManageFormState(FormState.JobEngine_PreviewExecuting, ServerEvents.DeviceEvent_No_Event);
               break;
            }

            case LECJobEvents.BuildingObject:
            {
               this.currentObjectName = jobContainerControl.CurrentJob.GetObjectNameByRef(objRef);
               ManageFormState(FormState.JobEngine_BuildingObject, ServerEvents.DeviceEvent_No_Event);
               break;
            }

            case LECJobEvents.UIMessageRequestString:
            {
               this.currentObjectName = jobContainerControl.CurrentJob.GetObjectNameByRef(objRef);
               // The ref strings are cleared before waiting so that nothing stale is handed back
               // if the operator skips or aborts.
               string1 = string.Empty;
               currentObjectString = string2;
               string2 = string.Empty;
               // The event is reset before the prompt is shown so that a Set left over from an
               // earlier prompt cannot release this wait early.
               userInteractionCompleteEvent.Reset();
               waitingForUserInteraction = true;
               ManageFormState(FormState.JobEngine_UIStringRequest, ServerEvents.DeviceEvent_No_Event);
               // This blocks the engine's callback thread until the operator answers. The UI is
               // updated only through BeginInvoke, so the UI thread stays free to set the event.
               userInteractionCompleteEvent.WaitOne();
               // On SUCCESS the entered text goes back through string1. USER_OMITTED_DATA and
               // USER_ABORT_PROCESS return with string1 left empty.
               uiResultCode = this.waitForUserResultCode;
               if (uiResultCode == LECResponse.SUCCESS)
               {
                  string1 = userSuppliedString;
               }
               ManageFormState(FormState.Form_SetDialogMode, ServerEvents.DeviceEvent_No_Event);
               break;
            }

            case LECJobEvents.UIMessageTextMerge:
            {
               this.currentObjectName = jobContainerControl.CurrentJob.GetObjectNameByRef(objRef);
               this.currentTextMergeFile = string2;
               // On entry payload1 is the bookmark and payload2 the line count. On SUCCESS they
               // are overwritten with the start mode and the zero-based line.
               this.currentBookmark = payload1;
               this.currentTextMergeLineCount = payload2;
               string1 = string.Empty;
               string2 = string.Empty;
               payload1 = 0;
               payload2 = 0;
               userInteractionCompleteEvent.Reset();
               waitingForUserInteraction = true;
               ManageFormState(FormState.JobEngine_UITextMergeStartRequest, ServerEvents.DeviceEvent_No_Event);
               userInteractionCompleteEvent.WaitOne();
               uiResultCode = this.waitForUserResultCode;
               if (uiResultCode == LECResponse.SUCCESS)
               {
                  payload1 = (int)userSuppliedTextMergeStart;
                  // The operator enters a one-based line number and the engine receives it
                  // zero-based. For example, line 1 is sent as 0.
                  payload2 = userSuppliedLineNumber - 1;
               }
               ManageFormState(FormState.Form_SetDialogMode, ServerEvents.DeviceEvent_No_Event);
               break;
            }

            case LECJobEvents.UIMessageSystemPrompt:
            {
               // uiResultCode keeps its default SUCCESS here, because Mark is the only enabled
               // answer for this prompt.
               currentSupplementalMessage = string1;
               // For system prompts, payload1 and payload2 are localized string ids and payload3
               // is a UIPromptIcon value. An icon value outside the three handled cases leaves the
               // previous image in place.
               currentUIPromptTitle = LocStr.GetLocStr(payload1);
               currentUIPromptMessage = LocStr.GetLocStr(payload2);
               currentUIPromptIcon = (UIPromptIcon)payload3;
               userInteractionCompleteEvent.Reset();
               waitingForUserInteraction = true;
               ManageFormState(FormState.JobEngine_UIMessageRequest, ServerEvents.DeviceEvent_No_Event);
               userInteractionCompleteEvent.WaitOne();
               ManageFormState(FormState.Form_SetDialogMode, ServerEvents.DeviceEvent_No_Event);
               break;
            }

            case LECJobEvents.UIMessageCustomPrompt:
            {
               this.currentObjectName = jobContainerControl.CurrentJob.GetObjectNameByRef(objRef);
               this.currentUIPromptTitle = string1;
               currentUIPromptMessage = string2;
               userInteractionCompleteEvent.Reset();
               waitingForUserInteraction = true;
               ManageFormState(FormState.JobEngine_UIMessageCustomRequest, ServerEvents.DeviceEvent_No_Event);
               userInteractionCompleteEvent.WaitOne();
               uiResultCode = this.waitForUserResultCode;
               ManageFormState(FormState.Form_SetDialogMode, ServerEvents.DeviceEvent_No_Event);
               break;
            }

            case LECJobEvents.InitializingMotionConnections:
            {
               ManageFormState(FormState.JobEngine_InitializingMotionConnections, ServerEvents.DeviceEvent_No_Event);
               break;
            }

            //All cases but break above
            case LECJobEvents.PreviewCheck:
            // These engine progress events all show the motion-controller initializing state.
            case LECJobEvents.TrackStart:
            case LECJobEvents.TrackStop:
            case LECJobEvents.RampStart:
            case LECJobEvents.RampStop:
            case LECJobEvents.SmartMarkuCheck:
            case LECJobEvents.DevicePreCheck:
            case LECJobEvents.Mark3dDataPreCheck:
            case LECJobEvents.MarkingDataConversion:
            case LECJobEvents.MarkingDataSend:
            case LECJobEvents.JumpTablePreCheck:
            case LECJobEvents.ParameterConversion:
            case LECJobEvents.ConversionNotAllowed:
            case LECJobEvents.ConversionComplete:
            {
               ManageFormState(FormState.JobEngine_InitializingMotionControllers, ServerEvents.DeviceEvent_No_Event);
               break;
            }
         }
      }

      /// <summary>
      /// Device callback, run on a library thread. It decodes highPayload, updates timers, counters
      /// and busy flags, and posts the matching FormState.
      /// </summary>
      private void device_EventNotification(string deviceID, uint highPayload, uint lowPayload)
      {
         LECLibrary.Instance.Log(LoggingFlag.DeviceEvents, "MarkExecution.device_EventNotification: HIGH: " + (highPayload).ToString() + "  LOW: " + (lowPayload).ToString());

         uint devendidhigh = highPayload & 0xffff;
         // highPayload carries two 16-bit fields. The low half selects the event group and the
         // high half selects the event within that group. For example, 0x00035040 gives 0x5040 as
         // the group and 3 as the sub-event.
         uint devendidlow = highPayload >> 16;
         // The outer switch dispatches on the low half only. Runtime object, connection, abort and
         // fault events are all nested under a single group value, so they are matched on the high
         // half further down.
         switch (devendidhigh)
         {
            case (uint)ServerEvents.DeviceEvent_BeginJob:
            {
               maskDeviceEndJob = false;
               // In QuickMark the cycle starts at BeginJob. In other modes cycleStartTime is set
               // only by the input-wait Begin_Object event, so cycle time then includes the wait
               // for the start signal.
               if (currentDialogType == MarkDialogType.QuickMark)
               {
                  cycleStartTime = Environment.TickCount;
               }
               markStartTime = Environment.TickCount;
               ManageFormState(FormState.Device_Executing, ServerEvents.DeviceEvent_No_Event);
               LECLibrary.Instance.Log(LoggingFlag.DeviceEvents, "MarkExecution.device_EventNotification: BeginJobEvent");
               break;
            }

            case (uint)ServerEvents.DeviceEvent_EndJob:
            {
               cycleCounter += 1;
               // Environment.TickCount is a signed millisecond counter that wraps. Differences
               // taken by int subtraction stay correct across one wrap, as long as the interval is
               // under about 24.8 days.
               lastCycleTime = Environment.TickCount - cycleStartTime;
               // For example, BeginJob at tick 10000 and EndJob at tick 11470 give a mark time of
               // 1470 ms.
               lastMarkTime = Environment.TickCount - markStartTime;
               // displayMode is fixed from the Repeat checkbox when the run starts. With repeat
               // on, markingNow stays true so UpdateTimesThread keeps ticking across cycles.
               if (displayMode == RepeatState.None) //Single Cycle Only, end process 
               {
                  previewingNow = false;
                  markingNow = false;
                  if (maskDeviceEndJob == false)
                  {
                     ManageFormState(FormState.Device_ExecuteComplete, ServerEvents.DeviceEvent_No_Event);
                  }
               }
               else //Update Times
               {
                  markingNow = true;
                  if (maskDeviceEndJob == false)
                  {
                     ManageFormState(FormState.Device_ExecuteRepeat, ServerEvents.DeviceEvent_No_Event);
                  }
               }
               // The mask only suppresses a single EndJob and is cleared here whichever branch
               // ran. BeginJob also clears it.
               maskDeviceEndJob = false;
               LECLibrary.Instance.Log(LoggingFlag.DeviceEvents, "MarkExecution.device_EventNotification: EndJobEvent");
               break;
            }

            // Only logged. No state changes.
            case 0x4:            //RegisterData
            {
               LECLibrary.Instance.Log(LoggingFlag.DeviceEvents, "MarkExecution.device_EventNotification: RegisterData");
               break;
            }

            case 0x5040:
            {
               switch (devendidlow)
               {
                  case (uint)ServerEvents.DeviceEvent_Begin_Object:
                  {
                     // A lowPayload of UInt16.MaxValue means the device is waiting for its start
                     // input, not sending a real object. That is why the cycle timer starts here
                     // and not at the first object.
                     if (lowPayload == UInt16.MaxValue)
                     {
                        cycleStartTime = Environment.TickCount;
                        ManageFormState(FormState.Device_WaitingIO, ServerEvents.DeviceEvent_No_Event);
                        LECLibrary.Instance.Log(LoggingFlag.DeviceEvents, "MarkExecution.device_EventNotification: WaitingForStartMark");
                     }
                     else if (lowPayload < jobContainerControl.CurrentJob.ObjectList.Count)
                     {
                        // The payload is an index into the job's full object list. An index past
                        // the end shows the name Error instead of throwing.
                        this.currentObjectName = jobContainerControl.CurrentJob.ObjectList[(Int32)lowPayload].ObjectName;
                        this.currentObjIndex = (Int32)lowPayload;
                        ManageFormState(FormState.Device_BeginObjectSent, ServerEvents.DeviceEvent_No_Event);
                        LECLibrary.Instance.Log(LoggingFlag.DeviceEvents, "MarkExecution.device_EventNotification: Begin_Object");
                     }
                     else
                     {
                        this.currentObjectName = "Error";
                        ManageFormState(FormState.Device_BeginObjectSent, ServerEvents.DeviceEvent_No_Event);
                        LECLibrary.Instance.Log(LoggingFlag.lf_Always, "MarkExecution.device_EventNotification: Begin_Object: Error");
                     }
                     break;
                  }  //BeginObject

                  case (uint)ServerEvents.DeviceEvent_End_Object:
                  {
                     // The same UInt16.MaxValue sentinel marks the end of the input wait. This
                     // pairs with the Begin_Object case above.
                     if (lowPayload == UInt16.MaxValue)
                     {
                        ManageFormState(FormState.Device_WaitingIOComplete, ServerEvents.DeviceEvent_No_Event);
                        LECLibrary.Instance.Log(LoggingFlag.DeviceEvents, "MarkExecution.device_EventNotification: WaitingForStartMark - Complete");
                     }
                     else
                     {
                        ManageFormState(FormState.Device_EndObjectSent, ServerEvents.DeviceEvent_No_Event);
                        LECLibrary.Instance.Log(LoggingFlag.DeviceEvents, "MarkExecution.device_EventNotification: End_Object");
                     }
                     break;
                  }

                  case (uint)ServerEvents.DeviceEvent_Connection_Lost:
                  {
                     // Uploading laser or lens data releases the device's config mode, which can
                     // raise a connection-lost event. It is ignored while updatingConfigFiles is
                     // set so a normal upload is not reported as a lost device.
                     if ( !updatingConfigFiles )
                     {
                        previewingNow = false;
                        markingNow = false;
                        ManageFormState(FormState.Device_ConnectionLost, ServerEvents.DeviceEvent_No_Event);
                     }
                     LECLibrary.Instance.Log(LoggingFlag.lf_Always, "MarkExecution.device_EventNotification: Connection_Lost");
                     break;
                  }

                  case (uint)ServerEvents.DeviceEvent_Process_Abort:
                  {
                     // While the interlock latch is set, an abort raised by the device must not
                     // return the form to the ready state. The interlock message stays visible
                     // until Laser_PS_Enabled clears the latch.
                     if (!interlockLatch)
                     {
                        previewingNow = false;
                        markingNow = false;
                        ManageFormState(FormState.Device_AbortComplete, ServerEvents.DeviceEvent_No_Event);
                     }
                     LECLibrary.Instance.Log(LoggingFlag.lf_Always, "MarkExecution.device_EventNotification: ProcessAbort");
                     break;
                  }

                  //Device Error Events
                  case (uint)ServerEvents.DeviceEvent_Device_Fault:
                  case (uint)ServerEvents.DeviceEvent_EUP_File_Missing:
                  case (uint)ServerEvents.DeviceEvent_EUP_Integrity_Error:
                  case (uint)ServerEvents.DeviceEvent_No_Controller_Rsrvd:
                  case (uint)ServerEvents.DeviceEvent_Stack_Overflow:
                  case (uint)ServerEvents.DeviceEvent_PSU_Overcurrent:
                  case (uint)ServerEvents.DeviceEvent_PSU_Overvoltage:
                  case (uint)ServerEvents.DeviceEvent_Laser_Argon_Fault:
                  case (uint)ServerEvents.DeviceEvent_Laser_Kr_Fault:
                  case (uint)ServerEvents.DeviceEvent_Laser_HeNe_Fault:
                  case (uint)ServerEvents.DeviceEvent_Laser_DPSS_Fault:
                  case (uint)ServerEvents.DeviceEvent_Laser_CO2_Fault:
                  case (uint)ServerEvents.DeviceEvent_Controller_CAN_Fault:
                  case (uint)ServerEvents.DeviceEvent_ScanHead_Over_Temp:
                  case (uint)ServerEvents.DeviceEvent_PSU_Over_Temp:
                  case (uint)ServerEvents.DeviceEvent_Motion_Motor_Overload:
                  case (uint)ServerEvents.DeviceEvent_Beam_Block_Shutter_Fault:
                  case (uint)ServerEvents.DeviceEvent_Scanhead_T4_FPGA_Reset:
                  case (uint)ServerEvents.DeviceEvent_BlockShutter_Comm_Error:
                  case (uint)ServerEvents.DeviceEvent_Scanhead_FPGA_Configure_Failed:
                  {
                     previewingNow = false;
                     markingNow = false;
                     // The sub-event value is passed through as a ServerEvents value so
                     // InvokeManageFormState can look up its display text.
                     ManageFormState(FormState.Device_ErrorEvent, (ServerEvents)devendidlow);
                     LECLibrary.Instance.Log(LoggingFlag.lf_Always, "MarkExecution.device_EventNotification: " + LECLibrary.Instance.GetDeviceErrorEventString((ServerEvents)devendidlow));
                     break;
                  }

                  //Device Error Events - have a second optional payload
                  case (uint)ServerEvents.DeviceEvent_Laser_PS_Not_Enabled:
                  {
                     interlockLatch = true;
                     previewingNow = false;
                     markingNow = false;
                     // For this event, lowPayload carries a response code. Device_InterlockAssert
                     // prints it as an integer next to its message.
                     runtimeResponseCode = (LECResponse)(int)lowPayload;
                     ManageFormState(FormState.Device_InterlockAssert, ServerEvents.DeviceEvent_No_Event);
                     LECLibrary.Instance.Log(LoggingFlag.lf_Always, "MarkExecution.device_EventNotification: InterlockAssert");
                     break;
                  }

                  case (uint)ServerEvents.DeviceEvent_Laser_PS_Enabled:
                  {
                     interlockLatch = false;
                     ManageFormState(FormState.Device_InterlockDeassert, ServerEvents.DeviceEvent_No_Event);
                     LECLibrary.Instance.Log(LoggingFlag.lf_Always, "MarkExecution.device_EventNotification: InterlockDeassert");
                     break;
                  }

                  //Device Error Events - IN HIGH PRIORITY SERVICE LOOP
                  case (uint)ServerEvents.DeviceEvent_JumpCompError:
                  {
                     previewingNow = false;
                     markingNow = false;
                     ManageFormState(FormState.Device_ErrorEvent, (ServerEvents)devendidlow);
                     LECLibrary.Instance.Log(LoggingFlag.lf_Always, "MarkExecution.device_EventNotification: " + LECLibrary.Instance.GetDeviceErrorEventString((ServerEvents)devendidlow));
                     break;
                  }

                  //Device Error Events - IN HIGH PRIORITY SERVICE LOOP AND have a second optional payload
                  case (uint)ServerEvents.DeviceEvent_TagNotFound:
                  {
                     runtimeResponseCode = (LECResponse)(int)lowPayload;
                     previewingNow = false;
                     markingNow = false;
                     ManageFormState(FormState.Device_ErrorEvent, (ServerEvents)devendidlow);
                     LECLibrary.Instance.Log(LoggingFlag.lf_Always, "MarkExecution.device_EventNotification: " + LECLibrary.Instance.GetDeviceErrorEventString((ServerEvents)devendidlow));
                     break;
                  }

                  default:
                  {
                     // Any unrecognised sub-event in this group is treated as an error. Its
                     // lowPayload is shown as the response code in the general-error label.
                     runtimeResponseCode = (LECResponse)(int)lowPayload;
                     previewingNow = false;
                     markingNow = false;
                     ManageFormState(FormState.Device_GeneralError, ServerEvents.DeviceEvent_No_Event);
                     LECLibrary.Instance.Log(LoggingFlag.lf_Always, "MarkExecution.device_EventNotification: Unknown");
                     break;
                  }
               }
               break;    //Runtime Device Events
            }
         }
      }

      // * ========== Event Handlers ==========

      private void comboBoxDeviceList_DropDown(object sender, System.EventArgs e)
      {
        // The list is rebuilt from the available devices each time it is opened.
        this.comboBoxDeviceList.Items.Clear();

        // Only devices that the detection manager reports as available are listed, so the earlier
        // message item goes away.
        BaseDetectedDevice[] deviceArray = LECDetectionManager.Instance.DeviceListArray;
        foreach( BaseDetectedDevice device in deviceArray )
        {
          if (LECDetectionManager.Instance.DeviceAvailable(device) == true)
          {
            this.comboBoxDeviceList.Items.Add(device);
          }
        }
      }

      private void comboBoxDeviceList_DropDownClosed(object sender, System.EventArgs e)
      {
         // Closing the list with nothing chosen puts the no-device text back as the only item, so
         // the list never shows up empty.
         if (this.comboBoxDeviceList.SelectedItem == null)
         {
            this.comboBoxDeviceList.Items.Add(LocStr.GetLocStr(2071));
            this.comboBoxDeviceList.SelectedIndex = 0;
            ManageFormState(FormState.Form_NoDevice, ServerEvents.DeviceEvent_No_Event);
         }
         else
         {
            if ( this.comboBoxDeviceList.SelectedItem is BaseDetectedDevice )
            {
               // The chosen device is recorded as the last used device, which connection mode 1 in
               // Initialize picks on a later open.
               LECDetectionManager.Instance.LastUsedDevice = this.comboBoxDeviceList.SelectedItem as BaseDetectedDevice;
            }
            ManageFormState(FormState.Form_Idle, ServerEvents.DeviceEvent_No_Event);
         }
      }

      /// <summary>
      /// UI-thread half of a run started by Mark (All) or Selected. It checks the device, job path,
      /// bounds and configuration in that order, and any of these can stop the run with a dialog.
      /// It then fixes the repeat mode and signals the worker.
      /// </summary>
      private void buttonExecute_Click(object sender, System.EventArgs e)
      {
         // While a prompt is waiting, the Mark and Selected buttons answer it instead of starting
         // a run.
         if (waitingForUserInteraction)
         {
            ProcessWaitForUserComplete(sender);
            return;
         }

         //Validate our device still exists
         if (this.comboBoxDeviceList.SelectedItem != null && this.comboBoxDeviceList.SelectedItem is BaseDetectedDevice)
         {
            currentDevice = this.comboBoxDeviceList.SelectedItem as BaseDetectedDevice;
         }
         else
         {
            taskdialog.Show( this.Handle, 
               LocStr.GetLocStr(2291), LocStr.GetLocStr(2140), MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
         }

         // Disabled before the checks so that a second press cannot queue another run while the
         // dialogs are open.
         buttonMark.Enabled = false;
         buttonSelected.Enabled = false;
         buttonPreview.Enabled = false;

         // On the first execution, if we are using the non execute mode switch to it.
         if ( this.currentDialogType != MarkDialogType.QuickMark && this.currentDialogType != MarkDialogType.Run)
         {
            this.currentDialogType = MarkDialogType.Run;
            ManageFormState(FormState.Form_SetDialogMode, ServerEvents.DeviceEvent_No_Event);
         }

         // lastButton records whether All or Selected started the run. VerifyObjectBounds, the
         // execute call and the time estimate all depend on it.
         if (sender is Button)
         {
            this.lastButton = sender as Button;
         }

         //Verify Job Path is valid for true overwrite Jobs
         DialogResult jobStatus = VerifyJobPath();
         if (jobStatus == DialogResult.Cancel)
         {
            ManageFormState(FormState.Form_NoJobPath, ServerEvents.DeviceEvent_No_Event);
            return;
         }

         //Verify object bounds
         jobStatus = VerifyObjectBounds();
         if (jobStatus == DialogResult.Cancel)
         {
            ManageFormState(FormState.Form_ObjectOutOfBounds, ServerEvents.DeviceEvent_No_Event);
            return;
         }

         DialogResult updateStatus = DialogResult.None;
         //Check device configuration VALIDITY
         //If the updateStatus is yes then we have already acknowledged that the current configuration
         //doesn't match the contents of the job.
         LECResponse result = VerifyDeviceConfiguration(out updateStatus);
         if (result != LECResponse.SUCCESS)
         {
            return;
         }
         else if(updateStatus == DialogResult.Cancel)
         {
            ManageFormState(FormState.Form_ConfigUploadCanceled, ServerEvents.DeviceEvent_No_Event);
            return; //Cancel Button or Cancel Form
         }

         if (updateStatus == DialogResult.Yes)
         {
            this.updateDevice = true;
         }
         else
         {
            this.updateDevice = false;
         }

         // The repeat mode is fixed here, before the worker is signalled, so that EndJob handling
         // matches the choice made at start.
         if (checkBoxRepeat.Checked == true)
         {
            displayMode = RepeatState.RepeatEnabled;
         }
         else
         {
            displayMode = RepeatState.None;
         }

         ExecuteClick();
      }

      /// <summary>
      /// The caption is passed on so PreviewClick can tell a finish-move press from a start press.
      /// </summary>
      private void buttonPreview_Click(object sender, EventArgs e)
      {
         if (sender is Button)
         {
            PreviewClick((sender as Button).Text);
         }
      }

      private void buttonStop_Click(object sender, System.EventArgs e)
      {
         // All buttons are disabled first so that a second click cannot arrive before the abort or
         // prompt answer takes effect.
         buttonStop.Enabled = false;
         buttonMark.Enabled = false;
         buttonSelected.Enabled = false;
         buttonPreview.Enabled = false;
         if (waitingForUserInteraction)
         {
            ProcessWaitForUserComplete(sender);
            return;
         }

         StopClick();
      }

      private void buttonClose_Click(object sender, System.EventArgs e)
      {
         CloseClick();
      }

      /// <summary>
      /// Saves the chosen mode straight away. While a preview is running, the engine is asked to
      /// redraw in the new mode.
      /// </summary>
      private void radioButtonPreviewMode_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
      {
         if (sender == this.radioButtonExtents)
         {
            Settings.Default.PreviewModeState = PreviewMode.pm_Extents;
            if (previewingNow)
            {
               TransformPreview();
            }
         }
         else if (sender == this.radioButtonBounds)
         {
            Settings.Default.PreviewModeState = PreviewMode.Bounds;
            if (previewingNow)
            {
               TransformPreview();
            }
         }
         else if (sender == this.radioButtonFormfit)
         {
            Settings.Default.PreviewModeState = PreviewMode.FormFit;
            // FormFit and Object previews are rebuilt on TransformPreviewThread, while Extents and
            // Bounds are rebuilt inline on the UI thread.
            if (previewingNow)
            {
               transformPreviewEvent.Set();
            }
         }
         else if (sender == this.radioButtonObject)
         {
            Settings.Default.PreviewModeState = PreviewMode.Object;
            if (previewingNow)
            {
               transformPreviewEvent.Set();
            }
         }
      }

      private void trackBarSpeed_MouseHover(object sender, EventArgs e)
      {
         this.toolTip1.SetToolTip(this.trackBarSpeed, GetTrackbarToolTipText());
      }

      /// <summary>
      /// Saves the speed, updates the tooltip and resends the preview at the new speed with the
      /// current step, which is identity unless a move is held.
      /// </summary>
      private void trackBarSpeed_Scroll(object sender, EventArgs e)
      {
         Settings.Default.PreviewModeSpeed = this.trackBarSpeed.Value;
         this.toolTip1.SetToolTip(this.trackBarSpeed, GetTrackbarToolTipText());
         TransformPreview();
      }

      private void buttonMove_MouseDown(object sender, MouseEventArgs e)
      {
         // Moves are ignored until a preview is running and its program is no longer being built.
         if (previewingNow == false || previewingBuildingNow == true)
         {
            return;
         }
         lastButton = buttonPreview;

         ManageFormState(FormState.Form_PreviewMoving, ServerEvents.DeviceEvent_No_Event);
         if (sender == this.buttonXPos)
         {
            lastMoveDirection = MoveDirection.XPos;
         }
         else if (sender == this.buttonXNeg)
         {
            lastMoveDirection = MoveDirection.XNeg;
         }
         else if (sender == this.buttonYPos)
         {
            lastMoveDirection = MoveDirection.YPos;
         }
         else if (sender == this.buttonYNeg)
         {
            lastMoveDirection = MoveDirection.YNeg;
         }
         // The timer starts at the press, so the first step is 1 unit.
         movePreviewClickTime = Environment.TickCount;
         
         movePreviewRepeatEvent.Set();
      }

      private void buttonMove_MouseUp(object sender, MouseEventArgs e)
      {
         // Resetting stops the repeat loop. The wait then lets any move still in progress finish
         // before the transform is cleared below.
         movePreviewRepeatEvent.Reset();
         this.waitingForPreviewRepeatEvent.WaitOne(1000);

         if (previewingNow == false || previewingBuildingNow == true)
         {
            return;
         }

         ManageFormState(FormState.Form_PreviewMovingComplete, ServerEvents.DeviceEvent_No_Event);
         
         currentPreviewTransform.SetToIdentity();
         lastMoveDirection = MoveDirection.None;
      }

      private void trackBarSpeed_KeyDown(object sender, KeyEventArgs e)
      {
         //Disable tracking bar arrow keys
         e.Handled = true;
      }

      /// <summary>
      /// Saved at once, so the next CurrentDialogType assignment restores the same value.
      /// </summary>
      private void checkBoxRepeat_CheckedChanged(object sender, System.EventArgs e)
      {
         Properties.Settings.Default.ProcessRepeat = this.checkBoxRepeat.Checked;
      }

      /// <summary>
      /// Runs on every edit, including the clear and refill done by the string-prompt state.
      /// </summary>
      private void textBoxUserSuppliedString_TextChanged(object sender, EventArgs e)
      {
         ValidateString(this.textBoxUserSuppliedString.Text);
      }

      private void buttonForm_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
      {
         switch (e.KeyCode)
         {
            case Keys.Left:
            case Keys.Up:
            case Keys.Right:
            case Keys.Down:
            {
               // Marking arrow keys as input keys stops them from moving focus between buttons, so
               // ParentForm_KeyDown gets them for preview moves.
               e.IsInputKey = true;
               break;
            }
         }
      }

      /// <summary>
      /// The choice is stored at once. The engine thread reads it after the wait, when the operator
      /// accepts.
      /// </summary>
      private void radioButtonTextMerge_Click(object sender, EventArgs e)
      {
         if (sender == radioButtonFileStart)
         {
            userSuppliedTextMergeStart = LECCommonLib.TextMergeStart.BeginningOfFile;
            this.textBoxTextMergeLineNum.ReadOnly = true;
            this.textBoxTextMergeLineNum.Enabled = false;
         }
         else if (sender == radioButtonLineNumber)
         {
            userSuppliedTextMergeStart = LECCommonLib.TextMergeStart.LineNumber;
            // Only the line-number option makes the box editable. The other two options lock it.
            this.textBoxTextMergeLineNum.ReadOnly = !this.radioButtonLineNumber.Checked;
            this.textBoxTextMergeLineNum.Enabled = this.radioButtonLineNumber.Checked;
         }
         else if (sender == radioButtonBookmark)
         {
            userSuppliedTextMergeStart = LECCommonLib.TextMergeStart.Bookmark;
            this.textBoxTextMergeLineNum.ReadOnly = true;
            this.textBoxTextMergeLineNum.Enabled = false;
         }
      }

      /// <summary>
      /// For example, with 250 lines, typing 300, 0 or a letter is undone, and the last valid
      /// number stays in userSuppliedLineNumber.
      /// </summary>
      private void textBoxTextMergeLineNum_TextChanged(object sender, EventArgs e)
      {
         int textNumber = 0;
         if (Int32.TryParse(this.textBoxTextMergeLineNum.Text, out textNumber))
         {
            // A value that is out of range or not a number is undone, so userSuppliedLineNumber
            // always stays within 1 to currentTextMergeLineCount.
            if (textNumber <= 0 || textNumber > currentTextMergeLineCount)
            {
               this.textBoxTextMergeLineNum.Undo();
            }
            else
            {
               this.userSuppliedLineNumber = textNumber;
            }
         }
         else
         {
            this.textBoxTextMergeLineNum.Undo();
         }
      }

      #region Component Designer generated code

      /// <summary>
      /// Designer layout. The five panels share one location and size and are stacked, and the
      /// state handler's BringToFront picks which one shows. The trackbar's 1000000 to 10000000
      /// range is what Initialize clamps the saved speed to.
      /// </summary>
      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MarkExecution));
         this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.iOStatusToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.somethingElseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.buttonMark = new System.Windows.Forms.Button();
         this.imageList = new System.Windows.Forms.ImageList(this.components);
         this.buttonStop = new System.Windows.Forms.Button();
         this.buttonClose = new System.Windows.Forms.Button();
         this.buttonSelected = new System.Windows.Forms.Button();
         this.toolStripCurrent = new System.Windows.Forms.ToolStrip();
         this.toolStripLabelCycleTimeLabel = new System.Windows.Forms.ToolStripLabel();
         this.toolStripLabelCycleTime = new System.Windows.Forms.ToolStripLabel();
         this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
         this.toolStripLabelMarkTimeLabel = new System.Windows.Forms.ToolStripLabel();
         this.toolStripLabelMarkTime = new System.Windows.Forms.ToolStripLabel();
         this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
         this.toolStripLabelCycleCountLabel = new System.Windows.Forms.ToolStripLabel();
         this.toolStripLabelCycleCount = new System.Windows.Forms.ToolStripLabel();
         this.panelExecute = new System.Windows.Forms.Panel();
         this.labelLastCycleTime = new System.Windows.Forms.Label();
         this.labelRemainingTime = new System.Windows.Forms.Label();
         this.progressBar = new System.Windows.Forms.ProgressBar();
         this.checkBoxRepeat = new System.Windows.Forms.CheckBox();
         this.labelProcessStatus = new System.Windows.Forms.Label();
         this.comboBoxDeviceList = new System.Windows.Forms.ComboBox();
         this.panelGetString = new System.Windows.Forms.Panel();
         this.labelObjectName = new System.Windows.Forms.Label();
         this.textBoxUserSuppliedString = new System.Windows.Forms.TextBox();
         this.panelUIPrompt = new System.Windows.Forms.Panel();
         this.pictureBoxUIPromptIcon = new System.Windows.Forms.PictureBox();
         this.labelUIPromptMessage = new System.Windows.Forms.Label();
         this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
         this.panelTextMerge = new System.Windows.Forms.Panel();
         this.labelAvailableLines = new System.Windows.Forms.Label();
         this.textBoxTextMergeBookmark = new System.Windows.Forms.TextBox();
         this.textBoxTextMergeLineNum = new System.Windows.Forms.TextBox();
         this.radioButtonBookmark = new System.Windows.Forms.RadioButton();
         this.radioButtonLineNumber = new System.Windows.Forms.RadioButton();
         this.radioButtonFileStart = new System.Windows.Forms.RadioButton();
         this.labelTextMergeMessage = new System.Windows.Forms.Label();
         this.panelPreviewMark = new System.Windows.Forms.Panel();
         this.buttonYNeg = new System.Windows.Forms.Button();
         this.buttonXPos = new System.Windows.Forms.Button();
         this.buttonXNeg = new System.Windows.Forms.Button();
         this.buttonYPos = new System.Windows.Forms.Button();
         this.radioButtonObject = new System.Windows.Forms.RadioButton();
         this.radioButtonFormfit = new System.Windows.Forms.RadioButton();
         this.radioButtonBounds = new System.Windows.Forms.RadioButton();
         this.radioButtonExtents = new System.Windows.Forms.RadioButton();
         this.labelScanSpeed = new System.Windows.Forms.Label();
         this.trackBarSpeed = new System.Windows.Forms.TrackBar();
         this.buttonPreview = new System.Windows.Forms.Button();
         this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
         this.toolStripCurrent.SuspendLayout();
         this.panelExecute.SuspendLayout();
         this.panelGetString.SuspendLayout();
         this.panelUIPrompt.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.pictureBoxUIPromptIcon)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
         this.panelTextMerge.SuspendLayout();
         this.panelPreviewMark.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.trackBarSpeed)).BeginInit();
         this.SuspendLayout();
         // 
         // viewToolStripMenuItem
         // 
         this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.iOStatusToolStripMenuItem,
            this.somethingElseToolStripMenuItem});
         this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
         this.viewToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
         this.viewToolStripMenuItem.Text = "View";
         // 
         // iOStatusToolStripMenuItem
         // 
         this.iOStatusToolStripMenuItem.Name = "iOStatusToolStripMenuItem";
         this.iOStatusToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
         this.iOStatusToolStripMenuItem.Text = "IO Status";
         // 
         // somethingElseToolStripMenuItem
         // 
         this.somethingElseToolStripMenuItem.Name = "somethingElseToolStripMenuItem";
         this.somethingElseToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
         this.somethingElseToolStripMenuItem.Text = "Something Else...";
         // 
         // buttonMark
         // 
         this.buttonMark.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.buttonMark.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
         this.buttonMark.ImageIndex = 1;
         this.buttonMark.ImageList = this.imageList;
         this.buttonMark.Location = new System.Drawing.Point(452, 12);
         this.buttonMark.Name = "buttonMark";
         this.buttonMark.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
         this.buttonMark.Size = new System.Drawing.Size(125, 35);
         this.buttonMark.TabIndex = 0;
         this.buttonMark.Text = "ALL";
         this.buttonMark.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
         this.buttonMark.UseVisualStyleBackColor = true;
         this.buttonMark.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.buttonForm_PreviewKeyDown);
         this.buttonMark.Click += new System.EventHandler(this.buttonExecute_Click);
         // 
         // imageList
         // 
         this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
         this.imageList.TransparentColor = System.Drawing.Color.Magenta;
         this.imageList.Images.SetKeyName(0, "stop.bmp");
         this.imageList.Images.SetKeyName(1, "go.bmp");
         this.imageList.Images.SetKeyName(2, "close.bmp");
         // 
         // buttonStop
         // 
         this.buttonStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.buttonStop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
         this.buttonStop.ImageIndex = 0;
         this.buttonStop.ImageList = this.imageList;
         this.buttonStop.Location = new System.Drawing.Point(452, 135);
         this.buttonStop.Name = "buttonStop";
         this.buttonStop.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
         this.buttonStop.Size = new System.Drawing.Size(125, 35);
         this.buttonStop.TabIndex = 2;
         this.buttonStop.Text = "STOP";
         this.buttonStop.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
         this.buttonStop.UseVisualStyleBackColor = true;
         this.buttonStop.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.buttonForm_PreviewKeyDown);
         this.buttonStop.Click += new System.EventHandler(this.buttonStop_Click);
         // 
         // buttonClose
         // 
         this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.buttonClose.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
         this.buttonClose.ImageIndex = 2;
         this.buttonClose.ImageList = this.imageList;
         this.buttonClose.Location = new System.Drawing.Point(452, 176);
         this.buttonClose.Name = "buttonClose";
         this.buttonClose.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
         this.buttonClose.Size = new System.Drawing.Size(125, 35);
         this.buttonClose.TabIndex = 3;
         this.buttonClose.Text = "CLOSE";
         this.buttonClose.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
         this.buttonClose.UseVisualStyleBackColor = true;
         this.buttonClose.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.buttonForm_PreviewKeyDown);
         this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
         // 
         // buttonSelected
         // 
         this.buttonSelected.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.buttonSelected.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
         this.buttonSelected.ImageIndex = 1;
         this.buttonSelected.ImageList = this.imageList;
         this.buttonSelected.Location = new System.Drawing.Point(452, 53);
         this.buttonSelected.Name = "buttonSelected";
         this.buttonSelected.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
         this.buttonSelected.Size = new System.Drawing.Size(125, 35);
         this.buttonSelected.TabIndex = 1;
         this.buttonSelected.Text = "SELECTED";
         this.buttonSelected.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         this.buttonSelected.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
         this.buttonSelected.UseVisualStyleBackColor = true;
         this.buttonSelected.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.buttonForm_PreviewKeyDown);
         this.buttonSelected.Click += new System.EventHandler(this.buttonExecute_Click);
         // 
         // toolStripCurrent
         // 
         this.toolStripCurrent.Dock = System.Windows.Forms.DockStyle.Bottom;
         this.toolStripCurrent.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
         this.toolStripCurrent.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabelCycleTimeLabel,
            this.toolStripLabelCycleTime,
            this.toolStripSeparator1,
            this.toolStripLabelMarkTimeLabel,
            this.toolStripLabelMarkTime,
            this.toolStripSeparator2,
            this.toolStripLabelCycleCountLabel,
            this.toolStripLabelCycleCount});
         this.toolStripCurrent.Location = new System.Drawing.Point(0, 241);
         this.toolStripCurrent.Name = "toolStripCurrent";
         this.toolStripCurrent.Size = new System.Drawing.Size(589, 25);
         this.toolStripCurrent.TabIndex = 21;
         this.toolStripCurrent.Text = "toolStrip1";
         // 
         // toolStripLabelCycleTimeLabel
         // 
         this.toolStripLabelCycleTimeLabel.Font = new System.Drawing.Font("Segoe UI", 9F);
         this.toolStripLabelCycleTimeLabel.Margin = new System.Windows.Forms.Padding(10, 1, 0, 2);
         this.toolStripLabelCycleTimeLabel.Name = "toolStripLabelCycleTimeLabel";
         this.toolStripLabelCycleTimeLabel.Size = new System.Drawing.Size(66, 22);
         this.toolStripLabelCycleTimeLabel.Text = "Cycle time:";
         // 
         // toolStripLabelCycleTime
         // 
         this.toolStripLabelCycleTime.AutoSize = false;
         this.toolStripLabelCycleTime.Name = "toolStripLabelCycleTime";
         this.toolStripLabelCycleTime.Size = new System.Drawing.Size(100, 22);
         this.toolStripLabelCycleTime.Text = "1.4 s";
         this.toolStripLabelCycleTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // toolStripSeparator1
         // 
         this.toolStripSeparator1.ForeColor = System.Drawing.SystemColors.ControlText;
         this.toolStripSeparator1.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
         this.toolStripSeparator1.Name = "toolStripSeparator1";
         this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
         // 
         // toolStripLabelMarkTimeLabel
         // 
         this.toolStripLabelMarkTimeLabel.Font = new System.Drawing.Font("Segoe UI", 9F);
         this.toolStripLabelMarkTimeLabel.Name = "toolStripLabelMarkTimeLabel";
         this.toolStripLabelMarkTimeLabel.Size = new System.Drawing.Size(64, 22);
         this.toolStripLabelMarkTimeLabel.Text = "Mark time:";
         // 
         // toolStripLabelMarkTime
         // 
         this.toolStripLabelMarkTime.AutoSize = false;
         this.toolStripLabelMarkTime.Name = "toolStripLabelMarkTime";
         this.toolStripLabelMarkTime.Size = new System.Drawing.Size(100, 22);
         this.toolStripLabelMarkTime.Text = "1.4 s";
         this.toolStripLabelMarkTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // toolStripSeparator2
         // 
         this.toolStripSeparator2.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
         this.toolStripSeparator2.Name = "toolStripSeparator2";
         this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
         // 
         // toolStripLabelCycleCountLabel
         // 
         this.toolStripLabelCycleCountLabel.Font = new System.Drawing.Font("Segoe UI", 9F);
         this.toolStripLabelCycleCountLabel.Name = "toolStripLabelCycleCountLabel";
         this.toolStripLabelCycleCountLabel.Size = new System.Drawing.Size(73, 22);
         this.toolStripLabelCycleCountLabel.Text = "Cycle count:";
         // 
         // toolStripLabelCycleCount
         // 
         this.toolStripLabelCycleCount.AutoSize = false;
         this.toolStripLabelCycleCount.Name = "toolStripLabelCycleCount";
         this.toolStripLabelCycleCount.Size = new System.Drawing.Size(50, 22);
         this.toolStripLabelCycleCount.Text = "0";
         this.toolStripLabelCycleCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // panelExecute
         // 
         this.panelExecute.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.panelExecute.Controls.Add(this.labelLastCycleTime);
         this.panelExecute.Controls.Add(this.labelRemainingTime);
         this.panelExecute.Controls.Add(this.progressBar);
         this.panelExecute.Controls.Add(this.checkBoxRepeat);
         this.panelExecute.Location = new System.Drawing.Point(0, 65);
         this.panelExecute.Name = "panelExecute";
         this.panelExecute.Size = new System.Drawing.Size(450, 170);
         this.panelExecute.TabIndex = 0;
         // 
         // labelLastCycleTime
         // 
         this.labelLastCycleTime.AutoEllipsis = true;
         this.labelLastCycleTime.AutoSize = true;
         this.labelLastCycleTime.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.labelLastCycleTime.Location = new System.Drawing.Point(7, 67);
         this.labelLastCycleTime.Name = "labelLastCycleTime";
         this.labelLastCycleTime.Size = new System.Drawing.Size(120, 15);
         this.labelLastCycleTime.TabIndex = 29;
         this.labelLastCycleTime.Text = "Last cycle time: 1.47 s";
         // 
         // labelRemainingTime
         // 
         this.labelRemainingTime.AutoEllipsis = true;
         this.labelRemainingTime.AutoSize = true;
         this.labelRemainingTime.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.labelRemainingTime.Location = new System.Drawing.Point(7, 44);
         this.labelRemainingTime.Name = "labelRemainingTime";
         this.labelRemainingTime.Size = new System.Drawing.Size(152, 15);
         this.labelRemainingTime.TabIndex = 28;
         this.labelRemainingTime.Text = "Estimated time remaining...";
         // 
         // progressBar
         // 
         this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.progressBar.Location = new System.Drawing.Point(9, 10);
         this.progressBar.MarqueeAnimationSpeed = 1;
         this.progressBar.Name = "progressBar";
         this.progressBar.Size = new System.Drawing.Size(436, 19);
         this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
         this.progressBar.TabIndex = 25;
         // 
         // checkBoxRepeat
         // 
         this.checkBoxRepeat.AutoSize = true;
         this.checkBoxRepeat.Enabled = false;
         this.checkBoxRepeat.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.checkBoxRepeat.Location = new System.Drawing.Point(11, 140);
         this.checkBoxRepeat.Name = "checkBoxRepeat";
         this.checkBoxRepeat.Size = new System.Drawing.Size(62, 19);
         this.checkBoxRepeat.TabIndex = 4;
         this.checkBoxRepeat.Text = "Repeat";
         this.checkBoxRepeat.UseVisualStyleBackColor = true;
         this.checkBoxRepeat.CheckedChanged += new System.EventHandler(this.checkBoxRepeat_CheckedChanged);
         // 
         // labelProcessStatus
         // 
         this.labelProcessStatus.AutoEllipsis = true;
         this.labelProcessStatus.AutoSize = true;
         this.labelProcessStatus.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.labelProcessStatus.ForeColor = System.Drawing.SystemColors.ControlText;
         this.labelProcessStatus.Location = new System.Drawing.Point(7, 45);
         this.labelProcessStatus.Name = "labelProcessStatus";
         this.labelProcessStatus.Size = new System.Drawing.Size(170, 15);
         this.labelProcessStatus.TabIndex = 24;
         this.labelProcessStatus.Text = "Processing object 'Rectangle'...";
         // 
         // comboBoxDeviceList
         // 
         this.comboBoxDeviceList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.comboBoxDeviceList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.comboBoxDeviceList.FormattingEnabled = true;
         this.comboBoxDeviceList.Location = new System.Drawing.Point(9, 14);
         this.comboBoxDeviceList.Name = "comboBoxDeviceList";
         this.comboBoxDeviceList.Size = new System.Drawing.Size(437, 21);
         this.comboBoxDeviceList.TabIndex = 0;
         this.comboBoxDeviceList.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.buttonForm_PreviewKeyDown);
         this.comboBoxDeviceList.DropDownClosed += new System.EventHandler(this.comboBoxDeviceList_DropDownClosed);
         this.comboBoxDeviceList.DropDown += new System.EventHandler(this.comboBoxDeviceList_DropDown);
         // 
         // panelGetString
         // 
         this.panelGetString.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.panelGetString.Controls.Add(this.labelObjectName);
         this.panelGetString.Controls.Add(this.textBoxUserSuppliedString);
         this.errorProvider.SetError(this.panelGetString, "Sample error...");
         this.errorProvider.SetIconAlignment(this.panelGetString, System.Windows.Forms.ErrorIconAlignment.BottomLeft);
         this.errorProvider.SetIconPadding(this.panelGetString, -27);
         this.panelGetString.Location = new System.Drawing.Point(0, 65);
         this.panelGetString.Name = "panelGetString";
         this.panelGetString.Size = new System.Drawing.Size(450, 170);
         this.panelGetString.TabIndex = 25;
         // 
         // labelObjectName
         // 
         this.labelObjectName.AutoSize = true;
         this.labelObjectName.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.labelObjectName.ForeColor = System.Drawing.Color.Blue;
         this.labelObjectName.Location = new System.Drawing.Point(7, 12);
         this.labelObjectName.Name = "labelObjectName";
         this.labelObjectName.Size = new System.Drawing.Size(78, 15);
         this.labelObjectName.TabIndex = 2;
         this.labelObjectName.Text = "Object name";
         // 
         // textBoxUserSuppliedString
         // 
         this.textBoxUserSuppliedString.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.textBoxUserSuppliedString.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.textBoxUserSuppliedString.HideSelection = false;
         this.errorProvider.SetIconAlignment(this.textBoxUserSuppliedString, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
         this.textBoxUserSuppliedString.Location = new System.Drawing.Point(7, 35);
         this.textBoxUserSuppliedString.Multiline = true;
         this.textBoxUserSuppliedString.Name = "textBoxUserSuppliedString";
         this.textBoxUserSuppliedString.Size = new System.Drawing.Size(438, 117);
         this.textBoxUserSuppliedString.TabIndex = 10;
         this.textBoxUserSuppliedString.TextChanged += new System.EventHandler(this.textBoxUserSuppliedString_TextChanged);
         // 
         // panelUIPrompt
         // 
         this.panelUIPrompt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.panelUIPrompt.Controls.Add(this.pictureBoxUIPromptIcon);
         this.panelUIPrompt.Controls.Add(this.labelUIPromptMessage);
         this.panelUIPrompt.Location = new System.Drawing.Point(0, 65);
         this.panelUIPrompt.Name = "panelUIPrompt";
         this.panelUIPrompt.Size = new System.Drawing.Size(450, 170);
         this.panelUIPrompt.TabIndex = 26;
         // 
         // pictureBoxUIPromptIcon
         // 
         this.pictureBoxUIPromptIcon.Location = new System.Drawing.Point(7, 12);
         this.pictureBoxUIPromptIcon.Name = "pictureBoxUIPromptIcon";
         this.pictureBoxUIPromptIcon.Size = new System.Drawing.Size(32, 32);
         this.pictureBoxUIPromptIcon.TabIndex = 5;
         this.pictureBoxUIPromptIcon.TabStop = false;
         // 
         // labelUIPromptMessage
         // 
         this.labelUIPromptMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.labelUIPromptMessage.AutoEllipsis = true;
         this.labelUIPromptMessage.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.labelUIPromptMessage.ForeColor = System.Drawing.SystemColors.ControlText;
         this.labelUIPromptMessage.Location = new System.Drawing.Point(58, 12);
         this.labelUIPromptMessage.Name = "labelUIPromptMessage";
         this.labelUIPromptMessage.Size = new System.Drawing.Size(387, 146);
         this.labelUIPromptMessage.TabIndex = 4;
         this.labelUIPromptMessage.Text = "UI Prompt message";
         // 
         // errorProvider
         // 
         this.errorProvider.ContainerControl = this;
         // 
         // panelTextMerge
         // 
         this.panelTextMerge.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.panelTextMerge.Controls.Add(this.labelAvailableLines);
         this.panelTextMerge.Controls.Add(this.textBoxTextMergeBookmark);
         this.panelTextMerge.Controls.Add(this.textBoxTextMergeLineNum);
         this.panelTextMerge.Controls.Add(this.radioButtonBookmark);
         this.panelTextMerge.Controls.Add(this.radioButtonLineNumber);
         this.panelTextMerge.Controls.Add(this.radioButtonFileStart);
         this.panelTextMerge.Controls.Add(this.labelTextMergeMessage);
         this.panelTextMerge.Location = new System.Drawing.Point(0, 65);
         this.panelTextMerge.Name = "panelTextMerge";
         this.panelTextMerge.Size = new System.Drawing.Size(450, 170);
         this.panelTextMerge.TabIndex = 27;
         // 
         // labelAvailableLines
         // 
         this.labelAvailableLines.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.labelAvailableLines.AutoSize = true;
         this.labelAvailableLines.Location = new System.Drawing.Point(383, 119);
         this.labelAvailableLines.Name = "labelAvailableLines";
         this.labelAvailableLines.Size = new System.Drawing.Size(52, 13);
         this.labelAvailableLines.TabIndex = 14;
         this.labelAvailableLines.Text = "(1 - 1000)";
         // 
         // textBoxTextMergeBookmark
         // 
         this.textBoxTextMergeBookmark.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.textBoxTextMergeBookmark.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
         this.textBoxTextMergeBookmark.Enabled = false;
         this.textBoxTextMergeBookmark.Location = new System.Drawing.Point(333, 140);
         this.textBoxTextMergeBookmark.Name = "textBoxTextMergeBookmark";
         this.textBoxTextMergeBookmark.ReadOnly = true;
         this.textBoxTextMergeBookmark.Size = new System.Drawing.Size(50, 20);
         this.textBoxTextMergeBookmark.TabIndex = 9;
         // 
         // textBoxTextMergeLineNum
         // 
         this.textBoxTextMergeLineNum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.textBoxTextMergeLineNum.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
         this.textBoxTextMergeLineNum.Enabled = false;
         this.textBoxTextMergeLineNum.Location = new System.Drawing.Point(333, 116);
         this.textBoxTextMergeLineNum.Name = "textBoxTextMergeLineNum";
         this.textBoxTextMergeLineNum.ReadOnly = true;
         this.textBoxTextMergeLineNum.Size = new System.Drawing.Size(50, 20);
         this.textBoxTextMergeLineNum.TabIndex = 7;
         this.textBoxTextMergeLineNum.Text = "1";
         this.textBoxTextMergeLineNum.TextChanged += new System.EventHandler(this.textBoxTextMergeLineNum_TextChanged);
         // 
         // radioButtonBookmark
         // 
         this.radioButtonBookmark.AutoSize = true;
         this.radioButtonBookmark.Location = new System.Drawing.Point(11, 146);
         this.radioButtonBookmark.Name = "radioButtonBookmark";
         this.radioButtonBookmark.Size = new System.Drawing.Size(180, 17);
         this.radioButtonBookmark.TabIndex = 8;
         this.radioButtonBookmark.TabStop = true;
         this.radioButtonBookmark.Text = "The previous bookmark location:";
         this.radioButtonBookmark.UseVisualStyleBackColor = true;
         this.radioButtonBookmark.Click += new System.EventHandler(this.radioButtonTextMerge_Click);
         // 
         // radioButtonLineNumber
         // 
         this.radioButtonLineNumber.AutoSize = true;
         this.radioButtonLineNumber.Location = new System.Drawing.Point(11, 122);
         this.radioButtonLineNumber.Name = "radioButtonLineNumber";
         this.radioButtonLineNumber.Size = new System.Drawing.Size(95, 17);
         this.radioButtonLineNumber.TabIndex = 6;
         this.radioButtonLineNumber.TabStop = true;
         this.radioButtonLineNumber.Text = "At line number:";
         this.radioButtonLineNumber.UseVisualStyleBackColor = true;
         this.radioButtonLineNumber.Click += new System.EventHandler(this.radioButtonTextMerge_Click);
         // 
         // radioButtonFileStart
         // 
         this.radioButtonFileStart.AutoSize = true;
         this.radioButtonFileStart.Checked = true;
         this.radioButtonFileStart.Location = new System.Drawing.Point(11, 98);
         this.radioButtonFileStart.Name = "radioButtonFileStart";
         this.radioButtonFileStart.Size = new System.Drawing.Size(139, 17);
         this.radioButtonFileStart.TabIndex = 5;
         this.radioButtonFileStart.TabStop = true;
         this.radioButtonFileStart.Text = "The beginning of the file";
         this.radioButtonFileStart.UseVisualStyleBackColor = true;
         this.radioButtonFileStart.Click += new System.EventHandler(this.radioButtonTextMerge_Click);
         // 
         // labelTextMergeMessage
         // 
         this.labelTextMergeMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.labelTextMergeMessage.AutoEllipsis = true;
         this.labelTextMergeMessage.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.labelTextMergeMessage.ForeColor = System.Drawing.SystemColors.ControlText;
         this.labelTextMergeMessage.Location = new System.Drawing.Point(7, 12);
         this.labelTextMergeMessage.Name = "labelTextMergeMessage";
         this.labelTextMergeMessage.Size = new System.Drawing.Size(438, 83);
         this.labelTextMergeMessage.TabIndex = 7;
         this.labelTextMergeMessage.Text = "TextMerge message";
         // 
         // panelPreviewMark
         // 
         this.panelPreviewMark.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.panelPreviewMark.Controls.Add(this.buttonYNeg);
         this.panelPreviewMark.Controls.Add(this.buttonXPos);
         this.panelPreviewMark.Controls.Add(this.buttonXNeg);
         this.panelPreviewMark.Controls.Add(this.buttonYPos);
         this.panelPreviewMark.Controls.Add(this.radioButtonObject);
         this.panelPreviewMark.Controls.Add(this.radioButtonFormfit);
         this.panelPreviewMark.Controls.Add(this.radioButtonBounds);
         this.panelPreviewMark.Controls.Add(this.radioButtonExtents);
         this.panelPreviewMark.Controls.Add(this.labelScanSpeed);
         this.panelPreviewMark.Controls.Add(this.trackBarSpeed);
         this.panelPreviewMark.Location = new System.Drawing.Point(0, 65);
         this.panelPreviewMark.Name = "panelPreviewMark";
         this.panelPreviewMark.Size = new System.Drawing.Size(450, 170);
         this.panelPreviewMark.TabIndex = 28;
         // 
         // buttonYNeg
         // 
         this.buttonYNeg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.buttonYNeg.FlatAppearance.BorderColor = System.Drawing.Color.Blue;
         this.buttonYNeg.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.buttonYNeg.Location = new System.Drawing.Point(352, 89);
         this.buttonYNeg.Name = "buttonYNeg";
         this.buttonYNeg.Size = new System.Drawing.Size(40, 40);
         this.buttonYNeg.TabIndex = 41;
         this.buttonYNeg.TabStop = false;
         this.buttonYNeg.Text = "-Y";
         this.buttonYNeg.UseVisualStyleBackColor = true;
         this.buttonYNeg.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.buttonForm_PreviewKeyDown);
         this.buttonYNeg.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonMove_MouseDown);
         this.buttonYNeg.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonMove_MouseUp);
         // 
         // buttonXPos
         // 
         this.buttonXPos.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.buttonXPos.FlatAppearance.BorderColor = System.Drawing.Color.Blue;
         this.buttonXPos.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.buttonXPos.Location = new System.Drawing.Point(398, 49);
         this.buttonXPos.Name = "buttonXPos";
         this.buttonXPos.Size = new System.Drawing.Size(40, 40);
         this.buttonXPos.TabIndex = 40;
         this.buttonXPos.TabStop = false;
         this.buttonXPos.Text = "+X";
         this.buttonXPos.UseVisualStyleBackColor = true;
         this.buttonXPos.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.buttonForm_PreviewKeyDown);
         this.buttonXPos.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonMove_MouseDown);
         this.buttonXPos.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonMove_MouseUp);
         // 
         // buttonXNeg
         // 
         this.buttonXNeg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.buttonXNeg.FlatAppearance.BorderColor = System.Drawing.Color.Blue;
         this.buttonXNeg.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.buttonXNeg.Location = new System.Drawing.Point(306, 49);
         this.buttonXNeg.Name = "buttonXNeg";
         this.buttonXNeg.Size = new System.Drawing.Size(40, 40);
         this.buttonXNeg.TabIndex = 39;
         this.buttonXNeg.TabStop = false;
         this.buttonXNeg.Text = "-X";
         this.buttonXNeg.UseVisualStyleBackColor = true;
         this.buttonXNeg.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.buttonForm_PreviewKeyDown);
         this.buttonXNeg.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonMove_MouseDown);
         this.buttonXNeg.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonMove_MouseUp);
         // 
         // buttonYPos
         // 
         this.buttonYPos.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.buttonYPos.FlatAppearance.BorderColor = System.Drawing.Color.Blue;
         this.buttonYPos.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.buttonYPos.Location = new System.Drawing.Point(352, 8);
         this.buttonYPos.Name = "buttonYPos";
         this.buttonYPos.Size = new System.Drawing.Size(40, 40);
         this.buttonYPos.TabIndex = 38;
         this.buttonYPos.TabStop = false;
         this.buttonYPos.Text = "+Y";
         this.buttonYPos.UseVisualStyleBackColor = true;
         this.buttonYPos.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.buttonForm_PreviewKeyDown);
         this.buttonYPos.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonMove_MouseDown);
         this.buttonYPos.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonMove_MouseUp);
         // 
         // radioButtonObject
         // 
         this.radioButtonObject.AutoSize = true;
         this.radioButtonObject.Enabled = false;
         this.radioButtonObject.Location = new System.Drawing.Point(11, 96);
         this.radioButtonObject.Name = "radioButtonObject";
         this.radioButtonObject.Size = new System.Drawing.Size(103, 17);
         this.radioButtonObject.TabIndex = 37;
         this.radioButtonObject.TabStop = true;
         this.radioButtonObject.Text = "Complete Object";
         this.radioButtonObject.UseVisualStyleBackColor = true;
         this.radioButtonObject.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.buttonForm_PreviewKeyDown);
         this.radioButtonObject.MouseUp += new System.Windows.Forms.MouseEventHandler(this.radioButtonPreviewMode_MouseUp);
         // 
         // radioButtonFormfit
         // 
         this.radioButtonFormfit.AutoSize = true;
         this.radioButtonFormfit.Enabled = false;
         this.radioButtonFormfit.Location = new System.Drawing.Point(11, 68);
         this.radioButtonFormfit.Name = "radioButtonFormfit";
         this.radioButtonFormfit.Size = new System.Drawing.Size(59, 17);
         this.radioButtonFormfit.TabIndex = 36;
         this.radioButtonFormfit.TabStop = true;
         this.radioButtonFormfit.Text = "Form fit";
         this.radioButtonFormfit.UseVisualStyleBackColor = true;
         this.radioButtonFormfit.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.buttonForm_PreviewKeyDown);
         this.radioButtonFormfit.MouseUp += new System.Windows.Forms.MouseEventHandler(this.radioButtonPreviewMode_MouseUp);
         // 
         // radioButtonBounds
         // 
         this.radioButtonBounds.AutoSize = true;
         this.radioButtonBounds.Enabled = false;
         this.radioButtonBounds.Location = new System.Drawing.Point(11, 40);
         this.radioButtonBounds.Name = "radioButtonBounds";
         this.radioButtonBounds.Size = new System.Drawing.Size(61, 17);
         this.radioButtonBounds.TabIndex = 35;
         this.radioButtonBounds.TabStop = true;
         this.radioButtonBounds.Text = "Bounds";
         this.radioButtonBounds.UseVisualStyleBackColor = true;
         this.radioButtonBounds.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.buttonForm_PreviewKeyDown);
         this.radioButtonBounds.MouseUp += new System.Windows.Forms.MouseEventHandler(this.radioButtonPreviewMode_MouseUp);
         // 
         // radioButtonExtents
         // 
         this.radioButtonExtents.AutoSize = true;
         this.radioButtonExtents.Enabled = false;
         this.radioButtonExtents.Location = new System.Drawing.Point(11, 12);
         this.radioButtonExtents.Name = "radioButtonExtents";
         this.radioButtonExtents.Size = new System.Drawing.Size(60, 17);
         this.radioButtonExtents.TabIndex = 34;
         this.radioButtonExtents.TabStop = true;
         this.radioButtonExtents.Text = "Extents";
         this.radioButtonExtents.UseVisualStyleBackColor = true;
         this.radioButtonExtents.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.buttonForm_PreviewKeyDown);
         this.radioButtonExtents.MouseUp += new System.Windows.Forms.MouseEventHandler(this.radioButtonPreviewMode_MouseUp);
         // 
         // labelScanSpeed
         // 
         this.labelScanSpeed.AutoSize = true;
         this.labelScanSpeed.Location = new System.Drawing.Point(7, 140);
         this.labelScanSpeed.Name = "labelScanSpeed";
         this.labelScanSpeed.Size = new System.Drawing.Size(66, 13);
         this.labelScanSpeed.TabIndex = 33;
         this.labelScanSpeed.Text = "Scan Speed";
         // 
         // trackBarSpeed
         // 
         this.trackBarSpeed.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.trackBarSpeed.AutoSize = false;
         this.trackBarSpeed.Enabled = false;
         this.trackBarSpeed.LargeChange = 25;
         this.trackBarSpeed.Location = new System.Drawing.Point(90, 138);
         this.trackBarSpeed.Maximum = 10000000;
         this.trackBarSpeed.Minimum = 1000000;
         this.trackBarSpeed.Name = "trackBarSpeed";
         this.trackBarSpeed.Size = new System.Drawing.Size(355, 27);
         this.trackBarSpeed.SmallChange = 100000;
         this.trackBarSpeed.TabIndex = 32;
         this.trackBarSpeed.TabStop = false;
         this.trackBarSpeed.TickFrequency = 1000000;
         this.trackBarSpeed.Value = 5000000;
         this.trackBarSpeed.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.buttonForm_PreviewKeyDown);
         this.trackBarSpeed.Scroll += new System.EventHandler(this.trackBarSpeed_Scroll);
         this.trackBarSpeed.MouseHover += new System.EventHandler(this.trackBarSpeed_MouseHover);
         this.trackBarSpeed.KeyDown += new System.Windows.Forms.KeyEventHandler(this.trackBarSpeed_KeyDown);
         // 
         // buttonPreview
         // 
         this.buttonPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.buttonPreview.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
         this.buttonPreview.ImageIndex = 1;
         this.buttonPreview.ImageList = this.imageList;
         this.buttonPreview.Location = new System.Drawing.Point(452, 94);
         this.buttonPreview.Name = "buttonPreview";
         this.buttonPreview.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
         this.buttonPreview.Size = new System.Drawing.Size(125, 35);
         this.buttonPreview.TabIndex = 29;
         this.buttonPreview.Text = "PREVIEW";
         this.buttonPreview.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         this.buttonPreview.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
         this.buttonPreview.UseVisualStyleBackColor = true;
         this.buttonPreview.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.buttonForm_PreviewKeyDown);
         this.buttonPreview.Click += new System.EventHandler(this.buttonPreview_Click);
         // 
         // MarkExecution
         // 
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
         this.Controls.Add(this.buttonPreview);
         this.Controls.Add(this.toolStripCurrent);
         this.Controls.Add(this.buttonSelected);
         this.Controls.Add(this.buttonClose);
         this.Controls.Add(this.labelProcessStatus);
         this.Controls.Add(this.comboBoxDeviceList);
         this.Controls.Add(this.buttonStop);
         this.Controls.Add(this.buttonMark);
         this.Controls.Add(this.panelPreviewMark);
         this.Controls.Add(this.panelExecute);
         this.Controls.Add(this.panelTextMerge);
         this.Controls.Add(this.panelGetString);
         this.Controls.Add(this.panelUIPrompt);
         this.MinimumSize = new System.Drawing.Size(530, 266);
         this.Name = "MarkExecution";
         this.Size = new System.Drawing.Size(589, 266);
         this.toolStripCurrent.ResumeLayout(false);
         this.toolStripCurrent.PerformLayout();
         this.panelExecute.ResumeLayout(false);
         this.panelExecute.PerformLayout();
         this.panelGetString.ResumeLayout(false);
         this.panelGetString.PerformLayout();
         this.panelUIPrompt.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.pictureBoxUIPromptIcon)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
         this.panelTextMerge.ResumeLayout(false);
         this.panelTextMerge.PerformLayout();
         this.panelPreviewMark.ResumeLayout(false);
         this.panelPreviewMark.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.trackBarSpeed)).EndInit();
         this.ResumeLayout(false);
         this.PerformLayout();
      }

      #endregion
   }
}
