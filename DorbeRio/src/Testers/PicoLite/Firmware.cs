/*
 * A test step that compares the device firmware version with the one listed for its
 * FirmwareDeviceName in the settings' firmware wrapper and, when they differ, uploads firmware and
 * waits for the device to reconnect. The reconnect handler is expected to set mre, after which the
 * version is read again; if mre is not set within FW_UPDATE_TIMEOUT the step times out. A missing
 * firmware wrapper fails the step at once without touching the device.
 */
using System;

using DorbeRio.Devices;
using DorbeRio.Forms.Common.Test;
using DorbeRio.Definitions.General;
using DorbeRio.Settings;

namespace DorbeRio.Testers.PicoLite
{
	/// <summary>
	/// Summary description for Firmware.
	/// </summary>
	/// 
	[Serializable]
	public class Firmware : Generic.TestTemplate
	{
		/// <summary>
		/// Milliseconds; passed to WaitOne and divided by 1000 for the instruction text, so 180000
		/// shows as 180 seconds.
		/// </summary>
		private const int FW_UPDATE_TIMEOUT = 180000; // 3 minutes

		#region << Properties >>

		// For GUI controls
		public override string Text { get { return "Firmware Version"; } }
		public override bool RequiresUserInterference { get { return false; } }

		#endregion

		/// <summary>
		/// Both versions are assigned only when the firmware wrapper exists, so with no wrapper
		/// fillDetails logs whatever they already held.
		/// </summary>
		private float designatedFWVersion;
		private float currentVersion;

		public Firmware(MicroXDevice deviceInfo, string setupFilePath, ShowInstructionsDelegate showInstructions, Tester parentTester)
			: base(deviceInfo, setupFilePath, showInstructions, parentTester)
		{
		}

		#region << Methos >>

		public override ResultEnum testMethod()
		{
			if (SettingsFile.BaseSettings.FirmwareWrapper == null)
				Passed = ResultEnum.ERROR;
			else
			{
				designatedFWVersion = SettingsFile.BaseSettings.FirmwareWrapper.DeviceFirmwareList[deviceInfo.FirmwareDeviceName].FirmwareVersion;
				currentVersion = deviceInfo.FirmwareVersion;

				// Exact float equality; any difference, including a device version newer than the
				// designated one, leads to an upload.
				if (designatedFWVersion == currentVersion)
					Passed = ResultEnum.OK;
				else
				{
					instructions = new string[] { "Please wait while unit is updated to version " + designatedFWVersion,
											  "This process will time out after " + (FW_UPDATE_TIMEOUT / 1000) + " seconds" };
					showInstructions(instructions);
					deviceInfo.UploadFirmware(false);
					deviceInfo.WaitForDeviceToReconnect(onDeviceReconnectedHandler);
					if (mre.WaitOne(FW_UPDATE_TIMEOUT))
					{
						if (deviceInfo.FirmwareVersion == designatedFWVersion)
							Passed = ResultEnum.OK;
						else
							Passed = ResultEnum.ERROR;
					}
					else
						Passed = ResultEnum.TIMED_OUT;
				}
			}
			fillDetails();
			return Passed;
		}

		protected override void fillDetails()
		{
			Write("Existing firmware version: " + currentVersion);
			Write("Designated firmware version: " + designatedFWVersion);
			switch (Passed)
			{
				case ResultEnum.ERROR:
					if (SettingsFile.BaseSettings.FirmwareWrapper == null)
						Write("Missing firmware.dfw");
					// This line is also written when the wrapper is missing, and then reports the
					// device's unchanged version.
					Write("Firmware update FAILED: FW version is now " + deviceInfo.FirmwareVersion);

					break;
				case ResultEnum.OK:
					// currentVersion is read before any upload, so equal versions here mean the
					// update path was skipped.
					if (designatedFWVersion == currentVersion)
						Write("Update was not required");
					else
						Write("Firmware was updated successfully"); break;

				case ResultEnum.TIMED_OUT: WriteOperationTimedOut(); break;
			}
		}

		#endregion


		#region Serialization

		public Firmware(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
			: base(info, ctxt)
		{

		}
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
											System.Runtime.Serialization.StreamingContext ctxt)
		{
			base.GetObjectData(info, ctxt);

		}

		#endregion
	}
}
