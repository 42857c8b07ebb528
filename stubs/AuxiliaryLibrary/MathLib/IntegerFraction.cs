// Stands in for the maker's AuxiliaryLibrary (closed and absent): AuxiliaryLibrary.MathLib.IntegerFraction, the
// fixed-point numbers (an integer part and hundredths) of the loggers' setup and status opcodes. Written from its
// callers.
using System;
using System.Globalization;

namespace AuxiliaryLibrary.MathLib
{
    /// <summary>
    /// A number kept as a signed integer part and a fractional part in hundredths ("base minus 2"), as the opcodes
    /// carry it: -5.25 has IntegerPart -5 and FractionalPartBaseMinus2 25. Values made from a float, a double or a
    /// text are rounded to hundredths.
    /// </summary>
    [Serializable]
    public struct IntegerFraction
    {
        decimal number;

        public IntegerFraction(float Value) : this((decimal)Value) { }

        public IntegerFraction(double Value) : this((decimal)Value) { }

        IntegerFraction(decimal Value)
        {
            number = Math.Round(Value, 2, MidpointRounding.AwayFromZero);
        }

        /// <summary>IntegerPart plus Fraction hundredths, with the sign of IntegerPart: (-5, 25) is -5.25.</summary>
        public IntegerFraction(short IntegerPart, ushort Fraction)
            : this(IntegerPart, Fraction, 2) { }

        /// <summary>IntegerPart plus Fraction in units of 10^-Digits, with the sign of IntegerPart: (2, 1, 2) is 2.01.</summary>
        public IntegerFraction(int IntegerPart, int Fraction, int Digits)
        {
            decimal fraction = Fraction;
            for (int i = 0; i < Digits; i++)
                fraction /= 10;
            number = IntegerPart < 0 ? IntegerPart - fraction : IntegerPart + fraction;
        }

        /// <summary>The integer part, with the number's sign. Setting it keeps the fraction.</summary>
        public short IntegerPart
        {
            get { return (short)decimal.Truncate(number); }
            set { number = Compose(value, FractionMagnitude); }
        }

        /// <summary>The fractional part in hundredths, always positive. Setting it keeps the integer part and sign.</summary>
        public ushort FractionalPartBaseMinus2
        {
            get { return (ushort)decimal.Truncate(FractionMagnitude * 100); }
            set { number = Compose(IntegerPart, value / 100m, number < 0); }
        }

        decimal FractionMagnitude
        {
            get { return Math.Abs(number - decimal.Truncate(number)); }
        }

        static decimal Compose(short integerPart, decimal fraction)
        {
            return Compose(integerPart, fraction, integerPart < 0);
        }

        static decimal Compose(short integerPart, decimal fraction, bool negative)
        {
            return negative ? integerPart - fraction : integerPart + fraction;
        }

        public decimal Number
        {
            get { return number; }
        }

        public decimal ToDecimal()
        {
            return number;
        }

        public float ToFloat()
        {
            return (float)number;
        }

        public override string ToString()
        {
            return number.ToString(CultureInfo.CurrentCulture);
        }

        public static implicit operator IntegerFraction(float Value)
        {
            return new IntegerFraction(Value);
        }

        public static implicit operator IntegerFraction(double Value)
        {
            return new IntegerFraction(Value);
        }

        /// <summary>A number typed by the user (the user's culture first, then the invariant one).</summary>
        public static implicit operator IntegerFraction(string Text)
        {
            decimal parsed;
            if (!decimal.TryParse(Text, NumberStyles.Float, CultureInfo.CurrentCulture, out parsed))
                parsed = decimal.Parse(Text, NumberStyles.Float, CultureInfo.InvariantCulture);
            return new IntegerFraction(parsed);
        }
    }
}
