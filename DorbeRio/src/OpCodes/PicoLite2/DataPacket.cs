/*
 * Turns PicoLite2 data-packet replies into sensor readings. ParseAck verifies the ack and stops
 * once CurrentAddress reaches the download's AbsEndAddress. Otherwise ParseData reads the packet
 * address and walks up to 61 one-byte slots. Each real sample is clamped, converted with sensor
 * 0's conversion and the device calibration, and stored with CurrentTime, which advances by
 * TimeBetweenSamples per sample. The address range and start time come from
 * deviceInfo.OpCodes.Download, and the memory-full flag comes from Status, so both must be parsed
 * first. Outgoing report building throws.
 */
using System;

using DorbeRio.Devices;
using DorbeRio.OpCodes.PicoLite;

namespace DorbeRio.OpCodes.PicoLite2
{
	[Serializable()]
	public class DataPacket : PicoLite.DataPacket
	{
		#region Protected Constants

		/// <summary>
		/// Same value as Readings.Maximum (240); readings marked as exceeding the maximum are
		/// rewritten to this value.
		/// </summary>
		protected const byte MAXIMUM_DIGITAL_VALUE = 240;
		
		#endregion
		#region Public Constants

		/// <summary>
		/// Same value as Readings.SAMPLE_DUMMY. It marks a slot with no reading, but time still
		/// advances past it.
		/// </summary>
		public const Byte DUMMY = 249;

		#endregion

		#region Constructors

		public DataPacket( MicroXDevice deviceInfo ) : base( deviceInfo ) { }

		#endregion

		#region Private Properties

		/// <summary>
		/// Records the first packet's time once it is established in ParseData.
		/// </summary>
		private DateTime startTime;
		
		#endregion

		#region Protected Virtual Methods

		/// <summary>
		/// Initialize the OpCodeSend array with the proper ack codes for the class and user action
		/// </summary>
		protected override void InitializeOpCodeSend() { }

		/// <summary>
		/// Initialize the OpCodeAck array with the proper ack codes for the class and user action
		/// </summary>
		protected override void InitializeOpCodeAck()
		{
			OpCodeAck = OpCodes.Ack.DataPacket;
		}

		/// <summary>
		/// Populates the output report (OutReport) in preparation to submit it to the target Datalooger
		/// </summary>
		protected override void PopulateReport() { throw new Exception( "Illegal function call PopulateReport" ); }

		#endregion

		#region Public Methods

		#region ACK Processing

		public override bool ParseAck(ref byte[] data)
		{
			return base.ParseAck(ref data);
		}

		/// <summary>
		/// Unsupported; callers must use the overload that carries FirstPacketDateTime.
		/// </summary>
		public override DorbeRio.OpCodes.Generic.DataPacket.Result ParseAck(byte[] InReport)
		{
			throw new NotSupportedException();
		}

		public override DorbeRio.OpCodes.Generic.DataPacket.Result ParseAck(
			byte[] data,
			ref DateTime FirstPacketDateTime)
		{
			base.ParseAck(ref data);
			int index = OpCodes.StartByte;
			if (VerifyAck(ref index))
			{
				// Once the parser has reached the absolute end address, it reports the end without
				// reading this packet.
				if (this.CurrentAddress >= deviceInfo.OpCodes.Download.AbsEndAddress)
					return DorbeRio.OpCodes.Generic.DataPacket.Result.EndOfPackets;

				DorbeRio.OpCodes.Generic.DataPacket.Result dataResult = ParseData(ref index, ref FirstPacketDateTime);
				
				return dataResult;
			}
			else return DorbeRio.OpCodes.Generic.DataPacket.Result.NextPacketAvailable;
		}

		/// <summary>
		/// This is necessary when the buffer circles back to the beginning.
		/// This situation happens when the Data Logger is still logging while we are downloading from it.
		/// </summary>
		private void DecreaseCurrentTimeByCycleStartTime()
		{
			// Counts the samples between EndAddress and AbsEndAddress and moves the shared
			// download start time back by that many sample intervals before restarting CurrentTime
			// from it. For example, AbsEnd 1000 and End 400 move it back by 600 ×
			// TimeBetweenSamples. This modifies Download.StartTimeDate itself.
			int sampleRemaining = this.deviceInfo.OpCodes.Download.AbsEndAddress - deviceInfo.OpCodes.Download.EndAddress;
			deviceInfo.OpCodes.Download.StartTimeDate.Decrease(deviceInfo.TimeBetweenSamples * sampleRemaining);
			CurrentTime = new Time(deviceInfo.OpCodes.Download.StartTimeDate);
		}

		private bool IsReportFilledWith0xFFs(int Index)
		{
			// Returns true only if every byte from Index up to ReportSize - 1 is 0xFF; an Index at
			// or past ReportSize returns true.
			for (int i = Index; i < OpCodes.ReportSize; i++)
				if (this.InReport[i] != 0xFF)
					return false;
			return true;
		}

		protected override DorbeRio.OpCodes.Generic.DataPacket.Result ParseData(
			ref int Index,
			ref DateTime FirstPacketDateTime)
		{
			
			// Matches the 61 samples per packet that Download uses to compute NumberOfPackets.
			int ITEMS_IN_PACKET = 61;
			DorbeRio.OpCodes.Generic.DataPacket.Result res;
            try
            {
                PacketAddress = BitConverter.ToUInt16(InReport, Index);
                Index += 2;
                
                // DateTime.MinValue means no packet has been timed yet. The first packet sets the
                // caller's value to one second before CurrentTime, and the ref passes it back for
                // later calls.
                if (FirstPacketDateTime == DateTime.MinValue)
                {
                    FirstPacketDateTime = this.CurrentTime.ToDateTime().AddSeconds(-1);
                    this.startTime = FirstPacketDateTime;
                }
                
                // Parsing resumes at the address carried by each packet rather than continuing
                // from where the previous packet left off.
                CurrentAddress = this.PacketAddress;
                
                // An address before the range start is rejected without consuming any sample
                // bytes.
                if (CurrentAddress < deviceInfo.OpCodes.Download.StartAddress)
                {
                    res = DorbeRio.OpCodes.Generic.DataPacket.Result.Error;
                }
                else
                {
                    // With memory full the whole buffer up to the absolute end is read; otherwise
                    // reading stops at the logged end address.
                    int lastAddress = ((this.deviceInfo.OpCodes.Status.MemoryFull) ?
                        this.deviceInfo.OpCodes.Download.AbsEndAddress : this.deviceInfo.OpCodes.Download.EndAddress);

                    int i;
                    // Stops after 61 slots or at lastAddress, whichever comes first. For example,
                    // with lastAddress 100 and packet address 61, only 39 slots are read.
                    for (i = 0; (i < ITEMS_IN_PACKET) && (CurrentAddress < lastAddress); i++)
                    {
                        if (CurrentAddress == (deviceInfo.OpCodes.Download.AbsEndAddress - 1))
                        {
                            Console.Write("ALRIGHT!!");
                        }

                        switch (InReport[Index])
                        {
                            // Each slot consumes one byte and one address, even a flush byte that
                            // adds no time.
                            case OpCodes.Readings.FlushByte: // flush byte - skipped without advancing the time
                                Index++;
                                break;
                            case DUMMY: // empty sample
                                Index++;
                                CurrentTime.Increase(deviceInfo.TimeBetweenSamples);
                                break;
                            default:
							
                                // Marker bytes are rewritten in place before conversion, so
                                // over-range readings become 240 and under-range readings become
                                // 0.
                                if (InReport[Index] == OpCodes.Readings.ExceedsMaximum) { InReport[Index] = MAXIMUM_DIGITAL_VALUE; }
                                else if (InReport[Index] == OpCodes.Readings.ExceedsMinimum) { InReport[Index] = 0; }

                                // CurrentAddress is at least StartAddress and below lastAddress
                                // here, so the divisor is positive. For example, start 0, last 200
                                // and current 50 give 100·50/200 = 25 percent.
                                this.deviceInfo.QueueProgress = Convert.ToByte((100u * (CurrentAddress - this.deviceInfo.OpCodes.Download.StartAddress)) / (lastAddress - this.deviceInfo.OpCodes.Download.StartAddress));
                                UInt16 digitalReading = GetDigitalReading(ref Index);
                                AddReading( ref Index, digitalReading, (Time)CurrentTime, false, IxtaVex.Defintions.PicoLite2TimeStampTypeEnum.ReadingTime );
                                CurrentTime.Increase(deviceInfo.TimeBetweenSamples);
                                break;
                        }

                        // In memory-full mode the time is recomputed at the slot just before
                        // EndAddress. The following samples then continue from the start time
                        // moved back by the remaining sample count.
                        if (((CurrentAddress + 1) == this.deviceInfo.OpCodes.Download.EndAddress) && (this.deviceInfo.OpCodes.Status.MemoryFull))
                        {
                            this.DecreaseCurrentTimeByCycleStartTime();
                        }

                        this.CurrentAddress += 1;
                    }

                    res = (CurrentAddress < lastAddress) ? DorbeRio.OpCodes.Generic.DataPacket.Result.NextPacketAvailable : DorbeRio.OpCodes.Generic.DataPacket.Result.EndOfPackets;
                }
            }
            catch (Exception exc)
            {
                // Clears the expected packet time before passing the exception on to the caller.
                ExpectedPacketTime = null;
                throw exc;
            }

			return res;
		}

		protected virtual ushort GetDigitalReading(ref int Index)
		{
			#region SET DIGITAL READING
			
			// A dummy byte yields UInt16.MaxValue. ParseData handles dummies before calling this,
			// so from there it always returns the byte value.
			if (InReport[Index] == DUMMY) { Index++; return UInt16.MaxValue; }
			return Convert.ToUInt16(InReport[Index++]);

			#endregion
		}

		protected virtual void AddReading( ref int Index, UInt16 Reading, Time StampTime, 
			bool IncludeTimeStamp, IxtaVex.Defintions.PicoLite2TimeStampTypeEnum PicoLite2TimeStampType )
		{
			// With a time stamp, the stamp time is shifted by the device's time difference. That
			// Increase call changes the Time object the caller passed in.
			if( IncludeTimeStamp )
			{
				StampTime.Increase( ( this.deviceInfo as PicoLiteIIDevice ).TimeDifferenceInSeconds );
			}
			
			// Every reading goes to sensor A and is converted with the first sensor's settings,
			// then adjusted by the PicoLite calibration.
			float value = deviceInfo.SensorInfoList[0].GetSensorValueFromDigitalValue( Reading, true, false );

			( this.deviceInfo as PicoLiteDevice ).IncorporateCalibrationIntoReading( ref value );

			this.AddSensorReading( IxtaVex.Sensors.SensorIndexEnum.A, value, StampTime.ToDateTime() );

			if( IncludeTimeStamp )
			{
				IxtaVex.Defintions.AnnotatedTimeStamp timeStamp = new IxtaVex.Defintions.AnnotatedTimeStamp( StampTime.ToDateTime(), value, PicoLite2TimeStampType );
				this.addTimeStamp( timeStamp );
				// PseudoTime stamps become inserted events and SignalTime stamps become online
				// events; any other type is only attached to the sensor.
				if( PicoLite2TimeStampType == IxtaVex.Defintions.PicoLite2TimeStampTypeEnum.PseudoTime)					
				{
					deviceInfo.EventList.AddTimeStamp( timeStamp, IxtaVex.EventTypeEnum.InsertedTimeStamp );
				}
				else if( PicoLite2TimeStampType == IxtaVex.Defintions.PicoLite2TimeStampTypeEnum.SignalTime )
				{
					deviceInfo.EventList.AddTimeStamp( timeStamp, IxtaVex.EventTypeEnum.OnlineTimeStamp );
				}
			}
		}

		protected virtual void addTimeStamp( IxtaVex.Defintions.AnnotatedTimeStamp ats )
		{
			this.AddTimeStamp( IxtaVex.Sensors.SensorIndexEnum.A, ats );
		}

		#endregion

		#endregion

		#region IDataLoggerCallBack Members		
		
		/// <summary>
		/// Sets the current time from the given time
		/// </summary>
		/// <param name="time"></param>
		public override void InitializeTime(DorbeRio.OpCodes.Time time)
		{
			// Replaces CurrentTime with a new Time built from the given value; ParseData then
			// advances it sample by sample.
			CurrentTime = new Time(time);
		}

		#endregion

	}
}
