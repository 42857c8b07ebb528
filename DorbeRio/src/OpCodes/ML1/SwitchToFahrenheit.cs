using System;

using DorbeRio.Devices;
using DorbeRio.Settings;

namespace DorbeRio.OpCodes.ML1
{
    /// <summary>
    /// This class represents the OpCode used to switch to Fahrenheit
    /// </summary>
    internal class SwitchToFahrenheit : OpCode
    {
        /// <summary>
        /// Get number of bytes to be sent of calls OpCode.Send()
        /// </summary>        
        public override int OutReportSize { get { return OpCodes.PacketSizeSend.SetFahrenheit; } }

        /// <summary>
        /// Builds an ML1 packet holding only the opcode and checksum.
        /// </summary>
        public SwitchToFahrenheit(MicroXDevice deviceInfo)
            : base(deviceInfo, ProtocolTypeEnum.ML1)
        {

        }

        protected override void InitializeOpCodeSend()
        {
            this.OpCodeSend = OpCodes.Send.SetFahrenheit;
        }

        protected override void InitializeOpCodeAck()
        {
        }

        /// <summary>
        /// This command has no acknowledgment: the method always throws after the base parse, so
        /// callers must not wait for one.
        /// </summary>
        public override Boolean ParseAck(ref Byte[] data)
        {
            // Parse base class information
            base.ParseAck(ref data);
            
            // Throw exception
            throw new Exception("Cannot parse acknowledgment packet.");
        }

        protected override Boolean VerifyAck(ref Int32 Index)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The checksum is signed last, over the bytes written up to Index.
        /// </summary>
        protected override void PopulateReport()
        {
            // Set base class data
            base.PopulateReport();
            
            // Required variables
            var Index = OpCodes.StartByte;

            // Populate opcode
            this.PopulateOpCodeSend(ref Index);

            // Calculate check sum
            this.SignCheckSum(Index);
        }
    }
}
