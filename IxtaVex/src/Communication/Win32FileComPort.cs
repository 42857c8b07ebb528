// The serial port class the loggers on a USB-to-UART bridge (MicroLite I) and the DataNet receiver are read through; callers name it in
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
        // A device without modem lines (a pseudo-terminal): System.IO.Ports can't open it, so it is read and
        // written as a file, a background thread keeping what arrives.
        private FileStream terminal;
        private readonly List<byte> received = new List<byte>();
        private System.Threading.Thread terminalReader;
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
                try
                {
                    port.Open();
                }
                catch (IOException)
                {
                    port = null;
                    OpenTerminal();
                }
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
            return (port != null && port.IsOpen) || terminal != null;
        }

        private void OpenTerminal()
        {
            FileStream stream = new FileStream(PortName, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
            terminal = stream;
            lock (received) received.Clear();
            terminalReader = new System.Threading.Thread(delegate ()
            {
                byte[] chunk = new byte[256];
                try
                {
                    int n;
                    while ((n = stream.Read(chunk, 0, chunk.Length)) > 0)
                        lock (received) for (int i = 0; i < n; i++) received.Add(chunk[i]);
                }
                catch (Exception) { }
            });
            terminalReader.IsBackground = true;
            terminalReader.Start();
        }

        public void Close()
        {
            try
            {
                if (port != null)
                    port.Close();
                if (terminal != null)
                    terminal.Close();
            }
            catch (Exception e)
            {
                Fault = e.Message;
            }
            port = null;
            terminal = null;
        }

        /// <summary>Changes the baud rate; false when an open port refuses it.</summary>
        public bool SetSettings(int BaudRate)
        {
            baudRate = BaudRate;
            if (!IsOpen() || port == null)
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
                if (terminal != null)
                    lock (received) return (uint)received.Count;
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
                if (terminal != null)
                {
                    lock (received)
                    {
                        int n = Math.Min(count, received.Count);
                        received.CopyTo(0, Buffer, 0, n);
                        received.RemoveRange(0, n);
                        BytesRead = (uint)n;
                    }
                    return BytesRead == count;
                }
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
                if (terminal != null)
                {
                    terminal.Write(Data, 0, (int)Count);
                    terminal.Flush();
                    BytesSent = Count;
                    return true;
                }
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
