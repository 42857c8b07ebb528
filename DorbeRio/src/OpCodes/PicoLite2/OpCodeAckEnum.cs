namespace DorbeRio.OpCodes.PicoLite2
{
	/// <summary>
	/// PicoLite2 reply opcode bytes; compared with PicoLite it adds SetTimeDifference at 0x19 and
	/// lacks DownloadTimeStampNext and MarkTimeStamp.
	/// </summary>
	public enum OpCodeAckEnum : byte
		{
    SetTimeDifference = 0x19,
		Status = 0x21,
		Status2 = 0x22,
		DownloadInfo = 0x23,
    DownloadTimeStampInfo = 0x20,
		DataPacket = 0x24,
		TimeStampPacket = 0x25,
		OpCodeAck = 0x28,
		OnlineDataPacket = 0x29,
    OnlineTimeStamp = 0x30,
		FirmwareSegmentUploaded = 0x32,
    TestHardware = 0x41,
		GetBoomerang = 0x43,
    GetDebugMode = 0x91,
		}
}
