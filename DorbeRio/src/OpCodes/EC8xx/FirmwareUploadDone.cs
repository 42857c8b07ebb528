/*
 * Sends one command to tell the device that a firmware upload has finished, and expects no reply:
 * ParseAck and VerifyAck throw NotSupportedException. After sending, RunPostEvents raises
 * FinishedUploadingFileEvent. Reset drops every subscriber, so handlers from one upload do not run
 * for the next.
 */
using System;
using DorbeRio.Settings;
using DorbeRio.Devices;

namespace DorbeRio.OpCodes.EC8xx
{
    [System.Serializable()]
    public class FirmwareUploadDone : Generic.FirmwareUploadDone
    {
        public FirmwareUploadDone(MicroXDevice deviceInfo)
            : base(deviceInfo, deviceInfo.Protocol)
        {
        }

        protected override void InitializeOpCodeSend()
        {
            OpCodeSend = OpCodes.Send.FirmwareUploadDone;
        }

        protected override void InitializeOpCodeAck()
        {
        }

        public override bool ParseAck(ref byte[] data)
        {
            throw new NotSupportedException();
        }

        protected override bool VerifyAck(ref int Index)
        {
            throw new NotSupportedException();
        }

        public event FinishedUploadingFileDelegate FinishedUploadingFileEvent;

        public override void RunPostEvents()
        {
            // Always passes true; Successful is not consulted.
            if (FinishedUploadingFileEvent != null)
                FinishedUploadingFileEvent(true);
        }

        public override void Reset()
        {
            FinishedUploadingFileEvent = null;
        }

        protected override void PopulateReport()
        {
            base.PopulateReport();

            var Index = OpCodes.StartByte;

            PopulateOpCodeSend(ref Index);
        }

    }
}
