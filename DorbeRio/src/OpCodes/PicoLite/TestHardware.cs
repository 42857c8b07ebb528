/*
 * Sends the PicoLite hardware-test command, whose report holds only the opcode, and reads a
 * one-byte verdict from the acknowledgement.
 */
using System;

using DorbeRio.Settings;

namespace DorbeRio.OpCodes.PicoLite
{
    /// <summary>
    /// Asks the device to check its internal hardware and reports whether the checks passed
    /// </summary>
    [Serializable]
    public class TestHardware : DorbeRio.OpCodes.Generic.Test
    {

        public TestHardware(Devices.MicroXDevice deviceInfo)
            : base(deviceInfo, ProtocolTypeEnum.PicoLite)
        {
        }

        protected override void InitializeOpCodeSend()
        {
            OpCodeSend = OpCodes.Send.TestHardware;
        }

        protected override void InitializeOpCodeAck()
        {
            OpCodeAck = OpCodes.Ack.TestHardware;
        }

        public override bool ParseAck(ref byte[] data)
        {
            // The base result is returned unchanged; Passed is updated only when the ack opcode
            // matches at StartByte.
            bool result = base.ParseAck(ref data);

            int Index = (int)OpCodes.StartByte;

            if (VerifyAck(ref Index))
            {
                // The byte at the index VerifyAck leaves: zero gives false, any other value true.
                Passed = Convert.ToBoolean(data[Index++]);
            }
            return result;
        }

        protected override void PopulateReport()
        {
            base.PopulateReport();
            int Index = (int)OpCodes.StartByte;
            PopulateOpCodeSend(ref Index);
        }
    }
}
