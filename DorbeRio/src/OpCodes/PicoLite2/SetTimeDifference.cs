/*
 * Builds a report of the opcode followed by TimeDifference, which callers set before the report is
 * populated.
 */
using System;
using DorbeRio.Devices;
using DorbeRio.Settings;

namespace DorbeRio.OpCodes.PicoLite2
{
    /// <summary>
    /// Sends a signed 32-bit time offset to the device. Its 0x19 acknowledgement carries nothing
    /// more, so ParseAck only takes the reply in; VerifyAck throws.
    /// </summary>
    [Serializable]
    public class SetTimeDifference : OpCode
    {
        public Int32 TimeDifference { get; set; }


        public SetTimeDifference(Devices.MicroXDevice deviceInfo)
        : base(deviceInfo, ProtocolTypeEnum.PicoLite){ }

        protected override void InitializeOpCodeSend()
        {
            OpCodeSend = OpCodes.Send.SetTimeDifference;
        }

        protected override void InitializeOpCodeAck()
        {
        }

        public override bool ParseAck(ref byte[] data)
        {
            return base.ParseAck(ref data);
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
            PopulateTimeDifference(ref Index);
    
        }

        private void PopulateTimeDifference(ref int Index)
        {
            // BitConverter writes the four bytes in host byte order. On little-endian machines, -1
            // goes out as FF FF FF FF and 300 as 2C 01 00 00.
            Array.Copy(BitConverter.GetBytes(TimeDifference), 0, OutReport, Index, 4);
            Index += 4;
        }
    }
}
