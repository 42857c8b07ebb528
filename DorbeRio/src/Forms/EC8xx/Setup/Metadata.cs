/*
 * Supplies the EC8xx versions of the shared setup panels; each panel lays itself out from its own
 * resources and overrides only the checks and values that differ from its Common.Setup base.
 * Properties fills its fields from the device's OpCodes status. It falls back to the device's own
 * memory size, or to the current time, when a status value cannot be used. Its validators report a
 * failure by showing the panel and a two-second tooltip on the offending control, then returning
 * false. MultiDetails runs the same serial number and comment checks but returns the message
 * through errMsg instead.
 */
using IxtaVex;
using IxtaVex.Devices;
using IxtaVex.Settings;
using DorbeRio.Devices;
using DorbeRio.Forms.Common;
using DorbeRio.Forms.Common.Setup;
using DorbeRio.OpCodes;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace DorbeRio.Forms.EC8xx.Setup
{
	public class Boomerang : Common.Setup.Boomerang
	{
		protected override ushort BankSize
		{
			get
			{
				// Fixed bank size of 122 that this panel hands to the shared base.
				return 122;
			}
		}

		public Boomerang() : base()
		{
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Boomerang));
			this.SettingsGroup.SuspendLayout();
			this.ContactsGroup.SuspendLayout();
			this.SettingsPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// AddButton
			// 
			this.AddButton.FlatAppearance.BorderSize = 0;
			// 
			// Boomerang
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "Boomerang";
			this.SettingsGroup.ResumeLayout(false);
			this.SettingsGroup.PerformLayout();
			this.ContactsGroup.ResumeLayout(false);
			this.ContactsGroup.PerformLayout();
			this.SettingsPanel.ResumeLayout(false);
			this.SettingsPanel.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}

	public class MultiDetails : Common.Setup.MultiDetails
	{
		#region Constructor

		public MultiDetails()
		{
		}

		#endregion

		#region  Validation

		/// <summary>
		/// The parameterless check accepts anything; the real checks are in the overload that
		/// returns errMsg.
		/// </summary>
		protected override bool ValidateSN()
		{
			return true;
		}

		/// <summary>
		/// Outside production and support mode every serial passes, with errMsg set to "PRODUCTION
		/// MODE". Otherwise the digit check runs before the length check. Convert.ToUInt32 also
		/// rejects digit strings above 4294967295, so "5000000000" is reported as not being digits
		/// alone.
		/// </summary>
		protected override bool ValidateSN(string SN, out string errMsg)
		{
			if (!DorbeRio.Settings.SettingsFile.BaseSettings.ProductionMode && !DorbeRio.Settings.SettingsFile.BaseSettings.SupportMode)
			{
				errMsg = "PRODUCTION MODE";
				return true;
			}

			try
			{
				Convert.ToUInt32(SN);
			}
			catch
			{
				errMsg = "Serial number must consist of digits alone";
				return false;
			}

			// Only a serial that parsed is length-checked; for example, with SNLength 8,
			// "123456789" fails here.
			if (SN.Length > MicroLogDevice.SNLength)
			{

				SetupView.Show(this);
				errMsg = "Serial Number exceeds the maximum length of " + MicroLogDevice.SNLength;
				return false;
			}
			errMsg = "OK";

			return true;
		}

		/// <summary>
		/// The parameterless comment check accepts anything; the length limit is enforced only by
		/// the overload below.
		/// </summary>
		protected override bool ValidateComment()
		{
			return true;
		}

		protected override bool ValidateComment(string Comment, out string errMsg)
		{

			if (Comment.Length > MicroLogDevice.CommentLength)
			{

				SetupView.Show(this);
				errMsg = "Comment exceeds the maximum length of " + MicroLogDevice.CommentLength;
				return false;
			}
			errMsg = "OK";
			return true;
		}

		#endregion

		#region  private  void InitializeComponent()
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MultiDetails));
			this.SuspendLayout();
			// 
			// MultiDetails
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "MultiDetails";
			this.ResumeLayout(false);

		}

		#endregion
	}

	public class Display : Common.Setup.Display
	{
		public Display()
			: base()
		{
		}

		#region  private  void InitializeComponent()

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Display));
			this.LEDConfigurationGroup.SuspendLayout();
			this.LCDConfigurationGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// Display
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "Display";
			this.LEDConfigurationGroup.ResumeLayout(false);
			this.LEDConfigurationGroup.PerformLayout();
			this.LCDConfigurationGroup.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
	}
	

	public class Properties : Common.Setup.Properties
	{
		public Properties(bool MultiSetup, EnableSetupDelegate EnableSetupAndRun, GetNumberOfActiveSensorsDelegate GetNumberOfActiveSensors)
			: base(MultiSetup, EnableSetupAndRun, GetNumberOfActiveSensors)
		{
			if (MultiSetup)
			{
				SNTextBox.Enabled = CommentTextBox.Enabled = false;
			}
		}

		public override void Initialize(MicroXDevice deviceInfo)
		{
			base.Initialize(deviceInfo);
			// The base setup runs first, then the overload reads from the device's own OpCodes.
			// Callers that already hold an OpCodeList can call the overload directly, but that
			// path skips base.Initialize.
			Initialize(deviceInfo, deviceInfo.OpCodes);
		}

		public void Initialize(MicroXDevice deviceInfo, OpCodeList OpCodes)
		{

			UTC = OpCodes.Status.UTCString;
			Time = DateTimeStamp.ToString();
			Comment = OpCodes.Status.Comment;
			SN = OpCodes.Status.SN;
			UID = OpCodes.UID;
			Interval = OpCodes.Status.Interval.ToString();
			Celsius = !OpCodes.Status.Fahrenheit;
			Fahrenheit = OpCodes.Status.Fahrenheit;
			CyclicRun = OpCodes.Status.CyclicMode;
			PushToRun = OpCodes.Status.PushRun;
			StopOnKeyPress = OpCodes.Status.StopOnKeyPress;
			StopOnDisconnect = OpCodes.Status.StopOnDisconnect;
			DeepSleepMode = OpCodes.Status.DeepSleepMode;
			ShowMinMax = OpCodes.Status.ShowMinMax;
			ShowPast24HMinMax = OpCodes.Status.ShowPast24HMinMax;
			try
			{
				// A zero size is turned into an exception so it takes the same fallback as a
				// missing Status2 or size object: MemorySize becomes false and the device's
				// default size is shown.
				if (OpCodes.Status2.MemorySizeObject.Size == 0) throw new NullReferenceException();
				SelectedMemorySize = OpCodes.Status2.MemorySizeObject;
				MemorySize = true;
			}
			catch (Exception)
			{
				MemorySize = false;
				SelectedMemorySize = deviceInfo.MemorySize;
			}
			TimerRun = OpCodes.Status.TimerRunEnabled;
			// If the stored timer time cannot be converted, the current time is shown instead of
			// failing initialization.
			try
			{
				TimerRunTime = OpCodes.Status.TimerRunTime.ToDateTime();
			}
			catch (Exception)
			{
				TimerRunTime = DateTime.Now;
			}

            BatteryLevel = deviceInfo.BatteryLevelPercentageString;
			FirmwareVersion = OpCodes.Status.FirmwareVersion.ToString();
			DeviceType = deviceInfo.DeviceTypeNameStripped;
			Averaging = OpCodes.Status.AveragePoints;
            UpdateLoggingDuration();
            // The averaging box and both of its labels are hidden together for devices without
            // averaging.
            AveragingBox.Visible = AvaragingSpanUnitLabel.Visible = AvaragingSpanLabel.Visible = deviceInfo.SupportsAveraging;
		}

		#region  Self-validation

		/// <summary>
		/// Outside production and support mode, any serial passes. Otherwise a non-numeric serial
		/// gets MSG1348, and a numeric one longer than SNLength gets MSG1345; both messages have
		/// the limit appended.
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

			if (!result)
			{
				SetupView.Show(this);
				ToolTipInfo.Show(SettingsFile.BaseSettings.GetString("MSG1348") + MicroLogDevice.SNLength, SNTextBox, 2000);
				return false;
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
			if (Comment.Length > MicroLogDevice.CommentLength)
			{

				SetupView.Show(this);
				ToolTipInfo.Show(SettingsFile.BaseSettings.GetString("MSG1346") + MicroLogDevice.CommentLength, CommentTextBox, 2000);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Fails when no averaging entry is selected.
		/// </summary>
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
		/// Compares the parsed interval with the device minimum; for example, with a minimum of 10,
		/// "5" fails with MSG1350.
		/// </summary>
		protected override bool ValidateInterval()
		{
			if (Convert.ToUInt16(Interval) < deviceInfo.MinimumInterval)
			{
				SetupView.Show(this);
				ToolTipInfo.Show(SettingsFile.BaseSettings.GetString("MSG1350"), IntervalTimeBox, 2000);
				return false;
			}
			return true;
		}

		#endregion

		#region private  void InitializeComponent()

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

		#endregion

	}

	public class Sensors : Common.Setup.ValvovikStyleSensors
	{
		#region private  void InitializeComponent() 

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

		#endregion

		public Sensors()
			: base()
		{
		}
	}
}
