/*
 * Sends the ML1 run command as a four-byte report holding only the Run opcode. No reply is
 * decoded: ParseAck runs the base parse and then throws, and VerifyAck always throws.
 */
using System;

using DorbeRio.Devices;
using DorbeRio.Settings;

namespace DorbeRio.OpCodes.ML1
{
    public class Run : Generic.Run
    {
        /// <summary>
        /// The report size matches the four-byte Run opcode.
        /// </summary>
        public override int OutReportSize { get { return OpCodes.PacketSizeSend.Run; } }
        
        public Run(MicroXDevice deviceInfo)
            : base(deviceInfo,DorbeRio.Settings.ProtocolTypeEnum.ML1)
        { }

        protected override void InitializeOpCodeSend()
        {
            OpCodeSend = OpCodes.Send.Run; 
        }
        protected override void InitializeOpCodeAck()
        { }
        public override bool ParseAck(ref byte[] data)
        {
            base.ParseAck(ref data);
            throw new NotSupportedException();
        }
        protected override bool VerifyAck(ref int Index)
        {
            throw new NotSupportedException();
        }
        protected override void PopulateReport()
        {
            base.PopulateReport();

            Int32 Index = OpCodes.StartByte;

            PopulateOpCodeSend(ref Index);
        }
    }
}
