/*
 * Handles online time-stamp packets. Parsing is the same as OnlineDataPacket, but the packet is
 * matched against the OnlineTimeStamp ack and the reading keeps its time stamp.
 */
using System;
using IxtaVex.Devices;
using DorbeRio.Devices;
using DorbeRio.Settings;

namespace DorbeRio.OpCodes.PicoLite
{
    [Serializable]
    public class OnlineTimeStamp : OnlineDataPacket
    {
        public OnlineTimeStamp(MicroXDevice deviceInfo)
            : base(deviceInfo) { }

        protected override void InitializeOpCodeSend()
        {

        }

        protected override void InitializeOpCodeAck()
        {
            OpCodeAck = OpCodes.Ack.OnlineTimeStamp;
        }

        public override bool ParseAck(ref byte[] data)
        {
            // Blocks the one-argument parse; callers use the two-argument overload instead.
            throw new NotSupportedException("Not Implemented. Use ParseAck(data, Status) instead.");
        }

        protected override bool VerifyAck(ref int Index)
        {
            return OpCodeAck[0] == InReport[Index++];
        }

        public override DorbeRio.OpCodes.Generic.DataPacket.Result ParseAck(byte[] data, ref DateTime FirstPacketDateTime)
        {
            // Calls the parent's one-argument parse directly, because this class's own override
            // throws.
            base.ParseAck(ref data);
            int Index = OpCodes.StartByte;

            if (this.VerifyAck(ref Index))
            {
                // Passing true keeps the time stamp on the added reading.
                this.ParseData(ref Index, ref FirstPacketDateTime, true);
            }
            
            return DorbeRio.OpCodes.Generic.DataPacket.Result.EndOfPackets;
            
        }

        protected override void PopulateReport()
        {
            throw new Exception("Illegal function call PopulateReport");
        }
    }
}
