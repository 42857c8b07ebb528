/*
 * Byte-backed enum listing three filter types, numbered 0 to 2.
 */
using System.Windows.Forms;

namespace DataNetR3
{
    public enum AdvancedOpenFilterTypeEnum : byte
    {
        OriginalRate = 0,
        Average = 1,
        CloseSample = 2,
    }
}
