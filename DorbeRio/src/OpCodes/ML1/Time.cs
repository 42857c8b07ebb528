using System;

using DorbeRio.Settings;

namespace DorbeRio.OpCodes.ML1
{
    /// <summary>
    /// ML1 time, stored as byte fields, with a two-digit year.
    /// </summary>
    public class Time : DorbeRio.OpCodes.Time
    {
        public Time()
            : base()
        {
        }
        public Time(Time TimeObject)
            : base((DorbeRio.OpCodes.Time)TimeObject)
        {
        }
        public Time(DateTime TimeObject)
            : base(TimeObject)
        {
        }

        /// <summary>
        /// Parse time bytes into this instance
        /// </summary>
        /// <param name="Report">Report to be parsed</param>
        /// <param name="Index">Index of the packet element to be parsed. Also, this value is incremented with the bytes read</param>
        public override void Parse(Byte[] Report, ref Int64 Index)
        {
            // Reads six bytes, one per field, and advances Index by 6. Year is one byte, matching
            // Set, which keeps Year % 100.
            this.Year = Report[Index++];
            this.Month = Report[Index++];
            this.Day = Report[Index++];
            this.Hour = Report[Index++];
            this.Minute = Report[Index++];
            this.Second = Report[Index++];
        }
        
        /// <summary>
        /// Parse time bytes into this instance
        /// </summary>
        /// <param name="Report">Report to be parsed</param>
        /// <param name="Index">Index of the packet element to be parsed. Also, this value is incremented with the bytes read</param>
        public void ParseAux(Byte[] Report, ref Int64 Index)
        {
            // Reads three packed bytes and advances Index by 3. Month is added to, not replaced,
            // so it must already hold its base value. Example: 0x8B 0x5C 0x9E gives Month +2, Day
            // 5, 21:50:30.
            this.Month += (Byte)((Report[Index] & 0xC0) >> 6);
            this.Day = (Byte)((Report[Index] & 0x3E) >> 1);
            this.Hour = (Byte)((Report[Index++] & 0x01) << 4);
            this.Hour += (Byte)((Report[Index] & 0xF0) >> 4);
            this.Minute = (Byte)((Report[Index++] & 0x0F) << 2);
            this.Minute += (Byte)((Report[Index] & 0xC0) >> 6);
            this.Second = (Byte)(Report[Index++] & 0x3F);
        }

        /// <summary>
        /// Sets this instance from the passed date time
        /// </summary>
        /// <param name="dateTime">Date Time</param>
        public override void Set(DateTime dateTime)
        {
            // Parse time
            this.Year = Convert.ToByte(dateTime.Year % 100);
            // Year above keeps only the last two digits. Example: 2023 becomes 23.
            this.Month = Convert.ToByte(dateTime.Month);
            this.Day = Convert.ToByte(dateTime.Day);
            this.Hour = Convert.ToByte(dateTime.Hour);
            this.Minute = Convert.ToByte(dateTime.Minute);
            this.Second = dateTime.Second;
        }

        /// <summary>
        /// Parse micro lite time bytes into this instance
        /// </summary>
        /// <param name="Report">Report to be parsed</param>
        /// <param name="Index">Index of the packet element to be parsed. Also, this value is incremented with the bytes read</param>
        /// <param name="StartingTime">Time of the first reading in the packet</param>
        /// <returns>Always false</returns>
        public override Boolean ParseDataPacketTime(Byte[] Report, ref Int64 Index, DorbeRio.OpCodes.Time StartingTime)
        {
            try
            {
                // Four bytes pack 6 bits of year, 4 of month, 5 of day, 5 of hour, 6 of minute and
                // 6 of second. Example: 0x5D 0x58 0xE7 0xAD gives year 23, month 5, day 12,
                // 14:30:45.
                this.Year = Convert.ToByte(Report[Index] >> 2);
                this.Month = Convert.ToByte(((Report[Index] & 3) << 2) + (Report[Index + 1] >> 6));
                this.Day = Convert.ToByte((Report[Index + 1] & 0x3E) >> 1);
                this.Hour = Convert.ToByte(((Report[Index + 1] & 1) << 4) + ((Report[Index + 2] & 0xF0) >> 4));
                this.Minute = Convert.ToByte(((Report[Index + 2] & 0xF) << 2) + (Report[Index + 3] >> 6));
                this.Second = Convert.ToByte((Report[Index + 3] & 0x3F));

                // Increment index
                Index += 4;
                // Returns false in every case.
                return false;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Populates the passed report based on this instance
        /// </summary>
        /// <param name="Report">Report to be populated</param>
        /// <param name="Index">Index of the packet element to be populated. Also, this value is incremented with the bytes read</param>
        public override void Populate(ref Byte[] Report, ref Int64 Index)
        {
            // Writes the same six-byte layout that Parse reads.
            Report[Index++] = this.Year;
            Report[Index++] = this.Month;
            Report[Index++] = this.Day;
            Report[Index++] = this.Hour;
            Report[Index++] = this.Minute;
            // Convert.ToByte throws OverflowException if Second is outside 0 to 255.
            Report[Index++] = Convert.ToByte(this.Second);
        }

        /// <summary>
        /// Returns a new object representing a copy of this instance
        /// </summary>
        /// <returns>This object</returns>
        public override Object Clone()
        {
            // Returns a new Time built by the copy constructor, so the fields are copied into a
            // separate instance.
            return new Time(this);
        }
    }
}
