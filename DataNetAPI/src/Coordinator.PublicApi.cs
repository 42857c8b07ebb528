/*
 * Turns API requests into coordinator commands and raw radio frames. Most public methods check the
 * target device (null, offline, coordinator or repeater, run state) and return INVALID_OPERATION
 * or false; otherwise they enqueue commands through AddCommandToQueue, so the order of those calls
 * sets the order of the queued commands. The private senders build frames themselves and write
 * them straight to SerialPortM: opcode, destination network ID, a source route that
 * InsertRouteTable builds from the ParentDataNetDeviceInfo chain, a sequence byte, then length and
 * CRC from AddLengthAndCRC. Alarm handling keeps MinimumOneDeviceIsInAlarmOn in step with the
 * per-device AlarmStatus flags and raises the device and network events.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;
using System.Globalization;
using AuxiliaryLibrary;
using AuxiliaryLibrary.Tools;
using IxtaVex;
using IxtaVex.Devices;
using IxtaVex.Sensors;

using SysInfo;

namespace DataNetAPI
{
    public partial class Coordinator
    {
        /// <summary>
        /// Appends a source route to CommandByteList: a hop count byte, then each intermediate
        /// hop's NetworkID. It walks ParentDataNetDeviceInfo upward from the device's parent and
        /// stops at a null parent or at the coordinator, so the target itself is never part of the
        /// route. Example: target 0x1234, whose parent is router 0xABCD, whose parent is the
        /// coordinator, gives hop count 1, then 0xCD, 0xAB. A device whose parent is the
        /// coordinator or null gives just a 0 count.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        private bool InsertRouteTable(DataNetDevice DataNetDeviceInfo, ref List<byte> CommandByteList)
        {
            // step records the last stage reached, so the catch block can log where an exception
            // was thrown.
            int step = 0;
            try
            {
                DataNetDevice CurrentDetectedDevice = DataNetDeviceInfo.ParentDataNetDeviceInfo;
                // InsertIndex remembers where the list ended before any route bytes, so the
                // failure path can put its zero hop count where the route would have started.
                int InsertIndex = CommandByteList.Count;
                int ErrorCounter = 0;
                // Hops are gathered in a separate list first, because the hop count byte has to
                // come before them and is known only once the walk ends.
                List<byte> RouteByteList = new List<byte>();
                step = 1;
                while (CurrentDetectedDevice != null && CurrentDetectedDevice.DeviceType != DeviceTypeEnum.ZigBeeCoordinator)
                {
                    step = 2;
                    // Hop IDs go low byte first, then high byte. This is the opposite order from
                    // the destination ID that callers write ahead of the route.
                    RouteByteList.Add((byte)(CurrentDetectedDevice.NetworkID % 0x100));
                    step = 3;
                    RouteByteList.Add((byte)(CurrentDetectedDevice.NetworkID / 0x100));
                    step = 4;
                    CurrentDetectedDevice = CurrentDetectedDevice.ParentDataNetDeviceInfo;
                    step = 5;
                    ErrorCounter++;
                    step = 6;
                    // Caps the walk at ten hops. A longer or cyclic parent chain trips this on the
                    // eleventh iteration.
                    if (ErrorCounter > 10)
                    {
                        step = 7;
                        step = 8;
                        // On overflow the collected hops are dropped and the frame gets a single 0
                        // hop count, so the route field keeps its shape. The false result lets
                        // callers log the bad table.
                        CommandByteList.Insert(InsertIndex, 0);
                        step = 9;
                        WriteToLog("Error InsertRouteTable 9876543210 " + DataNetDeviceInfo.GetLogInfoStampStr() + "\n");
                        step = 91;
                        PrintTableRoute(DataNetDeviceInfo); 
                        step = 10;
                        return false;
                    }
                }
                step = 11;
                // The hop count is the number of byte pairs. It fits in one byte because the walk
                // ends after at most ten hops.
                CommandByteList.Add((byte)(RouteByteList.Count / 2));
                step = 12;
                CommandByteList.AddRange(RouteByteList);
                step = 13;
            }
            catch (Exception Error)
            {
                // The exception is logged with the step reached, and the method then falls through
                // and returns true.
                WriteToLog("Error: InsertRouteTable (" + step.ToString() + ") " + Error.Message);
            }
            return true;
        }

        /// <summary>
        /// Takes a fresh sequence number from MyDeviceCommandQueueEntitiesList and delegates to the
        /// overload below.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        private void SendAckAndSetRouteTableCommand(DataNetDevice DataNetDeviceInfo)
        {
            SendAckAndSetRouteTableCommand(DataNetDeviceInfo, MyDeviceCommandQueueEntitiesList.GetNewMessageSequence());
        }

        /// <summary>
        /// Writes opcode 22 with the route table straight to the port, without going through the
        /// command queue. Unlike the basic command layout, the sequence byte here sits right after
        /// the opcode, before the destination ID. With no device, a NACK is sent only when the
        /// USB-connected unit is a coordinator; otherwise nothing is sent.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]        
        private void SendAckAndSetRouteTableCommand(DataNetDevice DataNetDeviceInfo, byte MessageSequence)
        {
            if (DataNetDeviceInfo == null)
            {
                if (USBConnectedDeviceInfo != null && USBConnectedDeviceInfo.DeviceType == DeviceTypeEnum.ZigBeeCoordinator)
                {
                    SerialPortM.SendNACKOpCode();
                }
                else
                {
                    return;
                }
                return;
            }
            List<byte> CommandByteList = new List<byte>();
            CommandByteList.Add(22);
            CommandByteList.Add(MessageSequence);
            // The destination ID goes high byte first: 0x1234 becomes 0x12, 0x34.
            CommandByteList.Add((byte)(DataNetDeviceInfo.NetworkID / 0x100));
            CommandByteList.Add((byte)(DataNetDeviceInfo.NetworkID % 0x100));
            // A failed route walk still leaves a zero hop count in the frame, so the command is
            // logged and then sent anyway.
            if (!InsertRouteTable(DataNetDeviceInfo, ref CommandByteList))
                WriteToLog("Error: BAD ROUTING TABLE!!!");
            // AddLengthAndCRC runs last, so every payload byte is already in the list when it is
            // called.
            AddLengthAndCRC(CommandByteList);
            SerialPortM.WriteData(CommandByteList);
        }

        /// <summary>
        /// Builds and writes a frame without using the queue: opcode, destination ID high then low,
        /// the route from InsertRouteTable, the sequence byte, then length and CRC. Returns false
        /// only when the device is missing. A bad route or a caught exception still gives true,
        /// with a log line.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        private bool SendBasicCommandByteList(CommandParameters CommandP)
        {
            int step=0;
            try
            {
                step=1;
                // If CommandP itself is null, the dereference here throws, and the catch logs
                // "(CommandP == null)".
                if (CommandP.DataNetDeviceInfo == null)
                    return false;
                step = 2;
                List<byte> CommandByteList = new List<byte>();
                step = 3;
                CommandByteList.Add((byte)CommandP.CommandOpCode);
                step = 4;
                CommandByteList.Add((byte)(CommandP.DataNetDeviceInfo.NetworkID / 0x100));
                step = 5;
                CommandByteList.Add((byte)(CommandP.DataNetDeviceInfo.NetworkID % 0x100));
                step = 6;
                if (!InsertRouteTable(CommandP.DataNetDeviceInfo, ref CommandByteList))
                    WriteToLog("Error: BAD ROUTING TABLE!!!");
                step = 7;
                CommandByteList.Add(CommandP.MessageSequence);
                step = 8;
                AddLengthAndCRC(CommandByteList);
                step = 9;
                SerialPortM.WriteData(CommandByteList);
                step = 10;

            }
            catch (Exception Error)
            {
                WriteToLog("Error: SendBasicCommandByteList (" + step.ToString() + ") - " + (CommandP == null ? "(CommandP == null)" : CommandP.CommandOpCode.ToString()) + "\n" + Error.Message);
            }
            return true;
        }

        /// <summary>
        /// Builds the same frame as the overload above, with ParametersByteList appended after the
        /// sequence byte; a null list sends the bare command. Exceptions are swallowed without
        /// logging, and the result is true unless the device is null.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        private bool SendBasicCommandByteList(CommandParameters CommandP, List<byte> ParametersByteList)
        {
            try
            {
                if (CommandP.DataNetDeviceInfo == null)
                    return false;
                List<byte> CommandByteList = new List<byte>();
                CommandByteList.Add((byte)CommandP.CommandOpCode);
                CommandByteList.Add((byte)(CommandP.DataNetDeviceInfo.NetworkID / 0x100));
                CommandByteList.Add((byte)(CommandP.DataNetDeviceInfo.NetworkID % 0x100));
                if (!InsertRouteTable(CommandP.DataNetDeviceInfo, ref CommandByteList))
                    WriteToLog("Error2: BAD ROUTING TABLE!!!");
                CommandByteList.Add(CommandP.MessageSequence);
                if (ParametersByteList != null)
                    CommandByteList.AddRange(ParametersByteList);
                AddLengthAndCRC(CommandByteList);
                SerialPortM.WriteData(CommandByteList);

            }
            catch (Exception)
            {
            }
            return true;
        }



        /// <summary>
        /// Reuses the basic end-device frame and overwrites its first byte with DebugOpCodeByte, so
        /// routing and sequence stay as for a normal command. DebugCommandParametersString is read
        /// as hex pairs, each becoming one byte: "0A1F" adds 0x0A, 0x1F, and in "ABC" the unpaired
        /// "C" is ignored. A non-hex pair makes byte.Parse throw a FormatException, which this
        /// method does not catch.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        private void SendDebugCommand(CommandParameters CommandP)
        {
            List<byte> CommandByteList = CreateEndDeviceBasicCommandByteList(CommandP);
            if (CommandByteList == null)
                return;
            CommandByteList[0] = CommandP.DebugOpCodeByte;
            for (int i = 0; i + 1 < CommandP.DebugCommandParametersString.Length; i += 2)
            {
                string tecToParse = CommandP.DebugCommandParametersString.Substring(i, 2);
                CommandByteList.Add(byte.Parse(tecToParse, NumberStyles.HexNumber));
            }
            AddLengthAndCRC(CommandByteList);
            WriteToLog("SendDebugCommand " + CommandP.DebugOpCodeByte.ToString("X") + " \n");
            SerialPortM.WriteData(CommandByteList);
        }

        /// <summary>
        /// Returns the frame body without length or CRC, so the caller must finish it with
        /// AddLengthAndCRC before writing it. The InsertRouteTable result is not checked; with too
        /// many hops the list still carries a 0 hop count. Returns null when the command has no
        /// device.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public List<byte> CreateEndDeviceBasicCommandByteList(CommandParameters CommandP)
        {
            if (CommandP.DataNetDeviceInfo == null)
                return null;
            List<byte> CommandByteList = new List<byte>();
            CommandByteList.Add((byte)CommandP.CommandOpCode);
            CommandByteList.Add((byte)(CommandP.DataNetDeviceInfo.NetworkID / 0x100));
            CommandByteList.Add((byte)(CommandP.DataNetDeviceInfo.NetworkID % 0x100));
            InsertRouteTable(CommandP.DataNetDeviceInfo, ref CommandByteList);
            CommandByteList.Add(CommandP.MessageSequence);
            return CommandByteList;
        }

        /// <summary>
        /// Logs the route of each non-coordinator device in the shared DataNetDeviceInfoList that
        /// belongs to this coordinator.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public void PrintALLTableRoute()
        {
            foreach (DataNetDevice CurrentDataNetDeviceInfo in SettingsFile.DataNetAPISettings.DataNetDeviceInfoList)
            {
                if (CurrentDataNetDeviceInfo.MyCoordinator == this && CurrentDataNetDeviceInfo.DeviceType != DeviceTypeEnum.ZigBeeCoordinator)
                {
                    PrintTableRoute(CurrentDataNetDeviceInfo);
                }
            }
        }

        /// <summary>
        /// Logs the path from the device up to the PC. For example, a device behind one router
        /// gives "0x1234 &lt;=&gt; 0xABCD &lt;=&gt; PC", and a device whose parent is the
        /// coordinator gives "0x1234 &lt;=&gt; PC"; the coordinator is shown as PC. A device with
        /// no parent is reported as having an empty route table.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        private void PrintTableRoute(DataNetDevice DataNetDeviceInfo)
        {
            if (DataNetDeviceInfo == null)
                return;
            if (DataNetDeviceInfo.ParentDataNetDeviceInfo == null)
            {
                WriteToLog(DataNetDeviceInfo.GetLogInfoStampStr() + " The Route Table is empty\n");
                return;
            }
            string RouteTableString = "0x" + DataNetDeviceInfo.NetworkID.ToString("X4") + " <=> ";
            DataNetDevice CurrentDetectedDevice = DataNetDeviceInfo.ParentDataNetDeviceInfo;
            int ErrorCounter = 0;
            while (CurrentDetectedDevice != null && CurrentDetectedDevice.DeviceType != DeviceTypeEnum.ZigBeeCoordinator)
            {
                RouteTableString += "0x" + CurrentDetectedDevice.NetworkID.ToString("X4") + " <=> ";
                CurrentDetectedDevice = CurrentDetectedDevice.ParentDataNetDeviceInfo;
                ErrorCounter++;
                // Uses the same ten-hop cap as InsertRouteTable. The partial route is logged only
                // when PrintDEBUGMessages is set, and the normal route line is not written.
                if (ErrorCounter > 10)
                {
                    if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                        WriteToLog("Error 123456789 PrintTableRoute TOO MANY HOPS! " + DataNetDeviceInfo.GetLogInfoStampStr() + " >>> " + RouteTableString);
                    return;
                }
            }
            RouteTableString += "PC\n ";
            WriteToLog(DataNetDeviceInfo.Comment + " >>> " + RouteTableString);
        }

        /// <summary>
        /// Stores the manual-operation flag and, when asked, starts device detection with a null
        /// argument. Always returns Ok.
        /// </summary>
        public APIResult InitilizeDataNetAPI(bool AllowManualOperation, bool ScanForDevices)
        {
            this.AllowManualOperation = AllowManualOperation;
            if (ScanForDevices)
                AutoDetectConnectedDevice(null);
           
            return APIResult.Ok;
        }

        public APIResult ShutdownDataNetAPI()
        {
            // Only a coordinator or a USB910/USB920 unit gets the PC shutdown message, and it is
            // issued before the timers and the serial port are stopped.
            if (USBConnectedDeviceInfo != null && (USBConnectedDeviceInfo.DeviceType == DeviceTypeEnum.ZigBeeCoordinator || USBConnectedDeviceInfo.DeviceType == DeviceTypeEnum.USB910 || USBConnectedDeviceInfo.DeviceType == DeviceTypeEnum.USB920))
                SendPCShutDownMSGCommand();
            // Calling Change with Timeout.Infinite for both due time and period halts each timer
            // without disposing it.
            NetworkDiscoveryTimer.Change(Timeout.Infinite, Timeout.Infinite);
            SendCommandsTimer.Change(Timeout.Infinite, Timeout.Infinite);
            CheckConnectionTimer.Change(Timeout.Infinite, Timeout.Infinite);
            if (SerialPortM != null)
            { 
                SerialPortM.Dispose();
                SerialPortM.Close(true);
            }
            // Saves the log form's buffered entries, when a log form exists.
            if (myLogFileForm != null)
                myLogFileForm.SaveLogArray(true);
            return APIResult.Ok;
        }

        /// <summary>
        /// Queues a full firmware upload instead of sending it directly. Returns false for a null
        /// device, or when the device's queue already holds firmware update commands, so a second
        /// call can't mix its packets into an update already queued. Returns true even when no
        /// FirmwareWrapper is loaded, in which case nothing is queued.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public bool UpdateFirmware(DataNetDevice DataNetDeviceInfo)
        {
            if (DataNetDeviceInfo == null)
                return false;
            if (DataNetDeviceInfo.CommandQueue != null && DataNetDeviceInfo.CommandQueue.ContainFirmwareUpdateCommands())
                return false;
            FirmwareWrapperFile MyFirmwareW = SettingsFile.BaseSettings.FirmwareWrapper;
            if (MyFirmwareW != null)
            {
                byte[] ByteList;
                int MemShift = 0;
                // Stack updates send StackByteArray with no address shift. Device updates look up
                // the image by FirmwareDeviceName and shift each packet address by that firmware's
                // FirmwareFirstMemoryAddress.
                if (DataNetDeviceInfo.UpdateDevice == DeviceUpdateEnum.Stack)
                {
                    ByteList = MyFirmwareW.StackByteArray;
                }
                else
                {
                    string CurrentFirmwareDeviceName = DataNetDeviceInfo.FirmwareDeviceName;
                    ByteList = MyFirmwareW.DeviceFirmwareList[CurrentFirmwareDeviceName].FirmwareByteArray;
                    MemShift = MyFirmwareW.DeviceFirmwareList[CurrentFirmwareDeviceName].FirmwareFirstMemoryAddress;
                }
                int StartByte = 0;
                short PacketCounter = 0;
                // For a running logger, the stop command is queued ahead of every upload packet.
                if (!DataNetDeviceInfo.IsRepeaterOrCoordinator() && DataNetDeviceInfo.StatusRun)
                {
                    DataNetDeviceInfo.RunDeviceAfterDeviceIsFound = true;
                    AddCommandToQueue(CreateStopLoggerCommand(DataNetDeviceInfo));
                }
                DataNetDeviceInfo.DeviceState = DeviceStateEnum.UpdatingFirmware;
                // The image is split into 0x40-byte packets, each carrying its memory address and
                // its offset into ByteList. Example: a 200-byte image queues packets at offsets 0,
                // 64, 128 and 192, so PacketCounter ends at 4.
                while (StartByte < ByteList.Length)
                {
                    AddCommandToQueue(CreateFileUploadPacketCommand(DataNetDeviceInfo, MemShift + StartByte, StartByte, ByteList));
                    StartByte += 0x40;
                    PacketCounter++;
                }
                // The stack bootload start command carries the packet count; the device bootload
                // start command takes none. Both are queued after the last packet.
                if (DataNetDeviceInfo.UpdateDevice == DeviceUpdateEnum.Stack)
                {
                    AddCommandToQueue(CreateStartStackBootloadProcessCommand(DataNetDeviceInfo, PacketCounter));
                }
                else
                {
                    AddCommandToQueue(CreateStartBootloadProcessCommand(DataNetDeviceInfo));

                }
            }
            return true;
        }

        /// <summary>
        /// Needs a USB-connected device of any type.
        /// </summary>
        public APIResult LockUnlockNetwork(bool LockNetwork)
        {
            if (USBConnectedDeviceInfo == null)
                return APIResult.INVALID_OPERATION;
            AddCommandToQueue(CreateLockUnlockNetworkCommand(LockNetwork));
            return APIResult.Ok;
        }

        /// <summary>
        /// This and RefreshNetwork below both require the USB-connected unit to be a coordinator.
        /// </summary>
        public APIResult FormNewNetwork()
        {
            if (USBConnectedDeviceInfo == null || USBConnectedDeviceInfo.DeviceType != DeviceTypeEnum.ZigBeeCoordinator)
                return APIResult.INVALID_OPERATION;
            AddCommandToQueue(CreateFormNewNetworkCommand());
            return APIResult.Ok;
        }

        public APIResult RefreshNetwork()
        {
            if (USBConnectedDeviceInfo == null || USBConnectedDeviceInfo.DeviceType != DeviceTypeEnum.ZigBeeCoordinator)
                return APIResult.INVALID_OPERATION;
            WriteToLog("RefreshNetwork() - CreateRefreshNetworkRoutingTablesCommand\n");
            AddCommandToQueue(CreateRefreshNetworkRoutingTablesCommand());
            return APIResult.Ok;
        }

        /// <summary>
        /// Maps a failure reported by ChangeExternalAlarmStatus to INVALID_OPERATION.
        /// </summary>
        public APIResult SetExternalAlarmStatus(bool ExternalAlarmStatus)
        {
            if (!ChangeExternalAlarmStatus(ExternalAlarmStatus))
                return APIResult.INVALID_OPERATION;
            return APIResult.Ok;
        }

        /// <summary>
        /// Recomputes whether at least one logger of this coordinator is in alarm. Coordinators,
        /// routers and DNR800 units are skipped, as are devices that left the network, are stopped
        /// or are unknown. The scan ends at the first match.
        /// </summary>
        public void UpdateNetworkAlarmStatus()
        {
            try
            {
                bool NetworkAlarmStatus = false;
                foreach (GenericLogger CurrentDevice in SettingsFile.BaseSettings.DeviceInfoList.Get<GenericLogger>())
                {
                    if (CurrentDevice is DataNetDevice)
                    {
                        DataNetDevice CurrenDataNetDeviceInfo = (DataNetDevice)CurrentDevice;
                        if (CurrenDataNetDeviceInfo.MyCoordinator == this && CurrenDataNetDeviceInfo.DeviceType != DeviceTypeEnum.ZigBeeCoordinator && CurrenDataNetDeviceInfo.DeviceType != DeviceTypeEnum.ZigBeeRouter && CurrenDataNetDeviceInfo.DeviceType != DeviceTypeEnum.DNR800 && !CurrenDataNetDeviceInfo.LeftNetwork && CurrenDataNetDeviceInfo.StatusRun && !CurrenDataNetDeviceInfo.UnknownDevice && CurrenDataNetDeviceInfo.AlarmStatus)
                        {
                            NetworkAlarmStatus = true;
                            break;
                        }
                    }
                }
                // Nothing happens unless the network-wide state actually changes. This keeps the
                // external output and the NetworkAlarmStatusChangedEvent callback from firing again for the same state.
                if (MinimumOneDeviceIsInAlarmOn == NetworkAlarmStatus)
                    return;
                MinimumOneDeviceIsInAlarmOn = NetworkAlarmStatus;
                // The external output follows the network state only when
                // OnAlarmEnableCoordinatorsExternalOutput is set. The NetworkAlarmStatusChangedEvent callback fires either
                // way.
                if (OnAlarmEnableCoordinatorsExternalOutput)
                    ChangeExternalAlarmStatus(NetworkAlarmStatus);
                if (_NetworkAlarmStatusChangedEvent != null)
                    _NetworkAlarmStatusChangedEvent(NetworkAlarmStatus);
            }
            catch (Exception Ex)
            {
                // Errors are logged; a message box appears only when PrintDEBUGMessages is set.
                WriteToLog("ERROR UpdateAlarmStatus\n" + Ex.Message + "\n");
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                    MessageBox.Show("ERROR UpdateAlarmStatus\n" + Ex.Message, SettingsFile.BaseSettings.ProductName);
            }
        }

        /// <summary>
        /// Updates the device's icon and raises the per-device event before the network state is
        /// recomputed.
        /// </summary>
        private void DeviceAlarmStatusChange(DataNetDevice CurrentDataNetDeviceInfo, bool AlarmStatus)
        {
            try
            {
                CurrentDataNetDeviceInfo.UpdateIconState();
                if (_DeviceAlarmStatusChangeEvent != null)
                    _DeviceAlarmStatusChangeEvent(CurrentDataNetDeviceInfo,AlarmStatus);
                // The network scan runs when an alarm clears, since another device may still be in
                // alarm, or when an alarm starts while the network flag is still off. An alarm
                // that starts while the flag is already on can't change the flag, so the scan is
                // skipped.
                if (!AlarmStatus || AlarmStatus != MinimumOneDeviceIsInAlarmOn)
                    UpdateNetworkAlarmStatus();
            }
            catch (Exception Ex)
            {
                WriteToLog("ERROR DeviceAlarmStatusChange\n" + Ex.Message + "\n");
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                    MessageBox.Show("ERROR DeviceAlarmStatusChange\n" + Ex.Message, SettingsFile.BaseSettings.ProductName);
            }
        }
        /// <summary>
        /// Rejects coordinators, substitute receivers and offline devices. For a running logger, a
        /// stop command and, on firmware above 1.32, an unsent-data download are queued ahead of
        /// the leave request.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public APIResult LeaveNetwork(DataNetDevice DataNetDeviceInfo)
        {
            if (DataNetDeviceInfo == null)
                return APIResult.INVALID_OPERATION;
            if (DataNetDeviceInfo.IsCoordinatorOrSubstituteReceiver())
                return APIResult.INVALID_OPERATION;
            if (DataNetDeviceInfo.Offline)
                return APIResult.INVALID_OPERATION;
            if (DataNetDeviceInfo.StatusRun && !DataNetDeviceInfo.IsRepeater)
            {
                AddCommandToQueue(CreateStopLoggerCommand(DataNetDeviceInfo));
                if (!DataNetDeviceInfo.IsRepeater && DataNetDeviceInfo.FirmwareVersion > 1.32)
                    AddCommandToQueue(CreateDownloadUnsentDataCommand(DataNetDeviceInfo));
            }
            AddCommandToQueue(CreateRequestLeaveNetworkCommand(DataNetDeviceInfo));
            return APIResult.Ok;
        }

        /// <summary>
        /// Uses the same checks and preceding commands as LeaveNetwork; only the last queued
        /// command differs.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public APIResult LeaveNetworkAndTurnOff(DataNetDevice DataNetDeviceInfo)
        {
            if (DataNetDeviceInfo == null)
                return APIResult.INVALID_OPERATION;
            if (DataNetDeviceInfo.IsCoordinatorOrSubstituteReceiver())
                return APIResult.INVALID_OPERATION;
            if (DataNetDeviceInfo.Offline)
                return APIResult.INVALID_OPERATION;
            if (DataNetDeviceInfo.StatusRun && !DataNetDeviceInfo.IsRepeater)
            {
                AddCommandToQueue(CreateStopLoggerCommand(DataNetDeviceInfo));
                if (!DataNetDeviceInfo.IsRepeater && DataNetDeviceInfo.FirmwareVersion > 1.32)
                    AddCommandToQueue(CreateDownloadUnsentDataCommand(DataNetDeviceInfo));
            }
            AddCommandToQueue(CreateLeaveNetworkAndTurnOffCommand(DataNetDeviceInfo));
            return APIResult.Ok;
        }

        /// <summary>
        /// Rejects null, repeater, coordinator and offline devices with false rather than an
        /// APIResult.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public bool SaveCalibrationInformationAsFactoryDefault(DataNetDevice DataNetDeviceInfo)
        {
            if (DataNetDeviceInfo == null)
                return false;
            if (DataNetDeviceInfo.IsRepeaterOrCoordinator())
                return false;
            if (DataNetDeviceInfo.Offline)
                return false;
            AddCommandToQueue(CreateSaveCalibrationDataAsFactoryDefaultCommand(DataNetDeviceInfo));
            return true;
        }


        /// <summary>
        /// Accepts any online device except the coordinator. The coordinator's own serial number
        /// goes through SetReceiverNetworkNameSerialNumber.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public APIResult SetSerialNumber(DataNetDevice DataNetDeviceInfo, uint NewSerialNumber)
        {
            if (DataNetDeviceInfo == null || DataNetDeviceInfo.Offline || DataNetDeviceInfo.DeviceType == DeviceTypeEnum.ZigBeeCoordinator)
                return APIResult.INVALID_OPERATION;
            AddCommandToQueue(CreateSetSerialNumberCommand(DataNetDeviceInfo, NewSerialNumber));
            return APIResult.Ok;
        }

        /// <summary>
        /// Accepted only when the device is the coordinator that is itself the USB-connected
        /// device; the command is built without a device argument.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public APIResult SetReceiverNetworkNameSerialNumber(DataNetDevice DataNetDeviceInfo,uint NewSerialNumber, string NewComment)
        {
            if (DataNetDeviceInfo == null || DataNetDeviceInfo.Offline || DataNetDeviceInfo != USBConnectedDeviceInfo || DataNetDeviceInfo.DeviceType != DeviceTypeEnum.ZigBeeCoordinator)
                return APIResult.INVALID_OPERATION;
            AddCommandToQueue(CreateSetCoordinatorSerialNumberCommand(NewSerialNumber, NewComment));
            return APIResult.Ok;
        }

        /// <summary>
        /// Rejects a logger that is already running or unknown, as well as repeaters, coordinators
        /// and offline devices.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public APIResult RunLogger(DataNetDevice DataNetDeviceInfo)
        {
            if (DataNetDeviceInfo == null || DataNetDeviceInfo.IsRepeaterOrCoordinator() || DataNetDeviceInfo.Offline || DataNetDeviceInfo.StatusRun || DataNetDeviceInfo.UnknownDevice)
                return APIResult.INVALID_OPERATION;
            AddCommandToQueue(CreateRunLoggerCommand(DataNetDeviceInfo));
            return APIResult.Ok;
        }

        /// <summary>
        /// Requires a running logger. Unsent data is downloaded after the stop only when requested,
        /// the device is not a repeater and its firmware is above 1.32.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public APIResult StopLogger(DataNetDevice DataNetDeviceInfo, bool DownloadUnsentData)
        {
            if (DataNetDeviceInfo == null || DataNetDeviceInfo.IsRepeaterOrCoordinator() || DataNetDeviceInfo.Offline || !DataNetDeviceInfo.StatusRun)
                return APIResult.INVALID_OPERATION;
            AddCommandToQueue(CreateStopLoggerCommand(DataNetDeviceInfo));
            if (DownloadUnsentData && !DataNetDeviceInfo.IsRepeater && DataNetDeviceInfo.FirmwareVersion > 1.32)
                AddCommandToQueue(CreateDownloadUnsentDataCommand(DataNetDeviceInfo));
            return APIResult.Ok;
        }

        /// <summary>
        /// Queues the full download, then the unsent-data download. A USB-connected device also
        /// gets a status request, queued last.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public APIResult DownloadAll(DataNetDevice DataNetDeviceInfo)
        {
            if (DataNetDeviceInfo == null || DataNetDeviceInfo.IsRepeaterOrCoordinator() || DataNetDeviceInfo.Offline)
                return APIResult.INVALID_OPERATION;
            AddCommandToQueue(CreateDownloadAllDataCommand(DataNetDeviceInfo));
            AddCommandToQueue(CreateDownloadUnsentDataCommand(DataNetDeviceInfo));
            if(DataNetDeviceInfo.ConnectedThroughUSB)
                AddCommandToQueue(CreateDataLoggerStatusRequestCommand(DataNetDeviceInfo, false));
            return APIResult.Ok;
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public APIResult DownloadUnsentData(DataNetDevice DataNetDeviceInfo)
        {
            if (DataNetDeviceInfo == null || DataNetDeviceInfo.IsRepeaterOrCoordinator() || DataNetDeviceInfo.Offline)
                return APIResult.INVALID_OPERATION;
            AddCommandToQueue(CreateDownloadUnsentDataCommand(DataNetDeviceInfo));
            return APIResult.Ok;
        }

        /// <summary>
        /// Needs firmware 1.25 or later. After the cancel command is queued, pending download
        /// commands are removed from the device's own queue, if it has one.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public APIResult CancelDownload(DataNetDevice DataNetDeviceInfo)
        {
            if (DataNetDeviceInfo == null || DataNetDeviceInfo.IsRepeater || DataNetDeviceInfo.DeviceType == DeviceTypeEnum.SubstituteReceiver || DataNetDeviceInfo.DeviceType == DeviceTypeEnum.ZigBeeCoordinator || DataNetDeviceInfo.Offline || DataNetDeviceInfo.FirmwareVersion < 1.25f)
                return APIResult.INVALID_OPERATION;
            AddCommandToQueue(CreateCancelDownloadCommand(DataNetDeviceInfo));
            if(DataNetDeviceInfo.CommandQueue!=null)
                DataNetDeviceInfo.CommandQueue.RemoveDownloadCommands();
             return APIResult.Ok;
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public APIResult ResetAlarm(DataNetDevice DataNetDeviceInfo)
        {
            if (DataNetDeviceInfo == null || DataNetDeviceInfo.IsRepeaterOrCoordinator() || DataNetDeviceInfo.Offline)
                return APIResult.INVALID_OPERATION;
            AddCommandToQueue(CreateResetAlarmCommand(DataNetDeviceInfo));
            return APIResult.Ok;
        }

        /// <summary>
        /// Offset-only calibration: passes true and a gain of 1 together with NewOffset to
        /// CreateNewCalibrationParameters. CreateCalibrationCommands turns the resulting list into
        /// commands, and its result is returned.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public APIResult CalibrateSensorOffset(DataNetDevice DataNetDeviceInfo, SensorTypeEnum SensorType, bool AllInputs, byte InputNumber, float NewOffset,bool ApplyToAllTC)
        {
            if (DataNetDeviceInfo == null || DataNetDeviceInfo.IsRepeaterOrCoordinator() || DataNetDeviceInfo.Offline)
                return APIResult.INVALID_OPERATION;

            List<CalibrationParameters> CalibrationParametersList = DataNetDeviceInfo.CreateNewCalibrationParameters(SensorType, AllInputs, InputNumber, true, 1, NewOffset,ApplyToAllTC);
            return CreateCalibrationCommands(DataNetDeviceInfo, SensorType, CalibrationParametersList);
        }

        /// <summary>
        /// CalculateGainOffset derives gain and offset from the two reference/measured pairs. When
        /// it reports failure, nothing is queued and INVALID_OPERATION is returned.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public APIResult CalibrateSensor2Points(DataNetDevice DataNetDeviceInfo, SensorTypeEnum SensorType, bool AllInputs, byte InputNumber, double Ref1, double Ref2, double Measured1, double Measured2, bool ApplyToAllTC)
        {
            if (DataNetDeviceInfo == null || DataNetDeviceInfo.IsRepeaterOrCoordinator() || DataNetDeviceInfo.Offline)
                return APIResult.INVALID_OPERATION;

            // These initial values are always replaced, since the out arguments must be assigned
            // by CalculateGainOffset.
            float NewOffset = 0;
            float NewGain = 1;
            if (DataNetDeviceInfo.CalculateGainOffset(SensorType, Ref1, Ref2, Measured1, Measured2, out NewGain, out NewOffset))
            {
                List<CalibrationParameters> CalibrationParametersList = DataNetDeviceInfo.CreateNewCalibrationParameters(SensorType, AllInputs, InputNumber, false,NewGain,NewOffset,ApplyToAllTC);
                return CreateCalibrationCommands(DataNetDeviceInfo, SensorType, CalibrationParametersList);
            }
            return APIResult.INVALID_OPERATION;
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public APIResult ResetCalibration(DataNetDevice DataNetDeviceInfo, SensorTypeEnum SensorType, byte InputNumber, bool AllInputs)
        {
            if (DataNetDeviceInfo == null || DataNetDeviceInfo.IsRepeaterOrCoordinator() || DataNetDeviceInfo.Offline)
                return APIResult.INVALID_OPERATION;

            // The reset values come from the device for the given sensor type and inputs, and are
            // sent through the same CreateCalibrationCommands path as a calibration.
            List<CalibrationParameters> CalibrationParametersList = DataNetDeviceInfo.CreateResetedCalibrationParameters(SensorType, InputNumber, AllInputs);
            return CreateCalibrationCommands(DataNetDeviceInfo, SensorType, CalibrationParametersList);
        }

        /// <summary>
        /// ResetCompleted is set to true for any non-null device before validation, so it stays set
        /// even when the request is then rejected for firmware 2 or lower or for an offline device.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public APIResult ResetDevice(DataNetDevice DataNetDeviceInfo)
        {
            if (DataNetDeviceInfo != null)
                DataNetDeviceInfo.ResetCompleted = true;
            if (DataNetDeviceInfo == null || DataNetDeviceInfo.FirmwareVersion <= 2 || DataNetDeviceInfo.Offline)
                return APIResult.INVALID_OPERATION;
            AddCommandToQueue(CreateCommand(DataNetDeviceInfo, OpCodeEnum.ResetDevice));
            return APIResult.Ok;
        }
    }
}
