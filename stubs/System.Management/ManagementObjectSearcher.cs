// Stand-in for System.Management's ManagementObjectSearcher, compiled into the program off Windows
// only (Mono's throws NotImplementedException). It answers SettingsManager's one query,
// "SELECT ProcessorId FROM Win32_Processor", from /proc/cpuinfo: on x86 the processor signature
// from family, model and stepping; on Arm the main ID register from implementer, variant, part
// and revision.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace System.Management
{
    public class ManagementObjectSearcher
    {
        private readonly string query;

        public ManagementObjectSearcher(string query)
        {
            this.query = query;
        }

        public ManagementObjectCollection Get()
        {
            if (!query.Trim().Equals("SELECT ProcessorId FROM Win32_Processor", StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException(query);

            var processors = new List<ManagementObject>();
            var fields = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines("/proc/cpuinfo").Concat(new[] { "" }))
            {
                int colon = line.IndexOf(':');
                if (colon > 0)
                {
                    fields[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                }
                else if (fields.Count > 0)
                {
                    string id = ProcessorId(fields);
                    if (id != null)
                        processors.Add(new ManagementObject(id));
                    fields.Clear();
                }
            }
            return new ManagementObjectCollection(processors);
        }

        private static string ProcessorId(Dictionary<string, string> f)
        {
            if (f.ContainsKey("cpu family"))
            {
                int family = Number(f, "cpu family"), model = Number(f, "model"), stepping = Number(f, "stepping");
                int signature = (Math.Max(family - 15, 0) << 20) | ((model >> 4) << 16) | (Math.Min(family, 15) << 8) | ((model & 15) << 4) | (stepping & 15);
                return signature.ToString("X16", CultureInfo.InvariantCulture);
            }
            if (f.ContainsKey("CPU implementer"))
            {
                long midr = ((long)Number(f, "CPU implementer") << 24) | ((long)Number(f, "CPU variant") << 20) | (0xFL << 16) | ((long)Number(f, "CPU part") << 4) | (long)Number(f, "CPU revision");
                return midr.ToString("X16", CultureInfo.InvariantCulture);
            }
            return null;
        }

        private static int Number(Dictionary<string, string> f, string key)
        {
            string value;
            if (!f.TryGetValue(key, out value))
                return 0;
            return value.StartsWith("0x", StringComparison.OrdinalIgnoreCase)
                ? int.Parse(value.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture)
                : int.Parse(value, CultureInfo.InvariantCulture);
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> objects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            this.objects = objects;
        }

        public IEnumerator GetEnumerator()
        {
            return objects.GetEnumerator();
        }
    }

    public class ManagementObject
    {
        private readonly string processorId;

        internal ManagementObject(string processorId)
        {
            this.processorId = processorId;
        }

        public object this[string propertyName]
        {
            get { return propertyName == "ProcessorId" ? processorId : null; }
        }
    }
}
