/*
 * Extends the PicoLite setup report for PicoLite2. The flag byte gains a stop-on-key-press bit,
 * the LED byte position is skipped, and the alarm-delay pair is replaced by a push-run delay.
 * PopulateReport first lets the PicoLite version fill the whole report through the overridden
 * methods, then rewrites it from the start. The skipped LED byte therefore keeps the value written
 * by the PicoLite pass.
 */
using System;
using DorbeRio.Devices;
using AuxiliaryLibrary;
using AuxiliaryLibrary.MathLib;

namespace DorbeRio.OpCodes.PicoLite2
{

    [Serializable]
    public class Setup : PicoLite.Setup, ICloneableEx
    {
        #region Member Variables
        public UInt16 _PushRunDelay;
        #endregion

		
		public Setup(MicroXDevice deviceInfo) : base(deviceInfo)
        {
            SetupTime = new PicoLite.Time();
            RunTime = new PicoLite.Time();
        }

        #region Member Properties

		public UInt16 PushRunDelay
        {
            get => _PushRunDelay;
            set
            {
                // Clamps to 0..1439 minutes, one short of a day; 1500 is stored as 1439, which
                // PushRunDelayTime shows as 23:59.
                if (value < 0)
                    _PushRunDelay = 0;
                else if (value >= 24*60)
                    _PushRunDelay = (24*60)-1;
                else
                    _PushRunDelay = value;
            }
        }

        public Time PushRunDelayTime
        {
            get
            {
                // Only the hour and minute carry meaning, since the date is fixed; a failed
                // construction yields 00:15.
                try { return new Time(new DateTime(2014, 1, 15, PushRunDelay / 60, PushRunDelay % 60, 0)); }
                catch (Exception) { return new Time(new DateTime(2014, 1, 15, 0, 15, 0)); }
            }
            set
            {
                // Hour and minute fold into minutes, so 01:30 gives 90; a failure stores 0.
                try { PushRunDelay = (ushort)(value.Hour * 60 + value.Minute); }
                catch (Exception) { PushRunDelay = 0; }
            }
        }
        
        public PicoLite.Time SetupTime { get; set; }

        public PicoLite.Time RunTime { get; set; }

        public bool TimeDifference { get; set; }

        public int TimeDifferenceSeconds { get; set; }

        #endregion

        #region Setup Population and Analyzation

        protected override void PopulateReport()
        {
            base.PopulateReport();
            int Index = OpCodes.StartByte;

            PopulateOpCodeSend(ref Index);
            PopulateSetup(ref Index);
            PopulateTime(ref Index);
            Index += 1;
            OutReport[Index++] = UTC;
            PopulateInterval(ref Index);
            PopulateAlarms(ref Index);
            PopulateTimerStatus(ref Index);
            PopulatePushRunDelay(ref Index);
            Index += 3;
            PopulateGainOffset(ref Index);
            Index += 20;
            PopulateStringOut(ref Index, Comment, MicroLogDevice.CommentLength);
        }

        protected virtual void PopulatePushRunDelay(ref int Index)
        {
            // Sent low byte first: 90 minutes goes out as 0x5A, 0x00.
            OutReport[Index++] = (byte)(PushRunDelay & 0xFF);
            OutReport[Index++] = (byte)((PushRunDelay & 0xFF00) >> 8);
        }

        protected override void PopulateSetup(ref int Index)
        {
            var Offset = 0;
            // Same bits as the PicoLite flag byte, plus bit 5 for stop on key press.
            OutReport[Index++] = (byte)((Convert.ToByte(RunMode) << Offset) |
                                        (Convert.ToByte(CyclicMode) << Offset + 1) |
                                        (Convert.ToByte(PushRun) << Offset + 2) |
                                        (Convert.ToByte(Fahrenheit) << Offset + 3) |
                                        (Convert.ToByte(BoomerangActive) << Offset + 4) |
                                        (Convert.ToByte(StopOnKeyPress) << Offset + 5));
        }
       
        #endregion

    }

}
