// Stand-in for NetFwTypeLib, the COM interop assembly of the Windows Firewall (hnetcfg.dll).
// Only the interfaces and enums that CalriNo.Security calls, with the values of the type library.
// No firewall object stands behind them: the callers create one through
// Type.GetTypeFromProgID("HNetCfg.FwPolicy2" / "HNetCfg.FWRule"), which yields none off Windows, so
// their own creation path fails there and they report it as they do on a machine without a firewall.
// The interfaces are plain (no [ComImport]): cast to them, a real COM object on Windows gives an
// InvalidCastException that the callers catch, rather than calls into a vtable laid out differently.
using System.Collections;

namespace NetFwTypeLib
{
    public enum NET_FW_ACTION_
    {
        NET_FW_ACTION_BLOCK = 0,
        NET_FW_ACTION_ALLOW = 1,
        NET_FW_ACTION_MAX = 2
    }

    public enum NET_FW_RULE_DIRECTION_
    {
        NET_FW_RULE_DIR_IN = 1,
        NET_FW_RULE_DIR_OUT = 2,
        NET_FW_RULE_DIR_MAX = 3
    }

    public enum NET_FW_IP_PROTOCOL_
    {
        NET_FW_IP_PROTOCOL_TCP = 6,
        NET_FW_IP_PROTOCOL_UDP = 17,
        NET_FW_IP_PROTOCOL_ANY = 256
    }

    public enum NET_FW_PROFILE_TYPE2_
    {
        NET_FW_PROFILE2_DOMAIN = 1,
        NET_FW_PROFILE2_PRIVATE = 2,
        NET_FW_PROFILE2_PUBLIC = 4,
        NET_FW_PROFILE2_ALL = 0x7fffffff
    }

    /// <summary>A firewall rule (INetFwRule).</summary>
    public interface INetFwRule
    {
        string Name { get; set; }
        string Description { get; set; }
        string ApplicationName { get; set; }
        int Protocol { get; set; }
        NET_FW_RULE_DIRECTION_ Direction { get; set; }
        string InterfaceTypes { get; set; }
        bool Enabled { get; set; }
        int Profiles { get; set; }
        bool EdgeTraversal { get; set; }
        NET_FW_ACTION_ Action { get; set; }
    }

    /// <summary>The rule collection of a policy (INetFwRules); enumerates INetFwRule.</summary>
    public interface INetFwRules : IEnumerable
    {
        int Count { get; }
        void Add(INetFwRule rule);
        void Remove(string name);
    }

    /// <summary>The per-profile FirewallEnabled property of INetFwPolicy2, read as FirewallEnabled[profile].</summary>
    public interface INetFwProfileEnabled
    {
        bool this[NET_FW_PROFILE_TYPE2_ profileType] { get; set; }
    }

    /// <summary>The service restriction of a policy (INetFwServiceRestriction).</summary>
    public interface INetFwServiceRestriction
    {
        INetFwRules Rules { get; }
        bool ServiceRestricted(string serviceName, string appName);
    }

    /// <summary>The firewall policy (INetFwPolicy2).</summary>
    public interface INetFwPolicy2
    {
        INetFwProfileEnabled FirewallEnabled { get; }
        INetFwRules Rules { get; }
        INetFwServiceRestriction ServiceRestriction { get; }
    }
}
