namespace DorbeRio.Forms.Common.Setup
{
	partial class Properties
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		protected System.ComponentModel.IContainer components = null;

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		protected void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Properties));
        this.UIDTextBox = new System.Windows.Forms.TextBox();
        this.RecordingTimeUnitLabel = new System.Windows.Forms.Label();
        this.AvaragingSpanUnitLabel = new System.Windows.Forms.Label();
        this.RecordingTimeBox = new System.Windows.Forms.Label();
        this.AveragingBox = new System.Windows.Forms.ComboBox();
        this.DeviceTypeBox = new System.Windows.Forms.Label();
        this.AvaragingSpanLabel = new System.Windows.Forms.Label();
        this.TimeGroup = new System.Windows.Forms.GroupBox();
        this.label41 = new System.Windows.Forms.Label();
        this.IntervalTimeBox = new System.Windows.Forms.DateTimePicker();
        this.IntervalUnitLabel = new System.Windows.Forms.Label();
        this.label2 = new System.Windows.Forms.Label();
        this.label1 = new System.Windows.Forms.Label();
        this.TimeLabel = new System.Windows.Forms.Label();
        this.UTCLabel = new System.Windows.Forms.Label();
        this.IntervalLabel = new System.Windows.Forms.Label();
        this.DeviceLabel = new System.Windows.Forms.Label();
        this.BatteryLevelBox = new System.Windows.Forms.Label();
        this.FirmwareVersionBox = new System.Windows.Forms.Label();
        this.label7 = new System.Windows.Forms.Label();
        this.label6 = new System.Windows.Forms.Label();
        this.SNTextBox = new System.Windows.Forms.TextBox();
        this.SNLabel = new System.Windows.Forms.Label();
        this.OptionsGroup = new System.Windows.Forms.GroupBox();
        this.optionsFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
        this.TemperatureGroup = new System.Windows.Forms.GroupBox();
        this.FahrenheitRadioButton = new System.Windows.Forms.RadioButton();
        this.CelsiusRadioButton = new System.Windows.Forms.RadioButton();
        this.UIDLabel = new System.Windows.Forms.Label();
        this.label5 = new System.Windows.Forms.Label();
        this.IDGroup = new System.Windows.Forms.GroupBox();
        this.CommentTextBox = new System.Windows.Forms.TextBox();
        this.TimeGroup.SuspendLayout();
        this.OptionsGroup.SuspendLayout();
        this.TemperatureGroup.SuspendLayout();
        this.IDGroup.SuspendLayout();
        this.SuspendLayout();
        // 
        // UIDTextBox
        // 
        this.UIDTextBox.BackColor = System.Drawing.Color.White;
        this.UIDTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.UIDTextBox.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
        resources.ApplyResources(this.UIDTextBox, "UIDTextBox");
        this.UIDTextBox.Name = "UIDTextBox";
        this.UIDTextBox.ReadOnly = true;
        // 
        // RecordingTimeUnitLabel
        // 
        resources.ApplyResources(this.RecordingTimeUnitLabel, "RecordingTimeUnitLabel");
        this.RecordingTimeUnitLabel.ForeColor = System.Drawing.Color.Gray;
        this.RecordingTimeUnitLabel.Name = "RecordingTimeUnitLabel";
        // 
        // AvaragingSpanUnitLabel
        // 
        resources.ApplyResources(this.AvaragingSpanUnitLabel, "AvaragingSpanUnitLabel");
        this.AvaragingSpanUnitLabel.ForeColor = System.Drawing.Color.Gray;
        this.AvaragingSpanUnitLabel.Name = "AvaragingSpanUnitLabel";
        // 
        // RecordingTimeBox
        // 
        resources.ApplyResources(this.RecordingTimeBox, "RecordingTimeBox");
        this.RecordingTimeBox.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
        this.RecordingTimeBox.Name = "RecordingTimeBox";
        this.RecordingTimeBox.SizeChanged += new System.EventHandler(this.RecordingTimeBox_SizeChanged);
        // 
        // AveragingBox
        // 
        this.AveragingBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.AveragingBox.FormattingEnabled = true;
        resources.ApplyResources(this.AveragingBox, "AveragingBox");
        this.AveragingBox.Name = "AveragingBox";
        // 
        // DeviceTypeBox
        // 
        resources.ApplyResources(this.DeviceTypeBox, "DeviceTypeBox");
        this.DeviceTypeBox.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
        this.DeviceTypeBox.Name = "DeviceTypeBox";
        // 
        // AvaragingSpanLabel
        // 
        resources.ApplyResources(this.AvaragingSpanLabel, "AvaragingSpanLabel");
        this.AvaragingSpanLabel.Name = "AvaragingSpanLabel";
        // 
        // TimeGroup
        // 
        this.TimeGroup.Controls.Add(this.RecordingTimeUnitLabel);
        this.TimeGroup.Controls.Add(this.AvaragingSpanUnitLabel);
        this.TimeGroup.Controls.Add(this.RecordingTimeBox);
        this.TimeGroup.Controls.Add(this.label41);
        this.TimeGroup.Controls.Add(this.AveragingBox);
        this.TimeGroup.Controls.Add(this.AvaragingSpanLabel);
        this.TimeGroup.Controls.Add(this.IntervalTimeBox);
        this.TimeGroup.Controls.Add(this.IntervalUnitLabel);
        this.TimeGroup.Controls.Add(this.label2);
        this.TimeGroup.Controls.Add(this.label1);
        this.TimeGroup.Controls.Add(this.TimeLabel);
        this.TimeGroup.Controls.Add(this.UTCLabel);
        this.TimeGroup.Controls.Add(this.IntervalLabel);
        resources.ApplyResources(this.TimeGroup, "TimeGroup");
        this.TimeGroup.Name = "TimeGroup";
        this.TimeGroup.TabStop = false;
        // 
        // label41
        // 
        resources.ApplyResources(this.label41, "label41");
        this.label41.Name = "label41";
        // 
        // IntervalTimeBox
        // 
        resources.ApplyResources(this.IntervalTimeBox, "IntervalTimeBox");
        this.IntervalTimeBox.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
        this.IntervalTimeBox.Name = "IntervalTimeBox";
        this.IntervalTimeBox.ShowUpDown = true;
        this.IntervalTimeBox.ValueChanged += new System.EventHandler(this.IntervalTimeBox_ValueChanged);
        // 
        // IntervalUnitLabel
        // 
        resources.ApplyResources(this.IntervalUnitLabel, "IntervalUnitLabel");
        this.IntervalUnitLabel.ForeColor = System.Drawing.Color.Gray;
        this.IntervalUnitLabel.Name = "IntervalUnitLabel";
        // 
        // label2
        // 
        resources.ApplyResources(this.label2, "label2");
        this.label2.Name = "label2";
        // 
        // label1
        // 
        resources.ApplyResources(this.label1, "label1");
        this.label1.Name = "label1";
        // 
        // TimeLabel
        // 
        resources.ApplyResources(this.TimeLabel, "TimeLabel");
        this.TimeLabel.Name = "TimeLabel";
        // 
        // UTCLabel
        // 
        resources.ApplyResources(this.UTCLabel, "UTCLabel");
        this.UTCLabel.Name = "UTCLabel";
        // 
        // IntervalLabel
        // 
        resources.ApplyResources(this.IntervalLabel, "IntervalLabel");
        this.IntervalLabel.Name = "IntervalLabel";
        // 
        // DeviceLabel
        // 
        resources.ApplyResources(this.DeviceLabel, "DeviceLabel");
        this.DeviceLabel.Name = "DeviceLabel";
        // 
        // BatteryLevelBox
        // 
        resources.ApplyResources(this.BatteryLevelBox, "BatteryLevelBox");
        this.BatteryLevelBox.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
        this.BatteryLevelBox.Name = "BatteryLevelBox";
        // 
        // FirmwareVersionBox
        // 
        resources.ApplyResources(this.FirmwareVersionBox, "FirmwareVersionBox");
        this.FirmwareVersionBox.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
        this.FirmwareVersionBox.Name = "FirmwareVersionBox";
        // 
        // label7
        // 
        resources.ApplyResources(this.label7, "label7");
        this.label7.Name = "label7";
        // 
        // label6
        // 
        resources.ApplyResources(this.label6, "label6");
        this.label6.Name = "label6";
        // 
        // SNTextBox
        // 
        resources.ApplyResources(this.SNTextBox, "SNTextBox");
        this.SNTextBox.Name = "SNTextBox";
        this.SNTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SNTextBox_KeyPress);
        // 
        // SNLabel
        // 
        resources.ApplyResources(this.SNLabel, "SNLabel");
        this.SNLabel.Name = "SNLabel";
        // 
        // OptionsGroup
        // 
        this.OptionsGroup.Controls.Add(this.optionsFlowLayoutPanel);
        resources.ApplyResources(this.OptionsGroup, "OptionsGroup");
        this.OptionsGroup.Name = "OptionsGroup";
        this.OptionsGroup.TabStop = false;
        // 
        // optionsFlowLayoutPanel
        // 
        resources.ApplyResources(this.optionsFlowLayoutPanel, "optionsFlowLayoutPanel");
        this.optionsFlowLayoutPanel.Name = "optionsFlowLayoutPanel";
        // 
        // TemperatureGroup
        // 
        this.TemperatureGroup.Controls.Add(this.FahrenheitRadioButton);
        this.TemperatureGroup.Controls.Add(this.CelsiusRadioButton);
        resources.ApplyResources(this.TemperatureGroup, "TemperatureGroup");
        this.TemperatureGroup.Name = "TemperatureGroup";
        this.TemperatureGroup.TabStop = false;
        // 
        // FahrenheitRadioButton
        // 
        resources.ApplyResources(this.FahrenheitRadioButton, "FahrenheitRadioButton");
        this.FahrenheitRadioButton.Checked = true;
        this.FahrenheitRadioButton.Name = "FahrenheitRadioButton";
        this.FahrenheitRadioButton.TabStop = true;
        this.FahrenheitRadioButton.UseVisualStyleBackColor = true;
        this.FahrenheitRadioButton.CheckedChanged += new System.EventHandler(this.FahrenheitRadioButton_CheckedChanged);
        // 
        // CelsiusRadioButton
        // 
        resources.ApplyResources(this.CelsiusRadioButton, "CelsiusRadioButton");
        this.CelsiusRadioButton.Name = "CelsiusRadioButton";
        this.CelsiusRadioButton.UseVisualStyleBackColor = true;
        // 
        // UIDLabel
        // 
        resources.ApplyResources(this.UIDLabel, "UIDLabel");
        this.UIDLabel.Name = "UIDLabel";
        // 
        // label5
        // 
        resources.ApplyResources(this.label5, "label5");
        this.label5.Name = "label5";
        // 
        // IDGroup
        // 
        this.IDGroup.Controls.Add(this.DeviceTypeBox);
        this.IDGroup.Controls.Add(this.DeviceLabel);
        this.IDGroup.Controls.Add(this.BatteryLevelBox);
        this.IDGroup.Controls.Add(this.FirmwareVersionBox);
        this.IDGroup.Controls.Add(this.label7);
        this.IDGroup.Controls.Add(this.label6);
        this.IDGroup.Controls.Add(this.SNTextBox);
        this.IDGroup.Controls.Add(this.SNLabel);
        this.IDGroup.Controls.Add(this.UIDLabel);
        this.IDGroup.Controls.Add(this.UIDTextBox);
        this.IDGroup.Controls.Add(this.label5);
        this.IDGroup.Controls.Add(this.CommentTextBox);
        resources.ApplyResources(this.IDGroup, "IDGroup");
        this.IDGroup.Name = "IDGroup";
        this.IDGroup.TabStop = false;
        // 
        // CommentTextBox
        // 
        resources.ApplyResources(this.CommentTextBox, "CommentTextBox");
        this.CommentTextBox.Name = "CommentTextBox";
        this.CommentTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CommentTextBox_KeyPress);
        // 
        // Properties
        // 
        resources.ApplyResources(this, "$this");
        this.BackColor = System.Drawing.Color.White;
        this.Controls.Add(this.TimeGroup);
        this.Controls.Add(this.OptionsGroup);
        this.Controls.Add(this.TemperatureGroup);
        this.Controls.Add(this.IDGroup);
        this.Name = "Properties";
        this.Load += new System.EventHandler(this.Properties_Load);
        this.TimeGroup.ResumeLayout(false);
        this.TimeGroup.PerformLayout();
        this.OptionsGroup.ResumeLayout(false);
        this.TemperatureGroup.ResumeLayout(false);
        this.TemperatureGroup.PerformLayout();
        this.IDGroup.ResumeLayout(false);
        this.IDGroup.PerformLayout();
        this.ResumeLayout(false);

		}

		#endregion

		protected System.Windows.Forms.TextBox UIDTextBox;
		protected System.Windows.Forms.Label RecordingTimeUnitLabel;
		protected System.Windows.Forms.Label AvaragingSpanUnitLabel;
		protected System.Windows.Forms.Label RecordingTimeBox;
		protected System.Windows.Forms.ComboBox AveragingBox;
		protected System.Windows.Forms.Label DeviceTypeBox;
		protected System.Windows.Forms.Label AvaragingSpanLabel;
		protected System.Windows.Forms.GroupBox TimeGroup;
		protected System.Windows.Forms.Label label41;
    protected System.Windows.Forms.DateTimePicker IntervalTimeBox;
		protected System.Windows.Forms.Label IntervalUnitLabel;
		protected System.Windows.Forms.Label label2;
		protected System.Windows.Forms.Label label1;
		protected System.Windows.Forms.Label TimeLabel;
		protected System.Windows.Forms.Label UTCLabel;
		protected System.Windows.Forms.Label IntervalLabel;
		protected System.Windows.Forms.Label DeviceLabel;
		protected System.Windows.Forms.Label BatteryLevelBox;
		protected System.Windows.Forms.Label FirmwareVersionBox;
		protected System.Windows.Forms.Label label7;
		protected System.Windows.Forms.Label label6;
		protected System.Windows.Forms.TextBox SNTextBox;
		protected System.Windows.Forms.Label SNLabel;
		protected System.Windows.Forms.GroupBox OptionsGroup;
		protected System.Windows.Forms.GroupBox TemperatureGroup;
		protected System.Windows.Forms.RadioButton FahrenheitRadioButton;
		protected System.Windows.Forms.RadioButton CelsiusRadioButton;
		protected System.Windows.Forms.Label UIDLabel;
        protected System.Windows.Forms.Label label5;
		protected System.Windows.Forms.GroupBox IDGroup;
		protected System.Windows.Forms.TextBox CommentTextBox;

        #region protected methods

        /// <summary>
        /// Enabled or disable options based on the PushToRun option
        /// </summary>
        /// <param name="Enabled">Enable or disable setup and run</param>
        protected void EnableTimerPanel(bool Enabled)
        {
            optionControls[(int)OptionsEnum.TIMER_RUN].Enabled = Enabled;
            if (!Enabled)
                TimerRun = false;
        }

        /// <summary>
        /// Enabled or disable options based on the TimerRun option
        /// </summary>
        /// <param name="Enabled">Enable or disable setup and run</param>
        protected void EnablePushToRun(bool Enabled)
        {
            if (deviceInfo.SupportsPushToRunDelay)
            {
                optionControls[(int)OptionsEnum.PUSH_TO_RUN_DELAY].Enabled = Enabled;
                if (!Enabled)
                    PushToRunDelay = false;
            }
            else
            {
                optionControls[(int)OptionsEnum.PUSH_TO_RUN].Enabled = Enabled;
                if (!Enabled)
                    PushToRun = false;
            }
        }
        #endregion

    }
}
