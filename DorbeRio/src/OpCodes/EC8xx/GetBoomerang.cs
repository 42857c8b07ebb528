/*
 * Asks the EC8xx logger for its boomerang using the Get method and this family's own send and
 * acknowledge codes, and reads one part from each acknowledgement.
 */
using System;
using DorbeRio.Devices;

namespace DorbeRio.OpCodes.EC8xx
{
    /// <summary>
    /// Reads the boomerang one part per request (see Generic.Boomerang); SetBoomerang writes it.
    /// </summary>
    [Serializable]
    public class GetBoomerang : Generic.Boomerang
    {
        public GetBoomerang(MicroXDevice deviceInfo)
            : base(deviceInfo, deviceInfo.Protocol)
        {
            Method = MethodEnum.Get;
        }

        protected override void InitializeOpCodeSend()
        {
            OpCodeSend = OpCodes.Send.GetBoomerang;
        }

        protected override void InitializeOpCodeAck()
        {
            OpCodeAck = OpCodes.Ack.GetBoomerang;
        }

        public override bool ParseAck(ref byte[] data)
        {
            // The base parse result is returned unchanged. A part is read only when VerifyAck
            // accepts the reply, with both starting at OpCodes.StartByte.
            bool result = base.ParseAck(ref data);
            int Index = OpCodes.StartByte;
            if (VerifyAck(ref Index))
                ParsePart(ref Index);
            return result;
        }

        protected override void PopulateReport()
        {
            int Index = OpCodes.StartByte;
            PopulateReport(ref Index);
        }
    }
}
