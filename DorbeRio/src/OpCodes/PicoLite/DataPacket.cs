/*
 * Decodes PicoLite downloaded memory, where each address holds one single-byte reading. ParseAck
 * loads a reply, checks its acknowledgement and hands it to ParseData. ParseData reads the
 * packet's address, then up to 61 reading bytes, turning valid ones into calibrated values stamped
 * with CurrentTime and advancing that clock by the sample interval. CurrentAddress carries the
 * position across packets. The Download and Status opcodes held by the device supply the address
 * range and the memory-full flag.
 */
using System;
using Generic = DorbeRio.OpCodes.Generic;
using OpCodes = DorbeRio.OpCodes;
using static DorbeRio.Settings.SettingsFile;
using IxtaVex.Defintions;
using IxtaVex.Sensors;

namespace DorbeRio.OpCodes.PicoLite
{
    [Serializable]
    public class DataPacket:Generic.DataPacket
    {
        /// <summary>
        /// Largest reading byte accepted; larger bytes other than the marker values handled in
        /// ParseData are skipped.
        /// </summary>
        protected const Byte MAXIMUM_DIGITAL_VALUE = 0xA1;
        DateTime startTime;

        protected UInt16 PacketAddress { get; set; }
        /// <summary>
        /// Packets span 64 addresses: start 0x100 and packet address 0x180 give packet 2.
        /// </summary>
        protected virtual UInt16 PacketNumber { get { return Convert.ToUInt16((this.PacketAddress - this.deviceInfo.OpCodes.Download.StartAddress) / 64); } }

        public DataPacket(Devices.MicroXDevice deviceInfo) : base(deviceInfo, Settings.ProtocolTypeEnum.PicoLite) { }
        protected override void InitializeOpCodeSend() { }
        protected override void InitializeOpCodeAck() { this.OpCodeAck = OpCodes.Ack.DataPacket; }

        public override bool ParseAck(ref byte[] data) 
        {
            return base.ParseAck(ref data); 
        }

        public override Result ParseAck(byte[] InReport) { throw new NotSupportedException(); }
        public override Result ParseAck(byte[] data, ref DateTime FirstPacketDateTime)
        {
            base.ParseAck(ref data);

            Int32 Index = OpCodes.StartByte;
            // A reply whose acknowledgement does not match is not parsed and reports
            // NextPacketAvailable.
            if (this.VerifyAck(ref Index))
            {
                // Once CurrentAddress reaches AbsEndAddress nothing more is parsed.
                if (this.CurrentAddress >= this.deviceInfo.OpCodes.Download.AbsEndAddress) return Result.EndOfPackets;

                Result result = this.ParseData(ref Index, ref FirstPacketDateTime);

                return result;
            }

            return Result.NextPacketAvailable;
        }

        private void DecreaseCurrentTimeByCycleStartTime()
        {
            // The start time moves back one interval for each address between EndAddress and
            // AbsEndAddress, for example 2000 intervals for 8000 and 6000. CurrentTime then
            // restarts from it. StartTimeDate is changed on the device's Download opcode itself.
            int indexOffset = (this.deviceInfo.OpCodes.Download.AbsEndAddress - this.deviceInfo.OpCodes.Download.EndAddress);
            this.deviceInfo.OpCodes.Download.StartTimeDate.Decrease(this.deviceInfo.TimeBetweenSamples*indexOffset);
            this.CurrentTime=new Time(this.deviceInfo.OpCodes.Download.StartTimeDate);
        }

        private bool IsReportFilledWith0xFFs(int Index)
        {
            for (int i = Index; i < OpCodes.ReportSize; i++)
            {
                if (this.InReport[i] != 0xFF) return false;
            }
            return true;
        }

        protected override Result ParseData(ref Int32 Index, ref DateTime FirstPacketDateTime)
        {
            Int32 ii;
            Int32 ReadingsPerPacket = 61;
            Int32 MemoryTail;
            UInt16 TheDigital;

            try
            {
            // The packet's address comes first, two bytes in the machine's byte order as read by
            // BitConverter.
            this.PacketAddress = BitConverter.ToUInt16(InReport, (Int32)Index);
            Index += 2;
            // Only the first packet of a download sets FirstPacketDateTime, one second before
            // CurrentTime.
            if (FirstPacketDateTime == DateTime.MinValue)
            {
                FirstPacketDateTime = this.CurrentTime.ToDateTime().AddSeconds(-1);
                this.startTime = FirstPacketDateTime;
            }

            this.CurrentAddress = this.PacketAddress;

            if (this.CurrentAddress < this.deviceInfo.OpCodes.Download.StartAddress) return Result.Error;

            // With memory full the readings run to AbsEndAddress, otherwise only to EndAddress.
            MemoryTail = this.deviceInfo.OpCodes.Status.MemoryFull ? this.deviceInfo.OpCodes.Download.AbsEndAddress : this.deviceInfo.OpCodes.Download.EndAddress;
            
            // Each reading byte takes one address, so Index and CurrentAddress advance together.
            for (ii = 0; ii < ReadingsPerPacket && this.CurrentAddress < MemoryTail; ii++)
            {
                if (this.CurrentAddress == (this.deviceInfo.OpCodes.Download.AbsEndAddress - 1))
                {
                    Console.Write("ALRIGHT!!");
                }
                // A 0xE0 byte yields no reading and leaves the clock alone but still uses an
                // address.
                if (InReport[Index] != 0xE0)
                {
                    // 0xEE and 0xDD are rewritten in place to 0xA0 and 0x00 and then read as
                    // normal values.
                    if (InReport[Index] == 0xEE)
                    {
                        InReport[Index] = 0xA0;
                    }
                    else if (InReport[Index] == 0xDD)
                    {
                        InReport[Index] = 0x00;
                    }
                    else if (InReport[Index] > MAXIMUM_DIGITAL_VALUE)
                    {
                        // Too-large values are skipped: their byte is passed over, the address
                        // advances and the clock does not.
                        Index++;
                        if (this.CurrentAddress + 1 == this.deviceInfo.OpCodes.Download.EndAddress && this.deviceInfo.OpCodes.Status.MemoryFull)
                        {
                            this.DecreaseCurrentTimeByCycleStartTime();
                        }
                        this.CurrentAddress += 1;
                        continue;
                    }

                    // Progress is the share of the range covered: start 0, tail 1000 and address
                    // 250 give 25.
                    this.deviceInfo.QueueProgress = Convert.ToByte(100 * (this.CurrentAddress - this.deviceInfo.OpCodes.Download.StartAddress) / (MemoryTail - this.deviceInfo.OpCodes.Download.StartAddress));

                    TheDigital = this.GetDigitalReading(ref Index);
                    this.AddReading(ref Index, TheDigital, (Time)this.CurrentTime, false, TimeStampTypeEnum.Computed);
                
                    // Only a stored reading advances the clock.
                    CurrentTime.Increase((long)this.deviceInfo.TimeBetweenSamples);
                
                }
                else Index++;
                // The wrap adjustment runs just before CurrentAddress becomes EndAddress, so
                // readings from that address on are stamped from the recomputed start time.
                if (this.CurrentAddress + 1 == this.deviceInfo.OpCodes.Download.EndAddress && this.deviceInfo.OpCodes.Status.MemoryFull)
                {
                    this.DecreaseCurrentTimeByCycleStartTime();
                }
                this.CurrentAddress += 1;
            }
            return (this.CurrentAddress < MemoryTail) ? Result.NextPacketAvailable : Result.EndOfPackets;
            }
            catch (Exception ex)
            {
                // Any failure clears ExpectedPacketTime before the exception is rethrown.
                this.ExpectedPacketTime = null;
                throw ex;
            }
        }

        protected virtual UInt16 GetDigitalReading(ref Int32 Index)
        {
            return Convert.ToUInt16(this.InReport[Index++]);
        }
        /// <summary>
        /// The byte is converted with the Normal sensor's information and adjusted by the device
        /// calibration before being reported. ParseData passes false, so these readings get no time
        /// stamp.
        /// </summary>
        protected virtual void AddReading(ref Int32 Index, UInt16 Reading, Time StampTime, bool IncludeTimeStamp, TimeStampTypeEnum timeStampType)
        {
            float ProcessedReading = this.deviceInfo.SensorInfoList[(Int32)SensorIndexEnum.Normal].GetSensorValueFromDigitalValue(Reading, true);
            (this.deviceInfo as Devices.PicoLiteDevice).IncorporateCalibrationIntoReading(ref ProcessedReading);
            AddSensorReading(SensorIndexEnum.Normal, ProcessedReading, StampTime.ToDateTime());
            if (IncludeTimeStamp)
            {
                AnnotatedTimeStamp ats = new AnnotatedTimeStamp(StampTime.ToDateTime(), ProcessedReading, timeStampType);
                addTimeStamp(ats);
            }
        }
        /// <summary>
        /// Virtual, so a subclass can change where annotated stamps are sent.
        /// </summary>
        virtual protected void addTimeStamp(AnnotatedTimeStamp ats)
        {
            AddTimeStamp(SensorIndexEnum.Normal, ats);
        }
        protected override void PopulateReport()
        { 
            // Throws, so Run on this opcode always fails.
            throw new Exception("Illegal function call PopulateReport"); 
        }
        public override void InitializeTime(DorbeRio.OpCodes.Time time)
        {
            // Unlike the base version, which throws, this sets the starting clock that ParseData
            // advances.
            this.CurrentTime = new Time(time);
        }
    }
}
