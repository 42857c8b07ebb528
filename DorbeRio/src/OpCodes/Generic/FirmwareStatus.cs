/*
 * Firmware upload progress: end of file, another packet available, or an error.
 */
namespace DorbeRio.OpCodes.Generic
{
	public enum FirmwareStatus
	{
		EndOfFile,
		NextPacketAvailable,
		Error,
	}
}
