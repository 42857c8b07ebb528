/*
 * Holds Win32 device-change message constants and structure layouts, and TCPDeviceList, a
 * serializable list of TCP-to-COM devices found by zero-padded serial numbers. Each device gets a
 * COM port number and the list's callbacks for virtual port connect and disconnect, status
 * changes, session end and logging. When a session ends, the device is closed and removed. The
 * list checks its Address on a background worker by resolving it and opening a TCP connection to
 * each address, and it queues addresses that arrive during a check. Before saving, serial numbers
 * are copied into SerializableTCPDeviceSNs. After loading, devices are rebuilt from them only once
 * both port delegates are set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;

using System.Runtime.InteropServices;
using System.ComponentModel;
using AuxiliaryLibrary;
using IxtaVex.Devices;
using IxtaVex.Settings;

namespace IxtaVex.Communication
{
    /// <summary>
    /// The constants and sequential structs match the layouts Windows uses in WM_DEVICECHANGE
    /// broadcasts, so that message data can be marshalled into them.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public class Structures
    {
        //WM_DEVICECHANGE message
        public const int WM_DEVICECHANGE = 0x0219;  // device change event        
        public const int WM_PARENTNOTIFY = 0x0210;  // for XP support
        public const int WM_LBUTTONCLICK = 0x0201;  // for XP support

        /// <summary>
        /// These are the event codes carried in wParam. The DBT_ names are aliases for the same
        /// values, so both spellings compare equal.
        /// </summary>
        public enum DeviceEvent:int
        {
            Arrival = 0x8000, DBT_DEVICEARRIVAL = Arrival,
            QueryRemove = 0x8001,
            QueryRemoveFailed = 0x8002,
            RemovePending = 0x8003,
            RemoveComplete = 0x8004, DBT_DEVICEREMOVECOMPLETE = RemoveComplete,
            Specific = 0x8005,
            Custom = 0x8006
        }

        /// <summary>
        /// Values of the device-type field in the broadcast header. The reader uses this field to
        /// choose which larger structure to read.
        /// </summary>
        public enum DeviceType:int
        {
            OEM = 0x00,
            DeviceDevice = 0x01,
            Volume = 0x02,
            Port = 0x03, DBT_DEVTYP_PORT = Port,
            Net = 0x04
        }

        /// <summary>
        /// Sequential layout keeps the fields in the declared order for marshalling. Every
        /// broadcast starts with this header.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct BroadcastHeader
        {
            public int Size;
            public DeviceType Type;
        }

        public enum VolumeFlags:int
        {
            Media = 0x1,
            Net = 0x2
        }

        /// <summary>
        /// Extends the header with a unit mask, which has one bit per drive letter with bit 0 for
        /// A, and with VolumeFlags values.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct Volume
        {
            public int Size;
            public DeviceType Type;
            public int Mask;
            public int Flags;
        }

        //COM USB structure
        [StructLayout(LayoutKind.Sequential)]
        public struct DEV_BROADCAST_PORT_Fixed
        {
            /// <summary>
            /// Only the fixed part of a port broadcast. The variable-length port name that follows
            /// it in memory is not included.
            /// </summary>
            public UInt32 dbcp_size;
            public UInt32 dbcp_devicetype;
            public UInt32 dbcp_reserved;
        }
    }

    /// <summary>
    /// TCPDeviceList
    /// </summary>
    [Serializable]
    public class TCPDeviceList : IxtaVex.Devices.SList<TCPToComDevice>, ISerializable
    {
        /// <summary>
        /// Both delegates must be set for Initialized to be true. Each device receives them when it
        /// is created or rewired.
        /// </summary>
        public VirtualPortConnectionDelegate VirtualPortConnected;
        public VirtualPortConnectionDelegate VirtualPortDisconnected;
        
        /// <summary>
        /// Gives "COM" plus each device's port number. A device without a port shows as "COM-1".
        /// </summary>
        public string[] AssignedCOMPorts { get { return this.Select(device => "COM" + device.AllocatedComPort).ToArray(); } }
        public event OnStatusChangedDelegate OnStatusChangedEvent;
        public event InfoMessageEventHandler InfoMessageEvent;
        
        public object SyncLock = new object();
        public bool Verified { get; protected set; }

        /// <summary>
        /// A new array on each read, so callers can add or remove devices while looping over it.
        /// </summary>
        public string[] SocketDevicesSNs { get { return this.Cast<TCPToComDevice>().Select(DeviceInfo => DeviceInfo.SerialNumber).ToArray(); } }
        /// <summary>
        /// Filled only before serialization and by the deserialization constructor.
        /// InitializeSerializedSNs reads it.
        /// </summary>
        public List<string> SerializableTCPDeviceSNs = new List<string>();

        private string _SoftwareVersion;
        public string SoftwareVersion { get { return _SoftwareVersion; } set { _SoftwareVersion = value; } }

        private string _Address;
        /// <summary>
        /// Any value other than an empty string starts a background check, so VerificationWorker
        /// must already exist.
        /// </summary>
        public string Address { get { return _Address; } set { _Address = value; if (value != String.Empty) VerifyAddress(value); } }

        private IPAddress[] _IPs;
        public IPAddress[] IPs { get { return _IPs; } protected set { _IPs = value; } }
        
        private uint _Port;
        public uint Port { get { return _Port; } set { _Port = value; } }
        
        public bool Initialized
        {
            get
            {
                return VirtualPortConnected != null && VirtualPortDisconnected != null;
            }
        }

        /// <summary>
        /// Compares strings exactly, so the serial number must be in its standardized form ("123"
        /// will not match "00000123"). Returns null when none matches and throws when more than one
        /// matches.
        /// </summary>
        public TCPToComDevice this[string SN]
        {
            get
            {
                var device = this.Where(deviceinfo => deviceinfo.SerialNumber == SN).ToArray();
                if (device.Length > 1)
                    throw new Exception("Multiple devices with SN [" + SN + "] found");
                else if (device.Length == 0)
                    return null;
                return device[0];
            }
        }

        public TCPDeviceList(VirtualPortConnectionDelegate VPConnected, VirtualPortConnectionDelegate VPDisconnected)
        {
            Initialize(VPConnected, VPDisconnected);
        }

        /// <summary>
        /// The worker is created before Address is set, because the Address setter starts
        /// verification.
        /// </summary>
        public TCPDeviceList(uint Port, string Address, string SoftwareVersion, VirtualPortConnectionDelegate VPConnected, VirtualPortConnectionDelegate VPDisconnected)
        {
            InitializeVerificationWorker();
            this.Port = Port;
            this.Address = Address;
            this.SoftwareVersion = SoftwareVersion;
            Initialize(VPConnected, VPDisconnected);            
        }

        /// <summary>
        /// Also builds the devices from saved serial numbers, so calling it after deserialization
        /// completes the restore.
        /// </summary>
        public void Initialize(VirtualPortConnectionDelegate VPConnected, VirtualPortConnectionDelegate VPDisconnected)
        {
            this.VirtualPortConnected = VPConnected;
            this.VirtualPortDisconnected = VPDisconnected;
            InitializeSerializedSNs();
        }

        public void InitializeVerificationWorker()
        {
            if (VerificationWorker == null)
            {
                VerificationWorker = new BackgroundWorker();
                VerificationWorker.DoWork += new DoWorkEventHandler(VerificationWorker_DoWork);
                VerificationWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(VerificationWorker_RunWorkerCompleted);
                VerificationWorker.WorkerSupportsCancellation = true;
            }
        }

        /// <summary>
        /// For each saved serial number, a missing device is created with a new port. A device
        /// already present gets its delegates wired again, and the DeviceInfo of every device is
        /// refreshed again each time.
        /// </summary>
        private void InitializeSerializedSNs()
        {
            if (!Initialized)
                return;
            foreach (string SN in SerializableTCPDeviceSNs)
            {
                if (!SocketDevicesSNs.Contains(SN))
                {
                    Add(SN);
                }
                else
                {
                    this[SN].InitializeDelegates(this, VirtualPortConnected, VirtualPortDisconnected, OnStatusChanged, OnSessionEnded, WriteToLog);
                    AssignDeviceInfos();
                }
            }
        }

        /// <summary>
        /// Matches the settings devices to TCP devices by standardized serial number. A DeviceInfo
        /// is assigned only when the reference differs.
        /// </summary>
        private void AssignDeviceInfos()
        {
            string[] SNs = SocketDevicesSNs;
            string ConvertedSN;
            foreach (IxtaVex.Devices.GenericDevice DeviceInfo in SettingsFile.BaseSettings.DeviceInfoList)
            {
                ConvertedSN = GetStandardizedSN(DeviceInfo.SerialNumber);
                if (SNs.Contains(ConvertedSN))
                    if (this[ConvertedSN].DeviceInfo != DeviceInfo)
                        this[ConvertedSN].DeviceInfo = DeviceInfo;
            }
        }

        /// <summary>
        /// The device must already be in the list, because the indexer is used. If several settings
        /// entries match, the last one wins.
        /// </summary>
        private void AssignDeviceInfo(string SerialNumber)
        {
            foreach (IxtaVex.Devices.GenericDevice DeviceInfo in SettingsFile.BaseSettings.DeviceInfoList)
            {
                string ConvertedSN = GetStandardizedSN(DeviceInfo.SerialNumber);
                if (ConvertedSN == SerialNumber)
                    this[SerialNumber].DeviceInfo = DeviceInfo;
            }
        }

        /// <summary>
        /// Passed to each device, so when its session ends the device is closed and removed from
        /// this list.
        /// </summary>
        private void OnSessionEnded(TCPToComDevice TCPIPDevice)
        {
            Remove(TCPIPDevice.SerialNumber);
        }

        /// <summary>
        /// Returns null when the serial number already exists, when no port is free, or when
        /// construction throws. The device is added to the list before AssignDeviceInfo, because
        /// that method looks the device up through the indexer.
        /// </summary>
        public TCPToComDevice Add(string SerialNumber)
        {
            if (!SocketDevicesSNs.Contains(SerialNumber))
            {
                int AllocatedComPort = GetAvailableComPort();
                if (AllocatedComPort == -1)
                    return null;
                try
                {
                    TCPToComDevice TCPIPDevice = new TCPToComDevice(this, AllocatedComPort, SerialNumber, VirtualPortConnected, VirtualPortDisconnected, OnSessionEnded, OnStatusChanged, WriteToLog);
                    Add(TCPIPDevice);
                    AssignDeviceInfo(SerialNumber);
                    return TCPIPDevice;
                }
                catch (Exception e)
                {
                    GenericDevice.WriteToLog("ERROR TCPDeviceList Add - " + e.Message);
                }
            }
            return null;
        }

        /// <summary>
        /// Closes the device before removing it. When the serial number is not in the list, an
        /// exception is thrown.
        /// </summary>
        public void Remove(string SerialNumber)
        {
            if (SocketDevicesSNs.Contains(SerialNumber))
            {
                TCPToComDevice SocketDevice = this.Where(socketdevice => socketdevice.SerialNumber == SerialNumber).ToArray()[0];
                SocketDevice.Close(true);
                base.Remove(SocketDevice);
            }
            else
                throw new Exception("TCPToComDevice already exists");
        }

        public bool Contains(string SerialNumber)
        {
            return SocketDevicesSNs.Contains(SerialNumber);
        }

        /// <summary>
        /// Example: existing {A,B} and requested {B,C} add C and then remove A. ExistingNames is
        /// taken before the adds, so the new C is never checked for removal.
        /// </summary>
        public void Sync(string[] SerialNumbers)
        {
            string[] ExistingNames = SocketDevicesSNs;
            foreach (string s in SerialNumbers)
                if (!ExistingNames.Contains(s))
                    Add(s);
            foreach (string s in ExistingNames)
                if (!SerialNumbers.Contains(s))
                    Remove(s);
        }

        public void ConnectAll()
        {
            foreach (TCPToComDevice Device in this)
                Connect(Device.SerialNumber);
        }

        public void DisconnectAll()
        {
            foreach (TCPToComDevice Device in this)
                Disconnect(Device.SerialNumber);
        }

        public void Disconnect(string SerialNumber)
        {
            this[SerialNumber].Close(true);
        }

        /// <summary>
        /// A device not yet wired gets the list's delegates first. A port of -1 means none is
        /// allocated, so a fresh port is picked for the reconnect.
        /// </summary>
        public void Connect(string SerialNumber)
        {
            TCPToComDevice Device = this[SerialNumber];
            if (!Device.Initialized)
                Device.InitializeDelegates(this, VirtualPortConnected, VirtualPortDisconnected, OnStatusChanged, OnSessionEnded, WriteToLog);
            if (this[SerialNumber].AllocatedComPort == -1)
                this[SerialNumber].Reconnect(GetAvailableComPort());
            else
                this[SerialNumber].Reconnect();
        }

        /// <summary>
        /// The handle is not used and only the first device receives data. On success nSent reports
        /// all of nToSend; otherwise it stays 0.
        /// </summary>
        public void Write(IntPtr handle, byte[] buf, uint nToSend, out uint nSent)
        {
            nSent = 0;
            try
            {
                if (Count > 0 && this[0].Connected)
                {
                    this[0].Write(buf);
                    nSent = nToSend;
                }
            }
            catch (Exception e)
            {
                GenericDevice.WriteToLog("ERROR TCPDeviceList Write - " + e.Message);
            }
        }

        /// <summary>
        /// Searching starts from 4.
        /// </summary>
        public static int GetAvailableComPort()
        {
            return GetNextAvailableComPort(4);
        }
        
        /// <summary>
        /// The loop runs from AllocatedComPort up to 254, which for a start of 4 is 251 passes.
        /// Each pass draws a random number from 0 to 254 and returns it when no listed port is
        /// named "COM" plus that number. If every draw is taken, it throws. Convert.ToByte throws
        /// for a start below 0 or above 255.
        /// </summary>
        public static int GetNextAvailableComPort(int AllocatedComPort)
        {
            var AvailablePorts = AuxiliaryLibrary.COMPortInfo.GetCOMPortsInfo();
            for (byte b = Convert.ToByte(AllocatedComPort); b < 255; b++)
            {
                Random PortIndexRandomizer = new Random();
                int PortIndex = PortIndexRandomizer.Next(255);
                var AvailablePortsArray = AvailablePorts.Cast<COMPortInfo>().Where(port => port.Name == "COM" + PortIndex).ToArray();
                if (AvailablePortsArray.Count() == 0)
                    return PortIndex;
            }
            throw new Exception("No more available ports");
        }

        /// <summary>
        /// Gives an empty string when no device has that serial number.
        /// </summary>
        public string GetStatus(string SN)
        {
            TCPToComDevice device = Find(item => item.SerialNumber == SN);
            if (device != null)
                return device.Status;
            return string.Empty;
        }

        public void Close()
        {
            foreach (TCPToComDevice device in this)
                device.Close(true);
        }

        #region Events

        protected void OnStatusChanged(string SN, string Status)
        {
            if (OnStatusChangedEvent != null)
                OnStatusChangedEvent(SN, Status);
        }

        /// <summary>
        /// Attaches a newly listed settings device to the TCP device with the matching standardized
        /// serial number, if there is one.
        /// </summary>
        public void OnDeviceAddedToList(IxtaVex.Devices.GenericDevice Item)
        {
            TCPToComDevice TCPIPDevice = this[GetStandardizedSN(Item.SerialNumber)];
            if (TCPIPDevice != null)
                TCPIPDevice.DeviceInfo = Item;
        }

        #endregion

        #region Logging

        /// <summary>
        /// Clears APILog before passing the message on. Without subscribers the message is dropped.
        /// </summary>
        public void WriteToLog(object sender, InfoMessageEventArgs e)
        {
			if (InfoMessageEvent != null)
            {
                e.APILog = false;
                InfoMessageEvent(sender, e);
            }
        }

        /// <summary>
        /// Works on the list held in the global settings, not on this instance, and creates the
        /// device there when it is missing.
        /// </summary>
        public TCPToComDevice GetTCPToComDevice(uint SerialNumber)
        {
            TCPToComDevice TCPIPDevice = SettingsFile.BaseSettings.TCPToComDeviceList[GetStandardizedSN(SerialNumber)];
            if (TCPIPDevice == null)
                TCPIPDevice = SettingsFile.BaseSettings.TCPToComDeviceList.Add(GetStandardizedSN(SerialNumber));
            return TCPIPDevice;
        }

        public TCPToComDevice GetTCPToComDeviceIfExists(uint SerialNumber)
        {
            return SettingsFile.BaseSettings.TCPToComDeviceList[GetStandardizedSN(SerialNumber)];
        }

        /// <summary>
        /// Example: 123 becomes "00000123". Numbers with eight or more digits are left as they are.
        /// </summary>
        public static string GetStandardizedSN(uint SN)
        {
            return SN.ToString().PadLeft(8, '0');
        }

        #endregion

        #region Address Verification Methods - Pinging

        protected BackgroundWorker VerificationWorker;
        /// <summary>
        /// Holds addresses set while a check is running. They are checked in order after it
        /// finishes.
        /// </summary>
        private Queue<string> AddressesToVerify = new Queue<string>();

        /// <summary>
        /// When a check is already running, it is asked to cancel and the address is queued. The
        /// completed handler then starts the queued one. Example: setting A and then B during A's
        /// check cancels A, and B runs next.
        /// </summary>
        private void VerifyAddress(string address)
        {
            if (VerificationWorker.IsBusy)
            {
                VerificationWorker.CancelAsync();
                AddressesToVerify.Enqueue(address);
            }
            else
                VerificationWorker.RunWorkerAsync(address);
        }

        /// <summary>
        /// Verify always runs to the end, even if cancellation is asked for, and sets Verified and
        /// the IP addresses from the worker thread. Cancellation is only reported afterwards.
        /// </summary>
        private void VerificationWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            string address = e.Argument as string;

            Verified = Verify(address, Port, out _IPs);

            e.Cancel = VerificationWorker.CancellationPending;
        }

        private void VerificationWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A check that was cancelled and found nothing clears Address when no newer address
            // is waiting; assigning an empty string starts no new check.
            if (e.Cancelled && !Verified && AddressesToVerify.Count == 0)
                Address = string.Empty;
            // Starts one queued address per completion, in first-in, first-out order.
            if (AddressesToVerify.Count > 0)
                VerificationWorker.RunWorkerAsync(AddressesToVerify.Dequeue());
        }

        /// <summary>
        /// Same check; the resolved addresses are thrown away.
        /// </summary>
        public static bool Verify(string DNSOrIP, uint Port)
        {
            System.Net.IPAddress[] Trash; // will be discarded
            return Verify(DNSOrIP, Port, out Trash);
        }

        public static bool Verify(string DNSOrIP, uint Port, out System.Net.IPAddress[] ipAddresses)
        {
            // First tries to resolve the text as a host name. If no connection succeeds, it tries
            // it as a literal IP address. Each failing attempt sets ipAddresses to null.
            return VerifyDNS(DNSOrIP, Port, out ipAddresses) || VerifyIP(DNSOrIP, Port, out ipAddresses);
        }

        private static bool VerifyIP(string DNSOrIP, uint Port, out System.Net.IPAddress[] ipAddresses)
        {
            try
            {
                // Parse throws for text that is not an IP address. The exception is caught and
                // ipAddresses becomes null.
                System.Net.IPAddress[] localipAddresses = new System.Net.IPAddress[] { System.Net.IPAddress.Parse(DNSOrIP) };
                bool pinged = VerifyDNSOrIP(localipAddresses, Port);
                if (pinged)
                    ipAddresses = localipAddresses;
                else
                    throw new Exception("Not an ip address");
            }
            catch (Exception)
            {
                ipAddresses = null;
            }
            return ipAddresses != null;
        }

        private static bool VerifyDNS(string DNSOrIP, uint Port, out System.Net.IPAddress[] ipAddresses)
        {
            try
            {
                System.Net.IPAddress[] localipAddresses = System.Net.Dns.GetHostEntry(DNSOrIP).AddressList;
                bool pinged = VerifyDNSOrIP(localipAddresses, Port);
                if (pinged)
                    ipAddresses = localipAddresses;
                else
                    throw new Exception("Not a DNS address");
            }
            catch (Exception)
            {
                ipAddresses = null;
            }
            return ipAddresses != null;
        }

        /// <summary>
        /// Tries the addresses in order. The first TCP connection that succeeds is closed at once
        /// and gives true, and connection errors are ignored.
        /// </summary>
        private static bool VerifyDNSOrIP(System.Net.IPAddress[] IPAddresses, uint Port)
        {
            foreach(System.Net.IPAddress IPAddress in IPAddresses)
            {
                System.Net.IPEndPoint endpoint = new System.Net.IPEndPoint(IPAddress, (int)Port);

                System.Net.Sockets.Socket socket = null;

                try
                {
                    socket = new System.Net.Sockets.Socket(endpoint.AddressFamily, System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
                    socket.ReceiveTimeout = 30000;
                    socket.Connect(endpoint);
                }
                catch (Exception) { }

                if (socket != null && socket.Connected)
                {
                    socket.Close();
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region ISerializable Members

        /// <summary>
        /// The worker is created before Address is read, because the setter starts verification. If
        /// a value fails to read, the error is logged and the fields after it keep their defaults.
        /// </summary>
        public TCPDeviceList(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
           : base(info, ctxt)
        {
            try
            {
                InitializeVerificationWorker();
                Port = (uint)info.GetValue("Port", typeof(uint));
                SoftwareVersion = (string)info.GetValue("SoftwareVersion", typeof(string));
                Address = (string)info.GetValue("Address", typeof(string));
                SerializableTCPDeviceSNs = (List<string>)info.GetValue("SerializableTCPDeviceSNs", typeof(List<string>));
            }
            catch (Exception exception)
            {
                GenericDevice.WriteToLog("ERROR TCPDeviceList TCPDeviceList - " + exception.Message);
            }
        }

        /// <summary>
        /// EventHandler for initialization of this object upon deserialization
        /// </summary>
        /// <param name="ctxt"></param>
        [System.Runtime.Serialization.OnDeserialized]
        public void OnDeserialization(System.Runtime.Serialization.StreamingContext ctxt)
        {
            // The deserialization constructor does not set the port delegates. So this does
            // nothing unless they have been set since then, and Initialize performs the same step
            // later.
            if(Initialized)
                InitializeSerializedSNs();
        }

        [System.Runtime.Serialization.OnSerializing]
        public void OnSerialization(System.Runtime.Serialization.StreamingContext ctxt)
        {
            // Copies the current serial numbers so the saved list matches the devices held at that
            // moment.
            SerializableTCPDeviceSNs.Clear();
            SerializableTCPDeviceSNs.AddRange(SocketDevicesSNs);
        }

        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
        {
            try
            {
                // The keys written here are the same ones the deserialization constructor reads
                // back.
                base.GetObjectData(info, ctxt);
                info.AddValue("Port", Port, typeof(int));
                info.AddValue("SoftwareVersion", SoftwareVersion, typeof(string));
                info.AddValue("Address", Address, typeof(string));
                info.AddValue("SerializableTCPDeviceSNs", SerializableTCPDeviceSNs, typeof(List<string>));
            }
            catch (Exception exception)
            {
                GenericDevice.WriteToLog("ERROR TCPDeviceList GetObjectData - " + exception.Message);
            }
        }

        #endregion
    }
}
