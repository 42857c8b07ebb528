/*
 * PicoLite2 variant of the download exchange. It keeps the PicoLite command flow, report layout
 * and reply order: addresses first, then start time. It redeclares most members with identical
 * bodies, and its address parser logs the start, end, effective end and packet count. Anew rewinds
 * the shared data-packet parser to StartAddress before sending. Cancel and the message-type and
 * download-info parsers throw.
 */
using System;

using DorbeRio.Devices;
using DorbeRio.OpCodes;

namespace DorbeRio.OpCodes.PicoLite2
{
	[Serializable]
	public class Download : PicoLite.Download
	{
		#region Constructors

		public Download( MicroXDevice deviceInfo ) : base(deviceInfo)
		{
			// The PicoLite constructor has already run and set the same values; setting Anew again
			// also clears NumberOfPackets through the Command setter.
			Command = Generic.Download.DownloadCommandEnum.Anew;
			StartTimeDate = new Time();
		}

		#endregion

		#region Public Constants

		public const decimal NUMBER_OF_SAMPLES_PER_PACKET = 61;

		#endregion

		#region Private Virtual Properties
        /// <summary>
        /// Declared virtual rather than override, so it hides the base property, and this class's
        /// PopulateAddresses reads this one.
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
			int index = OpCodes.StartByte;
			// The opcode is written at StartByte and the command byte directly after it.
			base.PopulateOpCodeSend(ref index);
			
			// USER COMMAND (UInt08) - 
            OutReport[index++] = Convert.ToByte(Command);
		}

		#endregion

		#region Public Methods

		#region Start Time

		protected override void PopulateDownloadTimeDate(ref int Index)
		{
			// Reads the start time from where the address fields end, so it must run after
			// PopulateAddresses.
			StartTimeDate.Parse(this.InReport, ref Index);
		}

		#endregion

		#region DownloadedInformation

		protected override void PopulateAddresses(ref int Index)
		{
			PopulateAddresses(ref Index, this.deviceInfo.OpCodes.Status.MemoryFull);
		}
		
		protected override void PopulateAddresses(ref int Index, bool memoryFull)
		{
			// For example, start 500, end 100 and absolute end 1000 change the end to 1000, giving
			// ceil(500/61) = 9 packets.
			StartAddress = BitConverter.ToUInt16(InReport, Index);
			Index += 2;
			try
			{
				EndAddress = BitConverter.ToUInt16(InReport, Index);
				Index += 2;
				AbsEndAddress = BitConverter.ToUInt16(InReport, Index);
				Index += 2;

				if (EndAddress < StartAddress)
					EndAddress = AbsEndAddress;
			}
			catch { EndAddress = StartAddress; }
			finally
			{
				UInt16 realEndAddress = (memoryFull ? AbsEndAddress : EndAddress);
				NumberOfPackets = Convert.ToUInt32(Math.Ceiling((realEndAddress - StartAddress) / InformationBytesPerPacket));

                // These values show which end address the packet count was based on.
                deviceInfo.Log(">> StartAddress = " + StartAddress.ToString());
                deviceInfo.Log(">> EndAddress = " + EndAddress.ToString());
                deviceInfo.Log(">> realEndAddress = " + realEndAddress.ToString());
                deviceInfo.Log(">> NumberOfPackets = " + NumberOfPackets.ToString());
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
			// The data-packet parser must restart at the range start before the first packet
			// request.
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
			// Sends command value 3 through the same report path as Anew and Next.
			Command = DownloadCommandEnum.GetDownloadInfo;
			deviceInfo.Download();
		}

		#endregion

		#endregion

	}
}
