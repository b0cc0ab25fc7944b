// Stand-in for System.Management (WMI): Mono's build throws NotImplementedException. Only the
// members the program calls. Two classes are served:
//   Win32_PnPEntity        one entry per attached USB-serial adapter, Caption "<product> (<port>)".
//                          Adapters are files in the folder CLU_USB_DIR (default /tmp/clu-usb),
//                          one per adapter, lines: port path, VID, PID, product name.
//   Win32_OperatingSystem  Version: this machine's Environment.OSVersion.Version.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
    /// <summary>
    /// One WMI instance: a set of named properties.
    /// </summary>
    public class ManagementObject : IDisposable
    {
        private readonly Dictionary<string, object> mProperties;

        internal ManagementObject(Dictionary<string, object> inProperties)
        {
            mProperties = inProperties;
        }

        public object this[string propertyName]
        {
            get { return GetPropertyValue(propertyName); }
        }

        public object GetPropertyValue(string propertyName)
        {
            object value;
            if (!mProperties.TryGetValue(propertyName, out value))
            {
                throw new Exception("Not found: " + propertyName);
            }
            return value;
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// A WMI class, by its path ("Win32_PnPEntity" or "Win32_OperatingSystem").
    /// </summary>
    public class ManagementClass : ManagementObject
    {
        private readonly string mPath;

        public ManagementClass(string path) : base(new Dictionary<string, object>())
        {
            mPath = path;
        }

        public ManagementObjectCollection GetInstances()
        {
            List<ManagementObject> instances = new List<ManagementObject>();
            if (mPath == "Win32_PnPEntity")
            {
                string dir = Environment.GetEnvironmentVariable("CLU_USB_DIR");
                if (String.IsNullOrEmpty(dir))
                {
                    dir = "/tmp/clu-usb";
                }
                if (Directory.Exists(dir))
                {
                    string[] files = Directory.GetFiles(dir);
                    Array.Sort(files, StringComparer.Ordinal);
                    foreach (string file in files)
                    {
                        string[] lines = File.ReadAllLines(file);
                        if (lines.Length < 4)
                        {
                            continue;
                        }
                        Dictionary<string, object> properties = new Dictionary<string, object>();
                        properties["Caption"] = lines[3] + " (" + lines[0] + ")";
                        instances.Add(new ManagementObject(properties));
                    }
                }
            }
            else if (mPath == "Win32_OperatingSystem")
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties["Version"] = Environment.OSVersion.Version.ToString();
                instances.Add(new ManagementObject(properties));
            }
            else
            {
                throw new Exception("Invalid class: " + mPath);
            }
            return new ManagementObjectCollection(instances);
        }
    }

    /// <summary>
    /// The instances GetInstances found.
    /// </summary>
    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private readonly List<ManagementObject> mObjects;

        internal ManagementObjectCollection(List<ManagementObject> inObjects)
        {
            mObjects = inObjects;
        }

        public IEnumerator GetEnumerator()
        {
            return mObjects.GetEnumerator();
        }

        public void Dispose()
        {
        }
    }
}
