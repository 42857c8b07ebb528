using System;
using DorbeRio.Devices;
using DorbeRio.Settings;
using DorbeRio.Definitions.EC8xx;
using DorbeRio.OpCodes.Generic;

using IxtaVex.Devices;

namespace DorbeRio.OpCodes.ML1
{
    /// <summary>
    /// Request for a download; only the four-byte op code is sent.
    /// </summary>
    public class Download : Generic.Download
    {
        public override int OutReportSize { get { return OpCodes.PacketSizeSend.DownloadPacket; } }

        public Download(MicroXDevice deviceInfo)
            : base(deviceInfo, DorbeRio.Settings.ProtocolTypeEnum.ML1)
        {
            // Each download starts fresh rather than resuming.
            Command = DownloadCommandEnum.Anew;
        }
        protected override void InitializeOpCodeSend()
        {
            OpCodeSend = OpCodes.Send.Download;
        }
        protected override void InitializeOpCodeAck()
        { }
        public override bool ParseAck(ref byte[] data)
        {
            throw new NotSupportedException();
        }
        

        protected override void PopulateReport()
        {
            base.PopulateReport();

            Int32 Index = OpCodes.StartByte;

            PopulateOpCodeSend(ref Index);
        }
        /// <summary>
        /// Nothing is sent to cancel.
        /// </summary>
        public override void Cancel()
        {
        }
    }
}
