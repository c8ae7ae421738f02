/*
 * Fronts a native marking library for the managed side through one process-wide LECLibrary object
 * reached by Instance. InitializeLibrary creates and stores the native callback delegates, hands
 * them to MarkerLibPInvoke.Initialize, and only on success fills the font cache and the laser,
 * lens and motion configuration caches. Native callbacks turn raw pointers and byte counts into
 * managed strings and float arrays and raise the public events. Job and object calls pass native
 * handles through and rebuild managed LEC objects from the property bytes the native side returns.
 * Feature switches come from the native license bit mask and the active product code, and the
 * clipboard and library dispatchers raise the internal events.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using System.Threading;
using System.Globalization;

using CalriNo.LocalizedStrings;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;
using CalriNo.SolbeLia;
using LicenseFlags = CalriNo.LECDefinitions.LECLicense;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// All cached state lives in instance fields of the one object that Instance returns, so every
    /// caller shares the same caches, clipboard list and event subscribers. Dispose releases the
    /// native library, so nothing that calls into MarkerLibPInvoke should run after it.
    /// </summary>
    public sealed class LECLibrary : System.IDisposable
    {
        #region The singleton

        /// <summary>
        /// Set once by the static constructor and never reassigned, because the field is readonly.
        /// </summary>
        private static readonly LECLibrary instance;

        /// <summary>
        /// An explicit static constructor makes the runtime create the instance the first time the
        /// type is touched. The runtime runs a static constructor exactly once even when several
        /// threads touch the type together, so no lock is needed here.
        /// </summary>
        static LECLibrary()
        {
            instance = new LECLibrary();
        }

        /// <summary>
        /// The multi-threaded singleton.
        /// </summary>
        public static LECLibrary Instance
        {
            // Returns the same object on every read, with no null check or lazy creation.
            get { return instance; }
        }

        #endregion

        #region The delegate events

        #region Library Events

        /// <summary>
        /// These internal events are raised only through the dispatcher methods near the end of the
        /// class. Each dispatcher skips the call when no handler is subscribed, so raising an event
        /// with no subscribers is harmless.
        /// </summary>
        internal event LECLibrary.UpdatePropertyInspectorEvent OnPropertyInspectorBrowseObjects;
        internal event LECLibrary.PropertyBrowseEventHandler OnBeforePropertyBrowseEvent;
        internal event LECLibrary.PropertyChangedEventHandler OnInspectorPropertyChanged;
        internal event LECLibrary.LogEventNotification OnLogEvent;
        internal event LECLibrary.ClipboardNotification OnClipboardEvent;

        /// <summary>
        /// The three library-changed events share one delegate type and are raised by
        /// ProfileLibraryChanged, LayerLibraryChanged and FontLibraryChanged.
        /// </summary>
        internal event LECLibrary.LibraryChangedHandler OnProfileLibraryChanged;
        internal event LECLibrary.LibraryChangedHandler OnLayerLibraryChanged;
        internal event LECLibrary.LibraryChangedHandler OnFontLibraryChanged;

        /// <summary>
        /// Raised from the setters of CurrentUnits and RulersVisible. Those setters are the only
        /// places in this class that raise these two events.
        /// </summary>
        internal event LECLibrary.DisplayUnitsEventHandler OnDisplayUnitsChanged;
        internal event LECLibrary.RulerVisibilityEventHandler OnRulerVisibilityChanged;

        #endregion Library Events

        #region Native Events

        /// <summary>
        /// These public events are raised from the OnNative* callbacks, which the native library
        /// reaches through the delegates that InitializeLibrary registers. No subscriber receives
        /// anything before InitializeLibrary has run.
        /// </summary>
        public event LECLibrary.DeviceEventNotification OnDeviceEvent;
        /// <summary>
        /// Handlers of OnNativeJobMessage get strings already decoded from the native buffers. For
        /// prompt events, what they write back into string1 and string2 is copied into those
        /// buffers.
        /// </summary>
        public event LECLibrary.JobEventNotification OnNativeJobMessage;
        public event LECLibrary.StringEventNotification OnNativeStringChange;
        public event LECLibrary.MotionEventNotification OnNativeMotionMessage;
        public event LECLibrary.RemoteAPIEventNotification OnRemoteAPIEvent;
        public event LECLibrary.ActionEventNotification OnJobUndoRedoEvent;
        public event LECLibrary.NetworkChangeNotification OnNetworkChangeEvent;
        /// <summary>
        /// Raised by OnNativeDetectEvent for live detections and by RequestDetectedDeviceList for
        /// devices already known, both through DeviceDetected.
        /// </summary>
        public event LECLibrary.DeviceDetectionNotification OnDetectionEvent;

        #endregion Native Events

        #region Application Events

        /// <summary>
        /// Application-level events raised by ManagedJobEvent, OptionsChangeEvent and
        /// CultureChangeEvent respectively.
        /// </summary>
        public event LECLibrary.JobEventHandler OnManagedJobEvent;
        public event LECLibrary.OptionsChangeNotification OnOptionsChangeEvent;
        public event LECLibrary.CultureChangeNotification OnCultureChangeEvent;

        /// <summary>
        /// Raised by JobMouseMove with a position string that the caller formats.
        /// </summary>
        public event LECLibrary.JobMouseNotification OnJobMouseMoveEvent;

        /// <summary>
        /// Raised by OnOpenPCFilesRequest and OnOpenDeviceFilesRequest.
        /// </summary>
        public event LECLibrary.OpenFilesNotification OnOpenFilesRequestEvent;
        public event LECLibrary.OpenDeviceFilesNotification OnOpenDeviceFilesRequestEvent;
        #endregion Application Events

        #endregion The delegate events

        #region private members

        /// <summary>
        /// Font cache. GetInstalledFontCollection clears it and refills it from the native font
        /// records, and FontCollection hands out this live object rather than a copy.
        /// </summary>
        private AllFontsCollection fontCollection = new AllFontsCollection();
        /// <summary>
        /// Configuration caches, one per configuration type. GetInstalledConfigCollection rebuilds
        /// them after each install, clone or remove. The Default* getters and the Get*List filters
        /// read them by RecordRef.
        /// </summary>
        private LensCollection installedLensCollection = new LensCollection();
        private LaserCollection installedLaserCollection = new LaserCollection();
        private MotionConfigCollection installedMotionCollection = new MotionConfigCollection();

        /// <summary>
        /// Empty means the name has not been fetched yet, or the native side returned an empty one.
        /// CustomMotionControllerName fills this field on first use.
        /// </summary>
        private string customMotionControllerName = string.Empty;
        /// <summary>
        /// Holds the objects from the last cut or copy. Paste events read it back, and CanPaste
        /// tests its count.
        /// </summary>
        private List<object> clipboardObjectList = new List<object>();
        /// <summary>
        /// Null until DefaultMarkingProfile is first read. After that it is never reset to null,
        /// because the setter ignores null.
        /// </summary>
        private MarkingProfile defaultMarkingProfile = null;
        /// <summary>
        /// Set only by CopyProfile and CopyLibraryProfile clipboard events.
        /// </summary>
        private MarkingProfile clipboardMarkingProfile = null;

        // Native callback delegates, held here so they aren't collected while the native side uses them
        private DeviceEventDelegate deviceEventDelegate;
        private JobEventDelegate jobEventDelegate;
        private StringEventDelegate stringEventDelegate;
        private MotionEventDelegate motionEventDelegate;
        private RemoteAPIEventDelegate remoteAPIEventDelegate;
        private ActionEventDelegate actionEventDelegate;
        private DeviceDetectDelegate deviceDetectDelegate;
        private NetworkChangeDelegate networkChangeDelegate;
        /// <summary>
        /// All nine delegates are created together in InitializeLibrary and exposed read-only
        /// through the *Handler properties. Before that call every one of them is null.
        /// </summary>
        private LogEventDelegate logEventDelegate;

        #endregion private members

        #region private constructor
        /// <summary>
        /// Private, so the static constructor is the only place an instance is made.
        /// </summary>
        private LECLibrary()
        {
        }
        #endregion private constructor

        #region private IDisposable implementation
        /// <summary>
        /// Cleanup all resources.
        /// </summary>
        public void Dispose()
        {
            // Release all unmanaged resources from the DLL
            MarkerLibPInvoke.ReleaseLibrary();

            // Stop Device Listening
            StopListening();
        }
        #endregion private IDisposable implementation

        #region Native Callbacks

        /// <summary>
        /// Forwards the native device event unchanged. The null check keeps a native callback from
        /// throwing when nobody has subscribed.
        /// </summary>
        internal void OnNativeDeviceEvent(string deviceID, uint highPayload, uint lowPayload)
        {
            if (OnDeviceEvent != null)
                OnDeviceEvent(deviceID, highPayload, lowPayload);
        }

        /// <summary>
        /// bytes1 and bytes2 are native buffers, and their sizes count bytes, not characters. Which
        /// buffers hold text depends on eventCode. After the handler runs, prompt answers are
        /// encoded back into the same buffers, and the size arguments are replaced with the byte
        /// count written.
        /// </summary>
        internal void OnNativeJobEvent(UInt64 jobRef, UInt64 objRef, LECJobEvents eventCode, LECResponse responseCode, ref int payload1, ref int payload2, ref int payload3, IntPtr bytes1, ref int bytes1Size, IntPtr bytes2, ref int bytes2Size, ref LECResponse uiResultCode)
        {
            // With no subscriber the buffers and sizes go back to the native side untouched, and
            // so does uiResultCode.
            if (OnNativeJobMessage == null)
                return;

            // Events that carry no text still pass empty strings, never null, so handlers can
            // compare without a null check.
            string string1 = string.Empty;
            string string2 = string.Empty;
            // The byte arrays go to the handler as null, and nothing reads them after the call, so
            // a handler cannot return binary data this way.
            byte[] byteArray1 = null;
            byte[] byteArray2 = null;

            // Pick up the strings the native side sent along with the event
            if (eventCode == LECJobEvents.JOB_STATUSMESSAGE ||
                eventCode == LECJobEvents.JOB_ERRORMESSAGE ||
                eventCode == LECJobEvents.JOB_WARNINGMESSAGE)
            {
                // Status, error and warning messages carry their text in the first buffer.
                string1 = ReadNativeString(bytes1, bytes1Size);
            }

            // The second buffer is read for error and warning messages as well as for prompt text,
            // prompt file and text-changed events, so an error or warning delivers two strings.
            if (eventCode == LECJobEvents.JOB_ERRORMESSAGE ||
                eventCode == LECJobEvents.JOB_PROMPTTEXT ||
                eventCode == LECJobEvents.JOB_TEXTCHANGED ||
                eventCode == LECJobEvents.JOB_PROMPTFILE ||
                eventCode == LECJobEvents.JOB_WARNINGMESSAGE)
            {
                string2 = ReadNativeString(bytes2, bytes2Size);
            }

            // The handler receives every value by ref. Payloads and uiResultCode therefore flow
            // straight back to the native caller, and changes to string1 or string2 are written
            // back only in the prompt cases below.
            OnNativeJobMessage(jobRef, objRef, eventCode, responseCode, ref payload1, ref payload2, ref payload3, ref string1, ref string2, ref byteArray1, ref byteArray2, ref uiResultCode);

            // Hand the user's answers back to the native side
            if (eventCode == LECJobEvents.JOB_PROMPTTEXT && uiResultCode != LECResponse.LEC_PROMPT_CANCELLED)
            {
                // The prompt-text answer goes back unless the handler reported
                // LEC_PROMPT_CANCELLED. Each size becomes the bytes written, or 0. For example,
                // the answer "AB" encodes to 4 bytes, so a buffer of capacity 64 gets bytes1Size
                // 4, while a buffer of capacity 4 is left alone and gets 0.
                bytes1Size = WriteNativeString(string1, bytes1, bytes1Size);
                bytes2Size = WriteNativeString(string2, bytes2, bytes2Size);
            }
            else if (eventCode == LECJobEvents.JOB_PROMPTFILE && uiResultCode != LECResponse.LEC_ACTION_CANCELLED)
            {
                // A file prompt returns only the first string. Here the cancel test is against
                // LEC_ACTION_CANCELLED, not LEC_PROMPT_CANCELLED.
                bytes1Size = WriteNativeString(string1, bytes1, bytes1Size);
            }
        }

        /// <summary>
        /// Decodes the changed text and the four float lists, then raises OnNativeStringChange. The
        /// arrays are passed by ref, but nothing reads them after the call, so a handler's
        /// replacements stay on the managed side.
        /// </summary>
        internal void OnNativeStringEvent(UInt64 jobRef, UInt64 objRef, IntPtr stringBytes, int stringByteSize, IntPtr vectorOutlineBytes, int vectorOutlineByteSize, IntPtr vectorFillBytes, int vectorFillByteSize, IntPtr displayOutlineBytes, int displayOutlineByteSize, IntPtr displayFillBytes, int displayFillByteSize)
        {
            if (OnNativeStringChange == null)
                return;

            // Decoded as UTF-16, so stringByteSize must count bytes. 12 bytes give 6 characters.
            string newString = ReadNativeString(stringBytes, stringByteSize);
            // Each missing buffer, meaning a null pointer or a size of 0 or less, arrives at the
            // handler as a null array rather than an empty one.
            float[] vectorOutline = ReadNativeFloats(vectorOutlineBytes, vectorOutlineByteSize);
            float[] vectorFill = ReadNativeFloats(vectorFillBytes, vectorFillByteSize);
            float[] displayOutline = ReadNativeFloats(displayOutlineBytes, displayOutlineByteSize);
            float[] displayFill = ReadNativeFloats(displayFillBytes, displayFillByteSize);

            OnNativeStringChange(jobRef, objRef, newString, ref vectorOutline, ref vectorFill, ref displayOutline, ref displayFill);
        }

        /// <summary>
        /// The motion strings were already turned into managed strings by the LPWStr attributes on
        /// MotionEventDelegate, so they are forwarded without any copying here.
        /// </summary>
        internal void OnNativeMotionEvent(string motionDeviceName, MotorAxes targetAxis, LECMotionEvents motionEvent, double xAxisPosition, double yAxisPosition, int xMotionStatus, int yMotionStatus, int xSwitchStatus, int ySwitchStatus, int xErrorCode, int yErrorCode, string xExtendedInfo, string yExtendedInfo)
        {
            if (OnNativeMotionMessage != null)
                OnNativeMotionMessage(motionDeviceName, targetAxis, motionEvent, xAxisPosition, yAxisPosition, xMotionStatus, yMotionStatus, xSwitchStatus, ySwitchStatus, xErrorCode, yErrorCode, xExtendedInfo, yExtendedInfo);
        }

        /// <summary>
        /// The string argument was marshalled from a wide-character pointer by the
        /// RemoteAPIEventDelegate signature.
        /// </summary>
        internal void OnNativeRemoteAPIEvent(UInt64 jobRef, UInt64 objRef, RemoteAPIEvent apiEvent, string s)
        {
            if (OnRemoteAPIEvent != null)
                OnRemoteAPIEvent(jobRef, objRef, apiEvent, s);
        }

        /// <summary>
        /// Passes the job's current undo and redo states straight to OnJobUndoRedoEvent
        /// subscribers.
        /// </summary>
        internal void OnNativeActionEvent(UInt64 jobRef, UndoRedoState undo, UndoRedoState redo)
        {
            if (OnJobUndoRedoEvent != null)
                OnJobUndoRedoEvent(jobRef, undo, redo);
        }

        /// <summary>
        /// The engine reports each detected device as a property record written by the device
        /// class the record's header names. A device already in the detection list takes the new
        /// values in place and is reported again as changed (invalid); any other device is
        /// reported as new.
        /// </summary>
        internal void OnNativeDetectEvent(HardwareModel model, IntPtr deviceBytes, int byteSize)
        {
            // A null pointer or empty record is dropped without reporting anything.
            if (deviceBytes == IntPtr.Zero || byteSize <= 0)
                return;

            // Copying into a managed array lets the header parser and ProcessBroadcastEvent read
            // the record through byte[] references.
            byte[] bytes = new byte[byteSize];
            Marshal.Copy(deviceBytes, bytes, 0, byteSize);

            // The header at offset 0 gives a full type name, which is looked up only in the
            // assembly that defines BaseDetectedDevice.
            LECObjectHeader header = new LECObjectHeader(ref bytes, 0);
            Type deviceType = typeof(BaseDetectedDevice).Assembly.GetType(header.type);
            // An unknown name, or a type that does not derive from BaseDetectedDevice, is ignored.
            // This way Activator never builds an unrelated type from native data.
            if (deviceType == null || !typeof(BaseDetectedDevice).IsAssignableFrom(deviceType))
                return;

            // The device class needs a public parameterless constructor. Without one,
            // Activator.CreateInstance throws, and this callback has no catch.
            BaseDetectedDevice device = (BaseDetectedDevice)Activator.CreateInstance(deviceType);
            // A record the device class rejects is not reported at all, whether or not the device
            // was already known.
            if (device.ProcessBroadcastEvent(ref bytes) != LECResponse.LEC_OK)
                return;

            // A known ID whose stored object has a different class is reported as a new device,
            // built from the fresh record.
            BaseDetectedDevice knownDevice = LECDetectionManager.Instance.FindDeviceByID(device.DeviceID);
            if (knownDevice == null || knownDevice.GetType() != deviceType)
            {
                DeviceDetected(this, new LECBroadcastEventArgs(device, false));
                return;
            }

            // The existing object reads the same bytes, so any listener holding a reference to it
            // sees the new values. It is then reported with the changed flag set to true.
            knownDevice.ProcessBroadcastEvent(ref bytes);
            DeviceDetected(this, new LECBroadcastEventArgs(knownDevice, true));
        }

        /// <summary>
        /// Has no payload. It only raises OnNetworkChangeEvent through OnNetworkChange.
        /// </summary>
        internal void OnNativeNetworkChangeEvent()
        {
            OnNetworkChange();
        }

        internal void OnNativeLogEvent(LoggingFlag flag, IntPtr logBytes, int byteSize)
        {
            // The log text is decoded as UTF-16 and raised with this singleton as the sender.
            // Without a subscriber the text is not decoded at all.
            if (OnLogEvent != null)
                OnLogEvent(this, flag, ReadNativeString(logBytes, byteSize));
        }

        /// <summary>
        /// byteSize counts bytes, not characters: 10 bytes decode to 5 UTF-16 characters. A null
        /// pointer or a size of 0 or less returns an empty string, never null.
        /// </summary>
        private static string ReadNativeString(IntPtr source, int byteSize)
        {
            if (source == IntPtr.Zero || byteSize <= 0)
                return string.Empty;

            byte[] buffer = new byte[byteSize];
            Marshal.Copy(source, buffer, 0, byteSize);
            return Encoding.Unicode.GetString(buffer);
        }

        /// <summary>
        /// Each float takes 4 bytes, copied in the machine's native byte order. A 32-byte block
        /// gives 8 floats. A missing block gives null, so a caller can tell "no list" apart from an
        /// empty list.
        /// </summary>
        private static float[] ReadNativeFloats(IntPtr source, int byteSize)
        {
            if (source == IntPtr.Zero || byteSize <= 0)
                return null;

            byte[] buffer = new byte[byteSize];
            Marshal.Copy(source, buffer, 0, byteSize);
            float[] values = new float[byteSize / 4];
            System.Buffer.BlockCopy(buffer, 0, values, 0, byteSize);
            return values;
        }

        // Returns the number of bytes written, or 0 if nothing was written
        private static int WriteNativeString(string value, IntPtr target, int capacity)
        {
            // An empty answer, or no target buffer, writes nothing and reports 0 bytes.
            if (value.Equals(string.Empty) || target == IntPtr.Zero)
                return 0;

            // UTF-16 gives 2 bytes per character, and no terminator is appended.
            byte[] buffer = Encoding.Unicode.GetBytes(value);
            // The encoded answer must be strictly smaller than capacity. With capacity 8, a
            // 3-character answer (6 bytes) is written, but a 4-character answer (8 bytes) is
            // refused and 0 is returned.
            if (buffer.Length >= capacity)
                return 0;

            // Only the encoded bytes are copied. The rest of the native buffer keeps whatever it
            // held before.
            Marshal.Copy(buffer, 0, target, buffer.Length);
            return buffer.Length;
        }

        #endregion Native Callbacks

        #region Async Callback Delegates

        /// <summary>
        /// These getters return the delegates that InitializeLibrary stored, each of them null
        /// before that call. Holding them in fields ties their lifetime to this singleton.
        /// </summary>
        internal DeviceEventDelegate DeviceEventHandler
        {
            get { return deviceEventDelegate; }
        }

        internal JobEventDelegate JobEventCallbackHandler
        {
            get { return jobEventDelegate; }
        }

        internal StringEventDelegate StringEventCallbackHandler
        {
            get { return stringEventDelegate; }
        }

        internal MotionEventDelegate MotionEventCallbackHandler
        {
            get { return motionEventDelegate; }
        }

        internal RemoteAPIEventDelegate RemoteAPIEventHandler
        {
            get { return remoteAPIEventDelegate; }
        }

        internal ActionEventDelegate ActionEventHandler
        {
            get { return actionEventDelegate; }
        }

        internal DeviceDetectDelegate DeviceDetectHandler
        {
            get { return deviceDetectDelegate; }
        }

        internal NetworkChangeDelegate NetworkChangeHandler
        {
            get { return networkChangeDelegate; }
        }

        internal LogEventDelegate LogEventHandler
        {
            get { return logEventDelegate; }
        }
        #endregion

        #region Accessors

        /// <summary>
        /// Returns the live cache. Anyone holding it sees it emptied and refilled when
        /// RefreshFontLibrary runs.
        /// </summary>
        public AllFontsCollection FontCollection
        {
            get { return fontCollection; }
        }
        
        /// <summary>
        /// These private accessors give the Default* getters, the list filters and
        /// GetInstalledConfigCollection one name for each cache.
        /// </summary>
        private LensCollection InstalledLensCollection
        {
            get { return installedLensCollection; }
        }

        private LaserCollection InstalledLaserCollection
        {
            get { return installedLaserCollection; }
        }

        private MotionConfigCollection InstalledMotionCollection
        {
            get { return installedMotionCollection; }
        }

        /// <summary>
        /// Joins the OS name and edition from systeminfo with a single space.
        /// </summary>
        public string WindowsEdition
        {
            get
            {
                return systeminfo.OSName + " " + systeminfo.Edition;
            }
        }    

        /// <summary>
        /// Asks the native side for the active laser record reference, then returns the cached
        /// config with that RecordRef. If the native call fails or nothing matches, a fresh
        /// LaserConfig is returned and is not added to the cache, so two reads may give different
        /// objects.
        /// </summary>
        public LaserConfig DefaultLaser
        {
            get
            {
                // get the active reference for this PC
                UInt64 laserRef = 0;
                LECResponse res = GetActiveLaserRef(ref laserRef);
                if (res != LECResponse.LEC_OK)
                {
                    return new LaserConfig();
                }

                // See if it is already in the list
                foreach (LaserConfig cfg in InstalledLaserCollection)
                {
                    if (cfg.RecordRef == laserRef)
                    {
                        return cfg;
                    }
                }

                // return a new config if we didn't find it
                return new LaserConfig();
            }
            set
            {
                // A null value is ignored. Otherwise the record reference goes to
                // SetDefaultLaserOnPC, and the returned code is dropped.
                if (value == null) return;
                SetDefaultLaserOnPC(value);
            }
        }

        /// <summary>
        /// Works like DefaultLaser, but for the lens cache and the active lens reference, falling
        /// back to a fresh LensConfig.
        /// </summary>
        public LensConfig DefaultDeflectionSystem
        {
            get
            {
                // Get the active lens ref for this PC
                UInt64 lensRef = 0;
                LECResponse res = GetActiveLensRef(ref lensRef);
                if (res != LECResponse.LEC_OK)
                {
                    return new LensConfig();
                }

                // Return the lens that matches the default lens ref
                foreach (LensConfig cfg in InstalledLensCollection)
                {
                    if (cfg.RecordRef == lensRef)
                    {
                        return cfg;
                    }
                }

                // return a new config if we didn't find it
                return new LensConfig();
            }
            set
            {
                if (value == null) return;
                SetDefaultLensOnPC(value);
            }
        }

        /// <summary>
        /// Works like DefaultLaser, but for the motion cache and the active motion reference,
        /// falling back to a fresh MotionConfig.
        /// </summary>
        public MotionConfig DefaultMotion
        {
            get
            {
                // Get the active motion ref for this PC
                UInt64 motionRef = 0;
                LECResponse res = GetActiveMotionRef(ref motionRef);
                if (res != LECResponse.LEC_OK)
                {
                    return new MotionConfig();
                }

                // Return the motion that matches the default motion ref
                foreach (MotionConfig cfg in InstalledMotionCollection)
                {
                    if (cfg.RecordRef == motionRef)
                    {
                        return cfg;
                    }
                }

                // return a new config if we didn't find it
                return new MotionConfig();
            }
            set
            {
                if (value == null) return;
                SetDefaultMotionOnPC(value);
            }
        } 

        /// <summary>
        /// Fetched from the native side once and then cached. An empty result is not cached, so
        /// every read repeats the native call until a name comes back.
        /// </summary>
        internal string CustomMotionControllerName
        {
            get
            {
                // Is the controller already cached
                if (!customMotionControllerName.Equals(string.Empty))
                    return customMotionControllerName;

                // Go get it
                StringBuilder builder = new StringBuilder(50);
                // The builder's starting capacity of 50 characters is the buffer the native side
                // fills.
                MarkerLibPInvoke.GetCustomMotionControllerName(builder);

                // Store it for later use
                customMotionControllerName = builder.ToString();

                // and return it
                return customMotionControllerName;
            }
        }

        /// <summary>
        /// Returns a new Layer on every read, so changes to one result are not seen by later reads.
        /// </summary>
        internal Layer DefaultLayer
        {
            get
            {
                return new Layer();
            }
        }

        /// <summary>
        /// The live list behind CanPaste and the clipboard dispatcher, not a copy.
        /// </summary>
        internal List<object> ClipboardObjectList
        {
            get { return clipboardObjectList; }
        }

        /// <summary>
        /// The profile marked IsDefault in the profile library, read from the library the first
        /// time it is asked for. With none in the library, a new profile marked default is used.
        /// Setting it replaces the held default; a null value is ignored.
        /// </summary>
        internal MarkingProfile DefaultMarkingProfile
        {
            get
            {
                // FindDefaultMarkingProfile never returns null, so the lookup in the profile
                // library runs only on the first read.
                if (defaultMarkingProfile == null)
                {
                    defaultMarkingProfile = FindDefaultMarkingProfile();
                }
                return defaultMarkingProfile;
            }
            set
            {
                if (value == null) return;
                defaultMarkingProfile = value;
            }
        }

        /// <summary>
        /// The profile put on the clipboard by CopyProfile or CopyLibraryProfile; null until then.
        /// </summary>
        internal MarkingProfile ClipboardMarkingProfile
        {
            get { return clipboardMarkingProfile; }
        }

        /// <summary>
        /// Each read is a native call. The count is not cached.
        /// </summary>
        public int ConnectedDeviceCount
        {
            get
            {
                // Call the native side to get the count
                return MarkerLibPInvoke.GetConnectedDeviceCount();
            }
        }

        #region User Interface

        /// <summary>
        /// The setter changes only the calling thread's UI culture.
        /// </summary>
        public string UICulture
        {
            get { return string.Empty; }
            set
            {
                if (value == string.Empty)
                {
                    // An empty name makes the UI culture follow the thread's formatting culture.
                    // For example, a CurrentCulture of fr-FR gives a CurrentUICulture of fr-FR.
                    Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
                }
                else
                {
                    // Any other name must be a culture that .NET knows. CultureInfo throws for an
                    // unknown name, and the resource manager is then not re-initialised.
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(value);
                }
                // Runs after the thread's UI culture has changed, so re-initialisation happens
                // with the new culture in place.
                LocStr.InitResourceManager();
            }
        }

        public bool RulersVisible
        {
            get { return false; }
            // Nothing is stored here. The value only travels with the ruler-visibility event to
            // its subscribers.
            set { RulerVisibilityChangeEvent(this, value); }
        }

       public DisplayUnits CurrentUnits
        {
            // The units live in the NumberDisplayAttributes singleton, which the Display*String
            // properties below also read on every call, so a change shows up in their next
            // results.
            get { return NumberDisplayAttributes.Instance.CurrentDimensionUnits; }


            set
            {
                // Stores the units the dimension converters read, then raises the units-changed
                // event.
                NumberDisplayAttributes.Instance.CurrentDimensionUnits = value;
                DisplayUnitsChangeEvent(this);
                
            }
        }

        public double NudgeOffset
        {
            get { return 100.0; }
            set { }
        }

        public int SuperNudge
        {
            get { return 2; }
            set { }
        }
        #endregion User Interface

        #region Product Specs

        // The program's company and product names (its assembly's AssemblyCompany and AssemblyProduct)
        // until a caller sets others; an empty name is not taken.
        private string companyName = Application.CompanyName;
        private string appName = Application.ProductName;

        public string CompanyName
        {
            // An empty name is ignored, so the setter never blanks the name it holds.
            get { return companyName; }
            set
            {
                if (value.Equals(string.Empty))
                    return;
                companyName = value;
            }
        }

        public string AppName
        {
            // Like CompanyName, the setter ignores an empty value.
            get { return appName; }

            set
            {
                if (value.Equals(string.Empty))
                    return;
                appName = value;
            }
        }

        public string LicenseDescriptor
        {
            get
            {
                // ProductCode is read from the native side on every call. A failed read yields
                // NOPRODUCT and so "UNLICENSED". Codes without a case, such as SOLOPRODUCT and
                // TESTERPRODUCT, give "UNKNOWN".
                switch (ProductCode)
                {
                    case WinLaseProductCode.NOPRODUCT:
                        return "UNLICENSED";
                    case WinLaseProductCode.PCMARKPRODUCT:
                        return "DEMO VERSION";
                    case WinLaseProductCode.LITEPRODUCT:
                        return "Lite";
                    case WinLaseProductCode.STDPRODUCT:
                        return "Standard";
                    case WinLaseProductCode.THREEDPRODUCT:
                        return "3D";
                    case WinLaseProductCode.IPGLITEPRODUCT:
                        return "from EVRARIA Corporation";
                    case WinLaseProductCode.IPGSTDPRODUCT:
                        return "Standard from EVRARIA Corporation";
                    case WinLaseProductCode.IPGINDEXERPRODUCT:
                        return "Automation from EVRARIA Corporation";
                    case WinLaseProductCode.IPGGLSPRODUCT:
                        return "from Zalberix Laser Company";
                    case WinLaseProductCode.AMMPRODUCT:
                        return "from Fenvilin Evvolia America";
                    case WinLaseProductCode.OBRERENPRODUCT:
                        return "from ObreRen";
                    case WinLaseProductCode.OBRERENSTDPRODUCT:
                        return "Standard from ObreRen";
                    case WinLaseProductCode.OBRERENADVPRODUCT:
                        return "Advanced from ObreRen";
                    default:
                        return "UNKNOWN";
                }
            }
        }

        public bool CanPaste
        {
            get
            {
                // Counts only the object clipboard. A copied marking profile does not make
                // CanPaste true.
                return ClipboardObjectList.Count > 0;
            }
        }
        #endregion Product Specs

        #region Product Features

        public bool TranslationEnabled
        {
            // Each license-bit feature tests one bit of the 64-bit mask that License fetches
            // natively on every read. If that read fails, License is 0, so every bit-based feature
            // reports false.
            get { return (License & (UInt64)LicenseFlags.Translators) != 0; }
        }

        public bool LayersEnabled
        {
            get { return (License & (UInt64)LicenseFlags.MultiLayer) != 0; }
        }

        public bool OpenJobEnabled
        {
            get { return (License & (UInt64)LicenseFlags.CanLoadFile) != 0; }
        }

        public bool SaveJobEnabled
        {
            get { return (License & (UInt64)LicenseFlags.CanSaveFile) != 0; }
        }

        public bool ImportEnabled
        {
            get { return (License & (UInt64)LicenseFlags.CanImport) != 0; }
        }

        public string ImportFilter
        {
            get
            {
                // Each return value is an open-file dialog filter made of "label|patterns" pairs
                // joined by '|'. The first pair joins every pattern under one "All Supported"
                // entry, and the per-product sets follow the switch in OkToImport.
                switch (ProductCode)
                {
                    case WinLaseProductCode.LITEPRODUCT:
                    // The two Lite codes share one reduced list.
                    case WinLaseProductCode.IPGLITEPRODUCT:
                        return "All Supported|*.bmp;*.jpg;*.dxf;*.plt;*.wlo" + "|" + "Windows Bitmap|*.bmp" + "|" + "JPEG Bitmap|*.jpg" + "|" + "AutoCAD (DXF)|*.dxf" + "|" + "HPGL Plotter|*.plt" + "|" + "WinLase Object|*.wlo";
                    case WinLaseProductCode.IPGGLSPRODUCT:
                        return "All Supported|*.bmp;*.gif;*.jpg;*.png;*.tif" + "|" + "Windows Bitmap|*.bmp" + "|" + "GIF Bitmap|*.gif" + "|" + "JPEG Bitmap|*.jpg" + "|" + "PNG Bitmap|*.png" + "|" + "TIFF Bitmap|*.tif";
                    case WinLaseProductCode.AMMPRODUCT:
                        return "All Supported|*.ai;*.cdr;*.dxf;*.dwg;*.emf;*.plt;*.wlo;*.wmf" + "|" + "Adobe Illustrator|*.ai" + "|" + "CorelDRAW|*.cdr" + "|" + "AutoCAD (DXF)|*.dxf" + "|" + "AutoCAD (DWG)|*.dwg" + "|" + "Enhanced Metafile|*.emf" + "|" + "HPGL Plotter|*.plt" + "|" + "WinLase Object|*.wlo" + "|" + "Windows Metafile|*.wmf";
                    // Every other code, including NOPRODUCT and any unlisted code, gets the full
                    // list.
                    default:
                        return "All Supported|*.ai;*.bmp;*.cdr;*.dxf;*.dwg;*.emf;*.ex2;*.gif;*.jpg;*.mcl;*.pdf;*.plt;*.png;*.tif;*.wlo;*.wmf" + "|" + "Adobe Illustrator|*.ai" + "|" + "Windows Bitmap|*.bmp" + "|" + "CorelDRAW|*.cdr" + "|" + "AutoCAD (DXF)|*.dxf" + "|" + "AutoCAD (DWG)|*.dwg" + "|" + "Enhanced Metafile|*.emf" + "|" + "Excellon2 File|*.ex2" + "|" + "GIF Bitmap|*.gif" + "|" + "JPEG Bitmap|*.jpg" + "|" + "TruView Object|*.mcl" + "|" + "PDF|*.pdf" + "|" + "HPGL Plotter|*.plt" + "|" + "PNG Bitmap|*.png" + "|" + "TIFF Bitmap|*.tif" + "|" + "WinLase Object|*.wlo" + "|" + "Windows Metafile|*.wmf";
                }
            }
        }

        public bool ExportEnabled
        {
            // Tests the CanExport license bit, independently of the product-code rule in
            // ExportAllEnabled.
            get { return (License & (UInt64)LicenseFlags.CanExport) != 0; }
        }

        public bool ExportAllEnabled
        {
            get
            {
                // False only for IPGLITEPRODUCT and IPGGLSPRODUCT. NOPRODUCT and unknown codes
                // fall to true.
                switch (ProductCode)
                {
                    case WinLaseProductCode.IPGLITEPRODUCT:
                    case WinLaseProductCode.IPGGLSPRODUCT:
                        return false;
                    default:
                        return true;
                }
            }
        }

        public bool PreviewMarkingEnabled
        {
            get
            {
                WinLaseProductCode productCode = ProductCode;

                // AMMPRODUCT is the only code that turns preview marking off.
                if (productCode == WinLaseProductCode.AMMPRODUCT)  // CMPT-214
                    return false;
                
                return true;
            }
        }

        public bool FullPreviewModeEnabled
        {
            get
            {
                WinLaseProductCode productCode = ProductCode;

                // Full preview is off for the three codes listed, and on for every other code.
                if (productCode == WinLaseProductCode.LITEPRODUCT ||
                    productCode == WinLaseProductCode.IPGGLSPRODUCT ||
                    productCode == WinLaseProductCode.AMMPRODUCT)
                    return false;

                return true;
            }
        }

        public bool MarkingEnabled
        {
            // Tests the CanMark license bit.
            get { return (License & (UInt64)LicenseFlags.CanMark) != 0; }
        }

        public bool RunRemotelyEnabled
        {
            get
            {
                switch (ProductCode)
                {
                    case WinLaseProductCode.LITEPRODUCT:
                    case WinLaseProductCode.IPGLITEPRODUCT:
                    case WinLaseProductCode.IPGSTDPRODUCT:
                    case WinLaseProductCode.IPGINDEXERPRODUCT:
                    case WinLaseProductCode.OBRERENPRODUCT:
                    case WinLaseProductCode.OBRERENSTDPRODUCT:
                    case WinLaseProductCode.OBRERENADVPRODUCT:
                        return false;
                    default:
                        return false;
                }
            }
        }

        public bool VectorObjectsEnabled
        {
            // Tests the CanAddVector license bit.
            get { return (License & (UInt64)LicenseFlags.CanAddVector) != 0; }
        }

        public bool AutomationEnabled
        {
            // Tests the CanAutomate bit. FactoryAutomationEnabled tests a different bit, so the
            // two can disagree.
            get { return (License & (UInt64)LicenseFlags.CanAutomate) != 0; }
        }

        public bool MotionEnabled
        {
            get { return false; }
        }

        public bool VectorNodeEditingEnabled
        {
            // Tests the CanEditVectorNodes license bit.
            get { return (License & (UInt64)LicenseFlags.CanEditVectorNodes) != 0; }
        }

        public bool InflectionNodeEditingEnabled //CMPT-153
        {
            get
            {
                WinLaseProductCode productCode = ProductCode;

                // Only AMMPRODUCT enables inflection-node editing.
                if (productCode == WinLaseProductCode.AMMPRODUCT)
                    return true;

                return false;
            }
        }

        public bool AlignmentEnabled
        {
            get
            {
                switch (ProductCode)
                {
                    case WinLaseProductCode.LITEPRODUCT:
                    case WinLaseProductCode.IPGLITEPRODUCT:
                    case WinLaseProductCode.IPGGLSPRODUCT:
                        return false;
                    default:
                        return false;
                }
            }
        }

        public bool ShapingEnabled
        {
            get { return false; }
        }

        public bool GroupingEnabled
        {
            // Tests the CanGroupObjects license bit.
            get { return (License & (UInt64)LicenseFlags.CanGroupObjects) != 0; }
        }

        public bool FactoryAutomationEnabled
        {
            // Tests the CanPlayXMLScripts license bit.
            get { return (License & (UInt64)LicenseFlags.CanPlayXMLScripts) != 0; }
        }

        public bool ExtendedRasterModeEnabled
        {
            // Tests the CanRasterDither license bit.
            get { return (License & (UInt64)LicenseFlags.CanRasterDither) != 0; }
        }

        internal bool ContourEnabled
        {
            // Tests the CanContourEngraveBitmap license bit.
            get { return (License & (UInt64)LicenseFlags.CanContourEngraveBitmap) != 0; }
        }

        public bool ArrayMarkingEnabled
        {
            get
            {
                // Off for NOPRODUCT and the three reduced codes, and on for every other code,
                // including unknown ones.
                switch (ProductCode)
                {
                    case WinLaseProductCode.NOPRODUCT:
                    case WinLaseProductCode.LITEPRODUCT:
                    case WinLaseProductCode.IPGLITEPRODUCT:
                    case WinLaseProductCode.IPGGLSPRODUCT:
                        return false;
                    default:
                        return true;
                }
            }
        }

        public bool SaveToLaserSystemEnabled
        {
            get
            {
                // Any code missing from the false list, including unknown codes, reaches true
                // through default. The explicit true cases only document the known ones.
                switch (ProductCode)
                {
                    case WinLaseProductCode.NOPRODUCT:
                    case WinLaseProductCode.LITEPRODUCT:
                    case WinLaseProductCode.IPGLITEPRODUCT:
                    case WinLaseProductCode.IPGSTDPRODUCT:
                    case WinLaseProductCode.IPGINDEXERPRODUCT:
                    case WinLaseProductCode.OBRERENPRODUCT:
                    case WinLaseProductCode.OBRERENSTDPRODUCT:
                    case WinLaseProductCode.OBRERENADVPRODUCT:
                        return false;
                    case WinLaseProductCode.PCMARKPRODUCT:
                    case WinLaseProductCode.IPGGLSPRODUCT:
                    case WinLaseProductCode.AMMPRODUCT:
                    case WinLaseProductCode.SOLOPRODUCT:
                    default:
                        return true;
                }
            }
        }

        public bool ProfileLibraryEnabled
        {
            get
            {
                WinLaseProductCode productCode = ProductCode;

                // This property, QuickPropertiesEnabled and FontLibraryEnabled each switch off
                // only for IPGGLSPRODUCT.
                switch (productCode)
                {
                    case WinLaseProductCode.IPGGLSPRODUCT:
                        return false;
                    default:
                        return true;
                }
            }
        }

        public bool QuickPropertiesEnabled
        {
            get
            {
                WinLaseProductCode productCode = ProductCode;

                // Off only for IPGGLSPRODUCT.
                switch (productCode)
                {
                    case WinLaseProductCode.IPGGLSPRODUCT:
                        return false;
                    default:
                        return true;
                }
            }
        }

        public bool FontLibraryEnabled
        {
            get
            {
                WinLaseProductCode productCode = ProductCode;

                // Off only for IPGGLSPRODUCT.
                switch (productCode)
                {
                    case WinLaseProductCode.IPGGLSPRODUCT:
                        return false;
                    default:
                        return true;
                }
            }
        }

        public bool CredentialsEnabled
        {
            get
            {
                // STDPRODUCT and THREEDPRODUCT have no case, so they fall to default and get
                // credentials enabled.
                switch (ProductCode)
                {
                    case WinLaseProductCode.NOPRODUCT:
                    case WinLaseProductCode.LITEPRODUCT:
                    case WinLaseProductCode.IPGLITEPRODUCT:
                    case WinLaseProductCode.IPGGLSPRODUCT:
                    case WinLaseProductCode.IPGSTDPRODUCT:
                    case WinLaseProductCode.IPGINDEXERPRODUCT:
                    case WinLaseProductCode.OBRERENPRODUCT:
                    case WinLaseProductCode.OBRERENSTDPRODUCT:
                    case WinLaseProductCode.OBRERENADVPRODUCT:
                        return false;
                    case WinLaseProductCode.PCMARKPRODUCT:
                    case WinLaseProductCode.AMMPRODUCT:
                    case WinLaseProductCode.SOLOPRODUCT:
                    default:
                        return true;
                }
            }
        }

        public bool TextFormattingEnabled
        {
            get
            {
                // NOPRODUCT, the Lite codes, IPGGLSPRODUCT and AMMPRODUCT lose text formatting.
                // Every other code has it.
                switch (ProductCode)
                {
                    case WinLaseProductCode.NOPRODUCT:
                    case WinLaseProductCode.LITEPRODUCT:
                    case WinLaseProductCode.IPGLITEPRODUCT:
                    case WinLaseProductCode.IPGGLSPRODUCT:
                    case WinLaseProductCode.AMMPRODUCT:
                        return false;
                    case WinLaseProductCode.PCMARKPRODUCT:
                    case WinLaseProductCode.IPGSTDPRODUCT:
                    case WinLaseProductCode.IPGINDEXERPRODUCT:
                    default:
                        return true;
                }
            }
        }

        public bool WatchWindowsEnabled
        {
            get
            {
                // Off for the three IPG standard-family codes and the three OBREREN codes, and on
                // for everything else, including NOPRODUCT.
                switch (ProductCode)
                {
                    case WinLaseProductCode.IPGLITEPRODUCT:
                    case WinLaseProductCode.IPGSTDPRODUCT:
                    case WinLaseProductCode.IPGINDEXERPRODUCT:
                    case WinLaseProductCode.OBRERENPRODUCT:
                    case WinLaseProductCode.OBRERENSTDPRODUCT:
                    case WinLaseProductCode.OBRERENADVPRODUCT:
                        return false;
                    default:
                        return true;
                }
            }
        }

        public bool CurrentLensConfigVisible  //CMPT-144 added lite
        {
            get
            {
                WinLaseProductCode productCode = ProductCode;

                // Only the codes listed return true. NOPRODUCT, SOLOPRODUCT, TESTERPRODUCT and
                // unknown codes fall to false.
                switch (productCode)
                {
                    case WinLaseProductCode.PCMARKPRODUCT:
                    case WinLaseProductCode.LITEPRODUCT:
                    case WinLaseProductCode.STDPRODUCT:
                    case WinLaseProductCode.THREEDPRODUCT:
                    case WinLaseProductCode.IPGLITEPRODUCT:
                    case WinLaseProductCode.IPGGLSPRODUCT:
                    case WinLaseProductCode.IPGSTDPRODUCT:
                    case WinLaseProductCode.IPGINDEXERPRODUCT:
                    case WinLaseProductCode.AMMPRODUCT:
                    case WinLaseProductCode.OBRERENPRODUCT:
                    case WinLaseProductCode.OBRERENSTDPRODUCT:
                    case WinLaseProductCode.OBRERENADVPRODUCT:
                        return true;
                    default:
                        return false;
                }
            }
        }

        public bool CurrentLaserConfigVisible
        {
            get
            {
                WinLaseProductCode productCode = ProductCode;

                // Unlike the lens case, the default here is false and NOPRODUCT is listed
                // explicitly. SOLOPRODUCT, TESTERPRODUCT and unknown codes also give false.
                switch (productCode)
                {
                    case WinLaseProductCode.NOPRODUCT:
                    case WinLaseProductCode.IPGLITEPRODUCT:
                    case WinLaseProductCode.IPGSTDPRODUCT:
                    case WinLaseProductCode.IPGINDEXERPRODUCT:
                    case WinLaseProductCode.OBRERENPRODUCT:
                    case WinLaseProductCode.OBRERENSTDPRODUCT:
                    case WinLaseProductCode.OBRERENADVPRODUCT:
                        return false;
                    case WinLaseProductCode.PCMARKPRODUCT:
                    case WinLaseProductCode.LITEPRODUCT:
                    case WinLaseProductCode.STDPRODUCT:
                    case WinLaseProductCode.THREEDPRODUCT:
                    case WinLaseProductCode.IPGGLSPRODUCT:
                    case WinLaseProductCode.AMMPRODUCT:
                        return true;
                    default:
                        return false;
                }
            }
        }

        public bool CurrentMotionConfigVisible
        {
            get
            {
                WinLaseProductCode productCode = ProductCode;

                // IPGLITEPRODUCT is in neither list, so it reaches default and hides the motion
                // config, while the other two IPG standard-family codes are false explicitly.
                switch (productCode)
                {
                    case WinLaseProductCode.NOPRODUCT:
                    case WinLaseProductCode.IPGGLSPRODUCT:
                    case WinLaseProductCode.IPGSTDPRODUCT:
                    case WinLaseProductCode.IPGINDEXERPRODUCT:
                    case WinLaseProductCode.OBRERENPRODUCT:
                    case WinLaseProductCode.OBRERENSTDPRODUCT:
                    case WinLaseProductCode.OBRERENADVPRODUCT:
                        return false;
                    case WinLaseProductCode.PCMARKPRODUCT:
                    case WinLaseProductCode.LITEPRODUCT:
                    case WinLaseProductCode.STDPRODUCT:
                    case WinLaseProductCode.THREEDPRODUCT:
                    case WinLaseProductCode.AMMPRODUCT:
                        return true;
                    default:
                        return false;
                }
            }
        }

        public bool ConnectToDeviceEnabled
        {
            get
            {
                WinLaseProductCode productCode = ProductCode;

                // True only for the three IPG standard-family codes and the three OBREREN codes.
                // Every other code, including NOPRODUCT, is false.
                switch (productCode)
                {
                    case WinLaseProductCode.IPGLITEPRODUCT:
                    case WinLaseProductCode.IPGSTDPRODUCT:
                    case WinLaseProductCode.IPGINDEXERPRODUCT:
                    case WinLaseProductCode.OBRERENPRODUCT:
                    case WinLaseProductCode.OBRERENSTDPRODUCT:
                    case WinLaseProductCode.OBRERENADVPRODUCT:
                        return true;

                    default:
                        return false;
                }
            }
        }

        public bool SystemConfigurationEnabled
        {
            get
            {
                WinLaseProductCode productCode = ProductCode;

                // The OBREREN codes have no case here, so they fall to default and get false, as
                // do SOLOPRODUCT and TESTERPRODUCT.
                switch (productCode)
                {
                    case WinLaseProductCode.NOPRODUCT:
                    case WinLaseProductCode.PCMARKPRODUCT:
                        return false;

                    case WinLaseProductCode.LITEPRODUCT:
                    case WinLaseProductCode.STDPRODUCT:
                    case WinLaseProductCode.THREEDPRODUCT:
                    case WinLaseProductCode.IPGLITEPRODUCT:
                    case WinLaseProductCode.IPGGLSPRODUCT:
                    case WinLaseProductCode.IPGSTDPRODUCT:
                    case WinLaseProductCode.IPGINDEXERPRODUCT:
                    case WinLaseProductCode.AMMPRODUCT:
                        return true;

                    default:
                        return false;
                }
            }
        }

        public bool ShowAdapterInfo
        {
            get
            {
                // Hidden only for the three IPG standard-family codes. IPGGLSPRODUCT and every
                // other code show adapter info.
                switch (ProductCode)
                {
                    case WinLaseProductCode.IPGLITEPRODUCT:
                    case WinLaseProductCode.IPGSTDPRODUCT:
                    case WinLaseProductCode.IPGINDEXERPRODUCT:
                        return false;
                    case WinLaseProductCode.IPGGLSPRODUCT:
                    default:
                        return true;
                }
            }
        }

        public bool CMTesterEnabled
        {
            get
            {
                WinLaseProductCode productCode = ProductCode;

                // True only when the active code is SOLOPRODUCT.
                if (productCode == WinLaseProductCode.SOLOPRODUCT)
                    return true;

                return false;
            }
        }

        public bool OEMTesterEnabled
        {
            get
            {
                WinLaseProductCode productCode = ProductCode;

                // True only when the active code is TESTERPRODUCT.
                if ( productCode == WinLaseProductCode.TESTERPRODUCT)
                    return true;

                return false;
            }
        }

        public bool ProfileManagementEnabled
        {
            get
            {
                WinLaseProductCode productCode = ProductCode;

                // GLS doesn't download anything to the device
                if (productCode == WinLaseProductCode.IPGGLSPRODUCT)
                    return false;

                // Enable everything else
                return true;
            }
        }

        internal bool MarkExecutionTimesVisible
        {
            get
            {
                WinLaseProductCode productCode = ProductCode;

                // Unlike most switches above, NOPRODUCT shows execution times here. Unknown codes
                // do not.
                switch (productCode)
                {
                    case WinLaseProductCode.IPGLITEPRODUCT:
                    case WinLaseProductCode.IPGGLSPRODUCT:
                    case WinLaseProductCode.IPGSTDPRODUCT:
                    case WinLaseProductCode.IPGINDEXERPRODUCT:
                    case WinLaseProductCode.OBRERENPRODUCT:
                    case WinLaseProductCode.OBRERENSTDPRODUCT:
                    case WinLaseProductCode.OBRERENADVPRODUCT:
                        return false;
                    case WinLaseProductCode.NOPRODUCT:
                    case WinLaseProductCode.PCMARKPRODUCT:
                    case WinLaseProductCode.LITEPRODUCT:
                    case WinLaseProductCode.STDPRODUCT:
                    case WinLaseProductCode.THREEDPRODUCT:
                    case WinLaseProductCode.AMMPRODUCT:
                        return true;
                    default:
                        return false;
                }
            }
        }

        internal bool IPGZAxisEnabled
        {
            get
            {
                WinLaseProductCode productCode = ProductCode;

                // Only IPGSTDPRODUCT and IPGINDEXERPRODUCT enable the Z axis.
                switch (productCode)
                {
                    case WinLaseProductCode.IPGSTDPRODUCT:
                    case WinLaseProductCode.IPGINDEXERPRODUCT:
                        return true;
                    default:
                        return false;
                }
            }
        }

        internal bool EVRARIARotaryAxisEnabled
        {
            get
            {
                WinLaseProductCode productCode = ProductCode;

                // The three IPG standard-family codes enable the rotary axis. IPGGLSPRODUCT and
                // every other code do not.
                switch (productCode)
                {
                    case WinLaseProductCode.IPGLITEPRODUCT:
                    case WinLaseProductCode.IPGSTDPRODUCT:
                    case WinLaseProductCode.IPGINDEXERPRODUCT:
                        return true;
                    case WinLaseProductCode.IPGGLSPRODUCT:
                    default:
                        return false;
                }
            }
        }

        internal static UInt64 License
        {
            get
            {
                // Every read is a fresh native call, so code that checks several flags makes one
                // call per flag.
                UInt64 license = 0UL;
                LECResponse rc = LECLibrary.Instance.GetLicenseCode(ref license);
                if(rc != LECResponse.LEC_OK)
                {
                    // A failed read gives 0, which clears every license bit rather than reporting
                    // an error.
                    return 0UL;
                }

                return license;
            }
        }

        internal static WinLaseProductCode ProductCode
        {
            get
            {
                // The starting value only gives the ref argument something to hold. A failed call
                // returns NOPRODUCT, not this value.
                WinLaseProductCode pc = WinLaseProductCode.PCMARKPRODUCT;
                LECResponse result = LECLibrary.Instance.GetActiveProductCode(ref pc);
                if (result != LECResponse.LEC_OK)
                {
                    return WinLaseProductCode.NOPRODUCT;
                }
                return pc;
            }
        }

        // The properties that are used on several editors to display metric strings on the fly
        internal static string DisplayUnitsString
        {
            get
            {
                // Builds " ( unit )" from the localized name of the current units. Units outside
                // the four cases give an empty string, so no suffix is shown.
                string val = string.Empty;

                switch (NumberDisplayAttributes.Instance.CurrentDimensionUnits)
                {
                    case DisplayUnits.UNITS_CM:
                        val = " ( " + LocStr.GetLocStr(3538) + " )";
                        break;
                    case DisplayUnits.UNITS_IN:
                        val = " ( " + LocStr.GetLocStr(1118) + " )";
                        break;
                    case DisplayUnits.UNITS_MM:
                        val = " ( " + LocStr.GetLocStr(3539) + " )";
                        break;
                    case DisplayUnits.UNITS_TH:
                        val = " ( " + LocStr.GetLocStr(1117) + " )";
                        break;
                }

                return val;
            }
        }

        internal static string DisplayStretchString
        {
            get
            {
                // Always the inverse form " ( 1/x )" around the same text that DisplayUnitsString
                // uses for UNITS_TH, whatever the current units are.
                return " ( 1/" + LocStr.GetLocStr(1117) + " )";
            }
        }

        internal static string DisplaySpeedString
        {
            get
            {
                // Same shape as DisplayUnitsString, but with separate localized speed texts for
                // each unit. Unlisted units give an empty string.
                string val = string.Empty;

                switch (NumberDisplayAttributes.Instance.CurrentDimensionUnits)
                {
                    case DisplayUnits.UNITS_CM:
                        val = " ( " + LocStr.GetLocStr(4012) + " )";
                        break;
                    case DisplayUnits.UNITS_IN:
                        val = " ( " + LocStr.GetLocStr(2582) + " )";
                        break;
                    case DisplayUnits.UNITS_MM:
                        val = " ( " + LocStr.GetLocStr(4013) + " )";
                        break;
                    case DisplayUnits.UNITS_TH:
                        val = " ( " + LocStr.GetLocStr(2583) + " )";
                        break;
                }

                return val;
            }
        }

        internal static string DisplayAccelString
        {
            get
            {
                // Reuses the four unit texts of DisplayUnitsString and appends "/s²". For UNITS_MM
                // the result is " ( " plus the millimetre text plus "/s² )".
                string val = string.Empty;

                switch (NumberDisplayAttributes.Instance.CurrentDimensionUnits)
                {
                    case DisplayUnits.UNITS_CM:
                        val = " ( " + LocStr.GetLocStr(3538) + "/s² )";
                        break;
                    case DisplayUnits.UNITS_IN:
                        val = " ( " + LocStr.GetLocStr(1118) + "/s² )";
                        break;
                    case DisplayUnits.UNITS_MM:
                        val = " ( " + LocStr.GetLocStr(3539) + "/s² )";
                        break;
                    case DisplayUnits.UNITS_TH:
                        val = " ( " + LocStr.GetLocStr(1117) + "/s² )";
                        break;
                }

                return val;
            }
        }

        internal static string DisplayStepsString
        {
            get
            {
                // From here on each suffix is fixed and does not depend on the current units. Some
                // come from localized text and some are literal.
                return " ( " + LocStr.GetLocStr(1409) + " )";
            }
        }

        internal static string DisplayCountsString
        {
            get
            {
                return " ( " + LocStr.GetLocStr(1690) + " )";
            }
        }

        internal static string DisplayPointSizeString
        {
            get
            {
                return " ( " + LocStr.GetLocStr(4118) + " )";
            }
        }
        internal static string DisplayPercentString
        {
            get
            {
                return " ( " + LocStr.GetLocStr(2585) + " )";
            }
        }

        internal static string DisplayFrequencyString
        {
            get
            {
                return " ( " + LocStr.GetLocStr(2584) + " )";
            }
        }

        internal static string DisplaySecondsString
        {
            get
            {
                return " ( " + LocStr.GetLocStr(2586) + " )";
            }
        }

        internal static string DisplayMillisecondsString
        {
            get
            {
                return " ( " + LocStr.GetLocStr(2580) + " )";
            }
        }

        internal static string DisplayMicrosecondsString
        {
            get
            {
                // A literal that is not localized, like the nanosecond, step, microstep and volt
                // suffixes below.
                return " ( µs )";
            }
        }

        internal static string DisplayTenNanosecondsString
        {
            get
            {
                return " ( x10 ns )";
            }
        }

        internal static string DisplayStepSpeedString
        {
            get
            {
                return " ( " + LocStr.GetLocStr(2681) + " )";
            }
        }

        internal static string DisplayStepAccelString
        {
            get
            {
                return " ( steps/s² )";
            }
        }

        internal static string DisplayKFactorString
        {
            get
            {
                return " ( " + LocStr.GetLocStr(1201) + " )";
            }
        }

        internal static string DisplayMotorStepResolutionString
        {
            get
            {
                return " ( µsteps/step )";
            }
        }

        internal static string DisplayMotorKFactorString
        {
            get
            {
                return " ( µsteps/mm )";
            }
        }

        internal static string DisplayDegreesString
        {
            get
            {
                return " ( " + LocStr.GetLocStr(1179) + " )";
            }
        }

        internal static string DisplayDPIString
        {
            get
            {
                return " ( " + LocStr.GetLocStr(2590) + " )";
            }
        }

        internal static string DisplayMilliJouleString
        {
            get
            {
                return " ( " + LocStr.GetLocStr(4011) + " )";
            }
        }

        internal static string DisplayNanometersString
        {
            get
            {
                return " ( " + LocStr.GetLocStr(4087) + " )";
            }
        }

        internal static string DisplayVoltsString
        {
            get
            {
                return " ( V )";
            }
        }

        #endregion Product Features

        public object[] LastSelectedObjects
        {
            // PropertyInspectorBrowseObjects also writes this property before raising its event,
            // so it holds the array most recently sent to the inspector.
            get { return lastSelectedObjects; }
            set { lastSelectedObjects = value; }
        }

        private object[] lastSelectedObjects;

        #endregion Accessors

        #region Library / Properties / Methods

        /// <summary>
        /// The order matters. The delegates are stored in fields before the native side gets them,
        /// the native library is initialised, and the caches are filled only after success, because
        /// they read native records. On failure extendedErrorString holds display text and the
        /// caches stay empty.
        /// </summary>
        public LECResponse InitializeLibrary(ref string extendedErrorString)
        {
            // Set up all the delegates
            jobEventDelegate = new JobEventDelegate(OnNativeJobEvent);
            stringEventDelegate = new StringEventDelegate(OnNativeStringEvent);
            motionEventDelegate = new MotionEventDelegate(OnNativeMotionEvent);
            remoteAPIEventDelegate = new RemoteAPIEventDelegate(OnNativeRemoteAPIEvent);
            actionEventDelegate = new ActionEventDelegate(OnNativeActionEvent);
            deviceEventDelegate = new DeviceEventDelegate(OnNativeDeviceEvent);
            deviceDetectDelegate = new DeviceDetectDelegate(OnNativeDetectEvent);
            networkChangeDelegate = new NetworkChangeDelegate(OnNativeNetworkChangeEvent);
            logEventDelegate = new LogEventDelegate(OnNativeLogEvent);

            // Start device listening before initializing the native side
            SetDeviceListening(true);

            // Call into the marker lib to initialize all the native objects
            LECResponse response = MarkerLibPInvoke.Initialize(jobEventDelegate, stringEventDelegate,
                motionEventDelegate, remoteAPIEventDelegate, actionEventDelegate,
                deviceEventDelegate, deviceDetectDelegate, networkChangeDelegate, logEventDelegate);

            // On failure the caches are never filled, so the Default* getters return fresh configs
            // and the list methods return nothing.
            if (response != LECResponse.LEC_OK)
            {
                ManageInitializationErrorString(response, ref extendedErrorString);
                return response;
            }

            // Log the start of the logging service
            MarkerLibPInvoke.Log(LoggingFlag.lf_Always, "LECLibrary Logging Service Started with version " + Application.ProductVersion);

            // Assemble all the lens, laser and font stuff
            GetInstalledFontCollection(); // only populates the collection
            // Each call clears and rebuilds only its own cache and catches and logs its own
            // exceptions, so a failure in one type does not stop the others.
            GetInstalledConfigCollection(ConfigurationFileType.CFG_LENS);
            GetInstalledConfigCollection(ConfigurationFileType.CFG_LASER);
            GetInstalledConfigCollection(ConfigurationFileType.CFG_MOTION);

            // Only PCIe cards have ControllerConfigs
            LoadDetectedPCIeConfigurations();

            return LECResponse.LEC_OK;
        }

        /// <summary>
        /// Turns an initialisation code into display text. A license failure joins three texts with
        /// blank lines. Any code without a case gets generic text plus the enum's ToString, which
        /// is the member name for a named value and the plain number otherwise, for example "...
        /// 123".
        /// </summary>
        private void ManageInitializationErrorString(LECResponse errorCode, ref string errorString)
        {
            switch (errorCode)
            {
                case LECResponse.LEC_INIT_LICENSEFAILURE:
                    errorString = LocStr.GetLocStr(1722) + "\r\n\r\n" + LocStr.GetLocStr(3690) + "\r\n\r\n" + LocStr.GetLocStr(3689);
                    break;

                case (LECResponse)400:      // FLS_E_CANTCREATEFILE
                    errorString = LocStr.GetLocStr(3847);
                    break;

                case (LECResponse)401:      // FLS_E_CANTOPENFILE
                    errorString = LocStr.GetLocStr(3848);
                    break;

                case (LECResponse)402:      // FLS_E_CANTREADFILE
                    errorString = LocStr.GetLocStr(3849);
                    break;

                case (LECResponse)403:      // FLS_E_CANTLOCATEFILE
                    errorString = LocStr.GetLocStr(3850);
                    break;

                case (LECResponse)404:      // FLS_E_CANTWRITEFILE
                    errorString = LocStr.GetLocStr(3851);
                    break;

                case (LECResponse)408:      // FLS_E_FILEEMPTY
                    errorString = LocStr.GetLocStr(4306);
                    break;

                case (LECResponse)407:      // FLS_E_FILECORRUPT
                    errorString = LocStr.GetLocStr(4307);
                    break;

                default:
                    errorString = LocStr.GetLocStr(3759) + "\r\n\r\n" + LocStr.GetLocStr(2975) + " " + errorCode.ToString();
                    break;
            }
        }

        private void StopListening()
        {
            SetDeviceListening(false);
        }

        /// <summary>
        /// ShowDialog blocks until the form closes, and the using block then disposes it.
        /// ShowBitmapBuilder, ShowAboutDialog and the other Show* methods follow the same pattern.
        /// </summary>
        public void ShowLicenseWizard()
        {
            using (LicenseWizardForm form = new LicenseWizardForm())
            {
                form.ShowDialog();
            }
        }

        public void ShowBitmapBuilder()
        {
            using (BitmapBuilderForm form = new BitmapBuilderForm())
            {
                // Initialize runs before ShowDialog, so the form is set up before it appears.
                form.Initialize();
                form.ShowDialog();
            }
        }

        public void ShowAboutDialog(string appVersion)
        {
            using (AboutForm form = new AboutForm(appVersion))
            {
                form.ShowDialog();
            }
        }

        /// <summary>
        /// Private wrapper that ProductCode uses for its native call.
        /// </summary>
        private LECResponse GetActiveProductCode(ref WinLaseProductCode pc)
        {
            return MarkerLibPInvoke.GetActiveProductCode(ref pc);
        }

        /// <summary>
        /// Private wrapper that License uses. The ref argument receives the license bit mask.
        /// </summary>
        private LECResponse GetLicenseCode(ref UInt64 version)
        {
            return MarkerLibPInvoke.GetLicenseCode(ref version);
        }

        /// <summary>
        /// The native side fills a buffer of MAX_WCHAR_STRING characters, and its return code is
        /// not checked. If nothing is written, the result is an empty string, which
        /// FindDefaultMarkingProfile tests for.
        /// </summary>
        public string GetPath(LECFolderLocation location)
        {
            // Buffer for the native side to fill in
            StringBuilder path = new StringBuilder(MarkerLibPInvoke.MAX_WCHAR_STRING);

            // get the folder enum from the System and store it into the sb
            MarkerLibPInvoke.GetPath(location, path);

            // return the string rep from the sb
            return path.ToString();
        }

        /// <summary>
        /// Docking permissions of the main window, kept in the library settings the Options page edits.
        /// Under Mono the dock panel (DockPanelSuite) takes no end-user docking and refuses true, so there
        /// both are false.
        /// </summary>
        public bool AllowUserDocking
        {
            get { return Properties.Settings.Default.AllowUserDocking && !IsRunningOnMono; }
        }

        public bool AllowUserNestedDocking
        {
            get { return Properties.Settings.Default.AllowUserNestedDocking && !IsRunningOnMono; }
        }

        private static bool IsRunningOnMono
        {
            // The type Mono.Runtime exists only when running on Mono, so a null lookup means
            // another runtime.
            get { return Type.GetType("Mono.Runtime") != null; }
        }

        public LECResponse LaunchUserGuide(string fileName)
        {
            // Hands the file name to the HelpSystem singleton and returns its response code.
            return HelpSystem.Instance.LaunchUserGuide(fileName);
        }

        public bool ShowTranslationManager()
        {
            using (TranslationManagerForm form = new TranslationManagerForm())
            {
                form.ShowDialog();
            }
            // Returns true whatever the user did in the form.
            return true;
        }

        public void ShowRunFirstTimeWizard()
        {
            // The activation wizard, at a start with no active product (the title's UNLICENSED).
            if (ProductCode == WinLaseProductCode.NOPRODUCT)
            {
                using (FirstRunWizardForm form = new FirstRunWizardForm())
                {
                    form.ShowDialog();
                }
            }
        }

        public bool OkToImport(string fileExtension)
        {
            // The extension is compared case-sensitively with its leading dot. For a Lite product
            // ".bmp" passes but ".BMP" does not.
            WinLaseProductCode productCode = ProductCode;

            switch (productCode)
            {
                case WinLaseProductCode.LITEPRODUCT:
                case WinLaseProductCode.IPGLITEPRODUCT:
                    switch (fileExtension)
                    {
                        case ".bmp":
                        case ".jpg":
                        case ".dxf":
                        case ".plt":
                        case ".wlo":
                            return true;
                        default:
                            break;
                    }
                    break;
                case WinLaseProductCode.IPGGLSPRODUCT:
                    switch (fileExtension)
                    {
                        case ".bmp":
                        case ".gif":
                        case ".jpg":
                        case ".png":
                        case ".tif":
                            return true;
                        default:
                            break;
                    }
                    break;
                case WinLaseProductCode.AMMPRODUCT:
                    switch (fileExtension)
                    {
                        case ".ai":
                        case ".cdr":
                        case ".dxf":
                        case ".dwg":
                        case ".plt":
                        case ".wlo":
                            return true;
                        default:
                            break;
                    }
                    break;

                default:
                    // Any product without a restriction list accepts every extension, including an
                    // empty one.
                    return true;
            }
            // Reached only when a restricted product meets an extension outside its list.
            return false;
        }

        internal string GetDeviceErrorEventString(ServerEvents serverEvent)
        {
            // Every message starts with the event number
            string eventPrefix = LocStr.GetLocStr(2350) + " (" + Convert.ToString(Convert.ToInt32(serverEvent)) + ") ";

            switch (serverEvent)
            {
                case ServerEvents.EVT_E_DIGICTRLBADMSG:
                    return eventPrefix + LocStr.GetLocStr(4302);

                case ServerEvents.EVT_E_INTERNALBADMSG:
                    return eventPrefix + LocStr.GetLocStr(4340);

                case ServerEvents.EVT_E_EXECUTING:
                    return eventPrefix + LocStr.GetLocStr(4311);

                case ServerEvents.EVT_E_UNDEFINDEVICE:
                    return eventPrefix + LocStr.GetLocStr(4312);

                case ServerEvents.EVT_E_CANTOPENCOMM:
                    return eventPrefix + LocStr.GetLocStr(4313);

                case ServerEvents.EVT_E_BADCOMMSETTINGS:
                    return eventPrefix + LocStr.GetLocStr(4314);

                case ServerEvents.EVT_E_BADCPRSETTINGS:
                    return eventPrefix + LocStr.GetLocStr(4304);

                case ServerEvents.EVT_E_BADOIPSETTINGS:
                    return eventPrefix + LocStr.GetLocStr(4315);

                case ServerEvents.EVT_E_WRONGDEVAPI:
                    return eventPrefix + LocStr.GetLocStr(4316);

                case ServerEvents.EVT_E_NOTALLOWED:
                    return eventPrefix + LocStr.GetLocStr(4317);

                case ServerEvents.EVT_E_CANTSENDCOMMAND:
                    return eventPrefix + LocStr.GetLocStr(4318);

                case ServerEvents.EVT_E_INTERNALTIMEOUT:
                    return eventPrefix + LocStr.GetLocStr(4319);

                case ServerEvents.EVT_E_BADCOMMAND:
                    return eventPrefix + LocStr.GetLocStr(4320);

                case ServerEvents.EVT_E_CANTCONNECTTOI80X86:
                    return eventPrefix + LocStr.GetLocStr(4321);

                case ServerEvents.EVT_E_CANTSEND2CONTROLLER:
                    return eventPrefix + LocStr.GetLocStr(4322);

                case ServerEvents.EVT_E_14BITMODERESET:
                    return eventPrefix + LocStr.GetLocStr(4323);

                case ServerEvents.EVT_E_14BITCORRUPTION:
                    return eventPrefix + LocStr.GetLocStr(4324);

                case ServerEvents.EVT_E_SETUPHW:
                    return eventPrefix + LocStr.GetLocStr(4325);

                case ServerEvents.EVT_E_NOTIFYFPGACTRL:
                    return eventPrefix + LocStr.GetLocStr(4326);

                case ServerEvents.EVT_E_DIGISOURCE:
                    return eventPrefix + LocStr.GetLocStr(4327);

                case ServerEvents.EVT_E_WRONGAPI:
                    return eventPrefix + LocStr.GetLocStr(4301);

                case ServerEvents.EVT_E_FIRMWAREINCOMPATIBLE:
                    return eventPrefix + LocStr.GetLocStr(4303);

                default:
                    return eventPrefix;
            }
        }

        internal LECResponse SetLogSettings(LoggingFlag logFlag, int maxFileSize, bool newLogAtBoot)
        {
            // SetLogSettings and GetLogSettings pass the logging flag, maximum file size and
            // new-log-at-boot choice straight through to the native side.
            return MarkerLibPInvoke.SetLogSettings(logFlag, maxFileSize, newLogAtBoot);
        }

        internal LECResponse GetLogSettings(ref LoggingFlag logFlag, ref int maxFileSize, ref bool newLogAtBoot)
        {
            return MarkerLibPInvoke.GetLogSettings(ref logFlag, ref maxFileSize, ref newLogAtBoot);
        }

        internal void Log(LoggingFlag flag, string logString)
        {
            // Log takes the caller's flag, so the native side decides whether it is written.
            // LogAlways below fixes the flag to lf_Always.
            MarkerLibPInvoke.Log(flag, logString);
        }
        
        public void LogAlways(string logString)
        {
            MarkerLibPInvoke.Log(LoggingFlag.lf_Always, logString);
        }

        public void LogMemory(LogMemoryOp op)
        {
            // Forwards the memory-logging operation to the native side.
            MarkerLibPInvoke.LogMemory(op);
        }

        #endregion Library Methods

        #region Fonts

        public LECResponse InstallFont(string fontFileName)
        {
            // Only registers the native record. FontCollection does not change until
            // RefreshFontLibrary rebuilds it.
            LECResponse res = MarkerLibPInvoke.NewFontRecord(fontFileName);

            // bail out if the new record failed
            if (res != LECResponse.LEC_OK) return res;

            return LECResponse.LEC_OK;
        }

        public LECResponse RemoveFont(string fontName)
        {
            // Like InstallFont, this leaves FontCollection unchanged until the next refresh.
            LECResponse res = MarkerLibPInvoke.DeleteFontRecord(fontName);

            // bail out if the new delete record failed
            if (res != LECResponse.LEC_OK) return res;

            // Successful return code
            return LECResponse.LEC_OK;
        }

        /// <summary>
        /// The first native call, at index 0, is made only to learn the record count. The loop then
        /// fetches each record by index and parses it. The count is passed by ref on every call,
        /// and the loop bound reads the variable afresh on each pass. Exceptions are logged, never
        /// rethrown.
        /// </summary>
        private void GetInstalledFontCollection()
        {
            try
            {
                // Clear the existing cache of licensed fonts
                FontCollection.Clear();

                byte[] bytes = null;
                int fontRecordCount = 0;
                // Get the total count of fonts installed...
                MarkerLibPInvoke.GetFontRecordProps(0, ref fontRecordCount, ref bytes);

                // if there aren't any names installed, just leave the lists empty
                if (fontRecordCount == 0)
                    return;

                // roll through the record set, one at a time
                LECResponse response = LECResponse.LEC_OK;
                InstalledFont installedFont = null;
                for (int i = 0; i < fontRecordCount; i++)
                {
                    // get the next font record...
                    response = MarkerLibPInvoke.GetFontRecordProps(i, ref fontRecordCount, ref bytes);
                    // A failed fetch or parse stops the loop. Fonts read before it stay in the
                    // cache, so the cache can be partial.
                    if (response != LECResponse.LEC_OK) return;

                    // ...reconstitute it...
                    installedFont = new InstalledFont();
                    response = installedFont.FromBytes(bytes);
                    if (response != LECResponse.LEC_OK) return;

                    // ...and add it to the current collection
                    FontCollection.Add(installedFont);
                }
            }
            catch (Exception ex)
            {
                Instance.Log(LoggingFlag.lf_Always, "LECLibrary.GetInstalledFontCollection - EXCEPTION -" + ex.Message);
            }
        }

        internal void RefreshFontLibrary()
        {
            // Native enumeration runs first, and the managed rebuild then reads whatever records
            // the native side holds afterwards.
            MarkerLibPInvoke.EnumerateFontRecords();
            GetInstalledFontCollection();
        }
        #endregion Fonts

        #region Configurations
        /// <summary>
        /// Clears the one cache for configType, asks for the record count, then fetches and parses
        /// each record by index into that cache. A type outside the three cases clears nothing, and
        /// its fetched records are read but not kept. Exceptions are logged and leave the cache
        /// partly filled.
        /// </summary>
        private void GetInstalledConfigCollection(ConfigurationFileType configType)
        {
            try
            {
                switch (configType)
                {
                    case ConfigurationFileType.CFG_LASER:
                        InstalledLaserCollection.Clear();
                        break;
                    case ConfigurationFileType.CFG_LENS:
                        InstalledLensCollection.Clear();
                        break;
                    case ConfigurationFileType.CFG_MOTION:
                        InstalledMotionCollection.Clear();
                        break;
                    default:
                        break;
                }
                

                // Get a count of the bundles named so you know how to index them...
                byte[] bytes = null;
                int configRecordCount = 0;

                MarkerLibPInvoke.GetConfigRecordCount(configType, ref configRecordCount);

                // if there aren't any names installed, just leave the lists empty
                if (configRecordCount == 0)
                    return;

                // Now go get the group of configs
                LECResponse response = LECResponse.LEC_OK;
                LaserConfig laserConfig = null;
                LensConfig lensConfig = null;
                MotionConfig motionConfig = null;
                UInt64 recordRef = 0;

                // roll through the record set, one at a time
                for (int i = 0; i < configRecordCount; i++)
                {
                    // get the next bundle...
                    response = MarkerLibPInvoke.GetConfigRecordProps(configType, i, ref recordRef, ref bytes);
                    // A failed fetch stops the rebuild. Records already added stay in place.
                    if (response != LECResponse.LEC_OK) return;

                    switch (configType)
                    {
                        case ConfigurationFileType.CFG_LASER:
                            // ...store it...
                            laserConfig = new LaserConfig();
                            laserConfig.RecordRef = recordRef;

                            // ...reconstitute it...
                            response = laserConfig.FromBytes(ref bytes, 0);
                            if (response != LECResponse.LEC_OK) return;

                            // ...and add it to the current collection
                            InstalledLaserCollection.Add(laserConfig);
                            break;
                        case ConfigurationFileType.CFG_LENS:
                            // ...store it...
                            lensConfig = new LensConfig();
                            lensConfig.RecordRef = recordRef;

                            // ...reconstitute it...
                            response = lensConfig.FromBytes(ref bytes, 0);
                            if (response != LECResponse.LEC_OK) return;

                            // ...and add it to the current collection
                            InstalledLensCollection.Add(lensConfig);
                            break;
                        case ConfigurationFileType.CFG_MOTION:
                            // ...store it...
                            motionConfig = new MotionConfig();
                            motionConfig.RecordRef = recordRef;

                            // ...reconstitute it...
                            response = motionConfig.FromBytes(ref bytes, 0);
                            if (response != LECResponse.LEC_OK) return;

                            // ...and add it to the current collection
                            InstalledMotionCollection.Add(motionConfig);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Instance.Log(LoggingFlag.lf_Always, "LECLibrary.GetInstalledConfigCollection - EXCEPTION -" + ex.Message);
            }
        }

        /// <summary>
        /// For each detected device whose model is HDW_MARK4_BOARD, reads its controller config by
        /// manufacturer serial number and parses it. The first failed read or parse returns that
        /// code and skips the remaining devices.
        /// </summary>
        private LECResponse LoadDetectedPCIeConfigurations()
        {
            LECResponse result = LECResponse.LEC_OK;

            BaseDetectedDevice[] devices = LECDetectionManager.Instance.DeviceListArray;

            ControllerConfig config = null;
            byte[] configBytes = null;
            UInt64 recordRef = 0;

            foreach (BaseDetectedDevice device in devices)
            {
                if (device.DeviceModel == HardwareModel.HDW_MARK4_BOARD)
                {
                    result = MarkerLibPInvoke.GetPCIeConfigRecordProps(device.ManufacturerSerialNumber, ref recordRef, ref configBytes);

                    if (result != LECResponse.LEC_OK)
                        return result;

                    config = new ControllerConfig();
                    config.RecordRef = recordRef;

                    // ...reconstitute it...
                    result = config.FromBytes(ref configBytes, 0);
                    if (result != LECResponse.LEC_OK)
                        return result;
                }
            }

            return LECResponse.LEC_OK;
        }

        #region Lasers
        public LECResponse SetLaserProps(LaserConfig laserReference)
        {
            // Get the native-compatible byte array.
            byte[] bytes = null;
            int recordByteSize = 0;

            // Two passes: the first call's return value sizes the array, and the second call fills
            // the array that was allocated.
            recordByteSize = laserReference.ToBytes(ref  bytes, 0);

            // Create a byte array of the right size
            bytes = new byte[recordByteSize];

            // Actually do the marshal
            recordByteSize = laserReference.ToBytes(ref bytes, 0);

            // Pushes the new properties into the native record. If that fails, the file on disk is
            // not touched.
            LECResponse result = MarkerLibPInvoke.SetConfigRecordProps(ConfigurationFileType.CFG_LASER, laserReference.RecordRef, bytes);

            if (result != LECResponse.LEC_OK)
                return result;

            // Additionallu - while we're here, save the changes to disk right away
            string laserFolder = GetPath(LECFolderLocation.FolderLaserConfig);
            // The record is saved under the laser config folder. Path.Combine returns the second
            // part unchanged when it is rooted, so a CurrentFilePath that is already absolute is
            // used as is.
            laserFolder = Path.Combine(laserFolder, laserReference.CurrentFilePath);
            result = MarkerLibPInvoke.SaveConfigRecordToFile(ConfigurationFileType.CFG_LASER, laserReference.RecordRef, laserFolder);

            return result;
        }

        /// <summary>
        /// Checks the CanInstallLaser bit, has the native side create a record from the file,
        /// returns the display name it assigned, and rebuilds the laser cache so the new record
        /// appears.
        /// </summary>
        public LECResponse InstallLaser(string configFileName, ref string newDisplayName)
        {
            // Verify license supports Lasers
            if ((License & (UInt64)LicenseFlags.CanInstallLaser) == 0)
                return LECResponse.LEC_LICENSED_FEATURE;

            // Allocate the return string that gets populated by the native side...
            StringBuilder nameBuilder = new StringBuilder(MarkerLibPInvoke.MAX_WCHAR_STRING);
            UInt64 outRecordRef = 0;

            // Call into native server...
            LECResponse result = MarkerLibPInvoke.NewConfigRecord(ConfigurationFileType.CFG_LASER, configFileName, ref outRecordRef, nameBuilder);

            if (result != LECResponse.LEC_OK)
                return result;

            // Store off the new display name
            newDisplayName = nameBuilder.ToString();

            // Go resync the collection
            GetInstalledConfigCollection(ConfigurationFileType.CFG_LASER);

            // Return to caller
            return LECResponse.LEC_OK;
        }

        /// <summary>
        /// Writes the edited config to the temp folder as its display name made legal plus ".xml",
        /// installs it through the file overload, and deletes the temp file. CurrentFilePath keeps
        /// pointing at that temp path afterwards.
        /// </summary>
        public LECResponse InstallLaser(LaserConfig laserReference)
        {
            // Verify license supports Lasers
            if ((License & (UInt64)LicenseFlags.CanInstallLaser) == 0)
                return LECResponse.LEC_LICENSED_FEATURE;

            // Create a filename from the existing edits of the laser
            // and write it to the temp directory
            string tempFolderFileName = Path.Combine(Path.GetTempPath(), (FileManagement.ConvertToLegalFTPFileName(laserReference.DisplayName)));
            tempFolderFileName += ".xml";

            laserReference.CurrentFilePath = tempFolderFileName;
            
            LECResponse result = laserReference.ToXML(tempFolderFileName);

            if (result != LECResponse.LEC_OK)
                return result;

            // Now that we've got an XML file on disk, send that for installation
            string newDisplayName = null;
            // The file overload checks the license bit again and reloads the laser cache.
            result = InstallLaser(tempFolderFileName, ref newDisplayName);

            // Clean up the temp file before bailing out
            File.Delete(tempFolderFileName);

            return result;
        }

        /// <summary>
        /// The native side copies the record under a new reference and name, and the cache is
        /// rebuilt so the copy is listed.
        /// </summary>
        public LECResponse CloneLaser(LaserConfig laserReference, ref string newDisplayName)
        {
            // Verify license supports Lasers
            if ((License & (UInt64)LicenseFlags.CanInstallLaser) == 0)
                return LECResponse.LEC_LICENSED_FEATURE;

            // Allocate the return string that gets populated by the native side...
            UInt64 newRef = 0;
            StringBuilder nameBuilder = new StringBuilder(MarkerLibPInvoke.MAX_WCHAR_STRING);

            // Call into native server...
            LECResponse result = MarkerLibPInvoke.CloneConfigRecord(ConfigurationFileType.CFG_LASER, laserReference.RecordRef, ref newRef, nameBuilder);

            if (result != LECResponse.LEC_OK)
                return result;

            // Store off the new display name
            newDisplayName = nameBuilder.ToString();

            // Go resync the collection
            GetInstalledConfigCollection(ConfigurationFileType.CFG_LASER);

            return LECResponse.LEC_OK;
        }

        /// <summary>
        /// Sets the laser for one device, by DeviceID. SetDefaultLaserOnPC instead sets the PC-wide
        /// default.
        /// </summary>
        public LECResponse SetActiveLaserOnDevice(BaseDetectedDevice device, LaserConfig laserReference)
        {
            return MarkerLibPInvoke.SetActiveConfigRecord(device.DeviceID, ConfigurationFileType.CFG_LASER, laserReference.RecordRef);
        }

        public LECResponse SetDefaultLaserOnPC(LaserConfig laserReference)
        {
            return MarkerLibPInvoke.SetDefaultConfigRecord(ConfigurationFileType.CFG_LASER, laserReference.RecordRef);
        }

        /// <summary>
        /// Deletes the native record and, only on success, rebuilds the cache. Objects held from
        /// the old cache are not changed.
        /// </summary>
        public LECResponse RemoveLaser(LaserConfig laserReference)
        {
            LECResponse result = MarkerLibPInvoke.DeleteConfigRecord(ConfigurationFileType.CFG_LASER, laserReference.RecordRef);
            if (result != LECResponse.LEC_OK)
                return result;

            // Go resync the collection
            GetInstalledConfigCollection(ConfigurationFileType.CFG_LASER);

            return LECResponse.LEC_OK;
        }

        /// <summary>
        /// Refills the caller's list from the laser cache. When filterByProductCode is false only
        /// the hidden test applies. Product codes without a case, such as STDPRODUCT, see every
        /// laser. A null list is ignored.
        /// </summary>
        public void GetInstalledLaserList(ref List<LaserConfig> list, bool includeHidden, bool filterByProductCode)
        {
            if (list == null)
                return;

            // Start with new list
            list.Clear();

            WinLaseProductCode productCode = ProductCode;

            // Get rid of the lasers we can't use based on the current product code
            // and roll through the list
            foreach (LaserConfig cfg in InstalledLaserCollection)
            {
                switch (productCode)
                {
                    case WinLaseProductCode.IPGLITEPRODUCT:
                    case WinLaseProductCode.IPGSTDPRODUCT:
                    case WinLaseProductCode.IPGINDEXERPRODUCT:
                        // EVRARIA products only see EVRARIA lasers
                        if (cfg.ProductCode != WinLaseProductCode.IPGLITEPRODUCT && cfg.ProductCode != WinLaseProductCode.IPGSTDPRODUCT &&
                            cfg.ProductCode != WinLaseProductCode.IPGINDEXERPRODUCT &&
                                (filterByProductCode == true))
                            continue;
                        break;

                    case WinLaseProductCode.OBRERENPRODUCT:
                    case WinLaseProductCode.OBRERENSTDPRODUCT:
                    case WinLaseProductCode.OBRERENADVPRODUCT:
                        // ObreRen products only see ObreRen lasers
                        if (cfg.ProductCode != WinLaseProductCode.OBRERENPRODUCT && cfg.ProductCode != WinLaseProductCode.OBRERENSTDPRODUCT &&
                            cfg.ProductCode != WinLaseProductCode.OBRERENADVPRODUCT &&
                                (filterByProductCode == true))
                            continue;
                        break;
                        
                    case WinLaseProductCode.IPGGLSPRODUCT:
                        // only GLS sees GLS lasers
                        if (cfg.ProductCode != WinLaseProductCode.IPGGLSPRODUCT &&
                            (filterByProductCode == true))
                            continue;
                        break;
                    case WinLaseProductCode.AMMPRODUCT:
                        // only AMM sees AMM lasers
                        if (cfg.ProductCode != WinLaseProductCode.AMMPRODUCT &&
                            (filterByProductCode == true))
                            continue;
                        break;
                }
                
                // If the config in question is visible or we want hidden configs included, add it
                if (includeHidden || !cfg.HideFromUI)
                {
                    list.Add(cfg);
                }
            }
        }

        public LECResponse GetActiveLaserRef(ref UInt64 laserRef)
        {
            // Supplies the reference that DefaultLaser looks up in the cache.
            return MarkerLibPInvoke.GetActiveConfigRecordRef(ConfigurationFileType.CFG_LASER,ref laserRef);
        }

        #endregion Lasers

        #region Deflection Systems(Lenses)


        /// <summary>
        /// Same two-pass serialise, update and save-to-disk sequence as SetLaserProps, using the
        /// lens record and the lens config folder.
        /// </summary>
        public LECResponse SetDeflectionSystemProps(LensConfig lensReference)
        {
            // Get the native-compatible byte array.
            byte[] bytes = null;
            int recordByteSize = 0;

            recordByteSize = lensReference.ToBytes(ref  bytes, 0);

            // Create a byte array of the right size
            bytes = new byte[recordByteSize];

            // Actually do the marshal
            recordByteSize = lensReference.ToBytes(ref bytes, 0);

            LECResponse result = MarkerLibPInvoke.SetConfigRecordProps(ConfigurationFileType.CFG_LENS, lensReference.RecordRef, bytes);

            if (result != LECResponse.LEC_OK)
                return result;

            // Additionallu - while we're here, save the changes to disk right away
            string lensFolder = GetPath(LECFolderLocation.FolderLensConfig);
            lensFolder = Path.Combine(lensFolder, lensReference.CurrentFilePath);
            result = MarkerLibPInvoke.SaveConfigRecordToFile(ConfigurationFileType.CFG_LENS, lensReference.RecordRef, lensFolder);
            return result;
        }

        /// <summary>
        /// Same steps as InstallLaser(string), gated on the CanInstallLens bit and rebuilding the
        /// lens cache.
        /// </summary>
        public LECResponse InstallDeflectionSystem(string configFileName, ref string newDisplayName)
        {
            // Verify license supports Lenses
            if ((License & (UInt64)LicenseFlags.CanInstallLens) == 0)
                return LECResponse.LEC_LICENSED_FEATURE;

            // Allocate the return string that gets populated by the native side...
            UInt64 newRef = 0;
            StringBuilder nameBuilder = new StringBuilder(MarkerLibPInvoke.MAX_WCHAR_STRING);

            // Call into native server...
            LECResponse result = MarkerLibPInvoke.NewConfigRecord(ConfigurationFileType.CFG_LENS, configFileName, ref newRef, nameBuilder);

            if (result != LECResponse.LEC_OK)
                return result;

            // Store off the new display name
            newDisplayName = nameBuilder.ToString();

            // Go resync the collection
            GetInstalledConfigCollection(ConfigurationFileType.CFG_LENS);

            return LECResponse.LEC_OK;
        }
        
        /// <summary>
        /// If making the correction table's file name legal changes it, the table is first copied
        /// beside the original under the legal name, overwriting any file already there. The config
        /// XML is written in the table's folder as the legal name plus "_config.xml" and installed,
        /// and then both the XML and any copy are deleted.
        /// </summary>
        public LECResponse InstallDeflectionSystem(LensConfig lensReference)
        {
            
            // Verify license supports Lenses
            if ((License & (UInt64)LicenseFlags.CanInstallLens) == 0)
                return LECResponse.LEC_LICENSED_FEATURE;

            // If the correction table's name isn't a legal file name, copy the table
            // next to the original under a legal name
            string tableExtension = Path.GetExtension(lensReference.corrTablePath);
            // The folder and extension come from corrTablePath, while the simple name comes from
            // CorrTablePath.
            string tableSource = Path.GetDirectoryName(lensReference.corrTablePath);
            string tableSimpleName = Path.GetFileNameWithoutExtension(lensReference.CorrTablePath);
            string tableDestFilePath = string.Empty;
            // The legal form is computed for the whole path, and only its file name without
            // extension is kept. If it equals the original name, no copy is made and
            // tableDestFilePath stays empty.
            string safeSimpleName = Path.GetFileNameWithoutExtension(FileManagement.ConvertToLegalFTPFileName(lensReference.corrTablePath));
            if (!safeSimpleName.Equals(tableSimpleName))
            {
                string tableSourceFilePath = Path.Combine(tableSource, tableSimpleName) + tableExtension;
                tableDestFilePath = Path.Combine(tableSource, safeSimpleName) + tableExtension;
                File.Copy(tableSourceFilePath, tableDestFilePath, true);
            }

            // Create a filename from the existing edits of the lense
            // and write it next to the correction table
            string tempFolderFileName = Path.Combine(tableSource, safeSimpleName);
            tempFolderFileName += "_config.xml";

            lensReference.CurrentFilePath = tempFolderFileName;

            LECResponse result = lensReference.ToXML(tempFolderFileName);

            if (result != LECResponse.LEC_OK)
                return result;

            // Now that we've got an XML file on disk, send that for installation
            string newDisplayName = null;
            result = InstallDeflectionSystem(tempFolderFileName, ref newDisplayName);

            // Clean up the temp file before bailing out
            File.Delete(tempFolderFileName);

            // Also clear out the copied table file if it was copied
            if (!tableDestFilePath.Equals(string.Empty))
                File.Delete(tableDestFilePath);

            return result;
        }

        /// <summary>
        /// Same as CloneLaser, for lens records and the CanInstallLens bit.
        /// </summary>
        public LECResponse CloneDeflectionSystem(LensConfig lensReference, ref string newDisplayName)
        {
            // Verify license supports Lenses
            if ((License & (UInt64)LicenseFlags.CanInstallLens) == 0)
                return LECResponse.LEC_LICENSED_FEATURE;

            // Allocate the return string that gets populated by the native side...
            UInt64 newRef = 0;
            StringBuilder nameBuilder = new StringBuilder(MarkerLibPInvoke.MAX_WCHAR_STRING);

            // Call into native server...
            LECResponse result = MarkerLibPInvoke.CloneConfigRecord(ConfigurationFileType.CFG_LENS, lensReference.RecordRef, ref newRef, nameBuilder);

            if (result != LECResponse.LEC_OK)
                return result;

            // Store off the new display name
            newDisplayName = nameBuilder.ToString();

            // Go resync the collection
            GetInstalledConfigCollection(ConfigurationFileType.CFG_LENS);

            return LECResponse.LEC_OK;
        }

        /// <summary>
        /// Sets the lens for one device, by DeviceID. SetDefaultLensOnPC sets the PC-wide default.
        /// </summary>
        public LECResponse SetActiveLensOnDevice(BaseDetectedDevice device, LensConfig lensReference)
        {
            return MarkerLibPInvoke.SetActiveConfigRecord(device.DeviceID, ConfigurationFileType.CFG_LENS, lensReference.RecordRef);
        }

        public LECResponse SetDefaultLensOnPC(LensConfig lensReference)
        {
            return MarkerLibPInvoke.SetDefaultConfigRecord(ConfigurationFileType.CFG_LENS, lensReference.RecordRef);
        }

        /// <summary>
        /// Deletes the native lens record and, on success, rebuilds the lens cache.
        /// </summary>
        public LECResponse RemoveDeflectionSystem(LensConfig lens)
        {
            LECResponse result = MarkerLibPInvoke.DeleteConfigRecord(ConfigurationFileType.CFG_LENS, lens.RecordRef);
            if (result != LECResponse.LEC_OK)
                return result;

            // Go resync the collection
            GetInstalledConfigCollection(ConfigurationFileType.CFG_LENS);

            return LECResponse.LEC_OK;
        }

        /// <summary>
        /// Same filtering rules as GetInstalledLaserList, applied to the lens cache.
        /// </summary>
        public void GetInstalledDeflectionSystemList(ref List<LensConfig> list, bool includeHidden, bool filterByProductCode)
        {
            if (list == null)
                return;

            // Start with new list
            list.Clear();

            WinLaseProductCode productCode = ProductCode;

            // Get rid of the lenses we can't use based on the current product code
            // and roll through the list
            foreach (LensConfig cfg in InstalledLensCollection)
            {
                switch (productCode)
                {
                    case WinLaseProductCode.IPGLITEPRODUCT:
                    case WinLaseProductCode.IPGSTDPRODUCT:
                    case WinLaseProductCode.IPGINDEXERPRODUCT:
                        // EVRARIA products only see EVRARIA lenses
                        if (cfg.ProductCode != WinLaseProductCode.IPGLITEPRODUCT && cfg.ProductCode != WinLaseProductCode.IPGSTDPRODUCT &&
                            cfg.ProductCode != WinLaseProductCode.IPGINDEXERPRODUCT &&
                                (filterByProductCode == true))
                            continue;
                        break;

                    case WinLaseProductCode.OBRERENPRODUCT:
                    case WinLaseProductCode.OBRERENSTDPRODUCT:
                    case WinLaseProductCode.OBRERENADVPRODUCT:
                        // ObreRen products only see ObreRen lenses
                        if (cfg.ProductCode != WinLaseProductCode.OBRERENPRODUCT && cfg.ProductCode != WinLaseProductCode.OBRERENSTDPRODUCT &&
                            cfg.ProductCode != WinLaseProductCode.OBRERENADVPRODUCT &&
                                (filterByProductCode == true))
                            continue;
                        break;

                    case WinLaseProductCode.IPGGLSPRODUCT:
                        // only GLS sees GLS lenses
                        if (cfg.ProductCode != WinLaseProductCode.IPGGLSPRODUCT &&
                            (filterByProductCode == true))
                            continue;
                        break;
                    case WinLaseProductCode.AMMPRODUCT:
                        // only AMM sees AMM lenses
                        if (cfg.ProductCode != WinLaseProductCode.AMMPRODUCT &&
                            (filterByProductCode == true))
                            continue;
                        break;
                }

                // If the config in question is visible or we want hidden configs included, add it
                if (includeHidden || !cfg.HideFromUI)
                {
                    list.Add(cfg);
                }
            }
        }

        public LECResponse GetActiveLensRef(ref UInt64 lensRef)
        {
            // Supplies the reference that DefaultDeflectionSystem looks up.
            return MarkerLibPInvoke.GetActiveConfigRecordRef(ConfigurationFileType.CFG_LENS, ref lensRef);
        }

        #endregion Deflection Systems(Lenses)

        #region Motion Controllers

        /// <summary>
        /// Same sequence as SetLaserProps, using the motion record and the motion config folder.
        /// </summary>
        public LECResponse SetMotionProps(MotionConfig motionReference)
        {
            // Get the native-compatible byte array.
            byte[] bytes = null;
            int recordByteSize = 0;

            recordByteSize = motionReference.ToBytes(ref  bytes, 0);

            // Create a byte array of the right size
            bytes = new byte[recordByteSize];

            // Actually do the marshal
            recordByteSize = motionReference.ToBytes(ref bytes, 0);

            LECResponse result = MarkerLibPInvoke.SetConfigRecordProps(ConfigurationFileType.CFG_MOTION, motionReference.RecordRef, bytes);

            if (result != LECResponse.LEC_OK)
                return result;

            // Additionallu - while we're here, save the changes to disk right away
            string motionFolder = GetPath(LECFolderLocation.FolderMotionConfig);
            motionFolder = Path.Combine(motionFolder, motionReference.CurrentFilePath);
            result = MarkerLibPInvoke.SaveConfigRecordToFile(ConfigurationFileType.CFG_MOTION, motionReference.RecordRef, motionFolder);

            return result;
        }

        /// <summary>
        /// Same as InstallLaser(string), gated on the CanInstallMotion bit.
        /// </summary>
        public LECResponse InstallMotion(string configFileName, ref string newDisplayName)
        {
            // Verify license supports Motion
            if ((License & (UInt64)LicenseFlags.CanInstallMotion) == 0)
                return LECResponse.LEC_LICENSED_FEATURE;

            // Allocate the return string that gets populated by the native side...
            StringBuilder nameBuilder = new StringBuilder(MarkerLibPInvoke.MAX_WCHAR_STRING);
            UInt64 newRef = 0;

            // Call into native server...
            LECResponse result = MarkerLibPInvoke.NewConfigRecord(ConfigurationFileType.CFG_MOTION, configFileName, ref newRef, nameBuilder);

            if (result != LECResponse.LEC_OK)
                return result;

            // Store off the new display name
            newDisplayName = nameBuilder.ToString();

            // Go resync the collection
            GetInstalledConfigCollection(ConfigurationFileType.CFG_MOTION);

            return LECResponse.LEC_OK;
        }

        /// <summary>
        /// Same temp-file install as InstallLaser(LaserConfig), for a motion config.
        /// </summary>
        public LECResponse InstallMotion(MotionConfig motionReference)
        {

            // Verify license supports Motion
            if ((License & (UInt64)LicenseFlags.CanInstallMotion) == 0)
                return LECResponse.LEC_LICENSED_FEATURE;

            // Create a filename from the existing edits of the Motion
            // and write it to the temp directory
            string tempFolderFileName = Path.Combine(Path.GetTempPath(),(FileManagement.ConvertToLegalFTPFileName(motionReference.DisplayName)));
            tempFolderFileName += ".xml";

            motionReference.CurrentFilePath = tempFolderFileName;

            LECResponse result = motionReference.ToXML(tempFolderFileName);

            if (result != LECResponse.LEC_OK)
                return result;

            // Now that we've got an XML file on disk, send that for installation
            string newDisplayName = null;
            result = InstallMotion(tempFolderFileName, ref newDisplayName);

            // Clean up the temp file before bailing out
            File.Delete(tempFolderFileName);

             return result;
        }

        /// <summary>
        /// Same as CloneLaser, for motion records.
        /// </summary>
        public LECResponse CloneMotion(MotionConfig motionReference, ref string newDisplayName)
        {
            // Verify license supports Motion
            if ((License & (UInt64)LicenseFlags.CanInstallMotion) == 0)
                return LECResponse.LEC_LICENSED_FEATURE;

            // Allocate the return string that gets populated by the native side...
            UInt64 newRef = 0;
            StringBuilder nameBuilder = new StringBuilder(MarkerLibPInvoke.MAX_WCHAR_STRING);

            // Call into native server...
            LECResponse result = MarkerLibPInvoke.CloneConfigRecord(ConfigurationFileType.CFG_MOTION, motionReference.RecordRef, ref newRef, nameBuilder);

            if (result != LECResponse.LEC_OK)
                return result;

            // Store off the new display name
            newDisplayName = nameBuilder.ToString();

            // Go resync the collection
            GetInstalledConfigCollection(ConfigurationFileType.CFG_MOTION);

            return LECResponse.LEC_OK;
        }

        /// <summary>
        /// Sets the motion config for one device. SetDefaultMotionOnPC sets the PC default.
        /// </summary>
        public LECResponse SetActiveMotionOnDevice(BaseDetectedDevice device, MotionConfig motionReference)
        {
            return MarkerLibPInvoke.SetActiveConfigRecord(device.DeviceID, ConfigurationFileType.CFG_MOTION, motionReference.RecordRef);
        }

        public LECResponse SetDefaultMotionOnPC(MotionConfig motionReference)
        {
            return MarkerLibPInvoke.SetDefaultConfigRecord(ConfigurationFileType.CFG_MOTION, motionReference.RecordRef);
        }

        /// <summary>
        /// Deletes the native motion record and, on success, rebuilds the motion cache.
        /// </summary>
        public LECResponse RemoveMotion(MotionConfig motion)
        {
            LECResponse result = MarkerLibPInvoke.DeleteConfigRecord(ConfigurationFileType.CFG_MOTION, motion.RecordRef);
            if (result != LECResponse.LEC_OK)
                return result;

            // Go resync the collection
            GetInstalledConfigCollection(ConfigurationFileType.CFG_MOTION);

            return LECResponse.LEC_OK;
        }

        /// <summary>
        /// Same filtering rules as GetInstalledLaserList, applied to the motion cache.
        /// </summary>
        public void GetInstalledMotionList(ref List<MotionConfig> list, bool includeHidden, bool filterByProductCode)
        {
            if (list == null)
                return;

            // Start with new list
            list.Clear();

            WinLaseProductCode productCode = ProductCode;

            // Get rid of the Motions we can't use based on the current product code
            // and roll through the list
            foreach (MotionConfig cfg in InstalledMotionCollection)
            {
                switch (productCode)
                {
                    case WinLaseProductCode.IPGLITEPRODUCT:
                    case WinLaseProductCode.IPGSTDPRODUCT:
                    case WinLaseProductCode.IPGINDEXERPRODUCT:
                        // EVRARIA products only see EVRARIA Motions
                        if (cfg.ProductCode != WinLaseProductCode.IPGLITEPRODUCT && cfg.ProductCode != WinLaseProductCode.IPGSTDPRODUCT &&
                            cfg.ProductCode != WinLaseProductCode.IPGINDEXERPRODUCT &&
                                (filterByProductCode == true))
                            continue;
                        break;

                    case WinLaseProductCode.OBRERENPRODUCT:
                    case WinLaseProductCode.OBRERENSTDPRODUCT:
                    case WinLaseProductCode.OBRERENADVPRODUCT:
                        // ObreRen products only see ObreRen Motions
                        if (cfg.ProductCode != WinLaseProductCode.OBRERENPRODUCT && cfg.ProductCode != WinLaseProductCode.OBRERENSTDPRODUCT &&
                            cfg.ProductCode != WinLaseProductCode.OBRERENADVPRODUCT &&
                                (filterByProductCode == true))
                            continue;
                        break;

                    case WinLaseProductCode.IPGGLSPRODUCT:
                        // only GLS sees GLS Motions
                        if (cfg.ProductCode != WinLaseProductCode.IPGGLSPRODUCT &&
                            (filterByProductCode == true))
                            continue;
                        break;
                    case WinLaseProductCode.AMMPRODUCT:
                        // only AMM sees AMM Motions
                        if (cfg.ProductCode != WinLaseProductCode.AMMPRODUCT &&
                            (filterByProductCode == true))
                            continue;
                        break;
                }
                // If the config in question is visible or we want hidden configs included, add it
                if (includeHidden || !cfg.HideFromUI)
                {
                    list.Add(cfg);
                }
            }
        }

        public LECResponse GetActiveMotionRef(ref UInt64 motionRef)
        {
            // Supplies the reference that DefaultMotion looks up.
            return MarkerLibPInvoke.GetActiveConfigRecordRef(ConfigurationFileType.CFG_MOTION, ref motionRef);
        }

        #endregion Motion Controllers
        #endregion Configurations

        #region Marking Profiles

        internal List<object> GetMarkingProfileFoldersWithRoot()
        {
            // returns a list where the first object is a DirectoryInfo referring
            // to the root folder and the second and greater are DI's to sub folders
            List<object> listOfDirs = new List<object>();
            // GetDirectories lists only immediate subfolders, not deeper levels. If an exception
            // occurs, the list built so far is returned. An empty path makes DirectoryInfo throw,
            // so the list comes back empty.
            try
            {
                // Instantiate a DirectoryInfo object that points at the Marking Profile folder
                DirectoryInfo di = new DirectoryInfo(GetPath(LECFolderLocation.FolderMarkingProfiles));
                listOfDirs.Add(di);

                // Now go hunt down a list of sub folders
                DirectoryInfo[] subFolderList = di.GetDirectories();

                // Add all the sub folders to the list of directories to return
                foreach (DirectoryInfo subDir in subFolderList)
                {
                    listOfDirs.Add(subDir);
                }

                return listOfDirs;
            }
            catch (Exception ex)
            {
                Instance.Log(LoggingFlag.lf_Always, "LECLibrary.GetMarkingProfileFolders - EXCEPTION -" + ex.Message);
                return listOfDirs;
            }
        }

        /// <summary>
        /// Looks through the profile library and its subfolders for the profile marked IsDefault.
        /// </summary>
        private MarkingProfile FindDefaultMarkingProfile()
        {
            try
            {
                // Searches the ProfileLibrary location, which differs from the
                // FolderMarkingProfiles location used above.
                string root = GetPath(LECFolderLocation.ProfileLibrary);
                if (!root.Equals(string.Empty) && Directory.Exists(root))
                {
                    foreach (string extension in FileManagement.GetFileExtensionsByLocation(LECFolderLocation.ProfileLibrary))
                    {
                        // Searches every subfolder, one extension at a time. The first file that
                        // loads and is marked default wins, so which one is chosen depends on the
                        // order of extensions and of the file system listing.
                        foreach (string fileName in Directory.GetFiles(root, "*" + extension, SearchOption.AllDirectories))
                        {
                            MarkingProfile markingProfile = new MarkingProfile();
                            if (markingProfile.FromFile(fileName) == LECResponse.LEC_OK && markingProfile.IsDefault)
                            {
                                return markingProfile;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Instance.Log(LoggingFlag.lf_Always, "LECLibrary.FindDefaultMarkingProfile - EXCEPTION -" + ex.Message);
            }

            // Reached when nothing matches or an exception occurs. The new default profile is not
            // written to disk.
            MarkingProfile newDefault = new MarkingProfile();
            newDefault.IsDefault = true;
            return newDefault;
        }

        /// <summary>
        /// Writes a copy of markingProfile as a new, not default, profile file. An empty folder
        /// means the profile library's root; an empty name means the source profile's name. An
        /// existing file is not overwritten: the next free name is used. On success the new
        /// profile replaces markingProfile and newName holds its full path.
        /// </summary>
        internal LECResponse NewMarkingProfile(string folder, ref MarkingProfile markingProfile, string name, ref string newName)
        {
            // For example, with an empty folder, an empty name and a profile whose ToString gives
            // "Steel", the file becomes the library root plus "Steel" and the first profile
            // extension, or the next free variant of that name. If no extension is configured, the
            // extension is empty.
            try
            {
                if (folder.Equals(string.Empty))
                {
                    folder = GetPath(LECFolderLocation.ProfileLibrary);
                }
                if (name.Equals(string.Empty) && markingProfile != null)
                {
                    name = markingProfile.ToString();
                }
                if (name.Equals(string.Empty))
                {
                    name = typeof(MarkingProfile).Name;
                }

                List<string> extensions = FileManagement.GetFileExtensionsByLocation(LECFolderLocation.ProfileLibrary);
                string extension = extensions.Count > 0 ? extensions[0] : string.Empty;

                MarkingProfile newProfile = new MarkingProfile();
                newProfile.Copy(markingProfile);
                newProfile.IsDefault = false;
                // The name is made legal first. The next-free-name step then avoids overwriting an
                // existing file.
                newProfile.CurrentFilePath = fileutil.GetNextAvailableFileName(Path.Combine(folder, fileutil.ConvertToLegalFileName(name)), extension);

                LECResponse response = newProfile.ToFile();
                // On a write failure markingProfile and newName are left as they were.
                if (response != LECResponse.LEC_OK)
                {
                    return response;
                }

                // The caller's reference is replaced only after the file has been written.
                markingProfile = newProfile;
                newName = newProfile.CurrentFilePath;
                return LECResponse.LEC_OK;
            }
            catch (Exception ex)
            {
                Instance.Log(LoggingFlag.lf_Always, "LECLibrary.NewMarkingProfile - EXCEPTION -" + ex.Message);
                // Any exception, whether from GetPath, the copy or the file system, is reported as
                // ERROR_FILE_WRITE.
                return LECResponse.ERROR_FILE_WRITE;
            }
        }

        /// <summary>
        /// Creates a new subfolder in folder (the profile library's root when empty), under the
        /// next free name. newName holds its full path.
        /// </summary>
        internal LECResponse NewMarkingProfileFolder(string folder, ref string newName)
        {
            try
            {
                if (folder.Equals(string.Empty))
                {
                    folder = GetPath(LECFolderLocation.ProfileLibrary);
                }

                // The base name is a localized text made file-name legal. If a folder of that name
                // exists, the next free name is taken.
                string folderName = fileutil.GetNextAvailableFolderName(Path.Combine(folder, fileutil.ConvertToLegalFileName(LocStr.GetLocStr(308))));
                // CreateDirectory also creates any missing parent folders.
                Directory.CreateDirectory(folderName);

                newName = folderName;
                return LECResponse.LEC_OK;
            }
            catch (Exception ex)
            {
                Instance.Log(LoggingFlag.lf_Always, "LECLibrary.NewMarkingProfileFolder - EXCEPTION -" + ex.Message);
                return LECResponse.ERROR_FILE_WRITE;
            }
        }

        #endregion Marking Profiles

        #region LaserDevice

        public void SetDeviceListening(bool listen)
        {
        }

        /// <summary>
        /// Reports every device detected so far again, as new, to the detection listeners (a
        /// device tree that starts over asks for them this way).
        /// </summary>
        public void RequestDetectedDeviceList()
        {
            foreach (BaseDetectedDevice device in LECDetectionManager.Instance.DeviceListArray)
                DeviceDetected(this, new LECBroadcastEventArgs(device, false));
        }

        public void ResetDeviceDetection(VisibleBroadcastDevices vbd, string exclusiveDeviceName)
        {
        }

        internal void DeviceDetected(object sender, LECBroadcastEventArgs e)
        {
            // Shared by OnNativeDetectEvent and RequestDetectedDeviceList, so subscribers cannot
            // tell a replayed device from a live one except by the changed flag.
            if (OnDetectionEvent != null)
                OnDetectionEvent(sender, e);
        }

        internal void OnNetworkChange()
        {
            // The only dispatcher for network changes. It carries no arguments.
            if (OnNetworkChangeEvent != null)
                OnNetworkChangeEvent();
        }

        #endregion LaserDevice

        #region Job Functions

        public LECResponse AbortJob()
        {
            // Takes no job or device argument and returns the native code unchanged.
            return MarkerLibPInvoke.AbortJob();
        }

        public LECResponse ConnectLECDevice(BaseDetectedDevice device)
        {
            // Devices are identified to the native side by DeviceID alone. DisconnectLECDevice
            // works the same way.
            return MarkerLibPInvoke.ConnectLECDevice(device.DeviceID);
        }

        public LECResponse DisconnectLECDevice(BaseDetectedDevice device)
        {
            return MarkerLibPInvoke.DisconnectLECDevice(device.DeviceID);
        }

        /// <summary>
        /// The order is: broadcast the activation, send the job to the property inspector (which
        /// also records LastSelectedObjects), then push the job's properties to the native side
        /// with ACT_ACTIVE. The native result is not returned.
        /// </summary>
        public void ActivateJob(LECJob jobRef)
        {
            // Broadcast that a job is being moved to the front
            ManagedJobEvent(this, new LECJobEventArgs(LECJobEventType.OnJobActivate, new LECJob[] { jobRef }, null));

            // Start up the property inspector
            PropertyInspectorBrowseObjects(this, new object[] {jobRef});

            // Update the native job to indicate that it just got activated
            SetJobProps(jobRef, UndoRedoState.ACT_ACTIVE);
        }

        /// <summary>
        /// Creates the native job, wraps its handle, uses jobName as both Name and FilePath, and
        /// reads the job properties. Only then are the default laser, lens and motion assigned.
        /// LoadJobFromFile assigns them before reading the properties.
        /// </summary>
        internal LECResponse NewJob(string jobName, ref LECJob jobReference)
        {
            UInt64 jobRef = 0;
            LECResponse response = MarkerLibPInvoke.NewJob(jobName, ref jobRef);

            // user error if we didn't get a valid job handle
            if (response != LECResponse.LEC_OK)
                return response;

            // Create a new representation on the C# side
            jobReference = new LECJob(jobRef);
            jobReference.IsUserControl = false;

            // Store off the name
            jobReference.Name = jobName;
            jobReference.FilePath = jobName;

            // Populate it from the native side...
            response = GetJobProps(jobReference);

            // user error if we didn't get a valid job handle
            if (response != LECResponse.LEC_OK)
                return response;

            // Store off the current laser, lens and motion
            jobReference.CurrentLaser = DefaultLaser;
            jobReference.CurrentLens = DefaultDeflectionSystem;
            jobReference.CurrentMotion = DefaultMotion;

            return LECResponse.LEC_OK;
        }

        /// <summary>
        /// The file name first goes through ConvertLegacyJobName, and Name becomes only its
        /// file-name part. After the properties are read, the managed object list is rebuilt, which
        /// can show a dialog and return LEC_ACTION_CANCELLED.
        /// </summary>
        internal LECResponse LoadJobFromFile(string fileName, ref LECJob jobReference)
        {
            UInt64 jobRef = 0;
            LECResponse response = MarkerLibPInvoke.LoadJobFromFile(fileName, ref jobRef);

            // user error if we didn't get a valid job handle
            if (response != LECResponse.LEC_OK)
                return response;

            // Create a new representation on the C# side
            jobReference = new LECJob(jobRef);
            jobReference.IsUserControl = false;

            // Store off the name
            string tmpStorage = ConvertLegacyJobName(fileName);
            jobReference.Name = Path.GetFileName(tmpStorage);
            jobReference.FilePath = tmpStorage;

            // Store off the current laser, lens and motion
            jobReference.CurrentLaser = DefaultLaser;
            jobReference.CurrentLens = DefaultDeflectionSystem;
            jobReference.CurrentMotion = DefaultMotion;

            // Populate it from the native side...
            response = GetJobProps(jobReference);

            // user error if we didn't get a valid job handle
            if (response != LECResponse.LEC_OK)
                return response;

            // Build the managed object list from the native job
            return PopulateManagedObjectListFromNativeJob(jobReference);
        }

        internal LECResponse SaveJobToFile(string fileName, LECJob jobReference)
        {
            // Saves the job's native handle to fileName, using the JobFile location.
            return MarkerLibPInvoke.SaveJobToFile(jobReference.JobRef, fileName, LECFolderLocation.JobFile);
        }

        internal LECResponse CloseJob(LECJob jobReference)
        {
            // Closes only the native job. Nothing on the managed LECJob is changed here.
            return MarkerLibPInvoke.CloseJob(jobReference.JobRef);
        }

        /// <summary>
        /// Serialises the job in two passes, sizing and then filling, and passes ObjectsInvalid so
        /// the native side knows which objects changed. The undo/redo action tells the native side
        /// what the change was.
        /// </summary>
        internal LECResponse SetJobProps(LECJob job, UndoRedoState action)
        {
            // Get the native-format byte array.
            byte[] bytes = null;
            int recordByteSize = 0;

            recordByteSize = job.ToBytes(ref  bytes, 0);

            // Create a byte array of the right size
            bytes = new byte[recordByteSize];

            // Actually do the marshal
            recordByteSize = job.ToBytes(ref bytes, 0);

            return MarkerLibPInvoke.SetJobProps(job.JobRef, bytes, action, job.ObjectsInvalid);
        }

        internal LECResponse GetJobProps(LECJob jobReference)
        {
            byte[] bytes = null;
            LECResponse response = MarkerLibPInvoke.GetJobProps(jobReference.JobRef, ref bytes);

            // user error if we didn't get a valid job handle
            if (response != LECResponse.LEC_OK)
                return response;

            // The result of parsing the bytes becomes the method's result.
            return jobReference.FromBytes(ref bytes, 0);
        }

        internal LECResponse GetObjectCount(LECJob jobReference, ref int objCount)
        {
            return MarkerLibPInvoke.GetObjectCount(jobReference.JobRef, ref objCount);
        }

        /// <summary>
        /// After the native undo, the job properties are read again and the object list is rebuilt
        /// from scratch. Managed objects held from before the undo are no longer in ObjectList.
        /// </summary>
        internal LECResponse Undo(LECJob jobReference)
        {
            LECResponse response = MarkerLibPInvoke.Undo(jobReference.JobRef);
            if (response != LECResponse.LEC_OK)
                return response;

            response = GetJobProps(jobReference);
            if (response != LECResponse.LEC_OK)
                return response;

            // Refresh the list
            return PopulateManagedObjectListFromNativeJob(jobReference);
        }

        /// <summary>
        /// Mirrors Undo: native redo, reread properties, rebuild the object list.
        /// </summary>
        internal LECResponse Redo(LECJob jobReference)
        {
            LECResponse response = MarkerLibPInvoke.Redo(jobReference.JobRef);

            if (response != LECResponse.LEC_OK)
                return response;

            response = GetJobProps(jobReference);
            if (response != LECResponse.LEC_OK)
                return response;

            // Refresh the list
            return PopulateManagedObjectListFromNativeJob(jobReference);
        }
        
        internal UndoRedoState ConvertToUndoRedoState(TransformMode mode)
        {
            // For example, XF_TRANSLATEXY gives ACT_MOVEOBJECT, any edge or corner scale gives
            // ACT_RESIZEOBJECT, and modes without a case, XF_NONE among them, give ACT_NOTHING.
            switch (mode)
            {
                case TransformMode.XF_TRANSLATE:
                case TransformMode.XF_TRANSLATEXY:
                    return UndoRedoState.ACT_MOVEOBJECT;

                case TransformMode.XF_SCALETOP:
                case TransformMode.XF_SCALERIGHT:
                case TransformMode.XF_SCALEBOTTOM:
                case TransformMode.XF_SCALELEFT:
                // the corner grab handles' drags
                case TransformMode.ScaleLeftBottom:
                case TransformMode.ScaleLeftTop:
                case TransformMode.ScaleRightTop:
                case TransformMode.ScaleRightBottom:
                    return UndoRedoState.ACT_RESIZEOBJECT;

                case TransformMode.XF_SKEWHORIZONTAL:
                case TransformMode.XF_SKEWVERTICAL:
                case TransformMode.XF_SKEWXOMEGAF:
                case TransformMode.XF_SKEWXOMEGAB:
                case TransformMode.XF_SKEWXOMEGAC:
                    return UndoRedoState.ACT_STRETCHOBJECT;

                case TransformMode.XF_ROTATE:
                    return UndoRedoState.ACT_ROTATEOBJECT;

                case TransformMode.XF_CANONICAL:
                    return UndoRedoState.ACT_EDITOBJECT;

                case TransformMode.XF_APPLYFORMATTING:
                    return UndoRedoState.ACT_APPLYFORMATTING;

                default:
                    return UndoRedoState.ACT_NOTHING;
            }
        }

        internal void UIExecutionArmed(LECJob jobReference, bool armed)
        {
             // Tells the native side whether UI-driven execution is armed for this job.
             MarkerLibPInvoke.UIExecutionArmed(jobReference.JobRef, armed);
        }

        /// <summary>
        /// Collects the native handles in the caller's order, then executes them on the device. An
        /// empty array sends an empty handle list.
        /// </summary>
        internal LECResponse ExecuteLECObjects(BaseDetectedDevice device, LECJob jobReference, LECBase[] objRefs, bool maskWaitIO, bool repeatFlag)
        {
            // Get an array of UINT64 object handles
            UInt64[] nativeObjArray = new UInt64[objRefs.Length];

            // Fill it in with the original native object references
            for (int i = 0; i < objRefs.Length; i++)
            {
                nativeObjArray[i] = objRefs[i].ObjRef;
            }

            return MarkerLibPInvoke.ExecuteLECObjects(device.DeviceID, jobReference.JobRef, nativeObjArray, maskWaitIO, repeatFlag);
        }

        internal LECResponse ExecuteLECObjectPreview(BaseDetectedDevice device, int speed, PreviewMode mode, LECJob jobReference, LECBase[] objRefs)
        {
            // Get an array of UINT64 object handles
            UInt64[] nativeObjArray = new UInt64[objRefs.Length];

            // Fill it in with the original native object references
            for (int i = 0; i < objRefs.Length; i++)
            {
                nativeObjArray[i] = objRefs[i].ObjRef;
            }

            // The (int) cast drops any fraction of the lens field size. A field of 110.7 is sent
            // as 110.
            return MarkerLibPInvoke.ExecuteLECObjectPreview(device.DeviceID, (int)jobReference.CurrentLens.FieldSize, jobReference.JobRef, speed, mode, nativeObjArray);
        }

        internal LECResponse TransformPreview(int speed, PreviewMode mode, WLMatrix matrix)
        {
            // Only the serialised matrix bytes cross to the native side.
            return MarkerLibPInvoke.TransformPreview(speed, mode, matrix.ToBytes());
        }

        /// <summary>
        /// The caller's matrix is replaced only when the native call succeeds.
        /// </summary>
        internal LECResponse GetPreviewTransform(ref WLMatrix matrix)
        {
            byte[] matrixBytes = null;

            LECResponse res = MarkerLibPInvoke.GetPreviewTransform(ref matrixBytes);

            // Try to populate the input param
            if (res != LECResponse.LEC_OK)
                return res;

            matrix = new WLMatrix(matrixBytes);

            return LECResponse.LEC_OK;
        }

        public LECResponse AbortPreview()
        {
            return MarkerLibPInvoke.AbortPreview();
        }
        
        #endregion Job Functions

        #region Object Functions

        /// <summary>
        /// Vectors are packed 4 bytes per float, so 6 floats become 24 bytes. A null list is
        /// allowed for every type except OID_VECTOR, and it is sent as null. The value the native
        /// side returns in returnType is what CreateObjectFromNativeSide uses as the index to read
        /// the new object back.
        /// </summary>
        internal LECResponse AddLECObject(LECJob jobReference, NativeObjID objID, float[] vectorList, ref LECBase obj)
        {
            byte[] vectorBytes = null;

            // MARKLIB-259 if you are adding a vector, it cannot be null and will cause an unhandled exception
            // thats happening while the error is being returned up the stack
            if (vectorList == null)
            {
                if (objID == NativeObjID.OID_VECTOR)
                {
                    return LECResponse.LEC_CANT_ADD_VECTOR;
                }
            }
            else
            {
                vectorBytes = new byte[vectorList.Length * 4];  // number of floating points * bytes/float
                System.Buffer.BlockCopy(vectorList, 0, vectorBytes, 0, vectorList.Length * 4);
            }

            UInt64 objRef = 0;
            int returnType = 0;
            LECResponse response = MarkerLibPInvoke.AddLECObject(jobReference.JobRef, objID, vectorBytes, ref objRef, ref returnType);
            if (response != LECResponse.LEC_OK)
                return response;

            obj = CreateObjectFromNativeSide(jobReference, returnType, out response);

            // MARKLIB-260 - Return the non-success code from CreateObjectFromNativeSide();
            if (obj == null)
                return response;

            return LECResponse.LEC_OK;
        }

        /// <summary>
        /// Pixel data and stride come from objutils. The DPI values are rounded up, so 72.5 becomes
        /// 73 while 96.0 stays 96. No vector list is sent.
        /// </summary>
        internal LECResponse AddLECBitmapObject(LECJob jobReference, System.Drawing.Bitmap bitmap, ref LECBase obj)
        {
            // get the unsafe pixels
            byte[] pixelBytes = objutils.GetPixelData(bitmap);

            // Validate the pixels
            if (pixelBytes == null || pixelBytes.Length == 0)
                return LECResponse.LEC_BAD_PIXARRAY;

            UInt64 objRef = 0;
            int returnType = 0;
            LECResponse response = MarkerLibPInvoke.AddLECBitmapObject(jobReference.JobRef, pixelBytes, null, bitmap.Height, bitmap.Width, objutils.GetStride(bitmap), (int)Math.Ceiling(bitmap.HorizontalResolution), (int)Math.Ceiling(bitmap.VerticalResolution), ref objRef, ref returnType);

            if (response != LECResponse.LEC_OK)
                return response;

            obj = CreateObjectFromNativeSide(jobReference, returnType, out response);

            // MARKLIB-260 - Return the non-success code from CreateObjectFromNativeSide();
            if (obj == null)
                return response;

            return LECResponse.LEC_OK;
        }

        /// <summary>
        /// Reads the source object's index and property bytes in its own job, and for polylines,
        /// vectors and bitmaps also its vectors and pixels. It then adds a new native object to
        /// targetJob, applies the copied properties, and builds the managed clone. objectClone
        /// stays null on every failure.
        /// </summary>
        internal LECResponse CloneLECObject(LECBase currentObj, LECJob targetJob, ref LECBase objectClone)
        {
            objectClone = null;

            // Get the index of the existing object in its host job
            int objectIndex = 0;
            LECResponse response = MarkerLibPInvoke.GetLECObjectIndex(currentObj.ParentJob.JobRef, currentObj.ObjRef, ref objectIndex);
            if (response != LECResponse.LEC_OK)
                return response;

            // Populate the object props
            NativeObjID objectID = NativeObjID.OID_RECT;
            byte[] objectPropsBytes = null;

            UInt64 objRef = 0;
            response = MarkerLibPInvoke.GetLECObjectProps(currentObj.ParentJob.JobRef, objectIndex, ref objRef, ref objectID, ref objectPropsBytes);
            if (response != LECResponse.LEC_OK)
                return response;
            
            // Prepare to add the new object
            ObjInvalidFlags newFlags = ObjInvalidFlags.INV_ONLY_ADDED | ObjInvalidFlags.INV_CLONING;
            if (currentObj is LECMark)
                newFlags |= ObjInvalidFlags.INV_RETURN_VECTORS;

            // Invoke the ADD by type
            byte[]  vectorBytes = null;
            byte[]  displayVectorBytes = null;
            byte[]  pixels = null;
            UInt64  newRef = 0;
            int     returnType = 0;
            int     pixelArrayWidth = 0;
            int     pixelArrayHeight = 0;

            // Only these three types carry their own vectors into the copy. Every other type is
            // added with a null vector list.
            if (currentObj is LECPolyline || currentObj is LECVector || currentObj is LECBitmap)
            {
                response = MarkerLibPInvoke.GetLECObjectVectors(currentObj.ParentJob.JobRef, objRef, VectorlistType.VLT_DISPLAY, ref vectorBytes, ref displayVectorBytes);
                if (response != LECResponse.LEC_OK)
                    return response;
                if (currentObj is LECBitmap)
                {
                    response = MarkerLibPInvoke.GetLECObjectPixels(currentObj.ParentJob.JobRef, objRef, ref pixels, ref pixelArrayWidth, ref pixelArrayHeight);
                    if (response != LECResponse.LEC_OK)
                        return response;
                }
            }

            if (currentObj is LECBitmap)
            {
                // The pixel width is passed where AddLECBitmapObject otherwise passes the stride,
                // and the DPI comes from the source bitmap's original values.
                response = MarkerLibPInvoke.AddLECBitmapObject(targetJob.JobRef, pixels, vectorBytes, pixelArrayHeight, pixelArrayWidth, pixelArrayWidth, ((LECBitmap)currentObj).OriginalXDpi, ((LECBitmap)currentObj).OriginalYDpi
                    , ref newRef, ref returnType);
                // Failures when adding or setting properties are reported as LEC_PROPERTY_ERROR,
                // hiding the native code.
                if (response != LECResponse.LEC_OK)
                    return LECResponse.LEC_PROPERTY_ERROR;
            }
            else
            {
                response = MarkerLibPInvoke.AddLECObject(targetJob.JobRef, objectID, vectorBytes, ref newRef, ref returnType);
                if (response != LECResponse.LEC_OK)
                    return LECResponse.LEC_PROPERTY_ERROR;
            }


            response = MarkerLibPInvoke.SetLECObjectProps(targetJob.JobRef, newRef, objectPropsBytes, newFlags);
            if (response != LECResponse.LEC_OK)
                return LECResponse.LEC_PROPERTY_ERROR;

            // Now that the object exists on the target job where the C# will be looking for it...
            objectClone = currentObj.ShallowClone(targetJob);
            objectClone.FromBytes(ref objectPropsBytes, 0);

            // and finally fluff up all C# side props on the clone
            objectClone.ObjRef = newRef;

            //  CMPT-157 (2) also have to update the outline and vectors
            if (objectClone is LECMark)
            {
                float[] vOutline = null;
                float[] vFill = null;
                Size pixelArraySize = new Size();

                // Set the outline display vectors
                GetLECObjectVectors(targetJob, objectClone, VectorlistType.VLT_DISPLAY, ref vOutline, ref vFill);
                (objectClone as LECMark).SetVectors(VectorlistType.VLT_DISPLAY, ref vOutline, ref vFill);

                // Set the filled vectors
                if (objectClone is LECBitmap)
                {
                    // Reset the bitmap pixel array
                    Instance.GetLECObjectPixels(targetJob, objectClone, ref pixels, ref pixelArraySize);
                    ((LECBitmap)objectClone).SetPixels(ref pixels, pixelArraySize);
                }
                else
                {
                    GetLECObjectVectors(targetJob, objectClone, VectorlistType.VLT_VECTOR, ref vOutline, ref vFill);
                    (objectClone as LECMark).SetVectors(VectorlistType.VLT_VECTOR, ref vOutline, ref vFill);
                }
            }

            // Refreshes which properties the inspector shows, using an event with no specific
            // property name.
            objectClone.ManageBrowsableProps(new LECPropertyEventArgs(new object[] { objectClone }, null, string.Empty));
            return LECResponse.LEC_OK;
        }

        internal LECResponse DeleteLECObject(LECJob jobReference, LECBase objReference)
        {
            // Deletes only the native object. The managed job's lists are not changed here.
            return MarkerLibPInvoke.DeleteLECObject(jobReference.JobRef, objReference.ObjRef);
        }

        internal LECResponse TransformLECObject(LECJob jobReference, LECBase objReference, WLMatrix matrix, TransformMode mode)
        {
            // The matrix goes to the native side as bytes, together with the transform mode.
            return MarkerLibPInvoke.TransformLECObject(jobReference.JobRef, objReference.ObjRef, matrix.ToBytes(), mode);
        }

        internal LECResponse SetLECObjectIndex(LECJob jobReference, LECBase objReference, int objectIndex)
        {
            // Moves the object to objectIndex in the native job's order.
            return MarkerLibPInvoke.SetLECObjectIndex(jobReference.JobRef, objReference.ObjRef, objectIndex);
        }

        internal LECResponse GetLECObjectIndex(LECJob jobReference, LECBase objReference, ref int objectIndex)
        {
            return MarkerLibPInvoke.GetLECObjectIndex(jobReference.JobRef, objReference.ObjRef, ref objectIndex);
        }

        /// <summary>
        /// Two-pass serialisation, as in SetJobProps. The object's InvalidFlags tell the native
        /// side what changed.
        /// </summary>
        internal LECResponse SetLECObjectProps(LECJob jobReference, LECBase objReference)
        {
            // Get the native-compatible byte array.
            byte[] bytes = null;
            int recordByteSize = 0;

            recordByteSize = objReference.ToBytes(ref  bytes, 0);

            // Create a byte array of the right size
            bytes = new byte[recordByteSize];

            // Actually do the marshal
            recordByteSize = objReference.ToBytes(ref bytes, 0);

            return MarkerLibPInvoke.SetLECObjectProps(jobReference.JobRef, objReference.ObjRef, bytes, objReference.InvalidFlags);
        }

        /// <summary>
        /// Builds a new managed object from the native object at objIndex. On failure newObj is
        /// null and the code from CreateObjectFromNativeSide is returned.
        /// </summary>
        internal LECResponse GetLECObjectProps(LECJob jobReference, int objIndex, ref LECBase newObj)
        {
            LECResponse result = LECResponse.LEC_OK;

            newObj = CreateObjectFromNativeSide(jobReference, objIndex, out result);

            if (newObj == null)
                return result;

            return LECResponse.LEC_OK;
        }

        /// <summary>
        /// Refreshes an existing managed object in place: its index is looked up from its handle,
        /// its properties are read back and parsed. Unlike CreateObjectFromNativeSide, this does
        /// not reload vectors or pixels.
        /// </summary>
        internal LECResponse GetLECObjectProps(LECJob jobReference, LECBase objReference)
        {
            // Get the index of the existing object in its host job
            int objectIndex = 0;
            LECResponse response = MarkerLibPInvoke.GetLECObjectIndex(jobReference.JobRef, objReference.ObjRef, ref objectIndex);
            if (response != LECResponse.LEC_OK)
                return response;

            UInt64 objRef = 0;
            NativeObjID objectID = NativeObjID.OID_RECT;
            byte[] objectPropsBytes = null;

            // Populate the native side by properties
            response = MarkerLibPInvoke.GetLECObjectProps(jobReference.JobRef, objectIndex, ref objRef, ref objectID, ref objectPropsBytes);
            if (response != LECResponse.LEC_OK)
                return response;

            // Send the incoming bytes down to the LEC. object for reconstitution
            objReference.FromBytes(ref objectPropsBytes, 0);

            // fluff up the properties for property inspector consumption (with a new uncharacterized event)
            objReference.ManageBrowsableProps(new LECPropertyEventArgs(new object[] { objReference }, null, string.Empty));

            return LECResponse.LEC_OK;
        }

        internal LECResponse SetLECObjectSelected(LECJob jobReference, LECBase objReference, bool selected)
        {
            // Passes the selection state for one object straight to the native side.
            return MarkerLibPInvoke.SetLECObjectSelected(jobReference.JobRef, objReference.ObjRef, selected);
        }

        internal LECResponse SetLECObjectVectors(LECJob jobReference, LECBase objReference, VectorlistType listType, float[] vectorList)
        {
            // A null list is sent as an empty byte array, so the native side always receives an
            // array. 4 floats become 16 bytes.
            byte[] vectors;

            if (vectorList != null)
            {                
                vectors = new byte[vectorList.Length * 4];
                System.Buffer.BlockCopy(vectorList, 0, vectors, 0, vectorList.Length * 4);
            }
            else
            {
                vectors = new byte[0];
            }

            return MarkerLibPInvoke.SetLECObjectVectors(jobReference.JobRef, objReference.ObjRef, listType, vectors);
        }

        /// <summary>
        /// Only LECMark objects carry vectors, and any other object returns LEC_CANT_ADD_VECTOR.
        /// When the native side returns neither list, both outputs are set to null. Otherwise each
        /// byte block becomes floats, 4 bytes each, so 40 bytes give 10 floats.
        /// </summary>
        internal LECResponse GetLECObjectVectors(LECJob jobReference, LECBase objReference, VectorlistType listType, ref float[] vectorList, ref float[] displayList)
        {
            byte[] vBytes = null;
            byte[] dBytes = null;

            LECMark objRef = null;

            // Bail out if it isn't a mark object, only marks carry vectors
            if (!(objReference is LECMark))
                return LECResponse.LEC_CANT_ADD_VECTOR;

            objRef = objReference as LECMark;
                        
            LECResponse response = MarkerLibPInvoke.GetLECObjectVectors(jobReference.JobRef, objRef.ObjRef, listType, ref vBytes, ref dBytes);

            if (response != LECResponse.LEC_OK)
                return response;

            // preserve non-existance of vectors if they don't exist
            if (vBytes == null && dBytes == null)
            {
                vectorList = null;
                displayList = null;
                return LECResponse.LEC_OK;
            }

            int floatListSizefromSystem = (vBytes.Length / 4);
            vectorList = new float[floatListSizefromSystem];
            System.Buffer.BlockCopy(vBytes, 0, vectorList, 0, vBytes.Length);

            int floatDisplaylistSizefromSystem = (dBytes.Length / 4);
            displayList = new float[floatDisplaylistSizefromSystem];
            System.Buffer.BlockCopy(dBytes, 0, displayList, 0, dBytes.Length);

            return LECResponse.LEC_OK;
        }

        /// <summary>
        /// Any object that is not an LECMark returns LEC_BAD_FILEFORMAT. arraySize is written only
        /// when pixel bytes come back. Otherwise it keeps the caller's value.
        /// </summary>
        internal LECResponse GetLECObjectPixels(LECJob jobReference, LECBase objReference, ref byte[] pixelBytes, ref Size arraySize)
        {
            LECMark objRef = null;

            // Bail out if it isn't a mark object
            if (!(objReference is LECMark))
                return LECResponse.LEC_BAD_FILEFORMAT;

            objRef = objReference as  LECMark;

            int pixelArrayWidth = 0;
            int pixelArrayHeight = 0;
            MarkerLibPInvoke.GetLECObjectPixels(jobReference.JobRef, objRef.ObjRef, ref pixelBytes, ref pixelArrayWidth, ref pixelArrayHeight);

            // preserve non-existance of pixels if they don't exist
            if (pixelBytes == null)
                return LECResponse.LEC_OK;

            arraySize.Width = pixelArrayWidth;
            arraySize.Height = pixelArrayHeight;

            return LECResponse.LEC_OK;
        }

        internal LECResponse ApplyLECObjectFormatting(LECJob jobReference, LECBase objReference)
        {
            return MarkerLibPInvoke.ApplyLECObjectFormatting(jobReference.JobRef, objReference.ObjRef);
        }

        /// <summary>
        /// Used when the native side has added an object by itself. Its handle is turned into an
        /// index, and a managed object is built from it.
        /// </summary>
        internal LECResponse RemoteAPIAddObject(LECJob currentJob, UInt64 objRef, ref LECBase newObj)
        {
            // Get the index of the existing object in its host job
            int objectIndex = 0;
            LECResponse response = MarkerLibPInvoke.GetLECObjectIndex(currentJob.JobRef, objRef, ref objectIndex);
            if (response != LECResponse.LEC_OK)
                return response;

            newObj = CreateObjectFromNativeSide(currentJob, objectIndex, out response);

            // MARKLIB-260 - Return the non-success code from CreateObjectFromNativeSide();
            if (newObj == null)
                return response;

            return LECResponse.LEC_OK;
        }

        /// <summary>
        /// Refreshes the managed object in place. Its properties are parsed first, then a bitmap is
        /// transformed with its legacy matrix, and then display vectors and either fill vectors or
        /// pixels are reloaded.
        /// </summary>
        internal LECResponse RemoteAPIRefreshObject(LECJob currentJob, ref LECBase currentObj)
        {
            // Get the index of the existing object in its host job
            int objectIndex = 0;
            LECResponse response = MarkerLibPInvoke.GetLECObjectIndex(currentJob.JobRef, currentObj.ObjRef, ref objectIndex);
            if (response != LECResponse.LEC_OK)
                return response;
            
            // Populate the object props
            UInt64 objRef = 0;
            NativeObjID objectID = NativeObjID.OID_RECT;
            byte[] objectPropsBytes = null;

            response = MarkerLibPInvoke.GetLECObjectProps(currentObj.ParentJob.JobRef, objectIndex, ref objRef, ref objectID, ref objectPropsBytes);
            if (response != LECResponse.LEC_OK)
                return response;
            
            // Prepare to refresh the object
            ObjInvalidFlags newFlags = ObjInvalidFlags.INV_ONLY_ADDED;
            if (currentObj is LECMark)
                newFlags |= ObjInvalidFlags.INV_RETURN_VECTORS;

            currentObj.FromBytes(ref objectPropsBytes, 0);

            // and finally fluff up all C# side props on the clone
            if (currentObj is LECMark)
            {
                // for bitmaps which are the only case that need this, we need to transform because
                // you have to wait until the laser origin and other props are populated before you
                // can transform to where it actually belongs.
                LECMark mark;

                if (currentObj is LECBitmap)
                {
                    mark = currentObj as LECMark;
                    // XF_NONE applies the matrix without counting as any user edit kind.
                    TransformLECObject(currentJob, mark, mark.LegacyMatrix(), TransformMode.XF_NONE);
                }

                float[] vOutline = null;
                float[] vFill = null;
                byte[] pixels = null;
                Size pixelArraySize = new Size();

                // Set the outline display vectors
                GetLECObjectVectors(currentJob, currentObj, VectorlistType.VLT_DISPLAY, ref vOutline, ref vFill);
                (currentObj as LECMark).SetVectors(VectorlistType.VLT_DISPLAY, ref vOutline, ref vFill);

                // Set the filled vectors
                if (currentObj is LECBitmap)
                {
                    // Reset the bitmap pixel array
                    Instance.GetLECObjectPixels(currentJob, currentObj, ref pixels, ref pixelArraySize);
                    ((LECBitmap)currentObj).SetPixels(ref pixels, pixelArraySize);
                }
                else
                {
                    GetLECObjectVectors(currentJob, currentObj, VectorlistType.VLT_VECTOR, ref vOutline, ref vFill);
                    (currentObj as LECMark).SetVectors(VectorlistType.VLT_VECTOR, ref vOutline, ref vFill);
                }
            }

            currentObj.ManageBrowsableProps(new LECPropertyEventArgs(new object[] { currentObj }, null, string.Empty));
            return LECResponse.LEC_OK;
        }

        /// <summary>
        /// Wraps a job the native side already created, so no native NewJob call is made. The
        /// defaults are set, the properties are read, and the object list is built.
        /// </summary>
        internal LECResponse RemoteAPIAssignJob(UInt64 jobRef, string jobName, ref LECJob jobReference)
        {
            // Create a new representation on the C# side
            jobReference = new LECJob(jobRef);
            jobReference.IsUserControl = false;

            // Store off the name
            jobReference.Name = jobName;
            jobReference.FilePath = jobName;

            // Store off the current laser, lens and motion
            jobReference.CurrentLaser = DefaultLaser;
            jobReference.CurrentLens = DefaultDeflectionSystem;
            jobReference.CurrentMotion = DefaultMotion;

            // Populate it from the native side...
            LECResponse response = GetJobProps(jobReference);

            // user error if we didn't get a valid job handle
            if (response != LECResponse.LEC_OK)
                return response;

            // Build the managed object list from the native job
            return PopulateManagedObjectListFromNativeJob(jobReference);
        }

        public System.Drawing.Bitmap GetObjImage(NativeObjID objID)
        {
            return null; 
        } 

        /// <summary>
        /// Makes two passes over the native objects. The first builds temporary objects only to
        /// find types that ValidateObjectType rejects. The second, after any deletions, rebuilds
        /// ObjectList and the groups in native order.
        /// </summary>
        internal LECResponse PopulateManagedObjectListFromNativeJob(LECJob jobReference)
        {
            if (jobReference == null)
                return LECResponse.LEC_BAD_PARAMETER;

            // Detect the Ojbect count
            int objCount = 0;
            // The count's return code is not checked. If the count stays 0, no objects are read.
            GetObjectCount(jobReference, ref objCount);

            // Host in memory
            LECBase currentObj = null;
            LECResponse result = LECResponse.LEC_OK;

            // Iterate through the objects on the native server
            List<LECBase> invalidList = new List<LECBase>();
            // This starting value is replaced by GetType before each check.
            NativeObjID id = NativeObjID.OID_EXTCOMFPGA;
            for (int i = 0; i < objCount; i++)
            {
                // Populate the props
                result = GetLECObjectProps(jobReference, i, ref currentObj);
                if (result != LECResponse.LEC_OK) return result;

                // MARKLIB-245 somehow we're getting errant XF_SCALELEFT instances with incorrect dI values
                // for the bitmap's matrix.  Try to identify them here and get rid of them.
                currentObj.GetType(ref id);
                if (!Instance.ValidateObjectType(id))
                {
                    invalidList.Add(currentObj);
                }
            }

            // if any invalid objects are detected, tell the user and let them remove them or cancel
            if (!jobReference.IsDefault && invalidList.Count > 0)
            {
                string mainString = LocStr.GetLocStr(4299) + "\n" + LocStr.GetLocStr(4300);
                string content = string.Empty;
                // One object name per line in the dialog's details.
                foreach (LECBase obj in invalidList) content += obj.ObjectName + "\r\n";

                List<CommandLinkRecord> commandLinks = new List<CommandLinkRecord>();
                commandLinks.Add(new CommandLinkRecord(mainString, false, DialogResult.Yes, LocStr.GetLocStr(596)));
                commandLinks.Add(new CommandLinkRecord(LocStr.GetLocStr(3504), false, DialogResult.Cancel, LocStr.GetLocStr(2)));
               
                 DialogResult resultdlg =  taskdialog.Show(IntPtr.Zero, 
                            LocStr.GetLocStr(319),
                            LocStr.GetLocStr(4295),
                            LocStr.GetLocStr(4296),
                            content,
                            LocStr.GetLocStr(4297),
                            LocStr.GetLocStr(4298),
                            false,
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Exclamation,
                            commandLinks);

                // A cancel returns before the managed lists are cleared, so the job's earlier
                // object list is kept.
                if (resultdlg == DialogResult.Cancel)
                {
                    return LECResponse.LEC_ACTION_CANCELLED;
                }
                else
                {
                    // Any result other than Cancel deletes the listed objects on the native side.
                    // The managed list is rebuilt below without them.
                    foreach (LECBase obj in invalidList) DeleteLECObject(jobReference, obj);
                }
            }

            // Both lists are emptied before the rebuild, so objects from the previous state do not
            // linger.
            jobReference.ObjectList.Clear();
            jobReference.ObjectGroupList.Clear();

            // Detect the Ojbect count again in case an object or two got deleted
            GetObjectCount(jobReference, ref objCount);

            // Iterate through the objects on the native server
            for (int i = 0; i < objCount; i++)
            {
                // Populate the props
                result = GetLECObjectProps(jobReference, i, ref currentObj);
                if (result != LECResponse.LEC_OK) return result;

                //  Populate ObjectGroup up top if required
                if (currentObj.IsInGroup)
                {
                    // Grouped objects are linked both ways: the object gets its owner group, and
                    // the group lists the object.
                    ObjectGroup og = jobReference.GetObjectGroup(currentObj.GroupMembership);
                    currentObj.OwnerObjectGroup = og; 
                    og.objList.Add(currentObj);
                }

                // On reload of a job, we need to recascade PropertyModified events, because the
                // job can point at different laser, lens and motion configs after being reloaded off of disk
                currentObj.IsDefault = jobReference.IsDefault;
                // Each freshly built object gets the job's transform handler, which a rebuild
                // would otherwise leave unattached.
                currentObj.OnApplyTransform += new LECBase.LECObjectEventNotification(jobReference.OnObjectApplyTransform);

                // get analytic data on NOT the default job
                if (!currentObj.IsDefault) currentObj.GetExecuteTime();

                // Append it to the current list
                jobReference.ObjectList.Add(currentObj);
            }

            return LECResponse.LEC_OK;
        }

        /// <summary>
        /// Reads the object's property bytes by index and picks the managed class from the native
        /// type, returning null with LEC_PROPERTY_ERROR for types that have no managed class. It
        /// then sets the handle, parses the bytes and, for marks outside the default job, loads
        /// their geometry.
        /// </summary>
        private LECBase CreateObjectFromNativeSide(LECJob jobReference, int objIndex, out LECResponse createResult)
        {
            LECBase newObj = null;

            // Populate the object props
            NativeObjID objType = NativeObjID.OID_RECT;
            byte[] objectPropsBytes = null;
            
            UInt64 objRef = 0;
            // An out parameter must be assigned before the method returns, and this first value is
            // overwritten by the native call.
            createResult = LECResponse.LEC_OK;
            createResult = MarkerLibPInvoke.GetLECObjectProps(jobReference.JobRef, objIndex, ref objRef, ref objType, ref objectPropsBytes);

            if (createResult != LECResponse.LEC_OK)
                return null;

            switch (objType)
            {
                case NativeObjID.OID_LINE:
                    newObj = new LECLine(jobReference);
                    break;
                case NativeObjID.OID_RECT:
                    newObj = new LECRect(jobReference);
                    break;
                case NativeObjID.OID_ROUNDEDRECT:
                    newObj = new LECRoundedRect(jobReference);
                    break;
                case NativeObjID.OID_POLYGON:
                    newObj = new LECPolygon(jobReference);
                    break;
                case NativeObjID.OID_SPIRAL:
                    newObj = new LECSpiral(jobReference);
                    break;
                case NativeObjID.OID_POLYLINE:
                    newObj = new LECPolyline(jobReference);
                    break;
                case NativeObjID.OID_FONT:
                    newObj = new LECFont(jobReference);
                    break;
                case NativeObjID.OID_DRILL:
                    newObj = new LECDrill(jobReference);
                    break;
                case NativeObjID.OID_BARCODE:
                    newObj = new LECBarcode(jobReference);
                    break;
                case NativeObjID.OID_BITMAP:
                    newObj = new LECBitmap(jobReference);
                    break;
                case NativeObjID.OID_VECTOR:
                    newObj = new LECVector(jobReference);
                    break;
                default:
                    // The nested switch covers communication, motion and control objects.
                    switch (objType)
                    {
                        case NativeObjID.OID_EXTCOMFPGA:
                            newObj = new LECFPGAGeneric(jobReference);
                            break;

                        case NativeObjID.OID_EXTCOMRS232:
                            newObj = new LECRS232(jobReference);
                            break;

                        case NativeObjID.OID_EXTCOMCANBUS:
                            newObj = new LECCANBus(jobReference);
                            break;

                        case NativeObjID.OID_EXTCOMLAN:
                            newObj = new LECLAN(jobReference);
                            break;

                        case NativeObjID.OID_EXTCOMUI:
                            newObj = new LECUI(jobReference);
                            break;

                        case NativeObjID.OID_EXTCOMWINCESHELL:
                            newObj = new LECWinCEShell(jobReference);
                            break;

                        case NativeObjID.OID_EXTCOMSMARTCAMERA:
                            newObj = new LECSmartCamera(jobReference);
                            break;

                        case NativeObjID.OID_MOTIONROTARY:
                            newObj = new LECRotaryMotion(jobReference);
                            break;
                        case NativeObjID.OID_MOTIONLINEAR:
                            newObj = new LECLinearMotion(jobReference);
                            break;
                        case NativeObjID.OID_MOTIONXY:
                            newObj = new LECXYMotion(jobReference);
                            break;

                        case NativeObjID.OID_LASERCONTROL:
                            newObj = new LECLaserControl(jobReference);
                            break;
                        case NativeObjID.OID_SETPORT:
                            newObj = new LECSetPort(jobReference);
                            break;
                        case NativeObjID.OID_TIMEDELAY:
                            newObj = new LECTimeDelay(jobReference);
                            break;
                        case NativeObjID.OID_WAITPORT:
                            newObj = new LECWaitPort(jobReference);
                            break;
                        case NativeObjID.OID_ALIGNMENT:
                            newObj = new LECAlignment(jobReference);
                            break;
                        case NativeObjID.OID_LOOPCTRL:
                            newObj = new LECLoopControl(jobReference);
                            break;
                        // These three IDs are recognised, but no managed object is built, so they
                        // end in LEC_PROPERTY_ERROR.
                        case NativeObjID.OID_EXTCOMSETUPBROWSER:
                             break;
                        case NativeObjID.OID_EXTCOMHARDWARESELECTION:
                             break;
                        case NativeObjID.OID_FPGAREGISTER:
                             break;
                    }
                    break;
            }

            // A type with no managed counterpart cannot be built
            if (newObj == null)
            {
                // Any type without a case, including the three above, stops here.
                createResult = LECResponse.LEC_PROPERTY_ERROR;
                return null;
            }

            // Object Ref is critical for identification.
            newObj.ObjRef = objRef;

            // Initialize the C# side from the return bytes
            newObj.FromBytes(ref objectPropsBytes, 0);

            // CMPT-407 Don't need the vector display geometry while constructing the default new document lasercontrols

            if (!jobReference.IsDefault && newObj is LECMark)
            {
                float[] vOutline = null;
                float[] vFill = null;
                byte[] pixels = null;
                Size pixelArraySize = new Size();

                // Set the outline display vectors
                createResult = GetLECObjectVectors(jobReference, newObj, VectorlistType.VLT_DISPLAY, ref vOutline, ref vFill);
                if (createResult != LECResponse.LEC_OK)
                    return null;
                (newObj as LECMark).SetVectors(VectorlistType.VLT_DISPLAY, ref vOutline, ref vFill);

                // Set the filled vectors
                if (newObj is LECBitmap)
                {
                    // Reset the bitmap pixel array
                    GetLECObjectPixels(jobReference, newObj, ref pixels, ref pixelArraySize);
                    (newObj as LECMark).SetPixels(ref pixels, pixelArraySize);
                }
                else
                {
                    GetLECObjectVectors(jobReference, newObj, VectorlistType.VLT_VECTOR, ref vOutline, ref vFill);
                    (newObj as LECMark).SetVectors(VectorlistType.VLT_VECTOR, ref vOutline, ref vFill);
                }
            }
            newObj.ManageBrowsableProps(new LECPropertyEventArgs(new object[] { newObj }, null, string.Empty));
            return newObj;
        }

        internal LECResponse ValidateTextString(string stringToValidate, ref string errorString)
        {
            // Text strings are always accepted
            return LECResponse.LEC_OK;
        }

        public string ConvertToLegalFTPFileName(string fileName)
        {
            // Instance wrapper over the FileManagement helper.
            return FileManagement.ConvertToLegalFTPFileName(fileName);
        }

        /// <summary>
        /// The text is encoded as UTF-16 for the native check. On failure the native side gives
        /// back the offending character as a 16-bit code, which is cast to char for the message.
        /// </summary>
        internal LECResponse ValidateBarcodeString(BarcodeType codeType, QRCodeEncodeMode qRCodeEncodeMode, Code39Type code39Type, Code128Subset code128Subset, string stringToValidate, ref string errorString)
        {
            // convert the incoming C# string to unsafe bytes
            byte[] stringBytes = new UnicodeEncoding().GetBytes(stringToValidate);

            // Check for failure
            if (stringBytes == null)
                return LECResponse.LEC_PROPERTY_ERROR;

            // Call the LEC. ES to do the work
            UInt16 badCharacter = 0;
            LECResponse response = MarkerLibPInvoke.ValidateLECBarcodeString(stringBytes, codeType, qRCodeEncodeMode, code39Type, code128Subset, ref badCharacter);

            // return the error code to the caller
            if (response != LECResponse.LEC_OK)
            {
                errorString = GetBarcodeErrorText(codeType, response, (char)badCharacter);
                return response;
            }

            return LECResponse.LEC_OK;
        }

        private string GetBarcodeErrorText(BarcodeType type, LECResponse errorCode, char illegalCharacter)
        {
            // Message text depends on both the error and the barcode type. For example,
            // LEC_BAD_CHARSET on Code39 with "#" names "#" and then lists the allowed characters.
            // Any pair without a message falls through to generic text plus the response code
            // name.
            switch (errorCode)
            {
                case LECResponse.LEC_BAD_MIN:
                    switch (type)
                    {
                        case BarcodeType.Code39:
                        case BarcodeType.Codabar:
                        case BarcodeType.Code93:
                        case BarcodeType.CODE9OF5:
                            return LocStr.GetLocStr(4420) + "\r\n" + LocStr.GetLocStr(4421) + ": 1 - 100";
                        case BarcodeType.Code128:
                            return LocStr.GetLocStr(4420) + "\r\n" + LocStr.GetLocStr(4421) + ": " + LocStr.GetLocStr(4417);
                        case BarcodeType.RSS14LIMITED:
                            // Listed lengths here, as opposed to ranges above, show which fixed
                            // lengths that type accepts.
                            return LocStr.GetLocStr(4420) + "\r\n" + LocStr.GetLocStr(4421) + ": 7, 8, 12, 13";
                        case BarcodeType.CODE39EXT:
                            return LocStr.GetLocStr(4420) + "\r\n" + LocStr.GetLocStr(4421) + ": 1 - 2999";
                        case BarcodeType.CODE11:
                            return LocStr.GetLocStr(4420) + "\r\n" + LocStr.GetLocStr(4421) + ": " + LocStr.GetLocStr(4419);
                        default:
                            break;
                    }
                    break;

                case LECResponse.LEC_BAD_INDUSTRY2OF5LENGTH:
                    if (type == BarcodeType.RSS14LIMITED)
                        return LocStr.GetLocStr(4422) + "\r\n" + LocStr.GetLocStr(4421) + ": 2, 5";
                    break;

                case LECResponse.LEC_BAD_CHARSET:
                    switch (type)
                    {
                        case BarcodeType.Code39:
                            return LocStr.GetLocStr(4414) + "\r\n" + LocStr.GetLocStr(3881) + ": " + illegalCharacter + "\r\n" + LocStr.GetLocStr(4415) + ": 1234567890ABCDEFGHIJKLMNOPQRSTUVWXYZ-.*$/+%";
                        case BarcodeType.Code93:
                            return LocStr.GetLocStr(4414) + "\r\n" + LocStr.GetLocStr(3881) + ": " + illegalCharacter + "\r\n" + LocStr.GetLocStr(4415) + ": ASCII 32 - ASCII 127";
                        case BarcodeType.Code128:
                            return LocStr.GetLocStr(4414) + "\r\n" + LocStr.GetLocStr(3881) + ": " + illegalCharacter + "\r\n" + LocStr.GetLocStr(4415) + ": " + LocStr.GetLocStr(4417);
                        case BarcodeType.CODE9OF5:
                            return LocStr.GetLocStr(4414) + "\r\n" + LocStr.GetLocStr(3881) + ": " + illegalCharacter + "\r\n" + LocStr.GetLocStr(4415) + ": 0123456789";
                        case BarcodeType.Codabar:
                            return LocStr.GetLocStr(4414) + "\r\n" + LocStr.GetLocStr(3881) + ": " + illegalCharacter + "\r\n" + LocStr.GetLocStr(4415) + ": 0123456789-$:/.+ABDC\r\n" + LocStr.GetLocStr(4416);
                        case BarcodeType.RSS14LIMITED:
                            return LocStr.GetLocStr(4414) + "\r\n" + LocStr.GetLocStr(3881) + ": " + illegalCharacter + "\r\n" + LocStr.GetLocStr(4415) + ": 0123456789\r\n" + LocStr.GetLocStr(4423);
                        case BarcodeType.CODE39EXT:
                            return LocStr.GetLocStr(4414) + "\r\n" + LocStr.GetLocStr(3881) + ": " + illegalCharacter + "\r\n" + LocStr.GetLocStr(4415) + ": " + LocStr.GetLocStr(4418);
                        case BarcodeType.CODE11:
                            return LocStr.GetLocStr(4414) + "\r\n" + LocStr.GetLocStr(3881) + ": " + illegalCharacter + "\r\n" + LocStr.GetLocStr(4415) + ": " + LocStr.GetLocStr(4419);
                        default:
                            break;
                    }
                    break;

                default:
                    break;
            }

            return LocStr.GetLocStr(2975) + " " + errorCode.ToString();
        }
        #endregion Object Functions

        #region Static Helper Methods

        public static List<string> GetFileExtensionsByLocation(LECFolderLocation location)
        {
            // Static pass-through, so callers do not need FileManagement.
            return FileManagement.GetFileExtensionsByLocation(location);
        }

        /// <summary>
        /// The destination may be a list of extensions, a device folder or a folder location. Any
        /// other destination leaves the list null, so the check returns false. Every object must be
        /// an LECDeviceFile, and a move into the folder it already sits in on the same device is
        /// refused.
        /// </summary>
        public static bool CheckFileDestination(List<object> objects, object destination)
        {
            if (objects == null || objects.Count == 0)
            {
                // Sanity check
                return false;
            }
            // Check for a device file
            LECDeviceFolders deviceFolder = null;
            List<string> extensionList = null;

            if (destination is List<string>)
            {
                // Specifying a list directly
                extensionList = destination as List<string>;
            }
            else if (destination is LECDeviceFolders)
            {
                // Specifying a destination on a device
                deviceFolder = destination as LECDeviceFolders;
                extensionList = FileManagement.GetFileExtensionsByLocation(deviceFolder.Location);
            }

            else if (destination is LECFolderLocation)
            {
                // Specifying a destination on a path
                LECFolderLocation location = (LECFolderLocation)destination;
                extensionList = FileManagement.GetFileExtensionsByLocation(location);
            }

            LECDeviceFile objFile = null;

            foreach (object obj in objects)
            {
                if (!(obj is LECDeviceFile)) 
                {
                    // Only device files can be dropped
                    return false;
                }
                else
                {
                    // Now the folders could still be different if we're moving files around the same
                    // device.  In that case we have to pick up the case of:  You are allowed to move
                    // a file with extension X to a folder A, but Folder B doesn't support that extension
                    if (deviceFolder != null)
                    {
                        objFile = obj as LECDeviceFile;
                        // The object casts make this a reference comparison, so two different
                        // objects describing one device count as different devices.
                        if (objFile.Location == deviceFolder.Location && (object)objFile.Device == (object)deviceFolder.Device)
                        {
                            return false;
                        }
                    }
                }
            }

            // Check the array of file names against the list of allowable extensions
            string[] fileNames = new string[objects.Count];

            for (int i = 0; i < objects.Count; i++)
            {
                // Every entry is known to be an LECDeviceFile here, so the as cast cannot give
                // null.
                fileNames[i] = (objects[i] as LECDeviceFile).FileName;
            }

            // Call the static helper method to check the file types against the 
            // allowed file extension list for the given location

            return CheckFileDestination(fileNames, extensionList);
        }

        /// <summary>
        /// The name is lowercased before its extension is taken, so "LOGO.BMP" gives ".bmp", which
        /// means the list must hold lowercase extensions with their dot. One mismatch rejects the
        /// whole set, and a file without an extension passes only if the list contains "".
        /// </summary>
        public static bool CheckFileDestination(string[] files, List<string> extensions)
        {
            // extract the target folder support object
            if (files == null || files.Length == 0 || extensions == null || extensions.Count == 0)
            {
                // Sanity check
                return false;
            }

            string extension = "";
            foreach (string file in files)
            {
                extension = Path.GetExtension(file.ToLower());
                if (!extensions.Contains(extension))
                {
                    return false;
                }
            }
            return true;
        }

        public string ConvertLegacyJobName(string existingName)
        {
            // Instance wrapper over fileutil's legacy job-name conversion.
            return fileutil.ConvertLegacyJobName(existingName);
        }
        #endregion Static Helper Methods

        #region General Use Interface
        public void ClipboardEvent(object sender, LECJob job, LECClipboardEventType type)
        {
            // A null job is ignored. Otherwise the selection is copied into a new array before it
            // is sent.
            if (job == null) return;

            ClipboardEvent(sender, new LECClipboardEventArgs(type, job.SelectedObjectList.ToArray(), job));
        }

        /// <summary>
        /// The executable must exist, and it starts in its own folder. With waitForExit, only a
        /// negative exit code counts as failure, so an exit code of 1 still returns LEC_OK. Any
        /// exception is logged and returns LEC_EXECUTE_ERROR.
        /// </summary>
        public LECResponse StartProcess(string processPath, bool createNoWindow, ProcessWindowStyle style, string args, string verb, bool waitForExit)
        {
            try
            {
                // Create a process...
                string path = processPath;
                if (!File.Exists(path)) return LECResponse.LEC_EXECUTE_NOTFOUND;
                ProcessStartInfo psi = new ProcessStartInfo(path);
                
                // get the verbs known for the path
                string[] actions = psi.Verbs;
                
                // set the verb property
                psi.Verb = verb;
                
                // set the additional arguments
                psi.Arguments = args;
                psi.WorkingDirectory = Path.GetDirectoryName(processPath);

                // These two are the important things I needed for the XMLAutomationRunner...
                psi.CreateNoWindow = createNoWindow;
                psi.WindowStyle = style;

                // ...otherwise the process doesn't invoke correctly.
                psi.UseShellExecute = false;

                // Perform the Start
                Process process = Process.Start(psi);

                if (waitForExit)
                {
                    // Block until the process completes...
                    process.WaitForExit();

                    // and verify that it was successful
                    if (process.ExitCode < 0) return LECResponse.LEC_PROCESS_FAILED;
                }
                
                return LECResponse.LEC_OK;
            }
            catch (Exception ex)
            {
                Instance.Log(LoggingFlag.lf_Always, "LECLibrary.StartProcess - EXCEPTION -" + ex.Message);
                return LECResponse.LEC_EXECUTE_ERROR;
            }
        }

        public bool ValidateObjectType(NativeObjID objType)
        {
            // True only when the native side returns LEC_OK. Any other code counts as an invalid
            // type.
            if (MarkerLibPInvoke.ValidateObjectType(objType) == LECResponse.LEC_OK)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Gives the bare localized unit name, without the brackets the Display*String properties
        /// add. Unknown units give an empty string.
        /// </summary>
        internal static string GetUnitsString(DisplayUnits u)
        {
            string units = string.Empty;

            switch (u)
            {
                case DisplayUnits.UNITS_CM:
                    units = LocStr.GetLocStr(3538);
                    break;
                case DisplayUnits.UNITS_IN:
                    units = LocStr.GetLocStr(1118);
                    break;
                case DisplayUnits.UNITS_MM:
                    units = LocStr.GetLocStr(3539);
                    break;
                case DisplayUnits.UNITS_TH:
                    units = LocStr.GetLocStr(1117);
                    break;
            }

            return units;
        }
        #endregion General Use Interface

        #region private event dispatchers

        internal void ManagedJobEvent(object sender, LECJobEventArgs e)
        {
            // Like every dispatcher here, this one does nothing when the event has no subscribers.
            if (OnManagedJobEvent != null)
                OnManagedJobEvent(sender, e);
        }

        internal void PropertyInspectorBrowseObjects(object sender, object[] objarray)
        {
            // The selection is recorded before the event is raised and even when nobody listens.
            LastSelectedObjects = objarray;

            if (OnPropertyInspectorBrowseObjects != null)
                OnPropertyInspectorBrowseObjects(sender, objarray);
        }

        internal void BeforePropertyBrowseEvent(object sender, LECJobEventArgs e)
        {
            if (OnBeforePropertyBrowseEvent != null)
                OnBeforePropertyBrowseEvent(sender, e);
        }

        internal void InspectorPropertyChange(object sender, LECPropertyEventArgs e)
        {
            if (OnInspectorPropertyChanged != null)
                OnInspectorPropertyChanged(sender, e);
        }

        internal void OptionsChangeEvent(object sender, LECOptionEventArgs e)
        {
            if (OnOptionsChangeEvent != null)
                OnOptionsChangeEvent(sender, e);
        }

        internal void CultureChangeEvent(object sender)
        {
            if (OnCultureChangeEvent!= null)
                OnCultureChangeEvent(sender);
        }

        internal void DisplayUnitsChangeEvent(object sender)
        {
            if (OnDisplayUnitsChanged != null)
                OnDisplayUnitsChanged(sender);
        }

        internal void RulerVisibilityChangeEvent(object sender, bool visible)
        {
            if (OnRulerVisibilityChanged != null)
                OnRulerVisibilityChanged(sender, visible);
        }

        internal void JobMouseMove(object sender, string position)
        {
            if (OnJobMouseMoveEvent != null)
                OnJobMouseMoveEvent(sender, position);
        }

        /// <summary>
        /// Updates clipboard state first and then raises the event, so subscribers see the updated
        /// state. Cut and copy replace the list, paste fills e.objArray from it, and profile copies
        /// store the first object's profile. Other event types change nothing.
        /// </summary>
        internal void ClipboardEvent(object sender, LECClipboardEventArgs e)
        {
            switch (e.eventType)
            {
                case LECClipboardEventType.CutObject:
                case LECClipboardEventType.CopyObject:
                    ClipboardObjectList.Clear();
                    ClipboardObjectList.AddRange(e.objArray);
                    break;

                case LECClipboardEventType.PasteObject:
                case LECClipboardEventType.PasteComplete:
                    // Paste receives the stored list as a new array, so a subscriber editing the
                    // array does not change the clipboard.
                    e.objArray = ClipboardObjectList.ToArray();
                    break;

                case LECClipboardEventType.CopyProfile:
                    if ((e.objArray != null) && (e.objArray.Length > 0) && (e.objArray[0] is LECMark))
                    {
                        // Only a mark's current profile is taken, and only from the first object.
                        clipboardMarkingProfile = (e.objArray[0] as LECMark).CurrentMarkingProfile;
                    }
                    break;

                case LECClipboardEventType.CopyLibraryProfile:
                    if ((e.objArray != null) && (e.objArray.Length > 0) && (e.objArray[0] is MarkingProfile))
                    {
                        // A profile copied straight from the library replaces whatever profile was
                        // held before.
                        clipboardMarkingProfile = e.objArray[0] as MarkingProfile;
                    }
                    break;
            }

            if (OnClipboardEvent != null)
                OnClipboardEvent(sender, e);
        }

        internal void ProfileLibraryChanged(object sender, EventArgs e)
        {
            // ProfileLibraryChanged, LayerLibraryChanged and FontLibraryChanged just relay to
            // their own events.
            if (OnProfileLibraryChanged != null)
                OnProfileLibraryChanged(sender, e);
        }

        internal void LayerLibraryChanged(object sender, EventArgs e)
        {
            if (OnLayerLibraryChanged != null)
                OnLayerLibraryChanged(sender, e);
        }

        internal void FontLibraryChanged(object sender, EventArgs e)
        {
            if (OnFontLibraryChanged != null)
                OnFontLibraryChanged(sender, e);
        }

        internal void OnOpenPCFilesRequest(object sender, PCFilesEventArgs e)
        {
            // Relays a PC file-open request to the public event.
            if (OnOpenFilesRequestEvent != null)
                OnOpenFilesRequestEvent(sender, e);
        }

        internal void OnOpenDeviceFilesRequest(object sender, DeviceFilesEventArgs e)
        {
            // Relays a device file-open request to the public event.
            if (OnOpenDeviceFilesRequestEvent != null)
                OnOpenDeviceFilesRequestEvent(sender, e);
        }
        #endregion

        #region Delegates

        /// <summary>
        /// The internal *Delegate types match the native callback signatures, with raw pointers and
        /// LPWStr marshalling. The public *Notification types are the managed forms that the
        /// OnNative* methods raise.
        /// </summary>
        internal delegate void ActionEventDelegate(UInt64 jobRef, UndoRedoState undo, UndoRedoState redo);
        public delegate void ActionEventNotification(UInt64 jobRef, UndoRedoState undo, UndoRedoState redo);
        public delegate void ButtonClickEventHandler(object sender, EventArgs e);
        internal delegate void ClipboardNotification(object sender, LECClipboardEventArgs e);
        internal delegate void ConfigEventHandler(object sender);
        public delegate void CultureChangeNotification(object sender);
        internal delegate void DeviceDetectDelegate(HardwareModel model, IntPtr deviceBytes, int byteSize);
        public delegate void DeviceDetectionNotification(object sender, LECBroadcastEventArgs e);
        /// <summary>
        /// LPWStr marshals a null-terminated UTF-16 pointer into a managed string before the
        /// callback body runs.
        /// </summary>
        internal delegate void DeviceEventDelegate([MarshalAs(UnmanagedType.LPWStr)] string deviceID, uint highPayload, uint lowPayload);
        public delegate void DeviceEventNotification(string deviceID, uint highPayload, uint lowPayload);
        internal delegate void DisplayUnitsEventHandler(object sender);
        /// <summary>
        /// Raw buffers and byte sizes cross the boundary by ref, which is what lets
        /// OnNativeJobEvent write prompt answers and their sizes back.
        /// </summary>
        internal delegate void JobEventDelegate(UInt64 jobRef, UInt64 objRef, LECJobEvents eventCode, LECResponse responseCode, ref int payload1, ref int payload2, ref int payload3, IntPtr bytes1, ref int bytes1Size, IntPtr bytes2, ref int bytes2Size, ref LECResponse uiResultCode);
        public delegate void JobEventHandler(object sender, LECJobEventArgs e);
        /// <summary>
        /// The managed form replaces the raw buffers with decoded strings and byte arrays, all
        /// passed by ref.
        /// </summary>
        public delegate void JobEventNotification(UInt64 jobRef, UInt64 objRef, LECJobEvents eventCode, LECResponse responseCode, ref int payload1, ref int payload2, ref int payload3, ref string string1, ref string string2, ref byte[] bytes1, ref byte[] bytes2, ref LECResponse uiResultCode);
        public delegate void JobMouseNotification(object sender, string position);
        internal delegate void LibraryChangedHandler(object sender, EventArgs e);
        internal delegate void LogEventDelegate(LoggingFlag flag, IntPtr logBytes, int byteSize);
        internal delegate void LogEventNotification(object sender, LoggingFlag flag, string s);
        internal delegate void MotionEventDelegate([MarshalAs(UnmanagedType.LPWStr)] string motionDeviceName, MotorAxes targetAxis, LECMotionEvents motionEvent, double xAxisPosition, double yAxisPosition, int xMotionStatus, int yMotionStatus, int xSwitchStatus, int ySwitchStatus, int xErrorCode, int yErrorCode, [MarshalAs(UnmanagedType.LPWStr)] string xExtendedInfo, [MarshalAs(UnmanagedType.LPWStr)] string yExtendedInfo);
        public delegate void MotionEventNotification(string motionDeviceName, MotorAxes targetAxis, LECMotionEvents motionEvent, double xAxisPosition, double yAxisPosition, int xMotionStatus, int yMotionStatus, int xSwitchStatus, int ySwitchStatus, int xErrorCode, int yErrorCode, string xExtendedInfo, string yExtendedInfo);
        public delegate void MouseDownEventHandler(object sender, MouseEventArgs e);
        public delegate void MouseUpEventHandler(object sender, MouseEventArgs e);
        internal delegate void NetworkChangeDelegate();
        public delegate void NetworkChangeNotification();
        public delegate void OpenDeviceFilesNotification(object sender, DeviceFilesEventArgs e);
        public delegate void OpenFilesNotification(object sender, PCFilesEventArgs e);
        public delegate void OptionsChangeNotification(object sender, LECOptionEventArgs e);
        public delegate void PropertyBrowseEventHandler(object sender, LECJobEventArgs e);
        public delegate void PropertyChangedEventHandler(object sender, LECPropertyEventArgs e);
        public delegate void PropertyValueChangedEventHandler(object sender, PropertyValueChangedEventArgs e);
        internal delegate void RemoteAPIEventDelegate(UInt64 jobRef, UInt64 objRef, RemoteAPIEvent apiCommand, [MarshalAs(UnmanagedType.LPWStr)] string s);
        public delegate void RemoteAPIEventNotification(UInt64 jobRef, UInt64 objRef, RemoteAPIEvent apiEvent, string s);
        internal delegate void RulerVisibilityEventHandler(object sender, bool visible);
        /// <summary>
        /// Every list arrives as a pointer plus byte count, which OnNativeStringEvent turns into a
        /// string and float arrays.
        /// </summary>
        internal delegate void StringEventDelegate(UInt64 jobRef, UInt64 objRef, IntPtr stringBytes, int stringByteSize, IntPtr vectorOutlineBytes, int vectorOutlineByteSize, IntPtr vectorFillBytes, int vectorFillByteSize, IntPtr displayOutlineBytes, int displayOutlineByteSize, IntPtr displayFillBytes, int displayFillByteSize);
        public delegate void StringEventNotification(UInt64 jobRef, UInt64 objRef, string newString, ref float[] vectorOutline, ref float[] vectorFill, ref float[] displayOutline, ref float[] displayFill);
        internal delegate void UpdatePropertyInspectorEvent(object sender, object[] objarray);

        #endregion Delegates
    }
}
