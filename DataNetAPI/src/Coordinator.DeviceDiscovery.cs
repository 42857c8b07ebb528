/*
 * Handles a device-found message from the base station network. ZigBeeDeviceFoundFunc decodes the
 * 64-bit address, device type, network ID and optional version and serial, then creates or updates
 * a DataNetDevice in the settings device list. It runs CheckIfLoggerIsAllowed before a new device
 * is stored or the found event is raised. For non-USB devices with firmware 2 or above it also
 * reads logger mode, reception, battery, setup signature, alarm status and a children table,
 * queuing commands to match. Shared state includes the settings device list,
 * DiscoveredRepeatersList, CurrentRefreshRepeater and the discovery timing fields.
 */
using System;
using System.Text;
using IxtaVex.Devices;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.ComponentModel;
using System.Collections.Generic;

namespace DataNetAPI
{
    public partial class Coordinator
    {
        //*************************************************************************/
        //******       DECODE Connection with base Station FUNCTIONS        *******/
        //*************************************************************************/

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private bool CheckIfLoggerIsAllowed(DataNetDevice CurrentDataNetDeviceInfo)
        {
            // tempErrorCode records the last step reached, so the catch block's log and message
            // box show where the failure happened.
            byte tempErrorCode = 0;
            try
            {
                // Types in this list, and type 0, skip filtering and return true; only other types
                // are checked against the receiver's filter list.
                if (CurrentDataNetDeviceInfo.DeviceType != DeviceTypeEnum.DNL920 && CurrentDataNetDeviceInfo.DeviceType != DeviceTypeEnum.DNL910
                    && CurrentDataNetDeviceInfo.DeviceType != DeviceTypeEnum.DNL920PA && CurrentDataNetDeviceInfo.DeviceType != DeviceTypeEnum.DNL910PA
                    && CurrentDataNetDeviceInfo.DeviceType != DeviceTypeEnum.ZigBeeCoordinator && CurrentDataNetDeviceInfo.DeviceType != 0)
                {
                    tempErrorCode = 1;
                    if (AutoFilterDevices)
                    {
                        DataNetReceiverDevice CurrentDataNetReceiver = ConnectedDataNetReceiver;
                        // With no connected receiver, or with the serial number present in the
                        // filter list, the device is allowed.
                        if (CurrentDataNetReceiver != null && !CurrentDataNetReceiver.FilterDeviceList.Contains(CurrentDataNetDeviceInfo.SerialNumber))
                        {
                            tempErrorCode = 2;

                            // A rejected device is still acknowledged and has Offline cleared
                            // before a leave-network request is queued. The caller reads false as
                            // "do not store it and do not raise the found event".
                            SendAckAndSetRouteTableCommand(CurrentDataNetDeviceInfo);
                            tempErrorCode = 3;

                            CurrentDataNetDeviceInfo.Offline = false;
                            tempErrorCode = 4;

                            AddCommandToQueue(CreateRequestLeaveNetworkCommand(CurrentDataNetDeviceInfo));
                            tempErrorCode = 5;

                            return false;
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                GenericDevice.WriteToLog("ERROR DataNetAPI.Coordinator CheckIfLoggerIsAllowed - " + ex.Message);
                WriteToLog("ERROR " + tempErrorCode + " CheckIfLoggerIsAllowed \n" + ex.Message + "\n");
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    MessageBox.Show("ERROR " + tempErrorCode + " CheckIfLoggerIsAllowed\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
                // Any exception in this path is logged and the device counts as allowed.
                return true;
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void ZigBeeDeviceFoundFunc(byte[] DataMessage)
        {
            DataNetDevice CurrentDataNetDeviceInfo = null;
            byte tempErrorCode = 0;
            try
            {
                // Bytes 2 to 9 form the 64-bit address, most significant byte first. For example,
                // bytes 00 13 A2 00 40 12 34 56 give 0x0013A20040123456. The message must be at
                // least 13 bytes long, because bytes 10 to 12 are also read without a length
                // check.
                ulong TempAddress = (((((((ulong)(DataMessage[2] * 256) + DataMessage[3]) * 256 + DataMessage[4]) * 256 + DataMessage[5]) * 256 + DataMessage[6]) * 256 + DataMessage[7]) * 256 + DataMessage[8]) * 256 + DataMessage[9];
                tempErrorCode = 100;
                WriteToLog("ZigBeeDeviceFound (UniqueAddress = " + TempAddress.ToString("X16") + ")\n");

                tempErrorCode = 101;
                // A null result means no device with this address is in the settings list yet.
                CurrentDataNetDeviceInfo = SettingsFile.DataNetAPISettings.DataNetDeviceInfoList.FindDevice(TempAddress);
                tempErrorCode = 102;
                // Byte 10 is the device type. The accepted values are the four DNL types plus the
                // raw codes listed here. Any other value is acknowledged if the device is known,
                // logged, and handling stops.
                if (DataMessage[10] != (byte)DeviceTypeEnum.DNL920PA && DataMessage[10] != (byte)DeviceTypeEnum.DNL920 &&
                    DataMessage[10] != (byte)DeviceTypeEnum.DNL910PA && DataMessage[10] != (byte)DeviceTypeEnum.DNL910 &&
                    DataMessage[10] != 110 && DataMessage[10] != 108 && DataMessage[10] != 104 &&
                    DataMessage[10] != 255 && DataMessage[10] != 0 && DataMessage[10] != 100)
                {
                    tempErrorCode = 103;
                    if (CurrentDataNetDeviceInfo != null)
                    {
                        SendAckAndSetRouteTableCommand(CurrentDataNetDeviceInfo);
                    }
                    tempErrorCode = 104;
                    WriteToLog("Unknown ZigBee Device was detected. This type of device is not yet supported\n");
                    tempErrorCode = 105;
                    if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                    {
                        MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG1220"), SettingsFile.BaseSettings.ProductName);
                    }
                    return;
                }
                tempErrorCode = 100;
                if (CurrentDataNetDeviceInfo == null)
                {
                    tempErrorCode = 106;
                    // A device not seen before is built with the type from byte 10 and this
                    // coordinator.
                    CurrentDataNetDeviceInfo = new DataNetDevice((DeviceTypeEnum)DataMessage[10], this);
                    if (CurrentDataNetDeviceInfo != USBConnectedDeviceInfo)
                    {
                        CurrentDataNetDeviceInfo.CurrentDataNetReceiverDevice = ConnectedDataNetReceiver;
                    }
                    tempErrorCode = 107;
                    CurrentDataNetDeviceInfo.LeftNetwork = false;
                    tempErrorCode = 108;
                    CurrentDataNetDeviceInfo.Address = TempAddress;
                    tempErrorCode = 109;
                    // The network ID is bytes 11 and 12, high byte first. For example, 0x12 and
                    // 0x34 give 0x1234.
                    CurrentDataNetDeviceInfo.NetworkID = (UInt16)((256 * DataMessage[11]) + DataMessage[12]);
                    tempErrorCode = 110;
                    // Version and serial data are decoded from byte 13 on only when the message
                    // has at least 20 bytes. The index is passed by ref.
                    if (DataMessage.Length >= 20)
                    {
                        byte tempByteIndex = 13;
                        UpdateDeviceVersionAndSN(CurrentDataNetDeviceInfo, DataMessage, ref tempByteIndex);
                    }
                    tempErrorCode = 111;
                    WriteToLog("Unknown ZigBee was Found (NetworkID = " + CurrentDataNetDeviceInfo.NetworkID.ToString("X4") + ")\n");
                    tempErrorCode = 112;
                    SetDeviceSensors(CurrentDataNetDeviceInfo);
                    tempErrorCode = 113;
                    // The filter runs before the device is added, so a rejected new device is
                    // neither stored nor announced. It also skips the common ack below, since
                    // CheckIfLoggerIsAllowed already sent one on rejection.
                    if (!CheckIfLoggerIsAllowed(CurrentDataNetDeviceInfo))
                    {
                        return; //If the logger is nos allowed to connect we just exit so we don't add it to the list
                    }
                    tempErrorCode = 114;
                    SettingsFile.DataNetAPISettings.DataNetDeviceInfoList.Add(CurrentDataNetDeviceInfo);
                    tempErrorCode = 115;
                    _NewDeviceWasFoundEvent?.Invoke(this, new DataNetDeviceEventArgs(CurrentDataNetDeviceInfo));
                    tempErrorCode = 116;
                }
                else
                {
                    tempErrorCode = 117;
                    CurrentDataNetDeviceInfo.MyCoordinator = this;
                    if (CurrentDataNetDeviceInfo != USBConnectedDeviceInfo)
                    {
                        CurrentDataNetDeviceInfo.CurrentDataNetReceiverDevice = ConnectedDataNetReceiver;
                    }
                    tempErrorCode = 118;
                    CurrentDataNetDeviceInfo.LeftNetwork = false;
                    tempErrorCode = 1;
                    // For a known device, the type and sensors are overwritten only while
                    // ReceivedStatus is false.
                    if (!CurrentDataNetDeviceInfo.ReceivedStatus)
                    {
                        CurrentDataNetDeviceInfo.DeviceType = (DeviceTypeEnum)DataMessage[10];
                        tempErrorCode = 2;
                        SetDeviceSensors(CurrentDataNetDeviceInfo);
                    }
                    tempErrorCode = 222;
                    // This runs even after status was received. A stored ZigBeeCoordinator that
                    // now reports type 0 is switched to type 0.
                    if (DataMessage[10] == 0 && CurrentDataNetDeviceInfo.DeviceType == DeviceTypeEnum.ZigBeeCoordinator)
                    {
                        CurrentDataNetDeviceInfo.DeviceType = (DeviceTypeEnum)DataMessage[10];
                    }
                    tempErrorCode = 3;
                    CurrentDataNetDeviceInfo.NetworkID = (UInt16)((256 * DataMessage[11]) + DataMessage[12]);
                    tempErrorCode = 4;
                    if (DataMessage.Length >= 20)
                    {
                        byte tempByteIndex = 13;
                        UpdateDeviceVersionAndSN(CurrentDataNetDeviceInfo, DataMessage, ref tempByteIndex);
                    }
                    // Known devices are filtered too. This happens after their fields were
                    // updated, so a rejected known device keeps the new network ID but gets no
                    // found event.
                    if (!CheckIfLoggerIsAllowed(CurrentDataNetDeviceInfo))
                    {
                        return; //If the logger is nos allowed to connect we just exit so we don't add it to the list
                    }
                    WriteToLog(CurrentDataNetDeviceInfo.GetLogInfoStampStr() + " *** ZigBeeDeviceFound (NetworkID = " + CurrentDataNetDeviceInfo.NetworkID.ToString("X4") + ")\n");
                    tempErrorCode = 5;
                    if (!CurrentDataNetDeviceInfo.ReceivedStatus)
                    {
                        CurrentDataNetDeviceInfo.SetInternalSensorsTypes();
                    }
                    tempErrorCode = 6;
                    _NewDeviceWasFoundEvent?.Invoke(this, new DataNetDeviceEventArgs(CurrentDataNetDeviceInfo));
                }
                tempErrorCode = 7;
                // This is the common path for both new and known devices: acknowledge, then handle
                // the offline-to-online transition.
                SendAckAndSetRouteTableCommand(CurrentDataNetDeviceInfo);
                tempErrorCode = 8;
                // Connectivity alarm callbacks fire only when the device was marked Offline. The
                // flag is cleared before they run.
                if (CurrentDataNetDeviceInfo.Offline)
                {
                    tempErrorCode = 9;
                    CurrentDataNetDeviceInfo.Offline = false;
                    SendConnectivityAlarmSMS?.Invoke(CurrentDataNetDeviceInfo);
                    SendConnectivityAlarmEMail?.Invoke(CurrentDataNetDeviceInfo);
                }
                tempErrorCode = 10;
                CurrentDataNetDeviceInfo.LeftNetwork = false;
                tempErrorCode = 11;
                CurrentDataNetDeviceInfo.Offline = false;
                tempErrorCode = 12;
                if (CurrentDataNetDeviceInfo.CommandQueue != null)
                {
                    CurrentDataNetDeviceInfo.CommandQueue.DeviceFoundResetQueueState();
                }
                tempErrorCode = 13;
                // Only NO_RESPONSE is promoted to OPERATIONAL; any other state is left as it is.
                if (CurrentDataNetDeviceInfo.DeviceState == DeviceStateEnum.NO_RESPONSE)
                {
                    CurrentDataNetDeviceInfo.DeviceState = DeviceStateEnum.OPERATIONAL;
                }
                tempErrorCode = 14;

                #region AUTORESTART AFTER DISCOVERY
                tempErrorCode = 15;
                // An auto-run command is queued only when the device is flagged to run on
                // discovery and is not running. TargetVersion must also equal the firmware version
                // or be 0 or 1. StatusRun here is the value from before this message's logger mode
                // is decoded.
                if (CurrentDataNetDeviceInfo.RunDeviceAfterDeviceIsFound && !CurrentDataNetDeviceInfo.StatusRun)
                {
                    if (CurrentDataNetDeviceInfo.TargetVersion == CurrentDataNetDeviceInfo.FirmwareVersion || CurrentDataNetDeviceInfo.TargetVersion == 0 || CurrentDataNetDeviceInfo.TargetVersion == 1)
                    {
                        AddCommandToQueue(CreateRunLoggerCommand(CurrentDataNetDeviceInfo));
                    }
                }
                #endregion //AUTORESTART AFTER DISCOVERY
                tempErrorCode = 16;

                #region UPDATING DEVICES WITH UNKNOWN FIRMWARE VERSION
                tempErrorCode = 160;
                // When enabled, a device whose firmware is older than the repository entry for its
                // name gets that newer version as TargetVersion.
                if (SettingsFile.BaseSettings.AutoUpdateCurrentlyUnknownDevices)
                {
                    tempErrorCode = 161;
                    if (SettingsFile.BaseSettings.FirmwareWrapper != null) //if we don't have the firmware repository, we cannot update the firmware in the base station
                    {
                        tempErrorCode = 162;
                        String TempDeviceName = CurrentDataNetDeviceInfo.FirmwareDeviceName;
                        tempErrorCode = 163;
                        // The firmware lookup indexes the list by device name, so a name with no
                        // entry throws; that is logged and discovery handling goes on.
                        try
                        {
                            if (CurrentDataNetDeviceInfo.FirmwareVersion < SettingsFile.BaseSettings.FirmwareWrapper.DeviceFirmwareList[TempDeviceName].FirmwareVersion)
                            {
                                tempErrorCode = 164;
                                CurrentDataNetDeviceInfo.TargetVersion = SettingsFile.BaseSettings.FirmwareWrapper.DeviceFirmwareList[TempDeviceName].FirmwareVersion;
                                tempErrorCode = 165;
                            }
                        }
                        catch (Exception ex)
                        {
                            WriteToLog("ERROR " + tempErrorCode + " ZigBeeDeviceFoundFunc \n" + ex.Message + "\n");
                        }
                    }
                    tempErrorCode = 166;
                }
                #endregion UPDATING DEVICES WITH UNKNOWN FIRMWARE VERSION
                tempErrorCode = 17;

                #region PAST 1.2 VERSION
                // The extended fields start at byte 22: logger mode, reception, battery level and
                // setup signature, followed by alarm data and the children table. The
                // USB-connected device and firmware below 2 take the else branch instead. These
                // indexes are not checked against the message length.
                if (USBConnectedDeviceInfo != CurrentDataNetDeviceInfo && !(CurrentDataNetDeviceInfo.FirmwareVersion < 2))
                {
                    Byte TempByteIndex = 22;
                    tempErrorCode = 18;
                    // LoggerMode must be stored before UpdateLoggerMode, which decodes its bits
                    // and may clear bit 0x80 and queue a cancel-download command.
                    CurrentDataNetDeviceInfo.LoggerMode = DataMessage[TempByteIndex++];
                    UpdateLoggerMode(CurrentDataNetDeviceInfo);
                    tempErrorCode = 19;

                    #region AutoRestart after discovery
                    // Once the device reports that it is running and is OPERATIONAL, the
                    // run-on-discovery request is dropped.
                    if (CurrentDataNetDeviceInfo.StatusRun && CurrentDataNetDeviceInfo.DeviceState == DeviceStateEnum.OPERATIONAL)
                    {
                        CurrentDataNetDeviceInfo.RunDeviceAfterDeviceIsFound = false;
                    }

                    #endregion

                    tempErrorCode = 191;
                    CurrentDataNetDeviceInfo.Reception = DataMessage[TempByteIndex++];
                    CurrentDataNetDeviceInfo.BatteryLevel = DataMessage[TempByteIndex++];
                    tempErrorCode = 20;
                    // Battery alarm callbacks are invoked on every such message. Whether an alert
                    // is sent is up to the handlers.
                    SendBatteryAlarmEMail?.Invoke(CurrentDataNetDeviceInfo);
                    SendBatteryAlarmSMS?.Invoke(CurrentDataNetDeviceInfo);
                    tempErrorCode = 21;
                    // The index moves past the signature byte inside the first operand, so it
                    // advances on both branches. A mismatched or zero stored signature triggers a
                    // setup-status request, unless a load-data-file command is already queued.
                    if (CurrentDataNetDeviceInfo.SetupSignature != DataMessage[TempByteIndex++] || CurrentDataNetDeviceInfo.SetupSignature == 0)
                    {
                        tempErrorCode = 22;
                        if (CurrentDataNetDeviceInfo.CommandQueue == null || (CurrentDataNetDeviceInfo.CommandQueue != null && !CurrentDataNetDeviceInfo.CommandQueue.ContainLoadDataFileCommand()))
                        {
                            tempErrorCode = 23;
                            GetDeviceSetupStatus(CurrentDataNetDeviceInfo);
                            tempErrorCode = 24;
                        }
                        tempErrorCode = 25;
                        // Three bytes are skipped here before the children table is read, in place
                        // of the alarm-status decoding done on the matching-signature branch.
                        TempByteIndex += 3;
                        tempErrorCode = 26;
                    }
                    else
                    {
                        tempErrorCode = 27;
                        // With a matching signature, a non-repeater whose status has not been
                        // received loads its data file. Otherwise the status is simply marked as
                        // received.
                        if (!CurrentDataNetDeviceInfo.IsRepeater && !CurrentDataNetDeviceInfo.ReceivedStatus)
                        {
                            tempErrorCode = 28;
                            LoadDeviceDataFile(CurrentDataNetDeviceInfo);
                            tempErrorCode = 29;
                        }
                        else
                        {
                            tempErrorCode = 30;
                            CurrentDataNetDeviceInfo.ReceivedStatus = true;
                            tempErrorCode = 31;
                        }
                        tempErrorCode = 32;
                        UpdateAlarmStatus(CurrentDataNetDeviceInfo, DataMessage, ref TempByteIndex, DateTime.Now, 0);
                        tempErrorCode = 33;
                        // For end devices only, a pending parent refresh is credited with one more
                        // found child. The device's network ID is then removed from the child
                        // network ID list.
                        if (!CurrentDataNetDeviceInfo.IsRepeater && !CurrentDataNetDeviceInfo.LoggerRouterMode)
                        {
                            tempErrorCode = 34;
                            if (CurrentDataNetDeviceInfo.WaitForDeviceFoundMessage && CurrentDataNetDeviceInfo.ParentDataNetDeviceInfo != null)
                            {
                                CurrentDataNetDeviceInfo.ParentDataNetDeviceInfo.NumberOfChildrenThatWereFound++;
                                UpdateCurrentRefreshRepeaterIcon();
                            }
                            CurrentDataNetDeviceInfo.WaitForDeviceFoundMessage = false;
                            tempErrorCode = 35;
                            RemoveChildNetworkIDFromList(CurrentDataNetDeviceInfo.NetworkID);
                            tempErrorCode = 36;
                        }
                        tempErrorCode = 37;

                        #region ADDING UPLOAD UNSENT DATA COMMAND
                        tempErrorCode = 38;
                        // Uploading unsent data depends on bit 0x80 of LoggerMode.
                        // UpdateLoggerMode clears that bit when status has not been received and
                        // automatic download on startup is off, so in that case no upload is
                        // queued.
                        if (!CurrentDataNetDeviceInfo.IsRepeater && (CurrentDataNetDeviceInfo.LoggerMode & 128) != 0)
                        {
                            #region AutoUpload after discovery
                            tempErrorCode = 39;
                            if (CurrentDataNetDeviceInfo.DownloadAllDataUponDiscovery)
                            {
                                // Online data is archived before the download-all command is
                                // queued, and the unsent-data download is queued after it.
                                CurrentDataNetDeviceInfo.ArchiveOnlineData();
                                AddCommandToQueue(CreateDownloadAllDataCommand(CurrentDataNetDeviceInfo));//Download All Command
                            }
                            #endregion AutoUpload after discovery
                            AddCommandToQueue(CreateDownloadUnsentDataCommand(CurrentDataNetDeviceInfo));
                            tempErrorCode = 40;
                        }
                        #endregion

                        tempErrorCode = 41;
                        // A device with no command queue gets the queue-sent handler called
                        // directly, as if its queue had just finished.
                        if (CurrentDataNetDeviceInfo.CommandQueue == null)
                        {
                            MyDeviceCommandQueueEntitiesList_QueueWasSentEvent(this, new DataNetDeviceEventArgs(CurrentDataNetDeviceInfo));
                        }
                    }
                    tempErrorCode = 42;
                    // Battery and antenna indicators are refreshed only when the device has an
                    // icon box.
                    if (CurrentDataNetDeviceInfo.DeviceIconBox != null)
                    {
                        tempErrorCode = 43;
                        CurrentDataNetDeviceInfo.DeviceIconBox.UpdateBatteryState(CurrentDataNetDeviceInfo.BatteryLevel, false);
                        tempErrorCode = 44;
                        CurrentDataNetDeviceInfo.UpdateAntennaState(CurrentDataNetDeviceInfo.Reception, true);
                        tempErrorCode = 45;
                    }

                    #region DEVICE IS A REPEATER, ANALYZE ITS CHILDREN TABLE
                    // Repeaters and loggers in router mode carry a children table that
                    // AnalyzeChildrenTable reads from the current index.
                    if (CurrentDataNetDeviceInfo.IsRepeater || CurrentDataNetDeviceInfo.LoggerRouterMode)
                    {
                        tempErrorCode = 46;

                        AnalyzeChildrenTable(CurrentDataNetDeviceInfo, DataMessage, ref TempByteIndex);
                        tempErrorCode = 47;
                        if (CurrentDataNetDeviceInfo.ChildrenNetworkIDList.Count > 0)
                        {
                            tempErrorCode = 48;

                            #region repeaters list
                            // Only the first repeater with children in an empty list sets the
                            // discovery timing. Status requests start after
                            // WaitTimeToStartAskingStatusFromRepeaters, and the wait ends
                            // ChildrenSearchTimeOut after that.
                            if (DiscoveredRepeatersList.Count == 0)
                            {
                                tempErrorCode = 49;

                                DiscoveryWaitUntilTime = DateTime.Now + WaitTimeToStartAskingStatusFromRepeaters + ChildrenSearchTimeOut;
                                tempErrorCode = 50;

                                StartDevicesDiscovery = DateTime.Now + WaitTimeToStartAskingStatusFromRepeaters;
                                tempErrorCode = 51;
                            }
                            tempErrorCode = 52;
                            // The repeater is added only when the first entry returned by this
                            // Find is null.
                            if (DiscoveredRepeatersList.Find<DataNetDevice>(tempDataNetDeviceInfo => tempDataNetDeviceInfo == CurrentDataNetDeviceInfo)[0] == null)
                            {
                                tempErrorCode = 53;
                                DiscoveredRepeatersList.Add(CurrentDataNetDeviceInfo);
                                tempErrorCode = 54;
                            }
                            tempErrorCode = 55;
                            #endregion repeaters list
                        }
                        tempErrorCode = 56;
                    }
                    #endregion
                    tempErrorCode = 57;
                }
                else
                {
                    // No extended fields are read here. If status has not been received yet, setup
                    // status is requested unless a load-data-file command is queued; otherwise a
                    // status request is queued.
                    tempErrorCode = 58;
                    if (!CurrentDataNetDeviceInfo.ReceivedStatus)
                    {
                        tempErrorCode = 14;
                        if (CurrentDataNetDeviceInfo.CommandQueue == null || (CurrentDataNetDeviceInfo.CommandQueue != null && !CurrentDataNetDeviceInfo.CommandQueue.ContainLoadDataFileCommand()))
                        {
                            GetDeviceSetupStatus(CurrentDataNetDeviceInfo);
                        }
                        tempErrorCode = 15;
                    }
                    else
                    {
                        tempErrorCode = 16;
                        AddCommandToQueue(CreateDataLoggerStatusRequestCommand(CurrentDataNetDeviceInfo, false));
                    }
                    tempErrorCode = 17;
                }
                #endregion
                // The icon state is refreshed only when the whole path above finished without an
                // exception.
                CurrentDataNetDeviceInfo.UpdateIconState();
            }
            catch (Exception ex)
            {
                // Exceptions are only logged, plus a message box in debug mode, so any steps after
                // the failing one are skipped for this message.
                GenericDevice.WriteToLog("ERROR DataNetAPI.Coordinator ZigBeeDeviceFoundFunc - " + ex.Message);
                WriteToLog("ERROR " + tempErrorCode + "ZigBeeDeviceFoundFunc \n" + ex.Message + "\n");
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    MessageBox.Show("ERROR " + tempErrorCode + " ZigBeeDeviceFoundFunc\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void UpdateCurrentRefreshRepeaterIcon()
        {
            // The progress shown is the percentage of CurrentRefreshRepeater's children found so
            // far. For example, 3 of 4 children gives 75. It uses CurrentRefreshRepeater, not the
            // parent of the child that was just found.
            if (CurrentRefreshRepeater != null && CurrentRefreshRepeater.ChildrenNetworkIDList != null && CurrentRefreshRepeater.DeviceIconBox != null)
            {
                CurrentRefreshRepeater.DeviceIconBox.RefreshChildrenConnectionsProgress = (byte)(CurrentRefreshRepeater.NumberOfChildrenThatWereFound * 100.0 / CurrentRefreshRepeater.ChildrenNetworkIDList.Count);
                CurrentRefreshRepeater.DeviceIconBox.IconImageMustBeUpdated = true;
                CurrentRefreshRepeater.DeviceIconBox.UpdateIcon();
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void AnalyzeChildrenTable(DataNetDevice CurrentDataNetDeviceInfo, byte[] ChildrenTableByteArray, ref byte ByteIndex)
        {
            try
            {
                // The table holds up to 24 two-byte network IDs, low byte first. For example, 0x34
                // and 0x12 give 0x1234. Once ByteIndex reaches the end of the array, the remaining
                // slots are skipped without reading.
                List<UInt16> TempChildNetworkIDList = new List<UInt16>();
                for (byte c = 0; c < 48; c += 2)
                {
                    if (ByteIndex + 1 < ChildrenTableByteArray.Length)
                    {
                        UInt16 ChildNetworkID = (UInt16)(ChildrenTableByteArray[ByteIndex + 1] * 256 + ChildrenTableByteArray[ByteIndex]);
                        ByteIndex += 2;
                        // The value 0xFFFF is not stored as a child, but the index has already
                        // moved past it.
                        if (ChildNetworkID < 65535)
                        {
                            // Duplicate IDs are kept once. Every occurrence of a known child still
                            // refreshes its LastCommunicationTime.
                            if (TempChildNetworkIDList.FindIndex(delegate (UInt16 tempNetworkID) { return tempNetworkID == ChildNetworkID; }) < 0)
                            {
                                TempChildNetworkIDList.Add(ChildNetworkID);
                            }
                            //Now check if this child is known, if so, update its last communication time
                            DataNetDevice tempDataNetDeviceInfo = SettingsFile.DataNetAPISettings.DataNetDeviceInfoList.FindDevice(ChildNetworkID);
                            if (tempDataNetDeviceInfo != null)
                            {
                                tempDataNetDeviceInfo.LastCommunicationTime = DateTime.Now;
                            }
                        }
                    }
                }
                // The repeater's child list is replaced outright, so a short message leaves it
                // with fewer entries or none.
                CurrentDataNetDeviceInfo.ChildrenNetworkIDList = TempChildNetworkIDList;
                PrintChildList(CurrentDataNetDeviceInfo);
            }
            catch (Exception ex)
            {
                GenericDevice.WriteToLog("ERROR DataNetAPI.Coordinator AnalyzeChildrenTable - " + ex.Message);
                WriteToLog("Error AnalyzeChildrenTable " + ex.Message + "\n");
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void PrintChildList(DataNetDevice RepeaterDataNetDeviceInfo)
        {
            // The child list is written to the log only in debug mode, as hex IDs such as "0x1234,
            // ".
            if (SettingsFile.BaseSettings.PrintDEBUGMessages)
            {
                String TempList = RepeaterDataNetDeviceInfo.GetLogInfoStampStr() + " - ChildList(" + RepeaterDataNetDeviceInfo.ChildrenNetworkIDList.Count.ToString() + "): ";
                foreach (UInt16 a in RepeaterDataNetDeviceInfo.ChildrenNetworkIDList)
                {
                    TempList += "0x" + a.ToString("X4") + ", ";
                }
                TempList += "\n";
                WriteToLog(TempList);
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private UInt32 DecodeSerialNumber(byte[] SerialNumberArray, ref byte ArrayIndex)
        {
            // The four bytes starting at ArrayIndex are read as packed BCD, two decimal digits per
            // byte. For example, 0x12 0x34 0x56 0x78 give 12345678. Nibbles above 9 are not
            // rejected and carry into higher digits.
            UInt32 DeviceSerialNumber = 0;
            for (int i = ArrayIndex; i < ArrayIndex + 4; i++)
            {
                DeviceSerialNumber = (UInt32)(DeviceSerialNumber * 100 +
                    ((SerialNumberArray[i] & 0xF0) >> 4) * 10 +
                    (SerialNumberArray[i] & 0x0F));
            }
            // ArrayIndex is left just past the four serial-number bytes, ready for the next field.
            ArrayIndex = (byte)(ArrayIndex + 4);
            return DeviceSerialNumber;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        private void UpdateLoggerMode(DataNetDevice CurrentDataNetDeviceInfo)
        {
            // LoggerMode bits map as follows: 0x01 running, 0x02 router mode (firmware 1.35 and
            // above only), 0x04 calibration run, 0x08 TC compensation, 0x20 set means not Celsius,
            // and 0x40 alarm on pre-alarm.
            CurrentDataNetDeviceInfo.StatusRun = ((CurrentDataNetDeviceInfo.LoggerMode & 0x01) != 0x00);
            if (CurrentDataNetDeviceInfo.FirmwareVersion < 1.35)
            {
                CurrentDataNetDeviceInfo.LoggerRouterMode = false;
            }
            else
            {
                CurrentDataNetDeviceInfo.LoggerRouterMode = ((CurrentDataNetDeviceInfo.LoggerMode & 0x02) == 0x02);
            }
            CurrentDataNetDeviceInfo.TCCompensationOn = ((CurrentDataNetDeviceInfo.LoggerMode & 0x08) != 0x00);
            CurrentDataNetDeviceInfo.CalibrationRunMode = ((CurrentDataNetDeviceInfo.LoggerMode & 0x04) != 0x00);
            CurrentDataNetDeviceInfo.ShowTemperatureInCelsius = ((CurrentDataNetDeviceInfo.LoggerMode & 0x20) == 0x00);
            CurrentDataNetDeviceInfo.IndicateAlarmOnPreAlarm = ((CurrentDataNetDeviceInfo.LoggerMode & 0x40) != 0x00);

            // When no upgrade is pending, status has not been received and automatic download on
            // startup is off, bit 0x80 is cleared. For example, 0x81 becomes 0x01. On firmware
            // 1.25 or later a cancel-download command is also queued.
            if (CurrentDataNetDeviceInfo.TargetVersion <= CurrentDataNetDeviceInfo.FirmwareVersion)
            {
                if (!CurrentDataNetDeviceInfo.ReceivedStatus && !SettingsFile.DataNetAPISettings.AutomaticDownloadOnStartup)
                {
                    if ((CurrentDataNetDeviceInfo.LoggerMode & 0x80) != 0)
                    {
                        CurrentDataNetDeviceInfo.LoggerMode -= 0x80;
                    }

                    if (CurrentDataNetDeviceInfo.FirmwareVersion >= 1.25)
                    {
                        AddCommandToQueue(CreateCancelDownloadCommand(CurrentDataNetDeviceInfo));
                    }
                }
            }
        }


        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        private void UpdateLoggerMode2(DataNetDevice CurrentDataNetDeviceInfo)
        {
            // In LoggerMode2, bit 0x02 enables cyclic mode, and anti-tamper mode is on when bit
            // 0x01 is clear.
            CurrentDataNetDeviceInfo.CyclicMode = ((CurrentDataNetDeviceInfo.LoggerMode2 & 0x02) != 0x00);
            CurrentDataNetDeviceInfo.AntiTamperMode = ((CurrentDataNetDeviceInfo.LoggerMode2 & 0x01) == 0x00);
        }
    }
}
