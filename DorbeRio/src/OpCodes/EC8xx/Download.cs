/*
 * Sends one download control command and decodes the reply. Anew, Next and Cancel store a command
 * byte and then call deviceInfo.Download(). PopulateReport writes that byte just after the send
 * opcode. ParseAck reads a message type and, for three of the types, a 16-bit packet count. The
 * DataPacket parser in this namespace reads NumberOfPackets to compute progress, and it can switch
 * MessageType from MemoryFull to EndOfCycleReached.
 */
using DorbeRio.Devices;
using DorbeRio.OpCodes.Generic;

namespace DorbeRio.OpCodes.EC8xx
{
	/// <summary>
	/// Download control command: it sends Anew, Next or Cancel and reads the download info reply.
	/// </summary>
	[System.Serializable]
    public class Download : DorbeRio.OpCodes.Generic.Download
	{
		#region Construction
        public Download(MicroXDevice deviceInfo)
            : base(deviceInfo, deviceInfo.Protocol)
		{
			// Command starts as Anew, so a report built before any command method runs asks for a
			// fresh download.
			Command     = DownloadCommandEnum.Anew;
		}

        protected override void InitializeOpCodeSend()
        {
            OpCodeSend = OpCodes.Send.Download;
        }

        protected override void InitializeOpCodeAck()
        {
            OpCodeAck = OpCodes.Ack.DownloadInfo;
        }
		#endregion 

		#region Methods
		public override bool ParseAck(ref byte[] data)
		{
			bool res = base.ParseAck(ref data);
			int Index = OpCodes.StartByte;

			if (VerifyAck(ref Index))
			{
				PopulateMessageType(ref Index);
                if ((MessageType == MessageTypeEnum.NumberOfPackets) || (MessageType == MessageTypeEnum.EndOfPackets) || (MessageType == MessageTypeEnum.MemoryFull))
                {
				    // The packet count is present in number-of-packets, end-of-packets and memory-full replies.
				    PopulateDownloadInfo(ref Index);
                }
			}

			return res;
		}

		protected override void PopulateReport()
		{
			base.PopulateReport();
			int Index = OpCodes.StartByte;
			PopulateOpCodeSend(ref Index);

			// Convert.ToByte throws OverflowException if the enum value is outside 0 to 255.
			OutReport[Index++] = System.Convert.ToByte(Command);
		}

		protected override void PopulateMessageType(ref int Index)
		{
			// The cast accepts any byte value, so the switch below has to fold the values it does
			// not know.
			MessageType = (MessageTypeEnum)InReport[Index++];
			switch (MessageType)
			{
				case MessageTypeEnum.NumberOfPackets:
				case MessageTypeEnum.MemoryFull:
				case MessageTypeEnum.EndOfPackets:
                case MessageTypeEnum.EndOfCycleReached:
					break;
				default:
					// Unknown message types are treated as end of packets, which stops the
					// download.
					MessageType = MessageTypeEnum.EndOfPackets;
					break;

			}
		}

		protected override void PopulateDownloadInfo(ref int Index)
		{
			// Big-endian 16-bit packet count.
			NumberOfPackets = System.Convert.ToUInt16(InReport[Index++] << 8);
			// The high byte is added first. For example, the bytes 0x01, 0x2C give 256 + 44 = 300.
			NumberOfPackets += System.Convert.ToUInt16(InReport[Index++]);
		}

        public override void Anew()
        {
            // Command is assigned before deviceInfo.Download() is called, because PopulateReport
            // reads Command when it builds the outgoing report.
            Command = DownloadCommandEnum.Anew;
            deviceInfo.Download();
        }

        public override void Next()
        {
            Command = DownloadCommandEnum.Next;
            deviceInfo.Download();
        }

        public override void Cancel()
        {
            Command = DownloadCommandEnum.Cancel;
            deviceInfo.Download();
        }

		#endregion	
	}
}
