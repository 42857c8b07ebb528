/*
 * Manages one or more DataNet Coordinator objects, passes their events on through its own public
 * events, and drives detection of receivers on serial ports. At construction it registers
 * callbacks with the shared DeviceManager and the search mechanism, gets the ReportDevice and
 * FinishedScanningForDevices delegates back from it, and creates the first coordinator. A scan
 * fills AvailablePorts, resets PortIndex and hands the first free port to a free coordinator. Each
 * FinishedScanningComPortCoordinatorEvent then moves on to the next port, until GetNextPortName
 * runs out and FinishedScanningAllPorts reports completion. USB and TCP/IP connect and disconnect
 * notices feed the same path, while the device records themselves are read from
 * SettingsFile.DataNetAPISettings.DataNetDeviceInfoList.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using IxtaVex;
using IxtaVex.Settings;
using IxtaVex.Communication;
using IxtaVex.Devices;
using IxtaVex.Sensors;
using IxtaVex.Defintions;
using IxtaVex.SearchEngine;
using AuxiliaryLibrary;

namespace DataNetAPI
{
    /// <summary>
    /// Implements the DeviceManagerClient callbacks on top of a list of Coordinator objects. The
    /// port-scan cursor (AvailablePorts, PortIndex, CurrentPortName) is a single set of fields, so
    /// only one detection sequence is tracked at a time, and a new scan overwrites the cursor of
    /// any earlier one.
    /// </summary>
    public class DataNetNetworksManagerClass : DeviceManagerClient
    {
        #region Global Variables

        /// <summary>
        /// TCPIP port name
        /// </summary>
        const string TCP_IP_PORT_NAME = "TCPIPPORT";

        /// <summary>
        /// Static delegate slots shared by every instance. The EditorBrowsable and Browsable
        /// attributes here and below hide members from IntelliSense and property grids; they do not
        /// stop code from calling them.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public static SendConnectivityAlarmSMSDelegate SendConnectivityAlarmSMS;
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public static SendBatteryAlarmSMSDelegate SendBatteryAlarmSMS;

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public static SendConnectivityAlarmEMailDelegate SendConnectivityAlarmEMail;
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public static SendBatteryAlarmEMailDelegate SendBatteryAlarmEMail;

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public OpenDataNetMultiSetupDialogDelegate OpenMultiSetupDialogHandler;

        /// <summary>
        /// Holds the port list for the current detection pass. The AutoDetectDevice overloads write
        /// it and GetNextPortName reads it through the AvailablePorts property. It is null until
        /// the first scan, and GetNextPortName returns null in that case.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        private  string[] _AvailablePorts;
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public string[] AvailablePorts
        {
            set { _AvailablePorts = value; }
            get { return _AvailablePorts; }
        }
        /// <summary>
        /// Created in the constructor with the window handle. Its arrival and removal events are
        /// wired to USBWasConnected and USBWasDisconnected, which receive the port name.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public USBCOMDetectionClass USBCOMDetection;

        /// <summary>
        /// Set once in the constructor. DeviceIsConnectedCoordinatorEvent shows its floating
        /// message only when this is false.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public readonly bool OEMAPIMode;

        /// <summary>
        /// Holds one Coordinator per network, in creation order. It grows through AddCoordinator,
        /// which runs from the constructor and from GetAvailableCoordinator whenever every existing
        /// coordinator already has a USB-connected device.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        private List<Coordinator> DataNetNetworkList = new List<Coordinator>();


        /// <summary>
        /// Created lazily by WriteToLog and DispalyInfoMessage when debug messages are on. Shutdown
        /// saves it only if it exists.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public LogFileForm myLogFileForm;

        /// <summary>
        /// Cursor into AvailablePorts. GetNextPortName moves it past each port it returns or skips,
        /// and every AutoDetectDevice overload that sets AvailablePorts resets it to zero.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        private byte PortIndex;
        /// <summary>
        /// The port most recently handed to a coordinator. FinishedScanningComPortCoordinatorEvent
        /// advances the scan only when the completed port name matches this value, so completions
        /// for any other port do not move the cursor.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        private String CurrentPortName;
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        private System.Threading.Timer AutoDetectTimer;
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        private TimerCallback AutoDetectTimerDelegate;

        #endregion Global Variables

        #region Header

        #region DataNetCoordinatorEventHuntingMethod

        /// <summary>
        /// These events are raised again from every coordinator in DataNetNetworkList by the
        /// private handlers that RegisterCoordinatorEvents wires up. The sender passed on is the
        /// coordinator's sender, not this manager.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public  event CoordinatorStrikeEventHandler CoordinatorStrikeEvent;
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public  event GeneralDataNetDeviceEventHandler RemoveFromSensorViewEvent;
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public  event DeviceAlarmStatusChangedEventHandler DeviceAlarmStatusChangeEvent;
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public  event InfoMessageEventHandler InfoMessageEvent;
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public  event CheckDownloadedDataForAlarmEventHandler CheckDownloadedDataForAlarmEvent;

        #endregion DataNetCoordinatorEventHuntingMethod

        #region DataNetCoordinatorEvents

        /// <summary>
        /// Raised with exactly the arguments the coordinator supplied. An exception from a
        /// subscriber is caught in the forwarding handler, logged, and shown in a message box when
        /// debug messages are on, so it does not travel back into the coordinator.
        /// </summary>
        public  event SensorAlarmStatusChangedEventHandler SensorAlarmStatusChangedEvent;

        public  event GeneralDataNetDeviceEventHandler DeviceIsConnectedEvent;

        public  event GeneralDataNetDeviceEventHandler DeviceIsDisconnectedEvent;

        public  event GeneralDataNetDeviceEventHandler NewDeviceWasFoundEvent;

        public  event DeviceDataArrivedEventHandler DeviceDataArrivedEvent;

        public  event GeneralDataNetDeviceEventHandler MarkOnScreenEvent;

        public  event GeneralDataNetDeviceEventHandler BatteryLevelChangedEvent;

        public  event GeneralDataNetDeviceEventHandler OutputStatusChangedEvent;

        public  event GeneralDataNetDeviceEventHandler UpdateQueueProgressEvent;

        public  event GeneralDataNetDeviceEventHandler DeviceOfflineEvent;

        public  event GeneralDataNetDeviceEventHandler UpdateNetworkLockStatusEvent;

        public  event NetworkAlarmStatusChangedEventHandler NetworkAlarmStatusChangedEvent;

        #endregion DataNetCoordinatorEvents

        /// <summary>
        /// Flag, if true the auto filtering mechanism is working
        /// </summary>
        public  bool AutoFilterDevices
        {
        	// Returns the first coordinator's flag, on the basis that the setter keeps all
        	// coordinators in step. A coordinator added later by AddCoordinator starts at true
        	// whatever was set before. With no coordinators the getter returns true.
        	get
        	{
        		foreach (Coordinator C in DataNetNetworkList)
                    return C.AutoFilterDevices;
                return true;
        	}
        	set
        	{
                // Applies only to the coordinators that exist at the moment of the call.
                foreach (Coordinator C in DataNetNetworkList)
                    C.AutoFilterDevices = value;
        	}
        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public DeviceList<DataNetReceiverDevice> DataNetReceiverDeviceList
        {
            // Returns an empty list rather than null when the settings list has not been created.
            // Otherwise it narrows the stored devices to DataNetReceiverDevice through Get<T>.
            get
            {
                if (SettingsFile.DataNetAPISettings.DataNetDeviceInfoList == null)
                    return new DeviceList<DataNetReceiverDevice>();
                return SettingsFile.DataNetAPISettings.DataNetDeviceInfoList.Get<DataNetReceiverDevice>();
            }
        }

        /// <summary>
        /// Gets the current Assembly version
        /// </summary>
        public  System.Version Version
        {
            get
            {
                // This is the version of the assembly that contains this class, not of the calling
                // application.
                return Assembly.GetExecutingAssembly().GetName().Version;
            }
        }

        /// <summary>
        /// Gets all the deviecs which are supported by this module
        /// </summary>
        public  DataNetDevice[] Devices
        {
            get
            {
                // Converts the stored device list into an array of DataNetDevice through
                // ToDeviceArrayOfType, giving a separate array on each read.
                return SettingsFile.DataNetAPISettings.DataNetDeviceInfoList.ToDeviceArrayOfType<DataNetDevice>();
            }
        }

        #endregion Header

        #region Methods

        /// <summary>
        /// Create DataNet API Manager Class
        /// </summary>
        /// <param name="NewHandle"></param>
        public DataNetNetworksManagerClass(IntPtr NewHandle)
            : this(true, NewHandle)
        {
            #region Init Global System sensors list

            // Runs after the chained constructor has finished, including its call to
            // AddCoordinator.
            SensorInformation.InitSystemSensorInfoList();

            #endregion Init Global System sensors list

            // Turned on only after the chained constructor has run. Its check for creating the log
            // form therefore saw the earlier value, and WriteToLog and DispalyInfoMessage create
            // the form on first use from now on.
            SettingsFile.BaseSettings.PrintDEBUGMessages = true;
        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public DataNetNetworksManagerClass(bool OEMAPI, IntPtr NewHandle)
        {
            //Running on OEM API Mode
            OEMAPIMode = true;

            // Sets up USB port detection first, so that later port arrivals and removals reach
            // USBWasConnected and USBWasDisconnected.
            USBCOMDetection = new USBCOMDetectionClass(NewHandle);
            USBCOMDetection.USBCOMPortWasDetectedEvent += new USBCOMPortDetectionEventHandler(USBWasConnected);
            USBCOMDetection.USBCOMPortWasDisonnectedEvent += new USBCOMPortDetectionEventHandler(USBWasDisconnected);

            //Create log file if needed
            if (SettingsFile.BaseSettings.PrintDEBUGMessages)
            {
                if (myLogFileForm == null)
                    myLogFileForm = new LogFileForm("DataNetNetworksManager", true);
            }

            #region Subscribe Device Manager

            DeviceManager devmanager = IxtaVex.Settings.SettingsFile.DeviceManager;

            // Each Subscribe call registers one of this class's overrides under a subscription
            // type. Through them the DeviceManager can enumerate and list devices, add and remove
            // them, open multi-setup, start scans, and query software info and tree images from
            // this instance.
            devmanager.Subscribe((GetDevicesDelegate)GetEnumerable, DeviceManager.SubscriptionType.DeviceInfoListEnumerator);
            devmanager.Subscribe((GetDeviceListDelegate)GetDeviceList, DeviceManager.SubscriptionType.DeviceInfoList);
            devmanager.Subscribe((GenericDeviceMethodDelegate)AddDevice, DeviceManager.SubscriptionType.AddDevice);
            devmanager.Subscribe((GenericDeviceMethodDelegate)RemoveDevice, DeviceManager.SubscriptionType.RemoveDevice);

            devmanager.Subscribe((OpenMultiSetupDialogDelegate)OpenMultiSetupDialog, DeviceManager.SubscriptionType.OpenMultiSetup);

            devmanager.Subscribe((ScanForDevicesDelegate)ScanForDevices, DeviceManager.SubscriptionType.ScanSubscribedModules);

            devmanager.Subscribe((ScanSubscribedModulesDelegate)GetSoftwareInfo, DeviceManager.SubscriptionType.ScanSoftwares);

            devmanager.Subscribe((GetTreeViewImagesDelegate)GetTreeViewImages, DeviceManager.SubscriptionType.TreeViewImages);

            #region Search Mechanism

            // SearchFor is registered with the shared search mechanism so that searches also reach
            // this module.
            SettingsFile.BaseSettings.SearchMechanism.SubscribeClient(new SearchForDelegate(SearchFor));

            #endregion Search Mechanism

            // This Subscribe overload returns delegates instead of taking them. Both must be
            // fetched before AddCoordinator runs, because the coordinator constructor receives
            // FinishedScanningForDevices and FinishedScanningAllPorts calls it.
            ReportDevice = (ReportDeviceDelegate)devmanager.Subscribe(DeviceManager.SubscriptionType.ReportDevice);
            FinishedScanningForDevices = (DoneScanDevicesDelegate)devmanager.Subscribe(DeviceManager.SubscriptionType.FinishedScanningForDevices);

            #endregion Subscribe Device Manager

            // Every manager starts with one idle coordinator, so the first scan finds one in
            // GetAvailableCoordinator without creating another.
            AddCoordinator();
        }

        /// <summary>
        /// Shutdown Library
        /// </summary>
        public  void Shutdown()
        {
            // Coordinators are shut down before the log is saved, so anything they log while
            // shutting down is in memory before SaveLogArray writes it.
            foreach (Coordinator C in DataNetNetworkList)
                C.ShutdownDataNetAPI();

            if (myLogFileForm != null)
                myLogFileForm.SaveLogArray(true);
        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public void UpdateDefinedSensorsFormatString()
        {
            // Without the global defined-sensor list there is nothing to copy format strings from.
            if (SensorInformation.DefinedSensorList == null)
                return;
            SystemSensorInformation SSI;
            foreach (DataNetDevice TempDataNetDeviceInfo in SettingsFile.DataNetAPISettings.DataNetDeviceInfoList)
            {
                if (TempDataNetDeviceInfo.SensorInfoList != null)
                    foreach (SensorInformation item in TempDataNetDeviceInfo.SensorInfoList)
                    {
                        // Only user-defined sensors take their format string from the matching
                        // entry in DefinedSensorList. When GetDefinedSensorInfo finds no match,
                        // the sensor keeps its current format string.
                        if (item.UserDefinedSensor)
                        {
                            SSI = SensorInformation.DefinedSensorList.GetDefinedSensorInfo(item);
                            if (SSI != null)
                                item.FormatString = SSI.FormatString;
                        }
                    }
            }
        }

        /// <summary>
        /// Add DataNet Network Coordinator and Report to Subscribers
        /// </summary>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public Coordinator AddCoordinator()
        {
            // The new coordinator receives the FinishedScanningForDevices delegate obtained from
            // the DeviceManager. Events are registered before InitilizeDataNetAPI, so anything
            // raised during initialisation already reaches this manager's handlers, and the
            // coordinator joins the list only after initialisation. The first argument passed is
            // the negation of CFRMode.
            Coordinator NewCoordinator = new Coordinator(FinishedScanningForDevices);
            NewCoordinator.AutoFilterDevices = true;
            RegisterCoordinatorEvents(NewCoordinator);
            NewCoordinator.InitilizeDataNetAPI(!SettingsFile.BaseSettings.CFRMode, false);
            DataNetNetworkList.Add(NewCoordinator);
            return NewCoordinator;
        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public void WriteToLog(string str)
        {
            // Logging does nothing unless PrintDEBUGMessages is set. When it is on, the text goes
            // to InfoMessageEvent subscribers, with this manager as sender and false as the second
            // argument, and to the log form, which is created on first use.
            if (SettingsFile.BaseSettings.PrintDEBUGMessages)
            {
                if (InfoMessageEvent != null)
                    InfoMessageEvent(this, new InfoMessageEventArgs(str, false));

                if (myLogFileForm == null)
                    myLogFileForm = new LogFileForm("DataNetNetworksManager", true);

                myLogFileForm.SetInfoText(str);
            }
        }

        #region IDeviceManager

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public override DeviceList<GenericDevice> GetDeviceList()
        {
            // Builds a new list on every call, so callers can add or remove entries without
            // touching the settings list; the device objects themselves are shared.
            DeviceList<GenericDevice> DeviceInfoList = new DeviceList<GenericDevice>();
            DeviceInfoList.AddRange(((List<DataNetDevice>)SettingsFile.DataNetAPISettings.DataNetDeviceInfoList).ToArray());
            return DeviceInfoList;
        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public override void AddDevice(GenericDevice DeviceInfo)
        {
            // Devices of any other type are ignored without an error.
            if (DeviceInfo is DataNetDevice)
                SettingsFile.DataNetAPISettings.DataNetDeviceInfoList.Add((DataNetDevice)DeviceInfo);                
        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public override void RemoveDevice(GenericDevice DeviceInfo)
        {
        }

        public override IEnumerator<GenericDevice> GetEnumerator()
        {
            // Because this is an iterator, the settings list is read when enumeration starts, not
            // when the method is called. GetEnumerable below yields the same sequence.
            foreach (GenericDevice DeviceInfo in SettingsFile.DataNetAPISettings.DataNetDeviceInfoList)
                yield return DeviceInfo;
        }

        public override IEnumerable<GenericDevice> GetEnumerable()
        {
            foreach (GenericDevice DeviceInfo in SettingsFile.DataNetAPISettings.DataNetDeviceInfoList)
                yield return DeviceInfo;
        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public override void OpenMultiSetupDialog(DeviceList<GenericDevice> DeviceInfoList, GenericDevice ClickedDevice)
        {
            // Narrows the selection to DataNetDevice entries. If none remain,
            // OpenDataNetMultiSetupDialog returns without showing anything.
            OpenDataNetMultiSetupDialog(DeviceInfoList.Get<DataNetDevice>());
        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public override SoftwareSpace.Software[] GetSoftwareInfo()
        {
            // Returns two entries, DataNet and DaqLink, the same pair that
            // FinishedScanningAllPorts reports completion for.
            return new SoftwareSpace.Software[] { SettingsFile.DataNetAPISettings.DataNetSoftwareInfo, SettingsFile.DataNetAPISettings.DaqLinkSoftwareInfo };
        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public override ImageKey[] GetTreeViewImages()
        {
            return new ImageKey[] { DataNetDevice.CoolTrakTreeViewImageKey };
        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public override void LoadDebugView(Form ParentForm)
        {
        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        protected override void ScanForDevices()
        {
            // With DataNet disabled, completion is still reported for both software entries, so
            // the scan round ends without any port being opened.
            if (IxtaVex.Settings.SettingsFile.DisableDataNet)
            {
                FinishedScanningAllPorts();
                return;
            }

            // On each scan request, idle coordinators first try to reconnect on their own. A full
            // scan of every COM port then starts.
            ReconnectToDisconnectedDevices();
            AutoDetectDevice();
        }

        #endregion IDeviceManager

        /// <summary>
        /// Wires every coordinator event to a forwarding handler in this class, plus
        /// FinishedScanningComPortCoordinatorEvent, which drives the port scan. A null coordinator
        /// is skipped. Handlers are added with +=, so registering the same coordinator twice would
        /// make each of its events forward twice.
        /// </summary>
        private void RegisterCoordinatorEvents(Coordinator NewCoordinator)
        {
            try
            {
                if (NewCoordinator != null)
                {
                    // The coordinator gets this manager's setup dialog directly as its handler.
                    NewCoordinator.OpenMultiSetupDialogHandler = new OpenDataNetMultiSetupDialogDelegate(OpenDataNetMultiSetupDialog);
                    NewCoordinator.InfoMessageEvent += new InfoMessageEventHandler(DispalyInfoMessage);
                    NewCoordinator.NewDeviceWasFoundEvent += new GeneralDataNetDeviceEventHandler(NewDeviceWasFoundCoordinatorEvent);
                    NewCoordinator.DeviceDataArrivedEvent += new DeviceDataArrivedEventHandler(DeviceDataArrivedCoordinatorEvent);
                    NewCoordinator.CheckDownloadedDataForAlarmEvent += new CheckDownloadedDataForAlarmEventHandler(CheckDownloadedDataForAlarmCoordinatorEvent);
                    NewCoordinator.MarkOnScreenEvent += new GeneralDataNetDeviceEventHandler(MarkOnScreenCoordinatorEvent);
                    NewCoordinator.DeviceAlarmStatusChangeEvent += new DeviceAlarmStatusChangedEventHandler(DeviceAlarmStatusChangeCoordinatorEvent);
                    NewCoordinator.DeviceIsConnectedEvent += new GeneralDataNetDeviceEventHandler(DeviceIsConnectedCoordinatorEvent);
                    NewCoordinator.DeviceIsDisconnectedEvent += new GeneralDataNetDeviceEventHandler(DeviceIsDisconnectedCoordinatorEvent);
                    NewCoordinator.UpdateQueueProgressEvent += new GeneralDataNetDeviceEventHandler(UpdateQueueProgressCoordinatorEvent);
                    NewCoordinator.DeviceOfflineEvent += new GeneralDataNetDeviceEventHandler(DeviceOfflineCoordinatorEvent);
                    NewCoordinator.CoordinatorStrikeEvent += new CoordinatorStrikeEventHandler(CoordinatorStrikeCoordinatorEvent);
                    NewCoordinator.UpdateNetworkLockStatusEvent += new GeneralDataNetDeviceEventHandler(UpdateNetworkLockStatusCoordinatorEvent);
                    NewCoordinator.RemoveFromSensorViewEvent += new GeneralDataNetDeviceEventHandler(RemoveFromSensorViewCoordinatorEvent);
                    NewCoordinator.SensorAlarmStatusChangedEvent += new SensorAlarmStatusChangedEventHandler(SensorAlarmStatusChangedCoordinatorEvent);
                    NewCoordinator.NetworkAlarmStatusChangedEvent += new NetworkAlarmStatusChangedEventHandler(DataNetNetworkAlarmStatusChangedEvent);

                     NewCoordinator.BatteryLevelChangedEvent += new GeneralDataNetDeviceEventHandler(NewCoordinator_BatteryLevelChangedEvent);

                    NewCoordinator.OutputStatusChangedEvent += new GeneralDataNetDeviceEventHandler(NewCoordinator_OutputStatusChangedEvent);

                    NewCoordinator.FinishedScanningComPortCoordinatorEvent += new FinishedScanningComPortCoordinatorEventHandler(FinishedScanningComPortCoordinatorEvent);
                }
            }
            catch (Exception ex)
            {
                // Registration failures are logged and, in debug mode, shown in a message box. The
                // forwarding handlers below follow the same pattern.
                WriteToLog("ERROR RegisterCoordinatorEvents - " + ex.Message + "\n");
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                    MessageBox.Show("ERROR RegisterCoordinatorEvents - " + ex.Message, SettingsFile.BaseSettings.ProductName);
            }
        }

        private void OpenDataNetMultiSetupDialog(DeviceList<DataNetDevice> SelectedDeviceList)
        {
            try
            {
                // An empty selection returns before any form is created. Otherwise the form is
                // seeded with the first device and the full list.
                if (SelectedDeviceList.Count < 1)
                    return;

                SetupForm myDataNetSetupForm = new SetupForm(SelectedDeviceList[0], SelectedDeviceList);

                myDataNetSetupForm.ShowDialog();
                // Nothing is written to any device unless the user confirmed with OK.
                if (myDataNetSetupForm.DialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    string Reason = "";
                    // In CFR mode a reason is required. Cancelling the reason dialog abandons the
                    // whole setup before any device is stopped or changed, and the reason given is
                    // reused for every audit entry below.
                    if (SettingsFile.BaseSettings.CFRMode)
                    {
                        var ReasonForm = new CFR.ReasonForm();
                        if (ReasonForm.ShowDialog() == DialogResult.Cancel)
                            return;
                        Reason = ReasonForm.GetReason();
                    }

                    if (SettingsFile.BaseSettings.CFRMode)
                    {
                        // Writes one audit entry for the whole batch, with -1 in place of a serial
                        // number, before the per-device entries.
                        IxtaVex.Settings.SettingsFile.CFRDB.AddActionToDataBase(CFR.DataBaseActions.SetupLogger, Reason, -1, "", SettingsFile.BaseSettings.GetString("MSG1820"));
                    }
                    foreach (DataNetDevice item in SelectedDeviceList)
                    {
                        // A running device is stopped first only when the first command's
                        // DataLoggerMode has the Run bit set. The bitwise AND isolates that flag,
                        // so other bits in the mode do not affect the test. The first command is
                        // used for every device in the loop.
                        if ((item.StatusRun) && (myDataNetSetupForm.CommandList[0].DataLoggerMode & (byte)DataLoggerModeEnum.Run) == (byte)DataLoggerModeEnum.Run)
                            item.Stop(true);

                        // Each device gets its own parameters from the form. A device whose setup
                        // fails gets no audit entry, but the loop still continues with the rest.
                        var Result = item.Setup(myDataNetSetupForm.GetSetupCommandParameters(item));
                        
                        // A per-device audit entry is written only when setup returns
                        // APIResult.Success in CFR mode.
                        if ((Result == APIResult.Success) && SettingsFile.BaseSettings.CFRMode)
                        {
                            IxtaVex.Settings.SettingsFile.CFRDB.AddActionToDataBase(CFR.DataBaseActions.SetupLogger, Reason, item.SerialNumber, "", item.DeviceNameInformationStringForDB);
                        }    
                    }
                }
                myDataNetSetupForm = null;
            }
            catch (Exception ex)
            {
                WriteToLog("ERROR OpenDataNetMultiSetupDialog - " + ex.Message + "\n");
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                    MessageBox.Show("ERROR OpenDataNetMultiSetupDialog - " + ex.Message, SettingsFile.BaseSettings.ProductName);
            }
        }

        /// <summary>
        /// Works like WriteToLog, but keeps the coordinator as sender and passes its event args
        /// through unchanged.
        /// </summary>
        private void DispalyInfoMessage(object sender, InfoMessageEventArgs e)
        {
            if (SettingsFile.BaseSettings.PrintDEBUGMessages)
            {
                if (InfoMessageEvent != null)
                    InfoMessageEvent(sender, e);

                if (myLogFileForm == null)
                    myLogFileForm = new LogFileForm("DataNetNetworksManager", true);

                myLogFileForm.SetInfoText(e.InfoMessage);
            }
        }

        /// <summary>
        /// The null check drops the coordinator's event when this manager has no subscribers of its
        /// own.
        /// </summary>
        private void NewDeviceWasFoundCoordinatorEvent(object sender, DataNetDeviceEventArgs e)
        {
            try
            {
                if (NewDeviceWasFoundEvent != null)
                    NewDeviceWasFoundEvent(sender, e);
            }
            catch (Exception ex)
            {
                WriteToLog("ERROR NewDeviceWasFoundCoordinatorEvent - " + ex.Message + "\n");
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                    MessageBox.Show("ERROR NewDeviceWasFoundCoordinatorEvent - " + ex.Message, SettingsFile.BaseSettings.ProductName);
            }
        }

        /// <summary>
        /// Passes arriving device data on with the original sender and args.
        /// </summary>
        private void DeviceDataArrivedCoordinatorEvent(object sender, DataNetDeviceDataEventArgs e)
        {
            try
            {
                // Subscribers run in order. If one throws, later subscribers to this event are not
                // called, because the multicast call stops at the exception that the catch below
                // handles.
                if (DeviceDataArrivedEvent != null)
                    DeviceDataArrivedEvent(sender, e);
            }
            catch (Exception ex)
            {
                WriteToLog("ERROR DeviceDataArrivedCoordinatorEvent - " + ex.Message + "\n");
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                    MessageBox.Show("ERROR DeviceDataArrivedCoordinatorEvent - " + ex.Message, SettingsFile.BaseSettings.ProductName);
            }
        }

        /// <summary>
        /// Passes downloaded logger data on for alarm checking, unchanged.
        /// </summary>
        private void CheckDownloadedDataForAlarmCoordinatorEvent(object sender, GenericLoggerEventArgs e)
        {
            try
            {
                if (CheckDownloadedDataForAlarmEvent != null)
                    CheckDownloadedDataForAlarmEvent(sender, e);
            }
            catch (Exception ex)
            {
                WriteToLog("ERROR CheckDownloadedDataForAlarmCoordinatorEvent - " + ex.Message + "\n");
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                    MessageBox.Show("ERROR CheckDownloadedDataForAlarmCoordinatorEvent - " + ex.Message, SettingsFile.BaseSettings.ProductName);
            }
        }

        /// <summary>
        /// Passes on the request to mark a device on screen.
        /// </summary>
        private void MarkOnScreenCoordinatorEvent(object sender, DataNetDeviceEventArgs e)
        {
            try
            {
                if (MarkOnScreenEvent != null)
                    MarkOnScreenEvent(sender, e);
            }
            catch (Exception ex)
            {
                WriteToLog("ERROR MarkOnScreenCoordinatorEvent - " + ex.Message + "\n");
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                    MessageBox.Show("ERROR MarkOnScreenCoordinatorEvent - " + ex.Message, SettingsFile.BaseSettings.ProductName);
            }
        }

        /// <summary>
        /// Forwards the logger and its alarm flag as positional arguments instead of sender and
        /// event args, matching DeviceAlarmStatusChangedEventHandler.
        /// </summary>
        private void DeviceAlarmStatusChangeCoordinatorEvent(GenericLogger TempGenericLogger, bool AlarmStatus)
        {
            try
            {
                if (DeviceAlarmStatusChangeEvent != null)
                    DeviceAlarmStatusChangeEvent(TempGenericLogger, AlarmStatus);
            }
            catch (Exception ex)
            {
                WriteToLog("ERROR DeviceAlarmStatusChangeCoordinatorEvent - " + ex.Message + "\n");
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                    MessageBox.Show("ERROR DeviceAlarmStatusChangeCoordinatorEvent - " + ex.Message, SettingsFile.BaseSettings.ProductName);
            }
        }

        private void DeviceIsConnectedCoordinatorEvent(object sender, DataNetDeviceEventArgs e)
        {
            try
            {
                if (DeviceIsConnectedEvent != null)
                    DeviceIsConnectedEvent(sender, e);

                // After forwarding, a floating message appears only when all of these hold: not
                // OEM API mode, not production mode, the event carries no device or an offline
                // one, and the coordinator's USB-connected device is a ZigBee coordinator. The
                // text is looked up by the key MSG726 and shown with the value 10.
                if (sender is Coordinator)
                {
                    Coordinator Coordinator = (Coordinator)sender;
                    if ((!OEMAPIMode) && (!SettingsFile.BaseSettings.ProductionMode))
                        if ((e.DataNetDeviceInfo == null) || ((e.DataNetDeviceInfo != null) && (e.DataNetDeviceInfo.Offline)))
                            if (Coordinator.USBConnectedDeviceInfo != null)
                                if (Coordinator.USBConnectedDeviceInfo.DeviceType == DeviceTypeEnum.ZigBeeCoordinator)
                                    IxtaVex.Forms.FloatingMessageForm.ShowMessage(SettingsFile.BaseSettings.GetString("MSG726"), 10);
                }

            }
            catch (Exception ex)
            {
                WriteToLog("ERROR DeviceIsConnectedCoordinatorEvent - " + ex.Message + "\n");
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                    MessageBox.Show("ERROR DeviceIsConnectedCoordinatorEvent - " + ex.Message, SettingsFile.BaseSettings.ProductName);
            }
        }

        /// <summary>
        /// Forwards the disconnect notice only; no extra handling follows it here.
        /// </summary>
        private void DeviceIsDisconnectedCoordinatorEvent(object sender, DataNetDeviceEventArgs e)
        {
            try
            {
                if (DeviceIsDisconnectedEvent != null)
                    DeviceIsDisconnectedEvent(sender, e);
            }
            catch (Exception ex)
            {
                WriteToLog("ERROR DeviceIsDisconnectedCoordinatorEvent - " + ex.Message + "\n");
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                    MessageBox.Show("ERROR DeviceIsDisconnectedCoordinatorEvent - " + ex.Message, SettingsFile.BaseSettings.ProductName);
            }
        }

        /// <summary>
        /// Forwards queue-progress updates unchanged.
        /// </summary>
        private void UpdateQueueProgressCoordinatorEvent(object sender, DataNetDeviceEventArgs e)
        {
            try
            {
                if (UpdateQueueProgressEvent != null)
                    UpdateQueueProgressEvent(sender, e);
            }
            catch (Exception ex)
            {
                WriteToLog("ERROR UpdateQueueProgressCoordinatorEvent - " + ex.Message + "\n");
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                    MessageBox.Show("ERROR UpdateQueueProgressCoordinatorEvent - " + ex.Message, SettingsFile.BaseSettings.ProductName);
            }
        }

        /// <summary>
        /// Forwards the offline notice for a device.
        /// </summary>
        private void DeviceOfflineCoordinatorEvent(object sender, DataNetDeviceEventArgs e)
        {
            try
            {
                if (DeviceOfflineEvent != null)
                    DeviceOfflineEvent(sender, e);
            }
            catch (Exception ex)
            {
                WriteToLog("ERROR DeviceOfflineCoordinatorEvent - " + ex.Message + "\n");
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                    MessageBox.Show("ERROR DeviceOfflineCoordinatorEvent - " + ex.Message, SettingsFile.BaseSettings.ProductName);
            }
        }

        /// <summary>
        /// Forwards the coordinator strike event, whose args are plain EventArgs.
        /// </summary>
        private void CoordinatorStrikeCoordinatorEvent(object sender, EventArgs e)
        {
            try
            {
                if (CoordinatorStrikeEvent != null)
                    CoordinatorStrikeEvent(sender, e);
            }
            catch (Exception ex)
            {
                WriteToLog("ERROR CoordinatorStrikeCoordinatorEvent - " + ex.Message + "\n");
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                    MessageBox.Show("ERROR CoordinatorStrikeCoordinatorEvent - " + ex.Message, SettingsFile.BaseSettings.ProductName);
            }
        }

        /// <summary>
        /// Forwards changes in the network lock status.
        /// </summary>
        private void UpdateNetworkLockStatusCoordinatorEvent(object sender, DataNetDeviceEventArgs e)
        {
            try
            {
                if (UpdateNetworkLockStatusEvent != null)
                    UpdateNetworkLockStatusEvent(sender, e);
            }
            catch (Exception ex)
            {
                WriteToLog("ERROR UpdateNetworkLockStatusCoordinatorEvent - " + ex.Message + "\n");
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                    MessageBox.Show("ERROR UpdateNetworkLockStatusCoordinatorEvent - " + ex.Message, SettingsFile.BaseSettings.ProductName);
            }
        }

        /// <summary>
        /// Forwards the request to remove a device from the sensor view.
        /// </summary>
        private void RemoveFromSensorViewCoordinatorEvent(object sender, DataNetDeviceEventArgs e)
        {
            try
            {
                if (RemoveFromSensorViewEvent != null)
                    RemoveFromSensorViewEvent(sender, e);

            }
            catch (Exception ex)
            {
                WriteToLog("ERROR RemoveFromSensorViewCoordinatorEvent - " + ex.Message + "\n");
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                    MessageBox.Show("ERROR RemoveFromSensorViewCoordinatorEvent - " + ex.Message, SettingsFile.BaseSettings.ProductName);
            }
        }

        /// <summary>
        /// Forwards the device, sensor index, time, status and value as positional arguments, in
        /// that order.
        /// </summary>
        private void SensorAlarmStatusChangedCoordinatorEvent(DataNetDevice DataNetDeviceInfo, SensorIndexEnum SensorIndexE, DateTime AlarmTime, AlarmStatusEnum AlarmStatus, float AlarmValue)
        {
            try
            {
                if (SensorAlarmStatusChangedEvent != null)
                    SensorAlarmStatusChangedEvent(DataNetDeviceInfo, SensorIndexE, AlarmTime, AlarmStatus, AlarmValue);
                return;
            }
            catch (Exception ex)
            {
                WriteToLog("ERROR SensorAlarmStatusChangedCoordinatorEvent - " + ex.Message + "\n");
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                    MessageBox.Show("ERROR SensorAlarmStatusChangedCoordinatorEvent - " + ex.Message, SettingsFile.BaseSettings.ProductName);
            }
        }

        /// <summary>
        /// Forwards battery-level changes unchanged.
        /// </summary>
        private void NewCoordinator_BatteryLevelChangedEvent(object sender, DataNetDeviceEventArgs e)
        {
            try
            {
                if (BatteryLevelChangedEvent != null)
                    BatteryLevelChangedEvent(sender, e);
            }
            catch (Exception ex)
            {
                WriteToLog("ERROR NewCoordinator_BatteryLevelChangedEvent - " + ex.Message + "\n");
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                    MessageBox.Show("ERROR NewCoordinator_BatteryLevelChangedEvent - " + ex.Message, SettingsFile.BaseSettings.ProductName);
            }
        }

        /// <summary>
        /// Forwards output-status changes unchanged.
        /// </summary>
        private void NewCoordinator_OutputStatusChangedEvent(object sender, DataNetDeviceEventArgs e)
        {
            try
            {
                if (OutputStatusChangedEvent != null)
                    OutputStatusChangedEvent(sender, e);
            }
            catch (Exception ex)
            {
                WriteToLog("ERROR NewCoordinator_OutputStatusChangedEvent - " + ex.Message + "\n");
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                    MessageBox.Show("ERROR NewCoordinator_OutputStatusChangedEvent - " + ex.Message, SettingsFile.BaseSettings.ProductName);
            }
        }

        /// <summary>
        /// Forwards the network-wide alarm flag.
        /// </summary>
        private void DataNetNetworkAlarmStatusChangedEvent(bool AlarmStatus)
        {
            try
            {
                if (NetworkAlarmStatusChangedEvent != null)
                    NetworkAlarmStatusChangedEvent(AlarmStatus);
            }
            catch (Exception ex)
            {
                WriteToLog("ERROR DataNetNetworkAlarmStatusChangedEvent - " + ex.Message + "\n");
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                    MessageBox.Show("ERROR DataNetNetworkAlarmStatusChangedEvent - " + ex.Message, SettingsFile.BaseSettings.ProductName);
            }
        }
        
        private void FinishedScanningComPortCoordinatorEvent(Coordinator CurrentCoordinator, bool DataNetDeviceFound, string SearchedPortName)
        {
            try
            {
                // Only the completion for the port most recently handed out advances the scan. A
                // late completion from an earlier port falls through to the else branch.
                if (CurrentPortName == SearchedPortName)
                {
                    //Try to connected to the next available port
                    CurrentPortName = GetNextPortName();
                    if (CurrentPortName != null)
                    {
                        // When a device was found, the next port goes to whatever
                        // GetAvailableCoordinator returns: a coordinator with no USB-connected
                        // device, created if none is idle. When nothing was found, the coordinator
                        // that just finished is reused.
                        if (DataNetDeviceFound)
                            CurrentCoordinator = GetAvailableCoordinator();

                        if (CurrentCoordinator != null)
                        {
                            WriteToLog("FinishedScanningComPortCoordinatorEvent - trying to connect to port " + CurrentPortName + "\n");
                            CurrentCoordinator.SetDeviceMode(true);
                            CurrentCoordinator.AutoDetectConnectedDevice(CurrentPortName, 1);
                        }
                    }
                    else
                    {
                        // The list is exhausted, so the whole round is reported as finished.
                        WriteToLog("FinishedScanningComPortCoordinatorEvent - no more ports on the list\n");
                        FinishedScanningAllPorts();
                    }
                }
                else
                {
                    // A non-matching completion is ignored, unless DataNet has been disabled in
                    // the meantime; in that case the scan round is closed.
                    if (IxtaVex.Settings.SettingsFile.DisableDataNet)
                        FinishedScanningAllPorts();
                }
            }
            catch (Exception ex)
            {
                WriteToLog("ERROR FinishedScanningComPortCoordinatorEvent - " + ex.Message + "\n");
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                    MessageBox.Show("ERROR FinishedScanningComPortCoordinatorEvent - " + ex.Message, SettingsFile.BaseSettings.ProductName);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public void ReconnectToDisconnectedDevices()
        {
            try
            {
                // Only coordinators with no USB-connected device are asked to reconnect. An
                // exception from one of them ends the loop for the rest and is only logged, with
                // no message box.
                foreach (Coordinator TempCoordinator in DataNetNetworkList)
                {
                    if (TempCoordinator.USBConnectedDeviceInfo == null)
                    {
                        TempCoordinator.TryToReconnect();
                    }
                }
            }
            catch (Exception ex)
            {
                WriteToLog("ERROR ReconnectToDisconnectedDevices - " + ex.Message + "\n");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public void FinishedScanningAllPorts()
        {
            try
            {
                // The settings are told first. FinishedScanningForDevices is then called once for
                // DataNet and once for DaqLink; if it was never obtained from the DeviceManager,
                // only the settings are notified.
                WriteToLog("FinishedScanningAllPorts()\n");
                SettingsFile.BaseSettings.FinishedScanningForDataNet();
                if (FinishedScanningForDevices != null)
                {
                    FinishedScanningForDevices(SettingsFile.DataNetAPISettings.DataNetSoftwareInfo);
                    FinishedScanningForDevices(SettingsFile.DataNetAPISettings.DaqLinkSoftwareInfo);
                }
            }
            catch (Exception ex)
            {
                WriteToLog("ERROR FinishedScanningAllPorts - " + ex.Message + "\n");
            }
        }
	
        public  void AutoDetectDevice()
        {
        	// A null port name means every COM port is scanned.
        	AutoDetectDevice(null);
        }
	
        public  void AutoDetectDevice(string PortName)
        {
            // COMPortInfo.GetCOMPortsInfo supplies the names for a full scan, while a given port
            // name becomes a one-element list. An empty list still ends in
            // FinishedScanningAllPorts, because GetNextPortName returns null.
            if (PortName == null)
                AvailablePorts = COMPortInfo.GetCOMPortsInfo().Cast<COMPortInfo>().Select(comportinfo => comportinfo.Name).ToArray();
            else
            {
                AvailablePorts = new string[1];
                AvailablePorts[0] = PortName;
            }
            PortIndex = 0;
            Coordinator AvailableCoordinator = GetAvailableCoordinator();
            AutoDetectDevice(AvailablePorts, AvailableCoordinator);
        }

        /// <summary>
        /// Auto Detect DataNet Coordinator Devices
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public void AutoDetectDevice(string PortName, Coordinator AvailableCoordinator)
        {
            try
            {
                // Used when the caller has already chosen the coordinator, as TCPIPWasConnected
                // does. An empty port list reports completion at once instead of starting a scan.
                if (PortName==null)
                    AvailablePorts = COMPortInfo.GetCOMPortsInfo().Cast<COMPortInfo>().Select(comportinfo => comportinfo.Name).ToArray();
                else
                {
                    AvailablePorts = new string[1];
                    AvailablePorts[0] = PortName;    
                }
                
                PortIndex = 0;

                if (AvailablePorts.Length > 0)
                    AutoDetectDevice(AvailablePorts, AvailableCoordinator);
                else
                    FinishedScanningAllPorts();
            }
            catch (Exception ex)
            {
                WriteToLog("ERROR AutoDetectDevice3 - " + ex.Message + "\n");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public void AutoDetectDevice(String[] AvailablePorts, Coordinator AvailableCoordinator)
        {
            try
            {
                // The port comes from GetNextPortName, which reads the AvailablePorts property and
                // PortIndex set by the caller. A null port or coordinator ends the round through
                // FinishedScanningAllPorts.
                CurrentPortName = GetNextPortName();
                if ((CurrentPortName == null) || (AvailableCoordinator == null))
                {
                    WriteToLog("AutoDetectDevice - ((CurrentPortName == null) || (AvailableCoordinator == null))\n");
                    FinishedScanningAllPorts();
                }
                else
                {
                    WriteToLog("AutoDetectDevice - trying to connect to port " + CurrentPortName + "\n");
                    // The TCP/IP pseudo port skips SetDeviceMode, because TCPIPWasConnected has
                    // already put the coordinator into GSM mode. Every call in this class passes 1
                    // as the second argument to AutoDetectConnectedDevice.
                    if (CurrentPortName != TCP_IP_PORT_NAME)
                        AvailableCoordinator.SetDeviceMode(true);
                    AvailableCoordinator.AutoDetectConnectedDevice(CurrentPortName, 1);
                }
            }
            catch (Exception ex)
            {
                WriteToLog("ERROR AutoDetectDevice4 - " + ex.Message + "\n");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public String GetNextPortName()
        {
            try
            {
                // Before the first scan there is no list, so no port is returned.
                if (AvailablePorts == null)
                    return null;

                // For example, with COM1, COM3 and COM5, COM3 busy and PortIndex at 0: the first
                // call returns COM1 and leaves the index at 1. The next call skips COM3 (index 2),
                // returns COM5 and leaves the index at 3. The call after that finds the loop
                // condition false and returns null.
                while (PortIndex < AvailablePorts.Length)
                {
                    // A port is skipped when any coordinator already holds it, or when
                    // IsGSMCOMPort is set and identifies it. With IsGSMCOMPort null, no GSM
                    // filtering is done.
                    if (!PortIsBusy(AvailablePorts[PortIndex]))
                        if ((SerialPortManager.IsGSMCOMPort == null) || ((SerialPortManager.IsGSMCOMPort != null) && (!SerialPortManager.IsGSMCOMPort(AvailablePorts[PortIndex]))))
                            return AvailablePorts[PortIndex++];
                    PortIndex++;
                }
            }
            catch (Exception ex)
            {
                WriteToLog("ERROR GetNextPortName - " + ex.Message + "\n");
            }
            return null;
        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public bool PortIsBusy(String PortName)
        {
            try
            {
                // Asks each coordinator's serial port manager in turn. If an exception occurs, the
                // search ends and the port counts as free.
                foreach (Coordinator coordinator in DataNetNetworkList)
                {
                    if (coordinator.SerialPortM.PortIsBusy(PortName))
                        return true;
                }
            }
            catch (Exception ex)
            {
                WriteToLog("ERROR PortIsBusy - " + ex.Message + "\n");
            }
            return false;
        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public Coordinator GetAvailableCoordinator()
        {
            // Returns the first coordinator, in list order, that has no USB-connected device.
            // Otherwise it creates, registers and initialises a new one through AddCoordinator, so
            // the result is never null.
            foreach (Coordinator TempCoordinator in DataNetNetworkList)
            {
                if (TempCoordinator.USBConnectedDeviceInfo == null)
                    return TempCoordinator;
            }
            return AddCoordinator();
        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public void TCPIPWasConnected(TCPToComDevice TCPIPDevice)
        {
            try
            {
                // A free coordinator is switched to GSM mode for this TCP device. Detection then
                // runs on the single pseudo port name, which resets the port cursor to that one
                // entry.
                WriteToLog("TCPIPWasConnected");
                Coordinator TempCoordinator = GetAvailableCoordinator();
                TempCoordinator.SetGSMMode(TCPIPDevice);
                AutoDetectDevice(TCP_IP_PORT_NAME, TempCoordinator);
            }
            catch (Exception ex)
            {
                WriteToLog("ERROR TCPIPWasConnected - " + ex.Message + "\n");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public void TCPIPWasDisconnected(TCPToComDevice TCPIPDevice)
        {
            try
            {
                // Every coordinator is told, and the disconnection log gets one line per
                // coordinator. The manager does not check which coordinator was using the device.
                foreach (Coordinator TempCoordinator in DataNetNetworkList)
                {
                    IxtaVex.Settings.SettingsFile.WriteToDisconnectionsLog("- DataNetNetworksManagerClass TCPIPWasDisconnected ");
                    TempCoordinator.USBWasDisconnected(TCPIPDevice);
                }
            }
            catch (Exception ex)
            {
                WriteToLog("ERROR TCPIPWasDisconnected - " + ex.Message + "\n");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public void USBWasConnected(string PortName)
        {
            try
            {
                // Raised through USBCOMDetection. Only the port that arrived is scanned, and its
                // one-entry list replaces any port list from a scan still in progress.
                WriteToLog("USB DeviceEvent.Arrival");
                AutoDetectDevice(PortName);
            }
            catch (Exception ex)
            {
                WriteToLog("ERROR USBWasConnected - " + ex.Message + "\n");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public void USBWasDisconnected(string PortName)
        {
            try
            {
                // Broadcasts the removed port name to every coordinator, writing one
                // disconnection-log line for each.
                foreach (Coordinator TempCoordinator in DataNetNetworkList)
                {
                    IxtaVex.Settings.SettingsFile.WriteToDisconnectionsLog("- DataNetNetworksManagerClass USBWasDisconnected " + PortName);
                    TempCoordinator.USBWasDisconnected(PortName);
                }
            }
            catch (Exception ex)
            {
                WriteToLog("ERROR DataNetUSBWasDisconnected - " + ex.Message + "\n");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public string DataNetCoordinatorDebugInformation()
        {
            // Uses only the first coordinator; an empty list gives an empty string.
            if (DataNetNetworkList.Count > 0)
                return DataNetCoordinatorDebugInformation(DataNetNetworkList[0]);
            return "";
        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public string DataNetCoordinatorDebugInformation(Coordinator CurrentCoordinator)
        {
            try
            {
                int NumberOfRepeaterOnline = 0;
                int NumberOfRepeaterOffline = 0;
                int NumberOfLoggersOnline = 0;
                int NumberOfLoggersOffline = 0;
                int NumberOfSRLOnline = 0;
                int NumberOfSRLOffline = 0;
                int NumberOfReportedChildren = 0;
                foreach (var item in SettingsFile.BaseSettings.DeviceInfoList)
                {
                    if (item is DataNetDevice)
                    {
                        DataNetDevice TempDataNetDevice = item as DataNetDevice;
                        if ((TempDataNetDevice.MyCoordinator == CurrentCoordinator)
                            ||(TempDataNetDevice == CurrentCoordinator.USBConnectedDeviceInfo))
                        {
                            if (TempDataNetDevice.DeviceType==DeviceTypeEnum.ZigBeeCoordinator)
                                NumberOfReportedChildren += TempDataNetDevice.ChildrenNetworkIDList.Count;
                            else
                                if (!TempDataNetDevice.LeftNetwork)
                                {
                                    if (TempDataNetDevice.IsRepeater)
                                    {
                                        NumberOfRepeaterOffline++;
                                        if (!TempDataNetDevice.Offline)
                                        {
                                            NumberOfRepeaterOnline++;
                                            NumberOfReportedChildren += TempDataNetDevice.ChildrenNetworkIDList.Count;
                                        }
                                    }
                                    else
                                        if (TempDataNetDevice.LoggerRouterMode)
                                        {
                                            NumberOfSRLOffline++;
                                            if (!TempDataNetDevice.Offline)
                                            {
                                                NumberOfSRLOnline++;
                                                NumberOfReportedChildren += TempDataNetDevice.ChildrenNetworkIDList.Count;
                                            }
                                        }
                                        else
                                        {
                                            NumberOfLoggersOffline++;
                                            if (!TempDataNetDevice.Offline)
                                                NumberOfLoggersOnline++;
                                        }
                                }
                        }
                    }
                }

                string StatusBarString = "Repeaters: " + NumberOfRepeaterOnline.ToString() + "/" + NumberOfRepeaterOffline.ToString() +
                                          "  -  SRLoggers: " + NumberOfSRLOnline.ToString() + "/" + NumberOfSRLOffline.ToString() +
                                          "  -  Loggers: " + NumberOfLoggersOnline.ToString() + "/" + NumberOfLoggersOffline.ToString() +
                                          "  -  NumberOfReportedChildren: " + NumberOfReportedChildren.ToString();
                // The returned text combines the retry setting, this coordinator's
                // discovered-repeater count, its MessageReceivedFalse value and its command queue
                // size. While a repeater refresh is running, it also adds found children over
                // listed children; for example, 3 found of 5 listed gives "    3/5".
                string RetryString = " NumberOfRetries: " + SettingsFile.DataNetAPISettings.NumberOfRetries.ToString() +
                                     "       DiscoveredRepeatersList: " + CurrentCoordinator.DiscoveredRepeatersList.Count.ToString() +
                                     "       MessageReceivedFalse: " + CurrentCoordinator.MessageReceivedFalse.ToString();
                string CurrentRefreshRepeaterString = "";
                if (CurrentCoordinator.CurrentRefreshRepeater != null)
                    CurrentRefreshRepeaterString = "    " + CurrentCoordinator.CurrentRefreshRepeater.NumberOfChildrenThatWereFound.ToString() + "/" + CurrentCoordinator.CurrentRefreshRepeater.ChildrenNetworkIDList.Count.ToString();
                string QueueDebugString = "    Queue Size: " + CurrentCoordinator.MyDeviceCommandQueueEntitiesList.DeviceCommandQueueList.Count.ToString();
                string ReturnString = RetryString + QueueDebugString + CurrentRefreshRepeaterString;
                return ReturnString;
            }
            catch (Exception ex)
            {
                // Errors come back in the returned string as well as in the log, so a caller that
                // displays the text shows the failure.
                WriteToLog("ERROR ShowDataNetDebugInformationonAppTitle \n" + ex.Message + "\n");
                return "ERROR ShowDataNetDebugInformationonAppTitle\n" + ex.Message;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public bool AlarmStatus()
        {
            // Returns true as soon as any coordinator reports MinimumOneDeviceIsInAlarmOn. With no
            // coordinators it returns false.
            foreach (Coordinator TempCoordinator in DataNetNetworkList)
            {
                if (TempCoordinator.MinimumOneDeviceIsInAlarmOn)
                    return true;
            }
            return false;
        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public bool IsCoordinatorOrDaqLinkConnected()
        {
            foreach (Coordinator TempCoordinator in DataNetNetworkList)
            {
                // A coordinator counts when its receiver exists, is not offline, and is a ZigBee
                // coordinator, a USB910 or a USB920. The first match returns true.
                if (TempCoordinator.ConnectedDataNetReceiver != null)
                    if (!TempCoordinator.ConnectedDataNetReceiver.Offline)
                        if ((TempCoordinator.ConnectedDataNetReceiver.DeviceType == DeviceTypeEnum.ZigBeeCoordinator)
                            || (TempCoordinator.ConnectedDataNetReceiver.DeviceType == DeviceTypeEnum.USB910)
                            || (TempCoordinator.ConnectedDataNetReceiver.DeviceType == DeviceTypeEnum.USB920))
                            return true;
            }
            return false;
        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public bool IsCoordinatorConnected()
        {
            foreach (Coordinator TempCoordinator in DataNetNetworkList)
            {
                // Narrower than IsCoordinatorOrDaqLinkConnected: only an online ZigBee coordinator
                // receiver counts.
                if (TempCoordinator.ConnectedDataNetReceiver != null)
                    if (!TempCoordinator.ConnectedDataNetReceiver.Offline)
                        if (TempCoordinator.ConnectedDataNetReceiver.DeviceType == DeviceTypeEnum.ZigBeeCoordinator)
                            return true;
            }
            return false;
        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public void RefreshAllNetworkConnections()
        {
            foreach (Coordinator TempCoordinator in DataNetNetworkList)
            {
                // Refreshes the network of each online ZigBee coordinator receiver. Offline
                // receivers and other device types are left alone.
                if (TempCoordinator.ConnectedDataNetReceiver != null)
                    if (!TempCoordinator.ConnectedDataNetReceiver.Offline)
                        if (TempCoordinator.ConnectedDataNetReceiver.DeviceType == DeviceTypeEnum.ZigBeeCoordinator)
                            TempCoordinator.ConnectedDataNetReceiver.RefreshNetwork();
            }
        }
        #endregion Methods
    }
}
