/*
 * Abstract base for run commands; it only forwards the device and protocol to OpCode.
 */
using System;

using DorbeRio.Devices;
using DorbeRio.Settings;

namespace DorbeRio.OpCodes.Generic
{
    [Serializable]
    public abstract class Run : OpCode
    {
        public Run(MicroXDevice deviceInfo, ProtocolTypeEnum ProtocolType)
            : base(deviceInfo, ProtocolType) { }
    }
}
