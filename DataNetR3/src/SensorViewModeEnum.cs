/*
 * Two sensor view modes stored in a byte: full is 0, slim 1.
 */
namespace DataNetR3
{
    public enum SensorViewModeEnum : byte
    {
        FullMode = 0,
        SlimMode = 1
    }
}
