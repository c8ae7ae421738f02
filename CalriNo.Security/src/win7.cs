using System;
using System.Collections.Generic;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Runtime.InteropServices;
using NetFwTypeLib;	//this is the reference for the COM type Interop library for managing WFAS

namespace CalriNo.Security
{
    #region Enums
    /// <summary>
    /// Defines whether an Action type of Allow or Block is defined
    /// for an Intercept type.
    /// </summary>
    public enum FirewallAction
    {
        Block = 0,
        Allow = 1,
        /// <summary>
        /// Maximum is 2, one past Allow, and marks the end of the valid range; it is not an action
        /// itself.
        /// </summary>
        Maximum = Allow + 1
    }
    /// <summary>
    /// The ProfileType is a bit mask that specifies which firewall profiles the firewall rule applies.
    /// </summary>
    [Flags]
    public enum ProfileType
    {
        /// <summary>
        /// The rule applies when connected to a domain and is active when the computer is started and stopped or when a member of a domain log on and off.
        /// </summary>
        Domain = 0x00000001,

        /// <summary>
        /// The rule applies when the computer is a member of a home, office or other private network
        /// </summary>
        Private = 0x00000002,

        /// <summary>
        /// The rule applies when the computer is connected to a public network like on a hotspot.
        /// </summary>
        Public = 0x00000004,

        /// <summary>
        /// The rule applies in all cases.
        /// </summary>
        All = 0x7fffffff
    }
    /// <summary>
    /// Defines the direction of the interception and whether it is an
    /// incoming connection or an outgoing connection.
    /// </summary>
    public enum RuleDirection
    {
        /// <summary>
        /// An incoming connection
        /// </summary>
        In = 1,

        /// <summary>
        /// An outgoing traffic
        /// </summary>
        Out = 2,

        /// <summary>
        /// This member is used for boundary checking
        /// </summary>
        [Obsolete("This value is used for boundary checking only and is not valid for application programming.")]
        Max = Out + 1
    }
    #endregion

    /// <summary>
    /// Class to manage Windows Firewall with Advanced Security rules
    /// through the Interop types.
    /// </summary>
    public static class firewall
    {
        #region firewall methods

        /// <summary>
        /// Called to initialize the firewall policy.
        /// </summary>
        /// <returns></returns>
        public static FirewallPolicy GetFirewallPolicy()
        {
            // Each call creates a new policy object bound to the COM firewall policy. The
            // constructor throws InvalidOperationException before Windows NT 6.0.
            return new FirewallPolicy();
        }

        /// <summary>
        /// Called to add an application rule
        /// this is allowed for public, private profiles so that users can install the app and connect to the tcp
        /// service with it.
        /// Adds both a UDP rule and a TCP rule for the application using the INetFwRule type.
        /// To specify in wich network zone the rule applies, use the Profiles property
        /// whether the rule is an incoming rule or an outgoing one
        ///     NET_FW_RULE_DIR_IN = 1,
        ///     NET_FW_RULE_DIR_OUT = 2,
        ///     NET_FW_RULE_DIR_MAX = 3
        ///     
        /// </summary>
        /// <param name="appPath"></param>
        /// <param name="name"></param>
        /// <returns>true if the rules are applied successfully</returns>
        public static bool AddFirewallRules(string appPath, string name, out string errorMessage)
        {
            // errorMessage stays empty on success and carries the exception text or a short reason
            // on failure.
            errorMessage = string.Empty;
            try
            {
                // Create the UDP FirewallRule type
                INetFwRule udpFirewallRule = (INetFwRule)Activator.CreateInstance(
                Type.GetTypeFromProgID("HNetCfg.FWRule"));
                if (udpFirewallRule == null)
                {
                    errorMessage = "INetFwRule::udpFirewallRule is null";
                    return false;
                }

                //application app and display name
                udpFirewallRule.ApplicationName = appPath;
                // Both rules get the same name so that RemoveFirewallRules, which works by name,
                // deletes them together.
                udpFirewallRule.Name = name;

                udpFirewallRule.Description = "Inbound rule to allow UDP connections";
                udpFirewallRule.Action = NET_FW_ACTION_.NET_FW_ACTION_ALLOW;
                udpFirewallRule.Direction = NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_IN;
                udpFirewallRule.Protocol = (int)NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_UDP;
                // Profiles is 4 | 2 = 6, meaning public and private networks. The domain profile
                // (1) is not covered.
                udpFirewallRule.Profiles = (int)(NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_PUBLIC | NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_PRIVATE);
                udpFirewallRule.EdgeTraversal = true;
                udpFirewallRule.Enabled = true;
                udpFirewallRule.InterfaceTypes = "All";

                // Create the TCP FirewallRule type
                INetFwRule tcpFirewallRule = (INetFwRule)Activator.CreateInstance(
                Type.GetTypeFromProgID("HNetCfg.FWRule"));
                if (tcpFirewallRule == null)
                {
                    errorMessage = "INetFwRule::tcpFirewallRule is null";
                    return false;
                }
                tcpFirewallRule.ApplicationName = appPath;
                tcpFirewallRule.Name = name;

                tcpFirewallRule.Description = "Inbound rule to allow TCP connections";
                tcpFirewallRule.Action = NET_FW_ACTION_.NET_FW_ACTION_ALLOW;
                tcpFirewallRule.Direction = NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_IN;
                tcpFirewallRule.Protocol = (int)NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_TCP;
                tcpFirewallRule.Profiles = (int)(NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_PUBLIC | NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_PRIVATE);
                tcpFirewallRule.EdgeTraversal = true;
                tcpFirewallRule.Enabled = true;
                tcpFirewallRule.InterfaceTypes = "All";

                //Create the FwPolicy2 object.
                INetFwPolicy2 firewallPolicy = (INetFwPolicy2)Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FwPolicy2"));
                if (firewallPolicy == null)
                {
                    errorMessage = "INetFwPolicy2::firewallPolicy is null";
                    return false;
                }
                // Nothing is added until both rules and the policy exist, so an early failure
                // leaves the firewall unchanged. If the TCP Add throws, the UDP rule already added
                // stays in place.
                firewallPolicy.Rules.Add(udpFirewallRule);
                firewallPolicy.Rules.Add(tcpFirewallRule);
            }
            catch (System.Exception ex)
            {
                errorMessage = "Exception:" + ex.Message;
                return false;
            }
            return true;
        }
        /// <summary>
        /// Called to remove an application rule for vista or higher operating systems
        /// use the COM extension for windows 7
        /// </summary>
        /// <param name="name">name of the firewall rule</param>
        /// <returns>true if successful removal of the rule</returns>
        public static bool RemoveFirewallRules(string name, out string errorMessage)
        {
            errorMessage = string.Empty;
            try
            {
                //get the firewall policy for windows 7: The Rule collection holds the rule container
                INetFwPolicy2 firewallPolicy = (INetFwPolicy2)Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FwPolicy2"));
                if (firewallPolicy == null)
                {
                    errorMessage = "INetFwPolicy2::firewallPolicy is null";
                    return false;
                }
                // A second policy is used only for counting, through the wrapper that copies the
                // rules into a list. That list is taken before any removal, so the loop below does
                // not change it.
                FirewallPolicy firewallPolicy2 = GetFirewallPolicy();
                //need to use this to find how many rules with this name we have to remove:
                int count = 0;
                // Remove takes a name and removes a single rule per call, so matches are counted
                // first. After Install the count is 2: one UDP rule and one TCP rule. With no
                // match the count is 0, nothing is removed and true is still returned.
                foreach (FirewallRule rule in firewallPolicy2.Rules)
                {
                    // String.Equals is an ordinal, case-sensitive comparison, so a rule whose name
                    // differs only in case is not counted.
                    if (rule.Name.Equals(name))
                        count++;
                }
                for (int i = 0; i < count; i++)
                    firewallPolicy.Rules.Remove(name);
            }
            catch (System.Exception ex)
            {
                errorMessage = "Exception:" + ex.Message;
                return false;
            }
            return true;
        }
        #endregion
    }
    /// <summary>
    /// Summary description for FirewallPolicy.
    /// </summary>
    public class FirewallPolicy
    {
        /// <summary>
        /// For efficiency purposes this field does a version check 
        /// once rather than on every function call.
        /// </summary>
        private static bool IsVista = (Environment.OSVersion.Version >= new Version("6.0.0") && Environment.OSVersion.Platform == PlatformID.Win32NT);
        private INetFwPolicy2 fwPolicy2;
        private NET_FW_PROFILE_TYPE2_ currentPrivateProfile;
        private NET_FW_PROFILE_TYPE2_ currentPublicProfile;
        /// <summary>
        /// create server type when constructed
        /// </summary>
        public FirewallPolicy()
        {
            // IsVista is evaluated once, when the type is initialised. The check keeps FwPolicy2
            // from being created on systems before NT 6.0.
            if (!IsVista)
                throw new InvalidOperationException("This class is designed only for Windows Vista and higher.");
            Type ServerType = System.Type.GetTypeFromProgID("HNetCfg.FwPolicy2");
            fwPolicy2 = (INetFwPolicy2)Activator.CreateInstance(ServerType);
        }
        /// <summary>
        /// Gets whether the private firewall policy is enabled
        /// </summary>
        public bool PrivateFirewallEnabled
        {
            // FirewallEnabled is indexed by profile, and each read goes to the COM policy object.
            get { return (fwPolicy2.FirewallEnabled[NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_PRIVATE]); }
        }
        
        /// <summary>
        /// Gets whether the public firewall policy is enabled
        /// </summary>
        public bool PublicFirewallEnabled
        {
            get { return (fwPolicy2.FirewallEnabled[NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_PUBLIC]); }
        }

        /// <summary>
        /// Gets the firewall rules
        /// </summary>
        public FirewallRules Rules
        {
            // Every get builds a new list of wrappers from the current rules. The list itself is a
            // snapshot: rules added or removed later do not appear in it.
            get { return new FirewallRules(fwPolicy2.Rules); }
        }

        /// <summary>
        /// Gets the service restriction rules
        /// </summary>
        public ServiceRestriction ServiceRestriction
        {
            // A new wrapper around the policy's service restriction is made on every get.
            get { return new ServiceRestriction(fwPolicy2.ServiceRestriction); }
        }
    }
    /// <summary>
    /// Represents a read-only collection of firewall rules
    /// </summary>
    public class FirewallRules : System.Collections.ObjectModel.ReadOnlyCollection<FirewallRule>
    {
        internal FirewallRules(IList<FirewallRule> list) : base(list) { }
        internal FirewallRules(INetFwRules rules) : base(RulesToList(rules)) { }

        private static IList<FirewallRule> RulesToList(INetFwRules rules)
        {
            // The list is sized from rules.Count and filled once here. It is referenced nowhere
            // else, so the read-only collection built on it cannot change afterwards.
            List<FirewallRule> list = new List<FirewallRule>(rules.Count);
            foreach (INetFwRule rule in rules)
                list.Add(new FirewallRule(rule));
            return list;
        }
    }
    /// <summary>
    /// Wraps the firewall service restriction.
    /// </summary>
    public class ServiceRestriction
    {
        private INetFwServiceRestriction fwServiceRestriction;
        internal ServiceRestriction(INetFwServiceRestriction serviceRestriction) { fwServiceRestriction = serviceRestriction; }
        /// <summary>
        /// Gets the restriction rules for the service
        /// </summary>
        public FirewallRules Rules
        {
            get { return new FirewallRules(fwServiceRestriction.Rules); }
        }
        /// <summary>
        /// Determines whether a service of an application is restricted.
        /// </summary>
        public bool ServiceRestricted(string ServiceName, string AppName)
        {
            // The service name and application name are passed straight to the COM service
            // restriction.
            return fwServiceRestriction.ServiceRestricted(ServiceName, AppName);
        }
    }
}
