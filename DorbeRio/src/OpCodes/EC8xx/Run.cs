/*
 * Sends a run command. The base class prepares the outgoing report, and then the Run send opcode
 * is written at the start byte with nothing after it. InitializeOpCodeAck leaves the ack opcode
 * unset, and VerifyAck throws NotSupportedException, so replies are not checked here.
 */
using System;
using AuxiliaryLibrary.MathLib;
using DorbeRio.OpCodes.Generic;
using DorbeRio.Settings;
using DorbeRio.Devices;

namespace DorbeRio.OpCodes.EC8xx
{
    /// <summary>
    /// The run packet is the opcode alone; its reply is never parsed.
    /// </summary>
    [Serializable]
    public class Run : DorbeRio.OpCodes.Generic.Run
    {
        #region Construction
        public Run(MicroXDevice deviceInfo)
            : base(deviceInfo, deviceInfo.Protocol)
        {
        }

        protected override void InitializeOpCodeSend()
        {
            OpCodeSend = OpCodes.Send.Run;
        }

        protected override void InitializeOpCodeAck()
        {
        }
        #endregion

        #region Methods
        public override bool ParseAck(ref byte[] data)
        {
            base.ParseAck(ref data);
            // Always throws after the base parse.
            throw new Exception("Cannot parse acknowledgment packet.");
        }

        protected override bool VerifyAck(ref int Index)
        {
            throw new NotSupportedException();
        }

        protected override void PopulateReport()
        {
            // The base call runs first to prepare OutReport before the opcode is written at
            // StartByte.
            base.PopulateReport();
            int Index = OpCodes.StartByte;
            base.PopulateOpCodeSend(ref Index);
        }									
		#endregion
	}
}
