namespace DorbeRio.OpCodes.PicoLite
{
	/// <summary>
	/// PicoLite command opcode bytes, listed out of numeric order. Some values overlap EC8xx codes
	/// that mean something else; 0x18 here is DownloadTimeStamp, not GetCalibration.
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
		TimerRun = 0x19,
    Status2 = 0x1A,
		SetCalibration = 0x17,
		FirmwareUpload = 0x31,
		FirmwareUploadDone = 0x33,
    TestHardware = 0x42,
		GetBoomerang = 0x43,
    SetBoomerang = 0x44,
    SetDebugMode = 0x90,
    GetDebugMode = 0x91,
    MarkTimeStamp = 0x50,
		}
}
