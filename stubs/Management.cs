/*
 * Stand-in for System.Management (WMI) on Mono, whose ManagementObjectSearcher.Get throws
 * NotImplementedException. Compiled into non-Windows builds only, with the members that
 * SerialPorts calls. The only plug and play devices here are the board stand-ins
 * (stubs/board.py) running in the working directory: each one makes its port COMn and a file
 * COMn.device holding the device name it gives itself.
 */
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
    public class ManagementObjectSearcher : IDisposable
    {
        public ManagementObjectSearcher(string queryString)
        {
        }

        public ManagementObjectCollection Get()
        {
            ManagementObjectCollection found = new ManagementObjectCollection();
            foreach (string deviceFile in Directory.GetFiles(Directory.GetCurrentDirectory(), "COM*.device"))
            {
                if (File.Exists(Path.ChangeExtension(deviceFile, null)))
                {
                    found.Add(new ManagementObject(File.ReadAllText(deviceFile).Trim()));
                }
            }
            return found;
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObjectCollection : List<ManagementObject>
    {
    }

    public class ManagementObject
    {
        private readonly string name;

        public ManagementObject(string name)
        {
            this.name = name;
        }

        public object this[string propertyName]
        {
            get { return "Name".Equals(propertyName) ? name : null; }
        }
    }
}
