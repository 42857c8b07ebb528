/*
 * Tracks logger devices as the communication layer reports them connecting and disconnecting, and
 * exposes them to a shared device manager through callbacks registered in both directions.
 * Arrivals enter through Add: they are queued until a parent form is set, then each is built by
 * Create into TempDevices. When a device calls back through SortOutNewDevice, it is merged into an
 * offline instance with the same serial number, rejected as a duplicate, or added to Devices.
 * Remove marks departed devices offline and drops unsorted or empty ones. Two static locks are
 * shared by every instance, and a firmware log keyed by serial string decides calibration resets.
 */
using System;
using System.Management;
using System.Diagnostics;
using System.Windows.Forms;
using System.Threading;
using System.Reflection;
using System.Security.Policy;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Linq;
using Microsoft.Win32;

using UsbLibrary;
using IxtaVex.Settings;
using IxtaVex.Devices;
using IxtaVex.Defintions;
using AuxiliaryLibrary;
using SoftwareSpace;
using IxtaVex.SearchEngine;
using DorbeRio.Settings;
using DorbeRio.Communication;
using DorbeRio.Devices;
using SettingsFile = DorbeRio.Settings.SettingsFile;


namespace DorbeRio
{
    [Serializable()]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public class Coordinator : DeviceManagerClient, ISerializable, IDeserializationCallback
    {

        #region Instance Variables
        /// <summary>
        /// The devices that have been sorted out, kept across disconnects as offline entries so
        /// that a reconnecting unit with the same serial number can take over its old instance.
        /// </summary>
        public DeviceList<MicroXDevice> Devices = new DeviceList<MicroXDevice>();

        /// <summary>
        /// Both locks are static, so every Coordinator instance in the process shares them.
        /// </summary>
        private static object ProcessingDeviceLock = new object();
        private static object SortingOutDeviceLock = new object();
        
        /// <summary>
        /// Devices that Create has built but SortOutNewDevice has not yet claimed; Remove closes
        /// and drops any of these whose UID disappears first.
        /// </summary>
        private DeviceList<MicroXDevice> TempDevices = new DeviceList<MicroXDevice>();
        private object AddRemoveLock = new object();

        /// <summary>
        /// Created once, the first time a device is reported before Ready; it polls Ready and then
        /// replays the queued IDs through Add.
        /// </summary>
        private BackgroundWorker WaitForReadyThread;
        private List<IDStruct> IDs = new List<IDStruct>();

        /// <summary>
        /// Maps a device serial-number string to the shortened firmware version recorded by
        /// LogFirmwareUpdate; RequiresCalibrationReset reads it.
        /// </summary>
        public Dictionary<string, Version> updatedDeviceList = new Dictionary<string, Version>();

        private bool Initialized = false;
        /// <summary>
        /// Set to true only by the Parent setter once the communication manager has started; Add
        /// queues devices and ProcessCommandAux blocks until it is true.
        /// </summary>
        private bool Ready = false;
        private Form _Parent;
        public Form Parent
        {
            // Throws rather than returning null, so the null check in StartCommManager is never
            // reached.
            get { if (_Parent != null) return _Parent; else throw new Exception("Parent is null"); }
            // The parent can be set only once: the first assignment creates CommManager and later
            // assignments throw. _Parent is stored before StartCommManager runs because
            // StartCommManager reads it through the getter. If the value is null, that getter
            // throws, and Ready stays false.
            set
            {
                if (CommManager == null)
                {
                    _Parent = value;
                    StartCommManager();
                    Ready = true;
                }
                else
                    throw new Exception("Object instance has already been initialized with " + _Parent.Name);
            }
        }
        public CommunicationManager CommManager;

        #endregion

        #region Delegates and Events

        public event GetDeviceTypeDelegate GetDeviceTypeEvent;
        public event OpenMultiSetupDialogDelegate OpenMultiSetupDialogEvent;

        #endregion


        #region Constructor

        /// <summary>
        /// Subscribes to the device manager but does not start communication; Parent must be
        /// assigned later, and until then arriving devices are only queued.
        /// </summary>
        public Coordinator()
        {
            this.Initialize();
        }

        /// <summary>
        /// Initialize runs first because StartCommManager, triggered by the Parent setter, copies
        /// FinishedScanningForDevices, which Initialize assigns.
        /// </summary>
        public Coordinator(Form Parent)
        {
            this.Initialize();
            this.Parent = Parent;
        }

        #endregion

        #region Initialization/Shutdown

        // Start and initialize common communication functions
        private void StartCommManager()
        {
            
            if (this.Parent == null)
                throw new Exception("Parent is null");

            // Add and Remove become the entry points for device arrival and removal, and the COM
            // side reports the end of a scan through the callback that Initialize took from the
            // device manager.
            this.CommManager = new CommunicationManager(this.Parent);
            this.CommManager.RegisterAddDevice(Add);
            this.CommManager.RegisterRemoveDevice(Remove);

            this.CommManager.COM.FinishedScanningForDevices = this.FinishedScanningForDevices;
            // These global settings events are routed straight to the COM handlers, bypassing this
            // class.
            SettingsFile.BaseSettings.ScanFor0xEA60Event += this.CommManager.COM.FinishedScanningForDataNet;
            SettingsFile.BaseSettings.DeviceDisconnectedEvent += this.CommManager.COM.Remove;
            SettingsFile.BaseSettings.DeviceConnectedEvent += this.CommManager.COM.Connect;

            this.CommManager.Start();
        }


        /// <summary>
        /// Registers this coordinator with the device manager in two ways. Subscribe with a
        /// delegate and a type hands one of this object's methods to the manager. Subscribe with
        /// only a type returns a delegate, and its Invoke is stored in one of this object's
        /// callback fields. A failure part way is logged and leaves Initialized false, so a later
        /// call, such as from OnDeserialization, repeats every subscription, including those that
        /// already succeeded.
        /// </summary>
        private void Initialize()
        {
            if (Initialized)
                return;

            try
            {

                RunBSCheck();

                DeviceManager dmInstance;

                // Event subscriptions
                dmInstance = IxtaVex.Settings.SettingsFile.DeviceManager;
                this.FinishedScanningForDevices = ((DoneScanDevicesDelegate)dmInstance.Subscribe(DeviceManager.SubscriptionType.DoneScanDevices)).Invoke;

                // Member similarities
                dmInstance.Subscribe(new GetDevicesDelegate(this.GetEnumerable), DeviceManager.SubscriptionType.GetDevices);
                dmInstance.Subscribe(new GetDeviceListDelegate(this.GetDeviceList), DeviceManager.SubscriptionType.GetDeviceList);
                dmInstance.Subscribe(new GenericDeviceMethodDelegate(this.AddDevice), DeviceManager.SubscriptionType.AddDevice);
                dmInstance.Subscribe(new GenericDeviceMethodDelegate(this.RemoveDevice), DeviceManager.SubscriptionType.RemoveDevice);

                dmInstance.Subscribe(new OpenMultiSetupDialogDelegate(this.OpenMultiSetupDialog), DeviceManager.SubscriptionType.OpenMultiSetupDialog);

                dmInstance.Subscribe(new ScanForDevicesDelegate(this.ScanForDevices), DeviceManager.SubscriptionType.ScanForDevices);
                dmInstance.Subscribe(new ScanSubscribedModulesDelegate(this.GetSoftwareInfo), DeviceManager.SubscriptionType.GetSoftwareInfo);
                dmInstance.Subscribe(new GetTreeViewImagesDelegate(this.GetTreeViewImages), DeviceManager.SubscriptionType.GetTreeViewImages);
                
                dmInstance.Subscribe(new LoadDebugViewDelegate(this.LoadDebugView), DeviceManager.SubscriptionType.LoadDebugView);
                
                // These callbacks lead from this coordinator back to the manager; AddDeviceAux and
                // RemoveOfflineDevice use NotifyDeviceAdded and NotifyDeviceRemoved.
                this.NotifyDeviceAdded = ((GenericDeviceMethodDelegate)dmInstance.Subscribe(DeviceManager.SubscriptionType.NotifyDeviceAdded)).Invoke;
                this.NotifyDeviceRemoved = ((GenericDeviceMethodDelegate)dmInstance.Subscribe(DeviceManager.SubscriptionType.NotifyDeviceRemoved)).Invoke;
                this.UpdateToolTip = ((GenericDeviceMethodDelegate)dmInstance.Subscribe(DeviceManager.SubscriptionType.UpdateToolTip)).Invoke;
                this.SendReportByEMail = ((SendReportByEmailDelegate)dmInstance.Subscribe(DeviceManager.SubscriptionType.SendReportByEmail)).Invoke;
                this.ReportDevice = ((ReportDeviceDelegate)dmInstance.Subscribe(DeviceManager.SubscriptionType.ReportDevice)).Invoke;
                
                this.CheckDownloadedDataForAlarm = ((CheckDownloadedDataForAlarmEventHandler)
                    dmInstance.Subscribe(DeviceManager.SubscriptionType.CheckDownloadedDataForAlarm)).
                    Invoke;

                // The same three alarm handlers are later copied onto every device that Create
                // builds.
                this.SensorAlarmStatusChanged = ((SensorAlarmStatusChangedEventHandler)
                    dmInstance.Subscribe(DeviceManager.SubscriptionType.Sensor)).
                    Invoke;

                this.DeviceAlarmStatusChanged = ((DeviceAlarmStatusChangedEventHandler)
                    dmInstance.Subscribe(DeviceManager.SubscriptionType.Device)).
                    Invoke;

                // Subscribe to device related events
                // Each device will access only the events subscribed to here. Each class only receives its type
                MicroXDevice.SubscribeToEvent = new SubscribeToEventDelegate(this.SubscribeToEvent);
                // The order of subscription is the order in which GetDeviceType asks each type to
                // claim a VID/PID pair. MicroXDevice.SubscribeToEvent is a static field assigned
                // just above, so it points at the coordinator that initialized most recently.
                this.SubscribeToEvent(new GetDeviceTypeDelegate(MicroLogDevice.GetDeviceType));
                this.SubscribeToEvent(new GetDeviceTypeDelegate(MicroLiteIIDevice.GetDeviceType));
                this.SubscribeToEvent(new GetDeviceTypeDelegate(MicroLiteIDevice.GetDeviceType));

                // PicoLite types can be recognized only when this setting is on at initialization
                // time; otherwise their IDs end in GetDeviceType's exception.
                if (SettingsFile.BaseSettings.PicoLiteEnabled)
                {
                    this.SubscribeToEvent(new GetDeviceTypeDelegate(PicoLiteDevice.GetDeviceType));
                    this.SubscribeToEvent(new GetDeviceTypeDelegate(PicoLiteIIDevice.GetDeviceType));
                }

                Search SearchForMarch = SettingsFile.BaseSettings.SearchMechanism;
                SearchForMarch.SubscribeClient(new SearchForDelegate(this.SearchFor));
                
                Initialized = true;
            }
            catch (Exception se)
            {
                // Exceptions are logged, not rethrown, so a constructor still returns an object
                // even if subscriptions failed.
                MicroXDevice.WriteToLog("ERROR Initialize - " + se.Message);
            }
        }

        private void RunBSCheck()
        {
        }

        private void SubscribeToEvent(Delegate method)
        {
            SubscribeToEvent(method, true);
        }

        /// <summary>
        /// Dispatches on the exact runtime delegate type, so a delegate of a derived or other type
        /// throws. Passing false detaches a handler attached earlier.
        /// </summary>
        public void SubscribeToEvent(Delegate method, bool subscribe)
        {
            if (method.GetType() == typeof(GetDeviceTypeDelegate))
            {
                if (!subscribe)
                    this.GetDeviceTypeEvent -= (GetDeviceTypeDelegate)method;
                else
                    this.GetDeviceTypeEvent += (GetDeviceTypeDelegate)method;
            }
            else if (method.GetType() == typeof(OpenMultiSetupDialogDelegate))
            {
                if (!subscribe)
                    this.OpenMultiSetupDialogEvent -= (OpenMultiSetupDialogDelegate)method;
                else
                    this.OpenMultiSetupDialogEvent += (OpenMultiSetupDialogDelegate)method;
            }
            else
                throw new Exception("Invalid Method: " + method.GetType());
        }

        public void Shutdown()
        {
        }

        /// <summary>
        /// Does nothing until the Parent setter has created CommManager.
        /// </summary>
        public void InitializeAPI()
        {
            if (this.CommManager != null && this.CommManager.COM != null)
                this.CommManager.COM.TryConnect();
        }

        #endregion

        #region Device type related methods

        /// <summary>
        /// Asks each subscribed type in subscription order and returns the first non-null answer.
        /// For VID 1240 and PID 10, the exception text reads "Invalid Device ID: 4D8, A", because
        /// the IDs are formatted as uppercase hex with no padding.
        /// </summary>
        public Type GetDeviceType(uint VID, uint PID)
        {
            String HexVID = VID.ToString("X");
            String HexPID = PID.ToString("X");

            foreach (Delegate method in this.GetDeviceTypeEvent.GetInvocationList())
            {
                Type FoundType = ((GetDeviceTypeDelegate)method)(VID, PID);

                if (FoundType != null)
                    return FoundType;
            }

            throw new Exception("Invalid Device ID: " + HexVID + ", " + HexPID);
        }

        #endregion

        #region Processing Added/Removed/Connected/Disconnected Devices

        /// <summary>
        /// Runs under the static ProcessingDeviceLock, so arrivals and removals are handled one at
        /// a time.
        /// </summary>
        public void Add(String UID, uint VID, uint PID)
        {
            lock (ProcessingDeviceLock)
            {
                // Before Ready, the IDs are queued and the call returns; they are replayed through
                // this method once the wait worker completes.
                if (WaitTillReady(UID, VID, PID))
                    return;

                try
                {
                    // A device flagged DoNotDispose keeps its UID in Remove, so the same UID finds
                    // it here and it is reattached instead of being rebuilt.
                    if (Devices.Contains(UID) && Devices[UID].DoNotDispose)
                    {
                        Devices[UID].SetDevice(UID);
                        Devices[UID].OnDeviceReconnect();
                    }
                    else
                    {
                        // The new device waits in TempDevices until its own SortOutNewDevice
                        // callback moves it into Devices.
                        TempDevices.Add(Create(UID, VID, PID));
                    }
                }
                catch (Exception adde)
                {
                    MicroXDevice.WriteToLog("ERROR Add - " + adde.Message);
                }
            }
        }

        private bool WaitTillReady(String UID, uint VID, uint PID)
        {
            if (!Ready)
            {
                IDs.Add(new IDStruct(UID, VID, PID));
                // WaitTillReady() returns at once if the worker already exists, so only the first
                // early arrival creates it; later ones only add to IDs.
                if ((WaitForReadyThread == null) || WaitForReadyThread.IsBusy)
                    this.WaitTillReady();
                return true;
            }
            return false;
        }

        private void WaitTillReady()
        {
            if (WaitForReadyThread != null)
                return;

            this.WaitForReadyThread = new BackgroundWorker();
            this.WaitForReadyThread.DoWork += new DoWorkEventHandler(WaitForReadyThread_DoWork);
            this.WaitForReadyThread.RunWorkerCompleted += new RunWorkerCompletedEventHandler(WaitForReadyThread_RunWorkerCompleted);
            this.WaitForReadyThread.RunWorkerAsync();
        }

        /// <summary>
        /// Runs after DoWork has seen Ready become true, feeding every queued ID back through Add,
        /// which now passes its Ready check.
        /// </summary>
        private void WaitForReadyThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            foreach (IDStruct IDs in this.IDs)
            {
                Add(IDs.UID, IDs.VID, IDs.PID);
            }
        }

        private void WaitForReadyThread_DoWork(object sender, DoWorkEventArgs e)
        {
            while (!Ready)
            {
                Thread.Sleep(300);
            }
        }

        /// <summary>
        /// Chooses the registration record by device type, then builds the device by reflection
        /// with a constructor taking the UID, the connection attach method for its type and this
        /// coordinator. The device is wired with the sort-out and alarm callbacks before GetStatus,
        /// and the method returns null when the registration check fails.
        /// </summary>
        public MicroXDevice Create(String UID, uint VID, uint PID)
        {
            Software SoftwareInfo = null;

            Type DeviceType = GetDeviceType(VID, PID);

            // When PicoLite is enabled, a type outside these branches leaves SoftwareInfo null
            // instead of reaching the throw below.
            if (DeviceType == MicroLogDevice.Type)
                SoftwareInfo = SettingsFile.DorbeRioSettings.MicroLabSoftwareInfo;
            else if (DeviceType == MicroLiteIDevice.Type || DeviceType == MicroLiteIIDevice.Type)
                SoftwareInfo = SettingsFile.DorbeRioSettings.MicroLiteSoftwareInfo;
            else if (SettingsFile.BaseSettings.PicoLiteEnabled)
            {
                if (DeviceType == PicoLiteDevice.Type || DeviceType == PicoLiteIIDevice.Type)
                    SoftwareInfo = SettingsFile.DorbeRioSettings.PicoLiteSoftwareInfo;
            }
            else
                throw new Exception("No precedent set for type " + DeviceType.ToString());

            if (IxtaVex.Validation.CheckRegistration(SoftwareInfo))
            {
                SetDeviceDelegate DeviceSet = SetDeviceMethodForType(DeviceType);
                // The device type must have a public constructor accepting (string,
                // SetDeviceDelegate, Coordinator), or CreateInstance throws and Add logs the
                // error.
                MicroXDevice MXDevice = Activator.CreateInstance(DeviceType, new object[] { UID, DeviceSet, this }) as MicroXDevice;

                MXDevice.SortOutNewDevice = new SortOutNewDeviceDelegate(SortOutNewDevice);

                //Alarm related subscription for alarm related callback methods.
                MXDevice.CheckDownloadedDataForAlarm = new CheckDownloadedDataForAlarmEventHandler(this.CheckDownloadedDataForAlarm);
                
                MXDevice.SensorAlarmStatusChanged = new SensorAlarmStatusChangedEventHandler(this.SensorAlarmStatusChanged);
                MXDevice.DeviceAlarmStatusChanged = new DeviceAlarmStatusChangedEventHandler(this.DeviceAlarmStatusChanged);

                // The stage is set before SetDeviceSensors and GetStatus, so the device starts its
                // identification from NewDeviceFound.
                MXDevice.IdentificationStage = IdentificationStages.NewDeviceFound;

                MXDevice.SetDeviceSensors();
                MXDevice.ParentForm = Parent;

                MicroXDevice.WriteToLog(String.Format("+ Found new device {0}", MXDevice.UID));

                MXDevice.GetStatus();

                return MXDevice;
            }

            return null;
        }

        /// <summary>
        /// Called back by a device after Create, once it has been identified. Matching first uses
        /// the serial number and then the device type. An offline match absorbs the new connection
        /// and is reconnected. An online match means a duplicate, so the new instance is removed.
        /// With no match, the device is cast to its concrete subtype and listed.
        /// </summary>
        public void SortOutNewDevice(MicroXDevice deviceInfo)
        {
            MicroXDevice.WriteToLog(String.Format("Sorting out new device {0}: [ {1} ]", deviceInfo.UID, deviceInfo.ToString()));
            // The device is taken out of TempDevices under the processing lock. The merge below
            // uses the separate static SortingOutDeviceLock, so it does not block Add and Remove.
            lock (ProcessingDeviceLock)
            {
                if (TempDevices.Contains(deviceInfo))
                    TempDevices.Remove(deviceInfo);
            }
            lock (SortingOutDeviceLock)
            {
                MicroXDevice SubDevice = null;

                MicroXDevice[] FoundDevices = this.Devices.FindDevices(deviceInfo.SerialNumber);
                if (FoundDevices.Count() > 0)
                {
                    foreach (MicroXDevice FoundDevice in FoundDevices)
                    {
                        // Results are checked in the order FindDevices returns them: the first
                        // same-type offline device is reused, while the first same-type online one
                        // ends the method.
                        if (FoundDevice.ClassTypeToDeviceType() == deviceInfo.DeviceType)
                        {
                            if (FoundDevice.Offline)
                            {
                                SubDevice = FoundDevice;
                                break;
                            }
                            else
                            {
                                deviceInfo.Remove();
                                FoundDevice.Log("A device by that serial number already exists");
                                return;
                            }
                        }
                    }
                }

                // Reusing the offline instance keeps its identity in Devices, so it is shown and
                // flagged as reconnected but not added a second time.
                if (SubDevice != null)
                {
                    SetDeviceDelegate SetSubDevice = SetDeviceMethodForType(SubDevice.GetType());
                    SubDevice.Assimilate(deviceInfo, SetSubDevice, this);
                    this.AddToMapView(SubDevice);
                    this.fireOnDeviceReconnectedEvent(SubDevice);
                    return;
                }

                // A null cast result leaves the device out of Devices; it has already been removed
                // from TempDevices.
                SubDevice = deviceInfo.CastToSubDeviceType();
                if (SubDevice == null)
                    return;

                // When the cast gives a different object, that object takes over the connection
                // from deviceInfo; when it gives the same object, the device is already concrete
                // and is finished here instead.
                if (SubDevice != deviceInfo)
                {
                    SetDeviceDelegate SetSubDevice = SetDeviceMethodForType(SubDevice.GetType());
                    SubDevice.Assimilate(deviceInfo, SetSubDevice, this);
                }
                else
                {
                    // No need to inform about downloading data since it should've finished downloading in all cases
                    SubDevice.DownloadAll();
                    SubDevice.IdentificationStage = IdentificationStages.Identified;
                }

                // The device is shown before it is added to Devices; the online count is told once
                // it is listed, so the count read then includes it.
                this.AddToMapView(SubDevice);
                this.Devices.Add(SubDevice);
                SettingsFile.BaseSettings.DeviceInfoList.InvokeDeviceCount();
            }
        }

        /// <summary>
        /// Builds a delegate to the private AddDeviceAux through reflection and runs it through
        /// ProcessCommand. That call runs synchronously on the calling thread and waits until
        /// Ready.
        /// </summary>
        public void AddToMapView(MicroXDevice deviceInfo)
        {
            CommandStruct Command = new CommandStruct();

            MethodInfo PrivateAddDevice = typeof(Coordinator).GetMethod("AddDeviceAux", BindingFlags.Instance | BindingFlags.NonPublic);
            Command.RunAux = (GenericDeviceMethodDelegate)Delegate.CreateDelegate(typeof(GenericDeviceMethodDelegate), this, PrivateAddDevice);

            Command.Device = deviceInfo;

            ProcessCommand(Command);
            return;
        }

        private void AddDeviceAux(GenericDevice deviceInfo)
        {
            this.NotifyDeviceAdded(deviceInfo);
        }

        /// <summary>
        /// Registered with each device through InitializeApoptosis. It removes the device only if
        /// it is still found by its UID and never received a serial number, which is 0.
        /// </summary>
        public void RemoveOfflineDevice(MicroXDevice Device)
        {
            if (this.Devices.FindDevices(Device.UID).Count() > 0 &&
                Device.SerialNumber == 0)
            {
                this.Devices.Remove(Device);
                this.NotifyDeviceRemoved(Device);
            }
        }

        /// <summary>
        /// Each device matching the UID is first given Predispose. DoNotDispose devices are then
        /// left untouched with their UID kept for Add to reattach. The others are closed, marked
        /// offline and stripped of their UID, while ones with serial number 0 are removed outright.
        /// Offline devices stay in Devices so that SortOutNewDevice can match them by serial number
        /// later.
        /// </summary>
        public void Remove(string UID)
        {
            lock (ProcessingDeviceLock)
            {
                try
                {
                    MicroXDevice[] DevicesToRemove;

                    DevicesToRemove = Devices.FindDevices(UID);
                    if (DevicesToRemove.Count() > 0)
                    {
                        foreach (MicroXDevice DeviceToRemove in DevicesToRemove)
                        {
                            DeviceToRemove.Predispose();
                            if (DeviceToRemove.DoNotDispose)
                            {
                                // Keep instance
                                continue;
                            }

                            try
                            {
                                try { DeviceToRemove.Close(); }
                                catch (Exception e) { DeviceToRemove.Log(e.Message); }
                            }
                            finally
                            {
                                // This is in a finally block, so the device is marked offline and
                                // loses its UID even if logging the close failure throws.
                                DeviceToRemove.Offline = true;
                                DeviceToRemove.UpdateImage();
                                if (DeviceToRemove.SerialNumber == 0)
                                {
                                    // Remove empty devices
                                    DeviceToRemove.Remove();
                                }
                                // Clearing the UID stops a later arrival or removal with the same
                                // UID from matching this stale instance.
                                DeviceToRemove.UID = String.Empty;
                            }
                        }
                    }

                    // A UID still in TempDevices belongs to a device that never reached
                    // SortOutNewDevice, so it is closed and discarded.
                    DevicesToRemove = TempDevices.FindDevices(UID);
                    if (DevicesToRemove.Count() > 0)
                    {
                        foreach (MicroXDevice TempDeviceToDispose in DevicesToRemove)
                        {
                            MicroXDevice.WriteToLog("Device [UID: " + UID + "] wasn't found on remove");
                            TempDeviceToDispose.Close();
                            TempDevices.Remove(TempDeviceToDispose);
                        }
                    }
                }
                catch (Exception ex)
                {
                    MicroXDevice.WriteToLog("Device [UID: " + UID + "] failed on remove: " + ex.Message + "\r\n" + ex.StackTrace);
                }
            }
        }

        private void RemoveDeviceAux(GenericDevice deviceInfo)
        {
            this.NotifyDeviceRemoved(deviceInfo);
        }

        private void ProcessCommand(CommandStruct Command)
        {
            this.ProcessCommandAux(Command);
            return;
            
        }

        /// <summary>
        /// Polls Ready every 600 ms while pumping the message queue with Application.DoEvents, so a
        /// call made on the UI thread does not freeze the form while it waits. Exceptions from the
        /// command are logged, not propagated.
        /// </summary>
        private void ProcessCommandAux(object oCommand)
        {
            try
            {
                CommandStruct Command = (CommandStruct)oCommand;
                while (!this.Ready)
                {
                    Application.DoEvents();
                    Thread.Sleep(600);
                }

                Command.Run();
            }
            catch (Exception ex)
            {
                MicroXDevice.WriteToLog("ERROR ProcessCommandAux - " + ex.Message);
            }
        }
        /// <summary>
        /// Pairs a device with the method to run on it, so that ProcessCommandAux can run any such
        /// method once Ready.
        /// </summary>
        private struct CommandStruct
        {
            public MicroXDevice Device;
            public GenericDeviceMethodDelegate RunAux;

            public void Run()
            {
                this.RunAux(Device);
            }
        }

        #endregion

        #region OS Functions

        /// <summary>
        /// Picks how a device instance attaches to its connection. MicroLogDevice and its
        /// subclasses attach through the HID manager, and exactly MicroLiteIDevice attaches through
        /// COM. Any other type throws, which Add and SortOutNewDevice do not catch themselves.
        /// </summary>
        private SetDeviceDelegate SetDeviceMethodForType(Type type)
        {
            if (AuxiliaryLibrary.Utilities.OfType(type, typeof(MicroLogDevice)))
                return new SetDeviceDelegate(CommManager.HID.HIDManager.AttachDeviceReference);
            else if (type == typeof(MicroLiteIDevice))
                return new SetDeviceDelegate(CommManager.COM.AttachDeviceReference);
            else
                throw new Exception("Type <" + type.ToString() + " not recognized");
        }

        #endregion

        #region Firmawre update Log
        /// <summary>
        /// Adds or overwrites the entry, so a serial number keeps only the version from its most
        /// recent update.
        /// </summary>
        public void LogFirmwareUpdate(MicroXDevice device)
        {
            if (updatedDeviceList.ContainsKey(device.SerialNumberString))
                updatedDeviceList[device.SerialNumberString] = device.ShortenedFirmwareVersion;
            else
                updatedDeviceList.Add(device.SerialNumberString, device.ShortenedFirmwareVersion);
        }

        /// <summary>
        /// Returns true only when an entry exists and is older than the device's threshold; for
        /// example, a logged 1.5 against a threshold of 2.0 gives true, and a serial with no entry
        /// gives false.
        /// </summary>
        public bool RequiresCalibrationReset(MicroXDevice device)
        {
            Version fwVersion;

            if (updatedDeviceList.TryGetValue(device.SerialNumberString, out fwVersion))
            {
                if (fwVersion < device.ThresholdOldestFW)
                    return true;
            }
            return false;
        }

        public void RemoveFirmwareUpdateEntry(MicroXDevice device)
        {
            if (updatedDeviceList.ContainsKey(device.SerialNumberString))
                updatedDeviceList.Remove(device.SerialNumberString);
        }
        #endregion

        #region Coordinator Members

        /// <summary>
        /// Non-MicroXDevice inputs are ignored. Accepted devices get RemoveOfflineDevice as their
        /// self-removal callback before being listed.
        /// </summary>
        public override void AddDevice(GenericDevice deviceInfo)
        {
            if (deviceInfo is MicroXDevice)
            {
                MicroXDevice TempDeviceInfo = (deviceInfo as MicroXDevice);
                TempDeviceInfo.InitializeApoptosis(this.RemoveOfflineDevice);
                this.Devices.Add(TempDeviceInfo);
            }
        }

        public override void RemoveDevice(GenericDevice deviceInfo)
        {
        }

        public override DeviceList<GenericDevice> GetDeviceList()
        {
            DeviceList<GenericDevice> GenericDeviceList = this.Devices.ToGenericDevice();
            return GenericDeviceList;
        }

        public override void OpenMultiSetupDialog(DeviceList<GenericDevice> DeviceInfoList, GenericDevice ClickedDevice)
        {
            if (this.OpenMultiSetupDialogEvent != null)
                this.OpenMultiSetupDialogEvent(DeviceInfoList, ClickedDevice);
        }

        /// <summary>
        /// The communication scan gets FinishedScanningForDevices as its completion callback.
        /// Devices already listed and Ready then refresh their status; the others are skipped.
        /// </summary>
        protected override void ScanForDevices()
        {
            try
            {
                this.CommManager.ScanForDevices(this.FinishedScanningForDevices);
                foreach (MicroXDevice MLDevice in this.Devices)
                {
                    if (MLDevice.Ready)
                        MLDevice.GetStatus();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The PicoLite record is included only when the setting is on, matching the branch Create
        /// uses for PicoLite types.
        /// </summary>
        public override Software[] GetSoftwareInfo()
        {
            if (SettingsFile.BaseSettings.PicoLiteEnabled)
            {
                return new Software[] { 
                    SettingsFile.DorbeRioSettings.MicroLabSoftwareInfo, 
                    SettingsFile.DorbeRioSettings.MicroLiteSoftwareInfo, 
                    SettingsFile.DorbeRioSettings.PicoLiteSoftwareInfo
                };
            }
            else
            {
                return new Software[] { 
                    SettingsFile.DorbeRioSettings.MicroLabSoftwareInfo, 
                    SettingsFile.DorbeRioSettings.MicroLiteSoftwareInfo
                };
            }
        }

        /// <summary>
        /// With PicoLite on, three keys are returned in the order MicroLog, MicroLite I, PicoLite;
        /// otherwise only the first two.
        /// </summary>
        public override ImageKey[] GetTreeViewImages()
        {
            if (SettingsFile.BaseSettings.PicoLiteEnabled)
            {
                return new ImageKey[] { 
                    MicroLogDevice.TreeViewImageKey, 
                    MicroLiteIDevice.TreeViewImageKey, 
                    PicoLiteDevice.TreeViewImageKey 
                };
            }
            else
            {
                return new ImageKey[] { 
                    MicroLogDevice.TreeViewImageKey, 
                    MicroLiteIDevice.TreeViewImageKey 
                };
            }
        }

        public override void LoadDebugView(Form ParentForm)
        {
            SettingsFile.DorbeRioSettings.StartDebugger(ParentForm);
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// The iterator is lazy, so it reads Devices when it is enumerated, not when GetEnumerator
        /// is called.
        /// </summary>
        public override System.Collections.Generic.IEnumerator<GenericDevice> GetEnumerator()
        {
            foreach (GenericDevice MLDevice in this.Devices)
            {
                yield return MLDevice;
            }
        }

        public override IEnumerable<GenericDevice> GetEnumerable()
        {
            foreach (GenericDevice MLDevice in this.Devices)
            {
                yield return MLDevice;
            }
        }

        #endregion

        #region Serialization
        /// <summary>
        /// Only Devices is restored. Parent and CommManager are not, so Ready stays false until
        /// Parent is assigned, and Initialize is left to OnDeserialization.
        /// </summary>
        public Coordinator(SerializationInfo info, StreamingContext ctxt)
        {
            try
            {
                Devices = (DeviceList<MicroXDevice>)info.GetValue("Devices", typeof(DeviceList<MicroXDevice>));
            }
            catch (Exception ex)
            {
                MicroXDevice.WriteToLog("ERROR Coordinator - " + ex.Message);
            }
        }

        /// <summary>
        /// Runs after the object graph is rebuilt, so the restored devices exist when they are
        /// given RemoveOfflineDevice as their self-removal callback.
        /// </summary>
        public void OnDeserialization(Object sender)
        {
            Initialize();
            foreach (MicroXDevice MLDevice in Devices)
            {
                MLDevice.InitializeApoptosis(this.RemoveOfflineDevice);
            }
        }

        /// <summary>
        /// Removes devices with serial number 0 from the live Devices list before saving it, so
        /// serializing also changes the running state. The index steps back after each removal; for
        /// serials [0, 0, 5], both zeros are removed at index 0 and then 5 is checked and kept.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            try
            {
                // Remove Empty devices
                for (int i = 0; i < Devices.Count; i++)
                {
                    if (Devices[i].SerialNumber == 0)
                    {
                        // Remove empty devices
                        Devices.RemoveAt(i);
                        i--;
                    }
                }

                info.AddValue("Devices", Devices, typeof(DeviceList<MicroXDevice>));
            }
            catch (Exception ex)
            {
                MicroXDevice.WriteToLog("ERROR GetObjectData - " + ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// Holds the IDs of a device reported before Ready, until the wait worker replays them
        /// through Add.
        /// </summary>
        private struct IDStruct
        {
            public String UID;
            public UInt32 VID;
            public UInt32 PID;

            public IDStruct(String UID, UInt32 VID, UInt32 PID)
            {
                this.UID = UID;
                this.VID = VID;
                this.PID = PID;
            }
        }
    }
}
