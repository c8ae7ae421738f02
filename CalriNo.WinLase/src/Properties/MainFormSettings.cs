/*
 * Typed, user-scoped settings for the main window. Each property reads or writes its value by name
 * through the ApplicationSettingsBase indexer and casts the result. When nothing has been stored
 * yet, the value comes from the property's DefaultSettingValue attribute. Callers share the single
 * Default instance.
 */
using System.Runtime.CompilerServices;
using System.Diagnostics;
using System.CodeDom.Compiler;
using System.Configuration;
using System.Drawing;
namespace CalriNo.WinLase.Properties
{
    [CompilerGenerated(), GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
        internal sealed partial class MainFormSettings : System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so its members can be used from more than one thread.
        /// The wrapper is built once, on the class's first use.
        /// </summary>
        private static MainFormSettings defaultInstance = ((MainFormSettings)(System.Configuration.ApplicationSettingsBase.Synchronized(new MainFormSettings())));

        public static MainFormSettings Default {
            get { return defaultInstance; }
        }

        /// <summary>
        /// The default string is parsed into a Point with X 55 and Y 55. MainFormSize works the
        /// same way, giving 850 wide by 550 high.
        /// </summary>
        [DefaultSettingValue("55, 55"), DebuggerNonUserCode(), UserScopedSetting()]
        public Point MainFormLocation {
            get { return (Point)this["MainFormLocation"]; }
            // A value set here is only held in memory until Save is called on the instance.
            set { this["MainFormLocation"] = value; }
        }

        [DefaultSettingValue("850, 550"), DebuggerNonUserCode(), UserScopedSetting()]
        public Size MainFormSize {
            get { return (Size)this["MainFormSize"]; }
            set { this["MainFormSize"] = value; }
        }

        /// <summary>
        /// The value is kept as a plain int with a default of 0, so any conversion to an enum is up
        /// to the caller.
        /// </summary>
        [DefaultSettingValue("0"), DebuggerNonUserCode(), UserScopedSetting()]
        public int MainFormWindowState {
            get { return (int)this["MainFormWindowState"]; }
            set { this["MainFormWindowState"] = value; }
        }

        [DefaultSettingValue("Professional"), DebuggerNonUserCode(), UserScopedSetting()]
        public string Theme {
            get { return (string)this["Theme"]; }
            set { this["Theme"] = value; }
        }

        [DefaultSettingValue("False"), DebuggerNonUserCode(), UserScopedSetting()]
        public bool RestoreFormsToDefaults {
            get { return (bool)this["RestoreFormsToDefaults"]; }
            set { this["RestoreFormsToDefaults"] = value; }
        }

        [DefaultSettingValue("False"), DebuggerNonUserCode(), UserScopedSetting()]
        public bool RestoreToolbarsToDefault {
            get { return (bool)this["RestoreToolbarsToDefault"]; }
            set { this["RestoreToolbarsToDefault"] = value; }
        }

        [DefaultSettingValue("False"), DebuggerNonUserCode(), UserScopedSetting()]
        public bool ForceAllFormsToVisibleRegion {
            get { return (bool)this["ForceAllFormsToVisibleRegion"]; }
            set { this["ForceAllFormsToVisibleRegion"] = value; }
        }
    }
}
