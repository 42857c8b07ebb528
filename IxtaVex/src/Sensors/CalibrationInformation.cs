/*
 * Models a sensor's calibration as three coefficients, A, B and C, applied in one of two ways
 * chosen by the parent sensor's Supports3PointCalibration flag. Two-point sensors use a linear
 * gain and offset (A and B). Three-point sensors use Steinhart–Hart thermistor coefficients, and
 * for them Calibrate and Decalibrate pass values through unchanged. Create picks the subclass for
 * a sensor type, and subclasses supply the default coefficients. Calculate fits new coefficients
 * from reference and measured readings and Reset restores defaults; both need Parent to be set
 * first, through the constructor or Initialize.
 */
using System;
using System.Linq;
using AuxiliaryLibrary;
using IxtaVex.Devices;
using AuxiliaryLibrary.MathLib;

using IxtaVex.Sensors.Calibrations;

namespace IxtaVex.Sensors
{
    [Serializable]
    public abstract class CalibrationInformation
    {
        public enum DefaultCalibrationEnum { SET, UNSET, UNKNOWN }

        public SensorInformation Parent { get; private set; }

        public DefaultCalibrationEnum DefaultCalibrationState { get; set; }

        public decimal A { get; set; }
        public decimal B { get; set; }
        public decimal C { get; set; }

        public float Af { get { return Convert.ToSingle(A); } }
        public float Bf { get { return Convert.ToSingle(B); } }
        public float Cf { get { return Convert.ToSingle(C); } }

        public float GainFactor { get { return 1000; } }

        public abstract decimal DEFAULT_COEFF_A { get; }
        public abstract decimal DEFAULT_COEFF_B { get; }
        public abstract decimal DEFAULT_COEFF_C { get; }

        /// <summary>
        /// Gain and Offset are aliases of A and B, so setting one also changes the other.
        /// </summary>
        public decimal Gain { get { return A; } set { A = value; } }
        public decimal Offset { get { return B; } set { B = value; } }

        /// <summary>
        /// A new instance has all coefficients at zero, so it reads as invalid until Reset,
        /// Calculate or UpdateCoefficients sets them.
        /// </summary>
        public bool Valid
        {
            get
            {
                if (!Parent.Supports3PointCalibration)
                    return Gain != 0;
                else
                    return B != 0 || C != 0;
            }
        }

        public abstract PointCountEnum Points { get; }

        #region Creation
        /// <summary>
        /// Leaves Parent null, so Initialize must be called before any member that reads Parent.
        /// </summary>
        public CalibrationInformation() : this(null) { }

        public CalibrationInformation(SensorInformation parent)
        {
            A = B = C = Gain = 0;
            Offset = 0;
            Initialize(parent);
        }

        public void Initialize(SensorInformation parent)
        {
            this.Parent = parent;
        }

        /**
        * Factory method to create explicit calibration information for the given sensor
        */
        public static CalibrationInformation Create(SensorInformation sensorInformation)
        {
            // Both EC8xx external NTC types share one class, and any type not listed falls back to
            // the generic calibration.
            switch (sensorInformation.SensorType)
            {
                case SensorTypeEnum.ExternalNTC_EC8xx:
                case SensorTypeEnum.ExternalNTC_EC8xx_16Bit:
                    return new Calibrations.EC8xx.ExternalNTC(sensorInformation);
                case SensorTypeEnum.InternalNTC_EC800_16Bit:
                    return new Calibrations.EC8xx.InternalNTC(sensorInformation);

                case SensorTypeEnum.ExternalNTC_MicroLiteII:
                    return new Calibrations.MicroLiteII.ExternalNTC(sensorInformation);
                case SensorTypeEnum.InternalNTC_MicroLiteII:
                    return new Calibrations.MicroLiteII.InternalNTC(sensorInformation);
                default:
                    return new Calibrations.Generic(sensorInformation);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Takes the coefficients in A, B, C order; the array needs at least three entries, and any
        /// beyond the third are ignored.
        /// </summary>
        public void UpdateCoefficients(decimal[] coeffs)
        {
            int i = 0;
            A = coeffs[i++];
            B = coeffs[i++];
            C = coeffs[i++];
        }

        /// <summary>
        /// Two-point example: Gain 2 and Offset -1 turn 10 into 19.
        /// </summary>
        public decimal Calibrate(decimal SensorValue)
        {
            if (Parent.Supports3PointCalibration)
                return SensorValue; // no point calibration for three point.
            else
                return SensorValue * Gain + Offset;
        }

        /// <summary>
        /// Undoes Calibrate, so 19 with Gain 2 and Offset -1 gives 10; a Gain of 0 makes the
        /// decimal division throw DivideByZeroException.
        /// </summary>
        public decimal Decalibrate(decimal SensorValue)
        {
            if (Parent.Supports3PointCalibration)
                return SensorValue;
            else
                return (SensorValue - Offset) / Gain;
        }

        public void Calculate(decimal[] refs, decimal[] values)
        {
            if (Parent.Supports3PointCalibration)
                Calculate3PointCalibration(refs, values);
            else
                Calculate2PointCalibration(refs, values);

            Parent.deviceInfo.Log("Calibration changed for " + Parent.SensorName + ". A: " + A + ", \tB: " + B + ", \tC: " + C);
        }

        public void Reset()
        {
            if (Parent.Supports3PointCalibration)
                Reset3Point();
            else
                Reset2Point();
        }
        #endregion

        #region Calibration Methods
        private void Reset3Point()
        {
            A = DEFAULT_COEFF_A;
            B = DEFAULT_COEFF_B;
            C = DEFAULT_COEFF_C;
        }

        /// <summary>
        /// Identity calibration: gain 1, offset 0, with C unused.
        /// </summary>
        private void Reset2Point()
        {
            A = 1;
            B = 0;
            C = 0;
        }

        /// <summary>
        /// Fits a line through the first two points: the slope comes from their differences, and
        /// the intercept makes values[0] map to refs[0]. For refs {0, 100} and values {2, 102}, A
        /// is 1 and B is -2. Two equal readings divide by zero.
        /// </summary>
        private void Calculate2PointCalibration(decimal[] refs, decimal[] values)
        {
            decimal A = (refs[0] - refs[1]) / (values[0] - values[1]);
            decimal B = A * (-values[0]) + refs[0];
            this.A = A;
            this.B = B;
            this.C = 0;
        }
        /// <summary>
        /// Converts the Celsius readings back into resistances with the current coefficients via
        /// InverseFunction, and the references into 1/Kelvin, giving RecalculateCoefficients three
        /// equations to solve.
        /// </summary>
        private void Calculate3PointCalibration(decimal[] refs, decimal[] values)
        {
            decimal[] Rvalues = ExtractRValues(values);
            double[] InverseRefs = Array.ConvertAll<decimal, double>(Celsius2InvertedKelvin(refs), x => (double)x);
            RecalculateCoefficients(Rvalues, InverseRefs);
        }

        /// <summary>
        /// For example, 25 °C becomes 1 / 298.15, about 0.003354.
        /// </summary>
        private decimal[] Celsius2InvertedKelvin(decimal[] values)
        {
            System.Collections.Generic.List<decimal> list = new System.Collections.Generic.List<decimal>();
            foreach (decimal value in values)
                list.Add(1 / (value + 273.15M));
            return list.ToArray();
        }


        private decimal[] ExtractRValues(decimal[] refs)
        {
            System.Collections.Generic.List<decimal> list = new System.Collections.Generic.List<decimal>();
            foreach (decimal value in refs)
                list.Add(Convert.ToDecimal(InverseFunction(value, false)));

            return list.ToArray();
        }

        /// <summary>
        /// Evaluates 1/T = A + B ln R + C (ln R)^3 and then converts Kelvin to Celsius. The
        /// defaultCoefficients flag selects the subclass defaults instead of the current values.
        /// </summary>
        public decimal Function(decimal R, bool defaultCoefficients)
        {
            decimal activeA = defaultCoefficients ? DEFAULT_COEFF_A : A;
            decimal activeB = defaultCoefficients ? DEFAULT_COEFF_B : B;
            decimal activeC = defaultCoefficients ? DEFAULT_COEFF_C : C;
            double[] vector = GetFunctionVector(R).Cast<double>().ToArray();
            decimal inv = 1 / (activeA * (decimal)vector[0]
                + activeB * (decimal)vector[1]
                + activeC * (decimal)vector[2]);
            return inv - 273.15M;
        }

        /// <summary>
        /// Solves the same equation for R in closed form. With x = (A - 1/T) / C and y = sqrt((B /
        /// 3C)^3 + (x/2)^2), R = exp(cbrt(y - x/2) - cbrt(y + x/2)). A C of zero makes the division
        /// throw.
        /// </summary>
        public decimal InverseFunction(decimal celsiusTemperature, bool defaultCoefficients)
        {
            decimal activeA = defaultCoefficients ? DEFAULT_COEFF_A : A;
            decimal activeB = defaultCoefficients ? DEFAULT_COEFF_B : B;
            decimal activeC = defaultCoefficients ? DEFAULT_COEFF_C : C;

            decimal Tc = 273.15M + celsiusTemperature;
            decimal tmp = (activeA - 1 / Tc) / activeC;
            decimal y1 = MathEx.Sqrt((MathEx.Pow(activeB / (3 * activeC), 3m)) + (MathEx.Pow(tmp / 2, 2m)));
            decimal ret = MathEx.Exp((MathEx.Pow(y1 - tmp / 2, 1 / 3m)) - (MathEx.Pow(y1 + tmp / 2, 1 / 3m)));
            return ret;
        }


        /// <summary>
        /// Builds one row [1, ln R, (ln R)^3] from each of the first three resistances and solves
        /// rows × [A, B, C] = 1/T. The results matrix holds the coefficients in its first column,
        /// in A, B, C order.
        /// </summary>
        private void RecalculateCoefficients(decimal[] Rs, double[] refs)
        {
            System.Collections.Generic.List<double[]> functionVectorList = new System.Collections.Generic.List<double[]>();
            functionVectorList.Add(GetFunctionVector(Rs[0]));
            functionVectorList.Add(GetFunctionVector(Rs[1]));
            functionVectorList.Add(GetFunctionVector(Rs[2]));
            Matrix matrix = new Matrix(functionVectorList.ToArray());
            Vector vector = new Vector(refs);

            // A, B, C coefficients results
            Matrix results = matrix.Solve(vector); //Get Gauss solve

            this.A = Convert.ToDecimal(results[0, 0]);
            this.B = Convert.ToDecimal(results[1, 0]);
            this.C = Convert.ToDecimal(results[2, 0]);
        }

        private double[] GetFunctionVector(decimal r)
        {
            return
                 new double[] {
						1, 
						Math.Log(Convert.ToDouble(r)), 
						Math.Pow(Math.Log(Convert.ToDouble(r)),3)};
        }
        #endregion
    }
}
