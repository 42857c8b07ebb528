/*
 * Manages a serial link to a data-logging device, or a TCPToComDevice link when one is set through
 * SetGSMMode. It frames outgoing commands, rebuilds incoming frames in a ring buffer, and runs a
 * timer-driven state machine that looks for the COM port and baud rate that answer a hello
 * message. Incoming bytes come either from a background worker that polls the open port every 10
 * ms or from the TCP device's callback, and both paths feed OnDataReceived.
 * AutoDetectConnectedDevice builds the port list and starts the auto-detect timer, and each tick
 * of AutoDetectTimerProcess advances AutoConnectState. OnDataReceived moves that state to
 * DeviceWasFound when a valid hello reply arrives from an activated device type. Results go out
 * through ConnectionStatusEvent, FinishedScanningComPortEvent and DataReceivedEvent.
 */
namespace DataNetAPI
{
    using AuxiliaryLibrary;
    using IxtaVex;
    using IxtaVex.Communication;
    using IxtaVex.Devices;
    using IxtaVex.Settings;
    using Microsoft.Win32;
    using SoftwareSpace;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    /// Several instances can exist, and each takes a sequential ObjectID from the static
    /// ObjectCount; the ring buffer, scan state and timers belong to each instance.
    /// </summary>
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public class SerialPortManager
    {
        /// <summary>
        /// Sleep in milliseconds between polls of the port's input queue in
        /// DataArrivedListener_DoWork.
        /// </summary>
        private const int DATA_POLLING_INTERVAL = 10;
        /// <summary>
        /// Capacity of the ring buffer SerialBuffer; all index arithmetic on it wraps modulo this
        /// value.
        /// </summary>
        private const int SerialBufferSize = 10000;
        private const int WAIT_FOR_DATA = 10;
        /// <summary>
        /// Return codes of the CP210x manufacturing library calls, which are compared against
        /// CP210x_SUCCESS; CP210x_DEVICE_NOT_FOUND is also reused in OnDataReceived as the byte
        /// value 0xFF in a hello reply.
        /// </summary>
        public const int CP210x_DEVICE_IO_FAILED = 3;
        public const int CP210x_DEVICE_NOT_FOUND = 0xff;
        public const int CP210x_FILE_ERROR = 6;
        public const int CP210x_FUNCTION_NOT_SUPPORTED = 4;
        public const int CP210x_GLOBAL_DATA_ERROR = 5;
        public const int CP210x_COMMAND_FAILED = 8;
        public const int CP210x_INVALID_ACCESS_TYPE = 9;
        public const int CP210x_INVALID_HANDLE = 1;
        public const int CP210x_INVALID_PARAMETER = 2;
        public const int CP210x_SUCCESS = 0;

        public delegate void ConnectionStatusEventHandler(object sender, EventArgs e);
        public delegate void DataReceivedEventHandler(object sender, DataReceivedEventArgs e);
        public delegate void FinishedScanningComPortEventHandler(bool DataNetDeviceFound, string SearchedPortName);
        public delegate void InfoMessageEventHandler(object sender, InfoMessageEventArgs e);

        /// <summary>
        /// Worker that runs DataArrivedListener_DoWork; its loop ends on cancellation or when
        /// SerialPortAsFile becomes null.
        /// </summary>
        private BackgroundWorker DataArrivedListener;
        /// <summary>
        /// Counts passes of the polling loop and nothing else.
        /// </summary>
        private int DataArrivedListenerCounter;
        /// <summary>
        /// Shared across instances; the constructor increments it to hand out ObjectID values 1, 2,
        /// 3 and so on.
        /// </summary>
        private static int ObjectCount = 0;
        private int ObjectID;
        /// <summary>
        /// Called by CheckRegistration when the detected type is not registered, once with the
        /// DataNet software info and once with the DaqLink info.
        /// </summary>
        public IxtaVex.Devices.DoneScanDevicesDelegate FinishedScanningForDevices;
        /// <summary>
        /// Public connection result seen by ConnectionStatusEvent listeners, kept apart from the
        /// private AutoConnectState that drives the scan.
        /// </summary>
        public AutoConnectStates ConnectionStatus;
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public LogFileForm myLogFileForm;
        private Win32FileComPort SerialPortAsFile;
        private System.Threading.Timer RecvTimer;
        private bool inReadTimer;
        /// <summary>
        /// Prepended to every outgoing frame by WriteData and searched for at the head of the ring
        /// buffer in OnDataReceived.
        /// </summary>
        public static readonly byte[] SyncHeaderByteArray = new byte[] { 0xa1, 0x2b, 0xc3, 0x4d };
        /// <summary>
        /// Number of full scans of the port list before AutoDetectTimerProcess gives up when no
        /// port name was given.
        /// </summary>
        public static readonly int MaxNumberOfRetries = 4;
        /// <summary>
        /// Ring buffer: StartSerialBufferIndex is the oldest unparsed byte and EndSerialBufferIndex
        /// the next free slot. They are equal when the buffer is empty, and both are reset to 0
        /// whenever it empties.
        /// </summary>
        private byte[] SerialBuffer;
        private int StartSerialBufferIndex;
        private int EndSerialBufferIndex;
        /// <summary>
        /// Last complete frame, starting with its length byte and ending with its checksum byte.
        /// </summary>
        private byte[] DataReceived;
        private string[] _AvailablePorts;
        /// <summary>
        /// Index into AvailablePorts of the port being tried; it is reset to 0 at the start of each
        /// scan.
        /// </summary>
        private byte PortIndex;
        private DateTime LogClock = DateTime.Now;
        /// <summary>
        /// Remaining scans; decremented each time the state machine reaches DeviceWasNotFound.
        /// </summary>
        private int Retries = 4;
        /// <summary>
        /// Name of the port opened most recently by ConnectToPort; it appears in log lines and in
        /// FinishedScanningComPortEvent.
        /// </summary>
        private string CurrentPortName;
        /// <summary>
        /// Ticks spent in WaitForReply on the current port; cleared when the scan moves to another
        /// port.
        /// </summary>
        private byte AutoConnectCounter;
        /// <summary>
        /// Optional static filter; ports for which it returns true are skipped while scanning.
        /// </summary>
        public static IsGSMCOMPortDelegate IsGSMCOMPort = null;
        /// <summary>
        /// Drives AutoDetectTimerProcess, and OnDataReceived reads it to decide whether a frame is
        /// a hello reply or data.
        /// </summary>
        private AutoConnectStates AutoConnectState;
        private System.Threading.Timer AutoDetectTimer;
        /// <summary>
        /// When true, the next ConnectToPort opens the saved LastPortName instead of
        /// AvailablePorts[PortIndex], and the next SearchInNextPort clears the flag instead of
        /// advancing PortIndex.
        /// </summary>
        private bool ConnectToLastPort;
        private TimerCallback AutoDetectTimerDelegate;
        /// <summary>
        /// Part of the IsPortOpen test; Close clears it, and ConnectToPort and the DeviceWasFound
        /// state set it again.
        /// </summary>
        private bool USBIsConnected;
        /// <summary>
        /// Set while AutoDetectTimerProcess runs, so a tick that finds it set returns at once.
        /// </summary>
        private bool infunc;
        private DateTime ReadSerialLogTime = DateTime.MinValue;
        public SerialModeEnum SerialMode;
        /// <summary>
        /// Activation states copied in EnableAutoDetectTimer(true); IsModuleActivated reads these
        /// copies, not the live settings.
        /// </summary>
        private Software.ValidationResult DaqLinkActivationState;
        private Software.ValidationResult DataNetActivationState;
        private Software.ValidationResult CoolTrakActivationState;
        /// <summary>
        /// Non-null means GSM mode: writes, reads and the open-state check go through this device
        /// instead of the serial port.
        /// </summary>
        private TCPToComDevice TCPIPDevice;
        /// <summary>
        /// Byte counters that grow only on the TCP link and are reported by
        /// GetCommunicationStatusString.
        /// </summary>
        private long ReceivedByteCount;
        private long SentByteCount;
        /// <summary>
        /// Type read from the hello reply; it chooses which activation state and registration info
        /// apply.
        /// </summary>
        private DeviceTypeEnum DetectedDeviceType;

        public event ConnectionStatusEventHandler ConnectionStatusEvent;

        public event DataReceivedEventHandler DataReceivedEvent;

        public event FinishedScanningComPortEventHandler FinishedScanningComPortEvent;

        public event InfoMessageEventHandler InfoMessageEvent;

        public bool GSMDeviceActive
        {
            get
            {
                return TCPIPDevice != null;
            }
        }

        public string[] AvailablePorts
        {
            get
            {
                return _AvailablePorts;
            }
            set
            {
                _AvailablePorts = value;
            }
        }

        /// <summary>
        /// Entry points of the CP210x manufacturing library, each returning one of the CP210x_
        /// codes above; ChangeDaqLinkSerialCode checks that the DLL sits in the application folder
        /// before calling them.
        /// </summary>
        [DllImport("CP210xManufacturing.DLL", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode, ExactSpelling = true, SetLastError = true)]
        public static extern int CP210x_GetDeviceSerialNumber(IntPtr cyHandle, [Out] byte[] lpBuffer, ref byte Length, bool ConvertToASCII);

        [DllImport("CP210xManufacturing.DLL", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode, ExactSpelling = true, SetLastError = true)]
        public static extern int CP210x_GetNumDevices(ref int lpdwNumDevices);

        [DllImport("CP210xManufacturing.DLL", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode, ExactSpelling = true, SetLastError = true)]
        public static extern int CP210x_Close(IntPtr cyHandle);

        [DllImport("CP210xManufacturing.DLL", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode, ExactSpelling = true, SetLastError = true)]
        public static extern int CP210x_SetSerialNumber(IntPtr cyHandle, [Out] byte[] lpBuffer, byte Length, bool ConvertToASCII);

        [DllImport("CP210xManufacturing.DLL", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode, ExactSpelling = true, SetLastError = true)]
        public static extern int CP210x_Open(int dwDevice, ref IntPtr cyHandle);

        [DllImport("CP210xManufacturing.DLL", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode, ExactSpelling = true, SetLastError = true)]
        public static extern int CP210x_Reset(IntPtr cyHandle);

        /// <summary>
        /// Rewrites the USB serial number of a single attached CP210x device when it reads back as
        /// exactly four bytes with a fixed content. The fourth byte is replaced, the serial is
        /// written back and read again, and the device is reset. Returns true only if the write
        /// succeeded. A missing DLL, zero or several devices, or any failed call gives false, and
        /// exceptions are shown in a message box.
        /// </summary>
        private bool ChangeDaqLinkSerialCode()
        {
            bool silSerialCodeChanged = false;
            try
            {
                int lret;
                FileInfo lfi = new FileInfo(Path.GetDirectoryName(Application.ExecutablePath) + @"\CP210xManufacturing.DLL");
                // Returning here keeps the message box in the catch from appearing when the
                // library file is simply absent.
                if (!lfi.Exists)
                {
                    return false;
                }

                Int32 NumOfDevices = 0;
                lret = CP210x_GetNumDevices(ref NumOfDevices);
                if (lret == CP210x_SUCCESS)
                {
                    // Only one attached device is handled, so device index 0 in CP210x_Open refers
                    // to it.
                    if (NumOfDevices == 1)
                    {
                        IntPtr cyHandle = new IntPtr(0x04);
                        lret = CP210x_Open(0, ref cyHandle);
                        if (lret == CP210x_SUCCESS)
                        {
                            // 63-byte buffer; the call writes the serial's actual length into
                            // NumOfBytes.
                            int Length = 0x3f;
                            byte[] SerialNumber = new byte[Length];
                            byte NumOfBytes = 0;
                            bool ConvertToASCII = true;
                            lret = CP210x_GetDeviceSerialNumber(cyHandle, SerialNumber, ref NumOfBytes, ConvertToASCII);
                            // Only a four-byte serial with exactly this content is changed; any
                            // other serial leaves the device as it was.
                            if ((lret == CP210x_SUCCESS) && (NumOfBytes == 4) && (SerialNumber[0] == 0x30) &&
                                          (SerialNumber[1] == 0x30) && (SerialNumber[2] == 0x30) && (SerialNumber[3] == 0x31))
                            {
                                SerialNumber[3] = 0x35;
                                lret = CP210x_SetSerialNumber(cyHandle, SerialNumber, NumOfBytes, ConvertToASCII);

                                if (lret == CP210x_SUCCESS)
                                {
                                    WriteToLog("USB Serial number was changed\n");
                                    // Reads the serial back after the write; only the write's
                                    // result decides the return value.
                                    CP210x_GetDeviceSerialNumber(cyHandle, SerialNumber, ref NumOfBytes, ConvertToASCII);
                                    silSerialCodeChanged = true;
                                    CP210x_Reset(cyHandle);
                                }
                            }
                        }

                        // Runs whenever exactly one device was counted, whether or not CP210x_Open
                        // succeeded.
                        lret = CP210x_Close(cyHandle);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("ChangeDaqLinkSerialCode Error\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
            }
            return silSerialCodeChanged;
        }

        /// <summary>
        /// The order matters: SerialPortAsFile must exist before the listener starts, because
        /// DataArrivedListener_DoWork loops only while it is non-null. Logger mode sets 38400 baud
        /// here, and other modes keep the port's baud until a SetCommunicationTo call.
        /// </summary>
        public SerialPortManager(SerialModeEnum SerialMode)
        {
            ObjectCount++;
            ObjectID = ObjectCount;
            this.SerialMode = SerialMode;
            SerialPortAsFile = new Win32FileComPort();
            InitializeDataArrivedListener();
            if (SerialMode == SerialModeEnum.Logger)
                SetCommunicationToLogger();
            USBIsConnected = true;
            ConnectionStatus = AutoConnectStates.DeviceWasNotFound;

            SerialBuffer = new byte[SerialBufferSize];
            StartSerialBufferIndex = EndSerialBufferIndex =  0;

            AutoDetectTimerDelegate = new TimerCallback(AutoDetectTimerProcess);
        }

        /// <summary>
        /// Replaces the polling worker with a new one and starts it at once. The old instance is
        /// disposed, but any loop still running ends only when SerialPortAsFile is null or the
        /// worker now stored in DataArrivedListener reports cancellation, because the loop reads
        /// that field.
        /// </summary>
        public void InitializeDataArrivedListener()
        {
            if (DataArrivedListener != null)
            {
                DataArrivedListener.Dispose();
            }
            DataArrivedListener = new BackgroundWorker();
            DataArrivedListener.WorkerSupportsCancellation = true;


            DataArrivedListener.DoWork +=
                new DoWorkEventHandler(DataArrivedListener_DoWork);
            DataArrivedListener.RunWorkerCompleted +=
                new RunWorkerCompletedEventHandler(DataArrivedListener_RunWorkerCompleted);

            DataArrivedListener.RunWorkerAsync();

        }

        /// <summary>
        /// Logger mode means 38400 baud. OnDataReceived then expects hello replies in the Logger
        /// form, and a retry in AutoDetectTimerProcess switches to Coordinator.
        /// </summary>
        public void SetCommunicationToLogger()
        {
            SerialMode = SerialModeEnum.Logger;
            if (SerialPortAsFile != null)
                SerialPortAsFile.BaudRate = 38400;
            WriteToLog("SetCommunicationToLogger\n");
        }

        /// <summary>
        /// Coordinator mode means 115200 baud; it is the counterpart of SetCommunicationToLogger.
        /// </summary>
        public void SetCommunicationToCoordinator()
        {
            SerialMode = SerialModeEnum.Coordinator;
            if (SerialPortAsFile != null)
                SerialPortAsFile.BaudRate = 115200;
            WriteToLog("SetCommunicationToCoordinator\n");
        }

        /// <summary>
        /// A non-null device turns GSMDeviceActive on and subscribes OnDataReceived to its data
        /// callback, once for each distinct device. Passing null leaves GSM mode.
        /// </summary>
        public void SetGSMMode(TCPToComDevice TCPIPDevice)
        {
            if (TCPIPDevice != null)
            {
                if (this.TCPIPDevice != TCPIPDevice)
                {
                    this.TCPIPDevice = TCPIPDevice;
                    TCPIPDevice.OnDataReceived += new PortReadWriteDelegate(OnDataReceived);
                }
            }
            else
            {
                this.TCPIPDevice = TCPIPDevice;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        private void AddLengthAndCRC(List<byte> ByteList)
        {
            if (ByteList.Count < 2)
            {
                return;
            }
            ByteList.Insert(0, (byte)(ByteList.Count + 2));

            long CRCC = 0;
            for (int Index = 0; Index < ByteList.Count; Index++)
            {
                CRCC = CRCC + ByteList[Index];
            }

            ByteList.Add((byte)(CRCC));
        }

        /// <summary>
        /// Builds [opcode, 0], frames it and writes it. On the wire it becomes 8 bytes: the four
        /// sync bytes, length 4, the opcode, 0 and the checksum. SendNACKOpCode, SendACKOpCode and
        /// SendPCHelloMSG follow the same pattern.
        /// </summary>
        public void SendNACKCheckSum()
        {
            List<byte> CommandByteList = new List<byte>();
            CommandByteList.Add((byte)OpCodeEnum.NackMSGCheckSumError);
            CommandByteList.Add((byte)0);
            AddLengthAndCRC(CommandByteList);
            WriteData(CommandByteList);
        }

        public void SendNACKOpCode()
        {
            List<byte> CommandByteList = new List<byte>();
            CommandByteList.Add((byte)OpCodeEnum.NackMSGOpCodeError);
            CommandByteList.Add((byte)0);
            AddLengthAndCRC(CommandByteList);
            WriteData(CommandByteList);
        }

        public void SendACKOpCode()
        {
            List<byte> CommandByteList = new List<byte>();
            CommandByteList.Add((byte)OpCodeEnum.AckMSG);
            CommandByteList.Add((byte)0);
            AddLengthAndCRC(CommandByteList);
            WriteData(CommandByteList);
        }

        /// <summary>
        /// Logs the whole outgoing frame as space-separated hex, sync header included, because
        /// WriteData calls it after the header is prepended.
        /// </summary>
        private void PrintSentCommandToBuffer(List<byte> CommandByteList)
        {
            try
            {
                if (!SettingsFile.BaseSettings.PrintDEBUGMessages)
                    return;


                string str1 = "";
                for (int index = 0; index < CommandByteList.Count; ++index)
                    str1 = str1 + CommandByteList[index].ToString("X2") + " ";
                string str2 = "%%%PC->Device " + str1 + '\n';

                WriteToLog(str2);
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                    MessageBox.Show("Error #1587: " + ex.Message, SettingsFile.BaseSettings.ProductName);
            }
        }

        /// <summary>
        /// All diagnostic text passes through here. It reaches InfoMessageEvent listeners only when
        /// debug printing is on, and an exception from a listener is written to the console instead
        /// of being raised.
        /// </summary>
        public void WriteToLog(string str)
        {
            try
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    if (InfoMessageEvent != null)
                    {
                        InfoMessageEvent(this, new InfoMessageEventArgs(str, false));
                    }
                }
            }
            catch (Exception ex)
            {
                System.Console.Write(ex.Message);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public void WriteToCommunicationLog(byte[] MessageByteArray, bool PC2Device)
        {
            try
            {
                string Direction = "[" + CurrentPortName + "] - ";
                if (PC2Device)
                    Direction += "PC->D - ";
                else
                    Direction += "D->PC - ";

                Direction += ByteArrayToHexString(MessageByteArray);

                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    if (myLogFileForm == null)
                    {
                        myLogFileForm = new LogFileForm(CurrentPortName,false);
                    }
                    myLogFileForm.SetInfoText(Direction);
                }
            }
            catch(Exception ex)
            {
                System.Console.Write(ex.Message);
            }
          }

        /// <summary>
        /// On the TCP link the connection counts as open whenever a device is set. Otherwise both
        /// USBIsConnected and the port's own open state must hold, so clearing USBIsConnected makes
        /// the port read as closed even while its handle is open.
        /// </summary>
        public bool IsPortOpen()
        {
           if (GSMDeviceActive)
            return true;
             return (USBIsConnected && SerialPortAsFile.IsOpen());
        }

        /// <summary>
        /// True only when the named port is the one opened last and the link is open.
        /// </summary>
        public bool PortIsBusy(string PortName)
        {
            return PortName == CurrentPortName && IsPortOpen();
        }

        /// <summary>
        /// Clears the ring buffer, reports DeviceWasNotFound, closes the port while keeping
        /// SerialPortAsFile, and writes the port name to the disconnections log. An alert email is
        /// sent only when both lab-process settings are on. The logged name is "x" when
        /// SerialPortAsFile is null.
        /// </summary>
        public void USBWasDisconnected()
        {
            try
            {
                
                    USBIsConnected = false;
                    // Clearing the buffered bytes keeps a half-received frame from being joined to
                    // data from a later connection.
                    StartSerialBufferIndex = EndSerialBufferIndex= 0;
                    WriteToLog("Coordinator Was Disconnected\n");
                    ConnectionStatus = AutoConnectStates.DeviceWasNotFound;
                if (ConnectionStatusEvent != null)
                {
                    ConnectionStatusEvent(this, EventArgs.Empty);
                }
                   
                    // false keeps SerialPortAsFile, so the listener and a later scan can reuse it.
                    Close(false);
                string SerialPortName = "x";
                if (SerialPortAsFile != null)
                    SerialPortName = SerialPortAsFile.PortName;
                IxtaVex.Settings.SettingsFile.WriteToDisconnectionsLog("- SerialPortManager USBWasDisconnected - " + SerialPortName);
                if (IxtaVex.Settings.SettingsFile.LabProcessDataFilesSaveEveryMinute && IxtaVex.Settings.SettingsFile.LabProcessDisconnectionEmails)
                    SettingsFile.BaseSettings.EmailSettings.SendEmail("alerts@vendor.example", "USBWasDisconnected", SerialPortName);
            }
            catch (Exception ex)
            {
                WriteToLog("Error USBWasDisconnected\n" + ex.Message);
            }
        }

        /// <summary>
        /// Acts only when the reported device is the one attached through SetGSMMode.
        /// </summary>
        public void USBWasDisconnected(TCPToComDevice TCPIPDevice)
        {
            try
            {
                if (this.TCPIPDevice == TCPIPDevice)
                {
                    IxtaVex.Settings.SettingsFile.WriteToDisconnectionsLog("- SerialPortManager USBWasDisconnected TCPIPDevice");
                    USBWasDisconnected();
                }
            }
            catch (Exception ex)
            {
                WriteToLog("Error USBWasDisconnected\n" + ex.Message);
            }
        }

        /// <summary>
        /// Acts when the current port name contains the given text.
        /// </summary>
        public void USBWasDisconnected(string PortName)
        {
            try
            {
                if (SerialPortAsFile.PortName != null && SerialPortAsFile.PortName.IndexOf(PortName) >= 0)
                {
                    IxtaVex.Settings.SettingsFile.WriteToDisconnectionsLog("- SerialPortManager USBWasDisconnected " + PortName);
                    USBWasDisconnected();
                }
            }
            catch (Exception ex)
            {
                WriteToLog("Error USBWasDisconnected\n" + ex.Message);
            }
        }

        /// <summary>
        /// Finds the COM number of a USB serial device from the registry under Enum\USB. It first
        /// tries the composite-device key "Vid_xxxx&amp;Pid_yyyy&amp;Mi_00\serial_00", then the
        /// plain key "Vid_xxxx&amp;Pid_yyyy\serial". It reads the PortName value and parses what
        /// follows its first three characters. Example: vid 0x1234 and pid 0x0056 give
        /// "Vid_1234&amp;Pid_0056", and a PortName of "COM7" returns 7. Returns -1 when a key is
        /// missing or the name has three characters or fewer.
        /// </summary>
        private int GetPortNumXP2000Vista(int vid, int pid, string ser)
        {
            RegistryKey rk;
            string path, spname;
            int num = -1;
            RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Enum\USB\", false);
            if (key != null)
            {
                // Spaces in the serial become underscores so the text matches the registry key
                // names.
                ser = ser.Replace(' ', '_');
                path = "Vid_" + vid.ToString("x4") + "&Pid_" + pid.ToString("x4") + "&Mi_00\\" + ser + "_00\\" + "Device Parameters\\";
                rk = key.OpenSubKey(path, false);
                if (rk == null) {
                    path = "Vid_" + vid.ToString("x4") + "&Pid_" + pid.ToString("x4") + "\\" + ser + "\\" + "Device Parameters\\";
                    rk = key.OpenSubKey(path, false);
                }
                if (rk != null) {
                    spname = (string)rk.GetValue("PortName");
                    if (spname.Length > 3) {
                        num = Convert.ToInt32(spname.Substring(3));
                    }
                    rk.Close();
                }
                key.Close();
            }
            return num;
        }

        /// <summary>
        /// Polls the port's input count every 10 ms and hands each complete read to OnDataReceived
        /// on this worker thread. An exception is logged with the last place marker reached, and
        /// the loop carries on. The loop ends when Close(true) sets SerialPortAsFile to null or
        /// when cancellation is requested.
        /// </summary>
        void DataArrivedListener_DoWork(object sender, DoWorkEventArgs e)
        {
            int place = 0;
            WriteToLog("DataArrivedListener STARTED");
            while ((SerialPortAsFile != null) && !(DataArrivedListener.CancellationPending))
            {
                place = 1;
                try
                {
                    place = 2;
                 
                    place = 3;
                    DataArrivedListenerCounter++;
                    uint available_chars = 0;
                    place = 4;
                    available_chars = SerialPortAsFile.GetInBufferCount();
                    place = 5;
                    if (available_chars > 0)
                    { 
                        place = 6;
                        byte[] buf = new byte[available_chars];
                        place = 7;
                        uint nRead = 0;
                        place = 8;
                        SerialPortAsFile.Read(buf, available_chars, out nRead);
                        place = 9;
                        // On a short read the bytes already read are dropped; only an exact count
                        // is forwarded.
                        if (nRead == available_chars)
                        {
                            place = 10;
                            OnDataReceived(buf);
                            place = 11;
                        }
                        else
                        {
                          
                            place = 12;

                            if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                                WriteToLog("Error DataArrivedListener_DoWork - reading bytes from serial connection. >>>>>>>>>> NumberOfBytesToRead = " + available_chars.ToString() + " BytesRead = " + nRead.ToString());
                        }
                        place = 13;
                    }
                    place = 14;
                    // The sleep keeps the loop from spinning while nothing is waiting.
                    Thread.Sleep(DATA_POLLING_INTERVAL );
                    place = 15;
                }
                catch (Exception ex)
                {
                    if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                        WriteToLog("DataArrivedListener ERROR " + place.ToString() + " : " + ex.Message);
                    e.Result = false;
                }
            }
            if (SerialPortAsFile != null)
                WriteToLog("SerialPortAsFile != null");
            if (!DataArrivedListener.CancellationPending)
                WriteToLog("!DataArrivedListener.CancellationPending");
            e.Result = true;
        }

        void DataArrivedListener_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            WriteToLog("DataArrivedListener COMPLETED (Canceled: " + e.Cancelled +", Result: "+e.Result+")");
        }

        /// <summary>
        /// Reads whatever is waiting on the port and forwards it to OnDataReceived, logging it as
        /// hex when debug printing is on; it does the same work as the polling loop, driven by a
        /// timer instead.
        /// </summary>
        private void RecvTimer_Tick(object stateInfo)
        {
            try
            {
                if (inReadTimer)
                    return;
                inReadTimer = true;
                uint available_chars = 0;
                if (SerialPortAsFile != null)
                {
                available_chars = SerialPortAsFile.GetInBufferCount();
                if (available_chars > 0)
                {
                    byte[] buf = new byte[available_chars];
                    uint nRead = 0;
                    SerialPortAsFile.Read(buf, available_chars, out nRead);
                    
                    if (nRead == available_chars)
                    {

                        if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                            WriteToLog("READ " + available_chars.ToString() + " BYTES:" + ByteArrayToHexString(buf));

                        OnDataReceived(buf);
                                            }
                    else
                    {
                        WriteToLog(">>>>>>>>>>>>>>>>>>>>>>>> NumberOfBytesToRead = " + available_chars.ToString() + " BytesRead = " + nRead.ToString());
                    }
                }

                }

            }
            catch (Exception ex)
            {
                WriteToLog("Error #1588: " + ex.Message);
            }
            finally
            {
                inReadTimer = false;
            }
        }

        /// <summary>
        /// Clears the byte counters and USBIsConnected, and closes the serial handle unless the TCP
        /// link is active, in which case the TCP device is left as it is. OnCloseApplication true
        /// also drops SerialPortAsFile, which ends the polling loop. The log form, if any, is asked
        /// to save.
        /// </summary>
        public void Close(bool OnCloseApplication)
        {
            try
            {
                ReceivedByteCount = 0;
                SentByteCount = 0;
                USBIsConnected = false;
                if (!GSMDeviceActive)
                {
                    if (SerialPortAsFile.IsOpen())
                        SerialPortAsFile.Close();
                }
                if (OnCloseApplication)
                {
                    SerialPortAsFile = null;
                }
                if (myLogFileForm != null)
                    myLogFileForm.SaveLogArray(true);
            }
            catch (Exception ex)
            {
                WriteToLog(SettingsFile.BaseSettings.GetString("MSG444") + ex.Message);
            }
        }

        /// <summary>
        /// Requests cancellation of the polling worker and disposes it; the loop sees the request
        /// on its next pass. The port and the timers are left as they are.
        /// </summary>
        public void Dispose()
        {
            WriteToLog("SerialPortManager - Dispose");

            if (DataArrivedListener != null && DataArrivedListener.IsBusy)
            {
                WriteToLog("SerialPortManager - Dispose 1");
                DataArrivedListener.CancelAsync();
                WriteToLog("SerialPortManager - Dispose 2");
                DataArrivedListener.Dispose();
                WriteToLog("SerialPortManager - Dispose 3");
            }
            WriteToLog("SerialPortManager - EndDispose");
        }

        /// <summary>
        /// Sends one command that is already framed as length, opcode, data and checksum, with the
        /// sync header in front. The header is inserted into the caller's list, so the list
        /// changes. Returns false when the link is closed, when the TCP write fails, when fewer
        /// bytes than the frame reach the serial port, or on any exception.
        /// </summary>
        public bool WriteData(List<byte> ByteList)
        {
            try
            {
                if (!IsPortOpen())
                {
                    WriteToLog("WriteData - close\n");
                    return false;
                }
                // Logged before the header is added, so the log shows the frame alone.
                WriteToCommunicationLog(ByteList.ToArray(), true);

                ByteList.InsertRange(0, SyncHeaderByteArray);

                System.UInt32 nSent = 0;
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                    PrintSentCommandToBuffer(ByteList);
                if (GSMDeviceActive)
                {
                   if(TCPIPDevice.Write(ByteList.ToArray()))
                   {
                       // Byte counts are kept only for the TCP link.
                       SentByteCount=SentByteCount+ByteList.Count;
                       if (GSMDeviceActive)
                       {
                           WriteToLog(GetCommunicationStatusString());
                       }
                       return true;
                   }
                   else
                   {
                       WriteToLog("WriteData - !(TCPIPDevice.Write(ByteList.ToArray()))\n");
                       return false;
                   }
                }
                else
                {
                    SerialPortAsFile.WriteData(ByteList.ToArray(), (uint)ByteList.Count, out nSent);
                    if (nSent != ByteList.Count)
                    {
                        WriteToLog("WriteData - (nSent != ByteList.Count)\n");
                        return false;
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                    WriteToLog("Error #1586: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Walks the ring from Start to End with wraparound and dumps the unparsed bytes. Example:
        /// Start 9998 and End 2 visit 9998, 9999, 0 and 1, reporting BufferSize = 4.
        /// </summary>
        string PrintBuffer()
        {
            string str1 = "";
            int num1 = StartSerialBufferIndex;
            int index = EndSerialBufferIndex;
            int num2 = 0;
            while (num1 != index)
            {
                num2++;
                str1 = str1 + SerialBuffer[num1].ToString("X2") + " ";
                num1 = (num1 + 1) % SerialBufferSize;
            }
            string str2 = "Start = " + StartSerialBufferIndex.ToString("d") + " End = " + EndSerialBufferIndex.ToString("d") + " BufferSize = " + num2.ToString("d") + " " + str1;
            return str2;
        }

        void PrintReceivedByteArray(byte[] ReceivedByteArray)
        {
            if (!SettingsFile.BaseSettings.PrintDEBUGMessages)
                return;
            string str = "Device -> PC: " + ByteArrayToHexString(ReceivedByteArray) + '\n';
            WriteToLog(str);

        }

        /// <summary>
        /// Writes two uppercase hex digits per byte, each followed by a space; an empty array gives
        /// an empty string.
        /// </summary>
        string ByteArrayToHexString(byte[] ReceivedByteArray)
        {
            string str = "";
            for (int index = 0; index < ReceivedByteArray.Length; ++index)
                str = str + ReceivedByteArray[index].ToString("X2") + " ";
            return str;
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        private bool CheckRegistration(DeviceTypeEnum DetectedDeviceType)
        {
            bool IsRegistered;
            Software DeviceSoftwareInfo;
            if (DetectedDeviceType == DeviceTypeEnum.CoolTrak)
            {
                DeviceSoftwareInfo = SettingsFile.DataNetAPISettings.CoolTrakSoftwareInfo;
            }
            else if
                ((DetectedDeviceType == DeviceTypeEnum.USB910) || (DetectedDeviceType == DeviceTypeEnum.USB920))
            {
                DeviceSoftwareInfo = SettingsFile.DataNetAPISettings.DaqLinkSoftwareInfo;
            }
            else
            {
                DeviceSoftwareInfo = SettingsFile.DataNetAPISettings.DataNetSoftwareInfo;
            }
            IsRegistered = IxtaVex.Validation.CheckRegistration(DeviceSoftwareInfo);
            if (!IsRegistered)
            {
                if (FinishedScanningComPortEvent != null)
                    FinishedScanningComPortEvent(false, CurrentPortName);
                if (FinishedScanningForDevices != null)
                {
                    FinishedScanningForDevices(SettingsFile.DataNetAPISettings.DataNetSoftwareInfo);
                    FinishedScanningForDevices(SettingsFile.DataNetAPISettings.DaqLinkSoftwareInfo);
                }
            }
            return IsRegistered;
        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        private bool IsModuleActivated(DeviceTypeEnum DetectedDeviceType)
        {
            if (DetectedDeviceType == DeviceTypeEnum.CoolTrak)
            {
                return SettingsFile.BaseSettings.CoolTrakEnabled && (CoolTrakActivationState == Software.ValidationResult.Activated || CoolTrakActivationState == Software.ValidationResult.Trial);
            }
            else if ((DetectedDeviceType == DeviceTypeEnum.USB910) || (DetectedDeviceType == DeviceTypeEnum.USB920))
            {
                return (DaqLinkActivationState == Software.ValidationResult.Activated || DaqLinkActivationState == Software.ValidationResult.Trial);
            }
            else
            {
                return (DataNetActivationState == Software.ValidationResult.Activated || DataNetActivationState == Software.ValidationResult.Trial);
            }
        }

        /// <summary>
        /// Appends bytes to the ring buffer and extracts every complete frame. A frame is the four
        /// sync bytes, then a length byte L in 1..95 that counts itself, then L-1 more bytes, the
        /// last of which is the low byte of the sum of the ones before it (see AddLengthAndCRC).
        /// While the auto-detect scan waits for a reply, valid frames are tested as hello replies.
        /// Once a device was found, each valid frame goes to DataReceivedEvent.
        /// </summary>
        public void OnDataReceived(byte[] ReceivedByteArray)
        {
            try
            {
                if ((ReceivedByteArray != null) && (ReceivedByteArray.Length > 0))
                {
                    if (GSMDeviceActive)
                    {
                        // Only the TCP link adds to the received count.
                        ReceivedByteCount=ReceivedByteCount+ReceivedByteArray.Length;
                        WriteToLog(GetCommunicationStatusString());
                    }
                    // Copies bytes into the ring; when the next free slot would reach Start, the
                    // copy stops and the rest of this chunk is dropped.
                    for (int Index = 0; Index < ReceivedByteArray.Length; Index++)
                    {
                        SerialBuffer[EndSerialBufferIndex] = ReceivedByteArray[Index];
                        if ((EndSerialBufferIndex + 1) == StartSerialBufferIndex)
                        {
                            break;
                        }
                        EndSerialBufferIndex = (EndSerialBufferIndex + 1) % SerialBufferSize;
                    }
                    while ((StartSerialBufferIndex != EndSerialBufferIndex))
                    {
                        // Fewer than 7 buffered bytes are too few to parse, so the method returns
                        // and waits. Example: Start 9998 and End 3 give 10000 - 9998 + 3 = 5
                        // bytes, which is too few.
                        if (( (StartSerialBufferIndex < EndSerialBufferIndex) && ((EndSerialBufferIndex - StartSerialBufferIndex) < 7))
                            || ((EndSerialBufferIndex < StartSerialBufferIndex) && (SerialBufferSize -StartSerialBufferIndex +EndSerialBufferIndex ) <7))
                            return;
                        // If the head is not the sync header, one byte is skipped and the test
                        // repeats, so stray bytes before a header are consumed one at a time.
                        if ((((SerialBuffer[StartSerialBufferIndex] != SyncHeaderByteArray[0])
                        || (SerialBuffer[(StartSerialBufferIndex + 1) % SerialBufferSize] != SyncHeaderByteArray[1])
                        || (SerialBuffer[(StartSerialBufferIndex + 2)%SerialBufferSize] != SyncHeaderByteArray[2])
                        || (SerialBuffer[(StartSerialBufferIndex + 3) % SerialBufferSize] != SyncHeaderByteArray[3])))
                            )
                        {
                            WriteToLog("!!! No header was detected - " + SerialBuffer[StartSerialBufferIndex].ToString("X2")
                                + " "+SerialBuffer[(StartSerialBufferIndex + 1) % SerialBufferSize].ToString("X2")
                                +" "+SerialBuffer[(StartSerialBufferIndex+2) % SerialBufferSize].ToString("X2")
                                +" "+SerialBuffer[(StartSerialBufferIndex+3) % SerialBufferSize].ToString("X2")
                                + " ");
                            StartSerialBufferIndex = (StartSerialBufferIndex + 1) % SerialBufferSize;
                        }
                        else
                        {
                            // The byte after the header is the frame length L.
                            byte MessageSize = (byte)SerialBuffer[(StartSerialBufferIndex + 4) % SerialBufferSize];
                            long CRC = 0;
                            bool CheckSumOK = false;
                            // An out-of-range length skips only the four header bytes, and parsing
                            // stops until the next call, which resumes right after them.
                            if ((MessageSize < 1) || (MessageSize > 95))
                            {
                                WriteToLog("!!! illegal MessageSize: " + MessageSize.ToString());
                                StartSerialBufferIndex = (StartSerialBufferIndex + 4) % SerialBufferSize;
                                return;
                            }
                            // Needs L + 4 buffered bytes, header included. Example: an ACK frame
                            // has L = 4 and needs 8 bytes from Start.
                            if (
                                ((StartSerialBufferIndex < EndSerialBufferIndex) && ((EndSerialBufferIndex - StartSerialBufferIndex) >= MessageSize + 4))
                                || ((EndSerialBufferIndex < StartSerialBufferIndex) && ((SerialBufferSize-StartSerialBufferIndex + EndSerialBufferIndex) >= MessageSize + 4)))
                            {

                                // Consumes the header, then copies the frame into DataReceived
                                // while summing it.
                                StartSerialBufferIndex = (StartSerialBufferIndex + 4) % SerialBufferSize;

                                DataReceived = new byte[MessageSize];
                                for (byte Index1 = 0; Index1 < MessageSize; Index1++)
                                {
                                    DataReceived[Index1] = SerialBuffer[StartSerialBufferIndex];
                                    CRC += DataReceived[Index1];
                                    StartSerialBufferIndex = (StartSerialBufferIndex + 1) % SerialBufferSize;
                                }

                                // The sum includes the checksum byte, so that byte is subtracted
                                // back out before the modulo. Example: 04 10 00 14 sums to 40, and
                                // 40 - 20 = 20 equals the last byte 0x14, so the frame is
                                // accepted.
                                CheckSumOK = ((CRC - DataReceived[MessageSize - 1]) % 256) == DataReceived[MessageSize - 1];

                                if (CheckSumOK)
                                {
                                    // True in ConnectToNextPort and WaitForReply, and in
                                    // DeviceWasNotFound only on the TCP link. In those states the
                                    // frame is treated as a possible hello reply instead of being
                                    // passed on as data.
                                    if ((AutoConnectState != AutoConnectStates.DeviceWasFound) && ((AutoConnectState != AutoConnectStates.DeviceWasNotFound) || (GSMDeviceActive == true)))
                                    {
                                        PrintReceivedByteArray(DataReceived);
                                        // A hello reply is read at index 10, so shorter frames are
                                        // skipped.
                                        if (DataReceived.Length < 11)
                                        {
                                            WriteToLog("*** Message is too small to be hello message (" + MessageSize.ToString() + ")***\n");
                                            continue;
                                        }
                                        // On a serial port in Logger mode, a reply is accepted
                                        // when byte 1 is 33, or when byte 1 is 43 and byte 10 is
                                        // 0xFF or 0xF0. Byte 10 is then taken as the device type.
                                        if ((SerialMode == SerialModeEnum.Logger) && (GSMDeviceActive == false))
                                        {
                                            if ((DataReceived[1] == 33)
                                           || ((DataReceived[1] == 43) && ((DataReceived[10] == CP210x_DEVICE_NOT_FOUND) || (DataReceived[10] == 0xF0))))
                                            {
                                                DetectedDeviceType = (DeviceTypeEnum)DataReceived[10];
                                                if (IsModuleActivated(DetectedDeviceType))
                                                {
                                                    // Setting DeviceWasFound lets the next timer tick
                                                    // finish the connection, and it stops later frames
                                                    // from being tested as hello replies.
                                                    AutoConnectState = AutoConnectStates.DeviceWasFound;
                                                    if (DataReceivedEvent != null)
                                                    {
                                                        DataReceivedEvent(this, new DataReceivedEventArgs(DataReceived));
                                                    }
                                                    continue;
                                                }
                                                else
                                                {
                                                    // For a type that is not activated, the device is
                                                    // acknowledged and sent the SendPCByeByeMSG bytes,
                                                    // and the scan is stopped with the port closed. If
                                                    // the type is registered, a fresh scan of all ports
                                                    // then starts.
                                                    SendACKOpCode();
                                                    SendPCByeByeMSG();
                                                    CancelAutoDetectTimer();
                                                    if (CheckRegistration(DetectedDeviceType))
                                                    {
                                                        AutoDetectConnectedDevice(null);
                                                    }
                                                    return;
                                                }
                                            }                                           
                                        }
                                        else
                                        {
                                            // In Coordinator mode, or in any mode on the TCP link,
                                            // byte 1 must be 43 and byte 10 must be 0 to 4, 11 or
                                            // 12. A low nibble of 7 in byte 11 selects CoolTrak;
                                            // otherwise byte 10 is the type.
                                            if ((DataReceived[1] == 43)
                                          && ((DataReceived[10] == 1)
                                          || (DataReceived[10] == 2)
                                          || (DataReceived[10] == 3)
                                          || (DataReceived[10] == 4)
                                          || (DataReceived[10] == 11)
                                          || (DataReceived[10] == 12)
                                          || (DataReceived[10] == 0)))
                                            {
                                                if ((DataReceived[11] & 0xF) == 7)
                                                {
                                                    DetectedDeviceType = DeviceTypeEnum.CoolTrak;
                                                }
                                                else
                                                {
                                                    DetectedDeviceType = (DeviceTypeEnum)DataReceived[10];
                                                }
                                                if (IsModuleActivated(DetectedDeviceType))
                                                {
                                                    AutoConnectState = AutoConnectStates.DeviceWasFound;
                                                    if (DataReceivedEvent != null)
                                                    {
                                                        DataReceivedEvent(this, new DataReceivedEventArgs(DataReceived));
                                                    }
                                                    continue;
                                                }
                                                else
                                                {
                                                    CancelAutoDetectTimer();
                                                    SendACKOpCode();
                                                    SendPCByeByeMSG();
                                                    if (CheckRegistration(DetectedDeviceType))
                                                    {
                                                        AutoDetectConnectedDevice(null);
                                                    }
                                                    return;
                                                }
                                            }                                        
                                        }
                                        // While scanning, frames that do not match a hello reply
                                        // are dropped.
                                        continue;
                                    }
                                    // After a device is found, each valid frame reaches listeners;
                                    // it is written to the communication log only when there is a
                                    // listener.
                                    if (DataReceivedEvent != null)
                                    {
                                        DataReceivedEvent(this, new DataReceivedEventArgs(DataReceived));
                                        WriteToCommunicationLog(DataReceived, false);
                                    }
                                }
                                else
                                {
                                    if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                                    {
                                        // The expected checksum is recomputed here only to log it.
                                        byte rightcs = (byte)((unchecked(CRC - DataReceived[MessageSize - 1])) % 256);
                                        byte wrongcs = (byte)DataReceived[MessageSize - 1];
                                        WriteToLog("*** CheckSum Error ***\n");
                                        WriteToLog("Right CheckSum = " + rightcs.ToString("X") + "\n");
                                        WriteToLog("Wrong CheckSum = " + wrongcs.ToString("X") + "\n");                                    
                                    }
                                    
                                    // On a checksum error all buffered bytes are discarded,
                                    // including any later frames, and a NACK is sent.
                                    Array.Clear(SerialBuffer, 0, EndSerialBufferIndex);
                                    StartSerialBufferIndex = EndSerialBufferIndex = 0;
                                    SendNACKCheckSum();
                                }
                            }
                            else
                            {
                                WriteToLog("*BREAK*!!!! waiting for more bytes to arrive\n");
                                break;
                            }
                        }
                    }
                    // Resetting both indices to 0 when the buffer is empty makes new data start at
                    // the front of the array.
                    if (StartSerialBufferIndex == EndSerialBufferIndex)
                    {
                        Array.Clear(SerialBuffer, 0, EndSerialBufferIndex);
                        StartSerialBufferIndex = EndSerialBufferIndex = 0;
                    }

                }
            }
            catch (Exception ex)
            {
                WriteToLog("ERROR OnDataReceived\n" + ex.Message+"\n");
            }
        }

        /// <summary>
        /// Reports the counts gathered since the last Close, ConnectToPort or
        /// ClearCommunicationCounters.
        /// </summary>
        public string GetCommunicationStatusString()
        {
           
            return "Received Byte Count = " + ReceivedByteCount.ToString() + "\r\nSent Byte Count = " + SentByteCount.ToString() + "\r\nTotal Byte Count = " + (ReceivedByteCount+ SentByteCount).ToString() + "\r\n";
        }

        public void ClearCommunicationCounters()
        {
            ReceivedByteCount = 0;
            SentByteCount = 0;
        }

        /// <summary>
        /// Stops scanning and leaves the link closed: it disposes the timer, reports
        /// DeviceWasNotFound and closes the port while keeping SerialPortAsFile.
        /// </summary>
        public void CancelAutoDetectTimer()
        {
            EnableAutoDetectTimer(false);
            ConnectionStatus = AutoConnectStates.DeviceWasNotFound;
            if (ConnectionStatusEvent != null)
            {
                ConnectionStatusEvent(this, EventArgs.Empty);
            }
            USBIsConnected = false;
            Close(false);
        }

        /// <summary>
        /// Enabling copies the activation states that IsModuleActivated reads for the rest of the
        /// scan, then creates a timer that fires at once and every 150 ms, or every 3000 ms on the
        /// TCP link. Disabling disposes the timer and nulls the field, which the DeviceWasFound
        /// state and AutoDetectConnectedDevice check. Callers enable it only while AutoDetectTimer
        /// is null, because enabling overwrites the field.
        /// </summary>
        private void EnableAutoDetectTimer(bool Enable)
        {
            try
            {
                if (Enable)
                {
                    DaqLinkActivationState = SettingsFile.DataNetAPISettings.DaqLinkSoftwareInfo.ActivationState;  
                    DataNetActivationState = SettingsFile.DataNetAPISettings.DataNetSoftwareInfo.ActivationState;
                    if (SettingsFile.BaseSettings.CoolTrakEnabled)
                    { 
                        CoolTrakActivationState = SettingsFile.DataNetAPISettings.CoolTrakSoftwareInfo.ActivationState;
                    }
                    DaqLinkActivationState = SettingsFile.DataNetAPISettings.DaqLinkSoftwareInfo.ActivationState;
                    DataNetActivationState=  SettingsFile.DataNetAPISettings.DataNetSoftwareInfo.ActivationState;
                    if (SettingsFile.BaseSettings.CoolTrakEnabled)
                    {
                        CoolTrakActivationState = SettingsFile.DataNetAPISettings.CoolTrakSoftwareInfo.ActivationState;
                    }
                    int Interval = GSMDeviceActive ? 3000 : 150;

                    AutoDetectTimer = new System.Threading.Timer(AutoDetectTimerProcess, null, 0, Interval);
                }
                else if (AutoDetectTimer != null)
                {
                    // Moving the due time far out before disposal keeps the timer from firing
                    // again meanwhile.
                    AutoDetectTimer .Change(100000, 100000);
                    AutoDetectTimer.Dispose();
                    AutoDetectTimer = null;
                }
            }
            catch (Exception ex)
            {
                WriteToLog("Error in EnableAutoDetectTimer: " + ex.Message + "\r\nStack trace: " + ex.StackTrace);
            }
        }
        /// <summary>
        /// Runs one step of the port-scanning state machine per timer tick. ConnectToNextPort opens
        /// the next port and moves to WaitForReply. WaitForReply sends hellos and moves on after
        /// enough ticks. Reaching the end of the list leads to DeviceWasNotFound, which rescans in
        /// the other serial mode while retries remain. DeviceWasFound, set by OnDataReceived,
        /// completes the connection.
        /// </summary>
        public void AutoDetectTimerProcess(object stateInfo)
        {
            int Location = 0;
            // Skips this tick when the previous one is still running on another pool thread.
            if (infunc)
                return;
            try
            {
                infunc = true;
                switch (AutoConnectState)
                {
                    #region ConnectToNextPort
                    case AutoConnectStates.ConnectToNextPort:
                        WriteToLog("ConnectToNextPort.\n");
                        // Once the scan is past the last port, it counts as failed.
                        if (PortIndex < AvailablePorts.Length)
                        {
                            ConnectToPort();
                        }
                        else
                        {
                            AutoConnectState = AutoConnectStates.DeviceWasNotFound;
                        }
                        break;
                    #endregion
                    #region AutoConnectStates.DeviceWasNotFound
                    case AutoConnectStates.DeviceWasNotFound:
                        WriteToLog("DeviceWasNotFound.\n");
                        // Example with no port given: Retries starts at 4, so the values 3, 2 and
                        // 1 each trigger a rescan and 0 stops. That gives four scans in all,
                        // alternating between Logger and Coordinator mode.
                        Retries--;
                        if (Retries > 0)
                        {
                            WriteToLog("Retries" + Retries.ToString() + ".\n");
                            if (SerialMode == SerialModeEnum.Logger)
                                SetCommunicationToCoordinator();
                            else
                                SetCommunicationToLogger();
                            // With the timer already running, this only rebuilds the port list and
                            // restarts at PortIndex 0; it neither resets Retries nor restarts the
                            // timer.
                            AutoDetectConnectedDevice(null);
                        }
                        else
                        {
                            WriteToLog("No more Retries.\n");
                            WriteToLog("No Device Found on this port\n");
                            Location = 6;
                            // Giving up closes the port, ends a TCP session as unsuccessful and
                            // reports that no device was found on CurrentPortName.
                            CancelAutoDetectTimer();
                            Location = 7;
                            Location = 10;
                            if (GSMDeviceActive)
                                TCPIPDevice.OnSessionEnded(false);
                            if (FinishedScanningComPortEvent != null)
                            {
                                FinishedScanningComPortEvent(false, CurrentPortName);
                            }
                            Location = 11;
                        }
                        break;
                    #endregion
                    #region WaitForReply
                    case AutoConnectStates.WaitForReply:
                        WriteToLog("WaitForReply.\n");
                        // Tick sequence per port on a serial link: ticks 1-3 send hellos at the
                        // current baud, tick 4 closes the port, and tick 5 switches mode, changing
                        // the baud, and reopens. Ticks 6-8 send hellos again, and tick 9 moves to
                        // the next port, about 1.35 s per port at 150 ms. The TCP link skips the
                        // close and reopen and sends a hello on each of ticks 1-8.
                        AutoConnectCounter++;
                        Location = 12;
                        if (AutoConnectCounter > 8)
                        {
                            SearchInNextPort();
                        }
                        else
                        {
                            if (!GSMDeviceActive)
                            {
                                if (AutoConnectCounter == 4)
                                {
                                    WriteToLog("WaitForReply. CLOSE\n");
                                    if (IsPortOpen())
                                        SerialPortAsFile.Close();
                                    break;
                                }

                                else if (AutoConnectCounter > 3)
                    {

                        if (!IsPortOpen())
                        {
                            if (SerialMode == SerialModeEnum.Logger)
                                SetCommunicationToCoordinator();
                            else
                                SetCommunicationToLogger();
                                            try
                            {
                                                    WriteToLog("WaitForReply. OPEN\n");
                                                    // A failed reopen is logged, and the counter keeps
                                                    // rising toward the move to the next port.
                                                    SerialPortAsFile.Open();
                                }
                                catch (Exception ex)
                                {
                                   
                                        WriteToLog("ERROR DataNetAPI.SerialPortManager AutoDetectTimerProcess - " + ex.Message);
                                }
                                            break;
                            }
                        }
                            }

                    Location = 13;
                    if (IsPortOpen())
                            SendPCHelloMSG();
                        Location = 14;
                        WriteToLog("WaitForReply. " + AutoConnectCounter.ToString() + "\n");
                    Location = 15;
                    }
                    Location = 16;
                break;
                    #endregion
                    #region AutoConnectStates.DeviceWasFound
                    case AutoConnectStates.DeviceWasFound:
                      WriteToLog("DeviceWasFound.\n");
                      Location = 17;
                      // The null check means this state is handled once: the first tick disables
                      // the timer, and a later tick finds AutoDetectTimer null and does nothing.
                      if (AutoDetectTimer != null)
                    {
                            Location = 18;
                            // Remembers the answering port so the next scan tries it first through
                            // ConnectToLastPort.
                            if (SettingsFile.DataNetAPISettings.LastPortName != SerialPortAsFile.PortName)
                            {
                                

                                SettingsFile.DataNetAPISettings.LastPortName = SerialPortAsFile.PortName;
                                Location = 19;
                            }
                             Location = 20;
                            EnableAutoDetectTimer(false);
                            Location = 25;
                            ConnectionStatus = AutoConnectStates.DeviceWasFound;
                            Location = 26;
                            if (ConnectionStatusEvent != null)
                            {
                                ConnectionStatusEvent(this, EventArgs.Empty);
                            }
                        Location = 27;
                         // Set again because IsPortOpen depends on it.
                         USBIsConnected = true;
                            Location = 28;
                            if (FinishedScanningComPortEvent != null)
                            {
                                FinishedScanningComPortEvent(true, CurrentPortName);
                            }
                            Location = 29;
                        }
                        break;
                    #endregion
                }
                WriteToLog(".\n");
                // infunc is cleared on both the normal and the error path so that later ticks run.
                infunc = false;
            }
            catch (Exception ex)
            {
                WriteToLog("ERROR AutoDetectTimerProcess " + Location.ToString() + "\n" + ex.Message + "\n");
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                    MessageBox.Show("ERROR AutoDetectTimerProcess " + Location.ToString() + "\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                infunc = false;
            }
        }

        /// <summary>
        /// Moves the scan on. After a last-port attempt the flag is cleared and PortIndex stays, so
        /// the list is then tried from its current entry; otherwise PortIndex advances. The next
        /// tick runs ConnectToNextPort.
        /// </summary>
        public void SearchInNextPort()
        {
            if (ConnectToLastPort)
                ConnectToLastPort = false;
            else
                PortIndex++;
            AutoConnectState = AutoConnectStates.ConnectToNextPort;
            AutoConnectCounter = 0;
            WriteToLog("SearchInNextPort (" + PortIndex.ToString() + ") - " + AvailablePorts.Length.ToString() + "\n");
        }

        /// <summary>
        /// Opens the port for the current scan position and moves to WaitForReply; on the TCP link
        /// nothing is opened and only the counters are reset. A port marked by the IsGSMCOMPort
        /// filter is skipped by advancing PortIndex directly. When opening fails or throws,
        /// SearchInNextPort moves on and false is returned.
        /// </summary>
        private bool ConnectToPort()
        {
            string PortName;
            try
            {
                ReceivedByteCount = 0;
                SentByteCount = 0;
                if (!GSMDeviceActive)
                {
                    // Close clears USBIsConnected, so it is set again right after for IsPortOpen
                    // to report the new port.
                    Close(false);
                    USBIsConnected = true;
                    // Clearing the ring buffer keeps bytes from the previous port out of the new
                    // port's parsing.
                    StartSerialBufferIndex = EndSerialBufferIndex = 0;
                    if (ConnectToLastPort)
                    {
                        PortName = SettingsFile.DataNetAPISettings.LastPortName;
                    }
                    else
                    {
                        PortName = AvailablePorts[PortIndex];
                    }
                    if ((IsGSMCOMPort != null) && IsGSMCOMPort(PortName))
                    {
                        WriteToLog("Skip GSM Port (" + PortName + ")\n");
                        PortIndex++;
                        AutoConnectState = AutoConnectStates.ConnectToNextPort;
                        return false;
                    }
                    else
                    {
                    WriteToLog("*** " + PortName +" Open\n");
                    CurrentPortName = PortName;
                    SerialPortAsFile.Open(PortName);
                    if (IsPortOpen())
                    { WriteToLog(PortName + " Open\n"); }
                    else
                    {
                        WriteToLog(PortName + " Close\n " + SerialPortAsFile.Fault);
                        SearchInNextPort();
                        return false;
                    }
                }
                }

                AutoConnectState = AutoConnectStates.WaitForReply;
            }
            catch
            {
                SearchInNextPort();
                return false;
            }
            return true;
        }


        /// <summary>
        /// The probe sent during WaitForReply; it is framed like the ACK and takes 8 bytes on the
        /// wire.
        /// </summary>
        public void SendPCHelloMSG()
        {
            List<byte> CommandByteList = new List<byte>();
            CommandByteList.Add((byte)OpCodeEnum.PCHelloMSG);
            CommandByteList.Add((byte)0);
            AddLengthAndCRC(CommandByteList);
            WriteData(CommandByteList);
        }

        /// <summary>
        /// These four bytes are written as given, without AddLengthAndCRC; WriteData still prepends
        /// the sync header.
        /// </summary>
        public void SendPCByeByeMSG()
        {
            List<byte> CommandByteList = new List<byte>();
            CommandByteList.Add((byte)4);
            CommandByteList.Add((byte)21);
            CommandByteList.Add((byte)0);
            CommandByteList.Add((byte)19);
            WriteData(CommandByteList);
        }

        /// <summary>
        /// Scans only the current port name. When no scan is running, Retries becomes 1, so
        /// reaching DeviceWasNotFound ends the scan without a rescan in the other mode.
        /// </summary>
        public void TryToReconnect()
        {
            AutoDetectConnectedDevice(SerialPortAsFile.PortName, 1);
        }

        /// <summary>
        /// A null name scans every COM port; -1 keeps the earlier Retries value for a named-port
        /// scan.
        /// </summary>
        public void AutoDetectConnectedDevice(string PortName)
        {
            AutoDetectConnectedDevice(PortName, -1);
        }

        /// <summary>
        /// Starts or redirects a scan. A null name lists every COM port, and a given name lists
        /// only that port, unless it is already open with a device found, in which case nothing
        /// happens. An empty list reports not found at once. If the timer is already running, the
        /// state machine picks up the new list at PortIndex 0; otherwise ConnectToLastPort and
        /// Retries are set and the timer is started.
        /// </summary>
        public void AutoDetectConnectedDevice(string PortName, int NumberOfRetries)
        {

            try
            {
                // With DataNet disabled, the scan reports failure at once.
                if (IxtaVex.Settings.SettingsFile.DisableDataNet)
                {
                    if (FinishedScanningComPortEvent != null)
                    {
                        FinishedScanningComPortEvent(false, CurrentPortName);
                    }
                    return;
                }
                if (PortName == null)
                {
                    AvailablePorts = COMPortInfo.GetCOMPortsInfo().Cast<COMPortInfo>().Select<COMPortInfo, string>(comportinfo => comportinfo.Name).ToArray();
                }
                else
                {
                    if (this.IsPortOpen() && ConnectionStatus == AutoConnectStates.DeviceWasFound)
                    {
                        return;
                    }
                    AvailablePorts = new string[1];
                    AvailablePorts[0] = PortName;
                }
                PortIndex = 0;
                if (AvailablePorts.Length < 1)
                {
                    WriteToLog(SettingsFile.BaseSettings.GetString("MSG443"));
                    ConnectionStatus = AutoConnectStates.DeviceWasNotFound;
                    if (ConnectionStatusEvent != null)
                    {
                        ConnectionStatusEvent(this, EventArgs.Empty);
                    }
                    USBIsConnected = false;
                    if (FinishedScanningComPortEvent != null)
                    {
                        FinishedScanningComPortEvent(false, CurrentPortName);
                    }
                    return;
                }
                AutoConnectState = AutoConnectStates.ConnectToNextPort;
                AutoConnectCounter = 0;
                if (AutoDetectTimer == null)
                {
                    // The saved last port is tried first only when it is in the new list.
                    ConnectToLastPort = Array.IndexOf(AvailablePorts, SettingsFile.DataNetAPISettings.LastPortName) >= 0;
                    // A full scan always gets MaxNumberOfRetries. A named scan uses
                    // NumberOfRetries when it is positive and otherwise keeps Retries from before.
                    if (PortName == null)
                        Retries = MaxNumberOfRetries;
                    else
                    if (NumberOfRetries > 0)
                    {
                        Retries = NumberOfRetries;
                    }
                    EnableAutoDetectTimer(true);
                }

            }
            catch (Exception ex)
            {
                WriteToLog("ERROR SerialPortManager AutoDetectConnectedDevice - " + ex.Message + "\n");
            }
        }
    }
}
