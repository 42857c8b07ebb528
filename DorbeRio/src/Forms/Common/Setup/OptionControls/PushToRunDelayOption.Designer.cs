namespace DorbeRio.Forms.Common.Setup.OptionControls
{
    partial class PushToRunDelayOption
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PushToRunDelayOption));
            this.PushToRunDelayCheckBox = new System.Windows.Forms.CheckBox();
            this.RunDelayTimeBox = new System.Windows.Forms.DateTimePicker();
            this.IntervalUnitLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // PushToRunDelayCheckBox
            // 
            resources.ApplyResources(this.PushToRunDelayCheckBox, "PushToRunDelayCheckBox");
            this.PushToRunDelayCheckBox.Name = "PushToRunDelayCheckBox";
            this.PushToRunDelayCheckBox.Tag = "Push to run";
            this.PushToRunDelayCheckBox.UseVisualStyleBackColor = true;
            this.PushToRunDelayCheckBox.CheckedChanged += new System.EventHandler(this.TimerRunCheckBox_CheckedChanged);
            // 
            // RunDelayTimeBox
            // 
            resources.ApplyResources(this.RunDelayTimeBox, "RunDelayTimeBox");
            this.RunDelayTimeBox.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.RunDelayTimeBox.Name = "RunDelayTimeBox";
            this.RunDelayTimeBox.ShowUpDown = true;
            this.RunDelayTimeBox.Tag = "TimerRun";
            this.RunDelayTimeBox.Value = new System.DateTime(2014, 1, 15, 0, 0, 0, 0);
            // 
            // IntervalUnitLabel
            // 
            resources.ApplyResources(this.IntervalUnitLabel, "IntervalUnitLabel");
            this.IntervalUnitLabel.ForeColor = System.Drawing.Color.Gray;
            this.IntervalUnitLabel.Name = "IntervalUnitLabel";
            // 
            // PushToRunDelayOption
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.IntervalUnitLabel);
            this.Controls.Add(this.PushToRunDelayCheckBox);
            this.Controls.Add(this.RunDelayTimeBox);
            this.Name = "PushToRunDelayOption";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        protected System.Windows.Forms.CheckBox PushToRunDelayCheckBox;
        protected System.Windows.Forms.DateTimePicker RunDelayTimeBox;
        protected System.Windows.Forms.Label IntervalUnitLabel;
    }
}
