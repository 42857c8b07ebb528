/*
 * Command opcode bytes sent to EC8xx devices; most fall between 0x11 and 0x1C, and GetBoomerang
 * uses 0x43, the same byte as its reply.
 */
namespace DorbeRio.OpCodes.EC8xx
{
  public enum OpCodeSendEnum : byte
		{
		Setup = 0x11,
		Status = 0x12,
		Run = 0x13,
		Stop = 0x14,
		Download = 0x15,
		SetSN = 0x16,
		TimerRun = 0x19,
		TimeStamp = 0x1A,
		SetCalibration = 0x17,
		GetCalibration = 0x18,
		SetDefinedSensor = 0x1B,
		SetMemorySize = 0x42,
		GetBoomerang = 0x43,
		SetBoomerang = 0x44,
		FirmwareUpload = 0x31,
		FirmwareUploadDone = 0x33,
		SwitchToTestMode = 0x41,
		DefaultCalibration = 0x1C,
		}
}
