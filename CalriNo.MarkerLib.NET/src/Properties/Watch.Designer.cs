namespace CalriNo.MarkerLib.NET.Properties
{
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0" +
        ".0")]
    internal sealed partial class Watch : global::System.Configuration.ApplicationSettingsBase
    {
        
        private static Watch defaultInstance = ((Watch)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Watch())));
        
        public static Watch Default
        {
            get
            {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string UserInWatchDeviceName
        {
            get
            {
                return ((string)(this["UserInWatchDeviceName"]));
            }
            set
            {
                this["UserInWatchDeviceName"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string UserInWatchDeviceID
        {
            get
            {
                return ((string)(this["UserInWatchDeviceID"]));
            }
            set
            {
                this["UserInWatchDeviceID"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string UserOutWatchDeviceName
        {
            get
            {
                return ((string)(this["UserOutWatchDeviceName"]));
            }
            set
            {
                this["UserOutWatchDeviceName"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string UserOutWatchDeviceID
        {
            get
            {
                return ((string)(this["UserOutWatchDeviceID"]));
            }
            set
            {
                this["UserOutWatchDeviceID"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SystemStatusWatchDeviceName
        {
            get
            {
                return ((string)(this["SystemStatusWatchDeviceName"]));
            }
            set
            {
                this["SystemStatusWatchDeviceName"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SystemStatusWatchDeviceID
        {
            get
            {
                return ((string)(this["SystemStatusWatchDeviceID"]));
            }
            set
            {
                this["SystemStatusWatchDeviceID"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string InterlockWatchDeviceName
        {
            get
            {
                return ((string)(this["InterlockWatchDeviceName"]));
            }
            set
            {
                this["InterlockWatchDeviceName"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string InterlockWatchDeviceID
        {
            get
            {
                return ((string)(this["InterlockWatchDeviceID"]));
            }
            set
            {
                this["InterlockWatchDeviceID"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ProcessControlWatchDeviceID
        {
            get
            {
                return ((string)(this["ProcessControlWatchDeviceID"]));
            }
            set
            {
                this["ProcessControlWatchDeviceID"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ProcessControlWatchDeviceName
        {
            get
            {
                return ((string)(this["ProcessControlWatchDeviceName"]));
            }
            set
            {
                this["ProcessControlWatchDeviceName"] = value;
            }
        }
    }
}
