/*
 * Decodes the logger's status and secondary status replies into the shared setup fields, and
 * mirrors several values onto the device object. Status.ParseAck walks one index through the reply
 * in a fixed byte order and calls one Populate helper per field, so each helper must consume
 * exactly its field's width. Status2 does the same for setup time, run time and time difference.
 * Both build their request as the send opcode alone. Parsed values also update the device's sensor
 * info, calibration opcode, flash-erased flag and run time.
 */
namespace DorbeRio.OpCodes.PicoLite2
{
    using System;
    using IxtaVex.Sensors;
    using DorbeRio.Definitions.EC8xx;
    using DorbeRio.Devices;

    /// <summary>
    /// Summary description for Status.
    /// </summary>
    [Serializable()]
    public class Status : Setup
    {
        #region Constructors
        /// <summary>
        /// The timer run time starts invalidated, so it reads as unset until a status reply with an
        /// enabled, unexpired timer arrives.
        /// </summary>
        public Status(MicroXDevice deviceInfo) : base(deviceInfo)
        {
            TimerRunTime = new Time();
            TimerRunTime.Invalidate();
        }
        #endregion

        #region Initialize
        protected override void InitializeOpCodeSend()
        {
            this.OpCodeSend = OpCodes.Send.Status;
        }

        protected override void InitializeOpCodeAck()
        {
            this.OpCodeAck = OpCodes.Ack.Status;
        }
        #endregion

        #region Parsing
        #region Virtual
		/// <summary>
        /// Parses the status ACK.
		/// Base class verification and populates:
		/// True/False: RunMode, CyclicMode, PushRun, Fahrenheit, BoomerangActive, StopOnKeyPress, TimeDifference
		/// Time and Date; Logger current date and time.
		/// </summary>
        public override bool ParseAck(ref byte[] data)
        {
            // The method returns the base result; the fields below are decoded, and
            // OnStatusArrived is raised, only when VerifyAck also passes.
            bool success = base.ParseAck(ref data);
            int index = deviceInfo.StartByte;
            if (this.VerifyAck(ref index))
			{
			    UnitRequiresSetup = false;
				
				// The call order mirrors the reply layout, so moving or resizing any step shifts
				// every later field. PopulateStatus clears TimerRunEnabled, so PopulateTimerStatus
				// must run after it.
				PopulateStatus(ref index);
				PopulateTime(ref index);
                FWRevision = InReport[index++];
                PopulateUTC(ref index);
                PopulateInterval(ref index);
                PopulateAlarms(ref index);
                // Three bytes between the alarms and the battery level are skipped unread.
                index += 3;
                PopulateBatteryLevel(ref index);
                PopulateCycleCompleted(ref index);
				PopulateTimerStatus(ref index);
                PopulatePushRunDelay(ref index);
                // Three more unread bytes come before the device type byte.
                index += 3;
                DeviceType = (DorbeRio.Devices.DeviceTypes.Enums) InReport[index++];
				PopulateFirmwareVersion(ref index);
				DeviceType = DorbeRio.Devices.DeviceTypes.Enums.PicoLite2;
                PCBVersion = InReport[index++];
                PopulateSerialNumber(ref index);
                PopulateGainOffset(ref index);
				// The comment string is the last field read.
				PopulateStringIn(ref index, MicroLogDevice.CommentLength, ref _Comment);
                InternalTemperatureSensorActive = true;
				OnStatusArrived(this);
			}
            return success;
        }
        #endregion

        #region Protected
        protected override void PopulateReport()
        {
            // The status request carries no payload: the report is cleared and only the send
            // opcode is written at the start byte.
            DorbeRio.OpCodes.OpCode.InitializeArray(ref OutReport);
            int index = OpCodes.StartByte;
            PopulateOpCodeSend(ref index);
		}
        /// <summary>
        /// 1 - RunMode
        /// 2 - CyclicMode
        /// 4 - PushRun
        /// 8 - Fahrenheit
        /// 16 - BoomerangActive
        /// 32 - StopOnKeyPress
        /// 64 - TimeDifference
        /// </summary>
        protected override void PopulateStatus(ref int Index)
        {
            // Each flag is one bit of a single byte; for example, 0x05 sets RunMode and PushRun
            // and clears the rest.
            RunMode = Convert.ToBoolean(InReport[Index] & 0x01);
            CyclicMode = Convert.ToBoolean(InReport[Index] & 0x02);
            PushRun = Convert.ToBoolean(InReport[Index] & 0x04);
            Fahrenheit = Convert.ToBoolean(InReport[Index] & 0x08);
            BoomerangActive = Convert.ToBoolean(InReport[Index] & 0x10);
            StopOnKeyPress = Convert.ToBoolean(InReport[Index] & 0x20);
            TimeDifference = Convert.ToBoolean(InReport[Index] & 0x40);
            // These two flags are not in this byte and are reset here; TimerRunEnabled is set
            // again later from the timer block.
            TimerRunEnabled = false;
            StopOnDisconnect = false;

            Index++;
        }

        protected override void PopulateTime(ref int Index)
        {
            // Parse consumes six BCD bytes and clamps a minute or second above 59 to 59.
            CurrentTime.Parse(InReport, ref Index);
            try
            {
                // The conversion result is discarded; the call only tests that the fields form a
                // valid date. A failure is written to the console and the parsed fields are kept.
                CurrentTime.ToDateTime();
            }
            catch (Exception err)
            {                
                Console.Write(err.Message);
            }
        }
        
        protected override void PopulateLCDnLEDConfiguration(ref int Index)
        {
            byte REDBLINKONNORMALIZED_BITINDEX = 3;
            // Bits 0-2 give the red LED mode and bit 3 gives the blink flag.
            RedLEDConfiguration = (RedLEDConfigurationEnum)(byte)(InReport[Index] & 0x07);
            RedLEDBlinkOnNormalized = Convert.ToBoolean((byte)((InReport[Index] & 0x08)>>REDBLINKONNORMALIZED_BITINDEX));
            GreenLEDConfiguration = (GreenLEDConfigurationEnum)(byte)(InReport[Index] & 0x10);
            Index++;
        }

		/// <summary>
        ///  Populates the external sensor type (low nibble) and the external sensor unit (high nibble).
		/// </summary>
        override protected void PopulateExternalSensorStatus(ref int Index)
        {
            // The type is the low nibble and the unit is the high nibble cast without shifting;
            // for example, 0x35 gives type 5 and unit value 0x30.
            ExternalSensorType = (ExternalSensorTypeEnum)(InReport[Index] & 0x0F);
		    ((IxtaVex.Devices.GenericDevice)deviceInfo).Log(string.Format("Status on ExternalSensorType: {0}",ExternalSensorType));
            ExternalSensorUnitCode = (ExternalSensorUnitEnum)(InReport[Index] & 0xF0);
            // A sensor type of zero means no external sensor.
            ExternalSensorActive = (ExternalSensorType != 0);
                
            Index++;
        }

		protected override void PopulateInterval(ref int Index) 
		{
            // The interval is two bytes, low byte first, scaled by the device's interval units;
            // for example, 0x2C 0x01 gives 300 before scaling.
            Interval = InReport[Index++];
            Interval += (ushort) (InReport[Index++] << 8);
		    Interval *= ((PicoLiteDevice) deviceInfo).IntervalUnits; 
        }

        protected void PopulateUTC(ref int Index)
        {
            // One byte, which is also copied to the device.
            UTC = InReport[Index++];
            ((IxtaVex.Devices.GenericDevice)deviceInfo).UTC = UTC;
        }

        protected override void PopulateAlarms(ref int Index)
        {
            // Internal temperature alarms use sensor slot 0.
            PopulateAlarmsAux(ref Index, ref InternalTemperatureAlarm, 0,true);
        }
            
        protected void PopulateAlarmsAux(ref int index, ref DorbeRio.OpCodes.Alarm alarmValue, int sensorIndex, bool isTemperatureSensor)
        {
            alarmValue.Fahrenheit = false;
            alarmValue.TemperatureSensor = isTemperatureSensor;
            // High comes before low in the report, and each raw byte is converted through the
            // sensor's own conversion.
            alarmValue.High = (AuxiliaryLibrary.MathLib.IntegerFraction)
                ((float)deviceInfo.SensorInfoList[sensorIndex].GetSensorValueFromDigitalValue(InReport[index++],true,
                    false));
            alarmValue.Low = (AuxiliaryLibrary.MathLib.IntegerFraction)
                ((float)deviceInfo.SensorInfoList[sensorIndex].GetSensorValueFromDigitalValue(InReport[index++],true,false));

            float minSensorRangeValue = deviceInfo.SensorInfoList[sensorIndex].SensorMinimum;
            float maxSensorRangeValue = deviceInfo.SensorInfoList[sensorIndex].SensorMaximum;

            float alarmLowValue = alarmValue.CorrectedLow.ToFloat();
            float alarmHighValue = alarmValue.CorrectedHigh.ToFloat();

            // The alarm is active only when both corrected limits lie inside the sensor range, low
            // is below high, and the span differs from the full range. Limits that span the whole
            // range, such as the minimum and maximum themselves, read as no alarm.
            alarmValue.Active = ((alarmLowValue >= minSensorRangeValue) && (alarmHighValue <= maxSensorRangeValue) && (alarmHighValue - alarmLowValue != maxSensorRangeValue - minSensorRangeValue) && (alarmLowValue < alarmHighValue));
            // The sensor info receives the uncorrected High and Low values.
            deviceInfo.SensorInfoList[sensorIndex].HighAlarmValue = alarmValue.High.ToFloat();
            deviceInfo.SensorInfoList[sensorIndex].LowAlarmValue = alarmValue.Low.ToFloat();
        }            

        protected void PopulateSerialNumber(ref int Index)
        {
            // A serial of eight question marks flags the flash as erased.
            PopulateStringIn(ref Index, MicroLogDevice.SNLength, ref _SN);
            if (_SN.Equals("????????"))
            {
                ((PicoLiteIIDevice) deviceInfo).IsFlashErased = true;
            }
            else
            {
                ((PicoLiteIIDevice) deviceInfo).IsFlashErased = false;
            }

            // Make sure the transmission is correct.
            try
            {
                // This is only a check: anything that does not parse as a UInt32, including the
                // erased marker or a number that overflows, leaves the serial as "0".
                Convert.ToUInt32(_SN);
            }
            catch
            {
                _SN = "0";
            }
        }

        protected override void PopulateFirmwareVersion(ref int Index)
        {
            AuxiliaryLibrary.MathLib.IntegerFraction FW = new AuxiliaryLibrary.MathLib.IntegerFraction();
            // The integer part and the fractional part come from two consecutive bytes.
            FW.IntegerPart = Convert.ToInt16(InReport[Index++]);
            FW.FractionalPartBaseMinus2 = Convert.ToUInt16(InReport[Index++]);
            FirmwareVersion = FW.ToFloat();
		    ((IxtaVex.Devices.GenericDevice)deviceInfo).FirmwareVersion = FirmwareVersion;
        }

        protected override void PopulatePushRunDelay(ref int Index)
        {
            // Two bytes, low byte first.
            PushRunDelay = InReport[Index++];
            PushRunDelay += (ushort)(InReport[Index++] << 8);
        }

		protected override void PopulateTimerStatus(ref int Index)
		{
            // This position (Index+4) is "1" if TimerRun is enabled.
		    TimerRunEnabled = (InReport[Index + 4] == 1);
            // The block is four bytes of seconds followed by an enable byte. A disabled or
            // past-due timer falls into the catch, which resets the run time and clears the flag.
            try
            {
                if (TimerRunEnabled)
                {
                    // BitConverter reads the seconds in host byte order.
                    Int32 seconds = BitConverter.ToInt32(InReport, Index);
                    ((IxtaVex.Devices.GenericDevice)deviceInfo).Log(String.Format("[Status] Timer run set for: {0} seconds [{1}, {2}, {3}, {4}]", seconds, InReport[Index].ToString("X"), InReport[Index + 1].ToString("X"), InReport[Index + 2].ToString("X"), InReport[Index + 3].ToString("X")));
                    var t = TimeSpan.FromSeconds(seconds);
					// The timer end is the logger's current time plus the seconds; for example,
					// 3600 seconds after 10:00 gives 11:00. It is then compared against the PC's
					// local clock.
					TimerRunTime = new Time((CurrentTime.ToDateTime()).AddSeconds(t.TotalSeconds));
                    if (TimerRunTime.ToDateTime() < DateTime.Now)
                        throw(new Exception("Timer expired"));
                }
				else
                {
                    throw(new Exception("Timer run disabled"));
                }
				
            }
            catch (Exception)
            {
                TimerRunTime = new Time();
                TimerRunEnabled = false;
            }
            // The index advances past all five bytes whether or not the timer was valid.
            Index += 5;
		}        
        
		protected override void PopulateBatteryLevel(ref int Index)
        {
            // Capacity and ADC value are each two bytes, high byte first.
            decimal batteryCapacity = InReport[Index] << 8;
            batteryCapacity += InReport[Index + 1];
            Index = Index + 2;

            decimal internalADCValue = InReport[Index] << 8;
            internalADCValue += InReport[Index + 1];
            Index = Index + 2;

            // The level is the ADC value over the capacity, times 431.2, clamped to 0..100. For
            // example, capacity 1000 and ADC 200 give 86.24, stored as 86. A zero capacity makes
            // the decimal division throw.
            decimal currentLevel = (decimal)(internalADCValue / batteryCapacity) * 431.2m;
            if (currentLevel > 100)
            {
                currentLevel = 100;
            }
            if (currentLevel < 0)
            {
                currentLevel = 0;
            }
            BatteryLevel = (byte)currentLevel;
        }
        
        /// <summary>
        /// Populates the internal temperature sensor gain and offset (MSB first) into the calibration opcode.
        /// </summary>
        protected override void PopulateGainOffset(ref int Index)
        {
            // Gain
            deviceInfo.OpCodes.Setup.IncludeCalibration = false;
            // Gain and offset are each two bytes, high byte first; the offset is signed.
            deviceInfo.OpCodes.GetCalibration.InternalTemperatureGain = (ushort) (InReport[Index++] << 8);
            deviceInfo.OpCodes.GetCalibration.InternalTemperatureGain += InReport[Index++];

            // Offset
            deviceInfo.OpCodes.GetCalibration.InternalTemperatureOffset = (short) (InReport[Index++] << 8);
            deviceInfo.OpCodes.GetCalibration.InternalTemperatureOffset += InReport[Index++];
        }

	    private void PopulateCycleCompleted(ref int Index)
	    {
			// Only 0xAA means memory full; any other byte reads as not full.
			MemoryFull = InReport[Index++] == 0xAA;
		}

        #endregion
        #endregion
    }

    /// <summary>
    /// Reads the secondary status reply: setup time, run time and a signed time difference in
    /// seconds.
    /// </summary>
    [Serializable()]
    public class Status2 : Setup
    {
        #region Constructors
        public Status2(MicroXDevice deviceInfo) : base(deviceInfo)
        {

        }
        #endregion

        #region Initialize
        protected override void InitializeOpCodeSend()
        {
            this.OpCodeSend = PicoLite.OpCodes.Send.Status2;
        }

        protected override void InitializeOpCodeAck()
        {
            this.OpCodeAck = PicoLite.OpCodes.Ack.Status2;
        }
        #endregion

        #region Parsing
        #region Virtual
        public override bool ParseAck(ref byte[] data)
        {
            // As in Status, the base result is returned even when VerifyAck fails.
            bool success = base.ParseAck(ref data);
            int index = deviceInfo.StartByte;
            if (this.VerifyAck(ref index))
            {
                // Each time field is six BCD bytes, read in this order.
                parserSetupTime(ref index);
                parseRunTime(ref index);
                parseTimeDifference(ref index);
            }
            return success;
        }
        #endregion

        #region Protected
        protected override void PopulateReport()
        {
            // The request again holds only the send opcode.
            DorbeRio.OpCodes.OpCode.InitializeArray(ref OutReport);
            int index = DorbeRio.OpCodes.PicoLite.OpCodes.StartByte;
            PopulateOpCodeSend(ref index);
        }

        private void parseTimeDifference(ref int Index)
        {
            // Four bytes in host byte order. Index is not advanced because this is the last field.
            TimeDifferenceSeconds = BitConverter.ToInt32(InReport, Index);

            ((IxtaVex.Devices.GenericDevice)deviceInfo).Log(String.Format("[Status2] TimeDifferenceInSeconds: {0} seconds [{1}, {2}, {3}, {4}]", TimeDifferenceSeconds, InReport[Index].ToString("X"), InReport[Index + 1].ToString("X"), InReport[Index + 2].ToString("X"), InReport[Index + 3].ToString("X")));
            ((IxtaVex.Devices.GenericDevice)deviceInfo).Log("parseTimeDifference = " + TimeDifferenceSeconds);
            
            ((PicoLiteIIDevice) deviceInfo).TimeDifferenceInSeconds = TimeDifferenceSeconds;
        }

        private void parseRunTime(ref int Index)
        {
            // ToDateTime is not wrapped here, so a run time that is not a valid date throws out of
            // ParseAck.
            RunTime.Parse(InReport, ref Index);
            ((IxtaVex.Devices.GenericDevice)deviceInfo).Log("RunTime = " + RunTime);
            ((PicoLiteIIDevice) deviceInfo).RunTime = RunTime.ToDateTime();
        }

        private void parserSetupTime(ref int Index)
        {
            SetupTime.Parse(InReport, ref Index);
            ((IxtaVex.Devices.GenericDevice)deviceInfo).Log("SetupTime = " + SetupTime);
        }

        private static readonly byte[] sendOpCode = new byte[] { 0x1A };
        private static readonly byte[] receiveOpCode = new byte[] { 0x22 };
        #endregion 
        #endregion
    }
}
