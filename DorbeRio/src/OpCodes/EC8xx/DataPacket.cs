/*
 * Decodes EC8xx download replies into logged samples. ParseAck(data, ref FirstPacketDateTime)
 * checks the reply's op code, then calls ParseData until the 65-byte report ends or only 0xFF
 * bytes remain. Each ParseData call reads one record (an optional time header, an entry count,
 * then the entries) and hands each entry to ParseDataAux, which also tracks whether the cup sensor
 * is connected. ExpectedPacketTime carries the time after the last parsed entry from one record to
 * the next, so records must be parsed in order, and it is cleared whenever parsing throws.
 * Building a request is not supported: PopulateReport and the other ParseAck overloads throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AuxiliaryLibrary.MathLib;
using IxtaVex.Devices;
using IxtaVex.Sensors;
using DorbeRio.Settings;
using DorbeRio.Devices;


namespace DorbeRio.OpCodes.EC8xx
{
	[Serializable]
    public class DataPacket : DorbeRio.OpCodes.Generic.DataPacket
    {
        #region Construction
        public DataPacket(MicroXDevice deviceInfo)
            : base(deviceInfo, deviceInfo.Protocol)
        {
            // Starts null so the first record's own time header becomes the reference and is
            // logged as the start time.
            this.ExpectedPacketTime = null;
        }

        protected override void InitializeOpCodeSend()
        {
        }

        protected override void InitializeOpCodeAck()
        {
            // Two reply codes are accepted, the data packet code and the first byte of the
            // timestamp code, and VerifyAck compares the op code byte against both.
            OpCodeAck = OpCodes.Ack.DataPacket;
            OpCodeAckTimeStamp = OpCodes.Ack.TimeStamp[0];
        }
        #endregion

        #region Methods
        /// <summary>
        /// Only the overload that takes FirstPacketDateTime parses this reply.
        /// </summary>
        public override bool ParseAck(ref byte[] data)
        {
            throw new NotSupportedException("Not Implemented. Use ParseAck(data, Status) instead.");
        }

        protected sealed override bool VerifyAck(ref int Index)
        {
            // Consumes one byte, so afterwards Index points at the first record.
            byte opCodeAck = InReport[Index++];
            return ((opCodeAck == OpCodeAck[0]) || (opCodeAck == OpCodeAckTimeStamp));
        }

        /// <summary>
        /// A reply whose op code matches neither ack code still yields NextPacketAvailable, with
        /// nothing parsed.
        /// </summary>
        public override Generic.DataPacket.Result ParseAck(byte[] data, ref DateTime FirstPacketDateTime)
        {
            //Read data in the device's buffer
            base.ParseAck(ref data);

            int Index = OpCodes.StartByte;
            if (VerifyAck(ref Index)) 
            {
                // Stops at the report end (65 bytes) or when every remaining byte is 0xFF, which
                // marks unused space after the last record.
                while (Index < OpCodes.ReportSize && !IsReportFilledWith0xFFs(Index)) 
                {
                    if (ParseData(ref Index, ref FirstPacketDateTime) == Result.EndOfPackets) 
                        return Result.EndOfPackets;
                }
            }
            return Generic.DataPacket.Result.NextPacketAvailable;
        }

        /// <summary>
        /// Returns true for an empty range, e.g. when Index is already 65.
        /// </summary>
        private bool IsReportFilledWith0xFFs(int Index)
        {
            for (int i = Index; i < OpCodes.ReportSize; i++) 
            {
                if (InReport[i] != 0xFF) return false;
            }
            return true;
        }

        protected override Generic.DataPacket.Result ParseData(ref int Index, ref DateTime FirstPacketDateTime)
        {
            Time StampTime;
            int Start, Entries;
            bool IsTimeStamp = false;

            try
            {
                Start = 0;
                Entries = 1;
                if (ExpectedPacketTime != null) StampTime = new Time(ExpectedPacketTime as Time);
                else StampTime = new Time();

                // A clear top bit means the record starts with a time header. With the top bit
                // set, the byte is itself the entry count and the stamp continues from
                // ExpectedPacketTime, e.g. 0x85 means five entries at the expected time.
                if ((InReport[Index] & 0x80) == 0)
                {
                    try
                    {
                        // Returns true when the header is a standalone timestamp entry; such a
                        // record has no count byte and parses exactly one entry (Entries stays 1),
                        // stamped with the full date-time.
                        IsTimeStamp = StampTime.ParseDataPacketTime(InReport, ref Index, deviceInfo.OpCodes.Download.StartTimeDate);
                    }
                    catch
                    {
                        // Any time parse failure is reported with this one message; the outer
                        // catch then clears ExpectedPacketTime and rethrows.
                        throw new Exception("** ERROR with datetime format");
                    }

                    if (ExpectedPacketTime == null)
                        ((GenericDevice)deviceInfo).Log("Start time: " + StampTime.ToString());
                }

                if (!IsTimeStamp)
                {
                    // The low seven bits give the count. A zero count ends this record after one
                    // byte, and the caller's loop moves on to the next record.
                    Entries = InReport[Index++] & 0x7F;
                    if (Entries == 0) 
                        return Generic.DataPacket.Result.NextPacketAvailable;

                    //Update the number of packets expected to be received.
                    if (this.ExpectedNumberOfPackets > 0) 
                        this.ExpectedNumberOfPackets--;
                }
                else
                {
                    ((GenericDevice)deviceInfo).Log("** TIMESTAMP ENTRY **");
                }
                
                // Only a time header can differ from the expected time, since without one
                // StampTime is copied from ExpectedPacketTime. In a memory-full download a jump
                // means the cyclic log wrapped, so the message type switches to end-of-cycle
                // instead of an error being logged.
                if ((IsTimeStamp == false) && (this.ExpectedPacketTime != null) && ((Time)StampTime != (Time)this.ExpectedPacketTime))
                {
                    if (deviceInfo.OpCodes.Download.MessageType == Download.MessageTypeEnum.MemoryFull)
                    {
                        deviceInfo.OpCodes.Download.MessageType = Download.MessageTypeEnum.EndOfCycleReached;
                    }
                    else
                    {
                        ((GenericDevice)deviceInfo).Log(ErrorCodeEnum.WrongTimeDate.ToString() + ": Expected packet time differs from actual stamp time" + Environment.NewLine + "Expected: " + this.ExpectedPacketTime.ToString() + Environment.NewLine + "Received: " + StampTime.ToString());
                        // When autocorrect is on, the entries are restamped to continue the
                        // expected sequence; otherwise the device's time is kept.
                        if (SettingsFile.DorbeRioSettings.AutocorrectSampleTime) 
                            StampTime = new Time(ExpectedPacketTime as Time);
                    }
                }

                // Set only once per download, one second before the first stamp, so the caller
                // must pass DateTime.MinValue to start a new download.
                if (FirstPacketDateTime == DateTime.MinValue)
                {
                    FirstPacketDateTime = StampTime.ToDateTime().AddSeconds(-1);
                }

                ((GenericDevice)deviceInfo).Log("Packet left: " + this.ExpectedNumberOfPackets);
                ((GenericDevice)deviceInfo).Log("Number of entries in this packet: " + Entries);

                for (Start = 0; Start < Entries; Start++)
                {
                    // Warns that the entry may run past the report's end but still parses it.
                    if (Index + 2 * deviceInfo.ActiveSensorCount >= OpCodes.ReportSize)
                    {
                        ((GenericDevice)deviceInfo).Log("Number of entries reported by device exceeds maximum allowed");
                    }
                    // Progress percentage. E.g. NumberOfPackets 10, ExpectedNumberOfPackets 4
                    // after the decrement and Entries 5: Start 0 gives 100 - 2500/50 = 50, and
                    // Start 4 gives 100 - 2100/50 = 58. A zero NumberOfPackets divides by zero and
                    // ends in the outer catch.
                    deviceInfo.QueueProgress = Convert.ToByte(100 - (100 * ((long)this.ExpectedNumberOfPackets * Entries + Entries - Start)) / ((long)deviceInfo.OpCodes.Download.NumberOfPackets * Entries));
                    this.ParseDataAux(ref Index, StampTime, IsTimeStamp ? Generic.DataPacket.TimeStampStateEnum.DateTime : Generic.DataPacket.TimeStampStateEnum.DeltaTime);

                    // Timestamp entries do not advance time; each ordinary entry moves the stamp
                    // forward by one sample interval.
                    if (IsTimeStamp == false) StampTime.Increase(deviceInfo.TimeBetweenSamples);
                }

                // A timestamp record leaves ExpectedPacketTime unchanged.
                if (IsTimeStamp == true)
                {
                    return Generic.DataPacket.Result.NextPacketAvailable;
                }

                // Stores the time after the last entry, where the next record's samples should
                // begin. A new Time is built so later Increase calls on StampTime do not reach
                // this value.
                ExpectedPacketTime = new Time((Time)StampTime);
                return Generic.DataPacket.Result.NextPacketAvailable;
            }
            catch (Exception ex)
            {
                // Cleared so that the next parse after an error takes its reference time from a
                // fresh header.
                ExpectedPacketTime = null;
                ((GenericDevice)deviceInfo).Log(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// This reply is only received, so there is no request to build.
        /// </summary>
        protected override void PopulateReport()
        {
            throw new Exception("Illegal function call PopulateReport");
        }

        protected virtual void ParseDataAux(ref int Index, Time StampTime, Generic.DataPacket.TimeStampStateEnum TimeStampState)
        {
            bool OldIgnoreMode = IgnoreMode;
            // When sensor index 2 is not USB-runnable, two 0xFF bytes at the start of an entry set
            // IgnoreMode, and at least two bytes must remain for the test. SensorInfoList must be
            // a List with at least three items, or the cast or the index throws.
            if (!((List<SensorInformation>)deviceInfo.SensorInfoList)[2].USBRunnable)
                if (Index < InReport.Count() - 1)
                    IgnoreMode = (InReport[Index] == 0xFF) && (InReport[Index + 1] == 0xFF);
            
            base.ParseDataAux(ref Index, StampTime, TimeStampState);

            // CupConnected is called only when IgnoreMode changes, so consecutive 0xFF entries
            // report the disconnect once.
            if (OldIgnoreMode != IgnoreMode)
                deviceInfo.CupConnected(!IgnoreMode);
        }

        public override Generic.DataPacket.Result ParseAck(byte[] InReport)
        {
            throw new NotSupportedException();
        }
        #endregion
	}	
}
