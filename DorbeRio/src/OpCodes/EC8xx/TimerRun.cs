/*
 * Sends a timer-run command. The caller first calls Populate with the start time to fill Timer;
 * PopulateReport then writes the opcode bytes followed by Timer's own bytes. No reply is decoded,
 * and ParseAck and VerifyAck throw.
 */
using System;

using DorbeRio.Devices;

namespace DorbeRio.OpCodes.EC8xx
{
    [Serializable]
    public class TimerRun : Generic.TimerRun
    {
        public TimerRun(MicroXDevice deviceInfo)
            : base(deviceInfo, deviceInfo.Protocol) 
        {
            Timer = new Time();
        }
        protected override void InitializeOpCodeSend()
        {
            OpCodeSend = OpCodes.Send.TimerRun;
        }

        protected override void InitializeOpCodeAck()
        { }

        public override bool ParseAck(ref byte[] data)
        {
            base.ParseAck(ref data);
            throw new Exception("Cannot parse acknowledgment packet.");
        }
        protected override bool VerifyAck(ref int Index)
        {
            throw new NotSupportedException();
        }

        protected override void PopulateReport()
        {
            base.PopulateReport();

            int Index = OpCodes.StartByte;

            PopulateOpCodeSend(ref Index);

            PopulateTime(ref Index);
        }
        public override void Populate(DateTime TimerTime)
        {
            // TimerRunEnabled must be set before calling Populate. When it is false, the timer is
            // zeroed and the given time is ignored.
            if (!TimerRunEnabled)
            {
                InitializeTimerRun();
                return;
            }
        
            // The year is stored as an offset from 2000 in one byte, so only years 2000 to 2255
            // fit.
            Timer.Year = (byte)(TimerTime.Year - 2000);
            Timer.Month = (byte)TimerTime.Month;
            Timer.Day = (byte)TimerTime.Day;
            Timer.Hour = (byte)TimerTime.Hour;
            Timer.Minute = (byte)TimerTime.Minute;
            Timer.Second = (byte)TimerTime.Second;

        }
        protected void PopulateTime(ref int Index)
        {
            Timer.Populate(ref OutReport, ref Index);

        }
    }
}
