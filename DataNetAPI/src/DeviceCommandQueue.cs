using System;
using System.Collections.Generic;
using System.Windows.Forms;
using IxtaVex;
using IxtaVex.Communication;
using IxtaVex.Devices;
using IxtaVex.Sensors;
using IxtaVex.Settings;
using CFR;



namespace DataNetAPI
{
    /// <summary>
    /// One queue serves one device: the constructor stores the device and sets the device's
    /// CommandQueue to this instance, and DeleteQueue clears that link again. The two attributes
    /// hide the class from editor member lists and property browsers while it stays public for
    /// code.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [System.ComponentModel.Browsable(false)]
    public class DeviceCommandQueue
    {
        /// <summary>
        /// Signatures for the five events below; the offline, updates and progress events carry the
        /// queue's device in DataNetDeviceEventArgs, while the lock-change event carries empty
        /// EventArgs.
        /// </summary>
        public delegate void DeviceOfflineEventHandler(object sender, DataNetDeviceEventArgs e);
        public delegate void DeviceUpdatesEventHandler(object sender, DataNetDeviceEventArgs e);
        public delegate void InfoMessageEventHandler(object sender, InfoMessageEventArgs e);
        public delegate void NetworkLockChangedEventHandler(object sender, EventArgs e);
        public delegate void UpdateQueueProgressEventHandler(object sender, DataNetDeviceEventArgs e);

        /// <summary>
        /// Starts with an empty list, the index on the first slot, a full retry budget and status
        /// QueueIsEmpty; AddCommand switches the status to WaitingToBeSent when the first command
        /// arrives.
        /// </summary>
        public DeviceCommandQueue(DataNetDevice DataNetDeviceInfo)
        {
            this.CommandList = new List<CommandParameters>();
            // QueueIndex is static, so every queue that is built adds one to the same counter;
            // Reset on any queue sets it back to zero for all of them.
            DeviceCommandQueue.QueueIndex += 1;
            this.QueueStatus = CommandQueueStatusEnum.QueueIsEmpty;

            this.DataNetDeviceInfo = DataNetDeviceInfo;
            // Links the device back to this queue, so code that holds only the device can reach
            // its queue; DeleteQueue sets this link to null.
            DataNetDeviceInfo.CommandQueue = this;
            this.Retries = MaxRetries;
            this.CurrentCommandIndex = 0;
            this.CurrentCommand = null;
            this.WaitingForRouteTable = false;
        }
#region EVENT HANDLING
        /// <summary>
        /// Carries diagnostic text; most raises are guarded by
        /// SettingsFile.BaseSettings.PrintDEBUGMessages, but RemoveScheduledFirmwareUpdateCommands
        /// raises it without that check.
        /// </summary>
        public event DeviceCommandQueue.InfoMessageEventHandler InfoMessageEvent;

        /// <summary>
        /// Raised by UpdateProgress on every call that has a device, including the call made when
        /// the queue has just run out of commands.
        /// </summary>
        public event DeviceCommandQueue.UpdateQueueProgressEventHandler UpdateQueueProgressEvent;

        /// <summary>
        /// Raised with the device, not the queue, as sender, and only when the device is not
        /// already marked Offline: after an acknowledged router-mode change and when BootLoadDevice
        /// starts a firmware update.
        /// </summary>
        public event DeviceCommandQueue.DeviceOfflineEventHandler DeviceOfflineEvent;

        /// <summary>
        /// Raised by BootLoadDevice right after it sets the device's UpdateDevice to Graph.
        /// </summary>
        public event DeviceCommandQueue.DeviceUpdatesEventHandler DeviceUpdatesEvent;

        /// <summary>
        /// Raised after a LockUnlockNetwork is sent to a receiver device, once the new lock state
        /// is already stored in its network info, so handlers read the updated value.
        /// </summary>
        public event DeviceCommandQueue.NetworkLockChangedEventHandler NetworkLockChangedEvent;
#endregion
        /// <summary>
        /// Retry budget per command. GiveItOneMoreTry resends while Retries is above zero, so a
        /// command gets five resends after its first attempt: Retries runs 5, 4, 3, 2, 1, 0 over
        /// five timeouts, and the sixth timeout fails it. MoveToNextCommand,
        /// DeviceFoundResetQueueState, DownloadDataPacketWasReceived and the first AddCommand
        /// refill it.
        /// </summary>
        private static readonly byte MaxRetries = 5;
        /// <summary>
        /// Spans added to DateTime.Now to form TimeOutTime. GetNextCommand arms the wait for the
        /// acknowledgement with the GSM span (20 s), the USB span (5 s) or the plain
        /// acknowledgement span (1 s); CommandWasSent rearms it with the USB span or the 15 s
        /// device answer span.
        /// </summary>
        private static readonly TimeSpan MaximumWaitingTimeForUSBCommunication = new TimeSpan(0, 0, 5);
        private static readonly TimeSpan MaximumWaitingTimeForGSMCommunication = new TimeSpan(0, 0, 20);
        private static readonly TimeSpan MaximumWaitingTimeForAck = new TimeSpan(0, 0, 0, 1, 0);
        private static readonly TimeSpan MaximumWaitingTimeForDeviceAnswer = new TimeSpan(0, 0, 15);
        private static readonly TimeSpan MaximumWaitingTimeForRouteTable = new TimeSpan(0, 0, 20);
        public static short QueueIndex = (short)0;
        /// <summary>
        /// The device this queue serves; the command effects in CommandWasReceived write into this
        /// object, and the sensor and logger setup branches write into the device held by the
        /// command itself, which AddCommand requires to be the same one for every command after the
        /// first.
        /// </summary>
        public DataNetDevice DataNetDeviceInfo;
        /// <summary>
        /// All commands, completed and pending alike; finished commands stay in the list, so the
        /// pending part is the slice from CurrentCommandIndex on, and most searches start there
        /// through FindIndex(CurrentCommandIndex, ...).
        /// </summary>
        public List<CommandParameters> CommandList;
        /// <summary>
        /// Cached reference to the pending command, refreshed by MoveToNextCommand and the
        /// status-string methods; UpdateProgress and RemoveScheduledFirmwareUpdateCommands read
        /// this cache rather than the list.
        /// </summary>
        private CommandParameters CurrentCommand;
        /// <summary>
        /// Position of the pending command. Any value at or past CommandList.Count means nothing is
        /// left to send; CancelQueue, ChangeDeviceType, leaving the network, BootLoadDevice and the
        /// bootload acknowledgement set it to Count or beyond to drop the remaining commands.
        /// </summary>
        public int CurrentCommandIndex;
        /// <summary>
        /// Resends left for the pending command, counted down by GiveItOneMoreTry.
        /// </summary>
        private byte Retries;
        /// <summary>
        /// One deadline shared by the acknowledgement, answer and route-table waits;
        /// GetCommandQueueStatus and CheckIfWaitForRouteTable compare it with DateTime.Now.
        /// </summary>
        private DateTime TimeOutTime;
        /// <summary>
        /// State of the pending command, or of the whole queue once it has run out (QueueWasSent)
        /// or given up (QueueFailedToBeSent, NoMoreRetries, AckWasNotReceived).
        /// </summary>
        public CommandQueueStatusEnum QueueStatus;
        /// <summary>
        /// Last percentage computed by UpdateProgress for a non-download command.
        /// </summary>
        public byte QueueProgress;
        /// <summary>
        /// While set, GiveItOneMoreTry spends no retries and does not change the status, and
        /// CheckIfWaitForRouteTable reports the wait until TimeOutTime passes.
        /// </summary>
        public bool WaitingForRouteTable;

        /// <summary>
        /// Ends the queue as failed. An index of short.MaxValue makes every index-at-or-past-Count
        /// guard treat the queue as finished, and MoveToNextCommand and GetCommandQueueStatus keep
        /// QueueFailedToBeSent instead of turning it into QueueWasSent.
        /// </summary>
        public void CancelQueue()
        {
            this.CurrentCommandIndex = (int)short.MaxValue;
            this.WaitingForRouteTable = false;
            if (SettingsFile.BaseSettings.PrintDEBUGMessages)
            {
                this.InfoMessageEvent(this, new InfoMessageEventArgs("CancelQueue - QueueFailedToBeSent\n", false));
            }
            this.QueueStatus = CommandQueueStatusEnum.QueueFailedToBeSent;
        }

        public void SetWaitForRouteTable()
        {
        }

        /// <summary>
        /// Called when the device is seen again: restores the full retry budget and ends any
        /// route-table wait, then reopens a queue that gave up, but only if a pending command still
        /// exists. For example, status NoMoreRetries with index 2 of 4 commands becomes
        /// WaitingToBeSent, so the third command is sent again; with index 4 of 4 the status stays
        /// as it is.
        /// </summary>
        public void DeviceFoundResetQueueState()
        {
            this.Retries = MaxRetries;
            this.WaitingForRouteTable = false;
            // The bounds check also covers a negative index and a list dropped by DeleteQueue.
            if (this.CommandList == null || ((int)this.CurrentCommandIndex) >= this.CommandList.Count || ((int)this.CurrentCommandIndex) < 0)
            {
                return;
            }
            if (this.QueueStatus == CommandQueueStatusEnum.QueueFailedToBeSent || this.QueueStatus == CommandQueueStatusEnum.NoMoreRetries)
            {
                this.QueueStatus = CommandQueueStatusEnum.WaitingToBeSent;
            }
        } 
        /// <summary>
        /// Returns true while a route-table wait is active and its deadline is still ahead. Once
        /// TimeOutTime has passed it marks the queue QueueFailedToBeSent and returns false;
        /// WaitingForRouteTable itself is cleared only by DeviceFoundResetQueueState or
        /// CancelQueue.
        /// </summary>
        public bool CheckIfWaitForRouteTable()
        {
            if (!this.WaitingForRouteTable)
            {
                return false;
            }
            if (this.TimeOutTime < DateTime.Now)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    this.InfoMessageEvent(this, new InfoMessageEventArgs(DataNetDeviceInfo.GetLogInfoStampStr() + " - CheckIfWaitForRouteTable - QueueFailedToBeSent\n", false));
                }
                this.QueueStatus = CommandQueueStatusEnum.QueueFailedToBeSent;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Zeros the static QueueIndex shared by all queues and drops the cached command; the list,
        /// the index and the status are left untouched.
        /// </summary>
        public void Reset()
        {
            DeviceCommandQueue.QueueIndex = (short)0;
            this.CurrentCommand = null;
        }

        /// <summary>
        /// Called after the pending command has been transmitted. It rearms TimeOutTime for the
        /// reply and then sorts the command by opcode: requests with multi-part data answers wait
        /// for FullAnswerWasReceived, some commands complete on sending, a few apply their effect
        /// on the device right away, direct bootload starts the update at once, and all others wait
        /// for the acknowledgement handled by CommandWasReceived.
        /// </summary>
        public void CommandWasSent()
        {
            // Nothing is pending, for example after CancelQueue or after a reply that already
            // ended the queue.
            if (this.CurrentCommandIndex >= this.CommandList.Count)
            {
                return;
            }
            // A command sent over USB gets 5 s to be answered and any other link 15 s; a radio
            // send at time T has its deadline at T + 15 s, after which GetCommandQueueStatus hands
            // the command to GiveItOneMoreTry.
            if (DataNetDeviceInfo.ConnectedThroughUSB)
            {
                this.TimeOutTime = DateTime.Now + DeviceCommandQueue.MaximumWaitingTimeForUSBCommunication;
            }
            else
            {
                this.TimeOutTime = DateTime.Now + DeviceCommandQueue.MaximumWaitingTimeForDeviceAnswer;
            }

            // Requests whose answer arrives as a separate data message; the queue stays on this
            // command until FullAnswerWasReceived moves on.
            if (this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.RequestZigBeeStatus
                || this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.RequestZigBeeSensorStatus
                || this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.FileUploadPacket
                || this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.DirectFileUploadPacket
                || this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.RequestGSMContactInformation
                || this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.RequestDNSAddressPort
                || this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.RequestCalibrationData)
            {
                this.QueueStatus = CommandQueueStatusEnum.WaitingForFullAnswer;
            }
            else if (this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.FormNewNetwork ||
                     this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.PCHelloMSG ||
                     this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.ExternalAlarmStatus ||
                     this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.KeepGSMConnectionAlive ||
                     this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.RefreshNetworkRoutingTables)
            {
                // These commands count as complete once sent: MoveToNextCommand runs at once,
                // leaving the queue WaitingToBeSent for the next command, or QueueWasSent when
                // none is left.
                this.MoveToNextCommand();
            }
            else if (this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.ChangeDeviceType)
            {
                DataNetDeviceInfo.LeftNetwork = true;
                DataNetDeviceInfo.LastKnownReceiversSerialNumber = 0;
                this.QueueStatus = CommandQueueStatusEnum.QueueWasSent;
                this.CurrentCommandIndex = (short)this.CommandList.Count;
            }
            else if (this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.SetDNSAddressPort)
            {
                this.MoveToNextCommand();
            }
            else if (this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.LockUnlockNetwork)
            {
                if (DataNetDeviceInfo is DataNetReceiverDevice)
                {
                    ((DataNetReceiverDevice)DataNetDeviceInfo).DataNetNetworkInfo.NetworkLockStatus = this.CommandList[this.CurrentCommandIndex].LockNetwork;
                    this.MoveToNextCommand();
                    NetworkLockChangedEvent(this, new EventArgs());
                }
            }
            else if (this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.SetCoordinatorSerialNumber)
            {
                DataNetDeviceInfo.SerialNumber = this.CommandList[this.CurrentCommandIndex].SerialNumber;

                if (DataNetDeviceInfo is DataNetReceiverDevice)
                {
                    DataNetReceiverDevice NewDeviceInfo = (DataNetReceiverDevice)DataNetDeviceInfo;
                    if (NewDeviceInfo.SupportsNetworkName)
                    {
                        NewDeviceInfo.NetworkName = this.CommandList[this.CurrentCommandIndex].Comment;
                    }
                }

                MoveToNextCommand();
            }
            else if (this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.DirectStartBootloadProcess ||
                this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.DirectStartStackBootloadProcess)
            {
                BootLoadDevice();
            }
            else if (this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.StartBootloadProcess ||
                     this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.StartStackBootloadProcess)
            {
                this.QueueStatus = CommandQueueStatusEnum.WaitingForReceivedMessage;
            }
            else
            {
                this.QueueStatus = CommandQueueStatusEnum.WaitingForReceivedMessage;
            }

            // Logs the status this call settled on.
            if (SettingsFile.BaseSettings.PrintDEBUGMessages)
            {
                this.InfoMessageEvent(this, new InfoMessageEventArgs(DataNetDeviceInfo.GetLogInfoStampStr() + " CommandWasSent - " + this.QueueStatus.ToString() + "\n", false));
            }

        }
        /// <summary>
        /// Handles a reply whose sequence number matches the pending command. Received false counts
        /// as a failed attempt and spends a retry. A positive reply advances the queue, and when
        /// the status was WaitingForReceivedMessage it first applies the command's effect to the
        /// device model. The acknowledged command is returned only on that effect path for opcodes
        /// without multi-part answers, null otherwise; WaitForMoreComm starts true and is cleared
        /// by branches after which nothing more is expected, and CommandExecuted is set only to
        /// DeviceAlarmWasReset or BootLoadWasInitiated.
        /// </summary>
        public CommandParameters CommandWasReceived(byte MessageSequence, bool Received, ref bool WaitForMoreComm, ref CommandExecutedEnum CommandExecuted)
        {
            CommandParameters CommandReceived = null;
            WaitForMoreComm = true;

            // A reply for an exhausted or deleted queue only confirms the queue as sent.
            if (CommandList == null || CurrentCommandIndex >= CommandList.Count)
            {
                this.QueueStatus = CommandQueueStatusEnum.QueueWasSent;
                return CommandReceived;
            }

            // A reply carrying another sequence number changes nothing: the pending command keeps
            // waiting and its deadline still applies.
            if (CommandList[this.CurrentCommandIndex].MessageSequence != MessageSequence)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    InfoMessageEvent(this, new InfoMessageEventArgs("CommandList[CurrentCommandIndex].MessageSequence != MessageSequence", false));
                }
                return CommandReceived;
            }

            // A negative answer is handled like a timeout, and the queue does not advance in this
            // case.
            if (Received == false)
            {
                this.GiveItOneMoreTry();
            }
            else
            {
                // Effects are applied only to a reply that arrives while
                // WaitingForReceivedMessage; in other states, such as WaitingForACK, a positive
                // reply just advances through the MoveToNextCommand call at the end.
                if (QueueStatus == CommandQueueStatusEnum.WaitingForReceivedMessage)
                {
                    // For requests with multi-part answers the acknowledgement only switches the
                    // status to WaitingForFullAnswer and returns null; this list also holds
                    // RequestRepeaterTransmissionLevelTest, which CommandWasSent does not move
                    // into that state.
                    if (this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.RequestZigBeeStatus
                       || this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.RequestZigBeeSensorStatus
                       || this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.FileUploadPacket
                       || this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.DirectFileUploadPacket
                       || this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.RequestRepeaterTransmissionLevelTest
                       || this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.RequestGSMContactInformation
                       || this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.RequestDNSAddressPort
                       || this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.RequestCalibrationData)
                    {
                        this.QueueStatus = CommandQueueStatusEnum.WaitingForFullAnswer;
                        return CommandReceived;
                    }
                    else if (this.CurrentCommandIndex < this.CommandList.Count)
                    {
                        // From here on the acknowledged command is the return value, whichever
                        // branch below applies.
                        CommandReceived = this.CommandList[this.CurrentCommandIndex];
                        bool NewSensorInfoAddedToList = false;
                        // The sensor channel is ExternalSensorIndex + 2, so external index 0 lands
                        // on channel 2 and index 3 on channel 5. Only channels 0 to 5 are updated;
                        // outside that range the reply still advances the queue but leaves
                        // WaitForMoreComm true.
                        int ChannelNumber = this.CommandList[this.CurrentCommandIndex].ExternalSensorIndex + 2;
                        if (this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.SetupZigBeeDataLoggerSensor ||
                            this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.MiniDataNetExternalSensorSensorSetup)
                        {
                            if (ChannelNumber >= 0 && ChannelNumber < 6)
                            {
                                WaitForMoreComm = false;
                                // SensorInfo is the setup being applied; OriginalSensorInfo is the
                                // entry that currently sits at that channel in the command's
                                // device.
                                IxtaVex.Sensors.SensorInformation SensorInfo = this.CommandList[this.CurrentCommandIndex].SensorInfo;
                                IxtaVex.Sensors.SensorInformation OriginalSensorInfo = this.CommandList[this.CurrentCommandIndex].DataNetDeviceInfo.SensorInfoList[ChannelNumber];
                                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                                {
                                    this.InfoMessageEvent(this, new InfoMessageEventArgs("++++++++++ CommandWasReceived - CommandSensorInfo.SensorType = " + SensorInfo.SensorType.ToString(), false));
                                }

                                // A channel that already holds samples keeps its history: a new
                                // entry built from it by SensorInformation.Create takes the
                                // channel slot and the old entry moves to the end of the list.
                                // With six entries and samples on channel 3, the list grows to
                                // seven, index 3 holds the new entry and index 6 the old one with
                                // its samples. The new entry then takes the definition fields from
                                // the setup and recomputes its range.
                                if (OriginalSensorInfo.SampleTimeArray.Count > 0)
                                {
                                    NewSensorInfoAddedToList = true;
                                    IxtaVex.Sensors.SensorInformation NewSensorInfo = IxtaVex.Sensors.SensorInformation.Create(OriginalSensorInfo);
                                    this.CommandList[this.CurrentCommandIndex].DataNetDeviceInfo.SensorInfoList.RemoveAt(ChannelNumber);
                                    this.CommandList[this.CurrentCommandIndex].DataNetDeviceInfo.SensorInfoList.Insert(ChannelNumber, NewSensorInfo);
                                    this.CommandList[this.CurrentCommandIndex].DataNetDeviceInfo.SensorInfoList.Add(OriginalSensorInfo);
                                    NewSensorInfo.SensorName = SensorInfo.SensorName;
                                    NewSensorInfo.SensorUnit = SensorInfo.SensorUnit;
                                    NewSensorInfo.UserDefinedSensor = SensorInfo.UserDefinedSensor;
                                    NewSensorInfo.DefinedFirstValue = SensorInfo.DefinedFirstValue;
                                    NewSensorInfo.DefinedSecondValue = SensorInfo.DefinedSecondValue;
                                    NewSensorInfo.StartValue = SensorInfo.StartValue;
                                    NewSensorInfo.StepValue = SensorInfo.StepValue;
                                    NewSensorInfo.DefinedSensorDecimalPointLocation = SensorInfo.DefinedSensorDecimalPointLocation;
                                    NewSensorInfo.SensorType = SensorInfo.SensorType;
                                    if (!NewSensorInfo.UpdateSensorMinMax())
                                    {
                                        if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                                        {
                                            this.InfoMessageEvent(this, new InfoMessageEventArgs("ERROR - ZigBeeSensorStatusFunc (UpdateSensorMinMax)\n" +
                                                                                                         "NewSensorInfo.SensorType = " + NewSensorInfo.SensorType.ToString(), false));
                                        }
                                    }
                                    // From here on the limits below go to the new entry, not to
                                    // the one that holds the history.
                                    OriginalSensorInfo = NewSensorInfo;
                                }
                                // Alarm and warning limits, their enable flags, the active flag
                                // and the two defined values are applied to whichever entry now
                                // sits at the channel.
                                OriginalSensorInfo.ActiveSensor = SensorInfo.ActiveSensor;
                                OriginalSensorInfo.HighAlarmValue = SensorInfo.HighAlarmValue;
                                OriginalSensorInfo.LowAlarmValue = SensorInfo.LowAlarmValue;
                                OriginalSensorInfo.HighWarningValue = SensorInfo.HighWarningValue;
                                OriginalSensorInfo.LowWarningValue = SensorInfo.LowWarningValue;
                                OriginalSensorInfo.ActiveHighAlarm = SensorInfo.ActiveHighAlarm;
                                OriginalSensorInfo.ActiveHighWarning = SensorInfo.ActiveHighWarning;
                                OriginalSensorInfo.ActiveLowAlarm = SensorInfo.ActiveLowAlarm;
                                OriginalSensorInfo.ActiveLowWarning = SensorInfo.ActiveLowWarning;

                                OriginalSensorInfo.DefinedFirstValue = SensorInfo.DefinedFirstValue;
                                OriginalSensorInfo.DefinedSecondValue = SensorInfo.DefinedSecondValue;

                                // Without a new entry the definition fields have not been written
                                // yet, so they are set on the existing entry here and its range is
                                // recomputed; with a new entry they were already set above.
                                if (NewSensorInfoAddedToList == false)
                                {
                                    OriginalSensorInfo.SensorType = SensorInfo.SensorType;
                                    OriginalSensorInfo.SensorName = SensorInfo.SensorName;
                                    OriginalSensorInfo.SensorUnit = SensorInfo.SensorUnit;
                                    OriginalSensorInfo.UserDefinedSensor = SensorInfo.UserDefinedSensor;
                                    OriginalSensorInfo.StartValue = SensorInfo.StartValue;
                                    OriginalSensorInfo.StepValue = SensorInfo.StepValue;
                                    OriginalSensorInfo.DefinedSensorDecimalPointLocation = SensorInfo.DefinedSensorDecimalPointLocation;
                                    if (!OriginalSensorInfo.UpdateSensorMinMax())
                                    {
                                        if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                                        {
                                            this.InfoMessageEvent(this, new InfoMessageEventArgs("ERROR - ZigBeeSensorStatusFunc 222 (UpdateSensorMinMax)\n" +
                                                                                                         "NewSensorInfo.SensorType = " + OriginalSensorInfo.SensorType.ToString(), false));
                                        }
                                    }
                                }
                                // When the channel keeps a setup history, a snapshot built from
                                // the updated entry is handed to it.
                                if (this.CommandList[this.CurrentCommandIndex].DataNetDeviceInfo.SensorsSetupInfoList[ChannelNumber] != null)
                                {
                                    this.CommandList[this.CurrentCommandIndex].DataNetDeviceInfo.SensorsSetupInfoList[ChannelNumber].AddSensorSetupInfoIfSetupWasChanged(new DataNetSensorSetupInformation(OriginalSensorInfo));
                                }
                                // Flags the queue's device as changed since the last save.
                                DataNetDeviceInfo.NewDataWasAddedSinceLastSave = true;
                            }
                        }
                        else if (this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.SetupZigBeeDataLogger ||
                          this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.MiniDataNetTemperatureHumiditySensorSetup ||
                          this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.MiniDataNetExternalSensorLoggerSetup ||
                          this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.MiniDataNetTemperatureSensorSetup)
                        {
                            WaitForMoreComm = false;

                            CommandParameters ConfigurationComm = this.CommandList[this.CurrentCommandIndex];
                            DataNetDevice TempDataNetDeviceInfo = this.CommandList[this.CurrentCommandIndex].DataNetDeviceInfo;

                            TempDataNetDeviceInfo.LastSetupTime = DateTime.Now;
                            // The alarm is reset in both cases; CommandExecuted reports
                            // DeviceAlarmWasReset only when an alarm was active before.
                            if (TempDataNetDeviceInfo.AlarmStatus)
                            {
                                TempDataNetDeviceInfo.ResetAlarmStatus();
                                CommandExecuted = CommandExecutedEnum.DeviceAlarmWasReset;
                            }
                            else
                            {
                                TempDataNetDeviceInfo.ResetAlarmStatus();
                            }

                            // When the new mode has run bit 0x01 clear, the online data is
                            // archived before any setting is overwritten; StatusRun below is
                            // derived from the same bit.
                            if ((ConfigurationComm.DataLoggerMode & 0x01) != 0x01)
                            {
                                TempDataNetDeviceInfo.ArchiveOnlineData();
                            }

                            TempDataNetDeviceInfo.LastOnlineArrivalTime = System.DateTime.Now;
                            // The icon's label is refreshed only when the comment changes and an
                            // icon box with a label exists.
                            if (TempDataNetDeviceInfo.Comment != ConfigurationComm.Comment &&
                                TempDataNetDeviceInfo.DeviceIconBox != null &&
                                TempDataNetDeviceInfo.DeviceIconBox.DeviceLabel != null)
                            { TempDataNetDeviceInfo.DeviceIconBox.DeviceLabelText = ConfigurationComm.Comment; }
                            TempDataNetDeviceInfo.Comment = ConfigurationComm.Comment;
                            TempDataNetDeviceInfo.SetupSignature = ConfigurationComm.SetupSignature;
                            TempDataNetDeviceInfo.TimeBetweenSamples = ConfigurationComm.TimeBetweenSamples;
                            TempDataNetDeviceInfo.NumberOfSamplesBetweenTransmissions = ConfigurationComm.NumberOfSamplesBetweenTransmissions;
                            TempDataNetDeviceInfo.NumberOfSamplesToAverage = ConfigurationComm.NumberOfSamplesToAverage;
                            // The combined status is the sum of the byte values of the two state
                            // enums.
                            TempDataNetDeviceInfo.InternalSensorsStatus = (byte)((byte)ConfigurationComm.InternalTemperatureState + (byte)ConfigurationComm.InternalHumidityState);
                            TempDataNetDeviceInfo.LoggerMode = ConfigurationComm.DataLoggerMode;
                            TempDataNetDeviceInfo.LoggerMode2 = ConfigurationComm.DataLoggerMode2;
                            // DataLoggerMode bits decoded here: 0x01 StatusRun, 0x04
                            // CalibrationRunMode, 0x08 TCCompensationOn, 0x10
                            // InternalTemperatureNTCTypeOnCalibrationRunMode, 0x40
                            // IndicateAlarmOnPreAlarm, and 0x20 clear for
                            // ShowTemperatureInCelsius. For mode 0x21, StatusRun is true,
                            // ShowTemperatureInCelsius is false and the other four flags are
                            // false.
                            TempDataNetDeviceInfo.ShowTemperatureInCelsius = !((ConfigurationComm.DataLoggerMode & 0x20) == 0x20);
                            TempDataNetDeviceInfo.StatusRun = ((ConfigurationComm.DataLoggerMode & 0x01) == 0x01);
                            TempDataNetDeviceInfo.TCCompensationOn = ((ConfigurationComm.DataLoggerMode & 0x08) == 0x08);
                            TempDataNetDeviceInfo.CalibrationRunMode = ((ConfigurationComm.DataLoggerMode & 0x04) == 0x04);
                            TempDataNetDeviceInfo.InternalTemperatureNTCTypeOnCalibrationRunMode = ((ConfigurationComm.DataLoggerMode & 0x10) == 0x10);
                            TempDataNetDeviceInfo.IndicateAlarmOnPreAlarm = ((ConfigurationComm.DataLoggerMode & 0x40) == 0x40);

                            // DNL804 devices skip the internal sensor update. DNL808 devices take
                            // the internal temperature limits on channel 2 and leave the active
                            // flags of channels 0 and 1 alone; every other type uses channel 0 for
                            // temperature and channel 1 for humidity, each active only in its
                            // send-data state.
                            if (TempDataNetDeviceInfo.DeviceType != DeviceTypeEnum.DNL804)
                            {
                                int FirstTCCIndex;
                                if (TempDataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL808)
                                {
                                    FirstTCCIndex = 2;
                                }
                                else
                                {
                                    TempDataNetDeviceInfo.SensorInfoList[0].ActiveSensor = (ConfigurationComm.InternalTemperatureState == InternalTemperatureStateEnum.InternalTemperatureOnSendData);
                                    TempDataNetDeviceInfo.SensorInfoList[1].ActiveSensor = (ConfigurationComm.InternalHumidityState == InternalHumidityStateEnum.InternalHumidityOnSendData);

                                    FirstTCCIndex = 0;
                                    // The humidity range is recomputed before its limits are
                                    // written.
                                    TempDataNetDeviceInfo.SensorInfoList[1].UpdateSensorMinMax();
                                    TempDataNetDeviceInfo.SensorInfoList[1].HighAlarmValue = ConfigurationComm.InternalHumidityHighAlarmValue;
                                    TempDataNetDeviceInfo.SensorInfoList[1].HighWarningValue = ConfigurationComm.InternalHumidityHighWarningValue;
                                    TempDataNetDeviceInfo.SensorInfoList[1].LowAlarmValue = ConfigurationComm.InternalHumidityLowAlarmValue;
                                    TempDataNetDeviceInfo.SensorInfoList[1].LowWarningValue = ConfigurationComm.InternalHumidityLowWarningValue;
                                    TempDataNetDeviceInfo.SensorInfoList[1].ActiveHighAlarm = ConfigurationComm.InternalHumidityActiveHighAlarm;
                                    TempDataNetDeviceInfo.SensorInfoList[1].ActiveHighWarning = ConfigurationComm.InternalHumidityActiveHighWarning;
                                    TempDataNetDeviceInfo.SensorInfoList[1].ActiveLowAlarm = ConfigurationComm.InternalHumidityActiveLowAlarm;
                                    TempDataNetDeviceInfo.SensorInfoList[1].ActiveLowWarning = ConfigurationComm.InternalHumidityActiveLowWarning;
                                }
                                TempDataNetDeviceInfo.SensorInfoList[FirstTCCIndex].UpdateSensorMinMax();
                                TempDataNetDeviceInfo.SensorInfoList[FirstTCCIndex].HighAlarmValue = ConfigurationComm.InternalTemperatureHighAlarmValue;
                                TempDataNetDeviceInfo.SensorInfoList[FirstTCCIndex].HighWarningValue = ConfigurationComm.InternalTemperatureHighWarningValue;
                                TempDataNetDeviceInfo.SensorInfoList[FirstTCCIndex].LowAlarmValue = ConfigurationComm.InternalTemperatureLowAlarmValue;
                                TempDataNetDeviceInfo.SensorInfoList[FirstTCCIndex].LowWarningValue = ConfigurationComm.InternalTemperatureLowWarningValue;
                                TempDataNetDeviceInfo.SensorInfoList[FirstTCCIndex].ActiveHighAlarm = ConfigurationComm.InternalTemperatureActiveHighAlarm;
                                TempDataNetDeviceInfo.SensorInfoList[FirstTCCIndex].ActiveHighWarning = ConfigurationComm.InternalTemperatureActiveHighWarning;
                                TempDataNetDeviceInfo.SensorInfoList[FirstTCCIndex].ActiveLowAlarm = ConfigurationComm.InternalTemperatureActiveLowAlarm;
                                TempDataNetDeviceInfo.SensorInfoList[FirstTCCIndex].ActiveLowWarning = ConfigurationComm.InternalTemperatureActiveLowWarning;
                                // After the temperature limits are written,
                                // SetInternalTemperatureType is called on the device.
                                TempDataNetDeviceInfo.SetInternalTemperatureType();


                                // Setup history snapshots are taken for the temperature channel
                                // and for channel 1, each only if the sensor exists and the
                                // channel has a history list; for DNL808 channel 1 is checked
                                // although its values were not changed here.
                                if (TempDataNetDeviceInfo.SensorInfoList[FirstTCCIndex].SensorExists)
                                {
                                    if (TempDataNetDeviceInfo.SensorsSetupInfoList[FirstTCCIndex] != null)
                                    {
                                        TempDataNetDeviceInfo.SensorsSetupInfoList[FirstTCCIndex].AddSensorSetupInfoIfSetupWasChanged(new DataNetSensorSetupInformation(TempDataNetDeviceInfo.SensorInfoList[FirstTCCIndex]));
                                    }
                                }
                                
                                if (TempDataNetDeviceInfo.SensorInfoList[1].SensorExists)
                                {
                                    if (TempDataNetDeviceInfo.SensorsSetupInfoList[1] != null)
                                    {
                                        TempDataNetDeviceInfo.SensorsSetupInfoList[1].AddSensorSetupInfoIfSetupWasChanged(new DataNetSensorSetupInformation(TempDataNetDeviceInfo.SensorInfoList[1]));
                                    }
                                }
                            }
                            // Alarm timing is copied for every logger setup, DNL804 included.
                            TempDataNetDeviceInfo.AlarmDelay = ConfigurationComm.AlarmDelay;
                            TempDataNetDeviceInfo.PreAlarmDelay = ConfigurationComm.PreAlarmDelay;
                            TempDataNetDeviceInfo.AlarmDuration = ConfigurationComm.AlarmDuration;
                            // MiniDataNet temperature/humidity and temperature setups are recorded
                            // with AddDeviceSetupInfoAnyway; the other setup opcodes use
                            // AddDeviceSetupInfoIfSetupWasChanged.
                            if (this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.MiniDataNetTemperatureHumiditySensorSetup ||
                                this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.MiniDataNetTemperatureSensorSetup)
                            {
                                this.CommandList[this.CurrentCommandIndex].DataNetDeviceInfo.SetupInfoList.AddDeviceSetupInfoAnyway(this.CommandList[this.CurrentCommandIndex].DataNetDeviceInfo);
                            }
                            else
                            {
                                TempDataNetDeviceInfo.SetupInfoList.AddDeviceSetupInfoIfSetupWasChanged(this.CommandList[this.CurrentCommandIndex].DataNetDeviceInfo);
                            }
                            TempDataNetDeviceInfo.NewDataWasAddedSinceLastSave = true;
                            // The event list records whether the new configuration left the logger
                            // running; RunTime is set to now when running and to DateTime.MaxValue
                            // when stopped, the same value StopLogger stores.
                            if (TempDataNetDeviceInfo.StatusRun)
                            {
                                TempDataNetDeviceInfo.EventList.Add(new IxtaVex.EventInformation(EventTypeEnum.RUN_AFTER_CONFIG_CHANGE));
                                TempDataNetDeviceInfo.RunTime = System.DateTime.Now;
                            }
                            else
                            {
                                TempDataNetDeviceInfo.EventList.Add(new IxtaVex.EventInformation(EventTypeEnum.STOP_AFTER_CONFIG_CHANGE));
                                TempDataNetDeviceInfo.RunTime = System.DateTime.MaxValue;
                            }
                            TempDataNetDeviceInfo.NewDataWasAddedSinceLastSave = true;
                            // A confirmed setup clears UnknownDevice, and the icon state is
                            // refreshed to match.
                            if (TempDataNetDeviceInfo.UnknownDevice)
                            {
                                TempDataNetDeviceInfo.UnknownDevice = false;
                                TempDataNetDeviceInfo.UpdateIconState();
                            }
                        }
                        else if (CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.DownloadUnsentData)
                        {
                            this.QueueStatus = CommandQueueStatusEnum.WaitingForFullAnswer;
                            WaitForMoreComm = true;
                            this.UpdateProgress();
                            return CommandReceived;
                        }
                        else if (this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.SetSerialNumber)
                        {
                            DataNetDeviceInfo.SerialNumber = this.CommandList[this.CurrentCommandIndex].SerialNumber;
                            WaitForMoreComm = false;
                        }
                        else if (this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.PCResetAlarm)
                        {
                            WaitForMoreComm = false;
                            if (DataNetDeviceInfo.AlarmStatus)
                            {
                                if (SettingsFile.BaseSettings.CFRMode)
                                {
                                    IxtaVex.Settings.SettingsFile.CFRDB.AddActionToDataBase(DataBaseActions.AlarmClear, "", DataNetDeviceInfo.SerialNumber, "", DataNetDeviceInfo.DeviceNameInformationStringForDB);
                                }
                                DataNetDeviceInfo.ResetAlarmStatus();
                                CommandExecuted = CommandExecutedEnum.DeviceAlarmWasReset;
                            }
                            else
                            {
                                DataNetDeviceInfo.ResetAlarmStatus();
                            }
                        }
                        else if (this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.RequestLeaveNetwork ||
                                 (this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.ExtraDeveloppingActions &&
                                   CommandList[this.CurrentCommandIndex].GeneralUsedByte == (byte)DevelopmentCommandValues.LeaveNetworkAndTurnOff))
                        {
                            if (DataNetDeviceInfo.LeftNetwork == false)
                            {
                                DataNetDeviceInfo.EventList.Add(new IxtaVex.EventInformation(EventTypeEnum.DEVICE_LEFT_NETWORK));
                                DataNetDeviceInfo.NewDataWasAddedSinceLastSave = true;
                            }
                            WaitForMoreComm = false;
                            DataNetDeviceInfo.LeftNetwork = true;
                            DataNetDeviceInfo.RemoveAllSensorViewButtons();
                            this.QueueStatus = CommandQueueStatusEnum.QueueWasSent;
                            this.CurrentCommandIndex = (short)this.CommandList.Count;
                            return CommandReceived;
                        }
                        else if (this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.StopLogger)
                        {
                            DataNetDeviceInfo.LastSetupTime = System.DateTime.Now;
                            DataNetDeviceInfo.StatusRun = false;
                            if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                            {
                                InfoMessageEvent(this, new InfoMessageEventArgs("<><> " + DataNetDeviceInfo.GetLogInfoStampStr() + " - DataNetDeviceInfo.StatusRun = " + DataNetDeviceInfo.StatusRun.ToString(), false));
                            }
                            DataNetDeviceInfo.RemoveAllSensorViewButtons();
                            DataNetDeviceInfo.EventList.Add(new IxtaVex.EventInformation(EventTypeEnum.LOG_STOP));
                            DataNetDeviceInfo.RunTime = System.DateTime.MaxValue;
                            DataNetDeviceInfo.NewDataWasAddedSinceLastSave = true;
                            WaitForMoreComm = false;
                            DataNetDeviceInfo.ResetAlarmStatus();
                            CommandExecuted = CommandExecutedEnum.DeviceAlarmWasReset;
                            DataNetDeviceInfo.UpdateIconState();
                            if (DataNetDeviceInfo.DeviceState == DeviceStateEnum.CheckForUnsentDataBeforeFirmwareUpdate)
                            {
                                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                                {
                                    InfoMessageEvent(this, new InfoMessageEventArgs("<><> " + DataNetDeviceInfo.GetLogInfoStampStr() + " - CommandWasReceived - CheckForUnsentDataBeforeFirmwareUpdate", false));
                                }
                                DataNetDeviceInfo.DeviceState = DeviceStateEnum.DownloadAllDataBeforeFirmwareUpdate;
                            }
                        }
                        else if (this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.RunLogger)
                        {
                            DataNetDeviceInfo.LastSetupTime = System.DateTime.Now;
                            DataNetDeviceInfo.EventList.Add(new IxtaVex.EventInformation(EventTypeEnum.LOG_RUN));
                            DataNetDeviceInfo.NewDataWasAddedSinceLastSave = true;
                            if (DataNetDeviceInfo.AlarmStatus)
                            {
                                DataNetDeviceInfo.ResetAlarmStatus();
                                CommandExecuted = CommandExecutedEnum.DeviceAlarmWasReset;
                            }
                            WaitForMoreComm = false;
                            DataNetDeviceInfo.RunTime = System.DateTime.Now;
                            DataNetDeviceInfo.StatusRun = true;
                            if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                            {
                                InfoMessageEvent(this, new InfoMessageEventArgs(
                                    "<><> " + DataNetDeviceInfo.GetLogInfoStampStr() + " - " +
                                    DataNetDeviceInfo.SerialNumber.ToString() + " - 0x" +
                                    DataNetDeviceInfo.NetworkID.ToString("X4") +
                                    " - RunDeviceAfterDeviceIsFound = FALSE - 8\n", false));
                            }
                            DataNetDeviceInfo.RunDeviceAfterDeviceIsFound = false;
                            DataNetDeviceInfo.UpdateIconState();
                        }
                        else if (this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.EnableDisableLoggerRouterMode)
                        {
                            WaitForMoreComm = false;
                            DataNetDeviceInfo.LoggerRouterMode = this.CommandList[this.CurrentCommandIndex].Enable;
                            if (DataNetDeviceInfo.LoggerRouterMode)
                            {
                                CommandList[this.CurrentCommandIndex].DataLoggerMode |= 0x02;
                            }
                            else
                            {
                                CommandList[this.CurrentCommandIndex].DataLoggerMode &= (0xFF - 0x02);
                            }

                            if (CommandList[this.CurrentCommandIndex].RunAfterReset)
                            {
                                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                                {
                                    InfoMessageEvent(this, new InfoMessageEventArgs(
                                        "<><> " + DataNetDeviceInfo.GetLogInfoStampStr() + " - " +
                                        DataNetDeviceInfo.SerialNumber.ToString() + " - 0x" +
                                        DataNetDeviceInfo.NetworkID.ToString("X4") +
                                        " - RunDeviceAfterDeviceIsFound = true - 9\n", false));
                                }
                                DataNetDeviceInfo.RunDeviceAfterDeviceIsFound = true;
                            }


                            if (DataNetDeviceInfo.Offline == false)
                            {
                                DeviceOfflineEvent(DataNetDeviceInfo, new DataNetDeviceEventArgs(DataNetDeviceInfo));
                            }
                        }
                        else if (this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.DownloadAll)
                        {
                            WaitForMoreComm = false;
                            DataNetDeviceInfo.MoveDataBeforeDownload = true;
                        }

                        else if (this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.CancelDownload)
                        {
                            WaitForMoreComm = false;
                            DataNetDeviceInfo.DownloadAllDataUponDiscovery = false;
                            DataNetDeviceInfo.LoggerMode &= (0xFF - 0x80);
                            DataNetDeviceInfo.ArchiveOnlineData();
                        }
                        else if (this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.AskChildrenForDeviceFound)
                        {
                            WaitForMoreComm = false;
                            DataNetDeviceInfo.NumberOfChildrenThatWereFound = 0;
                        }
                        else if (this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.FileUploadPacket ||
                                 this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.DirectFileUploadPacket)
                        {
                            WaitForMoreComm = false;
                            this.UpdateProgress();
                        }
                        else if (this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.StartBootloadProcess ||
                                 this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.DirectStartBootloadProcess ||
                                 this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.StartStackBootloadProcess ||
                                 this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.DirectStartStackBootloadProcess)
                        {
                            this.BootLoadDevice();
                            WaitForMoreComm = false;
                            CommandExecuted = CommandExecutedEnum.BootLoadWasInitiated;
                            this.CurrentCommandIndex = int.MaxValue;
                            return CommandReceived;
                        }
                        else if (this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.SetGSMContactInformation)
                        {
                            if (CommandList[this.CurrentCommandIndex] is GSMContactsCommandParameters)
                            {
                                GSMContactsCommandParameters GSMCP = CommandList[this.CurrentCommandIndex] as GSMContactsCommandParameters;
                                TCPToComDevice ConnectedDevice = SettingsFile.BaseSettings.TCPToComDeviceList.GetTCPToComDevice(DataNetDeviceInfo.SerialNumber);
                                if (ConnectedDevice != null)
                                {
                                    ConnectedDevice.GSMContactInfoList = GSMCP.ContactInfoList;
                                }
                            }
                            WaitForMoreComm = false;
                        }
                        else if (this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.SetCalibrationData1 ||
                                 this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.SetCalibrationData2 ||
                                 this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.SaveCalibrationDataAsFactoryDefault ||
                                 this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.RestoreFactoryDefaultCalibrationData ||
                                 this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.MiniDataNetStartSignalTest ||
                                 this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.ResetDevice ||
                                 this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.TurnOffDevice ||
                                 this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.SendErrorDebugMessageFF ||
                                 this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.SetGSMContactInformation ||
                                 this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.RequestDNSAddressPort ||
                                 this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.RequestZigBeeBeep
                                 )
                        {
                            WaitForMoreComm = false;
                        }                        
                    }
                }
                // Every positive reply that did not return early advances to the next command,
                // which also refills the retry budget.
                this.MoveToNextCommand();
            }
            return CommandReceived;
        }
        /// <summary>
        /// Starts the firmware update on the device model: logs UPDATE_FIRMWARE with the current
        /// and target versions joined by an arrow, sets DeviceState to UpdatesFirmwareAndResets,
        /// which makes AddCommand refuse route-table refreshes for a coordinator, ends the queue as
        /// sent, raises DeviceOfflineEvent when the device is not already offline, clears StatusRun
        /// and asks listeners to redraw its graph.
        /// </summary>
        public void BootLoadDevice()
        {
            DataNetDeviceInfo.EventList.Add(new EventInformation(EventTypeEnum.UPDATE_FIRMWARE, DataNetDeviceInfo.FirmwareVersion.ToString() + " -> " + DataNetDeviceInfo.TargetVersion.ToString()));
            DataNetDeviceInfo.NewDataWasAddedSinceLastSave = true;
            if (SettingsFile.BaseSettings.PrintDEBUGMessages)
            {
                InfoMessageEvent(this, new InfoMessageEventArgs("<><> " + DataNetDeviceInfo.GetLogInfoStampStr() + " - BootLoadDevice - UpdatesFirmwareAndResets", false));
            }
            this.DataNetDeviceInfo.DeviceState = DeviceStateEnum.UpdatesFirmwareAndResets;
            this.QueueStatus = CommandQueueStatusEnum.QueueWasSent;
            this.CurrentCommandIndex = (short)this.CommandList.Count;
            if (DataNetDeviceInfo.Offline == false)
            {
                DeviceOfflineEvent(this.DataNetDeviceInfo, new DataNetDeviceEventArgs(DataNetDeviceInfo));
            }
            DataNetDeviceInfo.StatusRun = false;
            this.DataNetDeviceInfo.UpdateIconState();
            this.DataNetDeviceInfo.UpdateDevice = DeviceUpdateEnum.Graph;
            this.DeviceUpdatesEvent(this, new DataNetDeviceEventArgs(DataNetDeviceInfo));
        }
        /// <summary>
        /// Completes a request whose data answer has arrived. It also covers an answer that arrives
        /// while the acknowledgement is still awaited, for the same multi-part opcodes; in any
        /// other state the call does nothing.
        /// </summary>
        public void FullAnswerWasReceived()
        {
            if (this.QueueStatus == CommandQueueStatusEnum.WaitingForFullAnswer)
            {
                MoveToNextCommand();
                return;
            }
            if (this.QueueStatus == CommandQueueStatusEnum.WaitingForReceivedMessage)
            {
                if (this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.RequestZigBeeStatus
                   || this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.RequestZigBeeSensorStatus
                   || this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.FileUploadPacket
                   || this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.DirectFileUploadPacket
                   || this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.RequestRepeaterTransmissionLevelTest
                   || this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.RequestGSMContactInformation
                   || this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.RequestDNSAddressPort
                   || this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.RequestCalibrationData)
                    {
                        MoveToNextCommand();
                    }
            }
        }
        /// <summary>
        /// Each data packet keeps the queue on the download command: retries are refilled and the
        /// status returns to WaitingToBeSent, so the next GetNextCommand hands out the same command
        /// again. The last packet, or a CancelDownload waiting at or after the current index,
        /// clears the progress bar and advances instead.
        /// </summary>
        public void DownloadDataPacketWasReceived(bool LastPacket)
        {
            if (LastPacket || CommandList.FindIndex(CurrentCommandIndex,
                 delegate(CommandParameters CurrentCommand)
                 {
                     return CurrentCommand.CommandOpCode == OpCodeEnum.CancelDownload;
                 }) >= 0)
            {
                //Reset the queue progress bar
                if (this.DataNetDeviceInfo != null && DataNetDeviceInfo.DeviceIconBox != null)
                {
                    DataNetDeviceInfo.DeviceIconBox.UpdateQueueProgress(0, false);
                }
                this.MoveToNextCommand();
            }
            else
            {
                this.Retries = MaxRetries;

                this.QueueStatus = CommandQueueStatusEnum.WaitingToBeSent;
            }
        }

        /// <summary>
        /// Completes a command whose data comes from a file; GetNextCommand set
        /// WaitingForLoadDataFile for it, and in any other state the call does nothing.
        /// </summary>
        public void DataFileWasLoaded()
        {
            if (this.QueueStatus == CommandQueueStatusEnum.WaitingForLoadDataFile)
            {
                this.MoveToNextCommand();
            }
        }
        /// <summary>
        /// Advances by one and refills the retry budget. Past the end it clears the cache and marks
        /// the queue sent; otherwise it caches the new command, sets DeviceState to
        /// UploadsFirmwareFile for upload packets and marks the command WaitingToBeSent. The cache
        /// is set before UpdateProgress because that method reads it.
        /// </summary>
        public void MoveToNextCommand()
        {
            this.CurrentCommandIndex++;
            this.Retries = MaxRetries;
            if (this.CurrentCommandIndex >= this.CommandList.Count)
            {
                this.CurrentCommand = null;
                this.UpdateProgress();
                // A queue already marked failed stays failed even when its last command is passed.
                if (this.QueueStatus != CommandQueueStatusEnum.QueueFailedToBeSent)
                {
                    this.QueueStatus = CommandQueueStatusEnum.QueueWasSent;
                }
            }
            else
            {
                this.CurrentCommand = this.CommandList[this.CurrentCommandIndex];
                // UploadsFirmwareFile is one of the two states in which AddCommand refuses a
                // coordinator route-table refresh.
                if (this.CurrentCommand.CommandOpCode == OpCodeEnum.FileUploadPacket
                    || this.CurrentCommand.CommandOpCode == OpCodeEnum.DirectFileUploadPacket)
                {
                    if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                    {
                        InfoMessageEvent(this, new InfoMessageEventArgs("<><> " + DataNetDeviceInfo.GetLogInfoStampStr() + " - MoveToNextCommand - UploadsFirmwareFile", false));
                    }
                    DataNetDeviceInfo.DeviceState = DeviceStateEnum.UploadsFirmwareFile;
                }
                else if (this.CurrentCommand.CommandOpCode == OpCodeEnum.StartBootloadProcess ||
                         this.CurrentCommand.CommandOpCode == OpCodeEnum.DirectStartBootloadProcess ||
                         this.CurrentCommand.CommandOpCode == OpCodeEnum.StartStackBootloadProcess ||
                         this.CurrentCommand.CommandOpCode == OpCodeEnum.DirectStartStackBootloadProcess)
                {
                    if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                    {
                        InfoMessageEvent(this, new InfoMessageEventArgs("<><> " + DataNetDeviceInfo.GetLogInfoStampStr() + " - MoveToNextCommand - UpdatesFirmwareAndResets", false));
                    }
                }
                this.QueueStatus = CommandQueueStatusEnum.WaitingToBeSent;
                this.UpdateProgress();
            }
        }

        /// <summary>
        /// Makes the pending command sendable again without spending a retry.
        /// </summary>
        public void ResetAckState()
        {
            if (this.CurrentCommandIndex >= this.CommandList.Count)
            {
                return;
            }
            this.QueueStatus = CommandQueueStatusEnum.WaitingToBeSent;
        }

        /// <summary>
        /// Handles a timeout or a negative reply. During a route-table wait nothing changes.
        /// Commands loaded from a file get their budget refilled on each call, so they keep
        /// retrying. With retries left one is spent and the command goes back to WaitingToBeSent;
        /// with none left, a missing acknowledgement ends in AckWasNotReceived and any other wait
        /// in QueueFailedToBeSent.
        /// </summary>
        private void GiveItOneMoreTry()
        {
            if (this.WaitingForRouteTable)
            {
                return;
            }

            if (this.CurrentCommandIndex < this.CommandList.Count)
            {
                if (this.CommandList[this.CurrentCommandIndex].LoadDataFromFile)
                {
                    this.Retries = MaxRetries;
                }
            }

            if (this.Retries > 0)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    InfoMessageEvent(this, new InfoMessageEventArgs("GiveItOneMoreTry (" + DataNetDeviceInfo.GetLogInfoStampStr() + ")\n", false));
                }
                // Acknowledgement timeouts are counted in NumberOfAckRetries; other retries add to
                // the device and global retry counters, in production mode only.
                if (this.QueueStatus != CommandQueueStatusEnum.WaitingForACK)
                {
                    if (SettingsFile.BaseSettings.ProductionMode)
                    {
                        DataNetDeviceInfo.NumberOfRetries++;
                        SettingsFile.DataNetAPISettings.NumberOfRetries++;
                    }
                    this.Retries--;
                }
                else
                {
                    SettingsFile.DataNetAPISettings.NumberOfAckRetries++;
                    this.Retries--;
                }
                this.QueueStatus = CommandQueueStatusEnum.WaitingToBeSent;
            }
            else
            {
                if (QueueStatus == CommandQueueStatusEnum.WaitingForACK)
                {
                    if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                    {
                        InfoMessageEvent(this, new InfoMessageEventArgs("GiveItOneMoreTry - AckWasNotReceived\n", false));
                    }
                    QueueStatus = CommandQueueStatusEnum.AckWasNotReceived;
                }
                else
                {
                    // When the failed command is a connection-check status request and the last
                    // one in the list, the index also moves past the end, so the queue reads as
                    // finished as well as failed; otherwise the failed command stays at the index
                    // and DeviceFoundResetQueueState can reopen it.
                    if (this.CommandList[this.CurrentCommandIndex].CheckConnectionStatus &&
                        this.CommandList[this.CurrentCommandIndex].CommandOpCode == OpCodeEnum.RequestZigBeeStatus &&
                        this.CommandList.Count == this.CurrentCommandIndex + 1)
                    {
                        if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                        {
                            InfoMessageEvent(this, new InfoMessageEventArgs("GiveItOneMoreTry - QueueFailedToBeSent1\n", false));
                        }
                        this.QueueStatus = CommandQueueStatusEnum.QueueFailedToBeSent;
                        this.CurrentCommandIndex += 1;
                    }
                    else
                    {
                        if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                        {
                            InfoMessageEvent(this, new InfoMessageEventArgs("GiveItOneMoreTry - QueueFailedToBeSent2\n", false));
                        }
                        this.QueueStatus = CommandQueueStatusEnum.QueueFailedToBeSent;
                    }
                }
            }
        }
        /// <summary>
        /// Polled to learn the queue state and to drive timeouts. A missing list counts as failed,
        /// an offline device as NoMoreRetries whatever the index, and an exhausted list as sent
        /// unless already failed; a pending command in any of the three waiting states whose
        /// deadline has passed goes to GiveItOneMoreTry. Exceptions are logged and the current
        /// status is returned.
        /// </summary>
        public CommandQueueStatusEnum GetCommandQueueStatus()
        {
            byte StackTrack = 0;
            try
            {
                if (this.CommandList == null)
                {
                    if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                    {
                        InfoMessageEvent(this, new InfoMessageEventArgs("GetCommandQueueStatus (CommandList == null) - QueueFailedToBeSent\n", false));
                    }
                    this.QueueStatus = CommandQueueStatusEnum.QueueFailedToBeSent;
                }
                else if (DataNetDeviceInfo.Offline)
                {
                    this.QueueStatus = CommandQueueStatusEnum.NoMoreRetries;
                }
                else if (this.CurrentCommandIndex >= this.CommandList.Count)
                {
                    if (this.QueueStatus != CommandQueueStatusEnum.QueueFailedToBeSent)
                    {
                        this.QueueStatus = CommandQueueStatusEnum.QueueWasSent;
                    }
                }
                else
                {
                    if (this.QueueStatus == CommandQueueStatusEnum.WaitingForACK ||
                        this.QueueStatus == CommandQueueStatusEnum.WaitingForReceivedMessage ||
                        this.QueueStatus == CommandQueueStatusEnum.WaitingForFullAnswer)
                    {
                        // The deadline is armed by GetNextCommand and rearmed by CommandWasSent,
                        // so a command still in WaitingForACK times out on the acknowledgement
                        // span.
                        if (this.TimeOutTime < DateTime.Now)
                        {
                            this.GiveItOneMoreTry();
                        }
                    }
                }
                return this.QueueStatus;
            }
            catch (Exception Exp)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    InfoMessageEvent(this, new InfoMessageEventArgs("GetCommandQueueStatus() ERROR ( "
                        + StackTrack.ToString() + ") - " + Exp.Message +
                        "\n" + Exp.Source + "\n", false));
                }
                return this.QueueStatus;
            }
        }

        /// <summary>
        /// Hands out the pending command without advancing, so a resend gets the same command. Its
        /// status becomes WaitingForLoadDataFile or WaitingForACK, and the deadline checks GSM
        /// first: a GSM device gets 20 s even over USB, a USB device 5 s, any other 1 s. A radio
        /// command taken at time T therefore times out at T + 1 s unless CommandWasSent rearms it.
        /// </summary>
        public CommandParameters GetNextCommand()
        {
            if (this.CurrentCommandIndex >= this.CommandList.Count)
            {
                return null;
            }
            if (CommandList[CurrentCommandIndex].LoadDataFromFile)
            {
                this.QueueStatus = CommandQueueStatusEnum.WaitingForLoadDataFile;
            }
            else
            {
                this.QueueStatus = CommandQueueStatusEnum.WaitingForACK;
            }
            if (DataNetDeviceInfo.GSMSupported)
            {
                this.TimeOutTime = System.DateTime.Now + MaximumWaitingTimeForGSMCommunication;
            }
            else if (DataNetDeviceInfo.ConnectedThroughUSB)
            {
                this.TimeOutTime = System.DateTime.Now + DeviceCommandQueue.MaximumWaitingTimeForUSBCommunication;
            }
            else
            {
                this.TimeOutTime = System.DateTime.Now + DeviceCommandQueue.MaximumWaitingTimeForAck;
            }

            return CommandList[CurrentCommandIndex];
        }
        /// <summary>
        /// True while the queue is active and its pending command is a download, a file upload
        /// packet or a non-stack bootload start; stack bootload starts are not counted.
        /// </summary>
        public bool WaitsForDownloadOrUpdated()
        {
            if ((this.CommandList == null) || (this.CurrentCommandIndex >= this.CommandList.Count) ||
                this.QueueStatus == CommandQueueStatusEnum.QueueWasSent ||
                this.QueueStatus == CommandQueueStatusEnum.QueueFailedToBeSent ||
                this.QueueStatus == CommandQueueStatusEnum.NoMoreRetries)
            {
                return false;
            }
            if ((CommandList[CurrentCommandIndex].CommandOpCode == OpCodeEnum.DownloadUnsentData) ||
                (CommandList[CurrentCommandIndex].CommandOpCode == OpCodeEnum.DownloadAll) ||
                (CommandList[CurrentCommandIndex].CommandOpCode == OpCodeEnum.FileUploadPacket) || 
                (CommandList[CurrentCommandIndex].CommandOpCode == OpCodeEnum.DirectFileUploadPacket) || 
                (CommandList[CurrentCommandIndex].CommandOpCode == OpCodeEnum.StartBootloadProcess) ||
                (CommandList[CurrentCommandIndex].CommandOpCode == OpCodeEnum.DirectStartBootloadProcess))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Counts every command in the list, completed ones included; zero after DeleteQueue.
        /// </summary>
        public int GetCommandCount()
        {
            if (this.CommandList == null)
            {
                return 0;
            }
            return this.CommandList.Count;
        }
        /// <summary>
        /// Returns the pending command, or null once the queue is exhausted or deleted; unlike the
        /// status-string methods it leaves the cache alone.
        /// </summary>
        public CommandParameters GetCurrentCommand()
        {
            if (this.CommandList == null || this.CurrentCommandIndex >= this.CommandList.Count)
            {
                return null;
            }
            return CommandList[this.CurrentCommandIndex];
        }
        /// <summary>
        /// Queues a command and returns true, or returns false when it is refused or an exception
        /// is caught. The first command into an empty list resets the status and the retry budget.
        /// Later commands must belong to this queue's device, and several opcodes are refused while
        /// the same opcode is still pending. Urgent checks are inserted ahead of a waiting command,
        /// the rest appended, and appending to a queue marked QueueWasSent reopens it.
        /// </summary>
        public bool AddCommand(CommandParameters CommandP)
        {
            // Stacktrack records the last step reached and is printed in the error message when an
            // exception is caught.
            int Stacktrack = 0;

            try
            {
                Stacktrack = 1;
                if (CommandList == null)
                {
                    CommandList = new List<CommandParameters>();
                }
                Stacktrack = 111;
                if (CommandList.Count == 0)
                {             
                    Stacktrack = 2;
                    this.Retries = MaxRetries;
                    Stacktrack = 3;
                    this.QueueStatus = CommandQueueStatusEnum.WaitingToBeSent;
                    Stacktrack = 4;

                    if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                    {
                        if (CommandP.CommandOpCode != OpCodeEnum.FileUploadPacket && 
                            CommandP.CommandOpCode != OpCodeEnum.DirectFileUploadPacket)
                        {
                            this.InfoMessageEvent(this, new InfoMessageEventArgs("___ AddCommand to " + DataNetDeviceInfo.GetLogInfoStampStr() + " - " + CommandP.CommandOpCode.ToString() + "\n", false));
                        }
                    }
                    Stacktrack = 41;
                    if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                    {
                        if (CommandP.CommandOpCode == OpCodeEnum.SetupZigBeeDataLoggerSensor)
                        {
                            Stacktrack = 42;
                            this.InfoMessageEvent(this, new InfoMessageEventArgs(Environment.NewLine + "++++++++++ AddCommand [" + CommandP.SensorInfo.SensorType.ToString() + "]\n", false));
                            Stacktrack = 43;
                        }
                    }
                    Stacktrack = 44;
                    if (DataNetDeviceInfo.StatusRun && CommandP.CommandOpCode == OpCodeEnum.RunLogger)
                    {
                        if (CommandList.FindIndex(CurrentCommandIndex,
                            delegate(CommandParameters CurrentCommand)
                            {
                                return CurrentCommand.CommandOpCode == OpCodeEnum.RunLogger;
                            }) >= 0)
                        {
                            return false;
                        }
                    }
                    Stacktrack = 45;

                    CommandList.Add(CommandP);
                    Stacktrack = 5;
                }
                else
                {
                    Stacktrack = 6;
                    // Once the list is non-empty, only commands for the same device are accepted.
                    if (this.DataNetDeviceInfo != CommandP.DataNetDeviceInfo)
                    {
                        return false;
                    }
                    Stacktrack = 7;

                    // The index is clamped into 0..Count so the searches below start at a valid
                    // position; a cancelled queue at short.MaxValue with 3 commands is brought
                    // back to 3.
                    if (this.CurrentCommandIndex < 0)
                    {
                        this.CurrentCommandIndex = 0;
                    }
                    if (this.CurrentCommandIndex > this.CommandList.Count)
                    {
                        this.CurrentCommandIndex = this.CommandList.Count;
                    }
                    // These opcodes are not queued twice: a match from the current index on
                    // refuses the new one, while the same opcode already completed earlier in the
                    // list does not block it.
                    if (CommandP.CommandOpCode == OpCodeEnum.DownloadUnsentData ||
                        CommandP.CommandOpCode == OpCodeEnum.DownloadAll ||
                        CommandP.CommandOpCode == OpCodeEnum.CancelDownload ||
                        CommandP.CommandOpCode == OpCodeEnum.RequestZigBeeStatus ||
                        CommandP.CommandOpCode == OpCodeEnum.RunLogger ||
                        CommandP.CommandOpCode == OpCodeEnum.KeepGSMConnectionAlive ||
                        CommandP.CommandOpCode == OpCodeEnum.RequestGSMContactInformation ||
                        CommandP.CommandOpCode == OpCodeEnum.RequestDNSAddressPort)
                    {
                        if (CommandList.FindIndex(CurrentCommandIndex,
                            delegate(CommandParameters CurrentCommand)
                            {
                                return CurrentCommand.CommandOpCode == CommandP.CommandOpCode;
                            }) >= 0)
                        {
                            return false;
                        }
                    }

                    // A coordinator gets at most one pending route-table refresh, and none while
                    // its firmware is being uploaded or installed.
                    if (DataNetDeviceInfo.DeviceType == DeviceTypeEnum.ZigBeeCoordinator &&
                        CommandP.CommandOpCode == OpCodeEnum.RefreshNetworkRoutingTables)
                    {
                        if (CommandList.FindIndex(CurrentCommandIndex,
                            delegate(CommandParameters CurrentCommand)
                            {
                                return CurrentCommand.CommandOpCode == OpCodeEnum.RefreshNetworkRoutingTables;
                            }) >= 0
                            || DataNetDeviceInfo.DeviceState == DeviceStateEnum.UpdatesFirmwareAndResets
                            || DataNetDeviceInfo.DeviceState == DeviceStateEnum.UploadsFirmwareFile)
                        {
                            return false;
                        }
                    }

                    Stacktrack = 16;
                    if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                    {
                        if (CommandP.CommandOpCode != OpCodeEnum.FileUploadPacket && 
                            CommandP.CommandOpCode != OpCodeEnum.DirectFileUploadPacket)
                        {
                            this.InfoMessageEvent(this, new InfoMessageEventArgs("___ AddCommand to " + DataNetDeviceInfo.GetLogInfoStampStr() + " - " + CommandP.CommandOpCode.ToString() + "\n", false));
                        }
                    }
                    Stacktrack = 17;
                    // While the pending command is waiting to be sent, a connection-check status
                    // request or a found-children request is inserted at the current index and
                    // goes out next: with [a, b, c, d], index 2 and status WaitingToBeSent, adding
                    // X gives [a, b, X, c, d]. In other states it is appended, as inserting would
                    // put another command at the index whose reply CommandWasReceived matches by
                    // sequence number.
                    if (this.QueueStatus == CommandQueueStatusEnum.WaitingToBeSent)
                    {
                        if ((CommandP.CommandOpCode == OpCodeEnum.RequestZigBeeStatus && CommandP.CheckConnectionStatus) ||
                            (CommandP.CommandOpCode == OpCodeEnum.AskChildrenForDeviceFound))
                        {
                            Stacktrack = 18;
                            this.CommandList.Insert(this.CurrentCommandIndex, CommandP);
                            Stacktrack = 19;
                        }
                        else
                        {
                            Stacktrack = 20;
                            this.CommandList.Add(CommandP);
                        }
                    }
                    else
                    {
                        this.CommandList.Add(CommandP);
                        // A queue that had finished is reopened so the new command gets sent;
                        // other states are left as they are.
                        if (QueueStatus == CommandQueueStatusEnum.QueueWasSent)
                        {
                            if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                            {
                                this.InfoMessageEvent(this, new InfoMessageEventArgs("!!! IMPORTANT EVENT !!! I WAS WAITING TO SEE IF IT HAPPENS. " +
                                 "THIS MIGHT SOLVES A BUG THAT THE LOGGERS THINK THE SW IS OFFLINE BECAUSE THE SW DIDN'T RECOVER " +
                                 "FROM RECEIVER STRIKE PROPERLY\n", false));
                            }
                            QueueStatus = CommandQueueStatusEnum.WaitingToBeSent;
                        }
                    }
                    Stacktrack = 21;
                }
                Stacktrack = 22;
                // Reports the new size through UpdateProgress, which also raises
                // UpdateQueueProgressEvent.
                this.UpdateProgress();
                Stacktrack = 23;
                return true;
            }
            catch (Exception Exp)
            {
                // With debug messages on, the error is logged and also shown in a message box; the
                // call then returns false.
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    this.InfoMessageEvent(this, new InfoMessageEventArgs("ERROR ("
                                                     + Stacktrack.ToString() + ") DeviceCommandQueue - AddCommand \n" + Exp.Message + "\n", false));
                }
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    MessageBox.Show("ERROR AddCommand\n" + Exp.Message, SettingsFile.BaseSettings.ProductName);
                }
                return false;
            }
        }

        /// <summary>
        /// Debug label for the pending command: the localized text for key MSG627 when nothing is
        /// pending, the download kind for the two download opcodes, and a dash for anything else.
        /// </summary>
        public string GetQueueStatusStringDebugInfo()
        {
            if (this.CurrentCommandIndex >= this.CommandList.Count)
            {
                return SettingsFile.BaseSettings.GetString("MSG627");
            }
            string Result = "";
            this.CurrentCommand = this.CommandList[this.CurrentCommandIndex];
            if (CurrentCommand.CommandOpCode == OpCodeEnum.DownloadAll)
            {
                Result = "CurrentCommand=DownloadAll";
            }
            else if (CurrentCommand.CommandOpCode == OpCodeEnum.DownloadUnsentData)
            {
                Result = "CurrentCommand=DownloadUnsentData";
            }
            else
            {
                Result = "-";
            } 
            return Result;
        }
        /// <summary>
        /// Status text for display. During either download the percentage comes from the icon box's
        /// QueueProgress and DisplayOnlineData is set false; otherwise it is the command-based
        /// percentage and DisplayOnlineData is true. The upcoming commands follow. When nothing is
        /// pending an empty string is returned and DisplayOnlineData is left unchanged.
        /// </summary>
        public string GetQueueStatusString(ref bool DisplayOnlineData)
        {
            if (this.CurrentCommandIndex >= this.CommandList.Count)
            {
                return "";
            }
            string Result = "";
            this.CurrentCommand = this.CommandList[this.CurrentCommandIndex];
            if (CurrentCommand.CommandOpCode == OpCodeEnum.DownloadAll ||
                CurrentCommand.CommandOpCode == OpCodeEnum.DownloadUnsentData)
            {
                DisplayOnlineData = false;
                // Without an icon box there is no download percentage, so the text for key MSG626
                // is used instead.
                if (DataNetDeviceInfo != null && DataNetDeviceInfo.DeviceIconBox != null)
                {
                    Result += SettingsFile.BaseSettings.GetString("MSG625") + DataNetDeviceInfo.DeviceIconBox.QueueProgress.ToString() + "%\n";
                }
                else
                {
                    Result += SettingsFile.BaseSettings.GetString("MSG626");
                }
            }
            else
            {
                DisplayOnlineData = true;
                byte Progress = this.GetQueueProgress();
                Result += SettingsFile.BaseSettings.GetString("MSG625") + Progress.ToString() + "%\n";
            }

            if (Result != "")
            {
                Result += GetQueueWaitingCommandsString();
            }
            return Result;
        }

        /// <summary>
        /// True while the pending command is either download; also refreshes the cache.
        /// </summary>
        public bool CurrentlyDownloading()
        {
            if (this.CurrentCommandIndex >= this.CommandList.Count)
            {
                return false;
            }
            this.CurrentCommand = this.CommandList[this.CurrentCommandIndex];
            if (CurrentCommand.CommandOpCode == OpCodeEnum.DownloadAll ||
                CurrentCommand.CommandOpCode == OpCodeEnum.DownloadUnsentData)
            {
                return true;
            }
            return false;
        }

        public string GetQueueWaitingCommandsString()
        {
            int SearchPos = this.CurrentCommandIndex;
            byte ShowLastXMessages = 0;
            string Result = "";
            CommandParameters CurrComm;
            bool FileUpDisplayed = false;
            // SearchPos advances on every pass, so the loop ends at the list end even while
            // numbers are being given back.
            while (SearchPos < this.CommandList.Count && ShowLastXMessages < 3)
            {
                ShowLastXMessages++;
                CurrComm = this.CommandList[SearchPos];
                SearchPos++;
                if (CurrComm.LoadDataFromFile)
                {
                    Result += ShowLastXMessages.ToString() + ". " + SettingsFile.BaseSettings.GetString("MSG628") + "\n";                    
                }
                else if (CurrComm.CheckConnectionStatus == false)
                {
                    switch (CurrComm.CommandOpCode)
                    {
                        case OpCodeEnum.FormNewNetwork:
                            Result += ShowLastXMessages.ToString() + ". " + SettingsFile.BaseSettings.GetString("MSG048") + "\n";
                            break;
                        case OpCodeEnum.SetupZigBeeDataLogger:
                            Result += ShowLastXMessages.ToString() + ". " + SettingsFile.BaseSettings.GetString("MSG032") + "\n";
                            break;
                        case OpCodeEnum.MiniDataNetExternalSensorLoggerSetup:
                            Result += ShowLastXMessages.ToString() + ". " + SettingsFile.BaseSettings.GetString("MSG032") + "\n";
                            break;
                        case OpCodeEnum.MiniDataNetTemperatureHumiditySensorSetup:
                            Result += ShowLastXMessages.ToString() + ". " + SettingsFile.BaseSettings.GetString("MSG032") + "\n";
                            break;
                        case OpCodeEnum.MiniDataNetTemperatureSensorSetup:
                            Result += ShowLastXMessages.ToString() + ". " + SettingsFile.BaseSettings.GetString("MSG032") + "\n";
                            break;
                        case OpCodeEnum.SetupZigBeeDataLoggerSensor:
                            // External sensors are numbered from one for display, so
                            // ExternalSensorIndex 0 shows as 1.
                            Result += ShowLastXMessages.ToString() + ". " + SettingsFile.BaseSettings.GetString("MSG629") + " " + (CurrComm.ExternalSensorIndex + 1).ToString() + "\n";
                            break;
                        case OpCodeEnum.MiniDataNetExternalSensorSensorSetup:
                            Result += ShowLastXMessages.ToString() + ". " + SettingsFile.BaseSettings.GetString("MSG629") + " " + (CurrComm.ExternalSensorIndex + 1).ToString() + "\n";
                            break;
                        case OpCodeEnum.RequestZigBeeStatus:
                            Result += ShowLastXMessages.ToString() + ". " + SettingsFile.BaseSettings.GetString("MSG630") + "\n";
                            break;
                        case OpCodeEnum.RequestZigBeeSensorStatus:
                            Result += ShowLastXMessages.ToString() + ". " + SettingsFile.BaseSettings.GetString("MSG631") + " " + (CurrComm.ExternalSensorIndex + 1).ToString() + ")\n";
                            break;
                        case OpCodeEnum.RequestZigBeeBeep:
                            if (DataNetDeviceInfo.IsMiniDataNet)
                            {
                                Result += ShowLastXMessages.ToString() + ". " + SettingsFile.BaseSettings.GetString("MSG649") + "\n";                                
                            }
                            else
                            {
                                Result += ShowLastXMessages.ToString() + ". " + SettingsFile.BaseSettings.GetString("MSG022") + "\n";
                            }
                            break;
                        case OpCodeEnum.PCResetAlarm:
                            Result += ShowLastXMessages.ToString() + ". " + SettingsFile.BaseSettings.GetString("MSG021") + "\n";
                            break;
                        case OpCodeEnum.StopLogger:
                            Result += ShowLastXMessages.ToString() + ". " + SettingsFile.BaseSettings.GetString("MSG633") + "\n";
                            break;
                        case OpCodeEnum.RunLogger:
                            Result += ShowLastXMessages.ToString() + ". " + SettingsFile.BaseSettings.GetString("MSG634") + "\n";
                            break;
                        case OpCodeEnum.DownloadUnsentData:
                            Result += ShowLastXMessages.ToString() + ". " + SettingsFile.BaseSettings.GetString("MSG410") + "\n";
                            break;
                        case OpCodeEnum.CancelDownload:
                            Result += ShowLastXMessages.ToString() + ". " + SettingsFile.BaseSettings.GetString("MSG020") + "\n";
                            break;
                        case OpCodeEnum.SetCalibrationData1:
                            Result += ShowLastXMessages.ToString() + ". " + SettingsFile.BaseSettings.GetString("MSG635") + "\n";
                            break;
                        case OpCodeEnum.SetCalibrationData2:
                            Result += ShowLastXMessages.ToString() + ". " + SettingsFile.BaseSettings.GetString("MSG636") + "\n";
                            break;
                        case OpCodeEnum.RequestCalibrationData:
                            Result += ShowLastXMessages.ToString() + ". " + SettingsFile.BaseSettings.GetString("MSG637") + " " + CurrComm.CalibrationMessageIndex.ToString() + "\n";
                            break;
                        case OpCodeEnum.FileUploadPacket:
                            // Only the first upload packet gets a line; later ones give back the
                            // number they took, so a firmware file sent as many packets fills one
                            // slot.
                            if (FileUpDisplayed)
                            {
                                ShowLastXMessages--;
                            }
                            else
                            {
                                FileUpDisplayed = !FileUpDisplayed;
                                Result += ShowLastXMessages.ToString() + ". " + SettingsFile.BaseSettings.GetString("MSG638") + "\n";
                            }
                            break;
                        case OpCodeEnum.StartBootloadProcess:
                            Result += ShowLastXMessages.ToString() + ". " + SettingsFile.BaseSettings.GetString("MSG030") + "\n";
                            break;
                        case OpCodeEnum.StartStackBootloadProcess:
                            Result += ShowLastXMessages.ToString() + ". " + SettingsFile.BaseSettings.GetString("MSG639") + "\n";
                            break;
                        case OpCodeEnum.DirectFileUploadPacket:
                            if (FileUpDisplayed)
                            {
                                ShowLastXMessages--;
                            }
                            else
                            {
                                FileUpDisplayed = !FileUpDisplayed;
                                Result += ShowLastXMessages.ToString() + ". " + SettingsFile.BaseSettings.GetString("MSG638") + "\n";
                            }
                            break;
                        case OpCodeEnum.DirectStartBootloadProcess:
                            Result += ShowLastXMessages.ToString() + ". " + SettingsFile.BaseSettings.GetString("MSG030") + "\n";
                            break;
                        case OpCodeEnum.DirectStartStackBootloadProcess:
                            Result += ShowLastXMessages.ToString() + ". " + SettingsFile.BaseSettings.GetString("MSG639") + "\n";
                            break;
                        case OpCodeEnum.LockUnlockNetwork:
                            if (CurrComm.LockNetwork)
                            {
                                Result += ShowLastXMessages.ToString() + ". " + SettingsFile.BaseSettings.GetString("MSG047") + "\n";                                
                            }
                            else
                            {
                                Result += ShowLastXMessages.ToString() + ". " + SettingsFile.BaseSettings.GetString("MSG640") + "\n";                                
                            }
                            break;
                        case OpCodeEnum.RequestLeaveNetwork:
                            Result += ShowLastXMessages.ToString() + ". " + SettingsFile.BaseSettings.GetString("MSG031") + "\n";
                            break;
                        case OpCodeEnum.ExtraDeveloppingActions:
                            if (CurrComm.GeneralUsedByte == (byte)DevelopmentCommandValues.LeaveNetworkAndTurnOff)
                            {
                                Result += ShowLastXMessages.ToString() + ". Leave Network and Turn Off\n";
                            }
                            break;
                        case OpCodeEnum.RefreshNetworkRoutingTables:
                            Result += ShowLastXMessages.ToString() + ". " + SettingsFile.BaseSettings.GetString("MSG049") + "\n";
                            break;

                        case OpCodeEnum.TurnOffDevice:
                            Result += ShowLastXMessages.ToString() + ". " + SettingsFile.BaseSettings.GetString("MSG970") + "\n";
                            break;
                        case OpCodeEnum.ResetDevice:
                            Result += ShowLastXMessages.ToString() + ". " + SettingsFile.BaseSettings.GetString("MSG969") + "\n";
                            break;
                        // Opcodes without a display text give back their number, so they do not
                        // use up one of the three slots.
                        default:
                            ShowLastXMessages--;
                            break;
                    }
                }
            }
            // Reads the list at the current index, so a command must be pending;
            // GetQueueStatusString checks this before calling.
            this.CurrentCommand = this.CommandList[this.CurrentCommandIndex];
            return Result;
        }
        public string GetQueueStatusString()
        {
            if (this.CurrentCommandIndex >= this.CommandList.Count)
            {
                return "";
            }
            this.CurrentCommand = this.CommandList[this.CurrentCommandIndex];
            if (CurrentCommand.CommandOpCode == OpCodeEnum.DownloadAll ||
                CurrentCommand.CommandOpCode == OpCodeEnum.DownloadUnsentData)
            {
                if (DataNetDeviceInfo != null && DataNetDeviceInfo.DeviceIconBox != null)
                {
                    return DataNetDeviceInfo.DeviceIconBox.QueueProgress.ToString() + "%";
                }
                return SettingsFile.BaseSettings.GetString("MSG626");
            }
            byte Progress = this.GetQueueProgress();
            return Progress.ToString() + "%";
        }
        /// <summary>
        /// Percentage of commands before the current index, truncated by the byte cast: index 1 of
        /// 3 gives 33.33 and then 33, index 3 of 12 gives 25.
        /// </summary>
        public byte GetQueueProgress()
        {
            return (byte)(((double)this.CurrentCommandIndex / this.CommandList.Count) * 100);
        }
        /// <summary>
        /// For an ordinary command it stores the command-based percentage in QueueProgress and
        /// shows it on the icon; for a download it switches the icon into download mode once, when
        /// it is not yet downloading. UpdateQueueProgressEvent is raised on every call that has a
        /// device, including after the last command, when the cache is null.
        /// </summary>
        private void UpdateProgress()
        {
            if (this.DataNetDeviceInfo == null)
            {
                return;
            }
            if (CurrentCommand != null)
            {
                if (CurrentCommand.CommandOpCode != OpCodeEnum.DownloadAll &&
                    CurrentCommand.CommandOpCode != OpCodeEnum.DownloadUnsentData)
                {
                    this.QueueProgress = (byte)(((double)this.CurrentCommandIndex / this.CommandList.Count) * 100);
                    if (this.DataNetDeviceInfo.DeviceIconBox != null)
                    {
                        this.DataNetDeviceInfo.DeviceIconBox.UpdateQueueProgress(this.QueueProgress, false);
                    }
                }
                else if (this.DataNetDeviceInfo.DeviceIconBox != null && 
                         this.DataNetDeviceInfo.DeviceIconBox.Downloading == false)
                {
                    this.DataNetDeviceInfo.DeviceIconBox.UpdateQueueProgress(0, true);
                }
            }

            UpdateQueueProgressEvent(this, new DataNetDeviceEventArgs(DataNetDeviceInfo));
        }
        /// <summary>
        /// Discards the queue: clears the icon's progress, unlinks the device from this queue and
        /// drops the list. Methods that test CommandList for null afterwards treat the queue as
        /// empty; GetCommandCount returns 0 and GetCommandQueueStatus reports QueueFailedToBeSent.
        /// </summary>
        public void DeleteQueue()
        {
            if (SettingsFile.BaseSettings.PrintDEBUGMessages)
            {
                InfoMessageEvent(this, new InfoMessageEventArgs("DeleteQueue()\n", false));
            }

            if (this.DataNetDeviceInfo != null && this.DataNetDeviceInfo.DeviceIconBox != null)
            {
                this.DataNetDeviceInfo.DeviceIconBox.UpdateQueueProgress(0);

                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    InfoMessageEvent(this, new InfoMessageEventArgs("DeleteQueue() - UpdateQueueProgress(0)\n", false));
                }
            }

            this.CurrentCommand = null;
            // After this the device no longer reaches this queue.
            this.DataNetDeviceInfo.CommandQueue = null;

            this.CommandList = null;
        }
        /// <summary>
        /// Looks for a bootload start anywhere in the list, completed commands included, but only
        /// while some command is still pending.
        /// </summary>
        public bool ContainFirmwareUpdateCommands()
        {
            if (this.CommandList == null || CurrentCommandIndex >= this.CommandList.Count)
            {
                return false;
            }
            return (this.CommandList.Find(delegate(CommandParameters CurrentCommand)
            {
                return CurrentCommand.CommandOpCode == OpCodeEnum.StartBootloadProcess ||
                       CurrentCommand.CommandOpCode == OpCodeEnum.DirectStartBootloadProcess ||
                       CurrentCommand.CommandOpCode == OpCodeEnum.StartStackBootloadProcess ||
                       CurrentCommand.CommandOpCode == OpCodeEnum.DirectStartStackBootloadProcess;
            }) != null);
        }

        /// <summary>
        /// Only DownloadUnsentData counts here, and only from the current index on; DownloadAll
        /// does not.
        /// </summary>
        public bool DownloadIsScheduled()
        {
            if (this.CommandList == null || CurrentCommandIndex >= this.CommandList.Count)
            {
                return false;
            }
            return CommandList.FindIndex(CurrentCommandIndex,
                delegate(CommandParameters CurrentCommand)
                {
                    return CurrentCommand.CommandOpCode == OpCodeEnum.DownloadUnsentData;
                }) >= 0;
        }

        /// <summary>
        /// Removes the first pending DownloadAll and then the first pending DownloadUnsentData from
        /// the list. A download that is the current command is removed only while it is still
        /// waiting.
        /// </summary>
        public void RemoveDownloadCommands()
        {
            if (this.CommandList == null || CurrentCommandIndex >= this.CommandList.Count)
            {
                return;
            }
            // Bit 0x80 of LoggerMode is cleared before the search, so it is cleared even when no
            // command is removed.
            DataNetDeviceInfo.LoggerMode &= (0xFF - 0x80);


            int DownloadIndex = CommandList.FindIndex(CurrentCommandIndex,
                delegate(CommandParameters CurrentCommandParameters)
                {
                    return CurrentCommandParameters.CommandOpCode == OpCodeEnum.DownloadAll;
                });
            // Without a pending DownloadAll the method ends here, so a DownloadUnsentData on its
            // own is left in place.
            if (DownloadIndex == -1)
            {
                return;
            }
            // A DownloadAll that is already in flight stops the whole removal, the later
            // DownloadUnsentData included.
            if (DownloadIndex == this.CurrentCommandIndex && this.QueueStatus != CommandQueueStatusEnum.WaitingToBeSent)
            {
                return;                
            }

            if (SettingsFile.BaseSettings.PrintDEBUGMessages)
            {
                InfoMessageEvent(this, new InfoMessageEventArgs(SettingsFile.BaseSettings.GetString("MSG773"), false));
            }

            // The removed command sits at or after the index, so later commands shift down and the
            // index then points at what followed it.
            this.CommandList.RemoveAt(DownloadIndex);
            // The removal may have left no pending command.
            if (this.CurrentCommandIndex >= this.CommandList.Count)
            {
                return;
            }
            DownloadIndex = CommandList.FindIndex(CurrentCommandIndex,
                delegate(CommandParameters CurrentCommandParameters)
                {
                    return CurrentCommandParameters.CommandOpCode == OpCodeEnum.DownloadUnsentData;
                });
            if (DownloadIndex == -1)
            {
                return;
            }
            if (DownloadIndex == this.CurrentCommandIndex && this.QueueStatus != CommandQueueStatusEnum.WaitingToBeSent)
            {
                return;
            }

            if (SettingsFile.BaseSettings.PrintDEBUGMessages)
            {
                InfoMessageEvent(this, new InfoMessageEventArgs(SettingsFile.BaseSettings.GetString("MSG774"), false));
            }

            this.CommandList.RemoveAt(DownloadIndex);
        }
        /// <summary>
        /// Clears a scheduled firmware update. DeviceState is first set from the cached command:
        /// DownloadUnsentDataBeforeFirmwareUpdate while an unsent-data download is cached there,
        /// Normal otherwise. Then the range from the first upload packet to the last bootload start
        /// is cut out of the list.
        /// </summary>
        public bool RemoveScheduledFirmwareUpdateCommands()
        {
            if (this.CommandList == null || CurrentCommandIndex >= this.CommandList.Count)
            {
                return false;
            }
            if (this.CurrentCommand != null && this.CurrentCommand.CommandOpCode == OpCodeEnum.DownloadUnsentData)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    InfoMessageEvent(this, new InfoMessageEventArgs("<><> " + DataNetDeviceInfo.GetLogInfoStampStr() + " - RemoveScheduledFirmwareUpdateCommands - DownloadUnsentData", false));
                }
                DataNetDeviceInfo.DeviceState = DeviceStateEnum.DownloadUnsentDataBeforeFirmwareUpdate;
            }
            else
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    InfoMessageEvent(this, new InfoMessageEventArgs("<><> " + DataNetDeviceInfo.GetLogInfoStampStr() + " - RemoveScheduledFirmwareUpdateCommands - Normal", false));
                }
                DataNetDeviceInfo.DeviceState = DeviceStateEnum.Normal;
            }
            // The range is searched over the whole list, including commands already completed.
            // The current index is adjusted after the removal so that it keeps pointing at the
            // next pending command.
            int StartRemoveIndex = this.CommandList.FindIndex(
                delegate(CommandParameters CurrentCommandParameters)
                {
                    return CurrentCommandParameters.CommandOpCode == OpCodeEnum.FileUploadPacket ||
                           CurrentCommandParameters.CommandOpCode == OpCodeEnum.DirectFileUploadPacket;
                });
            int EndRemoveIndex = this.CommandList.FindLastIndex(
               delegate(CommandParameters CurrentCommandParameters)
               {
                   return CurrentCommandParameters.CommandOpCode == OpCodeEnum.StartBootloadProcess ||
                          CurrentCommandParameters.CommandOpCode == OpCodeEnum.DirectStartBootloadProcess ||
                          CurrentCommandParameters.CommandOpCode == OpCodeEnum.StartStackBootloadProcess || 
                          CurrentCommandParameters.CommandOpCode == OpCodeEnum.DirectStartStackBootloadProcess;
               });
            // Nothing is removed unless an upload packet comes before a bootload start.
            if (StartRemoveIndex == -1 || EndRemoveIndex == -1 || StartRemoveIndex >= EndRemoveIndex)
            {
                return false;
            }
            // With [status, upload, upload, bootload, run], start is 1 and end 3, and three
            // commands go, leaving [status, run]. An index of 4 on run becomes 1; an index of 2
            // inside the range becomes 1 with status WaitingToBeSent, since run is still there to
            // send; an index before the range is unchanged.
            this.CommandList.RemoveRange(StartRemoveIndex, EndRemoveIndex - StartRemoveIndex + 1);
            if (this.CurrentCommandIndex > EndRemoveIndex)
            {
                this.CurrentCommandIndex -= EndRemoveIndex - StartRemoveIndex + 1;
            }
            else if (this.CurrentCommandIndex >= StartRemoveIndex)
            {
                this.CurrentCommandIndex = StartRemoveIndex;
                this.QueueStatus = StartRemoveIndex < this.CommandList.Count ? CommandQueueStatusEnum.WaitingToBeSent : CommandQueueStatusEnum.QueueWasSent;
            }
            if (DataNetDeviceInfo.DeviceState != DeviceStateEnum.DownloadUnsentDataBeforeFirmwareUpdate)
            {
                InfoMessageEvent(this, new InfoMessageEventArgs("RemoveScheduledFirmwareUpdateCommands - " + DataNetDeviceInfo.GetLogInfoStampStr() + " - Normal", false));
                DataNetDeviceInfo.DeviceState = DeviceStateEnum.Normal;
            }
            return false;
        }
        /// <summary>
        /// Only pending commands count, from the current index on.
        /// </summary>
        public bool ContainCommandOpCode(OpCodeEnum CommandOpCode)
        {
            if (this.CommandList == null || CurrentCommandIndex >= this.CommandList.Count)
            {
                return false;
            }
            return CommandList.FindIndex(CurrentCommandIndex,
                         delegate(CommandParameters CurrentCommand)
                         {
                             return CurrentCommand.CommandOpCode == CommandOpCode;
                         }) >= 0;
        }
        /// <summary>
        /// A run is expected if a RunLogger is pending, or if the last setup command in the list is
        /// still pending and has run bit 0x01 set in its DataLoggerMode. With no setup command
        /// FindLastIndex gives -1, which fails the range check. Only the three named setup opcodes
        /// are considered.
        /// </summary>
        public bool ContainRunCommand()
        {
            if (this.CommandList == null || this.CurrentCommandIndex >= this.CommandList.Count || this.CurrentCommandIndex < 0)
            {
                return false;
            }
            bool Result = CommandList.FindIndex(CurrentCommandIndex,
                         delegate(CommandParameters CurrentCommand)
                         {
                             return (CurrentCommand.CommandOpCode == OpCodeEnum.RunLogger);
                         }) >= 0;
            if (Result)
            {
                return true;
            }
            int TerminatingIndex = this.CommandList.FindLastIndex(
                         delegate(CommandParameters CurrentCommand)
                         {
                             return CurrentCommand.CommandOpCode == OpCodeEnum.SetupZigBeeDataLogger ||
                                    CurrentCommand.CommandOpCode == OpCodeEnum.MiniDataNetTemperatureHumiditySensorSetup ||
                                    CurrentCommand.CommandOpCode == OpCodeEnum.MiniDataNetTemperatureSensorSetup;
                         });
            if (TerminatingIndex < this.CommandList.Count && TerminatingIndex >= this.CurrentCommandIndex)
            {
                if ((CommandList[TerminatingIndex].DataLoggerMode & 0x01) != 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Mirror of ContainRunCommand: a pending StopLogger, or a still pending last setup command
        /// whose DataLoggerMode has bit 0x01 clear; a setup with mode 0x20 counts as a stop, one
        /// with 0x21 does not.
        /// </summary>
        public bool ContainStopCommand()
        {
            if (this.CommandList == null || CurrentCommandIndex >= this.CommandList.Count || CurrentCommandIndex < 0)
            {
                return false;
            }
            bool Result = CommandList.FindIndex(CurrentCommandIndex,
                        delegate(CommandParameters CurrentCommand)
                        {
                            return (CurrentCommand.CommandOpCode == OpCodeEnum.StopLogger);
                        }) >= 0;
            if (Result)
            {
                return true;
            }
            int TerminatingIndex = this.CommandList.FindLastIndex(
                         delegate(CommandParameters CurrentCommand)
                         {
                             return CurrentCommand.CommandOpCode == OpCodeEnum.SetupZigBeeDataLogger ||
                                    CurrentCommand.CommandOpCode == OpCodeEnum.MiniDataNetTemperatureHumiditySensorSetup ||
                                    CurrentCommand.CommandOpCode == OpCodeEnum.MiniDataNetTemperatureSensorSetup;
                         });
            if (TerminatingIndex < this.CommandList.Count && TerminatingIndex >= this.CurrentCommandIndex)
            {
                if ((CommandList[TerminatingIndex].DataLoggerMode & 0x01) == 0)
                {
                    return true;
                }
            }
            return false;        
        }

        /// <summary>
        /// The guard requires a pending command, but the search covers the whole list, so a file
        /// command that has already completed also counts.
        /// </summary>
        public bool ContainLoadDataFileCommand()
        {
            if (this.CommandList == null || this.CurrentCommandIndex >= this.CommandList.Count || this.CurrentCommandIndex < 0)
            {
                return false;
            }
            return CommandList.FindIndex(
                         delegate(CommandParameters CurrentCommand)
                         {
                             return (CurrentCommand.LoadDataFromFile);
                         }) >= 0;
        }

    }
}
