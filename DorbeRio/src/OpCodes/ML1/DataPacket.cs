/*
 * Decodes a downloaded data stream into temperature readings. ParseAck checks the ack signature,
 * and ClearOpCodesFromReport strips the first four bytes of every packet so InReport becomes one
 * run of entries. ParseData then reads each entry's timestamp and up to four 16-bit samples. It
 * adds readings until the sample count from the Status opcode is reached or a timestamp falls
 * outside the expected window. Errors are logged rather than thrown, and ParseData reports
 * EndOfPackets on every path.
 */
using System;
using System.Collections.Generic;
using DorbeRio.Devices;
using DorbeRio.Definitions.EC8xx;
using DorbeRio.Settings;
using DorbeRio.OpCodes.Generic;

using IxtaVex;
using IxtaVex.Sensors;

namespace DorbeRio.OpCodes.ML1
{
    public class DataPacket : Generic.DataPacket
    {
        /// <summary>
        /// Size of one entry in bytes; CheckFurtherEntriesExist uses it as its bound.
        /// </summary>
        private const Int32 BytesPerEntry = 12;

        public override Int32 InReportSize { get { return OpCodes.PacketSizeAck.DownloadPacket; } }

        public DataPacket(MicroXDevice deviceInfo)
            : base(deviceInfo, DorbeRio.Settings.ProtocolTypeEnum.ML1)
        {
            // No packet time is expected at first; the error path in ParseData restores this
            // state.
            ExpectedPacketTime = null;
        }
        protected override void InitializeOpCodeSend()
        {
        }
        protected override void InitializeOpCodeAck()
        {
            OpCodeAck = OpCodes.Ack.DataPacket;
        }
        public override bool ParseAck(ref byte[] data)
        {
            throw new NotSupportedException("Not Implemented. Use ParseAck(data, Status) instead.");
        }
        public override Generic.DataPacket.Result ParseAck(byte[] data, ref System.DateTime FirstPacketDateTime)
        {
            // InReport is sized to the incoming data before the base parse runs.
            // FirstPacketDateTime is not used.
            InReport = new byte[data.Length];

            base.ParseAck(ref data);

            int Index = OpCodes.StartByte;

            if (VerifyAck(ref Index))
            {
                ClearOpCodesFromReport();
                return ParseData();
            }

            // A signature mismatch throws instead of returning a Result.
            throw new Exception("OpCode doesn't match DataPacket signature");
        }

        private void ClearOpCodesFromReport()
        {
            Int32 i = 0;
            List<byte> newInReport = new List<byte>();
            try
            {
                // Steps one 245-byte packet at a time while a whole packet remains, copying bytes
                // 4 to 243 of each (240 bytes). A trailing partial packet is dropped: 490 bytes
                // give two packets and 480 bytes.
                for (; i + OpCodes.PacketSizeAck.DownloadPacket - 1 < InReport.Length; i += OpCodes.PacketSizeAck.DownloadPacket)
                {
                    deviceInfo.CurrentDownloadPacketNumber = InReport[3] + 1;
                    for (int j = 0x04; j < 244; j++) //start after OpCode
                    {
                        newInReport.Add(InReport[i + j]);
                    }
                }
                InReport = newInReport.ToArray();
            }
            catch (Exception e)
            {
                // On error InReport keeps its original, unstripped contents.
                Console.Write(e.Message);
            }
        }

        /// <summary>
        /// Parse the InReport for log data
        /// </summary>
        /// <remarks>
        /// Data is received from the logger in 80 data sample packets.
        /// 2 bytes represent the value of the sample.
        /// </remarks>
        protected Result ParseData()
        {
            Time StampTime;
            Int64 DataPoints, Index = 0, DataPointIndex = 0;
            bool firstTimeRan = false;

            SensorInformation Temperature = deviceInfo.SensorInfoList[(int)SensorIndexEnum.Temperature];

            try
            {
                if (Temperature == null) { throw new Exception("Temperature Sensor is null"); }
                
                // DataPoints is the total sample count the Status opcode reported; every bound
                // below is measured against it.
                DataPoints = deviceInfo.OpCodes.Status.SampleCount;
                // Compares the entry bytes needed for the samples (four per 12-byte entry) with
                // the bytes of the packets holding them (80 samples in 240 bytes). For 100
                // samples, ceil(100/4) * 12 = 300 is compared with ceil(100/80) * 240 = 480, so
                // parsing continues.
                long MaxDataPoints = Convert.ToInt64((Math.Ceiling((double)DataPoints / 80)) * 240);
                long dataPoints = Convert.ToInt64(Math.Ceiling((double)DataPoints / 4)) * 12;
                if (dataPoints > MaxDataPoints)
                {
                    return Result.EndOfPackets;
                }

                DateTime SampleTime = DateTime.MinValue;
                DateTime LastSampleTime = DateTime.MinValue;
                DateTime CheckSampleTimeSpanEnd = DateTime.MinValue;
                DateTime CheckSampleTimeSpanStart = DateTime.MinValue;

                deviceInfo.Log("CurrentDownloadPacketNumber: "+deviceInfo.CurrentDownloadPacketNumber+" / " + ((int)Math.Ceiling((double)DataPoints / 80)));
                
                // Samples still owed are the total, minus those before this packet ((packet - 1) *
                // 80), minus DataPointIndex. For 100 samples in packet 2 at DataPointIndex 0, that
                // is 100 - 80 = 20. The loop also stops at the end of InReport.
                while (
                        ((DataPoints - ((deviceInfo.CurrentDownloadPacketNumber - 1) * 80 + DataPointIndex)) > 0) &&
                        Index < InReport.Length
                        )
                {
                    StampTime = new Time();
                    //Get time of the data sample packet
                    StampTime.ParseDataPacketTime(InReport, ref Index, deviceInfo.OpCodes.Status.CurrentTime);

                    // The first entry fixes the window. Its time is the start, and the end is the
                    // start plus Interval times SampleCapacity seconds, for example 60 * 1000 =
                    // 60000 seconds.
                    if (!firstTimeRan)
                    {
                        CheckSampleTimeSpanStart = StampTime.ToDateTime();
                        firstTimeRan = true;
                        long totalTimeSpanSeconds = (long)deviceInfo.OpCodes.Status.Interval * deviceInfo.SampleCapacity;
                        TimeSpan timespan = TimeSpan.FromSeconds(totalTimeSpanSeconds);
                        CheckSampleTimeSpanEnd = StampTime.ToDateTime() + timespan;
                    }
                    else
                    {
                        //Check that new timestamp is valid
                        SampleTime = StampTime.ToDateTime();
                        // A later entry that is before the start, past the end, or not strictly
                        // after the previous entry ends parsing for the rest of the stream.
                        if (SampleTime < CheckSampleTimeSpanStart || SampleTime > CheckSampleTimeSpanEnd || SampleTime <= LastSampleTime)
                        {
                            return Result.EndOfPackets;
                        }

                        LastSampleTime = SampleTime;

                        //Get samples time offset
                        TimeSpan sampleTimeOffset;
                        sampleTimeOffset = SampleTime - CheckSampleTimeSpanStart;
                        // DataPointIndex is recomputed from elapsed time, so a gap between entries
                        // moves it forward: 240 seconds at an Interval of 60 gives 4.
                        DataPointIndex = Convert.ToInt32(sampleTimeOffset.TotalSeconds / deviceInfo.OpCodes.Status.Interval);
                    }

                    // At most four samples per entry, and fewer near the end: with 100 samples in
                    // packet 2 at DataPointIndex 16, it reads 100 - 96 = 4.
                    int readSamples = (int)Math.Min(4, DataPoints - Math.Abs((deviceInfo.CurrentDownloadPacketNumber - 1) * 80 + DataPointIndex));

                    Double value;
                    for (Int64 i = 0; i < readSamples; i++)
                    {
                        try
                        {
                            // Each sample is big-endian (high byte * 256 + low byte). StampTime
                            // advances one Interval per sample, so readings get consecutive times.
                            value = Conversions.ConvertMicroLiteSampleToTrueValue(deviceInfo.OpCodes.Status as Status, InReport[Index + i * 2] * 256 + InReport[Index + i * 2 + 1]);
                            AddSensorReading(SensorIndexEnum.Temperature, (float)value, StampTime.ToDateTime());
                            StampTime.Increase(deviceInfo.OpCodes.Status.Interval);
                        }
                        catch (Exception e) //since we're not keeping track of missed entries we don't care about data problems either
                        {
                            deviceInfo.Log(e.Message);
                        }
                    }

                    // Index is not moved inside the sample loop, so the eight sample bytes are
                    // stepped over here.
                    DataPointIndex += 4;
                    Index += 8;
                }
                return Result.EndOfPackets;
            }
            catch (Exception e)
            {
                // Any failure, including a missing temperature sensor, ends parsing with
                // EndOfPackets and clears both progress values instead of propagating.
                deviceInfo.Log(e.Message);

                //Reset local progress counter
                ExpectedPacketTime = null;
                deviceInfo.QueueProgress = 0;

                return Result.EndOfPackets;
            }
        }

        /// <summary>The whole stream is parsed at once; the index and first time are not used.</summary>
        protected override Result ParseData(ref int Index, ref DateTime FirstPacketDateTime)
        {
            return ParseData();
        }

        private bool CheckFurtherEntriesExist(int Index)
        {
            // Returns true if any byte from Index up to, but not including, BytesPerEntry is
            // nonzero; an Index of 12 or more returns false.
            for (int i = Index; i < BytesPerEntry; i++)
            {
                if (InReport[i] != (Byte)0)
                    return true;
            }
            return false;

        }
        protected override void PopulateReport()
        {
            // This opcode only receives data, so building a request throws.
            throw new Exception("Illegal function call PopulateReport");
        }
        protected override void ParseDataAux(ref int Index, DorbeRio.OpCodes.Time StampTime, TimeStampStateEnum TimeStampState)
        {
            // Skips the entry's first four bytes to reach the samples.
            Index += 4;

            DateTime time = StampTime.ToDateTime();
            SensorData data = new SensorData();
            
            // The sample layout depends on the firmware version that the Status opcode stored on
            // deviceInfo.
            if (deviceInfo.FirmwareVersion < 2.0f)
            {
                // Older firmware uses a two-bit flag per sample, and the mask slides down two bits
                // each pass: i = 0 gives 128 + 64 = 0xC0, i = 1 gives 0x30, i = 2 gives 0x0C, and
                // i = 3 gives 0x03.
                for (Int32 i = 0; i < 4; i++)
                {
                    //Get timestamp flag
                    byte OldFlag = Convert.ToByte(Math.Pow(2, (7 - (i * 2))) + Math.Pow(2, (6 - (i * 2))));

                    SensorIndexEnum index = SensorIndexEnum.Temperature;
                    data.CustomRealValue = Conversions.ConvertMicroLiteSampleToTrueValue(deviceInfo.OpCodes.Status as Status, (InReport[Index - i] & OldFlag) * (int)Math.Pow(4, i + 1) + InReport[Index + 1]);
                  
                    AddSensorReading(index, data.CustomRealValue, StampTime.ToDateTime());
                    //Increase the timestamp
                    StampTime.Increase((long)deviceInfo.TimeBetweenSamples);
                    //Increase the start index for the value, ignoring the timestamp flag
                    Index++;
                }
            }
            else
            {
                // Firmware 2.0 and later sends four big-endian 16-bit samples of two bytes each,
                // timed TimeBetweenSamples apart.
                for (Int32 i = 0; i < 4; i++)
                {
                    SensorIndexEnum index = SensorIndexEnum.Temperature;
                    data.CustomRealValue = Conversions.ConvertMicroLiteSampleToTrueValue(deviceInfo.OpCodes.Status as Status, InReport[Index + i * 2] * 256 + InReport[Index + i * 2 + 1]);

                    AddSensorReading(index, data.CustomRealValue, StampTime.ToDateTime());
                    //Increase the timestamp
                    StampTime.Increase((long)deviceInfo.TimeBetweenSamples);
                    //Increase the start index for the value
                    Index += 2;
                }
            }
        }

        public override Result ParseAck(byte[] InReport)
        {
            throw new NotSupportedException();
        }
    }
}
