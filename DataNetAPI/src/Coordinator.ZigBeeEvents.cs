/*
 * Turns raw ZigBee messages from DataNet devices into updates on the matching device objects, plus
 * a public call that queues logger calibration. Most handlers call AnalyzeShortHeader to find the
 * sending device and the offset of its payload, acknowledge through
 * SendAckAndSetRouteTableCommand, then read payload bytes in a fixed order and update device
 * state, raise events or write logs. Several handlers match the reply against the pending command
 * from the device's CommandQueue, and some call AnswerReceived or FirmwarePacketWasReceived to
 * move that command on. Handlers for the USB-attached unit work on the shared
 * USBConnectedDeviceInfo, and NetworkParametersFunc also sets the
 * NetworkInitializationCommandsWereAddedToQueue flag.
 */
using System;
using System.ComponentModel;
using IxtaVex;
using IxtaVex.Devices;
using IxtaVex.Sensors;
using IxtaVex.Settings;
using AuxiliaryLibrary;
using Microsoft.Win32;
using System.Security.Cryptography;
using SysInfo;
using CFR;

namespace DataNetAPI
{
    public partial class Coordinator
    {
        #region "Event Functions"

        #region "ZigBee"
        #region "Initialization"

        /// <summary>
        /// Decodes the firmware event log carried in a message into text lines and saves them as
        /// one maintenance log entry. The incoming str value is never read, because the loop
        /// overwrites it before each entry.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void ZigBeePrintFWEventLog(byte[] DataMessage, string str)
        {            
            try
            {
                // AnalyzeShortHeader sets the pointer to the first payload byte after the header.
                // All entry reads below are relative to it.
                byte DataMessagePtr=0;
                DataNetDevice DataNetDeviceInfo = AnalyzeShortHeader(DataMessage, out DataMessagePtr);
                // The device is acknowledged before any log parsing, so a parse exception below
                // does not stop the acknowledgement.
                SendAckAndSetRouteTableCommand(DataNetDeviceInfo);

                // The report starts with a line break, so each saved report begins on a line of
                // its own.
                string strForReport = "\r\n"; ;

                // For an unknown device the report has no header line and holds only the decoded
                // entries. NetworkID prints as four hex digits, for example 0x00A3.
                if (DataNetDeviceInfo != null)
                {
                    strForReport += DataNetDeviceInfo.Comment + " - SN: " + DataNetDeviceInfo.SerialNumber.ToString() + " - " + DataNetDeviceInfo.DeviceType.ToString() + " - Battery: " + DataNetDeviceInfo.GetBatteryStringForReport() + " - 0x" + DataNetDeviceInfo.NetworkID.ToString("X4") + "\r\n";
                }

                DateTime DTime;
                byte    n;

                // Byte 1 sets the maximum number of entries to decode: 0xFB allows 11, 0xFC allows
                // 10, 0xFE allows 1. Any other value gives 0, so the loop never runs and only the
                // header line is saved.
                if (DataMessage[1] == 0xFB)
                {
                    n = 11;
                }
                else if (DataMessage[1] == 0xFC)
                {
                    n = 10;
                }
                else if (DataMessage[1] == 0xFE)
                {
                    n = 1;
                }
                else
                {
                    n = 0;
                }

                // Every branch below moves the pointer by exactly 6 bytes per entry (4 timestamp
                // bytes plus a code and a detail byte). The guard therefore keeps all six reads
                // inside the array. Example: Length 20 and pointer 8 give 14 < 20, so the loop
                // runs. Pointer 14 gives 20, which is not less than 20, so the loop stops even if
                // n is not used up.
                while (DataMessagePtr + 6 < DataMessage.Length && n-- > 0)
                {
                    str = "";
                    // The raw six bytes are printed first in hex, for example "FF FF FF FF 00 00
                    // - ", followed by the decoded text.
                    for (int i = DataMessagePtr; i < DataMessagePtr + 6; i++)
                    {
                        str += DataMessage[i].ToString("X2") + " ";
                    }

                    str += " - ";

                    // Four 0xFF timestamp bytes are reported as "No Log". The whole 6-byte entry
                    // is skipped without reading its code bytes.
                    if (DataMessage[DataMessagePtr] == 255 && DataMessage[DataMessagePtr + 1] == 255 && DataMessage[DataMessagePtr + 2] == 255 && DataMessage[DataMessagePtr + 3] == 255)
                    {
                        // There is no Log
                        str += "No Log\r\n";

                        DataMessagePtr += 6;
                    }
                    else
                    {
                        // An all-zero timestamp prints a dashed placeholder, but the code and
                        // detail bytes that follow are still decoded.
                        if (DataMessage[DataMessagePtr + 0] == 0 && DataMessage[DataMessagePtr + 1] == 0 && DataMessage[DataMessagePtr + 2] == 0 && DataMessage[DataMessagePtr + 3] == 0)
                        {
                            str += "--.--.--. --:--:-- ";
                            DataMessagePtr += 4;
                        }
                        else
                        {
                            // C# evaluates arguments left to right, so the four timestamp bytes go
                            // in message order and the pointer ends 4 bytes further on, whether or
                            // not the conversion succeeds.
                            if (Hex2DateTime(DataMessage[DataMessagePtr++],
                                DataMessage[DataMessagePtr++],
                                DataMessage[DataMessagePtr++],
                                DataMessage[DataMessagePtr++], out DTime))
                            {
                                // Prints day.month.two-digit-year and 24-hour time, followed by a
                                // space before the event text.
                                str += DTime.ToString("dd.MM.yy HH:mm:ss") + " ";
                            }
                            else
                            {
                                // The timestamp bytes have already been consumed here, so decoding
                                // goes on with the code byte.
                                str += "Date Time Error    ";
                            }
                        }

                        // Code 3 has no detail text, but the pointer still moves 2 bytes to skip
                        // the unused detail byte and keep the 6-byte stride.
                        if (DataMessage[DataMessagePtr + 0] == 3)
                        {
                            // Reset Pic register
                            str += " - Reset Pic register\r\n";
                            DataMessagePtr += 2;
                        }
                        else if (DataMessage[DataMessagePtr + 0] == 4)
                        {
                            // Reset
                            str += " - Reset - ";
                            // The code byte is consumed here, and the detail byte after it selects
                            // the reason text.
                            DataMessagePtr++;

                            if (DataMessage[DataMessagePtr + 0] == 1)
                            {
                                str += "Repeater change to Substitute receiver\r\n";
                            }
                            else if (DataMessage[DataMessagePtr + 0] == 2)
                            {
                                str += "Repeater change to receiver\r\n";
                            }
                            else if (DataMessage[DataMessagePtr + 0] == 3)
                            {
                                str += "Reset via keyboard\r\n";
                            }
                            else if (DataMessage[DataMessagePtr + 0] == 4)
                            {
                                str += "On debug command 0xEA\r\n";
                            }
                            else if (DataMessage[DataMessagePtr + 0] == 5)
                            {
                                str += "On Reset command\r\n";
                            }
                            else if (DataMessage[DataMessagePtr + 0] == 6)
                            {
                                str += "On Leave_Network command\r\n";
                            }
                            else if (DataMessage[DataMessagePtr + 0] == 7)
                            {
                                str += "Reset after New Firmware updated to run Bootloader\r\n";
                            }
                            else if (DataMessage[DataMessagePtr + 0] == 255)
                            {
                                str += "Coordinator Reset (not relevant)\r\n";
                            }
                            else
                            {
                                str += "Unknown\r\n";
                            }

                            // Consumes the detail byte, so this entry has used code plus detail, 2
                            // bytes.
                            DataMessagePtr++;
                        }
                        else if (DataMessage[DataMessagePtr + 0] == 5)
                        {
                            // Stop
                            str += " - Stop - ";
                            // Same layout as the reset case: this step consumes the code byte, and
                            // the detail byte names the stop reason.
                            DataMessagePtr++;

                            if (DataMessage[DataMessagePtr + 0] == 1)
                            {
                                str += "At startup, if the logger was running and the time-date is bad\r\n";
                            }
                            else if (DataMessage[DataMessagePtr + 0] == 2)
                            {
                                str += "Analoge_Measure: if batt level is to low\r\n";
                            }
                            else if (DataMessage[DataMessagePtr + 0] == 3)
                            {
                                str += "Before leaving the network via keyboard\r\n";
                            }
                            else if (DataMessage[DataMessagePtr + 0] == 4)
                            {
                                str += "Before turn off via keyboard\r\n";
                            }
                            else if (DataMessage[DataMessagePtr + 0] == 5)
                            {
                                str += "After Setup with logger stop bit set\r\n";
                            }
                            else if (DataMessage[DataMessagePtr + 0] == 6)
                            {
                                str += "On Stop command\r\n";
                            }
                            else if (DataMessage[DataMessagePtr + 0] == 7)
                            {
                                str += "On Leave_Network command via ZigBee\r\n";
                            }
                            else if (DataMessage[DataMessagePtr + 0] == 8)
                            {
                                str += "At Turn_Off_Device routine\r\n";
                            }
                            else if (DataMessage[DataMessagePtr + 0] == 9)
                            {
                                // DeviceTypeEnum.DaqLink
                                str += "DaqLink only: cyclic mode off and full memory\r\n";
                            }
                            else
                            {
                                str += "Unknown\r\n";
                            }

                            // Consumes the stop-reason byte to complete the 6-byte entry.
                            DataMessagePtr++;
                        }
                        else if (DataMessage[DataMessagePtr + 0] == 6)
                        {
                            // Run
                            str += " - Run - ";
                            // Run entries use the same code-then-detail layout. Detail 255 is
                            // reported as not applicable.
                            DataMessagePtr++;

                            if (DataMessage[DataMessagePtr + 0] == 1)
                            {
                                str += "After Setup and RUN command\r\n";
                            }
                            else if (DataMessage[DataMessagePtr + 0] == 2)
                            {
                                str += "On Run Logger command\r\n";
                            }
                            else if (DataMessage[DataMessagePtr + 0] == 3)
                            {
                                str += "At startup, if the logger was running and the time/date is GOOD\r\n";
                            }
                            else if (DataMessage[DataMessagePtr + 0] == 255)
                            {
                                // DeviceTypeEnum.DaqLink
                                str += "DaqLink only: NA\r\n";
                            }
                            else
                            {
                                str += "Unknown\r\n";
                            }

                            // Consumes the run-reason byte.
                            DataMessagePtr++;
                        }
                        else if (DataMessage[DataMessagePtr + 0] == 7)
                        {
                            // General Event
                            str += " - General Event - ";
                            // General events use the same layout. The detail byte selects time
                            // update, parent found or parent lost.
                            DataMessagePtr++;

                            if (DataMessage[DataMessagePtr + 0] == 1)
                            {
                                str += "New Time Date Updated\r\n";
                            }
                            else if (DataMessage[DataMessagePtr + 0] == 2)
                            {
                                str += "Found Parent\r\n";
                            }
                            else if (DataMessage[DataMessagePtr + 0] == 3)
                            {
                                str += "Lost Parent signal\r\n";
                            }
                            else
                            {
                                str += "Unknown\r\n";
                            }

                            // Consumes the general-event detail byte.
                            DataMessagePtr++;
                        }
                        else if (DataMessage[DataMessagePtr + 0] == 8)
                        {
                            // Low Battery
                            str += " - Low Battery\r\n";
                            // Low battery has no detail text. Moving 2 bytes skips code and detail
                            // together.
                            DataMessagePtr += 2;
                        }
                        else
                        {
                            // Unknown
                            str += " - Unknown\r\n";
                            // Unrecognised codes also skip 2 bytes, so the following entries stay
                            // aligned.
                            DataMessagePtr += 2;
                        }
                    }

                    // Each entry adds one finished line. Every branch ends its text with a line
                    // break.
                    strForReport += str;
                }

                // The whole report is saved in one call after all entries are decoded. An
                // exception before this point means nothing is saved.
                SaveMaintenanceLog(strForReport);
            }
            catch (Exception e)
            {
                // Any exception from header analysis, parsing or saving is logged and swallowed,
                // so the message dispatcher goes on.
                GenericDevice.WriteToLog("ERROR DataNetAPI.Coordinator ZigBeePrintFWEventLog - " + e.Message);
            }
        }

        /// <summary>
        /// Stores a new battery level for a known device whose ReceivedStatus is set, then notifies
        /// listeners, the icon, the log and both alarm delegates. Messages from other devices are
        /// acknowledged and otherwise ignored.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void ZigBeeBatteryLevelChangedFunc(byte[] DataMessage)
        {
            byte DataMessagePtr = 0;
            DataNetDevice DataNetDeviceInfo = AnalyzeShortHeader(DataMessage, out DataMessagePtr);
            SendAckAndSetRouteTableCommand(DataNetDeviceInfo);
            
            if (DataNetDeviceInfo != null && DataNetDeviceInfo.ReceivedStatus)
            {
                // A battery message shows the device is reachable, so it is marked online.
                DataNetDeviceInfo.Offline = false;
                if (DataNetDeviceInfo.DeviceIconBox != null)
                {
                    DataNetDeviceInfo.DeviceIconBox.UpdateBatteryState(DataNetDeviceInfo.BatteryLevel, true);
                }

                // The level is one payload byte. It is logged with a percent sign, for example 87
                // gives "87%".
                DataNetDeviceInfo.BatteryLevel = DataMessage[DataMessagePtr++];

                if (_BatteryLevelChangedEvent != null)
                {
                    // The BatteryLevelChangedEvent listeners are raised after the new level is stored, so they see the
                    // updated value.
                    _BatteryLevelChangedEvent(this, new DataNetDeviceEventArgs(DataNetDeviceInfo));
                }

                // Refreshes the icon with the newly stored level.
                if (DataNetDeviceInfo.DeviceIconBox != null)
                {
                    DataNetDeviceInfo.DeviceIconBox.UpdateBatteryState(DataNetDeviceInfo.BatteryLevel, true);
                }

                WriteToLog(DataNetDeviceInfo.GetLogInfoStampStr() + " *** ZigBeeBatteryLevelChangedFunc " + DataNetDeviceInfo.BatteryLevel.ToString() + "%\n");

                // The e-mail and SMS delegates run for each battery message that passes the check
                // above. No threshold is tested here.
                if (SendBatteryAlarmEMail != null)
                {
                    SendBatteryAlarmEMail(DataNetDeviceInfo);
                }

                if(SendBatteryAlarmSMS != null)
                {
                    SendBatteryAlarmSMS(DataNetDeviceInfo);
                }
            }
        }

        /// <summary>
        /// Handles the reply to a repeater transmission-level test. It is accepted only while the
        /// pending command is that test with the same mode. The result line goes into the device
        /// tooltip, and AnswerReceived finishes the command.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void ZigBeeRepeaterTransmissionLevelTestReplyFunc(byte[] DataMessage)
        {
            byte    DataMessagePtr = 0;
            DataNetDevice DataNetDeviceInfo = AnalyzeShortHeader(DataMessage, out DataMessagePtr);
            SendAckAndSetRouteTableCommand(DataNetDeviceInfo);

            if (DataNetDeviceInfo != null && DataNetDeviceInfo.CommandQueue != null)
            {
                CommandParameters CommandP = DataNetDeviceInfo.CommandQueue.GetCurrentCommand();
                if (CommandP != null)
                {
                    // Each reply carries six one-byte channel readings, which are averaged below.
                    int     NumberOfRepeaterTransmissionLevelTestMessagesReceived = 6;
                    // Requires a mode byte, six readings and at least one further byte after the
                    // pointer. Example: with pointer 10, Length must be at least 18. A shorter
                    // reply is dropped and the command stays pending.
                    if (DataMessagePtr + NumberOfRepeaterTransmissionLevelTestMessagesReceived + 1 < DataMessage.Length)
                    {
                        byte    RepeaterTransmissionLevelTestMode = DataMessage[DataMessagePtr++];
                        // A reply for a different mode, or arriving while another command is
                        // current, is ignored and AnswerReceived is not called.
                        if (CommandP.CommandOpCode == OpCodeEnum.RequestRepeaterTransmissionLevelTest && CommandP.RepeaterTransmissionLevelTestMode == RepeaterTransmissionLevelTestMode)
                        {
                            String RepeaterTransmissionLevelTestString = "";
                            // Mode 3 only confirms leaving test mode, so its readings are not
                            // used.
                            if (RepeaterTransmissionLevelTestMode == 3)
                            {
                                RepeaterTransmissionLevelTestString += "3. Unit exited test mode successfully";
                            }
                            else
                            {
                                int PercentCounter = 0;
                                for (int ChannelCounter = 0; ChannelCounter < NumberOfRepeaterTransmissionLevelTestMessagesReceived; ChannelCounter++)
                                {
                                    // Sums the six readings, moving the pointer one byte each
                                    // time.
                                    PercentCounter += DataMessage[DataMessagePtr++];
                                }
                                // Integer division truncates. Example: readings 50,50,50,50,50,49
                                // sum to 299, and 299 / 6 = 49, which counts as Fail below.
                                PercentCounter /= NumberOfRepeaterTransmissionLevelTestMessagesReceived;

                                if (RepeaterTransmissionLevelTestMode == 1)
                                {
                                    RepeaterTransmissionLevelTestString += "1. Non PA channel:  " + PercentCounter.ToString() + "%";
                                }
                                else if (RepeaterTransmissionLevelTestMode == 2)
                                {
                                    RepeaterTransmissionLevelTestString += "2. PA channel:  " + PercentCounter.ToString() + "%";
                                }

                                // An average of 50 or more passes. The pass/fail suffix is added
                                // for modes 1 and 2, and for any other mode except 3, even when no
                                // channel label was written.
                                if (PercentCounter >= 50)
                                {
                                    RepeaterTransmissionLevelTestString += ": Pass";
                                }
                                else
                                {
                                    RepeaterTransmissionLevelTestString += ": Fail";
                                }
                            }

                            // The Contains check stops an identical result line from being added
                            // twice. A different percentage adds a new line.
                            if (!DataNetDeviceInfo.ExtraToolTipInfoString.Contains(RepeaterTransmissionLevelTestString))
                            {
                                DataNetDeviceInfo.ExtraToolTipInfoString += RepeaterTransmissionLevelTestString + "\r\n";
                            }

                            // Completes the pending test command so the queue can move on.
                            AnswerReceived(DataNetDeviceInfo);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Records the output state of a known device from one payload byte: 1 means closed and any
        /// other value means open. Listeners are then notified.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        private void ZigBeeOutputStatusChangedFunc(byte[] DataMessage)
        {
            byte DataMessagePtr = 0;
            DataNetDevice DataNetDeviceInfo = AnalyzeShortHeader(DataMessage, out DataMessagePtr);
            SendAckAndSetRouteTableCommand(DataNetDeviceInfo);

            if (DataNetDeviceInfo != null)
            {
                DataNetDeviceInfo.Offline = false;
				DataNetDeviceInfo.UpdateIconState();
                DataNetDeviceInfo.OutputStatusClosed = DataMessage[DataMessagePtr++] == 1;

                // Raised after OutputStatusClosed is stored, so handlers read the new state.
                if (_OutputStatusChangedEvent != null)
                {
                    _OutputStatusChangedEvent(this, new DataNetDeviceEventArgs(DataNetDeviceInfo));
                }

                WriteToLog(DataNetDeviceInfo.GetLogInfoStampStr() + " *** ZigBeeOutputStatusChangedFunc\n");
            }
        }
                
        /// <summary>
        /// Clears the device alarm flag and the alarm on every active sensor. A CFR audit record is
        /// written only for sensors whose status actually changed.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void ZigBeeResetAlarmFunc(byte[] DataMessage)
        {
            byte DataMessagePtr = 0;
            DataNetDevice DataNetDeviceInfo = AnalyzeShortHeader(DataMessage, out DataMessagePtr);
            SendAckAndSetRouteTableCommand(DataNetDeviceInfo);

            if (DataNetDeviceInfo != null)
            {
                DataNetDeviceInfo.Offline = false;
                DataNetDeviceInfo.AlarmStatus = false;
                // Indexes SensorInfoList up to GetMaximumNumberOfSensors, so the list must hold at
                // least that many entries.
                for (int i = 0; i < DataNetDeviceInfo.GetMaximumNumberOfSensors(); i++)
                {
                    if (DataNetDeviceInfo.SensorInfoList[i].ActiveSensor)
                    {
                        if (DataNetDeviceInfo.SensorInfoList[i].AlarmStatus != AlarmStatusEnum.NormalOperation)
                        {
                            DataNetDeviceInfo.SensorInfoList[i].AlarmStatus = AlarmStatusEnum.NormalOperation;

                            // Audit entries are written only in CFR mode, one per sensor that was
                            // out of NormalOperation. The text names the sensor.
                            if (SettingsFile.BaseSettings.CFRMode)
                            {
                                IxtaVex.Settings.SettingsFile.CFRDB.AddActionToDataBase(DataBaseActions.DeviceIdenficationWasRead,
                                    "",
                                    DataNetDeviceInfo.SerialNumber,
                                    "",
                                    DataNetDeviceInfo.SensorInfoList[i].SensorName + " Reset Alarm");
                            }
                        }
                    }
                }
                // The icon is refreshed once, after all sensors are reset.
                DataNetDeviceInfo.UpdateIconState();

                WriteToLog(DataNetDeviceInfo.GetLogInfoStampStr() + " *** ZigBeeResetAlarmFunc\n");
            }
        }
        
        /// <summary>
        /// Applies an alarm status change in one of two payload layouts, chosen by firmware
        /// version. debugCounter records the last step reached, so the error log shows where a
        /// failure happened.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]    
        private void ZigBeeAlarmStatusChangeFunc(byte[] DataMessage)
        {
            int debugCounter = 0;

            try
            {
                byte DataMessagePtr = 0;
                DataNetDevice DataNetDeviceInfo = AnalyzeShortHeader(DataMessage, out DataMessagePtr);
                debugCounter = 1;

                SendAckAndSetRouteTableCommand(DataNetDeviceInfo);

                if (DataNetDeviceInfo != null)
                {
                    debugCounter = 2;

                    DataNetDeviceInfo.Offline = false;

                    debugCounter = 3;

                    // Firmware below 1.2 sends a device alarm byte (1 means alarm), a 1-based
                    // sensor number, then the sensor status byte.
                    if (DataNetDeviceInfo.FirmwareVersion < 1.2)
                    {
                        DataNetDeviceInfo.AlarmStatus = DataMessage[DataMessagePtr++] == 1;

                        // Turns the 1-based sensor number into an index: byte 1 gives index 0, and
                        // byte 0 gives -1, which the range test below rejects.
                        int SensorNumber = DataMessage[DataMessagePtr++] - 1;
                        // At most six sensors are accepted, and the index must also lie within the
                        // list. The status byte is read only when the index is valid.
                        if (SensorNumber >= 0 && SensorNumber < 6 && SensorNumber < DataNetDeviceInfo.SensorInfoList.Count)
                        {
                            DataNetDeviceInfo.SensorInfoList[SensorNumber].AlarmStatus = (AlarmStatusEnum)DataMessage[DataMessagePtr++];

                            if (_SensorAlarmStatusChangedEvent != null)
                            {
                                // Listeners get the device, the sensor index, the local receive
                                // time, the new status and the sensor's last sample.
                                _SensorAlarmStatusChangedEvent(
                                    DataNetDeviceInfo,
                                    (SensorIndexEnum)SensorNumber,
                                    DateTime.Now,
                                    DataNetDeviceInfo.SensorInfoList[SensorNumber].AlarmStatus,
                                    DataNetDeviceInfo.SensorInfoList[SensorNumber].GetLastSample() );
                            }

                            WriteToLog(DataNetDeviceInfo.GetLogInfoStampStr() +
                                " *** ZigBeeAlarmStatusChangeFunc ***   SensorName: " +
                                DataNetDeviceInfo.SensorInfoList[SensorNumber].SensorName + " - " +
                                DataNetDeviceInfo.SensorInfoList[SensorNumber].AlarmStatus.ToString() + "\n");
                        }

                        // The device-level alarm change is passed on even when the sensor number
                        // was out of range.
                        DeviceAlarmStatusChange(DataNetDeviceInfo, DataNetDeviceInfo.AlarmStatus);
                    }
                    else
                    {
                        // The newer layout defaults the alarm time to the moment of receipt.
                        // Firmware above 1.37 replaces it with a time taken from the message.
                        DateTime DTime = DateTime.Now;
                        byte n = 0;

                        debugCounter = 4;

                        // n is a separate read index, so DataMessagePtr is not moved. Example:
                        // pointer 8 gives n = 11. The timestamp is read from bytes 11 to 14 and
                        // the sample byte p1 from byte 15, leaving n at 16.
                        if (DataNetDeviceInfo.FirmwareVersion > 1.37F)
                        {
                            n = (byte)(DataMessagePtr + 3);

                            if (Hex2DateTime(DataMessage[n++], DataMessage[n++], DataMessage[n++], DataMessage[n++], out DTime))
                            {
                                byte p1 = DataMessage[n++];
                                // p1 counts samples from 1, so it is turned into an offset of p1 -
                                // 1, and a value of 0 stays 0. Example: p1 = 3 with
                                // TimeBetweenSamples 60 adds 120 seconds.
                                if (p1 > 0)
                                {
                                    p1 -= 1;
                                }
                                // The TimeSpan constructor here takes hours, minutes and seconds,
                                // so the product is a number of seconds.
                                TimeSpan TDiff = new TimeSpan(0, 0, DataNetDeviceInfo.TimeBetweenSamples * p1);
                                DTime = DTime + TDiff;
                            }
                        }

                        debugCounter = 5;


                        // For DNL804 devices the index handed to UpdateAlarmStatus moves 4 bytes
                        // further. Example: 16 becomes 20.
                        if (DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL804)
                        {
                            n += 4;
                        }
                        // UpdateAlarmStatus reads the rest of the payload. It takes the pointer by
                        // reference, together with the computed time and index.
                        UpdateAlarmStatus(DataNetDeviceInfo, DataMessage, ref DataMessagePtr, DTime, n);

                        debugCounter = 6;
                    }

                    debugCounter = 7;
                }

                WriteToLog(DataNetDeviceInfo.GetLogInfoStampStr() +
                            " *** ZigBeeAlarmStatusChangeFunc\n");
            }
            catch (Exception e)
            {
                // The generic log gets the exception text and the coordinator log gets the step
                // number. Example: "ERROR ZigBeeAlarmStatusChangeFunc 4" means the failure came
                // after step 4, while the timestamp was being handled.
                GenericDevice.WriteToLog("ERROR DataNetAPI.Coordinator ZigBeeAlarmStatusChangeFunc - " + e.Message);
                WriteToLog("ERROR ZigBeeAlarmStatusChangeFunc " + debugCounter  + "\n");
            }
        }

        /// <summary>
        /// Acknowledges a turn-off notice and marks the sending device offline through
        /// DataNetDeviceIsOffline. Exceptions are logged and swallowed.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]    
        private void ZigBeeTurnOffFunc(byte[] DataMessage)
        {
            try
            {
                byte DataMessagePtr = 0;
                DataNetDevice DataNetDeviceInfo = AnalyzeShortHeader(DataMessage, out DataMessagePtr);
                SendAckAndSetRouteTableCommand(DataNetDeviceInfo);

                if (DataNetDeviceInfo != null)
                {
                    DataNetDeviceIsOffline(DataNetDeviceInfo);
                }
                WriteToLog(DataNetDeviceInfo.GetLogInfoStampStr() + " *** ZigBeeTurnOffFunc\n");
            }
            catch (Exception e)
            {
                GenericDevice.WriteToLog("ERROR DataNetAPI.Coordinator ZigBeeTurnOffFunc - " + e.Message);
                WriteToLog("ERROR ZigBeeTurnOffFunc\n");
            }
        }
        
        /// <summary>
        /// Passes a children-table message to AnalyzeChildrenTable from the payload offset. Unlike
        /// most handlers here, it sends no acknowledgement.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]    
        private void ZigBeeIncomingChildrenTableFunc(byte[] DataMessage)
        {
            byte DataMessagePtr = 0;
            DataNetDevice DataNetDeviceInfo = AnalyzeShortHeader(DataMessage, out DataMessagePtr);

            if (DataNetDeviceInfo != null)
            {
                AnalyzeChildrenTable(DataNetDeviceInfo, DataMessage, ref DataMessagePtr);
            }
        }

        
        /// <summary>
        /// Rebuilds the parent chain of a device from its route table. The header is parsed with
        /// AnalyzeIncomingRouteTableHeader, and the payload is a hop count followed by 2-byte
        /// network addresses.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]    
        private void ZigBeeIncomingRouteTable(byte[] DataMessage)
        {
            byte DataMessagePtr = 0;
            DataNetDevice DataNetDeviceInfo = AnalyzeIncomingRouteTableHeader(DataMessage, out DataMessagePtr);

            if (DataNetDeviceInfo != null)
            {
                // The count byte is doubled to give a byte length. Example: 10 hops give 20 bytes
                // and are accepted, while 11 hops give 22 and are rejected below.
                byte NumberOfBytes = (byte) (DataMessage[DataMessagePtr++] * 2);
                if (NumberOfBytes > 20)
                {
                    return;
                }
                // Every address byte must lie inside the message, or the table is ignored.
                if ((int)NumberOfBytes + (int)DataMessagePtr > DataMessage.Length)
                {
                    return;
                }

                // A table with no hops means the device talks directly to the USB coordinator.
                if (NumberOfBytes < 2)
                {
                    DataNetDeviceInfo.ParentDataNetDeviceInfo = USBConnectedDeviceInfo;
                }
                else
                {
                    byte[]  RouteTable = new byte[NumberOfBytes];
                    ushort NetworkAddress;
                    DataNetDevice   OldDataNetDeviceInfo = null;
                    DataNetDevice       DataNetDeviceInfoToCheck = DataNetDeviceInfo;

                    // Each hop's device becomes the parent of the previous one. Example: device D
                    // with hops A then B gives D to A, A to B, and B to the coordinator. Hops
                    // therefore run from the device toward the coordinator.
                    for (byte i = 0; i < NumberOfBytes; i += 2)
                    {
                        // Addresses are little-endian: bytes 0x34, 0x12 give 0x1234.
                        NetworkAddress = (ushort)(DataMessage[DataMessagePtr + 1] * 0x100 + DataMessage[DataMessagePtr + 0]);

                        RouteTable[i] = DataMessage[DataMessagePtr + 0];
                        RouteTable[i + 1] = DataMessage[DataMessagePtr + 1];
                        DataMessagePtr += 2;

                        // An address with no known device ends the update. Parent links set for
                        // earlier hops remain, but RouteTable is not stored and nothing is logged
                        // or printed.
                        OldDataNetDeviceInfo = SettingsFile.DataNetAPISettings.DataNetDeviceInfoList.FindDevice(NetworkAddress);
                        if (OldDataNetDeviceInfo == null)
                        {
                            return;
                        }

                        DataNetDeviceInfoToCheck.ParentDataNetDeviceInfo = OldDataNetDeviceInfo;
                        DataNetDeviceInfoToCheck = OldDataNetDeviceInfo;
                   
                    }
                    if (DataNetDeviceInfoToCheck != null)
                    {
                        // The last resolved hop is linked to the USB coordinator to close the
                        // chain.
                        DataNetDeviceInfoToCheck.ParentDataNetDeviceInfo = USBConnectedDeviceInfo;
                    }

                    // The raw table bytes are stored only after every hop has been resolved.
                    DataNetDeviceInfo.RouteTable = RouteTable;
                }

                WriteToLog("*** ZigBeeIncomingRouteTable " + DataNetDeviceInfo.GetLogInfoStampStr());
                PrintTableRoute(DataNetDeviceInfo);
            }
        }
        
        /// <summary>
        /// Handles a device's confirmation that an upload packet was processed. It reads the packet
        /// index and passes it to FirmwarePacketWasReceived while a FileUploadPacket command is
        /// pending.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]        
        private void ZigBeePacketWasProcessedFunc(byte[] DataMessage)
        {
            byte DataMessagePtr = 0;
            DataNetDevice DataNetDeviceInfo = AnalyzeShortHeader(DataMessage, out DataMessagePtr);
            SendAckAndSetRouteTableCommand(DataNetDeviceInfo);

            if (DataNetDeviceInfo != null)
            {
                int DataIndex;
                // Firmware above 1.30 sends a 3-byte big-endian index, for example 01 02 03 gives
                // 0x010203. Older firmware sends 2 bytes, for example 01 02 gives 258.
                if (DataNetDeviceInfo.FirmwareVersion > 1.30)
                {
                    // Operands are evaluated left to right, so the pointer increments read the
                    // bytes in message order.
                    DataIndex = (DataMessage[DataMessagePtr++] * 256 + DataMessage[DataMessagePtr++]) * 256 + DataMessage[DataMessagePtr++];
                }
                else
                {
                    DataIndex = DataMessage[DataMessagePtr++] * 256 + DataMessage[DataMessagePtr++];
                }

                WriteToLog(DataNetDeviceInfo.GetLogInfoStampStr() + " *** ZigBeePacketWasProcessedFunc 0x" + DataIndex.ToString("X4") + "\n");

                if (DataNetDeviceInfo.CommandQueue != null)
                {
                    CommandParameters CommandP = DataNetDeviceInfo.CommandQueue.GetCurrentCommand();
                    if (CommandP != null)
                    {
                        // For any other pending command the confirmation is only logged.
                        if (CommandP.CommandOpCode == OpCodeEnum.FileUploadPacket)
                        {
                            FirmwarePacketWasReceived(DataNetDeviceInfo, DataIndex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Direct-upload variant for the USB-connected unit. There is no short header: the index
        /// starts at byte 2, and its width follows the USB unit's firmware version.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void ZigBeeDirectPacketWasProcessedFunc(byte[] DataMessage)
        {
            byte DataMessagePtr = 2;
            DataNetDevice DataNetDeviceInfo = USBConnectedDeviceInfo;

            if (DataNetDeviceInfo.CommandQueue != null)
            {
                CommandParameters CommandP = DataNetDeviceInfo.CommandQueue.GetCurrentCommand();
                if (CommandP != null)
                {
                    // The index is parsed only while a DirectFileUploadPacket command is pending.
                    // Otherwise the message is dropped without logging.
                    if (CommandP.CommandOpCode == OpCodeEnum.DirectFileUploadPacket)
                    {
                        int DataIndex;
                        if (DataNetDeviceInfo.FirmwareVersion > 1.30)
                        {
                            DataIndex = (DataMessage[DataMessagePtr++] * 256 + DataMessage[DataMessagePtr++]) * 256 + DataMessage[DataMessagePtr++];
                        }
                        else
                        {
                            DataIndex = DataMessage[DataMessagePtr++] * 256 + DataMessage[DataMessagePtr++];
                        }

                        WriteToLog(" *** ZigBeePacketWasProcessedFunc 0x" + DataIndex.ToString("X4") + "\n");
                        FirmwarePacketWasReceived(DataNetDeviceInfo, DataIndex);
                    }
                }
            }
        }
        
        /// <summary>
        /// Only acknowledges the sender. The payload is not read.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        private void SignalLevelRequestFunc(byte[] DataMessage)
        {
            byte DataMessagePtr = 0;
            DataNetDevice DataNetDeviceInfo = AnalyzeShortHeader(DataMessage, out DataMessagePtr);
            SendAckAndSetRouteTableCommand(DataNetDeviceInfo);
        }

        /// <summary>
        /// Applies network parameters reported by the USB coordinator. Bytes 2 to 5 are read at
        /// fixed offsets, with no short header, and byte 5 equal to 0 is passed as true.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void NetworkParametersFunc(byte[] DataMessage)
        {
            // Always on the USB Coordinator
            if (USBConnectedDeviceInfo != null && USBConnectedDeviceInfo.DeviceType == DeviceTypeEnum.ZigBeeCoordinator && USBConnectedDeviceInfo is DataNetReceiverDevice)
            {
                DataNetReceiverDevice DataNetReceiverDeviceInfo = (DataNetReceiverDevice)USBConnectedDeviceInfo;
                // When SetNetworkParameters returns true, TurnAllDevicesOff(false) runs.
                if (DataNetReceiverDeviceInfo.DataNetNetworkInfo.SetNetworkParameters(DataMessage[2], DataMessage[3], DataMessage[4], DataMessage[5] == 0))
                {
                    TurnAllDevicesOff(false);
                }

                // The lock-status event is raised for every parameters message, whether or not the
                // parameters changed.
                if (_UpdateNetworkLockStatusEvent != null)
                {
                    _UpdateNetworkLockStatusEvent(this, new DataNetDeviceEventArgs(USBConnectedDeviceInfo));
                }

                if (SettingsFile.BaseSettings.PrintDEBUGMessages && SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("   NetworkParametersFunc\n");
                    WriteToLog(USBConnectedDeviceInfo.GetNetworkString() + "\n");
                }

                // The routing-table refresh is queued only when the flag is found false. Later
                // parameter messages skip it while the flag stays set.
                if (!NetworkInitializationCommandsWereAddedToQueue)
                {
                    NetworkInitializationCommandsWereAddedToQueue = true;
                    WriteToLog("NetworkParametersFunc - CreateRefreshNetworkRoutingTablesCommand\n");
                    AddCommandToQueue(CreateRefreshNetworkRoutingTablesCommand());
                }

                // Marks the coordinator as having reported its status, after all the steps above
                // have run.
                USBConnectedDeviceInfo.ReceivedStatus = true;
            }
        }

        /// <summary>
        /// Network counter messages are accepted and ignored.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void NetworkCountersFunc(byte[] DataMessage)
        {
        }
        #endregion "Initialization"
        #region "Called by the DataNet Device itself"
               

        /// <summary>
        /// Handles a device leaving the network. A LeftNetwork event is recorded only if the device
        /// was online and not already marked as left. The icon, alarm and sensor-button cleanup
        /// runs in every case for a known device.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void DeviceLeavesNetwork(byte[] DataMessage)
        {
            byte DataMessagePtr = 0;
            DataNetDevice DataNetDeviceInfo = AnalyzeShortHeader(DataMessage, out DataMessagePtr);
            SendAckAndSetRouteTableCommand(DataNetDeviceInfo);

            if (DataNetDeviceInfo != null)
            {
                if (!DataNetDeviceInfo.Offline)
                {
                    if (!DataNetDeviceInfo.LeftNetwork)
                    {
                        DataNetDeviceInfo.EventList.Add(new EventInformation(EventTypeEnum.LeftNetwork));
                        // Flags the event list so the new LeftNetwork entry is included in the
                        // next save.
                        DataNetDeviceInfo.NewDataWasAddedSinceLastSave = true;
                    }

                    DataNetDeviceIsOffline(DataNetDeviceInfo);
                    // LeftNetwork is set after DataNetDeviceIsOffline, so a repeated leave message
                    // from an offline device adds no second event.
                    DataNetDeviceInfo.LeftNetwork = true;
                }

                DataNetDeviceInfo.UpdateIconState();
                DataNetDeviceInfo.ResetAlarmStatus();
                // Reports the cleared alarm state after ResetAlarmStatus, so listeners see the
                // device as out of alarm.
                DeviceAlarmStatusChange(DataNetDeviceInfo, false);
                DataNetDeviceInfo.RemoveAllSensorViewButtons();
                // The icon reference is dropped after its sensor buttons are removed. Other
                // handlers test DeviceIconBox for null before using it.
                DataNetDeviceInfo.DeviceIconBox = null;
            }
        }


        /// <summary>
        /// Queues a download of unsent data when a known device with ReceivedStatus asks for it.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void ZigBeeDeviceAskForDataDownloadFunc(byte[] DataMessage)
        {
            byte DataMessagePtr = 0;
            DataNetDevice DataNetDeviceInfo = AnalyzeShortHeader(DataMessage, out DataMessagePtr);
            SendAckAndSetRouteTableCommand(DataNetDeviceInfo);

            if (DataNetDeviceInfo != null && DataNetDeviceInfo.ReceivedStatus)
            {
                AddCommandToQueue(CreateDownloadUnsentDataCommand(DataNetDeviceInfo));
            }
        }

        /// <summary>
        /// Handles a GSM keep-alive on the USB unit. It completes a pending KeepGSMConnectionAlive
        /// command, and if the unit was offline it marks it online and sends connectivity notices.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]    
        private void GSMKeepAliveStatusFunc()
        {
            if (USBConnectedDeviceInfo != null)
            {
                WriteToLog(USBConnectedDeviceInfo.GetLogInfoStampStr() + " - GSMKeepAliveStatusFunc\n");

                if (USBConnectedDeviceInfo.CommandQueue != null)
                {
                    CommandParameters CommandP = USBConnectedDeviceInfo.CommandQueue.GetCurrentCommand();
                    if (CommandP != null)
                    {
                        if (CommandP.CommandOpCode == OpCodeEnum.KeepGSMConnectionAlive)
                        {
                            AnswerReceived(USBConnectedDeviceInfo);
                        }
                    }
                } 
                // Notices go out only when the unit changes from offline to online, SMS before
                // e-mail. Keep-alives while it is already online send nothing.
                if (USBConnectedDeviceInfo.Offline)
                {
                    USBConnectedDeviceInfo.Offline = false;
                    if (SendConnectivityAlarmSMS != null)
                    {
                        SendConnectivityAlarmSMS(USBConnectedDeviceInfo);
                    }
                    if (SendConnectivityAlarmEMail != null)
                    {
                        SendConnectivityAlarmEMail(USBConnectedDeviceInfo);
                    }
                }

            }
        }

        #endregion "Called by the DataNet Device itself"
               
        #endregion "ZigBee"
        #endregion "Event Functions"

        #region "Funtions"
        
        /// <summary>
        /// Queues calibration for a logger as two setup commands, part 1 then part 2, in that
        /// order. Returns false without queueing for a null, repeater or coordinator, or offline
        /// device. True means only that both commands were queued.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]    
        public bool CalibrateLogger(DataNetDevice DataNetDeviceInfo, CalibrationParameterList CalibrationParametersL)
        {
            if (DataNetDeviceInfo != null && !DataNetDeviceInfo.IsRepeaterOrCoordinator() && !DataNetDeviceInfo.Offline)
            {
                AddCommandToQueue(CreateCalibrationDataSetupCommand(DataNetDeviceInfo, CalibrationParametersL, 1));
                AddCommandToQueue(CreateCalibrationDataSetupCommand(DataNetDeviceInfo, CalibrationParametersL, 2));
                return true;
                
            }
            
            return false;
        }
        #endregion "Funtions"
    }
}
