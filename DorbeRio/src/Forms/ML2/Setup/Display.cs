/*
 * Adds a group with one checkbox to the common display setup page. The group is shown only when
 * the device reports SupportsMivaraV2, and the checkbox's checked state is the inverse of
 * EnableLEDOnAlarm.
 */
using DorbeRio.Devices;
using IxtaVex.Settings;
using static DorbeRio.OpCodes.Generic.Setup;
using DorbeRio.Forms.Common.Setup;
using System.Windows.Forms;

namespace DorbeRio.Forms.ML2.Setup {
	public class Display : DorbeRio.Forms.Common.Setup.Display {
		private GroupBox ML2LEDConfigurationGroup;
		private CheckBox DisableLEDInRunModeCheckBox;
		private Label explanationLabel;

		public bool EnableLEDOnAlarm
		{
			// The checkbox holds the inverse: checked means the LED stays off on alarm.
			get { return !DisableLEDInRunModeCheckBox.Checked; }
			set { DisableLEDInRunModeCheckBox.Checked = !value; }
		}

		public Display()
		{
			InitializeComponent();

			this.Text = SettingsFile.BaseSettings.GetString("MSG1904");
			
		}

		public override void Initialize(Devices.MicroXDevice deviceInfo)
		{
			base.Initialize(deviceInfo);
			ML2LEDConfigurationGroup.Visible = deviceInfo.SupportsMivaraV2;
			// Production mode overrides the value read by base.Initialize and always leaves the
			// LED off on alarm.
			if (SettingsFile.BaseSettings.ProductionMode) {
				EnableLEDOnAlarm = false;
				return;
			}
			
			// Outside production mode the page starts from the value stored in the device's
			// status, even when the group is hidden.
			EnableLEDOnAlarm = deviceInfo.OpCodes.Status.EnableLEDOnAlarm;
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Display));
			this.ML2LEDConfigurationGroup = new System.Windows.Forms.GroupBox();
			this.DisableLEDInRunModeCheckBox = new System.Windows.Forms.CheckBox();
			this.explanationLabel = new System.Windows.Forms.Label();
			this.LEDConfigurationGroup.SuspendLayout();
			this.LCDConfigurationGroup.SuspendLayout();
			this.ML2LEDConfigurationGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// LEDConfigurationGroup
			// 
			resources.ApplyResources(this.LEDConfigurationGroup, "LEDConfigurationGroup");
			// 
			// LCDConfigurationGroup
			// 
			resources.ApplyResources(this.LCDConfigurationGroup, "LCDConfigurationGroup");
			// 
			// ML2LEDConfigurationGroup
			// 
			this.ML2LEDConfigurationGroup.Controls.Add(this.DisableLEDInRunModeCheckBox);
			resources.ApplyResources(this.ML2LEDConfigurationGroup, "ML2LEDConfigurationGroup");
			this.ML2LEDConfigurationGroup.Name = "ML2LEDConfigurationGroup";
			this.ML2LEDConfigurationGroup.TabStop = false;
			// 
			// DisableLEDInRunModeCheckBox
			// 
			resources.ApplyResources(this.DisableLEDInRunModeCheckBox, "DisableLEDInRunModeCheckBox");
			this.DisableLEDInRunModeCheckBox.Name = "DisableLEDInRunModeCheckBox";
			this.DisableLEDInRunModeCheckBox.UseVisualStyleBackColor = true;
			// 
			// explanationLabel
			// 
			resources.ApplyResources(this.explanationLabel, "explanationLabel");
			this.explanationLabel.Name = "explanationLabel";
			// 
			// Display
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.ML2LEDConfigurationGroup);
			this.Controls.Add(this.explanationLabel);
			this.Name = "Display";
			this.Controls.SetChildIndex(this.LEDConfigurationGroup, 0);
			this.Controls.SetChildIndex(this.explanationLabel, 0);
			this.Controls.SetChildIndex(this.LCDConfigurationGroup, 0);
			this.Controls.SetChildIndex(this.ML2LEDConfigurationGroup, 0);
			this.LEDConfigurationGroup.ResumeLayout(false);
			this.LEDConfigurationGroup.PerformLayout();
			this.LCDConfigurationGroup.ResumeLayout(false);
			this.ML2LEDConfigurationGroup.ResumeLayout(false);
			this.ML2LEDConfigurationGroup.PerformLayout();
			this.ResumeLayout(false);

		}
	}
}
