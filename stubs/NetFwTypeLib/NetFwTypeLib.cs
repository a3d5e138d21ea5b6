// Stand-in for NetFwTypeLib, the Windows Firewall COM type library (FirewallAPI.dll) that
// Customaction.cs uses. Only the interfaces and enums it calls are here. There is no COM on
// this machine, so nothing implements them: Type.GetTypeFromProgID finds no firewall object
// and the custom action stops where the Windows Firewall would begin.
namespace NetFwTypeLib
{
    public enum NET_FW_SCOPE_
    {
        NET_FW_SCOPE_ALL = 0,
        NET_FW_SCOPE_LOCAL_SUBNET = 1,
        NET_FW_SCOPE_CUSTOM = 2
    }

    public enum NET_FW_IP_VERSION_
    {
        NET_FW_IP_VERSION_V4 = 0,
        NET_FW_IP_VERSION_V6 = 1,
        NET_FW_IP_VERSION_ANY = 2
    }

    public enum NET_FW_IP_PROTOCOL_
    {
        NET_FW_IP_PROTOCOL_TCP = 6,
        NET_FW_IP_PROTOCOL_UDP = 17,
        NET_FW_IP_PROTOCOL_ANY = 256
    }

    public interface INetFwAuthorizedApplication
    {
        string Name { get; set; }
        string ProcessImageFileName { get; set; }
        NET_FW_SCOPE_ Scope { get; set; }
        NET_FW_IP_VERSION_ IpVersion { get; set; }
        bool Enabled { get; set; }
    }

    public interface INetFwAuthorizedApplications
    {
        void Add(INetFwAuthorizedApplication app);
        void Remove(string imageFileName);
    }

    public interface INetFwProfile
    {
        INetFwAuthorizedApplications AuthorizedApplications { get; }
    }

    public interface INetFwPolicy
    {
        INetFwProfile CurrentProfile { get; }
    }

    public interface INetFwMgr
    {
        INetFwPolicy LocalPolicy { get; }
    }

    public interface INetFwRule
    {
        string Name { get; set; }
        string ApplicationName { get; set; }
        int Protocol { get; set; }
        bool Enabled { get; set; }
    }

    public interface INetFwRules
    {
        void Add(INetFwRule rule);
        void Remove(string name);
    }

    public interface INetFwPolicy2
    {
        INetFwRules Rules { get; }
    }
}
