namespace DorbeRio.Forms.Common.Setup.OptionControls
{
    partial class TimerRunOption
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TimerRunOption));
            this.TimerRunInfoLabel = new System.Windows.Forms.Label();
            this.TimerRunCheckBox = new System.Windows.Forms.CheckBox();
            this.TimerRunTimeBox = new System.Windows.Forms.DateTimePicker();
            this.SuspendLayout();
            // 
            // TimerRunInfoLabel
            // 
            resources.ApplyResources(this.TimerRunInfoLabel, "TimerRunInfoLabel");
            this.TimerRunInfoLabel.Name = "TimerRunInfoLabel";
            // 
            // TimerRunCheckBox
            // 
            resources.ApplyResources(this.TimerRunCheckBox, "TimerRunCheckBox");
            this.TimerRunCheckBox.Name = "TimerRunCheckBox";
            this.TimerRunCheckBox.Tag = "TimerRun";
            this.TimerRunCheckBox.UseVisualStyleBackColor = true;
            this.TimerRunCheckBox.CheckedChanged += new System.EventHandler(this.TimerRunCheckBox_CheckedChanged);
            // 
            // TimerRunTimeBox
            // 
            resources.ApplyResources(this.TimerRunTimeBox, "TimerRunTimeBox");
            this.TimerRunTimeBox.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.TimerRunTimeBox.Name = "TimerRunTimeBox";
            this.TimerRunTimeBox.Tag = "TimerRun";
            // 
            // TimerRunOption
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.TimerRunInfoLabel);
            this.Controls.Add(this.TimerRunCheckBox);
            this.Controls.Add(this.TimerRunTimeBox);
            this.Name = "TimerRunOption";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label TimerRunInfoLabel;
        protected System.Windows.Forms.CheckBox TimerRunCheckBox;
        protected System.Windows.Forms.DateTimePicker TimerRunTimeBox;
    }
}
