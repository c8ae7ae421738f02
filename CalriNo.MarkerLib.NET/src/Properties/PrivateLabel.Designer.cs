namespace CalriNo.MarkerLib.NET.Properties
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
	internal sealed class PrivateLabel : global::System.Configuration.ApplicationSettingsBase
	{
		private static PrivateLabel defaultInstance = ((PrivateLabel)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new PrivateLabel())));

		public static PrivateLabel Default
		{
			get
			{
				return defaultInstance;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("WinLase 6")]
		public string AppName
		{
			get
			{
				return ((string)(this["AppName"]));
			}
			set
			{
				this["AppName"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("VELNONOR Technologies, Inc.")]
		public string CompanyName
		{
			get
			{
				return ((string)(this["CompanyName"]));
			}
			set
			{
				this["CompanyName"] = value;
			}
		}
	}
}
