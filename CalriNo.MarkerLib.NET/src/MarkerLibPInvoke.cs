/*
 * Every public wrapper follows the same path: it reads the static connected flag, then either
 * returns at once or forwards its arguments to a private extern declaration. Those declarations
 * marshal enums and sizes as 32-bit integers, references as 64-bit integers, booleans as single
 * bytes and most strings as null-terminated UTF-16. Initialize is the only method that sets the
 * flag and ReleaseLibrary the only one that clears it, so the expected order is Initialize, then
 * any number of calls, then ReleaseLibrary. Getters that return byte blocks of unknown length ask
 * the native side for the size with a null buffer, allocate that many bytes, then call again to
 * fill the array.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;
using System.IO;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// Static wrapper over the native marking library. Every public call except Initialize first
    /// checks the connected flag and returns a neutral result (mrklib_NOT_INITIALIZED, 0, false or
    /// nothing) without touching the native library, so callers can call freely before
    /// initialization.
    /// </summary>
    internal static class MarkerLibPInvoke
    {
        /// <summary>
        /// Counts UTF-16 characters, not bytes, so a buffer of this capacity holds 512 bytes of
        /// wide-string data including the terminating null.
        /// </summary>
        public const int MAX_WCHAR_STRING        = 256;
        /// <summary>
        /// A larger character limit in the same UTF-16 units as the one above; 3000 characters take
        /// 6000 bytes.
        /// </summary>
        public const int MAX_OBJECT_WCHAR_STRING = 3000;
        /// <summary>
        /// Win32 message that asks a window to draw its client area into a device context; with the
        /// SendMessage declaration below, wParam carries that device context handle and lParam the
        /// drawing flags.
        /// </summary>
        public const int WM_PRINTCLIENT = 0x0318;
        /// <summary>
        /// Flag for the lParam of the message above that selects drawing of the client area; flags
        /// of this kind are bits, so they are combined with bitwise OR.
        /// </summary>
        public const int PRF_CLIENT = 0x00000004;

        /// <summary>
        /// Being a const, this one value feeds both the compile-time DllImport attributes and the
        /// runtime File.Exists probe in Initialize, so renaming the DLL here keeps the two in step.
        /// </summary>
        const string dllName = "mrklibPC.dll";
        /// <summary>
        /// Set only by a successful Initialize and cleared by ReleaseLibrary, so another Initialize
        /// after a release calls the native initializer again.
        /// </summary>
        static bool connected = false;

        /// <summary>
        /// Sends synchronously and returns the window procedure's result; unlike the marker calls
        /// it does not depend on the connected flag because it goes to user32 rather than the
        /// marker DLL.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        //========================================================================
        // Initialize

        [DllImport(dllName, EntryPoint = "InitializeMarkerLibrary", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_Initialize([MarshalAs(UnmanagedType.FunctionPtr)]  LECLibrary.JobEventDelegate        pJECallback,
                                                [MarshalAs(UnmanagedType.FunctionPtr)]  LECLibrary.StringEventDelegate     pSECallback,
                                                [MarshalAs(UnmanagedType.FunctionPtr)]  LECLibrary.MotionEventDelegate     pMECallback,
                                                [MarshalAs(UnmanagedType.FunctionPtr)]  LECLibrary.RemoteAPIEventDelegate  pRAECallback,
                                                [MarshalAs(UnmanagedType.FunctionPtr)]  LECLibrary.ActionEventDelegate     pAECallback,
                                                [MarshalAs(UnmanagedType.FunctionPtr)]  LECLibrary.DeviceEventDelegate     pDECallback,
                                                [MarshalAs(UnmanagedType.FunctionPtr)]  LECLibrary.DeviceDetectDelegate    pDDCallback,
                                                [MarshalAs(UnmanagedType.FunctionPtr)]  LECLibrary.NetworkChangeDelegate   pNCCallback,
                                                [MarshalAs(UnmanagedType.FunctionPtr)]  LECLibrary.LogEventDelegate  pLECallback);

        /// <summary>
        /// The native library keeps the delegates passed here as raw function pointers, so the
        /// caller must hold references to them for as long as the library may call back. If the
        /// garbage collector frees one, the next native callback jumps to freed memory.
        /// </summary>
        internal static LECResponse Initialize( LECLibrary.JobEventDelegate        jeFunc  ,
                                                LECLibrary.StringEventDelegate     seFunc  ,
                                                LECLibrary.MotionEventDelegate     meFunc  ,
                                                LECLibrary.RemoteAPIEventDelegate  raeFunc ,
                                                LECLibrary.ActionEventDelegate     aeFunc  ,
                                                LECLibrary.DeviceEventDelegate     deFunc  ,
                                                LECLibrary.DeviceDetectDelegate    ddFunc  ,
                                                LECLibrary.NetworkChangeDelegate   ncFunc  ,
                                                LECLibrary.LogEventDelegate        leFunc)
        {
            // A second Initialize returns SUCCESS without passing the new callbacks to the native
            // side; the delegates from the first successful call stay registered.
            if (connected)
                return LECResponse.SUCCESS;

            // Stays as the generic error when the DLL file is missing, so "not found" and "native
            // failure" are not told apart here.
            LECResponse result = LECResponse.mrklib_UNSPECIFIED_ERROR;

            // dllName is looked for in the current working directory and in the application
            // folder, so a changed working directory does not hide a DLL beside the application.
            if (File.Exists(dllName) || File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, dllName)))
            {
                // Each delegate is marshalled to a native function pointer at this call. If the
                // file exists but cannot be loaded or lacks this entry point, the resulting
                // DllNotFoundException, BadImageFormatException or EntryPointNotFoundException
                // reaches the caller, since nothing here catches it.
                result = markerlib_Initialize(jeFunc, seFunc, meFunc, raeFunc, aeFunc, deFunc, ddFunc, ncFunc, leFunc );
                // connected is only set on SUCCESS, so after a failed native initialize every
                // other wrapper keeps returning its not-initialized result.
                if (result == LECResponse.SUCCESS)
                    connected = true;

                // The native result, success or failure, is passed straight back so the caller
                // sees the library's own error code.
                return result;
            }

            // Reached only when neither location holds the DLL; connected stays false and no
            // native code has been loaded by this method.
            return result;
        }

        //========================================================================
        // ReleaseLibrary

        [DllImport(dllName, EntryPoint = "ReleaseLibrary", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern void markerlib_ReleaseLibrary();

        /// <summary>
        /// Does nothing before a successful Initialize. connected is cleared afterwards, so later
        /// calls return their not-initialized result until Initialize succeeds again.
        /// </summary>
        internal static void ReleaseLibrary()
        { if (connected) { markerlib_ReleaseLibrary(); connected = false; } }

        //========================================================================
        // GetProductCodes

        [DllImport(dllName, EntryPoint = "GetProductCodes", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_GetProductCodes( byte[] ASoftCodeBytes, [MarshalAs(UnmanagedType.I4)] ref int ASoftCodeSize,
                                                                        byte[] AHardCodeBytes, [MarshalAs(UnmanagedType.I4)] ref int AHardCodeSize);

        /// <summary>
        /// Two-call size query: the first call passes null buffers so the native side reports the
        /// sizes, the second fills buffers of exactly that size. Either array can come back null
        /// when its reported size is 0, for example soft size 16 and hard size 0 gives a 16-byte
        /// soft array and a null hard array.
        /// </summary>
        internal static LECResponse GetProductCodes(ref byte[] softCodeBytes, ref byte[] hardCodeBytes )
        {
            // This check comes before the two outputs are cleared, so before initialization the
            // caller's arrays are left as they were, not set to null.
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;
            // Cleared before the first native call so that any early return leaves both outputs
            // null rather than holding stale arrays from the caller.
            softCodeBytes = null;
            hardCodeBytes = null;
            // Both sizes start at 0, so the first native call is told it has no capacity alongside
            // the null buffers.
            int softcodeSize = 0, hardcodeSize = 0;

            // Null arrays marshal as null pointers; the native side only writes the two required
            // sizes into the ref ints on this call.
            LECResponse response = markerlib_GetProductCodes(null, ref softcodeSize, null, ref hardcodeSize);
            // On a failed size query both outputs are already null, so the caller never gets a
            // partly filled result.
            if (response != LECResponse.SUCCESS)
                return response;
            // When both sizes are 0 the second native call is skipped and both outputs stay null.
            if (softcodeSize == 0 && hardcodeSize == 0)
                return LECResponse.SUCCESS;

            // The two arrays are sized independently; soft size 0 with hard size 8 leaves
            // softCodeBytes null and gives an 8-byte hardCodeBytes, and the null side marshals as
            // a null pointer on the second call.
            if (softcodeSize > 0)
                softCodeBytes = new byte[softcodeSize];
            if (hardcodeSize > 0)
                hardCodeBytes = new byte[hardcodeSize];

            // The sizes are passed by ref again, so the native side may update them on the second
            // call; the arrays keep their first-call length either way.
            return markerlib_GetProductCodes(softCodeBytes, ref softcodeSize, hardCodeBytes, ref hardcodeSize);
        }

        //========================================================================
        // GetActiveProductCode

        [DllImport(dllName, EntryPoint = "GetActiveProductCode", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_GetActiveProductCode( [MarshalAs(UnmanagedType.I4)] ref WinLaseProductCode AProductCode);

        /// <summary>
        /// Before initialization the output is forced to Unlicensed, so callers never read an
        /// uninitialized product code as a licence.
        /// </summary>
        internal static LECResponse GetActiveProductCode(ref WinLaseProductCode productCode)
        {
            // Only the not-initialized path assigns a value itself; after initialization the
            // output comes solely from the native side.
            if (!connected)
            {
                productCode = WinLaseProductCode.Unlicensed;
                return LECResponse.mrklib_NOT_INITIALIZED;
            }

            // The enum is passed by reference as a 32-bit integer, so the native side writes
            // straight into the caller's variable, and that value is returned whatever the
            // response code, so callers check the response before reading it.
            return markerlib_GetActiveProductCode(ref productCode);
        }

        //========================================================================
        // GetLicenseCode

        [DllImport(dllName, EntryPoint = "GetLicenseCode", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_GetLicenseCode( [MarshalAs(UnmanagedType.I8)] ref UInt64 ALicenseCode);

        /// <summary>
        /// Before initialization the code is forced to 0 together with the error result.
        /// </summary>
        internal static LECResponse GetLicenseCode( ref UInt64 licenseCode)
        {
            if (!connected)
            {
                licenseCode = 0;
                return LECResponse.mrklib_NOT_INITIALIZED;
            }

            // Marshalled as a 64-bit unsigned value by reference; the wrapper neither checks nor
            // alters what the native side writes.
            return markerlib_GetLicenseCode(ref licenseCode);
        }

        //========================================================================
        // ValidateObjectType

        [DllImport(dllName, EntryPoint = "ValidateObjectType", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_ValidateObjectType( [MarshalAs(UnmanagedType.I4)] NativeObjID ALocation );

        /// <summary>
        /// The answer comes only through the response code; objID is passed by value and nothing is
        /// written back.
        /// </summary>
        internal static LECResponse ValidateObjectType(NativeObjID objID)
        {
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            return markerlib_ValidateObjectType(objID);
        }

        //========================================================================
        // GetLECPath

        [DllImport(dllName, EntryPoint = "GetLECPath", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_GetLECPath(  [MarshalAs(UnmanagedType.I4)] LECFolderLocation ALocation, [MarshalAs(UnmanagedType.LPWStr)]  StringBuilder APath );

        /// <summary>
        /// The native side writes into path as a wide string with no length passed, so the caller
        /// must give the StringBuilder enough capacity beforehand, for example MAX_WCHAR_STRING.
        /// </summary>
        internal static LECResponse GetPath(LECFolderLocation location, StringBuilder path)
        {
            // Before initialization path is left untouched, so any text it already held stays
            // there.
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            // The StringBuilder is marshalled as an in/out wide buffer of its current capacity,
            // and the text the native side writes is copied back up to the first null character.
            return markerlib_GetLECPath(location, path) ;
        }

        //========================================================================
        // ResetDeviceDetection

        [DllImport(dllName, EntryPoint = "ResetDeviceDetection", SetLastError = true)]
        private static extern void markerlib_ResetDeviceDetection();

        /// <summary>
        /// Returns nothing, so neither a not-initialized state nor a native failure is reported to
        /// the caller.
        /// </summary>
        internal static void ResetDeviceDetection()
        {
            if (!connected)
                return;

            markerlib_ResetDeviceDetection();
        }

        //========================================================================
        // SetLogSettings

        [DllImport(dllName, EntryPoint = "SetLogSettings", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_SetLogSettings(  [MarshalAs(UnmanagedType.I4)] LoggingFlag ALogFlag, [MarshalAs(UnmanagedType.I4)] int AMaxFileSize, [MarshalAs(UnmanagedType.I1)] bool ANewLogAtBoot );

        /// <summary>
        /// maxFileSize goes through unchecked, so 0 or a negative value reaches the native side as
        /// given; newLogAtBoot is sent as a single byte to match the I1 marshalling.
        /// </summary>
        internal static LECResponse SetLogSettings(LoggingFlag logFlag, int maxFileSize, bool newLogAtBoot)
        {
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;
            
            return markerlib_SetLogSettings(logFlag, maxFileSize, newLogAtBoot);
        }

        //========================================================================
        // GetLogSettings

        [DllImport(dllName, EntryPoint = "GetLogSettings", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_GetLogSettings(  [MarshalAs(UnmanagedType.I4)] ref LoggingFlag ALogFlag, [MarshalAs(UnmanagedType.I4)] ref int AMaxFileSize, [MarshalAs(UnmanagedType.I1)] ref bool ANewLogAtBoot);

        /// <summary>
        /// All three outputs are in/out by reference; on the not-initialized path they keep the
        /// values the caller passed in.
        /// </summary>
        internal static LECResponse GetLogSettings(ref LoggingFlag logFlag, ref int maxFileSize, ref bool newLogAtBoot)
        {
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            return markerlib_GetLogSettings(ref logFlag, ref maxFileSize, ref newLogAtBoot);
        }

        //========================================================================
        // Log

        [DllImport(dllName, EntryPoint = "Log", SetLastError = true)]
        private static extern void markerlib_Log([MarshalAs(UnmanagedType.I4)] LoggingFlag ALogFlag, [MarshalAs(UnmanagedType.LPWStr)] string ALogString);

        /// <summary>
        /// Messages sent before Initialize, or after ReleaseLibrary, are dropped here with no
        /// buffering and no error result.
        /// </summary>
        internal static void Log(LoggingFlag flag, string logString)
        {
            if (!connected)
                return;

            // logString is converted to a null-terminated UTF-16 string for the call; a null
            // string is passed as a null pointer.
            markerlib_Log(flag, logString);
        }

        //========================================================================
        // LogMemory

        [DllImport(dllName, EntryPoint = "LogMemory", SetLastError = true)]
        private static extern void markerlib_LogMemory([MarshalAs(UnmanagedType.I4)] LogMemoryOp AOperation);

        /// <summary>
        /// Like Log, this has no result, so before initialization the operation is simply skipped.
        /// </summary>
        internal static void LogMemory(LogMemoryOp op)
        {
            if (!connected)
                return;

            markerlib_LogMemory(op);
        }

        //========================================================================
        // AbortJob

        [DllImport(dllName, EntryPoint = "AbortJob", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_AbortJob();

        /// <summary>
        /// Takes no job reference, so this wrapper does not limit the abort to any particular job.
        /// </summary>
        internal static LECResponse AbortJob()
        {
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            return markerlib_AbortJob();
        }

        //========================================================================
        // AbortPreview

        [DllImport(dllName, EntryPoint = "AbortPreview", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_AbortPreview();

        /// <summary>
        /// Kept separate from AbortJob; neither wrapper calls the other, so aborting one does not
        /// call the other's native entry point.
        /// </summary>
        internal static LECResponse AbortPreview()
        {
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            return markerlib_AbortPreview();
        }

        //========================================================================
        // ConnectLECDevice

        [DllImport(dllName, EntryPoint = "ConnectLECDevice", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_ConnectLECDevice([MarshalAs(UnmanagedType.LPWStr)] string ADeviceID);

        /// <summary>
        /// deviceID is a wide string; the same identifier type is what DisconnectLECDevice,
        /// SetDeviceProps, GetDeviceProps, SetActiveConfigRecord, ExecuteLECObjects,
        /// ExecuteLECObjectPreview and ExecuteMotion take.
        /// </summary>
        internal static LECResponse ConnectLECDevice(string deviceID)
        {
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            return markerlib_ConnectLECDevice(deviceID);
        }

        //========================================================================
        // DisconnectLECDevice

        [DllImport(dllName, EntryPoint = "DisconnectLECDevice", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_DisconnectLECDevice([MarshalAs(UnmanagedType.LPWStr)] string ADeviceID);

        /// <summary>
        /// Mirrors ConnectLECDevice with the same wide-string identifier and the same
        /// not-initialized result.
        /// </summary>
        internal static LECResponse DisconnectLECDevice(string deviceID)
        {
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            return markerlib_DisconnectLECDevice(deviceID);
        }

        //========================================================================
        // GetConnectedDeviceCount

        [DllImport(dllName, EntryPoint = "GetConnectedDeviceCount", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int markerlib_GetConnectedDeviceCount();

        /// <summary>
        /// Returns a bare count with no response code, so 0 here means either not initialized or no
        /// connected devices, and the two cannot be told apart.
        /// </summary>
        internal static int GetConnectedDeviceCount()
        {
            if (!connected)
                return 0;

            return markerlib_GetConnectedDeviceCount();
        }

        //========================================================================
        // SetDeviceProps

        [DllImport(dllName, EntryPoint = "SetDeviceProps", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_SetDeviceProps([MarshalAs(UnmanagedType.LPWStr)] string ADeviceID, byte[] ABytes, [MarshalAs(UnmanagedType.I4)] int AByteSize);

        /// <summary>
        /// bytes must not be null; its Length is read before the native call and would throw a
        /// NullReferenceException.
        /// </summary>
        internal static LECResponse SetDeviceProps(string deviceID, byte[] bytes)
        {
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            // The array Length is the byte count, so an empty array sends a size of 0 with a
            // pointer to no data.
            return markerlib_SetDeviceProps(deviceID, bytes, bytes.Length);
        }

        //========================================================================
        // GetDeviceProps

        [DllImport(dllName, EntryPoint = "GetDeviceProps", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_GetDeviceProps([MarshalAs(UnmanagedType.LPWStr)] string ADeviceID, byte[] ABytes, [MarshalAs(UnmanagedType.I4)] ref int AByteSize);

        /// <summary>
        /// Same two-call pattern as GetProductCodes: a reported size of 0 returns SUCCESS with
        /// bytes left null.
        /// </summary>
        internal static LECResponse GetDeviceProps(string deviceID, ref byte[] bytes)
        {
            // Returns before bytes is cleared, so before initialization the caller's array
            // reference is left as it was.
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            int byteCount = 0;
            bytes = null;
            // Size query: the null buffer tells the native side only to report the needed length
            // in byteCount.
            LECResponse response = markerlib_GetDeviceProps(deviceID, null, ref byteCount);
            if (response != LECResponse.SUCCESS)
                return response;
            if (byteCount == 0)
                return LECResponse.SUCCESS;

            // The array has exactly the size from the first call; if the second call changes
            // byteCount, that new value is not used and the array length stays the same.
            bytes = new byte[byteCount];
            return markerlib_GetDeviceProps(deviceID, bytes, ref byteCount);
        }

        //========================================================================
        // OpenRemoteAPIConnection

        [DllImport(dllName, EntryPoint = "OpenRemoteAPIConnection", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_OpenRemoteAPIConnection([MarshalAs(UnmanagedType.LPWStr)] string ALocalAdapterIPAddress, [MarshalAs(UnmanagedType.LPWStr)] string ADeviceIPAddress, [MarshalAs(UnmanagedType.I1)] bool ADisconnectExisting, [MarshalAs(UnmanagedType.I1)] bool AReadPreamble);

        /// <summary>
        /// Both addresses are wide strings; disconnectExisting and readPreamble are each marshalled
        /// as one byte.
        /// </summary>
        internal static LECResponse OpenRemoteAPIConnection(string localAdapterIPAddress, string deviceIPAddress, bool disconnectExisting, bool readPreamble)
        {
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            return markerlib_OpenRemoteAPIConnection(localAdapterIPAddress, deviceIPAddress, disconnectExisting, readPreamble);
        }

        //========================================================================
        // CloseRemoteAPIConnection

        [DllImport(dllName, EntryPoint = "CloseRemoteAPIConnection", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_CloseRemoteAPIConnection([MarshalAs(UnmanagedType.LPWStr)] string ADeviceIPAddress);

        /// <summary>
        /// Takes only the device address, so the local adapter address given when opening is not
        /// needed to close.
        /// </summary>
        internal static LECResponse CloseRemoteAPIConnection(string deviceIPAddress)
        {
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            return markerlib_CloseRemoteAPIConnection(deviceIPAddress);
        }

        //========================================================================
        // RemoteAPIConnected

        [DllImport(dllName, EntryPoint = "RemoteAPIConnected", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool markerlib_RemoteAPIConnected([MarshalAs(UnmanagedType.LPWStr)] string ADeviceIPAddress);

        /// <summary>
        /// Before initialization this reports false, the same answer as for an address with no open
        /// connection, so callers cannot tell the two cases apart from the result.
        /// </summary>
        internal static bool RemoteAPIConnected(string deviceIPAddress)
        {
            if (!connected)
                return false;

            return markerlib_RemoteAPIConnected(deviceIPAddress);
        }

        //========================================================================
        // RemoteAPISendLine

        [DllImport(dllName, EntryPoint = "RemoteAPISendLine", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_RemoteAPISendLine([MarshalAs(UnmanagedType.LPWStr)] string ADeviceIPAddress, [MarshalAs(UnmanagedType.LPStr)] string ASendString, [MarshalAs(UnmanagedType.LPStr)] StringBuilder AResponseString, [MarshalAs(UnmanagedType.I1)] bool AWaitForResponse, [MarshalAs(UnmanagedType.I4)] int AReadTimeout );

        /// <summary>
        /// The strings sent and received here are marshalled as narrow LPStr while the IP address
        /// is wide, so non-ANSI characters in sendString do not survive. responseString needs
        /// enough capacity up front because no length is passed to the native side.
        /// </summary>
        internal static LECResponse RemoteAPISendLine(string deviceIPAddress, string sendString, StringBuilder responseString, bool waitForResponse, int readTimeout)
        {
            // Before initialization responseString is not touched, so any text it held stays.
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            // readTimeout and waitForResponse pass through unchanged; the wrapper applies no
            // default and no limit.
            return markerlib_RemoteAPISendLine( deviceIPAddress, sendString, responseString, waitForResponse, readTimeout );
        }

        //========================================================================
        // NewFontRecord

        [DllImport(dllName, EntryPoint = "NewFontRecord", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_NewFontRecord([MarshalAs(UnmanagedType.LPWStr)] string AFileName);

        /// <summary>
        /// Returns only a response code; unlike NewConfigRecord no reference or display name comes
        /// back, and DeleteFontRecord later takes a font name rather than this file name.
        /// </summary>
        internal static LECResponse NewFontRecord(string fileName)
        {
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            return markerlib_NewFontRecord(fileName);
        }

        //========================================================================
        // DeleteFontRecord

        [DllImport(dllName, EntryPoint = "DeleteFontRecord", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_DeleteFontRecord([MarshalAs(UnmanagedType.LPWStr)] string AFontName);

        /// <summary>
        /// The record is chosen by name, so the string must match the name the native side holds,
        /// not the file name given to NewFontRecord.
        /// </summary>
        internal static LECResponse DeleteFontRecord(string fontName)
        {
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            return markerlib_DeleteFontRecord(fontName);
        }

        //========================================================================
        // GetFontRecordProps

        [DllImport(dllName, EntryPoint = "GetFontRecordProps", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_GetFontRecordProps([MarshalAs(UnmanagedType.I4)] int ARecordIndex, [MarshalAs(UnmanagedType.I4)] ref int ARecordCount, byte[] ABytes, [MarshalAs(UnmanagedType.I4)] ref int AByteSize);

        /// <summary>
        /// recordCount is passed by ref to both calls, so it holds the count reported by the second
        /// call, or by the first call when the size is 0 or that call fails.
        /// </summary>
        internal static LECResponse GetFontRecordProps(int recordIndex, ref int recordCount, ref byte[] bytes)
        {
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            // byteCount starts at 0 so the first call reports the size of the record at
            // recordIndex without copying data.
            int byteCount = 0;
            bytes = null;
            // recordIndex is sent by value on both calls, so both refer to the same record; only
            // recordCount and byteCount come back changed.
            LECResponse response = markerlib_GetFontRecordProps(recordIndex, ref recordCount, null, ref byteCount);
            if (response != LECResponse.SUCCESS)
                return response;
            if (byteCount == 0)
                return LECResponse.SUCCESS;

            // The second call fills an array of exactly the first-call size, and its result code
            // is returned as is.
            bytes = new byte[byteCount];
            return markerlib_GetFontRecordProps(recordIndex, ref recordCount, bytes, ref byteCount);
        }

        //========================================================================
        // GetFontRecordPropsByName

        [DllImport(dllName, EntryPoint = "GetFontRecordPropsByName", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_GetFontRecordPropsByName([MarshalAs(UnmanagedType.LPWStr)] string AFontName, byte[] ABytes, [MarshalAs(UnmanagedType.I4)] ref int AByteSize);

        /// <summary>
        /// The parameter is named fileName but it is passed as the native font-name argument, so
        /// callers pass the font name here.
        /// </summary>
        internal static LECResponse GetFontRecordPropsByName(string fileName, ref byte[] bytes)
        {
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            int byteCount = 0;
            bytes = null;
            // Same size-then-fill pattern as the index-based getter, but with no count output.
            LECResponse response = markerlib_GetFontRecordPropsByName(fileName, null, ref byteCount);
            if (response != LECResponse.SUCCESS)
                return response;
            if (byteCount == 0)
                return LECResponse.SUCCESS;

            bytes = new byte[byteCount];
            return markerlib_GetFontRecordPropsByName(fileName, bytes, ref byteCount);
        }

        //========================================================================
        // EnumerateFontRecords

        [DllImport(dllName, EntryPoint = "EnumerateFontRecords", SetLastError = true)]
        private static extern void markerlib_EnumerateFontRecords();

        /// <summary>
        /// Returns nothing; before initialization the call is skipped with no signal to the caller.
        /// </summary>
        internal static void EnumerateFontRecords()
        {
            if (!connected)
                return;

            markerlib_EnumerateFontRecords();
        }

        //========================================================================
        // GetConfigRecordCount

        [DllImport(dllName, EntryPoint = "GetConfigRecordCount", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_GetConfigRecordCount([MarshalAs(UnmanagedType.I4)] ConfigurationFileType AType, [MarshalAs(UnmanagedType.I4)] ref int ARecordCount);

        /// <summary>
        /// recordCount is passed by reference; before initialization it keeps the caller's value
        /// while the result says not initialized.
        /// </summary>
        internal static LECResponse GetConfigRecordCount(ConfigurationFileType type, ref int recordCount)
        {
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            return markerlib_GetConfigRecordCount(type, ref recordCount);
        }

        //========================================================================
        // NewConfigRecord

        [DllImport(dllName, EntryPoint = "NewConfigRecord", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_NewConfigRecord([MarshalAs(UnmanagedType.I4)] ConfigurationFileType AType, [MarshalAs(UnmanagedType.LPWStr)] string AFileName, [MarshalAs(UnmanagedType.I8)] ref UInt64 ARecordRef, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder ANewDisplayName);

        /// <summary>
        /// newDisplayName receives a wide string from the native side with no length given, so it
        /// needs enough capacity before the call.
        /// </summary>
        internal static LECResponse NewConfigRecord(ConfigurationFileType type, string fileName, ref UInt64 recordRef, StringBuilder newDisplayName)
        {
            // recordRef is written back as the 64-bit value of the same type that the later config
            // calls take as their record reference.
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            return markerlib_NewConfigRecord(type, fileName, ref recordRef, newDisplayName);
        }

        //========================================================================
        // CloneConfigRecord

        [DllImport(dllName, EntryPoint = "CloneConfigRecord", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_CloneConfigRecord([MarshalAs(UnmanagedType.I4)] ConfigurationFileType AType, [MarshalAs(UnmanagedType.I8)] UInt64 ARecordRefToClone, [MarshalAs(UnmanagedType.I8)] ref UInt64 ARecordRef, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder ANewDisplayName);

        /// <summary>
        /// The source record is passed by value and the new one comes back by reference;
        /// newDisplayName, like NewConfigRecord's, needs enough capacity before the call.
        /// </summary>
        internal static LECResponse CloneConfigRecord(ConfigurationFileType type, UInt64 recordRefToClone, ref UInt64 recordRef, StringBuilder newDisplayName)
        {
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            return markerlib_CloneConfigRecord(type, recordRefToClone, ref recordRef, newDisplayName);
        }

        //========================================================================
        // SaveConfigRecordToFile

        [DllImport(dllName, EntryPoint = "SaveConfigRecordToFile", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_SaveConfigRecordToFile([MarshalAs(UnmanagedType.I4)] ConfigurationFileType AType, [MarshalAs(UnmanagedType.I8)] UInt64 ARecordRef, [MarshalAs(UnmanagedType.LPWStr)] string AFileName);

        /// <summary>
        /// The record is chosen by type and reference together, so a reference is passed along with
        /// the type it was created under.
        /// </summary>
        internal static LECResponse SaveConfigRecordToFile(ConfigurationFileType type, UInt64 recordRef, string fileName)
        {
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            return markerlib_SaveConfigRecordToFile(type, recordRef, fileName);
        }

        //========================================================================
        // DeleteConfigRecord

        [DllImport(dllName, EntryPoint = "DeleteConfigRecord", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_DeleteConfigRecord([MarshalAs(UnmanagedType.I4)] ConfigurationFileType AType, [MarshalAs(UnmanagedType.I8)] UInt64 ARecordRef);

        /// <summary>
        /// After a successful delete the reference is passed to the native side unchecked, so this
        /// wrapper keeps no record of which references are still valid.
        /// </summary>
        internal static LECResponse DeleteConfigRecord(ConfigurationFileType type, UInt64 recordRef)
        {
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            return markerlib_DeleteConfigRecord(type, recordRef);
        }

        //========================================================================
        // SetConfigRecordProps

        [DllImport(dllName, EntryPoint = "SetConfigRecordProps", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_SetConfigRecordProps([MarshalAs(UnmanagedType.I4)] ConfigurationFileType AType, [MarshalAs(UnmanagedType.I8)] UInt64 ARecordRef, byte[] ABytes, [MarshalAs(UnmanagedType.I4)] int AByteSize);

        /// <summary>
        /// bytes must not be null; Length is read unguarded.
        /// </summary>
        internal static LECResponse SetConfigRecordProps(ConfigurationFileType type, UInt64 recordRef, byte[] bytes)
        {
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            // The whole array is sent, and its Length is the size; an empty array sends a size of
            // 0.
            return markerlib_SetConfigRecordProps(type, recordRef, bytes, bytes.Length);
        }

        //========================================================================
        // GetConfigRecordProps

        [DllImport(dllName, EntryPoint = "GetConfigRecordProps", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_GetConfigRecordProps([MarshalAs(UnmanagedType.I4)] ConfigurationFileType AType, [MarshalAs(UnmanagedType.I4)] int ARecordIndex, [MarshalAs(UnmanagedType.I8)] ref UInt64 ARecordRef, byte[] ABytes, [MarshalAs(UnmanagedType.I4)] ref int AByteSize);

        /// <summary>
        /// recordRef is passed by ref to both calls, so the value from the first call becomes the
        /// input to the second.
        /// </summary>
        internal static LECResponse GetConfigRecordProps(ConfigurationFileType type, int recordIndex, ref UInt64 recordRef, ref byte[] bytes)
        {
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            // Two-call pattern; byteCount starts at 0 so the first call only sizes the record.
            int byteCount = 0;
            bytes = null;
            LECResponse response = markerlib_GetConfigRecordProps(type, recordIndex, ref recordRef, null, ref byteCount);
            if (response != LECResponse.SUCCESS)
                return response;
            // A size of 0 stops after one call with bytes null, while recordRef may already have
            // been updated by that call.
            if (byteCount == 0)
                return LECResponse.SUCCESS;

            bytes = new byte[byteCount];
            return markerlib_GetConfigRecordProps(type, recordIndex, ref recordRef, bytes, ref byteCount);
        }

        //========================================================================
        // GetPCIeConfigRecordProps

        [DllImport(dllName, EntryPoint = "GetPCIeConfigRecordProps", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_GetPCIeConfigRecordProps([MarshalAs(UnmanagedType.LPWStr)] string ASerialNumber, [MarshalAs(UnmanagedType.I8)] ref UInt64 ARecordRef, byte[] ABytes, [MarshalAs(UnmanagedType.I4)] ref int AByteSize);

        /// <summary>
        /// The record is chosen by serial number rather than by type and index; recordRef is in/out
        /// on both calls as in the general getter.
        /// </summary>
        internal static LECResponse GetPCIeConfigRecordProps(string serialNumber, ref UInt64 recordRef, ref byte[] bytes)
        {
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            int byteCount = 0;
            bytes = null;
            // Size query with a null buffer; a non-SUCCESS result returns with bytes still null.
            LECResponse response = markerlib_GetPCIeConfigRecordProps(serialNumber, ref recordRef, null, ref byteCount);
            if (response != LECResponse.SUCCESS)
                return response;
            if (byteCount == 0)
                return LECResponse.SUCCESS;

            // Allocates exactly the reported size before the filling call.
            bytes = new byte[byteCount];
            return markerlib_GetPCIeConfigRecordProps(serialNumber, ref recordRef, bytes, ref byteCount);
        }

        //========================================================================
        // SetActiveConfigRecord

        [DllImport(dllName, EntryPoint = "SetActiveConfigRecord", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_SetActiveConfigRecord([MarshalAs(UnmanagedType.LPWStr)] string ADeviceID, [MarshalAs(UnmanagedType.I4)] ConfigurationFileType AType, [MarshalAs(UnmanagedType.I8)] UInt64 ARecordRef);

        /// <summary>
        /// Binds a record to one device by its ID, while SetDefaultConfigRecord takes no device ID.
        /// </summary>
        internal static LECResponse SetActiveConfigRecord(string deviceID, ConfigurationFileType type, UInt64 recordRef)
        {
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            return markerlib_SetActiveConfigRecord(deviceID, type, recordRef);
        }

        //========================================================================
        // GetActiveConfigRecordRef

        [DllImport(dllName, EntryPoint = "GetActiveConfigRecordRef", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_GetActiveConfigRecordRef([MarshalAs(UnmanagedType.I4)] ConfigurationFileType AType, [MarshalAs(UnmanagedType.I8)] ref UInt64 ARecordRef);

        /// <summary>
        /// Takes no device ID, so the record it reports is chosen by type alone.
        /// </summary>
        internal static LECResponse GetActiveConfigRecordRef(ConfigurationFileType type, ref UInt64 recordRef)
        {
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            return markerlib_GetActiveConfigRecordRef(type, ref recordRef);
        }

        //========================================================================
        // SetDefaultConfigRecord

        [DllImport(dllName, EntryPoint = "SetDefaultConfigRecord", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_SetDefaultConfigRecord([MarshalAs(UnmanagedType.I4)] ConfigurationFileType AType, [MarshalAs(UnmanagedType.I8)] UInt64 ARecordRef);

        /// <summary>
        /// Same type and reference pair as SetActiveConfigRecord but with no device ID.
        /// </summary>
        internal static LECResponse SetDefaultConfigRecord(ConfigurationFileType type, UInt64 recordRef)
        {
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            return markerlib_SetDefaultConfigRecord(type, recordRef);
        }

        //========================================================================
        // NewJob

        [DllImport(dllName, EntryPoint = "NewJob", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_NewJob([MarshalAs(UnmanagedType.LPWStr)] string AJobName, [MarshalAs(UnmanagedType.I8)] ref UInt64 AJobRef);

        /// <summary>
        /// jobRef comes back by reference and is the 64-bit handle every later job and object call
        /// takes.
        /// </summary>
        internal static LECResponse NewJob(string jobName, ref UInt64 jobRef)
        {
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            return markerlib_NewJob(jobName, ref jobRef);
        }

        //========================================================================
        // LoadJobFromFile

        [DllImport(dllName, EntryPoint = "LoadJobFromFile", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_LoadJobFromFile([MarshalAs(UnmanagedType.LPWStr)] string AFileName, [MarshalAs(UnmanagedType.I8)] ref UInt64 AJobRef);

        /// <summary>
        /// Like NewJob, the reference is written back into jobRef; before initialization jobRef
        /// keeps the caller's value.
        /// </summary>
        internal static LECResponse LoadJobFromFile(string fileName, ref UInt64 jobRef)
        {
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            return markerlib_LoadJobFromFile(fileName, ref jobRef);
        }

        //========================================================================
        // SaveJobToFile

        [DllImport(dllName, EntryPoint = "SaveJobToFile", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_SaveJobToFile([MarshalAs(UnmanagedType.I8)] UInt64 AJobRef, [MarshalAs(UnmanagedType.LPWStr)] string AFileName, [MarshalAs(UnmanagedType.I4)] LECFolderLocation ADestination);

        /// <summary>
        /// The destination uses the same folder enum as GetPath, so the two agree on which folder a
        /// location value means.
        /// </summary>
        internal static LECResponse SaveJobToFile(UInt64 jobRef, string fileName, LECFolderLocation fileDestination)
        {
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            return markerlib_SaveJobToFile(jobRef, fileName, fileDestination);
        }

        //========================================================================
        // CloseJob

        [DllImport(dllName, EntryPoint = "CloseJob", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_CloseJob([MarshalAs(UnmanagedType.I8)] UInt64 AJobRef);

        /// <summary>
        /// After this call the same jobRef is still passed to the native side unchecked if used
        /// again; the wrapper keeps no job table of its own.
        /// </summary>
        internal static LECResponse CloseJob(UInt64 jobRef)
        {
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            return markerlib_CloseJob(jobRef);
        }

        //========================================================================
        // SetJobProps

        [DllImport(dllName, EntryPoint = "SetJobProps", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_SetJobProps([MarshalAs(UnmanagedType.I8)] UInt64 AJobRef, byte[] APropertyBytes, [MarshalAs(UnmanagedType.I4)] int AByteSize, [MarshalAs(UnmanagedType.I4)] UndoRedoState AAction, [MarshalAs(UnmanagedType.I1)] bool AInvalidateObjects);

        /// <summary>
        /// A null property array is passed on with a length of 0 instead of throwing.
        /// </summary>
        internal static LECResponse SetJobProps(UInt64 jobRef, byte[] propertyBytes, UndoRedoState action, bool invalidateObjects)
        {
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            // Starting at 0 makes a null array and an empty array both send a size of 0, differing
            // only in whether the pointer is null.
            int propByteCount = 0;
            if (propertyBytes != null)
                propByteCount = propertyBytes.Length;

            // action goes as a 32-bit enum and invalidateObjects as a single byte, each unchanged
            // by the wrapper.
            return markerlib_SetJobProps(jobRef, propertyBytes, propByteCount, action, invalidateObjects);
        }

        //========================================================================
        // GetJobProps

        [DllImport(dllName, EntryPoint = "GetJobProps", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_GetJobProps([MarshalAs(UnmanagedType.I8)] UInt64 AJobRef, byte[] APropertyBytes, [MarshalAs(UnmanagedType.I4)] ref int AByteSize);

        /// <summary>
        /// Unlike the other getters there is no zero-size shortcut, so a reported size of 0 gives
        /// an empty array and a second native call rather than null.
        /// </summary>
        internal static LECResponse GetJobProps(UInt64 jobRef, ref byte[] propertyBytes)
        {
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            int propByteCount = 0;
            propertyBytes = null;
            // Size query; a failure returns with propertyBytes already null.
            LECResponse response = markerlib_GetJobProps(jobRef, null, ref propByteCount);
            if (response != LECResponse.SUCCESS)
                return response;

            // A reported size of 0 gives a valid zero-length array, which is passed on the second
            // call.
            propertyBytes = new byte[propByteCount];
            return markerlib_GetJobProps(jobRef, propertyBytes, ref propByteCount);
        }

        //========================================================================
        // GetObjectCount

        [DllImport(dllName, EntryPoint = "GetObjectCount", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_GetObjectCount([MarshalAs(UnmanagedType.I8)] UInt64 AJobRef, [MarshalAs(UnmanagedType.I4)] ref int AObjCount);

        /// <summary>
        /// objCount is only an output of the native call; before initialization it keeps the
        /// caller's value.
        /// </summary>
        internal static LECResponse GetObjectCount(UInt64 jobRef, ref int objCount)
        {
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            return markerlib_GetObjectCount(jobRef, ref objCount);
        }

        //========================================================================
        // Undo

        [DllImport(dllName, EntryPoint = "Undo", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_Undo([MarshalAs(UnmanagedType.I8)] UInt64 AJobRef);

        /// <summary>
        /// Scoped to one job by jobRef, so undo history is addressed per job reference.
        /// </summary>
        internal static LECResponse Undo(UInt64 jobRef)
        {
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            return markerlib_Undo(jobRef);
        }

        //========================================================================
        // Redo

        [DllImport(dllName, EntryPoint = "Redo", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_Redo([MarshalAs(UnmanagedType.I8)] UInt64 AJobRef);

        /// <summary>
        /// Takes the same job reference as Undo.
        /// </summary>
        internal static LECResponse Redo(UInt64 jobRef)
        {
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            return markerlib_Redo(jobRef);
        }

        //========================================================================
        // AddLECObject

        [DllImport(dllName, EntryPoint = "AddLECObject", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_AddLECObject([MarshalAs(UnmanagedType.I8)] UInt64 AJobRef, [MarshalAs(UnmanagedType.I4)] NativeObjID AObjID, byte[] AVectorBytes, [MarshalAs(UnmanagedType.I4)] int AByteSize, [MarshalAs(UnmanagedType.I8)] ref UInt64 AObjRef, [MarshalAs(UnmanagedType.I4)] ref int AObjIndex);

        /// <summary>
        /// A null vector array is passed with a length of 0.
        /// </summary>
        internal static LECResponse AddLECObject(UInt64 jobRef, NativeObjID objID, byte[] vectorBytes, ref UInt64 objRef, ref int objIndex)
        {
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            // Counting from 0 means a null vector array sends size 0 with a null pointer.
            int vectByteCount = 0;
            if (vectorBytes != null)
                vectByteCount = vectorBytes.Length;

            // objRef and objIndex come back by reference, giving both the handle and the position
            // of the new object in the job.
            return markerlib_AddLECObject(jobRef, objID, vectorBytes, vectByteCount, ref objRef, ref objIndex);
        }

        //========================================================================
        // AddLECBitmapObject

        [DllImport(dllName, EntryPoint = "AddLECBitmapObject", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_AddLECBitmapObject([MarshalAs(UnmanagedType.I8)] UInt64 AJobRef, byte[] APixelBytes, [MarshalAs(UnmanagedType.I4)] int AByteSize, byte[] AFrameBytes, [MarshalAs(UnmanagedType.I4)] int AFrameSize, [MarshalAs(UnmanagedType.I4)] int AHeight, [MarshalAs(UnmanagedType.I4)] int AWidth, [MarshalAs(UnmanagedType.I4)] int AStride, [MarshalAs(UnmanagedType.I4)] int AOriginalXDpi, [MarshalAs(UnmanagedType.I4)] int AOriginalYDpi, [MarshalAs(UnmanagedType.I8)] ref UInt64 AObjRef, [MarshalAs(UnmanagedType.I4)] ref int AObjIndex);

        /// <summary>
        /// Null pixel or frame arrays each become a length of 0. The height, width, stride and DPI
        /// values go through unchecked.
        /// </summary>
        internal static LECResponse AddLECBitmapObject(UInt64 jobRef, byte[] pixelBytes, byte[] frameBytes, int height, int width, int stride, int originalXDpi, int originalYDpi, ref UInt64 objRef, ref int objIndex)
        {
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            // The two counts are worked out independently, so a null frame array with a 4096-byte
            // pixel array sends 4096 and 0.
            int pixelByteCount = 0, frameByteCount = 0;
            if (pixelBytes != null)
                pixelByteCount = pixelBytes.Length;

            if (frameBytes != null)
                frameByteCount = frameBytes.Length;

            // Every argument keeps its position from the declaration; height comes before width
            // here, so callers pass them in that order.
            return markerlib_AddLECBitmapObject(jobRef, pixelBytes, pixelByteCount, frameBytes, frameByteCount, height, width, stride, originalXDpi, originalYDpi, ref objRef, ref objIndex);
        }

        //========================================================================
        // DeleteLECObject

        [DllImport(dllName, EntryPoint = "DeleteLECObject", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_DeleteLECObject([MarshalAs(UnmanagedType.I8)] UInt64 AJobRef, [MarshalAs(UnmanagedType.I8)] UInt64 AObjRef);

        /// <summary>
        /// The object is named by reference, not by index; use GetLECObjectIndex to find its
        /// position.
        /// </summary>
        internal static LECResponse DeleteLECObject(UInt64 jobRef, UInt64 objRef)
        {
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            return markerlib_DeleteLECObject(jobRef, objRef);
        }

        //========================================================================
        // TransformLECObject

        [DllImport(dllName, EntryPoint = "TransformLECObject", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_TransformLECObject([MarshalAs(UnmanagedType.I8)] UInt64 AJobRef, [MarshalAs(UnmanagedType.I8)] UInt64 AObjRef, byte[] AMatrixBytes, [MarshalAs(UnmanagedType.I4)] int AByteSize, [MarshalAs(UnmanagedType.I4)] TransformMode AMode);

        /// <summary>
        /// matrixBytes must not be null; Length is read unguarded.
        /// </summary>
        internal static LECResponse TransformLECObject(UInt64 jobRef, UInt64 objRef, byte[] matrixBytes, TransformMode mode)
        {
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            // The matrix goes through as raw bytes with its length, and mode chooses how the
            // native side applies it.
            return markerlib_TransformLECObject(jobRef, objRef, matrixBytes, matrixBytes.Length, mode);
        }

        //========================================================================
        // SetLECObjectIndex

        [DllImport(dllName, EntryPoint = "SetLECObjectIndex", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_SetLECObjectIndex([MarshalAs(UnmanagedType.I8)] UInt64 AJobRef, [MarshalAs(UnmanagedType.I8)] UInt64 AObjRef, [MarshalAs(UnmanagedType.I4)] int AObjIndex);

        /// <summary>
        /// Moves an object, named by reference, to a new index; objectIndex goes through with no
        /// range check.
        /// </summary>
        internal static LECResponse SetLECObjectIndex(UInt64 jobRef, UInt64 objRef, int objectIndex)
        {
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            return markerlib_SetLECObjectIndex(jobRef, objRef, objectIndex);
        }

        //========================================================================
        // GetLECObjectIndex

        [DllImport(dllName, EntryPoint = "GetLECObjectIndex", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_GetLECObjectIndex([MarshalAs(UnmanagedType.I8)] UInt64 AJobRef, [MarshalAs(UnmanagedType.I8)] UInt64 AObjRef, [MarshalAs(UnmanagedType.I4)] ref int AObjIndex);

        /// <summary>
        /// The inverse of SetLECObjectIndex; objectIndex is only written by the native side.
        /// </summary>
        internal static LECResponse GetLECObjectIndex(UInt64 jobRef, UInt64 objRef, ref int objectIndex)
        {
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            return markerlib_GetLECObjectIndex(jobRef, objRef, ref objectIndex);
        }

        //========================================================================
        // SetLECObjectProps

        [DllImport(dllName, EntryPoint = "SetLECObjectProps", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_SetLECObjectProps([MarshalAs(UnmanagedType.I8)] UInt64 AJobRef, [MarshalAs(UnmanagedType.I8)] UInt64 AObjRef, byte[] APropertyBytes, [MarshalAs(UnmanagedType.I4)] int AByteSize, [MarshalAs(UnmanagedType.I4)] ObjInvalidFlags AInvalidFlags);

        /// <summary>
        /// propertyBytes must not be null; Length is read unguarded.
        /// </summary>
        internal static LECResponse SetLECObjectProps(UInt64 jobRef, UInt64 objRef, byte[] propertyBytes, ObjInvalidFlags flags)
        {
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            // flags goes as a 32-bit value with the property bytes; the wrapper does not check it
            // against the bytes sent.
            return markerlib_SetLECObjectProps(jobRef, objRef, propertyBytes, propertyBytes.Length, flags);
        }

        //========================================================================
        // GetLECObjectProps

        [DllImport(dllName, EntryPoint = "GetLECObjectProps", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_GetLECObjectProps([MarshalAs(UnmanagedType.I8)] UInt64 AJobRef, [MarshalAs(UnmanagedType.I4)] int AObjIndex, [MarshalAs(UnmanagedType.I8)] ref UInt64 AObjRef, [MarshalAs(UnmanagedType.I4)] ref NativeObjID AObjID, byte[] APropertyBytes, [MarshalAs(UnmanagedType.I4)] ref int AByteSize);

        /// <summary>
        /// There is no zero-size shortcut here, so a size of 0 gives an empty array. objRef and
        /// objID are filled by the first call and passed back in on the second.
        /// </summary>
        internal static LECResponse GetLECObjectProps(UInt64 jobRef, int objIndex, ref UInt64 objRef, ref NativeObjID objID, ref byte[] propertyBytes)
        {
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            // byteCount starts at 0 so the first call only reports the size for the object at
            // objIndex.
            int byteCount = 0;
            propertyBytes = null;
            LECResponse response = markerlib_GetLECObjectProps(jobRef, objIndex, ref objRef, ref objID, null, ref byteCount);
            if (response != LECResponse.SUCCESS)
                return response;

            // Allocated at the first-call size, even when that is zero.
            propertyBytes = new byte[byteCount];
            return markerlib_GetLECObjectProps(jobRef, objIndex, ref objRef, ref objID, propertyBytes, ref byteCount);
        }

        //========================================================================
        // SetLECObjectSelected

        [DllImport(dllName, EntryPoint = "SetLECObjectSelected", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_SetLECObjectSelected([MarshalAs(UnmanagedType.I8)] UInt64 AJobRef, [MarshalAs(UnmanagedType.I8)] UInt64 AObjRef, [MarshalAs(UnmanagedType.I1)] bool ASelected);

        /// <summary>
        /// selected is sent as one byte; the result comes only through the response code.
        /// </summary>
        internal static LECResponse SetLECObjectSelected(UInt64 jobRef, UInt64 objRef, bool selected)
        {
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            return markerlib_SetLECObjectSelected(jobRef, objRef, selected);
        }

        //========================================================================
        // SetLECObjectVectors

        [DllImport(dllName, EntryPoint = "SetLECObjectVectors", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_SetLECObjectVectors([MarshalAs(UnmanagedType.I8)] UInt64 AJobRef, [MarshalAs(UnmanagedType.I8)] UInt64 AObjRef, [MarshalAs(UnmanagedType.I4)] VectorlistType AListType, byte[] AVectorListBytes, [MarshalAs(UnmanagedType.I4)] int AByteSize);

        /// <summary>
        /// vectorListBytes must not be null; Length is read unguarded.
        /// </summary>
        internal static LECResponse SetLECObjectVectors(UInt64 jobRef, UInt64 objRef, VectorlistType listType, byte[] vectorListBytes)
        {
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            // listType tells the native side how to read the bytes; the wrapper sends them whole
            // with their Length.
            return markerlib_SetLECObjectVectors(jobRef, objRef, listType, vectorListBytes, vectorListBytes.Length);
        }

        //========================================================================
        // GetLECObjectVectors

        [DllImport(dllName, EntryPoint = "GetLECObjectVectors", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_GetLECObjectVectors([MarshalAs(UnmanagedType.I8)] UInt64 AJobRef, [MarshalAs(UnmanagedType.I8)] UInt64 AObjRef, [MarshalAs(UnmanagedType.I4)] VectorlistType AListType, byte[] AListBytes, [MarshalAs(UnmanagedType.I4)] ref int AListByteSize, byte[] ADisplayListBytes, [MarshalAs(UnmanagedType.I4)] ref int ADisplayListByteSize);

        /// <summary>
        /// Fills two buffers at once. When only one reported size is non-zero the other comes back
        /// as an empty array, not null; both stay null only when both sizes are 0.
        /// </summary>
        internal static LECResponse GetLECObjectVectors(UInt64 jobRef, UInt64 objRef, VectorlistType listType, ref byte[] listBytes, ref byte[] displayListBytes)
        {
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            // Each list has its own size counter, both starting at 0 for the size query.
            int vectorListByteCount = 0;
            listBytes = null;
            int displayVectorListByteCount = 0;
            displayListBytes = null;
            // Both null buffers go in one call, so a single query reports both sizes.
            LECResponse response = markerlib_GetLECObjectVectors(jobRef, objRef, listType, null, ref vectorListByteCount, null, ref displayVectorListByteCount);
            if (response != LECResponse.SUCCESS)
                return response;
            if (vectorListByteCount == 0 && displayVectorListByteCount == 0)
                return LECResponse.SUCCESS;

            // A very large reported size can fail to allocate, so the OutOfMemoryException is
            // turned into a response code instead of being thrown to the caller.
            try
            {
                // The two allocations are separate, so if the second one throws, listBytes keeps
                // its new array while the result is the insufficient-memory code.
                listBytes = new byte[vectorListByteCount];
                displayListBytes = new byte[displayVectorListByteCount];
            }
            catch (Exception)
            { return LECResponse.mrklib_INSUFFICIENT_MEMORY; }

            // Both arrays are filled in one native call, and its result is returned unchanged.
            return markerlib_GetLECObjectVectors(jobRef, objRef, listType, listBytes, ref vectorListByteCount, displayListBytes, ref displayVectorListByteCount);
        }

        //========================================================================
        // GetLECObjectPixels

        [DllImport(dllName, EntryPoint = "GetLECObjectPixels", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_GetLECObjectPixels([MarshalAs(UnmanagedType.I8)] UInt64 AJobRef, [MarshalAs(UnmanagedType.I8)] UInt64 AObjRef, byte[] APixelBytes, [MarshalAs(UnmanagedType.I4)] ref int AWidth, [MarshalAs(UnmanagedType.I4)] ref int AHeight);

        /// <summary>
        /// The buffer size is taken as width * height, which assumes one byte per pixel. Large
        /// dimensions can overflow int, for example 50000 * 50000 is past Int32.MaxValue, and the
        /// array allocation then throws.
        /// </summary>
        internal static LECResponse GetLECObjectPixels(UInt64 jobRef, UInt64 objRef, ref byte[] pixelBytes, ref int width, ref int height)
        {
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            // Cleared after the initialization check, so only the paths that reach the native side
            // null the caller's array.
            pixelBytes = null;
            // width and height are in/out: the null-buffer call writes the object's dimensions
            // into them.
            LECResponse response = markerlib_GetLECObjectPixels(jobRef, objRef, null, ref width, ref height);
            if (response != LECResponse.SUCCESS)
                return response;
            // A zero width or height returns SUCCESS with pixelBytes left null.
            if (width == 0 || height == 0)
                return LECResponse.SUCCESS;

            // For example width 200 and height 100 allocate 20000 bytes.
            pixelBytes = new byte[width * height];
            // width and height are passed by reference again, so the caller ends up with the
            // values from this second call.
            return markerlib_GetLECObjectPixels(jobRef, objRef, pixelBytes, ref width, ref height);
        }

        //========================================================================
        // ApplyLECObjectFormatting

        [DllImport(dllName, EntryPoint = "ApplyLECObjectFormatting", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_ApplyLECObjectFormatting([MarshalAs(UnmanagedType.I8)] UInt64 AJobRef, [MarshalAs(UnmanagedType.I8)] UInt64 AObjRef);

        /// <summary>
        /// Takes only the job and object references; the result is reported only through the
        /// response code.
        /// </summary>
        internal static LECResponse ApplyLECObjectFormatting(UInt64 jobRef, UInt64 objRef)
        {
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            return markerlib_ApplyLECObjectFormatting(jobRef, objRef);
        }

        //========================================================================
        // ValidateLECBarcodeString

        [DllImport(dllName, EntryPoint = "ValidateLECBarcodeString", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_ValidateLECBarcodeString(byte[] AStringBytes, [MarshalAs(UnmanagedType.I4)] int ASize, [MarshalAs(UnmanagedType.I4)] BarcodeType ACodeType, [MarshalAs(UnmanagedType.I4)] QRCodeEncodeMode AQRCodeEncodeMode, [MarshalAs(UnmanagedType.I4)] Code39Type ACode39Type, [MarshalAs(UnmanagedType.I4)] Code128Subset ACode128Subset, [MarshalAs(UnmanagedType.I2)] ref UInt16 AIllegalChar );

        /// <summary>
        /// stringBytes must not be null. illegalChar is a 16-bit value filled in by the native
        /// side.
        /// </summary>
        internal static LECResponse ValidateLECBarcodeString(byte[] stringBytes, BarcodeType codeType, QRCodeEncodeMode qRCodeEncodeMode, Code39Type code39Type, Code128Subset code128Subset, ref UInt16 illegalChar)
        {
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            // All four encoding selectors are passed whatever codeType is; the wrapper does not
            // choose among them, and stringBytes.Length is the size.
            return markerlib_ValidateLECBarcodeString(stringBytes, stringBytes.Length, codeType, qRCodeEncodeMode, code39Type, code128Subset, ref illegalChar);
        }

        //========================================================================
        // UIExecutionArmed

        [DllImport(dllName, EntryPoint = "UIExecutionArmed", SetLastError = true)]
        private static extern void markerlib_UIExecutionArmed([MarshalAs(UnmanagedType.I8)] UInt64 AJobRef, [MarshalAs(UnmanagedType.I1)] bool AArmed );

        /// <summary>
        /// Returns nothing, so before initialization the arm or disarm request is skipped with no
        /// signal.
        /// </summary>
        internal static void UIExecutionArmed(UInt64 jobRef, bool armed)
        {
            if (!connected)
                return;

            markerlib_UIExecutionArmed(jobRef, armed);
        }


        //========================================================================
        // ExecuteLECObjects

        [DllImport(dllName, EntryPoint = "ExecuteObjects", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_ExecuteObjects([MarshalAs(UnmanagedType.LPWStr)] string ADeviceID, [MarshalAs(UnmanagedType.I8)] UInt64 AJobRef, UInt64[] AObjRefs, [MarshalAs(UnmanagedType.I4)] int AObjCount, [MarshalAs(UnmanagedType.I1)] bool AMaskWaitIO, [MarshalAs(UnmanagedType.I1)] bool ARepeatFlag);

        /// <summary>
        /// objRefs must not be null; its Length is passed as the object count. The native entry
        /// point is ExecuteObjects, not a name matching this wrapper.
        /// </summary>
        internal static LECResponse ExecuteLECObjects(string deviceID, UInt64 jobRef, UInt64[] objRefs, bool maskWaitIO, bool repeatFlag)
        {
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            // The reference array is marshalled as a pointer to its 64-bit elements, and an empty
            // array sends a count of 0.
            return markerlib_ExecuteObjects(deviceID, jobRef, objRefs, objRefs.Length, maskWaitIO, repeatFlag);
        }

        //========================================================================
        // ExecuteLECObjectPreview

        [DllImport(dllName, EntryPoint = "ExecutePreview", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_ExecutePreview([MarshalAs(UnmanagedType.LPWStr)] string ADeviceID, [MarshalAs(UnmanagedType.I4)] int AFieldSize, [MarshalAs(UnmanagedType.I8)] UInt64 AJobRef, [MarshalAs(UnmanagedType.I4)] int ASpeed, [MarshalAs(UnmanagedType.I4)] PreviewMode AMode, UInt64[] AObjRefs, [MarshalAs(UnmanagedType.I4)] int AObjCount);

        /// <summary>
        /// objRefs must not be null. The native entry point is ExecutePreview.
        /// </summary>
        internal static LECResponse ExecuteLECObjectPreview(string deviceID, int fieldSize, UInt64 jobRef, int speed, PreviewMode mode, UInt64[] objRefs)
        {
            // fieldSize and speed go through as 32-bit integers with no range check.
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            // The object count is taken from objRefs.Length, so the whole array is previewed.
            return markerlib_ExecutePreview(deviceID, fieldSize, jobRef, speed, mode, objRefs, objRefs.Length);
        }

        //========================================================================
        // TransformPreview

        [DllImport(dllName, EntryPoint = "TransformPreview", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_TransformPreview([MarshalAs(UnmanagedType.I4)] int ASpeed, [MarshalAs(UnmanagedType.I4)] PreviewMode AMode, byte[] AMatrixBytes, [MarshalAs(UnmanagedType.I4)] int AByteSize);

        /// <summary>
        /// matrixBytes must not be null; Length is read unguarded.
        /// </summary>
        internal static LECResponse TransformPreview(int speed, PreviewMode mode, byte[] matrixBytes)
        {
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            // speed and mode go through unchanged along with the raw matrix bytes.
            return markerlib_TransformPreview(speed, mode, matrixBytes, matrixBytes.Length);
        }

        //========================================================================
        // GetPreviewTransform

        [DllImport(dllName, EntryPoint = "GetPreviewTransform", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_GetPreviewTransform(byte[] ATransformBytes, [MarshalAs(UnmanagedType.I4)] ref int AByteSize);

        /// <summary>
        /// No zero-size shortcut here, so a reported size of 0 still allocates an empty array and
        /// makes a second native call.
        /// </summary>
        internal static LECResponse GetPreviewTransform(ref byte[] transformBytes)
        {
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            int byteCount = 0;
            transformBytes = null;
            // Size query with a null buffer; a failure returns with transformBytes null.
            LECResponse response = markerlib_GetPreviewTransform(null, ref byteCount);
            if (response != LECResponse.SUCCESS)
                return response;

            // A reported size of 0 allocates a zero-length array that is still sent on the second
            // call.
            transformBytes = new byte[byteCount];
            return markerlib_GetPreviewTransform(transformBytes, ref byteCount);
        }

        //========================================================================
        // GetCustomMotionControllerName

        [DllImport(dllName, EntryPoint = "GetCustomMotionControllerName", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_GetCustomMotionControllerName([MarshalAs(UnmanagedType.LPWStr)] StringBuilder AName);

        /// <summary>
        /// name is filled as a wide string with no length passed, so the caller sets its capacity
        /// beforehand.
        /// </summary>
        internal static LECResponse GetCustomMotionControllerName(StringBuilder name)
        {
            // Before initialization name keeps whatever text it held.
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;
                
            return markerlib_GetCustomMotionControllerName(name);
        }

        //========================================================================
        // ExecuteMotion

        [DllImport(dllName, EntryPoint = "ExecuteMotion", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern LECResponse markerlib_ExecuteMotion([MarshalAs(UnmanagedType.LPWStr)] string ADeviceID, [MarshalAs(UnmanagedType.LPWStr)] string AMotionDeviceName, [MarshalAs(UnmanagedType.I4)] MotorAxes ATargetAxis, byte[] ABytes, [MarshalAs(UnmanagedType.I4)] int AByteSize);

        /// <summary>
        /// bytes must not be null; Length is read unguarded.
        /// </summary>
        internal static LECResponse ExecuteMotion(string deviceID, string motionDeviceName, MotorAxes targetAxis, byte[] bytes)
        {
            if (!connected)
                return LECResponse.mrklib_NOT_INITIALIZED;

            // motionDeviceName and deviceID are separate wide strings; targetAxis is sent as a
            // 32-bit enum and the command bytes with their Length.
            return markerlib_ExecuteMotion(deviceID, motionDeviceName, targetAxis, bytes, bytes.Length);
        }
    }
}
