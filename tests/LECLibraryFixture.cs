using System;
using System.IO;
using System.Runtime.InteropServices;
using CalriNo.LECDefinitions;
using CalriNo.MarkerLib.NET;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// LECLibrary initialised once for every test class in the "LECLibrary" collection: the working
    /// directory is the test output (MarkerLibPInvoke.Initialize looks for mrklibPC.dll there) and the
    /// native stand-in keeps its folders under a temporary MRKLIB_DATA_DIR.
    /// </summary>
    public class LECLibraryFixture : IDisposable
    {
        public readonly string Output = Path.GetDirectoryName(new Uri(typeof(LECLibraryFixture).Assembly.CodeBase).LocalPath);
        public readonly string DataDir = Path.Combine(Path.GetTempPath(), "mrklib_" + Guid.NewGuid().ToString("N"));
        public readonly LECResponse InitializeResponse;
        public readonly string InitializeError = string.Empty;
        internal static readonly System.Collections.Generic.Dictionary<string, object> EngineCallbacks = new System.Collections.Generic.Dictionary<string, object>();

        [DllImport("libdl.so.2")]
        private static extern IntPtr dlopen(string file, int mode);

        public LECLibraryFixture()
        {
            // The runner shadow-copies MrkLibDN away from the native stand-ins beside it; loading them
            // from the build output first lets its mapped names resolve.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                foreach (string lib in new[] { "libwin32stub.so", "libatml3.so", "libmrklibPC.so" })
                    dlopen(Path.Combine(Output, lib), 2 | 0x100);
            }
            Directory.CreateDirectory(DataDir);
            Environment.SetEnvironmentVariable("MRKLIB_DATA_DIR", DataDir);
            Environment.CurrentDirectory = Output;

            string error = string.Empty;
            InitializeResponse = LECLibrary.Instance.InitializeLibrary(ref error);
            InitializeError = error;

            // The engine keeps the callbacks of the first InitializeLibrary; a later call (MainForm's
            // constructor in a test) makes new delegates, so the first ones are held here for the run.
            foreach (System.Reflection.FieldInfo field in typeof(LECLibrary).GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic))
                if (typeof(Delegate).IsAssignableFrom(field.FieldType) && field.GetValue(LECLibrary.Instance) != null)
                    EngineCallbacks[field.Name] = field.GetValue(LECLibrary.Instance);
        }

        public void Dispose()
        {
            LECLibrary.Instance.Dispose();
            try
            {
                Directory.Delete(DataDir, true);
            }
            catch (IOException)
            {
            }
        }
    }

    [CollectionDefinition("LECLibrary")]
    public class LECLibraryCollection : ICollectionFixture<LECLibraryFixture>
    {
    }
}
