// Replaces the WIBU CodeMeter .NET API (namespace CodeMeter; not served on NuGet), which MarkerLib.NET's licensemanager.cs and
// LicenseApiStuff.cs (CodeMeterAct) call to reach licence containers, activate and update CmActLicenses.
// Licence stand-in: there is no CodeMeter runtime and no licence container here, so every access fails (no handle),
// every control, context and update call fails, no box is listed, and the last error says no container was found.
// It makes no key and lets nothing pass. Only the members the callers use.
using System;

namespace CodeMeter
{
    /// <summary>Handle of an opened container entry. The stand-in never opens one.</summary>
    public sealed class HCMSysEntry
    {
        private HCMSysEntry()
        {
        }
    }

    public enum ErrorCodes
    {
        Success = 0,
        AlreadyExists,
        /// <summary>No CodeMeter runtime or licence container is present.</summary>
        NoLicenseContainer
    }

    public enum CmAccessOption
    {
        Local,
        CM_ACCESS_PRIORITY_LAN_THEN_USB
    }

    public class CmAccess
    {
        [Flags]
        public enum Option
        {
            None = 0,
            CM_ACCESS_LOCALONLY = 0x0001,
            CM_ACCESS_SERVICEPORT = 0x0002,
            CM_ACCESS_USENET = 0x0004,
            CmActLicense = 0x0008,
            Force = 0x0010,
            NoUserLimit = 0x0020
        }
    }

    /// <summary>What to open: access flags and, to pick one container, its box mask and serial number.</summary>
    public class CmAccess2
    {
        public CmAccess.Option Ctrl;
        public ushort BoxMask;
        public uint SerialNumber;
    }

    public enum CmActLicenseControlOption
    {
        Initialize,
        CM_ACT_LICENSE_CONTROL_MODIFY,
        CM_ACT_LICENSE_CONTROL_SET_ZOMBIE,
        CM_ACT_LICENSE_CONTROL_GET_MACHINE_ID,
        CM_ACT_LICENSE_CONTROL_ADD_ACTIVATION_BY_CODE
    }

    public enum CmGetContextFileOption
    {
        CM_GET_CONTEXT_WITH_HISTORY
    }

    public enum CmExecuteRemoteUpdateOption
    {
        CM_ACT_OPTION_NONE
    }

    public enum CmGetBoxesOption
    {
        CM_GETBOXES_ALL
    }

    public enum CmGetInfoOption
    {
        CM_GE_ACT_INFO_ACTSTATUS
    }

    /// <summary>A container (box) found by CmGetBoxes.</summary>
    public class CmBoxInfo
    {
        public ushort BoxMask;
        public uint SerialNumber;
    }

    /// <summary>A firm code entry changed by a remote update: the container it went to.</summary>
    public class CmFas
    {
        public ushort Mask;
        public uint Serial;
    }

    /// <summary>Activation status of a CmActLicense container.</summary>
    public class CmActLicenseInfo
    {
        public uint FirmCode;
        public string ProductIdMajor;
        public int ProductIdMinor;
    }

    public class CmActActivation
    {
        public string InstallationId = "";
    }

    /// <summary>
    /// The CodeMeter calls. Each call records its outcome for CmGetLastErrorCode; with no container present every call
    /// fails with NoLicenseContainer.
    /// </summary>
    public class Api
    {
        private ErrorCodes lastError = ErrorCodes.Success;

        /// <summary>Opens a container entry; null when none can be reached.</summary>
        public HCMSysEntry CmAccess2(CmAccessOption option, CmAccess2 access)
        {
            HCMSysEntry entry = WibuCmNET.CmRuntime.Open(access.BoxMask, access.SerialNumber);
            lastError = entry == null ? ErrorCodes.NoLicenseContainer : ErrorCodes.Success;
            return entry;
        }

        public bool CmRelease(HCMSysEntry entry)
        {
            return Refuse();
        }

        public ErrorCodes CmGetLastErrorCode()
        {
            return lastError;
        }

        /// <summary>Initialises, modifies or activates a CmActLicense from the given bytes.</summary>
        public bool CmActLicenseControl(HCMSysEntry entry, CmActLicenseControlOption option, byte[] data)
        {
            return Refuse();
        }

        public bool CmActLicenseControl(HCMSysEntry entry, CmActLicenseControlOption option, int value)
        {
            return Refuse();
        }

        /// <summary>Reads activation data (such as the installation id) of the container.</summary>
        public bool CmActLicenseControl(HCMSysEntry entry, CmActLicenseControlOption option, CmActActivation request, out CmActActivation result)
        {
            result = request;
            return Refuse();
        }

        /// <summary>The remote context (the container's fingerprint for the activation server) of the given firm codes.</summary>
        public bool CmGetRemoteContextBuffer(HCMSysEntry entry, CmGetContextFileOption option, uint[] firmCodes, out string context)
        {
            context = "";
            return Refuse();
        }

        /// <summary>Writes a remote update from the activation server into the container.</summary>
        public bool CmExecuteRemoteUpdate(HCMSysEntry entry, CmExecuteRemoteUpdateOption option, string update, byte[] reserved, out CmFas[] changed)
        {
            changed = new CmFas[0];
            return Refuse();
        }

        /// <summary>The containers that can be reached: none.</summary>
        public CmBoxInfo[] CmGetBoxes(HCMSysEntry entry, CmGetBoxesOption option)
        {
            Refuse();
            return new CmBoxInfo[0];
        }

        /// <summary>Information about the container; null when there is none.</summary>
        public object CmGetInfo(HCMSysEntry entry, CmGetInfoOption option)
        {
            Refuse();
            return null;
        }

        private bool Refuse()
        {
            lastError = ErrorCodes.NoLicenseContainer;
            return false;
        }
    }
}

namespace WibuCmNET
{
    /// <summary>The local CodeMeter runtime service. None is installed where this stand-in runs.</summary>
    internal static class CmRuntime
    {
        /// <summary>Opens the container with the given box mask and serial (0, 0: any); there is none to open.</summary>
        internal static CodeMeter.HCMSysEntry Open(ushort boxMask, uint serialNumber)
        {
            return null;
        }
    }
}
