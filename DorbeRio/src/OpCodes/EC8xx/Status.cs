/*
 * Decodes the logger's status reply into settings held on this object and on sibling opcodes of
 * the same device. ParseAck checks the ack signature, then walks one Index through the reply,
 * calling the Populate helpers in wire order. Each helper reads its bytes and advances Index, so
 * reordering the calls or changing a helper's width shifts every later field. Some helpers depend
 * on earlier ones: alarms use Fahrenheit and the external sensor type, and the second firmware
 * block uses FirmwareVersion. The second setup byte overwrites the alarm Active flags that alarm
 * parsing computed. The outgoing request carries only the opcode bytes.
 */
using System;

using DorbeRio.Devices;
using DorbeRio.Definitions.EC8xx;
using DorbeRio.Settings;
using DorbeRio.OpCodes.Generic;

using IxtaVex;
using IxtaVex.Defintions;
using IxtaVex.Devices;
using IxtaVex.Sensors;

namespace DorbeRio.OpCodes.EC8xx
{
    [Serializable]
    public class Status : Setup
    {
        /// <summary>
        /// The serial number is not stored here. Reads and writes go to the Status2 opcode held by
        /// the same device, so both opcodes expose one value.
        /// </summary>
        public override String SN
        {
            get { return deviceInfo.OpCodes.Status2.SN; }
            set { deviceInfo.OpCodes.Status2.SN = value; }
        }
                       
        public Status(MicroXDevice deviceInfo) :
            base(deviceInfo)
        {
            // Initialize TimerRunTime
            TimerRunTime = new Time();
            // Starts invalid, so TimerRunTime holds no usable time until PopulateTimerStatus
            // replaces it during a parse.
            TimerRunTime.Invalidate();
        }
        protected override void InitializeOpCodeSend()
        {
            OpCodeSend = OpCodes.Send.Status;
        }
        protected override void InitializeOpCodeAck()
        {
            OpCodeAck = OpCodes.Ack.Status;
        }

        /// <summary>
        /// Parse the InReport
        /// </summary>
        public override bool ParseAck(ref byte[] data)
        {
            // The base result is what the method returns. Fields below are decoded only when
            // VerifyAck accepts the signature; on a mismatch, all previously parsed values stay as
            // they were.
            bool result = base.ParseAck(ref data);
            // Index is passed by reference through VerifyAck and every Populate call below, each
            // of which moves it past the bytes it reads.
            Int32 Index = OpCodes.StartByte;
            if (VerifyAck(ref Index))
            {
                // Status is read and we know we are connected!!!
                UnitRequiresSetup = false;

                // Status
                PopulateStatus(ref Index);

                // Time
                PopulateTime(ref Index);

                // External Sensor configuration
                PopulateExternalSensorStatus(ref Index);

                // LCD / LEDS configuration
                PopulateLCDnLEDConfiguration(ref Index);

                // Interval
                PopulateInterval(ref Index);

                // Alarms
                PopulateAlarms(ref Index);

                // UTC
                PopulateUTC(ref Index);

                // Alarm Delay
                PopulateAlarmInfo(ref Index);

                // Device Type
                DeviceType = (DeviceTypes.Enums)InReport[Index++];

                // FW Version
                PopulateFirmwareVersion(ref Index);
                
                // PCB Assembly
                PCBAssembly = InReport[Index++];
                
                // Battery Level
                PopulateBatteryLevel(ref Index);

                // Timer Status
                PopulateTimerStatus(ref Index);
                
                // Setup II
                PopulateSetup2(ref Index);

                // Firmware Version II
                PopulateFirmwareVersion2(ref Index);

                // For firmware at or below 0.53, bit 7 of the first status byte, parsed into
                // BoomerangActive, only selects MemorySize, and the flag is then cleared. This
                // relies on FirmwareVersion, which PopulateFirmwareVersion set earlier in the same
                // parse.
                if (FirmwareVersion <= 0.53)
                {
                    MemorySize = BoomerangActive ? MemorySizeEnum.WithBoomerang : MemorySizeEnum.NormalMemory;

                    // Apply boomerang patch
                    BoomerangActive = false;
                }
            }
            return result;
        }
        protected override void PopulateReport()
        {
            // The request is just the Status opcode bytes, written from StartByte into a freshly
            // initialized array.
            OpCode.InitializeArray(ref OutReport);
            Int32 Index = OpCodes.StartByte;
            PopulateOpCodeSend(ref Index);
        }

        /// <summary>
        /// Parses Status Bit State to InReport string
        /// </summary>
        protected override void PopulateStatus(ref int Index)
        {
            // First status byte has one flag per bit, from bit 0 (1) to bit 7 (128).
            // Convert.ToBoolean is true for any nonzero masked value.
            RunMode = Convert.ToBoolean(InReport[Index] & Convert.ToUInt32(1));
            CyclicMode = Convert.ToBoolean(InReport[Index] & Convert.ToUInt32(2));
            PushRun = Convert.ToBoolean(InReport[Index] & Convert.ToUInt32(4));
            Fahrenheit = Convert.ToBoolean(InReport[Index] & Convert.ToUInt32(8));
            StopOnKeyPress = Convert.ToBoolean(InReport[Index] & Convert.ToUInt32(16));
            TestMode = Convert.ToBoolean(InReport[Index] & Convert.ToUInt32(32));
            StopOnDisconnect = Convert.ToBoolean(InReport[Index] & Convert.ToUInt32(64));
            BoomerangActive = Convert.ToBoolean(InReport[Index] & Convert.ToUInt32(128));

            Index++;

            // Second status byte: bits 0-2 are flags, bits 3-5 hold the averaging count, and bit 7
            // is the setup request. Bit 6 is not read.
            InternalTemperatureSensorActive = Convert.ToBoolean(InReport[Index] & Convert.ToUInt32(1));
            InternalHumiditySensorActive = Convert.ToBoolean(InReport[Index] & Convert.ToUInt32(2));
            DisplayDewPoint = Convert.ToBoolean(InReport[Index] & Convert.ToUInt32(4));

            // Masks bits 3-5 and shifts them down, giving 0 to 7; for example, 0x28 & 0x38 = 0x28,
            // and shifted right by 3 that is 5. AveragePoints is the absolute difference from
            // getAverageOffset(), so it can't go negative.
            byte AveragePoint = Convert.ToByte((InReport[Index] & 0x38) >> 3);
            AveragePoints = Convert.ToByte(Math.Abs(AveragePoint - getAverageOffset()));

            // Can set UnitRequiresSetup back to true after ParseAck cleared it, so the flag in the
            // reply wins.
            UnitRequiresSetup = Convert.ToBoolean(InReport[Index] & Convert.ToUInt32(128));

            Index++;
        }
        protected override void PopulateTime(ref int Index)
        {
            // Parse time from buffer
            CurrentTime = Time.Now;
            // The reply's time is stored as the Download opcode's StartTimeDate, not on this
            // object. CurrentTime, taken from Time.Now at parse time, is what DataPacket later
            // hands to ParseDataPacketTime.
            Time time = new Time();
            time.Parse(InReport, ref Index);
            deviceInfo.OpCodes.Download.StartTimeDate = time;
        }
        protected override void PopulateLCDnLEDConfiguration(ref int Index)
        {
            byte ObjectPos = 4;
            // Low nibble selects the LCD configuration. Bits 4-7 are LED flags, each masked and
            // shifted down to 0 or 1; for example, 0x20 >> 5 = 1.
            LCDConfiguration = (LCDConfigurationEnum)(byte)(InReport[Index] & 15);
            LEDBlinkOnInternalTemperatureAlarm = Convert.ToBoolean((InReport[Index] & 0x10U) >> ObjectPos);
            LEDBlinkOnInternalHumidityAlarm = Convert.ToBoolean((InReport[Index] & 0x20U) >> ObjectPos+1);
            LEDBlinkOnExternalSensorAlarm = Convert.ToBoolean((InReport[Index] & 0x40U) >> ObjectPos+2);
            RedLEDBlinkOnNormalized = Convert.ToBoolean((InReport[Index] & 0x80U) >> ObjectPos+3);

            Index++;
        }
        protected override void PopulateExternalSensorStatus(ref int Index)
        {
            // Low nibble is the sensor type. ExternalSensorActive below follows from it alone, so
            // type None means no external sensor whatever the other bits say.
            ExternalSensorType = (ExternalSensorTypeEnum)(InReport[Index] & 0xf);   // 00001111
            deviceInfo.Log("Status on ExternalSensorType: " + ExternalSensorType);
            ExternalSensorUnitCode = (ExternalSensorUnitEnum)(InReport[Index] & 0x70);  // 01110000
            UserDefined = Convert.ToBoolean(InReport[Index] & 0x80);                           // 10000000
            
            ExternalSensorActive = (ExternalSensorType != ExternalSensorTypeEnum.None);
            
            Index++;
        }
        protected override void PopulateInterval(ref int Index)
        {
            // Two bytes, low byte first: 0x2C then 0x01 gives 0x012C = 300.
            Interval = InReport[Index++];
            Interval += (UInt16)(InReport[Index++] << 8);
        }
        protected void PopulateUTC(ref int Index)
        {
            UTC = InReport[Index++];
        }
        protected override void PopulateAlarms(ref int Index)
        {            
            // Reads four alarms of six bytes each, in this order. Dew point uses sensor index 0 as
            // internal temperature does. The external alarm is treated as a temperature alarm only
            // when IsExternalSensorTemperature holds.
            PopulateAlarmsAux(ref Index, ref InternalTemperatureAlarm, 0, true);
            PopulateAlarmsAux(ref Index, ref InternalHumidityAlarm, 1, false);
            PopulateAlarmsAux(ref Index, ref DewPointAlarm, 0, true);
            PopulateAlarmsAux(ref Index, ref ExternalSensorAlarm, 2, IsExternalSensorTemperature);
        }
        /// <summary>
        /// Overload without the temperature flag, so an alarm read through it is treated as a
        /// non-temperature alarm.
        /// </summary>
        protected override void PopulateAlarmsAux(ref int index, ref Alarm alarmValue, int sensorIndex)
        {
            PopulateAlarmsAux(ref index, ref alarmValue, sensorIndex, false);
        }
        /// <summary>
        /// Reads high then low. Each is a signed 16-bit integer part read by BitConverter in
        /// machine byte order, followed by one fractional byte, for six bytes in all.
        /// </summary>
        protected void PopulateAlarmsAux(ref int index, ref Alarm alarmValue, int sensorIndex, bool isTemperatureSensor)
        {

            // Takes the unit from the status byte, so PopulateStatus must run before any alarm is
            // parsed.
            alarmValue.Fahrenheit = Fahrenheit;
            alarmValue.TemperatureSensor = isTemperatureSensor;

            Int16 IntegerPart = BitConverter.ToInt16(InReport, (Int32)index); index += 2;
            UInt16 FractionalPart = Convert.ToUInt16(InReport[index++]);
            // A pair that IntegerFraction rejects becomes a default value instead of aborting the
            // whole status parse. Index has already advanced, so later fields stay aligned.
            try
            {
                alarmValue.High = new AuxiliaryLibrary.MathLib.IntegerFraction(IntegerPart, FractionalPart);
            }
            catch (Exception) { 
                alarmValue.High = new AuxiliaryLibrary.MathLib.IntegerFraction();
            }

            IntegerPart = BitConverter.ToInt16(InReport, (Int32)index); index += 2;
            FractionalPart = Convert.ToUInt16(InReport[index++]);
		    try
		    {
		        alarmValue.Low = new AuxiliaryLibrary.MathLib.IntegerFraction(IntegerPart, FractionalPart);
		    }
		    catch (Exception)
		    {
		        alarmValue.Low = new AuxiliaryLibrary.MathLib.IntegerFraction();
		    }

		    // Active is computed only once the device is Ready. The corrected low must be at least
		    // the sensor minimum, the corrected high at most the maximum, and low strictly below
		    // high. Low 2 and high 8 on a sensor of -40 to 85 is active; low 8 and high 8 is not.
		    if (deviceInfo.Ready)
            {
                alarmValue.Active = alarmValue.CorrectedLow.ToFloat() >= deviceInfo.SensorInfoList[sensorIndex].SensorMinimum &&
                                    alarmValue.CorrectedHigh.ToFloat() <= deviceInfo.SensorInfoList[sensorIndex].SensorMaximum &&
                                    alarmValue.CorrectedLow.ToFloat() < alarmValue.CorrectedHigh.ToFloat();
            }
            // The raw, uncorrected values go to the sensor info whether or not the device is
            // Ready.
            deviceInfo.SensorInfoList[sensorIndex].HighAlarmValue = alarmValue.High.ToFloat();
            deviceInfo.SensorInfoList[sensorIndex].LowAlarmValue = alarmValue.Low.ToFloat();
        }
        protected override void PopulateSetup2(ref int Index)
        {
            // Parsed after PopulateAlarms, so bits 3-6 replace whatever Active flags the range
            // check set.
            ShowMinMax = Convert.ToBoolean(InReport[Index] & Convert.ToUInt32(1));
            ShowPast24HMinMax = Convert.ToBoolean(InReport[Index] & Convert.ToUInt32(2));
            DeepSleepMode = Convert.ToBoolean(InReport[Index] & Convert.ToUInt32(4));
            InternalTemperatureAlarm.Active = Convert.ToBoolean(InReport[Index] & Convert.ToUInt32(8));
            InternalHumidityAlarm.Active= Convert.ToBoolean(InReport[Index] & Convert.ToUInt32(16));
            ExternalSensorAlarm.Active = Convert.ToBoolean(InReport[Index] & Convert.ToUInt32(32));
            DewPointAlarm.Active = Convert.ToBoolean(InReport[Index] & Convert.ToUInt32(64));
            EnableLEDOnAlarm = Convert.ToBoolean(InReport[Index] & Convert.ToUInt32(128));

            Index++;
        }
        protected void PopulateFirmwareVersion2(ref int Index)
        {
            // Only firmware 1.0 and later carries this block. For older units nothing is read and
            // Index is left unchanged.
            if (this.FirmwareVersion >= 1.0f)
            {
                PCBVersion = InReport[Index++];
                FWRevision = InReport[Index++];

                byte[] minFW = new byte[4];
                Array.Copy(InReport, Index, minFW, 0, 3);
                MinimumRequiredFWVersion = BitConverter.ToUInt32(minFW, 0);
                Index += 4;
            }
        }
        protected void PopulateSerialNumber(ref int Index)
        {
            // Reads SNLength bytes into _SN. Anything that doesn't parse as an unsigned 32-bit
            // number, such as letters, an empty string or a value above 4294967295, is replaced
            // with "0".
            PopulateStringIn(ref Index, MicroLogDevice.SNLength, ref _SN);

            try
            {
                Convert.ToUInt32(_SN);
            }
            catch
            {
                _SN = "0";
            }
        }
        protected override void PopulateFirmwareVersion(ref int Index)
        {
            AuxiliaryLibrary.MathLib.IntegerFraction FWVersion = new AuxiliaryLibrary.MathLib.IntegerFraction();

            // Firmware Version
            FWVersion.IntegerPart = Convert.ToInt16(InReport[Index++]);
            // Integer part byte, then fractional byte. The float result is also stored on
            // deviceInfo, where DataPacket reads it to choose its sample layout.
            FWVersion.FractionalPartBaseMinus2 = Convert.ToUInt16(InReport[Index++]);
            this.FirmwareVersion = FWVersion.ToFloat();

            deviceInfo.FirmwareVersion = this.FirmwareVersion;
        }
        protected override void PopulateAlarmInfo(ref int Index)
        {
            // The value will look as ushort.MaxValue (255, 255) whenever the alarm delay is 0
            bool alarmDelayIsZero = (InReport[Index] == 0xFF && InReport[Index + 1] == 0xFF);

            // if the alarm delay is 0 skip its bytes
            if (alarmDelayIsZero)
            {
                AlarmDelay = 0;
                Index += 0x02;
                return;
            }

            // Otherwise the delay is high byte first, unlike Interval: 0x00 then 0x3C gives 60.
            AlarmDelay = (UInt16)(InReport[Index++] << 8);
            AlarmDelay = (UInt16)(AlarmDelay + (UInt16)InReport[Index++]);
        }
        protected override void PopulateTimerStatus(ref int Index)
        {
            // clear stays true unless a timer is parsed without error. The clear branch always
            // consumes exactly four bytes.
            bool clear = true;
            int indexBackup = Index;

            // Four zero bytes mean no timer is set.
            if(!(InReport[Index] == 0 && InReport[Index+1] == 0 && InReport[Index + 2] == 0 && InReport[Index + 3] == 0))
            {
                try
                {
                    TimerRunEnabled = true;
                    TimerRunTime.Parse(InReport, ref Index);

                    // Check if the Timer Run date has already passed since the last connection
                    if(TimerRunTime.ToDateTime() < DateTime.Now)
                    {
                        TimerRunTime = new Time();
                        TimerRunEnabled = false;
                    }

                    // Also reached when the time had already passed. The timer is then disabled,
                    // but Index stays where Parse left it, so the bytes are not skipped a second
                    // time.
                    clear = false;

                }
                catch (Exception)
                {
                    // On a parse failure Index is restored, so the clear branch below skips
                    // exactly four bytes from the start of the field.
                    Index = indexBackup;
                }
            } 

            if(clear)
            {
                TimerRunTime = new Time();
                TimerRunEnabled = false;
                Index += 0x04;
            }
           
        }
        protected override void PopulateBatteryLevel(ref int Index)
        {
            // Battery level
            BatteryLevel = InReport[Index++];
        }     



    } // Class
} // Namespace
