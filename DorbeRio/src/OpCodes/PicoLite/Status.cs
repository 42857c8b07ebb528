/*
 * Decodes the PicoLite status acknowledgement into the setup fields this class inherits, and
 * copies some values onto the attached device object. ParseAck walks one fixed byte layout with a
 * single running index and calls the Populate methods in a set order. Each method reads its bytes
 * from InReport and advances the index by exactly its field width, so reordering or resizing one
 * field shifts every field after it. The outgoing request holds only the status send opcode. When
 * the reply verifies, the filled object is raised through OnStatusArrived.
 */
using System;
using DorbeRio.OpCodes;
using DorbeRio.OpCodes.Generic;
using IxtaVex.Sensors;
using DorbeRio.Devices;
using AuxiliaryLibrary.MathLib;
using SysInfo;
using static DorbeRio.Devices.DeviceTypes;
using AuxiliaryLibrary.Tools;
using System.Transactions;

namespace DorbeRio.OpCodes.PicoLite
{
    [Serializable]
    public class Status : Setup
    {
        public Status(MicroXDevice deviceInfo)
            : base(deviceInfo)
        {
            // The timer end time stays invalid until PopulateTimerStatus finds an active,
            // unexpired timer.
            TimerRunTime = new Time();
            TimerRunTime.Invalidate();
        }

        protected override void InitializeOpCodeSend()
        {
            OpCodeSend = OpCodes.Send.Status;
        }

        protected override void InitializeOpCodeAck()
        {
            OpCodeAck = DorbeRio.OpCodes.PicoLite.OpCodes.Ack.Status;
        }

        public override bool ParseAck(ref Byte[] data)
        {
            int Index;

            // The base parse result is returned unchanged, whether or not the status fields below
            // get decoded.
            bool Result = base.ParseAck(ref data);            

            Index = deviceInfo.StartByte;

            // VerifyAck advances Index past the header. A failed check leaves every field as it
            // was and raises no event.
            if (VerifyAck(ref Index))
            {
                UnitRequiresSetup = false;
                PopulateStatus(ref Index);
                PopulateTime(ref Index);
                PopulateLCDnLEDConfiguration(ref Index);
                PopulateUTC(ref Index);
                PopulateInterval(ref Index);
                PopulateAlarms(ref Index);
                // Three bytes after the alarm values are skipped without being read.
                Index += 3;
                PopulateBatteryLevel(ref Index); 
                PopulateCycleCompleted(ref Index);
                // Must follow PopulateTime, because the timer end is computed from CurrentTime.
                PopulateTimerStatus(ref Index);
                PopulateAlarmInfo(ref Index);
                Index += 3;
                // DeviceType is read from its byte but overridden below for firmware older than
                // 0.59, so version 0.58, for example, always reports PicoLite.
                DeviceType = (DeviceTypes.Enums)InReport[Index++];
                PopulateFirmwareVersion(ref Index);
                if (FirmwareVersion < 0.59f)
                {
                    DeviceType = DeviceTypes.Enums.PicoLite;
                }
                PCBVersion = InReport[Index++];
                PopulateSerialNumber(ref Index);
                PopulateGainOffset(ref Index);

                // The comment is read as a fixed-length string of MicroLogDevice.CommentLength
                // bytes and closes the layout.
                PopulateStringIn(ref Index, MicroLogDevice.CommentLength, ref this._Comment);

                InternalTemperatureSensorActive = true;

                OnStatusArrived(this);
            }

            return Result;
        }

        /// <summary>
        /// The request carries only the send opcode; every other byte keeps the value
        /// InitializeArray gives it.
        /// </summary>
        protected override void PopulateReport()
        {
            int Index;
            OpCode.InitializeArray(ref OutReport);
            Index = OpCodes.StartByte;
            PopulateOpCodeSend(ref Index);
        }

        protected override void PopulateStatus(ref int Index)
        {
            // One byte of flags: bit 0 RunMode, bit 1 CyclicMode, bit 2 PushRun, bit 3 Fahrenheit,
            // bit 4 BoomerangActive. For example, 0x05 sets RunMode and PushRun.
            RunMode = Convert.ToBoolean(InReport[Index] & 0x01);
            CyclicMode = Convert.ToBoolean(InReport[Index] & 0x02);
            PushRun = Convert.ToBoolean(InReport[Index] & 0x04);
            Fahrenheit = Convert.ToBoolean(InReport[Index] & 0x08);
            BoomerangActive = Convert.ToBoolean(InReport[Index] & 0x10);
            // These three are not carried in this byte; TimerRunEnabled is set again later by
            // PopulateTimerStatus.
            TimerRunEnabled = false;
            StopOnDisconnect = false;
            StopOnKeyPress = false;
            Index++;
        }

        protected override void PopulateTime(ref int Index)
        {
            // Parse advances Index. The conversion only checks that the parsed time forms a valid
            // DateTime, and a failure is written to the console without stopping the parse.
            CurrentTime.Parse(InReport, ref Index);
            try
            {
                CurrentTime.ToDateTime();
            }
            catch (Exception e)
            {
                Console.Write(e.Message);
            }
        }

        protected override void PopulateLCDnLEDConfiguration(ref int Index)
        {
            Byte Shift;
            // Red LED
            Shift = 3;
            // Bits 0-2 select the red LED mode and bit 3 its blink flag. The green value keeps bit
            // 4 in place, so its enum receives either 0 or 16.
            RedLEDConfiguration = (RedLEDConfigurationEnum)(Byte)(InReport[Index] & 0x07);
            RedLEDBlinkOnNormalized = Convert.ToBoolean((InReport[Index] & 0x08) >> Shift);

            // Green LED
            GreenLEDConfiguration = (GreenLEDConfigurationEnum)(Byte)(InReport[Index] & 0x010);   // AND with 0x10 (bit mask)
            Index++;
        }

        protected override void PopulateExternalSensorStatus(ref int Index)
        {
            // The low nibble is the sensor type and the high nibble the unit code, kept unshifted.
            // For example, 0x21 gives type 1 and unit value 0x20; type 0 means no sensor is
            // active.
            ExternalSensorType = (ExternalSensorTypeEnum)(InReport[Index] & 0x0F);
            deviceInfo.Log("Status on ExternalSensorType: " + ExternalSensorType);
            ExternalSensorUnitCode = (Definitions.EC8xx.ExternalSensorUnitEnum)(InReport[Index] & 0xF0);
            if (ExternalSensorType != 0)
            {
                ExternalSensorActive = true;
            }
            else
            {
                ExternalSensorActive = false;
            }
            Index++;
        }

        protected override void PopulateInterval(ref int Index)
        {
            // A little-endian count, so 0x2C 0x01 is 300, which is then multiplied by the device's
            // IntervalUnits.
            Interval = InReport[Index++];
            Interval += (ushort)(InReport[Index++] << 8);
            Interval *= ((PicoLiteDevice)deviceInfo).IntervalUnits;
        }

        protected void PopulateUTC(ref int Index)
        {
            UTC = InReport[Index++];
        }

        protected override void PopulateAlarms(ref int Index)
        {
            // The internal temperature alarm uses sensor 0 of the device's sensor list.
            PopulateAlarmsAux(ref Index, ref InternalTemperatureAlarm, 0, true);
        }

        protected void PopulateAlarmsAux(ref int index, ref Alarm alarmValue, int sensorIndex, bool isTemperatureSensor)
        {
            Single MinTemp;
            Single MaxTemp;
            IntegerFraction tempIntegerFraction;

            alarmValue.Fahrenheit = false;
            alarmValue.TemperatureSensor = isTemperatureSensor;

            // Populate alarm values
            alarmValue.High = (IntegerFraction)((float)deviceInfo.SensorInfoList[sensorIndex].GetSensorValueFromDigitalValue((uint)InReport[index++], true, false));
            alarmValue.Low = (IntegerFraction)((float)deviceInfo.SensorInfoList[sensorIndex].GetSensorValueFromDigitalValue((uint)InReport[index++], true, false));


            // Employ the full alrm scale
            MinTemp = deviceInfo.SensorInfoList[sensorIndex].SensorMinimum;
            MaxTemp = deviceInfo.SensorInfoList[sensorIndex].SensorMaximum;

            // Determine activity
            tempIntegerFraction = alarmValue.CorrectedLow;
            Single LocalMinTemp = tempIntegerFraction.ToFloat();
            Single tempHigh = alarmValue.CorrectedHigh.ToFloat();
            // The alarm is active only when both corrected thresholds lie inside the sensor range,
            // low is strictly below high, and the span differs from the full range. With a range
            // of -40..80, for example, thresholds -40 and 80 read as inactive because they cover
            // the whole scale.
            alarmValue.Active = ((LocalMinTemp >= MinTemp) && (tempHigh <= MaxTemp) && ((tempHigh - LocalMinTemp) != (MaxTemp - MinTemp))) && (LocalMinTemp < tempHigh);

            // Parse minimum and maximum values
            deviceInfo.SensorInfoList[sensorIndex].HighAlarmValue = alarmValue.High.ToFloat();
            deviceInfo.SensorInfoList[sensorIndex].LowAlarmValue = alarmValue.Low.ToFloat();
        }

        protected void PopulateSerialNumber(ref int Index)
        {
            // A serial number that does not parse as an unsigned 32-bit number, such as one
            // containing letters, is replaced by "0".
            PopulateStringIn(ref Index, MicroLogDevice.SNLength, ref this._SN);
            try
            {
                Convert.ToUInt32(this._SN);
            }
            catch
            {
                this._SN = "0";
            }
        }

        protected override void PopulateFirmwareVersion(ref int Index)
        {
            var temp = new IntegerFraction();
            // Two bytes, the integer part then FractionalPartBaseMinus2. The resulting float is
            // also copied to the device.
            temp.IntegerPart = Convert.ToInt16(InReport[Index++]);
            temp.FractionalPartBaseMinus2 = Convert.ToUInt16(InReport[Index++]);
            FirmwareVersion = temp.ToFloat();
            deviceInfo.FirmwareVersion = FirmwareVersion;
        }

        protected override void PopulateAlarmInfo(ref int Index)
        {
            // Populate the alarm delay info
            if ((InReport[Index] == 0xFF) && (InReport[Index + 1] == 0xFF))
            {
                AlarmDelay = 0;
                Index += 2;
            }
            else
            {
                AlarmDelay = (UInt16)(InReport[Index++] << 8);
                AlarmDelay += InReport[Index++];
            }
        }

        protected override void PopulateTimerStatus(ref int Index)
        {
            int TimerIntial;
            // Byte Index+4 is the enable flag (0x01), and bytes Index..Index+3 hold the duration
            // in seconds, read by BitConverter in the machine's byte order. On a little-endian
            // machine, 3C 00 00 00 01 sets the end to 60 s after CurrentTime.
            TimerRunEnabled = ((InReport[Index + 4] == 0x01));
            try
            {
                if (TimerRunEnabled)
                {
                    TimerIntial = BitConverter.ToInt32(InReport, Index);
                    deviceInfo.Log("[Status] Timer run set for: " + TimerIntial + " seconds [" + InReport[Index].ToString("X") + ", " + InReport[Index + 1].ToString("X") + ", " + InReport[Index + 2].ToString("X") + ", " + InReport[Index + 3].ToString("X") + "]");
                    TimeSpan TS = TimeSpan.FromSeconds(TimerIntial);
                    TimerRunTime = new Time(this.CurrentTime.ToDateTime().AddSeconds(TS.TotalSeconds));
                    // An end time already in the past, a disabled flag or any conversion error all
                    // land in the catch, which clears the timer.
                    if (TimerRunTime.ToDateTime() < DateTime.Now)
                    {
                        throw new Exception("Timer expired");
                    }
                }
                else
                {
                    throw new Exception("Timer run disabled");
                }
            }
            catch (Exception)
            {
                TimerRunTime = new Time();
                TimerRunEnabled = false;
            }
            // Five bytes are consumed on every path.
            Index += 5;
        }

        protected override void PopulateBatteryLevel(ref int Index)
        {
            Decimal hiADC;
            Decimal lowADC;
            Decimal batteryLevelValue;

            // Alpha = Vsupply / Vref
            hiADC = (Decimal)((InReport[Index] << 8) + InReport[Index + 1]);
            Index += 2;
            lowADC = (Decimal)((InReport[Index] << 8) + InReport[Index + 1]);
            Index += 2;
            batteryLevelValue = (lowADC / hiADC) * (Decimal)431.2;
            if (batteryLevelValue > 100) batteryLevelValue = 100;
            else if (batteryLevelValue < 0) batteryLevelValue = 0;
            BatteryLevel = (Byte)batteryLevelValue;
        }

        protected override void PopulateGainOffset(ref int Index)
        {
            // Writes the gain (big-endian, unsigned) and the offset (big-endian, signed) into the
            // shared calibration opcode, and clears the setup's IncludeCalibration flag.
            deviceInfo.OpCodes.Setup.IncludeCalibration = false;
            deviceInfo.OpCodes.GetCalibration.InternalTemperatureGain = (UInt16)(InReport[Index++] << 8);
            deviceInfo.OpCodes.GetCalibration.InternalTemperatureGain += InReport[Index++];
            deviceInfo.OpCodes.GetCalibration.InternalTemperatureOffset = (Int16)(InReport[Index++] << 8);
            deviceInfo.OpCodes.GetCalibration.InternalTemperatureOffset += InReport[Index++];
        }

        private void PopulateCycleCompleted(ref int Index)
        {
            // 0xAA means the memory is full; any other value clears the flag.
            this.MemoryFull = (InReport[Index++] == 0xAA);
        }
    }
}
