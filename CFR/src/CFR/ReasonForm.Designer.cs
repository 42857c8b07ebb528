namespace CFR
{
    partial class ReasonForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReasonForm));
            this.FormCancelButton = new System.Windows.Forms.Button();
            this.FormOKButton = new System.Windows.Forms.Button();
            this.ReasonLabel = new System.Windows.Forms.Label();
            this.ReasonTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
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
            // ReasonForm
            // 
            this.AcceptButton = this.FormOKButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.FormCancelButton;
            this.Controls.Add(this.ReasonTextBox);
            this.Controls.Add(this.ReasonLabel);
            this.Controls.Add(this.FormCancelButton);
            this.Controls.Add(this.FormOKButton);
            this.Name = "ReasonForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button FormCancelButton;
        private System.Windows.Forms.Button FormOKButton;
        private System.Windows.Forms.Label ReasonLabel;
        private System.Windows.Forms.TextBox ReasonTextBox;
    }
}
