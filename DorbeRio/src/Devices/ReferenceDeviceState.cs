/*
 * States a reference device can change to, and the callback that receives the change.
 */
namespace DorbeRio.Devices
{
	public enum ReferenceDeviceState
		{
		Stopped, Removed
		}

	public delegate void OnChangedReferenceDeviceStateDelegate(ReferenceDeviceState state);
}
