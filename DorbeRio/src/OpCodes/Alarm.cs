/*
 * Holds an alarm's low and high thresholds as IntegerFraction values with flags; CorrectedLow and
 * CorrectedHigh turn a threshold from Fahrenheit into Celsius only when both TemperatureSensor and
 * Fahrenheit are set, and otherwise return it unchanged.
 */
using System;

using AuxiliaryLibrary.MathLib;
using IxtaVex;

namespace DorbeRio.OpCodes
{
	[Serializable]
	public struct Alarm
	{
		public bool Fahrenheit { get; set; }
		public bool TemperatureSensor { get; set; }
		public IntegerFraction Low;
		public IntegerFraction High;
		public bool Active { get; set; }
		public IntegerFraction CorrectedLow
		{
			get { return (TemperatureSensor && Fahrenheit) ? new IntegerFraction(TemperatureConverter.FahrenheitToCelsius(Low.ToFloat())) : Low; }
		}
		public IntegerFraction CorrectedHigh
		{
			get { return (TemperatureSensor && Fahrenheit) ? new IntegerFraction(TemperatureConverter.FahrenheitToCelsius(High.ToFloat())) : High; }
		}
	}
}
