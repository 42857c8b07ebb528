using System;
using IxtaVex.Report;
using IxtaVex.Sensors;

namespace IxtaVex.Report
{
    [Serializable]
    public class SensorHistogramInformation
    {
        public Int16 DefinedSensorIndex;
        public SensorTypeEnum SensorType;

        public float StartValue;
        public float BinWidth;
        public float EndValue;

        /// <summary>
        /// Runtime-only links; after deserialization these are null or 0 and must be set again.
        /// </summary>
        [NonSerialized]
        public SystemSensorInformation SensorInfo;
        [NonSerialized]
        public int RowIndex;

        public SensorHistogramInformation(SystemSensorInformation SystemSensorInfo, bool CelsiusMode)
        {
            DefinedSensorIndex = SystemSensorInfo.Index;
            SensorType = SystemSensorInfo.SensorType;
            if (SystemSensorInfo.IsTemperatureSensor() && !CelsiusMode)
            {
                StartValue = TemperatureConverter.CelsiusToFahrenheit(SystemSensorInfo.SensorMinimum);
                EndValue = TemperatureConverter.CelsiusToFahrenheit(SystemSensorInfo.SensorMaximum);
            }
            else
            {
                StartValue = SystemSensorInfo.SensorMinimum;
                EndValue = SystemSensorInfo.SensorMaximum;
            }
            // The bin width is 5% of the sensor range, which gives 20 bins. It is computed from
            // the start and end values, so it uses the same units as they do. For example, a range
            // of -40 to 85 gives a width of 6.25.
            BinWidth = (float)(((EndValue - StartValue) * (0.05)));
        }
    }
}
