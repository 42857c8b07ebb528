/*
 * Holds plain values copied from a device, so a tester keeps and serializes them without the
 * device object. Tester.Started calls Set when a test run begins.
 */
using System;

namespace DorbeRio.Testers.Generic
{
    [Serializable]
    public class DeviceDescription
    {
        /// <summary>
        /// Type and serial joined by a colon: type T and serial 42 give "T: 42".
        /// </summary>
        public string Name { get { return DeviceType + ": " + SerialNumber; } }
        public string SerialNumber { get; protected set; }
        public string DeviceType { get; protected set; }
        public string Comment { get; protected set; }
        public Version FirmwareVersion { get; protected set; }
        public int BatteryLevel { get; protected set; }
        public string Details { get; protected set; }

        public void Set(Devices.MicroXDevice deviceInfo)
        {
            SerialNumber = deviceInfo.SerialNumberString;
            DeviceType = deviceInfo.DeviceTypeName;
            Comment = deviceInfo.Comment;
            FirmwareVersion = deviceInfo.FullFirmwareVersion;
            BatteryLevel = deviceInfo.BatteryLevel;
            Details = deviceInfo.CreateStringInfoWithData(false);
        }
    }
}
