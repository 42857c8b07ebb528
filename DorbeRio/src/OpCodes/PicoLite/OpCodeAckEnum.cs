namespace DorbeRio.OpCodes.PicoLite
{
	/// <summary>
	/// PicoLite reply opcode bytes. GetBoomerang, GetDebugMode and MarkTimeStamp use the same byte
	/// as the send opcodes of the same name, while TestHardware replies on 0x41 to the 0x42 that is
	/// sent.
	/// </summary>
	public enum OpCodeAckEnum : byte
		{
		Status = 0x21,
		Status2 = 0x22,
		DownloadInfo = 0x23,
    DownloadTimeStampInfo = 0x20,
		DataPacket = 0x24,
		TimeStampPacket = 0x25,
		/// <summary>The logger asks for the next time stamp packet.</summary>
		DownloadTimeStampNext = 0x26,
		OpCodeAck = 0x28,
		OnlineDataPacket = 0x29,
    OnlineTimeStamp = 0x30,
		FirmwareSegmentUploaded = 0x32,
    TestHardware = 0x41,
		GetBoomerang = 0x43,
    GetDebugMode = 0x91,
    MarkTimeStamp = 0x50,
		}
}
