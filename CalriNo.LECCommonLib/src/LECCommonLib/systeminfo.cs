using System;
using Microsoft.Win32;

namespace CalriNo.LECCommonLib
{
    /// <summary>
    /// Facts about the operating system the program runs on, for ComputerInfo, LECLibrary, DbListView
    /// and the string editor. Every value is read from the running system (Environment, and on Windows the
    /// registry's CurrentVersion key); what a system does not report is left empty or Unknown.
    /// </summary>
    public static class systeminfo
    {
        private const string currentVersionKey = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion";

        public enum ProcessorArchitecture
        {
            Unknown,
            pa32Bits,
            pa64Bits
        }

        public enum SoftwareArchitecture
        {
            Unknown,
            sw32Bits,
            sw64Bits
        }

        /// <summary>
        /// Windows releases by their NT version (5.1 XP, 6.0 Vista, 6.1 7, 6.2 8, 6.3 8.1, 10.0 10).
        /// </summary>
        public enum OSMajorVersion
        {
            Unknown,
            XP,
            Vista,
            Win7,
            Win8,
            Win81,
            Win10
        }

        private static bool IsWindows
        {
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT; }
        }

        public static OSMajorVersion WindowsMajorVersion
        {
            get
            {
                if (!IsWindows)
                    return OSMajorVersion.Unknown;

                Version v = Environment.OSVersion.Version;
                if (v.Major == 5 && v.Minor >= 1)
                    return OSMajorVersion.XP;
                if (v.Major == 6)
                {
                    switch (v.Minor)
                    {
                        case 0: return OSMajorVersion.Vista;
                        case 1: return OSMajorVersion.Win7;
                        case 2: return OSMajorVersion.Win8;
                        case 3: return OSMajorVersion.Win81;
                    }
                }
                if (v.Major == 10)
                    return OSMajorVersion.Win10;
                return OSMajorVersion.Unknown;
            }
        }

        /// <summary>
        /// The product name Windows gives itself (e.g. "Windows 7 Professional"'s "Windows 7");
        /// elsewhere the platform's name.
        /// </summary>
        public static string OSName
        {
            get
            {
                if (IsWindows)
                {
                    string name = ReadCurrentVersion("ProductName");
                    if (name.Length > 0)
                        return name;
                    return "Windows";
                }
                return Environment.OSVersion.Platform.ToString();
            }
        }

        /// <summary>
        /// The Windows edition (the registry's EditionID, e.g. "Professional"); empty elsewhere.
        /// </summary>
        public static string Edition
        {
            get { return IsWindows ? ReadCurrentVersion("EditionID") : String.Empty; }
        }

        public static string ServicePack
        {
            get { return Environment.OSVersion.ServicePack; }
        }

        public static string WindowsVersionString
        {
            get { return Environment.OSVersion.Version.ToString(); }
        }

        /// <summary>
        /// A 32-bit process on a 64-bit Windows sees its own architecture in PROCESSOR_ARCHITECTURE
        /// and the machine's in PROCESSOR_ARCHITEW6432.
        /// </summary>
        public static ProcessorArchitecture ProcessorBits
        {
            get
            {
                string arch = Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432");
                if (String.IsNullOrEmpty(arch))
                    arch = Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE");
                if (String.IsNullOrEmpty(arch))
                    return Environment.Is64BitOperatingSystem ? ProcessorArchitecture.pa64Bits : ProcessorArchitecture.pa32Bits;
                if (arch.IndexOf("64", StringComparison.Ordinal) >= 0)
                    return ProcessorArchitecture.pa64Bits;
                if (arch.Equals("x86", StringComparison.OrdinalIgnoreCase))
                    return ProcessorArchitecture.pa32Bits;
                return ProcessorArchitecture.Unknown;
            }
        }

        public static SoftwareArchitecture OSBits
        {
            get { return Environment.Is64BitOperatingSystem ? SoftwareArchitecture.sw64Bits : SoftwareArchitecture.sw32Bits; }
        }

        public static string System32Directory
        {
            get { return Environment.SystemDirectory; }
        }

        private static string ReadCurrentVersion(string valueName)
        {
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(currentVersionKey))
                {
                    object value = key == null ? null : key.GetValue(valueName);
                    return value == null ? String.Empty : value.ToString();
                }
            }
            catch (Exception)
            {
                return String.Empty;
            }
        }
    }
}
