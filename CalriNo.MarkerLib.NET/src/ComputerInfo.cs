using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Security.Principal;
using System.Windows.Forms;
using CalriNo.LocalizedStrings;
using CalriNo.Security;
using CalriNo.LECCommonLib;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// Display computer information.
    /// </summary>
    public sealed class ComputerInfo : GlobalizedObject
    {
        /// <summary>
        /// Descriptor collection.
        /// </summary>
        PropertyDescriptorCollection instanceProperties;

        /// <summary>
        /// Firewall policy object
        /// </summary>
        FirewallPolicy pol;

        /// <summary>
        /// Initializes a new instance of the <see cref="ComputerInfo"/> class.
        /// </summary>
        public ComputerInfo()
        {
            // The descriptors must be captured before ManageBrowsableProps runs, because that
            // method rewrites this collection by ref.
            instanceProperties = TypeDescriptor.GetProperties(this);
            // This runs once, at construction. Browsability reflects the product code, firewall
            // state and Windows version at that moment and is not refreshed later.
            ManageBrowsableProps();
        }

        /// <summary>
        /// Get the string representation of this class instance
        /// </summary>
        /// <returns>The computer name.</returns>
        public override string ToString()
        {
            // The computer name is read live on each call, so the grid and tree text follow a
            // rename without rebuilding the object.
            return LocStr.GetLocStr(3287) + " (" + SystemInformation.ComputerName + ")";
        }

        /// <summary>
        /// Get the computer name.
        /// </summary>
        [ReadOnly(true)]
        [Browsable(true)]
        [MergableProperty(false)]
        [DefaultValue("")]
        [DisplayName("534")]
        [Description("534")]
        [GlobalizedCategory("CAT1,3288")]
        public string ComputerName
        {
            get { return SystemInformation.ComputerName; }
        }

        /// <summary>
        /// Get the processor type;
        /// </summary>
        [ReadOnly(true)]
        [Browsable(true)]
        [MergableProperty(false)]
        [DefaultValue("")]
        [DisplayName("3619")]
        [Description("3619")]
        [GlobalizedCategory("CAT1,3288")]
        public string ProcessorType
        {
            get
            {
                systeminfo.ProcessorArchitecture pa = systeminfo.ProcessorBits;

                //Convert to string
                string p = string.Empty;
                // Any architecture other than these two values leaves the text empty rather than
                // failing.
                if (pa == systeminfo.ProcessorArchitecture.pa32Bits)
                {
                    p = LocStr.GetLocStr(3620);   // "32-bit"
                }
                else if (pa == systeminfo.ProcessorArchitecture.pa64Bits)
                {
                    p = LocStr.GetLocStr(3621);   // "64-bit"
                }

                return p;
            }
        }

        /// <summary>
        /// Get the windows edition.
        /// </summary>
        [ReadOnly(true)]
        [Browsable(true)]
        [MergableProperty(false)]
        [DefaultValue("")]
        [DisplayName("3618")]
        [Description("3618")]
        [GlobalizedCategory("CAT2,530")]
        public string WindowsEdition
        {
            get { return systeminfo.OSName + " " + systeminfo.Edition; }
        }

        /// <summary>
        /// Get the windows service pack.
        /// </summary>
        [ReadOnly(true)]
        [Browsable(true)]
        [MergableProperty(false)]
        [DefaultValue("")]
        [DisplayName("3616")]
        [Description("3616")]
        [GlobalizedCategory("CAT2,530")]
        public string ServicePack
        {
            get { return systeminfo.ServicePack; }
        }


        /// <summary>
        /// Get the windows version.
        /// </summary>
        [ReadOnly(true)]
        [Browsable(true)]
        [MergableProperty(false)]
        [DefaultValue("")]
        [DisplayName("532")]
        [Description("532")]
        [GlobalizedCategory("CAT2,530")]
        public string WindowsVersionString
        {
            get { return systeminfo.WindowsVersionString; }
        }

        /// <summary>
        /// Get the current system type.
        /// </summary>
        [ReadOnly(true)]
        [Browsable(true)]
        [MergableProperty(false)]
        [DefaultValue("")]
        [DisplayName("3617")]
        [Description("3617")]
        [GlobalizedCategory("CAT2,530")]
        public string SystemType
        {
            get
            {
                //Convert to string
                systeminfo.SoftwareArchitecture pa = systeminfo.OSBits;
                string p = string.Empty;
                // As with ProcessorType, an unrecognised OS bitness yields an empty string.
                if (pa == systeminfo.SoftwareArchitecture.sw32Bits)
                {
                    p = LocStr.GetLocStr(3620);   // "32-bit"
                }
                else if (pa == systeminfo.SoftwareArchitecture.sw64Bits)
                {
                    p = LocStr.GetLocStr(3621);   // "64-bit"
                }

                return p;
            }
        }

        /// <summary>
        /// Get the windows public firewall state.
        /// </summary>
        [ReadOnly(true)]
        [Browsable(true)]
        [MergableProperty(false)]
        [DefaultValue("")]
        [TypeConverter(typeof(BooleanOnOffConverter))]
        [DisplayName("4171")]
        [Description("4171")]
        [GlobalizedCategory("CAT2,530")]
        public Boolean WindowsPublicFirewallState
        {
            get
            {
                // Each read fetches the policy again and overwrites pol, which ApplicationBlocked
                // then relies on.
                pol = firewall.GetFirewallPolicy();
                return pol.PublicFirewallEnabled;
            }
        }

        /// <summary>
        /// Get the windows private firewall state.
        /// </summary>
        [ReadOnly(true)]
        [Browsable(true)]
        [MergableProperty(false)]
        [DefaultValue("")]
        [TypeConverter(typeof(BooleanOnOffConverter))]
        [DisplayName("4129")]
        [Description("4129")]
        [GlobalizedCategory("CAT2,530")]
        public Boolean WindowsPrivateFirewallState
        {
            get
            {
                // This overwrites pol just as the public getter does, so the last firewall getter
                // read decides the policy ApplicationBlocked inspects.
                pol = firewall.GetFirewallPolicy();
                return pol.PrivateFirewallEnabled;
            }
        }

        /// <summary>
        /// Get application blocked state.
        /// </summary>
        [ReadOnly(true)]
        [Browsable(true)]
        [MergableProperty(false)]
        [DefaultValue("")]
        [TypeConverter(typeof(BooleanBlockedAllowedConverter))]
        [DisplayName("4133")]
        [Description("4133")]
        [GlobalizedCategory("CAT2,530")]
        public bool ApplicationBlocked
        {
            get
            {
                // pol is only set as a side effect of the two firewall state getters, so this
                // reads whichever policy they fetched last. Until one of them has run, pol is null
                // and the property reports true. For the four product codes excluded in
                // ManageBrowsableProps, the constructor never calls those getters.
                return pol == null ? true : IsApplicationBlocked(pol);
            }
        }


        /// <summary>
        /// Get the current user account name.
        /// </summary>
        [ReadOnly(true)]
        [Browsable(true)]
        [MergableProperty(false)]
        [DefaultValue("")]
        [DisplayName("219")]
        [Description("219")]
        [GlobalizedCategory("CAT3,3289")]
        public string CurrentUser
        {
            // This is the identity of the running process, so it can differ from the interactive
            // user when the application is started under another account.
            get { return WindowsIdentity.GetCurrent().Name; }
        }

        /// <summary>
        /// Get whether the user has administrator rights.
        /// </summary>
        [ReadOnly(true)]
        [Browsable(true)]
        [MergableProperty(false)]
        [DefaultValue("")]
        [TypeConverter(typeof(BooleanYesNoConverter))]
        [DisplayName("2354")]
        [Description("2354")]
        [GlobalizedCategory("CAT3,3289")]
        public bool AdministratorRights
        {
            get
            {
                // IsInRole checks the current token. Under UAC without elevation, the
                // administrators group may not be reported even for an administrator account.
                WindowsPrincipal identity = new WindowsPrincipal(WindowsIdentity.GetCurrent());
                return identity.IsInRole(WindowsBuiltInRole.Administrator);
            }
        }


        /// <summary>
        /// Manage whether properties are browsable.
        /// </summary>
        internal void ManageBrowsableProps()
        {
            LECCommonLib.WinLaseProductCode pc = LECLibrary.ProductCode;

            // Only products outside these four codes show the firewall rows. Only in this branch
            // do the firewall getters run during construction and set pol.
            if(pc != WinLaseProductCode.WinLase6 && 
               pc != WinLaseProductCode.WinLaseXP && 
               pc != WinLaseProductCode.WinLaseDM &&
               // FirewallPolicy exists only on Windows Vista and later (its constructor throws
               // elsewhere): off those systems no firewall object is created and the rows stay hidden.
               systeminfo.WindowsMajorVersion >= systeminfo.OSMajorVersion.Vista &&
               pc != WinLaseProductCode.WinLaseDMX)
            {
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WindowsPrivateFirewallState", true, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WindowsPublicFirewallState", true, ref instanceProperties);
                //Allow only when one of the firewall settings are on.  i.e. I don't need to show it if they turned off firewalls.
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ApplicationBlocked", (this.WindowsPublicFirewallState || this.WindowsPrivateFirewallState), ref instanceProperties);
            }
            else
            {
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WindowsPrivateFirewallState", false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WindowsPublicFirewallState", false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ApplicationBlocked", false, ref instanceProperties);
            }

            //Service Pack is not applicable to Windows 7
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ServicePack", systeminfo.WindowsMajorVersion != systeminfo.OSMajorVersion.Win7, ref instanceProperties);
        }

        /// <summary>
        /// Gets whether the application is blocked by firewall.
        /// </summary>
        /// <param name="p">WIndows firewall policy.</param>
        /// <returns>True if no foward rule could be found.</returns>
        bool IsApplicationBlocked(FirewallPolicy p)
        {
            // Null is treated the same way as in ApplicationBlocked, returning true.
            if (p == null)
            {
                return true;
            }
            else
            {
                bool enabled = false;
                // Every rule is scanned even after a match. Any matching rule makes enabled
                // true, and duplicates do not change it.
                foreach (FirewallRule rule in p.Rules)
                {
                    // The match is ordinal, case-sensitive and exact on the rule name, and the
                    // rule must also have the Allow action. A rule with the same name but a
                    // different action does not count.
                    if (rule.Name.Equals("WinLase 6") && rule.Action == FirewallAction.Allow)
                    {
                        enabled = true;
                    }
                }

                return !enabled;
            }
        }
    }
}
