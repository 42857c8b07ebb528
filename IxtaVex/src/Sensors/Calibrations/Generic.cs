/*
 * Supplies default calibration coefficients for a sensor by reading the parent sensor's type and
 * borrowing the matching defaults from a model-specific calibration class. Each coefficient getter
 * builds a new instance of that class and reads a single value from it. Sensor types outside the
 * four listed cases get zero coefficients. The point count does not depend on the sensor type.
 */
using System;

namespace IxtaVex.Sensors.Calibrations
{
    [Serializable]
    public class Generic : CalibrationInformation
    {
        public override decimal DEFAULT_COEFF_A
        {
            get
            {
                // Parent is read on every call, so the result follows the sensor's current type. A
                // null Parent throws here.
                switch (Parent.SensorType)
                {
                    case SensorTypeEnum.ExternalNTC_EC8xx_16Bit:
                        // A throwaway calibration object is created only to read its default, so
                        // Generic never has to repeat the constants.
                        return new EC8xx.ExternalNTC().DEFAULT_COEFF_A;
                    case SensorTypeEnum.InternalNTC_EC800_16Bit:
                        return new EC8xx.InternalNTC().DEFAULT_COEFF_A;
                    case SensorTypeEnum.ExternalNTC_MicroLiteII:
                        return new MicroLiteII.ExternalNTC().DEFAULT_COEFF_A;
                    case SensorTypeEnum.InternalNTC_MicroLiteII:
                        return new MicroLiteII.InternalNTC().DEFAULT_COEFF_A;
                    // Any other sensor type yields 0 for A, B and C alike.
                    default:
                        return 0;
                }
            }
        }
        public override decimal DEFAULT_COEFF_B
        {
            get
            {
                switch (Parent.SensorType)
                {
                    case SensorTypeEnum.ExternalNTC_EC8xx_16Bit:
                        return new EC8xx.ExternalNTC().DEFAULT_COEFF_B;
                    case SensorTypeEnum.InternalNTC_EC800_16Bit:
                        return new EC8xx.InternalNTC().DEFAULT_COEFF_B;
                    case SensorTypeEnum.ExternalNTC_MicroLiteII:
                        return new MicroLiteII.ExternalNTC().DEFAULT_COEFF_B;
                    case SensorTypeEnum.InternalNTC_MicroLiteII:
                        return new MicroLiteII.InternalNTC().DEFAULT_COEFF_B;
                    default:
                        return 0;
                }
            }
        }
        public override decimal DEFAULT_COEFF_C
        {
            get
            {
                switch (Parent.SensorType)
                {
                    case SensorTypeEnum.ExternalNTC_EC8xx_16Bit:
                        return new EC8xx.ExternalNTC().DEFAULT_COEFF_C;
                    case SensorTypeEnum.InternalNTC_EC800_16Bit:
                        return new EC8xx.InternalNTC().DEFAULT_COEFF_C;
                    case SensorTypeEnum.ExternalNTC_MicroLiteII:
                        return new MicroLiteII.ExternalNTC().DEFAULT_COEFF_C;
                    case SensorTypeEnum.InternalNTC_MicroLiteII:
                        return new MicroLiteII.InternalNTC().DEFAULT_COEFF_C;
                    default:
                        return 0;
                }
            }
        }
        public override PointCountEnum Points
        {
            get
            {
                // This is two-point for every sensor type, even where the borrowed class reports
                // another count, such as three-point for MicroLiteII.InternalNTC.
                return PointCountEnum.TWO_POINT;
            }
        }
        public Generic(SensorInformation parent) : base (parent)
        {
        }
    }
}
