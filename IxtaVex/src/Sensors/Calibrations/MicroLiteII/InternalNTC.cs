/*
 * Holds fixed default coefficients A, B and C and a three-point calibration for this sensor type,
 * on top of the shared CalibrationInformation base.
 */
using System;

namespace IxtaVex.Sensors.Calibrations.MicroLiteII
{
    [Serializable]
    public class InternalNTC : CalibrationInformation
    {
        public override decimal DEFAULT_COEFF_A
        {
            get
            {
                // The literal is a double and is converted to decimal on each read.
                return (decimal)8.832357E-004;
            }
        }

        public override decimal DEFAULT_COEFF_B
        {
            get
            {
                return (decimal)2.524509E-004;
            }
        }

        public override decimal DEFAULT_COEFF_C
        {
            get
            {
                return (decimal)1.867763E-007;
            }
        }
        public override PointCountEnum Points
        {
            get
            {
                return PointCountEnum.THREE_POINT;
            }
        }


        public InternalNTC(SensorInformation parent) : base (parent)
        {
        }

        /// <summary>
        /// The parameterless form lets Generic create an instance just to read the default
        /// coefficients, without a sensor.
        /// </summary>
        public InternalNTC ()
        {
        }
    }
}
