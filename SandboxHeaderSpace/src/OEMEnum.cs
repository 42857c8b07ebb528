/*
 * OEM values are numbered 0 to 4 in the order they are declared.
 */
namespace SandboxHeaderSpace
{
    public enum OEMEnum : int
    {
        TALVELIA = 0,
        PELDENOR,
        FENDATIA,
        AES,
        ZALLANEX
    }
}
