/*
 * Reply opcode bytes for EC8xx devices; the values run from 0x21 to 0x2A, plus 0x32 and 0x43.
 */
namespace DorbeRio.OpCodes.EC8xx
{
	public enum OpCodeAckEnum : byte
		{
		Status = 0x21,
		Calibration = 0x22,
		DownloadInfo = 0x23,
		DataPacket = 0x24,
		TimeStamp = 0x25,
		OnlineDataPacket = 0x26,
		Status2 = 0x27,
		OpCodeAck = 0x28,
		OnlineTimeStamp = 0x29,
		FirmwareSegmentUploaded = 0x32,
		GetBoomerang = 0x43,
		DefaultCalibration = 0x2A,
		}
}
