/*
 * Requests a download from the logger by sending only the Download opcode. Anew and Next record
 * the wanted kind of download in Command, then hand control to the device's Download routine. The
 * data itself is decoded by DataPacket, so this opcode parses no reply and its reply-reading
 * members throw.
 */
using System;
using DorbeRio.Devices;
using DorbeRio.Settings;
using DorbeRio.Definitions.EC8xx;
using DorbeRio.OpCodes.Generic;

using IxtaVex.Devices;

namespace DorbeRio.OpCodes.ML1
{
    public class Download : Generic.Download
    {
        public override int OutReportSize { get { return OpCodes.PacketSizeSend.DownloadPacket; } }

        public Download(MicroXDevice deviceInfo)
            : base(deviceInfo, DorbeRio.Settings.ProtocolTypeEnum.ML1)
        {
            // A new instance defaults to downloading from the beginning.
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
        public override void Anew()
        {
            Command = DownloadCommandEnum.Anew;
            // Command is set first, so deviceInfo.Download() runs with the new value.
            deviceInfo.Download();
        }
        public override void Next()
        {
            Command = DownloadCommandEnum.Next;
            deviceInfo.Download();
        }
        /// <summary>
        /// The logger answers a download with the data stream itself, without a download info
        /// reply, so there is nothing of it to read.
        /// </summary>
        protected override void PopulateMessageType(ref int Index)
        {
            throw new NotSupportedException();
        }
        protected override void PopulateDownloadInfo(ref int Index)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Nothing is sent or reset on cancel.
        /// </summary>
        public override void Cancel()
        {
        }
    }
}
