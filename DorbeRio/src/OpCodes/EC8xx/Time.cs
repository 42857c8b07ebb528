using System;

namespace DorbeRio.OpCodes.EC8xx
{
    /// <summary>
    /// EC8xx date and time: four bytes holding 6 bits of year, 4 of month, 5 of day, 5 of hour, 6 of
    /// minute and 6 of second, high bits first; all four bytes zero means no time (an unset timer).
    /// The same layout heads data packets, where a timestamp reply marks a timestamp entry.
    /// </summary>
    [Serializable()]
    public class Time : DorbeRio.OpCodes.Time
    {
        public static Time Now
        {
            get { return new Time(DateTime.Now); }
        }

        public Time()
            : base()
        { }

        public Time(DorbeRio.OpCodes.Time TimeObject)
            : base(TimeObject)
        { }

        public Time(DateTime TimeObject)
            : base(TimeObject)
        { }

        public override void Parse(byte[] Report, ref long Index)
        {
            Year = Convert.ToByte(Report[Index] >> 2);
            Month = Convert.ToByte(((Report[Index] & 3) << 2) + (Report[Index + 1] >> 6));
            Day = Convert.ToByte((Report[Index + 1] & 0x3E) >> 1);
            Hour = Convert.ToByte(((Report[Index + 1] & 1) << 4) + ((Report[Index + 2] & 0xF0) >> 4));
            Minute = Convert.ToByte(((Report[Index + 2] & 0xF) << 2) + (Report[Index + 3] >> 6));
            Second = Report[Index + 3] & 0x3F;
            Index += 4;
        }

        /// <summary>True when the packet is a timestamp reply rather than a data packet.</summary>
        public override bool ParseDataPacketTime(byte[] Report, ref long Index, DorbeRio.OpCodes.Time StartingTime)
        {
            Parse(Report, ref Index);
            return Report[OpCodes.StartByte] == OpCodes.Ack.TimeStamp[0];
        }

        public override void Populate(ref byte[] Report, ref long Index)
        {
            Report[Index++] = (byte)((Year << 2) | (Month >> 2));
            Report[Index++] = (byte)(((Month & 3) << 6) | (Day << 1) | (Hour >> 4));
            Report[Index++] = (byte)(((Hour & 0xF) << 4) | (Minute >> 2));
            Report[Index++] = (byte)(((Minute & 3) << 6) | (Second & 0x3F));
        }

        public override object Clone()
        {
            return new Time(this);
        }
    }
}
