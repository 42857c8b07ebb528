/*
 * Provides a properties page for this device family built on the ML2 properties page. It disables
 * serial number and comment editing in multi-setup and reads push-to-run settings from the device
 * status. It also applies its own serial number, comment, averaging and interval checks. Each
 * failing check brings the page to the front, shows a tooltip beside the offending control for two
 * seconds, and returns false.
 */
namespace DorbeRio.Forms.PicoLite2 {
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using IxtaVex.Sensors;
	using IxtaVex.Settings;
	using Devices;
	using OpCodes.PicoLite2;
	using OpCodes;
	using Common.Setup;
	using Common.Setup.OptionControls;
	using Time = DorbeRio.OpCodes.PicoLite2.Time;
	using OpCodeList = DorbeRio.OpCodes.OpCodeList;

	public class Properties : ML2.Setup.Properties {
		/// <summary>
		/// Backed by the option control at index 9. If that control is not a PushToRunDelayOption,
		/// the as-cast yields null and the access throws.
		/// </summary>
		public new Time RunDelayTime {
			get {
				return (this.optionControls[9] as PushToRunDelayOption).RunDelayTime;
			}
			set {
				(this.optionControls[9] as PushToRunDelayOption).RunDelayTime = value;
			}
		}

		public Properties(bool MultiSetup, EnableSetupDelegate EnableSetupAndRun, GetNumberOfActiveSensorsDelegate GetNumberOfActiveSensors)
			: base(MultiSetup, EnableSetupAndRun, GetNumberOfActiveSensors) {
			if (MultiSetup) {
				// In multi-setup both boxes are disabled; the wrapper also skips writing the
				// serial number and comment in that mode.
				this.SNTextBox.Enabled = this.CommentTextBox.Enabled = false;
			}
		}

		/// <summary>
		/// Runs the one-argument base initialization and then the two-argument overload with the
		/// device's own opcode list.
		/// </summary>
		public override void Initialize(MicroXDevice deviceInfo) {
			base.Initialize(deviceInfo);
			this.Initialize(deviceInfo, deviceInfo.OpCodes);
		}

		public override void Initialize(MicroXDevice deviceInfo, OpCodeList OpCodes) {
			// Passes the OpCodes argument to the base, so every field reads the same list as the
			// lines below.
			base.Initialize(deviceInfo, OpCodes);
			// Push-to-run is always cleared here, and the status PushRun flag drives the
			// push-to-run delay option instead.
			this.PushToRun = false;
			this.PushToRunDelay = OpCodes.Status.PushRun;
			this.RunDelayTime = ((Status)OpCodes.Status).PushRunDelayTime;
		}

		/// <summary>
		/// Outside production and support modes any serial number passes. Otherwise the text must
		/// parse as an unsigned 32-bit number and be no longer than MicroLogDevice.SNLength. For
		/// example, "12a" fails the parse check, and an all-digit value longer than the limit fails
		/// the length check.
		/// </summary>
		protected override bool ValidateSN() {
			if (!DorbeRio.Settings.SettingsFile.BaseSettings.ProductionMode && !DorbeRio.Settings.SettingsFile.BaseSettings.SupportMode) {
				return true;
			}
			bool isValidSN = false;
			try {
				Convert.ToUInt32(this.SN);
				isValidSN = true;
			} catch (Exception) { }
			if (!isValidSN) {
				this.SetupView.Show(this);
				this.ToolTipInfo.Show(SettingsFile.BaseSettings.GetString("MSG1348") + MicroLogDevice.SNLength, this.SNTextBox, 2000);
				return false;
			}
			if (this.SN.Length > MicroLogDevice.SNLength) {
				// Always true at this point, since the invalid case has already returned.
				if (isValidSN) {
					this.SetupView.Show(this);
					this.ToolTipInfo.Show(SettingsFile.BaseSettings.GetString("MSG1345") + MicroLogDevice.SNLength, this.SNTextBox, 2000);
					return false;
				}
			}
			return true;
		}

		protected override bool ValidateComment() {
			if (this.Comment.Length > MicroLogDevice.CommentLength) {
				this.SetupView.Show(this);
				this.ToolTipInfo.Show(SettingsFile.BaseSettings.GetString("MSG1346") + MicroLogDevice.CommentLength, this.CommentTextBox, 2000);
				return false;
			}
			return true;
		}

		protected override bool ValidateAveraging() {
			if (this.AveragingBox.SelectedItem == null) {
				this.SetupView.Show(this);
				this.ToolTipInfo.Show(SettingsFile.BaseSettings.GetString("MSG1349"), this.AveragingBox, 2000);
				return false;
			}
			return true;
		}

		protected override bool ValidateInterval() {
			// Convert.ToUInt16 throws for a non-numeric or out-of-range interval, so that case
			// leaves this method as an exception instead of showing the tooltip.
			if (Convert.ToUInt16(this.Interval) < this.deviceInfo.MinimumInterval) {
				this.SetupView.Show(this);
				this.ToolTipInfo.Show(SettingsFile.BaseSettings.GetString("MSG1350"), this.IntervalTimeBox, 2000);
				return false;
			}
			return true;
		}

		private void InitializeComponent() {
			ComponentResourceManager resources = new ComponentResourceManager(typeof(Properties));
			this.SuspendLayout();

			resources.ApplyResources(this, "$this");
			this.Name = "Properties";

			this.ResumeLayout(false);
		}
	}
}
