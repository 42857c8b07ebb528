using System;
using System.ComponentModel;

namespace IxtaVex
{
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
	public static class TemperatureConverter
	{
		/// <summary>
		/// Returns the temperature in Fahrenheit
		/// </summary>
		/// <param name="temperatureCelsius"></param>
		/// <returns></returns>
		public static double CelsiusToFahrenheit(string temperatureCelsius)
		{
			// Convert argument to double for calculations
			double dTemperatureCelsius = Double.Parse(temperatureCelsius);

			// Convert Celsius to Fahrenheit
			double dTemperatureFahrenheit = dTemperatureCelsius * 9 / 5 + 32;

			// Return the converted value
			return dTemperatureFahrenheit;
		}

        /// <summary>
        /// Returns the temperature in Fahrenheit
        /// </summary>
        /// <param name="Celsius"></param>
        /// <returns></returns>
        public static decimal CelsiusToFahrenheit(decimal Celsius)
        {
            // Decimal arithmetic avoids binary rounding in the 9/5 factor, e.g. 37 C gives exactly
            // 98.6 F.
            return Celsius * 9 / 5 + 32;
        }
        /// <summary>
        /// Returns the temperature in Fahrenheit
        /// </summary>
        /// <param name="Celsius"></param>
        /// <returns></returns>
        public static double CelsiusToFahrenheit(double Celsius)
        {
            // The cast to decimal throws OverflowException for NaN, infinities and values beyond
            // the decimal range.
            return Convert.ToDouble(CelsiusToFahrenheit((decimal)Celsius));
        }
        /// <summary>
        /// Returns the temperature in Fahrenheit
        /// </summary>
        /// <param name="Celsius"></param>
        /// <returns></returns>
        public static double CelsiusToFahrenheit(int Celsius)
        {
            return CelsiusToFahrenheit((double)Celsius);
        }

        public static float CelsiusToFahrenheit(float Celsius)
        {
            // As with the double overload, NaN, infinity or out-of-range floats throw when cast to
            // decimal.
            return Convert.ToSingle (CelsiusToFahrenheit((decimal)Celsius));
        }
        /// <summary>
        /// Returns the temperature in Celsius
        /// </summary>
        /// <param name="Fahrenheit"></param>
        /// <returns></returns>
        public static decimal FahrenheitToCelsius(decimal Fahrenheit)
        {
            // Inverse of the decimal Celsius conversion: 98.6 F gives 37 C, within decimal
            // precision.
            return (Fahrenheit - 32) * 5 / 9;
        }
        /// <summary>
        /// Returns the temperature in Celsius
        /// </summary>
        /// <param name="Fahrenheit"></param>
        /// <returns></returns>
        public static double FahrenheitToCelsius(double Fahrenheit)
        {
            return Convert.ToDouble(FahrenheitToCelsius((decimal)Fahrenheit));
        }
        /// <summary>
        /// Returns the temperature in Celsius
        /// </summary>
        /// <param name="Fahrenheit"></param>
        /// <returns></returns>
        public static float FahrenheitToCelsius(float Fahrenheit)
        {
            return Convert.ToSingle(FahrenheitToCelsius((decimal)Fahrenheit));
        }

        /// <summary>
        /// Returns the temperature in Celsius
        /// </summary>
        /// <param name="temperatureFahrenheit"></param>
        /// <returns></returns>
        public static double FahrenheitToCelsius(string temperatureFahrenheit)
		{
			// Convert argument to double for calculations
			double dTemperatureFahrenheit = Double.Parse(temperatureFahrenheit);

			// Convert Fahrenheit to Celcius
			double dTemperatureCelsius = (dTemperatureFahrenheit - 32) * 5 / 9;

			// Return the converted value
			return dTemperatureCelsius;
		}
        
        /// <summary>
        /// Converts a temperature difference, not a reading, so no 32 offset is subtracted: an
        /// offset of 9 F gives 5 C. The float result is returned boxed as object.
        /// </summary>
        public static object FahrenheitToCelsiusAbs(float NewOffset)
        {
            return NewOffset / 1.8f;
        }
	}
}
