/*
 * Decodes three kinds of reply messages from network devices: a data logger status report, the two
 * GSM contact telephone strings and the GSM port with its DNS and APN strings. Each handler gets
 * the sending device and the payload start offset from AnalyzeShortHeader and acknowledges the
 * message, even when no device matched. It then walks the payload with a single byte cursor,
 * advancing it field by field. The read order must therefore match the device's byte layout
 * exactly. After updating the device or its TCPToComDevice entry, each handler calls
 * AnswerReceived only when the device's current queued command is the request this reply answers.
 */
using System;
using System.Text;
using DataNetAPI;
using IxtaVex;
using System.ComponentModel;
using IxtaVex.Communication;

using IxtaVex.Devices;
using IxtaVex.Sensors;


namespace DataNetAPI
{
    public partial class Coordinator
    {
        /// <summary>
        /// Parses a status report into the device's logger settings, sensor activity, alarm
        /// enables, thresholds, comment and battery level, then either refreshes alarm state or
        /// stores the raw message. Every model variant consumes the same byte counts per region, so
        /// later fields keep fixed offsets.
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never)]
        private void ZigBeeDataLoggerStatusFunc(byte[] DataMessage)
        {
            try
            {
                // The cursor is a byte, so every field read here must lie within the first 256
                // bytes of the message; a short message throws IndexOutOfRangeException, which the
                // catch passes on.
                byte CIndex;
                DataNetDevice Device = AnalyzeShortHeader(DataMessage, out CIndex);
                // The acknowledgement is sent before the null check, so a message from an
                // unmatched device is still acknowledged but otherwise ignored.
                SendAckAndSetRouteTableCommand(Device);
                if (Device != null)
                {
                    WriteToLog(Device.GetLogInfoStampStr() + " *** ZigBeeDataLoggerStatus\n");
                    DateTime LastBatteryChangedDateTime;
                    // Arguments are evaluated left to right, so the four date bytes are consumed
                    // in message order.
                    Hex2DateTime( DataMessage[CIndex++],  DataMessage[CIndex++],  DataMessage[CIndex++],  DataMessage[CIndex++], out LastBatteryChangedDateTime);
                    Device.LoggerMode = DataMessage[CIndex++];
                    UpdateLoggerMode(Device);
                    Device.LoggerMode2 = DataMessage[CIndex++];
                    // The second mode byte is always consumed, but older firmware gets it forced
                    // to 0 before UpdateLoggerMode2 sees it.
                    if (Device.FirmwareVersion < 2.0f)
                        Device.LoggerMode2 = 0; // For old versions of firmware this field wasn't used yet...
                    UpdateLoggerMode2(Device);

                    // This byte is consumed on all firmware, but it is stored as the setup
                    // signature only from version 2.0 on, so the following offsets do not depend
                    // on firmware.
                    if ( Device.FirmwareVersion >= 2.0f)
                        Device.SetupSignature = DataMessage[CIndex++];
                    else
                        CIndex++;                    
                    // GetNextUShortValue advances the cursor through its ref argument, unlike the
                    // manual reads that increment CIndex inline.
                    Device.TimeBetweenSamples = GetNextUShortValue(DataMessage, ref CIndex);
                    Device.NumberOfSamplesBetweenTransmissions = DataMessage[CIndex++];

                    Device.BatteryLevel = DataMessage[CIndex++];
                    Device.NumberOfSamplesToAverage = DataMessage[CIndex++];
                    int SensorIndex = 0;
                    byte DataReceivedByte;
                    // DNL804 has no internal sensor status byte or alarm enable byte here; its
                    // branch skips both so that the delays below start at the same offset.
                    if (Device.DeviceType != DeviceTypeEnum.DNL804)
                    {
                        Device.InternalSensorsStatus = DataMessage[CIndex++];
                        // Except on DNL808, sensor 0 is active when status bit 0x02 is set and
                        // sensor 1 (humidity) when bit 0x20 is set. For example, status 0x22
                        // activates both and 0x02 only sensor 0.
                        if (Device.DeviceType != DeviceTypeEnum.DNL808)
                        {
                            // Temperature
                            Device.SensorInfoList[0].ActiveSensor = ((Device.InternalSensorsStatus & 0x02) == 0x02);
                            Device.SensorInfoList[0].SensorUnit = SettingsFile.BaseSettings.GetString("MSG113");
                            // With a digital internal temperature sensor, slot 0 is labelled as
                            // Temperature; otherwise it is an analog input signal, but it keeps
                            // the same unit string.
                            if (Device.DigitalInternalTemperatureExists)
                            {
                                Device.SensorInfoList[0].SensorName = SensorInformation.SystemSensorInfoList[(int)SensorTypeEnum.Temperature].SensorName;
                                Device.SensorInfoList[0].SensorType = SensorTypeEnum.Temperature;
                            }
                            else
                            {
                                Device.SensorInfoList[0].SensorName = SensorInformation.SystemSensorInfoList[SensorTypeEnum.AnalogInputSignal].SensorName;
                                Device.SensorInfoList[0].SensorType = SensorTypeEnum.AnalogInputSignal;
                            }
                            // Humidity
                            Device.SensorInfoList[1].ActiveSensor = ((Device.InternalSensorsStatus & 0x20) == 0x20);
                            Device.SensorInfoList[1].SensorName = "RH";
                            Device.SensorInfoList[1].SensorUnit = "%";
                            Device.SensorInfoList[1].SensorType = SensorTypeEnum.Humidity;
                        }
                        // Alarm enable flags: the low nibble belongs to the primary sensor slot
                        // and the high nibble to humidity. Within each nibble, the bits in order
                        // are high alarm, high warning, low warning and low alarm.
                        DataReceivedByte = DataMessage[CIndex++];
                        if (Device.DeviceType != DeviceTypeEnum.DNL808)
                        {
                            // UpdateSensorMinMax runs after the sensor type has been set above and
                            // before the thresholds are converted further down.
                            Device.SensorInfoList[1].UpdateSensorMinMax();
                            Device.SensorInfoList[1].ActiveHighAlarm =     ((DataReceivedByte & 0x10) != 0x00);
                            Device.SensorInfoList[1].ActiveHighWarning =   ((DataReceivedByte & 0x20) != 0x00);
                            Device.SensorInfoList[1].ActiveLowWarning =    ((DataReceivedByte & 0x40) != 0x00);
                            Device.SensorInfoList[1].ActiveLowAlarm =      ((DataReceivedByte & 0x80) != 0x00);
                        }
                        else
                        {
                            // On DNL808 the primary sensor is slot 2, and the high nibble of the
                            // flag byte is ignored. Other models keep SensorIndex at 0.
                            SensorIndex = 2;
                        }
                        // Example: flags 0x15 give the primary sensor a high alarm (0x01) and a
                        // low warning (0x04). On non-DNL808 models they also give humidity a high
                        // alarm (0x10).
                        Device.SensorInfoList[SensorIndex].UpdateSensorMinMax();
                        Device.SensorInfoList[SensorIndex].ActiveHighAlarm =     ((DataReceivedByte & 0x01) != 0x00);
                        Device.SensorInfoList[SensorIndex].ActiveHighWarning =   ((DataReceivedByte & 0x02) != 0x00);
                        Device.SensorInfoList[SensorIndex].ActiveLowWarning =    ((DataReceivedByte & 0x04) != 0x00);
                        Device.SensorInfoList[SensorIndex].ActiveLowAlarm =      ((DataReceivedByte & 0x08) != 0x00);
                    }
                    else // Skip...
                    {
                        // Skips the status byte and the flag byte that other models carry here.
                        CIndex += 2;
                    }
                    // Each delay is big-endian: bytes 0x01 and 0x2C give 256 + 44 = 300. The left
                    // operand is evaluated first, so the first byte is the high byte.
                    Device.AlarmDelay = (ushort)(((uint)DataMessage[CIndex++] << 8) + DataMessage[CIndex++]);
                    Device.PreAlarmDelay = (ushort)(((uint)DataMessage[CIndex++] << 8) + DataMessage[CIndex++]);
                    Device.AlarmDuration = (ushort)(((uint)DataMessage[CIndex++] << 8) + DataMessage[CIndex++]);

                    // The region after the delays is 16 bytes for every model. DNL804 uses 2 + 2
                    // bytes of calibration plus a 12-byte skip, DNL808 uses 8 bytes of thresholds,
                    // 4 of calibration and a 4-byte skip, and the others use 8 bytes of thresholds
                    // for each of two sensors.
                    if (Device.DeviceType == DeviceTypeEnum.DNL804)
                    {
                        // Calibration factor and zero offset for channel 0 are read as unsigned
                        // and signed 16-bit values.
                        Device.CalibrationParametersArray[0].FactorArray[0] = GetNextUShortValue(DataMessage, ref CIndex);
                        Device.CalibrationParametersArray[0].ZeroArray[0] = GetNextShortValue(DataMessage, ref CIndex);
                        CIndex += 12; // Skip
                    }
                    else
                    {
                        // Each threshold is a big-endian raw value that the sensor converts
                        // itself, with WithFix set and WithEventCheck cleared. The bytes are read
                        // by index, so the cursor is advanced separately afterwards.
                        Device.SensorInfoList[SensorIndex].HighAlarmValue =   Device.SensorInfoList[SensorIndex].GetSensorValueFromDigitalValue(
                            (uint)((((UInt16)DataMessage[CIndex]) << 8) + DataMessage[CIndex + 1]), WithFix: true, WithEventCheck: false);
                        CIndex += 2;
                        Device.SensorInfoList[SensorIndex].HighWarningValue = Device.SensorInfoList[SensorIndex].GetSensorValueFromDigitalValue(
                            (uint)((((UInt16)DataMessage[CIndex]) << 8) + DataMessage[CIndex + 1]), WithFix: true, WithEventCheck: false);
                        CIndex += 2;
                        Device.SensorInfoList[SensorIndex].LowAlarmValue = Device.SensorInfoList[SensorIndex].GetSensorValueFromDigitalValue(
                            (uint)((((UInt16)DataMessage[CIndex]) << 8) + DataMessage[CIndex + 1]), WithFix: true, WithEventCheck: false);
                        CIndex += 2;
                        Device.SensorInfoList[SensorIndex].LowWarningValue = Device.SensorInfoList[SensorIndex].GetSensorValueFromDigitalValue(
                            (uint)((((UInt16)DataMessage[CIndex]) << 8) + DataMessage[CIndex + 1]), WithFix: true, WithEventCheck: false);
                        CIndex += 2;
                        // DNL808 puts channel 0 calibration where other models keep the humidity
                        // thresholds.
                        if (Device.DeviceType == DeviceTypeEnum.DNL808)
                        {
                            Device.CalibrationParametersArray[0].FactorArray[0] = GetNextUShortValue(DataMessage, ref CIndex);
                            Device.CalibrationParametersArray[0].ZeroArray[0] = GetNextShortValue(DataMessage, ref CIndex);
                            CIndex += 4; // Skip
                        }
                        else
                        {
                            // Humidity thresholds follow the primary sensor's thresholds in the
                            // same order: high alarm, high warning, low alarm, low warning.
                            Device.SensorInfoList[1].HighAlarmValue = Device.SensorInfoList[1].GetSensorValueFromDigitalValue(
                                (uint)((((UInt16)DataMessage[CIndex]) << 8) + DataMessage[CIndex + 1]), WithFix: true, WithEventCheck: false);
                            CIndex += 2;
                            Device.SensorInfoList[1].HighWarningValue = Device.SensorInfoList[1].GetSensorValueFromDigitalValue(
                                (uint)((((UInt16)DataMessage[CIndex]) << 8) + DataMessage[CIndex + 1]), WithFix: true, WithEventCheck: false);
                            CIndex += 2;
                            Device.SensorInfoList[1].LowAlarmValue = Device.SensorInfoList[1].GetSensorValueFromDigitalValue(
                                (uint)((((UInt16)DataMessage[CIndex]) << 8) + DataMessage[CIndex + 1]), WithFix: true, WithEventCheck: false);
                            CIndex += 2;
                            Device.SensorInfoList[1].LowWarningValue = Device.SensorInfoList[1].GetSensorValueFromDigitalValue(
                                (uint)((((UInt16)DataMessage[CIndex]) << 8) + DataMessage[CIndex + 1]), WithFix: true, WithEventCheck: false);
                            CIndex += 2;
                        }
                    }

                    // The comment field is a fixed 22 bytes. Zero bytes are dropped rather than
                    // ending the text, and each remaining byte becomes one char. The cursor always
                    // advances 22 bytes.
                    string NewComment = "";
                    for (byte i = 0; i < 22; i++)
                    {
                        if (DataMessage[CIndex] != 0)
                        {
                            NewComment += Convert.ToChar(DataMessage[CIndex]);
                        }
                        CIndex++;
                    }
                    // Trimming happens before the comparison, so padding alone never counts as a
                    // change.
                    NewComment = NewComment.Trim();
                    // The icon label is rewritten only when the trimmed comment differs and both
                    // the icon box and its label exist. The stored comment is updated in any case.
                    if ((Device.Comment != NewComment) && Device.DeviceIconBox != null
                        && Device.DeviceIconBox.DeviceLabel != null)
                        Device.DeviceIconBox.DeviceLabelText = NewComment;
                    Device.Comment = NewComment;

                    // Once a device has received status, the alarm section that follows is applied
                    // directly and stamped with the current local time.
                    if (Device.ReceivedStatus) // This is when it is called to refresh.
                    {
                        UpdateAlarmStatus(Device, DataMessage, ref CIndex, DateTime.Now, 0);
                        // The parent repeater's found-children count rises at most once per
                        // device, because the wait flag is cleared right after. When there is no
                        // parent, the flag is still cleared.
                        if (Device.WaitForDeviceFoundMessage)
                           if (Device.ParentDataNetDeviceInfo != null)
                           {
                               Device.ParentDataNetDeviceInfo.NumberOfChildrenThatWereFound += 1;
                               UpdateCurrentRefreshRepeaterIcon();
                           }
                        Device.WaitForDeviceFoundMessage = false;
                        // The device's network ID is taken off the list on every refresh status,
                        // whether or not it was being waited for.
                        RemoveChildNetworkIDFromList(Device.NetworkID);
                        
                    }
                    else
                    {
                        // Before the first status, the whole message and the offset of its alarm
                        // flags are kept on the device, so that the alarm section can be read
                        // later from the same array.
                        Device.DataLoggerStatus = DataMessage;
                        Device.AlarmIndex = CIndex; // Alarm Flags
                        // Moves past the alarm flags byte and the counts of samples transmitted
                        // and samples failed.
                        CIndex += 3;// Jump Alarms Flags , Number Of Samples Transmited and Failed 

                    }
                    if (Device.DeviceIconBox != null)
                        Device.DeviceIconBox.UpdateBatteryState(Device.BatteryLevel, true);
                    // For repeaters, this status alone marks the device as having received status,
                    // so their next status report takes the refresh branch above.
                    if (Device.IsRepeater)
                        Device.ReceivedStatus = true; // All repeater devices returns with setup but not with received message...
                    // AnswerReceived is called only when the pending command is
                    // RequestZigBeeStatus; an unsolicited status leaves the queue untouched.
                    if (Device.CommandQueue != null)
                    {
                        CommandParameters CP = Device.CommandQueue.GetCurrentCommand();
                        if (CP != null && CP.CommandOpCode == OpCodeEnum.RequestZigBeeStatus)
                            AnswerReceived(Device);
                    }
                    // Both battery alarm callbacks are invoked after every parsed status when they
                    // are set. Any threshold decision is left to them.
                    if (SendBatteryAlarmEMail != null)
                    {
                        SendBatteryAlarmEMail(Device);
                    }
                    if (SendBatteryAlarmSMS != null)
                    {
                        SendBatteryAlarmSMS(Device);
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Reads a fixed-length byte string and drops zero bytes. It returns an empty string,
        /// without moving the cursor, when the length is zero or when the message has no byte
        /// beyond the string.
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never)]
        private string GetStringFromDataMessage(byte[] DataMessage, ref byte CurrentIndex, byte StringLength)
        {
            String RetStr = "";
            // The sum is computed as an int, so it cannot wrap. Example: with length 3 at index
            // 10, a 14-byte message passes (14 > 13), bytes 10 to 12 are read and the index ends
            // at 13. A 13-byte message fails the check.
            if (StringLength > 0 && DataMessage.Length > (StringLength + CurrentIndex))
            {
                for (byte i = 0; i < StringLength; i++)
                {
                    if (DataMessage[CurrentIndex] != 0)
                    {
                        RetStr += Convert.ToChar(DataMessage[CurrentIndex]);
                    }
                    ++CurrentIndex;
                }
            }
            return RetStr;
        }

        /// <summary>
        /// Reads two length-prefixed telephone strings and copies them onto the matching
        /// TCPToComDevice entry.
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never)]
        private void GSMContactInformationFunc(byte[] DataMessage)
        {
            try
            {
                byte CIndex;
                DataNetDevice Device = AnalyzeShortHeader(DataMessage, out CIndex);
                SendAckAndSetRouteTableCommand(Device);
                if (Device != null)
                {
                    WriteToLog(Device.GetLogInfoStampStr() + " *** GSMContactInformation\n");
                    // Each string is preceded by its one-byte length. If the read is rejected, the
                    // cursor stays at the string's first byte.
                    byte StringLen = DataMessage[CIndex++];
                    String LocalStrTel1 = GetStringFromDataMessage(DataMessage, ref CIndex, StringLen);
                    StringLen = DataMessage[CIndex++];
                    String LocalStrTel2 = GetStringFromDataMessage(DataMessage, ref CIndex, StringLen);
                    WriteToLog("Tel1 = " + LocalStrTel1 + ",  Tel2 = " + LocalStrTel2 + "\n");


                    // The settings entry is found by the device's serial number. Both strings are
                    // parsed and logged even when no entry exists.
                    TCPToComDevice Dev = SettingsFile.BaseSettings.TCPToComDeviceList.GetTCPToComDevice(Device.SerialNumber);
                    if (Dev != null)
                    {
                        Dev.PopulatePhoneNumbers(new string[] { LocalStrTel1, LocalStrTel2 });
                    }
                    else
                        WriteToLog("ERROR GSMDeviceInfo == NULL");

                    // The answer is matched against RequestGSMContactInformation whether or not
                    // the settings entry was found.
                    if (Device.CommandQueue != null)
                    {
                        CommandParameters theCmdParameter;
                        theCmdParameter = Device.CommandQueue.GetCurrentCommand();
                        if (theCmdParameter != null)
                        {
                            if (theCmdParameter.CommandOpCode == OpCodeEnum.RequestGSMContactInformation)
                            {
                                AnswerReceived(Device);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Reads the GSM port and the length-prefixed DNS and APN strings into the matching
        /// TCPToComDevice entry.
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never)]
        private void GSMDNSAddressPortFunc(byte[] DataMessage)
        {
            try
            {
                byte CIndex;
                DataNetDevice Device = AnalyzeShortHeader(DataMessage, out CIndex);
                SendAckAndSetRouteTableCommand(Device);
                if (Device != null)
                {
                    WriteToLog(Device.GetLogInfoStampStr() + " *** GSMDNSAddressPortFunc\n");

                    // Unlike the contact handler, the payload is parsed only when the settings
                    // entry exists; otherwise only an error is logged.
                    TCPToComDevice Dev = SettingsFile.BaseSettings.TCPToComDeviceList.GetTCPToComDevice(Device.SerialNumber);
                    if (Dev != null)
                    {
                        // The port is big-endian: bytes 0x1F and 0x90 give 31 × 256 + 144 = 8080.
                        Dev.DevicePort = (uint)(DataMessage[CIndex++] * 256 + DataMessage[CIndex++]);
                        byte StringLen = DataMessage[CIndex++];
                        Dev.DeviceDNSAddress = GetStringFromDataMessage(DataMessage, ref CIndex, StringLen);
                        StringLen = DataMessage[CIndex++];
                        Dev.DeviceAPNAddress = GetStringFromDataMessage(DataMessage, ref CIndex, StringLen);
                    }
                    else
                        WriteToLog("ERROR GSMDeviceInfo == NULL");

                    // The request is completed whenever it is RequestDNSAddressPort, even if
                    // nothing was stored because the entry was missing.
                    if (Device.CommandQueue != null)
                    {
                        CommandParameters theCmdParameter;
                        theCmdParameter = Device.CommandQueue.GetCurrentCommand();
                        if (theCmdParameter != null)
                        {
                            if (theCmdParameter.CommandOpCode == OpCodeEnum.RequestDNSAddressPort)
                            {
                                AnswerReceived(Device);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
