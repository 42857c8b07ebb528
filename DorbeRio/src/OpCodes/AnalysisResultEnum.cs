/*
 * Results of analysing an incoming packet: data or online packets, download and time stamp
 * progress, calibration, or an error.
 */
namespace DorbeRio.OpCodes
	{
	public enum AnalysisResultEnum
		{
		None,
		DownloadPacketReceived,
		OnlinePacketReceived,
		FinishedDownloading,
		Calibration,
		DownloadInfoReceived,
		DownloadNextPacket,
		CalibrationMode,
		Error,
		DataPacketDownloadInfoReceived,
		TimeStampDownloadInfoReceived,
		DownloadNextTimeStampPacket,
		FinishedDownloadingTimeStamps
		}
	}
