/*
 * Decodes timestamp download packets into readings. ParseAck(byte[]) verifies the reply, stops
 * once the address passes the download end, and otherwise calls ParseData. ParseData reads the
 * packet address, then repeated entries of a digital reading followed by a five-byte timestamp.
 * Each timestamp's year is resolved against the download's start time, and CurrentAddress advances
 * by the bytes each entry consumes.
 */
namespace DorbeRio.OpCodes.PicoLite2
{
	using System;
    using System.Collections.Generic;

    using IxtaVex.Defintions;
    using IxtaVex.Devices;

	using DorbeRio.Devices;
	using DorbeRio.OpCodes.Generic;

	/// <summary>
	/// Summary description for TimeStamp.
	/// </summary>
	[Serializable()]
	public class TimeStampPacket : DataPacket
	{
		#region Constants
		protected new const int PACKET_DATETIME_LENGTH = 5;
		protected new const int MAXIMUM_NUMBER_OF_ENTRIES = 10;
		#endregion

		#region Internal Properties
		protected override ushort PacketNumber
		{
			// Packets are 64 addresses apart; for example, start 0 and address 192 give packet 3.
			get { return Convert.ToUInt16((this.PacketAddress - this.deviceInfo.OpCodes.DownloadTimeStamp.StartAddress) / 64); }
		}
		#endregion

		#region External Properties
		public override bool Valid
		{
			get
			{
				// if the current address is set to 0, it means the device hasn't responded
				// ensure that the device is still connected... 
				if (CurrentAddress == 0)
					return false;
				else
					return true;
			}
		}

        private List<DateTime> TimeStampHistory = new List<DateTime>();
		#endregion

		#region Constructors
		public TimeStampPacket(MicroXDevice deviceInfo)
            : base(deviceInfo)
		{

		}
		#endregion

		#region Initialize
		protected override void InitializeOpCodeSend()
		{
		}

		protected override void InitializeOpCodeAck()
		{
            this.OpCodeAck = OpCodes.Ack.TimeStampPacket;
		}
		#endregion

		#region Parsing
		#region Virtual
        public override bool ParseAck(ref byte[] data)
        {
            // Callers must use the overload that returns a Result.
            throw new System.NotSupportedException("Not Implemented. Use ParseAck(data, Status) instead.");
        }

		public override Generic.DataPacket.Result ParseAck(byte[] data)
		{
            base.ParseAck(ref data);
            int Index = OpCodes.StartByte;

            bool success = this.VerifyAck(ref Index);
            if (success == false)
            {
                // A failed verification still reports a next packet rather than ending the
                // download.
                return Generic.DataPacket.Result.NextPacketAvailable;
            }

            // check if we went to the end of the requested read...
            if (CurrentAddress > deviceInfo.OpCodes.DownloadTimeStamp.EndAddress)
                return Result.EndOfPackets;

            // A zero Result maps to EndOfPackets and any other value to NextPacketAvailable.
            return this.ParseData(ref Index) == 0 ? Result.EndOfPackets : Result.NextPacketAvailable;
		}

		protected Result ParseData(ref int Index)
		{
            try
            {
			    // The two-byte address is read in host byte order and also seeds CurrentAddress.
			    PacketAddress = System.BitConverter.ToUInt16(InReport, Index);
			    Index += 2;
			    CurrentAddress = PacketAddress; // this is the return code, if successful

                // Entries are capped at 10 or at the addresses left before the end address,
                // whichever is smaller.
                int maximumNumberOfEntries = Math.Min(MAXIMUM_NUMBER_OF_ENTRIES, this.deviceInfo.OpCodes.DownloadTimeStamp.EndAddress - (int)this.CurrentAddress);
                
                int index = 0;

                // Entries are read until one byte before the end of the report.
                while (Index < InReportSize - 1)
                {
                    try
                    {
                        // save the current index
                        int tmpindex = Index;
                        
                        // Progress is 100 times the entries done over the entries expected; for
                        // example, packet 2 with 10 entries per packet, entry 5, and 10 expected
                        // packets gives 25.
                        deviceInfo.QueueProgress = Convert.ToByte((100 * ((this.PacketNumber * maximumNumberOfEntries) + index)) / ((this.ExpectedNumberOfPackets * maximumNumberOfEntries)));

                        ushort value = this.GetDigitalReading(ref Index);
                        bool emptyEntry = false;
                        // The all-ones value marks an empty entry: its time is still read and the
                        // address advanced, but no reading is added.
                        if (value == UInt16.MaxValue)
                        {
                            emptyEntry = true;
                        }

                        // 255 ends the download; 254 and 253 are replaced by 240 and 0 before the
                        // reading is stored.
                        if (value == 255)
                        {
                            return Result.EndOfPackets;
                        }
                        else if (value == 254)
                        {
                            value = 240;
                        }
                        else if (value == 253)
                        {
                            value = 0;
                        }

                        // The type sits in the top two bits of the timestamp's second byte, which
                        // ParseTimeStamp masks off when it reads the day.
                        PicoLite2TimeStampTypeEnum timeStampType = (PicoLite2TimeStampTypeEnum)(this.InReport[Index + 1] >> 6);

                        // read the time
                        this.CurrentTime = this.ParseTime(ref Index);

                        // save new current address
                        CurrentAddress += Convert.ToUInt16(Index - tmpindex);

                        // check if it is a real "e" event or "undefined" one (marker for new download)
                        if (!emptyEntry)
                        {
                            // add...
                            AddReading(ref Index, value, (Time)this.CurrentTime, true, timeStampType);
                        }

                        index++;
                    }
                    catch (Exception Err)
                    {
                        // Any error in an entry ends the download.
                        Console.Write(Err.Message);
                        return Result.EndOfPackets;
                    }
                }
				return Result.NextPacketAvailable;
            }
            catch (Exception err)
            {
                // The expected packet time is cleared before the exception is rethrown.
                this.ExpectedPacketTime = null;
                throw err;
            }
		}

		private Time ParseTime(ref int Index)
		{
			// The single year digit is resolved against the download's start date, so entries must
			// fall within a year of it.
			Time tmpTime = new Time();
            tmpTime.ParseTimeStamp(this.InReport, ref Index, this.deviceInfo.OpCodes.Download.StartTimeDate);
			return tmpTime;
		}
		#endregion
		#endregion
	}
}
