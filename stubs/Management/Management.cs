// 替代品：WMI（System.Management）。Mono 的 System.Management 会抛出 NotImplementedException，
// 这里只含 EnvConfig 调用的成员，从本机读出 Win32_Processor 与 Win32_NetworkAdapterConfiguration。
// 仅在非 Windows 上编译进 InstallService；Windows 上用框架自带的 System.Management。
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace System.Management
{
    public class ConnectionOptions
    {
    }

    public class ManagementScope
    {
        public ManagementScope(string path, ConnectionOptions options)
        {
        }
    }

    public class ObjectQuery
    {
        internal string ClassName;

        public ObjectQuery(string query)
        {
            // A WHERE clause stays in the class name here, which leaves the result empty; WMI
            // filters by it.
            ClassName = query.Substring(query.ToLower().LastIndexOf(" from ") + 6).Trim();
        }
    }

    public class ManagementObjectSearcher
    {
        private ObjectQuery query;

        public ManagementObjectSearcher(ManagementScope scope, ObjectQuery query)
        {
            this.query = query;
        }

        public ManagementObjectCollection Get()
        {
            return new ManagementObjectCollection(query.ClassName);
        }
    }

    public class ManagementClass
    {
        private string className;

        public ManagementClass(string path)
        {
            className = path;
        }

        public ManagementObjectCollection GetInstances()
        {
            return new ManagementObjectCollection(className);
        }
    }

    public class ManagementObject
    {
        //WMI 属性名不区分大小写
        internal Dictionary<string, object> Properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public object this[string propertyName]
        {
            get { return Properties[propertyName]; }
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private List<ManagementObject> items = new List<ManagementObject>();

        internal ManagementObjectCollection(string className)
        {
            // Other classes give an empty collection here; WMI throws for an unknown class.
            if (className.Equals("Win32_Processor", StringComparison.OrdinalIgnoreCase))
            {
                ManagementObject mo = new ManagementObject();
                mo.Properties["AddressWidth"] = (ushort)(Environment.Is64BitOperatingSystem ? 64 : 32);
                items.Add(mo);
            }
            else if (className.Equals("Win32_NetworkAdapterConfiguration", StringComparison.OrdinalIgnoreCase))
            {
                foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
                {
                    // Only running non-loopback adapters are listed, all with IPEnabled true; WMI
                    // also lists other adapters with IPEnabled false.
                    if (ni.OperationalStatus != OperationalStatus.Up || ni.NetworkInterfaceType == NetworkInterfaceType.Loopback) continue;
                    ManagementObject mo = new ManagementObject();
                    mo.Properties["IPEnabled"] = true;
                    //与 WMI 相同，IPv4 地址在前
                    mo.Properties["IPAddress"] = ni.GetIPProperties().UnicastAddresses
                        .OrderBy(a => a.Address.AddressFamily != AddressFamily.InterNetwork)
                        .Select(a => a.Address.ToString()).ToArray();
                    items.Add(mo);
                }
            }
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }
}
