/*
 * Declares the four suite constituents and the eight suite format options, each numbered from
 * zero.
 */
namespace SandboxHeaderSpace
{
    public enum SuiteConstituentsEnum : int
    {
        OEM,
        PRODUCT,
        MODULE,
        UNLOCK
    }

    public enum SuiteFormatEnum : int
    {
        NAME,
        CODE,
        NAME_CODE,
        COMPANY,
        ToolTip,
        OEM,
        FullName,
        Detailed
    }
}
