using System;
using NetFwTypeLib;

namespace CalriNo.Security
{
    /// <summary>
    /// Wraps one firewall rule of a FirewallRules collection.
    /// </summary>
    public class FirewallRule
    {
        private INetFwRule fwRule;
        internal FirewallRule(INetFwRule rule) { fwRule = rule; }
        /// <summary>
        /// Gets the name of the rule
        /// </summary>
        public string Name
        {
            get { return fwRule.Name; }
        }
        /// <summary>
        /// Gets whether the rule allows or blocks
        /// </summary>
        public FirewallAction Action
        {
            get { return (FirewallAction)fwRule.Action; }
        }
    }
}
