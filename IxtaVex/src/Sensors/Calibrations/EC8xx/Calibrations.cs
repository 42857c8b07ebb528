/*
 * Defines three-point NTC calibrations for the EC8xx internal and external sensors and the
 * MicroLiteII external sensor. Each class only fixes its default Steinhart–Hart coefficients,
 * which Reset and the default paths of Function and InverseFunction use.
 */
using System;

namespace IxtaVex.Sensors.Calibrations.EC8xx
{
    [Serializable]
    public class InternalNTC : CalibrationInformation
    {
        public override decimal DEFAULT_COEFF_A { get { return 0.0008832357M; } }
        public override decimal DEFAULT_COEFF_B { get { return 0.0002524509M; } }
        public override decimal DEFAULT_COEFF_C { get { return 0.0000001867763M; } }
        /// <summary>
        /// Reset and Calculate still choose between the two- and three-point paths by the parent's
        /// Supports3PointCalibration flag, not by this value.
        /// </summary>
        public override PointCountEnum Points { get { return PointCountEnum.THREE_POINT; } }

        public InternalNTC(SensorInformation parent) : base(parent) { }
        /// <summary>
        /// The parameterless constructors leave Parent null until Initialize is called.
        /// </summary>
        public InternalNTC() : base() { }
    }
}

namespace IxtaVex.Sensors.Calibrations.MicroLiteII
{
    [Serializable]
    public class ExternalNTC : CalibrationInformation
    {
        public override decimal DEFAULT_COEFF_A { get { return 0.001132777M; } }
        public override decimal DEFAULT_COEFF_B { get { return 0.0002335096M; } }
        public override decimal DEFAULT_COEFF_C { get { return 0.00000009026142M; } }
        public override PointCountEnum Points { get { return PointCountEnum.THREE_POINT; } }

        public ExternalNTC(SensorInformation parent) : base(parent) { }
        public ExternalNTC() : base() { }
    }
}
namespace IxtaVex.Sensors.Calibrations.EC8xx
{
    [Serializable]
    public class ExternalNTC : CalibrationInformation
    {
        public override decimal DEFAULT_COEFF_A { get { return 0.001163229M; } }
        public override decimal DEFAULT_COEFF_B { get { return 0.0002284257M; } }
        public override decimal DEFAULT_COEFF_C { get { return 0.0000001060476M; } }
        public override PointCountEnum Points { get { return PointCountEnum.THREE_POINT; } }

        public ExternalNTC(SensorInformation parent) : base(parent) { }
        public ExternalNTC() : base() { }
    }
}
