namespace CalriNo.MarkerLib.NET.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    internal sealed partial class FormSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static FormSettings defaultInstance = ((FormSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new FormSettings())));
        
        public static FormSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10, 10")]
        public global::System.Drawing.Point NodeEditorLocation {
            get {
                return ((global::System.Drawing.Point)(this["NodeEditorLocation"]));
            }
            set {
                this["NodeEditorLocation"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("600, 500")]
        public global::System.Drawing.Size NodeEditorSize {
            get {
                return ((global::System.Drawing.Size)(this["NodeEditorSize"]));
            }
            set {
                this["NodeEditorSize"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("450")]
        public int NodeEditorSplitterLocation {
            get {
                return ((int)(this["NodeEditorSplitterLocation"]));
            }
            set {
                this["NodeEditorSplitterLocation"] = value;
            }
        }
    }
}
