/*
 * There are two product values: DATANET is 0 and DAQLINK is 1.
 */
namespace SandboxHeaderSpace
{
    public enum ProductEnum : int
    {
        DATANET = 0,
        DAQLINK
    }
}
