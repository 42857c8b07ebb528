/*
 * Requests PicoLite time-stamp downloads. It reuses the generic Download command flow but sends
 * the DownloadTimeStamp opcode and expects the DownloadTimeStampInfo ack. Each command is routed
 * to the device's DownloadTimeStamps call.
 */
using System;
using IxtaVex.Devices;
using DorbeRio.Devices;
using DorbeRio.Settings;
using DorbeRio.OpCodes.Generic;

namespace DorbeRio.OpCodes.PicoLite
{
    [Serializable]
    public class DownloadTimeStamp : Download
    {
        public DownloadTimeStamp(MicroXDevice deviceInfo)
            : base(deviceInfo) { }

        protected override void InitializeOpCodeSend()
        {
            OpCodeSend = OpCodes.Send.DownloadTimeStamp;
        }

        protected override void InitializeOpCodeAck()
        {
            OpCodeAck = OpCodes.Ack.DownloadTimeStampInfo;
        }

        protected override void PopulateReport()
        {
            base.PopulateReport();
        }

        private void PopulateDownloadTimeDate(ref int Index)
        {
        }

        /// <summary>
        /// Every command method sets Command before calling the device.
        /// </summary>
        public override void Anew()
        {
            Command = Download.DownloadCommandEnum.Anew;
            this.deviceInfo.DownloadTimeStamps();
        }

        public override void Next()
        {
            this.Command = Download.DownloadCommandEnum.Next;
            this.deviceInfo.DownloadTimeStamps();
        }

        public override void Cancel()
        {
            // Cancelling a time-stamp download is not supported and always throws.
            throw new NotSupportedException();
        }

        public override void GetDownloadInfo()
        {
            Command = DownloadCommandEnum.GetDownloadInfo;
            deviceInfo.DownloadTimeStamps();
        }

        protected override void PopulateAddresses(ref int Index)
        {
            // Forwards to the two-argument base overload with its flag set to false.
            base.PopulateAddresses(ref Index, false);
        }
    }
}
