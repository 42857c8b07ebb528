// Stands in for the maker's AuxiliaryLibrary (closed and absent): AuxiliaryLibrary.COMPortInfo, the list of the
// machine's serial ports. Written from its callers; the ports come from System.IO.Ports.
using System;
using System.Collections.Generic;
using System.IO.Ports;

namespace AuxiliaryLibrary
{
    public class COMPortInfo
    {
        public COMPortInfo(string Name)
        {
            this.Name = Name;
        }

        /// <summary>The port name the serial port classes open ("COM3"; "/dev/ttyUSB0" on Unix).</summary>
        public string Name { get; private set; }

        /// <summary>The serial ports of this machine, sorted by name.</summary>
        public static List<COMPortInfo> GetCOMPortsInfo()
        {
            List<COMPortInfo> ports = new List<COMPortInfo>();
            string[] names;
            try { names = SerialPort.GetPortNames(); }
            catch (Exception) { names = new string[0]; }
            Array.Sort(names, StringComparer.OrdinalIgnoreCase);
            foreach (string name in names)
                ports.Add(new COMPortInfo(name));
            return ports;
        }
    }
}
