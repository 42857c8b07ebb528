/*
 * Supplies the ML1 setup panels. Properties hides the UID label and copies the status values into
 * its fields. It also keeps the device so the logging duration can be computed from the interval,
 * the active sensor count and the sample capacity. The Jalneria build sets the timer start to one
 * hour from now. Properties and Sensors each offer JalneriaRestoreDefaults, which fills in a fixed
 * preset.
 */
using IxtaVex;
using IxtaVex.Settings;
using DorbeRio.Devices;
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

namespace DorbeRio.Forms.ML1.Setup
{
	public class Properties : Common.Setup.Properties
	{
		public Properties(bool MultiSetup, Common.Setup.EnableSetupDelegate EnableSetupAndRun, Common.Setup.GetNumberOfActiveSensorsDelegate GetNumberOfActiveSensors)
			: base(MultiSetup, EnableSetupAndRun, GetNumberOfActiveSensors)
		{
			UIDLabel.Visible = false;

			if (MultiSetup)
			{
				SNTextBox.Enabled = CommentTextBox.Enabled = false;
			}
		}

		public override void UpdateLoggingDuration()
		{
			// Does nothing until Initialize has stored deviceInfo. GetNumberOfActiveSensors is
			// asked again on every call, so the duration tracks sensor changes.
			if (deviceInfo != null)
				RecordingTime = deviceInfo.GetLoggingDuration(Convert.ToUInt32(Interval), GetNumberOfActiveSensors.Invoke(),deviceInfo.SampleCapacity).ToString();
		}

		public override void Initialize(MicroXDevice deviceInfo)
		{
			base.Initialize(deviceInfo);

			// The device is stored before UpdateLoggingDuration is called at the end; without it,
			// no duration would be shown.
			this.deviceInfo = deviceInfo;

			UTC = deviceInfo.OpCodes.Status.UTCString;
			Time = DateTimeStamp.ToString();
			Comment = deviceInfo.OpCodes.Status.Comment;
			SN = deviceInfo.OpCodes.Status.SN;
			UID = deviceInfo.OpCodes.UID;
			Interval = deviceInfo.OpCodes.Status.Interval.ToString();
			Celsius = !deviceInfo.OpCodes.Status.Fahrenheit;
			Fahrenheit = deviceInfo.OpCodes.Status.Fahrenheit;
			CyclicRun = deviceInfo.OpCodes.Status.CyclicMode;
			PushToRun = deviceInfo.OpCodes.Status.PushRun;
			StopOnKeyPress = deviceInfo.OpCodes.Status.StopOnKeyPress;
			TimerRun = deviceInfo.OpCodes.Status.TimerRunEnabled;
			
			// When timer run is already on, the timer option (the third option control) shows its
			// time as indeterminate, using the MSG1353 text.
			if (TimerRun)
			{
				(optionControls[2] as Common.Setup.OptionControls.TimerRunOption).ToggleIndeterminateTimerTime(true, SettingsFile.BaseSettings.GetString("MSG1353"));
			}

			try
			{
				// The Jalneria build ignores the device's stored timer time and proposes one hour
				// from now.
				if (SettingsFile.BaseSettings.JalneriaVersion)
				{
					TimerRunTime = DateTime.Now + new TimeSpan(0, 1, 0, 0);
				}
				else
				{
					TimerRunTime = deviceInfo.OpCodes.Status.TimerRunTime.ToDateTime();
				}
			}
			catch (Exception)
			{
				TimerRunTime = DateTime.Now;
			}

            BatteryLevel = deviceInfo.OpCodes.Status.BatteryLevel.ToString();
            // The firmware text gets "16K" when the ML1 status reports K16 capacity, and "8K" for
            // any other value.
            FirmwareVersion = deviceInfo.OpCodes.Status.FirmwareVersion.ToString() + " " + (((OpCodes.ML1.Status)deviceInfo.OpCodes.Status).SampleCapacityK == SampleCapacityKEnum.K16 ? "16K" : "8K");
			
			DeviceType = DeviceTypes.Names[deviceInfo.DeviceType];
			Averaging = deviceInfo.OpCodes.Status.AveragePoints;
            UpdateLoggingDuration();
		}

		/// <summary>
		/// Preset for the Jalneria build: a timer start one hour ahead, cyclic run on, Celsius, and
		/// an interval of "1800".
		/// </summary>
		public void JalneriaRestoreDefaults()
		{
			TimerRun = false;
			TimerRun = true;
			TimerRunTime = DateTime.Now + new TimeSpan(0, 1, 0, 0);
			CyclicRun = true;
            Celsius = true;
            Fahrenheit = false;
            Interval = "1800";
		}

		#region Validations

		/// <summary>
		/// Outside production and support mode, any serial passes. Otherwise only a serial that
		/// parses as UInt32 and is longer than SNLength is rejected. Text that fails to parse, such
		/// as "AB12", passes.
		/// </summary>
		protected override bool ValidateSN()
		{
			if (!DorbeRio.Settings.SettingsFile.BaseSettings.ProductionMode && !DorbeRio.Settings.SettingsFile.BaseSettings.SupportMode) return true;

			bool result = false;

			try
			{
				Convert.ToUInt32(SN);
				result = true;
			}
			catch (Exception)
			{
			}

			if (SN.Length > MicroLogDevice.SNLength)
			{
				if (result)
				{
					SetupView.Show(this);
					ToolTipInfo.Show(SettingsFile.BaseSettings.GetString("MSG1345") + MicroLogDevice.SNLength, SNTextBox, 2000);
					return false;
				}
			}

			return true;
		}

		protected override bool ValidateComment()
		{
			// This limit comes from MicroLiteIDevice, not MicroLogDevice.
			if (Comment.Length > MicroLiteIDevice.CommentLength)
			{
				SetupView.Show(this);
				ToolTipInfo.Show(SettingsFile.BaseSettings.GetString("MSG1346") + MicroLiteIDevice.CommentLength, CommentTextBox, 2000);
				return false;
			}

			return true;
		}

		protected override bool ValidateAveraging()
		{
			if (AveragingBox.SelectedItem == null)
			{

				SetupView.Show(this);
				ToolTipInfo.Show(SettingsFile.BaseSettings.GetString("MSG1349"), AveragingBox, 2000);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Empty, non-numeric or out-of-range text (over 65535) is rejected like an interval
		/// below 1.
		/// </summary>
		protected override bool ValidateInterval()
		{
			ushort interval;
			if (!UInt16.TryParse(Interval, out interval) || interval < 1)
			{
				SetupView.Show(this);
				ToolTipInfo.Show(SettingsFile.BaseSettings.GetString("MSG1350"), IntervalTimeBox, 2000);
				return false;
			}
			return true;
		}

		#endregion

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Properties));
			this.SuspendLayout();
			// 
			// Properties
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "Properties";
			this.ResumeLayout(false);

		}
	}

	public class Sensors : Common.Setup.ValvovikStyleSensors
	{
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Sensors));
			this.SuspendLayout();
			// 
			// Sensors
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "Sensors";
			this.ResumeLayout(false);

		}

		public Sensors()
		{
		}

		/// <summary>
		/// Preset: the temperature sensor and its alarm are on, with the low limit set to "2" and
		/// the high limit to "8".
		/// </summary>
		public void JalneriaRestoreDefaults()
		{
            TemperatureSensorActive = true;
            TemperatureSensorAlarmActive = true;
            TemperatureSensorLowAlarm = "2";
            TemperatureSensorHighAlarm = "8";
		}
	}
}
