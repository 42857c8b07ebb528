/*
 * Upload-completion command for PicoLite, adding a Start or Finish state after the opcode. It
 * keeps the EC8xx behaviour of expecting no reply and raising FinishedUploadingFileEvent.
 */
using System;
using DorbeRio.Settings;
using DorbeRio.Devices;

namespace DorbeRio.OpCodes.PicoLite
{
    [System.Serializable()]
    public class FirmwareUploadDone : EC8xx.FirmwareUploadDone
    {
        public enum StateEnum : byte
        {
            Start = 1,
            Finish = 2
        }

        public StateEnum State { get; set; }

        public FirmwareUploadDone(MicroXDevice deviceInfo)
            : base(deviceInfo)
        {
        }

        protected override void PopulateReport()
        {
            base.PopulateReport();

            var Index = OpCodes.StartByte;

            PopulateOpCodeSend(ref Index);
            PopulateState(ref Index);
        }

        protected void PopulateState(ref int Index)
        {
            // Writes State into two consecutive bytes and advances Index by two: Finish gives 0x02
            // 0x02.
            OutReport[Index++] = OutReport[Index++] = (byte)State;
            deviceInfo.Log("FirmwareUploadDone state: " + State);
        }
    }
}
