/*
 * Decodes two kinds of logger message into per-sensor state held on a DataNetDevice.
 * UpdateAlarmStatus reads 4-bit alarm codes packed two per byte. It advances a ByteIndex that the
 * caller passes by reference, stores each sensor's code, and raises SensorAlarmStatusChanged for
 * codes that changed. It then recomputes a device-wide alarm flag. ZigBeeSensorStatusFunc parses
 * one sensor's configuration record (type, name, unit, scaling, alarm enables and thresholds),
 * registers the sensor definition, converts the thresholds to sensor values and completes a
 * matching pending status request. Both index SensorInfoList by SensorIndexEnum values.
 */
using System;
using System.ComponentModel;
using IxtaVex;
using IxtaVex.Devices;
using IxtaVex.Sensors;
using IxtaVex.Communication;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;
using Microsoft.Win32;

namespace DataNetAPI
{
    public partial class Coordinator
    {
        /// <summary>
        /// Notification target for per-sensor alarm changes, called with the device, sensor index,
        /// alarm time, new status and the converted sample value (float.MinValue when the message
        /// carried no samples). Each call site checks it for null first, so with no subscriber,
        /// status is still stored but nobody is told.
        /// </summary>
        private SensorAlarmStatusChangedEventHandler SensorAlarmStatusChanged;

        /// <summary>
        /// Consumes the alarm-status bytes for one device starting at ByteIndex and leaves
        /// ByteIndex past what it read, so the caller can keep parsing the same message. Each
        /// sensor gets one nibble: the high nibble (byte / 16) for the first sensor of a pair and
        /// the low nibble (byte &amp; 0x0F) for the second. For example, 0x21 gives 2 for the first
        /// sensor and 1 for the second. When SamplesByteIndex is non-zero it points at big-endian
        /// 16-bit samples used to report the value that caused the change. Any exception is logged
        /// and swallowed, so ByteIndex may be left partway through.
        /// </summary>
        [Browsable(false),
         EditorBrowsable(EditorBrowsableState.Never)]
        private void UpdateAlarmStatus(
            DataNetDevice CurrentDataNetDeviceInfo,
            byte[] DataMessage, ref byte ByteIndex,
            DateTime AlarmTime, byte SamplesByteIndex)
        {
            // Progress marker written to the error log. It is 0 on the CO2 path, 1 from the
            // temperature step onward and 2 once the humidity value has been computed.
            int Point = 0;
            try
            {
                // Repeaters and devices not in run state carry no usable status here, but their
                // three bytes must still be skipped so the caller's offset stays aligned with the
                // message layout.
                if (CurrentDataNetDeviceInfo.IsRepeater ||
                    !CurrentDataNetDeviceInfo.StatusRun)
                {
                    ByteIndex += 3;
                    return;
                }

                // Device-wide flag, built by OR-ing "not NoAlarm" over every sensor read below,
                // including sensors whose status did not change this time.
                bool AlarmStatus = false;
                ushort SensorValue = 0;
                // float.MinValue serves as the "no sample value" marker passed to subscribers when
                // SamplesByteIndex is 0.
                float AlarmValueFloat = float.MinValue;

                SensorInformation CurrentSensorInfo;
                SensorIndexEnum SensorIndexE;
                int SensorIndex;
                float TemperatureValueFloat;

                // DNL808 and DNL804 report only the CO2 sensor, in the high nibble of the status
                // byte.
                if (CurrentDataNetDeviceInfo.DeviceType
                    == DeviceTypeEnum.DNL808 ||
                    CurrentDataNetDeviceInfo.DeviceType
                    == DeviceTypeEnum.DNL804)
                {
                    SensorIndexE = SensorIndexEnum.CO2Sensor;
                    SensorIndex = (int)SensorIndexE;
                    // A DNL804 message has one extra byte before the CO2 status byte, so the index
                    // is moved past it first. On this path ByteIndex is not advanced after the CO2
                    // byte is read.
                    if (CurrentDataNetDeviceInfo.DeviceType
                        == DeviceTypeEnum.DNL804)
                    {
                        ByteIndex++;
                    }

                    CurrentSensorInfo = CurrentDataNetDeviceInfo
                        .SensorInfoList[SensorIndex];

                    // The event fires only on a change. Comparing against the stored code means a
                    // repeated status produces neither a log entry nor a callback.
                    if ((int)CurrentSensorInfo.AlarmStatus
                        != DataMessage[ByteIndex] / 16)
                    {
                        CurrentSensorInfo.AlarmStatus =
                            (AlarmStatusEnum)(byte)(DataMessage[ByteIndex] / 16);

                        if (SamplesByteIndex != 0)
                        {
                            // Big-endian 16-bit raw sample at SamplesByteIndex, for example bytes
                            // 0x01, 0x2C give 300, which the sensor converts to its own units.
                            SensorValue = (ushort)(DataMessage[SamplesByteIndex] * 256
                                + DataMessage[SamplesByteIndex + 1]);
                            AlarmValueFloat = CurrentSensorInfo
                                .GetSensorValueFromDigitalValue(SensorValue, true);
                        }
                        else
                        {
                            AlarmValueFloat = float.MinValue;
                        }

                        WriteToLog("UpdateAlarmStatus: ByteIndex = "
                            + ByteIndex + " | SensorIndexE = " + SensorIndexE
                            + " | SensorName = " + CurrentSensorInfo.SensorName
                            + " | AlarmStatus = " + CurrentSensorInfo.AlarmStatus);

                        WriteToLog("UpdateAlarmStatus: AlarmValue = "
                            + AlarmValueFloat
                            + " | High:" + CurrentSensorInfo.HighAlarmValue
                            + " | PreHigh:" + CurrentSensorInfo.HighWarningValue
                            + " | PreLow:" + CurrentSensorInfo.LowWarningValue
                            + " | Low:" + CurrentSensorInfo.LowAlarmValue);

                        if (SensorAlarmStatusChanged != null)
                        {
                            SensorAlarmStatusChanged(
                                CurrentDataNetDeviceInfo,
                                SensorIndexE,
                                AlarmTime,
                                CurrentSensorInfo.AlarmStatus,
                                AlarmValueFloat);
                        }
                    }
                    // Counted whether or not the code changed, so a sensor still in alarm keeps
                    // the device flag set.
                    AlarmStatus |= CurrentSensorInfo.AlarmStatus
                        != AlarmStatusEnum.NoAlarm;
                }
                else
                {
                    // Default layout for other devices: temperature in the high nibble and
                    // humidity in the low nibble of one byte, with their samples at offsets 0-1
                    // and 2-3 from SamplesByteIndex.
                    SensorIndexE = SensorIndexEnum.TemperatureSensor;
                    SensorIndex = (int)SensorIndexE;
                    Point = 1;
                    CurrentSensorInfo = CurrentDataNetDeviceInfo
                        .SensorInfoList[SensorIndex];

                    // Same change test as the CO2 path, reading the high nibble for the
                    // temperature entry.
                    if ((int)CurrentDataNetDeviceInfo.SensorInfoList[SensorIndex].AlarmStatus
                        != DataMessage[ByteIndex] / 16)
                    {
                        CurrentDataNetDeviceInfo
                            .SensorInfoList[SensorIndex].AlarmStatus
                            = (AlarmStatusEnum)(byte)(DataMessage[ByteIndex] / 16);
                        if (SamplesByteIndex != 0)
                        {
                            SensorValue = (ushort)(DataMessage[SamplesByteIndex] * 256
                                + DataMessage[SamplesByteIndex + 1]);
                            AlarmValueFloat = CurrentDataNetDeviceInfo
                                .SensorInfoList[SensorIndex]
                                .GetSensorValueFromDigitalValue(SensorValue, true);
                        }
                        else
                        {
                            AlarmValueFloat = float.MinValue;
                        }

                        WriteToLog("UpdateAlarmStatus: ByteIndex = "
                            + ByteIndex + " | SensorIndexE = " + SensorIndexE
                            + " | SensorName = " + CurrentSensorInfo.SensorName
                            + " | AlarmStatus = " + CurrentSensorInfo.AlarmStatus);

                        WriteToLog("UpdateAlarmStatus: AlarmValue = "
                            + AlarmValueFloat
                            + " | High:" + CurrentSensorInfo.HighAlarmValue
                            + " | PreHigh:" + CurrentSensorInfo.HighWarningValue
                            + " | PreLow:" + CurrentSensorInfo.LowWarningValue
                            + " | Low:" + CurrentSensorInfo.LowAlarmValue);

                        if (SensorAlarmStatusChanged != null)
                        {
                            SensorAlarmStatusChanged(
                                CurrentDataNetDeviceInfo,
                                SensorIndexE,
                                AlarmTime,
                                CurrentSensorInfo.AlarmStatus,
                                AlarmValueFloat);
                        }
                    }
                    AlarmStatus |= CurrentDataNetDeviceInfo
                        .SensorInfoList[SensorIndex].AlarmStatus
                        != AlarmStatusEnum.NoAlarm;

                    // Humidity reuses the same status byte, taking the low nibble, so ByteIndex is
                    // not moved between temperature and humidity.
                    SensorIndexE = SensorIndexEnum.HumiditySensor;
                    SensorIndex = (int)SensorIndexE;
                    CurrentSensorInfo = CurrentDataNetDeviceInfo
                        .SensorInfoList[SensorIndex];

                    if ((int)CurrentSensorInfo.AlarmStatus
                        != (DataMessage[ByteIndex] & 0x0F))
                    {
                        CurrentSensorInfo.AlarmStatus
                            = (AlarmStatusEnum)(byte)(DataMessage[ByteIndex] & 0x0F);
                        // The humidity value depends on temperature. The temperature sample, at
                        // offsets 0-1, is first converted through SensorInfoList entry 0, then
                        // passed with the humidity sample at offsets 2-3 to the compensation
                        // method.
                        if (SamplesByteIndex != 0)
                        {
                            SensorValue = (ushort)(DataMessage[SamplesByteIndex] * 256
                                + DataMessage[SamplesByteIndex + 1]);
                            TemperatureValueFloat = CurrentDataNetDeviceInfo
                                .SensorInfoList[0]
                                .GetSensorValueFromDigitalValue(SensorValue, true);

                            SensorValue = (ushort)(DataMessage[SamplesByteIndex + 2] * 256
                                + DataMessage[SamplesByteIndex + 3]);

                            AlarmValueFloat = CurrentSensorInfo
                                .GetCompensatedHumidityValueFromDigitalAndTemperature(
                                SensorValue,
                                TemperatureValueFloat);
                        }
                        else
                        {
                            AlarmValueFloat = float.MinValue;
                        }

                        Point = 2;

                        WriteToLog("UpdateAlarmStatus: ByteIndex = "
                            + ByteIndex + " | SensorIndexE = " + SensorIndexE
                            + " | SensorName = " + CurrentSensorInfo.SensorName
                            + " | AlarmStatus = " + CurrentSensorInfo.AlarmStatus);

                        WriteToLog("UpdateAlarmStatus: AlarmValue = "
                            + AlarmValueFloat
                            + " | High:" + CurrentSensorInfo.HighAlarmValue
                            + " | PreHigh:" + CurrentSensorInfo.HighWarningValue
                            + " | PreLow:" + CurrentSensorInfo.LowWarningValue
                            + " | Low:" + CurrentSensorInfo.LowAlarmValue);

                        if (SensorAlarmStatusChanged != null)
                        {
                            SensorAlarmStatusChanged(
                            CurrentDataNetDeviceInfo,
                            SensorIndexE,
                            AlarmTime,
                            CurrentSensorInfo.AlarmStatus,
                            AlarmValueFloat);
                        }
                    }
                    AlarmStatus |= CurrentSensorInfo.AlarmStatus
                        != AlarmStatusEnum.NoAlarm;

                    // Moves past the temperature/humidity byte. Devices without external probes
                    // stop here, having consumed exactly one byte.
                    ByteIndex++;
                    // Only these six models carry a further two status bytes for four external NTC
                    // probes, with samples at offsets 4-5, 6-7, 8-9 and 10-11 from
                    // SamplesByteIndex.
                    if (CurrentDataNetDeviceInfo.DeviceType
                        == DeviceTypeEnum.DNL910 ||
                        CurrentDataNetDeviceInfo.DeviceType
                        == DeviceTypeEnum.DNL920 ||

                        CurrentDataNetDeviceInfo.DeviceType
                        == DeviceTypeEnum.DNL910PA ||
                        CurrentDataNetDeviceInfo.DeviceType
                        == DeviceTypeEnum.DNL920PA ||
                        CurrentDataNetDeviceInfo.DeviceType
                        == DeviceTypeEnum.USB910 ||
                        CurrentDataNetDeviceInfo.DeviceType
                        == DeviceTypeEnum.USB920)
                    {
                        // First external probe, high nibble of the first extra status byte.
                        SensorIndexE = SensorIndexEnum.ExternalNtcNo1Sensor;
                        SensorIndex = (int)SensorIndexE;
                        CurrentSensorInfo = CurrentDataNetDeviceInfo
                            .SensorInfoList[SensorIndex];

                        if ((int)CurrentSensorInfo.AlarmStatus
                            != DataMessage[ByteIndex] / 16)
                        {
                            CurrentSensorInfo.AlarmStatus =
                                (AlarmStatusEnum)(byte)(DataMessage[ByteIndex] / 16);

                            if (SamplesByteIndex != 0)
                            {
                                // Samples for external probes follow the temperature and humidity
                                // words, so probe 1 starts four bytes in.
                                SensorValue = (ushort)(DataMessage[SamplesByteIndex + 4] * 256
                                    + DataMessage[SamplesByteIndex + 5]);
                                AlarmValueFloat = CurrentSensorInfo
                                    .GetSensorValueFromDigitalValue(SensorValue, true);
                            }
                            else
                            {
                                AlarmValueFloat = float.MinValue;
                            }

                            WriteToLog("UpdateAlarmStatus: ByteIndex = "
                                + ByteIndex + " | SensorIndexE = " + SensorIndexE
                                + " | SensorName = " + CurrentSensorInfo.SensorName
                                + " | AlarmStatus = " + CurrentSensorInfo.AlarmStatus);

                            WriteToLog("UpdateAlarmStatus: AlarmValue = "
                                + AlarmValueFloat
                                + " | High:" + CurrentSensorInfo.HighAlarmValue
                                + " | PreHigh:" + CurrentSensorInfo.HighWarningValue
                                + " | PreLow:" + CurrentSensorInfo.LowWarningValue
                                + " | Low:" + CurrentSensorInfo.LowAlarmValue);

                            if (SensorAlarmStatusChanged != null)
                            {
                                SensorAlarmStatusChanged(
                                    CurrentDataNetDeviceInfo,
                                    SensorIndexE,
                                    AlarmTime,
                                    CurrentSensorInfo.AlarmStatus,
                                    AlarmValueFloat);
                            }
                        }
                        AlarmStatus |= CurrentSensorInfo.AlarmStatus
                            != AlarmStatusEnum.NoAlarm;

                        // Second external probe shares the byte with probe 1 and reads its low
                        // nibble, so there is no index advance between them.
                        SensorIndexE = SensorIndexEnum.ExternalNtcNo2Sensor;
                        SensorIndex = (int)SensorIndexE;
                        CurrentSensorInfo = CurrentDataNetDeviceInfo
                            .SensorInfoList[SensorIndex];

                        if ((int)CurrentSensorInfo.AlarmStatus
                            != (DataMessage[ByteIndex] & 0x0F))
                        {
                            CurrentSensorInfo.AlarmStatus =
                                (AlarmStatusEnum)(byte)(DataMessage[ByteIndex] & 0x0F);

                            if (SamplesByteIndex != 0)
                            {
                                // Probe 2 sample at offsets 6-7.
                                SensorValue = (ushort)(DataMessage[SamplesByteIndex + 6] * 256
                                    + DataMessage[SamplesByteIndex + 7]);
                                AlarmValueFloat = CurrentSensorInfo
                                    .GetSensorValueFromDigitalValue(SensorValue, true);
                            }
                            else
                            {
                                AlarmValueFloat = float.MinValue;
                            }

                            WriteToLog("UpdateAlarmStatus: ByteIndex = "
                                + ByteIndex + " | SensorIndexE = " + SensorIndexE
                                + " | SensorName = " + CurrentSensorInfo.SensorName
                                + " | AlarmStatus = " + CurrentSensorInfo.AlarmStatus);

                            WriteToLog("UpdateAlarmStatus: AlarmValue = "
                                + AlarmValueFloat
                                + " | High:" + CurrentSensorInfo.HighAlarmValue
                                + " | PreHigh:" + CurrentSensorInfo.HighWarningValue
                                + " | PreLow:" + CurrentSensorInfo.LowWarningValue
                                + " | Low:" + CurrentSensorInfo.LowAlarmValue);

                            if (SensorAlarmStatusChanged != null)
                            {
                                SensorAlarmStatusChanged(
                                    CurrentDataNetDeviceInfo,
                                    SensorIndexE,
                                    AlarmTime,
                                    CurrentSensorInfo.AlarmStatus,
                                    AlarmValueFloat);
                            }
                        }
                        AlarmStatus |= CurrentSensorInfo.AlarmStatus
                            != AlarmStatusEnum.NoAlarm;

                        // Moves to the second extra status byte, which holds probes 3 and 4.
                        ByteIndex++;

                        // Third external probe, high nibble of the second extra byte.
                        SensorIndexE = SensorIndexEnum.ExternalNtcNo3Sensor;
                        SensorIndex = (int)SensorIndexE;
                        CurrentSensorInfo = CurrentDataNetDeviceInfo.SensorInfoList[SensorIndex];

                        if ((int)CurrentSensorInfo.AlarmStatus != DataMessage[ByteIndex] / 16)
                        {
                            CurrentSensorInfo.AlarmStatus =
                                (AlarmStatusEnum)(byte)(DataMessage[ByteIndex] / 16);

                            if (SamplesByteIndex != 0)
                            {
                                // Probe 3 sample at offsets 8-9.
                                SensorValue = (ushort)(DataMessage[SamplesByteIndex + 8] * 256
                                    + DataMessage[SamplesByteIndex + 9]);
                                AlarmValueFloat = CurrentSensorInfo
                                    .GetSensorValueFromDigitalValue(SensorValue, true);
                            }
                            else
                            {
                                AlarmValueFloat = float.MinValue;
                            }

                            WriteToLog("UpdateAlarmStatus: ByteIndex = "
                                + ByteIndex + " | SensorIndexE = " + SensorIndexE
                                + " | SensorName = " + CurrentSensorInfo.SensorName
                                + " | AlarmStatus = " + CurrentSensorInfo.AlarmStatus);

                            WriteToLog("UpdateAlarmStatus: AlarmValue = "
                                + AlarmValueFloat
                                + " | High:" + CurrentSensorInfo.HighAlarmValue
                                + " | PreHigh:" + CurrentSensorInfo.HighWarningValue
                                + " | PreLow:" + CurrentSensorInfo.LowWarningValue
                                + " | Low:" + CurrentSensorInfo.LowAlarmValue);

                            if (SensorAlarmStatusChanged != null)
                            {
                                SensorAlarmStatusChanged(
                                    CurrentDataNetDeviceInfo,
                                    SensorIndexE,
                                    AlarmTime,
                                    CurrentSensorInfo.AlarmStatus,
                                    AlarmValueFloat);
                            }
                        }
                        AlarmStatus |= CurrentSensorInfo.AlarmStatus
                            != AlarmStatusEnum.NoAlarm;

                        // Fourth external probe, low nibble of the same byte as probe 3.
                        SensorIndexE = SensorIndexEnum.ExternalNtcNo4Sensor;
                        SensorIndex = (int)SensorIndexE;
                        CurrentSensorInfo = CurrentDataNetDeviceInfo.SensorInfoList[SensorIndex];

                        if ((int)CurrentSensorInfo.AlarmStatus != (DataMessage[ByteIndex] & 0x0F))
                        {
                            CurrentSensorInfo.AlarmStatus =
                                (AlarmStatusEnum)(byte)(DataMessage[ByteIndex] & 0x0F);
                            if (SamplesByteIndex != 0)
                            {
                                // Probe 4 sample at offsets 10-11, the last of the six sample
                                // words.
                                SensorValue = (ushort)(DataMessage[SamplesByteIndex + 10] * 256
                                    + DataMessage[SamplesByteIndex + 11]);
                                AlarmValueFloat = CurrentSensorInfo
                                    .GetSensorValueFromDigitalValue(SensorValue, true);
                            }
                            else
                            {
                                AlarmValueFloat = float.MinValue;
                            }

                            WriteToLog("UpdateAlarmStatus: ByteIndex = "
                                + ByteIndex + " | SensorIndexE = " + SensorIndexE
                                + " | SensorName = " + CurrentSensorInfo.SensorName
                                + " | AlarmStatus = " + CurrentSensorInfo.AlarmStatus);

                            WriteToLog("UpdateAlarmStatus: AlarmValue = "
                                + AlarmValueFloat
                                + " | High:" + CurrentSensorInfo.HighAlarmValue
                                + " | PreHigh:" + CurrentSensorInfo.HighWarningValue
                                + " | PreLow:" + CurrentSensorInfo.LowWarningValue
                                + " | Low:" + CurrentSensorInfo.LowAlarmValue);

                            if (SensorAlarmStatusChanged != null)
                            {
                                SensorAlarmStatusChanged(
                                    CurrentDataNetDeviceInfo,
                                    SensorIndexE,
                                    AlarmTime,
                                    CurrentSensorInfo.AlarmStatus,
                                    AlarmValueFloat);
                            }
                        }
                        AlarmStatus |= CurrentSensorInfo.AlarmStatus != AlarmStatusEnum.NoAlarm;

                        // Moves past the probe 3/4 byte. In total, these models consume three
                        // status bytes.
                        ByteIndex++;
                    }
                }
                // DeviceAlarmStatusChange is called only when the device-wide flag flips, not on
                // every per-sensor change. For example, a sensor moving from warning to alarm
                // while another is already alarming changes nothing here.
                if (CurrentDataNetDeviceInfo.AlarmStatus != AlarmStatus)
                {
                    CurrentDataNetDeviceInfo.AlarmStatus = AlarmStatus;
                    DeviceAlarmStatusChange(CurrentDataNetDeviceInfo, AlarmStatus);
                }
            }
            catch (Exception exp)
            {
                // Errors are logged through two paths, and the Point marker narrows down how far
                // the decode got. The exception is not rethrown.
                GenericDevice.WriteToLog("ERROR DataNetAPI.Coordinator UpdateAlarmStatus - " + exp.Message);

                WriteToLog("ERROR UpdateAlarmStatus " + Point + "\n");
            }
        }

        /// <summary>
        /// Parses a sensor status record for one sensor of a device and updates that sensor's
        /// SensorInformation in place. The record is laid out as: status byte, name, unit, signed
        /// start value, decimal point with signed step, user-defined flag, two defined values,
        /// alarm enable byte, four raw thresholds and two floats. The bytes must be read in exactly
        /// this order because each field's offset follows from the previous one. Exceptions
        /// propagate to the caller.
        /// </summary>
        [Browsable(false),
         EditorBrowsable(EditorBrowsableState.Never)]
        private void ZigBeeSensorStatusFunc(byte[] DataMessage)
        {
            try
            {
                // Goto the first byte in the data message that
                byte ByteIndex;
                // AnalyzeShortHeader finds the sending device and sets ByteIndex to the first
                // payload byte.
                DataNetDevice CurrentDataNetDeviceInfo = AnalyzeShortHeader(DataMessage, out ByteIndex);

                // The acknowledgement is sent before the null check, so it is attempted even when
                // no device matched the header.
                SendAckAndSetRouteTableCommand(CurrentDataNetDeviceInfo);

                // Without a known device there is nowhere to store the record, so the payload is
                // ignored.
                if (CurrentDataNetDeviceInfo != null)
                {
                    // Check what sensor type and index that is received from the logger;
                    byte SensorType = (byte)((DataMessage[ByteIndex] & 0x70) / 16); // Bit 4-6

                    WriteToLog(CurrentDataNetDeviceInfo.GetLogInfoStampStr()
                        + " *** ZigBeeDataLoggerSensorStatus Received SensorIndex = "
                        + SensorType.ToString("f") + "\n");

                    // Bits 4-6 can encode 0 to 7, but only 0 to 3 are accepted; records for 4 to 7
                    // are dropped after logging.
                    if (SensorType < 0 || SensorType > 3)
                    {
                        return;
                    }
                    SensorType += 2; // == SensorIndexEnum

                    // After the +2 shift, wire index 0 to 3 selects entries 2 to 5 of
                    // SensorInfoList.
                    SensorInformation CurrentSensorInformation =
                        CurrentDataNetDeviceInfo.SensorInfoList[SensorType];

                    // The low nibble is offset by 3 to form the SensorTypeEnum value, so for
                    // example a nibble of 1 yields enum value 4.
                    CurrentSensorInformation.SensorType
                        = (SensorTypeEnum)(byte)((DataMessage[ByteIndex]
                        & 0x0F) + 0x03); // Bit 0-3

                    // Bit 7 of the status byte marks the sensor active. DNL804 devices are forced
                    // active regardless of the bit.
                    CurrentSensorInformation.ActiveSensor = (DataMessage[ByteIndex] & 0x80) != 0;
                    if (CurrentDataNetDeviceInfo.DeviceType
                        == DeviceTypeEnum.DNL804)
                    {
                        CurrentSensorInformation.ActiveSensor = true;
                    }

                    ByteIndex++;
                    // The name is rebuilt from scratch. Zero bytes are skipped rather than ending
                    // the string, and the loop always consumes the full SENSOR_NAME_SIZE so the
                    // offset stays fixed.
                    CurrentSensorInformation.SensorName = "";
                    byte i;
                    for (i = 0; i < SensorInformation.SENSOR_NAME_SIZE; i++)
                    {
                        if (DataMessage[ByteIndex] != 0x00)
                        {
                            CurrentSensorInformation.SensorName
                                = CurrentSensorInformation.SensorName
                                + Convert.ToChar(DataMessage[ByteIndex]);
                        }
                        ByteIndex++;
                    }

                    // The unit is parsed in the same way over SENSOR_UNIT_SIZE bytes, with zero
                    // bytes skipped and the field width always consumed.
                    CurrentSensorInformation.SensorUnit = "";
                    byte j;
                    for (j = 0; j < SensorInformation.SENSOR_UNIT_SIZE; j++)
                    {
                        if (DataMessage[ByteIndex] != 0x00)
                        {
                            CurrentSensorInformation.SensorUnit
                                = CurrentSensorInformation.SensorUnit
                                + Convert.ToChar(DataMessage[ByteIndex]);
                        }
                        ByteIndex++;
                    }

                    // Start value as a big-endian sign-magnitude integer: the top bit of the first
                    // byte is the sign and the remaining 31 bits the magnitude. For example, 0x80
                    // 0x00 0x01 0x2C gives -300.
                    CurrentSensorInformation.StartValue = (DataMessage[ByteIndex] & 0x7F)
                        * 0x1000000
                        + DataMessage[ByteIndex + 1] * 0x10000
                        + DataMessage[ByteIndex + 2] * 0x100
                        + DataMessage[ByteIndex + 3];

                    if ((DataMessage[ByteIndex]/* Here is the sign of the Start Value represent */
                        & 0x80) != 0)
                    {
                        CurrentSensorInformation.StartValue *= -1;
                    }

                    ByteIndex += 4;

                    // The high nibble of this byte gives the number of decimal places used to
                    // scale the start and step values.
                    CurrentSensorInformation.DefinedSensorDecimalPointLocation
                        = (byte)(DataMessage[ByteIndex] / 16);

                    // Step value magnitude uses only bits 0-2 of the first byte plus three more
                    // bytes (27 bits), with bit 3 as the sign.
                    CurrentSensorInformation.StepValue = (DataMessage[ByteIndex]/*Bit 0-2*/
                        & 0x07) * 0x1000000
                        + DataMessage[ByteIndex + 1] * 0x10000
                        + DataMessage[ByteIndex + 2] * 0x100
                        + DataMessage[ByteIndex + 3];

                    if ((DataMessage[ByteIndex] /* Here is the sign of the Step value represented */
                        & 0x08) != 0)
                    {
                        CurrentSensorInformation.StepValue *= -1;
                    }
                    ByteIndex += 4;

                    // Scales both integers by 10^decimal places. For example, a start of -300 with
                    // 2 decimal places becomes -3.0 and a step of 5 becomes 0.05.
                    CurrentSensorInformation.StartValue
                        = (float)(CurrentSensorInformation.StartValue
                        / Math.Pow(10, CurrentSensorInformation.DefinedSensorDecimalPointLocation));
                    CurrentSensorInformation.StepValue
                        = (float)(CurrentSensorInformation.StepValue
                        / Math.Pow(10, CurrentSensorInformation.DefinedSensorDecimalPointLocation));
                    // Bit 7 of the next byte marks a user-defined sensor. The post-increment
                    // consumes the whole byte.
                    CurrentSensorInformation.UserDefinedSensor
                        = (DataMessage[ByteIndex++] & 0x80) != 0;

                    // Two 16-bit values read by the shared helper, which also advances ByteIndex.
                    CurrentSensorInformation.DefinedFirstValue
                        = GetNextUShortValue(DataMessage, ref ByteIndex);

                    CurrentSensorInformation.DefinedSecondValue
                        = GetNextUShortValue(DataMessage, ref ByteIndex);

                    // Alarm enable byte, in which bits 0 to 3 switch on the high alarm, high
                    // warning, low warning and low alarm checks respectively.
                    byte AlarmConfiguration = DataMessage[ByteIndex++];
                    // Bit 0-3
                    CurrentSensorInformation.ActiveHighAlarm = (AlarmConfiguration & 0x01) != 0;
                    CurrentSensorInformation.ActiveHighWarning = (AlarmConfiguration & 0x02) != 0;
                    CurrentSensorInformation.ActiveLowWarning = (AlarmConfiguration & 0x04) != 0;
                    CurrentSensorInformation.ActiveLowAlarm = (AlarmConfiguration & 0x08) != 0;
                    // Builds a readable list of the enabled alarms for the log only. It does not
                    // affect any stored state.
                    string AlarmConfig = "";
                    if (CurrentSensorInformation.ActiveHighAlarm)
                    {
                        AlarmConfig += " ActiveHighAlarm ";
                    }
                    if (CurrentSensorInformation.ActiveHighWarning)
                    {
                        AlarmConfig += " ActiveHighWarning ";
                    }
                    if (CurrentSensorInformation.ActiveLowWarning)
                    {
                        AlarmConfig += " ActiveLowWarning ";
                    }
                    if (CurrentSensorInformation.ActiveLowAlarm)
                    {
                        AlarmConfig += " ActiveLowAlarm ";
                    }

                    WriteToLog("**STATUS** AlarmConfiguration"
                        + AlarmConfiguration.ToString("X2") + " --- "
                        + AlarmConfig + "\n");

                    // The raw thresholds arrive in the order high alarm, high warning, low alarm,
                    // low warning, which differs from the bit order of the enable byte. They are
                    // kept raw until the sensor definition below is complete.
                    ushort HighAlarmValue = GetNextUShortValue(DataMessage, ref ByteIndex);
                    ushort HighWarningValue = GetNextUShortValue(DataMessage, ref ByteIndex);
                    ushort LowAlarmValue = GetNextUShortValue(DataMessage, ref ByteIndex);
                    ushort LowWarningValue = GetNextUShortValue(DataMessage, ref ByteIndex);

                    // Start and step are read again as 4-byte floats in BitConverter's platform
                    // byte order, and these values are the ones stored on the sensor.
                    CurrentSensorInformation.StartValue = BitConverter.ToSingle(DataMessage, ByteIndex);
                    ByteIndex += 4;
                    CurrentSensorInformation.StepValue = BitConverter.ToSingle(DataMessage, ByteIndex);
                    ByteIndex += 4;

                    // Define Sensor
                    SettingsFile.BaseSettings.DefinedSensorList.AddDefinedSensor(CurrentSensorInformation);

                    // Set Min- Max Values
                    if (!CurrentSensorInformation.UpdateSensorMinMax())
                    {
                        // A min/max failure is only logged. Parsing continues and the thresholds
                        // are still converted.
                        WriteToLog("ERROR - ZigBeeSensorStatusFunc (UpdateSensorMinMax)\n"
                            + "CurrentSensorInfo.SensorType = "
                            + CurrentSensorInformation.SensorType + "\n");
                    }

                    // Thresholds are converted only after type, start, step and the defined values
                    // above have been set on the sensor.
                    CurrentSensorInformation.HighAlarmValue
                        = CurrentSensorInformation.GetSensorValueFromDigitalValue
                        (HighAlarmValue, true);
                    CurrentSensorInformation.HighWarningValue
                        = CurrentSensorInformation.GetSensorValueFromDigitalValue
                        (HighWarningValue, true);
                    CurrentSensorInformation.LowAlarmValue
                        = CurrentSensorInformation.GetSensorValueFromDigitalValue
                        (LowAlarmValue, true);
                    CurrentSensorInformation.LowWarningValue
                        = CurrentSensorInformation.GetSensorValueFromDigitalValue
                        (LowWarningValue, true);

                    // Each threshold is logged both as its converted value and as its raw 4-digit
                    // hex word, so the two can be compared.
                    WriteToLog("**STATUS** HighAlarmValue"
                        + CurrentSensorInformation.HighAlarmValue
                        + " --- "
                        + HighAlarmValue.ToString("X4") + "\n");
                    WriteToLog("**STATUS** HighWarningValue"
                        + CurrentSensorInformation.HighWarningValue
                        + " --- "
                        + HighWarningValue.ToString("X4") + "\n");
                    WriteToLog("**STATUS** LowAlarmValue"
                        + CurrentSensorInformation.LowAlarmValue
                        + " --- "
                        + LowAlarmValue.ToString("X4") + "\n");
                    WriteToLog("**STATUS** LowWarningValue"
                        + CurrentSensorInformation.LowWarningValue
                        + " --- "
                        + LowWarningValue.ToString("X4") + "\n");

                    // If the device's current queued command is the status request for this same
                    // sensor (SensorType - 2 gives back the 0-3 wire index), the reply is treated
                    // as its answer.
                    if (CurrentDataNetDeviceInfo.CommandQueue != null)
                    {
                        CommandParameters CurrentCommand = CurrentDataNetDeviceInfo.CommandQueue.GetCurrentCommand();
                        if (CurrentCommand != null
                            && (CurrentCommand.CommandOpCode == OpCodeEnum.RequestZigBeeSensorStatus
                            && CurrentCommand.ExternalSensorIndex == SensorType - 2))
                        {
                            AnswerReceived(CurrentDataNetDeviceInfo);
                        }
                    }

                    // Setup snapshots are recorded only before the device has received its status
                    // and only for slots that already exist. The callee receives a copy built from
                    // the current sensor information.
                    if (!CurrentDataNetDeviceInfo.ReceivedStatus && CurrentDataNetDeviceInfo.SensorsSetupInfoList[SensorType] != null)
                    {
                        CurrentDataNetDeviceInfo.SensorsSetupInfoList[SensorType]
                            .AddSensorSetupInfoIfSetupWasChanged(
                            new DataNetSensorSetupInformation(CurrentSensorInformation));
                    }
                }
            }
            catch (Exception exp)
            {
                // Exceptions are passed on to the caller rather than logged here, unlike
                // UpdateAlarmStatus.
                throw exp;
            }
        }

    }
}
