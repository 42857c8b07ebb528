/*
 * Builds the ML1 stop request on the shared OpCode machinery: after the base report step, only the
 * send code is written at the start byte, and both acknowledge paths throw NotSupportedException.
 */
using System;
using AuxiliaryLibrary.MathLib;
using DorbeRio.OpCodes.Generic;
using DorbeRio.Settings;
using DorbeRio.Devices;

namespace DorbeRio.OpCodes.ML1
{
    /// <summary>
    /// The stop packet is the opcode alone, and no reply is parsed.
    /// </summary>
    public class Stop : DorbeRio.OpCodes.Generic.Stop
    {
        /// <summary>
        /// The OpCode constructor reads this to size OutReport before this class's constructor body
        /// runs.
        /// </summary>
        public override int OutReportSize
        {
            get { return (OpCodes.PacketSizeSend.Stop); }
        }

        #region Construction
        public Stop(MicroXDevice deviceInfo)
            : base(deviceInfo, ProtocolTypeEnum.ML1)
        {
        }

        protected override void InitializeOpCodeSend()
        {
            OpCodeSend = OpCodes.Send.Stop;
        }

        /// <summary>
        /// Left empty, so no acknowledge code is set here for the ML1 stop command.
        /// </summary>
        protected override void InitializeOpCodeAck()
        {
        }
        #endregion

        #region Methods
        public override bool ParseAck(ref byte[] data)
        {
            base.ParseAck(ref data);
            // Stop replies are never parsed, so the call always throws.
            throw new NotSupportedException();
        }

        protected override bool VerifyAck(ref int Index)
        {
            throw new NotSupportedException();
        }

        protected override void PopulateReport()
        {
            base.PopulateReport();
            // Unlike Setup, no fields follow the send code and no checksum is signed.
            int Index = OpCodes.StartByte;
            base.PopulateOpCodeSend(ref Index);
        }


        #endregion
    }
}
