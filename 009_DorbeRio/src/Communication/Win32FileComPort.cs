// The serial port class the loggers on a USB-to-UART bridge (MicroLite I) are read through; callers name it in
// IxtaVex.Communication (DorbeRio's SerialPortList and MicroLiteIDevice, DataNetAPI's SerialPortManager) and no
// file held it. Written over System.IO.Ports.SerialPort: 8 data bits, no parity, one stop bit, no handshake.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using AuxiliaryLibrary;

namespace IxtaVex.Communication
{
    public class Win32FileComPort
    {
        private SerialPort port;
        private int baudRate = 9600;

        public string PortName { get; set; }
        /// <summary>The text of the last failure (open, read, write, settings), or empty.</summary>
        public string Fault { get; private set; }

        public Win32FileComPort()
        {
            Fault = string.Empty;
        }

        /// <summary>Takes effect at once on an open port, otherwise at the next Open.</summary>
        public int BaudRate
        {
            get { return baudRate; }
            set { SetSettings(value); }
        }

        public bool Open(string PortName)
        {
            this.PortName = PortName;
            return Open();
        }

        public bool Open()
        {
            try
            {
                if (IsOpen())
                    Close();
                port = new SerialPort(PortName, baudRate, Parity.None, 8, StopBits.One);
                port.Handshake = Handshake.None;
                port.ReadTimeout = 500;
                port.WriteTimeout = 2000;
                port.Open();
                Fault = string.Empty;
                return true;
            }
            catch (Exception e)
            {
                Fault = e.Message;
                port = null;
                return false;
            }
        }

        public bool IsOpen()
        {
            return port != null && port.IsOpen;
        }

        public void Close()
        {
            try
            {
                if (port != null)
                    port.Close();
            }
            catch (Exception e)
            {
                Fault = e.Message;
            }
            port = null;
        }

        /// <summary>Changes the baud rate; false when an open port refuses it.</summary>
        public bool SetSettings(int BaudRate)
        {
            baudRate = BaudRate;
            if (!IsOpen())
                return true;
            try
            {
                port.BaudRate = BaudRate;
                return true;
            }
            catch (Exception e)
            {
                Fault = e.Message;
                return false;
            }
        }

        /// <summary>Bytes waiting in the input buffer; 0 on a closed port.</summary>
        public uint GetInBufferCount()
        {
            try
            {
                return IsOpen() ? (uint)port.BytesToRead : 0;
            }
            catch (Exception e)
            {
                Fault = e.Message;
                return 0;
            }
        }

        /// <summary>Reads up to Count bytes into Buffer; BytesRead tells how many came.</summary>
        public bool Read(byte[] Buffer, uint Count, out uint BytesRead)
        {
            BytesRead = 0;
            if (!IsOpen())
                return false;
            try
            {
                int count = (int)Math.Min(Count, (uint)Buffer.Length);
                while (BytesRead < count)
                {
                    int n = port.Read(Buffer, (int)BytesRead, count - (int)BytesRead);
                    if (n <= 0)
                        break;
                    BytesRead += (uint)n;
                }
                return BytesRead == count;
            }
            catch (TimeoutException)
            {
                return false;
            }
            catch (Exception e)
            {
                Fault = e.Message;
                return false;
            }
        }

        public bool WriteData(byte[] Data)
        {
            uint sent;
            return WriteData(Data, (uint)Data.Length, out sent) && sent == Data.Length;
        }

        public bool WriteData(byte[] Data, uint Count, out uint BytesSent)
        {
            BytesSent = 0;
            if (!IsOpen())
            {
                Fault = "Port " + PortName + " is not open";
                return false;
            }
            try
            {
                port.Write(Data, 0, (int)Count);
                BytesSent = Count;
                return true;
            }
            catch (Exception e)
            {
                Fault = e.Message;
                return false;
            }
        }

        /// <summary>
        /// The serial ports that belong to a USB device with this vendor and product ID (hexadecimal, as
        /// "10C4" and "EA60"). On Linux the USB IDs are read from sysfs; where they can't be read (other
        /// systems) no port is taken, so no foreign port is opened.
        /// </summary>
        public static List<COMPortInfo> GetAvaliableComPorts(string VendorId, string ProductId)
        {
            List<COMPortInfo> ports = new List<COMPortInfo>();
            foreach (COMPortInfo info in COMPortInfo.GetCOMPortsInfo())
            {
                string vid, pid;
                if (ReadUsbIds(info.Name, out vid, out pid) && HexEquals(vid, VendorId) && HexEquals(pid, ProductId))
                    ports.Add(info);
            }
            return ports;
        }

        private static bool HexEquals(string a, string b)
        {
            try { return Convert.ToUInt32(a, 16) == Convert.ToUInt32(b, 16); }
            catch (Exception) { return false; }
        }

        private static bool ReadUsbIds(string portName, out string vid, out string pid)
        {
            vid = pid = null;
            try
            {
                string dir = Path.Combine("/sys/class/tty", Path.GetFileName(portName), "device");
                if (!Directory.Exists(dir))
                    return false;
                // The tty's device is the USB interface; its parents up the tree reach the USB device.
                for (DirectoryInfo d = ResolveLink(dir); d != null; d = d.Parent)
                {
                    string v = Path.Combine(d.FullName, "idVendor"), p = Path.Combine(d.FullName, "idProduct");
                    if (File.Exists(v) && File.Exists(p))
                    {
                        vid = File.ReadAllText(v).Trim();
                        pid = File.ReadAllText(p).Trim();
                        return true;
                    }
                }
            }
            catch (Exception) { }
            return false;
        }

        private static DirectoryInfo ResolveLink(string path)
        {
            // sysfs "device" entries are symbolic links; readlink -f gives the real directory.
            string target = path;
            try
            {
                System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo("readlink", "-f \"" + path + "\"");
                psi.RedirectStandardOutput = true;
                psi.UseShellExecute = false;
                using (System.Diagnostics.Process p = System.Diagnostics.Process.Start(psi))
                {
                    string output = p.StandardOutput.ReadToEnd().Trim();
                    p.WaitForExit();
                    if (output.Length > 0)
                        target = output;
                }
            }
            catch (Exception) { }
            return new DirectoryInfo(target);
        }
    }
}
