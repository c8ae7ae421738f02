using System.Diagnostics;
using System.Configuration;
using System.Drawing;
namespace CalriNo.WinLase.Properties
{
    /// <summary>
    /// The program's general user settings: the folders and filter choices of the job, import and export
    /// dialogs, the mark and device-files dialogs' bounds, and the one-shot docking layout reset.
    /// The settings designer's generated file is not in the tree; written, like MainFormSettings, from the
    /// callers: one property per Settings.Default.&lt;Name&gt; the program reads or writes.
    /// </summary>
    internal sealed partial class Settings : System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// There is one shared instance, and Synchronized serializes access to it so it can be read
        /// from other threads.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        /// <summary>
        /// Changes stay in memory until Save is called on this instance.
        /// </summary>
        public static Settings Default {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Each indexer key must equal its property name, which is how ApplicationSettingsBase
        /// finds the setting. Renaming a property loses values already saved under the old name.
        /// User scope keeps one writable copy per user.
        /// </summary>
        [DefaultSettingValue("False"), DebuggerNonUserCode(), UserScopedSetting()]
        public bool ResetDockForms {
            get { return (bool)this["ResetDockForms"]; }
            set { this["ResetDockForms"] = value; }
        }

        [DefaultSettingValue(""), DebuggerNonUserCode(), UserScopedSetting()]
        public string LoadJobDir {
            get { return (string)this["LoadJobDir"]; }
            set { this["LoadJobDir"] = value; }
        }

        /// <summary>
        /// File dialog filter indexes start at 1, so the default selects the first filter.
        /// </summary>
        [DefaultSettingValue("1"), DebuggerNonUserCode(), UserScopedSetting()]
        public int LoadJobFilterIndex {
            get { return (int)this["LoadJobFilterIndex"]; }
            set { this["LoadJobFilterIndex"] = value; }
        }

        [DefaultSettingValue(""), DebuggerNonUserCode(), UserScopedSetting()]
        public string SaveJobDir {
            get { return (string)this["SaveJobDir"]; }
            set { this["SaveJobDir"] = value; }
        }

        [DefaultSettingValue("1"), DebuggerNonUserCode(), UserScopedSetting()]
        public int SaveJobFilterIndex {
            get { return (int)this["SaveJobFilterIndex"]; }
            set { this["SaveJobFilterIndex"] = value; }
        }

        [DefaultSettingValue(""), DebuggerNonUserCode(), UserScopedSetting()]
        public string ImportDir {
            get { return (string)this["ImportDir"]; }
            set { this["ImportDir"] = value; }
        }

        [DefaultSettingValue("1"), DebuggerNonUserCode(), UserScopedSetting()]
        public int ImportFilterIndex {
            get { return (int)this["ImportFilterIndex"]; }
            set { this["ImportFilterIndex"] = value; }
        }

        [DefaultSettingValue(""), DebuggerNonUserCode(), UserScopedSetting()]
        public string ExportDir {
            get { return (string)this["ExportDir"]; }
            set { this["ExportDir"] = value; }
        }

        [DefaultSettingValue("1"), DebuggerNonUserCode(), UserScopedSetting()]
        public int ExportFilterIndex {
            get { return (int)this["ExportFilterIndex"]; }
            set { this["ExportFilterIndex"] = value; }
        }

        /// <summary>
        /// The default string is parsed by the type's converter: "100, 100" gives Point(100, 100).
        /// </summary>
        [DefaultSettingValue("100, 100"), DebuggerNonUserCode(), UserScopedSetting()]
        public Point MarkFormLocation {
            get { return (Point)this["MarkFormLocation"]; }
            set { this["MarkFormLocation"] = value; }
        }

        /// <summary>
        /// Likewise "578, 308" gives Size(578, 308), width then height.
        /// </summary>
        [DefaultSettingValue("578, 308"), DebuggerNonUserCode(), UserScopedSetting()]
        public Size MarkFormSize {
            get { return (Size)this["MarkFormSize"]; }
            set { this["MarkFormSize"] = value; }
        }

        [DefaultSettingValue("100, 100"), DebuggerNonUserCode(), UserScopedSetting()]
        public Point ManageDeviceFilesFormLocation {
            get { return (Point)this["ManageDeviceFilesFormLocation"]; }
            set { this["ManageDeviceFilesFormLocation"] = value; }
        }

        [DefaultSettingValue("495, 342"), DebuggerNonUserCode(), UserScopedSetting()]
        public Size ManageDeviceFilesFormSize {
            get { return (Size)this["ManageDeviceFilesFormSize"]; }
            set { this["ManageDeviceFilesFormSize"] = value; }
        }
    }
}
