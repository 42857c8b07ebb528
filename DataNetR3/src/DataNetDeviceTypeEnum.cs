using DataNetAPI;

namespace DataNetR3
{
    /// <summary>
    /// DataNet device types as the alarm messages name them. USBComm is the device that carries
    /// the network's traffic to the PC over its USB cable: the receiver (coordinator).
    /// </summary>
    public static class DataNetDeviceTypeEnum
    {
        public const DeviceTypeEnum USBComm = DeviceTypeEnum.ZigBeeCoordinator;
    }
}
