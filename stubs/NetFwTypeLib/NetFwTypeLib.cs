// 替代品：Windows 防火墙类型库 NetFwTypeLib 的互操作类型，只含 NetFwAddPorts 用到的类型与成员。
// 仅在非 Windows 上编译；Windows 上引用真实的 COM 类型库。
using System.Collections;

namespace NetFwTypeLib
{
    public enum NET_FW_IP_PROTOCOL_
    {
        NET_FW_IP_PROTOCOL_TCP = 6,
        NET_FW_IP_PROTOCOL_UDP = 17
    }

    public enum NET_FW_SCOPE_
    {
        NET_FW_SCOPE_ALL = 0
    }

    public interface INetFwOpenPort
    {
        string Name { get; set; }
        int Port { get; set; }
        NET_FW_IP_PROTOCOL_ Protocol { get; set; }
        NET_FW_SCOPE_ Scope { get; set; }
        bool Enabled { get; set; }
    }

    /// <summary>
    /// Only Add here; the Windows interface also has Count, Item and Remove.
    /// </summary>
    public interface INetFwOpenPorts : IEnumerable
    {
        void Add(INetFwOpenPort Port);
    }

    public interface INetFwProfile
    {
        INetFwOpenPorts GloballyOpenPorts { get; }
    }

    public interface INetFwPolicy
    {
        INetFwProfile CurrentProfile { get; }
    }

    public interface INetFwMgr
    {
        INetFwPolicy LocalPolicy { get; }
    }
}
