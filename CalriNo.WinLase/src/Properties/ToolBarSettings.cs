using System.Diagnostics;
using System.Configuration;
using System.Drawing;
namespace CalriNo.WinLase.Properties
{
    /// <summary>
    /// Which of the main window's seven toolbars are shown (View > Toolbars), saved when the program closes.
    /// The settings designer's generated file is not in the tree; written, like MainFormSettings, from the
    /// callers: one property per ToolBarSettings.Default.&lt;Name&gt; the program reads or writes.
    /// </summary>
    internal sealed partial class ToolBarSettings : System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that reads and writes from several threads are
        /// serialised. Every caller shares this one object through Default.
        /// </summary>
        private static ToolBarSettings defaultInstance = ((ToolBarSettings)(System.Configuration.ApplicationSettingsBase.Synchronized(new ToolBarSettings())));

        public static ToolBarSettings Default {
            get { return defaultInstance; }
        }

        /// <summary>
        /// DefaultSettingValue gives True whenever the user has no saved value, so on a first run
        /// all seven toolbars are shown. UserScopedSetting makes the value writable at run time and
        /// stores it per user.
        /// </summary>
        [DefaultSettingValue("True"), DebuggerNonUserCode(), UserScopedSetting()]
        public bool StandardToolbarVisible {
            // The indexer key must match the property name. If only one of them is renamed, the
            // lookup fails. If both are renamed, a value already saved under the old name is no
            // longer read.
            get { return (bool)this["StandardToolbarVisible"]; }
            set { this["StandardToolbarVisible"] = value; }
        }

        [DefaultSettingValue("True"), DebuggerNonUserCode(), UserScopedSetting()]
        public bool CredentialsToolbarVisible {
            get { return (bool)this["CredentialsToolbarVisible"]; }
            set { this["CredentialsToolbarVisible"] = value; }
        }

        [DefaultSettingValue("True"), DebuggerNonUserCode(), UserScopedSetting()]
        public bool TextFormattingToolbarVisible {
            get { return (bool)this["TextFormattingToolbarVisible"]; }
            set { this["TextFormattingToolbarVisible"] = value; }
        }

        [DefaultSettingValue("True"), DebuggerNonUserCode(), UserScopedSetting()]
        public bool LayoutToolbarVisible {
            get { return (bool)this["LayoutToolbarVisible"]; }
            set { this["LayoutToolbarVisible"] = value; }
        }

        [DefaultSettingValue("True"), DebuggerNonUserCode(), UserScopedSetting()]
        public bool MarkingToolbarVisible {
            get { return (bool)this["MarkingToolbarVisible"]; }
            set { this["MarkingToolbarVisible"] = value; }
        }

        [DefaultSettingValue("True"), DebuggerNonUserCode(), UserScopedSetting()]
        public bool ToolboxToolbarVisible {
            get { return (bool)this["ToolboxToolbarVisible"]; }
            set { this["ToolboxToolbarVisible"] = value; }
        }

        [DefaultSettingValue("True"), DebuggerNonUserCode(), UserScopedSetting()]
        public bool WindowsToolbarVisible {
            get { return (bool)this["WindowsToolbarVisible"]; }
            set { this["WindowsToolbarVisible"] = value; }
        }
    }
}
