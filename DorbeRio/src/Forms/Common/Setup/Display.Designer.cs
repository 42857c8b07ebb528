using System.Windows.Forms;
using IxtaVex.Settings;
using System.Collections.Generic;

namespace DorbeRio.Forms.Common.Setup {

	public class Display : GenericSetupPage, ISetupControl {
		protected GroupBox LEDConfigurationGroup;
		protected CheckBox LEDInternalHumidityAlarm;
		protected CheckBox LEDExternalSensorAlarm;
		protected CheckBox LEDNormalized;
		protected CheckBox LEDInternalTemperatureAlarm;
		protected GroupBox LCDConfigurationGroup;
		protected Label label1;
		protected ComboBox LCDComboBox;

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Display));
			this.LEDConfigurationGroup = new System.Windows.Forms.GroupBox();
			this.LEDInternalHumidityAlarm = new System.Windows.Forms.CheckBox();
			this.LEDExternalSensorAlarm = new System.Windows.Forms.CheckBox();
			this.LEDNormalized = new System.Windows.Forms.CheckBox();
			this.LEDInternalTemperatureAlarm = new System.Windows.Forms.CheckBox();
			this.LCDConfigurationGroup = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.LCDComboBox = new System.Windows.Forms.ComboBox();
			this.LEDConfigurationGroup.SuspendLayout();
			this.LCDConfigurationGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// LEDConfigurationGroup
			// 
			this.LEDConfigurationGroup.Controls.Add(this.LEDInternalHumidityAlarm);
			this.LEDConfigurationGroup.Controls.Add(this.LEDExternalSensorAlarm);
			this.LEDConfigurationGroup.Controls.Add(this.LEDNormalized);
			this.LEDConfigurationGroup.Controls.Add(this.LEDInternalTemperatureAlarm);
			resources.ApplyResources(this.LEDConfigurationGroup, "LEDConfigurationGroup");
			this.LEDConfigurationGroup.Name = "LEDConfigurationGroup";
			this.LEDConfigurationGroup.TabStop = false;
			// 
			// LEDInternalHumidityAlarm
			// 
			resources.ApplyResources(this.LEDInternalHumidityAlarm, "LEDInternalHumidityAlarm");
			this.LEDInternalHumidityAlarm.Name = "LEDInternalHumidityAlarm";
			this.LEDInternalHumidityAlarm.UseVisualStyleBackColor = true;
			// 
			// LEDExternalSensorAlarm
			// 
			resources.ApplyResources(this.LEDExternalSensorAlarm, "LEDExternalSensorAlarm");
			this.LEDExternalSensorAlarm.Name = "LEDExternalSensorAlarm";
			this.LEDExternalSensorAlarm.UseVisualStyleBackColor = true;
			// 
			// LEDNormalized
			// 
			resources.ApplyResources(this.LEDNormalized, "LEDNormalized");
			this.LEDNormalized.Name = "LEDNormalized";
			this.LEDNormalized.UseVisualStyleBackColor = true;
			// 
			// LEDInternalTemperatureAlarm
			// 
			resources.ApplyResources(this.LEDInternalTemperatureAlarm, "LEDInternalTemperatureAlarm");
			this.LEDInternalTemperatureAlarm.Name = "LEDInternalTemperatureAlarm";
			this.LEDInternalTemperatureAlarm.UseVisualStyleBackColor = true;
			// 
			// LCDConfigurationGroup
			// 
			this.LCDConfigurationGroup.Controls.Add(this.label1);
			this.LCDConfigurationGroup.Controls.Add(this.LCDComboBox);
			resources.ApplyResources(this.LCDConfigurationGroup, "LCDConfigurationGroup");
			this.LCDConfigurationGroup.Name = "LCDConfigurationGroup";
			this.LCDConfigurationGroup.TabStop = false;
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// LCDComboBox
			// 
			this.LCDComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.LCDComboBox.FormattingEnabled = true;
			this.LCDComboBox.Items.AddRange(new object[] {
            resources.GetString("LCDComboBox.Items"),
            resources.GetString("LCDComboBox.Items1"),
            resources.GetString("LCDComboBox.Items2"),
            resources.GetString("LCDComboBox.Items3")});
			resources.ApplyResources(this.LCDComboBox, "LCDComboBox");
			this.LCDComboBox.Name = "LCDComboBox";
			// 
			// Display
			// 
			resources.ApplyResources(this, "$this");
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.LEDConfigurationGroup);
			this.Controls.Add(this.LCDConfigurationGroup);
			this.Name = "Display";
			this.LEDConfigurationGroup.ResumeLayout(false);
			this.LEDConfigurationGroup.PerformLayout();
			this.LCDConfigurationGroup.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		public bool LEDInternalHumidityAlarmChecked {
			get { return LEDInternalHumidityAlarm.Checked; }
			set { LEDInternalHumidityAlarm.Checked = value; }
		}

		public bool LEDExternalSensorAlarmChecked {
			get { return LEDExternalSensorAlarm.Checked; }
			set { LEDExternalSensorAlarm.Checked = value; }
		}

		public bool LEDNormalizedChecked {
			get { return LEDNormalized.Checked; }
			set { LEDNormalized.Checked = value; }
		}

		public bool LEDInternalTemperatureAlarmChecked {
			get { return LEDInternalTemperatureAlarm.Checked; }
			set { LEDInternalTemperatureAlarm.Checked = value; }
		}

		public bool AlwaysOnChecked {
			get { return LCDComboBox.SelectedIndex == (int)LCDOptionsEnum.AlwaysOn; }
			set { if (value) LCDComboBox.SelectedIndex = (int)LCDOptionsEnum.AlwaysOn; }
		}

		public bool OnFor30sChecked {
			get { return LCDComboBox.SelectedIndex == (int)LCDOptionsEnum.OnFor30s; }
			set { if (value) LCDComboBox.SelectedIndex = (int)LCDOptionsEnum.OnFor30s; }
		}

		public bool OnFor60sChecked {
			get { return LCDComboBox.SelectedIndex == (int)LCDOptionsEnum.OnFor60s; }
			set { if (value) LCDComboBox.SelectedIndex = (int)LCDOptionsEnum.OnFor60s; }
		}

		public bool OnFor120sChecked {
			get { return LCDComboBox.SelectedIndex == (int)LCDOptionsEnum.OnFor120s; }
			set { if (value) LCDComboBox.SelectedIndex = (int)LCDOptionsEnum.OnFor120s; }
		}

		private enum LCDOptionsEnum {
			AlwaysOn,
			OnFor30s,
			OnFor60s,
			OnFor120s
		}

		private static readonly string[] LCDOptions = new string[] {
			SettingsFile.BaseSettings.GetString("MSG1370"),
			SettingsFile.BaseSettings.GetString("MSG1371"),
			SettingsFile.BaseSettings.GetString("MSG1372"),
			SettingsFile.BaseSettings.GetString("MSG1373")
		};

		public Display()
		{
			InitializeComponent();

			Image = null;
			this.Text = SettingsFile.BaseSettings.GetString("MSG1344");

			LCDComboBox.Items.Clear();
			LCDComboBox.Items.AddRange(LCDOptions);
			LCDComboBox.SelectedIndex = 0;
		}


		public override void Initialize(Devices.MicroXDevice deviceInfo)
		{
			base.deviceInfo = deviceInfo;

			LEDExternalSensorAlarmChecked = deviceInfo.OpCodes.Status.LEDBlinkOnExternalSensorAlarm;
			LEDInternalHumidityAlarmChecked = deviceInfo.OpCodes.Status.LEDBlinkOnInternalHumidityAlarm;
			LEDNormalizedChecked = deviceInfo.OpCodes.Status.RedLEDBlinkOnNormalized;
			LEDInternalTemperatureAlarmChecked = deviceInfo.OpCodes.Status.LEDBlinkOnInternalTemperatureAlarm;
			SetLCDConfiguration(deviceInfo.OpCodes.Status.LCDConfiguration);
		}

		protected void SetLCDConfiguration(OpCodes.Generic.Setup.LCDConfigurationEnum LCDConfiguration)
		{
			switch (LCDConfiguration) {
				case OpCodes.Generic.Setup.LCDConfigurationEnum.AlwaysOn:
					AlwaysOnChecked = true;
					break;

				case OpCodes.Generic.Setup.LCDConfigurationEnum.OnFor30Sec:
					OnFor30sChecked = true;
					break;

				case OpCodes.Generic.Setup.LCDConfigurationEnum.OnFor60Sec:
					OnFor60sChecked = true;
					break;

				case OpCodes.Generic.Setup.LCDConfigurationEnum.OnFor120Sec:
					OnFor120sChecked = true;
					break;
			}

			if (SettingsFile.BaseSettings.ProductionMode) {
				OnFor30sChecked = true;
				AlwaysOnChecked = false;
				OnFor60sChecked = false;
				OnFor120sChecked = false;
			}
		}

		public bool ValidateContent()
		{
			return LCDComboBox.SelectedItem != null;
		}
	}
}
