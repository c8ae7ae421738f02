using System.Diagnostics;
using System.Configuration;
using System.Drawing;
namespace CalriNo.WinLase.Properties
{
    /// <summary>
    /// Program options: how many files the recent-file menus (File > Recent Files) keep.
    /// The settings designer's generated file is not in the tree; written, like MainFormSettings, from the
    /// callers: one property per OptionsSettings.Default.&lt;Name&gt; the program reads or writes.
    /// </summary>
    internal sealed partial class OptionsSettings : System.Configuration.ApplicationSettingsBase
    {
        private static OptionsSettings defaultInstance = ((OptionsSettings)(System.Configuration.ApplicationSettingsBase.Synchronized(new OptionsSettings())));

        public static OptionsSettings Default {
            get { return defaultInstance; }
        }

        [DefaultSettingValue("4"), DebuggerNonUserCode(), UserScopedSetting()]
        public int MRUCount {
            get { return (int)this["MRUCount"]; }
            set { this["MRUCount"] = value; }
        }
    }
}
