/*
 * Implements the PicoLite download exchange. Anew, Next and GetDownloadInfo set Command and then
 * call deviceInfo.Download(). PopulateReport writes the send opcode followed by the command byte.
 * When the reply matches the DownloadInfo ack, ParseAck reads the address range first and then the
 * start time. The range sets NumberOfPackets, and the data-packet parser reads StartAddress,
 * EndAddress and AbsEndAddress from this object.
 */
using System;

using DorbeRio.OpCodes;
using DorbeRio.OpCodes.Generic;
using DorbeRio.Devices;

namespace DorbeRio.OpCodes.PicoLite
{
	[Serializable]
	public class Download : DorbeRio.OpCodes.Generic.Download 
	{
		#region Public Constants

		public const decimal NUMBER_OF_SAMPLES_PER_PACKET = 61;

		#endregion
		#region Constructors

		public Download(MicroXDevice deviceInfo) : base(deviceInfo, Settings.ProtocolTypeEnum.PicoLite)
		{
			Command = Generic.Download.DownloadCommandEnum.Anew;
			StartTimeDate = new Time();
		}

		#endregion

        #region Private Virtual Properties
        /// <summary>
        /// Divisor used to turn an address span into a packet count. It is virtual so that
        /// subclasses can change the samples per packet.
        /// </summary>
        protected virtual decimal InformationBytesPerPacket
        {
            get { return NUMBER_OF_SAMPLES_PER_PACKET; }
        }
        #endregion

		#region Protected Virtual Methods

		/// <summary>
		/// Initialize the OpCodeSend array with the proper ack codes for the class and user action
		/// </summary>
		protected override void InitializeOpCodeSend()
		{
			OpCodeSend = OpCodes.Send.Download;
		}

		/// <summary>
		/// Initialize the OpCodeAck array with the proper ack codes for the class and user action
		/// </summary>
		protected override void InitializeOpCodeAck()
		{
			OpCodeAck = OpCodes.Ack.DownloadInfo;
		}

		/// <summary>
		/// Populates the output report (OutReport) in preparation to submit it to the target Datalooger
		/// </summary>
		protected override void PopulateReport()
		{
			base.PopulateReport();
			// The opcode goes at StartByte and the command byte follows it, so this order defines
			// the outgoing layout.
			int index = OpCodes.StartByte;
			base.PopulateOpCodeSend(ref index);
			
			// USER COMMAND (UInt08) - 
            OutReport[index++] = Convert.ToByte(Command);
		}

		#endregion

		#region Public Methods

		#region ACK Processing

		public override bool ParseAck(ref byte[] data)
		{
			// The base result is returned whether or not the ack matches; a mismatched ack only
			// skips the field parsing.
			bool funcRes = base.ParseAck(ref data);
			// The unconditional break means the body runs exactly once.
			while (true)
			{
				int index = OpCodes.StartByte;
				if (VerifyAck(ref index))
				{
					// Addresses come before the start time in the reply, and each call advances
					// index, so these two calls must stay in this order.
					PopulateAddresses(ref index);
					PopulateDownloadTimeDate(ref index);
					MessageType = MessageTypeEnum.NumberOfPackets;
				}
				break;
			}
			return funcRes;
		}
		
		#endregion
		#region Start Time

		protected virtual void PopulateDownloadTimeDate(ref int Index)
		{
			StartTimeDate.Parse(this.InReport, ref Index);
		}

		#endregion

		#region DownloadedInformation

		/// <summary>
		/// Uses the memory-full flag from the device's Status opcode, so the status must have been
		/// read beforehand for the packet count to reflect it.
		/// </summary>
		protected virtual void PopulateAddresses(ref int Index)
		{
			PopulateAddresses(ref Index, this.deviceInfo.OpCodes.Status.MemoryFull);
		}
		
		protected virtual void PopulateAddresses(ref int Index, bool memoryFull)
		{
			// Reads three consecutive UInt16 fields with BitConverter, in this order: start, end,
			// absolute end.
			StartAddress = BitConverter.ToUInt16(InReport, Index);
			Index += 2;
			try
			{
				// If the report is too short to read these fields, the catch sets EndAddress to
				// StartAddress, which gives an empty range unless memoryFull selects
				// AbsEndAddress.
				EndAddress = BitConverter.ToUInt16(InReport, Index);
				Index += 2;
				AbsEndAddress = BitConverter.ToUInt16(InReport, Index);
				Index += 2;

				// An end address below the start address is replaced by the absolute end.
				if (EndAddress < StartAddress)
					EndAddress = AbsEndAddress;
			}
			catch { EndAddress = StartAddress; }
			finally
			{
				UInt16 realEndAddress = (memoryFull ? AbsEndAddress : EndAddress);
				// The subtraction is promoted to decimal, so the division is not truncated. For
				// example, start 0 and end 100 give 100/61 = 1.64, which rounds up to 2 packets. A
				// span of -61 or less makes Convert.ToUInt32 throw OverflowException.
				NumberOfPackets = Convert.ToUInt32(Math.Ceiling((realEndAddress - StartAddress) / InformationBytesPerPacket));

				// In ParseAck this runs before PopulateDownloadTimeDate, so StartTimeDate still
				// holds its earlier value here. The address span is added as seconds.
				deviceInfo.Log(">> Last sample time: " + StartTimeDate.ToDateTime().AddSeconds(EndAddress - StartAddress));
			}
		}
		protected override void PopulateMessageType(ref int Index)
		{
			throw new NotSupportedException();
		}

		protected override void PopulateDownloadInfo(ref int Index)
		{
			throw new NotSupportedException();
		}
		#endregion

		#region Download Commands

		public override void Anew()
		{
			// Rewinds the shared data-packet parser to the range start before requesting the first
			// packet again.
			deviceInfo.OpCodes.DataPacket.CurrentAddress = StartAddress;
			Command = Generic.Download.DownloadCommandEnum.Anew;
			deviceInfo.Download();
		}

		public override void Next()
		{
			Command = Generic.Download.DownloadCommandEnum.Next;
			deviceInfo.Download();
		}

		public override void Cancel()
		{
			throw new NotSupportedException();
		}

		public override void GetDownloadInfo()
		{
			Command = DownloadCommandEnum.GetDownloadInfo;
			deviceInfo.Download();
		}

		#endregion

		#endregion		
	}
}
