/*
 * Packages a device-menu command with its target device and, optionally, a sensor. LoggerInfo is
 * derived from the device rather than passed in, and Valid tells whether the command has something
 * to act on.
 */
using System;
using System.ComponentModel;
using IxtaVex.Sensors;

namespace IxtaVex.Devices
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public class DeviceMenuEventArgs : EventArgs
    {
        public SensorInformation SensorInfo;
        public GenericDevice DeviceInfo;
        public GenericLogger LoggerInfo;
        public MenuCommandEnum MenuCommand;

        public DeviceMenuEventArgs(GenericDevice DeviceInfo, MenuCommandEnum MenuCommand)
        {
            this.DeviceInfo = DeviceInfo;
            // The as cast leaves LoggerInfo null when the device is not a GenericLogger, or when
            // DeviceInfo is null.
            this.LoggerInfo = DeviceInfo as GenericLogger;
            this.MenuCommand = MenuCommand;
        }

        public DeviceMenuEventArgs(GenericDevice DeviceInfo, SensorInformation SensorInfo, MenuCommandEnum MenuCommand)
        {
            this.DeviceInfo = DeviceInfo;
            this.SensorInfo = SensorInfo;
            this.LoggerInfo = DeviceInfo as GenericLogger;

            this.MenuCommand = MenuCommand;
        }

        public bool Valid
        {
            get
            {
                // RunAll and StopAll are valid without a device; every other command needs a
                // non-null DeviceInfo.
                return DeviceInfo != null || MenuCommand == MenuCommandEnum.RunAll || MenuCommand == MenuCommandEnum.StopAll;
            }
        }
    }
}
