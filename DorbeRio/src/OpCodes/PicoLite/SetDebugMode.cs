/*
 * Builds the PicoLite command that sets debug mode. The device sends no acknowledgement for it, so
 * the ack opcode stays unset and both ack methods throw NotSupportedException. The report holds
 * the send opcode from StartByte, then one byte for State.
 */
using System;

namespace DorbeRio.OpCodes.PicoLite
{
    [Serializable]
    public class SetDebugMode:DorbeRio.OpCodes.Generic.DebugMode
    {
        public SetDebugMode(Devices.MicroXDevice deviceInfo)
            : base(deviceInfo, Settings.ProtocolTypeEnum.PicoLite)
        { 
        }

        protected override void InitializeOpCodeSend()
        {
            OpCodeSend = OpCodes.Send.SetDebugMode;
        }

        protected override void InitializeOpCodeAck()
        {
        }

        public override bool ParseAck(ref byte[] data)
        {
            throw new NotSupportedException();
        }

        protected override bool VerifyAck(ref int Index)
        {
            throw new NotSupportedException();
        }

        protected override void PopulateReport()
        {
            base.PopulateReport();

            int Index = (int)OpCodes.StartByte;

            PopulateOpCodeSend(ref Index);
            PopulateState(ref Index);
        }

        private void PopulateState(ref int Index)
        {
            // The inherited State value is cast to a single byte.
            OutReport[Index++] = (byte)State;
        }
    }
}
