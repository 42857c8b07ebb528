/*
 * Sends the switch-to-test-mode opcode with no payload. The logger's reply is never decoded, and
 * ParseAck and VerifyAck both throw, so no acknowledgment may be routed through this opcode.
 */
using System;

using DorbeRio.Devices;

namespace DorbeRio.OpCodes.EC8xx
{
    [Serializable]
    class SwitchToTestMode : OpCode
    {
        public SwitchToTestMode(MicroXDevice deviceInfo)
            : base(deviceInfo, deviceInfo.Protocol)
        {
        }

        protected override void InitializeOpCodeSend()
        {
            OpCodeSend = OpCodes.Send.SwitchToTestMode;
        }

        protected override void InitializeOpCodeAck()
        { }

        public override bool ParseAck(ref byte[] data)
        {
            throw new Exception("Cannot parse acknowledgment packet.");
        }
        protected override bool VerifyAck(ref int Index)
        {
            throw new NotSupportedException();
        }
        protected override void PopulateReport()
        {
            base.PopulateReport();

            int Index = OpCodes.StartByte;

            PopulateOpCodeSend(ref Index);
        }
    }
}
