/*
 * Builds the PicoLite setup report. After the inherited preparation, PopulateReport writes the
 * opcode, then in order a flag byte, the clock time, an LED byte, the UTC byte, the interval, two
 * alarm limits, a five-byte timer block, the alarm delay, calibration gain and offset, and the
 * comment. Every Populate method advances one shared Index by what it writes, so the call order
 * fixes the byte layout. PopulateTime must run before PopulateTimerStatus, because the countdown
 * is measured from the CurrentTime it sets.
 */
#define ALLOW_POPULATE

using System;
using DorbeRio.Devices;
using IxtaVex.Defintions;
using DorbeRio.Settings;
using IxtaVex.Devices;
using AuxiliaryLibrary;
using AuxiliaryLibrary.MathLib;

namespace DorbeRio.OpCodes.PicoLite
{
    [Serializable]
    public class Setup : Generic.Setup, ICloneableEx
    {

        #region Setup Population and Analyzation

        public Setup(MicroXDevice deviceInfo) : base(deviceInfo, ProtocolTypeEnum.PicoLite)
        {
            // CurrentTime starts as an empty Time and is replaced with the clock time each time a
            // report is built.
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
            var b = base.ParseAck(ref data);

            return b;
        }
        
        protected override bool VerifyAck(ref int Index)
        {
            return base.VerifyAck(ref Index);
        }

        protected override void PopulateReport()
        {
            base.PopulateReport();
            var Index = OpCodes.StartByte;

            PopulateOpCodeSend(ref Index);
            PopulateSetup(ref Index);
            PopulateTime(ref Index);
            PopulateLCDnLEDConfiguration(ref Index);
            OutReport[Index++] = UTC;
            PopulateInterval(ref Index);
            PopulateAlarms(ref Index);
            PopulateTimerStatus(ref Index);
            PopulateAlarmInfo(ref Index);
            // The 3 and 20 skipped bytes are not written here, so they keep whatever
            // base.PopulateReport left in OutReport.
            Index += 3;
            PopulateGainOffset(ref Index);
            Index += 20;
            PopulateStringOut(ref Index, Comment, MicroLogDevice.CommentLength);
        }

        protected override void PopulateStatus(ref int Index)
        {
            throw new NotSupportedException();
        }

        protected override void PopulateSetup(ref int Index)
        {
            var Offset = 0;
            // Bit 0 is run, bit 1 cyclic, bit 2 push run, bit 3 Fahrenheit and bit 4 boomerang;
            // run plus Fahrenheit gives 0b01001 = 0x09.
            OutReport[Index++] = (byte)((Convert.ToByte(RunMode) << Offset) |
                                        (Convert.ToByte(CyclicMode) << Offset + 1) |
                                        (Convert.ToByte(PushRun) << Offset + 2) |
                                        (Convert.ToByte(Fahrenheit) << Offset + 3) |
                                        (Convert.ToByte(BoomerangActive) << Offset + 4));
        }

        protected override void PopulateTime(ref int Index)
        {
            // Stamps the local time now, overwriting any earlier CurrentTime. The conversion back
            // to DateTime afterwards lets a time that cannot be converted abort the report with
            // its exception.
            CurrentTime = new Time(DateTime.Now);
            CurrentTime.Populate(ref OutReport, ref Index);

            try
            {
                CurrentTime.ToDateTime();
            }
            catch (Exception exception) { throw exception; }

        }

        protected virtual void PopulateGainOffset(ref int Index)
        {
            // Both values come from the device's calibration opcode and are sent high byte first,
            // unlike the interval.
            var Gain = deviceInfo.OpCodes.SetCalibration.InternalTemperatureGain;
            var Offset = deviceInfo.OpCodes.SetCalibration.InternalTemperatureOffset;

            OutReport[Index++] = (byte)((Gain & 0xFF00 )>>8);
            OutReport[Index++] = (byte)(Gain & 0xFF);
            OutReport[Index++] = (byte)((Offset & 0xFF00) >> 8);
            OutReport[Index++] = (byte)(Offset & 0xFF);
        }

        protected override void PopulateLCDnLEDConfiguration(ref int Index)
        {
            byte Offset = 3;
            // The red LED setting goes in bits 0-1, normalized blink in bit 3 and the green
            // setting from bit 4. OnFor30Sec, normalized blink and BlinkOnReading give 2|8|16 =
            // 0x1A.
            OutReport[Index++] = (byte)((byte)RedLEDConfiguration | (Convert.ToByte(RedLEDBlinkOnNormalized) << Offset) | ((byte)GreenLEDConfiguration << Offset + 1));
        }

        protected override void PopulateInterval(ref int Index)
        {
            // Integer division by the device's interval units, sent low byte first. With 600
            // seconds and units of 10, the value 60 goes out as 0x3C, 0x00. Remainders are dropped
            // and only the low 16 bits are sent.
            var Value = (Int32)Interval / (deviceInfo as PicoLiteDevice).IntervalUnits;
            OutReport[Index++] = (byte)(Value & 0xFF);
            OutReport[Index++] = (byte)((Value & 0xFF00) >> 8);
        }

        protected override void PopulateAlarms(ref int Index)
        {
            // Only the internal temperature alarm is sent, scaled through sensor 0 of the device's
            // sensor list.
            PopulateAlarmsAux(ref Index, ref InternalTemperatureAlarm, 0);
        }

        protected override void PopulateAlarmInfo(ref int Index)
        {
            OutReport[Index++] = (byte)((AlarmDelay & 0xFF00) >> 8);
            OutReport[Index++] = (byte)(AlarmDelay & 0xFF);
        }

        protected override void PopulateAlarmsAux(ref Int32 index, ref Alarm alarmValue, Int32 sensorIndex)
        {
			// A corrected high limit whose fractional part is above 0xFF stops the whole report
			// with an exception.
			if (alarmValue.CorrectedHigh.FractionalPartBaseMinus2 > 0xFF)
				throw new Exception("Fractional part of AlarmValue exceeds expected value");
			float value_high = alarmValue.CorrectedHigh.ToFloat();
			float value_low = alarmValue.CorrectedLow.ToFloat();
			// One byte per limit, a value beyond it (an alarm switched off lies beyond the sensor's
			// range) sent as 0xFF. The high limit goes before the low limit.
			byte[] alarm_high_bytes = BitConverter.GetBytes(deviceInfo.SensorInfoList[sensorIndex].GetDigitalValueFromSensorValue(value_high, true, false));
			OutReport[index++] = alarm_high_bytes[1] == 0 ? alarm_high_bytes[0] : (byte)0xFF;
			byte[] alarm_low_bytes = BitConverter.GetBytes(deviceInfo.SensorInfoList[sensorIndex].GetDigitalValueFromSensorValue(value_low, true, false));
			OutReport[index++] = alarm_low_bytes[1] == 0 ? alarm_low_bytes[0] : (byte)0xFF;
        }
        
		protected override void PopulateTimerStatus(ref int Index)
        {
            // The block is four bytes of seconds from BitConverter (host byte order) followed by a
            // flag byte. When the timer is disabled, all four bytes are zero and the flag is 0x00.
            var TimerRunSeconds = new byte[4];
            if (TimerRunEnabled)
            {
                var TimerSeconds = -1;
                try
                {
                    var span = TimerRunTime.ToDateTime() - CurrentTime.ToDateTime();
                    // Seconds until the timer run, rounded up: a start 90.2 s after CurrentTime
                    // gives 91. If either time fails to convert, TimerRunEnabled is cleared, the
                    // bytes stay zero and -1 is logged.
                    TimerSeconds = Convert.ToInt32(Math.Ceiling(span.TotalSeconds));
                    TimerRunSeconds = BitConverter.GetBytes(TimerSeconds);
                }
                catch (Exception) { TimerRunEnabled = false; }
                
                Array.Copy(TimerRunSeconds, 0, OutReport, Index, 4);
                Index += 4;
                OutReport[Index++] = 0x01;
                deviceInfo.Log("[Setup] Timer run set for: " + TimerSeconds + " seconds " + 
                                "[" + TimerRunSeconds[0].ToString("X") + ", "
                                    + TimerRunSeconds[1].ToString("X") + ", "
                                    + TimerRunSeconds[2].ToString("X") + ", "
                                    + TimerRunSeconds[3].ToString("X") + "]");
            }
            else
            {
                Array.Copy(TimerRunSeconds, 0, OutReport, Index, 4);
                Index += 4;
                OutReport[Index++] = 0x00;

            }
        }

        protected override void PopulateExternalSensorStatus(ref int Index)
        {
            throw new NotSupportedException();
        }

        #endregion
        /// <summary> can be cloned </summary>
        public Boolean Cloning { get; set; }
    }

}
