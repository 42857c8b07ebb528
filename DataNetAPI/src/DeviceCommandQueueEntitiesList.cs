/*
 * Keeps one DeviceCommandQueue per DataNetDevice in DeviceCommandQueueList and decides, each time
 * GetNextCommandInfo is polled, which queue may hand a command to the caller. The caller then
 * reports progress back through CommandWasSent, CommandWasReceived, FullAnswerWasReceived,
 * DownloadDataPacketWasReceived and DataFileWasLoaded; each finds the queue whose device matches
 * the given device and forwards the call to it. CommandQueueWaitForAck names the queue whose
 * command is still awaiting an acknowledgement, and while that queue reports WaitingForACK no
 * other queue is scanned. Queues that finish, fail or run out of retries are deleted and removed
 * during the scan. Their events, and the offline and alarm checks that follow, are re-raised to
 * subscribers of this list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using IxtaVex;
using IxtaVex.Devices;
using AuxiliaryLibrary;

namespace DataNetAPI
{
    /// <summary>
    /// Hidden from designer property grids and from IntelliSense listings. An instance owns the
    /// ordered list of per-device queues and the scheduling state shared between them: the
    /// awaited-ack queue, the device marked for a download or upload, the send pause, the
    /// routing-refresh time and the message sequence counter.
    /// </summary>
    [System.ComponentModel.Browsable(false), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class DeviceCommandQueueEntitiesList
    {
        /// <summary>
        /// Carries text messages. The list raises it directly when debug printing is on, and
        /// DispalyInfoMessage relays the queues' own messages through it.
        /// </summary>
        public delegate void InfoMessageEventHandler(object sender, InfoMessageEventArgs e);
        public event InfoMessageEventHandler InfoMessageEvent;

        /// <summary>
        /// Raised by GetNextCommandInfo after a queue reported QueueWasSent and has already been
        /// deleted and removed from the list.
        /// </summary>
        public delegate void QueueWasSentEventHandler(object sender, DataNetDeviceEventArgs e);
        public event QueueWasSentEventHandler QueueWasSentEvent;

        /// <summary>
        /// Re-raised from each queue's progress event, with this list as the sender instead of the
        /// queue.
        /// </summary>
        public delegate void UpdateQueueProgressEventHandler(object sender, DataNetDeviceEventArgs e);
        public event UpdateQueueProgressEventHandler UpdateQueueProgressEvent;

        /// <summary>
        /// Raised when a queue reports the device offline, and from the scan when a queue fails or
        /// runs out of retries and the device is not already Offline. The sender is the device
        /// itself, or the queue that raised it when relayed.
        /// </summary>
        public delegate void DeviceOfflineEventHandler(object sender, DataNetDeviceEventArgs e);
        public event DeviceOfflineEventHandler DeviceOfflineEvent;

        /// <summary>
        /// Relayed only from the coordinator's queue, because AddDeviceCommandQueue subscribes to
        /// NetworkLockChangedEvent for coordinator devices alone.
        /// </summary>
        public delegate void NetworkLockChangedEventHandler(object sender, EventArgs e);
        public event NetworkLockChangedEventHandler NetworkLockChangedEvent;

        /// <summary>
        /// Raised when a queue is dropped after a failure or after NoMoreRetries and the device has
        /// a DownloadStartTime other than DateTime.MinValue.
        /// </summary>
        public delegate void CheckDownloadedDataForAlarmEventHandler(object sender, DataNetDeviceEventArgs e);
        public event CheckDownloadedDataForAlarmEventHandler CheckDownloadedDataForAlarmEvent;

        /// <summary>
        /// One queue per device, found by comparing DataNetDeviceInfo with ==. Index order is scan
        /// order in GetNextCommandInfo. AddDeviceCommandQueue places a coordinator queue at index
        /// 0, high-priority queues directly behind it, and appends the rest.
        /// </summary>
        public List<DeviceCommandQueue> DeviceCommandQueueList = new List<DeviceCommandQueue>();        

        public List<DeviceCommandQueue> SimpleCommandsQueueList = new List<DeviceCommandQueue>();        
        public List<DeviceCommandQueue> ComplicatedCommandsQueueList = new List<DeviceCommandQueue>();         
                
        /// <summary>
        /// The queue whose command was last handed out to be sent. While it still reports
        /// WaitingForACK, GetNextCommandInfo returns WaitingForACK at once. CommandWasSent,
        /// DataFileWasLoaded and ResetWaitingForAck clear it, and so does any path that removes its
        /// queue from the scan.
        /// </summary>
        private DeviceCommandQueue CommandQueueWaitForAck;
        /// <summary>
        /// The device whose last command handed out was a download, file upload or bootload opcode.
        /// It is cleared when that device sends a different command, when its queue finishes, fails
        /// or runs out of retries, and when its queue raises DeviceUpdatesEvent.
        /// </summary>
        private DataNetDevice DownloadedOrUpdatedDataNetDeviceInfo;

        /// <summary>
        /// Assigned by the owner of this list. While this device is in WaitingForDfuStackInfo, the
        /// scan stops at the first queue belonging to any other device. It is also the device
        /// reported offline when any queue reports AckWasNotReceived.
        /// </summary>
        public DataNetDevice CoordinatorDataNetDeviceInfo;
        /// <summary>
        /// After the acknowledgement of a RefreshNetworkRoutingTables command, CommandWasSent
        /// blocks new sends for this 15-second span.
        /// </summary>
        public static readonly TimeSpan SilentTimeAfterRefresh = new TimeSpan(0, 0, 15);
        /// <summary>
        /// Starts at a fixed moment in the past, so the first WaitingToBeSent queue can send
        /// immediately. PauseSendingCommands moves it forward.
        /// </summary>
        private DateTime DontSendCommandsUntilTime = new DateTime(2000, 1, 1, 1, 1, 1);
        /// <summary>
        /// Default length of PauseSendingCommands() when no span is given: one second.
        /// </summary>
        public static readonly TimeSpan PauseTime = new TimeSpan(0, 0, 1);

        /// <summary>
        /// A RefreshNetworkRoutingTables command whose turn comes within one second of
        /// TimeOfRouteTablesRefresh is not sent on that scan and is retried later.
        /// </summary>
        public static readonly TimeSpan MinimumTimeBetweenRefreshes = new TimeSpan(0, 0, 1);

        /// <summary>
        /// Gates the second, download pass of GetNextCommandInfo. InitFirstRefreshProcess clears
        /// it. The scan sets it back to true once StartTime plus one minute lies in the past.
        /// </summary>
        private bool AllowHeavyDutyCommand = true;
        /// <summary>
        /// Reference time for the one-minute check that reopens AllowHeavyDutyCommand.
        /// </summary>
        private DateTime StartTime = DateTime.Now;
        private bool infunc;
        /// <summary>
        /// Next message sequence value to hand out. GetNewMessageSequence keeps it in the range 0
        /// to 239.
        /// </summary>
        private byte MessageSequenceIndex;
        /// <summary>
        /// Time of the last acknowledged routing-table refresh, used with
        /// MinimumTimeBetweenRefreshes. Example: acknowledged at time T, a refresh whose turn comes
        /// at T+0.5 s is deferred, while one at T+1.2 s is sent.
        /// </summary>
        public DateTime TimeOfRouteTablesRefresh;

        /// <summary>
        /// Because the refresh time starts at construction, a routing refresh reached within the
        /// first second is deferred once. The heavy-duty gate starts open.
        /// </summary>
        public DeviceCommandQueueEntitiesList()
        {
            TimeOfRouteTablesRefresh = DateTime.Now;
            DownloadedOrUpdatedDataNetDeviceInfo = null;
            infunc = false;
        }

        /// <summary>
        /// MinValue as the refresh time lets the first RefreshNetworkRoutingTables pass the
        /// interval check at once. The heavy pass is closed until the scan runs the StartTime
        /// check. Example: MinValue plus one minute is already in the past, so the first time the
        /// second pass is reached, AllowHeavyDutyCommand becomes true again.
        /// </summary>
        public void InitFirstRefreshProcess()
        {
            TimeOfRouteTablesRefresh = DateTime.MinValue;
            AllowHeavyDutyCommand = false;
            StartTime = DateTime.MinValue;
        }

        /// <summary>
        /// Only affects queues in WaitingToBeSent. Acks, answers, failures and completed queues are
        /// still processed while paused. Each call overwrites the previous end time, so a later,
        /// shorter pause can end an earlier, longer one sooner.
        /// </summary>
        public void PauseSendingCommands()
        {
            DontSendCommandsUntilTime = DateTime.Now + PauseTime;
            if (SettingsFile.BaseSettings.PrintDEBUGMessages)
            {
                InfoMessageEvent(this, new InfoMessageEventArgs(" =*= PauseSendingCommands until " + DontSendCommandsUntilTime.ToString() + "\n"));
            }
        }

        /// <summary>
        /// Same as the parameterless overload with a caller-chosen span. CommandWasSent uses it
        /// with SilentTimeAfterRefresh.
        /// </summary>
        public void PauseSendingCommands(TimeSpan PauseTimeSpan) 
        {
            DontSendCommandsUntilTime = DateTime.Now + PauseTimeSpan;
            if (SettingsFile.BaseSettings.PrintDEBUGMessages)
            {
                InfoMessageEvent(this, new InfoMessageEventArgs(" =*= PauseSendingCommands until " + DontSendCommandsUntilTime.ToString() + "\n"));
            }
        }

        /// <summary>
        /// Creates the queue for a device and positions it. A coordinator always goes to index 0. A
        /// high-priority queue goes to index 0, or to index 1 when a coordinator queue holds index
        /// 0. Everything else is appended. Example: [Coord, A, B] plus high-priority C gives
        /// [Coord, C, A, B]. The queue's events are then wired to this list. The device is read
        /// again after placement, so callers pass a non-null device, as AddCommandToQueue ensures.
        /// </summary>
        public DeviceCommandQueue AddDeviceCommandQueue(DataNetDevice DataNetDeviceInfo, bool HighPriority)
        {
            DeviceCommandQueue NewDeviceCommandQueue = new DeviceCommandQueue(DataNetDeviceInfo);
            if (DataNetDeviceInfo != null && DataNetDeviceInfo.DeviceType == DeviceTypeEnum.ZigBeeCoordinator)
            {
                DeviceCommandQueueList.Insert(0, NewDeviceCommandQueue);
            }
            else if (HighPriority && DeviceCommandQueueList.Count > 0)
            {
                // Keeps the coordinator in front of every high-priority queue.
                if (DeviceCommandQueueList[0].DataNetDeviceInfo.DeviceType == DeviceTypeEnum.ZigBeeCoordinator)
                {
                    DeviceCommandQueueList.Insert(1, NewDeviceCommandQueue);
                }
                else
                {
                    DeviceCommandQueueList.Insert(0, NewDeviceCommandQueue);
                }
            }
            else
            {
                DeviceCommandQueueList.Add(NewDeviceCommandQueue);
            }
            // Queue events are relayed to this list's subscribers. DeviceUpdatesEvent is handled
            // here by removing the queue that raised it.
            NewDeviceCommandQueue.InfoMessageEvent += new DeviceCommandQueue.InfoMessageEventHandler(DispalyInfoMessage);
            NewDeviceCommandQueue.UpdateQueueProgressEvent += new DeviceCommandQueue.UpdateQueueProgressEventHandler(NewDeviceCommandQueue_UpdateQueueProgressEvent);
            NewDeviceCommandQueue.DeviceOfflineEvent += new DeviceCommandQueue.DeviceOfflineEventHandler(NewDeviceCommandQueue_DeviceOfflineEvent);
            NewDeviceCommandQueue.DeviceUpdatesEvent += new DeviceCommandQueue.DeviceUpdatesEventHandler(NewDeviceCommandQueue_DeviceUpdatesEvent);
            // Only the coordinator's queue forwards network-lock changes.
            if (DataNetDeviceInfo.DeviceType == DeviceTypeEnum.ZigBeeCoordinator)
            {
                NewDeviceCommandQueue.NetworkLockChangedEvent += new DeviceCommandQueue.NetworkLockChangedEventHandler(NewDeviceCommandQueue_NetworkLockChangedEvent);
            }
            return NewDeviceCommandQueue;

        }

        /// <summary>
        /// Relays with the queue as the sender, unchanged.
        /// </summary>
        private void NewDeviceCommandQueue_NetworkLockChangedEvent(object sender, EventArgs e)
        {
            NetworkLockChangedEvent(sender, e);
        }

        /// <summary>
        /// Deletes and drops the queue that raised the event. Any sender that is not a
        /// DeviceCommandQueue is ignored. The download/update marker is released first if it names
        /// this event's device.
        /// </summary>
        private void NewDeviceCommandQueue_DeviceUpdatesEvent(object sender, DataNetDeviceEventArgs e)
        {
            if (sender == null || !(sender is DeviceCommandQueue))
            {
                return;
            }
            // Keeps the marker from naming a device whose queue is about to be removed.
            if (DownloadedOrUpdatedDataNetDeviceInfo == e.DataNetDeviceInfo)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages && InfoMessageEvent != null)
                {
                    InfoMessageEvent(this, new InfoMessageEventArgs(e.DataNetDeviceInfo.GetLogInfoStampStr() + " &&& NewDeviceCommandQueue_DeviceUpdatesEvent - (DownloadedOrUpdatedDataNetDeviceInfo = null)\n"));
                }
                DownloadedOrUpdatedDataNetDeviceInfo = null;
            }
            DeviceCommandQueue SomeDeviceCommandQueue = (DeviceCommandQueue)sender;
            SomeDeviceCommandQueue.DeleteQueue();
            DeviceCommandQueueList.Remove(SomeDeviceCommandQueue);
        }

        /// <summary>
        /// Passes the original sender through to subscribers.
        /// </summary>
        private void NewDeviceCommandQueue_DeviceOfflineEvent(object sender, DataNetDeviceEventArgs e)
        {
            DeviceOfflineEvent(sender, e);
        }

        /// <summary>
        /// Substitutes this list as the sender and keeps the queue's event arguments.
        /// </summary>
        private void NewDeviceCommandQueue_UpdateQueueProgressEvent(object sender, DataNetDeviceEventArgs e)
        {
            UpdateQueueProgressEvent(this, e);
        }

        /// <summary>
        /// Drops queue messages entirely unless debug printing is on, and keeps the queue as the
        /// sender when it does forward them.
        /// </summary>
        public void DispalyInfoMessage(object sender, InfoMessageEventArgs e)
        {
            if (SettingsFile.BaseSettings.PrintDEBUGMessages)
            {
                InfoMessageEvent(sender, e);
            }
        }

        /// <summary>
        /// Normal-priority form of AddCommandToQueue.
        /// </summary>
        public bool AddCommandToQueue(CommandParameters CommandP)
        {
            return AddCommandToQueue(CommandP, false);
        }

        /// <summary>
        /// Finds or creates the device's queue, optionally moves it forward, and appends the
        /// command. Returns true only when, after adding, the list holds exactly one queue and that
        /// queue holds exactly one command. In other words, the new command is the only pending
        /// work. False covers both ordinary queuing and every error, including a null device.
        /// </summary>
        public bool AddCommandToQueue(CommandParameters CommandP, bool HighPriority)
        {
            // Records the step reached, so the error message can say where an exception was
            // thrown.
            byte q = 0;
            DeviceCommandQueue CurrentDeviceCommandQueue = null;
            try
            {
                q = 1;
                if (CommandP.DataNetDeviceInfo == null)
                {
                    return false;
                }
                q = 2;
                // Looks for an existing queue by comparing each queue's device with the command's
                // device using ==.
                CurrentDeviceCommandQueue = DeviceCommandQueueList.Find(delegate(DeviceCommandQueue CurrentCommandQueue) {
                    return CurrentCommandQueue.DataNetDeviceInfo == CommandP.DataNetDeviceInfo;
                });

                q = 3;
                if (CurrentDeviceCommandQueue == null)
                {
                    q = 4;
                    CurrentDeviceCommandQueue = AddDeviceCommandQueue(CommandP.DataNetDeviceInfo, HighPriority);
                    q = 5;
                }
                else if (HighPriority)
                {
                    // Re-positions an existing queue by removing it and inserting it again.
                    // Example: [Coord, A, B, C] with C high-priority becomes [Coord, A, B] and
                    // then [Coord, C, A, B]. If the coordinator's own queue is moved, index 0 then
                    // holds another queue, so the coordinator is inserted back at index 0.
                    DeviceCommandQueueList.Remove(CurrentDeviceCommandQueue);
                    if (DeviceCommandQueueList.Count > 0)
                    {
                        if (DeviceCommandQueueList[0].DataNetDeviceInfo.DeviceType == DeviceTypeEnum.ZigBeeCoordinator)
                        {
                            DeviceCommandQueueList.Insert(1, CurrentDeviceCommandQueue);
                        }
                        else
                        {
                            DeviceCommandQueueList.Insert(0, CurrentDeviceCommandQueue);
                        }
                    }
                    else
                    {
                        // The moved queue was the only one, so it is simply added back.
                        DeviceCommandQueueList.Add(CurrentDeviceCommandQueue);
                    }
                }
                q = 6;
                CurrentDeviceCommandQueue.AddCommand(CommandP);
                q = 7;
                // Example: an empty list gains one new queue with one command, so the method
                // returns true. A second command for the same device raises the count to 2, so it
                // returns false.
                if (DeviceCommandQueueList.Count == 1 && CurrentDeviceCommandQueue.GetCommandCount() == 1)
                {
                    q = 8;
                    return true;
                }
                q = 9;
                return false;
            }
            catch (Exception exc)
            {
                // The step number and stack trace are logged, and a message box is shown only in
                // debug mode. The exception is swallowed, and the method reports false just like
                // an ordinary queued command.
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    InfoMessageEvent(this, new InfoMessageEventArgs("ERROR " + q.ToString() + " AddCommandToQueue \n" + exc.Message + "\nStackTrace = " + exc.StackTrace));
                }
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    MessageBox.Show("ERROR AddCommandToQueue\n" + exc.Message + "\nStackTrace = " + exc.StackTrace, SettingsFile.BaseSettings.ProductName);
                }
                return false;
            }
        }

        /// <summary>
        /// Handles the acknowledgement for a sent command. The device's queue is advanced, the
        /// awaited-ack slot is released if it held that queue, and an acknowledged routing refresh
        /// starts a silent period and records its time.
        /// </summary>
        public void CommandWasSent(CommandParameters CommandP)   
        {
            byte q = 0;
            DeviceCommandQueue CurrentDeviceCommandQueue = null;
            try
            {
                if (CommandP == null || CommandP.DataNetDeviceInfo == null)
                {
                    return;
                }
                q = 1;
                CurrentDeviceCommandQueue = DeviceCommandQueueList.Find(delegate(DeviceCommandQueue CurrentCommandQueue) {
                    return CurrentCommandQueue.DataNetDeviceInfo == CommandP.DataNetDeviceInfo;
                });
                q = 2;
                // A queue still in WaitingToBeSent has no command out, so an acknowledgement
                // arriving then is ignored. Ignoring it keeps the queue from skipping commands it
                // has not yet sent.
                if (CurrentDeviceCommandQueue != null && CurrentDeviceCommandQueue.QueueStatus == CommandQueueStatusEnum.WaitingToBeSent)
                {
                    q = 3;
                    if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                    {
                        InfoMessageEvent(this, new InfoMessageEventArgs("!!! IMPORTANT EVENT !!! THIS PROBABLY SOLVES A BUG THAT THE COMMUNICATION WITH THE RECEIVER GET STUCK AND THE SW CONTINUES TO TRY AFTER A FEW SECONDS THE RECEIVER SENDS ACK FOR ALL THE RETRIES AND BECAUSE THERE IS NO SEQUENCE IT EMPTIES THE QUEUE. IN THE BUG CURRENTLY IT CAUSE THE SW TO SKIP ALL THE REST OF THE QUEUE INCLUDING HELLO MESSAGE AFTER STRIKE!\n"));
                    }
                    return;
                }
                q = 4;
                // Only an existing queue is advanced. An unknown device is just logged.
                if (CurrentDeviceCommandQueue != null)
                {
                    q = 5;
                    CurrentDeviceCommandQueue.CommandWasSent();
                    q = 6;
                }
                else
                {
                    q = 7;
                    if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                    {
                        InfoMessageEvent(this, new InfoMessageEventArgs("AckMSGFunc - CurrentDeviceCommandQueue == null qqqqqqqqqqq\n"));
                    }
                    q = 8;
                }

                q = 9;
                // When no queue matched, CurrentDeviceCommandQueue is null, so this test is true
                // whenever nothing is awaited. The refresh branch below can then still run for an
                // unknown device.
                if (CommandQueueWaitForAck == CurrentDeviceCommandQueue)
                {
                    q = 10;
                    CommandQueueWaitForAck = null;
                    q = 11;
                    // After a routing refresh is acknowledged, nothing new is sent for
                    // SilentTimeAfterRefresh, and the time recorded here becomes the base for the
                    // MinimumTimeBetweenRefreshes check.
                    if (CommandP.CommandOpCode == OpCodeEnum.RefreshNetworkRoutingTables)
                    {
                        q = 12;
                        PauseSendingCommands(SilentTimeAfterRefresh);
                        q = 13;
                        TimeOfRouteTablesRefresh = DateTime.Now;
                        q = 14;
                    }
                }
            }
            catch (Exception exc)
            {
                // Errors are logged with the step number and swallowed. The caller gets no
                // indication of failure.
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    InfoMessageEvent(this, new InfoMessageEventArgs("ERROR " + q.ToString() + "AddCommandToQueue \n" + exc.Message + "\n"));
                }
            }
        }

        /// <summary>
        /// Forwards the received message to the device's queue. The queue fills WaitForMoreComm and
        /// CommandExecuted and returns the matched command. When the device has no queue, the
        /// result is null and both ref arguments keep the values the caller passed in.
        /// </summary>
        public CommandParameters CommandWasReceived(DataNetDevice DataNetDeviceInfo, byte MessageSequence, bool Received, ref bool WaitForMoreComm, ref CommandExecutedEnum CommandExecuted)
        {
            CommandParameters ReceivedCommandP;
            DeviceCommandQueue CurrentDeviceCommandQueue = DeviceCommandQueueList.Find(delegate(DeviceCommandQueue CurrentCommandQueue) {
                return CurrentCommandQueue.DataNetDeviceInfo == DataNetDeviceInfo;
            });
            if (CurrentDeviceCommandQueue != null)
            {
                ReceivedCommandP = CurrentDeviceCommandQueue.CommandWasReceived(MessageSequence, Received, ref WaitForMoreComm, ref CommandExecuted);
            }
            else
            {
                ReceivedCommandP = null;
            }
            return ReceivedCommandP;
        }

        /// <summary>
        /// Completes the current command of the device's queue. A device without a queue is
        /// ignored.
        /// </summary>
        public void FullAnswerWasReceived(DataNetDevice DataNetDeviceInfo)
        {
            DeviceCommandQueue CurrentDeviceCommandQueue = DeviceCommandQueueList.Find(delegate(DeviceCommandQueue CurrentCommandQueue) {
                return CurrentCommandQueue.DataNetDeviceInfo == DataNetDeviceInfo;
            });
            if (CurrentDeviceCommandQueue != null)
            {
                CurrentDeviceCommandQueue.FullAnswerWasReceived();
            }
        }

        /// <summary>
        /// Completes the current command only when the answer's address equals the current
        /// command's MemoryAddress. Example: the current command reads 0x100, so an answer reported
        /// for 0x80 leaves the queue waiting.
        /// </summary>
        public void FullAnswerWasReceived(DataNetDevice DataNetDeviceInfo, int MemoryAddress)
        {
            DeviceCommandQueue CurrentDeviceCommandQueue = DeviceCommandQueueList.Find(delegate(DeviceCommandQueue CurrentCommandQueue) {
                return CurrentCommandQueue.DataNetDeviceInfo == DataNetDeviceInfo;
            });
            if (CurrentDeviceCommandQueue != null)
            {
                CommandParameters ReqCommand = CurrentDeviceCommandQueue.GetCurrentCommand();
                if (ReqCommand != null && ReqCommand.MemoryAddress == MemoryAddress)
                {
                    CurrentDeviceCommandQueue.FullAnswerWasReceived();
                }
            }
        }
                
        /// <summary>
        /// Forwards a download data packet to the device's queue. LastPacket tells the queue
        /// whether this packet ends the transfer.
        /// </summary>
        public void DownloadDataPacketWasReceived(DataNetDevice DataNetDeviceInfo, bool LastPacket)
        {
            DeviceCommandQueue CurrentDeviceCommandQueue = DeviceCommandQueueList.Find(delegate(DeviceCommandQueue CurrentCommandQueue) {
                return CurrentCommandQueue.DataNetDeviceInfo == DataNetDeviceInfo;
            });
            if (CurrentDeviceCommandQueue != null)
            {
                CurrentDeviceCommandQueue.DownloadDataPacketWasReceived(LastPacket);
            }
        }

        /// <summary>
        /// Tells the device's queue that its data file was loaded, and releases the awaited-ack
        /// slot if that queue held it. With no matching queue and no awaited queue, null equals
        /// null, and the slot is set to null again with no change.
        /// </summary>
        public void DataFileWasLoaded(DataNetDevice DataNetDeviceInfo)
        {
            DeviceCommandQueue CurrentDeviceCommandQueue = DeviceCommandQueueList.Find(delegate(DeviceCommandQueue CurrentCommandQueue) {
                return CurrentCommandQueue.DataNetDeviceInfo == DataNetDeviceInfo;
            });
            if (CurrentDeviceCommandQueue != null)
            {
                CurrentDeviceCommandQueue.DataFileWasLoaded();
            }
            if (CommandQueueWaitForAck == CurrentDeviceCommandQueue)
            {
                CommandQueueWaitForAck = null;
            }
        }

        /// <summary>
        /// Returns the current value and then advances it, wrapping so that sequences run from 0 to
        /// 239 and never reach 240 to 255. Example: index 239 returns 239, the index becomes 240,
        /// which is above 239, so it resets to 0 and the next call returns 0.
        /// </summary>
        public byte GetNewMessageSequence()
        {
            byte TmpIndex;
            TmpIndex = MessageSequenceIndex++;
            if (MessageSequenceIndex > 239)
            {
                MessageSequenceIndex = 0;
            }
            return TmpIndex;
        }

        /// <summary>
        /// Releases the awaited-ack slot and asks every queue to reset its ack state, so the next
        /// scan is not held back by any pending acknowledgement.
        /// </summary>
        public void ResetWaitingForAck()
        {
            CommandQueueWaitForAck = null;
            for (int idxDeviceCommandQueue = 0; idxDeviceCommandQueue < DeviceCommandQueueList.Count; idxDeviceCommandQueue++)
            {
                DeviceCommandQueue CurrentDeviceCommandQueue = DeviceCommandQueueList[idxDeviceCommandQueue];
                CurrentDeviceCommandQueue.ResetAckState();
            }
        }

        /// <summary>
        /// Predicate for FindAll that selects queues whose device is set and is not the
        /// coordinator. Used to make every other queue wait for the routing table.
        /// </summary>
        private static bool FindQueuesThatAreNotCoordinator(DeviceCommandQueue CurrentDeviceCommandQueue)
        {
            return (CurrentDeviceCommandQueue.DataNetDeviceInfo != null &&
            CurrentDeviceCommandQueue.DataNetDeviceInfo.DeviceType != DeviceTypeEnum.ZigBeeCoordinator);
        }

        /// <summary>
        /// Polled by the caller to obtain the next command. When one is found, CommandP holds it
        /// with a fresh MessageSequence and QueueState is SendCurrentCommand. Otherwise QueueState
        /// is WaitingForACK, WaitingForReceivedMessage, WaitingForFullAnswer, or the default
        /// NoMoreCommands, depending on the last queue examined. The list is scanned in two passes
        /// from index 0. The first pass serves queues not waiting for a download or update. The
        /// second serves only those that are, and it is gated by AllowHeavyDutyCommand. Both passes
        /// are bounded by the limits in DataNetAPISettings. Finished, failed and exhausted queues
        /// are removed during the scan, which then restarts at index 0.
        /// </summary>
        public void GetNextCommandInfo(ref CommandParameters CommandP, ref CommandQueueListStateEnum QueueState)
        {
            // Step marker reported in the error message. Only the NoMoreRetries branch sets it.
            int q = 0;
            int idx = 0;
            try
            {
                // Guards against this method being entered again while it is still running. Every
                // return and the catch block set infunc back to false.
                if (infunc)
                {
                    return;
                }
                infunc = true;
                // Stays NoMoreCommands unless a later branch sets it, including the early returns
                // caused by the list limits, the coordinator DFU wait or the heavy-duty gate.
                QueueState = CommandQueueListStateEnum.NoMoreCommands;
                if (DeviceCommandQueueList.Count == 0)
                {
                    infunc = false;
                    return;
                }
                // While the awaited queue still reports WaitingForACK, nothing else is scanned or
                // sent.
                if (CommandQueueWaitForAck != null)
                {
                    idx = DeviceCommandQueueList.FindIndex(delegate(DeviceCommandQueue DeviceCommandQueue)
                    {
                        return DeviceCommandQueue == CommandQueueWaitForAck;
                    });
                    // The awaited queue exists but is no longer waiting, so scanning starts at
                    // index 0. If it is gone, FindIndex returns -1, which is corrected to 0 below.
                    if (idx >= 0 && idx < DeviceCommandQueueList.Count)
                    {
                        CommandQueueStatusEnum tmpCommandQueueStatus = DeviceCommandQueueList[idx].GetCommandQueueStatus();
                        if (tmpCommandQueueStatus == CommandQueueStatusEnum.WaitingForACK)
                        {
                            if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                            {
                                InfoMessageEvent(this, new InfoMessageEventArgs(DeviceCommandQueueList[idx].DataNetDeviceInfo.GetLogInfoStampStr() + " --- WaitingForCoordinatorAck\n"));
                            }
                            QueueState = CommandQueueListStateEnum.WaitingForACK;
                            infunc = false;
                            return;
                        }
                        idx = 0;
                    }
                }
                if (idx < 0)
                {
                    idx = 0;
                }
                // Limits on how many queues one call may examine. tmpAttemptsCounter keeps its
                // first-pass value in the second pass, where it is checked again but not
                // increased.
                int tmpAttemptsCounter = 0;
                int tmpDownloadAttemptsCounter = 0;
                // Cleared, then overwritten with each examined queue's current command. A call
                // that sends nothing can therefore return the last examined queue's command rather
                // than null.
                CommandP = null;

                // Pass 0 is the first pass and pass 1 is the download/update pass. The same idx is
                // reused and reset to 0 between passes.
                for (int fastRun = 0; fastRun < 2; fastRun++)
                {
                    bool fastRunBool = fastRun == 0;
                    for (; idx < DeviceCommandQueueList.Count; )
                    {
                        DeviceCommandQueue CurrentDeviceCommandQueue = DeviceCommandQueueList[idx];
                        DataNetDevice CurrentDataNetDevice = CurrentDeviceCommandQueue.DataNetDeviceInfo;

                        // While the coordinator waits for DFU stack info, the scan stops at the
                        // first queue that belongs to any other device. Because the coordinator
                        // queue sits at index 0, it is still served.
                        if (
                            (CoordinatorDataNetDeviceInfo != null) &&
                            (CoordinatorDataNetDeviceInfo.DeviceState == DeviceStateEnum.WaitingForDfuStackInfo) &&
                            (CoordinatorDataNetDeviceInfo != CurrentDataNetDevice)
                            )
                        {
                            infunc = false;
                            return;
                        }

                        // A device that left the network has its queue cancelled before its status
                        // is read, so the switch below acts on the cancelled state.
                        if (CurrentDataNetDevice.LeftNetwork)
                        {
                            if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                            {
                                InfoMessageEvent(this, new InfoMessageEventArgs("GetNextCommandInfo - LeftNetwork\n"));
                            }
                            CurrentDeviceCommandQueue.CancelQueue();
                            CurrentDataNetDevice.UpdateIconState();
                        }
                        CommandQueueStatusEnum CommandQueue = CurrentDeviceCommandQueue.GetCommandQueueStatus();
                        if (fastRunBool)
                        {
                            // Each first-pass queue that gets past the download check counts
                            // toward MaximumCommandsToHandle, including the route-table skips.
                            if (tmpAttemptsCounter >= SettingsFile.DataNetAPISettings.MaximumCommandsToHandle)
                            {
                                infunc = false;
                                return;
                            }
                            // Download and update queues are left to the second pass and are not
                            // counted here.
                            if (CurrentDeviceCommandQueue.WaitsForDownloadOrUpdated())
                            {
                                idx++;
                                continue;
                            }
                            else if (CurrentDeviceCommandQueue.CheckIfWaitForRouteTable())
                            {
                                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                                {
                                    InfoMessageEvent(this, new InfoMessageEventArgs("$$$$$$$ WaitForRouteTable (" + CurrentDeviceCommandQueue.DataNetDeviceInfo.GetLogInfoStampStr() + ")\n"));
                                }
                                idx++;
                                tmpAttemptsCounter++;
                                continue;
                            }
                            else
                            {
                                CommandQueue = CurrentDeviceCommandQueue.GetCommandQueueStatus();
                            }
                            tmpAttemptsCounter++;
                        }
                        else
                        {
                            // The second pass stops when either the general limit or the
                            // download/firmware limit is reached.
                            if (tmpAttemptsCounter >= SettingsFile.DataNetAPISettings.MaximumCommandsToHandle ||
                                tmpDownloadAttemptsCounter >= SettingsFile.DataNetAPISettings.MaximumDownloadFirmwareCommandsToHandle)
                            {
                                infunc = false;
                                return;
                            }
                            if (!AllowHeavyDutyCommand)
                            {
                                // Keeps the heavy pass closed until one minute after StartTime,
                                // then opens it for good.
                                if (StartTime + new TimeSpan(0, 1, 0) > DateTime.Now)
                                {
                                    infunc = false;
                                    return;
                                }
                                AllowHeavyDutyCommand = true;
                            }
                            // Mirror of the first pass: only queues waiting for a download or
                            // update are served here.
                            if (!CurrentDeviceCommandQueue.WaitsForDownloadOrUpdated())
                            {
                                idx++;
                                continue;
                            }
                            else if (CurrentDeviceCommandQueue.CheckIfWaitForRouteTable())
                            {
                                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                                {
                                    InfoMessageEvent(this, new InfoMessageEventArgs("$$$$$$$ WaitForRouteTable (" + CurrentDeviceCommandQueue.DataNetDeviceInfo.GetLogInfoStampStr() + ")\n"));
                                }
                                idx++;
                                // Route-table waits in this pass count against the download limit.
                                tmpDownloadAttemptsCounter++;
                                continue;
                            }
                            else
                            {
                                CommandQueue = CurrentDeviceCommandQueue.GetCommandQueueStatus();
                            }
                            tmpDownloadAttemptsCounter++;
                        }

                        // Taken before the switch, so the failure branches can inspect the command
                        // that was pending.
                        CommandP = CurrentDeviceCommandQueue.GetCurrentCommand();
                        switch (CommandQueue)
                        {
                            // The queue is dropped through FailedToSend, which resets idx to 0,
                            // and the coordinator is additionally reported offline when one is
                            // known.
                            case CommandQueueStatusEnum.AckWasNotReceived:
                                FailedToSend(CurrentDataNetDevice, ref CurrentDeviceCommandQueue, ref idx);
                                if (CoordinatorDataNetDeviceInfo != null)
                                {
                                    DeviceOfflineEvent(CoordinatorDataNetDeviceInfo, new DataNetDeviceEventArgs(CoordinatorDataNetDeviceInfo));
                                }
                                break;
                            case CommandQueueStatusEnum.QueueFailedToBeSent:
                                // A failed repeater transmission-level test is shown to the user
                                // with the device's serial number before the queue is dropped.
                                if (CommandP != null &&
                                    CommandP.CommandOpCode == OpCodeEnum.RequestRepeaterTransmissionLevelTest)
                                {
                                    string DataStr = "Serial Number: " + CurrentDataNetDevice.SerialNumber.ToString() + "\n";
                                    DataStr += "Transmission Test FAILED\n";
                                    MessageBox.Show(DataStr);
                                }
                                FailedToSend(CurrentDataNetDevice, ref CurrentDeviceCommandQueue, ref idx);
                                break;
                            // The queue is complete. The markers are released, progress is shown
                            // as 100, and the queue is deleted and removed. The scan restarts at
                            // index 0 and continues after QueueWasSentEvent is raised.
                            case CommandQueueStatusEnum.QueueWasSent:
                                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                                {
                                    InfoMessageEvent(this, new InfoMessageEventArgs("+ " + CurrentDataNetDevice.GetLogInfoStampStr() + " +++ QueueWasSent\n"));
                                }
                                if (DownloadedOrUpdatedDataNetDeviceInfo == CurrentDataNetDevice)
                                {
                                    if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                                    {
                                        InfoMessageEvent(this, new InfoMessageEventArgs("+ " + CurrentDataNetDevice.GetLogInfoStampStr() + " &&& QueueWasSent - (DownloadedOrUpdatedDataNetDeviceInfo = null)\n"));
                                    }
                                    DownloadedOrUpdatedDataNetDeviceInfo = null;
                                }
                                if (CommandQueueWaitForAck == CurrentDeviceCommandQueue)
                                {
                                    CommandQueueWaitForAck = null;
                                }
                                if (CurrentDataNetDevice != null)
                                {
                                    if (CurrentDataNetDevice.DeviceIconBox != null)
                                    {
                                        CurrentDataNetDevice.DeviceIconBox.UpdateQueueProgress(100);
                                    }
                                }
                                // Reset is called only when this is the only queue left in the
                                // list, before it is deleted.
                                if (DeviceCommandQueueList.Count == 1)
                                {
                                    CurrentDeviceCommandQueue.Reset();
                                }
                                CurrentDeviceCommandQueue.DeleteQueue();
                                DeviceCommandQueueList.Remove(CurrentDeviceCommandQueue);
                                idx = 0;
                                QueueWasSentEvent(this, new DataNetDeviceEventArgs(CurrentDataNetDevice));
                                break;
                            case CommandQueueStatusEnum.WaitingToBeSent:
                                // While a pause is active the queue is skipped, and later queues
                                // can still be examined.
                                if (DontSendCommandsUntilTime <= DateTime.Now)
                                {
                                    CommandP = CurrentDeviceCommandQueue.GetNextCommand();
                                    if (CommandP != null)
                                    {
                                        // A routing refresh makes every non-coordinator queue wait
                                        // for the route table, but only if the last acknowledged
                                        // refresh is more than MinimumTimeBetweenRefreshes old.
                                        // Otherwise the queue's ack state is reset and the refresh
                                        // is not sent on this scan.
                                        if (CommandP.CommandOpCode == OpCodeEnum.RefreshNetworkRoutingTables)
                                        {
                                            if (TimeOfRouteTablesRefresh + MinimumTimeBetweenRefreshes < DateTime.Now)
                                            {
                                                List<DeviceCommandQueue> tmpCommandQueues = DeviceCommandQueueList.FindAll(FindQueuesThatAreNotCoordinator);
                                                foreach (DeviceCommandQueue tmpCommandQueue in tmpCommandQueues)
                                                {
                                                    tmpCommandQueue.SetWaitForRouteTable();
                                                }                                                                                                
                                            }
                                            else
                                            {
                                                CurrentDeviceCommandQueue.ResetAckState();
                                                idx++;
                                                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                                                {
                                                    InfoMessageEvent(this, new InfoMessageEventArgs("^@^@^@^@^@^ RefreshNetworkRoutingTables AGAIN\n"));
                                                }
                                                break;
                                            }
                                        }
                                        if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                                        {
                                            InfoMessageEvent(this, new InfoMessageEventArgs("+ " + CurrentDataNetDevice.GetLogInfoStampStr() + " +++ WaitingToBeSent (" + CommandP.CommandOpCode.ToString() + ")\n"));
                                        }
                                        // Download, file-upload and bootload commands mark this
                                        // device as the one being downloaded or updated.
                                        if (CommandP.CommandOpCode == OpCodeEnum.DownloadUnsentData ||

                                            CommandP.CommandOpCode == OpCodeEnum.FileUploadPacket ||
                                            CommandP.CommandOpCode == OpCodeEnum.DirectFileUploadPacket ||

                                            CommandP.CommandOpCode == OpCodeEnum.StartBootloadProcess ||
                                            CommandP.CommandOpCode == OpCodeEnum.DirectStartBootloadProcess ||
                                            CommandP.CommandOpCode == OpCodeEnum.StartStackBootloadProcess ||
                                            CommandP.CommandOpCode == OpCodeEnum.DirectStartStackBootloadProcess)
                                        {
                                            if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                                            {
                                                InfoMessageEvent(this, new InfoMessageEventArgs("+ " + CurrentDataNetDevice.GetLogInfoStampStr() + " &&&&&& WaitingToBeSent - (DownloadedOrUpdatedDataNetDeviceInfo = DataNetDeviceInfo)\n"));
                                            }
                                            DownloadedOrUpdatedDataNetDeviceInfo = CurrentDataNetDevice;
                                        }
                                        else if (CurrentDataNetDevice == DownloadedOrUpdatedDataNetDeviceInfo)
                                        {
                                            if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                                            {
                                                InfoMessageEvent(this, new InfoMessageEventArgs("+ " + CurrentDataNetDevice.GetLogInfoStampStr() + " &&& SendCurrentCommand - (DownloadedOrUpdatedDataNetDeviceInfo = null)\n"));
                                            }
                                            DownloadedOrUpdatedDataNetDeviceInfo = null;
                                        }
                                        // The sending queue becomes the awaited queue, so the next
                                        // call returns WaitingForACK until an ack, an answer or a
                                        // reset releases it.
                                        CommandQueueWaitForAck = CurrentDeviceCommandQueue;
                                        CommandP.MessageSequence = GetNewMessageSequence();
                                        QueueState = CommandQueueListStateEnum.SendCurrentCommand;
                                        infunc = false;
                                        return;
                                    }
                                    // The queue had no further command. Its device's mark is
                                    // released and the scan moves on.
                                    if (DownloadedOrUpdatedDataNetDeviceInfo == CurrentDataNetDevice)
                                    {
                                        if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                                        {
                                            InfoMessageEvent(this, new InfoMessageEventArgs("+ " + CurrentDataNetDevice.GetLogInfoStampStr() + " &&& WaitingToBeSent - (DownloadedOrUpdatedDataNetDeviceInfo = null)\n"));
                                        }
                                        DownloadedOrUpdatedDataNetDeviceInfo = null;
                                    }
                                }
                                idx++;
                                break;
                            // Another queue is already waiting for an acknowledgement, so the scan
                            // ends with WaitingForACK.
                            case CommandQueueStatusEnum.WaitingForACK:
                                CommandP = CurrentDeviceCommandQueue.GetCurrentCommand();
                                if (CommandP !=null && SettingsFile.BaseSettings.PrintDEBUGMessages)
                                {
                                    InfoMessageEvent(this, new InfoMessageEventArgs("+ " + CurrentDataNetDevice.GetLogInfoStampStr() + " +++ WaitingForCoordinatorAck (" + CommandP.CommandOpCode.ToString() + ")\n"));
                                }
                                QueueState = CommandQueueListStateEnum.WaitingForACK;
                                idx++;
                                infunc = false;
                                return;
                            case CommandQueueStatusEnum.WaitingForLoadDataFile:
                                // When this queue has a current command, it is returned as
                                // SendCurrentCommand without a new sequence number. Without one,
                                // QueueState stays WaitingForACK and the scan continues.
                                CommandP = CurrentDeviceCommandQueue.GetCurrentCommand();
                                QueueState = CommandQueueListStateEnum.WaitingForACK;
                                if (CommandP != null)
                                {
                                    if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                                    {
                                        InfoMessageEvent(this, new InfoMessageEventArgs("+ " + CurrentDataNetDevice.GetLogInfoStampStr() + " +++ WaitingForLoadDataFile (" + CommandP.CommandOpCode.ToString() + ")\n"));
                                    }
                                    QueueState = CommandQueueListStateEnum.SendCurrentCommand;
                                    // Releases the awaited-ack slot, so the next call is not held
                                    // by this queue.
                                    if (CommandQueueWaitForAck == CurrentDeviceCommandQueue)
                                    {
                                        CommandQueueWaitForAck = null;
                                    }
                                    infunc = false;
                                    return;
                                }
                                idx++;
                                break;
                            case CommandQueueStatusEnum.WaitingForReceivedMessage:
                                // Records the state and keeps scanning. A later queue can still
                                // overwrite QueueState or return a command.
                                CommandP = CurrentDeviceCommandQueue.GetCurrentCommand();
                                if (CommandP != null && SettingsFile.BaseSettings.PrintDEBUGMessages)
                                {
                                    InfoMessageEvent(this, new InfoMessageEventArgs("+ " + CurrentDataNetDevice.GetLogInfoStampStr() + " +++ WaitingForReceivedMessage (" + CommandP.CommandOpCode.ToString() + ")\n"));
                                }
                                QueueState = CommandQueueListStateEnum.WaitingForReceivedMessage;
                                idx++;
                                break;
                            case CommandQueueStatusEnum.WaitingForFullAnswer:
                                // Same as the received-message case, but for queues waiting for a
                                // complete answer.
                                CommandP = CurrentDeviceCommandQueue.GetCurrentCommand();
                                if (CommandP != null && SettingsFile.BaseSettings.PrintDEBUGMessages)
                                {
                                    InfoMessageEvent(this, new InfoMessageEventArgs("+ " + CurrentDataNetDevice.GetLogInfoStampStr() + " +++ WaitingForFullAnswer (" + CommandP.CommandOpCode.ToString() + ")\n"));
                                }
                                QueueState = CommandQueueListStateEnum.WaitingForFullAnswer;
                                idx++;
                                break;
                            case CommandQueueStatusEnum.NoMoreRetries:
                                // Retries are exhausted. The markers are released, the device is
                                // reported offline if it is not already, and the queue is deleted
                                // and removed. The scan restarts at index 0, and the alarm check
                                // runs if a download had started.
                                CommandP = null;
                                idx++;
                                q = 1;
                                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                                {
                                    InfoMessageEvent(this, new InfoMessageEventArgs("+ " + CurrentDataNetDevice.GetLogInfoStampStr() + " &&& NoMoreRetries - (DownloadedOrUpdatedDataNetDeviceInfo = null)\n"));
                                }
                                q = 2;
                                if (DownloadedOrUpdatedDataNetDeviceInfo == CurrentDataNetDevice)
                                {
                                    DownloadedOrUpdatedDataNetDeviceInfo = null;
                                }
                                q = 3;
                                if (CommandQueueWaitForAck == CurrentDeviceCommandQueue)
                                {
                                    CommandQueueWaitForAck = null;
                                }
                                q = 4;
                                if (DeviceCommandQueueList.Count == 1)
                                {
                                    CurrentDeviceCommandQueue.Reset();
                                }
                                q = 5;
                                // Offline is raised only on the change from online, so an already
                                // offline device does not trigger repeated events.
                                if (!CurrentDeviceCommandQueue.DataNetDeviceInfo.Offline)
                                {
                                    q = 6;
                                    if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                                    {
                                        InfoMessageEvent(this, new InfoMessageEventArgs("OFFLINE!!! NoMoreRetries - " + CurrentDataNetDevice.GetLogInfoStampStr() + " - " + CurrentDataNetDevice.LastCommunicationTime.ToString(SettingsFile.BaseSettings.DateTimeFormat) + "\n"));
                                    }
                                    q = 7;
                                    q = 8;
                                    DeviceOfflineEvent(CurrentDeviceCommandQueue.DataNetDeviceInfo, new DataNetDeviceEventArgs(CurrentDeviceCommandQueue.DataNetDeviceInfo));
                                    q = 9;
                                    q = 10;
                                }
                                q = 11;
                                CurrentDeviceCommandQueue.DataNetDeviceInfo.UpdateIconState();
                                q = 12;
                                q = 13;
                                CurrentDeviceCommandQueue.DeleteQueue();
                                q = 14;
                                DeviceCommandQueueList.Remove(CurrentDeviceCommandQueue);
                                q = 15;
                                idx = 0;
                                q = 16;
                                // SendCurrentCommand always returns at once, so QueueState is
                                // never SendCurrentCommand here and this assignment has no effect
                                // on what the caller receives.
                                if (QueueState == CommandQueueListStateEnum.SendCurrentCommand)
                                {
                                    QueueState = CommandQueueListStateEnum.NoMoreCommands;
                                }
                                q = 17;
                                // A DownloadStartTime other than DateTime.MinValue means a
                                // download had begun, so subscribers can check the partly
                                // downloaded data.
                                if (CurrentDataNetDevice.DownloadStartTime != DateTime.MinValue)
                                {
                                    CheckDownloadedDataForAlarmEvent(this, new DataNetDeviceEventArgs(CurrentDataNetDevice));
                                }
                                q = 18;
                                break;
                            default:
                                // Any other status is skipped.
                                idx++;
                                break;
                        }
                    }
                    // The second pass always starts from the head of the list.
                    idx = 0;
                }

                infunc = false;
            }
            catch (Exception exc)
            {
                // Without this reset, one exception would make every later call return at the
                // guard and nothing more would be sent.
                infunc = false;
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    InfoMessageEvent(this, new InfoMessageEventArgs("ERROR GetNextCommandInfo " + q.ToString() + "\r\n" + exc.Message + "\r\n"));
                }
            }
        }

        /// <summary>
        /// Drops a queue that failed. It releases the download mark and the awaited-ack slot,
        /// deletes and removes the queue, and sets the caller's scan index to 0. It then marks an
        /// interrupted firmware update, reports the device offline if needed, refreshes its icon
        /// and triggers the alarm check for a started download.
        /// </summary>
        private void FailedToSend(DataNetDevice DataNetDeviceInfo, ref DeviceCommandQueue CurrentDeviceCommandQueue, ref int DeviceCommandQueueIndex) 
        {
            if (SettingsFile.BaseSettings.PrintDEBUGMessages)
            {
                InfoMessageEvent(this, new InfoMessageEventArgs("+ " + DataNetDeviceInfo.GetLogInfoStampStr() + " QueueFailedToBeSent\n"));
                InfoMessageEvent(this, new InfoMessageEventArgs(DataNetDeviceInfo.GetLogInfoStampStr() + " +++ QueueFailedToBeSent\n"));
            }
            if (DownloadedOrUpdatedDataNetDeviceInfo == DataNetDeviceInfo)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages && InfoMessageEvent != null)
                {
                    InfoMessageEvent(this, new InfoMessageEventArgs("+ " + DataNetDeviceInfo.GetLogInfoStampStr() + " &&& QueueFailedToBeSent - (DownloadedOrUpdatedDataNetDeviceInfo = null)\n"));
                }
                DownloadedOrUpdatedDataNetDeviceInfo = null;
            }
            if (CommandQueueWaitForAck == CurrentDeviceCommandQueue)
            {
                CommandQueueWaitForAck = null;
            }
            // Reset is called only when this is the only queue in the list, before it is deleted.
            if (DeviceCommandQueueList.Count == 1)
            {
                CurrentDeviceCommandQueue.Reset();
            }
            CurrentDeviceCommandQueue.DeleteQueue();
            DeviceCommandQueueList.Remove(CurrentDeviceCommandQueue);
            DeviceCommandQueueIndex = 0;
            // Any state other than Normal or Initial is overwritten with FailedToUpdateFirmware.
            // Example: a device in WaitingForDfuStackInfo whose queue fails ends as
            // FailedToUpdateFirmware.
            if (DataNetDeviceInfo.DeviceState != DeviceStateEnum.Normal && DataNetDeviceInfo.DeviceState != DeviceStateEnum.Initial)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    InfoMessageEvent(this, new InfoMessageEventArgs("<><> " + DataNetDeviceInfo.GetLogInfoStampStr() + " - GetNextCommandInfo - FailedToUpdateFirmware"));
                }
                DataNetDeviceInfo.DeviceState = DeviceStateEnum.FailedToUpdateFirmware;
            }
            // The offline event fires only when the device is not already Offline.
            if (!DataNetDeviceInfo.Offline)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    InfoMessageEvent(this, new InfoMessageEventArgs("OFFLINE!!! QueueFailedToBeSent - " + DataNetDeviceInfo.GetLogInfoStampStr() + " - " + DataNetDeviceInfo.LastCommunicationTime.ToString(SettingsFile.BaseSettings.DateTimeFormat) + "\n"));
                }
                DeviceOfflineEvent(DataNetDeviceInfo, new DataNetDeviceEventArgs(DataNetDeviceInfo));
            }
            DataNetDeviceInfo.UpdateIconState();
            // As in the NoMoreRetries branch, a started download triggers the alarm check even
            // though the queue failed.
            if (DataNetDeviceInfo.DownloadStartTime != DateTime.MinValue)
            {
                CheckDownloadedDataForAlarmEvent(this, new DataNetDeviceEventArgs(DataNetDeviceInfo));
            }
        }        
    }
}
