/*
 * Manages a Coordinator's link to its USB- or GSM-connected receiver and reacts to events from
 * that link and from the command queue. Construction gives the instance an ID, runs a licence
 * check in OEM mode, creates the serial port manager and command queue, attaches this class's
 * handlers to their events, and starts three periodic timers. Status changes from the serial port
 * manager reach ConnectionStatusChanged, which calls either the detection or the disconnection
 * routine; both stamp ReceiverDetectionTime, call the alarm callbacks and raise public events. A
 * disconnection also marks every device this coordinator owns as offline. When a device's command
 * queue has been sent, the queue-sent handler moves that device through a state machine that
 * queues downloads, stop/run commands and firmware updates. SerialPortM and USBConnectedDeviceInfo
 * are shared by all of these handlers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using IxtaVex;
using IxtaVex.Devices;
using IxtaVex.Communication;
using IxtaVex.Sensors;
using static DataNetAPI.SettingsFile;
using System.Reflection;

namespace DataNetAPI
{
    public partial class Coordinator
    {
        #region BaseClass Methods
        [System.ComponentModel.Browsable(false), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public bool ConnectedThroughGSM
        {
            get
            {
                // Returns false when no serial port manager exists, so callers can ask this before
                // initialization has created one.
                return SerialPortM != null && SerialPortM.GSMDeviceActive;
            }
        }

        /// <summary>
        /// Chains to the constructor with OEM mode on, so the licence check in
        /// InitializeCoordinator applies. The sensor table and USB detection are then set up only
        /// while InitSystemSensorInfoList is false, and the flag is set before that work begins.
        /// </summary>
        public Coordinator(IntPtr NewHandle)
            : this(true)
        {
            if (!InitSystemSensorInfoList)
            {
                InitSystemSensorInfoList = true;
                IxtaVex.Sensors.SensorInformation.InitSystemSensorInfoList();
                // The window handle goes to the USB/COM detection object. Its connect and
                // disconnect events are routed to USBWasConnected and USBWasDisconnected below,
                // which pass the port name on to the serial port manager.
                USBCOMDetection = new USBCOMDetectionClass(NewHandle);
                USBCOMDetection.USBCOMPortWasDetectedEvent += new USBCOMPortDetectionEventHandler(USBWasConnected);
                USBCOMDetection.USBCOMPortWasDisonnectedEvent += new USBCOMPortDetectionEventHandler(USBWasDisconnected);
            }
        }

        /// <summary>
        /// Chains to the constructor with OEM mode off, so no licence check runs.
        /// InitializeCoordinator has already created SerialPortM by now, so the scan-finished
        /// callback is stored both here and on the serial port manager.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        public Coordinator(DoneScanDevicesDelegate FinishedScanningForDevices)
            : this(false)
        {
            this.FinishedScanningForDevices = FinishedScanningForDevices;
            if (SerialPortM != null)
            {
                SerialPortM.FinishedScanningForDevices = FinishedScanningForDevices;
            }
        }

        [System.ComponentModel.Browsable(false), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public readonly bool OEMAPIMode = true;
        [System.ComponentModel.Browsable(false), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private readonly int NetworkDiscoveryTimerInterval = 1000;//mili sec
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        private readonly int SendTimerInterval = 250;//mili sec
        [System.ComponentModel.Browsable(false), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private readonly int ConnectivityTimerInterval = 10000;//mili sec
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        private object CheckConnectionLock = new object();
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        private object NetworkDiscoveryLock = new object();
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        private bool NetworkInitializationCommandsWereAddedToQueue = true;
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        private DateTime ReceiverDetectionTime = DateTime.MinValue;
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        private TimeSpan OneMinute = new TimeSpan(0, 1, 0);
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        public DeviceList<DataNetDevice> DiscoveredRepeatersList = new DeviceList<DataNetDevice>();
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        public List<DiscoveredChildInformation> DiscoveredChildrenNetworkIDList = new List<DiscoveredChildInformation>();
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        public DateTime DiscoveryWaitUntilTime = DateTime.MinValue;
        [System.ComponentModel.Browsable(false), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public DateTime StartDevicesDiscovery = DateTime.MaxValue;
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        public TimeSpan WaitTimeToStartAskingStatusFromRepeaters = new TimeSpan(0, 0, 20);
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        public TimeSpan ChildrenSearchTimeOut = new TimeSpan(0, 0, 30);
        [System.ComponentModel.Browsable(false), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public bool AllowManualOperation = true;
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        public bool _AutoFilterDevices = true;
        [System.ComponentModel.Browsable(false), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public bool _OnAlarmEnableCoordinatorsExternalOutput = true;
        /// <summary>
        /// Constructor, this function will be called upon initialization , while the coordinator is active
        /// </summary>
        [System.ComponentModel.Browsable(false), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public Coordinator(bool OEMAPI)
        {
            // Each instance takes the next value of the shared counter. The resulting ID labels
            // this coordinator's debug log window in WriteToLog and DispalyInfoMessage.
            CoordinatorID = ++CoordinatorClassID;
            // This must be assigned before InitializeCoordinator runs, because that method reads
            // OEMAPIMode to decide whether to run the licence check.
            OEMAPIMode = OEMAPI;
            InitializeCoordinator();
        }

        /// <summary>
        ///  This function will be called upon initialization , while the coordinator is active
        /// </summary>
        [System.ComponentModel.Browsable(false), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public void InitializeCoordinator()
        {
            // In OEM mode the trial is started and then validated. An invalid state throws before
            // the serial port manager, the queue or any timer is created, so the failed instance
            // opens no port and schedules no callbacks.
            if (OEMAPIMode)
            {
                DataNetAPI.SettingsFile.DataNetAPISettings.DataNetSoftwareInfo.StartTrial();
                if (!DataNetAPI.SettingsFile.DataNetAPISettings.DataNetSoftwareInfo.Valid)
                {
                    System.Exception myNewException = new System.Exception("Module trial period expired or suspended. Please activate module.");
                    throw myNewException;
                }
            }


            DataReceived = new byte[7];
            // Default response from repeater for checking connectivity
            DataReceived[0] = 7;
            DataReceived[1] = 0x24;
            DataReceived[2] = 0x00;
            DataReceived[3] = 0x00;
            DataReceived[4] = 0x00;
            DataReceived[5] = 0x01;
            DataReceived[6] = 0x00;

            // Sample-time bounds are set here together with the two busy flags. All of them are in
            // place before the timers below can fire.
            TolerableDeviationInSampleTime = new TimeSpan(2, 0, 0);
            MinimumSampleTime = new DateTime(2007, 1, 1);
            inGetNextCommandInfofunc = false;
            inLoadDataFileFunc = false;

            // The serial port manager is created in coordinator mode. Its info, data,
            // connection-status and scan-finished events are attached before the timers start
            // running the code that drives traffic.
            SerialPortM = new SerialPortManager(SerialModeEnum.Coordinator);
            SerialPortM.InfoMessageEvent += new SerialPortManager.InfoMessageEventHandler(DispalyInfoMessage);
            SerialPortM.DataReceivedEvent += new SerialPortManager.DataReceivedEventHandler(AnalyzeArrivedData);
            SerialPortM.ConnectionStatusEvent += new SerialPortManager.ConnectionStatusEventHandler(ConnectionStatusChanged);
            SerialPortM.FinishedScanningComPortEvent += new SerialPortManager.FinishedScanningComPortEventHandler(FinishedScanningComPort);

            // The command queue's events feed the handlers in this file: info messages,
            // queue-sent, progress, device offline, network lock and downloaded-data alarm checks.
            MyDeviceCommandQueueEntitiesList = new DeviceCommandQueueEntitiesList();
            MyDeviceCommandQueueEntitiesList.InfoMessageEvent += new DeviceCommandQueueEntitiesList.InfoMessageEventHandler(DispalyInfoMessage);
            MyDeviceCommandQueueEntitiesList.QueueWasSentEvent += new DeviceCommandQueueEntitiesList.QueueWasSentEventHandler(MyDeviceCommandQueueEntitiesList_QueueWasSentEvent);
            MyDeviceCommandQueueEntitiesList.UpdateQueueProgressEvent += new DeviceCommandQueueEntitiesList.UpdateQueueProgressEventHandler(MyDeviceCommandQueueEntitiesList_UpdateQueueProgressEvent);
            MyDeviceCommandQueueEntitiesList.DeviceOfflineEvent += new DeviceCommandQueueEntitiesList.DeviceOfflineEventHandler(MyDeviceCommandQueueEntitiesList_DeviceOfflineEvent);
            MyDeviceCommandQueueEntitiesList.NetworkLockChangedEvent += new DeviceCommandQueueEntitiesList.NetworkLockChangedEventHandler(MyDeviceCommandQueueEntitiesList_NetworkLockChangedEvent);
            MyDeviceCommandQueueEntitiesList.CheckDownloadedDataForAlarmEvent += new DeviceCommandQueueEntitiesList.CheckDownloadedDataForAlarmEventHandler(MyDeviceCommandQueueEntitiesList_CheckDownloadedDataForAlarmEvent);

            // A due time of 0 makes each callback run at once on a thread-pool thread and then
            // repeat every interval. System.Threading.Timer does not wait for a previous callback
            // to finish, so slow callbacks can overlap.
            NetworkDiscoveryTimer = new System.Threading.Timer(new System.Threading.TimerCallback(NetworkDiscoveryTimerProcess), null, 0, NetworkDiscoveryTimerInterval);
            SendCommandsTimer = new System.Threading.Timer(new System.Threading.TimerCallback(SendCommandsTimerEventProcessor), null, 0, SendTimerInterval);
            CheckConnectionTimer = new System.Threading.Timer(new System.Threading.TimerCallback(CheckConnectionTimerProcess), null, 0, ConnectivityTimerInterval);
        }

        /// <summary>
        /// Forwards a GSM/TCP device to the serial port manager. Like the other thin wrappers
        /// below, this does nothing when SerialPortM is null.
        /// </summary>
        [System.ComponentModel.Browsable(false), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public void SetGSMMode(TCPToComDevice TCPIPDevice)
        {
            if (SerialPortM != null)
            {
                SerialPortM.SetGSMMode(TCPIPDevice);
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        public void AutoDetectConnectedDevice(string PortName, int NumberOfRetries)
        {
            if (SerialPortM != null)
            {
                SerialPortM.AutoDetectConnectedDevice(PortName, NumberOfRetries);
            }
        }

        public void AutoDetectConnectedDevice(string PortName)
        {
            if (SerialPortM != null)
            {
                SerialPortM.AutoDetectConnectedDevice(PortName);
            }
        }

        public void CancelAutoDetectTimer()
        {
            if (SerialPortM != null)
            {
                SerialPortM.CancelAutoDetectTimer();
            }
        }
        /// <summary>
        /// Auto-detection starts only when no receiver is recorded. While USBConnectedDeviceInfo is
        /// set, further USB arrivals are ignored until the disconnection routine clears it.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        public void USBWasConnected(string PortName)
        {
            if (USBConnectedDeviceInfo == null)
            {
                if (SerialPortM != null)
                {
                    SerialPortM.AutoDetectConnectedDevice(PortName);
                }
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public void TryToReconnect()
        {
            if (SerialPortM != null)
            {
                SerialPortM.TryToReconnect();
            }
        }
        /// <summary>
        /// The disconnection-log entry is written only when a serial port manager exists, so a
        /// disconnect event that arrives before initialization leaves no trace.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        public void USBWasDisconnected(string PortName)
        {
            if (SerialPortM != null)
            {
                IxtaVex.Settings.SettingsFile.WriteToDisconnectionsLog("- Coordinator USBWasDisconnected " + PortName);
                SerialPortM.USBWasDisconnected(PortName);
            }
        }

        /// <summary>
        /// Same as the port-name overload, but for a TCP-to-COM device. The log entry cannot name a
        /// port here, so a fixed label is written instead.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public void USBWasDisconnected(TCPToComDevice TCPIPDevice)
        {
            if (SerialPortM != null)
            {
                IxtaVex.Settings.SettingsFile.WriteToDisconnectionsLog("- Coordinator USBWasDisconnected TCPIPDevice");
                SerialPortM.USBWasDisconnected(TCPIPDevice);
            }
        }

        /// <summary>
        /// A true argument switches the serial port manager to coordinator communication, and false
        /// switches it to logger communication.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        public void SetDeviceMode(bool CoordinatorMode)
        {
            if (SerialPortM != null)
            {
                if (CoordinatorMode)
                {
                    SerialPortM.SetCommunicationToCoordinator();
                }
                else
                {
                    SerialPortM.SetCommunicationToLogger();
                }
            }
        }
        /// <summary>
        /// Reports only the serial port manager's mode. It returns true whenever the mode is
        /// Coordinator, whatever state the physical link is in.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        public bool IsCoordinatorConnected()
        {
            if (SerialPortM != null)
            {
                if (SerialPortM.SerialMode == SerialModeEnum.Coordinator)
                {
                    return (true);
                }
            }
            return (false);
        }

        /// <summary>
        /// Passes the queue's device on to subscribers, wrapped in GenericLoggerEventArgs instead
        /// of DataNetDeviceEventArgs.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        void MyDeviceCommandQueueEntitiesList_CheckDownloadedDataForAlarmEvent(object sender, DataNetDeviceEventArgs e)
        {
            if (_CheckDownloadedDataForAlarmEvent != null)
            {
                _CheckDownloadedDataForAlarmEvent(sender, new GenericLoggerEventArgs(e.DataNetDeviceInfo));
            }
        }
        /// <summary>
        /// The queue's lock event carries no device, so the payload is the current USB-connected
        /// device, which may be null.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        void MyDeviceCommandQueueEntitiesList_NetworkLockChangedEvent(object sender, EventArgs e)
        {
            if (_UpdateNetworkLockStatusEvent != null)
            {
                _UpdateNetworkLockStatusEvent(sender, new DataNetDeviceEventArgs(USBConnectedDeviceInfo));
            }
        }
        /// <summary>
        /// When the offline device is the receiver itself, the retry counter rises. While the
        /// incremented counter is 1 to 9, a PC hello command is queued to reinitialize
        /// communication. On the tenth report, and any later one, the full disconnection routine
        /// runs instead. The counter returns to 0 only in the detection routine. Any other device
        /// is simply marked offline. If both the event's device and the receiver are null, the
        /// receiver branch is taken and "?" is logged.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        void MyDeviceCommandQueueEntitiesList_DeviceOfflineEvent(object sender, DataNetDeviceEventArgs e)
        {
            if (e.DataNetDeviceInfo == USBConnectedDeviceInfo)
            {
                ++RetryToReconnectAfterReceiverDisconnectionCounter;
                string MyStr = "?";

                if (USBConnectedDeviceInfo != null)
                {
                    MyStr = USBConnectedDeviceInfo.GetLogInfoStampStr();
                }
                
                string MyText = "- MyDeviceCommandQueueEntitiesList_DeviceOfflineEvent (" + RetryToReconnectAfterReceiverDisconnectionCounter.ToString() + ") " + "\n*** Trying to reinitialize comm with " + MyStr;
                IxtaVex.Settings.SettingsFile.WriteToDisconnectionsLog(MyText);

                if (RetryToReconnectAfterReceiverDisconnectionCounter < 10)
                {
                    // A debug email is sent only when debug printing and both lab-process flags
                    // are all enabled. The disconnections-log entry above is written in every
                    // case.
                    if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                        if (IxtaVex.Settings.SettingsFile.LabProcessDataFilesSaveEveryMinute && IxtaVex.Settings.SettingsFile.LabProcessDisconnectionEmails)
                            SettingsFile.BaseSettings.EmailSettings.SendEmail("developer@mail.example", "DeviceOfflineEvent (" + RetryToReconnectAfterReceiverDisconnectionCounter.ToString() + ") " + MyStr, "- MyDeviceCommandQueueEntitiesList_DeviceOfflineEvent " + "*** Trying to reinitialize comm with " + MyStr);
                    AddCommandToQueue(CreatePCHelloMSGCommand());
                }
                else
                {
                    // Reached after ten consecutive offline reports for the receiver with no
                    // detection in between.
                    ActOnUSBDeviceDisconnection();
                }
            }
            else
            {
                DataNetDeviceIsOffline(e.DataNetDeviceInfo);
            }
        }
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        void MyDeviceCommandQueueEntitiesList_UpdateQueueProgressEvent(object sender, DataNetDeviceEventArgs e)
        {
            if (_UpdateQueueProgressEvent != null)
            {
                _UpdateQueueProgressEvent(this, e);
            }
        }
        /// <summary>
        /// Runs after a device's queued commands have been sent, and chooses that device's next
        /// commands based on its flags and DeviceState. Each branch sets a new state, so the next
        /// queue-sent event for the same device follows on from the step chosen here.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        void MyDeviceCommandQueueEntitiesList_QueueWasSentEvent(object sender, DataNetDeviceEventArgs e)
        {
            // A queue with no device attached has no follow-up step.
            if (e.DataNetDeviceInfo == null)
            {
                return;
            }

            // A non-repeater flagged for download on discovery first archives its online data, and
            // then gets both a full and an unsent-data download queued, in that order.
            if (e.DataNetDeviceInfo.DownloadAllDataUponDiscovery && e.DataNetDeviceInfo.IsRepeater == false)
            {
                e.DataNetDeviceInfo.ArchiveOnlineData();
                AddCommandToQueue(CreateDownloadAllDataCommand(e.DataNetDeviceInfo));
                AddCommandToQueue(CreateDownloadUnsentDataCommand(e.DataNetDeviceInfo));
            }
            else
            {
                // A device that is ready, has reported its status and runs firmware older than
                // TargetVersion is marked StopCommandSent and UpdateInProcess, and its status is
                // requested again. The next queue-sent event then enters one of the update
                // branches below.
                if (e.DataNetDeviceInfo.ReceivedStatus == true && e.DataNetDeviceInfo.DeviceState == DeviceStateEnum.ReadyToOperate && e.DataNetDeviceInfo.TargetVersion > e.DataNetDeviceInfo.FirmwareVersion)
                {
                    e.DataNetDeviceInfo.DeviceState = DeviceStateEnum.StopCommandSent;
                    e.DataNetDeviceInfo.UpdateDevice = DeviceUpdateEnum.UpdateInProcess;
                    AddCommandToQueue(CreateDataLoggerStatusRequestCommand(e.DataNetDeviceInfo, false));
                }
                else
                {
                    // Bit 7 of LoggerMode (value 128) selects the branches in this block, but only
                    // for devices that are neither repeaters nor coordinators.
                    if ((e.DataNetDeviceInfo.LoggerMode & 128) != 0 && !e.DataNetDeviceInfo.IsRepeaterOrCoordinator())
                    {
                        // An update is pending when either the stop-sent state or a non-NoChange
                        // update flag is present.
                        if (e.DataNetDeviceInfo.DeviceState == DeviceStateEnum.StopCommandSent || e.DataNetDeviceInfo.UpdateDevice != DeviceUpdateEnum.NoChange)
                        {
                            if (e.DataNetDeviceInfo.StatusRun == true)
                            {
                                // currently in DaqLink, status run -- must stop logger
                                e.DataNetDeviceInfo.RunDeviceAfterDeviceIsFound = true;
                                // The state records that a stop is in flight. A status request
                                // follows the stop, so the next queue-sent event sees the logger's
                                // new run state.
                                e.DataNetDeviceInfo.DeviceState = DeviceStateEnum.DaqRunCommandAfterStopCommand;
                                AddCommandToQueue(CreateStopLoggerCommand(e.DataNetDeviceInfo));
                                AddCommandToQueue(CreateDataLoggerStatusRequestCommand(e.DataNetDeviceInfo, false));
                            }
                            else
                            {
                                // currently in DaqLink, status stop -- must download data, and update firmware
                                e.DataNetDeviceInfo.DeviceState = DeviceStateEnum.DaqFirmwareVersionUpgradeCommand;
                                // A full download is queued only for IsDaqLink devices. Unsent
                                // data is always downloaded before the firmware update starts.
                                if (e.DataNetDeviceInfo.IsDaqLink)
                                {
                                    AddCommandToQueue(CreateDownloadAllDataCommand(e.DataNetDeviceInfo));
                                }
                                AddCommandToQueue(CreateDownloadUnsentDataCommand(e.DataNetDeviceInfo));
                                UpdateFirmware(e.DataNetDeviceInfo);
                            }
                        }
                        else
                        {
                            // currently in DaqLink, status stop , and no update firmware
                            e.DataNetDeviceInfo.DeviceState = DeviceStateEnum.DaqReceivedPingCommandIdle;
                            // Same download pattern as the update branch, but no firmware update
                            // follows. The state is left at DaqReceivedPingCommandIdle, and a
                            // later pass outside this mode turns that state into ReadyToOperate.
                            if (e.DataNetDeviceInfo.IsDaqLink)
                            {
                                AddCommandToQueue(CreateDownloadAllDataCommand(e.DataNetDeviceInfo));
                            }
                            AddCommandToQueue(CreateDownloadUnsentDataCommand(e.DataNetDeviceInfo));
                        }
                    }
                    else
                    {
                        // no DaqLink mode
                        if (e.DataNetDeviceInfo.DeviceState == DeviceStateEnum.StopCommandSent || e.DataNetDeviceInfo.UpdateDevice != DeviceUpdateEnum.NoChange)
                        {
                            // Outside bit-7 mode, a pending stop or update goes straight to the
                            // firmware update, with no download first.
                            e.DataNetDeviceInfo.DeviceState = DeviceStateEnum.NormalModeFirmwareVersionUpgradeCommand;
                            UpdateFirmware(e.DataNetDeviceInfo);
                        }
                        else if (e.DataNetDeviceInfo.DeviceState == DeviceStateEnum.DaqFirmwareVersionUpgradeCommand)
                        {
                            // must stop logger, and run it again afterwards if it was running
                            if (e.DataNetDeviceInfo.StatusRun == true)
                            {
                                // Marks a logger that was running so it is started again once it
                                // is found after the upgrade. A stopped logger stays stopped.
                                e.DataNetDeviceInfo.RunDeviceAfterDeviceIsFound = true;
                            }
                            // A device still in the DaqFirmwareVersionUpgradeCommand state, now
                            // with bit 7 clear, gets the same stop-then-status sequence as the
                            // running case in the bit-7 branch above.
                            e.DataNetDeviceInfo.DeviceState = DeviceStateEnum.DaqRunCommandAfterStopCommand;
                            AddCommandToQueue(CreateStopLoggerCommand(e.DataNetDeviceInfo));
                            AddCommandToQueue(CreateDataLoggerStatusRequestCommand(e.DataNetDeviceInfo, false));
                        }
                        else if (e.DataNetDeviceInfo.DeviceState == DeviceStateEnum.DaqReceivedPingCommandIdle)
                        {
                            // An idle ping state left over from bit-7 mode ends here as
                            // ReadyToOperate, with nothing queued.
                            e.DataNetDeviceInfo.DeviceState = DeviceStateEnum.ReadyToOperate;
                        }
                        else
                        {
                            // Every remaining case goes to the clock-drift check below, which
                            // queues commands only for running data loggers.
                            TimeDriftTemporaryFix(e.DataNetDeviceInfo);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// When the clock-drift setting is on, a running data logger whose last setup is older than
        /// MinimumTimeBetweenSetupForTimeDrift gets a stop, an unsent-data download and a run
        /// queued, in that order, so that running again updates its clock. For example, with a
        /// 12-hour minimum, a setup done 13 hours ago qualifies and one done 11 hours ago does not.
        /// The check is skipped when a run or stop command is already queued, which prevents
        /// duplicate cycles.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        private void TimeDriftTemporaryFix(DataNetDevice DataNetDeviceInfo)
        {
            if (DataNetAPI.SettingsFile.DataNetAPISettings.TimeDriftTemporaryFix)
            {
                if (DataNetDeviceInfo.IsDataLogger && DataNetDeviceInfo.StatusRun)
                {
                    WriteToLog("<><> " + DataNetDeviceInfo.GetLogInfoStampStr() + " LastSetupTime = " + DataNetDeviceInfo.LastSetupTime.ToString());

                    if (DateTime.Now - DataNetDeviceInfo.LastSetupTime > DataNetAPISettings.MinimumTimeBetweenSetupForTimeDrift)
                    {
                        if (DataNetDeviceInfo.CommandQueue != null)
                        {
                            if (DataNetDeviceInfo.CommandQueue.ContainRunCommand() || DataNetDeviceInfo.CommandQueue.ContainStopCommand())
                            {
                                WriteToLog("<><> " + DataNetDeviceInfo.GetLogInfoStampStr() + " skipping Stop-Download-SetupRun due to run/stop that already in the queue");
                                return;
                            }
                        }

                        WriteToLog("<><> " + DataNetDeviceInfo.GetLogInfoStampStr() + " Initiates Stop-Download-SetupRun in order to update the clock");

                        // Set before queuing, so the logger is run again after it has been stopped
                        // and its data downloaded.
                        DataNetDeviceInfo.RunDeviceAfterDeviceIsFound = true;
                        AddCommandToQueue(CreateStopLoggerCommand(DataNetDeviceInfo), true);
                        AddCommandToQueue(CreateDownloadUnsentDataCommand(DataNetDeviceInfo));
                        AddCommandToQueue(CreateRunLoggerCommand(DataNetDeviceInfo));
                    }

                }
            }

        }


        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        private void UpdateEmberStack()
        {
        }

        /// <summary>
        /// Resets the receiver retry counter, forces the status to DeviceWasFound when it differs,
        /// and timestamps the detection. It then calls the email and SMS alarm callbacks with the
        /// receiver and raises the connected event. The callbacks receive the device even though
        /// nothing here has changed its state.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        private void ActOnUSBDeviceDetection()
        {
            RetryToReconnectAfterReceiverDisconnectionCounter = 0;
            if (SerialPortM.ConnectionStatus != AutoConnectStates.DeviceWasFound)
            {
                SerialPortM.ConnectionStatus = AutoConnectStates.DeviceWasFound;
            }
            WriteToLog("ActOnUSBDeviceDetection\n");
            ReceiverDetectionTime = DateTime.Now;
            if (SendConnectivityAlarmEMail != null)
            {
                SendConnectivityAlarmEMail(USBConnectedDeviceInfo);
            }
            if (SendConnectivityAlarmSMS != null)
            {
                SendConnectivityAlarmSMS(USBConnectedDeviceInfo);
            }
            if (_DeviceIsConnectedEvent != null)
            {
                _DeviceIsConnectedEvent(this, new DataNetDeviceEventArgs(USBConnectedDeviceInfo));
            }
        }

        /// <summary>
        /// Tears down the receiver link. It logs the loss, sets the status to DeviceWasNotFound,
        /// clears the detection time and marks every device this coordinator owns as offline,
        /// receiver included. It calls the alarm callbacks unless the receiver's type is
        /// ZigBeeCoordinator, and raises the disconnected event. Any exception, including one
        /// thrown by a subscriber, is logged and, in debug mode, shown in a message box instead of
        /// being propagated.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        private void ActOnUSBDeviceDisconnection()
        {
            try
            {
                string MyStr = "?";

                if (USBConnectedDeviceInfo!=null)
                {
                    MyStr = USBConnectedDeviceInfo.GetLogInfoStampStr();
                }

                // The optional debug email uses the same three-flag gate as the offline handler.
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                    if (IxtaVex.Settings.SettingsFile.LabProcessDataFilesSaveEveryMinute && IxtaVex.Settings.SettingsFile.LabProcessDisconnectionEmails)
                        SettingsFile.BaseSettings.EmailSettings.SendEmail("developer@mail.example", "ActOnUSBDeviceDisconnection " + MyStr, MyStr);
                IxtaVex.Settings.SettingsFile.WriteToDisconnectionsLog("- Coordinator ActOnUSBDeviceDisconnection " + MyStr);
                WriteToLog("ActOnUSBDeviceDisconnection\n");

                SerialPortM.ConnectionStatus = AutoConnectStates.DeviceWasNotFound;
                ReceiverDetectionTime = DateTime.MinValue;
                // Passing true includes the receiver itself, so it is reported offline along with
                // its children.
                TurnAllDevicesOff(true);

                if (USBConnectedDeviceInfo != null)
                {
                    if (USBConnectedDeviceInfo.DeviceType != DeviceTypeEnum.ZigBeeCoordinator)
                    {
                        if (SendConnectivityAlarmEMail != null)
                        {
                            SendConnectivityAlarmEMail(USBConnectedDeviceInfo);
                        }
                        if (SendConnectivityAlarmSMS != null)
                        {
                            SendConnectivityAlarmSMS(USBConnectedDeviceInfo);
                        }
                    }
                }
                if (_DeviceIsDisconnectedEvent != null)
                {
                    _DeviceIsDisconnectedEvent(this, new DataNetDeviceEventArgs(USBConnectedDeviceInfo));
                }
                // The receiver is cleared last, so the offline marking, alarms and events above
                // still see it. Once it is null, USBWasConnected accepts the next USB arrival.
                USBConnectedDeviceInfo = null;
            }
            catch (Exception e)
            {
                WriteToLog("ERROR ActOnUSBDeviceDisconnection\n" + e.Message + "\n");
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                    MessageBox.Show("ERROR ActOnUSBDeviceDisconnection\n" + e.Message, SettingsFile.BaseSettings.ProductName);
            }
        }

        /// <summary>
        /// Does nothing unless debug printing is on. The first call creates this coordinator's log
        /// window, titled with its ID, and later calls reuse that window.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        public void WriteToLog(string str)
        {
            if (SettingsFile.BaseSettings.PrintDEBUGMessages)
            {
                if (myLogFileForm == null)
                {
                    myLogFileForm = new LogFileForm("Coordinator " + CoordinatorID.ToString(), true);
                }
                myLogFileForm.SetInfoText(str);
            }
        }

        /// <summary>
        /// In debug mode a message is forwarded to subscribers only when API log mode is on and the
        /// message is flagged APILog. It is always written to the log window. Outside debug mode
        /// the message is dropped, including for subscribers.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        public void DispalyInfoMessage(object sender, InfoMessageEventArgs e)
        {
            if (SettingsFile.BaseSettings.PrintDEBUGMessages)
            {
                if (SettingsFile.BaseSettings.APILogMode == true && e.APILog == true)
                {
                    if (_InfoMessageEvent != null)
                    {
                        _InfoMessageEvent(sender, e);
                    }
                }
                if (myLogFileForm == null)
                {
                    myLogFileForm = new LogFileForm("Coordinator " + CoordinatorID.ToString(), true);
                }
                myLogFileForm.SetInfoText(e.InfoMessage);
            }
        }

        /// <summary>
        /// Passes the scan result and the searched port name on to subscribers. A subscriber's
        /// exception is logged rather than allowed to reach the serial port manager.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        private void FinishedScanningComPort(bool DataNetDeviceFound, string SearchedPortName)
        {
            try
            {
                if (_FinishedScanningComPortCoordinatorEvent != null)
                {
                    _FinishedScanningComPortCoordinatorEvent(this, DataNetDeviceFound, SearchedPortName);
                }
            }
            catch (Exception e)
            {
                WriteToLog("ERROR FinishedScanningComPort\n" + e.Message + "\n");
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                    MessageBox.Show("ERROR FinishedScanningComPort\n" + e.Message, SettingsFile.BaseSettings.ProductName);
            }
        }

        /// <summary>
        /// Only status changes from this coordinator's own serial port manager are handled. A
        /// status of DeviceWasFound counts as a detection only when a receiver is already recorded.
        /// Any other status, or a found status with no receiver, runs the disconnection routine.
        /// Stage records progress for the error log: 1 after logging, 3 after a detection, 4 and 7
        /// around a disconnection, and 9 at the end.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        private void ConnectionStatusChanged(object sender, EventArgs e)
        {
            int Stage = 0;
            try
            {
                // The cast throws when sender is not a SerialPortManager. The catch below logs
                // that failure with Stage still at 0.
                if ((SerialPortManager)sender == SerialPortM)
                {
                    IxtaVex.Settings.SettingsFile.WriteToDisconnectionsLog("Coordinator ConnectionStatusChanged " + SerialPortM.ConnectionStatus.ToString());
                    Stage = 1;
                    if (USBConnectedDeviceInfo != null && SerialPortM.ConnectionStatus == AutoConnectStates.DeviceWasFound)
                    {
                        ActOnUSBDeviceDetection();
                        Stage = 3;
                    }
                    else
                    {
                        Stage = 4;
                        ActOnUSBDeviceDisconnection();
                        Stage = 7;
                    }
                    Stage = 8;
                }
                Stage = 9;
            }
            catch (Exception ex)
            {
                WriteToLog("ERROR #25842 " + Stage.ToString() + "\n" + ex.Message + "\n");
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                    MessageBox.Show("ERROR #25842 " + Stage.ToString() + "\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
            }
        }

        /// <summary>
        /// Walks the shared device list and acts only on devices whose MyCoordinator is this
        /// instance. A true argument includes the receiver, and false skips it. The second clause
        /// of the condition reduces to the device not being the receiver.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        public void TurnAllDevicesOff(bool TurnOffUSBConnectedDeviceToo)
        {
            foreach (DataNetDevice myDataNetDeviceInfo in DataNetAPISettings.DataNetDeviceInfoList)
            {
                if (myDataNetDeviceInfo.MyCoordinator == this)
                {
                    if (TurnOffUSBConnectedDeviceToo || (!TurnOffUSBConnectedDeviceToo && myDataNetDeviceInfo != USBConnectedDeviceInfo))
                    {
                        if (myDataNetDeviceInfo.DeviceIconBox != null)
                        {
                            // The device's icon queue progress is reset to 0 whether or not the
                            // device is already offline.
                            myDataNetDeviceInfo.DeviceIconBox.QueueProgress = 0;
                        }
                        // Only devices still online are reported, so repeated calls do not report
                        // the same device offline twice.
                        if (!myDataNetDeviceInfo.Offline)
                        {
                            DataNetDeviceIsOffline(myDataNetDeviceInfo);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
