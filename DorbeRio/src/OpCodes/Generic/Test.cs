/*
 * Abstract base for test opcodes. It exposes a Passed result that only subclasses can set.
 */
using System;
using DorbeRio.Settings;
using DorbeRio.Devices;

namespace DorbeRio.OpCodes.Generic
{
    [System.Serializable()]
    public abstract class Test : OpCode
    {
        public bool Passed { get; protected set; }

        public Test(MicroXDevice deviceInfo, ProtocolTypeEnum protocolType)
            : base(deviceInfo, protocolType)
        {
        }
    }
}
