// Stands in for the maker's AuxiliaryLibrary (closed and absent): AuxiliaryLibrary.MathLib.MathEx, square root,
// power and exponential on decimals (the thermistor calibration in IxtaVex.Sensors.CalibrationInformation).
// Written from its callers.
using System;

namespace AuxiliaryLibrary.MathLib
{
    public static class MathEx
    {
        public static decimal Sqrt(decimal Value)
        {
            if (Value < 0)
                throw new ArgumentOutOfRangeException("Value", Value, "No real square root of a negative number");
            if (Value == 0)
                return 0;
            // Newton steps in decimal from the double estimate.
            decimal root = (decimal)Math.Sqrt((double)Value);
            for (int i = 0; i < 3 && root != 0; i++)
                root = (root + Value / root) / 2;
            return root;
        }

        /// <summary>
        /// Base raised to Exponent. A whole exponent is multiplied out in decimal; 1/n with n odd takes the real
        /// n-th root, so a negative base has a (negative) cube root.
        /// </summary>
        public static decimal Pow(decimal Base, decimal Exponent)
        {
            if (Exponent == decimal.Truncate(Exponent) && Math.Abs(Exponent) <= 64)
            {
                decimal result = 1;
                for (int i = 0; i < Math.Abs((int)Exponent); i++)
                    result *= Base;
                return Exponent < 0 ? 1 / result : result;
            }
            if (Base < 0)
            {
                double n = Math.Round(1 / (double)Exponent);
                if (Math.Abs(1 / (double)Exponent - n) < 1e-9 && n % 2 != 0)
                    return -Pow(-Base, Exponent);
                throw new ArgumentOutOfRangeException("Base", Base, "No real power of a negative base");
            }
            if (Base == 0)
                return 0;
            return (decimal)Math.Exp((double)Exponent * Math.Log((double)Base));
        }

        public static decimal Exp(decimal Value)
        {
            return (decimal)Math.Exp((double)Value);
        }
    }
}
