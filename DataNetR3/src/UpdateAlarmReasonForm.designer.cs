namespace DataNetR3
{
    partial class UpdateAlarmReasonForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpdateAlarmReasonForm));
            this.AlarmLevelLabel = new System.Windows.Forms.Label();
            this.ReasonLabel = new System.Windows.Forms.Label();
            this.ReasonTextBox = new System.Windows.Forms.TextBox();
            this.AlarmEventComboBox = new System.Windows.Forms.ComboBox();
            this.FormCancelButton = new System.Windows.Forms.Button();
            this.FormOKButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // AlarmLevelLabel
            // 
            resources.ApplyResources(this.AlarmLevelLabel, "AlarmLevelLabel");
            this.AlarmLevelLabel.Name = "AlarmLevelLabel";
            // 
            // ReasonLabel
            // 
            resources.ApplyResources(this.ReasonLabel, "ReasonLabel");
            this.ReasonLabel.Name = "ReasonLabel";
            // 
            // ReasonTextBox
            // 
            resources.ApplyResources(this.ReasonTextBox, "ReasonTextBox");
            this.ReasonTextBox.Name = "ReasonTextBox";
            this.ReasonTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ValidateKeyPress);
            // 
            // AlarmEventComboBox
            // 
            this.AlarmEventComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.AlarmEventComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.AlarmEventComboBox, "AlarmEventComboBox");
            this.AlarmEventComboBox.Name = "AlarmEventComboBox";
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
            resources.ApplyResources(this.FormOKButton, "FormOKButton");
            this.FormOKButton.Name = "FormOKButton";
            this.FormOKButton.UseVisualStyleBackColor = true;
            this.FormOKButton.Click += new System.EventHandler(this.FormOKButton_Click);
            // 
            // UpdateAlarmReasonForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.FormCancelButton);
            this.Controls.Add(this.FormOKButton);
            this.Controls.Add(this.AlarmEventComboBox);
            this.Controls.Add(this.ReasonTextBox);
            this.Controls.Add(this.ReasonLabel);
            this.Controls.Add(this.AlarmLevelLabel);
            this.Name = "UpdateAlarmReasonForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.UpdateAlarmReasonForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label AlarmLevelLabel;
        private System.Windows.Forms.Label ReasonLabel;
        private System.Windows.Forms.TextBox ReasonTextBox;
        private System.Windows.Forms.ComboBox AlarmEventComboBox;
        private System.Windows.Forms.Button FormCancelButton;
        private System.Windows.Forms.Button FormOKButton;



    }
}
