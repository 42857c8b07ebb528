/*
 * Builds the EC8xx set-serial-number request: the SetSN op code followed by the serial number as a
 * fixed-length string. The device's reply is not parsed, and every ParseAck call ends in an
 * exception.
 */
using System;
using AuxiliaryLibrary.MathLib;
using DorbeRio.OpCodes.Generic;
using DorbeRio.Settings;
using DorbeRio.Devices;

namespace DorbeRio.OpCodes.EC8xx
{
	[Serializable]
    public class SetSN : DorbeRio.OpCodes.Generic.SetSN
    {

		#region Construction
        public SetSN(MicroXDevice deviceInfo)
            : base(deviceInfo, deviceInfo.Protocol)
        {
        }

        protected override void InitializeOpCodeSend()
        {
            OpCodeSend = OpCodes.Send.SetSN;
        }

        /// <summary>
        /// No ack code is set because the reply is never verified.
        /// </summary>
        protected override void InitializeOpCodeAck()
        {
        }
        #endregion
        #region Methods
		public override bool ParseAck(ref byte[] data)
		{
			base.ParseAck(ref data);
			throw new Exception("Cannot parse acknowledgment packet.");
		}

        protected override bool VerifyAck(ref int Index)
		{
			throw new NotSupportedException();
		}

		protected override void PopulateReport()
		{
            base.PopulateReport();
			// The op code goes at StartByte, then the serial number text over
			// MicroLogDevice.SNLength bytes.
			int Index = OpCodes.StartByte;
			PopulateOpCodeSend(ref Index);
			PopulateStringOut(ref Index, SerialNumber, MicroLogDevice.SNLength);
		}

		protected override void PopulateReport(Generic.Setup ReceivedStatus)
		{
			throw new NotSupportedException();
		}
        #endregion
	}
}
