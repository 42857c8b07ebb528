/*
 * Holds timer state shared by the protocol-specific timer-run commands. Subclasses create Timer in
 * their constructors and fill it in Populate. ParseAck runs the base parse and then throws, since
 * no reply is decoded.
 */
using System;

using DorbeRio.Devices;
using DorbeRio.Settings;

namespace DorbeRio.OpCodes.Generic
{
    [Serializable]
    public abstract class TimerRun : OpCode
    {
        public Time Timer;
        public bool TimerRunEnabled;

        public TimerRun(MicroXDevice deviceInfo, ProtocolTypeEnum ProtocolType)
            : base(deviceInfo, ProtocolType) { }
        public abstract void Populate(DateTime TimerTime);
        public override bool ParseAck(ref byte[] data)
        {
            base.ParseAck(ref data);
            throw new Exception("Cannot parse acknowledgment packet.");
        }

        /// <summary>
        /// Zeroes every field, so Timer must already exist.
        /// </summary>
        protected void InitializeTimerRun()
        {
            Timer.Year = 0;
            Timer.Month = 0;
            Timer.Day = 0;
            Timer.Hour = 0;
            Timer.Minute = 0;
            Timer.Second = 0;
        }
    }
}
