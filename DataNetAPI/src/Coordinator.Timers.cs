/*
 * Handles a device going offline, puts commands on the shared command queue, walks repeaters to
 * find their children, polls devices that have gone quiet, raises connectivity alarms and sends
 * the next queued command over the serial port. NetworkDiscoveryTimerProcess,
 * CheckConnectionTimerProcess and SendCommandsTimerProcess each run behind their own guard:
 * NetworkDiscoveryLock, CheckConnectionLock and the InSendCommandsTimer flag. Each of the three
 * catches any exception and logs it with a progress marker, and shows a message box only when
 * PrintDEBUGMessages is set. The discovery and polling timers only enqueue commands through
 * AddCommandToQueue; SendCommandsTimerProcess later pulls them through GetNextCommandInfo and
 * dispatches on the opcode. Offline handling first passes through CheckForSouthAfricaSyndrome,
 * which can reset a data logger's parent repeater and hold back the offline report for that call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using IxtaVex.Devices;

namespace DataNetAPI
{
    public partial class Coordinator
    {
        #region Events itself

        /// <summary>
        /// Marks a device as offline and tells listeners, unless CheckForSouthAfricaSyndrome holds
        /// the report back. The log line, the Offline flag, the alarm reset and the state change
        /// happen only on the first report for a device that is still online. The
        /// _DeviceOfflineEvent and UpdateNetworkAlarmStatus run on every report that gets through
        /// the check, even for a device already offline. Any exception is caught and logged, so
        /// callers never see it.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public void DataNetDeviceIsOffline(DataNetDevice DataNetDeviceInfo)
        {
            // i is a progress marker; its last value goes into the error text so a logged failure
            // shows how far the method got.
            int i = 0;
            // A false result means the parent repeater was just reset, and nothing is marked or
            // raised for this report.
            if (CheckForSouthAfricaSyndrome(DataNetDeviceInfo))
            {
                try
                {
                    i = 1;
                    // The guard keeps the log entry and the alarm reset from repeating when the
                    // same device is reported offline again.
                    if (!DataNetDeviceInfo.Offline)
                    {
                        i = 2;
                        WriteToLog("OFFLINE!!! MyCoordinator_DeviceOfflineEvent - 0x" + DataNetDeviceInfo.NetworkID.ToString("X4") + " - " + DataNetDeviceInfo.LastCommunicationTime.ToString(SettingsFile.BaseSettings.DateTimeFormat) + "\n");
                        i = 3;
                        DataNetDeviceInfo.Offline = true;
                        i = 4;
                        DataNetDeviceInfo.ResetAlarmStatus();
                        i = 5;
                        // A device that is in DeviceNotResponding keeps that state; any other
                        // state is put back to Normal along with the cleared alarm status.
                        if (DataNetDeviceInfo.DeviceState != IxtaVex.Devices.DeviceStateEnum.DeviceNotResponding)
                        {
                            DataNetDeviceInfo.DeviceState = IxtaVex.Devices.DeviceStateEnum.Normal;
                        }
                        i = 6;
                    }
                    i = 7;
                    if (_DeviceOfflineEvent != null)
                    {
                        // Raised with the device as both sender and event data; skipped when no
                        // handler is attached.
                        _DeviceOfflineEvent(DataNetDeviceInfo, new DataNetDeviceEventArgs(DataNetDeviceInfo));
                    }
                    i = 8;
                    // Runs after the event so the network-wide alarm status reflects this device's
                    // cleared alarms.
                    UpdateNetworkAlarmStatus();
                    i = 9;
                }
                catch (Exception ex)
                {
                    WriteToLog("ERROR " + i.ToString() + "DataNetDeviceIsOffline\n" + ex.Message + "\n" + ex.StackTrace);
                    if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                    {
                        MessageBox.Show("ERROR " + i.ToString() + "DataNetDeviceIsOffline\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                    }
                }
            }
        }

        /// <summary>
        /// Decides whether an offline report may go ahead. The check only applies to a data logger
        /// whose parent is a repeater. If that repeater's reset is not yet completed, the repeater
        /// is reset with Reset(false) and false is returned, so this report is dropped. If
        /// ResetCompleted is already true, the repeater has had its reset and the logger is still
        /// offline. The method then logs this, clears ResetCompleted so the next report can start a
        /// new reset, and returns true. Any other device, including a logger with no parent or a
        /// non-repeater parent, returns true at once.
        /// </summary>
        private bool CheckForSouthAfricaSyndrome(DataNetDevice device)
        {
            if (device.IsDataLogger)
            {
                if (device.ParentDataNetDeviceInfo != null)
                {
                    if (device.ParentDataNetDeviceInfo.IsRepeater)
                    {
                        if (!device.ParentDataNetDeviceInfo.ResetCompleted)
                        {
                            device.ParentDataNetDeviceInfo.Reset(false);
                            WriteToLog("SOUTH AFRICA SYNDROME: Device #" + device.SerialNumber + " repeater " + device.ParentDataNetDeviceInfo.SerialNumber + "was reset.");
                            return false;
                        }
                        else
                        {
                            WriteToLog("SOUTH AFRICA SYNDROME: Device #" + device.SerialNumber + " is offline after repeater reset.");
                            // Clearing the flag re-arms the cycle: the next offline report for a
                            // logger under this repeater resets it again.
                            device.ParentDataNetDeviceInfo.ResetCompleted = false;
                        }
                    }
                }
            }

            return true;
        }

        #endregion

        #region Functions to sent events

        /// <summary>
        /// Forwards a command to MyDeviceCommandQueueEntitiesList. HighPriority is passed through
        /// unchanged, and a null command is ignored without error.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public void AddCommandToQueue(DataNetAPI.CommandParameters CommandP, bool HighPriority)
        {
            if (CommandP != null)
            {
                MyDeviceCommandQueueEntitiesList.AddCommandToQueue(CommandP, HighPriority);
            }
        }

        /// <summary>
        /// Normal-priority form of AddCommandToQueue; the discovery and polling timers use this
        /// form or pass false explicitly.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public void AddCommandToQueue(DataNetAPI.CommandParameters CommandP)
        {
            this.AddCommandToQueue(CommandP, false);
        }

        #endregion

        #region Auxiliary timers functions

        /// <summary>
        /// Discovery timer callback: works through DiscoveredRepeatersList one repeater at a time.
        /// It queues an AskChildrenForDeviceFound command for the repeater and then waits for its
        /// children before moving on. Moving on happens when DiscoveredChildrenNetworkIDList is
        /// empty or DiscoveryWaitUntilTime has passed. Example: with a ChildrenSearchTimeOut of 30
        /// s, a repeater taken at time t blocks the next one until t+30 s, unless the child list
        /// empties first. stateInfo is not used.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public void NetworkDiscoveryTimerProcess(Object stateInfo)
        {
            int i, j;
            DataNetDevice mydeviceinfo;

            // Serialises ticks so two callbacks never change the repeater and child lists at the
            // same time.
            lock (NetworkDiscoveryLock)
            {
                i = 0;
                try
                {
                    // Nothing runs until StartDevicesDiscovery has passed; the early return still
                    // releases the lock.
                    if (DateTime.Now < StartDevicesDiscovery)
                    {
                        return;
                    }

                    i = 1;
                    // Clear this list every few seconds
                    i = 2;
                    // The purge runs only on ticks whose wall-clock second is a multiple of 5, so
                    // expired entries can stay in the list for several seconds.
                    if (DiscoveredChildrenNetworkIDList.Count > 0)
                    {
                        // Check every 5 seconds
                        if (DateTime.Now.Second % 5 == 0)
                        {
                            i = 3;
                            // Walks backwards so RemoveAt does not shift the entries not yet
                            // checked.
                            for (j = DiscoveredChildrenNetworkIDList.Count - 1; j >= 0; j--)
                            {
                                if (DiscoveredChildrenNetworkIDList[j].SearchTimeOut < DateTime.Now)
                                {
                                    DiscoveredChildrenNetworkIDList.RemoveAt(j);
                                }
                            }
                            i = 4;
                        }
                    }

                    // There are remote devices to search for...
                    if (DiscoveredRepeatersList.Count > 0 || CurrentRefreshRepeater != null)
                    {
                        i = 5;

                        // There are not found network ids pending or the timeout is over
                        if (DiscoveredChildrenNetworkIDList.Count < 1 || DateTime.Now > DiscoveryWaitUntilTime)
                        {
                            // Cleanup current repeater (if any)
                            i = 6;
                            if (CurrentRefreshRepeater != null)
                            {
                                // Resets the finished repeater's found count and progress, and
                                // redraws its icon so the progress display is cleared.
                                if (CurrentRefreshRepeater.DeviceIconBox != null)
                                {
                                    i = 7;
                                    i = 71;
                                    CurrentRefreshRepeater.NumberOfChildrenThatWereFound = 0;
	                                CurrentRefreshRepeater.DeviceIconBox.RefreshChildrenConnectionsProgress = 0;
                                    i = 72;
	                                CurrentRefreshRepeater.DeviceIconBox.IconImageMustBeUpdated = true;
                                    i = 73;
	                                CurrentRefreshRepeater.DeviceIconBox.UpdateImage();
                                    i = 8;
                                }
                            }

                            i = 9;
                            // Skip repeaters that were asked too recently
                            while (DiscoveredRepeatersList.Count > 0 && DiscoveredRepeatersList[0].LastTimeAskedChildrenForDeviceFound + DeviceCommandQueueEntitiesList.MinimumTimeBetweenRefreshes > DateTime.Now)
                            {
                                DiscoveredRepeatersList.RemoveAt(0);
                            }

                            i = 10;
                            // With nothing left to ask, the current repeater is cleared. The next
                            // tick then finds both the list empty and the current repeater null.
                            if (DiscoveredRepeatersList.Count < 1)
                            {
                                i = 11;
                            	CurrentRefreshRepeater = null;
                                return;
                            }

                            // Take next device from repeaters list
                            i = 12;
                            CurrentRefreshRepeater = DiscoveredRepeatersList[0];

                            // Refresh device found
                            i = 13;
                            // Queued at normal priority; the command is sent later by
                            // SendCommandsTimerProcess, not here.
                            this.AddCommandToQueue(CreateAskChildrenForDeviceFoundCommand(CurrentRefreshRepeater));
                            i = 133;
                            // Stamped at once so the skip loop above keeps this repeater out until
                            // MinimumTimeBetweenRefreshes has passed.
                            CurrentRefreshRepeater.LastTimeAskedChildrenForDeviceFound = DateTime.Now;

                            i = 14;
                            // Add children network ids to list 
                            foreach (UInt16 mydeviceid in CurrentRefreshRepeater.ChildrenNetworkIDList)
                            {
                                DiscoveredChildrenNetworkIDList.Add(new DiscoveredChildInformation(mydeviceid, DateTime.Now + ChildrenSearchTimeOut));
                                mydeviceinfo = SettingsFile.DataNetAPISettings.DataNetDeviceInfoList.FindDevice(mydeviceid);
                                if (mydeviceinfo != null)
                                {
                                    mydeviceinfo.WaitForDeviceFoundMessage = true;
                                }
                            }
                            i = 15;

                            i = 16;
                            if (CurrentRefreshRepeater.DeviceIconBox != null)
                            {
                                i = 17;
                                CurrentRefreshRepeater.DeviceIconBox.RefreshChildrenConnectionsProgress = 0;
                                i = 18;
                                CurrentRefreshRepeater.DeviceIconBox.UpdateIcon();
                                i = 19;
                            }

                            // Remove device from list
                            i = 20;
                            // Removed only after the command is queued and the children are
                            // registered; the repeater stays in CurrentRefreshRepeater while its
                            // children are awaited.
                            DiscoveredRepeatersList.RemoveAt(0);

                            // Register time we are waiting until (before going for another device)
                            i = 21;
                            // Sets the same deadline as the child entries, so the purge and this
                            // timeout end the wait together.
                            DiscoveryWaitUntilTime = DateTime.Now + ChildrenSearchTimeOut;
                            i = 22;
                        }
                    }
                    else
                    {
                        if (CurrentRefreshRepeater != null)
                        {
                            i = 23;
                            CurrentRefreshRepeater.NumberOfChildrenThatWereFound = 0;
                            CurrentRefreshRepeater.DeviceIconBox.RefreshChildrenConnectionsProgress = 0;
                            CurrentRefreshRepeater.DeviceIconBox.IconImageMustBeUpdated = true;
                            CurrentRefreshRepeater.DeviceIconBox.UpdateIcon();
                            CurrentRefreshRepeater = null;
                            i = 24;
                        }
                    }
                    i = 25;
                }
                catch (Exception ex)
                {
                    // The error goes to both the GenericDevice log and this coordinator's log;
                    // only the second includes the progress marker.
                    GenericDevice.WriteToLog("ERROR DataNetAPI.Coordinator NetworkDiscoveryTimerProcess - " + ex.Message);
                    WriteToLog("ERROR " + i.ToString() + " NetworkDiscoveryTimerProcess\n" + ex.Message + "\n");
                    if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                    {
                        MessageBox.Show("ERROR " + i.ToString() + " NetworkDiscoveryTimerProcess\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                    }
                }
            }
        }

        /// <summary>
        /// Connection timer callback: queues status, keep-alive and route-refresh commands for
        /// devices that have gone quiet, and raises email/SMS alarms for receivers and devices that
        /// stay offline. It returns at once when a USB receiver is attached that is neither a
        /// ZigBee coordinator nor GSM-capable. Polling only happens while SerialPortM reports
        /// DeviceWasFound, and covers only devices whose MyCoordinator is this instance.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public void CheckConnectionTimerProcess(Object stateInfo)
        {
            TimeSpan it;
            DataNetDevice mydeviceinfo;
            bool CheckOfflineTimes = false;
            DateTime SmallSampleCheck, LongSampleCheck;
            DateTime PendingSampleCheck;
            List<DataNetDevice> DevicesList;
            TimeSpan mytimespan;

            lock (CheckConnectionLock)
            {
                try
                {
                    // With no USB receiver attached the method goes on, so the receiver alarm
                    // below can still fire.
                    if (USBConnectedDeviceInfo != null)
                    {
                        if (USBConnectedDeviceInfo.DeviceType != DataNetAPI.DeviceTypeEnum.ZigBeeCoordinator && USBConnectedDeviceInfo.GSMSupported == false)
                        {
                            return;
                        }
                    }

                    // Device alarms are held back during the first minute after
                    // ReceiverDetectionTime.
                    CheckOfflineTimes = (DateTime.Now > ReceiverDetectionTime + OneMinute);
                    if (USBConnectedDeviceInfo != null)
                    {
                        if (USBConnectedDeviceInfo.DeviceType == DataNetAPI.DeviceTypeEnum.ZigBeeCoordinator)
                        {
                            // A route-table refresh is queued once RefreshRouteTablesInterval has
                            // passed since TimeOfRouteTablesRefresh; this applies only to a ZigBee
                            // coordinator.
                            if (MyDeviceCommandQueueEntitiesList.TimeOfRouteTablesRefresh + RefreshRouteTablesInterval < DateTime.Now)
                            {
                                WriteToLog("CheckConnectionTimerProcess - CreateRefreshNetworkRoutingTablesCommand\n");
                                this.AddCommandToQueue(CreateRefreshNetworkRoutingTablesCommand(), false);
                            }
                        }
                    }

                    if (LastUSBConnectedDeviceInfo != null)
                    {
                        if (LastUSBConnectedDeviceInfo.Offline)
                        {
                            // DateTime.MinValue marks an alarm already sent, or no offline start
                            // recorded. Resetting OfflineTime to MinValue once the delay passes
                            // makes each offline spell raise one alarm.
                            if (LastUSBConnectedDeviceInfo.OfflineTime != DateTime.MinValue)
                            {
                                it = DateTime.Now - LastUSBConnectedDeviceInfo.OfflineTime;
                                if (it.TotalMinutes >= SettingsFile.DataNetAPISettings.OfflineReceiverAlarmDelayInMinutes)
                                {
                                    LastUSBConnectedDeviceInfo.OfflineTime = DateTime.MinValue;
                                    if (SendConnectivityAlarmEMail != null)
                                    {
                                        SendConnectivityAlarmEMail(LastUSBConnectedDeviceInfo);
                                    }
                                    if (SendConnectivityAlarmSMS != null)
                                    {
                                        SendConnectivityAlarmSMS(LastUSBConnectedDeviceInfo);
                                    }
                                }
                            }
                        }
                    }

                    // The allowed silence grows with the number of devices: under 400 gives 10 min
                    // 10 s, 400 to 749 gives 15 min 15 s, and 750 or more gives 20 min 20 s.
                    // Example: 500 devices means a device last heard more than 15 min 15 s ago
                    // counts as silent.
                    if (SettingsFile.DataNetAPISettings.DataNetDeviceInfoList.Count < 400)
                    {
                        SmallSampleCheck = DateTime.Now - new TimeSpan(0, 10, 10);
                    }
                    else if (SettingsFile.DataNetAPISettings.DataNetDeviceInfoList.Count < 750)
                    {
                        SmallSampleCheck = DateTime.Now - new TimeSpan(0, 15, 15);
                    }
                    else
                    {
                        SmallSampleCheck = DateTime.Now - new TimeSpan(0, 20, 20);
                    }
                    
                    // GSM devices get a keep-alive after 3 minutes without communication.
                    LongSampleCheck = DateTime.Now - new TimeSpan(0, 3, 0);

                    // Connected to USB receiver
                    if (SerialPortM.ConnectionStatus == DataNetAPI.AutoConnectStates.DeviceWasFound)
                    {
                        // The loop runs over a copy of the list, so changes to
                        // DataNetDeviceInfoList during the loop do not break the foreach.
                        DevicesList = new List<DataNetDevice>(SettingsFile.DataNetAPISettings.DataNetDeviceInfoList);
                        foreach (DataNetDevice myDataNetDeviceInfo in DevicesList)
                        {
                            if (myDataNetDeviceInfo.MyCoordinator == this)
                            {
                                if (!myDataNetDeviceInfo.Offline)
                                {
                                    // GSM device: Send keep alive message
                                    if (myDataNetDeviceInfo.GSMSupported)
                                    {
                                        if (myDataNetDeviceInfo.LastCommunicationTime < LongSampleCheck)
                                        {
                                            this.AddCommandToQueue(CreateKeepGSMConnectionAliveCommand(myDataNetDeviceInfo), false);
                                        }
                                    }
                                    else
                                    {
                                        // Not a USB receiver
                                        if (myDataNetDeviceInfo != USBConnectedDeviceInfo)
                                        {
                                            if (!myDataNetDeviceInfo.IsRepeater)
                                            {
                                                if (myDataNetDeviceInfo.ReceivedStatus)
                                                {
                                                    if (myDataNetDeviceInfo.StatusRun)
                                                    {
                                                        // Expected arrival is one transmission interval plus
                                                        // 10 s after LastOnlineArrivalTime. Example: 60 s
                                                        // between samples and 5 samples per transmission
                                                        // gives 60*5+10 = 310 s. The TimeSpan seconds
                                                        // argument may go above 59.
                                                        mytimespan = new TimeSpan(0, 0, 0, myDataNetDeviceInfo.TimeBetweenSamples * myDataNetDeviceInfo.NumberOfSamplesBetweenTransmissions + 10);
                                                        PendingSampleCheck = myDataNetDeviceInfo.LastOnlineArrivalTime + mytimespan;
                                                        if (DateTime.Now > PendingSampleCheck || myDataNetDeviceInfo.LastCommunicationTime < SmallSampleCheck)
                                                        {
                                                            // && binds tighter than ||, so a request is queued
                                                            // when there is no command queue, when no download
                                                            // is scheduled, or when the device has been silent
                                                            // past SmallSampleCheck. A scheduled download
                                                            // therefore holds back only the late-sample request.
                                                            if (myDataNetDeviceInfo.CommandQueue == null || ( myDataNetDeviceInfo.CommandQueue != null && !myDataNetDeviceInfo.CommandQueue.DownloadIsScheduled() || myDataNetDeviceInfo.LastCommunicationTime < SmallSampleCheck))
                                                            {
                                                                this.AddCommandToQueue(CreateDataLoggerStatusRequestCommand(myDataNetDeviceInfo, true), false);
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (myDataNetDeviceInfo.LastCommunicationTime < SmallSampleCheck)
                                                        {
                                                            this.AddCommandToQueue(CreateDataLoggerStatusRequestCommand(myDataNetDeviceInfo, true), false);
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    if (myDataNetDeviceInfo.LastCommunicationTime < SmallSampleCheck)
                                                    {
                                                        this.AddCommandToQueue(CreateDataLoggerStatusRequestCommand(myDataNetDeviceInfo, true), false);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Repeaters are polled on the silence limit alone.
                                                if (myDataNetDeviceInfo.LastCommunicationTime < SmallSampleCheck)
                                                {
                                                    this.AddCommandToQueue(CreateDataLoggerStatusRequestCommand(myDataNetDeviceInfo, true), false);
                                                }
                                            }
                                        }
                                    }
                                }

                                // Runs for every device of this coordinator on each pass, online
                                // or not.
                                myDataNetDeviceInfo.UpdateIconState();

                                // Process internal check connection message process
                                if (CheckOfflineTimes)
                                {
                                    if (myDataNetDeviceInfo.Offline)
                                    {
                                        if (myDataNetDeviceInfo.OfflineTime != DateTime.MinValue)
                                        {
                                            it = DateTime.Now - myDataNetDeviceInfo.OfflineTime;
                                            // Same one-alarm-per-spell pattern as the receiver,
                                            // but timed by ReceptionAlarmDelayInMinutes.
                                            if (it.TotalMinutes >= SettingsFile.DataNetAPISettings.ReceptionAlarmDelayInMinutes)
                                            {
                                                myDataNetDeviceInfo.OfflineTime = DateTime.MinValue;
                                                if (SendConnectivityAlarmEMail != null)
                                                {
                                                    SendConnectivityAlarmEMail(myDataNetDeviceInfo);
                                                }
                                                if (SendConnectivityAlarmSMS != null)
                                                {
                                                    SendConnectivityAlarmSMS(myDataNetDeviceInfo);
                                                }
                                            }
                                        }
                                    }
                                }
                                // End of process internal check connection message process
                            }
                        } // End foreach
                    } // End connected to USB receiver
                }
                catch (Exception ex)
                {
                    GenericDevice.WriteToLog("ERROR DataNetAPI.Coordinator CheckConnectionTimerProcess - " + ex.Message);
                    WriteToLog("ERROR CheckConnectionTimerProcess\n" + ex.Message + "\n");
                    if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                    {
                        MessageBox.Show("ERROR CheckConnectionTimerProcess\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                    }
                }
            }
        }

        /// <summary>
        /// Matches the timer callback signature and discards stateInfo.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        private void SendCommandsTimerEventProcessor(Object stateInfo)
        {
            SendCommandsTimerProcess();
        }

        /// <summary>
        /// Takes the next command from the queue and sends it with the sender that matches its
        /// opcode; one command at most per call. It returns without sending in several cases: a
        /// previous run is still marked active, the port is closed, the receiver is known not to be
        /// found, the queue is idle or waiting for a reply, or there is no current command. The
        /// finally block clears InSendCommandsTimer on every path, including the closed-port
        /// return.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public void SendCommandsTimerProcess()
        {
            int i = 0;
            // InSendCommandsTimer is a plain flag checked and then set; it is not a lock.
            if (InSendCommandsTimer)
            {
                return;
            }
            try
            {
                InSendCommandsTimer = true;

                i = 1;
                // If serial port is not open, retry next time
                i = 2;
                if (!SerialPortM.IsPortOpen())
                {
                    return;
                }

                // If we know we are not connected to the proper USB Receiver, just exit the process
                i = 3;
                // DeviceWasNotFound stops sending; any other connection status lets the queue run.
                if (SerialPortM.ConnectionStatus == AutoConnectStates.DeviceWasNotFound)
                {
                    i = 4;
                    InSendCommandsTimer = false;
                    return;
                }

                i = 5;
                // Get next command to execute
                GetNextCommandInfo();

                i = 6;
                // The queue is inactive
                if (QueueListState == CommandQueueListStateEnum.NoMoreCommands)
                {
                    i = 7;
                    InSendCommandsTimer = false;
                    return;
                }
                // Still waiting for answers
                else if (QueueListState == CommandQueueListStateEnum.WaitingForACK |
                    QueueListState == CommandQueueListStateEnum.WaitingForReceivedMessage |
                    QueueListState == CommandQueueListStateEnum.WaitingForFullAnswer)
                {
                    i = 8;
                    WriteToLog(". " + QueueListState.ToString() + "\n");
                    InSendCommandsTimer = false;
                    return;
                }

                // No commands pending
                i = 9;
                if (CurrentCommand == null)
                {
                    i = 10;
                    InSendCommandsTimer = false;
                    return;
                }

                i = 11;
                // Logs the device stamp and opcode before sending;
                // CurrentCommand.DataNetDeviceInfo must be non-null here.
                WriteToLog(CurrentCommand.DataNetDeviceInfo.GetLogInfoStampStr() + " --- " + CurrentCommand.CommandOpCode.ToString() + "\n");

                i = 12;
                // Execute command from queue
                switch (CurrentCommand.CommandOpCode)
                {
                    case OpCodeEnum.PCHelloMSG:
                        {
                            i = 13;
                            SendPCHelloMSGCommand();
                            break;
                        }
                    case OpCodeEnum.SetupZigBeeDataLogger:
                        {
                            i = 14;
                            SendDataLoggerSetupCommand(CurrentCommand);
                            break;
                        }
                    case OpCodeEnum.SetupZigBeeDataLoggerSensor:
                        {
                            i = 15;
                            SendSensorSetupCommand(CurrentCommand);
                            break;
                        }
                    case OpCodeEnum.MiniDataNetExternalSensorSensorSetup:
                        {
                            i = 155;
                            SendSensorSetupCommand(CurrentCommand);
                            break;
                        }

                    case OpCodeEnum.RequestZigBeeStatus:
                        {
                            i = 16;
                            SendDataLoggerStatusRequestCommand(CurrentCommand);
                            break;
                        }
                    case OpCodeEnum.RequestZigBeeSensorStatus:
                        {
                            i = 17;
                            SendSensorStatusRequestCommand(CurrentCommand);
                            break;
                        }
                    case OpCodeEnum.RequestCalibrationData:
                        {
                            i = 18;
                            SendCalibrationDataRequestCommand(CurrentCommand);
                            break;
                        }
                    case OpCodeEnum.SetCalibrationData1:
                        {
                            i = 19;
                            SendCalibrationData1SetupCommand(CurrentCommand);
                            break;
                        }
                    case OpCodeEnum.SetCalibrationData2:
                        {
                            i = 20;
                            SendCalibrationData2SetupCommand(CurrentCommand);
                            break;
                        }
                    case OpCodeEnum.SetMiniDataNetCalibration:
                        {
                            i = 19;
                            SendMiniDataNetCalibrationSetupCommand(CurrentCommand);
                            break;
                        }
                    case OpCodeEnum.RequestZigBeeBeep:
                        {
                            i = 21;
                            SendZigBeeBeepCommand(CurrentCommand);
                            break;
                        }
                    case OpCodeEnum.DownloadAll:
                        {
                            i = 22;
                            SendDownloadAllDataCommand(CurrentCommand);
                            break;
                        }
                    case OpCodeEnum.DownloadUnsentData:
                        {
                            i = 23;
                            SendDownloadUnsentDataCommand(CurrentCommand);
                            break;
                        }
                    case OpCodeEnum.CancelDownload:
                        {
                            i = 22;
                            SendCancelDownloadCommand(CurrentCommand);
                            break;
                        }
                    case OpCodeEnum.SetSerialNumber:
                        {
                            i = 24;
                            SendSetSerialNumberCommand(CurrentCommand);
                            break;
                        }
                    case OpCodeEnum.PCResetAlarm:
                        {
                            i = 25;
                            SendResetAlarmCommand(CurrentCommand);
                            break;
                        }
                    case OpCodeEnum.StopLogger:
                        {
                            i = 26;
                            SendStopLoggerCommand(CurrentCommand);
                            break;
                        }
                    case OpCodeEnum.RunLogger:
                        {
                            i = 27;
                            SendDataLoggerSetupCommand(CurrentCommand);
                            break;
                        }
                    case OpCodeEnum.SaveCalibrationDataAsFactoryDefault:
                        {
                            i = 28;
                            SendSaveCalibrationDataAsFactoryDefaultCommand(CurrentCommand);
                            break;
                        }
                    case OpCodeEnum.RestoreFactoryDefaultCalibrationData:
                        {
                            i = 29;
                            SendRestoreFactoryDefaultCalibrationDataCommand(CurrentCommand);
                            break;
                        }
                    case OpCodeEnum.FileUploadPacket:
                        {
                            i = 30;
                            SendFileUploadPacketCommand(CurrentCommand);
                            break;
                        }
                    case OpCodeEnum.StartBootloadProcess:
                        {
                            i = 31;
                            SendStartBootloadProcessCommand(CurrentCommand);
                            break;
                        }
                    case OpCodeEnum.DirectFileUploadPacket:
                        {
                            i = 32;
                            SendDirectFileUploadPacketCommand(CurrentCommand);
                            break;
                        }
                    case OpCodeEnum.DirectStartBootloadProcess:
                        {
                            i = 33;
                            SendDirectStartBootloadProcessCommand(CurrentCommand);
                            break;
                        }
                    case OpCodeEnum.LockUnlockNetwork:
                        {
                            i = 34;
                            SendLockUnlockNetworkCommand(CurrentCommand);
                            break;
                        }
                    case OpCodeEnum.RequestLeaveNetwork:
                        {
                            i = 35;
                            SendRequestLeaveNetworkCommand(CurrentCommand);
                            break;
                        }
                    case OpCodeEnum.FormNewNetwork:
                        {
                            i = 36;
                            SendFormNewNetworkCommand(CurrentCommand);
                            break;
                        }
                    case OpCodeEnum.RefreshNetworkRoutingTables:
                        {
                            i = 37;
                            SendRefreshNetworkRoutingTablesCommand(CurrentCommand);
                            break;
                        }
                    case OpCodeEnum.SetCoordinatorSerialNumber:
                        {
                            i = 38;
                            SendSetCoordinatorSerialNumberCommand(CurrentCommand);
                            break;
                        }
                    case OpCodeEnum.MiniDataNetStartSignalTest:
                        {
                            i = 40;
                            SendMiniDataNetStartSignalTestCommand(CurrentCommand);
                            break;
                        }
                    case OpCodeEnum.MiniDataNetTemperatureSensorSetup:
                        {
                            i = 42;
                            SendDataLoggerSetupCommand(CurrentCommand);
                            break;
                        }
                    case OpCodeEnum.MiniDataNetExternalSensorLoggerSetup:
                        {
                            i = 42;
                            SendDataLoggerSetupCommand(CurrentCommand);
                            break;
                        }
                    case OpCodeEnum.StartStackBootloadProcess:
                        {
                            i = 43;
                            SendStartStackBootloadProcessCommand(CurrentCommand);
                            break;
                        }
                    case OpCodeEnum.DirectStartStackBootloadProcess:
                        {
                            i = 44;
                            SendDirectStartStackBootloadProcessCommand(CurrentCommand);
                            break;
                        }
                    case OpCodeEnum.EnableDisableLoggerRouterMode:
                        {
                            i = 45;
                            SendEnableDisableLoggerRouterModeCommand(CurrentCommand);
                            break;
                        }
                    case OpCodeEnum.ExternalAlarmStatus:
                        {
                            i = 46;
                            SendExternalAlarmStatusCommand(CurrentCommand);
                            break;
                        }
                    case OpCodeEnum.AskChildrenForDeviceFound:
                        {
                            i = 47;
                            SendAskChildrenForDeviceFoundCommand(CurrentCommand);
                            break;
                        }
                    case OpCodeEnum.AskRepeaterForChildrenTable:
                        {
                            i = 48;
                            SendAskRepeaterForChildrenTableCommand(CurrentCommand);
                            break;
                        }
                    case OpCodeEnum.ResetDevice:
                        {
                            i = 49;
                            SendBasicCommandByteList(CurrentCommand);
                            break;
                        }
                    case OpCodeEnum.TurnOffDevice:
                        {
                            i = 50;
                            SendBasicCommandByteList(CurrentCommand);
                            break;
                        }
                    case OpCodeEnum.ChangeDeviceType:
                        {
                            i = 45;
                            SendChangeDeviceTypeCommand(CurrentCommand);
                            break;
                        }
                    case OpCodeEnum.SetDNSAddressPort:
                        {
                            i = 46;
                            SendSetDNSAddressPortCommand(CurrentCommand);
                            break;
                        }
                    case OpCodeEnum.KeepGSMConnectionAlive:
                        {
                            i = 47;
                            SendKeepGSMConnectionAliveCommand(CurrentCommand);
                            break;
                        }
                    case OpCodeEnum.SetGSMContactInformation:
                        {
                            i = 48;
                            SendSetGSMContactInformationCommand(CurrentCommand);
                            break;
                        }
                    case OpCodeEnum.RequestGSMContactInformation:
                        {
                            i = 49;
                            SendRequestGSMContactInformationCommand(CurrentCommand);
                            break;
                        }
                    case OpCodeEnum.RequestDNSAddressPort:
                        {
                            i = 50;
                            SendRequestDNSAddressPortCommand(CurrentCommand);
                            break;
                        }
                    case OpCodeEnum.MiniDataNetTemperatureHumiditySensorSetup:
                        {
                            i = 39;
                            SendDataLoggerSetupCommand(CurrentCommand);
                            break;
                        }
                    case OpCodeEnum.SendErrorDebugMessageFF:
                        {
                            i = 388;
                            SendDebugCommand(CurrentCommand);
                            break;
                        }
                    case OpCodeEnum.RequestRepeaterTransmissionLevelTest:
                        {
                            i = 51;
                            SendRequestRepeaterTransmissionLevelTestCommand(CurrentCommand);
                            break;
                        }
                    case OpCodeEnum.ExtraDeveloppingActions:
                        {
                        	i = 51;
                            SendExtraDeveloppingActionsCommand(CurrentCommand);
                            break;
                        }
                    // An opcode with no case is not sent, and the method ends without error.
                    default:
                        break;
                }
                i = 39;
            }
            catch (Exception ex)
            {
                GenericDevice.WriteToLog("ERROR DataNetAPI.Coordinator SendCommandsTimerProcess - " + ex.Message);
                WriteToLog("ERROR SendCommandsTimerProcess (" + i.ToString() + ")\n" + ex.Message + "\n");
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    MessageBox.Show("ERROR SendCommandsTimerProcess (" + i.ToString() + ")\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
            finally
            {
                // Runs after every return and every caught exception, so the next tick can send
                // again.
                InSendCommandsTimer = false;
            }
        }

        #endregion

        #region Functions to discover/add GMS, WiFi and Zigbee devices
        /// <summary>
        /// Looks the device up in the shared DataNetDeviceInfoList by its 64-bit address and
        /// returns whatever FindDevice returns; the search is not limited to devices of this
        /// coordinator.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public DataNetDevice GetZigBeeDevice(UInt64 DeviceAddress)
        {
            return SettingsFile.DataNetAPISettings.DataNetDeviceInfoList.FindDevice(DeviceAddress);
        }

        #endregion
    }
}
