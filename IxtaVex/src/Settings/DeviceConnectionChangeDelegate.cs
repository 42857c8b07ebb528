/*
 * Callback given a port name as a string that returns a bool result.
 */
namespace IxtaVex.Settings
{
    public delegate bool DeviceConnectionChangeDelegate(string PortName);
}
