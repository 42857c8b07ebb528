/*
 * Builds the outgoing setup report for the logger. PopulateReport writes the opcode and then each
 * field group in a fixed order, and every Populate method writes at Index and advances it past its
 * bytes. Flags are packed into bit fields, and each alarm threshold pair takes six bytes. Some
 * values come from other opcodes on the same device, such as the memory size bit and the
 * user-defined sensor conversion. Acknowledgment handling is left to the base class.
 */
using System;
using DescriptionAttribute = System.ComponentModel.DescriptionAttribute;
using IxtaVex.Devices;
using IxtaVex.Sensors;
using DorbeRio.Definitions.EC8xx;
using AuxiliaryLibrary;
using AuxiliaryLibrary.MathLib;
using BitConverter = System.BitConverter;
using Convert = System.Convert;
using IxtaVex.Defintions;
using DorbeRio.Devices;
using DorbeRio.Settings;

namespace DorbeRio.OpCodes.EC8xx
{
    [System.Serializable()]
    public class Setup : DorbeRio.OpCodes.Generic.Setup, ICloneableEx
    {
        public Setup(MicroXDevice deviceInfo)
            : base(deviceInfo, deviceInfo.Protocol)
        {
            CurrentTime = new Time();
        }

        protected override void InitializeOpCodeSend()
        {
            OpCodeSend = OpCodes.Send.Setup;
        }

        protected override void InitializeOpCodeAck()
        {
        }

        public override bool ParseAck(ref byte[] data)
        {
            var Result = base.ParseAck(ref data);

            return Result; 
        }

        protected override bool VerifyAck(ref int Index)
        {
            return base.VerifyAck(ref Index);
        }

        protected override void PopulateReport()
        {
            base.PopulateReport();

            // Call order is the wire layout, so moving a call shifts every later field. After the
            // opcode come two flag bytes, the time, the external sensor byte, the LCD/LED byte,
            // two interval bytes, 24 alarm bytes, UTC, two alarm delay bytes, the second flags
            // byte, nine skipped bytes and then the comment.
            var Index = OpCodes.StartByte;
            
            PopulateOpCodeSend(ref Index);
            PopulateSetup(ref Index);
            PopulateTime(ref Index);
            PopulateExternalSensorStatus(ref Index);
            PopulateLCDnLEDConfiguration(ref Index);
            PopulateInterval(ref Index);
            PopulateAlarms(ref Index);
            OutReport[Index++] = UTC;
            PopulateAlarmInfo(ref Index);
            PopulateSetup2(ref Index);
            // These nine bytes are not written here and keep whatever the report already holds, so
            // the comment still starts at its fixed offset.
            Index += 9;
            PopulateStringOut(ref Index, Comment, MicroLogDevice.CommentLength);
        }

        protected override void PopulateExternalSensorStatus(ref int Index)
        {
            if (this.ExternalSensorActive)
            {
                deviceInfo.Log("Setting up ExternalSensorType: " + ExternalSensorType);
                // Bits 0-3 carry the sensor type, bits 4-6 the unit code and bit 7 the
                // user-defined flag, so a type above 15 would overlap the unit bits. Example: type
                // 3, unit 2 and user-defined gives 0x03 | 0x20 | 0x80 = 0xA3.
                OutReport[Index++] = (byte)((byte)ExternalSensorType | ((byte)ExternalSensorUnitCode << 4) | Convert.ToByte(UserDefined) << 7);
            }
            else
            {
                // An inactive external sensor is sent as a zero byte, whatever type and unit are
                // stored.
                OutReport[Index++] = (byte)0;
            }
        }

        protected override void PopulateStatus(ref int Index)
        {
            throw new NotSupportedException();
        }

        protected override void PopulateSetup(ref int Index)
        {
            bool MemorySizeBit;

            // On firmware 0.53 and older, bit 7 of the first byte comes from the SetMemorySize
            // opcode. On newer firmware it comes from BoomerangActive on the device's Setup
            // opcode.
            if (deviceInfo.FirmwareVersion <= 0.53)
                MemorySizeBit = (deviceInfo.OpCodes.SetMemorySize as SetMemorySize).MemorySizeBit;
            else
                MemorySizeBit = deviceInfo.OpCodes.Setup.BoomerangActive;

            var Offset = 0;
            OutReport[Index++] = (byte)(Convert.ToByte(RunMode) << Offset | Convert.ToByte(CyclicMode) << (Offset + 1) |
                                        Convert.ToByte(PushRun) << (Offset + 2) |
                                        Convert.ToByte(Fahrenheit) << (Offset + 3) |
                                        Convert.ToByte(StopOnKeyPress) << (Offset + 4) |
                                        Convert.ToByte(TestMode) << (Offset + 5) |
                                        Convert.ToByte(StopOnDisconnect) << (Offset + 6) |
                                        Convert.ToByte(MemorySizeBit) << (Offset + 7));
            Offset = 0;
            // Bits 0-2 are the internal sensor and dew point flags, and bits 3-7 hold
            // AveragePoints plus getAverageOffset, so only sums up to 31 survive the byte cast.
            // Example: AveragePoints 2 on an identified device without MivaraV2 gives 3 << 3 =
            // 0x18, ORed with the sensor bits.
            OutReport[Index++] = (byte)(Convert.ToByte(InternalTemperatureSensorActive) << Offset |
                                        Convert.ToByte(InternalHumiditySensorActive) << (Offset + 1) |
                                        Convert.ToByte(DisplayDewPoint) << (Offset + 2) |
                                        Convert.ToByte(AveragePoints + getAverageOffset()) << (Offset + 3));
        }

        /// <summary>
        /// Returns 1 only for an identified device that lacks MivaraV2 support, otherwise 0; that
        /// value is added to AveragePoints before it is sent.
        /// </summary>
        protected int getAverageOffset()
        {
            if(deviceInfo.IdentificationStage == IdentificationStages.Identified && !deviceInfo.SupportsMivaraV2)
               return 1;
            return 0;
        }

        protected override void PopulateTime(ref int Index)
        {
            // Takes the local clock, DateTime.Now, and keeps it in CurrentTime so the sent time
            // can be read afterwards.
            CurrentTime = new Time(DateTime.Now);
            CurrentTime.Populate(ref OutReport, ref Index);
        }

        protected override void PopulateLCDnLEDConfiguration(ref int Index)
        {
            var Offset = 0x04;
            OutReport[Index++] = (byte) ((byte) LCDConfiguration |
                                         Convert.ToByte(LEDBlinkOnInternalTemperatureAlarm) << (Offset) |
                                         Convert.ToByte(LEDBlinkOnInternalHumidityAlarm) << (Offset + 1) |
                                         Convert.ToByte(LEDBlinkOnExternalSensorAlarm) << (Offset + 2) |
                                         Convert.ToByte(RedLEDBlinkOnNormalized) << (Offset + 3));
        }

        protected override void PopulateInterval(ref int Index)
        {
            // Sent low byte first: an Interval of 300 (0x012C) goes out as 0x2C, then 0x01.
            OutReport[Index++] = (byte)(Interval & 0x00FF);
            OutReport[Index++] = (byte)((Interval & 0xFF00) >> 8);
        }

        protected override void PopulateAlarms(ref int Index)
        {
            // The index only selects conversion. Dew point reuses index 0, and only index 2
            // triggers the user-defined conversion. Four alarms of six bytes each fill 24 bytes.
            PopulateAlarmsAux(ref Index, ref InternalTemperatureAlarm, 0);
            PopulateAlarmsAux(ref Index, ref InternalHumidityAlarm, 1);
            PopulateAlarmsAux(ref Index, ref DewPointAlarm, 0);
            PopulateAlarmsAux(ref Index, ref ExternalSensorAlarm, 2);
        }

        protected override void PopulateAlarmInfo(ref int Index)
        {
            // Unlike the interval, the alarm delay is sent high byte first: 300 goes out as 0x01,
            // then 0x2C.
            OutReport[Index++] = (byte)((AlarmDelay & 0xFF00) >> 8);
            OutReport[Index++] = (byte)(AlarmDelay & 0x00FF);
        }

        protected override void PopulateAlarmsAux(ref int Index, ref Alarm AlarmValue, int SensorIndex)
        {
            // For a user-defined external sensor, both thresholds are converted through the
            // SetDefinedSensor opcode's sensor info. The results are written back into the
            // caller's alarm field through ref, so that field holds the converted values once the
            // report is built.
            if (SensorIndex == 2 && UserDefined)
            {
                var H = ((SensorInformation)deviceInfo.OpCodes.SetDefinedSensor.ExternalSensorInfo).FromUserDefinedValue(AlarmValue.High.ToFloat(), deviceInfo.SupportsMivaraV1);
                AlarmValue.High = new IntegerFraction((float)H);

                var L = ((SensorInformation)deviceInfo.OpCodes.SetDefinedSensor.ExternalSensorInfo).FromUserDefinedValue(AlarmValue.Low.ToFloat(), deviceInfo.SupportsMivaraV1);
                AlarmValue.Low = new IntegerFraction((float)L);
            }


            // Each threshold is the first two bytes of the integer part in BitConverter's host
            // byte order, followed by one fractional byte. A fractional part above 255 throws
            // before any byte of that threshold is written.
            if (AlarmValue.High.FractionalPartBaseMinus2 > 255)
                throw new Exception("Fractional part of AlarmValue exceeds expected value");
            var Value = BitConverter.GetBytes(AlarmValue.High.IntegerPart);
            OutReport[Index++] = Value[0];
            OutReport[Index++] = Value[1];
            OutReport[Index++] = Convert.ToByte(AlarmValue.High.FractionalPartBaseMinus2); // There is always a single byte of trailing zero data, so just send it. For temp, this is irrelevent. For humidity it's 0.5 resolution.

            if (AlarmValue.Low.FractionalPartBaseMinus2 > 255)
                throw new Exception("Fractional part of AlarmValue exceeds expected value");
            Value = BitConverter.GetBytes(AlarmValue.Low.IntegerPart);
            OutReport[Index++] = Value[0];
            OutReport[Index++] = Value[1];
            OutReport[Index++] = Convert.ToByte(AlarmValue.Low.FractionalPartBaseMinus2); // There is always a single byte of trailing zero data, so just send it. For temp, this is irrelevent. For humidity it's 0.5 resolution.
        }

        protected virtual void PopulateSetup2(ref int Index)
        {
            var Offset = 0;
            // Bits 0-2 hold the display and deep sleep options, bits 3-6 the Active flags of the
            // four alarms and bit 7 LED-on-alarm. The threshold bytes carry no enable flag, so
            // alarm enablement travels only in this byte.
            OutReport[Index++] = (byte)(Convert.ToByte(ShowMinMax) << Offset |
                                        Convert.ToByte(ShowPast24HMinMax) << (Offset + 1) |
                                        Convert.ToByte(DeepSleepMode) << (Offset + 2) |
                                        Convert.ToByte(InternalTemperatureAlarm.Active) << (Offset + 3) |
                                        Convert.ToByte(InternalHumidityAlarm.Active) << (Offset + 4) |
                                        Convert.ToByte(ExternalSensorAlarm.Active) << (Offset + 5) |
                                        Convert.ToByte(DewPointAlarm.Active) << (Offset + 6) |
                                        Convert.ToByte(EnableLEDOnAlarm) << (Offset + 7));
        }

        public bool Cloning { get; set; }
    }
}
