/*
 * Checks TemperatureConverter's overloads for decimal, float, double and string input.
 */
using IxtaVex;
using Xunit;

namespace Tests.IxtaVexTests
{
    public class TemperatureTests
    {
        [Fact]
        public void ConvertsBetweenCelsiusAndFahrenheit()
        {
            // 37 × 1.8 + 32 = 98.6, exact in decimal.
            Assert.Equal(98.6m, TemperatureConverter.CelsiusToFahrenheit(37m));
            Assert.Equal(212f, TemperatureConverter.CelsiusToFahrenheit(100f));
            Assert.Equal(-40.0, TemperatureConverter.FahrenheitToCelsius(-40.0), 6);
            // The string "10" is read as 10 °C: 10 × 9 / 5 + 32 = 50.
            Assert.Equal(50.0, TemperatureConverter.CelsiusToFahrenheit("10"), 6);
            // An offset converts without the 32 degree shift.
            Assert.Equal(5f, (float)TemperatureConverter.FahrenheitToCelsiusAbs(9f), 4);
        }
    }
}
