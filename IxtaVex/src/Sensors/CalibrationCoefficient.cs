using System;
using AuxiliaryLibrary;

namespace IxtaVex.Sensors
{
    [Serializable]
    public class CalibrationCoefficient
    {
        public float A;

        public float B;

        public float C;

        /// <summary>
        /// Gets A as a decimal
        /// </summary>
        public decimal Am { get { return Convert.ToDecimal(A); } }

        /// <summary>
        /// Gets B as a decimal
        /// </summary>
        public decimal Bm { get { return Convert.ToDecimal(B); } }

        /// <summary>
        /// Gets C as a decimal
        /// </summary>
        public decimal Cm { get { return Convert.ToDecimal(C); } }

        /// <summary>
        /// Exact float comparison, so coefficients that differ only by rounding are not equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            CalibrationCoefficient calibCoeff = obj as CalibrationCoefficient;
            if (calibCoeff == null)
                return false;
            else
            {
                return this.A == calibCoeff.A &&
                    this.B == calibCoeff.B &&
                    this.C == calibCoeff.C;
            }
        }

        /// <summary>
        /// Uses the reference-based hash, so two equal instances can have different hash codes.
        /// This breaks dictionary and hash-set lookups by value.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

    }

}
