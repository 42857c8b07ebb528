namespace DataNetR3
{
    partial class DefineSensorsForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DefineSensorsForm));
            this.DefinedSensorsListLabel = new System.Windows.Forms.Label();
            this.DefinedSensorListBox = new System.Windows.Forms.ListBox();
            this.SensorNameLabel = new System.Windows.Forms.Label();
            this.SensorUnitLabel = new System.Windows.Forms.Label();
            this.BaseSensorLabel = new System.Windows.Forms.Label();
            this.SensorNameTextBox = new System.Windows.Forms.TextBox();
            this.SensorUnitTextBox = new System.Windows.Forms.TextBox();
            this.BaseSensorsComboBox = new System.Windows.Forms.ComboBox();
            this.Value1Label = new System.Windows.Forms.Label();
            this.Value2Label = new System.Windows.Forms.Label();
            this.BaseSensorValue1TextBox = new System.Windows.Forms.TextBox();
            this.NewDefinedSensor1TextBox = new System.Windows.Forms.TextBox();
            this.NewDefinedSensor2TextBox = new System.Windows.Forms.TextBox();
            this.BaseSensorValue2TextBox = new System.Windows.Forms.TextBox();
            this.SensorValueLabel = new System.Windows.Forms.Label();
            this.RealValueLabel = new System.Windows.Forms.Label();
            this.DefineValuesGroupBox = new System.Windows.Forms.GroupBox();
            this.NewSensorButton = new System.Windows.Forms.Button();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.DecimalPlacesLabel = new System.Windows.Forms.Label();
            this.DecimalPlacesComboBox = new System.Windows.Forms.ComboBox();
            this.SensorPropertiesGroupBox = new System.Windows.Forms.GroupBox();
            this.UnitTypeComboBox = new System.Windows.Forms.ComboBox();
            this.EditSensorButton = new System.Windows.Forms.Button();
            this.SaveButton = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.DefineValuesGroupBox.SuspendLayout();
            this.SensorPropertiesGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // DefinedSensorsListLabel
            // 
            resources.ApplyResources(this.DefinedSensorsListLabel, "DefinedSensorsListLabel");
            this.DefinedSensorsListLabel.Name = "DefinedSensorsListLabel";
            // 
            // DefinedSensorListBox
            // 
            this.DefinedSensorListBox.FormattingEnabled = true;
            resources.ApplyResources(this.DefinedSensorListBox, "DefinedSensorListBox");
            this.DefinedSensorListBox.Name = "DefinedSensorListBox";
            this.DefinedSensorListBox.SelectedIndexChanged += new System.EventHandler(this.DefinedSensorListBox_SelectedIndexChanged);
            // 
            // SensorNameLabel
            // 
            resources.ApplyResources(this.SensorNameLabel, "SensorNameLabel");
            this.SensorNameLabel.Name = "SensorNameLabel";
            // 
            // SensorUnitLabel
            // 
            resources.ApplyResources(this.SensorUnitLabel, "SensorUnitLabel");
            this.SensorUnitLabel.Name = "SensorUnitLabel";
            // 
            // BaseSensorLabel
            // 
            resources.ApplyResources(this.BaseSensorLabel, "BaseSensorLabel");
            this.BaseSensorLabel.Name = "BaseSensorLabel";
            // 
            // SensorNameTextBox
            // 
            resources.ApplyResources(this.SensorNameTextBox, "SensorNameTextBox");
            this.SensorNameTextBox.Name = "SensorNameTextBox";
            this.SensorNameTextBox.TextChanged += new System.EventHandler(this.SensorNameTextBox_TextChanged);
            this.SensorNameTextBox.Leave += new System.EventHandler(this.SensorNameTextBox_Leave);
            this.SensorNameTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SensorNameValidateKeyPress);
            // 
            // SensorUnitTextBox
            // 
            resources.ApplyResources(this.SensorUnitTextBox, "SensorUnitTextBox");
            this.SensorUnitTextBox.Name = "SensorUnitTextBox";
            this.SensorUnitTextBox.TextChanged += new System.EventHandler(this.SensorUnitTextBox_TextChanged);
            this.SensorUnitTextBox.Leave += new System.EventHandler(this.SensorUnitTextBox_Leave);
            this.SensorUnitTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ValidateKeyPress);
            // 
            // BaseSensorsComboBox
            // 
            this.BaseSensorsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.BaseSensorsComboBox.DropDownWidth = 160;
            this.BaseSensorsComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.BaseSensorsComboBox, "BaseSensorsComboBox");
            this.BaseSensorsComboBox.Name = "BaseSensorsComboBox";
            this.BaseSensorsComboBox.SelectedIndexChanged += new System.EventHandler(this.BaseSensorsComboBox_SelectedIndexChanged);
            this.BaseSensorsComboBox.Leave += new System.EventHandler(this.BaseSensorsComboBox_Leave);
            // 
            // Value1Label
            // 
            resources.ApplyResources(this.Value1Label, "Value1Label");
            this.Value1Label.Name = "Value1Label";
            // 
            // Value2Label
            // 
            resources.ApplyResources(this.Value2Label, "Value2Label");
            this.Value2Label.Name = "Value2Label";
            // 
            // BaseSensorValue1TextBox
            // 
            resources.ApplyResources(this.BaseSensorValue1TextBox, "BaseSensorValue1TextBox");
            this.BaseSensorValue1TextBox.Name = "BaseSensorValue1TextBox";
            this.BaseSensorValue1TextBox.TextChanged += new System.EventHandler(this.BaseSensorValue1TextBox_TextChanged);
            this.BaseSensorValue1TextBox.Leave += new System.EventHandler(this.BaseSensorValue1TextBox_Leave);
            // 
            // NewDefinedSensor1TextBox
            // 
            resources.ApplyResources(this.NewDefinedSensor1TextBox, "NewDefinedSensor1TextBox");
            this.NewDefinedSensor1TextBox.Name = "NewDefinedSensor1TextBox";
            this.NewDefinedSensor1TextBox.TextChanged += new System.EventHandler(this.NewDefinedSensor1TextBox_TextChanged);
            this.NewDefinedSensor1TextBox.Leave += new System.EventHandler(this.NewDefinedSensor1TextBox_Leave);
            // 
            // NewDefinedSensor2TextBox
            // 
            resources.ApplyResources(this.NewDefinedSensor2TextBox, "NewDefinedSensor2TextBox");
            this.NewDefinedSensor2TextBox.Name = "NewDefinedSensor2TextBox";
            this.NewDefinedSensor2TextBox.TextChanged += new System.EventHandler(this.NewDefinedSensor2TextBox_TextChanged);
            this.NewDefinedSensor2TextBox.Leave += new System.EventHandler(this.NewDefinedSensor2TextBox_Leave);
            // 
            // BaseSensorValue2TextBox
            // 
            resources.ApplyResources(this.BaseSensorValue2TextBox, "BaseSensorValue2TextBox");
            this.BaseSensorValue2TextBox.Name = "BaseSensorValue2TextBox";
            this.BaseSensorValue2TextBox.TextChanged += new System.EventHandler(this.BaseSensorValue2TextBox_TextChanged);
            this.BaseSensorValue2TextBox.Leave += new System.EventHandler(this.BaseSensorValue2TextBox_Leave);
            // 
            // SensorValueLabel
            // 
            resources.ApplyResources(this.SensorValueLabel, "SensorValueLabel");
            this.SensorValueLabel.Name = "SensorValueLabel";
            // 
            // RealValueLabel
            // 
            resources.ApplyResources(this.RealValueLabel, "RealValueLabel");
            this.RealValueLabel.Name = "RealValueLabel";
            // 
            // DefineValuesGroupBox
            // 
            this.DefineValuesGroupBox.Controls.Add(this.RealValueLabel);
            this.DefineValuesGroupBox.Controls.Add(this.SensorValueLabel);
            this.DefineValuesGroupBox.Controls.Add(this.BaseSensorValue2TextBox);
            this.DefineValuesGroupBox.Controls.Add(this.NewDefinedSensor2TextBox);
            this.DefineValuesGroupBox.Controls.Add(this.NewDefinedSensor1TextBox);
            this.DefineValuesGroupBox.Controls.Add(this.BaseSensorValue1TextBox);
            this.DefineValuesGroupBox.Controls.Add(this.Value2Label);
            this.DefineValuesGroupBox.Controls.Add(this.Value1Label);
            resources.ApplyResources(this.DefineValuesGroupBox, "DefineValuesGroupBox");
            this.DefineValuesGroupBox.Name = "DefineValuesGroupBox";
            this.DefineValuesGroupBox.TabStop = false;
            // 
            // NewSensorButton
            // 
            resources.ApplyResources(this.NewSensorButton, "NewSensorButton");
            this.NewSensorButton.Name = "NewSensorButton";
            this.NewSensorButton.UseVisualStyleBackColor = true;
            this.NewSensorButton.Click += new System.EventHandler(this.AddSensorButton_Click);
            // 
            // CancelBtn
            // 
            resources.ApplyResources(this.CancelBtn, "CancelBtn");
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.UseVisualStyleBackColor = true;
            this.CancelBtn.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // DecimalPlacesLabel
            // 
            resources.ApplyResources(this.DecimalPlacesLabel, "DecimalPlacesLabel");
            this.DecimalPlacesLabel.Name = "DecimalPlacesLabel";
            // 
            // DecimalPlacesComboBox
            // 
            this.DecimalPlacesComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DecimalPlacesComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.DecimalPlacesComboBox, "DecimalPlacesComboBox");
            this.DecimalPlacesComboBox.Name = "DecimalPlacesComboBox";
            this.DecimalPlacesComboBox.SelectedIndexChanged += new System.EventHandler(this.DecimalPlacesComboBox_SelectedIndexChanged);
            this.DecimalPlacesComboBox.Leave += new System.EventHandler(this.DecimalPlacesComboBox_Leave);
            // 
            // SensorPropertiesGroupBox
            // 
            this.SensorPropertiesGroupBox.Controls.Add(this.DecimalPlacesComboBox);
            this.SensorPropertiesGroupBox.Controls.Add(this.DecimalPlacesLabel);
            this.SensorPropertiesGroupBox.Controls.Add(this.BaseSensorsComboBox);
            this.SensorPropertiesGroupBox.Controls.Add(this.SensorUnitTextBox);
            this.SensorPropertiesGroupBox.Controls.Add(this.SensorNameTextBox);
            this.SensorPropertiesGroupBox.Controls.Add(this.BaseSensorLabel);
            this.SensorPropertiesGroupBox.Controls.Add(this.SensorUnitLabel);
            this.SensorPropertiesGroupBox.Controls.Add(this.SensorNameLabel);
            this.SensorPropertiesGroupBox.Controls.Add(this.UnitTypeComboBox);
            resources.ApplyResources(this.SensorPropertiesGroupBox, "SensorPropertiesGroupBox");
            this.SensorPropertiesGroupBox.Name = "SensorPropertiesGroupBox";
            this.SensorPropertiesGroupBox.TabStop = false;
            // 
            // UnitTypeComboBox
            // 
            this.UnitTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.UnitTypeComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.UnitTypeComboBox, "UnitTypeComboBox");
            this.UnitTypeComboBox.Name = "UnitTypeComboBox";
            this.UnitTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.UnitTypeComboBox_SelectedIndexChanged);
            // 
            // EditSensorButton
            // 
            resources.ApplyResources(this.EditSensorButton, "EditSensorButton");
            this.EditSensorButton.Name = "EditSensorButton";
            this.EditSensorButton.UseVisualStyleBackColor = true;
            this.EditSensorButton.Click += new System.EventHandler(this.EditSensorButton_Click);
            // 
            // SaveButton
            // 
            resources.ApplyResources(this.SaveButton, "SaveButton");
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.UseVisualStyleBackColor = true;
            this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // DefineSensorsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.SaveButton);
            this.Controls.Add(this.EditSensorButton);
            this.Controls.Add(this.SensorPropertiesGroupBox);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.NewSensorButton);
            this.Controls.Add(this.DefineValuesGroupBox);
            this.Controls.Add(this.DefinedSensorListBox);
            this.Controls.Add(this.DefinedSensorsListLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DefineSensorsForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.DefineSensorsForm_Load);
            this.DefineValuesGroupBox.ResumeLayout(false);
            this.DefineValuesGroupBox.PerformLayout();
            this.SensorPropertiesGroupBox.ResumeLayout(false);
            this.SensorPropertiesGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label DefinedSensorsListLabel;
        private System.Windows.Forms.ListBox DefinedSensorListBox;
        private System.Windows.Forms.Label SensorNameLabel;
        private System.Windows.Forms.Label SensorUnitLabel;
        private System.Windows.Forms.Label BaseSensorLabel;
        private System.Windows.Forms.TextBox SensorNameTextBox;
        private System.Windows.Forms.TextBox SensorUnitTextBox;
        private System.Windows.Forms.ComboBox BaseSensorsComboBox;
        private System.Windows.Forms.Label Value1Label;
        private System.Windows.Forms.Label Value2Label;
        private System.Windows.Forms.TextBox BaseSensorValue1TextBox;
        private System.Windows.Forms.TextBox NewDefinedSensor1TextBox;
        private System.Windows.Forms.TextBox NewDefinedSensor2TextBox;
        private System.Windows.Forms.TextBox BaseSensorValue2TextBox;
        private System.Windows.Forms.Label SensorValueLabel;
        private System.Windows.Forms.Label RealValueLabel;
        private System.Windows.Forms.GroupBox DefineValuesGroupBox;
        private System.Windows.Forms.Button NewSensorButton;
        private System.Windows.Forms.Button CancelBtn;
        private System.Windows.Forms.Label DecimalPlacesLabel;
        private System.Windows.Forms.ComboBox DecimalPlacesComboBox;
        private System.Windows.Forms.GroupBox SensorPropertiesGroupBox;
        private System.Windows.Forms.Button EditSensorButton;
        private System.Windows.Forms.Button SaveButton;
        private System.Windows.Forms.ComboBox UnitTypeComboBox;
        private System.Windows.Forms.ToolTip toolTip;
    }
}
