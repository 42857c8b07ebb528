/*
 * Byte-backed enum of axis choices, with None as zero, then X, Y1 and Y2.
 */
namespace DataNetR3
{
    public enum AxisEnum : byte
    {
        None = 0,
        AxisX = 1,
        AxisY1 = 2,
        AxisY2 = 3,
    }
}
