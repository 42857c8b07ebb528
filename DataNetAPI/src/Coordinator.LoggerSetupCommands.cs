/*
 * Builds command requests for DataNet devices and turns logger and sensor setup data into byte
 * frames written to the serial port. The public Create*Command methods only fill a
 * CommandParameters object with an opcode, the target device and any extra fields; they send
 * nothing. The private Send*SetupCommand methods start from the list returned by
 * CreateEndDeviceBasicCommandByteList and append the setup fields in a fixed order, writing 16-bit
 * values high byte first; the logger frames also get a packed timestamp from DateTime2Hex. Each
 * send method calls AddLengthAndCRC last and then writes the frame through SerialPortM. The frame
 * layout depends on the device type and on SettingsFile.DataNetAPISettings.ProtocolVersion. Every
 * method here carries attributes that hide it from designer property grids and from IntelliSense.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.Security.AccessControl;
using IxtaVex.Devices;
using IxtaVex.Sensors;


namespace DataNetAPI
{
    public partial class Coordinator
    {
        //************************************************************************
        //
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public CommandParameters CreateDebugCommand(DataNetDevice DataNetDeviceInfo, byte DebugOpCodeByte, string DebugCommandParametersString)
        {
            // The debug opcode byte and parameter string travel unchanged in the parameters
            // object; how they are encoded is left to whatever sends this command.
            return new CommandParameters()
            {
                CommandOpCode = OpCodeEnum.SendErrorDebugMessageFF,
                DataNetDeviceInfo = DataNetDeviceInfo,
                DebugOpCodeByte = DebugOpCodeByte,
                DebugCommandParametersString = DebugCommandParametersString,
            };
        }
        //************************************************************************
        //
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public CommandParameters CreateMiniDataNetStartSignalTestCommand(DataNetDevice DataNetDeviceInfo)
        {
            // Only the opcode and the target device are set, so every other CommandParameters
            // field keeps its default value.
            return new CommandParameters()
            {
                CommandOpCode = OpCodeEnum.MiniDataNetStartSignalTest,
                DataNetDeviceInfo = DataNetDeviceInfo,
            };
        }
        //************************************************************************
        //

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public CommandParameters CreateRepeaterTransmissionLevelTestCommand(DataNetDevice DataNetDeviceInfo, byte RepeaterTransmissionLevelTestMode)
        {
            // The test mode byte is passed through as given and is not range-checked here.
            return new CommandParameters()
            {
                CommandOpCode = OpCodeEnum.RequestRepeaterTransmissionLevelTest,
                DataNetDeviceInfo = DataNetDeviceInfo,
                RepeaterTransmissionLevelTestMode = RepeaterTransmissionLevelTestMode,
            };
        }
        //************************************************************************
        //
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public CommandParameters CreateLeaveNetworkAndTurnOffCommand(DataNetDevice DataNetDeviceInfo)
        {
            // This action has no opcode of its own. It uses the shared ExtraDeveloppingActions
            // opcode, and GeneralUsedByte set to 0xAA selects the action, so changing that byte
            // changes what the device is asked to do.
            return new CommandParameters()
            {
                CommandOpCode = OpCodeEnum.ExtraDeveloppingActions,
                DataNetDeviceInfo = DataNetDeviceInfo,
                GeneralUsedByte = 0xAA,
            };
        }
        //************************************************************************
        //
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public CommandParameters CreateAskChildrenForDeviceFoundCommand(DataNetDevice DataNetDeviceInfo)
        {
            
            // Like the other factory methods, this only builds the request; the caller must send
            // it and handle whatever reply comes back.
            return new CommandParameters()
            {
                CommandOpCode = OpCodeEnum.AskChildrenForDeviceFound,
                DataNetDeviceInfo = DataNetDeviceInfo,
            };
        }
        //
        //************************************************************************
        //
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public CommandParameters CreateAskRepeaterForChildrenTableCommand(DataNetDevice DataNetDeviceInfo)
        {
            // The command names the repeater itself as DataNetDeviceInfo, because the children
            // table is requested from that device.
            return new CommandParameters()
            {
                CommandOpCode = OpCodeEnum.AskRepeaterForChildrenTable,
                DataNetDeviceInfo = DataNetDeviceInfo,
            };
        }
        //************************************************************************
        //
        //************************************************************************
        //
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public CommandParameters CreateEnableDisableLoggerRouterModeCommand(DataNetDevice DataNetDeviceInfo, bool RunAfterReset)
        {
            // Enable is the opposite of the device's current LoggerRouterMode, so each command
            // built here toggles the mode. For example, a device with LoggerRouterMode true yields
            // Enable false. DataNetDeviceInfo is dereferenced here, so a null device throws before
            // any object is built.
            return new CommandParameters()
            {
                CommandOpCode = OpCodeEnum.EnableDisableLoggerRouterMode,
                DataNetDeviceInfo = DataNetDeviceInfo,
                Enable = !DataNetDeviceInfo.LoggerRouterMode,
                RunAfterReset = RunAfterReset,
            };
        }
        //************************************************************************
        //
        //************************************************************************
        //
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public CommandParameters CreateDeviceUnitTypeCommand(DataNetDevice DataNetDeviceInfo, byte WantedDeviceType)
        {
            // The requested type is a raw byte and is stored without being checked against
            // DeviceTypeEnum.
            return new CommandParameters()
            {
                CommandOpCode = OpCodeEnum.ChangeDeviceType,
                DataNetDeviceInfo = DataNetDeviceInfo,
                WantedDeviceType = WantedDeviceType,

            };
        }
        //************************************************************************
        //
        //************************************************************************
        //
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public CommandParameters CreateExternalAlarmStatusCommand(bool ExternalAlarmStatus)
        {
            // This command always targets the device connected over USB, not a caller-chosen one.
            // With no such device the method returns null, and callers must check for that before
            // sending.
            if(USBConnectedDeviceInfo == null)
                return null;
            // Only the alarm flag is taken from the caller; the target device comes from
            // USBConnectedDeviceInfo.
            return new CommandParameters()
            {
                CommandOpCode = OpCodeEnum.ExternalAlarmStatus,
                DataNetDeviceInfo = USBConnectedDeviceInfo,
                ExternalAlarmStatus = ExternalAlarmStatus,

            };
        }
        //************************************************************************
        //
        //========================================================================
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void DateTime2Hex(List<byte> CommandByteList, DateTime DT)
        {
            // The timestamp is packed into 32 bits as 6 bits of year offset, 4 bits of month, 5 of
            // day, 5 of hour, 6 of minute and 6 of second. This first byte holds the year minus
            // 2000, shifted left by two, plus the top two bits of the month. With year offset 24
            // and month 5 it is 24*4 + 1 = 97. The layout holds only while the offset stays within
            // 0 to 63.
            CommandByteList.Add((byte)((DT.Year - 2000) * 4 + DT.Month / 4));
            // This byte holds the low two month bits, the day shifted left by one, and the top bit
            // of the hour. With month 5, day 17 and hour 13 it is 64 + 34 + 0 = 98.
            CommandByteList.Add((byte)(DT.Month % 4 * 64 + DT.Day * 2 + DT.Hour / 16));
            // This byte holds the low four hour bits and the top four minute bits. With hour 13
            // and minute 45 it is 208 + 11 = 219.
            CommandByteList.Add((byte)(DT.Hour % 16 * 16 + DT.Minute / 4));
            // This byte holds the low two minute bits and the full 6-bit second. With minute 45
            // and second 30 it is 64 + 30 = 94.
            CommandByteList.Add((byte)(DT.Minute % 4 * 64 + DT.Second));
        }
        //========================================================================
        //
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        private void AddLengthAndCRC(List<byte> ByteList)
        {
            // A list with fewer than two bytes is left as it is, with no length byte and no
            // checksum added.
            if (ByteList.Count < 2)
                return;

            // The length byte equals the final frame size: the N body bytes, plus this byte, plus
            // the checksum. A 2-byte body therefore gets a length byte of 4.
            ByteList.Insert(0, (byte)(ByteList.Count + 2));

            // The sum covers the length byte just inserted as well as the body.
            int TempInt = 0;
            for (UInt16 i = 0; i < ByteList.Count; i++)
            {
                TempInt += ByteList[i];
            }

            // The checksum is the low 8 bits of the byte sum. For a body of 0x10 and 0x20, the sum
            // with length 4 is 0x34, and the finished frame is 04 10 20 34.
            ByteList.Add((byte)(TempInt));
        }
        //========================================================================
        #region Logger configuration commands -------------------------------
        //************************************************************************
        //
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void SendDataLoggerRunAsSetupCommand(CommandParameters CommandP)
        {
            // Any exception from building or writing the frame is passed on to the caller.
            try
            {
                // This frame is built from the setup values stored on the device object, not from
                // the CommandParameters fields; SetupSignature is the only parameter field it
                // uses.
                List<byte> CommandByteList = CreateEndDeviceBasicCommandByteList(CommandP);
                // A null basic list means no frame can be built, and the method returns without
                // sending or logging anything.
                if (CommandByteList == null)
                    return;

                // The first byte of the basic list is overwritten with a code chosen by device
                // type. Types not listed keep the byte that CreateEndDeviceBasicCommandByteList
                // put there.
                switch (CommandP.DataNetDeviceInfo.DeviceType)
                {
                    case DeviceTypeEnum.DNL910:
                        CommandByteList[0] = 0x41;
                        break;
                    case DeviceTypeEnum.DNL920:
                        CommandByteList[0] = 0x41;
                        break;
                    case DeviceTypeEnum.DNL910PA:
                        CommandByteList[0] = 0x41;
                        break;
                    case DeviceTypeEnum.DNL920PA:
                        CommandByteList[0] = 0x41;
                        break;
                    case DeviceTypeEnum.DNL810:
                        CommandByteList[0] = 0xC1;
                        break;
                    case DeviceTypeEnum.DNL808:
                        CommandByteList[0] = 0xB2;
                        break;
                    case DeviceTypeEnum.DNL804:
                        CommandByteList[0] = 0xB3;
                        break;
                    case DeviceTypeEnum.USB910:
                        CommandByteList[0] = 0x41;
                        break;
                    case DeviceTypeEnum.USB920:
                        CommandByteList[0] = 0x41;
                        break;
                    default:
                        break;
                }

                // The timestamp is taken at the moment of sending and placed right after the basic
                // header bytes.
                DateTime2Hex(CommandByteList, DateTime.Now);
                
                UInt16 TempUInt16;

                //-------------------------------------
                byte LoggerStatus = (byte)(CommandP.DataNetDeviceInfo.LoggerMode | 0x01);
                // Bit 0 was forced on above. Bits 4, 2 and 3 are then cleared. For example, a
                // LoggerMode of 0x1E becomes 0x1F, then 0x0F, 0x0B and finally 0x03.
                LoggerStatus &= 0xEF;
                LoggerStatus &= 0xFB;
                LoggerStatus &= 0xF7;

                // From here each 16-bit value is written high byte first, so a TimeBetweenSamples
                // of 300 goes out as 1 then 44.
                CommandByteList.Add(LoggerStatus);

                //==========>
                CommandByteList.Add((byte)(CommandP.DataNetDeviceInfo.TimeBetweenSamples / 256));
                // Only the low 16 bits reach the frame, because each half is cast to a byte.
                CommandByteList.Add((byte)(CommandP.DataNetDeviceInfo.TimeBetweenSamples % 256));
                CommandByteList.Add(CommandP.DataNetDeviceInfo.NumberOfSamplesBetweenTransmissions);
                CommandByteList.Add(CommandP.DataNetDeviceInfo.NumberOfSamplesToAverage);

                // The internal sensor status byte is copied from the device unchanged.
                CommandByteList.Add(CommandP.DataNetDeviceInfo.InternalSensorsStatus);

                // The low nibble carries sensor 0's alarm enables and the high nibble carries
                // sensor 1's. SensorInfoList must therefore hold at least two entries.
                byte TempCommand = 0;
                // The bit order is high alarm, high warning, low warning, low alarm. For example,
                // sensor 0 with high and low alarm gives 0x09, and adding sensor 1's high warning
                // makes 0x29.
                if (CommandP.DataNetDeviceInfo.SensorInfoList[0].ActiveHighAlarm)
                    TempCommand += 0x01;
                if (CommandP.DataNetDeviceInfo.SensorInfoList[0].ActiveHighWarning)
                    TempCommand += 0x02;
                if (CommandP.DataNetDeviceInfo.SensorInfoList[0].ActiveLowWarning)
                    TempCommand += 0x04;
                if (CommandP.DataNetDeviceInfo.SensorInfoList[0].ActiveLowAlarm)
                    TempCommand += 0x08;

                if (CommandP.DataNetDeviceInfo.SensorInfoList[1].ActiveHighAlarm)
                    TempCommand += 0x10;
                if (CommandP.DataNetDeviceInfo.SensorInfoList[1].ActiveHighWarning)
                    TempCommand += 0x20;
                if (CommandP.DataNetDeviceInfo.SensorInfoList[1].ActiveLowWarning)
                    TempCommand += 0x40;
                if (CommandP.DataNetDeviceInfo.SensorInfoList[1].ActiveLowAlarm)
                    TempCommand += 0x80;

                // The alarm delay follows the enable mask as a big-endian 16-bit value.
                CommandByteList.Add(TempCommand);
                CommandByteList.Add((byte)(CommandP.DataNetDeviceInfo.AlarmDelay / 256));
                CommandByteList.Add((byte)(CommandP.DataNetDeviceInfo.AlarmDelay % 256));

                // The pre-alarm delay field exists only from protocol version 1.38; older frames
                // go straight on to the alarm duration.
                if (SettingsFile.DataNetAPISettings.ProtocolVersion >= 1.38)
                {
                    CommandByteList.Add((byte)(CommandP.DataNetDeviceInfo.PreAlarmDelay / 256));
                    CommandByteList.Add((byte)(CommandP.DataNetDeviceInfo.PreAlarmDelay % 256));
                }

                CommandByteList.Add((byte)(CommandP.DataNetDeviceInfo.AlarmDuration / 256));
                CommandByteList.Add((byte)(CommandP.DataNetDeviceInfo.AlarmDuration % 256));

                // The thresholds are converted to raw 16-bit values by each sensor's own
                // GetDigitalValueFromSensorValue. They are sent in the order high alarm, high
                // warning, low alarm, low warning, which differs from the bit order of the enable
                // mask.
                TempUInt16 = CommandP.DataNetDeviceInfo.SensorInfoList[0].GetDigitalValueFromSensorValue((double)CommandP.DataNetDeviceInfo.SensorInfoList[0].HighAlarmValue, true, false);
                CommandByteList.Add((byte)(TempUInt16 / 256));
                CommandByteList.Add((byte)(TempUInt16 % 256));

                TempUInt16 = CommandP.DataNetDeviceInfo.SensorInfoList[0].GetDigitalValueFromSensorValue((double)CommandP.DataNetDeviceInfo.SensorInfoList[0].HighWarningValue, true, false);
                CommandByteList.Add((byte)(TempUInt16 / 256));
                CommandByteList.Add((byte)(TempUInt16 % 256));

                TempUInt16 = CommandP.DataNetDeviceInfo.SensorInfoList[0].GetDigitalValueFromSensorValue((double)CommandP.DataNetDeviceInfo.SensorInfoList[0].LowAlarmValue, true, false);
                CommandByteList.Add((byte)(TempUInt16 / 256));
                CommandByteList.Add((byte)(TempUInt16 % 256));

                TempUInt16 = CommandP.DataNetDeviceInfo.SensorInfoList[0].GetDigitalValueFromSensorValue((double)CommandP.DataNetDeviceInfo.SensorInfoList[0].LowWarningValue, true, false);
                CommandByteList.Add((byte)(TempUInt16 / 256));
                CommandByteList.Add((byte)(TempUInt16 % 256));

                // Sensor 1's four thresholds follow in the same order and encoding as sensor 0's.
                TempUInt16 = CommandP.DataNetDeviceInfo.SensorInfoList[1].GetDigitalValueFromSensorValue((double)CommandP.DataNetDeviceInfo.SensorInfoList[1].HighAlarmValue, true, false);
                CommandByteList.Add((byte)(TempUInt16 / 256));
                CommandByteList.Add((byte)(TempUInt16 % 256));

                TempUInt16 = CommandP.DataNetDeviceInfo.SensorInfoList[1].GetDigitalValueFromSensorValue((double)CommandP.DataNetDeviceInfo.SensorInfoList[1].HighWarningValue, true, false);
                CommandByteList.Add((byte)(TempUInt16 / 256));
                CommandByteList.Add((byte)(TempUInt16 % 256));

                TempUInt16 = CommandP.DataNetDeviceInfo.SensorInfoList[1].GetDigitalValueFromSensorValue((double)CommandP.DataNetDeviceInfo.SensorInfoList[1].LowAlarmValue, true, false);
                CommandByteList.Add((byte)(TempUInt16 / 256));
                CommandByteList.Add((byte)(TempUInt16 % 256));

                TempUInt16 = CommandP.DataNetDeviceInfo.SensorInfoList[1].GetDigitalValueFromSensorValue((double)CommandP.DataNetDeviceInfo.SensorInfoList[1].LowWarningValue, true, false);
                CommandByteList.Add((byte)(TempUInt16 / 256));
                CommandByteList.Add((byte)(TempUInt16 % 256));

                // The counter i is shared between the comment loop and the padding loop. Padding
                // therefore starts where the comment ended.
                short i = 0;

                // The comment is read through a cast to GenericDevice, so the device object must
                // be one.
                if (((GenericDevice)CommandP.DataNetDeviceInfo).Comment != null)
                {
                    for (; i < ((GenericDevice)CommandP.DataNetDeviceInfo).Comment.Length; i++)
                    {
                        // A character above 255 does not fit in one byte and is sent as 0x14;
                        // every other character is sent as its character code.
                        CommandByteList.Add(((GenericDevice)CommandP.DataNetDeviceInfo).Comment[i] > 255 ? (byte)0x14 : Convert.ToByte(((GenericDevice)CommandP.DataNetDeviceInfo).Comment[i]));
                    }
                }

                // The comment area is padded with spaces to 22 characters from protocol 1.38 and
                // to 25 before that. A comment at or above that length gets no padding, and all of
                // its characters are sent.
                if (SettingsFile.DataNetAPISettings.ProtocolVersion >= 1.38)
                {
                    for (; i < 22; i++)
                    {
                        CommandByteList.Add(0x20);
                    }
                }
                else
                {
                    for (; i < 25; i++)
                    {
                        CommandByteList.Add(0x20);
                    }
                }

                // The second mode byte and the setup signature close the body, just before the
                // length and checksum are added.
                CommandByteList.Add(CommandP.DataNetDeviceInfo.LoggerMode2);
                CommandByteList.Add(CommandP.SetupSignature);

                // Framing must come after every field is appended, because the length byte and
                // checksum cover the whole body.
                AddLengthAndCRC(CommandByteList);
                WriteToLog("SendDataLoggerRunAsSetupCommand\n");
                // The finished frame goes to the serial port only after the log line is written.
                this.SerialPortM.WriteData(CommandByteList);
            }
            //-------------------------------------
            catch (Exception Error)
            {
                // The exception is rethrown as it is, so callers see the same error object.
                throw Error;
            }

        }
        //************************************************************************
        //
        //************************************************************************
        //
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        private void SendDataLoggerSetupCommand(CommandParameters CommandP)
        {
            try
            {
                // Unlike the run-as-setup frame, this frame takes its values from the
                // CommandParameters fields.
                List<byte> CommandByteList = CreateEndDeviceBasicCommandByteList(CommandP);
                // With no basic list, the method returns silently and nothing is sent.
                if (CommandByteList == null)
                    return;

                //******** NEW PROTOCOL VERSION 1.6 change because of add DNL808 *********
                UInt16 TempUInt16;

                // Temperature alarms come from sensor index 2 on a DNL808 and from index 0
                // otherwise, so a DNL808 needs at least three sensor entries.
                int TempSensorIndex;
                if (CommandP.DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL808)
                {
                    TempSensorIndex = 2;
                }
                else
                {
                    TempSensorIndex = 0;
                }
                //******** END NEW PROTOCOL VERSION 1.6 change because of add DNL808 *********

                DateTime2Hex(CommandByteList, DateTime.Now);

                // For RunLogger only, the header byte is set by device type and the alarm settings
                // are copied from the device's sensors into CommandP. The caller's values are
                // overwritten, and they stay changed after the call.
                if (CommandP.CommandOpCode == OpCodeEnum.RunLogger)
                {
                    // Device types not listed keep the first byte set by
                    // CreateEndDeviceBasicCommandByteList.
                    switch (CommandP.DataNetDeviceInfo.DeviceType)
                    {
                        case DeviceTypeEnum.DNL910:
                            CommandByteList[0] = 0x41;
                            break;
                        case DeviceTypeEnum.DNL920:
                            CommandByteList[0] = 0x41;
                            break;
                        case DeviceTypeEnum.DNL910PA:
                            CommandByteList[0] = 0x41;
                            break;
                        case DeviceTypeEnum.DNL920PA:
                            CommandByteList[0] = 0x41;
                            break;
                        case DeviceTypeEnum.DNL810:
                            CommandByteList[0] = 0xC1;
                            break;

                        //******** NEW PROTOCOL VERSION 1.6 change because of add DNL808 *********
                        case DeviceTypeEnum.DNL808:
                            CommandByteList[0] = 0xB2;
                            break;
                        //******** END NEW PROTOCOL VERSION 1.6 change because of add DNL808 *********
                        case DeviceTypeEnum.USB910:
                            CommandByteList[0] = 0x41;
                            break;
                        case DeviceTypeEnum.USB920:
                            CommandByteList[0] = 0x41;
                            break;
                        default:
                            break;
                    }

                    // Temperature enables are read from the sensor picked by TempSensorIndex.
                    CommandP.InternalTemperatureActiveHighAlarm = CommandP.DataNetDeviceInfo.SensorInfoList
                    [TempSensorIndex].ActiveHighAlarm;
                    CommandP.InternalTemperatureActiveHighWarning = CommandP.DataNetDeviceInfo.SensorInfoList
                        [TempSensorIndex].ActiveHighWarning;
                    CommandP.InternalTemperatureActiveLowWarning = CommandP.DataNetDeviceInfo.SensorInfoList
                        [TempSensorIndex].ActiveLowWarning;
                    CommandP.InternalTemperatureActiveLowAlarm = CommandP.DataNetDeviceInfo.SensorInfoList
                        [TempSensorIndex].ActiveLowAlarm;

                    // Humidity is always taken from sensor index 1.
                    CommandP.InternalHumidityActiveHighAlarm = CommandP.DataNetDeviceInfo.SensorInfoList[1].ActiveHighAlarm;
                    CommandP.InternalHumidityActiveHighWarning = CommandP.DataNetDeviceInfo.SensorInfoList[1].ActiveHighWarning;
                    CommandP.InternalHumidityActiveLowWarning = CommandP.DataNetDeviceInfo.SensorInfoList[1].ActiveLowWarning;
                    CommandP.InternalHumidityActiveLowAlarm = CommandP.DataNetDeviceInfo.SensorInfoList[1].ActiveLowAlarm;

                    // The thresholds are copied as engineering values; they are converted to raw
                    // values later, when they are written.
                    CommandP.InternalTemperatureHighAlarmValue = CommandP.DataNetDeviceInfo.SensorInfoList
                        [TempSensorIndex].HighAlarmValue;
                    CommandP.InternalTemperatureHighWarningValue = CommandP.DataNetDeviceInfo.SensorInfoList
                        [TempSensorIndex].HighWarningValue;
                    CommandP.InternalTemperatureLowWarningValue = CommandP.DataNetDeviceInfo.SensorInfoList
                        [TempSensorIndex].LowWarningValue;
                    CommandP.InternalTemperatureLowAlarmValue = CommandP.DataNetDeviceInfo.SensorInfoList
                        [TempSensorIndex].LowAlarmValue;

                    // These humidity values are copied even for a DNL808, but for that type they
                    // are not sent.
                    CommandP.InternalHumidityHighAlarmValue = CommandP.DataNetDeviceInfo.SensorInfoList[1].HighAlarmValue;
                    CommandP.InternalHumidityHighWarningValue = CommandP.DataNetDeviceInfo.SensorInfoList[1].HighWarningValue;
                    CommandP.InternalHumidityLowWarningValue = CommandP.DataNetDeviceInfo.SensorInfoList[1].LowWarningValue;
                    CommandP.InternalHumidityLowAlarmValue = CommandP.DataNetDeviceInfo.SensorInfoList[1].LowAlarmValue;
                }

                // DataLoggerMode is sent as given, with none of the bit forcing that the
                // run-as-setup frame applies.
                CommandByteList.Add(CommandP.DataLoggerMode);

                //==========>
                CommandByteList.Add((byte)(CommandP.TimeBetweenSamples / 256));
                CommandByteList.Add((byte)(CommandP.TimeBetweenSamples % 256));
                // The sample counts are single bytes copied as given.
                CommandByteList.Add(CommandP.NumberOfSamplesBetweenTransmissions);
                CommandByteList.Add(CommandP.NumberOfSamplesToAverage);

                // The temperature and humidity state values are added together into one status
                // byte.
                CommandByteList.Add((byte)((byte)CommandP.InternalTemperatureState +
                    (byte)CommandP.InternalHumidityState));

                // The low nibble carries the temperature enables in the order high alarm, high
                // warning, low warning, low alarm.
                byte TempCommand = 0;
                if (CommandP.InternalTemperatureActiveHighAlarm)
                    TempCommand += 0x01;
                if (CommandP.InternalTemperatureActiveHighWarning)
                    TempCommand += 0x02;
                if (CommandP.InternalTemperatureActiveLowWarning)
                    TempCommand += 0x04;
                if (CommandP.InternalTemperatureActiveLowAlarm)
                    TempCommand += 0x08;

                //******** NEW PROTOCOL VERSION 1.6 change because of add DNL808 *********
                if (CommandP.DataNetDeviceInfo.DeviceType != DeviceTypeEnum.DNL808)
                {
                    // On a DNL808 the humidity enables are left out, so the high nibble stays
                    // zero.
                    if (CommandP.InternalHumidityActiveHighAlarm)
                        TempCommand += 0x10;
                    if (CommandP.InternalHumidityActiveHighWarning)
                        TempCommand += 0x20;
                    if (CommandP.InternalHumidityActiveLowWarning)
                        TempCommand += 0x40;
                    if (CommandP.InternalHumidityActiveLowAlarm)
                        TempCommand += 0x80;
                }
                //******** END NEW PROTOCOL VERSION 1.6 change because of add DNL808 *********

                CommandByteList.Add(TempCommand);
                // The alarm delay, optional pre-alarm delay and alarm duration are each sent high
                // byte first.
                CommandByteList.Add((byte)(CommandP.AlarmDelay / 256));
                CommandByteList.Add((byte)(CommandP.AlarmDelay % 256));

                // The same 1.38 protocol check as in the run-as-setup frame decides whether the
                // pre-alarm delay is included.
                if (SettingsFile.DataNetAPISettings.ProtocolVersion >= 1.38)
                {
                    CommandByteList.Add((byte)(CommandP.PreAlarmDelay / 256));
                    CommandByteList.Add((byte)(CommandP.PreAlarmDelay % 256));
                }

                // The alarm duration is written in every protocol version.
                CommandByteList.Add((byte)(CommandP.AlarmDuration / 256));
                CommandByteList.Add((byte)(CommandP.AlarmDuration % 256));

                //**** MODIF VERSION 1.6 - USE TempSensorIndex BECAUSE DNL808 is SENDING HUMIDITY NOW
                TempUInt16 = CommandP.DataNetDeviceInfo.SensorInfoList[TempSensorIndex].
                    GetDigitalValueFromSensorValue((double)CommandP.InternalTemperatureHighAlarmValue, true, false);
                // Each threshold is converted by the sensor chosen for temperature, so a DNL808
                // uses the scaling of sensor 2.
                CommandByteList.Add((byte)(TempUInt16 / 256));
                CommandByteList.Add((byte)(TempUInt16 % 256));

                TempUInt16 = CommandP.DataNetDeviceInfo.SensorInfoList[TempSensorIndex].
                    GetDigitalValueFromSensorValue((double)CommandP.InternalTemperatureHighWarningValue, true, false);
                CommandByteList.Add((byte)(TempUInt16 / 256));
                CommandByteList.Add((byte)(TempUInt16 % 256));

                // The low alarm goes before the low warning here, the reverse of their order in
                // the enable mask.
                TempUInt16 = CommandP.DataNetDeviceInfo.SensorInfoList[TempSensorIndex].GetDigitalValueFromSensorValue((double)CommandP.InternalTemperatureLowAlarmValue, true, false);
                CommandByteList.Add((byte)(TempUInt16 / 256));
                CommandByteList.Add((byte)(TempUInt16 % 256));

                TempUInt16 = CommandP.DataNetDeviceInfo.SensorInfoList[TempSensorIndex].GetDigitalValueFromSensorValue((double)CommandP.InternalTemperatureLowWarningValue, true, false);
                CommandByteList.Add((byte)(TempUInt16 / 256));
                CommandByteList.Add((byte)(TempUInt16 % 256));
                //**** END MODIF VERSION 1.6 - USE TempSensorIndex BECAUSE DNL808 is SENDING HUMIDITY NOW

                //******** NEW PROTOCOL VERSION 1.6 change because of add DNL808 *********
                if (CommandP.DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL808)
                {
                    // A DNL808 sends eight zero bytes in place of the humidity thresholds, which
                    // keeps later fields at the same offsets.
                    CommandByteList.Add(0x00);
                    CommandByteList.Add(0x00);
                    CommandByteList.Add(0x00);
                    CommandByteList.Add(0x00);

                    CommandByteList.Add(0x00);
                    CommandByteList.Add(0x00);
                    CommandByteList.Add(0x00);
                    CommandByteList.Add(0x00);
                }
                else
                {
                    // Humidity thresholds use sensor 1's conversion and follow the same alarm and
                    // warning order as temperature.
                    TempUInt16 = CommandP.DataNetDeviceInfo.SensorInfoList[1].GetDigitalValueFromSensorValue((double)CommandP.InternalHumidityHighAlarmValue, true, false);
                    CommandByteList.Add((byte)(TempUInt16 / 256));
                    CommandByteList.Add((byte)(TempUInt16 % 256));

                    TempUInt16 = CommandP.DataNetDeviceInfo.SensorInfoList[1].GetDigitalValueFromSensorValue((double)CommandP.InternalHumidityHighWarningValue, true, false);
                    CommandByteList.Add((byte)(TempUInt16 / 256));
                    CommandByteList.Add((byte)(TempUInt16 % 256));

                    TempUInt16 = CommandP.DataNetDeviceInfo.SensorInfoList[1].GetDigitalValueFromSensorValue((double)CommandP.InternalHumidityLowAlarmValue, true, false);
                    CommandByteList.Add((byte)(TempUInt16 / 256));
                    CommandByteList.Add((byte)(TempUInt16 % 256));

                    TempUInt16 = CommandP.DataNetDeviceInfo.SensorInfoList[1].GetDigitalValueFromSensorValue((double)CommandP.InternalHumidityLowWarningValue, true, false);
                    CommandByteList.Add((byte)(TempUInt16 / 256));
                    CommandByteList.Add((byte)(TempUInt16 % 256));
                }

                // The shared counter i lets the padding loop continue from the end of the comment.
                short i = 0;

                if (CommandP.Comment != null)
                {
                    //******** NEW PROTOCOL VERSION 1.6 change because of add DNL808 *********
                    for (; i < CommandP.Comment.Length; i++)
                    {
                        // Characters that do not fit in one byte are replaced by 0x14.
                        if (CommandP.Comment[i]>255)
                        {
                            CommandByteList.Add(0x14);
                        }       
                        else
                        {
                            CommandByteList.Add(Convert.ToByte(CommandP.Comment[i]));
                        }
                    }
                    //******** END NEW PROTOCOL VERSION 1.6 change because of add DNL808 *********
                }
             
                // Padding is 22 spaces from protocol 1.38 and 25 before that. A longer comment is
                // sent whole, without padding.
                if (SettingsFile.DataNetAPISettings.ProtocolVersion >= 1.38)
                {
                    for (; i < 22; i++)
                    {
                        CommandByteList.Add(0x20);
                    }
                }
                else
                {
                    for (; i < 25; i++)
                    {
                        CommandByteList.Add(0x20);
                    }
                }

                // The second mode byte and the signature come last, before framing.
                CommandByteList.Add(CommandP.DataLoggerMode2);
                CommandByteList.Add(CommandP.SetupSignature);

                // Framing is applied after the body is complete, and the frame is then logged and
                // written to the port.
                AddLengthAndCRC(CommandByteList);
                WriteToLog("SendDataLoggerSetupCommand\n");
                this.SerialPortM.WriteData(CommandByteList);
            }
            //-------------------------------------
            catch (Exception Error)
            {
                throw Error;
            }

        }
        //************************************************************************
        //
        //************************************************************************
        //
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        private void SendSensorSetupCommand(CommandParameters CommandP)
        {
            try
            {
                // This frame carries no timestamp; the sensor fields follow the basic header
                // directly.
                List<byte> CommandByteList = CreateEndDeviceBasicCommandByteList(CommandP);

                if (CommandByteList == null)
                    return;

                // The sensor type is logged before any bytes are appended, so it shows in the log
                // even if a later step throws.
                WriteToLog("++++++++++ SendSensorSetupCommand - SensorType = " + CommandP.SensorInfo.SensorType  + "\n");

                Int16 i;
                Int64 TempInt64;
                UInt16 TempUInt16;

                // The low nibble holds the sensor type code minus 3, and the nibble above holds
                // the external sensor index. For example, type 5 at index 2 gives 2 + 32 = 34,
                // which is 0x22.
                byte TempByte = (byte)((byte)CommandP.SensorInfo.SensorType - 3 + CommandP.ExternalSensorIndex * 16);

                // Bit 7 marks the sensor as active, turning 0x22 into 0xA2.
                if (CommandP.SensorInfo.ActiveSensor)
                    TempByte = (byte)(TempByte | 0x80);

                CommandByteList.Add(TempByte);

                // The name is sent as one byte per character, with characters above 255 replaced
                // by 0x14, and then padded with zero bytes up to
                // SensorInformation.SENSOR_NAME_SIZE.
                i = 0;
                if (CommandP.SensorInfo.SensorName != null)
                {
                    for (; i < CommandP.SensorInfo.SensorName.Length; i++)
                    {
                        CommandByteList.Add(CommandP.SensorInfo.SensorName[i] > 255 ? (byte)0x14 : Convert.ToByte(CommandP.SensorInfo.SensorName[i]));
                    }
                }
                // A name already at or above the size limit gets no padding, and all of its
                // characters are sent.
                for (; i < SensorInformation.SENSOR_NAME_SIZE; i++)
                {
                    CommandByteList.Add(Convert.ToByte(0));
                }

                // The counter is reset so the unit is padded on its own, to 5 bytes.
                i = 0;
                if (CommandP.SensorInfo.SensorUnit != null)
                {
                    for (; i < CommandP.SensorInfo.SensorUnit.Length; i++)
                    {
                        CommandByteList.Add(CommandP.SensorInfo.SensorUnit[i] > 255 ? (byte)0x14 : Convert.ToByte(CommandP.SensorInfo.SensorUnit[i]));
                    }
                }
                // The unit is padded with zero bytes, unlike logger comments, which are padded
                // with spaces.
                for (; i < 5; i++)
                {
                    CommandByteList.Add(Convert.ToByte(0));
                }

                // The start value is scaled by 10 to the decimal-point location, its magnitude is
                // rounded by adding 0.5 before truncation, and the result is sent as four bytes,
                // high byte first.
                TempInt64 = (Int64)(Math.Abs(CommandP.SensorInfo.StartValue *
                    Math.Pow(10, CommandP.SensorInfo.DefinedSensorDecimalPointLocation)) + 0.5);
                // The top byte gets the sign in bit 7. For example, a StartValue of -12.5 with
                // decimal location 1 gives 125, sent as 0x80 0x00 0x00 0x7D.
                TempByte = (byte)((TempInt64 / (256 * 256 * 256)) % 256);
                if (CommandP.SensorInfo.StartValue < 0)
                    TempByte += 0x80;
                CommandByteList.Add(TempByte);
                CommandByteList.Add((byte)((TempInt64 / (256 * 256)) % 256));
                CommandByteList.Add((byte)((TempInt64 / (256)) % 256));
                CommandByteList.Add((byte)((TempInt64) % 256));

                // The step value is scaled and rounded the same way as the start value.
                TempInt64 = (Int64)(Math.Abs(CommandP.SensorInfo.StepValue *
                    Math.Pow(10, CommandP.SensorInfo.DefinedSensorDecimalPointLocation)) + 0.5);
                TempByte = (byte)((TempInt64 / (256 * 256 * 256)) % 256);
                // The step value's sign sits in bit 3 of the top byte, not bit 7.
                if (CommandP.SensorInfo.StepValue < 0)
                    TempByte += 0x08;
                // Bits 4 to 7 of the top byte hold the decimal-point location. For example, a step
                // of 0.5 with location 2 gives 50, sent as 0x20 0x00 0x00 0x32.
                TempByte += (byte)(CommandP.SensorInfo.DefinedSensorDecimalPointLocation * 16);
                CommandByteList.Add(TempByte);
                CommandByteList.Add((byte)((TempInt64 / (256 * 256)) % 256));
                CommandByteList.Add((byte)((TempInt64 / (256)) % 256));
                CommandByteList.Add((byte)((TempInt64) % 256));

                // Only bit 7 is used to flag a user-defined sensor.
                if (CommandP.SensorInfo.UserDefinedSensor)
                    TempByte = 0x80;
                else
                    TempByte = 0x00;

                CommandByteList.Add(TempByte);  // Optional; User defined sesor
                // The two defined values follow as 16-bit values, high byte first.
                CommandByteList.Add((byte)(CommandP.SensorInfo.DefinedFirstValue / 256));
                CommandByteList.Add((byte)(CommandP.SensorInfo.DefinedFirstValue % 256));
                CommandByteList.Add((byte)(CommandP.SensorInfo.DefinedSecondValue / 256));
                CommandByteList.Add((byte)(CommandP.SensorInfo.DefinedSecondValue % 256));

                // Only the low nibble is used, in the order high alarm, high warning, low warning,
                // low alarm.
                byte TempCommand = 0;
                if (CommandP.SensorInfo.ActiveHighAlarm)
                    TempCommand += 0x01;
                if (CommandP.SensorInfo.ActiveHighWarning)
                    TempCommand += 0x02;
                if (CommandP.SensorInfo.ActiveLowWarning)
                    TempCommand += 0x04;
                if (CommandP.SensorInfo.ActiveLowAlarm)
                    TempCommand += 0x08;
                CommandByteList.Add(TempCommand);

                // The thresholds are converted by this sensor's GetDigitalValueFromSensorValue and
                // sent in the order high alarm, high warning, low alarm, low warning.
                TempUInt16 = CommandP.SensorInfo.GetDigitalValueFromSensorValue((double)CommandP.SensorInfo.HighAlarmValue, true, false);
                CommandByteList.Add((byte)(TempUInt16 / 256));
                CommandByteList.Add((byte)(TempUInt16 % 256));

                TempUInt16 = CommandP.SensorInfo.GetDigitalValueFromSensorValue((double)CommandP.SensorInfo.HighWarningValue, true, false);
                CommandByteList.Add((byte)(TempUInt16 / 256));
                CommandByteList.Add((byte)(TempUInt16 % 256));

                TempUInt16 = CommandP.SensorInfo.GetDigitalValueFromSensorValue((double)CommandP.SensorInfo.LowAlarmValue, true, false);
                CommandByteList.Add((byte)(TempUInt16 / 256));
                CommandByteList.Add((byte)(TempUInt16 % 256));

                TempUInt16 = CommandP.SensorInfo.GetDigitalValueFromSensorValue((double)CommandP.SensorInfo.LowWarningValue, true, false);
                CommandByteList.Add((byte)(TempUInt16 / 256));
                CommandByteList.Add((byte)(TempUInt16 % 256));

                // The start and step values are sent a second time as their raw BitConverter
                // bytes. These use the machine's byte order and a length set by the property type,
                // unlike the scaled big-endian copies above.
                byte[] NewFloatBytes = BitConverter.GetBytes(CommandP.SensorInfo.StartValue);
                byte[] NewFloatBytes2 = BitConverter.GetBytes(CommandP.SensorInfo.StepValue);

                // The raw bytes go last, so they fall inside the length and checksum added next.
                CommandByteList.AddRange(NewFloatBytes);
                CommandByteList.AddRange(NewFloatBytes2);

                // The frame is framed, then logged with the external sensor index, and only then
                // written to the port.
                AddLengthAndCRC(CommandByteList);
                WriteToLog("++++++++++ SendSensorSetupCommand " + CommandP.ExternalSensorIndex + "\n");
                this.SerialPortM.WriteData(CommandByteList);


            }
            //-------------------------------------
            catch (Exception Error)
            {
                throw Error;
            }

        }
        //************************************************************************
        //
        #endregion
    }
}
