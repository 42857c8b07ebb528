using System;
using System.Collections.Generic;
using System.Reflection;

namespace IxtaVex.Sensors
{
    /// <summary>
    /// Gives the minutes to add to the stored times.
    /// </summary>
    public delegate double UTCOffsetSourceDelegate();

    /// <summary>
    /// A read view of a sensor's time list (named by a property or field of its owner), shifted by
    /// the minutes its offset source gives at the time of reading.
    /// </summary>
    [Serializable]
    public class UTCProcessedList
    {
        private object Owner;
        private string MemberName;
        private UTCOffsetSourceDelegate OffsetSource;

        public UTCProcessedList(object Owner, string MemberName, UTCOffsetSourceDelegate OffsetSource)
        {
            this.Owner = Owner;
            this.MemberName = MemberName;
            this.OffsetSource = OffsetSource;
        }

        public void ChangeUTCOffsetSource(UTCOffsetSourceDelegate OffsetSource)
        {
            this.OffsetSource = OffsetSource;
        }

        private List<DateTime> Source
        {
            get
            {
                const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
                Type t = Owner.GetType();
                PropertyInfo p = t.GetProperty(MemberName, Flags);
                object value = p != null ? p.GetValue(Owner, null) : t.GetField(MemberName, Flags).GetValue(Owner);
                return (value as List<DateTime>) ?? new List<DateTime>();
            }
        }

        private double OffsetMinutes
        {
            get { return OffsetSource == null ? 0 : OffsetSource(); }
        }

        public int Count
        {
            get { return Source.Count; }
        }

        public DateTime this[int Index]
        {
            get { return Source[Index].AddMinutes(OffsetMinutes); }
        }

        /// <summary>
        /// A new list holding every time with the offset applied.
        /// </summary>
        public List<DateTime> Data
        {
            get
            {
                double Offset = OffsetMinutes;
                return Source.ConvertAll(t => t.AddMinutes(Offset));
            }
        }

        public int FindIndex(Predicate<DateTime> match)
        {
            return Data.FindIndex(match);
        }
    }
}
