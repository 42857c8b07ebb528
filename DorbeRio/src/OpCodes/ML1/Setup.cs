/*
 * Builds the ML1 setup request and, in the Status subclass, parses the status reply into the same
 * properties. Setup's Populate* methods write fields into OutReport in order: op code, clock,
 * setup flags, interval, temperature alarm, comment, timer-run time, averaging byte and four
 * skipped bytes, then a checksum. Status overrides many of them to read InReport instead, passing
 * one Index from step to step so each starts where the last ended. The call order therefore fixes
 * the byte layout. Status also writes the firmware version and the download packet count to the
 * device.
 */
using System;
using System.Linq;
using AuxiliaryLibrary.MathLib;
using IxtaVex.Devices;
using IxtaVex.Sensors;
using DorbeRio.Devices;
using DorbeRio.OpCodes.Generic;
using DorbeRio.Properties;
using DorbeRio.Settings;

namespace DorbeRio.OpCodes.ML1
{
    public class Setup : DorbeRio.OpCodes.Generic.Setup
    {
        /// <summary>
        /// Stored in the low nibble of the averaging byte; RawData is 0 and each later member
        /// averages one more measurement, up to 3.
        /// </summary>
        protected enum AverageControlEnum
        {
            RawData = 0,
            Average2Measurements,
            Average3Measurements,
            Average4Measurements
        };
        
        bool _EducationMode = false;
        protected Time _TimerTime;
        /// <summary>
        /// Defaults to true, so a setup built without a prior status marks the humidity sensor as
        /// present.
        /// </summary>
        bool _InternalHumiditySensorExists = true;

        protected Time TimerTime
        {
            get { return _TimerTime; }
            set { _TimerTime = value; }
        }
        private float _NTCOffset;
        private AverageControlEnum _AverageControl;
        private bool _SpikeEliminationEnabled;

        public override int OutReportSize
        {
            get { return (OpCodes.PacketSizeSend.Setup); }
        }
        public SampleCapacityKEnum SampleCapacityK
        {
            get;
            set;
        }

        public float NTCOffset
        {
            get { return _NTCOffset; }
            protected set { _NTCOffset = value; }
        }

        protected bool InternalHumiditySensorExists
        {
            get { return _InternalHumiditySensorExists; }
            set { _InternalHumiditySensorExists = value; }
        }

        protected AverageControlEnum AverageControl
        {
            get { return _AverageControl; }
            set { _AverageControl = value; }
        }

        protected bool SpikeEliminationEnabled
        {
            get { return _SpikeEliminationEnabled; }
            set { _SpikeEliminationEnabled = value; }
        }

        protected bool EducationMode
        {
            get { return _EducationMode; }
            set { _EducationMode = value; }
        }

        #region Construction
        public Setup(MicroXDevice deviceInfo)
            : base(deviceInfo, ProtocolTypeEnum.ML1)
        {
            this.CurrentTime = new Time();

            // Invalidated so the six timer-run bytes carry an invalid time until a caller sets
            // one.
            this.TimerRunTime = new Time();
            this.TimerRunTime.Invalidate();

            // The checksum goes at byte 59 of the report.
            this.CheckSumByteLocation = 59;
        }

        protected override void InitializeOpCodeSend()
        {
            OpCodeSend = OpCodes.Send.Setup;
        }

        protected override void InitializeOpCodeAck()
        {
        }
        #endregion

        #region Methods
        public override bool ParseAck(ref byte[] data)
        {
            bool res = base.ParseAck(ref data);
            return res;
        }

        protected override void PopulateReport()
        {
            base.PopulateReport();
            int Index = OpCodes.StartByte;
            base.PopulateOpCodeSend(ref Index);
            PopulateTime(ref Index);
            PopulateSetup(ref Index); 
            PopulateInterval(ref Index);
            PopulateAlarms(ref Index);
            this.PopulateStringOut(ref Index,Comment, MicroLiteIDevice.CommentLength);
            PopulateTimerRun(ref Index);
            PopulateSpikeAndAverageControl(ref Index);
            // Skips four bytes; SignCheckSum receives the position after them.
            Index += 4;
            SignCheckSum(Index);
        }

        protected override void PopulateExternalSensorStatus(ref int Index)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The ML1 setup request has no status byte to write; Status overrides this method to read
        /// one.
        /// </summary>
        protected override void PopulateStatus(ref int Index)
        {
            throw new NotSupportedException();
        }

        protected override void PopulateSetup(ref int Index)
        {
            int BitIndex = 0;

            // Packs eight flags into one byte, bit 0 first, with bit 2 always set. E.g. humidity
            // present, Fahrenheit and cyclic mode give 1+2+4+8 = 0x0F.
            this.OutReport[Index++] =
            (byte)((Convert.ToByte(InternalHumiditySensorExists) << BitIndex++) |        //SetupByte1 bit 0
             (Convert.ToByte(Fahrenheit) << BitIndex++) |                                //SetupByte1 bit 1
             (Convert.ToByte(true) << BitIndex++) |               //SetupByte1 bit 2 - RunMode
             (Convert.ToByte(CyclicMode) << BitIndex++) |                                //SetupByte1 bit 3
             (Convert.ToByte(TimerRunEnabled) << BitIndex++) |                           //SetupByte1 bit 4
             (Convert.ToByte(PushRun) << BitIndex++) |                                   //SetupByte1 bit 5
             (Convert.ToByte(TestMode) << BitIndex++) |                                    //SetupByte1 bit 6
             (Convert.ToByte(EducationMode) << BitIndex++));                                       //SetupByte1 bit 7
        }

        protected override void PopulateTime(ref int Index)
        {
            // Sends the host clock, UTC or local depending on the UTC0 setting, and CurrentTime
            // keeps the value that was sent.
            CurrentTime = new Time(SettingsFile.BaseSettings.UTC0 ? System.DateTime.UtcNow : System.DateTime.Now);
            CurrentTime.Populate(ref OutReport, ref Index);
        }

        protected override void PopulateLCDnLEDConfiguration(ref int Index)
        {
            byte BitIndex = 4; // First nibble

            // LCDConfiguration fills the low nibble and must stay below 16, or it spills into the
            // LED bits.
            this.OutReport[Index++] = (byte)(
                (byte)LCDConfiguration |                                                                      //SetupByte 2 - lower nibble
                (Convert.ToByte(LEDBlinkOnInternalTemperatureAlarm) << BitIndex ) |                           //SetupByte 2 - bit 4
                (Convert.ToByte(LEDBlinkOnInternalHumidityAlarm) << (BitIndex + 1)) |                         //SetupByte 2 - bit 5
                (Convert.ToByte(LEDBlinkOnExternalSensorAlarm) << (BitIndex + 2)) |                           //SetupByte 2 - bit 6
                (Convert.ToByte(RedLEDBlinkOnNormalized) << (BitIndex + 3)));                 //SetupByte 2 - bit 7
        }

        protected override void PopulateInterval(ref int Index)
        {
            // Big-endian, e.g. Interval 300 (0x012C) gives 0x01 then 0x2C.
            OutReport[Index++] = (byte)((this.Interval & (UInt16)0xFF00) >> 8);
            OutReport[Index++] = (byte)(this.Interval & 0xFF);
        }

        protected override void PopulateAlarms(ref int Index)
        {
            // Only the internal temperature alarm is sent, and the aux method does not use the
            // sensor index.
            PopulateAlarmsAux(ref Index, ref this.InternalTemperatureAlarm, 0);
        }

        protected override void PopulateAlarmsAux(ref int Index, ref Alarm AlarmValue, int SensorIndex)
        {
            // High limit first, then low; ConvertTools advances Index past each value.
            ConvertTools.PopulateAlarm(AlarmValue.High, ref Index, ref this.OutReport);
            ConvertTools.PopulateAlarm(AlarmValue.Low, ref Index, ref this.OutReport);
        }

        protected override void PopulateAlarmInfo(ref int Index)
        {
            // The alarm delay is big-endian, like the interval.
            OutReport[Index++] = (byte)((this.AlarmDelay & (ushort)0xFF00) >> 8);
            OutReport[Index++] = (byte)(this.AlarmDelay & 0xFF);
        }

        protected virtual void PopulateSpikeAndAverageControl(ref int Index)
        {
            const int ControlBitIndex = 4;
            // E.g. Average3Measurements (2) with spike elimination gives 2 + 0x10 = 0x12.
            byte Value = (byte)((byte)AverageControl + (Convert.ToByte(SpikeEliminationEnabled) << ControlBitIndex));
            OutReport[Index++] = Value;
        }

        /// <summary>
        /// Six bytes in the order year, month, day, hour, minute and second.
        /// </summary>
        protected void PopulateTimerRun(ref int Index)
        {
            /*
                TimerRun_Byte1 | Year after 2000
                TimerRun_Byte2 | Month
                TimerRun_Byte3 | Day
                TimerRun_Byte4 | Hour
                TimerRun_Byte5 | Minute
                TimerRun_Byte6 | Second
            */
            OutReport[Index++] = TimerRunTime.Year;
            OutReport[Index++] = TimerRunTime.Month;
            OutReport[Index++] = TimerRunTime.Day;
            OutReport[Index++] = TimerRunTime.Hour;
            OutReport[Index++] = TimerRunTime.Minute;
            OutReport[Index++] = (byte)TimerRunTime.Second;
        }

        #endregion
	}

    /// <summary>
    /// Reuses Setup's layout to read the status reply: its Populate* overrides read InReport and
    /// set the properties that Setup writes.
    /// </summary>
    public class Status : Setup
    {
        public override int OutReportSize 
        {
            get { return (OpCodes.PacketSizeSend.Status); }
        }
        
        public override int InReportSize
        {
            get { return (OpCodes.PacketSizeAck.Status); }
        }

        #region Construction
        public Status(MicroXDevice deviceInfo)
            : base(deviceInfo)
        {
            this.TimerRunTime = new Time();
            this.TimerRunTime.Invalidate();
        }

        protected override void InitializeOpCodeSend()
        {
            OpCodeSend = OpCodes.Send.Status;
        }

        protected override void InitializeOpCodeAck()
        {
            OpCodeAck = OpCodes.Ack.Status;
        }
        #endregion 

        #region Methods
        public override bool ParseAck(ref byte[] data)
        {
            // While a setup is being sent, status replies are not parsed and count as success.
            if (deviceInfo.SetupInProcess) return true;
            
            bool res = base.ParseAck(ref data);
            int Index = OpCodes.StartByte;

            if (VerifyAck(ref Index))
            {
                // The byte after the op code gives the length, and the byte after that is skipped.
                Length = InReport[Index++];
                Index++;
                PopulateFirmwareVersion(ref Index);
                // Must follow PopulateFirmwareVersion, because the packet count formula uses the
                // device firmware version set there. The SampleCapacityK used for the cap is still
                // the value from before this reply, since PopulateSampleCapacity runs later.
                PopulateSampleCount(ref Index);
                PopulateTime(ref Index);
                // Status flags are read before the alarms, so the alarm unit matches this reply.
                PopulateStatus(ref Index);
                PopulateInterval(ref Index);
                PopulateAlarms(ref Index);
                PopulateStringIn(ref Index, MicroLiteIDevice.CommentLength, ref this._Comment);
                PopulateNumericSN(ref Index);
                PopulateNTCOffset(ref Index);
                PopulateBatteryLevel(ref Index);
                PopulateSampleCapacity(ref Index);
                PopulateSpikeAndAverageControl(ref Index);
                Index += 4;
                // Listeners are notified only after every field has been read.
                OnStatusArrived(this);
            }

            return res;
        }

        protected override void PopulateReport()
        {
            // The request carries only the op code.
            OpCode.InitializeArray(ref this.OutReport);

            int Index = OpCodes.StartByte;
            base.PopulateOpCodeSend(ref Index);      
        }

        protected override void PopulateStatus(ref int Index)
        {
            InternalTemperatureSensorActive = true;
            InternalHumiditySensorExists = ((InReport[Index] & 0x1) > 0);
            Fahrenheit = Convert.ToBoolean(InReport[Index] & 0x2);
            // Bit 2 is read inverted: clear means RunMode true.
            RunMode = Convert.ToBoolean(!(Convert.ToBoolean(InReport[Index] & 0x4)));
            CyclicMode = Convert.ToBoolean(InReport[Index] & 0x8);
            TimerRunEnabled = Convert.ToBoolean(InReport[Index] & 0x10);
            PushRun = Convert.ToBoolean(InReport[Index] & 0x20);
            TestMode = Convert.ToBoolean(InReport[Index] & 0x40);
            EducationMode = Convert.ToBoolean(InReport[Index] & 0x80);
            Index++;
        }

        protected override void PopulateTime(ref int Index)
        {
            CurrentTime.Parse(InReport, ref Index);
            
            // First we set our UTC0 assumption to base on our device type
            this.deviceInfo.UTC0 = false;

            // Only the low four bits of the month are kept.
            CurrentTime.Month = Convert.ToByte(CurrentTime.Month & 0xF);
            // Positive when the device clock is behind the host, e.g. device 10:00:00 and host
            // 10:00:05 give 5 seconds.
            UTCDiff = ((SettingsFile.BaseSettings.UTC0 ? System.DateTime.UtcNow : System.DateTime.Now) - CurrentTime.ToDateTime());

        }

        protected override void PopulateInterval(ref int Index)
        {
            // Reads back the big-endian interval written by Setup.PopulateInterval.
            Interval = (UInt16)(InReport[Index++] << 8);
            Interval += (UInt16)(InReport[Index++]);
        }

        protected override void PopulateAlarmsAux(ref int Index, ref Alarm AlarmValue, int SensorIndex)
        {
            // Alarm values are tagged with the unit read in PopulateStatus.
            AlarmValue.Fahrenheit = Fahrenheit;
            AlarmValue.High = (float)ConvertTools.DecodeMicroLiteValue(ref Index, (byte[])InReport);
            AlarmValue.Low = (float)ConvertTools.DecodeMicroLiteValue(ref Index, (byte[])InReport);
        }

        protected override void PopulateFirmwareVersion(ref int Index)
        {
            // The high nibble is the major version and the low nibble the minor. The result is
            // also copied to the device so that PopulateSampleCount can use it.
            int Major = InReport[Index] >> 4;
            int Minor = InReport[Index++] & 0xF;
            IntegerFraction tmp = new IntegerFraction(Major,Minor,2);
            this.FirmwareVersion = tmp.ToFloat();
            ((GenericDevice)deviceInfo).FirmwareVersion = FirmwareVersion;
        }

        protected override void PopulateBatteryLevel(ref int Index)
        {
            // Before firmware 2.01 the raw byte is scaled by 1.33 and capped at 100, e.g. 60 gives
            // 79.8, which rounds to 80. Later firmware reports a percentage directly, clamped to
            // 100.
            if(FirmwareVersion < 2.01)
                BatteryLevel = Convert.ToByte(Math.Min((double)100, (double)InReport[Index++] * 1.33)); //100 / (255 * 0.75) = 1.33
            else
                BatteryLevel = InReport[Index++];

            if (BatteryLevel > 100)
                BatteryLevel = 100;
        }

        private void PopulateNTCOffset(ref int Index)
        {
            // DecodeMicroLiteValue advances Index past the encoded value.
            NTCOffset = ConvertTools.DecodeMicroLiteValue(ref Index, InReport);
        }

        private void PopulateSampleCapacity(ref int Index)
        {
            try
            {
                // The byte is cast straight to the capacity enum.
                SampleCapacityK = (SampleCapacityKEnum)InReport[Index++];
            }
            catch (System.Exception)
            {
                SampleCapacityK = SampleCapacityKEnum.K8;
            }
        }

        private void PopulateSampleCount(ref int Index)
        {
            // Big-endian count, capped at 8000 for K8 and at 16000 otherwise.
            SampleCount = InReport[Index++] * 256;
            SampleCount += InReport[Index++];

            SampleCount = Math.Min(SampleCount, SampleCapacityK == SampleCapacityKEnum.K8 ? (int)8000 : (int)16000);

            if (((GenericDevice)deviceInfo).FirmwareVersion < 2.0)
            {
                // Older firmware, e.g. 1000 samples gives ceil(250*9/225) = 10 packets, and 1001
                // gives ceil(2259/225) = 11.
                deviceInfo.NumberOfDownloadPackets = (int)Math.Ceiling((Math.Ceiling(SampleCount / 4d) * 9d / 225d));
            }
            else
            {
                // Newer firmware holds 80 samples per packet, e.g. 1000 samples gives 13 packets.
                deviceInfo.NumberOfDownloadPackets = (int)Math.Ceiling((double)SampleCount / 80d);
            }
        }

        protected override void PopulateSpikeAndAverageControl(ref int Index)
        {
            // Reverses Setup's averaging byte: the low nibble is the average mode and bit 4 is
            // spike elimination.
            AverageControl = (AverageControlEnum)(InReport[Index] & 0xF);
            SpikeEliminationEnabled = Convert.ToBoolean(InReport[Index++] & 0x10);
        }

        /// <summary>
        /// Device's serial number is encoded as sn = a*256^3 + b*256^2 + c*256 + d, 
        /// where a, b, c and d are defined on consecutive packet bytes
        /// </summary>
        /// <param name="Index"></param>
        private void PopulateNumericSN(ref int Index)
        {
            // Reads SNLength bytes, most significant first, e.g. bytes 00 00 01 02 give 258, the
            // same text that ML1's SetSN turns back into those bytes.
            int sn = 0;
            for (int i = 0; i < MicroLiteIDevice.SNLength; i++)
            {
                sn *= 256;
                sn += InReport[Index++];
            }
            this.SN = sn.ToString();
        }
        #endregion
	}	
}
