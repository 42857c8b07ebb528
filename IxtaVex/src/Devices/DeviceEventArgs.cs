/*
 * Carries one GenericDevice as event data, held in a public field set by the constructor.
 */
using System;
using System.ComponentModel;

namespace IxtaVex.Devices
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public class DeviceEventArgs : EventArgs
    {
        public GenericDevice DeviceInfo;
        public DeviceEventArgs(GenericDevice DeviceInfo)
        {
            this.DeviceInfo = DeviceInfo;
        }

    }
}
