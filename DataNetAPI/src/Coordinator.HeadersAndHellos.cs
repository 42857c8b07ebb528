/*
 * Handles incoming messages from the coordinator link, such as hellos, good-mornings, turn-off,
 * acks, delivery reports and debug opcodes, by reading fields at fixed byte positions of the raw
 * message array. Each handler works out which DataNetDevice the message concerns. That is either
 * the directly connected device held in USBConnectedDeviceInfo or one found in the settings device
 * list by its 8-byte or 2-byte address. The handler then updates that device's online state,
 * reception, versions and serial number. The hello handlers replace USBConnectedDeviceInfo, add
 * unknown devices to the settings list, move the ConnectedThroughUSB flag onto the sender and
 * queue follow-up commands such as alarm status, run or firmware update. The header analyzers
 * return the payload start index, which GetNextShortValue and GetNextUShortValue then advance by
 * two per call.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using IxtaVex;
using IxtaVex.Settings;
using IxtaVex.Devices;


namespace DataNetAPI
{
    public partial class Coordinator
    {
#region opcodes functions

        /// <summary>
        /// Finds the device a short-header message concerns and refreshes its link state. The
        /// 16-bit short address is read big-endian from bytes 2 and 3, so 0x12, 0x34 gives 4660. If
        /// the directly connected device is a USB910/920, DNL910/920, DNL910PA/920PA or type 0, the
        /// message is assigned to it and the address is ignored; otherwise the settings list is
        /// searched. NextIndex is 5 on every path, including after an exception, so the payload
        /// starts right after the reception byte.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        private DataNetDevice AnalyzeShortHeader(byte[] DataMessage, out byte NextIndex)
        {
            // Declared before the try so the catch can still return whatever was found before the
            // failure.
            DataNetDevice CurrentDataNetDeviceInfo = null;
            try
            {
                //0x02 = Header + Command + Packet SN at the beggining, 0x01 = Reception, 0x00 = empty (alignment)
                //02 + 08 + 01 + 00 + 00

                ushort DataNetDeviceShortAddress;

                //the ByteIndex is not incremented 
                DataNetDeviceShortAddress = (ushort)(DataMessage[2] * 256 + DataMessage[3]);

                if (USBConnectedDeviceInfo != null)
                {
                    if ((USBConnectedDeviceInfo.DeviceType == DeviceTypeEnum.USB910 || USBConnectedDeviceInfo.DeviceType == DeviceTypeEnum.USB920 ||
                        USBConnectedDeviceInfo.DeviceType == DeviceTypeEnum.DNL910 || USBConnectedDeviceInfo.DeviceType == DeviceTypeEnum.DNL920 ||
                        USBConnectedDeviceInfo.DeviceType == DeviceTypeEnum.DNL910PA || USBConnectedDeviceInfo.DeviceType == DeviceTypeEnum.DNL920PA ||
                        USBConnectedDeviceInfo.DeviceType == 0))
                        CurrentDataNetDeviceInfo = USBConnectedDeviceInfo;
                    else
                        CurrentDataNetDeviceInfo = SettingsFile.DataNetAPISettings.DataNetDeviceInfoList.FindDevice(DataNetDeviceShortAddress);
                }
                else
                    CurrentDataNetDeviceInfo = SettingsFile.DataNetAPISettings.DataNetDeviceInfoList.FindDevice(DataNetDeviceShortAddress);

                // An unknown address is only logged; null is returned and no device state is
                // touched.
                if (CurrentDataNetDeviceInfo == null)
                    WriteToLog("CurrentDataNetDeviceInfo == null\n");
                else
                {
                    WriteToLog("AnalyzeShortHeader (SN: " + CurrentDataNetDeviceInfo.SerialNumber.ToString() + ")\n");

                    // The directly connected device gets a fixed reception of 250 instead of byte
                    // 4 of the message.
                    if (USBConnectedDeviceInfo == CurrentDataNetDeviceInfo)
                        CurrentDataNetDeviceInfo.Reception = 250;
                    else
                        CurrentDataNetDeviceInfo.Reception = DataMessage[4]; //It is needed before calling the AntennaStateCallback (later in this function) to update its value

                    // Offline is cleared before the alarms are raised, so the SMS and e-mail
                    // connectivity alarms fire once per offline-to-online change, not on every
                    // message.
                    if (CurrentDataNetDeviceInfo.Offline)
                    {
                        CurrentDataNetDeviceInfo.Offline = false;
                        if (SendConnectivityAlarmSMS != null)
                            SendConnectivityAlarmSMS(CurrentDataNetDeviceInfo);
                        if (SendConnectivityAlarmEMail != null)
                            SendConnectivityAlarmEMail(CurrentDataNetDeviceInfo);
                    }

                    // Must come after Reception is assigned, because the freshly stored value is
                    // what gets passed in.
                    CurrentDataNetDeviceInfo.UpdateAntennaState(CurrentDataNetDeviceInfo.Reception, true); // If the device is offline we want to show it as connected
                }
                NextIndex = 5;
                return CurrentDataNetDeviceInfo;
            }
            catch (Exception ex)
            {
                // A message too short for the bytes read above ends up here; the error goes to
                // both logs and the device found so far is still returned.
                DataNetDevice.WriteToLog("ERROR DataNetAPI.Coordinator AnalyzeShortHeader - " + ex.Message);
                WriteToLog("Error AnalyzeShortHeader: " + ex.Message + " (" + ex.GetType().ToString() + ")\n");
                NextIndex = 5;
                return CurrentDataNetDeviceInfo;
            }
        }

        /// <summary>
        /// Long-header variant of AnalyzeShortHeader. The 8-byte address comes from bytes 2 to 9,
        /// the network ID from bytes 10 and 11 and the reception from byte 12, so the payload
        /// starts at index 13. There is no try/catch, so a found device with a message shorter than
        /// 13 bytes throws IndexOutOfRangeException to the caller.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        private DataNetDevice AnalyzeHeader(byte[] DataMessage, out byte NextIndex)
        {
            // Left unassigned here because every branch below assigns it.
            DataNetDevice CurrentDataNetDeviceInfo;
            //0x02 = Header + Command + Packet SN at the beggining, 0x01 = Reception, 0x00 = empty (alignment)
            //02 + 08 + 01 + 00 + 00 ## 02 + 08 + 01 ## 00 + 13 + A2:00:04:0E:93:9E:AC:28 ## 13 + 02:00 + 04:0E:93:9E:AC:28
            ulong DataNetDeviceAddress;
            if (USBConnectedDeviceInfo != null)
            {
                if ((USBConnectedDeviceInfo.DeviceType == DeviceTypeEnum.USB910 || USBConnectedDeviceInfo.DeviceType == DeviceTypeEnum.USB920 ||
                    USBConnectedDeviceInfo.DeviceType == DeviceTypeEnum.DNL910 || USBConnectedDeviceInfo.DeviceType == DeviceTypeEnum.DNL920 ||
                    USBConnectedDeviceInfo.DeviceType == DeviceTypeEnum.DNL910PA || USBConnectedDeviceInfo.DeviceType == DeviceTypeEnum.DNL920PA ||
                    USBConnectedDeviceInfo.DeviceType == 0))
                    CurrentDataNetDeviceInfo = USBConnectedDeviceInfo;
                else
                {
                    // Each pass shifts the total left one byte and adds the next one, so bytes 00
                    // 00 00 00 00 00 01 02 give 258.
                    DataNetDeviceAddress = 0;
                    for (int AddressByteIdx = 2; AddressByteIdx <= 9; AddressByteIdx++)
                        DataNetDeviceAddress = DataNetDeviceAddress * 256 + DataMessage[AddressByteIdx];
                    CurrentDataNetDeviceInfo = SettingsFile.DataNetAPISettings.DataNetDeviceInfoList.FindDevice(DataNetDeviceAddress);
                }
            }
            else
            {
                DataNetDeviceAddress = 0;
                for (int AddressByteIdx = 2; AddressByteIdx <= 9; AddressByteIdx++)
                    DataNetDeviceAddress = DataNetDeviceAddress * 256 + DataMessage[AddressByteIdx];
                CurrentDataNetDeviceInfo = SettingsFile.DataNetAPISettings.DataNetDeviceInfoList.FindDevice(DataNetDeviceAddress);
            }

            if (CurrentDataNetDeviceInfo == null)
                WriteToLog("CurrentDataNetDeviceInfo == null\n");

            else
            {
                // Stored for every resolved device, the directly connected one included.
                CurrentDataNetDeviceInfo.NetworkID = (ushort)(DataMessage[10] * 256 + DataMessage[11]);

                // As in the short header, the directly connected device gets a fixed 250 and every
                // other device takes byte 12.
                if (USBConnectedDeviceInfo == CurrentDataNetDeviceInfo)
                    CurrentDataNetDeviceInfo.Reception = 250;
                else
                    CurrentDataNetDeviceInfo.Reception = DataMessage[12];//It is needed before calling the AntennaStateCallback (later in this function) to update its value

                // Same once-per-change alarm pattern as in AnalyzeShortHeader.
                if (CurrentDataNetDeviceInfo.Offline)
                {
                    CurrentDataNetDeviceInfo.Offline = false;
                    if (SendConnectivityAlarmSMS != null)
                        SendConnectivityAlarmSMS(CurrentDataNetDeviceInfo);
                    if (SendConnectivityAlarmEMail != null)
                        SendConnectivityAlarmEMail(CurrentDataNetDeviceInfo);
                }

                CurrentDataNetDeviceInfo.UpdateAntennaState(CurrentDataNetDeviceInfo.Reception, true); // If the device is offline we want to show it as connected
            } 
            // Fixed at 13 whether or not a device was found.
            NextIndex = 13;
            return CurrentDataNetDeviceInfo;
        }

        //the ByteIndex is incremented in this function
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        private short GetNextShortValue(byte[] DataMessage, ref byte NextIndex)
        {
            // C# evaluates operands left to right, so the first byte read is the high byte and the
            // index moves forward by two. In the default unchecked context the cast wraps values
            // above 32767, so 0xFF, 0xFE gives 65534 and then -2.
            return ((short)(DataMessage[NextIndex++] * 256 + DataMessage[NextIndex++]));
        }

        //the ByteIndex is incremented in this function
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        private ushort GetNextUShortValue(byte[] DataMessage, ref byte NextIndex)
        {
            // Same big-endian two-byte read as GetNextShortValue but kept unsigned, so 0xFF, 0xFE
            // stays 65534.
            return ((ushort)(DataMessage[NextIndex++] * 256 + DataMessage[NextIndex++]));
        }

        /// <summary>
        /// The debug opcodes 0x91 to 0x94 only pass the message to
        /// PrintSentCommandWithoutOpCodeChecksum with a label naming the opcode; no device state
        /// changes.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        private void DebugMSG1Func(byte[] DataMessage)
        {
            //0x91 opcode - DEBUG_MSG1
            PrintSentCommandWithoutOpCodeChecksum(DataMessage, "DebugMSG1");
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        private void DebugMSG2Func(byte[] DataMessage)
        {
            //0x92 opcode - DEBUG_MSG2
            PrintSentCommandWithoutOpCodeChecksum(DataMessage, "DebugMSG2");
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        private void DebugMSG3Func(byte[] DataMessage)
        {
            //0x93 opcode - DEBUG_MSG3
            PrintSentCommandWithoutOpCodeChecksum(DataMessage, "DebugMSG3");
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        private void DebugMSG4Func(byte[] DataMessage)
        {
            //0x94 opcode - DEBUG_MSG4
            PrintSentCommandWithoutOpCodeChecksum(DataMessage, "DebugMSG4");
        }

        /// <summary>
        /// Handles the coordinator announcing itself. It acknowledges first and pauses the command
        /// queue for SilentTimeAfterRefresh. It then makes USBConnectedDeviceInfo the stored
        /// ZigBeeCoordinator, creating and registering a DataNetReceiverDevice when none is stored.
        /// The device is marked online and idle before any alarm-status or firmware-update command
        /// is queued.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        private void CoordinatorHelloMSGFunc(byte[] DataMessage)
        {
            //0x08 opcode - CoordinatorHelloMSG_OpCode
            SendAck();

            MyDeviceCommandQueueEntitiesList.PauseSendingCommands(DeviceCommandQueueEntitiesList.SilentTimeAfterRefresh);

            this.SubstituteReceiverIsConnected = false;

            // Looked up by device type rather than by address, so a stored coordinator is reused
            // across reconnects.
            USBConnectedDeviceInfo = SettingsFile.DataNetAPISettings.DataNetDeviceInfoList.FindDevice(DeviceTypeEnum.ZigBeeCoordinator);
            if (USBConnectedDeviceInfo == null)
            {
                // A new receiver is added to the settings list and announced at once; an existing
                // one is only re-bound to this coordinator in the else branch.
                USBConnectedDeviceInfo = new DataNetReceiverDevice(this);
                SettingsFile.DataNetAPISettings.DataNetDeviceInfoList.Add(USBConnectedDeviceInfo);

                if (_NewDeviceWasFoundEvent != null)
                    _NewDeviceWasFoundEvent(this, new DataNetDeviceEventArgs(USBConnectedDeviceInfo));
            }
            else
                USBConnectedDeviceInfo.MyCoordinator = this;

            MyDeviceCommandQueueEntitiesList.CoordinatorDataNetDeviceInfo = USBConnectedDeviceInfo;

            // Clears the USB flag on every device under this coordinator before setting it on the
            // coordinator itself; doing it the other way round could clear the coordinator's own
            // flag as well.
            foreach (DataNetDevice CurrentDataNetDevice in SettingsFile.DataNetAPISettings.DataNetDeviceInfoList)
            {
                if (CurrentDataNetDevice.MyCoordinator == this)
                    CurrentDataNetDevice.ConnectedThroughUSB = false;
            }
            USBConnectedDeviceInfo.ConnectedThroughUSB = true;

            byte DataMessageByteIndex;

            // Bytes 2 onward hold the PCB/assembly byte, the firmware version and the serial
            // number; a hello shorter than six bytes keeps the stored values.
            if (DataMessage.Length >= 6)
            {
                DataMessageByteIndex = 2;
                UpdateDeviceVersionAndSN(USBConnectedDeviceInfo, DataMessage, ref DataMessageByteIndex);
            }

            // In SpecialRefreshMode, clearing the added flag and restarting the first refresh
            // makes network initialization run again from the start.
            if (SettingsFile.DataNetAPISettings.SpecialRefreshMode)
            {
                NetworkInitializationCommandsWereAddedToQueue = false;
                MyDeviceCommandQueueEntitiesList.InitFirstRefreshProcess();
            }

            USBConnectedDeviceInfo.Offline = false;

            // Raised here for both new and existing coordinators once Offline is cleared; a newly
            // created one was already announced above.
            if (_NewDeviceWasFoundEvent != null)
                _NewDeviceWasFoundEvent(this, new DataNetDeviceEventArgs(USBConnectedDeviceInfo));

            USBConnectedDeviceInfo.DeviceState = DeviceStateEnum.Idle;

            // The external alarm status command is queued only for firmware above 1.5, so 1.50
            // gets none and 1.51 gets one.
            if (USBConnectedDeviceInfo.FirmwareVersion > 1.5)
                this.AddCommandToQueue(CreateExternalAlarmStatusCommand(false));

            // A TargetVersion above the reported firmware starts an update, for example a target
            // of 2.10 against firmware 2.05.
            if (USBConnectedDeviceInfo.TargetVersion > USBConnectedDeviceInfo.FirmwareVersion)
            {
                USBConnectedDeviceInfo.UpdateDevice = DeviceUpdateEnum.Updating;
                UpdateFirmware(USBConnectedDeviceInfo);
            }
        }

        /// <summary>
        /// Handles the turn-off opcode by calling TurnAllDevicesOff(true) and then raising
        /// _DeviceIsConnectedEvent with a null device instead of a DataNetDevice.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        private void DeviceTurnsOffMSGFunc()
        {
            //0x09 opcode - DeviceTurnsOff_OpCode
            this.TurnAllDevicesOff(true);

            if (_DeviceIsConnectedEvent != null)
                _DeviceIsConnectedEvent(this, new DataNetDeviceEventArgs(null));
        }

        /// <summary>
        /// Handles a hello from a device on the direct link. The address is in bytes 2 to 9 and the
        /// type in byte 10. Version data starts at byte 11 and the serial number at byte 14. For
        /// receivers that support it, a 22-byte network name follows the version data. Coordinators
        /// and substitute receivers get the queue reset, network name and alarm status; any other
        /// device is set up as the root of a new direct connection.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        private void DeviceHelloMSGFunc(byte[] DataMessage)
        {
            try
            {
                //0x04 opcode - DeviceHelloMSG_OpCode
                RetryToReconnectAfterReceiverDisconnectionCounter = 0;
                SendAck();

                DeviceTypeEnum DataNetDeviceType = (DeviceTypeEnum)DataMessage[10];

                ulong DataNetDeviceAddress = 0;
                for (int AddressByteIdx = 2; AddressByteIdx <= 9; AddressByteIdx++)
                    DataNetDeviceAddress = DataNetDeviceAddress * 256 + DataMessage[AddressByteIdx];

                // Captured before the type is rewritten below, because a substitute receiver is
                // then handled as a ZigBeeCoordinator and this flag is all that keeps what it
                // reported.
                bool IsSubstituteReceiver = DataNetDeviceType == DeviceTypeEnum.SubstituteReceiver;


                // USBConnectedDeviceInfo is overwritten with the lookup result, possibly null,
                // before the branches below fill it in.
                USBConnectedDeviceInfo = SettingsFile.DataNetAPISettings.DataNetDeviceInfoList.FindDevice(DataNetDeviceAddress);

                if (USBConnectedDeviceInfo != null)
                {
                    if (USBConnectedDeviceInfo.DeviceType == DeviceTypeEnum.USB910 || USBConnectedDeviceInfo.DeviceType == DeviceTypeEnum.USB920 ||
                        USBConnectedDeviceInfo.DeviceType == DeviceTypeEnum.DNL910 || USBConnectedDeviceInfo.DeviceType == DeviceTypeEnum.DNL920 ||
                        USBConnectedDeviceInfo.DeviceType == DeviceTypeEnum.DNL910PA || USBConnectedDeviceInfo.DeviceType == DeviceTypeEnum.DNL920PA ||
                        USBConnectedDeviceInfo.DeviceType == 0)
                    {
                        byte TempNextIndex = 14;
                        DecodeSerialNumber(DataMessage, ref TempNextIndex);
                    }
                }

                if (IsSubstituteReceiver)
                    DataNetDeviceType = DeviceTypeEnum.ZigBeeCoordinator;

                if (USBConnectedDeviceInfo == null)
                {
                    // Coordinator and type 0 devices become DataNetReceiverDevice, which the cast
                    // in the receiver branch below requires; other types become a plain
                    // DataNetDevice.
                    if (DataNetDeviceType == DeviceTypeEnum.ZigBeeCoordinator || DataNetDeviceType == 0 || DataNetDeviceType == DeviceTypeEnum.SubstituteReceiver)
                        USBConnectedDeviceInfo = new DataNetReceiverDevice(this);
                    else
                        USBConnectedDeviceInfo = new DataNetDevice(DataNetDeviceType, this);

                    USBConnectedDeviceInfo.Address = DataNetDeviceAddress;
                    // Decodes the serial from byte 14 for a new device; UpdateDeviceVersionAndSN
                    // below decodes it again from the same byte and overwrites it.
                    byte TempNextIndex = 14;
                    uint DataMessageSerialNumber = DecodeSerialNumber(DataMessage, ref TempNextIndex);
                    USBConnectedDeviceInfo.SerialNumber = DataMessageSerialNumber;
                    SetDeviceSensors(USBConnectedDeviceInfo);

                    SettingsFile.DataNetAPISettings.DataNetDeviceInfoList.Add(USBConnectedDeviceInfo);
                }
                else
                {
                    // A stored device takes on the type it now reports; a receiver's hello reports 0
                    // here, which makes a new device a receiver (coordinator) above, so a stored one too.
                    USBConnectedDeviceInfo.DeviceType = DataNetDeviceType == 0 && USBConnectedDeviceInfo is DataNetReceiverDevice ? DeviceTypeEnum.ZigBeeCoordinator : DataNetDeviceType;
                    USBConnectedDeviceInfo.MyCoordinator = this;
                }

                // A device that says hello is back in the network, and the substitute flag follows
                // what this hello reported.
                USBConnectedDeviceInfo.LeftNetwork = false;
                USBConnectedDeviceInfo.IsSubstituteReceiver = IsSubstituteReceiver;

                // Index 11 is the PCB/assembly byte. After the call the index points past the
                // serial number and the optional stack fields, which is where the network name is
                // read.
                byte DataMessageByteIndex = 11;
                UpdateDeviceVersionAndSN(USBConnectedDeviceInfo, DataMessage, ref DataMessageByteIndex);

                USBConnectedDeviceInfo.Offline = false;
                USBConnectedDeviceInfo.DeviceState = DeviceStateEnum.Idle;

                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    string str = ";;; DeviceHelloMSGFunc - " + DataNetDeviceType.ToString() + " " + USBConnectedDeviceInfo.GetFullVersionString() + "\n" +
                        USBConnectedDeviceInfo.GetSerialNumberFullString() + "\n";

                    WriteToLog(str);
                }

                if (SerialPortM.ConnectionStatus != AutoConnectStates.DeviceWasFound)
                    SerialPortM.ConnectionStatus = AutoConnectStates.DeviceWasFound;

                // Devices still in the network whose last known receiver has this serial number
                // lose their USB flag, and then the sending device gets it.
                foreach (DataNetDevice CurrentReceiverDevice in SettingsFile.DataNetAPISettings.DataNetDeviceInfoList)
                {
                    if (!CurrentReceiverDevice.LeftNetwork)
                    {
                        if (CurrentReceiverDevice.LastKnownReceiversSerialNumber == USBConnectedDeviceInfo.SerialNumber)
                            CurrentReceiverDevice.ConnectedThroughUSB = false;
                    }
                }
                USBConnectedDeviceInfo.ConnectedThroughUSB = true;


                if (USBConnectedDeviceInfo.IsCoordinatorOrSubstituteReceiver())
                {
                    USBConnectedDeviceInfo.LastKnownReceiversSerialNumber = 0;

                    MyDeviceCommandQueueEntitiesList.PauseSendingCommands(DeviceCommandQueueEntitiesList.SilentTimeAfterRefresh);
                    MyDeviceCommandQueueEntitiesList.CoordinatorDataNetDeviceInfo = USBConnectedDeviceInfo;

                    // The first refresh restarts only in SpecialRefreshMode and only with more
                    // than ten stored devices, so eleven qualify and ten do not.
                    if (SettingsFile.DataNetAPISettings.SpecialRefreshMode && SettingsFile.DataNetAPISettings.DataNetDeviceInfoList.Count > 10)
                    {
                        NetworkInitializationCommandsWereAddedToQueue = false;
                        MyDeviceCommandQueueEntitiesList.InitFirstRefreshProcess();
                    }

                    // The cast throws InvalidCastException if the device is not a
                    // DataNetReceiverDevice; new receivers are created as that class above.
                    DataNetReceiverDevice CurrentDataNetReceiverDevice = (DataNetReceiverDevice)USBConnectedDeviceInfo;
                    if (CurrentDataNetReceiverDevice.SupportsNetworkName)
                    {
                        string DataMessageNetworkName = "";
                        // Reads exactly 22 bytes. Zero bytes are skipped rather than ending the
                        // name, and each other byte becomes one char. For example 'A', 'B', 0, ...
                        // gives "AB", and Trim then drops outer spaces.
                        for (int ByteIdx = 0; ByteIdx < 22; ByteIdx++)
                        {
                            if (DataMessage[DataMessageByteIndex] != 0)
                                DataMessageNetworkName += Convert.ToChar(DataMessage[DataMessageByteIndex]);
                            DataMessageByteIndex++;
                        }
                        DataMessageNetworkName = DataMessageNetworkName.Trim();
                        CurrentDataNetReceiverDevice.NetworkName = DataMessageNetworkName;
                        // When a substitute receiver is linked to a known receiver and reports a
                        // different name, it is set to that receiver's name.
                        if (CurrentDataNetReceiverDevice.IsSubstituteReceiver && CurrentDataNetReceiverDevice.CurrentDataNetReceiverDevice != null)
                        {
                            if (CurrentDataNetReceiverDevice.CurrentDataNetReceiverDevice.NetworkName != DataMessageNetworkName)
                                CurrentDataNetReceiverDevice.SetReceiverNetworkName(CurrentDataNetReceiverDevice.CurrentDataNetReceiverDevice.NetworkName);
                        }
                    }

                    // Unlike the coordinator hello, this queues the alarm-status command whatever
                    // the firmware version.
                    this.AddCommandToQueue(CreateExternalAlarmStatusCommand(false));

                    if (USBConnectedDeviceInfo.TargetVersion > USBConnectedDeviceInfo.FirmwareVersion)
                    {
                        USBConnectedDeviceInfo.UpdateDevice = DeviceUpdateEnum.Updating;
                        UpdateFirmware(USBConnectedDeviceInfo);
                    }

                    // These connectivity alarms fire on every receiver hello, e-mail first,
                    // without checking an earlier Offline state.
                    if (SendConnectivityAlarmEMail != null)
                        SendConnectivityAlarmEMail(USBConnectedDeviceInfo);
                    if (SendConnectivityAlarmSMS != null)
                        SendConnectivityAlarmSMS(USBConnectedDeviceInfo);

                }
                else
                {
                    // Non-receiver branch. TurnAllDevicesOff(false) runs first. The device then
                    // becomes a root node with no parent, a fixed reception of 250, the reported
                    // type and an online, idle state.
                    TurnAllDevicesOff(false);
                    USBConnectedDeviceInfo.ParentDataNetDeviceInfo = null;
                    USBConnectedDeviceInfo.MyCoordinator = this;
                    USBConnectedDeviceInfo.ConnectedThroughUSB = true;
                    USBConnectedDeviceInfo.Reception = 250;
                    USBConnectedDeviceInfo.DeviceType = DataNetDeviceType;
                    USBConnectedDeviceInfo.Offline = false;
                    USBConnectedDeviceInfo.DeviceState = DeviceStateEnum.Idle;

                    // Sensors are set again now that DeviceType has been reassigned above,
                    // followed by the internal sensor types.
                    SetDeviceSensors(USBConnectedDeviceInfo);
                    USBConnectedDeviceInfo.SetInternalSensorsTypes();

                    if (_NewDeviceWasFoundEvent != null)
                        _NewDeviceWasFoundEvent(this, new DataNetDeviceEventArgs(USBConnectedDeviceInfo));

                    USBConnectedDeviceInfo.UpdateIconState();
                    USBConnectedDeviceInfo.UpdateAntennaState(USBConnectedDeviceInfo.Reception, true); // If the device is offline we want to show it as connected

                    GetDeviceSetupStatus(USBConnectedDeviceInfo);

                    // Type 0 devices skip the auto-run logic. A device already running while idle
                    // has its run request dropped. Otherwise a pending run request queues a run
                    // command only when the firmware already equals TargetVersion, so no run is
                    // sent while an update is due.
                    if (DataNetDeviceType != 0)
                    {
                        if (USBConnectedDeviceInfo.StatusRun && USBConnectedDeviceInfo.DeviceState == DeviceStateEnum.Idle)
                            USBConnectedDeviceInfo.RunDeviceAfterDeviceIsFound = false;

                        if (USBConnectedDeviceInfo.RunDeviceAfterDeviceIsFound && !USBConnectedDeviceInfo.StatusRun)
                        {
                            if (USBConnectedDeviceInfo.TargetVersion == USBConnectedDeviceInfo.FirmwareVersion)
                                AddCommandToQueue(CreateRunLoggerCommand(USBConnectedDeviceInfo));
                        }
                    }

                    // The target comes from the firmware list entry keyed by FirmwareDeviceName.
                    // It is set only when that entry is newer than the running firmware, so
                    // running 1.20 against a listed 1.30 sets the target to 1.30.
                    if (USBConnectedDeviceInfo.UnknownDevice && SettingsFile.BaseSettings.AutoUpdateCurrentlyUnknownDevices)
                    {
                        string DevicefirmwareFriendlyName = USBConnectedDeviceInfo.FirmwareDeviceName;
                        //Enter the if statement if the target is higher then manually updated
                        if(USBConnectedDeviceInfo.FirmwareVersion < SettingsFile.BaseSettings.FirmwareWrapper.DeviceFirmwareList[DevicefirmwareFriendlyName].FirmwareVersion)
                        USBConnectedDeviceInfo.TargetVersion = SettingsFile.BaseSettings.FirmwareWrapper.DeviceFirmwareList[DevicefirmwareFriendlyName].FirmwareVersion;                        
                    }

                    // A device in the NonExistingDeviceAltFW state is set back to Idle once it has
                    // said hello.
                    if (USBConnectedDeviceInfo.DeviceState == DeviceStateEnum.NonExistingDeviceAltFW)
                        USBConnectedDeviceInfo.DeviceState = DeviceStateEnum.Idle;
                }

                // Raised for every hello after either branch; the non-receiver branch has already
                // raised it once.
                if (_NewDeviceWasFoundEvent != null)
                    _NewDeviceWasFoundEvent(this, new DataNetDeviceEventArgs(USBConnectedDeviceInfo));
                {
                    // Every hello is written to the disconnections log with the device's stamp, or
                    // "?" without one. The e-mail copy is sent only when debug messages and both
                    // lab-process flags are on.
                    string deviceInfoStr = "?";
                    if (USBConnectedDeviceInfo != null)
                        deviceInfoStr = USBConnectedDeviceInfo.GetLogInfoStampStr();
                    IxtaVex.Settings.SettingsFile.WriteToDisconnectionsLog("DeviceHelloMSGFunc " + deviceInfoStr);
                    if (SettingsFile.BaseSettings.PrintDEBUGMessages && IxtaVex.Settings.SettingsFile.LabProcessDataFilesSaveEveryMinute && IxtaVex.Settings.SettingsFile.LabProcessDisconnectionEmails)
                        SettingsFile.BaseSettings.EmailSettings.SendEmail("lab.alerts@example.com", "DeviceHelloMSGFunc " + deviceInfoStr, deviceInfoStr);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Handles a power-up message from a logger or repeater. All devices are turned off first.
        /// The device is found by the 8-byte address in bytes 2 to 9, or created from the type in
        /// byte 10, where type 0 becomes a DataNetReceiverDevice. Versions and serial are parsed
        /// inline from byte 11; unlike UpdateDeviceVersionAndSN, no stack version is read and
        /// errors are not caught here.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        private void LoggerRepeaterGoodMorningMSGFunc(byte[] DataMessage)
        {
            //0x10 opcode - LoggerRepeaterGoodMorningMSG_OpCode
            SendAck();

            DeviceTypeEnum DataNetDeviceType = (DeviceTypeEnum)DataMessage[10];

            this.TurnAllDevicesOff(true);

            ulong DataNetDeviceAddress = 0;
            for (int AddressByteIdx = 2; AddressByteIdx <= 9; AddressByteIdx++)
                DataNetDeviceAddress = DataNetDeviceAddress * 256 + DataMessage[AddressByteIdx];

            USBConnectedDeviceInfo = SettingsFile.DataNetAPISettings.DataNetDeviceInfoList.FindDevice(DataNetDeviceAddress);

            if (USBConnectedDeviceInfo == null)
            {
                if (DataNetDeviceType == 0)
                    USBConnectedDeviceInfo = new DataNetReceiverDevice(this);
                else
                    USBConnectedDeviceInfo = new DataNetDevice(DataNetDeviceType, this);

                USBConnectedDeviceInfo.Address = DataNetDeviceAddress;
                SetDeviceSensors(USBConnectedDeviceInfo);

                SettingsFile.DataNetAPISettings.DataNetDeviceInfoList.Add(USBConnectedDeviceInfo);
            }

            USBConnectedDeviceInfo.Offline = false;

            byte DataMessageByteIndex = 11;
            // The high nibble is the PCB version and the low nibble the assembly version, so 0x23
            // gives PCB 2 and assembly 3.
            USBConnectedDeviceInfo.PCBVersion = (byte)((DataMessage[DataMessageByteIndex] & 0xf0) / 16);
            USBConnectedDeviceInfo.AssemblyVersion = (byte)(DataMessage[DataMessageByteIndex] & 0x0f);
            DataMessageByteIndex++;
            // Read left to right: the whole part from byte 12 and hundredths from byte 13, so 2
            // and 5 give 2.05. The index then sits at 14 for the serial number.
            USBConnectedDeviceInfo.FirmwareVersion = DataMessage[DataMessageByteIndex++] + ((float)DataMessage[DataMessageByteIndex++] / 100);
            USBConnectedDeviceInfo.SerialNumber = DecodeSerialNumber(DataMessage, ref DataMessageByteIndex);
            WriteToLog("Logger or Repeater v " + USBConnectedDeviceInfo.GetFullVersionString() + "\n");

            USBConnectedDeviceInfo.DeviceState = DeviceStateEnum.Idle;
            USBConnectedDeviceInfo.StatusRun = false;//OnlineMode can't be true from re-power
        }

        /// <summary>
        /// An ack confirms CurrentCommand to the queue as sent; with no current command it is only
        /// logged.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        private void AckMSGFunc(byte[] DataMessage)
        {
            //0x0D opcode - Ack_OpCode
            if (CurrentCommand != null) 
                MyDeviceCommandQueueEntitiesList.CommandWasSent(CurrentCommand);
            else
                WriteToLog("AckMSGFunc - CurrentCommand == null wwwwwwwwww\n");
        }

        /// <summary>
        /// Handles the delivery report for a queued command. The short address is in bytes 2 and 3,
        /// the packet sequence number in byte 4, and a delivery flag in byte 5 that counts as
        /// received only when it equals 1. The device is found by the same rule as in
        /// AnalyzeShortHeader, and an unknown device ends handling without a log entry.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        private void ZigBeeReceivedMSGFunc(byte[] DataMessage)
        {
            //0x18 opcode - ZigBeeReceivedMSG_OpCode
            //18 + 00:00 + PacketNumber + MessageReceived

            ushort DataNetDeviceShortAddress = (ushort)(DataMessage[2] * 256 + DataMessage[3]);
            DataNetDevice CurrentDataNetDeviceInfo;


            if(USBConnectedDeviceInfo != null)
            {
                if ((USBConnectedDeviceInfo.DeviceType == DeviceTypeEnum.USB910 || USBConnectedDeviceInfo.DeviceType == DeviceTypeEnum.USB920 ||
                    USBConnectedDeviceInfo.DeviceType == DeviceTypeEnum.DNL910 || USBConnectedDeviceInfo.DeviceType == DeviceTypeEnum.DNL920 ||
                    USBConnectedDeviceInfo.DeviceType == DeviceTypeEnum.DNL910PA || USBConnectedDeviceInfo.DeviceType == DeviceTypeEnum.DNL920PA ||
                    USBConnectedDeviceInfo.DeviceType == 0))
                    CurrentDataNetDeviceInfo = USBConnectedDeviceInfo;
                else
                    CurrentDataNetDeviceInfo = SettingsFile.DataNetAPISettings.DataNetDeviceInfoList.FindDevice(DataNetDeviceShortAddress);
            }
            else
                CurrentDataNetDeviceInfo = SettingsFile.DataNetAPISettings.DataNetDeviceInfoList.FindDevice(DataNetDeviceShortAddress);

            if (CurrentDataNetDeviceInfo == null)
                return;

            bool ImmediateSend = true;
            DataNetAPI.CommandExecutedEnum CommandJustExecuted = DataNetAPI.CommandExecutedEnum.NothingSpecial;
            byte PacketSN;
            bool MessageReceived;
            PacketSN = DataMessage[4];
            MessageReceived = DataMessage[5] == 1 ? true : false;

            this.WriteToLog(CurrentDataNetDeviceInfo.GetLogInfoStampStr() + " *** MessageReceived = " + MessageReceived.ToString() + "    MessageSequence = " + PacketSN.ToString("X2") + "\n");
            // CommandWasReceived returns the finished command, if any, and sets ImmediateSend and
            // CommandJustExecuted; those two values decide the alarm check and the send step
            // below.
            CommandParameters FinishedCommand = MyDeviceCommandQueueEntitiesList.CommandWasReceived(CurrentDataNetDeviceInfo, PacketSN, MessageReceived, ref ImmediateSend, ref CommandJustExecuted);

            // Alarm status is rechecked only when nothing special, such as a boot load, just
            // finished.
            if (CommandJustExecuted == CommandExecutedEnum.NothingSpecial)
                DeviceAlarmStatusChange(CurrentDataNetDeviceInfo, false);

            if (MessageReceived)
            {
                // During a bootloader start the firmware may end up at the same version, so the
                // device is not marked online here. Once the command finishes, RemoveFromSensorViewEvent is raised so the
                // device can be asked to run.
                if (CommandJustExecuted != CommandExecutedEnum.BootLoadWasInitiated) //during BootLoadWasInitiated the FW can be updated to the same version as the original
                {
                    // Outside a boot load, a confirmed delivery marks the device online and
                    // refreshes its icon.
                    CurrentDataNetDeviceInfo.Offline = false;
                    CurrentDataNetDeviceInfo.UpdateIconState();
                }
                else if (FinishedCommand != null)
                {
                    //hack in the FW update, after the update is finished we need to ask the device to "run"
                    if (_RemoveFromSensorViewEvent != null)
                        _RemoveFromSensorViewEvent(this, new DataNetDeviceEventArgs(CurrentDataNetDeviceInfo));
                }
            }
            else
            {
                // A failed delivery pauses the queue and is counted in MessageReceivedFalse.
                MyDeviceCommandQueueEntitiesList.PauseSendingCommands();
                MessageReceivedFalse++;
            }

            // When the queue clears ImmediateSend, the send routine is called here directly.
            if (!ImmediateSend)
                SendCommandsTimerProcess();
        }
        #endregion

        #region internal functions
        /// <summary>
        /// Parses the shared version block at ByteIndex: a PCB/assembly nibble byte, firmware as a
        /// whole part plus hundredths, the serial number, and for firmware above 1.32 a stack
        /// version byte and a build byte. ByteIndex is left past the last field read, which
        /// DeviceHelloMSGFunc uses to find the network name. Errors are logged and, in debug mode,
        /// shown in a message box; fields parsed before the error keep their new values.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        private void UpdateDeviceVersionAndSN(DataNetDevice CurrentDataNetDeviceInfo, byte[] DataMessage, ref byte ByteIndex)
        {
            try
            {
                CurrentDataNetDeviceInfo.PCBVersion = (byte)((DataMessage[ByteIndex] & 0xf0) / 16);
                CurrentDataNetDeviceInfo.AssemblyVersion = (byte)(DataMessage[ByteIndex] & 0x0f);
                ByteIndex++;
                double MainNumber = DataMessage[ByteIndex++];
                // Dividing by 100.0 keeps the fraction, so 40 gives 0.40, where integer division
                // would give 0.
                double SubNumber = DataMessage[ByteIndex++] / 100.0;
                double FloatNumber = MainNumber + SubNumber;
                CurrentDataNetDeviceInfo.FirmwareVersion = (float)FloatNumber;
                CurrentDataNetDeviceInfo.SerialNumber = DecodeSerialNumber(DataMessage, ref ByteIndex);

                // Only firmware above 1.32, for example 1.40, carries the two stack bytes after
                // the serial number.
                if (CurrentDataNetDeviceInfo.FirmwareVersion > 1.32)
                {
                    // Integer division by 16 takes the high nibble as the whole part, and the low
                    // nibble gives hundredths, so 0x25 gives 2 + 0.05 = 2.05.
                    CurrentDataNetDeviceInfo.StackVersion = (float)(DataMessage[ByteIndex] / 16) + (float)(DataMessage[ByteIndex] & 0x0f) / 100;
                    ByteIndex++;
                    CurrentDataNetDeviceInfo.StackVersionBuild = DataMessage[ByteIndex++];
                }

            }
            catch (Exception ex)
            {
                DataNetDevice.WriteToLog("ERROR DataNetAPI.Coordinator UpdateDeviceVersionAndSN - " + ex.Message);
                WriteToLog("ERROR UpdateDeviceVersionAndSN \n" + ex.Message + "\n");
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                    MessageBox.Show("ERROR UpdateDeviceVersionAndSN\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
            }
            
        }
        #endregion
    }
}
