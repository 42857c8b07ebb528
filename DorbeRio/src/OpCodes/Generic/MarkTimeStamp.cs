/*
 * Abstract base for the opcode that marks a time stamp; it only passes device and protocol to
 * OpCode.
 */
using System;
using DorbeRio.Settings;
using DorbeRio.Devices;

namespace DorbeRio.OpCodes.Generic
{
    [System.Serializable()]
    public abstract class MarkTimeStamp : OpCode
    {
        public MarkTimeStamp(MicroXDevice deviceInfo, ProtocolTypeEnum protocolTypeEnum)
            : base(deviceInfo, protocolTypeEnum)
        {
        }


    }
}
