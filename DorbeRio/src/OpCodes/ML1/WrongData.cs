using DorbeRio.Devices;
using DorbeRio.Settings;
using System;

namespace DorbeRio.OpCodes.ML1
{
    /// <summary>
    /// This class represents the wrong data OpCode
    /// </summary>
    public class WrongData : OpCode
    {
        #region OpCode Event
        /// <summary>
        /// OpCode event
        /// </summary>
        private event ErrorOpCodeDelegate WrongDataOpCodeEvent;
        #endregion        

        /// <summary>
        /// Get number of bytes expected to be received or accessed when calling OpCode.ACK methods
        /// </summary>        
        public override int InReportSize { get { return OpCodes.PacketSizeAck.ErrorWrongData; } }

        /// <summary>
        /// Initializes this instance
        /// </summary>
        /// <param name="deviceInfo">Instance of device information</param>
        public WrongData(MicroXDevice deviceInfo)
            : base(deviceInfo, ProtocolTypeEnum.ML1)
        {

        }

        /// <summary>
        /// Initializes OpCodeSend
        /// </summary>
        protected override void InitializeOpCodeSend()
        {

        }

        /// <summary>
        /// Initializes OpCodeAck property
        /// </summary>
        protected override void InitializeOpCodeAck()
        {
            this.OpCodeAck = OpCodes.Ack.ErrorWrongData;
        }

        /// <summary>
        /// Parses Ack packet received from MicroLab device
        /// </summary>
        /// <param name="data">Ack byte array</param>
        /// <returns>True if the Ack packet is verified, false other wise</returns>
        public override Boolean ParseAck(ref Byte[] data)
        {
            // The base parse runs first, and its result is what this method returns, whether or
            // not VerifyAck passes.
            Boolean RetrunValue = base.ParseAck(ref data);

            // Verification reads from StartByte, where the opcode sits.
            int Index = OpCodes.StartByte;
            // The event fires only when verification passes and a handler is attached.
            if (this.VerifyAck(ref Index) && this.WrongDataOpCodeEvent != null)
                this.WrongDataOpCodeEvent();
            return RetrunValue;
        }

        /// <summary>
        /// Populates report
        /// </summary>
        protected override void PopulateReport()
        {
            // Set base class data
            base.PopulateReport();

            // Required variables
            var Index = OpCodes.StartByte;

            // Populate opcode
            this.PopulateOpCodeSend(ref Index);
        }
    }
}
