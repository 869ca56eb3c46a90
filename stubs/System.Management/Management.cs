// Stand-in for the framework's System.Management (WMI), which Mono does not implement.
// It answers only the three WMI classes this program reads, from this machine:
// Win32_Processor.ProcessorId, Win32_DiskDrive.Model and
// Win32_NetworkAdapterConfiguration IPEnabled/MacAddress.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;

namespace System.Management
{
    public class ManagementObject : IDisposable
    {
        readonly Dictionary<string, object> values;

        internal ManagementObject(Dictionary<string, object> values)
        {
            this.values = values;
        }

        public object this[string name]
        {
            // A name that is not stored throws KeyNotFoundException here, where the framework's
            // ManagementObject throws ManagementException.
            get { return values[name]; }
        }

        public PropertyDataCollection Properties
        {
            get { return new PropertyDataCollection(values); }
        }

        public void Dispose() { }
    }

    public class PropertyData
    {
        public object Value { get; internal set; }
    }

    public class PropertyDataCollection
    {
        readonly Dictionary<string, object> values;

        internal PropertyDataCollection(Dictionary<string, object> values)
        {
            this.values = values;
        }

        public PropertyData this[string name]
        {
            get { return new PropertyData { Value = values[name] }; }
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        readonly List<ManagementObject> items;

        internal ManagementObjectCollection(List<ManagementObject> items)
        {
            this.items = items;
        }

        public int Count
        {
            get { return items.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class ManagementClass : IDisposable
    {
        readonly string className;

        public ManagementClass(string path)
        {
            className = path;
        }

        public ManagementObjectCollection GetInstances()
        {
            var list = new List<ManagementObject>();
            switch (className)
            {
                case "Win32_Processor":
                    list.Add(Item("ProcessorId", ProcessorId()));
                    break;
                case "Win32_DiskDrive":
                    foreach (string model in DiskModels())
                        list.Add(Item("Model", model));
                    break;
                case "Win32_NetworkAdapterConfiguration":
                    foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
                    {
                        byte[] mac = ni.GetPhysicalAddress().GetAddressBytes();
                        // IPEnabled here means the adapter is up, not loopback and has a hardware
                        // address; WMI instead reports whether TCP/IP is bound.
                        bool enabled = ni.OperationalStatus == OperationalStatus.Up
                            && ni.NetworkInterfaceType != NetworkInterfaceType.Loopback && mac.Length > 0;
                        list.Add(new ManagementObject(new Dictionary<string, object>
                        {
                            { "IPEnabled", enabled },
                            { "MacAddress", string.Join(":", mac.Select(b => b.ToString("X2"))) }
                        }));
                    }
                    break;
                default:
                    throw new ManagementException("Not found: " + className);
            }
            return new ManagementObjectCollection(list);
        }

        static ManagementObject Item(string name, object value)
        {
            return new ManagementObject(new Dictionary<string, object> { { name, value } });
        }

        // CPU family, model and stepping from /proc/cpuinfo, as hex
        static string ProcessorId()
        {
            string text = File.Exists("/proc/cpuinfo") ? File.ReadAllText("/proc/cpuinfo") : "";
            string id = "";
            foreach (string key in new[] { "cpu family", "model", "stepping" })
            {
                string line = text.Split('\n').FirstOrDefault(l => l.Split(':')[0].Trim() == key);
                int n;
                int.TryParse(line == null ? "" : line.Split(':')[1].Trim(), out n);
                // Each value becomes four hex digits, so 6, 158 and 10 give 0006009E000A; a key
                // that is not found or not a number adds 0000.
                id += n.ToString("X4");
            }
            return id;
        }

        static IEnumerable<string> DiskModels()
        {
            if (!Directory.Exists("/sys/block")) yield break;
            foreach (string dir in Directory.GetDirectories("/sys/block"))
            {
                string file = Path.Combine(dir, "device/model");
                if (File.Exists(file)) yield return File.ReadAllText(file).Trim();
            }
        }

        public void Dispose() { }
    }

    public class ManagementException : SystemException
    {
        public ManagementException(string message) : base(message) { }
    }
}
