/*
 * Callbacks for a packet arriving from an address and for a file upload finishing.
 */
namespace DorbeRio.OpCodes.EC8xx
	{
	#region Delegates

	public delegate void PacketReceivedDelegate(string Address, byte[] data);
	public delegate void FinishedUploadingFileDelegate(bool Successful);

	#endregion
	}
