/*
 * Drives one serial-attached logger: it opens its port, listens for replies, frames them into
 * packets and turns status replies into device properties, alarms and UI updates. Initialize
 * builds a BackgroundWorker that polls the port every 30 ms and feeds the bytes to OnDataReceived.
 * OnDataReceived keeps them in a circular buffer, cuts fixed-length packets that start with one of
 * two 3-byte headers, checks a trailing additive checksum and hands good packets to Analyze, which
 * defers to OpCodes.Analyze. Status replies reach OnStatusArrived through the OpCodes status
 * event, and that event also restarts a keep-alive thread that asks for status after 30 idle
 * seconds. A failed status request triggers WakeUp, which drops the port to 600 baud; WokeUp
 * raises it back to 38400 and replays any waiting command.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using IxtaVex.Communication;
using IxtaVex.Defintions;
using IxtaVex.Devices;
using DorbeRio.OpCodes;
using DorbeRio.OpCodes.Generic;
using DorbeRio.OpCodes.ML1;
using DorbeRio.Settings;
using UsbLibrary;
using IxtaVex.Sensors;
using IxtaVex;
using IxtaVex.Forms;
using DorbeRio.Forms.ML1;
using System.ComponentModel;
using DorbeRio.Forms.Common.Firmware;
using DorbeRio.Forms.Common;

namespace DorbeRio.Devices
{
    /// <summary>
    /// Serializable through ISerializable, but the serialization constructor and GetObjectData only
    /// defer to the base class, so none of the fields declared here (port, listener, thread,
    /// buffer) are written or read by this class itself.
    /// </summary>
    [Serializable()]
    public class MicroLiteIDevice : MicroXDevice, System.Runtime.Serialization.ISerializable, IDisposable
    {
        /// <summary>
        /// KeepAlive sleeps in 1000 ms steps so it can notice Offline within about a second. After
        /// KEEP_ALIVE_TIMER_NUMBER_OF_PERIODS of them (10 × 1000 ms ≈ 10 s) it decides whether to
        /// poll.
        /// </summary>
        private const int KEEP_ALIVE_TIMER_SUBPERIOD_MS = 1000;
        private const int KEEP_ALIVE_TIMER_NUMBER_OF_PERIODS = 10;
        /// <summary>
        /// Used with two units: as seconds in KeepAlive's idle test (new TimeSpan(0, 0, 30)), and
        /// as milliseconds for the listener's sleep between reads (30 ms).
        /// </summary>
        private const int DATA_POLLING_INTERVAL = 30;
        public const byte UTC0Bit = 16;
        /// <summary>
        /// WakeUp switches the port to the slow rate before queuing the wake-up command, and WokeUp
        /// switches to the fast rate once the device has answered.
        /// </summary>
        public const int MicroLiteISlowBaud = 600;
        public const int MicroLiteIFastBaud = 38400;
        public static readonly int CommentLength = 32;
        /// <summary>
        /// Minimum width of SerialNumberString: serial 7 is shown as "0007". Longer serials are not
        /// cut.
        /// </summary>
        public static readonly int SNLength = 4;
        /// <summary>
        /// Capacity of the circular receive buffer that OnDataReceived fills and drains. It is
        /// allocated lazily on the first received data.
        /// </summary>
        private const int SerialBufferSize = 10000;

        /// <summary>
        /// VID/PID pair and interface class that GetDeviceType compares against to decide whether a
        /// USB device belongs to this class.
        /// </summary>
        protected static readonly DeviceDescription _DeviceID = new DeviceDescription(0x10C4, 0xEA60, Win32Usb.USB2UARTGuid);
        protected static readonly ProtocolTypeEnum _ProtocolType = ProtocolTypeEnum.ML1;
        /// <summary>
        /// Set in InitializeDevice from SetDevice(UID). Send, the listener loop, WakeUp/WokeUp and
        /// Dispose all use it.
        /// </summary>
        protected Win32FileComPort _SerialConnection;
        /// <summary>
        /// Runs DataArrivedListener_DoWork. Initialize cancels and replaces any previous worker
        /// before creating a new one.
        /// </summary>
        protected BackgroundWorker DataArrivedListener;
        public static uint SerialNumberProductionIndex;
        /// <summary>
        /// RunKeepAlive starts a new thread only when this is null or no longer alive, so repeated
        /// calls keep one keep-alive loop per device.
        /// </summary>
        protected Thread KeepAliveThread;
        /// <summary>
        /// Circular receive buffer. StartSerialBufferIndex is the next unread byte,
        /// EndSerialBufferIndex the next slot to write, and equal indices mean no pending bytes.
        /// </summary>
        protected byte[] SerialBuffer;
        protected int StartSerialBufferIndex;
        protected int EndSerialBufferIndex;

        /// <summary>
        /// Three-byte start markers of a status packet (67 bytes in total) and a download packet
        /// (245 bytes in total). OnDataReceived compares them byte by byte with wrap-around.
        /// </summary>
        private static readonly byte[] MicroLiteStatusHeader = { 0xE5, 0xA5, 0x5A };
        private static readonly byte[] MicroLiteDownloadHeader = { 0xE5, 0x04, 0x6B };

        /// <summary>
        /// Used by ShutDownDevice to re-run itself on the UI thread through Control.Invoke.
        /// </summary>
        protected delegate void CallbackFunction();

        public static System.Type Type
        {
            get { return typeof(MicroLiteIDevice); }

        }

        public static string staticFirmwareDeviceName
        {
            get { return "MicroLite I"; }
        }

        #region Setup/Shutdown methods

        public override bool Ready
        {
            get
            {
                return _Ready;
            }
            // The setter only acts while _Ready is false. Once it is true, later sets, including
            // false, are ignored. Each accepted set also ensures the keep-alive thread is running.
            set
            {
                if (!_Ready)
                {
                    _Ready = value;
                    RunKeepAlive();
                }
            }
        }

        /// <summary>
        /// Fixed capability answers for this model: no averaging, no firmware update and no GSM.
        /// Members that would need such features throw NotSupportedException.
        /// </summary>
        public override bool SupportsAveraging { get { return false; } }
        public override System.Version ThresholdOldestFW { get { throw new NotSupportedException(); } }
        public override DeviceTypes.Enums DeviceType { get { return DeviceTypes.Enums.MicroLite1; } set { throw new NotSupportedException(); } }
        public override System.Version MinimumFirmwareForBoomerang { get { throw new NotSupportedException(); } }
        public override bool SupportsFirmwareUpdate { get { return false;} }
        public override DeviceUpdateEnum UpdateDevice
        {
            get
            {
                return DeviceUpdateEnum.NONE;
            }
            set
            {
                throw new Exception("Trying to set readonly property UpdateDevice");
            }
        }

        public override SampleCapacityKEnum SampleCapacityK
        {
            get
            {
                // Before OpCodes is built, this reports K8. Afterwards the capacity comes from the
                // last status, cast to the ML1 Status type.
                return OpCodes == null ? SampleCapacityKEnum.K8 : ((DorbeRio.OpCodes.ML1.Status)OpCodes.Status).SampleCapacityK;
            }
        }

        public override int DefaultOpCodeRetries
        {
            get { return DorbeRio.OpCodes.ML1.OpCodes.OpCodeRequestRetries.Default; }
        }

        public override bool TimeStampEnabled
        {
            get { return false; }
        }

        public override int TreeViewImageIndex
        {
            get { return TreeViewImageKey.Key; }
        }

        public static ImageKey TreeViewImageKey
        {
            get { return new ImageKey(14, DorbeRio.Properties.Resources.MicroLiteTreeView.ToBitmap()); }
        }

        protected override APICommandDelegate[] DefaultOnFailedMethodArray
        {
            get
            {
                return new APICommandDelegate[] { OnFailedOpCode };
            }
        }

        public override string[] FirmwareUpdateCenterStringCollection
        {
            get
            {
                // SerialNumber is 0 until a status with a numeric SN arrives (OnStatusArrived
                // stores 0 when parsing fails), and until then no row is offered.
                if (SerialNumber == 0)
                {
                    return null;
                }

                // Five fields: a literal "false", the comment, the serial, the firmware version
                // string and an empty string.
                return new string[] { "false", Comment, SerialNumber.ToString(), FirmawareVersionString, "" };
            }
        }

        public override System.Drawing.Image DeviceOfflineImage
        {
            get { return Properties.Resources.EC6xxOffline; }
        }

        public override System.Drawing.Image DeviceOnlineImage
        {
            get { return Properties.Resources.EC6xxOnline; }
        }

        public static ProtocolTypeEnum ProtocolType
        {
            get { return _ProtocolType; }
        }

        public override ProtocolTypeEnum Protocol
        {
            get { return _ProtocolType; }
        }

        public virtual Win32FileComPort SerialConnection
        {
            get { return this._SerialConnection; }
            set { _SerialConnection = value; }
        }

        public override bool GSMSupported { get { return false; } set { throw new NotSupportedException(); } }

        public override string SerialNumberString
        {
            get { return SerialNumber.ToString().PadLeft(SNLength, '0'); }
        }

        public override string FirmwareDeviceName
        {
            get { return MicroLiteIDevice.staticFirmwareDeviceName; }
        }

        /// <summary>
        /// Offline always shows an empty battery. Otherwise 0–25 shows Battery10, 26–50 shows
        /// Battery50 and anything higher shows Battery100; for example, a level of 40 shows
        /// Battery50.
        /// </summary>
        public override Image BatteryImage
        {
            get
            {
                if (Offline)
                {
                    return Properties.Resources.Battery0;
                }

                if (BatteryLevel <= 25)
                {
                    return Properties.Resources.Battery10;
                }

                if (BatteryLevel <= 50)
                {
                    return Properties.Resources.Battery50;
                }

                return Properties.Resources.Battery100;
            }
        }

        public static DeviceDescription DeviceID
        {
            get { return _DeviceID; }
        }

        public override MemorySizeInfo[] AvailableMemorySizes
        {
            // Two selectable sizes, 8K and 32K. Each entry's numeric value is the enum's own
            // integer value.
            get { return new List<MemorySizeInfo>() {
                new MemorySizeInfo(MemorySizeEnum.K8, MemorySizeEnum.K8.ToString(), (int)MemorySizeEnum.K8),
                new MemorySizeInfo(MemorySizeEnum.K32, MemorySizeEnum.K32.ToString(), (int)MemorySizeEnum.K32)}.ToArray(); }
        }

        public override System.Type GetOpCodeListClass { get { return typeof(DorbeRio.OpCodes.ML1.OpCodeList); } }

        /// <summary>
        /// Creation without a UID is refused. Instances come from the three-argument constructor or
        /// from deserialization.
        /// </summary>
        public MicroLiteIDevice()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// All setup is done in Initialize, which opens the port, starts the listener and builds
        /// the opcode list.
        /// </summary>
        public MicroLiteIDevice(string UID, SetDeviceDelegate SetDeviceMethod, Coordinator ParentCoordinator)
        {
            Initialize(UID, SetDeviceMethod, ParentCoordinator);
        }

#endregion

        #region Data methods methods

        public override GenericLogger LoadDataFromTo(DateTime StartDateTime, DateTime EndDateTime)
        {
            return base.LoadDataFromTo<MicroLiteIDevice>(StartDateTime, EndDateTime);
        }

        public override void PopulateSensorInfo()
        {
            PopulateInternalTemperature();
        }

        /// <summary>
        /// Reports two sensors, though AddInternalDigitalTemperatureSensor here fills only slot 0.
        /// </summary>
        public override byte GetMaximumNumberOfSensors()
        {
            return 2;
        }

        public override bool Save(DateTime FileDate, string ErrorString, bool DataFile)
        {
            return base.Save<MicroLiteIDevice>(FileDate, ErrorString, DataFile);
        }

        public override bool SaveCalibrationInformationAsFactoryDefault()
        {
            throw new NotImplementedException();
        }

        public override APIResult RestoreFactoryDefaultCalibrationData()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Builds the tooltip as serial, comment and battery text. While downloading it appends the
        /// MSG396 text; otherwise it appends the time and value of the last entry in
        /// SampleTimeArray. A null or empty array adds nothing after the battery line.
        /// </summary>
        public override string CreateDeviceInfoStringForSensorViewToolTip(SensorInformation SensorInfo)
        {
            string DeviceInfoStr = GetSerialNumberFullString() + Comment + "\r\n" + GetBatteryString();

            if (IsDownloading())
            {
                DeviceInfoStr += DorbeRio.Settings.SettingsFile.BaseSettings.GetString("MSG396");
            }
            else
            {
                if (SensorInfo.SampleTimeArray != null && SensorInfo.SampleTimeArray.Count > 0)
                {
                    DateTime sampleTime = (DateTime)SensorInfo.SampleTimeArray[SensorInfo.SampleTimeArray.Count - 1];
                    DeviceInfoStr += DorbeRio.Settings.SettingsFile.BaseSettings.GetString("MSG1430") + " " + sampleTime.ToString(DorbeRio.Settings.SettingsFile.BaseSettings.DateTimeFormat) + "\r\n";
                    DeviceInfoStr += SensorInfo.SensorName + ": ";
                    DeviceInfoStr += SensorInfo.GetLastSampleString(false);
                }
            }

            return DeviceInfoStr;
        }

        /// <summary>
        /// When online, it removes seven base capabilities and adds SETUP back, enabled only when
        /// the device is not running, downloading or updating firmware. When offline, the base list
        /// is returned as is.
        /// </summary>
        public override DeviceCapabilityList WhatCanDeviceDo()
        {
            DeviceCapabilityList Capabilities = base.WhatCanDeviceDo();

            if (!Offline)
            {
                Capabilities.RemoveAll(delegate(DeviceCapability capability)
                {
                    return capability.Capability == DeviceCapabilitiesEnum.SET_DEFAULT_CALIBRATION_MODE ||
                           capability.Capability == DeviceCapabilitiesEnum.DOWNLOAD_TIMESTAMP ||
                           capability.Capability == DeviceCapabilitiesEnum.BOOMERANG ||
                           capability.Capability == DeviceCapabilitiesEnum.AUTORUN_BOOMERANG ||
                           capability.Capability == DeviceCapabilitiesEnum.ADD_CALIBRATION_POINT ||
                           capability.Capability == DeviceCapabilitiesEnum.SETUP ||
                           capability.Capability == DeviceCapabilitiesEnum.SET_SN;
                });

                Capabilities.Add(DeviceCapabilitiesEnum.SETUP, true,
                    !Running &&
                    !Downloading && 
                    !UpdatingFirmware);
            }

            return Capabilities;
        }

        public override void UpdateIconState()
        {
            UpdateImage();
        }

#endregion

        #region Serial Communication

        /// <summary>
        /// Used for device detection: returns MicroLiteIDevice when VID/PID match _DeviceID and
        /// null otherwise.
        /// </summary>
        public static Type GetDeviceType(uint VID, uint PID)
        {
            if (DeviceID.Matches(VID, PID))
            {
                return System.Reflection.MethodBase.GetCurrentMethod().DeclaringType;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Starts the polling worker only on an open port. RunWorkerAsync throws
        /// InvalidOperationException if the worker is already busy.
        /// </summary>
        public void RunListener()
        {
            if (SerialConnection != null && SerialConnection.IsOpen())
            {
                DataArrivedListener.RunWorkerAsync();
            }
        }

        protected void RunKeepAlive()
        {
            if (KeepAliveThread == null || !KeepAliveThread.IsAlive)
            {
                KeepAliveThread = new Thread(KeepAlive);
                KeepAliveThread.Name = "MicroLite I [" + SerialNumber + "] Keep Alive Thread";
                KeepAliveThread.Start();
            }
        }

        /// <summary>
        /// Loops until Offline. Every ten one-second sleeps it asks for status, but only if no
        /// reply has come for more than 30 s, no setup is in progress and the opcode queue is
        /// empty. For example, with the last reply at t, the first poll happens on the first check
        /// after t+30 s. Going offline clears KeepAliveThread and ends the thread.
        /// </summary>
        protected void KeepAlive()
        {
            while (!Offline)
            {
                for (int i = 0; i < KEEP_ALIVE_TIMER_NUMBER_OF_PERIODS; i++)
                {
                    if (Offline)
                    {
                        KeepAliveThread = null;
                        return;
                    }

                    Thread.Sleep(KEEP_ALIVE_TIMER_SUBPERIOD_MS);
                }

                if (!Offline && 
                    DateTime.Now > LastCommunicationTime + new TimeSpan(0, 0, DATA_POLLING_INTERVAL) &&
                    !SetupInProcess &&
                    OpCodes.OpCodeQueue.Count < 1)
                {
                    GetStatus();
                }
            }
        }

        public override DorbeRio.OpCodes.OpCodeList LoadSetupFile(string FileName)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Makes up to five write attempts. A false return from WriteData is turned into an
        /// exception so both failure kinds take the same retry path. Attempts 1–4 swallow the error
        /// and retry, and the fifth rethrows it. A successful write is logged in hex and ends the
        /// loop.
        /// </summary>
        public override void Send(byte[] Report)
        {
           int NumberOfRetries = 5;
            int i=0;
            while(i++ < NumberOfRetries)
            {
                try
                {
                    if (!SerialConnection.WriteData(Report))
                    {
                        throw new Exception("Unable to write to serial port " + SerialConnection.PortName + "(retry: " + i + ")");
                    }

                    Log("MicroLite wrote successfully " + BitConverter.ToString(Report));
                }
                catch (Exception ex)
                {
                    if (i == NumberOfRetries)
                    {
                        throw ex;
                    }

                    continue;
                }

                break;
            }
        }
     
        /// <summary>
        /// The SetupWrapper created here is the form that OpenMultiSetupDialog collects from each
        /// device.
        /// </summary>
        protected override void CustomInitialization()
        {
            base.SetupForm = new SetupWrapper(UID, this);
        }

        /// <summary>
        /// Order matters. SetDevice must be stored before InitializeDevice, because
        /// InitializeDevice calls it to get the port and then starts the listener. The opcode list
        /// is built and its status event subscribed before the base Initialize, which receives Send
        /// as the write method.
        /// </summary>
        protected override void Initialize(string UID, SetDeviceDelegate SetDeviceMethod, Coordinator ParentCoordinator)
        {
            try
            {
                if (DataArrivedListener != null)
                {
                    // Stops the worker of an earlier initialization so that two loops do not read
                    // the same port.
                    DataArrivedListener.CancelAsync();
                    DataArrivedListener.Dispose();
                }

                DataArrivedListener = new BackgroundWorker();
                DataArrivedListener.WorkerSupportsCancellation = true;
                DataArrivedListener.DoWork += new DoWorkEventHandler(DataArrivedListener_DoWork);
                SetDevice = SetDeviceMethod;
                InitializeDevice(UID);
                OpCodes = new DorbeRio.OpCodes.ML1.OpCodeList(this);
                OpCodes.Status.OnStatusArrivedEvent += OnStatusArrived;

                Initialize(UID, Send, ParentCoordinator, MicroLiteIDevice.ProtocolType);
         
                Initialize();
            }
            catch (Exception ex)
            {
                throw ex;
            }      
        }

        /// <summary>
        /// Re-initializes using the UID already held by the base object. It throws when there is
        /// none.
        /// </summary>
        public override void Initialize(SetDeviceDelegate SetDeviceMethod, Coordinator ParentCoordinator)
        {
            if (base.UID == null)
            {
                throw new InvalidOperationException("Unable to initialize empty object");
            }

            Initialize(base.UID, SetDeviceMethod, ParentCoordinator);
        }

        protected override void InitializeDevice(string UID)
        {
            // SetDevice's result must be a Win32FileComPort; any other type makes this cast throw.
            SerialConnection = (Win32FileComPort)SetDevice(UID);
            RunListener();
        }

        /// <summary>
        /// Before the base merge, the source MicroLiteIDevice has its port reference set to null,
        /// so base code reading deviceInfo sees no SerialConnection on it.
        /// </summary>
        public override void Assimilate(MicroXDevice deviceInfo, SetDeviceDelegate SetDeviceMethod, Coordinator coordinator)
        {
            if (deviceInfo is MicroLiteIDevice)
            {
                (deviceInfo as MicroLiteIDevice).SerialConnection = null;
            }
            base.Assimilate(deviceInfo, SetDeviceMethod, coordinator);
        }

        /// <summary>
        /// After the base setup, slot 0 is filled under SetSensorLock. A failure there is only
        /// logged, so callers continue with whatever the list then holds.
        /// </summary>
        public override void SetDeviceSensors()
        {
            base.SetDeviceSensors();
            lock (SetSensorLock)
            {
                try
                {
                    // Initialize SensorInfoList
                    AddInternalDigitalTemperatureSensor();
                }
                catch (Exception ex)
                {
                    Log(ex.Message);
                }
            }
        }

        /// <summary>
        /// Offline devices open nothing. The clicked device must be a MicroLogDevice; it opens one
        /// dialog over the SetupWrapper of every MicroLiteIDevice in the list. Otherwise the call
        /// does nothing.
        /// </summary>
        protected override void OpenMultiSetupDialog(DeviceList<GenericDevice> DeviceInfoList, GenericDevice ClickedDevice)
        {
            if (Offline)
            {
                return;
            }

            MicroLogDevice msetDevice = ClickedDevice as MicroLogDevice;
            List<SetupWrapper> MicroliteIForms = new List<SetupWrapper>();

            DeviceList<MicroLiteIDevice> microLiteList = DeviceInfoList.Get<MicroLiteIDevice>();

            if (microLiteList != null && msetDevice != null)
            {
                foreach (MicroLiteIDevice device in microLiteList)
                {
                    MicroliteIForms.Add(device.SetupForm as SetupWrapper);
                }
                msetDevice.OpenSetupDialog(MicroliteIForms.ToArray(), false, false);
            }
        }

        protected override APIResult CreateCalibrationCommands(IxtaVex.CalibrationParameters calibrationParameterInfo, bool run, Form parent, ProcessingRequestMessages msgs)
        {
            throw new NotImplementedException();
        }

#endregion

        #region Logging Methods

        public static void WriteToLog(string str)
        {
            MicroXDevice.WriteToLog("MicroLite I [static]: " + str);
        }

        /// <summary>
        /// Every line gets the serial number as a prefix. Messages starting with "Object" are also
        /// echoed to the console.
        /// </summary>
        public override void Log(string str)
        {
            if (str.StartsWith("Object"))
            {
                Console.Write(str);
            }
            MicroXDevice.WriteToLog("MicroLite I [" + SerialNumber + "]: " + str);
        }

#endregion

        /// <summary>
        /// Tells the user to reconnect, then removes the device and unregisters its UID from the
        /// communication manager.
        /// </summary>
        public override void ShutDownDevice()
        {
            string message = DorbeRio.Settings.SettingsFile.BaseSettings.GetString("Please reconnect the MicroLite in order to enable the software to communicate with it.");
            try
            {
                ShowMessage(message);
            }
            catch (Exception)
            {
                // Fallback when ShowMessage throws. Off the UI thread, the whole method is
                // re-invoked there through Control.Invoke. On the UI thread, a MessageBox is shown
                // directly. Any error here is swallowed so removal still proceeds.
                try
                {
                    if (ParentCoordinator.Parent.InvokeRequired)
                    {
                        CallbackFunction callback = new CallbackFunction(ShutDownDevice);
                        ParentCoordinator.Parent.Invoke(callback);
                    }
                    else
                    {
                        MessageBox.Show(ParentCoordinator.Parent, message);
                    }
                }
                catch (Exception)
                {
                }
            }

            Remove();
            ParentCoordinator.CommManager.RemoveDevice(UID);
        }

        /// <summary>
        /// Status requests use GetStatus and, on failure, OnFailedOpCode, which wakes the device.
        /// Wake-up requests use MicroLiteIWakeUp with WokeUp as the success handler and their own
        /// retry count. Every other opcode goes to the base class.
        /// </summary>
        public override APIResult InvokeOpCodeAux(GenericOpCodeEnum GenericOpCode)
        {
            switch (GenericOpCode)
            {
                case GenericOpCodeEnum.Status:
                    return OpCodes.InvokeOpCode(GenericOpCode, new APICommandDelegate(GetStatus), null, DefaultOnFailedMethodArray);
                case GenericOpCodeEnum.WakeUp:
                     return OpCodes.InvokeOpCode(GenericOpCode, new APICommandDelegate(MicroLiteIWakeUp), null, new APICommandDelegate[] { WokeUp }, DorbeRio.OpCodes.ML1.OpCodes.OpCodeRequestRetries.WakeUp);
                default:
                    return base.InvokeOpCodeAux(GenericOpCode);
            }
        }

        public override SensorTypeEnum ConvertFromLocalSensorTypeEnum(ExternalSensorTypeEnum SensorType)
        {
            throw new NotSupportedException();
        }

        public override void AddExternalVoltage0_10VSensor(out SensorInformation SensorInfo)
        {
            throw new NotImplementedException();
        }

        public override void AddExternalCurrent4_20mASensor(out SensorInformation SensorInfo)
        {
            throw new NotImplementedException();
        }

        public override SensorInformation GetBySensorType(ExternalSensorTypeEnum value)
        {
            throw new NotImplementedException();
        }

        public override ExternalSensorTypeEnum GetExternalSensorType(SensorTypeEnum value)
        {
            throw new NotImplementedException();
        }

        public override SensorInformation[] GetStaticSensors()
        {
            throw new NotSupportedException();
        }

        public override void AddExternalVoltage0_10VSensor(out SensorInformation SensorInfo, bool ExternalSensorActive, IxtaVex.Sensors.WorkerDelegate AlarmDelayWorker_DoWork)
        {
            throw new NotImplementedException();
        }

        public override void AddExternalCurrent4_20mASensor(out SensorInformation SensorInfo, bool ExternalSensorActive, IxtaVex.Sensors.WorkerDelegate AlarmDelayWorker_DoWork)
        {
            throw new NotImplementedException();
        }

        public override void AddExternalNTCSensor(out SensorInformation SensorInfo)
        {
            throw new NotImplementedException();
        }

        public override void AddExternalNTCSensor(out SensorInformation SensorInfo, bool ExternalSensorActive, WorkerDelegate AlarmDelayWorker_DoWork)
        {
            throw new NotImplementedException();
        }

        public override bool LegitExternalSensorType(SensorTypeEnum sensorTypeEnum)
        {
            throw new NotImplementedException();
        }

        #region ISerializable Members

        /// <summary>
        /// Restores only what the base class reads. No field of this class is taken from info.
        /// </summary>
        public MicroLiteIDevice(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
            : base(info, ctxt)
        {
        }

        [System.Runtime.Serialization.OnDeserialized()]
        public void OnDeserialization(System.Runtime.Serialization.StreamingContext ctxt)
        {
        }

        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
        {
            base.GetObjectData(info, ctxt);
        }

        #endregion

        /// <summary>
        /// Drops the port to 600 baud and queues the wake-up opcode. A failed baud switch is only
        /// logged and the command is still queued. Offline devices get FAILED and the port is left
        /// untouched.
        /// </summary>
        public APIResult WakeUp()
        {
            if (!Offline)
            {
                if (SerialConnection.SetSettings(MicroLiteISlowBaud))
                {
                    Log("Switching to baud rate " + MicroLiteISlowBaud);	
                }
                else
                {
                    Log("**** Failed to switch to baud rate " + MicroLiteISlowBaud);	
                }

                return ((DorbeRio.OpCodes.ML1.OpCodeList)OpCodes).AddWakeUpToList(GenericOpCodeEnum.WakeUp);
            }

            return APIResult.FAILED;
        }

        /// <summary>
        /// Offline is set first so the listener and keep-alive loops, which test it, end on their
        /// next pass. The worker is cancelled only while busy, and the port is closed before the
        /// base dispose.
        /// </summary>
        public override void Dispose()
        {
            Offline = true;
            if (DataArrivedListener != null && DataArrivedListener.IsBusy)
            {
                DataArrivedListener.CancelAsync();
                DataArrivedListener.Dispose();
            }

            if (SerialConnection != null)
            {
                SerialConnection.Close();
            }

            base.Dispose();
        }

        /// <summary>
        /// Offline gives DEVICE_OFFLINE, and not ready or not runnable gives DEVICE_NOT_READY.
        /// While RunAfterSetup is pending it returns SUCCESS without starting, because
        /// OnStatusArrived clears that flag and calls Run after the next status.
        /// </summary>
        public override APIResult Run()
        {
            if (Offline)
            {
                return APIResult.DEVICE_OFFLINE;
            }

            if (!Ready || !Runnable)
            {
                return APIResult.DEVICE_NOT_READY;
            }

            if (!RunAfterSetup)
            {
                return base.Run();
            }
            else
            {
                return APIResult.SUCCESS;
            }
        }

        /// <summary>
        /// Acknowledgement handlers for download and run-start need no device-side action here and
        /// report success.
        /// </summary>
        protected override APIResult DownloadAcked(OpCodeInvokerArgs args)
        {
            return APIResult.SUCCESS;
        }

        /// <summary>
        /// These commands only start the matching opcode and return SUCCESS at once, whatever the
        /// device later answers.
        /// </summary>
        public override APIResult GetCalibration()
        {
            OpCodes.GetCalibration.Run();
            return APIResult.SUCCESS;
        }

        public override APIResult SetCalibration(Form parent, ProcessingRequestMessages msgs)
        {
            OpCodes.SetCalibration.Run();
            return APIResult.SUCCESS;
        }

        public override APIResult TimerRun()
        {
            OpCodes.TimerRun.Run();
            return APIResult.SUCCESS;
        }

        protected override APIResult UpdateCalibration()
        {
            return APIResult.SUCCESS;
        }
        
        public override APIResult FirmwareUpload()
        {
            OpCodes.FirmwareUpload.Run();
            return APIResult.SUCCESS;
        }
        
        public override APIResult FirmwareUploadDone()
        {
            OpCodes.FirmwareUploadDone.Run();
            return APIResult.SUCCESS;
        }

        public override APIResult Setup()
        {
            OpCodes.Setup.Run();
            return APIResult.SUCCESS;
        }

        /// <summary>
        /// AutoSetup ignores its arguments and sends the same setup opcode as Setup.
        /// </summary>
        public override APIResult AutoSetup(bool Autorun, bool RunAfterSetup, SensorInformation sensorInformation)
        {
            OpCodes.Setup.Run();
            return APIResult.SUCCESS;
        }

        public override APIResult SetSN()
        {
            OpCodes.SetSN.Run();
            return APIResult.SUCCESS;
        }

        protected override APIResult RunStarted(OpCodeInvokerArgs args)
        {
            return APIResult.SUCCESS;
        }

        /// <summary>
        /// Default failure handler for status requests: a missed reply is treated as a sleeping
        /// device and answered by a wake-up.
        /// </summary>
        protected APIResult OnFailedOpCode(OpCodeInvokerArgs args)
        {
            return WakeUp();
        }

        protected override APIResult DefaultSetup()
        {
            throw new NotImplementedException();
        }

        protected override APIResult DefaultSetup(SensorInformation SensorInfo)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Runs after a successful wake-up. It raises the port to 38400 baud, then replays the
        /// command recorded in PreWakeUpCommand, if any.
        /// </summary>
        protected APIResult WokeUp(OpCodeInvokerArgs args)
        {
            Log("Switching to baud rate " + MicroLiteIFastBaud);
            SerialConnection.SetSettings(MicroLiteIFastBaud);
            if (OpCodes.PreWakeUpCommand != GenericOpCodeEnum.None)
            {
                return InvokeOpCode(OpCodes.PreWakeUpCommand);
            }
            else
            {
                return APIResult.SUCCESS;
            }
        }

        public override APIResult GetBoomerangInfo()
        {
            throw new NotImplementedException();
        }

        protected override APIResult GetBoomerangInfo(OpCodeInvokerArgs args)
        {
            throw new NotImplementedException();
        }

        protected override APIResult SetBoomerangNextStep(OpCodeInvokerArgs args)
        {
            throw new NotImplementedException();
        }

        public override APIResult GetBoomerangFinish()
        {
            throw new NotImplementedException();
        }

        public override APIResult SetBoomerangInfo()
        {
            throw new NotImplementedException();
        }

        protected override APIResult SetBoomerangInfo(OpCodeInvokerArgs args)
        {
            throw new NotImplementedException();
        }

        public override APIResult DownloadTimeStamps()
        {
            throw new NotSupportedException();
        }

        public override APIResult GetDefaultCalibrationMode()
        {
            throw new NotImplementedException();
        }

        public override APIResult SetDefaultCalibrationMode(bool enabled)
        {
            throw new NotImplementedException();
        }

        protected override void RegisterFirmwareForm(FirmwareForm FWForm)
        {
            throw new NotImplementedException();
        }

        public override void SetFirmwareAutoUpdateMode(bool EnableAutoUpdate)
        {
            throw new NotImplementedException();
        }

        protected override void StartAutoFirmwareUpload(bool checkPassword, bool requireStopMode)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Fills sensor slot 0 as the internal temperature sensor. It is linked back to this logger
        /// only when SupportsMivaraV2 is set, and it counts as active only once OpCodes exists and
        /// the status reports its alarm active.
        /// </summary>
        protected override void AddInternalDigitalTemperatureSensor()
        {
            SensorInfoList[0] = SensorInformation.Create(SensorInformation.SystemSensorInfoList[SensorTypeEnum.INTERNAL_TEMPERATURE], AlarmDelayWorker_DoWork);
            SensorInfoList[0].SensorInput = 0;
            SensorInfoList[0].SensorType = SensorTypeEnum.INTERNAL_TEMPERATURE;
            SensorInfoList[0].SensorExists = true;
            SensorInfoList[0].deviceInfo = SupportsMivaraV2 ? (GenericLogger)this : null;
            ((SensorInformation)SensorInfoList[0]).ActiveSensor = OpCodes != null && OpCodes.Status.InternalTemperatureAlarm.Active;
            InitializeAlarms(0);
        }

        #region SerialComm
        
        /// <summary>
        /// Formats every byte as two hex digits followed by a space: {0x0A, 0xFF} gives "0A FF ".
        /// </summary>
        private string ByteArrayToHexString(byte[] ReceivedByteArray)
        {
            string ByteArrayAsHexString = "";
            for (int i = 0; i < ReceivedByteArray.Length; i++)
            {
                ByteArrayAsHexString += ReceivedByteArray[i].ToString("X2") + " ";
            }
            return ByteArrayAsHexString;
        }

        /// <summary>
        /// Same format over the half-open range [StartIndex, EndIndex).
        /// </summary>
        private string ByteArrayToHexString(byte[] ReceivedByteArray, int StartIndex, int EndIndex)
        {
            string ByteArrayAsHexString = "";
            for (int i = StartIndex; i < EndIndex; i++)
            {
                ByteArrayAsHexString += ReceivedByteArray[i].ToString("X2") + " ";
            }
            return ByteArrayAsHexString;
        }

        /// <summary>
        /// Holds the last packet cut from the buffer, replaced on each complete packet.
        /// </summary>
        byte[] DataReceived;
        /// <summary>
        /// 1. assume the data is recieved in packets ( @begin=<E5><A5><5A> or <E5><04><6B>, @end=<CS>
        /// 2. collect data from ReceivedByteArray into the serial buffer and analyze each complete packet
        /// </summary>
        /// <param name="ReceivedByteArray"></param>
        public void OnDataReceived(byte[] ReceivedByteArray)
        {
            try
            {
                // The buffer and both indices are created on first use, so the listener may call
                // this before anything else has touched them.
                if (SerialBuffer == null)
                {
                    SerialBuffer = new byte[SerialBufferSize];
                    StartSerialBufferIndex = 0;
                    EndSerialBufferIndex = 0;
                }
                if (ReceivedByteArray != null && ReceivedByteArray.Length > 0)
                {
                    //beginning of serial buffer management
                    for (int i=0; i<ReceivedByteArray.Length; i++)
                    {
                        // The byte is stored at End, and End advances only when the next slot is
                        // not Start. Otherwise copying stops and the rest of ReceivedByteArray is
                        // dropped.
                        SerialBuffer[EndSerialBufferIndex] = ReceivedByteArray[i];
                        if ((EndSerialBufferIndex+1) != StartSerialBufferIndex)
                            EndSerialBufferIndex = (EndSerialBufferIndex+1) % SerialBufferSize;
                        else //serial buffer is full
                            break;
                    }    

                    // Consumes packets while bytes are pending. It returns or breaks when a packet
                    // is still incomplete, leaving its bytes for the next call.
                    while (StartSerialBufferIndex != EndSerialBufferIndex)
                    {
                        //four bytes is minumum size for one packet
                        if (((StartSerialBufferIndex < EndSerialBufferIndex) && (EndSerialBufferIndex - StartSerialBufferIndex) < 4) ||
                            ((EndSerialBufferIndex < StartSerialBufferIndex) && 
                                ((SerialBufferSize - StartSerialBufferIndex + EndSerialBufferIndex) < 4)) )
                            return;

                        // Header bytes are read at Start, Start+1 and Start+2 modulo the buffer
                        // size, so a header split across the buffer end still matches.
                        bool IsStatusResponse =
                            (SerialBuffer[StartSerialBufferIndex] == MicroLiteStatusHeader[0]) &&
                            (SerialBuffer[(StartSerialBufferIndex + 1) % SerialBufferSize] == MicroLiteStatusHeader[1]) &&
                            (SerialBuffer[(StartSerialBufferIndex + 2) % SerialBufferSize] == MicroLiteStatusHeader[2]);


                        bool IsDownloadResponse =
                            (SerialBuffer[StartSerialBufferIndex] == MicroLiteDownloadHeader[0]) &&
                            (SerialBuffer[(StartSerialBufferIndex + 1) % SerialBufferSize] == MicroLiteDownloadHeader[1]) &&
                            (SerialBuffer[(StartSerialBufferIndex + 2) % SerialBufferSize] == MicroLiteDownloadHeader[2]);


                        // Resynchronises by discarding one byte at a time until a known header
                        // sits at Start.
                        if (!IsStatusResponse && !IsDownloadResponse)
                            StartSerialBufferIndex = (StartSerialBufferIndex+1)%SerialBufferSize;
                        else
                        {
                            #region Values
                            // Status packets are 67 bytes including header and checksum; a
                            // download header raises this to 245.
                            byte PackageSizeInBytes = 67;
                            uint Sum = 0;
                            bool CheckSum = false;
                            #endregion

                            if (IsDownloadResponse)
                            {
                                //if it's Download header
                                PackageSizeInBytes = 245;
                            }

                            // Copies only when the whole packet has arrived, using the same
                            // wrap-around count as above. Otherwise the partial packet stays
                            // buffered.
                            if (((StartSerialBufferIndex < EndSerialBufferIndex) && (EndSerialBufferIndex - StartSerialBufferIndex) >= PackageSizeInBytes) ||
                                ((EndSerialBufferIndex < StartSerialBufferIndex) && 
                                    ((SerialBufferSize - StartSerialBufferIndex + EndSerialBufferIndex) >= PackageSizeInBytes)) )
                            {
                                DataReceived = new byte[PackageSizeInBytes];
                                // The byte counter suffices because the largest packet, 245, is
                                // below 256. Each copied byte is added to Sum and Start advances
                                // with wrap-around.
                                for (byte i = 0; i < PackageSizeInBytes; i++)
                                {
                                    DataReceived[i] = SerialBuffer[StartSerialBufferIndex];
                                    Sum = Sum + DataReceived[i];
                                    StartSerialBufferIndex = (StartSerialBufferIndex+1)%SerialBufferSize;
                                }

                                // The last byte must equal the sum of all earlier bytes modulo
                                // 256. For example, if the earlier bytes total 499, then 499 % 256
                                // = 243, so the last byte must be 0xF3.
                                CheckSum = ((Sum - DataReceived[PackageSizeInBytes - 1]) % 256 == (DataReceived[PackageSizeInBytes - 1]));

                                if (CheckSum)
                                {
                                    Log(ByteArrayToHexString(DataReceived));
                                    Analyze(DataReceived);
                                }
                                else
                                {
                                    if (DorbeRio.Settings.SettingsFile.BaseSettings.PrintDEBUGMessages)
                                    {
                                        byte valid = (byte)((Sum - DataReceived[PackageSizeInBytes - 1]) % 256);
                                        byte notValid = DataReceived[PackageSizeInBytes - 1];
                                        Log("*** CheckSum Error ***\n");
                                        Log("Right CheckSum = " + valid.ToString("X") + "\n");
                                        Log("Wrong CheckSum = " + notValid.ToString("X") + "\n");
                                        Log(" -  (" + (StartSerialBufferIndex - PackageSizeInBytes) + "-" + EndSerialBufferIndex + ") : " + ByteArrayToHexString(SerialBuffer, StartSerialBufferIndex - PackageSizeInBytes, StartSerialBufferIndex) + " ");

                                    }
                                    // On a bad checksum, all pending data is dropped and both
                                    // indices reset to 0, so parsing restarts with the next
                                    // received bytes.
                                    Array.Clear(SerialBuffer, 0, EndSerialBufferIndex);
                                    StartSerialBufferIndex = 0;
                                    EndSerialBufferIndex = 0;
                                }
                            }
                            else
                            {
                                break;
                            }


                        }
                    }

                    //Clear the buffer
                    if (StartSerialBufferIndex == EndSerialBufferIndex)
                    {
                        // Once everything is consumed, indices return to 0 so the next data starts
                        // at the buffer's beginning.
                        Array.Clear(SerialBuffer, 0, EndSerialBufferIndex);
                        StartSerialBufferIndex = 0;
                        EndSerialBufferIndex = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so the listener loop keeps running with the
                // buffer as it stands.
                Log("ERROR OnDataReceived\n" + ex.Message + "\n");
            }
        }

        /// <summary>
        /// Polls the port until offline, the connection is gone or cancellation is requested. It
        /// reads exactly the count the driver reports and forwards the bytes only if that many were
        /// read; a short read is discarded. Errors are logged only in debug mode and the loop
        /// continues.
        /// </summary>
        private void DataArrivedListener_DoWork(object sender, DoWorkEventArgs e)
        {
            while (!Offline && SerialConnection != null && !((BackgroundWorker)sender).CancellationPending)
            {
                try
                {
                    uint BytesToRead = 0;//Must be reseted here
                    BytesToRead = SerialConnection.GetInBufferCount();

                    if (BytesToRead > 0)
                    {
                        byte[] myArray = new byte[BytesToRead];
                        uint BytesRead;
                        SerialConnection.Read(myArray, BytesToRead, out BytesRead);
                        if (BytesRead == BytesToRead)
                        {
                            OnDataReceived(myArray);
                        }
                        else
                        {
                            if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                            {
                                Log("Error reading bytes from serial connection.");
                            }
                        }
                    }

                    // Waits 30 ms between polls so the loop does not spin on an idle port.
                    Thread.Sleep(DATA_POLLING_INTERVAL);
                }
                catch (Exception ex)
                {
                    if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                    {
                        Log(ex.Message);
                    }
                }
            }
        }
        #endregion

        #region Packet Analysis

        /// <summary>
        /// Lets the opcode list decode the packet and acts only on download results. A finished
        /// download marks unsaved data, resets the save counter and raises DataArrived. Status
        /// results reach OnStatusArrived through the status event instead.
        /// </summary>
        private void Analyze(byte[] data)
        {
            ErrorCodeEnum ErrorCode;
            switch (OpCodes.Analyze(data, out ErrorCode))
            {
                case AnalysisResultEnum.DownloadNextPacket:
                    DownloadNext();
                    break;
                case AnalysisResultEnum.FinishedDownloading:
                    NewDataWasAddedSinceLastSave = true;
                    saveDataFilesCounter = 0;
                    InvokeDataArrivedEvent(null, new GenericLoggerEventArgs(this));
                    // Alarms are checked only when the last packet number equals the expected
                    // packet count.
                    if (CurrentDownloadPacketNumber == NumberOfDownloadPackets)
                    {
                    CheckForDownloadAlarm();
                    }
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Checks each active sensor's last sample. An error on one sensor is swallowed so the
        /// others are still checked.
        /// </summary>
        protected override void CheckForDownloadAlarm()
        {
            for (byte SensorIndex = 0; SensorIndex < ActiveSensorCount; SensorIndex++)
            {
                if (SensorInfoList[SensorIndex].ActiveSensor)
                {
                    try
                    {
                        CheckForAlarm((SensorIndexEnum)SensorIndex, SensorInfoList[SensorIndex].LastSampleValue);
                    }
                    catch (Exception){}
                }
            }
        }

        /// <summary>
        /// Only strict comparisons raise an alarm. With a high limit of 30, a reading of 30 is Ok
        /// and 30.1 is HighAlarm. The device-wide AlarmStatus reflects the last sensor checked.
        /// </summary>
        protected override void CheckForAlarm(SensorIndexEnum SensorIndex, float Reading)
        {
            if (Reading > SensorInfoList[((int)SensorIndex)].HighAlarmValue)
            {
                SensorInfoList[((int)SensorIndex)].AlarmStatus = AlarmStatusEnum.HighAlarm;
                AlarmStatus = true;
            }
            else if (Reading < SensorInfoList[(int)SensorIndex].LowAlarmValue)
            {
                SensorInfoList[((int)SensorIndex)].AlarmStatus = AlarmStatusEnum.LowAlarm;
                AlarmStatus = true;
            }
            else
            {
                SensorInfoList[((int)SensorIndex)].AlarmStatus = AlarmStatusEnum.Ok;
                AlarmStatus = false;
            }
            
            if (DeviceIconBox != null)
            {
                DeviceIconBox.UpdateIcon();
            }
        }

        #region StatusPackageMethods
        protected override void OnStatusArrived()
        {
            // Runs under StatusReceivedLock so overlapping status replies apply one at a time.
            lock (StatusReceivedLock)
            {
                // Refreshing this time keeps KeepAlive from polling for the next 30 s.
                // EndInvokeOpCode then completes the pending status request.
                LastCommunicationTime = DateTime.Now;
                Ready = true;
                IgnoreDownload = false;
                EndInvokeOpCode(GenericOpCodeEnum.Status);

                Comment = OpCodes.Status.Comment.Trim();
                try
                {
                    // A non-numeric SN leaves the serial at 0, which also hides the
                    // firmware-centre row.
                    SerialNumber = Convert.ToUInt32(OpCodes.Status.SN);
                }
                catch (Exception) { SerialNumber = 0; }
               	
                
                Log("Status arrived for [ "+this.ToString()+" ]");


                AlarmDelay = OpCodes.Status.AlarmDelay;

                // Both alarm limits of slot 0 are always enabled and set from the status, which
                // CheckForAlarm later compares readings against.
                SensorInfoList[0].ActiveHighAlarm = true;
                SensorInfoList[0].ActiveLowAlarm = true;
                SensorInfoList[0].HighAlarmValue = OpCodes.Status.InternalTemperatureAlarm.High.ToFloat();
                SensorInfoList[0].LowAlarmValue = OpCodes.Status.InternalTemperatureAlarm.Low.ToFloat();
                ShowTemperatureInCelsius = !OpCodes.Status.Fahrenheit;
                CyclicMode = OpCodes.Status.CyclicMode;
                NumberOfSamplesToAverage = OpCodes.Status.AveragePoints;
                FirmwareVersion = OpCodes.Status.FirmwareVersion;
                PCBVersion = OpCodes.Status.PCBAssembly;
                StatusRun = OpCodes.Status.RunMode;
                BatteryLevel = OpCodes.Status.BatteryLevel;
                Running = OpCodes.Status.RunMode;
                TimeBetweenSamples = OpCodes.Status.Interval;

				if (DeviceIconBox != null && DeviceIconBox.DeviceLabel != null)
				{
					DeviceIconBox.Caption = Comment;
				}
                
                // A newly found device is handed to SortOutNewDevice. A known one refreshes
                // sensors, icon and listeners and records a changed setup.
                if(IdentificationStage == IdentificationStages.NewDeviceFound)
                {
                    SortOutNewDevice(this);
                }
                else
                {
                    PopulateSensorInfo();
                    UpdateImage();
                    InvokeDataArrivedEvent(null, new GenericLoggerEventArgs(this));
                    SetupInfoList.AddDeviceSetupInfoIfSetupWasChanged(this);
                }
                
                base.OnStatusArrived();
                // The flag is cleared before Run because Run returns without starting while it is
                // still set.
                if (RunAfterSetup)
                {
                    RunAfterSetup = false;
                    Run();
                }
                // Restarts the keep-alive thread if it ended, for example after an earlier offline
                // period.
                RunKeepAlive();
            }
        }
        #endregion

        #region MicroLite I ONLY

        #region Unit Functionalities

        /// <summary>
        /// Offered functions in order: cyclic run, test mode only in production mode, push-to-run
        /// and timer run.
        /// </summary>
        public override UnitFunctionalityEnum[] UnitFunctionalities
        {
            get
            {
                List<UnitFunctionalityEnum> ufs = new List<UnitFunctionalityEnum>();
                ufs.Add(UnitFunctionalityEnum.CyclicRun);
             
                if (SettingsFile.BaseSettings.ProductionMode)
                { 
                    ufs.Add(UnitFunctionalityEnum.TestMode);
                }
                
                ufs.Add(UnitFunctionalityEnum.PushToRun);
                ufs.Add(UnitFunctionalityEnum.TimerRun);
                return ufs.ToArray();
            }
        }
        #endregion

        protected override void AddInternalNTCSensor()
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
