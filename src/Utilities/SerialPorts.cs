using System;
using System.Collections.Generic;
using System.Management;
using System.Text.RegularExpressions;

namespace WELRIVAN.Utilities
{
    /// <summary>
    /// One serial port: its name (COMn) and the device name Windows gives it, which the port list
    /// shows.
    /// </summary>
    class SerialPortInfo
    {
        public String PortName;

        public String PortDescriptor;

        public SerialPortInfo(String portName, String portDescriptor)
        {
            PortName = portName;
            PortDescriptor = portDescriptor;
        }

        public override String ToString()
        {
            return PortDescriptor;
        }
    }

    class SerialPorts
    {
        /// <summary>
        /// Every present serial port. Plug and play device names of serial ports end in "(COMn)",
        /// e.g. "Talvavan USB Download 9008 (COM5)" gives COM5.
        /// </summary>
        public static SerialPortInfo[] GetPorts()
        {
            List<SerialPortInfo> ports = new List<SerialPortInfo>();
            Regex portReg = new Regex(@"\((COM\d+)\)$");
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity WHERE Name LIKE '%(COM%)'"))
            {
                foreach (ManagementObject item in searcher.Get())
                {
                    String name = (String)item["Name"];
                    Match portMatch = portReg.Match(name);
                    if (portMatch.Success)
                    {
                        ports.Add(new SerialPortInfo(portMatch.Groups[1].Value, name));
                    }
                }
            }
            return ports.ToArray();
        }
    }
}
