/*
 * Tells a PicoLite device to record a time-stamp mark. The report holds only the opcode, and no
 * reply is expected, so ParseAck and VerifyAck throw NotSupportedException if an acknowledgment is
 * routed here.
 */
using System;
using DorbeRio.Settings;
using DorbeRio.Devices;

namespace DorbeRio.OpCodes.PicoLite
{
    [System.Serializable()]
    public class MarkTimeStamp : Generic.MarkTimeStamp
    {
        public MarkTimeStamp(MicroXDevice deviceInfo)
            : base(deviceInfo, ProtocolTypeEnum.PicoLite)// Like the GetDebugMode OpCode, this one is being specifically defined for Picolite
        {
        }

        protected override void InitializeOpCodeSend()
        {
            OpCodeSend = OpCodes.Send.MarkTimeStamp;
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

            var Index = OpCodes.StartByte;

            PopulateOpCodeSend(ref Index);
        }
    }
}
