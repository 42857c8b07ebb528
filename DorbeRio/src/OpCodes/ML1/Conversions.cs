using System;

namespace DorbeRio.OpCodes.ML1
{
    /// <summary>
    /// Turns an ML1 (MicroLite I) download sample into the reading it stands for.
    /// </summary>
    public static class Conversions
    {
        /// <summary>Samples count tenths of a degree from this value up.</summary>
        public const double SampleZero = -40.0;
        public const double SampleStep = 0.1;

        /// <summary>
        /// A sample is the temperature in tenths of a degree above -40, in the unit the logger is set
        /// to; the NTC offset the status reports is added. 0 is -40.0, 650 is 25.0.
        /// </summary>
        public static float ConvertMicroLiteSampleToTrueValue(Status status, int sample)
        {
            double value = SampleZero + sample * SampleStep;
            if (status != null)
                value += status.NTCOffset;
            return (float)Math.Round(value, 2);
        }
    }
}
