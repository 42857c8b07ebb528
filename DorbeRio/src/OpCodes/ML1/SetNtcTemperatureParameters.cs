using System;

using DorbeRio.Devices;
using DorbeRio.Settings;
using DorbeRio.OpCodes.Generic;

namespace DorbeRio.OpCodes.ML1
{
    /// <summary>
    /// This class represents the OpCode used to set temperature parameters
    /// </summary>
    internal class SetNTCTemperatureParameters : OpCode
    {
        /// <summary>
        /// Get number of bytes to be sent of calls OpCode.Send()
        /// </summary>        
        public override int OutReportSize { get { return OpCodes.PacketSizeSend.NTCOffset; } }

        #region Temperature Calibration Offset
        /// <summary>
        /// Gets or sets temperature calibration offset temperature
        /// </summary>
        private Int32 _Offset;

        /// <summary>
        /// Gets or sets temperature calibration offset temperature
        /// </summary>
        public Int32 Offset
        {
            get { return this._Offset; }
            set { this._Offset = value; }
        }
        #endregion

        /// <summary>
        /// Builds an ML1 packet that carries one temperature offset.
        /// </summary>
        public SetNTCTemperatureParameters(MicroXDevice deviceInfo)
            : base(deviceInfo, ProtocolTypeEnum.ML1)
        {

        }

        protected override void InitializeOpCodeSend()
        {
            this.OpCodeSend = OpCodes.Send.SetNTCParameters;
        }

        protected override void InitializeOpCodeAck()
        {
        }

        public override Boolean ParseAck(ref Byte[] data)
        {
            // Parse base class information
            base.ParseAck(ref data);

            // Throw exception
            throw new Exception("Cannot parse acknowledgment packet.");
        }

        /// <summary>
        /// This command has no acknowledgment to verify.
        /// </summary>
        protected override Boolean VerifyAck(ref Int32 Index)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// ReceivedStatus must be a Status instance, or the cast throws. The packet is refused
        /// while RunMode is true.
        /// </summary>
        protected override void CheckPrerequisites(OpCode ReceivedStatus)
        {
            // Check prerequisites
            if (((Status)ReceivedStatus).RunMode)
                throw new Exception("Logger must be in stop mode in order to set serial number.");
        }

        protected override void PopulateReport()
        {
            // Only the overload taking the received status builds this packet, because the
            // prerequisite check needs that status.
            throw new NotSupportedException("Please use PopulateReport(Status) instead");
        }
        /// <summary>
        /// Order matters here: prerequisites before any bytes, then opcode, then offset, and the
        /// checksum last, over everything written up to Index.
        /// </summary>
        protected override void PopulateReport(DorbeRio.OpCodes.Generic.Setup ReceivedStatus)
        {
            // Set base class data
            base.PopulateReport();

            // Check prerequisites
            this.CheckPrerequisites(ReceivedStatus);

            // Required variables
            var Index = OpCodes.StartByte;

            // Populate opcode
            this.PopulateOpCodeSend(ref Index);

            // Set temperature
            this.PopulateOffset(ref Index);

            // Calculate check sum
            this.SignCheckSum(Index);
        }

        /// <summary>
        /// Populates temperature
        /// </summary>
        /// <param name="Index"></param>
        protected void PopulateOffset(ref Int32 Index)
        {
            // SignCheckSum uses Index as it stands after this call, so the offset bytes must be
            // written here and nowhere later.
            ConvertTools.TemperatureToBytes(this.Offset, ref Index, ref this.OutReport);
        }
    }
}
