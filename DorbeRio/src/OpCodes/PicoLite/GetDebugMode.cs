/*
 * Asks a PicoLite device for its debug mode. The report is the opcode alone, and the ack's first
 * payload byte is read as the state: 0 is Off and 1 is On.
 */
using DorbeRio.Devices;
using DorbeRio.Settings;

namespace DorbeRio.OpCodes.PicoLite
{
    [System.Serializable()]
    public class GetDebugMode : Generic.DebugMode
    {
        public GetDebugMode(MicroXDevice deviceInfo)
            : base(deviceInfo, ProtocolTypeEnum.PicoLite) // It is intentional that ProtocolTypeEnum is PicoLite - the OpCode is specific for Picolite
        {
        }

        protected override void InitializeOpCodeSend()
        {
            OpCodeSend = OpCodes.Send.GetDebugMode;
        }

        protected override void InitializeOpCodeAck()
        {
            OpCodeAck = OpCodes.Ack.GetDebugMode;
        }

        public override bool ParseAck(ref byte[] data)
        {
            var Result = base.ParseAck(ref data);

            var Index = OpCodes.StartByte;
            // The state is read only when the ack opcode verifies; the base parse result is
            // returned either way.
            if (VerifyAck(ref Index))
                State = (Generic.DebugMode.StateEnum)InReport[Index++];

            return Result;
        }

        protected override void PopulateReport()
        {
            // Index is taken before base.PopulateReport runs and then passed by reference, so the
            // opcode lands at StartByte.
            var Index = OpCodes.StartByte;

            PopulateReport(ref Index);
        }
        protected void PopulateReport(ref int index)
        {
            base.PopulateReport();

            PopulateOpCodeSend(ref index);
        }
    }
}
