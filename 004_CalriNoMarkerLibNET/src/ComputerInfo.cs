/*
 * Presents facts about the local machine and the signed-in user as read-only, localized properties
 * for a property grid. The facts are the computer name, processor and OS bitness, Windows edition,
 * version and service pack, firewall state, current user and administrator membership. Every
 * getter queries the system again on each read, so nothing is cached except the last firewall
 * policy in pol. The constructor fetches the instance's property descriptors and then lets
 * ManageBrowsableProps hide or show entries by product code and OS version. ApplicationBlocked
 * relies on pol, which only the two firewall-state getters assign.
 */
using System;
using System.ComponentModel;
using CalriNo.LocalizedStrings;
using CalriNo.LECDefinitions;
using System.Windows.Forms;
using CalriNo.LECCommonLib;
using CalriNo.Security;

namespace CalriNo.MarkerLib.NET
{
    public sealed class ComputerInfo : GlobalizedObject
    {
        /// <summary>
        /// Descriptor collection for this instance, passed by ref to SetPropertyIsBrowsable so
        /// visibility can be changed per object rather than per type.
        /// </summary>
        private PropertyDescriptorCollection instanceProperties;
        /// <summary>
        /// Last firewall policy fetched; it is replaced on every read of WindowsPublicFirewallState
        /// or WindowsPrivateFirewallState and stays null until one of them runs.
        /// </summary>
        FirewallPolicy pol;

        /// <summary>
        /// The descriptors must be fetched before ManageBrowsableProps, because that method edits
        /// this collection by reference.
        /// </summary>
        public ComputerInfo()
        {
            instanceProperties = TypeDescriptor.GetProperties(this);
            ManageBrowsableProps();
            
        }

        public override string ToString()
        {
            // Produces the localized label followed by the machine name in parentheses, for
            // example "label (WORKSTATION1)".
            return (LocStr.GetLocStr(3287) + " (" + System.Windows.Forms.SystemInformation.ComputerName + ")" );
        }

        [GlobalizedCategory("CAT1,3288")]
        [Browsable(true), ReadOnly(true), DisplayName("534"), Description("534"), DefaultValue(""), MergableProperty(false)]
        public string ComputerName
        {
            get
            {
                return SystemInformation.ComputerName;
            }
        }

        [GlobalizedCategory("CAT1,3288")]
        [Browsable(true), ReadOnly(true), DisplayName("3619"), Description("3619"), DefaultValue(""), MergableProperty(false)]
        public string ProcessorType
        {
            get
            {
                // Maps processor bitness to localized text: x64Bit gives string 3620, x32Bit gives
                // 3621, and any other value leaves the empty string.
                LECCommonLib.systeminfo.ProcessorArchitecture _processorBits = LECCommonLib.systeminfo.ProcessorBits;

                string retVal = string.Empty;

                if (_processorBits == LECCommonLib.systeminfo.ProcessorArchitecture.x64Bit)
                {
                    retVal = LocStr.GetLocStr(3620);
                }
                else if (_processorBits == LECCommonLib.systeminfo.ProcessorArchitecture.x32Bit)
                {
                    retVal = LocStr.GetLocStr(3621);
                }

                return retVal;
            }
        }

        [GlobalizedCategory("CAT2,530")]
        [Browsable(true), ReadOnly(true), DisplayName("3618"), Description("3618"), DefaultValue(""), MergableProperty(false)]
        public string WindowsEdition
        {
            get
            {
                return (LECCommonLib.systeminfo.OSName + " " + LECCommonLib.systeminfo.Edition);
            }
        }

        [GlobalizedCategory("CAT2,530")]
        [Browsable(true), ReadOnly(true), DisplayName("3616"), Description("3616"), DefaultValue(""), MergableProperty(false)]
        public string ServicePack
        {
            get
            {
                return (systeminfo.ServicePack);
            }
        }

        [GlobalizedCategory("CAT2,530")]
        [Browsable(true), ReadOnly(true), DisplayName("532"), Description("532"), DefaultValue(""), MergableProperty(false)]
        public string WindowsVersionString
        {
            get
            {
                return LECCommonLib.systeminfo.WindowsVersionString;
            }
        }

        [GlobalizedCategory("CAT2,530")]
        [Browsable(true), ReadOnly(true), DisplayName("3617"), Description("3617"), DefaultValue(""), MergableProperty(false)]
        public string SystemType
        {
            get
            {
                // Same mapping as ProcessorType but for the operating system, so a 32-bit OS on a
                // 64-bit CPU shows different values in the two rows.
                systeminfo.SoftwareArchitecture _systemType = LECCommonLib.systeminfo.OSBits;

                string retVal = string.Empty;
                if (_systemType == LECCommonLib.systeminfo.SoftwareArchitecture.x64Bit)
                {
                    retVal = LocStr.GetLocStr(3620);
                }
                else if (_systemType == LECCommonLib.systeminfo.SoftwareArchitecture.x32Bit)
                {
                    retVal = LocStr.GetLocStr(3621);
                }
                return retVal;
            }
        }

        /// <summary>
        /// Each read fetches a fresh policy and stores it in pol, which ApplicationBlocked later
        /// reuses.
        /// </summary>
        [GlobalizedCategory("CAT2,530")]
        [Browsable(true), ReadOnly(true), DisplayName("4171"), Description("4171"), DefaultValue(""), MergableProperty(false)]
        [TypeConverter(typeof(LocalizedStrings.BooleanOnOffConverter))]
        public bool WindowsPublicFirewallState
        {
            get
            {
                pol = firewall.GetFirewallPolicy();
                return pol.PublicFirewallEnabled;
            }
        }

        /// <summary>
        /// Fetches a fresh policy on every read and overwrites pol, like the public-profile getter.
        /// </summary>
        [GlobalizedCategory("CAT2,530")]
        [Browsable(true), ReadOnly(true), DisplayName("4129"), Description("4129"), DefaultValue(""), MergableProperty(false)]
        [TypeConverter(typeof(LocalizedStrings.BooleanOnOffConverter))]
        public bool WindowsPrivateFirewallState
        {
            get
            {
                pol = firewall.GetFirewallPolicy();
                return pol.PrivateFirewallEnabled;
            }
        }

        [GlobalizedCategory("CAT2,530")]
        [Browsable(true), ReadOnly(true), DisplayName("4133"), Description("4133"), DefaultValue(""), MergableProperty(false), TypeConverter(typeof(BooleanBlockedAllowedConverter))]
        public bool ApplicationBlocked
        {
            get
            {
                // With no policy fetched yet, the application is reported as blocked rather than
                // allowed.
                if (pol == null)
                {
                    return true;
                }
                return IsApplicationBlocked(pol);
            }
        }

        [GlobalizedCategory("CAT3,3289")]
        [Browsable(true), ReadOnly(true), DisplayName("219"), Description("219"), DefaultValue(""), MergableProperty(false)]
        public string CurrentUser
        {
            get
            {
                return System.Security.Principal.WindowsIdentity.GetCurrent().Name;
            }
        }

        [GlobalizedCategory("CAT3,3289")]
        [Browsable(true), ReadOnly(true), DisplayName("2354"), Description("2354"), DefaultValue(""), MergableProperty(false), TypeConverter(typeof(LocalizedStrings.BooleanYesNoConverter))]
        public bool AdministratorRights
        {
            get
            {
                System.Security.Principal.WindowsIdentity _ident = System.Security.Principal.WindowsIdentity.GetCurrent();
                System.Security.Principal.WindowsPrincipal _principal = new System.Security.Principal.WindowsPrincipal(_ident);
                
                // Under UAC a non-elevated process usually gets false here even for a member of
                // Administrators, because its token has the role filtered out.
                return _principal.IsInRole(System.Security.Principal.WindowsBuiltInRole.Administrator);
            }
        }

        #region Internal Methods
        /// <summary>
        /// Shows the two firewall rows only for the three listed product codes, and shows
        /// ApplicationBlocked only when at least one firewall profile is on. For other products all
        /// three are hidden. ServicePack visibility is set separately by OS version.
        /// </summary>
        internal void ManageBrowsableProps()
        {
            LECCommonLib.WinLaseProductCode _productCode = LECLibrary.ProductCode;

            if (_productCode == WinLaseProductCode.WL_PRODUCT_CODE_WFPM || 
                _productCode == WinLaseProductCode.WL_PRODUCT_CODE_WTFPM ||
                _productCode == WinLaseProductCode.WL_PRODUCT_CODE_WENLIGHTEN)
            {
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WindowsPrivateFirewallState", true, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WindowsPublicFirewallState", true, ref instanceProperties);
                // Reading these getters also fills pol, so ApplicationBlocked has a policy to
                // inspect. Because of the || short-circuit, the private getter is only read when
                // the public firewall is off.
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ApplicationBlocked", WindowsPublicFirewallState || WindowsPrivateFirewallState, ref instanceProperties);
            }
            else
            {
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WindowsPrivateFirewallState", false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WindowsPublicFirewallState", false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ApplicationBlocked", false, ref instanceProperties);
            }

            // If OS is Windows 7 hide ServicePack property
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ServicePack", LECCommonLib.systeminfo.WindowsMajorVersion != LECCommonLib.systeminfo.OSMajorVersion.Windows7, ref instanceProperties);
        }

        /// <summary>
        /// Returns true for a null policy. Otherwise it returns true if any rule has the fixed name
        /// below (case-sensitive match) and a Block action; the loop does not stop early, so every
        /// rule is visited.
        /// </summary>
        private bool IsApplicationBlocked(FirewallPolicy p)
        {
            if (p == null)
            {
                return true;
            }
            
            bool retVal = false;

            foreach (FirewallRule fr in p.Rules)
            {
                if (fr.Name.Equals("WinLase 6") && fr.Action == FirewallAction.Block)
                {
                    retVal = true;
                }
            }
            
            return retVal;
        }
        #endregion
    }
}
