/*
 * Logger time for this device family: it inherits the BCD parsing, encoding and year resolution
 * unchanged and only overrides Clone to return its own type.
 */
namespace DorbeRio.OpCodes.PicoLite2
{
	using System;

	/// <summary>
	/// Summary description for Time.
	/// </summary>
	[Serializable()]
	public class Time : PicoLite.Time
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

		#region Cloneable
		public override object Clone()
		{
			return new Time(this);
		}
		#endregion
	}
}
