/*
 * Operations named independently of any device family, unlike the per-family enums that fix the
 * opcode bytes. Members take implicit values in order from 0, so inserting a member shifts every
 * later value.
 */
namespace DorbeRio.OpCodes
{
	public enum GenericOpCodeEnum : byte
		{
		Setup,
		Status,
		Run,
		Stop,
		Download,
		DownloadNext,
		DownloadCancel,
		DownloadAll,
		DownloadTimeStamp,
		DownloadTimeStampNext,
		DownloadTimeStampCancel,
		DownloadTimeStampAll,
		SetSN,
		TimerRun,
		MarkTimeStamp,
		SetCalibration,
		GetCalibration,
		FirmwareUpload,
		FirmwareUploadDone,
		SetDefinedSensor,
		SetMemorySize,
		WakeUp,
		None,
		Reset,
		DefaultCalibration,
		GetBoomerang,
		SetBoomerang,
		TestHardware,
		GetDebugMode,
		SetDebugMode,
		Status2,
		SetTimeDifference,
		}
}
