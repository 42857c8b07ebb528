namespace DorbeRio.OpCodes.PicoLite2
{
	/// <summary>
	/// PicoLite2 command opcode bytes; compared with PicoLite it puts SetTimeDifference at 0x19,
	/// where PicoLite has TimerRun, and drops TimerRun and MarkTimeStamp.
	/// </summary>
	public enum OpCodeSendEnum : byte
		{
		Reset = 0x09,
		Setup = 0x11,
		Status = 0x12,
		Run = 0x13,
		Stop = 0x14,
		Download = 0x15,
    DownloadTimeStamp = 0x18,
		SetSN = 0x16,
    SetTimeDifference = 0x19,
    Status2 = 0x1A,
		SetCalibration = 0x17,
		FirmwareUpload = 0x31,
		FirmwareUploadDone = 0x33,
    TestHardware = 0x42,
		GetBoomerang = 0x43,
    SetBoomerang = 0x44,
    SetDebugMode = 0x90,
    GetDebugMode = 0x91,
		}
}
