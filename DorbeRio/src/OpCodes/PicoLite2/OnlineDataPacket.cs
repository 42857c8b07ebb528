using System;

using DorbeRio.Devices;

namespace DorbeRio.OpCodes.PicoLite2
{
	/// <summary>
	/// Parses a single live reading: a timestamp followed by one sample byte.
	/// </summary>
	[Serializable()]
	public class OnlineDataPacket : DataPacket
	{
		#region Constructors

		public OnlineDataPacket( MicroXDevice deviceInfo ) : base( deviceInfo ) { }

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
			OpCodeAck = OpCodes.Ack.OnlineDataPacket;
		}

		#endregion

		#region Public Methods

		#region ACK Processing

		public override bool ParseAck(ref byte[] data)
		{
			return base.ParseAck(ref data);
		}

		protected override bool VerifyAck(ref int Index)
		{
			// Compares only the first opcode byte and moves Index past it.
			return OpCodeAck[0] == InReport[Index++];
		}

		public override DorbeRio.OpCodes.Generic.DataPacket.Result ParseAck(byte[] data, ref DateTime FirstPacketDateTime)
		{
			this.ParseAck(ref data);
			int index = OpCodes.StartByte;
			if (VerifyAck(ref index))
			{
				ParseData(ref index, ref FirstPacketDateTime, false);
			}
			// A live packet always ends the exchange, whether or not the ack matched.
			return DorbeRio.OpCodes.Generic.DataPacket.Result.EndOfPackets;
		}

		protected DorbeRio.OpCodes.Generic.DataPacket.Result ParseData(
			ref int Index,
			ref DateTime FirstPacketDateTime,
			bool IncludeTimeStamp )
		{			
			Time stampTime = new Time();
			stampTime.Parse(this.InReport, ref Index);
			this.deviceInfo.Log(">> OnlineDataPacket StampTime: " + stampTime.ToDateTime());
			// Applies the device time difference to the time the device reported.
			stampTime.Increase((this.deviceInfo as PicoLiteIIDevice).TimeDifferenceInSeconds);
			this.deviceInfo.Log(">> OnlineDataPacket StampTime: " + stampTime.ToDateTime() + " - Corrected!");
			if (InReport[Index] == OpCodes.Readings.ExceedsMaximum)
			{
				InReport[Index] = MAXIMUM_DIGITAL_VALUE;
			}
			else if (InReport[Index] == OpCodes.Readings.ExceedsMinimum)
			{
				InReport[Index] = 0;
			}
			else if (InReport[Index] > MAXIMUM_DIGITAL_VALUE)
			{
				return DorbeRio.OpCodes.Generic.DataPacket.Result.EndOfPackets;
			}
            AddReading( ref Index, GetDigitalReading( ref Index ), stampTime, IncludeTimeStamp, IxtaVex.Defintions.TimeStampTypeEnum.UserAdded );
			return DorbeRio.OpCodes.Generic.DataPacket.Result.EndOfPackets;			
		}

		#endregion

		#region ICallBack Members

		/// <summary>
		/// Populates the output report (OutReport) in preparation to submit it to the target Datalooger
		/// </summary>
		protected override void PopulateReport() { throw new Exception( "Illegal function call PopulateReport" ); }

		#endregion
	}

    #endregion
}
