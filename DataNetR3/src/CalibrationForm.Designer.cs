namespace DataNetR3
{
    partial class CalibrationForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalibrationForm));
            this.SensorListLabel = new System.Windows.Forms.Label();
            this.InputLabel = new System.Windows.Forms.Label();
            this.SensorListComboBox = new System.Windows.Forms.ComboBox();
            this.InputComboBox = new System.Windows.Forms.ComboBox();
            this.TwoPointsCalibrationRadioButton = new System.Windows.Forms.RadioButton();
            this.OnePointsCalibrationRadioButton = new System.Windows.Forms.RadioButton();
            this.OffsetTextBox = new System.Windows.Forms.TextBox();
            this.Point1LoggerTextBox = new System.Windows.Forms.TextBox();
            this.Point2RefTextBox = new System.Windows.Forms.TextBox();
            this.Point2LoggerTextBox = new System.Windows.Forms.TextBox();
            this.Point1RefTextBox = new System.Windows.Forms.TextBox();
            this.LoggerValueLabel = new System.Windows.Forms.Label();
            this.ReferenceValueLabel = new System.Windows.Forms.Label();
            this.Point2Label = new System.Windows.Forms.Label();
            this.Point1Label = new System.Windows.Forms.Label();
            this.OffsetLabel = new System.Windows.Forms.Label();
            this.CalibrationGroupBox = new System.Windows.Forms.GroupBox();
            this.CopyPoint2Button = new System.Windows.Forms.Button();
            this.CopyPoint1Button = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.ApplyToAllTCCheckBox = new System.Windows.Forms.CheckBox();
            this.EnableTCCompensationCheckBox = new System.Windows.Forms.CheckBox();
            this.SetupButton = new System.Windows.Forms.Button();
            this.LoggerDataGroupBox = new System.Windows.Forms.GroupBox();
            this.LoggerDataRichTextBox = new System.Windows.Forms.RichTextBox();
            this.FormCloseButton = new System.Windows.Forms.Button();
            this.ResetCalibrationButton = new System.Windows.Forms.Button();
            this.SendButton = new System.Windows.Forms.Button();
            this.CalibrationGroupBox.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.LoggerDataGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // SensorListLabel
            // 
            resources.ApplyResources(this.SensorListLabel, "SensorListLabel");
            this.SensorListLabel.Name = "SensorListLabel";
            // 
            // InputLabel
            // 
            resources.ApplyResources(this.InputLabel, "InputLabel");
            this.InputLabel.Name = "InputLabel";
            // 
            // SensorListComboBox
            // 
            this.SensorListComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SensorListComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.SensorListComboBox, "SensorListComboBox");
            this.SensorListComboBox.Name = "SensorListComboBox";
            this.SensorListComboBox.SelectedIndexChanged += new System.EventHandler(this.SensorListComboBox_SelectedIndexChanged);
            // 
            // InputComboBox
            // 
            this.InputComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.InputComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.InputComboBox, "InputComboBox");
            this.InputComboBox.Name = "InputComboBox";
            this.InputComboBox.SelectedIndexChanged += new System.EventHandler(this.InputComboBox_SelectedIndexChanged);
            // 
            // TwoPointsCalibrationRadioButton
            // 
            resources.ApplyResources(this.TwoPointsCalibrationRadioButton, "TwoPointsCalibrationRadioButton");
            this.TwoPointsCalibrationRadioButton.Name = "TwoPointsCalibrationRadioButton";
            this.TwoPointsCalibrationRadioButton.TabStop = true;
            this.TwoPointsCalibrationRadioButton.UseVisualStyleBackColor = true;
            this.TwoPointsCalibrationRadioButton.CheckedChanged += new System.EventHandler(this.TwoPointsCalibrationRadioButton_CheckedChanged);
            // 
            // OnePointsCalibrationRadioButton
            // 
            resources.ApplyResources(this.OnePointsCalibrationRadioButton, "OnePointsCalibrationRadioButton");
            this.OnePointsCalibrationRadioButton.Name = "OnePointsCalibrationRadioButton";
            this.OnePointsCalibrationRadioButton.TabStop = true;
            this.OnePointsCalibrationRadioButton.UseVisualStyleBackColor = true;
            this.OnePointsCalibrationRadioButton.CheckedChanged += new System.EventHandler(this.OnePointsCalibrationRadioButton_CheckedChanged);
            // 
            // OffsetTextBox
            // 
            resources.ApplyResources(this.OffsetTextBox, "OffsetTextBox");
            this.OffsetTextBox.Name = "OffsetTextBox";
            this.OffsetTextBox.Leave += new System.EventHandler(this.OffsetTextBox_Leave);
            // 
            // Point1LoggerTextBox
            // 
            resources.ApplyResources(this.Point1LoggerTextBox, "Point1LoggerTextBox");
            this.Point1LoggerTextBox.Name = "Point1LoggerTextBox";
            this.Point1LoggerTextBox.Leave += new System.EventHandler(this.Point1LoggerTextBox_Leave);
            // 
            // Point2RefTextBox
            // 
            resources.ApplyResources(this.Point2RefTextBox, "Point2RefTextBox");
            this.Point2RefTextBox.Name = "Point2RefTextBox";
            this.Point2RefTextBox.Leave += new System.EventHandler(this.Point2RefTextBox_Leave);
            // 
            // Point2LoggerTextBox
            // 
            resources.ApplyResources(this.Point2LoggerTextBox, "Point2LoggerTextBox");
            this.Point2LoggerTextBox.Name = "Point2LoggerTextBox";
            this.Point2LoggerTextBox.Leave += new System.EventHandler(this.Point2LoggerTextBox_Leave);
            // 
            // Point1RefTextBox
            // 
            resources.ApplyResources(this.Point1RefTextBox, "Point1RefTextBox");
            this.Point1RefTextBox.Name = "Point1RefTextBox";
            this.Point1RefTextBox.Leave += new System.EventHandler(this.Point1RefTextBox_Leave);
            // 
            // LoggerValueLabel
            // 
            resources.ApplyResources(this.LoggerValueLabel, "LoggerValueLabel");
            this.LoggerValueLabel.Name = "LoggerValueLabel";
            // 
            // ReferenceValueLabel
            // 
            resources.ApplyResources(this.ReferenceValueLabel, "ReferenceValueLabel");
            this.ReferenceValueLabel.Name = "ReferenceValueLabel";
            // 
            // Point2Label
            // 
            resources.ApplyResources(this.Point2Label, "Point2Label");
            this.Point2Label.Name = "Point2Label";
            // 
            // Point1Label
            // 
            resources.ApplyResources(this.Point1Label, "Point1Label");
            this.Point1Label.Name = "Point1Label";
            // 
            // OffsetLabel
            // 
            resources.ApplyResources(this.OffsetLabel, "OffsetLabel");
            this.OffsetLabel.Name = "OffsetLabel";
            // 
            // CalibrationGroupBox
            // 
            this.CalibrationGroupBox.Controls.Add(this.CopyPoint2Button);
            this.CalibrationGroupBox.Controls.Add(this.CopyPoint1Button);
            this.CalibrationGroupBox.Controls.Add(this.OffsetLabel);
            this.CalibrationGroupBox.Controls.Add(this.Point1Label);
            this.CalibrationGroupBox.Controls.Add(this.Point2Label);
            this.CalibrationGroupBox.Controls.Add(this.ReferenceValueLabel);
            this.CalibrationGroupBox.Controls.Add(this.LoggerValueLabel);
            this.CalibrationGroupBox.Controls.Add(this.Point1RefTextBox);
            this.CalibrationGroupBox.Controls.Add(this.Point2LoggerTextBox);
            this.CalibrationGroupBox.Controls.Add(this.Point2RefTextBox);
            this.CalibrationGroupBox.Controls.Add(this.Point1LoggerTextBox);
            this.CalibrationGroupBox.Controls.Add(this.OffsetTextBox);
            this.CalibrationGroupBox.Controls.Add(this.OnePointsCalibrationRadioButton);
            this.CalibrationGroupBox.Controls.Add(this.TwoPointsCalibrationRadioButton);
            resources.ApplyResources(this.CalibrationGroupBox, "CalibrationGroupBox");
            this.CalibrationGroupBox.Name = "CalibrationGroupBox";
            this.CalibrationGroupBox.TabStop = false;
            // 
            // CopyPoint2Button
            // 
            resources.ApplyResources(this.CopyPoint2Button, "CopyPoint2Button");
            this.CopyPoint2Button.Name = "CopyPoint2Button";
            this.CopyPoint2Button.UseVisualStyleBackColor = true;
            this.CopyPoint2Button.Click += new System.EventHandler(this.CopyPoint2Button_Click);
            // 
            // CopyPoint1Button
            // 
            resources.ApplyResources(this.CopyPoint1Button, "CopyPoint1Button");
            this.CopyPoint1Button.Name = "CopyPoint1Button";
            this.CopyPoint1Button.UseVisualStyleBackColor = true;
            this.CopyPoint1Button.Click += new System.EventHandler(this.CopyPoint1Button_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.ApplyToAllTCCheckBox);
            this.groupBox2.Controls.Add(this.EnableTCCompensationCheckBox);
            this.groupBox2.Controls.Add(this.SetupButton);
            this.groupBox2.Controls.Add(this.InputComboBox);
            this.groupBox2.Controls.Add(this.SensorListComboBox);
            this.groupBox2.Controls.Add(this.InputLabel);
            this.groupBox2.Controls.Add(this.SensorListLabel);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // ApplyToAllTCCheckBox
            // 
            resources.ApplyResources(this.ApplyToAllTCCheckBox, "ApplyToAllTCCheckBox");
            this.ApplyToAllTCCheckBox.Name = "ApplyToAllTCCheckBox";
            this.ApplyToAllTCCheckBox.UseVisualStyleBackColor = true;
            // 
            // EnableTCCompensationCheckBox
            // 
            resources.ApplyResources(this.EnableTCCompensationCheckBox, "EnableTCCompensationCheckBox");
            this.EnableTCCompensationCheckBox.Name = "EnableTCCompensationCheckBox";
            this.EnableTCCompensationCheckBox.UseVisualStyleBackColor = true;
            this.EnableTCCompensationCheckBox.CheckedChanged += new System.EventHandler(this.EnableTCCompensationCheckBox_CheckedChanged);
            // 
            // SetupButton
            // 
            resources.ApplyResources(this.SetupButton, "SetupButton");
            this.SetupButton.Name = "SetupButton";
            this.SetupButton.UseVisualStyleBackColor = true;
            this.SetupButton.Click += new System.EventHandler(this.SetupButton_Click);
            // 
            // LoggerDataGroupBox
            // 
            this.LoggerDataGroupBox.Controls.Add(this.LoggerDataRichTextBox);
            resources.ApplyResources(this.LoggerDataGroupBox, "LoggerDataGroupBox");
            this.LoggerDataGroupBox.Name = "LoggerDataGroupBox";
            this.LoggerDataGroupBox.TabStop = false;
            // 
            // LoggerDataRichTextBox
            // 
            resources.ApplyResources(this.LoggerDataRichTextBox, "LoggerDataRichTextBox");
            this.LoggerDataRichTextBox.Name = "LoggerDataRichTextBox";
            this.LoggerDataRichTextBox.ReadOnly = true;
            // 
            // FormCloseButton
            // 
            this.FormCloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.FormCloseButton, "FormCloseButton");
            this.FormCloseButton.Name = "FormCloseButton";
            this.FormCloseButton.UseVisualStyleBackColor = true;
            this.FormCloseButton.Click += new System.EventHandler(this.FormCloseButton_Click);
            // 
            // ResetCalibrationButton
            // 
            resources.ApplyResources(this.ResetCalibrationButton, "ResetCalibrationButton");
            this.ResetCalibrationButton.Name = "ResetCalibrationButton";
            this.ResetCalibrationButton.UseVisualStyleBackColor = true;
            this.ResetCalibrationButton.Click += new System.EventHandler(this.ResetCalibrationButton_Click);
            // 
            // SendButton
            // 
            resources.ApplyResources(this.SendButton, "SendButton");
            this.SendButton.Name = "SendButton";
            this.SendButton.UseVisualStyleBackColor = true;
            this.SendButton.Click += new System.EventHandler(this.SendButton_Click);
            // 
            // CalibrationForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.SendButton);
            this.Controls.Add(this.FormCloseButton);
            this.Controls.Add(this.ResetCalibrationButton);
            this.Controls.Add(this.LoggerDataGroupBox);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.CalibrationGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CalibrationForm";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CalibrationForm_FormClosing);
            this.CalibrationGroupBox.ResumeLayout(false);
            this.CalibrationGroupBox.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.LoggerDataGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label SensorListLabel;
        private System.Windows.Forms.Label InputLabel;
        private System.Windows.Forms.ComboBox SensorListComboBox;
        private System.Windows.Forms.ComboBox InputComboBox;
        private System.Windows.Forms.RadioButton TwoPointsCalibrationRadioButton;
        private System.Windows.Forms.RadioButton OnePointsCalibrationRadioButton;
        private System.Windows.Forms.TextBox OffsetTextBox;
        private System.Windows.Forms.TextBox Point1LoggerTextBox;
        private System.Windows.Forms.TextBox Point2RefTextBox;
        private System.Windows.Forms.TextBox Point2LoggerTextBox;
        private System.Windows.Forms.TextBox Point1RefTextBox;
        private System.Windows.Forms.Label LoggerValueLabel;
        private System.Windows.Forms.Label ReferenceValueLabel;
        private System.Windows.Forms.Label Point2Label;
        private System.Windows.Forms.Label Point1Label;
        private System.Windows.Forms.Label OffsetLabel;
        private System.Windows.Forms.GroupBox CalibrationGroupBox;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox LoggerDataGroupBox;
        private System.Windows.Forms.RichTextBox LoggerDataRichTextBox;
        private System.Windows.Forms.Button FormCloseButton;
        private System.Windows.Forms.Button ResetCalibrationButton;
        private System.Windows.Forms.Button SendButton;
        private System.Windows.Forms.Button CopyPoint2Button;
        private System.Windows.Forms.Button CopyPoint1Button;
        private System.Windows.Forms.Button SetupButton;
        private System.Windows.Forms.CheckBox EnableTCCompensationCheckBox;
        private System.Windows.Forms.CheckBox ApplyToAllTCCheckBox;
    }
}
