/*
 * Parses unsolicited PicoLite online readings: one time followed by one temperature byte, which is
 * range-checked and added as a reading. The class never sends anything, so it has no send opcode
 * and refuses to build a report. ParseAck(data, ref FirstPacketDateTime) first runs the buffer
 * through the one-argument parse, then verifies the ack byte at StartByte and parses the rest.
 */
using System;
using IxtaVex.Defintions;
using IxtaVex.Devices;
using DorbeRio.Devices;
using DorbeRio.Settings;
using DorbeRio.OpCodes.Generic;

namespace DorbeRio.OpCodes.PicoLite
{
    [Serializable]
    public class OnlineDataPacket : DataPacket
    {
        public OnlineDataPacket(MicroXDevice deviceInfo)
            : base(deviceInfo)
        {
        }

        protected override void InitializeOpCodeSend()
        {
        }

        protected override void InitializeOpCodeAck()
        {
            OpCodeAck = OpCodes.Ack.OnlineDataPacket;
        }

        public override bool ParseAck(ref byte[] data)
        {
            return base.ParseAck(ref data);
        }

        protected override bool VerifyAck(ref int Index)
        {
            // Compares the first byte, and advances Index past it whether or not it matches.
            return OpCodeAck[0] == InReport[Index++];
        }

        public override DataPacket.Result ParseAck(byte[] data, ref DateTime FirstPacketDateTime)
        {
            this.ParseAck(ref data);

            int Index = OpCodes.StartByte;

            if (this.VerifyAck(ref Index))
            {
                this.ParseData(ref Index, ref FirstPacketDateTime, false);
            }

            // Each packet carries one reading, so the result is always EndOfPackets.
            return DataPacket.Result.EndOfPackets;
        }

        protected DataPacket.Result ParseData(ref int Index, ref DateTime FirstPacketDateTime, Boolean IncludeTimeStamp)
        {

            Time dataTime = new Time();
            dataTime.Parse(InReport, ref Index);

            #region check if the temperature is within specified range
            // Out-of-range markers are clamped in place: ExceedsMaximum becomes Maximum and
            // ExceedsMinimum becomes Minimum. Any other byte above 161 adds no reading.
            if (InReport[Index] == 238)
            {
                InReport[Index] = 160;
            }
            else if (InReport[Index] == 221)
            {
                InReport[Index] = 0;
            }                                          
            else if (InReport[Index] > 161)  // 161 is the last specified temperature 
            {	
                return DataPacket.Result.EndOfPackets;                             
            }   
            #endregion

            // Index is passed by reference and GetDigitalReading advances it, so AddReading sees
            // the position after the reading.
            this.AddReading(ref Index, 
                            this.GetDigitalReading(ref Index), 
                            dataTime,
                            IncludeTimeStamp,
                            TimeStampTypeEnum.MTStandard);

            return DataPacket.Result.EndOfPackets;
        }

        protected override void PopulateReport()
        {
            throw new Exception("Illegal function call PopulateReport");
        }
    }
}
