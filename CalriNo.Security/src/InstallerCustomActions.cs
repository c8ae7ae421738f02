using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Windows.Forms;
using System.Security.AccessControl;
using System.Security.Principal;
using System.IO;

namespace CalriNo.Security
{
	/// <summary>
	/// Summary description for InstallerCustomActions.
	/// </summary>
	///
	[RunInstaller(true)]
	public class InstallerCustomActions : System.Configuration.Install.Installer
	{
		private System.ComponentModel.IContainer components;
        public InstallerCustomActions()
		{
			// This call is required by the Designer.
			InitializeComponent();
		}
        /// <summary>
        /// Performs the installation: either changes the acls of a folder or adds the firewall rules.
        /// </summary>
        /// <param name="savedState">An IDictionary that contains state information used for performing custom actions.</param>
        public override void Install(IDictionary savedState)
        {
            base.Install(savedState);

            // the firewall rules and acl changes are only made on vista or higher
            OperatingSystem os = System.Environment.OSVersion;
            if (!IsVistaOrHigher())
            {
                MessageBox.Show("The Operating System is not supported by this installation. The installer will not make any changes to the Firewall rules.", "Operating System not supported", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;//operating system has no firewall service
            }
            //Change the acls, set permissions to everyone  
            if (Context.Parameters.ContainsKey("aclpath"))
            {
               string aclpath = Context.Parameters["aclpath"].ToString();
               SetACLPath(aclpath);
               return;
            }
            //Add rules to the Windows Firewall:
            if (Context.Parameters.ContainsKey("firewall"))
            {
                string appPathAndName = Context.Parameters["firewall"].ToString();
                string[] args = appPathAndName.Split(',');
                string errorMessage = string.Empty;
                if (!firewall.RemoveFirewallRules(args[1], out errorMessage))
                {
                    MessageBox.Show("Security settings on this machine are preventing the installer from making changes to the Firewall rules.\r\nThe application being installed may not be able to detect or connect to devices without manually modifying the Firewall rules. Please consult with your IT department.\r\n\r\nError Detail: " + errorMessage, "Windows Security", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (!firewall.AddFirewallRules(args[0], args[1], out errorMessage))
                {
                    MessageBox.Show("Security settings on this machine are preventing the installer from making changes to the Firewall rules.\r\nThe application being installed may not be able to detect or connect to devices without manually modifying the Firewall rules. Please consult with your IT department.\r\n\r\nError Detail: " + errorMessage, "Windows Security", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
        }
        /// <summary>
        /// Commits the install transaction. 
        /// </summary>
        /// <param name="savedState">An IDictionary that contains state information used for performing custom actions.</param>
        public override void Commit(IDictionary savedState)
        {
            base.Commit(savedState);
        }
        /// <summary>
        /// Rolls back the install transaction. 
        /// </summary>
        /// <param name="savedState">An IDictionary that contains state information used for performing custom actions.</param>
        public override void Rollback(IDictionary savedState)
        {
            base.Rollback(savedState);
        }
        /// <summary>
        /// Removes the installation and the firewall rules. 
        /// </summary>
        /// <param name="savedState">An IDictionary that contains state information used for performing custom actions.</param>
        public override void Uninstall(IDictionary savedState)
        {
            base.Uninstall(savedState);
            // the firewall rules are only made on vista or higher
            OperatingSystem os = System.Environment.OSVersion;
            if (!IsVistaOrHigher())
            {
                return;//operating system has no firewall service
            }
            //remove from the Windows Firewall:
            if (Context.Parameters.ContainsKey("firewall"))
            {
                string name = Context.Parameters["firewall"].ToString();
                string errorMessage = string.Empty;
                if (!firewall.RemoveFirewallRules(name, out errorMessage))
                {
                    MessageBox.Show("Security settings on this machine are preventing the uninstaller from removing rules from the Firewall. Please consult with your IT department.\r\n\r\nError Detail: " + errorMessage, "Windows Security", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
        }
        /// <summary>
        /// Gives everyone modify access to a data folder. The program's own folder (where this
        /// assembly is installed) and the folders above it are left as they are: users able to modify
        /// them could replace the program's files.
        /// </summary>
        /// <param name="appPath">The path of the folder to give modify access rights to</param>
        private void SetACLPath(string appPath)
        {
            try
            {
                string programFolder = Path.GetDirectoryName(GetType().Assembly.Location) + Path.DirectorySeparatorChar;
                if (programFolder.StartsWith(Path.GetFullPath(appPath).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }
                // get security identifier for everyone
                SecurityIdentifier world = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                // get directory info of the target
                DirectoryInfo dInfo = new DirectoryInfo(appPath);
                DirectorySecurity dSecurity = dInfo.GetAccessControl();
                dSecurity.AddAccessRule(new FileSystemAccessRule(world, FileSystemRights.Modify, InheritanceFlags.ObjectInherit | InheritanceFlags.ContainerInherit, PropagationFlags.None, AccessControlType.Allow));
                dInfo.SetAccessControl(dSecurity);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Security settings on this machine are preventing the installer from making ACL permission changes to: " + appPath + "\r\nThe application being installed may not run correctly. Please consult with your IT department.\r\n\r\nError Detail: " + ex.Message, "Windows Security", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
        }

        /// <summary>
        /// Check if OS is WinVista or higher.
        /// Safe to call if Windows firewall is present
        /// </summary>
        /// <returns> true if OS if Vista or higher</returns>
        private bool IsVistaOrHigher()
        {
            return (Environment.OSVersion.Version >= new Version("6.0.0") && Environment.OSVersion.Platform == PlatformID.Win32NT);
        }

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
