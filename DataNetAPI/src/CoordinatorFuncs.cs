/*
 * Decodes inbound radio messages from data-logging devices for the Coordinator: sample data
 * (online and downloaded), calibration parameters, a mark-on-screen request and debug error
 * messages. Each handler first resolves the sending device from the message header through
 * AnalyzeShortHeader or AnalyzeHeader. It then sends an acknowledgement through
 * SendAckAndSetRouteTableCommand, and only after that checks whether a device was found. Fields
 * are read in sequence from a byte offset that the header parser returns and the value readers
 * advance by ref, so the order of the reads is the message layout. Samples are appended to each
 * sensor's time and value lists and raised to subscribers, while calibration replies fill
 * CalibrationParametersArray and complete a pending RequestCalibrationData command through
 * AnswerReceived.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using IxtaVex;
using IxtaVex.Devices;
using IxtaVex.Sensors;
using AuxiliaryLibrary;

namespace DataNetAPI
{
    public partial class Coordinator
    {
        /// <summary>
        /// Decodes one sample message and returns the device it came from. It returns null when the
        /// header names no device, the opcode is not one of the three data opcodes, a download
        /// reply does not match the queued command, or an exception is thrown. A message that fails
        /// the size or date checks still returns the device, but no data event is raised for it.
        /// Samples from frames decoded before a failing date stay in the sensor lists. The
        /// attributes hide the method from IntelliSense and designers.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        private DataNetDevice ZigBeeOnlineDataFunc(byte[] DataMessage)
        {
            #region Messages From ZigBee MiniDataNet

            try
            {
                byte iIndex;
                // iIndex comes back as the offset just past the short header; every later payload
                // read continues from it, so reads must stay in message order.
                DataNetDevice dataNetDeviceInfo = AnalyzeShortHeader(DataMessage, out iIndex);

                // The acknowledgement goes out before the null check, so it is sent whether or not
                // a device was resolved; this handler also passes the byte at fixed offset 10,
                // which the calibration handlers do not.
                SendAckAndSetRouteTableCommand(dataNetDeviceInfo, DataMessage[10]);

                if (dataNetDeviceInfo != null)
                {
                    // With ReceivedStatus false nothing is decoded; the code falls through to
                    // UpdateIconState and returns the device.
                    if (!dataNetDeviceInfo.ReceivedStatus)
                        WriteToLog("NO ReceivedStatus\n");

                    else
                    {
                        DataNetDeviceDataEventArgs dataNetDeviceDataEventArgs = new DataNetDeviceDataEventArgs(dataNetDeviceInfo);

                        // Any accepted data message marks the device as online again.
                        dataNetDeviceInfo.Offline = false;

                        #region Message Members

                        // The opcode is read from fixed offset 1, independent of iIndex.
                        OpCodeEnum iReceivedOpCode = (OpCodeEnum)DataMessage[1];
                        byte iMessageSequence = DataMessage[iIndex++];
                        byte iNumberOfMessagesThisDownloadRequest = DataMessage[iIndex++];
                        byte NumberOfSamplesForEachSensor = DataMessage[iIndex++];
                        // The interval is in seconds, as the TimeSpan built from it further down
                        // shows.
                        ushort iTimeBetweenSamples = GetNextUShortValue(DataMessage, ref iIndex);

                        byte CA_MessageSequence = 0;
                        // The extra sequence byte exists only above firmware 2.33. At 2.33 and
                        // below it stays 0, and the sequence-match escape in the queue check below
                        // cannot apply.
                        if (dataNetDeviceInfo.FirmwareVersion > 2.33f)
                            CA_MessageSequence = DataMessage[iIndex++];

                        byte bSensorIndex;
                        byte NumberOfActiveSensors = 0;
                        // Each message of the download request is decoded as one frame, each with
                        // its own date header.
                        byte bNumberOfFrames = iNumberOfMessagesThisDownloadRequest;

                        // Only online data, download data and finished-downloading replies are
                        // decoded; any other opcode logs, refreshes the icon and returns null.
                        switch (iReceivedOpCode)
                        {
                            case OpCodeEnum.ZigBeeOnlineData:
                                break;

                            case OpCodeEnum.ZigBeeDownloadData:
                                break;

                            default:
                                if (iReceivedOpCode == OpCodeEnum.ZigBeeFinishedDownloading)
                                    break;

                                else
                                {
                                    WriteToLog(@"------ 0 ------if ((CurrentOpCode != OpCodeEnum.ZigBeeDownloadData) && (CurrentOpCode != OpCodeEnum.ZigBeeFinishedDownloading))" + "\n");
                                    dataNetDeviceInfo.UpdateIconState();
                                    return null;
                                }
                        }

                        // Download replies are only accepted against a matching pending command;
                        // online data skips all of these queue checks.
                        if (iReceivedOpCode != OpCodeEnum.ZigBeeOnlineData)
                        {
                            // just in case the user dragged all devices before they replied
                            if (dataNetDeviceInfo.CommandQueue == null)
                            {
                                WriteToLog(@"------ 1 ------CurrentDataNetDeviceInfo.CommandQueue == null" + "\n");
                                dataNetDeviceInfo.UpdateIconState();
                                return null;
                            }

                            CommandParameters CurrentCommand = dataNetDeviceInfo.CommandQueue.GetCurrentCommand();

                            // just in case the user dragged all devices before they replied and a new queue was created in the RecalculateHops at the ZigBee
                            if (CurrentCommand == null)
                            {
                                WriteToLog(@"------ 2 ------CurrentCommand == null" + "\n");
                                dataNetDeviceInfo.UpdateIconState();
                                return null;
                            }

                            // just in case the user dragged all devices before they replied and a new queue was created in the RecalculateHops at the ZigBee
                            if ((CurrentCommand.CommandOpCode != OpCodeEnum.DownloadUnsentData) && (iReceivedOpCode != OpCodeEnum.ZigBeeDownloadData))
                            {
                                WriteToLog(@"------ 3 ------CurrentCommand.CommandOpCode != CurrentOpCode" + "\n");
                                dataNetDeviceInfo.UpdateIconState();
                                return null;
                            }

                            // A download reply is accepted if the queue is waiting for its full
                            // answer, or if firmware is above 2.33 and the message sequence equals
                            // the command's MessageSequence. This early return, unlike the others,
                            // does not call UpdateIconState.
                            if (dataNetDeviceInfo.CommandQueue.GetCommandQueueStatus() != CommandQueueStatusEnum.WaitingForFullAnswer)
                                if (!((dataNetDeviceInfo.FirmwareVersion > 2.33f) && (CurrentCommand.MessageSequence == CA_MessageSequence)))
                                {
                                    WriteToLog("NO MessageReceived before downloaded data arrived or wrong MessageSequence\n");
                                    return null;
                                }
                        }



                        WriteToLog(dataNetDeviceInfo.GetLogInfoStampStr() + " (" + iMessageSequence.ToString() + ")\n");
                        #endregion

                        #region Verify Size of Message

                        // Only slots among the first six that both exist and are active carry
                        // readings; the decoding loop below uses the same filter so the count
                        // matches the bytes it consumes.
                        for (bSensorIndex = 0; bSensorIndex < 6; bSensorIndex++)
                            if (dataNetDeviceInfo.SensorInfoList[bSensorIndex].SensorExists &&
                                    dataNetDeviceInfo.SensorInfoList[bSensorIndex].ActiveSensor)
                                NumberOfActiveSensors++;

                        // Each reading is two bytes. For example, 2 frames × 3 samples × 4 active
                        // sensors × 2 = 48 bytes must remain after iIndex. Zero samples per sensor
                        // is rejected outright, and nothing is stored for a message that fails
                        // this check.
                        if ((NumberOfSamplesForEachSensor == 0) || (iIndex + (bNumberOfFrames * NumberOfSamplesForEachSensor * NumberOfActiveSensors * 2) > DataMessage.Length))
                        {
                            WriteToLog("Online Data Error in " + dataNetDeviceInfo.GetLogInfoStampStr() + "\n");

                            if (NumberOfSamplesForEachSensor == 0)
                                WriteToLog("NumberOfSamplesForEachSensor == 0");

                            else
                            {
                                WriteToLog("Expected " + (bNumberOfFrames * NumberOfSamplesForEachSensor * NumberOfActiveSensors * 2).ToString() +
                                " Bytes.  Current index is" + iIndex.ToString() + ".  Message length is" + DataMessage.Length.ToString() + " Bytes");
                                WriteToLog("NumberOfSamplesForEachSensor = " + NumberOfSamplesForEachSensor.ToString());
                                WriteToLog("NumberOfFrames = " + bNumberOfFrames.ToString());
                                WriteToLog("NumberOfActiveSensors = " + NumberOfActiveSensors.ToString());
                            }
                            dataNetDeviceInfo.UpdateIconState();

                            return dataNetDeviceInfo;
                        }

                        #endregion

                        #region Handle Queue Progress

                        // Only download replies advance the progress display; the message sequence
                        // is used as the progress position.
                        if ((iReceivedOpCode == OpCodeEnum.ZigBeeDownloadData) || (iReceivedOpCode == OpCodeEnum.ZigBeeFinishedDownloading))
                        {
                            if (dataNetDeviceInfo.DeviceIconBox != null)
                                dataNetDeviceInfo.DeviceIconBox.UpdateQueueProgress(iMessageSequence, true);

                            if (dataNetDeviceInfo.CommandQueue != null)
                                dataNetDeviceInfo.QueueProgress = iMessageSequence;

                        }

                        #endregion

                        #region Iterate over frames - iNumberOfFrames



                        float value;
                        ushort digitalValue;
                        DateTime sampleDateTime;
                        TimeSpan timeFromLastSample;
                        TimeSpan sampleGap;
                        bool isFirstSample;
                        float MiniDataNetTemperature = float.MinValue;
                        // MaximumSampleTime is a Coordinator field, refreshed on every message to
                        // now plus the tolerance. MinimumSampleTime is only read here, so a frame
                        // dated outside that window aborts the rest of the message.
                        MaximumSampleTime = DateTime.Now + this.TolerableDeviationInSampleTime;
                        int iFramesIndex = 0;
                        for (iFramesIndex = 0; iFramesIndex < bNumberOfFrames; iFramesIndex++)
                        {
                            // Reset once per frame, so the download-start and gap checks below run
                            // only for the first active sensor of the first sample in each frame.
                            isFirstSample = true;
                            byte Year = DataMessage[iIndex++];
                            byte Month = DataMessage[iIndex++];
                            byte Day = DataMessage[iIndex++];
                            byte Hours = DataMessage[iIndex++];

                            // Each frame begins with four bytes (year, month, day, hours) that
                            // Hex2DateTime turns into the frame's first sample time; a failed
                            // conversion stops decoding, keeping frames already stored.
                            if (!Hex2DateTime(Year, Month, Day, Hours, out sampleDateTime))
                            {
                                dataNetDeviceInfo.UpdateIconState();
                                return dataNetDeviceInfo;
                            }

                            if ((sampleDateTime > MaximumSampleTime) || (sampleDateTime < MinimumSampleTime))
                            {
                                WriteToLog(dataNetDeviceInfo.GetLogInfoStampStr() + " - SampleDateTime ERROR!!! " + sampleDateTime.ToString() + "\n");
                                dataNetDeviceInfo.UpdateIconState();
                                return dataNetDeviceInfo;
                            }

                            // Samples within a frame are spaced by the interval from the message
                            // header, not by the device's TimeBetweenSamples.
                            timeFromLastSample = new TimeSpan(0, 0, iTimeBetweenSamples);

                            for (int NumberOfSamplesForEachSensorIndex = 0; NumberOfSamplesForEachSensorIndex < NumberOfSamplesForEachSensor; NumberOfSamplesForEachSensorIndex++)
                            {
                                WriteToLog(sampleDateTime.ToString() + "\n");
                                for (bSensorIndex = 0; bSensorIndex < 6; bSensorIndex++)
                                    if (dataNetDeviceInfo.SensorInfoList[bSensorIndex].SensorExists &&
                                            dataNetDeviceInfo.SensorInfoList[bSensorIndex].ActiveSensor)
                                    {
                                        if (isFirstSample)
                                        {
                                            isFirstSample = false;
                                            // DownloadStartTime is set only once, from the first
                                            // frame of the first download reply, while it is still
                                            // DateTime.MinValue.
                                            if (dataNetDeviceInfo.DownloadStartTime == DateTime.MinValue)
                                                if ((iReceivedOpCode == OpCodeEnum.ZigBeeDownloadData) || (iReceivedOpCode == OpCodeEnum.ZigBeeFinishedDownloading))
                                                {
                                                    dataNetDeviceInfo.DownloadStartTime = sampleDateTime;
                                                }

                                            if (dataNetDeviceInfo.SensorInfoList[bSensorIndex].SampleTimeArray.Count > 0)
                                            {
                                                // The gap from the sensor's last stored time to the
                                                // new frame must be a whole number of device
                                                // intervals. For example, with TimeBetweenSamples
                                                // 60, a last sample at 10:00:00 and a frame at
                                                // 10:05:00, the gap is 300 s and 300 % 60 = 0, so
                                                // nothing happens. A frame at 10:05:30 gives 330 %
                                                // 60 = 30 and archives the online data.
                                                sampleGap = sampleDateTime - dataNetDeviceInfo.SensorInfoList[bSensorIndex].SampleTimeArray[dataNetDeviceInfo.SensorInfoList[bSensorIndex].SampleTimeArray.Count - 1];
                                                if ((int)sampleGap.TotalSeconds % dataNetDeviceInfo.TimeBetweenSamples != 0)
                                                {
                                                    dataNetDeviceInfo.ArchiveOnlineData();
                                                }
                                                else
                                                {
                                                    // With only one stored time, sampleGap keeps the gap
                                                    // just checked, which was already a multiple, so no
                                                    // archive follows.
                                                    if (dataNetDeviceInfo.SensorInfoList[bSensorIndex].SampleTimeArray.Count > 1)
                                                        sampleGap = dataNetDeviceInfo.SensorInfoList[bSensorIndex].SampleTimeArray[dataNetDeviceInfo.SensorInfoList[bSensorIndex].SampleTimeArray.Count - 1] - dataNetDeviceInfo.SensorInfoList[bSensorIndex].SampleTimeArray[dataNetDeviceInfo.SensorInfoList[bSensorIndex].SampleTimeArray.Count - 2];
                                                    if ((int)sampleGap.TotalSeconds % dataNetDeviceInfo.TimeBetweenSamples != 0)
                                                        dataNetDeviceInfo.ArchiveOnlineData();
                                                }
                                            }
                                        }

                                        // Gap filling runs once per frame per sensor, before the
                                        // frame's first sample, and only for sensors that already
                                        // hold samples and only when the last stored time is after
                                        // RunTime. For example, with the last sample at 10:00, a
                                        // 60 s interval and a frame at 10:03, it inserts 10:01 and
                                        // 10:02. Each inserted point repeats the last value.
                                        if (SettingsFile.DataNetAPISettings.FillMissingData &&
                                                NumberOfSamplesForEachSensorIndex == 0 && dataNetDeviceInfo.SensorInfoList[bSensorIndex].SampleTimeArray.Count > 0)
                                        {
                                            DateTime LastSample = dataNetDeviceInfo.SensorInfoList[bSensorIndex].SampleTimeArray[dataNetDeviceInfo.SensorInfoList[bSensorIndex].SampleTimeArray.Count - 1];
                                            if (dataNetDeviceInfo.RunTime < LastSample)
                                            {
                                                DateTime next = LastSample + timeFromLastSample;
                                                if (next < sampleDateTime)
                                                {
                                                    // Values share indexes with times, so the time
                                                    // list's last index selects the matching value.
                                                    float LastValue = dataNetDeviceInfo.SensorInfoList[bSensorIndex].SampleValueArray[dataNetDeviceInfo.SensorInfoList[bSensorIndex].SampleTimeArray.Count - 1];
                                                    WriteToLog("\nSAMPLE COMPLETION - " + dataNetDeviceInfo.GetLogInfoStampStr() + " From: " + dataNetDeviceInfo.SensorInfoList[bSensorIndex].SampleTimeArray[dataNetDeviceInfo.SensorInfoList[bSensorIndex].SampleTimeArray.Count - 1].ToString() +
                                                                                                                               "  To: " + sampleDateTime.ToString() + "\n");
                                                    while (next < sampleDateTime)
                                                    {
                                                        WriteToLog("- " + next.ToString() + "\n");
                                                        dataNetDeviceInfo.SensorInfoList[bSensorIndex].SampleTimeArray.Add(next);
                                                        dataNetDeviceInfo.SensorInfoList[bSensorIndex].SampleValueArray.Add(LastValue);
                                                        next = next + timeFromLastSample;
                                                    }
                                                }
                                            }
                                        }

                                        // For download replies a pending MoveDataBeforeDownload
                                        // archives the online data once; clearing the flag first
                                        // keeps later sensors and frames from archiving again.
                                        if ((iReceivedOpCode == OpCodeEnum.ZigBeeDownloadData) || (iReceivedOpCode == OpCodeEnum.ZigBeeFinishedDownloading))
                                            if (dataNetDeviceInfo.MoveDataBeforeDownload)
                                            {
                                                dataNetDeviceInfo.MoveDataBeforeDownload = false;
                                                dataNetDeviceInfo.ArchiveOnlineData();
                                            }

                                        // A reading is appended only when the sensor list is empty
                                        // or its last time is earlier than this sample, so
                                        // repeated or older samples are skipped while their bytes
                                        // are still consumed below.
                                        if ((dataNetDeviceInfo.SensorInfoList[bSensorIndex].SampleTimeArray.Count == 0) ||
                                             ((dataNetDeviceInfo.SensorInfoList[bSensorIndex].SampleTimeArray.Count > 0) &&
                                             (dataNetDeviceInfo.SensorInfoList[bSensorIndex].SampleTimeArray[dataNetDeviceInfo.SensorInfoList[bSensorIndex].SampleTimeArray.Count - 1] < sampleDateTime)))
                                        {
                                            // Readings are big-endian: bytes 0x01, 0x2C give 1 ×
                                            // 256 + 44 = 300.
                                            digitalValue = (ushort)(DataMessage[iIndex] * 256 + DataMessage[iIndex + 1]);

                                            // Humidity is compensated with the most recent
                                            // temperature decoded in this message, except in
                                            // calibration run mode. A humidity reading decoded
                                            // before any temperature reading uses the plain
                                            // conversion. The non-calibration flag is also passed
                                            // to the plain conversion.
                                            if ((MiniDataNetTemperature > float.MinValue) &&
                                                 (dataNetDeviceInfo.SensorInfoList[bSensorIndex].SensorType == SensorTypeEnum.HumiditySensorType) && (!dataNetDeviceInfo.CalibrationRunMode))
                                                value = dataNetDeviceInfo.SensorInfoList[bSensorIndex].GetCompensatedHumidityValueFromDigitalAndTemperature(digitalValue, MiniDataNetTemperature);

                                            else
                                                value = dataNetDeviceInfo.SensorInfoList[bSensorIndex].GetSensorValueFromDigitalValue((uint)digitalValue, !dataNetDeviceInfo.CalibrationRunMode);

                                            // Adding 48 turns slot 0–5 into the ASCII digit
                                            // '0'–'5' for the log line.
                                            WriteToLog((char)(bSensorIndex + 48) + " = (0x" + digitalValue.ToString("X4") + ") " + value.ToString("f") + "\n");

                                            if (dataNetDeviceInfo.SensorInfoList[bSensorIndex].SensorType == SensorTypeEnum.TemperatureSensorType)
                                                MiniDataNetTemperature = value;

                                            dataNetDeviceInfo.SensorInfoList[bSensorIndex].SampleTimeArray.Add(sampleDateTime);
                                            dataNetDeviceInfo.SensorInfoList[bSensorIndex].SampleValueArray.Add(value);

                                            // The event args collect only the samples appended in
                                            // this message, per sensor slot.
                                            dataNetDeviceDataEventArgs.SensorsDataArray[bSensorIndex].Add(new SampleInfo(sampleDateTime, value));
                                        }

                                        // The offset advances for every active sensor, stored or
                                        // skipped, keeping the reads aligned with the size check
                                        // above.
                                        iIndex += 2;
                                    }
                                // LastOnlineArrivalTime ends as the time of the last sample
                                // decoded, whether or not it was stored.
                                dataNetDeviceInfo.LastOnlineArrivalTime = sampleDateTime;
                                sampleDateTime = sampleDateTime + timeFromLastSample;
                            }

                            // RunTime is set once, to the last sample time of the first frame: a
                            // frame starting 10:00 with 3 samples 60 s apart ends the loop at
                            // 10:03, so RunTime becomes 10:02.
                            if (dataNetDeviceInfo.RunTime == DateTime.MinValue)
                                dataNetDeviceInfo.RunTime = sampleDateTime - timeFromLastSample;
                        }

                        #endregion

                        // The save flag and the data event depend only on the frame count, not on
                        // whether any reading was actually appended.
                        if (bNumberOfFrames > 0)
                        {
                            dataNetDeviceInfo.NewDataWasAddedSinceLastSave = true;

                            if (_DeviceDataArrivedEvent != null)
                                _DeviceDataArrivedEvent(this, dataNetDeviceDataEventArgs);
                        }

                        // The time-drift correction is applied to online data only, never to
                        // download replies.
                        if (iReceivedOpCode == OpCodeEnum.ZigBeeOnlineData)
                            TimeDriftTemporaryFix(dataNetDeviceInfo);
                    }

                    // Reached on both the ReceivedStatus failure path and the full decode path.
                    dataNetDeviceInfo.UpdateIconState();
                }

                return dataNetDeviceInfo;

            }
            catch (Exception exception)
            {
                // Any exception during decoding, such as an index past the array end, is logged to
                // both the device library log and this coordinator's log.
                IxtaVex.Devices.GenericDevice.WriteToLog(@"ERROR DataNetAPI.Coordinator ZigBeeOnlineDataFunc - " + exception.Message);
                WriteToLog("ERROR ZigBeeOnlineDataFunc \n" + exception.Message + "\n");
            }

            #endregion

            // Only the catch path reaches here, so an exception always yields null.
            return null;
        }

        /// <summary>
        /// Decodes a calibration reply that uses the full header. For a DNL810 it fills factor and
        /// zero slots 1 and 2 of parameter set 0. For any other device type it fills slot 0 only,
        /// then completes a pending RequestCalibrationData command.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        private void ZigBeeMiniDataNetCalibrationDataFunc(byte[] DataMessage)
        {
            byte iIndex;
            // AnalyzeHeader returns the offset past the full header; each GetNext call reads from
            // that offset and moves it forward by ref.
            DataNetDevice dataNetDeviceInfo = AnalyzeHeader(DataMessage, out iIndex);

            // The acknowledgement is sent before the device null check.
            SendAckAndSetRouteTableCommand(dataNetDeviceInfo);

            if (dataNetDeviceInfo != null)
            {
                if (dataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL810)
                {
                    // Factors are read unsigned and zeros signed, alternating factor then zero per
                    // slot.
                    dataNetDeviceInfo.CalibrationParametersArray[0].FactorArray[1] = GetNextUShortValue(DataMessage, ref iIndex);
                    dataNetDeviceInfo.CalibrationParametersArray[0].ZeroArray[1] = GetNextShortValue(DataMessage, ref iIndex);

                    dataNetDeviceInfo.CalibrationParametersArray[0].FactorArray[2] = GetNextUShortValue(DataMessage, ref iIndex);
                    dataNetDeviceInfo.CalibrationParametersArray[0].ZeroArray[2] = GetNextShortValue(DataMessage, ref iIndex);
                }

                else
                {
                    dataNetDeviceInfo.CalibrationParametersArray[0].FactorArray[0] = GetNextUShortValue(DataMessage, ref iIndex);
                    WriteToLog(dataNetDeviceInfo.GetLogInfoStampStr() + " *** ZigBeeMiniDataNetCalibrationDataFunc Factor = " + dataNetDeviceInfo.CalibrationParametersArray[0].FactorArray[0].ToString() + "\n");
                    dataNetDeviceInfo.CalibrationParametersArray[0].ZeroArray[0] = GetNextShortValue(DataMessage, ref iIndex);
                    WriteToLog(dataNetDeviceInfo.GetLogInfoStampStr() + " *** ZigBeeMiniDataNetCalibrationDataFunc Zero = " + dataNetDeviceInfo.CalibrationParametersArray[0].ZeroArray[0].ToString() + "\n");
                }

                // AnswerReceived runs only when the current queued command is
                // RequestCalibrationData, so an unsolicited reply still updates the parameters
                // without completing another command.
                if (dataNetDeviceInfo.CommandQueue != null)
                {
                    CommandParameters CurrentCommand = dataNetDeviceInfo.CommandQueue.GetCurrentCommand();
                    if ((CurrentCommand != null) && (CurrentCommand.CommandOpCode == OpCodeEnum.RequestCalibrationData))
                        AnswerReceived(dataNetDeviceInfo);
                }

                WriteToLog(dataNetDeviceInfo.GetLogInfoStampStr() + " *** ZigBeeMiniDataNetCalibrationDataFunc\n");
            }
        }

        /// <summary>
        /// Decodes the first calibration message of the multi-part reply. It fills slots 0, 1, 2,
        /// 3, 5 and 6 and, from firmware 1.18, slot 0's factor; it then completes the pending
        /// command only when it asked for message 1.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        private void ZigBeeCalibrationData1Func(byte[] DataMessage)
        {
            byte iIndex;
            DataNetDevice dataNetDeviceInfo = AnalyzeHeader(DataMessage, out iIndex);

            SendAckAndSetRouteTableCommand(dataNetDeviceInfo);

            if (dataNetDeviceInfo != null)
            {
                // Slots 0 and 1 carry only zeros in this message; their factors are not read here.
                dataNetDeviceInfo.CalibrationParametersArray[0].ZeroArray[0] = GetNextShortValue(DataMessage, ref iIndex);
                dataNetDeviceInfo.CalibrationParametersArray[0].ZeroArray[1] = GetNextShortValue(DataMessage, ref iIndex);

                dataNetDeviceInfo.CalibrationParametersArray[0].FactorArray[2] = GetNextUShortValue(DataMessage, ref iIndex);
                dataNetDeviceInfo.CalibrationParametersArray[0].ZeroArray[2] = GetNextShortValue(DataMessage, ref iIndex);

                // One factor read is assigned through the chain to slot 3 of all four parameter
                // sets, while each set then gets its own zero for that slot. Slot 5 below follows
                // the same pattern.
                dataNetDeviceInfo.CalibrationParametersArray[0].FactorArray[3] = dataNetDeviceInfo.CalibrationParametersArray[1].FactorArray[3] = dataNetDeviceInfo.CalibrationParametersArray[2].FactorArray[3] = dataNetDeviceInfo.CalibrationParametersArray[3].FactorArray[3] = GetNextUShortValue(DataMessage, ref iIndex);
                dataNetDeviceInfo.CalibrationParametersArray[0].ZeroArray[3] = GetNextShortValue(DataMessage, ref iIndex);
                dataNetDeviceInfo.CalibrationParametersArray[1].ZeroArray[3] = GetNextShortValue(DataMessage, ref iIndex);
                dataNetDeviceInfo.CalibrationParametersArray[2].ZeroArray[3] = GetNextShortValue(DataMessage, ref iIndex);
                dataNetDeviceInfo.CalibrationParametersArray[3].ZeroArray[3] = GetNextShortValue(DataMessage, ref iIndex);

                dataNetDeviceInfo.CalibrationParametersArray[0].FactorArray[5] = dataNetDeviceInfo.CalibrationParametersArray[1].FactorArray[5] = dataNetDeviceInfo.CalibrationParametersArray[2].FactorArray[5] = dataNetDeviceInfo.CalibrationParametersArray[3].FactorArray[5] = GetNextUShortValue(DataMessage, ref iIndex);
                dataNetDeviceInfo.CalibrationParametersArray[0].ZeroArray[5] = GetNextShortValue(DataMessage, ref iIndex);
                dataNetDeviceInfo.CalibrationParametersArray[1].ZeroArray[5] = GetNextShortValue(DataMessage, ref iIndex);
                dataNetDeviceInfo.CalibrationParametersArray[2].ZeroArray[5] = GetNextShortValue(DataMessage, ref iIndex);
                dataNetDeviceInfo.CalibrationParametersArray[3].ZeroArray[5] = GetNextShortValue(DataMessage, ref iIndex);

                // Slot 6 differs: all four factors are read first, then all four zeros, each per
                // set.
                dataNetDeviceInfo.CalibrationParametersArray[0].FactorArray[6] = GetNextUShortValue(DataMessage, ref iIndex);
                dataNetDeviceInfo.CalibrationParametersArray[1].FactorArray[6] = GetNextUShortValue(DataMessage, ref iIndex);
                dataNetDeviceInfo.CalibrationParametersArray[2].FactorArray[6] = GetNextUShortValue(DataMessage, ref iIndex);
                dataNetDeviceInfo.CalibrationParametersArray[3].FactorArray[6] = GetNextUShortValue(DataMessage, ref iIndex);

                dataNetDeviceInfo.CalibrationParametersArray[0].ZeroArray[6] = GetNextShortValue(DataMessage, ref iIndex);
                dataNetDeviceInfo.CalibrationParametersArray[1].ZeroArray[6] = GetNextShortValue(DataMessage, ref iIndex);
                dataNetDeviceInfo.CalibrationParametersArray[2].ZeroArray[6] = GetNextShortValue(DataMessage, ref iIndex);
                dataNetDeviceInfo.CalibrationParametersArray[3].ZeroArray[6] = GetNextShortValue(DataMessage, ref iIndex);

                // Only firmware 1.18 and later sends the trailing factor for slot 0; older
                // messages end before it.
                if (dataNetDeviceInfo.FirmwareVersion >= 1.18f)
                    dataNetDeviceInfo.CalibrationParametersArray[0].FactorArray[0] = GetNextUShortValue(DataMessage, ref iIndex);

                if (dataNetDeviceInfo.CommandQueue != null)
                {
                    CommandParameters CurrentCommand = dataNetDeviceInfo.CommandQueue.GetCurrentCommand();
                    // The index check ties this reply to the first part of a calibration request,
                    // so a stray message-1 reply does not complete a request for message 2.
                    if ((CurrentCommand != null) && (CurrentCommand.CommandOpCode == OpCodeEnum.RequestCalibrationData) &&
                        (CurrentCommand.CalibrationMessageIndex == 1))
                        AnswerReceived(dataNetDeviceInfo);
                }
                WriteToLog(dataNetDeviceInfo.GetLogInfoStampStr() + " *** ZigBeeCalibrationData1Func\n");
            }
        }

        /// <summary>
        /// Decodes the second calibration message. It fills slot 4 from the message and gives slots
        /// 7, 8 and 9 the slot 4 factor with their own zeros. It completes the pending command only
        /// when it asked for message 2, and writes no log line.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        private void ZigBeeCalibrationData2Func(byte[] DataMessage)
        {
            byte iIndex;
            DataNetDevice dataNetDeviceInfo = AnalyzeHeader(DataMessage, out iIndex);

            SendAckAndSetRouteTableCommand(dataNetDeviceInfo);

            if (dataNetDeviceInfo != null)
            {
                // One factor read serves slot 4 of all four sets; the four zeros that follow are
                // per set.
                dataNetDeviceInfo.CalibrationParametersArray[0].FactorArray[4] = dataNetDeviceInfo.CalibrationParametersArray[1].FactorArray[4] = dataNetDeviceInfo.CalibrationParametersArray[2].FactorArray[4] = dataNetDeviceInfo.CalibrationParametersArray[3].FactorArray[4] = GetNextUShortValue(DataMessage, ref iIndex);
                dataNetDeviceInfo.CalibrationParametersArray[0].ZeroArray[4] = GetNextShortValue(DataMessage, ref iIndex);
                dataNetDeviceInfo.CalibrationParametersArray[1].ZeroArray[4] = GetNextShortValue(DataMessage, ref iIndex);
                dataNetDeviceInfo.CalibrationParametersArray[2].ZeroArray[4] = GetNextShortValue(DataMessage, ref iIndex);
                dataNetDeviceInfo.CalibrationParametersArray[3].ZeroArray[4] = GetNextShortValue(DataMessage, ref iIndex);
                
                // Slots 7, 8 and 9 take no factor from the message; they copy slot 4's factor, so
                // the slot 4 line must run first. Only their zeros are read.
                dataNetDeviceInfo.CalibrationParametersArray[0].FactorArray[7] = dataNetDeviceInfo.CalibrationParametersArray[1].FactorArray[7] = dataNetDeviceInfo.CalibrationParametersArray[2].FactorArray[7] = dataNetDeviceInfo.CalibrationParametersArray[3].FactorArray[7] = dataNetDeviceInfo.CalibrationParametersArray[0].FactorArray[4];
                dataNetDeviceInfo.CalibrationParametersArray[0].ZeroArray[7] = GetNextShortValue(DataMessage, ref iIndex);
                dataNetDeviceInfo.CalibrationParametersArray[1].ZeroArray[7] = GetNextShortValue(DataMessage, ref iIndex);
                dataNetDeviceInfo.CalibrationParametersArray[2].ZeroArray[7] = GetNextShortValue(DataMessage, ref iIndex);
                dataNetDeviceInfo.CalibrationParametersArray[3].ZeroArray[7] = GetNextShortValue(DataMessage, ref iIndex);
                
                dataNetDeviceInfo.CalibrationParametersArray[0].FactorArray[8] = dataNetDeviceInfo.CalibrationParametersArray[1].FactorArray[8] = dataNetDeviceInfo.CalibrationParametersArray[2].FactorArray[8] = dataNetDeviceInfo.CalibrationParametersArray[3].FactorArray[8] = dataNetDeviceInfo.CalibrationParametersArray[0].FactorArray[4];
                dataNetDeviceInfo.CalibrationParametersArray[0].ZeroArray[8] = GetNextShortValue(DataMessage, ref iIndex);
                dataNetDeviceInfo.CalibrationParametersArray[1].ZeroArray[8] = GetNextShortValue(DataMessage, ref iIndex);
                dataNetDeviceInfo.CalibrationParametersArray[2].ZeroArray[8] = GetNextShortValue(DataMessage, ref iIndex);
                dataNetDeviceInfo.CalibrationParametersArray[3].ZeroArray[8] = GetNextShortValue(DataMessage, ref iIndex);
                
                dataNetDeviceInfo.CalibrationParametersArray[0].FactorArray[9] = dataNetDeviceInfo.CalibrationParametersArray[1].FactorArray[9] = dataNetDeviceInfo.CalibrationParametersArray[2].FactorArray[9] = dataNetDeviceInfo.CalibrationParametersArray[3].FactorArray[9] = dataNetDeviceInfo.CalibrationParametersArray[0].FactorArray[4];
                dataNetDeviceInfo.CalibrationParametersArray[0].ZeroArray[9] = GetNextShortValue(DataMessage, ref iIndex);
                dataNetDeviceInfo.CalibrationParametersArray[1].ZeroArray[9] = GetNextShortValue(DataMessage, ref iIndex);
                dataNetDeviceInfo.CalibrationParametersArray[2].ZeroArray[9] = GetNextShortValue(DataMessage, ref iIndex);
                dataNetDeviceInfo.CalibrationParametersArray[3].ZeroArray[9] = GetNextShortValue(DataMessage, ref iIndex);

                if (dataNetDeviceInfo.CommandQueue != null)
                {
                    CommandParameters CurrentCommand = dataNetDeviceInfo.CommandQueue.GetCurrentCommand();
                    // Completion requires the current command to be RequestCalibrationData with
                    // CalibrationMessageIndex 2.
                    if ((CurrentCommand != null) && (CurrentCommand.CommandOpCode == OpCodeEnum.RequestCalibrationData) &&
                        ((CurrentCommand.CalibrationMessageIndex == 2)))
                        AnswerReceived(dataNetDeviceInfo);
                }
            }
        }

        /// <summary>
        /// Handles a device's request to be highlighted: it marks the device online, refreshes its
        /// icon and raises the mark-on-screen event to subscribers.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        private void ZigBeeMarkDeviceOnScreenFunc(byte[] DataMessage)
        {
            byte iIndex;
            DataNetDevice dataNetDeviceInfo = AnalyzeShortHeader(DataMessage, out iIndex);

            SendAckAndSetRouteTableCommand(dataNetDeviceInfo);

            if (dataNetDeviceInfo != null)
            {
                // Any such message counts as contact, so the device is no longer treated as
                // offline.
                dataNetDeviceInfo.Offline = false;
                dataNetDeviceInfo.UpdateIconState();

                // The event fires only when a handler is attached.
                if (_MarkOnScreenEvent != null)
                    _MarkOnScreenEvent(this, new DataNetDeviceEventArgs(dataNetDeviceInfo));

                WriteToLog(dataNetDeviceInfo.GetLogInfoStampStr() + " *** ZigBeeMarkDeviceOnScreenFunc\n");
            }
        }

        /// <summary>
        /// Acknowledges an error or debug message and passes the raw message with the caller's
        /// label to PrintSentCommandToBuffer.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        private void ZigBeePrintErrorDebugMessage(byte[] DataMessage, string str)
        {
            byte iIndex;
            DataNetDevice dataNetDeviceInfo = AnalyzeShortHeader(DataMessage, out iIndex);

            SendAckAndSetRouteTableCommand(dataNetDeviceInfo);

            // The buffer is printed whether or not the header resolved a device; the header is
            // parsed here only to send the acknowledgement.
            PrintSentCommandToBuffer(DataMessage, str);
        }
    }
}
