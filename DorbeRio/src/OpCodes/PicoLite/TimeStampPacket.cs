/*
 * Parses PicoLite time-stamp download packets. Each packet starts with the ack byte and a two-byte
 * address, followed by records made of a temperature byte and a time. Every record updates
 * progress and adds a time-stamped reading, and the address advances by the bytes consumed.
 * ParseAck returns NextPacketAvailable to ask for more, and EndOfPackets once the address passes
 * the download's end address or an end marker appears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxtaVex.Defintions;
using IxtaVex.Devices;
using DorbeRio.Devices;
using DorbeRio.Settings;

namespace DorbeRio.OpCodes.PicoLite
{
    [Serializable]
    public class TimeStampPacket : DataPacket
    {
        protected const int PACKET_DATETIME_LENGTH = 5;
        protected const int MAXIMUM_NUMBER_OF_ENTRIES = 10;

        List<DateTime> TimeStampHistory = new List<DateTime>();
        protected override ushort PacketNumber
        {
            get
            {
                // Packets sit 64 address units apart. A start address of 256 and a packet address
                // of 384 give (384 − 256) / 64 = 2.
                return Convert.ToUInt16((PacketAddress - deviceInfo.OpCodes.DownloadTimeStamp.StartAddress) / 64);
            }
        }

        public override bool Valid
        {
            get
            {
                return CurrentAddress != 0;
            }
        }

        public TimeStampPacket(MicroXDevice deviceInfo)
            : base(deviceInfo)
        {
        }

        protected override void InitializeOpCodeSend()
        {
        }

        protected override void InitializeOpCodeAck()
        {
            OpCodeAck = OpCodes.Ack.TimeStampPacket;
        }

        public override bool ParseAck(ref byte[] data)
        {
            throw new NotSupportedException("Not Implemented. Use ParseAck(data, Status) instead.");
        }

        public override DorbeRio.OpCodes.Generic.DataPacket.Result ParseAck(byte[] data)
        {
            base.ParseAck(ref data);

            int Index = OpCodes.StartByte;

            if (this.VerifyAck(ref Index))
            {
                // This compares the address left by the previous packet, because ParseData has not
                // yet read this packet's address.
                if (this.CurrentAddress > this.deviceInfo.OpCodes.DownloadTimeStamp.EndAddress)
                {
                    return DataPacket.Result.EndOfPackets;
                }
                else if (this.ParseData(ref Index) == DataPacket.Result.EndOfPackets)
                {
                    return DataPacket.Result.EndOfPackets;
                }
            }

            return DataPacket.Result.NextPacketAvailable;
        }

        protected DataPacket.Result ParseData(ref int Index)
        {
            try
            {
                // BitConverter reads the address in the host's byte order.
                PacketAddress = BitConverter.ToUInt16(InReport, Index);
                Index += sizeof(ushort);

                CurrentAddress = PacketAddress;

                // Entries per packet used in the progress figure: at most 10, fewer when the end
                // address is closer than that.
                int numberOfTimeStamps = Math.Min(TimeStampPacket.MAXIMUM_NUMBER_OF_ENTRIES,
                                                  this.deviceInfo.OpCodes.DownloadTimeStamp.EndAddress - (int)CurrentAddress);
                int counter = 0;

                #region Parse Time Stamp Records

                while (Index < this.InReportSize - 1)
                {
                    try
                    {
                        #region Tag: End of Packet condition - Same as DataPacket
                        int NextIndex = Index;

                        // Progress as a percentage across all packets. Packet 2 with 10 entries,
                        // record 3 and 5 expected packets gives 100 × 23 / 50 = 46.
                        this.deviceInfo.QueueProgress = Convert.ToByte((100 * (long)(PacketNumber * numberOfTimeStamps + counter)) / (ExpectedNumberOfPackets * numberOfTimeStamps));
                        
                        // Uses the same end marker as the online packets: any byte above 161,
                        // FlushByte included, ends the download.
                        if (InReport[Index] > 161)
                        {
                            return DataPacket.Result.EndOfPackets;
                        }
                        #endregion

                        ushort Temperature = this.GetDigitalReading(ref Index);

                        // The stamp type is in the top two bits of InReport[Index + 1], read
                        // before ParseTime moves Index past the time.
                        TimeStampTypeEnum TimeStampType = (TimeStampTypeEnum)(InReport[Index + 1] >> 6);

                        this.CurrentTime = this.ParseTime(ref Index);

                        // Advances the address by the bytes this record used, reading plus time.
                        CurrentAddress += Convert.ToUInt16(Index - NextIndex);

                        this.AddReading(ref Index, 
                                        Temperature, 
                                        (Time)this.CurrentTime,
                                        true, TimeStampType);
                        counter++;                        
                    }
                    catch (Exception ex)
                    {
                        // A record that fails to parse ends the download instead of throwing out
                        // of ParseData.
                        Console.Write(ex.Message);
                        return DataPacket.Result.EndOfPackets;
                    }
                }

                #endregion

                return DataPacket.Result.NextPacketAvailable;
            }
            catch (Exception ex)
            {
                // Errors outside the record loop clear ExpectedPacketTime and propagate to the
                // caller.
                this.ExpectedPacketTime = null;
                throw ex;
            }
        }

        private Time ParseTime(ref int Index)
        {

            Time dataTime = new Time();
            // Time stamps are decoded relative to the regular download's StartTimeDate.
            dataTime.ParseTimeStamp(InReport, ref Index, deviceInfo.OpCodes.Download.StartTimeDate);
            return dataTime;
        }
    }
}
