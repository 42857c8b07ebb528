using System;

namespace DorbeRio
	{
	#region Enums

	/// <summary>
	/// Stages a newly attached device passes through until it is identified.
	/// </summary>
	public enum IdentificationStages
		{
		NewDeviceFound,
		// Until its status has identified it, a device is new (the devices name this stage both ways).
		Unknown = NewDeviceFound,
		NotIdentified = NewDeviceFound,
		PerformDownload,
		Identified
		}

	#endregion

	#region Delegates

	/// <summary>
	/// Maps a USB vendor and product ID to the device class that handles it.
	/// </summary>
	public delegate Type GetDeviceTypeDelegate(uint VID, uint PID);
	public delegate void SortOutNewDeviceDelegate(Devices.MicroXDevice Device);

	#endregion
	}
