/*
 * Declares two enums: calculation outcomes stored in one byte, and serializable report group box
 * identifiers with fixed values 0 to 3.
 */
using System;

namespace DataNetR3
{
    public enum MKTResultEnum : byte
    {
        Calculated = 0,
        /// <summary>
        /// Unnumbered members count on from zero, so this is 1 and the input error is 4.
        /// </summary>
        MKTNoDataToCalculate,
        MKTLowLimitCrossed,
        MKTHighLimitCrossed,
        MKTInputError,
    }

    [global::System.Serializable]
    public enum ReportGroupBoxEnum
    {
        Info = 0,
        Type = 1,
        Generation = 2,
        Units = 3
    }


}
