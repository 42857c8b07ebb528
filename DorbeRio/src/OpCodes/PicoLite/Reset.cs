/*
 * Builds the PicoLite reset command. The report holds only the Reset opcode and no acknowledgment
 * is expected, so parsing a reply always throws.
 */
using System;
using IxtaVex.Devices;
using DorbeRio.Devices;
using DorbeRio.Settings;

namespace DorbeRio.OpCodes.PicoLite
{
    [Serializable]
    public class Reset:OpCode
    {
        public Reset(MicroXDevice deviceInfo)
            : base(deviceInfo, ProtocolTypeEnum.PicoLite) { }

        protected override void InitializeOpCodeSend()
        {
            OpCodeSend = OpCodes.Send.Reset;            
        }

        protected override void InitializeOpCodeAck()
        {
        }

        public override bool ParseAck(ref byte[] data)
        {
            throw new NotSupportedException();
        }

        protected override void PopulateReport()
        {
            base.PopulateReport();

            // The opcode is written at StartByte, after the base report setup.
            int Index = OpCodes.StartByte;

            PopulateOpCodeSend(ref Index);
        }
    }
}
