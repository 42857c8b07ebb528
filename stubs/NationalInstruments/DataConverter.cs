// Stands in for NationalInstruments.DataConverter (Measurement Studio): the conversions the graph code makes
// between times and the doubles a graph axis holds. A time is held as seconds since 1 January 0001 00:00.
using System;
using System.Globalization;

namespace NationalInstruments
{
    public static class DataConverter
    {
        private const double TicksPerSecond = TimeSpan.TicksPerSecond;

        public static object Convert(object value, Type conversionType)
        {
            if (value == null)
                throw new ArgumentNullException("value");
            if (conversionType.IsInstanceOfType(value))
                return value;
            if (value is DateTime && conversionType == typeof(double))
                return ToDouble((DateTime)value);
            if (conversionType == typeof(DateTime))
                return ToDateTime(System.Convert.ToDouble(value, CultureInfo.InvariantCulture));
            return System.Convert.ChangeType(value, conversionType, CultureInfo.InvariantCulture);
        }

        private static double ToDouble(DateTime time)
        {
            long seconds = time.Ticks / TimeSpan.TicksPerSecond;
            long rest = time.Ticks % TimeSpan.TicksPerSecond;
            return seconds + rest / TicksPerSecond;
        }

        /// <summary>Whole seconds are taken apart from the fraction, so a whole-second time comes back exactly.</summary>
        private static DateTime ToDateTime(double seconds)
        {
            double whole = Math.Floor(seconds);
            long ticks = (long)whole * TimeSpan.TicksPerSecond + (long)Math.Round((seconds - whole) * TicksPerSecond);
            if (ticks < DateTime.MinValue.Ticks) ticks = DateTime.MinValue.Ticks;
            if (ticks > DateTime.MaxValue.Ticks) ticks = DateTime.MaxValue.Ticks;
            return new DateTime(ticks);
        }
    }
}
