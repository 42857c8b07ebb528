namespace DorbeRio.OpCodes.PicoLite
{
	using System;
	using AuxiliaryLibrary.Tools;

	/// <summary>
	/// Date and time in the logger's BCD format.
	/// </summary>
	[Serializable()]
	public class Time : DorbeRio.OpCodes.Time
	{
		#region Constructors
		public static Time Now
		{
			get { return new Time(DateTime.Now);}
		}

		public Time()
			:base()
		{}

		public Time(DorbeRio.OpCodes.Time TimeObject)
			:base(TimeObject)
		{}

		public Time(DateTime TimeObject)
			:base(TimeObject)
		{}

		#endregion

		#region Parsing
		public override void Parse(byte[] Report, ref long Index)
		{
			// Six BCD bytes: year within the century, month, day, hour, minute, second. Minute and
			// second values of 60 or more are clamped to 59.
			Year = Transformation.BCD2Byte(Report[Index++]);
			Month = Transformation.BCD2Byte(Report[Index++]);
			Day = Transformation.BCD2Byte(Report[Index++]);
			Hour = Transformation.BCD2Byte(Report[Index++]);
			Minute = Transformation.BCD2Byte(Report[Index++]);
			if (Minute >= 60)
			{
				Console.Write("Incorrect Minute format");
				Minute = 59;
			}
			Second = Transformation.BCD2Byte(Report[Index++]);
			if (Second >= 60)
			{
				Console.Write("Incorrect Second format");
				Second = 59;
			}
		}

		public void ParseAux(byte[] Report, ref long Index)
		{
		}

		public override void Set(DateTime dateTime)
		{
			// Only the last two digits of the year are stored, matching what Parse reads back.
			Year = Convert.ToByte(dateTime.Year % 100);
			Month = Convert.ToByte(dateTime.Month);
			Day = Convert.ToByte(dateTime.Day);
			Hour = Convert.ToByte(dateTime.Hour);
			Minute = Convert.ToByte(dateTime.Minute);
			Second = dateTime.Second;
		}

		public override bool ParseDataPacketTime(byte[] Report, ref long Index, DorbeRio.OpCodes.Time StartingTime)
		{
			Year = StartingTime.Year;
			Month = StartingTime.Month;
			Day = StartingTime.Day;
			// Data packets carry only hour, minute and second, as raw bytes rather than BCD; the
			// date comes from the starting time.
			Hour = Report[Index++];
			Minute = Report[Index++];
			Second = Report[Index++];
			return true;
		}

		public override void Populate(ref byte[] Report, ref long Index)
		{
			Report[Index++] = Transformation.IntToBCD(Year);
			Report[Index++] = Transformation.IntToBCD(Month);
			Report[Index++] = Transformation.IntToBCD(Day);
			Report[Index++] = Transformation.IntToBCD(Hour);
			Report[Index++] = Transformation.IntToBCD(Minute);
			Report[Index++] = Transformation.IntToBCD(Second);
		}

		/// <summary>
		/// Year digit in the high nibble and month in the low nibble of the first byte,
		/// followed by day, hour, minute and second.
		/// </summary>
		public void ParseTimeStamp(byte[] Report, ref int Index, DorbeRio.OpCodes.Time StartingTime)
		{
			// Only the last digit of the year is sent, so FindCorrectYear rebuilds the full year
			// from the starting time.
			Year = Convert.ToByte(Report[Index] >> 4);
			Month = Convert.ToByte(Report[Index++] & 0x0F);
			FindCorrectYear(StartingTime);
			// The top two bits of the day byte are masked off; TimeStampPacket reads them as the
			// event type.
			Day = Transformation.BCD2Byte(Convert.ToByte(Report[Index++] & 0x3F));
			Hour = Transformation.BCD2Byte(Report[Index++]);
			Minute = Transformation.BCD2Byte(Report[Index++]);
			Second = Transformation.BCD2Byte(Report[Index++]);
		}

		private void FindCorrectYear(DorbeRio.OpCodes.Time StartingTime)
		{
			// Matching digits keep the starting year; the digit one below the start's (9 below 0
			// across a decade) means the year before, and any other the year after. For example,
			// start year 19 with digit 0 gives 20, and start 20 with digit 9 gives 19. This only
			// holds for timestamps within a year of the start.
			int startingYearDigit = StartingTime.Year % 10;
			if ((startingYearDigit + 9) % 10 == Year)
			{
				Year = Convert.ToByte(StartingTime.Year - 1);
				return;
			}
			if (startingYearDigit != Year)
			{
				Year = Convert.ToByte(StartingTime.Year + 1);
				return;
			}
			Year = StartingTime.Year;
		}
		#endregion

		#region Cloneable
		public override object Clone()
		{
			return new Time((DorbeRio.OpCodes.Time)this);
		}
		#endregion
	}
}
