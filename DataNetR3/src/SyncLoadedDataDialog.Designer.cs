namespace DataNetR3
{
    partial class SyncLoadedDataDialog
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SyncLoadedDataDialog));
            this.DisplayRateLabel = new System.Windows.Forms.Label();
            this.RateComboBox = new System.Windows.Forms.ComboBox();
            this.AverageRadioButton = new System.Windows.Forms.RadioButton();
            this.CloseSampleRadioButton = new System.Windows.Forms.RadioButton();
            this.FormCancelButton = new System.Windows.Forms.Button();
            this.FormOKButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // DisplayRateLabel
            // 
            resources.ApplyResources(this.DisplayRateLabel, "DisplayRateLabel");
            this.DisplayRateLabel.Name = "DisplayRateLabel";
            // 
            // RateComboBox
            // 
            this.RateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.RateComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.RateComboBox, "RateComboBox");
            this.RateComboBox.Name = "RateComboBox";
            this.RateComboBox.SelectedIndexChanged += new System.EventHandler(this.RateComboBox_SelectedIndexChanged);
            // 
            // AverageRadioButton
            // 
            resources.ApplyResources(this.AverageRadioButton, "AverageRadioButton");
            this.AverageRadioButton.Name = "AverageRadioButton";
            this.AverageRadioButton.TabStop = true;
            this.AverageRadioButton.UseVisualStyleBackColor = true;
            // 
            // CloseSampleRadioButton
            // 
            resources.ApplyResources(this.CloseSampleRadioButton, "CloseSampleRadioButton");
            this.CloseSampleRadioButton.Name = "CloseSampleRadioButton";
            this.CloseSampleRadioButton.TabStop = true;
            this.CloseSampleRadioButton.UseVisualStyleBackColor = true;
            // 
            // FormCancelButton
            // 
            this.FormCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.FormCancelButton, "FormCancelButton");
            this.FormCancelButton.Name = "FormCancelButton";
            this.FormCancelButton.UseVisualStyleBackColor = true;
            // 
            // FormOKButton
            // 
            this.FormOKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.FormOKButton, "FormOKButton");
            this.FormOKButton.Name = "FormOKButton";
            this.FormOKButton.UseVisualStyleBackColor = true;
            this.FormOKButton.Click += new System.EventHandler(this.FormOKButton_Click);
            // 
            // SyncLoadedDataDialog
            // 
            this.AcceptButton = this.FormOKButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.FormCancelButton;
            this.Controls.Add(this.FormCancelButton);
            this.Controls.Add(this.FormOKButton);
            this.Controls.Add(this.CloseSampleRadioButton);
            this.Controls.Add(this.AverageRadioButton);
            this.Controls.Add(this.RateComboBox);
            this.Controls.Add(this.DisplayRateLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SyncLoadedDataDialog";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label DisplayRateLabel;
        private System.Windows.Forms.ComboBox RateComboBox;
        private System.Windows.Forms.RadioButton AverageRadioButton;
        private System.Windows.Forms.RadioButton CloseSampleRadioButton;
        private System.Windows.Forms.Button FormCancelButton;
        private System.Windows.Forms.Button FormOKButton;
    }
}
