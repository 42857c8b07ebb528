/*
 * Declares callbacks for adding a device by UID, VID and PID, and for removing one by UID.
 */
namespace DorbeRio.Communication
{
	public delegate void AddDeviceToListDelegate(string UID, uint VID, uint PID);
	public delegate void RemoveDeviceFromListDelegate(string UID);
}
