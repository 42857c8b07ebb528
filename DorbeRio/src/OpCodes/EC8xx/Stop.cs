/*
 * Defines the EC8xx stop command. It sends the Stop opcode and sets no acknowledgment opcode. It
 * refuses to parse or verify a reply.
 */
using System;
using IxtaVex.Devices;
using DorbeRio.Devices;
using DorbeRio.OpCodes.Generic;
using DorbeRio.Settings;

namespace DorbeRio.OpCodes.EC8xx
{
    [Serializable]
    public class Stop : Generic.Stop
    {
        public Stop(MicroXDevice deviceInfo)
            : base(deviceInfo, deviceInfo.Protocol)
        {
        }

        protected override void InitializeOpCodeSend()
        {
            OpCodeSend = OpCodes.Send.Stop;
        }

        protected override void InitializeOpCodeAck()
        {
        }

        public override bool ParseAck(ref byte[] data)
        {
            // Runs the base parse first and then always throws, so any reply routed to this
            // command surfaces as an error.
            base.ParseAck(ref data);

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
