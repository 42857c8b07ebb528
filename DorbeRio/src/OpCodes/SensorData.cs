/*
 * Holds a sensor type and raw 16-bit value, plus a real number split into integer and fraction
 * fields that RealValue joins on demand. Callers set RefInteger and RefFraction directly, and
 * RealValue reads them through the private Integer and Fraction properties. CustomRealValue is
 * stored apart and RealValue does not read it.
 */
using System;
using IxtaVex.Sensors;

namespace DorbeRio.OpCodes
{
    /// <summary>
    /// Holds a raw sensor reading plus its value as separate integer and fraction parts.
    /// </summary>
    public class SensorData
    {
        #region "Internal Variables"
            private SensorTypeEnum _SensorType = 0;
            private UInt16 _SensorValue;
        #endregion

            #region "Internal Variables"
            public int RefInteger;
            public int RefFraction;
            public Single CustomRealValue = 0;
            #endregion

            #region "Properties"
            private int Integer { get { return RefInteger; } }
            /// <summary>
            /// Negative fractions read as 0.
            /// </summary>
            private int Fraction
            {
                get 
                {
                    if (RefFraction < 0)
                    {
                        return 0;
                    }
                    return RefFraction;
                }
            }
            /// <summary>
            /// Fraction digits are divided by 10 until below 1, then added: 25 and 5 give 25.5,
            /// 25 and 25 give 25.25.
            /// </summary>
            public Single RealValue
            {
                get
                {
                    Single localFraction = (Single)Fraction;                    
                    // Each division moves one decimal place, so 125 becomes 12.5, 1.25, then
                    // 0.125; a zero fraction skips the loop, and 5 and 50 both give 0.5.
                    while (localFraction >= (Single)1)
                    {
                        localFraction /= 10;
                    }
                    // The fraction is added even when Integer is negative, so -3 and 5 give -2.5.
                    return (Integer + localFraction);
                }
            }
            public SensorTypeEnum SensorType 
            {
                get
                {
                    return this._SensorType; 
                }
                set
                {
                    this._SensorType = value; 
                }
            }
            public UInt16 SensorValue
            {
                get 
                {
                    return this._SensorValue; 
                }
                set
                {
                    this._SensorValue = value; 
                }
            }
            #endregion
    }
}
