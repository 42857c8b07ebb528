using System;

namespace DorbeRio.OpCodes
{
    /// <summary>
    /// A logger's date and time as the protocols carry it: a year within the century (2000 + Year)
    /// and the other fields one each; every family reads and writes its own byte layout.
    /// </summary>
    [Serializable()]
    public abstract class Time : ICloneable
    {
        public byte Year { get; set; }
        public byte Month { get; set; }
        public byte Day { get; set; }
        public byte Hour { get; set; }
        public byte Minute { get; set; }
        public int Second { get; set; }

        /// <summary>A new time holds the host's clock; Invalidate clears it.</summary>
        protected Time()
        {
            Set(DateTime.Now);
        }

        protected Time(Time TimeObject)
        {
            Year = TimeObject.Year;
            Month = TimeObject.Month;
            Day = TimeObject.Day;
            Hour = TimeObject.Hour;
            Minute = TimeObject.Minute;
            Second = TimeObject.Second;
        }

        protected Time(DateTime TimeObject)
        {
            Set(TimeObject);
        }

        public abstract void Parse(byte[] Report, ref long Index);
        public abstract bool ParseDataPacketTime(byte[] Report, ref long Index, Time StartingTime);
        public abstract void Populate(ref byte[] Report, ref long Index);
        public abstract object Clone();

        public void Parse(byte[] Report, ref int Index)
        {
            long index = Index;
            Parse(Report, ref index);
            Index = (int)index;
        }

        public bool ParseDataPacketTime(byte[] Report, ref int Index, Time StartingTime)
        {
            long index = Index;
            bool result = ParseDataPacketTime(Report, ref index, StartingTime);
            Index = (int)index;
            return result;
        }

        public void Populate(ref byte[] Report, ref int Index)
        {
            long index = Index;
            Populate(ref Report, ref index);
            Index = (int)index;
        }

        public virtual void Set(DateTime dateTime)
        {
            Year = Convert.ToByte(dateTime.Year % 100);
            Month = Convert.ToByte(dateTime.Month);
            Day = Convert.ToByte(dateTime.Day);
            Hour = Convert.ToByte(dateTime.Hour);
            Minute = Convert.ToByte(dateTime.Minute);
            Second = dateTime.Second;
        }

        /// <summary>Sets the time from its text as the setup pages show it (current culture).</summary>
        public void Set(string dateTime)
        {
            Set(DateTime.Parse(dateTime));
        }

        /// <summary>Throws when the fields are no real date (an invalidated or unread time).</summary>
        public DateTime ToDateTime()
        {
            return new DateTime(2000 + Year, Month, Day, Hour, Minute, Second);
        }

        public bool Valid
        {
            get
            {
                try { ToDateTime(); return true; }
                catch (ArgumentException) { return false; }
            }
        }

        /// <summary>Clears every field; the time is then not Valid (month 0) until set again.</summary>
        public void Invalidate()
        {
            Year = Month = Day = Hour = Minute = 0;
            Second = 0;
        }

        public void Increase(long Seconds)
        {
            Set(ToDateTime().AddSeconds(Seconds));
        }

        public void Decrease(long Seconds)
        {
            Set(ToDateTime().AddSeconds(-Seconds));
        }

        public override string ToString()
        {
            if (Valid)
                return ToDateTime().ToString("yyyy-MM-dd HH:mm:ss");
            return String.Format("{0:00}-{1:00}-{2:00} {3:00}:{4:00}:{5:00} (invalid)", Year, Month, Day, Hour, Minute, Second);
        }

        /// <summary>Two times are equal when all their fields are.</summary>
        public override bool Equals(object obj)
        {
            Time other = obj as Time;
            return !ReferenceEquals(other, null) && Year == other.Year && Month == other.Month && Day == other.Day
                && Hour == other.Hour && Minute == other.Minute && Second == other.Second;
        }

        public override int GetHashCode()
        {
            return ((((Year * 13 + Month) * 32 + Day) * 24 + Hour) * 60 + Minute) * 60 + Second;
        }

        public static bool operator ==(Time a, Time b)
        {
            if (ReferenceEquals(a, null))
                return ReferenceEquals(b, null);
            return a.Equals(b);
        }

        public static bool operator !=(Time a, Time b)
        {
            return !(a == b);
        }
    }
}
